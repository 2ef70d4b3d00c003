// The MainGame GUI: the four players' MainGUI, NonClickableGUI and WorldSpaceGUI canvases, the maps, texts, holders and slots that the code finds by name.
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

	private static void Gui()
	{
		Obj("EventSystem").AddComponent<EventSystem>();
		for (int i = 1; i <= 4; i++)
		{
			string n = i == 1 ? string.Empty : i.ToString();
			PlayerGui(n, i == 1);
			GameObject nonClickable = CanvasObj("NonClickableGUI" + n);
			GameObject healthBar = Ui("HealthBar", nonClickable);
			Kids(healthBar, "HealthBarDynamic:Image HealthBarDynamic2:Image HealthBarFlash:CanvasGroup HealthBarStatic:Image HealthBarText:Text HealthBarFace");
			Kids(healthBar.transform.Find("HealthBarFace").gameObject, "Head:Image Eyes:Image Hair:Image FacialHair:Image");
			healthBar.AddComponent<HealthBar>();
			GameObject skillBar = Ui("SkillBar", nonClickable);
			Kids(skillBar, "SkillBarDynamic:Image SkillBarDynamicTextHolder SkillBarStatic:Image SkillBarText:Text SkillBarLevelNum:Text Text:Text");
			Kids(skillBar.transform.Find("SkillBarDynamicTextHolder").gameObject, "SkillBarDynamicText:Animator:Text");
			skillBar.AddComponent<SkillBar>();
			GameObject statusEffects = Ui("StatusEffectDisplay", nonClickable);
			Kids(statusEffects, "Mask");
			statusEffects.AddComponent<StatusEffectDisplay>();
			GameObject buffDisplay = Ui("BuffDisplay", nonClickable);
			Kids(buffDisplay, "WeaponSlot:EquippedItemSlot MoneySlot:MoneySlot");
			buffDisplay.AddComponent<BuffDisplay>();
			Fill(nonClickable.AddComponent<NonClickableGUI>());
			CanvasObj("WorldSpaceGUI" + n).AddComponent<WorldSpaceGUI>();
			Ui("WeaponSelection" + n, nonClickable);
			Ui("ObjectInfoNestP" + i, (Transform)null);
			NewQuestSlot(Ui("QuestSlot" + i, nonClickable));
		}

		GameObject hud = CanvasObj("HUD");
		Img("Divider", hud).enabled = false;
		Img("Divider2", hud).enabled = false;
		Img("Player4Blocker", hud).enabled = false;
		Label("VersionText", hud);
		Label("VersionText2", hud);
		Label("DailyRunText", hud);
		Ui("CoopMinimapSpot", hud).AddComponent<CanvasGroup>();
		foreach (string holder in new string[] { "QuestMarkerNest", "OperatingBarNest", "PlayerIndicatorNest", "QuestNotificationBehindHolder", "QuestNotificationInFrontHolder" })
		{
			Ui(holder, hud);
		}
		GameObject nuggets = CanvasObj("NuggetDisplay");
		Fill(Ui("NuggetSlot", nuggets).AddComponent<NuggetSlot>());

		GameObject minimap = CanvasObj("Minimap");
		minimap.AddComponent<Image>();
		Fill(minimap.AddComponent<Minimap>());
		GameObject minimapBig = CanvasObj("MinimapBig");
		minimapBig.AddComponent<Image>();
		Fill(minimapBig.AddComponent<MinimapBig>());

		CanvasObj("ControlMapper").AddComponent<Rewired.UI.ControlMapper.ControlMapper>();
		CanvasObj("ControlMapper2").AddComponent<Rewired.UI.ControlMapper.ControlMapper>();
		GameObject chat = CanvasObj("Chatlog");
		Fill(chat.AddComponent<Chatlog>());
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
			proTip.AddComponent<CanvasGroup>();
			Label("Text", Ui("ProTipBox", proTip));
			Fill(proTip.AddComponent<ProTip>());
			Label("IntroText", canvas);
			Fill(Ui("AnimatedLogo", canvas).AddComponent<AnimatedLogo>());
			GameObject dialogue = CanvasObj("DialogueBox", canvas.transform);
			Kids(dialogue, "Text:Text TextFull:Text InstructionText:Text BigSlot SlotAgent");
			Kids(dialogue.transform.Find("SlotAgent").gameObject, "Head:Image Body:Image Arms Legs Arm2:Image");
			Fill(dialogue.AddComponent<DialogueBox>());
			GameObject questNotification = Ui("QuestNotification", canvas);
			Kids(questNotification, "Blocker QuestNotificationBackground:Image QuestNotificationTextHolder");
			Fill(questNotification.AddComponent<QuestNotification>());
			GameObject characterSelect = Ui("CharacterSelectMenu", canvas);
			characterSelect.AddComponent<CanvasGroup>();
			mainGUI.characterSelect = characterSelect;
			Fill(characterSelect.AddComponent<CharacterSelect>());
		}
		GameObject inventory = Ui("Inventory", canvas);
		Kids(inventory, "CharacterBoxes InstructionText:Text InterfaceTarget:InterfaceTarget InvItemCount:Text InvItemIcon:Image ItemActionImage:Image ItemActionImage2:Image ItemActionImage3:Image Scaler SelectionBox SelectionBox2 SelectionBox3 SelectionBox4 SelectionBoxCharSelect ToolbarArrowImage:Image ToolbarSlotNum:Text");
		inventory.tag = "Inventory";
		inventory.AddComponent<CanvasGroup>();
		Fill(inventory.AddComponent<InvInterface>());
		Ui("Toolbar", canvas).AddComponent<CanvasGroup>();
		Sheet<CharacterSheet>(canvas, "CharacterSheet", "Background:Image Image:Image InstructionText:Text PanelEdges:Image ScrollView:ScrollRect Scrollbar:Scrollbar Text:Text");
		Sheet<BigImage>(canvas, "BigImage", "Background:Image Image:Image PanelEdges:Image ScrollViewBigImage:ScrollRect ScrollbarBigImage:Scrollbar Text:Text");
		Sheet<BigMessage>(canvas, "BigMessage", "Background:Image Image:Image InstructionText:Text PanelEdges:Image Text:Text");
		Sheet<SetSeed>(canvas, "SetSeed", "Background:Image InstructionText:Text PanelEdges:Image SetSeedEntryField:InputField Text:Text");
		Sheet<ArcadeGUI>(canvas, "ArcadeGUI", "CharacterSelect Continue ContinueCountText:Text ContinueText:Text PressStart:Text PressStartText:Text");
		GameObject questSheet = Ui("QuestSheet", canvas);
		Label("TeleportMessage", questSheet);
		for (int q = 1; q <= 3; q++)
		{
			NewQuestSlot(Ui("QuestSlot" + q, questSheet));
		}
		Fill(questSheet.AddComponent<QuestSheet>());
		Sheet<StatsScreen>(canvas, "StatsScreen", "ScrollView:ScrollRect");
		Sheet<ScrollingMenu>(canvas, "ScrollingMenu", "Content ControlInstructions Details DetailsImage:Image DetailsText:Text DetailsTitle:Text InstructionText:Text InstructionTextB:Text InstructionTextMain:Text MoneySlot:MoneySlot NuggetSlot:NuggetSlot ScrollView:ScrollRect ScrollViewDetails:ScrollRect ScrollViewNew:ScrollRect Scrollbar:Scrollbar ScrollbarDetails:Scrollbar ScrollerController:ScrollerController ScrollingMenuTitle:Text");
		Sheet<CharacterCreation>(canvas, "CharacterCreation", "CharacterCreationTitle:Text");
		Fill(mainGUI);
	}

	private static T Sheet<T>(GameObject canvas, string name, string kids) where T : Component
	{
		GameObject go = Ui(name, canvas);
		go.AddComponent<Canvas>();
		go.AddComponent<CanvasGroup>();
		Kids(go, kids);
		T script = go.AddComponent<T>();
		Fill(script);
		return script;
	}

	// A quest slot with the texts, images and item slots its Start finds.
	private static QuestSlot NewQuestSlot(GameObject go)
	{
		Kids(go, "Arms Body:Image ButtonImage:Image FakeSlot:InvSlot Head Legs LineObjectNest OptionalText:Text PanelEdges:Image QuestActionButton:Image:Button QuestActionButtonReplacementText:Text QuestBackground:Image QuestColorIndicator:Image QuestDescription:Text QuestImage1:Image QuestImage2:Image QuestImage3:Image QuestInstruction1:Text QuestInstruction2:Text QuestInstruction3:Text QuestInstructionItem1:InvSlot QuestInstructionItem2:InvSlot QuestReward1:InvSlot QuestReward2:InvSlot QuestRewards:Text QuestStartingItem1:InvSlot QuestStartingItem2:InvSlot QuestStartingItems:Text QuestStatus:Text QuestTitle:Text");
		foreach (InvSlot invSlot in go.GetComponentsInChildren<InvSlot>(true))
		{
			Label("ToolbarSlotNum", invSlot.gameObject);
		}
		QuestSlot slot = go.AddComponent<QuestSlot>();
		Fill(slot);
		return slot;
	}
}
