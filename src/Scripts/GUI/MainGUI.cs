/*
 * Shows and hides the game's UI panels by name and tracks whether the mouse pointer is over
 * interface elements. SetInterfaceActive does the actual switching, mostly by toggling a panel's
 * Canvas and GraphicRaycaster, and the ShowInterfaceAnim and HideInterfaceAnim coroutines call it
 * twice, one frame apart, after any minimap set-up. CheckMouseOver raycasts the UI at the mouse
 * position while an interface is shown, selecting buttons and entering inventory slots, and sets
 * the overInterface flags on this object and on the agent's world-space GUI. The CanSpeedUp
 * variants fold these display, drag and menu flags into one yes/no answer, each ignoring a
 * different flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	
	/// <summary>
	/// An interfaceType that matches no case does nothing. For most panels the raycaster is turned
	/// on only when the player agent's controllerType is "Keyboard", but turning it off always goes
	/// through, so with another controller a panel becomes visible but gets no pointer raycasts.
	/// </summary>
	public void SetInterfaceActive (string interfaceType, bool active) {
		switch (interfaceType) {
			case "Inventory":
				invContent.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					invContent.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "QuestSheet":
				questSheetScript.canvas.enabled = active;
				questSheetScript.canvasEnabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					questSheetScript.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "CharacterSheet":
				characterSheet.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					characterSheet.GetComponent<GraphicRaycaster>().enabled = active;
				}
				characterSheetScript.scrollRect.enabled = active;
				if (characterSheetScript.statsScreen != null) {
					characterSheetScript.statsScreen.scrollRect.enabled = active;
				}
				break;
			case "StatsScreen":
				statsScreen.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					statsScreen.GetComponent<GraphicRaycaster>().enabled = active;
				}
				statsScreenScript.scrollRect.enabled = active;
				break;
			case "ItemButtons":
				// Hiding also disables every child's Canvas, so when the parent is activated again
				// its children stay hidden until something re-enables their canvases.
				invInterface.itemButtons.SetActive(active);
				if (active == false) {
					foreach (Transform child in invInterface.itemButtons.transform) {
						child.gameObject.GetComponent<Canvas>().enabled = false;
					}
				}
				break;
			case "BigImage":
				bigImage.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					bigImage.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "SetSeed":
				setSeed.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) { setSeed.GetComponent<GraphicRaycaster>().enabled = active; }
				break;
			case "BigMessage":
				bigMessage.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					bigMessage.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "CreditsList":
				// Only the Canvas is switched here, so the credits raycaster keeps whatever state
				// it already had.
				creditsList.GetComponent<Canvas>().enabled = active;
				break;
			case "ArcadeGUI":
				arcadeGUI.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					arcadeGUI.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "CharacterSelect":
				characterSelectScript.canvas.enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					characterSelect.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "ScrollingMenu":
				scrollingMenu.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					scrollingMenu.GetComponent<GraphicRaycaster>().enabled = active;
				}
				scrollingMenuScript.scrollView.enabled = active;
				break;
			case "ScrollingMenuPersonal":
				scrollingMenuPersonal.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					scrollingMenuPersonal.GetComponent<GraphicRaycaster>().enabled = active;
				}
				scrollingMenuPersonalScript.scrollView.enabled = active;
				scrollingMenuPersonalScript.scrollViewDetails.enabled = active;
				break;
			case "CharacterCreation":
				characterCreation.GetComponent<Canvas>().enabled = active;
				// Unlike the other panels, the raycaster is set without the keyboard check, so it
				// is enabled for any controller type.
				characterCreation.GetComponent<GraphicRaycaster>().enabled = active;
				characterCreationScript.scrollViewLoad.enabled = active;
				characterCreationScript.scrollViewTraits.enabled = active;
				characterCreationScript.scrollViewItems.enabled = active;
				characterCreationScript.scrollViewAbilities.enabled = active;
				break;
			case "DialogueBox":
				dialogueBox.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					dialogueBox.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "Minimap":
				gc.minimap.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					gc.minimap.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "Chest":
				// The world-space panels are reached through this GUI's own agent, while the
				// keyboard check still reads gc.playerAgent.
				agent.worldSpaceGUI.chest.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					agent.worldSpaceGUI.chest.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "NPCChest":
				agent.worldSpaceGUI.npcChest.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					agent.worldSpaceGUI.npcChest.GetComponent<GraphicRaycaster>().enabled = active;
				}
				break;
			case "UseOn":
				// UseOn switches its whole GameObject rather than a Canvas.
				agent.worldSpaceGUI.useOn.SetActive(active);
				break;
			case "ObjectButtons":
				agent.worldSpaceGUI.objectButtons.GetComponent<Canvas>().enabled = active;
				if (gc.playerAgent.controllerType == "Keyboard" || active == false) {
					agent.worldSpaceGUI.objectButtons.GetComponent<GraphicRaycaster>().enabled = active;
				}
				// Hiding deactivates every child under the first child of objectButtons, so the
				// individual buttons must be reactivated before the panel shows them again.
				if (active == false) {
					foreach (Transform child in agent.worldSpaceGUI.objectButtons.transform.GetChild(0).transform) {
						child.gameObject.SetActive(false);
					}
				}
				break;
			case "ObjectNameDisplay":
				agent.worldSpaceGUI.objectNameDisplay.GetComponent<Canvas>().enabled = active;
				break;
			case "OperatingBar":
				agent.operatingBar.go.GetComponent<Canvas>().enabled = active;
				break;
		}
	}
	
	/// <summary>
	/// Meant to run as a coroutine. In tutorial levels the tutorial is told which interface opened
	/// before anything is shown.
	/// </summary>
	public IEnumerator ShowInterfaceAnim (string interfaceType) {
		if (gc.levelType == "Tutorial") {
			gc.tutorial.OpenedInterface(interfaceType);
		}
		if (interfaceType == "Minimap") {
			// The minimap image starts fully transparent, and the alert toggle is faded out and,
			// 0.05 seconds later, back in and selected. Then the camera re-centres on the agent at
			// z = -25, the zoom resets to initialManualZoom, and every quest location rechecks its
			// zoom.
			var newColor = gc.minimapImage.color;
			newColor.a = 0.0f;
			gc.minimapImage.color = newColor;
			SetInterfaceActive("Minimap", true);
			gc.minimap.alertToggle.Color(gc.minimap.beigeColor, 0.0f);
			yield return new WaitForSeconds(0.05f);
			gc.minimap.alertToggle.Color(gc.minimap.beigeColor, 1.0f);
			gc.minimap.alertToggle.go.GetComponent<Button>().Select();
			gc.minimap.onCenter = true;
			gc.minimap.moveSpeed = 5.0f;
			gc.minimap.manualZoom = gc.minimap.initialManualZoom;
			gc.minimap.myCamera.orthographicSize = gc.minimap.manualZoom;
			Vector3 myPosition = agent.transform.position;
			gc.minimap.posTarget = new Vector3(myPosition.x, myPosition.y, -25f);
			for (int i = 0; i < gc.minimap.questLocationScripts.Count; i++) {
				gc.minimap.questLocationScripts[i].CheckZoom();
			}
		}
		SetInterfaceActive(interfaceType, true);
		yield return null;
		// The second call, one frame later, writes the same state again, so the panel ends up
		// shown even if something changed it during that frame.
		SetInterfaceActive(interfaceType, true);
		yield return null;
	}
	
	public IEnumerator HideInterfaceAnim (string interfaceType) {
		// For the minimap, centring and hover are cleared and the alert toggle fades out and back
		// in over 0.05 seconds before the panel is hidden.
		if (interfaceType == "Minimap") {
			gc.minimap.onCenter = false;
			gc.minimap.hovering = false;
			gc.minimap.alertToggle.Color(gc.minimap.beigeColor, 0.0f);
			yield return new WaitForSeconds(0.05f);
			gc.minimap.alertToggle.Color(gc.minimap.beigeColor, 1.0f);
		}
		SetInterfaceActive(interfaceType, false);
		yield return null;
		SetInterfaceActive(interfaceType, false);
		yield return null;
	}
	
	public bool CanSpeedUp () {
		// True only when no interface or target is shown, menus are not paused, nothing is being
		// dragged or thrown, and the menu GUI is not open.
		if (!showingInterface && !gc.pauseOnMenus && invInterface.draggedInvItem == null && invInterface.thrownItem == null && !showingTarget && !menuGUI.onMenu) {
			return true;
		}
		return false;
	}
	
	public bool CanSpeedUpSpecialCase () {
		// Same as CanSpeedUp, except that an open menu GUI does not block it.
		if (!showingInterface && !gc.pauseOnMenus && invInterface.draggedInvItem == null && invInterface.thrownItem == null && !showingTarget) {
			return true;
		}
		return false;
	}
	
	public bool CanSpeedUpAfterScrollingMenu () {
		// Same as CanSpeedUp, except that a shown interface does not block it.
		if (!gc.pauseOnMenus && invInterface.draggedInvItem == null && invInterface.thrownItem == null && !showingTarget && !menuGUI.onMenu) {
			return true;
		}
		return false;
	}
	
	public void CheckMouseOver () {
		// PED and HITS are reused on every call, so HITS must be cleared before new results go
		// into it.
		PED.position = Input.mousePosition;
		HITS.Clear();
		if (showingInterface) {
			// RaycastAll sorts its results front to back, so the loop below handles the topmost
			// element first.
			EventSystem.current.RaycastAll(PED, HITS);
			bool hitRaycastSlot = false;
			bool hitButton = false;
			bool inInputField = false;
			// While an input field has focus, hover handling is skipped so that the field keeps
			// its selection.
			if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.CompareTag("InputField")) {
				inInputField = true;
			}
			if (inInputField == false) {
				for (int i = 0; i < HITS.Count; i++) {
					RaycastResult rRaycastResult = HITS[i];
					GameObject rGameObject = rRaycastResult.gameObject;
					// A Blocker hides everything beneath it, so the scan stops there.
					if (rGameObject.CompareTag("Blocker")) {
						break;
					}
					// Only the first eligible button is selected; any further buttons in the same
					// scan are ignored.
					if (rGameObject.CompareTag("Button") && !hitButton) {
						bool okToSelect = true;
						// GetComponentInParent returns null when there is no such parent, so
						// reading agent throws and the empty catch treats that as no objection.
						// Buttons owned by a non-keyboard agent are not selected.
						try {
							if (rGameObject.GetComponentInParent<MainGUI>().agent.controllerType != "Keyboard") {
								okToSelect = false;
							}
						}
						catch {}
						try {
							if (rGameObject.GetComponentInParent<WorldSpaceGUI>().agent.controllerType != "Keyboard") {
								okToSelect = false;
							}
						}
						catch {}
						if (okToSelect) {
							rGameObject.GetComponent<Button>().Select();
							agent.worldSpaceGUI.overInterface = true;
							hitRaycastSlot = true;
							hitButton = true;
						}
					}
					else if (rGameObject.CompareTag("InvSlot")) {
						InvSlot invSlot = rGameObject.GetComponent<InvSlot> ();
						// Only slots that belong to a keyboard-controlled agent react to the
						// mouse.
						if (invSlot.agent != null && invSlot.agent.controllerType == "Keyboard") {
							if (invInterface.onPlayer2QuestSheet()) {
								// Returning here also skips the deselect step at the end of the
								// method.
								return;
							}
							invSlot.EnteredSlot();
							// Slots on world-space panels set the world-space flag, and all other
							// slots set this GUI's flag.
							if (invSlot.slotType == "Chest" || invSlot.slotType == "NPCChest" || invSlot.slotType == "UseOn") {
								agent.worldSpaceGUI.overInterface = true;
							}
							else {
								overInterface = true;
							}
							hitRaycastSlot = true;
						}
					}
					else if (rGameObject.CompareTag("InputField")) {
						overInterface = true;
						hitRaycastSlot = true;
						break;
					}
					else if (rGameObject.CompareTag("MenuBackground")) {
						// A menu background ends the scan without counting as a hit.
						break;
					}
				}
				// In multiplayer, a focused chat input field counts as being over the interface.
				if (gc.multiplayerMode && EventSystem.current.currentSelectedGameObject == gc.chatLog.inputFieldGo) {
					overInterface = true;
					hitRaycastSlot = true;
				}
				// When nothing was hit, the selection and the world-space flag are cleared, but
				// this object's overInterface is left as it was.
				if (hitRaycastSlot == false) {
					EventSystem.current.SetSelectedGameObject(null);
					agent.worldSpaceGUI.overInterface = false;
				}
			}
		}
		else {
			// With no interface shown, both flags are cleared unless some inventory slot reports
			// overSlot or the chat log is hovered.
			bool inSlot = false;
			if (invInterface != null) {
				for (int i = 0; i < invInterface.Slots.Count; i++) {
					if (invInterface.Slots[i].overSlot == true) {
						inSlot = true;
					}
				}
			}
			if (gc.chatLog.overChatlog == true) {
				inSlot = true;
			}
			if (inSlot == false) {
				overInterface = false;
				if (agent != null) {
					agent.worldSpaceGUI.overInterface = false;
				}
			}
		}
	}
}
