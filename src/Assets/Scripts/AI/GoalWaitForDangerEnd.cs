/// <summary>
/// Stops the agent and keeps it facing danger until the danger is null or gone from gc.dangerList,
/// which Danger.DestroyMe removes it from; the goal then completes.
/// </summary>
[System.Serializable]
public class GoalWaitForDangerEnd : Goal
{
	public Danger danger;

	public GoalWaitForDangerEnd()
	{
		goalName = "WaitForDangerEnd";
		goalCode = goalType.WaitForDangerEnd;
	}

	public override void Activate()
	{
		base.Activate();
		agent.movement.PathStop();
		agent.pathing = 0;
	}

	public override void Process()
	{
		base.Process();
		if (danger == null || !gc.dangerList.Contains(danger))
		{
			SetGoalState("Completed");
		}
		else
		{
			agent.movement.RotateToObject(danger.go);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
	}
}
