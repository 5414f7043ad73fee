/*
 * Tests that spawner components placed under a chunk turn into level content when spawn is called:
 * objects registered in the game controller's lists and dictionaries, walls and pits written into
 * the tile data, and numbered patrol points. Each test boots a game, builds a chunk beside the
 * booted room and places spawners through the helpers using tile coordinates. It then calls spawn
 * and usually runs one EngineLoop frame, after which the spawners themselves are checked as gone.
 * Objects are found again by their starting position, which keeps the spawner's tile centre even
 * when the object itself is nudged off it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Section H: the level's spawners, placed in a chunk as a level chunk holds them and turned into content by spawn.
public class SpawnerTests
{
	// A chunk of 16 x 16 tiles beside the booted level's room: tiles 24 to 39 on both axes.
	static Chunk MakeChunk()
	{
		GameObject chunkObject = new GameObject("Chunk");
		// 20.48 is 32 tiles of 0.64, the middle of tiles 24 to 39 that the chunk covers.
		chunkObject.transform.position = new Vector3(20.48f, 20.48f, 0f);
		return chunkObject.AddComponent<Chunk>();
	}

	/// <summary>
	/// Gives the centre of tile (x, y) in world units at 0.64 per tile. For example, Tile(28, 35)
	/// is (18.24, 22.72).
	/// </summary>
	static Vector3 Tile(int x, int y)
	{
		return new Vector3(x * 0.64f + 0.32f, y * 0.64f + 0.32f, 0f);
	}

	/// <summary>
	/// Parents the spawner to the chunk before setting its world position and scale, then adds the
	/// component of type T. The returned spawner already sits in place when the caller sets its
	/// fields.
	/// </summary>
	static T Place<T>(Chunk chunk, Vector3 position, Vector3 scale) where T : Spawner
	{
		GameObject spawnerObject = new GameObject(typeof(T).Name);
		spawnerObject.transform.SetParent(chunk.transform);
		spawnerObject.transform.position = position;
		spawnerObject.transform.localScale = scale;
		return spawnerObject.AddComponent<T>();
	}

	// A wall spawner covering the tiles from (x0, y0) to (x1, y1), its tile sprite scaled over them.
	static SpawnerWall PlaceWall(Chunk chunk, string wallName, int x0, int y0, int x1, int y1)
	{
		// The position is the midpoint of the two corner tile centres and the scale is the tile
		// count on each axis. The row from (24, 36) to (38, 36) sits at Tile(31, 36) with scale
		// (15, 1, 1).
		SpawnerWall spawner = Place<SpawnerWall>(chunk, (Tile(x0, y0) + Tile(x1, y1)) / 2f, new Vector3(x1 - x0 + 1, y1 - y0 + 1, 1f));
		spawner.type = wallName;
		return spawner;
	}

	static SpawnerWall Wall(Chunk chunk, string wallName, int x0, int y0, int x1, int y1)
	{
		SpawnerWall spawner = PlaceWall(chunk, wallName, x0, y0, x1, y1);
		// Spawning here writes the wall into the tile data at once, so objects spawned after it
		// already see the wall beside them.
		spawner.spawn(wallName);
		return spawner;
	}

	/// <summary>
	/// Spawns one object through a fresh single-tile spawner. It returns the newest object of that
	/// name whose starting position is this tile's centre, or null when none was made, which the
	/// tests read as a called-off spawn.
	/// </summary>
	static ObjectReal Spawn(GameController gc, Chunk chunk, string objectName, int x, int y, string direction = "", int extraVar = 0)
	{
		SpawnerObject spawner = Place<SpawnerObject>(chunk, Tile(x, y), Vector3.one);
		spawner.direction = direction;
		spawner.extraVar = extraVar;
		spawner.spawn(objectName);
		return gc.objectRealList.LastOrDefault(o => o.objectName == objectName && o.startingPosition == Tile(x, y));
	}

	/// <summary>
	/// The first chair goes through a hand-made spawner, so its ownerID and startingChunk, and the
	/// chunk's sector and function type, can be checked as carried onto the object.
	/// </summary>
	[Fact]
	public void AnObjectSpawnerPutsItsObjectInTheLevelAndGoes()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();
		chunk.sector = 2;
		chunk.functionType = "Bar";
		Wall(chunk, "Normal", 24, 36, 38, 36);
		SpawnerObject spawner = Place<SpawnerObject>(chunk, Tile(28, 35), Vector3.one);
		spawner.direction = string.Empty;
		spawner.ownerID = 3;
		spawner.startingChunk = 1;

		spawner.spawn("Chair");
		ObjectReal bars = Spawn(gc, chunk, "Bars", 30, 30);
		// levelShape becomes 2 only before the crate, whose spawner keeps its default ownerID, yet
		// the crate is asserted to get owner 1.
		gc.levelShape = 2;
		ObjectReal crate = Spawn(gc, chunk, "Crate", 32, 30);
		EngineLoop.Frame();

		ObjectReal chair = gc.objectRealList.Single(o => o.objectName == "Chair" && o.startingChunkReal == chunk);
		Assert.Same(chair, gc.objectRealDic[chair.objectRealID]);
		Assert.Same(chair, gc.playfieldObjectDic[chair.UID]);
		Assert.Equal("Chair (" + chair.UID + ")", chair.name);
		Assert.Same(gc.objectRealsNest.transform, chair.tr.parent);
		Assert.Equal(3, chair.owner);
		Assert.Equal(1, chair.startingChunk);
		Assert.Equal(2, chair.startingSector);
		Assert.Equal("Bar", chair.chunkFunctionType);
		Assert.Equal(Tile(28, 35), chair.startingPosition);
		// The chair was given no direction and sits under the wall row 36, so it faces "S".
		Assert.Equal("S", chair.direction);
		// Depth follows height: z is -2 plus one thousandth of y, so a y of 20 gives a z of -1.98.
		Assert.Equal(-2f + chair.tr.position.y / 1000f, chair.tr.position.z, 5);
		Assert.Equal(new Vector2(0.56f, 0.64f), ((BoxCollider2D)bars.objectHitbox).size);
		Assert.Equal(1, crate.owner);
		Assert.Equal("Object", spawner.spawnerType);
		Assert.True(spawner.spawned);
		// Unity's overloaded == reports a destroyed component as null, so this checks the spawner
		// removed itself within the frame.
		Assert.True(spawner == null);
		Assert.Empty(EngineLoop.errors);
	}

	/// <summary>
	/// Cuts a door and a window into a stone row and a wooden column. extraVar 1 on a door gives a
	/// locked door, while extraVar 2 gives an unlocked DoorNoEntry.
	/// </summary>
	[Fact]
	public void ADoorAndAWindowSpawnedInWallsAreWiredToTheirHelpersAndTiles()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();
		Wall(chunk, "Normal", 24, 36, 38, 36);
		Wall(chunk, "Wood", 24, 25, 24, 35);

		Door door = (Door)Spawn(gc, chunk, "Door", 31, 36, "S", 1);
		Window window = (Window)Spawn(gc, chunk, "Window", 24, 32, "E");
		Door noEntry = (Door)Spawn(gc, chunk, "Door", 33, 36, "N", 2);
		EngineLoop.Frame();

		Assert.Same(door, door.doorHelper.door);
		Assert.Same(door, door.doorHelper2.door);
		Assert.Equal("DoorHelper (" + door.UID + ")", door.doorHelper.name);
		// The first helper sits on the tile south of the door, row 35, and the second on the
		// door's own tile, row 36.
		Assert.Equal(Tile(31, 35).y, door.doorHelper.tr.position.y, 3);
		Assert.Equal(Tile(31, 36).y, door.doorHelper2.tr.position.y, 3);
		Assert.Equal(new Vector2(0.64f, 0.4f), door.objectCollider.size);
		Assert.True(door.locked);
		Assert.Equal(50, door.damageThreshold);
		// The door replaces the wall on its own tile only: (31, 36) reads "Door" and stops
		// counting as wall, while (30, 36) beside it is still wall.
		Assert.Equal("Door", gc.tileInfo.tileArray[31, 36].wallMaterial);
		Assert.False(gc.tileInfo.IsOverlapping(Tile(31, 36), "Wall"));
		Assert.True(gc.tileInfo.IsOverlapping(Tile(30, 36), "Wall"));

		Assert.Equal("DoorNoEntry", noEntry.doorType);
		Assert.Equal("DoorNoEntry", noEntry.spr.CurrentSprite.name);
		Assert.False(noEntry.locked);

		Assert.Same(window, window.windowHelper.window);
		Assert.Equal("E", window.windowHelperDir);
		// The east-facing window's helper is one tile east, at column 25. The window is lifted
		// 0.28 above its tile centre, takes the WindowNS sprite and copies the wood material of
		// the wall it replaced.
		Assert.Equal(Tile(25, 32).x, window.windowHelper.tr.position.x, 3);
		Assert.Equal(Tile(24, 32).y + 0.28f, window.tr.position.y, 3);
		Assert.Equal("WindowNS", window.spr.CurrentSprite.name);
		Assert.Equal("Wood", window.wallMaterial);
		Assert.Equal("Window", gc.tileInfo.tileArray[24, 32].wallMaterial);
		Assert.Empty(EngineLoop.errors);
	}

	/// <summary>
	/// Builds a closed room from walls on rows 24 and 36 and on columns 24 and 38. An object given
	/// no direction faces away from the wall beside it, and the crate at (31, 30), beside no wall,
	/// gets "S".
	/// </summary>
	[Fact]
	public void ObjectsFaceAwayFromTheWallBesideThemAndTheChunkTurnsAGivenFacing()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();
		Wall(chunk, "Normal", 24, 36, 38, 36);
		Wall(chunk, "Normal", 24, 24, 38, 24);
		Wall(chunk, "Normal", 24, 25, 24, 35);
		Wall(chunk, "Normal", 38, 25, 38, 35);

		Assert.Equal("S", Spawn(gc, chunk, "Chair", 30, 35).direction);
		Assert.Equal("N", Spawn(gc, chunk, "Chair", 30, 25).direction);
		ObjectReal chairE = Spawn(gc, chunk, "Chair", 25, 30);
		Assert.Equal("E", chairE.direction);
		Assert.Equal("ChairE", chairE.spr.CurrentSprite.name);
		Assert.Equal("W", Spawn(gc, chunk, "Chair", 37, 30).direction);
		ObjectReal bedW = Spawn(gc, chunk, "Bed", 37, 28);
		Assert.Equal("W", bedW.direction);
		// A west-facing bed is drawn mirrored, with an x scale of -1.
		Assert.Equal(-1f, bedW.tr.localScale.x);
		Assert.Equal("S", Spawn(gc, chunk, "Crate", 31, 30).direction);

		// With chunkRotate 1, a given "N" comes out as "W". The rotation is reset to 0 before
		// chunkDirX "Reverse" turns "E" into "W" and mirrors the crate.
		chunk.chunkRotate = 1;
		Assert.Equal("W", Spawn(gc, chunk, "Computer", 30, 28, "N").direction);
		chunk.chunkRotate = 0;
		chunk.chunkDirX = "Reverse";
		ObjectReal crate = Spawn(gc, chunk, "Crate", 30, 27, "E");
		Assert.Equal("W", crate.direction);
		Assert.Equal(-1f, crate.tr.localScale.x);
	}

	/// <summary>
	/// Each kind moves its own distance off its tile centre: the chair 0.24 up under the row-36
	/// wall, the bed 0.12 and the ammo dispenser 0.2 left beside the column-24 wall, and the stool
	/// 0.16 up beside the row-24 wall. The crate at (32, 30) is beside no wall and stays centred.
	/// </summary>
	[Fact]
	public void ObjectsAreNudgedTowardTheWallsBesideThem()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();
		Wall(chunk, "Normal", 24, 36, 38, 36);
		Wall(chunk, "Normal", 24, 24, 38, 24);
		Wall(chunk, "Normal", 24, 25, 24, 35);

		Assert.Equal(Tile(30, 35).y + 0.24f, Spawn(gc, chunk, "Chair", 30, 35).tr.position.y, 3);
		Assert.Equal(Tile(25, 30).x - 0.12f, Spawn(gc, chunk, "Bed", 25, 30).tr.position.x, 3);
		Assert.Equal(Tile(25, 32).x - 0.2f, Spawn(gc, chunk, "AmmoDispenser", 25, 32).tr.position.x, 3);
		Assert.Equal(Tile(30, 25).y + 0.16f, Spawn(gc, chunk, "BarStool", 30, 25).tr.position.y, 3);
		Assert.Equal(Tile(32, 30).y, Spawn(gc, chunk, "Crate", 32, 30).tr.position.y, 3);
	}

	[Fact]
	public void NoMoreObjectsOfAKindSpawnThanItsMaxCount()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();
		// The crate prefab loaded from Resources gets maxCount 2 before any crate spawns, so only
		// two of the three crate spawners make a crate.
		Resources.Load<GameObject>("Crate").GetComponent<ObjectReal>().maxCount = 2;

		Spawn(gc, chunk, "Crate", 30, 30);
		Spawn(gc, chunk, "Crate", 31, 30);
		Spawn(gc, chunk, "Crate", 32, 30);
		EngineLoop.Frame();

		Assert.Equal(2, gc.objectRealList.Count(o => o.objectName == "Crate"));
		// The spawner that made nothing still leaves the chunk after the frame, as do the other
		// two.
		Assert.Equal(0, chunk.transform.childCount);
	}

	[Fact]
	public void ASpawnIsCalledOffWhenTheObjectMustNotSpawnIsWalledInOrIsNotChosen()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();
		// Walls at columns 25 and 27 leave column 26 as a one-tile gap between them. The air
		// conditioner is refused in that gap but taken at column 28.
		Wall(chunk, "Normal", 25, 25, 25, 35);
		Wall(chunk, "Normal", 27, 25, 27, 35);
		Resources.Load<GameObject>("Bathtub").GetComponent<ObjectReal>().dontSpawn = true;
		Resources.Load<GameObject>("BarStool").GetComponent<ObjectReal>().spawnChanceSpecial = true;
		// The counts are taken before the spawns, so each registry is checked to grow by exactly
		// the one air conditioner.
		int objects = gc.objectRealList.Count;
		int playfieldObjects = gc.playfieldObjectDic.Count;

		Assert.Null(Spawn(gc, chunk, "Bathtub", 30, 30));
		Assert.Null(Spawn(gc, chunk, "AirConditioner", 26, 30));
		Assert.NotNull(Spawn(gc, chunk, "AirConditioner", 28, 30));
		Assert.Equal(objects + 1, gc.objectRealList.Count);
		Assert.Equal(objects + 1, gc.objectRealDic.Count);
		Assert.Equal(playfieldObjects + 1, gc.playfieldObjectDic.Count);

		int stools = 0;
		// BarStool has spawnChanceSpecial set, so of 60 stools placed over columns 29 to 38 (i %
		// 10) and rows 26 to 31 (i / 10), some but not all must appear.
		for (int i = 0; i < 60; i++)
		{
			if (Spawn(gc, chunk, "BarStool", 29 + i % 10, 26 + i / 10) != null)
				stools++;
		}
		Assert.InRange(stools, 1, 59);
		// With curLevel set to five floors' worth of levels, all ten stools on row 33 spawn.
		gc.sessionDataBig.curLevel = 5 * LoadLevel.levelsPerFloor;
		for (int i = 0; i < 10; i++)
			Assert.NotNull(Spawn(gc, chunk, "BarStool", 29 + i, 33));

		EngineLoop.Frame();
		Assert.DoesNotContain(gc.objectRealsNest.GetComponentsInChildren<ObjectReal>(), o => o.objectName == "Bathtub");
		Assert.Single(gc.objectRealList, o => o.objectName == "AirConditioner");
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AnObjectSpawnerOffTheMapLogsItAndLeavesNothing()
	{
		GameController gc = Boot.Game();
		// The far chunk and its spawner at (101.6, 101.6) lie beyond the booted map. The spawn
		// makes no object and logs an error containing "out of bounds", but the spawner is still
		// destroyed.
		GameObject farObject = new GameObject("Chunk");
		farObject.transform.position = new Vector3(102.4f, 102.4f, 0f);
		Chunk far = farObject.AddComponent<Chunk>();
		SpawnerObject spawner = Place<SpawnerObject>(far, new Vector3(101.6f, 101.6f, 0f), Vector3.one);
		spawner.direction = string.Empty;

		spawner.spawn("AirConditioner");
		EngineLoop.Frame();

		Assert.DoesNotContain(gc.objectRealList, o => o.objectName == "AirConditioner");
		Assert.Contains(EngineLoop.errors, e => e.Contains("out of bounds"));
		Assert.True(spawner == null);
	}

	[Fact]
	public void AWallSpawnerPaintsItsRectangleInTheLevelsTheme()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();

		// The wood rectangle is spawned before levelTheme becomes 3, and the steel, normal and
		// border walls after it; each is checked for its own material and offsets.
		SpawnerWall spawner = Wall(chunk, "Wood", 26, 26, 28, 27);
		gc.levelTheme = 3;
		Wall(chunk, "Steel", 30, 26, 30, 29);
		Wall(chunk, "Normal", 32, 26, 32, 26);
		Wall(chunk, "Border", 34, 26, 34, 26);
		EngineLoop.Frame();

		// Every tile of the 3 by 2 rectangle from (26, 26) to (28, 27) gets the material, its
		// offset, the same tile in the walls tilemap, and a wall collider.
		for (int x = 26; x <= 28; x++)
		{
			for (int y = 26; y <= 27; y++)
			{
				Assert.Equal("Wood", gc.tileInfo.tileArray[x, y].wallMaterial);
				Assert.Equal(36, gc.tileInfo.tileArray[x, y].wallMaterialOffset);
				Assert.Equal(36, gc.tileInfo.tilemapWalls.GetTile(x, y, 0));
				Assert.True(gc.tileInfo.IsOverlapping(Tile(x, y), "Wall"));
			}
		}
		// The tiles just outside the rectangle, (29, 26) and (26, 28), get no material.
		Assert.Equal("", gc.tileInfo.tileArray[29, 26].wallMaterial);
		Assert.Equal("", gc.tileInfo.tileArray[26, 28].wallMaterial);
		Assert.Equal("Steel", gc.tileInfo.tileArray[30, 29].wallMaterial);
		Assert.Equal(204, gc.tileInfo.tileArray[30, 29].wallMaterialOffset);
		Assert.Equal(917, gc.tileInfo.tileArray[30, 29].wallMaterialOffsetTop);
		Assert.Equal(156, gc.tileInfo.tileArray[32, 26].wallMaterialOffset);
		Assert.Equal(228, gc.tileInfo.tileArray[34, 26].wallMaterialOffset);
		Assert.True(gc.tileInfo.tileArray[34, 26].wallFrontVariation);
		Assert.Equal("Wall", spawner.spawnerType);
		Assert.True(spawner == null);
	}

	[Fact]
	public void AnOptionalWallStandsInAboutHalfTheLevels()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();

		int standing = 0;
		for (int i = 0; i < 28; i++)
		{
			// Places 28 single-tile walls over columns 25 to 38 and rows 29 and 30. extraVar 1
			// makes each one optional, and standing walls are counted from the tile data right
			// after each spawn.
			int x = 25 + i % 14;
			int y = 29 + i / 14;
			SpawnerWall spawner = PlaceWall(chunk, "Normal", x, y, x, y);
			spawner.extraVar = 1;
			spawner.spawn("Normal");
			if (gc.tileInfo.tileArray[x, y].wallMaterial == "Normal")
				standing++;
		}
		EngineLoop.Frame();

		// Some but not all of the optional walls stand, and all 28 spawners are gone after the
		// frame.
		Assert.InRange(standing, 1, 27);
		Assert.Equal(0, chunk.transform.childCount);
	}

	[Fact]
	public void BorderWallsOnAHoleLevelBecomePitsTrimmedAtTheChunkEdges()
	{
		GameController gc = Boot.Game();
		gc.holeLevel = true;
		Chunk chunk = MakeChunk();

		// On a hole level, border walls turn into pits. chunkE and chunkNE flag the two spawners
		// as lying on the chunk's east edge and north-east corner.
		SpawnerWall edge = PlaceWall(chunk, "Border", 26, 26, 29, 28);
		edge.chunkE = true;
		edge.spawn("Border");
		SpawnerWall corner = PlaceWall(chunk, "Border", 26, 30, 29, 32);
		corner.chunkNE = true;
		corner.spawn("Border");
		EngineLoop.Frame();

		// Inside the edge rectangle, (28, 27) becomes a hole with a "Hole" floor and no wall. The
		// rectangle's east column at (29, 27) stays a wall and gets a tile in the second floor
		// tilemap.
		TileData pit = gc.tileInfo.tileArray[28, 27];
		Assert.True(pit.hole);
		Assert.Equal("Hole", pit.floorMaterial);
		Assert.Equal(192, pit.floorMaterialOffset);
		Assert.Equal(1, gc.tileInfo.tilemapFloors.GetTile(28, 27, 0));
		Assert.False(gc.tileInfo.IsOverlapping(Tile(28, 27), "Wall"));
		Assert.False(gc.tileInfo.tileArray[29, 27].hole);
		Assert.True(gc.tileInfo.IsOverlapping(Tile(29, 27), "Wall"));
		Assert.Equal(1, gc.tileInfo.tilemapFloors2.GetTile(29, 27, 0));

		Hole[] holes = gc.holesNest.GetComponentsInChildren<Hole>();
		Assert.Equal(3, holes.Length);
		BoxCollider2D edgeHole = holes[0].GetComponent<BoxCollider2D>();
		// The edge pit's collider is two tiles narrower than the 4-wide rectangle, 2.56 - 1.28 =
		// 1.28, and 0.48 shorter than its 3 rows, 1.92 - 0.48 = 1.44.
		Assert.Equal(4 * 0.64f - 0.64f - 0.64f, edgeHole.size.x, 3);
		Assert.Equal(3 * 0.64f - 0.48f, edgeHole.size.y, 3);
		// The two spawners yield three Hole objects and three floor penalties. InDanger is true
		// inside the first pit and false at (29, 29), a tile in neither rectangle.
		Assert.Equal(3, gc.floorPenaltiesDic.Count);
		Assert.True(gc.spawnerMain.InDanger(Tile(27, 27)));
		Assert.False(gc.spawnerMain.InDanger(Tile(29, 29)));
	}

	[Fact]
	public void ABorderWallOfAnotherChunkOnAHoleLevelStaysAWallWithoutAPit()
	{
		GameController gc = Boot.Game();
		gc.holeLevel = true;
		Chunk chunk = MakeChunk();
		// This is the same edge spawner as above but with startingChunk 2. It stays a wall, makes
		// no pit or Hole object, and still removes itself.
		SpawnerWall spawner = PlaceWall(chunk, "Border", 26, 26, 29, 28);
		spawner.startingChunk = 2;
		spawner.chunkE = true;

		spawner.spawn("Border");
		EngineLoop.Frame();

		Assert.True(gc.tileInfo.IsOverlapping(Tile(27, 27), "Wall"));
		Assert.False(gc.tileInfo.tileArray[27, 27].hole);
		Assert.Empty(gc.holesNest.GetComponentsInChildren<Hole>());
		Assert.True(spawner == null);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void APatrolPointSpawnerLeavesANumberedPatrolPoint()
	{
		GameController gc = Boot.Game();
		Chunk chunk = MakeChunk();
		// The patrol point keeps the spawner's patrol and point numbers, chunk and tile. It is
		// placed at z -0.7, named with its UID and registered in playfieldObjectDic under that
		// UID.
		SpawnerPatrolPoint spawner = Place<SpawnerPatrolPoint>(chunk, Tile(30, 30), Vector3.one);
		spawner.patrolNum = 2;
		spawner.pointNum = 3;
		spawner.startingChunk = 1;

		spawner.spawn(string.Empty);
		EngineLoop.Frame();

		PatrolPoint point = gc.patrolPointsNest.GetComponentsInChildren<PatrolPoint>().Single(p => p.patrolNum == 2);
		Assert.Equal(3, point.pointNum);
		Assert.Equal(1, point.startingChunk);
		Assert.Equal(Tile(30, 30), point.startingPosition);
		Assert.Equal(new Vector3(Tile(30, 30).x, Tile(30, 30).y, -0.7f), point.transform.position);
		Assert.Equal("PatrolPoint (" + point.UID + ")", point.name);
		Assert.Same(point, gc.playfieldObjectDic[point.UID]);
		Assert.Equal("PatrolPoint", spawner.spawnerType);
		Assert.True(spawner == null);
	}
}
