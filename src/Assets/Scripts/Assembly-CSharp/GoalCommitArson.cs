/*
 * Base goal that walks an agent to arsonObject, pauses 1 to 1.5 seconds, and throws a Molotov
 * cocktail. Once the agent is within 4 units with 360 line of sight, the subgoals are cleared. If
 * the agent carries a Molotov, it is equipped when needed and an attack is triggered against the
 * object's agent, which clears the target.
 */
using UnityEngine;

[System.Serializable]
public class GoalCommitArson : Goal
{
	public ObjectReal arsonObject;

	public GoalCommitArson()
	{
		goalName = "CommitArson";
		goalCode = goalType.CommitArson;
		baseGoal = true;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("AttackFlee");
		GoalPathTo goalPathTo = new GoalPathTo();
		goalPathTo.pathToPosition = arsonObject.tr.position;
		brain.AddSubgoal(this, goalPathTo);
		GoalPause goalPause = new GoalPause();
		goalPause.pauseTime = Random.Range(1f, 1.5f);
		brain.AddSubgoal(this, goalPause);
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		// Without a Molotov, the subgoals are removed but arsonObject stays set, so this check
		// repeats on every call.
		if (arsonObject != null && Vector2.Distance(agent.tr.position, arsonObject.tr.position) < 4f && agent.movement.HasLOSPosition(arsonObject.curPosition, "360"))
		{
			brain.RemoveAllSubgoals(this);
			if (agent.inventory.HasItem("MolotovCocktail"))
			{
				bool flag = true;
				if (agent.inventory.equippedWeapon != null && agent.inventory.equippedWeapon.invItemName == "MolotovCocktail")
				{
					flag = false;
				}
				if (flag)
				{
					agent.inventory.EquipWeapon(agent.inventory.FindItem("MolotovCocktail"), false);
				}
				// The attack is aimed at the object's agent representation.
				agent.opponent = arsonObject.objectAgent;
				agent.gun.CheckAttack(false);
				agent.didArson = true;
				agent.curArsonTarget = null;
				arsonObject = null;
				agent.movement.PathStop();
			}
		}
		// When pathing equals 2 or wanderers need a repath, the target and subgoals are dropped.
		if (agent.pathing == 2 || gc.wanderersNeedRepath)
		{
			agent.curArsonTarget = null;
			brain.RemoveAllSubgoals(this);
		}
		// Keeps the final destination on the object's current position on every call.
		if (arsonObject != null)
		{
			agent.SetFinalDestPosition(arsonObject.curPosition);
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
	}
}
