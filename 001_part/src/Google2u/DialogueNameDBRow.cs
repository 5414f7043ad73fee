/*
 * Row type for the Dialogue name table; it adds nothing to NameRow.
 */
namespace Google2u
{
	public class DialogueNameDBRow : NameRow
	{
	}
}
