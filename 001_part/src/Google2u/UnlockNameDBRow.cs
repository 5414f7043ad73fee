/*
 * A row of the unlock name table, with only NameRow's English text.
 */
namespace Google2u
{
	public class UnlockNameDBRow : NameRow
	{
	}
}
