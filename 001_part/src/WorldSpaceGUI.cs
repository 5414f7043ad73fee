using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A player's menus that open by the thing the player uses: the object button menu, the "use item on" grid, the chest
// and the shop (their slots are built by the player's InvInterface), the world-space tooltip and the object name.
// One per player; its agent is set at the level start.
public class WorldSpaceGUI : MonoBehaviour
{
	private GameController gc;

	public Agent agent;

	public GameObject objectButtons;
	public GameObject npcChest;
	public GameObject chest;
	public GameObject useOn;
	public GameObject takeAllButton;
	public GameObject objectNameDisplay;
	public Text objectNameDisplayText;

	// The object the open menu belongs to
	public GameObject intObject;
	public PlayfieldObject intPlayfieldObject;
	public List<string> buttonTexts = new List<string>();
	public List<int> buttonPrices = new List<int>();
	public List<ButtonHelper> objectButtonList = new List<ButtonHelper>();

	public bool openedObjectButtons;
	public bool openedUseOn;
	public bool openedChest;
	public bool openedNPCChest;
	public bool overInterface;
	public bool takeAllClose;
	public bool preventClicks;

	void Awake()
	{
		gc = GameController.gameController;

		GameObject scaler = MainGUI.NewPart("Scaler", transform);
		MainGUI.NewPart("SelectionBox", scaler.transform).AddComponent<Image>();
		scaler.transform.FindChild("SelectionBox").gameObject.SetActive(false);
		BuildTooltip(scaler.transform);

		objectButtons = MainGUI.NewPart("ObjectButtons", transform);
		objectButtons.SetActive(false);

		// The shop, the chest and the use-on grid open beside the inventory
		npcChest = MainGUI.NewPart("NPCChest", transform);
		npcChest.transform.localPosition = new Vector3(600f, 0f, 0f);
		MainGUI.NewPart("NPCChestSlots", npcChest.transform);
		npcChest.SetActive(false);

		chest = MainGUI.NewPart("Chest", transform);
		chest.transform.localPosition = new Vector3(600f, 0f, 0f);
		MainGUI.NewPart("ChestSlots", chest.transform);
		takeAllButton = MainGUI.NewPart("TakeAllButton", chest.transform);
		takeAllButton.transform.localPosition = new Vector3(0f, -80f, 0f);
		takeAllButton.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 40f);
		takeAllButton.AddComponent<Image>();
		Button takeAll = takeAllButton.AddComponent<Button>();
		takeAll.onClick.AddListener(PressedTakeAll);
		MainGUI.NewPart("TakeAllText", takeAllButton.transform).AddComponent<Text>();
		chest.SetActive(false);

		useOn = MainGUI.NewPart("UseOn", transform);
		useOn.transform.localPosition = new Vector3(600f, 0f, 0f);
		useOn.SetActive(false);

		objectNameDisplay = MainGUI.NewPart("ObjectNameDisplay", transform);
		objectNameDisplayText = objectNameDisplay.AddComponent<Text>();
		objectNameDisplay.SetActive(false);

		// The prompt over the agent or object the player's special ability would act on
		GameObject indicator = MainGUI.NewPart("SpecialAbilityIndicator", transform);
		indicator.AddComponent<Animator>();
		MainGUI.NewPart("SpecialAbilityImage", indicator.transform).AddComponent<Image>();
		indicator.AddComponent<SpecialAbilityIndicator>();
	}
//---

	// The world-space tooltip: children 0-5 are its lines (InvInterface writes 1-5), then the three button icons.
	void BuildTooltip(Transform parent)
	{
		GameObject tooltip = MainGUI.NewPart("Tooltip", parent);
		tooltip.AddComponent<Image>();
		for (int i = 0; i < 6; i++)
		{
			MainGUI.NewPart("TooltipText" + i, tooltip.transform).AddComponent<Text>();
		}
		MainGUI.NewPart("ItemActionImage", tooltip.transform).AddComponent<Image>();
		MainGUI.NewPart("ItemActionImage2", tooltip.transform).AddComponent<Image>();
		MainGUI.NewPart("ItemActionImage3", tooltip.transform).AddComponent<Image>();
		tooltip.SetActive(false);
	}
//---

	// With a chest open, a keyboard player's interact key presses Take All, as the button's label says (not on the
	// press that opened it).
	void Update()
	{
		if (openedChest && agent.controllerType == "Keyboard" && !PlayerInvInterface().justOpenedChest && gc.playerControl.keyCheck("Interact", agent))
		{
			PressedTakeAll();
		}
	}
//---

	InvInterface PlayerInvInterface()
	{
		return agent.mainGUI.invInterface;
	}
//---

	// The menu of buttons for the object being used; a click calls its PressedButton(text, price).
	public void ShowObjectButtons(PlayfieldObject myObject, List<string> myButtons, List<int> myButtonPrices)
	{
		HideEverything();
		intPlayfieldObject = myObject;
		intObject = myObject.gameObject;
		buttonTexts = new List<string>(myButtons);
		buttonPrices = new List<int>(myButtonPrices);
		objectButtons.SetActive(true);

		while (objectButtonList.Count < buttonTexts.Count)
		{
			GameObject buttonObject = MainGUI.NewPart("ObjectButton" + (objectButtonList.Count + 1), objectButtons.transform);
			buttonObject.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 40f);
			buttonObject.AddComponent<Image>();
			buttonObject.AddComponent<Button>();
			MainGUI.NewPart("ObjectButtonText", buttonObject.transform).AddComponent<Text>();
			objectButtonList.Add(buttonObject.AddComponent<ButtonHelper>());
		}
		for (int i = 0; i < objectButtonList.Count; i++)
		{
			ButtonHelper helper = objectButtonList[i];
			if (i < buttonTexts.Count)
			{
				helper.gameObject.SetActive(true);
				helper.objectButtonNum = i + 1;
				helper.worldSpaceGUI = this;
				helper.mainGUI = agent.mainGUI;
				helper.agent = agent;
				helper.myText.text = gc.nameDB.GetName(buttonTexts[i], "Interface");
				if (i < buttonPrices.Count && buttonPrices[i] > 0)
				{
					helper.myText.text += " - $" + buttonPrices[i];
				}
				helper.transform.localPosition = new Vector3(0, -46 * i, 0);
			}
			else
			{
				helper.gameObject.SetActive(false);
			}
		}
		openedObjectButtons = true;
		if (agent.controllerType != "Keyboard" && objectButtonList.Count > 0)
		{
			agent.mainGUI.curSelected = objectButtonList[0].button;
		}
	}
//---

	public void HideObjectButtons()
	{
		objectButtons.SetActive(false);
		openedObjectButtons = false;
	}
//---

	// Button n (from 1) of the open object menu was pressed.
	public void PressedButton(int buttonNum)
	{
		if (!openedObjectButtons || buttonNum < 1 || buttonNum > buttonTexts.Count)
		{
			return;
		}
		string buttonText = buttonTexts[buttonNum - 1];
		int buttonPrice = 0;
		if (buttonNum - 1 < buttonPrices.Count)
		{
			buttonPrice = buttonPrices[buttonNum - 1];
		}
		ObjectReal myObject = intPlayfieldObject as ObjectReal;
		if (myObject != null)
		{
			myObject.PressedButton(buttonText, buttonPrice);
		}
		else if (intPlayfieldObject is Agent)
		{
			((Agent)intPlayfieldObject).PressedButton(buttonText);
		}
	}
//---

	// The pointer (or the pad's focus) is on button n of the open object menu.
	public void EnteredButton(int buttonNum)
	{
		if (!openedObjectButtons || buttonNum < 1 || buttonNum > buttonTexts.Count)
		{
			return;
		}
		ObjectReal myObject = intPlayfieldObject as ObjectReal;
		if (myObject != null)
		{
			myObject.EnteredButton(buttonTexts[buttonNum - 1]);
		}
	}
//---

	// The player's items in the use-on grid; the ones the object takes are marked, and a click uses one on it.
	public void ShowUseOn(PlayfieldObject myObject, string useOnType)
	{
		HideEverything();
		intPlayfieldObject = myObject;
		intObject = myObject.gameObject;
		PlayerInvInterface().useOnType = useOnType;
		useOn.SetActive(true);
		openedUseOn = true;
		PlayerInvInterface().Slots[0].ResetSortedItems();
	}
//---

	public void HideUseOn()
	{
		useOn.SetActive(false);
		openedUseOn = false;
	}
//---

	// A chest's items; a click takes one, the Take All button takes them all (or closes an empty chest).
	public void ShowChest(PlayfieldObject myObject, InvDatabase chestDatabase)
	{
		HideEverything();
		intPlayfieldObject = myObject;
		intObject = myObject.gameObject;
		PlayerInvInterface().chestDatabase = chestDatabase;
		PlayerInvInterface().justOpenedChest = true;
		chest.SetActive(true);
		openedChest = true;
		PlayerInvInterface().Slots[0].ResetSortedItems();
	}
//---

	public void HideChest()
	{
		chest.SetActive(false);
		openedChest = false;
		if (agent != null && agent.mainGUI != null && agent.mainGUI.invInterface != null)
		{
			agent.mainGUI.invInterface.chestDatabase = null;
		}
	}
//---

	// A shopkeeper's stock; a click on an item buys it for its price.
	public void ShowNPCChest(PlayfieldObject myObject, InvDatabase stock)
	{
		HideEverything();
		intPlayfieldObject = myObject;
		intObject = myObject.gameObject;
		PlayerInvInterface().npcChestDatabase = stock;
		npcChest.SetActive(true);
		openedNPCChest = true;
		PlayerInvInterface().Slots[0].ResetSortedItems();
	}
//---

	public void PressedTakeAll()
	{
		InvDatabase chestDatabase = PlayerInvInterface().chestDatabase;
		if (takeAllClose || chestDatabase == null)
		{
			StopObjectInteraction();
			return;
		}
		foreach (InvItem item in new List<InvItem>(chestDatabase.InvItemList))
		{
			if (item.invItemName == null)
			{
				continue;
			}
			if (!agent.inventory.hasEmptySlotForItem(item))
			{
				agent.inventory.PlayerFullResponse(agent);
				break;
			}
			agent.inventory.TakeFromChest(item, chestDatabase);
		}
		gc.audioHandler.Play(agent, "PickUp");
	}
//---

	public void ShowObjectNameDisplay()
	{
		objectNameDisplay.SetActive(true);
	}
//---

	void StopObjectInteraction()
	{
		if (intObject != null)
		{
			intObject.GetComponent<PlayfieldObject>().StopInteraction();
		}
		HideEverything();
	}
//---

	// Closes every menu here. The object stays known (intObject), so that whoever closed them can end its use.
	public void HideEverything()
	{
		HideObjectButtons();
		HideUseOn();
		HideChest();
		npcChest.SetActive(false);
		openedNPCChest = false;
		objectNameDisplay.SetActive(false);
		overInterface = false;
	}
//---

	// A keyboard right click closes the open menu (and ends the interaction). True when the click was taken.
	public bool RightClickWorldSpaceGUI()
	{
		if (agent == null || agent.controllerType != "Keyboard" || !gc.playerControl.mouseButtonDown(1))
		{
			return false;
		}
		if (openedObjectButtons || openedUseOn || openedChest || openedNPCChest)
		{
			StopObjectInteraction();
			return true;
		}
		return false;
	}
}
