/*
 * Leaf goal that paths toward pathToAgent. It completes when the target is null or dead, when
 * pathing returns to 0, or when the agent is within 0.64 units. Terminate stops the path and
 * walking.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToAgent : Goal
{
	public Agent pathToAgent;

	public GoalPathToAgent()
	{
		goalName = "PathToAgent";
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetFinalDestObject(pathToAgent);
		agent.pathfindingAI.rePath = true;
		agent.pathing = 1;
	}

	public override void Process()
	{
		base.Process();
		if (pathToAgent == null || pathToAgent.dead || agent.pathing == 0 || Vector2.Distance(agent.tr.position, pathToAgent.tr.position) < 0.64f)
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
