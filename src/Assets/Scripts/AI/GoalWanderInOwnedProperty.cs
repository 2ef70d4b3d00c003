/*
 * Wander goal that passes true to FindWanderLocation, with its own name and goal code.
 */
using UnityEngine;

[System.Serializable]
public class GoalWanderInOwnedProperty : GoalWander
{
	public GoalWanderInOwnedProperty()
	{
		goalName = "WanderInOwnedProperty";
		goalCode = goalType.WanderInOwnedProperty;
	}

	protected override Vector2 WanderLocation()
	{
		return gc.tileInfo.FindWanderLocation(agent, true);
	}
}
