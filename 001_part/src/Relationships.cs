using UnityEngine;
using System.Collections.Generic;

// How this agent stands toward each other agent, by that agent's UID.
public class Relationships : MonoBehaviour
{
	private GameController gc;
	public Agent agent;
	public Dictionary<int, Relationship> RelDic = new Dictionary<int, Relationship>();

	void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponent<Agent>();
		RelDic = new Dictionary<int, Relationship>();
	}
//---

	// The relationship with that agent, made when first needed: players and their agents start aligned with each
	// other, everyone else neutral.
	public Relationship GetRelationship(Agent otherAgent)
	{
		Relationship rel;
		if (RelDic.TryGetValue(otherAgent.UID, out rel))
			return rel;
		rel = new Relationship();
		if ((agent.isPlayer > 0 && otherAgent.isPlayer > 0) || otherAgent.employer == agent || agent.employer == otherAgent)
			rel.relType = "Aligned";
		RelDic[otherAgent.UID] = rel;
		return rel;
	}
//---

	public string GetRel(Agent otherAgent)
	{
		if (otherAgent == null || otherAgent == agent)
			return "Neutral";
		return GetRelationship(otherAgent).relType;
	}
//---

	public void SetRel(Agent otherAgent, string relType)
	{
		if (otherAgent == null || otherAgent == agent)
			return;
		Relationship rel = GetRelationship(otherAgent);
		if (rel.relType == relType)
			return;
		rel.relType = relType;
		if (relType != "Hateful")
			rel.provoked = false;
		if (relType == "Hateful")
		{
			if (otherAgent.isPlayer > 0 && !agent.dead && gc.stats != null && gc.stats.angered != null)
				gc.stats.angered[otherAgent.isPlayer]++;
			if (agent.opponent == null && !otherAgent.dead)
				agent.opponent = otherAgent;
		}
		else if (agent.opponent == otherAgent)
		{
			agent.opponent = null;
		}
	}
//---

	// Hate builds to 5, when the agent turns on the other; back at 0 it no longer hates.
	public void SetRelHate(Agent otherAgent, int amount)
	{
		if (otherAgent == null || otherAgent == agent)
			return;
		Relationship rel = GetRelationship(otherAgent);
		if (amount >= 5)
			SetRel(otherAgent, "Hateful");
		else if (amount == 0 && rel.relType == "Hateful")
			SetRel(otherAgent, "Neutral");
	}
//---

	public void SetStrikes(Agent otherAgent, int amount)
	{
		if (otherAgent == null || otherAgent == agent)
			return;
		GetRelationship(otherAgent).strikes = amount;
	}
//---

	// This agent hurt that one: its friends who see it turn on this agent. True if any did.
	public bool HurtFriendCheck(Agent hurtAgent)
	{
		bool angered = false;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent friend = gc.agentList[i];
			if (friend == agent || friend == hurtAgent || friend.dead || friend.isPlayer > 0)
				continue;
			string rel = friend.relationships.GetRel(hurtAgent);
			if (rel != "Aligned" && rel != "Friendly")
				continue;
			if (friend.relationships.GetRel(agent) == "Aligned")
				continue;
			if (Vector2.Distance(friend.tr.position, hurtAgent.tr.position) > 6.4f || !friend.movement.HasLOSObject(hurtAgent, "360", false, true))
				continue;
			friend.relationships.SetRelHate(agent, 5);
			angered = true;
		}
		return angered;
	}
}
