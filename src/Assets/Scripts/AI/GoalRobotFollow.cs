/*
 * Makes a robot stay near followingAgent. While farther than followDistance (1.6 units), it paths
 * there with NoDoors traversal. Once in range, it replaces its subgoals with a GoalCombatEngage on
 * that agent. Terminate restores Normal traversal.
 */
using UnityEngine;

[System.Serializable]
public class GoalRobotFollow : Goal
{
	public Agent followingAgent;

	public float followDistance = 1.6f;

	public GoalRobotFollow()
	{
		goalName = "RobotFollow";
		goalCode = goalType.RobotFollow;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("NoDoors");
		if (followingAgent != null && Vector2.Distance(agent.tr.position, followingAgent.tr.position) > followDistance)
		{
			GoalPathToObject goalPathToObject = new GoalPathToObject();
			goalPathToObject.pathToObject = followingAgent;
			brain.AddSubgoal(this, goalPathToObject);
		}
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		// Nothing further runs while the agent is in combat, so an engaged fight is not replaced.
		if (followingAgent == null || agent.inCombat)
		{
			return;
		}
		if (Vector2.Distance(agent.tr.position, followingAgent.tr.position) <= followDistance)
		{
			agent.movement.PathStop();
			brain.RemoveAllSubgoals(this);
			GoalCombatEngage goalCombatEngage = new GoalCombatEngage();
			goalCombatEngage.battlingAgent = followingAgent;
			brain.AddSubgoal(this, goalCombatEngage);
		}
		else if (agent.pathing == 2)
		{
			brain.RemoveAllSubgoals(this);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		agent.pathfindingAI.DoMustChangeDirection();
		brain.RemoveAllSubgoals(this);
		agent.SetTraversable("Normal");
	}
}
