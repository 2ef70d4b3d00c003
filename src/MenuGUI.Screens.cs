/*
 * Runs the menu's pop-up screens and the first-run setup chain on one shared focus model. An Open
 * method usually saves curSelected into previousCurSelected, clears the hover flag on it and moves
 * focus to a button on the new screen. The matching Close method hides the screen, clears hover
 * flags on child buttons, picks the next focus from a type string (yesNoType or notificationType),
 * and then empties that string. First run goes language select, then controller select, then
 * graphics select with a ten-second resolution revert countdown, and ends in FirstStartStuff.
 * CloseCurrentMenu closes the topmost open screen in a fixed priority order, and CloseAllMenus
 * repeats it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public partial class MenuGUI : MonoBehaviour
{
   

    /// <summary>
    /// Hides the yes/no dialog and picks the next focus from yesNoType. A type with no branch here,
    /// such as "UserNotFound", leaves curSelected as it was.
    /// </summary>
    public void CloseYesNoScreen()
    {
        yesNoScreen.gameObject.SetActive(false);

        // Resets mouseEnteredSlot on each child that carries a MenuButtonHelper, so no button on
        // the hidden dialog keeps a hover state into its next opening.
        foreach (Transform child in yesNoScreen.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        if (yesNoType == "EndGame")
        {
            // Main-menu prompts put focus back on a fixed main-menu button. The quit prompts
            // instead restore the selection that was saved when the dialog opened.
            curSelected = transform.Find("StartNewGame").GetComponent<Selectable>();
        }
        else if (yesNoType == "QuitGame" || yesNoType == "QuitGameDemo" || yesNoType == "QuitGameClient")
        {
            curSelected = previousCurSelected;
        }
        else if (yesNoType == "QuitGameNoSave")
        {
            curSelected = previousCurSelected;
        }
        else if (yesNoType == "QuitToMainMenu" || yesNoType == "QuitToMainMenuDemo" || yesNoType == "QuitToMainMenuTutorial" || yesNoType == "QuitToMainMenuClient")
        {
            curSelected = transform.Find("SettingsButton").GetComponent<Selectable>();
        }
        else if(yesNoType == "SkipTutorialPrompt")
        {
            curSelected = transform.Find("StartNewGame").GetComponent<Selectable>();
        }
        else if(yesNoType == "SkipEndingPrompt")
        {
            curSelected = transform.Find("StartNewGame").GetComponent<Selectable>();
        }
        else if(yesNoType == "RestartDemo")
        {
            curSelected = transform.Find("ReadThisButton").GetComponent<Selectable>();
        }
        else if(yesNoType == "PlayerLeave")
        {
            curSelected = transform.Find("SettingsButton").GetComponent<Selectable>();
        }
        else if (yesNoType == "ControllerTypeWarning")
        {
            // Console builds focus ControlSetup3Button and other builds focus
            // ControllerTypeButton. The ChangeControlsWarning branch and CloseNotification's
            // CantChangeControls branch make the same choice.
            if (gc.consoleVersion)
            {
                curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
            }
            else
            {
                curSelected = controlSetupContent.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
            }
        }
        else if(yesNoType == "ResetControlsWarning")
        {
            curSelected = controlSetupContent.transform.Find("ResetControlsButton").GetComponent<Selectable>();
        }
        else if (yesNoType == "ChangeControlsWarning")
        {
            if (gc.consoleVersion)
            {
                curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
            }
            else
            {
                curSelected = controlSetupContent.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
            }
        }
        else if (yesNoType == "ResolutionRevert")
        {
            // The countdown is stopped first, or it would still call PressedNoButton after the
            // dialog is gone. Its text is blanked so the next dialog opens without a stale number.
            StopCoroutine(resolutionRevertCountdownCoroutine);
            yesNoScreen.transform.Find("CountdownText").GetComponent<Text>().text = string.Empty;

            // Unless dontRevertResolution was set before this close, the display falls back to
            // 1024 by 768 windowed. The flag is then cleared, so every later ResolutionRevert
            // dialog reverts by default.
            if (!dontRevertResolution)
            {
                SetResolution(1024, 768, false);
            }

            dontRevertResolution = false;
            curSelected = firstGraphicsSelect.transform.Find("DoneButtonGraphics").GetComponent<Selectable>();
        }
        else if(yesNoType == "CantDoSplitScreen")
        {
            // Closes character select, then focuses the start button that matches charSelectType:
            // "HomeBase" gets HomeBaseButton and any other value gets QuickStartButton.
            CloseCharSelect();

            if (charSelectType == "HomeBase")
            {
                curSelected = gameStartMenuContent.transform.Find("HomeBaseButton").GetComponent<Selectable>();
            }
            else
            {
                curSelected = gameStartMenuContent.transform.Find("QuickStartButton").GetComponent<Selectable>();
            }
        }
        else if (yesNoType == "DeleteSaveDataWarning")
        {
            curSelected = settingsGameplayContent.transform.Find("DeleteSaveDataButton").GetComponent<Selectable>();
        }
        else if (yesNoType == "DeleteSaveDataWarning2")
        {
            curSelected = settingsGameplayContent.transform.Find("DeleteSaveDataButton").GetComponent<Selectable>();
        }
        else if (yesNoType == "SaveSlotWarning")
        {
            curSelected = settingsContent.transform.Find("GameplayButton").GetComponent<Selectable>();
        }

        // Clearing the type means a repeated close, for example from CloseAllMenus, matches no
        // branch and leaves focus alone.
        yesNoType = string.Empty;
    }

    /// <summary>
    /// Shows a one-button notice whose text comes from nameDB under the Interface category, using
    /// notificationType as the key. "TakesEffectNextLevel" is the one type that uses a different
    /// key.
    /// </summary>
    public void OpenNotification()
    {
        // For "JoinMatchFailed" the earlier saved selection is kept. Closing that type quits to
        // the main menu and does not restore focus.
        if (notificationType != "JoinMatchFailed")
        {
            previousCurSelected = curSelected;
        }

        notification.gameObject.SetActive(true);

        // curSelected can be null here, for example when ControllerDisconnected runs with nothing
        // focused, so the hover reset is guarded.
        if (curSelected != null)
        {
            curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        }

        if (notificationType == "TakesEffectNextLevel")
        {
            notification.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("FanTranslationsOnButton2", "Interface");
        }
        else
        {
            notification.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName(notificationType, "Interface");
        }
        
        curSelected = notification.transform.Find("OKButton").GetComponent<Selectable>();
    }

    /// <summary>
    /// Hides the notice and acts on notificationType. Types with no branch fall to the final else
    /// and restore the saved selection.
    /// </summary>
    public void CloseNotification()
    {
        notification.gameObject.SetActive(false);

        foreach (Transform child in notification.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        if (notificationType == "CantChangeControls")
        {
            if (gc.consoleVersion)
            {
                curSelected = controlSetupContent.transform.Find("ControlSetup3Button").GetComponent<Selectable>();
            }
            else
            {
                curSelected = controlSetupContent.transform.Find("ControllerTypeButton").GetComponent<Selectable>();
            }
        }
        else if(notificationType == "CantChangeControlsSpecific")
        {
            curSelected = controlSetupContent.transform.Find("PlayerNumButton").GetComponent<Selectable>();
        }
        else if(notificationType == "CantChangeControlsBroken")
        {
            curSelected = controlSetupContent.transform.Find("PlayerNumButton").GetComponent<Selectable>();
        }
        else if (notificationType == "CantChangeAutoSort")
        {
            curSelected = settingsGameplayContent.transform.Find("AutoSortInventoryButton").GetComponent<Selectable>();
        }
        else if (notificationType == "JoinMatchFailed")
        {
            // No focus is set here, because the whole menu is torn down by the quit with this
            // reason string.
            gc.loadLevel.QuitToMainMenu("CancelFromCharacterSelectMultJoin");
        }
        else if(notificationType == "NotLoggedIntoSteam" || notificationType == "NotLoggedIntoXbox" || notificationType == "NotLoggedIntoPS4" || notificationType == "NotLoggedIntoSwitch" || notificationType == "PirateVersion")
        {
            // Login and licence notices close whichever multiplayer panel is open. The host panel
            // is checked before the join panel; if neither is open, nothing else happens.
            if (multiplayerHost.activeSelf)
            {
                PressedCloseMultiplayerHost();
            }
            else if (multiplayerJoin.activeSelf)
            {
                PressedCloseMultiplayerJoin();
            }
        }
        else if (notificationType == "NoUserSelected")
        {
            // During first-run user selection, settings are saved and startup continues. Anywhere
            // else the game returns to the main menu. ChangedUser makes the same split.
            if (onFirstUserSelect)
            {
                gc.saveLoad.SaveSettings();
                gc.saveLoad.SaveTechSettings(true);

                FirstStartStuff();
            }
            else
            {
                gc.loadLevel.QuitToMainMenu();
            }
        }
        else if(notificationType == "ControllerDisconnected")
        {
            // openedCharacterCreationDisconnect is set only by ControllerDisconnected. When it is
            // set, the main menu that was opened over character creation is closed too, and the
            // flag is reset.
            if(openedCharacterCreationDisconnect)
            {
                CloseMainMenu();
                openedCharacterCreationDisconnect = false;
            }

            // Hides the user-select panel that ControllerDisconnected turned on before showing
            // this notice.
            firstUserSelect.gameObject.SetActive(false);
            curSelected = previousCurSelected;
        }
        else
        {
            curSelected = previousCurSelected;
        }

        notificationType = string.Empty;
    }

    public void OpenPasswordEntry()
    {
        // Sets the session's password protection flag as soon as the entry screen opens, before
        // any password is submitted.
        gc.sessionDataBig.passwordProtection = true;

        previousCurSelected = curSelected;
        passwordEntry.gameObject.SetActive(true);

        // curSelected must be non-null on entry, because unlike OpenNotification this line is not
        // guarded.
        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        passwordEntry.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("EnterPassword", "Interface");

        // Focus for navigation goes to the submit button, while Select gives the input field
        // keyboard focus so typed characters land in it.
        curSelected = passwordEntry.transform.Find("SubmitPasswordButton").GetComponent<Selectable>();
        passwordEntry.transform.Find("PasswordEntryField").GetComponent<InputField>().Select();

        // virtualKeyboardType is assigned before AccessVirtualKeyboard runs, so this shared field
        // holds the password type during that call.
        virtualKeyboardType = "EnterPassword";

        AccessVirtualKeyboard();
    }

    public void ClosePasswordEntry()
    {
        passwordEntry.gameObject.SetActive(false);

        foreach (Transform child in notification.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        curSelected = previousCurSelected;

        // Besides restoring focus, this clears the session's quit-to-main-menu reason.
        gc.sessionDataBig.quitToMainMenuReason = string.Empty;
    }

    public void OpenMultBetaNotification()
    {
        previousCurSelected = curSelected;
        multBetaNotification.gameObject.SetActive(true);

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        // Default focus goes to the decline button, so confirming by accident does not accept.
        curSelected = multBetaNotification.transform.Find("NoThanksButton").GetComponent<Selectable>();
    }

    public void CloseMultBetaNotification()
    {
        multBetaNotification.gameObject.SetActive(false);

        foreach (Transform child in notification.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        curSelected = previousCurSelected;
    }

    public void OpenConnecting()
    {
        // Saves focus and moves it to the cancel button of the connecting overlay. CloseConnecting
        // restores the saved focus afterwards.
        previousCurSelected = curSelected;
        connecting.gameObject.SetActive(true);

        if (curSelected != null)
        {
            curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        }

        connecting.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Connecting", "Interface");

        curSelected = connecting.transform.Find("CancelConnectingButton").GetComponent<Selectable>();

        // On the switchVersion build the cancel button is hidden and the message is moved to local
        // position (0, -48, 0).
        if (gc.switchVersion)
        {
            connecting.transform.Find("CancelConnectingButton").gameObject.SetActive(false);
            connecting.transform.Find("Text").GetComponent<Text>().transform.localPosition = new Vector3(0, -48, 0);
        }
    }

    public void CloseConnecting()
    {
        // connecting is null-checked before it is hidden. Focus is restored to previousCurSelected
        // either way.
        if (connecting != null)
        {
            connecting.gameObject.SetActive(false);

            foreach (Transform child in connecting.transform)
            {
                if (child.GetComponent<MenuButtonHelper>())
                {
                    child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
                }
            }
        }
        curSelected = previousCurSelected;
    }

    /// <summary>
    /// No focus is saved here, and curSelected must be non-null. The sign-in panel is activated
    /// before the scene-wide GameObject.Find calls because Find only returns active objects, so the
    /// two name fields under the panel must already be live.
    /// </summary>
    public void OpenTwitchSignIn()
    {
        twitchSignIn.gameObject.SetActive(true);

        curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

        twitchSignIn.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("TwitchSignIn", "Interface");
        GameObject.Find("TwitchNameField").transform.Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("TwitchName", "Interface");
        GameObject.Find("TwitchChannelField").transform.Find("Placeholder").GetComponent<Text>().text = gc.nameDB.GetName("TwitchChannel", "Interface");
    }

    public void CloseTwitchSignIn()
    {
        twitchSignIn.gameObject.SetActive(false);

        foreach (Transform child in notification.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        // Closing the sign-in panel always leads to the read-this screen.
        OpenReadThis();
    }

    public void OpenFirstSaveNotification()
    {
        firstSaveNotification.gameObject.SetActive(true);
        // The label is set before ChangeFont, so the newly written text gets the current font too.
        firstSaveNotification.transform.Find("OKButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("OKButton", "Interface");

        gc.ChangeFont();
    }

    public void CloseFirstSaveNotification()
    {
        // After the first-save notice, the flow moves on to controller selection.
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        firstSaveNotification.gameObject.SetActive(false);

        foreach (Transform child in firstControllerSelect.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        OpenFirstControllerSelect();
    }

    public void OpenFirstControllerSelect()
    {
        // On Linux the display is forced to 1024 by 768 windowed before the controller choice is
        // shown.
        if (gc.linuxVersion)
        {
            SetResolution(1024, 768, false);
        }
        
        firstControllerSelect.gameObject.SetActive(true);

        firstControllerSelect.transform.Find("KeyboardButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Keyboard", "Interface");
        firstControllerSelect.transform.Find("GamepadButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Gamepad", "Interface");

        gc.ChangeFont();
    }

    public void CloseFirstControllerSelect()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        firstControllerSelect.gameObject.SetActive(false);

        foreach (Transform child in firstControllerSelect.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        // The pro-tip escape text is refreshed once the controller choice is made, and then
        // graphics selection opens.
        gc.proTip.SetProTipEscText();

        OpenFirstGraphicsSelect();
    }

    public void OpenFirstControllerSelectConsole()
    {
        firstControllerSelectConsole.transform.Find("PressInteractConsoleText").GetComponent<Text>().text = gc.nameDB.GetName("StatsInstr1", "Interface");
        firstControllerSelectConsole.transform.Find("PressInteractConsoleTextInstr").GetComponent<Text>().text = gc.nameDB.GetName("PressInteractConsoleTextInstr", "Interface");
        firstControllerSelectConsole.gameObject.SetActive(true);

        firstControllerSelectConsole.transform.Find("GamepadButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("Gamepad", "Interface");

        gc.ChangeFont();
    }

    public void CloseFirstControllerSelectConsole()
    {
        // Console path of first run. It skips graphics selection, saves settings and tech
        // settings, and continues through FirstStartStuff.
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        firstControllerSelectConsole.gameObject.SetActive(false);
        gc.proTip.SetProTipEscText();

        gc.saveLoad.SaveSettings();
        gc.saveLoad.SaveTechSettings(true);

        // If the tutorial is unfinished, a fully opaque black screen covers the one-second wait
        // below, because FirstStartStuff will then start the tutorial.
        if (!gc.sessionDataBig.finishedTutorial)
        {
            blackScreen.SetActive(true);
            
            blackScreenCanvasGroup.alpha = 1;
        }
        
        StartCoroutine(CloseFirstControllerSelectConsole2());
    }

    /// <summary>
    /// Waits one second of scaled time before continuing first-run startup.
    /// </summary>
    IEnumerator CloseFirstControllerSelectConsole2()
    {
        yield return new WaitForSeconds(1);

        FirstStartStuff();
    }

    /// <summary>
    /// Prepares the first graphics panel: focus, monitor text, full-screen text, and a default
    /// resolution index.
    /// </summary>
    public void OpenFirstGraphicsSelect()
    {
        firstGraphicsSelect.gameObject.SetActive(true);

        if (curSelected != null)
        {
            curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
        }
        curSelected = firstGraphicsSelect.transform.Find("ControlBindingsButton").GetComponent<Selectable>();

        SetMonitorNumText();
        

        // The local fullScreen copy is taken before the session flag is forced to true below, so
        // SetFullScreenText shows the stored setting.
        fullScreen = gc.sessionDataBig.fullScreen;
        SetFullScreenText();

        resolutions = Screen.resolutions;
        
        // Scans Screen.resolutions for the mode that matches the current screen size and records
        // its index.
        int iNum = 0;
        foreach(Resolution thisRes in resolutions)
        {
            if (thisRes.width == Screen.width && thisRes.height == Screen.height)
            {
                resNum = iNum;
                gc.sessionDataBig.resNum = resNum;
            }
            
            iNum++;
        }

        // After the scan, resNum is set to the last entry in Screen.resolutions. For example, with
        // 12 modes it becomes 11. An empty list gives -1.
        resNum = Screen.resolutions.Length - 1;
        gc.sessionDataBig.resNum = resNum;

        gc.sessionDataBig.fullScreen = true;
        
        SetResolutionText();
    }

    public void CloseFirstGraphicsSelect()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

        // Applies the chosen mode at once, then asks for confirmation. The countdown handle is
        // kept so CloseYesNoScreen can stop it.
        SetResolution(resolutions[resNum].width, resolutions[resNum].height, gc.sessionDataBig.fullScreen);
        
        yesNoType = "ResolutionRevert";
        OpenYesNoScreen();

        resolutionRevertCountdownCoroutine = StartCoroutine(ResolutionRevertCountdown());
    }

    /// <summary>
    /// Shows 10, 9 and so on down to 1, one second apart. After the tenth wait it calls
    /// PressedNoButton, as if the player had declined.
    /// </summary>
    IEnumerator ResolutionRevertCountdown()
    {
        int countdownNumber = 10;

        while(countdownNumber > 0)
        {
            yesNoScreen.transform.Find("CountdownText").GetComponent<Text>().text = string.Empty + countdownNumber;

            countdownNumber--;

            yield return new WaitForSeconds(1);
        }

        PressedNoButton();
    }

    /// <summary>
    /// Saves settings and, if the tutorial is unfinished, turns on the black screen. It then waits
    /// one frame before hiding the graphics panel and continuing startup.
    /// </summary>
    IEnumerator CloseFirstGraphicsSelect2()
    {
        gc.saveLoad.SaveSettings();
        gc.saveLoad.SaveTechSettings(true);

        if (!gc.sessionDataBig.finishedTutorial)
        {
            blackScreen.SetActive(true);
        }

        yield return null;

        firstGraphicsSelect.gameObject.SetActive(false);
        foreach (Transform child in firstGraphicsSelect.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        FirstStartStuff();
    }

    /// <summary>
    /// Shows user selection with the "UserNotFound" prompt on top. CloseYesNoScreen has no branch
    /// for that type, so closing the prompt leaves focus unchanged.
    /// </summary>
    public void OpenFirstUserSelect()
    {
        firstUserSelect.gameObject.SetActive(true);

        yesNoType = "UserNotFound";
        OpenYesNoScreen();

        gc.ChangeFont();
    }

    public void NoUserSelected()
    {
        notificationType = "NoUserSelected";
        OpenNotification();
    }

    /// <summary>
    /// Brings up the menu and a disconnect notice wherever the game is.
    /// </summary>
    public void ControllerDisconnected()
    {
        // Outside the menu, the main menu opens. The in-game ClosingMenu coroutine runs on gc
        // unless this is multiplayer and mainGUI.justOpenedClosedMenuMult is set.
        if(!onMenu)
        {
            OpenMainMenu();

            if(!gc.multiplayerMode || !gc.mainGUI.justOpenedClosedMenuMult)
            {
                gc.StartCoroutine(gc.mainGUI.ClosingMenu());
            }
        }

        // Closes character creation and sets a flag, so CloseNotification also closes the main
        // menu opened on its behalf.
        if(gc.mainGUI.openedCharacterCreation)
        {
            openedCharacterCreationDisconnect = true;
            gc.mainGUI.characterCreationScript.CloseAll();
        }
        
        firstUserSelect.gameObject.SetActive(true);

        notificationType = "ControllerDisconnected";
        OpenNotification();
    }

    /// <summary>
    /// Chooses where first-run startup ends. freeVersion wins over the tutorial check. An
    /// unfinished tutorial starts the tutorial with PressedStartGame(1). Otherwise the tech
    /// settings reload coroutine runs.
    /// </summary>
    public void FirstStartStuff()
    {
        if (gc.freeVersion)
        {
            OpenReadThis();
        }
        else if (!gc.sessionDataBig.finishedTutorial)
        {
            charSelectType = "Tutorial";
            PressedStartGame(1);
        }
        else
        {
            StartCoroutine(JustCreatedTechSettingsReload());
        }
    }

    /// <summary>
    /// Handles a console user change by comparing the current user name with previousUserName.
    /// </summary>
    public void ChangedUser()
    {
        string playerName = gc.consoleFunctions.GetUserName();

        // Nothing changed when the name matches, or when it is empty outside a mid-game change.
        // For example, mid-game with an empty name and a non-empty previousUserName, the condition
        // is false, so the else branch quits to the main menu.
        if ((playerName == string.Empty && changingUserMidGame == false) || playerName == previousUserName)
        {
            //if nothing happened then don't mess around, just return to whatever you were doing
            if (changingUserMidGame == true)
            {
                firstUserSelect.gameObject.SetActive(false);
                CloseYesNoScreen();

                // If no earlier focus was saved, focus falls back to the ResumeGame button.
                if (previousCurSelected == null)
                {
                    previousCurSelected = transform.Find("ResumeGame").GetComponent<Selectable>();
                }
                curSelected = previousCurSelected;
            }
        }
        else
        {
            if (onFirstUserSelect)
            {
                gc.saveLoad.SaveSettings();
                gc.saveLoad.SaveTechSettings(true);

                FirstStartStuff();
            }
            else
            {
                gc.loadLevel.QuitToMainMenu();
            }
        }


        // The mid-game flag is always cleared, so the next call is treated as a fresh check unless
        // the flag is set again.
        changingUserMidGame = false;
    }

    /// <summary>
    /// Clears genericJustClosed one frame after it starts, so the flag stays true for exactly that
    /// frame.
    /// </summary>
    IEnumerator GenericJustClosed()
    {
        yield return null;
        genericJustClosed = false;
    }

    public void OpenFirstLanguageSelect()
    {
        firstLanguageSelect.gameObject.SetActive(true);
        
        firstLanguageSelect.transform.Find("EnglishButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("English", "Interface");
        firstLanguageSelect.transform.Find("TranslationFilesButton").transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("TranslationFiles", "Interface");
    }

    public void CloseFirstLanguageSelect()
    {
        // The close is deferred to a coroutine, so the panel hides one frame later and then
        // controller selection opens.
        StartCoroutine(CloseFirstLanguageSelect2());
    }

    IEnumerator CloseFirstLanguageSelect2()
    {
        yield return null;

        firstLanguageSelect.gameObject.SetActive(false);
        foreach (Transform child in firstLanguageSelect.transform)
        {
            if (child.GetComponent<MenuButtonHelper>())
            {
                child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
            }
        }

        OpenFirstControllerSelect();
    }

    /// <summary>
    /// Waits one frame and then 0.1 seconds of real time, which ignores Time.timeScale. Nothing
    /// happens after the waits.
    /// </summary>
    IEnumerator PauseCoroutine()
    {
        yield return null;
        yield return new WaitForSecondsRealtime(0.1f);
    }

    /// <summary>
    /// Calls CloseCurrentMenu up to 30 times. It stops early once CloseCurrentMenu finds nothing
    /// else to close and clears closingAllMenus.
    /// </summary>
    public void CloseAllMenus()
    {
        closingAllMenus = true;

        for (int i = 0; closingAllMenus && i < 30; i++)
        {
            // An exception from one close is swallowed so the loop keeps going. If the same screen
            // keeps throwing, every remaining pass retries it.
            try
            {
                CloseCurrentMenu();
            }
            catch
            {

            }
        }

        closingAllMenus = false;
    }

    /// <summary>
    /// Closes only the topmost open screen, checked in the order below. Every branch except the
    /// quit prompt plays the close sound, even when nothing was closed.
    /// </summary>
    public void CloseCurrentMenu()
    {
        bool playSound = true;

        if (yesNoScreen.activeSelf)
        {
            CloseYesNoScreen();
        }
        else if (gc.demoMode)
        {
            CloseMainMenu();
        }
        else if (notification.activeSelf)
        {
            CloseNotification();
        }
        else if (passwordEntry.activeSelf)
        {
            ClosePasswordEntry();
        }
        else if (multBetaNotification.activeSelf)
        {
            CloseMultBetaNotification();
        }
        else if (connecting.activeSelf)
        {
            PressedCancelConnectingButton();
        }
        else if (readThis.activeSelf)
        {
            CloseReadThis();
        }
        else if(feedbackInfo.activeSelf)
        {
            CloseFeedbackInfo();
        }
        else if (screenBlocker.activeSelf)
        {
            screenBlocker.SetActive(false);
        }
        else if (controlMapper.isOpen)
        {
            CloseControlSetup2();
        }
        else if (controlMapper2.isOpen)
        {
            CloseControlSetup3();
        }
        else if (controlSetup.activeSelf && !changingKey)
        {
            CloseControlSetup();
        }
        else if (settingsGraphics.activeSelf)
        {
            CloseSettingsGraphics();
        }
        else if (settingsAudio.activeSelf)
        {
            CloseSettingsAudio();
        }
        else if (settingsGameplay.activeSelf)
        {
            CloseSettingsGameplay();
        }
        else if (settingsLanguages.activeSelf)
        {
            CloseSettingsLanguages();
        }
        else if (settingsTwitch.activeSelf)
        {
            CloseSettingsTwitch();
        }
        else if (settings.activeSelf)
        {
            CloseSettings();
        }
        else if (multiplayerHost.activeSelf)
        {
            CloseMultiplayerHost();
        }
        else if (multiplayerJoin.activeSelf)
        {
            CloseMultiplayerJoin();
        }
        else if (multiplayerLAN.activeSelf)
        {
            CloseMultiplayerLAN();
        }
        else if (multiplayerSettings.activeSelf)
        {
            CloseMultiplayerSettings();
        }
        else if (multiplayerMenu.activeSelf)
        {
            CloseMultiplayerMenu();
        }
        else if (creditsMenu.activeSelf)
        {
            CloseCreditsMenu();
        }
        else if (dailyRunScreen.activeSelf)
        {
            CloseDailyRunScreen();
        }
        else if (characterSelect.gameObject.activeSelf)
        {
            CloseCharSelect();
        }
        else if (gameStartMenu.activeSelf)
        {
            CloseGameStartMenu();
        }
        else if (feedbackForm.gameObject.activeSelf)
        {
            // A feedback form that is still running stays open. The close sound still plays.
            if (!feedbackForm.isRunning)
            {
                CloseFeedbackForm();
            }
        }
        else if(closingAllMenus)
        {
            closingAllMenus = false;
        }
        else if (!titleScreen)
        {
            CloseMainMenu();
        }
        else if(!gc.consoleVersion)
        {
            PressedQuitGame();
            playSound = false;
        }

        if (playSound)
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
        }
    }

    /// <summary>
    /// The same button does three things depending on context. On the title screen it opens
    /// read-this. In demo mode it sets player 1 to gamepad and offers a restart. In game it opens
    /// settings.
    /// </summary>
    public void PressedReadThis()
    {
        
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        if (titleScreen)
        {
            OpenReadThis();
        }
        else if (gc.demoMode)
        {
            gc.sessionDataBig.player1Controller = "Gamepad";
            PressedRestartDemo();
        }
        else
        {
            OpenSettings();
        }
    }

    public void PressedFeedbackInfo()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenFeedbackInfo();
    }

    public void PressedFeedbackInfo2()
    {
        // Opens an external discussion page in the system's default browser through
        // Application.OpenURL.
        Application.OpenURL("https://steamcommunity.com/app/512900/discussions/1/350544200754984690/");
    }

    public void PressedGameStartMenu()
    {

        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenGameStartMenu();
    }

    public void PressedQuickStart()
    {

        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenCharSelect("QuickStart");
    }

    /// <summary>
    /// Free builds block home base and daily run and play the "CantDo" sound instead.
    /// </summary>
    public void PressedHomeBase()
    {
        if (!gc.freeVersion)
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
            OpenCharSelect("HomeBase");
        }
        else
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
        }
    }

    public void PressedDailyRunScreen()
    {
        if (!gc.freeVersion)
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
            OpenDailyRunScreen();
        }
        else
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
        }
    }

    public void PressedCreditsMenu()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenCreditsMenu();
    }

    /// <summary>
    /// A free build on the beta branch opens multiplayer without the open sound. A free build off
    /// beta only plays "CantDo".
    /// </summary>
    public void PressedMultiplayerMenu()
    {
        if (!gc.freeVersion)
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        }

        if (gc.betaBranch || !gc.freeVersion)
        {
            OpenMultiplayerMenu();
        }
        else
        {
            gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
        }
    }

    public void PressedMultiplayerHost()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenMultiplayerHost();
    }

    public void PressedMultiplayerJoin()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenMultiplayerJoin();
    }

    public void PressedMultiplayerLAN()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenMultiplayerLAN();
    }

    public void PressedMultiplayerSettings()
    {
    }

    /// <summary>
    /// On the title screen this opens settings. In demo mode it triggers player leave. In game it
    /// becomes a quit-to-main-menu prompt.
    /// </summary>
    public void PressedSettings()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        if (titleScreen)
        {
            OpenSettings();
        }
        else if (gc.demoMode)
        {
            PressedPlayerLeave();
        }
        else
        {
            if (gc.demoMode)
            {
                yesNoType = "QuitToMainMenuDemo";
            }
            else if (gc.levelType == "Tutorial")
            {
                yesNoType = "QuitToMainMenuTutorial";
            }
            else if (!gc.serverPlayer)
            {
                yesNoType = "QuitToMainMenuClient";
            }
            else
            {
                yesNoType = "QuitToMainMenu";
            }
            OpenYesNoScreen();
        }
    }

    /// <summary>
    /// Each settings and control handler plays the open sound and then opens its panel.
    /// </summary>
    public void PressedSettingsGraphics()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenSettingsGraphics();
    }

    public void PressedSettingsAudio()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenSettingsAudio();
    }

    public void PressedSettingsGameplay()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenSettingsGameplay();
    }

    public void PressedSettingsLanguages()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenSettingsLanguages();
    }

    public void PressedSettingsTwitch()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenSettingsTwitch();

    }

    public void PressedControlSetup()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenControlSetup();
    }

    public void PressedControlSetup2()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenControlSetup2();
    }


    public void PressedControlSetup3()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        OpenControlSetup3();
    }
}
