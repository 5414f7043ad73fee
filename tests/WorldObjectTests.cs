/*
 * Tests the world objects through the paths a player uses. Objects are either found in the booted
 * level or spawned through a SpawnerObject, then driven by Interact, menu clicks, use-on slots,
 * laptop hacks, damage, explosions or simulated key presses, with EngineLoop.Frame advancing time.
 * The helpers share the booted GameController and its player agent. Click and UseOn assert that a
 * menu or use-on grid is already open, so Interact has to come before them. Most tests end by
 * checking that EngineLoop logged no errors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Section D: the world objects, spawned as the level spawns them and used through their menus.
public class WorldObjectTests
{
	// The booted game at game speed 8 (the player's speed setting), so that timed work takes few frames.
	static GameController Game()
	{
		GameController gc = Boot.Game();
		gc.selectedTimeScale = 8f;
		gc.mainTimeScale = 8f;
		return gc;
	}

	// The game booted, a frame on: the level's people have taken their places.
	static GameController LevelGame()
	{
		GameController gc = Boot.Game();
		EngineLoop.Frame();
		return gc;
	}

	// An object spawned by a SpawnerObject in a room, as the level does; its Start has run.
	static T Spawn<T>(GameController gc, string objectName, float x, float y, Chunk chunk = null, int chunkNum = 1, string direction = "") where T : ObjectReal
	{
		// Without a chunk, the spawner goes under the level's first chunk with chunk number 1.
		GameObject spawnerObject = new GameObject("SpawnerObject");
		spawnerObject.transform.SetParent((chunk ?? gc.tileInfo.chunkList[0]).transform);
		spawnerObject.transform.position = new Vector3(x, y, 0f);
		SpawnerObject spawner = spawnerObject.AddComponent<SpawnerObject>();
		spawner.direction = direction;
		spawner.startingChunk = chunkNum;
		// Snapshots the object list, spawns and runs one frame, then returns the single new object
		// of type T. Single throws if the spawn was called off or made two of that type.
		List<ObjectReal> before = new List<ObjectReal>(gc.objectRealList);
		spawner.spawn(objectName);
		EngineLoop.Frame();
		return gc.objectRealList.OfType<T>().Single(o => !before.Contains(o));
	}

	static Chunk NewChunk(int sector)
	{
		GameObject chunkObject = new GameObject("Chunk");
		// Every new chunk sits at (5.12, 5.12); only its sector and the chunk number passed to
		// Spawn differ between tests.
		chunkObject.transform.position = new Vector3(5.12f, 5.12f, 0f);
		Chunk chunk = chunkObject.AddComponent<Chunk>();
		chunk.sector = sector;
		return chunk;
	}

	// Clicks the object menu's button of that text.
	static void Click(Agent player, string buttonText)
	{
		WorldSpaceGUI gui = player.worldSpaceGUI;
		Assert.True(gui.openedObjectButtons, "no menu open for " + buttonText);
		// The button is taken at the same index in objectButtonList as its text in buttonTexts.
		// The failure message lists every text when the wanted one is missing.
		int i = gui.buttonTexts.IndexOf(buttonText);
		Assert.True(i >= 0, buttonText + " not in " + string.Join(",", gui.buttonTexts));
		Boot.Click(gui.objectButtonList[i].button);
	}

	static List<string> Menu(Agent player)
	{
		// An empty list stands for a closed menu, so a closed menu fails any comparison with
		// expected buttons.
		return player.worldSpaceGUI.openedObjectButtons ? player.worldSpaceGUI.buttonTexts : new List<string>();
	}

	// Uses the item on the object from the open use-on grid, or the toolbar beside it, as a click on its box does.
	static void UseOn(Agent player, InvItem item)
	{
		Assert.True(player.worldSpaceGUI.openedUseOn);
		// Takes the first slot of type UseOn or Toolbar that holds this exact item.
		InvSlot slot = player.mainGUI.invInterface.Slots.First(s => (s.slotType == "UseOn" || s.slotType == "Toolbar") && s.item == item);
		Boot.Click(slot);
	}

	// Hacks the object with a laptop from the player's inventory and waits for the hack to finish.
	static void Hack(Agent player, ObjectReal target)
	{
		// Reuses a laptop the player already holds before adding one. TargetObject with "Combine"
		// must accept the object for the hack to start.
		InvItem laptop = player.inventory.FindItem("Laptop") ?? player.inventory.AddItem("Laptop", 1);
		laptop.OperateItem();
		Assert.True(laptop.TargetObject(target, "Combine"));
		Frames(20);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			EngineLoop.Frame();
	}

	static string Said(GameController gc, string dialogue)
	{
		// Dialogue is compared as its translated text from the Dialogue table.
		return gc.nameDB.GetName(dialogue, "Dialogue");
	}

	static Agent NewAgent(GameController gc, string agentName, float x, float y)
	{
		// Spawns the agent by name at the point and gives it one frame to start.
		Agent agent = gc.spawnerMain.SpawnAgent(new Vector3(x, y, 0f), null, agentName);
		EngineLoop.Frame();
		return agent;
	}

	[Fact]
	public void TheMenuButtonsReachTheObjectAndDoneClosesIt()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		Computer computer = gc.objectRealList.OfType<Computer>().Single();

		computer.Interact(player);
		Assert.Equal(new[] { "ReadEmail", "OpenDoors", "Done" }, Menu(player));
		Assert.Equal(gc.nameDB.GetName("ReadEmail", "Interface"), player.worldSpaceGUI.objectButtonList[0].myText.text);

		// Reading email answers with the check-email line and keeps the same three buttons.
		Click(player, "ReadEmail");
		Assert.Equal(Said(gc, "ComputerCheckEmail"), player.dialogueText);
		Assert.Equal(new[] { "ReadEmail", "OpenDoors", "Done" }, Menu(player));

		// Done closes the menu and clears both the computer's interacting agent and the player's
		// interaction object.
		Click(player, "Done");
		Assert.False(player.worldSpaceGUI.openedObjectButtons);
		Assert.Null(computer.interactingAgent);
		Assert.Null(player.interactionHelper.interactionObject);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AirConditionerPoisonsTheRoomsVentsWithASyringe()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		AirConditioner air = Spawn<AirConditioner>(gc, "AirConditioner", 3.52f, 5.76f);
		GasVent vent = Spawn<GasVent>(gc, "GasVent", 5.76f, 5.76f);
		// The second vent is in a new sector-0 chunk with chunk number 2, and it is checked to
		// stay untouched.
		Chunk otherRoom = NewChunk(0);
		GasVent otherVent = Spawn<GasVent>(gc, "GasVent", 7.04f, 5.76f, otherRoom, 2);

		air.Interact(player);
		Assert.Equal(Said(gc, "CantUseAirConditioner"), player.dialogueText);
		Assert.False(player.worldSpaceGUI.openedObjectButtons);

		// Two syringes are added so that inserting one leaves a count of 1. The gas carries that
		// syringe's first content as its only entry and comes from the vent in the air
		// conditioner's room.
		InvItem syringe = player.inventory.AddItem("Syringe", 2);
		string drug = syringe.contents[0];
		air.Interact(player);
		Click(player, "InsertItem");
		UseOn(player, syringe);
		Frames(20);

		Assert.Equal(1, syringe.invItemCount);
		Gas gas = gc.playfieldObjectDic.Values.OfType<Gas>().Single();
		Assert.Equal(new[] { drug }, gas.contents);
		Assert.Same(vent, gas.gasVent);
		Assert.Empty(otherVent.contents);
		Assert.False(otherVent.releasedGas);

		// Once the room is gassing, a further use is refused with AlreadyGassing and no
		// interaction starts.
		air.Interact(player);
		Assert.Equal(Said(gc, "AlreadyGassing"), player.dialogueText);
		Assert.Null(air.interactingAgent);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AmmoDispenserRefillsAGunForMoneyAndAHackMakesItCheaper()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		AmmoDispenser ammo = gc.objectRealList.OfType<AmmoDispenser>().Single();

		ammo.Interact(player);
		Assert.Equal(Said(gc, "CantUseAmmoDispenser"), player.dialogueText);

		InvItem pistol = player.inventory.AddItem("Pistol", 1);
		ammo.Interact(player);
		Click(player, "RefillGun");
		UseOn(player, pistol);
		// Without money the refill is refused with NeedCash, and the pistol keeps its one round.
		Assert.Equal(Said(gc, "NeedCash"), player.dialogueText);
		Assert.Equal(1, pistol.invItemCount);

		InvItem money = player.inventory.AddItem("Money", 500);
		UseOn(player, pistol);
		Assert.Equal(Said(gc, "AmmoDispenserFilled"), player.dialogueText);
		Assert.Equal(pistol.maxAmmo, pistol.invItemCount);
		// fullPrice is what the refill from 1 round to maxAmmo cost: the item value less one
		// round's share. A value of 100 with 20 rounds would cost (int)(100 - 5) = 95.
		int fullPrice = 500 - money.invItemCount;
		Assert.Equal((int)(pistol.itemValue - pistol.itemValue / (float)pistol.maxAmmo), fullPrice);

		// A full gun is refused with no charge.
		UseOn(player, pistol);
		Assert.Equal(Said(gc, "AmmoDispenserFull"), player.dialogueText);
		Assert.Equal(500 - fullPrice, money.invItemCount);

		Hack(player, ammo);
		Assert.Equal(new[] { "ReduceAmmoPrices", "Done" }, Menu(player));
		Click(player, "ReduceAmmoPrices");
		Assert.False(ammo.hackable);

		// After the hack, the same 1-round-to-full refill costs 75 percent of fullPrice, rounded
		// down.
		pistol.invItemCount = 1;
		ammo.Interact(player);
		Click(player, "RefillGun");
		UseOn(player, pistol);
		Assert.Equal(500 - fullPrice - (int)(fullPrice * 0.75f), money.invItemCount);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void DamageBreaksAnObjectAtItsThresholdAndItLeavesTheRegistries()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		Chair chair = gc.objectRealList.OfType<Chair>().Single();
		Chair chair2 = Spawn<Chair>(gc, "Chair2", 3.52f, 5.76f);
		BarStool stool = Spawn<BarStool>(gc, "BarStool", 4.8f, 5.76f);
		Computer computer = gc.objectRealList.OfType<Computer>().Single();
		int fist = player.FindDamage(player.melee, true);

		// The loop lands one hit per fist-damage step while the running total stays under 30. With
		// fist 5 that is 5 hits for 25 damage, so the chair still stands, and the sixth hit brings
		// it to 30 and breaks it.
		for (int hits = fist; hits < 30; hits += fist)
			chair.Damage(player.melee);
		Assert.False(chair.destroyed);
		chair.Damage(player.melee);
		Assert.True(chair.destroyed);
		Assert.Same(player, chair.lastHitByAgent);
		// A broken object stays registered until the next frame removes it from objectRealList,
		// objectRealDic and playfieldObjectDic.
		Assert.Contains(chair, gc.objectRealList);
		EngineLoop.Frame();
		Assert.DoesNotContain(chair, gc.objectRealList);
		Assert.DoesNotContain(chair, gc.objectRealDic.Values);
		Assert.DoesNotContain(chair, gc.playfieldObjectDic.Values);

		Assert.Equal(5, fist);
		// A single 5-point fist hit breaks the second chair and the stool but not the computer.
		chair2.Damage(player.melee);
		stool.Damage(player.melee);
		computer.Damage(player.melee);
		Assert.True(chair2.destroyed);
		Assert.True(stool.destroyed);
		Assert.False(computer.destroyed);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AnEmpLeavesMachinesDeadAndTheyRefuseUse()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		CapsuleMachine capsule = gc.objectRealList.OfType<CapsuleMachine>().Single();
		Chair chair = gc.objectRealList.OfType<Chair>().Single();

		// An EMP at the capsule machine leaves it non-functional and broken while the chair keeps
		// working. The dead machine then opens no menu and takes no interacting agent.
		gc.spawnerMain.SpawnExplosion(player, capsule.tr.position, "EMP", false);
		Frames(10);

		Assert.False(capsule.functional);
		Assert.True(capsule.isBroken());
		Assert.True(chair.functional);
		capsule.Interact(player);
		Assert.False(player.worldSpaceGUI.openedObjectButtons);
		Assert.Null(capsule.interactingAgent);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ArcadeGameHackedLuresWithFourNoisesUnderAnIcon()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		ArcadeGame arcade = Spawn<ArcadeGame>(gc, "ArcadeGame", 3.52f, 5.76f);

		// Before the hack, the arcade opens no menu.
		arcade.Interact(player);
		Assert.False(player.worldSpaceGUI.openedObjectButtons);

		Hack(player, arcade);
		Assert.Equal(new[] { "IncreaseVolume", "Done" }, Menu(player));
		Click(player, "IncreaseVolume");
		StateIndicator icon = arcade.stateIndicator;
		Assert.Equal("HighVolumeRepeating", icon.curAnim);

		// GameObject.Find returns one object named Noise per call, so the 40 frames collect each
		// distinct noise from the arcade as it appears. Four attract distractions are expected,
		// after which the arcade has dropped its indicator and the icon is switched off.
		List<Noise> noises = new List<Noise>();
		for (int i = 0; i < 40; i++)
		{
			GameObject noiseObject = GameObject.Find("Noise");
			Noise noise = noiseObject != null ? noiseObject.GetComponent<Noise>() : null;
			if (noise != null && noise.noiseObject == arcade && !noises.Contains(noise))
				noises.Add(noise);
			EngineLoop.Frame();
		}
		Assert.Equal(4, noises.Count);
		Assert.All(noises, n => Assert.True(n.distraction && n.noiseType == "Attract"));
		Assert.Null(arcade.stateIndicator);
		Assert.False(icon.gameObject.activeSelf);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AugmentationBoothSellsAnOfferedTraitForACanister()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		player.statusEffects.AddTrait("Likeable");
		player.statusEffects.AddTrait("MoreFollowers");
		player.statusEffects.AddTrait("GoodTrader");
		player.statusEffects.AddTrait("KnockbackLess");
		player.statusEffects.AddTrait("MedicalProfessional");
		// With these five traits held, the booth offers exactly IdentifyScience and
		// RegenerateHealthWhenLow, compared in sorted order.
		AugmentationBooth booth = Spawn<AugmentationBooth>(gc, "AugmentationBooth", 3.52f, 5.76f);
		Assert.Equal(new[] { "IdentifyScience", "RegenerateHealthWhenLow" }, booth.finalTraitList.OrderBy(t => t));

		booth.Interact(player);
		Assert.Equal(Said(gc, "AugmentationBoothNoCanister"), player.dialogueText);
		Assert.False(player.worldSpaceGUI.openedObjectButtons);

		player.inventory.AddItem("AugmentationCanister", 1);
		booth.Interact(player);
		// Each button's text is a trait name. Pointing at the first button fills the tooltip with
		// that trait's translated name and description.
		string trait = Menu(player)[0];
		Boot.Point(player.worldSpaceGUI.objectButtonList[0]);
		InvInterface inv = player.mainGUI.invInterface;
		Assert.Equal(gc.nameDB.GetName(trait, "StatusEffect"), inv.tooltipText0[0].text);
		Assert.Equal(gc.nameDB.GetName(trait, "Description"), inv.tooltipText1[0].text);

		// Buying uses up the canister, adds the trait, removes it from the offer and leaves the
		// booth functional.
		Click(player, trait);
		Assert.True(player.statusEffects.hasTrait(trait));
		Assert.False(player.inventory.HasItem("AugmentationCanister"));
		Assert.Equal(Said(gc, "AugmentationBoothSuccess"), player.dialogueText);
		Assert.DoesNotContain(trait, booth.finalTraitList);
		Assert.True(booth.functional);
		Assert.Empty(EngineLoop.errors);
	}

	static void Press(string button)
	{
		// Holds the button for one frame and releases it on the next, so the game reads a single
		// press.
		HostInput.PressButton(button);
		EngineLoop.Frame();
		HostInput.ReleaseButton(button);
		EngineLoop.Frame();
	}

	// The move key held until the player is where it should be, or stopped.
	static void WalkUntil(string button, System.Func<bool> there)
	{
		HostInput.PressButton(button);
		// The condition is checked before each frame, and the walk gives up after 120 frames so
		// that a blocked walk still ends.
		for (int i = 0; i < 120 && !there(); i++)
			EngineLoop.Frame();
		HostInput.ReleaseButton(button);
		EngineLoop.Frame();
	}

	static bool Alarm()
	{
		// Looks only at the one object named Noise that GameObject.Find returns.
		GameObject noise = GameObject.Find("Noise");
		return noise != null && noise.GetComponent<Noise>().noiseType == "Alarm";
	}

	// Walks with a move key held that many frames; true when an alarm went off on the way.
	static bool WalkHearingAlarm(string button, int frames)
	{
		bool alarm = false;
		HostInput.PressButton(button);
		for (int i = 0; i < frames; i++)
		{
			EngineLoop.Frame();
			// The alarm is sampled every frame and kept once seen, so a noise heard on any frame
			// of the walk counts.
			alarm |= Alarm();
		}
		HostInput.ReleaseButton(button);
		EngineLoop.Frame();
		return alarm;
	}

	[Fact]
	public void TheComputerOpensTheTrapDoorUnderTheLevelsWorkerAndSwitchesOffTheLaserThatRaisesTheAlarm()
	{
		GameController gc = LevelGame();
		Agent player = gc.playerAgent;
		player.statusEffects.AddTrait("TechExpert");
		TrapDoor trapDoor = gc.objectRealList.OfType<TrapDoor>().Single();
		// The worker is the agent standing within 0.1 of the trap door.
		Agent worker = gc.agentList.Single(a => Vector2.Distance(a.tr.position, trapDoor.tr.position) < 0.1f);
		LaserEmitter laser = gc.objectRealList.OfType<LaserEmitter>().Single();

		// On the way up to the computer, the player crosses the laser's beam
		WalkHearingAlarm("MoveRightK", 45);
		// Walking up for 240 frames after 45 frames to the right must pass an alarm. The interact
		// press that follows opens the computer menu that the next click needs.
		Assert.True(WalkHearingAlarm("MoveUpK", 240));
		Press("InteractK");
		Click(player, "OpenTrapDoors");
		// Five frames after the trap doors open, the worker has fallen in and is dead.
		Frames(5);
		Assert.True(worker.fellInHole);
		Assert.True(worker.dead);

		Press("InteractK");
		Click(player, "TurnOffSecuritySystem");
		Assert.False(laser.emittingLaser);
		// With security off, a 120-frame walk back down sets off no alarm.
		Assert.False(WalkHearingAlarm("MoveDownK", 120));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void BreakingTheCellsBarsFreesItsPrisoner()
	{
		GameController gc = LevelGame();
		Agent player = gc.playerAgent;
		Bars bars = gc.objectRealList.OfType<Bars>().Single();
		Door door = gc.objectRealList.OfType<Door>().Single();
		// The prisoner is a Slave agent within one unit of the locked cell door.
		Assert.Contains(gc.agentList, a => a.agentName == "Slave" && Vector2.Distance(a.tr.position, door.tr.position) < 1f);
		Assert.True(door.locked);

		// A sledgehammer with count 100, plus Strength and Enraged, are given before the attack.
		player.inventory.EquipWeapon(player.inventory.AddItem("Sledgehammer", 100));
		player.statusEffects.AddStatusEffect("Strength");
		player.statusEffects.AddStatusEffect("Enraged");
		// The cell stands in the start room's corner: the player walks over to its bars, which stop it
		WalkUntil("MoveLeftK", () => player.tr.position.x <= bars.tr.position.x);
		WalkUntil("MoveDownK", () => player.tr.position.y < bars.tr.position.y + 0.4f);
		// The player must have stopped above the bars, which block the walk down.
		Assert.True(player.tr.position.y > bars.tr.position.y);
		// The mouse is put on the bars' screen point through the player's camera so the attack
		// aims at them. Thirty frames let the swing land, after which the door is unlocked and
		// open and the player is recorded as the freer.
		HostInput.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(bars.tr.position);
		Press("AttackK");
		Frames(30);

		Assert.True(bars.destroyed);
		Assert.False(door.locked);
		Assert.True(door.open);
		Assert.Same(player, Door.freerAgent);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void TheShopkeeperTalkedToAcrossTheCounterSellsItsStockForMoneyOnly()
	{
		GameController gc = LevelGame();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		Counter counter = gc.objectRealList.OfType<Counter>().Single();
		Agent shopkeeper = counter.counterAgent;
		// The counter's agent is the shopkeeper, which shares the counter's owner number.
		Assert.Equal(counter.owner, shopkeeper.ownerID);

		// Standing 0.6 above the counter, the interact key opens the shopkeeper's stock as an NPC
		// chest whose first box holds a Banana without a toolbar number.
		player.Teleport(counter.tr.position + new Vector3(0f, 0.6f, 0f));
		Press("InteractK");
		Assert.True(player.worldSpaceGUI.openedNPCChest);
		InvSlot stockBox = inv.Slots[inv.firstNPCChestSlot];
		Assert.Equal("Banana", stockBox.item.invItemName);
		Assert.False(stockBox.transform.FindChild("ToolbarSlotNum").gameObject.activeSelf);

		// Clicking the stock with no money leaves the banana with the shopkeeper.
		Boot.Click(stockBox);
		Assert.False(player.inventory.HasItem("Banana"));
		Assert.True(shopkeeper.inventory.HasItem("Banana"));

		InvItem money = player.inventory.AddItem("Money", 100);
		// The price is read from the stock item before the second click buys it and takes exactly
		// that amount from the money.
		int price = stockBox.item.itemValue;
		Boot.Click(stockBox);
		Assert.True(player.inventory.HasItem("Banana"));
		Assert.False(shopkeeper.inventory.HasItem("Banana"));
		Assert.Equal(100 - price, money.invItemCount);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void TheRoomsOwnerSleepsInItsBedWhichShieldsItUntilAHitWakesItAndRefusesSleep()
	{
		GameController gc = LevelGame();
		Agent player = gc.playerAgent;
		Bed bed = gc.objectRealList.OfType<Bed>().Single();
		// The sleeper is the bed's owner, asleep at boot. tempNoMeleeHits is set while it sleeps
		// and cleared once a hit wakes it.
		Agent owner = bed.sleeperAgent;
		Assert.True(owner.sleeping);
		Assert.Equal(bed.owner, owner.ownerID);
		Assert.True(bed.tempNoMeleeHits);
		Assert.False(bed.pickUppable);

		// Interacting from 0.44 below the occupied bed starts no interaction with it.
		player.Teleport(bed.tr.position + new Vector3(0f, -0.44f, 0f));
		Press("InteractK");
		Assert.Null(bed.interactingAgent);

		// A swing at the bed hits its sleeper, who wakes
		HostInput.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(bed.tr.position);
		Press("AttackK");
		Frames(30);
		Assert.False(owner.sleeping);
		Assert.Equal("Hateful", owner.relationships.GetRel(player));
		Assert.False(bed.tempNoMeleeHits);

		// After the owner wakes hateful toward the player, interacting is refused with
		// BedWontSleep.
		Press("InteractK");
		Assert.Equal(Said(gc, "BedWontSleep"), player.dialogueText);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void CapsuleMachineSellsARandomItemAndAHackLowersItsPrice()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		CapsuleMachine capsule = gc.objectRealList.OfType<CapsuleMachine>().Single();

		capsule.Interact(player);
		Assert.Equal(new[] { "SpawnCapsuleItem", "Done" }, Menu(player));
		Click(player, "SpawnCapsuleItem");
		Assert.Equal(Said(gc, "NeedCash"), player.dialogueText);

		InvItem money = player.inventory.AddItem("Money", 100);
		int items = player.inventory.InvItemList.Count(i => i.invItemName != null);
		capsule.Interact(player);
		Click(player, "SpawnCapsuleItem");
		// One capsule costs 60 of the 100. The count of inventory entries that hold an item name
		// grows by one.
		Assert.Equal(40, money.invItemCount);
		Assert.Equal(items + 1, player.inventory.InvItemList.Count(i => i.invItemName != null));

		Hack(player, capsule);
		Assert.Equal(new[] { "LowerCapsuleMachinePrice", "Done" }, Menu(player));
		Click(player, "LowerCapsuleMachinePrice");
		Click(player, "Done");
		capsule.Interact(player);
		// After the hack, the button shows the lowered price of 45, three quarters of 60.
		Assert.Equal(gc.nameDB.GetName("SpawnCapsuleItem", "Interface") + " - $45", player.worldSpaceGUI.objectButtonList[0].myText.text);

		// With no free slot the purchase is refused with InventoryFull, and the money stays at 40.
		FillInventory(gc, player);
		Click(player, "SpawnCapsuleItem");
		Assert.Equal(Said(gc, "InventoryFull"), player.dialogueText);
		Assert.Equal(40, money.invItemCount);
		Assert.Empty(EngineLoop.errors);
	}

	static void FillInventory(GameController gc, Agent player)
	{
		// Adds one of each item name the player lacks, in table order, until no slot is empty. The
		// final assertion fails if the table runs out first.
		foreach (string itemName in gc.ItemNames.rowNames)
		{
			if (!player.inventory.hasEmptySlot())
				break;
			if (!player.inventory.HasItem(itemName))
				player.inventory.AddItem(itemName, 1);
		}
		Assert.False(player.inventory.hasEmptySlot());
	}

	[Fact]
	public void ChallengeSetterOpensTheChallengesAndAClickTogglesOne()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		ChallengeSetter setter = Spawn<ChallengeSetter>(gc, "ChallengeSetter", 3.52f, 5.76f);

		setter.Interact(player);
		// Two frames run before the scrolling menu is checked. The first active button carrying a
		// challenge name is the one used.
		Frames(2);
		Assert.True(player.mainGUI.openedScrollingMenu);
		ScrollingMenu menu = player.mainGUI.scrollingMenuScript;
		Assert.Equal("Challenges", menu.menuType);
		ButtonHelper first = menu.buttons.First(b => b.gameObject.activeSelf && b.scrollingButtonType != null && b.scrollingButtonType != string.Empty);
		string challenge = first.scrollingButtonType;

		// Each click toggles that challenge: the first adds it to both gc.challenges and the
		// session's list, and the second removes it from gc.challenges.
		Boot.Click(first);
		Assert.Contains(challenge, gc.challenges);
		Assert.Contains(challenge, gc.sessionDataBig.challenges);
		Boot.Click(first);
		Assert.DoesNotContain(challenge, gc.challenges);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ChestOpensWithTreasureOnceAndASmashedOneSpillsIt()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		ChestBasic chest = gc.objectRealList.OfType<ChestBasic>().Single();
		// Only the Syringe unlocked: the treasure is a new one, with drawn contents
		foreach (Unlock unlock in gc.sessionDataBig.itemUnlocks)
			unlock.unlocked = unlock.unlockName == "Syringe";
		ChestBasic chest2 = Spawn<ChestBasic>(gc, "ChestBasic", 3.52f, 5.76f);
		// The second chest's syringe holds exactly one drawn content.
		Assert.Single(chest2.objectInvDatabase.InvItemList.Single(i => i.invItemName == "Syringe").contents);

		chest.Interact(player);
		Assert.True(player.worldSpaceGUI.openedChest);
		List<InvItem> contents = chest.objectInvDatabase.InvItemList.Where(i => i.invItemName != null).ToList();
		Assert.Contains(contents, i => i.invItemName == "Money");
		Assert.Equal(2, contents.Count);
		// Opening the level's chest counts one treasure in treasuresFound[1] and shows two items,
		// money among them. Take-all then moves both to the player.
		Assert.Equal(1, gc.stats.treasuresFound[1]);
		Boot.Click(player.worldSpaceGUI.takeAllButton.transform);
		Assert.All(contents, i => Assert.True(player.inventory.HasItem(i.invItemName)));
		// Reopening the same chest does not count it again.
		chest.StopInteraction();
		chest.Interact(player);
		Assert.Equal(1, gc.stats.treasuresFound[1]);

		// Six fist hits break the second chest. Its two items join itemDic on the floor, and it
		// counts as a second treasure.
		int itemsOnFloor = gc.itemDic.Count;
		for (int i = 0; i < 6; i++)
			chest2.Damage(player.melee);
		EngineLoop.Frame();
		Assert.DoesNotContain(chest2, gc.objectRealList);
		Assert.Equal(itemsOnFloor + 2, gc.itemDic.Count);
		Assert.Equal(2, gc.stats.treasuresFound[1]);
		Assert.Empty(EngineLoop.errors);
	}

	// B10: the room's chest is its sleeping owner's; what is taken from it is stolen and earns points, but the Law
	// loses them for stealing from an innocent.
	[Fact]
	public void TakingFromTheOwnersChestIsATheftThatTheLawIsPunishedFor()
	{
		GameController gc = LevelGame();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		ChestBasic chest = gc.objectRealList.OfType<ChestBasic>().Single();
		// From 0.6 below the chest, the interact key opens it. Taking from the first chest slot
		// counts one stolen item and gives 10 skill points.
		player.Teleport(chest.tr.position + new Vector3(0f, -0.6f, 0f));
		Press("InteractK");
		Assert.True(player.worldSpaceGUI.openedChest);
		int points = player.skillPoints.skillPoints;

		Boot.Click(inv.Slots[inv.firstChestSlot]);
		Assert.Equal(1, gc.stats.stoleItems[1]);
		Assert.Equal(points + 10, player.skillPoints.skillPoints);

		// With TheLaw added, a further interact press counts a second theft, and the points end
		// back at their starting total, so this theft took the 10 away again.
		player.statusEffects.AddTrait("TheLaw");
		Press("InteractK");
		Assert.Equal(2, gc.stats.stoleItems[1]);
		Assert.Equal(points, player.skillPoints.skillPoints);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AUsableItemTakenFromAChestGoesOnTheToolbarWhereItsKeyUsesIt()
	{
		GameController gc = LevelGame();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		foreach (Unlock unlock in gc.sessionDataBig.itemUnlocks)
			unlock.unlocked = unlock.unlockName == "Syringe";
		// The chest is spawned one tile, 0.64, above the player so that the interact key reaches
		// it.
		Spawn<ChestBasic>(gc, "ChestBasic", player.tr.position.x, player.tr.position.y + 0.64f);
		Press("InteractK");
		Boot.Click(inv.Slots.First(s => s.slotType == "Chest" && s.item != null && s.item.invItemName == "Syringe"));
		InvItem syringe = player.inventory.FindItem("Syringe");
		// The syringe lands at slot number playerInvSlots. Item1K then uses it up and applies the
		// status effect named by its first content.
		Assert.Equal(player.inventory.playerInvSlots, syringe.slotNum);

		Press("Item1K");
		Assert.False(player.inventory.HasItem("Syringe"));
		Assert.True(player.statusEffects.hasStatusEffect(syringe.contents[0]));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ACrateNoQuestNeedsIsRemovedAndAQuestCrateStays()
	{
		GameController gc = Game();
		Crate spare = Spawn<Crate>(gc, "Crate", 3.52f, 5.76f);
		GameObject spawnerObject = new GameObject("SpawnerObject");
		spawnerObject.transform.SetParent(gc.tileInfo.chunkList[0].transform);
		spawnerObject.transform.position = new Vector3(4.8f, 5.76f, 0f);
		SpawnerObject spawner = spawnerObject.AddComponent<SpawnerObject>();
		spawner.direction = string.Empty;
		// The second crate's spawner is marked important. Within four frames the spare crate is
		// removed and the important one stays.
		spawner.important = true;
		spawner.spawn("Crate");
		Crate questCrate = gc.objectRealList.OfType<Crate>().Single(c => c != spare);
		Frames(4);

		Assert.DoesNotContain(spare, gc.objectRealList);
		Assert.Contains(questCrate, gc.objectRealList);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void CloneMachineClonesAnItemAndTheAgentAndAHackClonesAStranger()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		CloneMachine clone = Spawn<CloneMachine>(gc, "CloneMachine", 3.52f, 5.76f);
		InvItem money = player.inventory.AddItem("Money", 200);
		InvItem syringe = player.inventory.AddItem("Syringe", 1);
		InvItem pistol = player.inventory.AddItem("Pistol", 5);

		clone.Interact(player);
		Assert.Equal(new[] { "CloneItem", "CloneSelf", "Done" }, Menu(player));
		Click(player, "CloneItem");
		// Cloning the pistol takes no money. Cloning the syringe adds a second syringe that shares
		// the very same contents list and costs 1.5 times its item value, rounded down.
		UseOn(player, pistol);
		Assert.Equal(200, money.invItemCount);
		UseOn(player, syringe);
		InvItem copy = player.inventory.InvItemList.Single(i => i.invItemName == "Syringe" && i != syringe);
		Assert.Same(syringe.contents, copy.contents);
		Assert.Equal(200 - (int)(syringe.itemValue * 1.5f), money.invItemCount);
		Assert.Equal(Said(gc, "CloneMachineItem"), player.dialogueText);

		clone.StopInteraction();
		clone.Interact(player);
		// Cloning the player costs 50 more and adds a follower with the player's agent name,
		// employed by the player and able to go between levels.
		Click(player, "CloneSelf");
		Agent follower = gc.agentList.Single(a => a.employer == player);
		Assert.Equal(player.agentName, follower.agentName);
		Assert.Same(player, follower.employer);
		Assert.True(follower.canGoBetweenLevels);
		Assert.Equal(150 - (int)(syringe.itemValue * 1.5f), money.invItemCount);

		// The hack replaces the menu with CloneRandomPerson, which adds a second follower and
		// leaves the machine no longer hackable.
		Hack(player, clone);
		Assert.Equal(new[] { "CloneRandomPerson", "Done" }, Menu(player));
		Click(player, "CloneRandomPerson");
		Agent stranger = gc.agentList.Single(a => a.employer == player && a != follower);
		Assert.Same(player, stranger.employer);
		Assert.False(clone.hackable);

		// Clones go with their leader to the next level
		gc.loadLevel.NextLevel();
		EngineLoop.Frame();
		Assert.Contains(follower, gc.agentList);
		// After NextLevel and one frame, the follower is within one unit of the player.
		Assert.True(Vector2.Distance(follower.tr.position, player.tr.position) < 1f);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void CloneMachineRefusesAFullInventoryAndAFourthFollower()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		CloneMachine clone = Spawn<CloneMachine>(gc, "CloneMachine", 3.52f, 5.76f);
		InvItem money = player.inventory.AddItem("Money", 1000);
		for (int i = 0; i < 3; i++)
		{
			clone.Interact(player);
			Click(player, "CloneSelf");
		}
		// Three self-clones cost 50 each, taking 1000 down to 850. A fourth is refused with the
		// follower count still at three and no charge.
		Assert.Equal(850, money.invItemCount);
		clone.Interact(player);
		Click(player, "CloneSelf");
		Assert.Equal(3, gc.agentList.Count(a => a.employer == player));
		Assert.Equal(850, money.invItemCount);

		InvItem syringe = player.inventory.AddItem("Syringe", 1);
		FillInventory(gc, player);
		clone.Interact(player);
		Click(player, "CloneItem");
		UseOn(player, syringe);
		// With a full inventory, the item clone is refused with InventoryFull and costs nothing.
		Assert.Equal(Said(gc, "InventoryFull"), player.dialogueText);
		Assert.Equal(850, money.invItemCount);
		Assert.Empty(EngineLoop.errors);
	}

	// The clone made in the middle of a fight takes up its maker's fight.
	[Fact]
	public void ACloneTakesUpTheFightOfThePlayerWhoMadeIt()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		CloneMachine clone = Spawn<CloneMachine>(gc, "CloneMachine", 3.52f, 5.76f);
		player.inventory.AddItem("Money", 100);
		// The game is booted without Game()'s speed change. The thief spawns 0.4 to the player's
		// right, and 30 frames after the attack it is hateful toward the player.
		Agent thief = NewAgent(gc, "Thief", player.tr.position.x + 0.4f, player.tr.position.y);
		HostInput.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(thief.tr.position);
		Press("AttackK");
		Frames(30);
		Assert.Equal("Hateful", thief.relationships.GetRel(player));

		clone.Interact(player);
		Click(player, "CloneSelf");
		Agent follower = gc.agentList.Single(a => a.employer == player);
		// A clone made at that point hates the thief and takes it as its opponent.
		Assert.Equal("Hateful", follower.relationships.GetRel(thief));
		Assert.Same(thief, follower.opponent);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ComputerOpensTheRoomsLockedDoorsAndClosesThemAgain()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		Computer computer = gc.objectRealList.OfType<Computer>().Single();
		// The door at (5.12, 2.24) goes under the first chunk, like the computer. OpenDoors opens
		// and unlocks it and turns its button into CloseDoors, which shuts and locks it again.
		Door door = Spawn<Door>(gc, "Door", 5.12f, 2.24f, direction: "N");
		door.Lock();

		computer.Interact(player);
		Assert.Equal(new[] { "ReadEmail", "OpenDoors", "Done" }, Menu(player));
		Click(player, "OpenDoors");
		Assert.True(door.open);
		Assert.False(door.locked);
		Assert.Equal(new[] { "ReadEmail", "CloseDoors", "Done" }, Menu(player));

		Click(player, "CloseDoors");
		Assert.False(door.open);
		Assert.True(door.locked);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ComputerRefusesAnAgentWithNoTechSkill()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		Computer computer = gc.objectRealList.OfType<Computer>().Single();
		player.statusEffects.AddTrait("NoTechSkill");

		computer.Interact(player);
		// With NoTechSkill, the computer answers CantUseTech and opens no menu.
		Assert.Equal(Said(gc, "CantUseTech"), player.dialogueText);
		Assert.False(player.worldSpaceGUI.openedObjectButtons);
		Assert.Null(computer.interactingAgent);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ATechExpertsComputerGassesTheRoomSwitchesSecurityAndUnlocksTheSafe()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		player.statusEffects.AddTrait("TechExpert");
		Computer computer = gc.objectRealList.OfType<Computer>().Single();
		GasVent vent = Spawn<GasVent>(gc, "GasVent", 5.76f, 5.76f);
		LaserEmitter laser = Spawn<LaserEmitter>(gc, "LaserEmitter", 3.52f, 7.04f);
		Safe safe = Spawn<Safe>(gc, "Safe", 7.04f, 7.04f);
		TrapDoor trapDoor = Spawn<TrapDoor>(gc, "TrapDoor", 3.52f, 4.48f);

		computer.Interact(player);
		// With TechExpert and a vent, laser, safe and trap door spawned, the menu lists these
		// seven buttons in this order. ReleaseGas and UnlockSafe leave the menu once used, while
		// the security button switches between off and on.
		Assert.Equal(new[] { "ReadEmail", "OpenDoors", "ReleaseGas", "OpenTrapDoors", "TurnOffSecuritySystem", "UnlockSafe", "Done" }, Menu(player));

		Click(player, "ReleaseGas");
		Gas gas = gc.playfieldObjectDic.Values.OfType<Gas>().Single();
		// The released gas carries only "Poisoned", and the room's vent is marked as having
		// released it.
		Assert.Equal(new[] { "Poisoned" }, gas.contents);
		Assert.True(vent.releasedGas);
		Assert.DoesNotContain("ReleaseGas", Menu(player));

		Click(player, "OpenTrapDoors");
		Assert.True(trapDoor.open);

		Click(player, "TurnOffSecuritySystem");
		Assert.False(laser.emittingLaser);
		Assert.Contains("TurnOnSecuritySystem", Menu(player));
		Click(player, "TurnOnSecuritySystem");
		Assert.True(laser.emittingLaser);

		Click(player, "UnlockSafe");
		Assert.False(safe.locked);
		Assert.DoesNotContain("UnlockSafe", Menu(player));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ABrokenComputerRaisesTheAlarmAndDropsTheSecurity()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		Computer computer = gc.objectRealList.OfType<Computer>().Single();
		Door door = Spawn<Door>(gc, "Door", 5.12f, 2.24f, direction: "N");
		door.Lock();
		LaserEmitter laser = Spawn<LaserEmitter>(gc, "LaserEmitter", 3.52f, 7.04f);
		Safe safe = Spawn<Safe>(gc, "Safe", 7.04f, 7.04f);

		// Three fist hits break the computer. It raises an alarm noise with itself as the source,
		// and its room's door opens and unlocks, the laser stops and the safe unlocks.
		for (int i = 0; i < 3; i++)
			computer.Damage(player.melee);

		Noise alarm = GameObject.Find("Noise").GetComponent<Noise>();
		Assert.Equal("Alarm", alarm.noiseType);
		Assert.Same(computer, alarm.noiseObject);
		Assert.False(computer.functional);
		Assert.True(door.open);
		Assert.False(door.locked);
		Assert.False(laser.emittingLaser);
		Assert.False(safe.locked);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void LinkedObjectsSwitchInTheSameChunkOrTheSameSector()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		Computer computer = gc.objectRealList.OfType<Computer>().Single();
		// The hall (chunk 2) and office (chunk 3) are both new chunks in sector 1. The first
		// chunk's computer opens only its own room's door.
		Chunk hall = NewChunk(1);
		Chunk office = NewChunk(1);
		Computer officeComputer = Spawn<Computer>(gc, "Computer", 3.52f, 5.76f, office, 3);
		Door roomDoor = Spawn<Door>(gc, "Door", 5.12f, 2.24f, direction: "N");
		Door hallDoor = Spawn<Door>(gc, "Door", 7.04f, 2.24f, hall, 2, "N");
		Door officeDoor = Spawn<Door>(gc, "Door", 3.52f, 2.24f, office, 3, "N");
		Safe hallSafe = Spawn<Safe>(gc, "Safe", 7.04f, 7.04f, hall, 2);
		roomDoor.Lock();
		hallDoor.Lock();
		officeDoor.Lock();

		computer.Interact(player);
		Click(player, "OpenDoors");
		Assert.True(roomDoor.open);
		Assert.False(hallDoor.open);
		Assert.False(officeDoor.open);
		Click(player, "Done");

		// The office computer opens its own door and also the hall door in the same sector, and it
		// unlocks the hall safe.
		officeComputer.Interact(player);
		Click(player, "OpenDoors");
		Assert.True(hallDoor.open);
		Assert.True(officeDoor.open);
		Click(player, "UnlockSafe");
		Assert.False(hallSafe.locked);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void CountersTileFromTheirNeighboursAndTheOwnerServesAcrossThem()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		// The bartender stands one tile, 0.64, above the middle counter and is given owner 1.
		Agent bartender = NewAgent(gc, "Bartender", 1.6f, 3.84f);
		bartender.ownerID = 1;
		List<Counter> counters = new List<Counter>();
		// Three counters stand on adjacent tiles at y 3.2. After a frame, SetCounterSprite gives
		// them CounterEWEndWWall, CounterEW and CounterEWEndE from west to east.
		foreach (float x in new[] { 0.96f, 1.6f, 2.24f })
			counters.Add(Spawn<Counter>(gc, "Counter", x, 3.2f));
		Frames(1);
		foreach (Counter counter in counters)
			counter.SetCounterSprite();

		Assert.Equal("CounterEWEndWWall", counters[0].spr.CurrentSprite.name);
		Assert.Equal("CounterEW", counters[1].spr.CurrentSprite.name);
		Assert.Equal("CounterEWEndE", counters[2].spr.CurrentSprite.name);
		Assert.Same(bartender, counters[1].counterAgent);

		// Interacting with the middle counter starts an interaction with the bartender across it
		// and marks it as a counter interaction.
		counters[1].Interact(player);
		Assert.Same(player, bartender.interactingAgent);
		Assert.Same(bartender, player.interactionHelper.interactionAgent);
		Assert.True(player.interactionHelper.interactingCounter);

		// Six hits break the east counter, and after a frame the middle counter shows the east-end
		// sprite.
		for (int i = 0; i < 6; i++)
			counters[2].Damage(player.melee);
		EngineLoop.Frame();
		Assert.Equal("CounterEWEndE", counters[1].spr.CurrentSprite.name);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void BrokenBarsFreeThePrisonersBehindThem()
	{
		GameController gc = Game();
		Agent player = gc.playerAgent;
		Bars bars = Spawn<Bars>(gc, "Bars", 7.04f, 7.04f);
		Door prisonDoor = Spawn<Door>(gc, "Door", 8.96f, 8.32f, direction: "N");
		Door otherDoor = Spawn<Door>(gc, "Door", 3.52f, 7.68f, direction: "N");
		// The bars and the first door share prison number 1, while the other door has number 2.
		bars.prisonObject = 1;
		prisonDoor.prisonObject = 1;
		prisonDoor.prisonDoor = 1;
		prisonDoor.Lock();
		otherDoor.prisonObject = 2;
		otherDoor.prisonDoor = 2;
		otherDoor.Lock();
		Assert.Equal("Bars", gc.tileInfo.GetTileData(bars.tr.position).wallSide);

		// The explosion breaks the bars and opens door 1 with its prison wall down, recording the
		// player as the freer, while door 2 stays locked.
		gc.spawnerMain.SpawnExplosion(player, bars.tr.position, "Normal", true);
		Frames(2);

		Assert.True(bars.destroyed);
		Assert.True(prisonDoor.open);
		Assert.True(prisonDoor.prisonWallDown);
		Assert.Same(player, Door.freerAgent);
		Assert.True(otherDoor.locked);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void CornerCombatHelperRegistersOnceAsAnInvisibleMarker()
	{
		GameController gc = Game();
		CornerCombatHelper helper = Spawn<CornerCombatHelper>(gc, "CornerCombatHelper", 3.52f, 5.76f);

		// The helper is registered once in the list and once in the dictionary, under its own
		// objectRealID. It is flagged as not a real object, lets melee and bullets pass, is not
		// interactable, and is parented to objectRealsNest.
		Assert.Equal(1, gc.objectRealList.Count(o => o == helper));
		Assert.Equal(1, gc.objectRealDic.Values.Count(o => o == helper));
		Assert.Same(helper, gc.objectRealDic[helper.objectRealID]);
		Assert.True(helper.notRealObject && helper.meleeCanPass && helper.bulletsCanPass && !helper.interactable);
		Assert.Same(gc.objectRealsNest.transform, helper.tr.parent);
		Assert.Empty(EngineLoop.errors);
	}
}
