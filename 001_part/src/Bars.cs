/*
 * Prison-style bars that act as a thin wall tile and can pass an interaction through to an agent
 * standing behind them, as at a counter. Start orients the sprite and collider, and it remembers
 * the first agent found within 0.74 units. Interact forwards to that agent while they remain
 * within 0.84 units. When destroyed, the bars clear their tile's wall data and free the prisoners
 * of matching locked prison doors in the same chunk.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bars : ObjectReal
{
	protected override void Awake()
	{
		base.Awake ();
		colliderSize = "Wide";

		noLight = true;
		interactable = false;
		bulletsCanPass = true;
		TileData tileData = gc.tileInfo.GetTileData(tr.position);
		// Marks the tile beneath as a bars wall, so tile-based code treats it as a wall side.
		tileData.wallSide = "Bars";
		// With damageAccumulates off, only a single hit of at least 30 breaks the bars.
		damageAccumulates = false;
		damageThreshold = 30;
		cantMakeFollowersAttack = true;
		fireProof = true;
		collidersDontDisappear = true;
		customShadow = true;
		mouseable = false;
	}

	protected override void Start()
	{
		base.Start ();

		// Bars stacked directly above or below, or a facing of E or W, mean a vertical run. That
		// takes the north-south sprite, a tall 0.24 by 0.64 collider and a 0.24 upward shift.
		// Otherwise a wide 0.64 by 0.2 collider is used.
		if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + TileInfo.tileSize), "ObjectReal", "Bars") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - TileInfo.tileSize), "ObjectReal", "Bars"))
		{
			spr.SetSprite(spr.GetSpriteIdByName("BarsNS20"));
			objectCollider.offset = new Vector2(0, 0);
			objectCollider.size = new Vector2(0.24f, 0.64f);
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.24f, transform.position.z);
		}
		else if (direction == "E" || direction == "W")
		{
			spr.SetSprite(spr.GetSpriteIdByName("BarsNS20"));
			objectCollider.offset = new Vector2(0, 0);
			objectCollider.size = new Vector2(0.24f, 0.64f);
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.24f, transform.position.z);
		}
		else
		{
			objectCollider.size = new Vector2(0.64f, 0.2f);
			objectCollider.offset = new Vector2(0, 0.02f);
		}

		// The counter agent is chosen once, at start, as the first agent in gc.agentList closer
		// than 0.74 units.
		counterAgent = null;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent anAgent = gc.agentList[i];
			if (Vector2.Distance(tr.position,anAgent.tr.position) < 0.74f)
			{
				counterAgent = anAgent;
				break;
			}
		}
	}

	//triggered when a player interacts with the object
	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		if (counterAgent != null)
		{
			// The 0.84 limit is slightly looser than the 0.74 capture distance, so a small shuffle
			// by the agent still allows the interaction.
			if (Vector2.Distance(tr.position,counterAgent.tr.position) < 0.84f)
			{
				StopInteraction();

				Agent anAgent = counterAgent;

				if (agent.interactionHelper.CanInteractWithAgent(anAgent))
				{
					// The agent is interacted with as a far counter interaction through the bars,
					// and only if CanInteractWithAgent allows it.
					agent.interactionHelper.interactionObject = anAgent.objectSprite.gameObject;
					agent.interactionHelper.interactingFar = true;
					agent.interactionHelper.interactingCounter = true;
					anAgent.Interact(agent);
				}
			}
			else
			{
				StopInteraction();
			}
		}
		else
		{
			StopInteraction();
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		TileData tileData = gc.tileInfo.GetTileData(tr.position);
		tileData.wallMaterial = string.Empty;
		gc.tileInfo.DestroyDoorsWindowsNearWalls(tr.position.x,tr.position.y, lastHitByAgent);

		base.DestroyMe(damagerObject);

		// Each locked door whose prisonDoor matches this prisonObject in the same chunk frees its
		// prisoners only once. prisonWallDown blocks repeats when several bar segments are
		// destroyed, and the last hitter is credited as freerAgent.
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			if (pair.Value.objectName == "Door")
			{
				Door doorScript = (Door)pair.Value;
				if (doorScript.locked == true && doorScript.prisonDoor == prisonObject)
				{
					if (doorScript.startingChunk == startingChunk)
					{
						if (doorScript.prisonObject > 0 && doorScript.prisonWallDown == false)
						{
							Door.freerAgent = lastHitByAgent;
							doorScript.FreeFromPrison("Wall");
						}
						doorScript.prisonWallDown = true;
					}
				}
			}
		}
	}
}
