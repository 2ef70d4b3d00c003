using UnityEngine;

[System.Serializable]
public class GoalListenToJokeNPC : Goal
{
	public GoalListenToJokeNPC()
	{
		goalName = "ListenToJokeNPC";
		goalCode = goalType.ListenToJokeNPC;
	}

	public override void Activate()
	{
		base.Activate();
		baseGoal = true;
		if (agent.runBackToPosition || agent.goBackToPosition)
		{
			agent.SetTraversable("IgnoreFireSpewer");
		}
		else
		{
			agent.SetTraversable("Normal");
		}
		if (Vector2.Distance(agent.tr.position, agent.startingPosition) > 0.2f)
		{
			GoalPathTo goalPathTo = new GoalPathTo();
			goalPathTo.pathToPosition = agent.startingPosition;
			brain.AddSubgoal(this, goalPathTo);
			GoalIdle goalIdle = new GoalIdle();
			brain.AddSubgoal(this, goalIdle);
		}
		agent.needsCurAngle = true;
		agent.curAngle = agent.tr.eulerAngles.z;
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		if (agent.pathing == 0)
		{
			agent.agentActive = false;
			if (agent.startingAngle != agent.curAngle)
			{
				agent.movement.RotateToAngleTransform(agent.startingAngle);
			}
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
		agent.needsCurAngle = false;
	}
}
