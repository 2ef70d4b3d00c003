/*
 * Wander goal whose destination comes from tileInfo.FindRandLocation instead.
 */
using UnityEngine;

[System.Serializable]
public class GoalWanderFar : GoalWander
{
	public GoalWanderFar()
	{
		goalName = "WanderFar";
		goalCode = goalType.WanderFar;
	}

	protected override Vector2 WanderLocation()
	{
		return gc.tileInfo.FindRandLocation(agent);
	}
}
