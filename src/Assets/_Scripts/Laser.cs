/*
 * Drives a floor laser beam that links two LaserEmitters and trips them when agents, items or
 * melee swings cross it. Emitter net IDs, color and scale live on ora so clients can rebuild the
 * laser. The server writes the IDs and gives both emitters this laser's ID. Clients poll until
 * both emitters resolve, then apply color, scale and light orientation. Collider, hitbox and light
 * orientation follow the first emitter's direction. OnTriggerEnter2D passes contacts through a 0.1
 * s cooldown to TripLaser, which sends qualifying contacts to the first emitter. Destroying a
 * laser disables EventTriggerFloor objects in the same starting chunk.
 */
using System.Collections;
using System.Collections.Generic;
using Light2D;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;

public class Laser : ObjectReal
{
    public LaserEmitter laserEmitter;

    public LaserEmitter laserEmitter2;

    public Sprite lineLight;

    public bool clientFoundLaserEmitters;

    public bool tripLaserWaiting;

    public Laser()
    {
    }

    /// <summary>
    /// These four properties read the plain fields on ora and write through its Network-prefixed
    /// setters, so clients read what the server assigned.
    /// </summary>
    public NetworkInstanceId laserEmitterID
    {
        get
        {
            return this.ora.networkInstanceId1;
        }
        set
        {
            this.ora.NetworknetworkInstanceId1 = value;
        }
    }

    public NetworkInstanceId laserEmitter2ID
    {
        get
        {
            return this.ora.networkInstanceId2;
        }
        set
        {
            this.ora.NetworknetworkInstanceId2 = value;
        }
    }

    public Color laserColor
    {
        get
        {
            return this.ora.color1;
        }
        set
        {
            this.ora.Networkcolor1 = value;
        }
    }

    public Vector3 laserScale
    {
        get
        {
            return this.ora.vector2_1;
        }
        set
        {
            this.ora.Networkvector2_1 = value;
        }
    }

    public void SetVars()
    {
        this.OnFloor = true;
        this.interactable = false;
        this.bulletsCanPass = true;
        this.mouseable = false;
        this.noInterest = true;
        this.noLight = true;
        this.noWreckage = true;
        this.damageAccumulates = false;
        this.fireProof = true;
        this.noDestroySound = true;
        this.collidersDontDisappear = true;
        this.ambientAudio = "LaserAmbience";
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        this.laserEmitter = null;
        this.laserEmitter2 = null;
        // Resetting the IDs and scale keeps stale values from a previous use out of a recycled
        // laser.
        this.laserEmitterID = NetworkInstanceId.Invalid;
        this.laserEmitter2ID = NetworkInstanceId.Invalid;
        this.laserScale = Vector3.zero;
        this.clientFoundLaserEmitters = false;
        this.tripLaserWaiting = false;
        base.StopAllCoroutines();
    }

    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
        this.lightSprite = base.GetComponentInChildren<LightSprite>();
        this.lightSprite.Sprite = this.lineLight;
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
    }

    protected override void Start()
    {
        base.Start();
        if(this.gc.multiplayerMode)
        {
            if(this.gc.serverPlayer)
            {
                // Each emitter must already be assigned on the server before Start, since their
                // NetworkIdentity IDs are read here without null checks.
                this.laserEmitterID = this.laserEmitter.GetComponent<NetworkIdentity>().netId;
                this.laserEmitter2ID = this.laserEmitter2.GetComponent<NetworkIdentity>().netId;
                this.laserEmitter.laserID = this.objectNetID;
                this.laserEmitter2.laserID = this.objectNetID;
            }
            else
            {
                // Clients start emitter lookup, then apply color and scale from the values the
                // server set on ora.
                base.StartCoroutine(this.FindLaserEmitters());
                this.SetColor();
                this.tr.localScale = new Vector3(this.laserScale.x, this.laserScale.y, 1f);
                base.StartCoroutine(this.SetLaserLightDirectionScale());
            }
        }
        this.spr.gameObject.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.normalObjectShaderMaterial;
        this.defaultShader = this.gc.normalShader;
        // These coroutines wait for emitters or activation, so Start returns before shape and
        // pathing are final.
        base.StartCoroutine(this.SetSizeAndShape());
        base.StartCoroutine(this.WaitForActive());
        this.SetTileOwner();
        base.StartCoroutine(this.WaitToStartAmbientAudio());
    }

    public IEnumerator WaitForActive()
    {
        // Checks activation only once per second, then updates the pathfinding graph once.
        while(!this.activeObject)
        {
            yield return new WaitForSeconds(1f);
        }
        this.graphUpdateScene.Apply();
        yield break;
    }

    private IEnumerator FindLaserEmitters()
    {
        // Retries every 0.1 s until both emitters resolve; an emitter found on an earlier pass is
        // kept, because a null lookup does not clear it.
        do
        {
            GameObject myGo = null;
            myGo = ClientScene.FindLocalObject(this.laserEmitterID);
            if(myGo != null)
            {
                this.laserEmitter = myGo.GetComponent<LaserEmitter>();
                this.laserEmitter.laser = this;
            }
            myGo = null;
            myGo = ClientScene.FindLocalObject(this.laserEmitter2ID);
            if(myGo != null)
            {
                this.laserEmitter2 = myGo.GetComponent<LaserEmitter>();
                this.laserEmitter2.laser = this;
            }
            yield return new WaitForSeconds(0.1f);
        }
        while(this.laserEmitter == null || this.laserEmitter2 == null);
        this.clientFoundLaserEmitters = true;
        yield break;
    }

    private IEnumerator SetSizeAndShape()
    {
        // On a client the first emitter can be set before the second; waiting for
        // clientFoundLaserEmitters also requires both.
        while(this.laserEmitter == null)
        {
            yield return null;
        }
        if(!this.gc.serverPlayer)
        {
            while(!this.clientFoundLaserEmitters)
            {
                yield return null;
            }
        }
        if(this.laserEmitter.direction == "N" || this.laserEmitter.direction == "S")
        {
            // For a north or south beam the collider is 0.16 wide and 1 tall, and the hitbox keeps
            // size 1 by 0.16 but is rotated 90 degrees, so both lie vertically.
            this.objectHitbox.transform.eulerAngles = new Vector3(this.objectHitbox.transform.eulerAngles.x, this.objectHitbox.transform.eulerAngles.y, 90f);
            this.objectCollider.size = new Vector2(0.16f, 1f);
            this.objectCollider.offset = new Vector2(0f, 0f);
            this.objectHitbox.size = new Vector2(1f, 0.16f);
            this.objectHitbox.offset = new Vector2(0f, 0f);
        }
        else
        {
            // East or west beams use a horizontal 1 by 0.16 box for both, with the hitbox rotation
            // reset to 0.
            this.objectHitbox.transform.eulerAngles = new Vector3(this.objectHitbox.transform.eulerAngles.x, this.objectHitbox.transform.eulerAngles.y, 0f);
            this.objectCollider.size = new Vector2(1f, 0.16f);
            this.objectCollider.offset = new Vector2(0f, 0f);
            this.objectHitbox.size = new Vector2(1f, 0.16f);
            this.objectHitbox.offset = new Vector2(0f, 0f);
        }
        yield break;
    }

    private IEnumerator SetLaserLightDirectionScale()
    {
        while(this.laserEmitter == null)
        {
            yield return null;
        }
        if(!this.gc.serverPlayer)
        {
            while(!this.clientFoundLaserEmitters)
            {
                yield return null;
            }
        }
        if(this.laserEmitter.direction == "N" || this.laserEmitter.direction == "S")
        {
            this.lightSprite.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
            this.lightSprite.transform.localScale = new Vector3(1f, 0.4f, 1f);
        }
        else
        {
            this.lightSprite.transform.localEulerAngles = Vector3.zero;
            this.lightSprite.transform.localScale = new Vector3(1f, 0.4f, 1f);
        }
        yield break;
    }

    public void SetColor()
    {
        // The light takes the full color first; the sprite is then set to alpha 0.6, and that
        // translucent color becomes defaultColor.
        this.spr.color = this.laserColor;
        this.lightSprite.Color = this.laserColor;
        this.lightSprite.mustForceUpdate = true;
        this.lightSprite.gameObject.SetActive(true);
        Color color = this.spr.color;
        color.a = 0.6f;
        this.spr.color = color;
        this.defaultColor = this.spr.color;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Contacts during the cooldown are dropped, not queued.
        if(!this.tripLaserWaiting)
        {
            this.TripLaser(other);
        }
    }

    private IEnumerator TripLaserWait()
    {
        // TripLaser starts this cooldown before any filtering, so an ignored contact still blocks
        // the laser for 0.1 s.
        this.tripLaserWaiting = true;
        yield return new WaitForSeconds(0.1f);
        this.tripLaserWaiting = false;
        yield break;
    }

    public override void DestroyMe()
    {
        // Scans every ObjectReal and disables each EventTriggerFloor whose startingChunk matches
        // this laser's.
        for(int i = 0; i < this.gc.objectRealList.Count; i++)
        {
            ObjectReal objectReal = this.gc.objectRealList[i];
            if(objectReal.objectName == "EventTriggerFloor")
            {
                if(objectReal.startingChunk == this.startingChunk)
                {
                    EventTriggerFloor eventTriggerFloor = (EventTriggerFloor)objectReal;
                    eventTriggerFloor.functional = false;
                }
            }
        }
        base.DestroyMe();
    }

    public void TripLaser(Collider2D other)
    {
        if(other.CompareTag("Agent"))
        {
            base.StartCoroutine(this.TripLaserWait());
            Agent agent = other.GetComponent<Agent>();
            if(this.gc.multiplayerMode)
            {
                // As with the plant, a server handles non-player agents and its own player, a
                // client only its local player; single player skips this filter.
                if(this.gc.serverPlayer)
                {
                    if(agent.isPlayer != 0 && !agent.localPlayer)
                    {
                        return;
                    }
                }
                if(!this.gc.serverPlayer && !agent.localPlayer)
                {
                    return;
                }
            }
            if(!agent.ghost)
            {
                if(!agent.objectAgent)
                {
                    if(!agent.hologram)
                    {
                        if(!agent.statusEffects.hasTrait("IgnoreLasers"))
                        {
                            this.laserEmitter.TripLaser(agent, false);
                        }
                    }
                }
            }
        }
        else if(other.CompareTag("Item"))
        {
            base.StartCoroutine(this.TripLaserWait());
            if(this.gc.multiplayerMode)
            {
                if(!this.gc.serverPlayer)
                {
                    return;
                }
            }
            // A metal detector trips only when the item counts as a real weapon for its owner; if
            // that check throws, the exception is swallowed and nothing trips.
            if(this.laserEmitter.securityType == "MetalDetector")
            {
                Item item = other.GetComponent<Item>();
                try
                {
                    // The emitter receives the item's owner with true, so it can tell a thrown
                    // item from an agent crossing the beam.
                    if(item.invItem.IsRealWeapon(item.owner))
                    {
                        this.laserEmitter.TripLaser(item.owner, true);
                    }
                }
                catch
                {
                }
            }
            else
            {
                Item item = other.GetComponent<Item>();
                this.laserEmitter.TripLaser(item.owner, true);
            }
            // On the tutorial level this call runs for every item contact that passes the server
            // check, even when a metal detector did not trip.
            if(this.gc.levelType == "Tutorial")
            {
                this.gc.tutorial.ThrowItemAtTarget();
            }
        }
        else if(other.CompareTag("MeleeHitbox"))
        {
            base.StartCoroutine(this.TripLaserWait());
            // The melee hitbox is traced back to the agent swinging it, and that agent is reported
            // to the emitter.
            Agent agent = other.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent;
            if(this.gc.multiplayerMode)
            {
                if(this.gc.serverPlayer)
                {
                    if(agent.isPlayer != 0 && !agent.localPlayer)
                    {
                        return;
                    }
                }
                if(!this.gc.serverPlayer && !agent.localPlayer)
                {
                    return;
                }
            }
            if(!agent.ghost)
            {
                if(!agent.statusEffects.hasTrait("IgnoreLasers"))
                {
                    // A swing trips the beam only if its owner can see the laser; unlike direct
                    // agent contact, objectAgent and hologram are not checked.
                    if(agent.movement.HasLOSObjectNormal(this))
                    {
                        this.laserEmitter.TripLaser(agent, false);
                    }
                }
            }
        }
    }
}
