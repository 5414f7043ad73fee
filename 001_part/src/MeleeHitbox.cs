/*
 * Resolves its Melee two parents up, then handles every collider that overlaps its trigger while
 * the Melee can deal damage. Each collider is handled at most once per swing, tracked in
 * objectList. Objects, agents, loose items, other melee hitboxes, bullets and walls each get their
 * own damage, feedback and side effects. SetDisabled ends a swing: it resets the per-swing state
 * on the Melee and on this hitbox, then either starts a queued follow-up attack or turns a player
 * to the swing's rotation. HasLOSMelee gives the blocking test used before hits, and Update keeps
 * the collider scaled with the Melee.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;

public class MeleeHitbox : MonoBehaviour 
{
	/// <summary>
	/// Copied from the owning Melee in Start, not Awake, so it stays null until Start has run.
	/// </summary>
	public GameController gc;

	public Transform tr;

	public Melee myMelee;

	public TileInfo tileInfo;

	public tk2dSprite meleeSprite;

	public BoxCollider2D boxCollider2D;

    /// <summary>
    /// Base collider size and offset at scale 1, set in Start to 0.16 by 0.16 with zero offset.
    /// Update multiplies them by the Melee transform's local scale every frame.
    /// </summary>
    public float boxColliderDefaultSizeX;
    public float boxColliderDefaultSizeY;
    public float boxColliderDefaultOffsetX;
    public float boxColliderDefaultOffsetY;

    /// <summary>
    /// Set by the first wall hit so later walls in the same swing are skipped. It is cleared again
    /// when the agent sprite's x scale is above 1. SetDisabled resets it.
    /// </summary>
    public bool hitWall;
    /// <summary>
    /// Has three states for the scaled-up wall case: 0 before any such hit, 1 after the first, and
    /// 2 once a wall has broken and the three-frame freeze has played. This keeps that freeze to
    /// once per swing.
    /// </summary>
    public int hitWall2;

    /// <summary>
    /// Cleared by a successful no-hit item use on an agent, which stops the rest of the swing from
    /// touching anything. Start and SetDisabled set it back to true.
    /// </summary>
    public bool canHitMore;

    /// <summary>
    /// Objects already handled during the current swing. OnTriggerStay2D fires every physics step
    /// while colliders overlap, so without this list one swing would hit the same target again and
    /// again. Other hitboxes also add entries here to block a counter-hit. SetDisabled clears it.
    /// </summary>
    public List<GameObject> objectList = new List<GameObject>();

    /// <summary>
    /// Buffer for RaycastNonAlloc in HasLOSMelee, sized 20 in Awake. Hits beyond the twentieth are
    /// not reported.
    /// </summary>
    private RaycastHit2D [] hitsAlloc;
    public LayerMask myLayerMask;

	/// <summary>
	/// References are resolved in Awake so they exist before any Start runs. The Melee is expected
	/// on this object's grandparent.
	/// </summary>
	void Awake(){
		myMelee = transform.parent.transform.parent.GetComponent<Melee>();
		meleeSprite = gameObject.GetComponent<tk2dSprite>();
		boxCollider2D = gameObject.GetComponent<BoxCollider2D>();
		hitsAlloc = new RaycastHit2D[20];
	}	
	
	// Use this for initialization
	void Start () 
	{
		gc = myMelee.gc;

		tr = transform;

        boxColliderDefaultSizeX = 0.16f;
        boxColliderDefaultSizeY = 0.16f;

        boxColliderDefaultOffsetX = 0f;
        boxColliderDefaultOffsetY = 0f;

        canHitMore = true;
	}

	/// <summary>
	/// Ends the current swing. It hides the weapon, disables the Melee's collider and clears the
	/// per-swing flags on the Melee and on this hitbox. It also zeroes the agent's weapon cooldown
	/// and allows another attack, so a queued follow-up can start at the end of this method.
	/// </summary>
	public void SetDisabled(){

		myMelee.attackAnimPlaying = false;

		myMelee.canMove = true;

		myMelee.specialLunge = false;

		myMelee.meshRendererMelee.enabled = false;
        myMelee.boxCollider2D.enabled = false;
        myMelee.depletedDuringThisAttack = false;
        myMelee.HideMelee();

		// Clearing the list lets the next swing hit the same targets again.
		objectList.Clear();

		canHitMore = true;

        myMelee.agent.weaponCooldown = 0;
		myMelee.canAttackAgain = true;
		myMelee.canDamage = false;
        hitWall = false;
        hitWall2 = 0;
        myMelee.successfullyBackstabbed = false;

        // Arms are shown again only when a weapon is equipped and it is not a projectile weapon.
        if(myMelee.agent.inventory.equippedWeapon != null && myMelee.agent.inventory.equippedWeapon.itemType != "WeaponProjectile"){
			myMelee.agent.agentHitboxScript.arm1.GetComponent<Renderer>().enabled = true;
			myMelee.agent.agentHitboxScript.arm2.GetComponent<Renderer>().enabled = true;
		}

		// Stops and recycles any particle object attached to the swing, then nulls the reference
		// so a second call skips this block.
		if(myMelee.particles != null){
			myMelee.particles.GetComponent<ParticleSystem>().Stop();
			myMelee.particles.gameObject.Recycle();
			myMelee.particles = null;
		}

		// A follow-up requested during this swing starts at once, in its special or normal form.
		// The flags reset above are already in place when Attack runs.
		if(myMelee.didAttackAgain){

			if(myMelee.didAttackAgainSpecial){
				myMelee.Attack(true);
			} else {
                myMelee.Attack(false);
			}

		} else {
			// With no follow-up, a player's body takes the melee container's Euler angles.
			if(myMelee.agent.isPlayer > 0){
				myMelee.agent.tr.eulerAngles = myMelee.meleeContainerTr.eulerAngles;
			}
		}
	}

    /// <summary>
    /// Casts one ray from the attacking agent toward the target, 24 * 0.56 = 13.44 units long. It
    /// keeps the nearest blocker among Wall-tagged hits and among objects named Door or Bars other
    /// than the target. Distances are measured to collider transform centres, not to hit points.
    /// The one-million sentinel means a target with no blocker in range always passes, even beyond
    /// the ray's length.
    /// </summary>
    public bool HasLOSMelee(PlayfieldObject playfieldObject){
        Vector2 origin = myMelee.agent.tr.position;
        Vector2 target = playfieldObject.transform.position - myMelee.agent.tr.position;
        int nb = Physics2D.RaycastNonAlloc(origin, target.normalized, hitsAlloc, 24f * 0.56f, myLayerMask);
        float hitWallDist = 1000000f;
        for(int i = 0; i < nb; i++){
            RaycastHit2D hit = hitsAlloc[i];
            if(hit.collider.CompareTag("Wall")){
                if(Vector2.Distance(myMelee.agent.tr.position, hit.collider.transform.position) < hitWallDist){
                    hitWallDist = Vector2.Distance(myMelee.agent.tr.position, hit.collider.transform.position);
                }
            } else if(hit.collider.CompareTag("ObjectReal")){
                ObjectReal hitObject = hit.collider.GetComponent<ObjectReal>();
                if(hitObject != playfieldObject){
                    if(hitObject.objectName == "Door" || hitObject.objectName == "Bars"){
                        if(Vector2.Distance(myMelee.agent.tr.position, hit.collider.transform.position) < hitWallDist){
                            hitWallDist = Vector2.Distance(myMelee.agent.tr.position, hit.collider.transform.position);
                        }
                    }
                }
            }
        }

        // The target must be strictly closer than the nearest blocker. For example, with a wall
        // centre at distance 2, a target at 1.5 passes and one at 2.5 fails.
        if(Vector2.Distance(playfieldObject.tr.position, myMelee.agent.tr.position) < hitWallDist){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs for each overlapping collider on every physics step. The collider's tag picks the
    /// branch. A collider touched while canDamage is false is not recorded, so it can still be hit
    /// later in the same swing once damage is enabled.
    /// </summary>
    void OnTriggerStay2D(Collider2D other){

        if (!objectList.Contains(other.gameObject)){
            if ((myMelee.canDamage && canHitMore))
            {

                // The object is recorded before the checks below, so an object that fails them on
                // first contact stays unhit for the rest of this swing. With a no-hit item this
                // branch is skipped entirely.
                if (other.CompareTag("ObjectRealSprite") && !myMelee.invItem.meleeNoHit)
                {
                    objectList.Add(other.gameObject);

                    ObjectReal i = other.GetComponent<ObjectSprite>().objectReal;

                    // Hidden, non-real, floor-level, pass-through or temporarily immune objects,
                    // and objects behind a blocker, take no damage.
                    if (HasLOSMelee(i) && i.objectMeshRenderer.enabled && !i.notRealObject && !i.OnFloor && !i.meleeCanPass && !i.tempNoMeleeHits) {
                        i.Damage(myMelee);

                        gc.spawnerMain.SpawnNoise(i.FindDamageNoisePos(i.tr.position), i.noiseHitVol, null, null, myMelee.agent);

                        if(myMelee.agent != null){
                            gc.OwnCheck(myMelee.agent, other.gameObject, "Normal", 1);
                        }

                        gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", myMelee.hitParticlesTr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);
                        // Only for player attackers: a destroyed or just-damaged object gives a
                        // stronger shake and a one-frame freeze, and any other hit gives a lighter
                        // shake with a zero-frame freeze.
                        if (i.destroying || i.justDamaged)
                        {
                            if (myMelee.agent.isPlayer > 0)
                            {
                                gc.ScreenShake(0.2f, 80, Vector2.zero, myMelee.agent);
                                gc.FreezeFrames(1);
                            }
                        }
                        else
                        {
                            if (myMelee.agent.isPlayer > 0)
                            {
                                gc.ScreenShake(0.1f, 80, Vector2.zero, myMelee.agent);
                                gc.FreezeFrames(0);
                            }
                        }
							
						// An object below its damage threshold that does not accumulate damage
						// plays the indestructible sound at the object. Any other object plays the
						// hit sound at the attacker.
						if(i.damagedAmount < i.damageThreshold && !i.damageAccumulates){
							gc.audioHandler.Play(i, "BulletHitIndestructibleObject");
						} else {
							gc.audioHandler.Play(myMelee.agent, "BulletHitObject");
						}
                        // Vibration scales with damage. For example, damage 10 gives 0.15 and
                        // about 0.126. The clamps are reached at damage 20 and 19.8.
                        gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp(i.damagedAmount / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp(i.damagedAmount / 132f + 0.05f, 0f, 0.2f));
                    }
                }
                else if (other.CompareTag("AgentSprite"))
                {
                    // The sprite is recorded first. Once the target passes the self, ghost and
                    // sight checks, its own melee hitbox is recorded too, so touching that hitbox
                    // later in this swing starts no clash.
                    objectList.Add(other.gameObject);

                    Agent i = other.GetComponent<ObjectSprite>().agent;
					if(myMelee.agent != i){
	                    if (!i.ghost && HasLOSMelee(i)){
                            objectList.Add(i.melee.meleeHitbox.gameObject);

	                        bool doDamage = true;

	                        // No-hit items act only on living targets. They succeed when
	                        // HasLOSObjectBehind toward the attacker is false or the target is
	                        // asleep. Otherwise they fail and spawn a noise.
	                        if (myMelee.invItem.meleeNoHit && !i.dead)
	                        {
	                            Relationship rel = i.relationships.RelDic[myMelee.agent.UID];
								if (!i.movement.HasLOSObjectBehind(myMelee.agent) || i.sleeping)
	                            {
	                                // Any success ends the swing's hitting, even if the item name
	                                // matches none of the branches below.
	                                canHitMore = false;
	                                if (myMelee.invItem.invItemName == "ChloroformHankie")
	                                {
	                                    // The knockout flag and the killer and method fields are
	                                    // set before ChangeHealth(-200) runs. healthBeforeKnockout
	                                    // keeps the health the target had before the drop.
	                                    i.knockedOut = true;
	                                    gc.tileInfo.DirtyWalls();
	                                    i.lastHitByAgent = myMelee.agent;
	                                    i.justHitByAgent2 = myMelee.agent;
	                                    i.healthBeforeKnockout = i.health;
	                                    i.deathMethod = "Chloroform";
	                                    i.deathKiller = myMelee.agent.agentName;
	                                    gc.audioHandler.Play(myMelee.agent, "ChloroformAgent");
	                                    i.statusEffects.ChangeHealth(-200);
                                        gc.ScreenShake(0.25f, 160, Vector2.zero, myMelee.agent);
                                        gc.playerControl.Vibrate(myMelee.agent.isPlayer, 0.15f, 0.2f);
                                        gc.playerControl.Vibrate(i.isPlayer, 0.15f, 0.2f);
	                                }
	                                else if (myMelee.invItem.invItemName == "Handcuffs")
	                                {
	                                    // Same sequence as the hankie, with method Arrested.
	                                    i.knockedOut = true;
	                                    gc.tileInfo.DirtyWalls();
	                                    i.lastHitByAgent = myMelee.agent;
	                                    i.justHitByAgent2 = myMelee.agent;
	                                    i.healthBeforeKnockout = i.health;
	                                    i.deathMethod = "Arrested";
	                                    i.deathKiller = myMelee.agent.agentName;
	                                    i.statusEffects.ChangeHealth(-200);
                                        gc.ScreenShake(0.25f, 160, Vector2.zero, myMelee.agent);
                                        gc.audioHandler.Play(myMelee.agent, "ChloroformAgent");
                                        gc.playerControl.Vibrate(myMelee.agent.isPlayer, 0.15f, 0.2f);
                                        gc.playerControl.Vibrate(i.isPlayer, 0.15f, 0.2f);
	                                }
	                                else if (myMelee.invItem.invItemName == "StealingGlove")
	                                {
										// Needs 360-degree sight of the target. The target's
										// helper point is moved 0.64 units along its negative
										// local x axis, and stealing goes ahead only if that point
										// is not inside a wall or the target is asleep.
										if (myMelee.agent.movement.HasLOSObject(i, "360", false, true)){

											i.agentHelperTr.localPosition = new Vector3(-0.64f, 0, 0);
											if(!gc.tileInfo.IsOverlapping(i.agentHelperTr.position, "Wall") || i.sleeping){
												i.agentHelperTr.localPosition = Vector3.zero;
												InvItem stoleItem = i.inventory.StealItem();
												// The stolen item is added to the thief and then
												// destroyed in the victim's inventory. With no free
												// slot the item stays put and the full-inventory
												// response plays. A steal that returns nothing shows
												// an Empty status text.
												if(stoleItem != null){
													if(myMelee.agent.inventory.hasEmptySlotForItem(stoleItem)){
														myMelee.agent.inventory.AddItem(stoleItem);
														i.inventory.DestroyItem(stoleItem);
														stoleItem.ShowPickingUpText(myMelee.agent);
														gc.playerControl.Vibrate(myMelee.agent.isPlayer, 0.15f, 0.2f);
														gc.playerControl.Vibrate(i.isPlayer, 0.15f, 0.2f);
														gc.audioHandler.Play(myMelee.agent, "SelectItem");
														// Theft points are counted unless the victim is
														// Aligned with the thief. Ten percent of successful
														// steals also trigger a spoken line.
														if(i.relationships.GetRel(myMelee.agent) != "Aligned"){
															myMelee.agent.inventory.CountTheft(stoleItem, "PickpocketPoints");
														}
														if(gc.percentChance(10)){
															myMelee.agent.SayDialogue("Yoink");
														}
													} else {
														myMelee.agent.inventory.PlayerFullResponse(myMelee.agent);
													}
												} else {
													myMelee.agent.gc.spawnerMain.SpawnStatusText(myMelee.agent, "ItemPickup", gc.nameDB.GetName("Empty", "Item"));
												}
												// A zero-volume noise is spawned at the thief when
												// HurtFriendCheck returns true.
												if(myMelee.agent.relationships.HurtFriendCheck(i)){
													gc.spawnerMain.SpawnNoise(myMelee.agent.tr.position, 0, null, null, myMelee.agent);
												}
											}
										}
	                                }
	                            }
	                            else
	                            {
	                                // A failed glove attempt on a target that is neither Aligned
	                                // nor Submissive makes it Hateful with hate 5, but only when
	                                // the attacker has 360-degree sight of it. Every failed
	                                // attempt spawns a zero-volume noise.
	                                if (myMelee.invItem.invItemName == "StealingGlove" && rel.relType != "Aligned" && rel.relType != "Submissive")
	                                {
										if (myMelee.agent.movement.HasLOSObject(i, "360", false, true)){
											i.relationships.SetRel(myMelee.agent, "Hateful");
											i.relationships.SetRelHate(myMelee.agent, 5);
										}
	                                }
	                                gc.spawnerMain.SpawnNoise(myMelee.agent.tr.position, 0, null, null, myMelee.agent);
	                            }
	                            // The hankie and the handcuffs make a target that is neither
	                            // Aligned nor Submissive Hateful, whether the attempt succeeded or
	                            // not.
	                            if (myMelee.invItem.invItemName == "ChloroformHankie" || myMelee.invItem.invItemName == "Handcuffs")
	                            {
	                                if (rel.relType != "Aligned" && rel.relType != "Submissive")
	                                {
	                                    i.relationships.SetRel(myMelee.agent, "Hateful");
	                                    i.relationships.SetRelHate(myMelee.agent, 5);
	                                }
	                            }
	                        }

							// Damage is skipped for every no-hit item. It is also skipped when the
							// attacker is Aligned with the target and has DontHitAligned, or when
							// the target is Aligned with the attacker and has that trait.
							if((myMelee.agent.relationships.GetRel(i) == "Aligned" && myMelee.agent.statusEffects.hasTrait("DontHitAligned")) || myMelee.invItem.meleeNoHit){
								doDamage = false;
							} else if(i.relationships.GetRel(myMelee.agent) == "Aligned" && i.statusEffects.hasTrait("DontHitAligned")){
								doDamage = false;
							}

							if(doDamage){
                                // This hitbox and the attacker's sprite go into the target's own
                                // list, so the target's current swing cannot clash with this one
                                // or hit the attacker back.
                                i.melee.meleeHitbox.objectList.Add(gameObject);
                                i.melee.meleeHitbox.objectList.Add(myMelee.agent.spr.gameObject);

								i.Damage(myMelee);
								// A kill by a player outside co-op has a 25 percent chance to
								// start a short slow-down through the secondary time scale.
								if(i.justDied && myMelee.agent.isPlayer > 0 && !gc.coopMode){
									if(gc.percentChance(25)){
										gc.StartCoroutine(gc.SetSecondaryTimeScale(0.1f, 0.13f));
									}
								}
								// A living or just-killed target is pushed by 20 per point of
								// damage, so 12 damage gives 240. An already dead target gets a
								// fixed 80. A disappeared target is not pushed.
								if(!i.dead || i.justDied){
									if(!i.disappeared){
										i.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, i.damagedAmount * 20, true, myMelee.agent);
									}
								} else {
                                    if(!i.disappeared){
										i.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, 80, true, myMelee.agent);
									}
								}
	                            // Only when a player is involved. The shake is 15 per damage
	                            // point, clamped to 160–500 on a kill and 0–500 otherwise. For
	                            // example, 8 damage gives 120, or 160 on a kill.
	                            if (myMelee.agent.isPlayer > 0 || i.isPlayer > 0)
	                            {
	                                if (i.justDied)
	                                {
	                                    gc.ScreenShake(0.25f, Mathf.Clamp(15*i.damagedAmount, 160f, 500f), Vector2.zero, myMelee.agent);
	                                }
	                                else{
	                                    gc.ScreenShake(0.2f, Mathf.Clamp(15*i.damagedAmount, 0f, 500f), Vector2.zero, myMelee.agent);
									}
	                            }
							    // Both just-hit cooldowns restart from their start values on every
							    // damaging hit.
							    myMelee.agent.combat.meleeJustHitCooldown = myMelee.agent.combat.meleeJustHitTimeStart;
								myMelee.agent.combat.meleeJustHitCloseCooldown = myMelee.agent.combat.meleeJustHitCloseTimeStart;
	                            gc.spawnerMain.SpawnNoise(tr.position, 1, null, null, myMelee.agent);
	                            // Cutting weapons add a small cut sound below 12 damage and a
	                            // large one otherwise.
	                            if (myMelee.agent.inventory.equippedWeapon.hitSoundType == "Cut")
	                            {
	                                if (i.damagedAmount < 12)
	                                {
	                                    gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentCutSmall");
	                                }
	                                else
	                                {
	                                    gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentCutLarge");
	                                }
	                            }
	                            // Three tiers by damage dealt: below 10, below 15, and the rest.
	                            // The tier picks the Normal-weapon hit sound, the blood effect
	                            // size (yellow for inhuman targets) and, when a player is
	                            // involved, 1, 2 or 3 freeze frames.
	                            if (i.damagedAmount < 10)
	                            {
                                    switch (myMelee.agent.inventory.equippedWeapon.hitSoundType) {
                                        case "Normal":
                                            gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentSmall");
                                            break;
                                    }
	                                if (i.inhuman)
	                                {
	                                    gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", i.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);
	                                }
	                                else
	                                {
	                                    gc.spawnerMain.SpawnParticleEffect("BloodHit", i.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);
	                                }
	                                if (myMelee.agent.isPlayer > 0 || i.isPlayer > 0)
	                                {
	                                    gc.FreezeFrames(1);
	                                }
	                            }
	                            else if (i.damagedAmount < 15)
	                            {
                                    switch (myMelee.agent.inventory.equippedWeapon.hitSoundType) {
                                        case "Normal":
                                            gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentLarge");
                                            break;
                                    }
	                                if (i.inhuman)
	                                {
	                                    gc.spawnerMain.SpawnParticleEffect("BloodHitYellowMed", i.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);
	                                }
	                                else
	                                {
	                                    gc.spawnerMain.SpawnParticleEffect("BloodHitMed", i.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);
	                                }
	                                if (myMelee.agent.isPlayer > 0 || i.isPlayer > 0)
	                                {
	                                    gc.FreezeFrames(2);
	                                }
	                            }
	                            else
	                            {
                                    switch (myMelee.agent.inventory.equippedWeapon.hitSoundType)
                                    {
                                        case "Normal":
                                            gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentLarge");
                                            break;
                                    }
	                                gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentLarge");
	                                if (i.inhuman)
	                                {
	                                    gc.spawnerMain.SpawnParticleEffect("BloodHitYellowLarge", i.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);
	                                }
	                                else
	                                {
	                                    gc.spawnerMain.SpawnParticleEffect("BloodHitLarge", i.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);
	                                }
	                                if (myMelee.agent.isPlayer > 0 || i.isPlayer > 0)
	                                {
	                                    gc.FreezeFrames(3);
	                                }
	                            }

	                            gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp(i.damagedAmount / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp(i.damagedAmount / 132f + 0.05f, 0f, 0.2f));

	                            // In the tutorial, every damaging agent hit is reported to the
	                            // tutorial.
	                            if (gc.levelType == "Tutorial")
	                            {
	                                gc.tutorial.MeleeTarget(i);
	                            }
	                        }
	                    }
					}
                }
                else if (other.CompareTag("ItemImage"))
                {
                    // The item is recorded first. It reacts only if it was not just spilled, the
                    // weapon can hit, it has no itemObject and it is not blocked.
                    objectList.Add(other.gameObject);

                    Item i = other.transform.parent.GetComponent<Item>();

                    if (!i.justSpilled && !myMelee.invItem.meleeNoHit && i.itemObject == null && HasLOSMelee(i))
                    {

                        // Items take a fixed 250 knockback from the melee container, then damage.
                        // Touch-reactive items are also touched by the attacker.
                        i.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, 250, true, myMelee.agent);
                        i.Damage(myMelee);
                        if (i.invItem.reactOnTouch)
                        {
                            i.TouchMe(myMelee.agent);
                        }
                        // The attacker becomes the item's thrower. Ownership is checked only for
                        // items with a nonzero starting owner.
                        i.thrower = myMelee.agent;
                        gc.spawnerMain.SpawnNoise(tr.position, 1f, null, null, myMelee.agent);
                        if (i.startingOwner != 0)
                        {
                            gc.OwnCheck(myMelee.agent, other.transform.parent.gameObject, "Normal", 1);
                        }

                        // Collision between the knocked item and the attacker's body and item
                        // colliders is switched off.
                        Physics2D.IgnoreCollision(i.myCollider2D, myMelee.agent.myCollider2D, true);
                        Physics2D.IgnoreCollision(i.myCollider2D, myMelee.agent.agentItemCollider, true);

                        gc.audioHandler.Play(myMelee.agent, "BulletHitWall");
                        if (myMelee.agent.isPlayer > 0)
                        {
                            gc.ScreenShake(0.1f, 80, Vector2.zero, myMelee.agent);
                            gc.FreezeFrames(0);
                        }
                        gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp(myMelee.invItem.meleeDamage / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp(myMelee.invItem.meleeDamage / 132f + 0.05f, 0f, 0.2f));
                    }
                    // justSpilled is cleared on first contact whether or not the item reacted, so
                    // a freshly spilled item escapes only one swing.
                    i.justSpilled = false;
                }
                else if (other.CompareTag("MeleeHitbox"))
                {
                    // A clash needs two different agents whose sprite x scales are both above 0.34
                    // and neither exactly 3, plus a weapon that can hit.
                    objectList.Add(other.gameObject);

                    Melee otherMelee = other.GetComponent<MeleeHitbox>().myMelee;
                    Agent otherAgent = other.GetComponent<MeleeHitbox>().myMelee.agent;
					if(myMelee.agent != otherAgent){
						if(myMelee.agent.agentSpriteTransform.localScale.x != 3f){
							if(otherAgent.agentSpriteTransform.localScale.x != 3f){
								if(myMelee.agent.agentSpriteTransform.localScale.x > 0.34f){
									if(otherAgent.agentSpriteTransform.localScale.x > 0.34f && !myMelee.invItem.meleeNoHit){
	                                    // The hitboxes and sprites are cross-recorded, so neither
	                                    // swing clashes again or hits the other agent during this
	                                    // exchange.
	                                    otherMelee.meleeHitbox.objectList.Add(gameObject);
	                                    objectList.Add(otherAgent.spr.gameObject);
	                                    otherMelee.meleeHitbox.objectList.Add(myMelee.agent.spr.gameObject);


	                                    // Each agent is pushed away from the other's container by
	                                    // ten times its FindDamageTestOnly value, clamped to
	                                    // 100–200. A value of 15 gives 150, and 5 gives 100.
	                                    int dam1 = myMelee.agent.FindDamageTestOnly(other.GetComponent<MeleeHitbox>().myMelee);
	                                    int dam2 = otherAgent.FindDamageTestOnly(myMelee);
                                        myMelee.agent.movement.KnockBackBullet(otherMelee.meleeContainerTr.gameObject, Mathf.Clamp(dam1 * 10f, 100f, 200f), true, otherMelee.agent);
                                        otherAgent.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, Mathf.Clamp(dam2 * 10f, 100f, 200f), true, myMelee.agent);

	                                    if(myMelee.agent.isPlayer > 0 || otherMelee.agent.isPlayer > 0){
	                                        gc.ScreenShake(0.2f, 80, Vector2.zero, myMelee.agent);
	                                        gc.FreezeFrames(1);
	                                    }

	                                    // When neither agent is a ghost and exactly one side uses
	                                    // Fist, the fist side loses 1 health, credited to the
	                                    // armed side's weapon. When both sides use the same kind,
	                                    // nobody loses health.
	                                    if(!myMelee.agent.ghost && !otherAgent.ghost){
	                                    	if(myMelee.agent.inventory.equippedWeapon.invItemName != "Fist" && otherAgent.inventory.equippedWeapon.invItemName == "Fist"){
	                                            otherAgent.lastHitByAgent = myMelee.agent;
	                                            otherAgent.justHitByAgent2 = myMelee.agent;
	                                            otherAgent.lastHitByAgent = myMelee.agent;
	                                            otherAgent.deathMethodItem = myMelee.agent.inventory.equippedWeapon.invItemName;
	                                            otherAgent.deathMethodObject = myMelee.agent.inventory.equippedWeapon.invItemName;
	                                            otherAgent.deathMethod = myMelee.agent.inventory.equippedWeapon.invItemName;
	                                            otherAgent.deathKiller = myMelee.agent.agentName;
	                                            
	                                            otherAgent.statusEffects.ChangeHealth(-1);
	                                    	} else if(myMelee.agent.inventory.equippedWeapon.invItemName == "Fist" && otherAgent.inventory.equippedWeapon.invItemName != "Fist"){
	                                            myMelee.agent.lastHitByAgent = otherAgent;
	                                            myMelee.agent.justHitByAgent2 = otherAgent;
	                                            myMelee.agent.lastHitByAgent = otherAgent;
	                                            myMelee.agent.deathMethodItem = otherAgent.inventory.equippedWeapon.invItemName;
	                                            myMelee.agent.deathMethodObject = otherAgent.inventory.equippedWeapon.invItemName;
	                                            myMelee.agent.deathMethod = otherAgent.inventory.equippedWeapon.invItemName;
	                                            myMelee.agent.deathKiller = otherAgent.agentName;
	                                            
	                                            myMelee.agent.statusEffects.ChangeHealth(-1);
	                                    	}
	                                    }
	                                    // Both weapons are depleted by 5 on every clash.
	                                    myMelee.agent.inventory.DepleteMelee(5);
	                                    otherAgent.inventory.DepleteMelee(5);
	                                    if(myMelee.agent.inventory.equippedWeapon.hitSoundType == "Cut" || otherAgent.inventory.equippedWeapon.hitSoundType == "Cut"){
	                                    	gc.audioHandler.Play(myMelee.agent, "MeleeHitMeleeBlade");
	                                    } else {
	                                    	gc.audioHandler.Play(myMelee.agent, "MeleeHitMelee");
	                                    }
	                                    gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp(myMelee.invItem.meleeDamage / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp(myMelee.invItem.meleeDamage / 132f + 0.05f, 0f, 0.2f));
										myMelee.agent.combat.meleeJustBlockedCooldown = myMelee.agent.combat.meleeJustBlockedTimeStart;
										otherAgent.combat.meleeJustBlockedCooldown = otherAgent.combat.meleeJustBlockedTimeStart;
	                                    gc.spawnerMain.SpawnNoise(tr.position, 1, null, null, myMelee.agent);
	                                    gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", myMelee.hitParticlesTr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);

	                                    // With ChanceToKnockWeapons, each side independently has a
	                                    // 15 percent chance to remove the other's non-fist weapon
	                                    // and spill it at this hitbox.
	                                    if(myMelee.agent.statusEffects.hasTrait("ChanceToKnockWeapons") && otherAgent.inventory.equippedWeapon.invItemName != "Fist" && gc.percentChance(15)){
	                                    	InvItem knockedOutWeapon = otherAgent.inventory.FindItem(otherAgent.inventory.equippedWeapon.invItemName);
	                                    	otherAgent.inventory.DestroyItem(knockedOutWeapon);
	                                    	gc.spawnerMain.SpillItem(tr.position, knockedOutWeapon);
	                                    	gc.spawnerMain.SpawnStatusText(otherAgent, "OutOfAmmo", knockedOutWeapon.invItemRealName);
	                                    	otherAgent.statusEffects.CreateBuffText("DroppedWeapon");
	                                    }
	                                    if(otherAgent.statusEffects.hasTrait("ChanceToKnockWeapons") && myMelee.agent.inventory.equippedWeapon.invItemName != "Fist" && gc.percentChance(15)){
	                                    	InvItem knockedOutWeapon = myMelee.agent.inventory.FindItem(myMelee.agent.inventory.equippedWeapon.invItemName);
	                                    	myMelee.agent.inventory.DestroyItem(knockedOutWeapon);
	                                    	gc.spawnerMain.SpillItem(tr.position, knockedOutWeapon);
	                                    	gc.spawnerMain.SpawnStatusText(myMelee.agent, "OutOfAmmo", knockedOutWeapon.invItemRealName);
	                                    	myMelee.agent.statusEffects.CreateBuffText("DroppedWeapon");
	                                    }
	                		        }
	                		    }
	                		}
	                	}
	                }
				}
                else if (other.CompareTag("BulletHitbox"))
                {
                    // Bullet hitboxes are only recorded here.
                    objectList.Add(other.gameObject);
                }
                else if (other.CompareTag("Wall"))
                {

                    objectList.Add(other.gameObject);

                    // Only the first wall counts per swing, and no-hit items skip walls entirely.
                    if (!hitWall && !myMelee.invItem.meleeNoHit)
                    {

                        hitWall = true;
                        bool didHit = false;

                        // Wall damage comes from FindDamage with the second argument true. A
                        // sprite x scale above 1 forces 200 and clears hitWall, so every wall this
                        // swing touches can break.
                        int dam = myMelee.agent.FindDamage(myMelee, true);
                        if (myMelee.agent.agentSpriteTransform.localScale.x > 1f){
                            dam = 200;
                            hitWall = false;
                            if(hitWall2 == 0){
                                hitWall2 = 1;
                            }
                        }

                        // A wall breaks with at least 30 on Wood, at least 50 on Normal, or the
                        // forced 200 on anything except Steel. For example, 40 breaks Wood but not
                        // Normal, and any other material needs 200.
                        if (dam >= 30){
							TileData tData = gc.tileInfo.GetTileData(other.transform.position);
							
                            if ((tData.wallMaterial == "Wood" && dam >= 30) || 
								(tData.wallMaterial == "Normal" && dam >= 50) || 
								(dam == 200 && tData.wallMaterial != "Steel"))
							{
								// The static Door.freerAgent is set to the attacker just before
								// the tile is destroyed.
								Door.freerAgent = myMelee.agent;
                                gc.tileInfo.DestroyWallTileAtPosition(other.transform.position.x, other.transform.position.y, true, myMelee.agent);
                                gc.audioHandler.Play(myMelee.agent, "WallDestroy");
                                // The wall object is moved to layer 1 and its GraphUpdateScene is
                                // applied, so the pathfinding graph is refreshed for the removed
                                // wall.
                                other.gameObject.layer = 1;
                                other.GetComponent<GraphUpdateScene>().Apply();
                                gc.ScreenShake(0.25f, 160, Vector2.zero, myMelee.agent);
                                // In the forced case the freeze plays only on the first broken
                                // wall. Ordinary breaks always freeze for 3 frames.
                                if(hitWall2 == 1){
                                    gc.FreezeFrames(3);
                                    hitWall2 = 2;
                                } else if(dam != 200){
                                    gc.FreezeFrames(3);
                                }
                                didHit = true;
                            }
                        }

                        gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", myMelee.hitParticlesTr.position, myMelee.meleeContainerTr.eulerAngles.z - 90);

                        gc.spawnerMain.SpawnNoise(myMelee.agent.tr.position, 1f, null, null, myMelee.agent);

                        // Ownership is checked only when a wall actually broke.
                        if(didHit && myMelee.agent != null){
                            gc.OwnCheck(myMelee.agent, other.gameObject, "Normal", 0);
                        }

                        gc.audioHandler.Play(myMelee.agent, "BulletHitWall");
                        gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp(myMelee.invItem.meleeDamage / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp(myMelee.invItem.meleeDamage / 132f + 0.05f, 0f, 0.2f));

                    }
                }
            }
        }
    }

	/// <summary>
	/// Rescales the collider from its defaults every frame, so a change to the Melee's scale takes
	/// effect on the next Update. At scale 2 the box becomes 0.32 by 0.32.
	/// </summary>
	void Update(){
        boxCollider2D.size = new Vector2(boxColliderDefaultSizeX * myMelee.tr.localScale.x, boxColliderDefaultSizeY * myMelee.tr.localScale.y);
        boxCollider2D.offset = new Vector2(boxColliderDefaultOffsetX * myMelee.tr.localScale.x, boxColliderDefaultOffsetY * myMelee.tr.localScale.y);
	}
}
