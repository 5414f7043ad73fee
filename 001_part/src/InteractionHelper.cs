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

	void Awake()
	{
		agent = GetComponent<Agent>();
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
