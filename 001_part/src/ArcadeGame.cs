/*
 * Arcade cabinet whose only real use is being hacked from afar. A near interaction ends at once. A
 * far interaction runs a 2 second hack, after which IncreaseVolume starts the HighVolume coroutine
 * and a state indicator. For about four seconds the coroutine spawns attracting distraction noises
 * just in front of the machine, then clears its flag and indicator.
 */
using UnityEngine;
using System.Collections;

public class ArcadeGame : ObjectReal
{
	/// <summary>
	/// True while HighVolume runs; it hides the IncreaseVolume button so two bursts can't overlap.
	/// </summary>
	private bool isHighVolume;

	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		damageThreshold = 30;
		interactable = false;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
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
		base.DetermineButtons();

		if (isHighVolume == false)
		{
			buttons.Add("IncreaseVolume");
		}
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);

		switch (buttonText)
		{
		case "IncreaseVolume":
			StartCoroutine(HighVolume());
			gc.spawnerMain.SpawnStateIndicator(this,"HighVolumeRepeating");
			StopInteraction();
			break;
		default: StopInteraction();
			break;
		}
	}

	private IEnumerator HighVolume()
	{
		isHighVolume = true;

		// Four iterations with a 1 second wait each, so a burst lasts about 4 seconds. A machine
		// that breaks mid-burst stops making noise but still waits out the loop.
		for (int i = 0; i < 4; i++)
		{
			if (functional && !destroyed)
			{
				float xPos = 0;
				float yPos = 0;
				// The noise is offset 0.32 units toward the facing direction, so it comes from the
				// front of the cabinet.
				switch (direction)
				{
				case "N":
					yPos = 0.32f;
					break;
				case "S":
					yPos = -0.32f;
					break;
				case "E":
					xPos = 0.32f;
					break;
				case "W":
					xPos = -0.32f;
					break;
				}
				Noise myNoise = gc.spawnerMain.SpawnNoise(new Vector3(tr.position.x + xPos, tr.position.y + yPos, tr.position.z), 3, this, "Attract");
				myNoise.distraction = true;
			}
			yield return new WaitForSeconds(1f);
		}
		if (stateIndicator != null)
		{
			stateIndicator.StateIndicatorOff();
		}
		isHighVolume = false;
	}

	//triggered when a player interacts with the object
	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		StopInteraction();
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
