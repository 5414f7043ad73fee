/*
 * Copies a fixed set of player settings between SessionDataBig and an XML file. SaveSettings fills
 * a SettingsData from SessionDataBig and serializes it, and LoadSettings, run from Awake,
 * deserializes the file and writes each field back. Unlocks, high scores, loadouts and other run
 * data are not in SettingsData and are not kept by this class.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

// Keeps the player's settings in the data folder (Saves/Settings.xml): written by SaveSettings, read back at boot.
public class SaveLoad : MonoBehaviour
{
	private GameController gc;

	/// <summary>
	/// A public type with public fields, as XmlSerializer needs; each field is written as an
	/// element named after it, so renaming a field changes what older files are read into.
	/// </summary>
	public class SettingsData
	{
		public int musicVolume;
		public bool extraLifeMode;
		public int vibrationG1;
		public int vibrationG2;
		public string splitScreenMode;
		public float cameraSpeedG1;
		public float cameraSpeedG2;
		public float cameraSpeedKeyboard;
		public string player1Controller;
		public string player2Controller;
		public ControllerScheme player1Keyboard;
		public ControllerScheme player1Gamepad;
		public ControllerScheme player2Gamepad;
		public bool twitchOn;
		public bool twitchTraits;
		public bool twitchRewards;
		public bool twitchLevelFeelings;
	}

	void Awake()
	{
		gc = GameController.gameController;
		// Needs GameController.gameController and its sessionDataBig to exist before this Awake;
		// the loaded values last only if SessionDataBig's Awake, which sets the defaults, has
		// already run.
		LoadSettings();
	}
//---

	public void SaveSettings()
	{
		SessionDataBig sdb = gc.sessionDataBig;
		SettingsData data = new SettingsData();
		data.musicVolume = sdb.musicVolume;
		data.extraLifeMode = sdb.extraLifeMode;
		data.vibrationG1 = sdb.vibrationG1;
		data.vibrationG2 = sdb.vibrationG2;
		data.splitScreenMode = sdb.splitScreenMode;
		data.cameraSpeedG1 = sdb.cameraSpeedG1;
		data.cameraSpeedG2 = sdb.cameraSpeedG2;
		data.cameraSpeedKeyboard = sdb.cameraSpeedKeyboard;
		data.player1Controller = sdb.player1Controller;
		data.player2Controller = sdb.player2Controller;
		data.player1Keyboard = sdb.player1Keyboard;
		data.player1Gamepad = sdb.player1Gamepad;
		data.player2Gamepad = sdb.player2Gamepad;
		data.twitchOn = sdb.twitchOn;
		data.twitchTraits = sdb.twitchTraits;
		data.twitchRewards = sdb.twitchRewards;
		data.twitchLevelFeelings = sdb.twitchLevelFeelings;

		// Creates the Saves folder when it is missing and does nothing when it exists, so the
		// writer below always has a folder to write into.
		Directory.CreateDirectory(SaveFolder());
		// This StreamWriter constructor replaces any earlier file rather than appending to it.
		using (StreamWriter writer = new StreamWriter(SettingsPath()))
			new XmlSerializer(typeof(SettingsData)).Serialize(writer, data);
	}
//---

	private void LoadSettings()
	{
		// With no file yet, SessionDataBig keeps the defaults its Awake set.
		if (!File.Exists(SettingsPath()))
			return;
		SettingsData data;
		using (StreamReader reader = new StreamReader(SettingsPath()))
			data = (SettingsData)new XmlSerializer(typeof(SettingsData)).Deserialize(reader);

		// Fields absent from the file come back as 0, false or null and overwrite whatever
		// SessionDataBig held before.
		SessionDataBig sdb = gc.sessionDataBig;
		sdb.musicVolume = data.musicVolume;
		sdb.extraLifeMode = data.extraLifeMode;
		sdb.vibrationG1 = data.vibrationG1;
		sdb.vibrationG2 = data.vibrationG2;
		sdb.splitScreenMode = data.splitScreenMode;
		sdb.cameraSpeedG1 = data.cameraSpeedG1;
		sdb.cameraSpeedG2 = data.cameraSpeedG2;
		sdb.cameraSpeedKeyboard = data.cameraSpeedKeyboard;
		sdb.player1Controller = data.player1Controller;
		sdb.player2Controller = data.player2Controller;
		sdb.player1Keyboard = data.player1Keyboard;
		sdb.player1Gamepad = data.player1Gamepad;
		sdb.player2Gamepad = data.player2Gamepad;
		sdb.twitchOn = data.twitchOn;
		sdb.twitchTraits = data.twitchTraits;
		sdb.twitchRewards = data.twitchRewards;
		sdb.twitchLevelFeelings = data.twitchLevelFeelings;
	}
//---

	public static string SaveFolder()
	{
		// Application.dataPath is the game's data folder, so where the file ends up depends on the
		// platform.
		return Path.Combine(Application.dataPath, "Saves");
	}

	private static string SettingsPath()
	{
		return Path.Combine(SaveFolder(), "Settings.xml");
	}
}
