using System.IO;
using System.Xml.Linq;
using Google2u;
using SoRLoader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the game as the example does, in an empty scene, with the data folder given.
public static class Boot
{
	/// <summary>
	/// Every test shares the static EngineLoop, HostInput and GameController.gameController, which
	/// is why the assembly turns off parallel tests.
	/// </summary>
	public static GameController Game(string dataPath = null)
	{
		// Reset comes first, since GamepadGame boots twice within one test.
		EngineLoop.Reset();
		// With no folder given, each boot gets a new empty one, so no boot reads files another
		// boot wrote.
		Application.dataPath = dataPath ?? TempFolder();
		new GameObject("GameController").AddComponent<GameController>();
		// One frame runs the controller's lifecycle methods before GameController.gameController
		// is read.
		EngineLoop.Frame();
		return GameController.gameController;
	}

	// The mouse moves onto a UI part (canvas units are screen pixels) and the frame sees it there.
	public static void Point(Component part)
	{
		HostInput.mousePosition = part.transform.position;
		EngineLoop.Frame();
	}

	// The mouse moves off the GUI, to the top left of the screen.
	public static void PointAway()
	{
		// Screen y counts up from the bottom, so this is 40 pixels in from the top and left: y is
		// 1040 at the default height of 1080.
		HostInput.mousePosition = new Vector3(40f, Screen.height - 40f, 0f);
		EngineLoop.Frame();
	}

	// A left click on a UI part: pressed and released over it.
	public static void Click(Component part)
	{
		Point(part);
		// The press and the release land in separate frames, so the game sees both the down and
		// the up.
		HostInput.PressMouseButton(0);
		EngineLoop.Frame();
		HostInput.ReleaseMouseButton(0);
		EngineLoop.Frame();
	}

	// The game booted again with player 1 on a gamepad, as the settings file saved by the game says.
	public static GameController GamepadGame()
	{
		string data = TempFolder();
		Game(data).sessionDataBig.player1Controller = "Gamepad";
		GameController.gameController.saveLoad.SaveSettings();
		// The second boot uses the same folder, so player 1's controller comes from the saved
		// file.
		return Game(data);
	}

	public static string TempFolder()
	{
		string path = Path.Combine(Path.GetTempPath(), "sor-test-" + Path.GetRandomFileName());
		Directory.CreateDirectory(path);
		return path;
	}

	// A data folder whose tl folder holds the game's eight tables as the mod dumps them, with the rows given
	// (table, id, text) translated.
	public static string TranslatedData(params (string table, string id, string text)[] rows)
	{
		string data = TempFolder();
		string tl = Directory.CreateDirectory(Path.Combine(data, "tl")).FullName;
		// The tables are dumped from a game booted on its own empty folder; data holds only what
		// is written to tl.
		GameController gc = Game();
		DBDump<AgentNameDB, AgentNameDBRow>.Dump(gc.AgentNames, Path.Combine(tl, "AgentNames"));
		DBDump<DescriptionNameDB, DescriptionNameDBRow>.Dump(gc.DescriptionNames, Path.Combine(tl, "DescriptionNames"));
		DBDump<DialogueNameDB, DialogueNameDBRow>.Dump(gc.DialogueNames, Path.Combine(tl, "DialogueNames"));
		DBDump<InterfaceNameDB, InterfaceNameDBRow>.Dump(gc.InterfaceNames, Path.Combine(tl, "InterfaceNames"));
		DBDump<ItemNameDB, ItemNameDBRow>.Dump(gc.ItemNames, Path.Combine(tl, "ItemNames"));
		DBDump<ObjectNameDB, ObjectNameDBRow>.Dump(gc.ObjectNames, Path.Combine(tl, "ObjectNames"));
		DBDump<StatusEffectNameDB, StatusEffectNameDBRow>.Dump(gc.StatusEffectNames, Path.Combine(tl, "StatusEffectNames"));
		DBDump<UnlockNameDB, UnlockNameDBRow>.Dump(gc.UnlockNames, Path.Combine(tl, "UnlockNames"));
		// Each row is translated in the dumped file named after its table plus .xml.
		foreach ((string table, string id, string text) in rows)
			Translate(Path.Combine(tl, table + ".xml"), id, text);
		return data;
	}

	public static void Translate(string file, string id, string text)
	{
		// Every RowDump whose id attribute matches gets the new text; an id that matches none
		// leaves the rows as they were, and the file is still saved.
		XDocument dump = XDocument.Load(file);
		foreach (XElement row in dump.Root.Element("rows").Elements("RowDump"))
		{
			if ((string)row.Attribute("id") == id)
				row.Element("text").Value = text;
		}
		dump.Save(file);
	}
}
