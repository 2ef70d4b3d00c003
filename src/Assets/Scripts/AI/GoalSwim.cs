using UnityEngine;

[System.Serializable]
public class GoalSwim : Goal
{
	public GoalSwim()
	{
		goalName = "Swim";
		goalCode = goalType.Swim;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("Normal");
		GoalPathTo goalPathTo = new GoalPathTo();
		goalPathTo.pathToPosition = gc.tileInfo.FindWanderLocation(agent, false);
		brain.AddSubgoal(this, goalPathTo);
		GoalPause goalPause = new GoalPause();
		goalPause.pauseTime = Random.Range(1f, 4f);
		brain.AddSubgoal(this, goalPause);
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
