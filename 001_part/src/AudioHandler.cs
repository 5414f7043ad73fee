/*
 * Loads named sound-effect clips at startup, either from Resources or from .wav files in the
 * folder that holds the game's data folder, and moves music tracks from a session list into the
 * game's music player. Play turns a requested sound name into a concrete clip plus settings such
 * as pitch and volume jitter, 2D or 3D output, looping, follow-up clips and audible range. It
 * filters the request through per-frame and per-object rules, then starts PlayClipAt, which spawns
 * a SoundHelper at the source's position and sets up its AudioSource. Running sounds are found
 * later in gc.soundHelperList by the pair of requested name and PlayfieldObject, which Stop, Fade,
 * IsPlaying and the pause methods all match on. soundList and preventPlaying last for one frame
 * only, because LateUpdate clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioHandler : MonoBehaviour
{
	/// <summary>
	/// Shared game controller, taken from its static instance in Awake so that Start and every
	/// later call can read settings, the music player and the list of live sound helpers.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Maps a sound name to its clip. On the Resources path a name whose asset is missing is still
	/// added, with a null clip, because Resources.Load returns null in that case.
	/// </summary>
	public Dictionary<string, AudioClip> audioClipDic = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Names that Play will accept. A name absent from this list makes Play return silently, so a
	/// clip still loading from disk cannot be played until its LoadFile coroutine has appended it.
	/// </summary>
	public List<string> audioClipList = new List<string>();

	/// <summary>
	/// Clips started during the current frame. Play refuses any clip already in this list, so each
	/// concrete clip starts at most once per frame across all objects, and LateUpdate empties the
	/// list afterwards.
	/// </summary>
	public List<string> soundList = new List<string>();

	/// <summary>
	/// Loaded music clips keyed by track name, filled by LoadMusicFile and read by MusicLoad2.
	/// </summary>
	public Dictionary<string, AudioClip> musicTrackDic = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Queue of track names. MusicLoad2 takes the clip for the first entry and removes that entry,
	/// so successive MusicLoad calls step through the list.
	/// </summary>
	public List<string> musicTracks = new List<string>();

	/// <summary>
	/// Concrete clip names added each time Play starts a sound and removed by Stop, Fade,
	/// StopAllSounds and StopSoundsOnDeath. Play tests it cheaply before scanning helpers for a
	/// cancelSameSound clash.
	/// </summary>
	public List<string> soundsPlaying = new List<string>();

	/// <summary>
	/// Kept in step with soundsPlaying in this class: added in Play and removed wherever
	/// soundsPlaying is removed.
	/// </summary>
	public List<string> soundsPlayingRecently = new List<string>();

	/// <summary>
	/// Requested names blocked for the rest of the current frame. Play checks the name as
	/// requested, before any alias such as "Explode" to "Explosion" is applied, and LateUpdate
	/// clears the list.
	/// </summary>
	public List<string> preventPlaying = new List<string>();

	/// <summary>
	/// Prefab that PlayClipAt and PlayFile spawn for each sound. It is copied from the spawner in
	/// Start, so playing before Start has run has no prefab to spawn.
	/// </summary>
	private SoundHelper soundHelperPrefab;

	/// <summary>
	/// Parent transform for every spawned helper, set in Start from the controller's nest object.
	/// </summary>
	public Transform soundHelpersNestTransform;

	public AudioMixer audioMixer;

	/// <summary>
	/// Mixer group for sounds flagged twoDSound; PlayClipAt also makes these non-spatial.
	/// </summary>
	public AudioMixerGroup twoDSounds;

	/// <summary>
	/// Mixer group for positional sounds, and for every sound started by PlayFile.
	/// </summary>
	public AudioMixerGroup threeDSounds;

	public AudioMixerGroup explosions;

	/// <summary>
	/// Chooses how Start fills the clip table: false loads built-in Resources assets at once, true
	/// loads .wav files from disk in coroutines.
	/// </summary>
	public bool readInFiles;

	/// <summary>
	/// When true, Play rejects every sound whose select flag is false. The test does not look at
	/// twoDSound, so a non-select 2D sound such as "DropItem" is blocked as well.
	/// </summary>
	public bool stopThreeDSounds;

	/// <summary>
	/// Runs before Start, so gc is ready when Start reads the spawner and nest objects from it.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
	}

	/// <summary>
	/// Fetches the helper prefab and nest, then fills audioClipDic and audioClipList by one of two
	/// paths chosen by readInFiles.
	/// </summary>
	private void Start()
	{
		soundHelperPrefab = gc.spawnerMain.soundHelperPrefab;
		soundHelpersNestTransform = gc.soundHelpersNest.transform;
		// Resources path: every clip is available as soon as Start returns.
		if (!readInFiles)
		{
			// Keys in this first group drop the "SFX_" prefix of their asset names; the later keys
			// match their asset names exactly.
			audioClipDic.Add("Explode", Resources.Load<AudioClip>("SFX_explode"));
			audioClipDic.Add("Clank", Resources.Load<AudioClip>("SFX_clank"));
			audioClipDic.Add("GlassShatter", Resources.Load<AudioClip>("SFX_GlassShatter"));
			audioClipDic.Add("MachineGun1", Resources.Load<AudioClip>("SFX_MachineGun1"));
			audioClipDic.Add("ObjectHit", Resources.Load<AudioClip>("SFX_ObjectHit"));
			audioClipDic.Add("PickUp1", Resources.Load<AudioClip>("SFX_PickUp1"));
			audioClipDic.Add("PickUp2", Resources.Load<AudioClip>("SFX_PickUp2"));
			audioClipDic.Add("PickUp3", Resources.Load<AudioClip>("SFX_PickUp3"));
			audioClipDic.Add("Pistol1", Resources.Load<AudioClip>("SFX_Pistol1"));
			audioClipDic.Add("Punch1", Resources.Load<AudioClip>("SFX_Punch1"));
			audioClipDic.Add("Punch2", Resources.Load<AudioClip>("SFX_Punch2"));
			audioClipDic.Add("Punch3", Resources.Load<AudioClip>("SFX_Punch3"));
			audioClipDic.Add("RocketLauncher1", Resources.Load<AudioClip>("SFX_RocketLauncher1"));
			audioClipDic.Add("Shotgun1", Resources.Load<AudioClip>("SFX_Shotgun1"));
			audioClipDic.Add("Splat1", Resources.Load<AudioClip>("SFX_Splat1"));
			audioClipDic.Add("Whoosh1", Resources.Load<AudioClip>("SFX_Whoosh1"));
			audioClipDic.Add("Whoosh2", Resources.Load<AudioClip>("SFX_Whoosh2"));
			audioClipDic.Add("Operating", Resources.Load<AudioClip>("Operating"));
			audioClipDic.Add("OperatingArrest", Resources.Load<AudioClip>("OperatingArrest"));
			audioClipDic.Add("OperatingElectronicsSuccess", Resources.Load<AudioClip>("OperatingElectronicsSuccess"));
			audioClipDic.Add("ShowInterface", Resources.Load<AudioClip>("ShowInterface"));
			audioClipDic.Add("HideInterface", Resources.Load<AudioClip>("HideInterface"));
			audioClipDic.Add("ClickButton", Resources.Load<AudioClip>("ClickButton"));
			audioClipDic.Add("SelectItem", Resources.Load<AudioClip>("SelectItem"));
			audioClipDic.Add("BuyItem", Resources.Load<AudioClip>("BuyItem"));
			audioClipDic.Add("SellItem", Resources.Load<AudioClip>("SellItem"));
			audioClipDic.Add("LevelUp", Resources.Load<AudioClip>("LevelUp"));
			audioClipDic.Add("AddTrait", Resources.Load<AudioClip>("AddTrait"));
			audioClipDic.Add("ThrowItem", Resources.Load<AudioClip>("ThrowItem"));
			audioClipDic.Add("DropItem", Resources.Load<AudioClip>("DropItem"));
			audioClipDic.Add("EquipWeapon", Resources.Load<AudioClip>("EquipWeapon"));
			audioClipDic.Add("EquipArmor", Resources.Load<AudioClip>("EquipArmor"));
			audioClipDic.Add("CombineItem", Resources.Load<AudioClip>("CombineItem"));
			audioClipDic.Add("AgentDie", Resources.Load<AudioClip>("AgentDie"));
			audioClipDic.Add("AgentDie1", Resources.Load<AudioClip>("AgentDie1"));
			audioClipDic.Add("AgentDie2", Resources.Load<AudioClip>("AgentDie2"));
			audioClipDic.Add("AgentDie3", Resources.Load<AudioClip>("AgentDie3"));
			audioClipDic.Add("AgentGib", Resources.Load<AudioClip>("AgentGib"));
			audioClipDic.Add("ObjectDestroy", Resources.Load<AudioClip>("ObjectDestroy"));
			audioClipDic.Add("DoorOpen", Resources.Load<AudioClip>("DoorOpen"));
			audioClipDic.Add("DoorClose", Resources.Load<AudioClip>("DoorClose"));
			audioClipDic.Add("DoorOpenAI", Resources.Load<AudioClip>("DoorOpenAI"));
			audioClipDic.Add("DoorCloseAI", Resources.Load<AudioClip>("DoorCloseAI"));
			audioClipDic.Add("DoorKnock", Resources.Load<AudioClip>("DoorKnock"));
			audioClipDic.Add("RapOnWindow", Resources.Load<AudioClip>("RapOnWindow"));
			audioClipDic.Add("Boombox1", Resources.Load<AudioClip>("Boombox1"));
			audioClipDic.Add("Boombox2", Resources.Load<AudioClip>("Boombox2"));
			audioClipDic.Add("Teleport", Resources.Load<AudioClip>("Teleport"));
			audioClipDic.Add("WallDestroy", Resources.Load<AudioClip>("WallDestroy"));
			audioClipDic.Add("WindowDamage", Resources.Load<AudioClip>("WindowDamage"));
			audioClipDic.Add("Explosion", Resources.Load<AudioClip>("Explosion"));
			audioClipDic.Add("RocketLauncherHitIndestructible", Resources.Load<AudioClip>("RocketLauncherHitIndestructible"));
			audioClipDic.Add("SwingWeaponFist", Resources.Load<AudioClip>("SwingWeaponFist"));
			audioClipDic.Add("SwingWeaponSmall", Resources.Load<AudioClip>("SwingWeaponSmall"));
			audioClipDic.Add("SwingWeaponLarge", Resources.Load<AudioClip>("SwingWeaponLarge"));
			audioClipDic.Add("MeleeWeaponBreak", Resources.Load<AudioClip>("MeleeWeaponBreak"));
			audioClipDic.Add("ArmorBreak", Resources.Load<AudioClip>("ArmorBreak"));
			audioClipDic.Add("AmmoOut1", Resources.Load<AudioClip>("AmmoOut1"));
			audioClipDic.Add("AmmoOut2", Resources.Load<AudioClip>("AmmoOut2"));
			audioClipDic.Add("FlamethrowerFire", Resources.Load<AudioClip>("FlamethrowerFire"));
			audioClipDic.Add("FlamethrowerLoop", Resources.Load<AudioClip>("FlamethrowerLoop"));
			audioClipDic.Add("FlamethrowerEnd", Resources.Load<AudioClip>("FlamethrowerEnd"));
			audioClipDic.Add("FreezeRayFire", Resources.Load<AudioClip>("FreezeRayFire"));
			audioClipDic.Add("ShrinkRayFire", Resources.Load<AudioClip>("ShrinkRayFire"));
			audioClipDic.Add("MachineGunFire", Resources.Load<AudioClip>("MachineGunFire"));
			audioClipDic.Add("PistolFire", Resources.Load<AudioClip>("PistolFire"));
			audioClipDic.Add("RocketLauncherFire", Resources.Load<AudioClip>("RocketLauncherFire"));
			audioClipDic.Add("ShotgunFire", Resources.Load<AudioClip>("ShotgunFire"));
			audioClipDic.Add("TranquilizerFire", Resources.Load<AudioClip>("TranquilizerFire"));
			audioClipDic.Add("BulletHitAgent", Resources.Load<AudioClip>("BulletHitAgent"));
			audioClipDic.Add("BulletHitIndestructibleObject", Resources.Load<AudioClip>("BulletHitIndestructibleObject"));
			audioClipDic.Add("BulletHitObject", Resources.Load<AudioClip>("BulletHitObject"));
			audioClipDic.Add("BulletHitWall", Resources.Load<AudioClip>("BulletHitWall"));
			audioClipDic.Add("MeleeHitMelee", Resources.Load<AudioClip>("MeleeHitMelee"));
			audioClipDic.Add("MeleeHitMelee2", Resources.Load<AudioClip>("MeleeHitMelee2"));
			audioClipDic.Add("MeleeHitMelee3", Resources.Load<AudioClip>("MeleeHitMelee3"));
			audioClipDic.Add("MeleeHitMelee4", Resources.Load<AudioClip>("MeleeHitMelee4"));
			audioClipDic.Add("MeleeHitMelee5", Resources.Load<AudioClip>("MeleeHitMelee5"));
			audioClipDic.Add("MeleeHitAgentSmall", Resources.Load<AudioClip>("MeleeHitAgentSmall"));
			audioClipDic.Add("MeleeHitAgentSmall2", Resources.Load<AudioClip>("MeleeHitAgentSmall2"));
			audioClipDic.Add("MeleeHitAgentSmall3", Resources.Load<AudioClip>("MeleeHitAgentSmall3"));
			audioClipDic.Add("MeleeHitAgentLarge", Resources.Load<AudioClip>("MeleeHitAgentLarge"));
			audioClipDic.Add("MeleeHitAgentCutSmall", Resources.Load<AudioClip>("MeleeHitAgentCutSmall"));
			audioClipDic.Add("MeleeHitAgentCutLarge", Resources.Load<AudioClip>("MeleeHitAgentCutLarge"));
			audioClipDic.Add("ChloroformAgent", Resources.Load<AudioClip>("ChloroformAgent"));
			audioClipDic.Add("ChloroformAgent2", Resources.Load<AudioClip>("ChloroformAgent2"));
			audioClipDic.Add("TranquilizerHitAgent", Resources.Load<AudioClip>("TranquilizerHitAgent"));
			audioClipDic.Add("UseFood", Resources.Load<AudioClip>("UseFood"));
			audioClipDic.Add("UseDrink", Resources.Load<AudioClip>("UseDrink"));
			audioClipDic.Add("UseSyringe", Resources.Load<AudioClip>("UseSyringe"));
			audioClipDic.Add("QuestAccept", Resources.Load<AudioClip>("QuestAccept"));
			audioClipDic.Add("QuestComplete", Resources.Load<AudioClip>("QuestComplete"));
			audioClipDic.Add("QuestFail", Resources.Load<AudioClip>("QuestFail"));
			audioClipDic.Add("AgentTalk", Resources.Load<AudioClip>("AgentTalk"));
			audioClipDic.Add("AgentTalk2", Resources.Load<AudioClip>("AgentTalk2"));
			audioClipDic.Add("AgentTalk3", Resources.Load<AudioClip>("AgentTalk3"));
			audioClipDic.Add("AgentTalk4", Resources.Load<AudioClip>("AgentTalk4"));
			audioClipDic.Add("AgentTalk5", Resources.Load<AudioClip>("AgentTalk5"));
			audioClipDic.Add("AgentAlert", Resources.Load<AudioClip>("AgentAlert"));
			audioClipDic.Add("AgentAnnoyed", Resources.Load<AudioClip>("AgentAnnoyed"));
			audioClipDic.Add("AgentInvestigate", Resources.Load<AudioClip>("AgentInvestigate"));
			audioClipDic.Add("AgentInvestigate2", Resources.Load<AudioClip>("AgentInvestigate2"));
			audioClipDic.Add("AgentInvestigate3", Resources.Load<AudioClip>("AgentInvestigate3"));
			audioClipDic.Add("AgentFlee", Resources.Load<AudioClip>("AgentFlee"));
			audioClipDic.Add("AgentJoin", Resources.Load<AudioClip>("AgentJoin"));
			audioClipDic.Add("AgentJoin2", Resources.Load<AudioClip>("AgentJoin2"));
			audioClipDic.Add("AgentJoin3", Resources.Load<AudioClip>("AgentJoin3"));
			audioClipDic.Add("AgentOK", Resources.Load<AudioClip>("AgentOK"));
			audioClipDic.Add("AgentOK2", Resources.Load<AudioClip>("AgentOK2"));
			audioClipDic.Add("AgentRuckus", Resources.Load<AudioClip>("AgentRuckus"));
			audioClipDic.Add("AgentRuckus2", Resources.Load<AudioClip>("AgentRuckus2"));
			audioClipDic.Add("AgentRuckus3", Resources.Load<AudioClip>("AgentRuckus3"));
			audioClipDic.Add("AgentKnockOut", Resources.Load<AudioClip>("AgentKnockOut"));
			audioClipDic.Add("AgentKnockOut2", Resources.Load<AudioClip>("AgentKnockOut2"));
			audioClipDic.Add("AgentKnockOut3", Resources.Load<AudioClip>("AgentKnockOut3"));
			audioClipDic.Add("AgentGiant1", Resources.Load<AudioClip>("AgentGiant1"));
			audioClipDic.Add("AgentGiant2", Resources.Load<AudioClip>("AgentGiant2"));
			audioClipDic.Add("AgentGiant3", Resources.Load<AudioClip>("AgentGiant3"));
			audioClipDic.Add("AgentShrink", Resources.Load<AudioClip>("AgentShrink"));
			audioClipDic.Add("AgentJoke", Resources.Load<AudioClip>("AgentJoke"));
			audioClipDic.Add("ChestOpen", Resources.Load<AudioClip>("ChestOpen"));
			audioClipDic.Add("CantDo", Resources.Load<AudioClip>("CantDo"));
			audioClipDic.Add("Fail", Resources.Load<AudioClip>("Fail"));
			audioClipDic.Add("Win", Resources.Load<AudioClip>("Win"));
			audioClipDic.Add("BeginCombine", Resources.Load<AudioClip>("BeginCombine"));
			audioClipDic.Add("Hypnotize", Resources.Load<AudioClip>("Hypnotize"));
			audioClipDic.Add("OpenMenu", Resources.Load<AudioClip>("OpenMenu"));
			audioClipDic.Add("CloseMenu", Resources.Load<AudioClip>("CloseMenu"));
			audioClipDic.Add("MenuChangeOption", Resources.Load<AudioClip>("MenuChangeOption"));
			audioClipDic.Add("MenuMove", Resources.Load<AudioClip>("MenuMove"));
			audioClipDic.Add("SplitScreenSwitch", Resources.Load<AudioClip>("SplitScreenSwitch"));
			audioClipDic.Add("ItemHitItem", Resources.Load<AudioClip>("ItemHitItem"));
			audioClipDic.Add("GasSpawn", Resources.Load<AudioClip>("GasSpawn"));
			audioClipDic.Add("RadiationBlast", Resources.Load<AudioClip>("RadiationBlast"));
			audioClipDic.Add("Freeze", Resources.Load<AudioClip>("Freeze"));
			audioClipDic.Add("IceBreak", Resources.Load<AudioClip>("IceBreak"));
			audioClipDic.Add("LungePrepare", Resources.Load<AudioClip>("LungePrepare"));
			audioClipDic.Add("LungeSwing", Resources.Load<AudioClip>("LungeSwing"));
			audioClipDic.Add("LungeSwing2", Resources.Load<AudioClip>("LungeSwing2"));
			audioClipDic.Add("ChargePrepare", Resources.Load<AudioClip>("ChargePrepare"));
			audioClipDic.Add("ChargeIntoSolidWall", Resources.Load<AudioClip>("ChargeIntoSolidWall"));
			audioClipDic.Add("GhostGibberFire", Resources.Load<AudioClip>("GhostGibberFire"));
			audioClipDic.Add("GhostGibberLoop", Resources.Load<AudioClip>("GhostGibberLoop"));
			audioClipDic.Add("GhostGibberEnd", Resources.Load<AudioClip>("GhostGibberEnd"));
			audioClipDic.Add("GoInvisible", Resources.Load<AudioClip>("GoInvisible"));
			audioClipDic.Add("LoseStatusEffect", Resources.Load<AudioClip>("LoseStatusEffect"));
			audioClipDic.Add("HighVolume", Resources.Load<AudioClip>("HighVolume"));
			audioClipDic.Add("Hack", Resources.Load<AudioClip>("Hack"));
			audioClipDic.Add("Hack2", Resources.Load<AudioClip>("Hack2"));
			audioClipDic.Add("FloorTrap", Resources.Load<AudioClip>("FloorTrap"));
			audioClipDic.Add("OperateTrapDoor", Resources.Load<AudioClip>("OperateTrapDoor"));
			audioClipDic.Add("TrapDoorClose", Resources.Load<AudioClip>("TrapDoorClose"));
			audioClipDic.Add("FirePersist", Resources.Load<AudioClip>("FirePersist"));
			audioClipDic.Add("FireSpewerFire", Resources.Load<AudioClip>("FireSpewerFire"));
			audioClipDic.Add("FireHit", Resources.Load<AudioClip>("FireHit"));
			audioClipDic.Add("FireHitShort", Resources.Load<AudioClip>("FireHitShort"));
			audioClipDic.Add("Singe", Resources.Load<AudioClip>("Singe"));
			audioClipDic.Add("SecurityCamSpot", Resources.Load<AudioClip>("SecurityCamSpot"));
			audioClipDic.Add("TripLaser", Resources.Load<AudioClip>("TripLaser"));
			audioClipDic.Add("TripLaser2", Resources.Load<AudioClip>("TripLaser2"));
			audioClipDic.Add("SecurityShutdown", Resources.Load<AudioClip>("SecurityShutdown"));
			audioClipDic.Add("FallInHole", Resources.Load<AudioClip>("FallInHole"));
			audioClipDic.Add("Slip", Resources.Load<AudioClip>("Slip"));
			audioClipDic.Add("SlipLand", Resources.Load<AudioClip>("SlipLand"));
			audioClipDic.Add("MeleeHitMeleeBlade", Resources.Load<AudioClip>("MeleeHitMeleeBlade"));
			audioClipDic.Add("MeleeHitMeleeBlade2", Resources.Load<AudioClip>("MeleeHitMeleeBlade2"));
			audioClipDic.Add("MeleeHitMeleeBlade3", Resources.Load<AudioClip>("MeleeHitMeleeBlade3"));
			audioClipDic.Add("MeleeHitMeleeBlade4", Resources.Load<AudioClip>("MeleeHitMeleeBlade4"));
			audioClipDic.Add("BearTrapSnap", Resources.Load<AudioClip>("BearTrapSnap"));
			audioClipDic.Add("AgentRevive", Resources.Load<AudioClip>("AgentRevive"));
			audioClipDic.Add("AgentArrest", Resources.Load<AudioClip>("AgentArrest"));
			audioClipDic.Add("Heal", Resources.Load<AudioClip>("Heal"));
			audioClipDic.Add("FireExtinguisherFire", Resources.Load<AudioClip>("FireExtinguisherFire"));
			audioClipDic.Add("FireExtinguisherLoop", Resources.Load<AudioClip>("FireExtinguisherLoop"));
			audioClipDic.Add("FireExtinguisherEnd", Resources.Load<AudioClip>("FireExtinguisherEnd"));
			audioClipDic.Add("LeafBlowerFire", Resources.Load<AudioClip>("LeafBlowerFire"));
			audioClipDic.Add("LeafBlowerLoop", Resources.Load<AudioClip>("LeafBlowerLoop"));
			audioClipDic.Add("LeafBlowerEnd", Resources.Load<AudioClip>("LeafBlowerEnd"));
			audioClipDic.Add("WaterBlastFire", Resources.Load<AudioClip>("WaterBlastFire"));
			audioClipDic.Add("WaterBlastLoop", Resources.Load<AudioClip>("WaterBlastLoop"));
			audioClipDic.Add("WaterBlastEnd", Resources.Load<AudioClip>("WaterBlastEnd"));
			audioClipDic.Add("ExplosionEMP", Resources.Load<AudioClip>("ExplosionEMP"));
			audioClipDic.Add("WaterPistolFire", Resources.Load<AudioClip>("WaterPistolFire"));
			audioClipDic.Add("WaterHit", Resources.Load<AudioClip>("WaterHit"));
			audioClipDic.Add("ChainsawSwing", Resources.Load<AudioClip>("ChainsawSwing"));
			audioClipDic.Add("ChainsawSwing2", Resources.Load<AudioClip>("ChainsawSwing2"));
			audioClipDic.Add("Possess", Resources.Load<AudioClip>("Possess"));
			audioClipDic.Add("Depossess", Resources.Load<AudioClip>("Depossess"));
			audioClipDic.Add("Hoist", Resources.Load<AudioClip>("Hoist"));
			audioClipDic.Add("TakePicture", Resources.Load<AudioClip>("TakePicture"));
			audioClipDic.Add("DialogueTextCrawl1", Resources.Load<AudioClip>("DialogueTextCrawl1"));
			audioClipDic.Add("DialogueTextCrawl2", Resources.Load<AudioClip>("DialogueTextCrawl2"));
			audioClipDic.Add("DialogueTextCrawl3", Resources.Load<AudioClip>("DialogueTextCrawl3"));
			audioClipDic.Add("DialogueTextCrawl4", Resources.Load<AudioClip>("DialogueTextCrawl4"));
			audioClipDic.Add("DialogueTextCrawl5", Resources.Load<AudioClip>("DialogueTextCrawl5"));
			audioClipDic.Add("DialogueTextCrawl6", Resources.Load<AudioClip>("DialogueTextCrawl6"));
			audioClipDic.Add("DialogueTextCrawl7", Resources.Load<AudioClip>("DialogueTextCrawl7"));
			audioClipDic.Add("DialogueTextCrawl8", Resources.Load<AudioClip>("DialogueTextCrawl8"));
			audioClipDic.Add("BloodSuck", Resources.Load<AudioClip>("BloodSuck"));
			audioClipDic.Add("LevelWarning", Resources.Load<AudioClip>("LevelWarning"));
			audioClipDic.Add("Recharge", Resources.Load<AudioClip>("Recharge"));
			audioClipDic.Add("ChargeLand", Resources.Load<AudioClip>("ChargeLand"));
			audioClipDic.Add("ChargeLaunch", Resources.Load<AudioClip>("ChargeLaunch"));
			audioClipDic.Add("AgentLaugh", Resources.Load<AudioClip>("AgentLaugh"));
			audioClipDic.Add("PushTrap", Resources.Load<AudioClip>("PushTrap"));
			audioClipDic.Add("PushTrapHit", Resources.Load<AudioClip>("PushTrapHit"));
			audioClipDic.Add("PushTrapHitWall", Resources.Load<AudioClip>("PushTrapHitWall"));
			audioClipDic.Add("PushTrapRetract", Resources.Load<AudioClip>("PushTrapRetract"));
			audioClipDic.Add("Dizzy", Resources.Load<AudioClip>("Dizzy"));
		}
		else
		{
			// Disk path: each call starts its own download coroutine, the coroutines finish in any
			// order, and each clip becomes playable only when its own load succeeds. A file that
			// fails to load is never added, so Play silently ignores that name.
			StartCoroutine(LoadFile("Operating"));
			StartCoroutine(LoadFile("OperatingArrest"));
			StartCoroutine(LoadFile("OperatingElectronicsSuccess"));
			StartCoroutine(LoadFile("ShowInterface"));
			StartCoroutine(LoadFile("HideInterface"));
			StartCoroutine(LoadFile("ClickButton"));
			StartCoroutine(LoadFile("SelectItem"));
			StartCoroutine(LoadFile("BuyItem"));
			StartCoroutine(LoadFile("SellItem"));
			StartCoroutine(LoadFile("LevelUp"));
			StartCoroutine(LoadFile("AddTrait"));
			StartCoroutine(LoadFile("ThrowItem"));
			StartCoroutine(LoadFile("DropItem"));
			StartCoroutine(LoadFile("EquipWeapon"));
			StartCoroutine(LoadFile("EquipArmor"));
			StartCoroutine(LoadFile("CombineItem"));
			StartCoroutine(LoadFile("AgentDie"));
			StartCoroutine(LoadFile("AgentDie1"));
			StartCoroutine(LoadFile("AgentDie2"));
			StartCoroutine(LoadFile("AgentDie3"));
			StartCoroutine(LoadFile("AgentGib"));
			StartCoroutine(LoadFile("ObjectDestroy"));
			StartCoroutine(LoadFile("DoorOpen"));
			StartCoroutine(LoadFile("DoorCloseAI"));
			StartCoroutine(LoadFile("DoorOpenAI"));
			StartCoroutine(LoadFile("DoorClose"));
			StartCoroutine(LoadFile("DoorKnock"));
			StartCoroutine(LoadFile("RapOnWindow"));
			StartCoroutine(LoadFile("Boombox1"));
			StartCoroutine(LoadFile("Boombox2"));
			StartCoroutine(LoadFile("Teleport"));
			StartCoroutine(LoadFile("WallDestroy"));
			StartCoroutine(LoadFile("WallDestroy"));
			StartCoroutine(LoadFile("WindowDamage"));
			StartCoroutine(LoadFile("Explosion"));
			StartCoroutine(LoadFile("RocketLauncherHitIndestructible"));
			StartCoroutine(LoadFile("SwingWeaponFist"));
			StartCoroutine(LoadFile("SwingWeaponSmall"));
			StartCoroutine(LoadFile("SwingWeaponLarge"));
			StartCoroutine(LoadFile("MeleeWeaponBreak"));
			StartCoroutine(LoadFile("ArmorBreak"));
			StartCoroutine(LoadFile("AmmoOut1"));
			StartCoroutine(LoadFile("AmmoOut2"));
			StartCoroutine(LoadFile("FlamethrowerFire"));
			StartCoroutine(LoadFile("FlamethrowerLoop"));
			StartCoroutine(LoadFile("FlamethrowerEnd"));
			StartCoroutine(LoadFile("FreezeRayFire"));
			StartCoroutine(LoadFile("ShrinkRayFire"));
			StartCoroutine(LoadFile("MachineGunFire"));
			StartCoroutine(LoadFile("PistolFire"));
			StartCoroutine(LoadFile("RocketLauncherFire"));
			StartCoroutine(LoadFile("ShotgunFire"));
			StartCoroutine(LoadFile("TranquilizerFire"));
			StartCoroutine(LoadFile("BulletHitAgent"));
			StartCoroutine(LoadFile("BulletHitIndestructibleObject"));
			StartCoroutine(LoadFile("BulletHitObject"));
			StartCoroutine(LoadFile("BulletHitWall"));
			StartCoroutine(LoadFile("MeleeHitMelee"));
			StartCoroutine(LoadFile("MeleeHitMelee2"));
			StartCoroutine(LoadFile("MeleeHitMelee3"));
			StartCoroutine(LoadFile("MeleeHitMelee4"));
			StartCoroutine(LoadFile("MeleeHitMelee5"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall2"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall3"));
			StartCoroutine(LoadFile("MeleeHitAgentLarge"));
			StartCoroutine(LoadFile("MeleeHitAgentCutSmall"));
			StartCoroutine(LoadFile("MeleeHitAgentCutLarge"));
			StartCoroutine(LoadFile("ChloroformAgent"));
			StartCoroutine(LoadFile("ChloroformAgent2"));
			StartCoroutine(LoadFile("TranquilizerHitAgent"));
			StartCoroutine(LoadFile("UseFood"));
			StartCoroutine(LoadFile("UseDrink"));
			StartCoroutine(LoadFile("UseSyringe"));
			StartCoroutine(LoadFile("QuestAccept"));
			StartCoroutine(LoadFile("QuestComplete"));
			StartCoroutine(LoadFile("QuestFail"));
			StartCoroutine(LoadFile("AgentTalk"));
			StartCoroutine(LoadFile("AgentTalk2"));
			StartCoroutine(LoadFile("AgentTalk3"));
			StartCoroutine(LoadFile("AgentTalk4"));
			StartCoroutine(LoadFile("AgentTalk5"));
			StartCoroutine(LoadFile("AgentAlert"));
			StartCoroutine(LoadFile("AgentAnnoyed"));
			StartCoroutine(LoadFile("AgentInvestigate"));
			StartCoroutine(LoadFile("AgentInvestigate2"));
			StartCoroutine(LoadFile("AgentInvestigate3"));
			StartCoroutine(LoadFile("AgentFlee"));
			StartCoroutine(LoadFile("AgentJoin"));
			StartCoroutine(LoadFile("AgentJoin2"));
			StartCoroutine(LoadFile("AgentJoin3"));
			StartCoroutine(LoadFile("AgentOK"));
			StartCoroutine(LoadFile("AgentOK2"));
			StartCoroutine(LoadFile("AgentRuckus"));
			StartCoroutine(LoadFile("AgentRuckus2"));
			StartCoroutine(LoadFile("AgentRuckus3"));
			StartCoroutine(LoadFile("AgentKnockOut"));
			StartCoroutine(LoadFile("AgentKnockOut2"));
			StartCoroutine(LoadFile("AgentKnockOut3"));
			StartCoroutine(LoadFile("AgentGiant1"));
			StartCoroutine(LoadFile("AgentGiant2"));
			StartCoroutine(LoadFile("AgentGiant3"));
			StartCoroutine(LoadFile("AgentShrink"));
			StartCoroutine(LoadFile("AgentJoke"));
			StartCoroutine(LoadFile("ChestOpen"));
			StartCoroutine(LoadFile("CantDo"));
			StartCoroutine(LoadFile("Fail"));
			StartCoroutine(LoadFile("Win"));
			StartCoroutine(LoadFile("BeginCombine"));
			StartCoroutine(LoadFile("OpenMenu"));
			StartCoroutine(LoadFile("CloseMenu"));
			StartCoroutine(LoadFile("MenuChangeOption"));
			StartCoroutine(LoadFile("MenuMove"));
			StartCoroutine(LoadFile("SplitScreenSwitch"));
			StartCoroutine(LoadFile("ItemHitItem"));
			StartCoroutine(LoadFile("GasSpawn"));
			StartCoroutine(LoadFile("RadiationBlast"));
			StartCoroutine(LoadFile("Freeze"));
			StartCoroutine(LoadFile("IceBreak"));
			StartCoroutine(LoadFile("LungePrepare"));
			StartCoroutine(LoadFile("LungeSwing"));
			StartCoroutine(LoadFile("LungeSwing2"));
			StartCoroutine(LoadFile("ChargePrepare"));
			StartCoroutine(LoadFile("ChargeIntoSolidWall"));
			StartCoroutine(LoadFile("GhostGibberFire"));
			StartCoroutine(LoadFile("GhostGibberLoop"));
			StartCoroutine(LoadFile("GhostGibberEnd"));
			StartCoroutine(LoadFile("GoInvisible"));
			StartCoroutine(LoadFile("LoseStatusEffect"));
			StartCoroutine(LoadFile("HighVolume"));
			StartCoroutine(LoadFile("Hack"));
			StartCoroutine(LoadFile("Hack2"));
			StartCoroutine(LoadFile("FloorTrap"));
			StartCoroutine(LoadFile("OperateTrapDoor"));
			StartCoroutine(LoadFile("TrapDoorClose"));
			StartCoroutine(LoadFile("FirePersist"));
			StartCoroutine(LoadFile("FireSpewerFire"));
			StartCoroutine(LoadFile("FireHit"));
			StartCoroutine(LoadFile("FireHitShort"));
			StartCoroutine(LoadFile("Singe"));
			StartCoroutine(LoadFile("SecurityCamSpot"));
			StartCoroutine(LoadFile("TripLaser"));
			StartCoroutine(LoadFile("TripLaser2"));
			StartCoroutine(LoadFile("SecurityShutdown"));
			StartCoroutine(LoadFile("FallInHole"));
			StartCoroutine(LoadFile("Slip"));
			StartCoroutine(LoadFile("SlipLand"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade2"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade3"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade4"));
			StartCoroutine(LoadFile("BearTrapSnap"));
			StartCoroutine(LoadFile("AgentRevive"));
			StartCoroutine(LoadFile("AgentArrest"));
			StartCoroutine(LoadFile("Heal"));
			StartCoroutine(LoadFile("FireExtinguisherFire"));
			StartCoroutine(LoadFile("FireExtinguisherLoop"));
			StartCoroutine(LoadFile("FireExtinguisherEnd"));
			StartCoroutine(LoadFile("LeafBlowerFire"));
			StartCoroutine(LoadFile("LeafBlowerLoop"));
			StartCoroutine(LoadFile("LeafBlowerEnd"));
			StartCoroutine(LoadFile("WaterBlastFire"));
			StartCoroutine(LoadFile("WaterBlastLoop"));
			StartCoroutine(LoadFile("WaterBlastEnd"));
			StartCoroutine(LoadFile("ExplosionEMP"));
			StartCoroutine(LoadFile("WaterPistolFire"));
			StartCoroutine(LoadFile("WaterHit"));
			StartCoroutine(LoadFile("ChainsawSwing"));
			StartCoroutine(LoadFile("ChainsawSwing2"));
			StartCoroutine(LoadFile("Possess"));
			StartCoroutine(LoadFile("Depossess"));
			StartCoroutine(LoadFile("Hoist"));
			StartCoroutine(LoadFile("TakePicture"));
			StartCoroutine(LoadFile("DialogueTextCrawl1"));
			StartCoroutine(LoadFile("DialogueTextCrawl2"));
			StartCoroutine(LoadFile("DialogueTextCrawl3"));
			StartCoroutine(LoadFile("DialogueTextCrawl4"));
			StartCoroutine(LoadFile("DialogueTextCrawl5"));
			StartCoroutine(LoadFile("DialogueTextCrawl6"));
			StartCoroutine(LoadFile("DialogueTextCrawl7"));
			StartCoroutine(LoadFile("DialogueTextCrawl8"));
			StartCoroutine(LoadFile("BloodSuck"));
			StartCoroutine(LoadFile("LevelWarning"));
			StartCoroutine(LoadFile("Recharge"));
			StartCoroutine(LoadFile("ChargeLand"));
			StartCoroutine(LoadFile("ChargeLaunch"));
			StartCoroutine(LoadFile("AgentLaugh"));
			StartCoroutine(LoadFile("PushTrap"));
			StartCoroutine(LoadFile("PushTrapHit"));
			StartCoroutine(LoadFile("PushTrapHitWall"));
			StartCoroutine(LoadFile("PushTrapRetract"));
			StartCoroutine(LoadFile("Dizzy"));
		}
		// On the Resources path this copies every key into audioClipList. Entries loaded from disk
		// arrive only after each download resumes, so LoadFile appends its own name to the list.
		foreach (KeyValuePair<string, AudioClip> clip in audioClipDic)
		{
			audioClipList.Add(clip.Key);
		}
	}

	/// <summary>
	/// Chooses which music files to load. An empty session list triggers a load of all ten default
	/// tracks; otherwise only the first name in the list is loaded. In both cases MusicLoad2 then
	/// waits for that first track and assigns it to the music player.
	/// </summary>
	public void MusicLoad()
	{
		musicTracks = gc.sessionDataBig.musicTracks;
		if (musicTracks.Count == 0)
		{
			// Each successful load appends its name to musicTracks in the order the loads finish,
			// so the track that becomes current is the first one to finish loading, not
			// necessarily Track1.
			StartCoroutine(LoadMusicFile("Track1"));
			StartCoroutine(LoadMusicFile("Track2"));
			StartCoroutine(LoadMusicFile("Track3"));
			StartCoroutine(LoadMusicFile("Track4"));
			StartCoroutine(LoadMusicFile("Track5"));
			StartCoroutine(LoadMusicFile("Track6"));
			StartCoroutine(LoadMusicFile("Track7"));
			StartCoroutine(LoadMusicFile("Track8"));
			StartCoroutine(LoadMusicFile("Track9"));
			StartCoroutine(LoadMusicFile("Track10"));
			StartCoroutine(MusicLoad2());
		}
		else
		{
			// Example: a session list of [Track3, Track7] loads only Track3; MusicLoad2 assigns it
			// and leaves [Track7] for the next call.
			StartCoroutine(LoadMusicFile(musicTracks[0]));
			StartCoroutine(MusicLoad2());
		}
	}

	/// <summary>
	/// Waits 0.1 s, then checks once per frame until the list has a first entry and that entry's
	/// clip is in musicTrackDic. It then sets the clip on the music player, drops the entry and
	/// writes the shortened list back to the session data.
	/// </summary>
	private IEnumerator MusicLoad2()
	{
		yield return new WaitForSeconds(0.1f);
		// The Count == 0 test comes first so that musicTracks[0] is never read on an empty list.
		while (musicTracks.Count == 0 || !musicTrackDic.ContainsKey(musicTracks[0]))
		{
			yield return null;
		}
		if (musicTrackDic.Count > 0)
		{
			gc.musicPlayer.clip = musicTrackDic[musicTracks[0]];
			musicTracks.RemoveAt(0);
			gc.sessionDataBig.musicTracks = musicTracks;
		}
	}

	public void MusicPlay()
	{
		StartCoroutine(MusicPlay2());
	}

	/// <summary>
	/// Starts the music player one second after MusicPlay is called, then applies the current
	/// volume setting.
	/// </summary>
	private IEnumerator MusicPlay2()
	{
		yield return new WaitForSeconds(1f);
		gc.musicPlayer.Play();
		SetMusicVol();
	}

	/// <summary>
	/// Music volume runs from 0 to 1 and is squared so the slider responds less steeply at the top.
	/// Example: musicVolume 80 gives 0.8, squared 0.64. Debug mode ignores the setting: 0.7 squared
	/// gives 0.49.
	/// </summary>
	public void SetMusicVol()
	{
		float volume = 1f;
		if (gc.debugMode)
		{
			volume *= 0.7f;
		}
		else
		{
			volume *= (float)gc.musicVolume / 100f;
		}
		volume = Mathf.Pow(volume, 2f);
		gc.musicPlayer.volume = volume;
	}

	/// <summary>
	/// True if any live helper was started for this object under this requested name. The match
	/// uses the name as passed to Play, such as "Boombox", not the concrete clip it resolved to.
	/// </summary>
	public bool IsPlaying(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].playfieldObject == playfieldObject)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same match as IsPlaying, but only counts helpers whose clipTicks is still 0.
	/// </summary>
	public bool JustStartedPlaying(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].playfieldObject == playfieldObject && gc.soundHelperList[i].clipTicks == 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Pulls every pending follow-up time earlier by the time that passed during a freeze of the
	/// given length. Example: 3 frozen frames at a deltaTime of 0.016 s subtract (3 + 1) × 0.016 =
	/// 0.064 s. Helpers with no follow-up keep playOnEndTime at 0 or below and are skipped.
	/// </summary>
	public void AccountForFreezeFrames(int frames)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].playOnEndTime > 0f)
			{
				gc.soundHelperList[i].playOnEndTime -= (float)(frames + 1) * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Ends every helper for this object and requested name: marks its length -1, removes one entry
	/// of the name from the two tracking lists, and recycles it.
	/// </summary>
	public void Stop(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].playfieldObject == playfieldObject)
			{
				gc.soundHelperList[i].clipLength = -1f;
				soundsPlaying.Remove(clipName);
				soundsPlayingRecently.Remove(clipName);
				// A looping middle clip with a playOnStop name, such as "FlamethrowerLoop", starts
				// its closing clip here. The call is skipped when the helper is already fading,
				// that is when fadeOut is 0 or more, so the closing clip plays only on a hard stop
				// of a sound that was not fading.
				if (gc.soundHelperList[i].playOnStop != string.Empty && gc.soundHelperList[i].fadeOut < 0f)
				{
					// This goes through Play, so the closing clip is still subject to the
					// per-frame and volume rules and can be refused.
					Play(playfieldObject, gc.soundHelperList[i].playOnStop);
				}
				gc.soundHelperList[i].go.Recycle();
			}
		}
	}

	/// <summary>
	/// Gentler form of Stop. A sound with a closing clip is swapped for it at once, as Stop would
	/// do. Any other sound is only moved out of the not-fading state and keeps playing.
	/// </summary>
	public void Fade(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].playfieldObject == playfieldObject)
			{
				// Unlike Stop, this path does not check fadeOut before starting the closing clip.
				if (gc.soundHelperList[i].playOnStop != string.Empty)
				{
					gc.soundHelperList[i].clipLength = -1f;
					soundsPlaying.Remove(clipName);
					soundsPlayingRecently.Remove(clipName);
					Play(playfieldObject, gc.soundHelperList[i].playOnStop);
					gc.soundHelperList[i].go.Recycle();
				}
				else if (gc.soundHelperList[i].fadeOut == -1f)
				{
					// A fadeOut of -1 marks a sound that is not fading. Moving it to 0 is the same
					// value PauseAllSounds treats as fading, and it makes the cancelSameSound and
					// delay checks in Play ignore this helper.
					gc.soundHelperList[i].fadeOut = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Ends every live sound except the three named progression cues, which are left to finish. No
	/// closing clips are started here.
	/// </summary>
	public void StopAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName != "LevelUp" && gc.soundHelperList[i].clipName != "QuestFail" && gc.soundHelperList[i].clipName != "QuestComplete")
			{
				gc.soundHelperList[i].clipLength = -1f;
				soundsPlaying.Remove(gc.soundHelperList[i].clipName);
				soundsPlayingRecently.Remove(gc.soundHelperList[i].clipName);
				gc.soundHelperList[i].go.Recycle();
			}
		}
	}

	/// <summary>
	/// Called when an object dies: ends only that object's helpers whose stopOnDeath flag was set
	/// by Play, without starting any closing clips.
	/// </summary>
	public void StopSoundsOnDeath(PlayfieldObject myObject)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].playfieldObject == myObject && gc.soundHelperList[i].stopOnDeath)
			{
				gc.soundHelperList[i].clipLength = -1f;
				soundsPlaying.Remove(gc.soundHelperList[i].clipName);
				soundsPlayingRecently.Remove(gc.soundHelperList[i].clipName);
				gc.soundHelperList[i].go.Recycle();
			}
		}
	}

	/// <summary>
	/// Pauses every sound except the three progression cues. A sound that is already fading
	/// (fadeOut 0 or more) is stopped through Stop instead, so it does not resume half-faded on
	/// unpause.
	/// </summary>
	public void PauseAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName != "LevelUp" && gc.soundHelperList[i].clipName != "QuestFail" && gc.soundHelperList[i].clipName != "QuestComplete")
			{
				if (gc.soundHelperList[i].fadeOut >= 0f)
				{
					Stop(gc.soundHelperList[i].playfieldObject, gc.soundHelperList[i].clipName);
				}
				else
				{
					gc.soundHelperList[i].audioSource.Pause();
				}
			}
		}
	}

	/// <summary>
	/// Resumes every helper except the three progression cues. Helpers stopped during the pause
	/// have been recycled, so only the paused ones continue.
	/// </summary>
	public void UnPauseAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName != "LevelUp" && gc.soundHelperList[i].clipName != "QuestFail" && gc.soundHelperList[i].clipName != "QuestComplete")
			{
				gc.soundHelperList[i].audioSource.UnPause();
			}
		}
	}

	/// <summary>
	/// Main entry for sound requests. The switch maps the requested name to a concrete clip and
	/// settings, the rules below may refuse it, and an accepted request starts PlayClipAt.
	/// playfieldObject must not be null: its position is read for every accepted sound, and the
	/// "Spawn" case reads it before that.
	/// </summary>
	public void Play(PlayfieldObject playfieldObject, string clipName)
	{
		// Refused outright when sound effects are off, the game has not finished loading, or this
		// requested name was blocked earlier in the same frame.
		if (!gc.SFXOn || !gc.loadComplete || preventPlaying.Contains(clipName))
		{
			return;
		}
		string clipToPlay = clipName;
		float pitch = 1f;
		float vol = 1f;
		bool twoDSound = false;
		bool select = false;
		bool clearable = false;
		bool cancelSameSound = false;
		bool looping = false;
		bool stopOnDeath = false;
		string playOnEnd = string.Empty;
		string playOnStop = string.Empty;
		float delayBeforeOthersCanPlay = 0f;
		// Default audible range for 3D sounds, passed on as the AudioSource maxDistance. Explosion
		// variants raise it to 35, 60 or 100, and fire sounds lower it to 18.
		int maxDistance = 25;
		// Names not listed keep the defaults: the clip of the same name, pitch and volume 1, 3D
		// output, no loop and no follow-up. Several names are aliases, so the clip that plays can
		// differ from the name the helper is later found by.
		switch (clipName)
		{
		case "ArmedMine":
			clipToPlay = "FloorTrap";
			break;
		case "ChestOpen":
			break;
		case "DoorClose":
			break;
		case "DoorCloseAI":
			break;
		case "DoorKnock":
			// The same object cannot start another knock while its first one, with this delay set,
			// is still live and not fading (see the delay check after the switch).
			delayBeforeOthersCanPlay = 0.35f;
			break;
		case "DoorOpen":
			break;
		case "DoorOpenAI":
			break;
		case "FloorTrap":
			break;
		case "GasSpawn":
			break;
		case "HighVolume":
			break;
		case "OperateTrapDoor":
			break;
		case "PushTrap":
			break;
		case "PushTrapHit":
			break;
		case "PushTrapHitWall":
			break;
		case "PushTrapRetract":
			break;
		case "TrapDoorClose":
			break;
		case "RadiationBlast":
			break;
		case "SecurityCamSpot":
			break;
		case "SecurityShutdown":
			// clearable is set for several cases but is not passed to PlayClipAt, so in this class
			// it does not change playback.
			clearable = true;
			break;
		case "TripLaser":
			clearable = true;
			break;
		case "TripLaser2":
			clearable = true;
			break;
		case "RapOnWindow":
			delayBeforeOthersCanPlay = 0.35f;
			break;
		case "Boombox":
			// Picks one of two tracks at random and loops it until it is stopped or faded by the
			// requested name "Boombox".
			clipToPlay = gc.Choose("Boombox1", "Boombox2");
			looping = true;
			break;
		// Teleport sound. For an Agent whose isPlayer is above 0 it is marked select, so it is
		// allowed through when stopThreeDSounds is set and is exempt from time-scale pitch
		// slowdown.
		case "Spawn":
			clipToPlay = "Teleport";
			if (playfieldObject.playfieldObjectType == "Agent")
			{
				Agent agent = (Agent)playfieldObject;
				if (agent.isPlayer > 0)
				{
					select = true;
				}
			}
			break;
		// First clip of a three-part chain. When it ends the helper is due to start
		// "GhostGibberLoop" (playOnEnd), which loops until Stop or Fade starts "GhostGibberEnd"
		// (playOnStop). The flamethrower, fire extinguisher, leaf blower and water blast follow
		// the same pattern.
		case "GhostGibberFire":
			// cancelSameSound refuses a second start for the same object while one is live and not
			// fading, so holding the trigger does not stack openings.
			cancelSameSound = true;
			stopOnDeath = true;
			playOnEnd = "GhostGibberLoop";
			break;
		case "GhostGibberLoop":
			stopOnDeath = true;
			playOnStop = "GhostGibberEnd";
			looping = true;
			break;
		case "GhostGibberEnd":
			cancelSameSound = true;
			stopOnDeath = true;
			break;
		case "FireExtinguisherFire":
			cancelSameSound = true;
			stopOnDeath = true;
			playOnEnd = "FireExtinguisherLoop";
			break;
		case "FireExtinguisherLoop":
			stopOnDeath = true;
			playOnStop = "FireExtinguisherEnd";
			looping = true;
			break;
		case "FireExtinguisherEnd":
			cancelSameSound = true;
			stopOnDeath = true;
			break;
		case "FirePersist":
			cancelSameSound = true;
			stopOnDeath = true;
			maxDistance = 18;
			break;
		case "FireSpewerFire":
			// Raised above the default level before the volume setting and squaring: with
			// SFXVolume 100 this gives 1.2 squared, 1.44, a volume above 1.
			vol *= 1.2f;
			looping = true;
			cancelSameSound = true;
			stopOnDeath = true;
			maxDistance = 18;
			break;
		case "FlamethrowerFire":
			cancelSameSound = true;
			stopOnDeath = true;
			playOnEnd = "FlamethrowerLoop";
			break;
		case "FlamethrowerLoop":
			stopOnDeath = true;
			playOnStop = "FlamethrowerEnd";
			looping = true;
			break;
		case "FlamethrowerEnd":
			cancelSameSound = true;
			stopOnDeath = true;
			break;
		case "FreezeRayFire":
			twoDSound = true;
			break;
		case "LeafBlowerFire":
			cancelSameSound = true;
			stopOnDeath = true;
			playOnEnd = "LeafBlowerLoop";
			break;
		case "LeafBlowerLoop":
			stopOnDeath = true;
			playOnStop = "LeafBlowerEnd";
			looping = true;
			break;
		case "LeafBlowerEnd":
			cancelSameSound = true;
			stopOnDeath = true;
			break;
		case "MachineGun1":
			// Random jitter so repeated shots do not sound identical. Example: pitch 0.9 and vol
			// 0.85 with SFXVolume 100 end up as pitch 0.9 and volume 0.85 squared, about 0.72.
			pitch = Random.Range(0.85f, 1f);
			vol = Random.Range(0.8f, 1f);
			twoDSound = true;
			break;
		case "MachineGunFire":
			pitch = Random.Range(0.9f, 1f);
			vol = Random.Range(0.9f, 1f);
			twoDSound = true;
			break;
		case "Pistol1":
			pitch = Random.Range(0.85f, 1f);
			vol = Random.Range(0.8f, 1f);
			twoDSound = true;
			break;
		case "PistolFire":
			pitch = Random.Range(0.9f, 1f);
			vol = Random.Range(0.9f, 1f);
			twoDSound = true;
			break;
		case "RocketLauncher1":
			twoDSound = true;
			break;
		case "RocketLauncherFire":
			twoDSound = true;
			break;
		case "Shotgun1":
			twoDSound = true;
			break;
		case "ShotgunFire":
			twoDSound = true;
			break;
		case "ShrinkRayFire":
			twoDSound = true;
			break;
		case "TranquilizerFire":
			break;
		case "WaterBlastFire":
			cancelSameSound = true;
			stopOnDeath = true;
			playOnEnd = "WaterBlastLoop";
			break;
		case "WaterBlastLoop":
			stopOnDeath = true;
			playOnStop = "WaterBlastEnd";
			looping = true;
			break;
		case "WaterBlastEnd":
			cancelSameSound = true;
			stopOnDeath = true;
			break;
		case "WaterPistolFire":
			break;
		case "ChainsawSwing":
			clipToPlay = gc.Choose("ChainsawSwing", "ChainsawSwing2");
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "SwingWeaponFist":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "SwingWeaponLarge":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "SwingWeaponSmall":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "ThrowItem":
			twoDSound = true;
			break;
		case "Whoosh1":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "Whoosh2":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "AgentGib":
			twoDSound = true;
			break;
		// Explosion sizes share one clip and differ only in range: "Explode" keeps 25, Big 35,
		// Huge 60 and Ridiculous 100 world units.
		case "Explode":
			clipToPlay = "Explosion";
			break;
		case "ExplodeBig":
			clipToPlay = "Explosion";
			maxDistance = 35;
			break;
		case "ExplodeHuge":
			clipToPlay = "Explosion";
			maxDistance = 60;
			break;
		case "ExplodeRidiculous":
			clipToPlay = "Explosion";
			maxDistance = 100;
			break;
		case "ExplodeBreakWall":
			clipToPlay = "WallDestroy";
			break;
		case "ExplodeBreakWallBig":
			clipToPlay = "WallDestroy";
			maxDistance = 35;
			break;
		case "ExplodeBreakWallHuge":
			clipToPlay = "WallDestroy";
			maxDistance = 60;
			break;
		case "ExplodeBreakWallRidiculous":
			clipToPlay = "WallDestroy";
			maxDistance = 100;
			break;
		case "ExplodeHitSteel":
			clipToPlay = "RocketLauncherHitIndestructible";
			break;
		case "ExplodeHitSteelBig":
			clipToPlay = "RocketLauncherHitIndestructible";
			maxDistance = 35;
			break;
		case "ExplodeHitSteelHuge":
			clipToPlay = "RocketLauncherHitIndestructible";
			maxDistance = 60;
			break;
		case "ExplodeHitSteelRidiculous":
			clipToPlay = "RocketLauncherHitIndestructible";
			maxDistance = 100;
			break;
		case "ExplodeDizzy":
			clipToPlay = "ExplosionEMP";
			break;
		case "ExplodeEMP":
			clipToPlay = "ExplosionEMP";
			break;
		case "IceBreak":
			twoDSound = true;
			break;
		case "MeleeWeaponBreak":
			break;
		case "ArmorBreak":
			break;
		case "AmmoOut":
			clipToPlay = gc.Choose("AmmoOut1", "AmmoOut2");
			break;
		case "BearTrapSnap":
			break;
		case "ChargeLand":
			break;
		case "ChargeLaunch":
			break;
		case "Depossess":
			break;
		case "FallInHole":
			break;
		case "Hack":
			break;
		case "Hack2":
			break;
		case "Hoist":
			break;
		case "Hypnotize":
			break;
		case "Possess":
			break;
		case "Slip":
			break;
		case "SlipLand":
			break;
		case "TakePicture":
			break;
		case "ChargePrepare":
			looping = true;
			break;
		case "BulletHitAgent":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "BulletHitIndestructibleObject":
			pitch = Random.Range(0.95f, 1.05f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "BulletHitObject":
			pitch = Random.Range(0.95f, 1.05f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "BulletHitWall":
			pitch = Random.Range(0.95f, 1.05f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "ElectroZap":
			clipToPlay = "MeleeHitAgentLarge";
			break;
		case "FireHit":
			pitch = Random.Range(0.95f, 1.05f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "FireHitShort":
			pitch = Random.Range(0.95f, 1.05f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "Singe":
			break;
		case "Freeze":
			break;
		case "ItemHitItem":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "LungePrepare":
			break;
		case "LungeSwing":
			clipToPlay = gc.Choose("LungeSwing", "LungeSwing2");
			break;
		case "MeleeHitAgentSmall":
			clipToPlay = gc.Choose("MeleeHitAgentSmall", "MeleeHitAgentSmall2", "MeleeHitAgentSmall3");
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "MeleeHitAgentLarge":
			break;
		case "MeleeHitAgentCutSmall":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "MeleeHitAgentCutLarge":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "MeleeHitMelee":
			clipToPlay = gc.Choose("MeleeHitMelee", "MeleeHitMelee2", "MeleeHitMelee3", "MeleeHitMelee4", "MeleeHitMelee5");
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "MeleeHitMeleeBlade":
			clipToPlay = gc.Choose("MeleeHitMeleeBlade", "MeleeHitMeleeBlade2", "MeleeHitMeleeBlade3", "MeleeHitMeleeBlade4");
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "ObjectDestroy":
			delayBeforeOthersCanPlay = 0.1f;
			break;
		case "ObjectHit":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "Punch":
			clipToPlay = gc.Choose("Punch1", "Punch2", "Punch3");
			break;
		case "Splat1":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "TranquilizerHitAgent":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "WallDestroy":
			delayBeforeOthersCanPlay = 0.1f;
			break;
		case "WaterHit":
			pitch = Random.Range(0.85f, 1.15f);
			vol = Random.Range(0.8f, 1f);
			break;
		case "WindowDamage":
			break;
		case "ChargeIntoSolidWall":
			break;
		case "Bite":
			clipToPlay = "UseFood";
			break;
		case "BloodSuck":
			break;
		case "BeginCombine":
			twoDSound = true;
			clearable = true;
			break;
		case "CombineItem":
			twoDSound = true;
			clearable = true;
			break;
		case "DropItem":
			twoDSound = true;
			clearable = true;
			break;
		case "EquipArmor":
			twoDSound = true;
			clearable = true;
			break;
		case "EquipWeapon":
			twoDSound = true;
			clearable = true;
			break;
		case "GoInvisible":
			twoDSound = true;
			clearable = true;
			break;
		case "Heal":
			twoDSound = true;
			clearable = true;
			break;
		case "LoseStatusEffect":
			twoDSound = true;
			clearable = true;
			break;
		case "Recharge":
			twoDSound = true;
			clearable = true;
			break;
		case "UseDrink":
			twoDSound = true;
			clearable = true;
			break;
		case "UseFood":
			twoDSound = true;
			clearable = true;
			break;
		case "UseSyringe":
			twoDSound = true;
			clearable = true;
			break;
		case "BuyItem":
			twoDSound = true;
			select = true;
			break;
		case "CantDo":
			twoDSound = true;
			select = true;
			break;
		case "ClickButton":
			twoDSound = true;
			select = true;
			break;
		case "CloseMenu":
			twoDSound = true;
			select = true;
			break;
		// Always the sixth crawl clip at a reduced base volume: 0.6 with SFXVolume 100 becomes
		// 0.36 after squaring.
		case "DialogueTextCrawl":
			clipToPlay = "DialogueTextCrawl6";
			vol = 0.6f;
			select = true;
			break;
		case "Fail":
			twoDSound = true;
			select = true;
			break;
		case "HideInterface":
			twoDSound = true;
			select = true;
			break;
		case "LevelUp":
			select = true;
			break;
		case "LevelWarning":
			select = true;
			break;
		case "AddTrait":
			select = true;
			break;
		case "MenuChangeOption":
			clipToPlay = "MenuMove";
			twoDSound = true;
			select = true;
			break;
		case "MenuMove":
			twoDSound = true;
			select = true;
			break;
		case "PickUp":
			clipToPlay = gc.Choose("PickUp1", "PickUp2", "PickUp3");
			twoDSound = true;
			select = true;
			break;
		case "SelectItem":
			pitch = Random.Range(0.95f, 1.05f);
			twoDSound = true;
			select = true;
			break;
		case "ShowInterface":
			twoDSound = true;
			select = true;
			break;
		case "OpenMenu":
			twoDSound = true;
			select = true;
			break;
		case "Operating":
			select = true;
			break;
		case "OperatingArrest":
			select = true;
			break;
		case "OperatingElectronicsSuccess":
			select = true;
			break;
		// Uses the small melee-hit clips as a character-select cue, chosen at random from three.
		case "SelectCharacter":
			clipToPlay = gc.Choose("MeleeHitAgentSmall", "MeleeHitAgentSmall2", "MeleeHitAgentSmall3");
			select = true;
			break;
		case "SellItem":
			clipToPlay = "BuyItem";
			twoDSound = true;
			select = true;
			break;
		case "SplitScreenSwitch":
			twoDSound = true;
			select = true;
			break;
		case "SwitchCharacter":
			clipToPlay = "MenuMove";
			twoDSound = true;
			select = true;
			break;
		case "Win":
			twoDSound = true;
			select = true;
			break;
		case "QuestComplete":
			twoDSound = true;
			select = true;
			break;
		case "QuestAccept":
			twoDSound = true;
			select = true;
			break;
		case "QuestFail":
			twoDSound = true;
			select = true;
			// Same object cannot start a second quest-fail cue while one is live and not fading.
			cancelSameSound = true;
			break;
		case "AgentArrest":
			clearable = true;
			break;
		case "AgentDie":
			clipToPlay = gc.Choose("AgentDie", "AgentDie1", "AgentDie2", "AgentDie3");
			break;
		case "AgentAlert":
			clearable = true;
			stopOnDeath = true;
			break;
		case "AgentAnnoyed":
			clearable = true;
			stopOnDeath = true;
			break;
		case "AgentFlee":
			clearable = true;
			stopOnDeath = true;
			break;
		case "AgentGiant":
			clipToPlay = gc.Choose("AgentGiant1", "AgentGiant2", "AgentGiant3");
			clearable = true;
			break;
		case "AgentInvestigate":
			clipToPlay = gc.Choose("AgentInvestigate", "AgentInvestigate2", "AgentInvestigate3");
			clearable = true;
			pitch = Random.Range(0.95f, 1.05f);
			stopOnDeath = true;
			break;
		case "AgentJoin":
			clipToPlay = gc.Choose("AgentJoin", "AgentJoin2", "AgentJoin3");
			pitch = Random.Range(0.95f, 1.05f);
			clearable = true;
			stopOnDeath = true;
			break;
		case "AgentJoke":
			pitch = Random.Range(0.95f, 1.05f);
			clearable = true;
			stopOnDeath = true;
			break;
		case "AgentKnockOut":
			clipToPlay = gc.Choose("AgentKnockOut", "AgentKnockOut2", "AgentKnockOut3");
			pitch = Random.Range(0.95f, 1.05f);
			clearable = true;
			break;
		case "AgentLaugh":
			pitch = Random.Range(0.95f, 1.05f);
			clearable = true;
			stopOnDeath = true;
			break;
		case "AgentOK":
			clipToPlay = gc.Choose("AgentOK", "AgentOK2");
			pitch = Random.Range(0.95f, 1.05f);
			clearable = true;
			stopOnDeath = true;
			break;
		case "AgentRevive":
			clearable = true;
			break;
		case "AgentRuckus":
			clipToPlay = gc.Choose("AgentRuckus", "AgentRuckus2", "AgentRuckus3");
			pitch = Random.Range(0.95f, 1.05f);
			clearable = true;
			stopOnDeath = true;
			break;
		case "AgentShrink":
			clearable = true;
			break;
		case "AgentTalk":
			pitch = Random.Range(0.95f, 1.05f);
			clipToPlay = gc.Choose("AgentTalk", "AgentTalk2", "AgentTalk3", "AgentTalk4", "AgentTalk5");
			clearable = true;
			cancelSameSound = true;
			stopOnDeath = true;
			break;
		case "ChloroformAgent":
			clipToPlay = gc.Choose("ChloroformAgent", "ChloroformAgent2");
			pitch = Random.Range(0.95f, 1.05f);
			clearable = true;
			break;
		case "Dizzy":
			clearable = true;
			break;
		}
		// Scales the switch's volume by the SFX setting (0–100), or by a fixed 0.8 in debug mode.
		if (gc.debugMode)
		{
			vol *= 0.8f;
		}
		else
		{
			vol *= (float)gc.SFXVolume / 100f;
		}
		// Squared for the same reason as music. Example: base vol 1 and SFXVolume 50 give 0.5,
		// then 0.25.
		vol = Mathf.Pow(vol, 2f);
		// Refused if this concrete clip already started this frame, or if the name is unknown or
		// its file has not finished loading.
		if (soundList.Contains(clipToPlay) || !audioClipList.Contains(clipToPlay))
		{
			return;
		}
		// The two scans below can only turn this off; either one is enough to block the sound.
		bool canPlay = true;
		// soundsPlaying is checked first by concrete clip, and only then are helpers scanned by
		// requested name and object. A helper counts only while fadeOut is -1, so a fading copy
		// does not block a fresh start.
		if (cancelSameSound && soundsPlaying.Contains(clipToPlay))
		{
			for (int i = 0; i < gc.soundHelperList.Count; i++)
			{
				if (gc.soundHelperList[i].playfieldObject == playfieldObject && gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].fadeOut == -1f)
				{
					canPlay = false;
				}
			}
		}
		// Blocks a repeat from the same object while a live, non-fading helper of the same
		// requested name still carries a positive delay.
		if (delayBeforeOthersCanPlay > 0f)
		{
			for (int j = 0; j < gc.soundHelperList.Count; j++)
			{
				if (gc.soundHelperList[j].playfieldObject == playfieldObject && gc.soundHelperList[j].clipName == clipName && gc.soundHelperList[j].fadeOut == -1f && gc.soundHelperList[j].delayBeforeOthersCanPlay > 0f)
				{
					canPlay = false;
				}
			}
		}
		// While 3D sounds are suppressed only select sounds pass, whatever their twoDSound flag.
		if (!select && stopThreeDSounds)
		{
			canPlay = false;
		}
		if (canPlay)
		{
			// Recorded before the coroutine starts so that a second request in the same frame is
			// refused by the soundList check.
			soundList.Add(clipToPlay);
			soundsPlaying.Add(clipToPlay);
			soundsPlayingRecently.Add(clipToPlay);
			// select is passed as the noSlowdown argument, so menu and interface sounds keep their
			// pitch when time is slowed.
			StartCoroutine(PlayClipAt(audioClipDic[clipToPlay], clipName, playfieldObject.tr.position, pitch, vol, cancelSameSound, twoDSound, select, delayBeforeOthersCanPlay, looping, stopOnDeath, playOnEnd, playOnStop, maxDistance, playfieldObject));
		}
	}

	/// <summary>
	/// Loads one music .wav from the folder containing Application.dataPath as a streamed, non-3D
	/// clip. On success it stores the clip and appends the name to musicTracks if it is not already
	/// there, which lets MusicLoad2 see it. A failed load changes nothing.
	/// </summary>
	private IEnumerator LoadMusicFile(string clipName)
	{
		// The path is cut at the last "/" of the data path, so the file is looked for next to the
		// data folder rather than inside it.
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;
		if (www.error == null)
		{
			AudioClip myAudioClip = www.GetAudioClip(false, true, AudioType.WAV);
			musicTrackDic.Add(clipName, myAudioClip);
			if (!musicTracks.Contains(clipName))
			{
				musicTracks.Add(clipName);
			}
		}
	}

	/// <summary>
	/// Loads one sound-effect .wav from the same folder as a fully loaded 3D clip. The indexer
	/// replaces any earlier clip under the same key, and the name is appended to audioClipList so
	/// Play accepts it.
	/// </summary>
	private IEnumerator LoadFile(string clipName)
	{
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;
		if (www.error == null)
		{
			AudioClip myAudioClip = www.GetAudioClip(true, false, AudioType.WAV);
			audioClipDic[clipName] = myAudioClip;
			audioClipList.Add(clipName);
		}
	}

	/// <summary>
	/// Loads a .wav from disk and plays it once at a position through the 3D mixer group, then
	/// recycles the helper after the clip's length in seconds. If the load fails, no helper is
	/// spawned.
	/// </summary>
	private IEnumerator PlayFile(string clipName, Vector3 pos, float pitch, float vol, bool cancelSameSound, bool twoDSound, bool noSlowdown, float delayBeforeOthersCanPlay, bool looping, bool stopOnDeath, string playOnEnd, string playOnStop, int maxDistance, PlayfieldObject playfieldObject)
	{
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;
		if (www.error == null)
		{
			SoundHelper soundHelper = soundHelperPrefab.Spawn(pos);
			AudioClip myAudioClip = www.GetAudioClip(true, false, AudioType.WAV);
			soundHelper.audioSource.outputAudioMixerGroup = threeDSounds;
			soundHelper.audioSource.clip = myAudioClip;
			soundHelper.audioSource.Play();
			yield return new WaitForSeconds(myAudioClip.length);
			soundHelper.go.Recycle();
		}
	}

	/// <summary>
	/// Spawns and configures one helper for an accepted Play request, then starts its AudioSource.
	/// </summary>
	private IEnumerator PlayClipAt(AudioClip clip, string clipName, Vector3 pos, float pitch, float vol, bool cancelSameSound, bool twoDSound, bool noSlowdown, float delayBeforeOthersCanPlay, bool looping, bool stopOnDeath, string playOnEnd, string playOnStop, int maxDistance, PlayfieldObject playfieldObject)
	{
		// In split screen a sound nearer to player 2 is moved to the same offset from player 1.
		// Example: a sound at (10, 0) with player 1 at (0, 0) and player 2 at (9, 0) is 1 unit
		// right of player 2, so it is placed at (1, 0).
		if (gc.splitScreen)
		{
			float player1Dist = Vector3.Distance(gc.playerAgent.tr.position, pos);
			float player2Dist = Vector3.Distance(gc.playerAgent2.tr.position, pos);
			if (player2Dist < player1Dist)
			{
				float newPosX = pos.x - gc.playerAgent2.tr.position.x;
				float newPosY = pos.y - gc.playerAgent2.tr.position.y;
				// z is set to 0 here; otherwise the original position, z included, is kept.
				pos = new Vector3(gc.playerAgent.tr.position.x + newPosX, gc.playerAgent.tr.position.y + newPosY, 0f);
			}
		}
		SoundHelper soundHelper = soundHelperPrefab.Spawn(pos);
		soundHelper.audioSource.clip = clip;
		// Pitch is stored before the time-scale adjustment below, so the value kept on the helper
		// is unslowed.
		soundHelper.originalPitch = pitch;
		soundHelper.twoDSound = twoDSound;
		soundHelper.noSlowdown = noSlowdown;
		// The requested name, not the concrete clip, is stored. Stop, Fade, IsPlaying and the
		// cancel and delay checks in Play all match on this name.
		soundHelper.clipName = clipName;
		soundHelper.playfieldObject = playfieldObject;
		soundHelper.looping = looping;
		soundHelper.stopOnDeath = stopOnDeath;
		soundHelper.playOnEnd = playOnEnd;
		soundHelper.playOnStop = playOnStop;
		soundHelper.delayBeforeOthersCanPlay = delayBeforeOthersCanPlay;
		soundHelper.audioSource.maxDistance = maxDistance;
		// A null clip, such as a missing Resources asset, leaves clipLength at the helper's own
		// default.
		if (clip != null)
		{
			soundHelper.clipLength = clip.length;
		}
		if (twoDSound)
		{
			soundHelper.audioSource.outputAudioMixerGroup = twoDSounds;
		}
		else
		{
			soundHelper.audioSource.outputAudioMixerGroup = threeDSounds;
		}
		// Positional sounds follow slow motion through pitch. Example: pitch 1 at timeScale 0.5
		// plays at 0.5. A time scale of 0 or above 1 leaves the pitch unchanged.
		if (!twoDSound && !noSlowdown && Time.timeScale > 0f && Time.timeScale <= 1f)
		{
			pitch *= Time.timeScale;
		}
		soundHelper.audioSource.pitch = pitch;
		soundHelper.audioSource.volume = vol;
		soundHelper.originalVol = vol;
		soundHelper.tr.parent = soundHelpersNestTransform;
		// spatialBlend 0 makes the AudioSource ignore position; 1 makes it fully positional, with
		// maxDistance as its range.
		if (twoDSound)
		{
			soundHelper.audioSource.spatialBlend = 0f;
		}
		else
		{
			soundHelper.audioSource.spatialBlend = 1f;
		}
		soundHelper.audioSource.Play();
		if (playOnEnd != string.Empty)
		{
			// The follow-up is due one frame before the clip ends so the next clip can start
			// without a gap. Example: a 2.0 s clip at a deltaTime of 0.016 s gives 1.984 s.
			soundHelper.playOnEndTime = soundHelper.clipLength - Time.deltaTime;
		}
		if (looping)
		{
			soundHelper.audioSource.loop = true;
		}
		else
		{
			soundHelper.audioSource.loop = false;
		}
		// When the game is paused by time scale, this coroutine waits until the source stops on
		// its own and then recycles the helper.
		if (Time.timeScale == 0f)
		{
			while (soundHelper.audioSource.isPlaying)
			{
				yield return null;
			}
			soundHelper.gameObject.Recycle();
		}
		yield return null;
	}

	/// <summary>
	/// Runs after every Update of the frame, so all Play calls within one frame share the same
	/// soundList and preventPlaying, and both start empty in the next frame.
	/// </summary>
	private void LateUpdate()
	{
		soundList.Clear();
		preventPlaying.Clear();
	}
}
