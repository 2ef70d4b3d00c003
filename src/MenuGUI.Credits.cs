/*
 * Lays out the credits and game-browser panels a frame after they change, and runs a per-frame
 * input loop for the menus. The two credits coroutines size the scroll content from the text's
 * height and move the scrollbar. The heading coroutine widens each game-browser heading to fit its
 * label. The input loop runs while onMenu is true: Return confirms dialogs, Tab moves focus
 * between text fields, joystick button 0 acts on the controller-select screens, and menu or cancel
 * presses close the menu or pause the game. It keeps flags such as controlMapperWasJustOpen2 and
 * controlMapperJustClosed2 across frames.
 */
using Rewired.UI.ControlMapper;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Waits one frame, then reads the helper text's size. It stores that height in creditsSize,
	/// gives the content half the helper's width and height, and places the real text at a quarter
	/// of the helper's height. For a helper height of 4000, the content becomes 2000 tall and the
	/// text sits at y 1000. The helper text is then disabled.
	/// </summary>
	private IEnumerator CreditsReset2(Text creditsTextFake)
	{
		yield return null;
		creditsSize = creditsTextFake.GetComponent<RectTransform>().sizeDelta.y;
		Text creditsText = creditsMenuContent.transform.Find("CreditsText").GetComponent<Text>();
		creditsMenuContent.GetComponent<RectTransform>().sizeDelta = creditsTextFake.GetComponent<RectTransform>().sizeDelta / 2f;
		creditsText.rectTransform.localPosition = new Vector2(0f, creditsTextFake.GetComponent<RectTransform>().sizeDelta.y / 4f);
		creditsTextFake.enabled = false;
	}

	private IEnumerator CreditsReset()
	{
		// Waiting for end of frame lets the text's size from this frame be read, not a stale one.
		yield return new WaitForEndOfFrame();
		Text creditsText = creditsMenuContent.transform.Find("CreditsText").GetComponent<Text>();
		creditsMenuContent.GetComponent<RectTransform>().sizeDelta = creditsText.GetComponent<RectTransform>().sizeDelta / 2f;
		creditsText.rectTransform.localPosition = new Vector2(0f, creditsText.GetComponent<RectTransform>().sizeDelta.y / 4f);
		curScrollBar = creditsMenu.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		// The value is set again on each of the next two frames, so it holds through those frames
		// as well.
		curScrollBar.value = 1f;
		yield return null;
		curScrollBar.value = 1f;
		yield return null;
		curScrollBar.value = 1f;
	}

	private IEnumerator GameBrowserSpacedText(Transform gameBrowserHeadings)
	{
		// Each heading gets half its label's width plus 20, and keeps its height; a 300-wide label
		// gives a 170-wide heading.
		yield return null;
		string[] headingNames =
		{
			"PasswordProtectedHeading",
			"NumPlayersHeading",
			"GameNameHeading",
			"HostNameHeading",
			"LevelNameHeading",
			"MutatorsHeading",
			"VersionNumHeading"
		};
		foreach (string headingName in headingNames)
		{
			RectTransform heading = gameBrowserHeadings.Find(headingName).GetComponent<RectTransform>();
			float textWidth = heading.transform.Find("Text").GetComponent<RectTransform>().sizeDelta.x;
			heading.sizeDelta = new Vector2(textWidth * 0.5f + 20f, heading.sizeDelta.y);
		}
	}

	private IEnumerator CheckForJoystickInput()
	{
		// The first pass skips all handling and only clears flags, so a press on the frame the
		// coroutine starts is ignored.
		bool firstFrame = true;
		while (onMenu)
		{
			if (!firstFrame)
			{
				// While either control mapper is open, this is flagged. On the first frame after
				// both close, the close sound plays, ControlSetup2 is hidden unless
				// firstGraphicsSelect is active, and joysticks are reassigned.
				if (controlMapper.isOpen || controlMapper2.isOpen)
				{
					controlMapperWasJustOpen2 = true;
				}
				else
				{
					if (controlMapperWasJustOpen2)
					{
						// This stays true only for the current pass, because it is cleared at the
						// end. That stops the press that closed the mapper from also closing the
						// menu below.
						controlMapperJustClosed2 = true;
						gc.audioHandler.PlayMust(gc.playerAgent, "CloseMenu");
						if (!firstGraphicsSelect.activeSelf)
						{
							controlSetup.transform.Find("ControlSetup2").gameObject.SetActive(false);
						}
						SetJoystickAssignments();
					}
					controlMapperWasJustOpen2 = false;
				}

				if (notification.activeSelf && Input.GetKeyDown(KeyCode.Return))
				{
					PressedOKButton();
				}

				// Text-field Return and Tab handling is skipped in demo mode.
				if (!gc.demoMode)
				{
					if (passwordEntry.activeSelf && Input.GetKeyDown(KeyCode.Return))
					{
						PressedSubmitPasswordButtonA();
					}

					// Tab moves focus from name to channel to OAuth; on the last field it only
					// removes focus.
					if (settingsTwitch.activeSelf && Input.GetKeyDown(KeyCode.Tab))
					{
						if (GameObject.Find("TwitchNameField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("TwitchChannelField").GetComponent<InputField>().ActivateInputField();
						}
						else if (GameObject.Find("TwitchChannelField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("TwitchOAuthField").GetComponent<InputField>().ActivateInputField();
						}
						else if (GameObject.Find("TwitchOAuthField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("TwitchOAuthField").GetComponent<InputField>().DeactivateInputField();
						}
					}

					if (multiplayerHost.activeSelf && Input.GetKeyDown(KeyCode.Tab))
					{
						if (GameObject.Find("HostNameField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("HostPlayerNameField").GetComponent<InputField>().ActivateInputField();
						}
						else if (GameObject.Find("HostPlayerNameField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("HostPasswordField").GetComponent<InputField>().ActivateInputField();
						}
						else if (GameObject.Find("HostPasswordField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("HostPasswordField").GetComponent<InputField>().DeactivateInputField();
						}
					}

					// The join screen has one field here, so Tab just removes its focus.
					if (multiplayerJoin.activeSelf && Input.GetKeyDown(KeyCode.Tab))
					{
						InputField clientPlayerNameField = multiplayerJoinContent.transform.Find("ClientPlayerNameButton").Find("ClientPlayerNameField").GetComponent<InputField>();
						if (clientPlayerNameField.isFocused)
						{
							clientPlayerNameField.DeactivateInputField();
						}
					}

					// Tab walks the four LAN fields in order and removes focus after the client
					// port.
					if (multiplayerLAN.activeSelf && Input.GetKeyDown(KeyCode.Tab))
					{
						if (GameObject.Find("LANPlayerNameField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("LANHostPortField").GetComponent<InputField>().ActivateInputField();
						}
						else if (GameObject.Find("LANHostPortField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("LANClientAddressField").GetComponent<InputField>().ActivateInputField();
						}
						else if (GameObject.Find("LANClientAddressField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("LANClientPortField").GetComponent<InputField>().ActivateInputField();
						}
						else if (GameObject.Find("LANClientPortField").GetComponent<InputField>().isFocused)
						{
							GameObject.Find("LANClientPortField").GetComponent<InputField>().DeactivateInputField();
						}
					}
				}

				// Unlike firstControllerSelect, these two objects are checked for null before
				// activeSelf is read.
				bool controllerSelectConsoleOpen = firstControllerSelectConsole != null && firstControllerSelectConsole.activeSelf;
				bool pressInteractConsoleOpen = pressInteractConsole != null && pressInteractConsole.activeSelf;

				// Only the first matching branch runs each frame, and button 0 on joysticks 1 to 4
				// counts.
				if (firstControllerSelect.activeSelf)
				{
					if (Input.GetKeyDown("joystick 1 button 0") || Input.GetKeyDown("joystick 2 button 0") ||
						Input.GetKeyDown("joystick 3 button 0") || Input.GetKeyDown("joystick 4 button 0"))
					{
						PressedFirstControllerSelectGamepad();
					}
				}
				else if (controllerSelectConsoleOpen)
				{
					if (Input.GetKeyDown("joystick 1 button 0") || Input.GetKeyDown("joystick 2 button 0") ||
						Input.GetKeyDown("joystick 3 button 0") || Input.GetKeyDown("joystick 4 button 0"))
					{
						PressedFirstControllerSelectConsole();
					}
				}
				else if (pressInteractConsoleOpen)
				{
					// The prompt's text and image use selectionBoxBrightness as their alpha while
					// waiting for button 0.
					pressInteractConsoleText.color = new Color32(255, 255, 255, (byte)gc.menuGUI.selectionBoxBrightness);
					pressInteractConsoleImage.color = new Color32(255, 255, 255, (byte)gc.menuGUI.selectionBoxBrightness);
					if (Input.GetKeyDown("joystick 1 button 0") || Input.GetKeyDown("joystick 2 button 0") ||
						Input.GetKeyDown("joystick 3 button 0") || Input.GetKeyDown("joystick 4 button 0"))
					{
						logoMenu.FinishAnimationConsole();
					}
				}
				else if ((Input.GetButtonDown("Menu") && !controlMapper.isOpen && !controlMapper2.isOpen && !controlMapperJustClosed2) ||
					((gc.playerControl.rewiredPlayer[0].GetButtonDown("UICancel") ||
					  (!titleScreen && gc.playerControl.rewiredPlayer[1].GetButtonDown("UICancel")) ||
					  (!titleScreen && gc.playerControl.rewiredPlayer[2].GetButtonDown("UICancel")) ||
					  (!titleScreen && gc.playerControl.rewiredPlayer[3].GetButtonDown("UICancel"))) &&
					 gc.playerAgent.controllerType == "Gamepad" && !controlMapperWindowWasJustOpen && !controlMapper2WindowWasJustOpen && !controlMapperJustClosed2) ||
					((gc.playerControl.rewiredPlayer[1].GetButtonDown("MenuJJ") ||
					  gc.playerControl.rewiredPlayer[2].GetButtonDown("MenuJJ") ||
					  gc.playerControl.rewiredPlayer[3].GetButtonDown("MenuJJ")) &&
					 gc.playerAgent.controllerType == "Keyboard" && !settings.activeSelf))
				{
					// Reached on Menu with no mapper open, or on UICancel from player 0 (players 1
					// to 3 too off the title screen) when gamepad-controlled, or on MenuJJ from
					// players 1 to 3 when keyboard-controlled with settings hidden. A press just
					// after leaving a Twitch field, while the virtual keyboard is up, or while the
					// black screen blocks raycasts is ignored.
					if (!stoppedModifyingTwitchField && !accessingVirtualKeyboard && !blackScreenCanvasGroup.blocksRaycasts)
					{
						// If already paused, in multiplayer, or no game started, the current menu
						// closes; otherwise single-player play is paused.
						if (Time.timeScale == 0f || gc.multiplayerMode || !gc.sessionDataBig.startedGame)
						{
							CloseCurrentMenu();
						}
						else if (!gc.multiplayerMode && gc.sessionDataBig.startedGame)
						{
							gc.SetTimeScaleZero();
						}
					}
				}

				gc.mainGUI.CheckMouseOver();
				controlMapperJustClosed2 = false;
			}

			firstFrame = false;
			// Cleared every pass, so this flag blocks menu closing for at most the frame it was
			// set in.
			stoppedModifyingTwitchField = false;
			yield return null;
		}
	}
}
