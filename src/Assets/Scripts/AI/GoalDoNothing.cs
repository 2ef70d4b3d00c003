/// <summary>
/// Base goal that halts the agent: Activate stops any path and sets pathing to 0, and processing
/// and termination add nothing beyond Goal.
/// </summary>
[System.Serializable]
public class GoalDoNothing : Goal
{
	public GoalDoNothing()
	{
		goalName = "DoNothing";
		goalCode = goalType.DoNothing;
	}

	public override void Activate()
	{
		base.Activate();
		baseGoal = true;
		agent.movement.PathStop();
		agent.pathing = 0;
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
