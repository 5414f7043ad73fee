/*
 * Builds and runs one agent's scrolling list of choice buttons, with the contents chosen by the
 * string menuType. Awake finds the child UI objects by name and fills a pool of 100 hidden
 * buttons. Before OpenScrollingMenu is called, agent and menuType must be set. It then reuses the
 * first numButtons pooled buttons, lays them out 46 units apart, and fills each one either from a
 * sessionDataBig unlock list or from random picks kept in smallTraitList, smallRewardList or
 * smallLevelFeelingList. A press goes to PushedButton, which changes session data for that menu
 * type and may open another menu or load the next level through the delay coroutines. ShowDetails
 * fills the side panel, ScrollingMenuCoroutine polls input each frame, and CountdownFinished
 * presses a button chosen by vote tally or at random.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance is reused for every menu type: OpenScrollingMenu resets the per-open state below
/// each time, so nothing from an earlier menu should be relied on after a reopen.
/// </summary>
public class ScrollingMenu : MonoBehaviour //The text and buttons that appear when we call for a menu of certain type
{
    /// <summary>
    /// Taken from the static GameController.gameController in Awake, so every other method here
    /// assumes Awake has already run.
    /// </summary>
    public GameController gc;
    public GameObject go;
    public Transform tr;

    /// <summary>
    /// The agent that owns this menu. OpenScrollingMenu, SetInstructionText and the input loop all
    /// dereference it, so it must be assigned before the menu opens. Its isPlayer value of 1 or 2
    /// picks the title colour, the loadout list and the diamond slot that is charged.
    /// </summary>
    public Agent agent;
    /// <summary>
    /// Compared against fixed names such as "Challenges", "Traits" or "Rewards" in every method.
    /// Any other value opens 24 buttons without changing the title and fills no content.
    /// </summary>
    public string menuType;
    /// <summary>
    /// Active button helpers in display order. Index j matches each helper's scrollingButtonNum
    /// and, for unlock menus, the index into the matching sessionDataBig unlock list, so purchases
    /// can re-run setup by position.
    /// </summary>
    public List<ButtonHelper> buttons = new List<ButtonHelper>();
    /// <summary>
    /// Pool of 100 pre-made buttons, filled in Awake. OpenScrollingMenu takes buttonCache[j] for j
    /// below numButtons, so numButtons must stay at or below the pool size.
    /// </summary>
    public List<GameObject> buttonCache = new List<GameObject>();
    public PlayfieldObject otherObject;
    /// <summary>
    /// Reset to 0 on each open and increased by the scaled frame time in ScrollingMenuCoroutine.
    /// </summary>
    public float timeOnMenu;
    /// <summary>
    /// Cleared once a trait, reward or level feeling has been chosen, so the input loop ignores
    /// presses until OpenScrollingMenu sets it back to true.
    /// </summary>
    public bool canPressButtons;

    public Text titleText;
    public ScrollRect scrollView;
    public GameObject content;
    public Scrollbar scrollBar;

    public GameObject details;
    public Text detailsTitle;
    public Text detailsText;
    public Image detailsImage;

    public Transform instructionText;
    public Text instructionTextMain, instructionText1, instructionText2, instructionText3;
    public Image instructionTextImage1, instructionTextImage2, instructionTextImage3, instructionTextImage4;

    public GameObject scrollingMenuButtonGo;
    public ButtonHelper scrollingMenuButton;
    /// <summary>
    /// Vertical spacing per button in content units. Awake sets it to 46, and the layout, content
    /// height and scroll-step formulas all divide or multiply by it.
    /// </summary>
    public float yOffset;
    /// <summary>
    /// Stored as a float because it is mixed with numButtonsOnScreen in the scroll arithmetic. The
    /// random-pick menus can lower it while the buttons are being built.
    /// </summary>
    public float numButtons;
    public float numButtonsOnScreen;
    /// <summary>
    /// numButtons times yOffset. For example, 24 buttons give 1104, which becomes the height of the
    /// content rect.
    /// </summary>
    public float totalSize;

    /// <summary>
    /// Set by ShowDetails when a button is shown. Page up and page down in the input loop step from
    /// curSelectedButtonNum.
    /// </summary>
    public ButtonHelper curSelectedButton;
    public int curSelectedButtonNum;

    /// <summary>
    /// Counts the buttons that were filled by random picks. If it is above zero after building, the
    /// vote caption and chat line are written.
    /// </summary>
    public int twitchButtonNum;
    public bool twitchCountdownOn;
    /// <summary>
    /// Seconds accumulated in ScrollingMenuCoroutine while twitchCountdownOn is set, measured
    /// against twitchCountdownLimit, which is copied on each open.
    /// </summary>
    public float twitchCountdown;
    public int twitchCountdownLimit;

    /// <summary>
    /// These lists hold this opening's random picks. Each entry's index equals the index of its
    /// button, because a failed pick removes the button and steps the loop back before anything is
    /// added.
    /// </summary>
    public List<Unlock> smallTraitList = new List<Unlock>();
    public List<InvItem> smallRewardList = new List<InvItem>();
    public List<string> smallLevelFeelingList = new List<string>();

    /// <summary>
    /// Raised when SetupItemUnlocks or SetupTraitUnlocks first marks an unlock as nowAvailable. It
    /// is checked once after all buttons are built, so the unlock data is saved at most once per
    /// open.
    /// </summary>
    private bool needSave;

    /// <summary>
    /// Looks up every UI part by fixed child names. The prefab hierarchy must contain all of them,
    /// or the GetComponent calls fail on the missing transform.
    /// </summary>
    void Awake()
    {
        gc = GameController.gameController;

        tr = transform;

        titleText = tr.FindChild("ScrollingMenuTitle").GetComponent<Text>();
        scrollView = tr.FindChild("ScrollView").GetComponent<ScrollRect>();
        content = scrollView.transform.FindChild("Content").gameObject;
        scrollBar = tr.FindChild("Scrollbar").GetComponent<Scrollbar>();

        details = tr.FindChild("Details").gameObject;
        detailsTitle = details.transform.FindChild("DetailsTitle").GetComponent<Text>();
        detailsText = details.transform.FindChild("DetailsText").GetComponent<Text>();
        detailsImage = details.transform.FindChild("DetailsImage").GetComponent<Image>();

        instructionText = tr.FindChild("InstructionText").transform;
        instructionTextMain = instructionText.FindChild("InstructionTextMain").GetComponent<Text>();
        instructionText1 = instructionText.FindChild("InstructionText1").GetComponent<Text>();
        instructionText2 = instructionText.FindChild("InstructionText2").GetComponent<Text>();
        instructionText3 = instructionText.FindChild("InstructionText3").GetComponent<Text>();
        instructionTextImage1 = instructionText.FindChild("InstructionTextImage1").GetComponent<Image>();
        instructionTextImage2 = instructionText.FindChild("InstructionTextImage2").GetComponent<Image>();
        instructionTextImage3 = instructionText.FindChild("InstructionTextImage3").GetComponent<Image>();
        instructionTextImage4 = instructionText.FindChild("InstructionTextImage4").GetComponent<Image>();

        // With 46 units per row and 12 rows visible, the scrollbar stays hidden for up to 12
        // buttons. The scroll formulas also use the difference numButtons minus 12.
        yOffset = 46f;
        numButtonsOnScreen = 12;
        canPressButtons = true;

        // Creates the 100 buttons once, parents them to the scroll content and hides them. Each
        // open reuses them in place, so every field that OpenScrollingMenu does not reset keeps
        // its value from the last use.
        for (int j = 0; j < 100; j++)
        {
            GameObject newScrollingMenuButton = (GameObject)Instantiate(scrollingMenuButtonGo, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
            buttonCache.Add(newScrollingMenuButton);
            newScrollingMenuButton.transform.SetParent(content.transform);
            newScrollingMenuButton.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the title and button count for menuType, resets the previous buttons and the Twitch
    /// vote state, then builds and fills the buttons. Random-pick menus can drop slots that cannot
    /// be filled. The method then starts a vote if needed, saves newly available unlocks, focuses
    /// the first button for gamepads and posts the vote line to chat. PushedButton calls it again
    /// through Invoke when more trait choices are still owed.
    /// </summary>
    public void OpenScrollingMenu()
    {
        titleText.color = Color.white;

        // Each branch sets the localised title and how many buttons to build. Unlock menus use the
        // static counts in Unlock, and random-pick menus use small fixed counts.
        if (menuType == "Challenges")
        {
            titleText.text = gc.nameDB.GetName("Challenges", "Interface");
            numButtons = Unlock.challengeCount;

        }
        else if (menuType == "Floors")
        {
            titleText.text = gc.nameDB.GetName("Floors", "Interface");
            numButtons = Unlock.floorCount;
        }
        else if (menuType == "Items")
        {
            titleText.text = gc.nameDB.GetName("ItemUnlocks", "Interface");
            numButtons = Unlock.itemCount;
        }
        else if (menuType == "Loadouts")
        {
            // In co-op the title is wrapped in rich-text colour: cyan for player 1 and lime for
            // anyone else. The opening tag is written first, then the name, the "Player1" or
            // "Player2" label and the closing tag are appended.
            if (gc.coopMode)
            {
                if (this.agent.isPlayer == 1)
                {
                    titleText.text = "<color=cyan>";
                }
                else
                {
                    titleText.text = "<color=lime>";
                }
                titleText.text += gc.nameDB.GetName("Loadouts", "Interface") + " (" + gc.nameDB.GetName("Player" + this.agent.isPlayer, "Interface") + ")</color>";
            }
            else
            {
                titleText.text = gc.nameDB.GetName("Loadouts", "Interface");
            }
            numButtons = Unlock.loadoutCount;
        }
        else if (menuType == "TraitUnlocks")
        {
            titleText.text = gc.nameDB.GetName("TraitUnlocks", "Interface");
            numButtons = Unlock.traitCount;
        }
        else if (menuType == "Traits")
        {
            if (gc.coopMode)
            {
                if (this.agent.isPlayer == 1)
                {
                    titleText.text = "<color=cyan>";
                }
                else
                {
                    titleText.text = "<color=lime>";
                }
                titleText.text += gc.nameDB.GetName("TraitSelection", "Interface") + " (" + gc.nameDB.GetName("Player" + this.agent.isPlayer, "Interface") + ")</color>";
            }
            else
            {
                titleText.text = gc.nameDB.GetName("TraitSelection", "Interface");
            }

            // The agent gets five trait choices with the MoreTraitChoices trait and four
            // otherwise. Slots with no valid trait are removed later in the build loop.
            if (this.agent.statusEffects.hasTrait("MoreTraitChoices")) {
                numButtons = 5f;
            } else {
                numButtons = 4f;
            }
        }
        else if (menuType == "Rewards")
        {
            if (gc.coopMode)
            {
                if (this.agent.isPlayer == 1)
                {
                    titleText.text = "<color=cyan>";
                }
                else
                {
                    titleText.text = "<color=lime>";
                }
                titleText.text += gc.nameDB.GetName("RewardSelection", "Interface") + " (" + gc.nameDB.GetName("Player" + this.agent.isPlayer, "Interface") + ")</color>";
            }
            else
            {
                titleText.text = gc.nameDB.GetName("RewardSelection", "Interface");
            }

            
            numButtons = 4;
        }
        else if (menuType == "Achievements")
        {
            titleText.text = gc.nameDB.GetName("Achievements", "Interface");
            numButtons = Unlock.achievementCount;
        }
        else if (menuType == "LevelFeelings")
        {
            titleText.text = gc.nameDB.GetName("LevelFeelings", "Interface");
            numButtons = 3;
        }
        else
        {
            // An unrecognised menuType still builds 24 buttons, but none of the content branches
            // in the loop below fill them.
            numButtons = 24;
        }

        // The scrollbar appears only when there are more buttons than the 12 that fit on screen.
        if (numButtons <= numButtonsOnScreen)
        {
            scrollBar.gameObject.SetActive(false);
        }
        else
        {
            scrollBar.gameObject.SetActive(true);
        }

        // Returns the buttons from the last opening to a neutral state: hidden, both highlight
        // flags cleared, the unselected highlight sprite restored and interactable again. This
        // happens before the list is emptied, so no button keeps a locked or selected look.
        foreach (ButtonHelper button in buttons)
        {
            if (button != null)
            {
                button.gameObject.SetActive(false);
            }
            button.scrollingHighlighted = false;
            button.scrollingHighlighted2 = false;

            SpriteState buttonSpriteState = new SpriteState();
            buttonSpriteState.highlightedSprite = button.solidObjectButton;
            button.button.spriteState = buttonSpriteState;
            button.button.interactable = true;
        }

        buttons.Clear();

        // The details panel starts empty until ShowDetails runs for a button.
        detailsTitle.text = string.Empty;
        detailsText.text = string.Empty;
        detailsImage.gameObject.SetActive(false);

        SetInstructionText();

        // Resets the vote state for this opening. The vote array has ten slots, and
        // RefreshButtonText reads voteCount at each button index, so at most ten random-pick
        // buttons can show counts.
        twitchCountdownLimit = gc.twitchFunctions.twitchCountdownLimit;
        twitchButtonNum = 0;
        gc.twitchFunctions.voteCount = new int[10];

        // Re-enables input, which matters when PushedButton reopens the trait menu after clearing
        // canPressButtons.
        timeOnMenu = 0;
        canPressButtons = true;

        //only AGS has blocksRaycast active
        if (agent.controllerType == "Keyboard")
        {
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }
        else
        {
            GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

        // Clearing the pick lists means every opening draws fresh choices. For example, a second
        // trait menu in the same level-up shows a new random set.
        needSave = false;

        smallTraitList.Clear();
        smallRewardList.Clear();
        smallLevelFeelingList.Clear();

        // The first button is centred half a row below the top of the content: -23, then -69, -115
        // and so on, one yOffset lower each time.
        float curOffset = -(yOffset / 2);

        // The content height is set from the planned count before the loop. For example, 4 trait
        // slots give 4 × 46 = 184.
        totalSize = numButtons * yOffset;
        RectTransform myRT = content.GetComponent<RectTransform>();
        myRT.sizeDelta = new Vector2(myRT.rect.width, totalSize);

        // Controls how trait choices are drawn. The first trait is drawn from traits whose agents
        // list names this agent, and every later one from traits that do not.
        bool showingTraits = false;
        bool showingItems = false;

        // The coroutine runs up to its one-frame wait right away, so its alpha loop runs on the
        // next frame over the buttons list as this loop leaves it. Buttons therefore appear
        // together, starting at alpha 0.
        StartCoroutine(MakeButtonsVisible());

        // numButtons is read again on every pass because a failed pick lowers it while j steps
        // back.
        for (int j = 0; j < numButtons; j++)
        {
            // The pool is indexed by j directly, so when a slot is retried after a failed pick,
            // the same pooled object is reused.
            GameObject newScrollingMenuButton = buttonCache[j];

            newScrollingMenuButton.SetActive(true);
           
            // Each helper's links and per-open fields are reset here. Clearing the unlock, item
            // and level feeling references matters because ShowDetails picks its branch by which
            // of these is set.
            ButtonHelper newHelper = newScrollingMenuButton.GetComponent<ButtonHelper>();
            newHelper.transform.localScale = new Vector3(1, 1, 1);
            newHelper.transform.localPosition = new Vector3(0, curOffset, 0);
            newHelper.mainGUI = agent.mainGUI;
            newHelper.worldSpaceGUI = agent.worldSpaceGUI;
            newHelper.scrollingMenu = this;
            newHelper.myText.resizeTextForBestFit = true;
            newHelper.scrollingButtonNum = j;
            newHelper.agent = agent;
            newHelper.scrollingButtonUnlock = null;
            newHelper.scrollingButtonItem = null;
            newHelper.scrollingButtonLevelFeeling = string.Empty;

            newHelper.GetComponent<CanvasGroup>().alpha = 0;
            buttons.Add(newHelper);

            curOffset -= yOffset;

            // Challenges that are still locked are shown but cannot be pressed. Challenges already
            // in gc.challenges start highlighted with the selected sprite, so PushedButton toggles
            // them off first.
            if (menuType == "Challenges")
            {
                newHelper.scrollingButtonType = gc.sessionDataBig.challengeUnlocks[j].unlockName;
                newHelper.myText.text = gc.sessionDataBig.challengeUnlocks[j].unlockRealName;
                newHelper.scrollingButtonUnlock = gc.sessionDataBig.challengeUnlocks[j];

                if (gc.sessionDataBig.challengeUnlocks[j].unlocked == false)
                {
                    newHelper.button.interactable = false;
                }

                if (gc.challenges.Contains(newHelper.scrollingButtonType))
                {
                    newHelper.scrollingHighlighted = true;
                    SpriteState buttonSpriteState = new SpriteState();
                    buttonSpriteState.highlightedSprite = newHelper.solidObjectButtonSelected;
                    newHelper.button.spriteState = buttonSpriteState;
                }

            }
            else if (menuType == "Floors")
            {
                newHelper.scrollingButtonType = gc.sessionDataBig.floorUnlocks[j].unlockName;
                newHelper.myText.text = gc.sessionDataBig.floorUnlocks[j].unlockRealName;
                newHelper.scrollingButtonUnlock = gc.sessionDataBig.floorUnlocks[j];
                if (gc.sessionDataBig.floorUnlocks[j].unlocked == false)
                {
                    newHelper.button.interactable = false;
                }

            }
            else if (menuType == "Achievements")
            {
                newHelper.scrollingButtonType = gc.sessionDataBig.achievementUnlocks[j].unlockName;
                newHelper.myText.text = gc.sessionDataBig.achievementUnlocks[j].unlockRealName;
                newHelper.scrollingButtonUnlock = gc.sessionDataBig.achievementUnlocks[j];
                if (gc.sessionDataBig.achievementUnlocks[j].unlocked == false)
                {
                    newHelper.button.interactable = false;
                }
            }
            else if (menuType == "Items")
            {
                // Items and trait unlocks share the three-state setup (hidden, buyable, owned) in
                // the helper methods, which can also raise needSave.
                SetupItemUnlocks(newHelper, gc.sessionDataBig.itemUnlocks[j]);
            }
            else if (menuType == "Loadouts")
            {
                newHelper.scrollingButtonType = gc.sessionDataBig.loadoutUnlocks[j].unlockName;
                newHelper.myText.text = gc.sessionDataBig.loadoutUnlocks[j].unlockRealName;
                newHelper.scrollingButtonUnlock = gc.sessionDataBig.loadoutUnlocks[j];
                if (gc.sessionDataBig.loadoutUnlocks[j].unlocked == false)
                {
                    newHelper.button.interactable = false;
                }

                // A loadout starts highlighted if it is in the list for this agent's player slot.
                // Player 1 reads loadouts1 and player 2 reads loadouts2.
                if ((this.agent.isPlayer == 1 && gc.sessionDataBig.loadouts1.Contains(newHelper.scrollingButtonType)) ||
                    (this.agent.isPlayer == 2 && gc.sessionDataBig.loadouts2.Contains(newHelper.scrollingButtonType)))
                {
                    newHelper.scrollingHighlighted = true;
                    SpriteState buttonSpriteState = new SpriteState();
                    buttonSpriteState.highlightedSprite = newHelper.solidObjectButtonSelected;
                    newHelper.button.spriteState = buttonSpriteState;
                }

            }
            else if (menuType == "TraitUnlocks")
            {
                SetupTraitUnlocks(newHelper, gc.sessionDataBig.traitUnlocks[j]);
            }
            else if (menuType == "Traits")
            {
                // Draws random traits up to 500 times until one qualifies. It must not already be
                // offered, the agent must not already have it, it must be unlocked, and it must
                // pass the agents-list test for this slot.
                Unlock newChoice = null;
                int attempts = 0;

                if (!showingTraits)
                {
                    // The flag is set before the draw, so if no own-agent trait is found for the
                    // first slot, the retry of that slot draws from the other pool.
                    showingTraits = true;

                    do
                    {
                        newChoice = gc.sessionDataBig.traitUnlocks[UnityEngine.Random.Range(0, gc.sessionDataBig.traitUnlocks.Count)];
                        
                        if (!smallTraitList.Contains(newChoice) && !agent.statusEffects.hasTrait(newChoice.unlockName) && newChoice.unlocked && newChoice.agents.Contains(agent.agentName))
                        {
                            break;
                        }
                        attempts++;
                    } while (attempts < 500);
                }
                else
                {
                    do
                    {
                        newChoice = gc.sessionDataBig.traitUnlocks[UnityEngine.Random.Range(0, gc.sessionDataBig.traitUnlocks.Count)];
                        
                        if (!smallTraitList.Contains(newChoice) && !agent.statusEffects.hasTrait(newChoice.unlockName) && newChoice.unlocked && !newChoice.agents.Contains(agent.agentName))
                        {
                            break;
                        }
                        attempts++;
                    } while (attempts < 500);
                }

                // Reaching 500 attempts means no trait qualified. The slot is removed by lowering
                // numButtons, stepping j back, unlisting and hiding the button and restoring the
                // offset. For example, with 4 planned and slot 2 failing, numButtons becomes 3 and
                // slot 2 is tried again. A second failure ends the loop at 2 buttons.
                if (attempts == 500)
                {
                    numButtons--;
                    j--;
                    buttons.Remove(newHelper);
                    newScrollingMenuButton.SetActive(false);
                    curOffset += yOffset;
                }
                else
                {
                    // After the Add, smallTraitList[j] is newChoice, because the list grows only
                    // when a slot succeeds and a failed slot is retried at the same j.
                    smallTraitList.Add(newChoice);
                    newHelper.scrollingButtonType = smallTraitList[j].unlockName;
                    twitchButtonNum++;
                    RefreshButtonText(j, newHelper);
                    newHelper.scrollingButtonUnlock = smallTraitList[j];
                }
            }
            else if (menuType == "Rewards")
            {
                // The reward item name comes from the quests system and is adjusted through the
                // first player's inventory. A null or empty result removes the slot in the same
                // way as a failed trait pick.
                string newItem = gc.quests.GetRewardItem();
                newItem = gc.playerAgent.inventory.SwapWeaponTypes(newItem);

                if (newItem == string.Empty || newItem == null)
                {
                    numButtons--;
                    j--;
                    buttons.Remove(newHelper);
                    newScrollingMenuButton.SetActive(false);
                    curOffset += yOffset;
                }
                else
                {
                    // A new inventory item is built for the reward. Its count is set from its
                    // rewardCount after SetupDetails(false) has run.
                    InvItem myNewItem = new InvItem();
                    myNewItem.invItemName = newItem;
                    myNewItem.SetupDetails(false);
                    myNewItem.invItemCount = myNewItem.rewardCount;

                    smallRewardList.Add(myNewItem);
                    newHelper.scrollingButtonType = smallRewardList[j].invItemName;
                    twitchButtonNum++;
                    RefreshButtonText(j, newHelper);
                    newHelper.scrollingButtonItem = smallRewardList[j];
                }
            }
            else if (menuType == "LevelFeelings")
            {
                // A null or empty feeling from levelFeelingsScript removes the slot. Otherwise the
                // name is stored, and RefreshButtonText builds its label from the
                // "LevelFeeling<name>_Name" key.
                string newLevelFeeling = gc.levelFeelingsScript.GetLevelFeeling();

                if (newLevelFeeling == string.Empty || newLevelFeeling == null)
                {
                    numButtons--;
                    j--;
                    buttons.Remove(newHelper);
                    newScrollingMenuButton.SetActive(false);
                    curOffset += yOffset;
                }
                else
                {
                    smallLevelFeelingList.Add(newLevelFeeling);
                    newHelper.scrollingButtonType = newLevelFeeling;
                    twitchButtonNum++;
                    RefreshButtonText(j, newHelper);
                    newHelper.scrollingButtonLevelFeeling = smallLevelFeelingList[j];
                }
            }
        }

        // A vote starts for Traits, Rewards or LevelFeelings when that menu's Twitch flag and
        // twitchOn are both set. gc.twitchMode alone starts one for any menu type. The vote size
        // is numButtons after any removed slots.
        if ((((menuType == "Traits" && gc.sessionDataBig.twitchTraits) ||
             (menuType == "Rewards" && gc.sessionDataBig.twitchRewards) ||
             (menuType == "LevelFeelings" && gc.sessionDataBig.twitchLevelFeelings))
            && gc.sessionDataBig.twitchOn) || gc.twitchMode)
        {
            twitchCountdownOn = true;
            twitchCountdown = 0;
            gc.twitchFunctions.NewVote(numButtons);
        }

        // Saved once, after all buttons have been set up, if any unlock became available during
        // this build.
        if (needSave)
        {
            gc.unlocks.SaveUnlockData();
        }

        // Gamepad focus starts on the first button. The guard covers menus where every slot was
        // removed.
        if (agent.controllerType == "Gamepad" && buttons.Count > 0)
        {
            agent.mainGUI.curSelected = buttons[0].GetComponent<Selectable>();
            agent.mainGUI.curSelectedChild = 0;
        }

        // Value 1 is the position that the formula in ShowDetails gives to the buttons at the top
        // of the list.
        scrollBar.value = 1;

        // Builds a caption listing each option number in yellow, separated by white commas. For 3
        // options it reads the TwitchVote label, then "#1, #2, #3".
        if (twitchButtonNum > 0)
        {
            gc.twitchFunctions.twitchVoteText.text = gc.nameDB.GetName("TwitchVote", "Interface") + "<color=yellow> ";
            for (int j = 0; j < twitchButtonNum; j++)
            {
                gc.twitchFunctions.twitchVoteText.text += "#" + (j + 1);
                if (j != twitchButtonNum - 1)
                {
                    gc.twitchFunctions.twitchVoteText.text += "</color><color=white>, </color><color=yellow>";
                }
            }
            gc.twitchFunctions.twitchVoteText.text += "</color>";
            // Builds a chat line such as "/me *** <label>:  #1 - Name, #2 - Name ***". The names
            // come from the pick list that matches menuType.
            string twitchVoteChat = "/me *** " + gc.nameDB.GetName("TwitchVoteChat", "Interface") + ":  ";
            if (menuType == "Traits")
            {
                for (int j = 0; j < smallTraitList.Count; j++)
                {
                    twitchVoteChat += "#" + (j + 1) + " - " + gc.nameDB.GetName(smallTraitList[j].unlockName, "StatusEffect");
                    if (j != smallTraitList.Count - 1)
                    {
                        twitchVoteChat += ", ";
                    }
                }
            }
            else if (menuType == "Rewards")
            {
                for (int j = 0; j < smallRewardList.Count; j++)
                {
                    twitchVoteChat += "#" + (j + 1) + " - " + gc.nameDB.GetName(smallRewardList[j].invItemName, "Item");
                    if (j != smallRewardList.Count - 1)
                    {
                        twitchVoteChat += ", ";
                    }
                }
            }
            else if (menuType == "LevelFeelings")
            {
                for (int j = 0; j < smallLevelFeelingList.Count; j++)
                {
                    twitchVoteChat += "#" + (j + 1) + " - " + gc.nameDB.GetName("LevelFeeling" + smallLevelFeelingList[j] + "_Name", "Interface");
                    if (j != smallLevelFeelingList.Count - 1)
                    {
                        twitchVoteChat += ", ";
                    }
                }
            }
            twitchVoteChat += " ***";
            gc.twitchFunctions.PostMessage(twitchVoteChat);
        }

    }

    /// <summary>
    /// Waits one frame and then makes every listed button opaque, so buttons built at alpha 0
    /// appear only after they are filled and positioned.
    /// </summary>
    public IEnumerator MakeButtonsVisible()
    {
        yield return null;
        foreach (ButtonHelper button in buttons)
        {
            button.GetComponent<CanvasGroup>().alpha = 1;
        }
    }

    /// <summary>
    /// Sets an item unlock button to one of three states. It is hidden as "?????" and cannot be
    /// pressed while prerequisites are missing. It shows "name - $cost" with the selected highlight
    /// while it can be bought. It shows the plain name once owned. An empty prerequisite list
    /// counts as met. Once nowAvailable is set, the prerequisites are no longer checked, and the
    /// change sets needSave.
    /// </summary>
    public void SetupItemUnlocks(ButtonHelper myButtonHelper, Unlock myUnlock)
    {
        myButtonHelper.scrollingButtonType = myUnlock.unlockName;

        bool prereqsMet = true;

        if (myUnlock.nowAvailable == false)
        {

            // Each prerequisite is checked as an Item unlock, and any single missing one marks the
            // unlock as not yet met.
            foreach (string prereq in myUnlock.prerequisites)
            {
                if (gc.unlocks.IsUnlocked(prereq, "Item") == false)
                {
                    prereqsMet = false;
                }
            }

            // nowAvailable is set to true here and never cleared in this class, so later openings
            // skip the prerequisite check.
            if (prereqsMet)
            {
                myUnlock.nowAvailable = true;
                needSave = true;
            }
        }

        // interactable is set in every branch because PushedButton re-runs this setup on existing
        // buttons after a purchase, and their state must change to match.
        if (prereqsMet == false)
        {
            myButtonHelper.myText.text = "?????";
            myButtonHelper.button.interactable = false;
        }
        else if (myUnlock.unlocked == false)
        {
            myButtonHelper.myText.text = myUnlock.unlockRealName + " - $" + myUnlock.cost;
            myButtonHelper.scrollingHighlighted2 = true;
            SpriteState buttonSpriteState = new SpriteState();
            buttonSpriteState.highlightedSprite = myButtonHelper.solidObjectButtonSelected;
            myButtonHelper.button.spriteState = buttonSpriteState;

            myButtonHelper.button.interactable = true;
        }
        else
        {
            myButtonHelper.myText.text = myUnlock.unlockRealName;
            myButtonHelper.scrollingHighlighted2 = false;
            SpriteState buttonSpriteState = new SpriteState();
            buttonSpriteState.highlightedSprite = myButtonHelper.solidObjectButton;
            myButtonHelper.button.spriteState = buttonSpriteState;

            myButtonHelper.button.interactable = true;
        }

        myButtonHelper.scrollingButtonUnlock = myUnlock;

    }

    /// <summary>
    /// Same three-state setup as SetupItemUnlocks, but prerequisites are checked as Trait unlocks.
    /// PushedButton re-runs it for every button after a trait purchase.
    /// </summary>
    public void SetupTraitUnlocks(ButtonHelper myButtonHelper, Unlock myUnlock)
    {
        myButtonHelper.scrollingButtonType = myUnlock.unlockName;

        bool prereqsMet = true;

        if (myUnlock.nowAvailable == false)
        {
            foreach (string prereq in myUnlock.prerequisites)
            {
                if (gc.unlocks.IsUnlocked(prereq, "Trait") == false)
                {
                    prereqsMet = false;
                }
            }

            if (prereqsMet)
            {
                myUnlock.nowAvailable = true;
                needSave = true;
            }

        }

        if (prereqsMet == false)
        {
            myButtonHelper.myText.text = "?????";
            myButtonHelper.button.interactable = false;
        }
        else if (myUnlock.unlocked == false)
        {
            myButtonHelper.myText.text = myUnlock.unlockRealName + " - $" + myUnlock.cost;
            myButtonHelper.scrollingHighlighted2 = true;
            SpriteState buttonSpriteState = new SpriteState();
            buttonSpriteState.highlightedSprite = myButtonHelper.solidObjectButtonSelected;
            myButtonHelper.button.spriteState = buttonSpriteState;

            myButtonHelper.button.interactable = true;
        }
        else
        {
            myButtonHelper.myText.text = myUnlock.unlockRealName;
            myButtonHelper.scrollingHighlighted2 = false;
            SpriteState buttonSpriteState = new SpriteState();
            buttonSpriteState.highlightedSprite = myButtonHelper.solidObjectButton;
            myButtonHelper.button.spriteState = buttonSpriteState;

            myButtonHelper.button.interactable = true;
        }

        myButtonHelper.scrollingButtonUnlock = myUnlock;

    }

    /// <summary>
    /// Hides the Twitch vote panel, but only once the game reports its load as complete.
    /// </summary>
    public void CloseScrollingMenu()
    {
        if (gc.loadComplete)
        {
            gc.twitchFunctions.twitchVote.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the main instruction line for menuType; an unknown type leaves the previous text. The
    /// three smaller hints and four images are then set for the controller type, and Traits and
    /// Floors finally drop the third hint.
    /// </summary>
    public void SetInstructionText()
    {
        if (menuType == "Challenges")
        {
            instructionTextMain.text = gc.nameDB.GetName("ChallengesInstr", "Interface");
        }
        else if (menuType == "Floors")
        {
            instructionTextMain.text = gc.nameDB.GetName("FloorsInstr", "Interface");
        }
        else if (menuType == "Items")
        {
            instructionTextMain.text = gc.nameDB.GetName("ItemsInstr", "Interface");
        }
        else if (menuType == "Loadouts")
        {
            instructionTextMain.text = gc.nameDB.GetName("LoadoutsInstr", "Interface");
        }
        else if (menuType == "TraitUnlocks")
        {
            instructionTextMain.text = gc.nameDB.GetName("TraitUnlocksInstr", "Interface");
        }
        else if (menuType == "Traits")
        {
            instructionTextMain.text = gc.nameDB.GetName("TraitsInstr", "Interface");
        }
        else if (menuType == "Rewards")
        {
            instructionTextMain.text = gc.nameDB.GetName("RewardsInstr", "Interface");
        }
        else if (menuType == "Achievements")
        {
            instructionTextMain.text = gc.nameDB.GetName("AchievementsInstr", "Interface");
        }
        else if (menuType == "LevelFeelings")
        {
            instructionTextMain.text = gc.nameDB.GetName("LevelFeelingsInstr", "Interface");
        }

        string playerText = string.Empty;

        if (agent.isPlayer == 2)
        {
            playerText = "2";
        }

        // These sprites are set through the script held on agent.mainGUI, not through this
        // instance's own fields, so they reach the images of that script.
        agent.mainGUI.scrollingMenuScript.instructionTextImage2.sprite = gc.playerControl.buttonA;
        agent.mainGUI.scrollingMenuScript.instructionTextImage3.sprite = gc.playerControl.buttonRB;
        agent.mainGUI.scrollingMenuScript.instructionTextImage4.sprite = gc.playerControl.buttonLB;

        // This checks controllerTypeSpecific, while the rest of the class checks controllerType. A
        // keyboard hides every hint line and image.
        if (agent.controllerTypeSpecific == "Keyboard")
        {
            instructionText1.text = string.Empty;
            instructionText2.text = string.Empty;
            instructionText3.text = string.Empty;
            instructionTextImage1.gameObject.SetActive(false);
            instructionTextImage2.gameObject.SetActive(false);
            instructionTextImage3.gameObject.SetActive(false);
            instructionTextImage4.gameObject.SetActive(false);
        }
        else
        {
            instructionText1.text = string.Empty;
            instructionText2.text = gc.nameDB.GetName("ScrollingInstr4", "Interface");
            instructionText3.text = gc.nameDB.GetName("ScrollingInstr5", "Interface");

            // Keeps each hint's y and z position but moves it to x = 0 on every call.
            Vector3 initPos1 = instructionText1.rectTransform.localPosition;
            Vector3 initPos2 = instructionText2.rectTransform.localPosition;
            Vector3 initPos3 = instructionText3.rectTransform.localPosition;

            instructionText1.rectTransform.localPosition = new Vector3(0, initPos1.y, initPos1.z);
            instructionText2.rectTransform.localPosition = new Vector3(0, initPos2.y, initPos2.z);
            instructionText3.rectTransform.localPosition = new Vector3(0, initPos3.y, initPos3.z);

            instructionTextImage1.gameObject.SetActive(false);
            instructionTextImage2.gameObject.SetActive(true);
            instructionTextImage3.gameObject.SetActive(true);
            instructionTextImage4.gameObject.SetActive(true);
        }

        // Runs after both controller branches, so Traits and Floors lose the third hint and images
        // 3 and 4 for any controller.
        if (menuType == "Traits" || menuType == "Floors")
        {
            instructionTextImage3.gameObject.SetActive(false);
            instructionTextImage4.gameObject.SetActive(false);
            instructionText3.text = string.Empty;
        }
        
    }

    /// <summary>
    /// Applies a button press according to menuType. CountdownFinished also calls it with the vote
    /// winner. Challenges and Loadouts toggle a selection, Items and TraitUnlocks spend diamonds,
    /// and Floors set the start level. Traits, Rewards and LevelFeelings are ignored while a vote
    /// countdown runs, and once accepted they lock input and move the game on after a delay.
    /// </summary>
    public void PushedButton(ButtonHelper myButton)
    {
        if (menuType == "Challenges")
        {
            // Toggles the challenge and its highlight sprite, then writes gc.challenges into the
            // session data after each toggle.
            if (myButton.scrollingHighlighted == false)
            {
                myButton.scrollingHighlighted = true;
                SpriteState buttonSpriteState = new SpriteState();
                buttonSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                myButton.button.spriteState = buttonSpriteState;

                gc.challenges.Add(myButton.scrollingButtonType);
            }
            else
            {
                myButton.scrollingHighlighted = false;
                SpriteState buttonSpriteState = new SpriteState();
                buttonSpriteState.highlightedSprite = myButton.solidObjectButton;
                myButton.button.spriteState = buttonSpriteState;

                gc.challenges.Remove(myButton.scrollingButtonType);
            }
            gc.sessionDataBig.challenges = gc.challenges;
        }
        else if (menuType == "Floors")
        {
            // Closes the menu, shows character select, and maps the floor to a start level: Floor1
            // → 0, Floor2 → 2, Floor3 → 4 and so on. Other names leave curLevel unchanged.
            agent.mainGUI.HideScrollingMenu();
            gc.mainGUI.ShowCharacterSelect();

            switch (myButton.scrollingButtonType)
            {
                case "Floor1":
                    gc.sessionDataBig.curLevel = 0;
                    break;
                case "Floor2":
                    gc.sessionDataBig.curLevel = 2;
                    break;
                case "Floor3":
                    gc.sessionDataBig.curLevel = 4;
                    break;
                case "Floor4":
                    gc.sessionDataBig.curLevel = 6;
                    break;
                case "Floor5":
                    gc.sessionDataBig.curLevel = 8;
                    break;
                default:
                    break;
            }
        }
        else if (menuType == "Traits")
        {
            // Direct presses are ignored during a vote. CountdownFinished clears the flag before
            // calling here, so the winning choice passes.
            if (!twitchCountdownOn)
            {
                myButton.scrollingHighlighted = true;
                SpriteState buttonSpriteState = new SpriteState();
                buttonSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                myButton.button.spriteState = buttonSpriteState;

                // Any agent other than gc.playerAgent is handled in the else branch as
                // gc.playerAgent2.
                if (agent == gc.playerAgent)
                {
                    gc.playerAgent.statusEffects.AddTrait(myButton.scrollingButtonType);

                    // Each accepted trait uses up one gained level. Reaching zero moves on, and
                    // anything higher reopens the menu with new choices.
                    gc.playerAgent.addedEndLevelTrait = true;
                    gc.playerAgent.skillPoints.levelsGained--;

                    gc.audioHandler.Play(agent, "AddTrait");
                    canPressButtons = false;

                    // The winner caption is shown only when Twitch mode or trait voting is on, but
                    // the winner chat message is posted in every case.
                    if ((gc.twitchMode || (gc.sessionDataBig.twitchOn && gc.sessionDataBig.twitchTraits)))
                    {
                        gc.twitchFunctions.twitchVoteText.text = gc.nameDB.GetName("Winner", "Interface") + "\n" + "<color=yellow>" + gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, "StatusEffect") + "</color> ";
                    }
                    gc.twitchFunctions.PostMessage("/me *** " + gc.nameDB.GetName("TwitchWinnerChat", "Interface") + ":  " + gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, "StatusEffect") + " ***");

                    // With no levels left, a level-feeling vote for the next level opens when that
                    // level has a feeling, voting is on and no feeling has been chosen yet.
                    // Otherwise the next level loads. In co-op, player 2's pending levels come
                    // first.
                    if (gc.playerAgent.skillPoints.levelsGained == 0)
                    {
                        if (!gc.coopMode)
                        {
                            if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling() && (gc.sessionDataBig.twitchOn || gc.twitchMode) && (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode) && (gc.sessionData.nextLevelFeeling == string.Empty || gc.sessionData.nextLevelFeeling == null))
                            {
                                StartCoroutine(ShowMenuDelay("LevelFeelings", gc.playerAgent));
                            }
                            else
                            {

                                StartCoroutine(NextLevelDelay());
                            }
                        }
                        else
                        {
                            if (gc.playerAgent2.skillPoints.levelsGained > 0)
                            {
                                StartCoroutine(ShowMenuDelay("Traits", gc.playerAgent2));
                            }
                            else
                            {
                                
                                if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling() && (gc.sessionDataBig.twitchOn || gc.twitchMode) && (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode) && (gc.sessionData.nextLevelFeeling == string.Empty || gc.sessionData.nextLevelFeeling == null))
                                {
                                    StartCoroutine(ShowMenuDelay("LevelFeelings", gc.playerAgent));
                                }
                                else
                                {

                                    StartCoroutine(NextLevelDelay());
                                }
                            }
                        }
                    }
                    else
                    {
                        // Levels are still owed, so the buttons are hidden and OpenScrollingMenu
                        // runs again after 0.1 seconds, drawing new choices and setting
                        // canPressButtons back to true.
                        foreach (ButtonHelper button in buttons)
                        {
                            button.gameObject.SetActive(false);
                        }
                        Invoke("OpenScrollingMenu", 0.1f);
                    }
                }
                else
                {
                    // Player 2's trait path. When it finishes, any level-feeling menu opens for
                    // gc.playerAgent, not player 2.
                    gc.playerAgent2.statusEffects.AddTrait(myButton.scrollingButtonType);

                    gc.playerAgent2.addedEndLevelTrait = true;
                    gc.playerAgent2.skillPoints.levelsGained--;

                    gc.audioHandler.Play(agent, "AddTrait");
                    canPressButtons = false;

                    if (gc.playerAgent2.skillPoints.levelsGained == 0)
                    {
                        if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling() && (gc.sessionDataBig.twitchOn || gc.twitchMode) && (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode) && (gc.sessionData.nextLevelFeeling == string.Empty || gc.sessionData.nextLevelFeeling == null))
                        {
                            StartCoroutine(ShowMenuDelay("LevelFeelings", gc.playerAgent));
                        }
                        else
                        {

                            StartCoroutine(NextLevelDelay());
                        }
                    }
                    else
                    {
                        foreach (ButtonHelper button in buttons)
                        {
                            button.gameObject.SetActive(false);
                        }
                        Invoke("OpenScrollingMenu", 0.1f);
                    }
                }
            }
        }
        else if (menuType == "Items")
        {
            // Looks up the pressed item's unlock by name. If it is still locked and the player's
            // diamonds cover the cost, it charges the player's diamond slot (for example 12 − 5 =
            // 7), unlocks the item and re-runs setup on every button, since the purchase may
            // complete other items' prerequisites.
            foreach (Unlock unlock in gc.sessionDataBig.itemUnlocks)
            {
                if (unlock.unlockName == myButton.scrollingButtonType)
                {
                    if (unlock.unlocked == false)
                    {
                        if (unlock.cost <= gc.sessionDataBig.diamonds[agent.isPlayer])
                        {
                            gc.sessionDataBig.diamonds[agent.isPlayer] -= unlock.cost;

                            gc.unlocks.DoUnlock(myButton.scrollingButtonType, "Item");
                            for (int j = 0; j < numButtons; j++)
                            {
                                SetupItemUnlocks(buttons[j], gc.sessionDataBig.itemUnlocks[j]);
                            }
                        }
                    }
                }
            }

        }
        else if (menuType == "Loadouts")
        {
            // Choosing a loadout clears every button's highlight and replaces the player's list
            // with that single entry. Pressing the highlighted one again removes it, so this menu
            // leaves each player at most one loadout.
            if (!myButton.scrollingHighlighted)
            {
                foreach (ButtonHelper button in buttons)
                {
                    button.scrollingHighlighted = false;
                    SpriteState buttonSpriteState = new SpriteState();
                    buttonSpriteState.highlightedSprite = button.solidObjectButton;
                    button.button.spriteState = buttonSpriteState;
                }

                myButton.scrollingHighlighted = true;
                SpriteState newButtonSpriteState = new SpriteState();
                newButtonSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                myButton.button.spriteState = newButtonSpriteState;

                if (this.agent.isPlayer == 1)
                {
                    gc.sessionDataBig.loadouts1.Clear();
                    gc.sessionDataBig.loadouts1.Add(myButton.scrollingButtonType);
                }
                else if (this.agent.isPlayer == 2)
                {
                    gc.sessionDataBig.loadouts2.Clear();
                    gc.sessionDataBig.loadouts2.Add(myButton.scrollingButtonType);
                }
            }
            else
            {
                myButton.scrollingHighlighted = false;
                SpriteState buttonSpriteState = new SpriteState();
                buttonSpriteState.highlightedSprite = myButton.solidObjectButton;
                myButton.button.spriteState = buttonSpriteState;

                if (this.agent.isPlayer == 1)
                {
                    gc.sessionDataBig.loadouts1.Remove(myButton.scrollingButtonType);
                }
                else if (this.agent.isPlayer == 2)
                {
                    gc.sessionDataBig.loadouts2.Remove(myButton.scrollingButtonType);
                }
            }

        }
        else if (menuType == "TraitUnlocks")
        {
            // Same purchase flow as Items, using traitUnlocks and the Trait unlock kind.
            foreach (Unlock unlock in gc.sessionDataBig.traitUnlocks)
            {
                if (unlock.unlockName == myButton.scrollingButtonType)
                {
                    if (unlock.unlocked == false)
                    {
                        if (unlock.cost <= gc.sessionDataBig.diamonds[agent.isPlayer])
                        {
                            gc.sessionDataBig.diamonds[agent.isPlayer] -= unlock.cost;

                            gc.unlocks.DoUnlock(myButton.scrollingButtonType, "Trait");
                            for (int j = 0; j < numButtons; j++)
                            {
                                SetupTraitUnlocks(buttons[j], gc.sessionDataBig.traitUnlocks[j]);
                            }
                        }
                    }
                }
            }

        }
        else if (menuType == "Rewards")
        {
            // Locks input and announces the winning item at once. The item itself is handed over
            // by HideRewardsDelay after a pause.
            if (!twitchCountdownOn)
            {
                myButton.scrollingHighlighted = true;
                SpriteState buttonSpriteState = new SpriteState();
                buttonSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                myButton.button.spriteState = buttonSpriteState;
                gc.audioHandler.Play(agent, "Win");
                canPressButtons = false;
                gc.twitchFunctions.twitchVoteText.text = gc.nameDB.GetName("Winner", "Interface") + "\n" + "<color=yellow>" + gc.nameDB.GetName(myButton.scrollingButtonItem.invItemName, "Item") + "</color> ";
                gc.twitchFunctions.PostMessage("/me *** " + gc.nameDB.GetName("TwitchWinnerChat", "Interface") + ":  " + gc.nameDB.GetName(myButton.scrollingButtonItem.invItemName, "Item") + " ***");
                StartCoroutine(HideRewardsDelay(myButton));
            }
        }
        else if (menuType == "LevelFeelings")
        {
            // Stores the chosen feeling for the next level, announces it and starts the delayed
            // level load.
            if (!twitchCountdownOn)
            {
                myButton.scrollingHighlighted = true;
                SpriteState buttonSpriteState = new SpriteState();
                buttonSpriteState.highlightedSprite = myButton.solidObjectButtonSelected;
                myButton.button.spriteState = buttonSpriteState;

                gc.sessionData.nextLevelFeeling = myButton.scrollingButtonLevelFeeling;
                gc.audioHandler.Play(agent, "Win");
                canPressButtons = false;
                gc.twitchFunctions.twitchVoteText.text = gc.nameDB.GetName("Winner", "Interface") + "\n" + "<color=yellow>" + gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface") + "</color> ";
                gc.twitchFunctions.PostMessage("/me *** " + gc.nameDB.GetName("TwitchWinnerChat", "Interface") + ":  " + gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface") + " ***");
                StartCoroutine(NextLevelDelay());
            }
        }
        else if (menuType == "Achievements")
        {
            // Don't really do anything here
        }
        else if (menuType == "Loadout")
        {
           
        }
    }

    /// <summary>
    /// Fills the details panel, checking sources in this order: level feeling, reward item, then
    /// unlock. The final branch dereferences scrollingButtonUnlock, so it applies only to buttons
    /// that carry one. The method also records the selection and, for gamepads, scrolls to keep it
    /// in view.
    /// </summary>
    public void ShowDetails(ButtonHelper myButton)
    {
        if (myButton.scrollingButtonLevelFeeling != string.Empty && myButton.scrollingButtonLevelFeeling != null)
        {
            detailsTitle.text = gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Name", "Interface");
            detailsText.text = gc.nameDB.GetName("LevelFeeling" + myButton.scrollingButtonLevelFeeling + "_Desc", "Description");
            detailsImage.gameObject.SetActive(false);
        }
        else if (myButton.scrollingButtonItem != null)
        {
            detailsTitle.text = myButton.scrollingButtonItem.invItemRealName;
            detailsText.text = myButton.scrollingButtonItem.invItemDescription;
            detailsImage.gameObject.SetActive(true);
            // The sprite is loaded from Resources under the item's internal name.
            detailsImage.sprite = Resources.Load<Sprite>(myButton.scrollingButtonItem.invItemName);
        }
        else
        {
            detailsTitle.text = myButton.scrollingButtonUnlock.unlockRealName;
            detailsText.text = myButton.scrollingButtonUnlock.unlockDescription;
            if (myButton.scrollingButtonUnlock.unlockType == "Item" || myButton.scrollingButtonUnlock.unlockType == "Loadout")
            {
                detailsImage.gameObject.SetActive(true);
                detailsImage.sprite = Resources.Load<Sprite>(myButton.scrollingButtonUnlock.unlockName);
            }
            else
            {
                detailsImage.gameObject.SetActive(false);
            }

            // A locked item or trait button, which SetupItemUnlocks or SetupTraitUnlocks left
            // non-interactable, hides its name and image and lists prerequisites instead.
            if (myButton.scrollingButtonUnlock.unlockType == "Item" || myButton.scrollingButtonUnlock.unlockType == "Trait")
            {
                if (!myButton.button.interactable)
                {
                    detailsTitle.text = "?????";
                    detailsImage.gameObject.SetActive(false);
                    detailsText.text = gc.nameDB.GetName("Prerequisites", "Interface") + ": "+ "\n";

                    foreach (string prereq in myButton.scrollingButtonUnlock.prerequisites)
                    {
                        // A prerequisite whose own unlock is not yet nowAvailable is shown as
                        // "?????" with no line break. Other missing ones get their localised name
                        // on a new line. A prerequisite reaches the Trait check only when
                        // IsUnlocked reports it unlocked as an Item.
                        bool hiddenPrereq = false;

                        if (gc.unlocks.IsUnlocked(prereq, "Item") == false)
                        {
                            if (myButton.scrollingButtonUnlock.unlockType == "Item")
                            {
                                foreach (Unlock lookIn in gc.sessionDataBig.itemUnlocks)
                                {
                                    if (lookIn.unlockName == prereq && !lookIn.nowAvailable)
                                    {
                                        hiddenPrereq = true;
                                    }
                                }
                            }

                            if (hiddenPrereq)
                            {
                                detailsText.text += "?????";
                            }
                            else if (myButton.scrollingButtonUnlock.unlockType == "Item")
                            {
                                detailsText.text += gc.nameDB.GetName(prereq, "Item") + "\n";
                            }
                        }
                        else if (gc.unlocks.IsUnlocked(prereq, "Trait") == false)
                        {
                            if (myButton.scrollingButtonUnlock.unlockType == "Trait")
                            {
                                foreach (Unlock lookIn in gc.sessionDataBig.traitUnlocks)
                                {
                                    if (lookIn.unlockName == prereq && !lookIn.nowAvailable)
                                    {
                                        hiddenPrereq = true;
                                    }
                                }
                            }

                            if (hiddenPrereq)
                            {
                                detailsText.text += "?????";
                            }
                            else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
                            {
                                detailsText.text += gc.nameDB.GetName(prereq, "StatusEffect") + "\n";
                            }                    
                        }
                   
                    }

                }
            }
        }

        curSelectedButtonNum = myButton.scrollingButtonNum;
        curSelectedButton = myButton;

        if (agent.controllerType == "Gamepad")
        {
            // Scrolls so the selected button sits about mid-screen. Each button moves the bar by
            // yOffset / ((numButtons − 12) × yOffset). For 24 buttons that is 1/12, so button 10
            // gives 1 − 5/12 ≈ 0.58 and button 5 gives 1.
            scrollBar.value = 1 - ((yOffset / ((numButtons - numButtonsOnScreen) * yOffset)) * (myButton.scrollingButtonNum - ((numButtonsOnScreen / 2) - 1)));
        }
    }

    /// <summary>
    /// Sets the label from the pick list at buttonNum. When voting is on for that menu, it appends
    /// the option number and vote count, such as "Name #2 (0)". Counts start at 0 because
    /// OpenScrollingMenu replaces voteCount before building.
    /// </summary>
    public void RefreshButtonText(int buttonNum, ButtonHelper myButtonHelper)
    {
        string cacheText;
        if (menuType == "Traits")
        {
            myButtonHelper.myText.text = smallTraitList[buttonNum].unlockRealName;
            if ((gc.twitchMode || gc.sessionDataBig.twitchOn) && (gc.sessionDataBig.twitchTraits || gc.twitchMode))
            {
                cacheText = myButtonHelper.myText.text;
                myButtonHelper.myText.text = cacheText + " <color=yellow>" + "#" + (buttonNum + 1) + "</color> " + "<color=cyan>(" + gc.twitchFunctions.voteCount[buttonNum] + ")</color>";
            }
        }
        else if (menuType == "Rewards")
        {
            myButtonHelper.myText.text = smallRewardList[buttonNum].invItemRealName;
            if ((gc.twitchMode || gc.sessionDataBig.twitchOn) && (gc.sessionDataBig.twitchRewards || gc.twitchMode))
            {
                cacheText = myButtonHelper.myText.text;
                myButtonHelper.myText.text = cacheText + " <color=yellow>" + "#" + (buttonNum + 1) + "</color> " + "<color=cyan>(" + gc.twitchFunctions.voteCount[buttonNum] + ")</color>";
            }
        }
        else if (menuType == "LevelFeelings")
        {
            myButtonHelper.myText.text = gc.nameDB.GetName("LevelFeeling" + myButtonHelper.scrollingButtonType + "_Name", "Interface");
            if ((gc.twitchMode || gc.sessionDataBig.twitchOn) && (gc.sessionDataBig.twitchLevelFeelings || gc.twitchMode))
            {
                cacheText = myButtonHelper.myText.text;
                myButtonHelper.myText.text = cacheText + " <color=yellow>" + "#" + (buttonNum + 1) + "</color> " + "<color=cyan>(" + gc.twitchFunctions.voteCount[buttonNum] + ")</color>";
            }
        }
    }

    /// <summary>
    /// Waits 3 seconds with Twitch on and 1 second otherwise, then swaps to the given menu for the
    /// given agent. WaitForSeconds follows the game's time scale.
    /// </summary>
    IEnumerator ShowMenuDelay(string newMenuType, Agent myAgent)
    {
        if (gc.twitchMode || gc.sessionDataBig.twitchOn)
        {
            yield return new WaitForSeconds(3);
        }
        else
        {
            yield return new WaitForSeconds(1);
        }

        gc.mainGUI.HideScrollingMenu();
        gc.mainGUI.ShowScrollingMenu(newMenuType, null, myAgent);
    }

    /// <summary>
    /// Waits the same 3 or 1 seconds, measured in scaled time, before loading the next level.
    /// </summary>
    IEnumerator NextLevelDelay()
    {
        if (gc.twitchMode || gc.sessionDataBig.twitchOn)
        {
            yield return new WaitForSeconds(3);
        }
        else
        {
            yield return new WaitForSeconds(1);
        }
        
        gc.loadLevel.NextLevel();
    }

    /// <summary>
    /// Counts against Time.unscaledTime, so the 1 or 3 second pause still ends if the game's time
    /// scale is slowed or zero.
    /// </summary>
    IEnumerator HideRewardsDelay(ButtonHelper myButton)
    {
        float secondsTime = Time.unscaledTime;
        int mySeconds = 1;
        if (gc.twitchMode || gc.sessionDataBig.twitchOn)
        {
            mySeconds = 3;
        }
        while (Time.unscaledTime - secondsTime < mySeconds)
        {
            yield return null;
        }

        Agent myAgent = this.agent;
        Quest myQuest = gc.quests.twitchQuest;
        InvItem myItem = myButton.scrollingButtonItem;
        // The reward is dropped when the agent has no space for the twitchQuest reward. Otherwise
        // it goes into the inventory with its rewardCount and the pick-up text is shown.
        if (!gc.quests.AgentHasSpaceForReward(myAgent, myQuest))
        {
            if (myButton.scrollingButtonItem != null)
            {
                myAgent.inventory.DropNewItem(myItem);
            }
        }
        else
        {
            if (myButton.scrollingButtonItem != null)
            {
                myAgent.inventory.AddItem(myItem.invItemName, myItem.invItemCount);
                myItem.ShowPickingUpText(myAgent);
            }
        }

        gc.mainGUI.HideScrollingMenu();
        // After the menu closes, time runs at the selected speed when the GUI allows it. Otherwise
        // a single player is held at 0.2 and co-op runs at the selected speed.
        if (gc.mainGUI.CanSpeedUpAfterScrollingMenu())
        {
            gc.mainTimeScale = gc.selectedTimeScale;
        }
        else if (!gc.coopMode)
        {
            gc.mainTimeScale = .2f;
        }
        else
        {
            gc.mainTimeScale = gc.selectedTimeScale;
        }
    }

    /// <summary>
    /// Runs every frame while gc.mainGUI.openedScrollingMenu is true. It reads input only while
    /// canPressButtons is set, and only for the agent matching player 1 or player 2. The mouse
    /// wheel and the SpecialAbilityK close button are handled only for player 1 on keyboard.
    /// </summary>
    public IEnumerator ScrollingMenuCoroutine()
    {

        while (gc.mainGUI.openedScrollingMenu)
        {
            if (agent != null && canPressButtons)
            {                
                if (agent == gc.playerAgent)
                {
                    if (agent.controllerType == "Keyboard")
                    {
                        if (Input.GetAxis("Mouse ScrollWheel") < 0)
                        {
                            // Each wheel notch moves the bar two buttons' worth: 2 / (numButtons −
                            // 12). With 24 buttons that is 1/6.
                            scrollBar.value = scrollBar.value - (((yOffset / ((numButtons - numButtonsOnScreen) * yOffset)) * 2));
                        }
                        else if (Input.GetAxis("Mouse ScrollWheel") > 0)
                        {
                            scrollBar.value = scrollBar.value + (((yOffset / ((numButtons - numButtonsOnScreen) * yOffset)) * 2));
                        }
                        if (gc.playerControl.pressButtonDown("SpecialAbilityK", agent) && !gc.finishedLevel && menuType != "Rewards")
                        {
                            gc.playerAgent.mainGUI.HideScrollingMenu();
                        }
                    }
                    // Cancel closes the menu, except on the Rewards menu or once the level has
                    // finished, so a reward cannot be skipped.
                    if (gc.playerControl.pressButtonDown("UICancel", agent) && !gc.finishedLevel && menuType != "Rewards")
                    {
                        gc.playerAgent.mainGUI.HideScrollingMenu();
                    }

                    if (agent.controllerType == "Gamepad" && buttons.Count > 0)
                    {
                        if (gc.playerControl.pressButtonDown("UIPageDown", agent))
                        {
                            // Page down jumps ten buttons, clamped to the last one. For example,
                            // from 18 of 24 it lands on 23.
                            int newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtons - 1);
                            agent.mainGUI.curSelected = buttons[newButtonNum].GetComponent<Selectable>();
                            agent.mainGUI.curSelectedChild = newButtonNum;
                        }
                        else if (gc.playerControl.pressButtonDown("UIPageUp", agent))
                        {
                            int newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtons - 1);
                            agent.mainGUI.curSelected = buttons[newButtonNum].GetComponent<Selectable>();
                            agent.mainGUI.curSelectedChild = newButtonNum;
                        }
                    }

                }
                else if (agent == gc.playerAgent2)
                {
                    if (gc.playerControl.pressButtonDown("UICancel", agent) && !gc.finishedLevel && menuType != "Rewards")
                    {
                        gc.playerAgent2.mainGUI.HideScrollingMenu();
                    }

                    if (agent.controllerType == "Gamepad" && buttons.Count > 0)
                    {
                        if (gc.playerControl.pressButtonDown("UIPageDown", agent))
                        {
                            int newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtons - 1);
                            agent.mainGUI.curSelected = buttons[newButtonNum].GetComponent<Selectable>();
                            agent.mainGUI.curSelectedChild = newButtonNum;
                        }
                        else if (gc.playerControl.pressButtonDown("UIPageUp", agent))
                        {
                            int newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtons - 1);
                            agent.mainGUI.curSelected = buttons[newButtonNum].GetComponent<Selectable>();
                            agent.mainGUI.curSelectedChild = newButtonNum;
                        }
                    }
                }
            }

            // Uses the scaled frame time, so this total pauses whenever the time scale is zero.
            timeOnMenu += Time.deltaTime;

            if (twitchCountdownOn)
            {
                // Accumulates seconds against the limit copied on open.
                twitchCountdown += Time.deltaTime;

                if (twitchCountdown >= twitchCountdownLimit)
                {
                    
                }
            }
            
            yield return null;
        }
    }

    /// <summary>
    /// Clears the countdown flag before pressing, so PushedButton's vote guard lets the winner
    /// through. A tally of −1 picks a random index from 0 to buttons.Count − 1. Any other tally is
    /// used directly as a button index.
    /// </summary>
    public void CountdownFinished()
    {
        twitchCountdownOn = false;
        int buttonNum = 0;
        int voteNum = gc.twitchFunctions.TallyVote();

        if (voteNum == -1)
        {
            buttonNum = UnityEngine.Random.Range(0, buttons.Count);
        }
        else
        {
            buttonNum = voteNum;
        }

        PushedButton(buttons[buttonNum]);
    }

    void Update()
    {

    }
}
