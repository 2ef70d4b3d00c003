/*
 * Shows the loading-screen panel with the "generating floor" line, a load percentage and a random
 * tip that is removed once shown, and lets a multiplayer player back out with Escape or a gamepad
 * button. Awake binds the tip list to a list held in session data, so removals carry over to later
 * scenes. SetActualText writes the text and stores it in session data, and SetProTipLevelStart
 * restores it after the scene load. In multiplayer, IncreaseLoadAmount advances the percentage on
 * each call and swaps in a looping "waiting for host" animation while loading has barely started.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ProTip : MonoBehaviour {

	GameController gc;
	Transform tr;

	public List<string> proTips = new List<string> ();
	public List<string> earlyProTips = new List<string>();

	public Text myText;
	public float textTimer;
	public Animator animator;

	public bool messageOnScreen;
	public Text protipEscText;
	public Text protipEscTextJ;
	public Image protipEscImage;
	public bool protipOnScreen;

	public float loadTotal;
	public float loadAmount;
	public bool startingClient;

	public bool noPercentage;

	Coroutine waitingForHostCoroutine;

	void Awake () {
		gc = GameController.gameController;
		tr = transform;
		animator = tr.GetChild (0).GetComponent<Animator> ();
		myText = tr.GetChild (0).transform.GetChild (0).GetComponent<Text> ();
		// The tip list is a reference to a session-data list, not a copy, so SetActualText's
		// removals change the session list itself.
		proTips = gc.sessionDataBig.proTips;
		protipEscText = tr.GetChild (0).Find ("ProTipEscText").GetComponent<Text> ();
		protipEscTextJ = tr.GetChild (0).Find ("ProTipEscTextJ").GetComponent<Text> ();
		protipEscImage = tr.GetChild (0).Find ("ProTipEscImage").GetComponent<Image> ();

		// The early list is used until SetActualText sets finishedEarlyProTips after emptying it;
		// debug mode always uses the regular list.
		if (!gc.sessionDataBig.finishedEarlyProTips && !gc.debugMode) {
			proTips = gc.sessionDataBig.earlyProTips;
		} else {
			proTips = gc.sessionDataBig.proTips;
		}
		// A missing session list is replaced with an empty one so SetupProtips can fill it, and
		// the tip list and session data still point to the same list.
		if (proTips == null) {
			gc.sessionDataBig.earlyProTips = new List<string> ();
			proTips = gc.sessionDataBig.earlyProTips;
		}
	}


	void Start () {
		StartCoroutine (SetProTipLevelStart());
	}

	public IEnumerator SetProTipLevelStart () {

		// Tip lookups go through nameDB, so an empty list waits for fan translations, plus one
		// more frame, before SetupProtips fills it.
		if (gc.sessionDataBig.fanTranslationsOn && proTips.Count == 0) {
			while (!NameDB.gotFanTranslations) {
				yield return null;
			}
			yield return null;
		}

		protipOnScreen = true;

		SetupProtips ();
		// The panel only stays up when a load text was stored before the scene change and a game
		// has started; debug mode shows it anyway.
		if (gc.sessionDataBig.generatingFloorText == string.Empty || gc.sessionDataBig.generatingFloorText == null || !gc.sessionDataBig.startedGame) {
			if (!gc.debugMode) {
				gameObject.SetActive (false);
			} else {
				gameObject.SetActive (true);
				myText.text = gc.sessionDataBig.generatingFloorText;
				// && binds tighter than ||, so this reads (multiplayer and not HomeBase) or a
				// stored tip exists. The counter restarts at 1 of 8, and IncreaseLoadAmount moves
				// it to 2, which is 25%.
				if (gc.multiplayerMode && gc.levelType != "HomeBase" || (gc.sessionDataBig.proTipText != string.Empty && gc.sessionDataBig.proTipText != null)) {

					loadTotal = 8;
					loadAmount = 1;
					IncreaseLoadAmount ();
				} else {
					myText.text += "\n\n" + gc.sessionDataBig.proTipText;
				}
			}
		} else {
			gameObject.SetActive (true);
			myText.text = gc.sessionDataBig.generatingFloorText;
			if (gc.multiplayerMode && gc.levelType != "HomeBase" || (gc.sessionDataBig.proTipText != string.Empty && gc.sessionDataBig.proTipText != null)) {
			
				loadTotal = 8;
				loadAmount = 1;
				IncreaseLoadAmount ();
			} else {
				myText.text += "\n\n" + gc.sessionDataBig.proTipText;
			}
		}
			

		if (gc.multiplayerMode) {
			SetupEscText ();
		}
	}

	/// <summary>
	/// Only refills an empty list. It tries keys 1 to 999 and keeps each key whose looked-up text
	/// has no "E_". The second loop also runs when the early loop added nothing.
	/// </summary>
	public void SetupProtips(){
		if (proTips.Count == 0 && !gc.sessionDataBig.finishedEarlyProTips && !gc.debugMode) {
			for (int i = 1; i < 1000; i++) {
				string protipText = "Protip_Early_" + i;
				string testText = gc.nameDB.GetName (protipText, "Dialogue");
				if (!testText.Contains ("E_")) {
					if (!(gc.consoleVersion && (protipText == "Protip_Early_4"))) {
						proTips.Add (protipText);
					}
				}
			}
		}
		if (proTips.Count == 0) {
			for (int i = 1; i < 1000; i++) {
				string protipText = "Protip_" + i;
				string testText = gc.nameDB.GetName (protipText, "Dialogue");
				if (!testText.Contains ("E_")) {
					if (!(gc.consoleVersion && ((protipText == "Protip_4") || (protipText == "Protip_31")))) {
						proTips.Add (protipText);
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets the session text fields, so the next scene's SetProTipLevelStart finds an empty load
	/// text and hides the panel.
	/// </summary>
	public void ClearProTip () {

		gameObject.SetActive (false);
		gc.sessionDataBig.proTipText = string.Empty;
		protipEscText.gameObject.SetActive (false);
		protipEscTextJ.gameObject.SetActive (false);
		protipEscImage.gameObject.SetActive (false);

		protipOnScreen = false;

		gc.sessionDataBig.generatingFloorText = string.Empty;
		gc.sessionDataBig.proTipText = string.Empty;
	}

	public void SetProTipEscText () {
		if (gc.sessionDataBig.player1Controller == "Keyboard") {
			gc.sessionDataBig.proTipEscText = gc.nameDB.GetName ("Esc", "Interface") + " - " + gc.nameDB.GetName ("Menu", "Interface");
		} else {
			gc.sessionDataBig.proTipEscText = gc.nameDB.GetName ("Menu", "Interface");
		}
	}

	public void SetupEscText () {
		if (gc.sessionDataBig.player1Controller == "Keyboard") {
			protipEscText.text = gc.sessionDataBig.proTipEscText;
			protipEscText.gameObject.SetActive (true);
		} else {
			protipEscTextJ.text = gc.sessionDataBig.proTipEscText;
			protipEscTextJ.gameObject.SetActive (true);
			if (!gc.debugMode) {
				protipEscImage.sprite = gc.playerControl.buttonBack;
				protipEscImage.gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Each call stops any running waiting animation first, so at most one WaitingForHost loop
	/// writes to the text.
	/// </summary>
	public void IncreaseLoadAmount () {

		if (waitingForHostCoroutine != null) {
			StopCoroutine (waitingForHostCoroutine);
		}

		if (gc.multiplayerMode && gc.levelType != "HomeBase" || (gc.sessionDataBig.proTipText != string.Empty && gc.sessionDataBig.proTipText != null)) {
			loadAmount++;
			myText.text = gc.sessionDataBig.generatingFloorText;
			if ((gc.sessionDataBig.gameLanguage == "schinese") || (gc.sessionDataBig.gameLanguage == "koreana") || gc.sessionDataBig.specialCharacterSizeFitting) {
				myText.text += "\n";
			}
			// Stops the percentage division from using a zero total when the counter was never set
			// up.
			if (loadTotal == 0) {
				loadTotal = 8;
			}

			// With a total of 8, calls up to loadAmount 8 show at most 100%. At 9, 9/8 gives 112,
			// which ends the session as a disconnect unless the level is still rebuilding.
			if ((int)((loadAmount / loadTotal) * 100) > 100 && !gc.loadLevel.waitingForCompletedRebuildChangedObjectsOverTime) {
				gc.loadLevel.QuitToMainMenu ("Disconnected");
			} else {
				// Early in the load (count 1 or 2), a client, or any player flagged
				// startingClient, sees the animated wait instead of a percentage. startingClient
				// is cleared so the full-screen "initial" form runs only once.
				if (loadAmount <= 2 && (!gc.serverPlayer || startingClient) && gc.multiplayerMode) {
					if (startingClient) {
						waitingForHostCoroutine = StartCoroutine (WaitingForHost (true));
						startingClient = false;
					} else {
						waitingForHostCoroutine = StartCoroutine (WaitingForHost (false));
					}
				} else {
					if (!noPercentage) {
						if (gc.loadLevel.waitingForCompletedRebuildChangedObjectsOverTime) {
							myText.text += "\n" + gc.nameDB.GetName ("WaitingForHost", "Interface");
						} else {
							myText.text += "\n" + ((int)((loadAmount / loadTotal) * 100)) + "%";
						}

						if (gc.sessionDataBig.proTipText != string.Empty && gc.sessionDataBig.proTipText != null) {
							myText.text += "\n\n" + gc.sessionDataBig.proTipText;
						}
					}
				}
			}
		}


	}

	/// <summary>
	/// Redraws the text every half second with 1, 2, then 3 dots, then back to 1. It never ends by
	/// itself; only StopCoroutine in IncreaseLoadAmount or turning off the object stops it.
	/// </summary>
	IEnumerator	WaitingForHost (bool isInitial) {
		int numDots = 1;
		while (true) {
			if (isInitial) {
				myText.text = string.Empty;
				myText.text += "\n" + gc.nameDB.GetName ("WaitingForHost", "Interface");
			} else {
				myText.text = gc.sessionDataBig.generatingFloorText;
				if ((gc.sessionDataBig.gameLanguage == "schinese") || (gc.sessionDataBig.gameLanguage == "koreana") || gc.sessionDataBig.specialCharacterSizeFitting) {
					myText.text += "\n";
				}
				myText.text += "\n" + gc.nameDB.GetName ("WaitingForHostGenerateFloor", "Interface");
			}
			for (int i = 0; i < numDots; i++) {
				myText.text += ".";
			}

			
			if (isInitial) {
				// The initial form makes the later load line read as plain "Loading".
				gc.sessionDataBig.generatingFloorText = gc.nameDB.GetName ("Loading", "Interface");
			} else {
				if (gc.sessionDataBig.proTipText != string.Empty && gc.sessionDataBig.proTipText != null) {
					myText.text += "\n\n" + gc.sessionDataBig.proTipText;
				}
			}


			numDots++;
			if (numDots == 4) {
				numDots = 1;
			}
			yield return new WaitForSeconds (0.5f);
		}
	}

	/// <summary>
	/// The one-frame yield comes after the text is set and assets are unloaded, so the panel is
	/// drawn before the scene is changed.
	/// </summary>
	public IEnumerator SetProTipLevelEnd () {

		Debug.Log ("SetProTipLevelEnd");

		SetActualText ();


		Resources.UnloadUnusedAssets ();

		yield return null;

		if (!gc.multiplayerMode) {
			// Uses an in-place level change when the scene can be kept and its objects are already
			// awake. Otherwise the MainGame scene is loaded again.
			if (gc.noSceneChanges && gc.awakenedObjects && !gc.mustDoSceneChange) {
				gc.levelTransition.ChangeLevel ();
			} else {
				if (gc.mustDoSceneChange) {
					gc.dialogueBox.gameObject.SetActive (false);
					gc.mainGUI.transform.Find ("IntroText").gameObject.SetActive (false);
					gc.mainGUI.transform.Find ("AnimatedLogo").gameObject.SetActive (false);
				}
				SceneManager.LoadSceneAsync ("MainGame");
			}
		} else {
			
			Debug.Log ("Multiplayer Scene Change");
			// Both roles set the session multiplayer flag. The host waits for the clients to
			// leave, and a client sends its exit command.
			if (gc.serverPlayer) {
				gc.sessionDataBig.multiplayerMode = true;
				gc.networkManagerExtra.WaitForClientsToExitLevel ();
			} else {
				gc.sessionDataBig.multiplayerMode = true;
				gc.playerAgent.objectMult.CallCmdExitLevel ();
			}
		}
	}

	/// <summary>
	/// Picks the main line and tip from the next level type and the load state, shows them, and
	/// saves them to session data for the next scene. Any exception clears the text.
	/// </summary>
	public void SetActualText () {
		try{
			gameObject.SetActive (true);
			protipOnScreen = true;

			noPercentage = false;

			string mainText;
			string tipText;
			if (gc.sessionDataBig.nextLevelType == "HomeBase") {
			
				if (gc.demoMode) {
					mainText = "Get Psyched!";
				} else if (gc.loadLevel.switchLevelMessage == "CoopMode") {
					mainText = gc.nameDB.GetName ("GeneratingHomeCoop", "Interface");
				} else if (gc.loadLevel.switchLevelMessage == "NoCoop") {
					mainText = gc.nameDB.GetName ("GeneratingHomeNoCoop", "Interface");
				} else if (gc.loadLevel.switchLevelMessage == "SwitchedToKeyboard") {
					mainText = gc.nameDB.GetName ("GeneratingHomeKeyboard", "Interface");
				} else if (gc.loadLevel.switchLevelMessage == "SwitchedToGamepad") {
					mainText = gc.nameDB.GetName ("GeneratingHomeGamepad", "Interface");
				} else if (gc.levelType == "Tutorial") {
					mainText = gc.nameDB.GetName ("Loading", "Interface");
				} else {
					mainText = gc.nameDB.GetName ("GeneratingHome", "Interface");
					// Only this HomeBase branch turns off the blank line before the tip, and
					// IncreaseLoadAmount then stops drawing its percentage.
					noPercentage = true;
				}
				tipText = string.Empty;
			} else if (gc.sessionDataBig.nextLevelType == "Attract") {
				mainText = "Get Psyched!";
				tipText = string.Empty;
			} else if (gc.sessionDataBig.nextLevelType == "Tutorial") {
				mainText = gc.nameDB.GetName ("Loading", "Interface");
				tipText = string.Empty;
			} else if (gc.loadLevel.quittingToMainMenu) {
				mainText = gc.nameDB.GetName ("Loading", "Interface");
				tipText = string.Empty;
			} else if (!gc.sessionDataBig.startedGame && !gc.debugMode) {
				mainText = string.Empty;
				tipText = string.Empty;
			} else {
				// When scenes are kept, Awake does not run again, so the list is refilled here
				// once it is empty.
				if (gc.noSceneChanges) {
					SetupProtips ();
				}

				// Random.Range with ints excludes the upper bound, so a list of 5 gives 0 to 4. An
				// empty list gives 0, the index below throws, and the catch blanks the tip.
				int proTipNum = Random.Range (0, proTips.Count);

				gc.findFloorName ();
				mainText = gc.nameDB.GetName ("GeneratingFloor", "Interface");
				string protipText = gc.nameDB.GetName ("Protip", "Interface");
				if (gc.floorNameNum != "0") {
					mainText += " " + gc.floorNameNum;
				}
				if (gc.debugMode) {
					tipText = " ";
				} else {
					try {
						tipText = protipText + ": " + gc.nameDB.GetName (proTips [proTipNum], "Dialogue");
					} catch {
						tipText = " ";
						proTips.Clear ();
					}
				}
				try {
					// Removes the shown tip so it does not repeat until the list runs out. Remove
					// takes the first equal string; on an empty list the exception is ignored.
					proTips.Remove (proTips [proTipNum]);
				} catch {
				}

				// Emptying the early list marks it done, so the next Awake switches to the regular
				// tips.
				if (proTips.Count == 0 && !gc.sessionDataBig.finishedEarlyProTips && !gc.demoMode && !gc.debugMode) {
					gc.sessionDataBig.finishedEarlyProTips = true;
				}
			}
			myText.text = mainText;
			if (gc.sessionDataBig.nextLevelType != "HomeBase" && gc.sessionDataBig.nextLevelType != "Tutorial" && !gc.loadLevel.quittingToMainMenu) {
				if ((gc.sessionDataBig.gameLanguage == "schinese") || (gc.sessionDataBig.gameLanguage == "koreana") || gc.sessionDataBig.specialCharacterSizeFitting) {


					myText.text += "\n";
				}
				// Starts at 0%, matching the first line that IncreaseLoadAmount later rebuilds
				// from the stored texts.
				myText.text += "\n" + 0 + "%";
			}
			if (!noPercentage) {
				myText.text += "\n\n";
			}
			myText.text += tipText;
			gc.sessionDataBig.generatingFloorText = mainText;
			gc.sessionDataBig.proTipText = tipText;

			// Sorting order 9 draws this canvas above canvases with a lower order.
			GetComponent<Canvas> ().sortingOrder = 9;

			if (gc.multiplayerMode) {
				SetupEscText ();
			}
		} catch {
			myText.text = string.Empty;
			Debug.LogError ("SetActualText Error");
		}
	}


	/// <summary>
	/// Waits four frames before leaving. The host disconnects everyone first, and the quit reason
	/// depends on LAN, host or join.
	/// </summary>
	IEnumerator QuitLate () {
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		if (gc.serverPlayer) {
			gc.networkManagerExtra.DisconnectEveryone ();
		}
		if (gc.sessionDataBig.multGameType == "LAN") {
			gc.loadLevel.QuitToMainMenu ("CancelFromCharacterSelectMultLAN");
		} else if (gc.serverPlayer) {
			gc.loadLevel.QuitToMainMenu ("CancelFromCharacterSelectMultHost");
		} else {
			gc.loadLevel.QuitToMainMenu ("CancelFromCharacterSelectMultJoin");
		}

	}

	void Update () {
		// A positive textTimer hides the panel once it counts down; zero or less leaves it alone.
		if (textTimer > 0) {
			textTimer -= Time.deltaTime;
			if (textTimer <= 0) {
				gameObject.SetActive (false);
			}
		}

		// Any exception from the input checks is ignored, so this panel never breaks Update.
		if (protipOnScreen && gc.multiplayerMode) {
			try {
				if (Input.GetKeyDown (KeyCode.Escape) || gc.playerControl.rewiredPlayer [0].GetButtonDown ("StatsJ")) {
					StartCoroutine (QuitLate ());	
				}
			} catch {
			}
		}
	}
}
