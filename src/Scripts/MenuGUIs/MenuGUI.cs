/*
 * Handles the main menu's button presses: local control setup, character, controller and lighting
 * choices, starting or restoring a run, and the answers to yes/no prompts. Control changes are
 * written to gc.sessionDataBig, remapped through gc.playerControl, saved, and can send the game
 * back to the main menu. Starting a game may first stop at a split-screen warning; the warning's
 * Yes answer calls PressedStartGame again with the player count saved in splitScreenPromptPlayers.
 * Prompts and notifications share state through yesNoType and notificationType, which are set
 * before OpenYesNoScreen or OpenNotification and read back in PressedYesButton and
 * PressedNoButton. Many Pressed* handlers play a menu sound through gc.audioHandler and then
 * delegate to the matching method.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// Player count that was requested when the split-screen warning interrupted PressedStartGame.
    /// The "CantDoSplitScreen" Yes answer restarts the game with this count. It defaults to 2.
    /// </summary>
    private int splitScreenPromptPlayers = 2;

    /// <summary>
    /// Writes playerNum to the label. The two controller-type arrow buttons are shown only while
    /// player 1 is being edited.
    /// </summary>
    public void SetPlayerNumText()
    {
        Text playerNumText = controlSetup.transform.Find("PlayerNumButton/Text2").GetComponent<Text>();
        playerNumText.text = "" + playerNum;

        //turn one player controller potentially off
        GameObject b1 = controlSetup.transform.Find("ControllerTypeButton/Button").gameObject;
        GameObject b2 = controlSetup.transform.Find("ControllerTypeButton/Button2").gameObject;
        // IncreaseControllerType changes controller strings only when playerNum is 1, so the
        // arrows are hidden for player 2.
        if (playerNum == 1)
        {
            b1.SetActive(true);
            b2.SetActive(true);
        }
        else
        {
            b1.SetActive(false);
            b2.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles between players 1 and 2; any value other than 1 becomes 1. The labels that depend on
    /// playerNum are then refreshed.
    /// </summary>
    public void PressedIncreasePlayerNum()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        if (playerNum == 1)
        {
            playerNum = 2;
        }
        else
        {
            playerNum = 1;
        }
        SetPlayerNumText();
        SetControllerTypeText();
        SetControlText();
    }

    /// <summary>
    /// Reads the controller from gc.sessionDataBig rather than from the local player1Controller and
    /// player2Controller fields. The raw value is passed through nameDB under "Interface" to get
    /// the displayed name.
    /// </summary>
    public void SetControllerTypeText()
    {
        Text controllerTypeText = controlSetupContent.transform.Find("ControllerTypeButton/Text2").GetComponent<Text>();

        if (playerNum == 1)
        {
            controllerTypeText.text = gc.nameDB.GetName(gc.sessionDataBig.player1Controller, "Interface");
        }
        else
        {
            controllerTypeText.text = gc.nameDB.GetName(gc.sessionDataBig.player2Controller, "Interface");
        }
    }

    public void PressedIncreaseControllerType()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
        IncreaseControllerType();
    }

    /// <summary>
    /// Once a game has started, the change is refused with a notification unless
    /// justChangedControllerType is set. The "ChangeControlsWarning" answer sets that flag before
    /// calling here. Both inner branches show the same notification.
    /// </summary>
    public void IncreaseControllerType()
    {
        Debug.Log("INCREASE");
        if (gc.sessionDataBig.startedGame && !justChangedControllerType)
        {
            if (gc.levelType == "HomeBase" && !gc.multiplayerMode)
            {
                notificationType = "CantChangeControls";
                OpenNotification();
            }
            else
            {
                notificationType = "CantChangeControls";
                OpenNotification();
            }
        }
        else
        {
            // When playerNum is 2, the controller strings keep their values, but the slot shift,
            // controller setup, saves and possible reload below still run.
            if (playerNum == 1)
            {
                // Keyboard switches both players to gamepads. Any other stored value, Gamepad
                // included, gives player 1 the keyboard and player 2 a gamepad.
                if (gc.sessionDataBig.player1Controller == "Keyboard")
                {
                    player1Controller = "Gamepad";
                    player2Controller = "Gamepad";

                    gc.sessionDataBig.player1Controller = "Gamepad";
                    gc.sessionDataBig.player2Controller = "Gamepad";

                    // Each player's gamepad scheme is stored in session data from its own xbox
                    // source before ChangeKeys applies Xbox keys to that player index.
                    gc.sessionDataBig.player1Gamepad = gc.playerControl.TransferToMyScheme(gc.playerControl.xbox1);
                    gc.playerControl.ChangeKeys(1, "Xbox", false);

                    gc.sessionDataBig.player2Gamepad = gc.playerControl.TransferToMyScheme(gc.playerControl.xbox2);
                    gc.playerControl.ChangeKeys(2, "Xbox", false);
                }
                else
                {
                    player1Controller = "Keyboard";
                    player2Controller = "Gamepad";

                    gc.sessionDataBig.player1Controller = "Keyboard";
                    gc.sessionDataBig.player2Controller = "Gamepad";

                    gc.sessionDataBig.player1Keyboard = gc.playerControl.TransferToMyScheme(gc.playerControl.keyboard);
                    // Player 1's gamepad scheme is refreshed from xbox1 here as well, alongside
                    // the keyboard scheme.
                    gc.sessionDataBig.player1Gamepad = gc.playerControl.TransferToMyScheme(gc.playerControl.xbox1);
                    gc.playerControl.ChangeKeys(1, "Keyboard", false);
                    gc.playerControl.ChangeKeys(2, "Xbox", false);
                }
            }

            // Clears the hover flag on direct children of controlSetup that carry a
            // MenuButtonHelper. Deeper descendants are not visited.
            foreach (Transform child in controlSetup.transform)
            {
                if (child.GetComponent<MenuButtonHelper>())
                {
                    child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                }
            }

            //reassign inventory stuff
            if (player1Controller == "Keyboard")
            {
                // The branch tests the local player1Controller just set above. For keyboard after
                // the tutorial, the five slots shift right by one and slot 0 becomes 0. Example:
                // [a,b,c,d,e] becomes [0,a,b,c,d], and e is dropped.
                if (gc.sessionDataBig.finishedTutorial)
                {
                    gc.sessionDataBig.joystickAssignments[4] = gc.sessionDataBig.joystickAssignments[3];
                    gc.sessionDataBig.joystickAssignments[3] = gc.sessionDataBig.joystickAssignments[2];
                    gc.sessionDataBig.joystickAssignments[2] = gc.sessionDataBig.joystickAssignments[1];
                    gc.sessionDataBig.joystickAssignments[1] = gc.sessionDataBig.joystickAssignments[0];
                    gc.sessionDataBig.joystickAssignments[0] = 0;
                }
            }
            else
            {
                // Gamepad shifts the slots left by one, with no tutorial check. Example:
                // [0,a,b,c,d] becomes [a,b,c,d,d], so slot 4 keeps its old value and appears
                // twice.
                gc.sessionDataBig.joystickAssignments[0] = gc.sessionDataBig.joystickAssignments[1];
                gc.sessionDataBig.joystickAssignments[1] = gc.sessionDataBig.joystickAssignments[2];
                gc.sessionDataBig.joystickAssignments[2] = gc.sessionDataBig.joystickAssignments[3];
                gc.sessionDataBig.joystickAssignments[3] = gc.sessionDataBig.joystickAssignments[4];
            }

            // The flag is raised only for the duration of SetInGameControllers and lowered right
            // after. Only code running inside that call sees it as true.
            gc.playerControl.changingKeyboardGamepad = true;
            gc.playerControl.SetInGameControllers();
            gc.playerControl.changingKeyboardGamepad = false;

            SetInstructionText();
            SetControllerTypeText();
            // Persists the Rewired user data store (the key mappings), then the settings and tech
            // settings, before any reload is started.
            Rewired.ReInput.userDataStore.Save();
            gc.saveLoad.SaveSettings();

            gc.saveLoad.SaveTechSettings();

            // Reloads to the main menu only when the tutorial is finished or this is the free
            // version, the current level is not HomeBase, and this is not the first startup.
            if (gc.sessionDataBig.finishedTutorial || gc.freeVersion)
            {
                if (gc.levelType != "HomeBase" && !firstStartup)
                { 
                    StartCoroutine(ChangeControllerTypeReload());
                }
                
            }
        }
    }

    /// <summary>
    /// This coroutine and ChangeControllerTypeReload both wait one frame, so QuitToMainMenu runs
    /// outside the button callback that started them. The string passed is the message handed to
    /// QuitToMainMenu.
    /// </summary>
    IEnumerator JustCreatedTechSettingsReload()
    {
        yield return null;
        gc.loadLevel.QuitToMainMenu(string.Empty);
    }

    IEnumerator ChangeControllerTypeReload()
    {
        yield return null;
        gc.loadLevel.QuitToMainMenu("ChangedControllerType");
    }

    /// <summary>
    /// Only records the pending choice and updates its label. Nothing is written to session data
    /// until a game starts.
    /// </summary>
    public void PressedCharSelected(string charName)
    {
        newCharacter = charName;
        characterSelectText1.text = newCharacter;
    }

    /// <summary>
    /// Player 2's choice is ignored while player 2 has no controller.
    /// </summary>
    public void PressedCharSelected2(string charName)
    {
        if (player2Controller != "None")
        {
            newCharacter2 = charName;
            characterSelectText2.text = newCharacter2;
        }
    }

    /// <summary>
    /// The playerNum parameter hides the field of the same name. Player 2 cycles from None to the
    /// device player 1 is not using, then back to None. Player 1 toggles between Keyboard and
    /// Gamepad and moves player 2 off the device it takes. Example: P1 Keyboard and P2 Gamepad,
    /// press P1, gives P1 Gamepad and P2 Keyboard. A player 1 value other than those two is left
    /// unchanged.
    /// </summary>
    public void PressedControllerSelect(int playerNum)
    {
        if (playerNum == 2)
        {
            if (player2Controller == "None" && player1Controller == "Keyboard")
            {
                player2Controller = "Gamepad";
            }
            else if (player2Controller == "None" && player1Controller == "Gamepad")
            {
                player2Controller = "Keyboard";
            }
            else if (player2Controller != "None")
            {
                player2Controller = "None";
            }
        }
        else if (playerNum == 1)
        {
            if (player1Controller == "Keyboard")
            {
                player1Controller = "Gamepad";
                if (player2Controller == "Gamepad")
                {
                    player2Controller = "Keyboard";
                }
            }
            else if (player1Controller == "Gamepad")
            {
                player1Controller = "Keyboard";
                if (player2Controller == "Keyboard")
                {
                    player2Controller = "Gamepad";
                }
            }
        }

        controllerSelectText1.text = gc.nameDB.GetName(player1Controller, "Interface");
        controllerSelectText2.text = gc.nameDB.GetName(player2Controller, "Interface");

        // With player 2 off, the label shows "None", but newCharacter2 is kept and shown again
        // once player 2 gets a controller.
        if (player2Controller == "None")
        {
            characterSelectText2.text = gc.nameDB.GetName("None", "Interface");
        }
        else
        {
            characterSelectText2.text = newCharacter2;
        }
    }

    /// <summary>
    /// Cycles Full, Med, None, then back to Full. An unrecognised value is left unchanged, but the
    /// label is still refreshed.
    /// </summary>
    public void PressedLightingSelect()
    {
        if (lightingType == "Full")
        {
            lightingType = "Med";
        }
        else if (lightingType == "Med")
        {
            lightingType = "None";
        }
        else if (lightingType == "None")
        {
            lightingType = "Full";
        }

        lightingSelectText.text = gc.nameDB.GetName(lightingType, "Interface");
    }

    public void PressedStartGame(int numPlayers)
    {
        // In this mode the start is handed to PressedStartOfflineButton and everything below is
        // skipped.
        if (gc.noSceneChangeMainMenu)
        {
            StartCoroutine(PressedStartOfflineButton(numPlayers));
            return;
        }

        if (!firstStartup)
        {
            if (gc.sessionDataBig.finishedTutorial)
            {
                gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
            }
        }

        if (numPlayers == 2)
        {
            // Only aspect ratios from 1.7 to 1.8 pass, which covers 16:9 (about 1.78). A 16:10
            // screen (1.6) fails. The prompt appears only when a split mode is selected and the
            // player has not already accepted full-screen play.
            if (gc.cameraScript.GetComponent<Camera>().aspect < 1.7f || gc.cameraScript.GetComponent<Camera>().aspect > 1.8f)
            {
                if (gc.sessionDataBig.splitScreenMode == "FullAndSplit" || gc.sessionDataBig.splitScreenMode == "Split")
                {
                    if (!okWithNoSplitScreen)
                    {
                        splitScreenPromptPlayers = numPlayers;
                        yesNoType = "CantDoSplitScreen";
                        // Returning here defers the start. The Yes answer sets
                        // okWithNoSplitScreen, forces both modes to Full and calls back with
                        // splitScreenPromptPlayers.
                        OpenYesNoScreen();
                        return;
                    }
                }
            }
        }

        // Three or four players test the separate four-player setting, and only its "Split" value
        // prompts.
        if (numPlayers >= 3)
        {
            if (gc.cameraScript.GetComponent<Camera>().aspect < 1.7f || gc.cameraScript.GetComponent<Camera>().aspect > 1.8f)
            {
                if (gc.sessionDataBig.splitScreenModeFourPlayer == "Split")
                {
                    if (!okWithNoSplitScreen)
                    {
                        splitScreenPromptPlayers = numPlayers;
                        yesNoType = "CantDoSplitScreen";
                        OpenYesNoScreen();
                        return;
                    }
                }
            }
        }

        // One player clears both flags, two set coopMode, and three or more set fourPlayerMode. A
        // count of 0 or below leaves both flags as they were.
        if (numPlayers == 1)
        {
            coopMode = false;
            fourPlayerMode = false;
        }
        else if (numPlayers == 2)
        {
            coopMode = true;
            fourPlayerMode = false;
        }
        else if (numPlayers > 2)
        {
            coopMode = false;
            fourPlayerMode = true;
        }
        
        if (gc.demoMode)
        {
            if (gc.sessionDataBig.startedGame)
            {
                gc.sessionDataBig.coopMode = coopMode;
                gc.sessionDataBig.fourPlayerMode = fourPlayerMode;
            }
            else //started from beginning
            {
                gc.sessionDataBig.coopMode = false;
                gc.sessionDataBig.fourPlayerMode = false;
                gc.sessionDataBig.threePlayer = false;
                gc.sessionDataBig.player1Controller = "Keyboard";
            }

            // Whatever the branch above wrote, the demo path ends with fourPlayerMode true and
            // player 1 on a gamepad.
            gc.sessionDataBig.fourPlayerMode = true;
            gc.sessionDataBig.player1Controller = "Gamepad";

            gc.sessionDataBig.startedGame = true;
            gc.sessionDataBig.nextLevelType = "HomeBase";

            // An opaque black screen that blocks raycasts stops further menu clicks while the next
            // level loads.
            transform.Find("BlackScreen").GetComponent<CanvasGroup>().alpha = 1;
            transform.Find("BlackScreen").GetComponent<CanvasGroup>().blocksRaycasts = true;

            // Removes the per-run session object left from an earlier run, if there is one.
            if (gc.sessionData != null)
            {
                Destroy(gc.sessionData.gameObject);
            }

            gc.sessionDataBig.curLevel = 0;
            Debug.Log("CURLEVEL_4: " + gc.sessionDataBig.curLevel);
            gc.sessionDataBig.curLevelEndless = 0;
            gc.sessionDataBig.curLevelActual = 0;

            // The first demo start goes to the Attract level once. passedAttract then sends later
            // starts to HomeBase.
            if (gc.sessionDataBig.passedAttract == false)
            {
                gc.sessionDataBig.player1Controller = "Gamepad";
                gc.sessionDataBig.player2Controller = "Gamepad";
                gc.sessionDataBig.nextLevelType = "Attract";
                gc.sessionDataBig.passedAttract = true;
            }

            //set up pro tips
            gc.mainGUI.proTip = gc.mainGUI.transform.Find("ProTip").GetComponent<ProTip>();

            if (gc.levelType == "Attract")
            {
                // On other levels, the pro-tip coroutine is started on gc rather than on this
                // MenuGUI. It keeps running even if this menu object is disabled or destroyed.
                gc.loadLevel.RestartGame(1);
            }
            else
            {
                gc.StartCoroutine(gc.mainGUI.proTip.SetProTipLevelEnd());
            }

        }
        else if (gc.debugMode && !gc.sessionDataBig.startedGame && !coopMode && !fourPlayerMode && player1Controller == "Keyboard")
        {
            // Debug shortcut for a fresh single-player keyboard start. The current agent is
            // transformed in place and the menus are closed instead of loading a scene.
            gc.playerControl.pressedMenu[0] = true;
            gc.sessionDataBig.startedGame = true;
            gc.sessionDataBig.player1Controller = player1Controller;
            gc.sessionDataBig.player2Controller = player2Controller;
            gc.spawnerMain.TransformAgent(gc.playerAgent, newCharacter);
            CloseCharSelect();
            CloseMainMenu();
        }
        else
        {
            gc.sessionDataBig.startedGame = true;
            gc.sessionDataBig.coopMode = coopMode;
            gc.sessionDataBig.fourPlayerMode = fourPlayerMode;

            // threePlayer is only set here, never cleared, so any other count keeps its earlier
            // value.
            if (numPlayers == 3)
            {
                gc.sessionDataBig.threePlayer = true;
            }

            // A daily run skips the home base and starts at level 1 of a Normal level. Otherwise
            // the next level is the Tutorial or HomeBase, depending on charSelectType.
            // mustSelectCharacter is true for any charSelectType other than the two named.
            if (gc.sessionDataBig.dailyRun)
            {
                gc.sessionDataBig.nextLevelType = "Normal";
                gc.sessionDataBig.curLevel = 1;
                Debug.Log("CURLEVEL_18: " + gc.sessionDataBig.curLevel);
                gc.sessionDataBig.curLevelEndless = 1;
                gc.sessionDataBig.curLevelActual = 1;
            }
            else
            {
                gc.sessionDataBig.nextLevelType = "HomeBase";
                if (charSelectType == "Tutorial")
                {
                    gc.sessionDataBig.mustSelectCharacter = false;
                    gc.sessionDataBig.nextLevelType = "Tutorial";
                }
                else if (charSelectType == "HomeBase")
                {
                    gc.sessionDataBig.mustSelectCharacter = false;
                }
                else
                {
                    gc.sessionDataBig.mustSelectCharacter = true;
                }
                gc.sessionDataBig.newCharacter = "Hobo";
                gc.sessionDataBig.newCharacter2 = "Soldier";
                gc.sessionDataBig.newCharacter3 = "Gangbanger";
                gc.sessionDataBig.newCharacter4 = "Thief";
            }

            // Player 2 is set to Gamepad whatever was chosen on the controller select screen.
            gc.sessionDataBig.player2Controller = "Gamepad";

            blackScreen.GetComponent<CanvasGroup>().alpha = 1;
            blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;

            if (gc.sessionData != null)
            {
                Destroy(gc.sessionData.gameObject);
            }

            gc.sessionDataBig.generatingFloorText = string.Empty;
            gc.sessionDataBig.ResetCharacterLooks();
            gc.saveGame.Invalidate(false); //let save game know new game is starting!

            //close out networking stuff here for proper online MP from main menu
            if (NetworkManagerExtra.networkManagerExtra != null)
            {
                Destroy(NetworkManagerExtra.networkManagerExtra.gameObject);
                NetworkManagerExtra.networkManagerExtra = null;

                if (gc.sessionDataBig.dailyRun)
                {
                    gc.StartCoroutine(gc.mainGUI.transform.Find("ProTip").GetComponent<ProTip>().SetProTipLevelEnd());
                }
                else
                {
                    gc.loadLevel.LoadScene("BetweenLevels");
                }
            }
            else
            {
                gc.loadLevel.LoadScene("BetweenLevels");
            }
        }
    }

    /// <summary>
    /// restoringGame is set before the offline branch so that path also sees it. That path receives
    /// -1 as its player count.
    /// </summary>
    public void RestoreGame()
    {
        gc.sessionDataBig.restoringGame = true;

        if (gc.noSceneChangeMainMenu)
        {
            StartCoroutine(PressedStartOfflineButton(-1));
            return;
        }

        gc.saveGame.Load(false, false);

        blackScreen.GetComponent<CanvasGroup>().alpha = 1;
        blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;

        gc.sessionDataBig.generatingFloorText = string.Empty;

        StartCoroutine(RestoreGame2());
    }

    IEnumerator RestoreGame2()
    {
        // On console versions the load is awaited frame by frame until saveGame.loadedGame turns
        // true. Elsewhere there is no yield, so the rest runs within the RestoreGame call.
        if (gc.consoleVersion)
        {
            while (!gc.saveGame.loadedGame)
            {
                yield return null;
            }
        }

        // Resets loadedGame so the next restore waits again, then marks the session data as filled
        // and advances to the next level.
        gc.saveGame.loadedGame = false;
        gc.sessionDataBig.nextLevelType = "Normal";
        gc.sessionData.gotData = true;
        gc.loadLevel.IncreaseLevel();

        gc.sessionDataBig.startedGame = true;

        // The same networking cleanup as in PressedStartGame, before the level-end pro tip takes
        // over.
        if (NetworkManagerExtra.networkManagerExtra != null)
        {
            Destroy(NetworkManagerExtra.networkManagerExtra.gameObject);
            NetworkManagerExtra.networkManagerExtra = null;
        }

        gc.StartCoroutine(gc.mainGUI.transform.Find("ProTip").GetComponent<ProTip>().SetProTipLevelEnd());
    }

    /// <summary>
    /// Waits one frame, then clears the offline-start flag and hides the black screen again,
    /// undoing its alpha and raycast blocking.
    /// </summary>
    IEnumerator PressedStartOfflineButton2()
    {
        yield return null;
        gc.offlineGameStarting = false;
        blackScreen.GetComponent<CanvasGroup>().alpha = 0;
        blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void FadeIn()
    {
        // Keeps the coroutine handle in fadeInCoroutine.
        fadeInCoroutine = StartCoroutine(FadeIn2());
    }

    IEnumerator FadeIn2()
    {
        // Without the logo animation, nothing changes and the black screen keeps its current
        // alpha.
        if (gc.logoAnimationOn)
        {
            float fadeTime = 1;
            blackScreenCanvasGroup.alpha = 1;

            while (fadeTime > 0)
            {
                // Alpha falls at 3 per second, so the fade lasts about a third of a second. At 60
                // fps each frame subtracts about 0.05, which is roughly 20 frames. The final line
                // sets exactly 0 after the loop.
                fadeTime -= (Time.deltaTime * 3);
                blackScreenCanvasGroup.alpha = Mathf.Clamp(fadeTime, 0, 1);
                yield return null;
            }

            blackScreenCanvasGroup.alpha = 0;
        }
    }

    IEnumerator QuitGame()
    {
        //save the client's game before quitting
        if (gc.multiplayerMode && !gc.serverPlayer && (yesNoType == "QuitGame" || yesNoType == "QuitGameClient"))
        {
            // The client stores and saves only after loading has completed. It waits one frame
            // before Application.Quit.
            if (gc.loadComplete)
            {
                gc.sessionData.Store(gc.playerAgent.playerColor, null, false);
                gc.saveGame.Save();
                yield return null;
            }
        }
        Application.Quit();
    }

    public void ChangeUser()
    {
        // The current user name is recorded before the console user switch begins.
        previousUserName = gc.consoleFunctions.GetUserName();
        gc.consoleFunctions.ChangeUser();
    }

    /// <summary>
    /// Opens the main menu if it is not open, and starts mainGUI.ClosingMenu unless this is
    /// multiplayer with justOpenedClosedMenuMult set. It then shows the user-select button and the
    /// "UserNotFound" prompt. Yes calls NoUserSelected and No calls ChangeUser again.
    /// </summary>
    public void ChangeUserMidGame(string previousName)
    {
        changingUserMidGame = true;
        previousUserName = previousName;

        if (!onMenu)
        {
            OpenMainMenu();

            if (!gc.multiplayerMode || !gc.mainGUI.justOpenedClosedMenuMult)
            {
                gc.StartCoroutine(gc.mainGUI.ClosingMenu());
            }
        }

        firstUserSelect.gameObject.SetActive(true);
        yesNoType = "UserNotFound";
        OpenYesNoScreen();
    }

    public void PressedDeleteSaveData()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        DeleteSaveData();
    }

    public void PressedCloseReadThis()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseReadThis();
    }

    public void PressedCloseFeedbackInfo()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseFeedbackInfo();
    }

    public void PressedCloseDailyRunScreen()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseDailyRunScreen();
    }

    public void PressedCloseGameStartMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseGameStartMenu();
    }

    public void PressedCloseCreditsMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseCreditsMenu();
    }

    public void PressedCloseMultiplayerMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerMenu();
    }

    public void PressedCloseMultiplayerHost()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerHost();
    }

    public void PressedCloseMultiplayerJoin()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerJoin();
    }

    public void PressedCloseMultiplayerLAN()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerLAN();
    }

    public void PressedCloseMultiplayerSettings()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultiplayerSettings();
    }

    public void PressedCloseSettings()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettings();
    }

    public void PressedCloseSettingsGraphics()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsGraphics();
    }

    public void PressedCloseSettingsAudio()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsAudio();
    }

    public void PressedCloseSettingsGameplay()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsGameplay();
    }

    public void PressedCloseSettingsLanguages()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsLanguages();
    }

    public void PressedCloseSettingsTwitch()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseSettingsTwitch();
    }

    public void PressedCloseControlSetup()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseControlSetup();
    }

    public void PressedResetDefaultsGraphics()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsGraphics();
    }

    public void PressedResetDefaultsAudio()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsAudio();
    }

    public void PressedResetDefaultsGameplay()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        ResetDefaultsGameplay();
    }

    public void PressedResetDefaultsTwitch()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsTwitch();
    }

    public void PressedResetDefaultsControlSetup()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        ResetDefaultsControlSetup();
    }

    public void PressedFeedbackButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        // In demo mode this button starts a single-player game. On the Xbox title screen it
        // switches user, and otherwise it opens the feedback form.
        if (gc.demoMode)
        {
            //overwrite controller positions here to make sure hard coded to keyboard + controller from title
            gc.sessionDataBig.player1Controller = "Keyboard";
            gc.sessionDataBig.player2Controller = "Gamepad";
            PressedStartGame(1);
        }
        else if (titleScreen && gc.xboxVersion)
        {
            ChangeUser();
        }
        else
        {
            OpenFeedbackForm();
        }
    }

    public void PressedCloseFeedbackButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseFeedbackForm();
    }

    public void PressedSendFeedbackButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        feedbackForm.SubmitFeedback();
    }

    public void PressedSignUp()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        mailingList.SignUp();
    }

    public void PressedTwitchAccept()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        string tn = GameObject.Find("TwitchNameField").GetComponent<InputField>().text;
        string cn = GameObject.Find("TwitchChannelField").GetComponent<InputField>().text;

        // The sign-in closes only when both fields are non-empty. The names are not stored here.
        if (tn != string.Empty && cn != string.Empty)
        {
            CloseTwitchSignIn();
        }
    }

    public void PressedYesButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        // A character-creation prompt takes priority over yesNoType. Its prompts are checked in
        // the order delete, save, clear, cancel, and the first active one is answered.
        if (gc.mainGUI.openedCharacterCreation)
        {
            if (gc.mainGUI.characterCreationScript.deletePrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.DoDelete();
            }
            else if (gc.mainGUI.characterCreationScript.savePrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.DoSave();
            }
            else if (gc.mainGUI.characterCreationScript.clearCharacterPrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.DoClearCharacter();
            }

            else if (gc.mainGUI.characterCreationScript.cancelPrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.CloseFromCancelPrompt();
            }
        }
        else if (yesNoType == "EndGame")
        {
            CloseYesNoScreen();
            // A dead player who has not finished the level cannot end the game. Otherwise the menu
            // closes, endedGame is set and the player agent is killed through Suicide.
            if (gc.playerAgent.dead && !gc.playerAgent.finishedLevel)
            {
                notificationType = "CantEndGame";
                OpenNotification();
            }
            else
            {
                CloseMainMenu();
                endedGame = true;
                gc.playerAgent.Suicide();
            }
        }
        else if (yesNoType == "QuitGame" || yesNoType == "QuitGameDemo" || yesNoType == "QuitGameNoSave" || yesNoType == "QuitGameClient")
        {
            StartCoroutine(QuitGame());
        }
        else if (yesNoType == "RestartDemo")
        {
            gc.loadLevel.RestartGame(201);
            CloseYesNoScreen();
            CloseMainMenu();
        }
        else if (yesNoType == "ResolutionRevert")
        {
            // Stops the revert countdown and blanks its text. dontRevertResolution keeps the new
            // resolution.
            StopCoroutine(resolutionRevertCountdownCoroutine);
            yesNoScreen.transform.Find("CountdownText").GetComponent<Text>().text = string.Empty;

            dontRevertResolution = true;
            CloseYesNoScreen();
            StartCoroutine(CloseFirstGraphicsSelect2());
        }
        else if (yesNoType == "PlayerLeave")
        {
            // Checks the four Rewired players in order 0 to 3, and the first who pressed UISubmit
            // or MenuJJ this frame is timed out. If none did, nobody is timed out, but the screen
            // still closes.
            if (gc.playerControl.rewiredPlayer[0].GetButtonDown("UISubmit") || gc.playerControl.rewiredPlayer[0].GetButtonDown("MenuJJ"))
            {
                gc.playerAgent.mainGUI.arcadeGUIScript.TimedOut();
            }
            else if (gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit") || gc.playerControl.rewiredPlayer[1].GetButtonDown("MenuJJ"))
            {
                gc.playerAgent2.mainGUI.arcadeGUIScript.TimedOut();
            }
            else if (gc.playerControl.rewiredPlayer[2].GetButtonDown("UISubmit") || gc.playerControl.rewiredPlayer[2].GetButtonDown("MenuJJ"))
            {
                gc.playerAgent3.mainGUI.arcadeGUIScript.TimedOut();
            }
            else if (gc.playerControl.rewiredPlayer[3].GetButtonDown("UISubmit") || gc.playerControl.rewiredPlayer[3].GetButtonDown("MenuJJ"))
            {
                gc.playerAgent4.mainGUI.arcadeGUIScript.TimedOut();
            }
            CloseYesNoScreen();
            CloseMainMenu();
        }
        else if (yesNoType == "QuitToMainMenu" || yesNoType == "QuitToMainMenuDemo" || yesNoType == "QuitToMainMenuTutorial" || yesNoType == "QuitToMainMenuClient")
        {
            gc.loadLevel.QuitToMainMenu();
        }
        else if (yesNoType == "SkipTutorialPrompt")
        {
            CloseYesNoScreen();
            CloseMainMenu();
            // Gameplay buttons are set for each player index 0 to 3 before the restart. The cursor
            // is shown for keyboard users.
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 0);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 1);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 2);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 3);
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                gc.SetCursorVisible(true);
            }
            gc.loadLevel.RestartGame(0);
        }
        else if (yesNoType == "SkipEndingPrompt")
        {
            CloseYesNoScreen();
            CloseMainMenu();
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 0);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 1);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 2);
            gc.playerControl.SetCantPressGameplayButtons("Menu", 0, 3);
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                gc.SetCursorVisible(true);
            }
            gc.loadLevel.RestartGame(0);
        }
        else if (yesNoType == "ControllerTypeWarning")
        {
            // During a started game without justChangedControllerType, this shows the
            // "CantChangeControls" notification instead of switching.
            IncreaseControllerType(); 
            CloseYesNoScreen();
        }
        else if (yesNoType == "ResetControlsWarning")
        {
            ResetControls();
            CloseYesNoScreen();
        }
        else if (yesNoType == "ChangeControlsWarning")
        {
            // The message names the device being switched to, the opposite of the current one,
            // because IncreaseControllerType toggles it. The flag must be set before that call so
            // the started-game guard lets the change through.
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                gc.loadLevel.switchLevelMessage = "SwitchedToGamepad";
            }
            else
            {
                gc.loadLevel.switchLevelMessage = "SwitchedToKeyboard";
            }
            justChangedControllerType = true;
            IncreaseControllerType();
            gc.saveLoad.SaveTechSettings();
            CloseYesNoScreen();
            CloseMainMenu();
            gc.loadLevel.RestartGame(0);
        }
        else if (yesNoType == "CantDoSplitScreen")
        {
            // okWithNoSplitScreen stops the aspect check prompting again. Both modes become Full
            // and the start is retried with the saved player count.
            okWithNoSplitScreen = true;
            gc.sessionDataBig.splitScreenMode = "Full";
            gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
            PressedStartGame(splitScreenPromptPlayers);
        }
        else if (yesNoType == "DeleteSaveDataWarning")
        {
            // Deletion needs two confirmations. The first Yes reopens the screen with the second
            // warning, and only that answer deletes unlock data.
            CloseYesNoScreen();
            yesNoType = "DeleteSaveDataWarning2";
            OpenYesNoScreen();
        }
        else if (yesNoType == "DeleteSaveDataWarning2")
        {
            gc.unlocks.DeleteUnlockData();
        }
        else if (yesNoType == "SaveSlotWarning")
        {
            gc.sessionDataBig.saveSlot = saveSlotSetting;
            if (!gc.debugMode)
            {
                gc.saveLoad.SaveTechSettings();
            }

            gc.unlocks.ResetStaticVars(); //unlock variables are static, so reset them before reloading
            gc.sessionDataBig.loaded = false;
            // The static singleton is cleared before the deferred Destroy so nothing finds the old
            // object. The menu then reloads with "ChangeSaveSlot".
            SessionDataBig.sessionDataBig = null;
            Destroy(gc.sessionDataBig.gameObject);
            Destroy(gc.sessionData.gameObject);

            gc.loadLevel.QuitToMainMenu("ChangeSaveSlot");
        }
        else if (yesNoType == "UserNotFound")
        {
            CloseYesNoScreen();
            NoUserSelected();
            changingUserMidGame = false;
        }
    }

    /// <summary>
    /// Mirrors PressedYesButton. Character-creation prompts are closed, "UserNotFound" restarts
    /// user switching, and every other prompt just closes. For "CantDoSplitScreen" this leaves the
    /// game unstarted and okWithNoSplitScreen false.
    /// </summary>
    public void PressedNoButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        if (gc.mainGUI.openedCharacterCreation)
        {
            if (gc.mainGUI.characterCreationScript.deletePrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.CloseDeletePrompt();
            }
            else if (gc.mainGUI.characterCreationScript.savePrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.CloseSavePrompt();
            }
            else if (gc.mainGUI.characterCreationScript.clearCharacterPrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.CloseClearCharacterPrompt();
            }
            else if (gc.mainGUI.characterCreationScript.cancelPrompt.gameObject.activeSelf)
            {
                gc.mainGUI.characterCreationScript.CloseCancelPrompt();
            }

            
        }
        else if (yesNoType == "UserNotFound")
        {
            ChangeUser();
        }
        else
        {
            CloseYesNoScreen();
        }
    }
}
