/*
 * Sets up object pools and scene references at startup, then creates, reuses or network-forwards
 * agents and re-initialises agents that change type. Start fills the pools, caches the parent
 * transforms from gc and assigns the zone colours, so it must run before anything is spawned.
 * Every SpawnAgent overload forwards to the eleven-parameter version, which picks an object
 * source, resets per-agent state, starts the brain, and on a multiplayer host spawns the object on
 * the network. SetRelsLate and SetRelsLate2 set agent.settingRelsLate while they run, rebuild
 * relationship lists a frame or more later, and pair the agent both ways with every other entry in
 * gc.agentList.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;

public partial class SpawnerMain : MonoBehaviour
{
    private void Start()
    {
        // Each prefab gets CreatePool with a count. In this first set the counts are 30 for the
        // general bullet prefabs and 5 for the special-weapon ones.
        bulletPrefab.CreatePool(30);
        bulletNormalPrefab.CreatePool(30);
        bulletShotgunPrefab.CreatePool(30);
        bulletWaterPrefab.CreatePool(30);
        bulletWater2Prefab.CreatePool(30);
        bulletFireExtinguisherPrefab.CreatePool(30);
        bulletLeafBlowerPrefab.CreatePool(30);
        bulletResearchGunPrefab.CreatePool(30);
        bulletFirePrefab.CreatePool(30);
        bulletTaserPrefab.CreatePool(5);
        bulletWaterPistolPrefab.CreatePool(5);
        bulletFreezeRayPrefab.CreatePool(5);
        bulletShrinkPrefab.CreatePool(5);
        bulletZombieSpitPrefab.CreatePool(5);
        bulletRocketPrefab.CreatePool(5);
        bulletTranquilizerPrefab.CreatePool(5);
        bulletGhostBlasterPrefab.CreatePool(5);

        // The _S, _M and _B sets follow the same split with 10 and 3. No ghost blaster entry
        // appears in any of these three sets.
        bulletPrefab_S.CreatePool(10);
        bulletNormalPrefab_S.CreatePool(10);
        bulletShotgunPrefab_S.CreatePool(10);
        bulletWaterPrefab_S.CreatePool(10);
        bulletWater2Prefab_S.CreatePool(10);
        bulletFireExtinguisherPrefab_S.CreatePool(10);
        bulletLeafBlowerPrefab_S.CreatePool(10);
        bulletResearchGunPrefab_S.CreatePool(10);
        bulletFirePrefab_S.CreatePool(10);
        bulletTaserPrefab_S.CreatePool(3);
        bulletWaterPistolPrefab_S.CreatePool(3);
        bulletFreezeRayPrefab_S.CreatePool(3);
        bulletShrinkPrefab_S.CreatePool(3);
        bulletZombieSpitPrefab_S.CreatePool(3);
        bulletRocketPrefab_S.CreatePool(3);
        bulletTranquilizerPrefab_S.CreatePool(3);

        bulletPrefab_M.CreatePool(10);
        bulletNormalPrefab_M.CreatePool(10);
        bulletShotgunPrefab_M.CreatePool(10);
        bulletWaterPrefab_M.CreatePool(10);
        bulletWater2Prefab_M.CreatePool(10);
        bulletFireExtinguisherPrefab_M.CreatePool(10);
        bulletLeafBlowerPrefab_M.CreatePool(10);
        bulletResearchGunPrefab_M.CreatePool(10);
        bulletFirePrefab_M.CreatePool(10);
        bulletTaserPrefab_M.CreatePool(3);
        bulletWaterPistolPrefab_M.CreatePool(3);
        bulletFreezeRayPrefab_M.CreatePool(3);
        bulletShrinkPrefab_M.CreatePool(3);
        bulletZombieSpitPrefab_M.CreatePool(3);
        bulletRocketPrefab_M.CreatePool(3);
        bulletTranquilizerPrefab_M.CreatePool(3);

        bulletPrefab_B.CreatePool(10);
        bulletNormalPrefab_B.CreatePool(10);
        bulletShotgunPrefab_B.CreatePool(10);
        bulletWaterPrefab_B.CreatePool(10);
        bulletWater2Prefab_B.CreatePool(10);
        bulletFireExtinguisherPrefab_B.CreatePool(10);
        bulletLeafBlowerPrefab_B.CreatePool(10);
        bulletResearchGunPrefab_B.CreatePool(10);
        bulletFirePrefab_B.CreatePool(10);
        bulletTaserPrefab_B.CreatePool(3);
        bulletWaterPistolPrefab_B.CreatePool(3);
        bulletFreezeRayPrefab_B.CreatePool(3);
        bulletShrinkPrefab_B.CreatePool(3);
        bulletZombieSpitPrefab_B.CreatePool(3);
        bulletRocketPrefab_B.CreatePool(3);
        bulletTranquilizerPrefab_B.CreatePool(3);


        // Counts vary widely by type, from 1 for the ooze explosion particles up to 400 for
        // wreckage2Prefab.
        explosionPrefab.CreatePool(10);
        firePrefab.CreatePool(50);
        gasPrefab.CreatePool(20);
        itemPrefab.CreatePool(100);
        factoryObjectPrefab.CreatePool(30);
        wreckagePrefab.CreatePool(100);
        wreckage2Prefab.CreatePool(400);
        noisePrefab.CreatePool(100);
        dangerPrefab.CreatePool(60);
        dangerCircleColliderPrefab.CreatePool(20);
        dangerBoxColliderPrefab.CreatePool(20);
        floorDecalPrefab.CreatePool(50);
        lightTempPrefab.CreatePool(80);
        lightTemp2Prefab.CreatePool(80);
        uiAnimPrefab.CreatePool(10);
        statusTextPrefab.CreatePool(40);
        talkTextPrefab.CreatePool(15);
        objectInfoPrefab.CreatePool(15);
        dizzyStarsPrefab.CreatePool(30);
        dizzyBStarsPrefab.CreatePool(30);
        stateIndicatorPrefab.CreatePool(20);
        agentHealthBarPrefab.CreatePool(150);
        soundHelperPrefab.CreatePool(50);
        statusEffectDisplayPiecePrefab.CreatePool(20);
        particleAirParticlesPrefab.CreatePool(10);
        particleBloodExplosionPrefab.CreatePool(10);
        particleBloodExplosionGhostPrefab.CreatePool(5);
        particleBloodHitPrefab.CreatePool(30);
        particleBloodHitMedPrefab.CreatePool(30);
        particleBloodHitLargePrefab.CreatePool(30);
        particleBloodHitYellowPrefab.CreatePool(30);
        particleBloodHitYellowMedPrefab.CreatePool(30);
        particleBloodHitYellowLargePrefab.CreatePool(30);
        particleBloodTrailPrefab.CreatePool(10);
        particleSlimeExplosionPrefab.CreatePool(5);
        particleOozeExplosionPrefab.CreatePool(1);
        particleWaterExplosionPrefab.CreatePool(5);
        particleBulletHitPrefab.CreatePool(30);
        particleBulletHitTranquilizerPrefab.CreatePool(10);
        particleBulletHitTaserPrefab.CreatePool(10);
        particleBulletHitShrinkRayPrefab.CreatePool(10);
        particleBulletHitFreezeRayPrefab.CreatePool(10);
        particleBulletHitZombieSpitPrefab.CreatePool(10);
        particleBulletTrailPrefab.CreatePool(10);
        particleBulletTrailTranquilizerPrefab.CreatePool(10);
        particleBulletTrailTaserPrefab.CreatePool(10);
        particleBulletTrailShrinkRayPrefab.CreatePool(10);
        particleBulletTrailFreezeRayPrefab.CreatePool(10);
        particleBulletTrailZombieSpitPrefab.CreatePool(10);
        particleBulletTrailGhostBlasterPrefab.CreatePool(5);

        particleBulletTrailClearPrefab.CreatePool(10);
        particleElectrocutionPrefab.CreatePool(10);
        particleExplosionPrefab.CreatePool(10);
        particleExplosionEMPPrefab.CreatePool(10);
        particleExplosionDizzyPrefab.CreatePool(10);
        particleFirePrefab.CreatePool(30);
        particleFireExtinguisherPrefab.CreatePool(20);
        particleFlamethrowerPrefab.CreatePool(30);
        particleWaterSprayPrefab.CreatePool(30);
        particleLeafBlowerPrefab.CreatePool(30);
        particleResearchGunPrefab.CreatePool(30);
        particleGasPrefab.CreatePool(30);
        particleMeleeTrailPrefab.CreatePool(20);
        particleObjectDestroyedPrefab.CreatePool(20);
        particleSecurityCamBeamPrefab.CreatePool(30);
        particleSecurityCamBeam2Prefab.CreatePool(48);
        particleSecurityCamBeam3Prefab.CreatePool(30);
        particleSecurityCamBeam4Prefab.CreatePool(30);
        particleSecurityCamBeam5Prefab.CreatePool(30);
        particleSecurityCamBeam6Prefab.CreatePool(30);
        particleObjectDestroyedSmokePrefab.CreatePool(20);
        particleSmokePrefab.CreatePool(10);
        particleSmokePuffsPrefab.CreatePool(5);
        particleHackPrefab.CreatePool(5);
        particleHack2Prefab.CreatePool(5);
        particleSpawnPrefab.CreatePool(10);
        particleWallDestroyedPrefab.CreatePool(20);
        // The nest transforms come from fields on gc, so gc and its nest objects must already
        // exist when Start runs.
        agentTransform = gc.agentsNest.transform;
        bulletTransform = gc.bulletsNest.transform;
        explosionTransform = gc.explosionsNest.transform;
        fireTransform = gc.firesNest.transform;
        gasTransform = gc.gasesNest.transform;
        bombsFallingTransform = gc.bombsFallingNest.transform;
        itemTransform = gc.itemsNest.transform;
        wreckageTransform = gc.wreckageNest.transform;
        noiseTransform = gc.noisesNest.transform;
        lightTransform = gc.lightsNest.transform;
        particleEffectTransform = gc.particleEffectsNest.transform;
        // GameObject.Find returns null when no active object has this exact name, and reading
        // .transform on null then throws. The scene must therefore contain an active "UIAnimNest"
        // object.
        UIAnimTransform = GameObject.Find("UIAnimNest").transform;
        // Color32 takes red, green, blue and alpha as bytes from 0 to 255. For example, 105 alpha
        // is about 41% opacity.
        defaultColor = new Color32(161, 161, 161, 105);
        labColor = new Color32(0, 213, 255, 105);
        labColor = new Color32(0, 213, 255, 64);
        labColor = new Color32(64, 224, 255, 180);
        homeColor = new Color32(129, 67, 0, 149);
        homeColor = new Color32(227, 163, 23, 149);
        homeColor = new Color32(199, 174, 120, 60);
        homeColor = new Color32(199, 174, 120, 160);
        whiteColor = new Color32(255, 255, 255, 120);
        redColor = new Color32(159, 0, 0, 200);
        pinkColor = new Color32(159, 0, 148, 200);
        pinkWhiteColor = new Color32(208, 163, 255, 120);
        purpleColor = new Color32(111, 0, 159, 200);
        blueColor = new Color32(62, 62, 255, 200);
        cyanColor = new Color32(0, 113, 159, 200);
        greenColor = new Color32(0, 159, 60, 200);
        cyanGreenColor = new Color32(0, 180, 143, 200);
        poolColor = new Color32(0, 213, 255, 85);
        poolColorLighter = new Color32(144, 237, 255, 85);
        zooColor = new Color32(0, 255, 181, 85);
        lightBlueColor = new Color32(124, 151, 189, 180);
        lightBlueColorMayorVillage = new Color32(44, 106, 193, 180);
        homeColorUptown = new Color32(205, 173, 219, 85);
        homeColorMayorVillage = new Color32(212, 122, 244, 160);
        fireStationColor = new Color32(125, 87, 248, 111);
        arenaRingColor = new Color32(69, 93, 116, 200);
        arenaRingColor = new Color32(167, 76, 134, 200);
        lakeColor = new Color32(0, 213, 255, 85);
        privateClubColor = new Color32(163, 178, 110, 160);
        mallColor = new Color32(255, 255, 255, 80);
    }

    public Agent SpawnAgent(Vector3 agentPos, string agentType, int playerColor)
    {
        // Both playerColor overloads pass true for multPlayer. The main method therefore skips the
        // stat setup, brain start and multiplayer relationship flags for them.
        return SpawnAgent(agentPos, null, agentType, 0, null, true, string.Empty, null, playerColor, null, false);
    }

    public Agent SpawnAgent(Vector3 agentPos, string agentType, int playerColor, bool superSpecial)
    {
        return SpawnAgent(agentPos, null, agentType, 0, null, true, string.Empty, null, playerColor, null, superSpecial);
    }

    public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType)
    {
        // The overloads that take a source pass false for multPlayer and 0 for playerColor, so
        // they always go through the ordinary NPC path.
        return SpawnAgent(agentPos, agentSource, agentType, 0, null, false, string.Empty, null, 0, null, false);
    }

    public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, string spawnType, Agent cameFromAgent = null)
    {
        return SpawnAgent(agentPos, agentSource, agentType, 0, null, false, spawnType, cameFromAgent, 0, null, false);
    }

    public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, ObjectReal assignedObjectReal)
    {
        return SpawnAgent(agentPos, agentSource, agentType, 0, assignedObjectReal, false, string.Empty, null, 0, null, false);
    }

    public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, Fire assignedFire)
    {
        return SpawnAgent(agentPos, agentSource, agentType, 0, null, false, string.Empty, null, 0, assignedFire, false);
    }

    public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, int fromPreviousLevel)
    {
        return SpawnAgent(agentPos, agentSource, agentType, fromPreviousLevel, null, false, string.Empty, null, 0, null, false);
    }

    /// <summary>
    /// Returns null on a non-server client outside HomeBase, so callers must handle null. In that
    /// case agentSource, fromPreviousLevel, playerColor, superSpecial and the assigned object or
    /// fire are not sent in the command.
    /// </summary>
    public Agent SpawnAgent(Vector3 agentPos, PlayfieldObject agentSource, string agentType, int fromPreviousLevel, ObjectReal assignedObjectReal, bool multPlayer, string spawnType, Agent cameFromAgent, int playerColor, Fire assignedFire, bool superSpecial)
    {
        if (gc.serverPlayer == false && gc.levelType != "HomeBase")
        {
            // The source agent is identified by its network id, or by NetworkInstanceId.Invalid
            // when cameFromAgent is null.
            gc.playerAgent.objectMult.CallCmdSpawnAgent(agentPos, cameFromAgent != null ? cameFromAgent.objectNetID : NetworkInstanceId.Invalid, agentType, spawnType);
            return null;
        }
        // Flattens the spawn point onto z = 0. For example, (3, 4, 7) becomes (3, 4, 0).
        var agentPos2 = new Vector3(agentPos.x, agentPos.y, 0f);
        var isObjectAgent = false;
        var agentInstance = agentPrefab;

        if (agentType == "ObjectAgent")
        {
            agentInstance = objectAgentPrefab;
            isObjectAgent = true;
        }

        // A nonzero playerColor overrides the prefab even for "ObjectAgent", but isObjectAgent
        // stays true in that case.
        if (playerColor != 0)
        {
            agentInstance = agentPlayerPrefab;
        }

        GameObject myAgentObject = null;
        // There are three sources: the pool scene for non-player agents when pools are on, the
        // stored player object in slot playerColor − 1 (playerColor 1 uses index 0), or a fresh
        // instance rotated 270° about z. A player whose slot is null also gets a fresh instance.
        if (gc.agentPools && playerColor == 0)
        {
            myAgentObject = gc.poolsScene.SpawnAgent(agentType, agentPos2);
        }
        else if (playerColor != 0 && gc.networkManagerExtra.agentListSolid[playerColor - 1] != null)
        {
            // The reused player object is moved first, then activated, then RecycleAwake and
            // RecycleStart are called in that order.
            myAgentObject = gc.networkManagerExtra.agentListSolid[playerColor - 1].gameObject;
            var tAgent = myAgentObject.GetComponent<Agent>();
            tAgent.transform.position = agentPos2;
            myAgentObject.SetActive(true);
            tAgent.RecycleAwake();
            tAgent.RecycleStart();
        }
        else
        {
            myAgentObject = Instantiate(agentInstance, agentPos2, Quaternion.Euler(0, 0, 270));
        }

        var myAgent = myAgentObject.GetComponent<Agent>();
        // The name is the type plus the UID, for example "Hologram (12)" for UID 12.
        myAgentObject.name = agentType + " (" + myAgent.UID + ")";
        myAgent.agentName = agentType;
        myAgent.canHaveSuperSpecialAbility = superSpecial;
        if (agentType == "Custom" && cameFromAgent != null && cameFromAgent.customCharacterData != null)
        {
            myAgent.customCharacterData = cameFromAgent.customCharacterData;
        }

        myAgent.objectName = agentType;
       
        if (playerColor != 0)
        {
            myAgent.playerColor = playerColor;
        }

        // Because the object may be pooled or reused, these lines clear the starting-chunk data
        // and quest links so that no earlier values remain.
        myAgent.mult_NotPlayer = false;
        myAgent.startingChunk = 0;
        myAgent.startingPosition = myAgent.tr.position;
        myAgent.startingChunkReal = null;
        myAgent.hasStartingChunkReal = false;
        myAgent.npcFromPreviousLevel = fromPreviousLevel;
        myAgent.SetTraversable("Normal");
        myAgent.curQuest = null;
        myAgent.questGiverQuest = null;
        myAgent.questEnderQuest = null;
        myAgent.killForQuest = null;
        myAgent.rescueForQuest = null;
        var myRelationships = myAgent.GetComponent<Relationships>();
        if (agentType != "ObjectAgent" && myAgent.startingChunk != 0)
        {
            myRelationships.SetupInterests();
        }

        if (multPlayer == false && isObjectAgent == false)
        {
            // Hides the InteractionHelper child for ordinary spawns. Transform.Find returns null
            // if that child is missing, and the next call would then throw.
            myAgent.transform.Find("InteractionHelper").gameObject.SetActive(false);
        }
        // Started on the agent itself, so this coroutine belongs to the agent object rather than
        // to the spawner.
        myAgent.StartCoroutine(myAgent.JustSpawned());
        // The lists are built now and again a frame later in SetRelsLate. SetRelsLate also pairs
        // the new agent with every other agent.
        myRelationships.SetupRelationshipList();
        myRelationships.SetupRelationshipList2();

        if (!isObjectAgent)
        {
            myAgent.objectSprite.agentColorDirty = true;
        }

        if (fromPreviousLevel == 0 && multPlayer == false && !isObjectAgent)
        {
            // Stats are set up only for new non-player, non-object agents. A nonzero
            // fromPreviousLevel or a true multPlayer skips this call.
            myAgent.SetupAgentStats(string.Empty);
        }

       

        // An assigned object is stored only for object agents that have no assigned fire. Its
        // owner becomes the agent's ownerID.
        if (isObjectAgent && assignedFire == null && assignedObjectReal != null)
        {
            myAgent.assignedObjectReal = assignedObjectReal;
            myAgent.ownerID = assignedObjectReal.owner;
        }

        if (agentType == "Hologram")
        {
            // Sets hologramTime to 30 and turns off the hologram's hitboxes.
            myAgent.hologramTime = 30;
            myAgent.EnableHitboxes(false);
        }

        if (agentType != "ObjectAgent")
        {
            StartCoroutine(SetRelsLate(myAgent, myRelationships));
        }

        if (!multPlayer)
        {
            // The brain delay defaults to totalAISpeedOffset. A Gravestone source or one of the
            // three listed spawn types sets it to 0.
            var timeOffset = gc.loadLevel.totalAISpeedOffset;
            if (agentSource != null && agentSource.objectName == "Gravestone")
            {
                timeOffset = 0f; //Start immediately if the source is a gravestone.
            }

            if (spawnType == "PoliceBox" || spawnType == "InstallMalware" || spawnType == "MayorTrigger")
            {
                timeOffset = 0f;
            }

            if (!myAgent.brainUpdate.startedBrain)
            {
                // Before gc.loadComplete, the full offset is used anyway, so the zero delay
                // applies only after loading. These coroutines run on the spawner, not on the
                // agent.
                if (gc.loadComplete)
                {
                    StartCoroutine(myAgent.GetComponent<BrainUpdate>().StartBrain(timeOffset));
                }
                else
                {
                    StartCoroutine(myAgent.GetComponent<BrainUpdate>().StartBrain(gc.loadLevel.totalAISpeedOffset));
                }
            }
        }

        // A depossessed agent inherits swimming from its source, and its default goal is set to
        // "Swim".
        if (spawnType == "DepossessedAgent" && cameFromAgent != null && cameFromAgent.oma.defaultSwimming)
        {
            myAgent.oma.defaultSwimming = true;
            myAgent.SetDefaultGoal("Swim");
        }

        myAgent.SetBrainActive(true);
        // Marks walls dirty with an argument of 1.5 after every spawn that reaches this point.
        gc.tileInfo.DirtyWalls(1.5f);
        if (gc.multiplayerMode == true && multPlayer == false)
        {
            // On a multiplayer host, each player slot from 2 to 4 that is not yet set is given the
            // value 4 through SetRelPlayer.
            if (myAgent.objectMult.didSetRelPlayer2 == false)
            {
                myAgent.objectMult.SetRelPlayer(2, 4);
            }

            if (myAgent.objectMult.didSetRelPlayer3 == false)
            {
                myAgent.objectMult.SetRelPlayer(3, 4);
            }

            if (myAgent.objectMult.didSetRelPlayer4 == false)
            {
                myAgent.objectMult.SetRelPlayer(4, 4);
            }

            // Clients returned earlier unless the level is HomeBase, so this check limits network
            // spawning to the server outside HomeBase.
            if (gc.serverPlayer && gc.levelType != "HomeBase")
            {
                if (gc.agentPools)
                {
                    if (playerColor != 0)
                    {
                        NetworkServer.Spawn(myAgentObject);
                    }
                    else
                    {
                        // With pools on, non-player agents spawn with the pool scene's asset id,
                        // and object agents are not network-spawned here. With pools off, every
                        // agent uses the plain Spawn.
                        if (myAgent.objectAgent == false)
                        {
                            NetworkServer.Spawn(myAgentObject, gc.poolsScene.agentAssetId);
                        }
                    }
                }
                else
                {
                    NetworkServer.Spawn(myAgentObject);
                }
            }
        }

        // Spawn-type follow-up actions run only after the agent is fully set up and, where it
        // applies, network-spawned.
        if (spawnType != string.Empty && spawnType != null)
        {
            ActionsAfterAgentSpawn(myAgent, agentSource, cameFromAgent, spawnType);
        }

        if (gc.serverPlayer && gc.multiplayerMode)
        {
            gc.playerAgent.objectMultAgent.RefreshAll();
        }

        // For an agent flagged as recycling, the flag is cleared and RecycleStart runs once more
        // after all of the setup above.
        if (myAgent.recyclingAgent)
        {
            myAgent.recyclingAgent = false;
            myAgent.RecycleStart();
        }

        return myAgent;
    }

    private IEnumerator Testt(GameObject agentInstance)
    {
        var myAgent = agentInstance.GetComponent<Agent>();
        yield return null;
        NetworkServer.Spawn(agentInstance, gc.poolsScene.agentAssetId);
        Debug.LogError("2: " + agentInstance.GetComponent<NetworkIdentity>().netId + " - " + agentInstance + " - " + myAgent.objectNetID);
    }

    private IEnumerator SetRelsLate(Agent agent, Relationships rel)
    {
        // The settingRelsLate flag stays true from here until the relationships have been rebuilt
        // at the end.
        agent.settingRelsLate = true;
        yield return null;
        // On the server, a remote player agent waits one frame per loop until readyToEnterLevel is
        // true. If it never becomes true, this coroutine never finishes and the flag stays set.
        if (gc.serverPlayer && agent.playerColor != 0 && agent.localPlayer == false)
        {
            while (agent.readyToEnterLevel == false)
            {
                yield return null;
            }
        }
        rel.SetupRelationshipList();
        rel.SetupRelationshipList2();
        // Each pair is set up in both directions. For example, with 5 agents in the list, the new
        // agent makes 4 calls and receives 4 calls.
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            var otherAgent = gc.agentList[i];
            if (agent != otherAgent)
            {
                rel.SetupRelationshipOriginal(otherAgent);
                otherAgent.relationships.SetupRelationshipOriginal(agent);
            }
        }
        agent.settingRelsLate = false;
    }

    private IEnumerator SetRelsLate2(string transformationType, Agent myAgent)
    {
        myAgent.settingRelsLate = true;
        // Only remote player agents wait here. For any other agent, the body runs straight through
        // inside the StartCoroutine call.
        if (myAgent.playerColor != 0 && myAgent.localPlayer == false)
        {
            yield return null;
            while (myAgent.readyToEnterLevel == false)
            {
                yield return null;
            }
        }


        // Relationships are rebuilt only for "Transforming" or an empty type. "Possessing" and any
        // other value skip to the wall refresh.
        if (transformationType == "Transforming" || transformationType == string.Empty)
        {
            var myRelationships = myAgent.GetComponent<Relationships>();

            myRelationships.SetupRelationshipList();
            myRelationships.SetupRelationshipList2();
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                var otherAgent = gc.agentList[i];
                if (myAgent != otherAgent)
                {
                    myRelationships.SetupRelationshipOriginal(otherAgent);
                    otherAgent.relationships.SetupRelationshipOriginal(myAgent);
                }
            }

            // Runs on the spawner, so this follow-up check does not depend on the agent's own
            // coroutines.
            StartCoroutine(myAgent.SpawnDangerMajorMinorLateMoreChecks());
        }

        gc.tileInfo.DirtyWalls();
        myAgent.settingRelsLate = false;
    }

    public void TransformAgent(Agent myAgent, string agentType)
    {
        // Calls the main method with an empty transformation type, so all traits are removed and
        // relationships are rebuilt on the server.
        TransformAgent(myAgent, agentType, string.Empty);
    }

    public void TransformAgent(Agent myAgent, string agentType, string transformationType)
    {
        try
        {
            // Traits are kept for "Possessing" and "Transforming" and removed for every other
            // type.
            if (transformationType != "Possessing" && transformationType != "Transforming")
            {
                // Walks from the end so each removal cannot shift unvisited entries. For example,
                // with 3 traits it removes index 2, then 1, then 0.
                for (int i = myAgent.statusEffects.TraitList.Count; i > 0; i--)
                {
                    myAgent.statusEffects.RemoveTrait(myAgent.statusEffects.TraitList[i - 1].traitName);
                }
            }
        }
        catch
        {
            // Any exception is logged and swallowed, and the transformation continues.
            Debug.LogError("TransformAgent Error in RemoveTrait: " + myAgent + " - " + agentType + " - " + transformationType);
        }


        myAgent.StartCoroutine(myAgent.JustSpawned());
        myAgent.agentName = agentType;
        // Custom character data is reloaded only for a local player that is not possessing.
        if (myAgent.isPlayer != 0 && myAgent.localPlayer && transformationType != "Possessing")
        {
            try
            {
                SaveCharacterData myData = null;
                // The slot is chosen by isPlayer from 1 to 4. If that slot is null, or isPlayer is
                // outside 1–4, myData stays null and the agent's custom data is cleared.
                if (gc.sessionDataBig.customData1 != null && myAgent.isPlayer == 1)
                {
                    myData = gc.sessionDataBig.customData1;
                }
                else if (gc.sessionDataBig.customData2 != null && myAgent.isPlayer == 2)
                {
                    myData = gc.sessionDataBig.customData2;
                }
                else if (gc.sessionDataBig.customData3 != null && myAgent.isPlayer == 3)
                {
                    myData = gc.sessionDataBig.customData3;
                }
                else if (gc.sessionDataBig.customData4 != null && myAgent.isPlayer == 4)
                {
                    myData = gc.sessionDataBig.customData4;
                }

                myAgent.customCharacterData = myData;
            }
            catch
            {
                Debug.LogError("TransformAgent SessionData Error: " + myAgent + " - " + agentType + " - " + transformationType);
            }
        }

        // Stats are rebuilt with the transformation type. The hitbox direction is then cleared
        // before SetupFeatures is called.
        myAgent.SetupAgentStats(transformationType);
        myAgent.agentHitboxScript.prevDir = string.Empty;
        myAgent.agentHitboxScript.SetupFeatures();
        try
        {
            // The face is refreshed only for a local player whose health bar and non-clickable GUI
            // are both active. The coroutine runs on the health bar.
            if (myAgent.isPlayer > 0 && myAgent.localPlayer && myAgent.healthBar.gameObject.activeSelf && gc.nonClickableGUI.gameObject.activeSelf)
            {
                myAgent.healthBar.StartCoroutine(myAgent.healthBar.SetupFaceAfterTick());
            }
        }
        catch
        {
            Debug.LogError("TransformAgent HealthBar Error: " + myAgent + " - " + agentType + " - " + transformationType);
        }

        try
        {
            if (myAgent.localPlayer)
            {
                if (myAgent.agentName != "Custom")
                {
                    // If the current hair type appears in the static "NotHairStyles" list, the
                    // hair colour is forced to white on both the hitbox and oma. The loop stops at
                    // the first match.
                    foreach (var item in gc.rnd.randomListTableStatic["NotHairStyles"].elementList)
                    {
                        if (item.rName == myAgent.agentHitboxScript.hairType)
                        {
                            myAgent.agentHitboxScript.hairColor = AgentHitbox.white;
                            myAgent.agentHitboxScript.hairColorName = "White";
                            myAgent.oma.hairColor = myAgent.oma.convertColorToInt("White");
                            break;
                        }
                    }
                }
            }
        }
        catch
        {
            Debug.LogError("TransformAgent HairColor Error: " + myAgent + " - " + agentType + " - " + transformationType);
        }
       
        // Only the server rebuilds relationships and refreshes walls after a transformation.
        if (gc.serverPlayer)
        {
            StartCoroutine(SetRelsLate2(transformationType, myAgent));
        }
    }
}
