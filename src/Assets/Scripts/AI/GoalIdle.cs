/// <summary>
/// Base goal that keeps the agent idle; it stops pathing only when it is a top-level goal.
/// </summary>
[System.Serializable]
public class GoalIdle : Goal
{
	public GoalIdle()
	{
		goalName = "Idle";
		goalCode = goalType.Idle;
	}

	public override void Activate()
	{
		base.Activate();
		baseGoal = true;
		// As a subgoal, it leaves the parent's path running.
		if (parentGoal == null)
		{
			agent.movement.PathStop();
			agent.pathing = 0;
		}
	}

	public override void Process()
	{
		base.Process();
	}

	public override void Terminate()
	{
		base.Terminate();
	}
}
