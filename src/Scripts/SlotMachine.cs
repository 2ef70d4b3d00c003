/*
 * Slot machine with a level-wide play limit and a win bonus that hacking can add. Near interaction
 * offers bets of 5, 20 and 50, and far interaction can raise the odds once or explode the machine.
 * numPlays and numPlaysPossible are static, so every SlotMachine shares one count; once it reaches
 * the limit, all slot machines stop working unless NoLimits is active. Clients forward
 * IncreaseNumPlays, IncreaseSlotMachineOdds and MakeAllMachinesNonFunctional to the server through
 * ObjectAction, and the server runs the logic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System;

public class SlotMachine : ObjectReal
{
    /// <summary>
    /// Shared by all instances. Every Start and RevertAllVars resets numPlays to 0, so spawning
    /// another machine clears the plays counted so far.
    /// </summary>
    static int numPlays = 0;
    static int numPlaysPossible;

    public SlotMachine()
    {
    }

    /// <summary>
    /// Bonus added to the base 48 percent win chance: 0 until hacked, 15 afterwards.
    /// </summary>
    public int advantage
    {
        get { return ora.objectInt1; }
        set { ora.objectInt1 = value; }
    }

    public void SetVars()
    {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        damageThreshold = 30;
        hackable = true;
        pickUppable = true;
        customShadow = true;
        electronic = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        numPlays = 0;
        numPlaysPossible = 0;
        advantage = 0;
        gameObject.GetComponent<Animator>().enabled = false;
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

    protected override void Start()
    {
        base.Start();
        numPlays = 0;
        StartCoroutine(StartLate());
    }

    IEnumerator StartLate()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }

        // Seeding with the level seed plus the level number gives the same limit for the same seed
        // and level. Range(7, 11) on ints excludes 11, so the limit is 7 to 10 plays. This reseeds
        // Unity's shared random state.
        UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless);
        numPlaysPossible = UnityEngine.Random.Range(7, 11);
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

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
            HackObject(agent);
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);

        // The functional check removes the light only on the first disable.
        if (functional)
        {
            functional = false;
            DestroyLightReal();
        }
    }

    public override void FinishedOperating()
    {
        // After a far operation finishes, the buttons are shown again so the far options stay
        // available.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();

        // Odds can only be raised while advantage is 0. HackExplode appears for a Hacker with the
        // special ability, or for any agent with HacksBlowUpObjects.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            if (advantage == 0)
            {
                buttons.Add("IncreaseSlotMachineOdds");
            }

            if (interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker" || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
            {
                buttons.Add("HackExplode");
            }
        }

        else
        {
            // buttons and buttonPrices are filled in parallel, so each bet's price sits at the
            // same index as its button.
            buttons.Add("Play5");
            buttonPrices.Add(5);

            buttons.Add("Play20");
            buttonPrices.Add(20);

            buttons.Add("Play50");
            buttonPrices.Add(50);
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "Play5":
                Gamble(5);
                break;

            case "Play20":
                Gamble(20);
                break;

            case "Play50":
                Gamble(50);
                break;

            case "IncreaseSlotMachineOdds":
                gc.audioHandler.Play(interactingAgent, "Success");
                IncreaseSlotMachineOdds(interactingAgent);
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
                case "IncreaseSlotMachineOdds":
                    IncreaseSlotMachineOdds(causerAgent);
                    break;

                case "MakeAllMachinesNonFunctional":
                    MakeAllMachinesNonFunctional();
                    break;

                case "IncreaseNumPlays":
                    IncreaseNumPlays();
                    break;
            }
        }

        noMoreObjectActions = false;
    }

    public void IncreaseSlotMachineOdds(Agent causerAgent)
    {
        if (gc.serverPlayer)
        {
            advantage = 15;

            // After raising the odds the machine stops being hackable, except for agents who can
            // still pick HackExplode.
            if (!causerAgent.oma.superSpecialAbility || causerAgent.agentName != "Hacker")
            {
                if (!causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
                {
                    hackable = false;
                }
            }
        }

        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseSlotMachineOdds");
        }
    }

    public void IncreaseNumPlays()
    {
        if (gc.serverPlayer)
        {
            // Only the server's static counter increases; for example, with a limit of 8, the 8th
            // play on any machine disables them all.
            numPlays++;

            if (numPlays >= numPlaysPossible && !gc.challenges.Contains("NoLimits"))
            {
                MakeAllMachinesNonFunctional();
            }
        }

        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseNumPlays");
        }
    }

    public void MakeAllMachinesNonFunctional()
    {
        if (gc.serverPlayer)
        {
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                ObjectReal realObject = gc.objectRealList[i];

                // Matches by objectName, so every slot machine in the list is disabled, including
                // this one.
                if (realObject.objectName == "SlotMachine")
                {
                    realObject.MakeNonFunctional(null);
                }
            }
        }

        else
        {
            // The client disables its own copy at once, then asks the server to disable all
            // machines.
            functional = false;
            interactingAgent.objectMult.ObjectAction(objectNetID, "MakeAllMachinesNonFunctional");
        }
    }

    public void Gamble(int gambleAmt)
    {
        // moneySuccess decides whether the bet goes ahead; on failure the interaction just ends.
        if (!moneySuccess(gambleAmt))
        {
            StopInteraction();
        }

        else
        {
            IncreaseNumPlays();
            // The bet goes into the machine's money, and a win pays the agent twice the bet out of
            // it. For example, betting 20 adds 20 to the machine and a win pays 40.
            objectInvDatabase.money.invItemCount += gambleAmt;
            // The chance starts at 48, becomes 63 after a hack and is capped at 72 before
            // DetermineLuck adjusts it; percentChance then rolls against the result.
            int amount = 48;
            amount += advantage;

            if (amount > 72)
            {
                amount = 72;
            }

            amount = interactingAgent.DetermineLuck(amount, "SlotMachine", true);
            bool success = gc.percentChance(amount);

            if (success)
            {
                interactingAgent.inventory.AddItem("Money", (gambleAmt * 2));
                objectInvDatabase.SubtractFromItemCount(objectInvDatabase.money, (gambleAmt * 2));
                interactingAgent.SayDialogue("SlotMachineWon");
                PlayAnim("MachineOperate", interactingAgent);
                gc.audioHandler.Play(this, "Win");
                StopInteraction();
            }

            else
            {
                interactingAgent.SayDialogue("SlotMachineLost");
                gc.audioHandler.Play(this, "Fail");
                StopInteraction();
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
