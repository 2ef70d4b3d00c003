/*
 * Runs one player's in-world interface: a menu of buttons beside the object being used, the chest
 * and NPC chest panels, and an object name label. Each Show method records the target object and
 * sets its open flag. ShowObjectButtons also copies the target's button names, suffixes and
 * prices, and Show methods start the MainGUI show animations. Hide methods clear the flags and
 * start the matching hide animations. WorldSpaceGUIUpdate, called each frame from outside, pins
 * the open menu and label to the target. It closes the menu once the target is gone. Button
 * presses go back to the target's PlayfieldObject by a 1-based index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldSpaceGUI : MonoBehaviour
{
	public GameController gc;

	public Agent agent;

	public GameObject chest;

	public GameObject npcChest;

	public GameObject useOn;

	public GameObject objectButtons;

	public GameObject objectNameDisplay;

	public Text objectNameDisplayText;

	public GameObject takeAllButton;

	public GameObject startingInfo;

	public GameObject startingInfo2;

	public GameObject stateIndicatorNest;

	public GameObject statusEffectTextNest;

	public GameObject talkTextNest;

	public GameObject intObject;

	/// <summary>
	/// Set together with intObject by every Show method. Only intObject is read here.
	/// </summary>
	public GameObject interactionObject;

	/// <summary>
	/// Parallel to buttonsExtra and buttonPrices by index. Those two may be shorter, and missing
	/// entries mean no suffix and no price.
	/// </summary>
	public List<string> buttons = new List<string>();

	public List<string> buttonsExtra = new List<string>();

	public List<int> buttonPrices = new List<int>();

	public bool openedChest;

	public bool openedChest2;

	public bool openedNPCChest;

	public bool openedUseOn;

	public bool openedObjectButtons;

	public bool openedObjectNameDisplay;

	/// <summary>
	/// Set by the first hide in a frame and cleared in WorldSpaceGUILateUpdate. Repeated hides in
	/// the same frame therefore start only one hide animation.
	/// </summary>
	public bool justClosedObjectButtons;

	public bool overInterface;

	public bool preventClicks;

	public bool takeAllClose;

	public bool didSetStartingInfoRevert;

	public float timeOnObjectButtons;

	private void Awake()
	{
		this.gc = GameController.gameController;
	}

	/// <summary>
	/// Falls back to player one's agent when none was assigned. AddMultPlayerDetails in
	/// GameController assigns the right agent for each player.
	/// </summary>
	private void Start()
	{
		if (this.agent == null)
		{
			this.agent = this.gc.playerAgent;
		}
	}

	public void WorldSpaceGUIUpdate()
	{
		// Uses unscaled time, so the countdown keeps running while Time.timeScale is 0. It stops
		// once the value reaches zero or below.
		if (this.timeOnObjectButtons > 0f)
		{
			this.timeOnObjectButtons -= Time.unscaledDeltaTime;
		}
		if (this.intObject != null)
		{
			Vector3 position = this.intObject.transform.position;
			if (this.openedObjectButtons)
			{
				// Copies only x and y from the target, so the menu keeps its own depth.
				this.objectButtons.transform.position = new Vector3(position.x, position.y, this.objectButtons.transform.position.z);
			}
			if (this.openedObjectNameDisplay)
			{
				this.objectNameDisplay.transform.position = new Vector3(position.x, position.y, this.objectNameDisplay.transform.position.z);
			}
		}
		else if (this.openedObjectButtons)
		{
			// A destroyed target compares equal to null in Unity, so the menu closes instead of
			// staying at its last spot.
			this.HideObjectButtons();
		}
	}

	public void WorldSpaceGUILateUpdate()
	{
		this.justClosedObjectButtons = false;
	}

	public void ShowObjectButtons(GameObject go, List<string> myButtons, List<string> myButtonsExtra, List<int> myButtonPrices)
	{
		this.intObject = go;
		this.interactionObject = go;
		// The lists are copied, so the target can change its own lists without altering the menu
		// shown until the next refresh.
		this.buttons = new List<string>(myButtons);
		this.buttonsExtra = new List<string>(myButtonsExtra);
		this.buttonPrices = new List<int>(myButtonPrices);
		this.gc.audioHandler.Play(this.agent, "ShowInterface");
		this.openedObjectButtons = true;
		this.timeOnObjectButtons = 0.1f;
		this.agent.mainGUI.StartCoroutine(this.agent.mainGUI.ShowInterfaceAnim("ObjectButtons"));
		// Slots are found by the names ObjectButton1, ObjectButton2 and so on under the first
		// child. Slot i shows button i if it exists and is hidden otherwise. For example, buttons
		// [A, B] with prices [0, 25] show the looked-up name of A, then that of B followed by " -
		// $25". Slots 3 and up are switched off.
		Transform transform2 = this.objectButtons.transform.GetChild(0);
		Selectable selectable = null;
		for (int i = 0; i < transform2.childCount; i++)
		{
			GameObject gameObject2 = transform2.Find("ObjectButton" + (i + 1)).gameObject;
			if (i < this.buttons.Count)
			{
				string text = this.gc.nameDB.GetName(this.buttons[i], "Interface");
				if (i < this.buttonsExtra.Count)
				{
					text += this.buttonsExtra[i];
				}
				if (i < this.buttonPrices.Count && this.buttonPrices[i] != 0)
				{
					text = text + " - $" + this.buttonPrices[i];
				}
				gameObject2.SetActive(true);
				gameObject2.GetComponentInChildren<Text>().text = text;
				// Only the first visible button becomes MainGUI's curSelected.
				if (selectable == null)
				{
					selectable = gameObject2.GetComponent<Selectable>();
				}
			}
			else
			{
				gameObject2.SetActive(false);
			}
		}
		if (selectable != null)
		{
			this.agent.mainGUI.curSelected = selectable;
		}
	}

	public void RefreshObjectButtons(PlayfieldObject myObject)
	{
		// The object rebuilds its button lists first, so the menu shows its current state.
		myObject.DetermineButtons();
		this.ShowObjectButtons(myObject.go, myObject.buttons, myObject.buttonsExtra, myObject.buttonPrices);
	}

	public void HideObjectButtons()
	{
		// The hide sound is skipped when the show sound played recently, so a quick open and close
		// does not play both.
		if (this.openedObjectButtons && !this.gc.audioHandler.soundsPlayingRecently.Contains("ShowInterface"))
		{
			this.gc.audioHandler.Play(this.agent, "HideInterface");
		}
		this.openedObjectButtons = false;
		if (!this.justClosedObjectButtons)
		{
			this.justClosedObjectButtons = true;
			this.agent.mainGUI.StartCoroutine(this.agent.mainGUI.HideInterfaceAnim("ObjectButtons"));
		}
	}

	public void PressedButton(int buttonNum)
	{
		// buttonNum is 1-based, so button 2 maps to buttons[1]. A price is read only if that slot
		// has one. A zero price calls the one-argument PressedButton.
		if (this.intObject == null || buttonNum > this.buttons.Count)
		{
			return;
		}
		int buttonPrice = 0;
		if (buttonNum - 1 < this.buttonPrices.Count)
		{
			buttonPrice = this.buttonPrices[buttonNum - 1];
		}
		if (buttonPrice == 0)
		{
			this.intObject.GetComponent<PlayfieldObject>().PressedButton(this.buttons[buttonNum - 1]);
			return;
		}
		this.intObject.GetComponent<PlayfieldObject>().PressedButton(this.buttons[buttonNum - 1], buttonPrice);
	}

	public void EnteredButton(int buttonNum)
	{
		if (this.intObject == null || buttonNum > this.buttons.Count)
		{
			return;
		}
		this.intObject.GetComponent<PlayfieldObject>().EnteredButton(this.buttons[buttonNum - 1]);
	}

	/// <summary>
	/// Sets the chest database and justOpenedChest before the inventory opens, then refreshes the
	/// inventory view. openedChest2 is shared with the NPC chest, and either hide clears it.
	/// </summary>
	public void ShowChest(GameObject go, InvDatabase myDatabase, Agent myAgent)
	{
		this.intObject = go;
		this.interactionObject = go;
		myAgent.mainGUI.invInterface.chestDatabase = myDatabase;
		myAgent.mainGUI.invInterface.justOpenedChest = true;
		this.openedChest2 = true;
		if (!myAgent.mainGUI.openedInventory)
		{
			myAgent.mainGUI.ShowInventory();
		}
		this.openedChest = true;
		myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.ShowInterfaceAnim("Chest"));
		myAgent.mainGUI.invInterface.UpdateInvInterface();
	}

	public void HideChest(Agent myAgent)
	{
		this.openedChest = false;
		this.openedChest2 = false;
		myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.HideInterfaceAnim("Chest"));
	}

	public void ShowNPCChest(GameObject go, InvDatabase myDatabase, Agent myAgent, bool isSpecialDatabase)
	{
		this.intObject = go;
		this.interactionObject = go;
		myAgent.mainGUI.invInterface.chestDatabase = myDatabase;
		myAgent.NPCChestIsSpecial = isSpecialDatabase;
		this.openedChest2 = true;
		if (!myAgent.mainGUI.openedInventory)
		{
			myAgent.mainGUI.ShowInventory();
		}
		this.openedNPCChest = true;
		myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.ShowInterfaceAnim("NPCChest"));
		myAgent.mainGUI.invInterface.UpdateInvInterface();
	}

	public void HideNPCChest(Agent myAgent)
	{
		this.openedNPCChest = false;
		this.openedChest2 = false;
		myAgent.mainGUI.StartCoroutine(myAgent.mainGUI.HideInterfaceAnim("NPCChest"));
	}

	/// <summary>
	/// Closes the use-on view by hiding the whole inventory. It does not change openedUseOn.
	/// </summary>
	public void HideUseOn(Agent myAgent)
	{
		if (this.openedUseOn && myAgent.mainGUI.openedInventory)
		{
			myAgent.mainGUI.HideInventory();
		}
	}

	public void TakeAllFromChest()
	{
		// While takeAllClose is set, this button closes the inventory instead of taking items.
		if (this.takeAllClose)
		{
			this.agent.mainGUI.HideInventory();
			return;
		}
		this.agent.inventory.TakeAll();
		this.agent.mainGUI.invInterface.UpdateInvInterface();
	}

	public void ShowObjectNameDisplay()
	{
		this.openedObjectNameDisplay = true;
		this.agent.mainGUI.StartCoroutine(this.agent.mainGUI.ShowInterfaceAnim("ObjectNameDisplay"));
	}

	public void HideObjectNameDisplay()
	{
		this.openedObjectNameDisplay = false;
		this.agent.mainGUI.StartCoroutine(this.agent.mainGUI.HideInterfaceAnim("ObjectNameDisplay"));
	}

	/// <summary>
	/// Closes the open chest panels first. HideEverything2 closes only the button menu and name
	/// label and resets overInterface, so it can be used alone when chests should stay open.
	/// </summary>
	public void HideEverything()
	{
		if (this.openedChest)
		{
			this.HideChest(this.agent);
		}
		if (this.openedNPCChest)
		{
			this.HideNPCChest(this.agent);
		}
		if (this.openedUseOn)
		{
			this.HideUseOn(this.agent);
		}
		this.HideEverything2();
	}

	public void HideEverything2()
	{
		if (this.openedObjectButtons)
		{
			this.HideObjectButtons();
		}
		if (this.openedObjectNameDisplay)
		{
			this.HideObjectNameDisplay();
		}
		this.overInterface = false;
	}

	public bool RightClickWorldSpaceGUI()
	{
		// Only a keyboard player's right click counts. It returns true when the click closed
		// something. The button menu wins and also stops the object's interaction; otherwise any
		// open chest or use-on view closes with the inventory.
		if (this.gc.playerControl.mouseButtonDown(1) && this.agent.controllerType == "Keyboard")
		{
			if (this.openedObjectButtons)
			{
				if (this.intObject != null)
				{
					this.intObject.GetComponent<PlayfieldObject>().StopInteraction();
				}
				this.HideObjectButtons();
				return true;
			}
			if (this.openedChest || this.openedNPCChest || this.openedUseOn)
			{
				this.agent.mainGUI.HideInventory();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Either object may already be gone. Object.Destroy removes them at the end of the frame.
	/// </summary>
	public void DestroyStartingInfo()
	{
		if (this.startingInfo != null)
		{
			UnityEngine.Object.Destroy(this.startingInfo);
		}
		if (this.startingInfo2 != null)
		{
			UnityEngine.Object.Destroy(this.startingInfo2);
		}
	}
}
