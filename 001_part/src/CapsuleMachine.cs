/*
 * Paid capsule vending machine that hands out one random item. A near interaction shows
 * SpawnCapsuleItem at myPrice. A far interaction runs a 2 second hack and offers
 * LowerCapsuleMachinePrice, which drops myPrice from 60 to 45 for later purchases.
 */
using UnityEngine;

public class CapsuleMachine : ObjectReal
{
	public bool hacked;
	public int normalPrice;
	public int hackedPrice;
	/// <summary>
	/// Price shown on the spawn button and charged through determineMoneyCost; it starts as
	/// normalPrice.
	/// </summary>
	public int myPrice;

	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
		normalPrice = 60;
		hackedPrice = 45;
		myPrice = normalPrice;
	}

	protected override void Start ()
	{
		base.Start ();

		MinimapDisplay ();
	}

	//triggered when a player interacts with the object
	public override void Interact(Agent agent)
	{
		base.Interact (agent);

		if (isBroken() == false)
		{
			ShowObjectButtons();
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

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional (damagerObject);

		if (functional == true)
		{
			functional = false;
			DestroyLightReal ();
		}
	}

	public override void FinishedOperating()
	{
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
			buttons.Add("LowerCapsuleMachinePrice");
		}
		else
		{
			buttons.Add("SpawnCapsuleItem");
			// The price entry lines up with the SpawnCapsuleItem button just added.
			buttonPrices.Add(myPrice);
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);

		switch (buttonText)
		{
		case "SpawnCapsuleItem":
			SpawnCapsuleItem ();
			break;
		case "LowerCapsuleMachinePrice":
			myPrice = hackedPrice;
			break;
		default: StopInteraction();
			break;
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

	public void SpawnCapsuleItem()
	{
		// A free inventory slot is checked before any money is taken, so a full inventory costs
		// nothing.
		if (!interactingAgent.inventory.hasEmptySlot())
		{
			interactingAgent.inventory.PlayerFullResponse(interactingAgent);
			StopInteraction();
		}
		else if (!moneySuccess(determineMoneyCost(myPrice)))
		{
			StopInteraction();
		}
		else
		{
			InvItem capsuleItem = new InvItem();
			// The item name is drawn from the "DefaultChallenge" item selection, and ItemSetup
			// runs before invItemCount is set to its rewardCount.
			capsuleItem.invItemName = gc.randomSelection.RandomSelect("DefaultChallenge","Items");
			capsuleItem.ItemSetup(false);
			capsuleItem.invItemCount = capsuleItem.rewardCount;
			capsuleItem.ShowPickingUpText(interactingAgent);
			interactingAgent.inventory.AddItem(capsuleItem);
			animator.Play("MachineOperate",-1,0f);
			StopInteraction();
		}
	}
}
