/*
 * A wall-mounted machine that refills projectile weapons for money and can be hacked to set a
 * reduced-price flag. Near use requires some WeaponProjectile in the inventory; the RefillGun
 * button then lets the player pick a weapon, and UseItemOnObject prices the refill from how much
 * ammo is missing. The far hack sets hacked through ReduceAmmoPrices on the server, and clients
 * forward it through ObjectAction. South-facing dispensers swap between two sprites every 0.2
 * seconds from ObjectUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AmmoDispenser : ObjectReal
{
	public bool doAnimate;
	public int animateSpriteID; // When this animation is active, it's always animateSpriteID and animateSpriteID2
	public int animateSpriteID2;
	/// <summary>
	/// Countdown and current frame for the two-sprite animation, kept per instance rather than in
	/// shared ora data.
	/// </summary>
	private float animationCountdown;
	private int animationFrame;

	// Variables
	public int hacked { get { return ora.objectInt1; } set { ora.objectInt1 = value; } }

	/// <summary>
	/// Called from Awake and RecycleAwake so pooled dispensers are set up the same way; hasUpdate
	/// and animates cover the animation in ObjectUpdate.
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
        animates = true;
        hasUpdate = true;
	}

    public override void RevertAllVars()
    {
        base.RevertAllVars();

        //Returned to initial values:
        hacked = 0;
		doAnimate = false;
		animateSpriteID = 0;
		animateSpriteID2 = 0;

		// Loose Ends
		GetComponent<Animator>().enabled = false;
		objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
    }

    protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    protected override void Start ()
	{
		base.Start();
		MinimapDisplay();
		StartCoroutine(SetAnimationFrames());
	}

	IEnumerator SetAnimationFrames()
	{
		// Checks once per frame until a direction has been assigned; only south-facing dispensers
		// animate, with both sprite IDs looked up by name.
		while (direction == string.Empty) { yield return null; }
		if (direction == "S")
		{
			doAnimate = true;
			animateSpriteID = spr.GetSpriteIdByName("AmmoDispenser");
			animateSpriteID2 = spr.GetSpriteIdByName("AmmoDispenser2");
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);

		if (!isBroken())
		{
			// Scans the inventory for any projectile weapon; without one the agent says it can't
			// use the dispenser and the interaction ends.
			bool foundWeaponProj = false;
			for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
			{
				if (interactingAgent.inventory.InvItemList[i].itemType == "WeaponProjectile")
				{
					foundWeaponProj = true;
					break;
				}
			}
			if (foundWeaponProj)
			{
				ShowObjectButtons();
			}
			else
			{
				interactingAgent.SayDialogue("CantUseAmmoDispenser");
				StopInteraction();
			}
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		
		if (!isBroken())
		{
			HackObject(agent);
		}
	}

	public override void FinishedOperating()
	{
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
			// The price-reduction hack is offered only while hacked is still 0.
			if (hacked == 0)
			{
				buttons.Add("ReduceAmmoPrices");
			}
			if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker" || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
		else
		{
			// Near use offers only RefillGun, with no price entry; the cost is worked out per
			// weapon in UseItemOnObject.
			buttons.Add("RefillGun");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);

		switch (buttonText)
		{
			case "RefillGun":
				// The interaction stays open so the player can choose which weapon to refill.
				ShowUseOn("RefillGun");
				break;
			case "ReduceAmmoPrices":
				gc.audioHandler.Play(interactingAgent, "Success");
				ReduceAmmoPrices(interactingAgent);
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

		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
				case "ReduceAmmoPrices":
					ReduceAmmoPrices(causerAgent);
					break;
			}
		}
		noMoreObjectActions = false;
	}

	public void ReduceAmmoPrices(Agent causerAgent)
	{
		if (gc.serverPlayer)
		{
			hacked = 1;

			// Same rule as the ATM: only Hacker super-ability users or HacksBlowUpObjects holders
			// can hack it again.
			if (!(causerAgent.oma.superSpecialAbility && causerAgent.agentName == "Hacker") && !causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				hackable = false;
			}
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "ReduceAmmoPrices");
		}
	}

	/// <summary>
	/// Refills the equipped weapon to maxAmmo for buttonPrice after refusing fists, non-projectile
	/// weapons and weapons that are already full.
	/// </summary>
	public void RefillGun(int buttonPrice)
	{
		InvItem w = interactingAgent.inventory.equippedWeapon;
		if (w.invItemName == "Fist" || w.itemType != "WeaponProjectile")
		{
			interactingAgent.SayDialogue("AmmoDispenserEquip");
			StopInteraction();
		}
		else if (w.invItemCount == w.maxAmmo)
		{
			interactingAgent.SayDialogue("AmmoDispenserFull");
			StopInteraction();
		}
		else
		{
			if (!moneySuccess(buttonPrice))
			{
				StopInteraction();
				return;
			}
			w.invItemCount = w.maxAmmo;
			interactingAgent.SayDialogue("AmmoDispenserFilled");
			StopInteraction();
		}
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Any projectile weapon without noRefills is handled here (returns true); anything else
		// returns false.
		if (item.itemType == "WeaponProjectile" && !item.noRefills)
		{
			if (combineType == "Combine")
			{
				// fillLeft is the value of the ammo still loaded, e.g. itemValue 100, maxAmmo 10,
				// 4 rounds gives 40, so cost is priced on the missing 60, and both costs are
				// clamped to 0..9999.
				float fillLeft = ((float)item.invItemCount / (float)item.maxAmmo) * item.itemValue;

				int cost = Mathf.Clamp(determineMoneyCost((int)(item.itemValue - fillLeft), "AmmoDispenser"), 0, 9999);
				int costToFull = Mathf.Clamp(determineMoneyCost((int)item.itemValue, "AmmoDispenser"), 0, 9999);
				// The cheapest refill is one round's share of the full price, rounded up; a full
				// cost of 100 with 10 rounds makes 10.
				int minCostForOneAmmo = (int)Mathf.Ceil((float)costToFull / (float)item.maxAmmo);
				// With less money than the full cost, only the affordable part of the ammo is refilled
				if (item.invItemCount == item.maxAmmo)
				{
					interactingAgent.SayDialogue("AmmoDispenserFull");
					gc.audioHandler.Play(this, "CantDo");
				}
				else if (interactingAgent.inventory.money.invItemCount < cost && interactingAgent.inventory.money.invItemCount >= minCostForOneAmmo) // Allow to give everything I've got if I have less than the cost but enough for one ammo
				{
					// With 35 money against a cost of 60 and a full cost of 100, the ratio is
					// 0.35, so (int)(3.5) = 3 rounds are added (4 becomes 7) and all 35 money is
					// spent.
					float moneyDividedByCost = (float)interactingAgent.inventory.money.invItemCount / (float)costToFull;
					item.invItemCount += (int)(moneyDividedByCost * item.maxAmmo);
					if (item.invItemCount > item.maxAmmo)
					{
						item.invItemCount = item.maxAmmo;
					}
					moneySuccess(interactingAgent.inventory.money.invItemCount); // Trigger Notification of Money Spent
				}
				else
				{
					// Charges the same missing-ammo cost as cost above; a failed charge still
					// returns true, because the weapon counts as handled.
					if (!moneySuccess(Mathf.Clamp(determineMoneyCost((int)(item.itemValue - fillLeft), "AmmoDispenser"), 0, 9999)))
					{
						return true; // First check if affordable, if so, fully reload
					}
					item.invItemCount = item.maxAmmo;
					interactingAgent.SayDialogue("AmmoDispenserFilled");
					PlayAnim("MachineOperate", interactingAgent);
				}
			}

			return true;
		}

		return false;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		// A single hit of at least damageThreshold (30) destroys the dispenser.
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
			return;

		}
	}

	public void AnimationSequence()
	{
		// Frames only advance while the dispenser is active, in its original spot, has a shadow,
		// is on camera and isn't being destroyed.
		if (!destroying && activeObject && !notInOriginalLocation && spawnedShadow && onCamera)
		{
			animationCountdown -= Time.deltaTime;
			if (animationCountdown <= 0.0f)
			{
				// When the dispenser isn't functional, every tick shows the first sprite, so the
				// animation stops.
				if (animationFrame == 0 && functional)
				{
					ChangeSpriteByID(animateSpriteID2);
					animationFrame = 1;
				}
				else
				{
					ChangeSpriteByID(animateSpriteID);
					animationFrame = 0;
				}
				animationCountdown = 0.2f;
			}
		}
	}

	public override void ObjectUpdate()
    {
		if (doAnimate)
		{
			AnimationSequence();
		}
	}
}
