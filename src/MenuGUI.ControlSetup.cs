/*
 * Opens, closes and resets the settings sub-menus on the shared MenuGUI: gameplay defaults,
 * languages, Twitch, control setup with its two Rewired ControlMapper screens, character select,
 * feedback form and the yes/no prompt. Open methods follow one pattern: activate the panel, clear
 * the hover flag on the old `curSelected`, point `curSelected` and `instructionText` at the new
 * panel, size its content from `curNumChoices`, reset the scrollbar and refresh labels through the
 * Set*Text helpers. Close methods save settings where shown, clear `mouseEnteredSlot` on every
 * child button and hand focus back to the button that opened the panel. Settings live in
 * `gc.sessionDataBig`, with some also mirrored on `gc` itself.
 */
using System;
using System.Collections.Generic;
using Rewired;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Writes every gameplay default into `sessionDataBig` (and into the matching `gc` field where
	/// one exists), then calls the matching Set*Text so the visible label follows the new value.
	/// </summary>
	public void ResetDefaultsGameplay()
	{
		this.gc.screenShakeDisabled = false;
		this.gc.sessionDataBig.screenShakeDisabled = this.gc.screenShakeDisabled;
		this.SetScreenShakeText();
		// Blood is the one default that depends on the build: off when `gc.chineseVersion` is set,
		// on otherwise.
		if (this.gc.chineseVersion)
		{
			this.gc.bloodEnabled = false;
		}
		else
		{
			this.gc.bloodEnabled = true;
		}
		this.gc.sessionDataBig.bloodEnabled = this.gc.bloodEnabled;
		this.SetBloodTypeText();
		this.gc.sessionDataBig.alienFXEnabled = true;
		this.SetAlienFXText();
		this.gc.sessionDataBig.splitScreenMode = "FullAndSplit";
		this.Set2PlayerCameraText();
		this.gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
		this.Set4PlayerCameraText();
		this.gc.freezeFramesDisabled = false;
		this.gc.sessionDataBig.freezeFramesDisabled = this.gc.freezeFramesDisabled;
		this.SetFreezeFrameText();
		this.gc.damageNumbersDisabled = false;
		this.gc.sessionDataBig.damageNumbersDisabled = this.gc.damageNumbersDisabled;
		this.SetDamageNumbersText();
		this.gc.objectGlowDisabled = false;
		this.gc.sessionDataBig.objectGlowDisabled = this.gc.objectGlowDisabled;
		this.SetObjectGlowText();
		this.gc.sessionDataBig.minimapSetting = "AlwaysOn";
		this.SetMinimapText();
		// Auto-sort is reset only before a game has started or while the level type is "HomeBase";
		// mid-run it keeps its current value and its label is not refreshed.
		if (!this.gc.sessionDataBig.startedGame || this.gc.levelType == "HomeBase")
		{
			this.gc.autoSortInventory = true;
			this.gc.sessionDataBig.autoSortInventory = this.gc.autoSortInventory;
			this.SetAutoSortInventoryText();
		}
		this.gc.sessionDataBig.autoAim = "On";
		this.SetAutoAimText();
		this.gc.sessionDataBig.autoEquipWeapons = true;
		this.SetAutoEquipWeaponsText();
		this.gc.sessionDataBig.pvp = true;
		this.SetPvpText();
		this.gc.sessionDataBig.slowMotionMenus = true;
		this.SetSlowMotionMenusText();
		this.gc.sessionDataBig.slowMotionCinematic = true;
		this.SetSlowMotionCinematicText();
		this.gc.sessionDataBig.showPlayerIdentifier = false;
		this.SetShowPlayerIdentifierText();
		this.gc.sessionDataBig.timerOn = false;
		this.SetTimerOnText();
	}

	/// <summary>
	/// Does not delete anything itself; it sets `yesNoType` and opens the confirmation prompt, so
	/// the prompt shows the text stored under the key "DeleteSaveDataWarning".
	/// </summary>
	public void DeleteSaveData()
	{
		this.yesNoType = "DeleteSaveDataWarning";
		this.OpenYesNoScreen();
	}

	/// <summary>
	/// `curSelected` must still point at the button that opened this panel when this runs, because
	/// its hover flag is cleared before focus moves to the English button.
	/// </summary>
	public void OpenSettingsLanguages()
	{
		this.settingsLanguages.SetActive(true);
		this.curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		this.curSelected = this.settingsLanguagesContent.transform.Find("EnglishButton").GetComponent<Selectable>();
		this.instructionText = this.settingsLanguages.transform.Find("InstructionText").GetComponent<Text>();
		this.instructionText.text = string.Empty;
		// One entry fewer on console builds; the content height is entries times 80 units, e.g. 10
		// × 80 = 800 off console and 9 × 80 = 720 on console.
		if (this.gc.consoleVersion)
		{
			this.curNumChoices = 9f;
		}
		else
		{
			this.curNumChoices = 10f;
		}
		this.settingsLanguagesContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.curNumChoices * 80f);
		this.curScrollBar = this.settingsLanguages.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		// Each opening sets the scrollbar value back to 1, so the list does not reopen at the last
		// scroll position.
		this.curScrollBar.value = 1f;
		this.settingsLanguagesContent.transform.Find("FanTranslationsOnButton").transform.Find("Text3").GetComponent<Text>().text = "(" + this.gc.nameDB.GetName("FanTranslationsOnButton2", "Interface") + ")";
		this.SetFanTranslationsOnText();
	}

	public void CloseSettingsLanguages()
	{
		// Settings are written to disk only outside debug mode; in debug mode any language change
		// stays in memory.
		if (!this.gc.debugMode)
		{
			this.gc.saveLoad.SaveSettings();
			this.gc.saveLoad.SaveTechSettings();
		}
		this.settingsLanguages.SetActive(false);
		// Clears the hover flag on each child that has a MenuButtonHelper so no button in the
		// hidden panel keeps its mouse-over state the next time it opens.
		foreach (object obj in this.settingsLanguagesContent.transform)
		{
			Transform transform = (Transform)obj;
			if (transform.GetComponent<MenuButtonHelper>())
			{
				transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		this.curSelected = this.settingsContent.transform.Find("LanguagesButton").GetComponent<Selectable>();
		this.instructionText = this.settings.transform.Find("InstructionText").GetComponent<Text>();
		this.gc.proTip.SetProTipEscText();
	}

	/// <summary>
	/// The panel is activated first because the GameObject.Find calls below only find active
	/// objects, and the three input fields sit inside this panel.
	/// </summary>
	public void OpenSettingsTwitch()
	{
		this.settingsTwitch.SetActive(true);
		this.curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		this.curSelected = this.settingsTwitchContent.transform.Find("TwitchOnButton").GetComponent<Selectable>();
		this.instructionText = this.settingsTwitch.transform.Find("InstructionText").GetComponent<Text>();
		// Placeholders get localized hint text; an input field is only filled when a stored value
		// is non-empty, otherwise it keeps whatever text it already holds.
		GameObject.Find("TwitchNameField").transform.Find("Placeholder").GetComponent<Text>().text = this.gc.nameDB.GetName("TwitchName", "Interface");
		GameObject.Find("TwitchChannelField").transform.Find("Placeholder").GetComponent<Text>().text = this.gc.nameDB.GetName("TwitchChannel", "Interface");
		GameObject.Find("TwitchOAuthField").transform.Find("Placeholder").GetComponent<Text>().text = this.gc.nameDB.GetName("TwitchOAuth", "Interface");
		if (this.gc.sessionDataBig.twitchName != string.Empty)
		{
			GameObject.Find("TwitchNameField").GetComponent<InputField>().text = this.gc.sessionDataBig.twitchName;
		}
		if (this.gc.sessionDataBig.twitchChannel != string.Empty)
		{
			GameObject.Find("TwitchChannelField").GetComponent<InputField>().text = this.gc.sessionDataBig.twitchChannel;
		}
		if (this.gc.sessionDataBig.twitchOAuth != string.Empty)
		{
			GameObject.Find("TwitchOAuthField").GetComponent<InputField>().text = this.gc.sessionDataBig.twitchOAuth;
		}
		this.settingsTwitchContent.transform.Find("ResetDefaultsButtonTwitch").transform.Find("Text3").GetComponent<Text>().text = "(" + this.gc.nameDB.GetName("OfflineOnly", "Interface") + ")";
		this.instructionText.text = string.Empty;
		this.curNumChoices = 10f;
		this.curScrollBar = this.settingsTwitch.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		this.curScrollBar.value = 1f;
		this.SetTwitchOnText();
		this.SetTwitchVoteDurationText();
		this.SetTwitchTraitsText();
		this.SetTwitchLevelFeelingsText();
		this.SetTwitchRewardsText();
	}

	/// <summary>
	/// Reads the three input fields back into `sessionDataBig`; this must run before the panel is
	/// deactivated, since GameObject.Find cannot find the fields once they are inactive.
	/// </summary>
	public void CloseSettingsTwitch()
	{
		string text = GameObject.Find("TwitchNameField").GetComponent<InputField>().text;
		string text2 = GameObject.Find("TwitchChannelField").GetComponent<InputField>().text;
		string text3 = GameObject.Find("TwitchOAuthField").GetComponent<InputField>().text;
		// Name and channel are lowercased before storing, while the OAuth value is stored exactly
		// as typed.
		text = text.ToLower();
		text2 = text2.ToLower();
		this.gc.sessionDataBig.twitchName = text;
		this.gc.sessionDataBig.twitchChannel = text2;
		this.gc.sessionDataBig.twitchOAuth = text3;
		// Sign-in is attempted only when Twitch is switched on and all three values are non-empty;
		// a blank field just stores the values and skips SignIn.
		if (this.gc.sessionDataBig.twitchOn && text != string.Empty && text2 != string.Empty && text3 != string.Empty)
		{
			this.gc.twitchFunctions.SignIn(text, text2, text3);
		}
		if (!this.gc.debugMode)
		{
			this.gc.saveLoad.SaveSettings();
			this.gc.saveLoad.SaveTechSettings();
		}
		this.settingsTwitch.SetActive(false);
		foreach (object obj in this.settingsTwitchContent.transform)
		{
			Transform transform = (Transform)obj;
			if (transform.GetComponent<MenuButtonHelper>())
			{
				transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		this.curSelected = this.settingsContent.transform.Find("TwitchButton").GetComponent<Selectable>();
		this.instructionText = this.settings.transform.Find("InstructionText").GetComponent<Text>();
	}

	/// <summary>
	/// Turns Twitch off and blanks the stored credentials but leaves the input fields' text
	/// unchanged; the blank values are only seen the next time OpenSettingsTwitch runs.
	/// </summary>
	public void ResetDefaultsTwitch()
	{
		this.gc.sessionDataBig.twitchOn = false;
		this.SetTwitchOnText();
		this.gc.sessionDataBig.twitchName = string.Empty;
		this.gc.sessionDataBig.twitchChannel = string.Empty;
		this.gc.sessionDataBig.twitchOAuth = string.Empty;
		// Vote duration default is 30; the unit is whatever SetTwitchVoteDurationText and the vote
		// code assume.
		this.gc.sessionDataBig.twitchVoteDuration = 30;
		this.SetTwitchVoteDurationText();
		this.gc.sessionDataBig.twitchTraits = true;
		this.SetTwitchTraitsText();
		this.gc.sessionDataBig.twitchLevelFeelings = true;
		this.SetTwitchLevelFeelingsText();
		this.gc.sessionDataBig.twitchRewards = true;
		this.SetTwitchRewardsText();
	}

	public void OpenControlSetup()
	{
		this.controlSetup.SetActive(true);
		this.SetControllerTypeText();
		this.curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		// Console builds start focus on the gamepad bindings button, other builds on the
		// controller type button.
		if (this.gc.consoleVersion)
		{
			this.curSelected = this.controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
		}
		else
		{
			this.curSelected = this.controlSetupContent.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
		}
		this.controlSetupContent.transform.Find("ControlSetup2Button").transform.Find("Text3").GetComponent<Text>().text = "(" + this.gc.nameDB.GetName("P2MustUseGamepad", "Interface") + ")";
		this.instructionText = this.controlSetup.transform.Find("InstructionText").GetComponent<Text>();
		// Content height again follows the entry count: 11 × 80 = 880 on console, 16 × 80 = 1280
		// elsewhere.
		if (this.gc.consoleVersion)
		{
			this.curNumChoices = 11f;
		}
		else
		{
			this.curNumChoices = 16f;
		}
		this.controlSetupContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, this.curNumChoices * 80f);
		this.curScrollBar = this.controlSetup.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		this.curScrollBar.value = 1f;
		this.instructionText.text = string.Empty;
		this.SetTrackpadModeText();
		this.SetCameraSpeedKeyboardText();
		this.SetCameraSpeedG1Text();
		this.SetCameraSpeedG2Text();
		this.SetCameraSpeedG3Text();
		this.SetCameraSpeedG4Text();
		this.SetVibrationG1Text();
		this.SetVibrationG2Text();
		this.SetVibrationG3Text();
		this.SetVibrationG4Text();
		this.SetButtonImagesG1Text();
		this.SetButtonImagesG2Text();
		this.SetButtonImagesG3Text();
		this.SetButtonImagesG4Text();
		// These snapshots are taken after the Set*Text calls. CloseControlSetup compares the live
		// values against them to tell whether button images changed while the menu was open.
		this.startingButtonImagesG1Setting = this.buttonImagesG1Setting;
		this.startingButtonImagesG2Setting = this.buttonImagesG2Setting;
		this.startingButtonImagesG3Setting = this.buttonImagesG3Setting;
		this.startingButtonImagesG4Setting = this.buttonImagesG4Setting;
	}

	/// <summary>
	/// Older variant of the opener that looks up its button directly under `controlSetup` instead
	/// of `controlSetupContent` and refreshes player-number and control labels.
	/// </summary>
	public void OpenControlSetupOld()
	{
		this.controlSetup.SetActive(true);
		this.SetPlayerNumText();
		this.SetControllerTypeText();
		this.SetControlText();
		this.curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		this.curSelected = this.controlSetup.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
		this.instructionText = this.controlSetup.transform.Find("InstructionText").GetComponent<Text>();
		this.instructionText.text = string.Empty;
	}

	/// <summary>
	/// Opens the first ControlMapper and shows the shared "ControlSetup2" container that both
	/// mapper screens use.
	/// </summary>
	public void OpenControlSetup2()
	{
		this.controlMapper.Open();
		this.controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(true);
		// Labels are translated only once per mapper. Running it again would pass the already
		// translated text back to GetName as a key. `GetComponentsInChildren(true)` also includes
		// inactive labels, so hidden pages are covered.
		if (!this.translatedControlMapper)
		{
			this.translatedControlMapper = true;
			Text[] componentsInChildren = this.controlMapper.GetComponentsInChildren<Text>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Text text = componentsInChildren[i];
				if (text.name.Contains("InputGridLabel"))
				{
					text.text = this.gc.nameDB.GetName(text.text, "Interface");
				}
			}
		}
	}

	public void OpenControlSetup3()
	{
		// This flag stays set for the rest of the menu's life and makes CloseControlSetup reload
		// the main menu on the title screen.
		this.enteredGamepadBindingsScreen = true;
		this.controlMapper2.Open();
		this.controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(true);
		if (!this.translatedControlMapper2)
		{
			this.translatedControlMapper2 = true;
			Text[] componentsInChildren = this.controlMapper2.GetComponentsInChildren<Text>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Text text = componentsInChildren[i];
				if (text.name.Contains("InputGridLabel"))
				{
					text.text = this.gc.nameDB.GetName(text.text, "Interface");
				}
			}
		}
		// When player 1 uses the keyboard, the mapper starts on the Player1 page and the Player0
		// button is hidden. The other buttons shift up one slot.
		if (this.player1Controller == "Keyboard")
		{
			GameObject gameObject = this.controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player0Button").gameObject;
			GameObject gameObject2 = this.controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player1Button").gameObject;
			GameObject gameObject3 = this.controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player2Button").gameObject;
			GameObject gameObject4 = this.controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player3Button").gameObject;
			gameObject2.GetComponent<CustomButton>().onClick.Invoke();
			gameObject.SetActive(false);
			// The moves run from last to first so each button reads its neighbour's position
			// before that neighbour is moved: Player3 takes Player2's spot, Player2 takes
			// Player1's, and Player1 takes the hidden Player0's.
			gameObject4.transform.position = gameObject3.transform.position;
			gameObject3.transform.position = gameObject2.transform.position;
			gameObject2.transform.position = gameObject.transform.position;
		}
		else
		{
			// Otherwise the mapper starts on the Player0 page by invoking that button's click
			// handler, the same way a player click would.
			this.controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("PlayersGroup").transform.Find("ButtonLayoutGroup").transform.Find("Player0Button").GetComponent<CustomButton>().onClick.Invoke();
		}
		// On console the assign, calibrate and remove controller buttons are all deactivated.
		// Calibrate is first moved onto Remove's position and then hidden with it.
		if (this.gc.consoleVersion)
		{
			this.controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("ControllerGroup").transform.Find("ControllerSettingsGroup").transform.Find("ButtonLayoutGroup").transform.Find("AssignControllerButton").gameObject.SetActive(false);
			GameObject gameObject5 = this.controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("ControllerGroup").transform.Find("ControllerSettingsGroup").transform.Find("ButtonLayoutGroup").transform.Find("CalibrateButton").gameObject;
			GameObject gameObject6 = this.controlMapper2.transform.Find("Canvas").transform.Find("MainPageGroup").transform.Find("MainContent").transform.Find("MainContentInner").transform.Find("ControllerGroup").transform.Find("ControllerSettingsGroup").transform.Find("ButtonLayoutGroup").transform.Find("RemoveButton").gameObject;
			gameObject5.transform.position = gameObject6.transform.position;
			gameObject6.SetActive(false);
			gameObject5.SetActive(false);
		}
	}

	/// <summary>
	/// Joystick assignments are rebuilt from Rewired before saving, so the saved settings include
	/// the current pairings. Unlike the languages and Twitch panels, this close saves even in debug
	/// mode.
	/// </summary>
	public void CloseControlSetup()
	{
		this.SetJoystickAssignments();
		this.gc.saveLoad.SaveSettings();
		this.gc.saveLoad.SaveTechSettings();
		this.controlSetup.SetActive(false);
		foreach (object obj in this.controlSetupContent.transform)
		{
			Transform transform = (Transform)obj;
			if (transform.GetComponent<MenuButtonHelper>())
			{
				transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		this.curSelected = this.settingsContent.transform.Find("ControlSetupButton").GetComponent<Selectable>();
		this.instructionText = this.settings.transform.Find("InstructionText").GetComponent<Text>();
		this.gc.proTip.SetProTipEscText();
		// The check order matters. Visiting the gamepad bindings screen on the title screen always
		// reloads the main menu with "ChangeButtonImages", even when no image setting differs from
		// its snapshot.
		if (this.enteredGamepadBindingsScreen && this.titleScreen)
		{
			this.gc.loadLevel.QuitToMainMenu("ChangeButtonImages");
		}
		else if (this.buttonImagesG1Setting != this.startingButtonImagesG1Setting || this.buttonImagesG2Setting != this.startingButtonImagesG2Setting || this.buttonImagesG3Setting != this.startingButtonImagesG3Setting || this.buttonImagesG4Setting != this.startingButtonImagesG4Setting)
		{
			// When all menus are closing at once, changed image settings are rolled back to the
			// values captured at open time instead of triggering a reload.
			if (this.closingAllMenus)
			{
				this.buttonImagesG1Setting = this.startingButtonImagesG1Setting;
				this.buttonImagesG2Setting = this.startingButtonImagesG2Setting;
				this.buttonImagesG3Setting = this.startingButtonImagesG3Setting;
				this.buttonImagesG4Setting = this.startingButtonImagesG4Setting;
			}
			else if (this.titleScreen && this.gc.playerAgent.controllerType != "Keyboard")
			{
				this.gc.loadLevel.QuitToMainMenu("ChangeButtonImages");
			}
		}
	}

	/// <summary>
	/// For each of the four Rewired players that owns at least one joystick, its first joystick is
	/// matched against ReInput's global joystick list and the matching index is stored. Players
	/// without a joystick keep their previous stored index.
	/// </summary>
	public void SetJoystickAssignments()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.gc.playerControl.rewiredPlayer[i].controllers.Joysticks.Count > 0)
			{
				for (int j = 0; j < ReInput.controllers.Joysticks.Count; j++)
				{
					if (this.gc.playerControl.rewiredPlayer[i].controllers.Joysticks[0] == ReInput.controllers.Joysticks[j])
					{
						this.gc.sessionDataBig.joystickAssignments[i] = j;
					}
				}
			}
		}
		// A second pass keeps the indices unique. The first occurrence of an index is kept, and
		// any later duplicate is replaced with 5.
		List<int> list = new List<int>();
		for (int k = 0; k < 4; k++)
		{
			if (list.Contains(this.gc.sessionDataBig.joystickAssignments[k]))
			{
				// The one allowed duplicate is player slot 1 when player 1 is on the keyboard.
				// Example: assignments [0,0,1,2] with a keyboard player 1 stay [0,0,1,2]; with a
				// gamepad player 1 they become [0,5,1,2].
				if (!(this.player1Controller == "Keyboard") || k != 1)
				{
					this.gc.sessionDataBig.joystickAssignments[k] = 5;
					continue;
				}
			}
			list.Add(this.gc.sessionDataBig.joystickAssignments[k]);
		}
	}

	/// <summary>
	/// Resets camera speed, vibration and button-image settings for the keyboard and four gamepad
	/// slots, refreshing each label right after its value is written.
	/// </summary>
	public void ResetDefaultsControlSetup()
	{
		this.gc.sessionDataBig.trackpadMode = false;
		this.SetTrackpadModeText();
		// Keyboard camera speed defaults to 0.1 and each gamepad to 0.025. Vibration defaults to
		// 100 for each gamepad.
		this.gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		this.SetCameraSpeedKeyboardText();
		this.gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		this.SetCameraSpeedG1Text();
		this.gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		this.SetCameraSpeedG2Text();
		this.gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		this.SetCameraSpeedG3Text();
		this.gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		this.SetCameraSpeedG4Text();
		this.gc.sessionDataBig.vibrationG1 = 100;
		this.SetVibrationG1Text();
		this.gc.sessionDataBig.vibrationG2 = 100;
		this.SetVibrationG2Text();
		this.gc.sessionDataBig.vibrationG3 = 100;
		this.SetVibrationG3Text();
		this.gc.sessionDataBig.vibrationG4 = 100;
		this.SetVibrationG4Text();
		this.gc.sessionDataBig.buttonImagesG1 = "Recommended";
		this.SetButtonImagesG1Text();
		this.gc.sessionDataBig.buttonImagesG2 = "Recommended";
		this.SetButtonImagesG2Text();
		this.gc.sessionDataBig.buttonImagesG3 = "Recommended";
		this.SetButtonImagesG3Text();
		this.gc.sessionDataBig.buttonImagesG4 = "Recommended";
		this.SetButtonImagesG4Text();
	}

	public void CloseControlSetupOld()
	{
	}

	/// <summary>
	/// Closes the mapper and hides the shared container. Focus goes to "ControlBindings" when the
	/// first-graphics-select panel is showing, otherwise back to the button that opened this
	/// mapper.
	/// </summary>
	public void CloseControlSetup2()
	{
		this.controlMapper.Close(true);
		this.controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(false);
		if (this.firstGraphicsSelect.activeSelf)
		{
			this.curSelected = this.firstGraphicsSelect.transform.Find("ControlBindings").GetComponent<Selectable>();
		}
		else
		{
			this.curSelected = this.controlSetupContent.transform.Find("ControlSetup2Button").GetComponent<Selectable>();
			this.instructionText = this.controlSetup.transform.Find("InstructionText").GetComponent<Text>();
		}
	}

	/// <summary>
	/// Mirrors CloseControlSetup2 for the second mapper. Focus returns to "ControlSetup3Button"
	/// unless the first-graphics-select panel is active.
	/// </summary>
	public void CloseControlSetup3()
	{
		this.controlMapper2.Close(true);
		this.controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(false);
		if (this.firstGraphicsSelect.activeSelf)
		{
			this.curSelected = this.firstGraphicsSelect.transform.Find("ControlBindings").GetComponent<Selectable>();
		}
		else
		{
			this.curSelected = this.controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
			this.instructionText = this.controlSetup.transform.Find("InstructionText").GetComponent<Text>();
		}
	}

	/// <summary>
	/// `previousCurSelected` is saved here so CloseCharSelect can return focus to the button that
	/// opened the screen. `menuType` is only stored in `charSelectType`.
	/// </summary>
	public void OpenCharSelect(string menuType)
	{
		this.characterSelect.SetActive(true);
		this.charSelectType = menuType;
		this.previousCurSelected = this.curSelected;
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
		this.controllerSelectText1 = this.characterSelect.transform.Find("ControllerSelect1").GetComponentInChildren<Text>();
		this.controllerSelectText2 = this.characterSelect.transform.Find("ControllerSelect2").GetComponentInChildren<Text>();
		this.characterSelectText1 = this.characterSelect.transform.Find("CharacterSelectText1").GetComponent<Text>();
		this.characterSelectText2 = this.characterSelect.transform.Find("CharacterSelectText2").GetComponent<Text>();
		this.characterSelectText1.text = this.newCharacter;
		// The second character label shows the localized "None" text when player 2 has no
		// controller, instead of `newCharacter2`.
		if (this.player2Controller != "None")
		{
			this.characterSelectText2.text = this.newCharacter2;
		}
		else
		{
			this.characterSelectText2.text = this.gc.nameDB.GetName("None", "Interface");
		}
		this.curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		this.curSelected = this.characterSelect.transform.Find("StartButton").GetComponent<Selectable>();
		// In the free version the third and fourth start buttons are made non-interactable and
		// their text is dimmed to alpha 90 of 255. Two notice labels are shown with the text under
		// the "Steam" key.
		if (this.gc.freeVersion)
		{
			GameObject gameObject = this.characterSelect.transform.Find("StartButton3").gameObject;
			GameObject gameObject2 = this.characterSelect.transform.Find("StartButton4").gameObject;
			gameObject.GetComponent<Selectable>().interactable = false;
			gameObject2.GetComponent<Selectable>().interactable = false;
			gameObject.transform.Find("Text").GetComponent<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 90);
			gameObject2.transform.Find("Text").GetComponent<Text>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 90);
			GameObject gameObject3 = this.characterSelect.transform.Find("SteamOnlyText3").gameObject;
			GameObject gameObject4 = this.characterSelect.transform.Find("SteamOnlyText4").gameObject;
			gameObject3.SetActive(true);
			gameObject4.SetActive(true);
			gameObject3.GetComponent<Text>().text = this.gc.nameDB.GetName("Steam", "Interface");
			gameObject4.GetComponent<Text>().text = this.gc.nameDB.GetName("Steam", "Interface");
		}
	}

	public void PressedCloseCharSelect()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu");
		this.CloseCharSelect();
	}

	/// <summary>
	/// Also hides the yes/no screen, so a prompt opened from character select cannot stay visible
	/// after it closes.
	/// </summary>
	public void CloseCharSelect()
	{
		this.characterSelect.SetActive(false);
		this.yesNoScreen.gameObject.SetActive(false);
		foreach (object obj in this.characterSelect.transform)
		{
			Transform transform = (Transform)obj;
			if (transform.GetComponent<MenuButtonHelper>())
			{
				transform.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			}
		}
		// Restores the focus saved by OpenCharSelect; this relies on OpenCharSelect having run
		// first, since OpenYesNoScreen also overwrites `previousCurSelected`.
		this.curSelected = this.previousCurSelected;
	}

	/// <summary>
	/// Both branches show the form. The free build outside the beta branch also shows the
	/// "FeedbackFree" child. JustOpened runs after activation in either case.
	/// </summary>
	public void OpenFeedbackForm()
	{
		if (this.gc.freeVersion && !this.gc.betaBranch)
		{
			this.feedbackForm.gameObject.SetActive(true);
			base.transform.Find("FeedbackFree").gameObject.SetActive(true);
		}
		else
		{
			this.feedbackForm.gameObject.SetActive(true);
		}
		this.feedbackForm.JustOpened();
	}

	/// <summary>
	/// Hides the same objects that OpenFeedbackForm showed for the current build flags.
	/// </summary>
	public void CloseFeedbackForm()
	{
		if (this.gc.freeVersion && !this.gc.betaBranch)
		{
			this.feedbackForm.gameObject.SetActive(false);
			base.transform.Find("FeedbackFree").gameObject.SetActive(false);
		}
		else
		{
			this.feedbackForm.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// `previousCurSelected` is saved before focus moves to the prompt, so the caller can restore
	/// it later.
	/// </summary>
	public void OpenYesNoScreen()
	{
		this.previousCurSelected = this.curSelected;
		this.yesNoScreen.gameObject.SetActive(true);
		// The try/catch swallows any exception from clearing the hover flag, such as `curSelected`
		// being null or lacking a MenuButtonHelper. This way the prompt still opens.
		try
		{
			this.curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		}
		catch
		{
		}
		// `yesNoType` doubles as the localization key for the question, so callers must set it
		// before calling. Focus starts on No, so confirming needs a deliberate move to Yes.
		this.yesNoScreen.transform.Find("Text").GetComponent<Text>().text = this.gc.nameDB.GetName(this.yesNoType, "Interface");
		this.curSelected = this.yesNoScreen.transform.Find("NoButton").GetComponent<Selectable>();
	}
}
