/*
 * Each physics step while an agent sprite overlaps, lets a real, non-factory item touch that agent
 * once. This happens only when the agent is within 0.4 units and is not dead, a ghost, jumping or
 * carrying the DontTriggerFloorHazards trait. objectList stops the same agent sprite from
 * triggering twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemHitboxStay : MonoBehaviour
{
    public ItemHitboxStay()
    {
    }

    private void Awake()
    {
        this.item = base.transform.parent.GetComponent<Item>();
        this.animator = base.GetComponent<Animator>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (this.item.isRealItem && !this.item.isFactoryItem && other.CompareTag("AgentSprite") && (this.item.rb.velocity.magnitude < 4f && this.item.gc.serverPlayer || !this.item.airborne))
        {
            Agent agent = other.GetComponent<AgentColliderBox>().objectSprite.agent;
            // The server skips remote players, and clients handle only their own local agent, so
            // each player is touched on one machine only.
            if (this.item.gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer)
            {
                return;
            }
            if (!this.item.gc.serverPlayer && !agent.localPlayer)
            {
                return;
            }
            // The owner is not touched while the item still moves faster than 1.
            if (this.item.owner == agent && this.item.rb.velocity.magnitude > 1f)
            {
                return;
            }
            if (!agent.dead && !agent.ghost && Vector2.Distance(agent.tr.position, base.transform.position) < 0.4f && !this.objectList.Contains(other.gameObject) && !agent.statusEffects.hasTrait("DontTriggerFloorHazards") && !agent.jumped)
            {
                this.objectList.Add(other.gameObject);
                this.item.TouchMe(agent);
            }
        }
    }

    public Item item;

    public Animator animator;

    public List<GameObject> objectList = new List<GameObject>();
}
