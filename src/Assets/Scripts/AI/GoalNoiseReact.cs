/*
 * Reacts to a heard noise. Activate shows a Search indicator and has non-player agents speak
 * NoiseReact dialogue. It then queues three subgoals: walk to noisePosition, face it, and pause
 * for one to two seconds. Terminate removes leftover subgoals and asks pathfinding to change
 * direction.
 */
using UnityEngine;

[System.Serializable]
public class GoalNoiseReact : Goal
{
	public Noise noise;

	public Vector3 noisePosition;

	public GoalNoiseReact()
	{
		goalName = "NoiseReact";
		goalCode = goalType.NoiseReact;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("Normal");
		gc.spawnerMain.SpawnStateIndicator(agent, "Search");
		if (agent.isPlayer == 0)
		{
			agent.SayDialogue("NoiseReact");
		}
		GoalPathTo goalPathTo = new GoalPathTo();
		goalPathTo.pathToPosition = noisePosition;
		brain.AddSubgoal(this, goalPathTo);
		GoalRotateToPosition goalRotateToPosition = new GoalRotateToPosition();
		goalRotateToPosition.pos = noisePosition;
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
		// While the agent is still pathing, being within 1 unit with line of sight counts as close
		// enough. The PathTo subgoal is then terminated and removed, so facing and pausing start
		// early. A pathing value of 2 instead drops every subgoal.
		if (agent.pathing == 1 && Vector2.Distance(agent.tr.position, noisePosition) <= 1f && agent.movement.HasLOSPositionNormal(noisePosition))
		{
			brain.TerminateSubgoalType(this, "PathTo");
			brain.RemoveSubgoalType(this, "PathTo");
		}
		else if (agent.pathing == 2)
		{
			brain.RemoveAllSubgoals(this);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
		agent.pathfindingAI.DoMustChangeDirection();
	}
}
