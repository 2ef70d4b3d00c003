/*
 * An ATM that stores items between levels, pays off debt and takes money toward quest goals, and
 * can be hacked from afar to spill one pile of cash. DetermineButtons builds the menu,
 * PressedButton sends each choice to a handler, and that handler charges through moneySuccess and
 * plays the operate animation before calling a matching "2" method. Each "2" method applies its
 * effect on the server, while a client shows the dialogue and forwards the action name through
 * objectMult, which arrives back in ObjectAction. Stored items live in a child InvDatabase that is
 * filled after level load and copied into session-data slots after every store.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ATMMachine : ObjectReal
{
	/// <summary>
	/// Kept in the shared ora data as bool1 so it can be reset in RevertAllVars; while true, the
	/// far menu no longer offers SpitOutMoney, so the money spill happens once per ATM.
	/// </summary>
	public bool didSpitOutMoney { get { return ora.bool1; } set { ora.bool1 = value; } }

	/// <summary>
	/// Called from both Awake and RecycleAwake, so an ATM reused from the pool gets the same
	/// placement, damage and hacking flags as a fresh one.
	/// </summary>
	public void SetVars()
	{
		// Booleans, Integers, & Floats
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 30;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
		noStrikesIfDestroyed = true;
	}

    public override void RevertAllVars()
    {
        base.RevertAllVars();

        //Returned to initial values:
        didSpitOutMoney = false;

		// Loose Ends
		GetComponent<Animator>().enabled = false;
		// Puts the child RealSprite back at zero offset and unit scale, so a recycled ATM starts
		// from the default sprite placement.
		objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
    }

    protected override void Awake()
	{
		base.Awake();
		SetVars();
		// The storage database is found once, on the child named SpecialInventory; RecycleAwake
		// reuses this reference and only re-initialises it.
		specialInvDatabase = transform.Find("SpecialInventory").GetComponent<InvDatabase>();
	}

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
        specialInvDatabase.RecycleAwake();
        specialInvDatabase.RecycleStart();
    }

    protected override void Start ()
	{
		base.Start();
		StartCoroutine(FillWhenPossible());
		MinimapDisplay();
	}

	IEnumerator FillWhenPossible()
	{
		// Checks once per frame until the game controller reports the level loaded, then waits one
		// more frame before filling the stored-item inventory.
		while (!gc.loadComplete) { yield return null; }
		yield return null;
		specialInvDatabase.FillSpecialInv();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		// A broken ATM still runs the base interaction but offers no menu.
		if (!isBroken())
		{
			ShowObjectButtons();
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		
		if (!isBroken())
		{
			// The far interaction starts a hack; when the hack finishes, FinishedOperating opens
			// the far-mode menu.
			HackObject(agent);
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		// Checking functional first means the light is destroyed only on the first call, even if
		// MakeNonFunctional runs again.
		if (functional)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void FinishedOperating()
	{
		// Only far (hack) interactions reopen the menu after operating; near use already showed
		// its buttons in Interact.
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();

		if (interactingAgent.interactionHelper.interactingFar)
		{
			if (!didSpitOutMoney)
			{
				buttons.Add("SpitOutMoney");
			}
			// && binds tighter than ||, so this reads as (super special ability and agent named
			// Hacker) or the HacksBlowUpObjects trait.
			if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker" || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
		else
        {
            // Each near-mode button adds one entry to buttons, buttonPrices and buttonsExtra
            // together, which keeps the three lists aligned by index.
            bool hasButton = false;
            // Storing is not offered in the Sandbox or SpeedRun challenges.
            if (!gc.challenges.Contains("Sandbox") && !gc.challenges.Contains("SpeedRun"))
            {
                buttons.Add("StoreItem");
                buttonPrices.Add(0);
                buttonsExtra.Add(string.Empty);
                hasButton = true;
            }
            // Retrieving needs at least one stored item and is also hidden in SpeedRun.
            if (!specialInvDatabase.isEmpty() && !gc.challenges.Contains("SpeedRun"))
            {
                buttons.Add("RetrieveStoredItem");
                buttonPrices.Add(0);
                buttonsExtra.Add(string.Empty);
                hasButton = true;
            }
            // Any of the three debt levels brings up the pay-back button.
            if (interactingAgent.statusEffects.hasStatusEffect("InDebt") || interactingAgent.statusEffects.hasStatusEffect("InDebt2") || interactingAgent.statusEffects.hasStatusEffect("InDebt3"))
			{
                buttons.Add("PayBackDebt");
                // The listed price is the agent's full debt, which PayBackDebt charges again in
                // full.
                buttonPrices.Add(interactingAgent.CalculateDebt());
                buttonsExtra.Add(string.Empty);
                hasButton = true;
			}
            // Only agents on the Hobo big quest see this, and not on level theme 5.
            if (interactingAgent.bigQuest == "Hobo" && gc.levelTheme != 5)
            {
                buttons.Add("PutMoneyTowardHome");
                buttonPrices.Add(determineMoneyCost("PutMoneyTowardHome"));
                buttonsExtra.Add(string.Empty);
                hasButton = true;
            }
            // If no near-mode button qualified, the agent says why the ATM is of no use.
            if (!hasButton)
            {
                interactingAgent.SayDialogue("NoReasonToUse");
            }
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);

		switch (buttonText)
		{
			case "StoreItem":
				// No StopInteraction here: the interaction stays open while the player picks an
				// item, and UseItemOnObject does the storing.
				ShowUseOn("StoreItem");
				Say("ATMInstruction");
				break;
			case "RetrieveStoredItem":
				ShowNPCChest();
				break;
			case "PayBackDebt":
				PayBackDebt();
				StopInteraction();
				break;
			case "WithdrawInvestment":
				WithdrawInvestment();
				StopInteraction();
				break;
			case "FundResearch":
				FundResearch();
				StopInteraction();
				break;
			case "PutMoneyTowardHome":
				PutMoneyTowardHome();
				StopInteraction();
				break;
			case "SpitOutMoney":
				gc.audioHandler.Play(interactingAgent, "Success");
				SpitOutMoney(interactingAgent);
				StopInteraction();
				break;
			default:
				StopInteraction();
				break;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

		// When noMoreObjectActions is set, this object skips its own handling of the networked
		// action.
		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
				case "PayBackDebt2":
					PayBackDebt2();
					break;
				case "FundResearch2":
					FundResearch2();
					break;
				case "PutMoneyTowardHome2":
					PutMoneyTowardHome2();
					break;
				case "SpitOutMoney":
					SpitOutMoney(causerAgent);
					break;
			}
		}
		// The flag is cleared on every call, so it suppresses at most one action.
		noMoreObjectActions = false;
	}

	public void PayBackDebt()
	{
		// If the debt can't be paid, the interaction ends and no status effect is removed.
		if (!moneySuccess(interactingAgent.CalculateDebt()))
		{
			StopInteraction();
			return;
		}
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt");
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt2");
		interactingAgent.statusEffects.RemoveStatusEffect("InDebt3");
		// Debt slots are indexed from zero by player number, so player 1 clears index 0.
		gc.sessionData.debtAmount[interactingAgent.isPlayer - 1] = 0;
		PlayAnim("MachineOperate", interactingAgent);
		// The "2" step runs straight after the local charge; on a client it also tells the server.
		PayBackDebt2();
	}

	public void PayBackDebt2()
	{
		if (interactingAgent.gc.serverPlayer)
		{
			// On the server, paying off debt makes every agent whose gang equals the payer's
			// gangStalking value vanish.
			if (interactingAgent.gangStalking > 0)
			{
				for (var i = 0; i < gc.agentList.Count; i++)
				{
					if (gc.agentList[i].gang == interactingAgent.gangStalking)
					{
						gc.agentList[i].statusEffects.Vanish();
					}
				}
			}
			if (interactingAgent.localPlayer)
			{
				interactingAgent.SayDialogue("PaidDebtSelf");
			}
		}
		else
		{
			interactingAgent.SayDialogue("PaidDebtSelf");
			// The client has already shown its own dialogue, so it only forwards the action; the
			// server then runs this method's server branch.
			interactingAgent.objectMult.ObjectAction(objectNetID, "PayBackDebt2");
		}
	}

	public void WithdrawInvestment()
	{
		// The payout is one Money item whose count gc.FindStockMoney derives from the stored
		// investment for this player's slot.
		InvItem invItem = new InvItem();
		invItem.invItemName = "Money";
		invItem.ItemSetup(true);
		invItem.invItemCount = gc.FindStockMoney(gc.sessionData.investment[interactingAgent.isPlayer]);
		if (!interactingAgent.inventory.hasEmptySlotForItem(invItem))
		{
			// With no free slot the investment is left untouched, so the player can try again
			// later.
			interactingAgent.inventory.PlayerFullResponse(interactingAgent);
		}
		else
		{
			// The investment is zeroed before the money is added, so the same payout can't be
			// withdrawn twice.
			gc.sessionData.investment[interactingAgent.isPlayer] = 0;
			interactingAgent.inventory.AddItem(invItem);
		}
	}

	public void FundResearch()
	{
		if (!moneySuccess(determineMoneyCost("FundResearch")))
		{
			StopInteraction();
			return;
		}
		PlayAnim("MachineOperate", interactingAgent);
		FundResearch2();
	}

	public void FundResearch2()
	{
		if (interactingAgent.gc.serverPlayer)
		{
			gc.quests.AddBigQuestPoints(interactingAgent, "FundResearch");
			if (interactingAgent.localPlayer)
			{
				interactingAgent.SayDialogue("FundedResearchSelf");
			}
		}
		else
		{
			interactingAgent.SayDialogue("FundedResearchSelf");
			interactingAgent.objectMult.ObjectAction(objectNetID, "FundResearch2");
		}
	}

	public void PutMoneyTowardHome()
	{
		// Contributions are capped at 100 quest objects unless the NoLimits challenge is on; this
		// refusal returns without ending the interaction.
		if (interactingAgent.oma.bigQuestObjectCount >= 100 && !gc.challenges.Contains("NoLimits"))
		{
			interactingAgent.SayDialogue("CantPutMoreMoneyTowardHome");
			return;
		}
		if (!moneySuccess(determineMoneyCost("PutMoneyTowardHome")))
		{
			StopInteraction();
			return;
		}
		PlayAnim("MachineOperate", interactingAgent);
		PutMoneyTowardHome2();
	}

	public void PutMoneyTowardHome2()
	{
		if (interactingAgent.gc.serverPlayer)
		{
			gc.quests.AddBigQuestPoints(interactingAgent, "PutMoneyTowardHome");
			if (interactingAgent.localPlayer)
			{
				interactingAgent.SayDialogue("PutMoneyTowardHomeSelf");
			}
		}
		else
		{
			interactingAgent.SayDialogue("PutMoneyTowardHomeSelf");
			interactingAgent.objectMult.ObjectAction(objectNetID, "PutMoneyTowardHome2");
		}
	}

	// Uses an InvItem On This
	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Only items that are not quest items, not Money or Syringe, have a nonzero value and can
		// be dropped may be stored; others return false.
		if (!item.questItem && item.invItemName != "Money" && item.itemValue != 0 && !item.CantDrop(interactingAgent) && item.invItemName != "Syringe")
		{
			if (combineType == "Combine")
			{
				// Storing charges a fee from determineMoneyCostSelling based on the item's value;
				// if it can't be paid the method returns false and nothing moves.
				if (moneySuccess(determineMoneyCostSelling(item, item.itemValue, "ATMMachine")))
                {
                    // Removing Item
                    interactingAgent.inventory.DestroyItem(item);
					gc.audioHandler.Play(interactingAgent, "BuyItem");

					// When storage is full, one random slot is emptied; Range's upper bound is
					// exclusive, so any index up to Count-1 can be picked, and a null slot falls
					// back to index 0.
					if (!specialInvDatabase.hasEmptySlotForItem(item))
                    {
						// Storage is full, so a random stored item makes room
                        int randomSpotNum = UnityEngine.Random.Range(0, specialInvDatabase.InvItemList.Count);
                        if (specialInvDatabase.InvItemList[randomSpotNum] != null)
                            specialInvDatabase.DestroyItem(specialInvDatabase.InvItemList[randomSpotNum]);
                        else
                            specialInvDatabase.DestroyItem(specialInvDatabase.InvItemList[0]);
                    }
					specialInvDatabase.AddItem(item);

                    // The first five stored items are written to storedItem through storedItem5,
                    // and SaveUnlockData then saves them; indexes past 4 are not written.
                    for (int i = 0; i < specialInvDatabase.InvItemList.Count; i++)
                    {
                        if (i == 0)
                        {
                            gc.sessionDataBig.storedItem = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[i]);
                        }
                        else if (i == 1)
                        {
                            gc.sessionDataBig.storedItem2 = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[i]);
                        }
                        else if (i == 2)
                        {
                            gc.sessionDataBig.storedItem3 = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[i]);
                        }
                        else if (i == 3)
                        {
                            gc.sessionDataBig.storedItem4 = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[i]);
                        }
                        else if (i == 4)
                        {
                            gc.sessionDataBig.storedItem5 = gc.saveGame.GetItemLight(specialInvDatabase.InvItemList[i]);
                        }
                    }
                    gc.unlocks.SaveUnlockData(true);

                    Say("ATMItemStored");
					PlayAnim("MachineOperate", interactingAgent);
					StopInteraction();

					return true;
				}

				return false;
			}

			// Eligible items return true when the combine type is not Combine, without storing
			// anything.
			return true;
		}

		return false;
	}

	public void SpitOutMoney(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			// Unless the causer is a Hacker using the super special ability or has
			// HacksBlowUpObjects, the ATM can't be hacked again; those agents keep access for
			// HackExplode.
			if (!(causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") && !causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
            didSpitOutMoney = true;
			// Spawn Small Amount of Money
			InvItem invItem = new InvItem();
			invItem.invItemName = "Money";
			invItem.ItemSetup(false);
			// The seed is level seed plus endless-level number plus this object's ID, so the same
			// ATM on the same level always spills the same amount; Range(10, 41) gives 10 to 40
			// inclusive.
			UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
            invItem.invItemCount = UnityEngine.Random.Range(10, 41);
            // Spawn
			Vector3 fursVec = tr.position;
			// The money lands 0.16 units out in the direction the ATM faces; any other direction
			// value keeps the ATM's own position.
			switch (direction)
			{
				case "N":
					fursVec = new Vector3(tr.position.x, tr.position.y + 0.16f, tr.position.z);
					break;
				case "S":
					fursVec = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
					break;
				case "E":
					fursVec = new Vector3(tr.position.x + 0.16f, tr.position.y, tr.position.z);
					break;
				case "W":
					fursVec = new Vector3(tr.position.x - 0.16f, tr.position.y, tr.position.z);
					break;
			}
			Item item = gc.spawnerMain.SpillItem(fursVec, invItem);
			item.startingOwner = 888;
		}
		else
		{
			// The client marks the ATM as used and applies the hackable rule locally before
			// forwarding, so its menu updates at once.
			if (!(causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") && !causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
			didSpitOutMoney = true;
			interactingAgent.objectMult.ObjectAction(objectNetID, "SpitOutMoney");
		}
	}

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // Any single hit of at least damageThreshold (30) destroys the ATM outright.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }




}
