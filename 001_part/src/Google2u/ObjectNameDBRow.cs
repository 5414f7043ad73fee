/*
 * A row of the object name table, with only NameRow's English text.
 */
namespace Google2u
{
	public class ObjectNameDBRow : NameRow
	{
	}
}
