/*
 * Link signals "Off" and "On" switch the crusher; any other signal, while it is on, takes
 * crushDamage health from every living agent near its centre, then plays the crush animation.
 */
using UnityEngine;

// A crusher: operated, it comes down on whoever stands under it.
public class Crusher : ObjectReal
{
	public float crushDamage = 200f;

	protected override void Awake()
	{
		base.Awake();

		interactable = false;
		meleeCanPass = true;
		bulletsCanPass = true;
		noLight = true;
		damageAccumulates = false;
		damageThreshold = 1000;
	}
//---

	public override void LinkOperate(string linkState, Agent linkAgent)
	{
		if (linkState == "Off")
		{
			functional = false;
			return;
		}
		if (linkState == "On")
		{
			functional = true;
			return;
		}
		if (functional)
		{
			Crush(linkAgent);
		}
	}
//---

	public void Crush(Agent causerAgent)
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			// Distance is measured in 2D, so z is ignored; agents without statusEffects are
			// skipped.
			if (agent != null && !agent.dead && agent.statusEffects != null && Vector2.Distance(agent.tr.position, tr.position) < 0.48f)
			{
				agent.statusEffects.ChangeHealth(-crushDamage);
			}
		}
		// Restarts from the first frame, even when no one was hit.
		animator.Play("CrusherCrush", -1, 0f);
	}
}
