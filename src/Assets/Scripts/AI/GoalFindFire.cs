/*
 * Walks an agent to a fire and pauses there for 1 to 1.5. Activation adds a path to the fire's
 * position at that moment, plus the pause. Processing drops all subgoals once the agent is within
 * 0.96 of the fire and either sees it or the fire's tile has a nonzero wall material. It also
 * drops them when pathing is 2 or gc.wanderersNeedRepath is set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GoalFindFire : Goal
{
    public Fire fire;

    public GoalFindFire()
    {
        goalName = "FindFire";
        goalCode = goalType.FindFire;
        baseGoal = true;
    }

    public override void Activate()
    {
        base.Activate();
        agent.SetTraversable("Normal");
        GoalPathTo goalPathTo = new GoalPathTo();
        goalPathTo.pathToPosition = fire.tr.position;
        brain.AddSubgoal(this, goalPathTo);
        GoalPause goalPause = new GoalPause();
        goalPause.pauseTime = UnityEngine.Random.Range(1f, 1.5f);
        brain.AddSubgoal(this, goalPause);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        if (Vector2.Distance(agent.tr.position, fire.tr.position) < 0.96f && (agent.movement.HasLOSObject(fire, "360") || fire.curTileData.wallMaterial != 0))
        {
            brain.RemoveAllSubgoals(this);
        }
        if (agent.pathing == 2 || gc.wanderersNeedRepath)
        {
            brain.RemoveAllSubgoals(this);
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
