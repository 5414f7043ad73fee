/*
 * Bed that refuses to let anyone sleep when interacted with. Update keeps it untouchable while an
 * assigned sleeper is asleep, and stops that sleeper from sleeping once the bed has been moved.
 */
using UnityEngine;

public class Bed : ObjectReal
{
	public Agent sleeperAgent;

	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		faceAwayFromWallsFlipEW = true;
		bulletsCanPass = true;
		damageThreshold = 30;
		noLight = true;
		pickUppable = true;
		customShadow = true;
	}

	protected override void Start()
	{
		base.Start ();

		// The depth is -2 + (y + 1.28) / 1000, so lower beds sit further forward; at y = 0, z is
		// -1.99872. The first child is then nudged 0.000001 in front of the bed.
		Vector3 temp = new Vector3(transform.position.x, transform.position.y, -2f + (transform.position.y + 1.28f) * 100f / 100000f);
		transform.position = temp;
		transform.GetChild (0).transform.localPosition = new Vector3 (0, 0, -0.000001f);
	}

	//triggered when a player interacts with the object
	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		// Both a direct interaction and the Sleep button end in the same refusal dialogue.
		Sleep ();
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();

		buttons.Add("Sleep");
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);

		switch (buttonText)
		{
		case "Sleep":
			Sleep ();
			break;
		default: StopInteraction();
			break;
		}
	}

	public void Sleep()
	{
		interactingAgent.SayDialogue ("BedWontSleep");
		StopInteraction ();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	void Update()
	{
		// The flags are recomputed every frame. While the sleeper is asleep, the bed ignores
		// interactions, melee hits and pickup, and without a sleeper these are restored.
		if (sleeperAgent != null)
		{
			if (sleeperAgent.sleeping == true)
			{
				tempNoInteractions = true;
				tempNoMeleeHits = true;
				pickUppable = false;
			}
			else
			{
				tempNoInteractions = false;
				tempNoMeleeHits = false;
				pickUppable = true;
			}
			// A moved bed marks its sleeper as unable to sleep.
			if (notInOriginalLocation == true)
			{
				sleeperAgent.cantSleep = true;
			}
		}
		else
		{
			tempNoInteractions = false;
			tempNoMeleeHits = false;
			pickUppable = true;
		}
	}
}
