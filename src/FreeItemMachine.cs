/*
 * Runs a wall-mounted, indestructible, fireproof machine that opens the "FreeItems" scrolling
 * menu. Unless debug mode is on or the version string contains "special", it removes itself once
 * the level has loaded.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public class FreeItemMachine : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        // Shifts toward walls by 0.2 on east or west walls and 0.36 on north walls, facing away in
        // one of four directions.
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        damageAccumulates = false;
        damageThreshold = 100;
        cantBeDestroyed = true;
        fireProof = true;
        if(!gc.debugMode && !gc.version.Contains("special"))
        {
            StartCoroutine(RemoveIfNotDebugMode());
        }
    }

    /// <summary>
    /// The do-while yields at least one frame before it checks the load flag.
    /// </summary>
    IEnumerator RemoveIfNotDebugMode()
    {
        do
        {
            yield return null;
        }
        while (!gc.loadComplete);
        RemoveMe();
    }

    protected override void Start()
    {
        base.Start();
        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        ShowScrollingMenu("FreeItems");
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
