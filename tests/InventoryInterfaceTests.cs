/*
 * Drives the inventory interface the way a player would. Input goes into HostInput, and each step
 * is followed by EngineLoop.Frame so that the interface sees it. It checks the slot grids,
 * tooltips, hover text, dragging, throwing and dropping, targeting with items and follower orders,
 * and the gamepad item menu. Helpers at the end wrap the common gestures (drag, right click, click
 * at a world point, stick pushes, item menu choices) and the lookups of slots by type and of level
 * objects by name. Tests that turn on the static InvSlot.autoSort turn it off again in finally,
 * because a static flag would otherwise carry over into later tests. Each test ends by checking
 * that EngineLoop.errors is empty.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Section C: the inventory interface (InvInterface), driven through the slots' own handlers and the input device.
public class InventoryInterfaceTests
{
	[Fact]
	public void TheBootBuildsEverySlotGridWithLabelsFromTheTables()
	{
		// Two InterfaceNames rows are translated in the dumped tables. The boot below reads that
		// folder, so the French text showing up in the labels proves that the labels come from the
		// tables.
		string data = Boot.TranslatedData(("InterfaceNames", "InvInstr1", "Clic droit : lâcher"), ("InterfaceNames", "Hateful", "Haineux"));

		GameController gc = Boot.Game(data);

		MainGUI mainGUI = gc.playerAgent.mainGUI;
		InvInterface inv = mainGUI.invInterface;
		WorldSpaceGUI worldSpaceGUI = gc.playerAgent.worldSpaceGUI;
		// Counts only the Player slots parented under the first child of the first child of the
		// interface, so the check is about placement as well as the count of 20.
		Assert.Equal(20, Grid(inv, "Player").Count(s => s.transform.parent == inv.transform.GetChild(0).GetChild(0)));
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Grid(inv, "Toolbar").Select(s => s.transform.FindChild("ToolbarSlotNum").GetComponent<Text>().text));
		Assert.All(Grid(inv, "Toolbar"), s => Assert.Same(mainGUI.toolbar.transform, s.transform.parent));
		// The expected counts come from the inventory's own npcInvSlots and chestInvSlots, so the
		// check follows those fields if they change.
		Assert.Equal(gc.playerAgent.inventory.npcInvSlots, Grid(inv, "NPCChest").Count(s => s.transform.parent == worldSpaceGUI.npcChest.transform.GetChild(0)));
		Assert.Equal(gc.playerAgent.inventory.chestInvSlots, Grid(inv, "Chest").Count(s => s.transform.parent == worldSpaceGUI.chest.transform.GetChild(0)));
		Assert.Equal(20, Grid(inv, "UseOn").Count(s => s.transform.parent == worldSpaceGUI.useOn.transform));
		Assert.Equal(48, Grid(inv, "CharacterSelect").Count(s => s.transform.parent == mainGUI.characterSelect.transform.FindChild("CharacterBoxes")));
		// All grids live in the one flat Slots list; each first…Slot index must land on the first
		// slot of its own type.
		Assert.Equal("NPCChest", inv.Slots[inv.firstNPCChestSlot].slotType);
		Assert.Equal("Chest", inv.Slots[inv.firstChestSlot].slotType);
		Assert.Equal("UseOn", inv.Slots[inv.firstUseOnSlot].slotType);
		Assert.Equal("CharacterSelect", inv.Slots[inv.firstCharacterSelectSlot].slotType);
		Assert.Equal(inv.Slots, mainGUI.AllSlots);
		// One translated row, InvInstr1, feeds both the instruction label and the dropItem string;
		// Hateful feeds the static hatefulName.
		Assert.Equal("Clic droit : lâcher", inv.instructionText1.text);
		Assert.Equal("Clic droit : lâcher", inv.dropItem);
		Assert.Equal("Haineux", InvInterface.hatefulName);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void HoveringASlotShowsItsItemsTooltipAndLeavingHidesIt()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		player.inventory.AddItem("Pistol", 12);
		player.inventory.AddItem("Banana", 2);
		player.inventory.AddItem("Syringe", 1);
		player.health = 50f;
		OpenInventory(player);

		Boot.Point(inv.Slots[0]);
		Assert.True(inv.tooltip.activeSelf);
		Assert.Equal("Pistol", inv.tooltipText0[0].text);
		// Pistol shows its name, ammo as count over a maximum of 30, the equip key hint, and the
		// same drop hint as inv.dropItem.
		Assert.Contains("Ammo:</color> 12/30", inv.tooltipText1[0].text);
		Assert.Equal("TooltipEquipKey", inv.tooltipText2[0].text);
		Assert.Equal(inv.dropItem, inv.tooltipText4[0].text);
		Boot.PointAway();
		Assert.False(inv.tooltip.activeSelf);

		Boot.Point(inv.Slots[1]);
		Assert.Contains("+15 Health", inv.tooltipText1[0].text);
		Assert.Equal("TooltipUseKey", inv.tooltipText2[0].text);

		// A usable item goes on the toolbar
		InvSlot toolbar = inv.Slots.First(s => s.slotType == "Toolbar");
		// An unidentified syringe shows "(????)" in place of its effect.
		Boot.Point(toolbar);
		Assert.Equal("Syringe (????)", inv.tooltipText0[0].text);
		// The mouse leaves and comes back, so the second tooltip read comes from a new hover that
		// happens after the syringe's contents[0] is marked as identified.
		Boot.PointAway();
		gc.syringesIdentified.Add(toolbar.item.contents[0]);
		Boot.Point(toolbar);
		// Once identified, the name in the brackets is the effect's StatusEffect name from nameDB.
		Assert.Equal("Syringe (" + gc.nameDB.GetName(toolbar.item.contents[0], "StatusEffect") + ")", inv.tooltipText0[0].text);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ChestAndUseOnSlotsOfferTakeAndMarkOnlyTheItemsTheObjectTakes()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		player.inventory.AddItem("Pistol", 12);
		player.inventory.AddItem("Banana", 1);
		EngineLoop.Frame();

		Level(gc, "ChestBasic").Interact(player);
		EngineLoop.Frame();
		InvSlot chestSlot = inv.Slots[inv.firstChestSlot];
		string chestItem = chestSlot.item.invItemRealName;
		Boot.Point(chestSlot);
		Assert.Equal(chestItem, inv.tooltipText0[0].text);
		Assert.Equal("TooltipTakeKey", inv.tooltipText2[0].text);
		// A chest box gives the take hint and an empty drop line, unlike an inventory box.
		Assert.Equal(string.Empty, inv.tooltipText4[0].text);
		Boot.PointAway();
		// Closes the chest's world GUI before the dispenser is used.
		player.worldSpaceGUI.HideEverything();

		ObjectReal dispenser = Level(gc, "AmmoDispenser");
		dispenser.Interact(player);
		EngineLoop.Frame();
		// The dispenser's first button opens the UseOn grid. Pistol and banana fill its first two
		// boxes in the order they were added, so the pistol is at firstUseOnSlot.
		Boot.Click(player.worldSpaceGUI.objectButtonList[0]);
		InvSlot pistolSlot = inv.Slots[inv.firstUseOnSlot];
		InvSlot bananaSlot = inv.Slots[inv.firstUseOnSlot + 1];
		// Only the item the dispenser takes is marked with invBoxCanUse and offers the RefillGun
		// action; the banana keeps the plain box and gets an empty action line.
		Assert.Same(pistolSlot.invBoxCanUse, pistolSlot.myImage.sprite);
		Assert.Same(bananaSlot.invBox, bananaSlot.myImage.sprite);
		Boot.Point(pistolSlot);
		Assert.Equal(inv.clickTo + " RefillGun", inv.tooltipText2[0].text);
		Boot.Point(bananaSlot);
		Assert.Equal(string.Empty, inv.tooltipText2[0].text);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void HoverTextNamesTheAgentWithOwnerColourRelationshipAndGuiltFollowingTheMouse()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		Agent thief = gc.spawnerMain.SpawnAgent(player.tr.position + new Vector3(2f, 0f, 0f), null, "Thief");
		// ownerID 1 makes the name yellow (255, 225, 0), as the assertion below checks; with
		// ownerID 0 it is white.
		thief.ownerID = 1;
		EngineLoop.Frame();
		// With player.enforcer set, the fourth hover line shows the guilty label. The Hateful
		// relationship adds a red second line.
		player.enforcer = true;
		Cursor.visible = true;
		thief.relationships.SetRel(player, "Hateful");
		Camera camera = player.agentCamera.actualCamera.ScreenCamera;

		HostInput.mousePosition = camera.WorldToScreenPoint(thief.tr.position);
		EngineLoop.Frame();
		// Read back after the frame, so the holder's offset is checked against the mouse position
		// the frame used.
		Vector3 onThief = HostInput.mousePosition;

		Assert.True(inv.cursorText.activeSelf);
		Assert.Equal(gc.nameDB.GetName("Thief", "Agent"), inv.cursorTextString.text);
		Assert.Equal((Color)new Color32(255, 225, 0, 255), inv.cursorTextString.color);
		Assert.True(inv.cursorText2.activeSelf);
		Assert.Equal("\n(" + InvInterface.hatefulName + ")", inv.cursorTextString2.text);
		Assert.Equal(Color.red, inv.cursorTextString2.color);
		Assert.True(inv.cursorText4.activeSelf);
		Assert.Equal("\n\n(" + InvInterface.guiltyName + ")", inv.cursorTextString4.text);
		// The hover text holder follows the mouse, 25 pixels to the right of it.
		Assert.Equal(onThief.x + 25f, inv.cursorTextHolder.position.x);

		thief.ownerID = 0;
		// Called directly with Neutral: the name turns white and the relationship line is hidden.
		inv.ShowCursorText(thief.agentRealName, "Neutral", thief);
		Assert.Equal(Color.white, inv.cursorTextString.color);
		Assert.False(inv.cursorText2.activeSelf);
		// Pointing 3 units above the thief hides the hover text on the next frame.
		HostInput.mousePosition = camera.WorldToScreenPoint(thief.tr.position + new Vector3(0f, 3f, 0f));
		EngineLoop.Frame();
		Assert.False(inv.cursorText.activeSelf);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ADraggedItemGoesToTheSlotItIsDroppedOnButNotIntoAChest()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		InvItem banana = player.inventory.AddItem("Banana", 2);
		EngineLoop.Frame();
		Level(gc, "ChestBasic").Interact(player);
		OpenInventory(player);
		InvSlot chestSlot = inv.Slots[inv.firstChestSlot];
		InvItem chestItem = chestSlot.item;

		// Dropping the banana on a chest box is refused. The banana stays dragged with its image
		// shown, mainTimeScale stays at 0.2, and the chest's first item is unchanged.
		Drag(inv.Slots[0], chestSlot.transform.position);
		Assert.Same(banana, inv.draggedInvItem);
		Assert.True(inv.draggedItem.activeSelf);
		Assert.Equal(0.2f, gc.mainTimeScale);
		Assert.Same(chestItem, inv.chestDatabase.InvItemList[0]);

		// Clicking the first toolbar box places the banana. The player's list holds the 20 grid
		// entries before the toolbar, so the toolbar's first box is entry 20. Entry 0 is left as
		// an empty entry with a null name, not removed.
		Boot.Click(Grid(inv, "Toolbar")[0]);
		Assert.Null(inv.draggedInvItem);
		Assert.False(inv.draggedItem.activeSelf);
		Assert.Same(banana, player.inventory.InvItemList[20]);
		Assert.Null(player.inventory.InvItemList[0].invItemName);
		Assert.Same(banana, Grid(inv, "Toolbar").First().item);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void WithAutoSortTheDraggedItemLeavesItsOwnBoxAndLandsInTheBoxItIsDroppedOn()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		InvItem rock = player.inventory.AddItem("Rock", 3);
		InvItem vest = player.inventory.AddItem("BulletproofVest", 100);
		InvItem hat = player.inventory.AddItem("HardHat", 100);
		InvItem pistol = player.inventory.AddItem("Pistol", 12);
		// Set before the try so that finally always clears it.
		InvSlot.autoSort = true;
		try
		{
			OpenInventory(player);
			// The sorted display order (hat, vest, pistol, rock) differs from the order the items
			// were added in (rock, vest, hat, pistol).
			Assert.Equal(new[] { hat, vest, pistol, rock }, inv.Slots.Take(4).Select(s => s.item));

			// Picked up, the others close up: vest, pistol, rock, a free box
			Drag(inv.Slots[0], inv.Slots[3].transform.position);
			// The list itself keeps the order the items were added in: the drop on the box freed
			// by the pickup puts the hat back into its own entry.
			Assert.Equal(new[] { rock, vest, hat, pistol }, player.inventory.InvItemList.Take(4));

			// Dropped on the rock, the two swap boxes
			Drag(inv.Slots[0], inv.Slots[2].transform.position);
			Assert.Equal(new[] { hat, vest, rock, pistol }, player.inventory.InvItemList.Take(4));
			// After the swap, still exactly four named entries: nothing lost or duplicated.
			Assert.Equal(4, player.inventory.InvItemList.Count(i => i.invItemName != null));
			Assert.Null(inv.draggedInvItem);
		}
		finally
		{
			InvSlot.autoSort = false;
		}
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ALeftClickOffTheSlotsThrowsTheDraggedItemNotAnotherOfItsName()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		// Two items of the same name with different counts, so the assertions can tell which vest
		// was thrown.
		InvItem wornVest = player.inventory.AddItem("BulletproofVest", 100);
		InvItem tornVest = player.inventory.AddItem("BulletproofVest", 30);
		OpenInventory(player);

		// The second box holds the vest with 30; it is the one that must leave the inventory and
		// become the single world item in itemDic.
		Drag(inv.Slots[1], offTheBoxes);
		Assert.Same(tornVest, inv.draggedInvItem);
		HostInput.PressMouseButton(0);
		EngineLoop.Frame();
		HostInput.ReleaseMouseButton(0);
		EngineLoop.Frame();

		Assert.Same(wornVest, player.inventory.InvItemList[0]);
		Assert.False(player.inventory.InvItemList.Contains(tornVest));
		Assert.Same(tornVest, gc.itemDic.Values.Single().invItem);
		Assert.Null(inv.draggedInvItem);
		// justThrewItem is set after the throw.
		Assert.True(inv.justThrewItem);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ARightClickPutsTheDraggedItemBackOrDropsItOnceWhenTheInventoryIsFull()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		InvItem hat = player.inventory.AddItem("HardHat", 100);
		OpenInventory(player);

		Drag(inv.Slots[0], offTheBoxes);
		RightClick();
		// With room in the inventory, the right click returns the hat to its own entry 0.
		Assert.Same(hat, player.inventory.InvItemList[0]);
		Assert.Null(inv.draggedInvItem);

		Drag(inv.Slots[0], offTheBoxes);
		// Filled while the hat is still dragged, so it has no box to go back to and the right
		// click drops it into the world instead.
		while (player.inventory.hasEmptySlot())
			player.inventory.AddItem("BulletproofVest", 100);
		RightClick();
		EngineLoop.Frame();

		Assert.Same(hat, gc.itemDic.Values.Single().invItem);
		Assert.False(player.inventory.InvItemList.Contains(hat));
		Assert.Null(inv.draggedInvItem);
		Assert.False(inv.draggedItem.activeSelf);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void ATargetingItemMarksWhatItCanActOnSlowsTimeAndARightClickCancels()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		player.inventory.AddItem("HackingTool", 1);
		OpenInventory(player);

		// Clicking a toolbar box that holds a targeting item closes the inventory and starts
		// targeting. The Computer is highlighted as a target and the Chair is not, and time slows
		// to 0.2.
		Boot.Click(inv.Slots.First(s => s.slotType == "Toolbar"));

		Assert.True(player.mainGUI.showingTarget);
		Assert.Equal("HackingTool", player.mainGUI.targetItem.invItemName);
		Assert.False(player.mainGUI.openedInventory);
		Assert.Equal("VerbHackingTool", inv.cursorTextString3.text);
		Assert.Equal("Target", Level(gc, "Computer").objectSprite.bigHighlight[0]);
		Assert.Equal("BigHighlightOff", Level(gc, "Chair").objectSprite.bigHighlight[0]);
		Assert.Equal(0.2f, Time.timeScale);

		RightClick();
		EngineLoop.Frame();

		// The right click ends targeting, clears the highlight and brings time back to 1.
		Assert.False(player.mainGUI.showingTarget);
		Assert.Null(player.mainGUI.targetItem);
		Assert.Equal("BigHighlightOff", Level(gc, "Computer").objectSprite.bigHighlight[0]);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AFollowerSentToAReachableSpotGoesThere()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		Agent follower = Follower(gc, player);
		Vector3 wall = new Vector3(0.32f, 5.12f, 0f);
		Vector3 floor = new Vector3(5.12f, 5.12f, 0f);

		// Moved one tile east of the player just before the interact press, so the interact
		// buttons that open are the follower's.
		follower.tr.position = player.tr.position + new Vector3(0.64f, 0f, 0f);
		HostInput.PressButton("InteractK");
		EngineLoop.Frame();
		HostInput.ReleaseButton("InteractK");
		WorldSpaceGUI gui = player.worldSpaceGUI;
		// The GoHere button is found by its text, not by a fixed position in the list.
		Boot.Click(gui.objectButtonList[gui.buttonTexts.IndexOf("GoHere")]);
		Assert.Same(follower, player.mainGUI.targetObject);
		Assert.False(gui.openedObjectButtons);
		Assert.Equal("GoHere", inv.cursorTextString3.text);
		Assert.Equal(0.2f, Time.timeScale);

		// A click on the wall point is refused: no cursor highlight, targeting goes on, and the
		// follower's job does not change.
		ClickAt(player, wall);
		Assert.False(inv.cursorHighlight);
		Assert.True(player.mainGUI.showingTarget);
		Assert.NotEqual("GoHere", follower.job);

		// The floor click is accepted: job and jobBig become GoHere, assignedPos is within 0.2 of
		// the point, and targeting ends. Time returns to 1 only after one more frame.
		ClickAt(player, floor);
		Assert.Equal("GoHere", follower.job);
		Assert.Equal("GoHere", follower.jobBig);
		Assert.True(Vector2.Distance(floor, follower.assignedPos) < 0.2f);
		Assert.False(player.mainGUI.showingTarget);
		Assert.Null(player.mainGUI.targetObject);
		EngineLoop.Frame();
		Assert.Equal(1f, Time.timeScale);

		// It walks there and stays
		EngineLoop.Run(120);
		Assert.True(Vector2.Distance(floor, follower.tr.position) < 0.1f);
		EngineLoop.Run(60);
		Assert.True(Vector2.Distance(floor, follower.tr.position) < 0.1f);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void AllGoHereSendsEveryFollowerAndCauseRuckusStartsARuckus()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		Agent first = Follower(gc, player);
		Agent second = Follower(gc, player);
		Agent stranger = gc.spawnerMain.SpawnAgent(player.tr.position + new Vector3(1f, 1f, 0f), null, "Goon");
		EngineLoop.Frame();
		Vector3 floor = new Vector3(5.12f, 5.12f, 0f);

		// ShowTarget is called directly. AllGoHere sends both agents whose employer is the player,
		// and not the Goon without one.
		inv.ShowTarget(first, "AllGoHere");
		ClickAt(player, floor);
		Assert.Equal("GoHere", first.job);
		Assert.Equal("GoHere", second.job);
		Assert.NotEqual("GoHere", stranger.job);

		inv.ShowTarget(second, "CauseRuckus");
		// CauseRuckus sets the job to Ruckus with assignedPos at the clicked point.
		ClickAt(player, new Vector3(3.52f, 5.12f, 0f));
		Assert.Equal("Ruckus", second.job);
		Assert.True(Vector2.Distance(new Vector3(3.52f, 5.12f, 0f), second.assignedPos) < 0.2f);
		Assert.False(player.mainGUI.showingTarget);
		// There, it makes a racket
		bool racket = false;
		// Waits up to 240 frames for a Noise object of type Attract made by the second follower,
		// stopping as soon as one is found.
		for (int i = 0; i < 240 && !racket; i++)
		{
			EngineLoop.Frame();
			GameObject noise = GameObject.Find("Noise");
			racket = noise != null && noise.GetComponent<Noise>().noiseAgent == second && noise.GetComponent<Noise>().noiseType == "Attract";
		}
		Assert.True(racket);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void TargetingAFollowerIsCancelledWhenItIsMoreThanEightUnitsAway()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		Agent follower = Follower(gc, player);

		inv.ShowTarget(follower, "StandGuard");
		// 7.9 units away keeps the target; 8.1 cancels it.
		follower.tr.position = player.tr.position + new Vector3(7.9f, 0f, 0f);
		EngineLoop.Frame();
		Assert.Same(follower, player.mainGUI.targetObject);

		follower.tr.position = player.tr.position + new Vector3(8.1f, 0f, 0f);
		EngineLoop.Frame();

		Assert.False(player.mainGUI.showingTarget);
		Assert.Null(player.mainGUI.targetObject);
		// Cancelling also clears the follower's commander, and time returns to 1 on the following
		// frame.
		Assert.Null(follower.commander);
		Assert.NotEqual("GoHere", follower.job);
		EngineLoop.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void TheGamepadItemMenuEquipsUsesDropsThrowsAndCombinesTheChosenItem()
	{
		GameController gc = Boot.GamepadGame();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		// With player 1 on a gamepad, the player grid has 25 boxes instead of 20, and the last
		// toolbar box is placed at x 2000.
		Assert.Equal(25, Grid(inv, "Player").Count());
		Assert.Equal(2000f, Grid(inv, "Toolbar").Last().transform.localPosition.x);
		InvItem pistol = player.inventory.AddItem("Pistol", 12);
		InvItem banana = player.inventory.AddItem("Banana", 3);
		InvItem vest = player.inventory.AddItem("BulletproofVest", 100);
		InvItem rock = player.inventory.AddItem("Rock", 3);
		player.health = 50f;
		OpenInventory(player);

		// Button 1 on the pistol equips it and closes the item menu.
		ChooseItemButton(inv, 0, 1);
		Assert.Same(pistol, player.inventory.equippedWeapon);
		Assert.False(player.mainGUI.openedItemButtons);

		Assert.Equal(new[] { "Use", "Drop", "Throw", "Combine" }, ItemButtonTexts(inv, 1));
		ChooseItemButton(inv, 1, 1);
		// Use heals the banana's 15: 50 + 15 = 65, and the stack drops from 3 to 2.
		Assert.Equal(65f, player.health);
		Assert.Equal(2, banana.invItemCount);

		ChooseItemButton(inv, 2, 1);
		Assert.Same(vest, player.inventory.equippedArmor);

		// Combine (button 4) takes one banana off the stack as the dragged item and leaves 2 in
		// the box. A on the banana's own box then ends that drag.
		ChooseItemButton(inv, 1, 4);
		Assert.Equal("Banana", inv.draggedInvItem.invItemName);
		Assert.Equal(1, inv.draggedInvItem.invItemCount);
		Assert.Equal(2, banana.invItemCount);
		PadTo(inv, 1);
		Tap("UISubmit");

		// Drop (button 2) removes the whole stack; it becomes the only item in the world.
		ChooseItemButton(inv, 1, 2);
		Assert.False(player.inventory.InvItemList.Contains(banana));
		Assert.Same(banana, gc.itemDic.Values.Single().invItem);

		// Throw (button 3) on the rock closes the inventory and waits with the rock as thrownItem.
		ChooseItemButton(inv, 3, 3);
		Assert.Same(rock, inv.thrownItem);
		Assert.False(player.mainGUI.openedInventory);

		// Aimed east with the stick, attack throws it
		HostInput.SetAxis("AimXJ", 1f);
		EngineLoop.Run(10);
		Tap("AttackJ");
		HostInput.SetAxis("AimXJ", 0f);
		Assert.Null(inv.thrownItem);
		Assert.False(player.inventory.InvItemList.Contains(rock));
		// Aimed east, the thrown rock lands more than one 0.64 tile east of the player.
		Assert.True(gc.itemDic.Values.Single(i => i.invItem == rock).tr.position.x > player.tr.position.x + 0.64f);
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void WithAutoSortTheGamepadItemMenuActsOnTheItemTheBoxShows()
	{
		GameController gc = Boot.GamepadGame();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		player.inventory.AddItem("Rock", 3);
		InvItem hat = player.inventory.AddItem("HardHat", 100);
		InvSlot.autoSort = true;
		try
		{
			OpenInventory(player);
			// With sorting on, the hat shows in box 0 although it was added second, and the menu
			// on box 0 equips the hat as head armour: the action follows the item the box shows.
			Assert.Same(hat, inv.Slots[0].item);
			ChooseItemButton(inv, 0, 1);
			Assert.Same(hat, player.inventory.equippedArmorHead);
		}
		finally
		{
			InvSlot.autoSort = false;
		}
		Assert.Empty(EngineLoop.errors);
	}

	[Fact]
	public void EachFrameTheInterfaceRelabelsTakeAllAndMovesTheSelectionBox()
	{
		GameController gc = Boot.Game();
		Agent player = gc.playerAgent;
		InvInterface inv = player.mainGUI.invInterface;
		Text takeAll = player.worldSpaceGUI.takeAllButton.GetComponentInChildren<Text>();
		Level(gc, "ChestBasic").Interact(player);
		EngineLoop.Frame();
		// Opening the chest labels the take-all button with the interact key (E).
		Assert.Equal("TakeAll <color=yellow>(E)</color>", takeAll.text);
		Assert.False(player.worldSpaceGUI.takeAllClose);

		// The interact key presses it, as it says
		Tap("InteractK");
		// After one press it reads Close and takeAllClose is set.
		Assert.Equal("Close <color=yellow>(E)</color>", takeAll.text);
		Assert.True(player.worldSpaceGUI.takeAllClose);

		InvSlot chestSlot = inv.Slots[inv.firstChestSlot];
		Boot.Point(chestSlot);
		// One more frame after pointing, so the world-space selection box has moved onto the
		// hovered chest box.
		EngineLoop.Frame();
		Assert.True(inv.selectionBoxWorldSpace.activeSelf);
		Assert.Equal(chestSlot.tr.position, inv.selectionBoxWorldSpaceTr.position);
		Boot.PointAway();
		EngineLoop.Frame();
		Assert.False(inv.selectionBoxWorldSpace.activeSelf);

		// Pressed again, now as Close, it shuts the chest.
		Boot.Click(player.worldSpaceGUI.takeAllButton.transform);
		Assert.False(player.worldSpaceGUI.openedChest);
		Assert.Empty(EngineLoop.errors);
	}

	static InvSlot[] Grid(InvInterface inv, string slotType)
	{
		// Slots of one type, in the order they appear in Slots.
		return inv.Slots.Where(s => s.slotType == slotType).ToArray();
	}

	static ObjectReal Level(GameController gc, string objectName)
	{
		// The first level object of that name; First throws if the level has none.
		return gc.objectRealList.First(o => o.objectName == objectName);
	}

	static void OpenInventory(Agent player)
	{
		// One frame on each side of ShowInventory, so the opening has taken effect before the next
		// input comes in.
		EngineLoop.Frame();
		player.mainGUI.ShowInventory();
		EngineLoop.Frame();
	}

	/// <summary>
	/// A screen point used as a drop or throw target away from every box.
	/// </summary>
	static readonly Vector3 offTheBoxes = new Vector3(100f, 900f, 0f);

	// The mouse presses on a box, moves to the point and lets go there.
	static void Drag(InvSlot from, Vector3 to)
	{
		// Press, move and release each get their own frame, so the interface sees a drag and not a
		// click.
		Boot.Point(from);
		HostInput.PressMouseButton(0);
		EngineLoop.Frame();
		HostInput.mousePosition = to;
		EngineLoop.Frame();
		HostInput.ReleaseMouseButton(0);
		EngineLoop.Frame();
	}

	// The game takes one right click in a tenth of a second.
	static void RightClick()
	{
		HostInput.PressMouseButton(1);
		EngineLoop.Frame();
		HostInput.ReleaseMouseButton(1);
		// Ten frames follow the release before the next gesture.
		for (int i = 0; i < 10; i++)
			EngineLoop.Frame();
	}

	static void ClickAt(Agent player, Vector3 worldPos)
	{
		// The world point is turned into a screen position through the player's camera.
		HostInput.mousePosition = player.agentCamera.actualCamera.ScreenCamera.WorldToScreenPoint(worldPos);
		HostInput.PressMouseButton(0);
		EngineLoop.Frame();
		HostInput.ReleaseMouseButton(0);
		EngineLoop.Frame();
	}

	static Agent Follower(GameController gc, Agent player)
	{
		Agent follower = gc.spawnerMain.SpawnAgent(player.tr.position + new Vector3(1.5f, 0f, 0f), null, "Goon");
		// Setting employer to the player is what makes the Goon a follower for the orders tested
		// here.
		follower.employer = player;
		EngineLoop.Frame();
		return follower;
	}

	static void Tap(string button)
	{
		// Press and release land on separate frames, so the button is seen as going down and then
		// up.
		HostInput.PressButton(button);
		EngineLoop.Frame();
		HostInput.ReleaseButton(button);
		EngineLoop.Frame();
	}

	// The pad's stick pushed once that way (N, S, E, W).
	static void Push(string dir)
	{
		// N and S use UIVertical2 and E and W use UIHorizontal2. N and E push to +1, S and W to
		// -1. The stick is held for two frames and released for two, so each call counts as one
		// move.
		string axis = dir == "N" || dir == "S" ? "UIVertical2" : "UIHorizontal2";
		HostInput.SetAxis(axis, dir == "N" || dir == "E" ? 1f : -1f);
		EngineLoop.Run(2);
		HostInput.SetAxis(axis, 0f);
		EngineLoop.Run(2);
	}

	// The stick moves the selection along the inventory's first row to the box.
	static void PadTo(InvInterface inv, int slot)
	{
		// Moves only left or right by comparing x positions, so the box must be in the selection's
		// row. The assertion fails if ten pushes do not reach it.
		for (int i = 0; i < 10 && inv.mainGUI.curSelected != inv.Slots[slot].selectable; i++)
			Push(inv.Slots[slot].transform.position.x > inv.mainGUI.curSelected.transform.position.x ? "E" : "W");
		Assert.Same(inv.Slots[slot].selectable, inv.mainGUI.curSelected);
	}

	static string[] ItemButtonTexts(InvInterface inv, int slot)
	{
		PadTo(inv, slot);
		Tap("UISubmit");
		// Children 1 to 4 of itemButtons hold the four button labels.
		string[] texts = Enumerable.Range(1, 4).Select(i => inv.itemButtons.transform.GetChild(i).GetComponentInChildren<Text>().text).ToArray();
		// CancelJ closes the menu without acting, so the item is left as it was.
		Tap("CancelJ");
		Assert.False(inv.mainGUI.openedItemButtons);
		return texts;
	}

	// The pad's A on a box opens its item menu; the stick goes down to button n and A presses it.
	static void ChooseItemButton(InvInterface inv, int slot, int button)
	{
		PadTo(inv, slot);
		Tap("UISubmit");
		Assert.True(inv.mainGUI.openedItemButtons);
		// Button n is reached by n - 1 pushes down from the first button.
		for (int i = 1; i < button; i++)
			Push("S");
		Tap("UISubmit");
		// An extra frame so the chosen action has taken effect before the caller checks it.
		EngineLoop.Frame();
	}
}
