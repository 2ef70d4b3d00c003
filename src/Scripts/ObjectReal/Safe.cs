/*
 * A lockable treasure chest that opens through a safe combination, a cracking tool or buster after
 * a timed operation, a remote hack, or damage. While it is locked, Interact shows the buttons
 * built by DetermineButtons; once it is unlocked, Interact opens the chest and grants the treasure
 * bonus. PressedButton and UseItemOnObject either unlock at once or start the Operating coroutine,
 * and FinishedOperating completes the unlock when that timer ends. Every route passes through
 * UnlockSafe, which clears the lock and hackability and, on a client, forwards "Unlock" so that
 * ObjectAction repeats the unlock on the other side.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using System.Linq;
using UnityEngine.SceneManagement;

public class Safe : ObjectReal
{
    /// <summary>
    /// Backed by ora.bool1 rather than a field of its own, so both SetVars and RevertAllVars must
    /// reset it to true for a fresh or recycled safe to start locked.
    /// </summary>
    public bool locked
    {
        get
        {
            return this.ora.bool1;
        }
        set
        {
            this.ora.bool1 = value;
        }
    }

    public Agent distributedKey;

	/// <summary>
	/// Called from both Awake and RecycleAwake, so a pooled safe gets the same settings as a new
	/// one. With damageAccumulates false and damageThreshold 100, only a single hit of 100 or more
	/// counts in DamagedObject.
	/// </summary>
	public void SetVars()
	{
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountN = 0.36f;
        chestMoneyTier = 3;
        distributedKey = null;
        chestReal = true;
        fireProof = true;
        damageAccumulates = false;
        cantMakeFollowersAttack = true;
        damageThreshold = 100;
        chestType = "Treasure";
        hackable = true;
        customShadow = true;
        electronic = true;

        locked = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        locked = true;
        distributedKey = null;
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

    protected override void Start()
    {
        base.Start();
        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if (locked)
        {
            ShowObjectButtons();
        }
        else
        {
            ShowChest();
            TreasureBonus(interactingAgent);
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

    /// <summary>
    /// Any call here unlocks the safe, whether or not it was still functional, so disabling it also
    /// opens it.
    /// </summary>
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if (functional)
        {
            this.functional = false;
        }
        UnlockSafe();
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();

        // Buttons for distance interaction
        if (interactingAgent.interactionHelper.interactingFar)
        {
            buttons.Add("HackSafe");
        }
        else
        {
            // Close-range options are tried in a fixed order: combination, then cracking tool,
            // then buster. A later tool is offered only if no earlier option was found, so a
            // player holding both tools sees only the cracking tool.
            bool foundSafeKey = false;
            foreach (InvItem i in interactingAgent.inventory.InvItemList)
            {
                // The combination must list this safe's startingChunk among its chunks. Each
                // matching item in the inventory adds its own button.
                if (i.invItemName == "SafeCombination" && i.chunks.Contains(startingChunk))
                {
                    buttons.Add("UseSafeCombination");
                    buttonsExtra.Add("");
                    foundSafeKey = true;
                }
            }

            // Safe cracker items
            if (!foundSafeKey)
            {
                if (interactingAgent.inventory.HasItem("SafeCrackingTool"))
                {
                    buttons.Add("UseSafeCrackingTool");
                    buttonsExtra.Add("");
                    foundSafeKey = true;
                }
            }


            if (!foundSafeKey)
            {
                if (interactingAgent.inventory.HasItem("SafeBuster"))
                {
                    buttons.Add("UseSafeBuster");
                    // Shows how many busters remain, e.g. " (3)", because using one can consume
                    // it.
                    buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("SafeBuster").invItemCount + ")");
                    foundSafeKey = true;
                }
            }

            // What should the agent say if he can't open the safe?
            if (!foundSafeKey)
            {
                // The complaint is spoken only when nothing can open the safe and it is still
                // locked. An unlocked safe stays silent.
                if (locked)
                {
                    interactingAgent.SayDialogue("CantOpenSafe");
                }
            }
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);

        switch (buttonText)
        {
            // Opens the use-on selector. The chosen item is then handled by UseItemOnObject.
            case "Unlock":
                ShowUseOn("Unlock");
                break;
            case "UseSafeCombination":
                UnlockSafe();
                ShowChest();
                TreasureBonus(interactingAgent);
                break;
            case "UseSafeCrackingTool":
                // Both tools take a 2-second "Unlocking" operation. The unlock itself happens in
                // FinishedOperating, not here.
                StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("SafeCrackingTool"), 2f, true, "Unlocking"));
                break;
            case "UseSafeBuster":
                StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("SafeBuster"), 2f, true, "Unlocking"));
                break;
            // A remote hack unlocks the safe but does not open the chest or give a treasure bonus.
            // The player must still walk up and Interact.
            case "HackSafe":
                gc.audioHandler.Play(interactingAgent, "Success");
                UnlockSafe();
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
                case "Unlock":
                    UnlockSafe();
                    break;
            }
        }
        // The flag is cleared after every call, so a suppression set before the call only blocks
        // that one action.
        noMoreObjectActions = false;
    }

    /// <summary>
    /// Shared unlock step for every route. Clearing hackable removes the remote hack option once
    /// the safe is open. A client sends "Unlock" to the server, which runs this method again
    /// through ObjectAction.
    /// </summary>
    public void UnlockSafe()
    {
        DestroyKeyItem("SafeCombination");
        this.locked = false;
        hackable = false;
        if (!gc.serverPlayer)
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "Unlock");
        }
    }

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        // Unlike the button path, this route checks the item's specificChunk, not its chunks list.
        // Returning true tells the caller the item applies even when combineType is not "Combine"
        // and nothing happens.
        if (item.invItemName == "SafeCombination" && item.specificChunk == startingChunk)
        {
            if (combineType == "Combine")
            {
                // The combination is used up through playerInvDatabase before unlocking.
                // UnlockSafe also calls DestroyKeyItem on "SafeCombination".
                playerInvDatabase.SubtractFromItemCount(item, 1);
                UnlockSafe();
                ShowChest();
                TreasureBonus(interactingAgent);
            }
            return true;
        }
        else if (item.invItemName == "SafeBuster")
        {
            if (combineType == "Combine")
            {
                StartCoroutine(Operating(interactingAgent, item, 2f, true, "Unlocking"));
            }
            return true;
        }
        else if (item.invItemName == "SafeCrackingTool")
        {
            if (combineType == "Combine")
            {
                StartCoroutine(Operating(interactingAgent, item, 2f, true, "Unlocking"));
            }
            return true;
        }
        return false;
    }

    public override bool playerHasUsableItem(InvItem myItem)
    {
        // An item counts as usable only while the safe is locked, the item is flagged
        // canBeUsedOnSafe, and one of its chunks equals this safe's startingChunk.
        if (locked && myItem.canBeUsedOnSafe)
        {
            for (int i = 0; i < myItem.chunks.Count; i++)
            {
                if (myItem.chunks[i] == startingChunk)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public override void FinishedOperating()
    {
        // A far interaction ends by showing the buttons again instead of unlocking.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
        else
        {

            switch (operatingItem.invItemName)
            {

                case "SafeBuster":
                    bool subtractItem = true;
                    // The stronger trait is checked first and wins. It gives an 80 base chance,
                    // while the weaker trait gives 40, and both pass through DetermineLuck. If the
                    // roll succeeds, the buster is kept.
                    if (operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract2"))
                    {
                        if (gc.percentChance(operatingAgent.DetermineLuck(80, "ThiefToolsMayNotSubtract", true)))
                        {
                            subtractItem = false;
                        }
                    }
                    else if (operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract"))
                    {
                        if (gc.percentChance(operatingAgent.DetermineLuck(40, "ThiefToolsMayNotSubtract", true)))
                        {
                            subtractItem = false;
                        }
                    }

                    if (subtractItem)
                    {
                        operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
                    }

                    UnlockSafe();
                    ShowChest();
                    TreasureBonus(interactingAgent);
                    operatingAgent.skillPoints.AddPoints("UnlockSafePoints");
                    break;
                // The cracking tool is never subtracted here, so it can be used on many safes.
                case "SafeCrackingTool":
                    UnlockSafe();
                    ShowChest();
                    TreasureBonus(interactingAgent);
                    operatingAgent.skillPoints.AddPoints("UnlockSafePoints");
                    break;
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // Damage only counts when a single hit meets the threshold. For example, a 60 hit does
        // nothing here, while a 120 hit destroys the safe, removes its combination and gives the
        // treasure bonus to lastHitByAgent.
        if (damageAmount >= damageThreshold)
        {
            DestroyKeyItem("SafeCombination");
            DestroyMe(damagerObject);
            TreasureBonus(this.lastHitByAgent);
        }
    }
}
