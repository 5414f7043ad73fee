// Stand-in for UnityEngine.Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			EngineLoop.errors.Add(message + "");
			Console.WriteLine("Error: " + message);
		}
	}
}
