using UnityEngine;

public class Crate : ObjectReal
{
	// Script initialization
	protected override void Awake()
	{
		//Always do the parent script's action first
		base.Awake();
		
		shiftTowardWalls = true;
		chestMoneyTier = 1;
		chestReal = true;
		damageThreshold = 15;
		destroyableForQuest = true;
		// Crates take no direct interaction.
		interactable = false;
		pickUppable = true;
		customShadow = true;
	}
	
	// Start is called just before any of the Update methods is called the first time
	protected override void Start()
	{
		//Always do the parent script's action first
		base.Start();
		
		StartCoroutine(RemoveUseObjectIfNoQuest());
	}
	
	// Called by outside scripts- for when this object is damaged
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		//Always do the parent script's action first
		base.DamagedObject(damagerObject, damageAmount);
		
		// Damage of 15 or more destroys the crate in one hit. Weaker hits only reach the base
		// handling.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
	
}
