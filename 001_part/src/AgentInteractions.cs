using UnityEngine;

// Hiring and freeing agents.
public class AgentInteractions : MonoBehaviour
{
	private GameController gc;

	void Awake()
	{
		gc = GameController.gameController;
	}
//---

	// The hired agent follows its employer without being paid: they become aligned, and it takes up its employer's
	// fights.
	public void HireUnofficially(Agent hiredAgent, Agent employerAgent)
	{
		hiredAgent.employer = employerAgent;
		hiredAgent.job = "Follow";
		hiredAgent.relationships.SetRelHate(employerAgent, 0);
		hiredAgent.relationships.SetRel(employerAgent, "Aligned");
		employerAgent.relationships.SetRelHate(hiredAgent, 0);
		employerAgent.relationships.SetRel(hiredAgent, "Aligned");
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent otherAgent = gc.agentList[i];
			// Skipped so the loop cannot undo the alignment just set between the two.
			if (otherAgent == hiredAgent || otherAgent == employerAgent)
				continue;
			// In co-op a hired agent aligns with every player. Otherwise it takes hate 5 toward
			// anyone who hates the employer or whom the employer hates.
			if (otherAgent.isPlayer > 0 && employerAgent.isPlayer > 0)
				hiredAgent.relationships.SetRel(otherAgent, "Aligned");
			else if (employerAgent.relationships.GetRel(otherAgent) == "Hateful" || otherAgent.relationships.GetRel(employerAgent) == "Hateful")
				hiredAgent.relationships.SetRelHate(otherAgent, 5);
		}
	}
//---

	// A slave goes free: its owners no longer command it.
	public void FreeSlave(Agent slaveAgent)
	{
		// Only Submissive relations fall back to Neutral; any other relation stays. The list is
		// cleared after the loop, because removing from it during the foreach would throw.
		foreach (Agent owner in slaveAgent.slaveOwners)
		{
			if (slaveAgent.employer == owner)
			{
				slaveAgent.employer = null;
				slaveAgent.job = string.Empty;
			}
			if (owner.relationships.GetRel(slaveAgent) == "Submissive")
				owner.relationships.SetRel(slaveAgent, "Neutral");
			if (slaveAgent.relationships.GetRel(owner) == "Submissive")
				slaveAgent.relationships.SetRel(owner, "Neutral");
		}
		slaveAgent.slaveOwners.Clear();
	}
}
