/*
 * Awake builds the six lists once, then overlays the saved flags, so MakeUnlocks must run before
 * LoadUnlockData: loading only updates entries that FindUnlock can already find. Every lookup goes
 * through ListFor, which picks a list by its exact type string, and then searches that list by
 * name. Saving writes each entry's two flags plus diamonds, total deaths and high scores, and
 * replaces the whole file each time. SetCounts runs on every Awake, even when the lists were
 * already built.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

// The unlock lists in SessionDataBig: built at boot with their names, costs and prerequisites, the saved state
// (Saves/UnlockData.xml in the data folder) laid over them; unlocking spends nothing here (the menus pay) and saves.
public class Unlocks : MonoBehaviour
{
	private GameController gc;

	/// <summary>
	/// Only the two flags are saved per entry. Names, costs, prerequisites and agents come from
	/// MakeUnlocks at each boot, so changes there apply over old saves.
	/// </summary>
	public class UnlockState
	{
		public string unlockType;
		public string unlockName;
		public bool unlocked;
		public bool nowAvailable;
	}

	public class UnlockData
	{
		public List<UnlockState> unlocks = new List<UnlockState>();
		/// <summary>
		/// Loaded back only when its length matches the current array (see LoadUnlockData).
		/// </summary>
		public int[] diamonds;
		public int totalDeaths;
		public List<HighScore> highScores = new List<HighScore>();
	}

	void Awake()
	{
		gc = GameController.gameController;

		// An empty floor list stands for all six, because MakeUnlocks fills every list, including
		// five floors. A later Awake keeps the state already in memory and reloads nothing.
		if (gc.sessionDataBig.floorUnlocks.Count == 0)
		{
			MakeUnlocks();
			LoadUnlockData();
		}
		SetCounts();
	}
//---

	public bool IsUnlocked(string unlockName, string unlockType)
	{
		Unlock unlock = FindUnlock(unlockName, unlockType);
		// Something that is not on the list has no lock.
		if (unlock == null)
			return true;
		return unlock.unlocked;
	}
//---

	public void DoUnlock(string unlockName, string unlockType)
	{
		Unlock unlock = FindUnlock(unlockName, unlockType);
		// Unknown names and entries that are already unlocked return without writing the file, so
		// repeated calls cost nothing. Unlocking also makes the entry available.
		if (unlock == null || unlock.unlocked)
			return;
		unlock.unlocked = true;
		unlock.nowAvailable = true;
		SaveUnlockData();
	}
//---

	public void SaveUnlockData()
	{
		UnlockData data = new UnlockData();
		foreach (List<Unlock> list in AllLists())
		{
			foreach (Unlock unlock in list)
			{
				UnlockState state = new UnlockState();
				state.unlockType = unlock.unlockType;
				state.unlockName = unlock.unlockName;
				state.unlocked = unlock.unlocked;
				state.nowAvailable = unlock.nowAvailable;
				data.unlocks.Add(state);
			}
		}
		data.diamonds = gc.sessionDataBig.diamonds;
		data.totalDeaths = gc.sessionDataBig.totalDeaths;
		data.highScores = gc.sessionDataBig.highScores;

		// CreateDirectory does nothing when the folder exists, so the first save on a fresh
		// install still works.
		Directory.CreateDirectory(SaveLoad.SaveFolder());
		using (StreamWriter writer = new StreamWriter(UnlockDataPath()))
			new XmlSerializer(typeof(UnlockData)).Serialize(writer, data);
	}
//---

	private void LoadUnlockData()
	{
		// With no file, the lists keep their MakeUnlocks defaults, and diamonds, deaths and scores
		// stay as they are.
		if (!File.Exists(UnlockDataPath()))
			return;
		UnlockData data;
		using (StreamReader reader = new StreamReader(UnlockDataPath()))
			data = (UnlockData)new XmlSerializer(typeof(UnlockData)).Deserialize(reader);

		foreach (UnlockState state in data.unlocks)
		{
			// Saved entries that no longer exist in MakeUnlocks are skipped. New entries that the
			// file lacks keep their defaults.
			Unlock unlock = FindUnlock(state.unlockName, state.unlockType);
			if (unlock != null)
			{
				unlock.unlocked = state.unlocked;
				unlock.nowAvailable = state.nowAvailable;
			}
		}
		// For example, a save holding 3 diamond values is ignored when the current array holds 4,
		// so the array size can change without breaking old files.
		if (data.diamonds != null && data.diamonds.Length == gc.sessionDataBig.diamonds.Length)
			gc.sessionDataBig.diamonds = data.diamonds;
		// Always overwritten. A file without this element gives 0, because XmlSerializer leaves
		// the field at its default.
		gc.sessionDataBig.totalDeaths = data.totalDeaths;
		if (data.highScores != null)
			gc.sessionDataBig.highScores = data.highScores;
	}
//---

	private Unlock FindUnlock(string unlockName, string unlockType)
	{
		List<Unlock> list = ListFor(unlockType);
		if (list == null)
			return null;
		foreach (Unlock unlock in list)
		{
			// Names repeat across lists ("Pistol" is both an Item and a Loadout), so the type
			// string picks the list and the name is matched only within it. The first match wins.
			if (unlock.unlockName == unlockName)
				return unlock;
		}
		return null;
	}

	private List<Unlock> ListFor(string unlockType)
	{
		SessionDataBig sdb = gc.sessionDataBig;
		// Matching is exact and case-sensitive. Any other type gives null, so IsUnlocked answers
		// true and DoUnlock does nothing.
		switch (unlockType)
		{
			case "Challenge":
				return sdb.challengeUnlocks;
			case "Floor":
				return sdb.floorUnlocks;
			case "Achievement":
				return sdb.achievementUnlocks;
			case "Item":
				return sdb.itemUnlocks;
			case "Loadout":
				return sdb.loadoutUnlocks;
			case "Trait":
				return sdb.traitUnlocks;
		}
		return null;
	}

	private List<Unlock>[] AllLists()
	{
		SessionDataBig sdb = gc.sessionDataBig;
		// This order only sets the order of entries in the saved file. Loading matches by type and
		// name, so reordering is harmless.
		return new List<Unlock>[] { sdb.challengeUnlocks, sdb.floorUnlocks, sdb.achievementUnlocks, sdb.itemUnlocks, sdb.loadoutUnlocks, sdb.traitUnlocks };
	}

	private void SetCounts()
	{
		SessionDataBig sdb = gc.sessionDataBig;
		// Entries past 100 still exist and are saved; only the count the menus read is capped. For
		// example, the item list holds 58 + 12 = 70 entries, so itemCount is 70.
		Unlock.challengeCount = System.Math.Min(sdb.challengeUnlocks.Count, 100);
		Unlock.floorCount = System.Math.Min(sdb.floorUnlocks.Count, 100);
		Unlock.achievementCount = System.Math.Min(sdb.achievementUnlocks.Count, 100);
		Unlock.itemCount = System.Math.Min(sdb.itemUnlocks.Count, 100);
		Unlock.loadoutCount = System.Math.Min(sdb.loadoutUnlocks.Count, 100);
		Unlock.traitCount = System.Math.Min(sdb.traitUnlocks.Count, 100);
	}

	private static string UnlockDataPath()
	{
		return Path.Combine(SaveLoad.SaveFolder(), "UnlockData.xml");
	}
//---

	private void MakeUnlocks()
	{
		SessionDataBig sdb = gc.sessionDataBig;

		Add(sdb.challengeUnlocks, "Challenge", "QuickGame", true, 0);
		Add(sdb.challengeUnlocks, "Challenge", "HighCost", true, 0);
		Add(sdb.challengeUnlocks, "Challenge", "ExplodingBodies", false, 0);
		Add(sdb.challengeUnlocks, "Challenge", "ZombieMutator", false, 0);
		Add(sdb.challengeUnlocks, "Challenge", "NoLimits", false, 0);

		// Only Floor1 starts unlocked. Floors 2 to 5 have no prerequisites, so Add marks them
		// available anyway.
		for (int i = 1; i <= 5; i++)
			Add(sdb.floorUnlocks, "Floor", "Floor" + i, i == 1, 0);

		for (int i = 1; i <= 5; i++)
			Add(sdb.achievementUnlocks, "Achievement", "CompleteFloor" + i, false, 0);

		foreach (string item in new string[] { "Pistol", "Knife", "BaseballBat", "Crowbar", "Axe", "Sword", "Sledgehammer",
			"Shotgun", "Shuriken", "Rock", "Wrench", "Grenade", "FirstAidKit", "BaconCheeseburger", "Banana", "HamSandwich",
			"Beer", "Whiskey", "Cocktail", "Flask", "Cigarettes", "CigaretteLighter", "Syringe", "CyanidePill", "ElectroPill",
			"BulletproofVest", "HardHat", "Lockpick", "Laptop", "HackingTool", "RemoteControl", "Teleporter",
			"QuickEscapeTeleporter", "WallBypasser", "Blindenizer", "HearingBlocker", "WaterPistol", "IdentifyWand",
			"DrinkMixer", "FoodProcessor", "AmmoProcessor", "Silencer", "AccuracyMod", "Boombox", "TimeBomb",
			"CardboardBox", "FriendPhone", "HologramItem", "Hypnotizer", "Haterator", "AmmoStealer", "BodyVanisher",
			"ChloroformHankie", "Handcuffs", "StealingGlove", "CritterUpper", "MeleeDurabilityDoubler",
			"ArmorDurabilityDoubler" })
			Add(sdb.itemUnlocks, "Item", item, true, 0);
		// Prerequisites are names in the same list, and Add does not check that they exist.
		// GuidedMissileLauncher needs RocketLauncher, which itself needs Grenade, making a chain.
		Add(sdb.itemUnlocks, "Item", "MachineGun", false, 3, "Pistol");
		Add(sdb.itemUnlocks, "Item", "PlasmaSword", false, 4, "Sword");
		Add(sdb.itemUnlocks, "Item", "Hypnotizer2", false, 4, "Hypnotizer");
		Add(sdb.itemUnlocks, "Item", "RocketLauncher", false, 5, "Grenade");
		Add(sdb.itemUnlocks, "Item", "GuidedMissileLauncher", false, 8, "RocketLauncher");
		Add(sdb.itemUnlocks, "Item", "Necronomicon", false, 5);
		Add(sdb.itemUnlocks, "Item", "WarpZoner", false, 6, "Teleporter");
		Add(sdb.itemUnlocks, "Item", "Depossessor", false, 3);
		Add(sdb.itemUnlocks, "Item", "PortableSellOMatic", false, 4);
		Add(sdb.itemUnlocks, "Item", "SlaveHelmet", false, 5);
		Add(sdb.itemUnlocks, "Item", "SlaveHelmetRemote", false, 3, "SlaveHelmet");
		Add(sdb.itemUnlocks, "Item", "SlaveHelmetRemover", false, 2, "SlaveHelmet");

		Add(sdb.loadoutUnlocks, "Loadout", "Knife", true, 0);
		Add(sdb.loadoutUnlocks, "Loadout", "Pistol", true, 0);
		Add(sdb.loadoutUnlocks, "Loadout", "Shuriken", true, 0);
		Add(sdb.loadoutUnlocks, "Loadout", "FirstAidKit", false, 0);
		Add(sdb.loadoutUnlocks, "Loadout", "Lockpick", false, 0);
		Add(sdb.loadoutUnlocks, "Loadout", "HackingTool", false, 0);

		// Add returns the new entry, so the agent name can be appended. Each trait given here
		// starts with one agent.
		Add(sdb.traitUnlocks, "Trait", "RegenerateHealthWhenLow", true, 0).agents.Add("Hobo");
		Add(sdb.traitUnlocks, "Trait", "TheLaw", true, 0).agents.Add("Cop");
		Add(sdb.traitUnlocks, "Trait", "MedicalProfessional", true, 0).agents.Add("Doctor");
		Add(sdb.traitUnlocks, "Trait", "TechExpert", true, 0).agents.Add("Hacker");
		Add(sdb.traitUnlocks, "Trait", "IdentifyScience", true, 0).agents.Add("Scientist");
		Add(sdb.traitUnlocks, "Trait", "Likeable", true, 0).agents.Add("Comedian");
		Add(sdb.traitUnlocks, "Trait", "GoodTrader", true, 0).agents.Add("Shopkeeper");
		Add(sdb.traitUnlocks, "Trait", "KnockbackLess", true, 0).agents.Add("Wrestler");
		Add(sdb.traitUnlocks, "Trait", "MoreFollowers", true, 0).agents.Add("Slavemaster");
		Add(sdb.traitUnlocks, "Trait", "DontHitAligned", true, 0).agents.Add("Soldier");
		Add(sdb.traitUnlocks, "Trait", "FastMelee", true, 0).agents.Add("Assassin");
		Add(sdb.traitUnlocks, "Trait", "MeleeMobility", true, 0).agents.Add("Athlete");
		Add(sdb.traitUnlocks, "Trait", "LongLunge", false, 3, "MeleeMobility");
		Add(sdb.traitUnlocks, "Trait", "ChanceToKnockWeapons", false, 3, "FastMelee");
		Add(sdb.traitUnlocks, "Trait", "MoreTraitChoices", false, 5);
		Add(sdb.traitUnlocks, "Trait", "KillerThrower", false, 4, "LongLunge");
	}

	private Unlock Add(List<Unlock> list, string unlockType, string unlockName, bool unlocked, int cost, params string[] prerequisites)
	{
		Unlock unlock = new Unlock(unlockName, unlockType, unlocked);
		unlock.cost = cost;
		unlock.prerequisites.AddRange(prerequisites);
		// Worked cases: MachineGun is locked and has one prerequisite, so it is not available.
		// Necronomicon is locked with none, so it is available. The locked challenges are
		// available too.
		unlock.nowAvailable = unlocked || prerequisites.Length == 0;

		// Loadout names are looked up as items and trait names as status effects, so a loadout
		// shares its display name with the item of that name.
		if (unlockType == "Item" || unlockType == "Loadout")
			unlock.unlockRealName = gc.nameDB.GetName(unlockName, "Item");
		else if (unlockType == "Trait")
			unlock.unlockRealName = gc.nameDB.GetName(unlockName, "StatusEffect");
		else
			unlock.unlockRealName = gc.nameDB.GetName(unlockName, "Unlock");
		// Descriptions use one category for every type, so an Item and a Loadout with the same
		// name get the same text.
		unlock.unlockDescription = gc.nameDB.GetName(unlockName, "Description");

		list.Add(unlock);
		return unlock;
	}
}
