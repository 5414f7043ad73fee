// The start: does the engine's part of the game's scene. It creates the GameController object as the scene would,
// runs the frame loop, and ends.
//   dotnet run --project example [frames] [data folder]
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
		if (args.Length > 1)
			Application.dataPath = args[1];

		// The game's one scene holds the GameController, which builds the rest.
		SceneManager.scenes["MainGame"] = () => new GameObject("GameController").AddComponent<GameController>();
		SceneManager.scenes["MainGame"]();
		EngineLoop.Run(frames);

		Console.WriteLine("Ran " + frames + " frames, " + EngineLoop.errors.Count + " errors.");
		return 0;
	}
}
