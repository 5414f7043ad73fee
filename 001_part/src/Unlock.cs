using System;
using System.Collections.Generic;

// One thing that can be unlocked: a challenge, floor, achievement, item, loadout or trait (lists in SessionDataBig).
[Serializable]
public class Unlock
{
	// How many of each list the menus show (at most 100, the menus' button pool).
	public static int challengeCount;
	public static int floorCount;
	public static int itemCount;
	public static int loadoutCount;
	public static int traitCount;
	public static int achievementCount;

	public string unlockName;
	public string unlockRealName;
	public string unlockDescription;
	public string unlockType;
	public bool unlocked;
	public bool nowAvailable;
	public List<string> prerequisites = new List<string>();
	public int cost;
	public List<string> agents = new List<string>();

	public Unlock()
	{
	}

	public Unlock(string unlockName, string unlockType, bool unlocked)
	{
		this.unlockName = unlockName;
		this.unlockType = unlockType;
		this.unlocked = unlocked;
	}
}
