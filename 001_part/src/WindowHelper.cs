using UnityEngine;

// The spot in front of a window.
public class WindowHelper : ObjectReal
{
	public Window window;

	protected override void Awake()
	{
		base.Awake();

		DoorHelper.HelperFlags(this);
	}
}
