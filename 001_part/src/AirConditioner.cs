/*
 * Air conditioner that players can load with a syringe, cocktail or drug consumable to pollute the
 * air vents of its own chunk. An interaction is turned away if a Gas object already exists in the
 * same starting chunk, or if the agent carries no usable item. Otherwise the InsertItem button
 * opens the use-on picker, and UseItemOnObject starts a 2 second "Polluting" operation. When that
 * operation finishes, FinishedOperating spends one item and CreateGas copies its effect into every
 * GasVent of the chunk before the linked vents are triggered.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AirConditioner : ObjectReal
{
	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		destroyIfBetweenWalls = true;
		pickUppable = true;
		damageThreshold = 30;
		customShadow = true;
	}

	protected override void Start ()
	{
		base.Start ();

		// Started from Start rather than Awake, so the coroutine runs only once base setup and
		// placement have happened.
		StartCoroutine (RemoveIfNextToObject ());
	}

	//triggered when a player interacts with the object
	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		// Only one active gassing per chunk is allowed: a Gas object whose startingChunk matches
		// this one ends the interaction before any buttons are shown.
		foreach (KeyValuePair<int, PlayfieldObject> pair in gc.playfieldObjectDic)
		{
			if (pair.Value.objectName == "Gas")
			{
				if (startingChunk == pair.Value.startingChunk)
				{
					Gas theGas = (Gas)pair.Value;
					interactingAgent.SayDialogue("AlreadyGassing");
					StopInteraction();
					return;
				}
			}
		}

		// When the machine is broken, this override does nothing further.
		if (isBroken() == false)
		{
			bool usableItem = false;
			for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
			{
				if (playerHasUsableItem(interactingAgent.inventory.InvItemList[i]))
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
				interactingAgent.SayDialogue("CantUseAirConditioner");
				StopInteraction();
			}
		}
	}
		
	public override void DetermineButtons()
	{
		base.DetermineButtons();

		buttons.Add("InsertItem");
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);

		switch (buttonText)
		{
		case "InsertItem":
			ShowUseOn("InsertItem");
			break;
		default: StopInteraction();
			break;
		}
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Returns true for any acceptable item even when combineType is not "Combine", so the item
		// counts as valid. Only an actual combine starts the operation.
		if (item.invItemName == "Syringe" || item.invItemName == "Cocktail" || (item.itemType == "Consumable" && item.Categories.Contains("Drugs")))
		{
			if (combineType == "Combine")
			{
				StartCoroutine(Operating(interactingAgent, item, 2f, true, "Polluting"));
			}

			return true;
		}
		return false;
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		// Must accept the same items that UseItemOnObject accepts, because Interact uses it to
		// decide whether to show the buttons at all.
		if (myItem.invItemName == "Syringe" || myItem.invItemName == "Cocktail" || (myItem.itemType == "Consumable" && myItem.Categories.Contains("Drugs")))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public override void FinishedOperating()
	{
		// One unit of the item is spent first, then its effect is spread to the vents, then
		// ownership and skill points are applied, and the interaction closes last.
		operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
		CreateGas(operatingItem);
		gc.OwnCheck(operatingAgent, go, "Normal", 0);
		operatingAgent.skillPoints.AddPoints("PoisonAirPoints");
		StopInteraction();
	}

	public void CreateGas(InvItem item)
	{
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			if (pair.Value.objectName == "GasVent")
			{
				if (startingChunk == pair.Value.startingChunk)
				{
					GasVent gasVent = (GasVent)pair.Value;

					// Syringes and cocktails pass their first stored content, and the vent keeps a
					// reference to the item itself. Drug consumables pass their statusEffect
					// instead.
					if (item.invItemName == "Syringe" || item.invItemName == "Cocktail")
					{
						gasVent.contents.Add(item.contents[0]);
						gasVent.syringe = item;
					}
					else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
					{
						gasVent.contents.Add(item.statusEffect);
					}
				}
			}
		}

		SwitchLinkOperate("GasVents", null, interactingAgent);
		animator.Play("MachineOperate",-1,0f);
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		// A single hit of at least damageThreshold (30) destroys the machine outright.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}


}
