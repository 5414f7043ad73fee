using UnityEngine;

// What lasts for one run: the run's totals per player (indexed by isPlayer), skills, and the next level's feeling.
public class SessionData : MonoBehaviour
{
	public string nextLevelFeeling;
	public EndStats[] endStats;
	public int[] skillLevel;
	public int[] skillPoints;

	void Awake()
	{
		nextLevelFeeling = string.Empty;
		endStats = new EndStats[3];
		for (int i = 0; i < endStats.Length; i++)
			endStats[i] = new EndStats();
		skillLevel = new int[3];
		skillPoints = new int[3];
	}
}
