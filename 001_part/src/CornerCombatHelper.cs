/*
 * Registers an invisible, non-interactive placeholder on Start that bullets and melee pass
 * through, giving it the next object ID and adding it to the global object registries.
 */
using UnityEngine;

public class CornerCombatHelper : ObjectReal
{
	protected override void Start()
	{
		//Always do the parent script's action first
		base.Start();
		
		notRealObject = true;
		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		
		noInterest = true;
		
		objectName = "CornerCombatHelper";
		objectRealID = gc.objectRealCount++;
		gc.objectRealDic.Add(objectRealID, this);
		gc.objectRealList.Add(this);
		tr.parent = gc.objectRealsNest.transform;
	}
}
