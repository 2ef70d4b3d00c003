/*
 * Sets up a wall switch that is flipped by interacting with it, by an "Item"-tagged object
 * colliding with it, or by damage. Clients only forward the flip to the server through objectMult,
 * and the server does the real work: it marks quest use, credits ownership, disables the switch
 * and swaps its sprite. Once per chunk, the server makes a seeded roll on whether that chunk's
 * switches are countdown switches. Flipping the first countdown switch starts a shared timer on
 * every other unflipped switch in the same chunk. When a timer runs out, that switch counts as a
 * failed use. switchOn and countdownSwitch live in ora.bool1 and ora.bool2, not in plain fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System;

public class SwitchBasic : ObjectReal
{
    /// <summary>
    /// Reads and writes ora.bool1; RevertAllVars clears it through this property.
    /// </summary>
    public bool switchOn {
        get { return ora.bool1; }
        set { ora.bool1 = value; }
    }

    public bool countdownSwitch {
        get { return ora.bool2; }
        set { ora.bool2 = value; }
    }

    /// <summary>
    /// countdownSwitchToggled is set by StartCountdown so that no switch is started twice.
    /// setCountdown marks that this chunk's countdown roll has already been applied to this switch.
    /// </summary>
    public bool countdownSwitchToggled;
    public bool setCountdown;

    public void SetVars()
    {
        damageThreshold = 30;
        usable = true;
        customShadow = true;
        animates = true;
        pickUppable = false;
        fireProof = true;
        attractAutoAim = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        switchOn = false;
        countdownSwitch = false;
        countdownSwitchToggled = false;
        setCountdown = false;
        // Stops any repeating Countdown still scheduled from before the object was recycled.
        CancelInvoke();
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
        // The quest-removal check is skipped in Tutorial and HomeBase levels.
        if (gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
            StartCoroutine(RemoveUseObjectIfNoQuest());
        if (gc.serverPlayer)
            StartCoroutine(DecideCountdown());
        StartCoroutine(WaitForQuest());
    }

    private IEnumerator DecideCountdown()
    {
        while (!gc.loadLevel.startedSetupMore)
            yield return null;

        // Whichever switch in a chunk gets here first decides for the whole chunk. It writes
        // setCountdown and the result into every SwitchBasic with the same startingChunk, itself
        // included, so the later switches skip this block.
        if (!setCountdown)
        {
            // Seeding with the level seed, the endless level number and this objectRealID makes
            // the 33% roll repeat for the same level and the same switch.
            UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
            if (gc.percentChance(33))
                countdownSwitch = true;
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                ObjectReal ora = gc.objectRealList[i];
                if (ora.objectName == "SwitchBasic" && ora.startingChunk == startingChunk)
                {
                    SwitchBasic sbSwitch = (SwitchBasic)ora;
                    sbSwitch.setCountdown = true;
                    sbSwitch.countdownSwitch = countdownSwitch;
                    if (countdownSwitch == true)
                        sbSwitch.SetObjectSprite("SwitchBasic2");
                }
            }
        }
    }

    private IEnumerator WaitForQuest()
    {
        // Waits until a quest claims this switch, or until it is destroyed or deactivated. Only a
        // quest-assigned countdown switch changes the quest's target sprite.
        while (useForQuest == null && (destroyed == false && go.activeSelf))
            yield return null;
        if (useForQuest != null && countdownSwitch == true)
            useForQuest.targetObjectSprite = gr.objectDic["SwitchBasic2"];
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Credits the interacting agent before the toggle so that quest use and OwnCheck go to
        // them. The interaction then ends at once.
        lastHitByAgent = interactingAgent;
        ToggleSwitch();
        StopInteraction();
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        // When noMoreObjectActions is set, this one call is skipped, and the flag is cleared
        // afterwards for the next call.
        if (noMoreObjectActions == false)
        {
            switch (myAction)
            {
                case "ToggleSwitch":
                    ToggleSwitch();
                    break;
                case "TurnOffAttractAutoAim":
                    attractAutoAim = false;
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        // The owner of the colliding item becomes the agent who flipped the switch.
        if (collidingObject.CompareTag("Item"))
        {
            lastHitByAgent = collidingObject.GetComponent<Item>().owner;
            ToggleSwitch();
        }
    }

    /// <summary>
    /// Runs only when no agent is recorded yet. It starts from gc.playerAgent and then takes the
    /// nearest player that is neither a ghost nor dead. If no player qualifies, gc.playerAgent
    /// stays credited.
    /// </summary>
    public void determineCloserAgent()
    {
        if (lastHitByAgent == null)
        {
            float closestDist = 100000;
            lastHitByAgent = gc.playerAgent;
            for(int i = 0; i < gc.playerAgentList.Count; i++)
            {
                float dist = Vector2.Distance(gc.playerAgentList[i].tr.position, tr.position);
                if(dist < closestDist && !gc.playerAgentList[i].ghost && !gc.playerAgentList[i].dead)
                {
                    closestDist = dist;
                    lastHitByAgent = gc.playerAgentList[i];
                }
            }
        }
    }

    public void ToggleSwitch()
    {
        // Only a switch that is still off does anything. Aim assist is dropped on every peer, and
        // the server also tells the other peers to drop it.
        attractAutoAim = false;
        if (switchOn == false)
        {
            if (gc.serverPlayer)
            {
                switchOn = true;
                if(gc.multiplayerMode)
                    gc.playerAgent.objectMult.ObjectAction(objectNetID, "TurnOffAttractAutoAim");

                // A flip caused by damage can arrive with no agent recorded, so one is picked here
                // before quest use and ownership are credited.
                determineCloserAgent();

                UseObjectForQuest(lastHitByAgent);
                interactable = false;
                objectSprite.SetHighlight("Off");
                DestroyLightReal();
                gc.OwnCheck(lastHitByAgent, go, "Normal", 0);
                if (destroyed == false || destroying) { 
                    if (countdownSwitch == true)
                        SetObjectSprite("SwitchBasic2Off");
                    else
                        SetObjectSprite("SwitchBasicOff");
                    gc.audioHandler.Play(this, "ClickButton");
                }
                if (countdownSwitch == true)
                {
                    // Only a switch not already running a timer starts the others. The loop skips
                    // this switch because its switchOn is already true, and it also skips
                    // destroyed switches and those already counting down.
                    if (countdownSwitchToggled == false)
                    {
                        gc.spawnerMain.SpawnStatusText(this, "Countdown", "SwitchCountdownStart", "Interface");
                        for (int i = 0; i < gc.objectRealList.Count; i++)
                        {
                            ObjectReal ora = gc.objectRealList[i];
                            if (ora.objectName == "SwitchBasic" && ora.startingChunk == startingChunk && !ora.destroyed && !ora.destroying)
                            {
                                SwitchBasic sbSwitch = (SwitchBasic)ora;
                                if (sbSwitch.countdownSwitchToggled == false && sbSwitch.switchOn == false)
                                {
                                    sbSwitch.StartCountdown();
                                }
                            }
                        }
                    }
                    // If another switch had already started this switch's timer, flipping it in
                    // time stops that timer, so it never fails.
                    CancelInvoke();
                }
            }
            else
            {
                // A client only hides the highlight and disables the switch locally; the real
                // toggle comes back from the server as the "ToggleSwitch" action.
                objectSprite.SetHighlight("Off");
                interactable = false;
                interactingAgent.objectMult.ObjectAction(objectNetID, "ToggleSwitch");
            }
        }
    }

    public void StartCountdown() //This is always called by the server
    {
        // Truncates timer to whole seconds (12.7 gives 12). Zero or a negative value falls back to
        // 20. Countdown then runs about every second, starting almost at once.
        timeCountdownClock = (int)timer;
        if (timeCountdownClock <= 0)
        {
            timer = 20;
            timeCountdownClock = 20;
        }
        countdownSwitchToggled = true;
        InvokeRepeating("Countdown", 0.01f, 1);
    }

    public void Countdown()
    {
        // During a cinematic a tick is skipped entirely, so the clock does not count down.
        if (gc.cinematic == false)
        {
            string statusText = "" + timeCountdownClock;
            // Starting from 20, the ticks show "20" down to "1", and the clock reaches 0. The next
            // tick shows nothing and drops the clock to -1. That tick ends the timer and marks the
            // failure, about 20 seconds after the start.
            if (timeCountdownClock > 0)
            {
                if(destroyed == false && destroying == false)
                {
                     gc.spawnerMain.SpawnStatusText(this, "Countdown", statusText);
                }
            }
            timeCountdownClock -= 1;
            if (timeCountdownClock == -1 || destroyed)
                CancelInvoke();
            // The failure applies only in a fully loaded level that is not transitioning. The
            // switch is then turned on and disabled as if used, but failedUseObject is set.
            if (timeCountdownClock == -1 && gc.loadComplete == true && gc.levelTransitioning == false)
            {
                failedUseObject = true;
                interactable = false;
                objectSprite.SetHighlight("Off");
                switchOn = true;
                DestroyLightReal();
                if (destroyed == false || destroying)
                    SetObjectSprite("SwitchBasic2Off");
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Any damage flips the switch, even damage below the threshold. Damage at or above the
        // threshold also destroys it.
        ToggleSwitch();
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }
}
