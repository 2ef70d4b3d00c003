/*
 * Base goal that walks the agent to myFinalDestPosition, pathing only if it is more than 0.64
 * units away. Escorting uses NoDoors traversal and otherwise Normal; Terminate restores Normal.
 */
using UnityEngine;

[System.Serializable]
public class GoalWalkToExit : Goal
{
	public PlayfieldObject myObject;

	public bool escorting;

	public Vector3 myFinalDestPosition;

	public GoalWalkToExit()
	{
		goalName = "WalkToExit";
		goalCode = goalType.WalkToExit;
	}

	public override void Activate()
	{
		base.Activate();
		baseGoal = true;
		// A zero position counts as unset and is taken from myObject, so a real destination at the
		// origin is replaced whenever myObject is set.
		if (myFinalDestPosition == Vector3.zero && myObject != null)
		{
			myFinalDestPosition = myObject.tr.position;
		}
		if (escorting)
		{
			agent.SetTraversable("NoDoors");
		}
		else
		{
			agent.SetTraversable("Normal");
		}
		if (Vector2.Distance(agent.tr.position, myFinalDestPosition) > 0.64f)
		{
			GoalPathTo goalPathTo = new GoalPathTo();
			goalPathTo.pathToPosition = myFinalDestPosition;
			brain.AddSubgoal(this, goalPathTo);
		}
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		if (agent.pathing == 2)
		{
			brain.RemoveAllSubgoals(this);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
		agent.SetTraversable("Normal");
	}
}
