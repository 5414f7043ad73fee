using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// A solid thing on the map (a machine, furniture, a door...). Its prefab part is built when it wakes: the object with its
// solid collider (tag "ObjectReal") and, as child 0, the sprite with its hit collider (tag "ObjectRealSprite"), the
// tk2dSprite, the renderer and the ObjectSprite that leads back here.
public class ObjectReal : PlayfieldObject
{
	// Placement and physical profile (read by SpawnerObject, melee, explosions)
	public bool shiftTowardWalls;
	public bool shiftTowardWallsExclusive;
	public float shiftAmountN = 99f;
	public float shiftAmountS = 99f;
	public float shiftAmountEW = 99f;
	public bool destroyIfBetweenWalls;
	public bool faceAwayFromWalls;
	public bool faceAwayFromWallsFlipEW;
	public bool fourDirection;
	public bool attachedToWall;
	public string colliderSize = string.Empty;
	public bool blocksView;
	public bool OnFloor;
	public bool movingObject;
	public bool pickUppable;
	public bool customShadow;
	public bool noShadow;
	public bool noLight;
	public bool electronic;
	public bool interactable = true;
	public bool mouseable = true;
	public bool bulletsCanPass;
	public bool meleeCanPass;
	public bool fireProof;
	public bool noInterest;
	public bool notRealObject;
	public bool cantMakeFollowersAttack;
	public bool collidersDontDisappear;
	public bool buttonsHaveTooltips;
	public int damageThreshold = 30;
	public bool damageAccumulates = true;
	public float noiseHitVol = 1f;

	// Spawning
	public int maxCount = 9999;
	public bool dontSpawn;
	public bool spawnChanceSpecial;
	public int scenarioChoice;
	public int extraVar;
	public bool important;
	public Chunk startingChunkReal;
	public int startingSector;
	public string chunkFunctionType = string.Empty;
	public Vector3 startingPosition;
	public string direction = string.Empty;

	// Ownership and chest
	public int owner;
	public int prisonObject;
	public bool chestReal;
	public int chestMoneyTier;
	public string chestType = string.Empty;
	public bool destroyableForQuest;
	public InvDatabase objectInvDatabase;
	public InvDatabase playerInvDatabase;

	// State
	public int objectRealID;
	public string objectRealRealName = string.Empty;
	public bool destroyed;
	public bool destroying;
	public bool justDamaged;
	public int damagedAmount;
	public Explosion damagerExplosion;
	public bool activeObject = true;
	public bool notInOriginalLocation;
	public bool tempNoInteractions;
	public bool tempNoMeleeHits;
	public Agent counterAgent;
	public Agent operatingAgent;
	public InvItem operatingItem;
	public List<string> buttons = new List<string>();
	public List<int> buttonPrices = new List<int>();
	public bool gotTreasureBonus;

	// Parts
	public BoxCollider2D objectCollider;
	public Collider2D objectHitbox;
	public Renderer objectMeshRenderer;
	public Animator animator;
	public Pathfinding.GraphUpdateScene graphUpdateScene;

	private bool routingButton;
	private bool chestFilled;

	protected override void Awake()
	{
		base.Awake();

		playfieldObjectType = "ObjectReal";
		if (objectName == string.Empty || objectName == null)
		{
			objectName = GetType().Name;
		}
		buttons = new List<string>();
		buttonPrices = new List<int>();

		// The prefab's parts
		go.tag = "ObjectReal";
		objectCollider = GetComponent<BoxCollider2D>();
		if (objectCollider == null)
		{
			objectCollider = go.AddComponent<BoxCollider2D>();
			objectCollider.size = new Vector2(0.4f, 0.28f);
			objectCollider.offset = new Vector2(0f, 0.06f);
		}
		animator = GetComponent<Animator>();
		if (animator == null)
		{
			animator = go.AddComponent<Animator>();
		}
		graphUpdateScene = GetComponent<Pathfinding.GraphUpdateScene>();
		if (graphUpdateScene == null)
		{
			graphUpdateScene = go.AddComponent<Pathfinding.GraphUpdateScene>();
		}

		GameObject spriteObject;
		if (tr.childCount > 0)
		{
			spriteObject = tr.GetChild(0).gameObject;
		}
		else
		{
			spriteObject = new GameObject(GetType().Name + "Sprite");
			spriteObject.transform.SetParent(tr, false);
			spriteObject.transform.localPosition = new Vector3(0f, 0f, -0.000001f);
		}
		spriteObject.tag = "ObjectRealSprite";
		BoxCollider2D hitbox = spriteObject.GetComponent<BoxCollider2D>();
		if (hitbox == null)
		{
			hitbox = spriteObject.AddComponent<BoxCollider2D>();
			hitbox.size = new Vector2(0.56f, 0.56f);
		}
		hitbox.isTrigger = true;
		objectHitbox = hitbox;
		spr = spriteObject.GetComponent<tk2dSprite>();
		if (spr == null)
		{
			spr = spriteObject.AddComponent<tk2dSprite>();
			spr.SetSprite(GetType().Name);
		}
		objectMeshRenderer = spriteObject.GetComponent<MeshRenderer>();
		if (objectMeshRenderer == null)
		{
			objectMeshRenderer = spriteObject.AddComponent<MeshRenderer>();
		}
		objectSprite = spriteObject.GetComponent<ObjectSprite>();
		if (objectSprite == null)
		{
			objectSprite = spriteObject.AddComponent<ObjectSprite>();
		}
		objectSprite.objectReal = this;

		// The object registries (a CornerCombatHelper registers itself when it starts)
		if (gc != null && !(this is CornerCombatHelper))
		{
			objectRealID = gc.objectRealCount++;
			gc.objectRealDic[objectRealID] = this;
			gc.objectRealList.Add(this);
		}
	}
//---

	protected virtual void Start()
	{
		if (objectRealRealName == string.Empty || objectRealRealName == null)
		{
			objectRealRealName = gc.nameDB.GetName(objectName, "Object");
		}
		if (description == string.Empty || description == null)
		{
			description = gc.nameDB.GetName(objectName, "Description");
		}
		if (startingPosition == Vector3.zero)
		{
			startingPosition = tr.position;
		}
		if (chestReal)
		{
			FillChest();
		}
	}
//---

	public void RemoveFromRegistries()
	{
		if (gc == null)
		{
			return;
		}
		ObjectReal registered;
		if (gc.objectRealDic.TryGetValue(objectRealID, out registered) && registered == this)
		{
			gc.objectRealDic.Remove(objectRealID);
		}
		gc.objectRealList.Remove(this);
		PlayfieldObject registeredPO;
		if (gc.playfieldObjectDic.TryGetValue(UID, out registeredPO) && registeredPO == this)
		{
			gc.playfieldObjectDic.Remove(UID);
		}
	}
//---

	// The agent starts using this object.
	public virtual void Interact(Agent agent)
	{
		interactingAgent = agent;
		if (agent != null)
		{
			playerInvDatabase = agent.inventory;
			if (agent.interactionHelper != null)
			{
				agent.interactionHelper.interactionObject = objectSprite.gameObject;
				agent.interactionHelper.interactionObjectReal = this;
				agent.interactionHelper.interactionAgent = null;
				agent.interactionHelper.interactingFar = false;
			}
		}
	}
//---

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);

		if (agent != null)
		{
			playerInvDatabase = agent.inventory;
			if (agent.interactionHelper != null)
			{
				agent.interactionHelper.interactionObjectReal = this;
				agent.interactionHelper.interactionAgent = null;
			}
		}
	}
//---

	public override void StopInteraction()
	{
		Agent agent = interactingAgent;
		base.StopInteraction();

		if (agent != null && operatingAgent == agent)
		{
			agent.isOperating = false;
		}
		buttons.Clear();
		buttonPrices.Clear();
	}
//---

	// A broken object can't be used: the agent is told so and the interaction ends.
	public bool isBroken()
	{
		if (functional && !destroyed && !destroying)
		{
			return false;
		}
		if (interactingAgent != null)
		{
			gc.audioHandler.Play(this, "CantDo");
			StopInteraction();
		}
		return true;
	}
//---

	// The object's menu: the buttons its script chooses, then "Done", shown to the interacting agent.
	public void ShowObjectButtons()
	{
		buttons.Clear();
		buttonPrices.Clear();
		DetermineButtons();
		while (buttonPrices.Count < buttons.Count)
		{
			buttonPrices.Add(0);
		}
		buttons.Add("Done");
		buttonPrices.Add(0);

		if (interactingAgent != null)
		{
			if (interactingAgent.interactionHelper != null)
			{
				interactingAgent.interactionHelper.interactionObject = objectSprite.gameObject;
				interactingAgent.interactionHelper.interactionObjectReal = this;
			}
			if (interactingAgent.worldSpaceGUI != null)
			{
				interactingAgent.worldSpaceGUI.ShowObjectButtons(this, buttons, buttonPrices);
			}
		}
	}
//---

	public virtual void DetermineButtons()
	{
	}
//---

	// The menu again, after a button changed what it offers.
	public void RefreshButtons()
	{
		if (interactingAgent != null)
		{
			ShowObjectButtons();
		}
	}
//---

	// A button of the menu was pressed. The menu calls either form; each reaches the other, so a script may override
	// either one.
	public virtual void PressedButton(string buttonText)
	{
		if (routingButton)
		{
			return;
		}
		routingButton = true;
		try
		{
			PressedButton(buttonText, ButtonPrice(buttonText));
		}
		finally
		{
			routingButton = false;
		}
		PressedButtonDone(buttonText);
	}
//---

	public virtual void PressedButton(string buttonText, int buttonPrice)
	{
		if (routingButton)
		{
			return;
		}
		routingButton = true;
		try
		{
			PressedButton(buttonText);
		}
		finally
		{
			routingButton = false;
		}
		PressedButtonDone(buttonText);
	}
//---

	void PressedButtonDone(string buttonText)
	{
		if (buttonText == "Done" && interactingAgent != null)
		{
			StopInteraction();
		}
	}
//---

	int ButtonPrice(string buttonText)
	{
		int i = buttons.IndexOf(buttonText);
		if (i >= 0 && i < buttonPrices.Count)
		{
			return buttonPrices[i];
		}
		return 0;
	}
//---

	public virtual void EnteredButton(string buttonText)
	{
	}
//---

	// Opens the "use an item on this" choice: the agent's items, the usable ones marked.
	public void ShowUseOn(string useOnType)
	{
		if (interactingAgent == null)
		{
			return;
		}
		if (interactingAgent.mainGUI != null && interactingAgent.mainGUI.invInterface != null)
		{
			interactingAgent.mainGUI.invInterface.useOnType = useOnType;
		}
		if (interactingAgent.worldSpaceGUI != null)
		{
			interactingAgent.worldSpaceGUI.ShowUseOn(this, useOnType);
		}
	}
//---

	// With combineType "Combine" the item is used on the object; otherwise it only tells whether it could be.
	public virtual bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		return false;
	}
//---

	public virtual bool playerHasUsableItem(InvItem myItem)
	{
		return false;
	}
//---

	// The agent works the object for a while (a progress bar), then the object's script finishes the job.
	public IEnumerator Operating(Agent myAgent, InvItem myItem, float timeToOperate, bool usingItem, string barType)
	{
		operatingAgent = myAgent;
		operatingItem = myItem;
		if (myAgent == null)
		{
			yield break;
		}
		myAgent.isOperating = true;
		gc.audioHandler.Play(myAgent, "Operating");

		float timeLeft = timeToOperate;
		while (timeLeft > 0f)
		{
			yield return null;
			timeLeft -= Time.deltaTime;
			if (interactingAgent != myAgent || destroyed || myAgent.dead)
			{
				if (operatingAgent == myAgent)
				{
					myAgent.isOperating = false;
				}
				yield break;
			}
		}

		myAgent.isOperating = false;
		if (operatingItem == null)
		{
			operatingItem = myAgent.interactingUsingItem;
		}
		if (barType == "Hacking")
		{
			gc.audioHandler.Play(this, "OperatingElectronicsSuccess");
		}
		FinishedOperating();
	}
//---

	public virtual void FinishedOperating()
	{
	}
//---

	// After a hack the owners find out.
	public IEnumerator HackOwnCheck()
	{
		Agent hacker = interactingAgent;
		yield return null;
		while (hacker != null && operatingAgent == hacker && hacker.isOperating)
		{
			yield return null;
		}
		if (hacker != null && owner > 0 && !destroyed)
		{
			gc.OwnCheck(hacker, go, "Normal", 0);
		}
	}
//---

	// Objects of the linked kind in this chunk (or sector) are switched: "On", "Off", or operated (null).
	// With no kind given, every linked object is.
	public void SwitchLinkOperate(string linkType, string linkState, Agent linkAgent)
	{
		string linkObjectName = null;
		if (linkType != null)
		{
			linkObjectName = linkType.EndsWith("s") ? linkType.Substring(0, linkType.Length - 1) : linkType;
		}
		List<ObjectReal> linked = new List<ObjectReal>();
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			ObjectReal other = pair.Value;
			if (other == this || other == null || other.destroyed)
			{
				continue;
			}
			if (linkObjectName == null ? !IsLinkObject(other.objectName) : other.objectName != linkObjectName)
			{
				continue;
			}
			if (startingChunk == other.startingChunk || (startingSector == other.startingSector && startingSector != 0))
			{
				linked.Add(other);
			}
		}
		foreach (ObjectReal other in linked)
		{
			other.LinkOperate(linkState, linkAgent);
		}
	}
//---

	static bool IsLinkObject(string name)
	{
		switch (name)
		{
		case "Door":
		case "GasVent":
		case "TrapDoor":
		case "Crusher":
		case "LaserEmitter":
		case "SecurityCam":
		case "Turret":
		case "FireSpewer":
		case "SwitchFloor":
		case "Safe":
			return true;
		}
		return false;
	}
//---

	// A switch reaches this object: "On" turns it on, "Off" off, null operates it.
	public virtual void LinkOperate(string linkState, Agent linkAgent)
	{
		if (linkState == "On")
		{
			functional = true;
		}
		else if (linkState == "Off")
		{
			functional = false;
		}
		else
		{
			functional = !functional;
		}
	}
//---

	public void Damage(Melee myMelee)
	{
		int damageAmount = myMelee.invItem != null ? myMelee.invItem.meleeDamage : 0;
		if (myMelee.agent != null)
		{
			damageAmount = myMelee.agent.FindDamage(myMelee, true);
		}
		TakeDamage(myMelee, myMelee.agent, damageAmount);
	}
//---

	public void Damage(Explosion myExplosion)
	{
		damagerExplosion = myExplosion;
		TakeDamage(myExplosion, myExplosion.agent, myExplosion.damage);
	}
//---

	void TakeDamage(PlayfieldObject damagerObject, Agent damagerAgent, int damageAmount)
	{
		if (destroyed || destroying || notRealObject)
		{
			return;
		}
		if (damagerAgent != null)
		{
			lastHitByAgent = damagerAgent;
		}
		if (damageAccumulates)
		{
			damagedAmount += damageAmount;
		}
		else
		{
			damagedAmount = damageAmount;
		}
		justDamaged = damageAmount > 0;
		DamagedObject(damagerObject, damagedAmount);
	}
//---

	// Where the noise of a hit starts: the object itself.
	public Vector3 FindDamageNoisePos(Vector3 hitPos)
	{
		return new Vector3(hitPos.x, hitPos.y, hitPos.z);
	}
//---

	// Called for every hit; the object's script decides when it breaks.
	public virtual void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		Agent damagerAgent = DamagerAgent(damagerObject);
		if (damagerAgent != null)
		{
			lastHitByAgent = damagerAgent;
		}
		if (damagerObject is Explosion)
		{
			damagerExplosion = (Explosion)damagerObject;
		}
		if (damageAmount > damagedAmount)
		{
			damagedAmount = (int)damageAmount;
		}
	}
//---

	static Agent DamagerAgent(PlayfieldObject damagerObject)
	{
		if (damagerObject == null)
		{
			return null;
		}
		if (damagerObject is Agent)
		{
			return (Agent)damagerObject;
		}
		if (damagerObject is Melee)
		{
			return ((Melee)damagerObject).agent;
		}
		if (damagerObject is Explosion)
		{
			return ((Explosion)damagerObject).agent;
		}
		if (damagerObject is Item)
		{
			return ((Item)damagerObject).thrower;
		}
		return null;
	}
//---

	// The object breaks: its contents spill, it stops working and, at the end of the frame, leaves the map.
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if (destroyed)
		{
			return;
		}
		destroying = true;
		destroyed = true;
		Agent damagerAgent = DamagerAgent(damagerObject);
		if (damagerAgent != null)
		{
			lastHitByAgent = damagerAgent;
		}
		if (interactingAgent != null)
		{
			StopInteraction();
		}
		if (chestReal)
		{
			SpillChest();
		}
		// A door or window taken out leaves a gap in its wall.
		TileData tileData = gc.tileInfo.GetTileData(tr.position);
		if (tileData != null && tileData.wallMaterial == objectName && (objectName == "Door" || objectName == "Window"))
		{
			tileData.wallMaterial = string.Empty;
		}
		DestroyLightReal();
		if (stateIndicator != null)
		{
			stateIndicator.StateIndicatorOff();
		}
		if (gc.audioHandler != null && damagerObject != null)
		{
			gc.audioHandler.Play(this, "ObjectDestroy");
		}
		if (!collidersDontDisappear && objectCollider != null)
		{
			objectCollider.enabled = false;
		}
		if (objectHitbox != null)
		{
			objectHitbox.enabled = false;
		}
		if (objectMeshRenderer != null)
		{
			objectMeshRenderer.enabled = false;
		}
		if (go.activeInHierarchy)
		{
			StartCoroutine(DestroyMe2());
		}
		else
		{
			RemoveFromRegistries();
			DestroyMe3();
			Destroy(go);
		}
	}
//---

	IEnumerator DestroyMe2()
	{
		yield return new WaitForEndOfFrame();
		RemoveFromRegistries();
		DestroyMe3();
		Destroy(go);
	}
//---

	// Runs once the object is off the registries, just before it goes.
	public virtual void DestroyMe3()
	{
	}
//---

	// Power loss or an EMP: the machine stops and its light goes.
	public virtual void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		Agent damagerAgent = DamagerAgent(damagerObject);
		if (damagerAgent != null)
		{
			lastHitByAgent = damagerAgent;
		}
		if (interactingAgent != null && electronic)
		{
			StopInteraction();
		}
	}
//---

	public void DestroyLightReal()
	{
		Transform objectLight = tr.Find("ObjectLight");
		if (objectLight != null)
		{
			Destroy(objectLight.gameObject);
		}
		noLight = true;
	}
//---

	// The object gets an icon on the minimap.
	public void MinimapDisplay()
	{
		if (tr.Find("MinimapIcon") == null)
		{
			GameObject minimapIcon = new GameObject("MinimapIcon");
			minimapIcon.transform.SetParent(tr, false);
		}
	}
//---

	// Takes the price from the interacting agent's money; an agent short of money is told so.
	public bool moneySuccess(int moneyAmount)
	{
		Agent agent = interactingAgent;
		if (agent == null)
		{
			return false;
		}
		if (moneyAmount <= 0)
		{
			return true;
		}
		InvItem money = agent.inventory.FindItem("Money");
		if (money != null && money.invItemCount >= moneyAmount)
		{
			agent.inventory.SubtractFromItemCount(money, moneyAmount);
			if (agent.isPlayer > 0 && gc.stats.moneySpent != null)
			{
				gc.stats.moneySpent[agent.isPlayer] += moneyAmount;
			}
			gc.audioHandler.Play(agent, "BuyItem");
			return true;
		}
		agent.SayDialogue("NeedCash");
		gc.audioHandler.Play(agent, "CantDo");
		return false;
	}
//---

	// The price the interacting agent pays: good traders pay less.
	public int determineMoneyCost(int moneyAmount)
	{
		float cost = moneyAmount;
		if (interactingAgent != null && interactingAgent.statusEffects != null && interactingAgent.statusEffects.hasTrait("GoodTrader"))
		{
			cost *= 0.85f;
		}
		return Mathf.Max(0, Mathf.RoundToInt(cost));
	}
//---

	public void ShowScrollingMenu(string menuType)
	{
		if (interactingAgent != null && interactingAgent.mainGUI != null)
		{
			interactingAgent.mainGUI.ShowScrollingMenu(menuType, this, interactingAgent);
		}
	}
//---

	// Opens this object's contents as a chest for the interacting agent.
	public void ShowChest()
	{
		if (interactingAgent == null)
		{
			return;
		}
		FillChest();
		gc.audioHandler.Play(this, "ChestOpen");
		if (interactingAgent.mainGUI != null && interactingAgent.mainGUI.invInterface != null)
		{
			interactingAgent.mainGUI.invInterface.chestDatabase = objectInvDatabase;
		}
		if (interactingAgent.worldSpaceGUI != null)
		{
			interactingAgent.worldSpaceGUI.ShowChest(this, objectInvDatabase);
		}
	}
//---

	// The chest's contents, made once: money by its tier, and a treasure item in a treasure chest.
	void FillChest()
	{
		if (objectInvDatabase == null)
		{
			objectInvDatabase = GetComponent<InvDatabase>();
			if (objectInvDatabase == null)
			{
				objectInvDatabase = go.AddComponent<InvDatabase>();
			}
			objectInvDatabase.objectReal = this;
		}
		if (chestFilled)
		{
			return;
		}
		chestFilled = true;
		int moneyTier = Mathf.Max(chestMoneyTier, 1);
		objectInvDatabase.AddItem("Money", Random.Range(10, 21) * moneyTier);
		if (chestType == "Treasure")
		{
			string itemName = gc.randomSelection.RandomSelect("DefaultChallenge", "Items");
			if (itemName != null && itemName != string.Empty)
			{
				InvItem treasure = new InvItem();
				treasure.invItemName = itemName;
				treasure.objectReal = this;
				treasure.ItemSetup(false);
				treasure.invItemCount = Mathf.Max(treasure.rewardCount, 1);
				objectInvDatabase.AddItem(treasure);
			}
		}
		// What a chest holds is its owner's
		foreach (InvItem item in objectInvDatabase.InvItemList)
		{
			item.ownerID = owner;
			item.startingChunk = startingChunk;
		}
	}
//---

	// A broken chest's contents fall on the floor.
	void SpillChest()
	{
		FillChest();
		foreach (InvItem item in new List<InvItem>(objectInvDatabase.InvItemList))
		{
			if (item.invItemName != null)
			{
				objectInvDatabase.DropItem(item);
			}
		}
	}
//---

	// The first agent to open or break a treasure gets the bonus once.
	public void TreasureBonus(Agent myAgent)
	{
		if (myAgent == null || gotTreasureBonus)
		{
			return;
		}
		gotTreasureBonus = true;
		if (myAgent.isPlayer > 0)
		{
			if (gc.stats.treasuresFound != null)
			{
				gc.stats.treasuresFound[myAgent.isPlayer]++;
			}
			if (myAgent.skillPoints != null)
			{
				myAgent.skillPoints.AddPoints("FindTreasurePoints");
			}
		}
	}
//---

	// Objects put down right beside another real object are taken away once the level is laid out.
	public IEnumerator RemoveIfNextToObject()
	{
		yield return null;
		foreach (ObjectReal other in new List<ObjectReal>(gc.objectRealList))
		{
			if (other == this || other == null || other.notRealObject || other.OnFloor || other.destroyed)
			{
				continue;
			}
			if (Vector2.Distance(tr.position, other.tr.position) < 0.8f)
			{
				RemoveMe();
				yield break;
			}
		}
	}
//---

	// A quest object that no quest marked important is taken away once the level is laid out.
	public IEnumerator RemoveUseObjectIfNoQuest()
	{
		yield return null;
		yield return null;
		if (destroyableForQuest && !important)
		{
			RemoveMe();
		}
	}
//---

	// Leaves the level without breaking (no noise, no spill).
	void RemoveMe()
	{
		destroyed = true;
		if (interactingAgent != null)
		{
			StopInteraction();
		}
		RemoveFromRegistries();
		Destroy(go);
	}
//---

	// The shadow under the object.
	public IEnumerator SpawnShadow()
	{
		yield return null;
		if (noShadow || customShadow || tr.Find("Shadow") != null)
		{
			yield break;
		}
		GameObject shadow = new GameObject("Shadow");
		shadow.transform.SetParent(tr, false);
		shadow.transform.localPosition = new Vector3(0f, -0.16f, 0.000001f);
	}
}
