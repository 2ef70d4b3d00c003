/// <summary>
/// Base goal that halts the agent, sets goalTimer to 10 and goalTimer2 to 0, and hands every
/// Process call to goalDetails.RuckusReal.
/// </summary>
[System.Serializable]
public class GoalRuckus : Goal
{
	public GoalRuckus()
	{
		goalName = "Ruckus";
	}

	public override void Activate()
	{
		base.Activate();
		baseGoal = true;
		agent.movement.PathStop();
		agent.pathing = 0;
		agent.goalDetails.goalTimer = 10f;
		agent.goalDetails.goalTimer2 = 0f;
	}

	public override void Process()
	{
		base.Process();
		agent.goalDetails.RuckusReal();
	}

	public override void Terminate()
	{
		base.Terminate();
	}
}
