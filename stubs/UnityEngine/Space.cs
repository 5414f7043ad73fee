// Stand-in for UnityEngine.Space: whether a move is in world or local axes.
namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}
}
