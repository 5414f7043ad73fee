/*
 * A serializable trait record: its traitName and an addedInGame flag.
 */
using UnityEngine;

[System.Serializable]
public class Trait
{
	public string traitName;
	public bool addedInGame;
}
