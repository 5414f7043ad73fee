/*
 * Builds counter pieces that join into rows and pass any use on to the agent who stands behind
 * them. On Start a counter picks its sprite and collider from which adjacent tiles hold counters,
 * then records the first nearby owned agent as its owner. Using the counter is redirected to that
 * owner. When one is destroyed, each adjacent counter reruns the same shape choice so the row's
 * ends update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Counter : ObjectReal
{
	// Script initialization
	protected override void Awake()
	{
		//Always do the parent script's action first
		base.Awake();
		
		noLight = true;
		mouseable = false;
		bulletsCanPass = true;
		noInterest = true;
		damageThreshold = 30;
		customShadow = true;
	}
	
	protected override void Start()
	{
		//Always do the parent script's action first
		base.Start();
		
		SetCounterSprite();
		
		// Find out what Agent owns this counter
		counterAgent = null;
		// Takes the first agent closer than 0.74 units with an ownerID above zero and stops there;
		// if none qualifies, counterAgent stays null and Interact refuses every use.
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			 if (Vector2.Distance(tr.position, agent.tr.position) < 0.74f && agent.ownerID > 0)
			{
				counterAgent = agent;
				// An OfficeDrone or Cop owner has its default goal switched to Guard; other owners
				// keep theirs.
				if (agent.agentName == "OfficeDrone" || agent.agentName == "Cop")
				{
					if (agent.ownerID > 0)
					{
						agent.defaultGoal = "Guard";
					}
				}
				break;
			}
		}
	}
	
	// Called by outside scripts
	public override void Interact(Agent agent)
	{
		//Always do the parent script's action first
		base.Interact(agent);
		
		// We can't interact if no agent owns us!
		if (counterAgent != null)
		{
			// We can't interact if we are too far away from the bartender!
			if (Vector2.Distance(tr.position, counterAgent.tr.position) < 0.84f)
			{
				// The counter always ends its own interaction; within 0.84 units, a little more
				// than the 0.74 used to find the owner, the agent is handed to the owner instead.
				StopInteraction();
				Agent bartender = counterAgent;
				if (agent.interactionHelper.CanInteractWithAgent(bartender))
				{
					// The helper's target and its far and counter flags are set before calling the
					// owner's Interact, so that call sees them.
					agent.interactionHelper.interactionObject = bartender.objectSprite.gameObject;
					agent.interactionHelper.interactingFar = true;
					agent.interactionHelper.interactingCounter = true;
					bartender.Interact(agent);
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
	
	private IEnumerator SetCounterDelay()
	{
		yield return null;
		yield return new WaitForSeconds(1f);
		SetCounterSprite();
	}
	
	// Called by outside scripts- for when this object is damaged
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		//Always do the parent script's action first
		base.DamagedObject(damagerObject, damageAmount);
		
		// Damage is judged per hit against the threshold of 30, so two hits of 20 don't destroy
		// the counter here; in the tutorial the break is also reported.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.BreakOwned();
			}
		}
	}
	
	public void SetCounterSprite()
	{
		// Neighbour tests run in fixed priority: straight runs, then corners, then
		// single-neighbour ends, and the first match wins. Example: counters only east and south
		// fail both straight tests and give CounterNW. With no adjacent counter no branch matches,
		// leaving sprite and collider unchanged.
		if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter"))
		{
			spr.SetSprite(spr.GetSpriteIdByName("CounterEW"));
			objectCollider.offset = new Vector2(0f, 0.02f);
			objectCollider.size = new Vector2(0.64f, 0.12f);
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + TileInfo.tileSize), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - TileInfo.tileSize), "ObjectReal", "Counter"))
		{
			spr.SetSprite(spr.GetSpriteIdByName("CounterNS"));
			objectCollider.offset = new Vector2(0f, 0.0f);
			objectCollider.size = new Vector2(0.36f, 0.64f);
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - TileInfo.tileSize), "ObjectReal", "Counter"))
		{
			spr.SetSprite(spr.GetSpriteIdByName("CounterNW"));
			objectCollider.offset = new Vector2(0f, -0.1f);
			objectCollider.size = new Vector2(0.36f, 0.36f);
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - TileInfo.tileSize), "ObjectReal", "Counter"))
		{
			spr.SetSprite(spr.GetSpriteIdByName("CounterNE"));
			objectCollider.offset = new Vector2(0f, -0.1f);
			objectCollider.size = new Vector2(0.36f, 0.36f);
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + TileInfo.tileSize), "ObjectReal", "Counter"))
		{
			spr.SetSprite(spr.GetSpriteIdByName("CounterSW"));
			objectCollider.offset = new Vector2(0f, 0.12f);
			objectCollider.size = new Vector2(0.36f, 0.32f);
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter") && gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + TileInfo.tileSize), "ObjectReal", "Counter"))
		{
			spr.SetSprite(spr.GetSpriteIdByName("CounterSE"));
			objectCollider.offset = new Vector2(0f, 0.12f);
			objectCollider.size = new Vector2(0.36f, 0.32f);
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter"))
		{
			// Only an east neighbour makes this a west end; a wall 0.48 units west nudges it 0.06
			// units toward the wall with the wall-end sprite.
			spr.SetSprite(spr.GetSpriteIdByName("CounterEWEndW"));
			objectCollider.offset = new Vector2(0f, 0.02f);
			objectCollider.size = new Vector2(0.64f, 0.12f);
			if (gc.tileInfo.IsOverlapping(new Vector2(tr.position.x - 0.48f, tr.position.y), "Wall"))
			{
				tr.position = new Vector3(tr.position.x - 0.06f, tr.position.y, tr.position.z);
				spr.SetSprite(spr.GetSpriteIdByName("CounterEWEndWWall"));
				objectCollider.offset = new Vector2(0f, 0.02f);
				objectCollider.size = new Vector2(0.64f, 0.12f);
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter"))
		{
			// Mirror of the west end, with a wall 0.48 units east nudging it 0.06 units east.
			spr.SetSprite(spr.GetSpriteIdByName("CounterEWEndE"));
			objectCollider.offset = new Vector2(0f, 0.02f);
			objectCollider.size = new Vector2(0.64f, 0.12f);
			if (gc.tileInfo.IsOverlapping(new Vector2(tr.position.x + 0.48f, tr.position.y), "Wall"))
			{
				tr.position = new Vector3(tr.position.x + 0.06f, tr.position.y, tr.position.z);
				spr.SetSprite(spr.GetSpriteIdByName("CounterEWEndEWall"));
				objectCollider.offset = new Vector2(0f, 0.02f);
				objectCollider.size = new Vector2(0.64f, 0.12f);
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + TileInfo.tileSize), "ObjectReal", "Counter"))
		{
			// A wall one tile south switches to the full-height collider but, unlike the other
			// wall ends, doesn't move the counter.
			spr.SetSprite(spr.GetSpriteIdByName("CounterNSEndS"));
			objectCollider.offset = new Vector2(0f, 0.12f);
			objectCollider.size = new Vector2(0.36f, 0.32f);
			if (gc.tileInfo.IsOverlapping(new Vector2(tr.position.x, tr.position.y - TileInfo.tileSize), "Wall"))
			{
				spr.SetSprite(spr.GetSpriteIdByName("CounterNSEndSWall"));
				objectCollider.offset = new Vector2(0f, 0.0f);
				objectCollider.size = new Vector2(0.36f, 0.64f);
			}
		}
		else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - TileInfo.tileSize), "ObjectReal", "Counter"))
		{
			// A wall one tile north moves this north end up 0.06 units and uses the full-height
			// collider.
			spr.SetSprite(spr.GetSpriteIdByName("CounterNSEndN"));
			objectCollider.offset = new Vector2(0f, -0.1f);
			objectCollider.size = new Vector2(0.36f, 0.36f);
			if (gc.tileInfo.IsOverlapping(new Vector2(tr.position.x, tr.position.y + TileInfo.tileSize), "Wall"))
			{
				tr.position = new Vector3(tr.position.x, tr.position.y + 0.06f, tr.position.z);
				spr.SetSprite(spr.GetSpriteIdByName("CounterNSEndNWall"));
				objectCollider.offset = new Vector2(0f, 0.0f);
				objectCollider.size = new Vector2(0.36f, 0.64f);
			}
		}
	}
	
	public override void DestroyMe3()
	{
		// Reruns SetCounterSprite on each adjacent counter, east, west, north, then south.
		GameObject counterObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter");
		// The GameObject is tested through Unity's implicit bool conversion, so a missing
		// neighbour is skipped.
		if (counterObject)
		{
			Counter counter = counterObject.GetComponent<Counter>();
			counter.SetCounterSprite();
		}
		counterObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - TileInfo.tileSize, tr.position.y), "ObjectReal", "Counter");
		if (counterObject)
		{
			Counter counter = counterObject.GetComponent<Counter>();
			counter.SetCounterSprite();
		}
		counterObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + TileInfo.tileSize), "ObjectReal", "Counter");
		if (counterObject)
		{
			Counter counter = counterObject.GetComponent<Counter>();
			counter.SetCounterSprite();
		}
		counterObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - TileInfo.tileSize), "ObjectReal", "Counter");
		if (counterObject)
		{
			Counter counter = counterObject.GetComponent<Counter>();
			counter.SetCounterSprite();
		}
	}
}
