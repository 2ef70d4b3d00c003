// The title and pause menu (MainGUI/MainMenu, a MenuGUI): its buttons and panels by the names the menu code finds, each button doing what the menu's SelectButton does for its name.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	private static MenuGUI MainMenu(GameObject mainGUI)
	{
		GameObject root = Ui("MainMenu", mainGUI);
		root.AddComponent<CanvasGroup>();
		MenuGUI menu = root.AddComponent<MenuGUI>();
		menu.titleScreen = SessionDataBig.sessionDataBig == null || !SessionDataBig.sessionDataBig.startedGame;
		GameObject blackScreen = Img("BlackScreen", root).gameObject;
		menu.blackScreen = blackScreen;
		menu.blackScreenCanvasGroup = blackScreen.AddComponent<CanvasGroup>();
		menu.blackScreenCanvasGroup.blocksRaycasts = false;
		menu.screenBlocker = Ui("ScreenBlocker", root, false);
		Label("Text", menu.screenBlocker);
		Label("CreditsTextFake", root);
		foreach (string title in new string[] { "CreditsTitle", "CreditsTitle2", "CreditsTitle3", "CreditsTitle4", "CreditsTitle5", "CreditsTitle6" })
		{
			Label(title, root);
		}
		Tree(root, "NuggetSlot/ItemImage:Image NuggetSlot/NuggetText:Text NuggetSlot:NuggetSlot PressInteractConsole/PressInteractConsoleText:Text");
		root.transform.Find("PressInteractConsole").gameObject.SetActive(false);
		Btn("SoundtrackButton", root, "", menu.PressedGetSoundtrackButton);
		menu.titleScreenPanel = Ui("TitleScreenPanel", root, false);
		Tree(menu.titleScreenPanel, "TitleScreenPanelCanvas:CanvasGroup TitleScreenPanelCanvas/GameButtonsGroup:VerticalLayoutGroup TitleScreenPanelCanvas/MutatorsPanel:ContentSizeFitter TitleScreenPanelCanvas/TotemPanel:ContentSizeFitter");
		GameObject websiteCTA = Ui("WebsiteCTA", root);
		Label("CTAtext", websiteCTA);
		Btn("DownloadButton", websiteCTA, "Download", menu.PressedDownloadButton);
		GameObject websiteCTABeta = Ui("WebsiteCTABeta", root);
		Label("CTAtext", websiteCTABeta);
		Btn("DownloadBetaButton", websiteCTABeta, "Download", menu.PressedGetBetaButton);
		Btn("LatestDevlogButton", root, "Devlog", menu.PressedDevlogButton).gameObject.SetActive(false);
		MenuButtons(menu, root, "StartNewGame", "ResumeGame", "SettingsButton", "ReadThisButton", "GiveFeedback", "MusicSetting", "Quit");

		Panel(menu, "gameStartMenu", "QuickStartButton", "HomeBaseButton", "DailyRunButton", "MultiplayerMenuButton", "GoBackButtonGameStartMenu");
		GameObject charSelect = Panel(menu, "characterSelect", "StartButton", "StartButton2", "StartButton3", "StartButton4", "StartBackButton");
		Btn("ControllerSelect1", charSelect, "Keyboard", delegate { menu.PressedControllerSelect(1); });
		Btn("ControllerSelect2", charSelect, "None", delegate { menu.PressedControllerSelect(2); });
		menu.lightingSelectText = Btn("LightingButton", charSelect, "Full", menu.PressedLightingSelect).transform.Find("Text").GetComponent<Text>();
		Label("CharacterSelectText1", charSelect);
		Label("CharacterSelectText2", charSelect);
		Label("SteamOnlyText3", charSelect);
		Label("SteamOnlyText4", charSelect);
		foreach (string character in new string[] { "Hobo", "Soldier", "Gangbanger", "Thief" })
		{
			Btn(character + "Button", charSelect, character, delegate { menu.PressedCharSelected(character); });
			Btn(character + "Button2", charSelect, character, delegate { menu.PressedCharSelected2(character); });
		}
		Panel(menu, "dailyRunScreen", "StartDailyRunButton", "DailyRunLeaderboardsButton", "GoBackButtonDailyRun");
		Label("DailyRunClockText", menu.dailyRunScreenContent);
		Label("DailyRunInfoText", menu.dailyRunScreenContent);
		Label("DailyRunMutatorDetailsText", menu.dailyRunScreenContent);
		MenuButtons(menu, Panel(menu, "creditsMenu"), "DoneButtonCreditsMenu");
		Label("CreditsText", menu.creditsMenuContent);
		Panel(menu, "multiplayerMenu", "MultiplayerHostButton", "MultiplayerJoinButton", "MultiplayerLANButton", "MultiplayerSettingsButton", "GoBackButtonMultiplayerMenu");
		GameObject host = Panel(menu, "multiplayerHost", "StartHostMatchButton", "ResumeHostMatchButton", "HostNameButton", "HostPlayerNameButton", "HostPasswordButton", "GoBackButtonMultiplayerHost");
		Rows(host, menu, "LevelHostButton", "PlayerLimitButton");
		Field("HostNameField", host, "HostNameButton");
		Field("HostPlayerNameField", host, "HostPlayerNameButton");
		Field("HostPasswordField", host, "HostPasswordButton");
		GameObject join = Panel(menu, "multiplayerJoin", "RefreshGamesButton", "ClientPlayerNameButton", "GoBackButtonMultiplayerJoin");
		Rows(join, menu, "RegionButton", "FilterButton");
		Field("ClientPlayerNameField", join, "ClientPlayerNameButton");
		menu.gameBrowser = Ui("GameBrowser", join);
		GameObject headings = Ui("GameBrowserHeadings", menu.gameBrowser);
		foreach (string heading in new string[] { "PasswordProtectedHeading", "NumPlayersHeading", "GameNameHeading", "HostNameHeading", "LevelNameHeading", "MutatorsHeading", "VersionNumHeading" })
		{
			Label("Text", Ui(heading, headings));
		}
		Ui("Scrollbar", menu.gameBrowser).AddComponent<Scrollbar>();
		menu.gameBrowserContent = Ui("GameBrowserContent", menu.gameBrowser);
		menu.gameBrowserMessage = Label("GameBrowserMessage", menu.gameBrowser);
		GameObject lan = Panel(menu, "multiplayerLAN", "StartLANHostButton", "ResumeLANHostButton", "StartLANClientButton", "LANPlayerNameButton", "LANHostPortButton", "LANClientAddressButton", "LANClientPortButton", "GoBackButtonMultiplayerLAN");
		Rows(lan, menu, "LevelLANButton");
		Field("LANPlayerNameField", lan, "LANPlayerNameButton");
		Field("LANHostPortField", lan, "LANHostPortButton").contentType = InputField.ContentType.IntegerNumber;
		Field("LANClientAddressField", lan, "LANClientAddressButton");
		Field("LANClientPortField", lan, "LANClientPortButton").contentType = InputField.ContentType.IntegerNumber;
		Label("LANHostText", lan);
		Label("LANJoinText", lan);
		Panel(menu, "multiplayerSettings", "GoBackButtonMultiplayerSettings");
		Panel(menu, "settings", "GraphicsButton", "AudioButton", "GameplayButton", "LanguagesButton", "TwitchButton", "ControlSetupButton", "ControlSetup2Button", "ControlSetup3Button", "ControlBindingsButton", "DoneButtonSettings");
		Rows(Panel(menu, "settingsGraphics", "ResetDefaultsButtonGraphics", "DoneButtonGraphics"), menu, "ResolutionButton", "FullScreenButton", "MonitorNumButton", "VSyncButton", "LightingButton");
		Rows(Panel(menu, "settingsAudio", "ResetDefaultsButtonAudio", "DoneButtonAudio"), menu, "SFXVolumeButton", "MusicVolumeButton", "SoundWhenUnfocusedButton");
		Rows(Panel(menu, "settingsGameplay", "DeleteSaveDataButton", "ResetDefaultsButtonGameplay", "DoneButtonGameplay"), menu, "AlienFXButton", "AutoAimButton", "AutoEquipWeaponsButton", "AutoSortInventoryButton", "BloodButton", "ChangeSaveSlotButton", "CoopCameraButton", "DamageNumbersButton", "FourPlayerCameraButton", "FreezeFrameButton", "MinimapButton", "ObjectGlowButton", "PvpButton", "ScreenShakeButton", "ShowPlayerIdentifierButton", "SlowMotionCinematic1PButton", "SlowMotionMenus1PButton", "TimerOnButton");
		Rows(Panel(menu, "settingsLanguages", "EnglishButton", "ChineseButton", "GermanButton", "SpanishButton", "BrazilianButton", "RussianButton", "FrenchButton", "KoreanButton", "TranslationFilesButton", "DoneButtonLanguages"), menu, "FanTranslationsOnButton");
		GameObject twitch = Panel(menu, "settingsTwitch", "TwitchNameButton", "TwitchChannelButton", "TwitchOAuthButton", "ResetDefaultsButtonTwitch", "DoneButtonTwitch");
		Rows(twitch, menu, "TwitchOnButton", "TwitchVoteDurationButton", "TwitchTraitsButton", "TwitchRewardsButton", "TwitchLevelFeelingsButton");
		Field("TwitchNameField", twitch, "TwitchNameButton");
		Field("TwitchChannelField", twitch, "TwitchChannelButton");
		Field("TwitchOAuthField", twitch, "TwitchOAuthButton");
		GameObject controlSetup = Panel(menu, "controlSetup", "ControlSetup2Button", "ControlSetup3Button", "ResetControlsButton", "ResetDefaultsButtonControlSetup", "DoneButtonControlSetup");
		Rows(controlSetup, menu, "PlayerNumButton", "ControllerTypeButton", "TrackpadModeButton", "CameraSpeedKeyboardButton", "CameraSpeedG1Button", "VibrationG1Button", "ButtonImagesG1Button", "CameraSpeedG2Button", "VibrationG2Button", "ButtonImagesG2Button", "CameraSpeedG3Button", "VibrationG3Button", "ButtonImagesG3Button", "CameraSpeedG4Button", "VibrationG4Button", "ButtonImagesG4Button");
		Ui("Button", controlSetup.transform.Find("ControllerTypeButton"));
		Ui("Button2", controlSetup.transform.Find("ControllerTypeButton"));
		// The keyboard and gamepad bindings that SetControlText shows and the menu selects into (a row pressed changes its key), and the
		// bindings screen that ControlSetup2/3 show over the panel.
		MenuButtons(menu, Ui("KeyboardControls", controlSetup), "KeyUp", "KeyDown", "KeyLeft", "KeyRight", "KeyInteract", "KeyUseHealth", "KeyInventory", "KeyQuests", "KeyStats", "KeyItem1", "KeyItem2", "KeyItem3", "KeyItem4", "KeyItem5", "KeyAttack", "KeyCancel", "KeySelectPrev", "KeySelectNext");
		MenuButtons(menu, Ui("GamepadControls", controlSetup), "KeyAttack", "KeyCancel", "KeyInteract", "KeyUseHealth", "KeyInventory", "KeyQuests", "KeyStats", "KeySelectUp", "KeySelectDown", "KeySelectLeft", "KeySelectRight", "KeySelectNext", "KeySelectPrev", "KeyMenuJ", "KeyUseItem");
		Ui("ControlSetup2", controlSetup, false);
		Label("CountdownText", Panel(menu, "yesNoScreen", "YesButton", "NoButton"));
		Panel(menu, "notification", "OKButton", "NoThanksButton");
		GameObject password = Panel(menu, "passwordEntry", "SubmitPasswordButton");
		Field("PasswordEntryField", password, null);
		Panel(menu, "connecting", "CancelConnectingButton");
		Panel(menu, "readThis", "ReadThisCloseButton");
		Panel(menu, "feedbackInfo");
		menu.feedbackFormGo = Ui("FeedbackForm", root, false);
		menu.feedbackForm = menu.feedbackFormGo.AddComponent<FeedbackForm>();
		menu.mailingList = menu.feedbackFormGo.AddComponent<MailingList>();
		Btn("SendFeedbackButton", menu.feedbackFormGo, "Send", menu.PressedSendFeedbackButton);
		Btn("SignUpButton", menu.feedbackFormGo, "Sign up", menu.PressedSignUp);
		Btn("CloseFeedbackButton", menu.feedbackFormGo, "Close", menu.PressedCloseFeedbackButton);
		Panel(menu, "firstSaveNotification", "OKButton");
		GameObject firstController = Panel(menu, "firstControllerSelect");
		Btn("KeyboardButton", firstController, "Keyboard", menu.PressedFirstControllerSelectKeyboard);
		Btn("GamepadButton", firstController, "Gamepad", menu.PressedFirstControllerSelectGamepad);
		Btn("GamepadButton", Panel(menu, "firstControllerSelectConsole"), "Gamepad", menu.PressedFirstControllerSelectConsole);
		Rows(Panel(menu, "firstGraphicsSelect", "DoneButtonGraphics", "ControlBindingsButton"), menu, "ResolutionButton", "MonitorNumButton", "FullScreenButton");
		GameObject firstLanguage = Panel(menu, "firstLanguageSelect");
		Btn("EnglishButton", firstLanguage, "English", menu.PressedFirstLanguageSelectEnglish);
		Btn("TranslationFilesButton", firstLanguage, "Translation files", menu.PressedFirstLanguageSelectTranslationFiles);
		Panel(menu, "firstUserSelect");
		Panel(menu, "multBetaNotification", "OKButton");
		Panel(menu, "twitchSignIn");
		menu.logoMenu = Ui("LogoMenu", root).AddComponent<LogoMenu>();
		menu.controlMapper = GameObject.Find("ControlMapper").GetComponent<Rewired.UI.ControlMapper.ControlMapper>();
		menu.controlMapperCanvas = menu.controlMapper.transform.Find("Canvas");
		menu.controlMapper2 = GameObject.Find("ControlMapper2").GetComponent<Rewired.UI.ControlMapper.ControlMapper>();
		menu.controlMapper2Canvas = menu.controlMapper2.transform.Find("Canvas");
		Fill(menu);
		menu.curSelected = null;
		menu.prevSelected = null;
		menu.previousCurSelected = null;
		// Awake with the scene, then closed until OpenMainMenu shows it (the title screen opens it once the level is ready; in play the
		// Menu button does).
		System.Action<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> close = null;
		close = (scene, mode) =>
		{
			UnityEngine.SceneManagement.SceneManager.sceneLoaded -= close;
			root.SetActive(false);
		};
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += close;
		return menu;
	}

	// A panel of the menu: the object of the MenuGUI field of that name, inactive, with its title, instructions and scroll bar, and its buttons
	// in the object of the field named with "Content" when the menu has one (the control setup's rows stand in the panel itself, where its
	// code finds them both through controlSetup and controlSetupContent).
	private static GameObject Panel(MenuGUI menu, string field, params string[] buttons)
	{
		GameObject panel = Ui(char.ToUpper(field[0]) + field.Substring(1), menu.transform, false);
		panel.AddComponent<CanvasGroup>();
		typeof(MenuGUI).GetField(field).SetValue(menu, panel);
		Label("TitleText", panel);
		Label("InstructionText", panel);
		Label("Text", panel);
		Label("Text1", panel);
		Ui("Scrollbar", panel).AddComponent<Scrollbar>();
		GameObject content = panel;
		FieldInfo contentField = typeof(MenuGUI).GetField(field + "Content");
		if (contentField != null)
		{
			if (field != "controlSetup")
			{
				content = Ui(panel.name + "Content", panel);
			}
			contentField.SetValue(menu, content);
		}
		MenuButtons(menu, content, buttons);
		return panel;
	}

	private static void MenuButtons(MenuGUI menu, GameObject parent, params string[] names)
	{
		foreach (string name in names)
		{
			Button button = null;
			button = Btn(name, parent, name, delegate
			{
				menu.curSelected = button;
				menu.SelectButton();
			});
			button.gameObject.AddComponent<MenuButtonHelper>();
			Label("Text2", button.gameObject);
			Label("Text3", button.gameObject);
		}
	}

	// The rows of a settings panel: a click steps the setting on, as SelectRight does for the row's name.
	private static void Rows(GameObject panel, MenuGUI menu, params string[] names)
	{
		Transform content = panel.transform.Find(panel.name + "Content") ?? panel.transform;
		foreach (string name in names)
		{
			Button button = null;
			button = Btn(name, content, name, delegate
			{
				menu.curSelected = button;
				menu.SelectRight();
			});
			button.gameObject.AddComponent<MenuButtonHelper>();
			Label("Text2", button.gameObject);
			Label("Text3", button.gameObject);
		}
	}

	// An input field with its placeholder, under the button of that name when given.
	private static InputField Field(string name, GameObject panel, string button)
	{
		Transform parent = panel.transform;
		if (button != null)
		{
			parent = FindChild(panel.transform, button);
		}
		GameObject go = Ui(name, parent);
		InputField field = go.AddComponent<InputField>();
		Label("Placeholder", go);
		Label("Text", go);
		return field;
	}
}
