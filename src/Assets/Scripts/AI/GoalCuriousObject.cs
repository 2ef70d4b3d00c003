/*
 * Moves an agent to a viewing spot for a PlayfieldObject and makes the given Interest the agent's
 * current one. Activation picks a traversal mode, asks tileInfo for a location near the object,
 * then adds path, rotate-to-object and pause subgoals. Processing does nothing until
 * gc.timeSinceLoad reaches 2. After that it ends the path once the agent is close enough, or
 * clears the subgoals and drops the interest when pathing is 2. Termination zeroes the interest's
 * value and clears agent.interest.
 */
using UnityEngine;

[System.Serializable]
public class GoalCuriousObject : Goal
{
	public Interest interest;
    public PlayfieldObject playfieldObject;

    public GoalCuriousObject()
	{
		goalName = "CuriousObject";
        goalCode = goalType.CuriousObject;
    }

	public override void Activate()
	{
		base.Activate ();
		if (agent.runBackToPosition || agent.goBackToPosition) 
		{
			agent.SetTraversable ("IgnoreFireSpewer");
		} 
		else
		{
			agent.SetTraversable ("Normal");
		}
		Vector2 curiousObjectLocation = gc.tileInfo.FindCuriousObjectLocation (playfieldObject);
		GoalPathTo goalPathTo = new GoalPathTo ();
		goalPathTo.pathToPosition = curiousObjectLocation;
		brain.AddSubgoal (this, goalPathTo);
        GoalRotateToObject goalRotateToObject = new GoalRotateToObject();
        goalRotateToObject.playfieldObject = playfieldObject;
		brain.AddSubgoal (this, goalRotateToObject);
		GoalPause goalPause = new GoalPause ();
		goalPause.pauseTime = Random.Range (0.5f, 1.5f);
		brain.AddSubgoal (this, goalPause);
		agent.interest = interest;
	}

	public override void Process ()
	{
		base.Process ();
		if (gc.timeSinceLoad < 2) 
		{
			return;
		}
		brain.ProcessSubgoals (this);
		brain.ReactivateIfFailed (this);
		if (agent.pathing == 1) 
		{
			float distance;
			// An observeDistance of 0 falls back to 1.2. For example, 0 gives 1.2 and 3 gives 3.
			if (playfieldObject.observeDistance == System.Convert.ToSingle(0)) 
			{
				distance = 1.2f;
			} 
			else 
			{
				distance = playfieldObject.observeDistance;
			}
            if (Vector2.Distance(agent.tr.position, playfieldObject.tr.position) <= distance)
            { 
                // An object with blocksView set counts as seen even without line of sight.
                if (agent.movement.HasLOSObject360(playfieldObject) || playfieldObject.blocksView == true)
                { 
                    brain.TerminateSubgoalType (this, "PathTo");
					brain.RemoveSubgoalType(this, "PathTo");
				}
				// The run-back and go-back flags are cleared whenever the agent is in range,
				// whether or not the path subgoal was dropped.
				if (agent.runBackToPosition || agent.goBackToPosition) 
				{
					agent.SetTraversable ("Normal");
				}
				agent.SetRunBackToPosition (false);
				agent.goBackToPosition = false;
			}
		} 
		else if (agent.pathing == 2) 
		{
			brain.RemoveAllSubgoals (this);
			agent.interests.Remove (interest);
		}
	}

	public override void Terminate ()
	{
		base.Terminate ();
		brain.RemoveAllSubgoals (this);
		interest.interestValue = 0;
		agent.interest = null;
    }
}
