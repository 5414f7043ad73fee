/*
 * Gathers per-frame input for up to two players from Rewired, Unity's legacy Input and the mouse
 * into one-frame pressed, released and held flags. It then acts on those flags by driving
 * inventories, GUI panels, special abilities, the quest sheet, menus and debug tools. Awake builds
 * default schemes, per-player action names and Rewired map assignments. Start binds each active
 * player's GUI and starts a per-player coroutine that turns stick or key input into repeating
 * compass directions. Each Update polls, dispatches, then clears the flags, while FixedUpdate
 * clears the attack flags and steps the gameplay lock.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XInputDotNetPure;
using UnityEngine.SceneManagement;
using Rewired;

/// <summary>
/// Expects GameController.gameController to exist when Awake runs, since Awake at once reads its
/// player agents, session data and mode flags.
/// </summary>
public class PlayerControl : MonoBehaviour
{
	/// <summary>
	/// Cached GameController; player agents, session settings, GUI roots and the mode flags
	/// coopMode, demoMode and debugControls are all read through it.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Set to 2 in Awake and sizes every per-player array; index 0 is player 1 and index 1 is
	/// player 2. Player 2's entries are only polled and dispatched when coopMode is on.
	/// </summary>
	public int players;

	/// <summary>
	/// Per-player references to each active agent's inventory object, GUIs and inventory interface,
	/// filled in Start from player[i]; player 2's entries are only filled in coop mode.
	/// </summary>
	public GameObject[] inventory;

	public MainGUI[] mainGUI;

	public WorldSpaceGUI[] worldSpaceGUI;

	public InvInterface[] invInterface;

	public Agent[] player;

	/// <summary>
	/// The agent driven by keyboard and mouse, set by ChangeKeys and set to null when player 1 is
	/// on a gamepad in the session path. The number-key toolbar shortcuts in Update act on this
	/// agent's inventory whichever player pressed them.
	/// </summary>
	public Agent keyboardPlayer;

	public CameraScript myCamera;

	/// <summary>
	/// Holds "Keyboard" or "Xbox" as set by ChangeKeys; its fallback path reads controller1 to give
	/// player 2 the second gamepad scheme when player 1 already holds the first.
	/// </summary>
	public string controller1;

	public string controller2;

	/// <summary>
	/// Built-in default schemes filled in Awake; they are the reset targets and the seeds for
	/// session schemes, which are stored as copies.
	/// </summary>
	public ControllerScheme keyboard;

	public ControllerScheme xbox1;

	public ControllerScheme xbox2;

	/// <summary>
	/// Attack flags per player are set in Update from Rewired but cleared in FixedUpdate, not at
	/// the end of Update, so a press caught in a rendered frame stays set until the next physics
	/// step.
	/// </summary>
	public bool[] pressedAttack;

	public bool[] releasedAttack;

	public bool[] heldAttack;

	/// <summary>
	/// From here on each action has a pressed flag (went down this frame), a released flag (went up
	/// this frame) and a held flag (is down) per player; Update sets them while polling and clears
	/// them at the end of the same Update.
	/// </summary>
	public bool[] pressedCancel;

	public bool[] releasedCancel;

	public bool[] heldCancel;

	public bool[] pressedSpecialAbility;

	public bool[] releasedSpecialAbility;

	public bool[] heldSpecialAbility;

	public bool[] pressedInteract;

	public bool[] releasedInteract;

	public bool[] heldInteract;

	public bool[] pressedInventory;

	public bool[] releasedInventory;

	public bool[] heldInventory;

	public bool[] pressedQuests;

	public bool[] releasedQuests;

	public bool[] heldQuests;

	public bool[] pressedStats;

	public bool[] releasedStats;

	public bool[] heldStats;

	public bool[] pressedUseItem;

	public bool[] releasedUseItem;

	public bool[] heldUseItem;

	public bool[] pressedUseHealth;

	public bool[] releasedUseHealth;

	public bool[] heldUseHealth;

	public bool[] pressedItemA;

	public bool[] releasedItemA;

	public bool[] heldItemA;

	public bool[] pressedItemB;

	public bool[] releasedItemB;

	public bool[] heldItemB;

	public bool[] pressedItemX;

	public bool[] releasedItemX;

	public bool[] heldItemX;

	public bool[] pressedItemY;

	public bool[] releasedItemY;

	public bool[] heldItemY;

	public bool[] pressedItem1;

	public bool[] releasedItem1;

	public bool[] heldItem1;

	public bool[] pressedItem2;

	public bool[] releasedItem2;

	public bool[] heldItem2;

	public bool[] pressedItem3;

	public bool[] releasedItem3;

	public bool[] heldItem3;

	public bool[] pressedItem4;

	public bool[] releasedItem4;

	public bool[] heldItem4;

	public bool[] pressedItem5;

	public bool[] releasedItem5;

	public bool[] heldItem5;

	public bool[] pressedMenu;

	public bool[] releasedMenu;

	public bool[] heldMenu;

	/// <summary>
	/// Direction and next/previous selection only track the press edge.
	/// </summary>
	public bool[] pressedSelectUp;

	public bool[] pressedSelectDown;

	public bool[] pressedSelectLeft;

	public bool[] pressedSelectRight;

	public bool[] pressedSelectNext;

	public bool[] pressedSelectPrev;

	/// <summary>
	/// Single flags not split by player; they are read from player 1's Rewired player or the legacy
	/// Input manager and cleared at the end of player 1's pass in Update.
	/// </summary>
	public bool pressedShift;

	public bool pressedExtraInfo;

	public bool pressedTeleportToObjective;

	public bool pressed1;

	public bool pressed2;

	public bool pressed3;

	public bool pressed4;

	public bool pressed5;

	public bool pressed6;

	public bool pressed7;

	public bool pressed8;

	public bool pressed9;

	public bool pressed0;

	public bool pressedR;

	public bool cycleUp;

	public bool cycleDown;

	/// <summary>
	/// Rewired action names per player, built in Awake from a base name plus "K" for a keyboard
	/// player 1 or "J" otherwise; for example attackStr holds "AttackK" or "AttackJ".
	/// </summary>
	public string[] leftStr;

	public string[] rightStr;

	public string[] downStr;

	public string[] upStr;

	public string[] aimLeftStr;

	public string[] aimRightStr;

	public string[] aimDownStr;

	public string[] aimUpStr;

	public string[] selectLeftStr;

	public string[] selectRightStr;

	public string[] selectDownStr;

	public string[] selectUpStr;

	public string[] selectNextStr;

	public string[] selectPrevStr;

	public string[] attackStr;

	public string[] cancelStr;

	public string[] specialAbilityStr;

	public string[] interactStr;

	public string[] inventoryStr;

	public string[] questsStr;

	public string[] statsStr;

	public string[] useItemStr;

	public string[] useHealthStr;

	public string[] itemAStr;

	public string[] itemBStr;

	public string[] itemXStr;

	public string[] itemYStr;

	public string[] item1Str;

	public string[] item2Str;

	public string[] item3Str;

	public string[] item4Str;

	public string[] item5Str;

	public string[] menuJStr;

	public float holdTime = 0.25f;

	/// <summary>
	/// Set during the keyboard player's poll when the inventory interface, the world-space GUI or
	/// any inventory slot reports handling a right click this frame. It keeps the same click from
	/// also closing panels, and it is cleared at the end of Update.
	/// </summary>
	public bool rightClickSuccess;

	/// <summary>
	/// Set when a gamepad D-pad press moved an inventory item to the toolbar this frame, so that
	/// frame's face-button handling does not also use a toolbar item.
	/// </summary>
	public bool[] justMovedToToolbar;

	/// <summary>
	/// Holds "AttackJ", and leftTriggerKey holds "SpecialAbilityJ", both set in Awake; keyCheck and
	/// keyCheckHeld compare button plus suffix against them to decide whether to read a trigger
	/// axis instead of a button.
	/// </summary>
	public string[] rightTriggerKey;

	/// <summary>
	/// Trigger value from the previous keyCheck call, used to detect the trigger rising past 0.3.
	/// </summary>
	public float[] lastRightTriggerVal;

	public string[] leftTriggerKey;

	public float[] lastLeftTriggerVal;

	/// <summary>
	/// Hold timers in real seconds, where 0 means idle and a positive value means a hold is being
	/// timed. An Interact hold past 0.25 shows extra info, a Quests hold past 0.4 teleports to the
	/// objective, and SpecialAbility tracks a charge.
	/// </summary>
	public float[] pressedInteractTime;

	public float[] pressedCancelTime;

	public float[] pressedQuestsTime;

	public float[] pressedSpecialAbilityTime;

	/// <summary>
	/// Set to 0.01 when the face button goes down and grown while it is held. Reset to 0 on
	/// release, or when the D-pad moves an item into the matching toolbar slot.
	/// </summary>
	public float[] heldItemATime;

	public float[] heldItemBTime;

	public float[] heldItemXTime;

	public float[] heldItemYTime;

	/// <summary>
	/// Marks that the current trigger pull has already produced a press, so keyCheck does not
	/// report it again until the trigger value drops.
	/// </summary>
	public bool[] initialPressAttackTrigger;

	public bool[] initialPressSpecialAbilityTrigger;

	/// <summary>
	/// Compass direction ("N", "E", "W", "S" or "None") produced by analogNEWSUpdate. It is reset
	/// to "None" each frame, so a direction appears only on the frames it fires, with auto-repeat
	/// while held. analogNEWSTime is that coroutine's repeat timer.
	/// </summary>
	public string[] analogNEWSDir;

	public float[] analogNEWSTime;

	public bool pressedTeleport;

	public bool pressedTeleport2;

	public bool pressedZoomIn;

	public bool pressedZoomOut;

	public bool pressedPause;

	public bool pressedNextLevel;

	/// <summary>
	/// Stops all polling in Update and makes keyCheck, pressButtonDown and the mouse helpers return
	/// false; pressButtonDown still works while a scrolling menu is open.
	/// </summary>
	public bool cantPressButtons;

	/// <summary>
	/// Global gameplay lock. Update dispatches only when it is 0, and FixedUpdate steps 1 to 2 and
	/// 2 to 0, so a value of 1 lifts after two physics steps.
	/// </summary>
	public int cantPressGameplayButtons;

	/// <summary>
	/// Per-player lock checked by Update's polling and by keyCheck; any non-zero value stops that
	/// player's gameplay buttons.
	/// </summary>
	public int[] cantPressGameplayButtonsP;

	/// <summary>
	/// Button prompt sprites loaded from Resources in Awake; the "as Sprite" cast gives null if an
	/// asset is missing or is not a Sprite.
	/// </summary>
	public Sprite buttonA;

	public Sprite buttonB;

	public Sprite buttonX;

	public Sprite buttonY;

	public Sprite buttonDPad;

	public Sprite buttonAnalogL;

	public Sprite buttonAnalogR;

	public Sprite buttonStart;

	public Sprite buttonBack;

	public Sprite buttonRB;

	public Sprite buttonLB;

	public Sprite buttonRT;

	public Sprite buttonLT;

	public Sprite buttonClear;

	/// <summary>
	/// Seconds since the last input, counted in real time and reset by any key or Rewired button;
	/// in demo mode, reaching 90 restarts the game.
	/// </summary>
	public float timeUntilTimeout;

	/// <summary>
	/// Set by the helper coroutine every 0.17 real seconds while a direction is held;
	/// analogNEWSUpdate consumes it to repeat the direction.
	/// </summary>
	private bool[] doAnalogNewsChange;

	/// <summary>
	/// True while that player's helper coroutine is inside its loop.
	/// </summary>
	private bool[] analogNewsUpdateHelperRunning;

	/// <summary>
	/// Set when the stick leaves neutral, so the first direction is emitted on the following frame.
	/// </summary>
	private bool[] startedNewAnalogNEWS;

	// Rewired
	public Player systemPlayer;
	/// <summary>
	/// Rewired players 0 and 1, fetched in Awake; the index matches the per-player arrays and
	/// Agent.isPlayer - 1.
	/// </summary>
	public Player[] rewiredPlayer;	   
	public bool resetControls; // for testing controls, loads the default controller maps when the in-game controllers are set

	// AlphaControls2
	public float timeSinceLastRightClick;
	public bool cantRightClick; // cant right click for 0.1 seconds (used for not being able to toggle quest sheet, then escape immediately)

	/// <summary>
	/// Selects the keyCheck and keyCheckHeld branch that reads both triggers from one legacy
	/// joystick axis, with negative values driving Attack and positive values driving UseHealth. At
	/// its default of false, the Rewired AttackTriggerJ and LeftTrigger axes are used instead.
	/// </summary>
	private bool alternativeTriggerMode;


	/// <summary>
	/// Needs gc.playerAgent and the session data to exist already. Everything built here must be
	/// ready before Start calls ChangeKeys and before other components call keyCheck.
	/// </summary>
	private void Awake()
	{
		rewiredPlayer = new Player[2];
		systemPlayer = ReInput.players.SystemPlayer;

		rewiredPlayer[0] = ReInput.players.GetPlayer(0);
		rewiredPlayer[1] = ReInput.players.GetPlayer(1);

		gc = GameController.gameController;
		players = 2;
		inventory = new GameObject[players];
		mainGUI = new MainGUI[players];
		worldSpaceGUI = new WorldSpaceGUI[players];
		invInterface = new InvInterface[players];
		player = new Agent[players];
		pressedAttack = new bool[players];
		releasedAttack = new bool[players];
		heldAttack = new bool[players];
		pressedCancel = new bool[players];
		releasedCancel = new bool[players];
		heldCancel = new bool[players];
		pressedSpecialAbility = new bool[players];
		releasedSpecialAbility = new bool[players];
		heldSpecialAbility = new bool[players];
		pressedInteract = new bool[players];
		releasedInteract = new bool[players];
		heldInteract = new bool[players];
		pressedInventory = new bool[players];
		releasedInventory = new bool[players];
		heldInventory = new bool[players];
		pressedQuests = new bool[players];
		releasedQuests = new bool[players];
		heldQuests = new bool[players];
		pressedStats = new bool[players];
		releasedStats = new bool[players];
		heldStats = new bool[players];
		pressedUseItem = new bool[players];
		releasedUseItem = new bool[players];
		heldUseItem = new bool[players];
		pressedUseHealth = new bool[players];
		releasedUseHealth = new bool[players];
		heldUseHealth = new bool[players];
		pressedItemA = new bool[players];
		releasedItemA = new bool[players];
		heldItemA = new bool[players];
		pressedItemB = new bool[players];
		releasedItemB = new bool[players];
		heldItemB = new bool[players];
		pressedItemX = new bool[players];
		releasedItemX = new bool[players];
		heldItemX = new bool[players];
		pressedItemY = new bool[players];
		releasedItemY = new bool[players];
		heldItemY = new bool[players];
		pressedItem1 = new bool[players];
		releasedItem1 = new bool[players];
		heldItem1 = new bool[players];
		pressedItem2 = new bool[players];
		releasedItem2 = new bool[players];
		heldItem2 = new bool[players];
		pressedItem3 = new bool[players];
		releasedItem3 = new bool[players];
		heldItem3 = new bool[players];
		pressedItem4 = new bool[players];
		releasedItem4 = new bool[players];
		heldItem4 = new bool[players];
		pressedItem5 = new bool[players];
		releasedItem5 = new bool[players];
		heldItem5 = new bool[players];
		pressedMenu = new bool[players];
		releasedMenu = new bool[players];
		heldMenu = new bool[players];
		pressedSelectUp = new bool[players];
		pressedSelectDown = new bool[players];
		pressedSelectLeft = new bool[players];
		pressedSelectRight = new bool[players];
		pressedSelectNext = new bool[players];
		pressedSelectPrev = new bool[players];
		justMovedToToolbar = new bool[players];
		rightTriggerKey = new string[players];
		lastRightTriggerVal = new float[players];
		leftTriggerKey = new string[players];
		lastLeftTriggerVal = new float[players];
		pressedInteractTime = new float[players];
		pressedCancelTime = new float[players];
		pressedQuestsTime = new float[players];
		pressedSpecialAbilityTime = new float[players];
		heldItemATime = new float[players];
		heldItemBTime = new float[players];
		heldItemXTime = new float[players];
		heldItemYTime = new float[players];
		initialPressAttackTrigger = new bool[players];
		initialPressSpecialAbilityTrigger = new bool[players];
		analogNEWSDir = new string[players];
		analogNEWSTime = new float[players];
		cantPressGameplayButtonsP = new int[players];
		// Three fresh schemes, filled with hard-coded defaults below; the keyboard scheme leaves
		// the aim, select-direction, useItem and face-button item fields empty.
		keyboard = new ControllerScheme();
		xbox1 = new ControllerScheme();
		xbox2 = new ControllerScheme();

		keyboard.leftKey = "A"; // MoveLeftK
		keyboard.rightKey = "D";
		keyboard.downKey = "S";
		keyboard.upKey = "W";

		keyboard.aimLeftKey = "";
		keyboard.aimRightKey = "";
		keyboard.aimDownKey = "";
		keyboard.aimUpKey = "";

		keyboard.selectLeftKey = "";
		keyboard.selectRightKey = "";
		keyboard.selectDownKey = "";
		keyboard.selectUpKey = "";
		keyboard.selectNext = "Mouse Wheel Down";
		keyboard.selectPrev = "Mouse Wheel Up";

		keyboard.attack = "Mouse0";
		keyboard.cancel = "Mouse1"; // RightClick
		keyboard.specialAbility = "Mouse1"; // RightClick
		keyboard.interact = "E";
		keyboard.inventory = "Q";
		keyboard.quests = "Tab";
		keyboard.stats = "R";
		keyboard.useItem = "";
		keyboard.useHealth = "F";
		keyboard.itemA = "";
		keyboard.itemB = "";
		keyboard.itemX = "";
		keyboard.itemY = "";
		keyboard.item1 = "Alpha1";
		keyboard.item2 = "Alpha2";
		keyboard.item3 = "Alpha3";
		keyboard.item4 = "Alpha4";
		keyboard.item5 = "Alpha5";


		xbox1.leftKey = Keys.Xbox1LStickLeft; // Joy1 Axis 1
		xbox1.rightKey = Keys.Xbox1LStickRight; // Joy1 Axis 1
		xbox1.downKey = Keys.Xbox1LStickDown; // Joy1 Axis 2
		xbox1.upKey = Keys.Xbox1LStickUp; // Joy1 Axis 2

		xbox1.aimLeftKey = Keys.Xbox1RStickLeft; // Joy1 Axis 4
		xbox1.aimRightKey = Keys.Xbox1RStickRight; // Joy1 Axis 4
		xbox1.aimDownKey = Keys.Xbox1RStickDown; // Joy1 Axis 5
		xbox1.aimUpKey = Keys.Xbox1RStickUp; // Joy1 Axis 5

		xbox1.selectLeftKey = Keys.Xbox1DPadLeft; // Joy1 Axis 6
		xbox1.selectRightKey = Keys.Xbox1DPadRight; // Joy1 Axis 6
		xbox1.selectDownKey = Keys.Xbox1DPadDown; // Joy1 Axis 7
		xbox1.selectUpKey = Keys.Xbox1DPadUp; // Joy1 Axis 7

		xbox1.attack = Keys.Xbox1TriggerRight; // Joy1 Axis 3 Pos
		xbox1.cancel = Keys.Xbox1B;
		xbox1.interact = Keys.Xbox1A; // Joystick1Button0
		xbox1.inventory = Keys.Xbox1X; // Joystick1Button2
		xbox1.quests = Keys.Xbox1Y; // Joystick1Button3
		xbox1.stats = Keys.Xbox1Back; // Joystick1Button8
		xbox1.useItem = "";
		xbox1.specialAbility = Keys.Xbox1TriggerLeft; // Joy1 Axis 3 Neg
		xbox1.itemA = Keys.Xbox1A; //Joystick1Button0
		xbox1.itemB = Keys.Xbox1B; //Joystick1Button1
		xbox1.itemX = Keys.Xbox1X; // Joystick1Button2
		xbox1.itemY = Keys.Xbox1Y; // Joystick1Button3
		xbox1.menu = Keys.Xbox1Start; // Joystick1Button7
		xbox1.item1 = "";
		xbox1.item2 = "";
		xbox1.item3 = "";
		xbox1.item4 = "";
		xbox1.item5 = "";
		xbox1.selectNext = Keys.Xbox1BumperRight;
		xbox1.selectPrev = Keys.Xbox1BumperLeft;

		xbox2.leftKey = Keys.Xbox2LStickLeft;
		xbox2.rightKey = Keys.Xbox2LStickRight;
		xbox2.downKey = Keys.Xbox2LStickDown;
		xbox2.upKey = Keys.Xbox2LStickUp;

		xbox2.aimLeftKey = Keys.Xbox2RStickLeft;
		xbox2.aimRightKey = Keys.Xbox2RStickRight;
		xbox2.aimDownKey = Keys.Xbox2RStickDown;
		xbox2.aimUpKey = Keys.Xbox2RStickUp;

		xbox2.selectLeftKey = Keys.Xbox2DPadLeft;
		xbox2.selectRightKey = Keys.Xbox2DPadRight;
		xbox2.selectDownKey = Keys.Xbox2DPadDown;
		xbox2.selectUpKey = Keys.Xbox2DPadUp;

		xbox2.attack = Keys.Xbox2TriggerRight;
		xbox2.cancel = Keys.Xbox2B;
		xbox2.interact = Keys.Xbox2A;
		xbox2.inventory = Keys.Xbox2X;
		xbox2.quests = Keys.Xbox2Y;
		xbox2.stats = Keys.Xbox2Back;
		xbox2.useItem = "";
		xbox2.specialAbility = Keys.Xbox2TriggerLeft;
		xbox2.itemA = Keys.Xbox2A;
		xbox2.itemB = Keys.Xbox2B;
		xbox2.itemX = Keys.Xbox2X;
		xbox2.itemY = Keys.Xbox2Y;
		xbox2.menu = Keys.Xbox2Start;
		xbox2.item1 = "";
		xbox2.item2 = "";
		xbox2.item3 = "";
		xbox2.item4 = "";
		xbox2.item5 = "";
		xbox2.selectNext = Keys.Xbox2BumperRight;
		xbox2.selectPrev = Keys.Xbox2BumperLeft;

		// Assigns Rewired map categories and joysticks from player 1's current controller type;
		// this runs before the session defaults below are filled in.
		SetInGameControllers();


		// Only missing session entries are filled, so saved choices survive; the defaults put
		// player 1 on Keyboard and player 2 on Gamepad.
		if (gc.sessionDataBig.player1Controller == null)
		{
			gc.sessionDataBig.player1Controller = "Keyboard";
		}
		if (gc.sessionDataBig.player2Controller == null)
		{
			gc.sessionDataBig.player2Controller = "Gamepad";
		}
		if (gc.sessionDataBig.player1Keyboard == null)
		{
			// Stored as copies, so edits to the session's schemes never alter the built-in
			// defaults used for reset.
			gc.sessionDataBig.player1Keyboard = TransferToMyScheme(keyboard);
		}
		if (gc.sessionDataBig.player1Gamepad == null)
		{
			gc.sessionDataBig.player1Gamepad = TransferToMyScheme(xbox1);
		}
		if (gc.sessionDataBig.player2Gamepad == null)
		{
			gc.sessionDataBig.player2Gamepad = TransferToMyScheme(xbox2);
		}
		// Both trigger keys use the J suffix, so keyCheck only treats "Attack" or "SpecialAbility"
		// as a trigger for a gamepad player; a keyboard player 1 builds "AttackK", which never
		// matches.
		rightTriggerKey[0] = "AttackJ";
		rightTriggerKey[1] = "AttackJ";
		leftTriggerKey[0] = "SpecialAbilityJ";
		leftTriggerKey[1] = "SpecialAbilityJ";
		// Start and Update use player[0] without null checks; player[1] is only used in coop mode.
		player[0] = gc.playerAgent;
		player[1] = gc.playerAgent2;
		buttonA = (Resources.Load("ButtonA", typeof(Sprite)) as Sprite);
		buttonB = (Resources.Load("ButtonB", typeof(Sprite)) as Sprite);
		buttonX = (Resources.Load("ButtonX", typeof(Sprite)) as Sprite);
		buttonY = (Resources.Load("ButtonY", typeof(Sprite)) as Sprite);
		buttonDPad = (Resources.Load("ButtonDPad", typeof(Sprite)) as Sprite);
		buttonAnalogL = (Resources.Load("ButtonAnalogL", typeof(Sprite)) as Sprite);
		buttonAnalogR = (Resources.Load("ButtonAnalogR", typeof(Sprite)) as Sprite);
		buttonStart = (Resources.Load("ButtonStart", typeof(Sprite)) as Sprite);
		buttonBack = (Resources.Load("ButtonBack", typeof(Sprite)) as Sprite);
		buttonRB = (Resources.Load("ButtonRB", typeof(Sprite)) as Sprite);
		buttonLB = (Resources.Load("ButtonLB", typeof(Sprite)) as Sprite);
		buttonRT = (Resources.Load("ButtonRT", typeof(Sprite)) as Sprite);
		buttonLT = (Resources.Load("ButtonLT", typeof(Sprite)) as Sprite);
		buttonClear = (Resources.Load("Clear", typeof(Sprite)) as Sprite);
		leftStr = new string[players];
		rightStr = new string[players];
		downStr = new string[players];
		upStr = new string[players];
		aimLeftStr = new string[players];
		aimRightStr = new string[players];
		aimDownStr = new string[players];
		aimUpStr = new string[players];
		selectLeftStr = new string[players];
		selectRightStr = new string[players];
		selectDownStr = new string[players];
		selectUpStr = new string[players];
		selectNextStr = new string[players];
		selectPrevStr = new string[players];
		attackStr = new string[players];
		cancelStr = new string[players];
		specialAbilityStr = new string[players];
		interactStr = new string[players];
		inventoryStr = new string[players];
		questsStr = new string[players];
		statsStr = new string[players];
		useItemStr = new string[players];
		useHealthStr = new string[players];
		itemAStr = new string[players];
		itemBStr = new string[players];
		itemXStr = new string[players];
		itemYStr = new string[players];
		item1Str = new string[players];
		item2Str = new string[players];
		item3Str = new string[players];
		item4Str = new string[players];
		item5Str = new string[players];
		menuJStr = new string[players];


		// Player 1 takes the K suffix only when their agent's controllerTypeSpecific is
		// "Keyboard", and player 2 always takes J. Nothing later in this class rebuilds these
		// names.
		for (int i = 0; i < players; i++)
		{
			string inputSuffix = string.Empty;
			if (i == 0)
			{
				if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
				{
					inputSuffix = "K";
				}
				else
				{
					inputSuffix = "J";
				}
			}
			else
			{
				inputSuffix = "J";
			}

			leftStr[i] = "MoveLeft" + inputSuffix;
			rightStr[i] = "MoveRight" + inputSuffix;
			downStr[i] = "MoveDown" + inputSuffix;
			upStr[i] = "MoveUp" + inputSuffix;
			aimLeftStr[i] = "AimLeft" + inputSuffix;
			aimRightStr[i] = "AimRight" + inputSuffix;
			aimDownStr[i] = "AimDown" + inputSuffix;
			aimUpStr[i] = "AimUp" + inputSuffix;
			// D-pad selection always uses the J names, even for a keyboard player 1.
			selectLeftStr[i] = "SelectLeftJ";
			selectRightStr[i] = "SelectRightJ";
			selectDownStr[i] = "SelectDownJ";
			selectUpStr[i] = "SelectUpJ";
			selectNextStr[i] = "SelectNext" + inputSuffix;
			selectPrevStr[i] = "SelectPrev" + inputSuffix;
			attackStr[i] = "Attack" + inputSuffix;
			cancelStr[i] = "Cancel" + inputSuffix;
			specialAbilityStr[i] = "SpecialAbility" + inputSuffix;
			interactStr[i] = "Interact" + inputSuffix;
			inventoryStr[i] = "Inventory" + inputSuffix;
			questsStr[i] = "Quests" + inputSuffix;
			statsStr[i] = "Stats" + inputSuffix;
			useItemStr[i] = "UseItem" + inputSuffix;
			useHealthStr[i] = "UseHealth" + inputSuffix;
			itemAStr[i] = "ItemA" + inputSuffix;
			itemBStr[i] = "ItemB" + inputSuffix;
			itemXStr[i] = "ItemX" + inputSuffix;
			itemYStr[i] = "ItemY" + inputSuffix;
			item1Str[i] = "Item1" + inputSuffix;
			item2Str[i] = "Item2" + inputSuffix;
			item3Str[i] = "Item3" + inputSuffix;
			item4Str[i] = "Item4" + inputSuffix;
			item5Str[i] = "Item5" + inputSuffix;
			// Gives "MenuJK" or "MenuJJ"; Update polls this action only for non-keyboard players.
			menuJStr[i] = "MenuJ" + inputSuffix;
		}
		// Sized for two players directly rather than by players; both values are 2.
		doAnalogNewsChange = new bool[2];
		analogNewsUpdateHelperRunning = new bool[2];
		startedNewAnalogNEWS = new bool[2];
	}

	/// <summary>
	/// Runs after every Awake, so the agents' GUI components exist by now. Only player 1, plus
	/// player 2 in coop mode, get keys, GUI references and a direction coroutine; that is why every
	/// per-player loop checks i == 0 || gc.coopMode.
	/// </summary>
	private void Start()
	{
		for (int i = 0; i < players; i++)
		{
			if (i == 0 || gc.coopMode)
			{
				// Sets controllerType, controller1 or controller2, and keyboardPlayer, which the
				// GUI button loop below depends on.
				ChangeKeys(i + 1, player[i].controllerTypeSpecific, false);
				inventory[i] = player[i].inventory.gameObject;
				mainGUI[i] = player[i].mainGUI;
				worldSpaceGUI[i] = player[i].worldSpaceGUI;
				invInterface[i] = mainGUI[i].invInterface;
				// One endless direction coroutine per active player, living as long as this
				// component.
				StartCoroutine(analogNEWSUpdate(i));
			}
		}
		myCamera = gc.cameraScript;

		// With a keyboard user, the Inventory, Quest and Character buttons on that player's main
		// GUI become clickable; setups with only gamepads leave them as they are.
		if (keyboardPlayer != null)
		{
			foreach (Transform child in keyboardPlayer.mainGUI.transform)
			{
				if (child.gameObject.name == "InvButton" || child.gameObject.name == "QuestButton" || child.gameObject.name == "CharacterButton")
				{
					child.GetComponent<UnityEngine.UI.Button>().interactable = true;
				}
			}
		}
	}

	/// <summary>
	/// Used on the title screen
	/// </summary>
	public void SetTitleControllers()
	{
		// Joystick 0 goes to player 1 and joystick 1 to player 2, each only if connected; the true
		// argument makes Rewired take the joystick from any other player first.
		if (ReInput.controllers.joystickCount > 0 && ReInput.controllers.Joysticks[0] != null)
		{
			rewiredPlayer[0].controllers.AddController(ReInput.controllers.Joysticks[0], true);
		}

		rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, ControllerType.Joystick, "Gamepad", "Default");
		// Player 2 is emptied before it may receive joystick 1, so with a single pad connected
		// player 2 ends up with no controller.
		rewiredPlayer[1].controllers.ClearAllControllers();

		if (ReInput.controllers.joystickCount > 1 && ReInput.controllers.Joysticks[1] != null)
		{
			rewiredPlayer[1].controllers.AddController(ReInput.controllers.Joysticks[1], true);
		}

		rewiredPlayer[1].controllers.maps.SetMapsEnabled(true, ControllerType.Joystick, "Gamepad", "Default");
	}

	/// <summary>
	/// Player 1's Default-category maps are switched off, and then either its Keyboard or its
	/// Gamepad category is enabled to match gc.playerAgent.controllerTypeSpecific. In coop or on
	/// the title screen, player 2's Gamepad maps are enabled and may be given joysticks; otherwise
	/// they are disabled.
	/// </summary>
	public void SetInGameControllers()
	{
		rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, ControllerType.Keyboard, "Default", "Default");
		rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, ControllerType.Joystick, "Default", "Default");

		if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
		{
			rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, ControllerType.Keyboard, "Keyboard", "Default");
			rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, ControllerType.Joystick, "Gamepad", "Default");
		}
		else
		{
			rewiredPlayer[0].controllers.maps.SetMapsEnabled(false, ControllerType.Keyboard, "Keyboard", "Default");
			rewiredPlayer[0].controllers.maps.SetMapsEnabled(true, ControllerType.Joystick, "Gamepad", "Default");
		}

		if (gc.coopMode || gc.menuGUI.titleScreen)
		{
			bool set = false;
			// Player 1 counts as a keyboard user if either the agent or the saved session says so.
			// In that case the first joystick is handed to player 2, and Rewired's saved user data
			// is then reloaded for the new assignment.
			if (gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
			{
				// player 1 uses the keyboard, so the first gamepad goes to player 2
				rewiredPlayer[1].controllers.ClearAllControllers();
				if (ReInput.controllers.joystickCount > 0 && ReInput.controllers.Joysticks[0] != null)
				{
					rewiredPlayer[1].controllers.AddController(ReInput.controllers.Joysticks[0], true);
					ReInput.userDataStore.Load();
					set = true;
				}
			}
			// On the title screen without that handoff, each connected pad goes to the matching
			// player.
			if (!set && gc.menuGUI.titleScreen)
			{
				if (ReInput.controllers.joystickCount > 0)
				{
					rewiredPlayer[0].controllers.AddController(ReInput.controllers.Joysticks[0], true);
				}
				if (ReInput.controllers.joystickCount > 1)
				{
					rewiredPlayer[1].controllers.AddController(ReInput.controllers.Joysticks[1], true);
				}
			}
			rewiredPlayer[1].controllers.maps.SetMapsEnabled(true, ControllerType.Joystick, "Gamepad", "Default");
		}
		else
		{
			rewiredPlayer[1].controllers.maps.SetMapsEnabled(false, ControllerType.Joystick, "Gamepad", "Default");
		}

		if (resetControls)
		{
			rewiredPlayer[0].controllers.maps.LoadDefaultMaps(ControllerType.Joystick);
			rewiredPlayer[0].controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
			rewiredPlayer[0].controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
			rewiredPlayer[1].controllers.maps.LoadDefaultMaps(ControllerType.Joystick);
			rewiredPlayer[1].controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
			rewiredPlayer[1].controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
		}
	}

	/// <summary>
	/// Returns a new ControllerScheme with every binding field copied from existingScheme; the
	/// fields hold strings, so the copy shares no mutable state with the source. A null argument
	/// throws on the first field read.
	/// </summary>
	public ControllerScheme TransferToMyScheme(ControllerScheme existingScheme)
	{
		ControllerScheme controllerScheme = new ControllerScheme();
		controllerScheme.leftKey = existingScheme.leftKey;
		controllerScheme.rightKey = existingScheme.rightKey;
		controllerScheme.downKey = existingScheme.downKey;
		controllerScheme.upKey = existingScheme.upKey;
		controllerScheme.aimLeftKey = existingScheme.aimLeftKey;
		controllerScheme.aimRightKey = existingScheme.aimRightKey;
		controllerScheme.aimDownKey = existingScheme.aimDownKey;
		controllerScheme.aimUpKey = existingScheme.aimUpKey;
		controllerScheme.selectLeftKey = existingScheme.selectLeftKey;
		controllerScheme.selectRightKey = existingScheme.selectRightKey;
		controllerScheme.selectDownKey = existingScheme.selectDownKey;
		controllerScheme.selectUpKey = existingScheme.selectUpKey;
		controllerScheme.selectNext = existingScheme.selectNext;
		controllerScheme.selectPrev = existingScheme.selectPrev;
		controllerScheme.attack = existingScheme.attack;
		controllerScheme.cancel = existingScheme.cancel;
		controllerScheme.specialAbility = existingScheme.specialAbility;
		controllerScheme.interact = existingScheme.interact;
		controllerScheme.inventory = existingScheme.inventory;
		controllerScheme.quests = existingScheme.quests;
		controllerScheme.stats = existingScheme.stats;
		controllerScheme.useItem = existingScheme.useItem;
		controllerScheme.useHealth = existingScheme.useHealth;
		controllerScheme.itemA = existingScheme.itemA;
		controllerScheme.itemB = existingScheme.itemB;
		controllerScheme.itemX = existingScheme.itemX;
		controllerScheme.itemY = existingScheme.itemY;
		controllerScheme.menu = existingScheme.menu;
		controllerScheme.item1 = existingScheme.item1;
		controllerScheme.item2 = existingScheme.item2;
		controllerScheme.item3 = existingScheme.item3;
		controllerScheme.item4 = existingScheme.item4;
		controllerScheme.item5 = existingScheme.item5;
		controllerScheme.selectNext = existingScheme.selectNext;
		controllerScheme.selectPrev = existingScheme.selectPrev;
		return controllerScheme;
	}

	/// <summary>
	/// Decides which device each player uses and records it in the agent's controllerType, in
	/// controller1 or controller2, and in keyboardPlayer. When saved session schemes exist and
	/// debug mode is off, the session's player1Controller decides, and reset picks the built-in
	/// scheme over the saved one. Otherwise playerScheme decides.
	/// </summary>
	public void ChangeKeys(int playerNum, string playerScheme, bool reset)
	{
		// Starts as a new copy of the keyboard defaults. In the fallback path below, a
		// playerScheme other than "Xbox" or "Keyboard" leaves this copy in place; it equals no
		// built-in scheme by reference, so no controller fields change.
		ControllerScheme controllerScheme = TransferToMyScheme(keyboard);
		if (gc.sessionDataBig.player1Keyboard != null && !gc.debugMode)
		{
			if (playerNum == 1)
			{
				if (gc.sessionDataBig.player1Controller == "Keyboard")
				{
					player[0].controllerType = "Keyboard";
					controller1 = "Keyboard";
					keyboardPlayer = player[0];
					if (reset)
					{
						controllerScheme = TransferToMyScheme(keyboard);
					}
					else
					{
						controllerScheme = TransferToMyScheme(gc.sessionDataBig.player1Keyboard);
					}
				}
				else if (gc.sessionDataBig.player1Controller == "Gamepad")
				{
					player[0].controllerType = "Gamepad";
					controller1 = "Xbox";
					keyboardPlayer = null;
					if (reset)
					{
						controllerScheme = TransferToMyScheme(xbox1);
					}
					else
					{
						controllerScheme = TransferToMyScheme(gc.sessionDataBig.player1Gamepad);
					}
				}
			}
			else if (playerNum == 2)
			{
				// Player 2 is always on a gamepad in this path; player[1] may be null here, so it
				// is checked first.
				if (player[1] != null)
				{
					player[1].controllerType = "Gamepad";
				}
				controller2 = "Xbox";
				// With player 1 on keyboard, player 2 owns the first gamepad (see
				// SetInGameControllers), so it takes the player-1 gamepad scheme.
				if (gc.sessionDataBig.player1Controller == "Keyboard")
				{
					if (reset)
					{
						controllerScheme = TransferToMyScheme(xbox1);
					}
					else
					{
						controllerScheme = TransferToMyScheme(gc.sessionDataBig.player1Gamepad);
					}
				}
				else if (reset)
				{
					controllerScheme = TransferToMyScheme(xbox2);
				}
				else
				{
					controllerScheme = TransferToMyScheme(gc.sessionDataBig.player2Gamepad);
				}
			}
		}
		else
		{
			if (playerScheme == "Xbox")
			{
				// Player 2 gets the second gamepad scheme only when player 1 already holds a
				// gamepad. For example, player 1 on "Keyboard" and player 2 on "Xbox" gives player
				// 2 xbox1.
				if (playerNum == 2 && controller1 == "Xbox")
				{
					controllerScheme = xbox2;
				}
				else
				{
					controllerScheme = xbox1;
				}
			}
			else if (playerScheme == "Keyboard")
			{
				controllerScheme = keyboard;
			}

			// These comparisons are by reference against the three built-in scheme objects.
			if (controllerScheme == keyboard)
			{
				if (playerNum == 1)
				{
					controller1 = "Keyboard";
					player[0].controllerType = "Keyboard";
					keyboardPlayer = player[0];
				}
				else if (playerNum == 2)
				{
					controller2 = "Keyboard";
					player[1].controllerType = "Keyboard";
					keyboardPlayer = player[1];
				}
			}
			else if (controllerScheme == xbox1 || controllerScheme == xbox2)
			{
				if (playerNum == 1)
				{
					controller1 = "Xbox";
					player[0].controllerType = "Gamepad";
				}
				else if (playerNum == 2)
				{
					controller2 = "Xbox";
					player[1].controllerType = "Gamepad";
				}
			}
		}
	}

	/// <summary>
	/// Runs three phases each frame. It polls input into the flag arrays (skipped while
	/// cantPressButtons is set or the level is finished), acts on the flags per player, and then
	/// clears them. Within the act phase, held checks come before released and pressed checks, so a
	/// hold timer only grows after the press frame has started it.
	/// </summary>
	private void Update()
	{
		if (!cantPressButtons && !gc.finishedLevel)
		{
			// The legacy Menu button only feeds player 1.
			if (Input.GetButtonDown("Menu"))
			{
				pressedMenu[0] = true;
			}
			if (Input.GetButtonUp("Menu"))
			{
				releasedMenu[0] = true;
			}
			if (Input.GetButton("Menu"))
			{
				heldMenu[0] = true;
			}
			if (Input.anyKeyDown)
			{
				timeUntilTimeout = 0f;
			}
			if (Input.GetKeyDown("r"))
			{
				pressedR = true;
			}
			if (gc.demoMode)
			{
				// All three keys must be down and at least one must have gone down this frame, so
				// the chord fires once instead of on every frame it is held; either way the scene
				// reloads to apply the toggled mode.
				if (Input.GetKey("m") && Input.GetKey("l") && Input.GetKey("i") && (Input.GetKeyDown("m") || Input.GetKeyDown("l") || Input.GetKeyDown("i")))
				{
					if (!gc.sessionDataBig.extraLifeMode)
					{
						gc.sessionDataBig.extraLifeMode = true;
						Debug.Log("Extra Life Mode On");
						SceneManager.LoadScene("MainGame");
					}
					else
					{
						gc.sessionDataBig.extraLifeMode = false;
						Debug.Log("Extra Life Mode Off");
						SceneManager.LoadScene("MainGame");
					}
				}
				// Changes music volume in steps of 5, clamped to 0..100, writes it to the session
				// and gc, applies it through the audio handler and saves it; for example 3 goes to
				// -2 and is clamped to 0.
				if (Input.GetKeyDown("o"))
				{
					int musicVolume = gc.sessionDataBig.musicVolume;
					musicVolume -= 5;
					if (musicVolume < 0)
					{
						musicVolume = 0;
					}
					gc.sessionDataBig.musicVolume = musicVolume;
					gc.musicVolume = musicVolume;
					gc.audioHandler.SetMusicVol();
					gc.saveLoad.SaveSettings();
					Debug.Log(musicVolume);
				}
				if (Input.GetKeyDown("p"))
				{
					int musicVolume = gc.sessionDataBig.musicVolume;
					musicVolume += 5;
					if (musicVolume > 100)
					{
						musicVolume = 100;
					}
					gc.sessionDataBig.musicVolume = musicVolume;
					gc.musicVolume = musicVolume;
					gc.audioHandler.SetMusicVol();
					gc.saveLoad.SaveSettings();
					Debug.Log(musicVolume);
				}
			}
			// Polling covers player 1, plus player 2 in coop mode.
			for (int i = 0; i < players; i++)
			{
				if (i == 0 || gc.coopMode)
				{
					// get input state
					if (rewiredPlayer[i].GetAnyButtonDown())
					{
						timeUntilTimeout = 0f;
					}

					// get button input
					{
						if (player[i].controllerType != "Keyboard")
						{
							if (rewiredPlayer[i].GetButtonDown(menuJStr[i]))
							{
								pressedMenu[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(menuJStr[i]))
							{
								releasedMenu[i] = true;
							}
							if (rewiredPlayer[i].GetButton(menuJStr[i]))
							{
								heldMenu[i] = true;
							}
						}

						// Gameplay buttons are read only for a living player with no menu open and
						// no per-player lock; otherwise none of these flags are set this frame.
						if (	!player[i].dead &&
								!gc.mainGUI.menuGUI.onMenu &&
								cantPressGameplayButtonsP[i] == 0)
						{
							if (rewiredPlayer[i].GetButtonDown(item1Str[i]))
							{
								pressedItem1[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(item1Str[i]))
							{
								releasedItem1[i] = true;
							}
							if (rewiredPlayer[i].GetButton(item1Str[i]))
							{
								heldItem1[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(item2Str[i]))
							{
								pressedItem2[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(item2Str[i]))
							{
								releasedItem2[i] = true;
							}
							if (rewiredPlayer[i].GetButton(item2Str[i]))
							{
								heldItem2[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(item3Str[i]))
							{
								pressedItem3[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(item3Str[i]))
							{
								releasedItem3[i] = true;
							}
							if (rewiredPlayer[i].GetButton(item3Str[i]))
							{
								heldItem3[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(item4Str[i]))
							{
								pressedItem4[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(item4Str[i]))
							{
								releasedItem4[i] = true;
							}
							if (rewiredPlayer[i].GetButton(item4Str[i]))
							{
								heldItem4[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(item5Str[i]))
							{
								pressedItem5[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(item5Str[i]))
							{
								releasedItem5[i] = true;
							}
							if (rewiredPlayer[i].GetButton(item5Str[i]))
							{
								heldItem5[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(attackStr[i]))
							{
								pressedAttack[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(attackStr[i]))
							{
								releasedAttack[i] = true;
							}
							if (rewiredPlayer[i].GetButton(attackStr[i]))
							{
								heldAttack[i] = true;
							}
							else
							{
								// While attack is not held, the interface's attack-on-interface
								// mark is cleared; keyCheck and keyCheckHeld refuse input while
								// that mark is set.
								mainGUI[i].invInterface.justPressedAttackOnInterface = false;
							}
							if (rewiredPlayer[i].GetButtonDown(cancelStr[i]))
							{
								pressedCancel[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(cancelStr[i]))
							{
								releasedCancel[i] = true;
							}
							if (rewiredPlayer[i].GetButton(cancelStr[i]))
							{
								heldCancel[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(specialAbilityStr[i]))
							{
								pressedSpecialAbility[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(specialAbilityStr[i]))
							{
								releasedSpecialAbility[i] = true;
							}
							if (rewiredPlayer[i].GetButton(specialAbilityStr[i]))
							{
								heldSpecialAbility[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(interactStr[i]))
							{
								pressedInteract[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(interactStr[i]))
							{
								releasedInteract[i] = true;
							}
							if (rewiredPlayer[i].GetButton(interactStr[i]))
							{
								heldInteract[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(inventoryStr[i]))
							{
								pressedInventory[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(inventoryStr[i]))
							{
								releasedInventory[i] = true;
							}
							if (rewiredPlayer[i].GetButton(inventoryStr[i]))
							{
								heldInventory[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(questsStr[i]))
							{
								pressedQuests[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(questsStr[i]))
							{
								releasedQuests[i] = true;
							}
							if (rewiredPlayer[i].GetButton(questsStr[i]))
							{
								heldQuests[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(statsStr[i]))
							{
								pressedStats[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(statsStr[i]))
							{
								releasedStats[i] = true;
							}
							if (rewiredPlayer[i].GetButton(statsStr[i]))
							{
								heldStats[i] = true;
							}
							// UseHealth goes through keyCheck, which also covers the trigger-axis
							// path; a plain Rewired button-down is the second source.
							if (keyCheck("UseHealth", player[i]))
							{
								pressedUseHealth[i] = true;
							}
							else if (rewiredPlayer[i].GetButtonDown(useHealthStr[i]))
							{
								pressedUseHealth[i] = true;
							}
							if (rewiredPlayer[i].GetButtonUp(useHealthStr[i]))
							{
								releasedUseHealth[i] = true;
							}
							if (rewiredPlayer[i].GetButton(useHealthStr[i]))
							{
								heldUseHealth[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(selectUpStr[i]))
							{
								pressedSelectUp[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(selectDownStr[i]))
							{
								pressedSelectDown[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(selectLeftStr[i]))
							{
								pressedSelectLeft[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(selectRightStr[i]))
							{
								pressedSelectRight[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(selectNextStr[i]))
							{
								pressedSelectNext[i] = true;
							}
							if (rewiredPlayer[i].GetButtonDown(selectPrevStr[i]))
							{
								pressedSelectPrev[i] = true;
							}

							// These shared flags come from player 1's Rewired player and from the
							// legacy Input manager, whatever i is.
							if (rewiredPlayer[0].GetButton("ModifierK"))
							{
								pressedShift = true;
							}
							if (rewiredPlayer[0].GetButton("ExtraInfo"))
							{
								pressedExtraInfo = true;
							}
							if (rewiredPlayer[0].GetButtonDown("TeleportToObjective"))
							{
								pressedTeleportToObjective = true;
							}
							if (Input.GetButtonDown("Teleport"))
							{
								pressedTeleport = true;
							}
							if (Input.GetButtonDown("Teleport2"))
							{
								pressedTeleport2 = true;
							}
							if (Input.GetButtonDown("ZoomIn"))
							{
								pressedZoomIn = true;
							}
							if (Input.GetButtonDown("ZoomOut"))
							{
								pressedZoomOut = true;
							}
							if (Input.GetButtonDown("Pause"))
							{
								pressedPause = true;
							}
							if (Input.GetButtonDown("NextLevel"))
							{
								pressedNextLevel = true;
							}
							if (player[i].controllerType == "Keyboard")
							{
								if (Input.GetKeyDown("6"))
								{
									pressed6 = true;
								}
								if (Input.GetKeyDown("7"))
								{
									pressed7 = true;
								}
								if (Input.GetKeyDown("8"))
								{
									pressed8 = true;
								}
								if (Input.GetKeyDown("9"))
								{
									pressed9 = true;
								}
								if (Input.GetKeyDown("0"))
								{
									pressed0 = true;
								}

								// RightClickInvInterface and RightClickWorldSpaceGUI run every
								// frame because each comes first in its condition; either one
								// reporting true marks the right click as handled.
								if (invInterface[i].RightClickInvInterface() && !rightClickSuccess)
								{
									rightClickSuccess = true;
								}
								if (worldSpaceGUI[i].RightClickWorldSpaceGUI() && !rightClickSuccess)
								{
									rightClickSuccess = true;
								}
								foreach (InvSlot invSlot in invInterface[i].Slots)
								{
									if (invSlot.isActiveAndEnabled)
									{
										int toolbarSlot = -1;
										// Shift plus a number key over an active slot moves that
										// slot's item to the toolbar: number n gives toolbar index
										// n - 1, placed at playerInvSlots + index. The number flag
										// is cleared so the toolbar shortcut later in Update does
										// not also use item n. For example, Shift+3 moves the item
										// to playerInvSlots + 2.
										if (pressedItem1[i] && pressedShift && invSlot.overSlot)
										{
											pressedItem1[i] = false;
											toolbarSlot = 0;
										}
										if (pressedItem2[i] && pressedShift && invSlot.overSlot)
										{
											pressedItem2[i] = false;
											toolbarSlot = 1;
										}
										if (pressedItem3[i] && pressedShift && invSlot.overSlot)
										{
											pressedItem3[i] = false;
											toolbarSlot = 2;
										}
										if (pressedItem4[i] && pressedShift && invSlot.overSlot)
										{
											pressedItem4[i] = false;
											toolbarSlot = 3;
										}
										if (pressedItem5[i] && pressedShift && invSlot.overSlot)
										{
											pressedItem5[i] = false;
											toolbarSlot = 4;
										}
										// Chest, NPC chest and use-on slots never move to the
										// toolbar.
										if (toolbarSlot != -1 && invSlot.slotType != "Chest" && invSlot.slotType != "NPCChest" && invSlot.slotType != "UseOn")
										{
											invSlot.database.MoveItemToToolbarSlot(invSlot.ListSlot(), invSlot.database.playerInvSlots + toolbarSlot);
											StartCoroutine(invInterface[i].SwitchTooltip(invSlot));
										}
										if (invSlot.rightClickSlot() && !rightClickSuccess)
										{
											rightClickSuccess = true;
										}
									}
								}
								if (Input.GetMouseButtonDown(1) && !cantRightClick)
								{
									// A right click that nothing else handled, made away from both
									// GUIs or with the quest sheet open, closes panels. An open
									// quest sheet closes only if player 1's agent opened it;
									// otherwise the inventory, character sheet and big image
									// close.
									if ((!mainGUI[i].overInterface && !worldSpaceGUI[i].overInterface && !rightClickSuccess) || mainGUI[i].openedQuestSheet) // if not right clicking part of world space gui
									{
										if (gc.mainGUI.questSheetScript.openedByPlayer != null)
										{
											if (gc.mainGUI.questSheetScript.openedByPlayer == gc.playerAgent)
											{
												mainGUI[i].HideQuestSheet();
												if (player[i].interactionHelper.interactionObject != null)
												{
													player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
												}
											}
										}
										else
										{
											mainGUI[i].HideInventory();
											mainGUI[i].HideCharacterSheet();
											mainGUI[i].HideBigImage();
											if (player[i].interactionHelper.interactionObject != null)
											{
												// StopInteraction is looked up on the interaction
												// object's parent first. If that throws, for example
												// when there is no parent or the parent has no
												// PlayfieldObject, the object's own component is
												// used.
												try
												{
													player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
												}
												catch
												{
													player[i].interactionHelper.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
												}
											}
										}
									}
								}
							}
							else
							{
								// Gamepad: a D-pad press while an active slot is under the cursor
								// moves its item to a toolbar slot (up 0, left 1, right 2, down
								// 3). This is the order in which the D-pad uses toolbar items when
								// no interface is open, and the matching face-button hold timer
								// (Y, X, B, A) is reset.
								foreach (InvSlot invSlot2 in invInterface[i].Slots)
								{
									if (invSlot2.isActiveAndEnabled)
									{
										int toolbarSlot = -1;
										if (rewiredPlayer[i].GetButtonDown(selectUpStr[i]) && invSlot2.overSlot)
										{
											toolbarSlot = 0;
											heldItemYTime[i] = 0f;
										}
										if (rewiredPlayer[i].GetButtonDown(selectLeftStr[i]) && invSlot2.overSlot)
										{
											toolbarSlot = 1;
											heldItemXTime[i] = 0f;
										}
										if (rewiredPlayer[i].GetButtonDown(selectRightStr[i]) && invSlot2.overSlot)
										{
											toolbarSlot = 2;
											heldItemBTime[i] = 0f;
										}
										if (rewiredPlayer[i].GetButtonDown(selectDownStr[i]) && invSlot2.overSlot)
										{
											toolbarSlot = 3;
											heldItemATime[i] = 0f;
										}
										// The move happens only while the inventory is open and
										// not transparent.
										if (	toolbarSlot != -1 && invSlot2.slotType != "Chest" &&
												invSlot2.slotType != "NPCChest" && invSlot2.slotType != "UseOn" &&
												mainGUI[i].openedInventory && !mainGUI[i].invInterface.transparentInventory )
										{
											invSlot2.database.MoveItemToToolbarSlot(invSlot2.ListSlot(), invSlot2.database.playerInvSlots + toolbarSlot);
											StartCoroutine(invInterface[i].SwitchTooltip(invSlot2));
											justMovedToToolbar[i] = true;
										}
										// Called for every active slot each frame; its result is
										// not used on this path.
										invSlot2.rightClickSlot();
									}
								}
							}
						}
						else if (pressedSpecialAbilityTime[i] > 0f)
						{
							// While gameplay input is blocked (dead, on a menu, or locked), a
							// running special-ability charge is released so it does not stay on.
							pressedSpecialAbilityTime[i] = 0f;
							player[i].statusEffects.ReleasedSpecialAbility();
						}
						invInterface[i].preventRightClicks = false;
					}
				}
			}
			// Demo-mode idle timeout. Time.deltaTime is scaled, so dividing by timeScale gives
			// real seconds: at timeScale 0.5, a 0.008 s step adds 0.016. Paused frames add
			// nothing, which also avoids dividing by zero.
			if (gc.demoMode)
			{
				if (Time.timeScale != 0f)
				{
					timeUntilTimeout += Time.deltaTime * (1f / Time.timeScale);
				}
				if (timeUntilTimeout >= 90f && gc.levelType != "Attract")
				{
					gc.loadLevel.RestartGame(201);
				}
			}
		}

		// Dispatch phase. It runs even when polling was blocked this frame, and Submit and Extra
		// are read from Rewired directly here.
		for (int j = 0; j < players; j++)
		{
			if (j == 0 || gc.coopMode)
			{
				// Submit continues from the level-end stats screen, or after death opens character
				// select (the main menu in demo mode). In single player it waits for player 1's
				// death animation; in coop it waits until both players are dead or ghosts.
				if (rewiredPlayer[j].GetButtonDown("UISubmit") || rewiredPlayer[j].GetButtonDown("UISubmit2"))
				{
					if (!gc.mainGUI.openedCharacterSelect && !gc.mainGUI.menuGUI.onMenu)
					{
						if (gc.finishedLevel)
						{
							player[j].mainGUI.statsScreenScript.Continue();
						}
						else if (player[0].dead && !player[0].fakeDead && !gc.coopMode && player[0].mainGUI.questNotification.deathAnimationComplete)
						{
							if (gc.demoMode)
							{
								gc.mainGUI.questNotification.GetComponent<CanvasGroup>().alpha = 0f;
								gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
								if (gc.coopMode)
								{
									gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
								}
								gc.worldSpaceGUI.HideEverything();
								gc.mainGUI.ShowMainMenu();
							}
							else
							{
								gc.mainGUI.HideCharacterSelect();
								gc.mainGUI.ShowCharacterSelect();
							}
						}
						else if (gc.coopMode)
						{
							if (((player[0].dead && !player[0].fakeDead) || player[0].ghost) && player[0].mainGUI.questNotification.deathAnimationComplete)
							{
								if ((player[1].dead && !player[1].fakeDead) || player[1].ghost)
								{
									if (gc.demoMode)
									{
										gc.mainGUI.questNotification.GetComponent<CanvasGroup>().alpha = 0f;
										gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
										if (gc.coopMode)
										{
											gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup>().alpha = 0f;
										}
										gc.worldSpaceGUI.HideEverything();
										gc.mainGUI.ShowMainMenu();
									}
									else
									{
										gc.mainGUI.ShowCharacterSelect();
									}
								}
							}
						}
					}
				}
				// UIExtra restarts from level 0 when the single player, or both coop players, are
				// dead, except in alphasMode.
				if (rewiredPlayer[j].GetButtonDown("UIExtra"))
				{
					if (!gc.mainGUI.openedCharacterSelect && !gc.mainGUI.menuGUI.onMenu)
					{
						if (player[0].dead && !player[0].fakeDead && !gc.coopMode)
						{

							if (!gc.alphasMode)
							{
								gc.loadLevel.RestartGame(0);
							}
						}
						else if (gc.coopMode && ((player[0].dead && !player[0].fakeDead) || player[0].ghost) && ((player[1].dead && !player[1].fakeDead) || player[1].ghost) && !gc.alphasMode)
						{
							gc.loadLevel.RestartGame(0);
						}
					}
				}
				// Gameplay actions run only when neither GUI lock is set for this player and the
				// global lock is 0.
				if (!mainGUI[j].noInterfaceControl && !mainGUI[j].noGameplayControl && cantPressGameplayButtons == 0)
				{
					if (pressedInventory[j] && useItemCheck("Inventory", j + 1) && !mainGUI[j].characterSelect.activeSelf)
					{
						mainGUI[j].ToggleInventory();
					}
					if (pressedStats[j] && useItemCheck("Stats", j + 1) && !mainGUI[j].characterSelect.activeSelf)
					{
						mainGUI[j].ToggleCharacterSheet();
					}
					// Previous and next cycle weapons, except with a scrolling menu open, in
					// HomeBase levels, or for a keyboard player whose pointer is over an open
					// character sheet.
					if (	pressedSelectPrev[j] && !player[j].mainGUI.openedScrollingMenu &&
							gc.levelType != "HomeBase" && (!(player[j].controllerType == "Keyboard") || !player[j].mainGUI.openedCharacterSheet || !player[j].mainGUI.overInterface)	)
					{
						player[j].inventory.cycleWeapon("Up");
					}
					if (	pressedSelectNext[j] && !player[j].mainGUI.openedScrollingMenu &&
							gc.levelType != "HomeBase" && (!(player[j].controllerType == "Keyboard") || !player[j].mainGUI.openedCharacterSheet || !player[j].mainGUI.overInterface))
					{
						player[j].inventory.cycleWeapon("Down");
					}
					// With no interface showing, or with a transparent inventory, the D-pad uses
					// toolbar items: up uses index playerInvSlots, left +1, right +2, down +3, and
					// useItem +4. InvSlot.autoSort picks whether the sorted list or the raw item
					// list is indexed.
					if (pressedSelectUp[j] && ( (!mainGUI[j].showingInterface || mainGUI[j].invInterface.transparentInventory) ) )
					{
						if (InvSlot.autoSort)
						{
							player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots].OperateItem();
						}
						else
						{
							player[j].inventory.InvItemList[player[j].inventory.playerInvSlots].OperateItem();
						}
					}
					if (pressedSelectDown[j] && ((!mainGUI[j].showingInterface || mainGUI[j].invInterface.transparentInventory)))
					{
						if (InvSlot.autoSort)
						{
							player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots + 3].OperateItem();
						}
						else
						{
							player[j].inventory.InvItemList[player[j].inventory.playerInvSlots + 3].OperateItem();
						}
					}
					if (pressedSelectLeft[j] && ((!mainGUI[j].showingInterface || mainGUI[j].invInterface.transparentInventory)))
					{
						if (InvSlot.autoSort)
						{
							player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots + 1].OperateItem();
						}
						else
						{
							player[j].inventory.InvItemList[player[j].inventory.playerInvSlots + 1].OperateItem();
						}
					}
					if (pressedSelectRight[j] && ((!mainGUI[j].showingInterface || mainGUI[j].invInterface.transparentInventory)))
					{
						if (InvSlot.autoSort)
						{
							player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots + 2].OperateItem();
						}
						else
						{
							player[j].inventory.InvItemList[player[j].inventory.playerInvSlots + 2].OperateItem();
						}
					}
					if (pressedUseItem[j] && ((!mainGUI[j].showingInterface || mainGUI[j].invInterface.transparentInventory)))
					{
						if (InvSlot.autoSort)
						{
							player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots + 4].OperateItem();
						}
						else
						{
							player[j].inventory.InvItemList[player[j].inventory.playerInvSlots + 4].OperateItem();
						}
					}
					// Face-button hold timers: the press sets 0.01 so this branch starts adding
					// deltaTime on later frames, and release sets it back to zero.
					if (heldItemA[j] && heldItemATime[j] > 0f)
					{
						heldItemATime[j] += Time.deltaTime;
					}
					if (releasedItemA[j])
					{
						heldItemATime[j] = 0f;
					}
					if (pressedItemA[j])
					{
						// A face button uses a toolbar item only while useItem is held, with no
						// item moved to the toolbar this frame and the inventory closed or
						// transparent. A maps to +3, B to +2, X to +1 and Y to +0, the same slots
						// as D-pad down, right, left and up.
						if (!justMovedToToolbar[j] && heldUseItem[j] && ( (!mainGUI[j].openedInventory || mainGUI[j].invInterface.transparentInventory) ) )
						{
							if (InvSlot.autoSort)
							{
								player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots + 3].OperateItem();
							}
							else
							{
								player[j].inventory.InvItemList[player[j].inventory.playerInvSlots + 3].OperateItem();
							}
						}
						heldItemATime[j] = 0.01f;
					}
					if (heldItemB[j] && heldItemBTime[j] > 0f)
					{
						heldItemBTime[j] += Time.deltaTime;
					}
					if (releasedItemB[j])
					{
						heldItemBTime[j] = 0f;
					}
					if (pressedItemB[j])
					{
						if (!justMovedToToolbar[j] && heldUseItem[j] && ( (!mainGUI[j].openedInventory || mainGUI[j].invInterface.transparentInventory) ) )
						{
							if (InvSlot.autoSort)
							{
								player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots + 2].OperateItem();
							}
							else
							{
								player[j].inventory.InvItemList[player[j].inventory.playerInvSlots + 2].OperateItem();
							}
						}
						heldItemBTime[j] = 0.01f;
					}
					if (heldItemX[j] && heldItemXTime[j] > 0f)
					{
						heldItemXTime[j] += Time.deltaTime;
					}
					if (releasedItemX[j])
					{
						heldItemXTime[j] = 0f;
					}
					if (pressedItemX[j])
					{
						if (!justMovedToToolbar[j] && heldUseItem[j] && ( (!mainGUI[j].openedInventory || mainGUI[j].invInterface.transparentInventory) ) )
						{
							if (InvSlot.autoSort)
							{
								player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots + 1].OperateItem();
							}
							else
							{
								player[j].inventory.InvItemList[player[j].inventory.playerInvSlots + 1].OperateItem();
							}
						}
						heldItemXTime[j] = 0.01f;
					}
					if (heldItemY[j] && heldItemYTime[j] > 0f)
					{
						heldItemYTime[j] += Time.deltaTime;
					}
					if (releasedItemY[j])
					{
						heldItemYTime[j] = 0f;
					}
					if (pressedItemY[j])
					{
						if (!justMovedToToolbar[j] && heldUseItem[j] && ( (!mainGUI[j].openedInventory || mainGUI[j].invInterface.transparentInventory) ) )
						{
							if (InvSlot.autoSort)
							{
								player[j].inventory.sortedItemList[player[j].inventory.playerInvSlots].OperateItem();
							}
							else
							{
								player[j].inventory.InvItemList[player[j].inventory.playerInvSlots].OperateItem();
							}
						}
						heldItemYTime[j] = 0.01f;
					}
					if (pressedAttack[j])
					{
						// Attacking ends any special-ability charge.
						pressedSpecialAbilityTime[j] = 0f;
						player[j].statusEffects.ReleasedSpecialAbility();
					}
					if (pressedSpecialAbility[j])
					{
						// For a keyboard player, a special-ability press over either GUI or during
						// the right-click cooldown does nothing.
						if (player[j].controllerType == "Keyboard" && (mainGUI[j].overInterface || worldSpaceGUI[j].overInterface || cantRightClick))
						{
							
						}
                        else
                        {
                            // A charge starts only with no interface or target shown, the player
                            // not operating, no attack on the interface, and the game unpaused.
                            // The positive timer is what lets the held branch continue the charge.
                            if (!mainGUI[j].showingInterface && !player[j].isOperating && !mainGUI[j].showingTarget && !mainGUI[j].invInterface.justPressedAttackOnInterface && Time.timeScale > 0f)
                            {
                                pressedSpecialAbilityTime[j] += Time.deltaTime;
                                player[j].statusEffects.PressedSpecialAbility();
                            }
                        }
					}
					if (heldSpecialAbility[j])
					{
						// If any condition fails mid-hold, or no charge was started, the ability
						// is released.
						if (!mainGUI[j].showingInterface && !player[j].isOperating && !mainGUI[j].showingTarget && !mainGUI[j].invInterface.justPressedAttackOnInterface && Time.timeScale > 0f && pressedSpecialAbilityTime[j] > 0f)
						{
							pressedSpecialAbilityTime[j] += Time.deltaTime;
							player[j].statusEffects.HeldSpecialAbility();
						}
						else
						{
							pressedSpecialAbilityTime[j] = 0f;
							player[j].statusEffects.ReleasedSpecialAbility();
						}
					}
					if (releasedSpecialAbility[j])
					{
						pressedSpecialAbilityTime[j] = 0f;
						player[j].statusEffects.ReleasedSpecialAbility();
					}
					// Gamepad hold-to-teleport. The timer, started by a Quests press, grows in
					// real seconds while the button is held; past 0.4 the player teleports and the
					// timer returns to 0, so the release does not toggle the quest sheet. For
					// example, a 0.2 s tap toggles the sheet on release, while a 0.5 s hold
					// teleports at 0.4 and toggles nothing.
					if (heldQuests[j] && player[j].controllerType != "Keyboard" &&
						!mainGUI[j].showingInterface && pressedQuestsTime[j] > 0f &&
						Time.timeScale > 0f && player[j].controllerType != "Keyboard" &&
						!player[j].teleporting)
					{
						pressedQuestsTime[j] += Time.deltaTime * (1f / Time.timeScale);
						if (pressedQuestsTime[j] > 0.4f)
						{
							player[j].TeleportToObjective();
							pressedQuestsTime[j] = 0f;
						}
					}
					// Only a release whose timer is still positive, meaning a short tap, toggles
					// the sheet, and never while another player has it open.
					if (releasedQuests[j])
					{
						if (player[j].controllerType != "Keyboard" && useItemCheck("Quests", j + 1))
						{
							if (mainGUI[j].questSheetScript.openedByPlayer == null || mainGUI[j].questSheetScript.openedByPlayer == mainGUI[j].agent)
							{
								if (!mainGUI[j].characterSelect.activeSelf && pressedQuestsTime[j] > 0f)
								{
									mainGUI[j].ToggleQuestSheet();
								}
							}
						}
						pressedQuestsTime[j] = 0f;
					}
					// Keyboard players, or a gamepad player with another panel open, toggle the
					// quest sheet at once on press; otherwise the press only starts the hold
					// timer.
					if (pressedQuests[j])
					{
						if (player[j].controllerType == "Keyboard" || mainGUI[j].openedBigImage || mainGUI[j].openedCharacterSheet || mainGUI[j].openedInventory || worldSpaceGUI[j].openedObjectButtons)
						{
							if (useItemCheck("Quests", j + 1))
							{
								if (mainGUI[j].questSheetScript.openedByPlayer == null || mainGUI[j].questSheetScript.openedByPlayer == mainGUI[j].agent)
								{
									if (!mainGUI[j].characterSelect.activeSelf) // don't toggle the quest sheet while selecting a character
									{
										mainGUI[j].ToggleQuestSheet();
									}
								}
							}
						}
						else if (	!mainGUI[j].showingInterface && !player[j].isOperating &&
									Time.timeScale > 0f && !mainGUI[j].justClosedQuestSheet &&
									!player[j].teleporting && player[j].controllerType != "Keyboard")
						{
							pressedQuestsTime[j] += Time.deltaTime * (1f / Time.timeScale);
						}
					}
					// Cancel picks a health item when no interface, operation or target is active,
					// and hides a thrown item. For gamepads it also hides a shown target and
					// closes the top open layer through CancelThings.
					if (pressedCancel[j])
					{
						if (!mainGUI[j].showingInterface)
						{
							if (!mainGUI[j].showingInterface && !player[j].isOperating && !mainGUI[j].showingTarget && Time.timeScale > 0f)
							{
								player[j].inventory.ChooseHealthItem();
							}
						}
						if (!mainGUI[j].showingInterface)
						{
							mainGUI[j].invInterface.HideThrownItem();
						}
						if (mainGUI[j].showingTarget && player[j].controllerType != "Keyboard")
						{
							gc.audioHandler.Play(player[j], "BeginCombine");
							mainGUI[j].invInterface.HideTarget();
						}
						if (useItemCheck("Cancel", j + 1) && player[j].controllerType != "Keyboard")
						{
							CancelThings(j);
						}
					}
					// Gamepad interact hold: past 0.25 real seconds, extra info is shown every
					// frame while the button is held, and releasing after that hides it. The
					// interface's interact flags are cleared on every release.
					if (heldInteract[j] && !mainGUI[j].showingInterface && pressedInteractTime[j] > 0f && Time.timeScale > 0f && player[j].controllerType != "Keyboard")
					{
						pressedInteractTime[j] += Time.deltaTime * (1f / Time.timeScale);
						if (pressedInteractTime[j] > 0.25f)
						{
							mainGUI[j].HeldExtraInfo();
						}
					}
					if (releasedInteract[j])
					{
						mainGUI[j].invInterface.justClosedInterface = false;
						mainGUI[j].invInterface.justPressedInteract = false;
						if (pressedInteractTime[j] > 0.25f && player[j].controllerType != "Keyboard")
						{
							mainGUI[j].ReleasedExtraInfo();
						}
						pressedInteractTime[j] = 0f;
					}
					if (pressedInteract[j])
					{
						// Interact closes an open big image once no interface animation is running
						// and marks justClosedInterface; it starts the hold timer when nothing
						// else is shown.
						if (mainGUI[j].openedBigImage && mainGUI[j].interfaceAnimsPlaying == 0)
						{
							mainGUI[j].HideBigImage();
							mainGUI[j].invInterface.justClosedInterface = true;
						}
						if (!mainGUI[j].showingInterface && !mainGUI[j].showingTarget && Time.timeScale > 0f && player[j].controllerType != "Keyboard")
						{
							pressedInteractTime[j] += Time.deltaTime * (1f / Time.timeScale);
						}
					}
					if (j == 0 && player[j].controllerType == "Keyboard")
					{
						// Keyboard player 1 sees extra info while its button is held and hides it
						// once the button is up; the objective teleport has its own button.
						if (pressedExtraInfo)
						{
							if (!gc.mainGUI.showingInterface && Time.timeScale > 0f)
							{
								gc.mainGUI.HeldExtraInfo();
							}
						}
						else if (gc.mainGUI.openedExtraInfo)
						{
							gc.mainGUI.ReleasedExtraInfo();
						}
						if (pressedTeleportToObjective && !player[j].teleporting && gc.staticChunk == string.Empty)
						{
							player[j].TeleportToObjective();
						}
					}
					if (pressedUseHealth[j])
					{
						player[j].inventory.ChooseHealthItem();
					}
					// A Menu press does nothing on the title screen. Otherwise an open menu
					// closes. If the menu is closed, an open interface or target is closed first
					// when the menu button is no longer held, and in any other case the main menu
					// opens.
					if (pressedMenu[j] && gc.mainGUI.menuGUI.titleScreen)
					{
					}
					else if (pressedMenu[j] && !gc.mainGUI.menuGUI.onMenu)
					{
						// AlphaControls2 toggle Main Menu
						if (gc.mainGUI.menuGUI.gameObject.activeSelf)
						{
							gc.mainGUI.HideMainMenu();
						}
						else
						{
							if ((player[j].mainGUI.showingInterface || player[j].mainGUI.showingTarget) && !rewiredPlayer[j].GetButton(menuJStr[j])) // also hides if you press start with an item button open
							{
								CancelThings(j);
								if (gc.mainGUI.questNotification.deathSequenceBegan && !gc.mainGUI.openedCharacterSelect)
								{
									gc.mainGUI.ShowMainMenu();
								}
								if (mainGUI[j].openedCharacterSelect)
								{
									mainGUI[j].HideCharacterSelect();
								}
							}
							else
							{
								gc.mainGUI.ShowMainMenu();
							}
						}
						StartCoroutine(gc.mainGUI.ClosingMenu());
					}
					// The number-key shortcuts below go through keyboardPlayer, so without one the
					// flags are cleared and those blocks never run.
					if (keyboardPlayer == null)
					{
						pressedItem1[j] = pressedItem2[j] = pressedItem3[j] = pressedItem4[j] = pressedItem5[j] = false;
					}
					// Any number key closes the keyboard player's open object buttons by stopping
					// the real interaction object, or failing that the interaction agent.
					if (pressedItem1[j] || pressedItem2[j] || pressedItem3[j] || pressedItem4[j] || pressedItem5[j])
					{
						if (keyboardPlayer.worldSpaceGUI.openedObjectButtons)
						{
							if (keyboardPlayer.interactionHelper.interactionObjectReal != null)
							{
								keyboardPlayer.interactionHelper.interactionObjectReal.StopInteraction();
							}
							else if (keyboardPlayer.interactionHelper.interactionAgent != null)
							{
								keyboardPlayer.interactionHelper.interactionAgent.StopInteraction();
							}
						}
					}
					// Item1 to Item5 use toolbar slots playerInvSlots + 0 to +4 of the keyboard
					// player's inventory, whichever player j is, unless this player's use-on panel
					// is open.
					if (pressedItem1[j] && !(player[j].worldSpaceGUI.openedUseOn))
					{
						if (InvSlot.autoSort)
						{
							keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots].OperateItem();
						}
						else
						{
							keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots].OperateItem();
						}
					}
					if (pressedItem2[j] && !(player[j].worldSpaceGUI.openedUseOn))
					{
						if (InvSlot.autoSort)
						{
							keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 1].OperateItem();
						}
						else
						{
							keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 1].OperateItem();
						}
					}
					if (pressedItem3[j] && !(player[j].worldSpaceGUI.openedUseOn))
					{
						if (InvSlot.autoSort)
						{
							keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 2].OperateItem();
						}
						else
						{
							keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 2].OperateItem();
						}
					}
					if (pressedItem4[j] && !(player[j].worldSpaceGUI.openedUseOn))
					{
						if (InvSlot.autoSort)
						{
							keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 3].OperateItem();
						}
						else
						{
							keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 3].OperateItem();
						}
					}
					if (pressedItem5[j] && !(player[j].worldSpaceGUI.openedUseOn))
					{
						if (InvSlot.autoSort)
						{
							keyboardPlayer.inventory.sortedItemList[keyboardPlayer.inventory.playerInvSlots + 4].OperateItem();
						}
						else
						{
							keyboardPlayer.inventory.InvItemList[keyboardPlayer.inventory.playerInvSlots + 4].OperateItem();
						}
					}
					// Debug only: moves player 1 to the mouse, stops it, and sets fixed zoom
					// levels of 1.5 when scaled down, otherwise 0.9, with both split-screen
					// cameras at 0.8.
					if (pressedTeleport && gc.debugControls)
					{
						player[0].movement.SetPositionToMouse(player[0].agentCamera.actualCamera);
						player[0].rb.velocity = Vector2.zero;
						if (gc.scaledDown)
						{
							myCamera.zoomLevel = 1.5f;
						}
						else
						{
							myCamera.zoomLevel = 0.9f;
							if (gc.coopMode && gc.splitScreen)
							{
								gc.cameraScriptS1.zoomLevel = 0.8f;
								gc.cameraScriptS2.zoomLevel = 0.8f;
							}
						}
						player[0].agentCamera.fastLerpTime = 1f;
						gc.tileInfo.DirtyWalls();
					}
					// Same as above for player 2, only in coop.
					if (pressedTeleport2 && gc.debugControls && gc.coopMode)
					{
						player[1].movement.SetPositionToMouse(player[1].agentCamera.actualCamera);
						player[1].rb.velocity = Vector2.zero;
						if (gc.scaledDown)
						{
							myCamera.zoomLevel = 1.5f;
						}
						else
						{
							myCamera.zoomLevel = 0.9f;
							if (gc.coopMode && gc.splitScreen)
							{
								gc.cameraScriptS1.zoomLevel = 0.8f;
								gc.cameraScriptS2.zoomLevel = 0.8f;
							}
						}
						player[1].agentCamera.fastLerpTime = 1f;
						gc.tileInfo.DirtyWalls();
					}
					// Debug zoom steps of 0.1, mirrored on both split-screen cameras.
					if (pressedZoomIn && gc.debugControls)
					{
						myCamera.zoomLevel += 0.1f;
						if (gc.coopMode && gc.splitScreen)
						{
							gc.cameraScriptS1.zoomLevel += 0.1f;
							gc.cameraScriptS2.zoomLevel += 0.1f;
						}
					}
					if (pressedZoomOut && gc.debugControls)
					{
						myCamera.zoomLevel -= 0.1f;
						if (gc.coopMode && gc.splitScreen)
						{
							gc.cameraScriptS1.zoomLevel -= 0.1f;
							gc.cameraScriptS2.zoomLevel -= 0.1f;
						}
					}
					if (pressedPause && gc.debugControls)
					{
						// Debug pause toggles mainTimeScale between 0 and the selected time scale.
						if (Time.timeScale == 0f)
						{
							gc.mainTimeScale = gc.selectedTimeScale;
						}
						else
						{
							gc.mainTimeScale = 0f;
						}
					}
					if (pressedNextLevel && gc.debugControls)
					{
						gc.loadLevel.NextLevel();
					}
				}
			}
			// Clearing runs for every j, active or not, and outside the polling gate, so no flag
			// lasts past this frame. Attack flags are left for FixedUpdate, and the shared single
			// flags are cleared during j = 0, so later passes see them false.
			pressedCancel[j] = false;
			releasedCancel[j] = false;
			heldCancel[j] = false;
			pressedSpecialAbility[j] = false;
			releasedSpecialAbility[j] = false;
			heldSpecialAbility[j] = false;
			pressedInteract[j] = false;
			releasedInteract[j] = false;
			heldInteract[j] = false;
			pressedInventory[j] = false;
			releasedInventory[j] = false;
			heldInventory[j] = false;
			pressedQuests[j] = false;
			releasedQuests[j] = false;
			heldQuests[j] = false;
			pressedStats[j] = false;
			releasedStats[j] = false;
			heldStats[j] = false;
			pressedUseItem[j] = false;
			releasedUseItem[j] = false;
			heldUseItem[j] = false;
			pressedUseHealth[j] = false;
			releasedUseHealth[j] = false;
			heldUseHealth[j] = false;
			pressedItemA[j] = false;
			releasedItemA[j] = false;
			heldItemA[j] = false;
			pressedItemB[j] = false;
			releasedItemB[j] = false;
			heldItemB[j] = false;
			pressedItemX[j] = false;
			releasedItemX[j] = false;
			heldItemX[j] = false;
			pressedItemY[j] = false;
			releasedItemY[j] = false;
			heldItemY[j] = false;
			pressedItem1[j] = false;
			releasedItem1[j] = false;
			heldItem1[j] = false;
			pressedItem2[j] = false;
			releasedItem2[j] = false;
			heldItem2[j] = false;
			pressedItem3[j] = false;
			releasedItem3[j] = false;
			heldItem3[j] = false;
			pressedItem4[j] = false;
			releasedItem4[j] = false;
			heldItem4[j] = false;
			pressedItem5[j] = false;
			releasedItem5[j] = false;
			heldItem5[j] = false;
			pressedMenu[j] = false;
			releasedMenu[j] = false;
			heldMenu[j] = false;
			pressedSelectUp[j] = false;
			pressedSelectDown[j] = false;
			pressedSelectLeft[j] = false;
			pressedSelectRight[j] = false;
			pressedSelectNext[j] = false;
			pressedSelectPrev[j] = false;
			pressedShift = false;
			pressedExtraInfo = false;
			pressedTeleportToObjective = false;
			pressed1 = false;
			pressed2 = false;
			pressed3 = false;
			pressed4 = false;
			pressed5 = false;
			pressed6 = false;
			pressed7 = false;
			pressed8 = false;
			pressed9 = false;
			pressed0 = false;
			pressedR = false;
			cycleUp = false;
			cycleDown = false;
			rightClickSuccess = false;
			pressedTeleport = false;
			pressedTeleport2 = false;
			pressedZoomIn = false;
			pressedZoomOut = false;
			pressedPause = false;
			pressedNextLevel = false;
			justMovedToToolbar[j] = false;

			// decide if can right click
			if (j == 0 && gc.playerAgent.controllerType == "Keyboard")
			{
				if (timeSinceLastRightClick > 0f && Time.timeScale > 0f)
				{
					timeSinceLastRightClick -= Time.deltaTime * (1f / Time.timeScale);
					if (timeSinceLastRightClick <= 0f)
					{
						cantRightClick = false;
					}
				}
				else if (gc.playerControl.mouseButtonDown(1) && Time.timeScale > 0f)
				{
					timeSinceLastRightClick = 0.1f;
					cantRightClick = true;
				}
			}
		}
	}

	/// <summary>
	/// Per-player loop, one step per frame, that turns GetAnalogNEWS into direction pulses with
	/// auto-repeat. While paused it reports at once, then on the 11th frame and every 12th after
	/// that. While running, the first frame off neutral only starts the helper; the direction is
	/// reported on the next frame and again each time the helper flags 0.17 real seconds.
	/// </summary>
	public IEnumerator analogNEWSUpdate(int i)
	{
		while (true)
		{
			string prevAnalogNEWSdir = analogNEWSDir[i];
			analogNEWSDir[i] = "None";
			float timeToAdd = 0.02f;
			float timeTotal = 0.23f;
			string analogNews = GetAnalogNEWS(i + 1);
			// Coroutines resumed by yield return null still run every frame while timeScale is 0,
			// so the paused case counts frames: 0.02 per frame up to 0.23.
			if (Time.timeScale == 0f)
			{
				if (analogNews != "None")
				{
					if (analogNEWSTime[i] == 0f)
					{
						analogNEWSDir[i] = analogNews;
						analogNEWSTime[i] += timeToAdd;
					}
					else
					{
						analogNEWSTime[i] += timeToAdd;
						if (analogNEWSTime[i] >= timeTotal)
						{
							// While the menu is open with vSync off the repeat is held back, and
							// the timer keeps growing until the stick is released.
							if (!gc.menuGUI.onMenu || QualitySettings.vSyncCount != 0)
							{
								analogNEWSDir[i] = analogNews;
								analogNEWSTime[i] = 0.0001f;
							}
						}
					}
				}
				else
				{
					analogNEWSTime[i] = 0f;
				}
			}
			else if (analogNews != "None" || startedNewAnalogNEWS[i])
			{
				if (analogNEWSTime[i] == 0f)
				{
					analogNEWSTime[i] += timeToAdd;
					// The helper sets this back to true as soon as it starts, because
					// StartCoroutine runs it up to its first yield at once.
					gc.playerControl.analogNewsUpdateHelperRunning[i] = false;
					if (i == 0)
					{
						// The helpers are started by name so they can be stopped by name;
						// restarting makes the 0.17 s interval count from this press.
						StopCoroutine("analogNEWSUpdateHelper");
						StartCoroutine("analogNEWSUpdateHelper");
					}
					else if (i == 1)
					{
						StopCoroutine("analogNEWSUpdateHelper2");
						StartCoroutine("analogNEWSUpdateHelper2");
					}
					startedNewAnalogNEWS[i] = true;
				}
				else
				{
					// The delayed first report: the previous frame ended on "None" and a new press
					// is pending.
					if (prevAnalogNEWSdir == "None" && startedNewAnalogNEWS[i])
					{
						analogNEWSDir[i] = analogNews;
						startedNewAnalogNEWS[i] = false;
					}
					analogNEWSTime[i] += timeToAdd;
					// Repeats when the helper's interval has elapsed; 0.0001 keeps the timer
					// non-zero so the helper keeps looping.
					if (doAnalogNewsChange[i])
					{
						analogNEWSDir[i] = analogNews;
						analogNEWSTime[i] = 0.0001f;
						doAnalogNewsChange[i] = false;
					}
				}
			}
			else
			{
				// A neutral stick zeros the timer, which also ends the helper's loop.
				analogNEWSTime[i] = 0f;
			}
			yield return null;
		}
	}

	public IEnumerator analogNEWSUpdateHelper()
	{
		// Raises doAnalogNewsChange every 0.17 real seconds while player 1's timer is non-zero.
		// WaitForSeconds counts scaled time, so 0.17 * timeScale scaled seconds pass in 0.17 real
		// seconds; a paused game waits in real time directly.
		analogNewsUpdateHelperRunning[0] = true;
		while (analogNEWSTime[0] != 0f)
		{
			if (Time.timeScale > 0f)
			{
				yield return new WaitForSeconds(0.17f * Time.timeScale);
			}
			else
			{
				yield return new WaitForSecondsRealtime(0.17f);
			}
			if (analogNewsUpdateHelperRunning[0])
			{
				doAnalogNewsChange[0] = true;
			}
		}
		analogNewsUpdateHelperRunning[0] = false;
	}

	public IEnumerator analogNEWSUpdateHelper2()
	{
		// Same loop as analogNEWSUpdateHelper, on player 2's slots; it is started by name for i ==
		// 1.
		analogNewsUpdateHelperRunning[1] = true;
		while (analogNEWSTime[1] != 0f)
		{
			if (Time.timeScale > 0f)
			{
				yield return new WaitForSeconds(0.17f * Time.timeScale);
			}
			else
			{
				yield return new WaitForSecondsRealtime(0.17f);
			}
			if (analogNewsUpdateHelperRunning[1])
			{
				doAnalogNewsChange[1] = true;
			}
		}
		analogNewsUpdateHelperRunning[1] = false;
	}

	public string GetAnalogNEWS(int playerNum)
	{
		// Gamepad axes are split into four 90° sectors around the axes; E and W also need |x|
		// above 0.3, while N and S only need the sector. For example, (0.2, 0.05) lies near 14° in
		// the E sector but x is under 0.3, so it gives "None", while (0, 0.1) gives "N". Unmatched
		// input returns "None".
		Vector2 stick = new Vector2(0f, 0f);
		// Player 2 on the title screen is read straight from Rewired player 2, with no agent
		// needed.
		if (gc.menuGUI.titleScreen && playerNum == 2)
		{
			stick = new Vector2(Input.GetAxis("Joy2 Axis 1"), Input.GetAxis("Joy2 Axis 2"));

			float x = gc.playerControl.rewiredPlayer[playerNum - 1].GetAxis("UIHorizontal2");
			float y = gc.playerControl.rewiredPlayer[playerNum - 1].GetAxis("UIVertical2");
			stick = new Vector2(x, y);

			if (stick != Vector2.zero)
			{
				float angle = Mathf.Atan2(stick.normalized.y, stick.normalized.x) * Mathf.Rad2Deg;

				if (angle > -135f && angle <= -45f && y < 0.3f)
				{
					return "S";
				}
				if (angle > 135f || angle <= -135f)
				{
					if (x < -0.3f)
					{
						return "W";
					}
				}
				if (angle > 45f && angle <= 135f && y > -0.3f)
				{
					return "N";
				}
				if (angle > -45f && angle <= 45f && x > 0.3f)
				{
					return "E";
				}
			}
			return "None";
		}

		Agent agent;
		if (playerNum == 1)
		{
			agent = player[0];
		}
		else if (playerNum == 2)
		{
			agent = player[1];
		}
		else
		{
			return "None";
		}
		if (agent == null)
		{
			return "None";
		}
		if (agent.controllerType != "Keyboard")
		{
			float x = gc.playerControl.rewiredPlayer[playerNum - 1].GetAxis("UIHorizontal2");
			float y = gc.playerControl.rewiredPlayer[playerNum - 1].GetAxis("UIVertical2");
			stick = new Vector2(x, y);

			if (stick != Vector2.zero)
			{
				float angle = Mathf.Atan2(stick.normalized.y, stick.normalized.x) * Mathf.Rad2Deg;
				if (angle > -135f && angle <= -45f && y < 0.3f)
				{
					return "S";
				}
				if (angle > 135f || angle <= -135f)
				{
					if (x < -0.3f)
					{
						return "W";
					}
				}
				if (angle > 45f && angle <= 135f && y > -0.3f)
				{
					return "N";
				}
				if (angle > -45f && angle <= 45f && x > 0.3f)
				{
					return "E";
				}
			}
			// The menu D-pad buttons are checked only after the stick gave no direction, and only
			// with a menu, character select, scrolling menu, object buttons, quest sheet or
			// character sheet open.
			if (gc.menuGUI.onMenu || gc.mainGUI.openedCharacterSelect || gc.mainGUI.openedScrollingMenu || agent.worldSpaceGUI.openedObjectButtons || agent.mainGUI.openedQuestSheet || agent.mainGUI.openedCharacterSheet)
			{
				if (gc.playerControl.rewiredPlayer[playerNum - 1].GetButton("MenuUpJ"))
				{
					return "N";
				}
				if (gc.playerControl.rewiredPlayer[playerNum - 1].GetButton("MenuDownJ"))
				{
					return "S";
				}
				if (gc.playerControl.rewiredPlayer[playerNum - 1].GetButton("MenuLeftJ"))
				{
					return "W";
				}
				if (gc.playerControl.rewiredPlayer[playerNum - 1].GetButton("MenuRightJ"))
				{
					return "E";
				}
			}
		}
		else
		{
			// A keyboard player 1 only yields N or S, from the vertical move keys.
			if (agent.isPlayer == 1)
			{
				if (gc.playerControl.rewiredPlayer[0].GetButton("MoveUpK"))
				{
					return "N";
				}
				if (gc.playerControl.rewiredPlayer[0].GetButton("MoveDownK"))
				{
					return "S";
				}
			}
			else if (agent.isPlayer == 2)
			{

			}
		}
		return "None";
	}

	public bool pressButtonDown(string buttonName, Agent myAgent)
	{
		// Rewired button-down for the agent's player, at index isPlayer - 1, so isPlayer must be 1
		// or 2; it still works during cantPressButtons while a scrolling menu is open.
		if (!cantPressButtons || gc.mainGUI.openedScrollingMenu)
		{
			if (rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(buttonName))
			{
				return true;
			}
			return false;
		}
		return false;
	}

	public bool mouseButtonDown(int buttonNum)
	{
		// Legacy mouse button-down, false while cantPressButtons is set; the right button (1) also
		// reads false during the right-click cooldown.
		if (!cantPressButtons)
		{
			if (Input.GetMouseButtonDown(buttonNum))
			{
				if ( buttonNum == 1 && cantRightClick )
				{
					return false;
				}
				return true;
			}
			return false;
		}
		return false;
	}

	public bool mouseButtonUp(int buttonNum)
	{
		// Legacy mouse button-up, false while cantPressButtons is set.
		if (!cantPressButtons)
		{
			if (Input.GetMouseButtonUp(buttonNum))
			{
				return true;
			}
			return false;
		}
		return false;
	}

	public bool keyCheck(string button, Agent myAgent)
	{
		// Edge-triggered check of a named action, refused for non-players, for locked GUIs or
		// input, and after an attack on the interface. A button press returns true, with extra
		// effects first when the weapon-select display is visible (it is hurried away and normal
		// speed restored). For gamepad trigger actions it reports only the call on which the
		// trigger crosses 0.3 upward.
		if (myAgent.isPlayer > 0 && !myAgent.mainGUI.noInterfaceControl && !myAgent.mainGUI.noGameplayControl && !cantPressButtons && cantPressGameplayButtonsP[myAgent.isPlayer - 1] == 0)
		{
			int playerToCheck = myAgent.isPlayer;
			if (playerToCheck == 0)
			{
				return false;
			}

			string inputSuffix;
			float triggerAxis = 0f;
			// The legacy trigger axis is read only when player 1's agent is not on keyboard, for
			// either player; only the alternativeTriggerMode branch uses it.
			switch (playerToCheck)
			{
				case 1:
					inputSuffix = string.Empty;
					if (gc.playerAgent.controllerType != "Keyboard")
					{
						triggerAxis = Input.GetAxis("Joy1 Axis 3"); // 1 right, -1 left
					}
					break;

				default:
					inputSuffix = "2";
					if (gc.playerAgent.controllerType != "Keyboard")
					{
						triggerAxis = Input.GetAxis("Joy2 Axis 3");
					}
					break;
			}

			// The action suffix follows the same rule as Awake, K for a keyboard player 1 and J
			// otherwise, so "Attack" becomes "AttackK" or "AttackJ".
			inputSuffix = string.Empty;
			if (playerToCheck == 1)
			{
				if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
				{
					inputSuffix = "K";
				}
				else
				{
					inputSuffix = "J";
				}
			}
			else
			{
				inputSuffix = "J";
			}


			if (mainGUI[playerToCheck - 1].invInterface.justPressedAttackOnInterface)
			{
				return false;
			}

			// Alternative mode uses one shared axis. Below -0.01 counts as an attack pull for the
			// special cases, and below -0.3 or above 0.3 counts as an Attack or UseHealth press;
			// each side re-arms when the axis moves back past its last stored value.
			if (alternativeTriggerMode)
			{
				if (button == "Attack")
				{
					if (triggerAxis < -0.01f || rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(button + inputSuffix))
					{
						if (useItemCheck(button, playerToCheck))
						{
							if (myAgent.inventory.weaponSelectImageList[0].parentCanvasGroup.alpha != 0f && !myAgent.mainGUI.invInterface.itemButtons.activeSelf)
							{
								foreach (WeaponSelectImage weaponSelectImage in myAgent.inventory.weaponSelectImageList)
								{
									weaponSelectImage.timeLeft = 0.01f;
									if (gc.mainGUI.CanSpeedUp())
									{
										gc.mainTimeScale = gc.selectedTimeScale;
										gc.SetTimeScale();
									}
								}
								if (button == "Attack")
								{
									initialPressAttackTrigger[playerToCheck - 1] = true;
								}
								return true;
							}
							if (myAgent.mainGUI.invInterface.thrownItem != null)
							{
								if (button == "Attack")
								{
									initialPressAttackTrigger[playerToCheck - 1] = true;
								}
								return true;
							}
							if (myAgent.mainGUI.showingTarget)
							{
								if (button == "Attack")
								{
									initialPressAttackTrigger[playerToCheck - 1] = true;
								}
								lastRightTriggerVal[playerToCheck - 1] = 0.31f;
								lastLeftTriggerVal[playerToCheck - 1] = 0.31f;
								return true;
							}
						}
					}
				}
				if (rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(button + inputSuffix) && useItemCheck(button, playerToCheck - 1) && !(button == "Attack" && myAgent.controllerType != "Keyboard") && !(button == "UseHealth" && myAgent.controllerType != "Keyboard"))
				{
					return true;
				}
				if (button == "Attack" && triggerAxis < -0.3f && !initialPressAttackTrigger[playerToCheck - 1] && triggerAxis <= lastRightTriggerVal[playerToCheck - 1] && useItemCheck(button, playerToCheck - 1))
				{
					initialPressAttackTrigger[playerToCheck - 1] = true;
					return true;
				}
				if (button == "UseHealth" && triggerAxis > 0.3f && !initialPressSpecialAbilityTrigger[playerToCheck - 1] && triggerAxis >= lastLeftTriggerVal[playerToCheck - 1] && useItemCheck(button, playerToCheck - 1))
				{
					initialPressSpecialAbilityTrigger[playerToCheck - 1] = true;
					return true;
				}
				if (triggerAxis > lastRightTriggerVal[playerToCheck - 1])
				{
					initialPressAttackTrigger[playerToCheck - 1] = false;
				}
				else if (triggerAxis < lastLeftTriggerVal[playerToCheck - 1])
				{
					initialPressSpecialAbilityTrigger[playerToCheck - 1] = false;
				}
				if (button + inputSuffix == rightTriggerKey[playerToCheck - 1] && myAgent.controllerType != "Keyboard")
				{
					if (triggerAxis < -0.3f && lastRightTriggerVal[playerToCheck - 1] >= -0.3f && !initialPressAttackTrigger[playerToCheck - 1])
					{
						lastRightTriggerVal[playerToCheck - 1] = triggerAxis;
						return true;
					}
					lastRightTriggerVal[playerToCheck - 1] = triggerAxis;
					return false;
				}
				else if (button + inputSuffix == leftTriggerKey[playerToCheck - 1] && myAgent.controllerType != "Keyboard")
				{
					if (triggerAxis > 0.3f && lastLeftTriggerVal[playerToCheck - 1] <= 0.3f && !initialPressSpecialAbilityTrigger[playerToCheck - 1])
					{
						lastLeftTriggerVal[playerToCheck - 1] = triggerAxis;
						return true;
					}
					lastLeftTriggerVal[playerToCheck - 1] = triggerAxis;
					return false;
				}
			}
			else
			{
				if (rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(button + inputSuffix) && useItemCheck(button, playerToCheck))
				{
					if (myAgent.inventory.weaponSelectImageList[0].parentCanvasGroup.alpha != 0f && !myAgent.mainGUI.invInterface.itemButtons.activeSelf)
					{
						foreach (WeaponSelectImage weaponSelectImage2 in myAgent.inventory.weaponSelectImageList)
						{
							weaponSelectImage2.timeLeft = 0.01f;
							if (gc.mainGUI.CanSpeedUp())
							{
								gc.mainTimeScale = gc.selectedTimeScale;
								gc.SetTimeScale();
							}
						}
						if (button == "Attack")
						{
							initialPressAttackTrigger[playerToCheck - 1] = true;
						}
						return true;
					}
					if (myAgent.mainGUI.invInterface.thrownItem != null)
					{
						if (button == "Attack")
						{
							initialPressAttackTrigger[playerToCheck - 1] = true;
						}
						return true;
					}
					if (myAgent.mainGUI.showingTarget)
					{
						if (button == "Attack")
						{
							initialPressAttackTrigger[playerToCheck - 1] = true;
						}
						// 0.31 is just above the 0.3 threshold, so a trigger still held when the
						// target closes is not taken as a fresh press on the next check.
						lastRightTriggerVal[playerToCheck - 1] = 0.31f;
						lastLeftTriggerVal[playerToCheck - 1] = 0.31f;
						return true;
					}
				}
				// Plain button presses return here, except a gamepad Attack, which falls through
				// to the next check; that check also marks the trigger as already pressed.
				if (rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(button + inputSuffix) && useItemCheck(button, playerToCheck - 1) && !(button == "Attack" && myAgent.controllerType != "Keyboard"))
				{
					return true;
				}
				if (rewiredPlayer[myAgent.isPlayer - 1].GetButtonDown(button + inputSuffix) && useItemCheck(button, playerToCheck - 1))
				{
					if (button == "Attack")
					{
						initialPressAttackTrigger[playerToCheck - 1] = true;
					}
					return true;
				}
				// The trigger re-arms whenever it reads lower than on the last check.
				if (rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ") < lastRightTriggerVal[playerToCheck - 1])
				{
					initialPressAttackTrigger[playerToCheck - 1] = false;
				}
				// Rising-edge test for the attack trigger ("AttackJ" on a gamepad), which stores
				// the current value on both outcomes. For example, values 0.1, 0.5, 0.8, 0.4, 0.2
				// and 0.6 on successive calls return true only at 0.5 and 0.6: 0.8 and 0.4 follow
				// a value above 0.3, and 0.2 is under the threshold.
				if (button + inputSuffix == rightTriggerKey[playerToCheck - 1] && myAgent.controllerType != "Keyboard")
				{
					if (rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ") > 0.3f && lastRightTriggerVal[playerToCheck - 1] <= 0.3f && !initialPressAttackTrigger[playerToCheck - 1])
					{
						lastRightTriggerVal[playerToCheck - 1] = rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ");
						return true;
					}
					lastRightTriggerVal[playerToCheck - 1] = rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ");
					return false;
				}
			}
		}
		return false;
	}

	public bool keyCheckHeld(string button, Agent myAgent)
	{
		// Level-triggered counterpart of keyCheck. It is true while a gamepad trigger mapped to
		// the action is past 0.3, or while the action's Rewired button is down and heldAttack is
		// set for that player. It uses keyCheck's suffix rule and refuses input after an attack on
		// the interface.
		int playerToCheck = myAgent.isPlayer;
		string inputSuffix;
		float triggerAxis = 0f;
		if (playerToCheck == 0)
		{
			return false;
		}
		if (playerToCheck == 1)
		{
			inputSuffix = string.Empty;
			if (gc.playerAgent.controllerType != "Keyboard")
			{
				triggerAxis = Input.GetAxis("Joy1 Axis 3");
			}
		}
		else
		{
			inputSuffix = "2";
			if (gc.playerAgent.controllerType != "Keyboard")
			{
				triggerAxis = Input.GetAxis("Joy2 Axis 3");
			}
		}

		inputSuffix = string.Empty;
		if (playerToCheck == 1)
		{
			if (gc.playerAgent.controllerTypeSpecific == "Keyboard")
			{
				inputSuffix = "K";
			}
			else
			{
				inputSuffix = "J";
			}
		}
		else
		{
			inputSuffix = "J";
		}

		if (mainGUI[playerToCheck - 1].invInterface.justPressedAttackOnInterface)
		{
			return false;
		}
		if (alternativeTriggerMode)
		{
			if (button + inputSuffix == rightTriggerKey[playerToCheck - 1] && myAgent.controllerType != "Keyboard" && triggerAxis < -0.3f)
			{
				return true;
			}
			if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(button + inputSuffix) && useItemCheck(button, playerToCheck) && heldAttack[playerToCheck - 1])
			{
				return true;
			}
		}
		else
		{
			if (button + inputSuffix == rightTriggerKey[playerToCheck - 1] && myAgent.controllerType != "Keyboard" && rewiredPlayer[myAgent.isPlayer - 1].GetAxis("AttackTriggerJ") > 0.3f)
			{
				return true;
			}
			if (button + inputSuffix == leftTriggerKey[playerToCheck - 1] && myAgent.controllerType != "Keyboard" && rewiredPlayer[myAgent.isPlayer - 1].GetAxis("LeftTrigger") > 0.3f)
			{
				return true;
			}
			if (rewiredPlayer[myAgent.isPlayer - 1].GetButton(button + inputSuffix) && useItemCheck(button, playerToCheck) && heldAttack[playerToCheck - 1])
			{
				return true;
			}
		}
		return false;
	}

	public bool useItemCheck(string button, int playerNum)
	{
		// Returns true for any button and player, so every gate that calls it depends only on its
		// other conditions.
		return true;
	}

	/// <summary>
	/// Vibrates player's controller with an intensity ranging from 0-1 for certain number of seconds
	/// </summary>
	public void Vibrate(int playerNum, float intensity, float seconds)
	{
		// Rumble settings are per gamepad: 0 turns rumble off, 50 halves the intensity, and other
		// values leave it unchanged. For example, 0.8 with a setting of 50 gives 0.4 on both
		// motors. When player 1 is on keyboard, player 2 uses the first pad and its setting,
		// matching SetInGameControllers giving joystick 0 to player 2.
		if (playerNum == 1 && gc.playerAgent.controllerType != "Keyboard")
		{
			if (gc.sessionDataBig.vibrationG1 == 50)
			{
				intensity *= 0.5f;
			}
			if (gc.sessionDataBig.vibrationG1 != 0)
			{
				GamePad.SetVibration(PlayerIndex.One, intensity, intensity);
				// Vibrate2 switches the same pad off after the given number of seconds.
				StartCoroutine(Vibrate2(playerNum, intensity, seconds));
			}
		}
		else if (playerNum == 2)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				if (gc.sessionDataBig.vibrationG1 == 50)
				{
					intensity *= 0.5f;
				}
				if (gc.sessionDataBig.vibrationG1 != 0)
				{
					GamePad.SetVibration(PlayerIndex.One, intensity, intensity);
					StartCoroutine(Vibrate2(playerNum, intensity, seconds));
				}
			}
			else
			{
				if (gc.sessionDataBig.vibrationG2 == 50)
				{
					intensity *= 0.5f;
				}
				if (gc.sessionDataBig.vibrationG2 != 0)
				{
					GamePad.SetVibration(PlayerIndex.Two, intensity, intensity);
					StartCoroutine(Vibrate2(playerNum, intensity, seconds));
				}
			}
		}
	}

	// Waits the given number of seconds, then stops the player's controller vibrating
	private IEnumerator Vibrate2(int playerNum, float intensity, float seconds)
	{
		// WaitForSeconds counts scaled time, so a slowed game lengthens the rumble and a paused
		// game holds it until unpaused; the pad is picked by the same rule as Vibrate.
		yield return new WaitForSeconds(seconds);
		if (playerNum == 1 && gc.playerAgent.controllerType != "Keyboard")
		{
			GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
		}
		else if (playerNum == 2)
		{
			if (gc.playerAgent.controllerType == "Keyboard")
			{
				GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
			}
			else
			{
				GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
			}
		}
		yield break;
	}

	/// <summary>
	/// Stops both controllers from vibrating
	/// </summary>
	public void StopVibration()
	{
		GamePad.SetVibration(PlayerIndex.One, 0f, 0f);
		GamePad.SetVibration(PlayerIndex.Two, 0f, 0f);
	}

	// If player leaves game, they can't hover over interface anymore (and stops vibration if vibrating)
	private void OnApplicationFocus(bool focusStatus)
	{
		if (!focusStatus)
		{
			StopVibration();
		}
		// overInterface is cleared on gaining focus as well as on losing it.
		if (gc.playerAgent != null)
		{
			gc.playerAgent.mainGUI.overInterface = false;
		}
	}
	
	/// <summary>
	/// AlphaControls2
	/// Closes whatever interface element is open for the given player
	/// </summary>
	public void CancelThings(int i)
	{
		// Closes one layer per call, in priority order: item buttons, then a dragged item (put
		// back), then a shown target, and only then the panels; with character select open the
		// last step does nothing. For example, with item buttons open over the inventory, the
		// first Cancel closes only the buttons and the next one closes the inventory.
		if (mainGUI[i].openedItemButtons)
		{
			gc.audioHandler.Play(player[i], "HideInterface");
			mainGUI[i].invInterface.HideItemButtons();
		}
		else if (mainGUI[i].invInterface.draggedInvItem != null)
		{
			gc.audioHandler.Play(player[i], "BeginCombine");
			mainGUI[i].invInterface.PutDraggedItemBack();
		}
		else if (mainGUI[i].showingTarget)
		{
			mainGUI[i].invInterface.HideTarget();
		}
		else
		{
			if (mainGUI[i].openedCharacterSelect)
			{
			}
			else
			{
				// Leaving a box happens only when no interface is showing, so with panels open the
				// first Cancel closes them and a later one exits the box.
				if (!mainGUI[i].showingInterface && player[i].underBox)
				{
					player[i].statusEffects.ExitBox(false);
					player[i].statusEffects.RemoveInvisibleLimited();
				}
				mainGUI[i].HideInventory();
				mainGUI[i].HideQuestSheet();
				mainGUI[i].HideBigImage();
				mainGUI[i].HideCharacterSheet();
				if (player[i].interactionHelper.interactionObject != null)
				{
					// Uses the same parent-then-self lookup as Update's right-click handling.
					try
					{
						player[i].interactionHelper.interactionObject.transform.parent.GetComponent<PlayfieldObject>().StopInteraction();
					}
					catch
					{
						player[i].interactionHelper.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
					}
				}
			}
		}
	}

	private void FixedUpdate()
	{
		// FixedUpdate runs before Update within a frame, so attack flags set in one Update are
		// cleared at the next fixed step. That may be one frame later, or several frames later
		// when frames are shorter than the fixed step; a release first clears the interface's
		// attack mark.
		for (int i = 0; i < players; i++)
		{
			if (i == 0 || gc.coopMode)
			{
				if (releasedAttack[i])
				{
					mainGUI[i].invInterface.justPressedAttackOnInterface = false;
				}
			}
		}
		pressedAttack[0] = false;
		releasedAttack[0] = false;
		heldAttack[0] = false;
		// Player 2's attack flags are only set in coop, so they are only cleared then.
		if (gc.coopMode)
		{
			pressedAttack[1] = false;
			releasedAttack[1] = false;
			heldAttack[1] = false;
		}
		// Steps the global lock 1 to 2 to 0, one step per physics step; other values are left
		// alone.
		if (cantPressGameplayButtons == 1)
		{
			cantPressGameplayButtons = 2;
		}
		else if (cantPressGameplayButtons == 2)
		{
			cantPressGameplayButtons = 0;
		}
	}
}
