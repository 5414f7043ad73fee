// Stand-in for UnityEngine.TextAnchor: where a text sits in its rectangle.
namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperRight,
		LowerLeft,
		LowerRight
	}
}
