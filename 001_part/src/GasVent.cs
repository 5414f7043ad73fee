using UnityEngine;
using System.Collections.Generic;

// A vent in the floor of a room. When operated it lets out what was put in it as a gas cloud.
public class GasVent : ObjectReal
{
	public List<string> contents = new List<string>();
	public InvItem syringe;
	public bool releasedGas;

	protected override void Awake()
	{
		base.Awake();

		contents = new List<string>();
		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noLight = true;
		noShadow = true;
		fireProof = true;
		objectCollider.enabled = false;
	}
//---

	public override void LinkOperate(string linkState, Agent linkAgent)
	{
		if (linkState == "Off")
		{
			return;
		}
		ReleaseGas(linkAgent);
	}
//---

	// The vent's contents come out as a gas cloud over the room.
	public void ReleaseGas(Agent causerAgent)
	{
		if (contents.Count == 0)
		{
			return;
		}
		releasedGas = true;
		GameObject gasObject = new GameObject("Gas");
		gasObject.transform.position = tr.position;
		Gas gas = gasObject.AddComponent<Gas>();
		gas.startingChunk = startingChunk;
		gas.contents = new List<string>(contents);
		gas.causerAgent = causerAgent;
		gas.gasVent = this;
		contents.Clear();
		syringe = null;
		gc.audioHandler.Play(this, "GasSpawn");
	}
}
