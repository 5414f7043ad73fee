/*
 * Finds the Melee two children below this object in Start and offers small public methods that
 * switch its damage, movement and re-attack flags or end the swing through its hitbox. Start must
 * run before any of them is called.
 */
using UnityEngine;
using Pathfinding;

public class MeleeContainer : MonoBehaviour
{
	public Melee melee;

	// Use this for initialization
	void Start ()
	{
		melee = transform.GetChild(0).transform.GetChild(0).GetComponent<Melee>();
	}

	public void stopMeleeAnim(){

		if(!melee.successfullyBackstabbed){
			
			melee.agent.statusEffects.RemoveInvisibleLimited();
		}

		melee.meleeHitbox.SetDisabled();
	}

	public void SetCanDamage(){
		melee.canDamage = true;
	}
	public void SetCantDamage(){
		melee.canDamage = false;
		melee.canMove = true;
		melee.specialLunge = false;
	}
	public void SetCanAttackAgain(){
		melee.agent.weaponCooldown = 0;
		melee.canAttackAgain = true;
		}
	public void SetCanMove(){
		melee.canMove = true;
		}
}
