/*
 * Sends an agent to look at a fixed point. Activation adds a path-to, a rotate-to and a randomly
 * timed pause subgoal for curiousPosition, in that order. Each tick the subgoals are processed,
 * and when pathing is 1 and the agent is within one unit with line of sight, the path subgoal is
 * ended early. Termination forces a direction change and clears all subgoals.
 */
using UnityEngine;

[System.Serializable]
public class GoalCurious : Goal
{
	public Vector3 curiousPosition;

	public GoalCurious()
	{
		goalName = "Curious";
	}

	public override void Activate()
	{
		base.Activate ();
		GoalPathTo goalPathTo = new GoalPathTo ();
		goalPathTo.pathToPosition = curiousPosition;
		brain.AddSubgoal (this, goalPathTo);
		GoalRotateToPosition goalRotateToPosition = new GoalRotateToPosition ();
		goalRotateToPosition.pos = curiousPosition;
		brain.AddSubgoal (this, goalRotateToPosition);
		GoalPause goalPause = new GoalPause ();
		// Random.Range with float bounds returns any value from 0.5 to 1.5, so the pause length
		// differs on each activation.
		goalPause.pauseTime = Random.Range (0.5f, 1.5f);
		brain.AddSubgoal (this, goalPause);
	}

	public override void Process ()
	{
		base.Process ();
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (agent.pathing == 1) 
		{
			// Converting to Vector2 drops z, so only the x and y gap counts; for example, (0,0,5)
			// to (0.6,0.8,0) is a distance of 1.
			float distance = Vector2.Distance (agent.tr.position, curiousPosition);
			if (distance <= 1 && agent.movement.HasLOSPositionNormal (curiousPosition)) 
			{
				brain.TerminateSubgoalType (this, "PathTo");
				brain.RemoveSubgoalType (this, "PathTo");
			}
		}
	}

	public override void Terminate ()
	{
		base.Terminate ();
		agent.pathfindingAI.DoMustChangeDirection ();
		brain.RemoveAllSubgoals (this);
	}
}
