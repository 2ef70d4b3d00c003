/*
 * Brings an agent to its assigned position and lockpicks there. A GoalPathTo subgoal is added only
 * when the agent is more than 0.92 units from assignedPos. Once no subgoal remains, each Process
 * faces assignedObject, if set, and calls goalDetails.LockpickDoorReal.
 */
using UnityEngine;

[System.Serializable]
public class GoalLockpickDoor : Goal
{
	public GoalLockpickDoor()
	{
		goalName = "LockpickDoor";
	}

	public override void Activate()
	{
		base.Activate();
		baseGoal = true;
		agent.goalDetails.goalTimer = 9999f;
		agent.goalDetails.goalTimer2 = 0f;
		if (Vector2.Distance(agent.curPosition, agent.assignedPos) > 0.92f)
		{
			GoalPathTo goalPathTo = new GoalPathTo();
			goalPathTo.pathToPosition = agent.assignedPos;
			brain.AddSubgoal(this, goalPathTo);
		}
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		if (SubGoals.Count == 0)
		{
			if (agent.assignedObject != null)
			{
				agent.movement.RotateToObject(agent.assignedObject);
			}
			agent.goalDetails.LockpickDoorReal();
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
		// Stops the Operating sound on clients if lockpicking left the agent operating.
		if (agent.isOperating)
		{
			agent.isOperating = false;
			gc.audioHandler.StopOnClients(agent, "Operating");
		}
	}
}
