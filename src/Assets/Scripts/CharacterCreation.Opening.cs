/*
 * Opens and rebuilds the character creation screen: it either keeps the current character, loads
 * the saved slot, or resets every choice to defaults, then relabels the interface and rebuilds the
 * trait, item and ability lists. SortUnlocks fills the unlock lists, each list gets fresh
 * ButtonData rows, and SetupTraits, SetupItems or SetupAbilities fills each row from its unlock.
 * SetupItems may mark unlocks as newly available and set needSave, which OpenCharacterCreation
 * checks after the lists are built. The MakeButtonsVisible coroutines finish a frame later, once
 * the scrollers have built their cells, and clear the shared refreshing and justPressedSortBy
 * flags.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using Pathfinding;

public partial class CharacterCreation : MonoBehaviour
{
	/// <summary>
	/// With resetting true, only loadedCharacter is set and the current choices stay as they are.
	/// Otherwise a non-empty saved slot is loaded through LoadCharacter, and an empty slot resets
	/// every field to the first entry of its option list. All three paths then share the
	/// relabelling and list rebuild below.
	/// </summary>
	public void OpenCharacterCreation(bool resetting)
	{
		justOpened = true;
		showingCharacterCreation = true;

		// Both non-resetting branches show only the BasicDetails panel and hide every prompt and
		// submenu. They differ only in where the character data comes from.
		if (resetting)
		{
			loadedCharacter = true;
		}
		else if (gc.sessionDataBig.customCharacterSlots[slotNumber] != string.Empty && gc.sessionDataBig.customCharacterSlots[slotNumber] != null)
		{
			selectedSpace = "BasicDetails";

			// Keyboard users have no focused control, so the initial selection is set only for
			// other controller types. It is also stored so the tab can restore it later.
			if (agent.controllerType != "Keyboard")
			{
				gc.menuGUI.curSelected = characterName.GetComponent<Selectable>();
				curSelectedBasicDetails = gc.menuGUI.curSelected;
			}

			menuSelectorText.text = gc.nameDB.GetName("BasicDetails", "Interface");
			deletePrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptDeleteCharacter", "Interface");

			basicDetails.gameObject.SetActive(true);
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

			// The dummy agent is looked up before LoadCharacter so the loaded appearance has a
			// preview to apply to.
			dummyAgent = GameObject.Find("DummyAgent").GetComponent<Agent>();
			LoadCharacter(gc.sessionDataBig.customCharacterSlots[slotNumber], false);
		}
		else
		{
			selectedSpace = "BasicDetails";

			if (agent.controllerType != "Keyboard")
			{
				gc.menuGUI.curSelected = characterName.GetComponent<Selectable>();
				curSelectedBasicDetails = gc.menuGUI.curSelected;
			}

			menuSelectorText.text = gc.nameDB.GetName("BasicDetails", "Interface");
			deletePrompt.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("PromptDeleteCharacter", "Interface");

			basicDetails.gameObject.SetActive(true);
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

			nameChosen = string.Empty;
			descriptionChosen = string.Empty;

			// Index 0 of each option list is the default look, so these lists must not be empty.
			bodyType = bodyTypes[0];
			bodyColor = bodyColors[0];
			hairType = hairTypes[0];
			hairColor = hairColors[0];
			facialHair = facialHairTypes[0];
			skinColor = skinColors[0];
			legsColor = legsColors[0];

			eyesType = eyesTypes[0];
			eyesColor = eyesColors[0];
			startingHeadPiece = startingHeadPieces[0];

			// Attributes are stored from zero and shown as value + 1, so a fresh character reads 1
			// in each field.
			endurance = 0;
			strength = 0;
			accuracy = 0;
			speed = 0;

			traitsChosen.Clear();
			itemsChosen.Clear();
			abilityChosen = string.Empty;

			characterNameField.text = nameChosen;
			descriptionField.text = descriptionChosen;

			enduranceTextAmount.text = string.Empty + (endurance + 1);
			strengthTextAmount.text = string.Empty + (strength + 1);
			accuracyTextAmount.text = string.Empty + (accuracy + 1);
			speedTextAmount.text = string.Empty + (speed + 1);

			dummyAgent = GameObject.Find("DummyAgent").GetComponent<Agent>();
			ShowSlotAgent();

			// Clears leftover highlight and lock states from an earlier session before the lists
			// are rebuilt below.
			foreach (ButtonData dat in buttonsDataTraits)
			{
				dat.scrollingHighlighted = false;
				dat.scrollingHighlighted2 = false;
				dat.scrollingHighlighted3 = false;
				dat.highlightedSprite = solidObjectButton;
				dat.interactable = true;
			}

			foreach (ButtonData dat in buttonsDataItems)
			{
				dat.scrollingHighlighted = false;
				dat.scrollingHighlighted2 = false;
				dat.scrollingHighlighted3 = false;
				dat.highlightedSprite = solidObjectButton;
				dat.interactable = true;
			}

			foreach (ButtonData dat in buttonsDataAbilities)
			{
				dat.scrollingHighlighted = false;
				dat.scrollingHighlighted2 = false;
				dat.scrollingHighlighted3 = false;
				dat.highlightedSprite = solidObjectButton;
				dat.interactable = true;
			}

			CreatePointTallyText();

			loadedCharacter = true;
		}

		// The sort button only applies to the scrolling lists, so it is hidden on the other tabs.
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

		// Puts focus back on the control remembered for the active tab, so a gamepad user returns
		// to the same place. Tabs with no case, such as Load, keep the current selection.
		if (agent.controllerType != "Keyboard")
		{
			switch (selectedSpace)
			{
				case "BasicDetails":
					agent.mainGUI.curSelected = curSelectedBasicDetails;
					break;
				case "Appearance":
					agent.mainGUI.curSelected = curSelectedAppearance;
					break;
				case "Attributes":
					agent.mainGUI.curSelected = curSelectedAttributes;
					break;
				case "Abilities":
					agent.mainGUI.curSelected = curSelectedAbilities;
					break;
				case "Traits":
					agent.mainGUI.curSelected = curSelectedTraits;
					break;
				case "Items":
					agent.mainGUI.curSelected = curSelectedItems;
					break;
			}
		}

		sortByText.text = gc.nameDB.GetName("SortByButton", "Interface");
		if (sortByName)
		{
			sortByButton.myText.text = gc.nameDB.GetName("SortByName", "Interface");
		}
		else
		{
			sortByButton.myText.text = gc.nameDB.GetName("SortByPointValue", "Interface");
		}
		titleText.text = gc.nameDB.GetName("CharacterCreation", "Interface");
		loadMenuTitleText.text = gc.nameDB.GetName("LoadCharacterTitle", "Interface");
		// Each attribute label shows a fixed point cost of 2 in orange rich text.
		attributesMenu.Find("Endurance").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Endurance", "Interface") + " | <color=orange>" + 2 + "</color>";
		attributesMenu.Find("Speed").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Speed", "Interface") + " | <color=orange>" + 2 + "</color>";
		attributesMenu.Find("Strength").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Strength", "Interface") + " | <color=orange>" + 2 + "</color>";
		attributesMenu.Find("Accuracy").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Accuracy", "Interface") + " | <color=orange>" + 2 + "</color>";

		enduranceTextAmount.text = string.Empty + (endurance + 1);
		speedTextAmount.text = string.Empty + (speed + 1);
		strengthTextAmount.text = string.Empty + (strength + 1);
		accuracyTextAmount.text = string.Empty + (accuracy + 1);

		basicDetails.Find("CharacterName").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("CharacterName", "Interface");
		basicDetails.Find("CharacterDescription").Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("CharacterDescription", "Interface");
		appearance.Find("ImportBodyInstructions").GetComponent<Text>().text = gc.nameDB.GetName("ImportBodyText", "Interface");
		// On console builds the body-import instructions are hidden.
		if (gc.consoleVersion)
		{
			appearance.Find("ImportBodyInstructions").gameObject.SetActive(false);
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

		// The point budget and the trait and item limits are set again on each open, so values
		// loaded with a character do not carry over.
		totalPoints = 20;
		traitLimit = 8;
		itemLimit = 8;

		characterNameField.transform.Find("Placeholder").GetComponent<Text>().text = "(" + gc.nameDB.GetName("Required", "Interface") + ")";
		descriptionField.transform.Find("Placeholder").GetComponent<Text>().text = "(" + gc.nameDB.GetName("Optional", "Interface") + ")";

		CreatePointTallyText();

		// JustOpenedYield presumably clears justOpened a frame later. It is started here so input
		// arriving in the same frame as the open sees justOpened as true.
		StartCoroutine(JustOpenedYield());

		detailsTextTraits.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 779.0f);
		detailsTextTraits.GetComponent<RectTransform>().localPosition = new Vector2(0, -84);
		detailsTextItems.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 473.0f);
		detailsTextItems.GetComponent<RectTransform>().localPosition = new Vector2(0, -8);

		detailsTextAbilities.GetComponent<RectTransform>().sizeDelta = new Vector2(557.3f, 473.0f);
		detailsTextAbilities.GetComponent<RectTransform>().localPosition = new Vector2(0, -8);

		titleText.color = Color.white;

		// Each count comes from the Unlock totals, and SortUnlocks fills the matching list. The
		// lists are cleared first because SortUnlocks appends to them.
		numButtonsItems = Unlock.itemCountCharacterCreation;
		listUnlocksItems.Clear();
		SortUnlocks(gc.sessionDataBig.itemUnlocksCharacterCreation, "Item");

		numButtonsTraits = Unlock.traitCountCharacterCreation;
		listUnlocksTraits.Clear();
		SortUnlocks(gc.sessionDataBig.traitUnlocksCharacterCreation, "Trait");

		numButtonsAbilities = Unlock.abilityCount;
		listUnlocksAbilities.Clear();
		SortUnlocks(gc.sessionDataBig.abilityUnlocks, "Ability");

		// A scroll bar is shown only when there are more rows than fit on screen. For example,
		// with 12 rows on screen, 10 traits hides the bar and 30 shows it.
		if (numButtonsTraits <= numButtonsOnScreen)
		{
			scrollBarTraits.gameObject.SetActive(false);
		}
		else
		{
			scrollBarTraits.gameObject.SetActive(true);
		}

		if (numButtonsItems <= numButtonsOnScreen)
		{
			scrollBarItems.gameObject.SetActive(false);
		}
		else
		{
			scrollBarItems.gameObject.SetActive(true);
		}

		if (numButtonsAbilities <= numButtonsOnScreen)
		{
			scrollBarAbilities.gameObject.SetActive(false);
		}
		else
		{
			scrollBarAbilities.gameObject.SetActive(true);
		}

		// Old rows are marked inactive and reset before the list is cleared, so any cell view
		// still holding one stops drawing it.
		foreach (ButtonData dat in buttonsDataTraits)
		{
			dat.isActive = false;
			dat.scrollingHighlighted = false;
			dat.scrollingHighlighted2 = false;
			dat.scrollingHighlighted3 = false;
			dat.highlightedSprite = solidObjectButton;
			dat.interactable = true;
		}
		buttonsDataTraits.Clear();
		detailsTitleTraits.text = string.Empty;
		detailsTextTraits.text = string.Empty;
		detailsImageTraits.gameObject.SetActive(false);

		// Traits and items reserve one row more than the count, matching their n + 1 row loops
		// below. For example, 30 traits with a yOffset of 50 gives (30 + 1) * 50 = 1550. Abilities
		// use n * yOffset.
		totalSizeTraits = (numButtonsTraits + 1f) * yOffset;
		RectTransform contentTraitsRect = contentTraits.GetComponent<RectTransform>();
		contentTraitsRect.sizeDelta = new Vector2(contentTraitsRect.rect.width, totalSizeTraits);

		foreach (ButtonData dat in buttonsDataItems)
		{
			dat.isActive = false;
			dat.scrollingHighlighted = false;
			dat.scrollingHighlighted2 = false;
			dat.scrollingHighlighted3 = false;
			dat.highlightedSprite = solidObjectButton;
			dat.interactable = true;
		}
		buttonsDataItems.Clear();
		detailsTitleItems.text = string.Empty;
		detailsTextItems.text = string.Empty;
		detailsImageItems.gameObject.SetActive(false);

		totalSizeItems = (numButtonsItems + 1f) * yOffset;
		RectTransform contentItemsRect = contentItems.GetComponent<RectTransform>();
		contentItemsRect.sizeDelta = new Vector2(contentItemsRect.rect.width, totalSizeItems);

		foreach (ButtonData dat in buttonsDataAbilities)
		{
			dat.isActive = false;
			dat.scrollingHighlighted = false;
			dat.scrollingHighlighted2 = false;
			dat.scrollingHighlighted3 = false;
			dat.highlightedSprite = solidObjectButton;
			dat.interactable = true;
		}
		buttonsDataAbilities.Clear();
		detailsTitleAbilities.text = string.Empty;
		detailsTextAbilities.text = string.Empty;
		detailsImageAbilities.gameObject.SetActive(false);

		totalSizeAbilities = numButtonsAbilities * yOffset;
		RectTransform contentAbilitiesRect = contentAbilities.GetComponent<RectTransform>();
		contentAbilitiesRect.sizeDelta = new Vector2(contentAbilitiesRect.rect.width, totalSizeAbilities);

		detailsTitleLoad.text = string.Empty;
		detailsTextLoad.text = string.Empty;
		detailsImageLoad.gameObject.SetActive(false);

		// Twitch voting is reset here: the countdown uses the session's vote duration, and 20 vote
		// slots are cleared.
		SetInstructionText();

		twitchCountdownLimit = gc.sessionDataBig.twitchVoteDuration;
		twitchButtonNum = 0;
		gc.twitchFunctions.voteCount = new int[20];

		timeOnMenu = 0;

		canPressButtons = true;
		GetComponent<CanvasGroup>().blocksRaycasts = true;

		// needSave must be false before the row loops, so only unlocks that SetupItems changes
		// during this open cause a save.
		needSave = false;

		smallTraitList.Clear();
		smallRewardList.Clear();
		smallLevelFeelingList.Clear();

		float y = -(yOffset / 2f);
		RectTransform contentLoadRect = contentLoad.GetComponent<RectTransform>();
		contentLoadRect.sizeDelta = new Vector2(contentLoadRect.rect.width, totalSizeLoad);

		// StartCoroutine runs MakeButtonsVisible only up to its first yield, so the rest of it
		// runs next frame, after the try block below has refreshed the scrollers.
		StartCoroutine(MakeButtonsVisible());

		// The loop runs numButtonsTraits + 1 times, so SortUnlocks must have put at least that
		// many entries in listUnlocksTraits. The setup call then fills in the text and highlight
		// state, overwriting the defaults set here.
		for (int i = 0; i < numButtonsTraits + 1; i++)
		{
			ButtonData buttonData = new ButtonData();
			buttonData.isActive = true;
			buttonData.mainGUI = agent.mainGUI;
			buttonData.worldSpaceGUI = agent.worldSpaceGUI;
			buttonData.characterCreation = this;
			buttonData.resizeTextForBestFit = true;

			buttonData.scrollingButtonNum = i;
			buttonData.agent = agent;
			buttonData.scrollingButtonUnlock = null;
			buttonData.scrollingButtonItem = null;
			buttonData.scrollingButtonTrait = null;
			buttonData.scrollingButtonAgentName = string.Empty;
			buttonData.scrollingButtonLevelFeeling = string.Empty;
			buttonData.canvasGroupAlpha = 1;
			buttonData.menuType = "Traits";

			buttonsDataTraits.Add(buttonData);
			y -= yOffset;

			SetupTraits(buttonData, listUnlocksTraits[i]);
		}

		y = -(yOffset / 2f);
		// Same as the trait loop: numButtonsItems + 1 rows, each read from listUnlocksItems by
		// index.
		for (int i = 0; i < numButtonsItems + 1; i++)
		{
			ButtonData buttonData = new ButtonData();
			buttonData.isActive = true;
			buttonData.mainGUI = agent.mainGUI;
			buttonData.worldSpaceGUI = agent.worldSpaceGUI;
			buttonData.characterCreation = this;
			buttonData.resizeTextForBestFit = true;

			buttonData.scrollingButtonNum = i;
			buttonData.agent = agent;
			buttonData.scrollingButtonUnlock = null;
			buttonData.scrollingButtonItem = null;
			buttonData.scrollingButtonTrait = null;
			buttonData.scrollingButtonAgentName = string.Empty;
			buttonData.scrollingButtonLevelFeeling = string.Empty;
			buttonData.canvasGroupAlpha = 1;
			buttonData.menuType = "Items";

			buttonsDataItems.Add(buttonData);
			y -= yOffset;

			SetupItems(buttonData, listUnlocksItems[i]);
		}

		y = -(yOffset / 2f);
		// Abilities build exactly numButtonsAbilities rows, with no extra row.
		for (int i = 0; i < numButtonsAbilities; i++)
		{
			ButtonData buttonData = new ButtonData();
			buttonData.isActive = true;
			buttonData.mainGUI = agent.mainGUI;
			buttonData.worldSpaceGUI = agent.worldSpaceGUI;
			buttonData.characterCreation = this;
			buttonData.resizeTextForBestFit = true;

			buttonData.scrollingButtonNum = i;
			buttonData.agent = agent;
			buttonData.scrollingButtonUnlock = null;
			buttonData.scrollingButtonItem = null;
			buttonData.scrollingButtonTrait = null;
			buttonData.scrollingButtonAgentName = string.Empty;
			buttonData.scrollingButtonLevelFeeling = string.Empty;
			buttonData.canvasGroupAlpha = 1;
			buttonData.menuType = "Abilities";

			buttonsDataAbilities.Add(buttonData);
			y -= yOffset;

			SetupAbilities(buttonData, listUnlocksAbilities[i]);
		}

		// Set by SetupItems when a prerequisite check makes an unlock newly available. Saving once
		// here covers every change made during this open.
		if (needSave)
		{
			gc.unlocks.SaveUnlockData(true);
		}

		scrollBarLoad.value = 1f;
		foreach (ButtonData dat in buttonsDataTraits)
		{
			dat.canvasGroupAlpha = 1;
		}
		foreach (ButtonData dat in buttonsDataItems)
		{
			dat.canvasGroupAlpha = 1;
		}
		foreach (ButtonData dat in buttonsDataAbilities)
		{
			dat.canvasGroupAlpha = 1;
		}
		// reactivating is true unless this open came from the sort button. In that case each
		// submenu is switched on only for its refresh and then hidden again, since the scroller
		// refreshes while its menu is active. Any exception skips the rest of the block without a
		// message, so later menus may be left unrefreshed.
		try
		{
			refreshing = true;
			bool reactivating = false;
			if (!justPressedSortBy)
			{
				reactivating = true;
			}

			if (reactivating)
			{
				traitsMenu.gameObject.SetActive(true);
			}
			// After a sort only the visible cells are redrawn. Otherwise RefreshMenuData reloads
			// the whole data set.
			if (justPressedSortBy)
			{
				scrollerControllerTraits.myScroller.RefreshActiveCellViews();
			}
			else
			{
				scrollerControllerTraits.RefreshMenuData();
			}


			if (usingEfficientScroller)
			{
				// The list scrolls back to the top unless the sort button was pressed while this
				// tab was showing, which keeps the user's place. Gamepad focus then goes to the
				// first cell, if there is one.
				if (!justPressedSortBy || selectedSpace != "Traits")
				{
					scrollBarTraits.value = 1f;
					if (agent.controllerType == "Gamepad" && buttonsDataTraits.Count > 0)
					{
						agent.mainGUI.curSelected = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
						agent.mainGUI.curSelectedChild = 0;
					}
				}
			}

			if (reactivating)
			{
				traitsMenu.gameObject.SetActive(false);
			}

			if (reactivating)
			{
				itemsMenu.gameObject.SetActive(true);
			}
			if (justPressedSortBy)
			{
				scrollerControllerItems.myScroller.RefreshActiveCellViews();
			}
			else
			{
				scrollerControllerItems.RefreshMenuData();
			}

			if (usingEfficientScroller)
			{
				if (!justPressedSortBy || selectedSpace != "Items")
				{
					scrollBarItems.value = 1f;
					if (agent.controllerType == "Gamepad" && buttonsDataItems.Count > 0)
					{
						agent.mainGUI.curSelected = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
						agent.mainGUI.curSelectedChild = 0;
					}
				}
			}

			if (reactivating)
			{
				itemsMenu.gameObject.SetActive(false);
			}

			if (reactivating)
			{
				abilitiesMenu.gameObject.SetActive(true);
			}
			if (justPressedSortBy)
			{
				scrollerControllerAbilities.myScroller.RefreshActiveCellViews();
			}
			else
			{
				scrollerControllerAbilities.RefreshMenuData();
			}

			if (usingEfficientScroller)
			{
				if (!justPressedSortBy || selectedSpace != "Abilities")
				{
					scrollBarAbilities.value = 1f;
					if (agent.controllerType == "Gamepad" && buttonsDataAbilities.Count > 0)
					{
						agent.mainGUI.curSelected = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(0).GetComponent<Selectable>();
						agent.mainGUI.curSelectedChild = 0;
					}
				}
			}

			if (reactivating)
			{
				abilitiesMenu.gameObject.SetActive(false);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// The one-frame wait gives the scrollers time to create their cell views, so
	/// GetCellViewAtDataIndex can return the visible cells.
	/// </summary>
	public IEnumerator MakeButtonsVisible()
	{
		yield return null;
		foreach (ButtonData dat in buttonsDataTraits)
		{
			dat.canvasGroupAlpha = 1;
		}
		foreach (ButtonData dat in buttonsDataItems)
		{
			dat.canvasGroupAlpha = 1;
		}
		foreach (ButtonData dat in buttonsDataAbilities)
		{
			dat.canvasGroupAlpha = 1;
		}

		if (usingEfficientScroller)
		{
			// Stores a default focus target for each tab: the first control of each fixed panel
			// and the first visible cell of each list. After a sort, only the active list's target
			// is replaced.
			if (agent.controllerType != "Keyboard")
			{
				curSelectedBasicDetails = characterName.GetComponent<Selectable>();
				curSelectedAppearance = bodyTypeButton.GetComponent<Selectable>();
				curSelectedAttributes = enduranceButton.GetComponent<Selectable>();

				int posTraits = scrollerControllerTraits.myScroller.StartCellViewIndex;
				int posItems = scrollerControllerItems.myScroller.StartCellViewIndex;
				int posAbilities = scrollerControllerAbilities.myScroller.StartCellViewIndex;

				if (!justPressedSortBy || selectedSpace == "Traits")
				{
					scrollBarTraits.value = 1f;
					curSelectedTraits = scrollerControllerTraits.myScroller.GetCellViewAtDataIndex(posTraits).GetComponent<Selectable>();
				}

				if (!justPressedSortBy || selectedSpace == "Items")
				{
					scrollBarItems.value = 1f;
					curSelectedItems = scrollerControllerItems.myScroller.GetCellViewAtDataIndex(posItems).GetComponent<Selectable>();
				}

				if (!justPressedSortBy || selectedSpace == "Abilities")
				{
					scrollBarAbilities.value = 1f;
					curSelectedAbilities = scrollerControllerAbilities.myScroller.GetCellViewAtDataIndex(posAbilities).GetComponent<Selectable>();
				}
			}

			openedAlready = true;
		}

		// On a gamepad, a list tab gets its stored cell as focus, while the fixed panels keep
		// their current focus. curSelectedChild is reset in every case.
		if (agent.controllerType == "Gamepad" && usingEfficientScroller)
		{
			switch (selectedSpace)
			{
				case "BasicDetails":
					break;
				case "Appearance":
					break;
				case "Attributes":
					break;
				case "Load":
					break;
				case "Traits":
					agent.mainGUI.curSelected = curSelectedTraits;
					break;
				case "Items":
					agent.mainGUI.curSelected = curSelectedItems;
					break;
				case "Abilities":
					agent.mainGUI.curSelected = curSelectedAbilities;
					break;
			}
			agent.mainGUI.curSelectedChild = 0;
		}
		// Clearing both flags ends this open. justPressedSortBy was read earlier in this frame by
		// OpenCharacterCreation, so it must be cleared only here, a frame later.
		refreshing = false;

		justPressedSortBy = false;
	}

	/// <summary>
	/// The load-list version of MakeButtonsVisible. It shows the saved-character rows and gives
	/// gamepad focus to the first visible one once the scroller has built its cells.
	/// </summary>
	public IEnumerator MakeButtonsVisible2()
	{
		yield return null;
		foreach (ButtonData dat in buttonsDataLoad)
		{
			dat.canvasGroupAlpha = 1;
		}

		int posLoad = scrollerControllerLoad.myScroller.StartCellViewIndex;
		scrollBarLoad.value = 1f;

		// An error while finding the cell leaves the current selection as it is, and the method
		// goes on to clear the flags.
		try
		{
			if (agent.controllerType == "Gamepad" && buttonsDataLoad.Count > 0)
			{
				agent.mainGUI.curSelected = scrollerControllerLoad.myScroller.GetCellViewAtDataIndex(posLoad).GetComponent<Selectable>();
			}
		}
		catch
		{
		}

		agent.mainGUI.curSelectedChild = 0;

		refreshing = false;
	}

	/// <summary>
	/// Chooses one of four looks for an item row: locked ("?????", red), known but not unlocked
	/// (name in red), already chosen for this character (selected sprite), or available (plain).
	/// Along the way it may mark the unlock as newly available.
	/// </summary>
	public void SetupItems(ButtonData myButtonData, Unlock myUnlock)
	{
		myButtonData.scrollingButtonType = myUnlock.unlockName;
		bool wasUnlocked = true;
		// Prerequisites are checked only for unlocks that are not yet nowAvailable. With no
		// prerequisites, wasUnlocked stays true and the unlock becomes available at once.
		if (!myUnlock.nowAvailable)
		{
			bool agentUnlocked = false;
			// Each prerequisite is checked in list order, and an Agent unlock overrides only the
			// prerequisites before it. For example, with [A, B] where A is an Agent unlock and B
			// is not an unlocked Item, the result is false after B.
			foreach (string unlockName in myUnlock.prerequisites)
			{
				if (!gc.unlocks.IsUnlocked(unlockName, "Item"))
				{
					wasUnlocked = false;
				}
				if (gc.unlocks.IsUnlocked(unlockName, "Agent"))
				{
					wasUnlocked = true;
					myUnlock.unlocked = true;
					agentUnlocked = true;
				}
			}

			// Only a plain item-prerequisite unlock is saved as nowAvailable. An Agent-based
			// unlock sets unlocked on the object but does not request a save.
			if (wasUnlocked && !agentUnlocked)
			{
				myUnlock.nowAvailable = true;
				needSave = true;
			}
		}

		// Checked again apart from the loop above, because that loop runs only for unlocks that
		// are not yet available.
		bool hasAgentUnlock = false;
		foreach (string unlockName in myUnlock.prerequisites)
		{
			if (gc.unlocks.IsUnlocked(unlockName, "Agent"))
			{
				hasAgentUnlock = true;
			}
		}

		if (!wasUnlocked)
		{
			myButtonData.buttonText = "?????";
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (!myUnlock.unlocked && !hasAgentUnlock)
		{
			myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = true;
			myButtonData.highlightedSprite = solidObjectButtonRed;
			myButtonData.interactable = true;
		}
		else if (HasUnlock("Items", myButtonData.scrollingButtonType))
		{
			InvItem inv = new InvItem();
			inv.invItemName = myUnlock.unlockName;
			inv.SetupDetails(false);

			if (myUnlock.unlockName == "ClearAllItems")
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item");
			}
			else if (inv.rewardCount != 1 && !inv.isArmor && !inv.isArmorHead && inv.itemType != "WeaponMelee")
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " (" + inv.rewardCount + ") | <color=orange>" + myUnlock.cost3 + "</color>";
			}
			else
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " | <color=orange>" + myUnlock.cost3 + "</color>";
			}

			myButtonData.scrollingHighlighted = true;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = solidObjectButtonSelected;
		}
		else
		{
			InvItem inv = new InvItem();
			inv.invItemName = myUnlock.unlockName;
			inv.SetupDetails(false);

			if (myUnlock.unlockName == "ClearAllItems")
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item");
			}
			else if (inv.rewardCount != 1 && !inv.isArmor && !inv.isArmorHead && inv.itemType != "WeaponMelee")
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " (" + inv.rewardCount + ") | <color=orange>" + myUnlock.cost3 + "</color>";
			}
			else
			{
				myButtonData.buttonText = gc.nameDB.GetName(myUnlock.unlockName, "Item") + " | <color=orange>" + myUnlock.cost3 + "</color>";
			}

			myButtonData.scrollingHighlighted = false;
			myButtonData.scrollingHighlighted2 = false;
			myButtonData.scrollingHighlighted3 = false;
			myButtonData.highlightedSprite = solidObjectButton;
			myButtonData.interactable = true;
		}
		// The unlock is attached last, so the row's later clicks and details use the same Unlock
		// object whose flags may have changed above.
		myButtonData.scrollingButtonUnlock = myUnlock;
	}
}
