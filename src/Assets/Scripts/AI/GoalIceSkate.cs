/// <summary>
/// Wander goal with its own name and goal code; GoalWander's behaviour is unchanged.
/// </summary>
[System.Serializable]
public class GoalIceSkate : GoalWander
{
	public GoalIceSkate()
	{
		goalName = "IceSkate";
		goalCode = goalType.IceSkate;
	}
}
