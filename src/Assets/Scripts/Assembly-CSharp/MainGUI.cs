using System;
using System.Collections;
using System.Collections.Generic;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Game controller; Awake fills it from the static GameController.gameController, so it is set
	/// before RealStart runs.
	/// </summary>
	public GameController gc;

	/// <summary>
	/// The player this GUI serves; RealStart and RealStartB fall back to gc.playerAgent when none
	/// was assigned.
	/// </summary>
	public Agent agent;

	public MenuGUI menuGUI;

	public InvInterface invInterface;

	public QuestNotification questNotification;

	public ProTip proTip;

	public GameObject inventory;

	public GameObject invContent;

	public GameObject toolbar;

	public Transform panelEdgesK;

	public GameObject characterSheet;

	public CharacterSheet characterSheetScript;

	public GameObject questSheet;

	public QuestSheet questSheetScript;

	public GameObject statsScreen;

	public StatsScreen statsScreenScript;

	public GameObject bigImage;

	public BigImage bigImageScript;

	public GameObject setSeed;

	public SetSeed setSeedScript;

	public GameObject bigMessage;

	public BigMessage bigMessageScript;

	public GameObject creditsList;

	public GameObject arcadeGUI;

	public ArcadeGUI arcadeGUIScript;

	public GameObject characterSelect;

	public CharacterSelect characterSelectScript;

	public GameObject scrollingMenu;

	public ScrollingMenu scrollingMenuScript;

	public GameObject scrollingMenuPersonal;

	public ScrollingMenu scrollingMenuPersonalScript;

	public GameObject characterCreation;

	public CharacterCreation characterCreationScript;

	public GameObject dialogueBox;

	public DialogueBox dialogueBoxScript;

	public GameObject fader;

	public GameObject fader2;

	public GameObject curtains;

	public GameObject skipCutscene;

	public GameObject controlMapper;

	public Transform controlMapperCanvas;

	public GameObject controlMapper2;

	public Transform controlMapper2Canvas;

	/// <summary>
	/// Item currently focused for pad navigation; findSelectable moves from it, and ShowInventory
	/// picks it from the last slot and player slot fields below.
	/// </summary>
	public Selectable curSelected;

	public Selectable previousCurSelectedCharSelect;

	public Selectable lastSelectedSlot;

	public Selectable lastSelectedPlayerSlot;

	public Selectable lastSelectedPlayerSlotChest;

	public Selectable lastSelectedChestSlot;

	public int curSelectedChild;

	/// <summary>
	/// Object that opened the use-on inventory; HideUseOnInventory uses it to relink or release
	/// that object.
	/// </summary>
	public GameObject lastUseObject;

	public InvItem targetItem;

	public PlayfieldObject targetObject;

	/// <summary>
	/// Slots checked when the inventory closes; any of Player, Chest or NPCChest type still under
	/// the pointer is told to exit.
	/// </summary>
	public List<InvSlot> AllSlots = new List<InvSlot>();

	/// <summary>
	/// Pointer event data built on the current EventSystem in Awake.
	/// </summary>
	public PointerEventData PED;

	public List<RaycastResult> HITS = new List<RaycastResult>();

	public bool uiAnims;

	/// <summary>
	/// Divides one second to get the close delay in HideInventory3: 10 gives 0.1 seconds.
	/// </summary>
	public float interfaceFadeSpeed = 10f;

	public bool interfaceAnimPlaying;

	public int interfaceAnimsPlaying;

	/// <summary>
	/// When true in four-player mode, RealStart hides the toolbar, and the toolbar methods also
	/// switch the mask edge objects for keyboard players.
	/// </summary>
	public bool fourPlayerNoToolbar;

	/// <summary>
	/// Makes RealStart start TimeIndependentUpdate and the analog direction coroutine only once,
	/// even if RealStart runs again.
	/// </summary>
	public bool startedMainGUICoroutines;

	public bool showingInterface;

	public bool showingTarget;

	/// <summary>
	/// When set, ShowInventory leaves the inventory target alone.
	/// </summary>
	public bool dontHideTarget;

	/// <summary>
	/// Set and cleared by the pointer enter and exit handlers below.
	/// </summary>
	public bool overInterface;

	public bool overNonClickableGUI;

	public bool preventClicks;

	public bool noInterfaceControl;

	public bool noInterfaceControlExternal;

	public bool noGameplayControl;

	public bool alreadyPressing;

	public bool alreadyPressing2;

	public bool closingMenu;

	public bool doingInitialCharacterSelect;

	/// <summary>
	/// Set by ShowUseOnInventory before it calls ShowInventory, so ShowInventory does not stop the
	/// interaction that opened the use-on inventory.
	/// </summary>
	public bool justOpenedUseOn;

	public bool justOpenedClosedMenuMult;

	public bool openedInventory;

	public bool openedCharacterSheet;

	public bool openedQuestSheet;

	public bool openedStatsScreen;

	public bool openedItemButtons;

	public bool openedBigImage;

	public bool openedSetSeed;

	public bool openedBigMessage;

	public bool openedCreditsList;

	public bool openedArcadeGUI;

	public bool openedCharacterSelect;

	public bool openedScrollingMenu;

	public bool openedScrollingMenuPersonal;

	public bool openedScrollingMenuPersonalSlow;

	public bool openedCharacterCreation;

	public bool openedDialogueBox;

	public bool openedMinimap;

	public bool openedOperatingBar;

	public bool openedExtraInfo;

	public bool justClosedInventory;

	public bool justClosedCharacterSheet;

	public bool justClosedQuestSheet;

	public bool justClosedItemButtons;

	public bool justClosedBigImage;

	public bool justClosedSetSeed;

	public bool justClosedBigMessage;

	public bool justClosedArcadeGUI;

	public bool justClosedCharacterSelect;

	public bool justClosedScrollingMenu;

	public bool justClosedScrollingMenuPersonal;

	public bool justClosedCharacterCreation;

	public bool justClosedDialogueBox;

	public bool justClosedMinimap;

	/// <summary>
	/// Sets up this GUI for its agent. Every panel starts hidden, and the arcade GUI stays up in
	/// four-player mode. Only player one's GUI looks up the two control mappers by name and hands
	/// them to menuGUI. On console the first mapper is deactivated and only the second is wired.
	/// </summary>
	public void RealStart()
	{
		if (this.agent == null)
		{
			this.agent = this.gc.playerAgent;
		}
		this.HideInventory();
		this.HideCharacterSheet();
		this.HideBigImage();
		this.HideSetSeed();
		this.HideBigMessage();
		this.HideCreditsList();
		if (!this.gc.fourPlayerMode)
		{
			this.HideArcadeGUI();
		}
		this.HideStatsScreen();
		this.HideCharacterSelect();
		this.HideScrollingMenu();
		this.HideScrollingMenuPersonal();
		this.HideCharacterCreation();
		this.HideDialogueBox();
		if (this.gc.fourPlayerMode && this.fourPlayerNoToolbar)
		{
			this.HideToolbar();
		}
		if (this.agent == this.gc.playerAgent)
		{
			this.controlMapper = GameObject.Find("ControlMapper");
			if (!this.gc.consoleVersion)
			{
				this.controlMapperCanvas = this.controlMapper.transform.Find("Canvas").transform;
				this.menuGUI.controlMapper = this.controlMapper.GetComponent<ControlMapper>();
				this.menuGUI.controlMapperCanvas = this.controlMapperCanvas;
			}
			else
			{
				this.controlMapper.gameObject.SetActive(false);
			}
			this.controlMapper2 = GameObject.Find("ControlMapper2");
			this.controlMapper2Canvas = this.controlMapper2.transform.Find("Canvas").transform;
			this.menuGUI.controlMapper2 = this.controlMapper2.GetComponent<ControlMapper>();
			this.menuGUI.controlMapper2Canvas = this.controlMapper2Canvas;
		}
		this.invInterface.HideItemButtons();
		this.invInterface.itemButtons.GetComponent<CanvasGroup>().alpha = 0f;
		this.invInterface.database.invInterface = this.invInterface;
		// For any controller other than the keyboard, these panels stop blocking raycasts, so
		// pointer hits do not land on them.
		if (this.agent.controllerTypeSpecific != "Keyboard")
		{
			this.inventory.GetComponent<CanvasGroup>().blocksRaycasts = false;
			this.characterSheet.GetComponent<CanvasGroup>().blocksRaycasts = false;
			this.bigImage.GetComponent<CanvasGroup>().blocksRaycasts = false;
			if (this.setSeed != null)
			{
				this.setSeed.GetComponent<CanvasGroup>().blocksRaycasts = false;
			}
			this.arcadeGUI.GetComponent<CanvasGroup>().blocksRaycasts = false;
			this.toolbar.GetComponent<CanvasGroup>().blocksRaycasts = false;
			this.invInterface.itemButtons.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
		// The analog coroutine gets a zero-based player index: isPlayer 1 becomes 0.
		if (!this.startedMainGUICoroutines)
		{
			base.StartCoroutine(this.TimeIndependentUpdate());
			base.StartCoroutine(this.gc.playerControl.analogNEWSUpdate(this.agent.isPlayer - 1));
			this.startedMainGUICoroutines = true;
		}
		// Start2 runs on every RealStart call and hides the quest sheet one frame later.
		base.StartCoroutine(this.Start2());
		this.targetItem = null;
		// The minimap starts open only with the AlwaysOn setting and one of these layouts: single
		// player; coop when split screen is on or the mode is not "Split"; or four-player with
		// split screen, the "Split" mode or three players. Otherwise it is closed with its hide
		// animation.
		if (this.gc.sessionDataBig.minimapSetting == "AlwaysOn" && ((!this.gc.coopMode && !this.gc.fourPlayerMode) || (this.gc.coopMode && (this.gc.splitScreen || this.gc.splitScreenMode != "Split")) || (this.gc.fourPlayerMode && (this.gc.splitScreen || this.gc.splitScreenModeFourPlayer == "Split" || this.gc.sessionDataBig.threePlayer))))
		{
			this.openedMinimap = true;
		}
		else
		{
			this.openedMinimap = false;
			base.StartCoroutine(this.HideInterfaceAnim("Minimap"));
		}
		// Without UI animations, panels are placed or scaled directly here instead of by the
		// animation coroutines.
		if (!this.uiAnims)
		{
			RectTransform component = this.GetInterfaceGO("QuestSheet").GetComponent<RectTransform>();
			component.anchoredPosition = new Vector3(component.anchoredPosition.x, 0f);
			// Inventory height: -107.3 for a keyboard player outside four-player, -7.3 for a
			// controller. In four-player, players 1 and 2 get 725 and players 3 and 4 get -7.3.
			component = this.GetInterfaceGO("Inventory").GetComponent<RectTransform>();
			if (!this.gc.fourPlayerMode)
			{
				if (this.agent.controllerType == "Keyboard")
				{
					component.anchoredPosition = new Vector3(component.anchoredPosition.x, -107.3f);
				}
				else
				{
					component.anchoredPosition = new Vector3(component.anchoredPosition.x, -7.3f);
				}
			}
			else if (this.agent.isPlayer == 1 || this.agent.isPlayer == 2)
			{
				component.anchoredPosition = new Vector3(component.anchoredPosition.x, 725f);
			}
			else if (this.agent.isPlayer == 3 || this.agent.isPlayer == 4)
			{
				component.anchoredPosition = new Vector3(component.anchoredPosition.x, -7.3f);
			}
			component = this.GetInterfaceGO("CharacterSheet").GetComponent<RectTransform>();
			// Players 1 and 3 put the character sheet at x = -750. Players 2 and 4 put it at 340,
			// or at 702 in four-player arcade mode.
			float x = 340f;
			if (this.gc.fourPlayerMode && this.gc.arcadeMode)
			{
				x = 702f;
			}
			if (this.agent == this.gc.playerAgent || this.agent == this.gc.playerAgent3)
			{
				component.anchoredPosition = new Vector3(-750f, component.anchoredPosition.y);
			}
			else if (this.agent == this.gc.playerAgent2 || this.agent == this.gc.playerAgent4)
			{
				component.anchoredPosition = new Vector3(x, component.anchoredPosition.y);
			}
			component = this.GetInterfaceGO("ScrollingMenuPersonal").GetComponent<RectTransform>();
			// The personal scrolling menu is drawn at three quarters size; every other panel
			// listed below is reset to unit scale.
			component.localScale = new Vector3(0.75f, 0.75f, 1f);
			component = this.GetInterfaceGO("CharacterSelect").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("StatsScreen").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("ItemButtons").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("BigImage").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("SetSeed").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("BigMessage").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("ScrollingMenu").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("CharacterCreation").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("Minimap").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("Chest").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("NPCChest").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("UseOn").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("ObjectButtons").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
			component = this.GetInterfaceGO("ObjectNameDisplay").GetComponent<RectTransform>();
			component.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Waits one frame, then hides the quest sheet, so the hide comes after the rest of RealStart
	/// has run.
	/// </summary>
	public IEnumerator Start2()
	{
		yield return null;
		this.HideQuestSheet();
		yield break;
	}

	/// <summary>
	/// Lighter setup: only the agent fallback and the database's link back to invInterface, without
	/// hiding panels or starting coroutines.
	/// </summary>
	public void RealStartB()
	{
		if (this.agent == null)
		{
			this.agent = this.gc.playerAgent;
		}
		this.invInterface.database.invInterface = this.invInterface;
	}

	public void OnPointerEnter(PointerEventData data)
	{
		this.overInterface = true;
	}

	public void OnPointerExit(PointerEventData data)
	{
		this.overInterface = false;
	}

	/// <summary>
	/// Closes each listed panel only if its opened flag is set, so no hide sound or animation fires
	/// for closed panels. The stats screen, credits, arcade GUI and dialogue box are not touched
	/// here.
	/// </summary>
	public void HideEverything()
	{
		if (this.openedInventory)
		{
			this.HideInventory();
		}
		if (this.openedCharacterSheet)
		{
			this.HideCharacterSheet();
		}
		if (this.openedQuestSheet)
		{
			this.HideQuestSheet();
		}
		if (this.openedBigImage)
		{
			this.HideBigImage();
		}
		if (this.openedSetSeed)
		{
			this.HideSetSeed();
		}
		if (this.openedBigMessage)
		{
			this.HideBigMessage();
		}
		if (this.openedCharacterSelect)
		{
			this.HideCharacterSelect();
		}
		if (this.openedScrollingMenu)
		{
			this.HideScrollingMenu();
		}
		if (this.openedScrollingMenuPersonal)
		{
			this.HideScrollingMenuPersonal();
		}
		if (this.openedCharacterCreation)
		{
			this.HideCharacterCreation();
		}
		this.showingInterface = false;
	}

	/// <summary>
	/// Does nothing while the agent is dead, a ghost or hoisting, while button presses are blocked,
	/// or in the HomeBase level.
	/// </summary>
	public void ToggleInventory()
	{
		if (!this.agent.dead && !this.agent.ghost && !this.gc.playerControl.cantPressButtons && this.gc.levelType != "HomeBase" && !this.agent.isHoisting)
		{
			if (this.openedInventory)
			{
				this.HideInventory();
			}
			else
			{
				this.ShowInventory();
			}
		}
	}

	public void ToggleCharacterSheet()
	{
		if (!this.agent.dead && !this.agent.ghost && !this.gc.playerControl.cantPressButtons && this.gc.levelType != "HomeBase")
		{
			if (this.openedCharacterSheet)
			{
				this.HideCharacterSheet();
			}
			else
			{
				this.ShowCharacterSheet();
			}
		}
	}

	public void ToggleQuestSheet()
	{
		// Unlike the other toggles, a ghost may open the quest sheet when the game is neither coop
		// nor four-player.
		if (!this.agent.dead && (!this.agent.ghost || (!this.gc.coopMode && !this.gc.fourPlayerMode)) && !this.gc.playerControl.cantPressButtons && this.gc.levelType != "HomeBase")
		{
			if (this.openedQuestSheet)
			{
				this.HideQuestSheet();
			}
			else
			{
				this.ShowQuestSheet(null);
			}
		}
	}

	/// <summary>
	/// Routes a button name to its toggle; null or any name other than Inventory, CharacterSheet or
	/// QuestSheet does nothing.
	/// </summary>
	public void ToggleFromButton(string myButton)
	{
		bool flag = true;
		// While the shared quest sheet is on screen and was opened by player 2, 3 or 4, button
		// toggles are ignored.
		if (this.questSheetScript.canvasEnabled && this.questSheetScript.openedByPlayer != null && (this.questSheetScript.openedByPlayer == this.gc.playerAgent2 || this.questSheetScript.openedByPlayer == this.gc.playerAgent3 || this.questSheetScript.openedByPlayer == this.gc.playerAgent4))
		{
			flag = false;
		}
		if (flag)
		{
			if (myButton != null)
			{
				if (!(myButton == "Inventory"))
				{
					if (!(myButton == "CharacterSheet"))
					{
						if (!(myButton == "QuestSheet"))
						{
							return;
						}
						this.ToggleQuestSheet();
						return;
					}
					else
					{
						this.ToggleCharacterSheet();
					}
				}
				else
				{
					this.ToggleInventory();
				}
			}
		}
	}

	/// <summary>
	/// Ignored while a pro tip is on screen. The open sound is played on player one's agent, not on
	/// this GUI's agent.
	/// </summary>
	public void ShowMainMenu()
	{
		if (!this.gc.proTip.protipOnScreen)
		{
			this.HideExtraInfoAndMinimap();
			this.menuGUI.OpenMainMenu();
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
		}
	}

	public void HideMainMenu()
	{
		this.menuGUI.CloseMainMenu();
	}

	/// <summary>
	/// Holds justOpenedClosedMenuMult true for one frame; when closing, menuGUI.onMenu is cleared
	/// only after that frame.
	/// </summary>
	public IEnumerator JustOpenedClosedMenuYield(bool isOpen)
	{
		this.justOpenedClosedMenuMult = true;
		yield return null;
		this.justOpenedClosedMenuMult = false;
		if (!isOpen)
		{
			this.menuGUI.onMenu = false;
		}
		yield break;
	}

	/// <summary>
	/// Opens the inventory and picks the slot to focus.
	/// </summary>
	public void ShowInventory()
	{
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		// Controller path: an open use-on or object-button interaction is stopped, unless this
		// call came from ShowUseOnInventory or the second chest is open. Then every panel on both
		// GUIs is closed.
		if (this.agent.controllerType != "Keyboard")
		{
			if (this.agent.worldSpaceGUI.openedUseOn || this.agent.worldSpaceGUI.openedObjectButtons)
			{
				if (!this.justOpenedUseOn && !this.agent.worldSpaceGUI.openedChest2)
				{
					this.agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
				}
			}
			this.HideEverything();
			this.agent.worldSpaceGUI.HideEverything2();
		}
		else
		{
			// Keyboard path: only the conflicting panels are closed. Object buttons that are open
			// together with the second chest are just hidden; otherwise a use-on or object-button
			// interaction is stopped unless it was just opened.
			this.invInterface.HideTooltip();
			if (this.openedQuestSheet)
			{
				this.HideQuestSheet();
			}
			if (this.openedCharacterSheet)
			{
				this.HideCharacterSheet();
			}
			if (this.openedBigImage)
			{
				this.HideBigImage();
			}
			if (this.openedSetSeed)
			{
				this.HideSetSeed();
			}
			if (this.agent.worldSpaceGUI.openedObjectButtons && this.agent.worldSpaceGUI.openedChest2)
			{
				this.agent.worldSpaceGUI.HideObjectButtons();
			}
			else if (this.agent.worldSpaceGUI.openedUseOn || this.agent.worldSpaceGUI.openedObjectButtons)
			{
				if (!this.justOpenedUseOn)
				{
					this.agent.worldSpaceGUI.interactionObject.GetComponent<PlayfieldObject>().StopInteraction();
				}
			}
		}
		if (!this.dontHideTarget)
		{
			this.agent.mainGUI.invInterface.HideTarget();
		}
		// Controller players drop any item they are still dragging back into place before the
		// inventory is shown.
		if (this.agent.controllerType != "Keyboard" && this.agent.mainGUI.invInterface.draggedInvItem != null)
		{
			this.agent.mainGUI.invInterface.PutDraggedItemBack();
		}
		this.invContent.GetComponent<Canvas>().enabled = true;
		// The raycaster is enabled only when player one uses the keyboard, whichever agent this
		// GUI serves.
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.invContent.GetComponent<GraphicRaycaster>().enabled = true;
		}
		this.invInterface.UpdateInvInterface();
		// Focus falls back to the last player slot, or to slot 20 if there is none, in three
		// cases: nothing is focused, the Take All button is focused, or no slot was remembered. A
		// remembered Chest or NPCChest slot falls back the same way; any other remembered slot is
		// focused again.
		if (this.curSelected == null || this.curSelected.name == "TakeAllButton" || this.lastSelectedSlot == null)
		{
			if (this.lastSelectedPlayerSlot != null)
			{
				this.curSelected = this.lastSelectedPlayerSlot;
			}
			else
			{
				this.curSelected = this.invInterface.Slots[20].GetComponent<Selectable>();
			}
		}
		else if (this.lastSelectedSlot.GetComponent<InvSlot>().slotType == "Chest" || this.lastSelectedSlot.GetComponent<InvSlot>().slotType == "NPCChest")
		{
			if (this.lastSelectedPlayerSlot != null)
			{
				this.curSelected = this.lastSelectedPlayerSlot;
			}
			else
			{
				this.curSelected = this.invInterface.Slots[20].GetComponent<Selectable>();
			}
		}
		else
		{
			this.curSelected = this.lastSelectedSlot;
		}
		// Chest-side selection memory is cleared, so the next chest view starts fresh.
		this.lastSelectedPlayerSlotChest = null;
		this.lastSelectedChestSlot = null;
		this.invInterface.transparentInventory = false;
		this.openedInventory = true;
		base.StartCoroutine(this.ShowInterfaceAnim("Inventory"));
		if (this.gc.pauseOnMenus)
		{
			base.StartCoroutine(this.invInterface.inventoryCoroutine());
		}
		// Four-player hides the toolbar and the health and skill displays; otherwise only
		// controller players lose the toolbar while the inventory is open.
		if (this.gc.fourPlayerMode)
		{
			this.HideToolbarAndOtherInfo();
		}
		else if (this.agent.controllerType != "Keyboard")
		{
			this.HideToolbar();
		}
		this.invInterface.SetTooltipPosition("High", "Under");
	}

	/// <summary>
	/// Closes the inventory and whatever it was attached to: use-on mode, chests, a combine target
	/// and hovered slots.
	/// </summary>
	public void HideInventory()
	{
		// Use-on mode: slot types are restored first. The interaction is then stopped unless the
		// agent is operating. A client also sends a stop command, by position for a simple object
		// and by network ID otherwise. Any exception is logged instead of propagated.
		if (this.agent.worldSpaceGUI.openedUseOn)
		{
			PlayfieldObject component = this.agent.worldSpaceGUI.intObject.GetComponent<PlayfieldObject>();
			this.HideUseOnInventory();
			try
			{
				if (!this.agent.isOperating)
				{
					component.StopInteraction();
					if (!this.gc.serverPlayer)
					{
						Debug.Log("CmdStopInteract " + this);
						if (component.simpleObject)
						{
							this.agent.objectMult.CallCmdStopInteractSimpleObject(component.tr.position);
						}
						else
						{
							this.agent.objectMult.CallCmdStopInteract(component.objectNetID);
						}
					}
				}
			}
			catch
			{
				Debug.LogError("Failed StopInteraction");
			}
		}
		Debug.Log(string.Concat(new object[]
		{
			"HideInventory Sound Debug: ",
			this.openedInventory,
			" - ",
			this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"),
			" - ",
			this.gc.audioHandler.soundsPlayingRecently.Contains("BeginCombine"),
			" - ",
			this.gc.audioHandler.soundsPlayingRecently.Contains("SelectItem"),
			" - ",
			this.gc.audioHandler.soundsPlayingRecently.Contains("TakeMoney"),
			" - ",
			this.gc.audioHandler.soundsPlayingRecently.Contains("BuyItem")
		}));
		// The hide sound plays only if the inventory was open and none of the five listed sounds
		// played recently, so it does not stack on the show, combine, select, money or buy sounds.
		if (this.openedInventory && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface") && !this.gc.audioHandler.soundsPlayingRecently.Contains("BeginCombine") && !this.gc.audioHandler.soundsPlayingRecently.Contains("SelectItem") && !this.gc.audioHandler.soundsPlayingRecently.Contains("TakeMoney") && !this.gc.audioHandler.soundsPlayingRecently.Contains("BuyItem"))
		{
			this.gc.audioHandler.Play(this.agent, "HideInterface");
		}
		if (this.agent.worldSpaceGUI.openedChest || this.agent.worldSpaceGUI.openedNPCChest)
		{
			if (this.agent.worldSpaceGUI.openedChest)
			{
				this.agent.worldSpaceGUI.HideChest(this.agent);
			}
			if (this.agent.worldSpaceGUI.openedNPCChest)
			{
				this.agent.worldSpaceGUI.HideNPCChest(this.agent);
			}
			// Stopping the chest object's and chest agent's interactions is tried separately, and
			// exceptions are swallowed, so a chest holding only one of the two still closes.
			try
			{
				this.invInterface.chestDatabase.objectReal.StopInteraction();
			}
			catch
			{
			}
			try
			{
				this.invInterface.chestDatabase.agent.StopInteraction();
			}
			catch
			{
			}
		}
		// A pending combine is cancelled: the target is hidden and the slots are marked for
		// redraw.
		if (this.targetItem != null && this.targetItem.itemType == "Combine")
		{
			this.invInterface.HideTarget();
			this.invInterface.DirtySlots();
		}
		for (int i = 0; i < this.AllSlots.Count; i++)
		{
			InvSlot invSlot = this.AllSlots[i];
			if (invSlot.overSlot && (invSlot.slotType == "Player" || invSlot.slotType == "Chest" || invSlot.slotType == "NPCChest"))
			{
				invSlot.ExitSlot();
			}
		}
		if (this.openedItemButtons)
		{
			this.invInterface.HideItemButtons();
		}
		// Controller players lose the tooltip, and any dragged item is put back; a failure there
		// is ignored.
		if (this.agent.controllerType != "Keyboard")
		{
			this.invInterface.HideTooltip();
			try
			{
				this.invInterface.PutDraggedItemBack();
			}
			catch
			{
			}
		}
		this.openedInventory = false;
		// The hide animation starts only if no close is already recorded for the inventory.
		if (!this.justClosedInventory)
		{
			this.justClosedInventory = true;
			base.StartCoroutine(this.HideInterfaceAnim("Inventory"));
		}
		// The four-player HUD returns unless the game is over; outside four-player only controller
		// players get the toolbar back.
		if (this.gc.fourPlayerMode && !this.gc.mainGUI.questNotification.gameIsOver)
		{
			this.ShowToolbarAndOtherInfo();
		}
		else if (this.agent.controllerType != "Keyboard")
		{
			this.ShowToolbar();
		}
		this.invInterface.SetTooltipPosition("Low", "Under");
	}

	/// <summary>
	/// Waits 1 / interfaceFadeSpeed seconds (0.1 at the default 10), then turns off the inventory
	/// canvas and its raycaster.
	/// </summary>
	public IEnumerator HideInventory3()
	{
		yield return new WaitForSeconds(1f / this.interfaceFadeSpeed);
		this.invContent.GetComponent<Canvas>().enabled = false;
		this.invContent.GetComponent<GraphicRaycaster>().enabled = false;
		yield break;
	}

	/// <summary>
	/// Reactivates the five toolbar slots, found by their names (0) to (4), and the PanelEdgesJ
	/// object. The masked edge objects are switched only for a keyboard player in four-player mode
	/// with fourPlayerNoToolbar.
	/// </summary>
	public void ShowToolbar()
	{
		this.toolbar.transform.Find("ToolbarSlot (0)").gameObject.SetActive(true);
		this.toolbar.transform.Find("ToolbarSlot (1)").gameObject.SetActive(true);
		this.toolbar.transform.Find("ToolbarSlot (2)").gameObject.SetActive(true);
		this.toolbar.transform.Find("ToolbarSlot (3)").gameObject.SetActive(true);
		this.toolbar.transform.Find("ToolbarSlot (4)").gameObject.SetActive(true);
		if (this.agent.controllerType == "Keyboard" && this.gc.fourPlayerMode && this.fourPlayerNoToolbar)
		{
			this.toolbar.transform.Find("Mask").transform.Find("PanelEdges").gameObject.SetActive(true);
			this.toolbar.transform.Find("Mask").transform.Find("PanelEdgesK").gameObject.SetActive(true);
		}
		this.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
	}

	/// <summary>
	/// Mirror of ShowToolbar: the same objects, deactivated.
	/// </summary>
	public void HideToolbar()
	{
		this.toolbar.transform.Find("ToolbarSlot (0)").gameObject.SetActive(false);
		this.toolbar.transform.Find("ToolbarSlot (1)").gameObject.SetActive(false);
		this.toolbar.transform.Find("ToolbarSlot (2)").gameObject.SetActive(false);
		this.toolbar.transform.Find("ToolbarSlot (3)").gameObject.SetActive(false);
		this.toolbar.transform.Find("ToolbarSlot (4)").gameObject.SetActive(false);
		if (this.agent.controllerType == "Keyboard" && this.gc.fourPlayerMode && this.fourPlayerNoToolbar)
		{
			this.toolbar.transform.Find("Mask").transform.Find("PanelEdges").gameObject.SetActive(false);
			this.toolbar.transform.Find("Mask").transform.Find("PanelEdgesK").gameObject.SetActive(false);
		}
		this.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
	}

	public void ShowToolbarAndOtherInfo()
	{
		// Does nothing until loading is complete, or in arcade mode outside the InGame state. The
		// skill bar is restored only in coop mode.
		if (this.gc.loadComplete && (this.arcadeGUIScript.gameState == "InGame" || !this.gc.arcadeMode))
		{
			this.agent.inventory.buffDisplay.GetComponent<CanvasGroup>().alpha = 1f;
			this.agent.healthBar.GetComponent<CanvasGroup>().alpha = 1f;
			this.agent.healthBar.face.GetComponent<CanvasGroup>().alpha = 1f;
			this.agent.healthBar.healthText.GetComponent<CanvasGroup>().alpha = 1f;
			this.agent.statusEffects.myStatusEffectDisplay.go.SetActive(true);
			if (this.gc.coopMode)
			{
				this.agent.skillBar.GetComponent<CanvasGroup>().alpha = 1f;
				this.agent.skillBar.skillBarLevelNum.GetComponent<CanvasGroup>().alpha = 1f;
				this.agent.skillBar.skillText.GetComponent<CanvasGroup>().alpha = 1f;
			}
		}
	}

	public void HideToolbarAndOtherInfo()
	{
		// Does nothing until loading is complete. The toolbar itself is hidden only in four-player
		// mode, while the skill bar is hidden in every mode.
		if (this.gc.loadComplete)
		{
			if (this.gc.fourPlayerMode)
			{
				this.HideToolbar();
			}
			this.agent.inventory.buffDisplay.GetComponent<CanvasGroup>().alpha = 0f;
			this.agent.healthBar.GetComponent<CanvasGroup>().alpha = 0f;
			this.agent.healthBar.face.GetComponent<CanvasGroup>().alpha = 0f;
			this.agent.healthBar.healthText.GetComponent<CanvasGroup>().alpha = 0f;
			this.agent.skillBar.GetComponent<CanvasGroup>().alpha = 0f;
			this.agent.skillBar.skillBarLevelNum.GetComponent<CanvasGroup>().alpha = 0f;
			this.agent.skillBar.skillText.GetComponent<CanvasGroup>().alpha = 0f;
			this.agent.statusEffects.myStatusEffectDisplay.go.SetActive(false);
		}
	}

	/// <summary>
	/// Opens the inventory as a picker for using an item on go. Each slot's current type and
	/// toolbar number text are saved into its former* fields and its type becomes "UseOn";
	/// HideUseOnInventory restores them from those fields.
	/// </summary>
	public void ShowUseOnInventory(GameObject go, Agent interactingAgent, string useOnType)
	{
		this.justOpenedUseOn = true;
		this.ShowInventory();
		for (int i = 0; i < this.invInterface.Slots.Count; i++)
		{
			this.invInterface.Slots[i].formerSlotType = this.invInterface.Slots[i].slotType;
			this.invInterface.Slots[i].formerToolbarNumText = this.invInterface.Slots[i].toolbarNumText.text;
			if (this.invInterface.Slots[i].slotType == "Toolbar")
			{
				this.invInterface.Slots[i].tr.Find("ToolbarSlotNum").gameObject.SetActive(false);
			}
			// Slots 20 to 24 also lose their toolbar arrow image while in use-on mode.
			if (i >= 20 && i < 25)
			{
				this.invInterface.Slots[i].tr.Find("ToolbarArrowImage").gameObject.SetActive(false);
			}
			this.invInterface.Slots[i].slotType = "UseOn";
			this.invInterface.Slots[i].slotTypeUseOn = true;
			this.invInterface.Slots[i].slotTypeToolbar = false;
			this.invInterface.Slots[i].slotTypePlayer = false;
			this.invInterface.Slots[i].slotTypeNPCChest = false;
			this.invInterface.Slots[i].slotTypeChest = false;
			this.invInterface.Slots[i].slotTypeCharacterSelect = false;
			this.invInterface.Slots[i].slotTypeUseOn = false;
			this.invInterface.Slots[i].objectReal = go.GetComponent<ObjectReal>();
		}
		this.agent.worldSpaceGUI.openedUseOn = true;
		this.lastUseObject = go;
		this.invInterface.useOnType = useOnType;
		// The interacting agent's own inventory view is refreshed, and the object is marked as
		// used by this GUI's agent.
		interactingAgent.mainGUI.invInterface.UpdateInvInterface();
		this.agent.worldSpaceGUI.intObject = go;
		go.GetComponent<PlayfieldObject>().interactingAgent = this.agent;
		go.GetComponent<PlayfieldObject>().someoneInteracting = true;
		this.agent.statusEffects.TempExitBox();
		this.agent.statusEffects.RemoveInvisibleLimited();
		// The interaction helper is pointed at the object's sprite, agent and ObjectReal
		// components taken from lastUseObject.
		this.agent.interactionHelper.interactionObject = this.lastUseObject.GetComponent<PlayfieldObject>().objectSprite.gameObject;
		this.agent.interactionHelper.interactionAgent = this.lastUseObject.GetComponent<Agent>();
		this.agent.interactionHelper.interactionObjectReal = this.lastUseObject.GetComponent<ObjectReal>();
	}

	/// <summary>
	/// Undoes ShowUseOnInventory for every slot. Each saved type sets its matching flag, and an
	/// unrecognised saved type sets the Player flag.
	/// </summary>
	public void HideUseOnInventory()
	{
		for (int i = 0; i < this.invInterface.Slots.Count; i++)
		{
			this.invInterface.Slots[i].slotType = this.invInterface.Slots[i].formerSlotType;
			this.invInterface.Slots[i].toolbarNumText.text = this.invInterface.Slots[i].formerToolbarNumText;
			if (this.invInterface.Slots[i].formerSlotType == "Toolbar")
			{
				this.invInterface.Slots[i].slotTypeToolbar = true;
			}
			else if (this.invInterface.Slots[i].formerSlotType == "Player")
			{
				this.invInterface.Slots[i].slotTypePlayer = true;
			}
			else if (this.invInterface.Slots[i].formerSlotType == "NPCChest")
			{
				this.invInterface.Slots[i].slotTypeNPCChest = true;
			}
			else if (this.invInterface.Slots[i].formerSlotType == "Chest")
			{
				this.invInterface.Slots[i].slotTypeChest = true;
			}
			else if (this.invInterface.Slots[i].formerSlotType == "CharacterSelect")
			{
				this.invInterface.Slots[i].slotTypeCharacterSelect = true;
			}
			else if (this.invInterface.Slots[i].formerSlotType == "QuestItem")
			{
				this.invInterface.Slots[i].slotTypeQuestItem = true;
			}
			else
			{
				this.invInterface.Slots[i].slotTypePlayer = true;
			}
			this.invInterface.Slots[i].slotTypeUseOn = false;
			if (this.invInterface.Slots[i].formerSlotType == "Toolbar")
			{
				if (this.agent.controllerType == "Keyboard")
				{
					this.invInterface.Slots[i].toolbarNumText.gameObject.SetActive(true);
				}
			}
			else if (this.agent.controllerType != "Keyboard" && i >= 20 && i < 24)
			{
				this.invInterface.Slots[i].tr.Find("ToolbarArrowImage").gameObject.SetActive(true);
			}
			// Setting previousPrice to -1 clears the slot's remembered price.
			this.invInterface.Slots[i].previousPrice = -1;
			if (this.invInterface.Slots[i].slotType == "Player")
			{
				this.invInterface.Slots[i].toolbarNumText.gameObject.SetActive(false);
			}
		}
		this.agent.worldSpaceGUI.openedUseOn = false;
		this.agent.worldSpaceGUI.interactionObject = null;
		this.invInterface.justPressedAttackOnInterface = true;
		// An operating agent stays linked to the object; otherwise the object's interacting agent
		// and the helper's links are cleared and the object name display is hidden.
		if (this.agent.isOperating)
		{
			this.lastUseObject.GetComponent<PlayfieldObject>().interactingAgent = this.agent;
			this.lastUseObject.GetComponent<PlayfieldObject>().someoneInteracting = true;
			this.agent.interactionHelper.interactionObject = this.lastUseObject.GetComponent<PlayfieldObject>().objectSprite.gameObject;
		}
		else
		{
			this.lastUseObject.GetComponent<PlayfieldObject>().interactingAgent = null;
			this.lastUseObject.GetComponent<PlayfieldObject>().someoneInteracting = true;
			this.agent.interactionHelper.interactionObject = null;
			this.agent.interactionHelper.interactionAgent = null;
			this.agent.interactionHelper.interactionObjectReal = null;
			this.agent.interactionHelper.clientInteracting = false;
			this.agent.worldSpaceGUI.HideObjectNameDisplay();
		}
		this.gc.mainGUI.invInterface.DirtySlots();
	}

	/// <summary>
	/// Closes panels on both GUIs first, then enables the sheet's canvas. The raycaster is enabled
	/// only when player one uses the keyboard. The stats are refreshed before the open animation
	/// starts.
	/// </summary>
	public void ShowCharacterSheet()
	{
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		this.HideEverything();
		this.agent.worldSpaceGUI.HideEverything();
		this.characterSheet.GetComponent<Canvas>().enabled = true;
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.characterSheet.GetComponent<GraphicRaycaster>().enabled = true;
		}
		this.characterSheetScript.scrollRect.enabled = true;
		if (this.characterSheetScript.statsScreen != null)
		{
			this.characterSheetScript.statsScreen.scrollRect.enabled = true;
		}
		this.characterSheetScript.UpdateStats();
		this.openedCharacterSheet = true;
		// The scroll bar handle is set to one third of the track.
		this.characterSheetScript.scrollBar.size = 0.333f;
		if (this.gc.fourPlayerMode)
		{
			this.HideToolbarAndOtherInfo();
		}
		base.StartCoroutine(this.ShowInterfaceAnim("CharacterSheet"));
	}

	/// <summary>
	/// Sets gc and PED before RealStart or any Show or Hide call can use them.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.PED = new PointerEventData(EventSystem.current);
	}

	/// <summary>
	/// The hide sound is skipped if the sheet was not open, or if a show sound just played.
	/// </summary>
	public void HideCharacterSheet()
	{
		if (this.openedCharacterSheet && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
		{
			this.gc.audioHandler.Play(this.agent, "HideInterface");
		}
		this.openedCharacterSheet = false;
		if (!this.justClosedCharacterSheet)
		{
			this.justClosedCharacterSheet = true;
			base.StartCoroutine(this.HideInterfaceAnim("CharacterSheet"));
		}
		// In four-player, closing the sheet brings the HUD back unless the game is over.
		if (this.gc.fourPlayerMode && !this.questNotification.gameIsOver)
		{
			this.ShowToolbarAndOtherInfo();
		}
	}

	/// <summary>
	/// otherAgent may be null, as ToggleQuestSheet passes. openedByPlayer records who opened the
	/// sheet and is read by ToggleFromButton; each quest slot refreshes before the sheet animates
	/// in.
	/// </summary>
	public void ShowQuestSheet(Agent otherAgent)
	{
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		this.HideEverything();
		this.agent.worldSpaceGUI.HideEverything();
		this.questSheetScript.otherAgent = otherAgent;
		this.questSheetScript.openedByPlayer = this.agent;
		this.questSheetScript.lastOpenedByPlayer = this.agent;
		for (int i = 0; i < this.questSheetScript.questSlot.Length; i++)
		{
			this.questSheetScript.questSlot[i].UpdateQuest();
		}
		this.openedQuestSheet = true;
		base.StartCoroutine(this.ShowInterfaceAnim("QuestSheet"));
		this.HideExtraInfoAndMinimap();
	}

	/// <summary>
	/// openedByPlayer is cleared here, which unblocks button toggles for the other players.
	/// </summary>
	public void HideQuestSheet()
	{
		if (this.openedQuestSheet && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
		{
			this.gc.audioHandler.Play(this.agent, "HideInterface");
		}
		this.openedQuestSheet = false;
		this.questSheetScript.otherAgent = null;
		this.questSheetScript.openedByPlayer = null;
		if (!this.justClosedQuestSheet)
		{
			this.justClosedQuestSheet = true;
			base.StartCoroutine(this.HideInterfaceAnim("QuestSheet"));
		}
	}

	/// <summary>
	/// Unlike the other panels, this plays no sound; the screen is handed this GUI's agent before
	/// it fills itself in.
	/// </summary>
	public void ShowStatsScreen()
	{
		this.HideEverything();
		this.agent.worldSpaceGUI.HideEverything();
		this.HideExtraInfoAndMinimap();
		this.statsScreenScript.agent = this.agent;
		this.statsScreenScript.ShowStatsScreen();
		this.openedStatsScreen = true;
		base.StartCoroutine(this.ShowInterfaceAnim("StatsScreen"));
	}

	/// <summary>
	/// Opens the stats screen after one second; WaitForSeconds counts scaled game time.
	/// </summary>
	public IEnumerator ShowStatsScreenDelayed()
	{
		yield return new WaitForSeconds(1f);
		this.ShowStatsScreen();
		yield break;
	}

	/// <summary>
	/// Unlike most Hide methods, this always starts the hide animation, with no justClosed check.
	/// </summary>
	public void HideStatsScreen()
	{
		this.openedStatsScreen = false;
		this.statsScreenScript.statsOpen = false;
		base.StartCoroutine(this.HideInterfaceAnim("StatsScreen"));
	}

	/// <summary>
	/// The image is looked up by name in the item sprite dictionary; a null or empty name hides the
	/// image and shows only the text.
	/// </summary>
	public void ShowBigImage(string myText, string imageName, string special, PlayfieldObject otherObject)
	{
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		this.HideEverything();
		this.bigImageScript.otherObject = otherObject;
		this.bigImageScript.myText.text = myText;
		if (imageName != null && imageName != string.Empty)
		{
			this.bigImageScript.myImage.sprite = this.gc.gameResources.itemDic[imageName];
			this.bigImageScript.myImage.enabled = true;
		}
		else
		{
			this.bigImageScript.myImage.enabled = false;
		}
		this.openedBigImage = true;
		base.StartCoroutine(this.ShowInterfaceAnim("BigImage"));
	}

	/// <summary>
	/// Ends the linked object's interaction when the panel closes; the link is cleared only if
	/// StopInteraction does not throw.
	/// </summary>
	public void HideBigImage()
	{
		if (this.openedBigImage && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
		{
			this.gc.audioHandler.Play(this.agent, "HideInterface");
		}
		this.openedBigImage = false;
		if (!this.justClosedBigImage)
		{
			this.justClosedBigImage = true;
			base.StartCoroutine(this.HideInterfaceAnim("BigImage"));
		}
		if (this.bigImageScript.otherObject != null)
		{
			try
			{
				this.bigImageScript.otherObject.StopInteraction();
				this.bigImageScript.otherObject = null;
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Same flow as ShowBigImage, applied to the big message panel.
	/// </summary>
	public void ShowBigMessage(string myText, string imageName, string special, PlayfieldObject otherObject)
	{
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		this.HideEverything();
		this.bigMessageScript.otherObject = otherObject;
		this.bigMessageScript.myText.text = myText;
		if (imageName != null && imageName != string.Empty)
		{
			this.bigMessageScript.myImage.sprite = this.gc.gameResources.itemDic[imageName];
			this.bigMessageScript.myImage.enabled = true;
		}
		else
		{
			this.bigMessageScript.myImage.enabled = false;
		}
		this.openedBigMessage = true;
		base.StartCoroutine(this.ShowInterfaceAnim("BigMessage"));
	}

	/// <summary>
	/// Same flow as HideBigImage: the linked object's interaction ends and the link is cleared only
	/// on success.
	/// </summary>
	public void HideBigMessage()
	{
		if (this.openedBigMessage && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
		{
			this.gc.audioHandler.Play(this.agent, "HideInterface");
		}
		this.openedBigMessage = false;
		if (!this.justClosedBigMessage)
		{
			this.justClosedBigMessage = true;
			base.StartCoroutine(this.HideInterfaceAnim("BigMessage"));
		}
		if (this.bigMessageScript.otherObject != null)
		{
			try
			{
				this.bigMessageScript.otherObject.StopInteraction();
				this.bigMessageScript.otherObject = null;
			}
			catch
			{
			}
		}
	}

	public void HideSetSeed()
	{
		this.openedSetSeed = false;
		if (!this.justClosedSetSeed)
		{
			this.justClosedSetSeed = true;
			base.StartCoroutine(this.HideInterfaceAnim("SetSeed"));
		}
	}

	public void ShowCreditsList()
	{
		this.HideEverything();
		this.openedCreditsList = true;
		base.StartCoroutine(this.ShowInterfaceAnim("CreditsList"));
	}

	/// <summary>
	/// Like HideStatsScreen, this always starts the hide animation.
	/// </summary>
	public void HideCreditsList()
	{
		this.openedCreditsList = false;
		base.StartCoroutine(this.HideInterfaceAnim("CreditsList"));
	}

	public void HideArcadeGUI()
	{
		this.openedArcadeGUI = false;
		if (!this.justClosedArcadeGUI)
		{
			this.justClosedArcadeGUI = true;
			base.StartCoroutine(this.HideInterfaceAnim("ArcadeGUI"));
		}
	}

	/// <summary>
	/// Closes panels and local coop elements. Outside HomeBase, each player's non-clickable GUI is
	/// turned off (the fourth only when there are four players); in HomeBase the nugget display is
	/// turned off instead.
	/// </summary>
	public void ShowCharacterSelect()
	{
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		this.HideEverything();
		this.HideLocalCoopStuff();
		if (this.gc.levelType != "HomeBase")
		{
			this.gc.nonClickableGUI.gameObject.SetActive(false);
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				this.gc.nonClickableGUI2.gameObject.SetActive(false);
				if (this.gc.fourPlayerMode)
				{
					this.gc.nonClickableGUI3.gameObject.SetActive(false);
					if (!this.gc.sessionDataBig.threePlayer)
					{
						this.gc.nonClickableGUI4.gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			this.gc.nuggetDisplay.gameObject.SetActive(false);
		}
		this.openedCharacterSelect = true;
		// The character select flag is set on every active player's GUI, not only on this one.
		this.gc.mainGUI.openedCharacterSelect = true;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.mainGUI2.openedCharacterSelect = true;
			if (this.gc.fourPlayerMode)
			{
				this.gc.mainGUI3.openedCharacterSelect = true;
				this.gc.mainGUI4.openedCharacterSelect = true;
			}
		}
		this.curSelectedChild = 0;
		base.StartCoroutine(this.ShowInterfaceAnim("CharacterSelect"));
		this.characterSelectScript.SelectInitialAgent();
		this.HideExtraInfoAndMinimap();
	}

	/// <summary>
	/// Runs once per hold: the flag blocks repeats until release, and nothing happens while an
	/// interface is showing or before loading completes.
	/// </summary>
	public void HeldExtraInfo()
	{
		if (!this.openedExtraInfo && !this.showingInterface && this.gc.loadComplete)
		{
			this.openedExtraInfo = true;
			this.gc.spawnerMain.SpawnAllObjectInfo(this.agent);
			if (this.gc.levelType == "Tutorial")
			{
				this.gc.tutorial.OpenedInterface("ObjectInfo");
			}
			if (!this.openedMinimap)
			{
				this.openedMinimap = true;
				base.StartCoroutine(this.ShowInterfaceAnim("Minimap"));
			}
		}
	}

	/// <summary>
	/// Clears the held state, removes the object info and closes the minimap unless it is set to
	/// AlwaysOn.
	/// </summary>
	public void ReleasedExtraInfo()
	{
		this.openedExtraInfo = false;
		this.gc.spawnerMain.RemoveAllObjectInfo(this.agent);
		this.HideMinimap(true);
	}

	/// <summary>
	/// Same steps as ReleasedExtraInfo, for callers closing the minimap as part of opening another
	/// panel.
	/// </summary>
	public void HideExtraInfoAndMinimap()
	{
		this.openedExtraInfo = false;
		this.gc.spawnerMain.RemoveAllObjectInfo(this.agent);
		this.HideMinimap(true);
	}

	/// <summary>
	/// With keepIfAlwaysOn and the AlwaysOn setting the minimap stays up; otherwise it closes only
	/// if it is open.
	/// </summary>
	public void HideMinimap(bool keepIfAlwaysOn)
	{
		if (keepIfAlwaysOn && this.gc.sessionDataBig.minimapSetting == "AlwaysOn")
		{
			return;
		}
		if (this.openedMinimap)
		{
			this.openedMinimap = false;
			if (!this.justClosedMinimap)
			{
				this.justClosedMinimap = true;
				base.StartCoroutine(this.HideInterfaceAnim("Minimap"));
			}
		}
	}

	/// <summary>
	/// Waits one frame, then restores the chosen time scale if CanSpeedUpAfterScrollingMenu allows
	/// it.
	/// </summary>
	public IEnumerator ReturnFromTimescaleZero()
	{
		yield return null;
		if (this.CanSpeedUpAfterScrollingMenu())
		{
			this.gc.mainTimeScale = this.gc.selectedTimeScale;
			this.gc.SetTimeScale();
		}
		yield break;
	}

	/// <summary>
	/// Only acts once the game is over; ReturnQuestNotificationEndGame below turns the notification
	/// back on.
	/// </summary>
	public void RemoveQuestNotificationEndGame()
	{
		if (this.questNotification.gameIsOver)
		{
			this.questNotification.gameObject.SetActive(false);
		}
	}

	public void ReturnQuestNotificationEndGame()
	{
		if (this.questNotification.gameIsOver)
		{
			this.questNotification.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets both the interface and gameplay blocks.
	/// </summary>
	public void DisableAllInput()
	{
		this.noInterfaceControl = true;
		this.noGameplayControl = true;
	}

	/// <summary>
	/// True when this player's current analog direction, stored at index isPlayer - 1, equals
	/// myDir.
	/// </summary>
	public bool dPadDir(string myDir)
	{
		return this.gc.playerControl.analogNEWSDir[this.agent.isPlayer - 1] == myDir;
	}

	/// <summary>
	/// Maps N, S, E and W to the navigation neighbours of curSelected. An unknown direction, or a
	/// missing neighbour, returns curSelected itself, so focus stays put instead of becoming null.
	/// </summary>
	public Selectable findSelectable(string myDir)
	{
		Selectable selectable = null;
		if (myDir == "N")
		{
			selectable = this.curSelected.FindSelectableOnUp();
		}
		else if (myDir == "S")
		{
			selectable = this.curSelected.FindSelectableOnDown();
		}
		else if (myDir == "E")
		{
			selectable = this.curSelected.FindSelectableOnRight();
		}
		else if (myDir == "W")
		{
			selectable = this.curSelected.FindSelectableOnLeft();
		}
		if (selectable == null)
		{
			selectable = this.curSelected;
		}
		return selectable;
	}
}
