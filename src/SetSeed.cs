/*
 * Drives the seed-entry panel inside MainGUI. Awake caches the child components and records their
 * starting sizes, positions and pivot. RealStart writes those recorded values back and loads the
 * localized instruction, so it must follow Awake. While MainGUI's openedSetSeed stays true,
 * SetSeedCoroutine watches for UISubmit to open the virtual keyboard, and FinishedEntry asks the
 * owning MainGUI to hide the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SetSeed : MonoBehaviour {

	public GameController		gc;
	public Text					myText;
	public PlayfieldObject		otherObject;
	public RectTransform		rectTransform;
	public Agent				agent;
	private Image				backgroundImage;
	private Image				panelEdges;
	public InputField			setSeedInputField;
	public MainGUI				myMainGUI;
	private Text				instructionText1;
	private Text				instructionText2;
	private Image				instructionTextImage1;
	private Image				instructionTextImage2;
	private Vector2				backgroundImageSize;
	private Vector2				panelEdgesSize;
	private Vector3				backgroundImagePos;
	private Vector3				panelEdgesPos;
	private Vector3				textPos;
	private Vector2				textPivot;
	private Vector3				originalPos;

	/// <summary>
	/// The child lookups by name assume Text, SetSeedEntryField, Background, PanelEdges and
	/// InstructionText exist; if one is missing, the GetComponent call on the null result throws
	/// here.
	/// </summary>
	void Awake () {
		gc = GameController.gameController;

		myText = transform.Find("Text").GetComponent<Text>();
		myText.text = string.Empty;
		setSeedInputField = transform.Find("SetSeedEntryField").GetComponent<InputField>();
		backgroundImage = transform.Find("Background").GetComponent<Image>();
		panelEdges = transform.Find("PanelEdges").GetComponent<Image>();
		backgroundImageSize = backgroundImage.GetComponent<RectTransform>().sizeDelta;
		panelEdgesSize = panelEdges.GetComponent<RectTransform>().sizeDelta;

		backgroundImagePos = backgroundImage.GetComponent<RectTransform>().localPosition;
		textPos = myText.transform.localPosition;
		textPivot = myText.GetComponent<RectTransform>().pivot;
		backgroundImagePos = backgroundImage.rectTransform.localPosition;
		panelEdgesPos = panelEdges.rectTransform.localPosition;

		originalPos = transform.localPosition;

		instructionText1 = transform.Find("InstructionText").transform.Find("InstructionText1").GetComponent<Text>();
		instructionText2 = transform.Find("InstructionText").transform.Find("InstructionText2").GetComponent<Text>();
		instructionTextImage1 = transform.Find("InstructionText").transform.Find("InstructionTextImage1").GetComponent<Image>();
		instructionTextImage2 = transform.Find("InstructionText").transform.Find("InstructionTextImage2").GetComponent<Image>();
	}

	/// <summary>
	/// Restores the layout saved in Awake, so any resizing or moving since then does not carry into
	/// the next opening.
	/// </summary>
	public void RealStart () {
		agent = transform.GetComponentInParent<MainGUI>().agent;
		myText.text = string.Empty;
		myText = transform.Find("Text").GetComponent<Text>();

		backgroundImage.GetComponent<RectTransform>().sizeDelta = backgroundImageSize;
		panelEdges.GetComponent<RectTransform>().sizeDelta = panelEdgesSize;

		backgroundImage.GetComponent<RectTransform>().localPosition = backgroundImagePos;
		myText.transform.localPosition = textPos;
		myText.GetComponent<RectTransform>().pivot = textPivot;
		backgroundImage.rectTransform.localPosition = backgroundImagePos;
		panelEdges.rectTransform.localPosition = panelEdgesPos;

		transform.localPosition = originalPos;

		myText.text = gc.nameDB.GetName("SetSeedInstr", "Interface");
		// Best-fit text sizing is turned off for Simplified Chinese or when special character
		// sizing is on; nothing here turns it back on.
		if(gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting) {
			myText.resizeTextForBestFit = false;
		}
	}

	public void FinishedEntry() {
		myMainGUI.HideSetSeed();
	}

	/// <summary>
	/// Refreshes only the agent and leaves layout and text as they are.
	/// </summary>
	public void RealStartB () {
		agent = transform.GetComponentInParent<MainGUI>().agent;
	}

	public IEnumerator SetSeedCoroutine() {
		if(gc.consoleVersion) {
			transform.Find("InstructionText").gameObject.SetActive(true);
			instructionText1.text = gc.nameDB.GetName("SetSeed", "Interface");
			instructionText2.text = gc.nameDB.GetName("Close", "Interface");
			instructionTextImage1.sprite = gc.playerControl.buttonA;
			instructionTextImage2.sprite = gc.playerControl.buttonB;
		} else {
			transform.Find("InstructionText").gameObject.SetActive(false);
		}
		// Skips UISubmit on the first loop pass only, so a press detected in the frame the
		// coroutine starts does not open the keyboard.
		bool justStarted = true;
		while(gc.mainGUI.openedSetSeed) {
			if(gc.playerControl.pressButtonDown("UISubmit", gc.playerAgent)) {
				if(!justStarted) {
					gc.menuGUI.virtualKeyboardType = "SetSeed";
					gc.menuGUI.AccessVirtualKeyboard();
				}
			}
			justStarted = false;
			// Checks once per frame; the loop and the coroutine end once openedSetSeed goes false.
			yield return null;
		}
	}

	public void TextChanged() {
		// On Linux, the typed text is passed through linuxFixString and written back into the
		// field.
		if(gc.linuxVersion) {
			setSeedInputField.text = gc.linuxFixString(setSeedInputField.text);
		}
	}
}
