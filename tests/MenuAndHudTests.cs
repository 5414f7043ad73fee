/*
 * Drives the game's scrolling menus, level-end stats screen, feedback form and HUD through a
 * booted game, then checks session data, unlocks and UI text. Input goes in through HostInput
 * button presses and Boot clicks, and the game runs one EngineLoop frame at a time. Most tests
 * boot a fresh game; a test that passes the same temp folder to a second boot reads its saved data
 * back. The helpers at the bottom wrap the common steps: Tap, Open and Row for menus, and
 * KillNear, EndLevel and LevelUpTraits to reach the stats screen and the level-up trait menu.
 * Frame counts in the tests give the game time to reach a result, such as 95 frames for the stats
 * screen to show.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Section F: the scrolling menus, the stats screen, the feedback form, the stats counters and the HUD.
public class MenuAndHudTests
{
	// ---- F1 ScrollingMenu

	[Fact]
	public void TheChallengeSetterMenuTogglesUnlockedChallenges()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		ObjectReal setter = SpawnObject("ChallengeSetter", player);

		// InteractK acts on the setter that SpawnObject placed 0.64 units to the player's right,
		// and opens its Challenges menu.
		Tap("InteractK");
		ScrollingMenu menu = player.mainGUI.scrollingMenuScript;
		Assert.True(player.mainGUI.openedScrollingMenu);
		Assert.Equal("Challenges", menu.menuType);

		// Each click toggles that challenge. The locked ExplodingBodies row adds nothing, so after
		// three clicks the list holds the two unlocked challenges in click order.
		Click(Row(menu, "QuickGame"));
		Click(Row(menu, "HighCost"));
		Click(Row(menu, "ExplodingBodies"));
		Assert.Equal(new[] { "QuickGame", "HighCost" }, gc.sessionDataBig.challenges);
		// A second click on a chosen row removes it, which leaves only HighCost.
		Click(Row(menu, "QuickGame"));
		Assert.Equal(new[] { "HighCost" }, gc.challenges);
		Assert.False(Row(menu, "ExplodingBodies").button.interactable);

		// Closed, the setter can be used again
		Tap("UICancel");
		Assert.False(player.mainGUI.openedScrollingMenu);
		Tap("InteractK");
		Assert.True(player.mainGUI.openedScrollingMenu);
	}

	[Fact]
	public void ChoosingAFloorClosesTheMenuForCharacterSelectAndSetsTheStartLevel()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		ScrollingMenu menu = Open(player, "Floors");

		// A click on Floor2 neither closes the menu nor changes curLevel from 1. Only the Floor1
		// click below does both and opens the character select.
		Click(Row(menu, "Floor2"));
		Assert.True(player.mainGUI.openedScrollingMenu);
		Assert.Equal(1, gc.sessionDataBig.curLevel);

		Click(Row(menu, "Floor1"));
		Assert.False(player.mainGUI.openedScrollingMenu);
		Assert.True(gc.mainGUI.openedCharacterSelect);
		Assert.Equal(0, gc.sessionDataBig.curLevel);
	}

	[Fact]
	public void BuyingAnItemUnlockSpendsDiamondsRevealsWhatNeedsItAndIsSaved()
	{
		string data = Boot.TempFolder();
		GameController gc = Boot.Game(data);
		Agent player = gc.playerAgent;
		// The unlock prices are paid from diamonds[1]. Going from 9 to 4 below shows that the
		// launcher costs 5.
		gc.sessionDataBig.diamonds[1] = 9;
		ScrollingMenu menu = Open(player, "Items");
		ButtonHelper launcher = Row(menu, "RocketLauncher");
		ButtonHelper guided = Row(menu, "GuidedMissileLauncher");
		// A row whose needed unlock is not yet bought hides its name behind ????? and cannot be
		// pressed.
		Assert.Equal("?????", guided.myText.text);
		Assert.False(guided.button.interactable);

		Click(launcher);
		Assert.Equal(4, gc.sessionDataBig.diamonds[1]);
		Assert.Equal(launcher.scrollingButtonUnlock.unlockRealName, launcher.myText.text);
		// Once the launcher is bought, the row that needs it shows its real name and its price of
		// $8.
		Assert.Equal(guided.scrollingButtonUnlock.unlockRealName + " - $8", guided.myText.text);

		// With only 4 diamonds left, the $8 row cannot be bought: the count stays at 4 and the
		// item stays locked.
		Click(guided);
		Assert.Equal(4, gc.sessionDataBig.diamonds[1]);
		Assert.False(gc.unlocks.IsUnlocked("GuidedMissileLauncher", "Item"));

		// A second boot on the same data folder loads the unlock and the diamond count that the
		// purchase saved.
		gc = Boot.Game(data);
		Assert.True(gc.unlocks.IsUnlocked("RocketLauncher", "Item"));
		Assert.Equal(4, gc.sessionDataBig.diamonds[1]);
	}

	[Fact]
	public void BuyingATraitUnlockSpendsDiamondsAndRevealsTheTraitThatNeedsIt()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		gc.sessionDataBig.diamonds[1] = 7;
		ScrollingMenu menu = Open(player, "TraitUnlocks");
		ButtonHelper lunge = Row(menu, "LongLunge");
		ButtonHelper thrower = Row(menu, "KillerThrower");
		Assert.False(thrower.button.interactable);
		// Pointing at a locked row shows ????? as the title, and the details text names the trait
		// that row waits on.
		Boot.Point(thrower);
		Assert.Equal("?????", menu.detailsTitle.text);
		Assert.Contains(gc.nameDB.GetName("LongLunge", "StatusEffect"), menu.detailsText.text);

		Click(lunge);
		Click(Row(menu, "MoreTraitChoices"));

		// Going from 7 to 4 means LongLunge cost 3. The MoreTraitChoices click bought nothing,
		// since that trait is still locked.
		Assert.Equal(4, gc.sessionDataBig.diamonds[1]);
		Assert.True(gc.unlocks.IsUnlocked("LongLunge", "Trait"));
		Assert.False(gc.unlocks.IsUnlocked("MoreTraitChoices", "Trait"));
		Assert.Equal(lunge.scrollingButtonUnlock.unlockRealName, lunge.myText.text);
		Assert.Equal(thrower.scrollingButtonUnlock.unlockRealName + " - $4", thrower.myText.text);
	}

	[Fact]
	public void TheLoadoutMenuKeepsOneUnlockedChoice()
	{
		GameController gc = Boot.Game();
		ScrollingMenu menu = Open(gc.playerAgent, "Loadouts");

		// The loadout holds one choice. Pistol replaces Knife, and the Lockpick click leaves
		// Pistol in place.
		Click(Row(menu, "Knife"));
		Click(Row(menu, "Pistol"));
		Click(Row(menu, "Lockpick"));
		Assert.Equal(new[] { "Pistol" }, gc.sessionDataBig.loadouts1);
		Assert.False(Row(menu, "Knife").scrollingHighlighted);

		// Clicking the chosen row again empties the loadout instead of leaving one entry.
		Click(Row(menu, "Pistol"));
		Assert.Empty(gc.sessionDataBig.loadouts1);
	}

	[Fact]
	public void TheAchievementsAndFloorsOpenAsTheRunReachesTheNextFloor()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		// Two NextLevel calls move the run forward. After that, CompleteFloor1 and Floor2 can be
		// pressed and CompleteFloor2 cannot.
		gc.loadLevel.NextLevel();
		gc.loadLevel.NextLevel();

		ScrollingMenu menu = Open(player, "Achievements");
		// Clicking an achievement row leaves the menu open.
		Click(Row(menu, "CompleteFloor1"));
		Assert.True(player.mainGUI.openedScrollingMenu);
		Assert.True(Row(menu, "CompleteFloor1").button.interactable);
		Assert.False(Row(menu, "CompleteFloor2").button.interactable);
		player.mainGUI.HideScrollingMenu();

		menu = Open(player, "Floors");
		Assert.True(Row(menu, "Floor2").button.interactable);
	}

	[Fact]
	public void TheDetailsPanelShowsTheRowAndWhatALockedRowNeeds()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		ScrollingMenu menu = Open(player, "Items");

		// For an unlocked row the details panel shows the item's name, its description and its
		// image.
		Boot.Point(Row(menu, "RocketLauncher"));
		Assert.Equal(gc.nameDB.GetName("RocketLauncher", "Item"), menu.detailsTitle.text);
		Assert.Equal(gc.nameDB.GetName("RocketLauncher", "Description"), menu.detailsText.text);
		Assert.True(menu.detailsImage.gameObject.activeSelf);

		// For a locked row it shows ?????, names the unlock it needs, hides the image and marks
		// the row as selected.
		Boot.Point(Row(menu, "GuidedMissileLauncher"));
		Assert.Equal("?????", menu.detailsTitle.text);
		Assert.Contains(gc.nameDB.GetName("RocketLauncher", "Item"), menu.detailsText.text);
		Assert.False(menu.detailsImage.gameObject.activeSelf);
		Assert.Same(Row(menu, "GuidedMissileLauncher"), menu.curSelectedButton);
	}

	[Fact]
	public void CancelAndTheWheelWorkWhileAMenuIsOpen()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		ScrollingMenu menu = Open(player, "Items");

		// A negative wheel axis held for one frame scrolls the list, so the scrollbar value drops
		// below 1.
		HostInput.SetAxis("Mouse ScrollWheel", -1f);
		Frames(1);
		HostInput.SetAxis("Mouse ScrollWheel", 0f);
		Assert.True(menu.scrollBar.value < 1f);

		Tap("UICancel");
		Assert.False(player.mainGUI.openedScrollingMenu);

		Open(player, "Challenges");
		// SpecialAbilityK also closes an open scrolling menu.
		Tap("SpecialAbilityK");
		Assert.False(player.mainGUI.openedScrollingMenu);
	}

	[Fact]
	public void WithAGamepadTheMenuShowsButtonHintsAndPagesTenRows()
	{
		GameController gc = Boot.Game();
		// RestartGame(0) follows the setting change, so the new run starts with the gamepad
		// scheme.
		gc.sessionDataBig.player1Controller = "Gamepad";
		gc.loadLevel.RestartGame(0);
		Agent player = gc.playerAgent;
		ScrollingMenu menu = Open(player, "Items");
		Assert.Same(menu.buttons[0].GetComponent<Selectable>(), player.mainGUI.curSelected);
		Assert.Equal(gc.nameDB.GetName("ScrollingInstr4", "Interface"), menu.instructionText2.text);
		Assert.True(menu.instructionTextImage2.gameObject.activeSelf);

		// With a pad, one page-down moves the selection from row 0 to row 10.
		Tap("UIPageDown");
		Assert.Same(menu.buttons[10].GetComponent<Selectable>(), player.mainGUI.curSelected);
		Assert.Equal(10, player.mainGUI.curSelectedChild);
	}

	[Fact]
	public void ARewardPickGoesIntoTheInventoryAndCancelDoesNotCloseTheRewards()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		ScrollingMenu menu = Open(player, "Rewards");
		// The rewards menu offers four rows, and cancel does not close it.
		Assert.Equal(4, menu.buttons.Count);
		Tap("UICancel");
		Assert.True(player.mainGUI.openedScrollingMenu);

		ButtonHelper row = menu.buttons[1];
		string item = row.scrollingButtonItem.invItemName;
		Click(row);
		// The 65 frames let the pick finish. The menu closes, the item is in the inventory and
		// mainTimeScale is back at selectedTimeScale.
		Frames(65);

		Assert.False(player.mainGUI.openedScrollingMenu);
		Assert.Contains(player.inventory.InvItemList, i => i.invItemName == item);
		Assert.Equal(gc.selectedTimeScale, gc.mainTimeScale);
		// The picked-up text over the player is drawn on the world's canvas
		Text said = GameObject.Find("StatusText").GetComponent<Text>();
		Assert.StartsWith(gc.nameDB.GetName(item, "Item"), said.text);
		Assert.NotNull(said.GetComponentInParent<Canvas>());
	}

	[Fact]
	public void TheChatVotesTheLevelFeeling()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		gc.sessionDataBig.twitchOn = true;
		gc.sessionDataBig.twitchLevelFeelings = true;
		// A countdown limit of 1 keeps the vote short enough to end within the 300 frames below.
		gc.twitchFunctions.twitchCountdownLimit = 1;
		ScrollingMenu menu = Open(player, "LevelFeelings");
		Assert.Equal(3, menu.buttons.Count);

		Click(menu.buttons[0]);
		// Votes are read with or without the #, and only a voter's first vote counts. Option 2
		// gets two votes, option 3 gets one, and the first voter's later #3 is ignored.
		gc.twitchFunctions.ReceiveChatMessage("ann", "#2");
		gc.twitchFunctions.ReceiveChatMessage("bob", "2");
		gc.twitchFunctions.ReceiveChatMessage("cat", "#3");
		gc.twitchFunctions.ReceiveChatMessage("ann", "#3");
		Assert.EndsWith("(2)</color>", menu.buttons[1].myText.text);
		Assert.EndsWith("(1)</color>", menu.buttons[2].myText.text);
		// No feeling is chosen while the countdown is still running.
		Assert.Equal(string.Empty, gc.sessionData.nextLevelFeeling);

		// A second of the game's time, slowed by the open menu
		Frames(300);
		Assert.Equal(menu.buttons[1].scrollingButtonLevelFeeling, gc.sessionData.nextLevelFeeling);
		Assert.Equal(gc.nameDB.GetName("Winner", "Interface") + "\n<color=yellow>" + gc.nameDB.GetName("LevelFeeling" + gc.sessionData.nextLevelFeeling + "_Name", "Interface") + "</color> ", gc.twitchFunctions.twitchVoteText.text);
	}

	// ---- F2 StatsScreen, F4 Stats

	[Fact]
	public void TheLevelEndShowsTheLevelAndRunCountsAndGivesTheBonusPoints()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		KillNear(player);
		StatsScreen stats = player.mainGUI.statsScreenScript;

		EndLevel(player);

		Assert.True(gc.finishedLevel);
		Assert.Equal(1f, player.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha);
		// The killed line shows level count | run count, and after one kill both are 1.
		Assert.EndsWith("</color>1 | 1", stats.killed.text);
		// The time is shown as mm:ss with zero padding. Under ten seconds it reads 00:0 followed
		// by the whole seconds, the same for the level and the run.
		Assert.EndsWith("00:0" + (int)gc.stats.timeTaken[1] + " | 00:0" + (int)gc.stats.timeTaken[1], stats.timeTaken.text);
		Assert.Contains(" E ", stats.instructionText.text);
		Assert.EndsWith("</color>1 | 1", stats.angered.text);
		// KillPoints 20 + NoGuns 100 + OnlyFists 200 + NoDestruction 100 + NoDamageTaken 200 + TimeBonus 100
		Assert.Equal(720, player.skillPoints.skillPoints);
		// The 720 points give exactly one gained level.
		Assert.Equal(1, player.skillPoints.levelsGained);
	}

	[Fact]
	public void ContinueOffersTheLevelUpTraitsAndThePickLeadsToTheNextLevelWithTheRunTotals()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		ScrollingMenu menu = LevelUpTraits(player);
		// Four traits are offered: the first belongs to the player's own character and none of the
		// others do.
		Assert.Equal(4, menu.buttons.Count);
		Assert.Contains(player.agentName, menu.buttons[0].scrollingButtonUnlock.agents);
		Assert.DoesNotContain(menu.buttons.Skip(1), b => b.scrollingButtonUnlock.agents.Contains(player.agentName));
		// Cancel does not close the trait choice.
		Tap("UICancel");
		Assert.True(player.mainGUI.openedScrollingMenu);

		string trait = menu.buttons[2].scrollingButtonType;
		Click(menu.buttons[2]);
		Assert.True(player.statusEffects.hasTrait(trait));
		// Picking a trait uses up the gained level.
		Assert.Equal(0, player.skillPoints.levelsGained);

		// 305 frames cover the move to level 2. endStats keeps the run's kill, and the per-level
		// counter starts again at 0.
		Frames(305);
		Assert.Equal(2, gc.sessionDataBig.curLevel);
		Assert.False(gc.finishedLevel);
		Assert.False(player.mainGUI.openedScrollingMenu);
		Assert.Equal(1, gc.sessionData.endStats[1].killed);
		Assert.Equal(0, gc.stats.killed[1]);

		EndLevel(player);
		// 0 | 1 means no kill on this level and one kill over the run.
		Assert.EndsWith("</color>0 | 1", player.mainGUI.statsScreenScript.killed.text);
		Assert.True(player.mainGUI.statsScreenScript.gavePoints);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void APadPlayerPicksTheLevelUpTraitWithTheStickAndAAndPagesALongMenu()
	{
		GameController gc = Boot.GamepadGame();
		Agent player = gc.playerAgent;
		ScrollingMenu menu = LevelUpTraits(player);
		Assert.Same(menu.buttons[0], menu.curSelectedButton);
		// The stick is held down for three frames and then released, which moves the selection
		// exactly one row.
		HostInput.SetAxis("UIVertical2", -1f);
		Frames(3);
		HostInput.SetAxis("UIVertical2", 0f);
		Frames(3);
		Assert.Same(menu.buttons[1], menu.curSelectedButton);
		Assert.Equal(menu.buttons[1].scrollingButtonUnlock.unlockRealName, menu.detailsTitle.text);
		string trait = menu.buttons[1].scrollingButtonType;
		Tap("UISubmit");
		Assert.True(player.statusEffects.hasTrait(trait));

		menu = Open(player, "Items");
		Frames(2);
		Tap("UIPageDown");
		Tap("UIPageDown");
		// Two page-downs from row 0 reach row 20.
		Assert.Equal(20, menu.curSelectedButtonNum);
		Assert.Same(menu.buttons[20].button, player.mainGUI.curSelected);
	}

	[Fact]
	public void APadPlayerWithEveryTraitGetsAnEmptyTraitMenuThatStillPages()
	{
		GameController gc = Boot.GamepadGame();
		Agent player = gc.playerAgent;
		// Giving the player every unlocked trait leaves nothing to offer. Paging the empty menu
		// must log no engine error.
		foreach (Unlock trait in gc.sessionDataBig.traitUnlocks.Where(u => u.unlocked))
			player.statusEffects.AddTrait(trait.unlockName);
		ScrollingMenu menu = LevelUpTraits(player);
		Assert.Empty(menu.buttons);
		Tap("UIPageDown");
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void WithNoLevelGainedContinueGoesStraightToTheNextLevel()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		// At skillLevel 10 the level's points add no level, so submit skips the trait menu and
		// goes straight to level 2.
		player.skillPoints.skillLevel = 10;
		EndLevel(player);

		Tap("UISubmit");
		Assert.Equal(0, player.skillPoints.levelsGained);
		Assert.False(player.mainGUI.openedScrollingMenu);
		Assert.Equal(2, gc.sessionDataBig.curLevel);
		Assert.False(gc.finishedLevel);
	}

	[Fact]
	public void DeathShowsTheRunSummaryWithHowThePlayerDied()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		Agent cop = gc.spawnerMain.SpawnAgent(player.tr.position + new Vector3(0.64f, 0f, 0f), null, "Cop");
		// The player takes the cop's melee hit until dead. The 65 frames then bring up the death
		// summary.
		while (!player.dead)
		{
			player.Damage(cop.melee);
		}
		Frames(65);

		StatsScreen stats = player.mainGUI.statsScreenScript;
		Assert.Equal(1, gc.sessionDataBig.totalDeaths);
		Assert.Contains("StatsTop2", stats.top.text);
		Assert.EndsWith("</color>" + gc.nameDB.GetName("Cop", "Agent"), stats.deathKiller.text);
		// The cop's melee is reported as the Fist item.
		Assert.EndsWith("</color>" + gc.nameDB.GetName("Fist", "Item"), stats.deathMethod.text);
		Assert.EndsWith("</color>1", stats.totalDeaths.text);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ACyanideDeathNamesThePillAndEndsTheDyingPlayersSounds()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		// The loop sound is attached to the player, so the player's death has to end it.
		gc.audioHandler.Play(player, "FireExtinguisherLoop");
		Assert.Contains("FireExtinguisherLoop", gc.audioHandler.soundsPlaying);

		player.inventory.AddItem("CyanidePill", 1).UseItem();
		// 60 * 12 frames give the pill time to kill the player.
		Frames(60 * 12);
		Assert.True(player.dead);
		Assert.DoesNotContain("FireExtinguisherLoop", gc.audioHandler.soundsPlaying);
		Frames(65);
		Assert.EndsWith("</color>" + gc.nameDB.GetName("CyanidePill", "Item"), player.mainGUI.statsScreenScript.deathMethod.text);
	}

	// ---- F3 FeedbackForm

	[Fact]
	public void TheFeedbackFormRefusesAnEmptyMessageSendsToTheMailScriptAndReportsAnUnreachableOne()
	{
		GameController gc = Boot.Game();
		Tap("Menu");
		FeedbackForm form = gc.mainGUI.menuGUI.GetComponentInChildren<FeedbackForm>();
		Text status = form.transform.Find("FeedbackStatus").GetComponent<Text>();
		// DefaultProxy is shared by the whole process, so it is saved here and restored in
		// finally. Later tests then do not send through this server.
		IWebProxy proxy = HttpClient.DefaultProxy;
		// Pointing the proxy at the local server routes the form's request to it.
		using (MailScript.MailScriptServer server = new MailScript.MailScriptServer("YOUR_SECRET_KEY"))
		{
			server.Start();
			try
			{
				HttpClient.DefaultProxy = new WebProxy(server.url);
				// An empty message is refused with a status text before the form finishes.
				Send(form, "");
				Assert.Equal("Message field must be filled in", status.text);

				Send(form, "The doors stick.");
				// A successful send clears the message and disables the send button.
				Assert.Equal("Successfully sent", status.text);
				Assert.Equal(string.Empty, form.feedbackText.text);
				Assert.False(form.sendButton.interactable);

				// Closed, and opened again with the menu
				Boot.Click(form.closeButton);
				Assert.False(gc.menuGUI.onMenu);
				Tap("Menu");
				Assert.Equal(string.Empty, status.text);
				// Nothing listens on the port ClosedPort returns, so the send fails and the button
				// can be pressed again.
				HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ClosedPort() + "/");
				Send(form, "Again.");
				Assert.Equal("An error has occurred", status.text);
				Assert.True(form.sendButton.interactable);
			}
			finally
			{
				HttpClient.DefaultProxy = proxy;
			}
		}
	}

	// ---- F5 HUD

	[Fact]
	public void TheStatusEffectListAddsRefreshesAndRemovesEntries()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		Frames(1);
		StatusEffectDisplay effects = Display(player, "StatusEffectDisplay");
		StatusEffectDisplay traits = Display(player, "TraitDisplay");

		player.statusEffects.AddStatusEffect("Fast", false, null);
		player.statusEffects.AddTrait("Likeable");
		StatusEffect fast = player.statusEffects.StatusEffectList.Single();
		Assert.Contains(gc.nameDB.GetName("Fast", "StatusEffect"), effects.textPieces.Single().myText.text);
		// The timer shows curTime plus one, so a curTime of 9 would read 10.
		Assert.Contains((fast.curTime + 1).ToString(), effects.textPieces.Single().myText.text);
		Assert.Equal("<color=cyan>" + gc.nameDB.GetName("Likeable", "StatusEffect") + "</color>", traits.textPieces.Single().myText.text);

		// After 61 frames the text has refreshed to match the current curTime.
		Frames(61);
		Assert.Contains((fast.curTime + 1) + "</color>", effects.textPieces.Single().myText.text);

		// Within 60 frames of removal the effect's entry is gone, and the trait's entry stays.
		player.statusEffects.RemoveStatusEffect("Fast", false);
		Frames(60);
		Assert.Empty(effects.textPieces);
		Assert.Single(traits.textPieces);
	}

	[Fact]
	public void TheArcadeGamesStateIconFollowsItAndGoesBackToThePool()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		ObjectReal arcade = SpawnObject("ArcadeGame", player);

		arcade.interactingAgent = player;
		// Turning the volume up shows a state icon 0.64 times the sprite's x scale above the
		// arcade game.
		arcade.PressedButton("IncreaseVolume");
		StateIndicator icon = arcade.stateIndicator;
		Frames(1);
		Assert.True(icon.image.enabled);
		Assert.Equal(arcade.tr.position.y + 0.64f * arcade.objectSprite.tr.localScale.x, icon.tr.position.y, 3);

		// After 245 frames the icon is cleared from the object, deactivated and disabled. The next
		// SpawnStateIndicator hands back the same icon, which shows it is pooled.
		Frames(245);
		Assert.Null(arcade.stateIndicator);
		Assert.False(icon.gameObject.activeSelf);
		Assert.False(icon.image.enabled);
		Assert.Same(icon, gc.spawnerMain.SpawnStateIndicator(player, "Search"));
	}

	// ---- helpers

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			EngineLoop.Frame();
	}

	static void Tap(string button)
	{
		// Press and release each get their own frame, so the game sees the button go down and then
		// come up.
		HostInput.PressButton(button);
		EngineLoop.Frame();
		HostInput.ReleaseButton(button);
		EngineLoop.Frame();
	}

	static void Click(ButtonHelper row)
	{
		Boot.Click(row);
	}

	// A kill, the level's end, and continue: the level gained offers its traits.
	static ScrollingMenu LevelUpTraits(Agent player)
	{
		KillNear(player);
		EndLevel(player);
		// Submit on the stats screen continues; with a level gained it opens the Traits menu.
		Tap("UISubmit");
		ScrollingMenu menu = player.mainGUI.scrollingMenuScript;
		Assert.Equal("Traits", menu.menuType);
		return menu;
	}

	static ScrollingMenu Open(Agent player, string menuType)
	{
		// Showing the menu replaces the contents of the GUI's one scrolling menu script, which is
		// returned.
		player.mainGUI.ShowScrollingMenu(menuType, null, player);
		return player.mainGUI.scrollingMenuScript;
	}

	static ButtonHelper Row(ScrollingMenu menu, string name)
	{
		// Single fails the test if no row, or more than one row, has that type.
		return menu.buttons.Single(b => b.scrollingButtonType == name);
	}

	// An object of the level, spawned beside the player by a spawner in the level's chunk.
	static ObjectReal SpawnObject(string objectName, Agent player)
	{
		GameObject spawnerObject = new GameObject("SpawnerObject");
		spawnerObject.transform.SetParent(GameObject.Find("Chunk").transform);
		spawnerObject.transform.position = player.tr.position + new Vector3(0.64f, 0f, 0f);
		SpawnerObject spawner = spawnerObject.AddComponent<SpawnerObject>();
		spawner.direction = string.Empty;
		spawner.spawn(objectName);
		// Last picks the newest object of that name, since the level may already contain others.
		return GameController.gameController.objectRealList.Last(o => o.objectName == objectName);
	}

	static void KillNear(Agent player)
	{
		// The victim is spawned 0.64 units to the right, and the player's melee hits it until it
		// dies.
		Agent victim = GameController.gameController.spawnerMain.SpawnAgent(player.tr.position + new Vector3(0.64f, 0f, 0f), null, "Thief");
		while (!victim.dead)
		{
			victim.Damage(player.melee);
		}
	}

	// The level's exit: the player warps out, and a second later the stats screen shows.
	static void EndLevel(Agent player)
	{
		player.inventory.AddItem("WarpZoner", 1).UseItem();
		Frames(95);
	}

	static StatusEffectDisplay Display(Agent player, string name)
	{
		// Passing true includes inactive displays, and the match is by object name.
		return player.mainGUI.GetComponentsInChildren<StatusEffectDisplay>(true).Single(d => d.gameObject.name == name);
	}

	static void Send(FeedbackForm form, string message)
	{
		form.feedbackText.text = message;
		Boot.Click(form.sendButton);
		// Polls up to 500 times, 10 ms apart, which is about five seconds. It steps a frame on
		// each poll so the form can finish, and fails if the form is still running.
		for (int i = 0; i < 500 && form.isRunning; i++)
		{
			Thread.Sleep(10);
			EngineLoop.Frame();
		}
		Assert.False(form.isRunning);
	}

	static int ClosedPort()
	{
		// Port 0 lets the system pick a free port. Stopping the listener leaves that port with
		// nothing listening.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
