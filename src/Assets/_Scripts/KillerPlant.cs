/*
 * Drives a stationary plant hazard that bites nearby agents. PlantUpdate runs every 0.1 s from
 * SetVars and picks the closest eligible agent. Snap then turns the head toward that agent and
 * plays the snap animation; in multiplayer it forwards a "Snap" action, and peers replay it
 * through ObjectAction. Bite opens a two-frame justBit window in which ObjectCollideStay contacts
 * reach MyCollision to damage and knock back agents. The static recentlyHitAgents list, shared by
 * every plant, blocks repeat hits on the same agent for 0.1 s, and JustBit plays a miss sound when
 * no agent was bitten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class KillerPlant : ObjectReal
{
    /// <summary>
    /// Shared across all KillerPlant instances: an agent added here by RecentlyHit is skipped by
    /// MyCollision on every plant until its 0.1 s entry expires.
    /// </summary>
    public static List<Agent> recentlyHitAgents;

    public bool snapping;

    public Transform plantHeadContainer;

    public tk2dSprite plantHeadSprite;

    public Rigidbody2D plantHeadRb;

    private Animator plantHeadAnimator;

    private Movement movement;

    /// <summary>
    /// True only during the two-frame window started by Bite; ObjectCollideStay ignores contacts
    /// while it is false.
    /// </summary>
    public bool justBit;

    public Agent snappingAtAgent;

    /// <summary>
    /// Set by MyCollision when a bite lands and cleared at the end of JustBit, so the miss sound is
    /// chosen per bite.
    /// </summary>
    public bool didBiteAgent;

    public KillerPlant()
    {
    }

    public void SetVars()
    {
        this.interactable = false;
        this.noInterest = true;
        this.damageThreshold = 30;
        this.hazardDamage = 10;
        this.pickUppable = false;
        this.customShadow = true;
        // Each SetVars call, from Awake or RecycleAwake of any plant, replaces the list that all
        // plants share.
        KillerPlant.recentlyHitAgents = new List<Agent>();
        this.usingObjectColliderChild = true;
        this.dangerousAttackable = true;
        this.specialDamageSound = "BulletHitAgent";
        this.needsObjectCollideStay = true;
        this.gc.extraObjectSprites.Add(this.plantHeadContainer.Find("ExtraSprite").GetComponent<ObjectSprite>());
        // Runs PlantUpdate after 0.01 s and then every 0.1 s; RevertAllVars cancels it with
        // CancelInvoke, and RecycleAwake restarts it through SetVars.
        base.InvokeRepeating("PlantUpdate", 0.01f, 0.1f);
        base.StartCoroutine(this.WaitForLoadCompleteEarly());
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        this.snapping = false;
        this.justBit = false;
        this.snappingAtAgent = null;
        // Stops the repeating PlantUpdate and any pending JustBit, RecentlyHit or
        // WaitForLoadCompleteEarly coroutine, so a recycled plant starts idle.
        base.CancelInvoke();
        base.StopAllCoroutines();
        this.plantHeadSprite.SetSprite("KillerPlantHead");
        this.plantHeadContainer.localEulerAngles = Vector3.zero;
        this.plantHeadAnimator.speed = 1f;
        this.plantHeadContainer.transform.rotation = Quaternion.identity;
        this.plantHeadAnimator.Play("PlantNormal");
        this.pathingHelper.RevertAllVars();
    }

    protected override void Awake()
    {
        base.Awake();
        this.pathingHelper = this.tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
        this.plantHeadContainer = this.tr.Find("ExtraSpriteContainer").transform;
        // The object collider is the head's box, not the root's, so hits and collide-stay events
        // come from the moving head; its original size, offset and enabled state are saved from
        // it.
        this.objectCollider = this.plantHeadContainer.Find("ExtraSprite").GetComponent<BoxCollider2D>();
        this.originalBoxColliderSize = this.objectCollider.size;
        this.originalBoxColliderOffset = this.objectCollider.offset;
        this.originalBoxColliderActive = this.objectCollider.enabled;
        this.plantHeadSprite = this.objectCollider.transform.Find("ExtraSpriteReal").GetComponent<tk2dSprite>();
        this.plantHeadAnimator = this.plantHeadContainer.GetComponent<Animator>();
        this.plantHeadRb = this.objectCollider.GetComponent<Rigidbody2D>();
        // Pointing the base rb at the head body makes inherited physics code act on the head.
        this.rb = this.plantHeadRb;
        this.movement = this.tr.Find("VisionHelper").GetComponent<Movement>();
        this.extraSprites.Add(this.objectSprite);
        this.extraSprites.Add(this.plantHeadContainer.Find("ExtraSprite").GetComponent<ObjectSprite>());
        this.SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.extraSprites.Add(this.objectSprite);
        this.extraSprites.Add(this.plantHeadContainer.Find("ExtraSprite").GetComponent<ObjectSprite>());
        this.SetVars();
        this.pathingHelper.RecycleAwake();
    }

    private IEnumerator WaitForLoadCompleteEarly()
    {
        // Polls once per frame until early loading finishes, then applies the helper's tag to the
        // pathfinding graph once.
        while (!this.gc.loadCompleteEarly)
        {
            yield return null;
        }
        this.pathingHelper.GetComponent<GraphUpdateScene>().setTag = 11;
        this.pathingHelper.GetComponent<GraphUpdateScene>().Apply();
        yield break;
    }

    public void PlantUpdate()
    {
        if(this.gc.loadComplete && this.activeObject)
        {
            if(!this.snapping)
            {
                if(!this.destroying)
                {
                    if(!this.destroyed)
                    {
                        // Sentinel start value; the 1.5 range check below always admits a smaller
                        // distance first.
                        float closestDistance = 9999f;
                        Agent closestAgent = null;
                        int i = 0;
                        while(i < this.gc.agentList.Count)
                        {
                            Agent otherAgent = this.gc.agentList[i];
                            if(otherAgent.brain.active)
                            {
                                if(!otherAgent.disappeared)
                                {
                                    if(!otherAgent.objectAgent)
                                    {
                                        if(!otherAgent.ghost)
                                        {
                                            // Together with the next check, a server considers
                                            // non-player agents and its own local player, while a
                                            // client considers only its local player; remote
                                            // players are left to their own machine.
                                            if(!this.gc.serverPlayer || otherAgent.isPlayer == 0 || otherAgent.localPlayer)
                                            {
                                                if(this.gc.serverPlayer || otherAgent.localPlayer)
                                                {
                                                    float distance = Vector2.Distance(otherAgent.tr.position, this.tr.position);
                                                    // Strictly under 1.5 units: an agent at 1.2 beats
                                                    // one at 1.4, and one at exactly 1.5 is ignored.
                                                    if(distance < 1.5f)
                                                    {
                                                        if(distance < closestDistance)
                                                        {
                                                            // The costly sight and shot-line tests run only for
                                                            // agents already closer than the current best.
                                                            if(this.movement.HasLOSObject360(otherAgent))
                                                            {
                                                                if(this.movement.HasShotLineGlassWall(otherAgent, 0f))
                                                                {
                                                                    closestDistance = distance;
                                                                    closestAgent = otherAgent;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            i++;
                        }
                        // At most one snap per tick, and PlantUpdate does nothing while snapping
                        // stays true until StopSnap clears it.
                        if(closestAgent != null)
                        {
                            this.snappingAtAgent = closestAgent;
                            this.Snap(closestAgent, true);
                        }
                    }
                }
            }
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        Debug.Log(extraObject);
        // A remote "Snap" passes isLocal false, so the snap is not sent back over the network.
        if(!this.noMoreObjectActions)
        {
            if(myAction == "Snap")
            {
                this.Snap(extraObject, false);
            }
        }
        // The flag is reset after every action, so it suppresses only the one call it was set for.
        this.noMoreObjectActions = false;
    }

    public void Snap(PlayfieldObject snappingAtObject, bool isLocal)
    {
        if(!this.destroyed)
        {
            if(!this.destroying)
            {
                // Only the initiating machine broadcasts the target's net ID; receivers replay the
                // snap through ObjectAction.
                if(isLocal && this.gc.multiplayerMode)
                {
                    this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "Snap", snappingAtObject.objectNetID);
                }
                this.snapping = true;
                Vector3 direction = snappingAtObject.tr.position - this.tr.position;
                direction.Normalize();
                // Atan2 gives radians, and the factor converts them to degrees; a target directly
                // above yields direction (0,1), so an angle of 90.
                float angle = Mathf.Atan2(direction.y, direction.x) * 57.29578f;
                this.plantHeadContainer.rotation = Quaternion.Euler(0f, 0f, angle);
                this.plantHeadSprite.SetSprite("KillerPlantHeadBite");
                this.plantHeadAnimator.speed = 2f;
                this.plantHeadAnimator.Play("PlantSnap", 0, 0f);
            }
        }
    }

    public void StopSnap()
    {
        if(!this.destroyed)
        {
            if(!this.destroying)
            {
                this.plantHeadContainer.transform.rotation = Quaternion.identity;
                this.snapping = false;
                if(!this.destroyed)
                {
                    if(!this.destroying)
                    {
                        this.plantHeadSprite.SetSprite("KillerPlantHead");
                    }
                }
                this.plantHeadAnimator.speed = 1f;
                this.plantHeadAnimator.Play("PlantNormal");
                this.snappingAtAgent = null;
            }
        }
    }

    public void Bite()
    {
        if(!this.destroyed)
        {
            if(!this.destroying)
            {
                // Bite only changes the sprite and opens the hit window; damage depends on the
                // head's collider touching an agent during that window.
                this.plantHeadSprite.SetSprite("KillerPlantHeadBite2");
                base.StartCoroutine(this.JustBit());
            }
        }
    }

    public IEnumerator JustBit()
    {
        this.justBit = true;
        // Two frames give collide-stay callbacks time to set didBiteAgent before the miss check
        // below.
        yield return null;
        yield return null;
        if(!this.didBiteAgent)
        {
            // Player targets hear a different snap sound than other agents; the target is the one
            // stored by PlantUpdate and may be null.
            if(this.snappingAtAgent != null && this.snappingAtAgent.isPlayer != 0)
            {
                this.gc.audioHandler.Play((PlayfieldObject)this, "KillerPlantSnap");
            }
            else
            {
                this.gc.audioHandler.Play((PlayfieldObject)this, "KillerPlantSnapOther");
            }
        }
        this.justBit = false;
        this.didBiteAgent = false;
        yield break;
    }

    public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
    {
        // Every contact passes to the base handler, but damage is dealt only while the bite window
        // is open.
        base.ObjectCollide(collidingObject, isTrigger);
        if(this.justBit)
        {
            this.MyCollision(collidingObject);
        }
    }

    public void MyCollision(PlayfieldObject collidingObject)
    {
        if(collidingObject.CompareTag("Agent"))
        {
            Agent agent = (Agent)collidingObject;
            // Collide-stay fires repeatedly, so this debounce keeps one bite from hitting the same
            // agent on consecutive frames.
            if(KillerPlant.recentlyHitAgents.Contains(agent))
            {
                return;
            }
            // Same ownership rule as PlantUpdate: remote players are damaged only by their own
            // machine's plant.
            if(this.gc.serverPlayer)
            {
                if(agent.isPlayer > 0)
                {
                    if(!agent.localPlayer)
                    {
                        return;
                    }
                }
            }
            if(!this.gc.serverPlayer && !agent.localPlayer)
            {
                return;
            }
            if(!agent.objectAgent)
            {
                if(!agent.disappeared)
                {
                    if(!agent.ghost)
                    {
                        agent.Damage(this);
                        if(!agent.bouncy)
                        {
                            agent.movement.KnockBackSameForEveryone(base.gameObject, 100f, this);
                        }
                        this.gc.audioHandler.Play(agent, "KillerPlantBite");
                        this.didBiteAgent = true;
                        // Adds the agent to the shared list now and removes it 0.1 s later.
                        base.StartCoroutine(this.RecentlyHit(agent));
                    }
                }
            }
        }
    }

    private IEnumerator RecentlyHit(Agent myAgent)
    {
        KillerPlant.recentlyHitAgents.Add(myAgent);
        // Agents stay blocked for 0.1 s, the same interval as the PlantUpdate tick.
        yield return new WaitForSeconds(0.1f);
        KillerPlant.recentlyHitAgents.Remove(myAgent);
        yield break;
    }

    public override void SimulateRb(bool isSimulated, bool changeStatus)
    {
        if(changeStatus)
        {
            // The head body's simulation follows only the active and destroyed state below;
            // isSimulated is just recorded.
            this.simulatedRb = isSimulated;
        }
        if(this.activeObject && !this.destroying && !this.destroyed)
        {
            this.plantHeadRb.simulated = true;
        }
        else
        {
            this.plantHeadRb.simulated = false;
            this.plantHeadRb.Sleep();
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // With damageThreshold 30, a hit of 30 destroys the plant, while a hit of 29 during a snap
        // restarts the snap animation from frame 0.
        if(damageAmount >= (float)this.damageThreshold)
        {
            this.DestroyMe(damagerObject);
        }
        else if(this.snapping)
        {
            if(!this.destroyed)
            {
                if(!this.destroying)
                {
                    this.plantHeadSprite.SetSprite("KillerPlantHeadBite");
                    this.plantHeadAnimator.speed = 2f;
                    this.plantHeadAnimator.Play("PlantSnap", 0, 0f);
                }
            }
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        base.DestroyMe(damagerObject);
    }
}
