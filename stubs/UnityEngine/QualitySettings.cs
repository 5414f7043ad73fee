// Stand-in for UnityEngine.QualitySettings: the settings the game writes are kept.
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}
}
