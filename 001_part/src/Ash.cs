/*
 * Inert debris that can't be interacted with or moused over, lets bullets and melee pass, and is
 * fireproof with no light or shadow.
 */
using UnityEngine;

public class Ash : ObjectReal
{
	protected override void Awake()
	{
		base.Awake ();

		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noLight = true;
		damageAccumulates = false;
		fireProof = true;
		noShadow = true;
	}
}
