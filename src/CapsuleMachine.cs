/*
 * Runs a paid machine that hands out a random inventory item, with three purchases allowed unless
 * the NoLimits challenge is active. Close interaction offers one paid SpawnCapsuleItem button.
 * Remote (far) interaction is hacking: it offers a button that marks the machine hacked and, for
 * the Hacker super ability or the HacksBlowUpObjects trait, an explode option. State changes run
 * only on the server player. Other players forward the action name through
 * objectMult.ObjectAction, and the server's ObjectAction switch replays it.
 */
using UnityEngine;

public class CapsuleMachine : ObjectReal
{
	public int normalPrice;

	// regular
	public bool hacked
	{
		get {
			return ora.bool1;
		}
		set {
			ora.bool1 = value;
		}
	}

	public int numPurchases
	{
		get {
			return ora.objectInt1;
		}
		set {
			ora.objectInt1 = value;
		}
	}

	public void SetVars ()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
	}

	public override void RevertAllVars ()
	{
		// revert all vars function
		base.RevertAllVars ();
		hacked = false;
		numPurchases = 0;
		normalPrice = 0;
		// Disabling the Animator and restoring the RealSprite child's position and scale returns a
		// recycled machine's sprite to its rest pose.
		GetComponent<Animator> ().enabled = false;
		objectSprite.transform.Find ("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find ("RealSprite").transform.localScale = Vector3.one;
	}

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

	protected override void Start ()
	{
		base.Start ();
		MinimapDisplay ();
	}

	// interact functions
	public override void Interact (Agent agent)
	{
		base.Interact (agent);
		
		if (!isBroken ()) {
			// Example: purchases are allowed while numPurchases is 0, 1 or 2; at 3 the agent only
			// says ObjectBroken.
			if (numPurchases >= 3 && !gc.challenges.Contains ("NoLimits")) {
				interactingAgent.SayDialogue ("ObjectBroken");
				StopInteraction ();
			} else {
				ShowObjectButtons ();
			}
		}
	}
	
	public override void InteractFar (Agent agent)
	{
		base.InteractFar (agent);
		
		if (!isBroken ()) {
			HackObject (agent);
		}
	}

	public override void MakeNonFunctional (PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional (damagerObject);
		if (functional) {
			functional = false;
			
			// destroy light
			DestroyLightReal ();
		}
	}
	
	// object button functions
	public override void FinishedOperating ()
	{
		// Showing the buttons again after a far operation lets a remote user pick another option
		// without hacking again.
		if (interactingAgent.interactionHelper.interactingFar) {
			ShowObjectButtons ();
		}
	}
	
	public override void DetermineButtons ()
	{
		base.DetermineButtons ();

		if (interactingAgent.interactionHelper.interactingFar) {
			// Because this button is hidden once hacked is set, each machine can be hacked this
			// way only once.
			if (!hacked) {
				buttons.Add ("LowerCapsuleMachinePrice");
			}
			
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait ("HacksBlowUpObjects")) {
				buttons.Add ("HackExplode");
			}
		} else {
			buttons.Add ("SpawnCapsuleItem");
			// Each price entry pairs with the button added just before it.
			buttonPrices.Add (determineMoneyCost ("CapsuleMachine"));
		}
	}

	public override void PressedButton (string buttonText, int buttonPrice)
	{
		base.PressedButton (buttonText, buttonPrice);
		
		switch (buttonText) {
		case "SpawnCapsuleItem":
			SpawnCapsuleItem ();
			break;
		case "LowerCapsuleMachinePrice":
			// The success sound plays locally before the change is made or forwarded.
			gc.audioHandler.Play (interactingAgent, "Success");
			LowerCapsuleMachinePrice (interactingAgent);
			StopInteraction ();
			break;
		default:
			StopInteraction ();
			break;
		}
	}

	public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction (myAction, extraString, extraFloat, causerAgent, extraObject);
		
		if (!noMoreObjectActions) {
			
			switch (myAction) {
			
			case "LowerCapsuleMachinePrice":
				LowerCapsuleMachinePrice (causerAgent);
				break;
			
			case "IncreaseNumPurchases":
				IncreaseNumPurchases ();
				break;
			
			}
		}
		// This flag is cleared after every call, so a suppression set for one action does not
		// block the next one.
		noMoreObjectActions = false;
	}

	// effect functions
	public void LowerCapsuleMachinePrice (Agent causerAgent)
	{
		if (gc.serverPlayer) {
			hacked = true;
			
			// Ordinary hackers lose hackability after this, while a Hacker using the super ability
			// or an agent with HacksBlowUpObjects can still hack the machine, for example to
			// explode it.
			if (!(causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") && !causerAgent.statusEffects.hasTrait ("HacksBlowUpObjects")) {
				hackable = false;
			}
		} else {
			// Clients change nothing themselves; they send the action name so the server runs this
			// method through ObjectAction.
			interactingAgent.objectMult.ObjectAction (objectNetID, "LowerCapsuleMachinePrice");
		}
	}
	
	public void IncreaseNumPurchases ()
	{
		if (gc.serverPlayer) {
			// Raising the count also changes the random seed used by the next SpawnCapsuleItem.
			numPurchases++;
		} else {
			interactingAgent.objectMult.ObjectAction (objectNetID, "IncreaseNumPurchases");
		}
	}
	
	// damage functions
	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject (damagerObject, damageAmount);
		
		if (damageAmount >= damageThreshold) {
			DestroyMe (damagerObject);
		}
	}
	

	public void SpawnCapsuleItem ()
	{
		// Inventory space is checked before payment, so a player with a full inventory is not
		// charged.
		if (!interactingAgent.inventory.hasEmptySlot ()) {
			interactingAgent.inventory.PlayerFullResponse (interactingAgent);
			StopInteraction ();
		} else if (!moneySuccess (determineMoneyCost ("CapsuleMachine"))) {
			StopInteraction ();
		} else {
			// spawn item
			
			// do a loop, to make sure item isn't currently in inventory
			// so that you don't spawn item, and then it gets removed instantly
			// when you check if you got the honey pot already
			
			InvItem invItem = new InvItem ();
			
			// The loop makes at most 300 passes and stops once the chosen name is non-empty and
			// not already in the buyer's inventory.
			int selectionsLeft = 300;
			bool sameItemFound = false;
			while (selectionsLeft > 0 && (invItem.invItemName == string.Empty || invItem.invItemName == null || sameItemFound)) {
				selectionsLeft--;
				// do loop
				
				sameItemFound = false;
				
				// make a random selection
				Random.InitState (gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID + numPurchases);
				// The seed set just above combines the level seed, the endless-level number,
				// objectRealID and numPurchases, so a given machine gives the same pick for the
				// same purchase count.
				invItem.invItemName = gc.randomSelection.RandomSelect ("DefaultChallenge", "Items");
				
				// if it's removed from game
				if (gc.quests.ItemRemovedFromGame (invItem.invItemName)) {
					invItem.invItemName = string.Empty;
				}
				
				// want to swap out armor or weapons
				invItem.invItemName = interactingAgent.agentInvDatabase.SwapWeaponTypes (invItem.invItemName);
				
				// see if the rest will select it
				if (interactingAgent.inventory.HasItem (invItem.invItemName)) {
					sameItemFound = true;
				}
			}
			
			invItem.ItemSetup (true);
			// The stack size comes from rewardCount, which ItemSetup fills in.
			invItem.invItemCount = invItem.rewardCount;
			invItem.ShowPickingUpText (interactingAgent);
			interactingAgent.inventory.AddItem (invItem);
			
			// The purchase is counted after the item is added, so both the three-purchase check
			// and the next seed see the new total.
			IncreaseNumPurchases ();
			PlayAnim ("MachineOperate", interactingAgent);
			StopInteraction ();
		}
	}
}
