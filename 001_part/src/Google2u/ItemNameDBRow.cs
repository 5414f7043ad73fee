/*
 * A row of the item name table, with only NameRow's English text.
 */
namespace Google2u
{
	public class ItemNameDBRow : NameRow
	{
	}
}
