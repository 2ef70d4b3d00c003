/*
 * Defines a treasure chest. Interacting opens it and grants TreasureBonus to the agent, and any
 * single hit of 30 or more destroys it.
 */
using UnityEngine;

//Purpose: Holds InvItems that you can obtain from opening a chest

public class ChestBasic : ObjectReal
{
	protected override void Awake ()
	{
		base.Awake ();
		SetVars ();
	}
	
	public override void RecycleAwake ()
	{
		base.RecycleAwake ();
		SetVars ();
	}

	public void SetVars ()
	{
		shiftTowardWalls = true;
		chestMoneyTier = 2;
		chestReal = true;
		damageThreshold = 30;
		chestType = "Treasure";
		customShadow = true;
	}

	public override void RevertAllVars ()
	{
		// revert all vars function
		base.RevertAllVars ();
	}

	protected override void Start ()
	{
		base.Start ();
		MinimapDisplay ();
	}

	// interact functions
	public override void Interact (Agent agent)
	{
		base.Interact (agent);
		
		ShowChest ();
		
		TreasureBonus (interactingAgent);
	}

	// damage functions
	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject (damagerObject, damageAmount);
		
		if (damageAmount >= damageThreshold) {
			DestroyMe (damagerObject);
			// This runs after DestroyMe and gives the bonus to whoever last hit the chest, since
			// no agent is interacting with it.
			TreasureBonus (lastHitByAgent);
		}
	}
}
