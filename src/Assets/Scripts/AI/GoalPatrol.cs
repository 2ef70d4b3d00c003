/*
 * Walks the agent to patrolPoint and pauses there for one to two seconds. When that finishes or
 * pathing reaches 2, the subgoals are dropped and agent.curPatrolPoint advances to the next point
 * number.
 */
using UnityEngine;

[System.Serializable]
public class GoalPatrol : Goal
{
	public PatrolPoint patrolPoint;

	public PatrolPointInterest patrolPointInterest;

	public GoalPatrol()
	{
		goalName = "Patrol";
		goalCode = goalType.Patrol;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("Normal");
		GoalPathTo goalPathTo = new GoalPathTo();
		goalPathTo.pathToPosition = patrolPoint.tr.position;
		brain.AddSubgoal(this, goalPathTo);
		GoalPause goalPause = new GoalPause();
		goalPause.pauseTime = Random.Range(1f, 2f);
		brain.AddSubgoal(this, goalPause);
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		if (SubGoals.Count == 0 || agent.pathing == 2)
		{
			brain.RemoveAllSubgoals(this);
			NextPatrolPoint();
		}
	}

	/// <summary>
	/// Picks the smallest pointNum above curPatrolPoint, wrapping to the smallest overall when none
	/// is higher. With points 2, 4 and 7, current 4 gives 7 and current 7 gives 2. -1 marks "none
	/// found", so an empty list sets -1.
	/// </summary>
	public void NextPatrolPoint()
	{
		int nextPoint = -1;
		int firstPoint = -1;
		for (int i = 0; i < agent.patrolPointInterests.Count; i++)
		{
			int pointNum = agent.patrolPointInterests[i].patrolPoint.pointNum;
			if (pointNum > agent.curPatrolPoint && (nextPoint == -1 || pointNum < nextPoint))
			{
				nextPoint = pointNum;
			}
			if (firstPoint == -1 || pointNum < firstPoint)
			{
				firstPoint = pointNum;
			}
		}
		agent.curPatrolPoint = (nextPoint != -1) ? nextPoint : firstPoint;
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
	}
}
