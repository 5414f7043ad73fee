/*
 * Builds and runs one player's inventory interface. Awake creates every slot: the player grid, the
 * toolbar, the NPC chest, the chest, the use-on grid and, for the first player only, the
 * character-select grid. It registers each slot in Slots and in the owning MainGUI's AllSlots, and
 * caches the tooltip, cursor-label and selection-box objects that later code rewrites. LateSetup
 * fills the localized labels one frame later, and the tooltip and cursor-label builders read those
 * strings. Dragging, combining, throwing and targeting share draggedInvItem, thrownItem and the
 * MainGUI target fields, and their show/hide pairs lower or restore gc.mainTimeScale. Each frame,
 * Update or LateUpdate (chosen by controller type) places the tooltip, then UpdateInvInterface
 * moves the cursor labels, selection boxes and dragged icon and clears the per-frame selection
 * flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using System;
using System.Linq;
using UnityEngine.EventSystems;
using System.Xml.Serialization;
using Rewired;

public class InvInterface : MonoBehaviour {

	public GameController gc;

	/// <summary>
	/// Prefab cloned in Awake for every slot of every kind; slotAgent below is cloned once into
	/// each character-select slot and stored in CharacterSelect.slotAgent by slot number.
	/// </summary>
	public GameObject slots;
	public GameObject slotAgent;

	public MainGUI mainGUI;
	public WorldSpaceGUI worldSpaceGUI;
	public CanvasGroup canvasGroup;
	/// <summary>
	/// Replaced in Awake by the InvDatabase on the MainGUI's agent, so an Inspector value here is
	/// overwritten; chestDatabase is only read in UpdateInvInterface and may be null when no chest
	/// is bound.
	/// </summary>
	public InvDatabase database;
	public InvDatabase chestDatabase;
	public InvDatabase npcChestDatabase;
	public GameObject tooltip;
	public GameObject tooltipWorldSpace;
	/// <summary>
	/// Slots are held in creation order: player grid, toolbar, NPC chest, chest, use-on, then
	/// character select. ShowItemButtons indexes it by sorted slot number and LateUpdate calls
	/// ResetSortedItems on its first entry, so it must not be empty once Awake has finished.
	/// </summary>
	public List<InvSlot> Slots = new List<InvSlot>();
	/// <summary>
	/// Only touched by AddItem/AddItemAtEmptySlot, which fill the first entry whose invItemName is
	/// null; it is separate from database.InvItemList.
	/// </summary>
	public List<InvItem> Items = new List<InvItem>();
	public Transform tooltipParentOver;
	public Transform tooltipParentUnder;
	public Transform tooltipParentUnderMask;
	public Transform tooltipParentChest;
	public Transform tooltipParentNPCChest;
	public Transform instructionText;
	public Text instructionText1;
	public Text instructionText2;
	public Text instructionText3;
	public Text instructionText4;
	public Text[] tooltipText0;
	public Text[] tooltipText1;
	public Text[] tooltipText2;
	public Text[] tooltipText3;
	public Text[] tooltipText4;
	public Image instructionTextImage1;
	public Image instructionTextImage2;
	public Image instructionTextImage3;
	public Image instructionTextImage4;
	/// <summary>
	/// The three action icons follow the same 0/1 indexing; ShowTooltip pairs the first with the
	/// main action line, the second with the toolbar line and the third with the drop line, and
	/// only toggles them for non-keyboard players.
	/// </summary>
	public Image[] tooltipButtonImage;
	public Image[] tooltipButtonImage2;
	public Image[] tooltipButtonImage3;
	public GameObject[] tooltipButtonImageGo;
	public GameObject[] tooltipButtonImage2Go;
	public GameObject[] tooltipButtonImage3Go;
	public RectTransform tooltipRect;
	/// <summary>
	/// Target heights that TooltipUpdate lerps the tooltips toward; SetTooltipPosition writes them,
	/// and -1000 parks a tooltip off screen.
	/// </summary>
	public float tooltipYPos;
	public float tooltipWorldSpaceYPos;
	public Transform cursorTextHolder;
	public Canvas cursorTextHolderCanvas;
	public GameObject cursorText;
	public GameObject cursorText2;
	public GameObject cursorText3;
	public GameObject cursorText4;
	public RectTransform cursorTextRect;
	public RectTransform cursorTextRect2;
	public RectTransform cursorTextRect3;
	public RectTransform cursorTextRect4;
	public GameObject cursorTextBackground;
	public RectTransform cursorTextBackgroundRect;
	public GameObject cursorTextBackground2;
	public RectTransform cursorTextBackgroundRect2;
	public Image cursorTextBackgroundImage2;
	public Text cursorTextString;
	public Text cursorTextString2;
	public Text cursorTextString3;
	public Text cursorTextString4;
	/// <summary>
	/// Stays false until the cursor label has been positioned once; while false, UpdateInvInterface
	/// skips the right-edge clamp so the first placement always follows the pointer.
	/// </summary>
	public bool cursorTextActivatedOnce;
	public GameObject invBackground;
	public GameObject itemButtons;
	public GameObject draggedItem;
	public Image draggedItemImage;
	public Text draggedItemText;
	/// <summary>
	/// Four entries, created at the end of Awake, that map the item-button children 1 to 4 to an
	/// action name and inventory index for PressedItemButton.
	/// </summary>
	public List<ItemButton> ItemButtonList = new List<ItemButton>();
	public Sprite targetSprite;
	public Sprite target2Sprite;
	public Sprite targetHighlightSprite;
	/// <summary>
	/// Non-null exactly while an item is being dragged for a combine or move; UpdateInvInterface,
	/// ShowTooltip, RightClickInvInterface and ThrowDraggedItem all branch on it.
	/// </summary>
	public InvItem draggedInvItem;
	/// <summary>
	/// Set by the Throw item button and cleared by HideThrownItem, which ShowTarget also calls so a
	/// throw does not survive a switch into combining.
	/// </summary>
	public InvItem thrownItem;
	public PlayfieldObject curTargetedObject;
	public int itemButtonSlot;
	/// <summary>
	/// The slot last passed to ShowTooltip; SetTooltipPosition and TooltipUpdate read it to choose
	/// between the screen and world-space tooltip.
	/// </summary>
	public InvSlot tooltipInvslot;
	public GameObject selectionBoxMain;
	public GameObject selectionBoxWorldSpace;
	public GameObject selectionBoxCharSelect;
	public Transform selectionBoxMainTr;
	public Transform selectionBoxWorldSpaceTr;
	public Transform selectionBoxCharSelectTr;
	/// <summary>
	/// Per-frame flags: OnSelectionBox sets them and the end of UpdateInvInterface clears them, so
	/// a selection box stays visible only while some caller keeps calling OnSelectionBox every
	/// frame.
	/// </summary>
	public bool onSelectionBoxMain;
	public bool onSelectionBoxWorldSpace;
	public Animator selectionBoxAnimator;
	public InterfaceTarget interfaceTarget;
	/// <summary>
	/// Name key looked up in the "Interface" table to label the action on use-on slots that show
	/// the can-use sprite.
	/// </summary>
	public string useOnType;
	public string clickTo;
	public string leftClickTo;
	public string rightClickTo;
	public string assignToToolbar;
	public string dropItem;
	public Color32 backgroundColorRed;
	public Color32 backgroundColorGreen;
	ColorBlock cb;

	Vector3 mousePosition;
	/// <summary>
	/// Running layout cursor for slot placement in Awake; each block resets it before laying out
	/// its own slots.
	/// </summary>
	int slotXPos = -128;
	int slotYPos = 96;
	public float moveSpeed = 0.1f;
	public int numSlotRows;
	public int numSlotCols;
	/// <summary>
	/// Values of totalSlotsSetter when the first slot of each block is created. From the NPC chest
	/// block on, totalSlotNumber advances by one per slot added, so these equal the block's first
	/// index in Slots when Slots starts empty.
	/// </summary>
	public int firstChestSlot;
	public int firstNPCChestSlot;
	public int firstUseOnSlot;
	public int firstCharacterSelectSlot;

	/// <summary>
	/// One-frame input guards: set here so other handlers can skip the same button press (for
	/// example, not attacking after a right-click cancel or an item-button press).
	/// </summary>
	public bool preventRightClicks;
	public bool justOpenedChest;
	public bool justClosedInterface;
	public bool justClosedMainMenu;
	public bool justPressedInteract;
	public bool justPressedInventory;
	public bool justPressedAttackOnInterface;
	public bool justThrewItem;	// so that we don't attack with the item if we are using a controller

	public bool transparentInventory;

	/// <summary>
	/// Static, so every InvInterface instance shares them and the last LateSetup to run sets them;
	/// they are empty until then.
	/// </summary>
	public static string hatefulName;
	public static string annoyedName;
	public static string friendlyName;
	public static string lightAlignedName;
	public static string alignedName;
	public static string submissiveName;
	public static string neutralName;
	public static string guiltyName;
	public static string innocentName;
	public static string ammoName;
	public static string timeName;
	public static string secondsName;
	public static string countName;
	public static string infiniteName;
	public static string durabilityName;
	public static string baseDamageName;
	public static string addOnsName;
	public static string bonusesName;
	public static string contentsName;

	/// <summary>
	/// cursorHighlight and cursorHighlightTargetAnywhere are set by TargetAnywhere while the
	/// pointer is over a reachable tile and cleared by HideTarget; ShowTooltip reads
	/// cursorHighlight for the keyboard combine hint.
	/// </summary>
	public bool cursorHighlight;
	public bool cursorHighlightTargetAnywhere;
	public bool cursorHighlightTargetObjects;

	/// <summary>
	/// Wires references and creates all slots; the order matters, because each block's numbering
	/// continues from the counters the previous block left.
	/// </summary>
	void Awake () {
		gc = GameController.gameController;
		// The database belongs to the agent of the parent MainGUI, so each player's interface
		// works on that player's inventory.
		database = GetComponentInParent<MainGUI>().agent.GetComponent <InvDatabase>();
		cursorTextString = cursorText.GetComponent<Text>();
		cursorTextString2 = cursorText2.GetComponent<Text>();
		cursorTextString3 = cursorText3.GetComponent<Text>();
		cursorTextString4 = cursorText4.GetComponent<Text>();
		cursorTextRect = cursorText.GetComponent<RectTransform>();
		cursorTextRect2 = cursorText2.GetComponent<RectTransform>();
		cursorTextRect3 = cursorText3.GetComponent<RectTransform>();
		cursorTextRect4 = cursorText4.GetComponent<RectTransform>();
		cursorTextBackgroundRect = cursorTextBackground.GetComponent<RectTransform>();
		cursorTextBackgroundRect2 = cursorTextBackground2.GetComponent<RectTransform>();
		cursorTextBackgroundImage2 = cursorTextBackground2.GetComponent<Image>();
		mainGUI = transform.parent.GetComponent<MainGUI>();
		worldSpaceGUI = GetComponentInParent<MainGUI>().agent.worldSpaceGUI;
		canvasGroup = GetComponent<CanvasGroup>();
		tooltipRect = tooltip.GetComponent<RectTransform>();
		targetSprite = (Sprite)Resources.Load ("Target", typeof(Sprite));
		target2Sprite = (Sprite)Resources.Load ("Target2", typeof(Sprite));
		targetHighlightSprite = (Sprite)Resources.Load ("TargetHighlight", typeof(Sprite));
		cursorTextHolderCanvas = cursorTextHolder.GetComponent<Canvas>();

		backgroundColorRed = new Color32 (56, 0, 0, 200);
		backgroundColorGreen = new Color32 (0, 109, 10, 124);

		// Keyboard layouts centre the four cursor-label lines horizontally by zeroing their local
		// X and keeping Y.
		if (mainGUI.agent.controllerTypeSpecific == "Keyboard") {
			cursorText.transform.localPosition = new Vector3 (0, cursorText.transform.localPosition.y, 0);
			cursorText2.transform.localPosition = new Vector3 (0, cursorText2.transform.localPosition.y, 0);
			cursorText3.transform.localPosition = new Vector3 (0, cursorText3.transform.localPosition.y, 0);
			cursorText4.transform.localPosition = new Vector3 (0, cursorText4.transform.localPosition.y, 0);
		}

		// A MainGUI without a "SelectionBox" child makes FindChild return null and .gameObject
		// throw; the catch then borrows gc.mainGUI's "SelectionBox2" and turns off its sorting
		// override.
		try {
			selectionBoxMain = mainGUI.transform.FindChild("SelectionBox").gameObject;
		} catch {
			selectionBoxMain = gc.mainGUI.transform.FindChild("SelectionBox2").gameObject;
			selectionBoxMain.GetComponent<Canvas>().overrideSorting = false;
		}

		// Outside co-op the spare second selection box is not needed and is destroyed.
		if (!gc.coopMode) {
			Destroy (gc.mainGUI.transform.FindChild("SelectionBox2").gameObject);
		}

		selectionBoxWorldSpace = worldSpaceGUI.transform.FindChild("Scaler").transform.FindChild("SelectionBox").gameObject;
		selectionBoxCharSelect = gc.mainGUI.transform.FindChild("SelectionBoxCharSelect").gameObject;
		selectionBoxMainTr = selectionBoxMain.transform;
		selectionBoxWorldSpaceTr = selectionBoxWorldSpace.transform;
		selectionBoxCharSelectTr = selectionBoxCharSelect.transform;

		interfaceTarget = gc.mainGUI.transform.FindChild("InterfaceTarget").GetComponent<InterfaceTarget>();

		tooltipWorldSpace = worldSpaceGUI.transform.FindChild("Scaler").transform.FindChild("Tooltip").gameObject;

		draggedInvItem = null;
		thrownItem = null;

		// Non-keyboard players keep the tooltip object active from the start; it is shown and
		// hidden by moving it (see SetTooltipPosition), not by deactivating it.
		if (mainGUI.agent.controllerType != "Keyboard") {
			tooltip.SetActive(true);
		}

		instructionText = mainGUI.invContent.transform.FindChild("InstructionText");
		instructionText1 = instructionText.FindChild("InstructionText1").GetComponent<Text>();
		instructionText2 = instructionText.FindChild("InstructionText2").GetComponent<Text>();
		instructionText3 = instructionText.FindChild("InstructionText3").GetComponent<Text>();
		instructionText4 = instructionText.FindChild("InstructionText4").GetComponent<Text>();

		tooltipText0 = new Text[2];
		tooltipText1 = new Text[2];
		tooltipText2 = new Text[2];
		tooltipText3 = new Text[2];
		tooltipText4 = new Text[2];

		tooltipButtonImage = new Image[2];
		tooltipButtonImage2 = new Image[2];
		tooltipButtonImage3 = new Image[2];

		tooltipButtonImageGo = new GameObject[2];
		tooltipButtonImage2Go = new GameObject[2];
		tooltipButtonImage3Go = new GameObject[2];

		// Child indices 1 to 5 of each tooltip are taken as title, description and the three
		// action lines; child 0 is not used as text.
		tooltipText0[0] = tooltip.transform.GetChild(1).GetComponent<Text>();
		tooltipText1[0] = tooltip.transform.GetChild(2).GetComponent<Text>();
		tooltipText2[0] = tooltip.transform.GetChild(3).GetComponent<Text>();
		tooltipText3[0] = tooltip.transform.GetChild(4).GetComponent<Text>();
		tooltipText4[0] = tooltip.transform.GetChild(5).GetComponent<Text>();

		tooltipText0[1] = tooltipWorldSpace.transform.GetChild(1).GetComponent<Text>();
		tooltipText1[1] = tooltipWorldSpace.transform.GetChild(2).GetComponent<Text>();
		tooltipText2[1] = tooltipWorldSpace.transform.GetChild(3).GetComponent<Text>();
		tooltipText3[1] = tooltipWorldSpace.transform.GetChild(4).GetComponent<Text>();
		tooltipText4[1] = tooltipWorldSpace.transform.GetChild(5).GetComponent<Text>();

		// Non-keyboard layouts left-align the three action lines and push them 30 units right on
		// both tooltips.
		if (mainGUI.agent.controllerTypeSpecific != "Keyboard") {
			for (int i = 0; i < 2; i++) {
				tooltipText2[i].alignment = TextAnchor.UpperLeft;
				tooltipText2[i].transform.localPosition = new Vector3 (tooltipText2[i].transform.localPosition.x + 30, tooltipText2[i].transform.localPosition.y, tooltipText2[i].transform.localPosition.z);
				tooltipText3[i].alignment = TextAnchor.UpperLeft;
				tooltipText3[i].transform.localPosition = new Vector3 (tooltipText3[i].transform.localPosition.x + 30, tooltipText3[i].transform.localPosition.y, tooltipText3[i].transform.localPosition.z);
				tooltipText4[i].alignment = TextAnchor.UpperLeft;
				tooltipText4[i].transform.localPosition = new Vector3 (tooltipText4[i].transform.localPosition.x + 30, tooltipText4[i].transform.localPosition.y, tooltipText4[i].transform.localPosition.z);
			}
		}

		instructionTextImage1 = instructionText.FindChild("InstructionTextImage1").GetComponent<Image>();
		instructionTextImage2 = instructionText.FindChild("InstructionTextImage2").GetComponent<Image>();
		instructionTextImage3 = instructionText.FindChild("InstructionTextImage3").GetComponent<Image>();
		instructionTextImage4 = instructionText.FindChild("InstructionTextImage4").GetComponent<Image>();

		tooltipButtonImage[0] = tooltip.transform.FindChild("ItemActionImage").GetComponent<Image>();
		tooltipButtonImage2[0] = tooltip.transform.FindChild("ItemActionImage2").GetComponent<Image>();
		tooltipButtonImage3[0] = tooltip.transform.FindChild("ItemActionImage3").GetComponent<Image>();

		tooltipButtonImageGo[0] = tooltipButtonImage[0].gameObject;
		tooltipButtonImage2Go[0] = tooltipButtonImage2[0].gameObject;
		tooltipButtonImage3Go[0] = tooltipButtonImage3[0].gameObject;

		tooltipButtonImage[1] = tooltipWorldSpace.transform.FindChild("ItemActionImage").GetComponent<Image>();
		tooltipButtonImage2[1] = tooltipWorldSpace.transform.FindChild("ItemActionImage2").GetComponent<Image>();
		tooltipButtonImage3[1] = tooltipWorldSpace.transform.FindChild("ItemActionImage3").GetComponent<Image>();

		tooltipButtonImageGo[1] = tooltipButtonImage[1].gameObject;
		tooltipButtonImage2Go[1] = tooltipButtonImage2[1].gameObject;
		tooltipButtonImage3Go[1] = tooltipButtonImage3[1].gameObject;

		selectionBoxAnimator = selectionBoxMain.GetComponent<Animator>();

		// Localized labels are filled by LateSetup one frame later; the slot creation below does
		// not depend on them.
		StartCoroutine (LateSetup());

		// Keyboard: 5 slots across by 4 rows, which gives 20 player slots numbered 0 to 19, with
		// the toolbar built separately. Controller: a fifth row, whose slots 20 to 24 act as the
		// toolbar inside the inventory.
		numSlotRows = 5;
		if (mainGUI.agent.controllerTypeSpecific == "Keyboard") {
			numSlotCols = 4;
			slotYPos = 110;
		} else {
			numSlotCols = 5;
			slotYPos = 32;
		}

		// Worked example for keyboard: the grid leaves all three counters at 20. Subtracting 5 and
		// then adding 5 back to numberSetter gives toolbar slotNumber 20-24, totalSlotNumber 15-19
		// and realTotalSlotNumber 20-24.
		int numberSetter = 0;			// for the actual in game slot index number
		int totalSlotsSetter = 0;		// for the 'Slots' list in invinterface script. we need this because of the way sorting works
		int realTotalSlotsSetter = 0;	// No sorting so total just is the actual total

		// player inv slots, including toolbar if using a controller
		for (int i = 0; i < numSlotCols; i++) {
			// The outer loop steps down one row and the inner loop steps 80 units right, so a row
			// is x = -128, -48, 32, 112, 192.
			for (int j = 0; j < numSlotRows; j++) {
				GameObject myNewSlot = Instantiate (slots) as GameObject;

				myNewSlot.GetComponent<InvSlot> ().slotNumber = numberSetter;
				myNewSlot.GetComponent<InvSlot> ().totalSlotNumber = totalSlotsSetter;
				myNewSlot.GetComponent<InvSlot> ().realTotalSlotNumber = realTotalSlotsSetter;
				myNewSlot.GetComponent<InvSlot> ().slotType = "Player";

				myNewSlot.transform.FindChild ("ToolbarSlotNum").gameObject.SetActive(false);

				// Only reachable on controllers, where the fifth grid row holds numbers 20 to 24.
				// Slots 20 to 23 get a label "1" to "4" and an arrow; slot 24 gets neither.
				if (numberSetter > 19) {		// toolbar slots come after the normal player slots
					if (mainGUI.agent.controllerTypeSpecific == "Keyboard" || numberSetter - 19 != 5) {	// the fifth toolbar slot on a controller gets no number or arrow
						myNewSlot.transform.FindChild ("ToolbarSlotNum").GetComponent<Text> ().text = "" + (numberSetter - 19);
						GameObject arrow = myNewSlot.transform.FindChild ("ToolbarArrowImage").gameObject;
						arrow.SetActive (true);

						// Arrow turned 180°, 270° or 90° for slots 20, 21 and 22; slot 23 keeps
						// the prefab's rotation.
						if (numberSetter == 20) {
							arrow.transform.localRotation = Quaternion.Euler (0, 0, 180);
						} else if (numberSetter == 21) {
							arrow.transform.localRotation = Quaternion.Euler (0, 0, 270);
						} else if (numberSetter == 22) {
							arrow.transform.localRotation = Quaternion.Euler (0, 0, 90);
						}						
					}
				}

				Slots.Add (myNewSlot.GetComponent<InvSlot> ());
				mainGUI.AllSlots.Add (myNewSlot.GetComponent<InvSlot> ());

				myNewSlot.name = "InvSlot (" + (i + 1) + "." + (j + 1) + ")";
				myNewSlot.transform.SetParent (transform.GetChild (0).transform.GetChild (0).transform);
				myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 (slotXPos, slotYPos, 0);
				slotXPos += 80;

				// After the fifth slot of a row, x resets and y drops 80. Controller example: rows
				// at y 32, -48, -128 and -208, then the reset after the fourth row moves the
				// fifth, toolbar row to y 112.
				if (j == numSlotRows - 1) {	// onto the next row
					slotXPos = -128;
					slotYPos -= 80;

					if (i == 3) {
						slotYPos = 112;
					}
				}

				myNewSlot.transform.localScale = new Vector3 (1, 1, 1);
				numberSetter++;
				totalSlotsSetter++;
				realTotalSlotsSetter++;
			}
		}
		// Pulls both counters back by one row. For controllers this makes the separate toolbar
		// slots below reuse the numbers 20 to 24 of the fifth grid row.
		numberSetter -= numSlotRows;	// this one doesn't actually go past like the other ones do...
		totalSlotsSetter -= numSlotRows;

		// Keyboard toolbar: five slots on the Toolbar object, 80 apart from x = -128. Their
		// visible numbers are numberSetter - 19, which gives "1" to "5".
		if (mainGUI.agent.controllerTypeSpecific == "Keyboard") {	// reset the toolbar slots after
			numberSetter += 5;								// this one doesn't actually go past like the other ones do...
			slotXPos = -128;
			slotYPos = 0;
			database.toolbarSlots = 5;
			for (int i = 0; i < database.toolbarSlots; i++) {
				GameObject myNewSlot = Instantiate (slots) as GameObject;

				myNewSlot.GetComponent<InvSlot> ().slotNumber = numberSetter;
				myNewSlot.GetComponent<InvSlot> ().totalSlotNumber = totalSlotsSetter;
				myNewSlot.GetComponent<InvSlot> ().realTotalSlotNumber = realTotalSlotsSetter;
				myNewSlot.GetComponent<InvSlot> ().slotType = "Toolbar";

				myNewSlot.transform.FindChild ("ToolbarSlotNum").GetComponent<Text> ().text = "" + (numberSetter - 19);

				Slots.Add (myNewSlot.GetComponent<InvSlot> ());
				mainGUI.AllSlots.Add (myNewSlot.GetComponent<InvSlot> ());

				myNewSlot.name = "ToolbarSlot (" + i + ")";
				myNewSlot.transform.SetParent (mainGUI.transform.FindChild("Toolbar").transform);

				myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 (slotXPos, slotYPos, 0);
				slotXPos += 80;
				myNewSlot.transform.localScale = new Vector3 (1, 1, 1);
				numberSetter++;
				totalSlotsSetter++;
				realTotalSlotsSetter++;
			}
		} else {
			// Controllers have no clickable inventory, quest or character buttons or their
			// outlines, so those children are hidden.
			foreach (Transform child in mainGUI.transform) {
				if (child.gameObject.name == "InvButton" || child.gameObject.name == "QuestButton" || child.gameObject.name == "CharacterButton"
					|| child.gameObject.name == "Outline1" || child.gameObject.name == "Outline2" || child.gameObject.name == "Outline3") {
					child.gameObject.SetActive (false);
				}
			}

			// Makes the toolbar background and its first child fully transparent (alpha 0).
			mainGUI.toolbar.GetComponent<Image> ().color = new Color32 (255, 255, 255, 0);
			mainGUI.toolbar.transform.GetChild(0).GetComponent<Image> ().color = new Color32 (255, 255, 255, 0);

			// toolbar slots

			database.toolbarSlots = 5;
			for (int i = 0; i < database.toolbarSlots; i++) {
				GameObject myNewSlot = Instantiate (slots) as GameObject;

				// Unlike the keyboard branch, these toolbar slots get no realTotalSlotNumber; they
				// reuse slotNumber and totalSlotNumber 20 to 24 after the subtraction above.
				myNewSlot.GetComponent<InvSlot> ().slotNumber = numberSetter;
				myNewSlot.GetComponent<InvSlot> ().totalSlotNumber = totalSlotsSetter;
				myNewSlot.GetComponent<InvSlot> ().slotType = "Toolbar";

				myNewSlot.transform.FindChild ("ToolbarSlotNum").gameObject.SetActive (false);
				GameObject arrow = myNewSlot.transform.FindChild ("ToolbarArrowImage").gameObject;
				arrow.SetActive (true);
				if (numberSetter == 20) {
					arrow.transform.localRotation = Quaternion.Euler (0, 0, 180);
				} else if (numberSetter == 21) {
					arrow.transform.localRotation = Quaternion.Euler (0, 0, 270);
				} else if (numberSetter == 22) {
					arrow.transform.localRotation = Quaternion.Euler (0, 0, 90);
				}
				Slots.Add (myNewSlot.GetComponent<InvSlot> ());
				mainGUI.AllSlots.Add (myNewSlot.GetComponent<InvSlot> ());

				myNewSlot.name = "ToolbarSlot (" + i + ")";
				myNewSlot.transform.SetParent (mainGUI.transform.FindChild("Toolbar").transform);
				// Horizontal offset for the toolbar cluster: 476 for the second co-op player and
				// 33 for any other non-keyboard player; keyboard keeps 0.
				int coopXPos = 0;
				if (mainGUI.agent.controllerType != "Keyboard") {
					if (gc.coopMode) {
						if (mainGUI.agent == gc.playerAgent2) {
							coopXPos = 476;
						} else {
							coopXPos = 33;
						}
					} else {
						coopXPos = 33;
					}
				}
				// Places the four toolbar slots in a diamond: top (-90,68), left (-170,28), right
				// (-10,28) and bottom (-90,-12), each shifted by coopXPos. The fifth slot sits at
				// x 2000, outside the visible layout.
				if (i == 0) {
					myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 ((-90+coopXPos), 68, 0);
				} else if (i == 1) {
					myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 ((-170+coopXPos), 28, 0);
				} else if (i == 2) {
					myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 ((-10+coopXPos), 28, 0);
				} else if (i == 3) {
					myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 ((-90+coopXPos), -12, 0);
				} else if (i == 4) {		// speed button...
					myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 (2000, 68, 0);
				}

				myNewSlot.transform.localScale = new Vector3 (1, 1, 1);
				numberSetter++;
				totalSlotsSetter++;
			}
		}

		numberSetter = 0;
		// Adds one row's worth back. This puts the NPC chest block at total 25 for keyboard (20
		// grid + 5 toolbar) and 30 for controller (25 + 5), matching their positions in Slots.
		totalSlotsSetter += numSlotRows;	// now skip to the next column for the next block of slots
		slotXPos = -200;
		slotYPos = 0;


		// NPC Chest Slots
		for (int i = 0; i < database.npcInvSlots; i++) {
			if (i == 0) {	// the player database uses some of these to start, gotta find the first number
				// Records the total index of the first NPC chest slot, so the per-chest slotNumber
				// (restarting at 0) can be mapped back to this shared numbering.
				firstNPCChestSlot = totalSlotsSetter;
			}
			GameObject myNewSlot = Instantiate (slots) as GameObject;

			myNewSlot.GetComponent<InvSlot> ().slotNumber = i;
			myNewSlot.GetComponent<InvSlot> ().totalSlotNumber = totalSlotsSetter;
			myNewSlot.GetComponent<InvSlot> ().slotType = "NPCChest";

			myNewSlot.transform.FindChild ("ToolbarSlotNum").gameObject.SetActive(false);

			Slots.Add (myNewSlot.GetComponent<InvSlot> ());
			mainGUI.AllSlots.Add (myNewSlot.GetComponent<InvSlot> ());

			myNewSlot.name = "NPCSlot (" + i + ")";
			// NPC chest slots are laid in a single row, 80 apart from x = -200, under the first
			// child of the world-space NPC chest panel.
			myNewSlot.transform.SetParent (worldSpaceGUI.npcChest.transform.GetChild(0));
			myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 (slotXPos, slotYPos, 0);
			slotXPos += 80;
			myNewSlot.transform.localScale = new Vector3 (1, 1, 1);
			numberSetter++;
			totalSlotsSetter++;
		}

		slotXPos = -80;
		slotYPos = 0;

		// Chest Slots
		for (int i = 0; i < database.chestInvSlots; i++) {
			if (i == 0) {	// the player database uses some of these to start, gotta find the first number
				// Same as for the NPC chest: the chest's first total index, with a single row
				// starting at x = -80.
				firstChestSlot = totalSlotsSetter;
			}
			GameObject myNewSlot = Instantiate (slots) as GameObject;

			myNewSlot.GetComponent<InvSlot> ().slotNumber = i;
			myNewSlot.GetComponent<InvSlot> ().totalSlotNumber = totalSlotsSetter;
			myNewSlot.GetComponent<InvSlot> ().slotType = "Chest";

			myNewSlot.transform.FindChild ("ToolbarSlotNum").gameObject.SetActive(false);

			Slots.Add (myNewSlot.GetComponent<InvSlot> ());
			mainGUI.AllSlots.Add (myNewSlot.GetComponent<InvSlot> ());

			myNewSlot.name = "ChestSlot (" + i + ")";
			myNewSlot.transform.SetParent (worldSpaceGUI.chest.transform.GetChild(0));
			myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 (slotXPos, slotYPos, 0);
			slotXPos += 80;
			myNewSlot.transform.localScale = new Vector3 (1, 1, 1);
			numberSetter++;
			totalSlotsSetter++;
		}

		// The use-on grid repeats the player-grid layout, starting at y 32, under the world-space
		// use-on panel. Its slotNumber starts again at 0.
		slotXPos = -128;
		slotYPos = 32;
		numberSetter = 0;

		// UseOn Slots
		for (int i = 0; i < numSlotCols; i++) {
			for (int j = 0; j < numSlotRows; j++) {
				if (i == 0 && j == 0) {	// the player database uses some of these to start, gotta find the first number
					firstUseOnSlot = totalSlotsSetter;
				}
				GameObject myNewSlot = Instantiate (slots) as GameObject;

				myNewSlot.GetComponent<InvSlot> ().slotNumber = numberSetter;
				myNewSlot.GetComponent<InvSlot> ().totalSlotNumber = totalSlotsSetter;
				myNewSlot.GetComponent<InvSlot> ().slotType = "UseOn";

				myNewSlot.transform.FindChild ("ToolbarSlotNum").gameObject.SetActive (false);

				Slots.Add (myNewSlot.GetComponent<InvSlot> ());
				mainGUI.AllSlots.Add (myNewSlot.GetComponent<InvSlot> ());

				myNewSlot.name = "UseOnSlot (" + (i + 1) + "." + (j + 1) + ")";
				myNewSlot.transform.SetParent (worldSpaceGUI.useOn.transform);
				myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 (slotXPos, slotYPos, 0);
				slotXPos += 80;

				if (j == numSlotRows - 1) {	// onto the next row
					slotXPos = -128;
					slotYPos -= 80;

					if (i == 3) {
						slotYPos = 112;
					}
				}
			
				myNewSlot.transform.localScale = new Vector3 (1, 1, 1);
				numberSetter++;
				totalSlotsSetter++;
			}
		}

		// Only the first player's interface builds the 6×8 character-select grid, after
		// CharacterSelect.FakeStart has prepared it.
		if (mainGUI.agent == gc.playerAgent) {
			CharacterSelect cs = GameObject.Find ("CharacterSelectMenu").GetComponent<CharacterSelect>();
			cs.FakeStart ();

			slotXPos = -280;
			slotYPos = 0;
			numberSetter = 0;

			// Character Select Slots
			for (int i = 0; i < 6; i++) {
				for (int j = 0; j < 8; j++) {
					if (i == 0 && j == 0) {	// the player database uses some of these to start, gotta find the first number
						firstCharacterSelectSlot = totalSlotsSetter;
					}
					GameObject myNewSlot = Instantiate (slots) as GameObject;

					myNewSlot.GetComponent<InvSlot> ().slotNumber = numberSetter;
					myNewSlot.GetComponent<InvSlot> ().totalSlotNumber = totalSlotsSetter;
					myNewSlot.GetComponent<InvSlot> ().slotType = "CharacterSelect";

					myNewSlot.transform.FindChild ("ToolbarSlotNum").gameObject.SetActive (false);
					myNewSlot.transform.FindChild ("InvItemIcon").gameObject.SetActive (false);
					myNewSlot.transform.FindChild ("InvItemCount").gameObject.SetActive (false);

					Slots.Add (myNewSlot.GetComponent<InvSlot> ());
					mainGUI.AllSlots.Add (myNewSlot.GetComponent<InvSlot> ());

					// In co-op the same 48 slot objects are also appended to the second player's
					// Slots and AllSlots, so both interfaces hold the same character-select slots.
					if (gc.coopMode) {	// add this slot to the other guy's inv too
						gc.playerAgent2.mainGUI.invInterface.Slots.Add (myNewSlot.GetComponent<InvSlot> ());
						gc.playerAgent2.mainGUI.AllSlots.Add (myNewSlot.GetComponent<InvSlot> ());
					}

					myNewSlot.name = "CharacterSelectSlot (" + (i + 1) + "." + (j + 1) + ")";
					myNewSlot.transform.SetParent (mainGUI.characterSelect.transform.FindChild("CharacterBoxes").transform);
					myNewSlot.GetComponent<RectTransform>().localPosition = new Vector3 (slotXPos, slotYPos, 0);

					// Each character-select slot gets its own slotAgent clone, stored by the
					// slot's 0 to 47 number and parented to the slot at unit scale.
					cs.slotAgent [numberSetter] = Instantiate (slotAgent) as GameObject;
					cs.slotAgent [numberSetter].transform.position = myNewSlot.transform.position;
					cs.slotAgent [numberSetter].transform.SetParent (myNewSlot.transform);
					cs.slotAgent [numberSetter].transform.localScale = new Vector3 (1, 1, 1);

					slotXPos += 80;

					// Eight slots per row from x = -280 to 280, with rows dropping 80, so the last
					// row sits at y -400.
					if (j == 7) {	// onto the next row
						slotXPos = -280;
						slotYPos -= 80;
					}

					myNewSlot.transform.localScale = new Vector3 (1, 1, 1);
					numberSetter++;
					totalSlotsSetter++;
				}
			}
		}

		// Four entries, one per action button that ShowItemButtons can fill (main action, Drop,
		// Throw, Combine).
		for (int i = 0; i < 4; i++) {
			ItemButtonList.Add (new ItemButton ());
		}
	}

	void Start () {

	}

	/// <summary>
	/// Runs one frame after Awake and fills the localized strings used by the instruction panel,
	/// tooltips and cursor labels.
	/// </summary>
	public IEnumerator LateSetup() {
		yield return null;

		if (mainGUI.agent.controllerTypeSpecific == "Keyboard") {
			instructionText1.text = gc.nameDB.GetName ("InvInstr1", "Interface");
			instructionText2.text = gc.nameDB.GetName ("InvInstr2", "Interface");
			instructionText3.text = "";
			instructionText4.text = "";
			for (int i = 0; i < 2; i++) {
				tooltipText3[i].text = "";
				tooltipText4[i].text = "";
			}

			instructionTextImage1.gameObject.SetActive (false);
			instructionTextImage2.gameObject.SetActive (false);
			instructionTextImage3.gameObject.SetActive (false);
			instructionTextImage4.gameObject.SetActive (false);
		} else {
			instructionText1.text = gc.nameDB.GetName ("InvInstr3", "Interface");
			instructionText2.text = gc.nameDB.GetName ("InvInstr4", "Interface");
			instructionText3.text = gc.nameDB.GetName ("InvInstr5", "Interface");
			instructionText4.text = gc.nameDB.GetName ("InvInstr6", "Interface");
			for (int i = 0; i < 2; i++) {
				tooltipText3[i].text = gc.nameDB.GetName ("InvInstr5", "Interface");
				tooltipText4[i].text = gc.nameDB.GetName ("InvInstr6", "Interface");
			}

			Vector3 myPos1 = instructionText1.rectTransform.localPosition;
			Vector3 myPos2 = instructionText2.rectTransform.localPosition;
			Vector3 myPos3 = instructionText3.rectTransform.localPosition;
			Vector3 myPos4 = instructionText4.rectTransform.localPosition;
			instructionText1.rectTransform.localPosition = new Vector3 (0, myPos1.y, myPos1.z);
			instructionText2.rectTransform.localPosition = new Vector3 (0, myPos2.y, myPos2.z);
			instructionText3.rectTransform.localPosition = new Vector3 (0, myPos3.y, myPos3.z);
			instructionText4.rectTransform.localPosition = new Vector3 (0, myPos4.y, myPos4.z);
		}

		hatefulName = gc.nameDB.GetName ("Hateful", "Interface");
		annoyedName = gc.nameDB.GetName ("Annoyed", "Interface");
		friendlyName = gc.nameDB.GetName ("Friendly", "Interface");
		lightAlignedName = gc.nameDB.GetName ("LightAligned", "Interface");
		alignedName = gc.nameDB.GetName ("Aligned", "Interface");
		submissiveName = gc.nameDB.GetName ("Submissive", "Interface");
		neutralName = gc.nameDB.GetName ("Neutral", "Interface");
		guiltyName = gc.nameDB.GetName ("Guilty", "Interface");
		innocentName = gc.nameDB.GetName ("Innocent", "Interface");
		ammoName = gc.nameDB.GetName ("Ammo", "Interface");
		timeName = gc.nameDB.GetName ("Time", "Interface");
		secondsName = gc.nameDB.GetName ("Seconds", "Interface");
		countName = gc.nameDB.GetName ("Count", "Interface");
		infiniteName = gc.nameDB.GetName ("Infinite", "Interface");
		durabilityName = gc.nameDB.GetName ("Durability", "Interface");
		baseDamageName = gc.nameDB.GetName ("BaseDamage", "Interface");
		addOnsName = gc.nameDB.GetName ("AddOns", "Interface");
		bonusesName = gc.nameDB.GetName ("Bonus", "Interface");
		contentsName = gc.nameDB.GetName ("Contents", "Interface");

		clickTo = gc.nameDB.GetName ("ClickTo", "Interface");
		leftClickTo = gc.nameDB.GetName ("LeftClickTo", "Interface");
		rightClickTo = gc.nameDB.GetName ("RightClickTo", "Interface");
		assignToToolbar = gc.nameDB.GetName ("InvInstr5", "Interface");
		dropItem = gc.nameDB.GetName ("InvInstr6", "Interface");

		// The toolbar and drop hints swap to keys InvInstr2 and InvInstr1 for keyboard, overriding
		// the controller defaults set just above.
		if (mainGUI.agent.controllerTypeSpecific == "Keyboard") {
			assignToToolbar = gc.nameDB.GetName ("InvInstr2", "Interface");
			dropItem = gc.nameDB.GetName ("InvInstr1", "Interface");
		}
	}

	/// <summary>
	/// The shorter overloads forward to the full version with an empty second line, no object and
	/// colour code 0.
	/// </summary>
	public void ShowCursorText (string myText) {
		ShowCursorText (myText, string.Empty, null, 0);
	}

	public void ShowCursorText (string myText, string myText2) {
		ShowCursorText (myText, myText2, null, 0);
	}

	public void ShowCursorText (string myText, int specificColor) {
		ShowCursorText (myText, string.Empty, null, specificColor);
	}

	public void ShowCursorText (string myText, string myText2, PlayfieldObject myPlayfieldObject) {
		ShowCursorText (myText, myText2, myPlayfieldObject, 0);
	}
		
	public void ShowCursorText (string myText, string myText2, PlayfieldObject myPlayfieldObject, int specificColor) {
		// A second co-op player on the quest sheet opened by player 2 needs the label even with
		// the mouse cursor hidden.
		bool onCoop2QuestSheet = false;
		if (gc.coopMode && gc.mainGUI2.openedQuestSheet && gc.mainGUI2.questSheetScript.openedByPlayer == gc.playerAgent2) {
			onCoop2QuestSheet = true;
		}
		if (Cursor.visible || mainGUI.agent.controllerType != "Keyboard" || onCoop2QuestSheet) {
			cursorText.SetActive (true);
			cursorTextString.text = myText;

			// Owned things draw yellow: an Agent with ownerID > 0, an ObjectReal with owner > 0,
			// or an Item whose owner has isPlayer 0. Unowned things and a null object draw white.
			if (myPlayfieldObject != null) {
				if (myPlayfieldObject.playfieldObjectType == "Agent") {
					Agent myAgent = (Agent)myPlayfieldObject;
					if (myAgent.ownerID > 0) {
						cursorTextString.color = new Color32 (255, 225, 0, 255);
					} else {
						cursorTextString.color = Color.white;
					}
				} else if (myPlayfieldObject.playfieldObjectType == "ObjectReal") {
					ObjectReal myObject;
					myObject = (ObjectReal)myPlayfieldObject;
					if (myObject.owner > 0) {
						cursorTextString.color = new Color32 (255, 225, 0, 255);
					} else {
						cursorTextString.color = Color.white;
					}
				} else if (myPlayfieldObject.playfieldObjectType == "Item") {
					Item myItem = (Item)myPlayfieldObject;
					if (myItem.owner != null) {
						if (myItem.owner.isPlayer == 0) {
							cursorTextString.color = new Color32 (255, 225, 0, 255);
						} else {
							cursorTextString.color = Color.white;
						}
					} else {
						cursorTextString.color = Color.white;
					}
				}
			} else {
				cursorTextString.color = Color.white;
			}

			if (myText2 != string.Empty && myText2 != "\n()") {
				if (myText2.Contains ("Hateful")) {
					cursorTextString2.color = Color.red;
					cursorTextString2.text = "\n(" + hatefulName + ")";
				} else if (myText2.Contains ("Annoyed")) {
					cursorTextString2.color = new Color32 (255, 155, 0, 255);
					cursorTextString2.text = "\n(" + annoyedName + ")";
				} else if (myText2.Contains ("Friendly")) {
					cursorTextString2.color = Color.cyan;
					cursorTextString2.text = "\n(" + friendlyName + ")";
				} else if (myText2.Contains ("LightAligned")) {
					cursorTextString2.color = Color.cyan;
					cursorTextString2.text = "\n(" + lightAlignedName + ")";
				} else if (myText2.Contains ("Aligned")) {
					cursorTextString2.color = Color.green;
					cursorTextString2.text = "\n(" + alignedName + ")";
				} else if (myText2.Contains ("Submissive")) {
					cursorTextString2.color = Color.green;
					cursorTextString2.text = "\n(" + submissiveName + ")";
				} else if (myText2.Contains("Teleport")) {
					cursorTextString2.color = Color.red;
					cursorTextString2.text = "\n" + gc.nameDB.GetName (myText2, "Interface");
				}

				if (!myText2.Contains ("Neutral")) {
					cursorText2.SetActive (true);
				} else {
					cursorText2.SetActive (false);
				}
			} else {
				cursorText2.SetActive (false);
			}

			cursorText4.SetActive (false);
			if (mainGUI.agent.enforcer) {
				if (myPlayfieldObject != null) {
					if (myPlayfieldObject.playfieldObjectType == "Agent") {
						Agent myAgent = (Agent)myPlayfieldObject;
						if (!myAgent.statusEffects.IsInnocent (mainGUI.agent)) {
							if (!myAgent.dead) {
								cursorText4.SetActive (true);
								cursorTextString4.color = new Color32 (255, 155, 0, 255);
								if (cursorText2.activeSelf) {
									cursorTextString4.text = "\n\n(";
								} else {
									cursorTextString4.text = "\n(";
								}
								cursorTextString4.text += guiltyName + ")";
							}
						}
					}
				}
			}

			if (specificColor != 0) {
				cursorTextString.color = new Color32 (255, 225, 0, 255);
			}

			// The background is only switched on here, never off; HideCursorText turns it off.
			if (cursorTextString.text != string.Empty) {
				cursorTextBackground.SetActive (true);
			}
			// Forcing the layout rebuild makes rect.width reflect the text just assigned rather
			// than the previous layout pass.
			LayoutRebuilder.ForceRebuildLayoutImmediate (cursorTextRect);

			cursorTextBackgroundRect.localPosition = new Vector2 (cursorTextRect.localPosition.x - 17, 8);

			float myWidth = cursorTextRect.rect.width;
			float myHeight = 54.5f;
			if (cursorTextString.text.Contains ("\n")) {
				myHeight += 44;
			}
			if (cursorText2.activeSelf) {
				LayoutRebuilder.ForceRebuildLayoutImmediate (cursorTextRect2);
				if (cursorTextRect2.rect.width > myWidth) {
					myWidth = cursorTextRect2.rect.width;
				}
				myHeight += 44;
			}
			if (cursorText4.activeSelf) {
				LayoutRebuilder.ForceRebuildLayoutImmediate(cursorTextRect4);
				if (cursorTextRect4.rect.width > myWidth) {
					myWidth = cursorTextRect4.rect.width;
				}
				myHeight += 44;
			}
			cursorTextBackgroundRect.sizeDelta = new Vector2 (myWidth * 0.5f + 30, myHeight);
		}
	}

	/// <summary>
	/// Leaves cursorText3, the targeting label, alone; HideTarget owns that one.
	/// </summary>
	public void HideCursorText () {
		cursorText.SetActive (false);
		cursorText2.SetActive (false);
		cursorText4.SetActive (false);
		cursorTextBackground.SetActive (false);
	}

	/// <summary>
	/// Builds the suffix for syringes, cocktails and single keys. Example: a Syringe whose first
	/// content is identified gives " (" + localized name + ")" as a title, "????" when
	/// unidentified, and "Empty" with no contents. A key stack of exactly one with contents gives "
	/// (" + object name + ")".
	/// </summary>
	public string AddSyringeText (InvItem item, bool isTitle) {
		string myText = string.Empty;
		if (item.invItemName == "Syringe" || item.invItemName == "Cocktail") {
			if (isTitle) {
				myText += " (";
			}
			if (item.contents.Count > 0) {
				if (gc.syringesIdentified.Contains(item.contents[0]) || mainGUI.agent.statusEffects.hasTrait ("IdentifyScience") || item.identifiedContents) {	// first syringe color unlocked the name, otherwise they're question
					myText += gc.nameDB.GetName (item.contents [0], "StatusEffect");
				} else {
					myText += "????";
				}
			} else {
				myText += "Empty";
			}
			if (isTitle) {
				myText += ")";
			}
		}
		if (item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination") {
			if (item.invItemCount == 1 && item.contents.Count > 0) {
				myText += " (";
				myText += gc.nameDB.GetName (item.contents [0], "Object");
				myText += ")";
			}
		}

		return myText;
	}

	/// <summary>
	/// Only Syringe gives a duration; a Cocktail returns 0, and ShowTooltip then omits its time
	/// line.
	/// </summary>
	public int AddSyringeTime (InvItem item) {
		if (item.invItemName == "Syringe") {
			if (item.contents.Count > 0) {
				// A content counts as known if it was identified game-wide, the agent has the
				// IdentifyScience trait, or this item is flagged as identified; unknown contents
				// return 0, so no time line is shown.
				if (gc.syringesIdentified.Contains(item.contents[0]) || mainGUI.agent.statusEffects.hasTrait ("IdentifyScience") || item.identifiedContents) {	// first syringe color unlocked the name, otherwise they're question
					return mainGUI.agent.statusEffects.GetStatusEffectTime (item.contents [0]);
				}
			}
		}
		return 0;
	}

	public void ShowTooltip (Vector3 toolPosition, InvSlot invSlot) {
		ShowTooltip (toolPosition, invSlot, null);
	}

	/// <summary>
	/// Fills the tooltip for a slot, in order of priority: the agent in the slot, then the object,
	/// then the item. With no slot, a button name is forwarded to the world-space GUI; with
	/// neither, the tooltip is cleared. Later blocks in the item branch overwrite the action lines
	/// of earlier ones, so the last matching rule wins.
	/// </summary>
	public void ShowTooltip (Vector3 toolPosition, InvSlot invSlot, string buttonName) {
		InvItem item = null;
		Agent tempAgent = null;
		ObjectReal tempObject = null;
		// 0 writes the screen tooltip and 1 the world-space one. 1 is used only for a
		// non-keyboard, non-co-op player hovering a Chest or NPCChest slot.
		int tooltipSetter = 0;
		if (invSlot != null) {
			item = invSlot.item;
			tempAgent = invSlot.slotAgent;
			tempObject = invSlot.slotObject;
			tooltipInvslot = invSlot;
			tooltip.SetActive (true);
			if (mainGUI.agent.controllerType != "Keyboard" && !gc.coopMode) {	// all but coop should have worldspace gui for chest tooltip
				if (invSlot.slotType == "Chest" || invSlot.slotType == "NPCChest") {
					tooltipSetter = 1;
				}
			}
		} else {
			if (mainGUI.agent.controllerType == "Keyboard") {
				tooltip.SetActive (true);
			}
			tooltip.SetActive (true);
		}

		// Default icon state for controllers: only the drop icon is on, until a branch below
		// decides otherwise.
		if (mainGUI.agent.controllerType != "Keyboard") {
			tooltipButtonImageGo [tooltipSetter].SetActive (false);
			tooltipButtonImage2Go [tooltipSetter].SetActive (false);
			tooltipButtonImage3Go [tooltipSetter].SetActive (true);
		}

		if (tempAgent != null) {
			tooltipText0[tooltipSetter].text = tempAgent.agentRealName;
			tooltipText1[tooltipSetter].text = tempAgent.description;
			tooltipText2[tooltipSetter].text = string.Empty;
			tooltipButtonImage3Go [tooltipSetter].SetActive (false);
		} else if (tempObject != null) {
			tooltipText0[tooltipSetter].text = tempObject.objectRealRealName;
			tooltipText1[tooltipSetter].text = tempObject.description;
			tooltipText2[tooltipSetter].text = string.Empty;
			tooltipText3[tooltipSetter].text = string.Empty;
			tooltipText4[tooltipSetter].text = string.Empty;
			tooltipButtonImage3Go [tooltipSetter].SetActive (false);
		} else if (invSlot != null) {
			// An empty slot blanks all five lines and icons and returns before any item field is
			// read.
			if (item == null) {
				tooltipText0[tooltipSetter].text = string.Empty;
				tooltipText1[tooltipSetter].text = string.Empty;
				tooltipText2[tooltipSetter].text = string.Empty;
				tooltipText3[tooltipSetter].text = string.Empty;
				tooltipText4[tooltipSetter].text = string.Empty;
				tooltipButtonImageGo [tooltipSetter].SetActive (false);
				tooltipButtonImage2Go [tooltipSetter].SetActive (false);
				tooltipButtonImage3Go [tooltipSetter].SetActive (false);
				return;
			}
			// The title gains the syringe or key suffix; a missing description shows the literal
			// "(Description)".
			tooltipText0[tooltipSetter].text = item.invItemRealName;
			tooltipText0[tooltipSetter].text += AddSyringeText (item, true);
			if (item.invItemDescription != null) {
				tooltipText1[tooltipSetter].text = item.invItemDescription;
			} else {
				tooltipText1[tooltipSetter].text = "(Description)";
			}
			// Weapons add one stat block by type: ammo as count/maxAmmo, durability as count% plus
			// base damage, or the count for thrown weapons.
			if (item.isWeapon) {
				tooltipText1[tooltipSetter].text += "\n";
				if (item.itemType == "WeaponProjectile") {
					tooltipText1[tooltipSetter].text += "\n<color=cyan>" + ammoName + ":</color> " + item.invItemCount + "/" + item.maxAmmo;
				} else if (item.itemType == "WeaponMelee") {
					tooltipText1[tooltipSetter].text += "\n<color=cyan>" + durabilityName + ":</color> " + item.invItemCount + "%";
					tooltipText1[tooltipSetter].text += "\n<color=cyan>" + baseDamageName + ":</color> " + item.meleeDamage;
				} else if (item.itemType == "WeaponThrown") {
					tooltipText1[tooltipSetter].text += "\n<color=cyan>" + countName + ":</color> " + item.invItemCount;
				}
				if (item.contents.Count > 0) {
					// Water pistol contents are listed in the description and also appended to the
					// title, one " (name)" or " (????)" per content. Other weapons list their
					// contents as add-on item names.
					if (item.invItemName == "WaterPistol") {
						tooltipText1[tooltipSetter].text += "\n<color=cyan>" + contentsName + ":</color>";
						int i = 0;
						foreach (string myContent in item.contents) {
							if (i > 0) {
								tooltipText1[tooltipSetter].text += ", ";
							} else {
								tooltipText1[tooltipSetter].text += " ";
							}
							if (gc.syringesIdentified.Contains(myContent) || mainGUI.agent.statusEffects.hasTrait ("IdentifyScience") || item.identifiedContents) {	// first syringe color unlocked the name, otherwise they're question
								string myContentText = gc.nameDB.GetName (myContent, "StatusEffect");
								tooltipText0[tooltipSetter].text += " (" + myContentText + ")";
								tooltipText1[tooltipSetter].text += myContentText;
							} else {
								tooltipText0[tooltipSetter].text += " (????)";
								tooltipText1[tooltipSetter].text += "????";
							}
							i++;
						}
					} else {
						tooltipText1[tooltipSetter].text += "\n<color=cyan>" + addOnsName + ":</color>";
						int i = 0;
						foreach (string myContent in item.contents) {
							if (i > 0) {
								tooltipText1[tooltipSetter].text += ", ";
							} else {
								tooltipText1[tooltipSetter].text += " ";
							}
							tooltipText1[tooltipSetter].text += gc.nameDB.GetName (myContent, "Item");
							i++;
						}
					}
				}
				// A usable weapon in the player's own slots offers equip or unequip, toolbar
				// assignment and drop. In any other slot only the drop line stays.
				if (item.invItemCount > 0) {
					if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar") {
						if (!item.equipped) {
							if (mainGUI.agent.controllerType == "Keyboard") {
								tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipEquipKey", "Interface");
								tooltipText3[tooltipSetter].text = assignToToolbar;
								tooltipText4[tooltipSetter].text = dropItem;
							} else {
								tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipEquipJoy", "Interface");
								tooltipText3[tooltipSetter].text = assignToToolbar;
								tooltipText4[tooltipSetter].text = dropItem;
								tooltipButtonImageGo [tooltipSetter].SetActive (true);
								tooltipButtonImage2Go [tooltipSetter].SetActive (true);
								tooltipButtonImage3Go [tooltipSetter].SetActive (true);
							}
						} else {
							if (mainGUI.agent.controllerType == "Keyboard") {
								tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipUnEquipKey", "Interface");
								tooltipText3[tooltipSetter].text = assignToToolbar;
								tooltipText4[tooltipSetter].text = dropItem;
							} else {
								tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipUnEquipJoy", "Interface");
								tooltipText3[tooltipSetter].text = assignToToolbar;
								tooltipText4[tooltipSetter].text = dropItem;
								tooltipButtonImageGo [tooltipSetter].SetActive (true);
								tooltipButtonImage2Go [tooltipSetter].SetActive (true);
								tooltipButtonImage3Go [tooltipSetter].SetActive (true);
							}
						}
					} else {
						tooltipText2[tooltipSetter].text = string.Empty;	// chest
						tooltipText3[tooltipSetter].text = string.Empty;
						tooltipText4[tooltipSetter].text = dropItem;
					}
				} else if (item.itemType == "WeaponProjectile") {
					tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipWeaponNoAmmo", "Interface");
					tooltipText3[tooltipSetter].text = string.Empty;
					tooltipText4[tooltipSetter].text = dropItem;
					tooltipButtonImage2Go [tooltipSetter].SetActive (false);
				} else if (item.itemType == "WeaponMelee") {
					tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipWeaponRepairs", "Interface");
					tooltipText3[tooltipSetter].text = string.Empty;
					tooltipText4[tooltipSetter].text = dropItem;
					tooltipButtonImage2Go [tooltipSetter].SetActive (false);
				}
			} else if (item.isArmor || item.isArmorHead) {
				// Armor lists its contents as status-effect bonuses after a "Bonuses" header,
				// comma-separated.
				if (item.contents.Count > 0) {	//bonuses
					tooltipText1[tooltipSetter].text += "\n\n<color=cyan>" + bonusesName + ":</color>";
				}
				int i = 0;
				foreach (string myContent in item.contents) {
					if (i > 0) {
						tooltipText1[tooltipSetter].text += ", ";
					} else {
						tooltipText1[tooltipSetter].text += " ";
					}
					tooltipText1[tooltipSetter].text += gc.nameDB.GetName (myContent, "StatusEffect");
					i++;
				}
				if (item.invItemCount > 0) {
					if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar") {
						if (!item.equipped) {
							if (mainGUI.agent.controllerType == "Keyboard") {
								tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipEquipKey", "Interface");
								tooltipText3[tooltipSetter].text = assignToToolbar;
								tooltipText4[tooltipSetter].text = dropItem;
							} else {
								tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipEquipJoy", "Interface");
								tooltipText3[tooltipSetter].text = assignToToolbar;
								tooltipText4[tooltipSetter].text = dropItem;
								tooltipButtonImageGo [tooltipSetter].SetActive (true);
								tooltipButtonImage2Go [tooltipSetter].SetActive (true);
								tooltipButtonImage3Go [tooltipSetter].SetActive (true);
							}
						} else {
							if (mainGUI.agent.controllerType == "Keyboard") {
								tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipUnEquipKey", "Interface");
								tooltipText3[tooltipSetter].text = assignToToolbar;
								tooltipText4[tooltipSetter].text = dropItem;
							} else {
								tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipUnEquipJoy", "Interface");
								tooltipText3[tooltipSetter].text = assignToToolbar;
								tooltipText4[tooltipSetter].text = dropItem;
								tooltipButtonImageGo [tooltipSetter].SetActive (true);
								tooltipButtonImage2Go [tooltipSetter].SetActive (true);
								tooltipButtonImage3Go [tooltipSetter].SetActive (true);
							}
						}
					} else {
						tooltipText2[tooltipSetter].text = string.Empty;
						tooltipText3[tooltipSetter].text = string.Empty;
						tooltipText4[tooltipSetter].text = dropItem;
					}
				} else {
					// Armor with a count of 0 shows the repair hint. The drop line is left as set
					// earlier in the call.
					tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipItemRepairs", "Interface");
					tooltipText3[tooltipSetter].text = string.Empty;
					tooltipButtonImage2Go [tooltipSetter].SetActive (false);
				}
			} else if (item.itemType == "Consumable" || item.Categories.Contains ("Usable") || item.itemType == "Food") {
				if (item.itemType == "Consumable" || item.itemType == "Food") {
					tooltipText1[tooltipSetter].text += "\n";

					// Example: healthChange -5 appends " -5 Health", while +12 appends " +12
					// Health". The Bonuses header appears when there is a health change, a status
					// effect, or the item is a Syringe or Cocktail.
					int healthChange = item.itemFunctions.DetermineHealthChange (item, mainGUI.agent);
					if (healthChange != 0 || (item.statusEffect != string.Empty && item.statusEffect != null) || item.invItemName == "Syringe" || item.invItemName == "Cocktail") {
						tooltipText1[tooltipSetter].text += "\n<color=cyan>" + bonusesName + ":</color>";
					}
					string syringeText = AddSyringeText (item, false);	//non title slightly different formatting string
					if (syringeText != string.Empty) {
						tooltipText1[tooltipSetter].text += " " + syringeText;
					}
					if (healthChange > 0) {
						tooltipText1[tooltipSetter].text += " +" + healthChange + " Health";
					} else if (healthChange < 0) {
						tooltipText1[tooltipSetter].text += " -" + (-healthChange) + " Health";
					}
					if (item.statusEffect != string.Empty && item.statusEffect != null) {
						tooltipText1[tooltipSetter].text += " " + gc.nameDB.GetName (item.statusEffect, "StatusEffect");
					}
					if ((item.statusEffect != null && item.statusEffect != string.Empty)) {
						int statusEffectTime = mainGUI.agent.statusEffects.GetStatusEffectTime (item.statusEffect);
						// A duration of 9999 is shown as the localized "infinite" word instead of
						// a number of seconds.
						if (statusEffectTime == 9999) {
							tooltipText1[tooltipSetter].text += "\n<color=cyan>" + timeName + ":</color> " + infiniteName;
						} else {
							tooltipText1[tooltipSetter].text += "\n<color=cyan>" + timeName + ":</color> " + statusEffectTime + " " + secondsName;
						}
					} else if (item.invItemName == "Syringe" || item.invItemName == "Cocktail") {
						int statusEffectTime = AddSyringeTime (item);
						if (statusEffectTime == 9999) {
							tooltipText1[tooltipSetter].text += "\n<color=cyan>" + timeName + ":</color> " + infiniteName;
						} else if (statusEffectTime != 0) {
							tooltipText1[tooltipSetter].text += "\n<color=cyan>" + timeName + ":</color> " + statusEffectTime + " " + secondsName;
						}
					}
				}
				if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar") {
					if (mainGUI.agent.controllerType == "Keyboard") {
						tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipUseKey", "Interface");
						tooltipText3[tooltipSetter].text = assignToToolbar;
						tooltipText4[tooltipSetter].text = dropItem;
					} else {
						tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipUseJoy", "Interface");
						tooltipText3[tooltipSetter].text = assignToToolbar;
						tooltipText4[tooltipSetter].text = dropItem;
						tooltipButtonImageGo [tooltipSetter].SetActive (true);
						tooltipButtonImage2Go [tooltipSetter].SetActive (true);
						tooltipButtonImage3Go [tooltipSetter].SetActive (true);
					}
				} else {
					tooltipText2[tooltipSetter].text = string.Empty;
					tooltipText3[tooltipSetter].text = string.Empty;
					tooltipText4[tooltipSetter].text = dropItem;
				}
			} else if (item.itemType == "Combine") {
				if (invSlot.slotType == "Player" || invSlot.slotType == "Toolbar") {
					if (mainGUI.agent.controllerType == "Keyboard") {
						tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipCombineKey", "Interface");
						tooltipText3[tooltipSetter].text = string.Empty;
						tooltipText4[tooltipSetter].text = dropItem;
					} else {
						tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipCombineJoy", "Interface");
						tooltipText3[tooltipSetter].text = string.Empty;
						tooltipText4[tooltipSetter].text = dropItem;
						tooltipButtonImageGo [tooltipSetter].SetActive (true);
						tooltipButtonImage2Go [tooltipSetter].SetActive (false);
						tooltipButtonImage3Go [tooltipSetter].SetActive (true);
					}
				} else {
					tooltipText2[tooltipSetter].text = string.Empty;
					tooltipText3[tooltipSetter].text = string.Empty;
					tooltipText4[tooltipSetter].text = dropItem;
				}
			} else {
				tooltipText2[tooltipSetter].text = string.Empty;
				tooltipText3[tooltipSetter].text = string.Empty;
				tooltipText4[tooltipSetter].text = dropItem;
			}

			// Slot-type rules run after the category rules and replace their action lines. A chest
			// offers take, an NPC chest offers buy unless the item is a quest item, Money or worth
			// 0, and a use-on slot shows the action only when its sprite is the can-use box.
			if (invSlot.slotType == "Chest") {
				if (mainGUI.agent.controllerType == "Keyboard") {
					tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipTakeKey", "Interface");
				} else {
					tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipTakeJoy", "Interface");
					tooltipButtonImageGo [tooltipSetter].SetActive (true);
					tooltipButtonImage2Go [tooltipSetter].SetActive (false);
					tooltipButtonImage3Go [tooltipSetter].SetActive (false);
				}
				tooltipText3[tooltipSetter].text = string.Empty;
				tooltipText4[tooltipSetter].text = string.Empty;
			} else if (invSlot.slotType == "NPCChest") {
				bool npcCanBuy = true;
				if (invSlot.item != null) {
					if (invSlot.item.questItem || invSlot.item.invItemName == "Money" || invSlot.item.itemValue == 0) {
						npcCanBuy = false;
					}
				}
				if (npcCanBuy) {
					if (mainGUI.agent.controllerType == "Keyboard") {
						tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipBuyKey", "Interface");
					} else {
						tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipBuyJoy", "Interface");
						tooltipButtonImageGo [tooltipSetter].SetActive (true);
						tooltipButtonImage2Go [tooltipSetter].SetActive (false);
						tooltipButtonImage3Go [tooltipSetter].SetActive (false);
					}
					tooltipText3[tooltipSetter].text = string.Empty;
					tooltipText4[tooltipSetter].text = string.Empty;
				} else {
					if (mainGUI.agent.controllerType != "Keyboard") {
						tooltipButtonImageGo [tooltipSetter].SetActive (false);
						tooltipButtonImage2Go [tooltipSetter].SetActive (false);
						tooltipButtonImage3Go [tooltipSetter].SetActive (false);
					}
					tooltipText2[tooltipSetter].text = string.Empty;
					tooltipText3[tooltipSetter].text = string.Empty;
					tooltipText4[tooltipSetter].text = string.Empty;
				}
			} else if (invSlot.slotType == "UseOn" && invSlot.myImage.sprite == invSlot.invBoxCanUse) {				
				if (mainGUI.agent.controllerType == "Keyboard") {
					tooltipText2[tooltipSetter].text = clickTo + " " + gc.nameDB.GetName (useOnType, "Interface");
				} else {
					tooltipText2[tooltipSetter].text = gc.nameDB.GetName (useOnType, "Interface");
					tooltipButtonImageGo [tooltipSetter].SetActive (true);
					tooltipButtonImage2Go [tooltipSetter].SetActive (false);
					tooltipButtonImage3Go [tooltipSetter].SetActive (false);
				}
				tooltipText3[tooltipSetter].text = string.Empty;
				tooltipText4[tooltipSetter].text = string.Empty;
			} else if (invSlot.slotType == "UseOn") {
				tooltipText3[tooltipSetter].text = string.Empty;
				tooltipText4[tooltipSetter].text = string.Empty;
				tooltipButtonImageGo [tooltipSetter].SetActive (false);
				tooltipButtonImage2Go [tooltipSetter].SetActive (false);
				tooltipButtonImage3Go [tooltipSetter].SetActive (false);
			}
			// Items flagged cantDrop lose the drop line and its icon whatever was set above.
			if (item.cantDrop) {
				tooltipText4[tooltipSetter].text = string.Empty;
				tooltipButtonImage3Go [tooltipSetter].SetActive (false);
			}

			// While targeting with the keyboard, or dragging with a controller, only the combine
			// hint can remain, and only while the cursor or dragged icon shows a valid target.
			if (mainGUI.agent.controllerType == "Keyboard" && mainGUI.targetItem != null) {
				if (cursorHighlight) {
					tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipCombineKey2", "Interface");
				} else {
					tooltipText2[tooltipSetter].text = string.Empty;
				}
				tooltipText3[tooltipSetter].text = string.Empty;
				tooltipText4[tooltipSetter].text = string.Empty;
			} else if (mainGUI.agent.controllerType != "Keyboard" && draggedInvItem != null) {
				if (draggedItemImage.sprite == targetHighlightSprite) {
					tooltipText2[tooltipSetter].text = gc.nameDB.GetName ("TooltipCombineJoy", "Interface");
					tooltipButtonImageGo [tooltipSetter].SetActive (true);
					tooltipButtonImage2Go [tooltipSetter].SetActive (false);
					tooltipButtonImage3Go [tooltipSetter].SetActive (false);
				} else {
					tooltipText2[tooltipSetter].text = string.Empty;
					tooltipButtonImageGo [tooltipSetter].SetActive (false);
					tooltipButtonImage2Go [tooltipSetter].SetActive (false);
					tooltipButtonImage3Go [tooltipSetter].SetActive (false);
				}
				tooltipText3[tooltipSetter].text = string.Empty;
				tooltipText4[tooltipSetter].text = string.Empty;
			}

			// While either player's quest sheet is open, the drop option is removed.
			if (gc.mainGUI.openedQuestSheet) {	// don't give the option to drop the items
				tooltipText4[tooltipSetter].text = string.Empty;
				tooltipButtonImage3Go [tooltipSetter].SetActive (false);
			} else if (gc.coopMode && gc.mainGUI2.openedQuestSheet) {
				tooltipText4[tooltipSetter].text = string.Empty;
				tooltipButtonImage3Go [tooltipSetter].SetActive (false);
			}

			// When gameplay buttons are blocked for this player (index isPlayer - 1), all action
			// lines and icons are cleared, leaving only the title and description.
			if (gc.playerControl.cantPressGameplayButtonsP [mainGUI.agent.isPlayer - 1] == 1) {
				tooltipText2[tooltipSetter].text = string.Empty;
				tooltipText3[tooltipSetter].text = string.Empty;
				tooltipText4[tooltipSetter].text = string.Empty;
				tooltipButtonImageGo [tooltipSetter].SetActive (false);
				tooltipButtonImage2Go [tooltipSetter].SetActive (false);
				tooltipButtonImage3Go [tooltipSetter].SetActive (false);
			}

		} else if (buttonName != null) {
			if (buttonName == "ObjectButton1") {
				worldSpaceGUI.EnteredButton (1);
			} else if (buttonName == "ObjectButton2") {
				worldSpaceGUI.EnteredButton (2);
			} else if (buttonName == "ObjectButton3") {
				worldSpaceGUI.EnteredButton (3);
			} else if (buttonName == "ObjectButton4") {
				worldSpaceGUI.EnteredButton (4);
			}
		} else {
			tooltipText0[tooltipSetter].text = string.Empty;
			tooltipText1[tooltipSetter].text = string.Empty;
			tooltipText2[tooltipSetter].text = string.Empty;
			tooltipText3[tooltipSetter].text = string.Empty;
			tooltipText4[tooltipSetter].text = string.Empty;

			tooltipButtonImageGo [tooltipSetter].SetActive (false);
			tooltipButtonImage2Go [tooltipSetter].SetActive (false);
			tooltipButtonImage3Go [tooltipSetter].SetActive (false);

			return;
		}
	}

	/// <summary>
	/// Only deactivates the tooltips when the quest sheet is open or the player uses a keyboard.
	/// Controller tooltips otherwise stay active and are moved away by SetTooltipPosition.
	/// </summary>
	public void HideTooltip () {
		if (mainGUI.openedQuestSheet || mainGUI.agent.controllerType == "Keyboard") {
			tooltip.SetActive (false);
			tooltipWorldSpace.SetActive (false);
		}
		if (gc.coopMode && gc.mainGUI2.openedQuestSheet) {
			tooltip.SetActive (false);
			tooltipWorldSpace.SetActive (false);
		}
	}

	/// <summary>
	/// Keyboard drags show the item's icon and controller drags show the Target sprite. Any open
	/// object-button interaction is stopped, and outside co-op the game time scale drops to 0.2
	/// until HideDraggedItem.
	/// </summary>
	public void ShowDraggedItem (InvItem item) {
		draggedItem.SetActive (true);
		invBackground.SetActive (true);
		if (mainGUI.agent.controllerType == "Keyboard") {
			draggedItemImage.sprite = item.itemIcon;
		} else {
			draggedItemImage.sprite = (Sprite)Resources.Load ("Target", typeof(Sprite));
		}
		draggedInvItem = item;
		if (worldSpaceGUI.openedObjectButtons) {
			if (mainGUI.agent.interactionHelper.interactionObjectReal != null) {
				mainGUI.agent.interactionHelper.interactionObjectReal.StopInteraction ();
			} else if (mainGUI.agent.interactionHelper.interactionAgent != null) {
				mainGUI.agent.interactionHelper.interactionAgent.StopInteraction ();
			}
		}
		if (!gc.coopMode) {
			gc.mainTimeScale = 0.2f;
		}
	}

	/// <summary>
	/// For keyboard, tries to put the item into an empty inventory slot and drops it in the world
	/// if that fails. Either way the drag ends and an attack guard is set. Controllers just end the
	/// drag.
	/// </summary>
	public void PutDraggedItemBack () {	// put it back in the box it came from
		if (mainGUI.agent.controllerType == "Keyboard") {
			if (draggedInvItem != null) {
				if (!database.AddItemAtEmptySlot (draggedInvItem, false, true)) {
					database.DropItem (draggedInvItem);
					HideDraggedItem ();
				} else {
					HideDraggedItem ();
				}
				justPressedAttackOnInterface = true;	// prevent throwing item right away
				HideCursorText ();
			}
		} else {
			HideDraggedItem ();
		}
	}

	/// <summary>
	/// Clears the drag state and blanks the cursor label. The normal time scale comes back only if
	/// MainGUI.CanSpeedUp allows it.
	/// </summary>
	public void HideDraggedItem () {
		draggedItem.SetActive (false);
		invBackground.SetActive (false);
		draggedInvItem = null;
		ShowCursorText (string.Empty);
		if (mainGUI.CanSpeedUp ()) {
			gc.mainTimeScale = gc.selectedTimeScale;
		}
	}

	public void HideThrownItem () {
		thrownItem = null;
		if (mainGUI.CanSpeedUp ()) {
			gc.mainTimeScale = gc.selectedTimeScale;
		}
	}

	/// <summary>
	/// Toggles targeting: pressing the same item again cancels it (with a sound unless it is a
	/// Combine item), while another item starts targeting through that item's own interface.
	/// </summary>
	public void ShowOrHideTarget (InvItem item) {
		if (mainGUI.targetItem == item) {
			mainGUI.invInterface.HideTarget ();
			if (item.itemType != "Combine") {
				gc.audioHandler.Play (mainGUI.agent, "BeginCombine");
			}
		} else {
			item.invInterface.ShowTarget (item);
		}
	}

	/// <summary>
	/// A Combine item labels the cursor "Combine" and keeps or opens the inventory. Any other item
	/// clears all open interfaces and labels the cursor with "Verb" + item name.
	/// </summary>
	public void ShowTarget (InvItem item) {	// show target when clicking on combine boxes

		if (item.itemType == "Combine") {	// wrench on the targeted object
			cursorTextString3.text = gc.nameDB.GetName ("Combine", "Interface");
			if (!mainGUI.openedInventory) {	// only used for keyboard, because the controller can access other stuff at the same time.
				mainGUI.ShowInventory ();			
			}
		} else {
			gc.audioHandler.Play (mainGUI.agent, "BeginCombine");
			mainGUI.HideEverything ();	// we want to target with this, not something else that's opened
			mainGUI.agent.worldSpaceGUI.HideEverything ();	// also hide world space gui stuff
			cursorTextString3.text = gc.nameDB.GetName ("Verb" + item.invItemName, "Interface");
		}
		HideThrownItem (); // if we went straight from throwing to combining...
		cursorText3.SetActive (true);
		mainGUI.showingTarget = true;
		// The shared target marker is placed at the agent, turned to the agent's facing minus 90°,
		// and moved 2 units forward, the same placement the Throw button uses.
		mainGUI.agent.target.tr.position = new Vector3 (mainGUI.agent.tr.position.x, mainGUI.agent.tr.position.y, mainGUI.agent.target.tr.position.z);
		mainGUI.agent.target.tr.rotation = Quaternion.Euler (0, 0, mainGUI.agent.tr.eulerAngles.z - 90);
		mainGUI.agent.target.movement.MoveForwardTransform (2);
		mainGUI.targetItem = item;
		mainGUI.agent.target.targetType = "Item";
		if (mainGUI.agent.worldSpaceGUI.intObject != null) {
			mainGUI.agent.worldSpaceGUI.intObject.GetComponent<PlayfieldObject> ().StopInteraction ();
		}
		// ShowTarget2 highlights every object and agent this item can be used on.
		ShowTarget2 ();

		if (!gc.coopMode) {
			gc.mainTimeScale = 0.2f;
		}
	}

	/// <summary>
	/// Object-based targeting (commands such as GoHere) uses targetType both as the marker's mode
	/// and as the cursor label key.
	/// </summary>
	public void ShowTarget (PlayfieldObject myObject, string myTargetType) {	// show target when clicking on combine boxes
		cursorText3.SetActive (true);
		mainGUI.showingTarget = true;
		mainGUI.agent.target.tr.position = new Vector3 (mainGUI.agent.tr.position.x, mainGUI.agent.tr.position.y, mainGUI.agent.target.tr.position.z);
		mainGUI.agent.target.tr.rotation = Quaternion.Euler (0, 0, mainGUI.agent.tr.eulerAngles.z - 90);
		mainGUI.agent.target.movement.MoveForwardTransform (2);
		mainGUI.targetObject = myObject;
		mainGUI.agent.target.targetType = myTargetType;

		cursorTextString3.text = gc.nameDB.GetName (myTargetType, "Interface");

		mainGUI.HideEverything ();	// we want to target with this, not something else that's opened
		if (mainGUI.agent.worldSpaceGUI.intObject != null) {
			mainGUI.agent.worldSpaceGUI.intObject.GetComponent<PlayfieldObject> ().StopInteraction ();
		}
		mainGUI.agent.worldSpaceGUI.HideEverything ();	// also hide world space gui stuff
		ShowTarget2 ();

		if (!gc.coopMode) {
			gc.mainTimeScale = 0.2f;
		}
	}

	/// <summary>
	/// For item targeting, first clears this player's use-with flag (index isPlayer - 1) on every
	/// sprite that exists, then highlights each ObjectReal and Agent the item's TargetObject
	/// accepts. Object targeting only highlights matches from playfieldObjectDic.
	/// </summary>
	public void ShowTarget2 () {
		if (mainGUI.targetItem != null) {
			foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic) {
				ObjectReal myObject = pair.Value;
				if (myObject.objectSprite != null) {	// player has been deactivated!
					myObject.objectSprite.useWithItem2 [mainGUI.agent.isPlayer - 1] = false;
				}
				if (mainGUI.targetItem.TargetObject (myObject, string.Empty)) {
					myObject.objectSprite.SetHighlight ("Target", mainGUI.agent);
				}
			}
			foreach (Agent myAgent in gc.agentList) {
				if (myAgent.objectSprite != null) {	// player has been deactivated!
					myAgent.objectSprite.useWithItem2 [mainGUI.agent.isPlayer - 1] = false;
				}
				if (mainGUI.targetItem.TargetObject (myAgent, string.Empty)) {
					myAgent.objectSprite.SetHighlight ("Target", mainGUI.agent);
				}
			}
		} else {	// targeting agent or object
			if (mainGUI.targetObject != null) {
				foreach (KeyValuePair<int, PlayfieldObject> pair in gc.playfieldObjectDic) {
					PlayfieldObject myObject = pair.Value;
					if (mainGUI.targetObject.TargetObject (myObject, string.Empty)) {
						myObject.objectSprite.SetHighlight ("Target", mainGUI.agent);
					}
				}
			}
		}
	}

	/// <summary>
	/// Ends any targeting: clears the MainGUI target fields (releasing the targeted object's
	/// commander), the highlight flags and this player's highlights on every playfield object.
	/// </summary>
	public void HideTarget () {
		cursorText3.SetActive (false);
		cursorTextBackground2.SetActive (false);
		mainGUI.showingTarget = false;
		mainGUI.targetItem = null;
		if (mainGUI.targetObject != null) {
			mainGUI.targetObject.commander = null;
		}
		mainGUI.targetObject = null;
		cursorHighlight = false;
		cursorHighlightTargetAnywhere = false;

		foreach (KeyValuePair<int, PlayfieldObject> pair in gc.playfieldObjectDic) {
			PlayfieldObject myObject = pair.Value;
			// The catch skips objects whose sprite data is missing, such as dropped items.
			try {	// if this is a dropped item, it may have no sprite
				if (myObject.objectSprite.bigHighlight [mainGUI.agent.isPlayer - 1] != "BigHighlightOff") {
					myObject.objectSprite.SetHighlight ("BigHighlightOff", mainGUI.agent);
				}
				myObject.objectSprite.useWithItem2 [mainGUI.agent.isPlayer - 1] = false;
			} catch {
			}
		}

		// Turning off this player's highlights can clear shared sprites, so a still-targeting
		// co-op partner has their highlights applied again.
		if (gc.coopMode) {	// we may want to show the other player's target...
			if (mainGUI.agent.isPlayer == 1) {
				if (gc.playerAgent2.mainGUI.showingTarget) {	// should show his!
					gc.playerAgent2.mainGUI.invInterface.ShowTarget2 ();
				}
			} else if (mainGUI.agent.isPlayer == 2) {
				if (gc.playerAgent.mainGUI.showingTarget) {	// should show his!
					gc.playerAgent.mainGUI.invInterface.ShowTarget2 ();
				}
			}
		}

		// Sets the attack guard, then restores the normal time scale when CanSpeedUp allows.
		justPressedAttackOnInterface = true;
		if (mainGUI.CanSpeedUp ()) {
			gc.mainTimeScale = gc.selectedTimeScale;
		}
	}

	/// <summary>
	/// Lets the command modes CauseRuckus, GoHere, AllGoHere and StandGuard pick a tile instead of
	/// an object. While the tile is reachable for the targeted agent the cursor is highlighted, and
	/// a press assigns the job and position. Any other mode only sets cursorHighlightTargetObjects.
	/// </summary>
	public void TargetAnywhere (Vector3 myPos, bool pressedButton) {	// allow item interface target to be on tiles, not just agents/objects
		cursorHighlightTargetObjects = true;
		if (mainGUI.targetObject != null) {
			if (mainGUI.agent.target.targetType == "CauseRuckus") {	// if true, we want to hide everything and turn this off
				cursorHighlightTargetObjects = false;
				// Ruckus requires SafeToWalk, while the go-here and guard modes use
				// PossibleToWalk.
				if (gc.tileInfo.SafeToWalk ((Agent)mainGUI.targetObject, myPos)) {	// check to see if agent can make it here
					cursorHighlight = true;
					cursorHighlightTargetAnywhere = true;
					if (pressedButton) {
						Agent myAgent = (Agent)mainGUI.targetObject;
						myAgent.job = "Ruckus";
						myAgent.assignedPos = myPos;
						gc.audioHandler.Play (myAgent, "AgentOK");
						HideTarget ();
					}
				} else {
					cursorHighlight = false;
					cursorHighlightTargetAnywhere = false;
				}
			} else if (mainGUI.agent.target.targetType == "GoHere" || mainGUI.agent.target.targetType == "AllGoHere") {	// if true, we want to hide everything and turn this off
				cursorHighlightTargetObjects = false;
				if (gc.tileInfo.PossibleToWalk ((Agent)mainGUI.targetObject, myPos)) {	// check to see if agent can make it here
					cursorHighlight = true;
					cursorHighlightTargetAnywhere = true;
					if (pressedButton) {
						bool doCloseThis = false;
						for (int i = 0; i < gc.agentList.Count; i++) {
							Agent myAgent = gc.agentList [i];
							bool sendAgent = false;
							if (mainGUI.agent.target.targetType == "AllGoHere") {
								// && binds tighter than ||, so an agent qualifies if its employer
								// or its commander is this player, and it must also pass
								// CanCommandStandGuard.
								if (myAgent.employer != null && myAgent.employer == mainGUI.agent || myAgent.commander != null && myAgent.commander == mainGUI.agent) {
									if (myAgent.CanCommandStandGuard (myAgent, mainGUI.agent)) {
										sendAgent = true;
									}
								}
							} else if (myAgent == (Agent)mainGUI.targetObject) {	// just this guy
								sendAgent = true;
							}

							if (sendAgent) {	// we found one, let's go to it...
								myAgent.job = "GoHere";
								myAgent.jobBig = "GoHere";
								myAgent.assignedPos = myPos;
								// Every sent agent gets the job, but only the directly targeted
								// agent plays the acknowledgement sound. Targeting ends only if at
								// least one agent was sent.
								if (myAgent == (Agent)mainGUI.targetObject) {
									gc.audioHandler.Play (myAgent, "AgentOK");
								}
								doCloseThis = true;
							}
						}
						if (doCloseThis) {
							HideTarget ();
						}
					}
				} else {
					cursorHighlight = false;
					cursorHighlightTargetAnywhere = false;
				}
			} else if (mainGUI.agent.target.targetType == "StandGuard") {	// if we hit a tile, we're done with either this agent, or all agents with corresponding stats...
				cursorHighlightTargetObjects = false;
				if (gc.tileInfo.PossibleToWalk ((Agent)mainGUI.targetObject, myPos)) {	// check to see if agent can make it here
					cursorHighlight = true;
					cursorHighlightTargetAnywhere = true;
					if (pressedButton) {
						Agent myAgent = (Agent)mainGUI.targetObject;
						myAgent.job = "GoHere";
						myAgent.jobBig = "GoHere";
						myAgent.assignedPos = myPos;
						gc.audioHandler.Play (myAgent, "AgentOK");
						HideTarget ();
					}
				} else {
					cursorHighlight = false;
					cursorHighlightTargetAnywhere = false;
				}
			}
		}
	}

	/// <summary>
	/// Looks the item up by reference to get its inventory index, then shows the buttons at the
	/// item's own slotNum; nothing happens if the item is not in the list.
	/// </summary>
	public void ShowItemButtons (InvItem myItem) {	// for toolbar slots...
		for (int j = 0; j < database.InvItemList.Count; j++) {	// just need the slot number...
			if (myItem == database.InvItemList [j]) {
				ShowItemButtons (j, myItem.slotNum);
				break;
			}
		}
	}

	public void ShowItemButtons (int slotNum) {
		ShowItemButtons (slotNum, slotNum);
	}

	/// <summary>
	/// slotNum indexes database.InvItemList and sortedSlotNum indexes Slots for placement. Child 1
	/// always holds the single main action (equip/unequip, use, or no-use), so Drop, Throw and
	/// Combine always land on children 2, 3 and 4 and list entries 1, 2 and 3.
	/// </summary>
	public void ShowItemButtons (int slotNum, int sortedSlotNum) {
		int i = 1;
		itemButtonSlot = slotNum;
		itemButtons.SetActive (true);
		mainGUI.openedItemButtons = true;
		StartCoroutine (mainGUI.ShowInterfaceAnim ("ItemButtons"));

		itemButtons.transform.GetChild (0).gameObject.SetActive (true);

		InvItem item = database.InvItemList [slotNum];

		if (item.isWeapon) {
			itemButtons.transform.GetChild (i).gameObject.SetActive (true);
			if (!item.equipped) {
				itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Equip", "Interface");
				ItemButtonList [i - 1].buttonName = "EquipWeapon";
			} else {
				itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Unequip", "Interface");
				ItemButtonList [i - 1].buttonName = "UnequipWeapon";
			}
			ItemButtonList [i - 1].slotNum = slotNum;
			i++;
		} else if (item.isArmor) {
			itemButtons.transform.GetChild (i).gameObject.SetActive (true);
			if (!item.equipped) {
				itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Equip", "Interface");
				ItemButtonList [i - 1].buttonName = "EquipArmor";
			} else {
				itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Unequip", "Interface");
				ItemButtonList [i - 1].buttonName = "UnequipArmor";
			}
			ItemButtonList [i - 1].slotNum = slotNum;
			i++;
		} else if (item.isArmorHead) {
			itemButtons.transform.GetChild (i).gameObject.SetActive (true);
			if (!item.equipped) {
				itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Equip", "Interface");
				ItemButtonList [i - 1].buttonName = "EquipArmorHead";
			} else {
				itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Unequip", "Interface");
				ItemButtonList [i - 1].buttonName = "UnequipArmorHead";
			}
			ItemButtonList [i - 1].slotNum = slotNum;
			i++;
		} else if (item.itemType == "Consumable" || item.Categories.Contains ("Usable") || item.itemType == "Food") {
			itemButtons.transform.GetChild (i).gameObject.SetActive (true);
			itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Use", "Interface");
			ItemButtonList [i - 1].buttonName = "Use";
			ItemButtonList [i - 1].slotNum = slotNum;
			i++;
		} else {
			itemButtons.transform.GetChild (i).gameObject.SetActive (true);
			itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("NoUse", "Interface");
			ItemButtonList [i - 1].buttonName = "NoUse";
			ItemButtonList [i - 1].slotNum = slotNum;
			i++;
		}

		itemButtons.transform.GetChild (i).gameObject.SetActive (true);
		itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Drop", "Interface");
		ItemButtonList [i - 1].buttonName = "Drop";
		ItemButtonList [i - 1].slotNum = slotNum;
		i++;

		itemButtons.transform.GetChild (i).gameObject.SetActive (true);
		itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Throw", "Interface");
		ItemButtonList [i - 1].buttonName = "Throw";
		ItemButtonList [i - 1].slotNum = slotNum;
		i++;

		itemButtons.transform.GetChild (i).gameObject.SetActive (true);
		itemButtons.transform.GetChild (i).gameObject.transform.GetChild (0).GetComponent<Text> ().text = gc.nameDB.GetName ("Combine", "Interface");
		ItemButtonList [i - 1].buttonName = "Combine";
		ItemButtonList [i - 1].slotNum = slotNum;

		// The button panel is moved onto the slot, and controller focus goes to the first action
		// button.
		Vector3 myPos = new Vector3 ((Slots [sortedSlotNum]).transform.position.x, (Slots [sortedSlotNum]).transform.position.y, (Slots [sortedSlotNum]).transform.position.z);
		itemButtons.transform.position = myPos;
		mainGUI.curSelected = itemButtons.transform.GetChild(1).GetComponent<Selectable>();
	}

	/// <summary>
	/// Before loading completes, the buttons are hidden at once. After that, the hide animation is
	/// started once, guarded by justClosedItemButtons. Focus then returns to the last selected
	/// slot.
	/// </summary>
	public void HideItemButtons () {
		mainGUI.openedItemButtons = false;
		if (!gc.loadComplete) {	// hide without anim
			foreach (Transform child in itemButtons.transform) {
				child.gameObject.SetActive (false);
			}
			itemButtons.SetActive (false);
		} else {
			if (!mainGUI.justClosedItemButtons) {
				mainGUI.justClosedItemButtons = true;
				StartCoroutine (mainGUI.HideInterfaceAnim ("ItemButtons"));
			}
		}
		for (int i = 0; i < 3; i++) {
			ItemButtonList [i] = new ItemButton ();
		}
		try {
		mainGUI.curSelected = mainGUI.lastSelectedSlot;
		} catch {

		}
	}

	/// <summary>
	/// buttonNum is 1-based and maps to ItemButtonList[buttonNum - 1]. The action runs, then the
	/// buttons close, and a controller player gets justPressedInteract unless the game pauses on
	/// menus.
	/// </summary>
	public void PressedItemButton (int buttonNum) {	// want to close slot buttons afterwards - pretty much everything action needs to close them afterwards					
		ItemButton itemButton = ItemButtonList [buttonNum - 1];
		InvItem item = database.InvItemList [itemButton.slotNum];
		int slotNum = itemButton.slotNum;
		if (itemButton.buttonName == "EquipWeapon") {
			database.EquipWeapon (item);
		} else if (itemButton.buttonName == "UnequipWeapon") {
			database.UnequipWeapon ();
		} else if (itemButton.buttonName == "EquipArmor") {
			database.EquipArmor (item);
		} else if (itemButton.buttonName == "UnequipArmor") {
			database.UnequipArmor ();
		} else if (itemButton.buttonName == "EquipArmorHead") {
			database.EquipArmorHead (item);
		} else if (itemButton.buttonName == "UnequipArmorHead") {
			database.UnequipArmorHead ();
		} else if (itemButton.buttonName == "Use") {
			item.UseItem ();
		} else if (itemButton.buttonName == "Drop") {
			database.DropItem (itemButton.slotNum);
		} else if (itemButton.buttonName == "Throw") {
			gc.audioHandler.Play (mainGUI.agent, "HideInterface");
			thrownItem = mainGUI.lastSelectedSlot.GetComponent<InvSlot> ().item;
			mainGUI.HideInventory ();	// otherwise you can throw onto Inventory again
			mainGUI.agent.target.tr.position = new Vector3 (mainGUI.agent.tr.position.x, mainGUI.agent.tr.position.y, mainGUI.agent.target.tr.position.z);
			mainGUI.agent.target.tr.rotation = Quaternion.Euler (0, 0, mainGUI.agent.tr.eulerAngles.z - 90);
			mainGUI.agent.target.movement.MoveForwardTransform (2);
		} else if (itemButton.buttonName == "Combine") {
			CombineItem (item, slotNum);
		} else if (itemButton.buttonName == "RemoveFromToolbar") {
			// If the toolbar item cannot be moved back into the inventory, the player gets the
			// full-inventory response.
			if (!database.MoveItemFromToolbar (itemButton.slotNum)) {
				database.PlayerFullResponse (mainGUI.agent);
			}
		}
		HideItemButtons ();
		if (mainGUI.agent.controllerType != "Keyboard") {	// so we don't attack
			if (!gc.pauseOnMenus) {
				mainGUI.invInterface.justPressedInteract = true;
			}
		}
	}

	/// <summary>
	/// Non-stackable items, weapons and armor are dragged themselves. A stackable item is dragged
	/// as a new one-count InvItem with the same name and contents, set up by SetupDetails.
	/// </summary>
	public void CombineItem (InvItem myItem, int mySlotNum) {
		HideTooltip ();
		if (myItem.itemType == "WeaponProjectile" || myItem.itemType == "WeaponMelee" || myItem.isArmor || myItem.isArmorHead || !myItem.stackable) {
			ShowDraggedItem (myItem);	// if this isn't here you can't combine armor or object in toolbar only
		} else {
			InvItem newItem = new InvItem ();
			newItem.invItemName = myItem.invItemName;
			newItem.invItemCount = 1;
			newItem.contents = myItem.contents;	// copy the contents (from syringes, keys, etc...)
			newItem.SetupDetails(true);
			ShowDraggedItem (newItem);	// if this isn't here you can't combine armor or object in toolbar only
		}
	}

	/// <summary>
	/// Finds the first database item with this ID and puts it into the first free entry of Items;
	/// without a free entry nothing is added.
	/// </summary>
	public void AddItem (int id) {
		for (int i = 0; i < database.InvItemList.Count; i++) {
			if (database.InvItemList[i].invItemID == id) {
				InvItem itemToAdd = database.InvItemList [i];
				AddItemAtEmptySlot (itemToAdd);
				break;
			}
		}
	}

	void AddItemAtEmptySlot (InvItem item) {
		for (int i = 0; i < Items.Count; i++) {
			if (Items[i].invItemName == null) {
				Items [i] = item;
				break;
			}
		}
	}

	/// <summary>
	/// On a keyboard left click the dragged item ends up dropped. PutDraggedItemBack returns it or
	/// drops it when full, and if it was returned it is then dropped from the inventory. The
	/// SelectItem sound is suppressed for this.
	/// </summary>
	public void ThrowDraggedItem () {
		if (gc.playerControl.mouseButtonDown (0) && mainGUI.agent.controllerType == "Keyboard") {
			InvItem myItem = draggedInvItem;
			gc.audioHandler.preventPlaying.Add ("SelectItem");
			PutDraggedItemBack ();
			if (database.InvItemList.Contains (myItem)) {	// a full inventory has dropped it already
				database.DropItem (myItem);
			}
			HideCursorText ();
			HideDraggedItem ();
			justThrewItem = true;
		}
	}

	/// <summary>
	/// Returns true when a keyboard right click was used to cancel a drag (also clearing its auto
	/// toolbar slot) or to cancel targeting. Quest sheets and a time scale of 0 block both.
	/// </summary>
	public bool RightClickInvInterface () {
		bool canRightClick = true;

		if (gc.mainGUI.openedQuestSheet || Time.timeScale == 0) {
			canRightClick = false;
		}
		if (gc.coopMode && gc.mainGUI2.openedQuestSheet) {
			canRightClick = false;
		}
		if (canRightClick) {
			if (gc.playerControl.mouseButtonDown (1) && mainGUI.agent.controllerType == "Keyboard" && draggedItem.activeSelf) {	// stop dragging something
				if (draggedInvItem != null) {
					draggedInvItem.autoSortToolbarSlot = -1;
				}
				PutDraggedItemBack ();
				preventRightClicks = true;
				return true;
			} else if (gc.playerControl.mouseButtonDown (1) && mainGUI.agent.controllerType == "Keyboard" && mainGUI.showingTarget) {	// stop targeting
				gc.audioHandler.Play (mainGUI.agent, "BeginCombine");
				HideTarget ();
				preventRightClicks = true;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only when a second GUI exists and its quest sheet is open by someone other than the
	/// first player.
	/// </summary>
	public bool onPlayer2QuestSheet () {
		if (gc.mainGUI2 != null) {
			if (gc.mainGUI2.openedQuestSheet && gc.mainGUI2.questSheetScript.openedByPlayer != gc.playerAgent) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

	/// <summary>
	/// Waits one frame, then hides the tooltip if the slot's inventory entry is empty by then.
	/// </summary>
	public IEnumerator SwitchTooltip (InvSlot slot) {	// trying to fix a lag spike when the tooltips are switched
		yield return null;
		if (database.InvItemList [slot.slotNumber].invItemName == null) {
			HideTooltip ();
		}
	}

	/// <summary>
	/// Chooses which tooltip is active and where it rests. A controller, non-co-op player hovering
	/// an open chest gets the world-space tooltip under the chest's parent, and the screen tooltip
	/// is parked at -1000; otherwise the world-space one is parked.
	/// </summary>
	public void SetTooltipPosition (string yPos, string overUnder) {
		GameObject tooltipGO = tooltip;
		bool usingWorldSpaceTooltip = false;
		if (tooltipInvslot != null && mainGUI.agent.controllerType != "Keyboard" && !gc.coopMode) {	// need to do world space chest tooltip stuff
			if (tooltipInvslot.slotType == "Chest" || tooltipInvslot.slotType == "NPCChest") {
				if (worldSpaceGUI.openedChest || worldSpaceGUI.openedNPCChest) {
					tooltipGO = tooltipWorldSpace;
					if (tooltipInvslot.slotType == "Chest") {
						tooltipWorldSpace.transform.SetParent (tooltipParentChest);
					} else if (tooltipInvslot.slotType == "NPCChest") {
						tooltipWorldSpace.transform.SetParent (tooltipParentNPCChest);
					}
					tooltipWorldSpace.transform.localScale = Vector3.one;
					tooltipYPos = -1000;	// makes sure it doesn't interrupt opening UI window animation!
					tooltip.transform.localPosition = new Vector3 (tooltip.transform.localPosition.x, -1000, tooltip.transform.localPosition.z);
					usingWorldSpaceTooltip = true;
				}
			}
		}
		if (!usingWorldSpaceTooltip) {
			tooltipWorldSpaceYPos = -1000;
			if (tooltipWorldSpace != null) {
				tooltipWorldSpace.transform.localPosition = new Vector3 (tooltipWorldSpace.transform.localPosition.x, -1000, tooltipWorldSpace.transform.localPosition.z);
			}
		}
		// Only non-keyboard layouts move tooltips by height: "Low" and "LowImmediate" give -1000
		// (hidden) and anything else -157. Player 1's screen tooltip is also reparented over or
		// under the panels, under the mask while a chest is open.
		if (mainGUI.agent.controllerTypeSpecific != "Keyboard") {
			int tempY = 0;
			if (yPos == "Low" || yPos == "LowImmediate") {
				tempY = -1000;
			} else {
				tempY = -157;
			}
			if (overUnder == "Under" && tooltipGO == tooltip && mainGUI.agent.isPlayer == 1) {
				if (!gc.coopMode && (mainGUI.agent.worldSpaceGUI.openedChest || mainGUI.agent.worldSpaceGUI.openedNPCChest)) {
					tooltip.transform.SetParent (tooltipParentUnderMask);
				} else {
					tooltip.transform.SetParent (tooltipParentUnder);
				}
			} else if (tooltipGO == tooltip && mainGUI.agent.isPlayer == 1) {
				tooltip.transform.SetParent (tooltipParentOver);
			}
			// Before loading completes, or for the *Immediate variants, the tooltip snaps to the
			// height now. Otherwise TooltipUpdate lerps toward the stored target.
			if (!gc.loadComplete || yPos == "LowImmediate" || yPos == "HighImmediate") {
				tooltipGO.transform.localPosition = new Vector3 (tooltipGO.transform.localPosition.x, tempY, tooltipGO.transform.localPosition.z);
			}
			if (tooltipGO == tooltip) {
				tooltipYPos = tempY;
			} else {
				tooltipWorldSpaceYPos = tempY;
			}
		}
	}

	/// <summary>
	/// Snaps the dragged icon onto the first slot that reports overSlot; with none, it stays where
	/// it was.
	/// </summary>
	public void SetDraggedItemPos () {
		foreach (InvSlot slot in Slots) {
			if (slot.overSlot) {
				draggedItem.transform.position = slot.tr.position;
				break;
			}
		}
	}

	/// <summary>
	/// Player-side slot types, or any slot in co-op, use the main selection box; chest-side slots
	/// use the world-space box. When interface control is off, both flags are cleared instead.
	/// </summary>
	public void OnSelectionBox (string slotType, Vector3 pos) {
		if (!mainGUI.noInterfaceControl) {
			if (gc.coopMode || slotType == "Player" || slotType == "Toolbar" || slotType == "QuestItem" || slotType == "CharacterSelect" || slotType == "UseOn") {
				onSelectionBoxMain = true;
				if (!(slotType == "CharacterSelect" && mainGUI.agent.controllerType == "Keyboard")) {	// don't show in keyboard character select. otherwise it would be seen on other screens
					selectionBoxMainTr.position = pos;
				}
			} else {
				onSelectionBoxWorldSpace = true;
				selectionBoxWorldSpaceTr.position = pos;
			}
		} else {
			onSelectionBoxMain = false;
			onSelectionBoxWorldSpace = false;
		}
	}

	/// <summary>
	/// Runs while the inventory is open and stops the frame after it closes. When the time scale is
	/// 0, a menu, quest, inventory or stats press closes the inventory, and the quest or stats
	/// press then opens that sheet.
	/// </summary>
	public IEnumerator inventoryCoroutine () {
		bool canContinue = false;
		if (mainGUI.openedInventory) {
			canContinue = true;
		}
		while (canContinue) {
			if (Input.GetButtonDown ("Menu") || gc.playerControl.pressButtonDown (gc.playerControl.menuJStr[mainGUI.agent.isPlayer - 1], mainGUI.agent) || gc.playerControl.pressButtonDown (gc.playerControl.questsStr[mainGUI.agent.isPlayer - 1], mainGUI.agent)
				|| gc.playerControl.pressButtonDown (gc.playerControl.inventoryStr[mainGUI.agent.isPlayer - 1], mainGUI.agent) || gc.playerControl.pressButtonDown (gc.playerControl.statsStr[mainGUI.agent.isPlayer - 1], mainGUI.agent)) {
				if (Time.timeScale == 0) {
					mainGUI.HideInventory ();
					if (gc.playerControl.pressButtonDown (gc.playerControl.questsStr[mainGUI.agent.isPlayer - 1], mainGUI.agent)) {
						mainGUI.ShowQuestSheet (null);
					}
					if (gc.playerControl.pressButtonDown (gc.playerControl.statsStr[mainGUI.agent.isPlayer - 1], mainGUI.agent)) {
						mainGUI.ShowCharacterSheet ();
					}
				}
			}
			yield return null;
			canContinue = false;
			if (mainGUI.openedInventory) {
				canContinue = true;
			}
		}
	}

	/// <summary>
	/// Per-frame work called from LateUpdate. It moves the dragged icon and the cursor labels,
	/// updates the chest button, ends targets that are too far away, resolves tile targeting, shows
	/// or hides the selection boxes, and clears the one-frame flags at the end.
	/// </summary>
	public void UpdateInvInterface () {
	
		// Keyboard drags follow the mouse at z -1, and controller drags snap to the hovered slot.
		// The dimming background hides while the pointer is over the world-space interface.
		if (draggedItem.activeSelf) {
			if (mainGUI.agent.controllerType == "Keyboard") {
				mousePosition = Input.mousePosition;
				Vector3 myMousePosition = new Vector3 (mousePosition.x, mousePosition.y, -1);
				draggedItem.transform.position = myMousePosition;
			} else {
				SetDraggedItemPos ();
			}
			if (worldSpaceGUI.overInterface) {
				invBackground.SetActive (false);
			} else {
				invBackground.SetActive (true);
			}
		}

		// Background for the targeting label: width*0.5+50 by 40.5, 25 left of the label, so a
		// 300-wide label gets 200 by 40.5.
		if (cursorText3.activeSelf) {
			cursorTextBackground2.SetActive (true);
			LayoutRebuilder.ForceRebuildLayoutImmediate(cursorTextRect3);
			cursorTextBackgroundRect2.localPosition = new Vector2 (cursorTextRect3.localPosition.x - 25, 48);

			float curWidth = cursorTextRect3.rect.width;
			float curHeight = 40.5f;
			cursorTextBackgroundRect2.sizeDelta = new Vector2 (curWidth * 0.5f + 50, curHeight);
		}

		bool onCoop2QuestSheet = false;
		if (gc.coopMode && gc.mainGUI2.openedQuestSheet && gc.mainGUI2.questSheetScript.openedByPlayer == gc.playerAgent2) {
			onCoop2QuestSheet = true;
		}
		// The label anchor is the mouse for keyboard, interfaceTarget when a quest sheet is open,
		// and otherwise the screen position of the agent's target image.
		if (cursorText.activeSelf || mainGUI.showingTarget || onCoop2QuestSheet) {
			if (mainGUI.agent.controllerType == "Keyboard" && !onCoop2QuestSheet) {
				mousePosition = Input.mousePosition;
			} else {
				bool onQuestSheet = false;
				if (gc.mainGUI.openedQuestSheet) {
					mousePosition = interfaceTarget.tr.position;
					onQuestSheet = true;
				} else if (gc.coopMode) {
					if (gc.mainGUI2.openedQuestSheet) {
						mousePosition = interfaceTarget.tr.position;
						onQuestSheet = true;
					}
				}
				if (!onQuestSheet) {
					mousePosition = mainGUI.agent.agentCamera.originalCamera.WorldToScreenPoint (mainGUI.agent.targetImage.tr.position);
				}
			}
			float myXPos, myYPos;

			float curWidth = cursorTextRect.rect.width;
			float curScreenWidth = Screen.width;
			// Clamps against the right edge after the first placement. Example: screen 1920,
			// pointer x 1800, label width 400 gives 0.9375+0.125 = 1.0625 > 1, so x =
			// 1920-200*1-20 = 1700; otherwise keyboard adds 25 to the pointer's x.
			if (mousePosition.x / Screen.width + (curWidth / 3200) <= 1f || !cursorTextActivatedOnce) {
				if (mainGUI.agent.controllerType == "Keyboard") {
					myXPos = mousePosition.x + 25f;
				} else {
					myXPos = mousePosition.x;
				}
			} else {
				myXPos = Screen.width - (curWidth / 2) * (curScreenWidth / 1920f) - 20;
			}
			if (mousePosition.y / Screen.height <= 0.05f) {
				myYPos = mousePosition.y;
			} else {
				myYPos = mousePosition.y;
			}

			cursorTextActivatedOnce = true;
			cursorTextHolder.position = new Vector3 (myXPos, myYPos, 15);
			cursorTextHolderCanvas.sortingOrder = 7;
		}

		justOpenedChest = false;	// prevent automatic closing on first frame

		// An open chest whose items all have null names turns Take All into Close (keyboard adds
		// the yellow "(E)" hint) and sets takeAllClose.
		if (worldSpaceGUI.openedChest && chestDatabase != null) {
			bool chestIsEmpty = true;
			foreach (InvItem invItem in chestDatabase.InvItemList) {
				if (invItem.invItemName != null) {
					chestIsEmpty = false;
				}
			}
			if (chestIsEmpty) {
				if (mainGUI.agent.controllerType == "Keyboard") {
					worldSpaceGUI.takeAllButton.GetComponentInChildren<Text> ().text = gc.nameDB.GetName ("Close", "Interface") + " <color=yellow>(E)</color>";
				} else {
					worldSpaceGUI.takeAllButton.GetComponentInChildren<Text> ().text = gc.nameDB.GetName ("Close", "Interface");
				}
				worldSpaceGUI.takeAllClose = true;
			} else {
				if (mainGUI.agent.controllerType == "Keyboard") {
					worldSpaceGUI.takeAllButton.GetComponentInChildren<Text> ().text = gc.nameDB.GetName ("TakeAll", "Interface") + " <color=yellow>(E)</color>";
				} else {
					worldSpaceGUI.takeAllButton.GetComponentInChildren<Text> ().text = gc.nameDB.GetName ("TakeAll", "Interface");
				}
				worldSpaceGUI.takeAllClose = false;
			}
		}

		// A transparent inventory is drawn at 10% alpha and closes any open item buttons.
		if (transparentInventory) {
			canvasGroup.alpha = 0.1f;
			if (mainGUI.openedItemButtons) {
				HideItemButtons ();
			}
		}
		// Agent or object targets more than 8 world units away end targeting.
		if (mainGUI.targetObject != null) {
			float distToTarget = Vector2.Distance (mainGUI.agent.tr.position, mainGUI.targetObject.tr.position);
			if (mainGUI.targetObject.playfieldObjectType == "ObjectReal" && distToTarget > 8) {
				HideTarget ();
			} else if (mainGUI.targetObject.playfieldObjectType == "Agent" && distToTarget > 8) {
				HideTarget ();
			}
		}
		// Keyboard tile targeting is checked every frame at the mouse's world position; a left
		// click that frame confirms it.
		if (mainGUI.agent.controllerType == "Keyboard") {
			bool pressedButton = false;
			if (gc.playerControl.mouseButtonDown (0)) {
				pressedButton = true;
			}
			TargetAnywhere (mainGUI.agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint (Input.mousePosition), pressedButton);
		}
		if (mainGUI.agent.controllerType != "Keyboard") {
			SetDraggedItemPos ();
		}

		// The main box shows only with no interface animation playing, and not while a controller
		// drags. It is also hidden when the game is over or in HomeBase, unless character select
		// is open.
		if (onSelectionBoxMain && mainGUI.interfaceAnimsPlaying == 0) {
			if (mainGUI.agent.controllerType == "Keyboard" || draggedInvItem == null) {	// hide selection box when dragging with a controller
				if ((!gc.mainGUI.questNotification.gameIsOver && gc.levelType != "HomeBase") || gc.mainGUI.characterSelect.activeSelf) {	// HomeBase character select is in world space. Weird...
					selectionBoxMain.SetActive (true);
				} else {
					selectionBoxMain.SetActive (false);
				}
			} else {
				selectionBoxMain.SetActive (false);
			}
		} else {
			selectionBoxMain.SetActive (false);
		}
			
		if (onSelectionBoxWorldSpace && mainGUI.interfaceAnimsPlaying == 0) {
			selectionBoxWorldSpace.SetActive (true);
		} else {
			selectionBoxWorldSpace.SetActive (false);
		}

		// In co-op, either player's running animation hides both boxes while a quest sheet or
		// character select is up.
		if (gc.coopMode) {
			if (gc.playerAgent.mainGUI.interfaceAnimsPlaying > 0 || gc.playerAgent2.mainGUI.interfaceAnimsPlaying > 0) {
				if (mainGUI.questSheet.activeSelf || gc.mainGUI.characterSelect.activeSelf) {
					selectionBoxMain.SetActive (false);
					selectionBoxWorldSpace.SetActive (false);
				}
			}
		}

		// A dragged item not over any slot shows the "Drop" label 25 px right of the pointer; over
		// a slot the label is blanked.
		if (draggedInvItem != null) {
			bool ableToHide = false;
			foreach (InvSlot slot in Slots) {
				if (slot.overSlot) {
					ableToHide = true;
					break;
				}
			}
			if (!ableToHide) {
				ShowCursorText (gc.nameDB.GetName ("Drop", "Interface"));
				cursorTextHolder.position = new Vector3 (mousePosition.x + 25, mousePosition.y, 15);
			} else {
				ShowCursorText (string.Empty);
			}
		}

		if (!mainGUI.openedCharacterSelect) {
			selectionBoxCharSelect.SetActive (false);
		}
		// Clears the per-frame selection flags; OnSelectionBox must set them again next frame for
		// the boxes to stay visible.
		onSelectionBoxMain = false;
		onSelectionBoxWorldSpace = false;
		justClosedMainMenu = false;
	}

	/// <summary>
	/// Positions the active tooltip. Keyboard follows the mouse with a flipping pivot; a paused
	/// quest sheet follows interfaceTarget; otherwise controllers lerp toward tooltipYPos at x -911
	/// for player 1 and 587 for others.
	/// </summary>
	public void TooltipUpdate () {
		if (tooltip.activeSelf) {
			int worldSpaceQuestPlayer = 0;
			if (gc.coopMode && mainGUI.questSheetScript.openedByPlayer != null && mainGUI.questSheetScript.openedByPlayer == gc.playerAgent2) {
				worldSpaceQuestPlayer = 2;
			} else if (mainGUI.questSheetScript.openedByPlayer != null && mainGUI.questSheetScript.openedByPlayer == gc.playerAgent) {
				worldSpaceQuestPlayer = 1;
			}
			if (mainGUI.agent.controllerType == "Keyboard" && worldSpaceQuestPlayer != 2) {
				mousePosition = Input.mousePosition;
				float myXPos, myYPos;
				int widthSetter, heightSetter;
				// Example on 1920×1080 with the pointer at (1700, 800): 1700/1920 is about 0.885 >
				// 0.85, so x = 1685 and pivot x is 1. Since 800/1080 > 0.5, pivot y is 1, so the
				// tooltip opens left and down from the pointer.
				if (mousePosition.x / Screen.width <= 0.85f) {
					myXPos = mousePosition.x + 15;
					widthSetter = 0;
				} else {
					myXPos = mousePosition.x - 15;
					widthSetter = 1;
				}

				if (mousePosition.y / Screen.height <= 0.5f) {
					myYPos = mousePosition.y;
					heightSetter = 0;
				} else {
					myYPos = mousePosition.y;
					heightSetter = 1;
				}
				tooltipRect.pivot = new Vector2 (widthSetter, heightSetter);
				tooltip.transform.position = new Vector3 (myXPos, myYPos, 30);
			} else {
				tooltipRect.pivot = new Vector2 (0, 0);
				// With time stopped on a quest sheet, the first player's tooltip follows
				// interfaceTarget 20 units to the right for either sheet owner. Only player 1
				// flips the pivot, at the 0.85 width and 0.35 height thresholds.
				if (worldSpaceQuestPlayer != 0 && Time.timeScale == 0) {
					if (worldSpaceQuestPlayer == 1 && mainGUI.agent.isPlayer == 1) {
						gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3 (interfaceTarget.tr.position.x + 20, interfaceTarget.tr.position.y, interfaceTarget.tr.position.z);
					} else if (worldSpaceQuestPlayer == 2) {
						gc.playerAgent.mainGUI.invInterface.tooltip.transform.position = new Vector3 (interfaceTarget.tr.position.x + 20, interfaceTarget.tr.position.y, interfaceTarget.tr.position.z);
					}
					if (mainGUI.agent.isPlayer == 1) {	// other player doesn't need to do this, since the other guy already is moving the tooltip
						int widthSetter, heightSetter;
						if (gc.playerAgent.mainGUI.invInterface.tooltip.transform.position.x / Screen.width <= 0.85f) {
							widthSetter = 0;
						} else {
							widthSetter = 1;
						}

						if (gc.playerAgent.mainGUI.invInterface.tooltip.transform.position.y / Screen.height <= 0.35f) {
							heightSetter = 0;
						} else {
							heightSetter = 1;
						}
						tooltipRect.pivot = new Vector2 (widthSetter, heightSetter);
					}
				} else if (mainGUI.agent.isPlayer == 1) {
					bool doTooltipMove = false;
					if (mainGUI.curSelected != null) {
						if (mainGUI.curSelected.name == "TakeAllButton") {
							doTooltipMove = true;
						}
					}

					if (tooltipInvslot != null || doTooltipMove) {
						if (!worldSpaceGUI.openedObjectButtons) {
							if (mainGUI.agent.controllerType != "Keyboard" || Time.timeScale == 0) {
								if (Time.timeScale != 0) {
									// Dividing by timeScale undoes the scaling of deltaTime. At 60
									// fps the step is 0.2 of the remaining distance per frame at
									// time scale 1 and also at 0.5, where 0.2*(1/120)*60*2 = 0.2.
									tooltip.transform.localPosition = UnityEngine.Vector3.Lerp (new Vector3 (-911, tooltip.transform.localPosition.y, 30), new Vector3 (-911, tooltipYPos, 30), 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));

									if (mainGUI.agent.controllerType != "Keyboard" && !gc.coopMode) {
										tooltipWorldSpace.transform.localPosition = UnityEngine.Vector3.Lerp (new Vector3 (0, tooltipWorldSpace.transform.localPosition.y, 30), new Vector3 (0, tooltipWorldSpaceYPos, 30), 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
									}
								}
							}
						}
					}
				} else {
					if (!worldSpaceGUI.openedObjectButtons) {
						if (Time.timeScale != 0) {
							tooltip.transform.localPosition = UnityEngine.Vector3.Lerp (new Vector3 (587, tooltip.transform.localPosition.y, 30), new Vector3 (587, tooltipYPos, 30), 0.2f * Time.deltaTime * 60 * (1f / Time.timeScale));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Controller tooltips move in Update; keyboard tooltips move in LateUpdate below, before the
	/// rest of the per-frame interface work.
	/// </summary>
	void Update () {
		if (mainGUI.agent.controllerType != "Keyboard") {
			TooltipUpdate ();
		}
	}

	void LateUpdate () {
		if (mainGUI.agent.controllerType == "Keyboard") {
			TooltipUpdate ();
		}

		UpdateInvInterface ();
		// Runs after UpdateInvInterface every frame, on the first slot created in Awake.
		Slots [0].ResetSortedItems ();
	}
}
