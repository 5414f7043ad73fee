using UnityEngine;
using System.Collections;

// A trap door in the floor: operated, it drops open for a moment.
public class TrapDoor : ObjectReal
{
	public bool open;

	protected override void Awake()
	{
		base.Awake();

		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noLight = true;
		noShadow = true;
		objectCollider.enabled = false;
	}
//---

	public override void LinkOperate(string linkState, Agent linkAgent)
	{
		if (linkState == "Off" || open)
		{
			return;
		}
		StartCoroutine(OpenTrapDoor());
	}
//---

	// While it is open, whoever stands on it falls through, as into a hole.
	void Update()
	{
		if (!open)
		{
			return;
		}
		foreach (Agent agent in gc.agentList.ToArray())
		{
			if (!agent.fellInHole && !agent.ghost && Vector2.Distance(agent.tr.position, tr.position) < 0.32f)
			{
				agent.fellInHole = true;
				gc.audioHandler.Play(agent, "FallInHole");
				agent.statusEffects.ChangeHealth(-(agent.health + 1f));
				agent.statusEffects.Disappear();
			}
		}
	}
//---

	IEnumerator OpenTrapDoor()
	{
		open = true;
		gc.audioHandler.Play(this, "OperateTrapDoor");
		yield return new WaitForSeconds(2f);
		open = false;
		gc.audioHandler.Play(this, "TrapDoorClose");
	}
}
