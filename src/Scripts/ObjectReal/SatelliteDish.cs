/*
 * A satellite dish that can be adjusted, either by a far hack or by a 2-second wrench operation
 * costing 30 wrench uses. Once adjusted, a broadcast spawns an alien beside it, and a happy
 * broadcast makes agents in and around its chunk Friendly toward players and employed agents. The
 * three state flags are stored in ora.bool1 to bool3. Each action runs for real only when
 * gc.serverPlayer is set. Otherwise it is forwarded through objectMult.ObjectAction, and the
 * server's ObjectAction dispatches it back to the same method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class SatelliteDish : ObjectReal
{
    /// <summary>
    /// Backed by ora.bool1. Once true, the adjust buttons are no longer offered and
    /// SatelliteBroadcast will spawn the alien.
    /// </summary>
    public bool adjustedSatellite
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

    public bool broadcasted
    {
        get
        {
            return this.ora.bool2;
        }
        set
        {
            this.ora.bool2 = value;
        }
    }

    public bool broadcastedHappy
    {
        get
        {
            return this.ora.bool3;
        }
        set
        {
            this.ora.bool3 = value;
        }
    }

    private bool mustSpawnExplosionOnClients;

    /// <summary>
    /// Holds distinct, nonzero chunk IDs collected by AddAffectedChunk for the happy broadcast. It
    /// is reset only in RevertAllVars, not between broadcasts.
    /// </summary>
    private List<int> chunksAffected = new List<int>();

	public void SetVars()
	{
        // A single hit of 30 or more destroys the dish in DamagedObject.
        damageThreshold = 30;
        customShadow = true;
        fireProof = true;
        electronic = true;
        dontDestroyImmediateOnClient = true;
        interactable = true;
        aimAtObject = true;
        hackable = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        chunksAffected = new List<int>();
        mustSpawnExplosionOnClients = false;

        adjustedSatellite = false;
        broadcasted = false;
        broadcastedHappy = false;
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
        // Raises the sprite and reshapes the collider into a wide, short box (0.96 by 0.32) just
        // above the origin.
        spr.transform.localPosition = new Vector3(0, 0.16f, 0);
        this.objectCollider.offset = new Vector2(0, 0.04f);
        this.objectCollider.size = new Vector2(0.96f, 0.32f);
        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        ShowObjectButtons();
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
        if (functional)
        {
            this.functional = false;
            DestroyLightReal();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();

        // Buttons for distance interaction
        if (interactingAgent.interactionHelper.interactingFar)
        {
            // From a distance, adjusting is offered only until it has been done. Exploding by hack
            // is offered to a Hacker using the super special ability, or to any agent with the
            // HacksBlowUpObjects trait.
            if (!adjustedSatellite)
            {
                buttons.Add("AdjustSatellite");
            }
            if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
            {
                buttons.Add("HackExplode");
            }
        }
        else if (interactingAgent.inventory.HasItem("Wrench") && !adjustedSatellite)
        {
            // The wrench button is withheld while startedFlashing is set. The extra text shows the
            // wrench count and the 30 uses this operation costs.
            if (!startedFlashing)
            {
                buttons.Add("UseWrenchToAdjustSatellite");
                buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("Wrench").invItemCount + ") -30");
            }
        }
        else
        {
            // Reached when the agent has no wrench or the dish is already adjusted.
            interactingAgent.SayDialogue("CantOperateSatelliteDish");
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "AdjustSatellite":
                AdjustSatellite(interactingAgent);
                StopInteraction();
                break;
            case "UseWrenchToAdjustSatellite":
                // Starts a 2-second "Tampering" operation. The adjustment happens in
                // FinishedOperating.
                StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("Wrench") as InvItem, 2f, true, "Tampering"));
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
                // These cases are reached on the server when a client forwards an action. Each
                // method then takes its server branch.
                case "UseWrenchToAdjustSatellite":
                    UseWrenchToAdjustSatellite();
                    break;
                case "AdjustSatellite":
                    AdjustSatellite(causerAgent);
                    break;
                case "SatelliteBroadcast":
                    SatelliteBroadcast();
                    break;
                case "SatelliteBroadcastHappy":
                    SatelliteBroadcastHappy();
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    public override void FinishedOperating()
    {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
        else
        {

            switch (operatingItem.invItemName)
            {
                // After the wrench work, the interaction ends instead of showing buttons again.
                case "Wrench":
                    UseWrenchToAdjustSatellite();
                    StopInteraction();
                    break;
            }
        }
    }

    public void UseWrenchToAdjustSatellite()
    {
        // On the server, this adjusts the dish, takes 30 from the wrench count and awards skill
        // points. A client only refreshes its item-use check and forwards the action, leaving the
        // server to do the work.
        if (gc.serverPlayer)
        {
            AdjustSatellite(interactingAgent);
            interactingAgent.inventory.SubtractFromItemCount(interactingAgent.inventory.FindItem("Wrench"), 30);
            interactingAgent.skillPoints.AddPoints("TamperSatelliteDishPoints");
            gc.playerAgent.SetCheckUseWithItemsAgain(this);
        }
        else
        {
            gc.playerAgent.SetCheckUseWithItemsAgain(this);
            interactingAgent.objectMult.ObjectAction(objectNetID, "UseWrenchToAdjustSatellite");
        }
    }

    public void AdjustSatellite(Agent causerAgent)
    {
        if (gc.serverPlayer)
        {
            gc.audioHandler.Play(this, "SatelliteAdjust");
            adjustedSatellite = true;
            // Hackability is kept only for a super-ability Hacker or an agent with
            // HacksBlowUpObjects, so those agents can still hack the dish afterwards. Everyone
            // else loses the hack option, and interactable is cleared for all.
            if (!causerAgent.oma.superSpecialAbility || !(causerAgent.agentName == "Hacker"))
            {
                if (!causerAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
                {
                    hackable = false;
                }
            }
            this.interactable = false;
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "AdjustSatellite");
        }
    }

    public void SatelliteBroadcast()
    {
        if (gc.serverPlayer)
        {
            // The alien spawns only if the dish was adjusted, but broadcasted is set and the sound
            // plays either way.
            if (adjustedSatellite)
            {
                // Checks the tiles 0.64 away below, above, right and left, in that order, and uses
                // the first one with wallMaterial 0. For a dish at (10, 10), (10, 9.36) is tried
                // first.
                Vector3 spawnAtPosition = Vector3.zero;
                Vector3 less = new Vector3(tr.position.x, tr.position.y - 0.64f, tr.position.z);
                Vector3 more = new Vector3(tr.position.x, tr.position.y + 0.64f, tr.position.z);
                Vector3 right = new Vector3(tr.position.x + 0.64f, tr.position.y, tr.position.z);
                Vector3 left = new Vector3(tr.position.x - 0.64f, tr.position.y, tr.position.z);

                TileData lessTile = gc.tileInfo.GetTileData(less);
                TileData moreTile = gc.tileInfo.GetTileData(more);
                TileData rightTile = gc.tileInfo.GetTileData(right);
                TileData leftTile = gc.tileInfo.GetTileData(left);

                if (lessTile.wallMaterial == 0)
                {
                    spawnAtPosition = less;
                }
                else if (moreTile.wallMaterial == 0)
                {
                    spawnAtPosition = more;
                }
                else if (rightTile.wallMaterial == 0)
                {
                    spawnAtPosition = right;
                }
                else if (leftTile.wallMaterial == 0)
                {
                    spawnAtPosition = left;
                }
                gc.spawnerMain.SpawnAgent(spawnAtPosition, this, "Alien", "SatelliteDish", null);
                gc.unlocks.DoUnlockEarly("FoundAlien", "Extra");
                if (gc.multiplayerMode)
                {
                    gc.playerAgent.objectMult.CallRpcUnlockAllEarly("FoundAlien", "Extra");
                }
            }
            broadcasted = true;
            gc.audioHandler.Play(this, "SatelliteBroadcast");
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "SatelliteBroadcast");
            // The client sets the flag locally as soon as it forwards the action, without waiting
            // for the server.
            broadcasted = true;
        }
    }

    public void SatelliteBroadcastHappy()
    {
        if (gc.serverPlayer)
        {
            // Samples 13 points: the dish's own position, the four diagonal corners 15.36 away on
            // both axes, and eight points 15.36 away on one axis and 8 on the other. Each point
            // adds its chunk, so the nearby chunks around the dish are covered without duplicates.
            float distFromSatellite = 15.36f;
            AddAffectedChunk(new Vector2(tr.position.x, tr.position.y));
            AddAffectedChunk(new Vector2(tr.position.x + distFromSatellite, tr.position.y + distFromSatellite));
            AddAffectedChunk(new Vector2(tr.position.x + distFromSatellite, tr.position.y - distFromSatellite));
            AddAffectedChunk(new Vector2(tr.position.x - distFromSatellite, tr.position.y + distFromSatellite));
            AddAffectedChunk(new Vector2(tr.position.x - distFromSatellite, tr.position.y - distFromSatellite));
            AddAffectedChunk(new Vector2(tr.position.x + distFromSatellite, tr.position.y + 8f));
            AddAffectedChunk(new Vector2(tr.position.x + distFromSatellite, tr.position.y - 8f));
            AddAffectedChunk(new Vector2(tr.position.x - distFromSatellite, tr.position.y + 8f));
            AddAffectedChunk(new Vector2(tr.position.x - distFromSatellite, tr.position.y - 8f));
            AddAffectedChunk(new Vector2(tr.position.x + 8f, tr.position.y + distFromSatellite));
            AddAffectedChunk(new Vector2(tr.position.x - 8f, tr.position.y + distFromSatellite));
            AddAffectedChunk(new Vector2(tr.position.x + 8f, tr.position.y - distFromSatellite));
            AddAffectedChunk(new Vector2(tr.position.x - 8f, tr.position.y - distFromSatellite));

            // Every agent whose startingChunk is one of the collected chunks is made happy. Its
            // cost grows with chunks times agents.
            for (int i = 0; i < chunksAffected.Count; i++)
            {
                List<Agent> agentList = gc.agentList;
                for (int j = 0; j < agentList.Count; j++)
                {
                    Agent myAgent = agentList[j];
                    if (myAgent.startingChunk == chunksAffected[i])
                    {
                        MakeAgentHappy(myAgent);
                    }
                }
            }

            for (int i = 0; i < gc.activeBrainAgentList.Count; i++)
            {
                Agent myAgent = gc.activeBrainAgentList[i];
                // Active-brain agents with startingChunk 0 belong to no collected chunk. Instead,
                // they are affected when they are within 24 units of the dish.
                if (myAgent.startingChunk == 0 && Vector2.Distance(myAgent.curPosition, curPosition) < 24)
                {
                    MakeAgentHappy(myAgent);
                }
            }
            broadcastedHappy = true;
            gc.audioHandler.Play(this, "SatelliteBroadcast");
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "SatelliteBroadcastHappy");
            broadcastedHappy = true;
        }
    }

    public void MakeAgentHappy(Agent myAgent)
    {
        // The agent turns Friendly toward every player (isPlayer not 0) and every agent with an
        // employer. Relationships that are Hateful, Aligned or Loyal are left unchanged, so this
        // never lowers Aligned or Loyal and never overrides Hateful.
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent playerAgent = gc.agentList[i];
            if (playerAgent.isPlayer != 0 || playerAgent.hasEmployer)
            {
                if (myAgent.relationships.GetRel(playerAgent) != "Hateful" && myAgent.relationships.GetRel(playerAgent) != "Aligned" && myAgent.relationships.GetRel(playerAgent) != "Loyal")
                {
                    myAgent.relationships.SetRel(playerAgent, "Friendly");
                }
            }
        }
    }

    public void AddAffectedChunk(Vector2 myPos)
    {
        int chunkID = gc.tileInfo.GetTileData(new Vector2(myPos.x, myPos.y)).chunkID;
        // Chunk ID 0 and IDs already in the list are skipped, so overlapping sample points add
        // each chunk only once.
        if (!chunksAffected.Contains(chunkID) && chunkID != 0)
        {
            chunksAffected.Add(chunkID);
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

    public override bool playerHasUsableItem(InvItem myItem)
    {
        // Any wrench counts as usable, whether or not the dish has already been adjusted.
        if (myItem.invItemName == "Wrench")
        {
            return true;
        }
        return false;
    }
}
