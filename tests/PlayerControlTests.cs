/*
 * Tests player input, character select and special abilities, the pause menu, the fader, the
 * camera and the sound by setting buttons, keys and axes on HostInput and stepping EngineLoop.
 * Boot.Game gives a keyboard player and Boot.GamepadGame a pad player; the tests check the action
 * names, maps, selection and movement that follow from each. The local helpers Tap, Walk,
 * ChooseCharacter and NpcInReach press, hold, pick a character and place a target under the mouse.
 * Static state that one test changes, such as InvSlot.autoSort, is reset in finally.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;
using Xunit;

// Section G: player control (input through the device stand-in), the fader, the camera and the sound.
public class PlayerControlTests
{
	static void Tap(string button, int player = 0)
	{
		// The player index defaults to 0, the first player.
		HostInput.PressButton(button, player);
		EngineLoop.Frame();
		HostInput.ReleaseButton(button, player);
		EngineLoop.Frame();
	}

	[Fact]
	public void EachControllerGetsItsSchemeActionNamesAndMaps()
	{
		GameController gc = Boot.Game();
		PlayerControl pc = gc.playerControl;
		// A keyboard game uses K action names and enables only the keyboard map for the first
		// player. The pad game below switches to J names and the gamepad map.
		Assert.Equal("Keyboard", gc.playerAgent.controllerType);
		Assert.Same(gc.playerAgent, pc.keyboardPlayer);
		Assert.Equal("AttackK", pc.attackStr[0]);
		Assert.True(pc.rewiredPlayer[0].controllers.maps.enabled["Keyboard/Keyboard/Default"]);
		Assert.False(pc.rewiredPlayer[1].controllers.maps.enabled["Joystick/Gamepad/Default"]);
		Assert.Equal("Mouse0", gc.sessionDataBig.player1Keyboard.attack);

		gc = Boot.GamepadGame();
		pc = gc.playerControl;
		Assert.Equal("Gamepad", gc.playerAgent.controllerType);
		Assert.Equal("Xbox", pc.controller1);
		Assert.Null(pc.keyboardPlayer);
		Assert.Equal("AttackJ", pc.attackStr[0]);
		Assert.False(pc.rewiredPlayer[0].controllers.maps.enabled["Keyboard/Keyboard/Default"]);
		Assert.True(pc.rewiredPlayer[0].controllers.maps.enabled["Joystick/Gamepad/Default"]);
	}

	[Fact]
	public void TheTitleScreenGivesEachPlayerAPad()
	{
		GameController gc = Boot.Game();
		// With two joysticks, the title screen gives pad 0 to the first player and pad 1 to the
		// second.
		HostInput.joystickCount = 2;
		gc.playerControl.SetTitleControllers();
		Assert.Equal(0, gc.playerControl.rewiredPlayer[0].controllers.assigned.Single().id);
		Assert.Equal(1, gc.playerControl.rewiredPlayer[1].controllers.assigned.Single().id);
	}

	[Fact]
	public void KeysOpenTheInventoryCharacterSheetAndQuestSheet()
	{
		GameController gc = Boot.Game();
		MainGUI gui = gc.playerAgent.mainGUI;

		Tap("InventoryK");
		Assert.True(gui.openedInventory);
		Tap("InventoryK");
		Assert.False(gui.openedInventory);
		Tap("StatsK");
		Assert.True(gui.openedCharacterSheet);
		Tap("QuestsK");
		Assert.True(gui.openedQuestSheet);
		Assert.Same(gc.playerAgent, gui.questSheetScript.openedByPlayer);
	}

	[Fact]
	public void TheWheelCyclesWeaponsAndNumberKeysUseTheToolbar()
	{
		GameController gc = Boot.Game();
		InvDatabase inv = gc.playerAgent.inventory;
		inv.AddItem("Knife", 1);
		inv.AddItem("Crowbar", 1);

		// Starting from Fist, next goes to Knife and then Crowbar in the order they were added,
		// and previous goes back.
		Tap("SelectNextK");
		Assert.Equal("Knife", inv.equippedWeapon.invItemName);
		Tap("SelectNextK");
		Assert.Equal("Crowbar", inv.equippedWeapon.invItemName);
		Tap("SelectPrevK");
		Assert.Equal("Knife", inv.equippedWeapon.invItemName);

		// Toolbar slots start at playerInvSlots, so + 2 is the third slot, which Item3K uses.
		inv.MoveItemToToolbarSlot(inv.FindItem("Crowbar").slotNum, inv.playerInvSlots + 2);
		Tap("Item3K");
		Assert.Equal("Crowbar", inv.equippedWeapon.invItemName);
	}

	[Fact]
	public void ShiftAndANumberOverASlotPutsItsItemOnTheToolbar()
	{
		GameController gc = Boot.Game();
		InvDatabase inv = gc.playerAgent.inventory;
		InvItem banana = inv.AddItem("Banana", 1);
		Tap("InventoryK");
		InvSlot slot = gc.mainGUI.invInterface.Slots.First(s => s.slotNumber == banana.slotNum && s.database == inv);
		Boot.Point(slot);

		// With the modifier held and the mouse over the slot, Item4K puts that slot's item in
		// playerInvSlots + 3, the fourth toolbar slot.
		HostInput.PressButton("ModifierK");
		Tap("Item4K");

		Assert.Same(banana, inv.InvItemList[inv.playerInvSlots + 3]);

		// With auto-sort the box shows the sorted items: the one it shows goes on the toolbar
		inv.AddItem("Rock", 3);
		InvItem hat = inv.AddItem("HardHat", 100);
		InvSlot.autoSort = true;
		try
		{
			// With autoSort on, the slot shows the item sorted into its place after one frame,
			// here the hard hat. That item is the one Item5K moves.
			EngineLoop.Frame();
			Assert.Same(hat, slot.item);
			Tap("Item5K");
			Assert.Same(hat, inv.InvItemList[inv.playerInvSlots + 4]);
		}
		finally
		{
			InvSlot.autoSort = false;
		}
	}

	[Fact]
	public void QuickHealUsesFoodAndTheSpecialAbilityChargesWhileHeld()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		player.inventory.AddItem("Banana", 2);
		player.health = 20f;

		// Quick heal eats one banana, so the count goes from 2 to 1 and health rises above 20.
		Tap("UseHealthK");
		Assert.True(player.health > 20f);
		Assert.Equal(1, player.inventory.FindItem("Banana").invItemCount);

		// With no ability the key does nothing
		HostInput.PressButton("SpecialAbilityK");
		EngineLoop.Run(3);
		Assert.False(player.statusEffects.chargingSpecialAbility);
		HostInput.ReleaseButton("SpecialAbilityK");
		EngineLoop.Frame();

		// With a knife as the special ability, holding the key charges it and releasing the key
		// stops the charge.
		player.inventory.equippedSpecialAbility = player.inventory.AddItem("Knife", 1);
		HostInput.PressButton("SpecialAbilityK");
		EngineLoop.Run(3);
		Assert.True(player.statusEffects.chargingSpecialAbility);
		HostInput.ReleaseButton("SpecialAbilityK");
		EngineLoop.Frame();
		Assert.False(player.statusEffects.chargingSpecialAbility);
	}

	// ---- G8 Character select and special abilities

	// The Floors menu's first floor, then the character's box in the character select, clicked.
	static Agent ChooseCharacter(GameController gc, string character)
	{
		Agent player = gc.playerAgent;
		player.mainGUI.ShowScrollingMenu("Floors", null, player);
		EngineLoop.Frame();
		Boot.Click(player.mainGUI.scrollingMenuScript.buttons.Single(b => b.scrollingButtonType == "Floor1"));
		InvInterface inv = player.mainGUI.invInterface;
		// The character's index in CharacterSelect.characters, added to firstCharacterSelectSlot,
		// finds that character's box.
		Boot.Click(inv.Slots[inv.firstCharacterSelectSlot + System.Array.IndexOf(CharacterSelect.characters, character)]);
		EngineLoop.Frame();
		// The player is read again after the click, because the chosen character is the player
		// from then on.
		return gc.playerAgent;
	}

	// An agent beside the player, its back to it, and the mouse on it.
	static Agent NpcInReach(GameController gc, Agent player, string agentName)
	{
		Agent npc = gc.spawnerMain.SpawnAgent(player.tr.position + new Vector3(0.4f, 0f, 0f), null, agentName);
		// The mouse is put on the NPC's screen point through the player's camera, so the ability
		// aims at it.
		HostInput.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(npc.tr.position);
		EngineLoop.Frame();
		return npc;
	}

	[Fact]
	public void TheCopChosenInTheCharacterSelectArrestsFromBehindWithTheSpecialAbilityKey()
	{
		GameController gc = Boot.Game();
		Agent cop = ChooseCharacter(gc, "Cop");
		Assert.Equal("Cop", cop.agentName);
		Assert.False(gc.mainGUI.openedCharacterSelect);
		Agent npc = NpcInReach(gc, cop, "Thief");
		SpecialAbilityIndicator indicator = cop.worldSpaceGUI.GetComponentInChildren<SpecialAbilityIndicator>();
		Assert.Same(npc, indicator.playfieldObject);
		Assert.Same(SpecialAbilityIndicator.arrestSpr, indicator.image.sprite);
		Image slotImage = cop.mainGUI.nonClickableGUI.transform.Find("EquippedItems/SpecialAbilitySlot/ItemImage").GetComponent<Image>();

		// Using the ability dims the slot image. After 40 frames the NPC is knocked out as
		// Arrested, the indicator is off and the slot image is white again.
		Tap("SpecialAbilityK");
		Assert.True(slotImage.color.a < 1f);
		EngineLoop.Run(40);

		Assert.True(npc.knockedOut);
		Assert.Equal("Arrested", npc.deathMethod);
		Assert.False(indicator.image.enabled);
		Assert.Equal(Color.white, slotImage.color);
	}

	[Fact]
	public void TheThiefChosenInTheCharacterSelectStealsWithTheGlove()
	{
		GameController gc = Boot.Game();
		Agent thief = ChooseCharacter(gc, "Thief");
		Agent npc = NpcInReach(gc, thief, "Goon");
		npc.inventory.AddItem("Banana", 1);
		Assert.Same(SpecialAbilityIndicator.stealSpr, thief.worldSpaceGUI.GetComponentInChildren<SpecialAbilityIndicator>().image.sprite);

		Tap("SpecialAbilityK");
		EngineLoop.Run(40);

		Assert.True(thief.inventory.HasItem("Banana"));
		Assert.False(npc.inventory.HasItem("Banana"));
	}

	[Fact]
	public void TheMenuKeyPausesAndLocksOutGameplayButtons()
	{
		GameController gc = Boot.Game();
		gc.playerAgent.inventory.AddItem("Knife", 1);

		Tap("Menu");
		Assert.True(gc.menuGUI.gameObject.activeSelf);
		// The menu sets Time.timeScale to 0 and blocks gameplay keys, so SelectNextK leaves Fist
		// equipped.
		Assert.Equal(0f, Time.timeScale);
		Tap("SelectNextK");
		Assert.Equal("Fist", gc.playerAgent.inventory.equippedWeapon.invItemName);

		Tap("Menu");
		Assert.False(gc.menuGUI.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AfterDeathSubmitStartsANewRunAndExtraRestarts()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		player.Suicide();
		// Straight after death submit does nothing. After 185 frames it opens the character
		// select.
		Tap("UISubmit");
		Assert.False(gc.mainGUI.openedCharacterSelect);

		EngineLoop.Run(185);
		Tap("UISubmit");
		Assert.True(gc.mainGUI.openedCharacterSelect);

		// The run chosen there starts on the first level again
		InvInterface inv = player.mainGUI.invInterface;
		Boot.Click(inv.Slots[inv.firstCharacterSelectSlot + System.Array.IndexOf(CharacterSelect.characters, "Cop")]);
		Assert.Equal("Cop", gc.playerAgent.agentName);
		// The run chosen after death starts with curLevel at 1.
		Assert.Equal(1, gc.sessionDataBig.curLevel);

		player = gc.playerAgent;
		player.Suicide();
		EngineLoop.Run(185);
		// UIExtra after death restarts with a new, living player agent.
		Tap("UIExtra");
		Assert.NotSame(player, gc.playerAgent);
		Assert.False(gc.playerAgent.dead);
	}

	static void Walk(string button, int frames)
	{
		// Holds the button for the given number of frames, then releases it and runs one more
		// frame.
		HostInput.PressButton(button);
		EngineLoop.Run(frames);
		HostInput.ReleaseButton(button);
		EngineLoop.Frame();
	}

	[Fact]
	public void ThePlayerWalksWithTheMoveKeysIntoAnObjectsReachAndUsesIt()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		ObjectReal computer = gc.objectRealList.First(o => o.objectName == "Computer");

		Tap("InteractK");
		Assert.Null(computer.interactingAgent);

		// Right to below the computer, then up until the computer itself stops the walk
		Walk("MoveRightK", 45);
		Walk("MoveUpK", 240);
		// The x position has to match to one decimal place, and the y gap keeps the player just
		// below the computer.
		Assert.Equal(computer.tr.position.x, player.tr.position.x, 1);
		Assert.InRange(computer.tr.position.y - player.tr.position.y, 0.1f, 0.8f);
		Tap("InteractK");
		Assert.Same(player, computer.interactingAgent);
		Assert.True(player.worldSpaceGUI.openedObjectButtons);
	}

	[Fact]
	public void AWallStopsTheWalkAndADeadPlayerWalksNoMore()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		// The border wall's tiles begin at x 9.6; the body is 0.16 round
		Walk("MoveRightK", 240);
		// The wall at 9.6 minus the 0.16 body gives the upper bound of 9.44. The lower bound
		// allows stopping a few hundredths short.
		Assert.InRange(player.tr.position.x, 9.38f, 9.44f);
		Assert.Equal(2.88f, player.tr.position.y, 2);

		player.Suicide();
		EngineLoop.Frame();
		// A dead player stays where it was, whatever key is held.
		Vector3 deadAt = player.tr.position;
		Walk("MoveLeftK", 30);
		Assert.Equal(deadAt, player.tr.position);
	}

	[Fact]
	public void APadPlayerWalksWithTheLeftStickAtItsSpeed()
	{
		GameController gc = Boot.GamepadGame();
		Agent player = gc.playerAgent;
		float startY = player.tr.position.y;
		HostInput.SetAxis("MoveUpJ", 0.5f);
		EngineLoop.Run(60);
		HostInput.SetAxis("MoveUpJ", 0f);
		EngineLoop.Run(5);
		float halfStick = player.tr.position.y - startY;
		// Half a push on the stick for 60 frames moves the player between 1 and 1.5 units.
		Assert.InRange(halfStick, 1f, 1.5f);

		// A Fast player walks farther on the same push
		player.statusEffects.AddStatusEffect("Fast");
		startY = player.tr.position.y;
		HostInput.SetAxis("MoveUpJ", 0.5f);
		EngineLoop.Run(60);
		// While Fast, the same push has to cover more than 1.2 times that distance.
		Assert.True(player.tr.position.y - startY > halfStick * 1.2f);
	}

	[Fact]
	public void GamepadButtonsWorkAndANumberKeyOnAPadBreaksNothing()
	{
		GameController gc = Boot.GamepadGame();
		Agent player = gc.playerAgent;

		Tap("InventoryJ");
		Assert.True(player.mainGUI.openedInventory);
		// A pad opens the inventory with the first slot selected. Item1J while it is open must
		// raise no error.
		Assert.Same(player.mainGUI.invInterface.Slots[0].selectable, player.mainGUI.curSelected);
		Tap("Item1J");
		Tap("InventoryJ");
		Assert.False(player.mainGUI.openedInventory);
		Tap("MenuJJ");
		Assert.True(gc.menuGUI.onMenu);
		Tap("MenuJJ");
		Assert.False(gc.menuGUI.onMenu);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void HoldingQuestsOnAPadTeleportsToTheObjective()
	{
		GameController gc = Boot.GamepadGame();
		Agent player = gc.playerAgent;
		Agent giver = gc.spawnerMain.SpawnAgent(new Vector3(7.36f, 7.36f, 0f), null, "Hobo");
		player.mainGUI.questSheetScript.otherAgent = giver;

		// With the quest giver set as otherAgent, holding QuestsJ for 30 frames teleports the
		// player within 1 unit of it and closes the sheet.
		HostInput.PressButton("QuestsJ");
		EngineLoop.Run(30);
		HostInput.ReleaseButton("QuestsJ");
		EngineLoop.Run(15);

		Assert.True(Vector2.Distance(player.tr.position, giver.tr.position) < 1f);
		Assert.False(player.mainGUI.openedQuestSheet);
	}

	[Fact]
	public void TheStickAndDPadGiveMenuDirectionsRepeatingWhileHeld()
	{
		GameController gc = Boot.GamepadGame();
		PlayerControl pc = gc.playerControl;

		HostInput.SetAxis("UIHorizontal2", 1f);
		// GetAnalogNEWS gives a compass letter: a stick pushed right reads E.
		Assert.Equal("E", pc.GetAnalogNEWS(1));
		HostInput.SetAxis("UIHorizontal2", 0f);
		// The D-pad's up reads None until the main menu is open, and then it reads N.
		HostInput.PressButton("MenuUpJ");
		EngineLoop.Frame();
		Assert.Equal("None", pc.GetAnalogNEWS(1));
		gc.mainGUI.ShowMainMenu();
		Assert.Equal("N", pc.GetAnalogNEWS(1));
		gc.mainGUI.HideMainMenu();
		HostInput.ReleaseButton("MenuUpJ");

		// A held stick repeats W on only 2 to 4 of 30 frames, not on every frame.
		HostInput.SetAxis("UIHorizontal2", -1f);
		int steps = 0;
		for (int i = 0; i < 30; i++)
		{
			EngineLoop.Frame();
			if (pc.analogNEWSDir[0] == "W")
				steps++;
		}
		Assert.InRange(steps, 2, 4);

		// Opening the menu while the stick is held pauses the game, and the game goes on
		for (int i = 0; i < 10; i++)
		{
			// Each open-and-close runs on a worker thread with a 10 second limit, so a hang fails
			// the test. The game's time scale must be back at 1 afterwards.
			Assert.True(System.Threading.Tasks.Task.Run(() => { Tap("MenuJJ"); Tap("MenuJJ"); }).Wait(10000), "the game froze");
		}
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void KeyCheckHonoursTheControlLockouts()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		PlayerControl pc = gc.playerControl;

		HostInput.PressButton("InteractK");
		EngineLoop.Frame();
		// keyCheck turns false while noGameplayControl or cantPressButtons is set, and
		// cantPressButtons also blocks the mouse button.
		Assert.True(pc.keyCheck("Interact", player));
		player.mainGUI.noGameplayControl = true;
		Assert.False(pc.keyCheck("Interact", player));
		player.mainGUI.noGameplayControl = false;
		pc.cantPressButtons = true;
		Assert.False(pc.keyCheck("Interact", player));
		Assert.False(pc.mouseButtonDown(0));
	}

	[Fact]
	public void VibrationRunsForItsTimeOnThePlayersPadAndStopsWhenTheGameLosesFocus()
	{
		GameController gc = Boot.GamepadGame();
		PlayerControl pc = gc.playerControl;

		// Player 1's 0.5 strength for 0.1 seconds goes to pad one and is back at 0 after 10
		// frames.
		pc.Vibrate(1, 0.5f, 0.1f);
		Assert.Equal(0.5f, GamePad.vibration[PlayerIndex.One][0]);
		EngineLoop.Run(10);
		Assert.Equal(0f, GamePad.vibration[PlayerIndex.One][0]);

		// vibrationG1 at 50 scales the strength to half, so 0.5 becomes 0.25.
		gc.sessionDataBig.vibrationG1 = 50;
		pc.Vibrate(1, 0.5f, 1f);
		Assert.Equal(0.25f, GamePad.vibration[PlayerIndex.One][0]);
		gc.mainGUI.overInterface = true;
		// Losing focus stops the vibration and clears overInterface.
		EngineLoop.ApplicationFocus(false);
		Assert.Equal(0f, GamePad.vibration[PlayerIndex.One][0]);
		Assert.False(gc.mainGUI.overInterface);

		// In a keyboard game player 1 has no pad, so nothing vibrates, and player 2 drives pad
		// one.
		gc = Boot.Game();
		gc.playerControl.Vibrate(1, 0.5f, 0.1f);
		Assert.Empty(GamePad.vibration);
		gc.playerControl.Vibrate(2, 0.5f, 0.1f);
		Assert.Equal(0.5f, GamePad.vibration[PlayerIndex.One][0]);
	}

	[Fact]
	public void DebugKeysZoomAndPauseAndDemoKeysSaveTheMusicVolume()
	{
		string data = Boot.TempFolder();
		GameController gc = Boot.Game(data);
		gc.debugControls = true;
		float zoom = gc.cameraScript.zoomLevel;
		// ZoomIn adds 0.1 to zoomLevel, and Pause sets mainTimeScale to 0.
		Tap("ZoomIn");
		Assert.Equal(zoom + 0.1f, gc.cameraScript.zoomLevel, 3);
		Tap("Pause");
		Assert.Equal(0f, gc.mainTimeScale);

		gc = Boot.Game(data);
		gc.demoMode = true;
		// In demo mode, o sets music volume 95. The player's volume is 0.95 squared, 0.9025, and a
		// new boot reads the saved 95.
		HostInput.PressKey("o");
		EngineLoop.Frame();
		Assert.Equal(95, gc.sessionDataBig.musicVolume);
		Assert.Equal(0.9025f, gc.musicPlayer.volume, 3);
		Assert.Equal(95, Boot.Game(data).sessionDataBig.musicVolume);
	}

	[Fact]
	public void TheFaderEndsTheLevelSkipsCinematicsAndKillsWithTheGiantBomb()
	{
		GameController gc = Boot.Game();
		Fader fader = gc.mainGUI.fader.GetComponent<Fader>();
		gc.audioHandler.Play(gc.playerAgent, "Boombox");
		gc.mainTimeScale = 0.5f;

		// The level's exit fades the screen out; as the fade ends, the sounds stop and a tip shows
		gc.playerAgent.inventory.AddItem("WarpZoner", 1).UseItem();
		// For the first 30 frames the tip text stays empty. By 125 frames the sounds are gone, a
		// tip from the list shows and mainTimeScale is back at 1 from 0.5.
		EngineLoop.Run(30);
		Assert.Equal(string.Empty, gc.mainGUI.proTip.proTipText.text);
		EngineLoop.Run(95);
		Assert.Empty(gc.soundHelperList);
		Assert.Contains(gc.mainGUI.proTip.proTipText.text, gc.mainGUI.proTip.proTips);
		Assert.Equal(1f, gc.mainTimeScale);

		gc.cinematic = true;
		fader.SkipCinematic();
		Assert.False(gc.cinematic);

		// Exploded kills the player, with GiantBomb as the method and Self as the killer.
		fader.Exploded();
		Assert.True(gc.playerAgent.dead);
		Assert.Equal("GiantBomb", gc.playerAgent.deathMethod);
		Assert.Equal("Self", gc.playerAgent.deathKiller);
	}

	[Fact]
	public void APadPlayersButtonsShowWhichOneIsSelected()
	{
		GameController gc = Boot.GamepadGame();
		InvInterface invInterface = gc.mainGUI.invInterface;
		invInterface.itemButtons.SetActive(true);
		Transform first = invInterface.itemButtons.transform.Find("ItemButton1");
		Transform second = invInterface.itemButtons.transform.Find("ItemButton2");
		first.gameObject.SetActive(true);
		second.gameObject.SetActive(true);
		gc.mainGUI.curSelected = first.GetComponent<Button>();
		EngineLoop.Run(2);

		// After two frames the selected button has one colour and the button that is not selected
		// has another.
		Assert.Equal((Color)new Color32(100, 0, 0, 255), first.GetComponent<Image>().color);
		Assert.Equal((Color)new Color32(0, 20, 53, 255), second.GetComponent<Image>().color);
	}

	[Fact]
	public void SoundsPlayThroughPooledHelpersAndStopFadeAndChain()
	{
		GameController gc = Boot.Game();
		AudioHandler audio = gc.audioHandler;
		Agent player = gc.playerAgent;

		// The Explode clip is listed under Explosion while it plays. Within two frames its helper
		// and that entry are gone.
		audio.Play(player, "Explode");
		Assert.Equal("Explode", gc.soundHelperList.Single().clipName);
		Assert.Contains("Explosion", audio.soundsPlaying);
		EngineLoop.Run(2);
		Assert.Empty(gc.soundHelperList);
		Assert.Empty(audio.soundsPlaying);

		// An unknown sound name creates no helper.
		audio.Play(player, "NoSuchSound");
		Assert.Empty(gc.soundHelperList);

		// A gun's 2D sound plays flat; the player's spawn sound (a select sound) plays in place, at full speed
		audio.Play(player, "PistolFire");
		// A spatialBlend of 0 makes the gun's sound fully 2D.
		Assert.Equal(0f, gc.soundHelperList.Single().audioSource.spatialBlend);
		EngineLoop.Run(2);
		audio.Play(player, "Spawn");
		Assert.False(gc.soundHelperList.Single().twoDSound);
		Assert.True(gc.soundHelperList.Single().noSlowdown);
		EngineLoop.Run(2);

		audio.Play(player, "Boombox");
		EngineLoop.Run(5);
		Assert.True(audio.IsPlaying(player, "Boombox"));
		audio.Stop(player, "Boombox");
		EngineLoop.Frame();
		Assert.False(audio.IsPlaying(player, "Boombox"));
		Assert.Empty(audio.soundsPlaying);

		audio.Play(player, "FlamethrowerFire");
		// FlamethrowerFire leads into the loop, and stopping the loop plays its end sound.
		EngineLoop.Run(3);
		Assert.True(audio.IsPlaying(player, "FlamethrowerLoop"));
		audio.Stop(player, "FlamethrowerLoop");
		Assert.True(audio.IsPlaying(player, "FlamethrowerEnd"));

		audio.Play(player, "Boombox");
		// Fade stops the Boombox within 60 frames.
		audio.Fade(player, "Boombox");
		EngineLoop.Run(60);
		Assert.False(audio.IsPlaying(player, "Boombox"));
	}

	[Fact]
	public void PausingHoldsTheSoundsAndTheMusicPlaysItsTrackAtTheSetVolume()
	{
		string data = Boot.TempFolder();
		string tracks = Path.GetDirectoryName(data);
		GameController gc = Boot.Game(data);
		AudioHandler audio = gc.audioHandler;
		audio.Play(gc.playerAgent, "Boombox");
		SoundHelper helper = gc.soundHelperList.Single();

		// A mainTimeScale of 0 stops the helper's audio source, and 1 starts it again.
		gc.mainTimeScale = 0f;
		EngineLoop.Frame();
		Assert.False(helper.audioSource.isPlaying);
		gc.mainTimeScale = 1f;
		EngineLoop.Frame();
		Assert.True(helper.audioSource.isPlaying);

		gc.musicVolume = 50;
		EngineLoop.Run(70);
		// A music volume of 50 gives a player volume of 0.5 squared, 0.25, after 70 frames.
		Assert.Equal(0.25f, gc.musicPlayer.volume, 3);
	}

	[Fact]
	public void TheCameraFollowsThePlayerShakesAndZooms()
	{
		GameController gc = Boot.Game();
		CameraScript cam = gc.cameraScript;
		Transform container = cam.transform.parent;
		gc.playerAgent.Teleport(new Vector3(8f, 8f, 0f));
		// The mouse is centred so the camera has no aim offset, and 60 frames bring it within 2.5
		// units of the player.
		HostInput.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		EngineLoop.Run(60);
		Assert.True(Vector2.Distance(container.position, gc.playerAgent.tr.position) < 2.5f);

		// The shake moves the camera from its local origin, and it settles back within 35 frames.
		gc.ScreenShake(0.5f, 30f, Vector2.zero, gc.playerAgent);
		EngineLoop.Frame();
		Assert.True(((Vector2)cam.transform.localPosition).magnitude > 0.01f);
		EngineLoop.Run(35);
		Assert.True(((Vector2)cam.transform.localPosition).magnitude < 0.01f);

		// The actual camera reaches the new zoomLevel of 1.5 within 60 frames.
		cam.zoomLevel = 1.5f;
		EngineLoop.Run(60);
		Assert.Equal(1.5f, cam.actualCamera.ZoomFactor, 2);
	}

	[Fact]
	public void APadsRightStickMovesTheReticle()
	{
		GameController gc = Boot.GamepadGame();
		Agent player = gc.playerAgent;

		// The right stick moves the target more than 1 unit to the player's right, the reticle is
		// fully opaque and the camera follows the target.
		HostInput.SetAxis("AimXJ", 1f);
		EngineLoop.Run(5);
		Assert.True(player.target.tr.position.x > player.tr.position.x + 1f);
		Assert.Equal(255, player.targetImage.alphaVal);
		Assert.True(gc.cameraScript.followTarget);
	}
}
