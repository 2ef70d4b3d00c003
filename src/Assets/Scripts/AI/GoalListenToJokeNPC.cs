/// <summary>
/// GoalGuard with its own name and goal code and no behaviour of its own.
/// </summary>
[System.Serializable]
public class GoalListenToJokeNPC : GoalGuard
{
	public GoalListenToJokeNPC()
	{
		goalName = "ListenToJokeNPC";
		goalCode = goalType.ListenToJokeNPC;
	}
}
