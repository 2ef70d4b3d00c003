/*
 * Runs a loadout station with four child inventories, one for each of player numbers 1 to 4. Awake
 * finds the inventories by name, RevertAllVars resets them and RecycleAwake recycles them. Start
 * waits for the level load to finish before filling all four. A close use opens either the
 * home-base loadout menu or the chest view of the user's own inventory, and a far use opens the
 * hack buttons. A "CloneSelf" request reaches CloneSelf through PressedButton, or through
 * ObjectAction when a client sends it over the network.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadoutMachine : ObjectReal
{
	public InvDatabase inventory1;
	public InvDatabase inventory2;
	public InvDatabase inventory3;
	public InvDatabase inventory4;

    /// <summary>
    /// Awake and RecycleAwake both call this, so a recycled machine gets the same placement, damage
    /// and type settings as a new one.
    /// </summary>
    public void SetVars()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;

		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;

		damageThreshold = 15;
        pickUppable = true;
		customShadow = true;
		electronic = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();

		
		inventory1.RevertAllVars();
		inventory2.RevertAllVars();
		inventory3.RevertAllVars();
		inventory4.RevertAllVars();
	}

    protected override void Awake()
	{
		base.Awake();

		SetVars();

		//inventory cellars
		inventory1 = tr.Find("SpecialInventory1").GetComponent<InvDatabase>();
		inventory2 = tr.Find("SpecialInventory2").GetComponent<InvDatabase>();
		inventory3 = tr.Find("SpecialInventory3").GetComponent<InvDatabase>();
		inventory4 = tr.Find("SpecialInventory4").GetComponent<InvDatabase>();
	}
	
	public override void RecycleAwake()
	{
		base.RecycleAwake();

		SetVars();

		inventory1.RecycleAwake();
		inventory1.RecycleStart();

		inventory2.RecycleAwake();
		inventory2.RecycleStart();

		inventory3.RecycleAwake();
		inventory3.RecycleStart();

		inventory4.RecycleAwake();
		inventory4.RecycleStart();
	}

	protected override void Start()
	{
		base.Start();

		MinimapDisplay();

		StartCoroutine(FillWhenPossible());		
	}

	/// <summary>
	/// Polls once per frame until gc.loadComplete is set, then waits one more frame, so no
	/// inventory is filled while loading is still in progress.
	/// </summary>
	IEnumerator FillWhenPossible()
	{
		while (gc.loadComplete == false)
		{
			yield return null;
		}

		yield return null;

		inventory1.FillSpecialInv();
		inventory2.FillSpecialInv();
		inventory3.FillSpecialInv();
		inventory4.FillSpecialInv();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		// Under the "SpeedRun" challenge the machine refuses use and ends the interaction before
		// anything else is checked.
		if (gc.challenges.Contains("SpeedRun") == true)
        {
			interactingAgent.SayDialogue("NoReasonToUse");
			StopInteraction();
			return;
        }

		// In the home base the personal "Loadouts" menu replaces the chest, and no inventory is
		// chosen.
		if (gc.levelType == "HomeBase")
		{
			interactingAgent.mainGUI.ShowScrollingMenuPersonal("Loadouts", this);
			return;
		}

		// The player number picks the matching inventory. For any other value, specialInvDatabase
		// keeps whatever it held before.
		if (interactingAgent.isPlayer == 1)
		{
			specialInvDatabase = inventory1;
		}
		else if (interactingAgent.isPlayer == 2)
		{
			specialInvDatabase = inventory2;
		}
		else if (interactingAgent.isPlayer == 3)
		{
			specialInvDatabase = inventory3;
		}
		else if (interactingAgent.isPlayer == 4)
		{
			specialInvDatabase = inventory4;
		}


		if (!isBroken())
		{
			ShowNPCChest();
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);

		if (isBroken() == false)
		{
			HackObject(agent);
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional == true)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void FinishedOperating()
	{
		//return to choose button menu
		if (interactingAgent.interactionHelper.interactingFar == true)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();

		if (interactingAgent.interactionHelper.interactingFar == true)
		{
			buttons.Add("CloneRandomPerson");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);

		// If the follower limit is reached, the interaction ends without a charge. Otherwise
		// moneySuccess decides whether CloneSelf runs, and the interaction ends either way.
		if (buttonText == "CloneSelf")
		{
			//see if we have room for another follower
			if (interactingAgent.CanHaveMoreFollowers(true) == false)
            {
				// abort
				StopInteraction();

				return;
			}

			//see if we have enough money.
			if (moneySuccess(buttonPrice) == true)
			{
				CloneSelf(interactingAgent);
            }
			
			StopInteraction();
		}
		else
        {
			StopInteraction();
		}
	}

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

		// While noMoreObjectActions is set, the "CloneSelf" request is skipped. The flag is
		// cleared afterward, so it suppresses only this one action.
		if (noMoreObjectActions == false)
		{
			if (myAction == "CloneSelf")
            {
				CloneSelf(causerAgent);
			}
		}

		noMoreObjectActions = false;
    }

	public void CloneSelf(Agent causerAgent)
    {
		// A client only forwards the request to the server as a "CloneSelf" object action, which
		// the server handles in ObjectAction.
		if (gc.serverPlayer == true)
        {
		}
		else
        {
			// we're a client, tell the server we want to do this
			interactingAgent.objectMult.ObjectAction(objectNetID, "CloneSelf");
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
		base.DamagedObject(damagerObject, damageAmount);

		// This check uses only the damage from the current call. With damageThreshold 15 from
		// SetVars, a hit of 14 does not reach DestroyMe here and a hit of 15 does.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
