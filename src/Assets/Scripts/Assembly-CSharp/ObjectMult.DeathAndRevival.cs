/*
 * Keeps an agent's death, ghost state, revival, falls into holes, wall destruction and liquid
 * spills in step across a UnityEngine.Networking (UNet) session, and passes the used-chunk list to
 * a client during level loading. Plain entry methods check gc.multiplayerMode and gc.serverPlayer:
 * on the server they call the Rpc wrapper, and on a client they call the Cmd wrapper, which runs
 * on the server and usually relays to the same Rpc. Each Rpc then skips the copies that were
 * already updated where the change started, most often the local player's own agent and, on the
 * host, agents with isPlayer 0. The Call* methods only forward their arguments, so the network
 * attribute on the target method decides where it runs.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Runs on every client, the host included, to show another machine's copy of an agent dying or
    /// being knocked out. At the end it always clears killedOnClient and refreshes the local
    /// players' interaction helpers, even when the main block was skipped.
    /// </summary>
    [ClientRpc]
    public void RpcSetupDeath(bool knockedOut, bool arrested, bool resurrect, bool noSFX)
    {
        Debug.Log("RpcSetupDeath: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + agent.killedOnClient + " - " + knockedOut + " - " + arrested + " - " + resurrect + " - " + noSFX);
        // The setup is skipped for the local player's own agent, for any agent already marked
        // killedOnClient, and on the host for agents with isPlayer 0. For example, on the host
        // with an agent whose isPlayer is 0 the middle term is (!true || false), which is false,
        // so nothing is applied.
        if (!agent.localPlayer && (!gc.serverPlayer || agent.isPlayer != 0) && !agent.killedOnClient)
        {
            if (knockedOut)
            {
                // The knockout sound is left out while "ChloroformAgent" is already playing, and
                // both the sound and the dizzy stars are left out for an arrest.
                if (!gc.audioHandler.soundsPlaying.Contains("ChloroformAgent") && !arrested)
                {
                    gc.audioHandler.Play(agent, "AgentKnockOut");
                }
                if (!arrested)
                {
                    gc.spawnerMain.SpawnStateIndicator(agent, "DizzyStars");
                }
            }
            else
            {
                // noSFX only silences the generic death sound, so a player agent still gets
                // "PlayerDeath".
                if (!noSFX)
                {
                    gc.audioHandler.Play(agent, "AgentDie");
                }
                if (agent.isPlayer != 0)
                {
                    gc.audioHandler.Play(agent, "PlayerDeath");
                }
            }
            // The resurrect flag is stored on the agent and also stops ExplodeAfterDeathChecks
            // from running further down.
            if (resurrect)
            {
                agent.resurrect = true;
            }
            if ((bool)agent.lightReal)
            {
                agent.lightReal.tr.localPosition = new Vector3(0f, -0.2f, 0f);
            }
            // An empty Say with true is called before the death flags are set, while the agent
            // still counts as alive.
            agent.Say(string.Empty, true);
            agent.dead = true;
            agent.justDied = true;
            agent.justDied2 = true;
            StartCoroutine(agent.statusEffects.JustDiedChange());
            gc.audioHandler.StopSoundsOnDeath(agent);
            StartCoroutine(agent.statusEffects.EndJustHitByAgent());
            agent.bulletsCanPass = true;
            // The inner gun container offset is reset to zero before the gun is hidden, so a later
            // draw starts from a neutral position.
            agent.gun.gunContainerTr.transform.Find("GunContainer2").transform.localPosition = Vector3.zero;
            agent.gun.HideGun();
            if ((bool)agent.gun.thrownItemTarget)
            {
                agent.gun.thrownItemTarget.SetActive(false);
            }
            agent.melee.meleeHitbox.SetDisabled();
            agent.agentItemColliderTr.gameObject.SetActive(false);
            agent.UnTrip();
            agent.UnJump();
            agent.statusEffects.FreeSlavesOnDeath();
            // Only the server destroys the agent's danger object, so clients never remove it on
            // their own.
            if (gc.serverPlayer && (bool)agent.danger)
            {
                agent.danger.DestroyLate();
            }
            if (!resurrect)
            {
                agent.statusEffects.ExplodeAfterDeathChecks();
            }
        }
        // Reset on every call, so a killedOnClient flag set locally suppresses only one incoming
        // death Rpc.
        agent.killedOnClient = false;
        for (int j = 0; j < gc.playerAgentList.Count; j++)
        {
            Agent agent3 = gc.playerAgentList[j];
            if (agent3.localPlayer && agent3.interactionHelper.isActiveAndEnabled)
            {
                agent3.interactionHelper.StartCoroutine(agent3.interactionHelper.RefreshMe());
            }
        }
    }

    public void CallRpcSetupDeath(bool knockedOut, bool arrested, bool resurrect, bool noSFX)
    {
        RpcSetupDeath(knockedOut, arrested, resurrect, noSFX);
    }

    /// <summary>
    /// Routes a ghost respawn. The server broadcasts for agents with isPlayer 0 and for its own
    /// player, while a client sends a Command only for its own agent. In any other case nothing is
    /// sent, and outside multiplayer this method does nothing.
    /// </summary>
    public void RespawnAsGhost()
    {
        Debug.Log("RespawnAsGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer && (agent.isPlayer == 0 || agent.localPlayer))
            {
                CallRpcRespawnAsGhost();
            }
            else if (!gc.serverPlayer && agent.localPlayer)
            {
                CallCmdRespawnAsGhost();
            }
        }
    }

    /// <summary>
    /// Runs only on the server's copy of this object. It clears all three knockout flags, swaps the
    /// state indicator for "NoAnim" and puts the whole-body sprites back to mode 0 with the eyes
    /// shown. It does not broadcast anything to clients.
    /// </summary>
    [Command]
    public void CmdDieAfterKnockout()
    {
        Debug.Log("CmdDieAfterKnockout: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + agent.KnockedOut());
        agent.knockedOut = false;
        agent.knockedOutLocal = false;
        agent.sleepKnockedOut = false;
        gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
        agent.agentHitboxScript.eyesWBGO.SetActive(true);
        agent.agentHitboxScript.wholeBodyMode = 0;
        agent.agentHitboxScript.SetWBSprites();
    }

    public void CallCmdDieAfterKnockout()
    {
        CmdDieAfterKnockout();
    }

    /// <summary>
    /// The server only relays to all clients; the ghost state itself is applied in
    /// RpcRespawnAsGhost.
    /// </summary>
    [Command]
    public void CmdRespawnAsGhost()
    {
        Debug.Log("CmdRespawnAsGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        CallRpcRespawnAsGhost();
    }

    public void CallCmdRespawnAsGhost()
    {
        CmdRespawnAsGhost();
    }

    /// <summary>
    /// Turns a remote copy of a dead agent into a ghost. It uses the same skip rule as
    /// RpcResurrect: the local player's own agent, and on the host agents with isPlayer 0.
    /// </summary>
    [ClientRpc]
    public void RpcRespawnAsGhost()
    {
        Debug.Log("RpcRespawnAsGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        if (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0))
        {
            return;
        }
        // The ghost counts as not dead, but bullets and melee pass through it, its health is set
        // to 0, and every status effect is removed before "Ghost" is added.
        agent.dead = false;
        agent.bodyVanished = false;
        agent.bulletsCanPass = true;
        agent.meleeCanPass = true;
        agent.knockedOut = false;
        agent.knockedOutLocal = false;
        agent.gibbed = false;
        agent.gun.enabled = true;
        agent.melee.enabled = true;
        agent.SetOverHole(false);
        agent.fellInHole = false;
        agent.agentHitboxScript.dontHitItems = true;
        agent.burnt = false;
        agent.ghost = true;
        agent.statusEffects.RemoveAllStatusEffects(false);
        agent.statusEffects.AddStatusEffect("Ghost", false);
        agent.objectSprite.agentColorDirty = true;
        agent.health = 0f;
        agent.agentHitboxScript.ExitWater(false);
        // The shadow stays hidden at this point only when the "RogueVision" challenge is active
        // and the agent is rogueVisionInvisible.
        if (!gc.challenges.Contains("RogueVision") || !agent.rogueVisionInvisible)
        {
            agent.agentHitboxScript.shadowGO.SetActive(true);
        }
        agent.objectSprite.SetRenderer("Off");
        if ((bool)agent.lightReal)
        {
            agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
        }
        // Layer 17 is used for ghosts; RpcReturnFromGhost moves the agent to layer 20.
        agent.go.layer = 17;
        agent.agentItemColliderTr.gameObject.SetActive(false);
        agent.GetComponent<Rigidbody2D>().isKinematic = false;
        agent.EnableColliderIfPossible();
        agent.EnableHitboxes(true);
        agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
        if (!gc.consoleVersion)
        {
            agent.EnableMouseboxes(true);
        }
        agent.disappeared = false;
        agent.agentSpriteTransform.gameObject.SetActive(true);
        if ((gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode) && agent.isPlayer > 0 && (bool)agent.playerIdentifier)
        {
            agent.playerIdentifier.gameObject.SetActive(true);
        }
        agent.agentHitboxScript.shadowGO.SetActive(true);
        if ((bool)agent.lightReal)
        {
            agent.lightReal.gameObject.SetActive(true);
        }
        agent.agentHitboxScript.UpdateAnim();
        // A ghost always comes back with the fist equipped, whatever it held before.
        agent.inventory.equippedWeapon = agent.inventory.fist;
    }

    public void CallRpcRespawnAsGhost()
    {
        RpcRespawnAsGhost();
    }

    /// <summary>
    /// Routes a return from ghost form, with three cases. The server broadcasts for any agent, and
    /// a client that owns the agent sends a Command through the agent's own object. A client that
    /// does not own the agent sends through its own player object (gc.playerAgent) and passes the
    /// target's objectNetID, because UNet accepts Commands only from objects the client has
    /// authority over.
    /// </summary>
    public void ReturnFromGhost(int myHealth)
    {
        Debug.Log("ReturnFromGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcReturnFromGhost(myHealth);
            }
            else if (!gc.serverPlayer && agent.localPlayer)
            {
                CallCmdReturnFromGhost(myHealth);
            }
            else if (!gc.serverPlayer && !agent.localPlayer)
            {
                gc.playerAgent.objectMult.CallCmdReturnFromGhost2(agent.objectNetID, myHealth);
            }
        }
    }

    [Command]
    public void CmdReturnFromGhost(int myHealth)
    {
        Debug.Log("CmdReturnFromGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        CallRpcReturnFromGhost(myHealth);
    }

    public void CallCmdReturnFromGhost(int myHealth)
    {
        CmdReturnFromGhost(myHealth);
    }

    /// <summary>
    /// Runs on the server for the client-owned object that sent it, and looks up the real target by
    /// net ID. If no object is found, nothing is sent and the return from ghost is dropped.
    /// </summary>
    [Command]
    public void CmdReturnFromGhost2(NetworkInstanceId myAgentID, int myHealth)
    {
        Debug.Log("CmdReturnFromGhost2: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        GameObject gameObject = NetworkServer.FindLocalObject(myAgentID);
        Agent targetAgent = null;
        if ((bool)gameObject)
        {
            targetAgent = gameObject.GetComponent<Agent>();
            targetAgent.objectMult.CallRpcReturnFromGhost(myHealth);
        }
    }

    public void CallCmdReturnFromGhost2(NetworkInstanceId myAgentID, int myHealth)
    {
        CmdReturnFromGhost2(myAgentID, myHealth);
    }

    /// <summary>
    /// Remote copies of the agent (all except the local player's own, and on the host all except
    /// isPlayer 0) lose the ghost flags and effect, move back to layer 20 and play the revive
    /// sound. myHealth is used only on the machine that owns the agent, where
    /// statusEffects.ReturnFromGhost applies it.
    /// </summary>
    [ClientRpc]
    public void RpcReturnFromGhost(int myHealth)
    {
        Debug.Log("RpcReturnFromGhost: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        if (!agent.localPlayer && (!gc.serverPlayer || agent.isPlayer != 0))
        {
            agent.bulletsCanPass = false;
            agent.meleeCanPass = false;
            agent.ghost = false;
            agent.statusEffects.RemoveStatusEffect("Ghost", false);
            agent.objectSprite.agentColorDirty = true;
            gc.audioHandler.Play(agent, "AgentRevive");
            agent.objectSprite.SetRenderer("Off");
            agent.go.layer = 20;
            agent.agentItemColliderTr.gameObject.SetActive(true);
            // The danger object is spawned again only on the server, the same way as in
            // RpcResurrect.
            if (gc.serverPlayer && agent.hasDangerMajorMinor)
            {
                gc.spawnerMain.SpawnDanger(agent, "MajorMinor", "Huge");
            }
        }
        if (agent.localPlayer)
        {
            agent.statusEffects.ReturnFromGhost(myHealth);
        }
    }

    public void CallRpcReturnFromGhost(int myHealth)
    {
        RpcReturnFromGhost(myHealth);
    }

    /// <summary>
    /// Sends the current health cut to an int, so 12.7 becomes 12, and wasKnockedOut is always
    /// false. Routing follows RespawnAsGhost.
    /// </summary>
    public void Resurrect()
    {
        Debug.Log("Resurrect: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + (int)agent.health + " - " + agent.zombified);
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer && (agent.isPlayer == 0 || agent.localPlayer))
            {
                CallRpcResurrect(false, (int)agent.health, agent.zombified);
            }
            else if (!gc.serverPlayer && agent.localPlayer)
            {
                CallCmdResurrect(false, (int)agent.health, agent.zombified);
            }
        }
    }

    /// <summary>
    /// The server broadcasts directly, and any client sends a Command with the net ID of the agent
    /// to revive. That agent does not have to be this object's agent.
    /// </summary>
    public void ResurrectFromKnockout(Agent myAgent)
    {
        Debug.Log("ResurrectFromKnockout: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + myAgent);
        if (!gc.multiplayerMode)
        {
            return;
        }
        if (gc.serverPlayer)
        {
            CallRpcResurrectFromKnockout(myAgent.objectNetID);
        }
        else if (!gc.serverPlayer)
        {
            Debug.Log("CmdResurrectFromKnockout");
            CallCmdResurrectFromKnockout(myAgent.objectNetID);
        }
    }

    /// <summary>
    /// Runs on the server and calls statusEffects.Resurrect(true) on the server's copy of the agent
    /// found by net ID. An ID that cannot be found is ignored.
    /// </summary>
    [Command]
    public void CmdResurrectFromKnockout(NetworkInstanceId myAgentID)
    {
        Debug.Log("CmdResurrectFromKnockout: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        GameObject gameObject = NetworkServer.FindLocalObject(myAgentID);
        if ((bool)gameObject)
        {
            Agent component = gameObject.GetComponent<Agent>();
            Debug.Log("CmdResurrectFromKnockout " + component);
            component.statusEffects.Resurrect(true);
        }
    }

    public void CallCmdResurrectFromKnockout(NetworkInstanceId myAgentID)
    {
        CmdResurrectFromKnockout(myAgentID);
    }

    /// <summary>
    /// Only a non-host client that owns the target agent acts on this. Every other receiver looks
    /// the object up and then does nothing.
    /// </summary>
    [ClientRpc]
    public void RpcResurrectFromKnockout(NetworkInstanceId myAgentID)
    {
        Debug.Log("RpcResurrectFromKnockout: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
        if ((bool)gameObject)
        {
            Agent component = gameObject.GetComponent<Agent>();
            if (!gc.serverPlayer && component.localPlayer)
            {
                component.statusEffects.Resurrect(true);
                Debug.Log("RpcResurrectFromKnockout - " + component);
            }
        }
    }

    public void CallRpcResurrectFromKnockout(NetworkInstanceId myAgentID)
    {
        RpcResurrectFromKnockout(myAgentID);
    }

    [Command]
    public void CmdResurrect(bool wasKnockedOut, int agentHealth, bool isZombie)
    {
        Debug.Log("CmdResurrect: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer + " - " + wasKnockedOut + " - " + agentHealth + " - " + isZombie);
        CallRpcResurrect(wasKnockedOut, agentHealth, isZombie);
    }

    public void CallCmdResurrect(bool wasKnockedOut, int agentHealth, bool isZombie)
    {
        CmdResurrect(wasKnockedOut, agentHealth, isZombie);
    }

    /// <summary>
    /// Brings a remote copy of an agent back to life. It is skipped for the local player's own
    /// agent and, on the host, for agents with isPlayer 0, and also skipped when the agent finished
    /// the level or, for player agents, once the game-over notice is set.
    /// </summary>
    [ClientRpc]
    public void RpcResurrect(bool wasKnockedOut, int agentHealth, bool isZombie)
    {
        Debug.Log("RpcResurrect " + agent + " - " + agent.localPlayer + " - " + agent.isPlayer + " - " + wasKnockedOut + " - " + agentHealth + " - " + isZombie);
        if (agent.localPlayer || (gc.serverPlayer && agent.isPlayer == 0))
        {
            return;
        }
        if (agent.finishedLevel || (agent.isPlayer != 0 && gc.mainGUI.questNotification.gameIsOver))
        {
            return;
        }
        agent.diedOnClient = false;
        agent.dead = false;
        // A health of 0 or less leaves the current health as it is. For example, Resurrect on an
        // agent at 0.4 health sends 0, so nothing is written here.
        if (agentHealth > 0)
        {
            agent.health = agentHealth;
        }
        agent.bodyVanished = false;
        agent.resurrect = false;
        agent.gibbed = false;
        // Network transform syncing is turned back on only on clients.
        if (!gc.serverPlayer)
        {
            agent.networkTransform.enabled = true;
        }
        agent.knockedOutTime = 0f;
        agent.deadTime = 0f;
        agent.gun.enabled = true;
        agent.melee.enabled = true;
        agent.bulletsCanPass = false;
        agent.meleeCanPass = false;
        // The agent is added back to the fixed-update list only if it is missing, so reviving it
        // twice does not add it twice.
        if (!gc.agentFixedUpdateList.Contains(agent))
        {
            gc.agentFixedUpdateList.Add(agent);
        }
        // An agent that died in a hole has its hole flags cleared, the "Dead" whole-body animation
        // played and the container scale put back to one.
        if (agent.FellInHole())
        {
            agent.SetOverHole(false);
            agent.fellInHole = false;
            agent.agentHitboxScript.PlayWholeBodyAnim("Dead");
            agent.wholeBody.transform.Find("WholeBodyContainer").transform.localScale = Vector3.one;
        }
        // Either the agent's own zombified flag or the sent isZombie flag makes this a zombie
        // revival. The traits, renaming and stat changes below are applied only on non-host
        // clients.
        if (agent.zombified || isZombie)
        {
            gc.audioHandler.Play(agent, "AgentReviveZombie");
            agent.objectSprite.agentColorDirty = true;
            if (!gc.serverPlayer)
            {
                // The name is replaced unless the agent is a "Custom" agent that already has the
                // Zombify trait.
                if (agent.agentName != "Custom" || !agent.statusEffects.hasTrait("Zombify"))
                {
                    agent.agentRealName = gc.nameDB.GetName("Zombie", "Agent");
                }
                agent.statusEffects.AddTrait("Zombify");
                agent.statusEffects.AddTrait("FleshFeast");
                // Under the "ZombiesWelcome" challenge the "EveryoneHatesZombie" trait is left
                // out.
                if (!gc.challenges.Contains("ZombiesWelcome"))
                {
                    agent.statusEffects.AddTrait("EveryoneHatesZombie");
                }
                agent.statusEffects.AddTrait("DontHitOwnKind");
                agent.statusEffects.AddTrait("ZombieArmy");
                agent.statusEffects.AddTrait("CantSpeakEnglish");
                agent.statusEffects.AddTrait("CantUseGuns");
                agent.statusEffects.AddTrait("ResistBulletsTrait");
                agent.modMeleeSkill = 0;
                agent.modGunSkill = 0;
                agent.modToughness = 3;
                agent.modVigilant = 0;
                agent.cantChallengeToFight = true;
                agent.zombified = true;
            }
        }
        else
        {
            gc.audioHandler.Play(agent, "AgentRevive");
        }
        agent.objectSprite.SetRenderer("Off");
        agent.pathfindingAI.DoMustChangeDirection();
        gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
        if ((bool)agent.lightReal)
        {
            agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
        }
        if (gc.serverPlayer && agent.hasDangerMajorMinor)
        {
            gc.spawnerMain.SpawnDanger(agent, "MajorMinor", "Huge");
        }
        agent.EnableColliderIfPossible();
        agent.EnableHitboxes(true);
        agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
        if (!gc.consoleVersion)
        {
            agent.EnableMouseboxes(true);
        }
        agent.disappeared = false;
        agent.agentSpriteTransform.gameObject.SetActive(true);
        // RogueVisionCheck decides whether the shadow and light come back, and the shadow also
        // stays off while the agent is under water.
        if (agent.RogueVisionCheck())
        {
            if (!agent.underWater)
            {
                agent.agentHitboxScript.shadowGO.SetActive(true);
            }
            if ((bool)agent.lightReal)
            {
                agent.lightReal.gameObject.SetActive(true);
            }
        }
        if (agent.underWater)
        {
            agent.agentSpriteAnimator.enabled = true;
            agent.agentSpriteAnimator.Play("AgentSpriteFloat", -1, 0f);
            // The depth mask is switched off and on again only when it is already active, so it
            // ends up active either way.
            if (agent.depthMask.activeSelf)
            {
                agent.depthMask.SetActive(false);
                agent.depthMask.SetActive(true);
            }
        }
        // gc.dummyAgent is recorded as the last agent to hit this one.
        agent.SetJustHitByAgent(gc.dummyAgent);
        // A leftover "Sleep" indicator is cleared. Another "NoAnim" indicator was already spawned
        // above.
        if ((bool)agent.stateIndicator && agent.stateIndicator.curAnim == "Sleep")
        {
            gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
        }
        agent.knockedOut = false;
        agent.knockedOutLocal = false;
        // Walls are marked dirty after revival, and the local players' interaction helpers are
        // refreshed the same way as in RpcSetupDeath.
        gc.tileInfo.DirtyWalls();
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            Agent agent2 = gc.playerAgentList[i];
            if (agent2.localPlayer && agent2.interactionHelper.isActiveAndEnabled)
            {
                agent2.interactionHelper.StartCoroutine(agent2.interactionHelper.RefreshMe());
            }
        }
    }

    public void CallRpcResurrect(bool wasKnockedOut, int agentHealth, bool isZombie)
    {
        RpcResurrect(wasKnockedOut, agentHealth, isZombie);
    }

    /// <summary>
    /// Unlike the other routers, a client sends the Command for any agent, not only its own. The
    /// server goes straight to the Rpc.
    /// </summary>
    public void FellInHole()
    {
        Debug.Log("FellInHole: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcFellInHole();
            }
            else
            {
                CallCmdFellInHole();
            }
        }
    }

    /// <summary>
    /// Runs only on the server's copy of the agent and does not call RpcFellInHole. It fades the
    /// same six weapon fire/loop sound pairs as the Rpc, so the two lists must be kept the same.
    /// </summary>
    [Command]
    public void CmdFellInHole()
    {
        Debug.Log("CmdFellInHole: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        gc.audioHandler.Fade(agent, "FlamethrowerFire");
        gc.audioHandler.Fade(agent, "FlamethrowerLoop");
        gc.audioHandler.Fade(agent, "GhostGibberFire");
        gc.audioHandler.Fade(agent, "GhostGibberLoop");
        gc.audioHandler.Fade(agent, "LeafBlowerFire");
        gc.audioHandler.Fade(agent, "LeafBlowerLoop");
        gc.audioHandler.Fade(agent, "FireExtinguisherFire");
        gc.audioHandler.Fade(agent, "FireExtinguisherLoop");
        gc.audioHandler.Fade(agent, "WaterCannonFire");
        gc.audioHandler.Fade(agent, "WaterCannonLoop");
        gc.audioHandler.Fade(agent, "ResearchGunFire");
        gc.audioHandler.Fade(agent, "ResearchGunLoop");
        agent.agentHitboxScript.shadowGO.SetActive(false);
        if ((bool)agent.lightReal)
        {
            agent.lightReal.gameObject.SetActive(false);
        }
    }

    public void CallCmdFellInHole()
    {
        CmdFellInHole();
    }

    /// <summary>
    /// The host returns straight away, so only clients apply the fall.
    /// </summary>
    [ClientRpc]
    public void RpcFellInHole()
    {
        Debug.Log("RpcFellInHole: " + agent + " - " + agent.localPlayer + " - " + gc.serverPlayer + " - " + agent.isPlayer);
        if (gc.serverPlayer)
        {
            return;
        }
        gc.audioHandler.Fade(agent, "FlamethrowerFire");
        gc.audioHandler.Fade(agent, "FlamethrowerLoop");
        gc.audioHandler.Fade(agent, "GhostGibberFire");
        gc.audioHandler.Fade(agent, "GhostGibberLoop");
        gc.audioHandler.Fade(agent, "LeafBlowerFire");
        gc.audioHandler.Fade(agent, "LeafBlowerLoop");
        gc.audioHandler.Fade(agent, "FireExtinguisherFire");
        gc.audioHandler.Fade(agent, "FireExtinguisherLoop");
        gc.audioHandler.Fade(agent, "WaterCannonFire");
        gc.audioHandler.Fade(agent, "WaterCannonLoop");
        gc.audioHandler.Fade(agent, "ResearchGunFire");
        gc.audioHandler.Fade(agent, "ResearchGunLoop");
        agent.agentHitboxScript.shadowGO.SetActive(false);
        if ((bool)agent.lightReal)
        {
            agent.lightReal.gameObject.SetActive(false);
        }
        // Every remote copy is marked as fallen. Only agents with isPlayer 0 also lose their
        // circle collider, hitboxes, mouseboxes and item collider, so remote player agents can
        // still be hit.
        if (!agent.localPlayer)
        {
            agent.fellInHole = true;
            agent.agentHitboxScript.wholeBodyMode = 0;
            if (agent.isPlayer == 0)
            {
                agent.GetComponent<CircleCollider2D>().enabled = false;
                if (!gc.consoleVersion)
                {
                    agent.EnableMouseboxes(false);
                }
                agent.EnableHitboxes(false);
                agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = false;
            }
            agent.agentHitboxScript.MustRefresh();
        }
    }

    public void CallRpcFellInHole()
    {
        RpcFellInHole();
    }

    /// <summary>
    /// Runs on the server when a client asks for the chunks used before the level loaded. Each
    /// entry is cast to short, so every value must fit in 16 bits to arrive unchanged. The reply
    /// goes only to the requesting connection.
    /// </summary>
    [Command]
    public void CmdRetrieveUsedChunks()
    {
        Debug.Log("CmdRetrieveUsedChunks: " + agent + " - " + agent.playerUniqueID);
        short[] usedChunksArray = new short[gc.loadLevel.usedChunksBeforeLevelLoad.Count];
        for (int i = 0; i < gc.loadLevel.usedChunksBeforeLevelLoad.Count; i++)
        {
            usedChunksArray[i] = (short)gc.loadLevel.usedChunksBeforeLevelLoad[i];
        }
        CallTargetRetrieveUsedChunks(base.connectionToClient, usedChunksArray);
    }

    public void CallCmdRetrieveUsedChunks()
    {
        CmdRetrieveUsedChunks();
    }

    /// <summary>
    /// Replies that arrive after loadStuff2 has started, or that arrive on the host, are ignored.
    /// Otherwise the session's usedChunks list is fully replaced before loading continues.
    /// </summary>
    [TargetRpc]
    public void TargetRetrieveUsedChunks(NetworkConnection targetConnection, short[] usedChunksArray)
    {
        if (gc.loadLevel.startedLoadStuff2)
        {
            return;
        }
        Debug.Log("TargetRetrieveUsedChunks - " + usedChunksArray.Length);
        if (gc.serverPlayer)
        {
            return;
        }
        gc.sessionData.usedChunks.Clear();
        for (int i = 0; i < usedChunksArray.Length; i++)
        {
            gc.sessionData.usedChunks.Add(usedChunksArray[i]);
        }
        gc.loadLevel.StartCoroutine(gc.loadLevel.loadStuff2());
    }

    public void CallTargetRetrieveUsedChunks(NetworkConnection targetConnection, short[] usedChunksArray)
    {
        TargetRetrieveUsedChunks(targetConnection, usedChunksArray);
    }

    /// <summary>
    /// Polls once per frame until both the game state has arrived and the level loader reports it
    /// is ready, then calls SetupMore2 once.
    /// </summary>
    private System.Collections.IEnumerator WaitToSetupMore2()
    {
        while (!gotGameState || !gc.loadLevel.readyForSetupMore2)
        {
            yield return null;
        }
        gc.loadLevel.SetupMore2();
    }

    /// <summary>
    /// Collects walls destroyed in the same frame so a coroutine can send them together. A client
    /// ignores calls while it is applying a wall Rpc, so walls the server destroyed are not sent
    /// back.
    /// </summary>
    public void DestroyWall(Vector2 wallPos, Vector3 objectPos, bool burntDown, bool makeNoise, Agent agentBody)
    {
        if (!gc.serverPlayer && gc.tileInfo.destroyingWallRpc)
        {
            return;
        }
        // A new flush coroutine starts when none is running, or when timeDestroyingWallsEndOfFrame
        // is above 3.
        if (!destroyingWallsEndOfFrame || timeDestroyingWallsEndOfFrame > 3f)
        {
            StartCoroutine(DestroyWallsEndOfFrame());
        }
        // Positions build up across calls, but burntDown, makeNoise and agentBody keep only the
        // last caller's values. For example, two walls queued in one frame with burntDown true,
        // then false, are flushed together with false.
        destroyingWallsPos.Add(wallPos);
        destroyingWallsObjectPos.Add((Vector2)objectPos);
        destroyingWallsBurntDown = burntDown;
        destroyingWallsMakeNoise = makeNoise;
        destroyingWallsAgentBody = agentBody;
    }

    /// <summary>
    /// Runs on the server with parallel arrays of wall and object positions. When the two lengths
    /// differ, every wall uses Vector3.zero as its object position.
    /// </summary>
    [Command]
    public void CmdDestroyWall(Vector2[] wallPos, Vector2[] objectPos, bool burntDown, bool makeNoise, NetworkInstanceId myAgentID)
    {
        Debug.Log("CmdDestroyWall: " + this + " - " + wallPos.Length);
        GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
        Agent agentBody = null;
        if ((bool)gameObject)
        {
            agentBody = gameObject.GetComponent<Agent>();
        }
        for (int i = 0; i < wallPos.Length; i++)
        {
            // Each wall has its own try block, so one failed tile does not stop the rest of the
            // batch.
            try
            {
                if (objectPos.Length == wallPos.Length)
                {
                    gc.tileInfo.DestroyWallTileAtPosition(wallPos[i].x, wallPos[i].y, objectPos[i], true, agent, burntDown, makeNoise, true, agentBody);
                }
                else
                {
                    gc.tileInfo.DestroyWallTileAtPosition(wallPos[i].x, wallPos[i].y, Vector3.zero, true, agent, burntDown, makeNoise, true, agentBody);
                }
            }
            catch
            {
                Debug.LogError("Error Destroying Wall: " + wallPos.Length + " - " + wallPos[i].x + " - " + wallPos[i].y + " - " + objectPos[i] + " - " + burntDown + " - " + makeNoise + " - " + agentBody);
            }
        }
    }

    public void CallCmdDestroyWall(Vector2[] wallPos, Vector2[] objectPos, bool burntDown, bool makeNoise, NetworkInstanceId myAgentID)
    {
        CmdDestroyWall(wallPos, objectPos, burntDown, makeNoise, myAgentID);
    }

    /// <summary>
    /// The host skips this because it already destroyed the tiles in CmdDestroyWall. Clients
    /// destroy them with no acting agent and false for the fourth argument.
    /// </summary>
    [ClientRpc]
    public void RpcDestroyWall(Vector2[] wallPos, Vector2[] objectPos, bool burntDown, bool makeNoise, NetworkInstanceId myAgentID)
    {
        if (gc.serverPlayer)
        {
            return;
        }
        Debug.Log("RpcDestroyWall: " + this + " - " + wallPos.Length);
        GameObject gameObject = ClientScene.FindLocalObject(myAgentID);
        Agent agentBody = null;
        if ((bool)gameObject)
        {
            agentBody = gameObject.GetComponent<Agent>();
        }
        // This flag stays true during the loop so that DestroyWall calls raised by these tile
        // changes return early instead of being queued to the server again. It is cleared once the
        // loop ends.
        gc.tileInfo.destroyingWallRpc = true;
        for (int i = 0; i < wallPos.Length; i++)
        {
            try
            {
                if (objectPos.Length == wallPos.Length)
                {
                    gc.tileInfo.DestroyWallTileAtPosition(wallPos[i].x, wallPos[i].y, objectPos[i], false, null, burntDown, makeNoise, true, agentBody);
                }
                else
                {
                    gc.tileInfo.DestroyWallTileAtPosition(wallPos[i].x, wallPos[i].y, Vector3.zero, false, null, burntDown, makeNoise, true, agentBody);
                }
            }
            catch
            {
                Debug.LogError("Error Destroying Wall: " + wallPos.Length + " - " + wallPos[i].x + " - " + wallPos[i].y + " - " + objectPos.Length + " - " + burntDown + " - " + makeNoise + " - " + agentBody);
            }
        }
        gc.tileInfo.destroyingWallRpc = false;
    }

    public void CallRpcDestroyWall(Vector2[] wallPos, Vector2[] objectPos, bool burntDown, bool makeNoise, NetworkInstanceId myAgentID)
    {
        RpcDestroyWall(wallPos, objectPos, burntDown, makeNoise, myAgentID);
    }

    /// <summary>
    /// Only clients spill the liquid, because the host already did so when it sent the Rpc.
    /// </summary>
    [ClientRpc]
    public void RpcSpillLiquid(Vector2 pos, string liquidType)
    {
        if (!gc.serverPlayer)
        {
            gc.tileInfo.SpillLiquid(pos, liquidType, false);
        }
    }

    [ClientRpc]
    public void RpcSpillOoze(Vector2 pos)
    {
        if (!gc.serverPlayer)
        {
            gc.tileInfo.SpillOoze(pos);
        }
    }

    /// <summary>
    /// On clients this spills oil and uses up one unit of the agent's "OilContainer" item. The item
    /// is not used up, and the pour sound does not play, when the item is missing or "InfiniteAmmo"
    /// is active.
    /// </summary>
    [ClientRpc]
    public void RpcAgentSpillOil(Vector2 pos)
    {
        if (!gc.serverPlayer)
        {
            gc.tileInfo.SpillLiquid(pos, "Oil", false);
            InvItem invItem = agent.inventory.FindItem("OilContainer");
            if (invItem != null && !gc.challenges.Contains("InfiniteAmmo"))
            {
                agent.gun.SubtractBullets(1, invItem);
                if (agent.localPlayer)
                {
                    gc.mainGUI.invInterface.DirtySlots();
                }
                gc.audioHandler.Play(agent, "PourOil");
                // When the count reaches 0 only the owning player re-equips the fist. Remote
                // copies are left as they are.
                if (invItem.invItemCount <= 0 && agent.localPlayer)
                {
                    agent.inventory.EquipWeapon(agent.inventory.fist);
                }
            }
        }
    }

    public void CallRpcAgentSpillOil(Vector2 pos)
    {
        RpcAgentSpillOil(pos);
    }
}
