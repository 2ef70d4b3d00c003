/*
 * Drives the character-creation screen's detail panes and its editing controls. ShowDetails writes
 * a selected button's unlock or saved character into the matching title, text and image widgets,
 * and the other methods change the character being built. The menu selector methods step
 * selectedSpace around a fixed ring of six pages, switching which panel is active and which widget
 * gamepad navigation starts on. Stat and appearance methods change shared fields such as endurance
 * or bodyType, then rewrite every label from those fields so the display matches state. They
 * finish by calling CreatePointTallyText or ShowSlotAgent to update dependent views.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using System.Collections.Generic;

using System.Linq;

public partial class CharacterCreation : MonoBehaviour
{
	/// <summary>
	/// Shows details for the given scrolling button in one of four panes (load, items, traits,
	/// abilities) and records that button as the current selection. The first region handles locked
	/// unlocks by listing their prerequisites. The second region fills in normal details, but skips
	/// its title and text writes when the first region has already marked the unlock locked.
	/// </summary>
	public void ShowDetails(ButtonHelper myButton)
	{
		// Set true when the unlock is an item, trait or ability the player can't pick yet; it
		// stops the second region from overwriting the prerequisite list.
		bool unlockLocked = false;

		#region Title

		if (myButton.scrollingButtonUnlock != null)
		{
			if (myButton.scrollingButtonUnlock.unlockType == "Item" || myButton.scrollingButtonUnlock.unlockType == "Trait" || myButton.scrollingButtonUnlock.unlockType == "Ability")
			{
				// An unlock counts as locked when its button is disabled or its label contains
				// "??", so a label hidden behind question marks is treated the same as a disabled
				// button.
				if (myButton.button.interactable == false || myButton.myText.text.Contains("??"))
				{
					unlockLocked = true;

					if (myButton.scrollingButtonUnlock.unlockType == "Item")
					{
						detailsTitleItems.text = "?????";
						detailsImageItems.gameObject.SetActive(false);
						// The pane text starts with a cyan prerequisites header; the loop that
						// follows appends each still-missing prerequisite below it.
						detailsTextItems.text = "<color=cyan>" + gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>";
					}
					else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
					{
						detailsTitleTraits.text = "?????";
						detailsImageTraits.gameObject.SetActive(false);
						detailsTextTraits.text = "<color=cyan>" + gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>";
					}
					else if (myButton.scrollingButtonUnlock.unlockType == "Ability")
					{
						detailsTitleAbilities.text = "?????";
						detailsImageAbilities.gameObject.SetActive(false);
						detailsTextAbilities.text = "<color=cyan>" + gc.nameDB.GetName("Prerequisites", "Unlock") + "\n</color>";
					}

					// Prerequisites that are already unlocked are skipped, so only missing ones
					// are listed. A missing one whose session unlock entry is not yet available
					// prints as "?????"; otherwise its display name is printed. For example,
					// prerequisites [A, B] with A unlocked and B available but not unlocked give
					// the header followed by only B's name.
					foreach (string prereq in myButton.scrollingButtonUnlock.prerequisites)
					{
						// Reset for each prerequisite so that one hidden prerequisite doesn't mask
						// the names of the others.
						bool newPrereq = false;

						if (myButton.scrollingButtonUnlock.unlockType == "Item")
						{
							if (gc.unlocks.IsUnlocked(prereq, "Item") == false)
							{
								if (myButton.scrollingButtonUnlock.unlockType == "Item")
								{
									// Scans the whole list without stopping, so if a name appears
									// more than once, any entry with nowAvailable false is enough
									// to hide it.
									foreach (Unlock unl in gc.sessionDataBig.itemUnlocksCharacterCreation)
									{
										if (unl.unlockName == prereq)
										{
											if (unl.nowAvailable == false)
											{
												newPrereq = true;
											}
										}
									}
								}

								if (newPrereq == true)
								{
									detailsTextItems.text += "?????\n";
								}
								else
								{
									if (myButton.scrollingButtonUnlock.unlockType == "Item")
									{
										string preAdd = gc.nameDB.GetName(prereq, "Item") + "\n";

										// If the item-category lookup returns text containing
										// "E_", the name is looked up again in the agent category
										// instead.
										if (preAdd.Contains("E_"))
										{
											preAdd = gc.nameDB.GetName(prereq, "Agent") + "\n";
										}

										detailsTextItems.text += preAdd;
									}
								}
							}
						}
						else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
						{
							if (gc.unlocks.IsUnlocked(prereq, "Trait") == false)
							{
								if (myButton.scrollingButtonUnlock.unlockType == "Trait")
								{
									foreach (Unlock unl in gc.sessionDataBig.traitUnlocksCharacterCreation)
									{
										if (unl.unlockName == prereq)
										{
											if (unl.nowAvailable == false)
											{
												newPrereq = true;
											}
										}
									}
								}

								if (newPrereq == true)
								{
									detailsTextTraits.text += "?????\n";
								}
								else
								{
									if (myButton.scrollingButtonUnlock.unlockType == "Trait")
									{
										// Trait prerequisites are named from the status-effect
										// category, falling back to the agent category on an "E_"
										// result, the same way items fall back.
										string preAdd = gc.nameDB.GetName(prereq, "StatusEffect") + "\n";

										if (preAdd.Contains("E_"))
										{
											preAdd = gc.nameDB.GetName(prereq, "Agent") + "\n";
										}

										detailsTextTraits.text += preAdd;
									}
								}
							}
						}
						else if (myButton.scrollingButtonUnlock.unlockType == "Ability")
						{
							if (gc.unlocks.IsUnlocked(prereq, "Ability") == false)
							{
								if (myButton.scrollingButtonUnlock.unlockType == "Ability")
								{
									// Ability prerequisites are checked against abilityUnlocks
									// rather than a character-creation list as items and traits
									// are, and they are always named from the agent category.
									foreach (Unlock unl in gc.sessionDataBig.abilityUnlocks)
									{
										if (unl.unlockName == prereq)
										{
											if (unl.nowAvailable == false)
											{
												newPrereq = true;
											}
										}
									}
								}

								if (newPrereq == true)
								{
									detailsTextAbilities.text += "?????\n";
								}
								else
								{
									if (myButton.scrollingButtonUnlock.unlockType == "Ability")
									{
										detailsTextAbilities.text += gc.nameDB.GetName(prereq, "Agent") + "\n";
									}
								}
							}
						}
					}
				}
			}
		}

		#endregion
		#region Basic Details
		// When the load menu is open, the button describes a saved character instead of an unlock;
		// this branch rebuilds the load pane from the save data and never reads
		// scrollingButtonUnlock.
		if (loadMenu.gameObject.activeSelf)
		{
			// The load pane gets no title, and the items image is hidden while this pane is in
			// use.
			detailsTitleLoad.text = string.Empty;
			detailsImageItems.gameObject.SetActive(false);

			// With a gamepad, the scrollbar follows the selection unless a refresh is in progress.
			// yOffset cancels out, leaving 1 - (buttonNum - (onScreen/2 - 1)) / (total - onScreen
			// + 1). For example, 10 saves with 6 on screen give 1 - (n - 2) / 5, so button 2 sits
			// at the top (1) and button 7 at the bottom (0).
			if (agent.controllerType == "Gamepad" && refreshing == false)
			{
				scrollBarLoad.value = 1f - yOffset / ((numButtonsLoad - numButtonsOnScreen + 1f) * yOffset) * (myButton.scrollingButtonNum - (numButtonsOnScreen / 2f - 1f));
			}

			detailsTextLoad.text = string.Empty;

			// A button without save data leaves the load pane empty, because the text was cleared
			// just above.
			if (myButton.saveCharacterData != null)
			{
				detailsTextLoad.text += "<color=yellow>" + myButton.saveCharacterData.characterName + "</color>";
				detailsTextLoad.text += "\n\n";
				detailsTextLoad.text += "<color=yellow>- " + gc.nameDB.GetName("Stats", "Interface") + " - </color>" + "\n";
				// Stats are stored from zero and shown plus one, matching the stat labels
				// elsewhere, so a stored 0 reads as 1.
				detailsTextLoad.text += gc.nameDB.GetName("Endurance", "Interface") + ": " + (myButton.saveCharacterData.endurance + 1) + "\n";
				detailsTextLoad.text += gc.nameDB.GetName("Speed", "Interface") + ": " + (myButton.saveCharacterData.speed + 1) + "\n";
				detailsTextLoad.text += gc.nameDB.GetName("Strength", "Interface") + ": " + (myButton.saveCharacterData.strength + 1) + "\n";
				detailsTextLoad.text += gc.nameDB.GetName("Accuracy", "Interface") + ": " + (myButton.saveCharacterData.accuracy + 1) + "\n";

				// Both null and empty special-ability strings skip this section; the ability's
				// display name comes from the item category.
				if (myButton.saveCharacterData.specialAbility != null && myButton.saveCharacterData.specialAbility != string.Empty)
				{
					detailsTextLoad.text += "\n" + "<color=yellow>- " + gc.nameDB.GetName("SpecialAbility", "Interface") + " -</color>" + "\n";
					detailsTextLoad.text += "<color=white>" + gc.nameDB.GetName(myButton.saveCharacterData.specialAbility, "Item") + "</color>" + "\n";
				}

				// Section headers appear only when their list has entries, so an empty trait or
				// item list adds no header.
				if (myButton.saveCharacterData.traits.Count > 0)
				{
					detailsTextLoad.text += "\n" + "<color=yellow>- " + gc.nameDB.GetName("Traits", "Interface") + " -</color>" + "\n";
				}

				// Trait names come from the status-effect category, while item names further down
				// come from the item category.
				foreach (string s in myButton.saveCharacterData.traits)
				{
					detailsTextLoad.text += gc.nameDB.GetName(s, "StatusEffect") + "\n";
				}

				detailsTextLoad.text += "\n";

				if (myButton.saveCharacterData.items.Count > 0)
				{
					detailsTextLoad.text += "\n" + "<color=yellow>- " + gc.nameDB.GetName("StartingItems", "Interface") + " -</color>" + "\n";
				}

				foreach (string s in myButton.saveCharacterData.items)
				{
					detailsTextLoad.text += gc.nameDB.GetName(s, "Item") + "\n";
				}
			}

		}
		else
		{
			// Outside the load menu the button must carry an unlock, because its type is read here
			// without a null check.
			if (myButton.scrollingButtonUnlock.unlockType == "Item")
			{
				// A locked item keeps the prerequisite text written by the title region; only the
				// scrollbar below still updates.
				if (unlockLocked == false)
				{
					detailsTitleItems.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockNameType);
					detailsTextItems.text = string.Empty;

					// Items and traits flagged by scrollingHighlighted3 get a cyan home-base
					// notice ahead of the description; the ability branch has no such line.
					if (myButton.scrollingHighlighted3 == true)
					{
						detailsTextItems.text += "<color=cyan>" + gc.nameDB.GetName("UnlockInHomeBase", "Unlock") + "\n</color>";
					}

					detailsTextItems.text += gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);

					// Cancellations are joined into one line with ", " between entries and nothing
					// after the last, so [A, B] becomes "Cancels: A, B". Each name is tried as a
					// status effect first, and as an item when that result contains "E_".
					if (myButton.scrollingButtonUnlock.cancellations.Count > 0)
					{
						detailsTextItems.text += "\n" + "<color=orange>" + gc.nameDB.GetName("Cancels", "Interface") + ": </color>";

						for (int i = 0; i < myButton.scrollingButtonUnlock.cancellations.Count; ++i)
						{
							if (i != 0)
							{
								detailsTextItems.text += ", ";
							}

							string canceller = gc.nameDB.GetName(myButton.scrollingButtonUnlock.cancellations[i], "StatusEffect");

							if (canceller.Contains("E_"))
							{
								canceller = gc.nameDB.GetName(myButton.scrollingButtonUnlock.cancellations[i], "Item");
							}

							detailsTextItems.text += canceller;
						}
					}

					// Recommendations use the same join and lookup order as cancellations, under a
					// cyan label.
					if (myButton.scrollingButtonUnlock.recommendations.Count > 0)
					{
						detailsTextItems.text += "\n" + "<color=cyan>" + gc.nameDB.GetName("Recommends", "Interface") + ": </color>";

						for (int i = 0; i < myButton.scrollingButtonUnlock.recommendations.Count; ++i)
						{
							if (i != 0)
							{
								detailsTextItems.text += ", ";
							}

							string recommender = gc.nameDB.GetName(myButton.scrollingButtonUnlock.recommendations[i], "StatusEffect");

							if (recommender.Contains("E_"))
							{
								recommender = gc.nameDB.GetName(myButton.scrollingButtonUnlock.recommendations[i], "Item");
							}

							detailsTextItems.text += recommender;
						}
					}

					// ClearAllItems shows no picture. Every other item name must be a key of
					// gr.itemDic, because the dictionary indexer is read directly.
					if (myButton.scrollingButtonUnlock.unlockName == "ClearAllItems")
					{
						detailsImageItems.gameObject.SetActive(false);
					}
					else
					{
						detailsImageItems.gameObject.SetActive(true);
						detailsImageItems.sprite = gr.itemDic[myButton.scrollingButtonUnlock.unlockName];
					}
				}

				if (agent.controllerType == "Gamepad" && refreshing == false)
				{
					// Uses the same scroll formula as the load pane, but with +2 in the divisor.
					// For example, 12 items with 6 on screen give 1 - (n - 2) / 8.
					scrollBarItems.value = 1f - yOffset / ((numButtonsItems - numButtonsOnScreen + 2f) * yOffset) * (myButton.scrollingButtonNum - (numButtonsOnScreen / 2f - 1f));
				}
			}
			else if (myButton.scrollingButtonUnlock.unlockType == "Trait")
			{
				if (unlockLocked == false)
				{
					detailsTitleTraits.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockNameType);
					detailsTextTraits.text = string.Empty;

					if (myButton.scrollingHighlighted3 == true)
					{
						detailsTextTraits.text += "<color=cyan>" + gc.nameDB.GetName("UnlockInHomeBase", "Unlock") + "\n</color>";
					}

					detailsTextTraits.text += gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);

					if (myButton.scrollingButtonUnlock.cancellations.Count > 0)
					{
						detailsTextTraits.text += "\n" + "<color=orange>" + gc.nameDB.GetName("Cancels", "Interface") + ": </color>";

						for (int i = 0; i < myButton.scrollingButtonUnlock.cancellations.Count; ++i)
						{
							if (i != 0)
							{
								detailsTextTraits.text += ", ";
							}

							string canceller = gc.nameDB.GetName(myButton.scrollingButtonUnlock.cancellations[i], "StatusEffect");

							if (canceller.Contains("E_"))
							{
								canceller = gc.nameDB.GetName(myButton.scrollingButtonUnlock.cancellations[i], "Item");
							}

							detailsTextTraits.text += canceller;
						}
					}

					if (myButton.scrollingButtonUnlock.recommendations.Count > 0)
					{
						detailsTextTraits.text += "\n" + "<color=cyan>" + gc.nameDB.GetName("Recommends", "Interface") + ": </color>";

						for (int i = 0; i < myButton.scrollingButtonUnlock.recommendations.Count; ++i)
						{
							if (i != 0)
							{
								detailsTextTraits.text += ", ";
							}

							string recommender = gc.nameDB.GetName(myButton.scrollingButtonUnlock.recommendations[i], "StatusEffect");

							if (recommender.Contains("E_"))
							{
								recommender = gc.nameDB.GetName(myButton.scrollingButtonUnlock.recommendations[i], "Item");
							}

							detailsTextTraits.text += recommender;
						}
					}

					// Traits never show a picture, locked or not.
					detailsImageTraits.gameObject.SetActive(false);
				}

				if (agent.controllerType == "Gamepad" && refreshing == false)
				{
					scrollBarTraits.value = 1f - yOffset / ((numButtonsTraits - numButtonsOnScreen + 2f) * yOffset) * (myButton.scrollingButtonNum - (numButtonsOnScreen / 2f - 1f));
				}
			}
			else if (myButton.scrollingButtonUnlock.unlockType == "Ability")
			{
				if (unlockLocked == false)
				{
					detailsTitleAbilities.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockNameType);
					// The ability description replaces the pane text outright rather than
					// appending to it.
					detailsTextAbilities.text = gc.nameDB.GetName(myButton.scrollingButtonUnlock.unlockName, myButton.scrollingButtonUnlock.unlockDescriptionType);

					if (myButton.scrollingButtonUnlock.cancellations.Count > 0)
					{
						detailsTextAbilities.text += "\n" + "<color=orange>" + gc.nameDB.GetName("Cancels", "Interface") + ": </color>";

						for (int i = 0; i < myButton.scrollingButtonUnlock.cancellations.Count; ++i)
						{
							if (i != 0)
							{
								detailsTextAbilities.text += ", ";
							}

							string canceller = gc.nameDB.GetName(myButton.scrollingButtonUnlock.cancellations[i], "StatusEffect");

							if (canceller.Contains("E_"))
							{
								canceller = gc.nameDB.GetName(myButton.scrollingButtonUnlock.cancellations[i], "Item");
							}

							detailsTextAbilities.text += canceller;
						}
					}

					if (myButton.scrollingButtonUnlock.recommendations.Count > 0)
					{
						detailsTextAbilities.text += "\n" + "<color=cyan>" + gc.nameDB.GetName("Recommends", "Interface") + ": </color>";

						for (int i = 0; i < myButton.scrollingButtonUnlock.recommendations.Count; ++i)
						{
							if (i != 0)
							{
								detailsTextAbilities.text += ", ";
							}

							string recommender = gc.nameDB.GetName(myButton.scrollingButtonUnlock.recommendations[i], "StatusEffect");

							if (recommender.Contains("E_"))
							{
								recommender = gc.nameDB.GetName(myButton.scrollingButtonUnlock.recommendations[i], "Item");
							}

							detailsTextAbilities.text += recommender;
						}
					}

					if (myButton.scrollingButtonUnlock.unlockName == "ClearAllItems")
					{
						detailsImageAbilities.gameObject.SetActive(false);
					}
					else
					{
						detailsImageAbilities.gameObject.SetActive(true);
					}

					// The sprite is read from gr.itemDic for every unlocked ability, whether or
					// not the image is shown, so each ability name needs an entry there.
					detailsImageAbilities.sprite = gr.itemDic[myButton.scrollingButtonUnlock.unlockName];
				}

				if (agent.controllerType == "Gamepad" && refreshing == false)
				{
					scrollBarAbilities.value = 1f - yOffset / ((numButtonsAbilities - numButtonsOnScreen + 1f) * yOffset) * (myButton.scrollingButtonNum - (numButtonsOnScreen / 2f - 1f));
				}
			}
		}

		#endregion

		// Recorded on every path, locked or not, so later input acts on this button.
		curSelectedButtonNum = myButton.scrollingButtonNum;
		curSelectedButton = myButton;
	}

	/// <summary>
	/// Handles only the traits page: the label and the stored ButtonData text both become the
	/// trait's status-effect name, taken from smallTraitList at buttonNum, which must be a valid
	/// index. On any other page the button is left unchanged.
	/// </summary>
	public void RefreshButtonText(int buttonNum, ButtonHelper myButtonHelper, ButtonData myButtonData)
	{
		if (selectedSpace == "Traits")
		{
			myButtonHelper.myText.text = gc.nameDB.GetName(smallTraitList[buttonNum].unlockName, "StatusEffect");	
			myButtonData.buttonText = gc.nameDB.GetName(smallTraitList[buttonNum].unlockName, "StatusEffect");
		}
	}

	/// <summary>
	/// Removes every symbol and punctuation character from the typed name, writes the result back
	/// into the field, then stores the name and description and refreshes the point tally. For
	/// example, "Ace-Bot #7!" becomes "AceBot 7"; letters, digits and spaces stay because they are
	/// neither symbols nor punctuation.
	/// </summary>
	public void SetBasicDetails()
	{
		string tempNameGrab = string.Empty;
		char myChar;

		string name = characterNameField.text.ToString();

		for (int i = 0; i < name.Length; ++i)
		{
			myChar = name[i];

			if (char.IsSymbol(myChar) == false && char.IsPunctuation(myChar) == false)
			{
				tempNameGrab += myChar;
			}
		}

		characterNameField.text = tempNameGrab;

		nameChosen = characterNameField.text;
		descriptionChosen = descriptionField.text;
		CreatePointTallyText();
	}

	/// <summary>
	/// Moves one page forward around the ring BasicDetails, Appearance, Attributes, Abilities,
	/// Traits, Items and back to BasicDetails. Each step hides the old panel, shows the new one
	/// and, for non-keyboard controllers, restores that page's remembered selection.
	/// </summary>
	public void IncreaseMenuSelector()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		switch (selectedSpace)
		{
			case "BasicDetails":
				selectedSpace = "Appearance";
				menuSelectorText.text = gc.nameDB.GetName("Appearance", "Interface");

				basicDetails.gameObject.SetActive(false);
				appearance.gameObject.SetActive(true);

				if (agent.controllerType != "Keyboard")
				{
					// The three list pages set agent.mainGUI.curSelected, while the other pages
					// set gc.menuGUI.curSelected.
					gc.menuGUI.curSelected = curSelectedAppearance;
				}
				break;

			case "Appearance":
				selectedSpace = "Attributes";
				menuSelectorText.text = gc.nameDB.GetName("Attributes", "Interface");

				appearance.gameObject.SetActive(false);
				attributesMenu.gameObject.SetActive(true);

				if (agent.controllerType != "Keyboard")
				{
					gc.menuGUI.curSelected = curSelectedAttributes;
				}
				break;

			case "Attributes":
				selectedSpace = "Abilities";
				menuSelectorText.text = gc.nameDB.GetName("StartingSpecialAbility", "Interface");

				attributesMenu.gameObject.SetActive(false);
				abilitiesMenu.gameObject.SetActive(true);

				// List pages refresh their scroller's visible cells on entry, so the rows reflect
				// current state.
				scrollerControllerAbilities.myScroller.RefreshActiveCellViews();

				if (agent.controllerType != "Keyboard")
				{
					agent.mainGUI.curSelected = curSelectedAbilities;
				}
				break;

			case "Abilities":
				selectedSpace = "Traits";
				menuSelectorText.text = gc.nameDB.GetName("TraitUnlocks", "Interface");

				abilitiesMenu.gameObject.SetActive(false);
				traitsMenu.gameObject.SetActive(true);

				scrollerControllerTraits.myScroller.RefreshActiveCellViews();

				if (agent.controllerType != "Keyboard")
				{
					agent.mainGUI.curSelected = curSelectedTraits;
				}
				break;

			case "Traits":
				selectedSpace = "Items";
				menuSelectorText.text = gc.nameDB.GetName("ItemUnlocks", "Interface");

				traitsMenu.gameObject.SetActive(false);
				itemsMenu.gameObject.SetActive(true);

				scrollerControllerItems.myScroller.RefreshActiveCellViews();

				if (agent.controllerType != "Keyboard")
				{
					agent.mainGUI.curSelected = curSelectedItems;
				}
				break;

			case "Items":
				selectedSpace = "BasicDetails";
				menuSelectorText.text = gc.nameDB.GetName("BasicDetails", "Interface");

				itemsMenu.gameObject.SetActive(false);
				basicDetails.gameObject.SetActive(true);

				if (agent.controllerType != "Keyboard")
				{
					gc.menuGUI.curSelected = curSelectedBasicDetails;
				}
				break;
		}

		// The sort controls show only on the three list pages. This runs after the switch, so an
		// unrecognised selectedSpace leaves the page unchanged but still hides them.
		if (selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items")
		{
			sortByButton.gameObject.SetActive(true);
			sortByText.gameObject.SetActive(true);
		}
		else
		{
			sortByButton.gameObject.SetActive(false);
			sortByText.gameObject.SetActive(false);
		}

		// The clear-character button is switched on after every page change, in both directions.
		clearCharacterButton.gameObject.SetActive(true);
		SetInstructionText();
	}

	/// <summary>
	/// Moves one page backward around the same ring as IncreaseMenuSelector, so Items leads back to
	/// Traits and BasicDetails wraps round to Items.
	/// </summary>
	public void DecreaseMenuSelector()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		switch (selectedSpace)
		{
			case "BasicDetails":
				selectedSpace = "Items";

				menuSelectorText.text = gc.nameDB.GetName("ItemUnlocks", "Interface");

				basicDetails.gameObject.SetActive(false);
				itemsMenu.gameObject.SetActive(true);
			
				scrollerControllerItems.myScroller.RefreshActiveCellViews();

				if (agent.controllerType != "Keyboard")
				{
					agent.mainGUI.curSelected = curSelectedItems;
				}
				break;

			case "Appearance":
				selectedSpace = "BasicDetails";

				menuSelectorText.text = gc.nameDB.GetName("BasicDetails", "Interface");

				appearance.gameObject.SetActive(false);
				basicDetails.gameObject.SetActive(true);

				if (agent.controllerType != "Keyboard")
				{
					gc.menuGUI.curSelected = curSelectedBasicDetails;
				}
				break;

			case "Attributes":
				selectedSpace = "Appearance";
				menuSelectorText.text = gc.nameDB.GetName("Appearance", "Interface");

				attributesMenu.gameObject.SetActive(false);
				appearance.gameObject.SetActive(true);

				if (agent.controllerType != "Keyboard")
				{
					gc.menuGUI.curSelected = curSelectedAppearance;
				}
				break;

			case "Abilities":
				selectedSpace = "Attributes";
				menuSelectorText.text = gc.nameDB.GetName("Attributes", "Interface");

				abilitiesMenu.gameObject.SetActive(false);
				attributesMenu.gameObject.SetActive(true);

				if (agent.controllerType != "Keyboard")
				{
					gc.menuGUI.curSelected = curSelectedAttributes;
				}
				break;

			case "Traits":
				selectedSpace = "Abilities";
				menuSelectorText.text = gc.nameDB.GetName("StartingSpecialAbility", "Interface");

				traitsMenu.gameObject.SetActive(false);
				abilitiesMenu.gameObject.SetActive(true);

				scrollerControllerAbilities.myScroller.RefreshActiveCellViews();

				if (agent.controllerType != "Keyboard")
				{
					agent.mainGUI.curSelected = curSelectedAbilities;
				}
				break;

			case "Items":
				selectedSpace = "Traits";
				menuSelectorText.text = gc.nameDB.GetName("TraitUnlocks", "Interface");

				itemsMenu.gameObject.SetActive(false);
				traitsMenu.gameObject.SetActive(true);

				scrollerControllerTraits.myScroller.RefreshActiveCellViews();

				if (agent.controllerType != "Keyboard")
				{
					agent.mainGUI.curSelected = curSelectedTraits;
				}
				break;
		}

		if (selectedSpace == "Abilities" || selectedSpace == "Traits" || selectedSpace == "Items")
		{
			sortByButton.gameObject.SetActive(true);
			sortByText.gameObject.SetActive(true);
		}
		else
		{
			sortByButton.gameObject.SetActive(false);
			sortByText.gameObject.SetActive(false);
		}

		clearCharacterButton.gameObject.SetActive(true);
		SetInstructionText();
	}

	/// <summary>
	/// Stats are stored from 0 to 3 and shown as 1 to 4. A step past 3 is clamped back, so repeated
	/// presses at the cap change nothing. An unknown statName changes no stat but still refreshes
	/// the labels and the tally.
	/// </summary>
	public void IncreaseStat(string statName)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		int maxAmount = 3;

		switch (statName)
		{
			case "Endurance":
				endurance += 1;

				if (endurance > maxAmount)
				{
					endurance = maxAmount;
				}
				break;

			case "Speed":
				speed += 1;

				if (speed > maxAmount)
				{
					speed = maxAmount;
				}
				break;

			case "Strength":
				strength += 1;

				if (strength > maxAmount)
				{
					strength = maxAmount;
				}
				break;

			case "Accuracy":
				accuracy += 1;

				if (accuracy > maxAmount)
				{
					accuracy = maxAmount;
				}
				break;
		}

		// All four labels are rewritten, not just the one that changed.
		enduranceTextAmount.text = string.Empty + (endurance + 1);
		speedTextAmount.text = string.Empty + (speed + 1);
		strengthTextAmount.text = string.Empty + (strength + 1);
		accuracyTextAmount.text = string.Empty + (accuracy + 1);

		CreatePointTallyText();
	}

	/// <summary>
	/// Lowers a stat by one, clamping at 0 (shown as 1), then refreshes the labels and the tally in
	/// the same way as IncreaseStat.
	/// </summary>
	public void DecreaseStat(string statName)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		switch (statName)
		{
			case "Endurance":
				endurance -= 1;

				if (endurance < 0)
				{
					endurance = 0;
				}
				break;

			case "Speed":
				speed -= 1;

				if (speed < 0)
				{
					speed = 0;
				}
				break;

			case "Strength":
				strength -= 1;

				if (strength < 0)
				{
					strength = 0;
				}
				break;

			case "Accuracy":
				accuracy -= 1;

				if (accuracy < 0)
				{
					accuracy = 0;
				}
				break;
		}

		enduranceTextAmount.text = string.Empty + (endurance + 1);
		speedTextAmount.text = string.Empty + (speed + 1);
		strengthTextAmount.text = string.Empty + (strength + 1);
		accuracyTextAmount.text = string.Empty + (accuracy + 1);

		CreatePointTallyText();
	}

	/// <summary>
	/// Advances one appearance setting to the next entry of its option list, wrapping from the last
	/// entry to the first. It then redraws every appearance label and updates the preview through
	/// ShowSlotAgent.
	/// </summary>
	public void IncreaseAppearance(string statName)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		// The new empty list stays in place for an unrecognised statName; in that case the second
		// switch assigns nothing and only the labels are redrawn.
		List<string> chosenList = new List<string>();
		string chosenSetting = string.Empty;

		switch (statName)
		{
			case "BodyType":
				chosenList = bodyTypes;
				chosenSetting = bodyType;
				break;

			case "BodyColor":
				chosenList = bodyColors;
				chosenSetting = bodyColor;
				break;

			case "HairType":
				chosenList = hairTypes;
				chosenSetting = hairType;
				break;

			case "HairColor":
				chosenList = hairColors;
				chosenSetting = hairColor;
				break;

			case "FacialHair":
				chosenList = facialHairTypes;
				chosenSetting = facialHair;
				break;

			case "SkinColor":		
				chosenList = skinColors;
				chosenSetting = skinColor;
				break;

			case "LegsColor":
				chosenList = legsColors;
				chosenSetting = legsColor;
				break;

			case "EyesType":
				chosenList = eyesTypes;
				chosenSetting = eyesType;
				break;

			case "EyesColor":
				chosenList = eyesColors;
				chosenSetting = eyesColor;
				break;

			case "StartingHeadPiece":
				chosenList = startingHeadPieces;
				chosenSetting = startingHeadPiece;
				break;
		}

		string curSetting = string.Empty;
		int count = 0;

        // count ends at the current setting's index, or at the list length when the setting isn't
        // in the list.
        foreach (string s in chosenList)
		{
			if (s == chosenSetting)
			{
				curSetting = s;
				break;
			}

			count += 1;
		}

		// With three options, index 2 steps to 3, which is past the end, and wraps to 0. A setting
		// that isn't found gives length + 1, which also wraps to the first option.
		count += 1;

        if (count > chosenList.Count - 1)
        {
			count = 0;
        }

        switch (statName)
		{
			case "BodyType":
				bodyType = chosenList[count];		
				break;

			case "BodyColor":
				bodyColor = chosenList[count];	
				break;

			case "HairType":
				hairType = chosenList[count];	
				break;

			case "HairColor":
				hairColor = chosenList[count];		
				break;

			case "FacialHair":
				facialHair = chosenList[count];		
				break;

			case "SkinColor":
				skinColor = chosenList[count];	
				break;

			case "LegsColor":
				legsColor = chosenList[count];	
				break;

			case "EyesType":
				eyesType = chosenList[count];		
				break;

			case "EyesColor":
				eyesColor = chosenList[count];	
				break;

			case "StartingHeadPiece":
				startingHeadPiece = chosenList[count];			
				break;
		}

		bodyTypeText.text = bodyType;
		bodyColorText.text = bodyColor;
		hairTypeText.text = hairType;
		hairColorText.text = hairColor;
		facialHairText.text = facialHair;
		skinColorText.text = skinColor;
		legsColorText.text = legsColor;
		eyesTypeText.text = eyesType;
		eyesColorText.text = eyesColor;
		startingHeadPieceText.text = startingHeadPiece;

		ShowSlotAgent();
	}

	/// <summary>
	/// Steps one appearance setting back to the previous option, wrapping from the first entry to
	/// the last, then redraws the labels and the preview.
	/// </summary>
	public void DecreaseAppearance(string statName)
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		List<string> chosenList = new List<string>();
		string chosenSetting = string.Empty;

		switch (statName)
		{
			case "BodyType":
				chosenList = bodyTypes;
				chosenSetting = bodyType;
				break;

			case "BodyColor":
				chosenList = bodyColors;
				chosenSetting = bodyColor;
				break;

			case "HairType":
				chosenList = hairTypes;
				chosenSetting = hairType;
				break;

			case "HairColor":
				chosenList = hairColors;
				chosenSetting = hairColor;
				break;

			case "FacialHair":
				chosenList = facialHairTypes;
				chosenSetting = facialHair;
				break;

			case "SkinColor":
				chosenList = skinColors;
				chosenSetting = skinColor;
				break;

			case "LegsColor":
				chosenList = legsColors;
				chosenSetting = legsColor;
				break;

			case "EyesType":
				chosenList = eyesTypes;
				chosenSetting = eyesType;
				break;

			case "EyesColor":
				chosenList = eyesColors;
				chosenSetting = eyesColor;
				break;

			case "StartingHeadPiece":
				chosenList = startingHeadPieces;
				chosenSetting = startingHeadPiece;
				break;
		}

		string curSetting = string.Empty;
		int count = 0;

		foreach (string s in chosenList)
		{
			if (s == chosenSetting)
			{
				curSetting = s;
				break;
			}

			count += 1;
		}

		// With three options, index 0 steps to -1 and wraps to 2. A setting that isn't in the list
		// yields length - 1, the last option, with no wrap needed.
		count -= 1;

        if (count < 0)
        {
			count = chosenList.Count - 1;

		}

		switch (statName)
		{
			case "BodyType":
				bodyType = chosenList[count];
				break;

			case "BodyColor":
				bodyColor = chosenList[count];
				break;

			case "HairType":
				hairType = chosenList[count];
				break;

			case "HairColor":
				hairColor = chosenList[count];
				break;

			case "FacialHair":
				facialHair = chosenList[count];
				break;

			case "SkinColor":
				skinColor = chosenList[count];
				break;

			case "LegsColor":
				legsColor = chosenList[count];
				break;

			case "EyesType":
				eyesType = chosenList[count];
				break;

			case "EyesColor":
				eyesColor = chosenList[count];
				break;

			case "StartingHeadPiece":
				startingHeadPiece = chosenList[count];
				break;
		}

		bodyTypeText.text = bodyType;
		bodyColorText.text = bodyColor;
		hairTypeText.text = hairType;
		hairColorText.text = hairColor;
		facialHairText.text = facialHair;
		skinColorText.text = skinColor;
		legsColorText.text = legsColor;
		eyesTypeText.text = eyesType;
		eyesColorText.text = eyesColor;
		startingHeadPieceText.text = startingHeadPiece;

		ShowSlotAgent();
	}

	/// <summary>
	/// Picks every appearance setting independently at random. The integer Random.Range excludes
	/// its upper bound, so indexes run from 0 to Count - 1. Stats and basic details are left alone.
	/// </summary>
	public void RandomizeAppearance()
    {
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

		bodyType = bodyTypes[UnityEngine.Random.Range(0, bodyTypes.Count)];
		bodyColor = bodyColors[UnityEngine.Random.Range(0, bodyColors.Count)];
		hairType = hairTypes[UnityEngine.Random.Range(0, hairTypes.Count)];
		hairColor = hairColors[UnityEngine.Random.Range(0, hairColors.Count)];
		facialHair = facialHairTypes[UnityEngine.Random.Range(0, facialHairTypes.Count)];
		skinColor = skinColors[UnityEngine.Random.Range(0, skinColors.Count)];
		legsColor = legsColors[UnityEngine.Random.Range(0, legsColors.Count)];
		eyesType = eyesTypes[UnityEngine.Random.Range(0, eyesTypes.Count)];
		eyesColor = eyesColors[UnityEngine.Random.Range(0, eyesColors.Count)];
		startingHeadPiece = startingHeadPieces[UnityEngine.Random.Range(0, startingHeadPieces.Count)];

		bodyTypeText.text = bodyType;
		bodyColorText.text = bodyColor;
		hairTypeText.text = hairType;
		hairColorText.text = hairColor;
		facialHairText.text = facialHair;
		skinColorText.text = skinColor;
		legsColorText.text = legsColor;
		eyesTypeText.text = eyesType;
		eyesColorText.text = eyesColor;
		startingHeadPieceText.text = startingHeadPiece;

		ShowSlotAgent();
    }
}
