/*
 * Builds a player's whole screen GUI in code at Awake and then opens and closes its parts. The
 * first MainGUI, the one for which gc.mainGUI is unset or already this, builds the shared parts. A
 * later one copies the first one's references, so both GUIs' fields point at the same character
 * select, quest sheet, quest notification, fader and menu. Parts that need the agent are built
 * inactive and are woken once by SetUpForAgent, either from Awake or from the Start coroutine that
 * polls each frame. Each Show method sets its opened flag, activates its part and calls SlowTime.
 * Each Hide method clears the flag and calls RestoreTime, which restores speed only when
 * CanSpeedUp finds nothing else open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// A player's screen GUI: the inventory (InvInterface) and its toolbar, the HUD (equipped items, status effects), the quest
// sheet, character sheet, big image, scrolling menu, stats screen and weapon popup; player 1's also holds the parts the
// players share (the main menu, character select, quest notification, fader, selection boxes). Awake builds the tree;
// the parts that belong to the player wake once the level start has set agent (and agent.worldSpaceGUI).
public class MainGUI : MonoBehaviour
{
	private GameController gc;

	public Agent agent;
	public ProTip proTip;

	public InvInterface invInterface;
	public List<InvSlot> AllSlots = new List<InvSlot>();
	public GameObject invContent;
	public GameObject toolbar;
	public GameObject characterSelect;
	public CharacterSelect characterSelectScript;
	public GameObject questSheet;
	public QuestSheet questSheetScript;
	public QuestNotification questNotification;
	public GameObject statsScreen;
	public StatsScreen statsScreenScript;
	public ScrollingMenu scrollingMenuScript;
	public MenuGUI menuGUI;
	public GameObject fader;
	public GameObject characterSheet;
	public GameObject bigImage;
	public Text bigImageText;
	public GameObject extraInfo;
	public GameObject weaponSelect;
	public NonClickableGUI nonClickableGUI;

	public InvItem targetItem;
	public PlayfieldObject targetObject;
	/// <summary>
	/// The selectable a pad player's cursor is on. The Show methods seed it, and UpdatePadSelection
	/// moves it along the Selectable navigation each frame.
	/// </summary>
	public Selectable curSelected;
	public int curSelectedChild;
	public Selectable lastSelectedSlot;
	/// <summary>
	/// Raised by ShowInterfaceAnim and HideInterfaceAnim for the one frame each waits, then lowered
	/// again.
	/// </summary>
	public int interfaceAnimsPlaying;

	/// <summary>
	/// Recomputed by RefreshShowingInterface in Update, LateUpdate and every Show or Hide, so a
	/// value assigned to it directly is overwritten within the frame.
	/// </summary>
	public bool showingInterface;
	public bool showingTarget;
	public bool openedInventory;
	public bool openedItemButtons;
	public bool openedQuestSheet;
	public bool openedCharacterSheet;
	public bool openedCharacterSelect;
	public bool openedBigImage;
	public bool openedScrollingMenu;
	public bool openedExtraInfo;
	public bool justClosedItemButtons;
	/// <summary>
	/// Set by HideQuestSheet and cleared in LateUpdate. Code running later in the same frame sees
	/// it true.
	/// </summary>
	public bool justClosedQuestSheet;
	public bool overInterface;
	public bool preventClicks;
	public bool noInterfaceControl;
	public bool noGameplayControl;

	/// <summary>
	/// Makes SetUpForAgent run only once. ShowInventory and HideInventory do nothing until it is
	/// set, because the InvInterface has not woken before then.
	/// </summary>
	private bool setUpForAgent;
	/// <summary>
	/// The selectable that Select was last called on. It is cleared whenever pad selection is
	/// inactive, so the first frame after reopening selects curSelected again.
	/// </summary>
	private Selectable selectedBefore;

	void Awake()
	{
		gc = GameController.gameController;
		// True when no GUI has been stored in gc.mainGUI yet, or this GUI is the one stored.
		bool firstGUI = (gc.mainGUI == null || gc.mainGUI == this);

		GameObject proTipObject = new GameObject("ProTip");
		proTipObject.transform.SetParent(transform);
		proTip = proTipObject.AddComponent<ProTip>();

		// The inventory object is left inactive inside BuildInvInterface, so InvInterface's Awake
		// waits until SetUpForAgent even though the component is added now.
		BuildInvInterface();
		BuildToolbar();

		if (firstGUI)
		{
			NewPart("SelectionBox", transform).AddComponent<Image>();
			GameObject selectionBox2 = NewPart("SelectionBox2", transform);
			selectionBox2.AddComponent<Image>();
			selectionBox2.AddComponent<Canvas>();
			NewPart("SelectionBoxCharSelect", transform).AddComponent<Image>();
			NewPart("InterfaceTarget", transform).AddComponent<InterfaceTarget>();

			characterSelect = NewPart("CharacterSelectMenu", transform);
			NewPart("CharacterBoxes", characterSelect.transform);
			characterSelectScript = characterSelect.AddComponent<CharacterSelect>();
			characterSelect.SetActive(false);

			questSheet = NewPart("QuestSheet", transform);
			questSheetScript = questSheet.AddComponent<QuestSheet>();
			questSheet.SetActive(false);

			GameObject questNotificationObject = NewPart("QuestNotification", transform);
			questNotificationObject.AddComponent<CanvasGroup>();
			questNotification = questNotificationObject.AddComponent<QuestNotification>();

			fader = NewPart("Fader", transform);
			fader.AddComponent<Image>();
			fader.AddComponent<Animator>().runtimeAnimatorController = FaderAnimations();
			fader.AddComponent<Fader>();

			BuildMenuGUI();
		}
		else
		{
			// Copying references here means that a call from either GUI acts on the same objects.
			// For example, both players' ShowQuestSheet activate the one shared quest sheet.
			MainGUI firstMainGUI = gc.mainGUI;
			characterSelect = firstMainGUI.characterSelect;
			characterSelectScript = firstMainGUI.characterSelectScript;
			questSheet = firstMainGUI.questSheet;
			questSheetScript = firstMainGUI.questSheetScript;
			questNotification = firstMainGUI.questNotification;
			fader = firstMainGUI.fader;
			menuGUI = firstMainGUI.menuGUI;
		}

		// These parts are built for every GUI, including the second one.
		characterSheet = NewPart("CharacterSheet", transform);
		characterSheet.SetActive(false);
		bigImage = NewPart("BigImage", transform);
		bigImage.AddComponent<Image>();
		bigImageText = NewPart("BigImageText", bigImage.transform).AddComponent<Text>();
		bigImage.SetActive(false);
		extraInfo = NewPart("ExtraInfo", transform);
		extraInfo.SetActive(false);

		BuildWeaponSelect();
		BuildScrollingMenu();
		BuildStatsScreen();
		BuildNonClickableGUI();

		// Player 1's inventory in co-op also fills player 2's lists, so it waits for player 2 (Start)
		if (AgentReady() && !(gc.coopMode && agent.isPlayer == 1))
		{
			// Start still runs after this; its call to SetUpForAgent then returns at once on the
			// setUpForAgent flag.
			SetUpForAgent();
		}
	}
//---

	// The fader's fade out, at the level's end: as it ends, it calls the fader's FadedOut.
	static RuntimeAnimatorController FaderAnimations()
	{
		// The event's time of 1 equals the clip's length of 1, so FadedOut is sent at the very end
		// of the clip. The Animator sends it to scripts on the fader object, which is where the
		// Fader component lives.
		AnimationClip fadeOut = new AnimationClip();
		fadeOut.name = "FadeOut";
		fadeOut.length = 1f;
		AnimationEvent fadedOut = new AnimationEvent();
		fadedOut.functionName = "FadedOut";
		fadedOut.time = 1f;
		fadeOut.AddEvent(fadedOut);
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.animationClips = new AnimationClip[] { fadeOut };
		return controller;
	}
//---

	public static GameObject NewPart(string partName, Transform parent)
	{
		// The RectTransform is added before parenting. SetParent with worldPositionStays false
		// then keeps the new part at the parent's origin, with unit scale, rather than its world
		// placement.
		GameObject part = new GameObject(partName);
		part.AddComponent<RectTransform>();
		part.transform.SetParent(parent, false);
		return part;
	}
//---

	// What the scene's prefabs give a UI part: a handler for one of the event system's events.
	public static void AddEvent(GameObject part, EventTriggerType eventType, UnityAction handler)
	{
		// An existing EventTrigger is reused, so several handlers can share one part. Each call
		// appends a new entry, so registering the same handler twice runs it twice.
		EventTrigger trigger = part.GetComponent<EventTrigger>();
		if (trigger == null)
		{
			trigger = part.AddComponent<EventTrigger>();
		}
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = eventType;
		// The event data is discarded; the handler takes no arguments.
		entry.callback.AddListener(data => handler());
		trigger.triggers.Add(entry);
	}
//---

	Text NewText(string partName, Transform parent)
	{
		return NewPart(partName, parent).AddComponent<Text>();
	}
//---

	Image NewImage(string partName, Transform parent)
	{
		return NewPart(partName, parent).AddComponent<Image>();
	}
//---

	// The inventory. It wakes when the agent is known; what its Awake looks up is built here.
	void BuildInvInterface()
	{
		// Because invObject is inactive from here on, the AddComponent<InvInterface> below does
		// not run Awake. Every field assigned after it is therefore in place when SetUpForAgent
		// first activates the object.
		GameObject invObject = NewPart("InvInterface", transform);
		invObject.SetActive(false);
		invObject.AddComponent<CanvasGroup>();

		invContent = NewPart("InvContent", invObject.transform);
		NewPart("InvSlots", invContent.transform);
		Transform instructions = NewPart("InstructionText", invContent.transform).transform;
		for (int i = 1; i <= 4; i++)
		{
			NewText("InstructionText" + i, instructions);
		}
		for (int i = 1; i <= 4; i++)
		{
			NewImage("InstructionTextImage" + i, instructions);
		}
		invContent.SetActive(false);

		GameObject tooltip = NewPart("Tooltip", invObject.transform);
		tooltip.AddComponent<Image>();
		// Six tooltip lines are made, named TooltipText0 through TooltipText5.
		for (int i = 0; i < 6; i++)
		{
			NewText("TooltipText" + i, tooltip.transform);
		}
		NewImage("ItemActionImage", tooltip.transform);
		NewImage("ItemActionImage2", tooltip.transform);
		NewImage("ItemActionImage3", tooltip.transform);
		tooltip.SetActive(false);

		GameObject cursorTextHolder = NewPart("CursorTextHolder", invObject.transform);
		cursorTextHolder.AddComponent<Canvas>();
		GameObject cursorTextBackground = NewPart("CursorTextBackground", cursorTextHolder.transform);
		cursorTextBackground.AddComponent<Image>();
		cursorTextBackground.SetActive(false);
		GameObject cursorTextBackground2 = NewPart("CursorTextBackground2", cursorTextHolder.transform);
		cursorTextBackground2.AddComponent<Image>();
		cursorTextBackground2.SetActive(false);
		GameObject[] cursorTexts = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Names run from 1 to 4 while the array index runs from 0 to 3. cursorTexts[0] is
			// CursorText1 and becomes cursorText, and cursorTexts[3] becomes cursorText4.
			cursorTexts[i] = NewText("CursorText" + (i + 1), cursorTextHolder.transform).gameObject;
			cursorTexts[i].SetActive(false);
		}

		// Behind the boxes, the whole screen, while an item is dragged: a click there drops the item
		GameObject invBackground = NewImage("InvBackground", invObject.transform).gameObject;
		// The size is taken from the screen once, at build time.
		invBackground.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		// With an overriding sort order of -1, the background draws under parts at the default
		// order 0. It therefore only receives pointer-downs that miss the inventory's boxes and
		// buttons.
		Canvas behind = invBackground.AddComponent<Canvas>();
		behind.overrideSorting = true;
		behind.sortingOrder = -1;
		// The lambda reads the invInterface field when the click happens, so it is fine that the
		// field is only assigned further down.
		AddEvent(invBackground, EventTriggerType.PointerDown, () => invInterface.ThrowDraggedItem());
		invBackground.SetActive(false);

		GameObject itemButtons = NewPart("ItemButtons", invObject.transform);
		NewImage("ItemButtonsBackground", itemButtons.transform);
		for (int i = 1; i <= 4; i++)
		{
			GameObject itemButton = NewPart("ItemButton" + i, itemButtons.transform);
			// Buttons stack downward 46 units apart: button 1 at y 0, button 2 at -46, down to
			// button 4 at -138. Each is 40 high, leaving a 6-unit gap.
			itemButton.transform.localPosition = new Vector3(0f, -46f * (i - 1), 0f);
			itemButton.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 40f);
			itemButton.AddComponent<Image>();
			Button button = itemButton.AddComponent<Button>();
			// A per-iteration copy is needed here. All the lambdas would share the loop variable
			// i, which ends at 5, so every button would press number 5.
			int buttonNum = i;
			button.onClick.AddListener(() => invInterface.PressedItemButton(buttonNum));
			NewText("ItemButtonText", itemButton.transform);
			itemButton.AddComponent<SelectableHelper>();
			itemButton.SetActive(false);
		}
		itemButtons.SetActive(false);

		GameObject draggedItem = NewPart("DraggedItem", invObject.transform);
		Image draggedItemImage = draggedItem.AddComponent<Image>();
		Text draggedItemText = NewText("DraggedItemText", draggedItem.transform);
		draggedItem.SetActive(false);

		Transform tooltipParentOver = NewPart("TooltipParentOver", invObject.transform).transform;
		Transform tooltipParentUnder = NewPart("TooltipParentUnder", invObject.transform).transform;
		Transform tooltipParentUnderMask = NewPart("TooltipParentUnderMask", invObject.transform).transform;
		Transform tooltipParentChest = NewPart("TooltipParentChest", invObject.transform).transform;
		Transform tooltipParentNPCChest = NewPart("TooltipParentNPCChest", invObject.transform).transform;

		invInterface = invObject.AddComponent<InvInterface>();
		invInterface.slots = SlotPrefab();
		// slotAgent is only loaded here, not built.
		invInterface.slotAgent = Resources.Load<GameObject>("CharacterSelectSlotAgent");
		invInterface.tooltip = tooltip;
		invInterface.cursorTextHolder = cursorTextHolder.transform;
		invInterface.cursorText = cursorTexts[0];
		invInterface.cursorText2 = cursorTexts[1];
		invInterface.cursorText3 = cursorTexts[2];
		invInterface.cursorText4 = cursorTexts[3];
		invInterface.cursorTextBackground = cursorTextBackground;
		invInterface.cursorTextBackground2 = cursorTextBackground2;
		invInterface.invBackground = invBackground;
		invInterface.itemButtons = itemButtons;
		invInterface.draggedItem = draggedItem;
		invInterface.draggedItemImage = draggedItemImage;
		invInterface.draggedItemText = draggedItemText;
		invInterface.tooltipParentOver = tooltipParentOver;
		invInterface.tooltipParentUnder = tooltipParentUnder;
		invInterface.tooltipParentUnderMask = tooltipParentUnderMask;
		invInterface.tooltipParentChest = tooltipParentChest;
		invInterface.tooltipParentNPCChest = tooltipParentNPCChest;
	}
//---

	// The slot prefab InvInterface copies: the box (an Image and a Button) with its icon, count, number and arrow.
	GameObject SlotPrefab()
	{
		// The parts are added to the object Resources.Load returns, and the InvItemIcon child
		// marks it as built. A later call, such as from the second player's GUI, finds the child
		// and returns the prefab unchanged.
		GameObject prefab = Resources.Load<GameObject>("InvSlot");
		if (prefab.transform.FindChild("InvItemIcon") == null)
		{
			prefab.AddComponent<Image>();
			prefab.GetComponent<RectTransform>().sizeDelta = new Vector2(72f, 72f);
			prefab.AddComponent<Button>();
			NewImage("InvItemIcon", prefab.transform);
			NewText("InvItemCount", prefab.transform);
			NewText("ToolbarSlotNum", prefab.transform);
			NewImage("ToolbarArrowImage", prefab.transform).gameObject.SetActive(false);
		}
		return prefab;
	}
//---

	// The toolbar and the buttons beside it (the slots are InvInterface's).
	void BuildToolbar()
	{
		// At the bottom of the screen, the buttons to its right
		toolbar = NewPart("Toolbar", transform);
		// The toolbar's y of -470 sits below the GUI's centre; the three buttons below share the
		// same height.
		toolbar.transform.localPosition = new Vector3(0f, -470f, 0f);
		toolbar.AddComponent<Image>();
		NewImage("ToolbarBackground", toolbar.transform);

		string[] buttonNames = { "InvButton", "QuestButton", "CharacterButton" };
		foreach (string buttonName in buttonNames)
		{
			GameObject buttonObject = NewPart(buttonName, transform);
			// Each button is 80 units right of the one before: InvButton at x 300, QuestButton at
			// 380, CharacterButton at 460. Each is 72 wide, leaving an 8-unit gap. IndexOf finds
			// the right slot because the three names are distinct.
			buttonObject.transform.localPosition = new Vector3(300f + 80f * System.Array.IndexOf(buttonNames, buttonName), -470f, 0f);
			buttonObject.GetComponent<RectTransform>().sizeDelta = new Vector2(72f, 72f);
			buttonObject.AddComponent<Image>();
			Button button = buttonObject.AddComponent<Button>();
			// The buttons start not interactable, so their toggle listeners fire only after
			// something sets interactable to true.
			button.interactable = false;
			if (buttonName == "InvButton")
			{
				button.onClick.AddListener(ToggleInventory);
			}
			else if (buttonName == "QuestButton")
			{
				button.onClick.AddListener(ToggleQuestSheet);
			}
			else
			{
				button.onClick.AddListener(ToggleCharacterSheet);
			}
		}
		for (int i = 1; i <= 3; i++)
		{
			NewImage("Outline" + i, transform);
		}
	}
//---

	// The main menu, with the feedback form in it.
	void BuildMenuGUI()
	{
		// Only the first GUI calls this, so the game has a single main menu, which the second GUI
		// shares by reference.
		GameObject menuObject = NewPart("MenuGUI", transform);
		menuGUI = menuObject.AddComponent<MenuGUI>();

		GameObject feedbackObject = NewPart("FeedbackForm", menuObject.transform);
		NewText("FeedbackStatus", feedbackObject.transform);
		NewPart("FeedbackName", feedbackObject.transform).AddComponent<InputField>();
		NewPart("FeedbackEmail", feedbackObject.transform).AddComponent<InputField>();
		Transform viewport = NewPart("Viewport", NewPart("Scroll View", feedbackObject.transform).transform).transform;
		NewPart("FeedbackInput", viewport).AddComponent<InputField>();
		GameObject sendButton = NewPart("FeedbackSendButton", feedbackObject.transform);
		sendButton.transform.localPosition = new Vector3(-110f, -300f, 0f);
		sendButton.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 40f);
		sendButton.AddComponent<Image>();
		GameObject closeButton = NewPart("FeedbackCloseButton", feedbackObject.transform);
		closeButton.transform.localPosition = new Vector3(110f, -300f, 0f);
		closeButton.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 40f);
		closeButton.AddComponent<Image>();
		FeedbackForm feedbackForm = feedbackObject.AddComponent<FeedbackForm>();
		feedbackForm.mainMenu = menuObject;
		sendButton.AddComponent<Button>().onClick.AddListener(feedbackForm.SubmitFeedback);
		// The close button hides the menu through this first GUI's HideMainMenu, which also
		// restores the time scale.
		closeButton.AddComponent<Button>().onClick.AddListener(HideMainMenu);

		menuObject.SetActive(false);
		// The menu is stored only when gc.menuGUI is still unset, so an earlier one is never
		// replaced.
		if (gc.menuGUI == null)
		{
			gc.menuGUI = menuGUI;
		}
	}
//---

	// The weapon-cycle popup: the previous, held and next weapon.
	void BuildWeaponSelect()
	{
		weaponSelect = NewPart("WeaponSelect", transform);
		// Alpha 0 hides the popup while it stays active. SetUpForAgent hands its three
		// WeaponSelectImage children to the agent's inventory.
		weaponSelect.AddComponent<CanvasGroup>().alpha = 0f;
		for (int i = 0; i < 3; i++)
		{
			GameObject weaponImage = NewPart("WeaponSelectImage" + (i + 1), weaponSelect.transform);
			weaponImage.AddComponent<Image>();
			weaponImage.AddComponent<WeaponSelectImage>();
		}
	}
//---

	void BuildScrollingMenu()
	{
		GameObject menuObject = NewPart("ScrollingMenu", transform);
		menuObject.SetActive(false);
		menuObject.AddComponent<CanvasGroup>();
		NewText("ScrollingMenuTitle", menuObject.transform);
		GameObject scrollView = NewPart("ScrollView", menuObject.transform);
		scrollView.AddComponent<ScrollRect>();
		NewPart("Content", scrollView.transform);
		NewPart("Scrollbar", menuObject.transform).AddComponent<Scrollbar>();
		GameObject details = NewPart("Details", menuObject.transform);
		NewText("DetailsTitle", details.transform);
		NewText("DetailsText", details.transform);
		NewImage("DetailsImage", details.transform);
		Transform instructions = NewPart("InstructionText", menuObject.transform).transform;
		NewText("InstructionTextMain", instructions);
		for (int i = 1; i <= 3; i++)
		{
			NewText("InstructionText" + i, instructions);
		}
		for (int i = 1; i <= 4; i++)
		{
			NewImage("InstructionTextImage" + i, instructions);
		}

		scrollingMenuScript = menuObject.AddComponent<ScrollingMenu>();
		scrollingMenuScript.scrollingMenuButtonGo = ScrollingMenuButtonPrefab();
		// Activating and then deactivating the menu at once runs ScrollingMenu's Awake now, after
		// scrollingMenuButtonGo is set. The menu stays hidden afterward.
		menuObject.SetActive(true);
		menuObject.SetActive(false);
	}
//---

	// A row of the scrolling menu: a Button with its label, a CanvasGroup and the ButtonHelper.
	GameObject ScrollingMenuButtonPrefab()
	{
		GameObject prefab = Resources.Load<GameObject>("ScrollingMenuButton");
		// As with the slot prefab, the ButtonHelper component marks the loaded prefab as already
		// built, so a second call returns it untouched.
		if (prefab.GetComponent<ButtonHelper>() == null)
		{
			prefab.AddComponent<Image>();
			prefab.GetComponent<RectTransform>().sizeDelta = new Vector2(400f, 40f);
			prefab.AddComponent<Button>();
			prefab.AddComponent<CanvasGroup>();
			NewText("ScrollingMenuButtonText", prefab.transform);
			prefab.AddComponent<ButtonHelper>();
			prefab.AddComponent<SelectableHelper>();
		}
		return prefab;
	}
//---

	void BuildStatsScreen()
	{
		statsScreen = NewPart("StatsScreen", transform);
		statsScreen.SetActive(false);
		// Both inactive and at alpha 0: SetUpForAgent activates the screen once its agent is set,
		// and the screen stays unseen until something raises its alpha.
		statsScreen.AddComponent<CanvasGroup>().alpha = 0f;
		string[] lines = { "StatTop", "StatKilled", "StatKnockedOut", "StatInnocentsKilled", "StatAngered", "StatDamageTaken",
			"StatTimeTaken", "StatDestruction", "StatStoleItems", "StatFloorNum", "StatTotalDeaths", "StatDeathMethod",
			"StatDeathKiller", "InstructionText" };
		foreach (string line in lines)
		{
			NewText(line, statsScreen.transform);
		}
		statsScreenScript = statsScreen.AddComponent<StatsScreen>();
	}
//---

	// The HUD parts that take no clicks: the equipped item slots and the status effect and trait lists.
	void BuildNonClickableGUI()
	{
		GameObject nonClickable = NewPart("NonClickableGUI", transform);
		// The root is made inactive before anything is added, so NonClickableGUI, EquippedItemSlot
		// and StatusEffectDisplay wait to wake until SetUpForAgent has given NonClickableGUI its
		// agent.
		nonClickable.SetActive(false);
		nonClickableGUI = nonClickable.AddComponent<NonClickableGUI>();

		GameObject equippedItems = NewPart("EquippedItems", nonClickable.transform);
		string[] slotNames = { "WeaponSlot", "ArmorSlot", "ArmorHeadSlot", "SpecialAbilitySlot" };
		foreach (string slotName in slotNames)
		{
			GameObject slot = NewPart(slotName, equippedItems.transform);
			NewImage("ItemImage", slot.transform);
			NewText("CountText", slot.transform);
			NewImage("ExtraSlotImage", slot.transform).gameObject.SetActive(false);
			slot.AddComponent<EquippedItemSlot>();
		}

		string[] displayNames = { "StatusEffectDisplay", "TraitDisplay" };
		foreach (string displayName in displayNames)
		{
			GameObject display = NewPart(displayName, nonClickable.transform);
			display.AddComponent<CanvasGroup>();
			NewText("StatusEffectText", display.transform);
			NewPart("Mask", display.transform);
			display.AddComponent<StatusEffectDisplay>();
		}
	}
//---

	// Waits for the level start to give this GUI its agent, then wakes the parts that belong to the player.
	IEnumerator Start()
	{
		// In single player only AgentReady matters. In co-op, player 1's GUI also waits until
		// player 2's agent and that agent's mainGUI exist. Player 2's GUI never waits on player 1.
		while (!AgentReady() || (gc.coopMode && agent.isPlayer == 1 && (gc.playerAgent2 == null || gc.playerAgent2.mainGUI == null)))
		{
			yield return null;
		}
		SetUpForAgent();
	}
//---

	bool AgentReady()
	{
		// Awake and Start both use this; the agent, its world-space GUI and its inventory must all
		// be set.
		return agent != null && agent.worldSpaceGUI != null && agent.inventory != null;
	}
//---

	void SetUpForAgent()
	{
		if (setUpForAgent)
		{
			return;
		}
		setUpForAgent = true;

		// Player 1's InvInterface finds the character select by name, so it is on while the inventory wakes
		bool characterSelectWasOn = characterSelect.activeSelf;
		characterSelect.SetActive(true);
		// This is the inventory's first activation, so InvInterface's Awake runs here, while the
		// character select is guaranteed to be active.
		invInterface.gameObject.SetActive(true);
		characterSelect.SetActive(characterSelectWasOn);

		foreach (WeaponSelectImage weaponSelectImage in weaponSelect.GetComponentsInChildren<WeaponSelectImage>())
		{
			// The images are appended to the inventory's list. The setUpForAgent guard keeps this
			// GUI from adding them twice.
			agent.inventory.weaponSelectImageList.Add(weaponSelectImage);
		}
		foreach (InvItem item in agent.inventory.InvItemList)
		{
			// Only items already in the inventory at setup are pointed at this GUI's interface.
			item.invInterface = invInterface;
		}

		// Each agent is assigned before its part is activated, so that part's Awake and OnEnable
		// already see it.
		nonClickableGUI.agent = agent;
		nonClickableGUI.gameObject.SetActive(true);
		statsScreenScript.agent = agent;
		statsScreen.SetActive(true);
	}
//---

	// Whether a screen interface is open (gameplay buttons then do nothing).
	void RefreshShowingInterface()
	{
		// Extra info and targeting do not count as an open interface. The world-space GUI's flags
		// are checked separately by UpdatePadSelection.
		showingInterface = openedInventory || openedCharacterSheet || openedQuestSheet || openedBigImage || openedScrollingMenu
			|| openedCharacterSelect || openedItemButtons;
	}
//---

	void Update()
	{
		RefreshShowingInterface();
		// Runs after the refresh, so it reads this frame's showingInterface.
		UpdatePadSelection();
	}
//---

	// A pad player's selection in an open interface: the direction PlayerControl gives moves it to the neighbouring
	// box or button, a new selection hears that it is selected (a box's SelectSlot, a button's EnteredButton), and
	// submit presses it.
	void UpdatePadSelection()
	{
		// Because && binds tighter than ||, the final clause is a single conjunction that is true
		// when nothing is open on either the screen GUI or the world-space GUI. Pad selection also
		// stops for keyboard players, without PlayerControl's directions, or when the selected
		// control is missing or inactive.
		WorldSpaceGUI myWorldSpaceGUI = agent != null ? agent.worldSpaceGUI : null;
		if (myWorldSpaceGUI == null || agent.controllerType == "Keyboard" || gc.playerControl == null || gc.playerControl.analogNEWSDir == null
			|| curSelected == null || !curSelected.isActiveAndEnabled || !showingInterface && !myWorldSpaceGUI.openedObjectButtons
			&& !myWorldSpaceGUI.openedChest && !myWorldSpaceGUI.openedUseOn && !myWorldSpaceGUI.openedNPCChest)
		{
			selectedBefore = null;
			return;
		}
		// Directions are indexed by player, so player 1 reads index 0. Any value other than N, S,
		// W or E leaves next null.
		string dir = gc.playerControl.analogNEWSDir[agent.isPlayer - 1];
		Selectable next = null;
		if (dir == "N")
			next = curSelected.FindSelectableOnUp();
		else if (dir == "S")
			next = curSelected.FindSelectableOnDown();
		else if (dir == "W")
			next = curSelected.FindSelectableOnLeft();
		else if (dir == "E")
			next = curSelected.FindSelectableOnRight();
		// With no neighbour in that direction, the selection stays where it is.
		if (next != null)
		{
			curSelected = next;
		}
		// Select is called only when the selection changes, and submit is checked only on frames
		// where it did not change. A move and a press in the same frame therefore do not both act.
		if (curSelected != selectedBefore)
		{
			selectedBefore = curSelected;
			curSelected.Select();
		}
		else if (curSelected is Button && gc.playerControl.pressButtonDown("UISubmit", agent))
		{
			((Button)curSelected).OnSubmit(null);
		}
	}
//---

	void LateUpdate()
	{
		RefreshShowingInterface();
		// Clearing it here limits the flag to the frame in which the quest sheet closed.
		justClosedQuestSheet = false;
	}
//---

	// Whether the game may go back to its normal speed: nothing that slows it is open.
	public bool CanSpeedUp()
	{
		// CanSpeedUpAfterScrollingMenu lets a caller ask the same question with the scrolling menu
		// left out.
		return CanSpeedUpAfterScrollingMenu() && !openedScrollingMenu;
	}
//---

	public bool CanSpeedUpAfterScrollingMenu()
	{
		// Open item buttons and extra info do not block speeding up; targeting does.
		if (openedInventory || openedCharacterSheet || openedQuestSheet || openedBigImage || openedCharacterSelect || showingTarget)
		{
			return false;
		}
		if (menuGUI != null && menuGUI.gameObject.activeSelf)
		{
			return false;
		}
		// An item still being dragged or thrown also keeps time slowed.
		if (invInterface != null && (invInterface.draggedInvItem != null || invInterface.thrownItem != null))
		{
			return false;
		}
		return true;
	}
//---

	// Time slows while a player looks at an interface (it stops if the player wants menus to pause), except in co-op.
	void SlowTime()
	{
		// In co-op the time scale is left alone. Otherwise it drops to 0 when menus pause, or to
		// 0.2, five times slower.
		if (!gc.coopMode)
		{
			if (gc.pauseOnMenus)
			{
				gc.mainTimeScale = 0f;
			}
			else
			{
				gc.mainTimeScale = 0.2f;
			}
		}
	}
//---

	void RestoreTime()
	{
		// For example, closing the character sheet while the inventory is open leaves the time
		// scale at 0.2 (or 0), because openedInventory still makes CanSpeedUp false.
		if (CanSpeedUp())
		{
			gc.mainTimeScale = gc.selectedTimeScale;
		}
	}
//---

	public void ShowInventory()
	{
		if (!setUpForAgent || openedInventory)
		{
			return;
		}
		openedInventory = true;
		invContent.SetActive(true);
		invInterface.transparentInventory = false;
		invInterface.canvasGroup.alpha = 1f;
		RefreshShowingInterface();
		SlowTime();
		gc.audioHandler.Play(agent, "ShowInterface");
		if (agent.controllerType != "Keyboard")
		{
			// A pad player starts on the first inventory slot, which is also remembered as the
			// last slot selected.
			curSelected = invInterface.Slots[0].selectable;
			lastSelectedSlot = curSelected;
		}
		// The coroutine runs on this MainGUI, not on the InvInterface.
		StartCoroutine(invInterface.inventoryCoroutine());
	}
//---

	public void HideInventory()
	{
		if (!setUpForAgent || !openedInventory)
		{
			return;
		}
		openedInventory = false;
		// Item buttons are closed and a dragged item is put back before the content is hidden, so
		// nothing is left hanging outside the inventory.
		if (openedItemButtons)
		{
			invInterface.HideItemButtons();
		}
		if (invInterface.draggedInvItem != null)
		{
			invInterface.PutDraggedItemBack();
		}
		invContent.SetActive(false);
		invInterface.tooltip.SetActive(false);
		invInterface.tooltipInvslot = null;
		// Only the player's own slots are cleared; chest and other slot types keep their overSlot.
		foreach (InvSlot slot in invInterface.Slots)
		{
			if (slot.slotType == "Player")
			{
				slot.overSlot = false;
			}
		}
		overInterface = false;
		RefreshShowingInterface();
		RestoreTime();
		gc.audioHandler.Play(agent, "HideInterface");
	}
//---

	public void ToggleInventory()
	{
		if (openedInventory)
		{
			HideInventory();
		}
		else
		{
			ShowInventory();
		}
	}
//---

	public void ShowCharacterSheet()
	{
		openedCharacterSheet = true;
		characterSheet.SetActive(true);
		RefreshShowingInterface();
		SlowTime();
	}
//---

	public void HideCharacterSheet()
	{
		if (!openedCharacterSheet)
		{
			return;
		}
		openedCharacterSheet = false;
		characterSheet.SetActive(false);
		RefreshShowingInterface();
		RestoreTime();
	}
//---

	public void ToggleCharacterSheet()
	{
		if (openedCharacterSheet)
		{
			HideCharacterSheet();
		}
		else
		{
			ShowCharacterSheet();
		}
	}
//---

	// The quest sheet, opened by this GUI's player; otherAgent is the quest giver it shows, if any.
	public void ShowQuestSheet(Agent otherAgent)
	{
		// The quest sheet is shared, and the last GUI to open it owns it. If player 2 opens it
		// after player 1, player 1's HideQuestSheet only clears player 1's flag and leaves the
		// sheet showing for player 2.
		openedQuestSheet = true;
		questSheet.SetActive(true);
		questSheetScript.openedByPlayer = agent;
		questSheetScript.otherAgent = otherAgent;
		RefreshShowingInterface();
		SlowTime();
	}
//---

	public void HideQuestSheet()
	{
		if (!openedQuestSheet)
		{
			return;
		}
		openedQuestSheet = false;
		justClosedQuestSheet = true;
		if (questSheetScript.openedByPlayer == agent)
		{
			questSheet.SetActive(false);
			questSheetScript.openedByPlayer = null;
			questSheetScript.otherAgent = null;
		}
		RefreshShowingInterface();
		RestoreTime();
	}
//---

	public void ToggleQuestSheet()
	{
		if (openedQuestSheet)
		{
			HideQuestSheet();
		}
		else
		{
			// A sheet opened from the toolbar or a key shows no quest giver.
			ShowQuestSheet(null);
		}
	}
//---

	// A full-screen picture of the given kind (a newspaper) with its text.
	public void ShowBigImage(string bigImageType, string bigImageName, PlayfieldObject otherObject, Agent otherAgent)
	{
		openedBigImage = true;
		bigImage.SetActive(true);
		// The sprite is loaded from Resources by the type string. The text is the name database's
		// Description for bigImageName. otherObject and otherAgent are not used here.
		bigImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(bigImageType);
		bigImageText.text = gc.nameDB.GetName(bigImageName, "Description");
		RefreshShowingInterface();
		SlowTime();
	}
//---

	public void HideBigImage()
	{
		if (!openedBigImage)
		{
			return;
		}
		openedBigImage = false;
		bigImage.SetActive(false);
		RefreshShowingInterface();
		RestoreTime();
	}
//---

	public void HeldExtraInfo()
	{
		// Extra info neither counts as an open interface nor slows time.
		openedExtraInfo = true;
		extraInfo.SetActive(true);
	}
//---

	public void ReleasedExtraInfo()
	{
		openedExtraInfo = false;
		extraInfo.SetActive(false);
	}
//---

	// Closes the screen interfaces (not the targeting, not the menus).
	public void HideEverything()
	{
		// Each Hide returns early when its part is not open, and HideInventory also returns before
		// setup, so this is safe to call in any state.
		HideInventory();
		HideCharacterSheet();
		HideQuestSheet();
		HideBigImage();
		ReleasedExtraInfo();
	}
//---

	public void ShowMainMenu()
	{
		menuGUI.gameObject.SetActive(true);
		menuGUI.onMenu = true;
		// The time scale goes to 0 directly, in co-op too, unlike SlowTime.
		gc.mainTimeScale = 0f;
		// The feedback form in it is made ready each time the menu opens
		FeedbackForm feedbackForm = menuGUI.GetComponentInChildren<FeedbackForm>();
		if (feedbackForm != null)
		{
			feedbackForm.JustOpened();
		}
	}
//---

	public void HideMainMenu()
	{
		// The menu is deactivated before RestoreTime. Otherwise CanSpeedUp would still see the
		// active menu and leave the time scale at 0.
		menuGUI.gameObject.SetActive(false);
		menuGUI.onMenu = false;
		RestoreTime();
	}
//---

	// Run when the menu button was pressed: for that frame the inventory knows the main menu just closed.
	public IEnumerator ClosingMenu()
	{
		// The flag is set only when the menu really is closed at this point.
		if (invInterface != null && !menuGUI.gameObject.activeSelf)
		{
			invInterface.justClosedMainMenu = true;
		}
		yield return null;
	}
//---

	// A run chosen here starts on the first level, unless the Floors menu that opened it then picks another floor.
	public void ShowCharacterSelect()
	{
		gc.sessionDataBig.curLevel = 0;
		openedCharacterSelect = true;
		characterSelect.SetActive(true);
		RefreshShowingInterface();
		if (agent.controllerType != "Keyboard")
		{
			// A pad player starts on the character-select slot that InvInterface marks as first.
			curSelected = invInterface.Slots[invInterface.firstCharacterSelectSlot].selectable;
		}
	}
//---

	public void HideCharacterSelect()
	{
		openedCharacterSelect = false;
		characterSelect.SetActive(false);
		RefreshShowingInterface();
	}
//---

	// Opens a scrolling menu of the given type for the agent (on this GUI's menu).
	public void ShowScrollingMenu(string menuType, PlayfieldObject otherObject, Agent myAgent)
	{
		// All three fields are set before the object is activated and OpenScrollingMenu runs.
		scrollingMenuScript.menuType = menuType;
		scrollingMenuScript.otherObject = otherObject;
		scrollingMenuScript.agent = myAgent;
		scrollingMenuScript.gameObject.SetActive(true);
		openedScrollingMenu = true;
		RefreshShowingInterface();
		SlowTime();
		scrollingMenuScript.OpenScrollingMenu();
		// Started on the ScrollingMenu itself, so the coroutine stops when HideScrollingMenu
		// deactivates that object.
		scrollingMenuScript.StartCoroutine(scrollingMenuScript.ScrollingMenuCoroutine());
	}
//---

	public void HideScrollingMenu()
	{
		if (!openedScrollingMenu)
		{
			return;
		}
		// CloseScrollingMenu runs while the menu object is still active.
		scrollingMenuScript.CloseScrollingMenu();
		openedScrollingMenu = false;
		scrollingMenuScript.gameObject.SetActive(false);
		RefreshShowingInterface();
		// The flag is already cleared here, so CanSpeedUp, which checks openedScrollingMenu, can
		// allow normal speed.
		RestoreTime();
		// The object whose menu it was is no longer in use
		if (scrollingMenuScript.otherObject != null)
		{
			scrollingMenuScript.otherObject.StopInteraction();
		}
	}
//---

	public void HideStatsScreen()
	{
		// Resetting alpha means the stats screen starts unseen the next time it is activated.
		statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
		statsScreen.SetActive(false);
	}
//---

	// Opening and closing animations of interface parts; while one plays, interfaceAnimsPlaying counts it.
	public IEnumerator ShowInterfaceAnim(string partName)
	{
		// The count stays raised for exactly one frame.
		interfaceAnimsPlaying++;
		yield return null;
		interfaceAnimsPlaying--;
	}
//---

	public IEnumerator HideInterfaceAnim(string partName)
	{
		interfaceAnimsPlaying++;
		yield return null;
		interfaceAnimsPlaying--;
		// After the frame, the item buttons are hidden only if they were not reopened in the
		// meantime. justClosedItemButtons is cleared either way.
		if (partName == "ItemButtons")
		{
			if (!openedItemButtons)
			{
				foreach (Transform child in invInterface.itemButtons.transform)
				{
					child.gameObject.SetActive(false);
				}
				invInterface.itemButtons.SetActive(false);
			}
			justClosedItemButtons = false;
		}
	}
}
