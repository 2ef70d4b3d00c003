/*
 * Runs a machine that copies items and spawns clones of agents. Close interaction offers a free
 * CloneItem button, which opens a use-on prompt handled by UseItemOnObject, and a paid CloneSelf
 * button. Remote (far) interaction is hacking: it offers one CloneRandomPerson and, for the Hacker
 * super ability or HacksBlowUpObjects, an explode option. The counts and the hacked flag live in
 * ora fields that the server player changes. Other players forward action names through
 * objectMult.ObjectAction, and this class's ObjectAction switch replays them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloneMachine : ObjectReal
{
	/// <summary>
	/// A local copy of itemsCloned for non-server players; it is refreshed when CloneItem is
	/// pressed and raised on each clone, so a client enforces the limit without waiting for the
	/// server.
	/// </summary>
	public int itemsClonedClient;
	public int itemLimit;

	public int itemsCloned {
		get {
			return ora.objectInt1;
		}
		set {
			ora.objectInt1 = value;
		}
	}

	public int peopleCloned {
		get {
			return ora.objectInt2;
		}
		set {
			ora.objectInt2 = value;
		}
	}

	public bool hacked {
		get {
			return ora.bool1;
		}
		set {
			ora.bool1 = value;
		}
	}

	public void SetVars ()
	{
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
		
		// Each machine allows three item clones, and the NoLimits challenge raises the cap to
		// 999999.
		itemLimit = 3;
		if (gc.challenges.Contains ("NoLimits")) {
			itemLimit = 999999;
		}
	}

	public override void RevertAllVars ()
	{
		// revert all vars function
		base.RevertAllVars ();
		itemsCloned = 0;
		itemsClonedClient = 0;
		peopleCloned = 0;
		hacked = false;
		// This returns a recycled machine's animated sprite to its rest pose.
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
			ShowObjectButtons ();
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
		if (interactingAgent.interactionHelper.interactingFar) {
			ShowObjectButtons ();
		}
	}
	
	public override void DetermineButtons ()
	{
		base.DetermineButtons ();
		
		if (interactingAgent.interactionHelper.interactingFar) {
			if (!hacked) {
				buttons.Add ("CloneRandomPerson");
			}
			
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait ("HacksBlowUpObjects")) {
				buttons.Add ("HackExplode");
			}
		} else {
			buttons.Add ("CloneItem");
			buttonPrices.Add (0);
			
			buttons.Add ("CloneSelf");
			buttonPrices.Add (determineMoneyCost ("CloneMachineAgent"));
		}
	}

	public override void PressedButton (string buttonText, int buttonPrice)
	{
		base.PressedButton (buttonText, buttonPrice);
		
		switch (buttonText) {
			
		case "CloneItem":
			
			// Example: with itemLimit at 3 and itemsCloned at 3 the player is refused; at 2 the
			// use-on prompt opens.
			if (itemsCloned >= itemLimit) {
				interactingAgent.SayDialogue ("CloneMachineOut");
				gc.audioHandler.Play (this, "CantDo");
				StopInteraction ();
			} else {
				// The client counter is synced from the shared value before the item is chosen.
				itemsClonedClient = itemsCloned;
				ShowUseOn ("CloneItem");
			}
			break;
		
		case "CloneSelf":
			
			// Follower capacity is checked before payment, so a player who cannot take another
			// follower is not charged.
			if (interactingAgent.CanHaveMoreFollowers (true)) {
				if (moneySuccess (buttonPrice)) {
					CloneSelf (interactingAgent);
				}
			}
			
			StopInteraction ();
			break;
		
		case "CloneRandomPerson":
			
			// see if we should use a slot up, for hired hacker
			bool useSlot = false;
			if (hiredHackerHacking) {
				useSlot = true;
			}
			
			if (interactingAgent.CanHaveMoreFollowers (true, false, useSlot)) {
				CloneRandomPerson (interactingAgent);
			}
			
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
			
			case "CloneSelf":
				CloneSelf (causerAgent);
				break;
			
			case "CloneRandomPerson":
				CloneRandomPerson (causerAgent);
				break;
			
			case "IncreaseItemsCloned":
				// This is the server side of a client's item clone.
				itemsCloned++;
				break;
			
			}
		}
		noMoreObjectActions = false;
	}

	// effect functions
	public void CloneSelf (Agent causerAgent)
	{
		if (gc.serverPlayer) {
			ClonePerson ("Self", causerAgent);
		} else {
			interactingAgent.objectMult.ObjectAction (objectNetID, "CloneSelf");
		}
	}
	
	public void CloneRandomPerson (Agent causerAgent)
	{
		if (gc.serverPlayer) {
			ClonePerson ("Random", causerAgent);
			
			// Non-hackers lose hackability after one remote clone, while the Hacker super ability
			// and HacksBlowUpObjects keep it, for example to explode the machine.
			if (!(causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") && !causerAgent.statusEffects.hasTrait ("HacksBlowUpObjects")) {
				hackable = false;
			}
			
			// Setting hacked hides CloneRandomPerson, so each machine gives at most one random
			// clone.
			hacked = true;
		} else {
			interactingAgent.objectMult.ObjectAction (objectNetID, "CloneRandomPerson");
		}
	}

	public void ClonePerson (string personType, Agent causerAgent)
	{
		// The position stays at Vector3.zero if all four neighbours have walls.
		Vector3 spawnPos = Vector3.zero;
		
		Vector3 downPos = new Vector3 (tr.position.x, tr.position.y - .64f, tr.position.z);
		Vector3 upPos = new Vector3 (tr.position.x, tr.position.y + .64f, tr.position.z);
		Vector3 rightPos = new Vector3 (tr.position.x + .64f, tr.position.y, tr.position.z);
		Vector3 leftPos = new Vector3 (tr.position.x - .64f, tr.position.y, tr.position.z);

		TileData curTileDataD = gc.tileInfo.GetTileData (downPos);
		TileData curTileDataU = gc.tileInfo.GetTileData (upPos);
		TileData curTileDataR = gc.tileInfo.GetTileData (rightPos);
		TileData curTileDataL = gc.tileInfo.GetTileData (leftPos);
		
		// Neighbours are tried in the order down, up, right, left, each 0.64 away; for example,
		// with a wall below and open space above, the clone appears above.
		if (curTileDataD.wallMaterial == wallMaterialType.None) {
			spawnPos = downPos;
		} else if (curTileDataU.wallMaterial == wallMaterialType.None) {
			spawnPos = upPos;
		} else if (curTileDataR.wallMaterial == wallMaterialType.None) {
			spawnPos = rightPos;
		} else if (curTileDataL.wallMaterial == wallMaterialType.None) {
			spawnPos = leftPos;
		}
		
		// For Self the clone uses the causer's agentName; for Random it is replaced below.
		string agentString = causerAgent.agentName;
		
		if (personType == "Random") {
			List<string> agentList = new List<string> ();

			agentList.Add ("Soldier");
			agentList.Add ("Shopkeeper");
			agentList.Add ("Gangbanger");
			agentList.Add ("GangbangerB");
			agentList.Add ("Hobo");
			agentList.Add ("Thief");
			agentList.Add ("DrugDealer");
			agentList.Add ("Bartender");
			agentList.Add ("Hacker");
			agentList.Add ("Doctor");
			agentList.Add ("Scientist");
			agentList.Add ("OfficeDrone");
			agentList.Add ("Guard");
			agentList.Add ("Bouncer");
			agentList.Add ("Slavemaster");
			agentList.Add ("Worker");
			agentList.Add ("Gorilla");
			agentList.Add ("Cop");
			agentList.Add ("Vampire");
			agentList.Add ("Athlete");
			agentList.Add ("Assassin");
			agentList.Add ("Comedian");
			agentList.Add ("Wrestler");
			agentList.Add ("Businessman");
			agentList.Add ("WerewolfB");
			agentList.Add ("Cannibal");
			agentList.Add ("Zombie");
			agentList.Add ("UpperCruster");
			agentList.Add ("Mafia");
			agentList.Add ("Cop2");
			agentList.Add ("Musician");
			agentList.Add ("Clerk");
			agentList.Add ("Firefighter");
			
			// The seed includes peopleCloned, which is then raised, so consecutive random clones
			// from one machine use different seeds; Random.Range excludes its upper bound, so
			// every one of the 33 names can be picked.
			Random.InitState (gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID + peopleCloned);
			agentString = agentList [Random.Range (0, agentList.Count)];
			peopleCloned++;
		}
		
		// The machine is passed as the spawn source and the causer as the cloning agent.
		Agent spawnedAgent = gc.spawnerMain.SpawnAgent (spawnPos, (PlayfieldObject)this, agentString, "CloneMachine", causerAgent);
		
		PlayAnim ("MachineOperate", causerAgent);
	}

	// damage functions
	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject (damagerObject, damageAmount);
		
		if (damageAmount >= damageThreshold) {
			DestroyMe (damagerObject);
		}
	}
	
	// item effect functions
	public override bool UseItemOnObject (InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Only non-quest items with a value above 0 qualify, and only if they are not marked
		// cantBeCloned, have no charges and are not of type WeaponProjectile or WeaponMelee;
		// anything else returns false so the use is declined.
		if (!item.questItem && item.itemValue > 0 && !item.cantBeCloned && item.itemType != "WeaponProjectile" && item.itemType != "WeaponMelee" && !item.hasCharges) {
			if (combineType == "Combine") {
				// The server checks the shared count, and clients check their local copy.
				if ((gc.serverPlayer && itemsCloned >= itemLimit) || (!gc.serverPlayer && itemsClonedClient >= itemLimit)) {
					interactingAgent.SayDialogue ("CloneMachineOut");
					gc.audioHandler.Play (this, "CantDo");
				} else {
					if (!interactingAgent.inventory.hasEmptySlotForItem (item)) {
						interactingAgent.inventory.PlayerFullResponse (interactingAgent);
						// Returning true marks the use as handled even though nothing was cloned.
						return true;
					} else {
						if (moneySuccess (determineMoneyCost (item, item.itemValue, "CloneMachineItem"))) {
							InvItem itemSetup = new InvItem ();
							itemSetup.invItemName = item.invItemName;
							// Armor clones copy the source's count, and every other item is cloned
							// as a single unit.
							if (item.isArmor || item.isArmorHead) {
								itemSetup.invItemCount = item.invItemCount;
							} else {
								itemSetup.invItemCount = 1;
							}

							// Contents and their identification carry over to the copy.
							itemSetup.contents = item.contents;
							itemSetup.identifiedContents = item.identifiedContents;
							
							itemSetup.ItemSetup (true);
							
							interactingAgent.inventory.AddItem (itemSetup);
							interactingAgent.SayDialogue ("CloneMachineItem");

							PlayAnim ("MachineOperate", interactingAgent);

							// Both counters rise locally, and a client also asks the server to
							// raise the shared count.
							itemsCloned++;
							itemsClonedClient++;
							if (!gc.serverPlayer) {
								interactingAgent.objectMult.ObjectAction (objectNetID, "IncreaseItemsCloned");
							}
						}
					}
				}
				// Any Combine use of an eligible item is reported as handled, whether it was
				// refused at the limit, left unpaid or cloned.
				return true;
			}
		}
		return false;
	}
}
