// Stand-in for UnityEngine.Application: the game's data folder, which the host sets.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
	}
}
