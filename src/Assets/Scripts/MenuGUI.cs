/*
 * Opens and closes the in-game and title menu. OpenMainMenu hides each active player's HUD by
 * setting CanvasGroup alpha to 0, then either stops time or blocks gameplay buttons. It sets which
 * of the Resume and New Game buttons can be used, and finally routes on
 * sessionDataBig.quitToMainMenuReason to reopen a particular submenu or notification.
 * CloseMainMenu undoes the HUD hiding and restores the time scale that OpenMainMenu saved in
 * previousTimeScale, so the two must be called as a pair in that order. AccessVirtualKeyboard and
 * DismissVirtualKeyboard share the virtualKeyboardType key: the first reads the current text of
 * the matching field and opens a console or Steamworks gamepad prompt, and the second writes the
 * result back into that same field. GetCreditsTextSize lays out the credits text over one frame,
 * and SetSplitScreen picks the split-screen mode from the camera aspect ratio.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{

/// <summary>
/// Activates the menu object first; Unity will not start a coroutine on an inactive GameObject, and
/// the coroutines started further down depend on this.
/// </summary>
public void OpenMainMenu(){
	gameObject.SetActive (true);
	// In demo mode on the title screen the menu is active but fully transparent.
	if (gc.demoMode && titleScreen) {
		GetComponent<CanvasGroup> ().alpha = 0;
	}
	if (!gc.demoMode) {
		firstUserSelect.SetActive (false);
	}
	// Hides cursor text and tooltips on every split-screen player's inventory interface; players 3
	// and 4 are touched only in four-player mode.
	if (gc.mainGUI.invInterface != null && !titleScreen) {
		gc.mainGUI.invInterface.HideCursorText ();	
		gc.mainGUI.invInterface.HideTooltip ();	
		if (gc.coopMode || gc.fourPlayerMode) {
			gc.mainGUI2.invInterface.HideCursorText ();	
			gc.mainGUI2.invInterface.HideTooltip ();	
			if (gc.fourPlayerMode) {
				gc.mainGUI3.invInterface.HideCursorText ();	
				gc.mainGUI3.invInterface.HideTooltip ();	
				gc.mainGUI4.invInterface.HideCursorText ();	
				gc.mainGUI4.invInterface.HideTooltip ();	
			}
		}
	}
	// Both flags are raised here, but CloseMainMenu clears only onMenuReal.
	onMenu = true;
	onMenuReal = true;
	if (gc.mainGUI.openedCharacterSelect) {
		gc.mainGUI.HideCharacterSelect ();
	}
	// HUD layers are hidden through alpha rather than deactivated, so they keep running;
	// CloseMainMenu sets the same alphas back to 1.
	gc.nonClickableGUI.GetComponent<CanvasGroup> ().alpha = 0;
	if (gc.gameEventsStarted) {
		gc.mainGUI.toolbar.GetComponent<CanvasGroup> ().alpha = 0;	
	}
	if (gc.coopMode || gc.fourPlayerMode) {
		if (gc.nonClickableGUI2 != null) {
			// Any exception from a missing player HUD is swallowed, which leaves the remaining
			// HUDs after the failing line visible. With threePlayer set, the fourth player's HUD
			// is not touched.
			try {
				gc.nonClickableGUI2.GetComponent<CanvasGroup> ().alpha = 0;
				gc.mainGUI2.toolbar.GetComponent<CanvasGroup> ().alpha = 0;	
				gc.coopMinimapSpot.GetComponent<CanvasGroup> ().alpha = 0;	
				if (gc.fourPlayerMode) {
					gc.nonClickableGUI3.GetComponent<CanvasGroup> ().alpha = 0;
					gc.mainGUI3.toolbar.GetComponent<CanvasGroup> ().alpha = 0;	
					if (!gc.sessionDataBig.threePlayer) {
						gc.nonClickableGUI4.GetComponent<CanvasGroup> ().alpha = 0;
						gc.mainGUI4.toolbar.GetComponent<CanvasGroup> ().alpha = 0;	
					}
				}
			} catch {
				
			}
		}
	}
	// Turning the active version label off and on makes Unity run its OnDisable and OnEnable
	// again; versionText2 is cycled only when versionText is inactive, and if neither is active
	// nothing happens.
	if (gc.versionText.gameObject.activeSelf) {
		gc.versionText.gameObject.SetActive (false);
		gc.versionText.gameObject.SetActive (true);
	} else {
		if (gc.versionText2.gameObject.activeSelf) {
			gc.versionText2.gameObject.SetActive (false);
			gc.versionText2.gameObject.SetActive (true);
		} 
	}
	gc.dailyRunText.gameObject.SetActive (false);
	StartCoroutine (PauseCoroutine ());
	StartCoroutine (CheckForJoystickInput ());
	// previousTimeScale is what CloseMainMenu restores. A scale of 0 at open is stored as 1, so
	// for example opening while mainTimeScale is 0 and then closing leaves mainTimeScale at 1, not
	// 0.
	previousTimeScale = gc.mainTimeScale;
	if (gc.mainTimeScale == 0) {
		previousTimeScale = 1;
	}

	// Time is stopped only in single-player once a game has started or in debug mode. Otherwise
	// time keeps running, and the "Menu" block is set to 1 for player indices 0 to 3, with
	// JustOpenedClosedMenuYield(true) started on mainGUI.
	if (!gc.multiplayerMode) {
		if (gc.sessionDataBig.startedGame || gc.debugMode) {
			gc.SetTimeScaleZero ();
		} else {
			try {
				gc.playerControl.SetCantPressGameplayButtons ("Menu", 1, 0);
				gc.playerControl.SetCantPressGameplayButtons ("Menu", 1, 1);
				gc.playerControl.SetCantPressGameplayButtons ("Menu", 1, 2);
				gc.playerControl.SetCantPressGameplayButtons ("Menu", 1, 3);
				gc.mainGUI.StartCoroutine (gc.mainGUI.JustOpenedClosedMenuYield (true));
			} catch {
			}
		}
	} else {
		try {
			gc.playerControl.SetCantPressGameplayButtons ("Menu", 1, 0);
			gc.playerControl.SetCantPressGameplayButtons ("Menu", 1, 1);
			gc.playerControl.SetCantPressGameplayButtons ("Menu", 1, 2);
			gc.playerControl.SetCantPressGameplayButtons ("Menu", 1, 3);	
			gc.mainGUI.StartCoroutine (gc.mainGUI.JustOpenedClosedMenuYield (true));
		} catch {
		}
	}	
	// Demo mode with a Resume button hides it; the else branch reads resumeGame without a null
	// check, so it must exist outside that case.
	if (gc.demoMode && resumeGame != null) {
		resumeGame.SetActive (false);
	} else {
		if (titleScreen) {
			// offlineSaveValid equal to 1, or the free version, disables Resume and dims its label
			// to alpha 0.5, while New Game is enabled at full alpha. New Game's colour is rebuilt
			// from Resume's label RGB. Any other value only sets canResumeSavedGame.
			if ((offlineSaveValid == 1 || gc.freeVersion) && !gc.demoMode) {
				resumeGame.GetComponent<Button> ().interactable = false;
				Color tempColor = resumeGame.transform.Find("Text").GetComponent<Text> ().color;
				resumeGame.transform.Find("Text").GetComponent<Text> ().color = new Color (tempColor.r, tempColor.g, tempColor.b, 0.5f);
				startNewGame.GetComponent<Button> ().interactable = true;
				startNewGame.transform.Find("Text").GetComponent<Text> ().color = new Color (tempColor.r, tempColor.g, tempColor.b, 1f);
			} else {
				canResumeSavedGame = true;
			}
			// onlineHostSaveValid equal to 2 allows resuming a saved multiplayer game; this method
			// sets neither resume flag back to false.
			if (onlineHostSaveValid == 2) {
				canResumeSavedMultGame = true;
			}
			// Loadouts are cleared every time the title menu opens.
			gc.sessionDataBig.ClearLoadouts ();
		} else {
			
			resumeGame.SetActive (true);
			// In a level, New Game is disabled at HomeBase, for any non-server player, after game
			// over, or once the level is finished.
			if (gc.levelType == "HomeBase" || !gc.serverPlayer || gc.questNotification.gameIsOver || gc.finishedLevel) {
				startNewGame.GetComponent<Button> ().interactable = false;
				Color tempColor = startNewGame.transform.Find("Text").GetComponent<Text> ().color;
				startNewGame.transform.Find("Text").GetComponent<Text> ().color = new Color (tempColor.r, tempColor.g, tempColor.b, 0.5f);
			} else {
				startNewGame.GetComponent<Button> ().interactable = true;
				Color tempColor = startNewGame.transform.Find("Text").GetComponent<Text> ().color;
				startNewGame.transform.Find("Text").GetComponent<Text> ().color = new Color (tempColor.r, tempColor.g, tempColor.b, 1f);
			}	
		}
	}
	// Sounds are paused only outside multiplayer; CloseMainMenu unpauses them under the same test.
	if (!gc.multiplayerMode) {
		gc.audioHandler.PauseAllSounds ();	
	}
	if(gc.mainGUI.questNotification != null){
		gc.mainGUI.questNotification.GetComponent<CanvasGroup> ().alpha = 0;
	}
	if (gc.playerAgent.mainGUI.statsScreen != null) {
		gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup> ().alpha = 0;
		if (gc.coopMode || gc.fourPlayerMode) {
			gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup> ().alpha = 0;
			if (gc.fourPlayerMode) {
				gc.playerAgent3.mainGUI.statsScreen.GetComponent<CanvasGroup> ().alpha = 0;
				gc.playerAgent4.mainGUI.statsScreen.GetComponent<CanvasGroup> ().alpha = 0;
			}
		}
	}
	gc.SetCursorVisible (true);
	// This test is the exact negation of the first-startup test below, so exactly one of them
	// runs. Either a default button gets focus here, or a first-run setup screen opens below. On
	// the title screen or in demo mode, Resume is focused only when canResumeSavedGame is true; in
	// a level, Resume is always focused.
	if ((!firstStartup && (gc.sessionDataBig.finishedTutorial || gc.freeVersion)) || (gc.demoMode || gc.sessionDataBig.startedGame || gc.debugMode)) {
		if (titleScreen || gc.demoMode) {
			if (!canResumeSavedGame) {
				curSelected = transform.Find ("StartNewGame").GetComponent<Selectable> ();
			} else {
				curSelected = transform.Find ("ResumeGame").GetComponent<Selectable> ();
			}
		} else {
			curSelected = transform.Find ("ResumeGame").GetComponent<Selectable> ();
		}
	}
	// Button texts are refreshed after the interactable states above have been set.
	resumeGame.GetComponent<MenuButtonHelper> ().SetupText ();
	startNewGame.GetComponent<MenuButtonHelper> ().SetupText ();
	SetInstructionText ();
	gc.proTip.SetProTipEscText ();
	string currentJoystick = string.Empty;
	// Input.GetJoystickNames returns an empty array when no joystick is known, and indexing it
	// throws. The catch leaves currentJoystick empty, which below means "no controller".
	try {
		currentJoystick = Input.GetJoystickNames()[0];
	} catch {

	}
	// First-run flow. IncreaseControllerType is called when the stored player-1 type does not
	// match the available input: on console when it is not "Gamepad", and on PC without a joystick
	// when it is.
	if ((firstStartup || (!gc.sessionDataBig.finishedTutorial && !gc.freeVersion)) && !gc.demoMode && !gc.sessionDataBig.startedGame && !gc.debugMode) {
		gc.sessionDataBig.playedLogoMenuAnimation = true;
		noTitleMusic = true;
		if (gc.consoleVersion) {
			if (gc.sessionDataBig.player1Controller != "Gamepad") {
				IncreaseControllerType ();
			}
			// On Xbox an empty user name opens the user select first; otherwise it goes straight
			// to controller select.
			if (gc.xboxVersion) {
				if (gc.consoleFunctions.GetUserName () == string.Empty) {
					onFirstUserSelect = true;
					OpenFirstUserSelect ();
				} else {
					OpenFirstControllerSelectConsole ();
				}
			} else {
				// On other consoles settings are saved straight away, and a fully opaque black
				// screen covers the menu until the tutorial is finished.
				gc.saveLoad.SaveSettings ();
				gc.saveLoad.SaveTechSettings (true);
				if (!gc.sessionDataBig.finishedTutorial) {
					blackScreen.SetActive (true);
					blackScreenCanvasGroup.alpha = 1;
				}
				StartCoroutine (CloseFirstControllerSelectConsole2 ());					
			}
		} else {
			// Five or more failed save-file creations show the save notification instead of any
			// setup screen.
			if (gc.saveLoad.couldNotCreateFile >= 5) {
				OpenFirstSaveNotification ();
			} else {
				if (currentJoystick != string.Empty) {
					OpenFirstControllerSelect ();
				} else {
					if (gc.sessionDataBig.player1Controller == "Gamepad") {
						IncreaseControllerType ();
					}
					OpenFirstGraphicsSelect ();
				}
			}
		}
	} else {
		// Outside the first-run flow, the read-this screen is marked viewed and saved through the
		// unlock data, but only on the PC title screen and not when arriving from a match invite.
		if (!gc.sessionDataBig.viewedReadThis && gc.sessionDataBig.quitToMainMenuReason != "InvitedToMatch") {
			if (titleScreen && !gc.demoMode) {
				if (!gc.consoleVersion) {
					gc.sessionDataBig.viewedReadThis = true;
					gc.playerAgent.gc.unlocks.SaveUnlockData ();
				}
			}
		}
	}
	// The nugget slot and mutator list are hidden on the title screen and in the free and demo
	// versions. mutatorList is assumed non-null whenever nuggetSlot is set.
	if (nuggetSlot != null) {
		if (titleScreen || gc.freeVersion || gc.demoMode) {
			nuggetSlot.SetActive (false);
			mutatorList.gameObject.SetActive (false);
		} else {			
			nuggetSlot.GetComponent<NuggetSlot> ().UpdateNuggetText ();
		}
	}
	// Routes on the reason stored when the game last quit to the main menu. Both empty and null
	// mean no routing, and an unrecognised reason opens nothing.
	if (gc.sessionDataBig.quitToMainMenuReason != string.Empty && gc.sessionDataBig.quitToMainMenuReason != null) {
		if(gc.sessionDataBig.quitToMainMenuReason == "CancelFromCharacterSelect"){
			OpenGameStartMenu ();
		} else {
			if (gc.sessionDataBig.quitToMainMenuReason == "OpenOnline") {
				OpenGameStartMenu ();
				OpenMultiplayerMenu ();
			} else {
				if (gc.sessionDataBig.quitToMainMenuReason == "CancelFromCharacterSelectMultHost") {
					// The three multiplayer cancel reasons run QuitToMainMenuClearStuff before the
					// menus reopen.
					gc.loadLevel.QuitToMainMenuClearStuff ();
					OpenGameStartMenu ();
					OpenMultiplayerMenu ();
					OpenMultiplayerHost ();
				} else {
					if (gc.sessionDataBig.quitToMainMenuReason == "CancelFromCharacterSelectMultJoin") {
						gc.loadLevel.QuitToMainMenuClearStuff ();
						OpenGameStartMenu ();
						OpenMultiplayerMenu ();
						OpenMultiplayerJoin ();
					} else {
						if (gc.sessionDataBig.quitToMainMenuReason == "CancelFromCharacterSelectMultLAN") {
							gc.loadLevel.QuitToMainMenuClearStuff ();
							OpenGameStartMenu ();
							OpenMultiplayerMenu ();
							OpenMultiplayerLAN ();
						} else {
							if (gc.sessionDataBig.quitToMainMenuReason == "DidDailyRun") {
								OpenGameStartMenu ();
								OpenDailyRunScreen ();
							} else {
								// Settings-related reasons reopen Settings; language, button-image
								// and lighting changes also save the settings.
								if (gc.sessionDataBig.quitToMainMenuReason == "ChangedLanguage") {
									OpenSettings ();
									OpenSettingsLanguages ();
									gc.saveLoad.SaveSettings ();
								} else {
									if (gc.sessionDataBig.quitToMainMenuReason == "ChangedControllerType") {
										OpenSettings ();
										OpenControlSetup ();
									} else {
										if (gc.sessionDataBig.quitToMainMenuReason == "ChangeButtonImages") {
											OpenSettings ();
											gc.saveLoad.SaveSettings ();
										} else {
											if (gc.sessionDataBig.quitToMainMenuReason == "ChangeLightingType") {
												OpenSettings ();
												gc.saveLoad.SaveSettings ();
											} else {
												// Each connection failure reopens Join when
												// multGameType is "Internet" and the LAN screen
												// otherwise. notificationType is set just before
												// OpenNotification is called.
												if (gc.sessionDataBig.quitToMainMenuReason == "Disconnected") {
													if (gc.sessionDataBig.multGameType == "Internet") {
														OpenGameStartMenu ();
														OpenMultiplayerMenu ();
														OpenMultiplayerJoin ();
													} else {
														OpenGameStartMenu ();
														OpenMultiplayerMenu ();
														OpenMultiplayerLAN ();
													}
													notificationType = "Disconnected";
													OpenNotification ();
												} else {
													if (gc.sessionDataBig.quitToMainMenuReason == "ServerQuit") {
														if (gc.sessionDataBig.multGameType == "Internet") {
															OpenGameStartMenu ();
															OpenMultiplayerMenu ();
															OpenMultiplayerJoin ();
														} else {
															OpenGameStartMenu ();
															OpenMultiplayerMenu ();
															OpenMultiplayerLAN ();
														}
														notificationType = "ServerQuit";
														OpenNotification ();
													} else {
														if (gc.sessionDataBig.quitToMainMenuReason == "Kicked") {
															if (gc.sessionDataBig.multGameType == "Internet") {
																OpenGameStartMenu ();
																OpenMultiplayerMenu ();
																OpenMultiplayerJoin ();
															} else {
																OpenGameStartMenu ();
																OpenMultiplayerMenu ();
																OpenMultiplayerLAN ();
															}
															notificationType = "Kicked";
															OpenNotification ();
														} else {
															// WrongPassword always reopens the Join screen,
															// whatever the game type.
															if (gc.sessionDataBig.quitToMainMenuReason == "WrongPassword") {
																OpenGameStartMenu ();
																OpenMultiplayerMenu ();
																OpenMultiplayerJoin ();
																notificationType = "WrongPassword";
																OpenNotification ();
															} else {
																if (gc.sessionDataBig.quitToMainMenuReason == "Banned") {
																	if (gc.sessionDataBig.multGameType == "Internet") {
																		OpenGameStartMenu ();
																		OpenMultiplayerMenu ();
																		OpenMultiplayerJoin ();
																	} else {
																		OpenGameStartMenu ();
																		OpenMultiplayerMenu ();
																		OpenMultiplayerLAN ();
																	}
																	notificationType = "Banned";
																	OpenNotification ();
																} else {
																	if (gc.sessionDataBig.quitToMainMenuReason == "WrongVersion") {
																		if (gc.sessionDataBig.multGameType == "Internet") {
																			OpenGameStartMenu ();
																			OpenMultiplayerMenu ();
																			OpenMultiplayerJoin ();
																		} else {
																			OpenGameStartMenu ();
																			OpenMultiplayerMenu ();
																			OpenMultiplayerLAN ();
																		}
																		// A WrongVersion reason is shown with the
																		// "DifferentVersions" notification type.
																		notificationType = "DifferentVersions";
																		OpenNotification ();
																	} else {
																		if (gc.sessionDataBig.quitToMainMenuReason == "ServerFull") {
																			if (gc.sessionDataBig.multGameType == "Internet") {
																				OpenGameStartMenu ();
																				OpenMultiplayerMenu ();
																				OpenMultiplayerJoin ();
																			} else {
																				OpenGameStartMenu ();
																				OpenMultiplayerMenu ();
																				OpenMultiplayerLAN ();
																			}
																			notificationType = "ServerFull";
																			OpenNotification ();
																		} else {
																			if (gc.sessionDataBig.quitToMainMenuReason == "InvitedToMatch") {
																				OpenGameStartMenu ();
																				OpenMultiplayerMenu ();
																				OpenMultiplayerJoin ();

																				// The console path passes -99 both for the lobby
																				// data lookups and to PressedJoinMatchConsole.
																				if (gc.consoleVersion) {
																					string lobbyPass = gc.consoleFunctions.GetLobbyData(-99, "password");
																					string lobbyVer = gc.consoleFunctions.GetLobbyData(-99, "version");
																					PressedJoinMatchConsole(-99, lobbyPass, lobbyVer);
																				} else {
																					// The invite is copied into tempID before
																					// inviteLobby is reset to Nil, so the invite is
																					// consumed once; the join still receives the lobby
																					// ID and its "password" and "version" metadata.
																					Steamworks.CSteamID tempID = gc.sessionDataBig.inviteLobby;
																					string lobbyPass = Steamworks.SteamMatchmaking.GetLobbyData (gc.sessionDataBig.inviteLobby, "password");
																					string lobbyVer = Steamworks.SteamMatchmaking.GetLobbyData (gc.sessionDataBig.inviteLobby, "version");
																					gc.sessionDataBig.inviteLobby = Steamworks.CSteamID.Nil;
																					PressedJoinMatchSteam (tempID, lobbyPass, lobbyVer);
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// The reason is kept while a quit to the main menu is still in progress, so the next open
		// can act on it.
		if(!gc.loadLevel.quittingToMainMenu){
			gc.sessionDataBig.quitToMainMenuReason = string.Empty;
		}
	}
	// Credits text is filled here, and GetCreditsTextSize then redoes the layout over one frame.
	if (titleScreen && !gc.demoMode) {
		Text creditsTextFake = transform.Find ("CreditsTextFake").GetComponent<Text> ();
		creditsTextFake.text = GameObject.Find ("CreditsList").GetComponent<CreditsList> ().GetCreditsList ();
		StartCoroutine (GetCreditsTextSize (creditsTextFake));
	}

	// Records, for players 1 to 4, whether their analog input reports a direction at the moment
	// the menu opens. An exception stops the updates, leaving the later flags at their previous
	// values.
	try {
		if (gc.playerControl.GetAnalogNEWS (1) != "None") {
			blockSelect = true;
		} else {
			blockSelect = false;
		}
		if (gc.playerControl.GetAnalogNEWS (2) != "None") {
			blockSelect2 = true;
		} else {
			blockSelect2 = false;
		}
		if (gc.playerControl.GetAnalogNEWS (3) != "None") {
			blockSelect3 = true;
		} else {
			blockSelect3 = false;
		}
		if (gc.playerControl.GetAnalogNEWS (4) != "None") {
			blockSelect4 = true;
		} else {
			blockSelect4 = false;
		}
	} catch { }
}
/// <summary>
/// Does nothing in demo mode once the death sequence has begun. Outside demo mode the short-circuit
/// means questNotification is never dereferenced here.
/// </summary>
public void CloseMainMenu(){
	if((!gc.demoMode || !gc.mainGUI.questNotification.deathSequenceBegan)){
	onMenuReal = false;
	gc.mainTimeScale = previousTimeScale;
	gameObject.SetActive (false);
	if(gc.mainGUI.questNotification != null){
		gc.mainGUI.questNotification.GetComponent<CanvasGroup> ().alpha = 1;
	}
	// Restores the HUD alphas that OpenMainMenu set to 0.
	if (gc.mainGUI.statsScreen != null) {
		gc.playerAgent.mainGUI.statsScreen.GetComponent<CanvasGroup> ().alpha = 1;
		if (gc.coopMode || gc.fourPlayerMode) {
			gc.playerAgent2.mainGUI.statsScreen.GetComponent<CanvasGroup> ().alpha = 1;
			if (gc.fourPlayerMode) {
				gc.playerAgent3.mainGUI.statsScreen.GetComponent<CanvasGroup> ().alpha = 1;
				gc.playerAgent4.mainGUI.statsScreen.GetComponent<CanvasGroup> ().alpha = 1;
			}
		}
	}
	gc.dailyRunText.gameObject.SetActive (true);
	gc.nonClickableGUI.GetComponent<CanvasGroup> ().alpha = 1;
	if (gc.gameEventsStarted) {
		gc.mainGUI.toolbar.GetComponent<CanvasGroup> ().alpha = 1;	
	}
	// Unlike OpenMainMenu there is no null check or try here, so in coop and four-player modes
	// these HUD objects must exist.
	if (gc.coopMode || gc.fourPlayerMode) {
		gc.nonClickableGUI2.GetComponent<CanvasGroup> ().alpha = 1;
		gc.mainGUI2.toolbar.GetComponent<CanvasGroup> ().alpha = 1;	
		gc.coopMinimapSpot.GetComponent<CanvasGroup> ().alpha = 1;	
		if (gc.fourPlayerMode) {
			gc.nonClickableGUI3.GetComponent<CanvasGroup> ().alpha = 1;
			gc.mainGUI3.toolbar.GetComponent<CanvasGroup> ().alpha = 1;	
			if (!gc.sessionDataBig.threePlayer) {
				gc.nonClickableGUI4.GetComponent<CanvasGroup> ().alpha = 1;
				gc.mainGUI4.toolbar.GetComponent<CanvasGroup> ().alpha = 1;	
			}
		}
	}
	if(gc.mainGUI.invInterface != null){
		// Flags player 1's inventory interface with justClosedMainMenu.
		gc.playerAgent.mainGUI.invInterface.justClosedMainMenu = true;
	}
	// Clears the hover flag on six buttons so a hovered state does not carry over to the next
	// open. Each named child must exist, or GetComponent on the null Find result throws.
	transform.Find ("ResumeGame").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;	
	transform.Find ("StartNewGame").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;	
	transform.Find ("SettingsButton").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;	
	transform.Find ("Quit").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;	
	transform.Find ("ReadThisButton").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;	
	transform.Find ("GiveFeedback").GetComponent<MenuButtonHelper>().mouseEnteredSlot = false;	
	if (gc.playerAgent != null) {
		// && binds tighter than ||: the cursor hides for a non-keyboard player outside debug, or
		// whenever hideCursor is set.
		if (gc.playerAgent.controllerType != "Keyboard" && !gc.debugMode || gc.hideCursor) {
			gc.SetCursorVisible (false);
		}
	}
	// Split-screen mode is recomputed on close only after a game has started and outside debug.
	if (gc.coopMode || gc.fourPlayerMode) {
		if (!gc.debugMode && gc.sessionDataBig.startedGame) {
			SetSplitScreen (false);
		}
	}
		// Single-player unpauses sounds. Multiplayer lifts the "Menu" block (value 0) for indices
		// 0 to 3 unless a cinematic is playing, and always starts
		// JustOpenedClosedMenuYield(false).
		if (!gc.multiplayerMode) {
			gc.audioHandler.UnPauseAllSounds ();	
		} else {
			if(!gc.cinematic){
				gc.playerControl.SetCantPressGameplayButtons ("Menu", 0, 0);
				gc.playerControl.SetCantPressGameplayButtons ("Menu", 0, 1);
				gc.playerControl.SetCantPressGameplayButtons ("Menu", 0, 2);
				gc.playerControl.SetCantPressGameplayButtons ("Menu", 0, 3);
			}
			gc.mainGUI.StartCoroutine(gc.mainGUI.JustOpenedClosedMenuYield(false));
		}
	}
}

/// <summary>
/// GameObject.Find only returns active objects, so the title panel is activated first, with its
/// canvas at alpha 0 so nothing shows. The layout group and size fitters are switched off so they
/// do not move the credits text while it is placed.
/// </summary>
IEnumerator GetCreditsTextSize(Text creditsTextFake){

	titleScreenPanel.SetActive (true);
	GameObject.Find ("TitleScreenPanelCanvas").GetComponent<CanvasGroup> ().alpha = 0f;

	GameObject.Find ("GameButtonsGroup").GetComponent<VerticalLayoutGroup> ().enabled = false;
	GameObject.Find ("MutatorsPanel").GetComponent<ContentSizeFitter> ().enabled = false;
	GameObject.Find ("TotemPanel").GetComponent<ContentSizeFitter> ().enabled = false;
	GameObject.Find ("CreditsTextFake").GetComponent<RectTransform> ().localPosition = new Vector3 (8f, 39f, 0f);

	// Converting to Vector2 drops z; the text ends up at y 38.5 with a width of 540.65 for the
	// measured frame.
	Vector2 locationTemp = GameObject.Find ("CreditsTextFake").GetComponent<RectTransform> ().localPosition;
	GameObject.Find ("CreditsTextFake").GetComponent<RectTransform> ().localPosition = new Vector2 (locationTemp.x, 38.5f);
	Vector2 sizeTemp = GameObject.Find ("CreditsTextFake").GetComponent<RectTransform> ().sizeDelta;
	GameObject.Find ("CreditsTextFake").GetComponent<RectTransform> ().sizeDelta = new Vector2 (540.65f, sizeTemp.y);
	creditsTextFake.text = GameObject.Find ("CreditsList").GetComponent<CreditsList> ().GetCreditsList ();
	// Waits one frame so Unity lays out the credits text, then restores the layout components,
	// hides the panel again and puts the text back at y 39.
	yield return null;

	GameObject.Find ("GameButtonsGroup").GetComponent<VerticalLayoutGroup> ().enabled = true;
	GameObject.Find ("MutatorsPanel").GetComponent<ContentSizeFitter> ().enabled = true;
	GameObject.Find ("TotemPanel").GetComponent<ContentSizeFitter> ().enabled = true;

	GameObject.Find ("TitleScreenPanelCanvas").GetComponent<CanvasGroup> ().alpha = 1f;
	titleScreenPanel.SetActive (false);

	GameObject.Find ("CreditsTextFake").GetComponent<RectTransform> ().localPosition = new Vector3 (8f, 39f, 0f);
}

	/// <summary>
	/// The default limit is 32 characters, and HostNameButton lowers it to 12. Existing text is
	/// read only when Steam or a console is in use; an unknown virtualKeyboardType leaves it empty.
	/// </summary>
	public void AccessVirtualKeyboard(){
		string existingText = string.Empty;
		uint maxChars = 32;
		if (gc.sessionDataBig.usingSteam || gc.consoleVersion) {
			switch(virtualKeyboardType){
			case "HostNameButton":
				existingText = GameObject.Find ("HostNameField").GetComponent<InputField>().text;
				maxChars = 12;
				break;
			case "HostPlayerNameButton":
				existingText = GameObject.Find ("HostPlayerNameField").GetComponent<InputField>().text;
				break;
			case "HostPasswordButton":
				existingText = GameObject.Find ("HostPasswordField").GetComponent<InputField>().text;
				break;
			case "ClientPlayerNameButton":
				existingText = multiplayerJoinContent.transform.Find ("ClientPlayerNameButton").transform.Find ("ClientPlayerNameField").GetComponent<InputField>().text;
				break;
			case "LANPlayerNameButton":
				existingText = GameObject.Find ("LANPlayerNameField").GetComponent<InputField>().text;
				break;
			case "LANHostPortButton":
				existingText = GameObject.Find ("LANHostPortField").GetComponent<InputField>().text;
				break;
			case "LANClientAddressButton":
				existingText = GameObject.Find ("LANClientAddressField").GetComponent<InputField>().text;
				break;
			case "LANClientPortButton":
				existingText = GameObject.Find ("LANClientPortField").GetComponent<InputField>().text;
				break;
			case "TwitchNameButton":
				existingText = GameObject.Find ("TwitchNameField").GetComponent<InputField>().text;
				break;
			case "TwitchChannelButton":
				existingText = GameObject.Find ("TwitchChannelField").GetComponent<InputField>().text;
				break;
			case "TwitchOAuthButton":
				existingText = GameObject.Find ("TwitchOAuthField").GetComponent<InputField>().text;
				break;
			case "EnterPassword":
				existingText = GameObject.Find ("PasswordEntryField").GetComponent<InputField>().text;
				break;
			case "CharacterName":
				existingText = GameObject.Find ("CharacterNameField").GetComponent<InputField>().text;
				break;
			case "CharacterDescription":
				existingText = GameObject.Find ("CharacterDescriptionField").GetComponent<InputField>().text;
				break;
			case "SetSeed":
				existingText = gc.mainGUI.setSeedScript.setSeedInputField.text;
				break;
			}
		}
		bool opened = false;
		if (gc.consoleVersion) {
			// The prompt title comes from nameDB for virtualKeyboardType under "Interface". The
			// Steamworks branch runs only after SteamManager has initialised.
			opened = gc.consoleFunctions.AccessVirtualKeyboard (gc.nameDB.GetName (virtualKeyboardType, "Interface"), maxChars, existingText);
		} else if (gc.sessionDataBig.usingSteam && SteamManager.Initialized) {
			opened = Steamworks.SteamUtils.ShowGamepadTextInput (Steamworks.EGamepadTextInputMode.k_EGamepadTextInputModeNormal, Steamworks.EGamepadTextInputLineMode.k_EGamepadTextInputLineModeSingleLine, gc.nameDB.GetName (virtualKeyboardType, "Interface"), maxChars, existingText);
		}
		// accessingVirtualKeyboard is raised only if a prompt actually opened;
		// DismissVirtualKeyboard lowers it again one frame later.
		if (opened) {
			accessingVirtualKeyboard = true;
		}
	}

	/// <summary>
	/// Steamworks callback for the gamepad text prompt. Entered text is read with a buffer of 32,
	/// and a cancelled prompt passes empty text with submitted false.
	/// </summary>
	private void OnGamepadTextInputDismissed(Steamworks.GamepadTextInputDismissed_t pCallback){
		bool submitted = false;
		string enteredText = string.Empty;
		if (pCallback.m_bSubmitted) {
			Steamworks.SteamUtils.GetEnteredGamepadTextInput (out enteredText, 32);
			submitted = true;
		}
		DismissVirtualKeyboard (submitted, enteredText);
	}
	
	/// <summary>
	/// Writes the returned text into the field matching the same virtualKeyboardType used when
	/// opening. A submitted password is sent on at once, a cancelled password prompt closes the
	/// entry, and any other cancel changes nothing.
	/// </summary>
	public void DismissVirtualKeyboard(bool submitted, string returnedText){
		if (submitted) {
			switch(virtualKeyboardType){
			case "HostNameButton":
				GameObject.Find ("HostNameField").GetComponent<InputField>().text = returnedText;
				break;
			case "HostPlayerNameButton":
				GameObject.Find ("HostPlayerNameField").GetComponent<InputField>().text = returnedText;
				break;
			case "HostPasswordButton":
				GameObject.Find ("HostPasswordField").GetComponent<InputField>().text = returnedText;
				break;
			case "ClientPlayerNameButton":
				multiplayerJoinContent.transform.Find ("ClientPlayerNameButton").transform.Find ("ClientPlayerNameField").GetComponent<InputField>().text = returnedText;
				break;
			case "LANPlayerNameButton":
				GameObject.Find ("LANPlayerNameField").GetComponent<InputField>().text = returnedText;
				break;
			case "LANHostPortButton":
				GameObject.Find ("LANHostPortField").GetComponent<InputField>().text = returnedText;
				break;
			case "LANClientAddressButton":
				GameObject.Find ("LANClientAddressField").GetComponent<InputField>().text = returnedText;
				break;
			case "LANClientPortButton":
				GameObject.Find ("LANClientPortField").GetComponent<InputField>().text = returnedText;
				break;
			case "TwitchNameButton":
				GameObject.Find ("TwitchNameField").GetComponent<InputField>().text = returnedText;
				break;
			case "TwitchChannelButton":
				GameObject.Find ("TwitchChannelField").GetComponent<InputField>().text = returnedText;
				break;
			case "TwitchOAuthButton":
				GameObject.Find ("TwitchOAuthField").GetComponent<InputField>().text = returnedText;
				break;
			case "EnterPassword":
				GameObject.Find ("PasswordEntryField").GetComponent<InputField>().text = returnedText;
				PressedSubmitPasswordButtonA ();
				break;
			case "SetSeed":
				gc.mainGUI.setSeedScript.setSeedInputField.text = returnedText;
				break;
			case "CharacterName":
				GameObject.Find ("CharacterNameField").GetComponent<InputField>().text = returnedText;
				break;
			case "CharacterDescription":
				GameObject.Find ("CharacterDescriptionField").GetComponent<InputField>().text = returnedText;
				break;
			}
		} else {
			switch(virtualKeyboardType){
			case "EnterPassword":
				ClosePasswordEntry ();
				break;
			}
		}
		// Started on gc rather than on this menu, so the reset still runs if the menu object has
		// been deactivated meanwhile.
		gc.StartCoroutine (StopAccessingVirtualKeyboard ());
	}

	/// <summary>
	/// The one-frame delay keeps accessingVirtualKeyboard true for the rest of the frame in which
	/// the prompt was dismissed.
	/// </summary>
	IEnumerator StopAccessingVirtualKeyboard(){
		yield return null;
		accessingVirtualKeyboard = false;
	}

	/// <summary>
	/// An aspect ratio outside 1.7 to 1.8 forces "Full" for both modes. For example, 16:10 (1.6)
	/// gives "Full", while 16:9 (about 1.778) uses the modes saved in sessionDataBig. When not
	/// starting a game, originalCamera's aspect is used, and with splitScreen on the camera object
	/// is activated around the check and deactivated afterwards.
	/// </summary>
	void SetSplitScreen(bool startingGame){
		if (startingGame) {
			if (gc.cameraScript.GetComponent<Camera> ().aspect < 1.7f || gc.cameraScript.GetComponent<Camera> ().aspect > 1.8f) {
				gc.splitScreenMode = "Full";
				gc.splitScreenModeFourPlayer = "Full";
			} else {			
				gc.splitScreenMode = gc.sessionDataBig.splitScreenMode;
				gc.splitScreenModeFourPlayer = gc.sessionDataBig.splitScreenModeFourPlayer;
			}
		} else {
			if (gc.splitScreen) {
				gc.cameraScript.gameObject.SetActive (true);
			}
			if (gc.cameraScript.originalCamera.aspect < 1.7f || gc.cameraScript.originalCamera.aspect > 1.8f) {
				gc.splitScreenMode = "Full";
				gc.splitScreenModeFourPlayer = "Full";
			} else {
				gc.splitScreenMode = gc.sessionDataBig.splitScreenMode;
				gc.splitScreenModeFourPlayer = gc.sessionDataBig.splitScreenModeFourPlayer;
			}
			if (gc.splitScreen) {
				gc.cameraScript.gameObject.SetActive (false);
			}
		}
	}
}
