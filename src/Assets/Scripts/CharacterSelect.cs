/*
 * Drives the character select screen for up to four local players. FakeStart fills the agent type
 * lists from the session unlocks. SelectInitialAgent then fills 48 slot previews: slots 0–31 hold
 * built-in types and slots 32–47 the 16 custom character slots. It also fills each player's own
 * preview, which the code addresses as slot number 48. SetupSlotAgent draws any of these by
 * configuring the shared dummy agent and copying its looks into session arrays indexed [player,
 * slot]. AcceptChoice records a player's pick, and once every present local player has accepted,
 * it either transforms them in the home base or restarts the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelect : MonoBehaviour
{
	public GameController gc;
	public GameResources gr;
	public Canvas canvas;
	/// <summary>
	/// One preview object per slot: 0–31 for built-in agent types, 32–47 for custom character
	/// slots; each must sit under a parent carrying an InvSlot (see SlotOf).
	/// </summary>
	public GameObject[] slotAgent = new GameObject[48];
	/// <summary>
	/// Per-player preview objects, indexed by player number minus one; SetupSlotAgent uses them
	/// when given slot number 48.
	/// </summary>
	public Animator[] slotAgentAnimator = new Animator[4];
	/// <summary>
	/// The slot that each player's current type was last matched to in SetupSlotAgent; null when no
	/// slot shows that type.
	/// </summary>
	public InvSlot[] selectedInvSlot = new InvSlot[4];
	public bool[] choiceAccepted = new bool[4];
	/// <summary>
	/// Per custom slot (0–15): attemptedCharacterLoad stops SelectInitialAgent from loading again,
	/// and characterLoaded decides whether the slot is shown.
	/// </summary>
	public bool[] attemptedCharacterLoad = new bool[16];
	public bool[] characterLoaded = new bool[16];
	public List<string> slotAgentTypes = new List<string>();
	/// <summary>
	/// Includes types whose unlock is marked unavailable; slotAgentTypes excludes them and is the
	/// list that fills the built-in slots.
	/// </summary>
	public List<string> slotAgentTypesComplete = new List<string>();
	/// <summary>
	/// Whitelist that IsLocked consults instead of the unlock data when the game runs as the free
	/// version.
	/// </summary>
	public List<string> unlockedInFreeVersion = new List<string>();

	private void Awake()
	{
		gc = GameController.gameController;
		canvas = GetComponent<Canvas>();
	}

	private void Update()
	{
		// Polling only runs while character select is open and character creation is not open on
		// top of it.
		if (!gc.mainGUI.openedCharacterSelect || gc.mainGUI.openedCharacterCreation)
		{
			return;
		}
		for (int i = 0; i < 4; i++)
		{
			Agent myAgent = PlayerAgent(i);
			// Gamepad players confirm with their interact button here; keyboard players are
			// excluded from this path, and a choice already accepted is not accepted again.
			if (myAgent != null && myAgent.controllerType != "Keyboard" && !choiceAccepted[i] && gc.playerControl.pressButtonDown(gc.playerControl.interactStr[i], myAgent))
			{
				AcceptChoice(i);
			}
		}
	}

	public void FakeStart()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		slotAgent = new GameObject[48];
		slotAgentTypes.Clear();
		slotAgentTypesComplete.Clear();
		foreach (Unlock unlock in gc.sessionDataBig.agentUnlocks)
		{
			slotAgentTypesComplete.Add(unlock.unlockName);
			if (!unlock.unavailable)
			{
				slotAgentTypes.Add(unlock.unlockName);
			}
		}
	}

	/// <summary>
	/// Maps a zero-based player index to the local player agent whose isPlayer equals index + 1, or
	/// returns null when that player isn't present; e.g. index 2 finds isPlayer 3.
	/// </summary>
	private Agent PlayerAgent(int playerIndex)
	{
		foreach (Agent playerAgent in gc.playerAgentList)
		{
			if (playerAgent.isPlayer == playerIndex + 1 && playerAgent.localPlayer)
			{
				return playerAgent;
			}
		}
		return null;
	}

	/// <summary>
	/// The InvSlot lives on the preview's parent, so slotAgent[slotNum] must be assigned and
	/// parented before this is called.
	/// </summary>
	private InvSlot SlotOf(int slotNum)
	{
		return slotAgent[slotNum].transform.parent.GetComponent<InvSlot>();
	}

	/// <summary>
	/// The free version ignores the unlock data and checks only the unlockedInFreeVersion
	/// whitelist.
	/// </summary>
	private bool IsLocked(string agentType)
	{
		if (gc.freeVersion)
		{
			return !unlockedInFreeVersion.Contains(agentType);
		}
		return !gc.unlocks.IsUnlocked(agentType, "Agent");
	}

	public void SelectInitialAgent()
	{
		// An empty type makes SetupSlotAgent hide the slot. This covers built-in slots beyond the
		// number of available types, and custom slots that are unnamed or not loaded.
		for (int i = 0; i < 48; i++)
		{
			string agentType = string.Empty;
			if (i < 32)
			{
				if (i < slotAgentTypes.Count)
				{
					agentType = slotAgentTypes[i];
				}
			}
			else
			{
				int customSlot = i - 32;
				string customName = gc.sessionDataBig.customCharacterSlots[customSlot];
				if (customName != string.Empty && customName != null)
				{
					// LoadCharacterLight runs at most once per custom slot while
					// attemptedCharacterLoad stays set; the slot is shown only if characterLoaded
					// is true afterwards.
					if (!attemptedCharacterLoad[customSlot])
					{
						gc.mainGUI.characterCreationScript.LoadCharacterLight(customSlot, false);
					}
					if (characterLoaded[customSlot])
					{
						agentType = customName;
					}
				}
			}
			SlotOf(i).characterSelectType = agentType;
			// Grid slots are drawn with gc.playerAgent, so their looks are stored under that
			// agent's player row in the CS arrays.
			SetupSlotAgent(i, agentType, gc.playerAgent);
		}
		for (int j = 0; j < 4; j++)
		{
			Agent myAgent = PlayerAgent(j);
			if (myAgent == null)
			{
				continue;
			}
			// Opening the screen again resets each present player's acceptance.
			choiceAccepted[j] = false;
			string agentType = myAgent.agentName;
			// Custom agents are matched by their character name, because custom slots store names
			// rather than the type "Custom".
			if (agentType == "Custom" && myAgent.customCharacterData != null)
			{
				agentType = myAgent.customCharacterData.characterName;
			}
			// Types that are unknown or unavailable fall back to the first available built-in
			// type.
			if (!slotAgentTypes.Contains(agentType) && !gc.sessionDataBig.customCharacterSlots.Contains(agentType))
			{
				agentType = slotAgentTypes[0];
			}
			// Slot number 48 draws the player's own preview and sets selectedInvSlot to the slot
			// showing the same type.
			SetupSlotAgent(48, agentType, myAgent);
			// Gamepad players get UI focus moved to the slot showing their current type.
			if (myAgent.controllerType != "Keyboard" && selectedInvSlot[j] != null)
			{
				myAgent.mainGUI.curSelected = selectedInvSlot[j].GetComponent<Selectable>();
			}
		}
	}

	public void SetupSlotAgent(int slotNum, string agentType, Agent agent)
	{
		// playerIndex comes from the agent passed in, not from slotNum; it selects the row in the
		// CS arrays and, for slot 48, the preview object.
		int playerIndex = agent.isPlayer - 1;
		GameObject mySlotAgent;
		int customSlot = -1;
		if (slotNum == 48)
		{
			mySlotAgent = slotAgentAnimator[playerIndex].gameObject;
			selectedInvSlot[playerIndex] = null;
			// Scans all slots for the type. If several match, the last one wins, and a match at
			// index 32 or above marks the preview as custom.
			for (int i = 0; i < 48; i++)
			{
				if (SlotOf(i).characterSelectType == agentType && agentType != string.Empty && agentType != null)
				{
					selectedInvSlot[playerIndex] = SlotOf(i);
					if (i >= 32)
					{
						customSlot = i - 32;
					}
				}
			}
		}
		else
		{
			mySlotAgent = slotAgent[slotNum];
			if (slotNum >= 32)
			{
				customSlot = slotNum - 32;
			}
		}
		// Hidden slots return before the CS arrays are written, so the previous values for that
		// [player, slot] pair remain.
		if (agentType == string.Empty || agentType == null)
		{
			mySlotAgent.SetActive(false);
			return;
		}
		mySlotAgent.SetActive(true);
		// gc.dummyAgent is shared scratch state that every call reconfigures, so its name and
		// custom data reflect only the most recent slot drawn.
		Agent dummyAgent = gc.dummyAgent;
		if (customSlot != -1)
		{
			dummyAgent.agentName = "Custom";
			dummyAgent.customCharacterData = gc.sessionDataBig.customCharacterSlotsDetails[customSlot];
		}
		else
		{
			dummyAgent.agentName = agentType;
			dummyAgent.customCharacterData = null;
		}
		AgentHitbox hitbox = dummyAgent.agentHitboxScript;
		hitbox.SetupFeatures();
		// After SetupFeatures, custom slots overwrite the hitbox colours and hair types with their
		// saved data; facial hair takes the hair colour name.
		if (customSlot != -1)
		{
			SaveCharacterData data = dummyAgent.customCharacterData;
			hitbox.GetColorFromString(data.skinColorName, "Skin");
			hitbox.GetColorFromString(data.hairColorName, "Hair");
			hitbox.GetColorFromString(data.hairColorName, "FacialHair");
			hitbox.GetColorFromString(data.bodyColorName, "Body");
			hitbox.GetColorFromString(data.legsColorName, "Legs");
			hitbox.GetColorFromString(data.eyesColorName, "Eyes");
			hitbox.hairType = data.hairType;
			hitbox.facialHairType = data.facialHair;
		}
		// Stored per [player, slot]. AcceptChoice later copies the slot-48 column into the
		// player's session appearance. CScantShowHair has no player dimension.
		gc.sessionDataBig.CShairType[playerIndex, slotNum] = hitbox.hairType;
		gc.sessionDataBig.CShairColor[playerIndex, slotNum] = hitbox.hairColorName;
		gc.sessionDataBig.CShairColor32[playerIndex, slotNum] = hitbox.hairColor;
		gc.sessionDataBig.CSfacialHairType[playerIndex, slotNum] = hitbox.facialHairType;
		gc.sessionDataBig.CSfacialHairColor[playerIndex, slotNum] = hitbox.facialHairColorName;
		gc.sessionDataBig.CSfacialHairColor32[playerIndex, slotNum] = hitbox.facialHairColor;
		gc.sessionDataBig.CSskinColor[playerIndex, slotNum] = hitbox.skinColorName;
		gc.sessionDataBig.CSskinColor32[playerIndex, slotNum] = hitbox.skinColor;
		gc.sessionDataBig.CScantShowHair[slotNum] = hitbox.cantShowHairUnderHeadPiece;
		Transform tr = mySlotAgent.transform;
		// Body types containing "G_" come from a separate sprite dictionary; both dictionaries use
		// the body type plus "S" as the key.
		if (hitbox.bodyType.Contains("G_"))
		{
			tr.Find("Body").GetComponent<Image>().sprite = gr.bodyGDic[hitbox.bodyType + "S"];
		}
		else
		{
			tr.Find("Body").GetComponent<Image>().sprite = gr.bodyDic[hitbox.bodyType + "S"];
		}
		tr.Find("Body").GetComponent<Image>().color = hitbox.bodyColor;
		tr.Find("Head").Find("Head").GetComponent<Image>().color = hitbox.skinColor;
		tr.Find("Head").Find("Eyes").GetComponent<Image>().color = hitbox.eyesColor;
		tr.Find("Head").Find("Hair").GetComponent<Image>().sprite = gr.hairDic[hitbox.hairType + "S"];
		tr.Find("Head").Find("Hair").GetComponent<Image>().color = hitbox.hairColor;
		// Facial hair is hidden for an empty type or "None"; otherwise its sprite key is the type
		// plus "S".
		if (hitbox.facialHairType == string.Empty || hitbox.facialHairType == "None")
		{
			tr.Find("Head").Find("FacialHair").gameObject.SetActive(false);
		}
		else
		{
			tr.Find("Head").Find("FacialHair").gameObject.SetActive(true);
			tr.Find("Head").Find("FacialHair").GetComponent<Image>().sprite = gr.facialHairDic[hitbox.facialHairType + "S"];
			tr.Find("Head").Find("FacialHair").GetComponent<Image>().color = hitbox.facialHairColor;
		}
		tr.Find("Arms").Find("Arm1").GetComponent<Image>().color = hitbox.skinColor;
		tr.Find("Arms").Find("Arm2").GetComponent<Image>().color = hitbox.skinColor;
		tr.Find("Legs").Find("Leg1").GetComponent<Image>().color = hitbox.legsColor;
		tr.Find("Legs").Find("Leg2").GetComponent<Image>().color = hitbox.legsColor;
		// Locked built-in types appear as black silhouettes because every child image is tinted
		// black; custom slots are never tinted.
		if (customSlot == -1 && IsLocked(agentType))
		{
			foreach (Image image in mySlotAgent.GetComponentsInChildren<Image>())
			{
				image.color = Color.black;
			}
		}
	}

	/// <summary>
	/// The parameterless form confirms for the first player (index 0).
	/// </summary>
	public void AcceptChoice()
	{
		AcceptChoice(0);
	}

	/// <summary>
	/// Needs a selected slot with a non-empty type. Custom slots are accepted without a lock check,
	/// while a locked built-in type plays a refusal sound and leaves the player unaccepted.
	/// </summary>
	public void AcceptChoice(int playerIndex)
	{
		Agent myAgent = PlayerAgent(playerIndex);
		InvSlot mySlot = selectedInvSlot[playerIndex];
		if (mySlot == null || mySlot.characterSelectType == string.Empty || mySlot.characterSelectType == null)
		{
			return;
		}
		string agentType = mySlot.characterSelectType;
		SaveCharacterData customData = null;
		// A slotNumber of 32 or above maps to custom slot slotNumber - 32, e.g. 35 reads details
		// entry 3, and the agent type becomes "Custom".
		if (mySlot.slotNumber >= 32)
		{
			customData = gc.sessionDataBig.customCharacterSlotsDetails[mySlot.slotNumber - 32];
			agentType = "Custom";
		}
		else if (IsLocked(agentType))
		{
			gc.audioHandler.PlayMust(myAgent, "CantDo");
			return;
		}
		choiceAccepted[playerIndex] = true;
		gc.audioHandler.PlayMust(myAgent, "SelectCharacter");
		int playerNum = playerIndex + 1;
		// Each player has separate newCharacter/customData fields; any playerNum other than 1–3
		// writes the fourth set.
		if (playerNum == 1)
		{
			gc.sessionDataBig.newCharacter = agentType;
			gc.sessionDataBig.customData1 = customData;
		}
		else if (playerNum == 2)
		{
			gc.sessionDataBig.newCharacter2 = agentType;
			gc.sessionDataBig.customData2 = customData;
		}
		else if (playerNum == 3)
		{
			gc.sessionDataBig.newCharacter3 = agentType;
			gc.sessionDataBig.customData3 = customData;
		}
		else
		{
			gc.sessionDataBig.newCharacter4 = agentType;
			gc.sessionDataBig.customData4 = customData;
		}
		// The appearance comes from the slot-48 preview column that SetupSlotAgent wrote, and
		// lands at the 1-based index playerNum in the session arrays.
		gc.sessionDataBig.hairType[playerNum] = gc.sessionDataBig.CShairType[playerIndex, 48];
		gc.sessionDataBig.hairColor[playerNum] = gc.sessionDataBig.CShairColor[playerIndex, 48];
		gc.sessionDataBig.hairColor32[playerNum] = gc.sessionDataBig.CShairColor32[playerIndex, 48];
		gc.sessionDataBig.facialHairType[playerNum] = gc.sessionDataBig.CSfacialHairType[playerIndex, 48];
		gc.sessionDataBig.facialHairColor[playerNum] = gc.sessionDataBig.CSfacialHairColor[playerIndex, 48];
		gc.sessionDataBig.facialHairColor32[playerNum] = gc.sessionDataBig.CSfacialHairColor32[playerIndex, 48];
		gc.sessionDataBig.skinColor[playerNum] = gc.sessionDataBig.CSskinColor[playerIndex, 48];
		gc.sessionDataBig.skinColor32[playerNum] = gc.sessionDataBig.CSskinColor32[playerIndex, 48];
		// Nothing further happens until every present local player has accepted; absent players
		// don't block.
		for (int i = 0; i < 4; i++)
		{
			if (PlayerAgent(i) != null && !choiceAccepted[i])
			{
				return;
			}
		}
		// Read before both flags are cleared below, so the branch still knows this was the initial
		// selection.
		bool initialSelect = gc.sessionDataBig.mustSelectCharacter || gc.mainGUI.doingInitialCharacterSelect;
		gc.sessionDataBig.mustSelectCharacter = false;
		gc.mainGUI.doingInitialCharacterSelect = false;
		// An initial selection in the home base changes the players in place. Any other case
		// stores player one's character as the next character and restarts through RestartGame(1).
		if (gc.levelType == "HomeBase" && initialSelect)
		{
			for (int j = 0; j < 4; j++)
			{
				Agent playerAgent = PlayerAgent(j);
				if (playerAgent != null)
				{
					string newCharacter = new string[] { gc.sessionDataBig.newCharacter, gc.sessionDataBig.newCharacter2, gc.sessionDataBig.newCharacter3, gc.sessionDataBig.newCharacter4 }[j];
					gc.spawnerMain.TransformAgent(playerAgent, newCharacter);
					playerAgent.statusEffects.Reappear();
					playerAgent.objectMult.CharacterSelected(newCharacter);
				}
			}
			gc.mainGUI.HideCharacterSelect();
		}
		else
		{
			gc.networkManagerExtra.nextCharacter[0] = gc.sessionDataBig.newCharacter;
			gc.loadLevel.RestartGame(1);
			gc.mainGUI.HideCharacterSelect();
		}
	}

	/// <summary>
	/// Always clears acceptance; the MenuMove sound needs a prior acceptance, both flags true and
	/// the player present.
	/// </summary>
	public void UnAcceptChoice(int playerIndex, bool doAnnounce = true, bool playSound = true)
	{
		bool wasAccepted = choiceAccepted[playerIndex];
		choiceAccepted[playerIndex] = false;
		if (wasAccepted && doAnnounce && playSound && PlayerAgent(playerIndex) != null)
		{
			gc.audioHandler.PlayMust(PlayerAgent(playerIndex), "MenuMove");
		}
	}

	/// <summary>
	/// Redraws only the built-in slots (0–31) that show that type, so IsLocked is evaluated again
	/// for them.
	/// </summary>
	public void UnlockAgent(string agentName)
	{
		for (int i = 0; i < 32; i++)
		{
			if (SlotOf(i).characterSelectType == agentName)
			{
				SetupSlotAgent(i, agentName, gc.playerAgent);
			}
		}
	}

	/// <summary>
	/// Redraws every slot with its current type, then redraws each present player's preview from
	/// the slot it is matched to.
	/// </summary>
	public void RefreshSuperSpecials()
	{
		for (int i = 0; i < 48; i++)
		{
			SetupSlotAgent(i, SlotOf(i).characterSelectType, gc.playerAgent);
		}
		for (int j = 0; j < 4; j++)
		{
			if (PlayerAgent(j) != null && selectedInvSlot[j] != null)
			{
				SetupSlotAgent(48, selectedInvSlot[j].characterSelectType, PlayerAgent(j));
			}
		}
	}

	/// <summary>
	/// slotNum is the custom index 0–15, drawn at slot slotNum + 32. Marking it attempted and
	/// loaded keeps SelectInitialAgent from loading it again and lets the slot be shown.
	/// </summary>
	public void AddCustomCharacter(int slotNum)
	{
		attemptedCharacterLoad[slotNum] = true;
		characterLoaded[slotNum] = true;
		SlotOf(slotNum + 32).characterSelectType = gc.sessionDataBig.customCharacterSlots[slotNum];
		SetupSlotAgent(slotNum + 32, gc.sessionDataBig.customCharacterSlots[slotNum], gc.playerAgent);
	}

	/// <summary>
	/// Clears every custom slot holding that name, so duplicates are all removed;
	/// attemptedCharacterLoad stays set, so SelectInitialAgent won't try loading the slot again.
	/// </summary>
	public void RemoveCustomCharacter(string characterName)
	{
		for (int i = 0; i < 16; i++)
		{
			if (gc.sessionDataBig.customCharacterSlots[i] == characterName)
			{
				gc.sessionDataBig.customCharacterSlots[i] = string.Empty;
				gc.sessionDataBig.customCharacterSlotsDetails[i] = new SaveCharacterData();
				characterLoaded[i] = false;
				SlotOf(i + 32).characterSelectType = string.Empty;
				SetupSlotAgent(i + 32, string.Empty, gc.playerAgent);
			}
		}
	}
}
