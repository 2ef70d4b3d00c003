/*
 * Sits beside a door as a trigger and, on the server, picks a non-player agent walking out of the
 * trigger away from an open door, handing it to the door's DoorHelper2 as the agent that should
 * close it. DoorHelper2 carries out the actual close during its late update.
 */
using UnityEngine;

public class DoorHelper : ObjectReal
{
    public Door door;

    public Agent penetratedAgent;

    /// <summary>
    /// Makes the helper a pass-through, non-interactive object that is kept out of recycling. Only
    /// the outer 0.64 by 0.64 trigger reacts, because the sprite's collider is shrunk to zero.
    /// </summary>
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
    }

    public override void RevertAllVars()
    {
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

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Agent"))
        {
            Agent myAgent = other.GetComponent<Agent>();
            try
            {
                // The agent must be a pathing NPC with no job and no warning target, not in
                // battle, and out of line of sight of the door. The door must be open, off
                // cooldown and have an extraVar other than 9 or 10.
                if (gc.serverPlayer && myAgent.isPlayer == 0 && myAgent.pathing == 1 && myAgent.job == string.Empty && myAgent.canWarn == null && myAgent.mostRecentGoalCode != goalType.Battle && door != null && door.doorCooldown <= 0 && door.open && !myAgent.movement.HasLOSPositionNormal(door.tr.position) && door.extraVar != 9 && door.extraVar != 10)
                {
                    // The agent qualifies if it belongs to the door's owner in the same chunk, or
                    // if it is fleeing or wandering its owned property.
                    if (door.owner == myAgent.ownerID && door.startingChunk == myAgent.startingChunk ||
                        myAgent.mostRecentGoalCode == goalType.Flee ||
                        myAgent.mostRecentGoalCode == goalType.WanderInOwnedProperty)
                    {
                        DoorHelper2 doorHelper2 = door.doorHelper2.GetComponent<DoorHelper2>();
                        // Only the first qualifying agent is stored, and later ones are ignored
                        // until DoorHelper2 clears the slot.
                        if (doorHelper2.tryToCloseDoorAgent == null)
                        {
                            doorHelper2.tryToCloseDoorAgent = myAgent;
                            doorHelper2.hasTryToCloseDoorAgent = true;
                        }
                    }
                }
            }
            catch
            {
            }
        }
    }
}
