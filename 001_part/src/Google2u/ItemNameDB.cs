/*
 * The table of item names that GameController builds in its Awake. Many of its keys are also in
 * the Description table. This table has Empty, which the Description table lacks, and it has none
 * of the object keys there such as Door, GasVent or Window, only items built on them like
 * DoorDetonator and WindowCutter.
 */
namespace Google2u
{
	// The Item name table: the rows the game looks up.
	public class ItemNameDB : NameTable<ItemNameDBRow>
	{
		/// <summary>
		/// The keys are in the same ordinal order as the other tables, capitals before lower case,
		/// so Axe comes before BFG and BFG before BaconCheeseburger. A name that continues another
		/// follows it at once, as Rock then RocketLauncher then RocketLauncherInf, and KillProfiter
		/// then KillProfiterAmmo then KillProfiterHealth. The grenade variants GrenadeDizzy,
		/// GrenadeEMP and GrenadeKnocker follow Grenade in the same way.
		/// </summary>
		public ItemNameDB() : base(
			"AccuracyMod", "AmmoProcessor", "AmmoStealer", "ArmorDurabilityDoubler", "AugmentationCanister", "Axe", "BFG",
			"BaconCheeseburger", "BalletShoes", "Banana", "BananaPeel", "BaseballBat", "BearTrap", "Beer", "BigBomb", "Bite",
			"Blindenizer", "Blowtorch", "Blueprints", "BodyVanisher", "Boombox", "BraceletStrength", "Briefcase",
			"BulletproofVest", "CardboardBox", "Chainsaw", "Charge", "ChloroformHankie", "CigaretteLighter", "Cigarettes",
			"CircuitBoard", "Cocaine", "Cocktail", "CodPiece", "Cologne", "Condom", "CopHat", "CritterUpper", "Crowbar",
			"CubeOfLampey", "CyanidePill", "DartPoison", "Depossessor", "DoctorHeadLamp", "DoorDetonator", "DrinkMixer",
			"ElectroPill", "Empty", "Evidence", "FireExtinguisher", "FireproofSuit", "FirstAidKit", "Fist", "FiveLeafClover",
			"Flamethrower", "FlamingHook", "FlamingSword", "Flask", "FoodProcessor", "ForceField", "FourLeafClover",
			"FreeItemVoucher", "FreezeRay", "FriendPhone", "GasCan", "GasMask", "GhostBlaster", "Giantizer", "Giblet",
			"GrapplingHook", "Grenade", "GrenadeDizzy", "GrenadeEMP", "GrenadeKnocker", "GuidedMissileLauncher",
			"HackerGlasses", "HackingTool", "HamSandwich", "Handcuffs", "HardDrive", "HardHat", "HatBlue", "HatRed",
			"Haterator", "HearingBlocker", "HiringVoucher", "HologramItem", "Hypnotizer", "Hypnotizer2", "IdentifyWand",
			"IncriminatingPhoto", "InvisibleLimitedItem", "ItemTeleporter", "Jackhammer", "Joke", "Key", "KeyCard",
			"KillProfiter", "KillProfiterAmmo", "KillProfiterHealth", "KillerThrower", "Knife", "KnockerMelee", "LandMine",
			"Laptop", "LaserBlazer", "LeafBlower", "Lockpick", "Lunge", "MacguffinMuffin", "MachineGun", "MagicLamp", "Map",
			"Matches", "MeleeDurabilityDoubler", "MindReaderDevice", "MiniFridge", "MolotovCocktail", "Money", "MoodRing",
			"Necronomicon", "Newspaper", "Note", "ParalyzerTrap", "Pistol", "PlasmaSword", "PoliceBaton",
			"PortableSellOMatic", "Possess", "PowerDrill", "PropertyDeed", "QuickEscapeTeleporter", "Rag", "RagePoison",
			"RemoteControl", "ResurrectionShampoo", "Rock", "RocketLauncher", "RocketLauncherInf", "Rope", "SafeBuster",
			"SafeCombination", "SafeCrackingTool", "Saw", "Shotgun", "Shovel", "ShrinkRay", "Shrinker", "Shuriken",
			"SignedBaseball", "Silencer", "SixLeafClover", "SkeletonKey", "SlaveHelmet", "SlaveHelmetRemote",
			"SlaveHelmetRemover", "Sledgehammer", "SniperRifle", "SoldierHelmet", "StealingGlove", "Steroids", "StickyMine",
			"Sunglasses", "Sword", "Syringe", "Teleporter", "ThiefHat", "TimeBomb", "Tooth", "Toss", "TossItem",
			"TranquilizerGun", "Translator", "TripMine", "TwitchMystery", "VisionDetector", "VoodooDoll", "WallBypasser",
			"WarpZoner", "WaterPistol", "WerewolfTransform", "Whiskey", "Will", "WindowCutter", "Wreckage", "Wrench",
			"ZombieReanimator")
		{
		}
	}
}
