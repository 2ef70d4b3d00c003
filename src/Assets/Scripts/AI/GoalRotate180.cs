/// <summary>
/// Turns the agent to face the opposite way by passing the current z angle plus 180 (for example,
/// 90 becomes 270), and completes on the first Process.
/// </summary>
[System.Serializable]
public class GoalRotate180 : Goal
{
	public GoalRotate180()
	{
		goalName = "Rotate180";
	}

	public override void Activate()
	{
		base.Activate();
		agent.movement.RotateToAngleTransform(agent.tr.eulerAngles.z + 180f);
	}

	public override void Process()
	{
		base.Process();
		SetGoalState("Completed");
	}

	public override void Terminate()
	{
		base.Terminate();
	}
}
