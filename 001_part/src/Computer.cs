using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class Computer : ObjectReal
{
	float animationCountdown;
	
	// Script initialization
	protected override void Awake()
	{
		//Always do the parent script's action first
		base.Awake();
		
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		
		electronic = true;
		hackable = true;
		pickUppable = true;
		damageThreshold = 15;
		customShadow = true;
	}
	
	// Called by outside scripts
	public override void Interact(Agent agent)
	{
		//Always do the parent script's action first
		base.Interact(agent);
		
		if (!isBroken())
		{
			// Agents with NoTechSkill are turned away before any buttons are built.
			if (interactingAgent.statusEffects.hasTrait("NoTechSkill"))
			{
				interactingAgent.SayDialogue("CantUseTech");
				StopInteraction();
			}
			else
			{
				ShowObjectButtons();
			}
		}
	}
	
	// Called by outside scripts
	public override void InteractFar(Agent agent)
	{
		//Always do the parent script's action first
		base.InteractFar(agent);
		
		if (!isBroken())
		{
			StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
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
		
		buttons.Add("ReadEmail");
		
		// Find any locked doors in our chunk
		bool foundLockedDoor = false;
		bool foundUnlockedDoor = false;
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			if (pair.Value.objectName == "Door")
			{
				// This scope rule is used throughout: the same chunk, or the same sector when the
				// sector is not 0. Sector 0 never links objects across chunks.
				if (startingChunk == pair.Value.startingChunk || (startingSector == pair.Value.startingSector && startingSector != 0))
				{
					Door door = (Door)pair.Value;
					// Only doors that were locked count. A closed one offers OpenDoors and an open
					// one offers CloseDoors. With both kinds in scope, both buttons appear.
					if (door.wasLocked)
					{
						if (!door.open)
						{
							foundLockedDoor = true;
						}
						else
						{
							foundUnlockedDoor = true;
						}
					}
				}
			}
		}
		if (foundLockedDoor)
		{
			buttons.Add("OpenDoors");
		}
		if (foundUnlockedDoor)
		{
			buttons.Add("CloseDoors");
		}
		
		// Find any gas vent in our chunk
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			if (pair.Value.objectName == "GasVent")
			{
				if (startingChunk == pair.Value.startingChunk || (startingSector == pair.Value.startingSector && startingSector != 0))
				{
					// The gas, trap door, crusher and security controls all require the TechExpert
					// trait.
					if (interactingAgent.statusEffects.hasTrait("TechExpert"))
					{
						GasVent gasVent = (GasVent)pair.Value;
						// ReleaseGas is offered while any vent in scope has not released gas. The
						// break adds the button only once.
						if (!gasVent.releasedGas)
						{
							buttons.Add("ReleaseGas");
							break;
						}
					}
				}
			}
		}
		
		// Find any trap doors in our chunk
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			if (pair.Value.objectName == "TrapDoor")
			{
				if (startingChunk == pair.Value.startingChunk || (startingSector == pair.Value.startingSector && startingSector != 0))
				{
					if (interactingAgent.statusEffects.hasTrait("TechExpert"))
					{
						TrapDoor trapDoor = (TrapDoor)pair.Value;
						buttons.Add("OpenTrapDoors");
						break;
					}
				}
			}
		}
		
		// Find any crushers in our chunk
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			if (pair.Value.objectName == "Crusher")
			{
				if (startingChunk == pair.Value.startingChunk || (startingSector == pair.Value.startingSector && startingSector != 0))
				{
					if (interactingAgent.statusEffects.hasTrait("TechExpert"))
					{
						Crusher crush = (Crusher)pair.Value;
						buttons.Add("OperateCrushers");
						break;
					}
				}
			}
		}
		
		// Find any security devices in our chunk
		bool securityOff = false;
		// The scan stops at the first active laser emitter or functional camera in scope and
		// offers TurnOffSecuritySystem. It resets securityOff so that TurnOnSecuritySystem is not
		// added as well. TurnOnSecuritySystem appears only when every device seen is off. Tutorial
		// levels get neither button.
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			if (startingChunk == pair.Value.startingChunk || (startingSector == pair.Value.startingSector && startingSector != 0))
			{
				if (interactingAgent.statusEffects.hasTrait("TechExpert"))
				{
					if (pair.Value.objectName == "LaserEmitter")
					{
						LaserEmitter laserEmitter = (LaserEmitter)pair.Value;
						if (laserEmitter.emittingLaser && gc.levelType != "Tutorial")
						{
							buttons.Add("TurnOffSecuritySystem");
							securityOff = false;
							break;
						}
						else if (gc.levelType != "Tutorial")
						{
							securityOff = true;
						}
					}
					else if (pair.Value.objectName == "SecurityCam")
					{
						if (pair.Value.functional && gc.levelType != "Tutorial")
						{
							buttons.Add("TurnOffSecuritySystem");
							securityOff = false;
							break;
						}
						else if (gc.levelType != "Tutorial")
						{
							securityOff = true;
						}
					}
				}
			}
		}
		
		if (securityOff)
		{
			buttons.Add("TurnOnSecuritySystem");
		}
		
		// Find any locked safes in our chunk
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			if (pair.Value.objectName == "Safe")
			{
				if (startingChunk == pair.Value.startingChunk || (startingSector == pair.Value.startingSector && startingSector != 0))
				{
					Safe safe = (Safe)pair.Value;
					if (safe.locked)
					{
						buttons.Add("UnlockSafe");
						break;
					}
				}
			}
		}
	}
	
	// Called when the player has pressed a button
	public override void PressedButton(string buttonText)
	{
		//Always do the parent script's action first
		base.PressedButton(buttonText);
		
		switch (buttonText)
		{
		case "ReadEmail":
			interactingAgent.SayDialogue("ComputerCheckEmail");
			RefreshButtons();
			break;
		case "OpenDoors":
			// "Off" is the state that opens the linked doors. CloseDoors sends "On".
			SwitchLinkOperate("Doors", "Off", interactingAgent);
			gc.OwnCheck(interactingAgent, go, "Normal", 0);
			RefreshButtons();
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.TargetSomething();
			}
			break;
		case "CloseDoors":
			SwitchLinkOperate("Doors", "On", interactingAgent);
			gc.OwnCheck(interactingAgent, go, "Normal", 0);
			RefreshButtons();
			break;
		case "ReleaseGas":
			bool alreadyGassing = false;
			foreach (KeyValuePair<int, PlayfieldObject> pair in gc.playfieldObjectDic)
			{
				if (pair.Value.objectName == "Gas")
				{
					// An existing Gas object in the same chunk blocks a second release. This check
					// looks at the chunk only, not the sector.
					if (startingChunk == pair.Value.startingChunk)
					{
						Gas gas = (Gas)pair.Value;
						interactingAgent.SayDialogue("AlreadyGassing");
						alreadyGassing = true;
						break;
					}
				}
			}
			if (!alreadyGassing)
			{
				foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
				{
					if (pair.Value.objectName == "GasVent")
					{
						if (startingChunk == pair.Value.startingChunk || (startingSector == pair.Value.startingSector && startingSector != 0))
						{
							GasVent gasVent = (GasVent)pair.Value;
							// Setting releasedGas stops DetermineButtons from offering ReleaseGas
							// again for these vents.
							gasVent.contents.Add("Poisoned");
							gasVent.releasedGas = true;
						}
					}
				}
				SwitchLinkOperate("GasVents", null, interactingAgent);
				gc.OwnCheck(interactingAgent, go, "Normal", 0);
			}
			RefreshButtons();
			break;
		case "OpenTrapDoors":
			SwitchLinkOperate("TrapDoors", null, interactingAgent);
			gc.OwnCheck(interactingAgent, go, "Normal", 0);
			RefreshButtons();
			break;
		case "OperateCrushers":
			SwitchLinkOperate("Crushers", null, interactingAgent);
			gc.OwnCheck(interactingAgent, go, "Normal", 0);
			RefreshButtons();
			break;
		case "TurnOffSecuritySystem":
			gc.audioHandler.Play(this, "SecurityShutdown");
			SwitchLinkOperate("LaserEmitters", "Off", interactingAgent);
			SwitchLinkOperate("SecurityCams", "Off", interactingAgent);
			SwitchLinkOperate("Turrets", "Off", interactingAgent);
			SwitchLinkOperate("FireSpewers", "Off", interactingAgent);
			SwitchLinkOperate("SwitchFloors", "Off", interactingAgent);
			gc.OwnCheck(interactingAgent, go, "Normal", 0);
			RefreshButtons();
			break;
		case "TurnOnSecuritySystem":
			SwitchLinkOperate("LaserEmitters", "On", interactingAgent);
			SwitchLinkOperate("SecurityCams", "On", interactingAgent);
			SwitchLinkOperate("Turrets", "On", interactingAgent);
			SwitchLinkOperate("FireSpewers", "On", interactingAgent);
			SwitchLinkOperate("SwitchFloors", "On", interactingAgent);
			gc.OwnCheck(interactingAgent, go, "Normal", 0);
			RefreshButtons();
			break;
		case "UnlockSafe":
			foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
			{
				if (pair.Value.objectName == "Safe")
				{
					if (startingChunk == pair.Value.startingChunk || (startingSector == pair.Value.startingSector && startingSector != 0))
					{
						Safe safe = (Safe)pair.Value;
						safe.UnlockSafe();
					}
				}
			}
			gc.OwnCheck(interactingAgent, go, "Normal", 0);
			RefreshButtons();
			break;
		case "UseOn":
			break; //We dont want to stop the interaction, as clicking that button will bring up more buttons
		default:
			StopInteraction();
			break;
		}
	}
	
	// Called by outside scripts- for when this object is damaged
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		//Always do the parent script's action first
		base.DamagedObject(damagerObject, damageAmount);
		
		// One hit at or above damageThreshold (15) destroys the computer.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
	
	// Called by outside scripts- for destroying the object instantly
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		//Always do the parent script's action first
		base.DestroyMe(damagerObject);
		
		// Make an alarm noise
		gc.spawnerMain.SpawnNoise(tr.position, 4f, this, "Alarm");
		// The alarm noise goes out first. Then the computer is disabled, which switches its linked
		// systems off.
		MakeNonFunctional(damagerObject);
	}
	
	// Called by outside scripts- most commonly the Agent script
	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		//Always do the parent script's action first
		base.MakeNonFunctional(damagerObject);
		
		// The functional guard makes this run only once, even when both DestroyMe and other
		// callers reach it.
		if (functional)
		{
			functional = false;
			DestroyLightReal();
			gc.audioHandler.Play(this, "SecurityShutdown");
			// A broken computer switches doors, security devices and safes to "Off" on behalf of
			// lastHitByAgent. For doors this is the same state that OpenDoors sets.
			SwitchLinkOperate("Doors", "Off", lastHitByAgent);
			SwitchLinkOperate("LaserEmitters", "Off", lastHitByAgent);
			SwitchLinkOperate("SecurityCams", "Off", lastHitByAgent);
			SwitchLinkOperate("Turrets", "Off", lastHitByAgent);
			SwitchLinkOperate("FireSpewers", "Off", lastHitByAgent);
			SwitchLinkOperate("SwitchFloors", "Off", lastHitByAgent);
			SwitchLinkOperate("Safes", "Off", lastHitByAgent);
		}
	}
	
	// Called any time an object is selected, and you click on the object they are already using
	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		if (item.invItemName == "Beer")
		{
			if (combineType == "Combine")
			{
				playerInvDatabase.DestroyItem(item);
				functional = false;
				Debug.Log("You broke the computer!");
			}
			return true;
		}
		return false;
	}
	
	// Called any time we select the UseOn buttons, to see if the item you have selected can be used on objects like this
	public override bool playerHasUsableItem(InvItem myItem)
	{
		if (myItem.invItemName == "Laptop" || myItem.invItemName == "HackingTool")
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// This blinks the screen every 0.2 seconds by swapping "Computer"+suffix with the same name
	/// plus "2". South has no suffix, so direction "E" alternates ComputerE and ComputerE2. A
	/// non-functional computer always returns to the base sprite.
	/// </summary>
	public void AnimationSequence()
	{
		// The animation pauses while the computer is being destroyed, inactive, or moved from its
		// original location.
		if (!destroying && activeObject && !notInOriginalLocation)
		{
			animationCountdown -= Time.deltaTime;
			string tempDir = string.Empty;
			if (direction != "S")
			{
				tempDir = direction;
			}
			if (animationCountdown <= 0)
			{
				if (spr.CurrentSprite.name == "Computer"+tempDir && functional)
				{
					spr.SetSprite("Computer"+tempDir+"2");
				}
				else
				{
					spr.SetSprite("Computer"+tempDir);
				}
				objectSprite.RefreshRenderer();
				// animationCountdown starts at 0, so the first active frame swaps at once.
				animationCountdown = 0.2f;
			}
		}
	}
	
	void Update()
	{
		AnimationSequence();
	}
}
