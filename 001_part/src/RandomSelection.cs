using System.Collections.Generic;
using UnityEngine;

// Weighted random tables, looked up by table name and category: RandomSelect("Food", "Items") gives one food item.
public class RandomSelection : MonoBehaviour
{
	private GameController gc;

	private class Entry
	{
		public string name;
		public int weight;

		public Entry(string name, int weight)
		{
			this.name = name;
			this.weight = weight;
		}
	}

	private Dictionary<string, List<Entry>> tables = new Dictionary<string, List<Entry>>();

	void Awake()
	{
		gc = GameController.gameController;

		AddTable("Food", "Items", 10, "BaconCheeseburger", "Banana", "HamSandwich", "Beer", "Whiskey");
		AddTable("QuestRewards", "Items", 10, "FirstAidKit", "Pistol", "Shotgun", "Sword", "Axe", "BulletproofVest",
			"Teleporter", "HackingTool", "Lockpick", "Grenade", "Hypnotizer", "FreeItemVoucher", "Necronomicon",
			"QuickEscapeTeleporter", "Syringe", "CritterUpper");
		AddTable("SyringeContents", "StatusEffects", 10, "Giant", "Shrunk", "Fast", "Slow", "Strength", "AlwaysCrit",
			"Enraged", "Paralyzed", "Poisoned", "Dizzy", "Drunk", "ElectroTouch");
	}
//---

	// One name from the table, drawn by weight; null when there is no such table or it is empty.
	public string RandomSelect(string table, string category)
	{
		List<Entry> entries = Table(table, category);
		if (entries == null)
			return null;
		int total = 0;
		foreach (Entry entry in entries)
			total += entry.weight;
		if (total <= 0)
			return null;
		int roll = Random.Range(0, total);
		foreach (Entry entry in entries)
		{
			if (roll < entry.weight)
				return entry.name;
			roll -= entry.weight;
		}
		return null;
	}
//---

	private List<Entry> Table(string table, string category)
	{
		List<Entry> entries;
		if (tables.TryGetValue(category + "/" + table, out entries))
			return entries;

		// The items a default run can give: the unlocked item unlocks.
		if (category == "Items" && table == "DefaultChallenge")
		{
			entries = new List<Entry>();
			foreach (Unlock unlock in gc.sessionDataBig.itemUnlocks)
			{
				if (unlock.unlocked)
					entries.Add(new Entry(unlock.unlockName, 10));
			}
			return entries;
		}

		// "<object>SpawnChance<difficulty>": the harder the scenario, the likelier the object is there.
		if (category == "Others" && table.Contains("SpawnChance"))
		{
			int difficulty;
			if (!int.TryParse(table.Substring(table.LastIndexOf("SpawnChance") + "SpawnChance".Length), out difficulty))
				return null;
			int yes = Mathf.Clamp(difficulty * 20, 0, 100);
			entries = new List<Entry>();
			entries.Add(new Entry("Yes", yes));
			entries.Add(new Entry("No", 100 - yes));
			return entries;
		}
		return null;
	}
//---

	private void AddTable(string table, string category, int weight, params string[] names)
	{
		List<Entry> entries = new List<Entry>();
		foreach (string name in names)
			entries.Add(new Entry(name, weight));
		tables[category + "/" + table] = entries;
	}
}
