/*
 * Row type for the Agent name table; it adds nothing to NameRow.
 */
namespace Google2u
{
	public class AgentNameDBRow : NameRow
	{
	}
}
