/// <summary>
/// GoalGuard that sets the agent's sittingDir to 1 while pathing is 0 and back to 0 while moving.
/// Terminate clears it unless the agent is dead.
/// </summary>
[System.Serializable]
public class GoalSit : GoalGuard
{
	public GoalSit()
	{
		goalName = "Sit";
		goalCode = goalType.Sit;
	}

	public override void Process()
	{
		base.Process();
		if (agent.pathing == 0)
		{
			if (agent.oma.sittingDir == 0)
			{
				agent.oma.sittingDir = 1;
			}
		}
		else if (agent.oma.sittingDir != 0)
		{
			agent.oma.sittingDir = 0;
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		if (!agent.dead && agent.oma.sittingDir != 0)
		{
			agent.oma.sittingDir = 0;
		}
	}
}
