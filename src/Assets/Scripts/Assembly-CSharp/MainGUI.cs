using System;
using System.Collections;
using System.Collections.Generic;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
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
		if (!this.startedMainGUICoroutines)
		{
			base.StartCoroutine(this.TimeIndependentUpdate());
			base.StartCoroutine(this.gc.playerControl.analogNEWSUpdate(this.agent.isPlayer - 1));
			this.startedMainGUICoroutines = true;
		}
		base.StartCoroutine(this.Start2());
		this.targetItem = null;
		if (this.gc.sessionDataBig.minimapSetting == "AlwaysOn" && ((!this.gc.coopMode && !this.gc.fourPlayerMode) || (this.gc.coopMode && (this.gc.splitScreen || this.gc.splitScreenMode != "Split")) || (this.gc.fourPlayerMode && (this.gc.splitScreen || this.gc.splitScreenModeFourPlayer == "Split" || this.gc.sessionDataBig.threePlayer))))
		{
			this.openedMinimap = true;
		}
		else
		{
			this.openedMinimap = false;
			base.StartCoroutine(this.HideInterfaceAnim("Minimap"));
		}
		if (!this.uiAnims)
		{
			RectTransform component = this.GetInterfaceGO("QuestSheet").GetComponent<RectTransform>();
			component.anchoredPosition = new Vector3(component.anchoredPosition.x, 0f);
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

	public IEnumerator Start2()
	{
		yield return null;
		this.HideQuestSheet();
		yield break;
	}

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

	public void ToggleFromButton(string myButton)
	{
		bool flag = true;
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

	public void ShowInventory()
	{
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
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
		if (this.agent.controllerType != "Keyboard" && this.agent.mainGUI.invInterface.draggedInvItem != null)
		{
			this.agent.mainGUI.invInterface.PutDraggedItemBack();
		}
		this.invContent.GetComponent<Canvas>().enabled = true;
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.invContent.GetComponent<GraphicRaycaster>().enabled = true;
		}
		this.invInterface.UpdateInvInterface();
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
		this.lastSelectedPlayerSlotChest = null;
		this.lastSelectedChestSlot = null;
		this.invInterface.transparentInventory = false;
		this.openedInventory = true;
		base.StartCoroutine(this.ShowInterfaceAnim("Inventory"));
		if (this.gc.pauseOnMenus)
		{
			base.StartCoroutine(this.invInterface.inventoryCoroutine());
		}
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

	public void HideInventory()
	{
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
		if (!this.justClosedInventory)
		{
			this.justClosedInventory = true;
			base.StartCoroutine(this.HideInterfaceAnim("Inventory"));
		}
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

	public IEnumerator HideInventory3()
	{
		yield return new WaitForSeconds(1f / this.interfaceFadeSpeed);
		this.invContent.GetComponent<Canvas>().enabled = false;
		this.invContent.GetComponent<GraphicRaycaster>().enabled = false;
		yield break;
	}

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
		interactingAgent.mainGUI.invInterface.UpdateInvInterface();
		this.agent.worldSpaceGUI.intObject = go;
		go.GetComponent<PlayfieldObject>().interactingAgent = this.agent;
		go.GetComponent<PlayfieldObject>().someoneInteracting = true;
		this.agent.statusEffects.TempExitBox();
		this.agent.statusEffects.RemoveInvisibleLimited();
		this.agent.interactionHelper.interactionObject = this.lastUseObject.GetComponent<PlayfieldObject>().objectSprite.gameObject;
		this.agent.interactionHelper.interactionAgent = this.lastUseObject.GetComponent<Agent>();
		this.agent.interactionHelper.interactionObjectReal = this.lastUseObject.GetComponent<ObjectReal>();
	}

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
			this.invInterface.Slots[i].previousPrice = -1;
			if (this.invInterface.Slots[i].slotType == "Player")
			{
				this.invInterface.Slots[i].toolbarNumText.gameObject.SetActive(false);
			}
		}
		this.agent.worldSpaceGUI.openedUseOn = false;
		this.agent.worldSpaceGUI.interactionObject = null;
		this.invInterface.justPressedAttackOnInterface = true;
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
		this.characterSheetScript.scrollBar.size = 0.333f;
		if (this.gc.fourPlayerMode)
		{
			this.HideToolbarAndOtherInfo();
		}
		base.StartCoroutine(this.ShowInterfaceAnim("CharacterSheet"));
	}
}
