/*
 * Checks how co-op players share or split the camera. Each test boots, switches co-op on and
 * restarts the run, then teleports player 2 and steps one frame, so the split or merge for the new
 * distance has already happened when the checks run. The split screen mode reaches the game only
 * through the saved settings file: a first boot writes it, and a second boot from the same folder
 * reads it. The shared camera is cameraScript; in a split, player 1 uses cameraScriptS1 and player
 * 2 uses cameraScriptS2.
 */
using UnityEngine;
using Xunit;

// Section G, job G7 in co-op: the shared camera, the split screen and its merging back.
public class CoopCameraTests
{
	// A new run in co-op: the game started again with the co-op choice made, as the character select would leave it.
	static GameController BootCoop(string data = null)
	{
		GameController gc = Boot.Game(data);
		// Co-op is switched on after the boot, and RestartGame(0) then starts a new run with it,
		// which is why two player agents exist afterwards.
		gc.coopMode = true;
		gc.loadLevel.RestartGame(0);
		EngineLoop.Frame();
		return gc;
	}

	static GameController BootCoopWithSplitScreenMode(string mode)
	{
		string data = Boot.TempFolder();
		GameController gc = Boot.Game(data);
		gc.sessionDataBig.splitScreenMode = mode;
		// Saved into the folder that the boot in BootCoop reads, so the mode is already in force
		// when the co-op run starts.
		gc.saveLoad.SaveSettings();
		return BootCoop(data);
	}

	static void MovePlayer2(GameController gc, float x, float y)
	{
		gc.playerAgent2.Teleport(new Vector3(x, y, 0f));
		EngineLoop.Frame();
	}

	[Fact]
	public void BothPlayersShareOneCameraAtTheStart()
	{
		GameController gc = BootCoop();
		Assert.Equal(2, gc.playerAgentList.Count);
		Assert.Same(gc.cameraScript, gc.playerAgent.agentCamera);
		Assert.Same(gc.cameraScript, gc.playerAgent2.agentCamera);
		Assert.False(gc.cameraScriptS1.gameObject.activeSelf);
		Assert.False(gc.cameraScriptS2.gameObject.activeSelf);
		Assert.False(gc.splitScreen);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void PlayersMovingApartSplitTheScreenWithACameraEach()
	{
		GameController gc = BootCoop();
		Vector3 p1 = gc.playerAgent.tr.position;
		// 23 units across and 13 up still keeps one screen, but 14 straight up splits it, so a
		// smaller vertical distance splits the screen than a horizontal one.
		MovePlayer2(gc, p1.x + 23f, p1.y + 13f);
		Assert.False(gc.splitScreen);

		MovePlayer2(gc, p1.x, p1.y + 14f);
		Assert.True(gc.splitScreen);
		Assert.False(gc.cameraScript.gameObject.activeSelf);
		Assert.True(gc.cameraScriptS1.gameObject.activeSelf);
		Assert.True(gc.cameraScriptS2.gameObject.activeSelf);
		Assert.Same(gc.cameraScriptS1, gc.playerAgent.agentCamera);
		Assert.Same(gc.cameraScriptS2, gc.playerAgent2.agentCamera);
		Assert.True(gc.cameraScript.dividerImage.enabled);
		// Splitting slows time to 0.3; the merge test expects the same value right after merging.
		Assert.Equal(0.3f, Time.timeScale, 3);
		Assert.Equal("FadeSplit", gc.mainGUI.fader.GetComponent<Animator>().playedState);
		Assert.True(gc.playerAgent2.playerIndicator.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(0.8f, gc.cameraScriptS2.zoomLevel);

		EngineLoop.Run(30);
		Assert.True(Vector2.Distance(gc.cameraScriptS2.transform.parent.position, gc.playerAgent2.tr.position) < 2.5f);
		Assert.True(Vector2.Distance(gc.cameraScriptS1.transform.parent.position, p1) < 2.5f);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void PlayersComingBackTogetherMergeTheScreenBetweenThem()
	{
		GameController gc = BootCoop();
		Vector3 p1 = gc.playerAgent.tr.position;
		// Once split at 25 units apart, the players stay split at 21 and merge only at 19, so
		// merging needs them closer than the split did.
		MovePlayer2(gc, p1.x + 25f, p1.y);
		EngineLoop.Run(40);
		MovePlayer2(gc, p1.x + 21f, p1.y);
		Assert.True(gc.splitScreen);

		MovePlayer2(gc, p1.x + 19f, p1.y);
		Assert.False(gc.splitScreen);
		Assert.True(gc.cameraScript.gameObject.activeSelf);
		Assert.False(gc.cameraScriptS1.gameObject.activeSelf);
		Assert.False(gc.cameraScriptS2.gameObject.activeSelf);
		Assert.Same(gc.cameraScript, gc.playerAgent.agentCamera);
		Assert.Same(gc.cameraScript, gc.playerAgent2.agentCamera);
		Assert.False(gc.cameraScript.dividerImage.enabled);
		Assert.Equal(0.3f, Time.timeScale, 3);
		// The merged camera goes straight to the midpoint of players 19 units apart: p1.x + 19 / 2
		// = p1.x + 9.5.
		Assert.Equal(p1.x + 9.5f, gc.cameraScript.transform.parent.position.x, 1);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void TheSharedCameraCentresBetweenThePlayersAndZoomsOutAsTheySpread()
	{
		GameController gc = BootCoop();
		Vector3 p1 = gc.playerAgent.tr.position;
		EngineLoop.Run(100);
		Assert.Equal(0.9f, gc.cameraScript.zoomLevel, 3);

		MovePlayer2(gc, p1.x + 8f, p1.y + 6f);
		EngineLoop.Run(60);
		// Players 8 across and 6 up are 10 apart; the shared camera zooms out from 0.9 to 0.72 and
		// centres on their midpoint.
		Assert.Equal(0.72f, gc.cameraScript.zoomLevel, 3);
		Assert.Equal(0.72f, gc.cameraScript.actualCamera.ZoomFactor, 1);
		Vector3 middle = (p1 + gc.playerAgent2.tr.position) / 2f;
		Assert.True(Vector2.Distance(gc.cameraScript.transform.parent.position, middle) < 0.1f);

		MovePlayer2(gc, p1.x + 4f, p1.y);
		HostInput.PressButton("StatsK");
		EngineLoop.Frame();
		HostInput.ReleaseButton("StatsK");
		EngineLoop.Run(60);
		Assert.True(gc.playerAgent.mainGUI.openedCharacterSheet);
		Assert.Equal(0.795f, gc.cameraScript.zoomLevel, 3);
		// With player 2 at +4 the midpoint is p1.x + 2; with the character sheet open, the camera
		// sits 4.6 units to the left of it and zooms to 0.795.
		Assert.Equal(p1.x + 2f - 4.6f, gc.cameraScript.transform.parent.position.x, 1);
	}

	[Fact]
	public void AGhostPlayerMergesTheScreenOntoTheOtherPlayer()
	{
		GameController gc = BootCoop();
		Vector3 p1 = gc.playerAgent.tr.position;
		MovePlayer2(gc, p1.x + 25f, p1.y);
		Assert.True(gc.splitScreen);

		// Making player 2 a ghost merges the screen within two frames, centred on player 1 at the
		// zoom of 0.9.
		gc.playerAgent2.ghost = true;
		EngineLoop.Run(2);
		Assert.False(gc.splitScreen);
		Assert.Same(gc.cameraScript, gc.playerAgent.agentCamera);
		Assert.True(Vector2.Distance(gc.cameraScript.transform.parent.position, p1) < 0.5f);
		Assert.Equal(0.9f, gc.cameraScript.zoomLevel);
	}

	[Fact]
	public void InSplitModeTheScreenIsSplitEvenWithThePlayersTogether()
	{
		GameController gc = BootCoopWithSplitScreenMode("Split");
		Assert.True(gc.splitScreen);
		Assert.Same(gc.cameraScriptS2, gc.playerAgent2.agentCamera);
		EngineLoop.Run(10);
		Assert.True(gc.splitScreen);
	}

	[Fact]
	public void InFullModeAPlayer2FarAwayIsBroughtBackInsteadOfSplitting()
	{
		GameController gc = BootCoopWithSplitScreenMode("Full");
		Vector3 p1 = gc.playerAgent.tr.position;
		// In Full mode a player 25 units away does not split the screen; instead player 2 ends up
		// within 1.5 units of player 1.
		MovePlayer2(gc, p1.x + 25f, p1.y);
		Assert.False(gc.splitScreen);
		Assert.Same(gc.cameraScript, gc.playerAgent2.agentCamera);
		Assert.True(Vector2.Distance(gc.playerAgent2.tr.position, p1) < 1.5f);
	}
}
