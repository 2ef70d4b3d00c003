/*
 * Runs the agent to alarmButton with AttackFlee traversal. Within 0.96 units, it presses the
 * button: it sets usedAlarmButton, plays the alarm sound, calls DoLockdown and, if fleeingAgent is
 * set, tattles on that agent. A pathing value of 2 drops the subgoals.
 */
using UnityEngine;

[System.Serializable]
public class GoalTattle : Goal
{
	public AlarmButton alarmButton;

	public Agent fleeingAgent;

	public GoalTattle()
	{
		goalName = "Tattle";
		goalCode = goalType.Tattle;
	}

	public override void Activate()
	{
		base.Activate();
		agent.SetTraversable("AttackFlee");
		GoalPathToObject goalPathToObject = new GoalPathToObject();
		goalPathToObject.pathToObject = alarmButton;
		brain.AddSubgoal(this, goalPathToObject);
	}

	public override void Process()
	{
		base.Process();
		brain.ProcessSubgoals(this);
		brain.ReactivateIfFailed(this);
		if (agent.pathing == 2)
		{
			brain.RemoveAllSubgoals(this);
			return;
		}
		if (alarmButton != null && Vector2.Distance(agent.tr.position, alarmButton.tr.position) < 0.96f)
		{
			brain.RemoveAllSubgoals(this);
			agent.movement.RotateToObject(alarmButton);
			agent.usedAlarmButton = true;
			gc.audioHandler.Play(agent, "AlarmButton");
			alarmButton.DoLockdown();
			if (fleeingAgent != null)
			{
				agent.TattleOnAgent(fleeingAgent);
			}
			// Nulling the button means the press happens only once per goal.
			alarmButton = null;
		}
	}

	public override void Terminate()
	{
		base.Terminate();
		brain.RemoveAllSubgoals(this);
	}
}
