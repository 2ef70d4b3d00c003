/*
 * Handles the main menu's buttons: control setup, resume, restart and quit prompts, the daily run,
 * and hosting or joining Internet (UNet, Steam, console) and LAN matches. Most prompt handlers
 * play a sound, set yesNoType and call OpenYesNoScreen. Each network handler reads named
 * InputFields, checks them and shows a notification on the first failure. It then stores the
 * choices in sessionDataBig, saves settings and hands off to a coroutine or to
 * networkManagerExtra. Once the server is active or the client is connected, a Begin* method
 * closes the menus and runs the shared host or join setup. Fields such as resumingMultGame, the
 * myCurrent* match fields and myRealPassword carry state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using Rewired;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;
using UnityEngine.Networking.Types;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Picks the setup screen from the player agent's controllerType: exactly "Keyboard" opens
	/// OpenControlSetup2, and any other value opens OpenControlSetup3.
	/// </summary>
	public void PressedControlBindings()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.OpenControlSetup2();
		}
		else
		{
			this.OpenControlSetup3();
		}
	}

	public void PressedReturnToGame()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		// A saved game is resumed only from the title screen when canResumeSavedGame is set;
		// anywhere else the button just closes the menu.
		if (this.titleScreen && this.canResumeSavedGame)
		{
			this.RestoreGame();
		}
		else
		{
			this.CloseMainMenu();
		}
	}

	public void PressedFirstControllerSelectKeyboard()
	{
		this.gc.sessionDataBig.player1Controller = "Gamepad";
		if (this.gc.sessionDataBig.player1Controller == "Gamepad")
		{
			this.IncreaseControllerType();
		}
		this.genericJustClosed = true;
		base.StartCoroutine(this.GenericJustClosed());
		this.CloseFirstControllerSelect();
	}

	public void PressedFirstControllerSelectGamepad()
	{
		// A player already on "Gamepad" is left as is by this handler; IncreaseControllerType runs
		// only for other values.
		if (this.gc.sessionDataBig.player1Controller != "Gamepad")
		{
			this.IncreaseControllerType();
		}
		this.CloseControlSetup();
		this.CloseFirstControllerSelect();
	}

	public void PressedFirstControllerSelectConsole()
	{
		this.CloseFirstControllerSelectConsole();
	}

	public void PressedFirstLanguageSelectEnglish()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		this.CloseFirstLanguageSelect();
	}

	public void PressedFirstLanguageSelectTranslationFiles()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		this.IncreaseFanTranslationsOn();
		this.CloseFirstLanguageSelect();
	}

	public void PressedRestartGame()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		// The branches are tried in order and the first match wins, so the title screen and demo
		// mode take priority over the level type and the ending cinematic.
		if (this.titleScreen)
		{
			this.PressedGameStartMenu();
		}
		else if (this.gc.demoMode)
		{
			this.PressedReturnToGame();
		}
		else if (this.gc.levelType == "HomeBase")
		{
			this.CloseMainMenu();
		}
		else if (this.gc.levelType == "Tutorial")
		{
			// The tutorial is marked finished and unlocks are saved once, before the prompt opens,
			// so the flag stays set whatever the player answers.
			if (!this.gc.sessionDataBig.finishedTutorial)
			{
				this.gc.sessionDataBig.finishedTutorial = true;
				this.gc.unlocks.SaveUnlockData(true, true);
			}
			this.yesNoType = "SkipTutorialPrompt";
			this.OpenYesNoScreen();
		}
		else if (this.gc.cinematic && this.gc.cinematics.currentCinematic == "Ending")
		{
			this.yesNoType = "SkipEndingPrompt";
			this.OpenYesNoScreen();
		}
		else if (!this.endedGame && !this.gc.mainGUI.openedCharacterSelect && !this.gc.mainGUI.questNotification.gameIsOver && !this.gc.finishedLevel)
		{
			// This prompt opens only while the game has not ended, character select is closed,
			// there is no game-over notice and the level is unfinished; otherwise pressing gives
			// only the sound.
			this.yesNoType = "EndGame";
			this.OpenYesNoScreen();
		}
	}

	public void PressedRestartDemo()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		this.yesNoType = "RestartDemo";
		this.OpenYesNoScreen();
	}

	public void PressedPlayerLeave()
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		this.yesNoType = "PlayerLeave";
		this.OpenYesNoScreen();
	}

	public void PressedQuitGame()
	{
		// In demo mode Quit skips any prompt and starts a two-player game with player 1 on
		// keyboard and player 2 on gamepad.
		if (this.gc.demoMode)
		{
			this.gc.sessionDataBig.player1Controller = "Keyboard";
			this.gc.sessionDataBig.player2Controller = "Gamepad";
			this.PressedStartGame(2);
		}
		else
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
			// The prompt variant depends on the context: the title screen has nothing to save, a
			// non-server player gets the client variant, and the host or solo player gets
			// "QuitGame".
			if (this.titleScreen)
			{
				this.yesNoType = "QuitGameNoSave";
			}
			else if (this.gc.demoMode)
			{
				this.yesNoType = "QuitGameDemo";
			}
			else if (!this.gc.serverPlayer)
			{
				this.yesNoType = "QuitGameClient";
			}
			else
			{
				this.yesNoType = "QuitGame";
			}
			this.OpenYesNoScreen();
		}
	}

	/// <summary>
	/// Copies the seed, date and character prepared on this menu into session data; the character
	/// is stored both as the new character and as the initial daily character.
	/// </summary>
	public void PressedStartDailyRun()
	{
		this.gc.sessionDataBig.dailyRun = true;
		this.gc.sessionDataBig.dailyRunSeed = this.dailyRunSeed;
		this.gc.sessionDataBig.dailyRunDate = this.dailyRunDate;
		this.gc.sessionDataBig.newCharacter = this.dailyRunCharacter;
		this.gc.sessionDataBig.dailyRunInitialCharacter = this.dailyRunCharacter;
		// The first mutator is always added; the second and third are added only when neither null
		// nor empty. Example: with mutator2 empty and mutator3 set, both lists grow by two
		// entries.
		this.gc.challenges.Add(this.dailyRunMutator);
		this.gc.originalChallenges.Add(this.dailyRunMutator);
		if (this.dailyRunMutator2 != string.Empty && this.dailyRunMutator2 != null)
		{
			this.gc.challenges.Add(this.dailyRunMutator2);
			this.gc.originalChallenges.Add(this.dailyRunMutator2);
		}
		if (this.dailyRunMutator3 != string.Empty && this.dailyRunMutator3 != null)
		{
			this.gc.challenges.Add(this.dailyRunMutator3);
			this.gc.originalChallenges.Add(this.dailyRunMutator3);
		}
		// These assignments share the same list instances, so later changes to gc.challenges are
		// also seen through sessionDataBig.
		this.gc.sessionDataBig.challenges = this.gc.challenges;
		this.gc.sessionDataBig.originalChallenges = this.gc.originalChallenges;
		this.gc.SetDailyRunText();
		this.PressedStartGame(1);
	}

	public void PressedDailyRunLeaderboards()
	{
		// The leaderboards button only plays the refusal sound.
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
	}

	public void PressedResumeHostMatch()
	{
		// The flag must be set before the shared host path, because PressedStartHostMatch2 reads
		// it; every validation failure there resets it to false, so a later fresh host does not
		// load the save.
		this.resumingMultGame = true;
		this.PressedStartHostMatch();
	}

	public void PressedStartHostMatch()
	{
		// A "ResumeSavedGame" level setting turns on resuming even when the plain start button was
		// pressed.
		if (this.levelSettingHost == "ResumeSavedGame")
		{
			this.resumingMultGame = true;
		}
		// GameObject.Find returns only active objects, so these three fields must be active when
		// the button is pressed.
		string gameName = GameObject.Find("HostNameField").GetComponent<InputField>().text;
		string playerName = GameObject.Find("HostPlayerNameField").GetComponent<InputField>().text;
		string password = GameObject.Find("HostPasswordField").GetComponent<InputField>().text;
		if (password == null)
		{
			password = string.Empty;
		}
		// Player-name rules apply only without Steam or console, because on those platforms the
		// typed name is later replaced by the account name. Accepted lengths are 1 to 20
		// characters.
		if (!this.gc.sessionDataBig.usingSteam && !this.gc.consoleVersion)
		{
			if (playerName.Length > 20)
			{
				this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
				this.notificationType = "PlayerNameTooLong";
				this.OpenNotification();
				this.resumingMultGame = false;
				return;
			}
			if (playerName.Length == 0)
			{
				this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
				this.notificationType = "PlayerNameBlank";
				this.OpenNotification();
				this.resumingMultGame = false;
				return;
			}
			// '^' is the separator used to pack the listing name further down, so neither name may
			// contain it; '|' and ':' are refused along with it.
			if (gameName.Contains("^") || playerName.Contains("^") || gameName.Contains("|") || playerName.Contains("|") || gameName.Contains(":") || playerName.Contains(":"))
			{
				this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
				this.notificationType = "NamesCantContainChar";
				this.OpenNotification();
				this.resumingMultGame = false;
				return;
			}
			// The check is case-insensitive because of ToLower; a name holding either reserved
			// substring is refused unless devCheat is set.
			if (playerName.ToLower().Contains("zorvik") || playerName.ToLower().Contains("tamberlin"))
			{
				if (!this.devCheat)
				{
					this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
					this.notificationType = "NiceTry";
					this.OpenNotification();
					this.resumingMultGame = false;
					return;
				}
			}
		}
		// The game-name limits apply on every platform. Example: a 21-character name gives
		// GameNameTooLong, and an empty one gives GameNameBlank.
		if (gameName.Length > 20)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "GameNameTooLong";
			this.OpenNotification();
			this.resumingMultGame = false;
			return;
		}
		if (gameName.Length == 0)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "GameNameBlank";
			this.OpenNotification();
			this.resumingMultGame = false;
			return;
		}
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		// The rest runs as a coroutine because it may have to wait for the music fade and, on
		// console, for the save to load.
		base.StartCoroutine(this.PressedStartHostMatch2(playerName, gameName, password));
	}

	private IEnumerator PressedStartHostMatch2(string myHostPlayerName, string myHostName, string myHostPassword)
	{
		// The connecting type is recorded as "Host" before the connecting screen opens; the client
		// paths set "Client".
		this.currentConnectingType = "Host";
		if (this.gc.networkManagerExtra.usingNATTraversal)
		{
			this.OpenConnecting();
		}
		else
		{
			this.OpenConnecting();
		}
		// With the logo animation on, this waits until the audio handler clears musicFadeCoroutine
		// before going on.
		if (this.gc.logoAnimationOn)
		{
			this.gc.audioHandler.MusicFade();
			while (this.gc.audioHandler.musicFadeCoroutine != null)
			{
				yield return null;
			}
		}
		// When resuming, the save is loaded and the black screen blocks input. On console the code
		// waits for loadedGame, then resets it so a later load can be awaited again, and advances
		// with nextLevelType "Normal".
		if (this.resumingMultGame)
		{
			this.gc.sessionDataBig.restoringGame = true;
			this.gc.saveGame.Load(false, true);
			this.blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;
			this.gc.sessionDataBig.generatingFloorText = string.Empty;
			if (this.gc.consoleVersion)
			{
				while (!this.gc.saveGame.loadedGame)
				{
					yield return null;
				}
			}
			this.gc.saveGame.loadedGame = false;
			this.blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;
			this.gc.sessionDataBig.nextLevelType = "Normal";
			this.gc.sessionData.gotData = true;
			this.gc.loadLevel.IncreaseLevel();
		}
		// On console and Steam the account name replaces any typed name, which is why the length
		// and character checks were skipped there.
		if (this.gc.consoleVersion)
		{
			myHostPlayerName = this.gc.consoleFunctions.GetUserName();
		}
		else if (this.gc.sessionDataBig.usingSteam)
		{
			myHostPlayerName = SteamFriends.GetPersonaName();
		}
		this.gc.sessionDataBig.multPlayerName = myHostPlayerName;
		this.gc.sessionDataBig.multGameType = "Internet";
		// Any non-empty password marks the match as protected; both null and empty mean open.
		if (myHostPassword != string.Empty && myHostPassword != null)
		{
			this.gc.sessionDataBig.passwordProtection = true;
		}
		else
		{
			this.gc.sessionDataBig.passwordProtection = false;
		}
		if (!this.gc.sessionDataBig.usingSteam && !this.gc.consoleVersion)
		{
			string baseName = myHostName;
			// Only the plain UNet listing packs its details into the name. Example: game "Den",
			// player "Ann" with a password gives "Den^Ann^" + gc.version + "^*^", and without a
			// password the '*' is left out.
			myHostName = string.Concat(new string[]
			{
				baseName,
				"^",
				myHostPlayerName,
				"^",
				this.gc.version,
				"^",
				this.gc.sessionDataBig.passwordProtection ? "*" : string.Empty,
				"^"
			});
		}
		this.gc.sessionDataBig.multInternetLevelSetting = this.levelSettingHost;
		// On the UNet path this test sees the packed name; any name containing "Game " (with the
		// space) is stored as an empty title.
		if (myHostName.Contains("Game "))
		{
			this.gc.sessionDataBig.multGameTitle = string.Empty;
		}
		else
		{
			this.gc.sessionDataBig.multGameTitle = myHostName;
		}
		this.gc.sessionDataBig.multPassword = myHostPassword;
		this.gc.sessionDataBig.multPlayerLimit = this.playerLimitSetting;
		// Settings are saved before the match is created, so the entered values persist even if
		// creation fails.
		this.gc.saveLoad.SaveSettings();
		this.startingGame = true;
		this.gc.multiplayerMode = true;
		// The UNet call gets no player name because the name is already packed into myHostName.
		if (this.gc.consoleVersion)
		{
			this.gc.networkManagerExtra.CreateMatchConsole(myHostName, myHostPlayerName, this.playerLimitSetting, myHostPassword);
		}
		else if (this.gc.sessionDataBig.usingSteam)
		{
			this.gc.networkManagerExtra.CreateMatchSteam(myHostName, myHostPlayerName, this.playerLimitSetting, myHostPassword);
		}
		else
		{
			this.gc.networkManagerExtra.CreateMatch(myHostName, this.playerLimitSetting, myHostPassword);
		}
		yield break;
	}

	public void PressedResumeLANHostButton()
	{
		this.resumingMultGame = true;
		this.PressedStartLANHostButton();
	}

	public void PressedStartLANHostButton()
	{
		// LAN hosting checks only the name length and that the port is not blank; there are no
		// character or reserved-name checks.
		if (this.levelSettingLAN == "ResumeSavedGame")
		{
			this.resumingMultGame = true;
		}
		string playerName = GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text;
		string port = GameObject.Find("LANHostPortField").GetComponent<InputField>().text;
		if (playerName.Length > 20)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "PlayerNameTooLong";
			this.OpenNotification();
			this.resumingMultGame = false;
			return;
		}
		if (playerName.Length == 0)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "PlayerNameBlank";
			this.OpenNotification();
			this.resumingMultGame = false;
			return;
		}
		if (port.Length == 0)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "PortBlank";
			this.OpenNotification();
			this.resumingMultGame = false;
			return;
		}
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		base.StartCoroutine(this.PressedStartLANHostButton2(playerName, port));
	}

	private IEnumerator PressedStartLANHostButton2(string myHostPlayerName, string myHostPort)
	{
		if (this.gc.logoAnimationOn)
		{
			this.blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;
			this.gc.sessionDataBig.generatingFloorText = string.Empty;
			// A running fade-in is stopped first so it does not pull alpha back down while this
			// loop fades to black.
			if (this.fadeInCoroutine != null)
			{
				base.StopCoroutine(this.fadeInCoroutine);
			}
			this.gc.audioHandler.MusicFade();
			// The fade starts from the current alpha and gains 6 × deltaTime per frame. Example:
			// from 0 at 60 fps that is about 0.1 per frame, reaching 1 after roughly 10 frames
			// (about 0.17 s).
			float fadeTime = this.blackScreenCanvasGroup.alpha;
			while (fadeTime < 1f)
			{
				fadeTime += Time.deltaTime * 6f;
				this.blackScreenCanvasGroup.alpha = Mathf.Clamp(fadeTime, 0f, 1f);
				yield return null;
			}
			this.blackScreenCanvasGroup.alpha = 1f;
			while (this.gc.audioHandler.musicFadeCoroutine != null)
			{
				yield return null;
			}
			// Input is unblocked only after both the visual fade and the music fade have finished.
			this.blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
		else
		{
			// Without the logo animation the screen jumps straight to black.
			this.blackScreenCanvasGroup.alpha = 1f;
		}
		if (this.resumingMultGame)
		{
			this.gc.sessionDataBig.restoringGame = true;
			this.gc.saveGame.Load(false, true);
			this.blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;
			this.gc.sessionDataBig.generatingFloorText = string.Empty;
			if (this.gc.consoleVersion)
			{
				while (!this.gc.saveGame.loadedGame)
				{
					yield return null;
				}
			}
			this.gc.saveGame.loadedGame = false;
			this.blackScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;
			this.gc.sessionDataBig.nextLevelType = "Normal";
			this.gc.sessionData.gotData = true;
			this.gc.loadLevel.IncreaseLevel();
		}
		this.gc.sessionDataBig.multPlayerName = myHostPlayerName;
		this.gc.sessionDataBig.multGameType = "LAN";
		this.gc.sessionDataBig.passwordProtection = true;
		NetworkManager networkManager = this.gc.networkManagerExtra;
		// int.Parse needs the port text to be a plain integer; the port is set on the network
		// manager before StartHost uses it.
		networkManager.networkPort = int.Parse(myHostPort);
		this.gc.sessionDataBig.multLANPlayerName = myHostPlayerName;
		this.gc.sessionDataBig.multLANLevelSetting = this.levelSettingLAN;
		this.gc.sessionDataBig.multHostPort = myHostPort;
		this.gc.saveLoad.SaveSettings();
		// The menus close and session state is reset before StartHost; unlike Internet hosting,
		// nothing here waits for the server to become active.
		this.BeginLANHostMatch();
		this.gc.networkManagerExtra.StartHost();
		// The black screen is cleared once the host has been started.
		this.blackScreen.GetComponent<CanvasGroup>().alpha = 0f;
		yield break;
	}

	/// <summary>
	/// Polls every frame with no timeout until NetworkServer.active, then applies the selected time
	/// scale. Under NAT traversal it also waits for checkedFacilitator before the host match
	/// begins.
	/// </summary>
	public IEnumerator CheckForHostStarted()
	{
		Debug.Log("WAITING FOR SERVER ACTIVE");
		while (!NetworkServer.active)
		{
			yield return null;
		}
		this.gc.mainTimeScale = this.gc.selectedTimeScale;
		Debug.Log("WAITING FOR FACILITOR");
		if (this.gc.networkManagerExtra.usingNATTraversal)
		{
			while (!this.gc.networkManagerExtra.checkedFacilitator)
			{
				yield return null;
			}
			Debug.Log("STOP WAITING FOR FACILITATOR");
			// Resetting the flag makes the next connection wait start from false instead of
			// passing at once.
			this.gc.networkManagerExtra.checkedFacilitator = false;
		}
		this.BeginHostMatch();
		yield break;
	}

	/// <summary>
	/// Used after Internet hosting; it also closes the connecting screen, which the LAN host path
	/// never opens.
	/// </summary>
	public void BeginHostMatch()
	{
		this.CloseConnecting();
		this.CloseMultiplayerHost();
		this.CloseMultiplayerMenu();
		this.CloseGameStartMenu();
		this.CloseMainMenu();
		this.BeginHostMatch2();
	}

	/// <summary>
	/// LAN variant: closes the LAN panel instead of the host and connecting screens, then runs the
	/// same shared setup.
	/// </summary>
	public void BeginLANHostMatch()
	{
		this.CloseMultiplayerLAN();
		this.CloseMultiplayerMenu();
		this.CloseGameStartMenu();
		this.CloseMainMenu();
		this.BeginHostMatch2();
	}

	/// <summary>
	/// Shared setup for both Internet and LAN hosts. It clears the menu flags, shows the loading
	/// tip and enables the resume button, resets session data unless restoring, and then picks the
	/// start level from the setting that matches multGameType.
	/// </summary>
	public void BeginHostMatch2()
	{
		this.onMenu = false;
		this.onMenuReal = false;
		this.titleScreen = false;
		this.gc.multiplayerMode = true;
		this.gc.sessionDataBig.multiplayerMode = true;
		this.gc.proTip.gameObject.SetActive(true);
		// The setting read is levelSettingHost for Internet games and levelSettingLAN for LAN
		// games; a HomeBase start shows the tip without a percentage.
		if ((this.levelSettingHost == "HomeBase" && this.gc.sessionDataBig.multGameType == "Internet") || (this.levelSettingLAN == "HomeBase" && this.gc.sessionDataBig.multGameType == "LAN"))
		{
			this.gc.proTip.noPercentage = true;
		}
		this.gc.proTip.myText.text = this.gc.nameDB.GetName("StartingGame", "Interface");
		this.gc.sessionDataBig.generatingFloorText = this.gc.proTip.myText.text;
		this.gc.proTip.loadTotal = 8f;
		this.gc.proTip.loadAmount = 1f;
		Debug.Log("25%");
		this.gc.proTip.IncreaseLoadAmount();
		this.gc.proTip.SetupEscText();
		this.resumeGame.GetComponent<Button>().interactable = true;
		Color color = this.resumeGame.transform.Find("Text").GetComponent<Text>().color;
		// Only the alpha is set to 1 and the RGB is kept, so the resume button text looks enabled.
		this.resumeGame.transform.Find("Text").GetComponent<Text>().color = new Color(color.r, color.g, color.b, 1f);
		this.resumeGame.SetActive(true);
		// For a new game, session and NPC data and used chunks are cleared, every level counter is
		// set to 1 and the save is invalidated; when restoring, the loaded data is left alone.
		if (!this.gc.sessionDataBig.restoringGame)
		{
			this.gc.sessionData.ClearData();
			this.gc.sessionData.ClearNPCData();
			this.gc.sessionData.gotData = false;
			this.gc.sessionData.usedChunks.Clear();
		}
		if (!this.gc.sessionDataBig.restoringGame)
		{
			this.gc.sessionDataBig.curLevel = 1;
			Debug.Log("CURLEVEL_1: " + this.gc.sessionDataBig.curLevel);
			this.gc.sessionDataBig.curLevelEndless = 1;
			this.gc.sessionDataBig.curLevelActual = 1;
			this.gc.saveGame.Invalidate(true);
		}
		this.gc.sessionDataBig.startedGame = true;
		this.gc.SetControllersAndLighting();
		// HomeBase sets curLevel and curLevelActual to 0. FloorN sets curLevel and curLevelEndless
		// to 3N−2 (Floor2→4, Floor3→7, Floor4→10, Floor5→13), curLevelActual to 1 and
		// comingFromElevator to true. Any other setting keeps the earlier values.
		if ((this.levelSettingHost == "HomeBase" && this.gc.sessionDataBig.multGameType == "Internet") || (this.levelSettingLAN == "HomeBase" && this.gc.sessionDataBig.multGameType == "LAN"))
		{
			this.gc.levelType = "HomeBase";
			this.gc.sessionDataBig.curLevel = 0;
			Debug.Log("CURLEVEL_2: " + this.gc.sessionDataBig.curLevel);
			this.gc.sessionDataBig.curLevelActual = 0;
		}
		else if ((this.levelSettingHost == "Floor2" && this.gc.sessionDataBig.multGameType == "Internet") || (this.levelSettingLAN == "Floor2" && this.gc.sessionDataBig.multGameType == "LAN"))
		{
			this.gc.sessionDataBig.curLevel = 4;
			Debug.Log("CURLEVEL_2: " + this.gc.sessionDataBig.curLevel);
			this.gc.sessionDataBig.curLevelEndless = 4;
			this.gc.sessionDataBig.curLevelActual = 1;
			this.gc.sessionDataBig.comingFromElevator = true;
		}
		else if ((this.levelSettingHost == "Floor3" && this.gc.sessionDataBig.multGameType == "Internet") || (this.levelSettingLAN == "Floor3" && this.gc.sessionDataBig.multGameType == "LAN"))
		{
			this.gc.sessionDataBig.curLevel = 7;
			Debug.Log("CURLEVEL_15: " + this.gc.sessionDataBig.curLevel);
			this.gc.sessionDataBig.curLevelEndless = 7;
			this.gc.sessionDataBig.curLevelActual = 1;
			this.gc.sessionDataBig.comingFromElevator = true;
		}
		else if ((this.levelSettingHost == "Floor4" && this.gc.sessionDataBig.multGameType == "Internet") || (this.levelSettingLAN == "Floor4" && this.gc.sessionDataBig.multGameType == "LAN"))
		{
			this.gc.sessionDataBig.curLevel = 10;
			Debug.Log("CURLEVEL_16: " + this.gc.sessionDataBig.curLevel);
			this.gc.sessionDataBig.curLevelEndless = 10;
			this.gc.sessionDataBig.curLevelActual = 1;
			this.gc.sessionDataBig.comingFromElevator = true;
		}
		else if ((this.levelSettingHost == "Floor5" && this.gc.sessionDataBig.multGameType == "Internet") || (this.levelSettingLAN == "Floor5" && this.gc.sessionDataBig.multGameType == "LAN"))
		{
			this.gc.sessionDataBig.curLevel = 13;
			Debug.Log("CURLEVEL_17: " + this.gc.sessionDataBig.curLevel);
			this.gc.sessionDataBig.curLevelEndless = 13;
			this.gc.sessionDataBig.curLevelActual = 1;
			this.gc.sessionDataBig.comingFromElevator = true;
		}
		// Co-op and four-player choices are copied from the menu for both new and restored games.
		this.gc.sessionDataBig.coopMode = this.coopMode;
		this.gc.sessionDataBig.fourPlayerMode = this.fourPlayerMode;
		// Character picks and the four custom data slots are cleared only for a new game, so a
		// restored game keeps its characters.
		if (!this.gc.sessionDataBig.restoringGame)
		{
			this.gc.sessionDataBig.newCharacter = string.Empty;
			this.gc.sessionDataBig.newCharacter2 = string.Empty;
			this.gc.sessionDataBig.customData1 = null;
			this.gc.sessionDataBig.customData2 = null;
			this.gc.sessionDataBig.customData3 = null;
			this.gc.sessionDataBig.customData4 = null;
		}
		// Each per-slot list is reset in place with its count unchanged: no pending character, no
		// super-special flag, and every colour available.
		for (int i = 0; i < this.gc.networkManagerExtra.nextCharacter.Count; i++)
		{
			this.gc.networkManagerExtra.nextCharacter[i] = string.Empty;
		}
		for (int j = 0; j < this.gc.networkManagerExtra.nextCharacterSuperSpecial.Count; j++)
		{
			this.gc.networkManagerExtra.nextCharacterSuperSpecial[j] = false;
		}
		for (int k = 0; k < this.gc.networkManagerExtra.colorsAvailable.Count; k++)
		{
			this.gc.networkManagerExtra.colorsAvailable[k] = true;
		}
		Debug.Log("STARTING MATCH ");
		this.gc.networkManagerExtra.gameObject.SetActive(true);
		this.gc.sessionDataBig.startedFirstGame = true;
		this.transform.Find("SettingsButton").GetComponent<MenuButtonHelper>().SetupText();
		this.transform.Find("ReadThisButton").GetComponent<MenuButtonHelper>().SetupText();
		// The nugget slot and mutator list are shown only in the full, non-demo game.
		if (!this.gc.freeVersion && !this.gc.demoMode)
		{
			this.nuggetSlot.SetActive(true);
			this.mutatorList.gameObject.SetActive(true);
		}
		this.gc.SetVersionText();
		// Started on gc rather than on this component, so the coroutine does not depend on this
		// object staying active.
		this.gc.StartCoroutine(this.BeginHostMatch3());
	}

	/// <summary>
	/// Waits one frame before allowing players to be added, so adding starts only after the setup
	/// above has been applied.
	/// </summary>
	private IEnumerator BeginHostMatch3()
	{
		yield return null;
		this.gc.networkManagerExtra.canAddPlayer = true;
		yield break;
	}

	/// <summary>
	/// Closes the connecting screen and shows the CreateMatchFailed notification with the refusal
	/// sound.
	/// </summary>
	public void CreateMatchFailed(string failReason)
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
		this.CloseConnecting();
		this.notificationType = "CreateMatchFailed";
		this.OpenNotification();
	}

	public void PressedJoinMatchUnet(MatchInfoSnapshot myMatch, string myMatchPassword, string myMatchVersion)
	{
		string playerName = this.multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text;
		this.myCurrentMatch = myMatch;
		// A public UNet match gets an empty password, which makes PressedJoinMatch skip the
		// password screen.
		if (!myMatch.isPrivate)
		{
			myMatchPassword = string.Empty;
		}
		this.previousCurSelected = this.curSelected;
		this.PressedJoinMatch(myMatchPassword, myMatchVersion);
	}

	public void PressedJoinMatchSteam(CSteamID myMatch, string myMatchPassword, string myMatchVersion)
	{
		string playerName = this.multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text;
		// The chosen match is kept in a field because PressedJoinMatch2 reads it later, possibly
		// after the password screen.
		this.myCurrentMatchSteam = myMatch;
		this.previousCurSelected = this.curSelected;
		this.PressedJoinMatch(myMatchPassword, myMatchVersion);
	}

	public void PressedJoinMatchConsole(int myMatch, string myMatchPassword, string myMatchVersion)
	{
		string playerName = this.multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text;
		this.myCurrentMatchConsole = myMatch;
		this.previousCurSelected = this.curSelected;
		this.PressedJoinMatch(myMatchPassword, myMatchVersion);
	}

	public void PressedJoinMatch(string myMatchPassword, string myMatchVersion)
	{
		// The name rules match the host's player-name rules and apply only without Steam or
		// console.
		string playerName = this.multiplayerJoinContent.transform.Find("ClientPlayerNameButton").transform.Find("ClientPlayerNameField").GetComponent<InputField>().text;
		this.myCurrentPassword = myMatchPassword;
		if (!this.gc.sessionDataBig.usingSteam && !this.gc.consoleVersion)
		{
			if (playerName.Length > 20)
			{
				this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
				this.notificationType = "PlayerNameTooLong";
				this.OpenNotification();
				return;
			}
			if (playerName.Length == 0)
			{
				this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
				this.notificationType = "PlayerNameBlank";
				this.OpenNotification();
				return;
			}
			if (playerName.Contains("^") || playerName.Contains("|") || playerName.Contains(":"))
			{
				this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
				this.notificationType = "NamesCantContainChar";
				this.OpenNotification();
				return;
			}
			if (playerName.ToLower().Contains("zorvik") || playerName.ToLower().Contains("tamberlin"))
			{
				if (!this.devCheat)
				{
					this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
					this.notificationType = "NiceTry";
					this.OpenNotification();
					return;
				}
			}
		}
		// The game version must match exactly; any difference stops the join with
		// DifferentVersions.
		if (this.gc.version != myMatchVersion)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "DifferentVersions";
			this.OpenNotification();
			return;
		}
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		if (this.gc.consoleVersion)
		{
			playerName = this.gc.consoleFunctions.GetUserName();
		}
		else if (this.gc.sessionDataBig.usingSteam)
		{
			playerName = SteamFriends.GetPersonaName();
		}
		this.gc.sessionDataBig.multPlayerName = playerName;
		this.gc.sessionDataBig.multGameType = "Internet";
		// A null password also counts as non-empty here. A protected match opens the password
		// screen and continues through PressedSubmitPasswordButtonA; an open one joins at once.
		if (myMatchPassword != string.Empty)
		{
			this.gc.sessionDataBig.passwordProtection = true;
			this.OpenPasswordEntry();
		}
		else
		{
			this.gc.sessionDataBig.passwordProtection = false;
			this.PressedJoinMatch2(string.Empty);
		}
	}

	/// <summary>
	/// The typed text is stored in myRealPassword, which the join calls in PressedJoinMatch2 read.
	/// The earlier quit reason is cleared before the attempt.
	/// </summary>
	public void PressedSubmitPasswordButtonA()
	{
		string password = GameObject.Find("PasswordEntryField").GetComponent<InputField>().text;
		this.myRealPassword = password;
		this.gc.sessionDataBig.quitToMainMenuReason = string.Empty;
		// Off console the password is passed on without being checked here; on console it is
		// compared with the match's password first, and a mismatch closes the entry and shows
		// PasswordIncorrect.
		if (!this.gc.consoleVersion)
		{
			this.PressedJoinMatch2(password);
		}
		else if (password == this.myCurrentPassword)
		{
			this.PressedJoinMatch2(password);
		}
		else
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.ClosePasswordEntry();
			this.notificationType = "PasswordIncorrect";
			this.OpenNotification();
		}
	}

	public void PressedStartLANClientButton()
	{
		string playerName = GameObject.Find("LANPlayerNameField").GetComponent<InputField>().text;
		string port = GameObject.Find("LANClientPortField").GetComponent<InputField>().text;
		string address = GameObject.Find("LANClientAddressField").GetComponent<InputField>().text;
		// The checks run in order: name length, name blank, port blank, address blank. The first
		// failure shows its notification and stops.
		if (playerName.Length > 20)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "PlayerNameTooLong";
			this.OpenNotification();
			return;
		}
		if (playerName.Length == 0)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "PlayerNameBlank";
			this.OpenNotification();
			return;
		}
		if (port.Length == 0)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "PortBlank";
			this.OpenNotification();
			return;
		}
		if (address.Length == 0)
		{
			this.gc.audioHandler.PlayMust(this.gc.playerAgent, "CantDo", true, true);
			this.notificationType = "IPAddressBlank";
			this.OpenNotification();
			return;
		}
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		this.gc.sessionDataBig.multPlayerName = playerName;
		this.gc.sessionDataBig.multGameType = "LAN";
		this.gc.sessionDataBig.passwordProtection = true;
		this.gc.networkManagerExtra.networkAddress = address;
		// int.Parse needs the port text to be a plain integer; the address and port are set before
		// StartClient reads them.
		this.gc.networkManagerExtra.networkPort = int.Parse(port);
		this.gc.sessionDataBig.multLANPlayerName = playerName;
		this.gc.sessionDataBig.multIPAddress = address;
		this.gc.sessionDataBig.multClientPort = port;
		this.gc.saveLoad.SaveSettings();
		this.currentConnectingType = "Client";
		this.OpenConnecting();
		// The watcher starts before StartClient, and its handle is kept in
		// checkForLANConnectCoroutine.
		this.checkForLANConnectCoroutine = base.StartCoroutine(this.CheckForLANConnect());
		this.gc.networkManagerExtra.StartClient();
	}

	/// <summary>
	/// Polls every frame with no timeout until the client is connected, then closes the menus
	/// through BeginLANJoinMatch.
	/// </summary>
	public IEnumerator CheckForLANConnect()
	{
		while (!this.gc.networkManagerExtra.IsClientConnected())
		{
			yield return null;
		}
		this.BeginLANJoinMatch();
		yield break;
	}

	/// <summary>
	/// Same wait as the LAN watcher, plus the time-scale change and the facilitator wait under NAT
	/// traversal; the checkedFacilitator flag is reset afterwards for the next wait.
	/// </summary>
	public IEnumerator CheckForInternetConnect()
	{
		Debug.Log("WAITING FOR CLIENT CONNECT");
		while (!this.gc.networkManagerExtra.IsClientConnected())
		{
			yield return null;
		}
		this.gc.mainTimeScale = this.gc.selectedTimeScale;
		if (this.gc.networkManagerExtra.usingNATTraversal)
		{
			Debug.Log("WAITING FOR FACILITOR");
			while (!this.gc.networkManagerExtra.checkedFacilitator)
			{
				yield return null;
			}
			Debug.Log("STOP WAITING FOR FACILITATOR");
			this.gc.networkManagerExtra.checkedFacilitator = false;
		}
		this.BeginJoinMatch();
		yield break;
	}

	/// <summary>
	/// The join calls below use myRealPassword, stored by PressedSubmitPasswordButtonA, not the
	/// myPassword argument.
	/// </summary>
	public void PressedJoinMatch2(string myPassword)
	{
		this.gc.audioHandler.PlayMust(this.gc.playerAgent, "OpenMenu", true, true);
		this.ClosePasswordEntry();
		this.currentConnectingType = "Client";
		// The connect watcher is started here only under NAT traversal.
		if (this.gc.networkManagerExtra.usingNATTraversal)
		{
			this.OpenConnecting();
			base.StartCoroutine(this.CheckForInternetConnect());
		}
		else
		{
			this.OpenConnecting();
		}
		// The call matches the platform: console and Steam use their stored match IDs, and the
		// rest use the UNet snapshot.
		if (this.gc.consoleVersion)
		{
			this.gc.networkManagerExtra.JoinMatchConsole(this.myCurrentMatchConsole, this.myRealPassword);
		}
		else if (this.gc.sessionDataBig.usingSteam)
		{
			this.gc.networkManagerExtra.JoinMatchSteam(this.myCurrentMatchSteam, this.myRealPassword);
		}
		else
		{
			this.gc.networkManagerExtra.JoinMatch(this.myCurrentMatch, this.myRealPassword);
		}
	}

	/// <summary>
	/// Closes the connecting, join, multiplayer, game start and main menus before the shared client
	/// setup.
	/// </summary>
	public void BeginJoinMatch()
	{
		this.CloseConnecting();
		this.CloseMultiplayerJoin();
		this.CloseMultiplayerMenu();
		this.CloseGameStartMenu();
		this.CloseMainMenu();
		this.BeginJoinMatch2();
	}

	/// <summary>
	/// LAN variant: closes the LAN panel instead of the join panel, then runs the same client
	/// setup.
	/// </summary>
	public void BeginLANJoinMatch()
	{
		this.CloseConnecting();
		this.CloseMultiplayerLAN();
		this.CloseMultiplayerMenu();
		this.CloseGameStartMenu();
		this.CloseMainMenu();
		this.BeginJoinMatch2();
	}
}
