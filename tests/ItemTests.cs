/*
 * Exercises item behaviour against a booted game: building items by name, using them from the
 * toolbar or directly, combining and targeting them, theft rules, the picking-up text and the HUD
 * equipped slots. The constructor boots a game and caches its player, and the helpers share that
 * state. Give adds items straight to the inventory. GiveToToolbar also moves an item into a
 * toolbar slot. PressToolbarKey drives the engine's own input handling through HostInput and
 * EngineLoop frames. Several tests also check that EngineLoop.errors stayed empty after the frames
 * they ran.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Section B: items, from their building through their use, combining, theft rules and the HUD slot.
public class ItemTests
{
	/// <summary>
	/// Game every test acts on; see the constructor for when it is created.
	/// </summary>
	GameController gc;
	/// <summary>
	/// The game's player agent, cached once so every helper and assertion uses the same agent.
	/// </summary>
	Agent player;

	/// <summary>
	/// xUnit creates a new ItemTests instance for each [Fact], so Boot.Game() runs before every
	/// test and the fields are set again.
	/// </summary>
	public ItemTests()
	{
		gc = Boot.Game();
		player = gc.playerAgent;
	}

	/// <summary>
	/// Returns whatever AddItem returns. The full-inventory test expects null when no slot is free,
	/// so callers that read fields of the result assume there is room.
	/// </summary>
	InvItem Give(string itemName, int count = 1)
	{
		return player.inventory.AddItem(itemName, count);
	}

	/// <summary>
	/// Toolbar slots come after the playerInvSlots ordinary slots, so toolbarSlot is an offset. For
	/// example, toolbarSlot 2 moves the item to slot playerInvSlots + 2, which PressToolbarKey(3)
	/// then triggers. The item must be given first, because the move starts from its current
	/// slotNum.
	/// </summary>
	InvItem GiveToToolbar(string itemName, int toolbarSlot, int count = 1)
	{
		InvItem item = Give(itemName, count);
		player.inventory.MoveItemToToolbarSlot(item.slotNum, player.inventory.playerInvSlots + toolbarSlot);
		return item;
	}

	/// <summary>
	/// The button name is "Item" + n + "K", so n counts from 1: PressToolbarKey(1) presses "Item1K"
	/// for toolbar slot 0. A frame runs after the press and again after the release, so the engine
	/// handles the press before the release arrives.
	/// </summary>
	void PressToolbarKey(int n)
	{
		HostInput.PressButton("Item" + n + "K");
		EngineLoop.Frame();
		HostInput.ReleaseButton("Item" + n + "K");
		EngineLoop.Frame();
	}

	/// <summary>
	/// Looks up the localized dialogue line for a key, so assertions compare against the text the
	/// agent would show rather than the raw key.
	/// </summary>
	string Said(string dialogue)
	{
		return gc.nameDB.GetName(dialogue, "Dialogue");
	}

	/// <summary>
	/// Spawns the named agent at a world position through the game's spawner, passing null as the
	/// second argument.
	/// </summary>
	Agent SpawnNpc(string agentName, Vector3 pos)
	{
		return gc.spawnerMain.SpawnAgent(pos, null, agentName);
	}

	// B1
	[Fact]
	public void AnItemBuiltFromItsNameHasItsStatsNameAndContents()
	{
		// Both items are built from their name alone, so setup has to fill in the display name
		// (which must not contain "E_"), the armour flag, the contents and the low-count
		// threshold.
		InvItem shoes = Give("BalletShoes");
		InvItem syringe = Give("Syringe");

		Assert.Equal(gc.nameDB.GetName("BalletShoes", "Item"), shoes.invItemRealName);
		Assert.DoesNotContain("E_", shoes.invItemRealName);
		Assert.True(shoes.isArmor);
		Assert.Equal(new[] { "SpeedPlus1" }, shoes.contents);
		Assert.Equal(20, shoes.lowCountThreshold);
		Assert.Single(syringe.contents);
		// A syringe holds one effect, and exactly one syringe reference must match it. That
		// reference's colour gives the sprite name, "Syringe" + colour. It must also have been
		// taken out of gc.syringeColorsAvailable.
		SyringeReference reference = gc.syringeReferences.Single(r => r.myEffect == syringe.contents[0]);
		Assert.Equal("Syringe" + reference.myColor, syringe.spriteName);
		Assert.DoesNotContain(reference.myColor, gc.syringeColorsAvailable);
		// database points back to the inventory that owns the item.
		Assert.Same(player.inventory, syringe.database);
	}

	// B2
	[Fact]
	public void ToolbarKeysEquipAndUnequipWeaponArmourAndHeadgearWithTheirEffects()
	{
		// Toolbar slots 0 to 3 are filled, then triggered by keys 1 to 4. Speed is read before
		// anything is equipped so that the +1 from the shoes' SpeedPlus1 can be checked exactly.
		InvItem pistol = GiveToToolbar("Pistol", 0);
		InvItem shoes = GiveToToolbar("BalletShoes", 1);
		InvItem hat = GiveToToolbar("HardHat", 2);
		InvItem silencer = GiveToToolbar("Silencer", 3);
		int speed = player.speedStatMod;

		PressToolbarKey(1);
		PressToolbarKey(2);
		PressToolbarKey(3);
		PressToolbarKey(4);

		Assert.Same(pistol, player.inventory.equippedWeapon);
		Assert.Same(shoes, player.inventory.equippedArmor);
		Assert.Same(hat, player.inventory.equippedArmorHead);
		Assert.True(player.statusEffects.hasStatusEffect("SpeedPlus1"));
		Assert.True(player.statusEffects.hasStatusEffect("ResistDamageSmall"));
		Assert.Equal(speed + 1, player.speedStatMod);
		// The silencer is not equipped. Its key puts it into targeting mode as mainGUI.targetItem
		// instead.
		Assert.Same(silencer, player.mainGUI.targetItem);

		// Pressing keys 1 to 3 again toggles each piece off and removes its status effect. The
		// weapon falls back to the Fist item rather than to null.
		PressToolbarKey(1);
		PressToolbarKey(2);
		PressToolbarKey(3);

		Assert.Equal("Fist", player.inventory.equippedWeapon.invItemName);
		Assert.False(shoes.equipped);
		Assert.False(hat.equipped);
		Assert.False(player.statusEffects.hasStatusEffect("SpeedPlus1"));
		Assert.False(player.statusEffects.hasStatusEffect("ResistDamageSmall"));
		Assert.Equal(speed, player.speedStatMod);
		Assert.Empty(EngineLoop.errors);
	}

	// B3
	[Fact]
	public void FoodFromTheToolbarHealsByItsHealthChangeAndLeavesAPeel()
	{
		// Two bananas are given so one is left after eating and FindItem still finds the stack.
		// Health is first lowered by 50 so the +15 heal is not cut off at maximum.
		GiveToToolbar("Banana", 0, 2);
		player.statusEffects.ChangeHealth(-50f);
		float health = player.health;

		PressToolbarKey(1);

		Assert.Equal(health + 15f, player.health);
		Assert.Equal(1, player.inventory.FindItem("Banana").invItemCount);
		Assert.True(player.inventory.HasItem("BananaPeel"));
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void HealingIsCappedAtMaxHealth()
	{
		// Only 5 health is lost, less than the burger restores, so health must stop exactly at
		// healthMax.
		InvItem burger = Give("BaconCheeseburger");
		player.statusEffects.ChangeHealth(-5f);

		burger.UseItem();

		Assert.Equal(player.healthMax, player.health);
	}

	[Fact]
	public void TheHealthPreviewCountsBananaLoverMedicalProfessionalAndTheMiniFridge()
	{
		// DetermineHealthChange only computes an amount and heals nothing. A plain banana gives
		// 15. After both traits are added and a MiniFridge is owned, each item is expected to give
		// the fixed total asserted for it.
		InvItem banana = Give("Banana");
		InvItem kit = Give("FirstAidKit");
		InvItem burger = Give("BaconCheeseburger");
		Assert.Equal(15, banana.itemFunctions.DetermineHealthChange(banana, player));

		player.statusEffects.AddTrait("BananaLover");
		player.statusEffects.AddTrait("MedicalProfessional");
		Give("MiniFridge");

		Assert.Equal(36, banana.itemFunctions.DetermineHealthChange(banana, player));
		Assert.Equal(100, kit.itemFunctions.DetermineHealthChange(kit, player));
		Assert.Equal(30, burger.itemFunctions.DetermineHealthChange(burger, player));
	}

	[Fact]
	public void BloodRestoresHealthRefusesFoodAndMedicine()
	{
		// With BloodRestoresHealth, food and medicine are each refused with their own line, and
		// neither heals nor uses up its item.
		InvItem burger = Give("BaconCheeseburger");
		InvItem kit = Give("FirstAidKit");
		player.statusEffects.AddTrait("BloodRestoresHealth");
		player.statusEffects.ChangeHealth(-50f);
		float health = player.health;

		burger.UseItem();
		Assert.Equal(Said("OnlyBloodGivesHealth"), player.dialogueText);
		kit.UseItem();
		Assert.Equal(Said("OnlyBloodGivesHealth2"), player.dialogueText);

		Assert.Equal(health, player.health);
		Assert.Equal(1, burger.invItemCount);
		Assert.Equal(1, kit.invItemCount);
	}

	[Fact]
	public void WithAFullInventoryTheBananaPeelFallsToTheFloor()
	{
		// The loop fills the remaining slots with hard hats. Its bound of 30 ends it even if
		// hasEmptySlot never turns false. The null from the next Give proves the inventory is
		// full.
		InvItem banana = Give("Banana", 2);
		for (int i = 0; i < 30 && player.inventory.hasEmptySlot(); i++)
			Give("HardHat");
		Assert.Null(Give("HardHat"));

		// With no free slot, eating one banana must drop the peel into the world, where exactly
		// one BananaPeel appears in gc.itemDic.
		banana.UseItem();

		Assert.False(player.inventory.HasItem("BananaPeel"));
		Assert.Single(gc.itemDic.Values, i => i.invItem.invItemName == "BananaPeel");
	}

	// B4
	[Fact]
	public void CigarettesNeedALightThenGiveNicotine()
	{
		// Three cigarettes sit on toolbar slot 0. Without a lighter, the key only prints a line
		// and uses nothing. Once a lighter is in the inventory, even though it is not on the
		// toolbar, one cigarette is used (3 to 2) and Nicotine is applied.
		InvItem cigarettes = GiveToToolbar("Cigarettes", 0, 3);

		PressToolbarKey(1);
		Assert.Equal(Said("CigaretteNeedLighter"), player.dialogueText);
		Assert.Equal(3, cigarettes.invItemCount);
		Assert.False(player.statusEffects.hasStatusEffect("Nicotine"));

		Give("CigaretteLighter");
		PressToolbarKey(1);
		Assert.Equal(Said("CigaretteSmoked"), player.dialogueText);
		Assert.Equal(2, cigarettes.invItemCount);
		Assert.True(player.statusEffects.hasStatusEffect("Nicotine"));
	}

	[Fact]
	public void DrugsSyringeCocktailAndFlaskGiveTheirEffects()
	{
		// Two steroids are given so a count of 1 afterwards shows exactly one was used. Effects
		// are added to the cocktail's and flask's contents by hand before use.
		InvItem pills = Give("Steroids", 2);
		InvItem syringe = Give("Syringe");
		string syringeEffect = syringe.contents[0];
		InvItem cocktail = Give("Cocktail");
		cocktail.contents.Add("Fast");
		InvItem flask = Give("Flask");
		flask.contents.Add("Enraged");

		pills.UseItem();
		syringe.UseItem();
		cocktail.UseItem();
		flask.UseItem();

		Assert.True(player.statusEffects.hasStatusEffect("Strength"));
		Assert.Equal(1, pills.invItemCount);
		// Using the syringe records its effect in gc.syringesIdentified and uses up the only one.
		Assert.True(player.statusEffects.hasStatusEffect(syringeEffect));
		Assert.Contains(syringeEffect, gc.syringesIdentified);
		Assert.False(player.inventory.HasItem("Syringe"));
		// dialogueText holds the line from the last use, the flask. The flask's contents are
		// emptied, but the flask itself stays in the inventory.
		Assert.Equal(Said("DrankDrink"), player.dialogueText);
		Assert.True(player.statusEffects.hasStatusEffect("Enraged"));
		Assert.Empty(flask.contents);
		Assert.True(player.inventory.HasItem("Flask"));
		// The cocktail's Fast is only checked after 120 frames, so it is not required to apply at
		// once.
		EngineLoop.Run(120);
		Assert.True(player.statusEffects.hasStatusEffect("Fast"));
	}

	// B5
	[Fact]
	public void BlindenizerAndHearingBlockerDebuffEveryoneButThePlayer()
	{
		// The NPC is placed away from the player. Both items must debuff it while sparing the
		// player who used them, and the Blindenizer is used up.
		Agent npc = SpawnNpc("Thief", new Vector3(6f, 6f, 0f));
		InvItem blindenizer = Give("Blindenizer");
		InvItem blocker = Give("HearingBlocker");

		blindenizer.UseItem();
		blocker.UseItem();

		Assert.True(npc.statusEffects.hasStatusEffect("BadVision"));
		Assert.True(npc.statusEffects.hasStatusEffect("HearingBlocked"));
		Assert.False(player.statusEffects.hasStatusEffect("BadVision"));
		Assert.False(player.statusEffects.hasStatusEffect("HearingBlocked"));
		Assert.False(player.inventory.HasItem("Blindenizer"));
	}

	// B6
	[Fact]
	public void TeleportersJumpAtLeastTwentyAwayOntoFreeFloor()
	{
		InvItem teleporter = Give("Teleporter");
		InvItem escape = Give("QuickEscapeTeleporter");
		Vector3 start = player.tr.position;

		// The teleport runs on a worker task with a 10 second limit. A search that never finds a
		// landing spot then fails with this message instead of hanging the test.
		Assert.True(System.Threading.Tasks.Task.Run(() => teleporter.UseItem()).Wait(10000), "no landing place far enough");
		Vector3 landed = player.tr.position;
		escape.UseItem();

		// Vector2.Distance drops z, so only x and y count toward the 20 units. The escape
		// teleporter's jump is measured from where the first teleporter landed.
		Assert.True(Vector2.Distance(start, landed) >= 20f);
		Assert.True(gc.tileInfo.PossibleToWalk(player, landed));
		Assert.True(Vector2.Distance(landed, player.tr.position) >= 20f);
		Assert.False(player.inventory.HasItem("Teleporter"));
		Assert.False(player.inventory.HasItem("QuickEscapeTeleporter"));
	}

	[Fact]
	public void WallBypasserJumpsForwardOnlyOntoFreeFloor()
	{
		// Two charges: the blocked attempt must cost nothing, and the successful one uses one.
		InvItem bypasser = Give("WallBypasser", 2);
		// Walked west to the border wall
		HostInput.PressButton("MoveLeftK");
		EngineLoop.Run(60);
		HostInput.ReleaseButton("MoveLeftK");
		EngineLoop.Frame();
		Vector3 atWall = player.tr.position;
		// At 180 degrees about z, the test expects the jump to be blocked, leaving position and
		// count unchanged.
		player.tr.eulerAngles = new Vector3(0f, 0f, 180f);

		bypasser.UseItem();
		Assert.Equal(atWall, player.tr.position);
		Assert.Equal(2, bypasser.invItemCount);

		// At zero rotation the jump must land 1.28 further along x, compared to two decimals, and
		// use one charge.
		player.tr.eulerAngles = Vector3.zero;
		bypasser.UseItem();
		Assert.Equal(atWall.x + 1.28f, player.tr.position.x, 2);
		Assert.Equal(1, bypasser.invItemCount);
	}

	[Fact]
	public void WarpZonerEndsTheLevelForTheNextOne()
	{
		// Using it locks the buttons and fakes the player's death at once. The level only counts
		// as finished after the following frames run.
		Give("WarpZoner").UseItem();

		Assert.True(gc.playerControl.cantPressButtons);
		Assert.True(player.fakeDead);
		EngineLoop.Run(100);
		Assert.True(gc.finishedLevel);

		// Continuing past the stats screen opens the scrolling menu. NextLevel must then move to
		// level 2 and clear every flag set above.
		player.mainGUI.statsScreenScript.Continue();
		Assert.True(player.mainGUI.openedScrollingMenu);
		gc.loadLevel.NextLevel();

		Assert.Equal(2, gc.sessionDataBig.curLevel);
		Assert.False(gc.finishedLevel);
		Assert.False(player.fakeDead);
		Assert.False(gc.playerControl.cantPressButtons);
		Assert.Empty(EngineLoop.errors);
	}

	// B7
	[Fact]
	public void FriendPhoneNecronomiconAndHologramSummonTheirAgents()
	{
		// Agent counts are relative to those already on the level. The three items are expected to
		// add 7 in all: 2 friends, 4 zombies and 1 hologram.
		int agents = gc.agentList.Count;

		Give("FriendPhone").UseItem();
		Give("Necronomicon").UseItem();
		Give("HologramItem").UseItem();

		Assert.Equal(agents + 7, gc.agentList.Count);
		// Friends are the agents employed by the player. They take the player's agent name and are
		// Aligned with the player.
		Agent[] friends = gc.agentList.Where(a => a.employer == player).ToArray();
		Assert.Equal(2, friends.Length);
		Assert.All(friends, a => Assert.Equal(player.agentName, a.agentName));
		Assert.All(friends, a => Assert.Equal("Aligned", a.relationships.GetRel(player)));
		Assert.Equal(4, gc.agentList.Count(a => a.agentName == "Zombie"));
		Assert.Single(gc.agentList, a => a.agentName == "Hologram");
	}

	[Fact]
	public void FriendPhoneIsRefusedWithAFullFollowing()
	{
		// Each use summons two friends, as the previous test shows, so two uses make four
		// followers. The third use is refused without spending its phone, leaving 1.
		InvItem phone = Give("FriendPhone", 3);
		phone.UseItem();
		phone.UseItem();
		phone.UseItem();

		Assert.Equal(4, gc.agentList.Count(a => a.employer == player));
		Assert.Equal(1, phone.invItemCount);
	}

	[Fact]
	public void BodyVanisherVanishesOnlyANearbyCorpse()
	{
		// The first corpse lies 2 units away and is left alone. The second, at 0.32, is close
		// enough. Only that second use is spent, taking the count from 2 to 1.
		InvItem vanisher = Give("BodyVanisher", 2);
		Agent far = SpawnNpc("Thief", player.tr.position + new Vector3(2f, 0f, 0f));
		// Damage far beyond any health kills the agent, so a corpse is left for the vanisher.
		far.statusEffects.ChangeHealth(-1000f);
		vanisher.UseItem();
		Assert.False(far.bodyVanished);

		Agent near = SpawnNpc("Thief", player.tr.position + new Vector3(0.32f, 0f, 0f));
		near.statusEffects.ChangeHealth(-1000f);
		vanisher.UseItem();

		Assert.True(near.dead);
		Assert.True(near.bodyVanished);
		Assert.True(near.disappeared);
		Assert.Equal(1, vanisher.invItemCount);
	}

	[Fact]
	public void BoomboxAndTimeBombAreSetDownOnTheFloor()
	{
		// Both items are set down in the world rather than kept, and neither can be picked back
		// up. The bomb is also registered in gc.objectModifyEnvironmentList.
		Give("Boombox").UseItem();
		Give("TimeBomb").UseItem();

		Item boombox = gc.itemDic.Values.Single(i => i.invItem.invItemName == "Boombox");
		Item bomb = gc.itemDic.Values.Single(i => i.invItem.invItemName == "TimeBomb");
		Assert.True(boombox.cantPickUp);
		Assert.True(bomb.cantPickUp);
		Assert.Contains(bomb, gc.objectModifyEnvironmentList);
		// After 70 frames the bomb's countdown is expected to read 8.
		EngineLoop.Run(70);
		Assert.Equal(8, bomb.timeCountdownClock);
		Assert.False(player.inventory.HasItem("TimeBomb"));
		// Set by the player, its blast is the player's
		Assert.Same(player, bomb.thrower);
	}

	[Fact]
	public void CardboardBoxHidesAndUnhides()
	{
		// The same box toggles: the first use puts the player under it, and the second lifts it.
		InvItem box = Give("CardboardBox");

		box.UseItem();
		Assert.True(player.underBox);
		box.UseItem();
		Assert.False(player.underBox);
	}

	// B8
	[Fact]
	public void HypnotizerMakesATargetFriendlyAndHateratorMakesItHate()
	{
		// One frame runs so the new NPC has been through an update before it is targeted.
		Agent npc = SpawnNpc("Thief", new Vector3(6f, 6f, 0f));
		EngineLoop.Frame();
		InvItem hypnotizer = Give("Hypnotizer");
		InvItem haterator = Give("Haterator");

		// Using the hypnotizer only makes it the target item; TargetObject does the work. Both the
		// empty-action call and the "Combine" call are expected to succeed. The result is Friendly
		// in both directions, and the item is used up.
		hypnotizer.UseItem();
		Assert.Same(hypnotizer, player.mainGUI.targetItem);
		Assert.True(hypnotizer.TargetObject(npc, string.Empty));
		Assert.True(hypnotizer.TargetObject(npc, "Combine"));

		Assert.Equal("Friendly", npc.relationships.GetRel(player));
		Assert.Equal("Friendly", player.relationships.GetRel(npc));
		Assert.False(player.inventory.HasItem("Hypnotizer"));
		// A later call aimed at the player itself returns false.
		Assert.False(hypnotizer.TargetObject(player, string.Empty));

		Assert.True(haterator.TargetObject(npc, "Combine"));
		Assert.True(npc.haterated);
	}

	[Fact]
	public void LaptopHacksAComputerFromAfar()
	{
		// The first Computer object on the level is the target. The mouse is set to its screen
		// position over two frames before the attack click, so the engine's cursor handling points
		// at it.
		ObjectReal computer = gc.objectRealList.First(o => o.objectName == "Computer");
		InvItem laptop = Give("Laptop");

		laptop.UseItem();
		for (int i = 0; i < 2; i++)
		{
			HostInput.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(computer.tr.position);
			EngineLoop.Frame();
		}
		HostInput.PressButton("AttackK");
		EngineLoop.Frame();
		HostInput.ReleaseButton("AttackK");

		Assert.Same(player, computer.interactingAgent);
		Assert.Null(player.mainGUI.targetItem);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void HackingToolIsRefusedWithoutTechSkill()
	{
		// NoTechSkill is added after the tool is given, so the refusal happens at use time, and no
		// targeting mode is entered.
		InvItem tool = Give("HackingTool");
		player.statusEffects.AddTrait("NoTechSkill");

		tool.UseItem();

		Assert.Equal(Said("CantUseTech"), player.dialogueText);
		Assert.Null(player.mainGUI.targetItem);
	}

	[Fact]
	public void AmmoStealerTakesATargetsAmmo()
	{
		// The NPC's pistol is filled to maxAmmo and the player's emptied, so the transfer is
		// measured from zero. The player should get maxAmmo / 4 by integer division; a maxAmmo of
		// 18 would give 4. The NPC ends at 0.
		Agent npc = SpawnNpc("Thief", new Vector3(6f, 6f, 0f));
		InvItem npcGun = npc.inventory.AddItem("Pistol", 1);
		npc.inventory.EquipWeapon(npcGun);
		npcGun.invItemCount = npcGun.maxAmmo;
		InvItem gun = Give("Pistol");
		gun.invItemCount = 0;
		InvItem stealer = Give("AmmoStealer");

		Assert.True(stealer.TargetObject(npc, "Combine"));

		Assert.Equal(0, npcGun.invItemCount);
		Assert.Equal(gun.maxAmmo / 4, gun.invItemCount);
		Assert.False(player.inventory.HasItem("AmmoStealer"));
	}

	[Fact]
	public void SlaveHelmetRemoverFreesAnEnslavedWearerAndRefusesOtherwise()
	{
		// With no helmet worn, the remover is refused with the first line. With a helmet but no
		// slave owner, it is refused with the second.
		InvItem remover = Give("SlaveHelmetRemover", 2);
		remover.UseItem();
		Assert.Equal(Said("CantRemoveSlaveHelmet"), player.dialogueText);

		Agent owner = SpawnNpc("Slavemaster", new Vector3(6f, 6f, 0f));
		InvItem helmet = Give("SlaveHelmet");
		player.inventory.EquipArmorHead(helmet);
		remover.UseItem();
		Assert.Equal(Said("CantRemoveSlaveHelmet2"), player.dialogueText);

		// Once an owner is listed, the helmet comes off with no loss of health, the owner list
		// empties, and the owner turns Hateful.
		player.slaveOwners.Add(owner);
		float health = player.health;
		remover.UseItem();

		Assert.Equal(health, player.health);
		Assert.Empty(player.slaveOwners);
		Assert.False(player.inventory.HasItem("SlaveHelmet"));
		Assert.Equal("Hateful", owner.relationships.GetRel(player));
	}

	[Fact]
	public void Hypnotizer2AlignsATargetAndRemoteControlOperatesAnObject()
	{
		Agent npc = SpawnNpc("Thief", new Vector3(6f, 6f, 0f));
		EngineLoop.Frame();
		ObjectReal computer = gc.objectRealList.First(o => o.objectName == "Computer");

		// Hypnotizer2 makes the target Aligned in both directions. The remote control shows the
		// computer's name in the world-space GUI.
		Assert.True(Give("Hypnotizer2").TargetObject(npc, "Combine"));
		Assert.True(Give("RemoteControl").TargetObject(computer, "Combine"));

		Assert.Equal("Aligned", npc.relationships.GetRel(player));
		Assert.Equal("Aligned", player.relationships.GetRel(npc));
		Assert.Equal(computer.objectRealRealName, player.worldSpaceGUI.objectNameDisplayText.text);
	}

	[Fact]
	public void SlaveHelmetRemoteBlowsUpTheHelmetTiedToIt()
	{
		// The helmet and remote are linked only by sharing a tiedToItemCode, set to 7 here. Using
		// the remote kills the wearer and removes both items.
		Agent slave = SpawnNpc("Thief", new Vector3(6f, 6f, 0f));
		InvItem helmet = slave.inventory.AddItem("SlaveHelmet", 1);
		slave.inventory.EquipArmorHead(helmet);
		InvItem remote = Give("SlaveHelmetRemote");
		helmet.tiedToItemCode = remote.tiedToItemCode = 7;

		remote.UseItem();

		Assert.True(slave.dead);
		Assert.False(slave.inventory.HasItem("SlaveHelmet"));
		Assert.False(player.inventory.HasItem("SlaveHelmetRemote"));
	}

	// B9
	[Fact]
	public void SilencerFitsAGunOnceAndNothingElse()
	{
		InvItem pistol = Give("Pistol");
		InvItem banana = Give("Banana");
		InvItem silencer = Give("Silencer", 2);

		// A banana is rejected. The pistol takes the silencer once, spending one of the two. A
		// second fitting on the same pistol fails.
		Assert.False(silencer.CombineItems(banana, banana.slotNum, string.Empty, player));
		Assert.True(silencer.CombineItems(pistol, pistol.slotNum, "Combine", player));

		Assert.Contains("Silencer", pistol.contents);
		Assert.Equal(1, silencer.invItemCount);
		Assert.False(silencer.CombineItems(pistol, pistol.slotNum, string.Empty, player));
	}

	[Fact]
	public void SameItemsStackAndSyringesOnlyWithTheSameContents()
	{
		InvItem beer = Give("Beer");
		// beer2 is built and set up by hand and is in no inventory, so stacking is tested on its
		// own.
		InvItem beer2 = new InvItem { invItemName = "Beer", agent = player, invItemCount = 1 };
		beer2.ItemSetup(false);
		InvItem syringe = Give("Syringe");
		InvItem other = new InvItem { invItemName = "Syringe", agent = player };
		// The second syringe gets a different effect: Slow if the given one is Fast, otherwise
		// Fast. Because the contents differ, the two must not stack.
		other.contents.Add(syringe.contents[0] == "Fast" ? "Slow" : "Fast");
		other.ItemSetup(true);

		Assert.True(beer2.CombineItems(beer, beer.slotNum, string.Empty, player));
		Assert.False(other.CombineItems(syringe, syringe.slotNum, string.Empty, player));
		// Adding beer2 merges it into the existing stack and returns that stack, so the count goes
		// from 1 to 2.
		Assert.Same(beer, player.inventory.AddItem(beer2));
		Assert.Equal(2, beer.invItemCount);
	}

	[Fact]
	public void WaterPistolIdentifyWandDrinkMixerAndFoodProcessorTransformItems()
	{
		InvItem waterPistol = Give("WaterPistol");
		// Two steroids cover both the water pistol and the drink mixer, so none remain afterwards.
		InvItem steroids = Give("Steroids", 2);
		InvItem syringe = Give("Syringe", 1);
		InvItem wand = Give("IdentifyWand");
		InvItem mixer = Give("DrinkMixer");
		InvItem processor = Give("FoodProcessor");
		InvItem junk = Give("Wrench");

		// The water pistol takes Strength from a steroid and becomes a projectile weapon. The wand
		// identifies the syringe. The mixer turns the other steroid into a Cocktail holding
		// Strength. The processor turns the wrench into some Food item.
		Assert.True(waterPistol.CombineItems(steroids, steroids.slotNum, "Combine", player));
		Assert.True(wand.CombineItems(syringe, syringe.slotNum, "Combine", player));
		Assert.True(mixer.CombineItems(steroids, steroids.slotNum, "Combine", player));
		Assert.True(processor.CombineItems(junk, junk.slotNum, "Combine", player));

		Assert.Equal(new[] { "Strength" }, waterPistol.contents);
		Assert.Equal("WeaponProjectile", waterPistol.itemType);
		Assert.Contains(syringe.contents[0], gc.syringesIdentified);
		Assert.False(player.inventory.HasItem("Steroids"));
		Assert.Equal(new[] { "Strength" }, player.inventory.FindItem("Cocktail").contents);
		Assert.False(player.inventory.HasItem("Wrench"));
		Assert.Contains(player.inventory.InvItemList, i => i.itemType == "Food");
	}

	[Fact]
	public void AmmoProcessorRefillsGunsAndRefusesWithoutOne()
	{
		InvItem processor = Give("AmmoProcessor", 2);
		InvItem hat = Give("HardHat");

		// With no gun in the inventory, combining with the hat still returns true, but it only
		// prints the refusal and keeps the hat.
		Assert.True(processor.CombineItems(hat, hat.slotNum, "Combine", player));
		Assert.Equal(Said("CantUseAmmoProcessor"), player.dialogueText);
		Assert.True(player.inventory.HasItem("HardHat"));

		InvItem pistol = Give("Pistol");
		// Combining directly with the pistol as given returns false. After the pistol is set to 1
		// round, feeding in the hat uses it up and raises the count above 1.
		Assert.False(processor.CombineItems(pistol, pistol.slotNum, string.Empty, player));
		pistol.invItemCount = 1;
		Assert.True(processor.CombineItems(hat, hat.slotNum, "Combine", player));

		Assert.False(player.inventory.HasItem("HardHat"));
		Assert.True(pistol.invItemCount > 1);
	}

	[Fact]
	public void PortableSellOMaticAndDurabilityDoublers()
	{
		InvItem seller = Give("PortableSellOMatic");
		InvItem hat = Give("HardHat");
		InvItem bat = Give("BaseballBat");
		InvItem doubler = Give("MeleeDurabilityDoubler");
		InvItem armorDoubler = Give("ArmorDurabilityDoubler");
		InvItem shoes = Give("BalletShoes");

		// The seller turns the hat into Money. Each doubler works only on its own kind: the melee
		// doubler refuses the shoes. The bat and the shoes each read 200 afterwards.
		Assert.True(seller.CombineItems(hat, hat.slotNum, "Combine", player));
		Assert.True(doubler.CombineItems(bat, bat.slotNum, "Combine", player));
		Assert.False(doubler.CombineItems(shoes, shoes.slotNum, string.Empty, player));
		Assert.True(armorDoubler.CombineItems(shoes, shoes.slotNum, "Combine", player));

		Assert.False(player.inventory.HasItem("HardHat"));
		Assert.True(player.inventory.FindItem("Money").invItemCount > 0);
		Assert.Equal(200, bat.invItemCount);
		Assert.Equal(200, shoes.invItemCount);
	}

	// B10
	[Fact]
	public void PickingUpTextShowsNameAndCount()
	{
		InvItem pistol = Give("Pistol");
		InvItem banana = Give("Banana", 3);

		// The text reads name then count in brackets, so three bananas show "<name> (3)".
		pistol.ShowPickingUpText(player);
		GameObject shown = GameObject.Find("StatusText");
		Assert.Equal(pistol.invItemRealName + " (" + pistol.invItemCount + ")", shown.GetComponent<Text>().text);
		// The first StatusText object is destroyed at once, so the next Find returns the banana's
		// text rather than the pistol's.
		Object.DestroyImmediate(shown);
		banana.ShowPickingUpText(player);
		Assert.Equal(banana.invItemRealName + " (3)", GameObject.Find("StatusText").GetComponent<Text>().text);
	}

	[Fact]
	public void StealingIsBarredFromAlliesAndPunishedForTheLawOnlyWithInnocentOwners()
	{
		Agent owner = SpawnNpc("Shopkeeper", new Vector3(6f, 6f, 0f));
		// Owner and loot get matching startingChunk and ownerID values, so the loot counts as the
		// shopkeeper's. Stealing is allowed until both sides are Aligned.
		owner.startingChunk = 1;
		owner.ownerID = 2;
		InvItem loot = Give("Banana");
		loot.startingChunk = 1;
		loot.ownerID = 2;

		Assert.True(loot.CanSteal(player));
		owner.relationships.SetRel(player, "Aligned");
		player.relationships.SetRel(owner, "Aligned");
		Assert.False(loot.CanSteal(player));

		// Without TheLaw, the theft is not counted against an innocent owner. With TheLaw, the
		// result follows the owner's IsInnocent. With ownerID 0, it returns true.
		Assert.False(loot.StealFromInnocent(player));
		player.statusEffects.AddTrait("TheLaw");
		Assert.Equal(owner.statusEffects.IsInnocent(player), loot.StealFromInnocent(player));
		loot.ownerID = 0;
		Assert.True(loot.StealFromInnocent(player));
	}

	// B11
	[Fact]
	public void TheHudSlotsShowTheEquippedItemsAndTheirCounts()
	{
		// Slots are found by GameObject name among all children, inactive ones included. In each
		// slot, child 0 holds the icon Image and child 1 the count Text.
		EquippedItemSlot[] slots = player.mainGUI.GetComponentsInChildren<EquippedItemSlot>(true);
		EquippedItemSlot weaponSlot = slots.Single(s => s.name == "WeaponSlot");
		EquippedItemSlot armorSlot = slots.Single(s => s.name == "ArmorSlot");
		InvItem pistol = Give("Pistol");
		player.inventory.EquipWeapon(pistol);
		// After one frame, the weapon slot shows the pistol's icon and count. The empty armour
		// slot has both its icon and its count disabled.
		EngineLoop.Frame();

		Assert.Same(pistol, weaponSlot.item);
		Assert.NotNull(pistol.itemIcon);
		Assert.Equal(pistol.itemIcon, weaponSlot.transform.GetChild(0).GetComponent<Image>().sprite);
		Text count = weaponSlot.transform.GetChild(1).GetComponent<Text>();
		Assert.True(count.enabled);
		Assert.Equal(pistol.invItemCount.ToString(), count.text);
		Assert.False(armorSlot.transform.GetChild(1).GetComponent<Text>().enabled);
		Assert.False(armorSlot.transform.GetChild(0).GetComponent<Image>().enabled);

		// A count of 2 shows white on the first frame and is expected to be red three frames
		// later.
		pistol.invItemCount = 2;
		EngineLoop.Frame();
		Assert.Equal("2", count.text);
		Assert.Equal(Color.white, count.color);
		EngineLoop.Run(3);
		Assert.Equal(Color.red, count.color);

		Image icon = weaponSlot.transform.GetChild(0).GetComponent<Image>();
		// MakeNotUsable dims the icon to alpha 128/255, about 0.50 at two decimals. MakeUsable
		// restores full white.
		weaponSlot.MakeNotUsable();
		Assert.Equal(128f / 255f, icon.color.a, 2);
		weaponSlot.MakeUsable();
		Assert.Equal(Color.white, icon.color);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ACapsuleMachineDrawIsBuiltAsANewItem()
	{
		ObjectReal capsule = gc.objectRealList.First(o => o.objectName == "CapsuleMachine");
		// Up to 200 draws are paid for from 100000 money. After each draw, every named item except
		// Money and the draw being kept is destroyed, so each check sees only the newest capsule.
		Give("Money", 100000);
		InvItem drawn = null;
		for (int i = 0; i < 200 && drawn == null; i++)
		{
			capsule.Interact(player);
			capsule.PressedButton("SpawnCapsuleItem", 0);
			// The loop stops at the first armour or syringe drawn. That item must have had its
			// contents filled in by setup when it was built.
			drawn = player.inventory.InvItemList.FirstOrDefault(item => item.isArmor || item.invItemName == "Syringe");
			foreach (InvItem item in player.inventory.InvItemList.Where(item => item.invItemName != null && item.invItemName != "Money" && item != drawn).ToArray())
				player.inventory.DestroyItem(item);
		}

		Assert.NotEmpty(drawn.contents);
		Assert.Empty(EngineLoop.errors);
	}
}
