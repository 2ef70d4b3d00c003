/*
 * Tracks the agents standing in a door's trigger area and drives automatic door behaviour. An
 * entering agent is recorded and, if the door is open, may make a noise; an exiting agent is
 * removed. Each late update, walking occupants bump the door through ObjectCollide. Any close
 * request left by DoorHelper in tryToCloseDoorAgent and hasTryToCloseDoorAgent is then either
 * cancelled, because a walking agent or the requester is on the helper, or carried out by
 * CloseDoorNextFrame after a short wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorHelper2 : ObjectReal 
{
    public Door door;
    public Agent tryToCloseDoorAgent;
    public bool hasTryToCloseDoorAgent;
    public List<Agent> agentsOnDoorHelper = new List<Agent>();

    public void SetVars()
    {
        notRealObject = true;
        interactable = false;
        mouseable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        noInterest = true;
        noShadow = true;
        dontRecycleOrDestroy = true;
        GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
        objectSprite.GetComponent<BoxCollider2D>().size = Vector2.zero;
        hasLateUpdate = true;
    }

    /// <summary>
    /// Clears any pending close request and all occupants, so a recycled helper starts empty.
    /// </summary>
    public override void RevertAllVars()
    {
        tryToCloseDoorAgent = null;
        hasTryToCloseDoorAgent = false;
        agentsOnDoorHelper.Clear();            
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

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Agent"))
        {
            Agent agent = other.GetComponent<Agent>();
            // Duplicates are skipped, so an agent is listed once even if it enters again.
            if (!agentsOnDoorHelper.Contains(agent))
            {
                agentsOnDoorHelper.Add(agent);
            }
            // Invisible and ghost agents never make a noise here.
            if (door != null && door.open && !agent.invisible && !agent.ghost)
            {
                // Make a noise if a character uses a locked door or enters unowned property
                float xShift = 0;
                float yShift = 0;
                float yShift2 = 0;

                // The shifts move both sampled points depending on the wall side. For example, on
                // an S door with an agent at y 5.0, the tile is looked up at 5.26 and the noise is
                // placed 0.26 below the helper.
                if (door.direction == "N") //North side wall
                {
                    yShift = 0f;
                    yShift2 = -0.26f;
                }
                else if (door.direction == "S") //South side wall
                {
                    yShift = -0.26f;
                    yShift2 = +0.26f;
                }
                else if (door.direction == "E") //East side wall
                {
                    xShift = -0.14f;
                }
                else if (door.direction == "W") //West side wall
                {
                    xShift = +0.14f;
                }

                Vector3 agentPos = new Vector3(agent.tr.position.x + xShift, agent.tr.position.y + yShift2, agent.tr.position.z);
                Vector3 doorPos = new Vector3(tr.position.x + xShift, tr.position.y + yShift, tr.position.z);
                TileData agentTileData = gc.tileInfo.GetTileData(agentPos);
                // The noise is made when the tile under the shifted agent point has a different
                // owner from the helper, or when the door was locked. Only the server spawns it.
                if (agentTileData.owner != owner || door.wasLocked) 
                {
                    if (gc.serverPlayer)
                    {
                        gc.spawnerMain.SpawnNoise(doorPos, 0.2f, null, null, agent);
                    }
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Agent"))
        {
            Agent agent = other.GetComponent<Agent>();
            agentsOnDoorHelper.Remove(agent);
        }
    }

    IEnumerator CloseDoorNextFrame()
    {
        // The coroutine waits 0.05 seconds of game time, then checks the request again, because
        // ObjectLateUpdate may have cleared it in the meantime.
        yield return new WaitForSeconds(0.05f);
        if (tryToCloseDoorAgent != null)
        {
            // The 0.25 cooldown is set even when the door is blocked and stays open.
            door.doorCooldown = 0.25f;
            if (!door.DoorBlocked(true))
            {
                door.CloseDoor(tryToCloseDoorAgent);
            }

            tryToCloseDoorAgent = null;
            hasTryToCloseDoorAgent = false;                
        }
    }

    public override void ObjectLateUpdate()
    {
        if (door != null)
        {
            // While the door is on cooldown, occupants are not processed, so they can neither bump
            // the door nor cancel a pending close.
            if (door.doorCooldown <= 0)
            {
                for (int i = 0; i < agentsOnDoorHelper.Count; i++)
                {
                    Agent myAgent = agentsOnDoorHelper[i];
                    if (myAgent != null)
                    {
                        if (myAgent.walking)
                        {
                            door.ObjectCollide(myAgent, false);
                            // A walking occupant cancels the pending close, so the door is not
                            // shut on it.
                            hasTryToCloseDoorAgent = false;
                        }

                        // If the requesting agent is itself back on the helper, its request is
                        // dropped.
                        if (tryToCloseDoorAgent != null && tryToCloseDoorAgent == myAgent)
                        {
                            tryToCloseDoorAgent = null;
                        }
                    }
                }
            }

            // Each late update in which the flag is still set starts another coroutine. Only a
            // coroutine that still finds tryToCloseDoorAgent set closes the door and clears both
            // fields.
            if (hasTryToCloseDoorAgent)
            {
                StartCoroutine(CloseDoorNextFrame());
            }
            else
            {
                tryToCloseDoorAgent = null;
                hasTryToCloseDoorAgent = false;
            }
        }            
    }
}
