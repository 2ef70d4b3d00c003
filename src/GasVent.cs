/*
 * Runs a floor vent that releases gas clouds carrying named status effects, mirroring its flags
 * into ora. On the server, StartLate may roll a fumigation scenario once per Hideout or Factory
 * chunk at level theme 1. The roll is applied to every vent in the chunk, and turrets and security
 * cameras are removed on "Yes". Constant vents then gather contents, or pick a random effect and
 * hand gas masks to the chunk's agents, before Operate spawns gas that never expires. Trap
 * releases poison gas, and TurnOffGas ends this vent's gas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class GasVent : ObjectReal
{
    public InvItem syringe;
    /// <summary>
    /// Set on every vent in the chunk by the first one to roll, so later vents skip the roll.
    /// </summary>
    public bool fumigationSelected;

    public bool releasedGas
    {
        get { return ora.bool1; }
        set { ora.bool1 = value; }
    }

    public bool stoppedGas
    {
        get { return ora.bool2; }
        set { ora.bool2 = value; }
    }

    public bool constantSpew
    {
        get { return ora.bool3; }
        set { ora.bool3 = value; }
    }

    /// <summary>
    /// Effect names handed to SpawnGas. RevertAllVars replaces the list.
    /// </summary>
    public List<string> contents = new List<string>();

    public string initialContents
    {
        get { return ora.objectString1; }
        // Read from ora.objectString1 but written through ora.NetworkobjectString1.
        set { ora.NetworkobjectString1 = value; }
    }

    public void SetVars()
    {
        OnFloor = true;
        interactable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        damageAccumulates = false;
        noInterest = true;
        noLight = true;
        fireProof = true;
        syringe = null;
        ambientAudio = "GasConstant";
        specialCaseAmbient = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        releasedGas = false;
        stoppedGas = false;
        constantSpew = false;
        contents = new List<string>();
        initialContents = string.Empty;
        syringe = null;
        fumigationSelected = false;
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
        TileData tileData = gc.tileInfo.GetTileData(tr.position);
        // Only the server removes vents here. Clients continue to StartLate.
        if (tileData.dangerousToWalk || tileData.conveyorBelt || tileData.hole)
        {
            if (gc.serverPlayer)
            {
                RemoveMe();
                return;
            }
        }
        if(!go.activeSelf)
        {
            go.SetActive(true);
        }
        StartCoroutine(StartLate());
    }

    IEnumerator StartLate()
    {
        while (!gc.loadLevel.startedSetupMore)
        {
            yield return null;
        }
        if (gc.serverPlayer && !fumigationSelected && gc.levelTheme == 1)
        {
            if (startingChunkReal.description == "Hideout" || startingChunkReal.description == "Factory")
            {
                // Seeded from the level seed, the endless level and this vent's ID. For example,
                // 1000 + 3 + 42 gives InitState(1045). The seed comes from whichever vent in the
                // chunk rolls first.
                UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
                string choose = gc.rnd.RandomSelect("FumigatingHideout", "Scenarios");
                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    if (gc.objectRealList[i].objectName == "GasVent" && gc.objectRealList[i].startingChunk == startingChunk)
                    {
                        GasVent gasVent = (GasVent)gc.objectRealList[i];
                        if (choose == "Yes")
                        {
                            gasVent.constantSpew = true;
                        }
                        gasVent.fumigationSelected = true;
                    }
                }

                // Turrets and security cameras in the chunk are removed only when the scenario
                // result is "Yes".
                if (choose == "Yes")
                {
                    for (int i = 0; i < gc.objectRealList.Count; i++)
                    {
                        if ((gc.objectRealList[i].objectName == "Turret" || gc.objectRealList[i].objectName == "SecurityCam") && gc.objectRealList[i].startingChunk == startingChunk)
                        {
                            gc.objectRealList[i].RemoveMe();
                        }
                    }
                }
            }
        }

        if (constantSpew && gc.serverPlayer)
        {
            bool hasContents = false;
            // A vent's own initialContents takes priority. Otherwise every non-empty
            // initialContents in the chunk is collected, so the list can hold several or repeated
            // effects.
            if (!string.IsNullOrEmpty(initialContents))
            {
                contents.Add(initialContents);
                hasContents = true;
            }
            else
            {
                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    if (gc.objectRealList[i].objectName == "GasVent" && gc.objectRealList[i].startingChunk == startingChunk)
                    {
                        GasVent gasVent = (GasVent)gc.objectRealList[i];
                        if (!string.IsNullOrEmpty(gasVent.initialContents))
                        {
                            contents.Add(gasVent.initialContents);
                            hasContents = true;
                        }
                    }
                }
            }

            if (!hasContents)
            {
                // Same seed scheme as the scenario roll. The pick is stored in initialContents, so
                // constant vents in the chunk that run later can collect it instead of rolling
                // again.
                UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
                initialContents = gc.Choose<string>("Poisoned", "Slow", new string[] { "Acid", "Weak", "Confused" });
                contents.Add(initialContents);
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent agent = gc.agentList[i];
                    if (agent.startingChunk == startingChunk)
                    {
                        // Only when the effect is picked at random: agents in the chunk have their
                        // head armour destroyed and replaced by a gas mask, or get one as their
                        // starting head piece.
                        if (agent.inventory.equippedArmorHead != null)
                        {
                            InvItem oldHeadPiece = agent.inventory.FindItem(agent.inventory.equippedArmorHead.invItemName);
                            agent.inventory.DestroyItem(oldHeadPiece);
                            InvItem gasMask = new InvItem();
                            gasMask.invItemName = "GasMask";
                            gasMask.SetupDetails(false);
                            // The count is taken from initCount after SetupDetails has run.
                            gasMask.invItemCount = gasMask.initCount;
                            agent.inventory.EquipArmorHead(gasMask);
                        }
                        else
                        {
                            agent.inventory.startingHeadPiece = "GasMask";
                            agent.inventory.AddStartingHeadPiece2("GasMask");
                        }
                    }
                }
            }
            releasedGas = true;
            Operate(null);
        }
    }

    /// <summary>
    /// After loading, removes the vent when no AirConditioner or Computer shares its chunk. It
    /// drops the vent from the dictionary and list and destroys the game object directly.
    /// </summary>
    protected IEnumerator RemoveIfNoAirConditioner()
    {
        do
        {
            yield return null;
        }
        while (!gc.loadComplete);
        bool mustRemove = true;
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            if (gc.objectRealList[i].startingChunk == startingChunk)
            {
                if (gc.objectRealList[i].objectName == "AirConditioner"
                    || gc.objectRealList[i].objectName == "Computer")
                {
                    mustRemove = false;
                }
            }
        }
        if (mustRemove)
        {
            RemoveAgentInterests();
            gc.playfieldObjectDic.Remove(UID);
            gc.objectRealList.Remove(this);
            Destroy(gameObject);
        }
    }

    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);
        // Each trap adds another "Poisoned" entry, so repeated traps build up duplicates in
        // contents.
        contents.Add("Poisoned");
        releasedGas = true;
        Operate(myAgent);
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public void Operate(Agent myAgent)
    {
        Gas gas = gc.spawnerMain.SpawnGas(this, tr.position, contents, myAgent);
        // When no gas spawns and danger is null, the vent's state is cleared so it stops counting
        // as spewing.
        if (gas == null)
        {
            if (danger == null)
            {
                constantSpew = false;
                releasedGas = false;
                contents.Clear();
                initialContents = string.Empty;
            }
            return;
        }
        gas.syringe = syringe;
        // Constant gas is marked never to expire and uses the ambient loop. One-off gas plays a
        // single spawn sound.
        if (constantSpew)
        {
            gas.neverGoAway = true;
            StartCoroutine(WaitToStartAmbientAudio());
        }
        else
        {
            gc.audioHandler.Play(this, "GasSpawn");
        }
    }

    public void TurnOffGas()
    {
        for (int i = 0; i < gc.gasesList.Count; i++)
        {
            // Each gas is matched by its sourceObject. neverGoAway is cleared and timeLeft zeroed
            // so the gas can end.
            if (gc.gasesList[i].sourceObject == this)
            {
                gc.gasesList[i].neverGoAway = false;
                gc.gasesList[i].StopGas();
                gc.gasesList[i].timeLeft = 0f;
            }
        }
        constantSpew = false;
        gc.audioHandler.Stop(this, ambientAudio);
        // constantSpew is cleared and stoppedGas is set, and both are mirrored in ora.
        stoppedGas = true;
    }
}
