using UnityEngine;

// A numbered point of a patrol route.
public class PatrolPoint : PlayfieldObject
{
	public int patrolNum;
	public int pointNum;
	public int scenarioChoice;
	public Vector3 startingPosition;

	protected override void Awake()
	{
		base.Awake();

		playfieldObjectType = "PatrolPoint";
		objectName = "PatrolPoint";
	}
}
