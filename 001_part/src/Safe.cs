/*
 * A safe refuses interaction while locked and otherwise shows its contents as a chest; a link
 * operating it locks it on "On" and unlocks it on any other state.
 */
using UnityEngine;

// A locked box: once unlocked (by a computer or a switch) it opens like a chest.
public class Safe : ObjectReal
{
	public bool locked = true;

	protected override void Awake()
	{
		base.Awake();

		chestReal = true;
		chestMoneyTier = 3;
		shiftTowardWalls = true;
		damageThreshold = 200;
		damageAccumulates = false;
		customShadow = true;
	}
//---

	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		if (locked)
		{
			gc.audioHandler.Play(this, "CantDo");
			StopInteraction();
		}
		else
		{
			ShowChest();
		}
	}
//---

	public void UnlockSafe()
	{
		locked = false;
	}
//---

	public override void LinkOperate(string linkState, Agent linkAgent)
	{
		if (linkState == "On")
		{
			locked = true;
		}
		else
		{
			UnlockSafe();
		}
	}
//---

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		// Damage does not add up here, so only a single hit of 200 or more destroys the safe.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
