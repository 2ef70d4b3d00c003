/*
 * Sends the agent to investigatePosition through three queued subgoals run in order: path there,
 * face the spot, then pause for a random one to two seconds. When the queue empties, the agent's
 * investigatePosition is reset to zero. Terminate asks pathfinding to change direction.
 */
using UnityEngine;

[System.Serializable]
public class GoalInvestigate : Goal
{
	public Vector3 investigatePosition;

	public GoalInvestigate()
	{
		goalName = "Investigate";
		goalCode = goalType.Investigate;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("Normal");
		GoalPathTo goalPathTo = new GoalPathTo();
		goalPathTo.pathToPosition = investigatePosition;
		brain.AddSubgoal(this, goalPathTo);
		GoalRotateToPosition goalRotateToPosition = new GoalRotateToPosition();
		goalRotateToPosition.pos = investigatePosition;
		brain.AddSubgoal(this, goalRotateToPosition);
		GoalPause goalPause = new GoalPause();
		goalPause.pauseTime = Random.Range(1f, 2f);
		brain.AddSubgoal(this, goalPause);
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		// A pathing value of 2 drops all subgoals, and the check below then clears
		// investigatePosition on this same call.
		if (agent.pathing == 2)
		{
			brain.RemoveAllSubgoals(this);
		}
		if (SubGoals.Count == 0)
		{
			agent.investigatePosition = Vector3.zero;
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
		agent.pathfindingAI.DoMustChangeDirection();
	}
}
