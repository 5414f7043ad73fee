using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Starts levels: the level's contents through the spawners, the players (spawned by SpawnerMain) with their GUI,
// cameras and controls. Moves on to the next level, or back to the start of a run.
public class LoadLevel : MonoBehaviour
{
	private GameController gc;

	/// <summary>
	/// Levels 1 and 2 are floor 1, levels 3 and 4 are floor 2.
	/// </summary>
	public const int levelsPerFloor = 2;

	public GameObject patrolPointPrefab;

	// What this class made for the level and for the players, taken down again by the next level or a restart.
	private List<GameObject> levelObjects = new List<GameObject>();
	private List<GameObject> playerObjects = new List<GameObject>();

	/// <summary>
	/// Indexed by player number minus one. There are two entries, so NextLevel supports at most two
	/// players.
	/// </summary>
	private Vector3[] playerStartPositions = { new Vector3(2.88f, 2.88f, 0f), new Vector3(3.52f, 2.88f, 0f) };

	void Awake()
	{
		gc = GameController.gameController;
		patrolPointPrefab = Resources.Load<GameObject>("PatrolPoint");
	}
//---

	// A new run's first level (the boot, and every restart): the level, then the players.
	public void StartLevel()
	{
		SetUpLevel();
		SpawnPlayers();
		gc.loadComplete = true;
	}
//---

	// The level's end: the players stop, and their stats screens show the level's numbers (Continue moves on).
	public IEnumerator NextLevelDelayed()
	{
		// Fade out, wait one second, then mark the level finished.
		gc.mainGUI.fader.GetComponent<Animator>().Play("FadeOut");
		yield return new WaitForSeconds(1f);
		gc.finishedLevel = true;
		foreach (Agent player in gc.playerAgentList)
		{
			player.stopTime = true;
			StatsScreen statsScreenScript = player.mainGUI.statsScreenScript;
			statsScreenScript.agent = player;
			statsScreenScript.dontChangeStats = false;
			statsScreenScript.gavePoints = false;
			statsScreenScript.firstTimeNormal = true;
			statsScreenScript.timeToNextStep = 0f;
			statsScreenScript.instructionText.gameObject.SetActive(true);
			player.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 1f;
		}
	}
//---

	// The next level of the run: the level's stats go into the run's, the old level goes, the new one comes, and the
	// players are put at its start.
	public void NextLevel()
	{
		// Taken before SetUpLevel increments curLevel.
		int finishedFloor = Floor(gc.sessionDataBig.curLevel);

		// This must run before ResetStats, or the level's numbers are lost.
		foreach (Agent player in gc.playerAgentList)
			AddToEndStats(player.isPlayer);
		ResetStats();

		// A follower that can go between levels (a clone) goes with its leader
		List<Agent> travellers = gc.agentList.FindAll(agent => agent.isPlayer == 0 && agent.canGoBetweenLevels && !agent.dead && agent.employer != null);
		gc.agentList.RemoveAll(travellers.Contains);
		ClearLevel();
		SetUpLevel();

		int newFloor = Floor(gc.sessionDataBig.curLevel);
		// Finishing level 2 (floor 1) for level 3 (floor 2) unlocks CompleteFloor1 and Floor2.
		if (newFloor != finishedFloor)
		{
			gc.unlocks.DoUnlock("CompleteFloor" + finishedFloor, "Achievement");
			gc.unlocks.DoUnlock("Floor" + newFloor, "Floor");
		}

		gc.finishedLevel = false;
		gc.finishedLevelPlayer = null;
		gc.playerControl.cantPressButtons = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent player = gc.playerAgentList[i];
			player.stopTime = false;
			player.fakeDead = false;
			player.finishedLevel = false;
			player.tr.position = playerStartPositions[i];
			player.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
			// As in a newly loaded level: no menu open, and the (hidden) stats screen follows the level's numbers again
			player.mainGUI.HideScrollingMenu();
			player.mainGUI.statsScreen.SetActive(true);
			player.mainGUI.statsScreenScript.dontChangeStats = false;
		}
		foreach (Agent traveller in travellers)
		{
			gc.agentList.Add(traveller);
			gc.playfieldObjectDic[traveller.UID] = traveller;
			// Lands one tile east of its employer, so the employer must still exist here.
			traveller.Teleport(traveller.employer.tr.position + new Vector3(TileInfo.tileSize, 0f, 0f));
		}
		gc.loadComplete = true;
	}
//---

	// Back to the start of a run (0: after dying; 201: the demo starting over): a new run on the first level (or the one
	// given), with new players.
	public void RestartGame(int restartType, int startLevel = 0)
	{
		// The deaths so far are kept with the unlocks
		gc.unlocks.SaveUnlockData();

		ClearLevel();
		ClearPlayers();
		ResetStats();

		SessionData sessionData = gc.sessionData;
		for (int i = 0; i < sessionData.endStats.Length; i++)
			sessionData.endStats[i] = new EndStats();
		sessionData.skillLevel = new int[3];
		sessionData.skillPoints = new int[3];
		sessionData.nextLevelFeeling = string.Empty;
		gc.syringesIdentified.Clear();
		gc.syringeReferences.Clear();
		// SetUpLevel increments this first, so the default start of 0 plays level 1.
		gc.sessionDataBig.curLevel = startLevel;

		gc.finishedLevel = false;
		gc.finishedLevelPlayer = null;
		gc.ghostPlayer = null;
		gc.splitScreen = false;
		gc.mainTimeScale = gc.selectedTimeScale;

		StartLevel();
	}
//---

	private int Floor(int level)
	{
		// Floor(1) = Floor(2) = 1 and Floor(3) = 2. Integer division truncates toward zero, so
		// level 0 also gives floor 1.
		return (level - 1) / levelsPerFloor + 1;
	}
//---

	// The level's number, floor and feeling, and its contents.
	private void SetUpLevel()
	{
		gc.loadComplete = false;
		gc.timeSinceLoad = 0f;
		gc.sessionDataBig.curLevel++;
		int level = gc.sessionDataBig.curLevel;
		int floor = Floor(level);
		// Level 3 gives floor 2 and the suffix " 2-1". Floors past 5 reuse the Floor5 name but
		// keep their own number, and levelTheme stays within 0 to 4.
		gc.floorName = gc.nameDB.GetName("Floor" + Mathf.Clamp(floor, 1, 5), "Unlock") + " " + floor + "-" + ((level - 1) % levelsPerFloor + 1);
		gc.levelTheme = Mathf.Clamp(floor - 1, 0, 4);
		gc.splitScreenMode = gc.sessionDataBig.splitScreenMode;
		gc.sessionData.nextLevelFeeling = string.Empty;

		// Refilled only when no syringe references exist, as after RestartGame clears them, so
		// colours carry over between levels of a run.
		if (gc.syringeReferences.Count == 0)
		{
			gc.syringeColorsAvailable.Clear();
			gc.syringeColorsAvailable.AddRange(new string[] { "Red", "Blue", "Green", "Yellow", "Purple", "Orange", "Pink",
				"Cyan", "White", "Black", "Brown", "Grey", "Lime", "Teal", "Magenta", "Gold" });
		}

		StartAudio();
		BuildLevel();
	}
//---

	// Each level has its own sound player, which picks the level's track from the run's playlist.
	private void StartAudio()
	{
		if (gc.audioHandler != null)
		{
			gc.audioHandler.StopAllSounds();
			// DestroyImmediate removes the old handler now, not at the end of the frame, before
			// the new one starts music.
			DestroyImmediate(gc.audioHandler.gameObject);
		}
		GameObject audioObject = new GameObject("AudioHandler");
		gc.musicPlayer = audioObject.AddComponent<AudioSource>();
		gc.audioHandler = audioObject.AddComponent<AudioHandler>();
		gc.audioHandler.MusicLoad();
		gc.audioHandler.MusicPlay();
	}
//---

	// The level's contents, made as a level chunk does: a room of 16 x 16 tiles, its spawners spawning its walls,
	// its objects and a patrol route.
	private void BuildLevel()
	{
		GameObject chunkObject = new GameObject("Chunk");
		// The room spans 0 to 10.24, which is 16 tiles of 0.64. The side walls are 8.96 tall
		// (10.24 minus two 0.64 strips) and fit between the top and bottom walls.
		chunkObject.transform.position = new Vector3(5.12f, 5.12f, 0f);
		Chunk chunk = chunkObject.AddComponent<Chunk>();
		levelObjects.Add(chunkObject);

		List<Spawner> spawners = new List<Spawner>();
		List<string> spawnNames = new List<string>();

		// The border walls
		AddWallSpawner(chunk, spawners, spawnNames, "Border", new Vector3(5.12f, 0.32f, 0f), new Vector3(10.24f, 0.64f, 0f));
		AddWallSpawner(chunk, spawners, spawnNames, "Border", new Vector3(5.12f, 9.92f, 0f), new Vector3(10.24f, 0.64f, 0f));
		AddWallSpawner(chunk, spawners, spawnNames, "Border", new Vector3(0.32f, 5.12f, 0f), new Vector3(0.64f, 8.96f, 0f));
		AddWallSpawner(chunk, spawners, spawnNames, "Border", new Vector3(9.92f, 5.12f, 0f), new Vector3(0.64f, 8.96f, 0f));

		// Two empty rooms east of it, walled the same way: floor far from the start, where teleporters land
		for (int i = 1; i <= 2; i++)
		{
			GameObject roomObject = new GameObject("Chunk");
			// Rooms sit at offsets 10.24 and 20.48, so each one's west wall abuts the previous
			// east wall.
			roomObject.transform.position = new Vector3(5.12f + i * 10.24f, 5.12f, 0f);
			Chunk room = roomObject.AddComponent<Chunk>();
			levelObjects.Add(roomObject);
			Vector3 offset = new Vector3(i * 10.24f, 0f, 0f);
			AddWallSpawner(room, spawners, spawnNames, "Border", new Vector3(5.12f, 0.32f, 0f) + offset, new Vector3(10.24f, 0.64f, 0f));
			AddWallSpawner(room, spawners, spawnNames, "Border", new Vector3(5.12f, 9.92f, 0f) + offset, new Vector3(10.24f, 0.64f, 0f));
			AddWallSpawner(room, spawners, spawnNames, "Border", new Vector3(0.32f, 5.12f, 0f) + offset, new Vector3(0.64f, 8.96f, 0f));
			AddWallSpawner(room, spawners, spawnNames, "Border", new Vector3(9.92f, 5.12f, 0f) + offset, new Vector3(0.64f, 8.96f, 0f));
		}

		// The objects
		foreach (KeyValuePair<string, Vector2> levelObject in levelObjectPlaces)
		{
			GameObject spawnerObject = new GameObject("SpawnerObject");
			spawnerObject.transform.SetParent(chunkObject.transform);
			spawnerObject.transform.position = new Vector3(levelObject.Value.x, levelObject.Value.y, 0f);
			SpawnerObject spawner = spawnerObject.AddComponent<SpawnerObject>();
			spawner.startingChunk = 1;
			// A door stands in a wall: the cell's faces east
			spawner.direction = levelObject.Key == "Door" ? "E" : string.Empty;
			spawners.Add(spawner);
			spawnNames.Add(levelObject.Key);
		}

		// A patrol route
		for (int i = 0; i < 2; i++)
		{
			GameObject spawnerObject = new GameObject("SpawnerPatrolPoint");
			spawnerObject.transform.SetParent(chunkObject.transform);
			// Points at (2.88, 7.36) and (7.36, 7.36).
			spawnerObject.transform.position = new Vector3(2.88f + i * 4.48f, 7.36f, 0f);
			SpawnerPatrolPoint spawner = spawnerObject.AddComponent<SpawnerPatrolPoint>();
			spawner.patrolNum = 1;
			spawner.pointNum = i;
			spawners.Add(spawner);
			// An empty name keeps spawnNames aligned by index with spawners.
			spawnNames.Add(string.Empty);
		}

		// Spawners are collected first, then spawned in list order: walls, objects, patrol points.
		for (int i = 0; i < spawners.Count; i++)
			spawners[i].spawn(spawnNames[i]);

		// The room's owner, who sleeps in its bed and owns its chest, someone standing on the trap door, a shopkeeper
		// behind the counter, and a prisoner in the cell
		foreach (ObjectReal objectReal in gc.objectRealList)
		{
			if (objectReal is Bars)
			{
				objectReal.prisonObject = 1;
			}
			if (objectReal is Door)
			{
				Door door = (Door)objectReal;
				door.prisonObject = 1;
				door.prisonDoor = 1;
				door.locked = true;
				door.wasLocked = true;
				// The door stands at (1.6, 0.96), so the prisoner goes one tile west of it, inside
				// the cell.
				gc.spawnerMain.SpawnAgent(door.tr.position + new Vector3(-TileInfo.tileSize, 0f, 0f), null, "Slave");
			}
			if (objectReal is Counter)
			{
				// Owner number 2 ties the counter to the shopkeeper. Number 1 ties the bed and
				// chest to the sleeper.
				objectReal.owner = 2;
				// 0.48 below the counter.
				Agent shopkeeper = gc.spawnerMain.SpawnAgent(objectReal.tr.position + new Vector3(0f, -0.48f, 0f), null, "Shopkeeper");
				shopkeeper.ownerID = 2;
				shopkeeper.startingChunk = objectReal.startingChunk;
				shopkeeper.inventory.AddItem("Banana", 2);
				shopkeeper.inventory.AddItem("Knife", 100);
			}
			if (objectReal is TrapDoor)
			{
				gc.spawnerMain.SpawnAgent(objectReal.tr.position, null, "Worker");
			}
			if (objectReal is Bed || objectReal is ChestBasic)
			{
				objectReal.owner = 1;
			}
			if (objectReal is Bed)
			{
				Agent owner = gc.spawnerMain.SpawnAgent(objectReal.tr.position, null, "Worker");
				owner.ownerID = 1;
				owner.startingChunk = objectReal.startingChunk;
				owner.defaultGoal = "Sleep";
			}
		}
	}

	// The objects of the level's room, by tile centre
	private List<KeyValuePair<string, Vector2>> levelObjectPlaces = new List<KeyValuePair<string, Vector2>>
	{
		new KeyValuePair<string, Vector2>("Chair", new Vector2(6.08f, 4.16f)),
		new KeyValuePair<string, Vector2>("ChestBasic", new Vector2(8.8f, 8.8f)),
		new KeyValuePair<string, Vector2>("Computer", new Vector2(4.8f, 9.28f)),
		new KeyValuePair<string, Vector2>("AmmoDispenser", new Vector2(0.96f, 6.08f)),
		new KeyValuePair<string, Vector2>("CapsuleMachine", new Vector2(9.28f, 4.8f)),
		new KeyValuePair<string, Vector2>("Bed", new Vector2(1.6f, 8.8f)),
		new KeyValuePair<string, Vector2>("TrapDoor", new Vector2(7.36f, 7.36f)),
		new KeyValuePair<string, Vector2>("LaserEmitter", new Vector2(0.96f, 4.8f)),
		new KeyValuePair<string, Vector2>("Counter", new Vector2(8.16f, 1.6f)),
		// A cell in the free corner: its bars and its locked door
		new KeyValuePair<string, Vector2>("Bars", new Vector2(0.96f, 1.6f)),
		new KeyValuePair<string, Vector2>("Door", new Vector2(1.6f, 0.96f)),
	};

	private void AddWallSpawner(Chunk chunk, List<Spawner> spawners, List<string> spawnNames, string wallName, Vector3 center, Vector3 size)
	{
		GameObject spawnerObject = new GameObject("SpawnerWall");
		spawnerObject.transform.SetParent(chunk.transform);
		spawnerObject.transform.position = center;
		SpriteRenderer area = spawnerObject.AddComponent<SpriteRenderer>();
		// The wall spawner reads its area from these bounds, centred on the spawner.
		area.localBounds = new Bounds(Vector3.zero, size);
		SpawnerWall spawner = spawnerObject.AddComponent<SpawnerWall>();
		spawner.type = wallName;
		spawners.Add(spawner);
		spawnNames.Add(wallName);
	}
//---

	private void ClearLevel()
	{
		foreach (GameObject levelObject in levelObjects)
			DestroyImmediate(levelObject);
		levelObjects.Clear();

		// A copy is iterated, so destroying an agent cannot change the collection being walked.
		foreach (Agent agent in gc.agentList.ToArray())
		{
			if (agent.isPlayer == 0)
				DestroyImmediate(agent.gameObject);
		}
		foreach (ObjectReal objectReal in gc.objectRealList.ToArray())
			DestroyImmediate(objectReal.gameObject);
		foreach (Item item in new List<Item>(gc.itemDic.Values))
			DestroyImmediate(item.gameObject);
		foreach (GameObject nest in new GameObject[] { gc.objectRealsNest, gc.patrolPointsNest, gc.floorPenaltiesNest, gc.holesNest })
		{
			List<GameObject> children = new List<GameObject>();
			// Children are gathered first, because destroying them while enumerating the transform
			// changes that set.
			foreach (Transform child in nest.transform)
				children.Add(child.gameObject);
			foreach (GameObject child in children)
				DestroyImmediate(child);
		}

		gc.agentList.RemoveAll(agent => agent.isPlayer == 0);
		gc.objectRealList.Clear();
		gc.objectRealDic.Clear();
		gc.itemDic.Clear();
		gc.objectModifyEnvironmentList.Clear();
		gc.floorPenaltiesDic.Clear();
		List<int> gone = new List<int>();
		foreach (KeyValuePair<int, PlayfieldObject> pair in gc.playfieldObjectDic)
		{
			// Every entry goes except player agents.
			Agent agent = pair.Value as Agent;
			if (agent == null || agent.isPlayer == 0)
				gone.Add(pair.Key);
		}
		foreach (int uid in gone)
			gc.playfieldObjectDic.Remove(uid);
	}
//---

	private void ClearPlayers()
	{
		foreach (Agent player in gc.playerAgentList)
		{
			gc.agentList.Remove(player);
			gc.playfieldObjectDic.Remove(player.UID);
			// The target goes with its player. BuildCameras makes a new one if no object of that
			// name is left.
			if (player.target != null)
				DestroyImmediate(player.target.gameObject);
			DestroyImmediate(player.gameObject);
		}
		foreach (GameObject playerObject in playerObjects)
			DestroyImmediate(playerObject);
		playerObjects.Clear();

		gc.playerAgentList.Clear();
		gc.playerAgent = null;
		gc.playerAgent2 = null;
		gc.mainGUI = null;
		gc.mainGUI2 = null;
		gc.menuGUI = null;
		gc.worldSpaceGUI = null;
		gc.cameraScript = null;
		gc.cameraScriptS1 = null;
		gc.cameraScriptS2 = null;
		gc.playerControl = null;
	}
//---

	private void AddToEndStats(int p)
	{
		// Indexed by player number (1 or 2), unlike cantPressGameplayButtonsP, which uses the
		// number minus one.
		EndStats endStats = gc.sessionData.endStats[p];
		Stats stats = gc.stats;
		endStats.killed += stats.killed[p];
		endStats.knockedOut += stats.knockedOut[p];
		endStats.indirectlyKilled += stats.indirectlyKilled[p];
		endStats.innocentsKilled += stats.innocentsKilled[p];
		endStats.angered += stats.angered[p];
		endStats.damageTaken += stats.damageTaken[p];
		endStats.timeTaken += stats.timeTaken[p];
		endStats.gunsUsed |= stats.gunsUsed[p];
		endStats.meleeUsed |= stats.meleeUsed[p];
		endStats.destruction += stats.destruction[p];
		endStats.stoleItems += stats.stoleItems[p];
		endStats.treasuresFound += stats.treasuresFound[p];
		endStats.moneyFound += stats.moneyFound[p];
		endStats.moneySpent += stats.moneySpent[p];
		endStats.itemsUsed += stats.itemsUsed[p];
	}
//---

	// A level's counters start at nothing.
	private void ResetStats()
	{
		Stats stats = gc.stats;
		// Ten entries per counter, indexed by player number.
		stats.killed = new int[10];
		stats.knockedOut = new int[10];
		stats.indirectlyKilled = new int[10];
		stats.innocentsKilled = new int[10];
		stats.angered = new int[10];
		stats.damageTaken = new int[10];
		stats.timeTaken = new float[10];
		stats.destruction = new int[10];
		stats.stoleItems = new int[10];
		stats.treasuresFound = new int[10];
		stats.moneyFound = new int[10];
		stats.moneySpent = new int[10];
		stats.itemsUsed = new int[10];
		stats.gunsUsed = new bool[10];
		stats.meleeUsed = new bool[10];
	}
//---

	// Player 1 (and player 2 in co-op), spawned by SpawnerMain, then each one's GUI, the cameras and the controls.
	private void SpawnPlayers()
	{
		// "Hobo" is used when no character was chosen.
		Agent player1 = gc.spawnerMain.SpawnAgent(playerStartPositions[0], null, gc.sessionDataBig.player1Character ?? "Hobo");
		SetUpPlayer(player1, 1);
		if (gc.coopMode)
		{
			Agent player2 = gc.spawnerMain.SpawnAgent(playerStartPositions[1], null, gc.sessionDataBig.player2Character ?? "Hobo");
			SetUpPlayer(player2, 2);
		}

		// Each player starts the run with the loadout chosen for them
		foreach (string loadout in gc.sessionDataBig.loadouts1)
			player1.inventory.AddItem(loadout, 1);
		if (gc.coopMode)
		{
			foreach (string loadout in gc.sessionDataBig.loadouts2)
				gc.playerAgent2.inventory.AddItem(loadout, 1);
		}

		// The pause and main menu, one for both players
		gc.menuGUI = gc.mainGUI.menuGUI;
		if (gc.menuGUI == null)
		{
			GameObject menuObject = new GameObject("MenuGUI");
			playerObjects.Add(menuObject);
			gc.menuGUI = menuObject.AddComponent<MenuGUI>();
		}
		foreach (Agent player in gc.playerAgentList)
			player.mainGUI.menuGUI = gc.menuGUI;

		// This must come after every SetUpPlayer, since it makes a target per entry in
		// playerAgentList.
		BuildCameras();

		GameObject playerControlObject = new GameObject("PlayerControl");
		playerObjects.Add(playerControlObject);
		gc.playerControl = playerControlObject.AddComponent<PlayerControl>();
	}
//---

	// A player: its number and controller, then its world-space GUI and its GUI, which wake knowing their agent.
	private void SetUpPlayer(Agent agent, int playerNum)
	{
		agent.isPlayer = playerNum;
		// With no choice, player 1 gets Keyboard and player 2 Gamepad. Anything but Keyboard
		// counts as Xbox.
		string controller = playerNum == 1 ? gc.sessionDataBig.player1Controller : gc.sessionDataBig.player2Controller;
		if (controller == null)
			controller = playerNum == 1 ? "Keyboard" : "Gamepad";
		agent.controllerType = controller;
		agent.controllerTypeSpecific = controller == "Keyboard" ? "Keyboard" : "Xbox";
		if (agent.target != null)
			agent.target.gameObject.name = "Target" + playerNum;
		gc.playerAgentList.Add(agent);
		if (playerNum == 1)
			gc.playerAgent = agent;
		else
			gc.playerAgent2 = agent;

		GameObject worldSpaceObject = new GameObject("WorldSpaceGUI");
		playerObjects.Add(worldSpaceObject);
		// Inactive while components are added, so Awake waits for SetActive(true), after agent is
		// set. Otherwise it would run inside AddComponent with agent still null.
		worldSpaceObject.SetActive(false);
		worldSpaceObject.AddComponent<Canvas>();
		WorldSpaceGUI myWorldSpaceGUI = worldSpaceObject.AddComponent<WorldSpaceGUI>();
		myWorldSpaceGUI.agent = agent;
		agent.worldSpaceGUI = myWorldSpaceGUI;
		if (playerNum == 1)
			gc.worldSpaceGUI = myWorldSpaceGUI;
		worldSpaceObject.SetActive(true);

		GameObject mainGUIObject = new GameObject("MainGUI");
		playerObjects.Add(mainGUIObject);
		mainGUIObject.SetActive(false);
		mainGUIObject.AddComponent<Canvas>();
		MainGUI myMainGUI = mainGUIObject.AddComponent<MainGUI>();
		myMainGUI.agent = agent;
		agent.mainGUI = myMainGUI;
		if (playerNum == 1)
			gc.mainGUI = myMainGUI;
		else
			gc.mainGUI2 = myMainGUI;
		mainGUIObject.SetActive(true);
	}
//---

	// The cameras CameraScript looks for: the shared "Camera", and in co-op the split-screen pair, which wake when
	// the screen splits.
	private void BuildCameras()
	{
		GameObject divider = new GameObject("Divider");
		playerObjects.Add(divider);
		divider.AddComponent<Image>();

		for (int i = 1; i <= gc.playerAgentList.Count; i++)
		{
			if (GameObject.Find("Target" + i) == null)
			{
				GameObject target = new GameObject("Target" + i);
				playerObjects.Add(target);
				target.AddComponent<Movement>();
			}
		}

		gc.cameraScript = BuildCamera(string.Empty, true);
		if (gc.coopMode)
		{
			gc.cameraScriptS1 = BuildCamera("S1", false);
			gc.cameraScriptS2 = BuildCamera("S2", false);
		}
	}

	private CameraScript BuildCamera(string suffix, bool active)
	{
		GameObject container = new GameObject("CameraContainer" + suffix);
		playerObjects.Add(container);
		container.AddComponent<Rigidbody2D>();

		GameObject cameraObject = new GameObject("Camera" + suffix);
		cameraObject.transform.SetParent(container.transform);
		// The split-screen cameras start inactive, and only the shared one is active.
		cameraObject.SetActive(active);
		GameObject shakeHelper = new GameObject("ShakeHelper");
		shakeHelper.transform.SetParent(container.transform);

		GameObject screenCamera = new GameObject("ScreenCamera");
		screenCamera.transform.SetParent(cameraObject.transform);
		GameObject worldSpaceCamera = new GameObject("WorldSpaceCamera");
		worldSpaceCamera.transform.SetParent(cameraObject.transform);
		worldSpaceCamera.AddComponent<tk2dCamera>();

		GameObject cameraHelper = new GameObject("CameraHelper" + suffix);
		playerObjects.Add(cameraHelper);
		cameraHelper.AddComponent<Movement>();
		GameObject bumpHelper = new GameObject("CameraBumpHelper" + suffix);
		playerObjects.Add(bumpHelper);
		bumpHelper.AddComponent<Movement>();

		// Only the shared camera is tagged, so Camera.main returns it.
		if (suffix == string.Empty)
			cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<tk2dCamera>();
		cameraObject.AddComponent<Light2D.LightingSystem>();
		cameraObject.AddComponent<Movement>();
		return cameraObject.AddComponent<CameraScript>();
	}
}
