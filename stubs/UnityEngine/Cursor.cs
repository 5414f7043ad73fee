// Stand-in for UnityEngine.Cursor: whether the mouse pointer is shown.
namespace UnityEngine
{
	public static class Cursor
	{
		public static bool visible = true;
	}
}
