using UnityEngine;

[System.Serializable]
public class Relationship
{
	public Agent agent;
	public string relType = "Neutral";
	public int relHate;
	public int strikes;
	public bool provoked;
}
