/*
 * Keeps an agent's status effects and traits and applies what they do. Each frame Update gathers
 * game time and, once per whole second, TickEffects runs down every timed effect's clock, deals
 * poison damage and removes effects whose clock has passed zero. AddStatusEffect and
 * RemoveStatusEffect pair StartEffect with EndEffect, so speed, scale and invisibility return when
 * an effect goes. Health changes pass through ChangeHealth, which calls Die at zero, and list
 * changes are mirrored in the HUD displays under the agent's MainGUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// An agent's status effects (timed, or lasting while worn) and traits, its health changes and its special ability.
public class StatusEffects : MonoBehaviour
{
	private GameController gc;
	public Agent agent;
	/// <summary>
	/// At most one entry per effect name: adding a name already here restarts its clock instead of
	/// adding a second entry.
	/// </summary>
	public List<StatusEffect> StatusEffectList = new List<StatusEffect>();
	public List<Trait> TraitList = new List<Trait>();
	/// <summary>
	/// Starts as the agent itself and goes back to it whenever the special ability is released.
	/// </summary>
	public PlayfieldObject specialAttackAimObject;

	public bool chargingSpecialAbility;
	/// <summary>
	/// Seconds the special ability button has been held; set to zero on each press and on release.
	/// </summary>
	public float specialAbilityCharge;
	public string buffText = string.Empty;

	/// <summary>
	/// Game time gathered toward the next whole-second tick; the remainder carries over, so ticks
	/// keep a one-second pace whatever the frame rate.
	/// </summary>
	private float tickTime;
	/// <summary>
	/// The state last shown on the HUD slot; starting at true means the slot is first touched when
	/// the ability becomes unusable.
	/// </summary>
	private bool abilityUsable = true;
	private SpecialAbilityIndicator abilityIndicator;

	void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponent<Agent>();
		specialAttackAimObject = agent;
		StatusEffectList = new List<StatusEffect>();
		TraitList = new List<Trait>();
	}
//---

	// Effects run on game time: each second their clocks tick down and per-second effects act.
	void Update()
	{
		if (agent.dead)
			return;
		// Holds a paralyzed agent in place every frame, not only once per tick.
		if (hasStatusEffect("Paralyzed"))
			agent.rb.velocity = Vector2.zero;
		tickTime += Time.deltaTime;
		// A long frame can hold several seconds, so this catches up one tick per second, and stops
		// as soon as a tick kills the agent.
		while (tickTime >= 1f && !agent.dead)
		{
			tickTime -= 1f;
			TickEffects();
		}
		UpdateSpecialAbility();
	}
//---

	// A player's special ability: its HUD slot shows whether it can be used again, and its indicator stands over the
	// nearest agent in reach that it would act on, one that doesn't see the player coming (as the melee hitbox asks).
	private void UpdateSpecialAbility()
	{
		InvItem ability = agent.inventory.equippedSpecialAbility;
		// Non-players, agents without an ability and agents without both GUIs get no slot or
		// indicator updates.
		if (agent.isPlayer == 0 || ability == null || ability.invItemName == null || agent.mainGUI == null || agent.worldSpaceGUI == null)
			return;
		bool usable = agent.melee.canAttackAgain && agent.weaponCooldown <= 0f;
		// The HUD slot is looked up and changed only when usability flips, not on every frame.
		if (usable != abilityUsable)
		{
			abilityUsable = usable;
			EquippedItemSlot slot = agent.mainGUI.nonClickableGUI.transform.Find("EquippedItems/SpecialAbilitySlot").GetComponent<EquippedItemSlot>();
			if (usable)
				slot.MakeUsable();
			else
				slot.MakeNotUsable();
		}

		Agent target = null;
		// Reach shrinks to each closer candidate's distance, so the nearest qualifying agent wins
		// whatever the list order: with agents at 0.8 and 0.5 the one at 0.5 is chosen, and no one
		// at 0.96 or farther is.
		float reach = 0.96f;
		foreach (Agent other in gc.agentList)
		{
			float dist = Vector2.Distance(other.tr.position, agent.tr.position);
			// A candidate must be another agent, alive and not knocked out, and either
			// HasLOSObjectBehind must be false for the player or the candidate must be asleep.
			if (other != agent && !other.dead && !other.knockedOut && dist < reach && (!other.movement.HasLOSObjectBehind(agent) || other.sleeping))
			{
				target = other;
				reach = dist;
			}
		}
		// Found once among the world-space GUI's children and then kept.
		if (abilityIndicator == null)
			abilityIndicator = agent.worldSpaceGUI.GetComponentInChildren<SpecialAbilityIndicator>();
		// With a target, handcuffs show Innocent or Guilty by the target's IsInnocent toward this
		// player, a StealingGlove shows Steal, and any other ability shows Chloroform.
		if (target == null)
		{
			// Reverts only while the indicator still points at something, so it is not reset on
			// every frame.
			if (abilityIndicator.playfieldObject != null)
				abilityIndicator.Revert();
		}
		else if (ability.invItemName == "Handcuffs")
			abilityIndicator.ShowIndicator(target, "Handcuffs", target.statusEffects.IsInnocent(agent) ? "Innocent" : "Guilty");
		else
			abilityIndicator.ShowIndicator(target, ability.invItemName == "StealingGlove" ? "Steal" : "Chloroform");
	}
//---

	private void TickEffects()
	{
		bool changed = false;
		// Walks a copy because RemoveStatusEffect changes the list during the loop.
		foreach (StatusEffect effect in StatusEffectList.ToArray())
		{
			// Effects that last while worn have no clock and do not count as a change.
			if (effect.infiniteTime)
				continue;
			effect.prevTime = effect.curTime;
			// An effect added with 5 seconds starts at 4 and ticks to 3, 2, 1, 0 and -1, so it is
			// removed on the fifth tick after it began.
			effect.curTime--;
			changed = true;
			if (effect.statusEffectName == "Poisoned")
			{
				SetDeathCause(effect, "Poisoned");
				// Poison hurts on every tick including the one it expires on: 15 seconds give 15
				// ticks of 2, 30 health in all.
				ChangeHealth(-2f);
				// Once the agent dies the remaining effects are left as they are and the displays
				// are not refreshed.
				if (agent.dead)
					return;
			}
			if (effect.curTime < 0)
			{
				if (effect.statusEffectName == "Cyanide")
				{
					SetDeathCause(effect, "Cyanide");
					// Set after SetDeathCause, which clears the item.
					agent.deathMethodItem = "CyanidePill";
					RemoveStatusEffect(effect.statusEffectName, false);
					// Health plus one always takes the total below zero before ChangeHealth clamps
					// it, so the agent dies whatever its health.
					ChangeHealth(-(agent.health + 1f));
					return;
				}
				RemoveStatusEffect(effect.statusEffectName, false);
			}
		}
		if (changed)
			RefreshDisplays();
	}
//---

	private void SetDeathCause(StatusEffect effect, string cause)
	{
		agent.deathMethod = cause;
		agent.deathMethodItem = string.Empty;
		agent.deathMethodObject = cause;
		// Only another agent is credited as killer and last hitter; an effect the agent gave
		// itself, or one with no known source, records Self.
		if (effect.causingAgent != null && effect.causingAgent != agent)
		{
			agent.lastHitByAgent = effect.causingAgent;
			agent.deathKiller = effect.causingAgent.agentName;
		}
		else
		{
			agent.deathKiller = "Self";
		}
	}
//---

	// How long an effect lasts, in seconds; 9999 is for as long as it is worn or until used up.
	public int GetStatusEffectTime(string statusEffectName)
	{
		// Any name not listed, including a misspelled one, lasts 30 seconds.
		switch (statusEffectName)
		{
			case "Cyanide":
				return 10;
			case "Dizzy":
			case "Paralyzed":
				return 5;
			case "Poisoned":
				return 15;
			case "Enraged":
			case "Slow":
				return 20;
			case "NiceSmelling":
			case "Nicotine":
				return 60;
			case "Resurrection":
			case "InDebt":
			case "IgnoreLasers":
			case "ResistBullets":
			case "ResistDamageSmall":
			case "ResistFire":
			case "ResistGas":
			case "SpeedPlus1":
			case "StrengthPlus1":
				return 9999;
			default:
				return 30;
		}
	}
//---

	public bool hasStatusEffect(string statusEffectName)
	{
		return FindStatusEffect(statusEffectName) != null;
	}
//---

	public StatusEffect FindStatusEffect(string statusEffectName)
	{
		for (int i = 0; i < StatusEffectList.Count; i++)
		{
			if (StatusEffectList[i].statusEffectName == statusEffectName)
				return StatusEffectList[i];
		}
		return null;
	}
//---

	public void AddStatusEffect(string statusEffectName)
	{
		AddStatusEffect(statusEffectName, true, null);
	}
//---

	public void AddStatusEffect(string statusEffectName, bool showText)
	{
		AddStatusEffect(statusEffectName, showText, null);
	}
//---

	public void AddStatusEffect(string statusEffectName, Agent causingAgent)
	{
		AddStatusEffect(statusEffectName, true, causingAgent);
	}
//---

	public void AddStatusEffect(string statusEffectName, Agent causingAgent, Agent causingAgent2)
	{
		// The second agent is credited only when the first is null.
		AddStatusEffect(statusEffectName, true, causingAgent != null ? causingAgent : causingAgent2);
	}
//---

	// An effect from a syringe, a drink or a cigarette: its source and cause are credited for what it does.
	public void AddStatusEffectSpecial(string statusEffectName, Agent causingAgent, Agent causingAgent2)
	{
		AddStatusEffect(statusEffectName, true, causingAgent != null ? causingAgent : causingAgent2);
	}
//---

	// A drink takes a moment to work.
	public IEnumerator AddStatusEffectDelayed(string statusEffectName, Agent causingAgent)
	{
		// Runs as a coroutine; if the agent died during the second, AddStatusEffect then does
		// nothing.
		yield return new WaitForSeconds(1f);
		AddStatusEffectSpecial(statusEffectName, causingAgent, causingAgent);
	}
//---

	public void AddStatusEffect(string statusEffectName, bool showText, Agent causingAgent)
	{
		// Empty names and dead agents are ignored.
		if (string.IsNullOrEmpty(statusEffectName) || agent.dead)
			return;

		int time = GetStatusEffectTime(statusEffectName);
		StatusEffect effect = FindStatusEffect(statusEffectName);
		if (effect != null)
		{
			// Taken again: the clock starts over
			if (!effect.infiniteTime)
			{
				effect.prevTime = effect.curTime;
				// A repeat dose restarts at full time without calling StartEffect again, so Fast
				// taken twice raises speed only once; effects that last while worn keep their
				// clock.
				effect.curTime = time - 1;
			}
			// The cause is replaced by the new one, even when that is null.
			effect.causingAgent = causingAgent;
			RefreshDisplays();
			return;
		}

		// Opposites cancel
		if (statusEffectName == "Fast")
			RemoveStatusEffect("Slow", false);
		else if (statusEffectName == "Slow")
			RemoveStatusEffect("Fast", false);
		else if (statusEffectName == "Giant")
			RemoveStatusEffect("Shrunk", false);
		else if (statusEffectName == "Shrunk")
			RemoveStatusEffect("Giant", false);

		// Removing the opposite first runs its EndEffect: with speedStatMod 4, Slow makes it 2,
		// and Fast then puts it back to 4 before adding its own 2 for 6.
		effect = new StatusEffect();
		effect.statusEffectName = statusEffectName;
		// Exactly 9999 marks an effect without a clock; it never ticks and leaves only through
		// RemoveStatusEffect.
		effect.infiniteTime = time == 9999;
		effect.curTime = effect.infiniteTime ? 9999 : time - 1;
		effect.prevTime = effect.curTime;
		effect.causingAgent = causingAgent;
		StatusEffectList.Add(effect);
		// Applied only for a new entry, which keeps each StartEffect matched by one EndEffect.
		StartEffect(statusEffectName);

		if (showText)
			gc.spawnerMain.SpawnStatusText(agent, "StatusEffect", gc.nameDB.GetName(statusEffectName, "StatusEffect"));
		// Effects get a HUD piece only when the effect display is found; without a MainGUI there
		// is none.
		StatusEffectDisplay display = FindDisplay("StatusEffectDisplay");
		if (display != null)
			display.AddDisplayPiece(effect, null);
		RefreshDisplays();
	}
//---

	public void RemoveStatusEffect(string statusEffectName, bool showText)
	{
		StatusEffect effect = FindStatusEffect(statusEffectName);
		if (effect == null)
			return;
		// Taken out before EndEffect so the invisibility check there sees only the effects that
		// remain.
		StatusEffectList.Remove(effect);
		EndEffect(statusEffectName);
		StatusEffectDisplay display = FindDisplay("StatusEffectDisplay");
		if (display != null)
			display.RemoveDisplayPiece(effect, null);
		RefreshDisplays();
	}
//---

	// What an effect does to the agent while it lasts.
	private void StartEffect(string statusEffectName)
	{
		// Only the listed names change anything here; other names do nothing in this switch.
		switch (statusEffectName)
		{
			case "Fast":
				// Speed moves by 2 through SetSpeed, undone by the matching case in EndEffect.
				agent.SetSpeed(agent.speedStatMod + 2);
				break;
			case "Slow":
				agent.SetSpeed(agent.speedStatMod - 2);
				break;
			case "Giant":
				// Scales the sprite only; EndEffect sets it back to one for both sizes.
				agent.agentSpriteTransform.localScale = new Vector3(3f, 3f, 1f);
				break;
			case "Shrunk":
				agent.agentSpriteTransform.localScale = new Vector3(0.34f, 0.34f, 1f);
				break;
			case "Invisible":
			case "InvisibleLimited":
				agent.invisible = true;
				break;
		}
	}
//---

	private void EndEffect(string statusEffectName)
	{
		switch (statusEffectName)
		{
			case "Fast":
				agent.SetSpeed(agent.speedStatMod - 2);
				break;
			case "Slow":
				agent.SetSpeed(agent.speedStatMod + 2);
				break;
			case "Giant":
			case "Shrunk":
				agent.agentSpriteTransform.localScale = Vector3.one;
				break;
			case "Invisible":
			case "InvisibleLimited":
				// The agent stays invisible while the other kind of invisibility is still on.
				agent.invisible = hasStatusEffect("Invisible") || hasStatusEffect("InvisibleLimited");
				break;
		}
	}
//---

	public bool hasTrait(string traitName)
	{
		for (int i = 0; i < TraitList.Count; i++)
		{
			if (TraitList[i].traitName == traitName)
				return true;
		}
		return false;
	}
//---

	public void AddTrait(string traitName)
	{
		// Empty names and traits already held are ignored.
		if (string.IsNullOrEmpty(traitName) || hasTrait(traitName))
			return;
		Trait trait = new Trait();
		trait.traitName = traitName;
		trait.addedInGame = true;
		TraitList.Add(trait);
		// Traits go through the same StartEffect, so a trait named like one of its cases takes
		// that effect; other trait names change nothing here.
		StartEffect(traitName);

		StatusEffectDisplay display = FindDisplay("TraitDisplay");
		if (display != null)
			display.AddDisplayPiece(null, trait);
		RefreshDisplays();
	}
//---

	// Whether the agent has done nothing that would make the viewer count it guilty: criminals and those out to get
	// the viewer are not innocent.
	public bool IsInnocent(Agent viewer)
	{
		// These agent kinds are never innocent, whoever views them.
		switch (agent.agentName)
		{
			case "Thief":
			case "Gangbanger":
			case "GangbangerB":
			case "DrugDealer":
			case "Slavemaster":
			case "Assassin":
			case "Vampire":
			case "Zombie":
			case "WerewolfB":
				return false;
		}
		// With no viewer, or the agent viewing itself, only the name check applies.
		if (viewer != null && viewer != agent)
		{
			// Unprovoked hate toward the viewer makes the agent guilty, provoked hate does not;
			// GetRelationship creates a Neutral or Aligned entry when none exists.
			Relationship rel = agent.relationships.GetRelationship(viewer);
			if (rel.relType == "Hateful" && !rel.provoked)
				return false;
		}
		return true;
	}
//---

	// Health goes up or down within its bounds; at nothing the agent dies.
	public void ChangeHealth(float healthNum)
	{
		// A dead agent is ignored, so Die is not reached a second time.
		if (agent.dead)
			return;
		float oldHealth = agent.health;
		// Kept between 0 and healthMax: healing past the maximum stops at it.
		agent.health = Mathf.Clamp(agent.health + healthNum, 0f, agent.healthMax);
		if (healthNum < 0f && agent.isPlayer > 0 && gc.stats != null && gc.stats.damageTaken != null)
			gc.stats.damageTaken[agent.isPlayer] += (int)(oldHealth - agent.health);
		if (agent.health <= 0f)
			agent.Die();
	}
//---

	public void CreateBuffText(string buffType)
	{
		buffText = gc.nameDB.GetName(buffType, "Interface");
		gc.spawnerMain.SpawnStatusText(agent, "Buff", buffText);
	}
//---

	// The agent (or its body) is gone from view and from the physics.
	public void Disappear()
	{
		agent.disappeared = true;
		// Velocity is zeroed and every child renderer and the three colliders are turned off, so
		// the agent is neither seen nor hit.
		agent.rb.velocity = Vector2.zero;
		foreach (Renderer myRenderer in agent.GetComponentsInChildren<Renderer>())
			myRenderer.enabled = false;
		agent.agentHitbox.enabled = false;
		agent.myCollider2D.enabled = false;
		agent.agentItemCollider.enabled = false;
		if (agent.interactingAgent != null)
			agent.StopInteraction();
	}
//---

	// Under a cardboard box the agent hides.
	public void EnterBox()
	{
		agent.underBox = true;
		// Only the main sprite's renderer is hidden.
		agent.spr.GetComponent<Renderer>().enabled = false;
	}
//---

	public void ExitBox(bool dropBox = true)
	{
		// Does nothing unless the agent is under a box.
		if (!agent.underBox)
			return;
		agent.underBox = false;
		// A disappeared agent stays hidden after leaving the box.
		if (!agent.disappeared)
			agent.spr.GetComponent<Renderer>().enabled = true;
	}
//---

	public void RemoveInvisibleLimited()
	{
		RemoveStatusEffect("InvisibleLimited", false);
	}
//---

	// The special ability: pressing starts it (a melee-type ability attacks at once), holding charges it, releasing ends it.
	public void PressedSpecialAbility()
	{
		InvItem ability = agent.inventory.equippedSpecialAbility;
		if (ability == null || ability.invItemName == null || agent.dead)
			return;
		// Each press restarts the charge from zero.
		chargingSpecialAbility = true;
		specialAbilityCharge = 0f;
		if (ability.itemType == "WeaponMelee")
			agent.melee.CheckAttack(true);
	}
//---

	public void HeldSpecialAbility()
	{
		// Adds only while charging, so the charge equals the seconds held since the press.
		if (chargingSpecialAbility)
			specialAbilityCharge += Time.deltaTime;
	}
//---

	public void ReleasedSpecialAbility()
	{
		chargingSpecialAbility = false;
		specialAbilityCharge = 0f;
		// The aim returns to the agent itself, ready for the next use.
		specialAttackAimObject = agent;
	}
//---

	// Leaving the body the agent possesses; the depossessor is used up.
	public void Depossess(InvItem item, bool fromAbility)
	{
		// Does nothing unless the agent is possessing a body.
		if (!agent.possessing)
			return;
		agent.possessing = false;
		agent.wasPossessing = true;
		// An item is spent only when used directly and it has a database; the ability form costs
		// nothing.
		if (item != null && !fromAbility && item.database != null)
			item.database.SubtractFromItemCount(item, 1);
		gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0f);
	}
//---

	// The player's HUD lists of effects and traits (under its GUI), once they have started.
	private StatusEffectDisplay FindDisplay(string displayName)
	{
		if (agent.mainGUI == null)
			return null;
		// Searches inactive children too, so a hidden display is still found; a display whose
		// statusEffects is unset is skipped.
		foreach (StatusEffectDisplay display in agent.mainGUI.GetComponentsInChildren<StatusEffectDisplay>(true))
		{
			if (display.gameObject.name == displayName && display.statusEffects != null)
				return display;
		}
		return null;
	}
//---

	private void RefreshDisplays()
	{
		if (agent.mainGUI == null)
			return;
		// Every linked display is refreshed, effects and traits alike, whichever list changed.
		foreach (StatusEffectDisplay display in agent.mainGUI.GetComponentsInChildren<StatusEffectDisplay>(true))
		{
			if (display.statusEffects != null)
				display.RefreshStatusEffectText();
		}
	}
}
