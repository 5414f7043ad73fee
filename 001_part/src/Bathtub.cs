/*
 * Non-interactive bathtub that snaps toward walls and can be picked up; a single hit of 30 damage
 * or more destroys it.
 */
using UnityEngine;

public class Bathtub : ObjectReal
{
	protected override void Awake()
	{
		base.Awake ();

		noLight = true;
		shiftTowardWalls = true;
		interactable = false;
		damageThreshold = 30;
		pickUppable = true;
		customShadow = true;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
