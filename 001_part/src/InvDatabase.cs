using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The items of an agent, or of an object that holds things (a chest, a shop). InvItemList has one entry per slot; an
// empty slot is an InvItem with no name. For a player the slots 0..playerInvSlots-1 are the inventory and the next
// toolbarSlots ones the toolbar.
public class InvDatabase : MonoBehaviour
{
	private GameController gc;

	public Agent agent;
	public ObjectReal objectReal;

	public List<InvItem> InvItemList = new List<InvItem>();
	public List<InvItem> sortedItemList = new List<InvItem>();
	public List<WeaponSelectImage> weaponSelectImageList = new List<WeaponSelectImage>();

	public int playerInvSlots = 20;
	public int toolbarSlots = 5;
	public int npcInvSlots = 6;
	public int chestInvSlots = 3;

	// What is held and worn; an empty InvItem when nothing is (the fist for the weapon)
	public InvItem equippedWeapon;
	public InvItem equippedArmor = new InvItem();
	public InvItem equippedArmorHead = new InvItem();
	public InvItem equippedSpecialAbility = new InvItem();

	private InvItem fist;

	void Awake()
	{
		gc = GameController.gameController;

		for (int i = 0; i < playerInvSlots + toolbarSlots; i++)
		{
			InvItem empty = new InvItem();
			empty.slotNum = i;
			InvItemList.Add(empty);
		}
		sortedItemList.AddRange(InvItemList);

		FindOwner();
	}
//---

	void Start()
	{
		FindOwner();
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (!IsEmpty(InvItemList[i]))
			{
				TakeItem(InvItemList[i], i);
			}
		}
	}
//---

	// The agent or object this belongs to; an agent holds its fist as its weapon when nothing else is equipped.
	void FindOwner()
	{
		if (agent == null)
		{
			agent = GetComponent<Agent>();
		}
		if (objectReal == null)
		{
			objectReal = GetComponent<ObjectReal>();
		}
		if (agent != null && fist == null)
		{
			fist = new InvItem();
			fist.invItemName = "Fist";
			fist.invItemCount = 100;
			fist.agent = agent;
			fist.ItemSetup(true);
			fist.database = this;
			if (equippedWeapon == null)
			{
				equippedWeapon = fist;
			}
		}
	}
//---

	// Makes the item this inventory's own: its owner, its database, its interface and its slot.
	void TakeItem(InvItem item, int slot)
	{
		item.gc = gc;
		item.agent = agent;
		item.objectReal = objectReal;
		item.database = this;
		if (agent != null && agent.mainGUI != null)
		{
			item.invInterface = agent.mainGUI.invInterface;
		}
		item.slotNum = slot;
	}
//---

	InvItem MakeItem(string itemName, int itemCount, bool notNew)
	{
		FindOwner();
		InvItem item = new InvItem();
		item.invItemName = itemName;
		item.agent = agent;
		item.objectReal = objectReal;
		item.ItemSetup(notNew);
		item.invItemCount = itemCount;
		return item;
	}
//---

	bool IsEmpty(InvItem item)
	{
		return item == null || item.invItemName == null;
	}
//---

	bool SameContents(InvItem a, InvItem b)
	{
		if (a.contents.Count != b.contents.Count)
		{
			return false;
		}
		for (int i = 0; i < a.contents.Count; i++)
		{
			if (a.contents[i] != b.contents[i])
			{
				return false;
			}
		}
		return true;
	}
//---

	// The item of the same kind that this one piles onto, if any.
	InvItem FindStack(InvItem item)
	{
		if (!item.stackable)
		{
			return null;
		}
		foreach (InvItem other in InvItemList)
		{
			if (other != item && other.invItemName == item.invItemName && SameContents(other, item))
			{
				return other;
			}
		}
		return null;
	}
//---

	int FirstEmptySlot()
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (IsEmpty(InvItemList[i]))
			{
				return i;
			}
		}
		return -1;
	}
//---

	int SlotOf(InvItem item)
	{
		for (int i = 0; i < InvItemList.Count; i++)
		{
			if (InvItemList[i] == item)
			{
				return i;
			}
		}
		return -1;
	}
//---

	// Empties the item's slot. The item keeps its fields: callers read them after.
	void RemoveFromList(InvItem item)
	{
		int slot = SlotOf(item);
		if (slot != -1)
		{
			InvItem empty = new InvItem();
			empty.slotNum = slot;
			// In place: ItemFunctions drops and destroys items while walking the list with foreach
			System.Runtime.InteropServices.CollectionsMarshal.AsSpan(InvItemList)[slot] = empty;
		}
		if (item == equippedWeapon)
		{
			item.equipped = false;
			equippedWeapon = fist;
			if (agent != null && agent.isPlayer > 0)
			{
				ChooseWeapon();
			}
		}
		if (item == equippedArmor)
		{
			UnequipArmor();
		}
		if (item == equippedArmorHead)
		{
			UnequipArmorHead();
		}
		if (item == equippedSpecialAbility)
		{
			equippedSpecialAbility = new InvItem();
		}
	}
//---

	public bool hasEmptySlot()
	{
		return FirstEmptySlot() != -1;
	}
//---

	public bool hasEmptySlotForItem(InvItem item)
	{
		if (item == null)
		{
			return false;
		}
		return FindStack(item) != null || hasEmptySlot();
	}
//---

	// Puts the item in: onto a pile of the same kind, or into the first empty slot. Returns the item as it now is in the list.
	public InvItem AddItem(InvItem item)
	{
		if (IsEmpty(item))
		{
			return null;
		}
		InvItem stack = FindStack(item);
		if (stack != null)
		{
			stack.invItemCount += item.invItemCount;
			return stack;
		}
		int slot = FirstEmptySlot();
		// A player's usable item goes on the toolbar by itself when a box there is free
		if (item.goesInToolbar && agent != null && agent.isPlayer > 0)
		{
			int toolbarSlot = InvItemList.FindIndex(playerInvSlots, IsEmpty);
			if (toolbarSlot != -1)
			{
				slot = toolbarSlot;
			}
		}
		if (slot == -1)
		{
			return null;
		}
		InvItemList[slot] = item;
		TakeItem(item, slot);
		item.equipped = false;
		return item;
	}
//---

	public InvItem AddItem(string itemName, int itemCount)
	{
		return AddItem(MakeItem(itemName, itemCount, false));
	}
//---

	// Puts an item (back) in: with putBack into the box it came from when that is still free, else as AddItem does.
	public bool AddItemAtEmptySlot(InvItem item, bool playSound, bool putBack)
	{
		if (IsEmpty(item) || !hasEmptySlotForItem(item))
		{
			return false;
		}
		int slot = item.slotNum;
		if (putBack && FindStack(item) == null && slot >= 0 && slot < InvItemList.Count && IsEmpty(InvItemList[slot]))
		{
			InvItemList[slot] = item;
			TakeItem(item, slot);
		}
		else
		{
			AddItem(item);
		}
		if (playSound && agent != null)
		{
			gc.audioHandler.Play(agent, "SelectItem");
		}
		return true;
	}
//---

	public void AddItemOrDrop(InvItem item)
	{
		if (hasEmptySlotForItem(item))
		{
			AddItem(item);
		}
		else
		{
			DropNewItem(item);
		}
	}
//---

	public void AddItemOrDrop(string itemName, int itemCount)
	{
		AddItemOrDrop(MakeItem(itemName, itemCount, false));
	}
//---

	// Puts the item in the given slot, in place of what was there.
	public void ReplaceItem(InvItem item, int slotNum)
	{
		int oldSlot = SlotOf(item);
		if (oldSlot != -1 && oldSlot != slotNum)
		{
			InvItem empty = new InvItem();
			empty.slotNum = oldSlot;
			InvItemList[oldSlot] = empty;
		}
		InvItem oldItem = InvItemList[slotNum];
		if (oldItem != item && !IsEmpty(oldItem))
		{
			RemoveFromList(oldItem);
		}
		InvItemList[slotNum] = item;
		TakeItem(item, slotNum);
	}
//---

	public InvItem FindItem(string itemName)
	{
		foreach (InvItem item in InvItemList)
		{
			if (item.invItemName == itemName && itemName != null)
			{
				return item;
			}
		}
		return null;
	}
//---

	public bool HasItem(string itemName)
	{
		return FindItem(itemName) != null;
	}
//---

	// Takes some of an item away. Used-up things leave the inventory; weapons and armour stay, empty, to be refilled or repaired.
	public void SubtractFromItemCount(InvItem item, int amount)
	{
		if (item == null)
		{
			return;
		}
		item.invItemCount -= amount;
		if (item.invItemCount <= 0)
		{
			item.invItemCount = 0;
			if (!(item.itemType == "WeaponProjectile" || item.itemType == "WeaponMelee" || item.isArmor || item.isArmorHead))
			{
				RemoveFromList(item);
			}
		}
	}
//---

	// Removes the item without dropping it.
	public void DestroyItem(InvItem item)
	{
		if (item == null)
		{
			return;
		}
		RemoveFromList(item);
	}
//---

	// The item falls to the ground in front of its holder.
	public void DropItem(InvItem item)
	{
		if (IsEmpty(item) || item.cantDrop)
		{
			return;
		}
		RemoveFromList(item);
		gc.spawnerMain.SpillItem(transform.position, item);
		if (agent != null)
		{
			gc.audioHandler.Play(agent, "DropItem");
		}
	}
//---

	public void DropItem(int slotNum)
	{
		DropItem(InvItemList[slotNum]);
	}
//---

	// Drops part of a pile as a new item on the ground and gives it back.
	public Item DropItemAmount(InvItem item, int amount)
	{
		InvItem dropped = new InvItem();
		dropped.invItemName = item.invItemName;
		dropped.contents = new List<string>(item.contents);
		dropped.ItemSetup(true);
		dropped.invItemCount = amount;
		SubtractFromItemCount(item, amount);
		// What an agent sets down (a time bomb, a boombox) is its doing
		Item spilled = gc.spawnerMain.SpillItem(transform.position, dropped);
		spilled.thrower = agent;
		return spilled;
	}
//---

	// Drops an item that never was in the inventory.
	public void DropNewItem(InvItem item)
	{
		gc.spawnerMain.SpillItem(transform.position, item);
	}
//---

	public void PlayerFullResponse(Agent myAgent)
	{
		gc.audioHandler.Play(myAgent, "CantDo");
		myAgent.SayDialogue("InventoryFull");
	}
//---

	// The agent takes the item out of a chest; what is someone's is stolen.
	public void TakeFromChest(InvItem item, InvDatabase chest)
	{
		chest.DestroyItem(item);
		AddItem(item);
		item.ShowPickingUpText(agent);
		if (item.ownerID != 0)
		{
			CountTheft(item, "StealPoints");
		}
	}
//---

	// The agent took the item from someone: a theft unless it is the agent's friends' own, which earns the points
	// of the kind of theft; the Law is punished for stealing from the innocent. A stacked item keeps its old holder.
	public void CountTheft(InvItem item, string pointsType)
	{
		if (item.ownerID != 0 && !item.CanSteal(agent))
		{
			return;
		}
		item.agent = agent;
		gc.stats.stoleItems[agent.isPlayer]++;
		agent.skillPoints.AddPoints(item.StealFromInnocent(agent) ? "StealPointsNegative" : pointsType);
	}
//---

	// Thieves take something that can be taken: not worn, not the fist, not a quest item.
	public InvItem StealItem()
	{
		List<InvItem> stealable = new List<InvItem>();
		foreach (InvItem item in InvItemList)
		{
			if (!IsEmpty(item) && !item.equipped && !item.questItem && !item.cantDrop && item.invItemName != "Fist")
			{
				stealable.Add(item);
			}
		}
		if (stealable.Count == 0)
		{
			return null;
		}
		return stealable[Random.Range(0, stealable.Count)];
	}
//---

	public void EquipWeapon(InvItem item)
	{
		if (item == null)
		{
			return;
		}
		if (equippedWeapon != null && equippedWeapon != item)
		{
			equippedWeapon.equipped = false;
		}
		equippedWeapon = item;
		item.equipped = true;
		if (agent != null && item != fist)
		{
			gc.audioHandler.Play(agent, "EquipWeapon");
		}
	}
//---

	public void UnequipWeapon()
	{
		if (equippedWeapon != null)
		{
			equippedWeapon.equipped = false;
		}
		equippedWeapon = fist;
		if (fist != null)
		{
			fist.equipped = true;
		}
	}
//---

	public void EquipArmor(InvItem item)
	{
		if (item == null)
		{
			return;
		}
		if (equippedArmor != item)
		{
			UnequipArmor();
		}
		equippedArmor = item;
		item.equipped = true;
		gc.audioHandler.Play(agent, "EquipArmor");
		item.itemFunctions.EquipArmor(item, agent);
	}
//---

	public void UnequipArmor()
	{
		if (IsEmpty(equippedArmor))
		{
			return;
		}
		InvItem item = equippedArmor;
		item.equipped = false;
		equippedArmor = new InvItem();
		item.itemFunctions.UnequipArmor(item, agent);
	}
//---

	public void EquipArmorHead(InvItem item)
	{
		if (item == null)
		{
			return;
		}
		if (equippedArmorHead != item)
		{
			UnequipArmorHead();
		}
		equippedArmorHead = item;
		item.equipped = true;
		gc.audioHandler.Play(agent, "EquipArmor");
		item.itemFunctions.EquipArmor(item, agent);
	}
//---

	public void UnequipArmorHead()
	{
		if (IsEmpty(equippedArmorHead))
		{
			return;
		}
		InvItem item = equippedArmorHead;
		item.equipped = false;
		equippedArmorHead = new InvItem();
		item.itemFunctions.UnequipArmor(item, agent);
	}
//---

	public IEnumerator EquipItemAnim(InvItem item)
	{
		yield return null;
		if (item == equippedWeapon && agent != null)
		{
			gc.audioHandler.Play(agent, "EquipWeapon");
		}
	}
//---

	// The weapons that can be held, in slot order, the fist first.
	List<InvItem> UsableWeapons()
	{
		List<InvItem> weapons = new List<InvItem>();
		if (fist != null)
		{
			weapons.Add(fist);
		}
		foreach (InvItem item in InvItemList)
		{
			if (!IsEmpty(item) && item.isWeapon && item.invItemCount > 0)
			{
				weapons.Add(item);
			}
		}
		return weapons;
	}
//---

	// Picks another weapon when the held one is used up: the best one left, else the fist.
	public void ChooseWeapon()
	{
		InvItem best = null;
		foreach (InvItem item in UsableWeapons())
		{
			if (item != fist && !item.dontAutomaticallySelect && (best == null || item.hierarchy > best.hierarchy))
			{
				best = item;
			}
		}
		if (best != null)
		{
			EquipWeapon(best);
		}
		else
		{
			UnequipWeapon();
		}
	}
//---

	// The previous ("Up") or next ("Down") weapon, and the weapon popup showing it.
	public void cycleWeapon(string direction)
	{
		List<InvItem> weapons = UsableWeapons();
		if (weapons.Count == 0)
		{
			return;
		}
		int cur = weapons.IndexOf(equippedWeapon);
		if (cur == -1)
		{
			cur = 0;
		}
		int next = cur + (direction == "Up" ? -1 : 1);
		next = (next + weapons.Count) % weapons.Count;
		EquipWeapon(weapons[next]);

		for (int i = 0; i < weaponSelectImageList.Count; i++)
		{
			InvItem shown = weapons[(next + i - 1 + weapons.Count * 2) % weapons.Count];
			weaponSelectImageList[i].ShowWeapon(shown);
		}
	}
//---

	// Wears down the held melee weapon; a broken one is put away for the next weapon.
	public void DepleteMelee(int amount)
	{
		InvItem item = equippedWeapon;
		if (item == null || item == fist || item.itemType != "WeaponMelee")
		{
			return;
		}
		SubtractFromItemCount(item, amount);
		if (item.invItemCount == 0)
		{
			ChooseWeapon();
		}
	}
//---

	// Quick heal: uses the healing item that best fills the missing health (the smallest one that fills it, else the
	// biggest), when health is missing.
	public void ChooseHealthItem()
	{
		if (agent == null || agent.health >= agent.healthMax)
		{
			return;
		}
		float missing = agent.healthMax - agent.health;
		InvItem best = null;
		int bestChange = 0;
		foreach (InvItem item in InvItemList)
		{
			if (IsEmpty(item) || !(item.itemType == "Food" || item.itemType == "Consumable") || item.healthChange <= 0)
			{
				continue;
			}
			int change = item.itemFunctions.DetermineHealthChange(item, agent);
			bool better;
			if (best == null)
			{
				better = true;
			}
			else if (bestChange >= missing)
			{
				better = change >= missing && change < bestChange;
			}
			else
			{
				better = change > bestChange;
			}
			if (better)
			{
				best = item;
				bestChange = change;
			}
		}
		if (best != null)
		{
			best.UseItem();
		}
	}
//---

	// Swaps an item found in a reward for the holder's own kind when a trait asks for it; no trait here changes it.
	public string SwapWeaponTypes(string itemName)
	{
		return itemName;
	}
//---

	public void MoveItemToToolbarSlot(int fromSlot, int toSlot)
	{
		if (fromSlot == toSlot || fromSlot < 0 || toSlot < 0 || fromSlot >= InvItemList.Count || toSlot >= InvItemList.Count)
		{
			return;
		}
		InvItem moving = InvItemList[fromSlot];
		InvItem other = InvItemList[toSlot];
		InvItemList[toSlot] = moving;
		InvItemList[fromSlot] = other;
		moving.slotNum = toSlot;
		other.slotNum = fromSlot;
	}
//---

	// Moves a toolbar item back to the inventory proper; false when that is full.
	public bool MoveItemFromToolbar(int slotNum)
	{
		for (int i = 0; i < playerInvSlots; i++)
		{
			if (IsEmpty(InvItemList[i]))
			{
				MoveItemToToolbarSlot(slotNum, i);
				return true;
			}
		}
		return false;
	}
}
