/// <summary>
/// GoalGuard that sets agent.sleeping while pathing is 0 and clears it while moving. Terminate
/// clears it unless the agent is dead.
/// </summary>
[System.Serializable]
public class GoalSleep : GoalGuard
{
	public GoalSleep()
	{
		goalName = "Sleep";
		goalCode = goalType.Sleep;
	}

	public override void Process()
	{
		base.Process();
		if (agent.pathing == 0)
		{
			if (!agent.sleeping)
			{
				agent.sleeping = true;
			}
		}
		else if (agent.sleeping)
		{
			agent.sleeping = false;
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		if (!agent.dead && agent.sleeping)
		{
			agent.sleeping = false;
		}
	}
}
