using UnityEngine;

// The spot in front of a door, where agents stand to use it.
public class DoorHelper : ObjectReal
{
	public Door door;

	protected override void Awake()
	{
		base.Awake();

		HelperFlags(this);
	}
//---

	// A helper is a marker only: nothing hits, sees or touches it.
	public static void HelperFlags(ObjectReal helper)
	{
		helper.notRealObject = true;
		helper.interactable = false;
		helper.mouseable = false;
		helper.bulletsCanPass = true;
		helper.meleeCanPass = true;
		helper.noInterest = true;
		helper.noLight = true;
		helper.noShadow = true;
		helper.fireProof = true;
		helper.OnFloor = true;
		helper.objectCollider.enabled = false;
		helper.objectHitbox.enabled = false;
		helper.objectMeshRenderer.enabled = false;
	}
}
