using System.Collections.Generic;
using UnityEngine;

// A level's "feeling": a twist that some levels have. The chat can pick the next one (LevelFeelings menu).
public class LevelFeelings : MonoBehaviour
{
	private GameController gc;

	private string[] feelings = { "Riot", "Zombies", "HitSquad", "Lockdown", "WarZone", "RadiationBlasts" };
	private List<string> feelingsLeft = new List<string>();

	void Awake()
	{
		gc = GameController.gameController;
	}
//---

	// A random feeling, none repeated until all have been given.
	public string GetLevelFeeling()
	{
		if (feelingsLeft.Count == 0)
			feelingsLeft.AddRange(feelings);
		int i = Random.Range(0, feelingsLeft.Count);
		string feeling = feelingsLeft[i];
		feelingsLeft.RemoveAt(i);
		return feeling;
	}
//---

	// The second level of each floor has a feeling.
	public bool DoesNextLevelHaveFeeling()
	{
		int nextLevel = gc.sessionDataBig.curLevel + 1;
		return nextLevel % LoadLevel.levelsPerFloor == 0;
	}
}
