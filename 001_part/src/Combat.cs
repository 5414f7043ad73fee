using UnityEngine;

// The agent's recent melee exchanges; each cooldown runs down to nothing after it is set to its start time.
public class Combat : MonoBehaviour
{
	public float meleeJustHitCooldown;
	public float meleeJustHitTimeStart = 0.5f;
	public float meleeJustHitCloseCooldown;
	public float meleeJustHitCloseTimeStart = 0.2f;
	public float meleeJustBlockedCooldown;
	public float meleeJustBlockedTimeStart = 0.5f;

	void Update()
	{
		meleeJustHitCooldown = Mathf.Max(meleeJustHitCooldown - Time.deltaTime, 0f);
		meleeJustHitCloseCooldown = Mathf.Max(meleeJustHitCloseCooldown - Time.deltaTime, 0f);
		meleeJustBlockedCooldown = Mathf.Max(meleeJustBlockedCooldown - Time.deltaTime, 0f);
	}
}
