/*
 * Leaf goal that moves the agent to pathToPosition: Activate clears any destination object, sets
 * the position, requests a repath and sets pathing to 1.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathTo : Goal
{
	public Vector3 pathToPosition;

	public GoalPathTo()
	{
		goalName = "PathTo";
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetFinalDestObject(null);
		agent.SetFinalDestPosition(pathToPosition);
		agent.pathfindingAI.rePath = true;
		agent.pathing = 1;
	}

	public override void Process()
	{
		base.Process();
		// Completes once pathing drops back to 0 or the agent is within 0.32 units.
		if (agent.pathing == 0 || Vector2.Distance(agent.tr.position, pathToPosition) < 0.32f)
		{
			SetGoalState("Completed");
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		agent.movement.PathStop();
		agent.pathing = 0;
		agent.walking = false;
	}
}
