using UnityEngine;
using System.Collections.Generic;
using Pathfinding;

// The level's tile map: a grid of TileData keyed by tile position (tiles of 0.64, tile (x, y) covering
// [x * 0.64, (x + 1) * 0.64) from the wall tile map's origin), the wall tile maps, and one wall collider per wall tile.
public class TileInfo : MonoBehaviour
{
	public const int mapWidth = 160;
	public const int mapHeight = 160;
	public const float tileSize = 0.64f;

	GameController gc;

	public tk2dTileMap tilemapWalls;
	public tk2dTileMap tilemapFloors;
	public tk2dTileMap tilemapFloors2;

	public TileData[,] tileArray;
	public GameObject[,] wallObjects;
	public GameObject wallsNest;

	// The chunks the level is made of; a tile lies in the level when a chunk covers it (all tiles while there is none).
	public List<Chunk> chunkList = new List<Chunk>();

	void Awake()
	{
		gc = GameController.gameController;

		tilemapWalls = MakeTileMap("TilemapWalls");
		tilemapFloors = MakeTileMap("TilemapFloors");
		tilemapFloors2 = MakeTileMap("TilemapFloors2");

		wallsNest = new GameObject("WallsNest");
		wallsNest.transform.SetParent(transform, false);

		wallObjects = new GameObject[mapWidth, mapHeight];
		tileArray = new TileData[mapWidth, mapHeight];
		for (int x = 0; x < mapWidth; x++)
		{
			for (int y = 0; y < mapHeight; y++)
				tileArray[x, y] = new TileData(this, x, y);
		}
	}
//---

	tk2dTileMap MakeTileMap(string mapName)
	{
		GameObject mapObject = new GameObject(mapName);
		mapObject.transform.SetParent(transform, false);
		return mapObject.AddComponent<tk2dTileMap>();
	}
//---

	// The centre of a tile in the world.
	public Vector3 TilePosition(int x, int y)
	{
		tk2dTileMapData mapData = tilemapWalls.data;
		Vector3 local = new Vector3(mapData.tileOrigin.x + (x + 0.5f) * mapData.tileSize.x, mapData.tileOrigin.y + (y + 0.5f) * mapData.tileSize.y, 0f);
		Vector3 tilePos = tilemapWalls.transform.TransformPoint(local);
		return new Vector3(tilePos.x, tilePos.y, 0f);
	}
//---

	bool OnMap(int x, int y)
	{
		return x >= 0 && y >= 0 && x < mapWidth && y < mapHeight;
	}
//---

	public TileData GetTileData(Vector3 myPos)
	{
		int x;
		int y;
		tilemapWalls.GetTileAtPosition(myPos, out x, out y);
		x = Mathf.Clamp(x, 0, mapWidth - 1);
		y = Mathf.Clamp(y, 0, mapHeight - 1);
		return tileArray[x, y];
	}
//---

	// A wall stands on the tile: a wall material other than the gaps doors and windows sit in, and no pit.
	public bool IsWall(TileData tileData)
	{
		string mat = tileData.wallMaterial;
		return mat != string.Empty && mat != "Door" && mat != "Window" && !tileData.hole;
	}
//---

	// Keeps the wall collider of a tile in step with its data: made when a wall is set, removed when it goes.
	public void RefreshWall(TileData tileData)
	{
		if (wallObjects == null)
			return;

		int x = tileData.posX;
		int y = tileData.posY;
		GameObject wallObject = wallObjects[x, y];

		// The level's border holds like steel
		string wallName = "Wall" + tileData.wallMaterial;
		if (tileData.wallMaterial == "Border")
			wallName += "Steel";
		wallName += " (" + x + ", " + y + ")";

		if (IsWall(tileData))
		{
			if (wallObject == null)
			{
				wallObject = new GameObject(wallName);
				wallObject.tag = "Wall";
				wallObject.layer = 8;
				wallObject.transform.SetParent(wallsNest.transform, false);
				wallObject.transform.position = TilePosition(x, y);
				BoxCollider2D wallCollider = wallObject.AddComponent<BoxCollider2D>();
				wallCollider.size = new Vector2(tileSize, tileSize);
				wallObject.AddComponent<GraphUpdateScene>();
				wallObjects[x, y] = wallObject;
			}
			else
			{
				wallObject.name = wallName;
			}
		}
		else if (wallObject != null)
		{
			Destroy(wallObject);
			wallObjects[x, y] = null;
		}
	}
//---

	// Forces the walls to be brought up to date with the tile data again.
	public void DirtyWalls()
	{
		for (int x = 0; x < mapWidth; x++)
		{
			for (int y = 0; y < mapHeight; y++)
			{
				TileData tileData = tileArray[x, y];
				if (IsWall(tileData) != (wallObjects[x, y] != null))
					RefreshWall(tileData);
			}
		}
	}
//---

	public bool InLevel(TileData tileData)
	{
		if (tileData.posX <= 0 || tileData.posY <= 0 || tileData.posX >= mapWidth - 1 || tileData.posY >= mapHeight - 1)
			return false;

		if (chunkList.Count == 0)
			return true;

		Vector3 tilePos = TilePosition(tileData.posX, tileData.posY);
		for (int i = 0; i < chunkList.Count; i++)
		{
			if (chunkList[i] != null && chunkList[i].Contains(tilePos))
				return true;
		}
		return false;
	}
//---

	// A chunk goes with its tiles: what was built on them is cleared.
	public void RemoveChunk(Chunk chunk)
	{
		chunkList.Remove(chunk);
		for (int x = 0; x < mapWidth; x++)
		{
			for (int y = 0; y < mapHeight; y++)
			{
				if (!chunk.Contains(TilePosition(x, y)))
					continue;
				TileData tileData = tileArray[x, y];
				tileData.wallMaterialOffset = 0;
				tileData.wallMaterialOffsetTop = 0;
				tileData.wallFrontVariation = false;
				tileData.wallSide = string.Empty;
				tileData.isNearDoorGeneral = false;
				tileData.floorMaterial = string.Empty;
				tileData.floorMaterialOffset = 0;
				tileData.hole = false;
				tileData.wallMaterial = string.Empty;
				tilemapWalls.SetTile(x, y, 0, -1);
				tilemapFloors.SetTile(x, y, 0, -1);
				tilemapFloors2.SetTile(x, y, 0, -1);
			}
		}
	}
//---

	// The real object of that kind standing on the tile, if any (a solid one when blocking is asked for).
	ObjectReal ObjectOnTile(TileData tileData, string objectName, bool blockingOnly)
	{
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (objectReal == null || objectReal.destroyed)
				continue;
			if (objectName != null && objectReal.objectName != objectName)
				continue;
			if (blockingOnly && (objectReal.notRealObject || objectReal.OnFloor))
				continue;
			if (GetTileData(objectReal.tr.position) == tileData)
				return objectReal;
		}
		return null;
	}
//---

	bool AgentNear(Vector2 myPos, float range)
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent != null && !agent.dead && Vector2.Distance(agent.tr.position, myPos) < range)
				return true;
		}
		return false;
	}
//---

	public bool IsOverlapping(Vector2 myPos, string overlapType)
	{
		TileData tileData = GetTileData(myPos);
		switch (overlapType)
		{
			case "Wall":
				return IsWall(tileData);
			case "Anything":
				return IsWall(tileData) || tileData.hole || ObjectOnTile(tileData, null, true) != null || AgentNear(myPos, tileSize * 0.5f);
			default:
				return false;
		}
	}
//---

	public GameObject IsOverlappingObject(Vector2 myPos, string objectType, string objectName)
	{
		if (objectType != "ObjectReal")
			return null;

		ObjectReal objectReal = ObjectOnTile(GetTileData(myPos), objectName, false);
		if (objectReal != null)
			return objectReal.gameObject;
		return null;
	}
//---

	// The tile can be walked on: in the level, no wall, no pit.
	public bool PossibleToWalk(Agent agent, Vector3 myPos)
	{
		TileData tileData = GetTileData(myPos);
		return InLevel(tileData) && !IsWall(tileData) && !tileData.hole && ObjectOnTile(tileData, null, true) == null;
	}
//---

	// As PossibleToWalk, and out of every danger zone.
	public bool SafeToWalk(Agent agent, Vector3 myPos)
	{
		if (!PossibleToWalk(agent, myPos))
			return false;
		return !gc.spawnerMain.InDanger(myPos);
	}
//---

	bool FreeLocation(TileData tileData, bool checkObjects, bool checkDanger)
	{
		if (!InLevel(tileData) || tileData.wallMaterial != string.Empty || tileData.hole)
			return false;
		Vector3 tilePos = TilePosition(tileData.posX, tileData.posY);
		if (checkObjects && (ObjectOnTile(tileData, null, true) != null || AgentNear(tilePos, tileSize * 0.5f)))
			return false;
		if (checkDanger && gc.spawnerMain.InDanger(tilePos))
			return false;
		return true;
	}
//---

	// A free tile somewhere in the level.
	public Vector3 FindRandLocation(Agent agent)
	{
		float z = 0f;
		if (agent != null)
			z = agent.tr.position.z;

		for (int i = 0; i < 2000; i++)
		{
			TileData tileData = RandomLevelTile();
			if (tileData != null && FreeLocation(tileData, true, true))
			{
				Vector3 tilePos = TilePosition(tileData.posX, tileData.posY);
				return new Vector3(tilePos.x, tilePos.y, z);
			}
		}

		if (agent != null)
			return agent.tr.position;
		return Vector3.zero;
	}
//---

	TileData RandomLevelTile()
	{
		if (chunkList.Count == 0)
			return tileArray[Random.Range(1, mapWidth - 1), Random.Range(1, mapHeight - 1)];

		Chunk chunk = chunkList[Random.Range(0, chunkList.Count)];
		if (chunk == null)
			return null;
		float half = chunk.chunkSize * tileSize * 0.5f;
		Vector3 randPos = new Vector3(chunk.transform.position.x + Random.Range(-half, half), chunk.transform.position.y + Random.Range(-half, half), 0f);
		return GetTileData(randPos);
	}
//---

	// A free tile between minDistance and maxDistance from the location; the location itself when there is none.
	public Vector3 FindLocationNearLocation(Vector3 myPos, Agent agent, float minDistance, float maxDistance, bool checkObjects, bool checkDanger)
	{
		for (int i = 0; i < 60; i++)
		{
			float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
			float distance = Random.Range(minDistance, maxDistance);
			Vector3 tryPos = new Vector3(myPos.x + Mathf.Cos(angle) * distance, myPos.y + Mathf.Sin(angle) * distance, myPos.z);
			if (FreeLocation(GetTileData(tryPos), checkObjects, checkDanger))
				return tryPos;
		}

		// Then the nearest free tile, ring by ring
		TileData startTile = GetTileData(myPos);
		for (int ring = 1; ring <= 10; ring++)
		{
			for (int x = startTile.posX - ring; x <= startTile.posX + ring; x++)
			{
				for (int y = startTile.posY - ring; y <= startTile.posY + ring; y++)
				{
					if (Mathf.Abs(x - startTile.posX) != ring && Mathf.Abs(y - startTile.posY) != ring)
						continue;
					if (OnMap(x, y) && FreeLocation(tileArray[x, y], checkObjects, checkDanger))
					{
						Vector3 tilePos = TilePosition(x, y);
						return new Vector3(tilePos.x, tilePos.y, myPos.z);
					}
				}
			}
		}
		return myPos;
	}
//---

	// A wall tile is knocked down: the tile is cleared, its collider goes, and what hung on it or sat in it goes too.
	public void DestroyWallTileAtPosition(float x, float y, bool spawnParticles, Agent causerAgent)
	{
		Vector3 wallPos = new Vector3(x, y, 0f);
		TileData tileData = GetTileData(wallPos);
		if (!IsWall(tileData))
			return;

		tilemapWalls.SetTile(tileData.posX, tileData.posY, 0, -1);
		tileData.wallMaterialOffset = 0;
		tileData.wallMaterialOffsetTop = 0;
		tileData.wallFrontVariation = false;
		tileData.wallMaterial = string.Empty;

		if (spawnParticles)
			gc.spawnerMain.SpawnParticleEffect("WallDestroy", TilePosition(tileData.posX, tileData.posY));

		// Objects fixed to this wall fall with it
		if (tileData.isNearDoorGeneral)
		{
			tileData.isNearDoorGeneral = false;
			List<ObjectReal> objectList = new List<ObjectReal>(gc.objectRealList);
			for (int i = 0; i < objectList.Count; i++)
			{
				ObjectReal objectReal = objectList[i];
				if (objectReal != null && objectReal.attachedToWall && BehindTile(objectReal) == tileData)
					objectReal.DestroyMe(causerAgent);
			}
		}

		DestroyDoorsWindowsNearWalls(x, y, causerAgent);
	}
//---

	// The wall tile a wall-attached object hangs on.
	TileData BehindTile(ObjectReal objectReal)
	{
		TileData tileData = GetTileData(objectReal.tr.position);
		int x = tileData.posX;
		int y = tileData.posY;
		switch (objectReal.direction)
		{
			case "W":
				x += 1;
				break;
			case "E":
				x -= 1;
				break;
			case "S":
				y += 1;
				break;
			case "N":
				y -= 1;
				break;
		}
		if (!OnMap(x, y))
			return null;
		return tileArray[x, y];
	}
//---

	// Doors and windows standing in or beside a wall tile that went are destroyed.
	public void DestroyDoorsWindowsNearWalls(float x, float y, Agent causerAgent)
	{
		TileData wallTile = GetTileData(new Vector3(x, y, 0f));
		List<ObjectReal> objectList = new List<ObjectReal>(gc.objectRealList);
		for (int i = 0; i < objectList.Count; i++)
		{
			ObjectReal objectReal = objectList[i];
			if (objectReal == null || (objectReal.objectName != "Door" && objectReal.objectName != "Window"))
				continue;

			// A door or window stands in its tile's gap, though shifted from the tile's centre
			Vector3 objectPos = objectReal.startingPosition;
			if (objectPos == Vector3.zero)
				objectPos = objectReal.tr.position;
			TileData tileData = GetTileData(objectPos);
			int distX = Mathf.Abs(tileData.posX - wallTile.posX);
			int distY = Mathf.Abs(tileData.posY - wallTile.posY);
			if (distX + distY <= 1)
				objectReal.DestroyMe(causerAgent);
		}
	}
}
