/*
 * Opens and closes the main menu's sub-panels and fills in their contents: read-this, game start,
 * daily run, credits, and multiplayer host and join. Each Open method activates a panel, clears
 * the hover flag on the current selection and moves curSelected into the new panel. Each Close
 * method hides the panel, clears hover flags on its children and returns curSelected to the button
 * that led there. The daily run seeds Unity's random generator from the UTC date and runs a
 * per-frame countdown that rebuilds the screen when the date changes. The join panel sets region,
 * filter and headings, then clears old listings and requests fresh matches, which ListMatches
 * turns into rows.
 */
using Steamworks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// There are three branches. Demo mode skips the menu and starts at once with both players on
	/// gamepads. A non-free build shows the credits instead. Only the free build opens the
	/// read-this panel.
	/// </summary>
	public void OpenReadThis ()
	{
		if (gc.demoMode) {
			gc.sessionDataBig.player1Controller = "Gamepad";
			gc.sessionDataBig.player2Controller = "Gamepad";
			PressedStartGame(2);
		} else if (!gc.freeVersion) {
			OpenCreditsMenu ();
		} else {
			readThis.SetActive (true);
			// The hover flag on the old selection is cleared before focus moves, so that button
			// does not stay highlighted; the other Open methods use the same order.
			curSelected.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
			curSelected = readThis.transform.Find ("ReadThisCloseButton").GetComponent<Selectable> ();

			if (gc.freeVersion)
				readThis.transform.Find ("FreeText").gameObject.SetActive (true);
			else
				readThis.transform.Find ("SteamText").gameObject.SetActive (true);
		}
	}

	public void CloseReadThis ()
	{
		// The yes/no screen is hidden as well, so closing leaves neither panel open.
		readThis.SetActive (false);
		yesNoScreen.gameObject.SetActive (false);

		// Hover flags on the character-select slots are cleared, so no slot reads as hovered when
		// focus returns to the read-this button.
		foreach (Transform child in characterSelect.transform) {
			if (child.GetComponent<MenuButtonHelper> ())
				child.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		}

		curSelected = transform.Find ("ReadThisButton").GetComponent<Selectable> ();
	}

	public void OpenFeedbackInfo ()
	{
		feedbackInfo.SetActive (true);
	}

	public void CloseFeedbackInfo ()
	{
		feedbackInfo.SetActive (false);
	}

	public void OpenGameStartMenu ()
	{
		// In demo mode the start menu stays closed and nothing else changes.
		if (gc.demoMode) {
			return;
		}

		gameStartMenu.SetActive (true);

		// Every panel shares the instructionText reference, so each Open method points it at its
		// own panel's text and blanks it.
		instructionText = gameStartMenu.transform.Find ("InstructionText").GetComponent<Text> ();
		instructionText.text = "";

		curSelected.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		curSelected = gameStartMenuContent.transform.Find ("QuickStartButton").GetComponent<Selectable> ();
	}

	public void CloseGameStartMenu ()
	{
		// The menu may be missing, but focus still moves back to the StartNewGame button either
		// way.
		if (gameStartMenu != null) {
			gameStartMenu.SetActive (false);

			foreach (Transform child in gameStartMenuContent.transform) {
				if (child.GetComponent<MenuButtonHelper> ())
					child.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
			}
		}

		curSelected = transform.Find ("StartNewGame").GetComponent<Selectable> ();
	}

	/// <summary>
	/// Picks one or two random challenge mutators. On the server player only, it swaps them in for
	/// earlier entries while keeping mode settings, level filters and the original challenges.
	/// </summary>
	public void FindRandomMutators ()
	{
		List<Unlock> availableUnlocks = new List<Unlock> ();
		availableUnlocks.Add (gc.unlocks.GetUnlock ("NoGuns", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("NoMelee", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("RocketLaunchers", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("InfiniteAmmo", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("InfiniteAmmoNormalWeapons", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("InfiniteMeleeDurability", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("FullHealth", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("EveryoneHatesYou", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("SpeedUp", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("ZombieMutator", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("RogueVision", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("ExplodingBodies", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("NoCops", "Challenge"));
		availableUnlocks.Add (gc.unlocks.GetUnlock ("MixedUpLevels", "Challenge"));
		// The two time-limit mutators are offered only when neither the current nor the next level
		// feeling is FindBombs or HarmAtIntervals, which gives 16 candidates instead of 14.
		if (gc.levelFeeling != "FindBombs" && gc.levelFeeling != "HarmAtIntervals" && gc.sessionData.nextLevelFeeling != "FindBombs" && gc.sessionData.nextLevelFeeling != "HarmAtIntervals") {
			availableUnlocks.Add (gc.unlocks.GetUnlock ("TimeLimit", "Challenge"));
			availableUnlocks.Add (gc.unlocks.GetUnlock ("TimeLimitQuestsGiveMoreTime", "Challenge"));
		}

		// The argument list holds three 1s and two 2s. mutatorName3 is never filled here, so at
		// most two mutators are added below.
		int numMutators = gc.Choose (1, 1, 1, 2, 2);
		string mutatorName = string.Empty;
		string mutatorName2 = string.Empty;
		string mutatorName3 = string.Empty;

		Unlock curUnlock = null;
		Unlock curUnlock2 = null;
		Unlock curUnlock3 = null;

		int loopCount = 0;
		// Redraws while the pick is already an active challenge. It gives up after 100 draws and
		// keeps the last draw even if that one is active.
		do {
			curUnlock = availableUnlocks [UnityEngine.Random.Range (0, availableUnlocks.Count)];
			mutatorName = curUnlock.unlockName;
			loopCount++;
		} while (gc.challenges.Contains (mutatorName) && loopCount < 100);

		loopCount = 0;
		if (numMutators > 1) {
			// The second pick must differ from the first, must not list the first in its
			// cancellations and must not already be active. After 100 failed draws the last draw
			// is kept as it is.
			do {
				curUnlock2 = availableUnlocks [UnityEngine.Random.Range (0, availableUnlocks.Count)];
				mutatorName2 = curUnlock2.unlockName;
				loopCount++;
				if (mutatorName2 != mutatorName && !curUnlock2.cancellations.Contains (mutatorName) && !gc.challenges.Contains (mutatorName2))
					break;
			} while (loopCount < 100);
		}




		// Only the server player changes the challenge list here; for other players this method
		// ends after the picks.
		if (gc.serverPlayer) {
			List<string> originalChallenges = new List<string> ();
			for (int i = 0; i < gc.challenges.Count; i++) {
				originalChallenges.Add (gc.challenges [i]);
			}

			bool removeChallenge = false;
			// Each pass removes one entry that is not kept, then rescans from the start, because
			// removing inside the for loop would shift the indices still to be visited. The loop
			// stops after a full pass with no removal. For example, [Endless, NoGuns, SpeedUp]
			// with nothing original drops NoGuns, then SpeedUp, then ends.
			do {
				removeChallenge = false;

				for (int i = 0; i < gc.challenges.Count; i++) {
					string curChallenge = gc.challenges [i];
					// Kept entries are the listed mode and level-selection settings, any entry
					// containing NoD_, and everything in originalChallenges; every other entry is
					// removed.
					if (curChallenge == "RandomMutators" || curChallenge == "NoSlums" || curChallenge == "NoIndustrial" || curChallenge == "NoPark" || curChallenge == "NoDowntown" || curChallenge == "NoUptown" || curChallenge == "Endless"
						|| curChallenge == "Sandbox" || curChallenge == "RandomLevelThemes" || curChallenge == "NewCharacterEveryLevel" || curChallenge == "LevelFeelingsEveryLevel" || curChallenge == "NoLevelFeelings" || curChallenge == "ContinuesMode"
						|| curChallenge == "QuickGame" || curChallenge.Contains ("NoD_") || gc.originalChallenges.Contains (curChallenge))
						continue;

					gc.challenges.Remove (curChallenge);
					removeChallenge = true;
					break;
				}
			} while (removeChallenge);

			gc.challenges.Add (mutatorName);

			// The extra names are added only when a pick was made; mutatorName2 stays empty when
			// numMutators is 1.
			if (mutatorName2 != string.Empty && mutatorName2 != null)
				gc.challenges.Add (mutatorName2);

			if (mutatorName3 != string.Empty && mutatorName3 != null)
				gc.challenges.Add (mutatorName3);

			gc.sessionDataBig.challenges = gc.challenges;
			gc.sessionDataBig.originalChallenges = gc.originalChallenges;

			gc.SetDailyRunText ();
		}
	}

	/// <summary>
	/// Builds the daily-run screen from a seed taken from the UTC date. The same day gives the same
	/// seed, so the character, the mutator count and the mutators are drawn in the same sequence.
	/// </summary>
	public void OpenDailyRunScreen()
	{
		dailyRunScreen.SetActive (true);
		curSelected.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		curSelected = dailyRunScreenContent.transform.Find ("StartDailyRunButton").GetComponent<Selectable> ();

		instructionText = dailyRunScreen.transform.Find ("InstructionText").GetComponent<Text> ();
		instructionText.text = "";

		// The invariant culture keeps the seed text independent of the system locale.
		dailyRunDate = DateTime.UtcNow.ToUniversalTime().ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		dailyRunSeed = dailyRunDate;

		// Stripping the slashes leaves eight digits in month-day-year order, which fit in an int.
		// Seeding Unity's shared generator fixes the sequence of the Random calls that follow.
		UnityEngine.Random.InitState (int.Parse (dailyRunSeed.Replace ("/", "")));

		List<string> chars = GameObject.Find ("CharacterSelectMenu").GetComponent<CharacterSelect> ().slotAgentTypes;
		dailyRunCharacter = chars [UnityEngine.Random.Range (0, chars.Count - 1)];

		List<Unlock> availableUnlocks = new List<Unlock> ();
		// Challenges marked unavailable are left out of the pool.
		for (int i = 0; i < gc.sessionDataBig.challengeUnlocks.Count; i++) {
			if (!gc.sessionDataBig.challengeUnlocks [i].unavailable)
				availableUnlocks.Add (gc.sessionDataBig.challengeUnlocks [i]);
		}

		// This allows up to three mutators, where FindRandomMutators allows at most two.
		dailyRunMutatorCount = gc.Choose (1, 1, 1, 2, 2, 3);
		dailyRunMutator = string.Empty;
		dailyRunMutator2 = string.Empty;
		dailyRunMutator3 = string.Empty;

		Unlock curUnlock = null;
		Unlock curUnlock2 = null;
		Unlock curUnlock3 = null;

		// The first pick takes any entry. Later picks are redrawn until they differ from every
		// earlier pick and do not list an earlier pick in their cancellations.
		curUnlock = availableUnlocks [UnityEngine.Random.Range(0, availableUnlocks.Count)];
		dailyRunMutator = curUnlock.unlockName;
		if (dailyRunMutatorCount > 1) {
			do {
				curUnlock2 = availableUnlocks [UnityEngine.Random.Range (0, availableUnlocks.Count)];
				dailyRunMutator2 = curUnlock2.unlockName;
			} while (dailyRunMutator2 == dailyRunMutator || curUnlock2.cancellations.Contains (dailyRunMutator));
		}
		if (dailyRunMutatorCount > 2) {
			do {
				curUnlock3 = availableUnlocks [UnityEngine.Random.Range (0, availableUnlocks.Count)];
				dailyRunMutator3 = curUnlock3.unlockName;
			} while (dailyRunMutator3 == dailyRunMutator || curUnlock3.cancellations.Contains (dailyRunMutator) || dailyRunMutator3 == dailyRunMutator2 || curUnlock3.cancellations.Contains (dailyRunMutator2));
		}

		// The handle is kept so that CloseDailyRunScreen can stop this countdown.
		dailyRunClockCoroutine = StartCoroutine (DailyRunClock ());

		Text t = dailyRunScreenContent.transform.Find ("DailyRunInfoText").GetComponent<Text>();
		Text t2 = dailyRunScreenContent.transform.Find ("DailyRunMutatorDetailsText").GetComponent<Text>();
		
		// Labels and names come from nameDB lookups, and yellow rich-text tags highlight the
		// values.
		t.text = gc.nameDB.GetName ("Date", "Interface") + ": <color=yellow>" + dailyRunDate + "</color>\n" + gc.nameDB.GetName ("Class", "Interface") + ": <color=yellow>" + gc.nameDB.GetName (dailyRunCharacter, "Agent") + "</color>";

		// Each mutator line is its display name, followed by the description looked up under the
		// same key with a D_ prefix.
		t2.text = "<color=yellow>" + gc.nameDB.GetName (dailyRunMutator, "Unlock") + "</color>: " + gc.nameDB.GetName ("D_" + dailyRunMutator, "Unlock");
		// Checking the Unlock objects works here because curUnlock2 and curUnlock3 stay null when
		// their loops do not run.
		if (curUnlock2 != null)
			t2.text += "\n<color=yellow>" + gc.nameDB.GetName (dailyRunMutator2, "Unlock") + "</color>: " + gc.nameDB.GetName ("D_" + dailyRunMutator2, "Unlock");
		if (curUnlock3 != null)
			t2.text += "\n<color=yellow>" + gc.nameDB.GetName (dailyRunMutator3, "Unlock") + "</color>: " + gc.nameDB.GetName ("D_" + dailyRunMutator3, "Unlock");
	}

	/// <summary>
	/// Updates the countdown every frame while dailyRunSeed is not empty. It rebuilds the screen
	/// once the UTC date no longer matches the date the run was built from.
	/// </summary>
	IEnumerator DailyRunClock ()
	{
		string myText = gc.nameDB.GetName ("NextDailyRun", "Interface") + ": <color=yellow>";

		Text dailyRunClockText = dailyRunScreenContent.transform.Find ("DailyRunClockText").GetComponent<Text> ();

		do {
			// This is the time left until UTC midnight, with each field zero-padded to two digits.
			// For example, at 20:15:30 UTC it shows 03:44:29.
			string hoursLeft = (23 - DateTime.UtcNow.ToUniversalTime().Hour).ToString ("00");
			string minutesLeft = (59 - DateTime.UtcNow.ToUniversalTime().Minute).ToString ("00");
			string secondsLeft = (59 - DateTime.UtcNow.ToUniversalTime().Second).ToString ("00");
			dailyRunClockText.text = myText + hoursLeft + ":" + minutesLeft + ":" + secondsLeft + "</color>";

			// RestartDailyRun stops this coroutine through CloseDailyRunScreen and starts a new
			// one for the new day.
			if (dailyRunDate != DateTime.UtcNow.ToUniversalTime().ToString ("MM/dd/yyyy", CultureInfo.InvariantCulture))
				RestartDailyRun ();
			
			yield return null;

		} while (dailyRunSeed != string.Empty);
	}

	/// <summary>
	/// Close must run first, because it stops the old clock coroutine before Open starts a new one
	/// and overwrites the handle.
	/// </summary>
	public void RestartDailyRun ()
	{
		Debug.Log ("RestartDailyRun");
		CloseDailyRunScreen ();
		OpenDailyRunScreen ();
	}

	public void CloseDailyRunScreen ()
	{
		dailyRunScreen.SetActive (false);

		foreach (Transform child in dailyRunScreenContent.transform) {
			if (child.GetComponent<MenuButtonHelper> ())
				child.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		}

		// Focus returns to the daily-run button only when the start menu content exists.
		if (gameStartMenuContent != null) {
			curSelected = gameStartMenuContent.transform.Find ("DailyRunButton").GetComponent<Selectable> ();
		}

		StopCoroutine (dailyRunClockCoroutine);
	}

	/// <summary>
	/// Fills the credits text from the CreditsList object, points the shared scrollbar at this
	/// menu's bar and resets it.
	/// </summary>
	public void OpenCreditsMenu ()
	{
		creditsMenu.SetActive (true);

		instructionText = creditsMenu.transform.Find ("InstructionText").GetComponent<Text> ();
		instructionText.text = "";

		Text creditsListText = creditsMenuContent.transform.Find ("CreditsText").GetComponent<Text> ();
		creditsListText.text = GameObject.Find ("CreditsList").GetComponent<CreditsList> ().GetCreditsList ();
		creditsListText.text += "\n";

		curNumChoices = 20;

		curScrollBar = creditsMenu.transform.Find ("Scrollbar").GetComponent<Scrollbar> ();
		// Value 1 is the upper end of the scrollbar's 0 to 1 range.
		curScrollBar.value = 1;

		curSelected.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		curSelected = creditsMenu.transform.Find ("DoneButtonCreditsMenu").GetComponent<Selectable> ();
	}

	IEnumerator OpenCreditsMenu2 ()
	{
		yield return null;
	}

	public void CloseCreditsMenu ()
	{
		// Only the Done button's hover flag is reset here.
		if (creditsMenu != null) {
			creditsMenu.SetActive (false);
			creditsMenu.transform.Find ("DoneButtonCreditsMenu").GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		}

		if (gameStartMenuContent != null) {
			curSelected = curSelected = transform.Find ("ReadThisButton").GetComponent<Selectable> ();
		}
	}

	public void OpenMultiplayerMenu ()
	{
		multiplayerMenu.SetActive (true);

		instructionText = multiplayerMenu.transform.Find ("InstructionText").GetComponent<Text> ();
		instructionText.text = "";

		curSelected.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		curSelected = multiplayerMenuContent.transform.Find ("MultiplayerHostButton").GetComponent<Selectable> ();
	}

	public void CloseMultiplayerMenu ()
	{
		if (multiplayerMenu != null) {
			multiplayerMenu.SetActive (false);

			foreach (Transform child in multiplayerMenuContent.transform) {
				if (child.GetComponent<MenuButtonHelper> ())
					child.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
			}
		}

		// Focus returns to the button that opened this menu, if the start menu content exists.
		if (gameStartMenuContent != null) {
			curSelected = gameStartMenuContent.transform.Find ("MultiplayerMenuButton").GetComponent<Selectable> ();
		}
	}

	IEnumerator FindExternalIP()
	{
		yield return null;
	}

	IEnumerator FindFakePing ()
	{
		yield return null;
	}

	/// <summary>
	/// Prefills the host form from saved session values and uses defaults for empty ones. On
	/// console or Steam builds, an empty player name is replaced with the platform user name and
	/// the field is locked.
	/// </summary>
	public void OpenMultiplayerHost()
	{
		// The external address is looked up only when none is stored or when it holds the
		// unassigned marker.
		if (gc.sessionDataBig.externalIP == string.Empty || gc.sessionDataBig.externalIP == null || gc.sessionDataBig.externalIP == "UNASSIGNED_SYSTEM_ADDRESS")
			StartCoroutine (FindExternalIP ());

		multiplayerHost.SetActive (true);

		instructionText = multiplayerHost.transform.Find ("InstructionText").GetComponent<Text> ();
		instructionText.text = "";

		// Each field gets its saved value or an empty string, and its placeholder text comes from
		// nameDB.
		if (gc.sessionDataBig.multGameTitle == string.Empty || gc.sessionDataBig.multGameTitle == null)
			GameObject.Find ("HostNameField").GetComponent<InputField> ().text = string.Empty;
		else
			GameObject.Find ("HostNameField").GetComponent<InputField> ().text = gc.sessionDataBig.multGameTitle;
		GameObject.Find ("HostNameField").transform.Find ("Placeholder").GetComponent<Text> ().text = gc.nameDB.GetName ("HostNamePlaceholder", "Interface");


		if (gc.sessionDataBig.multPlayerName == string.Empty || gc.sessionDataBig.multPlayerName == null)
			GameObject.Find ("HostPlayerNameField").GetComponent<InputField> ().text = string.Empty;
		else
			GameObject.Find ("HostPlayerNameField").GetComponent<InputField> ().text = gc.sessionDataBig.multPlayerName;
		GameObject.Find ("HostPlayerNameField").transform.Find ("Placeholder").GetComponent<Text> ().text = gc.nameDB.GetName ("HostPlayerNamePlaceholder", "Interface");


		if (gc.sessionDataBig.multPassword == string.Empty || gc.sessionDataBig.multPassword == null)
			GameObject.Find ("HostPasswordField").GetComponent<InputField> ().text = string.Empty;
		else
			GameObject.Find ("HostPasswordField").GetComponent<InputField> ().text = gc.sessionDataBig.multPassword;
		GameObject.Find ("HostPasswordField").transform.Find ("Placeholder").GetComponent<Text> ().text = gc.nameDB.GetName ("HostPasswordPlaceholder", "Interface");

		// An empty game name becomes "Game" plus a number from 0 to 999, since the int overload of
		// Random.Range excludes its upper bound.
		if (GameObject.Find ("HostNameField").GetComponent<InputField> ().text == string.Empty)
			GameObject.Find ("HostNameField").GetComponent<InputField> ().text = "Game " + UnityEngine.Random.Range (0, 1000);


		// Zero means no limit was saved, so the limit defaults to 4 players.
		if (gc.sessionDataBig.multPlayerLimit != 0)
			playerLimitSetting = gc.sessionDataBig.multPlayerLimit;
		else
			playerLimitSetting = 4;
		
		SetPlayerLimitText ();


		curSelected.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		curSelected = multiplayerHostContent.transform.Find ("HostNameButton").GetComponent<Selectable> ();


		// The level setting offers resuming only when a saved multiplayer game can be resumed.
		if (!canResumeSavedMultGame) {
			levelSettingHost = "NewGame";
		} else {
			levelSettingHost = "ResumeSavedGame";
		}

		SetLevelTextHost ();


		// A saved name is kept; only an empty one is replaced.
		if (GameObject.Find ("HostPlayerNameField").GetComponent<InputField> ().text == string.Empty) {
			// On a console build, the signed-in user name is used if online play is allowed.
			// Otherwise the refusal sound plays and the not-logged-in notice for the running
			// console platform is shown. The field is locked in both cases.
			if (gc.consoleVersion) {
				if (gc.consoleFunctions.CanPlayOnline ()) {
					GameObject.Find ("HostPlayerNameField").GetComponent<InputField> ().text = gc.consoleFunctions.GetUserName();
				} else {
					gc.audioHandler.PlayMust (gc.playerAgent, "CantDo");

					if (gc.xboxVersion)
						notificationType = "NotLoggedIntoXbox";
					else if (gc.ps4Version)
						notificationType = "NotLoggedIntoPS4";
					else if (gc.switchVersion)
						notificationType = "NotLoggedIntoSwitch";
					OpenNotification ();
				}
				
				GameObject.Find ("HostPlayerNameField").GetComponent<InputField> ().interactable = false;
			} else {
				// Steam builds follow the same pattern; other desktop builds keep the field
				// editable.
				if (gc.sessionDataBig.usingSteam) {
					if (SteamManager.Initialized) {
						GameObject.Find ("HostPlayerNameField").GetComponent<InputField> ().text = SteamFriends.GetPersonaName ();
					} else {
						gc.audioHandler.PlayMust (gc.playerAgent, "CantDo");
						notificationType = "NotLoggedIntoSteam";
						OpenNotification ();

					}

					GameObject.Find ("HostPlayerNameField").GetComponent<InputField> ().interactable = false;
				}
			}
		}
	}

	public void CloseMultiplayerHost()
	{
		multiplayerHost.SetActive (false);

		foreach (Transform child in multiplayerHostContent.transform) {
			if (child.GetComponent<MenuButtonHelper> ())
				child.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		}

		// Focus returns to the host button in the multiplayer menu.
		curSelected = multiplayerMenuContent.transform.Find ("MultiplayerHostButton").GetComponent<Selectable> ();
	}

	public void OpenMultiplayerJoin()
	{
		multiplayerJoin.SetActive (true);

		instructionText = multiplayerJoin.transform.Find ("InstructionText").GetComponent<Text> ();
		instructionText.text = "";

		// The free build hides the filter button and uses the region as it stands. Other builds
		// load the saved filter and region, defaulting the region to Far and saving that back.
		if (gc.freeVersion) {
			SetRegionText ();

			multiplayerJoinContent.transform.Find ("FilterButton").gameObject.SetActive (false);
		} else {
			multFilter = gc.sessionDataBig.multFilter;
			SetFilterText ();

			matchRegion = gc.sessionDataBig.regionSetting;
			if (matchRegion == string.Empty || matchRegion == null) {
				matchRegion = "Far";
				gc.sessionDataBig.regionSetting = "Far";
			}

			SetRegionText ();
		}

		multiplayerJoinContent.transform.Find ("ClientPlayerNameButton").transform.Find ("ClientPlayerNameField").transform.Find ("Placeholder").GetComponent<Text> ().text = gc.nameDB.GetName ("ClientPlayerNamePlaceholder", "Interface");


		curSelected.GetComponent<MenuButtonHelper> ().mouseEnteredSlot = false;
		if (gc.freeVersion) {
			curSelected = multiplayerJoinContent.transform.Find ("ClientPlayerNameButton").GetComponent<Selectable> ();
		} else {
			// With the region button hidden, the filter and refresh buttons move up to y 200 and y
			// 120 to close the gap, and focus starts on the filter button.
			if (gc.switchVersion || forNow) {
				curSelected = multiplayerJoinContent.transform.Find ("FilterButton").GetComponent<Selectable> ();

				multiplayerJoinContent.transform.Find ("RegionButton").gameObject.SetActive (false);

				RectTransform temp = multiplayerJoinContent.transform.Find ("FilterButton").GetComponent<RectTransform> ();
				temp.localPosition = new Vector3 (temp.localPosition.x, 200, temp.localPosition.z);

				temp = multiplayerJoinContent.transform.Find ("RefreshGamesButton").GetComponent<RectTransform> ();
				temp.localPosition = new Vector3 (temp.localPosition.x, 120, temp.localPosition.z);
			} else {
				curSelected = multiplayerJoinContent.transform.Find ("RegionButton").GetComponent<Selectable> ();
			}
		}

		// Heading labels come from nameDB; SetGameBrowserHeadingsSize sets their font size one
		// frame later.
		Transform gbh = gameBrowser.transform.Find ("GameBrowserHeadings").transform;
		gbh.Find ("PasswordProtectedHeading").transform.Find ("Text").GetComponent<Text> ().text = gc.nameDB.GetName ("PasswordProtectedHeading", "Interface");
		gbh.Find ("NumPlayersHeading").transform.Find ("Text").GetComponent<Text> ().text = gc.nameDB.GetName ("NumPlayersHeading", "Interface");
		gbh.Find ("GameNameHeading").transform.Find ("Text").GetComponent<Text> ().text = gc.nameDB.GetName ("GameNameHeading", "Interface");
		gbh.Find ("HostNameHeading").transform.Find ("Text").GetComponent<Text> ().text = gc.nameDB.GetName ("HostNameHeading", "Interface");
		gbh.Find ("LevelNameHeading").transform.Find ("Text").GetComponent<Text> ().text = gc.nameDB.GetName ("LevelNameHeading", "Interface");
		gbh.Find ("MutatorsHeading").transform.Find ("Text").GetComponent<Text> ().text = gc.nameDB.GetName ("Mutators", "Interface");
		gbh.Find ("VersionNumHeading").transform.Find ("Text").GetComponent<Text> ().text = gc.nameDB.GetName ("VersionNumHeading", "Interface");

		StartCoroutine (SetGameBrowserHeadingsSize (gbh));

		// The listings are refreshed every time the join panel opens.
		RefreshMatches();


		// This applies only when the name field is empty and Steam is in use. It fills in the
		// Steam persona name or shows the not-logged-in notice, and locks the field either way.
		if (multiplayerJoinContent.transform.Find ("ClientPlayerNameButton").transform.Find ("ClientPlayerNameField").GetComponent<InputField> ().text == string.Empty && gc.sessionDataBig.usingSteam) {
			if (SteamManager.Initialized) {
				multiplayerJoinContent.transform.Find ("ClientPlayerNameButton").transform.Find ("ClientPlayerNameField").GetComponent<InputField> ().text = SteamFriends.GetPersonaName();
			} else {
				gc.audioHandler.PlayMust (gc.playerAgent, "CantDo");
				notificationType = "NotLoggedIntoSteam";
				OpenNotification ();

			}

			multiplayerJoinContent.transform.Find ("ClientPlayerNameButton").transform.Find ("ClientPlayerNameField").GetComponent<InputField> ().interactable = false;
		}
	}

	/// <summary>
	/// Waits one frame, then sets six headings to font size 12; the password heading keeps its
	/// size.
	/// </summary>
	IEnumerator SetGameBrowserHeadingsSize (Transform gameBrowserHeadings)
	{
		yield return null;

		gameBrowserHeadings.Find ("NumPlayersHeading").transform.Find ("Text").GetComponent<Text> ().fontSize = 12;
		gameBrowserHeadings.Find ("GameNameHeading").transform.Find ("Text").GetComponent<Text> ().fontSize = 12;
		gameBrowserHeadings.Find ("HostNameHeading").transform.Find ("Text").GetComponent<Text> ().fontSize = 12;
		gameBrowserHeadings.Find ("LevelNameHeading").transform.Find ("Text").GetComponent<Text> ().fontSize = 12;
		gameBrowserHeadings.Find ("MutatorsHeading").transform.Find ("Text").GetComponent<Text> ().fontSize = 12;
		gameBrowserHeadings.Find ("VersionNumHeading").transform.Find ("Text").GetComponent<Text> ().fontSize = 12;
	}

	/// <summary>
	/// Clears the current listing and asks networkManagerExtra for a new list of matches.
	/// </summary>
	public void RefreshMatches ()
	{
		string tempMatchHost = string.Empty;
		// The match host is chosen only outside Steam and console builds. A region not covered by
		// the switch, such as the Far default, leaves the host empty.
		if (!gc.sessionDataBig.usingSteam && !gc.consoleVersion) {
			switch (matchRegion) {
			case "ClosestRegion":
				tempMatchHost = "mm.unet.unity3d.com";
				break;
			case "US":
				tempMatchHost = "us1-mm.unet.unity3d.com";
				break;
			case "EU":
				tempMatchHost = "eu1-mm.unet.unity3d.com";
				break;
			case "AP":
				tempMatchHost = "ap1-mm.unet.unity3d.com";
				break;
			}

			Debug.Log ("REGION: " + matchRegion + " - " + tempMatchHost);

			gc.networkManagerExtra.SetMatchHost (tempMatchHost, gc.networkManagerExtra.matchPort, true);
		}

		gameBrowserMessage.text = gc.nameDB.GetName ("SearchingForGames", "Interface");

		// Old row objects are destroyed and both lists are emptied before the new request, so rows
		// from the previous search never mix with new ones.
		for (int i = 0; i < matchesGo.Count; i++) {
			Destroy (matchesGo [i]);
		}
		matchesGo.Clear ();

		matchHelpers.Clear ();

		gc.networkManagerExtra.ListMatches ();
	}

	/// <summary>
	/// Builds one row per snapshot through ListIndividualMatchUnet, passing each row's index. A
	/// null or empty list shows the no-games message instead.
	/// </summary>
	public void ListMatches (List<MatchInfoSnapshot> matches)
	{
		Debug.Log ("Listing Matches...");

		RectTransform gameBrowserContentRT = gameBrowserContent.GetComponent<RectTransform>();

		if (matches == null || matches.Count == 0) {
			gameBrowserMessage.text = gc.nameDB.GetName ("NoGamesFound", "Interface");
		} else {
			gameBrowserMessage.text = "";
			for (int i = 0; i < matches.Count; i++) {
				ListIndividualMatchUnet (matches[i], i);
			}

			// A failure to start the scroll coroutine is logged instead of thrown, so the rows
			// already listed stay.
			try {
				StartCoroutine (SetGameListingScrolling (true));
			} catch {
				Debug.LogError ("Error doing list scrolling");
			}
		}
	}
}
