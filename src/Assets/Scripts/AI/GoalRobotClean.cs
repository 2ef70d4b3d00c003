/*
 * Sends a robot to clear away cleaningObject, using a GoalPathToObject subgoal to walk there.
 * Within 0.8 units, a body tagged Agent is made to vanish, while any other object is destroyed.
 * After either outcome, the agent's mostRecentCleaningFocus is cleared.
 */
using UnityEngine;

[System.Serializable]
public class GoalRobotClean : Goal
{
	public PlayfieldObject cleaningObject;

	public GoalRobotClean()
	{
		goalName = "RobotClean";
		goalCode = goalType.RobotClean;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("Normal");
		if (cleaningObject != null)
		{
			GoalPathToObject goalPathToObject = new GoalPathToObject();
			goalPathToObject.pathToObject = cleaningObject;
			brain.AddSubgoal(this, goalPathToObject);
		}
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		// Gives up when there is nothing to clean or pathing is 2. After a clean, cleaningObject
		// is null, so later calls take this branch.
		if (cleaningObject == null || agent.pathing == 2)
		{
			brain.RemoveAllSubgoals(this);
			agent.mostRecentCleaningFocus = null;
			return;
		}
		if (Vector2.Distance(agent.tr.position, cleaningObject.tr.position) < 0.8f)
		{
			brain.RemoveAllSubgoals(this);
			agent.movement.RotateToObject(cleaningObject);
			// The tag check is what makes the cast to Agent valid. A body is hidden rather than
			// destroyed, and in multiplayer mode the vanish is repeated on its multiplayer object.
			if (cleaningObject.CompareTag("Agent"))
			{
				Agent body = (Agent)cleaningObject;
				body.statusEffects.Disappear();
				body.bodyVanished = true;
				gc.spawnerMain.SpawnStateIndicator(body, "NoAnim");
				body.SpawnParticleEffect("Spawn", body.tr.position);
				if (gc.multiplayerMode)
				{
					body.objectMult.Disappear();
				}
			}
			else
			{
				cleaningObject.DestroyMe();
			}
			gc.audioHandler.Play(agent, "SpawnOnClients");
			agent.mostRecentCleaningFocus = null;
			cleaningObject = null;
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
	}
}
