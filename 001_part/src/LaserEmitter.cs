using UnityEngine;

// A security laser: while it emits, crossing it sets off the alarm.
public class LaserEmitter : ObjectReal
{
	public bool emittingLaser = true;

	protected override void Awake()
	{
		base.Awake();

		interactable = false;
		bulletsCanPass = true;
		electronic = true;
		attachedToWall = true;
		damageThreshold = 30;
	}
//---

	public override void LinkOperate(string linkState, Agent linkAgent)
	{
		if (linkState == "On")
		{
			emittingLaser = functional;
		}
		else if (linkState == "Off")
		{
			emittingLaser = false;
		}
		else
		{
			emittingLaser = !emittingLaser && functional;
		}
	}
//---

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		functional = false;
		emittingLaser = false;
	}
//---

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
			emittingLaser = false;
		}
	}
}
