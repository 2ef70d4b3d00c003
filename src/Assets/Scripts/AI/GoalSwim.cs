/// <summary>
/// A wander goal that differs only in its name, Swim, and its code.
/// </summary>
[System.Serializable]
public class GoalSwim : GoalWander
{
	public GoalSwim()
	{
		goalName = "Swim";
		goalCode = goalType.Swim;
	}
}
