/*
 * Drives this player's menus from gamepad and keyboard input and runs the per-frame interface
 * bookkeeping. TimeIndependentUpdate loops once per frame and, for a gamepad, decides whether this
 * player may use the interface, then calls GamepadNav. GamepadNav moves curSelected between
 * Selectables, scrolls the sheets, and updates the analog-stick latch fields alreadyPressing and
 * alreadyPressing2, which it reads on the next call. MainGUIUpdate and MainGUILateUpdate keep the
 * showingInterface and "just closed" flags. The remaining coroutines fade and scale the inventory
 * in and out, and finish closing the menu after a short delay.
 */
using System.Collections;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Runs once per frame for a gamepad player. The four direction blocks read the latch flags set
	/// on the previous call, and the flags are only recalculated at the end. The agent's isPlayer
	/// is used as a 1-based index here, so player 1 reads element 0 of rewiredPlayer,
	/// choiceAccepted and slotAgentAnimator.
	/// </summary>
	public void GamepadNav()
	{
		if (this.curSelected != null)
		{
			// When the inventory is see-through, the first press only makes it opaque again and
			// does not move the selection.
			if (this.dPadDir("N"))
			{
				if (this.invInterface.transparentInventory)
				{
					this.invInterface.transparentInventory = false;
				}
				else if ((this.openedQuestSheet && this.alreadyPressing && !this.alreadyPressing2) || (!this.alreadyPressing && !this.alreadyPressing2))
				{
					// North and south also move inside scrolling menus and character creation
					// owned by this agent. The east and west blocks below leave these out.
					if (this.openedInventory || this.agent.worldSpaceGUI.openedObjectButtons || this.agent.worldSpaceGUI.openedUseOn || (this.openedScrollingMenu && this.scrollingMenuScript.agent == this.agent) || (this.openedCharacterCreation && this.characterCreationScript.agent == this.agent) || (this.openedScrollingMenuPersonal && this.scrollingMenuPersonalScript.agent == this.agent) || (this.openedCharacterSelect && !this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1]))
					{
						// Holding MenuUpJ in the personal character-select menu is left to the
						// details scroll further down. Nothing moves while a menu animation plays,
						// or while the creation screen belongs to another agent or is on one of
						// the three listed sections.
						if (!(this.openedScrollingMenuPersonal && this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButton("MenuUpJ") && this.scrollingMenuPersonalScript.menuType == "CharacterSelect") && !((this.openedScrollingMenuPersonal || this.openedScrollingMenu) && this.interfaceAnimPlaying) && !(this.openedCharacterCreation && (this.characterCreationScript.agent != this.agent || this.characterCreationScript.selectedSpace == "BasicDetails" || this.characterCreationScript.selectedSpace == "Attributes" || this.characterCreationScript.selectedSpace == "Appearance")))
						{
							try
							{
								Selectable selectable = this.findSelectable("N");
								// The move sound plays only when findSelectable returns a
								// different Selectable from the current one.
								if (this.curSelected != selectable)
								{
									this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
								}
								if (this.curSelected != selectable)
								{
									this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
								}
								this.curSelected = selectable;
								// Copies the new selection into character creation's per-section
								// field, if that section keeps one.
								this.CharacterCreationCurSelected();
							}
							catch
							{
								Debug.LogError("Selection Error N");
							}
						}
					}
					// In character select, the slot agent is rebuilt from the newly selected
					// slot's characterSelectType until this player accepts a choice.
					if (this.curSelected != null && !this.openedCharacterCreation && this.openedCharacterSelect && this.curSelected.GetComponent<InvSlot>() != null && !this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1])
					{
						this.characterSelectScript.SetupSlotAgent(48, this.curSelected.GetComponent<InvSlot>().characterSelectType, this.agent);
						this.characterSelectScript.slotAgentAnimator[this.agent.isPlayer - 1].Play("SlotAgentUp", 0, 0f);
					}
				}
			}
			if (this.dPadDir("S"))
			{
				if (this.invInterface.transparentInventory)
				{
					this.invInterface.transparentInventory = false;
				}
				else if ((this.openedQuestSheet && this.alreadyPressing && !this.alreadyPressing2) || (!this.alreadyPressing && !this.alreadyPressing2))
				{
					if (this.openedInventory || this.agent.worldSpaceGUI.openedObjectButtons || this.agent.worldSpaceGUI.openedUseOn || (this.openedScrollingMenu && this.scrollingMenuScript.agent == this.agent) || (this.openedCharacterCreation && this.characterCreationScript.agent == this.agent) || (this.openedScrollingMenuPersonal && this.scrollingMenuPersonalScript.agent == this.agent) || (this.openedCharacterSelect && !this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1]))
					{
						if (!(this.openedScrollingMenuPersonal && this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButton("MenuDownJ") && this.scrollingMenuPersonalScript.menuType == "CharacterSelect") && !((this.openedScrollingMenuPersonal || this.openedScrollingMenu) && this.interfaceAnimPlaying) && !(this.openedCharacterCreation && (this.characterCreationScript.agent != this.agent || this.characterCreationScript.selectedSpace == "BasicDetails" || this.characterCreationScript.selectedSpace == "Attributes" || this.characterCreationScript.selectedSpace == "Appearance")))
						{
							try
							{
								Selectable selectable2 = this.findSelectable("S");
								if (this.curSelected != selectable2)
								{
									this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
								}
								this.curSelected = selectable2;
								this.CharacterCreationCurSelected();
							}
							catch
							{
								Debug.LogError("Selection Error S");
							}
						}
					}
					// The transparency is cleared a second time after moving, whether or not the
					// move happened.
					this.invInterface.transparentInventory = false;
					if (this.curSelected != null && !this.openedCharacterCreation && this.openedCharacterSelect && this.curSelected.GetComponent<InvSlot>() != null && !this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1])
					{
						this.characterSelectScript.SetupSlotAgent(48, this.curSelected.GetComponent<InvSlot>().characterSelectType, this.agent);
						this.characterSelectScript.slotAgentAnimator[this.agent.isPlayer - 1].Play("SlotAgentUp", 0, 0f);
					}
				}
			}
			if (this.dPadDir("W"))
			{
				if (this.invInterface.transparentInventory)
				{
					this.invInterface.transparentInventory = false;
				}
				else if ((this.openedQuestSheet && this.alreadyPressing && !this.alreadyPressing2) || (!this.alreadyPressing && !this.alreadyPressing2))
				{
					if (this.openedInventory || this.agent.worldSpaceGUI.openedObjectButtons || this.agent.worldSpaceGUI.openedUseOn || (this.openedCharacterSelect && !this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1]))
					{
						// In character creation, east and west movement is allowed only on the
						// Cancel, Save and Delete prompts.
						if (!(this.openedCharacterCreation && (this.characterCreationScript.agent != this.agent || this.characterCreationScript.selectedSpace == "BasicDetails" || this.characterCreationScript.selectedSpace == "Attributes" || this.characterCreationScript.selectedSpace == "Appearance")) && (!this.openedCharacterCreation || this.characterCreationScript.selectedSpace == "CancelPrompt" || this.characterCreationScript.selectedSpace == "SavePrompt" || this.characterCreationScript.selectedSpace == "DeletePrompt"))
						{
							try
							{
								Selectable selectable3 = this.findSelectable("W");
								if (this.curSelected != selectable3)
								{
									this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
								}
								this.curSelected = selectable3;
								this.CharacterCreationCurSelected();
							}
							catch
							{
								Debug.LogError("Selection Error W");
							}
						}
					}
					this.invInterface.transparentInventory = false;
					if (this.curSelected != null && !this.openedCharacterCreation && this.openedCharacterSelect && this.curSelected.GetComponent<InvSlot>() != null && !this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1])
					{
						this.characterSelectScript.SetupSlotAgent(48, this.curSelected.GetComponent<InvSlot>().characterSelectType, this.agent);
						this.characterSelectScript.slotAgentAnimator[this.agent.isPlayer - 1].Play("SlotAgentUp", 0, 0f);
					}
				}
			}
			if (this.dPadDir("E"))
			{
				if (this.invInterface.transparentInventory)
				{
					this.invInterface.transparentInventory = false;
				}
				else if ((this.openedQuestSheet && this.alreadyPressing && !this.alreadyPressing2) || (!this.alreadyPressing && !this.alreadyPressing2))
				{
					if (this.openedInventory || this.agent.worldSpaceGUI.openedObjectButtons || this.agent.worldSpaceGUI.openedUseOn || (this.openedCharacterSelect && !this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1]))
					{
						if (!(this.openedCharacterCreation && (this.characterCreationScript.agent != this.agent || this.characterCreationScript.selectedSpace == "BasicDetails" || this.characterCreationScript.selectedSpace == "Attributes" || this.characterCreationScript.selectedSpace == "Appearance")) && (!this.openedCharacterCreation || this.characterCreationScript.selectedSpace == "CancelPrompt" || this.characterCreationScript.selectedSpace == "SavePrompt" || this.characterCreationScript.selectedSpace == "DeletePrompt"))
						{
							try
							{
								Selectable selectable4 = this.findSelectable("E");
								if (this.curSelected != selectable4)
								{
									this.gc.audioHandler.PlayMust(this.gc.playerAgent, "MenuMove");
								}
								this.curSelected = selectable4;
								this.CharacterCreationCurSelected();
							}
							catch
							{
								Debug.LogError("Selection Error E");
							}
						}
					}
					this.invInterface.transparentInventory = false;
					if (this.curSelected != null && !this.openedCharacterCreation && this.openedCharacterSelect && this.curSelected.GetComponent<InvSlot>() != null && !this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1])
					{
						this.characterSelectScript.SetupSlotAgent(48, this.curSelected.GetComponent<InvSlot>().characterSelectType, this.agent);
						this.characterSelectScript.slotAgentAnimator[this.agent.isPlayer - 1].Play("SlotAgentUp", 0, 0f);
					}
				}
			}
			// Runs on every call while the inventory or use-on panel is open, not only after a
			// move. It keeps the tooltip and the drag cursor matched to the current selection.
			if (this.openedInventory || this.agent.worldSpaceGUI.openedUseOn)
			{
				if (this.curSelected.CompareTag("InvSlot"))
				{
					InvSlot component = this.curSelected.GetComponent<InvSlot>();
					// The last selected slot is remembered for each panel. Player slots fill both
					// player fields, and chest and NPC-chest slots fill the chest field. The
					// item-buttons branch below reads lastSelectedSlot back.
					this.lastSelectedSlot = this.curSelected;
					if (component.slotType == "Player")
					{
						this.lastSelectedPlayerSlot = this.curSelected;
						this.lastSelectedPlayerSlotChest = this.curSelected;
					}
					else if (component.slotType == "Chest" || component.slotType == "NPCChest")
					{
						this.lastSelectedChestSlot = this.curSelected;
					}
					try
					{
						// If reading the item throws, the catch still shows the tooltip for a
						// gamepad and hides it for a keyboard.
						if (component != null)
						{
							this.invInterface.SetTooltipPosition("High", "Under");
						}
						if (component.item.invItemName != string.Empty)
						{
							component.invInterface.ShowTooltip(Vector3.zero, component);
						}
						else
						{
							this.invInterface.HideTooltip();
						}
					}
					catch
					{
						if (this.agent.controllerType != "Keyboard")
						{
							component.invInterface.ShowTooltip(Vector3.zero, component);
						}
						else
						{
							this.invInterface.HideTooltip();
						}
					}
					// While a gamepad is dragging an item, the result of CombineItems against the
					// slot under the cursor picks the highlight sprite or the plain target sprite.
					if (this.invInterface.draggedInvItem != null && component.item != null && this.agent.controllerType != "Keyboard")
					{
						if (this.invInterface.draggedInvItem.CombineItems(component.item, component.slotNumber, string.Empty, this.agent))
						{
							this.invInterface.draggedItemImage.sprite = this.invInterface.targetHighlightSprite;
						}
						else
						{
							this.invInterface.draggedItemImage.sprite = this.invInterface.target2Sprite;
						}
					}
					else
					{
						this.invInterface.draggedItemImage.sprite = this.invInterface.target2Sprite;
					}
				}
				else if (this.openedItemButtons)
				{
					InvSlot component2 = this.lastSelectedSlot.GetComponent<InvSlot>();
					component2.invInterface.ShowTooltip(Vector3.zero, component2);
				}
				else
				{
					this.invInterface.HideTooltip();
				}
			}
		}
		// Outside four-player mode the d-pad scrolls the character sheet directly. In four-player
		// mode the UIVertical2 axis must also be non-zero.
		if (this.openedCharacterSheet)
		{
			if (!this.gc.fourPlayerMode)
			{
				if (this.dPadDir("S"))
				{
					this.characterSheetScript.DoScroll(-1f);
				}
				else if (this.dPadDir("N"))
				{
					this.characterSheetScript.DoScroll(1f);
				}
			}
			else if (this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetAxis("UIVertical2") != 0f)
			{
				if (this.dPadDir("S"))
				{
					this.characterSheetScript.DoScroll(-1f);
				}
				else if (this.dPadDir("N"))
				{
					this.characterSheetScript.DoScroll(1f);
				}
			}
		}
		// In four-player mode the d-pad and the MenuDownJ or MenuUpJ button together scroll the
		// stats screen embedded in the character sheet.
		if (this.openedCharacterSheet && this.gc.fourPlayerMode)
		{
			if (this.dPadDir("S") && this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButton("MenuDownJ"))
			{
				this.characterSheetScript.statsScreen.DoScroll(-1f);
			}
			else if (this.dPadDir("N") && this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButton("MenuUpJ"))
			{
				this.characterSheetScript.statsScreen.DoScroll(1f);
			}
		}
		// The standalone stats screen scrolls only in four-player mode, once the level is finished
		// or the game is over.
		if (this.openedStatsScreen && this.gc.fourPlayerMode && (this.gc.finishedLevel || this.gc.mainGUI.questNotification.gameIsOver))
		{
			if (this.dPadDir("S"))
			{
				this.statsScreenScript.DoScroll(-1f);
			}
			else if (this.dPadDir("N"))
			{
				this.statsScreenScript.DoScroll(1f);
			}
		}
		// This is where the MenuUpJ and MenuDownJ presses held back from navigation above take
		// effect: they scroll the details pane.
		if (this.openedScrollingMenuPersonal && this.scrollingMenuPersonalScript.menuType == "CharacterSelect")
		{
			if (this.dPadDir("S") && this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButton("MenuDownJ"))
			{
				this.scrollingMenuPersonalScript.DoDetailsScroll(-1f);
			}
			else if (this.dPadDir("N") && this.gc.playerControl.rewiredPlayer[this.agent.isPlayer - 1].GetButton("MenuUpJ"))
			{
				this.scrollingMenuPersonalScript.DoDetailsScroll(1f);
			}
		}
		// Example: the stick is held north when a menu opens. On the next call alreadyPressing is
		// still true, so alreadyPressing2 turns on and both latches block navigation. Once the
		// stick returns to center, both latches clear.
		if (this.alreadyPressing)
		{
			string analogNEWS = this.gc.playerControl.GetAnalogNEWS(this.agent.isPlayer);
			if (analogNEWS == "N" || analogNEWS == "S" || analogNEWS == "E" || analogNEWS == "W")
			{
				this.alreadyPressing2 = true;
			}
			else
			{
				this.alreadyPressing = false;
				this.alreadyPressing2 = false;
			}
		}
		else
		{
			this.alreadyPressing2 = false;
		}
		// When no menu is open for this agent, alreadyPressing simply follows whether the stick
		// points in a compass direction. With a menu open, it is cleared unless the second latch
		// is holding it.
		if (!this.openedInventory && !this.agent.worldSpaceGUI.openedObjectButtons && !this.agent.worldSpaceGUI.openedUseOn && ((!this.openedScrollingMenu || this.scrollingMenuScript.agent != this.agent) && ((!this.openedCharacterCreation || this.characterCreationScript.agent != this.agent) && ((!this.openedScrollingMenuPersonal || this.scrollingMenuPersonalScript.agent != this.agent) && (!this.openedCharacterSelect || this.characterSelectScript.choiceAccepted[this.agent.isPlayer - 1])))))
		{
			string analogNEWS2 = this.gc.playerControl.GetAnalogNEWS(this.agent.isPlayer);
			if (analogNEWS2 == "N" || analogNEWS2 == "S" || analogNEWS2 == "E" || analogNEWS2 == "W")
			{
				this.alreadyPressing = true;
			}
			else
			{
				this.alreadyPressing = false;
			}
		}
		else if (!this.alreadyPressing2)
		{
			this.alreadyPressing = false;
		}
	}

	/// <summary>
	/// Stores curSelected in creation's Traits, Items or Abilities field, matching the selected
	/// section. BasicDetails, Appearance, Attributes, any other value and null all store nothing.
	/// </summary>
	public void CharacterCreationCurSelected()
	{
		if (this.openedCharacterCreation)
		{
			string selectedSpace = this.characterCreationScript.selectedSpace;
			if (selectedSpace != null)
			{
				if (!(selectedSpace == "BasicDetails"))
				{
					if (!(selectedSpace == "Appearance"))
					{
						if (!(selectedSpace == "Attributes"))
						{
							if (!(selectedSpace == "Traits"))
							{
								if (!(selectedSpace == "Items"))
								{
									if (selectedSpace == "Abilities")
									{
										this.characterCreationScript.curSelectedAbilities = this.curSelected;
									}
								}
								else
								{
									this.characterCreationScript.curSelectedItems = this.curSelected;
								}
							}
							else
							{
								this.characterCreationScript.curSelectedTraits = this.curSelected;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Yielding null resumes the loop every frame even when Time.timeScale is 0, so menus stay
	/// usable while the game is paused. The loop only stops when the coroutine is stopped from
	/// outside.
	/// </summary>
	public IEnumerator TimeIndependentUpdate()
	{
		for (;;)
		{
			if (!this.gc.levelTransitioning && this.gc.loadCompleteEarly)
			{
				// A keyboard player gets mouse-over checks and keyboard navigation. A gamepad
				// player gets mouse-over checks only in character creation.
				if (this.agent.controllerType == "Keyboard")
				{
					this.CheckMouseOver();
					this.KeyboardNav();
				}
				else if (this.agent.controllerType == "Gamepad")
				{
					if (this.openedCharacterCreation)
					{
						this.CheckMouseOver();
					}
					// In co-op, an open quest sheet belonging to any other player locks this
					// player's interface. Players 3 and 4 are only checked in four-player mode.
					if (this.gc.coopMode || this.gc.fourPlayerMode)
					{
						if (this.gc.playerAgent.mainGUI.openedQuestSheet && this.agent != this.gc.playerAgent)
						{
							this.noInterfaceControl = true;
						}
						else if (this.gc.playerAgent2.mainGUI.openedQuestSheet && this.agent != this.gc.playerAgent2)
						{
							this.noInterfaceControl = true;
						}
						else if (this.gc.fourPlayerMode)
						{
							if (this.gc.playerAgent3.mainGUI.openedQuestSheet && this.agent != this.gc.playerAgent3)
							{
								this.noInterfaceControl = true;
							}
							else if (this.gc.playerAgent4.mainGUI.openedQuestSheet && this.agent != this.gc.playerAgent4)
							{
								this.noInterfaceControl = true;
							}
							else
							{
								this.noInterfaceControl = false;
							}
						}
						else
						{
							this.noInterfaceControl = false;
						}
					}
					else
					{
						this.noInterfaceControl = false;
					}
					// The later checks can only add a lock. A quest notification shown while time
					// is stopped, without the character-select canvas, also locks input, and so
					// does character creation while it refreshes.
					if (this.gc.mainGUI.questNotification.isActiveAndEnabled && !this.characterSelectScript.canvas.enabled && Time.timeScale == 0f)
					{
						this.noInterfaceControl = true;
					}
					if (this.openedCharacterCreation && this.characterCreationScript.refreshing)
					{
						this.noInterfaceControl = true;
					}
					// noInterfaceControlExternal is not set in this method. Either flag suppresses
					// GamepadNav for this frame.
					if (!this.noInterfaceControl && !this.noInterfaceControlExternal)
					{
						this.GamepadNav();
					}
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// Does nothing until game events have started. After that, it recomputes showingInterface from
	/// every open-panel flag, including the agent's world-space panels.
	/// </summary>
	public void MainGUIUpdate()
	{
		if (!this.gc.gameEventsStarted)
		{
			return;
		}
		if (this.openedInventory || this.openedCharacterSheet || this.openedStatsScreen || this.openedQuestSheet || this.openedBigImage || this.openedSetSeed || this.openedBigMessage || this.openedCharacterSelect || this.openedScrollingMenu || this.openedScrollingMenuPersonal || this.openedCharacterCreation || this.agent.worldSpaceGUI.openedChest || this.agent.worldSpaceGUI.openedNPCChest || this.agent.worldSpaceGUI.openedUseOn || this.agent.worldSpaceGUI.openedObjectButtons)
		{
			this.showingInterface = true;
		}
		else
		{
			this.showingInterface = false;
		}
		// While the menu is up, the menu takes precedence and the interface does not count as
		// shown.
		if (this.menuGUI.onMenu)
		{
			this.showingInterface = false;
		}
		// A keyboard click outside both interfaces closes every panel. preventClicks stays true
		// for exactly one call: the next call fails this test and clears it.
		// justPressedAttackOnInterface is set so the same click is marked as used by the
		// interface.
		if (this.gc.playerControl.mouseButtonDown(0) && this.agent.controllerType == "Keyboard" && this.showingInterface && !this.overInterface && !this.agent.worldSpaceGUI.overInterface && !this.preventClicks)
		{
			this.HideEverything();
			this.agent.worldSpaceGUI.HideEverything();
			this.preventClicks = true;
			this.invInterface.justPressedAttackOnInterface = true;
		}
		else
		{
			this.preventClicks = false;
		}
		// With a gamepad on the Take All button, the tooltip shows the first chest slot's item.
		if (this.curSelected != null && this.curSelected.name == "TakeAllButton" && this.agent.controllerType != "Keyboard")
		{
			this.invInterface.ShowTooltip(Vector3.zero, this.invInterface.Slots[this.invInterface.firstChestSlot]);
		}
	}

	/// <summary>
	/// Clears every one-frame "just closed" flag, plus justOpenedUseOn. Each flag therefore stays
	/// visible only to code that runs between being set and this call.
	/// </summary>
	public void MainGUILateUpdate()
	{
		this.justClosedInventory = false;
		this.justClosedQuestSheet = false;
		this.justClosedCharacterSheet = false;
		this.justClosedItemButtons = false;
		this.justClosedBigImage = false;
		this.justClosedSetSeed = false;
		this.justClosedBigMessage = false;
		this.justClosedArcadeGUI = false;
		this.justClosedCharacterSelect = false;
		this.justClosedScrollingMenu = false;
		this.justClosedScrollingMenuPersonal = false;
		this.justClosedCharacterCreation = false;
		this.justClosedDialogueBox = false;
		this.justClosedMinimap = false;
		this.justOpenedUseOn = false;
	}

	/// <summary>
	/// closingMenu stays true for 0.1 seconds of scaled time. After that the menu flag is cleared,
	/// except on the title screen.
	/// </summary>
	public IEnumerator ClosingMenu()
	{
		this.closingMenu = true;
		yield return new WaitForSeconds(0.1f);
		if (!this.menuGUI.titleScreen)
		{
			this.menuGUI.onMenu = false;
		}
		this.closingMenu = false;
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			Agent agent = this.gc.playerAgentList[i];
			// For each local player whose active interaction helper has a collider width of
			// exactly 0.98, the collider is set to 1.7 and straight back to 0.98, and then
			// RefreshMe is started.
			if (agent.localPlayer && agent.interactionHelper.gameObject.activeSelf && agent.interactionHelper.boxCollider2D.size.x == 0.98f)
			{
				agent.interactionHelper.boxCollider2D.size = new Vector2(1.7f, 1.7f);
				agent.interactionHelper.boxCollider2D.size = new Vector2(0.98f, 0.98f);
				agent.interactionHelper.StartCoroutine(agent.interactionHelper.RefreshMe());
			}
		}
		yield break;
	}

	/// <summary>
	/// Each frame adds 0.0375 to the scale and 0.15 to the alpha. Starting from alpha 0, the loop
	/// ends after seven frames (7 × 0.15 = 1.05), with the scale up by 0.2625.
	/// </summary>
	private IEnumerator OpenInventory()
	{
		CanvasGroup canvasGroup = this.inventory.GetComponent<CanvasGroup>();
		RectTransform rectTransform = this.inventory.GetComponent<RectTransform>();
		// The loop also stops if the inventory is closed mid-animation, so CloseInventory's loop
		// takes over from the current alpha and scale.
		while (canvasGroup.alpha < 1f && this.openedInventory)
		{
			rectTransform.localScale = new Vector3(rectTransform.localScale.x + 0.0375f, rectTransform.localScale.y + 0.0375f, 1f);
			canvasGroup.alpha += 0.15f;
			yield return null;
		}
		if (this.openedInventory)
		{
			// The content canvas is enabled only once the fade finishes. Its raycaster, which
			// takes mouse clicks, is enabled only when player one uses a keyboard.
			this.invContent.GetComponent<Canvas>().enabled = true;
			if (this.gc.playerAgent.controllerType == "Keyboard")
			{
				this.invContent.GetComponent<GraphicRaycaster>().enabled = true;
			}
		}
		yield break;
	}

	/// <summary>
	/// Mirrors OpenInventory, with the same per-frame steps in reverse. It stops early if the
	/// inventory is reopened.
	/// </summary>
	private IEnumerator CloseInventory()
	{
		CanvasGroup canvasGroup = this.inventory.GetComponent<CanvasGroup>();
		RectTransform rectTransform = this.inventory.GetComponent<RectTransform>();
		while (canvasGroup.alpha > 0f && !this.openedInventory)
		{
			rectTransform.localScale = new Vector3(rectTransform.transform.localScale.x - 0.0375f, rectTransform.transform.localScale.y - 0.0375f, 1f);
			canvasGroup.alpha -= 0.15f;
			yield return null;
		}
		// Both the canvas and the raycaster are switched off after a finished close, whatever the
		// controller type.
		if (!this.openedInventory)
		{
			this.invContent.GetComponent<Canvas>().enabled = false;
			this.invContent.GetComponent<GraphicRaycaster>().enabled = false;
		}
		yield break;
	}
}
