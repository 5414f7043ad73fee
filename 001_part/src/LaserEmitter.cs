using UnityEngine;

// A security laser: while it emits, crossing it sets off the alarm.
public class LaserEmitter : ObjectReal
{
	public bool emittingLaser = true;

	// The agent last seen crossing the beam (the alarm goes once a crossing)
	private Agent crossingAgent;

	protected override void Awake()
	{
		base.Awake();

		interactable = false;
		bulletsCanPass = true;
		electronic = true;
		attachedToWall = true;
		damageThreshold = 30;
	}
//---

	public override void LinkOperate(string linkState, Agent linkAgent)
	{
		if (linkState == "On")
		{
			emittingLaser = functional;
		}
		else if (linkState == "Off")
		{
			emittingLaser = false;
		}
		else
		{
			emittingLaser = !emittingLaser && functional;
		}
	}
//---

	// The beam runs the way the emitter faces, to the first wall; an agent crossing it sets off the alarm.
	void Update()
	{
		Agent crossing = null;
		if (emittingLaser)
		{
			RaycastHit2D[] hits = Physics2D.RaycastAll(tr.position, tr.right, 20f);
			float wallDistance = 20f;
			foreach (RaycastHit2D hit in hits)
			{
				if (hit.collider.CompareTag("Wall") && hit.distance < wallDistance)
				{
					wallDistance = hit.distance;
				}
			}
			foreach (RaycastHit2D hit in hits)
			{
				Agent agent = hit.collider.GetComponent<Agent>();
				if (agent != null && !agent.dead && hit.distance < wallDistance && !agent.statusEffects.hasStatusEffect("IgnoreLasers"))
				{
					crossing = agent;
				}
			}
		}
		if (crossing != null && crossing != crossingAgent)
		{
			gc.spawnerMain.SpawnNoise(tr.position, 4f, this, "Alarm", crossing);
		}
		crossingAgent = crossing;
	}
//---

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		functional = false;
		emittingLaser = false;
	}
//---

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
			emittingLaser = false;
		}
	}
}
