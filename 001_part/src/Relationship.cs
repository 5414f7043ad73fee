/*
 * One agent's standing toward another: its type, strikes and provocation.
 */
using UnityEngine;

[System.Serializable]
public class Relationship
{
	public string relType = "Neutral";
	public int strikes;
	public bool provoked;
}
