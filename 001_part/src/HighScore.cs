using System;

// One finished run on the high score list (sessionDataBig.highScores).
[Serializable]
public class HighScore
{
	public string agentName;
	public int finalFloor;
	public string finalFloorText;
	public int skillLevel;
	public int skillPoints;
	public float timeTaken;
	public string timeTakenText;
	public string deathMethod;
	public string deathKiller;
}
