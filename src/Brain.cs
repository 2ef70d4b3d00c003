/*
 * Runs a goal-driven brain for an agent. Each Goal holds an ordered list of subgoals, and the
 * Brain processes only the front one, removing it once it is completed or failed so the next can
 * run. A goal with no subgoals left becomes Completed, unless it is a base goal, which stays
 * Active. AddSubgoal wires each child to its parent's controller, agent and brain. Start seeds the
 * list with one InitialGoal, and RecycleStart reruns it after RevertAllVars clears the state. The
 * methods ending in 2 work on bare lists.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Goal
{
	//used with all goals
	public GameController gc;
	public Agent agent;
	public Brain brain;
	public string goalName;
	public goalType goalCode;
	public goalStatus goalStateCode;
	//used with goals that have subgoals
	public bool baseGoal;
	public Goal parentGoal;
	/// <summary>
	/// goalState and goalStateCode are kept in step by hand. SetGoalState updates both, while other
	/// code writes the two fields directly.
	/// </summary>
	public string goalState = "Inactive";
	public List<Goal> SubGoals = new List<Goal>();

	public virtual void Activate()
	{

		goalState = "Active";
		goalStateCode = goalStatus.Active;
	}

	public virtual void Process()
	{

		// Moves only an Inactive goal to Active; a goal in any other state is left as it is.
		brain.ActivateIfInactive(this);
	}

	public virtual void Terminate()
	{

	}

	public void SetGoalState(string myGoalState)
	{
		goalState = myGoalState;
		// A name that matches no case sets goalState but leaves goalStateCode unchanged.
		switch (goalState)
		{
			case "Inactive":
				goalStateCode = goalStatus.Inactive;
				break;
			case "Active":
				goalStateCode = goalStatus.Active;
				break;
			case "Completed":
				goalStateCode = goalStatus.Completed;
				break;
			case "Failed":
				goalStateCode = goalStatus.Failed;
				break;
		}
	}
}

public class Brain : MonoBehaviour
{
	private GameController gc;
	private Agent agent;
	public bool active;
	public List<Goal> Goals = new List<Goal>();

	public void RevertAllVars()
	{

		Goals.Clear();
		active = false;
		StopAllCoroutines();
		CancelInvoke();
	}

	void Start()
	{
		//starting goal
		Goal myGoal1 = new Goal();
		myGoal1.goalName = "InitialGoal";
		myGoal1.goalCode = goalType.InitialGoal;
		myGoal1.brain = this;
		Goals.Add(myGoal1);
	}

	public void RecycleStart()
	{
		Start();
	}

	public void ProcessSubgoals(Goal goal)
	{

		if (goal.SubGoals.Count != 0)
		{
			// For example, with subgoals [A Completed, B Inactive], A is terminated and removed,
			// and then B is processed, which activates it.
			if (goal.SubGoals[0].goalStateCode == goalStatus.Failed || goal.SubGoals[0].goalStateCode == goalStatus.Completed)
			{
				goal.SubGoals[0].Terminate();
				RemoveSubgoal(goal, goal.SubGoals[0]);
			}
			if (goal.SubGoals.Count > 0) { goal.SubGoals[0].Process(); }


		}

		// This check runs after processing, so a last subgoal that has just finished still counts
		// until the next call removes it. Until then the parent stays Active.
		if (goal.SubGoals.Count == 0 && goal.baseGoal == false)
		{
			goal.goalState = "Completed";
			goal.goalStateCode = goalStatus.Completed;
		}
		else
		{
			goal.goalState = "Active";
			goal.goalStateCode = goalStatus.Active;
		}
	}

	public void AddSubgoal(Goal goal, Goal subGoal)
	{
		goal.SubGoals.Add(subGoal);
		subGoal.goalState = "Inactive";
		subGoal.goalStateCode = goalStatus.Inactive;
		subGoal.parentGoal = goal;
		subGoal.gc = goal.gc;
		subGoal.agent = goal.agent;
		subGoal.brain = goal.brain;

	}

	public void RemoveSubgoal(Goal goal, Goal subGoal)
	{
		goal.SubGoals.Remove(subGoal);
	}

	public void RemoveSubgoalType(Goal goal, string type)
	{
		// Removes only the first subgoal with that name. The break ends the loop right after the
		// removal, so enumeration never continues over the changed list.
		foreach (Goal subGoal in goal.SubGoals)
		{
			if (subGoal.goalName == type)
			{
				goal.SubGoals.Remove(subGoal);
				break;
			}

		}
	}

	public void RemoveAllSubgoals(Goal goal)
	{
		if (goal.SubGoals.Count > 0)
		{
			// Only the front subgoal is terminated before the whole list is cleared.
			if (goal.SubGoals[0] != null)
			{
				TerminateSubgoal(goal.SubGoals[0]);
			}

			goal.SubGoals.Clear();
		}
	}

	public void TerminateSubgoal(Goal subGoal)
	{
		subGoal.Terminate();
	}

	public void TerminateSubgoalType(Goal goal, string type)
	{
		foreach (Goal subGoal in goal.SubGoals)
		{
			if (subGoal.goalName == type)
			{
				subGoal.Terminate();
			}

		}
	}

	public void ReactivateIfFailed(Goal goal)
	{
		if (goal.SubGoals.Count > 0)
		{
			// Reactivates the parent goal, not the failed subgoal.
			if (goal.SubGoals[0].goalStateCode == goalStatus.Failed)
			{
				goal.Activate();
			}
		}
	}

	public void ActivateIfInactive(Goal goal)
	{
		if (goal.goalStateCode == goalStatus.Inactive)
		{
			goal.Activate();
		}
	}

	public bool HasGoal(Goal goal, string goalName)
	{
		if (goal.goalName == goalName)
		{
			return true;
		}
		// Follows only the front subgoal at each level, so a match inside a later subgoal is not
		// found. HasGoalDeep searches every subgoal instead.
		if (goal.SubGoals.Count > 0)
		{
			if (goal.SubGoals[0].goalName == goalName)
			{
				return true;
			}
			else
			{
				return HasGoal(goal.SubGoals[0], goalName);
			}
		}
		else
		{
			return false;
		}
	}

	public bool HasGoalDeep(Goal goal, string goalName)
	{
		if (goal.goalName == goalName)
		{
			return true;
		}
		if (goal.SubGoals.Count > 0)
		{
			foreach (Goal subGoal in goal.SubGoals)
			{
				if (HasGoalDeep(subGoal, goalName))
				{
					return true;
				}
			}
			return false;
		}
		else
		{
			return false;
		}
	}














	//oldNonMonobehaviour
	public string ProcessSubgoals2(List<Goal> myGoals)
	{
		if (myGoals.Count == 0)
		{
			return "Completed";
		}
		else
		{
			return "Active";
		}

	}

	public void AddSubgoal2(List<Goal> myGoals, string goalName)
	{
		Goal newGoal = new Goal();
		myGoals.Add(newGoal);
		newGoal.goalName = goalName;
		newGoal.goalState = "Inactive";
		newGoal.goalStateCode = goalStatus.Inactive;

	}

	public void RemoveSubgoal2(List<Goal> myGoals, string goalName)
	{
		foreach (Goal goal in myGoals)
		{
			if (goal.goalName == goalName)
			{
				myGoals.Remove(goal);
				break;
			}
		}
	}

	public void RemoveAllSubgoals2(List<Goal> myGoals)
	{
		TerminateSubgoal2(myGoals[0].SubGoals);
		myGoals.Clear();
	}

	public void TerminateSubgoal2(List<Goal> myGoals)
	{

	}

	public void ReactivateIfFailed2(List<Goal> myGoals)
	{
		if (myGoals[0].goalStateCode == goalStatus.Failed)
		{

		}
	}

	public void ActivateIfInactive2(List<Goal> myGoals)
	{
		if (myGoals[0].goalStateCode == goalStatus.Inactive)
		{

		}
	}

	public void CreateSubgoalArray2(List<Goal> myGoals)
	{

	}

	public void DestroySubgoalArray2(List<Goal> myGoals)
	{

	}

	public string GetSubgoal2(List<Goal> myGoals)
	{
		return myGoals[0].goalName;
	}

	public bool HasGoal2(List<Goal> myGoals, string goalName)
	{
		// Expects a non-empty list, since index 0 is read first, and descends through the first
		// entry only.
		if (myGoals[0].goalName == goalName)
		{
			return true;
		}
		if (myGoals[0].SubGoals.Count != 0)
		{
			return HasGoal2(myGoals[0].SubGoals, goalName);
		}
		return false;
	}

}
