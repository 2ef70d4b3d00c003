/// <summary>
/// Turns the agent toward playfieldObject once on Activate, skipping a null target, and completes
/// on the first Process.
/// </summary>
[System.Serializable]
public class GoalRotateToObject : Goal
{
	public PlayfieldObject playfieldObject;

	public GoalRotateToObject()
	{
		goalName = "RotateToObject";
	}

	public override void Activate()
	{
		base.Activate();
		if (playfieldObject != null)
		{
			agent.movement.RotateToObject(playfieldObject);
		}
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
