using UnityEngine;

// Where a player aims: the gamepad reticle's anchor, which the camera turns and moves out from the player.
public class Target : MonoBehaviour
{
	public Transform tr;
	public Movement movement;
	public Agent agent;
	public PlayfieldObject playfieldObject;
	public string targetType = string.Empty;
	public float targetOffset;
	public float magnitude;
	public float curTargetDistance;
	public float curTargetDistanceItem;

	void Awake()
	{
		tr = transform;
		movement = GetComponent<Movement>();
	}
//---

	// The aim goes with its agent (and so do the reticles); a keyboard player's is at the mouse.
	void Update()
	{
		if (agent == null)
		{
			if (!ReferenceEquals(agent, null))
			{
				if (!ReferenceEquals(agent.targetImage, null))
					Destroy(agent.targetImage.gameObject);
				if (!ReferenceEquals(agent.targetImageThrow, null))
					Destroy(agent.targetImageThrow.gameObject);
			}
			Destroy(gameObject);
		}
		else if (agent.isPlayer > 0 && agent.controllerType == "Keyboard" && agent.agentCamera != null)
		{
			// A keyboard player aims with the mouse
			movement.SetPositionToMouse(agent.agentCamera.actualCamera);
		}
	}
//---

	// A gamepad attack goes toward the target while the aim stick is held.
	public bool AttackTowardTarget()
	{
		return agent != null && agent.controllerType != "Keyboard" && magnitude > 0f;
	}
}
