/*
 * Makes an agent flee from fleeingAgent, keeping it in flee combat with that agent as its
 * opponent. During activation, an eligible UpperCruster may head for the nearest usable alarm
 * button instead of running. Mayor guards are set to follow a fleeing mayor. Otherwise a path to a
 * flee spot and a 180-degree turn are added, and a flee indicator and noise may be spawned.
 * Processing reasserts the combat state every tick, and termination clears it and restores Normal
 * traversal.
 */
using UnityEngine;

[System.Serializable]
public class GoalFlee : Goal
{
    public Agent fleeingAgent;

    public GoalFlee()
    {
        goalName = "Flee";
        goalCode = goalType.Flee;
    }

    public override void Activate()
    {
        base.Activate();
        bool skipFlee = false;
        bool usingAlarmButton = false;
        bool skipFleeOther = false;
        agent.inFleeCombat = true;
        agent.SetOpponent(fleeingAgent);
        // The alarm route applies only to an UpperCruster with no slave owners and no used button,
        // who has not already tattled on this attacker, fleeing a non-enforcer.
        if (agent.agentName == "UpperCruster" && !fleeingAgent.enforcer && agent.slaveOwners.Count == 0 && !agent.tattledOnAgents.Contains(fleeingAgent) && !agent.usedAlarmButton)
        {
            AlarmButton alarmButton = null;
            float closestDistance = 99999f;
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                if (gc.objectRealList[i].objectName == "AlarmButton")
                {
                    float distance = Vector2.Distance(agent.tr.position, gc.objectRealList[i].tr.position);
                    AlarmButton button = (AlarmButton)gc.objectRealList[i];
                    // The nearest AlarmButton is chosen that is under 20 away, switched off and
                    // matching the agent's prisoner value. For example, buttons at 5 and 12 give
                    // the one at 5, and a button at 25 is ignored.
                    if (distance < closestDistance && distance < 20f && !button.switchOn && button.prisonObject == agent.prisoner)
                    {
                        closestDistance = distance;
                        alarmButton = button;
                    }
                }
            }
            if (alarmButton != null)
            {
                usingAlarmButton = true;
                GoalTattle goalTattle = new GoalTattle();
                goalTattle.alarmButton = alarmButton;
                goalTattle.fleeingAgent = fleeingAgent;
                brain.AddSubgoal(this, goalTattle);
            }
        }
        if (agent.isMayor)
        {
            for (int j = 0; j < gc.agentList.Count; j++)
            {
                if (gc.agentList[j].guardingMayor)
                {
                    gc.agentList[j].SetFollowing(agent);
                }
            }
        }
        if (!skipFlee && !usingAlarmButton && !skipFleeOther)
        {
            GoalPathTo goalPathTo = new GoalPathTo();
            goalPathTo.pathToPosition = gc.tileInfo.FindFleeAgentLocation(agent, fleeingAgent);
            brain.AddSubgoal(this, goalPathTo);
            GoalRotate180 goalRotate180 = new GoalRotate180();
            brain.AddSubgoal(this, goalRotate180);
        }
        // The direction change and AttackFlee traversal apply whether or not the alarm route was
        // chosen.
        agent.pathfindingAI.DoMustChangeDirection();
        if (!agent.fleeDontMakeNoise)
        {
            gc.spawnerMain.SpawnStateIndicator(agent, "Flee");
            gc.spawnerMain.SpawnNoise(agent.tr.position, 2f, null, "Flee", fleeingAgent);
        }
        agent.SetTraversable("AttackFlee");
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        agent.inFleeCombat = true;
        agent.SetOpponent(fleeingAgent);
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        agent.SetTraversable("Normal");
        agent.inFleeCombat = false;
        agent.SetOpponent(null);
    }
}
