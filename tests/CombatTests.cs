using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Section E: melee swings from the attack press, their hits, special melee, the swing's end, explosions, line of sight.
public class CombatTests
{
	GameController gc;
	Agent player;

	// The booted game: player 1 with the weapon of that name from its inventory in hand.
	void Armed(string weaponName)
	{
		gc = Boot.Game();
		player = gc.playerAgent;
		player.inventory.EquipWeapon(player.inventory.AddItem(weaponName, 100));
	}

	Agent SpawnNpc(string agentName, float dx, float dy = 0f)
	{
		// Offsets are from the player, in world units.
		Agent npc = gc.spawnerMain.SpawnAgent(player.tr.position + new Vector3(dx, dy, 0f), null, agentName);
		EngineLoop.Frame();
		return npc;
	}

	// An object spawned by a SpawnerObject in the level's room, as the level does.
	T SpawnObject<T>(string objectName, float dx, float dy = 0f, string direction = "") where T : ObjectReal
	{
		GameObject spawnerObject = new GameObject("SpawnerObject");
		spawnerObject.transform.SetParent(gc.tileInfo.chunkList[0].transform);
		spawnerObject.transform.position = player.tr.position + new Vector3(dx, dy, 0f);
		SpawnerObject spawner = spawnerObject.AddComponent<SpawnerObject>();
		spawner.direction = direction;
		// The list is copied before the spawn, so the new object is the one of type T not in it;
		// Single throws if the spawn made none or more than one.
		List<ObjectReal> before = new List<ObjectReal>(gc.objectRealList);
		spawner.spawn(objectName);
		T spawned = gc.objectRealList.OfType<T>().Single(o => !before.Contains(o));
		EngineLoop.Frame();
		return spawned;
	}

	// A wall of that material on the tile at that offset from the player.
	TileData Wall(string material, float dx, float dy = 0f)
	{
		// The tests step one tile as 0.64 units, so an offset of 0.64 is the next tile over.
		TileData tile = gc.tileInfo.GetTileData(player.tr.position + new Vector3(dx, dy, 0f));
		tile.wallMaterial = material;
		return tile;
	}

	Vector3 At(TileData tile)
	{
		return gc.tileInfo.TilePosition(tile.posX, tile.posY);
	}

	// The player clicks the attack button with the mouse on that point; the frames of a whole swing run.
	void Swing(Vector3 aim)
	{
		// The aim goes in as screen pixels through the player's camera, as a real mouse would give
		// it.
		HostInput.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(aim);
		Click();
		Frames(30);
	}

	void Click()
	{
		HostInput.PressButton("AttackK");
		// The release comes after this frame, so the caller's next frame sees it.
		EngineLoop.Frame();
		HostInput.ReleaseButton("AttackK");
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			EngineLoop.Frame();
	}

	// E1, and the damage rule: the weapon's damage, raised by Strength; the agent dies at 0 with its killer recorded.
	[Fact]
	public void AttackPressSwingsTheBatWhichHurtsKnocksBackAndKillsTheAgent()
	{
		Armed("BaseballBat");
		Agent victim = SpawnNpc("Thief", -0.4f);
		// 5 health against the bat's 8, so one swing kills.
		victim.health = 5f;
		Swing(victim.tr.position);

		Assert.True(victim.dead);
		Assert.Equal("BaseballBat", victim.deathMethod);
		Assert.Equal(player.agentName, victim.deathKiller);

		Agent npc = SpawnNpc("Thief", 0.4f);
		float startX = npc.tr.position.x;

		Swing(npc.tr.position);

		// The bat takes 8 from a 100-health Thief.
		Assert.Equal(100f - 8f, npc.health);
		// The Thief is knocked east, away from the player, by more than 0.1.
		Assert.True(npc.tr.position.x > startX + 0.1f);
		Assert.True(player.inventory.equippedWeapon.invItemCount < 100);
		Assert.True(gc.stats.meleeUsed[1]);

		player.statusEffects.AddStatusEffect("Strength");
		Swing(npc.tr.position);
		// Strength raises the bat's 8 to 12: 92 − 12 = 80.
		Assert.Equal(100f - 8f - 12f, npc.health);
		// An error collected by the frame loop fails the test even when every other assert holds.
		Assert.Empty(EngineLoop.errors);
	}

	// E1 on the other things a swing meets; a just-spilled item is passed over once.
	[Fact]
	public void SwingDamagesAnObjectKnocksAnItemAwayAndClashesWithAnotherWeapon()
	{
		Armed("Sledgehammer");
		Chair chair = SpawnObject<Chair>("Chair", 0.4f);
		Swing(chair.tr.position);
		// One sledgehammer swing does 15 to the chair.
		Assert.Equal(15, chair.damagedAmount);
		Assert.Same(player, chair.lastHitByAgent);

		Item item = gc.spawnerMain.SpillItem(player.tr.position + new Vector3(-0.8f, 0f, 0f), player.inventory.AddItem("Banana", 1));
		float itemX = item.tr.position.x;
		Swing(item.tr.position);
		// The first swing passes over the just-spilled item, so it has not moved.
		Assert.Equal(itemX, item.tr.position.x);
		Swing(item.tr.position);
		// The second swing knocks it west, away from the player, and makes the player its thrower.
		Assert.True(item.tr.position.x < itemX - 0.1f);
		Assert.Same(player, item.thrower);

		Agent npc = SpawnNpc("Thief", 0f, 1f);
		npc.inventory.EquipWeapon(npc.inventory.AddItem("Knife", 100));
		int hammer = player.inventory.equippedWeapon.invItemCount;
		int knife = npc.inventory.equippedWeapon.invItemCount;
		// The Thief attacks as the player swings, so the weapons clash: each loses 5 and neither
		// agent is hurt.
		npc.melee.Attack(player);
		Swing(npc.tr.position);
		Assert.Equal(hammer - 5, player.inventory.equippedWeapon.invItemCount);
		Assert.Equal(knife - 5, npc.inventory.equippedWeapon.invItemCount);
		Assert.Equal(100f, npc.health);
		Assert.Equal(100f, player.health);
		Assert.Empty(EngineLoop.errors);
	}

	// The wall rule: Wood breaks at 30 damage, Normal at 50, anything but Steel under a giant's 200.
	[Fact]
	public void SwingBreaksAWallOnlyWhenItsDamageBeatsTheMaterial()
	{
		Armed("Sledgehammer");
		player.statusEffects.AddStatusEffect("Strength");
		player.statusEffects.AddStatusEffect("Enraged");
		// Normal one tile east, Wood one tile west.
		TileData normal = Wall("Normal", 0.64f);
		TileData wood = Wall("Wood", -0.64f);

		Swing(At(normal));
		Swing(At(wood));

		// So the hammer with Strength and Enraged deals at least 30 but under 50.
		Assert.Equal("Normal", normal.wallMaterial);
		Assert.Equal(string.Empty, wood.wallMaterial);
		// Breaking the wood wall sets the static Door.freerAgent to the player.
		Assert.Same(player, Door.freerAgent);

		player.statusEffects.AddStatusEffect("Giant");
		TileData steel = Wall("Steel", 0f, 0.64f);
		Swing(At(normal));
		Swing(At(steel));

		// With Giant added the hit reaches 200: Normal breaks, Steel still does not.
		Assert.Equal(string.Empty, normal.wallMaterial);
		Assert.Equal("Steel", steel.wallMaterial);
		Assert.Empty(EngineLoop.errors);
	}

	// E2: from behind (unseen) the hankie knocks out; seen from the front it fails and the victim turns hateful.
	[Fact]
	public void ChloroformFromBehindKnocksOutButSeenFromTheFrontOnlyAngers()
	{
		Armed("ChloroformHankie");
		Agent unaware = SpawnNpc("Thief", 0.4f);

		Swing(unaware.tr.position);

		// The unseen victim is knocked out, the hankie recorded as Chloroform, and turns Hateful
		// all the same.
		Assert.True(unaware.knockedOut);
		Assert.Equal("Chloroform", unaware.deathMethod);
		Assert.Equal("Hateful", unaware.relationships.GetRel(player));

		Agent watching = SpawnNpc("Thief", -0.4f);
		// Turned to face the player; the frame lets the turn take hold before the swing.
		watching.movement.RotateToObject(player.go);
		Frames(1);
		Swing(watching.tr.position);

		Assert.False(watching.knockedOut);
		Assert.Equal(100f, watching.health);
		Assert.Equal("Hateful", watching.relationships.GetRel(player));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void StealingGloveTakesAnItemFromTheVictimsInventory()
	{
		Armed("StealingGlove");
		Agent npc = SpawnNpc("Thief", 0.4f);
		// Emptied first so the banana is all it has; ToArray because DestroyItem changes the list.
		foreach (InvItem item in npc.inventory.InvItemList.ToArray())
			npc.inventory.DestroyItem(item);
		npc.inventory.AddItem("Banana", 3);

		Swing(npc.tr.position);

		Assert.Null(npc.inventory.FindItem("Banana"));
		// The whole stack of 3 moves to the player.
		Assert.Equal(3, player.inventory.FindItem("Banana").invItemCount);
		Assert.Equal(1, gc.stats.stoleItems[1]);
		Assert.Empty(EngineLoop.errors);
	}

	// E3: the weapon shows for the swing and goes when it ends; a click before the combo window is refused, one in it
	// swings again when the first swing ends.
	[Fact]
	public void SwingEndHidesTheWeaponAndOnlyAClickInTheComboWindowSwingsAgain()
	{
		Armed("BaseballBat");
		Agent npc = SpawnNpc("Thief", 0.4f);
		HostInput.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(npc.tr.position);

		Click();
		Frames(2);
		// Two frames into the swing, the weapon shows in place of the arm.
		Assert.True(player.melee.meshRendererMelee.enabled);
		Assert.False(player.melee.realArm1.enabled);
		// This click is still before the combo window, so it is refused: after 20 frames there is
		// one hit only, 100 − 8 = 92.
		Click();
		Frames(20);

		Assert.False(player.melee.meshRendererMelee.enabled);
		Assert.True(player.melee.realArm1.enabled);
		Assert.False(player.melee.boxCollider2D.enabled);
		Assert.Equal(92f, npc.health);

		// A click 10 frames in falls in the window, so a second swing follows: 92 − 8 − 8 = 76.
		Click();
		Frames(10);
		Click();
		Frames(30);

		Assert.Equal(92f - 8f - 8f, npc.health);
		Assert.False(player.melee.attackAnimPlaying);
		Assert.Empty(EngineLoop.errors);
	}

	// E4, and the explosion wall rule: a Normal blast breaks a normal wall but not a steel one; a Huge one breaks steel.
	[Fact]
	public void NormalExplosionHurtsAndPushesAgentsBreaksWallsButNotSteelThenEnds()
	{
		Armed("Fist");
		Vector3 blast = player.tr.position + new Vector3(3f, 0f, 0f);
		Agent npc = SpawnNpc("Thief", 3.5f);
		TileData normal = Wall("Normal", 3f, 0.64f);
		TileData steel = Wall("Steel", 3f, -0.64f);

		// The blast is 3 units east; the Thief stands 0.5 past it, and the walls a tile north and
		// south of it.
		Explosion explosion = gc.spawnerMain.SpawnExplosion(player, blast, "Normal", false);
		Frames(5);

		// The blast's Noise names the player as its source.
		Assert.Same(player, GameObject.Find("Noise").GetComponent<Noise>().noiseAgent);
		// A Normal blast does 30 at 0.5 units: 100 − 30 = 70.
		Assert.Equal(70f, npc.health);
		// Pushed from 0.5 past the blast to beyond 0.6.
		Assert.True(npc.tr.position.x > blast.x + 0.6f);
		Assert.Equal(string.Empty, normal.wallMaterial);
		Assert.Equal("Steel", steel.wallMaterial);
		Assert.True(explosion.initialBreak);
		Assert.True(explosion.initialHitSteel);
		// One wall broken, counted once.
		Assert.Equal(1, gc.stats.destruction[1]);
		Frames(120);
		// The check uses == rather than Assert.Null, because a destroyed engine object compares
		// equal to null only through the engine's == operator.
		Assert.True(explosion == null);

		// Same spot: a Huge blast breaks the steel wall the Normal one left.
		gc.spawnerMain.SpawnExplosion(player, blast, "Huge", false);
		Frames(5);
		Assert.Equal(string.Empty, steel.wallMaterial);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ABlastAtATilesCentreBreaksTheWallsEastAndWestOfIt()
	{
		Armed("Fist");
		// 3.2 is five tiles of 0.64; the walls sit one tile either side, at 3.84 and 2.56.
		Vector3 blast = player.tr.position + new Vector3(3.2f, 0f, 0f);
		TileData east = Wall("Normal", 3.84f);
		TileData west = Wall("Normal", 2.56f);

		gc.spawnerMain.SpawnExplosion(player, blast, "Normal", false);
		Frames(5);

		Assert.Equal(string.Empty, east.wallMaterial);
		Assert.Equal(string.Empty, west.wallMaterial);
	}

	[Fact]
	public void EmpExplosionSwitchesOffElectronicsAndHurtsNoOne()
	{
		Armed("Fist");
		AmmoDispenser dispenser = SpawnObject<AmmoDispenser>("AmmoDispenser", 3f);
		// The Thief stands 0.5 from the blast, where a Normal one does 30; here it loses nothing.
		Agent npc = SpawnNpc("Thief", 3.5f);

		gc.spawnerMain.SpawnExplosion(player, dispenser.tr.position, "EMP", false);
		Frames(5);

		Assert.False(dispenser.functional);
		Assert.Equal(100f, npc.health);
		Assert.Empty(EngineLoop.errors);
	}

	// E5, the line-of-sight rule: walls, doors and bars stand between; melee stops at them, blasts at steel (and a
	// harmless blast at any wall or door).
	[Fact]
	public void WallsDoorsAndBarsBlockMeleeAndExplosions()
	{
		Armed("Knife");
		// 0.75 north, with a Normal wall on the tile 0.64 north in between.
		Agent behindWall = SpawnNpc("Thief", 0f, 0.75f);
		Wall("Normal", 0f, 0.64f);
		Swing(behindWall.tr.position);
		// The door is half a tile east, facing E, with the Thief behind it at 0.6; the bars mirror
		// this to the west.
		SpawnObject<Door>("Door", 0.32f, 0f, "E");
		Agent behindDoor = SpawnNpc("Thief", 0.6f);
		Swing(behindDoor.tr.position);
		SpawnObject<Bars>("Bars", -0.32f, 0f, "E");
		Agent behindBars = SpawnNpc("Thief", -0.6f);
		Swing(behindBars.tr.position);

		Assert.Equal(100f, behindWall.health);
		Assert.Equal(100f, behindDoor.health);
		Assert.Equal(100f, behindBars.health);

		Vector3 blast = player.tr.position + new Vector3(3f, 0f, 0f);
		// Steel is one tile north of the blast and the Thief two tiles north; the Thief in the
		// open, 1 south, takes 30.
		Agent behindSteel = SpawnNpc("Thief", 3f, 1.28f);
		Wall("Steel", 3f, 0.64f);
		Agent inTheOpen = SpawnNpc("Thief", 3f, -1f);
		gc.spawnerMain.SpawnExplosion(player, blast, "Normal", false);
		Frames(5);

		Assert.Equal(100f, behindSteel.health);
		Assert.Equal(70f, inTheOpen.health);

		Door dizzyDoor = SpawnObject<Door>("Door", 3.32f, 3f, "E");
		// The blast is half a tile west of the door; one Thief is a tile east of the blast, behind
		// the door, and the other is 0.5 north of it in the open.
		Vector3 dizzyBlast = new Vector3(dizzyDoor.tr.position.x - 0.32f, dizzyDoor.tr.position.y, 0f);
		// SpawnNpc takes offsets from the player, so the blast point is turned into one.
		Vector3 fromPlayer = dizzyBlast - player.tr.position;
		Agent dizzyBehindDoor = SpawnNpc("Thief", fromPlayer.x + 0.64f, fromPlayer.y);
		Agent dizzyInTheOpen = SpawnNpc("Thief", fromPlayer.x, fromPlayer.y + 0.5f);
		gc.spawnerMain.SpawnExplosion(player, dizzyBlast, "Dizzy", false);
		Frames(5);

		// A Dizzy blast is harmless, so even a door stops it; the Thief in the open is dizzy but
		// unhurt.
		Assert.False(dizzyBehindDoor.statusEffects.hasStatusEffect("Dizzy"));
		Assert.True(dizzyInTheOpen.statusEffects.hasStatusEffect("Dizzy"));
		Assert.Equal(100f, dizzyInTheOpen.health);
		Assert.Empty(EngineLoop.errors);
	}

	// The weapons the swing has no animation of its own for (Jackhammer, KnockerMelee, FlamingHook) swing as a punch,
	// so that swing ends too and the next one comes.
	[Fact]
	public void AJackhammerSwingEndsSoTheNextSwingComes()
	{
		Armed("Jackhammer");
		Agent npc = SpawnNpc("Thief", 0.4f);

		// Both swings hit only if the first one ends.
		Swing(npc.tr.position);
		float afterOne = npc.health;
		Swing(npc.tr.position);

		Assert.True(afterOne < 100f);
		Assert.True(npc.health < afterOne);
		Assert.False(player.melee.attackAnimPlaying);
		Assert.Empty(EngineLoop.errors);
	}
}
