using UnityEngine;

// The spot just inside a door.
public class DoorHelper2 : ObjectReal
{
	public Door door;

	protected override void Awake()
	{
		base.Awake();

		DoorHelper.HelperFlags(this);
	}
}
