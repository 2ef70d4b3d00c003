/*
 * Builds the display state of trait and special-ability buttons from their Unlock records, toggles
 * selections when a player presses a button, and closes the character creation screen. SetupTraits
 * and SetupAbilities write text, highlight flags and sprites into ButtonData entries. PushedButton
 * later flips those same flags on both the pressed ButtonHelper and its ButtonData, updates the
 * chosen items, traits or ability, asks the matching scroller to redraw, and recomputes the point
 * tally. Closing runs through CloseAll or CloseFromCancelPrompt into CloseCharacterCreation, which
 * resets selection indexes and hover flags, hides the panels, and starts coroutines on other
 * scripts that restore character-select state a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;


/* CharacterCreation
 * 
 * This is a really long and messy script that handles the character creation screen:
 * picking traits, items and a special ability, loading and deleting saved characters,
 * and closing the screen again.
 */
public partial class CharacterCreation : MonoBehaviour
{
    /* SetupTraits
     * 
     * This setups up each trait slot. The selected button has its highlighted sprite changed
     * to its selected solid state, while a locked trait is highlighted in red.
     */
    public void SetupTraits(ButtonData myButtonData, Unlock myUnlock)
    {
        // scrollingButtonType holds the unlock name, so HasUnlock and PushedButton can tell which
        // trait this button stands for.
        myButtonData.scrollingButtonType = myUnlock.unlockName;

        //logic to see if we actually meet the requisites
        bool hasRequisites = true;

        // The prerequisite scan runs only while the unlock isn't yet marked available. Once
        // nowAvailable is set, hasRequisites stays true and later calls skip the scan.
        if (!myUnlock.nowAvailable)
        {
            // Prerequisites are checked in order: one not unlocked as a trait clears
            // hasRequisites, and one unlocked as an agent sets it again. With ["X","Y"], where X
            // is an unlocked agent and Y is neither an unlocked trait nor an agent, the result is
            // false; with ["Y","X"] it is true.
            foreach (string s in myUnlock.prerequisites)
            {
                if (!gc.unlocks.IsUnlocked(s, "Trait"))
                {
                    hasRequisites = false;
                }
                if (gc.unlocks.IsUnlocked(s, "Agent"))
                {
                    hasRequisites = true;
                }
            }
            // Meeting the requisites is stored on the Unlock itself and needSave is raised, so the
            // result outlives this call.
            if (hasRequisites)
            {
                myUnlock.nowAvailable = true;
                needSave = true;
            }
        }

        // isAgentUnlock is scanned whether or not the unlock was already available. Any
        // prerequisite unlocked as an agent makes it true, which lets a trait whose unlocked flag
        // is false still be shown and picked as selectable.
        bool isAgentUnlock = false;
        foreach (string s in myUnlock.prerequisites)
        {
            if (gc.unlocks.IsUnlocked(s, "Agent"))
            {
                isAgentUnlock = true;
            }
        }
        // Four display states, tested in this order: requisites unmet (hidden name, red), known
        // but locked (name, red), currently chosen (selected sprite), and available but not chosen
        // (plain sprite).
        if (!hasRequisites)
        {
            myButtonData.buttonText = "?????";
            myButtonData.scrollingHighlighted3 = true;
            myButtonData.highlightedSprite = solidObjectButtonRed;
            myButtonData.interactable = true;
        }
        else if (!myUnlock.unlocked && !isAgentUnlock)
        {
            // A locked trait shows its name with no cost, and scrollingHighlighted3 paired with
            // the red sprite marks it as locked.
            myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
            myButtonData.scrollingHighlighted2 = false;
            myButtonData.scrollingHighlighted3 = true;
            myButtonData.highlightedSprite = solidObjectButtonRed;
            myButtonData.interactable = true;
        }
        else if (HasUnlock("Traits", myButtonData.scrollingButtonType))
        {
            // The cost follows the name, lime when negative and orange otherwise. For example,
            // cost3 = -2 gives "Name | <color=lime>-2</color>" and cost3 = 3 gives an orange 3.
            // ClearAllTraits shows no cost at all.
            if (myUnlock.unlockName == "ClearAllTraits")
                myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
            else if (myUnlock.cost3 < 0)
                myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | <color=lime>" + myUnlock.cost3 + "</color>";
            else
                myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | <color=orange>" + myUnlock.cost3 + "</color>";
            // Selected state: scrollingHighlighted is on, the other two flags are off, and the
            // solid selected sprite is used as the highlight.
            myButtonData.scrollingHighlighted = true;
            myButtonData.scrollingHighlighted2 = false;
            myButtonData.scrollingHighlighted3 = false;
            myButtonData.highlightedSprite = solidObjectButtonSelected;
        }
        else
        {
            if (myUnlock.unlockName == "ClearAllTraits")
                myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
            else if (myUnlock.cost3 < 0)
                myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | <color=lime>" + myUnlock.cost3 + "</color>";
            else
                myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect") + " | <color=orange>" + myUnlock.cost3 + "</color>";
            // Same text as the selected state, but with every highlight flag off and the plain
            // sprite, so the only visual difference is the sprite and flags.
            myButtonData.scrollingHighlighted = false;
            myButtonData.scrollingHighlighted2 = false;
            myButtonData.scrollingHighlighted3 = false;
            myButtonData.highlightedSprite = solidObjectButton;
            myButtonData.interactable = true;
        }
        // The Unlock reference is kept on the ButtonData so that PushedButton can read unlockType,
        // prerequisites and unlocked from the pressed button.
        myButtonData.scrollingButtonUnlock = myUnlock;
    }

    /* SetupAbilities
     * 
     * This is virtually the same thing as SetupTraits, though instead it's now dealing with
     * SPECIAL abilities. Special abilities can be locked behind requisites, and there is
     * only one that can be selected at a time.
     */
    public void SetupAbilities(ButtonData myButtonData, Unlock myUnlock)
    {
        // As with traits, the unlock name identifies the button and is what abilityChosen is
        // compared against below.
        myButtonData.scrollingButtonType = myUnlock.unlockName;

        //logic to see if we actually have the requisites
        bool hasRequisites = true;
        // Ability requisites need every prerequisite unlocked as an agent, so a single miss keeps
        // the ability hidden. An empty prerequisites list counts as met.
        if (!myUnlock.nowAvailable)
        {
            foreach (string s in myUnlock.prerequisites)
            {
                if (!gc.unlocks.IsUnlocked(s, "Agent"))
                {
                    hasRequisites = false;
                }
            }
            if (hasRequisites)
                myUnlock.nowAvailable = true;
        }

        // Only three states here, with no known-but-locked case: an ability is either hidden or
        // selectable.
        if (!hasRequisites)
        {
            // PushedButton refuses any ability whose button text contains "??", so this
            // placeholder doubles as the lock marker for abilities.
            myButtonData.buttonText = "?????";
            myButtonData.scrollingHighlighted3 = true;
            myButtonData.highlightedSprite = solidObjectButtonRed;
            myButtonData.interactable = true;
        }
        else if (abilityChosen == myButtonData.scrollingButtonType)
        {
            // Selection is read from abilityChosen, a single string, so at most one ability can
            // show as selected. Ability names come from the "Item" name category, and the cost is
            // always shown in orange.
            myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " | <color=orange>" + myUnlock.cost3 + "</color>";
            myButtonData.scrollingHighlighted = true;
            myButtonData.scrollingHighlighted2 = false;
            myButtonData.scrollingHighlighted3 = false;
            myButtonData.highlightedSprite = solidObjectButtonSelected;
        }
        else
        {
            myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " | <color=orange>" + myUnlock.cost3 + "</color>";
            myButtonData.scrollingHighlighted = false;
            myButtonData.scrollingHighlighted2 = false;
            myButtonData.scrollingHighlighted3 = false;
            myButtonData.highlightedSprite = solidObjectButton;
            myButtonData.interactable = true;
        }
        myButtonData.scrollingButtonUnlock = myUnlock;
    }

    /* CloseFromCancelPrompt
    * 
    * Called when the cancel prompt has been confirmed to do its job. Closes out of the character
    * creation screen altogether.
    */
    public void CloseFromCancelPrompt()
    {
        // The flag is cleared first. The hover flags on the prompt's children are then reset, so a
        // button under the cursor when the prompt closed isn't still marked as hovered the next
        // time the prompt opens.
        showingCharacterCreation = false;
        foreach (Transform g in cancelPrompt.transform)
        {
            if (g.GetComponent<MenuButtonHelper>())
            {
                g.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        // The rest of the shutdown is shared with every other close path.
        CloseCharacterCreation();
    }

    /* CloseCharacterCreation
     * 
     * This method runs when P1 really wants to close out of the Character Creation menu. 
     * Here, the selections and scrollbars are reset, the hover states are cleared and all
     * the game objects are disabled.
     */
    public void CloseCharacterCreation()
    {
        // Resetting the cursor indexes makes the next opening start at the first entry of each
        // list.
        agent.mainGUI.curSelectedChild = 0;
        curSelectedChildAbilities = 0;
        curSelectedChildTraits = 0;
        curSelectedChildItems = 0;
        // Scroller data and scrollbar positions are reset only when the efficient scroller is in
        // use; each scrollbar is set to value 1.
        if (usingEfficientScroller)
        {
            scrollerControllerTraits.RefreshMenuData(true);
            scrollerControllerItems.RefreshMenuData(true);
            scrollerControllerAbilities.RefreshMenuData(true);
            scrollBarTraits.value = 1;
            scrollBarItems.value = 1;
            scrollBarAbilities.value = 1;
        }
        // The same hover-flag reset as in CloseFromCancelPrompt, applied to three more panels.
        // Only direct children that carry a MenuButtonHelper are touched.
        foreach (Transform g in basicDetails.transform)
        {
            if (g.GetComponent<MenuButtonHelper>())
            {
                g.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        foreach (Transform g in appearance.transform)
        {
            if (g.GetComponent<MenuButtonHelper>())
            {
                g.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        foreach (Transform g in attributesMenu.transform)
        {
            if (g.GetComponent<MenuButtonHelper>())
            {
                g.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }
        // Each sub-panel and prompt is deactivated so none of them is left showing when the screen
        // reopens.
        basicDetails.gameObject.SetActive(false);
        appearance.gameObject.SetActive(false);
        savePrompt.gameObject.SetActive(false);
        clearCharacterPrompt.gameObject.SetActive(false);
        cancelPrompt.gameObject.SetActive(false);
        notification.gameObject.SetActive(false);
        deletePrompt.gameObject.SetActive(false);
        attributesMenu.gameObject.SetActive(false);
        loadMenu.gameObject.SetActive(false);
        traitsMenu.gameObject.SetActive(false);
        itemsMenu.gameObject.SetActive(false);
        abilitiesMenu.gameObject.SetActive(false);
        cancelPrompt.gameObject.SetActive(false);
        // Unity stops a coroutine when its host object is deactivated. Hosting these coroutines on
        // characterSelectScript and mainGUI ties their lifetime to those objects rather than to
        // the panels turned off above.
        gc.mainGUI.characterSelectScript.StartCoroutine(JustClosedYield());
        // An empty selectedSpace means no panel is focused; CloseAll and SetInstructionText both
        // branch on this value.
        selectedSpace = string.Empty;
        gc.mainGUI.HideCharacterCreation();
        // Started after HideCharacterCreation, and the coroutine waits a frame before acting, so
        // its restoration comes after the hide.
        gc.mainGUI.StartCoroutine(SetPreviousCurSelectedChars());
    }

    /* CloseAll
     * 
     * Closes whichever prompt or menu is currently open, then closes the character creation screen.
     */
    public void CloseAll()
    {
        // selectedSpace names the open prompt or sub-menu, whose own close method runs before the
        // full close. A value matching none of these, such as "Traits", goes straight to the full
        // close.
        if (selectedSpace == "CancelPrompt")
            gc.mainGUI.characterCreationScript.CloseCancelPrompt();
        if (selectedSpace == "SavePrompt")
            gc.mainGUI.characterCreationScript.CloseSavePrompt();
        if (selectedSpace == "ClearCharacterPrompt")
            gc.mainGUI.characterCreationScript.CloseClearCharacterPrompt();
        if (selectedSpace == "DeletePrompt")
            gc.mainGUI.characterCreationScript.CloseDeletePrompt();
        if (selectedSpace == "Notification")
            gc.mainGUI.characterCreationScript.CloseNotification();
        if (selectedSpace == "Load")
            gc.mainGUI.characterCreationScript.CloseLoad();
        CloseFromCancelPrompt();
    }

    /* SetPreviousCurSelectedChars
     * 
     * After returning from the character creation screen, each local controller player gets
     * their previous character select selection back. Any custom characters marked for removal
     * are removed here as well.
     */
    IEnumerator SetPreviousCurSelectedChars()
    {
        // Yielding null resumes on the next frame.
        yield return null;
        // Only local players on a controller get their previous character-select cursor restored;
        // keyboard and remote players are left alone.
        for (int j = 0; j < gc.playerAgentList.Count; j++)
        {
            if (gc.playerAgentList[j].localPlayer && gc.playerAgentList[j].controllerType != "Keyboard")
                gc.playerAgentList[j].mainGUI.curSelected = gc.playerAgentList[j].mainGUI.previousCurSelectedCharSelect;
        }
        var didRemoveCharacters = false;
        // The loop only reads the list. It is cleared afterwards, because changing a List while a
        // foreach runs over it throws.
        foreach (var removeCharacter in removeCustomCharacters)
        {
            gc.mainGUI.characterSelectScript.RemoveCustomCharacter(removeCharacter);
            didRemoveCharacters = true;
        }
        // Unlock data is saved once for any number of removals and not at all when the list was
        // empty.
        if (didRemoveCharacters)
        {
            gc.unlocks.SaveUnlockData(true);
        }

        removeCustomCharacters.Clear();
    }

    /* SetInstructionText
     * 
     * Character creation has different text displays. This function will determine what all
     * is displayed both for controllers and the keyboard.
     */
    public void SetInstructionText()
    {
        // The main instruction text is the same for keyboard and controller.
        instructionTextMain.text = gc.nameDB.GetName("ItemsInstr", "Interface");

        // Glyph sprites are assigned before the branch, and each branch then decides which of them
        // are visible.
        instructionTextImage2.sprite = gc.playerControl.buttonA;
        instructionTextImage3.sprite = gc.playerControl.buttonRT;
        instructionTextImage4.sprite = gc.playerControl.buttonLT;

        // Keyboard: all prompt texts and glyphs are hidden, including the "ButtonImage" child of
        // each action button.
        if (agent.controllerTypeSpecific == "Keyboard")
        {
            instructionText1.text = string.Empty;
            instructionText2.text = string.Empty;
            instructionText3.text = string.Empty;
            instructionTextImage1.gameObject.SetActive(false);
            instructionTextImage2.gameObject.SetActive(false);
            instructionTextImage3.gameObject.SetActive(false);
            instructionTextImage4.gameObject.SetActive(false);
            instructionTextImageLB.gameObject.SetActive(false);
            instructionTextImageRB.gameObject.SetActive(false);
            // Each action button must have a child named "ButtonImage". Find returns null
            // otherwise, and the chained call throws.
            saveCharacterButton.transform.Find("ButtonImage").gameObject.SetActive(false);
            deleteButton.transform.Find("ButtonImage").gameObject.SetActive(false);
            sortByButton.transform.Find("ButtonImage").gameObject.SetActive(false);
            clearCharacterButton.transform.Find("ButtonImage").gameObject.SetActive(false);
            cancelButton.transform.Find("ButtonImage").gameObject.SetActive(false);
            cancelButton2.transform.Find("ButtonImage").gameObject.SetActive(false);
            loadButton.transform.Find("ButtonImage").gameObject.SetActive(false);
        }
        else
        {
            // Controller: each instruction text box is forced to width 390 and x position 310,
            // keeping its current height, y and z.
            instructionText1.text = string.Empty;
            Vector2 instructionTextSizeDelta1 = instructionText1.rectTransform.sizeDelta;
            Vector2 instructionTextSizeDelta2 = instructionText2.rectTransform.sizeDelta;
            Vector2 instructionTextSizeDelta3 = instructionText3.rectTransform.sizeDelta;
            Vector3 instructionTextImagePos1 = instructionText1.rectTransform.localPosition;
            Vector3 instructionTextImagePos2 = instructionText2.rectTransform.localPosition;
            Vector3 instructionTextImagePos3 = instructionText3.rectTransform.localPosition;
            instructionText1.rectTransform.sizeDelta = new Vector3(390, instructionTextSizeDelta1.y );
            instructionText2.rectTransform.sizeDelta = new Vector3(390, instructionTextSizeDelta2.y );
            instructionText3.rectTransform.sizeDelta = new Vector3(390, instructionTextSizeDelta3.y);
            instructionText1.rectTransform.localPosition = new Vector3(310, instructionTextImagePos1.y, instructionTextImagePos1.z);
            instructionText2.rectTransform.localPosition = new Vector3(310, instructionTextImagePos2.y, instructionTextImagePos2.z);
            instructionText3.rectTransform.localPosition = new Vector3(310, instructionTextImagePos3.y, instructionTextImagePos3.z);
            // Image1 and Image2 are turned off here. Image2 is turned back on just below when a
            // scrolling list has focus.
            instructionTextImage1.gameObject.SetActive(false);
            instructionTextImage2.gameObject.SetActive(false);

            // The three scrolling lists get the A, RT and LT glyphs with two scrolling hints;
            // other panels show neither the hints nor those glyphs.
            if (selectedSpace == "Traits" || selectedSpace == "Items" || selectedSpace == "Abilities")
            {
                instructionText2.text = gc.nameDB.GetName("ScrollingInstr4", "Interface");
                instructionText3.text = gc.nameDB.GetName("ScrollingInstr5", "Interface");
                instructionTextImage2.gameObject.SetActive(true);
                instructionTextImage3.gameObject.SetActive(true);
                instructionTextImage4.gameObject.SetActive(true);
            }
            else
            {
                instructionText2.text = string.Empty;
                instructionText3.text = string.Empty;
                instructionTextImage2.gameObject.SetActive(false);
                instructionTextImage3.gameObject.SetActive(false);
                instructionTextImage4.gameObject.SetActive(false);
            }

            // The shoulder-button glyphs and the action-button glyphs are always shown for
            // controllers.
            instructionTextImageLB.gameObject.SetActive(true);
            instructionTextImageRB.gameObject.SetActive(true);

            saveCharacterButton.transform.Find("ButtonImage").gameObject.SetActive(true);
            deleteButton.transform.Find("ButtonImage").gameObject.SetActive(true);
            sortByButton.transform.Find("ButtonImage").gameObject.SetActive(true);
            clearCharacterButton.transform.Find("ButtonImage").gameObject.SetActive(true);
            cancelButton.transform.Find("ButtonImage").gameObject.SetActive(true);
            cancelButton2.transform.Find("ButtonImage").gameObject.SetActive(true);
            loadButton.transform.Find("ButtonImage").gameObject.SetActive(true);
            
            saveCharacterButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonStart;

            // On Switch, X and Y trade places: delete and sort use X and clear uses Y, while other
            // platforms use the reverse.
            if (gc.switchVersion)
            {
                deleteButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonX;
                sortByButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonX;
                clearCharacterButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonY;
            }
            else
            {
                deleteButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonY;
                sortByButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonY;
                clearCharacterButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonX;
            }

            cancelButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonB;
            cancelButton2.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonB;
            loadButton.transform.Find("ButtonImage").GetComponent<Image>().sprite = gc.playerControl.buttonBack;
            instructionTextImageLB.sprite = gc.playerControl.buttonLB;
            instructionTextImageRB.sprite = gc.playerControl.buttonRB;
            
            // Console builds also show a basic-details hint. basicDetails must contain both named
            // children, or Find returns null and the call throws.
            if (gc.consoleVersion)
            {
                basicDetails.Find("InstructionTextBasicDetails").gameObject.SetActive(true);
                basicDetails.Find("InstructionTextBasicDetailsImage1").gameObject.SetActive(true);
                basicDetails.Find("InstructionTextBasicDetails").GetComponent<Text>().text = gc.nameDB.GetName("SetBasicDetails", "Interface");
                basicDetails.Find("InstructionTextBasicDetailsImage1").GetComponent<Image>().sprite = gc.playerControl.buttonA;
            }
        }
    }

    /* PushedButton
     * 
     * P1 really wants a specific thing on his character and has pushed the designated button
     * to indicate their choice. Some logic is done here such as cancelling out previously
     * highlighted things when you add something new on.
     */
    public void PushedButton(ButtonHelper myButton)
    {
        // Load-list presses are handled first and return early, so they never reach the point
        // tally at the end.
        if (selectedSpace == "Load")
        {
            // scrollingButtonNum is the entry's index in buttonsDataLoad, the data list behind the
            // load scroller.
            ButtonData myButtonData = buttonsDataLoad[myButton.scrollingButtonNum];
            // deleteMode decides whether the press opens the delete prompt or loads; the same
            // scrollingButtonType string goes to either.
            if (deleteMode)
            {
                OpenDeletePrompt(myButton.scrollingButtonType);
            }
            else
            {
                DoLoad(myButton.scrollingButtonType);
            }
            // This will cause an exception right before the character loads but prevents them from seeing transitional button highlighting change
            try
            {
                myButton.RefreshContent(myButtonData);
            }
            catch
            {

            }
            return;
        }
        // Branches on the unlockType of the pressed button's Unlock. A type matching none of the
        // three skips straight to the tally.
        if (myButton.scrollingButtonUnlock.unlockType == "Item")
        {
            ButtonData myButtonData = buttonsDataItems[myButton.scrollingButtonNum];
            // ClearAllItems unhighlights only the data entries and removes each one from the items
            // list. The visible buttons pick up the change when the scroller redraws at the end of
            // this branch.
            if (myButton.scrollingButtonType == "ClearAllItems")
            {
                foreach (ButtonData buttonData in buttonsDataItems)
                {
                    if (buttonData.scrollingHighlighted)
                    {
                        buttonData.scrollingHighlighted = false;
                        buttonData.highlightedSprite = solidObjectButton;
                        RemoveFromList("Items", buttonData.scrollingButtonType);
                    }
                }

                gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                //No need to update the saved file unless they go in and save the character
            }
            else
            {
                Unlock myUnlock = myButton.scrollingButtonUnlock;
                // Items use only the unlocked flag, with no agent-prerequisite exception as traits
                // have.
                if (!myUnlock.unlocked) //locked
                {
                    gc.audioHandler.PlayMust(agent, "CantDo");
                }

                //we have the unlock, toggle the equippable thing on or off
                else if (!myButton.scrollingHighlighted)
                {
                    // Order matters: DoCancellations sees the state from before this item is
                    // marked and added.
                    DoCancellations(myButton);

                    myButton.scrollingHighlighted = true;
                    // A new SpriteState sets only the highlighted sprite; every other sprite slot
                    // in it is left at its default.
                    myButton.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButton.solidObjectButtonSelected
                    };
                    // Both the button and its ButtonData are updated. The button changes its look
                    // at once, and the ButtonData is what the scroller redraws visible cells from
                    // when RefreshActiveCellViews runs.
                    AddToList("Items", myButton.scrollingButtonType);
                    gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                    myButtonData.scrollingHighlighted = true;
                    myButtonData.highlightedSprite = solidObjectButtonSelected;
                }
                else
                {
                    myButton.scrollingHighlighted = false;
                    myButton.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButton.solidObjectButton
                    };
                    RemoveFromList("Items", myButton.scrollingButtonType);
                    gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                    myButtonData.scrollingHighlighted = false;
                    myButtonData.highlightedSprite = solidObjectButton;
                }
            }
            // Redraws the visible item cells from buttonsDataItems so they agree with the flags
            // just set.
            scrollerControllerItems.myScroller.RefreshActiveCellViews();
        }
        else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
        {
            ButtonData myButtonData = buttonsDataTraits[myButton.scrollingButtonNum];

            if (myButton.scrollingButtonType == "ClearAllTraits")
            {
                foreach (ButtonData buttonData in buttonsDataTraits)
                {
                    if (buttonData.scrollingHighlighted)
                    {
                        buttonData.scrollingHighlighted = false;
                        buttonData.highlightedSprite = solidObjectButton;
                        RemoveFromList("Traits", buttonData.scrollingButtonType);
                    }
                }

                gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                //No need to update the saved file unless they go in and save the character
            }
            else
            {
                Unlock myUnlock = myButton.scrollingButtonUnlock;
                // The same agent-prerequisite rule as in SetupTraits, so a trait shown as
                // selectable there can also be picked here.
                var isAgentUnlock = false;
                foreach (string s in myUnlock.prerequisites)
                {
                    if (gc.unlocks.IsUnlocked(s, "Agent"))
                    {
                        isAgentUnlock = true;
                    }
                }
                if (!myUnlock.unlocked && !isAgentUnlock) //locked
                {
                    gc.audioHandler.PlayMust(agent, "CantDo");
                }

                //we have the unlock, toggle the equippable thing on or off
                else if (!myButton.scrollingHighlighted)
                {
                    // As with items, cancellations run before this trait is marked and added.
                    DoCancellations(myButton);

                    myButton.scrollingHighlighted = true;
                    myButton.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButton.solidObjectButtonSelected
                    };
                    AddToList("Traits", myButton.scrollingButtonType);
                    gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                    myButtonData.scrollingHighlighted = true;
                    myButtonData.highlightedSprite = solidObjectButtonSelected;
                }
                else
                {
                    myButton.scrollingHighlighted = false;
                    myButton.button.spriteState = new SpriteState
                    {
                        highlightedSprite = myButton.solidObjectButton
                    };
                    RemoveFromList("Traits", myButton.scrollingButtonType);
                    gc.audioHandler.PlayMust(gc.playerAgent, "ClickButtonMenu");
                    myButtonData.scrollingHighlighted = false;
                    myButtonData.highlightedSprite = solidObjectButton;
                }
            }
            // Redraws the visible trait cells from buttonsDataTraits.
            scrollerControllerTraits.myScroller.RefreshActiveCellViews();
        }
        else if (myButton.scrollingButtonUnlock.unlockType == "Ability")
        {
            ButtonData myButtonData = buttonsDataAbilities[myButton.scrollingButtonNum];

            // Abilities judge the lock from the drawn button: it is locked if not interactable or
            // if it shows the "?????" placeholder set by SetupAbilities.
            if (myButton.button.interactable == false || myButton.myText.text.Contains("??"))
            {
                gc.audioHandler.PlayMust(agent, "CantDo");
            }

            //we have the unlock, toggle the powerup thing on or off
            else if (!myButton.scrollingHighlighted)
            {
                DoCancellations(myButton);

                // All ability entries are cleared before the new one is marked. This keeps a
                // single highlighted entry that matches abilityChosen.
                foreach (ButtonData buttonD in buttonsDataAbilities)
                {
                    buttonD.scrollingHighlighted = false;
                    buttonD.highlightedSprite = solidObjectButton;
                }
                myButton.scrollingHighlighted = true;
                myButton.button.spriteState = new SpriteState
                {
                    highlightedSprite = myButton.solidObjectButtonSelected
                };

                // abilityChosen is what SetupAbilities compares against when it rebuilds each
                // button.
                abilityChosen = myButton.scrollingButtonType;
                myButtonData.scrollingHighlighted = true;
                myButtonData.highlightedSprite = solidObjectButtonSelected;

                gc.audioHandler.PlayMust(agent, "ClickButtonMenu");
            }
            else
            {
                myButton.scrollingHighlighted = false;
                myButton.button.spriteState = new SpriteState
                {
                    highlightedSprite = myButton.solidObjectButton
                };
                // Deselecting empties abilityChosen, so no ability remains chosen.
                abilityChosen = string.Empty;
                gc.audioHandler.PlayMust(agent, "ClickButtonMenu");
                myButtonData.scrollingHighlighted = false;
                myButtonData.highlightedSprite = solidObjectButton;
                //This will cause an exception because the ScrollerController that hosts this script hasn't finished its OnCellViewsRefreshed call yet
                try
                {
                    myButton.RefreshContent(myButtonData);
                }
                catch
                {

                }
            }
            // Redraws the visible ability cells from buttonsDataAbilities.
            scrollerControllerAbilities.myScroller.RefreshActiveCellViews();
        }
        // Reached for every item, trait or ability press, including locked presses and clear-all
        // buttons.
        CreatePointTallyText(); //updates the points total any time something gets pushed
    }

    /* DoDetailsScroll
     * 
     * Scrolling within the details menu. Currently does nothing.
     */
    public void DoDetailsScroll(float scrollDelta)
    {
        
    }
}
