/*
 * Moves a gamepad cursor across the quest sheet while any player has one open and reports what
 * lies under it. Awake caches the controller, resources, the two child texts and the shared cursor
 * sprites. UpdateCoroutine then runs once per frame: it steers the cursor with the held stick of
 * the player who last opened the sheet, keeps it on screen, and picks the nearest tagged collider.
 * Small map markers show their name and can teleport that player on interact; inventory slots show
 * a tooltip or the name of their agent or object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Rewired;

public class InterfaceTarget : MonoBehaviour {

	public GameController gc;
	public GameResources gr;
	public GameObject go;
	public Transform tr;
	public Image myImage;
	public Text myText;
	public Text myText2;

	public MainGUI mainGUI;

	/// <summary>
	/// Shared by every instance; Awake fills them from gamepadCursors indices 0, 2 and 1 whenever
	/// spritesLoaded is false.
	/// </summary>
	public static bool spritesLoaded;
	public static Sprite normalSprite, highlightedSprite, negativeSprite;

	void Awake() {
		gc = GameController.gameController;
		gr = gc.gameResources;
		go = this.gameObject;
		tr = this.transform;
		myImage = GetComponent<Image>();
		// Both children are looked up by name, so Awake throws if either is missing.
		myText = tr.Find("InterfaceTargetText").GetComponent<Text>();
		myText2 = tr.Find("InterfaceTargetText2").GetComponent<Text>();
		mainGUI = gc.playerAgent.mainGUI;
		if (!spritesLoaded) {
			normalSprite = gr.gamepadCursors[0];
			highlightedSprite = gr.gamepadCursors[2];
			negativeSprite = gr.gamepadCursors[1];
		}
	}

	void Start() {

	}

	/// <summary>
	/// Must be started as a coroutine, one step per frame; if no sheet is open on entry it only
	/// hides the tooltip and ends.
	/// </summary>
	public IEnumerator UpdateCoroutine() {
		bool questSheetOpen = false;
		float heldAxisX = 0, heldAxisY = 0;
		if (gc.playerAgent.mainGUI.openedQuestSheet) {
			questSheetOpen = true;
		}
		else {
			if (gc.playerAgent2 != null && gc.playerAgent2.mainGUI.openedQuestSheet)
				questSheetOpen = true;
			if (gc.playerAgent3 != null && gc.playerAgent3.mainGUI.openedQuestSheet)
				questSheetOpen = true;
			if (gc.playerAgent4 != null && gc.playerAgent4.mainGUI.openedQuestSheet)
				questSheetOpen = true;
		}
		// The cursor starts at (764, 114) when the sheet has another agent, otherwise at the
		// centre.
		if (gc.mainGUI.questSheetScript.otherAgent != null)
			tr.localPosition = new Vector2(764f, 114f);
		else
			tr.localPosition = Vector2.zero;
		while (questSheetOpen) {
			// isPlayer is 1-based, so player 1 reads index 0. Scaling by unscaled delta time times
			// 60 keeps speed steady at any frame rate and while time is paused: a full stick at 30
			// fps gives 1 × (1/30) × 60 = 2, a 46-unit step.
			heldAxisX = gc.playerControl.heldAxisX[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1] * Time.unscaledDeltaTime * 60f;
			heldAxisY = gc.playerControl.heldAxisY[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1] * Time.unscaledDeltaTime * 60f;
			// The dead zone applies after scaling, so at 60 fps a stick at 0.1 gives 0.1 and is
			// zeroed.
			if (Mathf.Abs(heldAxisX) < 0.15f)
				heldAxisX = 0;
			if (Mathf.Abs(heldAxisY) < 0.15f)
				heldAxisY = 0;
			Vector2 heldAxis2 = new Vector2(heldAxisX, heldAxisY);
			tr.localPosition = tr.localPosition + new Vector3(heldAxis2.x*23f, heldAxis2.y*23f, 0f);
			// Clamps the cursor to a 1920 × 1080 area around its parent's origin.
			if (tr.localPosition.x > 960) {
				tr.localPosition = new Vector3(960, tr.localPosition.y, tr.localPosition.z);
			}
			else if (tr.localPosition.x < -960) {
				tr.localPosition = new Vector3(-960, tr.localPosition.y, tr.localPosition.z);
			}
			if (tr.localPosition.y > 540) {
				tr.localPosition = new Vector3(tr.localPosition.x, 540, tr.localPosition.z);
			}
			else if (tr.localPosition.y < -540) {
				tr.localPosition = new Vector3(tr.localPosition.x, -540, tr.localPosition.z);
			}

			// Openness is re-checked after moving; if every sheet has closed, this pass skips hit
			// testing, clears the texts and the loop then exits.
			questSheetOpen = false;
			if (gc.playerAgent.mainGUI.openedQuestSheet) {
				questSheetOpen = true;
			}
			else {
				if (gc.playerAgent2 != null && gc.playerAgent2.mainGUI.openedQuestSheet)
					questSheetOpen = true;
				if (gc.playerAgent3 != null && gc.playerAgent3.mainGUI.openedQuestSheet)
					questSheetOpen = true;
				if (gc.playerAgent4 != null && gc.playerAgent4.mainGUI.openedQuestSheet)
					questSheetOpen = true;
			}



			// Uses the world position with a radius of 8 world units, unlike the local position
			// moved above.
			Collider2D[] hitColliders = Physics2D.OverlapCircleAll(tr.position, 8f);
			myText.text = string.Empty;
			myText2.text = string.Empty;
			bool foundTooltippedObject = false, foundInvItem = false;
			// Reset every frame so the cursor returns to normal when nothing valid is under it.
			myImage.sprite = normalSprite;
			if (hitColliders.Length > 0 && questSheetOpen) {
				Collider2D hitColliderClosest = null;
				float shortestDistance = 100000f;
				// Only the two quest tags count; the nearest wins, and on equal distance the
				// earlier collider stays.
				for (int i = 0; i < hitColliders.Length; i++) {
					if (Vector2.Distance(tr.position, hitColliders[i].transform.position) < shortestDistance) {
						if (hitColliders[i].tag == "QuestMarkerSmall" || hitColliders[i].tag == "QuestInvSlot") {
							hitColliderClosest = hitColliders[i];
							shortestDistance = Vector2.Distance(tr.position, hitColliders[i].transform.position);
						}
					}
				}
				if (hitColliderClosest != null) {
					if (hitColliderClosest.tag == "QuestMarkerSmall") {
						QuestMarkerSmall qms = hitColliderClosest.GetComponent<QuestMarkerSmall>();
						// Markers react only on the big minimap, and a marker whose colour equals
						// its invisible colour is ignored.
						if (qms.minimapBig) {
							bool show = true;
							if (qms.questMarker != null && qms.myImage.color == qms.questMarker.invis) {
								show = false;
							}
							if (show) {
								gc.mainGUI.invInterface.ShowCursorText(qms.markerName);
								foundInvItem = true;
								qms.highlighted = true;
								// With teleport enabled, the call passing true acts as a query:
								// "Yes" allows the jump, and any other result is shown beside the
								// name. The call passing false runs only when interact is pressed.
								if (gc.mainGUI.questSheetScript.teleportMessage == "Yes") {
									string teleportString = qms.TeleportToMarker(gc.mainGUI.questSheetScript.lastOpenedByPlayer, true);
									if (teleportString == "Yes") {
										myImage.sprite = highlightedSprite;
										if (gc.playerControl.pressButtonDown(gc.playerControl.interactStr[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1], gc.mainGUI.questSheetScript.lastOpenedByPlayer)) {
									  qms.TeleportToMarker(gc.mainGUI.questSheetScript.lastOpenedByPlayer, false);
										}
									}
									else {
										myImage.sprite = negativeSprite;
										gc.mainGUI.invInterface.ShowCursorText(qms.markerName, teleportString);
										foundInvItem = true;
										if (gc.playerControl.pressButtonDown(gc.playerControl.interactStr[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1], gc.mainGUI.questSheetScript.lastOpenedByPlayer)) {
											gc.audioHandler.Play(gc.playerAgent, "CantDo");
										}
									}
								}
								else {
									// With teleport disabled, interact plays the refusal sound and
									// flashes the sheet's teleport message.
									myImage.sprite = negativeSprite;
									if (gc.playerControl.pressButtonDown(gc.playerControl.interactStr[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1], gc.mainGUI.questSheetScript.lastOpenedByPlayer)) {
										gc.audioHandler.Play(gc.playerAgent, "CantDo");
										gc.mainGUI.questSheetScript.FlashTeleportMessage();
									}
								}
							}
						}
					}
					else if (hitColliderClosest.tag == "QuestInvSlot") {
						InvSlot invSlot = hitColliderClosest.GetComponent<InvSlot>();
						bool foundInvSlotItem = false;
						if (invSlot.item != null && invSlot.item.invItemName != string.Empty) {
							mainGUI.invInterface.ShowTooltip(tr.position, invSlot);
							mainGUI.invInterface.TooltipUpdate();
							foundTooltippedObject = true;
						}
						// An agent name takes priority over an object name when both are set.
						if (!foundInvSlotItem) {
							if (invSlot.slotAgent != null) {
								invSlot.invInterface.ShowCursorText(invSlot.slotAgent.agentRealName);
								foundInvItem = true;
							}
							else if (invSlot.slotObject != null) {
								invSlot.invInterface.ShowCursorText(invSlot.slotObject.objectRealRealName);
								foundInvItem = true;
							}
						}
					}
				}
			}
			// Hides only what this frame did not fill, and only if its canvas is still shown.
			if (!foundTooltippedObject && mainGUI.invInterface.tooltipCanvas.enabled)
				mainGUI.invInterface.HideTooltip();
			if (!foundInvItem && mainGUI.invInterface.cursorTextCanvas.enabled)
				mainGUI.invInterface.HideCursorText();

			yield return null;
		}
		// When the loop has run, its final pass has already hidden the cursor text.
		mainGUI.invInterface.HideTooltip();
	}

}
