// Stand-in for UnityEngine.RenderSettings: the scene's ambient light colour, kept.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
}
