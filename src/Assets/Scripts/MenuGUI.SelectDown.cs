/*
 * Moves the menu highlight, held in curSelected, one step down. The next item is chosen from the
 * current item's GameObject name. SelectDown first plays a move sound. It then handles rows of the
 * multiplayer game browser by their index in matchHelpers. Every other known name goes through a
 * switch that yields a target name (selectS) and the panel that holds it (buttonPackS); many
 * targets depend on flags read from gc, such as consoleVersion, freeVersion or demoMode. A final
 * step finds the target under that panel's transform, stores it in curSelected and may nudge
 * curScrollBar, a field shared with the rest of MenuGUI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;
using UnityEngine.Networking;
using System.Linq;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Reads and replaces curSelected, which must be non-null and carry a MenuButtonHelper whenever
    /// a move happens. A name that no case knows leaves selectS empty, so only the sound plays and
    /// the highlight stays put. For example, StartNewGame yields selectS SettingsButton and pack
    /// Home, and the tail then looks up SettingsButton under this object's own transform.
    /// </summary>
    public void SelectDown()
    {
        // Holds the target item's name and stays empty when no move applies; the tail tests it
        // against string.Empty to decide whether anything moves at all.
        string selectS = string.Empty;
        // Names the panel whose transform is searched for selectS. Each case sets it together with
        // selectS, but the browser path sets it only when leaving the last row.
        string buttonPackS = string.Empty;

        // The credits Done button gets no move sound, because for it this method only scrolls the
        // credits and never changes the highlight.
        if (curSelected.name != "DoneButtonCreditsMenu")
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        }

        // Browser rows are matched by a substring of the name rather than by an exact case, then
        // found by object identity in matchHelpers. A row that is not in that list leaves selectS
        // empty and falls through to the switch.
        if (curSelected.name.Contains("GameListing"))
        {
            // The list order of matchHelpers decides which row counts as next; the loop stops at
            // the first row that matches curSelected.
            for (int i = 0; i < matchHelpers.Count; i++)
            {
                if (curSelected.gameObject == matchHelpers[i].gameObject)
                {
                    // From the last row the highlight leaves the list for the join panel's Go Back
                    // button, which the tail finds under multiplayerJoinContent.
                    if (i == matchHelpers.Count - 1)
                    {
                        selectS = "GoBackButtonMultiplayerJoin";
                        buttonPackS = "MultiplayerJoin";
                        break;
                    }

                    // Clears mouseEnteredSlot on the row being left. The tail clears the same flag
                    // again, but by then curSelected is already the newly chosen row.
                    curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                    // The next row is assigned directly by index. selectS is then set to
                    // GameListing, which the tail treats as already resolved, so it skips both the
                    // name lookup and the scroll step.
                    curSelected = matchHelpers[i + 1].GetComponent<Selectable>();

                    // Taken as float so that the division below is floating point and not integer
                    // division.
                    float count = matchHelpers.Count;
                    float totalH = 60f;
                    float visS = 5f;
                    float curMatchN = i + 1;
                    // The 60 in totalH cancels out, so the value is 1 - (curMatchN - 1.5) / (count
                    // - 5), where curMatchN is the new row's index. With 10 rows and a move from
                    // index 2 to 3, curMatchN is 3 and the value is 1 - 1.5 / 5 = 0.7; the next
                    // press gives 1 - 2.5 / 5 = 0.5.
                    this.curScrollBar.value = 1f - (totalH / ((count - visS) * totalH)) * (curMatchN - ((visS / 2f) - 1f));

                    selectS = "GameListing";
                    break;
                }
            }
        }

        // After the browser step curSelected may already be a new row. No case label below
        // contains GameListing, so such a row matches no case and the switch does nothing for it.
        switch (curSelected.name)
        {
            // Below ResumeGame comes StartNewGame only for a server player in a level other than
            // HomeBase whose game is not over and whose level is not finished. Every other state
            // skips to SettingsButton.
            case "ResumeGame":
                if (gc.levelType == "HomeBase")
                {
                    selectS = "SettingsButton";
                }
                else if (!gc.serverPlayer)
                {
                    selectS = "SettingsButton";
                }
                else if (gc.questNotification.gameIsOver)
                {
                    selectS = "SettingsButton";
                }
                else if (gc.finishedLevel)
                {
                    selectS = "SettingsButton";
                }
                else
                {
                    selectS = "StartNewGame";
                }

                buttonPackS = "Home";
                break;
            case "StartNewGame":
                selectS = "SettingsButton";
                buttonPackS = "Home";
                break;
            case "SettingsButton":
                if (!gc.chineseVersion)
                {
                    selectS = "ReadThisButton";
                }
                else
                {
                    selectS = "ReadThisButton";
                }

                buttonPackS = "Home";
                break;
            // The Home list ends differently by build flags. With chineseVersion it goes to Quit.
            // On consoles it goes to GiveFeedback only for an Xbox title screen, and otherwise
            // wraps to the top. Demo mode wraps to StartNewGame, and every other build goes to
            // GiveFeedback.
            case "ReadThisButton":
                if (gc.chineseVersion)
                {
                    selectS = "Quit";
                }
                else if (gc.consoleVersion)
                {
                    if (titleScreen && gc.xboxVersion)
                    {
                        selectS = "GiveFeedback";
                    }
                    else
                    {
                        // Wrapping to the top uses the rule Quit also uses: StartNewGame when on
                        // the title screen or in demo mode and no saved game can be resumed,
                        // ResumeGame otherwise.
                        if ((titleScreen || gc.demoMode) && !canResumeSavedGame)
                        {
                            selectS = "StartNewGame";
                        }
                        else
                        {
                            selectS = "ResumeGame";
                        }
                    }
                }
                else if (gc.demoMode)
                {
                    selectS = "StartNewGame";
                }
                else
                {
                    selectS = "GiveFeedback";
                }

                buttonPackS = "Home";
                break;
            case "GiveFeedback":
                // On consoles GiveFeedback is the last Home item and wraps to the top item; on
                // other builds Quit follows it.
                if (gc.consoleVersion)
                {
                    if (titleScreen && gc.xboxVersion)
                    {
                        if ((titleScreen || gc.demoMode) && !canResumeSavedGame)
                        {
                            selectS = "StartNewGame";
                        }
                        else
                        {
                            selectS = "ResumeGame";
                        }
                    }
                    else
                    {
                        if ((titleScreen || gc.demoMode) && !canResumeSavedGame)
                        {
                            selectS = "StartNewGame";
                        }
                        else
                        {
                            selectS = "ResumeGame";
                        }
                    }
                }
                else
                {
                    selectS = "Quit";
                }

                buttonPackS = "Home";
                break;
            case "Quit":
                // Quit is the last Home item and wraps to the top one. Example: on the title
                // screen with canResumeSavedGame false the target is StartNewGame; with a
                // resumable save it is ResumeGame.
                if ((titleScreen || gc.demoMode) && !canResumeSavedGame)
                {
                    selectS = "StartNewGame";
                }
                else
                {
                    selectS = "ResumeGame";
                }
                buttonPackS = "Home";
                break;
            // The game start menu runs QuickStart, HomeBase, Multiplayer and DailyRun, then Go
            // Back, which wraps to QuickStart.
            case "QuickStartButton":
                selectS = "HomeBaseButton";
                buttonPackS = "GameStartMenu";
                break;
            case "HomeBaseButton":
                selectS = "MultiplayerMenuButton";
                buttonPackS = "GameStartMenu";
                break;
            case "MultiplayerMenuButton":
                selectS = "DailyRunButton";
                buttonPackS = "GameStartMenu";
                break;
            case "DailyRunButton":
                selectS = "GoBackButtonGameStartMenu";
                buttonPackS = "GameStartMenu";
                break;
            // Both daily run buttons lead to its Go Back button, which wraps to
            // StartDailyRunButton. No case here moves down onto the leaderboards button.
            case "StartDailyRunButton":
                selectS = "GoBackButtonDailyRun";
                buttonPackS = "DailyRun";
                break;
            case "DailyRunLeaderboardsButton":
                selectS = "GoBackButtonDailyRun";
                buttonPackS = "DailyRun";
                break;
            case "GoBackButtonDailyRun":
                selectS = "StartDailyRunButton";
                buttonPackS = "DailyRun";
                break;
            case "GoBackButtonGameStartMenu":
                selectS = "QuickStartButton";
                buttonPackS = "GameStartMenu";
                break;
            case "MultiplayerHostButton":
                selectS = "MultiplayerJoinButton";
                buttonPackS = "MultiplayerMenu";
                break;
            case "MultiplayerJoinButton":
                // Console builds skip the LAN button and go straight to Go Back.
                if (gc.consoleVersion)
                {
                    selectS = "GoBackButtonMultiplayerMenu";
                }
                else
                {
                    selectS = "MultiplayerLANButton";
                }
                buttonPackS = "MultiplayerMenu";
                break;
            case "MultiplayerLANButton":
                selectS = "GoBackButtonMultiplayerMenu";
                buttonPackS = "MultiplayerMenu";
                break;
            // MultiplayerSettingsButton leads to Go Back, but no case here moves down onto it.
            case "MultiplayerSettingsButton":
                selectS = "GoBackButtonMultiplayerMenu";
                buttonPackS = "MultiplayerMenu";
                break;
            case "GoBackButtonMultiplayerMenu":
                selectS = "MultiplayerHostButton";
                buttonPackS = "MultiplayerMenu";
                break;
            // The host panel is a fixed chain: name, player name, password, player limit, level,
            // start and Go Back, which wraps to the name.
            case "HostNameButton":
                selectS = "HostPlayerNameButton";
                buttonPackS = "MultiplayerHost";
                break;
            case "HostPlayerNameButton":
                selectS = "HostPasswordButton";
                buttonPackS = "MultiplayerHost";
                break;
            case "HostPasswordButton":
                selectS = "PlayerLimitButton";
                buttonPackS = "MultiplayerHost";
                break;
            case "PlayerLimitButton":
                selectS = "LevelHostButton";
                buttonPackS = "MultiplayerHost";
                break;
            case "LevelHostButton":
                selectS = "StartHostMatchButton";
                buttonPackS = "MultiplayerHost";
                break;
            case "StartHostMatchButton":
                selectS = "GoBackButtonMultiplayerHost";
                buttonPackS = "MultiplayerHost";
                break;
            // Leads to Go Back like StartHostMatchButton. LevelHostButton always moves to
            // StartHostMatchButton and never to this button.
            case "ResumeHostMatchButton":
                selectS = "GoBackButtonMultiplayerHost";
                buttonPackS = "MultiplayerHost";
                break;
            case "GoBackButtonMultiplayerHost":
                selectS = "HostNameButton";
                buttonPackS = "MultiplayerHost";
                break;
            case "RegionButton":
                // In the free build the join panel goes from RegionButton straight to
                // RefreshGamesButton and skips FilterButton.
                if (gc.freeVersion)
                {
                    selectS = "RefreshGamesButton";
                }
                else
                {
                    selectS = "FilterButton";
                }
                buttonPackS = "MultiplayerJoin";
                break;
            case "ClientPlayerNameButton":
                // In the free build the player name leads to the region button; other builds go to
                // FilterButton.
                if (gc.freeVersion)
                {
                    selectS = "RegionButton";
                }
                else
                {
                    selectS = "FilterButton";
                }
                buttonPackS = "MultiplayerJoin";
                break;
            case "FilterButton":
                selectS = "RefreshGamesButton";
                buttonPackS = "MultiplayerJoin";
                break;
            case "RefreshGamesButton":
                // GameBrowserTop is a placeholder name. The tail resolves it to the first browser
                // row, or to Go Back when the list is empty, and it never reaches Transform.Find.
                selectS = "GameBrowserTop";
                buttonPackS = "MultiplayerJoin";
                break;
            case "GoBackButtonMultiplayerJoin":
                // Go Back wraps to the top of the join panel. Which button is on top depends on
                // freeVersion, then on switchVersion and the forNow field, with FilterButton as
                // the fallback.
                if (gc.freeVersion)
                {
                    selectS = "ClientPlayerNameButton";
                }
                else if (!gc.switchVersion && !forNow)
                {
                    selectS = "RegionButton";
                }
                else
                {
                    selectS = "FilterButton";
                }
                buttonPackS = "MultiplayerJoin";
                break;
            // The LAN panel chains the host fields, the host start button, the client fields, the
            // client start button and Go Back, which wraps to the player name.
            case "LANPlayerNameButton":
                selectS = "LANHostPortButton";
                buttonPackS = "MultiplayerLAN";
                break;
            case "LANHostPortButton":
                selectS = "LevelLANButton";
                buttonPackS = "MultiplayerLAN";
                break;
            case "LevelLANButton":
                selectS = "StartLANHostButton";
                buttonPackS = "MultiplayerLAN";
                break;
            case "StartLANHostButton":
                selectS = "LANClientAddressButton";
                buttonPackS = "MultiplayerLAN";
                break;
            // Leads to the client address like StartLANHostButton; LevelLANButton always moves to
            // StartLANHostButton and never to this one.
            case "ResumeLANHostButton":
                selectS = "LANClientAddressButton";
                buttonPackS = "MultiplayerLAN";
                break;
            case "LANClientAddressButton":
                selectS = "LANClientPortButton";
                buttonPackS = "MultiplayerLAN";
                break;
            case "LANClientPortButton":
                selectS = "StartLANClientButton";
                buttonPackS = "MultiplayerLAN";
                break;
            case "StartLANClientButton":
                selectS = "GoBackButtonMultiplayerLAN";
                buttonPackS = "MultiplayerLAN";
                break;
            case "GoBackButtonMultiplayerLAN":
                selectS = "LANPlayerNameButton";
                buttonPackS = "MultiplayerLAN";
                break;
            case "GameplayButton":
                selectS = "ControlSetupButton";
                buttonPackS = "Settings";
                break;
            case "ControlSetupButton":
                // Console builds skip GraphicsButton here and TwitchButton at AudioButton.
                if (gc.consoleVersion)
                {
                    selectS = "AudioButton";
                }
                else
                {
                    selectS = "GraphicsButton";
                }

                buttonPackS = "Settings";
                break;
            case "GraphicsButton":
                selectS = "AudioButton";
                buttonPackS = "Settings";
                break;
            case "AudioButton":
                // chineseVersion is tested before consoleVersion, so with that flag AudioButton
                // goes straight to Done and skips both Twitch and Languages.
                if (gc.chineseVersion)
                {
                    selectS = "DoneButtonSettings";
                }
                else if (gc.consoleVersion)
                {
                    selectS = "LanguagesButton";
                }
                else
                {
                    selectS = "TwitchButton";
                }

                buttonPackS = "Settings";
                break;
            case "TwitchButton":
                selectS = "LanguagesButton";
                buttonPackS = "Settings";
                break;
            case "LanguagesButton":
                selectS = "DoneButtonSettings";
                buttonPackS = "Settings";
                break;
            case "DoneButtonSettings":
                selectS = "GameplayButton";
                buttonPackS = "Settings";
                break;
            // ControlBindingsButton is only reached from the first-graphics panel, so its pack is
            // always FirstGraphics.
            case "ControlBindingsButton":
                selectS = "ResolutionButton";
                buttonPackS = "FirstGraphics";
                break;
            case "ResolutionButton":
                selectS = "FullScreenButton";
                // The same graphics item names exist in two panels. When firstGraphicsSelect is
                // active the lookup searches it; otherwise it searches settingsGraphicsContent.
                if (firstGraphicsSelect.activeSelf)
                {
                    buttonPackS = "FirstGraphics";
                }
                else
                {
                    buttonPackS = "Graphics";
                }
                break;
            case "FullScreenButton":
                selectS = "MonitorNumButton";
                if (firstGraphicsSelect.activeSelf)
                {
                    buttonPackS = "FirstGraphics";
                }
                else
                {
                    buttonPackS = "Graphics";
                }
                break;
            case "MonitorNumButton":
                // In the first-graphics panel MonitorNumButton is followed directly by Done. The
                // full panel goes on with lighting, VSync, borderless window and reset.
                if (firstGraphicsSelect.activeSelf)
                {
                    selectS = "DoneButtonGraphics";
                    buttonPackS = "FirstGraphics";
                }
                else
                {
                    selectS = "LightingButton";
                    buttonPackS = "Graphics";
                }
                break;
            case "LightingButton":
                selectS = "VSyncButton";
                buttonPackS = "Graphics";
                break;
            case "VSyncButton":
                selectS = "BorderlessWindowButton";
                buttonPackS = "Graphics";
                break;
            case "BorderlessWindowButton":
                selectS = "ResetDefaultsButtonGraphics";
                buttonPackS = "Graphics";
                break;
            case "ResetDefaultsButtonGraphics":
                selectS = "DoneButtonGraphics";
                buttonPackS = "Graphics";
                break;
            case "DoneButtonGraphics":
                // Done wraps to the top of whichever panel is active: ControlBindingsButton in the
                // first-graphics panel, ResolutionButton in the full one.
                if (firstGraphicsSelect.activeSelf)
                {
                    selectS = "ControlBindingsButton";
                    buttonPackS = "FirstGraphics";
                }
                else
                {
                    selectS = "ResolutionButton";
                    buttonPackS = "Graphics";
                }
                break;
            case "MusicVolumeButton":
                selectS = "SFXVolumeButton";
                buttonPackS = "Audio";
                break;
            case "SFXVolumeButton":
                // Console builds skip SoundWhenUnfocusedButton and go straight to the audio reset
                // button.
                if (gc.consoleVersion)
                {
                    selectS = "ResetDefaultsButtonAudio";
                }
                else
                {
                    selectS = "SoundWhenUnfocusedButton";
                }
                buttonPackS = "Audio";
                break;
            case "SoundWhenUnfocusedButton":
                selectS = "ResetDefaultsButtonAudio";
                buttonPackS = "Audio";
                break;
            case "ResetDefaultsButtonAudio":
                selectS = "DoneButtonAudio";
                buttonPackS = "Audio";
                break;
            case "DoneButtonAudio":
                selectS = "MusicVolumeButton";
                buttonPackS = "Audio";
                break;
            case "ScreenShakeButton":
                selectS = "FreezeFrameButton";
                buttonPackS = "Gameplay";
                break;
            case "FreezeFrameButton":
                // With chineseVersion, FreezeFrameButton skips BloodButton. AlienFXButton is
                // skipped on console builds on both paths.
                if (gc.chineseVersion)
                {
                    if (gc.consoleVersion)
                    {
                        selectS = "CoopCameraButton";
                    }
                    else
                    {
                        selectS = "AlienFXButton";
                    }
                }
                else
                {
                    selectS = "BloodButton";
                }
                buttonPackS = "Gameplay";
                break;
            case "BloodButton":
                if (gc.consoleVersion)
                {
                    selectS = "CoopCameraButton";
                }
                else
                {
                    selectS = "AlienFXButton";
                }
                buttonPackS = "Gameplay";
                break;
            case "AlienFXButton":
                selectS = "CoopCameraButton";
                buttonPackS = "Gameplay";
                break;
            case "CoopCameraButton":
                selectS = "FourPlayerCameraButton";
                buttonPackS = "Gameplay";
                break;
            case "FourPlayerCameraButton":
                selectS = "DamageNumbersButton";
                buttonPackS = "Gameplay";
                break;
            case "DamageNumbersButton":
                selectS = "ObjectGlowButton";
                buttonPackS = "Gameplay";
                break;
            case "ObjectGlowButton":
                selectS = "ShowPlayerIdentifierButton";
                buttonPackS = "Gameplay";
                break;
            case "ShowPlayerIdentifierButton":
                selectS = "TimerOnButton";
                buttonPackS = "Gameplay";
                break;
            case "TimerOnButton":
                selectS = "MinimapButton";
                buttonPackS = "Gameplay";
                break;
            case "MinimapButton":
                selectS = "AutoAimButton";
                buttonPackS = "Gameplay";
                break;
            case "AutoAimButton":
                selectS = "AutoSortInventoryButton";
                buttonPackS = "Gameplay";
                break;
            case "AutoSortInventoryButton":
                selectS = "AutoEquipWeaponsButton";
                buttonPackS = "Gameplay";
                break;
            case "AutoEquipWeaponsButton":
                selectS = "PvpButton";
                buttonPackS = "Gameplay";
                break;
            case "PvpButton":
                selectS = "SlowMotionMenus1PButton";
                buttonPackS = "Gameplay";
                break;
            case "SlowMotionMenus1PButton":
                selectS = "SlowMotionCinematic1PButton";
                buttonPackS = "Gameplay";
                break;
            case "SlowMotionCinematic1PButton":
                // Switch builds skip the save slot and delete save buttons and go straight to the
                // gameplay reset button.
                if (gc.switchVersion)
                {
                    selectS = "ResetDefaultsButtonGameplay";
                }
                else
                {
                    selectS = "ChangeSaveSlotButton";
                }
                buttonPackS = "Gameplay";
                break;
            case "ChangeSaveSlotButton":
                selectS = "DeleteSaveDataButton";
                buttonPackS = "Gameplay";
                break;
            case "DeleteSaveDataButton":
                selectS = "ResetDefaultsButtonGameplay";
                buttonPackS = "Gameplay";
                break;
            case "ResetDefaultsButtonGameplay":
                selectS = "DoneButtonGameplay";
                buttonPackS = "Gameplay";
                break;
            case "DoneButtonGameplay":
                selectS = "ScreenShakeButton";
                buttonPackS = "Gameplay";
                // Wrapping to the top sets curScrollBar.value to 1 before the lookup. The tail's
                // scroll check then runs on the new top item and lowers the value only if that
                // item is still below scrollHelperS.
                curScrollBar.value = 1f;
                break;
            // No case here moves down onto PlayerNumButton. Done wraps to ControllerTypeButton, or
            // to ControlSetup3Button on consoles.
            case "PlayerNumButton":
                selectS = "ControllerTypeButton";
                buttonPackS = "ControlSetup";
                break;
            case "ControllerTypeButton":
                selectS = "ControlSetup2Button";
                buttonPackS = "ControlSetup";
                break;
            case "ControlSetup2Button":
                selectS = "ControlSetup3Button";
                buttonPackS = "ControlSetup";
                break;
            case "ControlSetup3Button":
                // Consoles go from ControlSetup3Button straight to the first gamepad's camera
                // speed. Other builds first pass trackpad mode, button images and keyboard camera
                // speed.
                if (gc.consoleVersion)
                {
                    selectS = "CameraSpeedG1Button";
                }
                else
                {
                    selectS = "TrackpadModeButton";
                }

                buttonPackS = "ControlSetup";
                break;
            case "TrackpadModeButton":
                selectS = "ButtonImagesG1Button";
                buttonPackS = "ControlSetup";
                break;
            case "ButtonImagesG1Button":
                selectS = "CameraSpeedKeyboardButton";
                buttonPackS = "ControlSetup";
                break;
            case "CameraSpeedKeyboardButton":
                selectS = "CameraSpeedG1Button";
                buttonPackS = "ControlSetup";
                break;
            // Gamepad rows 1 to 4 alternate camera speed and vibration, and row 4's vibration
            // leads to the reset button. The ButtonImagesG2 to G4 items lead on to the next row,
            // but no case here moves onto them.
            case "CameraSpeedG1Button":
                selectS = "VibrationG1Button";
                buttonPackS = "ControlSetup";
                break;
            case "VibrationG1Button":
                selectS = "CameraSpeedG2Button";
                buttonPackS = "ControlSetup";
                break;
            case "CameraSpeedG2Button":
                selectS = "VibrationG2Button";
                buttonPackS = "ControlSetup";
                break;
            case "VibrationG2Button":
                selectS = "CameraSpeedG3Button";
                buttonPackS = "ControlSetup";
                break;
            case "ButtonImagesG2Button":
                selectS = "CameraSpeedG3Button";
                buttonPackS = "ControlSetup";
                break;
            case "CameraSpeedG3Button":
                selectS = "VibrationG3Button";
                buttonPackS = "ControlSetup";
                break;
            case "VibrationG3Button":
                selectS = "CameraSpeedG4Button";
                buttonPackS = "ControlSetup";
                break;
            case "ButtonImagesG3Button":
                selectS = "CameraSpeedG4Button";
                buttonPackS = "ControlSetup";
                break;
            case "CameraSpeedG4Button":
                selectS = "VibrationG4Button";
                buttonPackS = "ControlSetup";
                break;
            case "VibrationG4Button":
                selectS = "ResetDefaultsButtonControlSetup";
                buttonPackS = "ControlSetup";
                break;
            case "ButtonImagesG4Button":
                selectS = "ResetDefaultsButtonControlSetup";
                buttonPackS = "ControlSetup";
                break;
            case "ResetDefaultsButtonControlSetup":
                selectS = "DoneButtonControlSetup";
                buttonPackS = "ControlSetup";
                break;
            case "DoneButtonControlSetup":
                // Done wraps to the top of the control setup list and also resets the scroll bar
                // to 1.
                if (gc.consoleVersion)
                {
                    selectS = "ControlSetup3Button";
                }
                else
                {
                    selectS = "ControllerTypeButton";
                }
                buttonPackS = "ControlSetup";
                this.curScrollBar.value = 1f;
                break;
            case "ResetControlsButton":
                // The binding list is entered only when gc.playerAgent.controllerType equals
                // Gamepad. For any other value selectS stays empty and the highlight stays on
                // ResetControlsButton.
                if (gc.playerAgent.controllerType == "Gamepad")
                {
                    selectS = "KeyAttack";
                    buttonPackS = "Gamepad";
                }
                break;
            // Gamepad bindings use their own pack because they sit under a GamepadControls child
            // of controlSetupContent. One run ends at KeyStats and a second run ends at KeyMenuJ;
            // no case here moves onto KeySelectUp.
            case "KeyAttack":
                selectS = "KeyCancel";
                buttonPackS = "Gamepad";
                break;
            case "KeyCancel":
                selectS = "KeyInteract";
                buttonPackS = "Gamepad";
                break;
            case "KeyInteract":
                selectS = "KeyUseHealth";
                buttonPackS = "Gamepad";
                break;
            case "KeyUseHealth":
                selectS = "KeyInventory";
                buttonPackS = "Gamepad";
                break;
            case "KeyInventory":
                selectS = "KeyQuests";
                buttonPackS = "Gamepad";
                break;
            case "KeyQuests":
                selectS = "KeyStats";
                buttonPackS = "Gamepad";
                break;
            case "KeyStats":
                // Leaving the binding list switches the pack back to ControlSetup, because the
                // Done button is looked up under controlSetupContent itself and not under
                // GamepadControls.
                selectS = "DoneButtonControlSetup";
                buttonPackS = "ControlSetup";
                break;
            case "KeySelectUp":
                selectS = "KeySelectDown";
                buttonPackS = "Gamepad";
                break;
            case "KeySelectDown":
                selectS = "KeySelectLeft";
                buttonPackS = "Gamepad";
                break;
            case "KeySelectLeft":
                selectS = "KeySelectRight";
                buttonPackS = "Gamepad";
                break;
            case "KeySelectRight":
                selectS = "KeySelectNext";
                buttonPackS = "Gamepad";
                break;
            case "KeySelectNext":
                selectS = "KeySelectPrev";
                buttonPackS = "Gamepad";
                break;
            case "KeySelectPrev":
                selectS = "KeyMenuJ";
                buttonPackS = "Gamepad";
                break;
            case "KeyMenuJ":
                selectS = "DoneButtonControlSetup";
                buttonPackS = "ControlSetup";
                break;
            case "EnglishButton":
                selectS = "ChineseButton";
                buttonPackS = "Languages";
                break;
            case "ChineseButton":
                selectS = "GermanButton";
                buttonPackS = "Languages";
                break;
            case "GermanButton":
                selectS = "SpanishButton";
                buttonPackS = "Languages";
                break;
            case "SpanishButton":
                selectS = "BrazilianButton";
                buttonPackS = "Languages";
                break;
            case "BrazilianButton":
                selectS = "RussianButton";
                buttonPackS = "Languages";
                break;
            case "RussianButton":
                selectS = "FrenchButton";
                buttonPackS = "Languages";
                break;
            case "FrenchButton":
                selectS = "KoreanButton";
                buttonPackS = "Languages";
                break;
            case "KoreanButton":
                // Console builds skip FanTranslationsOnButton, so KoreanButton goes straight to
                // Done.
                if (gc.consoleVersion)
                {
                    selectS = "DoneButtonLanguages";
                }
                else
                {
                    selectS = "FanTranslationsOnButton";
                }
                buttonPackS = "Languages";
                break;
            case "FanTranslationsOnButton":
                selectS = "DoneButtonLanguages";
                buttonPackS = "Languages";
                break;
            case "DoneButtonLanguages":
                selectS = "EnglishButton";
                buttonPackS = "Languages";
                // Done wraps to EnglishButton and returns the scroll bar to the top.
                curScrollBar.value = 1f;
                break;
            case "TwitchOnButton":
                selectS = "TwitchNameButton";
                buttonPackS = "Twitch";
                break;
            case "TwitchNameButton":
                selectS = "TwitchChannelButton";
                buttonPackS = "Twitch";
                break;
            case "TwitchChannelButton":
                selectS = "TwitchOAuthButton";
                buttonPackS = "Twitch";
                break;
            case "TwitchOAuthButton":
                selectS = "TwitchVoteDurationButton";
                buttonPackS = "Twitch";
                break;
            case "TwitchVoteDurationButton":
                selectS = "TwitchTraitsButton";
                buttonPackS = "Twitch";
                break;
            case "TwitchTraitsButton":
                selectS = "TwitchLevelFeelingsButton";
                buttonPackS = "Twitch";
                break;
            case "TwitchLevelFeelingsButton":
                selectS = "TwitchRewardsButton";
                buttonPackS = "Twitch";
                break;
            case "TwitchRewardsButton":
                selectS = "ResetDefaultsButtonTwitch";
                buttonPackS = "Twitch";
                break;
            case "ResetDefaultsButtonTwitch":
                selectS = "DoneButtonTwitch";
                buttonPackS = "Twitch";
                break;
            // Done wraps to TwitchOnButton and resets the scroll bar, like the other scrolling
            // settings lists.
            case "DoneButtonTwitch":
                selectS = "TwitchOnButton";
                buttonPackS = "Twitch";
                curScrollBar.value = 1f;
                break;
            case "StartButton":
                selectS = "StartButton2";
                buttonPackS = "CharacterSelect";
                break;
            case "StartButton2":
                // The free build skips StartButton3 and StartButton4; StartBackButton then wraps
                // to StartButton.
                if (gc.freeVersion)
                {
                    selectS = "StartBackButton";
                }
                else
                {
                    selectS = "StartButton3";
                }
                buttonPackS = "CharacterSelect";
                break;
            case "StartButton3":
                selectS = "StartButton4";
                buttonPackS = "CharacterSelect";
                break;
            case "StartButton4":
                selectS = "StartBackButton";
                buttonPackS = "CharacterSelect";
                break;
            case "StartBackButton":
                selectS = "StartButton";
                buttonPackS = "CharacterSelect";
                break;
            // Appearance items loop from BodyType to Randomize and back. The tail also records
            // each new choice in characterCreationScript.curSelectedAppearance.
            case "BodyType":
                selectS = "BodyColor";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "BodyColor":
                selectS = "HairType";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "HairType":
                selectS = "HairColor";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "HairColor":
                selectS = "FacialHair";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "FacialHair":
                selectS = "SkinColor";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "SkinColor":
                selectS = "LegsColor";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "LegsColor":
                selectS = "EyesType";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "EyesType":
                selectS = "EyesColor";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "EyesColor":
                selectS = "StartingHeadPiece";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "StartingHeadPiece":
                selectS = "Randomize";
                buttonPackS = "CharacterCreationAppearance";
                break;
            case "Randomize":
                selectS = "BodyType";
                buttonPackS = "CharacterCreationAppearance";
                break;
            // The four attributes form a loop, so Accuracy wraps back to Endurance.
            case "Endurance":
                selectS = "Speed";
                buttonPackS = "CharacterCreationAttributes";
                break;
            case "Speed":
                selectS = "Strength";
                buttonPackS = "CharacterCreationAttributes";
                break;
            case "Strength":
                selectS = "Accuracy";
                buttonPackS = "CharacterCreationAttributes";
                break;
            case "Accuracy":
                selectS = "Endurance";
                buttonPackS = "CharacterCreationAttributes";
                break;
            // The two basic-detail fields toggle between each other on every press.
            case "CharacterName":
                selectS = "CharacterDescription";
                buttonPackS = "CharacterCreationBasicDetails";
                break;
            case "CharacterDescription":
                selectS = "CharacterName";
                buttonPackS = "CharacterCreationBasicDetails";
                break;
            case "DoneButtonCreditsMenu":
                //Since we don't move the content of the credits menu anymore, just had to subtract since it is okay to just jump to the next
                //one (would have to scroll a little way more if the credits had a lot of people, but this version is what you would see).
                this.curScrollBar.value -= 40f / ((this.curNumChoices - 8f) * 40f);
                break;
        }

        // Everything below runs only when some case or the browser step chose a target.
        if (selectS != string.Empty)
        {
            // curSelected is still the item being left, except on the browser path, where it is
            // already the next row.
            curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

            if (selectS == "GameBrowserTop")
            {
                // With no rows the target becomes the join panel's Go Back button. The lookup
                // finds it under the MultiplayerJoin pack that RefreshGamesButton set. Otherwise
                // the first row is selected directly and no name lookup follows.
                if (this.matchHelpers.Count == 0)
                {
                    selectS = "GoBackButtonMultiplayerJoin";
                }
                else
                {
                    curSelected = matchHelpers[0].GetComponent<Selectable>();
                }
            }

            // Only real button names go through Transform.Find, which takes the name as a child
            // name or path under the given transform. If Find returns null, GetComponent throws a
            // NullReferenceException, so each target must exist under its pack's transform.
            if (selectS != "GameBrowserTop" && selectS != "GameListing")
            {
                if (buttonPackS == "Home")
                {
                    // Home items are looked up under this object's own transform; every other pack
                    // has its own content object.
                    curSelected = transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "GameStartMenu")
                {
                    curSelected = gameStartMenuContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "DailyRun")
                {
                    curSelected = dailyRunScreenContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "CreditsMenu")
                {
                    curSelected = creditsMenuContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "MultiplayerMenu")
                {
                    curSelected = multiplayerMenuContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "MultiplayerHost")
                {
                    curSelected = multiplayerHostContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "MultiplayerJoin")
                {
                    curSelected = multiplayerJoinContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "MultiplayerLAN")
                {
                    curSelected = multiplayerLANContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "MultiplayerSettings")
                {
                    curSelected = multiplayerSettingsContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "Settings")
                {
                    curSelected = settingsContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "ControlSetup")
                {
                    curSelected = controlSetupContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "Gamepad")
                {
                    // Gamepad bindings sit one level deeper, so the search first finds the
                    // GamepadControls child and then the binding name under it.
                    curSelected = controlSetupContent.transform.Find("GamepadControls").transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "Graphics")
                {
                    curSelected = settingsGraphicsContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "FirstGraphics")
                {
                    curSelected = firstGraphicsSelect.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "Audio")
                {
                    curSelected = settingsAudioContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "Gameplay")
                {
                    curSelected = settingsGameplayContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "Languages")
                {
                    curSelected = settingsLanguagesContent.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "Twitch")
                {
                    curSelected = settingsTwitchContent.transform.Find(selectS).GetComponent<Selectable>();
                }

                // Character screens are a second chain of ifs. Each pack name matches at most one
                // branch across both chains, and a pack that matches none leaves curSelected
                // unchanged.
                if (buttonPackS == "CharacterSelect")
                {
                    curSelected = characterSelect.transform.Find(selectS).GetComponent<Selectable>();
                }
                else if (buttonPackS == "CharacterCreationAppearance")
                {
                    curSelected = gc.mainGUI.characterCreationScript.appearance.transform.Find(selectS).GetComponent<Selectable>();
                    // The appearance, attributes and basic-details branches also write the new
                    // item back to characterCreationScript, which keeps a separate selection for
                    // each section.
                    gc.mainGUI.characterCreationScript.curSelectedAppearance = curSelected;
                }
                else if (buttonPackS == "CharacterCreationAttributes")
                {
                    curSelected = gc.mainGUI.characterCreationScript.attributesMenu.transform.Find(selectS).GetComponent<Selectable>();
                    gc.mainGUI.characterCreationScript.curSelectedAttributes = curSelected;
                }
                else if (buttonPackS == "CharacterCreationBasicDetails")
                {
                    curSelected = gc.mainGUI.characterCreationScript.basicDetails.transform.Find(selectS).GetComponent<Selectable>();
                    gc.mainGUI.characterCreationScript.curSelectedBasicDetails = curSelected;
                }
                // Outside demo mode, a new item whose world y is below scrollHelperS moves the bar
                // down by 40 / ((curNumChoices - 8) * 40), which is 1 / (curNumChoices - 8). With
                // 12 choices that is 0.25. Only one step is taken per press, and the test uses the
                // item's position after the lookup above.
                if (!gc.demoMode)
                {
                    if (curSelected.transform.position.y < scrollHelperS.position.y)
                    {
                        if (this.curScrollBar != null)
                        {
                            this.curScrollBar.value -= 40f / ((this.curNumChoices - 8f) * 40f);
                        }
                    }
                }
            }
        }
    }
}
