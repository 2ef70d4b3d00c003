/// <summary>
/// Goal with the name Cinematic and its type code; its Activate, Process and Terminate only call
/// the base Goal, adding no behaviour of their own.
/// </summary>
[System.Serializable]
public class GoalCinematic : Goal
{
	public GoalCinematic()
	{
		goalName = "Cinematic";
		goalCode = goalType.Cinematic;
	}

	public override void Activate()
	{
		base.Activate();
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
