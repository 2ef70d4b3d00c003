/*
 * Builds and tracks the floor's side quests on the server. SetupQuests draws random non-player
 * givers, FindQuestTarget picks an eligible agent or object for the drawn type, and CreateQuest
 * ties giver, target, items and reward into a Quest. AddQuest hands a quest to a player and fills
 * a sheet slot. Update then polls each accepted quest every frame and fails or completes it
 * through SetQuestProgress, and CompleteQuest pays out. Every status change reruns
 * CheckFloorComplete, which latches floorComplete once no quest is still open. The class also
 * places quest markers and counts big quest points and run or theme status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Quests : MonoBehaviour
{
	public GameController gc;

	/// <summary>
	/// These are the quests still being tracked. RemoveQuest takes entries out, and Update and
	/// CheckFloorComplete look only at this list.
	/// </summary>
	public List<Quest> mainQuestList = new List<Quest>();

	/// <summary>
	/// Holds every quest made this floor. Nothing in this class removes entries from it.
	/// </summary>
	public List<Quest> unchangingQuestList = new List<Quest>();

	/// <summary>
	/// Item names already handed out by CreateQuest, checked so that repeats are avoided.
	/// </summary>
	public List<string> questItemsGiven = new List<string>();

	public List<string> questRetrieveItemsGiven = new List<string>();

	public List<string> levelQuestTypes = new List<string>();

	public List<PlayfieldObject> bigQuestObjectList = new List<PlayfieldObject>();

	/// <summary>
	/// Handles of the notification coroutines started by StartFailedCoroutine and CompleteQuest.
	/// </summary>
	public List<Coroutine> questCoroutineList = new List<Coroutine>();

	public Quest twitchQuest;

	public bool settingUpQuests;

	/// <summary>
	/// Counts the draws made by SetupQuests. With the defaults, setup stops after questTriesTotal *
	/// totalQuests = 16 draws.
	/// </summary>
	public int questTriesMain;

	public int questTriesTotal = 4;

	public int numQuests;

	public int totalQuests = 4;

	/// <summary>
	/// When this is not empty, SetupQuests uses it as the quest type for every giver instead of a
	/// random pick.
	/// </summary>
	public string oneQuest = string.Empty;

	/// <summary>
	/// CheckFloorComplete sets this to true, and nothing in this class sets it back.
	/// </summary>
	public bool floorComplete;

	public bool secretWerewolfAssigned;

	public bool createdAssassinTargets;

	public bool determinedIfCanHaveBigQuests;

	public bool canHaveBigQuestsAllPlayers;

	/// <summary>
	/// The ten item names that Deliver quests and quests whose type contains Retrieve draw from.
	/// </summary>
	private static string[] questItemNames = new string[] { "Blueprints", "Briefcase", "CircuitBoard", "Evidence", "HardDrive", "IncriminatingPhoto", "MacguffinMuffin", "SignedBaseball", "Tooth", "Will" };

	private void Awake()
	{
		this.gc = GameController.gameController;
	}

	public void SetupQuests()
	{
		// Only the server builds quests, and only on Normal levels. Clients and other level types
		// get none.
		if (this.gc.levelType != "Normal" || !this.gc.serverPlayer)
		{
			return;
		}
		// Keeps CheckFloorComplete from latching while quests are only half built.
		this.settingUpQuests = true;
		List<Agent> list = new List<Agent>();
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent agent = this.gc.agentList[i];
			// A candidate giver must be a living non-player with no quest of its own whose
			// agentName plus "Quests" names a random table.
			if (agent.isPlayer == 0 && !agent.dead && agent.questGiverQuest == null && this.gc.rnd.randomListTable.ContainsKey(agent.agentName + "Quests"))
			{
				list.Add(agent);
			}
		}
		// The loop ends when givers run out, when totalQuests - 1 quests exist (3 with the default
		// 4), or after 16 draws. A giver whose drawn type finds no free target stays in the list
		// and can be drawn again.
		while (list.Count > 0 && this.numQuests < this.totalQuests - 1 && this.questTriesMain < this.questTriesTotal * this.totalQuests)
		{
			this.questTriesMain++;
			Agent agent2 = list[UnityEngine.Random.Range(0, list.Count)];
			// A candidate that is already another quest's target is dropped without making a
			// quest.
			if (agent2.isQuestObject)
			{
				list.Remove(agent2);
				continue;
			}
			string text = this.oneQuest;
			if (text == null || text == string.Empty)
			{
				// The quest type is drawn from the giver's own "<agentName>Quests" table.
				text = this.gc.rnd.RandomSelect(agent2.agentName + "Quests", "Quests");
			}
			PlayfieldObject playfieldObject = this.FindQuestTarget(text, agent2);
			if (playfieldObject != null)
			{
				this.CreateQuest(text, agent2, playfieldObject);
				list.Remove(agent2);
			}
		}
		this.settingUpQuests = false;
	}

	// The tutorial's mission has no giver: the player has it from the start, to destroy the generator.
	public void SetupTutorialQuest()
	{
		// Each object named Generator gets its own Destroy quest, which is accepted at once for
		// gc.playerAgent. Two generators therefore give two quests.
		for (int i = 0; i < this.gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = this.gc.objectRealList[i];
			if (objectReal.objectName == "Generator")
			{
				Quest quest = new Quest();
				quest.questType = "Destroy";
				quest.questTarget1 = objectReal;
				quest.questTargetName1 = objectReal.objectName;
				quest.totalTargets = 1;
				quest.playerTally = new int[4];
				objectReal.isQuestObject = true;
				objectReal.destroyForQuest = quest;
				this.mainQuestList.Add(quest);
				this.unchangingQuestList.Add(quest);
				this.AddQuest(this.gc.playerAgent, quest);
			}
		}
	}

	/// <summary>
	/// Returns a random eligible target for questType, or null when none qualifies. Object quest
	/// types pick from objectRealList, and every other type picks from agentList.
	/// </summary>
	private PlayfieldObject FindQuestTarget(string questType, Agent questGiver)
	{
		List<PlayfieldObject> list = new List<PlayfieldObject>();
		if (questType == "Destroy" || questType == "DestroyAndRetrieve" || questType == "Retrieve" || questType == "UseObject")
		{
			for (int j = 0; j < this.gc.objectRealList.Count; j++)
			{
				ObjectReal objectReal = this.gc.objectRealList[j];
				// UseObject needs a SwitchBasic. For the other types, an inventory is required
				// exactly when the type is not plain Destroy, so Retrieve and DestroyAndRetrieve
				// need one and Destroy needs none. Destroy types also need an object that can be
				// destroyed and is a real object.
				if (!objectReal.destroyed && !objectReal.isQuestObject && (questType == "UseObject" ? objectReal is SwitchBasic : (objectReal.objectInvDatabase != null) == (questType != "Destroy")) && (!questType.StartsWith("Destroy") || (!objectReal.cantBeDestroyed && !objectReal.notRealObject)))
				{
					list.Add(objectReal);
				}
			}
		}
		else
		{
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				Agent agent = this.gc.agentList[i];
				// An agent target must be a living non-player, other than the giver, with no quest
				// role. Prisoners qualify only for PrisonBreak, and PrisonBreak accepts only
				// prisoners.
				if (agent != questGiver && agent.isPlayer == 0 && !agent.dead && agent.killForQuest == null && agent.rescueForQuest == null && agent.questGiverQuest == null && agent.questEnderQuest == null && !agent.isQuestObject && (agent.prisoner > 0) == (questType == "PrisonBreak"))
				{
					list.Add(agent);
				}
			}
		}
		if (list.Count == 0)
		{
			return null;
		}
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	/// <summary>
	/// Builds a NotAccepted quest with one target and four-entry per-player arrays, marks the
	/// target as taken and links it back according to type. It then adds items and a reward and
	/// registers the quest. numQuests serves both as the quest's number and as the running count.
	/// </summary>
	private void CreateQuest(string questType, Agent questGiver, PlayfieldObject questTarget)
	{
		Quest quest = new Quest();
		quest.questType = questType;
		quest.questStatus = "NotAccepted";
		quest.questStatusCode = this.GetQuestStatusCode(quest.questStatus);
		quest.questGiver = questGiver;
		quest.hasQuestGiver = true;
		quest.questEnder = questGiver;
		quest.hasQuestEnder = true;
		quest.questTarget1 = questTarget;
		quest.totalTargets = 1;
		quest.playerTally = new int[4];
		quest.itemsDestroyed = new int[4];
		quest.killedOnQuest = new bool[4];
		quest.angeredOnQuest = new bool[4];
		quest.questNum = this.numQuests;
		quest.questSlotNum = this.numQuests;
		quest.questFlavor = questGiver.agentName;
		questTarget.isQuestObject = true;
		// questTargetName1 starts as the target's name. GiveStatusEffect and item quests overwrite
		// it below.
		if (questTarget.isAgent)
		{
			quest.questTargetName1 = ((Agent)questTarget).agentName;
		}
		else
		{
			quest.questTargetName1 = questTarget.objectName;
		}
		if (questType == "Kill" || questType == "KillAndRetrieve")
		{
			((Agent)questTarget).killForQuest = quest;
		}
		else if (questType == "Rescue")
		{
			((Agent)questTarget).rescueForQuest = quest;
		}
		else if (questType == "Destroy" || questType == "DestroyAndRetrieve")
		{
			((ObjectReal)questTarget).destroyForQuest = quest;
		}
		else if (questType == "UseObject")
		{
			((ObjectReal)questTarget).useForQuest = quest;
		}
		else if (questType == "Retrieve")
		{
			((ObjectReal)questTarget).questChest = true;
		}
		else if (questType == "GiveStatusEffect")
		{
			quest.startingItem1 = new InvItem();
			quest.startingItem1.invItemName = "Syringe";
			quest.startingItem1.SetupDetails(false);
			quest.startingItem1.invItemCount = 1;
			// The target name becomes the syringe's first content. QuestDone later checks for that
			// name as a status effect on the target.
			quest.questTargetName1 = quest.startingItem1.contents[0];
		}
		// A Deliver quest ends at its target agent instead of at the giver.
		if (questType == "Deliver")
		{
			quest.questEnder = (Agent)questTarget;
			quest.questEnder.questEnderQuest = quest;
		}
		if (questType == "Deliver" || questType.Contains("Retrieve"))
		{
			string text = Quests.questItemNames[UnityEngine.Random.Range(0, Quests.questItemNames.Length)];
			// Rerolls up to 20 times to avoid an item already given. After that, a repeat is kept.
			for (int i = 0; i < 20 && this.questItemsGiven.Contains(text); i++)
			{
				text = Quests.questItemNames[UnityEngine.Random.Range(0, Quests.questItemNames.Length)];
			}
			this.questItemsGiven.Add(text);
			this.questRetrieveItemsGiven.Add(text);
			quest.targetItem = new InvItem();
			quest.targetItem.invItemName = text;
			quest.targetItem.SetupDetails(false);
			quest.targetItem.invItemCount = 1;
			quest.questTargetName1 = text;
			// A Deliver item starts with the player. A retrieve item is placed in the target's
			// inventory.
			if (questType == "Deliver")
			{
				quest.startingItem1 = quest.targetItem;
			}
			else if (questTarget.isAgent)
			{
				((Agent)questTarget).inventory.AddItem(text, 1);
			}
			else
			{
				((ObjectReal)questTarget).objectInvDatabase.AddItem(text, 1);
			}
		}
		// No reward is set when GetRewardItem returns null or an empty string.
		string rewardItem = this.GetRewardItem(false);
		if (rewardItem != null && rewardItem != string.Empty)
		{
			quest.reward1 = new InvItem();
			quest.reward1.invItemName = rewardItem;
			quest.reward1.SetupDetails(false);
			quest.reward1.invItemCount = quest.reward1.initCount;
		}
		questGiver.questGiverQuest = quest;
		this.mainQuestList.Add(quest);
		this.unchangingQuestList.Add(quest);
		this.levelQuestTypes.Add(questType);
		this.numQuests++;
		Debug.Log(string.Concat(new object[] { "CreateQuest: ", questType, " - ", questGiver, " - ", questTarget, " - ", quest.questTargetName1 }));
	}

	/// <summary>
	/// Once loading is done, this checks each accepted quest every frame. Failure is tested first,
	/// so a dead giver fails the quest even if its goal was met in the same frame.
	/// </summary>
	private void Update()
	{
		if (!this.gc.loadComplete || this.mainQuestList.Count == 0)
		{
			return;
		}
		for (int i = 0; i < this.mainQuestList.Count; i++)
		{
			Quest quest = this.mainQuestList[i];
			if (quest.questStatus == "Accepted")
			{
				string failureReason = this.QuestFailure(quest);
				if (failureReason != null)
				{
					this.SetQuestProgress(quest, "Failed", failureReason);
					this.StartFailedCoroutine(quest);
				}
				else if (this.QuestDone(quest))
				{
					this.SetQuestProgress(quest, "Completed", string.Empty);
					this.gc.audioHandler.Play(quest.player, "QuestComplete");
					// A quest with an ender stays Completed until it is turned in. A quest without
					// an ender is paid out here.
					if (!quest.hasQuestEnder)
					{
						this.CompleteQuest(quest.player, quest);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns a failure reason key, or null. Giver and ender deaths are checked for every type,
	/// but target death only for the types whose target must stay alive.
	/// </summary>
	private string QuestFailure(Quest quest)
	{
		if (quest.hasQuestGiver && (quest.questGiver == null || quest.questGiver.dead))
		{
			return "FailQuestGiverDead";
		}
		if (quest.hasQuestEnder && (quest.questEnder == null || quest.questEnder.dead))
		{
			return "FailQuestEnderDead";
		}
		string questType = quest.questType;
		if (questType == "Rescue" || questType == "Escort" || questType == "RetrieveDontKill" || questType == "RoughUp" || questType == "GiveStatusEffect" || questType == "PrisonBreak")
		{
			if (quest.questTarget1 == null || ((Agent)quest.questTarget1).dead)
			{
				return "FailTargetDead";
			}
		}
		return null;
	}

	/// <summary>
	/// Kill, Destroy and UseObject also count as done when the target reference is null. Retrieve
	/// types need the item in the player's inventory. RoughUp needs health at or below half, for
	/// example 50 of 100.
	/// </summary>
	private bool QuestDone(Quest quest)
	{
		switch (quest.questType)
		{
		case "Kill":
			return quest.questTarget1 == null || ((Agent)quest.questTarget1).dead;
		case "Destroy":
			return quest.questTarget1 == null || ((ObjectReal)quest.questTarget1).destroyed;
		case "UseObject":
			return quest.questTarget1 == null || ((ObjectReal)quest.questTarget1).usedObject;
		case "Retrieve":
		case "DestroyAndRetrieve":
		case "KillAndRetrieve":
		case "RetrieveDontKill":
			return quest.player.inventory.HasItem(quest.targetItem.invItemName);
		case "RoughUp":
			return ((Agent)quest.questTarget1).health <= ((Agent)quest.questTarget1).healthMax / 2f;
		case "GiveStatusEffect":
			return ((Agent)quest.questTarget1).statusEffects.hasStatusEffect(quest.questTargetName1);
		case "PrisonBreak":
			return ((Agent)quest.questTarget1).prisoner == 0;
		case "Rescue":
			// Rescue measures against the starting point when extraVar is 0 and against the exit
			// otherwise, and needs the target within 0.96 units.
			return Vector2.Distance(quest.questTarget1.tr.position, (quest.extraVar == 0 ? (PlayfieldObject)this.gc.startingPoint : this.gc.exitPoint).tr.position) < 0.96f;
		case "Escort":
			// Escort is done when the target is within 1.28 units of the ender.
			return Vector2.Distance(quest.questTarget1.tr.position, quest.questEnder.tr.position) < 1.28f;
		}
		return false;
	}

	/// <summary>
	/// Converts a status name to the enum. A name that fails to parse leaves the enum's default
	/// value.
	/// </summary>
	public questStatusType GetQuestStatusCode(string questStatus)
	{
		questStatusType result;
		Enum.TryParse<questStatusType>(questStatus, out result);
		return result;
	}

	/// <summary>
	/// Saves the old status and code before overwriting them, then checks again whether the floor
	/// is complete.
	/// </summary>
	public void SetQuestProgress(Quest myQuest, string questStatus, string failureReason)
	{
		myQuest.previousQuestStatus = myQuest.questStatus;
		myQuest.previousQuestStatusCode = myQuest.questStatusCode;
		myQuest.questStatus = questStatus;
		myQuest.questStatusCode = this.GetQuestStatusCode(questStatus);
		myQuest.failureReason = failureReason;
		this.CheckFloorComplete();
	}

	public void StartFailedCoroutine(Quest myQuest)
	{
		this.questCoroutineList.Add(base.StartCoroutine(this.gc.mainGUI.questNotification.MissionFailed(myQuest.failureReason, myQuest)));
	}

	/// <summary>
	/// Gives the quest to a player as Accepted and adds it to mainQuestList if it is missing. It
	/// then stores it in the first empty sheet slot the loop reaches and hands over starting items
	/// through AddItemOrDrop.
	/// </summary>
	public void AddQuest(Agent myAgent, Quest myQuest)
	{
		myQuest.player = myAgent;
		myQuest.wasAccepted = true;
		this.SetQuestProgress(myQuest, "Accepted", string.Empty);
		if (!this.mainQuestList.Contains(myQuest))
		{
			this.mainQuestList.Add(myQuest);
		}
		QuestSlot[] questSlot = this.gc.mainGUI.questSheetScript.questSlot;
		for (int i = 0; i < questSlot.Length - 1; i++)
		{
			if (questSlot[i].myQuest == null)
			{
				questSlot[i].myQuest = myQuest;
				myQuest.questSlot = questSlot[i];
				myQuest.questSlotNum = i;
				break;
			}
		}
		if (myQuest.startingItem1 != null)
		{
			myAgent.inventory.AddItemOrDrop(myQuest.startingItem1);
		}
		if (myQuest.startingItem2 != null)
		{
			myAgent.inventory.AddItemOrDrop(myQuest.startingItem2);
		}
		this.gc.audioHandler.Play(myAgent, "QuestAccept");
	}

	/// <summary>
	/// Marks the quest Done, gives the rewards and takes the quest item back from the player. It
	/// clears the giver's and ender's links only if they still point at this quest.
	/// </summary>
	public void CompleteQuest(Agent myAgent, Quest myQuest)
	{
		this.SetQuestProgress(myQuest, "Done", string.Empty);
		if (myQuest.reward1 != null)
		{
			myAgent.inventory.AddItemOrDrop(myQuest.reward1);
		}
		if (myQuest.reward2 != null)
		{
			myAgent.inventory.AddItemOrDrop(myQuest.reward2);
		}
		if (myQuest.targetItem != null && myAgent.inventory.HasItem(myQuest.targetItem.invItemName))
		{
			myAgent.inventory.DestroyItem(myAgent.inventory.FindItem(myQuest.targetItem.invItemName));
		}
		if (myQuest.questGiver != null && myQuest.questGiver.questGiverQuest == myQuest)
		{
			myQuest.questGiver.questGiverQuest = null;
		}
		if (myQuest.questEnder != null && myQuest.questEnder.questEnderQuest == myQuest)
		{
			myQuest.questEnder.questEnderQuest = null;
		}
		this.questCoroutineList.Add(base.StartCoroutine(this.gc.mainGUI.questNotification.MissionComplete(myQuest.reward1, myQuest.reward2, myAgent, myQuest)));
		myAgent.mainGUI.HideQuestSheet();
	}

	/// <summary>
	/// Frees the sheet slot only if it still holds this quest, then stops tracking the quest.
	/// unchangingQuestList keeps it.
	/// </summary>
	public void RemoveQuest(Agent myAgent, Quest myQuest)
	{
		if (myQuest.questSlot != null && myQuest.questSlot.myQuest == myQuest)
		{
			myQuest.questSlot.myQuest = null;
		}
		myQuest.questSlot = null;
		this.mainQuestList.Remove(myQuest);
		this.CheckFloorComplete();
	}

	/// <summary>
	/// Sets floorComplete when every tracked quest is Done or Failed, and an empty mainQuestList
	/// also counts as complete. The check is skipped during setup and once the flag is already set.
	/// </summary>
	private void CheckFloorComplete()
	{
		if (this.floorComplete || this.settingUpQuests)
		{
			return;
		}
		for (int i = 0; i < this.mainQuestList.Count; i++)
		{
			if (this.mainQuestList[i].questStatus != "Done" && this.mainQuestList[i].questStatus != "Failed")
			{
				return;
			}
		}
		this.floorComplete = true;
	}

	public bool AgentHasSpaceForReward(Agent myAgent, Quest myQuest)
	{
		if (myQuest == null || myQuest.reward1 == null)
		{
			return myAgent.inventory.hasEmptySlot();
		}
		return myAgent.inventory.hasEmptySlotForItem(myQuest.reward1);
	}

	/// <summary>
	/// Draws from the DefaultChallenge item table until it gets an item that is not removed from
	/// the game. After 50 draws it gives up and returns the last draw.
	/// </summary>
	public string GetRewardItem(bool bigReward)
	{
		string text = string.Empty;
		int num = 0;
		do
		{
			text = this.gc.rnd.RandomSelect("DefaultChallenge", "Items");
			num++;
		}
		while (this.ItemRemovedFromGame(text) && num < 50);
		return text;
	}

	/// <summary>
	/// Uses the first unlock whose name matches. An item with no unlock entry counts as not
	/// removed.
	/// </summary>
	public bool ItemRemovedFromGame(string itemName)
	{
		List<Unlock> itemUnlocks = this.gc.sessionDataBig.itemUnlocks;
		for (int i = 0; i < itemUnlocks.Count; i++)
		{
			if (itemUnlocks[i].unlockName == itemName)
			{
				return itemUnlocks[i].notActive;
			}
		}
		return false;
	}

	public void RemoveAgentFromQuestLists(Agent myAgent)
	{
		this.bigQuestObjectList.Remove(myAgent);
		for (int i = 0; i < this.mainQuestList.Count; i++)
		{
			this.mainQuestList[i].questAgentList.Remove(myAgent);
		}
	}

	public void RemoveObjectFromQuestLists(ObjectReal myObjectReal)
	{
		this.bigQuestObjectList.Remove(myObjectReal);
		for (int i = 0; i < this.mainQuestList.Count; i++)
		{
			this.mainQuestList[i].questObjectList.Remove(myObjectReal);
		}
	}

	/// <summary>
	/// Spawns a marker 0.64 units above the object and adds it to gc.questMarkerList. With a quest,
	/// it becomes the object's quest marker and joins the quest's line markers. Without one, it
	/// becomes the object's non-quest marker.
	/// </summary>
	public void CreateQuestMarker(PlayfieldObject myObject, Quest myQuest, string markerType)
	{
		QuestMarker questMarker = new GameObject("QuestMarker").AddComponent<QuestMarker>();
		questMarker.transform.SetParent(this.gc.questMarkerNest.transform);
		questMarker.myObject = myObject;
		questMarker.myObjectIDSaved = myObject.objectNetID;
		questMarker.markerType = markerType;
		questMarker.controlledByServer = this.gc.serverPlayer;
		questMarker.transform.position = new Vector3(myObject.tr.position.x, myObject.tr.position.y + 0.64f, myObject.tr.position.z);
		if (myQuest != null)
		{
			myObject.questObjectMarker = questMarker;
			myQuest.lineQuestMarkers.Add(questMarker);
		}
		else
		{
			myObject.nonQuestObjectMarker = questMarker;
		}
		this.gc.questMarkerList.Add(questMarker);
	}

	/// <summary>
	/// Only players (isPlayer &gt; 0) with a big quest name on a Normal level qualify.
	/// </summary>
	public bool CanHaveBigQuest(Agent myAgent)
	{
		return myAgent != null && myAgent.isPlayer > 0 && myAgent.bigQuest != null && myAgent.bigQuest != string.Empty && this.gc.levelType == "Normal";
	}

	public bool CheckIfBigQuestObject(PlayfieldObject myObject)
	{
		return myObject.isBigQuestObject || this.bigQuestObjectList.Contains(myObject);
	}

	public void AddBigQuestPoints(Agent myAgent, string pointsType)
	{
		this.AddBigQuestPoints(myAgent, (PlayfieldObject)null, pointsType);
	}

	public void AddBigQuestPoints(Agent myAgent, InvItem myItem, string pointsType)
	{
		this.AddBigQuestPoints(myAgent, (PlayfieldObject)null, pointsType);
	}

	/// <summary>
	/// Points are added only for an eligible player, only for an object in the big quest set when
	/// an object is given, and only for a points type that counts for that big quest. Hobo money
	/// adds the money cost, and everything else adds one.
	/// </summary>
	public void AddBigQuestPoints(Agent myAgent, PlayfieldObject otherObject, string pointsType)
	{
		if (!this.CanHaveBigQuest(myAgent))
		{
			return;
		}
		if (otherObject != null && !this.CheckIfBigQuestObject(otherObject))
		{
			return;
		}
		if (!this.BigQuestCountsPoints(myAgent.bigQuest, pointsType))
		{
			return;
		}
		if (pointsType == "PutMoneyTowardHome")
		{
			myAgent.oma.bigQuestObjectCount += myAgent.determineMoneyCost(pointsType);
			return;
		}
		myAgent.oma.bigQuestObjectCount++;
	}

	/// <summary>
	/// Maps each points type to the big quests it counts for. Unknown types count for none.
	/// </summary>
	private bool BigQuestCountsPoints(string bigQuest, string pointsType)
	{
		switch (pointsType)
		{
		case "Neutralize":
			return bigQuest == "Gangbanger" || bigQuest == "GangbangerB";
		case "Dead":
			return bigQuest == "Werewolf" || bigQuest == "Assassin";
		case "KillGuilty":
		case "ArrestGuilty":
			return bigQuest == "Cop";
		case "BloodlustKill":
			return bigQuest == "Vampire";
		case "SellItem":
			return bigQuest == "Shopkeeper";
		case "PutMoneyTowardHome":
			return bigQuest == "Hobo";
		case "FundResearch":
		case "Research":
			return bigQuest == "Scientist";
		case "InstallMalware":
			return bigQuest == "Hacker";
		}
		return false;
	}

	public bool CheckIfBigQuestCompleteFloor(Agent myAgent)
	{
		return this.CanHaveBigQuest(myAgent) && myAgent.oma.bigQuestObjectCount >= myAgent.oma.bigQuestObjectCountTotal;
	}

	public bool CheckIfBigQuestFinishedElevator(Agent myAgent)
	{
		return this.CheckIfBigQuestCompleteFloor(myAgent);
	}

	/// <summary>
	/// Status is stored per player at index isPlayer - 1, so player 1 reads index 0. QuestCompleted
	/// always passes, and an in-progress check passes unless the status is a failed or waiting one.
	/// </summary>
	public bool CheckIfBigQuestCompleteRun(Agent myAgent, bool stillInProgress)
	{
		string text = this.gc.sessionData.bigQuestStatusGame[myAgent.isPlayer - 1];
		if (text == "QuestCompleted")
		{
			return true;
		}
		return stillInProgress && text != "QuestFailed" && text != "QuestWaitForNextGame" && text != "QuestStartFromBeginning";
	}

	/// <summary>
	/// Works like the run check but reads the theme status, with its own set of failed and waiting
	/// statuses.
	/// </summary>
	public bool CheckIfBigQuestCompleteTheme(Agent myAgent, bool stillInProgress)
	{
		string text = this.gc.sessionData.bigQuestStatusTheme[myAgent.isPlayer - 1];
		if (text == "QuestCompleted")
		{
			return true;
		}
		return stillInProgress && text != "QuestFailed" && text != "QuestWaitForNextArea";
	}

	public void SpawnBigQuestCompletedText2(Agent myAgent, bool slower)
	{
		this.gc.spawnerMain.SpawnStatusText(myAgent, slower ? "BigQuestCompletedSlower" : "BigQuestCompleted", "BigQuestCompleted", "Interface");
	}

	public void SpawnBigQuestFailedText2(Agent myAgent, bool slower)
	{
		this.gc.spawnerMain.SpawnStatusText(myAgent, slower ? "BigQuestFailedSlower" : "BigQuestFailed", "BigQuestFailed", "Interface");
	}
}
