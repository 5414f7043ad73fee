/*
 * Non-interactive chair that faces away from walls and is destroyed by a single strong hit.
 */
using UnityEngine;

public class Chair : ObjectReal
{
	protected override void Awake()
	{
		base.Awake ();

		noLight = true;
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		bulletsCanPass = true;
		interactable = false;
		damageThreshold = 30;
		pickUppable = true;
		customShadow = true;
	}

	protected override void Start()
	{
		base.Start ();

		// Runs in Start, after Awake has set 30, so objects named with "Chair2" end up breaking at
		// 5 damage instead.
		if (name.Contains("Chair2"))
		{
			damageThreshold = 5;
		}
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
