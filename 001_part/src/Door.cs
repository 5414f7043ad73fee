/*
 * A door that agents open, close, lock, trap with a detonator or smash. Awake finds or makes its
 * two helper children and points each back at the door. Interact, security links and prison
 * release all end in OpenDoor and CloseDoor, which switch the collider and the sprite together;
 * locked only stops Interact, since OpenDoor never checks it. The random setup methods choose a
 * lock or a detonator, and a locked door is hardened one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// A door in a wall. Its helpers (children "DoorHelper" in front, "DoorHelper2" inside) are made when it wakes; the
// spawner places and wires them.
public class Door : ObjectReal
{
	/// <summary>
	/// Shared by every door: FreeFromPrison opens the door for the agent stored here and credits it
	/// if it is a player; null opens the door with no credit and no blast.
	/// </summary>
	public static Agent freerAgent;

	public DoorHelper doorHelper;
	public DoorHelper2 doorHelper2;
	public string doorType = string.Empty;
	public bool open;
	public bool locked;
	/// <summary>
	/// Lock sets it and Unlock leaves it alone, so a link switched On locks again any door that was
	/// ever locked.
	/// </summary>
	public bool wasLocked;
	public bool detonator;
	public int prisonDoor;
	public bool prisonWallDown;

	protected override void Awake()
	{
		base.Awake();

		interactable = true;
		damageThreshold = 30;
		noLight = true;
		customShadow = true;

		// A child already named DoorHelper is reused, else one is made; the component is added
		// only when it is missing, so none is doubled.
		Transform helperTr = tr.Find("DoorHelper");
		GameObject helperObject = helperTr != null ? helperTr.gameObject : new GameObject("DoorHelper");
		helperObject.transform.SetParent(tr, false);
		doorHelper = helperObject.GetComponent<DoorHelper>();
		if (doorHelper == null)
		{
			doorHelper = helperObject.AddComponent<DoorHelper>();
		}
		doorHelper.door = this;

		Transform helper2Tr = tr.Find("DoorHelper2");
		GameObject helper2Object = helper2Tr != null ? helper2Tr.gameObject : new GameObject("DoorHelper2");
		helper2Object.transform.SetParent(tr, false);
		doorHelper2 = helper2Object.GetComponent<DoorHelper2>();
		if (doorHelper2 == null)
		{
			doorHelper2 = helper2Object.AddComponent<DoorHelper2>();
		}
		doorHelper2.door = this;
	}
//---

	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		if (locked)
		{
			gc.audioHandler.Play(this, "CantDo");
		}
		else if (open)
		{
			CloseDoor();
		}
		else
		{
			OpenDoor(agent);
		}
		StopInteraction();
	}
//---

	public void OpenDoor(Agent agent)
	{
		if (open || destroyed)
		{
			return;
		}
		open = true;
		objectCollider.enabled = false;
		spr.SetSprite(direction == "E" || direction == "W" ? "DoorNSOpen" : "DoorOpen");
		gc.audioHandler.Play(this, "DoorOpen");
		// The trap fires once, cleared before the blast, on an agent whose ownerID differs from
		// the door's owner; an ownerless door (owner 0) blasts anyone.
		if (detonator && agent != null && (owner == 0 || agent.ownerID != owner))
		{
			detonator = false;
			gc.spawnerMain.SpawnExplosion(agent, tr.position, "Normal", false);
		}
	}
//---

	public void CloseDoor()
	{
		if (!open || destroyed)
		{
			return;
		}
		open = false;
		objectCollider.enabled = true;
		spr.SetSprite(direction == "E" || direction == "W" ? "DoorNS" : "Door");
		gc.audioHandler.Play(this, "DoorClose");
	}
//---

	public void Lock()
	{
		locked = true;
		wasLocked = true;
		if (open)
		{
			CloseDoor();
		}
	}
//---

	public void Unlock()
	{
		locked = false;
	}
//---

	// A locked door takes a strong blow to break.
	public IEnumerator MakeDoorHard()
	{
		// locked is read a frame later, so a door unlocked in the meantime keeps its threshold of
		// 30.
		yield return null;
		if (locked)
		{
			damageThreshold = 50;
			damageAccumulates = false;
		}
	}
//---

	public void LockOrDetonatorOrNo()
	{
		// 0, 1 or 2 with equal chance: 0 locks and hardens, 1 sets the detonator, and 2 leaves the
		// door plain.
		switch (Random.Range(0, 3))
		{
		case 0:
			Lock();
			StartCoroutine(MakeDoorHard());
			break;
		case 1:
			detonator = true;
			break;
		}
	}
//---

	public void DetonatorOrNo()
	{
		if (Random.Range(0, 2) == 0)
		{
			detonator = true;
		}
	}
//---

	public void LockOrDetonator()
	{
		if (Random.Range(0, 2) == 0)
		{
			Lock();
			StartCoroutine(MakeDoorHard());
		}
		else
		{
			detonator = true;
		}
	}
//---

	// The prison door gives way ("Wall": its wall was broken); whoever broke in gets the credit.
	public void FreeFromPrison(string freeType)
	{
		Unlock();
		OpenDoor(freerAgent);
		if (freerAgent != null && freerAgent.isPlayer > 0 && freerAgent.skillPoints != null)
		{
			freerAgent.skillPoints.AddPoints("FreePrisonerPoints");
		}
	}
//---

	// Security links: "Off" unlocks and opens, "On" closes (and locks a door that was locked), none toggles.
	public override void LinkOperate(string linkState, Agent linkAgent)
	{
		if (linkState == "Off")
		{
			Unlock();
			OpenDoor(null);
		}
		else if (linkState == "On")
		{
			CloseDoor();
			if (wasLocked)
			{
				locked = true;
			}
		}
		else if (open)
		{
			CloseDoor();
		}
		else
		{
			Unlock();
			OpenDoor(null);
		}
	}
//---

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
