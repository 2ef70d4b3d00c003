/*
 * Runs the multiplayer session flow for one player's networked object. It covers the ready
 * handshakes, level changes, the all-dead check and finish screen, quitting, disconnect and
 * reconnect notices, appearance strings and state flags, and a ping heartbeat. Clients send
 * Commands that run on the server's copy of this object. The server then reaches every client
 * through ClientRpc, or only the sender's connection through TargetRpc. Many Rpc handlers return
 * early on the host (gc.serverPlayer) or on the owning local player, so each machine applies a
 * change only once. Shared state includes gotPlayerReady, setNewChar1 to setNewChar4,
 * timeLimitForPing, and the per-slot timeSinceLastPing counters, which are indexed by playerColor
 * minus one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield
{

    /// <summary>
    /// Runs on the server's copy of the sender's object. Only the first call does the world setup:
    /// it starts a map marker coroutine for every agent, object and item, applies the health and
    /// ghost state the client reported, and broadcasts RpcPlayerReady. The TargetPlayerReady reply
    /// sits outside that guard, so a repeated call still gets its acknowledgement without redoing
    /// the setup.
    /// </summary>
    [Command]
    public void CmdPlayerReady(float myHealth, bool myGhost)
    {
        Debug.Log("CmdPlayerReady " + this + " - " + gotPlayerReady + " - " + myHealth + " - " + myGhost);
        // gotPlayerReady is set before any further work, so a second command on this object skips
        // the marker spawning and the RpcPlayerReady broadcast.
        if (!gotPlayerReady)
        {
            gotPlayerReady = true;
            for (int i = 0; i < gc.agentList.Count; i ++)
            {
                StartCoroutine(gc.agentList[i].SpawnBigQuestMapMarker(true));
            }
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                StartCoroutine(gc.objectRealList[i].SpawnBigQuestMapMarker(true));
            }
            for (int i = 0; i < gc.itemList.Count; i++)
            {
                StartCoroutine(gc.itemList[i].SpawnBigQuestMapMarker(true));
            }

            //As server, set your health and ghost here:
            agent.health = myHealth;
            // A living player has ghost respawn stopped, its ghost flag cleared and its sprite
            // colour marked dirty so it is redrawn. A ghost player has its ghost respawn restarted
            // instead.
            if (!myGhost)
            {
                agent.statusEffects.StopRespawnAsGhost();
                agent.ghost = false;
                agent.objectSprite.agentColorDirty = true;
            }
            else
            {
                agent.statusEffects.RestartRespawnAsGhost();
            }
            RpcPlayerReady();
        }
        // The reply goes only to connectionToClient, which is the connection that sent this
        // command.
        TargetPlayerReady(connectionToClient);
    }

    /// <summary>
    /// Public entry point that forwards to the Command, so callers outside this class can trigger
    /// the ready handshake.
    /// </summary>
    public void CallCmdPlayerReady(float myHealth, bool myGhost)
    {
        CmdPlayerReady(myHealth, myGhost);
    }

    /// <summary>
    /// Runs only on the client that owns targetConnection. It sets that client's own
    /// gotPlayerReady, so the client knows the server accepted its ready message.
    /// </summary>
    [TargetRpc]
    public void TargetPlayerReady(NetworkConnection targetConnection)
    {
        Debug.Log("TargetPlayerReady");
        gotPlayerReady = true;
    }

    /// <summary>
    /// Runs on every client. The instance whose local player owns this object does nothing here.
    /// Every other instance waits in PlayerReadyWait until readyForObjects is true, then calls
    /// RealAwake.
    /// </summary>
    [ClientRpc]
    public void RpcPlayerReady()
    {
        if (!agent.localPlayer)
        {
            StartCoroutine(PlayerReadyWait());
        }
    }

    /// <summary>
    /// The server marks this agent as ready for objects and acknowledges only to the sender's
    /// connection, which then sets gotReadyForObjects.
    /// </summary>
    [Command]
    public void CmdReadyForObjects()
    {
        agent.readyForObjects = true;
        TargetReadyForObjects(connectionToClient);
    }

    public void CallCmdReadyForObjects()
    {
        CmdReadyForObjects();
    }

    [TargetRpc]
    public void TargetReadyForObjects(NetworkConnection targetConnection)
    {
        Debug.Log("TargetReadyForObjects");
        gotReadyForObjects = true;
    }

    /// <summary>
    /// Sets readyForObjects after a fixed ten-second wait, whether or not the acknowledgement has
    /// arrived.
    /// </summary>
    IEnumerator ReadyForObjects2()
    {
        yield return new WaitForSeconds(10);
        agent.readyForObjects = true;
    }

    /// <summary>
    /// The setupStats check stops a client whose player agent is already set up from running
    /// StartReal, RealAwake and AwakenObjects a second time. The order is the player agent first,
    /// then gc's awake, then the objects.
    /// </summary>
    [ClientRpc]
    public void RpcRealAwake()
    {
        Debug.Log("RpcRealAwake");
        if (!gc.playerAgent.setupStats)
        {
            gc.playerAgent.StartReal();
            gc.RealAwake();
            gc.AwakenObjects();
        }
    }

    /// <summary>
    /// Only a pure client acts here: not the server, is a client, and its player agent is not yet
    /// set up. On the host isServer is true, so the host never awakens through this path.
    /// </summary>
    public void RealAwake(GameObject myGameObject, bool myIsServer, bool myIsClient)
    {
        if (!myIsServer && myIsClient && !gc.playerAgent.setupStats)
        {
            gc.playerAgent.StartReal();
            gc.RealAwake();
            gc.AwakenObjects();
        }
    }

    /// <summary>
    /// Polls once per frame until readyForObjects turns true. It then passes this object's own
    /// isServer and isClient values to RealAwake.
    /// </summary>
    IEnumerator PlayerReadyWait()
    {
        while (!agent.readyForObjects)
        {
            yield return null;
        }
        RealAwake(gameObject, isServer, isClient);
    }

    /// <summary>
    /// Does nothing outside multiplayer. The host broadcasts directly. A client goes through
    /// CmdSwitchCameraAtExit, so the server sends the broadcast for it.
    /// </summary>
    public void SwitchCameraAtExit()
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                RpcSwitchCameraAtExit();
            }
            else
            {
                CmdSwitchCameraAtExit();
            }
        }
    }

    [Command]
    public void CmdSwitchCameraAtExit()
    {
        RpcSwitchCameraAtExit();
    }

    /// <summary>
    /// Every client checks whether its camera follows this object's agent. Only then does it switch
    /// the exit-point camera to its own player agent.
    /// </summary>
    [ClientRpc]
    public void RpcSwitchCameraAtExit()
    {
        if (gc.cameraScript.playerAgent == agent)
        {
            gc.exitPoint.SwitchCameraMult(gc.playerAgent);
        }
    }


    /// <summary>
    /// The server searches the player agents for the given playerColor and stores the match as
    /// netAgent. There is no break, so the last match wins. If nothing matches, netAgent keeps its
    /// old value.
    /// </summary>
    [Command]
    public void CmdSwitchCameraForNetworkVisibility(int myPlayerColor)
    {
        Debug.Log("COMMAND SWITCH");
        for (int i = 0; i < gc.playerAgentList.Count; i ++)
        {
            if (gc.playerAgentList[i].playerColor == myPlayerColor)
            {
                agent.objectMultAgent.netAgent = gc.playerAgentList[i];
                Debug.Log("SWITCH: " + gc.playerAgentList[i]);
            }
        }
    }

    /// <summary>
    /// Only the host's local player starts the watcher. waitingForEveryoneToDie keeps a second
    /// watcher from starting while one is already running.
    /// </summary>
    public void WaitForEveryoneToDie()
    {
        if (gc.multiplayerMode && gc.serverPlayer && agent.localPlayer && !waitingForEveryoneToDie)
        {
            waitingForEveryoneToDie = true;
            StartCoroutine(WaitForEveryoneToDie2());
        }
    }

    /// <summary>
    /// Needs ten checks in a row, 0.1 seconds apart (about one second), in which no player counts
    /// as still in play. Any check that finds a player still in play resets the counter to zero.
    /// For example, if one player is resurrecting at the seventh tick, the counter goes back to 0
    /// and ten more clean ticks are needed.
    /// </summary>
    public IEnumerator WaitForEveryoneToDie2()
    {
        int everyoneDied = 0;

        while (everyoneDied < 10)
        {
            yield return new WaitForSeconds(0.1f);
            everyoneDied ++;
            for (int i = 0; i < gc.playerAgentList.Count; i ++)
            {
                Agent checkAgent = gc.playerAgentList[i];
                if (checkAgent != null)
                {
                    // A player who is neither dead nor a ghost is still in play and resets the
                    // count.
                    if (checkAgent.dead || checkAgent.ghost)
                    {
                        // Knocked out, resurrecting or teleporting counts as not yet finished
                        // dying, so the count resets.
                        if (!checkAgent.KnockedOut() && !checkAgent.resurrect && !checkAgent.teleporting)
                        {
                            // A player who fell in a hole but still has health above zero counts
                            // as alive. In the next condition && binds tighter than ||, so that
                            // branch is taken when neither finished-level flag is set, or when the
                            // player suicided. Such a player counts as dead.
                            if (checkAgent.FellInHole() && checkAgent.health > 0)
                            {
                                everyoneDied = 0;
                            }
                            else if (!checkAgent.finishedLevel && !checkAgent.finishedLevelImmediate || checkAgent.suicided)
                            {
                                if (checkAgent.fakeDead && !checkAgent.suicided && (checkAgent.finishedLevelImmediate || checkAgent.finishedLevel) && checkAgent.health > 0)
                                {
                                    everyoneDied = 0;
                                }
                            }
                            else
                            {
                                // A player who finished the level without suiciding counts as not
                                // dead, so the count resets.
                                everyoneDied = 0;
                            }
                        }
                        else
                        {
                            everyoneDied = 0;
                        }
                    }
                    else
                    {
                        everyoneDied = 0;
                    }
                }
            }
            // While the agent list size differs from the network manager's player count, the count
            // stays at zero, so a player joining or leaving delays the result.
            if (gc.playerAgentList.Count != gc.networkManagerExtra.FindNumPlayers())
            {
                everyoneDied = 0;
            }
        }
        // The broadcast happens only when the host's player has not suicided, so the suicided
        // argument sent here is always false.
        if (!gc.playerAgent.suicided)
        {
            RpcAllDead(gc.playerAgent.suicided);
        }
    }

    [ClientRpc]
    public void RpcAllDead(bool suicided)
    {
        AllDead(suicided);
    }

    public void AllDead(bool suicided)
    {
        //This is run by the host and everyone else.
        StartCoroutine(AllDead2(suicided));
    }

    /// <summary>
    /// First plays fail music under the condition below. On non-host instances it then waits until
    /// clientsShowingQuestSheet drops to zero, and on every instance it waits another two seconds.
    /// Next it picks the finish-screen step by role, handles continues and achievements for the
    /// local player, and finally opens the stats screen with input disabled.
    /// </summary>
    IEnumerator AllDead2(bool suicided)
    {
        //Play the death music (if we aren't the server)
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            gc.exitPoint.AudioStop();
            gc.audioHandler.Play(gc.exitPoint.agent, "MusicFail", gc.audioHandler.musicLevel);
        }
        // Only non-host instances wait here. On the host the loop condition is false at once.
        while (gc.mainGUI.questSheetScript.clientsShowingQuestSheet > 0 && !gc.serverPlayer)
        {
            yield return null;
        }
        yield return new WaitForSeconds(2.0f);
        //If we're the server, just give players their chance to view their scores
        if (gc.serverPlayer)
        {
            // The host always goes to the finish screen. A client on the non-suicide path only
            // resets statsTimeCounter. A client on the suicide path, such as through
            // ClientSuicide3, also goes to the finish screen.
            gc.mainGUI.statsScreenScript.GoToFinishScreen();
        }
        else if (!suicided)
        {
            gc.loadLevel.statsTimeCounter = 0;
        }
        else if (suicided)
        {
            
            gc.mainGUI.statsScreenScript.GoToFinishScreen();
        }
        if (!gc.serverPlayer)
        {
            gc.mainGUI.statsScreenScript.SetCompletionStats();
        }


        // Continues and achievements are handled only for the object owned by this machine's local
        // player, so they run once per machine.
        if (agent.localPlayer)
        {
            if (!gc.serverPlayer)
            {
                gc.mainGUI.statsScreenScript.GetContinues();
            }
            if (gc.gameSparksSerializeManager.setGameSparksAchievements)
            {
                // When sameIP or runningLocal is set and the control instance does not report the
                // test environment, achievements are not checked and a notification is shown
                // instead.
                if ((gc.sameIP || agent.runningLocal) && !Omnitreport.controlInstance.isUsingTestEnvironment())
                {
                    gc.mainGUI.questNotification.AddQuestNotification("Can't unlock achievements while testing environment.", -1, 5);
                }
                else
                {
                    if (gc.serverPlayer)
                    {
                        gc.achievements.CheckAchievementsMultiplayer();
                    }
                    else
                    {
                        gc.achievements.CheckAchievementsMultiplayerClient();
                    }
                }
            }
        }
        // These last steps run on every path. didAllDeadCoroutine records that the sequence
        // reached its end.
        gc.mainGUI.statsScreenScript.statsOpen = true;
        gc.mainGUI.statsScreenScript.ShowStatsScreen();
        gc.mainGUI.DisableAllInput();
        gc.mainGUI.statsScreenScript.SetNormalStats();
        gc.mainGUI.statsScreenScript.didAllDeadCoroutine = true;
    }


    //Demo ends.  Serverplayer quit.
    [Command]
    public void CmdDemoOver()
    {
        // The demoOver guard makes the unlocks and the suicide run only once on the server. The
        // agent that suicides is the host's gc.playerAgent, not the agent of the client that sent
        // the command.
        if (!gc.menuGUI.demoOver)
        {
            gc.menuGUI.endedGame = true;
            gc.menuGUI.demoOver = true;
            gc.mainGUI.statsScreenScript.DoStatsScreenUnlocks(agent.isPlayer);
            gc.exitPoint.DoExitUnlocks();
            gc.playerAgent.Suicide();
        }
    }

    /// <summary>
    /// The host ignores this. A client marks the game as ended, and when demoOver is true it also
    /// runs the exit unlocks. It then quits to the menu if character select was open, waits for
    /// teleporting to finish before suiciding if the agent is teleporting, or suicides at once
    /// otherwise.
    /// </summary>
    [ClientRpc]
    public void RpcSuicide(bool demoOver)
    {
        //Tell the other players to quit to the main menu
        if (!gc.serverPlayer)
        {
            gc.menuGUI.endedGame = true;
            if (demoOver)
            {
                gc.menuGUI.demoOver = true;
                gc.exitPoint.DoExitUnlocks();
            }
            gc.mainGUI.doingInitialCharacterSelect = false;
            if (gc.mainGUI.openedCharacterSelect)
            {
                gc.loadLevel.QuitToMainMenu("Disconnected");

            }
            else if (agent.teleporting)
            {
                StartCoroutine(ClientSuicide2());
            }
            else
            {
                ClientSuicide3();
            }
        }
    }

    public void CallRpcSuicide(bool demoOver)
    {
        RpcSuicide(demoOver);
    }

    /// <summary>
    /// Polls each frame until the agent stops teleporting, then runs the same suicide path as the
    /// immediate case.
    /// </summary>
    IEnumerator ClientSuicide2()
    {
        while (agent.teleporting)
        {
            yield return null;
        }
        ClientSuicide3();
    }

    /// <summary>
    /// After SuicideMult, AllDead(true) makes AllDead2 take its suicide branch, which goes to the
    /// finish screen on a client.
    /// </summary>
    void ClientSuicide3()
    {
        agent.SuicideMult();
        AllDead(true);
    }

    /// <summary>
    /// Waiting happens in a coroutine, so the command returns at once. The server later sends its
    /// value to every client.
    /// </summary>
    [Command]
    public void CmdGetContinues()
    {
        StartCoroutine(GetContinuesCoroutine());
        
    }

    public void CallCmdGetContinues()
    {
        CmdGetContinues();
    }

    IEnumerator GetContinuesCoroutine()
    {
        // The loop waits while setContinues still equals -99 and sends the value as soon as it
        // changes.
        while (gc.mainGUI.questNotification.setContinues == -99)
        {
            yield return null;
        }
        RpcGiveContinues(gc.mainGUI.questNotification.setContinues);
    }

    /// <summary>
    /// Overwrites setContinues on every instance, including the host, with the server's value.
    /// </summary>
    [ClientRpc]
    public void RpcGiveContinues(int setContinues)
    {
        gc.mainGUI.questNotification.setContinues = setContinues;
    }

    /// <summary>
    /// Only clients act. They mark a client-side level change, fade the music and close the
    /// curtains. The host is left as it is.
    /// </summary>
    [ClientRpc]
    public void RpcFadeOut()
    {
        if (!gc.serverPlayer)
        {
            gc.clientLevelChange = true;
            gc.audioHandler.MusicFade();
            gc.mainGUI.fader.GetComponent<Fader>().CurtainsClose();
        }
    }

    /// <summary>
    /// Host only, in multiplayer. It marks the host's agent as exited before telling the clients,
    /// and each client then loads the next level itself.
    /// </summary>
    public void NextLevel()
    {
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            gc.playerAgent.multExitedLevel = true;
            RpcNextLevel();
        }
    }

    [ClientRpc]
    public void RpcNextLevel()
    {
        if (!gc.serverPlayer)
        {
            gc.loadLevel.NextLevel();
        }
    }

    /// <summary>
    /// Same pattern as NextLevel: the host marks its agent as exited, and clients run their own
    /// ContinueGame.
    /// </summary>
    public void ContinueGame()
    {
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            gc.playerAgent.multExitedLevel = true;
            RpcContinueGame();
        }
    }

    [ClientRpc]
    public void RpcContinueGame()
    {
        if (!gc.serverPlayer)
        {
            gc.loadLevel.ContinueGame();
        }
    }

    /// <summary>
    /// Sets floorComplete on every instance that receives it, the host included.
    /// </summary>
    [ClientRpc]
    public void RpcFloorComplete()
    {
        gc.quests.floorComplete = true;
    }

    /// <summary>
    /// Host only. It marks the host's agent as exited and sends myLevel so clients restart at the
    /// same level.
    /// </summary>
    public void RestartGame(int myLevel)
    {
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            gc.playerAgent.multExitedLevel = true;
            RpcRestartGame(myLevel);
        }
    }

    [ClientRpc]
    public void RpcRestartGame(int myLevel)
    {
        if (!gc.serverPlayer)
        {
            gc.loadLevel.RestartGame(myLevel);
        }
    }

    /// <summary>
    /// Unlike RestartGame, this sends the Rpc without checking the mode and without setting
    /// multExitedLevel.
    /// </summary>
    public void CallRpcRestartGame(int myLevel)
    {
        RpcRestartGame(myLevel);
    }

    /// <summary>
    /// Only a client in multiplayer sends the quit command. On the host this method does nothing.
    /// </summary>
    public void QuitToMainMenu()
    {
        if (gc.multiplayerMode)
        {
            if (!gc.serverPlayer)
            {
                //We are a client, quitting to main menu
                CmdQuitToMainMenu();
            }
        }
    }

    /// <summary>
    /// The server flags the agent as quitting, then disconnects the first agentListSolid slot that
    /// holds this agent. If the agent is not in the list, nothing is disconnected.
    /// </summary>
    [Command]
    public void CmdQuitToMainMenu()
    {
        Debug.Log("CmdQuitToMainMenu: " + agent + " - " + agent.playerUniqueID);
        agent.clientQuitting = true;
        for (int i = 0; i < gc.networkManagerExtra.agentListSolid.Count; i++)
        {
            if (gc.networkManagerExtra.agentListSolid[i] == agent)
            {
                gc.networkManagerExtra.DisconnectReal(i);
                break;
            }
        }
    }

    [ClientRpc]
    public void RpcQuitToMainMenu()
    {
        if (!gc.serverPlayer)
        {

        }
    }

    /// <summary>
    /// Sent to all clients, but only the client whose local player owns this object returns to the
    /// main menu.
    /// </summary>
    [ClientRpc]
    public void RpcQuitToMainMenuThisAgent()
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            gc.loadLevel.QuitToMainMenu ("Disconnected");
        }
    }

    /// <summary>
    /// Marks this sender's agent as exited on the server's copy.
    /// </summary>
    [Command]
    public void CmdExitLevel()
    {
        Debug.Log("CmdExitLevel: " + agent + " - " + agent.playerUniqueID);
        agent.multExitedLevel = true;
    }

    public void CallCmdExitLevel()
    {
        CmdExitLevel();
    }

    /// <summary>
    /// Host only, and only with the NewCharacterEveryLevel challenge. When the pool is empty, it is
    /// refilled from the unlocked agents, leaving out two fixed names. The candidates are then the
    /// unlocked agents whose names are in the pool. Each of the four slots is drawn on its own, so
    /// two players can get the same character.
    /// </summary>
    public void SetNewCharacterEveryLevel()
    {
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            if (gc.challenges.Contains("NewCharacterEveryLevel"))
            {
                if (gc.sessionData.availableAgentsNewCharacterEveryLevel.Count == 0)
                {
                    foreach (Unlock unlock in gc.sessionDataBig.unlocks)
                    {
                        if (unlock.unlockType == "Agent" && unlock.unlocked && unlock.unlockName != "Cop2" && unlock.unlockName != "UpperCruster")
                        {
                            gc.sessionData.availableAgentsNewCharacterEveryLevel.Add(unlock.unlockName);
                        }
                    }
                }
                // Candidates follow the order of the unlocks list. A pool name whose unlock is no
                // longer set is left out.
                List<string> playerAgents = new List<string>();
                foreach (Unlock unlock in gc.sessionDataBig.unlocks)
                {
                    if (unlock.unlockType == "Agent" && unlock.unlocked)
                    {
                        if (gc.sessionData.availableAgentsNewCharacterEveryLevel.Contains(unlock.unlockName))
                        {
                            playerAgents.Add(unlock.unlockName);
                        }
                    }
                }

                // Random.Range with int arguments leaves out the upper bound. With three
                // candidates, for example, each index is 0, 1 or 2.
                setNewChar1 = playerAgents[Random.Range(0, playerAgents.Count)];
                setNewChar2 = playerAgents[Random.Range(0, playerAgents.Count)];
                setNewChar3 = playerAgents[Random.Range(0, playerAgents.Count)];
                setNewChar4 = playerAgents[Random.Range(0, playerAgents.Count)];
            }
        }
    }

    /// <summary>
    /// The host returns at once. A client defers applying the four names until gc.loadComplete is
    /// true.
    /// </summary>
    [TargetRpc]
    public void TargetSetNewCharacterEveryLevel(NetworkConnection targetConnection, string player1Char, string player2Char, string player3Char, string player4Char)
    {
        if (!gc.serverPlayer)
        {
            StartCoroutine(WaitToSetNewCharacter(player1Char, player2Char, player3Char, player4Char));
        }
        else
        {
            return;
        }

    }

    /// <summary>
    /// Polls each frame until the load completes, then overwrites all four slots at once.
    /// </summary>
    IEnumerator WaitToSetNewCharacter(string player1Char, string player2Char, string player3Char, string player4Char)
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        setNewChar1 = player1Char;
        setNewChar2 = player2Char;
        setNewChar3 = player3Char;
        setNewChar4 = player4Char;
    }

    public void StartWithFollowers()
    {
        StartCoroutine(StartWithFollowersA());
    }

    /// <summary>
    /// Does nothing unless the Follower challenge is active, and waits for the level load first.
    /// The host checks its own followers and broadcasts the check. A client asks the server and
    /// checks its own followers.
    /// </summary>
    IEnumerator StartWithFollowersA()
    {
        if (gc.challenges.Contains("Follower"))
        {

            while (!gc.loadComplete)
            {
                yield return null;
            }
            if (gc.serverPlayer)
            {
                gc.playerAgent.CheckFollowers(30);
                // On clients, RpcStartWithFollowers runs the same check for each client's own
                // player agent.
                RpcStartWithFollowers();
            }
            else
            {
                // The server handles this command by running StartWithFollowers on its copy, which
                // as host checks its own followers and broadcasts again. So a client's request
                // makes every client check once more.
                CmdStartWithFollowers();
                gc.playerAgent.CheckFollowers(30);
            }
        }
    }

    /// <summary>
    /// Skips the host, which has already run its own check in StartWithFollowersA.
    /// </summary>
    [ClientRpc]
    public void RpcStartWithFollowers()
    {
        if (!gc.serverPlayer)
        {
            gc.playerAgent.CheckFollowers(30);
        }
    }

    public void StartWithFollowers2()
    {
        StartCoroutine(StartWithFollowers2A());
    }

    /// <summary>
    /// Same flow as StartWithFollowersA, but for the FollowerStart2 challenge, and it passes 1
    /// instead of 30 to CheckFollowers.
    /// </summary>
    IEnumerator StartWithFollowers2A()
    {
        if (gc.challenges.Contains("FollowerStart2"))
        {

            while (!gc.loadComplete)
            {
                yield return null;
            }

            if (gc.serverPlayer)
            {
                gc.playerAgent.CheckFollowers(1);
                RpcStartWithFollowers2();
            }
            else
            {
                CmdStartWithFollowers2();
                gc.playerAgent.CheckFollowers(1);
            }
        }
    }

    [ClientRpc]
    public void RpcStartWithFollowers2()
    {
        if (!gc.serverPlayer)
        {
            gc.playerAgent.CheckFollowers(1);
        }
    }

    [Command]
    public void CmdStartWithFollowers()
    {
        StartWithFollowers();
    }

    public void CallCmdStartWithFollowers()
    {
        CmdStartWithFollowers();
    }

    [Command]
    public void CmdStartWithFollowers2()
    {
        StartWithFollowers2();
    }

    public void CallCmdStartWithFollowers2()
    {
        CmdStartWithFollowers2();
    }

    /// <summary>
    /// The server writes each syringe reference into two parallel string arrays of equal length,
    /// where index i in both belongs to the same reference. It replies only to the sender's
    /// connection.
    /// </summary>
    [Command]
    public void CmdRetrieveSyringes()
    {
        //Give the clients all of the current syringeReferences.
        string[] colorArray = new string[gc.syringeReferences.Count];
        string[] effectArray = new string[gc.syringeReferences.Count];
        for (int i = 0; i < gc.syringeReferences.Count; i ++)
        {
            colorArray[i] = gc.syringeReferences[i].myColor;
            effectArray[i] = gc.syringeReferences[i].myEffect;
        }
        TargetRetrieveSyringes(connectionToClient, colorArray, effectArray);
    }

    /// <summary>
    /// The host returns at once. A client rebuilds one reference per index and appends it to
    /// whatever its list already holds.
    /// </summary>
    [TargetRpc]
    public void TargetRetrieveSyringes(NetworkConnection targetConnection, string[] colorArray, string[] effectArray)
    {
        if (gc.serverPlayer)
        {
            return;
        }
        for (int i = 0; i < colorArray.Length; i ++)
        {
            SyringeReference newSyringeReference = new SyringeReference();
            newSyringeReference.myColor = colorArray[i];
            newSyringeReference.myEffect = effectArray[i];
            gc.syringeReferences.Add(newSyringeReference);
        }
    }

    /// <summary>
    /// Only the machine whose local player owns this object acts. True hides the GUI and target and
    /// sets myType's flag to 1. False sets it to 0. isPlayer minus one picks the player index, so
    /// player 1 maps to 0.
    /// </summary>
    [ClientRpc]
    public void RpcCantPressGameplayButtons(bool cantPress, string myType)
    {
        if (agent.localPlayer)
        {
            if (cantPress)
            {
                agent.mainGUI.HideEverything();
                agent.worldSpaceGUI.HideEverything();
                agent.mainGUI.invInterface.HideTarget();
                gc.playerControl.SetCantPressGameplayButtons(myType, 1, agent.isPlayer - 1);
            }
            else
            {
                gc.playerControl.SetCantPressGameplayButtons(myType, 0, agent.isPlayer - 1);
            }
        }
    }

    /// <summary>
    /// Clears the data for the given colour on every instance, the host included.
    /// </summary>
    [ClientRpc]
    public void RpcClearPlayerData(int playerColor)
    {
        gc.sessionData.ClearNormalData(playerColor);
    }

    public void CallRpcClearPlayerData(int playerColor)
    {
        RpcClearPlayerData(playerColor);
    }

    /// <summary>
    /// boolType selects the flag: 0 lunge, 1 charge, 2 tripped, 3 fell in hole, 4 knocked out. Any
    /// other value matches no case and changes nothing.
    /// </summary>
    public void SetBool(byte boolType, bool setting)
    {

        switch (boolType)
        {

            case 0:
                //Charging Special Lunge
                chargingSpecialLunge = setting;
                break;
            case 1:
                //Charging Special Charge
                chargingSpecialCharge = setting;
                break;
            case 2:
                //Tripped
                agent.tripped = setting;
                // When a local player stops being tripped, the Trip button block is cleared back
                // to 0.
                if (!agent.tripped && agent.localPlayer)
                {
                    gc.playerControl.SetCantPressGameplayButtons("Trip", 0, agent.isPlayer - 1);
                }
                break;
            case 3:
                //FellInHole
                agent.fellInHole = setting;
                // Leaving a hole turns the visuals back on: the player identifier for players, the
                // shadow, and the light when one exists.
                if (agent.fellInHole == false)
                {
                    if (agent.isPlayer > 0 && agent.playerIdentifier != null)
                    {
                        agent.playerIdentifier.SetActive(true);
                    }
                    agent.agentHitboxScript.shadowGO.SetActive(true);
                    if (agent.lightReal != null)
                    {
                        agent.lightReal.gameObject.SetActive(true);
                    }

                }
                break;
            case 4:
                //KnockedOut
                agent.knockedOut = setting;
                break;
        }
    }

    /// <summary>
    /// Runs on the server, so the server's count tracks how many clients have the quest sheet open.
    /// AllDead2 waits on this count.
    /// </summary>
    [Command]
    public void CmdOpenQuestSheet()
    {
        gc.mainGUI.questSheetScript.clientsShowingQuestSheet++;
    }

    /// <summary>
    /// Decrements only while the count is above zero, so extra close commands cannot push it
    /// negative.
    /// </summary>
    [Command]
    public void CmdCloseQuestSheet()
    {
        if (gc.mainGUI.questSheetScript.clientsShowingQuestSheet > 0)
        {
            gc.mainGUI.questSheetScript.clientsShowingQuestSheet--;
        }
    }

    /// <summary>
    /// Applies the flag only on the server's copy. Unlike CmdSetString it does not broadcast, so
    /// clients need a separate RpcSetBool.
    /// </summary>
    [Command]
    public void CmdSetBool(byte boolType, bool setting)
    {
        SetBool(boolType, setting);
    }

    public void CallCmdSetBool(byte boolType, bool setting)
    {
        CmdSetBool(boolType, setting);
    }

    /// <summary>
    /// Skips the host and the machine whose local player owns this object. Every other client
    /// applies the flag.
    /// </summary>
    [ClientRpc]
    public void RpcSetBool(byte boolType, bool setting)
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            SetBool(boolType, setting);
        }
    }

    public void CallRpcSetBool(byte boolType, bool setting)
    {
        RpcSetBool(boolType, setting);
    }

    /// <summary>
    /// stringType selects the field: 0 to 8 are appearance, 9 is the head piece, 10 is the name,
    /// and other values are ignored. Most cases turn the string into an int through oma, store it,
    /// turn it back into a string for the hitbox and custom data, then mark the sprite dirty and
    /// refresh the animation.
    /// </summary>
    public void SetString(byte stringType, string setting)
    {

        switch (stringType)
        {

            case 0:
                //skinColor
                oma.skinColor = oma.convertColorToInt(setting);
                agent.agentHitboxScript.skinColorName = oma.convertIntToColor(oma.skinColor);

                if (agent.agentName == "Custom")
                {
                    agent.customCharacterData.skinColorName = oma.convertIntToColor(oma.skinColor);
                }
                agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.skinColor), "Skin");
                agent.objectSprite.agentColorDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();

                break;
            case 1:
                //hairColor
                oma.hairColor = oma.convertColorToInt(setting);
                agent.agentHitboxScript.hairColorName = agent.oma.convertIntToColor(oma.hairColor);
                if (agent.agentName == "Custom")
                {
                    agent.customCharacterData.hairColorName = agent.oma.convertIntToColor(oma.hairColor);
                }
                // Facial hair colour always follows the hair colour set here.
                agent.agentHitboxScript.facialHairColorName = agent.oma.convertIntToColor(oma.hairColor);
                agent.agentHitboxScript.GetColorFromString(agent.oma.convertIntToColor(oma.hairColor), "Hair");
                agent.agentHitboxScript.facialHairColor = agent.agentHitboxScript.hairColor;
                agent.objectSprite.agentColorDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();

                break;
            case 2:
                //hairType
                oma.hairType = oma.convertHairTypeToInt(setting);
                agent.agentHitboxScript.hairType = oma.convertIntToHairType(oma.hairType);
                if (agent.agentName == "Custom")
                {
                    agent.customCharacterData.hairType = oma.convertIntToHairType(oma.hairType);
                }
                agent.agentHitboxScript.SetUsesNewHead();
                agent.agentHitboxScript.MustRefresh();
                agent.objectSprite.spriteRendererDirty = true;
                agent.agentHitboxScript.SetCantShowHairUnderHeadPiece();
                agent.agentHitboxScript.UpdateAnim();

                break;
            case 3:
                //facialHairType
                oma.facialHairType = oma.convertFacialHairTypeToInt(setting);
                agent.agentHitboxScript.facialHairType = oma.convertIntToFacialHairType(oma.facialHairType);
                if (agent.agentName == "Custom")
                {
                    agent.customCharacterData.facialHair = oma.convertIntToFacialHairType(oma.facialHairType);
                }
                agent.objectSprite.spriteRendererDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();

                // Facial hair is hidden exactly when the stored type equals the code that oma
                // gives for "None".
                if (oma.facialHairType == oma.convertFacialHairTypeToInt("None"))
                {
                    agent.agentHitboxScript.facialHair.gameObject.SetActive(false);
                }
                else
                {
                    agent.agentHitboxScript.facialHair.gameObject.SetActive(true);
                }
                break;
            case 4:
                //bodyColor
                oma.bodyColor = oma.convertColorToInt(setting);
                agent.customCharacterData.bodyColorName = oma.convertIntToColor(oma.bodyColor);
                agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.bodyColor), "Body");
                agent.objectSprite.agentColorDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();

                break;
            case 5:
                //bodyType
                oma.NetworkbodyType = setting;
                agent.customCharacterData.bodyType = oma.bodyType;
                agent.agentHitboxScript.SetupBodyStrings();
                agent.objectSprite.spriteRendererDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();

                break;
            case 6:
                //legsColor
                oma.legsColor = oma.convertColorToInt(setting);
                agent.customCharacterData.legsColorName = oma.convertIntToColor(oma.legsColor);
                agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.legsColor), "Legs");
                agent.objectSprite.agentColorDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();

                break;
            case 7:
                //eyesType
                oma.eyesType = oma.convertEyesTypeToInt(setting);
                agent.customCharacterData.eyesType = oma.convertIntToEyesType(oma.eyesType);
                agent.agentHitboxScript.SetupBodyStrings();
                agent.objectSprite.spriteRendererDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();
                break;
            case 8:
                //eyesColor
                oma.eyesColor = oma.convertColorToInt(setting);
                agent.customCharacterData.eyesColorName = oma.convertIntToColor(oma.eyesColor);
                agent.agentHitboxScript.GetColorFromString(oma.convertIntToColor(oma.eyesColor), "Eyes");
                agent.objectSprite.agentColorDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();

                break;
            case 9:
                //headPiece
                agent.oma.startingHeadPiece = agent.oma.convertArmorHeadToInt(setting);
                agent.customCharacterData.startingHeadPiece = oma.convertIntToArmorHead(oma.startingHeadPiece);
                // Besides recording the head piece, this adds it to the agent's inventory.
                agent.inventory.AddStartingHeadPiece(oma.convertIntToArmorHead(oma.startingHeadPiece));
                agent.objectSprite.spriteRendererDirty = true;
                agent.agentHitboxScript.MustRefresh();
                agent.agentHitboxScript.UpdateAnim();

                break;
            case 10:
                //Set the custom character's name
                oma.NetworkrealName = setting;
                agent.customCharacterData.characterName = oma.realName;
                agent.agentRealName = oma.realName;
                //Set the custom character's stats to whatever that character was
                if (agent.isPlayer == 0 && !agent.isDummy)
                {
                    for (int i = 0; i < gc.playerAgentList.Count; i ++)
                    {
                        if (gc.playerAgentList[i].customCharacterData.characterName == agent.customCharacterData.characterName)
                        {
                            SetCustomAgentData(gc.playerAgentList[i]);
                            break;
                        }
                    }
                }
                //Set the custom character's data
                else if (agent.isPlayer!= 0 && !agent.isDummy)
                {
                    if (agent.inventory.equippedSpecialAbility != null)
                    {
                        agent.customCharacterData.specialAbility = agent.inventory.equippedSpecialAbility.invItemName;
                    }
                    agent.customCharacterData.strength = agent.strengthStatMod;
                    agent.customCharacterData.endurance = agent.enduranceStatMod;
                    agent.customCharacterData.accuracy = agent.accuracyStatMod;
                    agent.customCharacterData.speed = agent.speedStatMod;
                    foreach (Trait localTrait in agent.statusEffects.TraitList)
                    {
                        if (!agent.customCharacterData.traits.Contains(localTrait.traitName))
                        {
                            agent.customCharacterData.traits.Add(localTrait.traitName);
                        }
                    }
                    
                }
                break;
        }
    }

    /// <summary>
    /// Copies the other agent's customCharacterData onto this agent, then applies the name, the
    /// four stats, the special ability when it is neither null nor empty, and every listed trait.
    /// </summary>
    public void SetCustomAgentData(Agent otherAgent)
    {
        agent.customCharacterData = otherAgent.customCharacterData;
        agent.agentRealName = agent.customCharacterData.characterName;
        agent.SetStrength(agent.customCharacterData.strength);
        agent.SetEndurance(agent.customCharacterData.endurance);
        agent.SetAccuracy(agent.customCharacterData.accuracy);
        agent.SetSpeed(agent.customCharacterData.speed);
        if (agent.customCharacterData.specialAbility != string.Empty && agent.customCharacterData.specialAbility != null)
        {
            agent.statusEffects.GiveSpecialAbility(agent.customCharacterData.specialAbility);
        }
        foreach (string localTrait in agent.customCharacterData.traits)
        {
            agent.statusEffects.AddTrait(localTrait);
        }
    }

    /// <summary>
    /// Applies the string on the server's copy first, then broadcasts it. RpcSetString skips the
    /// host and the owner.
    /// </summary>
    [Command]
    public void CmdSetString(byte stringType, string setting)
    {
        SetString(stringType, setting);
        RpcSetString(stringType, setting);
    }

    public void CallCmdSetString(byte stringType, string setting)
    {
        CmdSetString(stringType, setting);
    }

    [ClientRpc]
    public void RpcSetString(byte stringType, string setting)
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            SetString(stringType, setting);
        }
    }

    /// <summary>
    /// Sent to all clients, but only the non-host client whose player ID matches replies. It sends
    /// CmdDontDisconnectMe only when the quit reason is empty or "Disconnect".
    /// </summary>
    [ClientRpc]
    public void RpcDisconnectNotify(string playerUniqueID)
    {
        if (gc.playerAgent.playerUniqueID == playerUniqueID)
        {
            Debug.Log("RpcDisconnectNotify Called: " + playerUniqueID);
        }
        if (gc.playerAgent.playerUniqueID == playerUniqueID && !gc.serverPlayer)
        {
            Debug.Log("Disconnect Notification: " + playerUniqueID);
            if (gc.sessionDataBig.quitToMainMenuReason == string.Empty || gc.sessionDataBig.quitToMainMenuReason == "Disconnect")
            {
                Debug.Log("Sending back Reconnect notification");
                CmdDontDisconnectMe(playerUniqueID);
            }
        }
    }

    public void CallRpcDisconnectNotify(string playerUniqueID)
    {
        RpcDisconnectNotify(playerUniqueID);
    }

    /// <summary>
    /// Works the same as RpcDisconnectNotify; only the log text differs.
    /// </summary>
    [ClientRpc]
    public void RpcDisconnectNotify2(string playerUniqueID)
    {
        if (gc.playerAgent.playerUniqueID == playerUniqueID)
        {
            Debug.Log("RpcDisconnectNotify2 Called: " + playerUniqueID);
        }
        if (gc.playerAgent.playerUniqueID == playerUniqueID && !gc.serverPlayer)
        {
            Debug.Log("Disconnect Notification 2: " + playerUniqueID);
            if (gc.sessionDataBig.quitToMainMenuReason == string.Empty || gc.sessionDataBig.quitToMainMenuReason == "Disconnect")
            {
                Debug.Log("Sending back Reconnect notification (2)");
                CmdDontDisconnectMe(playerUniqueID);
            }
        }
    }

    public void CallRpcDisconnectNotify2(string playerUniqueID)
    {
        RpcDisconnectNotify2(playerUniqueID);
    }

    /// <summary>
    /// Adds the ID only when it is in disconnectingIDs and not already in dontDisconnectIDs, so the
    /// list never holds duplicates.
    /// </summary>
    [Command]
    public void CmdDontDisconnectMe(string playerUniqueID)
    {
        Debug.Log("Received DontDisconnect: " + playerUniqueID);
        if (gc.networkManagerExtra.disconnectingIDs.Contains(playerUniqueID) && !gc.networkManagerExtra.dontDisconnectIDs.Contains(playerUniqueID))
        {
            gc.networkManagerExtra.dontDisconnectIDs.Add(playerUniqueID);
        }
    }

    /// <summary>
    /// Only the non-host client whose ID matches posts a red chat line with methodUsed and plays
    /// the chat sound.
    /// </summary>
    [ClientRpc]
    public void RpcSuccessfulReconnect(string playerUniqueID, int methodUsed)
    {
        if (gc.playerAgent.playerUniqueID == playerUniqueID)
        {
            Debug.Log("RpcSuccessfulReconnect Called: " + playerUniqueID + " - " + methodUsed);
        }
        if (gc.playerAgent.playerUniqueID == playerUniqueID && !gc.serverPlayer)
        {
            //Make chat log scroll
            bool shouldScroll = true;
            // Scrolling is turned off when the visible scroll bar has been moved away from 0.
            if (gc.chatLog.scrollBar.value != 0 && gc.chatLog.scrollBarGo.activeSelf)
            {
                shouldScroll = false;
            }
            string newPlayerName = GetChatPlayerColor(agent.playerColor);
            string newChatText = "<color=red>Code #" + methodUsed + ": If you see this message, does your game get 'weird' in any way?  Let Jordan know in the feedback form.</color> ";
            gc.audioHandler.PlayMust(gc.playerAgent, "ChatMessage");
            gc.chatLog.AddChatlogText(newChatText, shouldScroll);
        }
    }

    public void CallRpcSuccessfulReconnect(string playerUniqueID, int methodUsed)
    {
        RpcSuccessfulReconnect(playerUniqueID, methodUsed);
    }

    /// <summary>
    /// Every client returns to the main menu with the ServerQuit reason; the host stays.
    /// </summary>
    [ClientRpc]
    public void RpcServerQuit()
    {
        if (!gc.serverPlayer)
        {
            gc.loadLevel.QuitToMainMenu("ServerQuit");
        }
    }


    /// <summary>
    /// Resets this player's slot, which is playerColor minus one, then starts a watcher that
    /// disconnects the player if no ping arrives in time.
    /// </summary>
    public void CheckTimeSinceLastPing()
    {
        Debug.Log("CheckTimeSinceLastPing " + agent + " - " + agent.playerColor + " - " + agent.playerUniqueID);
        gc.networkManagerExtra.timeSinceLastPing[agent.playerColor - 1] = 0.0f;
        StartCoroutine(CheckTimeSinceLastPing2());
    }

    /// <summary>
    /// Loops while the slot is between 0 and timeLimitForPing. Time counts only while the level is
    /// loaded and no level exit, restart or switch is in progress. For example, with a limit of 20
    /// and playerColor 2, slot 1 times out after 20 seconds of loaded play without CmdPingServer
    /// resetting it.
    /// </summary>
    IEnumerator CheckTimeSinceLastPing2()
    {
        int i = agent.playerColor - 1;
        while (gc.networkManagerExtra.timeSinceLastPing[i] < timeLimitForPing && gc.networkManagerExtra.timeSinceLastPing[i] >= 0)
        {
            //If the game is properly loaded
            if (gc.loadComplete && !(gc.networkManagerExtra.waitingForClientsToExitLevel || (gc.loadLevel.restartingGame || gc.loadLevel.switchingLevel)))
            {
                //Do the counter
                gc.networkManagerExtra.timeSinceLastPing[i] += Time.deltaTime;
            }
            yield return null;
        }
        //Uh oh, that player died.
        if (gc.networkManagerExtra.timeSinceLastPing[i] >= 0)
        {
            //Disconnect this client:
            try
            {
                // The try and catch keep the log from failing when agentList[i] cannot be read.
                // The fallback message leaves that entry out.
                Debug.Log(agent + " - " + i + " - " +  agent.playerUniqueID + " - " + agent.isPlayer + " - " + agent.playerColor + " - " + agent.localPlayer  + " - " + gc.networkManagerExtra.agentList[i] + " - Too long since last ping, disconnecting");
            }
            catch
            {
                Debug.Log(agent + " - " + i + " - " + agent.playerUniqueID + " - " + agent.isPlayer + " - " + agent.playerColor + " - " + agent.localPlayer + " -  - Too long since last ping, disconnecting");
            }
            // clientQuitting is set only for an agent that is not the host's player, not named
            // "Playerr", not player 1, and not local.
            if (agent != gc.playerAgent && agent.name != "Playerr" && agent.isPlayer != 1 && !agent.localPlayer)
            {
                agent.clientQuitting = true;
            }
            // There is no break, so every agentListSolid slot that holds this agent is
            // disconnected.
            for (int j = 0; j < gc.networkManagerExtra.agentListSolid.Count; j++)
            {
                if (agent == gc.networkManagerExtra.agentListSolid[j])
                {
                    gc.networkManagerExtra.DisconnectReal(j);
                }
            }
        }
        else
        {
            // A negative counter ends the loop without a timeout, and the slot is then set to -1.
            gc.networkManagerExtra.timeSinceLastPing[i] = -1.0f;
        }
    }

    /// <summary>
    /// A playerColor of 0 would index -1, so only players with a colour reset their slot. Each ping
    /// also sets the limit to 20 seconds.
    /// </summary>
    [Command]
    public void CmdPingServer()
    {
        //Let the server know I'm still there.
        if (agent.playerColor != 0)
        {
            gc.networkManagerExtra.timeSinceLastPing[agent.playerColor - 1] = 0.0f;
        }
        timeLimitForPing = 20;
    }

    public void PingServerRegularly()
    {
        StartCoroutine(PingServerRegularly2());
    }

    /// <summary>
    /// Runs until the coroutine is stopped. Roughly every five seconds it pings through
    /// gc.playerAgent's objectMult rather than this object, giving about four pings within each
    /// 20-second limit.
    /// </summary>
    IEnumerator PingServerRegularly2()
    {
        float myPingTime = 0.0f;
        while (true)
        {
            myPingTime += Time.deltaTime;
            if (myPingTime >= 5.0f)
            {
                gc.playerAgent.objectMult.CmdPingServer();
                myPingTime = 0.0f;
            }
            yield return null;
        }
    }
}
