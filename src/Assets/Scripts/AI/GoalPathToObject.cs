/*
 * Leaf goal that paths to pathToObject. It completes when the target is null, when pathing returns
 * to 0, or when the agent is within 0.64 units, so a null target completes on the first Process.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToObject : Goal
{
	public PlayfieldObject pathToObject;

	public GoalPathToObject()
	{
		goalName = "PathToObject";
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetFinalDestObject(pathToObject);
		agent.pathfindingAI.rePath = true;
		agent.pathing = 1;
	}

	public override void Process()
	{
		base.Process();
		if (pathToObject == null || agent.pathing == 0 || Vector2.Distance(agent.tr.position, pathToObject.tr.position) < 0.64f)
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
