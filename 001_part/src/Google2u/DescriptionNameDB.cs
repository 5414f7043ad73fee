namespace Google2u
{
	// The Description name table: the rows the game looks up.
	public class DescriptionNameDB : NameTable<DescriptionNameDBRow>
	{
		public DescriptionNameDB() : base(
			"AccuracyMod", "AmmoProcessor", "AmmoStealer", "ArmorDurabilityDoubler", "AugmentationCanister", "Axe", "BFG",
			"BaconCheeseburger", "BalletShoes", "Banana", "BananaLover", "BananaPeel", "BaseballBat", "BearTrap", "Beer",
			"BigBomb", "Bite", "Blindenizer", "BloodRestoresHealth", "Blowtorch", "Blueprints", "BodyVanisher", "Boombox",
			"BraceletStrength", "Briefcase", "BulletproofVest", "CardboardBox", "Chainsaw", "ChanceToKnockWeapons", "Charge",
			"ChloroformHankie", "CigaretteLighter", "Cigarettes", "CircuitBoard", "Cocaine", "Cocktail", "CodPiece",
			"Cologne", "Condom", "CopHat", "CritterUpper", "Crowbar", "CubeOfLampey", "CyanidePill", "DartPoison",
			"Depossessor", "DoctorHeadLamp", "DontHitAligned", "DoorDetonator", "DrinkMixer", "ElectroPill", "Evidence",
			"FastMelee", "FireExtinguisher", "FireproofSuit", "FirstAidKit", "Fist", "FiveLeafClover", "Flamethrower",
			"FlamingHook", "FlamingSword", "Flask", "FoodProcessor", "ForceField", "FourLeafClover", "FreeItemVoucher",
			"FreezeRay", "FriendPhone", "GasCan", "GasMask", "GhostBlaster", "Giantizer", "Giblet", "GoodTrader",
			"GrapplingHook", "Grenade", "GrenadeDizzy", "GrenadeEMP", "GrenadeKnocker", "GuidedMissileLauncher",
			"HackerGlasses", "HackingTool", "HamSandwich", "Handcuffs", "HardDrive", "HardHat", "HatBlue", "HatRed",
			"Haterator", "HearingBlocker", "HiringVoucher", "HologramItem", "Hypnotizer", "Hypnotizer2", "IdentifyScience",
			"IdentifyWand", "IncriminatingPhoto", "InvisibleLimitedItem", "ItemTeleporter", "Jackhammer", "Joke", "Key",
			"KeyCard", "KillProfiter", "KillProfiterAmmo", "KillProfiterHealth", "KillerThrower", "Knife", "KnockbackLess",
			"KnockerMelee", "LandMine", "Laptop", "LaserBlazer", "LeafBlower", "Likeable", "Lockpick", "LongLunge", "Lunge",
			"MacguffinMuffin", "MachineGun", "MagicLamp", "Map", "Matches", "MedicalProfessional", "MeleeDurabilityDoubler",
			"MeleeMobility", "MindReaderDevice", "MiniFridge", "MolotovCocktail", "Money", "MoodRing", "MoreFollowers",
			"MoreTraitChoices", "Necronomicon", "Newspaper", "NoTechSkill", "Note", "ParalyzerTrap", "Pistol", "PlasmaSword",
			"PoliceBaton", "PortableSellOMatic", "Possess", "PowerDrill", "PropertyDeed", "QuickEscapeTeleporter", "Rag",
			"RagePoison", "RegenerateHealthWhenLow", "RemoteControl", "ResurrectionShampoo", "Rock", "RocketLauncher",
			"RocketLauncherInf", "Rope", "SafeBuster", "SafeCombination", "SafeCrackingTool", "Saw", "Shotgun", "Shovel",
			"ShrinkRay", "Shrinker", "Shuriken", "SignedBaseball", "Silencer", "SixLeafClover", "SkeletonKey", "SlaveHelmet",
			"SlaveHelmetRemote", "SlaveHelmetRemover", "Sledgehammer", "SniperRifle", "SoldierHelmet", "StealingGlove",
			"Steroids", "StickyMine", "Sunglasses", "Sword", "Syringe", "TechExpert", "Teleporter", "TheLaw", "ThiefHat",
			"TimeBomb", "Tooth", "Toss", "TossItem", "TranquilizerGun", "Translator", "TripMine", "TwitchMystery",
			"VisionDetector", "VoodooDoll", "WallBypasser", "WarpZoner", "WaterPistol", "WerewolfTransform", "Whiskey",
			"Will", "WindowCutter", "Wreckage", "Wrench", "ZombieReanimator")
		{
		}
	}
}
