/*
 * Moves an agent to cannibalize cannibalizingTarget. Activate queues PathToAgent and then
 * CannibalizeReal when the target is more than 0.64 units away. Process trims the path within 0.8
 * units and line of sight. It gives up after 50 calls in which CannibalizeReal has not yet set
 * agent.currentlyCannibalizing. Unlike GoalBite, only a disappeared target ends it early.
 */
using UnityEngine;

[System.Serializable]
public class GoalCannibalize : Goal
{
	public Agent cannibalizingTarget;

	public float attemptedCannibalizeTime;

	public GoalCannibalize()
	{
		goalName = "Cannibalize";
		goalCode = goalType.Cannibalize;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("AttackFlee");
		if (Vector2.Distance(agent.tr.position, cannibalizingTarget.curPosition) > 0.64f)
		{
			GoalPathToAgent goalPathToAgent = new GoalPathToAgent();
			goalPathToAgent.pathToAgent = cannibalizingTarget;
			brain.AddSubgoal(this, goalPathToAgent);
			GoalCannibalizeReal subgoal = new GoalCannibalizeReal();
			brain.AddSubgoal(this, subgoal);
		}
		agent.needsCurAngle = true;
		agent.curAngle = agent.tr.eulerAngles.z;
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		if (cannibalizingTarget.disappeared)
		{
			agent.SetDefaultGoal(agent.previousDefaultGoal);
		}
		if (agent.pathing == 1)
		{
			float num = Vector2.Distance(agent.tr.position, cannibalizingTarget.tr.position);
			if (num <= 0.8f && agent.movement.HasLOSPositionNormal(cannibalizingTarget.tr.position))
			{
				brain.TerminateSubgoalType(this, "PathToAgent");
				brain.RemoveSubgoalType(this, "PathToAgent");
				agent.movement.RotateToAgent(cannibalizingTarget);
			}
		}
		if (!agent.currentlyCannibalizing)
		{
			// Counts Process calls, not seconds, and never resets, so 50 calls without
			// cannibalizing switch the goal back.
			attemptedCannibalizeTime += 1f;
			if (attemptedCannibalizeTime >= 50f)
			{
				agent.SetDefaultGoal(agent.previousDefaultGoal);
			}
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
		agent.SetDefaultGoal(agent.previousDefaultGoal);
		agent.needsCurAngle = false;
	}
}
