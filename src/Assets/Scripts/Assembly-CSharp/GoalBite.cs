/*
 * Moves an agent to bite bitingTarget. If the agent is more than 0.64 units from the target's
 * curPosition, Activate queues PathToAgent and then BiteReal; when closer, it queues neither.
 * Process cuts the path short once the target is within 0.8 units and in line of sight, and
 * rotates to face it. Terminate restores the previous default goal.
 */
using UnityEngine;

[System.Serializable]
public class GoalBite : Goal
{
	public Agent bitingTarget;

	public GoalBite()
	{
		goalName = "Bite";
		goalCode = goalType.Bite;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("AttackFlee");
		if (Vector2.Distance(agent.tr.position, bitingTarget.curPosition) > 0.64f)
		{
			GoalPathToAgent goalPathToAgent = new GoalPathToAgent();
			goalPathToAgent.pathToAgent = bitingTarget;
			brain.AddSubgoal(this, goalPathToAgent);
			GoalBiteReal subgoal = new GoalBiteReal();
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
		// A dead or vanished target ends the bite by switching back to the previous default goal.
		if (bitingTarget.dead || bitingTarget.disappeared)
		{
			agent.SetDefaultGoal(agent.previousDefaultGoal);
		}
		// Checked only while pathing equals 1.
		if (agent.pathing == 1)
		{
			float num = Vector2.Distance(agent.tr.position, bitingTarget.tr.position);
			if (num <= 0.8f && agent.movement.HasLOSPositionNormal(bitingTarget.tr.position))
			{
				brain.TerminateSubgoalType(this, "PathToAgent");
				brain.RemoveSubgoalType(this, "PathToAgent");
				agent.movement.RotateToAgent(bitingTarget);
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
