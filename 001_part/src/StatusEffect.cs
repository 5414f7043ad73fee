/*
 * One timed or lasting effect on an agent, with its source.
 */
using UnityEngine;

[System.Serializable]
public class StatusEffect
{
	public string statusEffectName;
	public int curTime;
	public int prevTime;
	public bool infiniteTime;
	public bool onDisplay;
	public Agent causingAgent;
}
