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
		Label("CreditsTextFake", root);
		MenuButtons(menu, root, "StartNewGame", "ResumeGame", "SettingsButton", "ReadThisButton", "GiveFeedback", "MusicSetting", "Quit");

		Panel(menu, "gameStartMenu", "QuickStartButton", "HomeBaseButton", "DailyRunButton", "MultiplayerMenuButton", "GoBackButtonGameStartMenu");
		GameObject charSelect = Panel(menu, "characterSelect", "ControllerSelect1", "ControllerSelect2", "LightingButton", "StartButton", "StartButton2", "StartButton3", "StartButton4", "StartBackButton");
		Label("CharacterSelectText1", charSelect);
		Label("CharacterSelectText2", charSelect);
		Label("SteamOnlyText3", charSelect);
		Label("SteamOnlyText4", charSelect);
		GameObject dailyRun = Panel(menu, "dailyRunScreen", "StartDailyRunButton", "DailyRunLeaderboardsButton", "GoBackButtonDailyRun");
		Label("DailyRunClockText", dailyRun);
		Label("DailyRunInfoText", dailyRun);
		Label("DailyRunMutatorDetailsText", dailyRun);
		GameObject credits = Panel(menu, "creditsMenu", "DoneButtonCreditsMenu");
		Label("CreditsText", credits);
		Panel(menu, "multiplayerMenu", "MultiplayerHostButton", "MultiplayerJoinButton", "MultiplayerLANButton", "MultiplayerSettingsButton", "GoBackButtonMultiplayerMenu");
		GameObject host = Panel(menu, "multiplayerHost", "StartHostMatchButton", "ResumeHostMatchButton", "HostNameButton", "HostPlayerNameButton", "HostPasswordButton", "LevelHostButton", "PlayerLimitButton", "GoBackButtonMultiplayerHost");
		Field("HostNameField", host, "HostNameButton");
		Field("HostPlayerNameField", host, "HostPlayerNameButton");
		Field("HostPasswordField", host, "HostPasswordButton");
		GameObject join = Panel(menu, "multiplayerJoin", "RefreshGamesButton", "ClientPlayerNameButton", "RegionButton", "FilterButton", "GoBackButtonMultiplayerJoin");
		Field("ClientPlayerNameField", join, "ClientPlayerNameButton");
		GameObject lan = Panel(menu, "multiplayerLAN", "StartLANHostButton", "ResumeLANHostButton", "StartLANClientButton", "LANPlayerNameButton", "LANHostPortButton", "LANClientAddressButton", "LANClientPortButton", "LevelLANButton", "GoBackButtonMultiplayerLAN");
		Field("LANPlayerNameField", lan, "LANPlayerNameButton");
		Field("LANHostPortField", lan, "LANHostPortButton");
		Field("LANClientAddressField", lan, "LANClientAddressButton");
		Field("LANClientPortField", lan, "LANClientPortButton");
		Label("LANHostText", lan);
		Label("LANJoinText", lan);
		Panel(menu, "multiplayerSettings", "GoBackButtonMultiplayerSettings");
		Panel(menu, "settings", "GraphicsButton", "AudioButton", "GameplayButton", "LanguagesButton", "TwitchButton", "ControlSetupButton", "ControlSetup2Button", "ControlSetup3Button", "ControlBindingsButton", "DeleteSaveDataButton", "DoneButtonSettings");
		Panel(menu, "settingsGraphics", "ResolutionButton", "FullScreenButton", "MonitorNumButton", "VSyncButton", "LightingButton", "ResetDefaultsButtonGraphics", "DoneButtonGraphics");
		Panel(menu, "settingsAudio", "SFXVolumeButton", "MusicVolumeButton", "SoundWhenUnfocusedButton", "ResetDefaultsButtonAudio", "DoneButtonAudio");
		Panel(menu, "settingsGameplay", "AlienFXButton", "AutoAimButton", "AutoEquipWeaponsButton", "AutoSortInventoryButton", "BloodButton", "ChangeSaveSlotButton", "CoopCameraButton", "DamageNumbersButton", "FourPlayerCameraButton", "FreezeFrameButton", "MinimapButton", "ObjectGlowButton", "PvpButton", "ScreenShakeButton", "ShowPlayerIdentifierButton", "SlowMotionCinematic1PButton", "SlowMotionMenus1PButton", "TimerOnButton", "TrackpadModeButton", "ResetDefaultsButtonGameplay", "DoneButtonGameplay");
		Panel(menu, "settingsLanguages", "EnglishButton", "TranslationFilesButton", "FanTranslationsOnButton", "DoneButtonLanguages");
		GameObject twitch = Panel(menu, "settingsTwitch", "TwitchOnButton", "TwitchNameButton", "TwitchChannelButton", "TwitchOAuthButton", "TwitchVoteDurationButton", "TwitchTraitsButton", "TwitchRewardsButton", "TwitchLevelFeelingsButton", "ResetDefaultsButtonTwitch", "DoneButtonTwitch");
		Field("TwitchNameField", twitch, "TwitchNameButton");
		Field("TwitchChannelField", twitch, "TwitchChannelButton");
		Field("TwitchOAuthField", twitch, "TwitchOAuthButton");
		Panel(menu, "controlSetup", "PlayerNumButton", "ControllerTypeButton", "ResetControlsButton", "ResetDefaultsButtonControlSetup", "DoneButtonControlSetup");
		Panel(menu, "yesNoScreen", "YesButton", "NoButton");
		Panel(menu, "notification", "OKButton", "NoThanksButton");
		GameObject password = Panel(menu, "passwordEntry", "SubmitPasswordButton");
		Field("PasswordEntryField", password, null);
		Panel(menu, "connecting", "CancelConnectingButton");
		Panel(menu, "readThis", "ReadThisCloseButton");
		Panel(menu, "feedbackInfo");
		Panel(menu, "firstSaveNotification", "OKButton");
		Panel(menu, "firstControllerSelect", "KeyboardButton", "GamepadButton");
		Panel(menu, "firstControllerSelectConsole", "GamepadButton");
		Panel(menu, "firstGraphicsSelect", "ResolutionButton", "MonitorNumButton", "FullScreenButton", "DoneButtonGraphics");
		Panel(menu, "firstLanguageSelect", "EnglishButton", "TranslationFilesButton");
		Panel(menu, "firstUserSelect");
		Panel(menu, "multBetaNotification", "OKButton");
		Panel(menu, "twitchSignIn");
		Fill(menu);
		return menu;
	}

	// A panel of the menu: the object of the MenuGUI field of that name, inactive, with its title, instructions and scroll bar, and its buttons
	// in the object of the field named with "Content" when the menu has one.
	private static GameObject Panel(MenuGUI menu, string field, params string[] buttons)
	{
		GameObject panel = Ui(char.ToUpper(field[0]) + field.Substring(1), menu.transform, false);
		panel.AddComponent<CanvasGroup>();
		typeof(MenuGUI).GetField(field).SetValue(menu, panel);
		Label("TitleText", panel);
		Label("InstructionText", panel);
		Label("Text", panel);
		Ui("Scrollbar", panel).AddComponent<Scrollbar>();
		GameObject content = panel;
		FieldInfo contentField = typeof(MenuGUI).GetField(field + "Content");
		if (contentField != null)
		{
			content = Ui(panel.name + "Content", panel);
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
