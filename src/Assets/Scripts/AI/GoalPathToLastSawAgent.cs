/*
 * Leaf goal that paths to where the agent last saw pathToAgent, as stored in its relationship
 * record. It completes when pathing returns to 0 or the agent is within 0.32 units.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToLastSawAgent : Goal
{
	public Agent pathToAgent;

	public Vector2 lastSawPosition;

	public GoalPathToLastSawAgent()
	{
		goalName = "PathToLastSawAgent";
	}

	public override void Activate()
	{
		base.Activate();
		lastSawPosition = agent.relationships.GetRelationship(pathToAgent).lastSawPosition;
		agent.SetFinalDestObject(null);
		agent.SetFinalDestPosition(lastSawPosition);
		agent.pathfindingAI.rePath = true;
		agent.pathing = 1;
	}

	public override void Process()
	{
		base.Process();
		Vector2 newLastSawPosition = agent.relationships.GetRelationship(pathToAgent).lastSawPosition;
		// A new sighting moves the destination and sets pathing back to 1, so the chase continues
		// instead of completing at the old spot.
		if (newLastSawPosition != lastSawPosition)
		{
			lastSawPosition = newLastSawPosition;
			agent.SetFinalDestPosition(lastSawPosition);
			agent.pathing = 1;
		}
		if (agent.pathing == 0 || Vector2.Distance(agent.tr.position, lastSawPosition) < 0.32f)
		{
			SetGoalState("Completed");
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		agent.movement.PathStop();
		agent.pathing = 0;
		agent.walking = false;
	}
}
