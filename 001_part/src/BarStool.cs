/*
 * Light breakable stool that bullets pass through and that can't be interacted with. A single hit
 * of 5 damage or more destroys it.
 */
using UnityEngine;

public class BarStool : ObjectReal
{
	protected override void Awake()
	{
		base.Awake ();

		noLight = true;
		bulletsCanPass = true;
		interactable = false;
		damageThreshold = 5;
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
