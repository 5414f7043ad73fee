// Stand-in for UnityEngine.Time: the frame loop advances it by a fixed step, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public const float step = 1f / 60f;

		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float deltaTime { get { return step * timeScale; } }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; internal set; }
	}
}
