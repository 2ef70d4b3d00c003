// The MainGame GUI: the four players' MainGUI, NonClickableGUI and WorldSpaceGUI canvases, the maps, texts, holders and slots that the code finds by name.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	private static GameObject CanvasObj(string name, Transform parent = null)
	{
		GameObject go = Ui(name, parent);
		go.AddComponent<Canvas>();
		go.AddComponent<CanvasScaler>();
		go.AddComponent<GraphicRaycaster>();
		go.AddComponent<CanvasGroup>();
		return go;
	}

	// Objects under go, each "A/B" or "A/B:Component:Component": each object on the path is found or made, and the components
	// it lacks are added to the last.
	public static void Tree(GameObject go, string spec)
	{
		foreach (string entry in spec.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = entry.Split(':');
			Transform t = go.transform;
			foreach (string name in parts[0].Split('/'))
			{
				Transform child = t.Find(name.Replace('_', ' '));
				t = child != null ? child : Ui(name.Replace('_', ' '), t).transform;
			}
			for (int i = 1; i < parts.Length; i++)
			{
				Type type = Type.GetType("UnityEngine.UI." + parts[i] + ", Stubs") ?? Type.GetType("UnityEngine." + parts[i] + ", Stubs") ?? typeof(GameController).Assembly.GetType(parts[i]) ?? Type.GetType(parts[i] + ", Stubs");
				if (t.GetComponent(type) == null)
				{
					if (typeof(tk2dBaseSprite).IsAssignableFrom(type))
					{
						t.gameObject.AddComponent<MeshRenderer>();
					}
					t.gameObject.AddComponent(type);
				}
			}
		}
	}

	private static void Gui()
	{
		Obj("EventSystem").AddComponent<EventSystem>();
		foreach (string mapper in new string[] { "ControlMapper", "ControlMapper2" })
		{
			GameObject controlMapper = CanvasObj(mapper);
			controlMapper.AddComponent<Rewired.UI.ControlMapper.ControlMapper>();
			CanvasObj("Canvas", controlMapper.transform);
			Tree(controlMapper, "Canvas/MainPageGroup/MainContent/MainContentInner/PlayersGroup/ButtonLayoutGroup");
			Transform playerButtons = controlMapper.transform.Find("Canvas/MainPageGroup/MainContent/MainContentInner/PlayersGroup/ButtonLayoutGroup");
			for (int p = 0; p < 4; p++)
			{
				Ui("Player" + p + "Button", playerButtons).AddComponent<Rewired.UI.ControlMapper.CustomButton>();
			}
		}
		for (int i = 1; i <= 4; i++)
		{
			string n = i == 1 ? string.Empty : i.ToString();
			PlayerGui(n, i == 1);
			GameObject nonClickable = CanvasObj("NonClickableGUI" + n);
			GameObject healthBar = Ui("HealthBar", nonClickable);
			healthBar.AddComponent<CanvasGroup>();
			Kids(healthBar, "HealthBarDynamic:Image HealthBarDynamic2:Image HealthBarFlash:CanvasGroup HealthBarStatic:Image HealthBarText:Text:CanvasGroup");
			healthBar.AddComponent<HealthBar>();
			Kids(nonClickable, "HealthBarFace:CanvasGroup:Canvas");
			Kids(nonClickable.transform.Find("HealthBarFace").gameObject, "Head:Image Eyes:Image Hair:Image FacialHair:Image");
			GameObject skillBar = Ui("SkillBar", nonClickable);
			skillBar.AddComponent<CanvasGroup>();
			Tree(skillBar, "SkillBarFace SkillBarDynamic:Image SkillBarStatic:Image SkillBarText:Text:CanvasGroup SkillBarDynamicTextHolder/SkillBarDynamicText/Text:Text SkillBarDynamicTextHolder/SkillBarDynamicText:Animator:SkillBarDynamicText");
			Tree(nonClickable, "SkillBarLevelNum:Text:CanvasGroup");
			skillBar.AddComponent<SkillBar>();
			foreach (string display in new string[] { "StatusEffectDisplay", "TraitDisplay" })
			{
				GameObject statusEffects = Ui(display, nonClickable);
				statusEffects.AddComponent<CanvasGroup>();
				Kids(statusEffects, "StatusEffectText:Text Mask");
				statusEffects.AddComponent<StatusEffectDisplay>();
			}
			GameObject buffDisplay = Ui("BuffDisplay", nonClickable);
			buffDisplay.AddComponent<CanvasGroup>();
			Kids(buffDisplay, "WeaponSlot MoneySlot");
			Tree(buffDisplay, "WeaponSlot/ItemImage:Image WeaponSlot/CountText:Text WeaponSlot/ExtraSlotImage:Image WeaponSlot:EquippedItemSlot MoneySlot/ItemImage:Image MoneySlot/MoneyText:Text MoneySlot:MoneySlot");
			buffDisplay.AddComponent<BuffDisplay>().equippedItemSlotPrefab = EquippedItemSlotPrefab();
			Fill(nonClickable.AddComponent<NonClickableGUI>());
			WorldSpaceGui("WorldSpaceGUI" + n);
			if (i > 1)
			{
				WeaponSelection(Ui("WeaponSelection" + n, nonClickable));
			}
			Ui("ObjectInfoNestP" + i, (Transform)null);
		}

		GameObject hud = CanvasObj("HUD");
		Img("Divider", hud).enabled = false;
		Img("Divider2", hud).enabled = false;
		Img("Player4Blocker", hud).enabled = false;
		Label("VersionText", hud);
		Label("VersionText2", hud);
		Label("DailyRunText", hud);
		Label("Timer", hud).gameObject.AddComponent<Timer>();
		Label("FPSCounter", hud).gameObject.AddComponent<FPSCounter>();
		Ui("CoopMinimapSpot", hud).AddComponent<CanvasGroup>();
		foreach (string holder in new string[] { "QuestMarkerNest", "OperatingBarNest", "PlayerIndicatorNest", "QuestNotificationBehindHolder", "QuestNotificationInFrontHolder" })
		{
			Ui(holder, hud);
		}
		GameObject nuggets = CanvasObj("NuggetDisplay");
		GameObject nuggetSlot = Ui("NuggetSlot", nuggets);
		Tree(nuggetSlot, "ItemImage:Image NuggetText:Text");
		Fill(nuggetSlot.AddComponent<NuggetSlot>());

		GameObject minimap = CanvasObj("Minimap");
		minimap.AddComponent<Image>();
		Tree(minimap, "AlertToggle:Image:Button:AlertToggle MinimapImage:Image PlayerMarker:Image:QuestMarkerSmall PlayerMarker2:Image:QuestMarkerSmall PlayerMarker3:Image:QuestMarkerSmall PlayerMarker4:Image:QuestMarkerSmall PlayerMarker5:Image:QuestMarkerSmall StartingChunk:Image:QuestMarkerSmall EndingChunk:Image:QuestMarkerSmall");
		Fill(minimap.AddComponent<Minimap>());

		GameObject chat = CanvasObj("Chatlog");
		Tree(chat, "ChatlogScrollView/ChatlogContent/ChatlogText:Text ChatlogScrollbar:Scrollbar ChatlogScrollbar/PanelEdges:Image ChatlogScrollbar/Sliding_Area ChatlogInput:InputField");
		Fill(chat.AddComponent<Chatlog>());
		AgentHealthBarPrefab();
		GuiPrefabs(UnityEngine.Object.FindObjectOfType<SpawnerMain>());
	}

	// The world-space texts and marks that SpawnerMain spawns from its pools: an object's info box (its texts and backgrounds under one
	// holder), the state mark over an agent (its image first), the dizzy stars, damage and speech texts, interface animations and the
	// status effect lines of the HUD.
	private static void GuiPrefabs(SpawnerMain spawnerMain)
	{
		GameObject objectInfo = PrefabWith("ObjectInfo", typeof(ObjectInfo));
		objectInfo.AddComponent<RectTransform>();
		objectInfo.AddComponent<Canvas>();
		objectInfo.AddComponent<CanvasGroup>();
		spawnerMain.objectInfoPrefab = objectInfo.GetComponent<ObjectInfo>();
		Tree(objectInfo, "ObjectInfoHolder/Background:Image ObjectInfoHolder/Background2:Image ObjectInfoHolder/Background3:Image ObjectInfoHolder/Background4:Image ObjectInfoHolder/ObjectInfoText:Text:CanvasGroup ObjectInfoHolder/ObjectInfoText2:Text:CanvasGroup ObjectInfoHolder/ObjectInfoText3:Text:CanvasGroup ObjectInfoHolder/ObjectInfoText4:Text:CanvasGroup");
		GameObject stateIndicator = PrefabWith("StateIndicator", typeof(StateIndicator));
		stateIndicator.AddComponent<RectTransform>();
		stateIndicator.AddComponent<Canvas>();
		stateIndicator.AddComponent<Animator>();
		Tree(stateIndicator, "Image:Image");
		spawnerMain.stateIndicatorPrefab = stateIndicator.GetComponent<StateIndicator>();
		spawnerMain.dizzyStarsPrefab = PrefabWith("DizzyStars", typeof(Animator));
		spawnerMain.dizzyBStarsPrefab = PrefabWith("DizzyBStars", typeof(Animator));
		Tree(spawnerMain.dizzyStarsPrefab, "Star1:tk2dSprite Star2:tk2dSprite");
		Tree(spawnerMain.dizzyBStarsPrefab, "Star1:tk2dSprite Star2:tk2dSprite");
		spawnerMain.statusTextPrefab = TextPrefab<StatusText>("Text:Text");
		spawnerMain.talkTextPrefab = TextPrefab<TalkText>("Text:Text");
		spawnerMain.uiAnimPrefab = TextPrefab<UIAnim>("Image:Image");
		GameObject piece = Prefab("StatusEffectDisplayPiece");
		piece.AddComponent<RectTransform>();
		piece.AddComponent<Text>();
		spawnerMain.statusEffectDisplayPiecePrefab = piece;
	}

	private static T TextPrefab<T>(string kids) where T : Component
	{
		GameObject go = PrefabWith(typeof(T).Name, typeof(T));
		go.AddComponent<RectTransform>();
		go.AddComponent<Canvas>();
		go.AddComponent<Animator>();
		Tree(go, kids);
		return go.GetComponent<T>();
	}

	private static GameObject equippedItemSlotPrefab;

	// The slot that BuffDisplay copies for a special ability or a critter armor: the image, count text and extra image its Awake reads by index.
	private static GameObject EquippedItemSlotPrefab()
	{
		if (equippedItemSlotPrefab == null)
		{
			equippedItemSlotPrefab = Prefab("EquippedItemSlot");
			equippedItemSlotPrefab.AddComponent<RectTransform>();
			Tree(equippedItemSlotPrefab, "ItemImage:Image CountText:Text ExtraSlotImage:Image");
			equippedItemSlotPrefab.transform.Find("ExtraSlotImage").gameObject.SetActive(false);
			equippedItemSlotPrefab.AddComponent<EquippedItemSlot>();
		}
		return equippedItemSlotPrefab;
	}

	// The health bar over an agent, which SpawnerMain spawns from its pool.
	private static void AgentHealthBarPrefab()
	{
		GameObject go = PrefabWith("AgentHealthBar", typeof(AgentHealthBar));
		Tree(go, "HealthBarStatic:Image HealthBarDynamic:Image");
		if (go.GetComponent<Canvas>() == null)
		{
			go.AddComponent<Canvas>();
			go.AddComponent<CanvasGroup>();
		}
	}

	// A player's world-space canvas: the selection box and tooltip the inventory moves there, the chest, NPC chest and use-on panels
	// with their slot holders, and the object buttons.
	private static void WorldSpaceGui(string name)
	{
		GameObject go = CanvasObj(name);
		Tree(go, "Scaler/SelectionBox:Canvas:Animator Scaler/ThrownItemTarget:Movement");
		if (name == "WorldSpaceGUI")
		{
			WeaponSelection(Ui("WeaponSelection", go.transform.Find("Scaler")));
		}
		Tooltip(Ui("Tooltip", go.transform.Find("Scaler")));
		Tree(go, "Chest:Canvas:GraphicRaycaster Chest/ChestSlots NPCChest:Canvas:GraphicRaycaster NPCChest/NPCChestSlots UseOn:Canvas ObjectNameDisplay:Canvas ObjectNameDisplay/Text:Text StartingInfo/Text:Text StartingInfo2/Text:Text StateIndicatorNest StatusEffectTextNest TalkTextNest");
		GameObject objectButtons = Ui("ObjectButtons", go);
		objectButtons.AddComponent<Canvas>();
		objectButtons.AddComponent<GraphicRaycaster>();
		GameObject buttons = Ui("Buttons", objectButtons);
		for (int b = 1; b <= 8; b++)
		{
			Btn("ObjectButton" + b, buttons, string.Empty, null);
		}
		WorldSpaceGUI worldSpaceGUI = go.AddComponent<WorldSpaceGUI>();
		for (int b = 1; b <= 8; b++)
		{
			int buttonNum = b;
			buttons.transform.Find("ObjectButton" + b).GetComponent<Button>().onClick.AddListener(delegate { worldSpaceGUI.PressedButton(buttonNum); });
		}
		Btn("TakeAllButton", go.transform.Find("Chest"), string.Empty, worldSpaceGUI.TakeAllFromChest);
		worldSpaceGUI.npcChest = go.transform.Find("NPCChest").gameObject;
		worldSpaceGUI.objectNameDisplayText = go.transform.Find("ObjectNameDisplay/Text").GetComponent<Text>();
		Fill(worldSpaceGUI);
		Unfill(worldSpaceGUI, "intObject", "interactionObject");
		// Shown when the player opens a chest, a shop, an object's buttons or uses an item on something.
		foreach (string shown in new string[] { "Chest", "NPCChest", "ObjectButtons", "ObjectNameDisplay" })
		{
			go.transform.Find(shown).GetComponent<Canvas>().enabled = false;
		}
		go.transform.Find("UseOn").gameObject.SetActive(false);
		go.transform.Find("Scaler/ThrownItemTarget").gameObject.SetActive(false);
	}

	// A player's weapon wheel over the agent (GameController finds it as "WeaponSelection", "WeaponSelection2" ...): nine weapon images, each with its text, and the box with the name of the chosen one.
	private static void WeaponSelection(GameObject go)
	{
		go.AddComponent<CanvasGroup>();
		for (int w = 1; w <= 9; w++)
		{
			Tree(go, "WeaponSelectImage" + w + ":Image:CanvasGroup:WeaponSelectImage WeaponSelectImage" + w + "/Text:Text");
		}
		Tree(go, "WeaponSelectBox:Image WeaponSelectBox/Text:Text");
	}

	// An item tooltip: its background, then the five texts the inventory reads by index, and the item action images.
	private static void Tooltip(GameObject go)
	{
		go.AddComponent<Canvas>();
		Img("Background", go);
		for (int t = 0; t < 5; t++)
		{
			Label("TooltipText" + t, go);
		}
		Tree(go, "ItemActionImage:Image:Canvas ItemActionImage2:Image:Canvas ItemActionImage3:Image:Canvas");
	}

	// An inventory slot with the image, texts and arrow its Awake finds.
	private static GameObject Slot(string name, Transform parent)
	{
		GameObject go = Ui(name, parent);
		go.AddComponent<Image>().sprite = BlankSprite(name);
		go.AddComponent<Button>();
		go.AddComponent<BoxCollider2D>();
		Tree(go, "InvItemIcon:Image InvItemCount:Text ItemName:Text ToolbarSlotNum:Text");
		go.AddComponent<InvSlot>();
		return go;
	}

	// The parts of an agent's portrait in a slot, the dialogue box and the quest sheet.
	private const string Portrait = "Body:Image Head/Head:Image Head/Eyes:Image Head/Hair:Image Head/FacialHair:Image Head/HeadPiece:Image Arms/Arm1:Image Arm2:Image Legs/Leg1:Image Legs/Leg2:Image";

	private static GameObject slotAgentPrefab;

	// The portrait that the inventory puts in each character select slot.
	private static GameObject SlotAgentPrefab()
	{
		if (slotAgentPrefab == null)
		{
			slotAgentPrefab = Prefab("SlotAgent");
			slotAgentPrefab.AddComponent<RectTransform>();
			slotAgentPrefab.AddComponent<Animator>();
			Tree(slotAgentPrefab, Portrait.Replace(" Arm2:", " Arms/Arm2:"));
		}
		return slotAgentPrefab;
	}

	// The scroller of a scrolling menu's list (on its ScrollViewNew) and the button it makes for each row.
	private static void ScrollingMenuScroller(ScrollingMenu menu)
	{
		ScrollerController scrollerController = menu.transform.Find("ScrollerController").GetComponent<ScrollerController>();
		scrollerController.myScroller = menu.transform.Find("ScrollViewNew").gameObject.AddComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
		scrollerController.scrollingMenuButtonPrefab = ScrollingMenuButtonPrefab();
	}

	private static ButtonHelper scrollingMenuButtonPrefab;

	// A row of a scrolling menu: its text and edges, and the click that ButtonHelper hands to the menu.
	private static ButtonHelper ScrollingMenuButtonPrefab()
	{
		if (scrollingMenuButtonPrefab == null)
		{
			GameObject go = Prefab("ScrollingMenuButton");
			go.AddComponent<RectTransform>();
			go.AddComponent<Image>();
			Button button = go.AddComponent<Button>();
			go.AddComponent<CanvasGroup>();
			Tree(go, "Text:Text ButtonEdges:Image");
			scrollingMenuButtonPrefab = go.AddComponent<ButtonHelper>();
			scrollingMenuButtonPrefab.cellIdentifier = "ScrollingMenuButton";
			button.onClick.AddListener(scrollingMenuButtonPrefab.PressedScrollingMenuButtonMouse);
		}
		return scrollingMenuButtonPrefab;
	}

	// The logo's animation, which tells the logo when it has finished.
	private static RuntimeAnimatorController LogoAnimation()
	{
		// Unity's RuntimeAnimatorController has no public constructor, and its animationClips
		// property only has a getter, so a controller cannot be made this way at run time. In
		// Unity it is an asset built in the editor. In this stub, the controller is created with
		// new and handed its clips directly.
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.name = "AnimatedLogo";
		controller.animationClips = new AnimationClip[] { Clip("AnimatedLogo", 3f, "FinishedAnimating") };
		return controller;
	}

	private static GameObject slotPrefab;

	// The slot the inventory instantiates for each of its places, with the toolbar arrow.
	private static GameObject SlotPrefab()
	{
		if (slotPrefab == null)
		{
			slotPrefab = Prefab("InvSlot");
			slotPrefab.AddComponent<RectTransform>();
			slotPrefab.AddComponent<Image>();
			slotPrefab.AddComponent<Button>();
			Tree(slotPrefab, "InvItemIcon:Image InvItemCount:Text ItemName:Text ToolbarSlotNum:Text ToolbarArrowImage:Image");
			slotPrefab.AddComponent<InvSlot>();
		}
		return slotPrefab;
	}

	private static GameObject statsScreenPrefab;

	// The stats page that the character sheet instantiates.
	private static GameObject StatsScreenPrefab()
	{
		if (statsScreenPrefab == null)
		{
			statsScreenPrefab = Prefab("StatsScreen");
			statsScreenPrefab.AddComponent<RectTransform>();
			statsScreenPrefab.AddComponent<Canvas>();
			statsScreenPrefab.AddComponent<GraphicRaycaster>();
			Tree(statsScreenPrefab, "ScrollView:ScrollRect ScrollView/Text:Text");
			statsScreenPrefab.AddComponent<StatsScreen>();
		}
		return statsScreenPrefab;
	}

	// One player's MainGUI canvas: the menu (player 1's), the inventory and the sheets, each script's references filled.
	private static void PlayerGui(string n, bool first)
	{
		GameObject canvas = CanvasObj("MainGUI" + n);
		MainGUI mainGUI = canvas.AddComponent<MainGUI>();
		if (first)
		{
			mainGUI.menuGUI = MainMenu(canvas);
			GameObject proTip = Ui("ProTip", canvas);
			proTip.AddComponent<Canvas>();
			proTip.AddComponent<CanvasGroup>();
			Tree(proTip, "ProTipBox:Animator ProTipBox/Text:Text ProTipBox/ProTipEscText:Text ProTipBox/ProTipEscTextJ:Text ProTipBox/ProTipEscImage:Image");
			Fill(proTip.AddComponent<ProTip>());
			Label("IntroText", canvas).gameObject.SetActive(false);
			Label("PressStart", canvas);
			GameObject animatedLogo = Ui("AnimatedLogo", canvas, false);
			animatedLogo.AddComponent<Image>();
			animatedLogo.AddComponent<Animator>().runtimeAnimatorController = LogoAnimation();
			Fill(animatedLogo.AddComponent<AnimatedLogo>());
			Tree(canvas, "SkipCutscene/InstructionText1:Text SkipCutscene/InstructionTextImage1:Image");
			foreach (string box in new string[] { "DialogueBox", "DialogueBox2" })
			{
				GameObject dialogue = CanvasObj(box, canvas.transform);
				Tree(dialogue, "Text:Text TextFull:Text BigSlot/Text:Text InstructionText/InstructionText1:Text InstructionText/InstructionTextImage1:Image");
				Tree(Ui("SlotAgent", dialogue.transform.Find("BigSlot")), Portrait);
				Fill(dialogue.AddComponent<DialogueBox>());
			}
			canvas.transform.Find("DialogueBox2").GetComponent<Canvas>().enabled = false;
			GameObject questNotification = Ui("QuestNotification", canvas);
			questNotification.AddComponent<Animator>().runtimeAnimatorController = QuestNotificationAnimations();
			questNotification.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
			questNotification.AddComponent<CanvasGroup>();
			Tree(questNotification, "Blocker QuestNotificationBackground:Image");
			Tree(questNotification, "QuestNotificationTextHolder/QuestNotificationText:Text QuestNotificationTextHolder/QuestNotificationText2:Text QuestNotificationTextHolder/QuestNotificationRewardText:Text QuestNotificationTextHolder/QuestNotificationRewardImage:Image QuestNotificationTextHolder/QuestNotificationRewardCount:Text QuestNotificationTextHolder/QuestNotificationRewardItemText:Text QuestNotificationTextHolder/QuestNotificationRewardPlayerIdentifier:Text QuestNotificationTextHolder/QuestNotificationExtraText:Text");
			Tree(questNotification, "QuestNotificationTextHolder/QuestNotificationExtraTextGamepad/Text1:Text QuestNotificationTextHolder/QuestNotificationExtraTextGamepad/Text2:Text QuestNotificationTextHolder/QuestNotificationExtraTextGamepad/Image1:Image QuestNotificationTextHolder/QuestNotificationExtraTextGamepad/Image2:Image");
			Fill(questNotification.AddComponent<QuestNotification>());
			GameObject characterSelect = Ui("CharacterSelectMenu", canvas);
			characterSelect.AddComponent<Canvas>();
			characterSelect.AddComponent<GraphicRaycaster>();
			characterSelect.AddComponent<CanvasGroup>();
			Tree(characterSelect, "CharacterBoxes");
			mainGUI.characterSelect = characterSelect;
			CharacterSelect characterSelectScript = characterSelect.AddComponent<CharacterSelect>();
			for (int p = 0; p < 4; p++)
			{
				GameObject playerSlotAgent = UnityEngine.Object.Instantiate(SlotAgentPrefab(), characterSelect.transform);
				playerSlotAgent.name = "PlayerSlotAgent" + (p + 1);
				characterSelectScript.slotAgentAnimator[p] = playerSlotAgent.GetComponent<Animator>();
			}
			Fill(characterSelectScript);
			GameObject interfaceTarget = Ui("InterfaceTarget", canvas, false);
			interfaceTarget.AddComponent<Image>();
			Tree(interfaceTarget, "InterfaceTargetText:Text InterfaceTargetText2:Text");
			interfaceTarget.AddComponent<InterfaceTarget>();
		}
		Tree(canvas, "SelectionBox:Canvas:Animator SelectionBox2:Canvas:Animator SelectionBox3:Canvas:Animator SelectionBox4:Canvas:Animator SelectionBoxCharSelect:Canvas:Animator");
		GameObject inventory = Ui("Inventory", canvas);
		inventory.tag = "Inventory";
		inventory.AddComponent<CanvasGroup>();
		Tree(inventory, "Mask/InvContent:Canvas:GraphicRaycaster Mask/InvContent/InstructionText/InstructionText1:Text Mask/InvContent/InstructionText/InstructionText2:Text Mask/InvContent/InstructionText/InstructionText3:Text Mask/InvContent/InstructionText/InstructionText4:Text");
		Tree(inventory, "Mask/InvContent/InstructionText/InstructionTextImage1:Image Mask/InvContent/InstructionText/InstructionTextImage2:Image Mask/InvContent/InstructionText/InstructionTextImage3:Image Mask/InvContent/InstructionText/InstructionTextImage4:Image");
		Tree(inventory, "CursorTextHolder:Canvas CursorTextHolder/CursorText:Text:Canvas CursorTextHolder/CursorText2:Text:Canvas CursorTextHolder/CursorText3:Text:Canvas CursorTextHolder/CursorText4:Text:Canvas CursorTextHolder/CursorText5:Text:Canvas CursorTextHolder/CursorTextBackground:Image:Canvas CursorTextHolder/CursorTextBackground2:Image:Canvas");
		Tree(inventory, "InvBackground:Image ItemButtons:CanvasGroup DraggedItem:Image:Canvas DraggedItem/Text:Text");
		GameObject itemButtons = inventory.transform.Find("ItemButtons").gameObject;
		for (int b = 0; b < 6; b++)
		{
			Btn("ItemButton" + b, itemButtons, string.Empty, null);
		}
		GameObject tooltip = Ui("Tooltip", inventory);
		Tooltip(tooltip);
		mainGUI.invContent = inventory.transform.Find("Mask/InvContent").gameObject;
		InvInterface invInterface = inventory.AddComponent<InvInterface>();
		invInterface.slots = SlotPrefab();
		invInterface.slotAgent = SlotAgentPrefab();
		invInterface.tooltip = tooltip;
		invInterface.tooltipCanvas = tooltip.GetComponent<Canvas>();
		Fill(invInterface);
		invInterface.draggedItem.SetActive(false);
		invInterface.invBackground.SetActive(false);
		GameObject toolbar = Ui("Toolbar", canvas);
		toolbar.AddComponent<CanvasGroup>();
		toolbar.AddComponent<Canvas>();
		toolbar.AddComponent<Image>();
		Img("ToolbarBackground", toolbar);
		Tree(toolbar, "PanelEdgesJ:Image Mask/PanelEdges:Image Mask/PanelEdgesK:Image");
		Sheet<CharacterSheet>(canvas, "CharacterSheet", "Background:Image Image:Image InstructionText/InstructionText1:Text InstructionText/InstructionTextImage1:Image PanelEdges:Image ScrollView:ScrollRect ScrollView/Text:Text Scrollbar:Scrollbar Scrollbar/Background:Image Scrollbar/PanelEdges:Image Text:Text").statsScreenGO = StatsScreenPrefab();
		Sheet<BigImage>(canvas, "BigImage", "Background:Image Image:Image PanelEdges:Image ScrollViewBigImage:ScrollRect ScrollViewBigImage/DetailsText:Text ScrollbarBigImage:Scrollbar Text:Text");
		Sheet<BigMessage>(canvas, "BigMessage", "Background:Image Image:Image InstructionText/InstructionText1:Text InstructionText/InstructionTextImage1:Image PanelEdges:Image Text:Text");
		Sheet<SetSeed>(canvas, "SetSeed", "Background:Image InstructionText/InstructionText1:Text InstructionText/InstructionText2:Text InstructionText/InstructionTextImage1:Image InstructionText/InstructionTextImage2:Image PanelEdges:Image SetSeedEntryField:InputField Text:Text");
		Sheet<ArcadeGUI>(canvas, "ArcadeGUI", "CharacterSelect Continue/ContinueCountText:Text Continue/ContinueText:Text PressStart/PressStartText:Text");
		if (first)
		{
			GameObject questSheet = Ui("QuestSheet", canvas);
			questSheet.AddComponent<Canvas>();
			questSheet.AddComponent<GraphicRaycaster>();
			questSheet.AddComponent<CanvasGroup>();
			Label("TeleportMessage", questSheet);
			Ui("LineObjectNest", questSheet);
			for (int q = 1; q <= 4; q++)
			{
				NewQuestSlot(Ui("QuestSlot" + q, questSheet));
			}
			GameObject minimapBig = Ui("MinimapBig", questSheet);
			minimapBig.AddComponent<Image>();
			Tree(minimapBig, "PlayerMarker:QuestMarkerSmall PlayerMarker2:QuestMarkerSmall PlayerMarker3:QuestMarkerSmall PlayerMarker4:QuestMarkerSmall PlayerMarker5:QuestMarkerSmall PlayerMarker/Image1:Image PlayerMarker2/Image1:Image PlayerMarker3/Image1:Image PlayerMarker4/Image1:Image PlayerMarker5/Image1:Image StartingChunk:Image:QuestMarkerSmall EndingChunk:Image:QuestMarkerSmall");
			Fill(minimapBig.AddComponent<MinimapBig>());
			Fill(questSheet.AddComponent<QuestSheet>());
		}
		else
		{
			// The players share the first player's quest sheet (its slots and the big map have names the code finds in the whole scene),
			// its menu, quest notification, character select and dialogue box (which only player 1's MainGUI opens).
			MainGUI firstGUI = GameObject.Find("MainGUI").GetComponent<MainGUI>();
			mainGUI.menuGUI = firstGUI.menuGUI;
			mainGUI.characterSelect = firstGUI.characterSelect;
			mainGUI.characterSelectScript = firstGUI.characterSelectScript;
			mainGUI.questNotification = firstGUI.questNotification;
			mainGUI.questSheet = firstGUI.questSheet;
			mainGUI.questSheetScript = firstGUI.questSheetScript;
			mainGUI.dialogueBox = firstGUI.dialogueBox;
			mainGUI.dialogueBoxScript = firstGUI.dialogueBoxScript;
		}
		Sheet<StatsScreen>(canvas, "StatsScreen", "ScrollView:ScrollRect ScrollView/Text:Text");
		string scrollingMenu = "Content ControlInstructions Details/DetailsImage:Image Details/DetailsText:Text Details/DetailsTitle:Text InstructionTextMain:Text InstructionText/InstructionText1:Text InstructionText/InstructionText2:Text InstructionText/InstructionText3:Text InstructionText/InstructionText4:Text InstructionText/InstructionTextImage1:Image InstructionText/InstructionTextImage2:Image InstructionText/InstructionTextImage3:Image InstructionText/InstructionTextImage4:Image InstructionText/InstructionTextImage5:Image InstructionTextB/InstructionText1:Text InstructionTextB/InstructionText2:Text InstructionTextB/InstructionText3:Text MoneySlot/ItemImage:Image MoneySlot/MoneyText:Text MoneySlot:MoneySlot NuggetSlot/ItemImage:Image NuggetSlot/NuggetText:Text NuggetSlot:NuggetSlot ScrollView:ScrollRect ScrollView/Content ScrollViewDetails:ScrollRect ScrollViewDetails/DetailsText:Text ScrollViewNew:ScrollRect Scrollbar:Scrollbar ScrollbarDetails:Scrollbar ScrollerController:ScrollerController ScrollingMenuTitle:Text";
		ScrollingMenuScroller(Sheet<ScrollingMenu>(canvas, "ScrollingMenu", scrollingMenu));
		ScrollingMenuScroller(Sheet<ScrollingMenu>(canvas, "ScrollingMenuPersonal", scrollingMenu));
		CharacterCreationSheet(canvas);
		CanvasObj("CreditsList", canvas.transform).AddComponent<CreditsList>().credits.Add("Credits");
		mainGUI.controlMapper = GameObject.Find("ControlMapper");
		mainGUI.controlMapperCanvas = mainGUI.controlMapper.transform.Find("Canvas");
		mainGUI.controlMapper2 = GameObject.Find("ControlMapper2");
		mainGUI.controlMapper2Canvas = mainGUI.controlMapper2.transform.Find("Canvas");
		Fill(mainGUI);
		Unfill(mainGUI, "curSelected", "previousCurSelectedCharSelect", "lastSelectedSlot", "lastSelectedPlayerSlot", "lastSelectedPlayerSlotChest", "lastSelectedChestSlot", "lastUseObject");
		mainGUI.scrollingMenuScript = canvas.transform.Find("ScrollingMenu").GetComponent<ScrollingMenu>();
		mainGUI.scrollingMenuPersonalScript = canvas.transform.Find("ScrollingMenuPersonal").GetComponent<ScrollingMenu>();
	}

	// The character creation sheet: its menus and prompts, the buttons of each setting with their value text, the name fields, the lists
	// and details of each menu, the portrait and the instructions that its Awake finds.
	private static void CharacterCreationSheet(GameObject canvas)
	{
		string details = "/Details/DetailsTitle:Text {0}/Details/DetailsText:Text {0}/Details/DetailsImage:Image ";
		string list = "{0}/ScrollView:ScrollRect {0}/ScrollView/Content {0}/Scrollbar:Scrollbar {0}/ScrollerController:ScrollerController ";
		string kids = "CharacterCreationTitle:Text MenuSelector/Text2:Text SavePrompt ClearCharacterPrompt CancelPrompt Notification LoadSelection/LoadSelectionTitle:Text LoadSelection/DeletePrompt PointTally/DetailsText:Text SortByText:Text NuggetSlot/ItemImage:Image NuggetSlot/NuggetText:Text NuggetSlot:NuggetSlot ";
		kids += "BasicDetails/CharacterName/CharacterNameField:InputField BasicDetails/CharacterDescription/CharacterDescriptionField:InputField Appearance/CharacterCreationBigSlot/SlotAgent InstructionTextMain:Text ";
		kids += "InstructionText/InstructionText1:Text InstructionText/InstructionText2:Text InstructionText/InstructionText3:Text InstructionText/InstructionTextImage1:Image InstructionText/InstructionTextImage2:Image InstructionText/InstructionTextImage3:Image InstructionText/InstructionTextImage4:Image InstructionText/InstructionTextImageLB:Image InstructionText/InstructionTextImageRB:Image ";
		foreach (string menu in new string[] { "LoadSelection", "TraitSelection", "ItemSelection", "AbilitiesSelection" })
		{
			kids += string.Format(list, menu) + string.Format("{0}" + details, menu);
		}
		kids += string.Format("{0}" + details, "Attributes");
		foreach (string button in new string[] { "Attributes/Strength", "Attributes/Endurance", "Attributes/Accuracy", "Attributes/Speed", "Appearance/BodyType", "Appearance/BodyColor", "Appearance/HairType", "Appearance/HairColor", "Appearance/FacialHair", "Appearance/SkinColor", "Appearance/LegsColor", "Appearance/EyesType", "Appearance/EyesColor", "Appearance/StartingHeadPiece", "Appearance/Randomize", "PointTally/SaveCharacterButton", "LoadSelection/DeleteCharacterButton", "SortByButton", "ClearCharacterButton", "Cancel", "LoadSelection/Cancel", "LoadCharacterButton" })
		{
			kids += button + "/Text:Text " + button + "/Text2:Text " + button + "/ButtonImage:Image " + button + ":Image:Button:MenuButtonHelper ";
		}
		foreach (string prompt in new string[] { "SavePrompt", "ClearCharacterPrompt", "CancelPrompt", "LoadSelection/DeletePrompt" })
		{
			kids += prompt + "/Text:Text " + prompt + "/YesButton:Image:Button:MenuButtonHelper " + prompt + "/NoButton:Image:Button:MenuButtonHelper ";
		}
		kids += "Notification/Text:Text Notification/OKButton:Image:Button:MenuButtonHelper BasicDetails/CharacterName/Text:Text BasicDetails/CharacterDescription/Text:Text Appearance/ImportBodyInstructions:Text BasicDetails/CharacterName/CharacterNameField/Placeholder:Text BasicDetails/CharacterDescription/CharacterDescriptionField/Placeholder:Text ";
		foreach (string part in Portrait.Replace(" Arm2:", " Arms/Arm2:").Split(' '))
		{
			kids += "Appearance/CharacterCreationBigSlot/SlotAgent/" + part + " ";
		}
		kids += "Appearance/CharacterCreationBigSlot/InvItemIcon:Image Appearance/CharacterCreationBigSlot/InvItemCount:Text Appearance/CharacterCreationBigSlot/ToolbarSlotNum:Text Appearance/CharacterCreationBigSlot:Image:Button:InvSlot";
		CharacterCreation characterCreation = Sheet<CharacterCreation>(canvas, "CharacterCreation", kids);
		Transform tr = characterCreation.transform;
		// Hidden in the scene until a player opens it at the character select.
		characterCreation.GetComponent<Canvas>().enabled = false;
		characterCreation.GetComponent<GraphicRaycaster>().enabled = false;
		foreach (string menu in new string[] { "LoadSelection", "TraitSelection", "ItemSelection", "AbilitiesSelection" })
		{
			ScrollerController scrollerController = tr.Find(menu + "/ScrollerController").GetComponent<ScrollerController>();
			scrollerController.myScroller = tr.Find(menu + "/ScrollView").gameObject.AddComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
			scrollerController.scrollingMenuButtonPrefab = ScrollingMenuButtonPrefab();
		}
		tr.Find("PointTally/SaveCharacterButton").GetComponent<Button>().onClick.AddListener(characterCreation.PressedSave);
		tr.Find("SavePrompt/YesButton").GetComponent<Button>().onClick.AddListener(characterCreation.DoSave);
		tr.Find("SavePrompt/NoButton").GetComponent<Button>().onClick.AddListener(characterCreation.CloseSavePrompt);
		tr.Find("Notification/OKButton").GetComponent<Button>().onClick.AddListener(characterCreation.CloseNotification);
		tr.Find("LoadCharacterButton").GetComponent<Button>().onClick.AddListener(characterCreation.PressedLoad);
		tr.Find("LoadSelection/Cancel").GetComponent<Button>().onClick.AddListener(characterCreation.CloseLoad);
		tr.Find("LoadSelection/DeleteCharacterButton").GetComponent<Button>().onClick.AddListener(characterCreation.ToggleDeleteMode);
		tr.Find("LoadSelection/DeletePrompt/YesButton").GetComponent<Button>().onClick.AddListener(characterCreation.DoDelete);
		tr.Find("LoadSelection/DeletePrompt/NoButton").GetComponent<Button>().onClick.AddListener(characterCreation.CloseDeletePrompt);
		tr.Find("ClearCharacterButton").GetComponent<Button>().onClick.AddListener(characterCreation.PressedClearCharacter);
		tr.Find("ClearCharacterPrompt/YesButton").GetComponent<Button>().onClick.AddListener(characterCreation.DoClearCharacter);
		tr.Find("ClearCharacterPrompt/NoButton").GetComponent<Button>().onClick.AddListener(characterCreation.CloseClearCharacterPrompt);
		tr.Find("Cancel").GetComponent<Button>().onClick.AddListener(characterCreation.OpenCancelPrompt);
		tr.Find("CancelPrompt/YesButton").GetComponent<Button>().onClick.AddListener(characterCreation.CloseFromCancelPrompt);
		tr.Find("CancelPrompt/NoButton").GetComponent<Button>().onClick.AddListener(characterCreation.CloseCancelPrompt);
		tr.Find("SortByButton").GetComponent<Button>().onClick.AddListener(characterCreation.PressedSortBy);
		tr.Find("Appearance/Randomize").GetComponent<Button>().onClick.AddListener(characterCreation.RandomizeAppearance);
		tr.Find("BasicDetails/CharacterName/CharacterNameField").GetComponent<InputField>().onEndEdit.AddListener(delegate { characterCreation.SetBasicDetails(); });
		// The arrows of the menu selector and of each attribute and look, which step it back or on.
		Btn("LeftArrow", tr.Find("MenuSelector"), "<", characterCreation.DecreaseMenuSelector);
		Btn("RightArrow", tr.Find("MenuSelector"), ">", characterCreation.IncreaseMenuSelector);
		foreach (string setting in new string[] { "Attributes/Strength", "Attributes/Endurance", "Attributes/Accuracy", "Attributes/Speed", "Appearance/BodyType", "Appearance/BodyColor", "Appearance/HairType", "Appearance/HairColor", "Appearance/FacialHair", "Appearance/SkinColor", "Appearance/LegsColor", "Appearance/EyesType", "Appearance/EyesColor", "Appearance/StartingHeadPiece" })
		{
			string name = setting.Substring(setting.IndexOf('/') + 1);
			bool stat = setting.StartsWith("Attributes");
			Btn("LeftArrow", tr.Find(setting), "<", delegate { if (stat) characterCreation.DecreaseStat(name); else characterCreation.DecreaseAppearance(name); });
			Btn("RightArrow", tr.Find(setting), ">", delegate { if (stat) characterCreation.IncreaseStat(name); else characterCreation.IncreaseAppearance(name); });
		}
	}

	// Fields that hold what the player selects or uses while playing, empty in the editor: Fill's placeholders are taken away.
	private static void Unfill(Component c, params string[] fields)
	{
		foreach (string field in fields)
		{
			System.Reflection.FieldInfo f = c.GetType().GetField(field);
			UnityEngine.Object v = (UnityEngine.Object)f.GetValue(c);
			GameObject go = v is Component ? ((Component)v).gameObject : v as GameObject;
			if (go != null)
			{
				UnityEngine.Object.DestroyImmediate(go);
			}
			f.SetValue(c, null);
		}
	}

	private static T Sheet<T>(GameObject canvas, string name, string kids) where T : Component
	{
		GameObject go = Ui(name, canvas);
		go.AddComponent<Canvas>();
		go.AddComponent<GraphicRaycaster>();
		go.AddComponent<CanvasGroup>();
		Tree(go, kids);
		T script = go.AddComponent<T>();
		Fill(script);
		return script;
	}

	// A quest slot with the texts, images and item slots its Start finds.
	private static QuestSlot NewQuestSlot(GameObject go)
	{
		go.AddComponent<CanvasGroup>();
		Kids(go, "Arms Body:Image Head Legs OptionalText:Text PanelEdges:Image QuestActionButtonReplacementText:Text QuestBackground:Image QuestColorIndicator:Image QuestDescription:Text QuestImage1:Image QuestImage2:Image QuestImage3:Image QuestInstruction1:Text QuestInstruction2:Text QuestInstruction3:Text QuestRewards:Text QuestStartingItems:Text QuestStatus:Text QuestTitle:Text");
		Tree(go, "QuestActionButton/Text:Text QuestActionButton/ButtonImage:Image QuestActionButton:Image:Button");
		foreach (string slotName in new string[] { "FakeSlot", "QuestInstructionItem1", "QuestInstructionItem2", "QuestReward1", "QuestReward2", "QuestStartingItem1", "QuestStartingItem2" })
		{
			Slot(slotName, go.transform).tag = "QuestInvSlot";
		}
		QuestSlot slot = go.AddComponent<QuestSlot>();
		go.transform.Find("QuestActionButton").GetComponent<Button>().onClick.AddListener(slot.PushedButton);
		Fill(slot);
		return slot;
	}

	// The quest notification's clips that tell it when they end, in unscaled time as the game stops time under them: the death (its
	// DeathAnimationCompleted event), the floor's start and its level feeling (AnimationCompleted), and the mission's end (SetCanStopAnim, which lets
	// a key close it).
	private static RuntimeAnimatorController QuestNotificationAnimations()
	{
		RuntimeAnimatorController controller = new RuntimeAnimatorController();
		controller.name = "QuestNotification";
		controller.animationClips = new AnimationClip[] { Clip("QuestNotificationDead1", 2f, "DeathAnimationCompleted"), Clip("LevelStart", 3f, "AnimationCompleted"), Clip("LevelFeeling", 3f, "AnimationCompleted"), Clip("MissionComplete1", 1f, "SetCanStopAnim"), Clip("MissionComplete2", 1f, "SetCanStopAnim") };
		return controller;
	}

	// A clip of LENGTH seconds that sends EVENTNAME as it ends.
	private static AnimationClip Clip(string name, float length, string eventName)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		// Unity's AnimationClip.length is read-only and comes from the clip's curves and frame
		// rate. This stub lets the length be set, which places the event at the clip's end.
		clip.length = length;
		// Unity's AnimationEvent only has a parameterless constructor, with time and functionName
		// set as fields afterwards. This stub's constructor takes the time and the function name
		// as arguments.
		clip.events = new AnimationEvent[] { new AnimationEvent(length, eventName) };
		return clip;
	}
}
