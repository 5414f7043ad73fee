// Stand-in for UnityEngine.Random: the engine's random numbers.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rnd = new System.Random();

		// Integer range: min inclusive, max exclusive (min when max <= min).
		public static int Range(int min, int max)
		{
			return max <= min ? min : rnd.Next(min, max);
		}

		// Float range: both ends inclusive.
		public static float Range(float min, float max)
		{
			return min + (float)rnd.NextDouble() * (max - min);
		}
	}
}
