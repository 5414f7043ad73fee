/*
 * Row type for the Description name table; it adds nothing to NameRow.
 */
namespace Google2u
{
	public class DescriptionNameDBRow : NameRow
	{
	}
}
