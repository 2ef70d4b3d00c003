/*
 * Barrel that explodes into slime and leaves behind its child SlimePuddle. On the server,
 * DestroyMe spawns one Slime explosion. After 0.2 seconds it activates the puddle and tells
 * clients to do the same through the SpawnSlimePuddle object action. showingSlimePuddle, kept in
 * ora.bool1, lets a client that is neither server nor client-controlling show the puddle once
 * early loading finishes. Outside themes 1 and 2 the server removes the barrel unless
 * MixedUpLevels is active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using System;
using Pathfinding;

public class SlimeBarrel : ObjectReal
{
    public SlimePuddle slimePuddle;
    PlayfieldObject savedDamagerObject;

    public SlimeBarrel()
    {
    }

    public bool showingSlimePuddle
    {
        get { return ora.bool1; }
        set { ora.bool1 = value; }
    }

    public void SetVars()
    {
        shiftTowardWalls = true;
        damageThreshold = 5;
        interactable = false;
        pickUppable = true;
        customShadow = true;
        aimAtObject = true;
        attractAutoAim = true;
        dontAttractMelee = true;
        breakForAthleteQuest = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        showingSlimePuddle = false;
        savedDamagerObject = null;
    }
    protected override void Awake()
    {
        base.Awake();
        slimePuddle = transform.Find("SlimePuddle").GetComponent<SlimePuddle>();
        SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();

        // A reused barrel starts with its puddle hidden; only SpawnSlimePuddle2 or WaitToStart
        // show it again.
        slimePuddle.gameObject.SetActive(false);

        SetVars();
    }

    protected override void Start()
    {
        base.Start();

        if (gc.levelTheme != 1 && gc.levelTheme != 2 && 
            !gc.challenges.Contains("MixedUpLevels") && gc.serverPlayer)
        {
            objectName = "SlimeBarrel";
            RemoveMe();
        }
        
        StartCoroutine(WaitToStart());
    }

    IEnumerator WaitToStart()
    {
        while (!gc.loadCompleteEarly)
        {
            yield return null;
        }

        if (!gc.serverPlayer && !gc.clientControlling && showingSlimePuddle)
        {
            slimePuddle.objectName = "SlimePuddle";
            slimePuddle.gameObject.SetActive(true);
            slimePuddle.RecycleAwake();
            slimePuddle.RecycleStart();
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

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        savedDamagerObject = damagerObject;

        // spawnedExplosion limits the explosion and puddle to once per barrel on the server, even
        // if DestroyMe runs again; savedDamagerObject is updated on every call.
        if (gc.serverPlayer && !spawnedExplosion)
        {
            spawnedExplosion = true;
            gc.spawnerMain.SpawnExplosion(damagerObject, tr.position, "Slime", false, -1, false, FindMustSpawnExplosionOnClients(damagerObject));
            // Running the delay through gc.StartCoroutine ties it to gc's object rather than this
            // barrel, so destroying or deactivating the barrel does not stop the puddle from
            // appearing.
            gc.StartCoroutine(SpawnSlimePuddle());
        }

        base.DestroyMe(damagerObject);
    }

    IEnumerator SpawnSlimePuddle()
    {
        yield return new WaitForSeconds(0.2f);
        SpawnSlimePuddle2();
    }

    public void SpawnSlimePuddle2()
    {
        // Only the server broadcasts. Clients reach this method through ObjectAction and skip the
        // broadcast, so the message is sent once.
        if (gc.serverPlayer)
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "SpawnSlimePuddle");
        }

        slimePuddle.objectName = "SlimePuddle";
        slimePuddle.gameObject.SetActive(true);
        slimePuddle.RecycleAwake();
        slimePuddle.RecycleStart();
        showingSlimePuddle = true;
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "SpawnSlimePuddle":
                    SpawnSlimePuddle2();
                    break;
            }
        }

        // Reset after every call, so a noMoreObjectActions flag set during base.ObjectAction
        // suppresses only the current action.
        noMoreObjectActions = false;
    }
}
