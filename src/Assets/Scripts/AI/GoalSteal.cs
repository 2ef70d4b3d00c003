/*
 * Sends the agent after stealingFromAgent with AttackFlee traversal. Within 0.8 units, it faces
 * the target and calls StealItem once. Both success and giving up clear the agent's
 * stealingFromAgent and hasStealingFromAgent. Terminate restores Normal traversal.
 */
using UnityEngine;

[System.Serializable]
public class GoalSteal : Goal
{
	public Agent stealingFromAgent;

	public GoalSteal()
	{
		goalName = "Steal";
		goalCode = goalType.Steal;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("AttackFlee");
		GoalPathToAgent goalPathToAgent = new GoalPathToAgent();
		goalPathToAgent.pathToAgent = stealingFromAgent;
		brain.AddSubgoal(this, goalPathToAgent);
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		// Gives up when the target is gone or dead, or when pathing is 2.
		if (stealingFromAgent == null || stealingFromAgent.dead || agent.pathing == 2)
		{
			brain.RemoveAllSubgoals(this);
			agent.stealingFromAgent = null;
			agent.hasStealingFromAgent = false;
			return;
		}
		if (Vector2.Distance(agent.tr.position, stealingFromAgent.tr.position) < 0.8f)
		{
			brain.RemoveAllSubgoals(this);
			agent.movement.RotateToAgent(stealingFromAgent);
			stealingFromAgent.inventory.StealItem(agent);
			agent.stealingFromAgent = null;
			agent.hasStealingFromAgent = false;
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
		agent.SetTraversable("Normal");
	}
}
