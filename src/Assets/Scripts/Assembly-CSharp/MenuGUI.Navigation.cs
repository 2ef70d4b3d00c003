/*
 * Routes menu input to handlers by the name of the UI element held in curSelected. SelectLeft and
 * SelectRight turn a left or right press into the matching decrease or increase handler, or move
 * focus between paired buttons in yes/no prompts and in the two-column gamepad binding list.
 * SelectButton turns a confirm press into the action for that element. All three read
 * curSelected.name, and several left/right cases reassign curSelected, so the next call acts on
 * the newly focused element. Update hands each frame to GamepadNavigation.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Handles a left press on the element in curSelected, chosen by its GameObject name.
	/// curSelected must be non-null, since its name is read with no check. A name with no case
	/// falls through and nothing happens, so renaming a button in the scene disconnects it from
	/// this switch without any error.
	/// </summary>
	public void SelectLeft()
	{
		switch (curSelected.name)
		{
		// Each case here pairs with a same-named case in SelectRight, which calls the Increase
		// counterpart; Host and LAN levels have separate handler pairs.
		case "LevelHostButton":
			PressedDecreaseLevelHost();
			break;
		case "LevelLANButton":
			PressedDecreaseLevelLAN();
			break;
		case "PlayerLimitButton":
			PressedDecreasePlayerLimit();
			break;
		case "FilterButton":
			PressedDecreaseFilter();
			break;
		case "RegionButton":
			PressedDecreaseRegion();
			break;
		case "ResolutionButton":
			PressedDecreaseResolution();
			break;
		// FullScreen calls the Increase handler here, just as SelectRight does, so both directions
		// give the same result. VSync, SoundWhenUnfocused, ShowPlayerIdentifier, TimerOn, AutoAim,
		// AutoEquipWeapons, Pvp, both slow-motion rows, PlayerNum, ControllerType, TrackpadMode,
		// FanTranslationsOn and the Twitch on, traits, level feelings and rewards rows follow the
		// same pattern.
		case "FullScreenButton":
			PressedIncreaseFullScreen();
			break;
		case "MonitorNumButton":
			PressedDecreaseMonitorNum();
			break;
		case "LightingButton":
			PressedDecreaseLightingType();
			break;
		case "VSyncButton":
			PressedIncreaseVSync();
			break;
		case "MusicVolumeButton":
			PressedDecreaseMusicVolume();
			break;
		case "SFXVolumeButton":
			PressedDecreaseSFXVolume();
			break;
		case "SoundWhenUnfocusedButton":
			PressedIncreaseSoundWhenUnfocused();
			break;
		case "ScreenShakeButton":
			PressedDecreaseScreenShake();
			break;
		// The two directions call differently spelled handlers, PressedDecreaseFreezeFrames here
		// and PressedIncreaseFreezeFrame in SelectRight, so renaming either means updating both
		// places.
		case "FreezeFrameButton":
			PressedDecreaseFreezeFrames();
			break;
		case "BloodButton":
			PressedDecreaseBloodType();
			break;
		case "AlienFXButton":
			PressedDecreaseAlienFX();
			break;
		case "CoopCameraButton":
			PressedDecrease2PlayerCamera();
			break;
		case "FourPlayerCameraButton":
			PressedDecrease4PlayerCamera();
			break;
		case "DamageNumbersButton":
			PressedDecreaseDamageNumbers();
			break;
		case "ObjectGlowButton":
			PressedDecreaseObjectGlow();
			break;
		case "ShowPlayerIdentifierButton":
			PressedIncreaseShowPlayerIdentifier();
			break;
		case "TimerOnButton":
			PressedIncreaseTimerOn();
			break;
		case "MinimapButton":
			PressedDecreaseMinimap();
			break;
		case "AutoAimButton":
			PressedIncreaseAutoAim();
			break;
		case "AutoSortInventoryButton":
			PressedDecreaseAutoSortInventory();
			break;
		case "AutoEquipWeaponsButton":
			PressedIncreaseAutoEquipWeapons();
			break;
		case "PvpButton":
			PressedIncreasePvp();
			break;
		case "SlowMotionMenus1PButton":
			PressedIncreaseSlowMotionMenus();
			break;
		case "SlowMotionCinematic1PButton":
			PressedIncreaseSlowMotionCinematic();
			break;
		case "ChangeSaveSlotButton":
			PressedDecreaseSaveSlot();
			break;
		// In a yes/no pair, left from No moves focus to Yes. mouseEnteredSlot is cleared on the
		// button being left before curSelected is reassigned, because after the reassignment the
		// old button can no longer be reached through curSelected.
		case "NoButton":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			// During character creation, four prompts are checked in this order: delete, save,
			// clear character, cancel. The first active one supplies its YesButton. If none is
			// active, curSelected stays on NoButton, but the move sound below still plays.
			if (gc.mainGUI.openedCharacterCreation)
			{
				if (gc.mainGUI.characterCreationScript.deletePrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.deletePrompt.Find("YesButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.savePrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.savePrompt.Find("YesButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.clearCharacterPrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.clearCharacterPrompt.Find("YesButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.cancelPrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.cancelPrompt.Find("YesButton").GetComponent<Selectable>();
				}
			}
			else
			{
				// Outside character creation, the pair sits under yesNoScreen. Transform.Find with
				// a plain name searches only direct children, so YesButton must be an immediate
				// child.
				curSelected = yesNoScreen.transform.Find("YesButton").GetComponent<Selectable>();
			}
			gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
			break;
		// Among the settings rows in this switch, PlayerNum is the only one that plays the
		// MenuMove sound itself. It also calls the Increase handler in both directions.
		case "PlayerNumButton":
			PressedIncreasePlayerNum();
			gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
			break;
		case "ControllerTypeButton":
			PressedIncreaseControllerType();
			break;
		case "TrackpadModeButton":
			PressedIncreaseTrackpadMode();
			break;
		// Camera speed, vibration and button images each have one row per device (Keyboard, then
		// G1 to G4). Each row has its own handler pair, so a row's number here must match the same
		// number in SelectRight.
		case "CameraSpeedKeyboardButton":
			PressedDecreaseCameraSpeedKeyboard();
			break;
		case "CameraSpeedG1Button":
			PressedDecreaseCameraSpeedG1();
			break;
		case "CameraSpeedG2Button":
			PressedDecreaseCameraSpeedG2();
			break;
		case "CameraSpeedG3Button":
			PressedDecreaseCameraSpeedG3();
			break;
		case "CameraSpeedG4Button":
			PressedDecreaseCameraSpeedG4();
			break;
		case "VibrationG1Button":
			PressedDecreaseVibrationG1();
			break;
		case "VibrationG2Button":
			PressedDecreaseVibrationG2();
			break;
		case "VibrationG3Button":
			PressedDecreaseVibrationG3();
			break;
		case "VibrationG4Button":
			PressedDecreaseVibrationG4();
			break;
		case "ButtonImagesG1Button":
			PressedDecreaseButtonImagesG1();
			break;
		case "ButtonImagesG2Button":
			PressedDecreaseButtonImagesG2();
			break;
		case "ButtonImagesG3Button":
			PressedDecreaseButtonImagesG3();
			break;
		case "ButtonImagesG4Button":
			PressedDecreaseButtonImagesG4();
			break;
		case "TwitchOnButton":
			PressedIncreaseTwitchOn();
			break;
		// Vote duration is the one Twitch row that steps down on a left press; the other Twitch
		// rows call their Increase handler in either direction.
		case "TwitchVoteDurationButton":
			PressedDecreaseTwitchVoteDuration();
			break;
		case "TwitchTraitsButton":
			PressedIncreaseTwitchTraits();
			break;
		case "TwitchLevelFeelingsButton":
			PressedIncreaseTwitchLevelFeelings();
			break;
		case "TwitchRewardsButton":
			PressedIncreaseTwitchRewards();
			break;
		case "FanTranslationsOnButton":
			PressedIncreaseFanTranslationsOn();
			break;
		// The binding list is two columns under controlSetupContent/GamepadControls. Left from the
		// KeySelect/Menu column jumps to the matching row of the other column: SelectUp to Attack,
		// SelectDown to Cancel, SelectLeft to Interact, SelectRight to UseHealth, SelectNext to
		// Inventory, SelectPrev to Quests, MenuJ to Stats. Left from the Key* column has no case
		// and does nothing.
		case "KeySelectUp":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			// If the target child is renamed, Find returns null and the chained .transform throws.
			// mouseEnteredSlot has already been cleared by then, but curSelected is not yet
			// reassigned.
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyAttack").GetComponent<Selectable>();
			break;
		case "KeySelectDown":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyCancel").GetComponent<Selectable>();
			break;
		case "KeySelectLeft":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyInteract").GetComponent<Selectable>();
			break;
		case "KeySelectRight":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyUseHealth").GetComponent<Selectable>();
			break;
		case "KeySelectNext":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyInventory").GetComponent<Selectable>();
			break;
		case "KeySelectPrev":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyQuests").GetComponent<Selectable>();
			break;
		case "KeyMenuJ":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyStats").GetComponent<Selectable>();
			break;
		// Appearance rows pass their own name as the key to DecreaseAppearance, so the GameObject
		// name must equal the string the character-creation script expects. Randomize is routed
		// the same way on left/right, while confirming it in SelectButton calls
		// RandomizeAppearance instead.
		case "BodyType":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("BodyType");
			break;
		case "BodyColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("BodyColor");
			break;
		case "HairType":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("HairType");
			break;
		case "HairColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("HairColor");
			break;
		case "FacialHair":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("FacialHair");
			break;
		case "SkinColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("SkinColor");
			break;
		case "LegsColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("LegsColor");
			break;
		case "EyesType":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("EyesType");
			break;
		case "EyesColor":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("EyesColor");
			break;
		case "StartingHeadPiece":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("StartingHeadPiece");
			break;
		case "Randomize":
			gc.mainGUI.characterCreationScript.DecreaseAppearance("Randomize");
			break;
		// Stat rows forward their name to DecreaseStat the same way, so Endurance, Strength,
		// Accuracy and Speed must match the stat keys used there.
		case "Endurance":
			gc.mainGUI.characterCreationScript.DecreaseStat("Endurance");
			break;
		case "Strength":
			gc.mainGUI.characterCreationScript.DecreaseStat("Strength");
			break;
		case "Accuracy":
			gc.mainGUI.characterCreationScript.DecreaseStat("Accuracy");
			break;
		case "Speed":
			gc.mainGUI.characterCreationScript.DecreaseStat("Speed");
			break;
		}
	}

	/// <summary>
	/// Mirror of SelectLeft for a right press. The same rows call their Increase handler, and the
	/// paired-button cases move focus in the opposite direction. The same precondition applies:
	/// curSelected must be non-null before the name is read.
	/// </summary>
	public void SelectRight()
	{
		switch (curSelected.name)
		{
		case "LevelHostButton":
			PressedIncreaseLevelHost();
			break;
		case "LevelLANButton":
			PressedIncreaseLevelLAN();
			break;
		case "PlayerLimitButton":
			PressedIncreasePlayerLimit();
			break;
		case "FilterButton":
			PressedIncreaseFilter();
			break;
		case "RegionButton":
			PressedIncreaseRegion();
			break;
		case "ResolutionButton":
			PressedIncreaseResolution();
			break;
		case "FullScreenButton":
			PressedIncreaseFullScreen();
			break;
		case "MonitorNumButton":
			PressedIncreaseMonitorNum();
			break;
		case "LightingButton":
			PressedIncreaseLightingType();
			break;
		case "VSyncButton":
			PressedIncreaseVSync();
			break;
		case "MusicVolumeButton":
			PressedIncreaseMusicVolume();
			break;
		case "SFXVolumeButton":
			PressedIncreaseSFXVolume();
			break;
		case "SoundWhenUnfocusedButton":
			PressedIncreaseSoundWhenUnfocused();
			break;
		case "ScreenShakeButton":
			PressedIncreaseScreenShake();
			break;
		case "FreezeFrameButton":
			PressedIncreaseFreezeFrame();
			break;
		case "BloodButton":
			PressedIncreaseBloodType();
			break;
		case "AlienFXButton":
			PressedIncreaseAlienFX();
			break;
		case "CoopCameraButton":
			PressedIncrease2PlayerCamera();
			break;
		case "FourPlayerCameraButton":
			PressedIncrease4PlayerCamera();
			break;
		case "DamageNumbersButton":
			PressedIncreaseDamageNumbers();
			break;
		case "ObjectGlowButton":
			PressedIncreaseObjectGlow();
			break;
		case "ShowPlayerIdentifierButton":
			PressedIncreaseShowPlayerIdentifier();
			break;
		case "TimerOnButton":
			PressedIncreaseTimerOn();
			break;
		case "MinimapButton":
			PressedIncreaseMinimap();
			break;
		case "AutoAimButton":
			PressedIncreaseAutoAim();
			break;
		case "AutoSortInventoryButton":
			PressedIncreaseAutoSortInventory();
			break;
		case "AutoEquipWeaponsButton":
			PressedIncreaseAutoEquipWeapons();
			break;
		case "PvpButton":
			PressedIncreasePvp();
			break;
		case "SlowMotionMenus1PButton":
			PressedIncreaseSlowMotionMenus();
			break;
		case "SlowMotionCinematic1PButton":
			PressedIncreaseSlowMotionCinematic();
			break;
		case "ChangeSaveSlotButton":
			PressedIncreaseSaveSlot();
			break;
		// Right from Yes moves to No. It checks the same four prompts in the same order as the
		// NoButton case in SelectLeft, so when no prompt is active, focus stays put but the move
		// sound still plays.
		case "YesButton":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			if (gc.mainGUI.openedCharacterCreation)
			{
				if (gc.mainGUI.characterCreationScript.deletePrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.deletePrompt.Find("NoButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.savePrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.savePrompt.Find("NoButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.clearCharacterPrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.clearCharacterPrompt.Find("NoButton").GetComponent<Selectable>();
				}
				else if (gc.mainGUI.characterCreationScript.cancelPrompt.gameObject.activeSelf)
				{
					curSelected = gc.mainGUI.characterCreationScript.cancelPrompt.Find("NoButton").GetComponent<Selectable>();
				}
			}
			else
			{
				// As in SelectLeft, NoButton must be a direct child of yesNoScreen for Find to
				// locate it.
				curSelected = yesNoScreen.transform.Find("NoButton").GetComponent<Selectable>();
			}
			gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
			break;
		case "PlayerNumButton":
			PressedIncreasePlayerNum();
			gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
			break;
		case "ControllerTypeButton":
			PressedIncreaseControllerType();
			break;
		case "TrackpadModeButton":
			PressedIncreaseTrackpadMode();
			break;
		case "CameraSpeedKeyboardButton":
			PressedIncreaseCameraSpeedKeyboard();
			break;
		case "CameraSpeedG1Button":
			PressedIncreaseCameraSpeedG1();
			break;
		case "CameraSpeedG2Button":
			PressedIncreaseCameraSpeedG2();
			break;
		case "CameraSpeedG3Button":
			PressedIncreaseCameraSpeedG3();
			break;
		case "CameraSpeedG4Button":
			PressedIncreaseCameraSpeedG4();
			break;
		case "VibrationG1Button":
			PressedIncreaseVibrationG1();
			break;
		case "VibrationG2Button":
			PressedIncreaseVibrationG2();
			break;
		case "VibrationG3Button":
			PressedIncreaseVibrationG3();
			break;
		case "VibrationG4Button":
			PressedIncreaseVibrationG4();
			break;
		case "ButtonImagesG1Button":
			PressedIncreaseButtonImagesG1();
			break;
		case "ButtonImagesG2Button":
			PressedIncreaseButtonImagesG2();
			break;
		case "ButtonImagesG3Button":
			PressedIncreaseButtonImagesG3();
			break;
		case "ButtonImagesG4Button":
			PressedIncreaseButtonImagesG4();
			break;
		case "TwitchOnButton":
			PressedIncreaseTwitchOn();
			break;
		case "TwitchVoteDurationButton":
			PressedIncreaseTwitchVoteDuration();
			break;
		case "TwitchTraitsButton":
			PressedIncreaseTwitchTraits();
			break;
		case "TwitchLevelFeelingsButton":
			PressedIncreaseTwitchLevelFeelings();
			break;
		case "TwitchRewardsButton":
			PressedIncreaseTwitchRewards();
			break;
		case "FanTranslationsOnButton":
			PressedIncreaseFanTranslationsOn();
			break;
		// Right from the Key* column moves to the matching KeySelect/Menu entry, for example
		// KeyStats to KeyMenuJ. These seven moves exactly reverse the left moves, so a new binding
		// row needs a case in both methods to be reachable both ways.
		case "KeyAttack":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectUp").GetComponent<Selectable>();
			break;
		case "KeyCancel":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectDown").GetComponent<Selectable>();
			break;
		case "KeyInteract":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectLeft").GetComponent<Selectable>();
			break;
		case "KeyUseHealth":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectRight").GetComponent<Selectable>();
			break;
		case "KeyInventory":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectNext").GetComponent<Selectable>();
			break;
		case "KeyQuests":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeySelectPrev").GetComponent<Selectable>();
			break;
		case "KeyStats":
			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find("KeyMenuJ").GetComponent<Selectable>();
			break;
		// Appearance increases use the same name-as-key rule as DecreaseAppearance in SelectLeft.
		case "BodyType":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("BodyType");
			break;
		case "BodyColor":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("BodyColor");
			break;
		case "HairType":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("HairType");
			break;
		case "HairColor":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("HairColor");
			break;
		case "FacialHair":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("FacialHair");
			break;
		case "SkinColor":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("SkinColor");
			break;
		case "LegsColor":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("LegsColor");
			break;
		case "EyesType":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("EyesType");
			break;
		case "EyesColor":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("EyesColor");
			break;
		case "StartingHeadPiece":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("StartingHeadPiece");
			break;
		case "Randomize":
			gc.mainGUI.characterCreationScript.IncreaseAppearance("Randomize");
			break;
		// Stat increases forward the row name to IncreaseStat, matching the DecreaseStat calls on
		// the left side.
		case "Endurance":
			gc.mainGUI.characterCreationScript.IncreaseStat("Endurance");
			break;
		case "Strength":
			gc.mainGUI.characterCreationScript.IncreaseStat("Strength");
			break;
		case "Accuracy":
			gc.mainGUI.characterCreationScript.IncreaseStat("Accuracy");
			break;
		case "Speed":
			gc.mainGUI.characterCreationScript.IncreaseStat("Speed");
			break;
		}
	}

	/// <summary>
	/// Runs the confirm action for curSelected. A null selection returns at once, and Unity's
	/// overloaded == also treats a destroyed object as null here. Unlike the left/right methods,
	/// this one never reassigns curSelected directly; any change of focus comes from the handlers
	/// it calls.
	/// </summary>
	public void SelectButton()
	{
		if (curSelected == null)
		{
			return;
		}

		// Game listings are matched by substring before the exact-name switch. Any name containing
		// GameListing, such as GameListing3, goes to that object's
		// MenuButtonHelper.PressedJoinMatch and never reaches the cases below, so no other button
		// name may contain that substring.
		if (curSelected.name.Contains("GameListing"))
		{
			curSelected.GetComponent<MenuButtonHelper>().PressedJoinMatch();
		}
		else
		{
			// Exact-name dispatch; a name with no case does nothing.
			switch (curSelected.name)
			{
			case "ResumeGame":
				PressedReturnToGame();
				break;
			case "StartNewGame":
				PressedRestartGame();
				break;
			case "SettingsButton":
				PressedSettings();
				break;
			case "ReadThisButton":
				PressedReadThis();
				break;
			case "GiveFeedback":
				PressedFeedbackButton();
				break;
			case "Quit":
				PressedQuitGame();
				break;
			case "DailyRunButton":
				PressedDailyRunScreen();
				break;
			case "StartDailyRunButton":
				PressedStartDailyRun();
				break;
			case "DailyRunLeaderboardsButton":
				PressedDailyRunLeaderboards();
				break;
			case "MultiplayerMenuButton":
				PressedMultiplayerMenu();
				break;
			case "MultiplayerHostButton":
				PressedMultiplayerHost();
				break;
			case "MultiplayerJoinButton":
				PressedMultiplayerJoin();
				break;
			case "MultiplayerLANButton":
				PressedMultiplayerLAN();
				break;
			case "MultiplayerSettingsButton":
				PressedMultiplayerSettings();
				break;
			case "StartHostMatchButton":
				PressedStartHostMatch();
				break;
			case "ResumeHostMatchButton":
				PressedResumeHostMatch();
				break;
			case "RefreshGamesButton":
				PressedRefreshMatches();
				break;
			case "StartLANHostButton":
				PressedStartLANHostButton();
				break;
			case "ResumeLANHostButton":
				PressedResumeLANHostButton();
				break;
			case "StartLANClientButton":
				PressedStartLANClientButton();
				break;
			case "ControlBindingsButton":
				PressedControlBindings();
				break;
			case "ControlSetupButton":
				PressedControlSetup();
				break;
			case "ControlSetup2Button":
				PressedControlSetup2();
				break;
			case "ControlSetup3Button":
				PressedControlSetup3();
				break;
			case "GraphicsButton":
				PressedSettingsGraphics();
				break;
			case "AudioButton":
				PressedSettingsAudio();
				break;
			case "GameplayButton":
				PressedSettingsGameplay();
				break;
			case "LanguagesButton":
				PressedSettingsLanguages();
				break;
			case "TwitchButton":
				PressedSettingsTwitch();
				break;
			// Confirming either button of a yes/no pair hands off to PressedNoButton or
			// PressedYesButton. The left/right cases only move focus between the two.
			case "NoButton":
				PressedNoButton();
				break;
			case "YesButton":
				PressedYesButton();
				break;
			case "OKButton":
				PressedOKButton();
				break;
			case "NoThanksButton":
				PressedNoThanksButton();
				break;
			case "SubmitPasswordButton":
				PressedSubmitPasswordButtonA();
				break;
			case "CancelConnectingButton":
				PressedCancelConnectingButton();
				break;
			// Binding rows pass the action name without the Key prefix. For example, KeySelectUp
			// becomes SelectUp and KeyMenuJ becomes MenuJ, so the row name and the action name
			// have to stay in sync.
			case "KeyAttack":
				PressedChangeKey("Attack");
				break;
			case "KeyCancel":
				PressedChangeKey("Cancel");
				break;
			case "KeyInteract":
				PressedChangeKey("Interact");
				break;
			case "KeyUseHealth":
				PressedChangeKey("UseHealth");
				break;
			case "KeyInventory":
				PressedChangeKey("Inventory");
				break;
			case "KeyQuests":
				PressedChangeKey("Quests");
				break;
			case "KeyStats":
				PressedChangeKey("Stats");
				break;
			case "KeySelectUp":
				PressedChangeKey("SelectUp");
				break;
			case "KeySelectDown":
				PressedChangeKey("SelectDown");
				break;
			case "KeySelectLeft":
				PressedChangeKey("SelectLeft");
				break;
			case "KeySelectRight":
				PressedChangeKey("SelectRight");
				break;
			case "KeySelectNext":
				PressedChangeKey("SelectNext");
				break;
			case "KeySelectPrev":
				PressedChangeKey("SelectPrev");
				break;
			case "KeyMenuJ":
				PressedChangeKey("MenuJ");
				break;
			case "ResetControlsButton":
				PressedResetControls();
				break;
			case "DeleteSaveDataButton":
				PressedDeleteSaveData();
				break;
			// Each settings page has its own reset button, told apart by the suffix after
			// ResetDefaultsButton.
			case "ResetDefaultsButtonGraphics":
				PressedResetDefaultsGraphics();
				break;
			case "ResetDefaultsButtonAudio":
				PressedResetDefaultsAudio();
				break;
			case "ResetDefaultsButtonGameplay":
				PressedResetDefaultsGameplay();
				break;
			case "ResetDefaultsButtonControlSetup":
				PressedResetDefaultsControlSetup();
				break;
			case "ResetDefaultsButtonTwitch":
				PressedResetDefaultsTwitch();
				break;
			// GoBack and Done buttons are named per screen, and each calls the close handler for
			// its own screen.
			case "GoBackButtonGameStartMenu":
				PressedCloseGameStartMenu();
				break;
			case "GoBackButtonDailyRun":
				PressedCloseDailyRunScreen();
				break;
			case "GoBackButtonMultiplayerMenu":
				PressedCloseMultiplayerMenu();
				break;
			case "GoBackButtonMultiplayerHost":
				PressedCloseMultiplayerHost();
				break;
			case "GoBackButtonMultiplayerJoin":
				PressedCloseMultiplayerJoin();
				break;
			case "GoBackButtonMultiplayerLAN":
				PressedCloseMultiplayerLAN();
				break;
			case "GoBackButtonMultiplayerSettings":
				PressedCloseMultiplayerSettings();
				break;
			case "DoneButtonCreditsMenu":
				PressedCloseCreditsMenu();
				break;
			case "DoneButtonSettings":
				PressedCloseSettings();
				break;
			case "DoneButtonGraphics":
				// The graphics Done button closes one layer per press. While firstGraphicsSelect
				// is active, it closes only that, and a second press then closes the graphics
				// settings.
				if(firstGraphicsSelect.activeSelf)
				{
					CloseFirstGraphicsSelect();
				}
				else
				{
					PressedCloseSettingsGraphics();
				}
				break;
			case "DoneButtonAudio":
				PressedCloseSettingsAudio();
				break;
			case "DoneButtonGameplay":
				PressedCloseSettingsGameplay();
				break;
			case "DoneButtonControlSetup":
				PressedCloseControlSetup();
				break;
			case "DoneButtonLanguages":
				PressedCloseSettingsLanguages();
				break;
			case "DoneButtonTwitch":
				PressedCloseSettingsTwitch();
				break;
			case "HomeBaseButton":
				PressedHomeBase();
				break;
			// QuickStart opens character select with the QuickStart mode string instead of calling
			// PressedStartGame directly.
			case "QuickStartButton":
				OpenCharSelect("QuickStart");
				break;
			case "TwoPlayerStartButton":
				// The argument follows the button: StartButton passes 1, StartButton2 and
				// TwoPlayerStartButton both pass 2, StartButton3 passes 3 and StartButton4 passes
				// 4.
				PressedStartGame(2);
				break;
			case "StartButton":
				PressedStartGame(1);
				break;
			case "StartButton2":
				PressedStartGame(2);
				break;
			case "StartButton3":
				PressedStartGame(3);
				break;
			case "StartButton4":
				PressedStartGame(4);
				break;
			case "StartBackButton":
				PressedCloseCharSelect();
				break;
			// This case plays the CloseMenu sound itself, after CloseReadThis returns.
			case "ReadThisCloseButton":
				CloseReadThis();
				gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
				break;
			// Text-entry buttons store their own name in virtualKeyboardType before calling
			// AccessVirtualKeyboard, so the field already names the requesting button when that
			// call starts. The host, LAN, Twitch and character text fields all follow this order.
			case "HostNameButton":
				virtualKeyboardType = "HostNameButton";
				AccessVirtualKeyboard();
				break;
			// HostPlayerNameButton and ClientPlayerNameButton match a case but do nothing, the
			// same outcome as an unlisted name.
			case "HostPlayerNameButton":
				break;
			case "HostPasswordButton":
				virtualKeyboardType = "HostPasswordButton";
				AccessVirtualKeyboard();
				break;
			case "ClientPlayerNameButton":
				break;
			case "LANPlayerNameButton":
				virtualKeyboardType = "LANPlayerNameButton";
				AccessVirtualKeyboard();
				break;
			case "LANHostPortButton":
				virtualKeyboardType = "LANHostPortButton";
				AccessVirtualKeyboard();
				break;
			case "LANClientAddressButton":
				virtualKeyboardType = "LANClientAddressButton";
				AccessVirtualKeyboard();
				break;
			case "LANClientPortButton":
				virtualKeyboardType = "LANClientPortButton";
				AccessVirtualKeyboard();
				break;
			case "TwitchNameButton":
				virtualKeyboardType = "TwitchNameButton";
				AccessVirtualKeyboard();
				break;
			case "TwitchChannelButton":
				virtualKeyboardType = "TwitchChannelButton";
				AccessVirtualKeyboard();
				break;
			case "TwitchOAuthButton":
				virtualKeyboardType = "TwitchOAuthButton";
				AccessVirtualKeyboard();
				break;
			// Each language button passes a lowercase identifier that is not always derived from
			// the button name. For example, ChineseButton passes schinese and KoreanButton passes
			// koreana.
			case "EnglishButton":
				PressedChangeLanguage("english");
				break;
			case "ChineseButton":
				PressedChangeLanguage("schinese");
				break;
			case "GermanButton":
				PressedChangeLanguage("german");
				break;
			case "SpanishButton":
				PressedChangeLanguage("spanish");
				break;
			case "BrazilianButton":
				PressedChangeLanguage("brazilian");
				break;
			case "RussianButton":
				PressedChangeLanguage("russian");
				break;
			case "FrenchButton":
				PressedChangeLanguage("french");
				break;
			case "KoreanButton":
				PressedChangeLanguage("koreana");
				break;
			// With a Gamepad controller, randomizing is skipped on any frame where player 0's
			// Rewired MenuJJ action went down, since GetButtonDown is true only on the frame a
			// press begins. Any other controllerType randomizes on every confirm.
			case "Randomize":
				if (gc.playerAgent.controllerType == "Gamepad")
				{
					if (!gc.playerControl.rewiredPlayer[0].GetButtonDown("MenuJJ"))
					{
						gc.mainGUI.characterCreationScript.RandomizeAppearance();
					}
				}
				else
				{
					gc.mainGUI.characterCreationScript.RandomizeAppearance();
				}
				break;
			// Name and description use the same virtual keyboard path as the network and Twitch
			// text fields.
			case "CharacterName":
				virtualKeyboardType = "CharacterName";
				AccessVirtualKeyboard();
				break;
			case "CharacterDescription":
				virtualKeyboardType = "CharacterDescription";
				AccessVirtualKeyboard();
				break;
			}
		}
	}

	public void Cancel()
	{
	}

	/// <summary>
	/// Unity calls Update once per frame while this component is enabled, and here all of that
	/// per-frame work goes through GamepadNavigation.
	/// </summary>
	private void Update()
	{
		GamepadNavigation();
	}
}
