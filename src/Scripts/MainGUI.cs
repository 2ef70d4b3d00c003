/*
 * Plays the opening animation for one named interface of this GUI, then applies the effects of
 * that interface being open. With uiAnims on, the quest sheet, inventory and character sheet slide
 * into place, and most other interfaces grow in scale while fading in; with it off, each just
 * fades in. Every animation counts real time rather than scaled time, eases with a sine curve, and
 * stops early once IsInterfaceOpened reports the interface closed. Afterwards it marks the
 * interface active and, for some interfaces, blocks gameplay input or changes the time scale. It
 * shares interfaceAnimsPlaying and interfaceAnimPlaying with the rest of the class.
 */
using Rewired;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class MainGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	private IEnumerator AnimInterface(string interfaceType)
	{
		// The matching decrement is the last step, so the count stays raised until this coroutine
		// runs to its end.
		this.interfaceAnimsPlaying++;
		GameObject interfaceGO = this.GetInterfaceGO(interfaceType);
		CanvasGroup interfaceCanvasGroup = interfaceGO.GetComponent<CanvasGroup>();
		RectTransform rectTr = interfaceGO.GetComponent<RectTransform>();
		Canvas onCanvas = null;
		// ItemButtons never sets the single-animation flag, and Minimap sets it but is skipped
		// when the flag is cleared near the end.
		if (interfaceType != "ItemButtons")
		{
			this.interfaceAnimPlaying = true;
		}
		if (interfaceType == "OperatingBar")
		{
			// OperatingBar is reset to 0.75 scale and full transparency whatever the load state,
			// and the generic branch below then grows and fades it in.
			rectTr.localScale = new Vector3(0.75f, 0.75f, 1f);
			interfaceCanvasGroup.alpha = 0f;
		}
		if (interfaceType == "QuestSheet")
		{
			if (this.uiAnims)
			{
				if (!this.gc.loadComplete)
				{
					// Before loading finishes, the sheet starts fully off-screen at y 1150 and
					// slides the whole way down.
					rectTr.anchoredPosition = new Vector3(rectTr.anchoredPosition.x, 1150f);
				}
				float lerpTime = 0.2f;
				float currentLerpTime = 0f;
				Vector3 startPos = rectTr.anchoredPosition;
				Vector3 destinationPos = new Vector3(rectTr.anchoredPosition.x, 0f);
				// This reduces to startPos.y / 1150 * 0.2, so the duration matches the distance
				// left: starting at y 1150 gives 0.2 s, and starting at y 575 gives 0.1 s. At y 0
				// or below the duration is zero or negative and the loop is skipped.
				lerpTime = (1150f - (1150f - startPos.y)) / 1150f * lerpTime;
				// Pixel-perfect snapping is turned off while the panel moves and set back to true
				// after the loop.
				if (this.gc.pixelPerfectCanvases)
				{
					onCanvas = this.questSheet.GetComponent<Canvas>();
					if (onCanvas.pixelPerfect)
					{
						onCanvas.overridePixelPerfect = true;
						onCanvas.pixelPerfect = false;
					}
				}
				while (currentLerpTime < lerpTime && this.IsInterfaceOpened(interfaceType))
				{
					try
					{
						if (Time.timeScale != 0f)
						{
							// Dividing the scaled frame time by timeScale gives real time, so the
							// slide keeps its speed under slow motion. At timeScale zero no time
							// is added, and the loop waits until time resumes or the interface
							// closes.
							currentLerpTime += Time.deltaTime * (1f / Time.timeScale);
						}
						// Clamping makes the last frame land exactly on the destination.
						if (currentLerpTime > lerpTime)
						{
							currentLerpTime = lerpTime;
						}
						float perc = currentLerpTime / lerpTime;
						// Sine ease-out: progress 0.5 becomes about 0.707, so the panel moves fast
						// at first and slows near the end.
						perc = Mathf.Sin(perc * 3.1415927f * 0.5f);
						rectTr.anchoredPosition = Vector3.Lerp(startPos, destinationPos, perc);
					}
					catch
					{
						// Any exception in a step logs an error and jumps the sheet to its final
						// position, which also ends the loop.
						Debug.LogError("QUEST SHEET ISSUE");
						currentLerpTime = lerpTime;
						rectTr.anchoredPosition = new Vector3(rectTr.anchoredPosition.x, 0f);
					}
					yield return null;
				}
				if (this.gc.pixelPerfectCanvases)
				{
					onCanvas.pixelPerfect = true;
				}
				// The final snap happens only if the sheet is still open and loading is complete.
				if (this.IsInterfaceOpened(interfaceType) && this.gc.loadComplete)
				{
					rectTr.anchoredPosition = new Vector3(rectTr.anchoredPosition.x, 0f);
				}
			}
			else
			{
				float fadeTime = 0.1f;
				float currentFadeTime = 0f;
				// Without UI animations the sheet stays in place and its alpha goes from 0 to 1
				// over 0.1 s of real time.
				interfaceCanvasGroup.alpha = 0f;
				while (currentFadeTime < fadeTime && this.IsInterfaceOpened(interfaceType))
				{
					try
					{
						if (Time.timeScale != 0f)
						{
							currentFadeTime += Time.deltaTime * (1f / Time.timeScale);
						}
						if (currentFadeTime > fadeTime)
						{
							currentFadeTime = fadeTime;
						}
						interfaceCanvasGroup.alpha = currentFadeTime / fadeTime;
					}
					catch
					{
						Debug.LogError("QUEST SHEET ISSUE");
						currentFadeTime = fadeTime;
						interfaceCanvasGroup.alpha = 1f;
					}
					yield return null;
				}
				if (this.IsInterfaceOpened(interfaceType) && this.gc.loadComplete)
				{
					interfaceCanvasGroup.alpha = 1f;
				}
			}
		}
		else if (interfaceType == "Inventory")
		{
			if (this.uiAnims)
			{
				float lerpTime2 = 0.17f;
				float currentLerpTime2 = 0f;
				Vector3 startPos2 = Vector3.zero;
				// startPosDelta stays fixed as the start of the lerp, while startPos2 is read
				// again each frame to measure that frame's movement.
				Vector3 startPosDelta = rectTr.anchoredPosition;
				Vector3 destinationPos2 = Vector3.zero;
				if (!this.gc.fourPlayerMode)
				{
					if (this.agent.controllerType == "Keyboard")
					{
						destinationPos2 = new Vector3(rectTr.anchoredPosition.x, -107.3f);
						// This gives -(startY + 107.3) / 320.7 * 0.17. A start at y -428 gives
						// 0.17 s, and a start at -107.3 gives zero, which skips the loop.
						lerpTime2 = -(320.7f - (320.7f - (startPosDelta.y + 107.3f))) / 320.7f * lerpTime2;
					}
					else
					{
						destinationPos2 = new Vector3(rectTr.anchoredPosition.x, -7.3f);
						// The same duration expression as the keyboard case is used, based on
						// -107.3 even though this target is -7.3.
						lerpTime2 = -(320.7f - (320.7f - (startPosDelta.y + 107.3f))) / 320.7f * lerpTime2;
					}
				}
				else if (this.agent.isPlayer == 1 || this.agent.isPlayer == 2)
				{
					destinationPos2 = new Vector3(rectTr.anchoredPosition.x, 725f);
					// This reduces to (startY - 725) / 320.7 * 0.17, for top-half players whose
					// inventory comes down from above. A start at y 1045.7 gives 0.17 s.
					lerpTime2 = -(320.7f - (320.7f + (startPosDelta.y - 725f))) / 320.7f * lerpTime2;
				}
				else if (this.agent.isPlayer == 3 || this.agent.isPlayer == 4)
				{
					destinationPos2 = new Vector3(rectTr.anchoredPosition.x, -7.3f);
					lerpTime2 = -(320.7f - (320.7f - (startPosDelta.y + 107.3f))) / 320.7f * lerpTime2;
				}
				if (this.gc.pixelPerfectCanvases)
				{
					onCanvas = this.invContent.GetComponent<Canvas>();
					if (onCanvas.pixelPerfect)
					{
						onCanvas.overridePixelPerfect = true;
						onCanvas.pixelPerfect = false;
					}
				}
				while (currentLerpTime2 < lerpTime2 && this.IsInterfaceOpened(interfaceType))
				{
					if (Time.timeScale != 0f)
					{
						currentLerpTime2 += Time.deltaTime * (1f / Time.timeScale);
					}
					if (currentLerpTime2 > lerpTime2)
					{
						currentLerpTime2 = lerpTime2;
					}
					float perc3 = currentLerpTime2 / lerpTime2;
					perc3 = Mathf.Sin(perc3 * 3.1415927f * 0.5f);
					startPos2 = rectTr.anchoredPosition;
					rectTr.anchoredPosition = Vector3.Lerp(startPosDelta, destinationPos2, perc3);
					// panelEdgesK is moved by the same amount the panel moved this frame, so the
					// edges follow it.
					this.panelEdgesK.localPosition += rectTr.localPosition - startPos2;
					// Alpha is kept at 1 the whole time, so only the position animates.
					interfaceCanvasGroup.alpha = 1f;
					yield return null;
				}
				if (this.gc.pixelPerfectCanvases)
				{
					onCanvas.pixelPerfect = true;
				}
				if (this.IsInterfaceOpened(interfaceType) && this.gc.loadComplete)
				{
					if (!this.gc.fourPlayerMode)
					{
						if (this.agent.controllerType == "Keyboard")
						{
							rectTr.anchoredPosition = new Vector3(rectTr.anchoredPosition.x, -107.3f);
						}
						else
						{
							rectTr.anchoredPosition = new Vector3(rectTr.anchoredPosition.x, -7.3f);
						}
					}
					else if (this.agent.isPlayer == 1 || this.agent.isPlayer == 2)
					{
						rectTr.anchoredPosition = new Vector3(rectTr.anchoredPosition.x, 725f);
					}
					else if (this.agent.isPlayer == 3 || this.agent.isPlayer == 4)
					{
						rectTr.anchoredPosition = new Vector3(rectTr.anchoredPosition.x, -7.3f);
					}
				}
			}
			else
			{
				float fadeTime2 = 0.1f;
				float currentFadeTime2 = 0f;
				// Unlike the quest sheet fade, alpha is not set to 0 first, and it jumps to 0 only
				// on the first frame.
				while (currentFadeTime2 < fadeTime2 && this.IsInterfaceOpened(interfaceType))
				{
					if (Time.timeScale != 0f)
					{
						currentFadeTime2 += Time.deltaTime * (1f / Time.timeScale);
					}
					if (currentFadeTime2 > fadeTime2)
					{
						currentFadeTime2 = fadeTime2;
					}
					interfaceCanvasGroup.alpha = currentFadeTime2 / fadeTime2;
					yield return null;
				}
				if (this.IsInterfaceOpened(interfaceType) && this.gc.loadComplete)
				{
					interfaceCanvasGroup.alpha = 1f;
				}
			}
		}
		else if (interfaceType == "CharacterSheet")
		{
			if (this.uiAnims)
			{
				float lerpTime3 = 0.17f;
				float currentLerpTime3 = 0f;
				Vector3 startPos3 = rectTr.anchoredPosition;
				Vector3 destinationPos3 = Vector3.zero;
				// The right-hand target x is 340, or 702 when four-player mode and arcade mode are
				// both on.
				float edgeXOffset = 340f;
				if (this.gc.fourPlayerMode && this.gc.arcadeMode)
				{
					edgeXOffset = 702f;
				}
				// Players 1 and 3 slide their sheet to x -750, and players 2 and 4 slide theirs to
				// edgeXOffset. Any other agent keeps a zero destination with a 0.17 s duration.
				if (this.agent == this.gc.playerAgent || this.agent == this.gc.playerAgent3)
				{
					destinationPos3 = new Vector3(-750f, rectTr.anchoredPosition.y);
					// This gives -(startX + 750) / 840 * 0.17. A start at x -1590 gives 0.17 s.
					lerpTime3 = -(840f - (840f - (startPos3.x + 750f))) / 840f * lerpTime3;
				}
				else if (this.agent == this.gc.playerAgent2 || this.agent == this.gc.playerAgent4)
				{
					destinationPos3 = new Vector3(edgeXOffset, rectTr.anchoredPosition.y);
					// This gives (startX - edgeXOffset) / 840 * 0.17. With edgeXOffset 340, a
					// start at x 1180 gives 0.17 s.
					lerpTime3 = (840f - (840f - (startPos3.x - edgeXOffset))) / 840f * lerpTime3;
				}
				if (this.gc.pixelPerfectCanvases)
				{
					onCanvas = this.characterSheet.GetComponent<Canvas>();
					if (onCanvas.pixelPerfect)
					{
						onCanvas.overridePixelPerfect = true;
						onCanvas.pixelPerfect = false;
					}
				}
				while (currentLerpTime3 < lerpTime3 && this.IsInterfaceOpened(interfaceType))
				{
					if (Time.timeScale != 0f)
					{
						currentLerpTime3 += Time.deltaTime * (1f / Time.timeScale);
					}
					if (currentLerpTime3 > lerpTime3)
					{
						currentLerpTime3 = lerpTime3;
					}
					float perc5 = currentLerpTime3 / lerpTime3;
					perc5 = Mathf.Sin(perc5 * 3.1415927f * 0.5f);
					rectTr.anchoredPosition = Vector3.Lerp(startPos3, destinationPos3, perc5);
					interfaceCanvasGroup.alpha = 1f;
					yield return null;
				}
				if (this.gc.pixelPerfectCanvases)
				{
					onCanvas.pixelPerfect = true;
				}
				if (this.IsInterfaceOpened(interfaceType) && this.gc.loadComplete)
				{
					if (this.agent == this.gc.playerAgent || this.agent == this.gc.playerAgent3)
					{
						rectTr.anchoredPosition = new Vector3(-750f, rectTr.anchoredPosition.y);
					}
					else if (this.agent == this.gc.playerAgent2 || this.agent == this.gc.playerAgent4)
					{
						rectTr.anchoredPosition = new Vector3(edgeXOffset, rectTr.anchoredPosition.y);
					}
				}
			}
			else
			{
				float fadeTime3 = 0.1f;
				float currentFadeTime3 = 0f;
				while (currentFadeTime3 < fadeTime3 && this.IsInterfaceOpened(interfaceType))
				{
					if (Time.timeScale != 0f)
					{
						currentFadeTime3 += Time.deltaTime * (1f / Time.timeScale);
					}
					if (currentFadeTime3 > fadeTime3)
					{
						currentFadeTime3 = fadeTime3;
					}
					interfaceCanvasGroup.alpha = currentFadeTime3 / fadeTime3;
					yield return null;
				}
				if (this.IsInterfaceOpened(interfaceType) && this.gc.loadComplete)
				{
					interfaceCanvasGroup.alpha = 1f;
				}
			}
		}
		else if (interfaceType != "CreditsList")
		{
			if (this.uiAnims)
			{
				// The starting scale is reset only before loadCompleteEarly. After that, the
				// interface grows from whatever scale it has.
				if (!this.gc.loadCompleteEarly)
				{
					if (interfaceType == "ScrollingMenuPersonal")
					{
						rectTr.localScale = new Vector3(0.5f, 0.5f, 1f);
					}
					else if (interfaceType == "CharacterSelect" && !this.uiAnims)
					{
						rectTr.localScale = new Vector3(1f, 1f, 1f);
					}
					else
					{
						rectTr.localScale = new Vector3(0.75f, 0.75f, 1f);
					}
				}
				float lerpTime4 = 0.1f;
				float currentLerpTime4 = 0f;
				Vector3 startScale = rectTr.localScale;
				Vector3 endScale = Vector3.one;
				// In split-screen four-player mode some world-space widgets end at 0.8 scale. The
				// minimap ends at 2x when the session has three players.
				if (this.gc.fourPlayerMode && this.gc.splitScreen && (interfaceType == "OperatingBar" || interfaceType == "ObjectNameDisplay" || interfaceType == "ObjectButtons"))
				{
					endScale = new Vector3(0.8f, 0.8f, 1f);
				}
				else if (this.gc.fourPlayerMode && this.gc.splitScreen && this.gc.sessionDataBig.threePlayer && interfaceType == "Minimap")
				{
					endScale = new Vector3(2f, 2f, 1f);
				}
				if (interfaceType == "Minimap")
				{
					// The minimap's canvas is switched on before it animates, so it is visible
					// during the grow and fade.
					interfaceGO.GetComponent<Canvas>().enabled = true;
				}
				// Only the listed interfaces have their own Canvas looked up. For the others
				// onCanvas stays null, and both pixel-perfect steps are skipped.
				if (this.gc.pixelPerfectCanvases && (interfaceType == "BigImage" || interfaceType == "SetSeed" || interfaceType == "BigMessage" || interfaceType == "CreditsList" || interfaceType == "ArcadeGUI" || interfaceType == "CharacterSelect" || interfaceType == "ScrollingMenu" || interfaceType == "ScrollingMenuPersonal" || interfaceType == "CharacterCreation" || interfaceType == "DialogueBox" || interfaceType == "Minimap"))
				{
					onCanvas = interfaceGO.GetComponent<Canvas>();
				}
				if (onCanvas != null && onCanvas.pixelPerfect)
				{
					onCanvas.overridePixelPerfect = true;
					onCanvas.pixelPerfect = false;
				}
				while (currentLerpTime4 < lerpTime4 && this.IsInterfaceOpened(interfaceType))
				{
					if (Time.timeScale != 0f)
					{
						currentLerpTime4 += Time.deltaTime * (1f / Time.timeScale);
					}
					if (currentLerpTime4 > lerpTime4)
					{
						currentLerpTime4 = lerpTime4;
					}
					float perc7 = currentLerpTime4 / lerpTime4;
					perc7 = Mathf.Sin(perc7 * 3.1415927f * 0.5f);
					if (interfaceType == "ScrollingMenuPersonal")
					{
						// ScrollingMenuPersonal grows toward 0.75 instead of endScale, from the
						// 0.5 set above.
						rectTr.localScale = Vector3.Lerp(startScale, new Vector3(0.75f, 0.75f, 1f), perc7);
					}
					else
					{
						rectTr.localScale = Vector3.Lerp(startScale, endScale, perc7);
					}
					// Scale follows the eased curve, while alpha rises linearly with time.
					interfaceCanvasGroup.alpha = currentLerpTime4 / lerpTime4;
					yield return null;
				}
				if (this.gc.pixelPerfectCanvases && onCanvas != null)
				{
					onCanvas.pixelPerfect = true;
				}
				// The final scale and alpha are snapped only while the interface is open and after
				// loadCompleteEarly.
				if (this.IsInterfaceOpened(interfaceType) && this.gc.loadCompleteEarly)
				{
					if (interfaceType == "ScrollingMenuPersonal")
					{
						rectTr.localScale = new Vector3(0.75f, 0.75f, 1f);
					}
					else
					{
						rectTr.localScale = endScale;
					}
					interfaceCanvasGroup.alpha = 1f;
				}
			}
			else
			{
				float fadeTime4 = 0.1f;
				float currentFadeTime4 = 0f;
				if (interfaceType == "Minimap")
				{
					interfaceGO.GetComponent<Canvas>().enabled = true;
				}
				while (currentFadeTime4 < fadeTime4 && this.IsInterfaceOpened(interfaceType))
				{
					if (Time.timeScale != 0f)
					{
						currentFadeTime4 += Time.deltaTime * (1f / Time.timeScale);
					}
					if (currentFadeTime4 > fadeTime4)
					{
						currentFadeTime4 = fadeTime4;
					}
					interfaceCanvasGroup.alpha = currentFadeTime4 / fadeTime4;
					yield return null;
				}
				if (this.IsInterfaceOpened(interfaceType) && this.gc.loadCompleteEarly)
				{
					interfaceCanvasGroup.alpha = 1f;
				}
			}
		}
		// An interface closed during its animation is not marked active.
		if (this.IsInterfaceOpened(interfaceType))
		{
			this.SetInterfaceActive(interfaceType, true);
		}
		if (interfaceType != "Minimap")
		{
			this.interfaceAnimPlaying = false;
		}
		if (interfaceType == "CharacterSelect")
		{
			// The initial character is picked only after the animation, once the screen is active.
			this.characterSelectScript.SelectInitialAgent();
		}
		if (interfaceType == "QuestSheet" && this.openedQuestSheet)
		{
			// Outside multiplayerMode, an open quest sheet pauses all sounds, removes gameplay
			// control from every local player and stops time.
			if (!this.gc.multiplayerMode)
			{
				this.gc.audioHandler.PauseAllSounds();
				this.gc.playerAgent.mainGUI.noGameplayControl = true;
				if (this.gc.coopMode || this.gc.fourPlayerMode)
				{
					this.gc.playerAgent2.mainGUI.noGameplayControl = true;
					if (this.gc.fourPlayerMode)
					{
						this.gc.playerAgent3.mainGUI.noGameplayControl = true;
						this.gc.playerAgent4.mainGUI.noGameplayControl = true;
					}
				}
				this.gc.SetTimeScaleZero();
				this.gc.playerControl.cantPressGameplayButtons = 1;
			}
			// Player 1's tooltip canvas is hidden and repositioned. The tooltip owner is player
			// 1's inventory unless this GUI opened the sheet itself.
			this.gc.playerAgent.mainGUI.invInterface.tooltipCanvas.enabled = false;
			if (this.questSheetScript.openedByPlayer == this.gc.playerAgent)
			{
				this.invInterface.SetTooltipPosition("LowImmediate", "Over");
			}
			else if (this.questSheetScript.openedByPlayer == this.gc.playerAgent2)
			{
				this.gc.playerAgent.mainGUI.invInterface.SetTooltipPosition("LowImmediate", "Over");
			}
			else if (this.questSheetScript.openedByPlayer == this.gc.playerAgent3)
			{
				this.gc.playerAgent.mainGUI.invInterface.SetTooltipPosition("LowImmediate", "Over");
			}
			else if (this.questSheetScript.openedByPlayer == this.gc.playerAgent4)
			{
				this.gc.playerAgent.mainGUI.invInterface.SetTooltipPosition("LowImmediate", "Over");
			}
		}
		// An open Rewards menu removes gameplay control from every local player and blocks
		// gameplay buttons. Time is stopped only outside multiplayerMode.
		if (interfaceType == "ScrollingMenu" && this.openedScrollingMenu && this.scrollingMenuScript.menuType == "Rewards")
		{
			this.gc.playerAgent.mainGUI.noGameplayControl = true;
			this.gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				this.gc.playerAgent2.mainGUI.noGameplayControl = true;
				if (this.gc.fourPlayerMode)
				{
					this.gc.playerAgent3.mainGUI.noGameplayControl = true;
					this.gc.playerAgent4.mainGUI.noGameplayControl = true;
				}
			}
			if (!this.gc.multiplayerMode)
			{
				this.gc.SetTimeScaleZero();
			}
			this.gc.playerControl.cantPressGameplayButtons = 1;
			this.gc.playerAgent.mainGUI.invInterface.tooltipCanvas.enabled = false;
		}
		// openedScrollingMenuPersonalSlow alone is enough to enter this block, whatever
		// interfaceType was animated.
		if ((interfaceType == "Inventory" && this.openedInventory) || (interfaceType == "CharacterSheet" && this.openedCharacterSheet) || (interfaceType == "BigImage" && this.openedBigImage) || (interfaceType == "SetSeed" && this.openedSetSeed) || (interfaceType == "UseOn" && this.agent.worldSpaceGUI.openedUseOn) || (interfaceType == "ObjectButtons" && this.agent.worldSpaceGUI.openedObjectButtons) || this.openedScrollingMenuPersonalSlow)
		{
			if (!this.gc.pauseOnMenus)
			{
				// Slow motion at 0.2 applies only to a single local player with slowMotionMenus
				// on, and only when not interacting from afar or when interacting across a
				// counter. In every other case the selected time scale is restored.
				if (!this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode && this.gc.sessionDataBig.slowMotionMenus && (!this.agent.interactionHelper.interactingFar || this.agent.interactionHelper.interactingCounter))
				{
					this.gc.mainTimeScale = 0.2f;
				}
				else
				{
					this.gc.mainTimeScale = this.gc.selectedTimeScale;
				}
			}
		}
		// Every path reaches this decrement, including CreditsList and closed-early interfaces,
		// which keeps the count matched with the increment at the start.
		this.interfaceAnimsPlaying--;
		yield break;
	}
}
