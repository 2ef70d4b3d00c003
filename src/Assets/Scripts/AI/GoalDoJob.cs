/*
 * Runs one job for an agent, chosen by the curJob string. Activation copies the job onto the agent
 * unless jobTransitioning is set, then adds the subgoal that job needs. Follow, Ruckus,
 * LockpickDoor and HackSomething each get one subgoal, GoHere gets a path plus a very long pause,
 * and Attack gets a path to its target. Processing abandons Attack, Ruckus and GoHere when pathing
 * is 2; otherwise it keeps the final destination set to assignedPos. Termination may start the
 * job-transition coroutine, then resets the job to Follow or to none.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GoalDoJob : Goal
{
    public Agent workingForAgent;

    public string curJob;

    public jobType curJobCode;

    public Agent assignedAgent;

    public ObjectReal assignedObject;

    public Vector3 assignedPos;

    public GoalDoJob()
    {
        goalName = "DoJob";
        goalCode = goalType.DoJob;
    }

    public override void Activate()
    {
        base.Activate();
        // During a job transition the agent's job fields stay as they are, but curJob still
        // chooses the subgoal below.
        if (!agent.jobTransitioning)
        {
            agent.job = curJob;
            agent.jobCode = curJobCode;
        }
        if (curJob == "Follow")
        {
            agent.SetTraversable("Normal");
            GoalFollow goalFollow = new GoalFollow();
            // The agent follows the hiring agent if one was given, and otherwise whoever
            // agent.following already holds.
            if (workingForAgent != null)
            {
                goalFollow.followingAgent = workingForAgent;
            }
            else
            {
                goalFollow.followingAgent = agent.following;
            }
            brain.AddSubgoal(this, goalFollow);
        }
        else if (curJob == "Ruckus")
        {
            GoalRuckus goalRuckus = new GoalRuckus();
            brain.AddSubgoal(this, goalRuckus);
        }
        else if (curJob == "LockpickDoor")
        {
            GoalLockpickDoor goalLockpickDoor = new GoalLockpickDoor();
            brain.AddSubgoal(this, goalLockpickDoor);
        }
        else if (curJob == "HackSomething")
        {
            GoalHackSomething goalHackSomething = new GoalHackSomething();
            brain.AddSubgoal(this, goalHackSomething);
        }
        else if (curJob == "GoHere")
        {
            if (agent.slaveOwners.Count > 0)
            {
                agent.SetTraversable("NoDoors");
            }
            GoalPathTo goalPathTo = new GoalPathTo();
            goalPathTo.pathToPosition = assignedPos;
            brain.AddSubgoal(this, goalPathTo);
            GoalPause goalPause = new GoalPause();
            // A pause this long holds the agent at assignedPos for the rest of the job.
            goalPause.pauseTime = 9999999f;
            brain.AddSubgoal(this, goalPause);
        }
        else if (curJob == "Attack")
        {
            // This reads the agent's own assignedAgent, not this goal's field. The target is set
            // to Hateful with hate 25, and it is set to hate back the same way only if it
            // currently sees this agent as Aligned.
            agent.relationships.SetRel(agent.assignedAgent, "Hateful");
            agent.relationships.SetRelHate(agent.assignedAgent, 25);
            if (agent.assignedAgent.relationships.GetRel(agent) == "Aligned")
            {
                agent.assignedAgent.relationships.SetRel(agent, "Hateful");
                agent.assignedAgent.relationships.SetRelHate(agent, 25);
            }
            agent.SetTraversable("NoDoors");
            // An object-backed target is reached by pathing to its real object's objectAgent. A
            // dangerousAttackable object overrides the NoDoors traversal with
            // AttackingDangerousObject.
            if (agent.assignedAgent.objectAgent)
            {
                if (agent.assignedAgent.assignedObjectReal != null && agent.assignedAgent.assignedObjectReal.dangerousAttackable)
                {
                    agent.SetTraversable("AttackingDangerousObject");
                }
                GoalPathToObject goalPathToObject = new GoalPathToObject();
                goalPathToObject.pathToObject = agent.assignedAgent.assignedObjectReal.objectAgent;
                brain.AddSubgoal(this, goalPathToObject);
            }
            else
            {
                GoalPathToAgent goalPathToAgent = new GoalPathToAgent();
                goalPathToAgent.pathToAgent = agent.assignedAgent;
                brain.AddSubgoal(this, goalPathToAgent);
            }
        }
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        // Only these three jobs give up here. Subgoals, the job and the big job are cleared and
        // the agent says CantPath. An object target also has its relationship reset to Neutral
        // with zero hate, undoing the Attack setup.
        if (agent.pathing == 2 && (curJob == "Attack" || curJob == "Ruckus" || curJob == "GoHere"))
        {
            brain.RemoveAllSubgoals(this);
            agent.job = string.Empty;
            agent.jobCode = jobType.None;
            agent.jobBig = string.Empty;
            agent.jobBigCode = jobType.None;
            agent.SayDialogue("CantPath");
            if (agent.assignedAgent != null && agent.assignedAgent.objectAgent)
            {
                agent.relationships.SetRel(agent.assignedAgent, "Neutral");
                agent.relationships.SetRelHate(agent.assignedAgent, 0);
            }
        }
        else if (assignedPos != Vector3.zero && agent.blockedByDoor == null && agent.finalDestPosition == Vector3.zero)
        {
            agent.SetFinalDestPosition(assignedPos);
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        if (curJob == "Ruckus" || curJob == "HackSomething" || curJob == "LockpickDoor")
        {
            agent.StartCoroutine(agent.JobTransition());
        }
        // An agent that still follows someone and has no job falls back to Follow; in every other
        // case the job is cleared.
        if (agent.following != null && agent.job == string.Empty)
        {
            agent.job = "Follow";
            agent.jobCode = jobType.Follow;
        }
        else
        {
            agent.job = string.Empty;
            agent.jobCode = jobType.None;
        }
        if (curJob == "Attack" && agent.curTraversable != "Normal")
        {
            agent.SetTraversable("Normal");
        }
    }
}
