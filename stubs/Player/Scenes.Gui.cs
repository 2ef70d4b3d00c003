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
			Ui("HealthBar", nonClickable).AddComponent<HealthBar>();
			Ui("SkillBar", nonClickable).AddComponent<SkillBar>();
			Ui("StatusEffectDisplay", nonClickable).AddComponent<StatusEffectDisplay>();
			Ui("BuffDisplay", nonClickable).AddComponent<BuffDisplay>();
			Fill(nonClickable.AddComponent<NonClickableGUI>());
			CanvasObj("WorldSpaceGUI" + n).AddComponent<WorldSpaceGUI>();
			Ui("WeaponSelection" + n, nonClickable);
			Ui("ObjectInfoNestP" + i, (Transform)null);
			Ui("QuestSlot" + i, nonClickable).AddComponent<QuestSlot>();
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
			Fill(proTip.AddComponent<ProTip>());
			Label("IntroText", canvas);
			Fill(Ui("AnimatedLogo", canvas).AddComponent<AnimatedLogo>());
			GameObject dialogue = CanvasObj("DialogueBox", canvas.transform);
			Fill(dialogue.AddComponent<DialogueBox>());
			Fill(Ui("QuestNotification", canvas).AddComponent<QuestNotification>());
			GameObject characterSelect = Ui("CharacterSelectMenu", canvas);
			characterSelect.AddComponent<CanvasGroup>();
			mainGUI.characterSelect = characterSelect;
			Fill(characterSelect.AddComponent<CharacterSelect>());
		}
		GameObject inventory = Ui("Inventory", canvas);
		inventory.tag = "Inventory";
		inventory.AddComponent<CanvasGroup>();
		Fill(inventory.AddComponent<InvInterface>());
		Ui("Toolbar", canvas).AddComponent<CanvasGroup>();
		Fill(Ui("CharacterSheet", canvas).AddComponent<CharacterSheet>());
		Fill(Ui("BigImage", canvas).AddComponent<BigImage>());
		Fill(Ui("BigMessage", canvas).AddComponent<BigMessage>());
		Fill(Ui("SetSeed", canvas).AddComponent<SetSeed>());
		Fill(Ui("ArcadeGUI", canvas).AddComponent<ArcadeGUI>());
		Fill(Ui("QuestSheet", canvas).AddComponent<QuestSheet>());
		Fill(Ui("StatsScreen", canvas).AddComponent<StatsScreen>());
		Fill(Ui("ScrollingMenu", canvas).AddComponent<ScrollingMenu>());
		Fill(Ui("CharacterCreation", canvas).AddComponent<CharacterCreation>());
		Fill(mainGUI);
	}
}
