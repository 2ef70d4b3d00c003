/*
 * Opens, closes and reports on one player's menu panels: the character select, the shared and
 * personal scrolling menus, character creation and the dialogue box. Each Show method plays a
 * sound, hides other interface, enables the panel's canvas and scroll views, raises open flags on
 * this and the other MainGUI instances, and starts show and scroll coroutines. Each Hide method
 * reverses this, guarded by a justClosed flag so the close animation and time-scale reset run
 * once. Several paths also change gc.mainTimeScale, restoring gc.selectedTimeScale on close.
 * GetInterfaceGO and IsInterfaceOpened map the same interface names to a GameObject and an open
 * flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler{

	/// <summary>
	/// With no argument the close is announced, so the sound and the non-clickable GUI restore can
	/// run.
	/// </summary>
	public void HideCharacterSelect (){
		HideCharacterSelect (true);
	}

	/// <summary>
	/// Restores the in-game HUD, closes the character select screen, and may then start the first
	/// character pick when the session still needs one.
	/// </summary>
	public void HideCharacterSelect(bool doAnnounce){

		// Only an announced close of an open select screen, with no menu up, restores the HUD. Off
		// the home base, the extra non-clickable GUIs follow the player count: 2 in coop, 3 or 4
		// in four-player mode depending on threePlayer. On the home base only the nugget display
		// comes back.
		if (openedCharacterSelect && !menuGUI.onMenu && doAnnounce){

			if (gc.levelType != "HomeBase"){
				gc.audioHandler.Play (agent, "HideInterface");
				gc.nonClickableGUI.gameObject.SetActive(true);
				if (gc.coopMode || gc.fourPlayerMode){
					gc.nonClickableGUI2.gameObject.SetActive(true);
					if (gc.fourPlayerMode){
						gc.nonClickableGUI3.gameObject.SetActive(true);
						if (!gc.sessionDataBig.threePlayer){
							gc.nonClickableGUI4.gameObject.SetActive(true);
						}
					}
				}
			}else{
				gc.nuggetDisplay.gameObject.SetActive(true);
			}
		}
			
		

		// Since && binds tighter than ||, this reads: load not yet complete, or (no forced
		// selection on the home base and no initial select running). So a forced home-base pick
		// after load keeps the screen open. Only player 1 closes it.
		if (!gc.loadCompleteEarly || (!gc.alphasMode && !gc.sessionDataBig.mustSelectCharacter || gc.levelType != "HomeBase") && !doingInitialCharacterSelect){
			if (agent.isPlayer == 1){
				ReturnQuestNotificationEndGame();
				gc.mainGUI.openedCharacterSelect = false;
				// Seat 0 gets an extra false argument that the other seats do not pass. Seats 1 to
				// 3 are released only when that player count is in use.
				characterSelectScript.UnAcceptChoice(0, doAnnounce, false);
				if (gc.coopMode || gc.fourPlayerMode){
					characterSelectScript.UnAcceptChoice(1, doAnnounce);
					if (gc.fourPlayerMode){
						characterSelectScript.UnAcceptChoice(2, doAnnounce);
						if (!gc.sessionDataBig.threePlayer){
							characterSelectScript.UnAcceptChoice(3, doAnnounce);
						}
					}
				}
				if (gc.coopMode || gc.fourPlayerMode){
					gc.mainGUI2.openedCharacterSelect = false;
					if (gc.fourPlayerMode){
						gc.mainGUI3.openedCharacterSelect = false;
						gc.mainGUI4.openedCharacterSelect = false;
					}
				}
				// While justClosedCharacterSelect is true, repeat calls skip the hide animation
				// and the second sound.
				if (!justClosedCharacterSelect){
					justClosedCharacterSelect = true;
					StartCoroutine(HideInterfaceAnim("CharacterSelect"));
					gc.audioHandler.Play (agent, "HideInterface");
				}
			}
		}


		// Leaving the select screen on the home base resets elevatorLevel to -1.
		if (gc.levelType == "HomeBase"){
			gc.sessionDataBig.elevatorLevel = -1;
		}

		//if first time (alphasMode or newGame), start initial character selection as well.
		if (!doingInitialCharacterSelect){
			if (!gc.loadCompleteEarly && agent.isPlayer == 1 && !questNotification.gameIsOver){
				// Runs on the home base when alphasMode or mustSelectCharacter is set, or in
				// multiplayer when no newCharacter is stored yet.
				if (gc.levelType == "HomeBase" && (gc.alphasMode || gc.sessionDataBig.mustSelectCharacter) || (gc.multiplayerMode && (gc.sessionDataBig.newCharacter == string.Empty || gc.sessionDataBig.newCharacter == null))){

					if (gc.multiplayerMode){
						if (gc.sessionDataBig.newCharacter == string.Empty || gc.sessionDataBig.newCharacter == null){
							// Picks which agentName slot to reuse. With loadedPlayerColor 0 slot 1
							// is read; with loadedPlayerColor 3 slot 3 is read. A non-empty name
							// becomes newCharacter and the initial select is skipped.
							int useColor = 1;
							if (gc.loadedPlayerColor != 0){
								useColor = gc.loadedPlayerColor;
							}
							if (gc.sessionData.agentName[useColor] != string.Empty && gc.sessionData.agentName[useColor] != null){
								gc.sessionDataBig.newCharacter = gc.sessionData.agentName[useColor];
								return; //already have a character...
							}
						}
					}
	

					StartCoroutine(InitialCharacterSelect());
				}
			}
		}
	}

	/// <summary>
	/// Coroutine that hides the agent and waits for loading. It then shows the select screen, or in
	/// multiplayer on the home base assigns a fixed character by player color.
	/// </summary>
	public IEnumerator InitialCharacterSelect(){
		Debug.Log ("InitialCharacterSelect");
		agent.SetInvisible(true);
		agent.statusEffects.Disappear (true);

		// The flag keeps HideCharacterSelect from closing the screen or restarting this coroutine
		// while the pick is in progress.
		if (gc.multiplayerMode && gc.levelType != "HomeBase" && !questNotification.gameIsOver){
			doingInitialCharacterSelect = true;
		}

		// Read before the wait, so a restore that began before client data arrived is still seen
		// afterwards.
		bool doingClientRestoringCharacter = gc.clientRestoringCharacter;
		if (!gc.serverPlayer){
			while (!gc.loadedClientData){
				yield return null;
			}
		}

		bool canContinue = true;
		// A restore that started and did not fail ends the coroutine here and clears the flag. The
		// fail flag is always reset so it cannot affect a later run.
		if (doingClientRestoringCharacter && !gc.clientRestoringCharacterFail){
			doingInitialCharacterSelect = false;
			canContinue = false;
		}
		gc.clientRestoringCharacterFail = false;
		
		if (canContinue){//not doing restoring character otherwise, continue on from there.
			while (!gc.loadCompleteEarly){//now do once this step is completed, because important initial game stuff was moved there.
				yield return null;
			}
			Debug.Log ("InitialCharacterSelect2");
			// The do-while waits at least one frame, then holds while the main menu object is
			// active.
			do{ //don't open during main menu
				yield return null;
			} while (gc.mainGUI.menuGUI.gameObject.activeSelf);
			Debug.Log ("InitialCharacterSelect3 " + gc.levelType);
			if (gc.multiplayerMode && gc.levelType != "HomeBase"){
				gc.mainGUI.fader.GetComponent<Fader>().FadeIn(); //not always coming in from the fade code in the loadLevel.SetupMore5()...
			}
			gc.mainGUI.proTip.gameObject.SetActive(false);
			gc.mainGUI.proTip.ClearProTip();
			if (gc.multiplayerMode){
				gc.playerAgent.objectMult.ShowChatCommand("Welcome");
			}
			if (!gc.multiplayerMode || gc.levelType != "HomeBase"){
				ShowCharacterSelect ();
			}

			// In multiplayer on the home base nothing is chosen on screen. Colors 1 to 4 each map
			// to a fixed character; any other color keeps the stored newCharacter. The agent is
			// then reappeared, transformed to that character and its hitbox set up again.
			if (gc.multiplayerMode && gc.levelType == "HomeBase"){
				agent.statusEffects.Reappear ();
				if (agent.playerColor == 1){
					gc.sessionDataBig.newCharacter = "Hobo";
				}else if (agent.playerColor == 2){
					gc.sessionDataBig.newCharacter = "Soldier";
				}else if (agent.playerColor == 3){
					gc.sessionDataBig.newCharacter = "Gangbanger";
				}else if (agent.playerColor == 4){
					gc.sessionDataBig.newCharacter = "Thief";
				}
				gc.spawnerMain.TransformAgent(agent, gc.sessionDataBig.newCharacter); //just in case there's some mismatch
				// Clearing hasSetup and prevDir makes StartSetup2 and later direction updates
				// rebuild the hitbox for the new character.
				agent.agentHitboxScript.hasSetup = false;
				agent.agentHitboxScript.StartSetup2();
				agent.agentHitboxScript.prevDir = string.Empty;
				
				gc.mainGUI.curtains.SetActive(true);
				gc.mainGUI.fader.SetActive(true);
				gc.mainGUI.fader.GetComponent<Animator>().Play("FadedOut", 0, 0f);


				// Non-server clients run SetupMore5 themselves and then ask the server to check
				// the home-base select state. The server skips both calls.
				if (!gc.serverPlayer){
					gc.loadLevel.SetupMore5();
				}

				agent.objectMult.CharacterSelected(gc.sessionDataBig.newCharacter);
				doingInitialCharacterSelect = false;
				if (!gc.serverPlayer){
				gc.playerAgent.objectMult.CallCmdCheckIfOnHomeBaseCharacterSelect();
				}
			}

		}
	}

	/// <summary>
	/// Opens the shared scrolling menu for an interaction with otherObject. type both sets the menu
	/// content and, for FreeItems, the time scale.
	/// </summary>
	public void ShowScrollingMenu (string type, PlayfieldObject otherObject, Agent myAgent){

		Debug.Log ("Show Scrolling Menu " + type);

		gc.audioHandler.Play (agent, "ShowInterface"); //play before HideEverything
		HideEverything ();
		HideLocalCoopStuff();
		// The GraphicRaycaster is enabled only for keyboard players, so mouse clicks reach the
		// menu only then.
		scrollingMenu.GetComponent<Canvas>().enabled = true;
		if (gc.playerAgent.controllerType == "Keyboard"){
			scrollingMenu.GetComponent<GraphicRaycaster>().enabled = true;
		}
		scrollingMenuScript.scrollView.enabled = true;
		if (scrollingMenuScript.scrollViewDetails != null){
			scrollingMenuScript.scrollViewDetails.enabled = true;
		}
		// agent is overwritten two lines later, so myAgent is the value the menu keeps.
		scrollingMenuScript.agent = agent;
		scrollingMenuScript.otherObject = otherObject;
		scrollingMenuScript.menuType = type;
		scrollingMenuScript.agent = myAgent;
		openedScrollingMenu = true;
		gc.mainGUI.openedScrollingMenu = true;
		// Every MainGUI in use is marked as having a scrolling menu open, not only this player's.
		if (gc.coopMode || gc.fourPlayerMode){
			gc.mainGUI2.openedScrollingMenu = true;
			if (gc.fourPlayerMode){
				gc.mainGUI3.openedScrollingMenu = true;
				gc.mainGUI4.openedScrollingMenu = true;
			}
		}
		curSelectedChild = 0;
		scrollingMenuScript.OpenScrollingMenu ();
		StartCoroutine (ShowInterfaceAnim ("ScrollingMenu"));
		StartCoroutine (scrollingMenuScript.ScrollingMenuCoroutine());

		HideExtraInfoAndMinimap();
		// FreeItems slows the game to 0.2 only outside multiplayer. HideScrollingMenu restores
		// gc.selectedTimeScale.
		if (type == "FreeItems" && !gc.multiplayerMode){
			gc.mainTimeScale = 0.2f;
		}
	}

	/// <summary>
	/// Closes the shared scrolling menu, ends the interaction with its object, clears every
	/// player's open flag and restores time scale and gameplay buttons once.
	/// </summary>
	public void HideScrollingMenu(){
		// The hide sound is skipped when ShowInterface, BuyItem or AddTrait played recently, so a
		// purchase or quick reopen does not stack sounds.
		if (openedScrollingMenu && 
			!gc.audioHandler.soundsPlayingRecently.Contains ("ShowInterface") &&
			!gc.audioHandler.soundsPlayingRecently.Contains ("BuyItem") &&
			!gc.audioHandler.soundsPlayingRecently.Contains ("AddTrait") 
			){
			gc.audioHandler.Play (agent, "HideInterface");
		}
		if (scrollingMenuScript.menuType == "FreeItems"){
			gc.mainTimeScale = gc.selectedTimeScale;
		}
		if (scrollingMenuScript.otherObject != null){
			// Any exception from StopInteraction is swallowed. The reference is cleared only when
			// the call returns normally.
			try{
				scrollingMenuScript.otherObject.StopInteraction();
				scrollingMenuScript.otherObject = null;
			}catch{}
		}
		gc.mainGUI.openedScrollingMenu = false;
		if (gc.coopMode || gc.fourPlayerMode){
			gc.mainGUI2.openedScrollingMenu = false;
			if (gc.fourPlayerMode){
				gc.mainGUI3.openedScrollingMenu = false;
				gc.mainGUI4.openedScrollingMenu = false;
			}
		}
		if (!justClosedScrollingMenu){
			justClosedScrollingMenu = true;
			scrollingMenuScript.CloseScrollingMenu ();
			StartCoroutine(HideInterfaceAnim ("ScrollingMenu"));
			StartCoroutine (ReturnFromTimescaleZero ());
			// Gameplay buttons are re-armed only mid-level, after early load has completed.
			if (!gc.finishedLevel && gc.loadCompleteEarly){
				gc.playerControl.SetCantPressGameplayButtons("All", 0, 0);
			}
		}
	}

	/// <summary>
	/// Opens this agent's personal scrolling menu. The three trait types leave the rest of the
	/// interface up and hide only the world-space object buttons.
	/// </summary>
	public void ShowScrollingMenuPersonal(string type, PlayfieldObject otherObject){


		gc.audioHandler.Play (agent, "ShowInterface"); //play before HideEverything
		if (type == "UpgradeTrait" || type == "RemoveTrait" || type == "ChangeTraitRandom"){
			agent.worldSpaceGUI.HideObjectButtons();
		}else{
			HideEverything ();
		}
		scrollingMenuPersonal.GetComponent<Canvas>().enabled = true;
		if (gc.playerAgent.controllerType == "Keyboard"){
			scrollingMenuPersonal.GetComponent<GraphicRaycaster>().enabled = true;
		}
		scrollingMenuPersonalScript.scrollView.enabled = true;
		scrollingMenuPersonalScript.scrollViewDetails.enabled = true;
		scrollingMenuPersonalScript.otherObject = otherObject;
		scrollingMenuPersonalScript.menuType = type;
		scrollingMenuPersonalScript.agent = agent;
		openedScrollingMenuPersonal = true;
		curSelectedChild = 0;
		scrollingMenuPersonalScript.OpenScrollingMenu ();
		StartCoroutine(ShowInterfaceAnim ("ScrollingMenuPersonal"));
		if (gc.coopMode || gc.fourPlayerMode){
			HideToolbarAndOtherInfo();
		}
		StartCoroutine (scrollingMenuPersonalScript.ScrollingMenuCoroutine());

		// On the home base the primary player's nugget display is raised to sorting order 2 while
		// the menu is open; the hide path puts it back to 0.
		if (gc.levelType == "HomeBase" && agent == gc.playerAgent){
			gc.nuggetDisplay.GetComponent<Canvas>().sortingOrder = 2;
		}

		// Trait menus slow time to 0.2 only for a single local player with slowMotionMenus on, and
		// openedScrollingMenuPersonalSlow records that. In every other case the selected time
		// scale is set.
		if (type == "UpgradeTrait" || type == "RemoveTrait" || type == "ChangeTraitRandom"){
			if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && gc.sessionDataBig.slowMotionMenus){
				gc.mainTimeScale = 0.2f;
				openedScrollingMenuPersonalSlow = true;
			}else{
				gc.mainTimeScale = gc.selectedTimeScale;
			}
		}
	}

	/// <summary>
	/// Closes this agent's personal menu and ends both the menu's stored interaction and the
	/// agent's current interaction object.
	/// </summary>
	public void HideScrollingMenuPersonal(){
		if (openedScrollingMenuPersonal && 
			!gc.audioHandler.soundsPlayingRecently.Contains ("ShowInterface") &&
			!gc.audioHandler.soundsPlayingRecently.Contains ("BuyItem") &&
			!gc.audioHandler.soundsPlayingRecently.Contains ("AddTrait")
		){
			gc.audioHandler.Play (agent, "HideInterface");
		}
		if (scrollingMenuPersonalScript.otherObject != null){
			try{
				scrollingMenuPersonalScript.otherObject.StopInteraction();
				scrollingMenuPersonalScript.otherObject = null;
			}catch{}
		}
		if (agent.interactionHelper.interactionObjectReal != null){
			agent.interactionHelper.interactionObjectReal.StopInteraction();
		}
		// Coop restores the toolbar unconditionally. Four-player mode restores it later, only
		// mid-game and off the home base.
		if (gc.coopMode){
			ShowToolbarAndOtherInfo();
		}
		openedScrollingMenuPersonal = false;
		if (!justClosedScrollingMenuPersonal){
			justClosedScrollingMenuPersonal = true;
			scrollingMenuPersonalScript.CloseScrollingMenu ();
			StartCoroutine(HideInterfaceAnim ("ScrollingMenuPersonal"));
			StartCoroutine (ReturnFromTimescaleZero ());
			if (!gc.finishedLevel && gc.loadCompleteEarly){
				gc.playerControl.SetCantPressGameplayButtons("All", 0, 0);
			}
		}
		if (gc.levelType == "HomeBase" && agent == gc.playerAgent){
			gc.nuggetDisplay.GetComponent<Canvas>().sortingOrder = 0;
		}

		if (gc.fourPlayerMode && !gc.mainGUI.questNotification.gameIsOver && gc.levelType != "HomeBase"){
			ShowToolbarAndOtherInfo();
		}

		openedScrollingMenuPersonalSlow = false;

	}

	/// <summary>
	/// Calls each listed player's personal-menu close and world-space hide, so opening the shared
	/// menu leaves no other local player's panel up.
	/// </summary>
	public void HideLocalCoopStuff(){ //this is a client/server interaction thing mainly. 
		for (int i = 0; i < gc.playerAgentList.Count; i++){
			gc.playerAgentList[i].mainGUI.HideScrollingMenuPersonal();
			gc.playerAgentList[i].worldSpaceGUI.HideEverything();
		}
	}

	/// <summary>
	/// Opens character creation for a custom character slot. The free version only plays CantDo.
	/// </summary>
	public void ShowCharacterCreation (PlayfieldObject otherObject, Agent myAgent, int slotNumber){

		if (gc.freeVersion){
			gc.audioHandler.PlayMust(gc.playerAgent, "CantDo");
			return;
		}

		// Each player's current selection is saved in previousCurSelectedCharSelect before the
		// creator takes over navigation.
		for (int i = 0; i < gc.playerAgentList.Count; i++){
			gc.playerAgentList[i].mainGUI.previousCurSelectedCharSelect = gc.playerAgentList[i].mainGUI.curSelected;
		}

		openedCharacterCreation = true;
		characterCreation.GetComponent<GraphicRaycaster>().enabled = true;
		characterCreationScript.scrollViewLoad.enabled = true;
		characterCreationScript.scrollViewTraits.enabled = true;
		characterCreationScript.scrollViewItems.enabled = true;
		characterCreationScript.scrollViewAbilities.enabled = true;
		characterCreationScript.agent = agent;
		characterCreationScript.otherObject = otherObject;
		characterCreationScript.agent = myAgent;
		// The stored slot is offset by 32, so slotNumber 33 becomes 1.
		characterCreationScript.slotNumber = slotNumber - 32;
		RemoveQuestNotificationEndGame();
		gc.mainGUI.openedCharacterCreation = true;
		if (gc.coopMode || gc.fourPlayerMode){
			gc.mainGUI2.openedCharacterCreation = true;
			if (gc.fourPlayerMode){
				gc.mainGUI3.openedCharacterCreation = true;
				gc.mainGUI4.openedCharacterCreation = true;
			}
		}
		curSelectedChild = 0;
		characterCreationScript.OpenCharacterCreation();
		StartCoroutine(ShowCharacterCreation2 (otherObject, myAgent, slotNumber));

	}

	/// <summary>
	/// Finishes opening character creation. Input is blocked until the creator is ready, then the
	/// canvas, scroll views and cursor are enabled.
	/// </summary>
	private IEnumerator ShowCharacterCreation2 (PlayfieldObject otherObject, Agent myAgent, int slotNumber){

		gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = true;
		gc.mainGUI.noInterfaceControl = true;
		// Only a real console build (not fakeConsole) waits for loadedCharacter. The black screen
		// and noInterfaceControl block input during that wait.
		if (gc.consoleVersion && !gc.fakeConsole){
			while (!characterCreationScript.loadedCharacter){
				yield return null;
			}
		}
		gc.menuGUI.blackScreenCanvasGroup.blocksRaycasts = false;
		gc.mainGUI.noInterfaceControl = false;


		gc.audioHandler.PlayMust (agent, "ShowInterface"); //play before HideEverything

		characterCreation.GetComponent<Canvas>().enabled = true;
		characterCreationScript.loadedCharacter = true;
		characterCreation.GetComponent<Canvas>().enabled = true;
		characterCreation.GetComponent<GraphicRaycaster>().enabled = true;
		characterCreationScript.scrollViewLoad.enabled = true;
		characterCreationScript.scrollViewTraits.enabled = true;
		characterCreationScript.scrollViewItems.enabled = true;
		characterCreationScript.scrollViewAbilities.enabled = true;
		StartCoroutine(characterCreationScript.ScrollingMenuCoroutine());

		HideExtraInfoAndMinimap();
		gc.SetCursorVisible(true);
	}

	/// <summary>
	/// Works as a back action: it closes the open sub-prompt named by selectedSpace, asks to cancel
	/// while editing, and closes the whole screen only when neither applies. Players other than
	/// player 1 are ignored.
	/// </summary>
	public void HideCharacterCreation(){
		if (agent.isPlayer != 1){
			return;
		}

		if (characterCreationScript.selectedSpace == "Load"){
			characterCreationScript.CloseLoad();
		}else if (characterCreationScript.selectedSpace == "CancelPrompt"){
			characterCreationScript.CloseCancelPrompt();
		}else if (characterCreationScript.selectedSpace == "SavePrompt"){
			characterCreationScript.CloseSavePrompt();
		}else if (characterCreationScript.selectedSpace == "ClearCharacterPrompt"){
			characterCreationScript.CloseClearCharacterPrompt();
		}else if (characterCreationScript.selectedSpace == "DeletePrompt"){
			characterCreationScript.CloseDeletePrompt();
		}else if (characterCreationScript.selectedSpace == "Notification"){
			characterCreationScript.CloseNotification();
		}else if (characterCreationScript.showingCharacterCreation){
			characterCreationScript.OpenCancelPrompt();
		}else{
			// Both the sound and the close always use PlayMust. The sound is skipped after a
			// recent ShowInterface or OpenMenu.
			if (openedCharacterCreation && 
			!gc.audioHandler.soundsPlayingRecently.Contains ("ShowInterface") &&
				!gc.audioHandler.soundsPlayingRecently.Contains ("OpenMenu")
			){
				gc.audioHandler.PlayMust (agent, "HideInterface");
			}
			if (characterCreationScript.otherObject != null){
				try{
					characterCreationScript.otherObject.StopInteraction();
					characterCreationScript.otherObject = null;
				}catch{}
			}
			gc.mainGUI.openedCharacterCreation = false;
			if (gc.coopMode || gc.fourPlayerMode){
				gc.mainGUI2.openedCharacterCreation = false;
				if (gc.fourPlayerMode){
					gc.mainGUI3.openedCharacterCreation = false;
					gc.mainGUI4.openedCharacterCreation = false;
				}
			}
			// Disables the canvas, raycaster and all four scroll views directly; no hide animation
			// runs for this panel.
			if (!justClosedCharacterCreation){
				justClosedCharacterCreation = true;
				characterCreation.GetComponent<Canvas>().enabled = false;
				characterCreation.GetComponent<GraphicRaycaster>().enabled = false;
				characterCreationScript.scrollViewLoad.enabled = false;
				characterCreationScript.scrollViewTraits.enabled = false;
				characterCreationScript.scrollViewItems.enabled = false;
				characterCreationScript.scrollViewAbilities.enabled = false;
				StartCoroutine (ReturnFromTimescaleZero ());
				if (!gc.finishedLevel && gc.loadCompleteEarly){
					gc.playerControl.SetCantPressGameplayButtons("All", 0, 0);
				}
			}
			// After loading, a non-keyboard player gets the cursor hidden again, undoing
			// ShowCharacterCreation2.
			if (gc.playerAgent != null && gc.loadComplete && gc.playerAgent.controllerType != "Keyboard"){
				gc.SetCursorVisible(false);
			}
		}
	}



	/// <summary>
	/// Opens the dialogue box once; a second call while it is open does nothing. The Tutorial level
	/// keeps other interface visible and skips the instruction text.
	/// </summary>
	public void ShowDialogueBox(){

		if (openedDialogueBox){
			return;
		}

		gc.audioHandler.Play (agent, "ShowInterface"); //play before HideEverything
		if (gc.levelType != "Tutorial"){
			HideEverything ();
		}

		dialogueBox.GetComponent<Canvas>().enabled = true;
		if (gc.playerAgent.controllerType == "Keyboard"){
			dialogueBox.GetComponent<GraphicRaycaster>().enabled = true;
		}
		
		dialogueBoxScript.textNormal.text = string.Empty;
		dialogueBoxScript.textFull.text = string.Empty;
		if (gc.levelType != "Tutorial"){
			dialogueBoxScript.SetupInstructionText();
		}
		openedDialogueBox = true;
		gc.mainGUI.openedDialogueBox = true;
		if (gc.coopMode || gc.fourPlayerMode){
			gc.mainGUI2.openedDialogueBox = true;
			if (gc.fourPlayerMode){
				gc.mainGUI3.openedDialogueBox = true;
				gc.mainGUI4.openedDialogueBox = true;
			}
		}
		// Selection is reset on every MainGUI that exists. Null checks are used here instead of
		// the player-mode checks.
		curSelectedChild = 0;
		if (gc.mainGUI2 != null){
			gc.mainGUI2.curSelectedChild = 0;
		}
		if (gc.mainGUI3 != null){
			gc.mainGUI3.curSelectedChild = 0;
		}
		if (gc.mainGUI4 != null){
			gc.mainGUI4.curSelectedChild = 0;
		}
		StartCoroutine(ShowInterfaceAnim ("DialogueBox"));

		HideExtraInfoAndMinimap();
	}

	/// <summary>
	/// Closes the dialogue box. Only the object named MainGUI clears the flags and runs the close;
	/// other instances can play the sound only.
	/// </summary>
	public void HideDialogueBox(){

		// No hide sound while restarting or changing level, or right after ShowInterface.
		if (openedDialogueBox && !gc.audioHandler.soundsPlayingRecently.Contains ("ShowInterface") && !gc.loadLevel.restartingGame && !gc.levelTransitioning){
			gc.audioHandler.Play (agent, "HideInterface");
		}

		if (name == "MainGUI") {
			gc.mainGUI.openedDialogueBox = false;
			if (gc.coopMode || gc.fourPlayerMode) {
				gc.mainGUI2.openedDialogueBox = false;
				if (gc.fourPlayerMode) {
					gc.mainGUI3.openedDialogueBox = false;
					gc.mainGUI4.openedDialogueBox = false;
				}
			}
			if (!justClosedDialogueBox) {
				justClosedDialogueBox = true;
				// don't let this redunant call mess up dialogue boxes that are no longer open
				if (name == "MainGUI") {
					dialogueBoxScript.CloseDialogueBox ();
				}
				// restartingGame hack to prevent canvases from being enabled for new scenes
				if (gc.loadLevel.restartingGame || gc.levelTransitioning) { // restartingGame is for restart, levelTransitioning is for active
					// Sets the faded, shrunken look directly: alpha 0 and scale 0.75 instead of an
					// animation.
					dialogueBox.GetComponent<CanvasGroup> ().alpha = 0;
					dialogueBox.GetComponent<RectTransform> ().localScale = new Vector3 (0.75f, 0.75f, 1);
				} else {
					StartCoroutine (HideInterfaceAnim ("DialogueBox"));
				}
			}
		}
	}

	/// <summary>
	/// Maps an interface name to the GameObject for its show and hide animations. The world-space
	/// panels and the operating bar come from this agent. Any other name returns null.
	/// </summary>
	public GameObject GetInterfaceGO (string interfaceType){
		switch (interfaceType) {
		case "Inventory":
			// For the inventory, the Mask/InvContent child is returned instead of the root object.
			return inventory.transform.Find("Mask").transform.Find("InvContent").gameObject;
		case "QuestSheet":
			return questSheet.gameObject;
		case "CharacterSheet":
			return characterSheet.gameObject;
		case "StatsScreen":
			return statsScreen.gameObject;
		case "ItemButtons":
			return invInterface.itemButtons.gameObject;
		case "BigImage":
			return bigImage.gameObject;
		case "SetSeed":
			return setSeed.gameObject;
		case "BigMessage":
			return bigMessage.gameObject;
		case "CreditsList":
			return creditsList.gameObject;
		case "ArcadeGUI":
			return arcadeGUI.gameObject;
		case "CharacterSelect":
			return characterSelect.gameObject;
		case "ScrollingMenu":
			return scrollingMenu.gameObject;
		case "ScrollingMenuPersonal":
			return scrollingMenuPersonal.gameObject;
		case "CharacterCreation":
			return characterCreation.gameObject;
		case "DialogueBox":
			return dialogueBox.gameObject;
		case "Minimap":
			return gc.minimap.gameObject;
		case "Chest":
			return agent.worldSpaceGUI.chest;
		case "NPCChest":
			return agent.worldSpaceGUI.npcChest;
		case "UseOn":
			return agent.worldSpaceGUI.useOn;
		case "ObjectButtons":
			return agent.worldSpaceGUI.objectButtons;
		case "ObjectNameDisplay":
			return agent.worldSpaceGUI.objectNameDisplay; 
		case "OperatingBar":
			return agent.operatingBar.go;

		}
		return null;
	}

	/// <summary>
	/// Returns the open flag under the same names as GetInterfaceGO, so the two switches need the
	/// same cases. World-space panels read this agent's worldSpaceGUI flags; any other name returns
	/// false.
	/// </summary>
	public bool IsInterfaceOpened (string interfaceType){
		switch (interfaceType) {
		case "Inventory":
			return openedInventory;
		case "QuestSheet":
			return openedQuestSheet;
		case "CharacterSheet":
			return openedCharacterSheet;
		case "StatsScreen":
			return openedStatsScreen;
		case "ItemButtons":
			return openedItemButtons;
		case "BigImage":
			return openedBigImage;
		case "SetSeed":
			return openedSetSeed;
		case "BigMessage":
			return openedBigMessage;
		case "CreditsList":
			return openedCreditsList;
		case "ArcadeGUI":
			return openedArcadeGUI;
		case "CharacterSelect":
			return openedCharacterSelect;
		case "ScrollingMenu":
			return openedScrollingMenu;
		case "ScrollingMenuPersonal":
			return openedScrollingMenuPersonal;
		case "CharacterCreation":
			return openedCharacterCreation;
		case "DialogueBox":
			return openedDialogueBox;
		case "Minimap":
			return openedMinimap;
		case "Chest":
			return agent.worldSpaceGUI.openedChest;
		case "NPCChest":
			return agent.worldSpaceGUI.openedNPCChest;
		case "UseOn":
			return agent.worldSpaceGUI.openedUseOn;
		case "ObjectButtons":
			return agent.worldSpaceGUI.openedObjectButtons;
		case "ObjectNameDisplay":
			return agent.worldSpaceGUI.openedObjectNameDisplay; 
		case "OperatingBar":
			return openedOperatingBar;

		}
		return false;
	}
}
