/*
 * Shows a large message panel with a continue prompt that matches the player's input device. Awake
 * caches the text, image and instruction children. RealStart is called later, once the parent
 * MainGUI has an agent, and it reads the Rewired controller maps. For keyboard players it writes
 * the key bound to InteractK before the localized Continue label and hides the button icon.
 * Otherwise it shows the gamepad A-button sprite beside the label. Each branch shifts the
 * instruction text horizontally to suit whether the icon is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using System.Collections.Generic;

public class BigMessage : MonoBehaviour
{

	public GameController gc;
	public Image myImage;
	public Text myText;
	public PlayfieldObject otherObject;
	public RectTransform rectTransform;
	public Agent agent;
	private Image backgroundImage;
	private Image panelEdges;
	public Transform instructionText;
	public Text instructionText1;
	public Image instructionTextImage1;

	void Awake()
	{
		gc = GameController.gameController;
		myText = transform.Find("Text").GetComponent<Text>();
		myImage = transform.Find("Image").GetComponent<Image>();
		myText.text = string.Empty;

		instructionText = transform.Find("InstructionText").transform;
		instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
		instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();






	}

	public void RealStart()
	{

		//get agent
		agent = transform.GetComponentInParent<MainGUI>().agent;

		backgroundImage = transform.Find("Background").GetComponent<Image>();
		panelEdges = transform.Find("PanelEdges").GetComponent<Image>();

		// The prompt is chosen from gc.playerAgent, not from the agent just read from MainGUI.
		if (gc.playerAgent.controllerType == "Keyboard")
		{
			ControllerMap keyboardMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
			List<string> keyboardMapElements = new List<string>();
			foreach (ActionElementMap aem in keyboardMap.AllMaps)
			{
				keyboardMapElements.Add(aem.elementIdentifierName);
			}

			instructionText.gameObject.SetActive(true);
			// If nothing is bound to InteractK, the instruction text keeps its previous contents;
			// the key label is written only when a binding exists.
			if (keyboardMap.GetFirstButtonMapWithAction("InteractK") != null)
			{
				instructionText1.text = gc.menuGUI.FixText(keyboardMap.GetFirstButtonMapWithAction("InteractK").elementIdentifierName) + " - " + gc.nameDB.GetName("Continue", "Interface");
			}
			Vector3 oldTextPos = instructionText1.rectTransform.localPosition;
			// The text moves to x -40 because the icon is hidden in this branch. The gamepad
			// branch uses x 0 and shows the icon.
			instructionText1.rectTransform.localPosition = new Vector3(-40, oldTextPos.y, oldTextPos.z);
			instructionTextImage1.gameObject.SetActive(false);
		}
		else
		{
			ControllerMap joystickMap;
			// Player 1 reads Rewired player 0 with the first joystick assignment. Every other case
			// reads Rewired player 1 with the second assignment.
			if (gc.playerAgent.isPlayer == 1)
			{
				joystickMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad");
			}
			else if ((gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard"))
			{
				joystickMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
			}
			else
			{
				if (gc.sessionDataBig.player1Controller == "Keyboard")
				{
					joystickMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
				}
				else
				{
					joystickMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
				}
			}
			List<string> joystickMapElements = new List<string>();


			// An exception while setting the sprite or reading the map is logged and swallowed, so
			// the prompt text below is still shown.
			try
			{
				instructionTextImage1.sprite = gc.playerControl.buttonA;
				if (joystickMap != null)
				{
					foreach (ActionElementMap aem in joystickMap.AllMaps)
					{
						joystickMapElements.Add(aem.elementIdentifierName);
					}
				}

			}
			catch
			{
				Debug.LogError("Failed to load buttons");
			}

			instructionText.gameObject.SetActive(true);
			instructionText1.text = gc.nameDB.GetName("Continue", "Interface");
			Vector3 oldTextPos = instructionText1.rectTransform.localPosition;
			instructionText1.rectTransform.localPosition = new Vector3(0, oldTextPos.y, oldTextPos.z);
			instructionTextImage1.gameObject.SetActive(true);

		}



		if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting)
		{
			TextResize();
		}
	}

	public void TextResize()
	{

		// Any exception from turning off best fit is ignored, so RealStart continues.
		try
		{

			myText.resizeTextForBestFit = false;
		}
		catch
		{
		}
	}

	public void RealStartB()
	{
		//get agent
		agent = transform.GetComponentInParent<MainGUI>().agent;

	}






}
