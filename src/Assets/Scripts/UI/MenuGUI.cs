/*
 * Moves the menu selection one step up when Up is pressed. SelectUp reads the name of the current
 * Selectable (curSelected) and picks two things: the name of the entry above it, and a tag that
 * says which container holds that entry. It then finds that child by name and makes it the new
 * curSelected. The large switch is a table of upward links. Many links wrap from a menu's first
 * entry to its last, and several branch on gc flags so that entries skipped in some builds are
 * passed over. Game browser listings are matched by index in matchHelpers rather than by name, and
 * curScrollBar is nudged or reset as the selection moves through long lists.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
    public void SelectUp()
    {
        // Name of the child to select next. It stays empty when the current entry has no upward
        // link, and an empty value after the switch means nothing moves and no scroll step is
        // applied.
        string slot = string.Empty;
        // Chooses which container the slot name is looked up under. A name alone is not enough,
        // since the same name can resolve under different parents, for example ResolutionButton
        // under firstGraphicsSelect or under settingsGraphicsContent.
        string otherMenuTag = string.Empty;
        
        // The move sound plays before any link is known, so it also plays when the selection ends
        // up not moving, such as PlayerNumButton with a non-gamepad controller. The credits Done
        // button is excluded because Up there only scrolls the credits.
        if (curSelected.name != "DoneButtonCreditsMenu")
	    {
		    gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
	    }

        // Game browser listings are matched by object identity against matchHelpers instead of by
        // a fixed name. The loop finds the current listing's index and handles only the first
        // match.
        if (curSelected.name.Contains("GameListing"))
        {
            for (int i = 0; i < matchHelpers.Count; i++)
            {
                if (curSelected.gameObject == matchHelpers[i].gameObject)
                {
                    // The top listing (index 0) leaves the list and goes up to RefreshGamesButton,
                    // resolved under the join menu content.
                    if (i == 0)
                    {
                        slot = "RefreshGamesButton";
                        otherMenuTag = "MultiplayerJoin";
                    }
                    else
                    {
                        // Any other listing moves straight to the listing one index above.
                        // curSelected is set here, and slot gets the GameListing marker so the
                        // name lookup after the switch is skipped.
                        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                        curSelected = matchHelpers[i - 1].GetComponent<Selectable>();
                        slot = "GameListing";
                        // Scroll position for the newly selected listing. The 60 cancels out,
                        // leaving value = 1 - (i - 2.5) / (Count - 5). Example: Count 15, moving
                        // up from i 6 gives num4 = 7, 7 - 3.5 = 3.5, and 60 / 600 = 0.1, so value
                        // = 1 - 0.35 = 0.65. Smaller i gives values nearer 1.
                        float num = matchHelpers.Count;
                        float num2 = 60f;
                        float num3 = 5f;
                        float num4 = (float)i + 1;
                        curScrollBar.value = 1f - (num2 / ((num - num3) * num2) * (num4 - (num3 / 2f + 1f)));
                    }
                    
                    // Stops scanning once the current listing has been found and handled.
                    break;
                }
            }
        }

        // Name-based links. After the listing branch, curSelected is either a listing or
        // unchanged, and no listing name equals any case label, so the listing result passes
        // through to the default case untouched.
        switch (curSelected.name)
        {
            // ResumeGame is the top of the home menu here, so Up wraps to the bottom entry, chosen
            // by build flags. On console it is GiveFeedback when titleScreen and gc.xboxVersion
            // are both set, else ReadThisButton. Otherwise it is Quit.
            case "ResumeGame":
                if (gc.consoleVersion)
                {
                    if (titleScreen && gc.xboxVersion)
                    {
                        slot = "GiveFeedback";
                    }
                    else
                    {
                        slot = "ReadThisButton";
                    }
                }
                else
                {
                    slot = "Quit";
                }
                otherMenuTag = "Home";
                break;
            // StartNewGame is the top entry only on the title screen with no resumable save, and
            // then it wraps exactly like ResumeGame. Otherwise the entry above it is ResumeGame,
            // except in gc.demoMode, where Up goes to ReadThisButton.
            case "StartNewGame":
                if (titleScreen && !canResumeSavedGame)
                {
                    if (gc.consoleVersion)
                    {
                        if (titleScreen && gc.xboxVersion)
                        {
                            slot = "GiveFeedback";
                        }
                        else
                        {
                            slot = "ReadThisButton";
                        }
                    }
                    else
                    {
                        slot = "Quit";
                    }
                }
                else
                {
                    if (gc.demoMode)
                    {
                        slot = "ReadThisButton";
                    }
                    else
                    {
                        slot = "ResumeGame";
                    }
                }
                otherMenuTag = "Home";
                break;
            // Above SettingsButton is ResumeGame when any one of these holds: the level type is
            // HomeBase, gc.serverPlayer is false, the quest notification reports the game over, or
            // the level is finished. Otherwise it is StartNewGame.
            case "SettingsButton":
                if (gc.levelType == "HomeBase" || !gc.serverPlayer || gc.questNotification.gameIsOver || gc.finishedLevel)
                {
                    slot = "ResumeGame";
                }
                else
                {
                    slot = "StartNewGame";
                }
                otherMenuTag = "Home";
                break;
            case "ReadThisButton":
                slot = "SettingsButton";
                otherMenuTag = "Home";
                break;
            case "GiveFeedback":
                slot = "ReadThisButton";
                otherMenuTag = "Home";
                break;
            // Quit skips GiveFeedback and goes to ReadThisButton when gc.chineseVersion or
            // gc.consoleVersion is set. Both flags lead to the same target.
            case "Quit":
                if (gc.chineseVersion)
                {
                    slot = "ReadThisButton";
                }
                else if (gc.consoleVersion)
                {
                    slot = "ReadThisButton";
                }
                else
                {
                    slot = "GiveFeedback";
                }
                otherMenuTag = "Home";
                break;
            // Game start menu, top to bottom: QuickStart, HomeBase, MultiplayerMenu, DailyRun,
            // GoBack. Up from QuickStart wraps to GoBackButtonGameStartMenu.
            case "QuickStartButton":
                slot = "GoBackButtonGameStartMenu";
                otherMenuTag = "GameStartMenu";
                break;
            case "HomeBaseButton":
                slot = "QuickStartButton";
                otherMenuTag = "GameStartMenu";
                break;
            case "MultiplayerMenuButton":
                slot = "HomeBaseButton";
                otherMenuTag = "GameStartMenu";
                break;
            case "DailyRunButton":
                slot = "MultiplayerMenuButton";
                otherMenuTag = "GameStartMenu";
                break;
            case "GoBackButtonGameStartMenu":
                slot = "DailyRunButton";
                otherMenuTag = "GameStartMenu";
                break;
            // Daily run screen. Both the leaderboards button and GoBack lead up to
            // StartDailyRunButton, and StartDailyRunButton wraps to GoBack.
            case "StartDailyRunButton":
                slot = "GoBackButtonDailyRun";
                otherMenuTag = "DailyRun";
                break;
            case "DailyRunLeaderboardsButton":
                slot = "StartDailyRunButton";
                otherMenuTag = "DailyRun";
                break;
            case "GoBackButtonDailyRun":
                slot = "StartDailyRunButton";
                otherMenuTag = "DailyRun";
                break;
            // Multiplayer menu, top to bottom: Host, Join, LAN, Settings, GoBack. Host wraps to
            // GoBack.
            case "MultiplayerHostButton":
                slot = "GoBackButtonMultiplayerMenu";
                otherMenuTag = "MultiplayerMenu";
                break;
            case "MultiplayerJoinButton":
                slot = "MultiplayerHostButton";
                otherMenuTag = "MultiplayerMenu";
                break;
            case "MultiplayerLANButton":
                slot = "MultiplayerJoinButton";
                otherMenuTag = "MultiplayerMenu";
                break;
            case "MultiplayerSettingsButton":
                slot = "MultiplayerLANButton";
                otherMenuTag = "MultiplayerMenu";
                break;
            // Up from GoBack skips MultiplayerSettingsButton in every build. On console it also
            // skips the LAN button and lands on Join.
            case "GoBackButtonMultiplayerMenu":
                if (gc.consoleVersion)
                {
                    slot = "MultiplayerJoinButton";
                }
                else
                {
                    slot = "MultiplayerLANButton";
                }
                otherMenuTag = "MultiplayerMenu";
                break;
            // Host screen, top to bottom: HostName (wraps to GoBack), HostPlayerName,
            // HostPassword, PlayerLimit, LevelHost, StartHostMatch. ResumeHostMatch and GoBack
            // both lead up to StartHostMatch.
            case "HostNameButton":
                slot = "GoBackButtonMultiplayerHost";
                otherMenuTag = "MultiplayerHost";
                break;
            case "HostPlayerNameButton":
                slot = "HostNameButton";
                otherMenuTag = "MultiplayerHost";
                break;
            case "HostPasswordButton":
                slot = "HostPlayerNameButton";
                otherMenuTag = "MultiplayerHost";
                break;
            case "PlayerLimitButton":
                slot = "HostPasswordButton";
                otherMenuTag = "MultiplayerHost";
                break;
            case "LevelHostButton":
                slot = "PlayerLimitButton";
                otherMenuTag = "MultiplayerHost";
                break;
            case "StartHostMatchButton":
                slot = "LevelHostButton";
                otherMenuTag = "MultiplayerHost";
                break;
            case "ResumeHostMatchButton":
                slot = "StartHostMatchButton";
                otherMenuTag = "MultiplayerHost";
                break;
            case "GoBackButtonMultiplayerHost":
                slot = "StartHostMatchButton";
                otherMenuTag = "MultiplayerHost";
                break;
            // Up from RegionButton goes to RefreshGamesButton in gc.freeVersion, and otherwise
            // wraps to GoBackButtonMultiplayerJoin.
            case "RegionButton":
                if (gc.freeVersion)
                {
                    slot = "RefreshGamesButton";
                }
                else
                {
                    slot = "GoBackButtonMultiplayerJoin";
                }
                otherMenuTag = "MultiplayerJoin";
                break;
            case "ClientPlayerNameButton":
                slot = "GoBackButtonMultiplayerJoin";
                otherMenuTag = "MultiplayerJoin";
                break;
            // FilterButton's upper neighbour depends on flags, checked in this order.
            // gc.freeVersion gives ClientPlayerNameButton. Then gc.switchVersion or forNow gives
            // GoBack, skipping RegionButton. Otherwise it is RegionButton.
            case "FilterButton":
                if (gc.freeVersion)
                {
                    slot = "ClientPlayerNameButton";
                }
                else if (gc.switchVersion || forNow)
                {
                    slot = "GoBackButtonMultiplayerJoin";
                }
                else
                {
                    slot = "RegionButton";
                }
                otherMenuTag = "MultiplayerJoin";
                break;
            case "RefreshGamesButton":
                slot = "FilterButton";
                otherMenuTag = "MultiplayerJoin";
                break;
            // GameBrowserBottom is not a child name. It is a marker resolved after the switch,
            // either to the last listing or, when there are no listings, to a button.
            case "GoBackButtonMultiplayerJoin":
                slot = "GameBrowserBottom";
                otherMenuTag = "MultiplayerJoin";
                break;
            // LAN screen, host part, top to bottom: LANPlayerName (wraps to GoBack), LANHostPort,
            // LevelLAN, StartLANHost.
            case "LANPlayerNameButton":
                slot = "GoBackButtonMultiplayerLAN";
                otherMenuTag = "MultiplayerLAN";
                break;
            case "LANHostPortButton":
                slot = "LANPlayerNameButton";
                otherMenuTag = "MultiplayerLAN";
                break;
            case "LevelLANButton":
                slot = "LANHostPortButton";
                otherMenuTag = "MultiplayerLAN";
                break;
            case "StartLANHostButton":
                slot = "LevelLANButton";
                otherMenuTag = "MultiplayerLAN";
                break;
            case "ResumeLANHostButton":
                slot = "StartLANHostButton";
                otherMenuTag = "MultiplayerLAN";
                break;
            // The client address row goes up to StartLANHostButton, skipping ResumeLANHostButton,
            // which itself also leads to StartLANHostButton. The client part continues downward
            // with client port, StartLANClient and GoBack.
            case "LANClientAddressButton":
                slot = "StartLANHostButton";
                otherMenuTag = "MultiplayerLAN";
                break;
            case "LANClientPortButton":
                slot = "LANClientAddressButton";
                otherMenuTag = "MultiplayerLAN";
                break;
            case "StartLANClientButton":
                slot = "LANClientPortButton";
                otherMenuTag = "MultiplayerLAN";
                break;
            case "GoBackButtonMultiplayerLAN":
                slot = "StartLANClientButton";
                otherMenuTag = "MultiplayerLAN";
                break;
            // GameplayButton is the top of the settings menu and wraps to DoneButtonSettings.
            case "GameplayButton":
                slot = "DoneButtonSettings";
                otherMenuTag = "Settings";
                break;
            case "ControlSetupButton":
                slot = "GameplayButton";
                otherMenuTag = "Settings";
                break;
            case "GraphicsButton":
                slot = "ControlSetupButton";
                otherMenuTag = "Settings";
                break;
            // On console, Audio goes up to ControlSetup, skipping GraphicsButton.
            case "AudioButton":
                if (gc.consoleVersion)
                {
                    slot = "ControlSetupButton";
                }
                else
                {
                    slot = "GraphicsButton";
                }
                otherMenuTag = "Settings";
                break;
            case "TwitchButton":
                slot = "AudioButton";
                otherMenuTag = "Settings";
                break;
            // On console, Languages goes to Audio, skipping TwitchButton.
            case "LanguagesButton":
                if (gc.consoleVersion)
                {
                    slot = "AudioButton";
                }
                else
                {
                    slot = "TwitchButton";
                }
                otherMenuTag = "Settings";
                break;
            // In gc.chineseVersion, Done goes straight to AudioButton, passing over both
            // LanguagesButton and TwitchButton.
            case "DoneButtonSettings":
                if (gc.chineseVersion)
                {
                    slot = "AudioButton";
                }
                else
                {
                    slot = "LanguagesButton";
                }
                otherMenuTag = "Settings";
                break;
            // The graphics names are shared by two panels. While firstGraphicsSelect is active,
            // the chain is ControlBindings (wraps to Done), Resolution, FullScreen, MonitorNum,
            // Done, all looked up under firstGraphicsSelect. Otherwise the names resolve under
            // settingsGraphicsContent.
            case "ControlBindingsButton":
                slot = "DoneButtonGraphics";
                otherMenuTag = "FirstGraphics";
                break;
            // In the regular graphics panel ResolutionButton is the top and wraps to
            // DoneButtonGraphics.
            case "ResolutionButton":
                if (firstGraphicsSelect.activeSelf)
                {
                    slot = "ControlBindingsButton";
                    otherMenuTag = "FirstGraphics";
                }
                else
                {
                    slot = "DoneButtonGraphics";
                    otherMenuTag = "Graphics";
                }
                break;
            case "FullScreenButton":
                slot = "ResolutionButton";
                if (firstGraphicsSelect.activeSelf)
                {
                    otherMenuTag = "FirstGraphics";
                }
                else
                {
                    otherMenuTag = "Graphics";
                }
                break;
            case "MonitorNumButton":
                slot = "FullScreenButton";
                if (firstGraphicsSelect.activeSelf)
                {
                    otherMenuTag = "FirstGraphics";
                }
                else
                {
                    otherMenuTag = "Graphics";
                }
                break;
            // LightingButton always resolves under settingsGraphicsContent, whichever panel is
            // active.
            case "LightingButton":
                slot = "MonitorNumButton";
                otherMenuTag = "Graphics";
                break;
            case "VSyncButton":
                slot = "LightingButton";
                otherMenuTag = "Graphics";
                break;
            case "BorderlessWindowButton":
                slot = "VSyncButton";
                otherMenuTag = "Graphics";
                break;
            case "ResetDefaultsButtonGraphics":
                slot = "BorderlessWindowButton";
                otherMenuTag = "Graphics";
                break;
            // In the first panel, Done goes up to MonitorNumButton, bypassing the Lighting through
            // ResetDefaults entries of the regular chain. In the regular panel it goes to
            // ResetDefaultsButtonGraphics.
            case "DoneButtonGraphics":
                if (firstGraphicsSelect.activeSelf)
                {
                    otherMenuTag = "FirstGraphics";
                    slot = "MonitorNumButton";
                }
                else
                {
                    slot = "ResetDefaultsButtonGraphics";
                    otherMenuTag = "Graphics";
                }
                break;
            // Audio settings, top to bottom: MusicVolume (wraps to Done), SFXVolume,
            // SoundWhenUnfocused, ResetDefaults, Done.
            case "MusicVolumeButton":
                slot = "DoneButtonAudio";
                otherMenuTag = "Audio";
                break;
            case "SFXVolumeButton":
                slot = "MusicVolumeButton";
                otherMenuTag = "Audio";
                break;
            case "SoundWhenUnfocusedButton":
                slot = "SFXVolumeButton";
                otherMenuTag = "Audio";
                break;
            // On console, ResetDefaults skips SoundWhenUnfocused.
            case "ResetDefaultsButtonAudio":
                if (gc.consoleVersion)
                {
                    slot = "SFXVolumeButton";
                }
                else
                {
                    slot = "SoundWhenUnfocusedButton";
                }
                otherMenuTag = "Audio";
                break;
            case "DoneButtonAudio":
                slot = "ResetDefaultsButtonAudio";
                otherMenuTag = "Audio";
                break;
            // ScreenShake is the top of the gameplay list. Wrapping to Done also sets the scroll
            // bar to 0, the end this code pairs with the bottom of a list, since the listing
            // formula gives values near 1 at the top.
            case "ScreenShakeButton":
                slot = "DoneButtonGameplay";
                otherMenuTag = "Gameplay";
                curScrollBar.value = 0;
                break;
            case "FreezeFrameButton":
                slot = "ScreenShakeButton";
                otherMenuTag = "Gameplay";
                break;
            case "BloodButton":
                slot = "FreezeFrameButton";
                otherMenuTag = "Gameplay";
                break;
            // In gc.chineseVersion, AlienFX skips BloodButton.
            case "AlienFXButton":
                if (gc.chineseVersion)
                {
                    slot = "FreezeFrameButton";
                }
                else
                {
                    slot = "BloodButton";
                }
                otherMenuTag = "Gameplay";
                break;
            // CoopCamera's upper neighbour by flags. Chinese and console together give
            // FreezeFrame, skipping Blood and AlienFX. Chinese alone gives AlienFX. Console alone
            // gives Blood, skipping AlienFX. Neither gives AlienFX.
            case "CoopCameraButton":
                if (gc.chineseVersion)
                {
                    if (gc.consoleVersion)
                    {
                        slot = "FreezeFrameButton";
                    }
                    else
                    {
                        slot = "AlienFXButton";
                    }
                }
                else if (gc.consoleVersion)
                {
                    slot = "BloodButton";
                }
                else
                {
                    slot = "AlienFXButton";
                }
                otherMenuTag = "Gameplay";
                break;
            case "FourPlayerCameraButton":
                slot = "CoopCameraButton";
                otherMenuTag = "Gameplay";
                break;
            case "DamageNumbersButton":
                slot = "FourPlayerCameraButton";
                otherMenuTag = "Gameplay";
                break;
            case "ObjectGlowButton":
                slot = "DamageNumbersButton";
                otherMenuTag = "Gameplay";
                break;
            case "ShowPlayerIdentifierButton":
                slot = "ObjectGlowButton";
                otherMenuTag = "Gameplay";
                break;
            case "TimerOnButton":
                slot = "ShowPlayerIdentifierButton";
                otherMenuTag = "Gameplay";
                break;
            case "MinimapButton":
                slot = "TimerOnButton";
                otherMenuTag = "Gameplay";
                break;
            case "AutoAimButton":
                slot = "MinimapButton";
                otherMenuTag = "Gameplay";
                break;
            case "AutoSortInventoryButton":
                slot = "AutoAimButton";
                otherMenuTag = "Gameplay";
                break;
            case "AutoEquipWeaponsButton":
                slot = "AutoSortInventoryButton";
                otherMenuTag = "Gameplay";
                break;
            case "PvpButton":
                slot = "AutoEquipWeaponsButton";
                otherMenuTag = "Gameplay";
                break;
            case "SlowMotionMenus1PButton":
                slot = "PvpButton";
                otherMenuTag = "Gameplay";
                break;
            case "SlowMotionCinematic1PButton":
                slot = "SlowMotionMenus1PButton";
                otherMenuTag = "Gameplay";
                break;
            case "ChangeSaveSlotButton":
                slot = "SlowMotionCinematic1PButton";
                otherMenuTag = "Gameplay";
                break;
            case "DeleteSaveDataButton":
                slot = "ChangeSaveSlotButton";
                otherMenuTag = "Gameplay";
                break;
            // In gc.switchVersion, ResetDefaults skips ChangeSaveSlot and DeleteSaveData and goes
            // to SlowMotionCinematic1PButton.
            case "ResetDefaultsButtonGameplay":
                if (gc.switchVersion)
                {
                    slot = "SlowMotionCinematic1PButton";
                }
                else
                {
                    slot = "DeleteSaveDataButton";
                }
                otherMenuTag = "Gameplay";
                break;
            case "DoneButtonGameplay":
                slot = "ResetDefaultsButtonGameplay";
                otherMenuTag = "Gameplay";
                break;
            // PlayerNumButton moves only when the player agent's controller type is the string
            // Gamepad. Otherwise slot stays empty and the selection stays where it is.
            case "PlayerNumButton":
                if (gc.playerAgent.controllerType == "Gamepad")
                {
                    slot = "DoneButtonControlSetup";
                    otherMenuTag = "ControlSetup";
                }
                break;
            // ControllerTypeButton wraps to the Done button and resets the scroll bar to 0.
            case "ControllerTypeButton":
                slot = "DoneButtonControlSetup";
                otherMenuTag = "ControlSetup";
                curScrollBar.value = 0;
                break;
            case "ControlSetup2Button":
                slot = "ControllerTypeButton";
                otherMenuTag = "ControlSetup";
                break;
            // On console, ControlSetup3Button acts as the top entry: it wraps to Done and resets
            // the scroll bar. Otherwise it goes to ControlSetup2Button and leaves the scroll bar
            // alone.
            case "ControlSetup3Button":
                if (gc.consoleVersion)
                {
                    slot = "DoneButtonControlSetup";
                }
                else
                {
                    slot = "ControlSetup2Button";
                }
                otherMenuTag = "ControlSetup";
                if (gc.consoleVersion)
                {
                    curScrollBar.value = 0;
                }
                break;
            case "TrackpadModeButton":
                slot = "ControlSetup3Button";
                otherMenuTag = "ControlSetup";
                break;
            case "ButtonImagesG1Button":
                slot = "TrackpadModeButton";
                otherMenuTag = "ControlSetup";
                break;
            case "CameraSpeedKeyboardButton":
                slot = "ButtonImagesG1Button";
                otherMenuTag = "ControlSetup";
                break;
            // On console, CameraSpeedG1 skips the keyboard camera speed, button image and trackpad
            // rows and goes to ControlSetup3Button.
            case "CameraSpeedG1Button":
                if (gc.consoleVersion)
                {
                    slot = "ControlSetup3Button";
                }
                else
                {
                    slot = "CameraSpeedKeyboardButton";
                }
                otherMenuTag = "ControlSetup";
                break;
            case "VibrationG1Button":
                slot = "CameraSpeedG1Button";
                otherMenuTag = "ControlSetup";
                break;
            case "CameraSpeedG2Button":
                slot = "VibrationG1Button";
                otherMenuTag = "ControlSetup";
                break;
            case "VibrationG2Button":
                slot = "CameraSpeedG2Button";
                otherMenuTag = "ControlSetup";
                break;
            // No Up link in this switch targets the button image rows of groups 2 to 4.
            // ButtonImagesG2 and CameraSpeedG3 both lead to VibrationG2, ButtonImagesG3 and
            // CameraSpeedG4 lead to VibrationG3, and ButtonImagesG4 and ResetDefaults lead to
            // VibrationG4.
            case "ButtonImagesG2Button":
                slot = "VibrationG2Button";
                otherMenuTag = "ControlSetup";
                break;
            case "CameraSpeedG3Button":
                slot = "VibrationG2Button";
                otherMenuTag = "ControlSetup";
                break;
            case "VibrationG3Button":
                slot = "CameraSpeedG3Button";
                otherMenuTag = "ControlSetup";
                break;
            case "ButtonImagesG3Button":
                slot = "VibrationG3Button";
                otherMenuTag = "ControlSetup";
                break;
            case "CameraSpeedG4Button":
                slot = "VibrationG3Button";
                otherMenuTag = "ControlSetup";
                break;
            case "VibrationG4Button":
                slot = "CameraSpeedG4Button";
                otherMenuTag = "ControlSetup";
                break;
            case "ButtonImagesG4Button":
                slot = "VibrationG4Button";
                otherMenuTag = "ControlSetup";
                break;
            case "ResetDefaultsButtonControlSetup":
                slot = "VibrationG4Button";
                otherMenuTag = "ControlSetup";
                break;
            case "DoneButtonControlSetup":
                slot = "ResetDefaultsButtonControlSetup";
                otherMenuTag = "ControlSetup";
                break;
            case "ResetControlsButton":
                slot = "ControllerTypeButton";
                otherMenuTag = "ControlSetup";
                break;
            // Key rows form two chains: KeyAttack down to KeyStats, and KeySelectUp down to
            // KeyMenuJ. The head of each chain goes up to ResetControlsButton under
            // controlSetupContent. Every other key row resolves under the GamepadControls child.
            case "KeyAttack":
                slot = "ResetControlsButton";
                otherMenuTag = "ControlSetup";
                break;
            case "KeyCancel":
                slot = "KeyAttack";
                otherMenuTag = "Gamepad";
                break;
            case "KeyInteract":
                slot = "KeyCancel";
                otherMenuTag = "Gamepad";
                break;
            case "KeyUseHealth":
                slot = "KeyInteract";
                otherMenuTag = "Gamepad";
                break;
            case "KeyInventory":
                slot = "KeyUseHealth";
                otherMenuTag = "Gamepad";
                break;
            case "KeyQuests":
                slot = "KeyInventory";
                otherMenuTag = "Gamepad";
                break;
            case "KeyStats":
                slot = "KeyQuests";
                otherMenuTag = "Gamepad";
                break;
            case "KeySelectUp":
                slot = "ResetControlsButton";
                otherMenuTag = "ControlSetup";
                break;
            case "KeySelectDown":
                slot = "KeySelectUp";
                otherMenuTag = "Gamepad";
                break;
            case "KeySelectLeft":
                slot = "KeySelectDown";
                otherMenuTag = "Gamepad";
                break;
            case "KeySelectRight":
                slot = "KeySelectLeft";
                otherMenuTag = "Gamepad";
                break;
            case "KeySelectNext":
                slot = "KeySelectRight";
                otherMenuTag = "Gamepad";
                break;
            case "KeySelectPrev":
                slot = "KeySelectNext";
                otherMenuTag = "Gamepad";
                break;
            case "KeyMenuJ":
                slot = "KeySelectPrev";
                otherMenuTag = "Gamepad";
                break;
            // English is the top of the languages list. It wraps to Done and resets the scroll
            // bar, and on console Done skips FanTranslationsOnButton.
            case "EnglishButton":
                slot = "DoneButtonLanguages";
                otherMenuTag = "Languages";
                curScrollBar.value = 0;
                break;
            case "ChineseButton":
                slot = "EnglishButton";
                otherMenuTag = "Languages";
                break;
            case "GermanButton":
                slot = "ChineseButton";
                otherMenuTag = "Languages";
                break;
            case "SpanishButton":
                slot = "GermanButton";
                otherMenuTag = "Languages";
                break;
            case "BrazilianButton":
                slot = "SpanishButton";
                otherMenuTag = "Languages";
                break;
            case "RussianButton":
                slot = "BrazilianButton";
                otherMenuTag = "Languages";
                break;
            case "FrenchButton":
                slot = "RussianButton";
                otherMenuTag = "Languages";
                break;
            case "KoreanButton":
                slot = "FrenchButton";
                otherMenuTag = "Languages";
                break;
            case "FanTranslationsOnButton":
                slot = "KoreanButton";
                otherMenuTag = "Languages";
                break;
            case "DoneButtonLanguages":
                if (gc.consoleVersion)
                {
                    slot = "KoreanButton";
                }
                else
                {
                    slot = "FanTranslationsOnButton";
                }
                otherMenuTag = "Languages";
                break;
            // TwitchOnButton is the top of its list. It wraps to Done and resets the scroll bar to
            // 0.
            case "TwitchOnButton":
                slot = "DoneButtonTwitch";
                otherMenuTag = "Twitch";
                curScrollBar.value = 0;
                break;
            case "TwitchNameButton":
                slot = "TwitchOnButton";
                otherMenuTag = "Twitch";
                break;
            case "TwitchChannelButton":
                slot = "TwitchNameButton";
                otherMenuTag = "Twitch";
                break;
            case "TwitchOAuthButton":
                slot = "TwitchChannelButton";
                otherMenuTag = "Twitch";
                break;
            case "TwitchVoteDurationButton":
                slot = "TwitchOAuthButton";
                otherMenuTag = "Twitch";
                break;
            case "TwitchTraitsButton":
                slot = "TwitchVoteDurationButton";
                otherMenuTag = "Twitch";
                break;
            case "TwitchLevelFeelingsButton":
                slot = "TwitchTraitsButton";
                otherMenuTag = "Twitch";
                break;
            case "TwitchRewardsButton":
                slot = "TwitchLevelFeelingsButton";
                otherMenuTag = "Twitch";
                break;
            case "ResetDefaultsButtonTwitch":
                slot = "TwitchRewardsButton";
                otherMenuTag = "Twitch";
                break;
            case "DoneButtonTwitch":
                slot = "ResetDefaultsButtonTwitch";
                otherMenuTag = "Twitch";
                break;
            // Character select: StartButton wraps to StartBackButton. In gc.freeVersion, StartBack
            // goes to StartButton2, skipping StartButton3 and StartButton4.
            case "StartButton":
                slot = "StartBackButton";
                otherMenuTag = "CharacterSelect";
                break;
            case "StartButton2":
                slot = "StartButton";
                otherMenuTag = "CharacterSelect";
                break;
            case "StartButton3":
                slot = "StartButton2";
                otherMenuTag = "CharacterSelect";
                break;
            case "StartButton4":
                slot = "StartButton3";
                otherMenuTag = "CharacterSelect";
                break;
            case "StartBackButton":
                if (gc.freeVersion)
                {
                    slot = "StartButton2";
                }
                else
                {
                    slot = "StartButton4";
                }
                otherMenuTag = "CharacterSelect";
                break;
            // Appearance list: BodyType is the top and wraps to Randomize, the last entry of the
            // chain.
            case "BodyType":
                slot = "Randomize";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "BodyColor":
                slot = "BodyType";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "HairType":
                slot = "BodyColor";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "HairColor":
                slot = "HairType";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "FacialHair":
                slot = "HairColor";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "SkinColor":
                slot = "FacialHair";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "LegsColor":
                slot = "SkinColor";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "EyesType":
                slot = "LegsColor";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "EyesColor":
                slot = "EyesType";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "StartingHeadPiece":
                slot = "EyesColor";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            case "Randomize":
                slot = "StartingHeadPiece";
                otherMenuTag = "CharacterCreationAppearance";
                break;
            // Attributes, top to bottom: Endurance, Speed, Strength, Accuracy. Endurance wraps to
            // Accuracy.
            case "Endurance":
                slot = "Accuracy";
                otherMenuTag = "CharacterCreationAttributes";
                break;
            case "Speed":
                slot = "Endurance";
                otherMenuTag = "CharacterCreationAttributes";
                break;
            case "Strength":
                slot = "Speed";
                otherMenuTag = "CharacterCreationAttributes";
                break;
            case "Accuracy":
                slot = "Strength";
                otherMenuTag = "CharacterCreationAttributes";
                break;
            // With only two entries, Up alternates between the name and the description.
            case "CharacterName":
                slot = "CharacterDescription";
                otherMenuTag = "CharacterCreationBasicDetails";
                break;
            case "CharacterDescription":
                slot = "CharacterName";
                otherMenuTag = "CharacterCreationBasicDetails";
                break;
            // Credits set no slot, so the selection stays put and only the scroll bar moves. The
            // step is 40 / ((curNumChoices - 8) * 40) = 1 / (curNumChoices - 8), for example 0.1
            // with 18 choices.
            case "DoneButtonCreditsMenu":
                curScrollBar.value += 40f / ((curNumChoices - 8) * 40f);
                break;
            default:
                break;
        }
        // A non-empty slot means a move, so the hover flag is cleared on curSelected first. For a
        // move between listings, curSelected already points at the new listing here, so the flag
        // is cleared on that one.
        if (slot != string.Empty)
        {
            curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            // Resolve the GameBrowserBottom marker. With no listings it becomes RegionButton
            // (gc.freeVersion) or FilterButton, found under the join content because otherMenuTag
            // is still MultiplayerJoin. With listings, the last one is selected directly and the
            // marker is kept so the lookup below is skipped.
            if (slot == "GameBrowserBottom")
            {
                if (matchHelpers.Count == 0)
                {
                    if (gc.freeVersion)
                    {
                        slot = "RegionButton";
                    }
                    else
                    {
                        slot = "FilterButton";
                    }
                }
                else
                {
                    curSelected = matchHelpers[matchHelpers.Count - 1].GetComponent<Selectable>();
                }
            }
            // Transform.Find looks for a child with this name under the container picked by
            // otherMenuTag. If none is found it returns null and GetComponent throws. A tag
            // matching no branch leaves curSelected unchanged.
            if (slot != "GameBrowserBottom" && slot != "GameListing")
            {
                if (otherMenuTag == "Home")
                {
                    // Home entries are children of this component's own transform.
                    curSelected = transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "GameStartMenu")
                {
                    curSelected = gameStartMenuContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "DailyRun")
                {
                    curSelected = dailyRunScreenContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "CreditsMenu")
                {
                    curSelected = creditsMenuContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "MultiplayerMenu")
                {
                    curSelected = multiplayerMenuContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "MultiplayerHost")
                {
                    curSelected = multiplayerHostContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "MultiplayerJoin")
                {
                    curSelected = multiplayerJoinContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "MultiplayerLAN")
                {
                    curSelected = multiplayerLANContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "MultiplayerSettings")
                {
                    curSelected = multiplayerSettingsContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "Settings")
                {
                    curSelected = settingsContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "ControlSetup")
                {
                    curSelected = controlSetupContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "Gamepad")
                {
                    // Gamepad rows sit one level deeper, under the GamepadControls child of
                    // controlSetupContent.
                    curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "Graphics")
                {
                    curSelected = settingsGraphicsContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "FirstGraphics")
                {
                    curSelected = firstGraphicsSelect.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "Audio")
                {
                    curSelected = settingsAudioContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "Gameplay")
                {
                    curSelected = settingsGameplayContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "Languages")
                {
                    curSelected = settingsLanguagesContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "Twitch")
                {
                    curSelected = settingsTwitchContent.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "CharacterSelect")
                {
                    curSelected = characterSelect.transform.Find(slot).GetComponent<Selectable>();
                }
                else if (otherMenuTag == "CharacterCreationAppearance")
                {
                    // For the character creation sections, the new selection is also written into
                    // characterCreationScript's matching field, so that script holds the same
                    // entry as curSelected.
                    curSelected = gc.mainGUI.characterCreationScript.appearance.transform.Find(slot).GetComponent<Selectable>();
                    gc.mainGUI.characterCreationScript.curSelectedAppearance = curSelected;
                }
                else if (otherMenuTag == "CharacterCreationAttributes")
                {
                    curSelected = gc.mainGUI.characterCreationScript.attributesMenu.transform.Find(slot).GetComponent<Selectable>();
                    gc.mainGUI.characterCreationScript.curSelectedAttributes = curSelected;
                }
                else if (otherMenuTag == "CharacterCreationBasicDetails")
                {
                    curSelected = gc.mainGUI.characterCreationScript.basicDetails.transform.Find(slot).GetComponent<Selectable>();
                    gc.mainGUI.characterCreationScript.curSelectedBasicDetails = curSelected;
                }
                // Outside gc.demoMode, when the new entry sits above scrollHelperN in world space,
                // the list scrolls one step of 1 / (curNumChoices - 8), for example 0.25 with 12
                // choices. Listing moves never reach this, because the marker check above excludes
                // them.
                if (!gc.demoMode)
                {
                    if (curSelected.transform.position.y > scrollHelperN.position.y && curScrollBar != null)
                    {
                        curScrollBar.value += 40f / ((curNumChoices - 8) * 40f);
                    }      
                }
            }
        }
    }
}
