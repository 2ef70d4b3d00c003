/*
 * Keeps an agent near followingAgent. The follow distance is 0 for a Hateful relationship, 1.6 for
 * Annoyed and 2.2 otherwise; a WanderFar mayor uses 9, but only at activation. Activation adds a
 * path-to-object subgoal unless the agent may already stay put. Processing recomputes the
 * distance, faces the leader while pathing is 0, and adjusts traversal by pathing state. It stops
 * and clears subgoals under the same stay conditions.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GoalFollow : Goal
{
    public Agent followingAgent;

    public float followDistance;

    public GoalFollow()
    {
        goalName = "Follow";
        goalCode = goalType.Follow;
    }

    public override void Activate()
    {
        base.Activate();
        // followingAgent must be non-null here, because its relationship is read before the null
        // test below.
        string rel = agent.relationships.GetRel(followingAgent);
        if (rel == "Hateful")
        {
            followDistance = 0f;
        }
        else if (agent.isMayor && agent.defaultGoalCode == goalType.WanderFar)
        {
            followDistance = 9f;
        }
        else if (rel == "Annoyed")
        {
            followDistance = 1.6f;
        }
        else
        {
            followDistance = 2.2f;
        }
        // The agent may stay put in two cases. It is within followDistance with plain sight on a
        // safe tile, or it is told not to move or stands safe within 5 of a leader on dangerous
        // ground. For example, at distance 2.2, an agent 2.0 away in sight on safe ground adds no
        // path.
        if (followingAgent != null
            && !((Vector2.Distance(agent.tr.position, followingAgent.tr.position) <= followDistance
                && agent.relationships.GetRelationship(followingAgent).HasLOS(string.Empty)
                && !(gc.tileInfo.GetTileData(agent.tr.position).dangerousToWalk))
                || (agent.tempDontMove || (Vector2.Distance(agent.tr.position, followingAgent.tr.position) < 5f
                    && !(gc.tileInfo.GetTileData(agent.tr.position).dangerousToWalk)
                    && gc.tileInfo.GetTileData(followingAgent.tr.position).dangerousToWalk))))
        {
            // This test uses 360-degree sight, so an agent in range on safe ground that fails only
            // the plain sight check gets no path.
            if (Vector2.Distance(agent.tr.position, followingAgent.tr.position)
                    > followDistance 
                || !(agent.relationships.GetRelationship(followingAgent).HasLOS("360")) 
                    || (gc.tileInfo.GetTileData(agent.tr.position).dangerousToWalk))
            {
                GoalPathToObject goalPathToObject = new GoalPathToObject();
                goalPathToObject.pathToObject = followingAgent;
                brain.AddSubgoal(this, goalPathToObject);
            }
        }
        if (agent.gang != 0 || agent.copBot || agent.guardingMayor)
        {
            agent.SetTraversable("NoDoors");
        }
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        if (followingAgent != null)
        {
            string rel = agent.relationships.GetRel(followingAgent);
            if (rel == "Hateful")
            {
                followDistance = 0f;
            }
            else if (rel == "Annoyed")
            {
                followDistance = 1.6f;
            }
            else
            {
                followDistance = 2.2f;
            }
            if (agent.pathing == 0)
            {
                agent.movement.RotateToObject(followingAgent.go);
            }
            // Pathing 2 toward a player switches to AttackFlee. Once pathing changes, that mode
            // reverts to NoDoors for gang members, cop bots and mayor guards, or to Normal for
            // everyone else.
            if (agent.pathing == 2)
            {
                if (followingAgent.isPlayer != 0)
                {
                    agent.SetTraversable("AttackFlee");
                }
            }
            else if (agent.curTraversable == "AttackFlee")
            {
                if (agent.gang != 0 || agent.copBot || agent.guardingMayor)
                {
                    agent.SetTraversable("NoDoors");
                }
                else
                {
                    agent.SetTraversable("Normal");
                }
            }
            // Because && binds tighter than ||, this is the near-enough test or either stay
            // condition. The agent stops, its subgoals are cleared and an employment check runs.
            if (Vector2.Distance(agent.tr.position, followingAgent.tr.position) <= followDistance
                && agent.relationships.GetRelationship(followingAgent).HasLOS(string.Empty)
                && !(gc.tileInfo.GetTileData(agent.tr.position).dangerousToWalk)
                || (agent.tempDontMove || (Vector2.Distance(agent.tr.position, followingAgent.tr.position) < 5f
                    && !(gc.tileInfo.GetTileData(agent.tr.position).dangerousToWalk)
                    && gc.tileInfo.GetTileData(followingAgent.tr.position).dangerousToWalk)))
            {
                agent.movement.PathStop();
                brain.RemoveAllSubgoals(this);
                agent.agentInteractions.QuitEmploymentCheck(agent);
            }
            else if (agent.pathing == 0 && gc.tileInfo.GetTileData(agent.tr.position).dangerousToWalk && !agent.tempDontMove
                && !(agent.relationships.GetRelationship(followingAgent).HasLOS("360")))
            {
                brain.RemoveAllSubgoals(this);
                agent.agentInteractions.QuitEmploymentCheck(agent);
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        agent.pathfindingAI.DoMustChangeDirection();
        brain.RemoveAllSubgoals(this);
    }
}
