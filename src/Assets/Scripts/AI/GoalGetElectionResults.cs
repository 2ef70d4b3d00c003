/*
 * Moves the Mayor, the Clerk and mayor guards through an election that is kept on event triggers.
 * Activation sends a free agent to its spot: the trigger itself for the Mayor and Clerk, a nearby
 * tile for guards, and the zero vector for anyone else. On each tick at rest within 1.28 of that
 * spot, the Mayor reacts to assignedEventTrigger's state and the Clerk steps assignedEventTrigger2
 * through its announcement states. If a trigger's agent disappears, the Clerk or Mayor returns to
 * its previous default goal.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GoalGetElectionResults : Goal
{
    /// <summary>
    /// This counts Process calls while an announcement state waits, not elapsed time; each wait
    /// ends after 15 calls.
    /// </summary>
    private float announcingWinnerTime;

    /// <summary>
    /// The spot stays zero for agents that are not the Mayor, Clerk or a guard, and keeps its
    /// previous value for prisoners and escapees.
    /// </summary>
    private Vector2 myPos;

    public GoalGetElectionResults()
    {
        goalName = "GetElectionResults";
        goalCode = goalType.GetElectionResults;
        baseGoal = true;
    }

    public override void Activate()
    {
        base.Activate();
        baseGoal = true;
        agent.SetTraversable("AttackFlee");
        // Prisoners and escapees get no spot or path but still get the angle tracking below.
        if (agent.prisoner == 0 && agent.prisonEscape == 0)
        {
            myPos = Vector2.zero;
            if (agent.agentName == "Mayor")
            {
                myPos = agent.assignedEventTrigger.tr.position;
            }
            else if (agent.agentName == "Clerk")
            {
                myPos = agent.assignedEventTrigger.tr.position;
            }
            else if (agent.guardingMayor)
            {
                myPos = gc.tileInfo.FindLocationNearLocation(agent.assignedEventTrigger.tr.position, agent, 0.32f, 0.64f, false, true);
            }
            // An agent already within 0.2 of the spot, for example 0.1 away, adds no path.
            if (Vector2.Distance(agent.tr.position, myPos) > 0.2f)
            {
                GoalPathTo goalPathTo = new GoalPathTo();
                goalPathTo.pathToPosition = myPos;
                brain.AddSubgoal(this, goalPathTo);
            }
        }
        agent.needsCurAngle = true;
        agent.curAngle = agent.tr.eulerAngles.z;
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
        if (agent.pathing == 0)
        {
            if (Vector2.Distance(agent.curPosition, myPos) <= 1.28f)
            {
                if (agent.agentName == "Mayor")
                {
                    // While the election runs, the Mayor holds triggerCount at 1 and cannot be
                    // bumped.
                    if (agent.assignedEventTrigger.triggerState == "RunningElection")
                    {
                        agent.assignedEventTrigger.triggerCount = 1;
                        agent.cantBump = true;
                    }
                    else if (agent.assignedEventTrigger.triggerState == "ElectionDoneMayor")
                    {
                        // The Mayor keeps office. It and every agent with this default goal return
                        // to their previous default goals and the Mayor's initial chunk, leave
                        // their gang, take leash 1 and run back. In a Mansion or MayorHouse chunk
                        // they also get owner 1 and property protection 2.
                        agent.SetDefaultGoal(agent.previousDefaultGoal);
                        agent.startingChunk = agent.initialStartingChunk;
                        agent.cantBump = false;
                        agent.SayDialogue("WonElection");
                        for (int i = 0; i < agent.gc.agentList.Count; i++)
                        {
                            Agent otherAgent = agent.gc.agentList[i];
                            if (otherAgent.defaultGoalCode == goalType.GetElectionResults)
                            {
                                otherAgent.SetDefaultGoal(otherAgent.previousDefaultGoal);
                                otherAgent.startingChunk = agent.initialStartingChunk;
                                otherAgent.modLeashes = 1;
                                otherAgent.gang = 0;
                                otherAgent.gangMembers.Clear();
                                otherAgent.SetRunBackToPosition(true);
                                if (agent.startingChunkRealDescription == "Mansion" || agent.startingChunkRealDescription == "MayorHouse")
                                {
                                    otherAgent.oma.modProtectsProperty = 2;
                                    otherAgent.ownerID = 1;
                                }
                            }
                        }
                        agent.gang = 0;
                    }
                    else if (agent.assignedEventTrigger.triggerState == "ElectionDonePlayer")
                    {
                        // The player wins. The Mayor wanders far following the trigger agent,
                        // loses isMayor, and the winner gains WonElectionPoints. The other
                        // participants are reset as in the branch above and also stop guarding the
                        // mayor.
                        agent.SetDefaultGoal("WanderFar");
                        agent.cantBump = false;
                        agent.SetFollowing(agent.assignedEventTrigger.triggerAgent);
                        agent.isMayor = false;
                        agent.SayDialogue("LostElection");
                        agent.assignedEventTrigger.triggerAgent.skillPoints.AddPoints("WonElectionPoints");
                        for (int j = 0; j < agent.gc.agentList.Count; j++)
                        {
                            Agent otherAgent = agent.gc.agentList[j];
                            if (otherAgent.defaultGoalCode == goalType.GetElectionResults)
                            {
                                otherAgent.SetDefaultGoal(otherAgent.previousDefaultGoal);
                                otherAgent.startingChunk = agent.initialStartingChunk;
                                otherAgent.modLeashes = 1;
                                otherAgent.gang = 0;
                                otherAgent.gangMembers.Clear();
                                otherAgent.SetRunBackToPosition(true);
                                otherAgent.guardingMayor = false;
                                if (agent.startingChunkRealDescription == "Mansion" || agent.startingChunkRealDescription == "MayorHouse")
                                {
                                    otherAgent.oma.modProtectsProperty = 2;
                                    otherAgent.ownerID = 1;
                                }
                            }
                        }
                        agent.gang = 0;
                    }
                }
                else if (agent.agentName == "Clerk")
                {
                    // The Clerk reads its state from assignedEventTrigger2 but sets triggerCount
                    // on assignedEventTrigger.
                    if (agent.assignedEventTrigger2.triggerState == "RunningElection")
                    {
                        agent.assignedEventTrigger.triggerCount = 1;
                        agent.cantBump = true;
                        // When the second trigger's count reaches 1, the Clerk resets it and moves
                        // to ReadyToAnnounceElectionWinner. AnnouncingElectionWinner is never set
                        // by this goal.
                        if (agent.assignedEventTrigger2.triggerCount == 1)
                        {
                            agent.assignedEventTrigger2.triggerCount = 0;
                            agent.assignedEventTrigger2.triggerState = "ReadyToAnnounceElectionWinner";
                            agent.SayDialogue("ReadyToGiveResults");
                        }
                    }
                    else if (agent.assignedEventTrigger2.triggerState == "AnnouncingElectionWinner")
                    {
                        announcingWinnerTime++;
                        // On the 15th call the counter resets to 0. If triggerBool is true, the
                        // player has won: the Clerk announces it and unlocks WinElection directly
                        // for a local winner or by RPC otherwise.
                        if (announcingWinnerTime >= 15f)
                        {
                            announcingWinnerTime = 0f;
                            if (agent.assignedEventTrigger2.triggerBool)
                            {
                                agent.SayDialogue("PlayerWonElection");
                                agent.assignedEventTrigger2.triggerState = "ElectionWinnerAnnouncedPlayer";
                                if (agent.assignedEventTrigger2.triggerAgent.localPlayer)
                                {
                                    gc.unlocks.DoUnlock("WinElection", "Extra");
                                }
                                else
                                {
                                    agent.assignedEventTrigger2.triggerAgent.objectMult.CallRpcUnlock("WinElection", "Extra");
                                }
                            }
                            else
                            {
                                agent.SayDialogue("MayorWonElection");
                                agent.assignedEventTrigger2.triggerState = "ElectionWinnerAnnouncedMayor";
                            }
                        }
                    }
                    else if (agent.assignedEventTrigger2.triggerState == "ElectionWinnerAnnouncedPlayer")
                    {
                        // After 15 more calls the state becomes ElectionDonePlayer, the ending
                        // records a WonElection turnover, and the Clerk returns to its previous
                        // default goal.
                        announcingWinnerTime++;
                        if (announcingWinnerTime >= 15f)
                        {
                            agent.assignedEventTrigger2.triggerState = "ElectionDonePlayer";
                            gc.ending.SetMayorTurnover("WonElection");
                            agent.SetDefaultGoal(agent.previousDefaultGoal);
                        }
                    }
                    else if (agent.assignedEventTrigger2.triggerState == "ElectionWinnerAnnouncedMayor")
                    {
                        announcingWinnerTime++;
                        if (announcingWinnerTime >= 15f)
                        {
                            agent.assignedEventTrigger2.triggerState = "ElectionDoneMayor";
                            agent.SetDefaultGoal(agent.previousDefaultGoal);
                        }
                    }
                }
            }
            else
            {
                // Away from the spot, the first trigger's count drops back to 0, undoing the 1 set
                // above.
                agent.assignedEventTrigger.triggerCount = 0;
            }
            // At rest the agent is made inactive. It turns to 270 unless it is a prisoner or
            // escapee, or its startingAngle is 90.
            agent.agentActive = false;
            if (agent.prisoner == 0 && agent.prisonEscape == 0 && agent.startingAngle != 90)
            {
                agent.movement.RotateToAngleTransform(270);
            }
        }
        if (agent.agentName == "Clerk")
        {
            // A missing trigger agent ends the Clerk's part and clears the state. For the Mayor,
            // it repeats the Mayor-wins reset but leaves gangMembers and the property settings
            // alone.
            if (agent.assignedEventTrigger2.triggerAgent == null)
            {
                agent.SetDefaultGoal(agent.previousDefaultGoal);
                agent.assignedEventTrigger2.triggerState = string.Empty;
            }
        }
        else if (agent.agentName == "Mayor" && agent.assignedEventTrigger.triggerAgent == null)
        {
            agent.SetDefaultGoal(agent.previousDefaultGoal);
            agent.startingChunk = agent.initialStartingChunk;
            agent.cantBump = false;
            agent.SayDialogue("WonElection");
            for (int k = 0; k < agent.gc.agentList.Count; k++)
            {
                Agent otherAgent = agent.gc.agentList[k];
                if (otherAgent.defaultGoalCode == goalType.GetElectionResults)
                {
                    otherAgent.SetDefaultGoal(otherAgent.previousDefaultGoal);
                    otherAgent.startingChunk = agent.initialStartingChunk;
                    otherAgent.modLeashes = 1;
                    otherAgent.gang = 0;
                    otherAgent.SetRunBackToPosition(true);
                }
            }
            agent.gang = 0;
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
        agent.needsCurAngle = false;
        // Termination always releases the first trigger's count and the bump lock, whatever the
        // agent's role.
        agent.assignedEventTrigger.triggerCount = 0;
        agent.cantBump = false;
    }
}
