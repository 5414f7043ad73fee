/*
 * Holds data that outlives a single run. Awake gives the settings their defaults (music volume and
 * vibration at 100, camera speeds of 0.1, "FullAndSplit" split screen) and creates every list and
 * array, so other code can add to them without null checks. SaveLoad copies the settings part to
 * and from its file.
 */
using System.Collections.Generic;
using UnityEngine;

// What lasts from run to run: settings, controllers, the unlocks and their currency, the run's floor and music.
public class SessionDataBig : MonoBehaviour
{
	/// <summary>
	/// Read by ProTip, which loads the tips to show according to it.
	/// </summary>
	public int totalDeaths;

	public string player1Controller;
	public string player2Controller;
	public ControllerScheme player1Keyboard;
	public ControllerScheme player1Gamepad;
	public ControllerScheme player2Gamepad;

	public bool extraLifeMode;
	public int musicVolume;
	public int vibrationG1;
	public int vibrationG2;
	public List<string> musicTracks;
	public string splitScreenMode;
	public float cameraSpeedG1;
	public float cameraSpeedG2;
	public float cameraSpeedKeyboard;

	public List<Unlock> challengeUnlocks;
	public List<Unlock> floorUnlocks;
	public List<Unlock> achievementUnlocks;
	/// <summary>
	/// Only entries marked unlocked feed RandomSelection's DefaultChallenge item table, each at
	/// weight 10.
	/// </summary>
	public List<Unlock> itemUnlocks;
	public List<Unlock> loadoutUnlocks;
	public List<Unlock> traitUnlocks;
	public List<string> loadouts1;
	// The characters chosen in the character select (none: the default one)
	public string player1Character;
	public string player2Character;
	public List<string> loadouts2;
	public List<string> challenges;
	public int curLevel;
	/// <summary>
	/// Three entries, sized like SessionData's per-player arrays.
	/// </summary>
	public int[] diamonds;

	public bool twitchOn;
	public bool twitchTraits;
	public bool twitchRewards;
	public bool twitchLevelFeelings;

	public List<HighScore> highScores;

	void Awake()
	{
		musicVolume = 100;
		vibrationG1 = 100;
		vibrationG2 = 100;
		musicTracks = new List<string>();
		splitScreenMode = "FullAndSplit";
		cameraSpeedG1 = 0.1f;
		cameraSpeedG2 = 0.1f;
		cameraSpeedKeyboard = 0.1f;

		challengeUnlocks = new List<Unlock>();
		floorUnlocks = new List<Unlock>();
		achievementUnlocks = new List<Unlock>();
		itemUnlocks = new List<Unlock>();
		loadoutUnlocks = new List<Unlock>();
		traitUnlocks = new List<Unlock>();
		loadouts1 = new List<string>();
		loadouts2 = new List<string>();
		challenges = new List<string>();
		diamonds = new int[3];
		highScores = new List<HighScore>();
	}
}
