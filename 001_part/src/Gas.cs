/*
 * A gas cloud that checks every half second until timeLeft runs out (10 seconds unless set) and
 * gives each living agent within gasRadius the status effects in contents, blamed on causerAgent.
 * When the time is up, it destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

// A gas cloud let out by a vent: for a while, everyone in it gets what it carries.
public class Gas : PlayfieldObject
{
	public List<string> contents = new List<string>();
	public Agent causerAgent;
	public GasVent gasVent;
	public float gasRadius = 2.56f;
	public float timeLeft = 10f;

	private List<Agent> gassedAgents = new List<Agent>();
	private float tickTime;

	protected override void Awake()
	{
		base.Awake();

		playfieldObjectType = "Gas";
		objectName = "Gas";
		contents = new List<string>();
		gassedAgents = new List<Agent>();
	}
//---

	void Update()
	{
		tickTime -= Time.deltaTime;
		if (tickTime <= 0f)
		{
			tickTime = 0.5f;
			GasAgents();
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0f)
		{
			DestroyMe();
		}
	}
//---

	void GasAgents()
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			// gassedAgents makes the dose once per cloud: an agent who walks in later is caught at
			// the next check, but one already gassed is never dosed again.
			if (agent == null || agent.dead || gassedAgents.Contains(agent) || agent.statusEffects == null)
			{
				continue;
			}
			if (Vector2.Distance(agent.tr.position, tr.position) <= gasRadius)
			{
				gassedAgents.Add(agent);
				foreach (string statusEffect in contents)
				{
					agent.statusEffects.AddStatusEffect(statusEffect, causerAgent);
				}
			}
		}
	}
}
