/*
 * Picks up item in one step. Activate interacts only if the item exists, is active and is under
 * 1.28 units away. Process completes on its first call whether or not the pickup happened.
 */
using UnityEngine;

[System.Serializable]
public class GoalPickUp : Goal
{
	public Item item;

	public GoalPickUp()
	{
		goalName = "PickUp";
	}

	public override void Activate()
	{
		base.Activate();
		if (item != null && item.go.activeSelf && Vector2.Distance(agent.tr.position, item.tr.position) < 1.28f)
		{
			agent.movement.RotateToObject(item);
			item.Interact(agent);
		}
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
