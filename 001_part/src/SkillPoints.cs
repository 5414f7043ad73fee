/*
 * Adds points for a named deed and raises skillLevel each time the total reaches the current level
 * times 500; a deed name not listed gives 10.
 */
using UnityEngine;

// The experience an agent earns; every so many points it gains a level (and a trait to choose).
public class SkillPoints : MonoBehaviour
{
	public int skillPoints;
	public int skillLevel = 1;
	public int levelsGained;

	public const int pointsPerLevel = 500;

	public void AddPoints(string pointsType)
	{
		int points = 0;
		switch (pointsType)
		{
			case "KillPoints":
				points = 20;
				break;
			case "KnockOutPoints":
				points = 30;
				break;
			case "PickpocketPoints":
				points = 15;
				break;
			case "PoisonAirPoints":
				points = 30;
				break;
			case "StealPointsNegative":
				points = -10;
				break;
			case "Destruction":
			case "NoDestruction":
			case "StoleLots":
			case "ManySleeping":
			case "TimeBonus":
			case "NoGuns":
				points = 100;
				break;
			case "OnlyFists":
			case "NoAngerLevel":
			case "NoKillLevel":
			case "Massacre":
			case "NoDamageTaken":
				points = 200;
				break;
			default:
				points = 10;
				break;
		}
		skillPoints += points;
		// From 490 points at level 1, a kill's 20 makes 510 and reaches level 2; level 3 then
		// needs 1000. The loop covers several levels at once, and negative points never lower the
		// level.
		while (skillPoints >= skillLevel * pointsPerLevel)
		{
			skillLevel++;
			levelsGained++;
		}
	}
}
