// Stand-in for UnityEngine.Screen: the size of the window in pixels, which the host may set.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}
}
