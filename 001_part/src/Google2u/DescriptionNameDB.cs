/*
 * The table of description texts, keyed by name, that GameController builds in its Awake alongside
 * the other name tables. Its keys cover items, objects, traits and level feelings. Helper objects
 * such as DoorHelper and WindowHelper have rows too, and "Gas" matches the objectName a Gas cloud
 * gives itself in Awake. Level-feeling keys here end in _Desc, while the Interface table has the
 * same stems ending in _Name, as with LevelFeelingRiot_Desc here and LevelFeelingRiot_Name there.
 */
namespace Google2u
{
	// The Description name table: the rows the game looks up.
	public class DescriptionNameDB : NameTable<DescriptionNameDBRow>
	{
		/// <summary>
		/// The keys are passed to NameTable in ordinal order, where every capital letter sorts
		/// before any lower-case one. So BFG comes before BaconCheeseburger, BarStool before Bars,
		/// NoTechSkill before Note, and KillProfiterHealth before KillerThrower. A name that
		/// continues another follows it at once, as Chair then Chair2, DoorHelper then DoorHelper2,
		/// and Window then WindowCutter then WindowHelper.
		/// </summary>
		public DescriptionNameDB() : base(
			"AccuracyMod", "AirConditioner", "AmmoDispenser", "AmmoProcessor", "AmmoStealer", "ArcadeGame",
			"ArmorDurabilityDoubler", "Ash", "AugmentationBooth", "AugmentationCanister", "Axe", "BFG", "BaconCheeseburger",
			"BalletShoes", "Banana", "BananaLover", "BananaPeel", "BarStool", "Bars", "BaseballBat", "Bathtub", "BearTrap",
			"Bed", "Beer", "BigBomb", "Bite", "Blindenizer", "BloodRestoresHealth", "Blowtorch", "Blueprints",
			"BodyVanisher", "Boombox", "BraceletStrength", "Briefcase", "BulletproofVest", "CapsuleMachine", "CardboardBox",
			"Chainsaw", "Chair", "Chair2", "ChallengeSetter", "ChanceToKnockWeapons", "Charge", "ChestBasic",
			"ChloroformHankie", "CigaretteLighter", "Cigarettes", "CircuitBoard", "CloneMachine", "Cocaine", "Cocktail",
			"CodPiece", "Cologne", "CompleteFloor1", "CompleteFloor2", "CompleteFloor3", "CompleteFloor4", "CompleteFloor5",
			"Computer", "Condom", "CopHat", "CornerCombatHelper", "Counter", "Crate", "CritterUpper", "Crowbar", "Crusher",
			"CubeOfLampey", "CyanidePill", "DartPoison", "Depossessor", "DoctorHeadLamp", "DontHitAligned", "Door",
			"DoorDetonator", "DoorHelper", "DoorHelper2", "DrinkMixer", "ElectroPill", "Evidence", "ExplodingBodies",
			"FastMelee", "FireExtinguisher", "FireproofSuit", "FirstAidKit", "Fist", "FiveLeafClover", "Flamethrower",
			"FlamingHook", "FlamingSword", "Flask", "Floor1", "Floor2", "Floor3", "Floor4", "Floor5", "FoodProcessor",
			"ForceField", "FourLeafClover", "FreeItemVoucher", "FreezeRay", "FriendPhone", "Gas", "GasCan", "GasMask",
			"GasVent", "GhostBlaster", "Giantizer", "Giblet", "GoodTrader", "GrapplingHook", "Grenade", "GrenadeDizzy",
			"GrenadeEMP", "GrenadeKnocker", "GuidedMissileLauncher", "HackerGlasses", "HackingTool", "HamSandwich",
			"Handcuffs", "HardDrive", "HardHat", "HatBlue", "HatRed", "Haterator", "HearingBlocker", "HighCost",
			"HiringVoucher", "HologramItem", "Hypnotizer", "Hypnotizer2", "IdentifyScience", "IdentifyWand",
			"IncriminatingPhoto", "InvisibleLimitedItem", "ItemTeleporter", "Jackhammer", "Joke", "Key", "KeyCard",
			"KillProfiter", "KillProfiterAmmo", "KillProfiterHealth", "KillerThrower", "Knife", "KnockbackLess",
			"KnockerMelee", "LandMine", "Laptop", "LaserBlazer", "LaserEmitter", "LeafBlower", "LevelFeelingHitSquad_Desc",
			"LevelFeelingLockdown_Desc", "LevelFeelingRadiationBlasts_Desc", "LevelFeelingRiot_Desc",
			"LevelFeelingWarZone_Desc", "LevelFeelingZombies_Desc", "Likeable", "Lockpick", "LongLunge", "Lunge",
			"MacguffinMuffin", "MachineGun", "MagicLamp", "Map", "Matches", "MedicalProfessional", "MeleeDurabilityDoubler",
			"MeleeMobility", "MindReaderDevice", "MiniFridge", "MolotovCocktail", "Money", "MoodRing", "MoreFollowers",
			"MoreTraitChoices", "Necronomicon", "Newspaper", "NoLimits", "NoTechSkill", "Note", "ParalyzerTrap", "Pistol",
			"PlasmaSword", "PoliceBaton", "PortableSellOMatic", "Possess", "PowerDrill", "PropertyDeed",
			"QuickEscapeTeleporter", "QuickGame", "Rag", "RagePoison", "RegenerateHealthWhenLow", "RemoteControl",
			"ResurrectionShampoo", "Rock", "RocketLauncher", "RocketLauncherInf", "Rope", "Safe", "SafeBuster",
			"SafeCombination", "SafeCrackingTool", "Saw", "SecurityCam", "Shotgun", "Shovel", "ShrinkRay", "Shrinker",
			"Shuriken", "SignedBaseball", "Silencer", "SixLeafClover", "SkeletonKey", "SlaveHelmet", "SlaveHelmetRemote",
			"SlaveHelmetRemover", "Sledgehammer", "SniperRifle", "SoldierHelmet", "StealingGlove", "Steroids", "StickyMine",
			"Sunglasses", "Sword", "Syringe", "TechExpert", "Teleporter", "TheLaw", "ThiefHat", "TimeBomb", "Tooth", "Toss",
			"TossItem", "TranquilizerGun", "Translator", "TrapDoor", "TripMine", "TwitchMystery", "VisionDetector",
			"VoodooDoll", "WallBypasser", "WarpZoner", "WaterPistol", "WerewolfTransform", "Whiskey", "Will", "Window",
			"WindowCutter", "WindowHelper", "Wreckage", "Wrench", "ZombieMutator", "ZombieReanimator")
		{
		}
	}
}
