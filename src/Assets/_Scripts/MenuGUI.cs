/*
 * Button and text-field callbacks, plus a per-frame gamepad navigation step, for the menu. The
 * button handlers either play the menu sound and close a notification, or open fixed web
 * addresses. On the Linux build, each text-change handler rewrites its field's text through
 * gc.linuxFixString. GamepadNavigation adds the frame's unscaled delta time on each call, so it is
 * meant to run once per frame. It animates the selection box, tracks when either control mapper
 * opens or closes, scrolls the current list with the mouse wheel, and turns up to four players'
 * stick directions and submit presses into the Select calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired.UI.ControlMapper;
using Rewired;

public partial class MenuGUI : MonoBehaviour
{
    /// <summary>
    /// If character creation is open, the close goes to its script's CloseNotification; otherwise
    /// it goes to this class's own. The sound plays first in both cases.
    /// </summary>
    public void PressedOKButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        if (gc.mainGUI.openedCharacterCreation)
        {
            gc.mainGUI.characterCreationScript.CloseNotification();
        }
        else
        {
            CloseNotification();
        }
    }

    public void PressedNoThanksButton()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
        CloseMultBetaNotification();
    }

    /// <summary>
    /// Each of these handlers only passes a fixed address to Application.OpenURL. None of them
    /// plays a sound or closes a menu.
    /// </summary>
    public void PressedWebsiteButton()
    {
        Application.OpenURL("http://game-site.example");
    }

    public void PressedDownloadButton()
    {
        Application.OpenURL("http://game-site.example/downloads.html");
    }

    public void PressedMailChimpButton()
    {
        Application.OpenURL("http://eepurl.com/cdJn_X");
    }

    public void PressedFacebookButton()
    {
        Application.OpenURL("http://facebook.com/streetsofrogue");
    }

    public void PressedTwitterButton()
    {
        Application.OpenURL("http://twitter.com/gamedev_example");
    }

    public void PressedDevlogButton()
    {
        Application.OpenURL("http://steamcommunity.com/games/512900/announcements/");
    }

    public void PressedWikiButton()
    {
        Application.OpenURL("http://streetsofrogue.gamepedia.com/Streets_of_Rogue_Wiki");
    }

    public void PressedDiscordButton()
    {
        Application.OpenURL("http://discord.gg/012u7sRDXlogIFqlb");
    }

    public void PressedTroubleshootingButton()
    {
        Application.OpenURL("https://streetsofrogue.tumblr.com/troubleshooting");
    }

    public void PressedSteamButton()
    {
        Application.OpenURL("http://store.steampowered.com/app/512900/");
    }

    public void PressedForumsButton()
    {
        Application.OpenURL("http://steamcommunity.com/app/512900/discussions/");
    }

    public void PressedGetSoundtrackButton()
    {
        Application.OpenURL("http://composer.example/");
    }

    public void PressedGetBetaButton()
    {
        Application.OpenURL("http://game-site.example/downloadsbeta.html");
    }
    
    public void PressedTempNotificationButton()
    {
        Application.OpenURL("https://steamcommunity.com/app/512900/discussions/0/1696046342852778210/");
    }

    /// <summary>
    /// The text-changed handlers do nothing unless gc.linuxVersion is set. Each one looks its field
    /// up by name on every call and writes back the result of gc.linuxFixString. The named object
    /// must exist while the handler can fire, or GetComponent is called on null.
    /// </summary>
    public void TextChangedHostName()
    {
        if (gc.linuxVersion)
        {
            GameObject.Find("HostNameField").GetComponent<InputField>().text = gc.linuxFixString(GameObject.Find("HostNameField").GetComponent<InputField>().text);
        }
    }

    public void TextChangedHostPlayerName()
    {
        if (gc.linuxVersion)
        {
            GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text = gc.linuxFixString(GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text);
        }
    }

    public void TextChangedHostPassword()
    {
        if (gc.linuxVersion)
        {
            GameObject.Find("HostPasswordField").GetComponent<InputField>().text = gc.linuxFixString(GameObject.Find("HostPasswordField").GetComponent<InputField>().text);
        }
    }

    public void TextChangedLANPlayerName()
    {
        if (gc.linuxVersion)
        {
            GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text = gc.linuxFixString(GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text);
        }
    }

    public void TextChangedPasswordEntry()
    {
        if (gc.linuxVersion)
        {
            GameObject.Find("PasswordEntryField").GetComponent<InputField>().text = gc.linuxFixString(GameObject.Find("PasswordEntryField").GetComponent<InputField>().text);
        }
    }

    public void TextChangedClientName()
    {
        if (gc.linuxVersion)
        {
            // Unlike the other handlers, this one searches under multiplayerJoinContent, not the
            // whole scene. It goes through the ClientPlayerNameButton child to reach the field.
            multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text = gc.linuxFixString(multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text);
        }
    }

    public void TextChangedCharacterName()
    {
        if (gc.linuxVersion)
        {
            GameObject.Find("CharacterNameField").GetComponent<InputField>().text = gc.linuxFixString(GameObject.Find("CharacterNameField").GetComponent<InputField>().text);
        }
    }

    public void TextChangedCharacterDescription()
    {
        if (gc.linuxVersion)
        {
            GameObject.Find("CharacterDescriptionField").GetComponent<InputField>().text = gc.linuxFixString(GameObject.Find("CharacterDescriptionField").GetComponent<InputField>().text);
        }
    }

    public void GamepadNavigation()
    {
        // The brightness swings 40 either side of selectionBoxBrightnessStart. Sin(6t) repeats
        // every 2π/6, about 1.05 seconds.
        selectionBoxBrightness = Mathf.Sin(6 * timePassed) * 40 + selectionBoxBrightnessStart;
        // Unscaled time keeps the pulse running while Time.timeScale is 0. The time is added
        // before the early return below, so the pulse never stalls.
        timePassed += Time.unscaledDeltaTime;

        // In demo mode, the feedback form, virtual keyboard and logo animation do not block
        // navigation.
        if (!gc.demoMode)
        {
            if (feedbackFormGo.activeSelf || accessingVirtualKeyboard || logoMenu.finishedAnimation == false)
            {
                return;
            }
        }

        // While either mapper is open, the flags are refreshed each frame. The window flags record
        // whether each mapper's canvas currently has a child named Window.
        if (controlMapper.isOpen || controlMapper2.isOpen)
        {
            controlMapperWasJustOpen = true;

            if (controlMapperCanvas.Find("Window") != null)
            {
                controlMapperWindowWasJustOpen = true;
            }
            else
            {
                controlMapperWindowWasJustOpen = false;
            }

            if (controlMapper2Canvas.Find("Window") != null)
            {
                controlMapper2WindowWasJustOpen = true;
            }
            else
            {
                controlMapper2WindowWasJustOpen = false;
            }
        }
        else
        {
            // This branch catches the first frame after both mappers close. It plays the close
            // sound, sets controlMapperJustClosed, and hides ControlSetup2 unless
            // firstGraphicsSelect is active. controlMapperJustClosed blocks stick and submit
            // handling for this frame only, and the last line of the method clears it.
            if (controlMapperWasJustOpen)
            {
                controlMapperJustClosed = true;
                gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");

                if (!firstGraphicsSelect.activeSelf)
                {
                    controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(false);
                }
            }

            controlMapperWasJustOpen = false;
        }

        // devCheat is true only on frames where the m, l and i keys are all held. It is recomputed
        // every frame.
        if (Input.GetKey("m") && Input.GetKey("l") && Input.GetKey("i"))
        {
            devCheat = true;
        }
        else
        {
            devCheat = false;
        }

        if (curScrollBar != null)
        {
            // One wheel notch moves the bar by 1/(entries − visible rows). In the join list that
            // is 1/(matchesGo.Count − 5): with 10 matches, each notch moves 0.2. In other menus it
            // is 1/(curNumChoices − 8): 12 choices gives 0.25 per notch.
            if (Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                if (multiplayerJoin.activeSelf)
                {
                    curScrollBar.value -= 30*1f / ((matchesGo.Count-5)*30);
                }
                else
                {
                    curScrollBar.value -= 40 * 1f / ((curNumChoices - 8) * 40);
                }
            }
            else if (Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                if (multiplayerJoin.activeSelf)
                {
                    curScrollBar.value += 30 * 1f / ((matchesGo.Count - 5) * 30);
                }
                else
                {
                    curScrollBar.value += 40 * 1f / ((curNumChoices - 8) * 40);
                }
            }
        }

        // This is true when character creation is open with an agent whose controllerType is
        // Gamepad. That lets the gamepad drive character creation even when gc.playerAgent uses
        // another controller.
        bool triedToNaviateCharCreationWithoutController = false;
        if (gc.mainGUI.openedCharacterCreation && gc.mainGUI.characterCreationScript.agent!=null && gc.mainGUI.characterCreationScript.agent.controllerType == "Gamepad")
        {
            triedToNaviateCharCreationWithoutController = true;
        }

        if (gc.playerAgent.controllerType == "Gamepad" || triedToNaviateCharCreationWithoutController)
        {


            // Stick and submit input is ignored while any of these hold: the screen blocker is
            // active, a mapper is open or just closed, genericJustClosed is set, or the black
            // screen blocks raycasts.
            if (!screenBlocker.activeSelf && !controlMapper.isOpen && !controlMapper2.isOpen && !controlMapperJustClosed && !genericJustClosed && !blackScreenCanvasGroup.blocksRaycasts) 
            {


                // Outside character creation this stays 0, so all four players can navigate.
                // Inside it, the value is the creating agent's isPlayer, and only that slot's
                // stick block runs. Slot 1 also runs when the value is 0.
                int playerIsMapping = 0;
                if (gc.mainGUI.openedCharacterCreation)
                {
                    playerIsMapping = gc.mainGUI.characterCreationScript.agent.isPlayer;
                }
                if (playerIsMapping == 0 || playerIsMapping == 1)
                {
                    // Slot n reads analogNEWSDir[n − 1] but clears its block through
                    // GetAnalogNEWS(n). While blockSelect is set, no move is made. The block is
                    // lifted on the first frame that slot reports "None".
                    if (!blockSelect)
                    {
                        if (gc.playerControl.analogNEWSDir[0] == "N")
                        {
                            SelectUp();
                        }
                        else if (gc.playerControl.analogNEWSDir[0] == "S")
                        {
                            SelectDown();
                        }
                        else if (gc.playerControl.analogNEWSDir[0] == "E")
                        {
                            SelectRight();
                        }
                        else if (gc.playerControl.analogNEWSDir[0] == "W")
                        {
                            SelectLeft();
                        }
                    }
                    else
                    {
                        if (gc.playerControl.GetAnalogNEWS(1) == "None")
                        {
                            blockSelect = false;
                        }
                    }
                }

                // Submit or MenuJJ from rewired player 0 works on the title screen too; players 1
                // to 3 are accepted only when titleScreen is false. In character creation, a press
                // counts only from the mapping player's slot (rewired index + 1), or from any slot
                // when playerIsMapping is 0.
                if ((gc.playerControl.rewiredPlayer[0].GetButtonDown("UISubmit") || gc.playerControl.rewiredPlayer[0].GetButtonDown("MenuJJ")) &&  (!gc.mainGUI.openedCharacterCreation || playerIsMapping == 0 || playerIsMapping == 1) || (!titleScreen && (gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit") || gc.playerControl.rewiredPlayer[1].GetButtonDown("MenuJJ")) && (!gc.mainGUI.openedCharacterCreation || playerIsMapping == 0 || playerIsMapping == 2)) || (!titleScreen && (gc.playerControl.rewiredPlayer[2].GetButtonDown("UISubmit") || gc.playerControl.rewiredPlayer[2].GetButtonDown("MenuJJ")) && (!gc.mainGUI.openedCharacterCreation || playerIsMapping == 0 || playerIsMapping == 3)) || (!titleScreen && (gc.playerControl.rewiredPlayer[3].GetButtonDown("UISubmit") || gc.playerControl.rewiredPlayer[3].GetButtonDown("MenuJJ")) && (!gc.mainGUI.openedCharacterCreation || playerIsMapping == 0 || playerIsMapping == 4)))
                {
                    SelectButton();
                }

                // The second, third and fourth slots repeat the first slot's logic with their own
                // block flags and indexes.
                if (playerIsMapping == 0 || playerIsMapping == 2)
                {
                    if (!blockSelect2)
                    {
                        if (gc.playerControl.analogNEWSDir[1] == "N")
                        {
                            SelectUp();
                        }
                        else if (gc.playerControl.analogNEWSDir[1] == "S")
                        {
                            SelectDown();
                        }
                        else if (gc.playerControl.analogNEWSDir[1] == "E")
                        {
                            SelectRight();
                        }
                        else if (gc.playerControl.analogNEWSDir[1] == "W")
                        {
                            SelectLeft();
                        }
                    }
                    else
                    {
                        if (gc.playerControl.GetAnalogNEWS(2) == "None")
                        {
                            blockSelect2 = false;
                        }
                    }
                }

                if (playerIsMapping == 0 || playerIsMapping == 3)
                {
                    if (!blockSelect3)
                    {
                        if (gc.playerControl.analogNEWSDir[2] == "N")
                        {
                            SelectUp();
                        }
                        else if (gc.playerControl.analogNEWSDir[2] == "S")
                        {
                            SelectDown();
                        }
                        else if (gc.playerControl.analogNEWSDir[2] == "E")
                        {
                            SelectRight();
                        }
                        else if (gc.playerControl.analogNEWSDir[2] == "W")
                        {
                            SelectLeft();
                        }
                    }
                    else
                    {
                        if (gc.playerControl.GetAnalogNEWS(3) == "None")
                        {
                            blockSelect3 = false;
                        }
                    }
                }

                if (playerIsMapping == 0 || playerIsMapping == 4)
                {
                    if (!blockSelect4)
                    {

                        if (gc.playerControl.analogNEWSDir[3] == "N")
                        {
                            SelectUp();
                        }
                        else if (gc.playerControl.analogNEWSDir[3] == "S")
                        {
                            SelectDown();
                        }
                        else if (gc.playerControl.analogNEWSDir[3] == "E")
                        {
                            SelectRight();
                        }
                        else if (gc.playerControl.analogNEWSDir[3] == "W")
                        {
                            SelectLeft();
                        }
                    }
                    else
                    {
                        if (gc.playerControl.GetAnalogNEWS(4) == "None")
                        {
                            blockSelect4 = false;
                        }
                    }
                }
            }


            // When the gamepad moves the selection to a new object, its instruction text is shown
            // through the mouse-over path. prevSelected is updated every frame in this branch, so
            // the text is sent once per change.
            if (prevSelected != curSelected && !controlMapper.isOpen && !controlMapper2.isOpen)
            {
                if (curSelected != null)
                {
                    MousedOverInstructionText(curSelected.name);
                }
            }
            prevSelected = curSelected;
        }

        // This is cleared on every call, even when the gamepad branch did not run. So the flag set
        // on the frame a mapper closes lasts for exactly that frame.
        controlMapperJustClosed = false;
    }
}
