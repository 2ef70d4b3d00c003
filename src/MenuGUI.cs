/*
 * Builds the multiplayer game browser and drives the multiplayer and settings submenus. Matches
 * come from three sources: UNET snapshots, Steam lobby ids and console lobby ids. Each source has
 * a method that instantiates a listing prefab, reduces the match data to plain strings and passes
 * them to ListIndividualMatch, which places the row and fills in its text. The submenus share one
 * pattern. Open activates a panel, points instructionText at its InstructionText, clears
 * mouseEnteredSlot on the old curSelected and selects the panel's first button. Close usually
 * saves settings outside debug mode, deactivates the panel, clears mouseEnteredSlot on its
 * children and returns curSelected to the button that opened it.
 */
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking.Match;

public partial class MenuGUI : MonoBehaviour
{

	// Get Components


	// GameObjects





















	public void ListMatchesSteam(List<CSteamID> matchesSteam)
	{
		Debug.Log("Listing Matches (Steam)...");

		RectTransform content = gameBrowserContent.GetComponent<RectTransform>();

		// A null list and an empty list are handled the same way: both show the localized "no
		// games found" message.
		if (matchesSteam == null || matchesSteam.Count == 0)
		{
			gameBrowserMessage.text = gc.nameDB.GetName("NoGamesFound", "Interface");
		}
		else
		{
			gameBrowserMessage.text = string.Empty;

			for (int i = 0; i < matchesSteam.Count; i++)
			{
			}

			try
			{
				// The try only catches exceptions thrown while the coroutine is being started.
				// Anything that fails in a later frame of SetGameListingScrolling is not caught
				// here.
				StartCoroutine(SetGameListingScrolling(true));
			}
			catch
			{
				Debug.LogError("Error doing list scrolling");
			}
		}
	}

	/// <summary>
	/// Builds one row from a UNET match snapshot. The UNET format carries no port, so
	/// ListIndividualMatch receives an empty port, and the level and mutator columns are always
	/// "-".
	/// </summary>
	public void ListIndividualMatchUnet(MatchInfoSnapshot myMatch, int i)
	{
		GameObject gameListingInstance = Instantiate(gameListingPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));
		gameListingInstance.GetComponent<MenuButtonHelper>().myMatch = myMatch;

		// Set default dummy variables
		string name = string.Empty;
		string hostName = string.Empty;
		string password = string.Empty;
		// Player counts come straight from the snapshot fields, not from the packed name string.
		string curSize = myMatch.currentSize.ToString();
		string maxSize = myMatch.maxSize.ToString();

		string levelName = string.Empty;
		string mutatorName = string.Empty;
		string versionNum = string.Empty;

		// Convert the Unet Match Data to a string.
		try
		{
			// The match name is a combined string of all the settings, separated by '^'
			string[] nameStringArr = myMatch.name.Split('^');
			// The snapshot name packs the fields in this order: name, host, version, and then a
			// password when isPrivate is set. For example, "GameA^HostA^V" gives name GameA, host
			// HostA and version V.
			name = nameStringArr[0];
			hostName = nameStringArr[1];
			// This format has no level or mutator data, so both columns show a dash.
			levelName = "-";
			mutatorName = "-";
			versionNum = nameStringArr[2];

			if (myMatch.isPrivate)
			{
				password = nameStringArr[3];
			}
		}
		catch
		{
			// If the name has too few parts, the fields assigned before the exception keep their
			// values. For example, "GameA^HostA" fills name and host and sets both dashes, but
			// leaves the version empty.
			Debug.Log("NOPE");
		}
		// An empty password makes the row show the localized No in its password column.
		ListIndividualMatch(gameListingInstance, i, string.Empty, name, hostName, password, curSize, maxSize, levelName, mutatorName, versionNum);
	}

	/// <summary>
	/// Builds one row from a Steam lobby, reading every column as a lobby metadata string looked up
	/// by key.
	/// </summary>
	public void ListIndividualMatchSteam(CSteamID myMatch, int i)
	{
		GameObject gameListingInstance = Instantiate(gameListingPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));
		// The lobby id is stored on the row's helper next to the password and port that
		// ListIndividualMatch adds later.
		gameListingInstance.GetComponent<MenuButtonHelper>().myMatchSteam = myMatch;

		string roomPort = SteamMatchmaking.GetLobbyData(myMatch, "port");
		string name = SteamMatchmaking.GetLobbyData(myMatch, "name");
		string hostName = SteamMatchmaking.GetLobbyData(myMatch, "hostName");
		string password = SteamMatchmaking.GetLobbyData(myMatch, "password");
		string curSize = SteamMatchmaking.GetLobbyData(myMatch, "curPlayers");
		string maxSize = SteamMatchmaking.GetLobbyData(myMatch, "maxPlayers");
		string levelName = SteamMatchmaking.GetLobbyData(myMatch, "levelName");

		bool displayPing = false;
		if (displayPing)
		{
			Debug.Log(SteamMatchmaking.GetLobbyData(myMatch, "ping"));
		}

		// A level value of "0" is replaced with the localized Home name. Any other value is shown
		// as it is.
		if (levelName == "0")
		{
			levelName = gc.nameDB.GetName("Home", "Interface");
		}

		// The mutator column summarises up to two challenge names. With none set it shows "-",
		// with one it shows "A", with two "A, B", and when a third exists "A, B...". Only mutator1
		// to mutator3 are checked, and each is checked only if the one before it is set.
		string mutatorName = "-";

		if (SteamMatchmaking.GetLobbyData(myMatch, "mutator1") != string.Empty)
		{
			mutatorName = gc.unlocks.GetChallengeName(SteamMatchmaking.GetLobbyData(myMatch, "mutator1"));
			if (SteamMatchmaking.GetLobbyData(myMatch, "mutator2") != string.Empty)
			{
				mutatorName += ", " + gc.unlocks.GetChallengeName(SteamMatchmaking.GetLobbyData(myMatch, "mutator2"));
				if (SteamMatchmaking.GetLobbyData(myMatch, "mutator3") != string.Empty)
				{
					mutatorName += "...";
				}
			}
		}

		string versionNum = SteamMatchmaking.GetLobbyData(myMatch, "version");

		ListIndividualMatch(gameListingInstance, i, roomPort, name, hostName, password, curSize, maxSize, levelName, mutatorName, versionNum);

		try
		{
			// Unlike the UNET path, the Steam path resets the scrollbar after every row it adds.
			StartCoroutine(SetGameListingScrolling(true));
		}
		catch
		{
			Debug.LogError("Error doing list scrolling");
		}
	}

	/// <summary>
	/// The console counterpart of ListIndividualMatchSteam. It reads the same keys through
	/// gc.consoleFunctions, using an integer lobby id instead of a CSteamID.
	/// </summary>
	public void ListIndividualMatchConsole(int myMatchID, int i)
	{
		GameObject gameListingInstance = Instantiate(gameListingPrefab, Vector3.zero, Quaternion.Euler(0, 0, 0));

		// The integer id is kept on the row's helper in the same way the Steam path keeps its
		// CSteamID.
		gameListingInstance.GetComponent<MenuButtonHelper>().myMatchConsoleID = myMatchID;

		string roomPort = gc.consoleFunctions.GetLobbyData(myMatchID, "port");
		string name = gc.consoleFunctions.GetLobbyData(myMatchID, "name");
		string hostName = gc.consoleFunctions.GetLobbyData(myMatchID, "hostName");
		string password = gc.consoleFunctions.GetLobbyData(myMatchID, "password");
		string curSize = gc.consoleFunctions.GetLobbyData(myMatchID, "curPlayers");
		string maxSize = gc.consoleFunctions.GetLobbyData(myMatchID, "maxPlayers");
		string levelName = gc.consoleFunctions.GetLobbyData(myMatchID, "levelName");

		// The same "0" to Home substitution as the Steam path.
		if (levelName == "0")
		{
			levelName = gc.nameDB.GetName("Home", "Interface");
		}

		string mutatorName = "-";

		// The same mutator summary rules as the Steam path: "-", "A", "A, B" or "A, B...".
		if (gc.consoleFunctions.GetLobbyData(myMatchID, "mutator1") != string.Empty)
		{
			mutatorName = gc.unlocks.GetChallengeName(gc.consoleFunctions.GetLobbyData(myMatchID, "mutator1"));
			if (gc.consoleFunctions.GetLobbyData(myMatchID, "mutator2") != string.Empty)
			{
				mutatorName += ", " + gc.unlocks.GetChallengeName(gc.consoleFunctions.GetLobbyData(myMatchID, "mutator2"));
				if (gc.consoleFunctions.GetLobbyData(myMatchID, "mutator3") != string.Empty)
				{
					mutatorName += "...";
				}
			}
		}

		string versionNum = gc.consoleFunctions.GetLobbyData(myMatchID, "version");

		ListIndividualMatch(gameListingInstance, i, roomPort, name, hostName, password, curSize, maxSize, levelName, mutatorName, versionNum);

		try
		{
			StartCoroutine(SetGameListingScrolling(true));
		}
		catch
		{
			Debug.LogError("Error doing list scrolling");
		}
	}

	/// <summary>
	/// Shared by all three sources. It places the row in the browser content, records it in
	/// matchesGo and matchHelpers, fills its text children and stores the password and port on its
	/// helper.
	/// </summary>
	public void ListIndividualMatch(GameObject gameListingInstance, int i, string myPort, string myGameName, string myHostName, string myPassword, string myCurrentSize, string myMaxSize, string myLevelName, string myMutators, string myVersionNum)
	{
		RectTransform content = gameBrowserContent.GetComponent<RectTransform>();

		// SetParent keeps the world position, which can change the local scale. The scale is reset
		// to one right after parenting.
		gameListingInstance.transform.SetParent(gameBrowserContent.transform);
		RectTransform rect = gameListingInstance.GetComponent<RectTransform>();
		rect.localScale = Vector3.one;

		// Rows are 60 units apart, measured down from matchListingYOffset. Row 0 sits at the
		// offset, row 2 sits 120 below it, and every row is shifted 20 to the left.
		rect.localPosition = new Vector2(-20, i * -60 + matchListingYOffset);

		// Anchoring at top-center makes the local position count down from the top edge of the
		// content.
		rect.anchorMax = new Vector2(0.5f, 1);
		rect.anchorMin = new Vector2(0.5f, 1);

		gameListingInstance.name = "GameListing" + i;



		// The two lists grow together, so the same index refers to the same row in both.
		matchesGo.Add(gameListingInstance);
		matchHelpers.Add(gameListingInstance.GetComponent<MenuButtonHelper>());


		// Get the different text children in the prefab
		Text password = gameListingInstance.transform.Find("PasswordProtected").GetComponent<Text>();
		// The prefab must contain all seven named children, PasswordProtected included. If one is
		// missing, Find returns null and the GetComponent call throws.
		Text numPlayers = gameListingInstance.transform.Find("NumPlayers").GetComponent<Text>();
		Text gameName = gameListingInstance.transform.Find("GameName").GetComponent<Text>();
		Text hostName = gameListingInstance.transform.Find("HostName").GetComponent<Text>();
		Text levelName = gameListingInstance.transform.Find("LevelName").GetComponent<Text>();
		Text mutatorName = gameListingInstance.transform.Find("MutatorName").GetComponent<Text>();
		Text versionNum = gameListingInstance.transform.Find("VersionNum").GetComponent<Text>();



		// The content height follows the latest row index as (i + 1) * 60 + 10. Row 0 gives 70 and
		// row 4 gives 310, so rows must be added in rising order for the final height to fit all
		// of them. The width stays as it is.
		content.sizeDelta = new Vector2(content.rect.width, (i + 1) * 60 + 10);

		// Any non-empty password, whatever it holds, shows the localized Yes.
		if (myPassword != string.Empty)
		{
			password.text = gc.nameDB.GetName("YesButton", "Interface");
		}
		else
		{
			password.text = gc.nameDB.GetName("NoButton", "Interface");
		}
		// Shown as current over maximum, for example "3/8".
		numPlayers.text = myCurrentSize + "/" + myMaxSize;
		gameName.text = myGameName;
		hostName.text = myHostName;
		levelName.text = myLevelName;
		mutatorName.text = myMutators;
		versionNum.text = myVersionNum;

		gameListingInstance.GetComponent<MenuButtonHelper>().myMatchPassword = myPassword;
		gameListingInstance.GetComponent<MenuButtonHelper>().myMatchPort = myPort;

		// The filter runs again after each row, and only on Steam or console builds, so the UNET
		// path gets no filtering here.
		if (gc.sessionDataBig.usingSteam || gc.consoleVersion)
		{
			bool displayPing = false;
			if (displayPing)
			{
				gameListingInstance.GetComponent<MenuButtonHelper>().FindMatchPing();
			}
			FilterMatches();
		}
	}


	public void ListMatchesFailed(string failReason)
	{
		// Only the message text changes. Rows that are already listed stay in place.
		gameBrowserMessage.text = gc.nameDB.GetName("ListMatchesFailed", "Interface");
	}

	/// <summary>
	/// Optionally waits one frame, then finds the browser's Scrollbar, stores it as curScrollBar
	/// and sets its value to 1, the end of its range.
	/// </summary>
	IEnumerator SetGameListingScrolling(bool doYield)
	{
		if (doYield)
		{
			yield return null;
		}

		curScrollBar = gameBrowser.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		curScrollBar.value = 1;
	}

	public void CloseMultiplayerJoin()
	{
		// Resets the filter state so the next time the browser opens, it starts from no filter and
		// the normal order.
		justFilteredReverse = false;

		prevMultFilter = "None";

		// Both panels are null-checked, so this can run when the join menu was never built.
		if (multiplayerJoin != null)
		{
			multiplayerJoin.SetActive(false);

			foreach (Transform child in multiplayerJoinContent.transform)
			{
				if (child.GetComponent<MenuButtonHelper>())
				{
					child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false; // If mouse was inside the slot when game browser opened, it was causing an immediate GUIDisabled/EnabledSelection, giving a false negative on detecting a mouse hovering on slot
				}
			}
		}

		if (multiplayerMenuContent != null)
		{
			curSelected = multiplayerMenuContent.transform.Find("MultiplayerJoinButton").GetComponent<Selectable>();
		}
	}

	/// <summary>
	/// Opens the LAN panel and fills its fields from session data. Saved ports and the player name
	/// are restored, and 7777 is used when a saved port is null or empty.
	/// </summary>
	public void OpenMultiplayerLAN()
	{
		multiplayerLAN.SetActive(true);
		instructionText = multiplayerLAN.transform.Find("InstructionText").GetComponent<Text>();
		instructionText.text = string.Empty;

		GameObject.Find("LANHostText").GetComponent<Text>().text = gc.nameDB.GetName("LANHostText", "Interface");
		GameObject.Find("LANJoinText").GetComponent<Text>().text = gc.nameDB.GetName("LANJoinText", "Interface");

		if (gc.sessionDataBig.multHostPort == string.Empty || gc.sessionDataBig.multHostPort == null)
		{
			GameObject.Find("LANHostPortField").GetComponent<InputField>().text = "7777";
		}
		else
		{
			GameObject.Find("LANHostPortField").GetComponent<InputField>().text = gc.sessionDataBig.multHostPort;
		}



		if (gc.sessionDataBig.multClientPort == string.Empty || gc.sessionDataBig.multClientPort == null)
		{
			GameObject.Find("LANClientPortField").GetComponent<InputField>().text = "7777";
		}
		else
		{
			GameObject.Find("LANClientPortField").GetComponent<InputField>().text = gc.sessionDataBig.multClientPort;
		}

		// The address field is always refilled from FindIPAddress; no saved value is used here.
		GameObject.Find("LANClientAddressField").GetComponent<InputField>().text = gc.saveLoad.FindIPAddress();

		if (gc.sessionDataBig.multLANPlayerName == string.Empty || gc.sessionDataBig.multLANPlayerName == null)
		{
			GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text = string.Empty;
		}
		else
		{
			GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text = gc.sessionDataBig.multLANPlayerName;
		}

		SetPlayerLimitText();
		// Clearing the hover flag on the previously selected button before moving the selection
		// requires that button to have a MenuButtonHelper.
		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		curSelected = multiplayerLANContent.transform.Find("LANPlayerNameButton").GetComponent<Selectable>();

		// The level choice starts at ResumeSavedGame only when a saved multiplayer game can be
		// resumed. SetLevelTextLAN then refreshes the label.
		if (!canResumeSavedMultGame)
		{
			levelSettingLAN = "NewGame";
		}
		else
		{
			levelSettingLAN = "ResumeSavedGame";
		}
		SetLevelTextLAN();
	}

	public void CloseMultiplayerLAN()
	{
		multiplayerLAN.SetActive(false);

		foreach (Transform child in multiplayerLANContent.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false; // If mouse was inside the slot when game browser opened, it was causing an immediate GUIDisabled/EnabledSelection, giving a false negative on detecting a mouse hovering on slot
			}
		}

		// Selection returns to the LAN button on the multiplayer menu. Unlike the join panel, this
		// panel is not null-checked here.
		curSelected = multiplayerMenuContent.transform.Find("MultiplayerLANButton").GetComponent<Selectable>();
	}

	public void OpenMultiplayerSettings()
	{
		multiplayerSettings.SetActive(true);
		instructionText = multiplayerSettings.transform.Find("InstructionText").GetComponent<Text>();
		instructionText.text = string.Empty;

		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		curSelected = multiplayerSettingsContent.transform.Find("GameplayButton").GetComponent<Selectable>();
	}

	public void CloseMultiplayerSettings()
	{
		multiplayerSettings.SetActive(false);

		foreach (Transform child in multiplayerSettingsContent.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false; // If mouse was inside the slot when game browser opened, it was causing an immediate GUIDisabled/EnabledSelection, giving a false negative on detecting a mouse hovering on slot
			}
		}

		curSelected = multiplayerMenuContent.transform.Find("MultiplayerSettingsButton").GetComponent<Selectable>();
	}

	/// <summary>
	/// In demo mode the settings menu is skipped. Both players are switched to gamepads and a
	/// two-player game starts instead.
	/// </summary>
	public void OpenSettings()
	{
		if (gc.demoMode)
		{
			gc.sessionDataBig.player1Controller = "Gamepad";
			gc.sessionDataBig.player2Controller = "Gamepad";
			PressedStartGame(2);
		}
		else
		{
			settings.SetActive(true);
			instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();
			instructionText.text = string.Empty;

			curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
			curSelected = settingsContent.transform.Find("GameplayButton").GetComponent<Selectable>();
		}
	}

	public void CloseSettings()
	{

		settings.SetActive(false);

		foreach (Transform child in settingsContent.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false; // If mouse was inside the slot when game browser opened, it was causing an immediate GUIDisabled/EnabledSelection, giving a false negative on detecting a mouse hovering on slot
			}
		}

		// Selection returns to SettingsButton on the title screen and to ReadThisButton elsewhere.
		// Both are looked up under this object's own transform.
		if (titleScreen)
		{
			curSelected = transform.Find("SettingsButton").GetComponent<Selectable>();
		}
		else
		{
			curSelected = transform.Find("ReadThisButton").GetComponent<Selectable>();
		}
	}

	public void OpenSettingsGraphics()
	{
		settingsGraphics.SetActive(true);

		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		curSelected = settingsGraphicsContent.transform.Find("ResolutionButton").GetComponent<Selectable>();

		instructionText = settingsGraphics.transform.Find("InstructionText").GetComponent<Text>();
		instructionText.text = string.Empty;

		// The number of rows on this panel. The shared scrollbar is reset to 1 for the new panel.
		curNumChoices = 8;
		curScrollBar = settingsGraphics.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		curScrollBar.value = 1;

		SetLightingTypeText();
		SetVSyncText();
		SetMonitorNumText();

		// The local copy of fullScreen is compared with session data when the panel closes.
		fullScreen = gc.sessionDataBig.fullScreen;
		SetFullScreenText();
		resolutions = Screen.resolutions;

		int resolutionIndex = 0;
		// Looks for a Screen.resolutions entry matching the current width and height. When several
		// entries match, for example at different refresh rates, the last one wins. If none
		// matches, resNum keeps its old value. Either way resNum and the session's resNum are
		// equal when this loop ends.
		foreach (Resolution resolution in resolutions)
		{
			// Set the current resolution based on Screen's resolution
			if (resolution.width == Screen.width && resolution.height == Screen.height)
			{
				resNum = resolutionIndex;
				gc.sessionDataBig.resNum = resNum;
			}
			resolutionIndex += 1;
		}
		SetResolutionText();

		// Records the lighting type at open, so the close step can tell whether it changed.
		startingLightingType = lightingType;
	}

	public void CloseSettingsGraphics()
	{
		if (!gc.debugMode)
		{
			gc.saveLoad.SaveSettings();
			gc.saveLoad.SaveTechSettings();

			// The resolution is reapplied only if resNum or fullScreen has drifted from the
			// session values since the panel opened. It uses the session's fullScreen flag, and it
			// runs after the settings are saved.
			if (resNum != gc.sessionDataBig.resNum || fullScreen != gc.sessionDataBig.fullScreen)
			{
				SetResolution(resolutions[resNum].width, resolutions[resNum].height, gc.sessionDataBig.fullScreen);
			}
		}

		settingsGraphics.SetActive(false);

		foreach (Transform child in settingsGraphicsContent.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false; // If mouse was inside the slot when game browser opened, it was causing an immediate GUIDisabled/EnabledSelection, giving a false negative on detecting a mouse hovering on slot
			}
		}

		curSelected = settingsContent.transform.Find("GraphicsButton").GetComponent<Selectable>();
		instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();

		// A changed lighting type is undone when all menus are closing. On the title screen it
		// triggers a return to the main menu tagged "ChangeLightingType". Anywhere else it stays
		// changed without a reload.
		if (lightingType != startingLightingType)
		{
			if (closingAllMenus)
			{
				lightingType = startingLightingType;
			}
			else if (titleScreen)
			{
				gc.loadLevel.QuitToMainMenu("ChangeLightingType");
			}
		}
	}

	/// <summary>
	/// Resets fullscreen, lighting (Med on console, Full elsewhere) and vSync to one sync per
	/// frame. The resolution is left as it is.
	/// </summary>
	public void ResetDefaultsGraphics()
	{
		gc.sessionDataBig.fullScreen = true;
		SetFullScreenText();
		if (gc.consoleVersion)
		{
			lightingType = "Med";
		}
		else
		{
			lightingType = "Full";
		}
		SetLightingTypeText();
		QualitySettings.vSyncCount = 1;
		gc.sessionDataBig.vSyncEnabled = true;
		SetVSyncText();
	}

	public void SetResolution(int width, int height, bool fullScreen)
	{
		Screen.SetResolution(width, height, fullScreen);

		if (!gc.debugMode)
		{
			// In debug mode the resolution still changes, but the canvas scalers are not
			// re-matched.
			StartCoroutine(SetResolutionAspectWait());
		}
	}

	IEnumerator SetResolutionAspectWait()
	{
		// Waits one frame, so the camera aspect read by SetResolutionAspect comes after the
		// resolution change.
		yield return null;
		SetResolutionAspect();
	}

	public void SetResolutionAspect()
	{
		// gc is fetched again from the static GameController, so this method does not rely on the
		// field having been set earlier.
		gc = GameController.gameController;
		// Aspects above 1.8 make every canvas match height (1); others match width (0). For
		// example, 21:9 (about 2.33) matches height, while 16:9 (about 1.78) and 16:10 (1.6) match
		// width. mainGUI and nonClickableGUI must exist, while the numbered and nugget canvases
		// are optional.
		if (gc.cameraScript.GetComponent<Camera>().aspect > 1.8f)
		{
			gc.mainGUI.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			if (gc.mainGUI2 != null)
			{
				gc.mainGUI2.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			}
			if (gc.mainGUI3 != null)
			{
				gc.mainGUI3.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			}
			if (gc.mainGUI4 != null)
			{
				gc.mainGUI4.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			}



			gc.nonClickableGUI.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			if (gc.nonClickableGUI2 != null)
			{
				gc.nonClickableGUI2.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			}
			if (gc.nonClickableGUI3 != null)
			{
				gc.nonClickableGUI3.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			}
			if (gc.nonClickableGUI4 != null)
			{
				gc.nonClickableGUI4.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			}
			if (gc.nuggetDisplay != null)
			{
				gc.nuggetDisplay.GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
			}

			// The letterbox sides are removed only in the wide branch, and only once loading has
			// completed.
			if (gc.loadComplete)
			{
				gc.mainGUI.fader.GetComponent<Fader>().RemoveLetterboxSides();
			}
		}
		else
		{
			gc.mainGUI.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			if (gc.mainGUI2 != null)
			{
				gc.mainGUI2.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			}
			if (gc.mainGUI3 != null)
			{
				gc.mainGUI3.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			}
			if (gc.mainGUI4 != null)
			{
				gc.mainGUI4.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			}



			gc.nonClickableGUI.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			if (gc.nonClickableGUI2 != null)
			{
				gc.nonClickableGUI2.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			}
			if (gc.nonClickableGUI3 != null)
			{
				gc.nonClickableGUI3.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			}
			if (gc.nonClickableGUI4 != null)
			{
				gc.nonClickableGUI4.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			}
			if (gc.nuggetDisplay != null)
			{
				gc.nuggetDisplay.GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
			}
		}
	}

	public void OpenSettingsAudio()
	{
		settingsAudio.SetActive(true);

		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;

		curSelected = settingsAudioContent.transform.Find("MusicVolumeButton").GetComponent<Selectable>();

		instructionText = settingsAudio.transform.Find("InstructionText").GetComponent<Text>();
		instructionText.text = string.Empty;

		// The audio panel has four rows and its own scrollbar, which replaces the shared one.
		curNumChoices = 4;
		curScrollBar = settingsAudio.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		curScrollBar.value = 1;

		SetMusicVolText();
		SetSFXVolText();
		// The unfocused-sound option is handled only on non-console builds, both here and in the
		// reset.
		if (!gc.consoleVersion)
		{
			SetSoundWhenUnfocusedText();
		}
	}

	public void CloseSettingsAudio()
	{
		if (!gc.debugMode)
		{
			gc.saveLoad.SaveSettings();
			gc.saveLoad.SaveTechSettings();
		}

		settingsAudio.SetActive(false);

		foreach (Transform child in settingsAudioContent.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false; // If mouse was inside the slot when game browser opened, it was causing an immediate GUIDisabled/EnabledSelection, giving a false negative on detecting a mouse hovering on slot
			}
		}

		curSelected = settingsContent.transform.Find("AudioButton").GetComponent<Selectable>();
		instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();
	}

	public void RealAwake()
	{
		// Copies the saved lighting and volume values from session data into this menu's working
		// fields.
		lightingType = gc.sessionDataBig.lightingType;
		musicVol = gc.sessionDataBig.musicVolume;
		SFXVol = gc.sessionDataBig.SFXVolume;
	}

	public void ResetDefaultsAudio()
	{
		// Each default is written to the menu field, session data and gc before the audio handler
		// is asked to apply it. Music goes to 60 and SFX to 70.
		musicVol = 60;
		gc.sessionDataBig.musicVolume = musicVol;
		gc.musicVolume = musicVol;
		gc.audioHandler.SetMusicVol();
		SetMusicVolText();

		SFXVol = 70;
		gc.sessionDataBig.SFXVolume = SFXVol;
		gc.SFXVolume = SFXVol;
		gc.audioHandler.ChangeAllSoundVolumes();
		SetSFXVolText();

		if (!gc.consoleVersion)
		{
			gc.sessionDataBig.soundWhenUnfocused = false;
			gc.soundWhenUnfocused = false;
			SetSoundWhenUnfocusedText();
		}
	}

	public void OpenSettingsGameplay()
	{
		settingsGameplay.SetActive(true);

		curSelected.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;
		curSelected = settingsGameplayContent.transform.Find("ScreenShakeButton").GetComponent<Selectable>();

		instructionText = settingsGameplay.transform.Find("InstructionText").GetComponent<Text>();
		instructionText.text = string.Empty;

		// The gameplay row count depends on the build. Console gives 17 (Chinese Switch), 19
		// (Chinese), 18 (Switch) or 20; other platforms give 20 (Chinese) or 21.
		if (gc.consoleVersion)
		{
			if (gc.chineseVersion)
			{
				if (gc.switchVersion)
				{
					curNumChoices = 17;
				}
				else
				{
					curNumChoices = 19;
				}
			}
			else
			{
				if (gc.switchVersion)
				{
					curNumChoices = 18;
				}
				else
				{
					curNumChoices = 20;
				}
			}
		}
		else
		{
			if (gc.chineseVersion)
			{
				curNumChoices = 20;
			}
			else
			{
				curNumChoices = 21;
			}
		}

		RectTransform contentRect = settingsGameplayContent.GetComponent<RectTransform>();
		// The content height is 80 units per row, for example 21 rows gives 1680. A width delta of
		// 0 leaves the width to the anchors.
		contentRect.sizeDelta = new Vector2(0, curNumChoices * 80);

		curScrollBar = settingsGameplay.transform.Find("Scrollbar").GetComponent<Scrollbar>();
		curScrollBar.value = 1;

		SetScreenShakeText();
		SetBloodTypeText();
		SetAlienFXText();
		Set2PlayerCameraText();
		Set4PlayerCameraText();
		SetFreezeFrameText();
		SetDamageNumbersText();
		SetObjectGlowText();
		SetMinimapText();
		SetAutoAimText();
		SetAutoSortInventoryText();
		SetAutoEquipWeaponsText();
		SetPvpText();
		SetSlowMotionMenusText();
		SetSlowMotionCinematicText();
		SetShowPlayerIdentifierText();
		SetTimerOnText();

		// The save slot at open is kept, so the close step can detect a change.
		saveSlotSetting = gc.sessionDataBig.saveSlot;
		startingSaveSlotSetting = saveSlotSetting;
		SetSaveSlotText();
	}

	public void CloseSettingsGameplay()
	{
		if (!gc.debugMode)
		{
			gc.saveLoad.SaveSettings();
			gc.saveLoad.SaveTechSettings();
		}

		settingsGameplay.SetActive(false);

		foreach (Transform child in settingsGameplayContent.transform)
		{
			if (child.GetComponent<MenuButtonHelper>())
			{
				child.GetComponent<MenuButtonHelper>().mouseEnteredSlot = false; // If mouse was inside the slot when game browser opened, it was causing an immediate GUIDisabled/EnabledSelection, giving a false negative on detecting a mouse hovering on slot
			}
		}

		curSelected = settingsContent.transform.Find("GameplayButton").GetComponent<Selectable>();
		instructionText = settings.transform.Find("InstructionText").GetComponent<Text>();

		// Settings are already saved above, whatever happens here. A changed save slot is reverted
		// when all menus are closing; otherwise a SaveSlotWarning yes/no screen opens.
		if (saveSlotSetting != startingSaveSlotSetting)
		{
			if (closingAllMenus)
			{
				saveSlotSetting = startingSaveSlotSetting;
			}
			else
			{
				yesNoType = "SaveSlotWarning";
				OpenYesNoScreen();
			}
		}
	}
}
