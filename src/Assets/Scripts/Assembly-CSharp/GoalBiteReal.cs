/*
 * Carries out the bite for an agent once it is in range. The first Process call either completes
 * the goal, when the target is already being bitten or is beyond 0.8 units, or starts StartBiting
 * and the Bite coroutine and stops pathing. Later calls complete when agent.hasBitingAgent turns
 * false. The target comes from agent.bitingTarget, not from GoalBite's field.
 */
using UnityEngine;

[System.Serializable]
public class GoalBiteReal : Goal
{
	private bool currentlyBiting;

	public GoalBiteReal()
	{
		goalName = "BiteReal";
	}

	public override void Activate()
	{
		base.Activate();
		// goalTimer lives on GoalDetails and is counted down by UpdateGoalDetails.
		agent.goalDetails.goalTimer = 10f;
	}

	public override void Process()
	{
		base.Process();
		agent.movement.RotateToAgent(agent.bitingTarget);
		if (!currentlyBiting)
		{
			if (agent.bitingTarget.hasGettingBitByAgent || Vector2.Distance(agent.tr.position, agent.bitingTarget.tr.position) > 0.8f)
			{
				brain.RemoveAllSubgoals(this);
				SetGoalState("Completed");
				agent.SetDefaultGoal(agent.previousDefaultGoal);
			}
			else
			{
				agent.statusEffects.StartBiting(agent.bitingTarget);
				agent.StartCoroutine(agent.statusEffects.Bite(agent.bitingTarget));
				// Prevents the bite coroutine from starting again on later calls.
				currentlyBiting = true;
				agent.movement.PathStop();
			}
		}
		else if (currentlyBiting && !agent.hasBitingAgent)
		{
			brain.RemoveAllSubgoals(this);
			SetGoalState("Completed");
			agent.SetDefaultGoal(agent.previousDefaultGoal);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
	}
}
