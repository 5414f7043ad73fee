using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Google2u;

public class GameController : MonoBehaviour
{
	public static GameController gameController;

	public AgentNameDB AgentNames;
	public DescriptionNameDB DescriptionNames;
	public DialogueNameDB DialogueNames;
	public InterfaceNameDB InterfaceNames;
	public ItemNameDB ItemNames;
	public ObjectNameDB ObjectNames;
	public StatusEffectNameDB StatusEffectNames;
	public UnlockNameDB UnlockNames;

	public NameDB nameDB;
	public SessionDataBig sessionDataBig;
	public SessionData sessionData;
	public SaveLoad saveLoad;
	public Unlocks unlocks;
	public Quests quests;
	public LoadLevel loadLevel;
	public RandomSelection randomSelection;
	public RandomSelection rnd;
	public Tutorial tutorial;
	public Cinematics cinematics;
	public TwitchFunctions twitchFunctions;
	public LevelFeelings levelFeelingsScript;
	public AnalyticsFunctions analyticsFunctions;
	public Stats stats;
	public AudioHandler audioHandler;
	public AudioSource musicPlayer;
	public SpawnerMain spawnerMain;
	public TileInfo tileInfo;
	public PlayerControl playerControl;

	// The players and what shows them
	public Agent playerAgent;
	public Agent playerAgent2;
	public List<Agent> playerAgentList;
	public Agent ghostPlayer;
	public Agent finishedLevelPlayer;
	public MainGUI mainGUI;
	public MainGUI mainGUI2;
	public MenuGUI menuGUI;
	public WorldSpaceGUI worldSpaceGUI;
	public CameraScript cameraScript;
	public CameraScript cameraScriptS1;
	public CameraScript cameraScriptS2;

	// Everything on the level
	public List<Agent> agentList;
	public List<ObjectReal> objectRealList;
	public Dictionary<int, ObjectReal> objectRealDic;
	public int objectRealCount;
	public Dictionary<int, PlayfieldObject> playfieldObjectDic;
	public Dictionary<int, Item> itemDic;
	public List<PlayfieldObject> objectModifyEnvironmentList;
	public List<SoundHelper> soundHelperList;
	public Dictionary<int, GameObject> floorPenaltiesDic;
	public int floorPenaltiesCount;
	public GameObject objectRealsNest;
	public GameObject patrolPointsNest;
	public GameObject floorPenaltiesNest;
	public GameObject holesNest;
	public GameObject soundHelpersNest;

	// The run
	public List<string> challenges;
	public List<string> syringesIdentified;
	public List<SyringeReference> syringeReferences;
	public List<string> syringeColorsAvailable;

	// The level
	public string levelType;
	public string floorName;
	public string staticChunk;
	public int levelShape;
	public int levelTheme;
	public bool holeLevel;
	public bool loadComplete;
	public bool finishedLevel;
	public float timeSinceLoad;
	public bool cinematic;

	// Time
	public float mainTimeScale;
	public float selectedTimeScale;
	public int freezeFrame;
	private float secondaryTimeScale;
	private int secondaryTimeScaleNum;
	private bool soundsPaused;

	// Settings and modes
	public bool coopMode;
	public bool splitScreen;
	public string splitScreenMode;
	public bool SFXOn;
	public int SFXVolume;
	public int musicVolume;
	public string lightingType;
	public bool screenShakeDisabled;
	public bool scaledDown;
	public bool pauseOnMenus;
	public bool debugMode;
	public bool debugControls;
	public bool demoMode;
	public bool alphasMode;
	public bool twitchMode;
	public Shader lightUpShader;
	public string version;
	public string versionDate;

	void Awake()
	{
		gameController = this;

		AgentNames = new AgentNameDB();
		DescriptionNames = new DescriptionNameDB();
		DialogueNames = new DialogueNameDB();
		InterfaceNames = new InterfaceNameDB();
		ItemNames = new ItemNameDB();
		ObjectNames = new ObjectNameDB();
		StatusEffectNames = new StatusEffectNameDB();
		UnlockNames = new UnlockNameDB();
		nameDB = gameObject.AddComponent<NameDB>();

		// The translation mod: its tables replace the English texts.
		if (Directory.Exists(Application.dataPath + "/tl"))
			SoRLoader.SoRLoader.Load();

		version = "1.0";
		versionDate = "2016-05-01";
		SetLists();
		SetSettings();

		// Session and run data, settings read back from the save
		sessionDataBig = gameObject.AddComponent<SessionDataBig>();
		sessionData = gameObject.AddComponent<SessionData>();
		saveLoad = gameObject.AddComponent<SaveLoad>();
		musicVolume = sessionDataBig.musicVolume;
		challenges = sessionDataBig.challenges;
		splitScreenMode = sessionDataBig.splitScreenMode;

		// Game-wide services
		randomSelection = gameObject.AddComponent<RandomSelection>();
		rnd = randomSelection;
		unlocks = gameObject.AddComponent<Unlocks>();
		quests = gameObject.AddComponent<Quests>();
		tutorial = gameObject.AddComponent<Tutorial>();
		cinematics = gameObject.AddComponent<Cinematics>();
		levelFeelingsScript = gameObject.AddComponent<LevelFeelings>();
		twitchFunctions = gameObject.AddComponent<TwitchFunctions>();
		analyticsFunctions = gameObject.AddComponent<AnalyticsFunctions>();
		stats = gameObject.AddComponent<Stats>();
		lightUpShader = Resources.Load<Shader>("LightUp");

		// Where the level's things hang
		objectRealsNest = new GameObject("ObjectRealsNest");
		patrolPointsNest = new GameObject("PatrolPointsNest");
		floorPenaltiesNest = new GameObject("FloorPenaltiesNest");
		holesNest = new GameObject("HolesNest");
		soundHelpersNest = new GameObject("SoundHelpersNest");

		// The map and the spawning of everything on it
		tileInfo = gameObject.AddComponent<TileInfo>();
		spawnerMain = gameObject.AddComponent<SpawnerMain>();

		// The level: its sound, its contents, the players with their GUI and cameras, the controls
		loadLevel = gameObject.AddComponent<LoadLevel>();
		loadLevel.StartLevel();
	}
//---

	private void SetLists()
	{
		playerAgentList = new List<Agent>();
		agentList = new List<Agent>();
		objectRealList = new List<ObjectReal>();
		objectRealDic = new Dictionary<int, ObjectReal>();
		playfieldObjectDic = new Dictionary<int, PlayfieldObject>();
		itemDic = new Dictionary<int, Item>();
		objectModifyEnvironmentList = new List<PlayfieldObject>();
		soundHelperList = new List<SoundHelper>();
		floorPenaltiesDic = new Dictionary<int, GameObject>();
		syringesIdentified = new List<string>();
		syringeReferences = new List<SyringeReference>();
		syringeColorsAvailable = new List<string>();
	}
//---

	private void SetSettings()
	{
		levelType = "Normal";
		floorName = string.Empty;
		staticChunk = string.Empty;
		mainTimeScale = 1f;
		selectedTimeScale = 1f;
		secondaryTimeScale = 1f;
		freezeFrame = -1;
		SFXOn = true;
		SFXVolume = 100;
		lightingType = "Full";
	}
//---

	void Update()
	{
		// Freeze frames count down one a frame; -1 is none.
		if (freezeFrame > 0)
			freezeFrame--;
		else if (freezeFrame == 0)
			freezeFrame = -1;
		SetTimeScale();

		// The game's sounds hold while it is paused.
		if (mainTimeScale == 0f && !soundsPaused)
		{
			soundsPaused = true;
			audioHandler.PauseAllSounds();
		}
		else if (mainTimeScale != 0f && soundsPaused)
		{
			soundsPaused = false;
			audioHandler.UnPauseAllSounds();
		}

		// In co-op, the player who is a ghost or has already left the level, if one is
		if (coopMode)
		{
			ghostPlayer = null;
			finishedLevelPlayer = null;
			foreach (Agent player in playerAgentList)
			{
				if (player.ghost)
					ghostPlayer = player;
				if (player.finishedLevel)
					finishedLevelPlayer = player;
			}
		}

		if (loadComplete)
			timeSinceLoad += Time.deltaTime;
	}
//---

	// The engine's time scale: the game's speed (0 when paused) slowed by any slow motion, stopped during freeze frames.
	public void SetTimeScale()
	{
		if (freezeFrame > 0)
			Time.timeScale = 0f;
		else
			Time.timeScale = mainTimeScale * secondaryTimeScale;
	}
//---

	// Slow motion for a while (real time); a later call takes over from an earlier one.
	public IEnumerator SetSecondaryTimeScale(float timeScale, float time)
	{
		secondaryTimeScaleNum++;
		int myNum = secondaryTimeScaleNum;
		secondaryTimeScale = timeScale;
		SetTimeScale();
		yield return new WaitForSecondsRealtime(time);
		if (myNum == secondaryTimeScaleNum)
		{
			secondaryTimeScale = 1f;
			SetTimeScale();
		}
	}
//---

	// Hit-stop: the game stands still for this many frames.
	public void FreezeFrames(int frames)
	{
		audioHandler.AccountForFreezeFrames(frames);
		if (frames > 0)
		{
			freezeFrame = System.Math.Max(freezeFrame, frames);
			SetTimeScale();
		}
	}
//---

	public void ScreenShake(float time, float offset, Vector2 direction, Agent myAgent)
	{
		if (myAgent == null || myAgent.agentCamera == null)
			return;
		myAgent.agentCamera.StartScreenShake(time, offset);
	}
//---

	public bool percentChance(int percent)
	{
		return Random.Range(0, 100) < percent;
	}
//---

	public string Choose(params string[] choices)
	{
		return choices[Random.Range(0, choices.Length)];
	}
//---

	// How hard the object's scenario is: the floor the run is on (1-5).
	public int FindScenarioDifficulty(ObjectReal objectReal)
	{
		return Mathf.Clamp((sessionDataBig.curLevel - 1) / LoadLevel.levelsPerFloor + 1, 1, 5);
	}
//---

	public void OwnCheck(Agent myAgent, GameObject otherObject, string ownCheckType)
	{
		OwnCheck(myAgent, otherObject, ownCheckType, 0);
	}

	// Someone did something to an object: its owners who see it take offence. Damage (extraVar 1) and explosions make
	// them hostile; using it makes them annoyed. Friends (Aligned, Submissive) let it pass.
	public void OwnCheck(Agent myAgent, GameObject otherObject, string ownCheckType, int extraVar)
	{
		if (myAgent == null || otherObject == null)
			return;
		ObjectReal objectReal = otherObject.GetComponent<ObjectReal>();
		if (objectReal == null && otherObject.transform.parent != null)
			objectReal = otherObject.transform.parent.GetComponent<ObjectReal>();
		if (objectReal == null || objectReal.owner <= 0)
			return;

		for (int i = 0; i < agentList.Count; i++)
		{
			Agent owner = agentList[i];
			if (owner == myAgent || owner.dead || owner.isPlayer != 0 || owner.ownerID != objectReal.owner || owner.startingChunk != objectReal.startingChunk)
				continue;
			string rel = owner.relationships.GetRel(myAgent);
			if (rel == "Aligned" || rel == "Submissive")
				continue;
			if (!owner.movement.HasLOSObject(myAgent, "360", false, true))
				continue;

			if (ownCheckType == "Explosion" || extraVar == 1)
			{
				owner.relationships.SetRel(myAgent, "Hateful");
				owner.relationships.SetRelHate(myAgent, 5);
			}
			else if (rel != "Hateful")
				owner.relationships.SetRel(myAgent, "Annoyed");
		}
	}
}
