/*
 * Row type for the Interface name table; it adds nothing to NameRow.
 */
namespace Google2u
{
	public class InterfaceNameDBRow : NameRow
	{
	}
}
