// Stand-in for XInputDotNetPure.PlayerIndex: which of the four pads.
namespace XInputDotNetPure
{
	public enum PlayerIndex
	{
		One,
		Two
	}
}
