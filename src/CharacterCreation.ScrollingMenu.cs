/*
 * Handles per-frame input on the character creation screen as a Unity coroutine that loops until
 * gc.mainGUI.openedCharacterCreation turns false. Each pass reads the mouse wheel, Tab and named
 * gamepad buttons (through gc.playerControl). Depending on the active tab, held as the string
 * selectedSpace, it nudges one of four scrollbars (Load, Traits, Items, Abilities), jumps the
 * selection ten rows, switches tabs, or calls the class's save, load, clear, delete-mode and sort
 * handlers. A page jump sets refreshing, moves a scrollbar and waits one frame. It then takes the
 * Selectable from the target cell as agent.mainGUI.curSelected and, for Traits, Items and
 * Abilities, stores that selection and its index per tab. Input is handled only while agent is set
 * and canPressButtons is true, but timeOnMenu grows on every pass while the screen is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation: MonoBehaviour
{
    /// <summary>
    /// Runs as a coroutine that yields null at the end of each pass, so one pass of the loop
    /// handles one frame of input. It stops on its own once the loop condition is false at the top
    /// of a pass.
    /// </summary>
    public IEnumerator ScrollingMenuCoroutine()
    {
        bool openedScrollingMenuPersonal = false;
        if (agent != null)
        {
        }
        // The condition is tested only at the top of a pass. If it is cleared partway through, the
        // rest of that pass, including its final yield, still runs before the loop ends.
        while (gc.mainGUI.openedCharacterCreation)
        {
            // Both conditions gate all button handling. The time counters at the bottom of the
            // loop sit outside this block, so they run even when input is blocked.
            if (agent != null && canPressButtons)
            {
                // The main player gets wheel scrolling, Tab focus switching, Cancel and the
                // gamepad controls. Other agents fall to the co-op branch further down, which
                // offers only Cancel and the gamepad controls.
                if (agent == gc.playerAgent)
                {
                    // Wheel scrolling is read only when the main player uses the keyboard
                    // controller type.
                    if (agent.controllerType == "Keyboard")
                    {
                        // A negative wheel axis lowers the active tab's scrollbar value and a
                        // positive one raises it, by the same step either way. Only one step is
                        // applied per pass, however far the wheel moved.
                        if (Input.GetAxis("Mouse ScrollWheel") < 0)
                        {
                            if (selectedSpace == "Load")
                            {
                                // Since yOffset appears above and below the fraction, it cancels
                                // out when nonzero, leaving a step of 2 / (numButtonsLoad + 1 -
                                // numButtonsOnScreen). With 20 saves and 10 rows on screen that is
                                // 2 / 11, about 0.18 of the bar per pass.
                                scrollBarLoad.value -= yOffset / ((numButtonsLoad + 1 - numButtonsOnScreen) * yOffset) * 2;
                            }
                            else if (selectedSpace == "Traits")
                            {
                                // Traits and Items add 2 where Load and Abilities add 1, so for
                                // the same count their step is a little smaller. With 20 traits
                                // and 10 on screen it is 2 / 12, about 0.17.
                                scrollBarTraits.value -= yOffset / ((numButtonsTraits + 2 - numButtonsOnScreen) * yOffset) * 2;
                            }
                            else if (selectedSpace == "Items")
                            {
                                // Same step formula as Traits, driven by the item count.
                                scrollBarItems.value -= yOffset / ((numButtonsItems + 2 - numButtonsOnScreen) * yOffset) * 2;
                            }
                            else if (selectedSpace == "Abilities")
                            {
                                // Same step formula as Load, driven by the ability count.
                                scrollBarAbilities.value -= yOffset / ((numButtonsAbilities + 1 - numButtonsOnScreen) * yOffset) * 2;
                            }
                        }
                        else if (Input.GetAxis("Mouse ScrollWheel") > 0)
                        {
                            // Mirror of the branch above, raising the value by the same per-tab
                            // step.
                            if (selectedSpace == "Load")
                            {
                                // 2 / (numButtonsLoad + 1 - numButtonsOnScreen) again, now added.
                                scrollBarLoad.value += yOffset / ((numButtonsLoad + 1 - numButtonsOnScreen) * yOffset) * 2;
                            }
                            else if (selectedSpace == "Traits")
                            {
                                // The Traits step keeps its + 2 in this direction too.
                                scrollBarTraits.value += yOffset / ((numButtonsTraits + 2 - numButtonsOnScreen) * yOffset) * 2;
                            }
                            else if (selectedSpace == "Items")
                            {
                                scrollBarItems.value += yOffset / ((numButtonsItems + 2 - numButtonsOnScreen) * yOffset) * 2;
                            }
                            else if (selectedSpace == "Abilities")
                            {
                                scrollBarAbilities.value += yOffset / ((numButtonsAbilities + 1 - numButtonsOnScreen) * yOffset) * 2;
                            }
                        }
                    }

                    // Tab has an effect only on the BasicDetails tab, where it moves focus between
                    // the two text fields.
                    if (Input.GetKeyDown(KeyCode.Tab))
                    {
                        if (selectedSpace == "BasicDetails")
                        {
                            // Focus alternates between the name and description fields. If neither
                            // field has focus, Tab does nothing.
                            if (characterNameField.isFocused)
                            {
                                descriptionField.ActivateInputField();
                            }
                            else if (descriptionField.isFocused)
                            {
                                characterNameField.ActivateInputField();
                            }
                        }
                    }
            // This Cancel check sits outside both controller-type blocks. The main player can
            // therefore close the screen from either the keyboard or the gamepad controller type.
            if (gc.playerControl.pressButtonDown("UICancel", agent))
                        {
                            gc.mainGUI.HideCharacterCreation();
                        }
                        // Paging, tab switching, save, load, clear and sort are read only for the
                        // gamepad controller type.
                        if (agent.controllerType == "Gamepad")
                        {
                            // Page Down moves the selection ten rows further down the list. Page
                            // Down, Page Up, right menu and left menu form one if/else-if chain,
                            // so at most one of them is acted on per pass.
                            if (gc.playerControl.pressButtonDown("UIPageDown", agent))
                            {
                                // Stays 0 when selectedSpace is not one of the four list tabs.
                                // Even then it is still written to curSelectedChild at the end of
                                // this block.
                                int newButtonNum = 0;
                                if (selectedSpace == "Load")
                                {
                                    // Capped at the last index, numButtonsLoad - 1. For example,
                                    // from row 25 of 30 saves, 25 + 10 = 35 is clamped to 29. The
                                    // count is cast to int before 1 is subtracted.
                                    newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtonsLoad - 1);

                                    // Without the efficient scroller only the index bookkeeping
                                    // happens, and curSelected keeps its old value.
                                    if (usingEfficientScroller)
                                    {
                                        // refreshing is set before the scrollbar moves and cleared
                                        // only after the new selection is chosen, so it stays true
                                        // across the one-frame wait.
                                        refreshing = true;
                                        // Centres the target row roughly in view with value = 1 -
                                        // (newButtonNum - (numButtonsOnScreen / 2 - 1)) /
                                        // (numButtonsLoad - numButtonsOnScreen + 1). For 30 saves,
                                        // 10 on screen and target 14, that is 14 - 4 = 10, then 10
                                        // / 21 ≈ 0.48, so the bar goes to about 0.52. Rows near
                                        // the top give results above 1 (target 0 gives about
                                        // 1.19), which Unity's Scrollbar keeps within 0 to 1.
                                        scrollBarLoad.value = 1 - (yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                        // Waits one frame after moving the bar and before looking
                                        // up the cell view at newButtonNum, so the lookup sees the
                                        // list at its new position. The whole input loop is paused
                                        // during this frame.
                                        yield return null;

                                        // GetComponent takes the Selectable from the cell at the
                                        // target data index and makes it the GUI's current
                                        // selection.
                                        agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                        refreshing = false;
                                    }
                                }
                                else if (selectedSpace == "Traits")
                                {
                                    // Traits clamp to numButtonsTraits itself, not
                                    // numButtonsTraits - 1, so the highest reachable index is one
                                    // above the Load and Abilities limit for an equal count.
                                    newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtonsTraits);

                                    if (usingEfficientScroller)
                                    {
                                        refreshing = true;
                                        // Same centring formula as Load, using the trait count.
                                        // For example, 25 traits, 10 on screen and target 10 gives
                                        // 1 - 6 / 16 = 0.625.
                                        scrollBarTraits.value = 1 - (yOffset / ((numButtonsTraits - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                        // One frame for the Traits list to settle at its new
                                        // position before the cell lookup.
                                        yield return null;

                                        agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                        refreshing = false;
                                    }

                                    // Stores the Traits tab's own selection and index. When
                                    // usingEfficientScroller is false, this stores the unchanged
                                    // curSelected alongside the new index.
                                    curSelectedTraits = agent.mainGUI.curSelected;
                                    curSelectedChildTraits = newButtonNum;
                                }
                                else if (selectedSpace == "Items")
                                {
                                    // Items use the same upper bound as Traits, the count itself
                                    // rather than count - 1.
                                    newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtonsItems);

                                    if (usingEfficientScroller)
                                    {
                                        refreshing = true;
                                        // Centring formula again, with the item count in the
                                        // divisor.
                                        scrollBarItems.value = 1 - (yOffset / ((numButtonsItems - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                        yield return null;

                                        agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                        refreshing = false;
                                    }

                                    // Per-tab memory for Items, filled the same way as for Traits.
                                    curSelectedItems = agent.mainGUI.curSelected;
                                    curSelectedChildItems = newButtonNum;
                                }
                                else if (selectedSpace == "Abilities")
                                {
                                    // Abilities clamp to numButtonsAbilities - 1, like Load.
                                    newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtonsAbilities - 1);

                                    if (usingEfficientScroller)
                                    {
                                        refreshing = true;
                                        // Centring formula with the ability count in the divisor.
                                        scrollBarAbilities.value = 1 - (yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                        yield return null;

                                        agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                        refreshing = false;
                                    }

                                    // Per-tab memory for Abilities. Load has no such copy.
                                    curSelectedAbilities = agent.mainGUI.curSelected;
                                    curSelectedChildAbilities = newButtonNum;
                                }

                                // Written for every tab, including Load and any non-list tab,
                                // where newButtonNum is still 0.
                                agent.mainGUI.curSelectedChild = newButtonNum;
                            }
                            else if (gc.playerControl.pressButtonDown("UIPageUp", agent))
                            {
                                // Page Up is the mirror of Page Down: it subtracts 10 and clamps
                                // at 0, so from row 4 the result is 4 - 10 = -6, clamped to 0.
                                int newButtonNum = 0;
                                if (selectedSpace == "Load")
                                {
                                    // The lower bound of 0 matters most here, while the upper
                                    // bound still stops an index past the last save.
                                    newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtonsLoad - 1);

                                    if (usingEfficientScroller)
                                    {
                                        refreshing = true;
                                        // For target 0 the formula becomes 1 + (numButtonsOnScreen
                                        // / 2 - 1) / (numButtonsLoad - numButtonsOnScreen + 1).
                                        // That is above 1, which puts the bar at the top.
                                        scrollBarLoad.value = 1 - (yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                        // One frame for the Load list to settle before the cell
                                        // lookup.
                                        yield return null;

                                        agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                        refreshing = false;
                                    }

                                }
                                else if (selectedSpace == "Traits")
                                {
                                    // Same upper bound as the Traits Page Down case, so the two
                                    // stay symmetrical.
                                    newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtonsTraits);

                                    if (usingEfficientScroller)
                                    {
                                        refreshing = true;
                                        // Same Traits centring formula as for Page Down.
                                        scrollBarTraits.value = 1 - (yOffset / ((numButtonsTraits - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                        yield return null;

                                        agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                        refreshing = false;
                                    }

                                    // Keeps the Traits tab's stored selection in step with the new
                                    // index.
                                    curSelectedTraits = agent.mainGUI.curSelected;
                                    curSelectedChildTraits = newButtonNum;
                                }
                                else if (selectedSpace == "Items")
                                {
                                    // Same clamp as the Items Page Down case.
                                    newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtonsItems);

                                    if (usingEfficientScroller)
                                    {
                                        refreshing = true;
                                        scrollBarItems.value = 1 - (yOffset / ((numButtonsItems - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                        yield return null;

                                        agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                        refreshing = false;
                                    }

                                    // Per-tab memory for Items after paging up.
                                    curSelectedItems = agent.mainGUI.curSelected;
                                    curSelectedChildItems = newButtonNum;
                                }
                                else if (selectedSpace == "Abilities")
                                {
                                    // Abilities again stop at count - 1.
                                    newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtonsAbilities - 1);

                                    if (usingEfficientScroller)
                                    {
                                        refreshing = true;
                                        scrollBarAbilities.value = 1 - (yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                        yield return null;

                                        agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                        refreshing = false;
                                    }

                                    // Per-tab memory for Abilities after paging up.
                                    curSelectedAbilities = agent.mainGUI.curSelected;
                                    curSelectedChildAbilities = newButtonNum;
                                }

                                // Set for every tab, as in the Page Down block.
                                agent.mainGUI.curSelectedChild = newButtonNum;
                            }
                            else if (gc.playerControl.pressButtonDown("UIRightMenu", agent))
                            {
                                // Switching tabs to the right is ignored while the load menu's
                                // GameObject is active.
                                if (!loadMenu.gameObject.activeSelf)
                                {
                                    IncreaseMenuSelector();
                                }
                            }
                            else if (gc.playerControl.pressButtonDown("UILeftMenu", agent))
                            {
                                // Same load-menu guard for switching tabs to the left.
                                if (!loadMenu.gameObject.activeSelf)
                                {
                                    DecreaseMenuSelector();
                                }
                            }

                            // Save (MenuJJ) and load (StatsJ) are also blocked while the load menu
                            // is open. This check is separate from the paging chain, so it runs in
                            // the same pass as any page or tab action above.
                            if (!loadMenu.gameObject.activeSelf)
                            {
                                if (gc.playerControl.pressButtonDown("MenuJJ", agent))
                                {
                                    PressedSave();
                                }
                                else if (gc.playerControl.pressButtonDown("StatsJ", agent))
                                {
                                    PressedLoad();
                                }
                            }

                            // Clearing the character is limited to the six editing tabs listed, so
                            // pressing UIExtra on Load or any other tab does nothing.
                            if (gc.playerControl.pressButtonDown("UIExtra", agent))
                            {
                                if (selectedSpace == "BasicDetails" || selectedSpace == "Attributes" || selectedSpace == "Appearance" || selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items")
                                {
                                    PressedClearCharacter();
                                }
                            }

                            // UIExtra2 switches delete mode on the Load tab and opens sorting on
                            // the three list tabs. On other tabs it does nothing.
                            if (gc.playerControl.pressButtonDown("UIExtra2", agent))
                            {
                                if (selectedSpace == "Load")
                                {
                                    ToggleDeleteMode();
                                }
                                else if (selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items")
                                {
                                    PressedSortBy();
                                }
                            }
                        }
                    }
                    else if (gc.coopMode || gc.fourPlayerMode)
                    {
                        // In co-op or four-player mode, a non-main agent can close the screen with
                        // Cancel before the search below runs.
                        if (gc.playerControl.pressButtonDown("UICancel", agent))
                        {
                            gc.mainGUI.HideCharacterCreation();
                        }

                        // Searches gc.playerAgentList for this agent. Only a matching entry
                        // unlocks the gamepad controls, so an agent not in the list can use
                        // nothing beyond Cancel.
                        for (int i = 0; i < gc.playerAgentList.Count; i++)
                        {
                            Agent myPlayerAgent = gc.playerAgentList[i];
                            if (agent == myPlayerAgent)

                            {
                                // Inside the match, the Cancel check made above the loop is
                                // repeated.
                                if (gc.playerControl.pressButtonDown("UICancel", agent))
                                {
                                    gc.mainGUI.HideCharacterCreation();
                                }
                                // From here on the controls mirror the main player's gamepad
                                // block: the same buttons, clamps, scroll formula, one-frame wait
                                // and per-tab bookkeeping.
                                if (agent.controllerType == "Gamepad")
                                {
                                    // Page Down for a co-op agent; the result lands in
                                    // agent.mainGUI for this agent.
                                    if (gc.playerControl.pressButtonDown("UIPageDown", agent))
                                    {
                                        int newButtonNum = 0;
                                        if (selectedSpace == "Load")
                                        {
                                            // Last-index clamp for saves, as in the main player
                                            // block.
                                            newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtonsLoad - 1);

                                            if (usingEfficientScroller)
                                            {
                                                refreshing = true;
                                                // Centring formula as for the main player, with the
                                                // same result for the same counts.
                                                scrollBarLoad.value = 1 - (yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                                // One frame for the list to settle; the loop and its
                                                // membership search resume after the wait.
                                                yield return null;

                                                agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                                refreshing = false;
                                            }
                                        }
                                        else if (selectedSpace == "Traits")
                                        {
                                            // Traits upper bound is the count itself, matching the
                                            // main player path.
                                            newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtonsTraits);

                                            if (usingEfficientScroller)
                                            {
                                                refreshing = true;
                                                scrollBarTraits.value = 1 - (yOffset / ((numButtonsTraits - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                                yield return null;

                                                agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                                refreshing = false;
                                            }

                                            // Per-tab memory for Traits on the co-op path.
                                            curSelectedTraits = agent.mainGUI.curSelected;
                                            curSelectedChildTraits = newButtonNum;
                                        }
                                        else if (selectedSpace == "Items")
                                        {
                                            // Items clamp matching the Traits one.
                                            newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtonsItems);

                                            if (usingEfficientScroller)
                                            {
                                                refreshing = true;
                                                scrollBarItems.value = 1 - (yOffset / ((numButtonsItems - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                                yield return null;

                                                agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                                refreshing = false;
                                            }

                                            // Per-tab memory for Items on the co-op path.
                                            curSelectedItems = agent.mainGUI.curSelected;
                                            curSelectedChildItems = newButtonNum;
                                        }
                                        else if (selectedSpace == "Abilities")
                                        {
                                            // Abilities clamp to count - 1.
                                            newButtonNum = Mathf.Clamp(curSelectedButtonNum + 10, 0, (int)numButtonsAbilities - 1);

                                            if (usingEfficientScroller)
                                            {
                                                refreshing = true;
                                                scrollBarAbilities.value = 1 - (yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                                yield return null;

                                                agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                                refreshing = false;
                                            }

                                            // Per-tab memory for Abilities on the co-op path.
                                            curSelectedAbilities = agent.mainGUI.curSelected;
                                            curSelectedChildAbilities = newButtonNum;
                                        }

                                        // Written for every tab, and 0 when no list tab is active.
                                        agent.mainGUI.curSelectedChild = newButtonNum;
                                    }
                                    else if (gc.playerControl.pressButtonDown("UIPageUp", agent))
                                    {
                                        // Page Up for a co-op agent, subtracting 10 and clamping
                                        // at 0.
                                        int newButtonNum = 0;
                                        if (selectedSpace == "Load")
                                        {
                                            newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtonsLoad - 1);

                                            if (usingEfficientScroller)
                                            {
                                                refreshing = true;
                                                // At target 0 this result is above 1 and puts the
                                                // bar at the top, as in the main player path.
                                                scrollBarLoad.value = 1 - (yOffset / ((numButtonsLoad - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                                yield return null;

                                                agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                                refreshing = false;
                                            }

                                        }
                                        else if (selectedSpace == "Traits")
                                        {
                                            // Traits clamp on Page Up, matching the other Traits
                                            // cases.
                                            newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtonsTraits);

                                            if (usingEfficientScroller)
                                            {
                                                refreshing = true;
                                                scrollBarTraits.value = 1 - (yOffset / ((numButtonsTraits - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                                yield return null;

                                                agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                                refreshing = false;
                                            }

                                            // Keeps the co-op agent's Traits memory in step with
                                            // the index.
                                            curSelectedTraits = agent.mainGUI.curSelected;
                                            curSelectedChildTraits = newButtonNum;
                                        }
                                        else if (selectedSpace == "Items")
                                        {
                                            // Items clamp on Page Up.
                                            newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtonsItems);

                                            if (usingEfficientScroller)
                                            {
                                                refreshing = true;
                                                scrollBarItems.value = 1 - (yOffset / ((numButtonsItems - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                                yield return null;

                                                agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                                refreshing = false;
                                            }

                                            // Per-tab memory for Items after paging up.
                                            curSelectedItems = agent.mainGUI.curSelected;
                                            curSelectedChildItems = newButtonNum;
                                        }
                                        else if (selectedSpace == "Abilities")
                                        {
                                            // Abilities clamp on Page Up stops at count - 1.
                                            newButtonNum = Mathf.Clamp(curSelectedButtonNum - 10, 0, (int)numButtonsAbilities - 1);

                                            if (usingEfficientScroller)
                                            {
                                                refreshing = true;
                                                scrollBarAbilities.value = 1 - (yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1) * yOffset) * ((float)newButtonNum - ((numButtonsOnScreen / 2) - 1)));

                                                yield return null;

                                                agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(newButtonNum).GetComponent<Selectable>();

                                                refreshing = false;
                                            }

                                            // Per-tab memory for Abilities after paging up.
                                            curSelectedAbilities = agent.mainGUI.curSelected;
                                            curSelectedChildAbilities = newButtonNum;
                                        }

                                        // Set for every tab, as in the co-op Page Down block.
                                        agent.mainGUI.curSelectedChild = newButtonNum;
                                    }
                                    else if (gc.playerControl.pressButtonDown("UIRightMenu", agent))
                                    {
                                        // Tab switching is blocked while the load menu is open, as
                                        // for the main player.
                                        if (!loadMenu.gameObject.activeSelf)
                                        {
                                            IncreaseMenuSelector();
                                        }
                                    }
                                    else if (gc.playerControl.pressButtonDown("UILeftMenu", agent))
                                    {
                                        if (!loadMenu.gameObject.activeSelf)
                                        {
                                            DecreaseMenuSelector();
                                        }
                                    }

                                    // Save and load are blocked while the load menu is open, as
                                    // for the main player.
                                    if (!loadMenu.gameObject.activeSelf)
                                    {
                                        if (gc.playerControl.pressButtonDown("MenuJJ", agent))
                                        {
                                            PressedSave();
                                        }
                                        else if (gc.playerControl.pressButtonDown("StatsJ", agent))
                                        {
                                            PressedLoad();
                                        }
                                    }

                                    if (gc.playerControl.pressButtonDown("UIExtra", agent))
                                    {
                                        // The same six editing tabs allow clearing the character.
                                        if (selectedSpace == "BasicDetails" || selectedSpace == "Attributes" || selectedSpace == "Appearance" || selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items")
                                        {
                                            PressedClearCharacter();
                                        }
                                    }

                                    // Delete mode on Load and sorting on the three list tabs, as
                                    // for the main player.
                                    if (gc.playerControl.pressButtonDown("UIExtra2", agent))
                                    {
                                        if (selectedSpace == "Load")
                                        {
                                            ToggleDeleteMode();
                                        }
                                        else if (selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items")
                                        {
                                            PressedSortBy();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Counts seconds on this screen on every pass while the menu is open, even when
                // agent is null or input is blocked.
                timeOnMenu += Time.deltaTime;

                // Advances only for the main player while twitchCountdownOn is set. If the flag is
                // off, && skips the agent comparison.
                if (twitchCountdownOn && agent == gc.playerAgent)
                {
                    // Accumulates seconds in the same way as timeOnMenu, but only under the
                    // condition above.
                    twitchCountdown += Time.deltaTime;
                    if (twitchCountdown >= twitchCountdownLimit)
                    {
                    }
                }

                // Ends the pass. Yielding null resumes the loop on the next frame, so every pass
                // reads input from a new frame.
                yield return null;
        }
    }
}
