using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game as the example does, in an empty scene, with the data folder given.
public static class Boot
{
	public static GameController Game(string dataPath = null)
	{
		EngineLoop.Reset();
		Application.dataPath = dataPath ?? TempFolder();
		new GameObject("GameController").AddComponent<GameController>();
		EngineLoop.Frame();
		return GameController.gameController;
	}

	public static string TempFolder()
	{
		string path = Path.Combine(Path.GetTempPath(), "sor-test-" + Path.GetRandomFileName());
		Directory.CreateDirectory(path);
		return path;
	}
}
