/*
 * Treasure chest with money tier 2 that appears on the minimap. Opening it shows its contents and
 * grants TreasureBonus to the opener.
 */
using UnityEngine;

public class ChestBasic : ObjectReal
{
	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		chestMoneyTier = 2;
		chestReal = true;
		damageThreshold = 30;
		chestType = "Treasure";
		customShadow = true;
	}

	protected override void Start()
	{
		base.Start ();

		MinimapDisplay ();
	}

	//triggered when a player interacts with the object
	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		ShowChest ();
		TreasureBonus (interactingAgent);
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);

			// Destroying the chest still grants the bonus, to lastHitByAgent, after DestroyMe has
			// run.
			TreasureBonus (lastHitByAgent);
		}
	}
}
