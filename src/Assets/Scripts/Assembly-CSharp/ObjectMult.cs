/*
 * Keeps one networked agent's state and actions in step between the host and remote clients in a
 * Unity networking (UNET) game. Most actions follow one routing pattern: a public entry point
 * checks `gc.serverPlayer`, and the host broadcasts a `[ClientRpc]` while a client sends a
 * `[Command]`. The command usually applies the action on the server and then rebroadcasts it. RPC
 * handlers skip the host, and often the owning player, so the side that started an action does not
 * replay it. Objects are resolved by `NetworkInstanceId` through `NetworkServer` or `ClientScene`
 * lookups, while "simple" objects are matched by exact position. `RevertAllVars` puts all of this
 * per-agent sync state back to defaults between sessions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield
{
    /// <summary>
    /// Resets every sync field on `oma` and the local `previous*` change-detection copies, so the
    /// next session starts with no stale IDs, quest flags or level data. The `previous*` values
    /// must match the defaults of their current values; otherwise the first comparison after a
    /// reset would see a false change and send an update. `oma.levelTheme` goes to -1 rather than
    /// 0, and `timeLimitForPing` goes to 30 rather than a zero value.
    /// </summary>
    public void RevertAllVars()
    {
        // The `oma` block clears the agent's identity, relationships, status flags, appearance and
        // quest state, together with the `previous*` mirrors stored on `oma` itself.
        this.oma.hostPlayer = false;
        this.oma.NetworkequippedWeapon = string.Empty;
        this.oma.equippedArmor = 0;
        this.oma.equippedArmorHead = 0;
        this.oma.NetworkemployerID = NetworkInstanceId.Invalid;
        this.oma.previousEmployerID = NetworkInstanceId.Invalid;
        this.oma.NetworkfollowingID = NetworkInstanceId.Invalid;
        this.oma.previousFollowingID = NetworkInstanceId.Invalid;
        this.oma.NetworkopponentID = NetworkInstanceId.Invalid;
        this.oma.previousOpponentID = NetworkInstanceId.Invalid;
        this.oma.ownerID = 0;
        this.oma.previousOwnerID = 0;
        this.oma.ghost = false;
        this.oma.previousGhost = false;
        this.oma.frozen = false;
        this.oma.previousFrozen = false;
        this.oma.burnt = false;
        this.oma.previousBurnt = false;
        this.oma.shrunk = false;
        this.oma.previousShrunk = false;
        this.oma.job = 0;
        this.oma.previousJob = jobType.None;
        this.oma.prisoner = 0;
        this.oma.previousPrisoner = 0;
        this.oma.skinColor = 0;
        this.oma.hairColor = 0;
        this.oma.hairType = 0;
        this.oma.facialHairType = 0;
        this.oma.questStatus1 = 0;
        this.oma.previousQuestStatus1 = string.Empty;
        this.oma.questStatus2 = 0;
        this.oma.previousQuestStatus2 = string.Empty;
        this.oma.questStatus3 = 0;
        this.oma.previousQuestStatus3 = string.Empty;
        this.oma.questStatus4 = 0;
        this.oma.previousQuestStatus4 = string.Empty;
        this.oma.hasKey = false;
        this.oma.hasSafeCombination = false;
        this.oma.hasQuestItem = false;
        this.oma.hasAttacked = false;
        this.oma.rescuingForQuest = false;
        this.oma.modProtectsProperty = 0;
        this.oma.mustBeGuilty = false;
        this.oma.mustBeInnocent = false;
        this.oma.rioter = false;
        this.previousKnockedOut = false;
        this.previousArrested = false;
        this.previousChargingSpecialLunge = false;
        this.chargingSpecialLunge = false;
        this.previousChargingSpecialCharge = false;
        this.chargingSpecialCharge = false;
        this.gettingBitByAgent = null;
        this.previousTripped = false;
        this.previousJumped = false;
        this.previousFellInHole = false;
        this.previousHealth = 0f;
        this.previousHealthMax = 0f;
        this.previousHidden = false;
        this.retrievedLoadLevelStuff = false;
        this.gotReadyForObjects = false;
        this.gotPlayerReady = false;
        this.gotLoadLevelStuff3 = false;
        this.gotLoadLevelStuff4 = false;
        this.gotLoadLevelStuff5 = false;
        this.completedRebuildChangedObjectsOverTime = false;
        this.setupRetrieveLoadLevelStuff3 = false;
        this.setupRetrieveLoadLevelStuff4 = false;
        // Cancels pending `Invoke` calls and stops every coroutine on this component, so delayed
        // work from the old session cannot run after the flags below have been cleared.
        base.CancelInvoke();
        base.StopAllCoroutines();
        this.didSetRelPlayer2 = false;
        this.didSetRelPlayer3 = false;
        this.didSetRelPlayer4 = false;
        // Session-wide values such as the random seed, difficulty, level counters, game code and
        // server version are cleared here too, so nothing carries into the next game.
        this.oma.NetworkrandomSeedLetter = string.Empty;
        this.oma.NetworkrandomSeedNum = 0;
        this.oma.clientDifficulty = 0;
        this.oma.curLevel = 0;
        this.oma.curLevelEndless = 0;
        this.oma.levelFeeling = 0;
        this.oma.levelType = 0;
        this.oma.hasTracks = false;
        this.oma.quickGame = false;
        this.oma.NetworkserverVersion = string.Empty;
        this.oma.pvp = false;
        this.oma.serverInitiallyFull = false;
        this.oma.notReadyToEnterLevel = false;
        this.oma.finishedLevel = false;
        this.oma.NetworkmultPos = Vector2.zero;
        this.oma.hidden = false;
        this.oma.sittingDir = 0;
        this.oma.didAsk = false;
        this.oma.clockTime = 0;
        this.oma.relPlayer2 = 0;
        this.oma.relPlayer3 = 0;
        this.oma.relPlayer4 = 0;
        this.oma.bodyColor = 0;
        this.oma.NetworkbodyType = string.Empty;
        this.oma.legsColor = 0;
        this.oma.eyesType = 0;
        this.oma.eyesColor = 0;
        this.oma.startingHeadPiece = 0;
        this.oma.NetworkrealName = string.Empty;
        this.oma.effectsOnSpawn = false;
        this.oma.NetworkgameCode = string.Empty;
        this.oma.levelTheme = -1;
        this.oma.NetworkbigQuestObjectCount = 0;
        this.oma.bigQuestObjectCountTotal = 0;
        this.oma.NetworkbigQuestTarget1 = string.Empty;
        this.oma.NetworkbigQuestTarget2 = string.Empty;
        this.oma.continues = 0;
        this.oma.NetworkoriginalName = string.Empty;
        this.oma.hasMayorBadge = false;
        this.oma.secretWerewolf = false;
        this.oma.assassinTarget = false;
        this.oma.assassinTargetExtra = false;
        this.oma.offeredOfficeDrone = false;
        this.oma.cantDoMoreTasks = false;
        this.oma.endingCrowdAgent = 0;
        this.oma.mayorTurnover = 0;
        this.oma.defaultGoalCode = 0;
        this.oma.superSpecialAbility = false;
        this.oma.equippedSpecialAbility = 0;
        this.oma.diminutive = false;
        this.oma.previousDiminutive = false;
        this.oma.shirtless = false;
        this.oma.previousShirtless = false;
        this.oma.pantsless = false;
        this.oma.previousPantsless = false;
        this.oma.offeredDrink = false;
        this.oma.defaultSwimming = false;
        this.oma.networkTransformOff = false;

        // This block resets this component's own `previous*` fields, which are separate from the
        // `oma.previous*` fields reset above.
        previousEmployerID = NetworkInstanceId.Invalid;
        previousFollowingID = NetworkInstanceId.Invalid;
        previousOpponentID = NetworkInstanceId.Invalid;
        previousOwnerID = 0;
        previousGhost = false;
        previousFrozen = false;
        previousBurnt = false;
        previousShrunk = false;
        previousJob = jobType.None;
        previousPrisoner = 0;
        previousQuestStatus1 = string.Empty;
        previousQuestStatus2 = string.Empty;
        previousQuestStatus3 = string.Empty;
        previousQuestStatus4 = string.Empty;
        previousDiminutive = false;
        previousShirtless = false;
        previousPantsless = false;
        previousKnockedOut = false;
        previousArrested = false;
        previousChargingSpecialCharge = false;
        previousChargingSpecialLunge = false;
        chargingSpecialLunge = false;
        chargingSpecialCharge = false;
        gettingBitByAgent = null;
        previousTripped = false;
        previousJumped = false;
        previousFellInHole = false;
        previousHealth = 0f;
        previousHidden = false;
        previousNetworkTransformOff = false;

        // Transient per-level bookkeeping follows: pending end-of-frame equipment, game-state and
        // quest-retrieval progress, end-of-level waits and queued character changes.
        provideRotationCount = 0;
        endOfFrameWeapon = null;
        endOfFrameArmor = null;
        endOfFrameArmorHead = null;
        equipSfx = false;
        gotGameState = false;
        provideRotationCount = 0;
        totalQuests = 0;
        questsRetrieved = 0;
        questsRetrievedStarting = 0;
        gotAllQuests = false;
        // Each quest-retrieval flag array gets four fresh slots, so a later index from 0 to 3 is
        // valid and every flag starts false.
        retrievedQuestGiver = new bool[4];
        retrievedQuestEnder = new bool[4];
        retrievedQuestTarget1 = new bool[4];
        retrievedQuestTarget2 = new bool[4];
        retrievedQuestTarget3 = new bool[4];
        startedWaitForEveryoneToFinishLevelTimeout = false;
        finishedLevelAll = false;
        waitingForClientCharacterSelection = false;
        // A new list replaces the old one rather than being cleared, so any holder of the old list
        // keeps its contents.
        pauseEndLevelCountdowns = new List<Agent>();
        firstCharacter = string.Empty;
        doingFinalCheckBeforeSceneChange = false;
        waitingForEveryoneToDie = false;
        allDead = false;
        setNewChar1 = string.Empty;
        setNewChar2 = string.Empty;
        setNewChar3 = string.Empty;
        setNewChar4 = string.Empty;
        timeLimitForPing = 30;
        didSetRelPlayer2 = false;
        didSetRelPlayer3 = false;
        didSetRelPlayer4 = false;
        // Relinks `oma` to this component's agent after the reset, so code that reaches the agent
        // through `oma.netAgent` still finds it.
        oma.netAgent = agent;

        // Wall-destruction batching state is reset. The two position collections are cleared in
        // place, and a null `operatingFailSafe` means no fail-safe is pending.
        destroyingWallsEndOfFrame = false;
        timeDestroyingWallsEndOfFrame = 0f;
        destroyingWallsBurntDown = false;
        destroyingWallsMakeNoise = false;
        destroyingWallsAgentBody = null;
        destroyingWallsPos.Clear();
        destroyingWallsObjectPos.Clear();
        operatingFailSafe = null;
    }


    /// <summary>
    /// Returns the agent's own net ID only when this agent is the local player on a non-host
    /// multiplayer client. In every other case it returns `NetworkInstanceId.Invalid`, which
    /// callers can use to tell an event that started on a client.
    /// </summary>
    public NetworkInstanceId IsFromClient()
    {
        bool flag = false;
        if (gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer)
        {
            flag = true;
        }
        if (flag)
        {
            return agent.objectNetID;
        }
        return NetworkInstanceId.Invalid;
    }

    /// <summary>
    /// Sends walking state on edges only. A command goes out when `walking` flips relative to
    /// `previousWalking`, and `previousWalking` is then updated so the same state is never sent
    /// twice. The host and remote agents never send.
    /// </summary>
    private void ProvideWalkingToServer()
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            if (agent.walking && !agent.previousWalking)
            {
                CallCmdProvideWalkingToServer(true);
                agent.previousWalking = true;
                return;
            }
            if (!agent.walking && agent.previousWalking)
            {
                CallCmdProvideWalkingToServer(false);
                agent.previousWalking = false;
            }
        }
    }

    /// <summary>
    /// Runs on the server and writes the flag only when it differs, so a repeated value leaves
    /// `agent.walking` untouched.
    /// </summary>
    [Command]
    private void CmdProvideWalkingToServer(bool isWalking)
    {
        if (isWalking != agent.walking)
        {
            agent.walking = isWalking;
        }
    }

    public void CallCmdProvideWalkingToServer(bool isWalking)
    {
        CmdProvideWalkingToServer(isWalking);
    }

    /// <summary>
    /// Two modes. While the level is still loading, a non-host local player counts calls, and on
    /// every tenth call (the counter goes 1 to 9, then 10 triggers and resets to 0) it forces the
    /// agent to face south at a rotation of 270 and sends that to the server. Once loading is done,
    /// the facing direction is synced only when `playerDir` has changed since the last send.
    /// </summary>
    private void ProvideRotationToServer()
    {
        if (!gc.loadComplete && !gc.serverPlayer && agent.localPlayer)
        {
            provideRotationCount++;
            if (provideRotationCount == 10)
            {
                provideRotationCount = 0;
                agent.rb.rotation = 270f;
                agent.previousPlayerDir = "S";
                agent.playerDir = "S";
                CallCmdProvideRotationToServer(agent.movement.FindByteFromPlayerDir(agent.playerDir));
            }
            return;
        }
        if (agent.previousPlayerDir != agent.playerDir)
        {
            // A client's own player sends its direction, encoded as a byte by
            // `FindByteFromPlayerDir`, to the server through a command.
            if (!gc.serverPlayer && agent.localPlayer)
            {
                agent.previousPlayerDir = agent.playerDir;
                CallCmdProvideRotationToServer(agent.movement.FindByteFromPlayerDir(agent.playerDir));
            }
            else
            {
                // On the host, local players and NPCs that are not players and have colliders
                // enabled write `syncAngle` directly, with no network call needed.
                if (gc.serverPlayer && (agent.localPlayer || (agent.isPlayer == 0 && agent.brainUpdate.collidersEnabled)))
                {
                    agent.syncAngle = agent.movement.FindByteFromPlayerDir(agent.playerDir);
                    agent.previousPlayerDir = agent.playerDir;
                }
            }
        }
        // The influence angle has its own change check, so it is sent independently of facing
        // changes, and only from a non-host local player.
        if (agent.previousInfluenceAngle != agent.influenceAngle && !gc.serverPlayer && agent.localPlayer)
        {
            agent.previousInfluenceAngle = agent.influenceAngle;
            CallCmdProvideInfluenceAngleToServer(agent.influenceAngle);
        }
    }

    /// <summary>
    /// Runs on the server and stores the client-reported facing byte in `syncAngle`.
    /// </summary>
    [Command]
    private void CmdProvideRotationToServer(int myRotation)
    {
        agent.syncAngle = myRotation;
    }

    public void CallCmdProvideRotationToServer(int myRotation)
    {
        CmdProvideRotationToServer(myRotation);
    }

    /// <summary>
    /// Runs on the server and stores the client's influence angle as reported.
    /// </summary>
    [Command]
    private void CmdProvideInfluenceAngleToServer(int myInfluence)
    {
        agent.influenceAngle = myInfluence;
    }

    public void CallCmdProvideInfluenceAngleToServer(int myInfluence)
    {
        CmdProvideInfluenceAngleToServer(myInfluence);
    }

    /// <summary>
    /// Shorthand for a melee attack without a special lunge.
    /// </summary>
    public void MultAttackMelee(PlayfieldObject aimObject, bool specialAbility)
    {
        MultAttackMelee(aimObject, specialAbility, false);
    }

    /// <summary>
    /// Announces a melee swing to the other peers. If there is a target and it is an `Agent` with
    /// an `assignedObjectReal`, the ID of that object is sent instead. The host broadcasts the
    /// swing. A client's own player sends a command. An NPC swinging on a client goes through the
    /// local player's `objectMult`, because UNET commands can only be sent from the client's own
    /// player object.
    /// </summary>
    public void MultAttackMelee(PlayfieldObject aimObject, bool specialAbility, bool specialLunge)
    {
        if (gc.multiplayerMode)
        {
            if (aimObject != null)
            {
                Agent componentInChildren = aimObject.GetComponent<Agent>();
                if (componentInChildren != null)
                {
                    ObjectReal assignedObjectReal = componentInChildren.assignedObjectReal;
                    if (assignedObjectReal != null)
                    {
                        aimObject = assignedObjectReal;
                    }
                }
                if (gc.serverPlayer)
                {
                    CallRpcAttackMeleeObject(aimObject.objectNetID, specialAbility, specialLunge);
                    return;
                }
                if (agent.localPlayer)
                {
                    CallCmdAttackMeleeObject(aimObject.objectNetID, specialAbility, specialLunge);
                    return;
                }
                // Assumes `gc.playerAgent` is set on this client, because the NPC's attack is
                // relayed through that player's command.
                gc.playerAgent.objectMult.CallCmdNPCAttackMeleeObject(agent.objectNetID, aimObject.objectNetID, specialLunge);
                return;
            }
            // With no target, the swing aims at a point 10 units along `meleeContainer2Tr`'s local
            // x axis. The transform is shifted, its world position is read, and its local position
            // is restored at once, so nothing visible moves.
            Vector2 zero = Vector2.zero;
            Vector3 localPosition = agent.melee.meleeContainer2Tr.localPosition;
            agent.melee.meleeContainer2Tr.localPosition = new Vector3(localPosition.x + 10f, localPosition.y, localPosition.z);
            zero = agent.melee.meleeContainer2Tr.position;
            agent.melee.meleeContainer2Tr.localPosition = localPosition;
            if (gc.serverPlayer)
            {
                CallRpcAttackMeleePos(zero, specialAbility, specialLunge);
                return;
            }
            if (agent.localPlayer)
            {
                CallCmdAttackMeleePos(zero, specialAbility, specialLunge);
                return;
            }
            gc.playerAgent.objectMult.CallCmdNPCAttackMeleePos(agent.objectNetID, zero, specialLunge);
        }
    }

    /// <summary>
    /// Replays a swing at a networked target. If the object is not found locally, nothing happens.
    /// If an attack animation is still playing, the swing is queued through `didAttackAgain` and
    /// `didAttackAgainSpecial` rather than restarted. `specialLunge` is set only when a new attack
    /// actually begins.
    /// </summary>
    public void AttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
    {
        GameObject x = ClientScene.FindLocalObject(attackObjectID);
        
        if (x != null)
        {
            PlayfieldObject playfieldObject = x.GetComponent<PlayfieldObject>();
            agent.melee.attackObject = playfieldObject;
            if (agent.melee.attackAnimPlaying)
            {
                agent.melee.didAttackAgain = true;
                agent.melee.didAttackAgainSpecial = specialAbility;
                return;
            }
            agent.melee.specialLunge = specialLunge;
            agent.melee.Attack(specialAbility);
        }
    }

    /// <summary>
    /// Runs on the server, performs the swing there, then broadcasts it so other clients replay it.
    /// </summary>
    [Command]
    public void CmdAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
    {
        AttackMeleeObject(attackObjectID, specialAbility, specialLunge);
        CallRpcAttackMeleeObject(attackObjectID, specialAbility, specialLunge);
    }

    public void CallCmdAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
    {
        CmdAttackMeleeObject(attackObjectID, specialAbility, specialLunge);
    }

    /// <summary>
    /// Runs on the server for an NPC swing relayed by a client. The NPC is looked up by ID, and the
    /// swing is dropped if the NPC is not found or is dead. The relayed swing is never a special
    /// ability.
    /// </summary>
    [Command]
    public void CmdNPCAttackMeleeObject(NetworkInstanceId myAgentID, NetworkInstanceId attackObjectID, bool specialLunge)
    {
        GameObject x = ClientScene.FindLocalObject(myAgentID);
        if (x != null)
        {
            Agent component = x.GetComponent<Agent>();
            if (component.dead == false)
            {
                component.objectMult.AttackMeleeObject(attackObjectID, false, specialLunge);
                component.objectMult.CallRpcAttackMeleeObject(attackObjectID, false, specialLunge);
            }
        }
    }

    public void CallCmdNPCAttackMeleeObject(NetworkInstanceId myAgentID, NetworkInstanceId attackObjectID, bool specialLunge)
    {
        CmdNPCAttackMeleeObject(myAgentID, attackObjectID, specialLunge);
    }

    /// <summary>
    /// Replays the swing on remote clients only. The host is skipped, and so is the client whose
    /// own player made the swing. The replay is also skipped when `agent.combat.clientMelee` is set
    /// or the agent has already died on this client.
    /// </summary>
    [ClientRpc]
    public void RpcAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
    {
        if (!base.isLocalPlayer && !gc.serverPlayer)
        {
            if (!agent.combat.clientMelee && !agent.diedOnClient)
            {
                AttackMeleeObject(attackObjectID, specialAbility, specialLunge);
            }
        }
    }

    public void CallRpcAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility, bool specialLunge)
    {
        RpcAttackMeleeObject(attackObjectID, specialAbility, specialLunge);
    }

    /// <summary>
    /// Same as `AttackMeleeObject`, but aims at a world position and clears `attackObject` so the
    /// melee code uses `attackPosition`.
    /// </summary>
    public void AttackMeleePos(Vector2 aimPosition, bool specialAbility, bool specialLunge)
    {
        agent.melee.attackObject = null;
        agent.melee.attackPosition = aimPosition;
        if (agent.melee.attackAnimPlaying)
        {
            agent.melee.didAttackAgain = true;
            agent.melee.didAttackAgainSpecial = specialAbility;
            return;
        }
        agent.melee.specialLunge = specialLunge;
        agent.melee.Attack(specialAbility);
    }

    /// <summary>
    /// Runs on the server, performs the positional swing there, then broadcasts it.
    /// </summary>
    [Command]
    public void CmdAttackMeleePos(Vector2 aimPosition, bool specialAbility, bool specialLunge)
    {
        AttackMeleePos(aimPosition, specialAbility, specialLunge);
        CallRpcAttackMeleePos(aimPosition, specialAbility, specialLunge);
    }

    public void CallCmdAttackMeleePos(Vector2 aimPosition, bool specialAbility, bool specialLunge)
    {
        CmdAttackMeleePos(aimPosition, specialAbility, specialLunge);
    }

    /// <summary>
    /// Server side of an NPC's positional swing relayed by a client. Like the object version, it
    /// drops the swing for a missing or dead NPC and never flags a special ability.
    /// </summary>
    [Command]
    public void CmdNPCAttackMeleePos(NetworkInstanceId myAgentID, Vector2 aimPosition, bool specialLunge)
    {
        GameObject x = ClientScene.FindLocalObject(myAgentID);
        if (x != null)
        {
            Agent component = x.GetComponent<Agent>();
            if (component.dead == false)
            {
                component.objectMult.AttackMeleePos(aimPosition, false, specialLunge);
                component.objectMult.CallRpcAttackMeleePos(aimPosition, false, specialLunge);
            }
        }
    }

    public void CallCmdNPCAttackMeleePos(NetworkInstanceId myAgentID, Vector2 aimPosition, bool specialLunge)
    {
        CmdNPCAttackMeleePos(myAgentID, aimPosition, specialLunge);
    }

    /// <summary>
    /// Same filter as `RpcAttackMeleeObject`: it skips the host, the owner, client-side melee and
    /// agents that died on this client.
    /// </summary>
    [ClientRpc]
    public void RpcAttackMeleePos(Vector2 aimPosition, bool specialAbility, bool specialLunge)
    {
        if (!base.isLocalPlayer && !gc.serverPlayer)
        {
            if (!agent.combat.clientMelee && !agent.diedOnClient)
            {
                AttackMeleePos(aimPosition, specialAbility, specialLunge);
            }
        }
    }

    public void CallRpcAttackMeleePos(Vector2 aimPosition, bool specialAbility, bool specialLunge)
    {
        RpcAttackMeleePos(aimPosition, specialAbility, specialLunge);
    }

    /// <summary>
    /// Announces a shot once the level has loaded. The bullet gets a random ID from 0 to 9999 (the
    /// upper bound of `Random.Range` is exclusive for ints), and hit reports later match bullets by
    /// this ID. Rockets, `Water2` and `FireExtinguisher` shots always use the positional path, even
    /// when there is a target.
    /// </summary>
    public void MultAttackProjectile(PlayfieldObject aimObject, Bullet bullet, bool specialAbility, bool silenced, int NPCAngle)
    {
        if (gc.multiplayerMode && gc.loadComplete)
        {
            bullet.bulletNetID = UnityEngine.Random.Range(0, 10000);
            if (aimObject != null && bullet.bulletType != bulletStatus.Rocket && 
                bullet.bulletType != bulletStatus.Water2 &&
                bullet.bulletType != bulletStatus.FireExtinguisher)
            {
                Agent componentInChildren = aimObject.GetComponent<Agent>();
                if (componentInChildren != null)
                {
                    ObjectReal assignedObjectReal = componentInChildren.assignedObjectReal;
                    if (assignedObjectReal != null)
                    {
                        aimObject = assignedObjectReal;
                    }
                }
                // Only the host forwards `NPCAngle`. The client command path sends no angle, and
                // the server replays that path with 0.
                if (gc.serverPlayer)
                {
                    CallRpcAttackProjectileObject(aimObject.objectNetID, specialAbility, silenced, bullet.bulletNetID, bullet.statusEffect, NPCAngle);
                    return;
                }
                CallCmdAttackProjectileObject(aimObject.objectNetID, specialAbility, silenced, bullet.bulletNetID, bullet.statusEffect);
                return;
            }
            else
            {
                // The aim point is 10 units along `bullet.dirHelper`'s local y axis. The helper is
                // shifted, its world position is read, and the helper is restored.
                Vector2 zero = Vector2.zero;
                Vector3 localPosition = bullet.dirHelper.localPosition;
                bullet.dirHelper.localPosition = new Vector3(localPosition.x, localPosition.y + 10f, localPosition.z);
                zero = bullet.dirHelper.position;
                bullet.dirHelper.localPosition = localPosition;
                if (gc.serverPlayer)
                {
                    CallRpcAttackProjectilePos(zero, specialAbility, silenced, bullet.bulletNetID, bullet.statusEffect);
                    return;
                }
                CallCmdAttackProjectilePos(zero, specialAbility, silenced, bullet.bulletNetID, bullet.statusEffect);
            }
        }
    }

    /// <summary>
    /// Multi-bullet version, sent as one message with parallel arrays. The count is fixed at 3, so
    /// `bulletList` must hold at least three bullets; only the first three are sent. Each bullet
    /// gets a random 0–9999 ID and a forward aim point 10 local y units ahead of its `dirHelper`.
    /// </summary>
    public void MultAttackProjectileMore(PlayfieldObject aimObject, List<Bullet> bulletList, bool specialAbility, bool silenced)
    {
        if (gc.multiplayerMode && gc.loadComplete)
        {
            int num = 3;
            int[] array = new int[num];
            Vector2[] array2 = new Vector2[num];
            for (int i = 0; i < num; i++)
            {
                bulletList[i].bulletNetID = UnityEngine.Random.Range(0, 10000);
                array[i] = bulletList[i].bulletNetID;
            }
            for (int j = 0; j < num; j++)
            {
                Vector3 localPosition = bulletList[j].dirHelper.localPosition;
                bulletList[j].dirHelper.localPosition = new Vector3(localPosition.x, localPosition.y + 10f, localPosition.z);
                array2[j] = bulletList[j].dirHelper.position;
                bulletList[j].dirHelper.localPosition = localPosition;
            }
            if (gc.serverPlayer)
            {
                CallRpcAttackProjectilePosMore(array2, specialAbility, silenced, array);
                return;
            }
            CallCmdAttackProjectilePosMore(array2, specialAbility, silenced, array);
        }
    }

    /// <summary>
    /// Replays a shot at a networked target. `clientNPCAngle` is set only for the duration of
    /// `Shoot` and reset to 0 afterward, so later shots do not inherit it. After the shot, the
    /// hold-attack aim follows the target's current position.
    /// </summary>
    public void AttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect, int NPCAngle)
    {
        GameObject x = ClientScene.FindLocalObject(attackObjectID);
        if (x != null)
        {
            PlayfieldObject playfieldObject = x.GetComponent<PlayfieldObject>();
            agent.melee.attackObject = playfieldObject;
            agent.gun.clientNPCAngle = NPCAngle;
            agent.gun.Shoot(specialAbility, silenced, bulletNetID, bulletStatusEffect);
            agent.gun.holdAttackAimPoint = playfieldObject.tr.position;
            agent.gun.clientNPCAngle = 0;
        }
    }

    /// <summary>
    /// Runs on the server with an NPC angle of 0, then rebroadcasts the shot to clients with the
    /// same bullet ID.
    /// </summary>
    [Command]
    public void CmdAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect)
    {
        Debug.Log("CmdAttackProjectileObject " + bulletNetID);
        AttackProjectileObject(attackObjectID, specialAbility, silenced, bulletNetID, bulletStatusEffect, 0);
        CallRpcAttackProjectileObject(attackObjectID, specialAbility, silenced, bulletNetID, bulletStatusEffect, 0);
    }

    public void CallCmdAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect)
    {
        CmdAttackProjectileObject(attackObjectID, specialAbility, silenced, bulletNetID, bulletStatusEffect);
    }

    /// <summary>
    /// Skips the host and the shooter's own client, which both already fired the shot.
    /// </summary>
    [ClientRpc]
    public void RpcAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect, int NPCAngle)
    {
        if (!base.isLocalPlayer && !gc.serverPlayer)
        {
            AttackProjectileObject(attackObjectID, specialAbility, silenced, bulletNetID, bulletStatusEffect, NPCAngle);
        }
    }

    public void CallRpcAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect, int NPCAngle)
    {
        RpcAttackProjectileObject(attackObjectID, specialAbility, silenced, bulletNetID, bulletStatusEffect, NPCAngle);
    }

    /// <summary>
    /// Replays a positional shot. A special ability fires zombie spit (an agent named "Zombie" or
    /// one with `ZombieSpit`) by spawning the bullet directly and switching the charge sound to the
    /// fire sound. A `WaterCannon` special fires through `Shoot` instead. Any other special fires
    /// nothing, but the hold-attack aim point is still updated.
    /// </summary>
    public void AttackProjectilePos(Vector2 aimPosition, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect)
    {
        if (gc.debugMode)
        {
            Debug.Log("AimPosition: " + aimPosition);
        }
        agent.melee.attackObject = null;
        agent.melee.attackPosition = aimPosition;
        if (specialAbility)
        {
            if (agent.agentName == "Zombie" || agent.statusEffects.hasSpecialAbility("ZombieSpit"))
            {
                agent.gun.spawnBullet(bulletStatus.ZombieSpit, null, bulletNetID, true);
                gc.audioHandler.Stop(agent, "ZombieSpitCharge");
                gc.audioHandler.Play(agent, "ZombieSpitFire");
            }
            else if (agent.statusEffects.hasSpecialAbility("WaterCannon"))
            {
                agent.gun.Shoot(specialAbility, silenced, bulletNetID, bulletStatusEffect);
            }
        }
        else
        {
            agent.gun.Shoot(specialAbility, silenced, bulletNetID, bulletStatusEffect);
        }
        agent.gun.holdAttackAimPoint = aimPosition;
    }

    /// <summary>
    /// Runs on the server, performs the positional shot there, then rebroadcasts it.
    /// </summary>
    [Command]
    public void CmdAttackProjectilePos(Vector2 aimPosition, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect)
    {
        Debug.Log("CmdAttackProjectilePos " + bulletNetID);
        AttackProjectilePos(aimPosition, specialAbility, silenced, bulletNetID, bulletStatusEffect);
        CallRpcAttackProjectilePos(aimPosition, specialAbility, silenced, bulletNetID, bulletStatusEffect);
    }

    public void CallCmdAttackProjectilePos(Vector2 aimPosition, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect)
    {
        CmdAttackProjectilePos(aimPosition, specialAbility, silenced, bulletNetID, bulletStatusEffect);
    }

    /// <summary>
    /// Skips the host and the shooter's own client.
    /// </summary>
    [ClientRpc]
    public void RpcAttackProjectilePos(Vector2 aimPosition, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect)
    {
        if (!base.isLocalPlayer && !gc.serverPlayer)
        {
            AttackProjectilePos(aimPosition, specialAbility, silenced, bulletNetID, bulletStatusEffect);
        }
    }

    public void CallRpcAttackProjectilePos(Vector2 aimPosition, bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect)
    {
        RpcAttackProjectilePos(aimPosition, specialAbility, silenced, bulletNetID, bulletStatusEffect);
    }

    /// <summary>
    /// Starts the Ghost Blaster fire coroutine on every non-host client. The coroutine runs on the
    /// agent, so it ends if the agent is disabled.
    /// </summary>
    [ClientRpc]
    public void RpcStartedFireGhostBlaster()
    {
        if (!gc.serverPlayer)
        {
            agent.StartCoroutine(agent.StartedFire(bulletStatus.GhostBlaster));
        }        
    }

    public void CallRpcStartedFireGhostBlaster()
    {
        RpcStartedFireGhostBlaster();
    }

    /// <summary>
    /// Loads every aim point and bullet ID into the agent's lists before one `Shoot` call, which
    /// presumably consumes them in index order. `bulletNetID` must be at least as long as
    /// `aimPosition`. Both lists are cleared afterward so the next shot starts empty. Nothing is
    /// fired when `specialAbility` is true.
    /// </summary>
    public void AttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, int[] bulletNetID)
    {
        if (gc.debugMode)
        {
            Debug.Log("AimPosition: " + aimPosition[0]);
        }
        agent.melee.attackObject = null;
        for (int i = 0; i < aimPosition.Length; i++)
        {
            agent.melee.attackPositionList.Add(aimPosition[i]);
            agent.gun.bulletNetIDList.Add(bulletNetID[i]);
        }
        if (!specialAbility)
        {
            agent.gun.Shoot(specialAbility, silenced);
        }
        agent.gun.bulletNetIDList.Clear();
        agent.melee.attackPositionList.Clear();
    }

    /// <summary>
    /// Runs on the server, fires the spread there, then rebroadcasts it. The log line reads the
    /// first bullet ID, so the array must not be empty.
    /// </summary>
    [Command]
    public void CmdAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, int[] bulletNetID)
    {
        Debug.Log("CmdAttackProjectilePosMore " + bulletNetID[0]);
        AttackProjectilePosMore(aimPosition, specialAbility, silenced, bulletNetID);
        CallRpcAttackProjectilePosMore(aimPosition, specialAbility, silenced, bulletNetID);
    }

    public void CallCmdAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, int[] bulletNetID)
    {
        CmdAttackProjectilePosMore(aimPosition, specialAbility, silenced, bulletNetID);
    }

    /// <summary>
    /// Skips the host and the shooter's own client.
    /// </summary>
    [ClientRpc]
    public void RpcAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, int[] bulletNetID)
    {
        if (!base.isLocalPlayer && !gc.serverPlayer)
        {
            AttackProjectilePosMore(aimPosition, specialAbility, silenced, bulletNetID);
        }
    }

    public void CallRpcAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, bool silenced, int[] bulletNetID)
    {
        RpcAttackProjectilePosMore(aimPosition, specialAbility, silenced, bulletNetID);
    }

    /// <summary>
    /// Ends a held attack on the other peers. The host broadcasts, and a client asks the server.
    /// </summary>
    public void StopHoldAttack()
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcStopHoldAttack();
                return;
            }
            CallCmdStopHoldAttack();
        }
    }

    /// <summary>
    /// Runs on the server, broadcasts the stop first, then sets the server's own flag.
    /// </summary>
    [Command]
    public void CmdStopHoldAttack()
    {
        CallRpcStopHoldAttack();
        agent.gun.stopHoldAttack = true;
    }

    public void CallCmdStopHoldAttack()
    {
        CmdStopHoldAttack();
    }

    /// <summary>
    /// The owning client and the host already set the flag, so only other clients apply it.
    /// </summary>
    [ClientRpc]
    public void RpcStopHoldAttack()
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            agent.gun.stopHoldAttack = true;
        }
    }

    public void CallRpcStopHoldAttack()
    {
        RpcStopHoldAttack();
    }

    /// <summary>
    /// Shares the aim point of a held attack, using the same host-broadcasts, client-commands
    /// split.
    /// </summary>
    public void SendHoldAttackAimPoint(Vector2 myAimPoint)
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcSendHoldAttackAimPoint(myAimPoint);
                return;
            }
            CallCmdSendHoldAttackAimPoint(myAimPoint);
        }
    }

    /// <summary>
    /// Runs on the server, relays the point to clients, then stores it on the server's copy.
    /// </summary>
    [Command]
    public void CmdSendHoldAttackAimPoint(Vector2 myAimPoint)
    {
        CallRpcSendHoldAttackAimPoint(myAimPoint);
        agent.gun.holdAttackAimPoint = myAimPoint;
    }

    public void CallCmdSendHoldAttackAimPoint(Vector2 myAimPoint)
    {
        CmdSendHoldAttackAimPoint(myAimPoint);
    }

    /// <summary>
    /// Unlike the stop RPC, this one also runs on the owning client, so the owner takes the
    /// server-relayed point as well.
    /// </summary>
    [ClientRpc]
    public void RpcSendHoldAttackAimPoint(Vector2 myAimPoint)
    {
        if (!gc.serverPlayer)
        {
            agent.gun.holdAttackAimPoint = myAimPoint;
        }
    }

    public void CallRpcSendHoldAttackAimPoint(Vector2 myAimPoint)
    {
        RpcSendHoldAttackAimPoint(myAimPoint);
    }

    /// <summary>
    /// Announces a throw. An aimed throw at an agent is redirected to its `assignedObjectReal`, and
    /// only the host broadcasts it. An unaimed throw targets 10 local x units ahead of
    /// `meleeContainer2Tr`. The client path carries a throw distance: the mouse distance for the
    /// keyboard, the distance to the target image when attacking toward a target, or otherwise the
    /// item's `throwDistance`.
    /// </summary>
    public void ThrowItem(PlayfieldObject aimObject, bool noMoreLeft, InvItem myItem)
    {
        if (gc.multiplayerMode)
        {
            if (aimObject != null)
            {
                Agent componentInChildren = aimObject.GetComponent<Agent>();
                if (componentInChildren != null)
                {
                    ObjectReal assignedObjectReal = componentInChildren.assignedObjectReal;
                    if (assignedObjectReal != null)
                    {
                        aimObject = assignedObjectReal;
                    }
                }
                if (gc.serverPlayer)
                {
                    CallRpcThrowItemAtObject(aimObject.objectNetID);
                }
            }
            else
            {
                Vector2 zero = Vector2.zero;
                Vector3 localPosition = agent.melee.meleeContainer2Tr.localPosition;
                agent.melee.meleeContainer2Tr.localPosition = new Vector3(localPosition.x + 10f, localPosition.y, localPosition.z);
                zero = agent.melee.meleeContainer2Tr.position;
                agent.melee.meleeContainer2Tr.localPosition = localPosition;
                float num = 0f;
                if (agent.controllerType == "Keyboard")
                {
                    num = agent.movement.GetDistanceMouse(agent.go, agent.agentCamera.actualCamera);
                }
                else if (agent.target.AttackTowardTarget())
                {
                    num = Vector2.Distance(agent.tr.position, agent.targetImage.transform.position);
                }
                else
                {
                    num = myItem.throwDistance;
                }
                if (gc.serverPlayer)
                {
                    CallRpcThrowItemAtPos(zero);
                }
                else
                {
                    // The client sends the item's name and net ID, so the server can throw the
                    // matching item and destroy that ID when the stack is used up.
                    CallCmdThrowItem(myItem.invItemName, zero, myItem.itemNetID, noMoreLeft, num);
                }
            }
        }
    }

    /// <summary>
    /// Plays the throw on remote clients only, against the target object if it is found locally.
    /// </summary>
    [ClientRpc]
    public void RpcThrowItemAtObject(NetworkInstanceId attackObjectID)
    {
        if (!base.isLocalPlayer && !gc.serverPlayer)
        {
            GameObject x = ClientScene.FindLocalObject(attackObjectID);
            if (x != null)
            {
                PlayfieldObject playfieldObject = x.GetComponent<PlayfieldObject>();
                agent.melee.attackObject = playfieldObject;
                agent.melee.Throw();
            }
        }
    }

    public void CallRpcThrowItemAtObject(NetworkInstanceId attackObjectID)
    {
        RpcThrowItemAtObject(attackObjectID);
    }

    /// <summary>
    /// Plays a positional throw on remote clients only. `attackObject` is cleared so
    /// `attackPosition` is used.
    /// </summary>
    [ClientRpc]
    public void RpcThrowItemAtPos(Vector2 aimPosition)
    {
        if (!base.isLocalPlayer && !gc.serverPlayer)
        {
            agent.melee.attackObject = null;
            agent.melee.attackPosition = aimPosition;
            agent.melee.Throw();
        }
    }

    public void CallRpcThrowItemAtPos(Vector2 aimPosition)
    {
        RpcThrowItemAtPos(aimPosition);
    }

    /// <summary>
    /// Runs on the server and performs the throw with the client's aim point and distance. When
    /// `noMoreLeft` is set, the item with the client-sent net ID is destroyed after the throw.
    /// </summary>
    [Command]
    public void CmdThrowItem(string itemName, Vector2 aimPosition, int itemNetID, bool noMoreLeft, float throwDist)
    {
        agent.melee.attackPosition = aimPosition;
        Item item = agent.inventory.ThrowWeapon(true, false, throwDist, itemName);
        if (noMoreLeft)
        {
            DestroyItem(itemNetID);
        }
    }

    public void CallCmdThrowItem(string itemName, Vector2 aimPosition, int itemNetID, bool noMoreLeft, float throwDist)
    {
        CmdThrowItem(itemName, aimPosition, itemNetID, noMoreLeft, throwDist);
    }

    /// <summary>
    /// Looks up a networked object in the server's registry. It returns null when the ID is
    /// unknown, and also when the object has no `PlayfieldObject`.
    /// </summary>
    private PlayfieldObject FindServerObject(NetworkInstanceId objectID)
    {
        GameObject gameObject = NetworkServer.FindLocalObject(objectID);
        if (gameObject == null)
        {
            return null;
        }
        return gameObject.GetComponent<PlayfieldObject>();
    }

    /// <summary>
    /// Client-side counterpart of `FindServerObject`, using `ClientScene`.
    /// </summary>
    private PlayfieldObject FindClientObject(NetworkInstanceId objectID)
    {
        GameObject gameObject = ClientScene.FindLocalObject(objectID);
        if (gameObject == null)
        {
            return null;
        }
        return gameObject.GetComponent<PlayfieldObject>();
    }

    /// <summary>
    /// Simple objects have no net ID and are matched by position. This is a linear scan that needs
    /// exact `Vector2` equality with the object's transform position, and the first match is
    /// returned, so both sides must use identical coordinates.
    /// </summary>
    private ObjectReal FindSimpleObject(Vector2 objectPos)
    {
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            if (gc.objectRealList[i].simpleObject && (Vector2)gc.objectRealList[i].tr.position == objectPos)
            {
                return gc.objectRealList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first bullet in `gc.bulletList` with the given network ID. Because IDs are
    /// random from 0 to 9999, two bullets can share an ID.
    /// </summary>
    private Bullet FindBullet(int bulletNetID)
    {
        for (int i = 0; i < gc.bulletList.Count; i++)
        {
            if (gc.bulletList[i].bulletNetID == bulletNetID)
            {
                return gc.bulletList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Re-runs a client-reported bullet hit on the server. It does nothing unless both the bullet
    /// and the target are found there.
    /// </summary>
    private void BulletHit(NetworkInstanceId objectID, int bulletNetID)
    {
        Bullet bullet = FindBullet(bulletNetID);
        GameObject gameObject = NetworkServer.FindLocalObject(objectID);
        if (bullet != null && gameObject != null)
        {
            bullet.bulletHitboxScript.HitObject(gameObject, true);
        }
    }

    /// <summary>
    /// Re-runs a client-reported melee hit through this agent's hitbox. Unknown IDs are ignored.
    /// </summary>
    private void MeleeHit(NetworkInstanceId objectID)
    {
        GameObject gameObject = NetworkServer.FindLocalObject(objectID);
        if (gameObject != null)
        {
            agent.melee.meleeHitbox.HitObject(gameObject, true);
        }
    }

    /// <summary>
    /// The hit is resolved by `MeleeHit` from the agent ID, and the server computes the result
    /// itself.
    /// </summary>
    [Command]
    public void CmdMeleeHitAgent(NetworkInstanceId hitAgentID, Vector2 knockToPosition, int knockbackForce, Vector2 hitAgentPosition)
    {
        MeleeHit(hitAgentID);
    }

    public void CallCmdMeleeHitAgent(NetworkInstanceId hitAgentID, Vector2 knockToPosition, int knockbackForce, Vector2 hitAgentPosition)
    {
        CmdMeleeHitAgent(hitAgentID, knockToPosition, knockbackForce, hitAgentPosition);
    }

    /// <summary>
    /// Weapon-on-weapon clash: this agent's hitbox hits the other agent's hitbox object. The other
    /// object must have an `Agent` component.
    /// </summary>
    [Command]
    public void CmdMeleeHitMelee(NetworkInstanceId hitAgentID, Vector2 knockToPosition, int knockbackForce, Vector2 hitAgentPosition)
    {
        GameObject gameObject = NetworkServer.FindLocalObject(hitAgentID);
        if (gameObject != null)
        {
            agent.melee.meleeHitbox.HitObject(gameObject.GetComponent<Agent>().melee.meleeHitbox.gameObject, true);
        }
    }

    public void CallCmdMeleeHitMelee(NetworkInstanceId hitAgentID, Vector2 knockToPosition, int knockbackForce, Vector2 hitAgentPosition)
    {
        CmdMeleeHitMelee(hitAgentID, knockToPosition, knockbackForce, hitAgentPosition);
    }

    [Command]
    public void CmdMeleeHitObjectReal(NetworkInstanceId objectID)
    {
        MeleeHit(objectID);
    }

    public void CallCmdMeleeHitObjectReal(NetworkInstanceId objectID)
    {
        CmdMeleeHitObjectReal(objectID);
    }

    [Command]
    public void CmdMeleeHitItem(NetworkInstanceId itemID, Vector2 knockToPosition, int knockbackForce, Vector2 itemPosition)
    {
        MeleeHit(itemID);
    }

    public void CallCmdMeleeHitItem(NetworkInstanceId itemID, Vector2 knockToPosition, int knockbackForce, Vector2 itemPosition)
    {
        CmdMeleeHitItem(itemID, knockToPosition, knockbackForce, itemPosition);
    }

    /// <summary>
    /// Runs on the server and destroys the wall tile at the reported position, with this agent as
    /// the cause.
    /// </summary>
    [Command]
    public void CmdMeleeHitWall(Vector2 wallPos)
    {
        gc.tileInfo.DestroyWallTileAtPosition(wallPos.x, wallPos.y, Vector3.zero, false, agent, false, false, true, agent);
    }

    public void CallCmdMeleeHitWall(Vector2 wallPos)
    {
        CmdMeleeHitWall(wallPos);
    }

    /// <summary>
    /// Applies the after-effects of a melee hit on the server. The RPC below repeats the same call
    /// on non-host clients.
    /// </summary>
    [Command]
    public void CmdMeleeHitAftermath(NetworkInstanceId otherAgentID, string meleeType)
    {
        GameObject gameObject = NetworkServer.FindLocalObject(otherAgentID);
        if (gameObject != null)
        {
            agent.melee.meleeHitbox.HitAftermath(gameObject, true, gameObject.GetComponent<Agent>(), meleeType);
        }
    }

    public void CallCmdMeleeHitAftermath(NetworkInstanceId otherAgentID, string meleeType)
    {
        CmdMeleeHitAftermath(otherAgentID, meleeType);
    }

    [ClientRpc]
    public void RpcMeleeHitAftermath(NetworkInstanceId otherAgentID, string meleeType)
    {
        if (!gc.serverPlayer)
        {
            GameObject gameObject = ClientScene.FindLocalObject(otherAgentID);
            if (gameObject != null)
            {
                agent.melee.meleeHitbox.HitAftermath(gameObject, true, gameObject.GetComponent<Agent>(), meleeType);
            }
        }
    }

    public void CallRpcMeleeHitAftermath(NetworkInstanceId otherAgentID, string meleeType)
    {
        RpcMeleeHitAftermath(otherAgentID, meleeType);
    }

    /// <summary>
    /// Non-host clients play a cosmetic hit on the object through `FakeHit` rather than resolving
    /// the hit.
    /// </summary>
    [ClientRpc]
    public void RpcMeleeHitObjectFake(NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer)
        {
            GameObject gameObject = ClientScene.FindLocalObject(objectID);
            if (gameObject != null)
            {
                agent.melee.meleeHitbox.FakeHit(gameObject);
            }
        }
    }

    public void CallRpcMeleeHitObjectFake(NetworkInstanceId objectID)
    {
        RpcMeleeHitObjectFake(objectID);
    }

    /// <summary>
    /// Server-side bullet hits all go through `BulletHit` with the target and bullet IDs. The other
    /// arguments do not enter that path.
    /// </summary>
    [Command]
    public void CmdBulletHitAgent(NetworkInstanceId hitAgentID, int bulletNetID, Vector2 knockbackFromPosition, int knockback, Vector2 hitAgentPosition)
    {
        BulletHit(hitAgentID, bulletNetID);
    }

    public void CallCmdBulletHitAgent(NetworkInstanceId hitAgentID, int bulletNetID, Vector2 knockbackFromPosition, int knockback, Vector2 hitAgentPosition)
    {
        CmdBulletHitAgent(hitAgentID, bulletNetID, knockbackFromPosition, knockback, hitAgentPosition);
    }

    [Command]
    public void CmdBulletHitAgentTickEnd(NetworkInstanceId hitAgentID, int bulletNetID, int tickEndDamage, Vector2 hitPos, int knockbackForce, Vector2 hitAgentPosition)
    {
        BulletHit(hitAgentID, bulletNetID);
    }

    public void CallCmdBulletHitAgentTickEnd(NetworkInstanceId hitAgentID, int bulletNetID, int tickEndDamage, Vector2 hitPos, int knockbackForce, Vector2 hitAgentPosition)
    {
        CmdBulletHitAgentTickEnd(hitAgentID, bulletNetID, tickEndDamage, hitPos, knockbackForce, hitAgentPosition);
    }

    [Command]
    public void CmdBulletHitObjectReal(NetworkInstanceId objectID, int bulletNetID)
    {
        BulletHit(objectID, bulletNetID);
    }

    public void CallCmdBulletHitObjectReal(NetworkInstanceId objectID, int bulletNetID)
    {
        CmdBulletHitObjectReal(objectID, bulletNetID);
    }

    [Command]
    public void CmdBulletHitItem(NetworkInstanceId itemID, int bulletNetID)
    {
        BulletHit(itemID, bulletNetID);
    }

    public void CallCmdBulletHitItem(NetworkInstanceId itemID, int bulletNetID)
    {
        CmdBulletHitItem(itemID, bulletNetID);
    }

    [Command]
    public void CmdBulletHitFire(NetworkInstanceId fireID, int bulletNetID)
    {
        BulletHit(fireID, bulletNetID);
    }

    public void CallCmdBulletHitFire(NetworkInstanceId fireID, int bulletNetID)
    {
        CmdBulletHitFire(fireID, bulletNetID);
    }

    /// <summary>
    /// A wall hit only removes the bullet on the server. Nothing is done to the wall here.
    /// </summary>
    [Command]
    public void CmdBulletHitWall(NetworkInstanceId wallID, int bulletNetID)
    {
        Bullet bullet = FindBullet(bulletNetID);
        if (bullet != null)
        {
            bullet.DestroyMe();
        }
    }

    /// <summary>
    /// Damages the reported object on the server, with this agent as the damager. An unknown ID is
    /// ignored.
    /// </summary>
    [Command]
    public void CmdExplosionHitObject(NetworkInstanceId objectID, int explosionNetID)
    {
        PlayfieldObject playfieldObject = FindServerObject(objectID);
        if (playfieldObject != null)
        {
            playfieldObject.Damage(agent);
        }
    }

    public void CallCmdExplosionHitObject(NetworkInstanceId objectID, int explosionNetID)
    {
        CmdExplosionHitObject(objectID, explosionNetID);
    }

    /// <summary>
    /// Moves the object to its client-reported position before the knockback, so the push starts
    /// from where the client saw it. Objects without `Movement` are only repositioned.
    /// </summary>
    [Command]
    public void CmdExplosionHitObject2(NetworkInstanceId objectID, int explosionNetID, Vector3 knockToPosition, int knockbackForce, Vector3 objectPosition)
    {
        PlayfieldObject playfieldObject = FindServerObject(objectID);
        if (playfieldObject != null)
        {
            playfieldObject.tr.position = objectPosition;
            Movement component = playfieldObject.GetComponent<Movement>();
            if (component != null)
            {
                component.KnockBack(agent.gameObject, knockbackForce, agent);
            }
        }
    }

    public void CallCmdExplosionHitObject2(NetworkInstanceId objectID, int explosionNetID, Vector3 knockToPosition, int knockbackForce, Vector3 objectPosition)
    {
        CmdExplosionHitObject2(objectID, explosionNetID, knockToPosition, knockbackForce, objectPosition);
    }

    /// <summary>
    /// Knocks this agent back from the other agent with zero force.
    /// </summary>
    [Command]
    public void CmdAgentTouchAgent(NetworkInstanceId otherAgentID)
    {
        PlayfieldObject playfieldObject = FindServerObject(otherAgentID);
        if (playfieldObject != null)
        {
            agent.movement.KnockBack(playfieldObject.gameObject, 0f, agent);
        }
    }

    /// <summary>
    /// Snaps the other agent to its reported position, then knocks it back from this agent. The ID
    /// must belong to an `Agent`, or the cast throws.
    /// </summary>
    [Command]
    public void CmdAgentTouchAgent2(NetworkInstanceId otherAgentID, Vector2 knockToPosition, int knockbackForce, Vector2 otherAgentPosition)
    {
        PlayfieldObject playfieldObject = FindServerObject(otherAgentID);
        if (playfieldObject != null)
        {
            playfieldObject.tr.position = otherAgentPosition;
            ((Agent)playfieldObject).movement.KnockBack(agent.gameObject, knockbackForce, agent);
        }
    }

    /// <summary>
    /// Like `CmdAgentTouchAgent2`, then takes health: a damage of 5 becomes `ChangeHealth(-5)` with
    /// this agent as the source.
    /// </summary>
    [Command]
    public void CmdAgentTouchAgent3(NetworkInstanceId otherAgentID, Vector2 knockToPosition, int knockbackForce, Vector2 otherAgentPosition, float damage)
    {
        PlayfieldObject playfieldObject = FindServerObject(otherAgentID);
        if (playfieldObject != null)
        {
            playfieldObject.tr.position = otherAgentPosition;
            ((Agent)playfieldObject).movement.KnockBack(agent.gameObject, knockbackForce, agent);
            ((Agent)playfieldObject).statusEffects.ChangeHealth(0f - damage, agent, NetworkInstanceId.Invalid);
        }
    }

    /// <summary>
    /// Knocks this agent back. An unknown knocker ID gives a null source rather than cancelling the
    /// knockback.
    /// </summary>
    [Command]
    public void CmdKnockBack(NetworkInstanceId knockerID, Quaternion knockRotation, int strength)
    {
        PlayfieldObject playfieldObject = FindServerObject(knockerID);
        agent.movement.KnockBack((playfieldObject != null) ? playfieldObject.gameObject : null, strength, playfieldObject);
    }

    /// <summary>
    /// Runs on the server. It destroys the simple object at the position and tells clients only
    /// when it was found.
    /// </summary>
    [Command]
    public void CmdDestroyObjectSimple(Vector2 objectPos)
    {
        ObjectReal objectReal = FindSimpleObject(objectPos);
        if (objectReal != null)
        {
            objectReal.DestroyMe();
            CallRpcDestroyObjectSimple(objectPos);
        }
    }

    /// <summary>
    /// Non-host clients find the object by the same exact position and destroy their copy.
    /// </summary>
    [ClientRpc]
    public void RpcDestroyObjectSimple(Vector2 objectPos)
    {
        if (!gc.serverPlayer)
        {
            ObjectReal objectReal = FindSimpleObject(objectPos);
            if (objectReal != null)
            {
                objectReal.DestroyMe();
            }
        }
    }

    public void CallRpcDestroyObjectSimple(Vector2 objectPos)
    {
        RpcDestroyObjectSimple(objectPos);
    }

    /// <summary>
    /// The host only broadcasts. A client sends the command directly, and the server then destroys
    /// the object and rebroadcasts.
    /// </summary>
    public void DestroyObjectSimple(ObjectReal myObjectReal)
    {
        if (gc.serverPlayer)
        {
            CallRpcDestroyObjectSimple(myObjectReal.tr.position);
        }
        else
        {
            CmdDestroyObjectSimple(myObjectReal.tr.position);
        }
    }

    /// <summary>
    /// Destroys the object on the server with a null argument. An unknown ID is ignored.
    /// </summary>
    [Command]
    public void CmdDestroyHoistingObject(NetworkInstanceId objectID)
    {
        PlayfieldObject playfieldObject = FindServerObject(objectID);
        if (playfieldObject != null)
        {
            playfieldObject.DestroyMe(null);
        }
    }

    /// <summary>
    /// Outside multiplayer this does nothing. The host broadcasts the jump, and only a client's own
    /// player sends a command, so NPC jumps on clients are not sent.
    /// </summary>
    public void Jump()
    {
        if (!gc.multiplayerMode)
        {
            return;
        }
        if (gc.serverPlayer)
        {
            CallRpcAgentJump();
        }
        else if (agent.localPlayer)
        {
            CallCmdAgentJump();
        }
    }

    [Command]
    public void CmdAgentJump()
    {
        agent.Jump();
    }

    public void CallCmdAgentJump()
    {
        CmdAgentJump();
    }

    /// <summary>
    /// Skips the host and the owning client, which have already jumped locally.
    /// </summary>
    [ClientRpc]
    public void RpcAgentJump()
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            agent.Jump();
        }
    }

    public void CallRpcAgentJump()
    {
        RpcAgentJump();
    }

    /// <summary>
    /// Runs on the server and makes another agent jump. The ID must belong to an `Agent`.
    /// </summary>
    [Command]
    public void CmdAgentJumpBattle(NetworkInstanceId jumpingAgentID)
    {
        PlayfieldObject playfieldObject = FindServerObject(jumpingAgentID);
        if (playfieldObject != null)
        {
            ((Agent)playfieldObject).Jump();
        }
    }

    /// <summary>
    /// These commands set server-side state on this agent only, with no broadcast.
    /// </summary>
    [Command]
    public void CmdGoUnderwater()
    {
        agent.underWater = true;
    }

    [Command]
    public void CmdLandOnLand()
    {
        agent.underWater = false;
    }

    /// <summary>
    /// Hides the agent on the server and tells clients. The RPC skips the host and the owner, which
    /// already know.
    /// </summary>
    [Command]
    public void CmdBecomeHidden()
    {
        agent.oma.hidden = true;
        CallRpcBecomeHidden();
    }

    [ClientRpc]
    public void RpcBecomeHidden()
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            agent.oma.hidden = true;
        }
    }

    public void CallRpcBecomeHidden()
    {
        RpcBecomeHidden();
    }

    /// <summary>
    /// Clears the hidden flag on the server's copy only.
    /// </summary>
    [Command]
    public void CmdBecomeNotHidden()
    {
        agent.oma.hidden = false;
    }

    /// <summary>
    /// Marks whether this agent is operating something, on the server's copy.
    /// </summary>
    [Command]
    public void CmdStartOperating()
    {
        agent.isOperating = true;
    }

    public void CallCmdStartOperating()
    {
        CmdStartOperating();
    }

    [Command]
    public void CmdStopOperating()
    {
        agent.isOperating = false;
    }

    public void CallCmdStopOperating()
    {
        CmdStopOperating();
    }

    /// <summary>
    /// Runs on the server and makes an NPC pick up an item by having the item interact with it.
    /// Both objects must exist, and the NPC ID must be an `Agent`.
    /// </summary>
    [Command]
    public void CmdNPCPickUp(NetworkInstanceId npcID, NetworkInstanceId itemID)
    {
        PlayfieldObject playfieldObject = FindServerObject(npcID);
        PlayfieldObject playfieldObject2 = FindServerObject(itemID);
        if (playfieldObject != null && playfieldObject2 != null)
        {
            playfieldObject2.Interact((Agent)playfieldObject);
        }
    }

    public void CallCmdNPCPickUp(NetworkInstanceId npcID, NetworkInstanceId itemID)
    {
        CmdNPCPickUp(npcID, itemID);
    }

    /// <summary>
    /// Starts the interaction on the server. The server then reports back through `InteractSuccess`
    /// or `InteractFail` below.
    /// </summary>
    [Command]
    public void CmdInteract(NetworkInstanceId objectID)
    {
        PlayfieldObject playfieldObject = FindServerObject(objectID);
        if (playfieldObject != null)
        {
            playfieldObject.Interact(agent);
        }
    }

    public void CallCmdInteract(NetworkInstanceId objectID)
    {
        CmdInteract(objectID);
    }

    /// <summary>
    /// Same as `CmdInteract`, for a position-matched simple object.
    /// </summary>
    [Command]
    public void CmdInteractSimpleObject(Vector2 objectPos)
    {
        ObjectReal objectReal = FindSimpleObject(objectPos);
        if (objectReal != null)
        {
            objectReal.Interact(agent);
        }
    }

    public void CallCmdInteractSimpleObject(Vector2 objectPos)
    {
        CmdInteractSimpleObject(objectPos);
    }

    /// <summary>
    /// Runs a ranged interaction on the server. The RPC below repeats it on the owning client.
    /// </summary>
    [Command]
    public void CmdInteractFar(NetworkInstanceId objectID)
    {
        PlayfieldObject playfieldObject = FindServerObject(objectID);
        if (playfieldObject != null)
        {
            playfieldObject.InteractFar(agent);
        }
    }

    public void CallCmdInteractFar(NetworkInstanceId objectID)
    {
        CmdInteractFar(objectID);
    }

    /// <summary>
    /// Runs only on the owning non-host client, which is the one that shows the interaction.
    /// </summary>
    [ClientRpc]
    public void RpcInteractFar(NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (playfieldObject != null)
            {
                playfieldObject.InteractFar(agent);
            }
        }
    }

    public void CallRpcInteractFar(NetworkInstanceId objectID)
    {
        RpcInteractFar(objectID);
    }

    /// <summary>
    /// Ends an interaction on the server. The RPC form ends it on all non-host clients.
    /// </summary>
    [Command]
    public void CmdStopInteract(NetworkInstanceId objectID)
    {
        PlayfieldObject playfieldObject = FindServerObject(objectID);
        if (playfieldObject != null)
        {
            playfieldObject.StopInteraction(true);
        }
    }

    public void CallCmdStopInteract(NetworkInstanceId objectID)
    {
        CmdStopInteract(objectID);
    }

    [ClientRpc]
    public void RpcStopInteract(NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer)
        {
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (playfieldObject != null)
            {
                playfieldObject.StopInteraction(true);
            }
        }
    }

    [Command]
    public void CmdStopInteractSimpleObject(Vector2 objectPos)
    {
        ObjectReal objectReal = FindSimpleObject(objectPos);
        if (objectReal != null)
        {
            objectReal.StopInteraction(true);
        }
    }

    public void CallCmdStopInteractSimpleObject(Vector2 objectPos)
    {
        CmdStopInteractSimpleObject(objectPos);
    }

    /// <summary>
    /// Server-side confirmation. Simple objects are identified by position and others by net ID,
    /// and each RPC opens the interaction on the owning client.
    /// </summary>
    public void InteractSuccess(PlayfieldObject myObject)
    {
        if (myObject.simpleObject)
        {
            CallRpcInteractSuccessSimpleObject(myObject.tr.position);
        }
        else
        {
            CallRpcInteractSuccess(myObject.objectNetID);
        }
    }

    /// <summary>
    /// Only the owning non-host client replays the `Interact` call.
    /// </summary>
    [ClientRpc]
    public void RpcInteractSuccess(NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (playfieldObject != null)
            {
                playfieldObject.Interact(agent);
            }
        }
    }

    public void CallRpcInteractSuccess(NetworkInstanceId objectID)
    {
        RpcInteractSuccess(objectID);
    }

    [ClientRpc]
    public void RpcInteractSuccessSimpleObject(Vector2 objectPos)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            ObjectReal objectReal = FindSimpleObject(objectPos);
            if (objectReal != null)
            {
                objectReal.Interact(agent);
            }
        }
    }

    public void CallRpcInteractSuccessSimpleObject(Vector2 objectPos)
    {
        RpcInteractSuccessSimpleObject(objectPos);
    }

    /// <summary>
    /// Replaces the client's copy of the object's inventory with the server's list before opening
    /// the interaction, so the shown items match the server. The arrays are parallel, so
    /// `itemCounts` must be at least as long as `itemNames`.
    /// </summary>
    [ClientRpc]
    public void RpcInteractSuccessLoadItemsFromChest(NetworkInstanceId objectID, string[] itemNames, int[] itemCounts)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (playfieldObject != null)
            {
                playfieldObject.objectInvDatabase.DestroyAllItems();
                for (int i = 0; i < itemNames.Length; i++)
                {
                    playfieldObject.objectInvDatabase.AddItem(itemNames[i], itemCounts[i]);
                }
                playfieldObject.Interact(agent);
            }
        }
    }

    /// <summary>
    /// Same as the chest version, but rebuilds `agentInvDatabase`.
    /// </summary>
    [ClientRpc]
    public void RpcInteractSuccessLoadItemsFromInventory(NetworkInstanceId objectID, string[] itemNames, int[] itemCounts)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (playfieldObject != null)
            {
                playfieldObject.agentInvDatabase.DestroyAllItems();
                for (int i = 0; i < itemNames.Length; i++)
                {
                    playfieldObject.agentInvDatabase.AddItem(itemNames[i], itemCounts[i]);
                }
                playfieldObject.Interact(agent);
            }
        }
    }

    /// <summary>
    /// Rebuilds both inventories from two pairs of parallel arrays before opening the interaction.
    /// </summary>
    [ClientRpc]
    public void RpcInteractSuccessLoadItemsFromChestAndInventory(NetworkInstanceId objectID, string[] itemNames, int[] itemCounts, string[] itemNames2, int[] itemCounts2)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (playfieldObject != null)
            {
                playfieldObject.objectInvDatabase.DestroyAllItems();
                for (int i = 0; i < itemNames.Length; i++)
                {
                    playfieldObject.objectInvDatabase.AddItem(itemNames[i], itemCounts[i]);
                }
                playfieldObject.agentInvDatabase.DestroyAllItems();
                for (int j = 0; j < itemNames2.Length; j++)
                {
                    playfieldObject.agentInvDatabase.AddItem(itemNames2[j], itemCounts2[j]);
                }
                playfieldObject.Interact(agent);
            }
        }
    }

    /// <summary>
    /// Tells the owning client the interaction was refused.
    /// </summary>
    public void InteractFail(PlayfieldObject myObject)
    {
        CallRpcInteractFail(myObject.objectNetID);
    }

    /// <summary>
    /// Clears `clientInteracting` before stopping, so the client can try another interaction
    /// straight away even when the object is not found.
    /// </summary>
    [ClientRpc]
    public void RpcInteractFail(NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer && agent.localPlayer)
        {
            agent.interactionHelper.clientInteracting = false;
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (playfieldObject != null)
            {
                playfieldObject.StopInteraction(true);
            }
        }
    }

    public void CallRpcInteractFail(NetworkInstanceId objectID)
    {
        RpcInteractFail(objectID);
    }

    /// <summary>
    /// Object-action overloads: the host broadcasts and a client asks the server. Each variant
    /// carries one kind of extra data, and the ones left out arrive as an empty string, 0 or a null
    /// object.
    /// </summary>
    public void ObjectAction(NetworkInstanceId objectID, string myAction)
    {
        if (gc.serverPlayer)
        {
            CallRpcObjectAction(objectID, myAction);
        }
        else
        {
            CallCmdObjectAction(objectID, myAction);
        }
    }

    public void ObjectAction(NetworkInstanceId objectID, string myAction, string extraString)
    {
        if (gc.serverPlayer)
        {
            CallRpcObjectActionExtraString(objectID, myAction, extraString);
        }
        else
        {
            CallCmdObjectActionExtraString(objectID, myAction, extraString);
        }
    }

    public void ObjectAction(NetworkInstanceId objectID, string myAction, float extraFloat)
    {
        if (gc.serverPlayer)
        {
            CallRpcObjectActionExtraFloat(objectID, myAction, extraFloat);
        }
        else
        {
            CallCmdObjectActionExtraFloat(objectID, myAction, extraFloat);
        }
    }

    public void ObjectAction(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
    {
        if (gc.serverPlayer)
        {
            CallRpcObjectActionExtraObjectID(objectID, myAction, extraObjectID);
        }
        else
        {
            CallCmdObjectActionExtraObjectID(objectID, myAction, extraObjectID);
        }
    }

    /// <summary>
    /// This overload has no command form and always sends the RPC.
    /// </summary>
    public void ObjectAction(NetworkInstanceId objectID, string myAction, float extraFloat, NetworkInstanceId extraObjectID)
    {
        CallRpcObjectActionExtraObjectIDAndFloat(objectID, myAction, extraObjectID, extraFloat);
    }

    /// <summary>
    /// Forwards to the float overload with `objectID`, `myAction` and `extraFloat`.
    /// </summary>
    public void ObjectAction(NetworkInstanceId objectID, string myAction, string extraString, float extraFloat, NetworkInstanceId extraObjectID = default(NetworkInstanceId))
    {
        ObjectAction(objectID, myAction, extraFloat);
    }

    /// <summary>
    /// Every action variant ends up here. A null object, meaning its ID could not be resolved,
    /// turns the action into a no-op.
    /// </summary>
    private void DoObjectAction(PlayfieldObject myObject, string myAction, string extraString, float extraFloat, PlayfieldObject extraObject)
    {
        if (myObject != null)
        {
            myObject.ObjectAction(myAction, extraString, extraFloat, agent, extraObject);
        }
    }

    [Command]
    public void CmdObjectAction(NetworkInstanceId objectID, string myAction)
    {
        DoObjectAction(FindServerObject(objectID), myAction, string.Empty, 0f, null);
    }

    public void CallCmdObjectAction(NetworkInstanceId objectID, string myAction)
    {
        CmdObjectAction(objectID, myAction);
    }

    [ClientRpc]
    public void RpcObjectAction(NetworkInstanceId objectID, string myAction)
    {
        if (!gc.serverPlayer)
        {
            DoObjectAction(FindClientObject(objectID), myAction, string.Empty, 0f, null);
        }
    }

    public void CallRpcObjectAction(NetworkInstanceId objectID, string myAction)
    {
        RpcObjectAction(objectID, myAction);
    }

    [Command]
    public void CmdObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
    {
        DoObjectAction(FindServerObject(objectID), myAction, extraString, 0f, null);
    }

    public void CallCmdObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
    {
        CmdObjectActionExtraString(objectID, myAction, extraString);
    }

    [ClientRpc]
    public void RpcObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
    {
        if (!gc.serverPlayer)
        {
            DoObjectAction(FindClientObject(objectID), myAction, extraString, 0f, null);
        }
    }

    public void CallRpcObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
    {
        RpcObjectActionExtraString(objectID, myAction, extraString);
    }

    [Command]
    public void CmdObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
    {
        DoObjectAction(FindServerObject(objectID), myAction, string.Empty, extraFloat, null);
    }

    public void CallCmdObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
    {
        CmdObjectActionExtraFloat(objectID, myAction, extraFloat);
    }

    [ClientRpc]
    public void RpcObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
    {
        if (!gc.serverPlayer)
        {
            DoObjectAction(FindClientObject(objectID), myAction, string.Empty, extraFloat, null);
        }
    }

    public void CallRpcObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
    {
        RpcObjectActionExtraFloat(objectID, myAction, extraFloat);
    }

    /// <summary>
    /// Both IDs are resolved on the server. An unknown extra ID reaches `ObjectAction` as null,
    /// while the action itself still runs.
    /// </summary>
    [Command]
    public void CmdObjectActionExtraObjectID(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
    {
        DoObjectAction(FindServerObject(objectID), myAction, string.Empty, 0f, FindServerObject(extraObjectID));
    }

    public void CallCmdObjectActionExtraObjectID(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
    {
        CmdObjectActionExtraObjectID(objectID, myAction, extraObjectID);
    }

    [ClientRpc]
    public void RpcObjectActionExtraObjectID(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
    {
        if (!gc.serverPlayer)
        {
            DoObjectAction(FindClientObject(objectID), myAction, string.Empty, 0f, FindClientObject(extraObjectID));
        }
    }

    public void CallRpcObjectActionExtraObjectID(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID)
    {
        RpcObjectActionExtraObjectID(objectID, myAction, extraObjectID);
    }

    [ClientRpc]
    public void RpcObjectActionExtraObjectIDAndFloat(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID, float extraFloat)
    {
        if (!gc.serverPlayer)
        {
            DoObjectAction(FindClientObject(objectID), myAction, string.Empty, extraFloat, FindClientObject(extraObjectID));
        }
    }

    public void CallRpcObjectActionExtraObjectIDAndFloat(NetworkInstanceId objectID, string myAction, NetworkInstanceId extraObjectID, float extraFloat)
    {
        RpcObjectActionExtraObjectIDAndFloat(objectID, myAction, extraObjectID, extraFloat);
    }

    public void SpecialAbility(string specialAbilityType)
    {
        SpecialAbility(specialAbilityType, null);
    }

    /// <summary>
    /// A missing target is sent as `NetworkInstanceId.Invalid`.
    /// </summary>
    public void SpecialAbility(string specialAbilityType, PlayfieldObject otherObject)
    {
        NetworkInstanceId otherObjectID = (otherObject != null) ? otherObject.objectNetID : NetworkInstanceId.Invalid;
        if (gc.serverPlayer)
        {
            CallRpcSpecialAbility(specialAbilityType, otherObjectID);
        }
        else
        {
            CallCmdSpecialAbility(specialAbilityType, otherObjectID);
        }
    }

    /// <summary>
    /// Activates the ability on the server, then rebroadcasts it.
    /// </summary>
    [Command]
    public void CmdSpecialAbility(string specialAbilityType, NetworkInstanceId otherObjectID)
    {
        agent.statusEffects.PressedSpecialAbility();
        CallRpcSpecialAbility(specialAbilityType, otherObjectID);
    }

    public void CallCmdSpecialAbility(string specialAbilityType, NetworkInstanceId otherObjectID)
    {
        CmdSpecialAbility(specialAbilityType, otherObjectID);
    }

    /// <summary>
    /// Skips the host and the owning client, which have already activated the ability.
    /// </summary>
    [ClientRpc]
    public void RpcSpecialAbility(string specialAbilityType, NetworkInstanceId otherObjectID)
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            agent.statusEffects.PressedSpecialAbility();
        }
    }

    public void CallRpcSpecialAbility(string specialAbilityType, NetworkInstanceId otherObjectID)
    {
        RpcSpecialAbility(specialAbilityType, otherObjectID);
    }

    /// <summary>
    /// Releases the ability on remote clients only.
    /// </summary>
    [ClientRpc]
    public void RpcStopSpecialAbility(string specialAbilityType)
    {
        if (!gc.serverPlayer && !agent.localPlayer)
        {
            agent.statusEffects.ReleasedSpecialAbility();
        }
    }

    /// <summary>
    /// Appends the owner to the slave's owner list on non-host clients. If the owner ID is not
    /// found, the added entry is null.
    /// </summary>
    [ClientRpc]
    public void RpcChangeSlaveOwners(NetworkInstanceId slaveID, NetworkInstanceId ownerID)
    {
        if (!gc.serverPlayer)
        {
            PlayfieldObject playfieldObject = FindClientObject(slaveID);
            PlayfieldObject playfieldObject2 = FindClientObject(ownerID);
            if (playfieldObject != null)
            {
                ((Agent)playfieldObject).slaveOwners.Add((Agent)playfieldObject2);
            }
        }
    }

    /// <summary>
    /// Sends one RPC per owner. Each RPC appends, so clients get one entry for each owner in the
    /// list as sent.
    /// </summary>
    public void ChangeSlaveOwners(Agent slaveAgent)
    {
        for (int i = 0; i < slaveAgent.slaveOwners.Count; i++)
        {
            RpcChangeSlaveOwners(slaveAgent.objectNetID, slaveAgent.slaveOwners[i].objectNetID);
        }
    }

    /// <summary>
    /// Server-side order for a follower to move to a position, given by this agent.
    /// </summary>
    [Command]
    public void CmdAgentGoHere(NetworkInstanceId followerID, Vector2 goHerePos)
    {
        PlayfieldObject playfieldObject = FindServerObject(followerID);
        if (playfieldObject != null)
        {
            ((Agent)playfieldObject).agentInteractions.GoHere((Agent)playfieldObject, agent, goHerePos);
        }
    }

    /// <summary>
    /// Server-side order for a follower to attack a target. Both must resolve, and the follower
    /// must be an `Agent`.
    /// </summary>
    [Command]
    public void CmdAgentAttack(NetworkInstanceId followerID, NetworkInstanceId targetID)
    {
        PlayfieldObject playfieldObject = FindServerObject(followerID);
        PlayfieldObject playfieldObject2 = FindServerObject(targetID);
        if (playfieldObject != null && playfieldObject2 != null)
        {
            ((Agent)playfieldObject).agentInteractions.Attack((Agent)playfieldObject, agent, playfieldObject2);
        }
    }

    /// <summary>
    /// Does nothing outside multiplayer. The host broadcasts the explosion and a client asks the
    /// server to spawn it.
    /// </summary>
    public void SpawnExplosion(Explosion explosion)
    {
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                CallRpcSpawnExplosion(explosion.tr.position, explosion.explosionType);
            }
            else
            {
                CallCmdSpawnExplosion(explosion.tr.position, explosion.explosionType);
            }
        }
    }

    /// <summary>
    /// The server spawns the explosion with this agent as its source.
    /// </summary>
    [Command]
    public void CmdSpawnExplosion(Vector3 explosionPos, string explosionType)
    {
        gc.spawnerMain.SpawnExplosion(agent, explosionPos, explosionType);
    }

    public void CallCmdSpawnExplosion(Vector3 explosionPos, string explosionType)
    {
        CmdSpawnExplosion(explosionPos, explosionType);
    }

    [ClientRpc]
    public void RpcSpawnExplosion(Vector3 explosionPos, string explosionType)
    {
        if (!gc.serverPlayer)
        {
            gc.spawnerMain.SpawnExplosion(agent, explosionPos, explosionType);
        }
    }

    public void CallRpcSpawnExplosion(Vector3 explosionPos, string explosionType)
    {
        RpcSpawnExplosion(explosionPos, explosionType);
    }

    /// <summary>
    /// Spawns a particle effect on non-host clients and attaches it to the object only when
    /// `doParent` is set and both the effect and the object exist.
    /// </summary>
    [ClientRpc]
    public void RpcSpawnParticleEffect(string effectType, Vector3 particlePosition, float myAngle, bool doParent, NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer)
        {
            GameObject gameObject = gc.spawnerMain.SpawnParticleEffect(effectType, particlePosition, myAngle);
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (doParent && gameObject != null && playfieldObject != null)
            {
                gameObject.transform.SetParent(playfieldObject.tr);
            }
        }
    }

    public void CallRpcSpawnParticleEffect(string effectType, Vector3 particlePosition, float myAngle, bool doParent, NetworkInstanceId objectID)
    {
        RpcSpawnParticleEffect(effectType, particlePosition, myAngle, doParent, objectID);
    }

    /// <summary>
    /// A fire on a real object is sent with that object's net ID. Otherwise only the position is
    /// sent.
    /// </summary>
    public void SpawnFire(Fire fire, Agent sourceAgent, Vector3 firePos, GameObject burningObject, bool noObject, bool oilFire, bool neverGoOut)
    {
        if (burningObject != null && !noObject)
        {
            CallCmdSpawnFire(firePos, burningObject.GetComponent<PlayfieldObject>().objectNetID);
        }
        else
        {
            CallCmdSpawnFireSimple(firePos);
        }
    }

    /// <summary>
    /// Runs on the server. If the object is gone by the time the command runs, the fire spawns at
    /// the position instead.
    /// </summary>
    [Command]
    public void CmdSpawnFire(Vector3 firePos, NetworkInstanceId objectID)
    {
        PlayfieldObject playfieldObject = FindServerObject(objectID);
        if (playfieldObject != null)
        {
            gc.spawnerMain.SpawnFire(agent, playfieldObject.gameObject);
        }
        else
        {
            gc.spawnerMain.SpawnFire(agent, firePos);
        }
    }

    public void CallCmdSpawnFire(Vector3 firePos, NetworkInstanceId objectID)
    {
        CmdSpawnFire(firePos, objectID);
    }

    [Command]
    public void CmdSpawnFireSimple(Vector3 firePos)
    {
        gc.spawnerMain.SpawnFire(agent, firePos);
    }

    public void CallCmdSpawnFireSimple(Vector3 firePos)
    {
        CmdSpawnFireSimple(firePos);
    }

    /// <summary>
    /// Destroys a fire on the server. An unknown ID is ignored.
    /// </summary>
    [Command]
    public void CmdDestroyFire(NetworkInstanceId fireID)
    {
        PlayfieldObject playfieldObject = FindServerObject(fireID);
        if (playfieldObject != null)
        {
            playfieldObject.DestroyMe();
        }
    }

    /// <summary>
    /// Counts a hit on a fire by damaging it on the server.
    /// </summary>
    [Command]
    public void CmdFireAddTimesDamaged(NetworkInstanceId fireID)
    {
        PlayfieldObject playfieldObject = FindServerObject(fireID);
        if (playfieldObject != null)
        {
            playfieldObject.Damage(agent);
        }
    }

    /// <summary>
    /// Only the position and contents are sent. The list is converted to an array for the command,
    /// and the server rebuilds it.
    /// </summary>
    public void SpawnGas(Gas gas, PlayfieldObject sourceObject, Vector3 gasPos, List<string> contents, Agent myAgent)
    {
        CallCmdSpawnGas(gasPos, contents.ToArray());
    }

    [Command]
    public void CmdSpawnGas(Vector3 gasPos, string[] contents)
    {
        gc.spawnerMain.SpawnGas(agent, gasPos, new List<string>(contents), agent);
    }

    public void CallCmdSpawnGas(Vector3 gasPos, string[] contents)
    {
        CmdSpawnGas(gasPos, contents);
    }

    /// <summary>
    /// Removes the object's extra light on non-host clients when the object has one.
    /// </summary>
    [ClientRpc]
    public void RpcDestroyExtraLight(NetworkInstanceId objectID)
    {
        if (!gc.serverPlayer)
        {
            PlayfieldObject playfieldObject = FindClientObject(objectID);
            if (playfieldObject != null && playfieldObject.lightReal != null)
            {
                Destroy(playfieldObject.lightReal.gameObject);
            }
        }
    }

    /// <summary>
    /// Stops a bush shaking on non-host clients by removing its exact position from the shaking
    /// set.
    /// </summary>
    [ClientRpc]
    public void RpcStopBushShaking(Vector3 bushPos)
    {
        if (!gc.serverPlayer)
        {
            gc.tileInfo.bushShakingPositions.Remove(bushPos);
        }
    }

    public void CallRpcStopBushShaking(Vector3 bushPos)
    {
        RpcStopBushShaking(bushPos);
    }

    /// <summary>
    /// Turns off the lights of one chunk on non-host clients. `onlyIndoors` limits this to indoor
    /// lights.
    /// </summary>
    [ClientRpc]
    public void RpcTurnOffLights(int chunkID, bool onlyIndoors)
    {
        if (!gc.serverPlayer)
        {
            gc.tileInfo.TurnOffLights(chunkID, onlyIndoors);
        }
    }

    public void CallRpcTurnOffLights(int chunkID, bool onlyIndoors)
    {
        RpcTurnOffLights(chunkID, onlyIndoors);
    }

    /// <summary>
    /// Runs on the server and applies the enslave reaction to this agent from the given enslaver.
    /// </summary>
    [Command]
    public void CmdEnslaveAnnoy(NetworkInstanceId enslavingAgentID, bool legallyEnslaving)
    {
        PlayfieldObject playfieldObject = FindServerObject(enslavingAgentID);
        if (playfieldObject != null)
        {
            agent.EnslaveAnnoy(agent, (Agent)playfieldObject, legallyEnslaving);
        }
    }

    public void CallCmdEnslaveAnnoy(NetworkInstanceId enslavingAgentID, bool legallyEnslaving)
    {
        CmdEnslaveAnnoy(enslavingAgentID, legallyEnslaving);
    }

    /// <summary>
    /// Reports a client-side health change to the server. The host returns at once, since it is the
    /// authority. Values are cast to int, which truncates toward zero, so -12.7 is sent as -12. The
    /// local player sends through its own command. An NPC's change goes through `gc.playerAgent`'s
    /// command along with the ID of the agent that last hit it, and is skipped when no player agent
    /// exists.
    /// </summary>
    public void ChangeHealth(float healthNum, PlayfieldObject damagerObject, NetworkInstanceId cameFromClient, float finalHealthNum)
    {
        if (gc.serverPlayer)
        {
            return;
        }
        string damagerObjectName = (damagerObject != null) ? damagerObject.objectName : string.Empty;
        if (agent.localPlayer)
        {
            CallCmdChangeHealth((int)healthNum, damagerObjectName, (int)finalHealthNum, 0);
        }
        else if (gc.playerAgent != null)
        {
            NetworkInstanceId justHitByID = (agent.justHitByAgent2 != null) ? agent.justHitByAgent2.objectNetID : NetworkInstanceId.Invalid;
            gc.playerAgent.objectMult.CallCmdChangeHealthNPC(agent.objectNetID, (int)healthNum, damagerObjectName, (int)finalHealthNum, 0, justHitByID, string.Empty);
        }
    }
}
