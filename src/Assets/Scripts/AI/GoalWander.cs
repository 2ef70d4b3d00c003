/*
 * Walks to a location chosen by WanderLocation and then pauses for one to four seconds. Subgoals
 * are dropped when pathing is 2 or the GameController's wanderersNeedRepath flag is set.
 */
using UnityEngine;

[System.Serializable]
public class GoalWander : Goal
{
	public GoalWander()
	{
		goalName = "Wander";
		goalCode = goalType.Wander;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("Normal");
		GoalPathTo goalPathTo = new GoalPathTo();
		goalPathTo.pathToPosition = WanderLocation();
		brain.AddSubgoal(this, goalPathTo);
		GoalPause goalPause = new GoalPause();
		goalPause.pauseTime = Random.Range(1f, 4f);
		brain.AddSubgoal(this, goalPause);
	}

	/// <summary>
	/// Subclasses override this to pick other destinations; this base version asks
	/// FindWanderLocation with false.
	/// </summary>
	protected virtual Vector2 WanderLocation()
	{
		return gc.tileInfo.FindWanderLocation(agent, false);
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		if (agent.pathing == 2 || gc.wanderersNeedRepath)
		{
			brain.RemoveAllSubgoals(this);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
	}
}
