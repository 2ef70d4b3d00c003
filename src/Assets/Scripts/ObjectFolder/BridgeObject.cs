/*
 * Chooses a bridge sprite from the bridge's chunk. On the server, a starting chunk whose name
 * contains "NS" gets a north-south sprite, using the hole variant when gc.canalHoles is set; any
 * other chunk gets the plain sprite. facingNS and hasDir go into the shared ora bool slots, and
 * clients wait for hasDir and load completion before picking the same sprite. The object sets
 * notRealObject and mustDestroyNotRecycle.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking;

public class BridgeObject : ObjectReal
{
    public BridgeObject()
    {
    }

    public bool hasDir
    {
        get
        {
            return ora.bool1;
        }
        set
        {
            ora.bool1 = value;
        }
    }

    public bool facingNS
    {
        get
        {
            return ora.bool2;
        }
        set
        {
            ora.bool2 = value;
        }
    }

    public void SetVars()
    {
        this.notRealObject = true;
        this.mustDestroyNotRecycle = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        this.mySprite = null;
        this.hasDir = false;
        this.facingNS = false;
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();
        // The tk2dSprite is fetched once here; Start and StartInASec both set sprites through it.
        this.mySprite = base.GetComponent<tk2dSprite>();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    private tk2dSprite mySprite;

    protected override void Start()
    {
        base.Start();
        if (this.gc.serverPlayer == true)
        {
            if (this.startingChunkReal.name.Contains("NS"))
            {
                if (this.gc.canalHoles)
                {
                    this.mySprite.SetSprite("B_BridgeHoleNS");
                }
                else
                {
                    this.mySprite.SetSprite("B_BridgeNS");
                }
                this.facingNS = true;
            }
            else
            {
                this.mySprite.SetSprite("B_Bridge");
            }
            // Set on both server paths; it tells waiting clients that facingNS is final.
            this.hasDir = true;
        }
        else
        {
            this.StartCoroutine(this.StartInASec());
        }
    }

    private IEnumerator StartInASec()
    {
        // Waits for hasDir to arrive through ora and for loading to finish, then repeats the
        // server's choice using the synced facingNS and this client's own canalHoles value.
        while (!hasDir || this.gc.loadComplete == false)
        {
            yield return null;
        }
        if (this.facingNS)
        {
            if (this.gc.canalHoles)
            {
                this.mySprite.SetSprite("B_BridgeHoleNS");
            }
            else
            {
                this.mySprite.SetSprite("B_BridgeNS");
            }
        }
        else
        {
            this.mySprite.SetSprite("B_Bridge");
        }
    }
}
