/*
 * A short-lived area effect: the caller sets explosionType (and agent, if any) on an enabled
 * object, then calls SetupExplosion, which picks damage, collider radius, effects and time
 * slowdown by type. Targets reach ExplosionHit through the circle trigger callbacks and, when
 * immediateHit is true, through a distance scan of the controller's agent and object lists.
 * ExplosionHit handles each collider once, and only during the first 0.2 seconds, using
 * HasLOSExplosion raycasts from a child helper transform. Wall hits set initialBreak or
 * initialHitSteel, which PlaySoundAfterTick reads four frames later to pick a sound, and the
 * object calls DestroyMe after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Explosion : PlayfieldObject
{
	/// <summary>
	/// Owner of the explosion; when null, ExplosionHit skips ownership checks, item thrower
	/// assignment and destruction stats.
	/// </summary>
	public Agent agent;
	/// <summary>
	/// Colliders already handled; ExplosionHit ignores any collider listed here, so OnTriggerStay2D
	/// firing every step cannot hit the same target twice.
	/// </summary>
	public List<GameObject> objectList = new List<GameObject>();
	public int explosionID;
	public string explosionType;
	public int damage;


	public TileInfo tileInfo;

	/// <summary>
	/// Seconds left before DestroyMe; set to 2 in OnEnable and counted down in Update.
	/// </summary>
	float timeLeft;

	/// <summary>
	/// Hit window in seconds; ExplosionHit does nothing once FixedUpdate has run this from 0.2 down
	/// to zero or below.
	/// </summary>
	float canHit;

	/// <summary>
	/// First child transform, used as the ray origin and reference direction in HasLOSExplosion.
	/// </summary>
	public Transform explosionHelperTr;

	public bool spawnedNoise;

	public CircleCollider2D circleCollider2D;

	/// <summary>
	/// Set by wall hits in ExplosionHit, one for a broken tile and one for a struck steel wall;
	/// PlaySoundAfterTick reads both to choose the sound variant.
	/// </summary>
	public bool initialBreak;
	public bool initialHitSteel;

	public AudioClip newClip;

	/// <summary>
	/// Raycast mask for damaging explosions; myLayerMaskOther is used instead when damage is 0.
	/// </summary>
	public LayerMask myLayerMask;
	public LayerMask myLayerMaskOther;

	protected override void Awake() 
	{
		base.Awake();
		playfieldObjectType = "Explosion";
	}
//---

	void OnEnable()
	{
		// Every per-explosion field is reset on each enable so nothing carries over from an
		// earlier use; an empty explosionType falls to SetupExplosion's default case and changes
		// nothing.
		timeLeft = 2f;
		canHit = 0.2f;
		
		agent = null;
		explosionID = 0;
		explosionType = string.Empty;
		damage = 0;
		objectList.Clear();

		// Puts the helper at the explosion centre so line-of-sight rays start from there.
		explosionHelperTr = tr.GetChild(0).transform;
		explosionHelperTr.position = new Vector3(tr.position.x, tr.position.y, tr.position.z);

		tileInfo = GameController.gameController.tileInfo;
		
		spawnedNoise = false;
		
		initialBreak = false;
		initialHitSteel = false;

		circleCollider2D = GetComponent<CircleCollider2D>();
	}
//---
	
	void OnDisable()
	{
	}
//---

	public void SetupExplosion(bool immediateHit)
	{

		// Only Normal (30), Big (50) and Huge (200) set positive damage; Ridiculous, EMP, Knocker
		// and Dizzy leave it at 0, so ExplosionHit takes its non-damaging branch, where only EMP
		// and Dizzy have an effect. OnEnable does not reset the radius, so Knocker and Ridiculous
		// keep whatever radius the collider already has.
		switch (explosionType) 
		{
		case "Normal":
			StartCoroutine(SpawnNoiseLate());
			StartCoroutine(PlaySoundAfterTick());
			damage = 30;
			
			circleCollider2D.radius = 1.28f;


			gc.spawnerMain.SpawnParticleEffect("Explosion", tr.position);

			gc.spawnerMain.SpawnLightTemp(tr.position, this, "Explosion");

			gc.FreezeFrames(1);
			break;
		case "Big":
			StartCoroutine(SpawnNoiseLate());
			StartCoroutine(PlaySoundAfterTick());
			damage = 50;
			
			circleCollider2D.radius = 1.92f;
			
			GameObject bigEffect = gc.spawnerMain.SpawnParticleEffect("Explosion", tr.position);
			bigEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			
			gc.spawnerMain.SpawnLightTemp(tr.position, this, "Explosion");
			
			bool withinRangePlayer = false;
			// 14 * 0.96 = 13.44, the same as the raycast length in HasLOSExplosion; either player
			// inside it triggers the slowdown, and the second player is checked only in coop mode.
			if (Vector2.Distance(gc.playerAgent.tr.position, tr.position) < 14f * 0.96f)
			{
				withinRangePlayer = true;
			}
			
			if (gc.coopMode && Vector2.Distance(gc.playerAgent2.tr.position, tr.position) < 14f * 0.96f)
			{
				withinRangePlayer = true;
			}
			
			if (withinRangePlayer)
			{
				gc.StartCoroutine(gc.SetSecondaryTimeScale(0.5f, 0.8f));
			}

			gc.FreezeFrames(2);

			break;
		case "Huge":
			StartCoroutine(SpawnNoiseLate());
			StartCoroutine(PlaySoundAfterTick());
			damage = 200;
			
			circleCollider2D.radius = 5.12f;

			GameObject hugeEffect = gc.spawnerMain.SpawnParticleEffect("Explosion", tr.position);
			hugeEffect.transform.localScale = new Vector3(2f, 2f, 2f);
			
			gc.spawnerMain.SpawnLightTemp(tr.position, this, "Explosion");
			
			withinRangePlayer = false;
			if (Vector2.Distance(gc.playerAgent.tr.position, tr.position) < 14f * 0.96f)
			{
				withinRangePlayer = true;
			}
			
			if (gc.coopMode && Vector2.Distance(gc.playerAgent2.tr.position, tr.position) < 14f * 0.96f)
			{
				withinRangePlayer = true;
			}
			
			if (withinRangePlayer)
			{
				gc.StartCoroutine(gc.SetSecondaryTimeScale(0.3f, 0.8f));
			}
			
			gc.FreezeFrames(2);

			break;
		case "Ridiculous":
			StartCoroutine(SpawnNoiseLate());
			StartCoroutine(PlaySoundAfterTick());

			// With the collider disabled there are no trigger hits, so only the immediateHit scan
			// can reach ExplosionHit, and with damage 0 those calls only record the collider.
			circleCollider2D.enabled = false;

			GameObject ridiculousEffect = gc.spawnerMain.SpawnParticleEffect("Explosion", tr.position);
			ridiculousEffect.transform.localScale = new Vector3(15f, 15f, 15f);
			
			gc.spawnerMain.SpawnLightTemp(tr.position, this, "Explosion");
			
			gc.StartCoroutine(gc.SetSecondaryTimeScale(0.2f, 0.8f));

			break;
		case "EMP":
			StartCoroutine(SpawnNoiseLate());
			StartCoroutine(PlaySoundAfterTick());

			circleCollider2D.radius = 1.92f;

			GameObject empEffect = gc.spawnerMain.SpawnParticleEffect("ExplosionEMP", tr.position);
			empEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			
			gc.spawnerMain.SpawnLightTemp(tr.position, this, "Explosion");

			gc.FreezeFrames(1);
	
			break;
		case "Knocker":
			// Knocker spawns only the delayed noise: no sound coroutine, no effect, no damage.
			StartCoroutine(SpawnNoiseLate());

			break;
		case "Dizzy":
			StartCoroutine(SpawnNoiseLate());
			StartCoroutine(PlaySoundAfterTick());
			
			circleCollider2D.radius = 1.92f;
			
			GameObject dizzyEffect = gc.spawnerMain.SpawnParticleEffect("ExplosionDizzy", tr.position);
			dizzyEffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			
			gc.spawnerMain.SpawnLightTemp(tr.position, this, "Explosion");
			
			gc.FreezeFrames(1);
			
			break;
		default:
			break;

		}

		// Hits everything whose centre lies within the collider radius without waiting for trigger
		// callbacks. For example, with Normal's radius of 1.28, an agent 1.2 away is hit here and
		// one 1.3 away is left to the trigger. Handled colliders enter objectList, so later
		// trigger events for them are ignored.
		if (immediateHit)
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				if (Vector2.Distance(tr.position, gc.agentList[i].tr.position) <= circleCollider2D.radius) 
				{
					ExplosionHit(gc.agentList[i].agentHitbox);
				}
			}
			
			for (int i = 0; i < gc.objectRealList.Count; i++) 
			{
				// Objects flagged notRealObject are skipped here, and objects without an
				// objectHitbox can only be reached through trigger callbacks.
				if (gc.objectRealList[i].notRealObject)
				{
					continue;
				}
				
				if (Vector2.Distance(tr.position, gc.objectRealList[i].tr.position) <= circleCollider2D.radius && (gc.objectRealList[i].objectHitbox != null)) 
				{
					ExplosionHit(gc.objectRealList[i].objectHitbox);
				}
			}
		}
	}
//---
	
	public void SpawnNoiseIfNotSpawned()
	{
		// The flag makes this one-shot. It can be called from a wall break, a damaged object or
		// SpawnNoiseLate, and only the first call spawns noise. Huge passes 4, EMP and Dizzy pass
		// 1, and every other type passes 3.
		if (!spawnedNoise)
		{
			if (this.explosionType == "Huge")
			{
				gc.spawnerMain.SpawnNoise(tr.position, 4f, null, null, agent);
			}
			else if (this.explosionType == "EMP" || this.explosionType == "Dizzy")
			{
				gc.spawnerMain.SpawnNoise(tr.position, 1f, null, null, agent);
			}
			else
			{
				gc.spawnerMain.SpawnNoise(tr.position, 3f, null, null, agent);
			}
			spawnedNoise = true;
		}
	}
//---
	
	public IEnumerator PlaySoundAfterTick()
	{
		// Waiting four frames lets the first trigger and immediate hits set initialBreak and
		// initialHitSteel before a sound is chosen.
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		
		if (this.explosionType == "EMP")
		{
			gc.audioHandler.Play(this, "ExplodeEMP");
		}
		else if (this.explosionType == "Dizzy")
		{
			gc.audioHandler.Play(this, "ExplodeDizzy");
		}
		else if (initialBreak && explosionType != "Normal")
		{
			if (this.explosionType == "Big")
			{
				gc.audioHandler.Play(this, "ExplodeBreakWallBig");
			}
			else if (this.explosionType == "Huge")
			{
				gc.audioHandler.Play(this, "ExplodeBreakWallHuge");
			}
			else if (this.explosionType == "Ridiculous")
			{
				gc.audioHandler.Play(this, "ExplodeBreakWallRidiculous");	
			}
			else
			{
				gc.audioHandler.Play(this, "ExplodeBreakWall");
			}
		}
		else if (initialHitSteel && !initialBreak)
		{
			if (this.explosionType == "Big")
			{
				gc.audioHandler.Play(this, "ExplodeHitSteelBig");
			}
			else if (this.explosionType == "Huge")
			{
				gc.audioHandler.Play(this, "ExplodeHitSteelHuge");
			}
			else if (this.explosionType == "Ridiculous")
			{
				gc.audioHandler.Play(this, "ExplodeHitSteelRidiculous");
			}
			else
			{
				gc.audioHandler.Play(this, "ExplodeHitSteel");
			}
		}
		else if (!initialBreak && !initialHitSteel)
		{
			if (this.explosionType == "Big")
			{
				gc.audioHandler.Play(this, "ExplodeBig");
			}
			else if (this.explosionType == "Huge")
			{
				gc.audioHandler.Play(this, "ExplodeHuge");
			}
			else if (this.explosionType == "Ridiculous")
			{
				gc.audioHandler.Play(this, "ExplodeRidiculous");
			}
			else
			{
				gc.audioHandler.Play(this, "Explode");
			}
		}
	}
//---
	
	public IEnumerator SpawnNoiseLate()
	{
		// Hits in the first 0.1 seconds may already have spawned the noise; if none did, this
		// spawns it at the explosion centre.
		yield return new WaitForSeconds(0.1f);
		
		SpawnNoiseIfNotSpawned();
	}
//---

	void OnTriggerEnter2D(Collider2D other)
	{
		ExplosionHit(other);
	}
//---
	
	void OnTriggerStay2D(Collider2D other)
	{
		// Stay events keep calling ExplosionHit, but the objectList check limits each collider to
		// one pass.
		ExplosionHit(other);
	}
//---

	public bool HasLOSExplosion(GameObject otherGameObject)
	{
		// Vector2.Angle never exceeds 180, so with a 360-degree cone the angle test always passes
		// and only the raycast decides.
		float coneSize = 360f;
		
		Vector2 vectorToOther = otherGameObject.transform.position - explosionHelperTr.position;
		float toOtherAngle = Vector2.Angle(vectorToOther, explosionHelperTr.right);
		
		if (toOtherAngle <= coneSize * 0.5f)
		{
			RaycastHit2D[] hits;
			
			if (damage > 0)
			{
				// Rays reach 13.44 units, so blockers farther away are never counted; a distant
				// target passes if nothing nearer blocks.
				hits = Physics2D.RaycastAll(explosionHelperTr.position, vectorToOther.normalized, 13.44f, myLayerMask.value);
			}
			else
			{
				hits = Physics2D.RaycastAll(explosionHelperTr.position, vectorToOther.normalized, 13.44f, myLayerMaskOther.value);
			}

			// Nearest blocking distance; the target is visible only if its centre is nearer.
			// Example: a steel wall centred 2 away blocks a target 3 away, but not one 1.5 away.
			float shortestDistance = 1000000f;

			for (int i = 0; i < hits.Length; i++)
			{
				RaycastHit2D hit = hits[i];

				// Huge explosions are not blocked by steel walls
				bool hitSteel = false;
				// Steel walls block damaging explosions except Huge, and non-steel walls never
				// block them; when damage is 0, every wall blocks.
				if (explosionType == "Huge" && hit.collider.name.Contains("Steel"))
				{
					hitSteel = true;
				}
				if (hit.collider.CompareTag("Wall"))
				{					
					if ((hit.collider.name.Contains("Steel") && !hitSteel) || damage == 0)
					{
						if (Vector2.Distance(explosionHelperTr.position, hit.collider.transform.position) < shortestDistance)
						{
							shortestDistance = Vector2.Distance(explosionHelperTr.position, hit.collider.transform.position);
						}
					}
				}

				// For non-damaging explosions, a door, or a window whose hitWindowOnce is false,
				// sets the blocking distance. This uses the ray's hit distance, not the
				// collider-centre distance used for walls.
				if (hit.collider.CompareTag("ObjectReal") && damage == 0)
				{
					// Something could be blocking the ray, if it's a window or a door, it's fine
					ObjectReal objectReal = hit.collider.GetComponent<ObjectReal>();

					bool success = false;
					if (objectReal.objectName == "Window") 
					{
						// The cast relies on any object named "Window" being a Window component.
						Window objectScript = (Window)objectReal;
						if (!objectScript.hitWindowOnce) 
						{
							success = true;
						}
					}
					if (objectReal.objectName == "Door") 
					{
						success = true;
					}

					if (success && Vector2.Distance(explosionHelperTr.position, hit.collider.transform.position) < shortestDistance)
					{
						shortestDistance = hit.distance;
					}
				}
			}
			
			if (Vector2.Distance(otherGameObject.transform.position, explosionHelperTr.position) < shortestDistance)
			{
				return true;
			}
		}
		
		return false;
	}
//---
	
	void ExplosionHit(Collider2D other)
	{
		// The collider is recorded before line of sight is tested, so a target blocked on its
		// first check is never retried within the hit window.
		if (!objectList.Contains(other.gameObject) && canHit > 0)
		{
			if (other.CompareTag("ObjectRealSprite")) 
			{
				objectList.Add(other.gameObject);

				ObjectReal od = other.GetComponent<ObjectSprite>().objectReal;
				
				// Objects that can be damaged by explosion
				if (HasLOSExplosion(od.go))
				{
					if (damage > 0)
					{
						if (!od.notRealObject)
						{
							od.damagerExplosion = this;
							od.Damage(this);
							
							SpawnNoiseIfNotSpawned();
							
							if (agent != null)
							{
								gc.OwnCheck(agent, other.gameObject, "Explosion");
							}
						}
					}
					else
					{
						// EMP Explosion
						if (explosionType == "EMP")
						{
							// The hack sound and particle only play for objects that are
							// electronic and still functional, but MakeNonFunctional is called for
							// every object in line of sight.
							if (od.electronic && od.functional)
							{
								gc.audioHandler.Play(od, "Hack");
								gc.spawnerMain.SpawnParticleEffect("Hack", od.tr.position);
							}

							od.MakeNonFunctional(this);
						}
					}
				}
			} 
			else if (other.CompareTag("ItemImage")) 
			{
				objectList.Add(other.gameObject);
				
				Item od = other.GetComponent<ObjectSprite>().item;

				// Items flagged justSpilled are skipped yet still recorded, so they are not hit by
				// this explosion at all.
				if (od != null && HasLOSExplosion(od.go) && !od.justSpilled && damage > 0)
				{
					// An item whose containerExplosion is this explosion is still knocked back but
					// takes no damage from it.
					if (od.containerExplosion != this)
					{
						od.Damage(this);
					}

					od.movement.KnockBack(this.gameObject, 300f, this);
					od.justSpilled = false;

					if (agent != null)
					{
						// OwnCheck runs only for items with a nonzero startingOwner, while thrower
						// is set to the owner for every item hit.
						if (od.startingOwner != 0)
						{
							gc.OwnCheck(agent, other.gameObject, "Explosion");
						}
						od.thrower = agent;
					}
				}
			}
			else if (other.CompareTag("AgentSprite")) 
			{
				objectList.Add(other.gameObject);
				
				Agent od = other.GetComponent<ObjectSprite>().agent;
				
				if (HasLOSExplosion(od.go) && !od.ghost)
				{
					if (damage > 0)
					{
						od.Damage(this);	
						// A nonzero hitByRocket makes the knockback use that stored vector; it is
						// then cleared, so later knockbacks use the explosion position.
						if (od.hitByRocket == Vector3.zero)
						{
							od.movement.KnockBack(this.gameObject, 150f, this);
						}
						else
						{
							od.movement.KnockBackRocket(od.hitByRocket, 150f, this);
							od.hitByRocket = Vector3.zero;
						}
					}
					else
					{
						// Dizzy Explosion
						if (explosionType == "Dizzy")
						{
							// The owner is passed in both agent slots; with damage 0, types other
							// than Dizzy do nothing to agents.
							od.statusEffects.AddStatusEffect("Dizzy", this.agent, this.agent);
						}
					}
				}
								
			}
			else if (other.CompareTag("Wall")) 
			{
				objectList.Add(other.gameObject);

				bool hasLOS = HasLOSExplosion(other.gameObject);

				if (damage > 0)
				{
					// A steel wall hit by anything but Huge only sets initialHitSteel and stays
					// standing; any other wall breaks, but only with line of sight.
					if (other.name.Contains("Steel") && explosionType != "Huge")
					{
						initialHitSteel = true;
					}
					else if (!other.name.Contains("Steel") || (other.name.Contains("Steel") && explosionType == "Huge"))							
					{
						if (hasLOS)
						{
							initialBreak = true;

							Door.freerAgent = agent;
							tileInfo.DestroyWallTileAtPosition(other.transform.position.x, other.transform.position.y, true, agent);		

							if (explosionType == "Normal")
							{
								gc.audioHandler.Play(this, "WallDestroy");
							}
							
							// After the tile is destroyed, the collider moves to layer 1 and
							// GraphUpdateScene.Apply refreshes the pathfinding graph there. Each
							// broken wall also spawns its own noise, separate from the one-shot
							// noise at the centre.
							other.gameObject.layer = 1;
							other.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
						    gc.spawnerMain.SpawnNoise(other.transform.position, 1f, null, null, agent);
								
							// Spawn Noise here if it's the first thing exploded, tiles will be destroyed
							SpawnNoiseIfNotSpawned();
							
							if (agent != null)
							{
								gc.OwnCheck(agent, other.gameObject, "Explosion");

								if (agent.isPlayer > 0)
								{
									// The destruction stat is indexed by isPlayer and counts each
									// wall tile broken by a player-owned explosion.
									gc.stats.destruction[agent.isPlayer] += 1;
								}
							}
						}
					}
				}
			}
		}
	}
//---
	
	void Update() 
	{
		// Lifetime ends two seconds after OnEnable, whatever the hit window is doing.
		timeLeft -= Time.deltaTime;

		if (timeLeft <= 0)
		{
			DestroyMe();
		}
	}
//---

	void FixedUpdate() 
	{
		if (canHit > 0)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the 0.2-second window
			// tracks game time regardless of frame rate.
			canHit -= Time.deltaTime;
		}
	}
//---

	protected override void LateUpdate() 
	{
		// Sets z to -2 + y / 1000 every frame; for example, y = 10 gives z = -1.99.
		tr.position = new Vector3(tr.position.x, tr.position.y, -2f + (tr.position.y * 100f / 100000f));
	}
}
