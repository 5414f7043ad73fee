using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// A person in the level: a player (isPlayer 1 or 2) or an NPC (0). Its parts are built here when it wakes.
public class Agent : PlayfieldObject
{
	// Parts
	public InvDatabase inventory;
	public InvDatabase agentInvDatabase;
	public StatusEffects statusEffects;
	public Movement movement;
	public SkillPoints skillPoints;
	public Relationships relationships;
	public AgentInteractions agentInteractions;
	public InteractionHelper interactionHelper;
	public AgentHitbox agentHitboxScript;
	public Collider2D agentHitbox;
	public Collider2D myCollider2D;
	public Collider2D agentItemCollider;
	public Target target;
	public TargetImage targetImage;
	public TargetImage targetImageThrow;
	public PlayerIndicator playerIndicator;
	public Combat combat;
	public Gun gun;
	public Brain brain;
	public Melee melee;
	public Rigidbody2D rb;
	public Transform agentHelperTr;
	public Transform agentSpriteTransform;
	public Shader defaultShader;

	// Player links
	public int isPlayer;
	public CameraScript agentCamera;
	public string controllerType = "Keyboard";
	public string controllerTypeSpecific = "Keyboard";

	// Who it is
	public string agentName = "Hobo";
	public string agentRealName;
	public int ownerID;
	public bool enforcer;
	public bool inhuman;
	public string playerDir = "E";

	// Health and death
	public float health = 100f;
	public float healthMax = 100f;
	public float healthBeforeKnockout;
	public bool dead;
	public bool justDied;
	public bool fakeDead;
	public bool ghost;
	public bool knockedOut;
	public bool disappeared;
	public bool fellInHole;
	public bool bodyVanished;
	public int damagedAmount;
	public Agent justHitByAgent2;
	public Vector3 hitByRocket = Vector3.zero;
	public string deathMethod = string.Empty;
	public string deathKiller = string.Empty;
	public string deathMethodItem = string.Empty;
	public string deathMethodObject = string.Empty;

	// State
	public bool isOperating;
	public bool teleporting;
	public bool finishedLevel;
	public bool stopTime;
	public bool underBox;
	public bool invisible;
	public bool possessing;
	public bool wasPossessing;
	public bool preventsMindControl;
	public bool haterated;
	public bool canGoBetweenLevels;
	public bool sleeping;
	public bool cantSleep;
	public bool outOfControl;
	public bool addedEndLevelTrait;
	public float weaponCooldown;
	public PlayfieldObject hoistingObject;
	public InvItem interactingUsingItem;
	public int debt;

	// Relations and orders
	public Agent opponent;
	public Agent employer;
	public List<Agent> slaveOwners = new List<Agent>();
	public string job = string.Empty;
	public string jobBig = string.Empty;
	public string defaultGoal = string.Empty;
	public Vector3 assignedPos;

	// Stat levels (armour and effects add to them)
	public int speedStatMod;
	public int enduranceStatMod;
	public int accuracyStatMod;
	public int strengthStatMod;
	public float baseHealthMax = 100f;

	// What the agent said last: the speech bubble's text
	public string dialogueText = string.Empty;

	private float nextRuckusNoise;

	protected override void Awake()
	{
		base.Awake();
		playfieldObjectType = "Agent";
		slaveOwners = new List<Agent>();

		// The body: a physics body and its collider
		rb = SpawnerMain.Part<Rigidbody2D>(go);
		CircleCollider2D bodyCollider = SpawnerMain.Part<CircleCollider2D>(go);
		bodyCollider.radius = 0.16f;
		myCollider2D = bodyCollider;

		// Child 0: the agent's sprite, hit by melee and explosions (tag "AgentSprite"), with the hands
		GameObject spriteObject = SpawnerMain.Child(go, "AgentSprite");
		spriteObject.transform.localPosition = new Vector3(0f, 0f, -0.000001f);
		spriteObject.tag = "AgentSprite";
		spr = spriteObject.AddComponent<tk2dSprite>();
		BoxCollider2D spriteCollider = spriteObject.AddComponent<BoxCollider2D>();
		spriteCollider.isTrigger = true;
		spriteCollider.size = new Vector2(0.32f, 0.48f);
		agentHitbox = spriteCollider;
		objectSprite = spriteObject.AddComponent<ObjectSprite>();
		objectSprite.agent = this;
		agentSpriteTransform = spriteObject.transform;
		agentHitboxScript = spriteObject.AddComponent<AgentHitbox>();
		agentHitboxScript.arm1 = SpawnerMain.Child(spriteObject, "Arm1");
		agentHitboxScript.arm1.AddComponent<tk2dSprite>();
		agentHitboxScript.arm2 = SpawnerMain.Child(spriteObject, "Arm2");
		agentHitboxScript.arm2.AddComponent<tk2dSprite>();
		agentHitboxScript.heldItem = SpawnerMain.Child(spriteObject, "HeldItem").AddComponent<tk2dSprite>();
		agentHitboxScript.heldItem2 = SpawnerMain.Child(spriteObject, "HeldItem2").AddComponent<tk2dSprite>();
		agentHitboxScript.heldItemWB = SpawnerMain.Child(spriteObject, "HeldItemWB").AddComponent<tk2dSprite>();
		agentHitboxScript.heldItemRenderer = agentHitboxScript.heldItem.GetComponent<Renderer>();
		agentHitboxScript.heldItem2Renderer = agentHitboxScript.heldItem2.GetComponent<Renderer>();
		agentHitboxScript.heldItemWBRenderer = agentHitboxScript.heldItemWB.GetComponent<Renderer>();
		agentHitboxScript.heldItemTR = agentHitboxScript.heldItem.transform;
		agentHitboxScript.heldItem2TR = agentHitboxScript.heldItem2.transform;
		agentHitboxScript.heldItemRenderer.enabled = false;
		agentHitboxScript.heldItem2Renderer.enabled = false;
		agentHitboxScript.heldItemWBRenderer.enabled = false;

		// Helpers: a probe moved around the agent, and the collider that meets items
		agentHelperTr = SpawnerMain.Child(go, "AgentHelper").transform;
		CircleCollider2D itemCollider = SpawnerMain.Child(go, "AgentItemCollider").AddComponent<CircleCollider2D>();
		itemCollider.radius = 0.16f;
		itemCollider.isTrigger = true;
		agentItemCollider = itemCollider;

		// The parts on the agent itself
		inventory = SpawnerMain.Part<InvDatabase>(go);
		agentInvDatabase = inventory;
		movement = SpawnerMain.Part<Movement>(go);
		statusEffects = SpawnerMain.Part<StatusEffects>(go);
		skillPoints = SpawnerMain.Part<SkillPoints>(go);
		relationships = SpawnerMain.Part<Relationships>(go);
		agentInteractions = SpawnerMain.Part<AgentInteractions>(go);
		interactionHelper = SpawnerMain.Part<InteractionHelper>(go);
		combat = SpawnerMain.Part<Combat>(go);
		gun = SpawnerMain.Part<Gun>(go);
		brain = SpawnerMain.Part<Brain>(go);
		brain.active = true;
		defaultShader = Resources.Load<Shader>("DefaultShader");

		BuildMelee();

		// The player's marker and its aim: the target the reticle follows, and the reticles
		GameObject indicatorObject = SpawnerMain.Child(go, "PlayerIndicator");
		indicatorObject.transform.localPosition = new Vector3(0f, 0.64f, 0f);
		indicatorObject.AddComponent<MeshRenderer>().enabled = false;
		playerIndicator = indicatorObject.AddComponent<PlayerIndicator>();

		GameObject targetObject = new GameObject("Target");
		targetObject.transform.position = tr.position;
		targetObject.AddComponent<Movement>();
		target = targetObject.AddComponent<Target>();
		target.agent = this;

		GameObject targetImageObject = new GameObject("TargetImage");
		targetImageObject.transform.position = new Vector3(tr.position.x, tr.position.y, -8f);
		targetImage = targetImageObject.AddComponent<TargetImage>();
		targetImage.spr.SetSprite("Target");

		GameObject targetImageThrowObject = new GameObject("TargetImageThrow");
		targetImageThrowObject.transform.position = new Vector3(tr.position.x, tr.position.y, -8f);
		targetImageThrow = targetImageThrowObject.AddComponent<TargetImage>();
		targetImageThrow.meshRenderer.enabled = false;
	}
//---

	// The melee helper does not turn with the body: the container alone aims the swing.
	private Transform meleeHelperTr;

	protected override void LateUpdate()
	{
		base.LateUpdate();
		meleeHelperTr.rotation = Quaternion.identity;
	}
//---

	// The melee parts, as the melee looks them up: Agent/MeleeHelper/MeleeContainer/MeleeHolder/Melee, with the
	// arms (the first holding the weapon sprite and the hit particles) and the hitbox. They wake together.
	private void BuildMelee()
	{
		GameObject meleeHelper = SpawnerMain.Child(go, "MeleeHelper");
		meleeHelperTr = meleeHelper.transform;
		meleeHelper.SetActive(false);

		GameObject meleeContainerObject = SpawnerMain.Child(meleeHelper, "MeleeContainer");
		meleeContainerObject.AddComponent<Animator>().runtimeAnimatorController = MeleeAnimations();
		meleeContainerObject.AddComponent<Movement>();
		meleeContainerObject.AddComponent<MeleeContainer>();
		GameObject meleeHolder = SpawnerMain.Child(meleeContainerObject, "MeleeHolder");

		GameObject meleeObject = SpawnerMain.Child(meleeHolder, "Melee");
		meleeObject.transform.localPosition = new Vector3(0.16f, 0f, 0f);
		GameObject arm1 = SpawnerMain.Child(meleeObject, "Arm1");
		arm1.AddComponent<tk2dSprite>();
		SpawnerMain.Child(arm1, "MeleeSprite").AddComponent<tk2dSprite>();
		SpawnerMain.Child(arm1, "HitParticles");
		SpawnerMain.Child(meleeObject, "Arm2").AddComponent<tk2dSprite>();

		GameObject hitboxHolder = SpawnerMain.Child(meleeObject, "MeleeHitboxHolder");
		GameObject hitboxObject = SpawnerMain.Child(hitboxHolder, "MeleeHitbox");
		hitboxObject.transform.localPosition = new Vector3(0.24f, 0f, 0f);
		hitboxObject.tag = "MeleeHitbox";
		BoxCollider2D hitboxCollider = hitboxObject.AddComponent<BoxCollider2D>();
		hitboxCollider.isTrigger = true;
		hitboxCollider.size = new Vector2(0.16f, 0.16f);
		hitboxCollider.enabled = false;
		hitboxObject.AddComponent<tk2dSprite>();
		MeleeHitbox meleeHitbox = hitboxObject.AddComponent<MeleeHitbox>();
		// Line of sight: walls (layer 8) and objects (doors, bars) block; a broken wall (layer 1) no longer does
		meleeHitbox.myLayerMask = ~(1 << 1);

		meleeObject.AddComponent<Movement>();
		melee = meleeObject.AddComponent<Melee>();

		meleeHelper.SetActive(true);
	}
//---

	// The swings the melee container plays, each with the events its MeleeContainer hears: the hit window opens and
	// closes (movement back), the next swing may be queued, and the swing ends.
	private static RuntimeAnimatorController MeleeAnimations()
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.animationClips = new AnimationClip[] { MeleeClip("Melee-Punch"), MeleeClip("Melee-SwingShort"), MeleeClip("Melee-Knife") };
		return controller;
	}
//---

	private static AnimationClip MeleeClip(string clipName)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = clipName;
		clip.length = 1f;
		string[] functionNames = { "SetCanDamage", "SetCantDamage", "SetCanMove", "SetCanAttackAgain", "stopMeleeAnim" };
		float[] times = { 0.1f, 0.6f, 0.65f, 0.7f, 1f };
		for (int i = 0; i < functionNames.Length; i++)
		{
			AnimationEvent clipEvent = new AnimationEvent();
			clipEvent.functionName = functionNames[i];
			clipEvent.time = times[i];
			clip.AddEvent(clipEvent);
		}
		return clip;
	}
//---

	void Start()
	{
		agentRealName = gc.nameDB.GetName(agentName, "Agent");
		if (agentName == "Robot" || agentName == "Zombie" || agentName == "Gorilla" || agentName == "Hologram")
			inhuman = true;
		if (agentName == "Cop")
			enforcer = true;

		// The character's special ability, held apart from the inventory as the fist is
		string abilityName = agentName == "Cop" ? "Handcuffs" : agentName == "Doctor" ? "ChloroformHankie" : agentName == "Thief" ? "StealingGlove" : null;
		if (abilityName != null)
		{
			InvItem ability = new InvItem();
			ability.invItemName = abilityName;
			ability.agent = this;
			ability.ItemSetup(false);
			ability.database = inventory;
			ability.invItemCount = 100;
			inventory.equippedSpecialAbility = ability;
		}
		if (agentName == "Hologram")
		{
			ghost = true;
			preventsMindControl = true;
		}

		// One whose goal is to sleep lies in its own bed
		if (defaultGoal == "Sleep")
		{
			foreach (ObjectReal objectReal in gc.objectRealList)
			{
				Bed bed = objectReal as Bed;
				if (bed != null && bed.owner > 0 && bed.owner == ownerID && bed.sleeperAgent == null)
				{
					tr.position = new Vector3(bed.tr.position.x, bed.tr.position.y, tr.position.z);
					bed.sleeperAgent = this;
					sleeping = true;
					break;
				}
			}
		}

		// Everyone knows everyone else
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent otherAgent = gc.agentList[i];
			if (otherAgent != this && otherAgent != null)
			{
				relationships.GetRelationship(otherAgent);
				otherAgent.relationships.GetRelationship(this);
			}
		}
	}
//---

	void Update()
	{
		if (weaponCooldown > 0f)
			weaponCooldown = Mathf.Max(weaponCooldown - Time.deltaTime, 0f);

		// The player's attack press applies the item being aimed to what it can act on at the aim
		if (isPlayer > 0 && !dead && mainGUI.targetItem != null && gc.playerControl.keyCheck("Attack", this))
		{
			PlayfieldObject aimed = target.playfieldObject;
			foreach (PlayfieldObject p in gc.playfieldObjectDic.Values)
			{
				if (aimed == null && Vector2.Distance(target.tr.position, p.tr.position) < 0.64f && mainGUI.targetItem.TargetObject(p, string.Empty))
					aimed = p;
			}
			if (aimed != null)
				mainGUI.targetItem.TargetObject(aimed, "Combine");
		}

		// The player's attack press swings a melee weapon
		if (isPlayer > 0 && !dead && inventory.equippedWeapon != null && inventory.equippedWeapon.itemType == "WeaponMelee" && gc.playerControl.keyCheck("Attack", this))
			melee.CheckAttack(false);

		// The player's attack press throws the item picked with the pad's Throw: it leaves the inventory for the aim
		if (isPlayer > 0 && !dead && mainGUI.invInterface.thrownItem != null && gc.playerControl.keyCheck("Attack", this))
		{
			InvItem thrownItem = mainGUI.invInterface.thrownItem;
			melee.Throw();
			mainGUI.invInterface.HideThrownItem();
			inventory.DestroyItem(thrownItem);
			gc.spawnerMain.SpillItem(target.tr.position, thrownItem);
		}

		// A follower sent to cause a ruckus makes a racket once it is there
		if (job == "Ruckus" && !dead && Vector2.Distance(tr.position, assignedPos) < 0.16f && Time.time >= nextRuckusNoise)
		{
			nextRuckusNoise = Time.time + 1f;
			gc.spawnerMain.SpawnNoise(tr.position, 1f, this, "Attract", this);
		}

		// The facing as one of eight directions
		float angle = tr.eulerAngles.z;
		string[] dirs = { "E", "NE", "N", "NW", "W", "SW", "S", "SE" };
		playerDir = dirs[(int)(((angle % 360f + 360f + 22.5f) % 360f) / 45f) % 8];
	}
//---

	public void SayDialogue(string myMessage)
	{
		dialogueText = gc.nameDB.GetName(myMessage, "Dialogue");
		gc.spawnerMain.SpawnStatusText(this, "Dialogue", dialogueText);
	}
//---

	// Another agent (a player) interacts with this one: they are linked until one of them stops.
	public void Interact(Agent otherAgent)
	{
		if (dead || otherAgent == this || relationships.GetRel(otherAgent) == "Hateful")
		{
			otherAgent.interactionHelper.interactionAgent = null;
			return;
		}
		interactingAgent = otherAgent;
		otherAgent.interactionHelper.interactionAgent = this;
		otherAgent.interactionHelper.interactionObjectReal = null;
		if (otherAgent.interactionHelper.interactionObject == null)
			otherAgent.interactionHelper.interactionObject = objectSprite.gameObject;
		movement.RotateToObject(otherAgent.go);

		// A follower takes its leader's orders: each one is given a place with the target
		if (employer == otherAgent && otherAgent.isPlayer > 0)
			otherAgent.worldSpaceGUI.ShowObjectButtons(this, new List<string> { "GoHere", "AllGoHere", "StandGuard", "CauseRuckus", "Done" }, new List<int>());

		// The one behind a counter it owns keeps shop: its stock opens
		foreach (ObjectReal objectReal in gc.objectRealList)
		{
			if (objectReal is Counter && objectReal.counterAgent == this && objectReal.owner == ownerID && otherAgent.isPlayer > 0)
				otherAgent.worldSpaceGUI.ShowNPCChest(this, inventory);
		}
	}
//---

	public void PressedButton(string buttonText)
	{
		if (buttonText == "Done")
			StopInteraction();
		else
			interactingAgent.mainGUI.invInterface.ShowTarget(this, buttonText);
	}
//---

	// The agents following this one (hired, cloned, summoned).
	public int FollowerCount()
	{
		int count = 0;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent otherAgent = gc.agentList[i];
			if (otherAgent != this && otherAgent.employer == this && !otherAgent.dead)
				count++;
		}
		return count;
	}
//---

	public bool CanHaveMoreFollowers(bool showRefusal)
	{
		int maxFollowers = 3;
		if (statusEffects.hasTrait("MoreFollowers"))
			maxFollowers++;
		if (FollowerCount() < maxFollowers)
			return true;
		if (showRefusal)
			gc.audioHandler.Play(this, "CantDo");
		return false;
	}
//---

	// A player may send someone to stand guard when it leads them: their employer or their commander.
	public bool CanCommandStandGuard(Agent myAgent, Agent commandingAgent)
	{
		if (myAgent == null || commandingAgent == null || myAgent.dead || myAgent.isPlayer > 0)
			return false;
		return myAgent.employer == commandingAgent || myAgent.commander == commandingAgent;
	}
//---

	public int CalculateDebt()
	{
		return debt;
	}
//---

	// The damage this agent's melee attack does: the weapon, the agent's strength, effects and size. A real hit (not
	// testOnly) also wears the weapon down.
	public int FindDamage(Melee myMelee, bool testOnly)
	{
		InvItem weapon = myMelee.invItem;
		if (weapon == null)
			weapon = inventory.equippedWeapon;
		float dam = weapon != null ? weapon.meleeDamage : myMelee.defaultDamage;
		dam += strengthStatMod;
		if (statusEffects.hasStatusEffect("Strength"))
			dam *= 1.5f;
		if (statusEffects.hasStatusEffect("Enraged"))
			dam *= 1.5f;
		if (statusEffects.hasStatusEffect("AlwaysCrit"))
			dam *= 2f;
		if (agentSpriteTransform.localScale.x > 1f)
			dam *= 1.5f;
		else if (agentSpriteTransform.localScale.x <= 0.34f)
			dam *= 0.5f;
		int damage = Mathf.Max((int)dam, 1);

		// A real hit wears the weapon
		if (!testOnly && weapon != null && weapon.itemType == "WeaponMelee" && weapon.invItemName != "Fist")
			inventory.DepleteMelee(Mathf.Max(damage / 2, 1));
		return damage;
	}
//---

	// What an attack from that melee would do to this agent, nothing applied.
	public int FindDamageTestOnly(Melee myMelee)
	{
		return DamageTaken(myMelee.agent.FindDamage(myMelee, true));
	}
//---

	// This agent's resistances applied to an amount of damage.
	private int DamageTaken(int dam)
	{
		float taken = dam;
		if (statusEffects.hasStatusEffect("ResistDamageSmall"))
			taken *= 0.8f;
		if (agentSpriteTransform.localScale.x > 1f)
			taken *= 0.5f;
		return Mathf.Max((int)taken, 1);
	}
//---

	public void Damage(Melee myMelee)
	{
		Agent damagerAgent = myMelee.agent;
		justDied = false;
		myMelee.successfullyBackstabbed = false;
		int dam = DamageTaken(damagerAgent.FindDamage(myMelee, false));

		// Hit from behind by an agent it didn't see: a backstab does double
		if (!dead && !movement.HasLOSObjectBehind(damagerAgent) && damagerAgent.invisible)
		{
			dam *= 2;
			myMelee.successfullyBackstabbed = true;
		}

		string weaponName = myMelee.invItem != null ? myMelee.invItem.invItemName : "Fist";
		if (!dead)
		{
			lastHitByAgent = damagerAgent;
			justHitByAgent2 = damagerAgent;
			deathMethod = weaponName;
			deathMethodItem = weaponName;
			deathMethodObject = weaponName;
			deathKiller = damagerAgent.agentName;
		}
		damagedAmount = dam;

		if (!dead)
			TurnOn(damagerAgent);

		TakeDamage(dam, myMelee.nonLethal);
	}
//---

	public void Damage(Explosion myExplosion)
	{
		justDied = false;
		int dam = DamageTaken(myExplosion.damage);
		if (!dead)
		{
			lastHitByAgent = myExplosion.agent;
			justHitByAgent2 = myExplosion.agent;
			deathMethod = "Explosion";
			deathMethodItem = string.Empty;
			deathMethodObject = "Explosion";
			deathKiller = myExplosion.agent != null ? myExplosion.agent.agentName : "Nature";
			TurnOn(myExplosion.agent);
		}
		damagedAmount = dam;
		TakeDamage(dam, false);
	}
//---

	// Attacked, the agent turns on its attacker (friends let it pass); provoked, it stays innocent of the fight.
	private void TurnOn(Agent attacker)
	{
		if (attacker == null || attacker == this)
			return;
		Relationship rel = relationships.GetRelationship(attacker);
		if (rel.relType == "Aligned" || rel.relType == "Submissive")
			return;
		if (rel.relType != "Hateful")
			rel.provoked = true;
		relationships.SetRel(attacker, "Hateful");
		relationships.SetRelHate(attacker, 5);
	}
//---

	// Health lost to an attack; a non-lethal one knocks out instead of killing.
	private void TakeDamage(int dam, bool nonLethalHit)
	{
		if (dead)
			return;
		sleeping = false;
		if (nonLethalHit && health - dam <= 0f)
		{
			knockedOut = true;
			healthBeforeKnockout = health;
		}
		statusEffects.ChangeHealth(-dam);
	}
//---

	// Health is gone: the agent dies (or is knocked out), its killer is credited, a player's death sequence begins.
	public void Die()
	{
		if (dead)
			return;
		if (!knockedOut && statusEffects.hasStatusEffect("Resurrection"))
		{
			statusEffects.RemoveStatusEffect("Resurrection", false);
			health = healthMax;
			gc.spawnerMain.SpawnParticleEffect("Spawn", tr.position, 0f);
			return;
		}

		dead = true;
		justDied = true;
		brain.active = false;
		opponent = null;
		isOperating = false;
		if (interactingAgent != null)
			StopInteraction();
		if (underBox)
			statusEffects.ExitBox(false);
		gc.audioHandler.StopSoundsOnDeath(this);

		Agent killer = lastHitByAgent;
		if (killer != null && killer != this && gc.stats != null && gc.stats.killed != null)
		{
			int playerNum = killer.isPlayer;
			if (playerNum == 0 && killer.employer != null && killer.employer.isPlayer > 0)
			{
				if (!knockedOut)
					gc.stats.indirectlyKilled[killer.employer.isPlayer]++;
			}
			else if (playerNum > 0)
			{
				if (knockedOut)
					gc.stats.knockedOut[playerNum]++;
				else
				{
					gc.stats.killed[playerNum]++;
					if (statusEffects.IsInnocent(killer))
						gc.stats.innocentsKilled[playerNum]++;
				}
				killer.skillPoints.AddPoints(knockedOut ? "KnockOutPoints" : "KillPoints");
			}
		}

		if (isPlayer > 0 && !fakeDead)
			StartCoroutine(DeathSequence());
	}
//---

	// A player's death: after the fall, the death notice and the death stats; then it waits for continue.
	private IEnumerator DeathSequence()
	{
		yield return new WaitForSecondsRealtime(1f);
		if (mainGUI != null && mainGUI.questNotification != null)
		{
			if (!mainGUI.questNotification.deathSequenceBegan)
				gc.sessionDataBig.totalDeaths++;
			mainGUI.questNotification.deathSequenceBegan = true;
			mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1f;
		}
		yield return new WaitForSecondsRealtime(2f);
		if (mainGUI != null && mainGUI.questNotification != null)
			mainGUI.questNotification.deathAnimationComplete = true;
	}
//---

	public void Suicide()
	{
		if (dead)
			return;
		lastHitByAgent = this;
		deathKiller = "Self";
		deathMethod = "Suicide";
		statusEffects.ChangeHealth(-(health + 1f));
	}
//---

	// The remote tied to a slave helmet goes, wherever it is.
	public void DestroySlaveHelmetRemote(InvItem helmet)
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			InvDatabase database = gc.agentList[i].inventory;
			for (int j = 0; j < database.InvItemList.Count; j++)
			{
				InvItem item = database.InvItemList[j];
				if (item != null && item.invItemName == "SlaveHelmetRemote" && item.tiedToItemCode == helmet.tiedToItemCode)
				{
					database.DestroyItem(item);
					return;
				}
			}
		}
		foreach (Item worldItem in new List<Item>(gc.itemDic.Values))
		{
			if (worldItem.invItem != null && worldItem.invItem.invItemName == "SlaveHelmetRemote" && worldItem.invItem.tiedToItemCode == helmet.tiedToItemCode)
			{
				worldItem.DestroyMe();
				return;
			}
		}
	}
//---

	// The marker over a player, shown for a while.
	public IEnumerator DisplayPlayerIndicator(float myTime)
	{
		MeshRenderer indicatorRenderer = playerIndicator.GetComponent<MeshRenderer>();
		playerIndicator.tr.position = new Vector3(tr.position.x, tr.position.y + 0.64f, playerIndicator.tr.position.z);
		indicatorRenderer.enabled = true;
		yield return new WaitForSecondsRealtime(myTime);
		indicatorRenderer.enabled = false;
	}
//---

	public void SetSpeed(int amount)
	{
		speedStatMod = amount;
	}
//---

	public void SetEndurance(int amount)
	{
		enduranceStatMod = amount;
		float oldHealthMax = healthMax;
		healthMax = Mathf.Max(baseHealthMax + enduranceStatMod * 20f, 1f);
		if (healthMax > oldHealthMax && !dead)
			health += healthMax - oldHealthMax;
		health = Mathf.Min(health, healthMax);
	}
//---

	public void SetAccuracy(int amount)
	{
		accuracyStatMod = amount;
	}
//---

	public void SetStrength(int amount)
	{
		strengthStatMod = amount;
	}
//---

	public void Teleport(Vector3 newPos)
	{
		Teleport(newPos, false, false);
	}
//---

	// The agent is put there at once (not into a wall when checkWalls).
	public void Teleport(Vector3 newPos, bool showEffect, bool checkWalls)
	{
		if (checkWalls && gc.tileInfo.IsOverlapping(newPos, "Wall"))
			return;
		tr.position = new Vector3(newPos.x, newPos.y, tr.position.z);
		rb.velocity = Vector2.zero;
		if (target != null)
			target.tr.position = new Vector3(newPos.x, newPos.y, target.tr.position.z);
		if (showEffect)
			gc.spawnerMain.SpawnParticleEffect("Spawn", tr.position, 0f);
		if (isPlayer > 0)
			gc.tileInfo.DirtyWalls();
	}
//---

	// The objective is the one the quest sheet shows: its quest giver.
	public void TeleportToObjective()
	{
		if (teleporting || dead || mainGUI == null || mainGUI.questSheetScript == null)
			return;
		Agent questAgent = mainGUI.questSheetScript.otherAgent;
		if (questAgent == null || questAgent == this)
			return;
		StartCoroutine(TeleportingTo(questAgent.tr.position));
	}
//---

	private IEnumerator TeleportingTo(Vector3 newPos)
	{
		teleporting = true;
		gc.spawnerMain.SpawnParticleEffect("Spawn", tr.position, 0f);
		gc.audioHandler.Play(this, "Spawn");
		yield return new WaitForSeconds(0.2f);
		Vector3 landingPos = gc.tileInfo.FindLocationNearLocation(newPos, this, 0.32f, 0.96f, true, false);
		Teleport(landingPos, true, false);
		if (agentCamera != null)
			agentCamera.fastLerpTime = 1f;
		teleporting = false;
	}
//---

	// Co-op in "Full" screen mode: player 2 is brought back beside player 1.
	public void TeleportToOtherPlayer()
	{
		Agent otherPlayer = isPlayer == 2 ? gc.playerAgent : gc.playerAgent2;
		if (otherPlayer == null || otherPlayer == this)
			return;
		teleporting = true;
		Vector3 newPos = gc.tileInfo.FindLocationNearLocation(otherPlayer.tr.position, this, 0.32f, 0.96f, true, false);
		Teleport(newPos, true, false);
		if (agentCamera != null)
			agentCamera.fastLerpTime = 1f;
		teleporting = false;
	}
//---

	// What a seller is paid for an item: its value, times the count, less the trader's cut (GoodTrader keeps more).
	public int determineMoneyCostSelling(InvItem item, int itemValue, string sellingType)
	{
		float value = itemValue;
		if (item.stackable && item.itemType != "WeaponMelee" && item.itemType != "WeaponProjectile")
			value *= item.invItemCount;
		float cut = 0.5f;
		if (sellingType == "PortableSellOMatic")
			cut = 0.4f;
		if (statusEffects.hasTrait("GoodTrader"))
			cut *= 1.5f;
		return Mathf.Max((int)(value * cut), 1);
	}
}
