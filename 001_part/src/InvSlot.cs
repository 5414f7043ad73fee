using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// One box of a slot grid that InvInterface builds (the "InvSlot" prefab: a Button with the box Image, and the children
// InvItemIcon, InvItemCount, ToolbarSlotNum and ToolbarArrowImage). It shows the item of its database at slotNumber and
// takes the pointer and the clicks: EnterSlot/ExitSlot (pointer over), SelectSlot (gamepad focus),
// PressedSlot (left click or A), DragSlot (keyboard drag start) and rightClickSlot (right click, polled by PlayerControl).
public class InvSlot : MonoBehaviour
{
	private GameController gc;

	public static bool autoSort;

	public int slotNumber;
	public int totalSlotNumber;
	public int realTotalSlotNumber;
	public string slotType;

	public InvItem item;
	public Agent slotAgent;
	public ObjectReal slotObject;
	public InvDatabase database;
	public InvInterface invInterface;
	public MainGUI mainGUI;

	public Transform tr;
	public Image myImage;
	public Image itemImage;
	public Text itemCountText;
	public Selectable selectable;
	public Sprite invBox;
	public Sprite invBoxCanUse;

	public bool overSlot;

	void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		myImage = GetComponent<Image>();
		selectable = GetComponent<Selectable>();
		itemImage = tr.FindChild("InvItemIcon").GetComponent<Image>();
		itemCountText = tr.FindChild("InvItemCount").GetComponent<Text>();
		invBox = Resources.Load<Sprite>("InvBox");
		invBoxCanUse = Resources.Load<Sprite>("InvBoxCanUse");
		myImage.sprite = invBox;

		Button button = GetComponent<Button>();
		// A new event drops any listeners set on the prefab, so PressedSlot is the only click
		// handler.
		button.onClick = new Button.ButtonClickedEvent();
		button.onClick.AddListener(PressedSlot);
		MainGUI.AddEvent(gameObject, EventTriggerType.PointerEnter, EnterSlot);
		MainGUI.AddEvent(gameObject, EventTriggerType.PointerExit, ExitSlot);
		MainGUI.AddEvent(gameObject, EventTriggerType.Select, SelectSlot);
		MainGUI.AddEvent(gameObject, EventTriggerType.BeginDrag, DragSlot);
		// A drop counts as a press only while an item is being dragged.
		MainGUI.AddEvent(gameObject, EventTriggerType.Drop, () =>
		{
			if (invInterface != null && invInterface.draggedInvItem != null)
			{
				PressedSlot();
			}
		});
	}
//---

	// While the pointer (or the pad's focus) is on the box, the selection box stands on it.
	void Update()
	{
		if (overSlot && invInterface != null)
		{
			invInterface.OnSelectionBox(slotType, tr.position);
		}
	}
//---

	// Called on the first slot of an InvInterface each frame: every slot of that interface takes the item it shows now.
	public void ResetSortedItems()
	{
		if (invInterface == null)
		{
			invInterface = GetComponentInParent<InvInterface>();
		}
		// Sorting must come before the refresh, since RefreshSlot reads sortedItemList when
		// autoSort is on.
		if (invInterface.database != null)
		{
			SortItems(invInterface.database);
		}
		foreach (InvSlot slot in invInterface.Slots)
		{
			slot.RefreshSlot(invInterface);
		}
	}
//---

	// sortedItemList: the toolbar as it is, the inventory's items by their hierarchy, then the empty slots.
	void SortItems(InvDatabase myDatabase)
	{
		List<InvItem> sorted = new List<InvItem>();
		List<InvItem> empty = new List<InvItem>();
		// Only the first playerInvSlots entries are reordered. Nameless entries are empty
		// placeholders and go after the named ones. With playerInvSlots 3 and B, empty, A, T, the
		// result is A, B, empty, T when A compares before B.
		for (int i = 0; i < myDatabase.playerInvSlots && i < myDatabase.InvItemList.Count; i++)
		{
			if (myDatabase.InvItemList[i].invItemName != null)
			{
				sorted.Add(myDatabase.InvItemList[i]);
			}
			else
			{
				empty.Add(myDatabase.InvItemList[i]);
			}
		}
		sorted.Sort((a, b) => a.CompareTo(b));
		sorted.AddRange(empty);
		// Entries from playerInvSlots on keep their order, so their index is the same in both
		// lists.
		for (int i = myDatabase.playerInvSlots; i < myDatabase.InvItemList.Count; i++)
		{
			sorted.Add(myDatabase.InvItemList[i]);
		}
		myDatabase.sortedItemList = sorted;
	}
//---

	public void RefreshSlot(InvInterface myInterface)
	{
		invInterface = myInterface;
		mainGUI = myInterface.mainGUI;
		InvItem slotItem = null;
		// Any other slot type, CharacterSelect among them, has no database and shows nothing.
		if (slotType == "Player" || slotType == "Toolbar" || slotType == "UseOn")
		{
			database = invInterface.database;
		}
		else if (slotType == "Chest")
		{
			database = invInterface.chestDatabase;
		}
		else if (slotType == "NPCChest")
		{
			database = invInterface.npcChestDatabase;
		}
		else
		{
			database = null;
		}
		if (database != null)
		{
			List<InvItem> myList = database.InvItemList;
			// Chest and shop boxes always show the unsorted list.
			if (autoSort && slotType != "Chest" && slotType != "NPCChest")
			{
				myList = database.sortedItemList;
			}
			// Boxes past the end of the list show empty.
			if (slotNumber < myList.Count)
			{
				slotItem = myList[slotNumber];
			}
		}
		// A nameless entry is a placeholder, so it counts as no item.
		if (slotItem != null && slotItem.invItemName == null)
		{
			slotItem = null;
		}
		item = slotItem;
		if (item != null && slotType != "Chest" && slotType != "NPCChest" && item.invInterface == null)
		{
			item.invInterface = invInterface;
		}

		// The toolbar, outside the keyboard's use-on grid, takes part in it while it is open
		if (slotType == "UseOn" || slotType == "Toolbar")
		{
			ObjectReal useOnObject = UseOnObject();
			// This sprite is also state: PressedSlot compares against invBoxCanUse before using
			// the item.
			if (item != null && useOnObject != null && useOnObject.UseItemOnObject(item, slotNumber, string.Empty, invInterface.useOnType))
			{
				myImage.sprite = invBoxCanUse;
			}
			else
			{
				myImage.sprite = invBox;
			}
		}

		// Character-select boxes leave their icon and count untouched.
		if (slotType == "CharacterSelect")
		{
			return;
		}
		if (item != null)
		{
			itemImage.enabled = true;
			itemImage.sprite = item.itemIcon;
			// A single item shows no count, but weapons and money always do, even at 1 or 0.
			if (item.invItemCount > 1 || item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.invItemName == "Money")
			{
				itemCountText.text = item.invItemCount.ToString();
			}
			else
			{
				itemCountText.text = string.Empty;
			}
		}
		else
		{
			itemImage.enabled = false;
			itemImage.sprite = null;
			itemCountText.text = string.Empty;
		}
	}
//---

	// The object whose use-on menu is open.
	ObjectReal UseOnObject()
	{
		WorldSpaceGUI myWorldSpaceGUI = invInterface.worldSpaceGUI;
		if (myWorldSpaceGUI == null || !myWorldSpaceGUI.openedUseOn || myWorldSpaceGUI.intObject == null)
		{
			return null;
		}
		return myWorldSpaceGUI.intObject.GetComponent<ObjectReal>();
	}
//---

	Agent MyAgent()
	{
		return mainGUI.agent;
	}
//---

	public void EnterSlot()
	{
		overSlot = true;
		if (invInterface == null)
		{
			return;
		}
		SetOverInterface(true);
		if (item != null && mainGUI.targetItem != null && mainGUI.targetItem != item)
		{
			invInterface.cursorHighlight = mainGUI.targetItem.CombineItems(item, slotNumber, string.Empty, MyAgent());
		}
		// Keyboard drags keep their image. For pads it shows whether the two would combine.
		if (item != null && invInterface.draggedInvItem != null && invInterface.draggedInvItem != item && MyAgent().controllerType != "Keyboard")
		{
			if (invInterface.draggedInvItem.CombineItems(item, slotNumber, string.Empty, MyAgent()))
			{
				invInterface.draggedItemImage.sprite = invInterface.targetHighlightSprite;
			}
			else
			{
				invInterface.draggedItemImage.sprite = invInterface.targetSprite;
			}
		}
		invInterface.OnSelectionBox(slotType, tr.position);
		invInterface.ShowTooltip(tr.position, this);
		// Toolbar boxes and Player boxes at or past playerInvSlots put the tooltip over the box;
		// all others put it under.
		if (slotType == "Toolbar" || (slotType == "Player" && slotNumber >= database.playerInvSlots))
		{
			invInterface.SetTooltipPosition("High", "Over");
		}
		else
		{
			invInterface.SetTooltipPosition("High", "Under");
		}
	}
//---

	public void ExitSlot()
	{
		overSlot = false;
		if (invInterface == null)
		{
			return;
		}
		SetOverInterface(false);
		invInterface.cursorHighlight = false;
		invInterface.tooltipInvslot = null;
		invInterface.HideTooltip();
	}
//---

	// The pointer is over the GUI the box is on (the world-space one for chest, shop and use-on boxes).
	void SetOverInterface(bool over)
	{
		if (slotType == "Chest" || slotType == "NPCChest" || slotType == "UseOn")
		{
			invInterface.worldSpaceGUI.overInterface = over;
		}
		else
		{
			mainGUI.overInterface = over;
		}
	}
//---

	// Gamepad focus.
	public void SelectSlot()
	{
		if (invInterface == null)
		{
			return;
		}
		// All boxes are cleared first, so only this one keeps the selection box in Update.
		foreach (InvSlot slot in invInterface.Slots)
		{
			slot.overSlot = false;
		}
		mainGUI.curSelected = selectable;
		if (slotType != "CharacterSelect")
		{
			mainGUI.lastSelectedSlot = selectable;
		}
		EnterSlot();
	}
//---

	// A click (or A on a pad) on this box.
	public void PressedSlot()
	{
		if (invInterface == null || MyAgent() == null)
		{
			return;
		}
		Agent agent = MyAgent();

		// While an item is targeted, a press only tries a combine and then returns, on any slot
		// type.
		if (mainGUI.targetItem != null)
		{
			// Combining the targeted item with this one
			if (item != null && mainGUI.targetItem != item && (slotType == "Player" || slotType == "Toolbar"))
			{
				if (mainGUI.targetItem.CombineItems(item, slotNumber, "Combine", agent))
				{
					invInterface.HideTarget();
				}
				else
				{
					gc.audioHandler.Play(agent, "CantDo");
				}
			}
			return;
		}

		if (invInterface.draggedInvItem != null)
		{
			DropDraggedItemHere(agent);
			return;
		}

		// A toolbar box with a use-on menu open falls through to the UseOn branch below.
		if (slotType == "Player" || (slotType == "Toolbar" && UseOnObject() == null))
		{
			// Player numbers start at 1, so player 1 reads index 0.
			if (item == null || gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] == 1)
			{
				return;
			}
			if (agent.controllerType == "Keyboard")
			{
				item.OperateItem();
			}
			else
			{
				invInterface.ShowItemButtons(item.slotNum, totalSlotNumber);
			}
		}
		else if (slotType == "Chest")
		{
			TakeItem(agent);
		}
		else if (slotType == "NPCChest")
		{
			BuyItem(agent);
		}
		else if (slotType == "CharacterSelect")
		{
			gc.mainGUI.characterSelectScript.ChooseCharacter(agent, slotNumber);
		}
		else if (slotType == "UseOn" || slotType == "Toolbar")
		{
			ObjectReal useOnObject = UseOnObject();
			// This relies on RefreshSlot having set invBoxCanUse for this item and object.
			if (item != null && useOnObject != null && myImage.sprite == invBoxCanUse)
			{
				useOnObject.UseItemOnObject(item, slotNumber, "Combine", invInterface.useOnType);
			}
			else
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
		}
	}
//---

	// Keyboard: the item leaves its box and follows the pointer until it is dropped somewhere.
	public void DragSlot()
	{
		if (invInterface == null || item == null || invInterface.draggedInvItem != null || mainGUI.targetItem != null)
		{
			return;
		}
		if (slotType != "Player" && slotType != "Toolbar")
		{
			return;
		}
		InvItem dragged = item;
		// The entry at the item's list index, not the box number, gets a placeholder that keeps
		// slotNum, so the list keeps its length and indexes.
		database.InvItemList[dragged.slotNum] = new InvItem();
		database.InvItemList[dragged.slotNum].slotNum = dragged.slotNum;
		item = null;
		invInterface.ShowDraggedItem(dragged);
	}
//---

	void DropDraggedItemHere(Agent agent)
	{
		InvItem dragged = invInterface.draggedInvItem;
		if (slotType != "Player" && slotType != "Toolbar")
		{
			return;
		}
		if (agent.controllerType == "Keyboard")
		{
			// With auto-sort the box number is a sorted index and must be mapped to the list
			// index.
			int slot = ListSlot();
			if (item == null)
			{
				database.ReplaceItem(dragged, slot);
				invInterface.HideDraggedItem();
			}
			else if (!dragged.CombineItems(item, slot, "Combine", agent))
			{
				// Not a pair: the two swap boxes
				InvItem other = item;
				int oldSlot = dragged.slotNum;
				database.InvItemList[slot] = dragged;
				dragged.slotNum = slot;
				// If the old box is still the placeholder left by DragSlot, the two items swap. If
				// not, the other item stays and the dragged one goes to an empty slot.
				if (oldSlot >= 0 && oldSlot < database.InvItemList.Count && database.InvItemList[oldSlot].invItemName == null)
				{
					database.InvItemList[oldSlot] = other;
					other.slotNum = oldSlot;
				}
				else
				{
					database.InvItemList[slot] = other;
					database.AddItemAtEmptySlot(dragged, false, false);
				}
				invInterface.HideDraggedItem();
			}
		}
		else
		{
			if (item != null && item != dragged && dragged.CombineItems(item, slotNumber, "Combine", agent))
			{
				// The combine may have ended the drag already.
				if (invInterface.draggedInvItem != null)
				{
					invInterface.HideDraggedItem();
				}
			}
			else
			{
				gc.audioHandler.Play(agent, "CantDo");
				invInterface.HideDraggedItem();
			}
		}
	}
//---

	// Chest: the item goes to the player.
	void TakeItem(Agent agent)
	{
		if (item == null)
		{
			return;
		}
		InvDatabase playerDatabase = agent.inventory;
		// Room is checked before anything moves, so a full inventory leaves the chest unchanged.
		if (!playerDatabase.hasEmptySlotForItem(item))
		{
			playerDatabase.PlayerFullResponse(agent);
			return;
		}
		playerDatabase.TakeFromChest(item, database);
		gc.audioHandler.Play(agent, "PickUp");
		item = null;
	}
//---

	// Shop: the item goes to the player for its value in money.
	void BuyItem(Agent agent)
	{
		// Quest items, money and items of value 0 are not for sale.
		if (item == null || item.questItem || item.invItemName == "Money" || item.itemValue == 0)
		{
			return;
		}
		InvDatabase playerDatabase = agent.inventory;
		InvItem money = playerDatabase.FindItem("Money");
		if (money == null || money.invItemCount < item.itemValue)
		{
			gc.audioHandler.Play(agent, "CantDo");
			return;
		}
		// Checked before paying, so a full inventory costs nothing.
		if (!playerDatabase.hasEmptySlotForItem(item))
		{
			playerDatabase.PlayerFullResponse(agent);
			return;
		}
		InvItem boughtItem = item;
		playerDatabase.SubtractFromItemCount(money, boughtItem.itemValue);
		database.DestroyItem(boughtItem);
		playerDatabase.AddItem(boughtItem);
		gc.audioHandler.Play(agent, "BuyItem");
		// The box shows empty until the next refresh.
		item = null;
	}
//---

	// The box's place in InvItemList: with auto-sort the box shows sortedItemList, whose entry keeps its slotNum
	public int ListSlot()
	{
		// Needs sortedItemList filled by ResetSortedItems and slotNumber within it.
		return autoSort ? database.sortedItemList[slotNumber].slotNum : slotNumber;
	}
//---

	// Right click on a box of one's own inventory drops its item. True when the click was taken.
	public bool rightClickSlot()
	{
		if (!overSlot || invInterface == null || item == null || MyAgent() == null)
		{
			return false;
		}
		Agent agent = MyAgent();
		// Keyboard only, on the frame the right button goes down.
		if (agent.controllerType != "Keyboard" || !gc.playerControl.mouseButtonDown(1))
		{
			return false;
		}
		if ((slotType != "Player" && slotType != "Toolbar") || item.cantDrop || mainGUI.openedQuestSheet || invInterface.preventRightClicks)
		{
			return false;
		}
		database.DropItem(item);
		invInterface.HideTooltip();
		return true;
	}
}
