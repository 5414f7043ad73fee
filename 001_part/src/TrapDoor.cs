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

	IEnumerator OpenTrapDoor()
	{
		open = true;
		gc.audioHandler.Play(this, "OperateTrapDoor");
		yield return new WaitForSeconds(2f);
		open = false;
		gc.audioHandler.Play(this, "TrapDoorClose");
	}
}
