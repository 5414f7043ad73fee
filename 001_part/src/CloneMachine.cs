using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class CloneMachine : ObjectReal
{
	// Script initialization
	protected override void Awake()
	{
		//Always do the parent script's action first
		base.Awake();
		
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
	}
	
	protected override void Start()
	{
		//Always do the parent script's action first
		base.Start();
		
		MinimapDisplay();
	}
	
	// Called by outside scripts
	public override void Interact(Agent agent)
	{
		//Always do the parent script's action first
		base.Interact(agent);
		
		if (!isBroken())
		{
			ShowObjectButtons();
		}
	}
	
	// Called by outside scripts
	public override void InteractFar(Agent agent)
	{
		//Always do the parent script's action first
		base.InteractFar(agent);
		
		if (!isBroken())
		{
			// Remote use is a 2-second "Hacking" operation. The buttons appear only afterwards,
			// through FinishedOperating.
			StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
		}
	}
	
	// Called by outside scripts- most commonly the Agent script
	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		//Always do the parent script's action first
		base.MakeNonFunctional(damagerObject);
		
		// The functional guard removes the light only once, however often this is called.
		if (functional)
		{
			functional = false;
			DestroyLightReal();
		}
	}
	
	// Called when an Agent finishes operating on this object
	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}
	
	// Called when you are creating the buttons you will see when you interact with this object, you can determine which appear and what they say here
	public override void DetermineButtons()
	{
		//Always do the parent script's action first
		base.DetermineButtons();
		
		// Remote use offers only a random clone. Close use offers item and self cloning.
		if (interactingAgent.interactionHelper.interactingFar)
		{
			buttons.Add("CloneRandomPerson");
		}
		else
		{
			buttons.Add("CloneItem");
			// CloneItem costs nothing here. Its price is charged per item in UseItemOnObject.
			buttonPrices.Add(0);

			buttons.Add("CloneSelf");
			buttonPrices.Add(50);
		}
	}
	
	// Called when the player has pressed a button
	public override void PressedButton(string buttonText, int buttonPrice)
	{
		//Always do the parent script's action first
		base.PressedButton(buttonText, buttonPrice);
		
		switch (buttonText)
		{
		case "CloneItem":
			ShowUseOn("CloneItem");
			break;
		case "CloneSelf":
            // The follower check runs before moneySuccess, so a player who cannot take another
            // follower is never charged the 50.
            if (interactingAgent.CanHaveMoreFollowers(true))
            {
                if (moneySuccess(buttonPrice))
                {
                    ClonePerson("Self");
                }
            }
            // The interaction ends whether or not a clone was made.
            StopInteraction();
            break;
		case "CloneRandomPerson":
			ClonePerson("Random");
            // Cleared right after the random clone, so the machine is no longer flagged hackable.
            hackable = false;
			StopInteraction();
			break;
		default:
			StopInteraction();
			break;
		}
	}
	
	public void ClonePerson(string personType)
	{
        
		Vector3 spawnTilePos = Vector3.zero;
		
		// Spawn on a neighbouring tile without a wall
		Vector3 southPos = new Vector3(tr.position.x, tr.position.y - TileInfo.tileSize, tr.position.z);
		Vector3 northPos = new Vector3(tr.position.x, tr.position.y + TileInfo.tileSize, tr.position.z);
		Vector3 eastPos = new Vector3(tr.position.x + TileInfo.tileSize, tr.position.y, tr.position.z);
		Vector3 westPos = new Vector3(tr.position.x - TileInfo.tileSize, tr.position.y, tr.position.z);
		
		TileData southTile = gc.tileInfo.GetTileData(southPos);
		TileData northTile = gc.tileInfo.GetTileData(northPos);
		TileData eastTile = gc.tileInfo.GetTileData(eastPos);
		TileData westTile = gc.tileInfo.GetTileData(westPos);
		// Neighbours are tried south, north, east, then west. The first tile with no wall material
		// is used.
		if (southTile.wallMaterial == string.Empty)
		{
			spawnTilePos = southPos;
		}
		else if (northTile.wallMaterial == string.Empty)
		{
			spawnTilePos = northPos;
		}
		else if (eastTile.wallMaterial == string.Empty)
		{
			spawnTilePos = eastPos;
		}
		else if (westTile.wallMaterial == string.Empty)
		{
			spawnTilePos = westPos;
		}
        
		// For "Self", and for any type other than "Random", the clone copies the interacting
		// agent's agentName.
		string agentName = interactingAgent.agentName;
		
		if (personType == "Random")
		{
			List<string> agentList = new List<string>();
            agentList.Add("Soldier");
            agentList.Add("Shopkeeper");
            agentList.Add("Gangbanger");
            agentList.Add("GangbangerB");
            agentList.Add("Hobo");
            agentList.Add("Thief");
            agentList.Add("DrugDealer");
            agentList.Add("Bartender");
            agentList.Add("Hacker");
            agentList.Add("Doctor");
            agentList.Add("Scientist");
            agentList.Add("OfficeDrone");
            agentList.Add("Guard");
            agentList.Add("Bouncer");
            agentList.Add("Slave");
            agentList.Add("Slavemaster");
            agentList.Add("Worker");
            agentList.Add("Gorilla");
            agentList.Add("Cop");
            agentList.Add("Vampire");
            agentList.Add("Athlete");
            agentList.Add("Assassin");
            agentList.Add("Comedian");
            agentList.Add("Wrestler");
            agentList.Add("Businessman");
            agentList.Add("Zombie");
            agentList.Add("WerewolfB");
			// Random.Range with ints excludes the maximum, so the index runs from 0 to Count - 1
			// and every name can be picked.
			agentName = agentList[Random.Range(0, agentList.Count)];
		}
		
		// Spawn agent
		Agent createdAgent = gc.spawnerMain.SpawnAgent(spawnTilePos, this, agentName);
		createdAgent.agentInteractions.HireUnofficially(createdAgent, interactingAgent);
		
		createdAgent.SayDialogue("CloneMachineAgent");
		animator.Play("MachineOperate", -1, 0.0f);
		
		gc.spawnerMain.SpawnParticleEffect("Spawn", createdAgent.tr.position, 0f);
		gc.audioHandler.Play(createdAgent, "Spawn");
		
		// Make the Agent able to go to other maps
		createdAgent.canGoBetweenLevels = true;
		createdAgent.defaultGoal = "WanderFar";
	}
	
	// Called by outside scripts- for when this object is damaged
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		//Always do the parent script's action first
		base.DamagedObject(damagerObject, damageAmount);
		
		// One hit at or above damageThreshold (15) destroys the machine. Weaker hits only reach
		// the base handling.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        // Only items with a value, that can be cloned and are not quest items pass. Armour, head
        // armour, melee weapons and projectile weapons are refused. A passing item returns true
        // even when nothing is cloned because the inventory is full or the money is short.
        if (!item.questItem && item.itemValue > 0 && !item.cantBeCloned && !item.isArmor && !item.isArmorHead && item.itemType != "WeaponProjectile" && item.itemType != "WeaponMelee")
        {
            if (combineType == "Combine")
            {
                if (!interactingAgent.inventory.hasEmptySlotForItem(item))
                {
                    interactingAgent.inventory.PlayerFullResponse(interactingAgent);
                }
                else if (moneySuccess((int)((float)determineMoneyCost(item.itemValue) * 1.5f)))
                {
                    InvItem newItem = new InvItem();
                    newItem.invItemName = item.invItemName;
                    // A clone is always a single unit, whatever the count of the source stack.
                    newItem.invItemCount = 1;
                    newItem.contents = item.contents;
                    newItem.ItemSetup(true);

                    interactingAgent.inventory.AddItem(newItem);
                    interactingAgent.SayDialogue("CloneMachineItem");
                    animator.Play("MachineOperate", -1, 0.0f);
                }
            }
            return true;
        }
        return false;
    }
}
