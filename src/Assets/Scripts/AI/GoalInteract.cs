/// <summary>
/// Holds the agent still and keeps it turned toward interactingAgent, re-aiming on every Process so
/// the agent tracks its partner as it moves. With a null partner, the agent just stays stopped.
/// </summary>
[System.Serializable]
public class GoalInteract : Goal
{
	public Agent interactingAgent;

	public GoalInteract()
	{
		goalName = "Interact";
		goalCode = goalType.Interact;
	}

	public override void Activate()
	{
		base.Activate();
		baseGoal = true;
		agent.movement.PathStop();
		agent.pathing = 0;
		if (interactingAgent != null)
		{
			agent.movement.RotateToObject(interactingAgent.go);
		}
	}

	public override void Process()
	{
		base.Process();
		if (interactingAgent != null)
		{
			agent.movement.RotateToObject(interactingAgent.go);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
	}
}
