/*
 * A row of the status effect name table, with only NameRow's English text.
 */
namespace Google2u
{
	public class StatusEffectNameDBRow : NameRow
	{
	}
}
