/*
 * Runs a breakable, pick-uppable lamp that carries chest-style contents and emits light. Start
 * spawns a light child slightly above the lamp when lighting quality is Full or Med. Clients skip
 * this for non-functional lamps. MakeNonFunctional recycles the light children, shows the off
 * sprite and, on a server in multiplayer, tells peers to do the same. DestroyMe lets the contents
 * spill when the last hitter or the thrower holds a CubeOfLampey, consuming one cube if the lamp
 * is not empty.
 */
using UnityEngine;

public class Lamp : ObjectReal
{
    public Lamp()
    {
    }

    public void SetVars()
    {
        this.noLight = true;
        this.interactable = false;
        this.chestMoneyTier = 10;
        this.chestReal = true;
        this.damageThreshold = 30;
        this.canSpill = false;
        this.colliderSize = "Long";
        this.pickUppable = true;
        this.customShadow = true;
        this.electronic = true;
        this.specialDestroySoundAddition = "LampDestroy";
        this.breakForAthleteQuest = true;
        this.ambientAudio = "LampPostAmbience";
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Find returns null when the child is absent, and the NullReferenceException from
        // .gameObject is swallowed, so reverting a lamp without a light does nothing.
        try
        {
            GameObject gameObject = this.tr.Find("LightTemp2(Clone)").gameObject;
            gameObject.Recycle();
            // The recycled light is parked far off-map as well as returned to its pool.
            gameObject.transform.position = new Vector2(-100f, -100f);
        }
        catch
        {
        }
    }

    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
    }

    protected override void Start()
    {
        base.Start();
        // A server spawns the light whatever the functional flag; a client does so only for
        // functional lamps.
        if(!this.gc.serverPlayer)
        {
            if(!this.functional)
            {
                return;
            }
        }
        // With any other lighting setting, neither the light nor the ambient audio starts.
        if(this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
        {
            LightTemp lightTemp = this.gc.spawnerMain.SpawnLightTemp(base.transform.position, this, "Lamp");
            // Keeps the light's own z and raises it 0.24 above the lamp base.
            lightTemp.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.24f, lightTemp.transform.position.z);
            base.StartCoroutine(this.WaitToStartAmbientAudio());
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Guards against repeat calls so sounds, light removal and the network message happen
        // once.
        if(this.functional)
        {
            this.functional = false;
            this.gc.audioHandler.StopSoundsOnDeath(this);
            // Each light child is recycled in its own try, so a missing first light does not stop
            // removal of the second.
            try
            {
                this.tr.Find("LightTemp(Clone)").gameObject.Recycle();
            }
            catch
            {
            }
            try
            {
                this.tr.Find("LightTemp2(Clone)").gameObject.Recycle();
            }
            catch
            {
            }
            this.SetObjectSprite("LampOff");
            // Only the server broadcasts, so clients apply the change without echoing it back.
            if(this.gc.serverPlayer)
            {
                if(this.gc.multiplayerMode)
                {
                    this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "MakeNonFunctional");
                }
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if(damageAmount >= (float)this.damageThreshold)
        {
            this.DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        if(this.lastHitByAgent != null)
        {
            if(this.lastHitByAgent.inventory.HasItem("CubeOfLampey"))
            {
                this.canSpill = true;
                // The cube is spent only if there is something to spill; with an empty inventory
                // canSpill is still set but no cube is used.
                if(!this.objectInvDatabase.isEmpty())
                {
                    if(!this.lastHitByAgent.localPlayer)
                    {
                        // A remote last hitter's cube is removed by an RPC to that player's
                        // machine; a local hitter's is subtracted directly.
                        this.lastHitByAgent.objectMult.CallRpcSubtractFromItemCount("CubeOfLampey", 1);
                    }
                    else
                    {
                        InvItem invItem = this.lastHitByAgent.inventory.FindItem("CubeOfLampey");
                        if(invItem != null)
                        {
                            this.lastHitByAgent.inventory.SubtractFromItemCount(invItem, 1);
                        }
                    }
                }
            }
        }
        // A thrown lamp checks its thrower separately, so a hitter and a thrower who both hold
        // cubes can each lose one.
        if(this.objectBeingThrown)
        {
            if(this.tossedBy != null)
            {
                if(this.tossedBy.inventory.HasItem("CubeOfLampey"))
                {
                    this.canSpill = true;
                    if(!this.objectInvDatabase.isEmpty())
                    {
                        InvItem invItem2 = this.tossedBy.inventory.FindItem("CubeOfLampey");
                        if(invItem2 != null)
                        {
                            this.tossedBy.inventory.SubtractFromItemCount(invItem2, 1);
                        }
                    }
                }
            }
        }
        base.DestroyMe(damagerObject);
    }
}
