/*
 * Moves an agent away from a Danger. Activation picks a traversal mode from the danger type and
 * the tile, then asks tileInfo for a flee location. For Gas, Prison or Fire it falls back to a
 * wander location when that spot equals the agent's own position. It then adds path and 180-degree
 * turn subgoals and spawns an indicator and usually a noise. Termination marks the goal Stop,
 * clears the seen flag on matching danger relations, and restores Normal after Gas or Prison.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GoalFleeDanger : Goal
{
    public Danger danger;

    public string dangerType;

    public dangerStatus dangerTypeCode;

    public Vector3 dangerPos;

    public GoalFleeDanger()
    {
        goalName = "FleeDanger";
        goalCode = goalType.FleeDanger;
    }

    public override void Activate()
    {
        base.Activate();
        GoalPathTo goalPathTo = new GoalPathTo();
        if (dangerType == "Gas")
        {
            agent.SetTraversable("NoLasers");
        }
        else if (agent.prisoner == 0 && agent.curTileData.floorMaterial != 0)
        {
            agent.SetTraversable("IgnoreFireSpewer");
        }
        else if (dangerType == "Prison")
        {
            agent.SetTraversable("IgnoreFireSpewer");
        }
        // The last argument to FindFleeDangerLocation is true only for Prison, Gas and Fire.
        if (dangerType != "Prison" && dangerType != "Gas" && dangerType != "Fire")
        {
            goalPathTo.pathToPosition = gc.tileInfo.FindFleeDangerLocation(agent, danger, false);
        }
        else
        {
            goalPathTo.pathToPosition = gc.tileInfo.FindFleeDangerLocation(agent, danger, true);
        }
        if (goalPathTo.pathToPosition == agent.tr.position && (dangerType == "Gas" || dangerType == "Prison" || dangerType == "Fire"))
        {
            goalPathTo.pathToPosition = gc.tileInfo.FindWanderLocation(agent, false, true, false);
        }
        brain.AddSubgoal(this, goalPathTo);
        GoalRotate180 goalRotate180 = new GoalRotate180();
        brain.AddSubgoal(this, goalRotate180);
        gc.spawnerMain.SpawnStateIndicator(agent, "Flee");
        bool noNoise = false;
        // Noise is skipped for a Slave fleeing a Slavemaster and for Prison. These checks read
        // danger.dangerType rather than this goal's dangerType.
        if (danger.agent != null && agent.agentName == "Slave" && danger.agent.agentName == "Slavemaster")
        {
            noNoise = true;
        }
        if (danger.dangerType == "Prison")
        {
            noNoise = true;
        }
        else if (danger.dangerType == "Targeted" && agent.ownerID == 0 && agent.startingChunk == danger.startingChunk && gc.levelShape == 0 && (agent.defaultGoal == "Idle" || agent.defaultGoal == "CuriousObject" || agent.defaultGoal == "Guard" || agent.defaultGoal == string.Empty || agent.defaultGoal == "Sit" || agent.defaultGoal == "Sleep" || agent.defaultGoal == "WanderInOwnedProperty" || agent.defaultGoal == "DoNothing" || agent.defaultGoal == "Swim"))
        {
            agent.SetDefaultGoal("WanderFar");
        }
        if (!noNoise)
        {
            gc.spawnerMain.SpawnNoise(agent.tr.position, 2f, null, "Flee", agent);
        }
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        // The old type is kept because dangerType is overwritten with Stop before the traversal
        // check below.
        string previousDangerType = dangerType;
        dangerType = "Stop";
        dangerTypeCode = dangerStatus.Stop;
        for (int i = 0; i < agent.dangerRels.Count; i++)
        {
            DangerRel dangerRel = agent.dangerRels[i];
            if (dangerRel.myDanger == danger && dangerRel.seen)
            {
                dangerRel.seen = false;
            }
        }
        if (previousDangerType == "Gas" || previousDangerType == "Prison")
        {
            agent.SetTraversable("Normal");
        }
    }
}
