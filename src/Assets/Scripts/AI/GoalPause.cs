/*
 * Leaf goal that waits pauseTime seconds. Activate fixes an end time from Time.time, and Process
 * completes once that time is reached, so a zero pause completes on the first Process.
 */
using UnityEngine;

[System.Serializable]
public class GoalPause : Goal
{
	public float pauseTime;

	public float pauseEndTime;

	public GoalPause()
	{
		goalName = "Pause";
	}

	public override void Activate()
	{
		base.Activate();
		pauseEndTime = Time.time + pauseTime;
	}

	public override void Process()
	{
		base.Process();
		if (Time.time >= pauseEndTime)
		{
			SetGoalState("Completed");
		}
	}

	public override void Terminate()
	{
		base.Terminate();
	}
}
