using UnityEngine;

// What the agent is interacting with: an object or an agent, near or from afar (remotely, or across a counter).
public class InteractionHelper : MonoBehaviour
{
	public Agent agent;
	public GameObject interactionObject;
	public ObjectReal interactionObjectReal;
	public Agent interactionAgent;
	public bool interactingFar;
	public bool interactingCounter;

	// How near (world units, centre to centre) something must be to interact with it
	private const float reach = 0.8f;

	void Awake()
	{
		agent = GetComponent<Agent>();
	}
//---

	// A player's interact press starts using what is in reach: the nearest usable object, or someone to talk to.
	void Update()
	{
		GameController gc = GameController.gameController;
		if (agent == null || agent.isPlayer == 0 || agent.dead || gc.playerControl == null || !gc.playerControl.keyCheck("Interact", agent))
		{
			return;
		}
		if (interactionObject != null || agent.mainGUI.showingInterface || agent.mainGUI.showingTarget || agent.isOperating)
		{
			return;
		}
		PlayfieldObject nearest = null;
		float nearestDistance = reach;
		foreach (ObjectReal objectReal in gc.objectRealList)
		{
			float distance = Vector2.Distance(objectReal.tr.position, agent.tr.position);
			if (objectReal.interactable && !objectReal.destroyed && !objectReal.notRealObject && !objectReal.tempNoInteractions && distance < nearestDistance)
			{
				nearest = objectReal;
				nearestDistance = distance;
			}
		}
		foreach (Agent otherAgent in gc.agentList)
		{
			float distance = Vector2.Distance(otherAgent.tr.position, agent.tr.position);
			if (distance < nearestDistance && CanInteractWithAgent(otherAgent))
			{
				nearest = otherAgent;
				nearestDistance = distance;
			}
		}
		if (nearest is Agent)
		{
			((Agent)nearest).Interact(agent);
		}
		else if (nearest != null)
		{
			((ObjectReal)nearest).Interact(agent);
		}
	}
//---

	// Someone can be talked to when alive, awake, there and not hostile.
	public bool CanInteractWithAgent(Agent otherAgent)
	{
		if (otherAgent == null || otherAgent == agent || otherAgent.dead || otherAgent.disappeared || otherAgent.ghost)
			return false;
		if (otherAgent.sleeping || otherAgent.interactingAgent != null && otherAgent.interactingAgent != agent)
			return false;
		return otherAgent.relationships.GetRel(agent) != "Hateful";
	}
}
