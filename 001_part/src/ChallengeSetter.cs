/*
 * Wall-mounted machine that opens the "Challenges" scrolling menu on interaction and appears on
 * the minimap. A single hit of 15 damage or more destroys it.
 */
using UnityEngine;

public class ChallengeSetter : ObjectReal
{
	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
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

		ShowScrollingMenu ("Challenges");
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
