/*
 * Sends an agent to pick up an Item. Activation stores the item's invItem, adds path-to-object and
 * pick-up subgoals, and uses AttackFlee traversal. Processing restores the previous default goal
 * if the item is null, has fallen in a hole or is inactive, and ends the path early within 0.64 of
 * the item. Termination clears subgoals, restores the previous default goal and sets Normal
 * traversal.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GoalGoGet : Goal
{
    public Item item;

    public InvItem invItem;

    public GoalGoGet()
    {
        goalName = "GoGet";
        goalCode = goalType.GoGet;
    }

    public override void Activate()
    {
        base.Activate();
        invItem = item.invItem;
        GoalPathToObject goalPathToObject = new GoalPathToObject();
        goalPathToObject.pathToObject = item;
        brain.AddSubgoal(this, goalPathToObject);
        GoalPickUp goalPickUp = new GoalPickUp();
        goalPickUp.item = item;
        brain.AddSubgoal(this, goalPickUp);
        agent.SetTraversable("AttackFlee");
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        if (item == null)
        {
            agent.SetDefaultGoal(agent.previousDefaultGoal);
        }
        else if (item.fellInHole || !item.go.activeSelf)
        {
            agent.SetDefaultGoal(agent.previousDefaultGoal);
        }
        // The item != null guard is needed because the branches above do not return.
        if (item != null && agent.pathing == 1 && Vector2.Distance(agent.tr.position, item.tr.position) < 0.64f)
        {
            brain.TerminateSubgoalType(this, "PathToObject");
            brain.RemoveSubgoalType(this, "PathToObject");
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        agent.SetDefaultGoal(agent.previousDefaultGoal);
        agent.SetTraversable("Normal");
    }
}
