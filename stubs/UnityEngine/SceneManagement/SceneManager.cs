// Stand-in for UnityEngine.SceneManagement.SceneManager: loading a scene, at the end of the frame, removes every
// object of the scene and builds the scene anew with the code the host gave for that name in `scenes` (the scene's
// content, which Unity would read from the scene file).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Scene name → the code that builds its objects (not Unity API: the host fills it).
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void LoadScene(string sceneName)
		{
			EngineLoop.LoadScene(sceneName);
		}
	}
}
