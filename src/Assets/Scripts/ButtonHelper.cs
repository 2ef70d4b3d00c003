/*
 * Drives one UI button that serves in several places: per-player object and inventory buttons,
 * scrolling-menu cells, character-creation and level-editor lists. Awake caches child components
 * and sprites and registers the instance with gc.buttonHelpersList. Start waits until
 * gc.gameEventsStarted and then runs RealStart, which finds the owning GUI and agent and swaps
 * sprites for players 2–4. Each frame DoUpdate picks a sprite from the selection state and
 * highlight flags, and routes input to PushButton or the menu handlers. In LateUpdate,
 * UpdateButtonSize widens buttons to the widest label recorded per player in the static
 * biggestSize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Works both as an EnhancedScroller cell, filled through RefreshCellView, and as a standalone
/// button; the pointer handlers act only for keyboard-controlled agents.
/// </summary>
public class ButtonHelper : EnhancedScrollerCellView, IPointerEnterHandler, IPointerExitHandler
{
	public GameController gc;
	/// <summary>
	/// Set by RealStart and never cleared here, so DoUpdate calls RealStart at most once on its
	/// own.
	/// </summary>
	private bool realStarted;
	/// <summary>
	/// Cleared by RealStartB, which makes the next LateUpdate run RealStart again once game events
	/// have started.
	/// </summary>
	private bool didRealStart;

	public GameResources gr;
	public Selectable selectable;
	public Button button;
	public MainGUI mainGUI;
	public WorldSpaceGUI worldSpaceGUI;
	public Agent agent;
	public Image image;
	public Text myText;
	public RectTransform buttonEdgesRect;
	public RectTransform buttonEdges2Rect;
	public RectTransform myRect;
	public RectTransform myTextRect;
	public Image buttonEdgesImage;
	public Image buttonEdges2Image;
	/// <summary>
	/// Static, so shared by every button; indexed by the agent's position in gc.playerAgentList,
	/// with four slots.
	/// </summary>
	public static float[] biggestSize;
	/// <summary>
	/// Set by UpdateButtonSize after resizing, so the next DoUpdate for that player resets the
	/// maximum to 0 and rebuilds it from current labels, letting buttons shrink as well as grow.
	/// </summary>
	public static bool[] revertBiggestSize;
	public bool isItemButton;
	public bool isScrollingMenuButton;
	/// <summary>
	/// When true, the next UpdateButtonSize resets the width source to 62, giving 62 * 0.5 + 50 =
	/// 81, then clears itself.
	/// </summary>
	public bool justOpened;

	public SaveCharacterData saveCharacterData;
	public ChunkData chunkData;

	public ScrollingMenu scrollingMenu;
	public CharacterCreation characterCreation;
	public int scrollingButtonNum;
	public string scrollingButtonType;
	public Unlock scrollingButtonUnlock;
	public InvItem scrollingButtonItem;
	public Trait scrollingButtonTrait;
	public string scrollingButtonAgentName;
	public string scrollingButtonLevelFeeling;
	/// <summary>
	/// The four highlight flags are tested in order 1 to 4, so the first true flag decides the
	/// sprite.
	/// </summary>
	public bool scrollingHighlighted;
	public bool scrollingHighlighted2;
	public bool scrollingHighlighted3;
	public bool scrollingHighlighted4;

	/// <summary>
	/// Unsuffixed sprites are shown while this button is the agent's current selection; the "2"
	/// variants are shown otherwise.
	/// </summary>
	public Sprite solidObjectButton;
	public Sprite solidObjectButton2;
	public Sprite solidObjectButton3;
	public Sprite solidObjectButton4;
	public Sprite solidObjectButtonSelected;
	public Sprite solidObjectButtonSelected2;
	public Sprite solidObjectButtonLocked;
	public Sprite solidObjectButtonLocked2;
	public Sprite solidObjectButtonRed;
	public Sprite solidObjectButtonRed2;
	public Sprite solidObjectButtonGrey;
	public Sprite solidObjectButtonGrey2;

	public Sprite edgesNoTop;
	public Sprite edgesNoTopOrBottom;
	public Sprite edgesNoBottom;

	public Canvas canvas;
	public bool hasCanvas;

	public string menuType;

	private void Awake ()
	{
		// Requires GameController.gameController to be assigned before this Awake runs.
		gc = GameController.gameController;
		gr = gc.gameResources;
		// The canvas is searched on this object, then on its grandparent; hasCanvas lets DoUpdate
		// and LateUpdate skip all work while that canvas is disabled.
		canvas = GetComponent<Canvas> ();
		if (canvas == null && transform.parent != null && transform.parent.transform.parent != null)
		{
			canvas = transform.parent.transform.parent.GetComponent<Canvas> ();
		}
		if (canvas != null)
		{
			hasCanvas = true;
		}

		selectable = GetComponent<Selectable> ();
		button = GetComponent<Button> ();

		image = GetComponent<Image> ();
		// Children "Text" and "ButtonEdges" must exist, because Find returns null and the chained
		// GetComponent call would throw; "ButtonEdges2" is optional.
		myText = transform.Find ("Text").GetComponent<Text> ();
		myRect = GetComponent<RectTransform> ();
		myTextRect = myText.GetComponent<RectTransform> ();
		buttonEdgesRect = transform.Find ("ButtonEdges").GetComponent<RectTransform> ();
		if (transform.Find ("ButtonEdges2")) {
			buttonEdges2Rect = transform.Find ("ButtonEdges2").GetComponent<RectTransform> ();
			buttonEdges2Image = transform.Find ("ButtonEdges2").GetComponent<Image> ();
		} else {
			buttonEdges2Rect = null;
			buttonEdges2Image = null;
		}
		buttonEdgesImage = transform.Find ("ButtonEdges").GetComponent<Image> ();

		// Sprites come from fixed gr.gui indices; RealStart may replace the first two for players
		// 2–4.
		solidObjectButton = gr.gui [17];
		solidObjectButton2 = gr.gui [18];
		solidObjectButtonSelected = gr.gui [29];
		solidObjectButtonSelected2 = gr.gui [30];
		solidObjectButtonLocked = gr.gui [22];
		solidObjectButtonLocked2 = gr.gui [23];
		solidObjectButtonRed = gr.gui [27];
		solidObjectButtonRed2 = gr.gui [28];
		solidObjectButtonGrey = gr.gui [51];
		solidObjectButtonGrey2 = gr.gui [52];
		edgesNoTop = gr.gui [36];
		edgesNoTopOrBottom = gr.gui [37];
		edgesNoBottom = gr.gui [34];

		biggestSize = new float[4];
		revertBiggestSize = new bool[4];
		gc.buttonHelpersList.Add (this);
	}

	private void Start ()
	{
		StartCoroutine (YieldUntilMultStart ());
	}

	private IEnumerator YieldUntilMultStart ()
	{
		// Polls once per frame until the controller reports that game events have started.
		while (!gc.gameEventsStarted) {
			yield return null;
		}
		RealStart ();
	}

	public void RealStart ()
	{
		realStarted = true;
		didRealStart = true;
		if (gc.changeFont) {
			gc.SetFont (myText);
		}
		// Item buttons stop here after the font setup, so they skip the GUI lookup, the agent
		// lookup and the per-player sprites.
		if (name.Contains ("ItemButton")) {
			return;
		}
		if (mainGUI == null) {
			mainGUI = transform.parent.GetComponentInParent<MainGUI> ();
		}
		if (worldSpaceGUI == null) {
			worldSpaceGUI = transform.parent.GetComponentInParent<WorldSpaceGUI> ();
		}
		if (worldSpaceGUI == null) {
			// Fallback when no WorldSpaceGUI ancestor exists: the name of the fourth ancestor
			// selects a player's worldSpaceGUI, so this needs four levels of parents; any other
			// name leaves it null.
			string text = transform.parent.transform.parent.transform.parent.transform.parent.name;
			if (text == "WorldSpaceGUIP1") {
				worldSpaceGUI = gc.playerAgent.worldSpaceGUI;
			} else if (text == "WorldSpaceGUIP2") {
				worldSpaceGUI = gc.playerAgent2.worldSpaceGUI;
			} else if (text == "WorldSpaceGUIP3") {
				worldSpaceGUI = gc.playerAgent3.worldSpaceGUI;
			} else if (text == "WorldSpaceGUIP4") {
				worldSpaceGUI = gc.playerAgent4.worldSpaceGUI;
			}
		}
		if (name.Contains ("ItemButton")) {
			isItemButton = true;
		}
		// If reading mainGUI.agent throws, for example because no MainGUI ancestor was found, the
		// agent comes from worldSpaceGUI instead.
		try {
			agent = mainGUI.agent;
		} catch {
			agent = worldSpaceGUI.agent;
		}
		// Only plain buttons in coop or four-player mode are recoloured, and only for players 2–4;
		// player 1 keeps the sprites from Awake.
		if (!name.Contains ("Scrolling") && !name.Contains ("CharacterCreation")) {
			if (gc.coopMode || gc.fourPlayerMode) {
				if (agent.isPlayer == 2) {
					solidObjectButton = gr.gui [24];
					solidObjectButton2 = gr.gui [19];
					buttonEdgesImage.color = new Color32 (0, 195, 33, 255);
					if (buttonEdges2Image != null) {
						buttonEdges2Image.color = new Color32 (0, 203, 26, 255);
					}
				} else if (agent.isPlayer == 3) {
					solidObjectButton = gr.gui [25];
					solidObjectButton2 = gr.gui [20];
					buttonEdgesImage.color = new Color32 (195, 0, 190, 255);
					if (buttonEdges2Image != null) {
						buttonEdges2Image.color = new Color32 (183, 0, 203, 255);
					}
				} else if (agent.isPlayer == 4) {
					solidObjectButton = gr.gui [26];
					solidObjectButton2 = gr.gui [21];
					buttonEdgesImage.color = new Color32 (203, 155, 0, 255);
					if (buttonEdges2Image != null) {
						buttonEdges2Image.color = new Color32 (195, 157, 0, 255);
					}
				}
			}
		}
	}

	public void RealStartB ()
	{
		didRealStart = false;
	}

	/// <summary>
	/// Mouse entry point. In coop mode the press goes through when the left mouse button is
	/// released or rewired player 1 did not press UISubmit this frame; four-player mode checks
	/// rewired players 1–3 the same way.
	/// </summary>
	public void PressedScrollingMenuButtonMouse ()
	{
		if (gc.coopMode) {
			if (Input.GetMouseButtonUp (0) || !gc.playerControl.rewiredPlayer [1].GetButtonDown ("UISubmit")) {
				PressedScrollingMenuButton ();
			}
		} else if (gc.fourPlayerMode) {
			if (Input.GetMouseButtonUp (0) || !gc.playerControl.rewiredPlayer [1].GetButtonDown ("UISubmit") && !gc.playerControl.rewiredPlayer [2].GetButtonDown ("UISubmit") && !gc.playerControl.rewiredPlayer [3].GetButtonDown ("UISubmit")) {
				PressedScrollingMenuButton ();
			}
		} else {
			PressedScrollingMenuButton ();
		}
	}

	/// <summary>
	/// Dispatch priority is scrolling menu, then level editor, then character creation. For about
	/// 0.75 s after a menu opens, presses are ignored unless time is paused (timeScale 0).
	/// </summary>
	public void PressedScrollingMenuButton ()
	{
		if (scrollingMenu != null) {
			if (scrollingMenu.timeOnMenu > 0.75f || Time.timeScale == 0) {
				if (scrollingMenu.canPressButtons) {
					scrollingMenu.PushedButton (this);
				}
			}
		} else if (gc.levelEditing) {
			gc.levelEditor.PressedChunkButton (this);
		} else {
			PressedCharacterCreationButton ();
		}
	}

	public void PressedCharacterCreationButton ()
	{
		// Assumes characterCreation is set, since this is also the fallback branch of
		// PressedScrollingMenuButton.
		if (characterCreation.timeOnMenu > 0.75f || Time.timeScale == 0) {
			if (characterCreation.canPressButtons) {
				characterCreation.PushedButton (this);
			}
		}
	}

	/// <summary>
	/// Maps the GameObject name to a slot number. Item buttons go to mainGUI.invInterface and
	/// object buttons to the agent's worldSpaceGUI; unknown names do nothing. QuestActionButton
	/// needs a QuestSlot on the parent.
	/// </summary>
	public void PushButton ()
	{
		switch (name) {
		case "ItemButton1":
			mainGUI.invInterface.PressedItemButton (1);
			break;
		case "ItemButton2":
			mainGUI.invInterface.PressedItemButton (2);
			break;
		case "ItemButton3":
			mainGUI.invInterface.PressedItemButton (3);
			break;
		case "ItemButton4":
			mainGUI.invInterface.PressedItemButton (4);
			break;
		case "ObjectButton1":
			agent.worldSpaceGUI.PressedButton (1);
			break;
		case "ObjectButton2":
			agent.worldSpaceGUI.PressedButton (2);
			break;
		case "ObjectButton3":
			agent.worldSpaceGUI.PressedButton (3);
			break;
		case "ObjectButton4":
			agent.worldSpaceGUI.PressedButton (4);
			break;
		case "ObjectButton5":
			agent.worldSpaceGUI.PressedButton (5);
			break;
		case "ObjectButton6":
			agent.worldSpaceGUI.PressedButton (6);
			break;
		case "ObjectButton7":
			agent.worldSpaceGUI.PressedButton (7);
			break;
		case "ObjectButton8":
			agent.worldSpaceGUI.PressedButton (8);
			break;
		case "ObjectButton9":
			agent.worldSpaceGUI.PressedButton (9);
			break;
		case "ObjectButton10":
			agent.worldSpaceGUI.PressedButton (10);
			break;
		case "ObjectButton11":
			agent.worldSpaceGUI.PressedButton (11);
			break;
		case "ObjectButton12":
			agent.worldSpaceGUI.PressedButton (12);
			break;
		case "TakeAllButton":
			agent.worldSpaceGUI.TakeAllFromChest ();
			break;
		case "QuestActionButton":
			transform.parent.GetComponent<QuestSlot> ().PushedButton ();
			break;
		default:
			break;
		}
	}

	public void OnPointerEnter (PointerEventData data)
	{
		// Controller agents get EnteredSlot from DoUpdate while this button is selected, so hover
		// only matters for keyboard agents.
		if (agent.controllerType == "Keyboard") {
			EnteredSlot ();
		}
	}

	public void OnPointerExit (PointerEventData data)
	{
		if (agent.controllerType == "Keyboard") {
			ExitSlot ();
		}
	}

	public void EnteredSlot ()
	{
		// Details go to the scrolling menu first, then to character creation; otherwise a tooltip
		// keyed by this button's name is shown, but only if the current interaction object enables
		// button tooltips.
		if (scrollingMenu != null) {
			scrollingMenu.ShowDetails (this);
		} else if (characterCreation != null) {
			characterCreation.ShowDetails (this);
		} else if (agent.interactionHelper.interactionObjectReal != null && agent.interactionHelper.interactionObjectReal.buttonsHaveTooltips) {
			agent.mainGUI.invInterface.ShowTooltip (new Vector3 (0f, 0f, 0f), (InvSlot)null, name);
		}
	}

	public void ExitSlot ()
	{
		agent.mainGUI.invInterface.HideTooltip ();
	}

	private void Update ()
	{
		DoUpdate (false);
	}

	/// <summary>
	/// onlySetImages is true when called from RefreshContent: sprites are refreshed, but
	/// EnteredSlot and button presses are skipped.
	/// </summary>
	private void DoUpdate (bool onlySetImages)
	{
		if (hasCanvas && !canvas.enabled) {
			return;
		}
		// Before startup or loading completes, everything is skipped unless character creation is
		// open, so its buttons work early; RealStart then runs on demand.
		if (!gc.gameEventsStarted || !realStarted || !gc.loadComplete) {
			if (!gc.mainGUI.openedCharacterCreation) {
				return;
			}
		}
		if (!realStarted) {
			RealStart ();
		}
		// Every plain button raises its player's shared maximum label width during Update. For
		// labels of 80, 120 and 100, biggestSize ends at 120 before LateUpdate sizes the buttons.
		float width = myTextRect.rect.width;
		if (!isItemButton && !isScrollingMenuButton) {
			for (int i = 0; i < gc.playerAgentList.Count; i++) {
				if (agent == gc.playerAgentList [i] && agent.localPlayer) {
					if (revertBiggestSize [i]) {
						revertBiggestSize [i] = false;
						biggestSize [i] = 0f;
					}
					if (width > biggestSize [i]) {
						biggestSize [i] = width;
					}
				}
			}
		}
		// The sprite depends on three cases: this button is selected (unsuffixed sprites), another
		// is selected, or nothing is selected (both use the "2" variants).
		if (agent.mainGUI.curSelected != null) {
			if (agent.mainGUI.curSelected == selectable) {
				if (!scrollingHighlighted && !scrollingHighlighted2 && !scrollingHighlighted3 && !scrollingHighlighted4 && button.interactable) {
					image.sprite = solidObjectButton;
				} else if (scrollingHighlighted) {
					image.sprite = solidObjectButtonSelected;
				} else if (scrollingHighlighted2) {
					image.sprite = solidObjectButtonLocked;
				} else if (scrollingHighlighted3) {
					image.sprite = solidObjectButtonRed;
				} else if (scrollingHighlighted4) {
					image.sprite = solidObjectButtonGrey;
				} else {
					image.color = new Color32 (90, 0, 0, 192);
				}
				if (!onlySetImages) {
					string text = string.Empty;
					if (agent.isPlayer != 1) {
						text = text + agent.isPlayer;
					}
					if (agent.controllerType != "Keyboard") {
						EnteredSlot ();
					}
					// The interact action is looked up per player through interactStr[isPlayer -
					// 1], so isPlayer must start at 1. Presses are blocked while player 1's quest
					// sheet is open or the menu GUI is showing.
					if (gc.playerControl.pressButtonDown (gc.playerControl.interactStr [agent.isPlayer - 1], agent) && !GameController.gameController.playerAgent.mainGUI.questSheetScript.canvasEnabled && !gc.menuGUI.onMenu) {
						if (worldSpaceGUI != null) {
							// Object buttons ignore interact until the world-space GUI's
							// timeOnObjectButtons has counted down to zero or below.
							if (worldSpaceGUI.timeOnObjectButtons <= 0f) {
								PushButton ();
							}
						} else {
							PushButton ();
						}
					}
					// UISubmit only counts for non-keyboard agents and only reaches scrolling or
					// character-creation buttons that are interactable.
					if (gc.playerControl.pressButtonDown ("UISubmit", agent) && !GameController.gameController.playerAgent.mainGUI.questSheetScript.canvasEnabled && !gc.menuGUI.onMenu && agent.controllerType != "Keyboard") {
						if (scrollingMenu != null && button.interactable) {
							PressedScrollingMenuButton ();
						} else if (characterCreation != null && button.interactable && !gc.mainGUI.characterCreationScript.cantPressButtons) {
							PressedCharacterCreationButton ();
						}
					}
				}
			} else if (scrollingHighlighted) {
				image.sprite = solidObjectButtonSelected2;
			} else if (scrollingHighlighted2) {
				image.sprite = solidObjectButtonLocked2;
			} else if (scrollingHighlighted3) {
				image.sprite = solidObjectButtonRed2;
			} else if (scrollingHighlighted4) {
				image.sprite = solidObjectButtonGrey2;
			} else if (!button.interactable) {
				image.color = new Color32 (30, 0, 0, 192);
			} else {
				image.sprite = solidObjectButton2;
			}
		} else if (scrollingHighlighted) {
			image.sprite = solidObjectButtonSelected2;
		} else if (scrollingHighlighted2) {
			image.sprite = solidObjectButtonLocked2;
		} else if (scrollingHighlighted3) {
			image.sprite = solidObjectButtonRed2;
		} else if (scrollingHighlighted4) {
			image.sprite = solidObjectButtonGrey2;
		} else if (!button.interactable) {
			image.color = new Color32 (30, 0, 0, 192);
		} else {
			image.color = new Color32 (1, 0, 30, 192);
			image.sprite = solidObjectButton2;
		}
		image.color = new Color32 (255, 255, 255, 192);
	}

	/// <summary>
	/// Sizing applies only to world-space object buttons; scrolling, character-creation, item and
	/// quest buttons are left alone. Width is half the shared maximum plus 50, so 120 gives 110,
	/// and the edge rects copy that size.
	/// </summary>
	public void UpdateButtonSize ()
	{
		if (scrollingMenu == null && characterCreation == null && !isItemButton && !isScrollingMenuButton && name != "QuestActionButton") {
			for (int i = 0; i < gc.playerAgentList.Count; i++) {
				if (agent == gc.playerAgentList [i] && agent.localPlayer) {
					// TakeAllButton overwrites the shared maximum with its own label width before
					// resizing.
					if (name == "TakeAllButton") {
						biggestSize [i] = myTextRect.rect.width;
					}
					// A maximum above 2000 is treated as invalid and reset to 62, the same as on a
					// fresh open.
					if (biggestSize [i] > 2000f || justOpened) {
						biggestSize [i] = 62f;
						justOpened = false;
					}
					myRect.sizeDelta = new Vector2 (biggestSize [i] * 0.5f + 50f, myRect.sizeDelta.y);
					buttonEdgesRect.sizeDelta = myRect.sizeDelta;
					if (buttonEdges2Rect != null) {
						buttonEdges2Rect.sizeDelta = myRect.sizeDelta;
					}
					revertBiggestSize [i] = true;
				}
			}
		}
	}

	/// <summary>
	/// Called by EnhancedScroller with dataIndex. The current menuType picks the data list before
	/// RefreshContent overwrites it; unknown types leave the cell unchanged.
	/// </summary>
	public override void RefreshCellView ()
	{
		base.RefreshCellView ();
		switch (menuType) {
		case "ScrollingMenu":
			RefreshContent (scrollingMenu.buttonsData [dataIndex]);
			break;
		case "Load":
			RefreshContent (characterCreation.buttonsDataLoad [dataIndex]);
			break;
		case "Traits":
			RefreshContent (characterCreation.buttonsDataTraits [dataIndex]);
			break;
		case "Items":
			RefreshContent (characterCreation.buttonsDataItems [dataIndex]);
			break;
		case "Abilities":
			RefreshContent (characterCreation.buttonsDataAbilities [dataIndex]);
			break;
		case "LevelEditorLoad":
			RefreshContent (gc.levelEditor.buttonsDataLoad [dataIndex]);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Copies a ButtonData entry into this cell and marks it as a scrolling-menu button so
	/// UpdateButtonSize skips it. It then repaints at once through DoUpdate(true).
	/// </summary>
	public void RefreshContent (ButtonData myData)
	{
		menuType = myData.menuType;
		scrollingButtonType = myData.scrollingButtonType;
		gameObject.SetActive (myData.isActive);
		scrollingHighlighted = myData.scrollingHighlighted;
		scrollingHighlighted2 = myData.scrollingHighlighted2;
		scrollingHighlighted3 = myData.scrollingHighlighted3;
		scrollingHighlighted4 = myData.scrollingHighlighted4;
		button.interactable = myData.interactable;
		mainGUI = myData.mainGUI;
		worldSpaceGUI = myData.worldSpaceGUI;
		scrollingMenu = myData.scrollingMenu;
		isScrollingMenuButton = true;
		characterCreation = myData.characterCreation;
		canvas = myData.canvas;
		hasCanvas = myData.hasCanvas;
		myText.resizeTextForBestFit = myData.resizeTextForBestFit;
		scrollingButtonNum = myData.scrollingButtonNum;
		agent = myData.agent;
		scrollingButtonUnlock = myData.scrollingButtonUnlock;
		scrollingButtonItem = myData.scrollingButtonItem;
		scrollingButtonTrait = myData.scrollingButtonTrait;
		scrollingButtonAgentName = myData.scrollingButtonAgentName;
		scrollingButtonLevelFeeling = myData.scrollingButtonLevelFeeling;
		// Needs a CanvasGroup on this object.
		GetComponent<CanvasGroup> ().alpha = (float)myData.canvasGroupAlpha;
		myText.text = myData.buttonText;
		saveCharacterData = myData.saveCharacterData;
		chunkData = myData.chunkData;
		// A missing highlighted sprite is filled in on the shared ButtonData object itself, so
		// later refreshes reuse it.
		if (myData.highlightedSprite == null) {
			myData.highlightedSprite = gc.mainGUI.scrollingMenuScript.solidObjectButton;
		}
		// A new SpriteState replaces the whole state, so only the highlighted sprite is set and
		// the other states are cleared.
		SpriteState spriteState;
		spriteState = new SpriteState ();
		spriteState.highlightedSprite = myData.highlightedSprite;
		button.spriteState = spriteState;
		DoUpdate (true);
	}

	/// <summary>
	/// Runs after every Update in the frame, so all buttons have added their widths to biggestSize
	/// before any of them is resized.
	/// </summary>
	private void LateUpdate ()
	{
		if (hasCanvas && !canvas.enabled) {
			return;
		}
		if (gc.gameEventsStarted) {
			if (!realStarted || !didRealStart) {
				RealStart ();
			}
			UpdateButtonSize ();
		}
	}
}
