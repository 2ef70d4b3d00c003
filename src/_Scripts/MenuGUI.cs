/*
 * Drives the main menu's localized text and its online status banners for this partial MenuGUI
 * class. SetupMenuText schedules SetupMenuText2 to run now and again one frame later;
 * SetupMenuText2 fills the titles from gc.nameDB and picks the credits font and layout by
 * language. Start reads flags and cached results in gc.sessionDataBig to decide whether to fetch
 * the dev build and devlog over HTTP or to show stored results. The fetch coroutines write their
 * outcome back to sessionDataBig and call the Display methods, which set the banner text and
 * buttons. SetInstructionText switches the instruction lines between keyboard and controller
 * layouts.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class MenuGUI : MonoBehaviour
{
	public void SetupMenuText()
	{

		// The coroutine is started on gc, so it is owned by the game controller's component rather
		// than by this menu.
		gc.StartCoroutine(SetTextLate());
	}

	public void SetupMenuText2()
	{
		// In demo mode these menu titles are left untouched; only the settings titles and the
		// credits below are updated.
		if (!gc.demoMode)
		{
			// Each lookup uses transform.Find with a child name, which returns null if that child
			// is renamed or missing; the GetComponent call then throws a NullReferenceException.
			// Section titles are wrapped as "- Title -".
			gameStartMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("GameStartMenu", "Interface") + " -";
			dailyRunScreen.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("DailyRun", "Interface") + " -";
			creditsMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("CreditsMenu", "Interface") + " -";
			multiplayerMenu.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("MultiplayerMenu", "Interface") + " -";
			multiplayerHost.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("MultiplayerHost", "Interface") + " -";
			multiplayerJoin.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("MultiplayerJoin", "Interface") + " -";
			multiplayerLAN.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("MultiplayerLAN", "Interface") + " -";
			multiplayerSettings.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("MultiplayerSettings", "Interface") + " -";
			firstSaveNotification.transform.Find("Text1").GetComponent<Text>().text = gc.nameDB.GetName("FirstSaveNotification", "Interface");
			firstControllerSelect.transform.Find("Text1").GetComponent<Text>().text = gc.nameDB.GetName("FirstControllerSelect", "Interface");
			firstLanguageSelect.transform.Find("Text1").GetComponent<Text>().text = gc.nameDB.GetName("FirstLanguageSelect", "Interface");
			soundtrackButton.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("GetSoundtrack", "Interface");
			pressInteractConsole.transform.Find("PressInteractConsoleText").GetComponent<Text>().text = gc.nameDB.GetName("StatsInstr1", "Interface");
			controlSetup.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("ControlSetup", "Interface") + " -";
		}

		settings.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("Settings", "Interface") + " -";
		settingsGraphics.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("Graphics", "Interface") + " -";
		settingsAudio.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("Audio", "Interface") + " -";
		settingsGameplay.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("Gameplay", "Interface") + " -";
		settingsLanguages.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("Languages", "Interface") + " -";
		settingsTwitch.transform.Find("TitleText").GetComponent<Text>().text = "- " + gc.nameDB.GetName("Twitch", "Interface") + " -";

		// This branch applies to Simplified Chinese, Korean, or when specialCharacterSizeFitting
		// is set. It swaps in aansaFont, moves the titles, and puts a blank line between each
		// heading and its credit.
		if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.gameLanguage == "koreana" || gc.sessionDataBig.specialCharacterSizeFitting)
		{
			creditsTitle2.GetComponent<Text>().font = gc.aansaFont;
			creditsTitle3.GetComponent<Text>().font = gc.aansaFont;
			creditsTitle4.GetComponent<Text>().font = gc.aansaFont;
			creditsTitle5.GetComponent<Text>().font = gc.aansaFont;
			creditsTitle6.GetComponent<Text>().font = gc.aansaFont;

			// Titles are stacked 120 units apart (-40, -160, -280, -400), all using
			// creditsTitle2's x position; creditsTitle6 keeps its position.
			creditsTitle2.transform.localPosition = new Vector2(creditsTitle2.transform.localPosition.x, -40f);
			creditsTitle3.transform.localPosition = new Vector2(creditsTitle2.transform.localPosition.x, -160f);
			creditsTitle4.transform.localPosition = new Vector2(creditsTitle2.transform.localPosition.x, -280f);
			creditsTitle5.transform.localPosition = new Vector2(creditsTitle2.transform.localPosition.x, -400f);

			// In the chineseVersion case the credits leave out the orange contact line that the
			// other branches append.
			if (gc.chineseVersion)
			{
				if (gc.consoleVersion)
				{
					creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\n\nAlex Morgan";
					creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\n\nSam Carter";
					creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\n\nJordan Blake";
					creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\n\nPorting Studio";
					creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
				}
				else
				{
					creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\n\nAlex Morgan";
					creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\n\nSam Carter";
					creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\n\nJordan Blake";
					creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\n\nPorting Studio";
					creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
				}
			}
			else
			{
				if (gc.consoleVersion)
				{
					creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\n\nAlex Morgan\n<color=orange>@lead_dev</color>";
					creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\n\nSam Carter\n<color=orange>audio-studio.example</color>";
					creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\n\nJordan Blake\n<color=orange>@pixel_artist</color>";
					creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\n\nPorting Studio";
					creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
				}
				else
				{
					creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\n\nAlex Morgan\n<color=orange>@lead_dev</color>";
					creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\n\nSam Carter\n<color=orange>audio-studio.example</color>";
					creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\n\nJordan Blake\n<color=orange>@pixel_artist</color>";
					creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\n\nPorting Studio";
					creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
				}
			}
		}
		else
		{
			// When the language branch is not taken, the credits use a single newline between
			// heading and name. In demo mode the credits text is not set at all.
			if (!gc.demoMode)
			{
				creditsTitle2.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("GameDevelopment", "Interface") + "</color>\nAlex Morgan\n<color=orange>@lead_dev</color>";
				creditsTitle3.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("MusicAndSoundDesign", "Interface") + "</color>\nSam Carter\n<color=orange>audio-studio.example</color>";
				creditsTitle4.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("EnvironmentalArt", "Interface") + "</color>\nJordan Blake\n<color=orange>@pixel_artist</color>";
				creditsTitle5.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("ConsoleDevelopment", "Interface") + "</color>\nPorting Studio";
				creditsTitle6.GetComponent<Text>().text = "<color=yellow>" + gc.nameDB.GetName("PublishedBy", "Interface") + "</color>";
			}
		}
	}

	private IEnumerator SetTextLate()
	{
		// The text is applied immediately and then applied again after one frame.
		SetupMenuText2();
		yield return null;
		SetupMenuText2();
	}

	private void Awake()
	{
		// gc is set in Awake, so it is ready before Start and before any other method or coroutine
		// here reads it.
		gc = GameController.gameController;
	}

	private void Start()
	{
		// The dev build is fetched only for the non-demo, non-console free version, and only while
		// no result is cached. A cached "xx" means the last check matched the running build; any
		// other non-empty value is the dev build string to show. If the value is empty and the
		// fetch conditions fail, the dev build banner is left unchanged.
		if (!gc.demoMode && gc.freeVersion && gc.sessionDataBig.checkedNewBuildBeta == string.Empty && !gc.consoleVersion)
		{
			StartCoroutine(GetNewBuildBeta());
		}
		else if (gc.sessionDataBig.checkedNewBuildBeta == "xx")
		{
			DisplayNoNewBuildBeta();
		}
		else if (gc.sessionDataBig.checkedNewBuildBeta != string.Empty)
		{
			DisplayNewBuildBeta();
		}

		// The devlog is fetched only for the non-demo, non-console paid version, and only while no
		// devlog text is cached; once cached, it is redisplayed without a request.
		if (!gc.demoMode && !gc.freeVersion && gc.sessionDataBig.latestDevlog == string.Empty && !gc.consoleVersion)
		{
			StartCoroutine(GetLatestDevlog());
		}
		else if (gc.sessionDataBig.latestDevlog != string.Empty)
		{
			DisplayLatestDevlog();
		}

		// In the free version the stable version banner text is cleared.
		if (gc.freeVersion)
		{
			DisplayNoNewBuild();
		}

		if (gc.sessionDataBig.usingSteam)
		{
			// The Steam callback is kept in a field so OnGamepadTextInputDismissed keeps receiving
			// dismissal events for as long as this component holds it.
			gamepadTextInputDismissed = Steamworks.Callback<Steamworks.GamepadTextInputDismissed_t>.Create(OnGamepadTextInputDismissed);
		}
	}

	private IEnumerator StartDemoInitial()
	{
		// PressedStartGame(1) is called after waiting one frame.
		yield return null;
		PressedStartGame(1);
	}

	private IEnumerator GetNewBuild()
	{
		Text ctaText = websiteCTA.transform.Find("CTAtext").GetComponent<Text>();
		// The banner shows this status text until the request completes.
		ctaText.text = "Checking for new versions...";

		WWW www = new WWW("http://game-updates.example/currentBuild.html");
		WWW wwwBeta = new WWW("http://game-updates.example/currentBuildBeta.html");
		yield return www;

		// On a request error nothing is cached, so checkedNewBuild keeps its previous value.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
			ctaText.text = "Error retrieving version info";
		}
		else if (!gc.betaBranch && www.text == gc.version)
		{
			DisplayNoNewBuild();
			gc.sessionDataBig.checkedNewBuild = 1;
		}
		else if (gc.betaBranch && gc.version.Contains(www.text))
		{
			DisplayNoNewBuild();
			gc.sessionDataBig.checkedNewBuild = 1;
		}
		else
		{
			DisplayNewBuild();
			// The value 2 records that a newer stable build was found; DisplayLatestDevlog checks
			// for it and then keeps the devlog button hidden.
			gc.sessionDataBig.checkedNewBuild = 2;
		}
	}

	private IEnumerator GetNewBuildBeta()
	{
		Text ctaText = websiteCTABeta.transform.Find("CTAtext").GetComponent<Text>();
		ctaText.text = "Checking for new dev builds...";
		WWW www = new WWW("http://game-updates.example/currentBuildBeta.html");

		yield return www;

		// On error checkedNewBuildBeta stays empty, so the next Start will request it again.
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
			ctaText.text = "Error retrieving dev build info";
		}
		else if (gc.betaBranch && www.text == gc.version)
		{
			DisplayNoNewBuildBeta();
			gc.sessionDataBig.checkedNewBuildBeta = "xx";
		}
		else
		{
			// The server text is cached before the Display call because DisplayNewBuildBeta reads
			// it from sessionDataBig. An empty reply leaves the cache empty, so the next Start
			// fetches again.
			gc.sessionDataBig.checkedNewBuildBeta = www.text;
			DisplayNewBuildBeta();
		}
	}

	public void DisplayNoNewBuild()
	{
		if (gc.freeVersion)
		{
			websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = string.Empty;
		}
		else if (!gc.betaBranch)
		{
			websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "Your version is up-to-date";
		}
		else
		{
			websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "No new stable versions available";
		}
	}

	public void DisplayNewBuild()
	{
		if (!gc.betaBranch)
		{
			websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "New version available!";
		}
		else
		{
			websiteCTA.transform.Find("CTAtext").GetComponent<Text>().text = "New stable version available!";
		}
		// The download button is shown and the devlog button hidden together, so only one of the
		// two appears on screen.
		websiteCTA.transform.Find("DownloadButton").gameObject.SetActive(true);
		latestDevlogButton.gameObject.SetActive(false);
	}

	public void DisplayNoNewBuildBeta()
	{
		websiteCTABeta.transform.Find("CTAtext").GetComponent<Text>().text = "No new dev builds available";
	}

	public void DisplayNewBuildBeta()
	{
		// The cached server text is shown on the line below the label.
		websiteCTABeta.transform.Find("CTAtext").GetComponent<Text>().text = "Current Dev Build:\n" + gc.sessionDataBig.checkedNewBuildBeta;
		websiteCTABeta.transform.Find("DownloadBetaButton").gameObject.SetActive(true);
	}

	private IEnumerator GetLatestDevlog()
	{
		WWW www = new WWW("http://game-updates.example/currentDevlog.html");

		yield return www;

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
		}
		else if (www.text.Contains("*"))
		{
			string text = string.Empty;
			foreach(char c in www.text)
			{
				if (c != '*')
				{
					text += c;
				}
			}

			// The cleaned text is cached so that later Start calls show it without a request.
			gc.sessionDataBig.latestDevlog = text;
			DisplayLatestDevlog();
		}
	}

	public void DisplayLatestDevlog()
	{
		// The devlog button is shown only while checkedNewBuild is not 2, so it never overrides a
		// pending stable build notice.
		if (gc.sessionDataBig.checkedNewBuild != 2)
		{
			latestDevlogButton.gameObject.SetActive(true);
			latestDevlogButton.transform.Find("Text").GetComponent<Text>().text = "Devlog Updated " + gc.sessionDataBig.latestDevlog;
		}
	}

	public void SetInstructionText()
	{
		// The button icons are assigned in both layouts; for keyboard they are then hidden.
		mainInstructionTextImage1.sprite = gc.playerControl.buttonA;
		mainInstructionTextImage2.sprite = gc.playerControl.buttonB;

		// The keyboard layout uses two text lines with no icons; every other controller type uses
		// the three-line icon layout.
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			mainInstructionText1.text = gc.nameDB.GetName("MainMenuInstr1", "Interface");
			mainInstructionText2.text = gc.nameDB.GetName("MainMenuInstr2", "Interface");
			mainInstructionText3.text = string.Empty;

			mainInstructionTextImage1.gameObject.SetActive(false);
			mainInstructionTextImage2.gameObject.SetActive(false);
			mainInstructionTextImage3.gameObject.SetActive(false);
			mainInstructionText.gameObject.SetActive(false);
		}
		else
		{
			mainInstructionText.gameObject.SetActive(true);
			mainInstructionText1.text = gc.nameDB.GetName("MainMenuInstr3", "Interface");
			mainInstructionText2.text = gc.nameDB.GetName("MainMenuInstr4", "Interface");
			mainInstructionText3.text = gc.nameDB.GetName("MainMenuInstr5", "Interface");

			Vector3 mainInstTextPos1 = mainInstructionText1.rectTransform.localPosition;
			Vector3 mainInstTextPos2 = mainInstructionText2.rectTransform.localPosition;
			Vector3 mainInstTextPos3 = mainInstructionText3.rectTransform.localPosition;
			// The controller layout moves the three lines to x = -100 and keeps their y and z
			// positions.
			mainInstructionText1.rectTransform.localPosition = new Vector3(-100f, mainInstTextPos1.y, mainInstTextPos1.z);
			mainInstructionText2.rectTransform.localPosition = new Vector3(-100f, mainInstTextPos2.y, mainInstTextPos2.z);
			mainInstructionText3.rectTransform.localPosition = new Vector3(-100f, mainInstTextPos3.y, mainInstTextPos3.z);

			mainInstructionTextImage1.gameObject.SetActive(true);
			mainInstructionTextImage2.gameObject.SetActive(true);
			// The third line is given text, but its Text and Image components are disabled, so it
			// is not drawn.
			mainInstructionText3.enabled = false;
			mainInstructionTextImage3.enabled = false;
		}
	}
}
