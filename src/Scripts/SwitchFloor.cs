/*
 * Sets up a floor pressure plate. During level setup the server measures how many tiles lie to the
 * nearest wall in each direction and picks the shorter axis. It then picks a trap type by level
 * theme, slides the plate a random number of tiles toward one end, and spawns traps at the other
 * end, or trap doors beside the plate. Each trap stores this plate's net ID in trapSwitch. When an
 * agent or object lands on the plate, it switches on once, opens its pathfinding tag and fires the
 * linked traps. The server fires them from myTraps, while clients find them through trapSwitch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SwitchFloor : ObjectReal
{
    /// <summary>
    /// moveNS is true when the plate slides along the north-south axis. Each step count is the
    /// number of 0.64-unit tiles walked out before reaching a wall tile, the wall tile included.
    /// </summary>
    public bool moveNS;
    public int stepCountN;
    public int stepCountS;
    public int stepCountE;
    public int stepCountW;
    /// <summary>
    /// Filled by SpawnTrap on the host that ran FindPos; on revert it is replaced by a fresh list.
    /// </summary>
    public List<ObjectReal> myTraps = new List<ObjectReal>();

    public bool switchOn {
        get { return ora.bool1; }
        set { ora.bool1 = value; }
    }

    public void SetVars()
    {
        OnFloor = true;
        interactable = false;
        fireProof = true;
        bulletsCanPass = true;
        meleeCanPass = true;
        noInterest = true;
        noLight = true;
        collidersDontDisappear = true;
        damageAccumulates = false;
        noShadow = true;
        // These coroutines are stopped by StopAllCoroutines in RevertAllVars and started again
        // when RecycleAwake calls SetVars.
        StartCoroutine(FindTraps());
        alwaysVisibleRogueVision = true;
        if(gc.levelType == "Tutorial")
            spawnChanceSpecial = false;
        else
            spawnChanceSpecial = true;
        StartCoroutine(WaitForLoadCompleteEarly());
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        switchOn = false;    
        moveNS = false;
        stepCountN = 0;
        stepCountS = 0;
        stepCountE = 0;
        stepCountW = 0;
        // Cleared on revert; Start records the position again before FindPos moves the plate.
        originalPosition = Vector3.zero;
        myTraps = new List<ObjectReal>();
        SetObjectSprite("SwitchFloor");
        StopAllCoroutines();
    }

    protected override void Awake()
    {
        base.Awake();
        SetVars();
        // The PathingHelper child carries the GraphUpdateScene used to tag the plate's area in the
        // pathfinding graph.
        pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
        pathingHelper.RecycleAwake();
    }

    private IEnumerator WaitForLoadCompleteEarly()
    {
        while (!gc.loadCompleteEarly)
        {
            yield return null;
        }
        // Once early loading is done, the server tags the area as 3. SwitchOn later resets the tag
        // to 0.
        if (gc.serverPlayer)
        {
            pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 3;
            pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
        }
    }

    protected override void Start()
    {
        base.Start();
        // Recorded before FindPos moves the plate, because SpawnTrap measures non-trap-door
        // positions from this point.
        originalPosition = tr.position;
        if(gc.serverPlayer)
            StartCoroutine(FindPosLate());

        objectCollider.offset = new Vector2(0, 0.2f);
        objectCollider.size = new Vector2(0.4f, 0.16f);
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        if (noMoreObjectActions == false)
        {
            switch (myAction)
            {
                case "SwitchOn":
                    SwitchOn(causerAgent);
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    private IEnumerator FindPosLate()
    {
        while (!gc.loadLevel.startedSetupMore)
            yield return null;
        FindPos();
    }

    public void FindPos()
    {
        // Each scan walks outward one tile at a time until GetTileData reports a non-zero
        // wallMaterial, stopping after at most 100 steps. For example, a wall three tiles to the
        // east gives stepCountE = 3.
        bool endHit = false;
        // Seeded the same way as the switches, so the same level gives the same plate layout.
        UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
        while (endHit == false && stepCountE < 100)
        {
            stepCountE += 1;
            Vector2 ePos = Vector2.zero;
            ePos = new Vector2(tr.position.x + stepCountE * 0.64f, tr.position.y);
            if (gc.tileInfo.GetTileData(new Vector2(ePos.x, ePos.y)).wallMaterial != 0)
            {
                endHit = true;
            }
        }
        endHit = false;
        while (endHit == false && stepCountW < 100)
        {
            stepCountW += 1;
            Vector2 wPos = Vector2.zero;
            wPos = new Vector2(tr.position.x - stepCountW * 0.64f, tr.position.y);
            if (gc.tileInfo.GetTileData(new Vector2(wPos.x, wPos.y)).wallMaterial != 0)
            {
                endHit = true;
            }
        }
        endHit = false;
        while (endHit == false && stepCountN < 100)
        {
            stepCountN += 1;
            Vector2 nPos2 = Vector2.zero;
            // The north probe is offset by an extra 0.08 in y; the other three probes are not.
            nPos2 = new Vector2(tr.position.x, tr.position.y + stepCountN * 0.64f + 0.08f);
            if (gc.tileInfo.GetTileData(new Vector2(nPos2.x, nPos2.y)).wallMaterial != 0)
            {
                endHit = true;
            }
        }
        endHit = false;
        while (endHit == false && stepCountS < 100)
        {
            stepCountS += 1;
            Vector2 sPos = Vector2.zero;
            sPos = new Vector2(tr.position.x, tr.position.y - stepCountS * 0.64f);
            if (gc.tileInfo.GetTileData(new Vector2(sPos.x, sPos.y)).wallMaterial != 0)
            {
                endHit = true;
            }
        }
        // The shorter total span wins, and ties go to north-south. For example, N=2 and S=3 (total
        // 5) against E=4 and W=6 (total 10) sets moveNS.
        if (stepCountN + stepCountS <= stepCountE + stepCountW)
            moveNS = true;
        else
            moveNS = false;

        string trapType;

        if (gc.levelTheme == 1)
        {
            if (moveNS)
            {
                // In level theme 1, a span of four tiles or fewer always gets a Crusher; longer
                // spans choose between Crusher and SawBlade.
                if (stepCountN + stepCountS <= 4)
                    trapType = "Crusher";
                else
                    trapType = gc.Choose("Crusher", "SawBlade");
            }
            else
            {
                if (stepCountE + stepCountW <= 4)
                    trapType = "Crusher";
                else
                    trapType = gc.Choose("Crusher", "SawBlade");
            }
        }
        else
        {
            if (moveNS)
                trapType = gc.Choose("Crusher", "DartTrap", "TrapDoor");
            else
                trapType = gc.Choose("Crusher", "DartTrap", "TrapDoor");
        }

        if (moveNS)
        {
            // Random.Range on ints excludes the upper bound, so with stepCountN = 3 the plate
            // moves 0, 1 or 2 tiles north and never onto the wall tile. Crushers and DartTraps on
            // this axis always put the plate north and the trap at the south end.
            if (gc.percentChance(50) || trapType == "Crusher" || trapType == "DartTrap")
            {
                tr.position = new Vector3(tr.position.x, tr.position.y + UnityEngine.Random.Range(0, stepCountN) * 0.64f, tr.position.z);
                SpawnTrap("S", trapType);
            }
            else
            {
                tr.position = new Vector3(tr.position.x, tr.position.y - UnityEngine.Random.Range(0, stepCountS) * 0.64f, tr.position.z);
                SpawnTrap("N", trapType);
            }
        }
        else
        {
            if (gc.percentChance(50))
            {
                tr.position = new Vector3(tr.position.x + UnityEngine.Random.Range(0, stepCountE) * 0.64f, tr.position.y, tr.position.z);
                SpawnTrap("W", trapType);
            }
            else
            {
                tr.position = new Vector3(tr.position.x - UnityEngine.Random.Range(0, stepCountW) * 0.64f, tr.position.y, tr.position.z);
                SpawnTrap("E", trapType);
            }
        }
        // In theme 1, and for Crushers in theme 2, the plate calls RemoveMe after its traps are
        // spawned.
        if(gc.levelTheme == 1 || (gc.levelTheme == 2 && trapType == "Crusher"))
            RemoveMe();
    }

    public void SpawnTrap(string myDir, string trapType)
    {
        int spawnNum = 1;
        Vector3 trapPos = Vector3.zero;
        Vector3 trapPos2 = Vector3.zero;
        // Trap doors come in pairs, placed two tiles (1.28 units) to each side of the plate's
        // moved position, across the plate's axis.
        if (trapType == "TrapDoor")
        {
            spawnNum = 2;
            if(myDir == "N" || myDir == "S")
            {
                trapPos = new Vector3(tr.position.x + 1.28f, tr.position.y, tr.position.z);
                trapPos2 = new Vector3(tr.position.x - 1.28f, tr.position.y, tr.position.z);
            }
            else if(myDir == "E" || myDir == "W")
            {
                trapPos = new Vector3(tr.position.x, tr.position.y + 1.28f, tr.position.z);
                trapPos2 = new Vector3(tr.position.x, tr.position.y - 1.28f, tr.position.z);
            }
        }
        else
        {
            switch (myDir)
            {
                case "N":
                    // Non-trap-door traps go on the last open tile before the wall, measured from
                    // originalPosition. For example, stepCountE = 4 places the trap 3 × 0.64 =
                    // 1.92 units east. The south case is pulled 0.16 back toward the plate.
                    trapPos = new Vector3(originalPosition.x, originalPosition.y + (stepCountN - 1) * 0.64f, originalPosition.z);
                    break;
                case "S":
                    trapPos = new Vector3(originalPosition.x, originalPosition.y - ((stepCountS - 1) * 0.64f - 0.16f), originalPosition.z);
                    break;
                case "E":
                    trapPos = new Vector3(originalPosition.x + (stepCountE - 1) * 0.64f, originalPosition.y, originalPosition.z);
                    break;
                case "W":
                    trapPos = new Vector3(originalPosition.x - (stepCountW - 1) * 0.64f, originalPosition.y, originalPosition.z);
                    break;
            }
        }

        for (int spawnNum2 = 0; spawnNum2 < spawnNum; spawnNum2++)
        {
            Vector3 trapPos3 = trapPos;
            if (spawnNum2 == 1)
                trapPos3 = trapPos2;

            // The object comes from the pool when pooling is on and is instantiated otherwise.
            // Either way, it then receives this plate's owner, chunk and extraVar.
            GameObject prefabSpawn = gr.objectPrefabDic[trapType]; //Find the base prefab (the prefab containing default variables)
            GameObject objectRealSpawn = null;
            if (gc.objectPools)
                objectRealSpawn = gc.poolsScene.SpawnObjectReal(trapType, prefabSpawn, trapPos3);
            else
                objectRealSpawn = Instantiate(prefabSpawn, trapPos3, Quaternion.Euler(0, 0, 0));
                ObjectReal ora = objectRealSpawn.GetComponent<ObjectReal>();
                objectRealSpawn.name = trapType + " (" + ora.UID + ")";
                ora.objectName = trapType;
                ora.owner = owner;
                ora.startingChunk = startingChunk;
                ora.startingPosition = ora.transform.position;
                objectRealSpawn.transform.parent = gc.objectRealsNest.transform;
                ora.extraVar = extraVar;
                if (trapType == "TrapDoor")
                {
                    ora.direction = myDir;
                    ora.GetComponent<TrapDoor>().switchFloor = this;
                }

                myTraps.Add(ora);
            
            //Add to switch lists
            ora.trapSwitch = objectNetID;
            // Depth follows height: z = -2 + y / 1000, so y = 10 gives z = -1.99.
            Vector3 newZ = new Vector3(ora.transform.position.x, ora.transform.position.y, -2 + ora.transform.position.y * 100f / 100000f);
            ora.transform.position = newZ;

            // Each trap faces away from the wall end it sits at, toward the plate. For trap doors
            // this replaces the direction set above.
            if (myDir == "N")
                ora.direction = "S";
            else if (myDir == "S")
                ora.direction = "N";
            else if (myDir == "E")
                ora.direction = "W";
            else if (myDir == "W")
                ora.direction = "E";

            // Marks both the trap's tile and the tile next to it. A trap facing W marks x+1, E
            // marks x-1, S marks y+1 and N marks y-1.
            if (ora.attachedToWall) {
                TileData td = gc.tileInfo.GetTileData(ora.tr.position);
                gc.tileInfo.tileArray[td.posX, td.posY].isNearAttachedObject = true;
                //The object will extend from the wall, begging the question: if there are two attached objects on top of each other, does one of them have an invisible blocker?
                //The answer for now is to just mark both tiles, but this would fail for multiple attached objects in the same space, so it would be better to make extensions clickable as well
                if (ora.direction == "W") {
                    gc.tileInfo.tileArray[td.posX +1, td.posY].isNearAttachedObject = true;
                } else if (ora.direction == "E") {
                    gc.tileInfo.tileArray[td.posX -1, td.posY].isNearAttachedObject = true; 
                } else if (ora.direction == "S") {
                    gc.tileInfo.tileArray[td.posX, td.posY +1].isNearAttachedObject = true; 
                } else if (ora.direction == "N") {
                    gc.tileInfo.tileArray[td.posX, td.posY -1].isNearAttachedObject = true; 
                }
            }

            if (gc.multiplayerMode && gc.serverPlayer)
            {
                // Pooled objects are spawned on the network with their prefab's assetId.
                if (gc.objectPools)
                    NetworkServer.Spawn(ora.gameObject, ora.gameObject.GetComponent<NetworkIdentity>().assetId);
                else
                    NetworkServer.Spawn(ora.gameObject);
            }
        }
    }

    public void SwitchOn(Agent myAgent)
    {
        // Runs only once per activation. It resets the pathfinding tag from 3 to 0, shows the
        // pressed sprite, and plays the sound credited to the agent's net ID, or to Invalid when
        // no agent is given.
        if (switchOn == false)
        {
            switchOn = true;
            pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 0;
            pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
            SetObjectSprite("SwitchFloorOn");

            UnityEngine.Networking.NetworkInstanceId causedBy = UnityEngine.Networking.NetworkInstanceId.Invalid;
            if (myAgent != null)
                causedBy = myAgent.objectNetID;
            gc.audioHandler.Play(this, "FloorTrap", causedBy);
        }
    }

    public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideStay(collidingObject, isTrigger);
        // An agent landing on the plate while already overlapping it counts as a fresh step.
        if (collidingObject.isAgent && collidingObject.playfieldObjectAgent.justLandedFrame)
            ObjectCollide(collidingObject, isTrigger);
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        if (switchOn == false)
        {
            // Any non-agent object also springs the traps, with no agent credited.
            if (collidingObject.playfieldObjectType == "Agent")
            {
                OperateCreatedTraps((Agent)collidingObject);
            }
            else
            {
                OperateCreatedTraps(null);
            }
        }
    }

    public void OperateCreatedTraps(Agent myAgent)
    {
        // An agent forwards "SwitchOn" to the other peers through objectMult; the plate then
        // switches on locally.
        if (myAgent != null)
            myAgent.objectMult.ObjectAction(objectNetID, "SwitchOn");
        SwitchOn(myAgent);
        // The server fires its own myTraps, skipping inactive objects. If a trap throws, the error
        // is logged and the loop moves on. Clients have no myTraps list, so they scan
        // objectRealList for traps whose trapSwitch matches this plate.
        if (gc.serverPlayer)
        {
            for (int i = 0; i < myTraps.Count; i++)
            {
                try
                {
                    if (myTraps[i].gameObject.activeSelf)
                        myTraps[i].Trap(myAgent);
                }
                catch
                {
                    Debug.LogError("OperateCreatedTraps Error (missing GameObject): " + myTraps[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                if (gc.objectRealList[i].trapSwitch == this.objectNetID)
                {
                    gc.objectRealList[i].Trap(myAgent);
                }
            }
        }
    }
}
