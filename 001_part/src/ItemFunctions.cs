using UnityEngine;
using System.Collections.Generic;

public class ItemFunctions {
	GameController gc;


	/// <summary>
	/// ItemFunctions is a plain class, so no engine callback sets gc. Every public method calls
	/// this first to fetch the controller lazily.
	/// </summary>
	public void MyStart (){
		if (gc == null){
			gc = GameController.gameController;
			}
		}


	public void UseItem (InvItem item, Agent agent){
		MyStart ();
		// Each item instance counts toward the player's itemsUsed stat at most once, because of
		// the used flag. Only Usable-category or Consumable-type items count, and non-player
		// agents (isPlayer 0) never do.
		if (item.Categories.Contains ("Usable") || item.itemType == "Consumable"){
			if (!item.used){
				item.used = true;
				if (agent.isPlayer > 0){
					gc.sessionData.endStats[agent.isPlayer].itemsUsed ++;
					}
				}
			}
		
		switch (item.invItemName){
		case "AmmoStealer":
			item.invInterface.ShowOrHideTarget (item);
			break;
		case "BaconCheeseburger":
			if (agent.statusEffects.hasTrait ("BloodRestoresHealth")){
				agent.SayDialogue ("OnlyBloodGivesHealth");
				} else {
				agent.statusEffects.ChangeHealth (DetermineHealthChange (item, agent));
				item.database.SubtractFromItemCount (item, 1);
				gc.audioHandler.Play (agent, "UseFood");
				UseItemAnim (item, agent);
				}
			break;
		case "Banana":
			if (agent.statusEffects.hasTrait ("BloodRestoresHealth")){
				agent.SayDialogue ("OnlyBloodGivesHealth");
				} else {
				agent.statusEffects.ChangeHealth (DetermineHealthChange (item, agent));
				item.database.SubtractFromItemCount (item, 1);
				item.database.AddItemOrDrop ("BananaPeel", 1);
				gc.audioHandler.Play (agent, "UseFood");
				UseItemAnim (item, agent);
				}
			break;
		case "Beer":
			if (agent.statusEffects.hasTrait ("BloodRestoresHealth")){
				agent.SayDialogue ("OnlyBloodGivesHealth");
				} else {
				agent.statusEffects.ChangeHealth (DetermineHealthChange (item, agent));
				item.database.SubtractFromItemCount (item, 1);
				gc.audioHandler.Play (agent, "UseDrink");
				UseItemAnim (item, agent);
				}
			break;
		case "Blindenizer":
			// Every agent except the two player agents is affected, including the user's own
			// followers.
			for (int i=0;i<gc.agentList.Count;i++){
				Agent other = gc.agentList[i];
			if (other != gc.playerAgent && other != gc.playerAgent2){
					other.statusEffects.AddStatusEffect ("BadVision");
					}
				}
			item.database.SubtractFromItemCount (item, 1);
			gc.mainGUI.fader.GetComponent <Animator>().Play("FadeSplit", 0, 0);
			UseItemAnim (item, agent);
			break;
		case "BodyVanisher":
			// Only dead bodies within 0.64 units are candidates, and the nearest of them is
			// chosen. The starting value of 100 only has to exceed that radius.
			float closestDist = 100;
			Agent closestAgent = null;		
			for (int i=0;i<gc.agentList.Count;i++){
				Agent other = gc.agentList[i];
			if (other.dead && !other.disappeared && !other.fellInHole && !other.fakeDead){
					float dist = Vector2.Distance (agent.tr.position, other.tr.position);
					if (dist < 0.64f && dist < closestDist){
						closestDist = dist;
						closestAgent = other;
						}
					}
				}
			// With no body in range, nothing happens and the item is kept.
			if (closestAgent != null){
				closestAgent.statusEffects.Disappear ();
				closestAgent.bodyVanished = true;
				gc.spawnerMain.SpawnStateIndicator (closestAgent, "NoAnim");
				gc.spawnerMain.SpawnParticleEffect ("Spawn", closestAgent.tr.position, 0);
				gc.audioHandler.Play (agent, "Spawn");
				item.database.SubtractFromItemCount (item, 1);
				UseItemAnim (item, agent);
				}
			break; 
		case "Boombox":
			// One unit is split off the stack and dropped into the world; the music and animation
			// run on that world object.
			Item newItem = agent.inventory.DropItemAmount (item, 1);
			gc.audioHandler.Play (newItem, "Boombox");
			gc.spawnerMain.SpawnStateIndicator (newItem, "MusicNotes");
			newItem.animator.Play ("BoomboxAnim", -1, 0);
			newItem.SetCantPickUp (true);
			newItem.StartCoroutine (newItem.BoomboxPlay());
			break;
		case "CardboardBox":
			// The same item toggles: it enters a box only when not already under one and not
			// invisible, and otherwise exits.
			if (!agent.underBox && !agent.invisible){
				gc.audioHandler.Play (agent, "BeginCombine");
				agent.statusEffects.EnterBox ();
			} else {
				gc.audioHandler.Play (agent, "BeginCombine");
				agent.statusEffects.ExitBox (false);
				}
			break;
		case "CigaretteLighter":
			break;
		case "Cigarettes":
			// A lighter or blowtorch must be carried, but neither is consumed.
			if (item.database.HasItem ("CigaretteLighter") || item.database.HasItem ("Blowtorch")){
			    item.database.SubtractFromItemCount (item, 1);
				agent.statusEffects.AddStatusEffectSpecial (item.statusEffect, agent, agent);
				agent.SayDialogue ("CigaretteSmoked");
			    UseItemAnim (item, agent);
			} else {
				agent.SayDialogue ("CigaretteNeedLighter");				
				}
			break;
		case "Cocaine":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			UseItemAnim (item, agent);
			break;
		case "Cocktail":
			// An empty cocktail does nothing and is not consumed. Only the first content applies,
			// after a delay.
			if (item.contents.Count > 0){
				agent.statusEffects.StartCoroutine (agent.statusEffects.AddStatusEffectDelayed (item.contents[0], agent));
				item.database.SubtractFromItemCount (item, 1);
			    gc.audioHandler.Play (agent, "UseDrink");
			    agent.SayDialogue ("DrankDrink");
				UseItemAnim (item, agent);
				}
			break;
		case "Cologne":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			UseItemAnim (item, agent);
			break;
		case "CritterUpper":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			gc.audioHandler.Play (agent, "UseFood");
			UseItemAnim (item, agent);
			break; 
		case "CyanidePill":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffectSpecial (item.statusEffect, agent, agent);
			gc.audioHandler.Play (agent, "UseFood");
			UseItemAnim (item, agent);
			break; 
		case "Depossessor":
			if (!agent.possessing){
				agent.statusEffects.PressedSpecialAbility ();
			} else {
				agent.statusEffects.Depossess (item, false);
				}
			break;
		case "ElectroPill":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			gc.audioHandler.Play (agent, "UseFood");
			UseItemAnim (item, agent);
			break; 
		case "FirstAidKit":
			if (agent.statusEffects.hasTrait ("BloodRestoresHealth")){
				agent.SayDialogue ("OnlyBloodGivesHealth2");
				} else {
				agent.statusEffects.ChangeHealth (DetermineHealthChange (item, agent));
				item.database.SubtractFromItemCount (item, 1);
				gc.audioHandler.Play (agent, "Heal");
				UseItemAnim (item, agent);
				}
			break;
		case "Flask":
			// The flask itself is kept; only its contents are applied and emptied.
			if (item.contents.Count > 0){
				item.addStatusEffectFromContents (agent);
				item.contents.Clear ();
				gc.audioHandler.Play (agent, "UseDrink");
				UseItemAnim (item, agent);
				}
			break;
		case "FriendPhone":
			// The follower limit is checked once, yet two clones named after the user are spawned.
			// Each is hired unofficially and made to hate every agent whose opponent is the user.
			if (agent.CanHaveMoreFollowers (true)){
				item.database.SubtractFromItemCount (item, 1);
				for (int i=0;i<2;i ++){
					Agent newAgent = gc.spawnerMain.SpawnAgent (gc.tileInfo.FindLocationNearLocation (agent.tr.position, agent, 0.32f, 0.96f, true, false), agent, agent.agentName);
					newAgent.agentInteractions.HireUnofficially (newAgent, agent);
					newAgent.SayDialogue ("CloneMachineAgent");
					gc.spawnerMain.SpawnParticleEffect ("Spawn", newAgent.tr.position, 0);
					gc.audioHandler.Play (newAgent, "Spawn");
					newAgent.canGoBetweenLevels = true;
					for (int i2=0;i2<gc.agentList.Count;i2++){
						Agent newOpponent = gc.agentList[i2];
						if (newOpponent.opponent == agent){
							newAgent.relationships.SetRelHate (newOpponent, 5);
							}
						}
					}
				UseItemAnim (item, agent);
				}
			break;
		case "Giantizer":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			gc.audioHandler.Play (agent, "UseFood");
			UseItemAnim (item, agent);
			break; 
		case "HackingTool":
			if (agent.statusEffects.hasTrait ("NoTechSkill")){
				agent.SayDialogue ("CantUseTech");
				gc.audioHandler.Play (agent, "CantDo");
			} else {
				item.invInterface.ShowOrHideTarget (item);	
				}
			break;
		case "HamSandwich":
			if (agent.statusEffects.hasTrait ("BloodRestoresHealth")){
				agent.SayDialogue ("OnlyBloodGivesHealth");
				} else {
				agent.statusEffects.ChangeHealth (DetermineHealthChange (item, agent));
				item.database.SubtractFromItemCount (item, 1);
				gc.audioHandler.Play (agent, "UseFood");
				UseItemAnim (item, agent);
				}
			break;
		case "Haterator":
			item.invInterface.ShowOrHideTarget (item);				
			break;
		case "HearingBlocker":
			item.database.SubtractFromItemCount (item, 1);
			for (int i=0;i<gc.agentList.Count;i++){
				Agent other = gc.agentList[i];
				if (other != gc.playerAgent && other != gc.playerAgent2){
					other.statusEffects.AddStatusEffect ("HearingBlocked");
					}
				}
			UseItemAnim (item, agent);
			break;
		case "HologramItem":
			Agent hologram = gc.spawnerMain.SpawnAgent (agent.tr.position, agent, "Hologram");
			gc.spawnerMain.SpawnParticleEffect ("Spawn", hologram.tr.position, 0);
			gc.audioHandler.Play (hologram, "Spawn");
			item.database.SubtractFromItemCount (item, 1);
			UseItemAnim (item, agent);
			break;
		case "Hypnotizer":
			item.invInterface.ShowOrHideTarget (item);				
			break;		
		case "Hypnotizer2":
			item.invInterface.ShowOrHideTarget (item);				
			break;				
		case "ItemTeleporter":
			break;
		case "KillerThrower":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			gc.audioHandler.Play (agent, "UseFood");
			UseItemAnim (item, agent);
			break;
		case "Laptop":
			item.invInterface.ShowTarget (item);
			break;
	    case "MagicLamp":
			break;
		case "Map":
			break;
		case "MindReaderDevice":
			break;
		case "MiniFridge":
			break;
		case "Necronomicon":
			item.database.SubtractFromItemCount (item, 1);
		    // Four zombies are spawned with no follower check, each hating every agent currently
		    // fighting the user.
		    for (int i2=0;i2<4;i2 ++){
			    Agent newAgent = gc.spawnerMain.SpawnAgent (gc.tileInfo.FindLocationNearLocation (agent.tr.position, agent, 0.32f, 0.96f, true, false), agent, "Zombie");
			    gc.spawnerMain.SpawnParticleEffect ("Spawn", newAgent.tr.position, 0);
			    gc.audioHandler.Play (newAgent, "Spawn");
			    newAgent.canGoBetweenLevels = true;
			    for (int i3=0;i3<gc.agentList.Count;i3++){
					Agent newOpponent = gc.agentList[i3];
				    if (newOpponent.opponent == agent){
					    newAgent.relationships.SetRelHate (newOpponent, 5);
				        }
				    }
			    }
			UseItemAnim (item, agent);
			break;
		case "Newspaper":
			agent.mainGUI.ShowBigImage ("Newspaper Text", "BaconCheeseburger", null, null);			
			break;
		case "Note":
			agent.mainGUI.ShowBigImage ("Newspaper Text", "BaconCheeseburger", null, null);			
			break;
		case "QuickEscapeTeleporter":
			Vector3 newLoc = Vector3.zero;
			// The loop repeats until the random location is at least 20 units from the agent.
			do {
				newLoc = gc.tileInfo.FindRandLocation (agent);
				} while (Vector2.Distance (newLoc, agent.tr.position) < 20);
			gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0);
			agent.Teleport (newLoc);
			// fastLerpTime 1 makes the camera catch up over the long jump.
			agent.agentCamera.fastLerpTime = 1;
			item.database.SubtractFromItemCount (item, 1);
			gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0);
			gc.audioHandler.Play (agent, "Spawn");
			gc.spawnerMain.SpawnStatusText (agent, "UseItem", item.invItemRealName);
			UseItemAnim (item, agent);
			break;
		case "RagePoison":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			UseItemAnim (item, agent);
			break;
		case "RemoteControl":
			item.invInterface.ShowOrHideTarget (item);				
			break;
		case "ResurrectionShampoo":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			gc.audioHandler.Play (agent, "UseDrink");
			UseItemAnim (item, agent);
			break; 
		case "SafeCombination":
			break;
		case "Shrinker":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			gc.audioHandler.Play (agent, "UseFood");
			UseItemAnim (item, agent);
			break; 
		case "SlaveHelmetRemote":
			bool foundLink = false;
			item.database.SubtractFromItemCount (item, 1);
			// The first pass looks for a matching helmet lying in the world as an Item. Agents'
			// inventories are searched only when none was found, and only the first agent found
			// there is affected.
			foreach (KeyValuePair<int, Item> pair in gc.itemDic){
				if (pair.Value.invItem.tiedToItemCode == item.tiedToItemCode){
					gc.spawnerMain.SpawnExplosion (agent, pair.Value.tr.position, "Big", true);
					pair.Value.DestroyMe ();
					foundLink = true;
					}
				}
			if (!foundLink){
				for (int i=0;i<gc.agentList.Count;i++){
					InvItem otherItem = gc.agentList[i].inventory.FindItem ("SlaveHelmet");
					if (otherItem != null && otherItem.tiedToItemCode == item.tiedToItemCode){
						bool equipped = false;
						// A worn helmet on an enslaved agent deals 200 damage without an
						// explosion. A helmet merely carried deals the damage and also spawns an
						// explosion.
						if (gc.agentList[i].inventory.equippedArmorHead != null && gc.agentList[i].slaveOwners.Count > 0 && gc.agentList[i].inventory.equippedArmorHead.invItemName == "SlaveHelmet"){
							gc.agentList[i].inventory.DestroyItem (otherItem);
							gc.agentList[i].statusEffects.ChangeHealth (-200);
							equipped = true;
							}
						if (!equipped){
							gc.agentList[i].inventory.DestroyItem (otherItem);
							gc.agentList[i].statusEffects.ChangeHealth (-200);
							gc.spawnerMain.SpawnExplosion (agent, gc.agentList[i].tr.position, "Big", true);
							}
						gc.agentList[i].slaveOwners.Clear ();
						break;
						}
					}
				}
			break;
		case "SlaveHelmetRemover":
			bool enslaved = false;
			bool wornHelmet = false;
			// Removal works only on a worn helmet of an enslaved agent. Owners and wearer are set
			// to hate each other, and every SlaveHelmet carried is dropped.
			if (agent.inventory.equippedArmorHead != null && agent.inventory.equippedArmorHead.invItemName == "SlaveHelmet"){
				wornHelmet = true;
				if (agent.slaveOwners.Count > 0){
					enslaved = true;
					foreach (Agent a in agent.slaveOwners){
						a.relationships.SetRel (agent, "Hateful");
						a.relationships.SetRelHate (agent, 5);
						agent.relationships.SetRel (a, "Hateful");
						}
					agent.agentInteractions.FreeSlave (agent);
					foreach (InvItem a in agent.inventory.InvItemList){
						if (a.invItemName == "SlaveHelmet"){
							agent.inventory.DropItem (a);
							}
						}
					agent.slaveOwners.Clear ();
				} else {
					agent.SayDialogue ("CantRemoveSlaveHelmet2");
					}
				}
			if (!enslaved && !wornHelmet){
				agent.SayDialogue ("CantRemoveSlaveHelmet");
				}
			break;
		case "Steroids":
			item.database.SubtractFromItemCount (item, 1);
			agent.statusEffects.AddStatusEffect (item.statusEffect);
			gc.audioHandler.Play (agent, "UseFood");
			UseItemAnim (item, agent);
			break; 
		case "Syringe":
			if (item.contents.Count > 0){
				item.database.SubtractFromItemCount (item, 1);
				item.addStatusEffectFromContents (agent);
				// The syringe's effect becomes known game-wide, not just to this agent.
				gc.syringesIdentified.Add (item.contents[0]);
				gc.audioHandler.Play (agent, "UseSyringe");
				UseItemAnim (item, agent);
				}
			break;	
		case "Teleporter":
			Vector3 newLoc2 = Vector3.zero;
			do {
				newLoc2 = gc.tileInfo.FindRandLocation (agent);
				} while (Vector2.Distance (newLoc2, agent.tr.position) < 20);
			gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0);
			agent.Teleport (newLoc2);
			agent.agentCamera.fastLerpTime = 1;
			item.database.SubtractFromItemCount (item, 1);
			gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0);
			gc.audioHandler.Play (agent, "Spawn");
			UseItemAnim (item, agent);
			break;
        case "TimeBomb":
			// The countdown starts from 10 seconds; TimeCountdown first runs after 0.01 s and then
			// every second. The bomb cannot be picked back up.
			Item timeBomb = agent.inventory.DropItemAmount (item, 1);
			timeBomb.timer = 10;
			timeBomb.SetCantPickUp (true);
			timeBomb.danger = gc.spawnerMain.SpawnDanger (timeBomb, "Major", "Huge");
			timeBomb.dangerPenaltyAmount = 100000;
			timeBomb.objectSprite.flashingRepeatedly = true;
			timeBomb.timeCountdownClock = (int)timeBomb.timer;
			timeBomb.InvokeRepeating ("TimeCountdown", 0.01f, 1);
			timeBomb.makeObjectsHaveColliders = true;
			gc.objectModifyEnvironmentList.Add (timeBomb);
			break;	
		case "VisionDetector":
			break;
		case "WallBypasser":
			// The helper is moved 1.28 units along the agent's local x axis, and that point is the
			// destination tested below.
			agent.agentHelperTr.localPosition = new Vector3 (1.28f, 0, 0);
			Vector3 loc = agent.agentHelperTr.position;
			TileData tileData = gc.tileInfo.GetTileData (agent.agentHelperTr.position);
			// Blocked or walled destinations do nothing and the item is kept.
			if (gc.tileInfo.IsOverlapping (loc, "Anything") || tileData.wallMaterial != ""){
				} else {
				gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0);
				// The agent keeps its own z, and velocity is zeroed so no momentum carries past
				// the wall.
				agent.Teleport (new Vector3 (loc.x, loc.y, agent.tr.position.z), false, true);
				agent.rb.velocity = Vector2.zero;
				item.database.SubtractFromItemCount (item, 1);
				gc.spawnerMain.SpawnParticleEffect ("Spawn", agent.tr.position, 0);
				gc.audioHandler.Play (agent, "Spawn");
				UseItemAnim (item, agent);
				}
			break;
		case "WarpZoner":
			
			// Both players vanish regardless of who used the item; player2 only in coop. Input is
			// locked before the delayed level change starts.
			Agent player = gc.playerAgent;
			Agent player2 = gc.playerAgent2;
			gc.playerControl.cantPressButtons = true;
			gc.spawnerMain.SpawnParticleEffect ("Spawn", player.tr.position, 0);
			gc.audioHandler.Play (agent, "Spawn");
			player.statusEffects.Disappear ();
			// fakeDead marks the vanished players; BodyVanisher skips fakeDead agents.
			player.fakeDead = true;
			if (gc.coopMode){
				gc.spawnerMain.SpawnParticleEffect ("Spawn", player2.tr.position, 0);
				gc.audioHandler.Play (agent, "Spawn");
				player2.statusEffects.Disappear ();
				player2.fakeDead = true;
				}
			item.database.SubtractFromItemCount (item, 1);
			UseItemAnim (item, agent);
			gc.loadLevel.StartCoroutine (gc.loadLevel.NextLevelDelayed ());
			break;
		case "Whiskey":
			if (agent.statusEffects.hasTrait ("BloodRestoresHealth")){
				agent.SayDialogue ("OnlyBloodGivesHealth");
				} else {
				agent.statusEffects.ChangeHealth (DetermineHealthChange (item, agent));
				item.database.SubtractFromItemCount (item, 1);
				gc.audioHandler.Play (agent, "UseDrink");
				UseItemAnim (item, agent);
				}
			break;
		default:
			break;
			}

		}


	/// <summary>
	/// Multipliers stack in this order and the total is truncated toward zero. For example, food
	/// worth 13 with a MiniFridge gives 15.6, returned as 15. A Banana worth 10 for a BananaLover
	/// becomes 20, and 24 if it is also in the Food category.
	/// </summary>
	public int DetermineHealthChange (InvItem item, Agent agent){
		MyStart ();
		float tempHealthChange = item.healthChange;
		switch (item.invItemName){
			case "Banana":
				if (agent.statusEffects.hasTrait ("BananaLover")){
					tempHealthChange *= 2;
					}
				break;
			default:
				break;
			}
		
		if (item.Categories.Contains ("Health")){
			if (agent.statusEffects.hasTrait ("MedicalProfessional")){
				tempHealthChange *= 2;
				}
			}

		if (item.Categories.Contains ("Food")){
			if (agent.inventory.HasItem ("MiniFridge")){
				tempHealthChange *= 1.2f;
				}
			}

		int newHealthChange = (int)tempHealthChange;		
		return newHealthChange;
		}


	/// <summary>
	/// Only items sitting in an inventory slot animate; slotNum -1 means no slot.
	/// </summary>
	public void UseItemAnim (InvItem item, Agent agent){
		MyStart ();
		if (item.slotNum != -1){
			InvSlot iS = agent.mainGUI.invInterface.Slots[item.slotNum];
			if (agent.controllerType == "Keyboard"){
				gc.spawnerMain.SpawnUIAnim ("UseItem", iS.tr.position, iS.itemImage.sprite, agent.mainGUI);
				} else {
				if (agent.mainGUI.openedInventory){
					gc.spawnerMain.SpawnUIAnim ("UseItem", iS.tr.position, iS.itemImage.sprite, agent.mainGUI);
					}
				// This is reached only for non-keyboard controllers, so it fires only while the
				// inventory is closed. Slots 20 and up also have a counterpart five indices
				// further on, which gets the animation instead.
				if (item.slotNum >= 20){
					if (agent.controllerType == "Keyboard" || !agent.mainGUI.openedInventory){
						InvSlot iS2 = agent.mainGUI.invInterface.Slots[item.slotNum + 5];
						gc.spawnerMain.SpawnUIAnim ("UseItem", iS2.tr.position, iS2.itemImage.sprite, agent.mainGUI);
						}
					}
				}
			}
		}


	public void EquipArmor (InvItem item, Agent agent){
		MyStart ();
		switch (item.invItemName){
		case "BalletShoes":
			break;
		case "BraceletStrength":
			break;
		default:
			break;
			}
		// contents holds status-effect names the armor grants while worn; UnequipArmor removes the
		// same names.
		foreach (string newEffect in item.contents){
			agent.statusEffects.AddStatusEffect (newEffect, false);
			}
		// Only positive modifiers are applied. UnequipArmor subtracts exactly the same ones, and
		// the two must stay symmetric or stats drift with each equip cycle.
		if (item.speedMod > 0){
			agent.SetSpeed (agent.speedStatMod + item.speedMod);
			}
		if (item.enduranceMod > 0){
			agent.SetEndurance (agent.enduranceStatMod + item.enduranceMod);
			}
		if (item.accuracyMod > 0){
			agent.SetAccuracy (agent.accuracyStatMod + item.accuracyMod);
			}
		if (item.strengthMod > 0){
			agent.SetStrength (agent.strengthStatMod + item.strengthMod);
			}
		}


	public void UnequipArmor (InvItem item, Agent agent){
		MyStart ();
		switch (item.invItemName){
		case "SlaveHelmet":
			// slaveOwners[0] is credited with the explosion below, so the owner list must stay
			// non-empty until after the explosion is spawned. It is cleared last.
			if (agent.slaveOwners.Count > 0 && !agent.wasPossessing){
				agent.DestroySlaveHelmetRemote (item);
				agent.inventory.DestroyItem (item);
				// A dead wearer takes no damage, and the explosion's last argument differs from
				// the living case.
				if (!agent.dead){
					agent.statusEffects.ChangeHealth (-200);
					gc.spawnerMain.SpawnExplosion (agent.slaveOwners[0], agent.tr.position, "Big", true);
				} else {
					gc.spawnerMain.SpawnExplosion (agent.slaveOwners[0], agent.tr.position, "Big", false);
					}
				if (agent.isPlayer > 0){
					agent.mainGUI.HideInventory ();
					}
				agent.slaveOwners.Clear ();
				}
			break;
		default:
			break;
			}
		if (agent != null){
			foreach (string newEffect in item.contents){
				agent.statusEffects.RemoveStatusEffect (newEffect, false);
				}
			if (item.speedMod > 0){
				agent.SetSpeed (agent.speedStatMod - item.speedMod);
				}
			if (item.enduranceMod > 0){
				agent.SetEndurance (agent.enduranceStatMod - item.enduranceMod);
				}
			if (item.accuracyMod > 0){
				agent.SetAccuracy (agent.accuracyStatMod - item.accuracyMod);
				}
			if (item.strengthMod > 0){
				agent.SetStrength (agent.strengthStatMod - item.strengthMod);
				}
			}
		}


	/// <summary>
	/// Same protocol as CombineItems: "Combine" applies the item to the target, any other value
	/// only tests the target, so a check and the real use must agree on every condition.
	/// </summary>
	public bool TargetObject (InvItem item, Agent agent, PlayfieldObject otherObject, string combineType){
		MyStart ();
		// The Laptop additionally requires the target not to be on fire. It makes noise and
		// triggers an ownership check, which the HackingTool path does not.
		if (item.invItemName == "Laptop" && otherObject.hackable && otherObject.functional && otherObject.interactingAgent == null && otherObject.fire == null){
			if (combineType == "Combine"){
				item.invInterface.HideTarget ();
				otherObject.InteractFar (agent);
				otherObject.StartCoroutine (otherObject.GetComponent <ObjectReal>().HackOwnCheck ());
				gc.spawnerMain.SpawnNoise (otherObject.tr.position, 1, agent, "Normal", agent);
				gc.audioHandler.Play (otherObject, "Hack");
				gc.spawnerMain.SpawnParticleEffect ("Hack", otherObject.tr.position, 0);			
				gc.OwnCheck (agent, otherObject.go, "Normal");
				}
			return true;
			}
		if (item.invItemName == "HackingTool" && otherObject.hackable && otherObject.functional && otherObject.interactingAgent == null){
			if (combineType == "Combine"){
				item.invInterface.HideTarget ();
				otherObject.InteractFar (agent);
				otherObject.StartCoroutine (otherObject.GetComponent <ObjectReal>().HackOwnCheck ());
				// The tool is remembered on the agent for the interaction that follows.
				agent.interactingUsingItem = item;
				}
			return true;
			}
		if (item.invItemName == "RemoteControl" && otherObject.hackable && otherObject.functional){
			if (combineType == "Combine"){
				Debug.Log ("Hacked!");
				item.invInterface.HideTarget ();
				agent.worldSpaceGUI.ShowObjectNameDisplay ();
				agent.worldSpaceGUI.objectNameDisplayText.text = otherObject.GetComponent <ObjectReal>().objectRealRealName;
				otherObject.GetComponent <ObjectReal>().SwitchLinkOperate (null, null, agent);
				}
			return true;
			}
		// Hypnotizer refuses targets already Friendly or Aligned toward the user. Players,
		// invisible targets and targets that prevent mind control are never valid.
		if (item.invItemName == "Hypnotizer" && otherObject.playfieldObjectType == "Agent"){
			Agent otherAgent = (Agent)otherObject;
			if (agent != otherAgent && !otherAgent.dead){
				// The target must have a relationship entry for the user's UID.
				Relationship rel = otherAgent.relationships.RelDic[agent.UID];
				if (otherAgent.isPlayer == 0 && rel.relType != "Friendly" && rel.relType != "Aligned" && !otherAgent.preventsMindControl && !otherAgent.invisible){
					if (combineType == "Combine"){
						item.invInterface.HideTarget ();
						item.database.SubtractFromItemCount (item, 1);
						gc.audioHandler.Play (otherObject, "Hypnotize");
						gc.spawnerMain.SpawnParticleEffect ("Hack2", otherObject.tr.position, 0, otherAgent.tr);
						for (int i=0;i<gc.agentList.Count;i++){
							Agent existingAgent = gc.agentList[i];
							// Both players and any agent employed by a player are made friends
							// with the target; agents employed by the second player count only in
							// coop. Hate and strikes are reset in both directions.
							if (existingAgent.isPlayer > 0 || existingAgent.employer == existingAgent.gc.playerAgent || existingAgent.gc.coopMode && existingAgent.employer == existingAgent.gc.playerAgent2){
								otherAgent.relationships.SetRelHate (existingAgent, 0);
								otherAgent.relationships.SetStrikes (existingAgent, 0);
								otherAgent.relationships.SetRel (existingAgent, "Friendly");
								existingAgent.relationships.SetRelHate (otherAgent, 0);
								existingAgent.relationships.SetStrikes (otherAgent, 0);
								existingAgent.relationships.SetRel (otherAgent, "Friendly");					
								}
				            }
						}
					return true;
				    }
			     }
		    }
		if (item.invItemName == "Hypnotizer2" && otherObject.playfieldObjectType == "Agent"){
			Agent otherAgent = (Agent)otherObject;
			if (agent != otherAgent && !otherAgent.dead){				
				Relationship rel = otherAgent.relationships.RelDic[agent.UID];
				// Unlike Hypnotizer, this accepts a Friendly target and raises it to Aligned; only
				// already-Aligned targets are refused.
				if (otherAgent.isPlayer == 0 && rel.relType != "Aligned" && !otherAgent.preventsMindControl && !otherAgent.invisible){
					if (combineType == "Combine"){
						item.invInterface.HideTarget ();
						item.database.SubtractFromItemCount (item, 1);
						gc.audioHandler.Play (otherObject, "Hypnotize");
						gc.spawnerMain.SpawnParticleEffect ("Hack2", otherObject.tr.position, 0, otherAgent.tr);
						for (int i=0;i<gc.agentList.Count;i++){
							Agent existingAgent = gc.agentList[i];
							if (existingAgent.isPlayer > 0 || existingAgent.employer == existingAgent.gc.playerAgent || existingAgent.gc.coopMode && existingAgent.employer == existingAgent.gc.playerAgent2){
								otherAgent.relationships.SetRel (existingAgent, "Aligned");
								otherAgent.relationships.SetRelHate (existingAgent, 0);
								existingAgent.relationships.SetRel (otherAgent, "Aligned");	
								existingAgent.relationships.SetRelHate (otherAgent, 0);
								}
				            }
						}
					return true;
				    }
			     }
		    }
		if (item.invItemName == "Haterator" && otherObject.playfieldObjectType == "Agent"){
			Agent otherAgent = (Agent)otherObject;
			if (otherAgent.isPlayer == 0 && !otherAgent.preventsMindControl && !otherAgent.invisible && !otherAgent.dead){
				if (combineType == "Combine"){
					item.invInterface.HideTarget ();
					item.database.SubtractFromItemCount (item, 1);
					otherAgent.haterated = true;
					gc.audioHandler.Play (otherObject, "Hypnotize");
					gc.spawnerMain.SpawnParticleEffect ("Hack2", otherObject.tr.position, 0, otherAgent.tr);
				    }
				return true;
			    }
		    }
		if (item.invItemName == "AmmoStealer" && otherObject.playfieldObjectType == "Agent"){
			Agent otherAgent = (Agent)otherObject;
			// Valid only when the target's equipped weapon is a projectile weapon.
			if (otherAgent.inventory.equippedWeapon.itemType == "WeaponProjectile" && !otherAgent.invisible && !otherAgent.dead){
				if (combineType == "Combine"){
					InvItem weapon = otherAgent.inventory.equippedWeapon;
					// Fraction of the target's clip that is taken; the target loses all of it.
					// Each projectile weapon of the user gains a quarter of that fraction of its
					// own maxAmmo, capped at maxAmmo. For example, 6 of 12 gives 0.5, so a
					// 40-round weapon gains (int)(40 * 0.125) = 5.
					float percentOfAmmoGained = (float)weapon.invItemCount/(float)weapon.maxAmmo;
					otherAgent.inventory.SubtractFromItemCount (weapon, weapon.invItemCount);
					foreach (InvItem newItem in agent.agentInvDatabase.InvItemList){
						if (newItem.itemType == "WeaponProjectile"){
							int newItemCount = (int)(newItem.maxAmmo * (percentOfAmmoGained/4));
							newItem.invItemCount += newItemCount;
							if (newItem.invItemCount > newItem.maxAmmo){
								newItem.invItemCount = newItem.maxAmmo;
								}
							}
						}
					item.invInterface.HideTarget ();
					item.database.SubtractFromItemCount (item, 1);
					gc.audioHandler.Play (otherObject, "Hack");
					gc.spawnerMain.SpawnParticleEffect ("Hack", otherObject.tr.position, 0, otherAgent.tr);
					}
				return true;
			    }
		    }
		return false;
	    }


	/// <summary>
	/// Every branch follows one protocol: with combineType "Combine" it performs the merge, and
	/// with any other value it only reports whether the pair can combine, with no side effects. A
	/// true return means the pair is valid even when nothing was changed.
	/// </summary>
	public bool CombineItems (InvItem item, Agent agent, InvItem otherItem, int slotNum, string combineType){
		MyStart ();
		if (item.invItemName == otherItem.invItemName && item.stackable){
			// Syringes stack only when they carry the same first content.
			if (item.invItemName == "Syringe" && item.contents[0] != otherItem.contents[0]){
				return false;
				}
			if (combineType == "Combine"){
				if (agent.controllerType != "Keyboard"){
					gc.audioHandler.Play (agent, "BeginCombine");
					}
				otherItem.agent.mainGUI.invInterface.PutDraggedItemBack ();
				}
			return true;
			}
		if (item.invItemName == "Silencer" && otherItem.itemType == "WeaponProjectile" && !otherItem.contents.Contains("Silencer") && item.invItemName != "TranquilizerGun" && otherItem.invItemName != "TranquilizerGun" && item.invItemName != "WaterPistol" && otherItem.invItemName != "WaterPistol"){
			if (combineType == "Combine"){
				otherItem.contents.Add ("Silencer");
				if (agent.controllerType != "Keyboard"){
					agent.agentInvDatabase.SubtractFromItemCount (agent.agentInvDatabase.FindItem ("Silencer"), 1);
					} else {
					agent.agentInvDatabase.SubtractFromItemCount (item, 1);
				    }
				agent.mainGUI.invInterface.HideDraggedItem ();
				agent.mainGUI.invInterface.HideTarget ();
				gc.audioHandler.Play (agent, "CombineItem");
				}			
			return true;
			}
		if (item.invItemName == "WaterPistol"){
			// Loading replaces any earlier payload, since contents are cleared first, and turns
			// the pistol into a projectile weapon with 12 shots. A syringe payload stays
			// unidentified; a drug's status effect is marked identified.
			if (otherItem.invItemName == "Syringe" || (otherItem.itemType == "Consumable" && otherItem.Categories.Contains ("Drugs"))){
				if (combineType == "Combine"){
					item.contents.Clear ();
					InvItem newItem = item;
					// Non-keyboard controllers act on whichever item FindItem returns by name,
					// while keyboard use acts on the dragged item itself. The same split recurs in
					// the branches below.
					if (agent.controllerType != "Keyboard"){
						newItem = agent.inventory.FindItem ("WaterPistol");
						}
					if (otherItem.invItemName == "Syringe"){
						newItem.contents.Add (otherItem.contents[0]);
						newItem.identifiedContents = false;
					} else if (otherItem.itemType == "Consumable" && otherItem.Categories.Contains ("Drugs")){
						newItem.contents.Add (otherItem.statusEffect);
						newItem.identifiedContents = true;
						}
					newItem.itemType = "WeaponProjectile";
					newItem.isWeapon = true;
					newItem.invItemCount = 12;
					// Armor, head armor and non-thrown weapons are removed whole, because for them
					// invItemCount holds durability or ammo rather than a stack size, and
					// subtracting 1 would only wear them down. Thrown weapons and everything else
					// lose one from the stack.
					if (otherItem.isArmor || otherItem.isArmorHead || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown")){
						agent.agentInvDatabase.DestroyItem (otherItem);
						} else {
						agent.agentInvDatabase.SubtractFromItemCount (otherItem, 1);
						}
					agent.mainGUI.invInterface.HideDraggedItem ();
					agent.mainGUI.invInterface.HideTarget ();
					gc.audioHandler.Play (agent, "CombineItem");
					}
				return true;
				}
			}
		if (item.invItemName == "IdentifyWand" && otherItem.invItemName == "Syringe" && !agent.statusEffects.hasTrait ("IdentifyScience")){
			bool allOK = true;
			InvItem itemHolder1;
			InvItem itemHolder2;
			if (item.invItemName == "IdentifyWand"){
				itemHolder1 = item;
				itemHolder2 = otherItem;
			} else {
				itemHolder1 = otherItem;
				itemHolder2 = item;
				}
			// An effect already in syringesIdentified cannot be identified again, so the pair is
			// reported as not combinable.
			if (gc.syringesIdentified.Contains (itemHolder2.contents[0])){
				allOK = false;
				}
			if (allOK){
				if (combineType == "Combine"){
					gc.syringesIdentified.Add (itemHolder2.contents[0]);
					if (agent.controllerType != "Keyboard"){
						agent.agentInvDatabase.SubtractFromItemCount (agent.agentInvDatabase.FindItem ("IdentifyWand"), 1);
					} else {
						agent.inventory.SubtractFromItemCount (itemHolder1, 1);
						}
					agent.mainGUI.invInterface.HideDraggedItem ();
					agent.mainGUI.invInterface.HideTarget ();
					gc.audioHandler.Play (agent, "CombineItem");
					}
				return true;
				}
			}
		if (item.invItemName == "AccuracyMod" && otherItem.itemType == "WeaponProjectile" && !otherItem.contents.Contains("AccuracyMod") && item.invItemName != "WaterPistol" && otherItem.invItemName != "WaterPistol"){
			if (combineType == "Combine"){
				if (item.isWeapon){
					item.contents.Add ("AccuracyMod");
					agent.inventory.ReplaceItem (agent.mainGUI.invInterface.draggedInvItem, slotNum);
					agent.mainGUI.invInterface.HideDraggedItem ();
					} else if (otherItem.isWeapon){
					otherItem.contents.Add ("AccuracyMod");
					if (agent.controllerType != "Keyboard"){
						agent.agentInvDatabase.SubtractFromItemCount (agent.agentInvDatabase.FindItem ("AccuracyMod"), 1);
						} else {
						agent.inventory.SubtractFromItemCount (item, 1);
						}
					agent.mainGUI.invInterface.HideDraggedItem ();
					agent.mainGUI.invInterface.HideTarget ();
					gc.audioHandler.Play (agent, "CombineItem");
					}
				if (gc.levelType == "Tutorial"){
					gc.tutorial.CombineItems ();
					}
				}
			return true;
			}
		if (item.invItemName == "DrinkMixer"){
			if (otherItem.invItemName == "Syringe" || (otherItem.itemType == "Consumable" && otherItem.Categories.Contains ("Drugs"))){
				if (combineType == "Combine"){
					// A Cocktail target still returns true, so the pair counts as valid, but
					// combining only plays the refusal sound.
					if (otherItem.invItemName == "Cocktail"){
						gc.audioHandler.Play (agent, "CantDo");
					} else {
						// The ingredient is unequipped before it is destroyed or decremented, so
						// no equipped slot keeps a removed item.
						if (agent.agentInvDatabase.equippedWeapon == otherItem){
							agent.agentInvDatabase.UnequipWeapon ();
						} else if (agent.agentInvDatabase.equippedArmor == otherItem){
							agent.agentInvDatabase.UnequipArmor ();
						} else if (agent.agentInvDatabase.equippedArmorHead == otherItem){
							agent.agentInvDatabase.UnequipArmorHead ();
							}
						if (otherItem.isArmor || otherItem.isArmorHead || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown")){
							agent.agentInvDatabase.DestroyItem (otherItem);
							} else {
							agent.agentInvDatabase.SubtractFromItemCount (otherItem, 1);
							}
						InvItem newItem = new InvItem ();
						newItem.invItemName = "Cocktail";
						newItem.invItemCount = 1;
						newItem.contents.Clear ();
						newItem.SetupDetails (false);
						// A cocktail made from a syringe keeps the content unidentified, while one
						// made from a drug is marked identified, matching WaterPistol loading.
						if (otherItem.invItemName == "Syringe"){
							newItem.contents.Add (otherItem.contents[0]);
						} else if (otherItem.itemType == "Consumable" && otherItem.Categories.Contains ("Drugs")){
							newItem.contents.Add (otherItem.statusEffect);
							newItem.identifiedContents = true;
							}
						agent.inventory.AddItemOrDrop (newItem);
						gc.audioHandler.Play (agent, "CombineItem");
						}
					}
				return true;
				}
			}
		// Anything except food, quest items, Money, BananaPeel, undroppable items or the processor
		// itself becomes one random food item.
		if (item.invItemName == "FoodProcessor" && !otherItem.Categories.Contains ("Food") && !otherItem.questItem && otherItem.invItemName != "Money" && otherItem.invItemName != "BananaPeel" && item != otherItem && !otherItem.cantDrop){
			if (combineType == "Combine"){
				InvItem newItem = null;
				if (item.invItemName == "FoodProcessor"){
					newItem = otherItem;
				} else {
					newItem = item;
					}
				if (agent.agentInvDatabase.equippedWeapon == newItem){
					agent.agentInvDatabase.UnequipWeapon ();
				} else if (agent.agentInvDatabase.equippedArmor == newItem){
					agent.agentInvDatabase.UnequipArmor ();
				} else if (agent.agentInvDatabase.equippedArmorHead == newItem){
					agent.agentInvDatabase.UnequipArmorHead ();
					}
				if (newItem.isArmor || newItem.isArmorHead || (newItem.isWeapon && newItem.itemType != "WeaponThrown")){
					agent.agentInvDatabase.DestroyItem (newItem);
					} else {
					agent.agentInvDatabase.SubtractFromItemCount (newItem, 1);
					}
				InvItem foodProcessed = new InvItem ();
				foodProcessed.invItemName = gc.rnd.RandomSelect ("Food", "Items");
				foodProcessed.invItemCount = 1;
				foodProcessed.contents.Clear ();
				foodProcessed.SetupDetails (false);
				if (otherItem.invItemName == "FoodProcessor"){
					agent.inventory.AddItemOrDrop (foodProcessed);
					agent.mainGUI.invInterface.HideDraggedItem ();
				} else {
					agent.inventory.AddItemOrDrop (foodProcessed);
					}
				gc.audioHandler.Play (agent, "CombineItem");
				}
			return true;
			}
		// Worthless items (itemValue 0) and projectile weapons cannot be fed to the processor.
		if (item.invItemName == "AmmoProcessor" && otherItem.itemType != "WeaponProjectile" && !otherItem.questItem && otherItem.invItemName != "Money" && item != otherItem && !otherItem.cantDrop && otherItem.itemValue != 0){
			if (combineType == "Combine"){
				InvItem newItem = null;
				bool hasAmmoItem = false;
				foreach (InvItem ammoItem in agent.agentInvDatabase.InvItemList){
					if (ammoItem.itemType == "WeaponProjectile"){
						hasAmmoItem = true;
						break;
						}
					}
				// Nothing is consumed when the agent carries no projectile weapon to refill.
				if (hasAmmoItem){
					if (item.invItemName == "AmmoProcessor"){
						newItem = otherItem;
					} else {
						newItem = item;
						}
					if (agent.agentInvDatabase.equippedWeapon == newItem){
						agent.agentInvDatabase.UnequipWeapon ();
					} else if (agent.agentInvDatabase.equippedArmor == newItem){
						agent.agentInvDatabase.UnequipArmor ();
					} else if (agent.agentInvDatabase.equippedArmorHead == newItem){
						agent.agentInvDatabase.UnequipArmorHead ();
						}
					if (newItem.isArmor || newItem.isArmorHead || (newItem.isWeapon && newItem.itemType != "WeaponThrown")){
						agent.agentInvDatabase.DestroyItem (newItem);
						} else {
						agent.agentInvDatabase.SubtractFromItemCount (newItem, 1);
						}
					// The sacrificed item's value sets the refill fraction, clamped to 0..1. For
					// example, itemValue 75 gives 0.5, so a weapon with maxAmmo 30 gains 15.
					// Values of 150 or more give a full refill.
					float chargeAmount = Mathf.Clamp01 (newItem.itemValue/150f);
					int i = 0;
					// i walks InvItemList in step with the foreach, so InvItemList[i] is ammoItem.
					// It has to advance for every entry, weapon or not.
					foreach (InvItem ammoItem in agent.agentInvDatabase.InvItemList){
						if (ammoItem.itemType == "WeaponProjectile"){
							// Each weapon gains at least 1 and at most 1000 rounds before the cap
							// at maxAmmo.
							int howMuchToGain = Mathf.Clamp ((int)(ammoItem.maxAmmo * chargeAmount), 1, 1000);
							ammoItem.invItemCount += howMuchToGain;
							if (ammoItem.invItemCount > ammoItem.maxAmmo){
								ammoItem.invItemCount = ammoItem.maxAmmo;
								}
							agent.agentInvDatabase.StartCoroutine (agent.agentInvDatabase.EquipItemAnim (agent.agentInvDatabase.InvItemList[i]));
							}
						i ++;
						}
					if (otherItem.invItemName == "AmmoProcessor"){
						agent.mainGUI.invInterface.HideDraggedItem ();
						}
					gc.audioHandler.Play (agent, "CombineItem");
				} else {
					agent.SayDialogue ("CantUseAmmoProcessor");
					gc.audioHandler.Play (agent, "CantDo");
					agent.mainGUI.invInterface.HideDraggedItem ();
					agent.mainGUI.invInterface.HideTarget ();
					}
				}
			return true;
			}
		// The payout comes from determineMoneyCostSelling for the item's value.
		if (item.invItemName == "PortableSellOMatic" && !otherItem.questItem && otherItem.invItemName != "Money" && otherItem.itemValue != 0 && item != otherItem && !otherItem.cantDrop){
			if (combineType == "Combine"){
				if (agent.agentInvDatabase.equippedWeapon == otherItem){
					agent.agentInvDatabase.UnequipWeapon ();
				} else if (agent.agentInvDatabase.equippedArmor == otherItem){
					agent.agentInvDatabase.UnequipArmor ();
				} else if (agent.agentInvDatabase.equippedArmorHead == otherItem){
					agent.agentInvDatabase.UnequipArmorHead ();
					}
				if (otherItem.isArmor || otherItem.isArmorHead || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown")){
					agent.agentInvDatabase.DestroyItem (otherItem);
					} else {
					agent.agentInvDatabase.SubtractFromItemCount (otherItem, 1);
					}
				InvItem moneyGained = new InvItem ();
				moneyGained.invItemName = "Money";
				moneyGained.invItemCount = agent.determineMoneyCostSelling (otherItem, otherItem.itemValue, "PortableSellOMatic");
				moneyGained.ItemSetup (true);
				agent.inventory.AddItemOrDrop (moneyGained);
				gc.audioHandler.Play (agent, "SellItem");
				}
			return true;
			}
		
		if (item.invItemName == "ArmorDurabilityDoubler"){
			if (otherItem.isArmor || otherItem.isArmorHead){
				if (combineType == "Combine"){
					// Durability is set to a flat 200, whatever its current value.
					otherItem.invItemCount = 200;
					if (agent.controllerType != "Keyboard"){
						agent.agentInvDatabase.SubtractFromItemCount (agent.agentInvDatabase.FindItem ("ArmorDurabilityDoubler"), 1);
					} else {
						agent.agentInvDatabase.SubtractFromItemCount (item, 1);
						}
					if (item.invItemName == "ArmorDurabilityDoubler"){
						agent.mainGUI.invInterface.HideDraggedItem ();
						agent.mainGUI.invInterface.HideTarget ();
					} else {
						agent.mainGUI.invInterface.PutDraggedItemBack ();
						}
					gc.audioHandler.Play (agent, "CombineItem");
					}
				return true;
				}
			}
		
		if (item.invItemName == "MeleeDurabilityDoubler" && otherItem.itemType == "WeaponMelee"){
			if (combineType == "Combine"){
				// Durability is set to a flat 200, as for armor.
				otherItem.invItemCount = 200;
				if (agent.controllerType != "Keyboard"){
					agent.agentInvDatabase.SubtractFromItemCount (agent.agentInvDatabase.FindItem ("MeleeDurabilityDoubler"), 1);
				} else {
					agent.agentInvDatabase.SubtractFromItemCount (item, 1);
					}
				agent.mainGUI.invInterface.HideDraggedItem ();
				agent.mainGUI.invInterface.HideTarget ();
				gc.audioHandler.Play (agent, "CombineItem");
				}
			return true;
			}
		
		return false;
		}


	}
