/*
 * Builds and carries out the interaction menu one agent shows another. DetermineButtons fills
 * three parallel lists (button names, extra text, prices) through AddButton, choosing by role,
 * relationship, ownership, quests and debt. PressedButton takes the chosen name and either opens a
 * target picker (recording interactor and allAttack first), or charges the price and passes the
 * name to agent.ObjectAction. The other public methods change relationships, inventories, jobs and
 * slave ownership, built from the shared helpers SetJob, Hire, Dismiss, GiveMoney and GiveAllOf.
 * Targeted orders such as Attack and GoHere take the target once it is picked, and
 * FinishedOperating settles a finished enslaving or arresting action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AgentInteractions
{
	/// <summary>
	/// Set by PressedButton to the agent that chose a targeting order, before the target view
	/// opens.
	/// </summary>
	public Agent interactor;

	/// <summary>
	/// True only after AllAttack is pressed; every other targeting button resets it to false.
	/// </summary>
	public bool allAttack;

	// Determine what buttons an agent shows to the agent interacting with it
	public void DetermineButtons(Agent agent, Agent interactingAgent, List<string> buttons, List<string> buttonsExtra, List<int> buttonPrices)
	{
		// With no interactor or a dead agent, the lists are left exactly as passed in.
		if (interactingAgent == null || agent.dead)
		{
			return;
		}
		// Player agents (isPlayer above zero) offer nothing but Revive, and only while a ghost.
		if (agent.isPlayer > 0)
		{
			if (agent.ghost)
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "Revive", agent.determineMoneyCost("Revive"));
			}
			return;
		}
		GameController gc = agent.gc;
		// Read once: used for the hostile cutoff and again for the recruit check further down.
		relStatus relCode = agent.relationships.GetRelCode(interactingAgent);
		// An arrested agent, or a slave of this interactor, shows only YoureFree, and only to its
		// owner; an arrested agent with other owners shows nothing.
		if (agent.arrested || agent.slaveOwners.Contains(interactingAgent))
		{
			if (agent.slaveOwners.Contains(interactingAgent))
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "YoureFree", 0);
			}
			return;
		}
		// Followers of this interactor get free command buttons and return early, so they never
		// show role, shop or debt buttons. Example: an employer with two followers able to attack
		// gets FindNumFollowingCanAttack 2 > 1, so both Attack and AllAttack appear.
		if (agent.employer == interactingAgent || agent.commander == interactingAgent)
		{
			if (agent.CanCommandAttack(agent, interactingAgent))
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "Attack", 0);
				if (agent.FindNumFollowingCanAttack(interactingAgent) > 1)
				{
					AddButton(buttons, buttonsExtra, buttonPrices, "AllAttack", 0);
				}
			}
			if (agent.CanCommandStandGuard(agent, interactingAgent))
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "GoHere", 0);
				if (agent.FindNumFollowingCanStandGuard(interactingAgent) > 1)
				{
					AddButton(buttons, buttonsExtra, buttonPrices, "AllGoHere", 0);
				}
			}
			// FollowMe is offered again once the follower has stopped following, e.g. after being
			// sent elsewhere.
			if (agent.following != interactingAgent)
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "FollowMe", 0);
			}
			if (agent.agentName == "Thief")
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "LockpickDoor", 0);
			}
			if (agent.agentName == "Hacker")
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "HackSomething", 0);
			}
			if (agent.agentName == "Hobo")
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "CauseRuckus", 0);
			}
			AddButton(buttons, buttonsExtra, buttonPrices, "YouCanGo", 0);
			return;
		}
		// Hostile agents return before the empty-list check, so they show no buttons and also skip
		// the Interact line.
		if (relCode == relStatus.Hostile)
		{
			return;
		}
		// Quest handling runs only for player interactors and may hand in a delivery or open the
		// quest sheet.
		if (interactingAgent.isPlayer > 0)
		{
			QuestInteraction(agent, interactingAgent);
		}
		if (agent.specialInvDatabase != null && !agent.specialInvDatabase.isEmpty())
		{
			AddButton(buttons, buttonsExtra, buttonPrices, "BuyItem", 0);
		}
		// Role buttons take their price from determineMoneyCost keys; Doctor only offers treatment
		// when the interactor is hurt, and Cops only offer a bribe when the interactor is Wanted.
		switch (agent.agentName)
		{
		case "Doctor":
			if (interactingAgent.health < interactingAgent.healthMax)
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "AdministerTreatment", agent.determineMoneyCost("Heal"));
			}
			break;
		case "Hobo":
			AddButton(buttons, buttonsExtra, buttonPrices, "AssistMe", agent.determineMoneyCost("HoboAssist"));
			break;
		case "Thief":
			AddButton(buttons, buttonsExtra, buttonPrices, "AssistMe", agent.determineMoneyCost("ThiefAssist"));
			break;
		case "Hacker":
			AddButton(buttons, buttonsExtra, buttonPrices, "AssistMe", agent.determineMoneyCost("HackerAssist"));
			break;
		case "Gangbanger":
		case "GangbangerB":
			AddButton(buttons, buttonsExtra, buttonPrices, "HireAsProtection", agent.determineMoneyCost("GangbangerHire"));
			break;
		case "Soldier":
			AddButton(buttons, buttonsExtra, buttonPrices, "HireAsProtection", agent.determineMoneyCost("SoldierHire"));
			break;
		case "Slavemaster":
			AddButton(buttons, buttonsExtra, buttonPrices, "GetSlave", agent.determineMoneyCost("SlavePurchase"));
			break;
		case "Cop":
		case "Cop2":
			if (interactingAgent.statusEffects.hasStatusEffect("Wanted"))
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "BribeCops", agent.determineMoneyCost("BribeCops"));
			}
			break;
		case "Musician":
			AddButton(buttons, buttonsExtra, buttonPrices, "PlayBadMusic", agent.determineMoneyCost("PlayBadMusic"));
			break;
		case "UpperCruster":
			AddButton(buttons, buttonsExtra, buttonPrices, "BecomeUpperCruster", agent.determineMoneyCost("BecomeUpperCruster"));
			break;
		case "Mayor":
			AddButton(buttons, buttonsExtra, buttonPrices, "AskMayorHat", 0);
			break;
		}
		// Free recruiting: the agent has no employer and no owners, regards the interactor as
		// Aligned, Loyal or Submissive, and the interactor has room for another follower.
		if (agent.employer == null && agent.slaveOwners.Count == 0 && (relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Submissive) && interactingAgent.CanHaveMoreFollowers(false, false, false))
		{
			AddButton(buttons, buttonsExtra, buttonPrices, "FollowMe", 0);
		}
		// Debt buttons come only from Shopkeeper or Bartender: any of the three InDebt levels
		// gives PayBackDebt priced at CalculateDebt, otherwise BorrowMoney is offered.
		if (interactingAgent.statusEffects.hasStatusEffect("InDebt") || interactingAgent.statusEffects.hasStatusEffect("InDebt2") || interactingAgent.statusEffects.hasStatusEffect("InDebt3"))
		{
			if (agent.agentName == "Shopkeeper" || agent.agentName == "Bartender")
			{
				AddButton(buttons, buttonsExtra, buttonPrices, "PayBackDebt", interactingAgent.CalculateDebt());
			}
		}
		else if (agent.agentName == "Shopkeeper" || agent.agentName == "Bartender")
		{
			AddButton(buttons, buttonsExtra, buttonPrices, "BorrowMoney", 0);
		}
		// An agent with nothing to offer speaks its Interact line instead.
		if (buttons.Count == 0)
		{
			agent.SayDialogue("Interact");
		}
	}

	// Talking to an agent of a quest: the delivery handed over, the rescued agent off to the exit, the escorted one following; the quest
	// sheet opens on a quest to take or to hand in, beside the agent's buttons
	private void QuestInteraction(Agent agent, Agent interactingAgent)
	{
		// A delivery is handed in by talking to the quest's ender: one matching item is destroyed
		// and the quest set to Completed.
		Quest quest = agent.questEnderQuest;
		if (quest != null && quest.questStatus == "Accepted" && quest.questType == "Deliver" && interactingAgent.inventory.HasItem(quest.targetItem.invItemName))
		{
			interactingAgent.inventory.DestroyItem(interactingAgent.inventory.FindItem(quest.targetItem.invItemName));
			agent.gc.quests.SetQuestProgress(quest, "Completed", string.Empty);
		}
		// Every main quest is scanned; a Rescue target is told to head for the exit only once,
		// guarded by wantsToExit, and an Escort target without an employer starts following.
		for (int i = 0; i < agent.gc.quests.mainQuestList.Count; i++)
		{
			quest = agent.gc.quests.mainQuestList[i];
			if (quest.questStatus == "Accepted" && quest.questTarget1 == agent && quest.questType == "Rescue" && !agent.wantsToExit)
			{
				agent.wantsToExit = true;
				agent.oma.rescuingForQuest = true;
			}
			else if (quest.questStatus == "Accepted" && quest.questTarget1 == agent && quest.questType == "Escort" && agent.employer == null)
			{
				HireUnofficially(agent, interactingAgent);
			}
		}
		// The giver's quest takes priority over the ender's; the sheet opens only for a quest not
		// yet accepted or already completed.
		quest = agent.questGiverQuest != null ? agent.questGiverQuest : agent.questEnderQuest;
		if (quest != null && (quest.questStatus == "NotAccepted" || quest.questStatus == "Completed"))
		{
			interactingAgent.mainGUI.ShowQuestSheet(agent);
		}
	}

	/// <summary>
	/// Keeps the three lists aligned by index; a name already present is ignored, so the first
	/// price added for it stands.
	/// </summary>
	private void AddButton(List<string> buttons, List<string> buttonsExtra, List<int> buttonPrices, string buttonName, int buttonPrice)
	{
		if (!buttons.Contains(buttonName))
		{
			buttons.Add(buttonName);
			buttonsExtra.Add(string.Empty);
			buttonPrices.Add(buttonPrice);
		}
	}

	// What happens when the interacting agent presses one of the agent's buttons
	public void PressedButton(Agent agent, Agent interactingAgent, string buttonText, int buttonPrice)
	{
		if (interactingAgent == null)
		{
			return;
		}
		// Targeting buttons return without charging or stopping the interaction, leaving it open
		// while the target is picked.
		switch (buttonText)
		{
		case "BuyItem":
			agent.ShowNPCChest();
			return;
		case "Attack":
		case "AllAttack":
			interactor = interactingAgent;
			allAttack = buttonText == "AllAttack";
			interactingAgent.mainGUI.invInterface.ShowTarget(agent, buttonText);
			return;
		case "GoHere":
		case "AllGoHere":
		case "StandGuard":
		case "CauseRuckus":
		case "LockpickDoor":
		case "HackSomething":
			interactor = interactingAgent;
			allAttack = false;
			interactingAgent.mainGUI.invInterface.ShowTarget(agent, buttonText);
			return;
		}
		// A priced action the agent can't pay for ends the interaction with no effect; zero-priced
		// actions skip the money check.
		if (buttonPrice > 0 && !agent.moneySuccess(buttonPrice))
		{
			agent.StopInteraction();
			return;
		}
		// Revive brings the ghost back at full health; every other name, with its price as a
		// float, goes to ObjectAction.
		if (buttonText == "Revive")
		{
			agent.statusEffects.ReturnFromGhost((int)agent.healthMax);
		}
		else
		{
			agent.ObjectAction(buttonText, string.Empty, (float)buttonPrice, interactingAgent, null);
		}
		agent.StopInteraction();
	}

	/// <summary>
	/// Returns true for both item-offer types whatever combineType is, but only "Combine" hands the
	/// item over and applies the effect; other types return false.
	/// </summary>
	public bool UseItemOnObject(Agent agent, Agent interactingAgent, InvItem item, int slotNum, string combineType, string useOnType)
	{
		if (useOnType == "BribeQuestItem" || useOnType == "BribeItem")
		{
			if (combineType == "Combine")
			{
				// The item changes hands first; OfferDrink below reads only the item's name.
				interactingAgent.inventory.GiveItem(item, agent);
				BribeQuestItem(agent, interactingAgent);
				agent.StopInteraction();
			}
			return true;
		}
		if (useOnType == "OfferDrink")
		{
			if (combineType == "Combine")
			{
				interactingAgent.inventory.GiveItem(item, agent);
				OfferDrink(agent, item.invItemName, interactingAgent);
				agent.StopInteraction();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keeps the job string and its jobCode in step; every job change in this class goes through
	/// here.
	/// </summary>
	private void SetJob(Agent agent, string myJob)
	{
		agent.job = myJob;
		agent.jobCode = agent.GetJobCode(myJob);
	}

	/// <summary>
	/// Sets Aligned, employer, following, party membership with the given join type and the Follow
	/// job, then plays the OK sound.
	/// </summary>
	private void Hire(Agent agent, Agent causerAgent, string joinType)
	{
		agent.relationships.SetRel(causerAgent, "Aligned");
		agent.SetEmployer(causerAgent);
		agent.SetFollowing(causerAgent);
		agent.relationships.JoinParty(causerAgent, joinType);
		SetJob(agent, "Follow");
		agent.gc.audioHandler.Play(agent, "AgentOK");
	}

	/// <summary>
	/// Clears employer, following and both job layers and resets traversal to Normal; slave
	/// ownership is left alone.
	/// </summary>
	private void Dismiss(Agent agent)
	{
		agent.SetEmployer(null);
		agent.SetFollowing(null);
		agent.SetTraversable("Normal");
		agent.job = string.Empty;
		agent.jobCode = jobType.None;
		agent.jobBig = string.Empty;
		agent.jobBigCode = jobType.None;
	}

	private void GiveMoney(Agent agent, int moneyAmt)
	{
		agent.inventory.AddItem("Money", moneyAmt);
	}

	/// <summary>
	/// Moves the item FindItem returns for the name; a missing item does nothing.
	/// </summary>
	private void GiveAllOf(Agent fromAgent, Agent toAgent, string itemName)
	{
		InvItem invItem = fromAgent.inventory.FindItem(itemName);
		if (invItem != null)
		{
			fromAgent.inventory.GiveItem(invItem, toAgent);
		}
	}

	public void AlignWithMe(Agent agent, Agent causerAgent)
	{
		// Hate is zeroed before the relationship is set.
		agent.relationships.SetRelHate(causerAgent, 0);
		agent.relationships.SetRel(causerAgent, "Aligned");
	}

	public void AlignWithMeAndFriends(Agent agent, Agent causerAgent)
	{
		AlignWithMe(agent, causerAgent);
		// Also aligns every living agent this agent itself counts as Aligned, judged by this
		// agent's own relationships.
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent otherAgent = agent.gc.agentList[i];
			if (otherAgent != agent && !otherAgent.dead && agent.relationships.GetRel(otherAgent) == "Aligned")
			{
				AlignWithMe(otherAgent, causerAgent);
			}
		}
	}

	public void FollowMe(Agent agent, Agent causerAgent)
	{
		// An existing employer is kept; only the following target changes.
		if (agent.employer == null)
		{
			agent.SetEmployer(causerAgent);
		}
		agent.SetFollowing(causerAgent);
		SetJob(agent, "Follow");
		// Clearing jobBig ends a standing GoHere order.
		agent.jobBig = string.Empty;
		agent.jobBigCode = jobType.None;
	}

	public void AllFollow(Agent agent, Agent causerAgent)
	{
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent otherAgent = agent.gc.agentList[i];
			// Reaches every agent employed or commanded by the causer.
			if (otherAgent.employer == causerAgent || otherAgent.commander == causerAgent)
			{
				FollowMe(otherAgent, causerAgent);
			}
		}
	}

	public void BorrowMoney(Agent agent, Agent causerAgent)
	{
		GiveMoney(causerAgent, 100);
		// The debt slot is indexed by player number minus one (player 1 uses index 0) and is
		// overwritten with 100, not added to.
		causerAgent.gc.sessionData.debtAmount[causerAgent.isPlayer - 1] = 100;
		causerAgent.statusEffects.AddStatusEffect("InDebt");
	}

	public void PayBackDebt(Agent agent, Agent causerAgent)
	{
		// All three debt levels are removed and the slot is zeroed.
		causerAgent.statusEffects.RemoveStatusEffect("InDebt");
		causerAgent.statusEffects.RemoveStatusEffect("InDebt2");
		causerAgent.statusEffects.RemoveStatusEffect("InDebt3");
		causerAgent.gc.sessionData.debtAmount[causerAgent.isPlayer - 1] = 0;
	}

	public void GiveMeQuestItem(Agent agent, Agent causerAgent)
	{
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++)
		{
			InvItem invItem = agent.inventory.InvItemList[i];
			// Only the first quest item with a non-empty name is handed over.
			if (invItem.invItemName != null && invItem.invItemName != string.Empty && invItem.questItem)
			{
				agent.inventory.GiveItem(invItem, causerAgent);
				break;
			}
		}
	}

	public void GiveMeKeyAndSafeCombination(Agent agent, Agent causerAgent)
	{
		GiveMeKey(agent, causerAgent);
		GiveMeSafeCombination(agent, causerAgent);
	}

	public void GiveMeKey(Agent agent, Agent causerAgent)
	{
		GiveAllOf(agent, causerAgent, "Key");
	}

	public void GiveMeSafeCombination(Agent agent, Agent causerAgent)
	{
		GiveAllOf(agent, causerAgent, "SafeCombination");
	}

	/// <summary>
	/// The Buy variants hand over the same items as the matching GiveMe methods.
	/// </summary>
	public void BuyKeyAndSafeCombination(Agent agent, Agent causerAgent)
	{
		GiveMeKeyAndSafeCombination(agent, causerAgent);
	}

	public void BuyKey(Agent agent, Agent causerAgent)
	{
		GiveMeKey(agent, causerAgent);
	}

	public void BuySafeCombination(Agent agent, Agent causerAgent)
	{
		GiveMeSafeCombination(agent, causerAgent);
	}

	/// <summary>
	/// Hate reset, then Friendly, then the Bribed line.
	/// </summary>
	public void SuccessfulBribe(Agent agent, Agent causerAgent)
	{
		agent.relationships.SetRelHate(causerAgent, 0);
		agent.relationships.SetRel(causerAgent, "Friendly");
		agent.SayDialogue("Bribed");
	}

	public void BribeQuestMoney(Agent agent, Agent causerAgent)
	{
		SuccessfulBribe(agent, causerAgent);
		GiveMeQuestItem(agent, causerAgent);
	}

	public void BribeQuestItem(Agent agent, Agent causerAgent)
	{
		SuccessfulBribe(agent, causerAgent);
		GiveMeQuestItem(agent, causerAgent);
	}

	public void BribeCops(Agent agent, Agent causerAgent)
	{
		causerAgent.statusEffects.RemoveStatusEffect("Wanted");
		// Every enforcer that is Hateful toward the briber becomes Neutral with hate zeroed;
		// enforcers at other levels are left as they are.
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent otherAgent = agent.gc.agentList[i];
			if (otherAgent.enforcer && otherAgent.relationships.GetRel(causerAgent) == "Hateful")
			{
				otherAgent.relationships.SetRelHate(causerAgent, 0);
				otherAgent.relationships.SetRel(causerAgent, "Neutral");
			}
		}
		SuccessfulBribe(agent, causerAgent);
	}

	public void ElectionBribe(Agent agent, Agent causerAgent)
	{
		SuccessfulBribe(agent, causerAgent);
		agent.SetChangeElectionPoints(causerAgent);
	}

	/// <summary>
	/// Each Mug method leaves the victim Annoyed at the mugger.
	/// </summary>
	public void MugMoney(Agent agent, Agent causerAgent)
	{
		GiveAllOf(agent, causerAgent, "Money");
		agent.relationships.SetRel(causerAgent, "Annoyed");
	}

	public void MugItem(Agent agent, Agent causerAgent)
	{
		// The equipped weapon is taken unless it is the bare Fist.
		if (agent.inventory.equippedWeapon != null && agent.inventory.equippedWeapon.invItemName != "Fist")
		{
			agent.inventory.GiveItem(agent.inventory.equippedWeapon, causerAgent);
		}
		agent.relationships.SetRel(causerAgent, "Annoyed");
	}

	public void MugSlave(Agent agent, Agent causerAgent)
	{
		// Unlike GetSlave, which stops after one, every slave the victim owns is transferred.
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent slave = agent.gc.agentList[i];
			if (slave.slaveOwners.Contains(agent))
			{
				slave.slaveOwners.Remove(agent);
				slave.slaveOwners.Add(causerAgent);
				Hire(slave, causerAgent, "GetSlave");
			}
		}
		agent.relationships.SetRel(causerAgent, "Annoyed");
	}

	public void MugDrugsAlcohol(Agent agent, Agent causerAgent)
	{
		// Walking the list from its end keeps the remaining indices valid even if GiveItem removes
		// entries.
		for (int i = agent.inventory.InvItemList.Count - 1; i >= 0; i--)
		{
			InvItem invItem = agent.inventory.InvItemList[i];
			if (invItem.invItemName != null && (invItem.Categories.Contains("Drugs") || invItem.Categories.Contains("Alcohol")))
			{
				agent.inventory.GiveItem(invItem, causerAgent);
			}
		}
		agent.relationships.SetRel(causerAgent, "Annoyed");
	}

	public void MugWeapons(Agent agent, Agent causerAgent)
	{
		for (int i = agent.inventory.InvItemList.Count - 1; i >= 0; i--)
		{
			InvItem invItem = agent.inventory.InvItemList[i];
			if (invItem.invItemName != null && invItem.invItemName != "Fist" && (invItem.itemType == "WeaponProjectile" || invItem.itemType == "WeaponMelee"))
			{
				agent.inventory.GiveItem(invItem, causerAgent);
			}
		}
		agent.relationships.SetRel(causerAgent, "Annoyed");
	}

	public void MugID(Agent agent, Agent causerAgent)
	{
		GiveAllOf(agent, causerAgent, "ResidentPass");
		agent.relationships.SetRel(causerAgent, "Annoyed");
	}

	public void BecomeUpperCruster(Agent agent, Agent causerAgent)
	{
		causerAgent.statusEffects.AddStatusEffect("UpperCrusty");
	}

	public void Threaten(Agent agent, Agent causerAgent)
	{
		agent.relationships.SetRel(causerAgent, "Submissive");
		agent.SayDialogue("Threatened");
	}

	public void ThreatenLeaveTown(Agent agent, Agent causerAgent)
	{
		agent.relationships.SetRel(causerAgent, "Submissive");
		agent.wantsToExit = true;
	}

	public void AskLeaveTown(Agent agent, Agent causerAgent)
	{
		agent.wantsToExit = true;
	}

	public void AskMayorHat(Agent agent, Agent causerAgent)
	{
		// The hat is handed over only to an Aligned or Submissive causer.
		if (agent.relationships.GetRel(causerAgent) == "Aligned" || agent.relationships.GetRel(causerAgent) == "Submissive")
		{
			MayorGiveHat(agent, causerAgent);
		}
		else
		{
			agent.SayDialogue("WontGiveHat");
		}
	}

	public void MayorGiveHat(Agent agent, Agent causerAgent)
	{
		GiveAllOf(agent, causerAgent, "MayorHat");
	}

	public void GiveMeMayorBadge(Agent agent, Agent causerAgent)
	{
		GiveAllOf(agent, causerAgent, "MayorBadge");
	}

	public void BribeMayorBadgeMoney(Agent agent, Agent causerAgent)
	{
		SuccessfulBribe(agent, causerAgent);
		GiveMeMayorBadge(agent, causerAgent);
	}

	public void ThreatenMayorBadge(Agent agent, Agent causerAgent)
	{
		Threaten(agent, causerAgent);
		GiveMeMayorBadge(agent, causerAgent);
	}

	public void BribeMayorBadge(Agent agent, Agent causerAgent)
	{
		BribeMayorBadgeMoney(agent, causerAgent);
	}

	public void ThreatenMayor(Agent agent, Agent causerAgent)
	{
		Threaten(agent, causerAgent);
		MayorGiveHat(agent, causerAgent);
	}

	public void BribeMayorElevator(Agent agent, Agent causerAgent)
	{
		SuccessfulBribe(agent, causerAgent);
	}

	public void RunForOffice(Agent agent, Agent causerAgent, int myScore)
	{
		causerAgent.ChangeMainElectionScore(myScore);
	}

	public void GetElectionResults(Agent agent, Agent causerAgent)
	{
		agent.SetDefaultGoal("GetElectionResults");
	}

	public void AssistMe(Agent agent, Agent causerAgent)
	{
		Hire(agent, causerAgent, "Assist");
	}

	public void SignUpToFight(Agent agent, Agent causerAgent)
	{
		causerAgent.challengedToFight = 1;
	}

	public void ChallengeToFight(Agent agent, Agent causerAgent)
	{
		// Sets the challenged flag and makes the agent Hateful with hate 5 toward the challenger.
		agent.challengedToFight = 1;
		agent.relationships.SetRel(causerAgent, "Hateful");
		agent.relationships.SetRelHate(causerAgent, 5);
	}

	public void PayOutFight(Agent agent, Agent causerAgent)
	{
		// Pays a fixed 100 and clears the fight flag; PayOutFightClient only clears the flag.
		GiveMoney(causerAgent, 100);
		causerAgent.challengedToFight = 0;
	}

	public void PayOutFightClient(Agent agent, Agent causerAgent)
	{
		causerAgent.challengedToFight = 0;
	}

	public void HireAsProtection(Agent agent, Agent causerAgent)
	{
		Hire(agent, causerAgent, "Hire");
	}

	/// <summary>
	/// Unlike Hire, this leaves the relationship and party alone and plays no sound.
	/// </summary>
	public void HireUnofficially(Agent agent, Agent causerAgent)
	{
		agent.SetEmployer(causerAgent);
		agent.SetFollowing(causerAgent);
		SetJob(agent, "Follow");
	}

	public void GetSlave(Agent agent, Agent causerAgent)
	{
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent slave = agent.gc.agentList[i];
			// The first slave owned by the seller is moved to the buyer; the break limits each
			// purchase to one slave.
			if (slave.slaveOwners.Contains(agent))
			{
				slave.slaveOwners.Remove(agent);
				slave.slaveOwners.Add(causerAgent);
				slave.relationships.SetRel(causerAgent, "Submissive");
				Hire(slave, causerAgent, "GetSlave");
				break;
			}
		}
	}

	public void YoureFree(Agent agent, Agent causerAgent)
	{
		FreeSlave(agent);
		agent.relationships.SetRel(causerAgent, "Friendly");
	}

	public void YouCanGo(Agent agent, Agent causerAgent)
	{
		Dismiss(agent);
	}

	public void FreeSlave(Agent agent)
	{
		agent.slaveOwners.Clear();
		agent.enslavedByPlayer = false;
		Dismiss(agent);
	}

	public void LetGo(Agent agent, Agent causerAgent)
	{
		// Dismisses only when the agent works for or follows the causer, but the causer is removed
		// as an owner in every case.
		if (agent.employer == causerAgent || agent.following == causerAgent)
		{
			Dismiss(agent);
		}
		agent.slaveOwners.Remove(causerAgent);
	}

	public void QuitEmploymentCheck(Agent agent)
	{
		// A dead employer dismisses the agent unless it still has slave owners.
		if (agent.hasEmployer && agent.employer.dead && agent.slaveOwners.Count == 0)
		{
			Dismiss(agent);
		}
	}

	public IEnumerator OwnCheckSlaveOwners(Agent agent, Agent causerAgent)
	{
		// Waits one frame before checking owners.
		yield return null;
		for (int i = 0; i < agent.slaveOwners.Count; i++)
		{
			Agent slaveOwner = agent.slaveOwners[i];
			// Each living owner other than the causer that isn't Aligned with the causer gives the
			// causer a strike.
			if (slaveOwner != causerAgent && !slaveOwner.dead && slaveOwner.relationships.GetRel(causerAgent) != "Aligned")
			{
				slaveOwner.relationships.AddStrikes(causerAgent, 1);
			}
		}
		yield break;
	}

	public void OfferDrink(Agent agent, string drinkName, Agent causerAgent)
	{
		// Hate is zeroed; a Friendly agent becomes Aligned and any other becomes Friendly, so two
		// drinks take a neutral agent to Aligned.
		agent.relationships.SetRelHate(causerAgent, 0);
		if (agent.relationships.GetRel(causerAgent) == "Friendly")
		{
			agent.relationships.SetRel(causerAgent, "Aligned");
		}
		else
		{
			agent.relationships.SetRel(causerAgent, "Friendly");
		}
	}

	public void OfferOfficeDrone(Agent agent, Agent causerAgent)
	{
		Hire(agent, causerAgent, "Hire");
	}

	public void UseHypnotizer(Agent agent, Agent causerAgent)
	{
		agent.relationships.SetRelHate(causerAgent, 0);
		agent.relationships.SetRel(causerAgent, "Friendly");
	}

	public void UseHypnotizer2(Agent agent, Agent causerAgent)
	{
		agent.relationships.SetRelHate(causerAgent, 0);
		agent.relationships.SetRel(causerAgent, "Aligned");
	}

	public void UseHaterator(Agent agent, Agent causerAgent)
	{
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent otherAgent = agent.gc.agentList[i];
			// Living agents within 6 units of the target, other than the target and the user, turn
			// Hateful toward the target with hate 5.
			if (otherAgent != agent && otherAgent != causerAgent && !otherAgent.dead && Vector2.Distance(otherAgent.tr.position, agent.tr.position) < 6f)
			{
				otherAgent.relationships.SetRel(agent, "Hateful");
				otherAgent.relationships.SetRelHate(agent, 5);
			}
		}
	}

	public void UseAmmoStealer(Agent agent, Agent causerAgent)
	{
		InvItem weapon = agent.inventory.equippedWeapon;
		if (weapon != null && weapon.itemType == "WeaponProjectile")
		{
			// The weapon's ammo count is passed on as a float.
			UseAmmoStealer2(agent, causerAgent, (float)weapon.invItemCount);
		}
	}

	public void UseAmmoStealer2(Agent agent, Agent causerAgent, float ammoAmount)
	{
		InvItem weapon = agent.inventory.equippedWeapon;
		if (weapon != null && weapon.itemType == "WeaponProjectile")
		{
			// The ammo is zeroed and added to the user's AmmoStealer; without that item the ammo
			// is simply gone.
			weapon.invItemCount = 0;
		}
		InvItem stealer = causerAgent.inventory.FindItem("AmmoStealer");
		if (stealer != null)
		{
			stealer.invItemCount += (int)ammoAmount;
		}
	}

	public void ArrestAgent(Agent agent)
	{
		agent.arrested = true;
		// Stops the current path and resets pathing along with the arrested flag.
		agent.movement.PathStop();
		agent.pathing = 0;
	}

	public void CancelArrest(Agent agent)
	{
		agent.arrested = false;
	}

	public void EnslaveAgent(Agent agent)
	{
		agent.enslavedByPlayer = true;
	}

	public void CancelEnslave(Agent agent)
	{
		agent.enslavedByPlayer = false;
	}

	public void FinishedRemovingSlaveHelmet(Agent agent, Agent causerAgent)
	{
		YoureFree(agent, causerAgent);
	}

	public void FinishedHackingSlave(Agent agent, Agent causerAgent)
	{
		for (int i = 0; i < agent.slaveOwners.Count; i++)
		{
			// Owners are made Hateful before FreeSlave clears the owner list, which would leave
			// nothing to loop over.
			agent.relationships.SetRel(agent.slaveOwners[i], "Hateful");
		}
		FreeSlave(agent);
	}

	public void TieSlaveHelmetToRemote(Agent agent, Agent causerAgent, float remoteNum)
	{
		// The owner is added once; repeated ties don't duplicate it.
		if (!agent.slaveOwners.Contains(causerAgent))
		{
			agent.slaveOwners.Add(causerAgent);
		}
		agent.relationships.SetRel(causerAgent, "Submissive");
	}

	public void RemoveSlaveHelmetHack(Agent agent, Agent causerAgent)
	{
		FreeSlave(agent);
	}

	public void BlowUpHelmet(Agent agent, Agent causerAgent)
	{
		// Subtracts exactly the current health, leaving 0.
		agent.statusEffects.ChangeHealth(-agent.health);
	}

	public void PlayBadMusic(Agent agent, Agent causerAgent)
	{
		agent.gc.spawnerMain.SpawnStateIndicator(agent, "MusicNotes");
		agent.gc.spawnerMain.SpawnDanger(agent, "BadMusic1", "Large");
	}

	public void PlayMayorEvidence(Agent agent, Agent causerAgent)
	{
		for (int i = 0; i < agent.gc.agentList.Count; i++)
		{
			Agent mayor = agent.gc.agentList[i];
			// Every living agent other than each agent flagged as mayor turns Hateful toward it.
			if (mayor.isMayor)
			{
				for (int j = 0; j < agent.gc.agentList.Count; j++)
				{
					Agent otherAgent = agent.gc.agentList[j];
					if (otherAgent != mayor && !otherAgent.dead)
					{
						otherAgent.relationships.SetRel(mayor, "Hateful");
					}
				}
			}
		}
	}

	public void LaptopHack(Agent agent, Agent causerAgent)
	{
		// The flag is set before InteractFar opens the remote interaction.
		agent.hackingToolUsed = true;
		agent.InteractFar(causerAgent);
	}

	public void HackingToolHack(Agent agent, Agent causerAgent)
	{
		agent.hackingToolUsed = true;
		agent.InteractFar(causerAgent);
	}

	public void FinishedHackingKillerRobot(Agent agent, Agent causerAgent)
	{
		agent.relationships.SetRelHate(causerAgent, 0);
		agent.relationships.SetRel(causerAgent, "Aligned");
	}

	public void TamperRobotAim(Agent agent, Agent causerAgent)
	{
		agent.SayDialogue("AimTampered");
	}

	public void RobotEnrage(Agent agent, Agent causerAgent)
	{
		agent.enraged = true;
	}

	public void AdministerTreatment(Agent agent, Agent causerAgent)
	{
		// Heals by the missing amount, e.g. 40 of 100 health gives +60.
		causerAgent.statusEffects.ChangeHealth(causerAgent.healthMax - causerAgent.health);
	}

	public void CureAddiction(Agent agent, Agent causerAgent)
	{
		causerAgent.statusEffects.RemoveStatusEffect("Withdrawal");
	}

	public void FundResearch(Agent agent, Agent causerAgent)
	{
		agent.SayDialogue("ThanksForFunding");
	}

	public void PutMoneyTowardHome(Agent agent, Agent causerAgent)
	{
		agent.SayDialogue("ThanksForMoney");
	}

	public void PromoteMeToSupercop(Agent agent, Agent causerAgent)
	{
		causerAgent.statusEffects.AddTrait("TheLaw");
	}

	public void Attack(Agent agent, Agent causerAgent, PlayfieldObject target)
	{
		// The target may be an agent, or an ObjectReal carrying an agent; targets without one are
		// ignored.
		Agent targetAgent = target.playfieldObjectAgent;
		if (targetAgent == null && target.CompareTag("ObjectReal"))
		{
			targetAgent = ((ObjectReal)target).objectAgent;
		}
		if (targetAgent == null)
		{
			return;
		}
		agent.assignedAgent = targetAgent;
		SetJob(agent, "Attack");
	}

	public void GoHere(Agent agent, Agent causerAgent, Vector3 myPos)
	{
		// Object and agent targets are cleared so only the position applies; setting jobBig as
		// well makes the order persist until FollowMe clears it.
		agent.assignedPos = myPos;
		agent.assignedAgent = null;
		agent.assignedObject = null;
		SetJob(agent, "GoHere");
		agent.jobBig = "GoHere";
		agent.jobBigCode = jobType.GoHere;
	}

	public void CauseRuckus(Agent agent, Agent causerAgent, Vector3 myPos)
	{
		agent.assignedPos = myPos;
		SetJob(agent, "Ruckus");
		// Also sets the final destination so the agent walks to the spot.
		agent.SetFinalDestPosition(myPos);
	}

	public void LockpickDoor(Agent agent, Agent causerAgent, PlayfieldObject target)
	{
		// The target is cast to ObjectReal, so only real objects are expected here.
		agent.assignedObject = (ObjectReal)target;
		agent.assignedAgent = null;
		agent.assignedPos = target.tr.position;
		SetJob(agent, "LockpickDoor");
	}

	public void HackSomething(Agent agent, Agent causerAgent, PlayfieldObject target)
	{
		// The tag decides whether the target is kept as an agent or as an object; the other slot
		// is cleared.
		if (target.CompareTag("Agent"))
		{
			agent.assignedAgent = (Agent)target;
			agent.assignedObject = null;
		}
		else
		{
			agent.assignedObject = (ObjectReal)target;
			agent.assignedAgent = null;
		}
		agent.assignedPos = target.tr.position;
		SetJob(agent, "HackSomething");
	}

	public void FinishedOperating(Agent agent)
	{
		// Enslaving: a slave helmet is added and equipped, the agent is hired and tied to the
		// operator as owner, then the interaction ends.
		if (agent.operatingBarType == "Enslaving")
		{
			agent.inventory.EquipArmorHead(agent.inventory.AddItem("SlaveHelmet", 1), false);
			Hire(agent, agent.operatingAgent, "GetSlave");
			TieSlaveHelmetToRemote(agent, agent.operatingAgent, 0f);
			agent.gc.audioHandler.Play(agent, "AgentEnslave");
			agent.StopInteraction();
		}
		else if (agent.operatingBarType == "Arresting")
		{
			// Knockout and killer fields are set, and the interaction ended, before the 200 damage
			// so it is recorded as an arrest by the operator.
			agent.knockedOut = true;
			agent.knockedOutLocal = true;
			agent.lastHitByAgent = agent.operatingAgent;
			agent.justHitByAgent2 = agent.operatingAgent;
			agent.healthBeforeKnockout = agent.health;
			agent.deathMethod = "Arrested";
			agent.deathKiller = agent.operatingAgent.agentName;
			agent.StopInteraction();
			agent.statusEffects.ChangeHealth(-200f);
		}
		else if (agent.interactingAgent != null)
		{
			// Any other finished operation rebuilds and shows the buttons for the agent still
			// interacting.
			agent.DetermineButtons();
			agent.ShowObjectButtons();
		}
	}
}
