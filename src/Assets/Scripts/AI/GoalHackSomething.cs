/*
 * Drives an agent to hack its assigned target. Activate picks the target and adds a
 * GoalPathToObject subgoal when the target is more than 0.92 units away. Once no subgoal remains,
 * Process hands off to goalDetails.HackSomethingReal on every call.
 */
using UnityEngine;

[System.Serializable]
public class GoalHackSomething : Goal
{
	public GoalHackSomething()
	{
		goalName = "HackSomething";
	}

	public override void Activate()
	{
		base.Activate();
		baseGoal = true;
		agent.goalDetails.goalTimer = 9999f;
		agent.goalDetails.goalTimer2 = 0f;
		// The assigned object takes priority; the assigned agent is used only when no object is
		// set.
		PlayfieldObject hackTarget = agent.assignedObject;
		if (hackTarget == null)
		{
			hackTarget = agent.assignedAgent;
		}
		if (hackTarget != null && Vector2.Distance(agent.curPosition, hackTarget.tr.position) > 0.92f)
		{
			GoalPathToObject goalPathToObject = new GoalPathToObject();
			goalPathToObject.pathToObject = hackTarget;
			brain.AddSubgoal(this, goalPathToObject);
		}
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		if (SubGoals.Count == 0)
		{
			agent.goalDetails.HackSomethingReal();
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		// Also stops the Operating sound on clients if the hack left the agent operating.
		brain.RemoveAllSubgoals(this);
		if (agent.isOperating)
		{
			agent.isOperating = false;
			gc.audioHandler.StopOnClients(agent, "Operating");
		}
	}
}
