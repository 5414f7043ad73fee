/*
 * Tests the boot and the translation mod joined to it: the example program's full run, name tables
 * read from a data folder, a table dumped to XML and loaded back, the text shown for a missing
 * row, and the translated level-end tips. Names are read back through gc.nameDB.GetName with a
 * table type such as "Item", "Agent" or "Dialogue".
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Google2u;
using SoRLoader;
using UnityEngine;
using Xunit;

// Section A: the boot, and the translation mod joined to it.
public class TranslationModTests
{
	[Fact]
	public void TheExampleBootsSpawnsPlayerOneRunsItsFramesAndEnds()
	{
		// Program.Main runs from a reset engine loop. Given 300 and a temp folder, it returns 0
		// and leaves Time.frameCount at 300.
		EngineLoop.Reset();

		Assert.Equal(0, Program.Main(new[] { "300", Boot.TempFolder() }));

		GameController gc = GameController.gameController;
		Agent player = gc.playerAgent;
		Assert.Equal(1, player.isPlayer);
		Assert.Contains(player, gc.agentList);
		Assert.Same(player.inventory, player.GetComponent<InvDatabase>());
		Assert.NotNull(player.statusEffects);
		Assert.Same(player, player.mainGUI.agent);
		Assert.Same(player.mainGUI, gc.mainGUI);
		Assert.NotNull(player.mainGUI.proTip);
		Assert.NotNull(player.worldSpaceGUI);
		Assert.NotNull(player.agentCamera);
		Assert.Equal(300, Time.frameCount);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void BootLoadsTheTranslationsInTheDataFolder()
	{
		// Each tuple is a table, a row id and its text. Rows not given keep their own names, as
		// "Cop" shows, and the translation reaches both an inventory item's shown name and the
		// player's dialogue.
		string data = Boot.TranslatedData(("ItemNames", "Syringe", "注射器"), ("AgentNames", "Soldier", "士兵"), ("DialogueNames", "InventoryFull", "背包满了"));

		GameController gc = Boot.Game(data);

		Assert.Equal("注射器", gc.nameDB.GetName("Syringe", "Item"));
		Assert.Equal("士兵", gc.nameDB.GetName("Soldier", "Agent"));
		Assert.Equal("Cop", gc.nameDB.GetName("Cop", "Agent"));
		Assert.Equal("注射器", gc.playerAgent.inventory.AddItem("Syringe", 1).invItemRealName);
		gc.playerAgent.SayDialogue("InventoryFull");
		Assert.Equal("背包满了", gc.playerAgent.dialogueText);
	}

	[Fact]
	public void ADumpHoldsEveryRowAndLoadsBack()
	{
		GameController gc = Boot.Game();
		string path = Path.Combine(Boot.TempFolder(), "ItemNames");

		// The dump is written to the path with ".xml" added, one RowDump per row name, each with
		// an id attribute and a text element.
		DBDump<ItemNameDB, ItemNameDBRow>.Dump(gc.ItemNames, path);

		XDocument dump = XDocument.Load(path + ".xml");
		Assert.Equal(gc.ItemNames.rowNames.Length, dump.Root.Element("rows").Elements("RowDump").Count());
		Assert.Equal("Laptop", dump.Root.Element("rows").Elements("RowDump").Single(r => (string)r.Attribute("id") == "Laptop").Element("text").Value);

		Boot.Translate(path + ".xml", "Laptop", "Portable");
		DBDump<ItemNameDB, ItemNameDBRow>.Load(gc.ItemNames, path + ".xml");

		Assert.Equal("Portable", gc.nameDB.GetName("Laptop", "Item"));
		Assert.Equal("Fist", gc.nameDB.GetName("Fist", "Item"));

		// A file from another version, without the table's first row and the rest reversed: rows go by their ids.
		string first = gc.ItemNames.rowNames[0];
		XDocument older = XDocument.Load(path + ".xml");
		XElement rows = older.Root.Element("rows");
		// Drops the row whose id is the table's first row name and writes the others in reverse
		// order. Loading it still gives Laptop its "Portable" text, and the dropped row keeps the
		// name it already had.
		rows.ReplaceNodes(rows.Elements("RowDump").Where(r => (string)r.Attribute("id") != first).Reverse().ToList());
		older.Save(path + ".xml");
		DBDump<ItemNameDB, ItemNameDBRow>.Load(gc.ItemNames, path + ".xml");

		Assert.Equal(first, gc.nameDB.GetName(first, "Item"));
		Assert.Equal("Portable", gc.nameDB.GetName("Laptop", "Item"));
		Assert.Equal("Fist", gc.nameDB.GetName("Fist", "Item"));
	}

	[Fact]
	public void AMissingRowShowsAsAnError()
	{
		GameController gc = Boot.Game();

		// Both an unknown row and a known row asked for from the wrong table come back as the id
		// prefixed with "E_".
		Assert.Equal("E_NoSuchThing", gc.nameDB.GetName("NoSuchThing", "Item"));
		Assert.Equal("E_Syringe", gc.nameDB.GetName("Syringe", "Agent"));
	}

	[Fact]
	public void TheLevelEndShowsOneOfTheTranslatedTips()
	{
		GameController gc = Boot.Game();
		ProTip proTip = gc.mainGUI.proTip;

		// Eight tips are offered before any death and 39 once totalDeaths is 1. Each time, the
		// shown text is one of those offered.
		proTip.StartCoroutine(proTip.SetProTipLevelEnd());
		Assert.Equal(8, proTip.proTips.Count);
		Assert.Contains(proTip.proTipText.text, proTip.proTips);

		gc.sessionDataBig.totalDeaths = 1;
		proTip.StartCoroutine(proTip.SetProTipLevelEnd());
		Assert.Equal(39, proTip.proTips.Count);
		Assert.Contains(proTip.proTipText.text, proTip.proTips);
	}
}
