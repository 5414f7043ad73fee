/*
 * Booth that grants one of up to three randomly chosen traits in exchange for an
 * AugmentationCanister. Start calls FindAugmentations, which fills finalTraitList with traits that
 * no player already has. Each trait becomes a button with a name and description tooltip. Pressing
 * a trait button spends a canister, adds the trait, removes it from the offer, and disables the
 * booth once nothing remains.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AugmentationBooth : ObjectReal
{
	/// <summary>
	/// Candidates still available for selection after FindAugmentations has drawn from it.
	/// </summary>
	public List<string> potentialTraitList = new List<string>();
	/// <summary>
	/// Traits currently offered as buttons; it shrinks as they are bought.
	/// </summary>
	public List<string> finalTraitList = new List<string>();

	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
		buttonsHaveTooltips = true;
		pickUppable = true;
		customShadow = true;
	}

	protected override void Start()
	{
		base.Start ();
		MinimapDisplay ();
		FindAugmentations ();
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

	public void FindAugmentations()
	{
		potentialTraitList.Add("Likeable");
		potentialTraitList.Add("MoreFollowers");
		potentialTraitList.Add("GoodTrader");
		potentialTraitList.Add("KnockbackLess");
        potentialTraitList.Add("MedicalProfessional");
        potentialTraitList.Add("IdentifyScience");
		potentialTraitList.Add("RegenerateHealthWhenLow");

		// Traits player one already has are removed, and in coop mode player two's as well. For
		// example, if player one has Likeable and GoodTrader, five of the seven candidates remain.
		foreach (Trait aTrait in gc.playerAgent.statusEffects.TraitList)
		{
			if (potentialTraitList.Contains(aTrait.traitName))
			{
				potentialTraitList.Remove(aTrait.traitName);
			}
		}

		if (gc.coopMode)
		{
			foreach (Trait aTrait in gc.playerAgent2.statusEffects.TraitList)
			{
				if (potentialTraitList.Contains(aTrait.traitName))
				{
					potentialTraitList.Remove(aTrait.traitName);
				}
			}
		}

		// Three identical draws, each guarded by the count check, pick up to three distinct
		// traits. Random.Range with int arguments excludes the upper bound, so each index is
		// valid. Removing each pick prevents duplicates.
		if (potentialTraitList.Count > 0)
		{
			string trait = potentialTraitList[Random.Range(0,potentialTraitList.Count)];
			finalTraitList.Add(trait);
			potentialTraitList.Remove(trait);
		}
		if (potentialTraitList.Count > 0)
		{
			string trait = potentialTraitList[Random.Range(0,potentialTraitList.Count)];
			finalTraitList.Add(trait);
			potentialTraitList.Remove(trait);
		}
		if (potentialTraitList.Count > 0)
		{
			string trait = potentialTraitList[Random.Range(0,potentialTraitList.Count)];
			finalTraitList.Add(trait);
			potentialTraitList.Remove(trait);
		}
		// With no trait left to offer, the booth starts out non-functional.
		if (finalTraitList.Count == 0)
		{
			functional = false;
		}
	}

	//triggered when a player interacts with the object
	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		if (isBroken() == false)
		{
			if (interactingAgent.inventory.HasItem("AugmentationCanister"))
			{
				ShowObjectButtons();
			}
			else
			{
				interactingAgent.SayDialogue("AugmentationBoothNoCanister");
				StopInteraction();
			}
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();

		foreach (string trait in finalTraitList)
		{
			buttons.Add(trait);
		}
	}

	public override void EnteredButton(string buttonText)
	{
		base.EnteredButton(buttonText);

		Text tooltipTitle;
		Text tooltipDescrip;
		Text tooltipAP;
		// Keyboard players use the screen tooltip and other controllers use the world-space one.
		// Children 1 to 3 of the tooltip are the title, description and AP text fields.
		if (interactingAgent.controllerType == "Keyboard")
		{
			tooltipTitle = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(1).GetComponent<Text>();
			tooltipDescrip = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(2).GetComponent<Text>();
			tooltipAP = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(3).GetComponent<Text>();
		}
		else
		{
			tooltipTitle = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(1).GetComponent<Text>();
			tooltipDescrip = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(2).GetComponent<Text>();
			tooltipAP = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(3).GetComponent<Text>();
		}
		if (buttonText == "Done")
		{
			tooltipTitle.text = string.Empty;
			tooltipDescrip.text = string.Empty;
			tooltipAP.text = string.Empty;
		}
		else
		{
			tooltipTitle.text = gc.nameDB.GetName(buttonText,"StatusEffect");
			tooltipDescrip.text = gc.nameDB.GetName(buttonText,"Description");
			tooltipAP.text = string.Empty;
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);

		if (buttonText == "Done")
		{
			StopInteraction();
		}
		else
		{
			// The canister is checked again on press, because it may have been used up since
			// Interact. Either way the interaction closes afterwards.
			if (interactingAgent.inventory.HasItem("AugmentationCanister"))
			{
				interactingAgent.inventory.SubtractFromItemCount(interactingAgent.inventory.FindItem("AugmentationCanister"),1);
				interactingAgent.statusEffects.AddTrait(buttonText);
				interactingAgent.SayDialogue("AugmentationBoothSuccess");
				finalTraitList.Remove(buttonText);
				if (finalTraitList.Count == 0)
				{
					functional = false;
				}
			}
			else
			{
				interactingAgent.SayDialogue("AugmentationBoothNoCanister");
			}
			StopInteraction();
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
