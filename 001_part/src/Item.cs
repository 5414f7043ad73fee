using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// An item lying on the floor (its data is invItem). Its prefab part is built when it wakes: the item with its collider
// and Movement, and the child "ItemImage" (tag "ItemImage") with the picture, its hit collider and the ObjectSprite.
public class Item : PlayfieldObject
{
	public InvItem invItem;
	public Animator animator;
	public Movement movement;
	public Collider2D myCollider2D;
	public Agent thrower;
	public Agent owner;
	public int startingOwner;
	public bool justSpilled;
	public GameObject itemObject;
	public Explosion containerExplosion;
	public float timer;
	public int timeCountdownClock;
	public Danger danger;
	public int dangerPenaltyAmount;
	public bool makeObjectsHaveColliders;
	public bool cantPickUp;

	private bool exploded;

	protected override void Awake()
	{
		base.Awake();

		playfieldObjectType = "Item";
		objectName = "Item";

		// The prefab's parts
		BoxCollider2D itemCollider = GetComponent<BoxCollider2D>();
		if (itemCollider == null)
		{
			itemCollider = go.AddComponent<BoxCollider2D>();
			itemCollider.size = new Vector2(0.32f, 0.32f);
		}
		myCollider2D = itemCollider;
		movement = GetComponent<Movement>();
		if (movement == null)
		{
			movement = go.AddComponent<Movement>();
		}
		animator = GetComponent<Animator>();
		if (animator == null)
		{
			animator = go.AddComponent<Animator>();
		}

		Transform imageTr = tr.Find("ItemImage");
		GameObject imageObject;
		if (imageTr != null)
		{
			imageObject = imageTr.gameObject;
		}
		else
		{
			imageObject = new GameObject("ItemImage");
			imageObject.transform.SetParent(tr, false);
		}
		imageObject.tag = "ItemImage";
		BoxCollider2D imageCollider = imageObject.GetComponent<BoxCollider2D>();
		if (imageCollider == null)
		{
			imageCollider = imageObject.AddComponent<BoxCollider2D>();
			imageCollider.size = new Vector2(0.32f, 0.32f);
		}
		imageCollider.isTrigger = true;
		spr = imageObject.GetComponent<tk2dSprite>();
		if (spr == null)
		{
			spr = imageObject.AddComponent<tk2dSprite>();
		}
		if (imageObject.GetComponent<MeshRenderer>() == null)
		{
			imageObject.AddComponent<MeshRenderer>();
		}
		objectSprite = imageObject.GetComponent<ObjectSprite>();
		if (objectSprite == null)
		{
			objectSprite = imageObject.AddComponent<ObjectSprite>();
		}
		objectSprite.item = this;

		if (gc != null)
		{
			gc.itemDic[UID] = this;
		}
	}
//---

	void Start()
	{
		if (invItem != null)
		{
			spr.SetSprite(invItem.spriteName != null ? invItem.spriteName : invItem.invItemName);
			go.name = invItem.invItemName + " (" + UID + ")";
			description = invItem.invItemDescription;
			if (invItem.agent != null && startingOwner == 0 && invItem.agent.isPlayer == 0)
			{
				owner = invItem.agent;
				startingOwner = invItem.agent.ownerID;
			}
		}
	}
//---

	public void RemoveFromRegistries()
	{
		if (gc == null)
		{
			return;
		}
		Item registered;
		if (gc.itemDic.TryGetValue(UID, out registered) && registered == this)
		{
			gc.itemDic.Remove(UID);
		}
		gc.objectModifyEnvironmentList.Remove(this);
		if (danger != null)
		{
			gc.spawnerMain.dangerList.Remove(danger);
			Destroy(danger.gameObject);
			danger = null;
		}
	}
//---

	// Explosives on the floor go off when hit.
	public void Damage(Melee myMelee)
	{
		if (IsExplosive())
		{
			Explode(myMelee.agent);
		}
	}
//---

	public void Damage(Explosion myExplosion)
	{
		if (myExplosion == containerExplosion)
		{
			return;
		}
		if (IsExplosive())
		{
			Explode(myExplosion.agent);
		}
	}
//---

	bool IsExplosive()
	{
		if (invItem == null)
		{
			return false;
		}
		return invItem.invItemName == "Grenade" || invItem.invItemName == "LandMine" || invItem.invItemName == "TimeBomb";
	}
//---

	// A land mine goes off under whoever touches it.
	public void TouchMe(Agent myAgent)
	{
		if (invItem != null && invItem.reactOnTouch)
		{
			Explode(thrower != null ? thrower : myAgent);
		}
	}
//---

	void Explode(Agent causerAgent)
	{
		if (exploded)
		{
			return;
		}
		exploded = true;
		string explosionType = "Normal";
		if (invItem != null && invItem.invItemName == "TimeBomb")
		{
			explosionType = "Huge";
		}
		containerExplosion = gc.spawnerMain.SpawnExplosion(causerAgent, tr.position, explosionType, false);
		DestroyMe();
	}
//---

	public void SetCantPickUp(bool cantPickUpNow)
	{
		cantPickUp = cantPickUpNow;
	}
//---

	// A boombox plays: its music draws people to it, then it stops.
	public IEnumerator BoomboxPlay()
	{
		for (int i = 0; i < 10; i++)
		{
			if (this == null || exploded)
			{
				yield break;
			}
			Noise myNoise = gc.spawnerMain.SpawnNoise(tr.position, 3f, this, "Attract");
			if (myNoise != null)
			{
				myNoise.distraction = true;
			}
			yield return new WaitForSeconds(1f);
		}
		if (stateIndicator != null)
		{
			stateIndicator.StateIndicatorOff();
		}
		animator.Play("BoomboxOff", -1, 0f);
		SetCantPickUp(false);
	}
//---

	// The time bomb's clock, once a second: at zero it goes off.
	public void TimeCountdown()
	{
		timeCountdownClock--;
		timer = timeCountdownClock;
		if (timeCountdownClock <= 0)
		{
			CancelInvoke("TimeCountdown");
			Explode(thrower);
		}
	}
//---

	// The item leaves the floor at the end of the frame (callers may be walking gc.itemDic).
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (interactingAgent != null)
		{
			StopInteraction();
		}
		CancelInvoke();
		Destroy(go);
	}
}
