/*
 * Spawns agents (NPCs) from placeholder spawners. Awake tags the spawner as "Agent". On clients
 * outside HomeBase it marks the spawner spawned and removes it once level setup advances, so only
 * the server or HomeBase creates agents here. spawn(agentName), reached through the base
 * DetermineSpawnType, first skips unsafe tiles. It then rewrites the name for gang pairing, cop
 * variants, challenges, a drug dealer limit and guard upgrades, and creates the agent from a pool
 * or prefab. After copying the spawner's settings onto the agent, it chooses a facing from nearby
 * open tiles and the chunk's flips and rotation, registers it on the network in multiplayer, and
 * destroys the placeholder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SpawnerAgent : Spawner {

    /// <summary>
    /// Passed to agt.SetDefaultGoal on spawn.
    /// </summary>
    public string defaultGoal;
    /// <summary>
    /// Copied to agt.oma.modProtectsProperty.
    /// </summary>
    public int protectsProperty;
    public int patrolNum;
    /// <summary>
    /// Letters from N, S, E and W naming allowed facings. When empty, spawn derives it from wall
    /// tiles around the agent.
    /// </summary>
    public string direction;

    protected override void Awake()
    {
        base.Awake();
        this.spawnerType = "Agent";

        // Clients do not create agents themselves. Marking the spawner spawned also makes the base
        // class group loops ignore it.
        if (this.gc.serverPlayer == false && this.gc.levelType != "HomeBase")
        {
            this.spawned = true;
            StartCoroutine(WaitToDestroy());
        }
    }

    /// <summary>
    /// Polls once per frame until loadLevel.startedSetupMore becomes true, then destroys the
    /// placeholder.
    /// </summary>
    IEnumerator WaitToDestroy()
    {
        while (this.gc.loadLevel.startedSetupMore == false)
        {
            yield return null;
        }

        Destroy(gameObject);
    }

    public override void spawn(string agentName)
    {
        // Dangerous tiles block every agent except Bouncer; holes and tracks block every agent. A
        // blocked spawn just removes the placeholder.
        TileData td = gc.tileInfo.GetTileData(transform.position);
        if ((td.dangerousToWalk && agentName != "Bouncer") || td.hole || td.tracks)
        {
            this.spawned = true;
            Destroy(this.gameObject);
            return;
        }


        // Chunk is looked up on the parent, then on the grandparent. Later steps read its
        // description, sector, functionType, flips and rotation.
        Chunk chunk = transform.parent.GetComponent<Chunk>();
        if (chunk == null)
        {
            chunk = transform.parent.transform.parent.GetComponent<Chunk>();
        }

        // If an agent of the other gang already exists in this chunk, the first match decides.
        // When gc.percentChance(66) is true the new agent switches to that gang; otherwise it
        // keeps its own.
        if (agentName == "Gangbanger" || agentName == "GangbangerB")
        {
            for (int i = 0; i < this.gc.agentList.Count; i++)
            {
                Agent agt2 = this.gc.agentList[i];
                if (agentName == "Gangbanger" && agt2.agentName == "GangbangerB" || agentName == "GangbangerB" && agt2.agentName == "Gangbanger")
                {
                    if (agt2.startingChunk == this.startingChunk)
                    {
                        if (this.gc.percentChance(66))
                        {
                            if (agentName == "Gangbanger")
                                agentName = "GangbangerB";
                            else
                                agentName = "Gangbanger";
                        }
                        else
                        {
                            //keep gangbanger
                        }

                        break;
                        
                    }
                }
            }
        }
        else if (agentName == "CopB")
        {
            agentName = "Cop2";
        }
        else
        {
            // In themes 4 and 5, or with the SupercopsReplaceCops challenge, Cop becomes Cop2.
            if (this.gc.levelTheme == 4 || this.gc.levelTheme == 5 || this.gc.challenges.Contains("SupercopsReplaceCops"))
            {
                if (agentName == "Cop")
                {
                    agentName = "Cop2";
                }
            }
        }

        // This runs after the Cop2 promotions, so a promoted Cop can also end up a Gangbanger.
        if(agentName == "Cop2" && gc.loadLevel.replaceCopWithGangbanger)
        {
            agentName = "Gangbanger";
        }

        // With only one gang challenge active, the other gang is used. With both active, the agent
        // becomes one of Hobo, DrugDealer or Thief via gc.Choose.
        if (agentName == "Gangbanger" || agentName == "GangbangerB")
        {
            if (gc.challenges.Contains("NoGangbangers") && !gc.challenges.Contains("NoGangbangersB"))
            {
                agentName = "GangbangerB";
            }
            else if (gc.challenges.Contains("NoGangbangersB") && !gc.challenges.Contains("NoGangbangers"))
            {
                agentName = "Gangbanger";
            }
            else if (gc.challenges.Contains("NoGangbangers") && gc.challenges.Contains("NoGangbangersB"))
            {
                agentName = gc.Choose("Hobo", "DrugDealer", "Thief");
            }
        }

        // Runs after the gang challenges, so a DrugDealer chosen there is counted too. With two or
        // more non-player DrugDealers already present, an unowned one outside a DrugDen becomes a
        // Hobo; for example, a third dealer in a street chunk spawns as Hobo.
        if (agentName == "DrugDealer")
        {
            int drugDealer = 0;
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                if (gc.agentList[i].agentName == "DrugDealer" && gc.agentList[i].isPlayer == 0)
                {
                    drugDealer++;
                }
            }
            if (drugDealer >= 2)
            {
                if (this.ownerID == 0)
                {
                    //no more drugdealers! Except those in DrugDen
                    if (chunk.description != "DrugDen")
                        agentName = "Hobo";
                }
            }
        }

        // Guard becomes Guard2 from endless level 10, or from level 7 under QuickGame.
        if ((!gc.challenges.Contains("QuickGame") && gc.sessionDataBig.curLevelEndless > 9) || (gc.challenges.Contains("QuickGame") && gc.sessionDataBig.curLevelEndless > 6))
        {
            if (agentName == "Guard")
            {
                agentName = "Guard2";
            }
        }

        // z is flattened to 0 for the agent's position.
        Vector3 agentPos = new Vector3(transform.position.x, transform.position.y, 0);
        GameObject obj = null;
        bool isChild = false; //no longer using child... assuming nothing bad will happen
        if (this.gc.agentPools)
        {
            obj = gc.poolsScene.SpawnAgent(agentName, agentPos);
        }
        else
        {
            obj = Instantiate(loadLevel.agentPrefab, agentPos, Quaternion.Euler(0, 0, 0));
        }

        Agent agt = obj.GetComponent<Agent>();
        // The UID suffix keeps agents with the same agentName apart in the hierarchy.
        obj.name = agentName + " (" + agt.UID + ")";
        agt.agentName = agentName;
        agt.objectName = agentName;
        agt.mult_NotPlayer = false;

        // ownedByID is used only when no ownerID was given.
        if (this.ownedByID != 0 && this.ownerID == 0)
        {
            agt.ownerID = this.ownedByID;
        }
        else
        {
            agt.ownerID = this.ownerID;
        }

        agt.SetDefaultGoal(this.defaultGoal);
        agt.patrolNum = this.patrolNum;
        agt.startingChunk = this.startingChunk;
        agt.curChunk = this.startingChunk;
        agt.startingChunkReal = chunk;
        // hasStartingChunkReal mirrors whether the chunk lookup found a chunk.
        if (agt.startingChunkReal != null)
        {
            agt.hasStartingChunkReal = true;
        }
        agt.startingChunkRealDescription = chunk.description;
        agt.startingSector = chunk.sector;
        agt.chunkFunctionType = chunk.functionType;
        agt.startingPosition = this.transform.position;
        agt.scenarioChoice = this.scenarioChoice;
        agt.extraVar = this.extraVar;
        agt.oma.modProtectsProperty = this.protectsProperty;

        agt.important = this.important;
        agt.spawnedInChunk = true; //no children
        agt.SetTraversable("Normal");

        // Scaled-down games shrink agents to 0.66 on x and y.
        if (gc.scaledDown == true)
        {
            agt.tr.localScale = new Vector3(0.66f, 0.66f, 1);
        }

        int startingAngle = 0;
        string randomStartingDir = "";
        if (direction == "")
        {
            // A derived direction comes from the placed map itself, so skipRotations is set here
            // and the chunk flips and rotation below are not applied to it. This also leaves the
            // field true on the spawner.
            skipRotations = true;
            int wallX;
            int wallY;
            // Only the upper bounds are checked here. An agent past them is removed along with the
            // placeholder.
            tilemapWalls.GetTileAtPosition(new Vector2(agt.transform.position.x, agt.transform.position.y), out wallX, out wallY);
            if (wallX > tilemapWalls.NumColumns - 1 || wallY > tilemapWalls.NumRows - 1)
            {
                Debug.LogError(agt + " out of bounds in " + agt.startingChunkReal);
                this.spawned = true;
                Debug.LogError("DESTROY2");
                Destroy(this.gameObject);
                agt.DestroyMe();
                return;
            }

            // A side counts as open when the next two tiles that way have wallMaterial 0. Letters
            // are appended in N, S, E, W order; for example, open north and east gives "NE".
            if (tileInfo.tileArray[wallX, wallY + 1].wallMaterial == 0 && tileInfo.tileArray[wallX, wallY + 2].wallMaterial == 0)
            {
                direction += "N";
            }
            if (tileInfo.tileArray[wallX, wallY - 1].wallMaterial == 0 && tileInfo.tileArray[wallX, wallY - 2].wallMaterial == 0)
            {
                direction += "S";
            }
            if (tileInfo.tileArray[wallX + 1, wallY].wallMaterial == 0 && tileInfo.tileArray[wallX + 2, wallY].wallMaterial == 0)
            {
                direction += "E";
            }
            if (tileInfo.tileArray[wallX - 1, wallY].wallMaterial == 0 && tileInfo.tileArray[wallX - 2, wallY].wallMaterial == 0)
            {
                direction += "W";
            }

            // If no side has two open tiles, a single open neighbouring tile is enough.
            if(direction == "")
            {
                if (tileInfo.tileArray[wallX, wallY + 1].wallMaterial == 0)
                {
                    direction += "N";
                }
                if (tileInfo.tileArray[wallX, wallY - 1].wallMaterial == 0)
                {
                    direction += "S";
                }
                if (tileInfo.tileArray[wallX + 1, wallY].wallMaterial == 0)
                {
                    direction += "E";
                }
                if (tileInfo.tileArray[wallX - 1, wallY].wallMaterial == 0)
                {
                    direction += "W";
                }
            }
        }

        // Picks one letter at random from those named. "NSEW", "", and any string not listed as a
        // case fall to the default and pick from all four.
        switch (direction)
        {
            case "N":
                randomStartingDir = "N";
                break;
            case "S":
                randomStartingDir = "S";
                break;
            case "E":
                randomStartingDir = "E";
                break;
            case "W":
                randomStartingDir = "W";
                break;
            case "NSE":
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        randomStartingDir = "N";
                        break;
                    case 1:
                        randomStartingDir = "S";
                        break;
                    case 2:
                        randomStartingDir = "E";
                        break;
                    default:
                        randomStartingDir = "N";
                        break;
                }
                break;
            case "NSW":
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        randomStartingDir = "N";
                        break;
                    case 1:
                        randomStartingDir = "S";
                        break;
                    case 2:
                        randomStartingDir = "W";
                        break;
                    default:
                        randomStartingDir = "N";
                        break;
                }
                break;
            case "NEW":
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        randomStartingDir = "N";
                        break;
                    case 1:
                        randomStartingDir = "E";
                        break;
                    case 2:
                        randomStartingDir = "W";
                        break;
                    default:
                        randomStartingDir = "N";
                        break;
                }
                break;
            case "SEW":
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        randomStartingDir = "S";
                        break;
                    case 1:
                        randomStartingDir = "E";
                        break;
                    case 2:
                        randomStartingDir = "W";
                        break;
                    default:
                        randomStartingDir = "S";
                        break;
                }
                break;
            case "NE":
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        randomStartingDir = "N";
                        break;
                    case 1:
                        randomStartingDir = "E";
                        break;
                    default:
                        randomStartingDir = "N";
                        break;
                }
                break;
            case "NW":
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        randomStartingDir = "N";
                        break;
                    case 1:
                        randomStartingDir = "W";
                        break;
                    default:
                        randomStartingDir = "N";
                        break;
                }
                break;
            case "SE":
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        randomStartingDir = "S";
                        break;
                    case 1:
                        randomStartingDir = "E";
                        break;
                    default:
                        randomStartingDir = "S";
                        break;
                }
                break;
            case "SW":
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        randomStartingDir = "S";
                        break;
                    case 1:
                        randomStartingDir = "W";
                        break;
                    default:
                        randomStartingDir = "S";
                        break;
                }
                break;
            case "NS":
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        randomStartingDir = "N";
                        break;
                    case 1:
                        randomStartingDir = "S";
                        break;
                    default:
                        randomStartingDir = "N";
                        break;
                }
                break;
            case "EW":
                switch (UnityEngine.Random.Range(0, 2))
                {
                    case 0:
                        randomStartingDir = "E";
                        break;
                    case 1:
                        randomStartingDir = "W";
                        break;
                    default:
                        randomStartingDir = "E";
                        break;
                }
                break;
            default:
                switch (UnityEngine.Random.Range(0, 4))
                {
                    case 0:
                        randomStartingDir = "N";
                        break;
                    case 1:
                        randomStartingDir = "S";
                        break;
                    case 2:
                        randomStartingDir = "E";
                        break;
                    case 3:
                        randomStartingDir = "W";
                        break;
                    default:
                        randomStartingDir = "N";
                        break;
                }
                break;
        }

        // Flips are applied in order X, then Y, then rotation: X swaps E and W, Y swaps N and S,
        // and rotation maps N to W, S to E, E to N and W to S. For example, N in a Y-reversed,
        // rotated chunk becomes S and then E.
        if (chunk.chunkDirX == "Reverse")
        {
            if (!this.skipRotations)
            {
                switch (randomStartingDir)
                {
                    case "N":
                        randomStartingDir = "N";
                        break;
                    case "S":
                        randomStartingDir = "S";
                        break;
                    case "E":
                        randomStartingDir = "W";
                        break;
                    case "W":
                        randomStartingDir = "E";
                        break;
                }
            }
        }
        if (chunk.chunkDirY == "Reverse")
        {
            if (!this.skipRotations)
            {
                switch (randomStartingDir)
                {
                    case "N":
                        randomStartingDir = "S";
                        break;
                    case "S":
                        randomStartingDir = "N";
                        break;
                    case "E":
                        randomStartingDir = "E";
                        break;
                    case "W":
                        randomStartingDir = "W";
                        break;
                }
            }
        }
        if (chunk.chunkRotate == 1)
        {
            if (!this.skipRotations)
            {
                switch (randomStartingDir)
                {
                    case "N":
                        randomStartingDir = "W";
                        break;
                    case "S":
                        randomStartingDir = "E";
                        break;
                    case "E":
                        randomStartingDir = "N";
                        break;
                    case "W":
                        randomStartingDir = "S";
                        break;
                }
            }
        }

        // Angles: E is 0, N is 90, W is 180 and S is 270. An unmatched letter leaves the angle at
        // 0.
        switch (randomStartingDir)
        {
            case "N":
                startingAngle = 90;
                break;
            case "S":
                startingAngle = 270;
                break;
            case "E":
                startingAngle = 0;
                break;
            case "W":
                startingAngle = 180;
                break;
        }

        agt.startingDir = randomStartingDir;
        agt.transform.GetComponent<Movement>().RotateToAngleTransform(startingAngle);
        agt.startingAngle = startingAngle;

        // Relations with players 2 to 4 are set to 4 unless already set. Outside HomeBase the
        // agent is then registered with NetworkServer, using the pool's agentAssetId when pooling
        // is enabled.
        if (this.gc.multiplayerMode)
        {
            if (!agt.objectMult.didSetRelPlayer2)
            {
                agt.objectMult.SetRelPlayer(2, 4);
            }
            if (!agt.objectMult.didSetRelPlayer3)
            {
                agt.objectMult.SetRelPlayer(3, 4);
            }
            if (!agt.objectMult.didSetRelPlayer4)
            {
                agt.objectMult.SetRelPlayer(4, 4);
            }

            if (this.gc.levelType != "HomeBase")
            {
                if (this.gc.agentPools)
                {
                    NetworkServer.Spawn(obj, gc.poolsScene.agentAssetId);
                }
                else
                {
                    NetworkServer.Spawn(obj);
                }
            }
        }

        this.spawned = true;


        // An agent whose recyclingAgent flag is set has it cleared, and RecycleStart is called
        // after all the settings above are applied.
        if (agt.recyclingAgent == true)
        {
            agt.recyclingAgent = false;
            agt.RecycleStart();
        }

        // DetermineSpawnType also destroys the placeholder after calling spawn.
        Destroy(this.gameObject);
    }
}
