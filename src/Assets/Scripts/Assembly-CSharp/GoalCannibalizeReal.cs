/*
 * Performs the cannibalizing once in range. It starts StartCannibalizing and the Cannibalize
 * coroutine, or completes immediately when the target is already being bitten or is beyond 0.8
 * units. It sets agent.currentlyCannibalizing, which stops GoalCannibalize's give-up counter, and
 * Terminate clears it. Completion waits for agent.hasBitingAgent to turn false, the same flag the
 * bite goal uses.
 */
using UnityEngine;

[System.Serializable]
public class GoalCannibalizeReal : Goal
{
	private bool currentlyCannibalizing;

	public GoalCannibalizeReal()
	{
		goalName = "CannibalizeReal";
	}

	public override void Activate()
	{
		base.Activate();
		agent.goalDetails.goalTimer = 10f;
	}

	public override void Process()
	{
		base.Process();
		agent.movement.RotateToAgent(agent.cannibalizingTarget);
		if (!currentlyCannibalizing)
		{
			if (agent.cannibalizingTarget.hasGettingBitByAgent || Vector2.Distance(agent.tr.position, agent.cannibalizingTarget.tr.position) > 0.8f)
			{
				brain.RemoveAllSubgoals(this);
				SetGoalState("Completed");
				agent.SetDefaultGoal(agent.previousDefaultGoal);
				// Returning here skips the start steps once the goal is completed.
				return;
			}
			agent.statusEffects.StartCannibalizing(agent.cannibalizingTarget);
			agent.StartCoroutine(agent.statusEffects.Cannibalize(agent.cannibalizingTarget));
			currentlyCannibalizing = true;
			agent.currentlyCannibalizing = true;
			agent.movement.PathStop();
		}
		else if (currentlyCannibalizing && !agent.hasBitingAgent)
		{
			brain.RemoveAllSubgoals(this);
			SetGoalState("Completed");
			agent.SetDefaultGoal(agent.previousDefaultGoal);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		agent.currentlyCannibalizing = false;
	}
}
