using UnityEngine;

// A hole in the floor (a pit on a hole level).
public class Hole : PlayfieldObject
{
	protected override void Awake()
	{
		base.Awake();

		playfieldObjectType = "Hole";
		objectName = "Hole";
	}
}
