using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.UI;

public partial class ObjectMult : ObjectMultPlayfield
{
    public void RevertAllVars()
    {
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
        base.CancelInvoke();
        base.StopAllCoroutines();
        this.didSetRelPlayer2 = false;
        this.didSetRelPlayer3 = false;
        this.didSetRelPlayer4 = false;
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
        retrievedQuestGiver = new bool[4];
        retrievedQuestEnder = new bool[4];
        retrievedQuestTarget1 = new bool[4];
        retrievedQuestTarget2 = new bool[4];
        retrievedQuestTarget3 = new bool[4];
        startedWaitForEveryoneToFinishLevelTimeout = false;
        finishedLevelAll = false;
        waitingForClientCharacterSelection = false;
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
        oma.netAgent = agent;

        destroyingWallsEndOfFrame = false;
        timeDestroyingWallsEndOfFrame = 0f;
        destroyingWallsBurntDown = false;
        destroyingWallsMakeNoise = false;
        destroyingWallsAgentBody = null;
        destroyingWallsPos.Clear();
        destroyingWallsObjectPos.Clear();
        operatingFailSafe = null;
    }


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
            if (!gc.serverPlayer && agent.localPlayer)
            {
                agent.previousPlayerDir = agent.playerDir;
                CallCmdProvideRotationToServer(agent.movement.FindByteFromPlayerDir(agent.playerDir));
            }
            else
            {
                if (gc.serverPlayer && (agent.localPlayer || (agent.isPlayer == 0 && agent.brainUpdate.collidersEnabled)))
                {
                    agent.syncAngle = agent.movement.FindByteFromPlayerDir(agent.playerDir);
                    agent.previousPlayerDir = agent.playerDir;
                }
            }
        }
        if (agent.previousInfluenceAngle != agent.influenceAngle && !gc.serverPlayer && agent.localPlayer)
        {
            agent.previousInfluenceAngle = agent.influenceAngle;
            CallCmdProvideInfluenceAngleToServer(agent.influenceAngle);
        }
    }

    [Command]
    private void CmdProvideRotationToServer(int myRotation)
    {
        agent.syncAngle = myRotation;
    }

    public void CallCmdProvideRotationToServer(int myRotation)
    {
        CmdProvideRotationToServer(myRotation);
    }

    [Command]
    private void CmdProvideInfluenceAngleToServer(int myInfluence)
    {
        agent.influenceAngle = myInfluence;
    }

    public void CallCmdProvideInfluenceAngleToServer(int myInfluence)
    {
        CmdProvideInfluenceAngleToServer(myInfluence);
    }

    public void MultAttackMelee(PlayfieldObject aimObject, bool specialAbility)
    {
        MultAttackMelee(aimObject, specialAbility, false);
    }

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
                gc.playerAgent.objectMult.CallCmdNPCAttackMeleeObject(agent.objectNetID, aimObject.objectNetID, specialLunge);
                return;
            }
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
                    CallCmdThrowItem(myItem.invItemName, zero, myItem.itemNetID, noMoreLeft, num);
                }
            }
        }
    }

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
}
