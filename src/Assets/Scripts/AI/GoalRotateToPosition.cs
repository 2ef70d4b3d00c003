/*
 * Turns the agent toward pos once on Activate and completes on the first Process.
 */
using UnityEngine;

[System.Serializable]
public class GoalRotateToPosition : Goal
{
	public Vector3 pos;

	public GoalRotateToPosition()
	{
		goalName = "RotateToPosition";
	}

	public override void Activate()
	{
		base.Activate();
		agent.movement.RotateToPosition(pos);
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
