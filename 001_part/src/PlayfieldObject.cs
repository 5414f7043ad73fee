using UnityEngine;
using System.Collections.Generic;

// Anything that lives on the playfield: agents, objects, items, explosions, melee. Holds what they share and
// registers them where the game looks them up (gc.playfieldObjectDic, and per kind the object and item registries).
public class PlayfieldObject : MonoBehaviour
{
	public GameController gc;
	public Transform tr;
	public GameObject go;
	public tk2dSprite spr;
	public ObjectSprite objectSprite;
	public StateIndicator stateIndicator;
	public MainGUI mainGUI;
	public WorldSpaceGUI worldSpaceGUI;

	public int UID;
	public string playfieldObjectType = string.Empty;
	public string objectName = string.Empty;
	public int startingChunk;
	public string description = string.Empty;

	public bool functional = true;
	public bool hackable;
	public bool nonLethal;

	public Agent interactingAgent;
	public Agent lastHitByAgent;
	public Agent commander;
	public GameObject fire;

	private static int uidCount;
	private bool stoppingInteraction;

	protected virtual void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		go = gameObject;

		uidCount++;
		UID = uidCount;
		if (gc != null && gc.playfieldObjectDic != null)
		{
			gc.playfieldObjectDic[UID] = this;
		}
	}
//---

	protected virtual void LateUpdate()
	{
	}
//---

	// Leaves the game's registries when the object goes.
	void OnDestroy()
	{
		if (gc == null)
		{
			return;
		}
		PlayfieldObject registered;
		if (gc.playfieldObjectDic != null && gc.playfieldObjectDic.TryGetValue(UID, out registered) && registered == this)
		{
			gc.playfieldObjectDic.Remove(UID);
		}
		ObjectReal objectReal = this as ObjectReal;
		if (objectReal != null)
		{
			objectReal.RemoveFromRegistries();
		}
		Item item = this as Item;
		if (item != null)
		{
			item.RemoveFromRegistries();
		}
	}
//---

	// Interaction from a distance (a hacking tool): the agent now works this object.
	public virtual void InteractFar(Agent agent)
	{
		interactingAgent = agent;
		if (agent != null && agent.interactionHelper != null)
		{
			agent.interactionHelper.interactionObject = objectSprite != null ? objectSprite.gameObject : go;
			agent.interactionHelper.interactingFar = true;
		}
	}
//---

	// Ends whatever the interacting agent was doing with this one: its menus close and both sides forget it.
	public virtual void StopInteraction()
	{
		if (stoppingInteraction)
		{
			return;
		}
		stoppingInteraction = true;

		Agent agent = interactingAgent;
		interactingAgent = null;
		if (agent != null)
		{
			InteractionHelper helper = agent.interactionHelper;
			if (helper != null && (helper.interactionObject == go || helper.interactionObject == null
				|| (objectSprite != null && helper.interactionObject == objectSprite.gameObject)
				|| helper.interactionObjectReal == this || helper.interactionAgent == this))
			{
				helper.interactionObject = null;
				helper.interactionObjectReal = null;
				helper.interactionAgent = null;
				helper.interactingFar = false;
				helper.interactingCounter = false;
			}
			if (agent.worldSpaceGUI != null)
			{
				agent.worldSpaceGUI.HideEverything();
			}
		}

		stoppingInteraction = false;
	}
//---

	// Whether this object, sent by its commander (targeting mode), can act on the other one.
	public virtual bool TargetObject(PlayfieldObject otherObject, string combineType)
	{
		if (otherObject == null || otherObject == this || otherObject == commander)
		{
			return false;
		}
		if (otherObject.playfieldObjectType == "Agent")
		{
			Agent otherAgent = (Agent)otherObject;
			return !otherAgent.dead && !otherAgent.ghost;
		}
		if (otherObject.playfieldObjectType == "ObjectReal")
		{
			ObjectReal otherObjectReal = (ObjectReal)otherObject;
			return otherObjectReal.interactable && !otherObjectReal.notRealObject && !otherObjectReal.destroyed;
		}
		return false;
	}
//---

	public void DestroyMe()
	{
		DestroyMe(null);
	}
//---

	// The object leaves the playfield.
	public virtual void DestroyMe(PlayfieldObject damagerObject)
	{
		if (interactingAgent != null)
		{
			StopInteraction();
		}
		Destroy(gameObject);
	}
}
