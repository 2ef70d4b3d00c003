/*
 * Runs a floor grate that spawns and removes a fire which does not burn out. On Start the server
 * removes the grate unless the level theme is 1, or the "MixedUpLevels" challenge is on and the
 * loaded level has flame grates. StartLate waits for level setup, marks the tile as an incinerator
 * and calls TurnOn. With extraVar 0 the fire cycles on and off. Otherwise it burns constantly, and
 * one ambient loop is started per chunk. Trap restarts the fire, and the functional toggle routes
 * through TurnOn, or through TurnOff plus StopFire.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public class FlameGrate : ObjectReal
{
    /// <summary>
    /// Stored in ora.objectInt1. FireCycle writes 1 while its fire is up and 0 while it is down.
    /// </summary>
    public int state
	{
        get { return ora.objectInt1; }
        set { ora.objectInt1 = value; }
	}

    /// <summary>
    /// The fire spawned by Operate. StopFire destroys it and sets this back to null.
    /// </summary>
    public Fire myFire;

    /// <summary>
    /// Handle kept so TurnOff can stop the cycle. It is only assigned when TurnOn runs with
    /// extraVar 0.
    /// </summary>
    public Coroutine fireCycleCoroutine;

    /// <summary>
    /// TurnOn sets this on every FlameGrate in the same starting chunk, so only the first constant
    /// grate there starts the ambient audio.
    /// </summary>
    public bool startedFlamePitSound;

    /// <summary>
    /// Shared by Awake and RecycleAwake, so pooled grates get the same flags. It also restarts the
    /// graph-tag coroutine each time.
    /// </summary>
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
        damageAccumulates = false;
        noShadow = true;
        SetSDangerousToWalk(true);
        StartCoroutine(WaitForLoadCompleteEarly());
        ambientAudio = "FireConstant";
    }


    public override void RevertAllVars()
    {
        base.RevertAllVars();
        state = 0;
        myFire = null;
        fireCycleCoroutine = null;

        startedFlamePitSound = false;
        // Halts FireCycle and any waiting coroutines so a recycled grate starts idle.
        StopAllCoroutines();
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();

        pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
        // The helper was found once in Awake. It is reactivated here because StartLate may have
        // switched it off.
        pathingHelper.RecycleAwake();
        pathingHelper.go.SetActive(true);
    }

    /// <summary>
    /// Waits frame by frame for the early load flag, then, on the server only, applies tag 3 to the
    /// pathfinding graph through the helper's GraphUpdateScene.
    /// </summary>
    IEnumerator WaitForLoadCompleteEarly()
    {
        while (!gc.loadCompleteEarly)
        {
            yield return null;
        }
        if(gc.serverPlayer)
        {
            pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 3;
            pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
        }
    }

    protected override void Start()
    {
        base.Start();
        // Clients never remove the grate here. They run StartLate even on levels where the server
        // removes it.
        if(gc.levelTheme != 1)
        {
            if(!gc.challenges.Contains("MixedUpLevels") || !gc.loadLevel.hasFlameGrates)
            {
                if(gc.serverPlayer)
                {
                    RemoveMe();
                    return;
                }
            }
        }
        StartCoroutine(StartLate());
    }

    IEnumerator StartLate()
    {
        TileData tileData;
        while (!gc.loadLevel.startedSetupMore)
        {
            yield return new WaitForSeconds(0f);
        }
        if (gc.serverPlayer)
        {
            // The incinerator flag is set only on the server's tile data.
            tileData = gc.tileInfo.GetTileData(tr.position);
            tileData.incinerator = true;
            TurnOn();
        }
        while (!gc.loadComplete)
        {
            yield return new WaitForSeconds(0f);
        }
        // Constant grates (extraVar 1) switch off their pathing helper once loading completes.
        if (extraVar == 1)
        {
            pathingHelper.go.SetActive(false);
        }
    }

    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);
        // Stopping, clearing and restarting means a trap always restarts the cycle at the fire-on
        // phase, with no second fire left behind.
        TurnOff();
        StopFire();
        TurnOn();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    /// <summary>
    /// Each lap takes 6 seconds while the object is active: fire on for 3 s, then off for 3 s. When
    /// inactive it yields once per frame. The functional check runs only between laps.
    /// </summary>
    IEnumerator FireCycle()
    {
        while (functional)
        {
            if (activeObject)
            {
                state = 1;
                Operate(null);
                yield return new WaitForSeconds(3f);
                state = 0;
                StopFire();
                yield return new WaitForSeconds(3f);
            }
            else
            {
                yield return null;
            }
        }
    }

    public void TurnOn()
    {
        if(gc.serverPlayer)
        {
            if(extraVar == 0)
            {
                // Started by name, so the handle stored for TurnOff refers to this run.
                fireCycleCoroutine = StartCoroutine("FireCycle");
            }
            else
            {
                Operate(null);
                if(!startedFlamePitSound)
                {
                    StartCoroutine(WaitToStartAmbientAudio());
                    for (int i = 0; i < gc.objectRealList.Count; i++)
                    {
                        if (gc.objectRealList[i].objectName == "FlameGrate" && gc.objectRealList[i].startingChunk == startingChunk)
                        {
                            FlameGrate fg = (FlameGrate)gc.objectRealList[i];
                            fg.startedFlamePitSound = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does not remove the current fire. Callers follow it with StopFire when the fire must go.
    /// </summary>
    public void TurnOff()
    {
        if(gc.serverPlayer)
        {
            if (fireCycleCoroutine != null)
            {
                StopCoroutine(fireCycleCoroutine);
            }
            gc.audioHandler.Stop(this, "FireConstant");
        }
    }

    public void Operate(Agent myAgent)
    {
        myFire = gc.spawnerMain.SpawnFire(this, tr.position, false, true);
        // Without this flag the spawned fire could go out on its own before the cycle's off phase.
        myFire.neverGoOut = true;
    }

    public void StopFire()
	{
        if (myFire != null)
        {
            // mustDestroy is set before DestroyMe is called. The null check makes repeated calls
            // harmless.
            myFire.mustDestroy = true;
            myFire.DestroyMe();
            myFire = null;
        }
    }

    public void ToggleFunctional()
    {
        if (functional)
        {
            MakeNonFunctional(null);
        }
        else
        {
            MakeFunctional();
        }
    }

    public override void MakeFunctional()
    {
        base.MakeFunctional();
        // The guard stops a second TurnOn from starting a parallel FireCycle.
        if (!functional)
        {
            functional = true;
            TurnOn();
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Both the cycle and any live fire are stopped, so a broken grate neither burns nor
        // relights.
        if (functional)
        {
            functional = false;
            TurnOff();
            StopFire();
        }
    }
}
