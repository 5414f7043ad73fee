/*
 * Ammo dispenser that refills a projectile weapon's ammo to its maximum for money. A near
 * interaction needs a WeaponProjectile in the inventory and offers RefillGun, which leads into
 * UseItemOnObject. A far interaction runs a 2 second hack and then offers ReduceAmmoPrices, which
 * sets hacked to 1. That cuts later refill prices to 75% and stops further hacking. Update drives
 * a two-frame blinking sprite while the unit sits in its original place facing south.
 */
using UnityEngine;

public class AmmoDispenser : ObjectReal
{
	/// <summary>
	/// 1 after ReduceAmmoPrices has been pressed; UseItemOnObject then multiplies the refill price
	/// by 0.75.
	/// </summary>
	public int hacked;
	/// <summary>
	/// Seconds left until the next sprite swap in AnimationSequence.
	/// </summary>
	private float animationCountdown = 0f;

	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 30;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
	}

	protected override void Start ()
	{
		base.Start ();

		MinimapDisplay ();
	}

	//triggered when a player interacts with the object
	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		if (isBroken() == false)
		{
			bool usableItem = false;
			for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
			{
				if (interactingAgent.inventory.InvItemList[i].itemType == "WeaponProjectile")
				{
					usableItem = true;
					break;
				}
			}
			if (usableItem == true)
			{
				ShowObjectButtons();
			}
			else
			{
				interactingAgent.SayDialogue("CantUseAmmoDispenser");
				StopInteraction();
			}
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional (damagerObject);

		// The functional check makes the light removal happen only on the first call.
		if (functional == true)
		{
			functional = false;
			DestroyLightReal ();
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar (agent);

		if (!isBroken())
		{
			StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
		}
	}

	public override void FinishedOperating()
	{
		// The hack completes only for far interactions; the buttons it shows are chosen by
		// DetermineButtons from the same interactingFar flag.
		if (interactingAgent.interactionHelper.interactingFar == true)
		{
			ShowObjectButtons();
		}
	}
		
	public override void DetermineButtons()
	{
		base.DetermineButtons ();


		if (interactingAgent.interactionHelper.interactingFar)
		{
			buttons.Add("ReduceAmmoPrices");
		}
		else
		{
			buttons.Add("RefillGun");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);

		switch (buttonText)
		{
		case "RefillGun":
			ShowUseOn("RefillGun");
			break;
		case "ReduceAmmoPrices":
			hacked = 1;
			// Clearing hackable means the discount can be applied only once.
			hackable = false;
			StopInteraction();
			break;
		default: StopInteraction();
			break;
		}
	}

	public void RefillGun(int buttonPrice)
	{
		InvItem gun = interactingAgent.inventory.equippedWeapon;
		// The equipped weapon must be a real projectile weapon; fists count as not equipped.
		if (gun.invItemName == "Fist" || gun.itemType != "WeaponProjectile")
		{
			interactingAgent.SayDialogue("AmmoDispenserEquip");
			StopInteraction();
		}
		else if (gun.invItemCount == gun.maxAmmo)
		{
			interactingAgent.SayDialogue("AmmoDispenserFull");
			StopInteraction();
		}
		else
		{
			if (moneySuccess(buttonPrice))
			{
				gun.invItemCount = gun.maxAmmo;
				interactingAgent.SayDialogue("AmmoDispenserFilled");
				StopInteraction();
			}
			else
			{
				StopInteraction();
			}
		}
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		if (item.itemType == "WeaponProjectile")
		{
			if (combineType == "Combine")
			{
				// The price covers only the missing fraction of the item's value. For example,
				// with itemValue 100, maxAmmo 20 and 5 rounds loaded, moneyCountAmmo is 25 and the
				// base cost is 75, or 56 after the hacked 0.75 factor and the int cast. That
				// figure then goes through determineMoneyCost and is clamped to between 0 and
				// 9999.
				float moneyCountAmmo = (float)item.invItemCount / (float)item.maxAmmo * item.itemValue;
				float storeValuePercent = 1f;
				if (hacked == 1)
				{
					storeValuePercent = 0.75f;
				}
				if (item.invItemCount == item.maxAmmo)
				{
					interactingAgent.SayDialogue("AmmoDispenserFull");
					gc.audioHandler.Play(this, "CantDo");
				}
				else
				{
					if (moneySuccess(Mathf.Clamp(determineMoneyCost((int)((item.itemValue - moneyCountAmmo) * storeValuePercent)),0,9999)))
					{
						
						item.invItemCount = item.maxAmmo;
						interactingAgent.SayDialogue("AmmoDispenserFilled");
						animator.Play("MachineOperate",-1,0f);
					}
				}
			}
			return true;
		}
		return false;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public void AnimationSequence()
	{
		// The animation runs only for south-facing, active, undestroyed units that have not been
		// moved.
		if (destroying == false && direction == "S" && activeObject)
		{
			if (notInOriginalLocation == false)
			{
				animationCountdown -= Time.deltaTime;

				if (animationCountdown <= 0)
				{
					// The sprite toggles between the two frames every 0.2 seconds while the unit
					// is functional. Once it is non-functional, every tick resets it to the base
					// "AmmoDispenser" frame.
					if (spr.CurrentSprite.name == "AmmoDispenser" && functional)
					{
						spr.SetSprite("AmmoDispenser2");
					}
					else
					{
						spr.SetSprite("AmmoDispenser");
					}

					objectSprite.RefreshRenderer();

					animationCountdown = 0.2f;
				}
			}
		}
	}

	void Update()
	{
		AnimationSequence();
	}
}
