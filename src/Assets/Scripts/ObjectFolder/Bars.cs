/*
 * Builds bar walls from separate pieces. After level setup reaches startedSetupMore4, each piece
 * marks its tile as bars and removes itself if another Bars already overlaps its spot. A surviving
 * piece then picks a vertical or flat shape from neighbouring bars, walls and its own direction.
 * It links the first agent within 0.74 units as its counter agent and stores that agent's network
 * id in a synced slot, so clients can look the agent up once it spawns. Interacting with the bars
 * forwards the interaction to that agent if it is close enough. Destroying a piece clears its
 * tile's wall material, breaks nearby doors and windows, and frees matching locked prison doors.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class Bars : ObjectReal
{
    public Bars()
    {
    }

    /// <summary>
    /// Stored in the shared ora object's first network id slot; the setter writes through
    /// NetworknetworkInstanceId1 while the getter reads networkInstanceId1.
    /// </summary>
    public NetworkInstanceId counterAgentID
    {
        get
        {
            return this.ora.networkInstanceId1;
        } 
        set
        {
            this.ora.NetworknetworkInstanceId1 = value;
        }
    }

    public void SetVars()
    {
        this.colliderSize = "Wide";
        this.noLight = true;
        this.interactable = false;
        this.bulletsCanPass = true;
        this.damageAccumulates = false;
        // DamagedObject destroys a piece as soon as a single hit reaches 30, so a 29 hit leaves it
        // standing.
        this.damageThreshold = 30;
        this.cantMakeFollowersAttack = true;
        this.fireProof = true;
        this.collidersDontDisappear = true;
        this.customShadow = true;
        this.mouseable = false;
        this.simpleObject = true;
        this.objectWall = true;
        this.noStrikesIfDestroyed = true;
        this.alwaysVisibleRogueVision = true;
        this.customShadowLate = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Invalid marks "no linked agent", which StartLate tests before a client starts waiting
        // for a spawn.
        this.counterAgentID = NetworkInstanceId.Invalid;
    }

    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
    }

    protected override void Start()
    {
        base.Start();
        base.StartCoroutine(this.StartLate());
    }

    private IEnumerator StartLate()
    {
        // Polls every frame until the level loader sets startedSetupMore4; everything after runs
        // once.
        while (!this.gc.loadLevel.startedSetupMore4)
        {
            yield return null;
        }
        TileData tileData = this.gc.tileInfo.GetTileData(this.tr.position);
        tileData.wallSide = wallSideType.Bars;
        int x;
        int y;
        // wallMaterial is written through the wall tilemap's grid indices, while wallSide went
        // through GetTileData; DestroyMe later clears wallMaterial through GetTileData.
        this.gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out x, out y);
        this.gc.tileInfo.tileArray[x, y].wallMaterial = wallMaterialType.Bars;
        GameObject gameObject = this.gc.tileInfo.IsOverlappingObject(this.tr.position, "ObjectReal", "Bars");
        bool flag = false;
        // A different Bars object already at this spot makes this one remove itself and skip
        // shaping, shadow handling and agent linking.
        if (gameObject != null && gameObject != base.gameObject)
        {
            flag = true;
            this.RemoveMe();
        }
        if (!flag)
        {
            // Pieces facing E or W keep their shadow; any other direction starts a check that
            // drops the shadow if the tile below is a hole.
            if (this.direction != "E" && this.direction != "W")
            {
                this.StartCoroutine(this.RemoveShadowNearHole());
            }
            // The first matching rule wins. Bars above or below give the vertical shape (NS
            // sprite, 0.24 by 0.64 collider, moved up 0.24). Otherwise bars left or right give the
            // flat 0.64 by 0.2 collider. Otherwise a wall above or below, or an E or W direction,
            // gives the vertical shape, and anything else gives the flat one. Example: a piece
            // facing N with bars only to its east gets the flat collider.
            if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Bars") != null || this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Bars") != null)
            {
                this.SetObjectSprite("BarsNS20");
                this.objectCollider.offset = new Vector2(0f, 0f);
                this.objectCollider.size = new Vector2(0.24f, 0.64f);
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.24f, base.transform.position.z);
            }
            else if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Bars") != null || this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Bars") != null)
            {
                this.objectCollider.size = new Vector2(0.64f, 0.2f);
                this.objectCollider.offset = new Vector2(0f, 0.02f);
            }
            else if (this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "Wall") != null || this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "Wall") != null)
            {
                this.SetObjectSprite("BarsNS20");
                this.objectCollider.offset = new Vector2(0f, 0f);
                this.objectCollider.size = new Vector2(0.24f, 0.64f);
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.24f, base.transform.position.z);
            }
            else if (this.direction == "E" || this.direction == "W")
            {
                this.SetObjectSprite("BarsNS20");
                this.objectCollider.offset = new Vector2(0f, 0f);
                this.objectCollider.size = new Vector2(0.24f, 0.64f);
                base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.24f, base.transform.position.z);
            }
            else
            {
                this.objectCollider.size = new Vector2(0.64f, 0.2f);
                this.objectCollider.offset = new Vector2(0f, 0.02f);
            }
            // The final shape is recorded as the starting collider values.
            this.startingBoxColliderOffset = this.objectCollider.offset;
            this.startingBoxColliderSize = this.objectCollider.size;
            this.counterAgent = null;
            // Takes the first agent in agentList closer than 0.74 and stops searching; if none is
            // in range, counterAgent stays null.
            for (int i = 0; i < this.gc.agentList.Count; i++)
            {
                Agent agent = this.gc.agentList[i];
                if (Vector2.Distance(this.tr.position, agent.tr.position) < 0.74f)
                {
                    this.counterAgent = agent;
                    this.counterAgentID = agent.GetComponent<NetworkIdentity>().netId;
                    break;
                }
            }
            // A client with a valid id may not have that agent's object yet, so a coroutine
            // resolves it from the id later.
            if (!this.gc.serverPlayer && this.counterAgentID != NetworkInstanceId.Invalid)
            {
                this.StartCoroutine(this.WaitForCounterAgentSpawn());
            }
            this.AdjustZ();
        }
        yield break;
    }

    private IEnumerator RemoveShadowNearHole()
    {
        while (!this.gc.loadComplete)
        {
            yield return null;
        }
        if (this.gc.tileInfo.GetTileData(new Vector3(this.tr.position.x, this.tr.position.y - 0.64f, 0f)).hole && this.objectShadowCustom != null)
        {
            UnityEngine.Object.Destroy(this.objectShadowCustom.gameObject);
        }
        yield break;
    }

    /// <summary>
    /// Looks the id up every 0.1 seconds with ClientScene.FindLocalObject. After a hit it still
    /// waits one more interval before ending, and it keeps polling if the object never appears.
    /// </summary>
    private IEnumerator WaitForCounterAgentSpawn()
    {
        bool counterAgentSpawned = false;
        for (; ; )
        {
            GameObject counterAgentGo = ClientScene.FindLocalObject(this.counterAgentID);
            if (counterAgentGo != null)
            {
                this.counterAgent = counterAgentGo.GetComponent<Agent>();
                counterAgentSpawned = true;
            }
            yield return new WaitForSeconds(0.1f);
            if (counterAgentSpawned)
            {
                break;
            }
        }
        yield break;
    }

    /// <summary>
    /// StopInteraction on the bars runs on every path. The interaction is forwarded only when the
    /// counter agent is still within 0.84 units (a little beyond the 0.74 link radius) and
    /// CanInteractWithAgent allows it. In that case the interacting agent's helper targets the
    /// counter agent's sprite and is flagged as a far, counter, client interaction.
    /// </summary>
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if (this.counterAgent != null)
        {
            if (Vector2.Distance(this.tr.position, this.counterAgent.tr.position) < 0.84f)
            {
                this.StopInteraction();
                Agent agent2 = this.counterAgent;
                if (agent.interactionHelper.CanInteractWithAgent(agent2))
                {
                    agent.interactionHelper.interactionObject = agent2.objectSprite.gameObject;
                    agent.interactionHelper.interactingFar = true;
                    agent.interactionHelper.interactingCounter = true;
                    agent.interactionHelper.clientInteracting = true;
                    agent2.Interact(agent);
                }
            }
            else
            {
                this.StopInteraction();
            }
        }
        else
        {
            this.StopInteraction();
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= this.damageThreshold)
        {
            this.DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        // Tile cleanup, the minimap update and the door and window breakage run before
        // base.DestroyMe; the prison-door pass runs after it.
        TileData tileData = this.gc.tileInfo.GetTileData(this.tr.position);
        tileData.wallMaterial = wallMaterialType.None;
        this.gc.minimap.UpdateMiniMapTile(tileData.posX, tileData.posY);
        this.gc.tileInfo.DestroyDoorsWindowsNearWalls(this.tr.position.x, this.tr.position.y, this.lastHitByAgent);
        base.DestroyMe(damagerObject);
        // Looks for locked doors whose prisonDoor equals this piece's prisonObject and whose
        // startingChunk matches. Each such door is marked prisonWallDown. The first time, if its
        // prisonObject is positive, lastHitByAgent is recorded as Door.freerAgent and
        // FreeFromPrison("Wall") runs, so destroying a second piece of the same cell does not free
        // the door again.
        for (int i = 0; i < this.gc.objectRealList.Count; i++)
        {
            ObjectReal objectReal = this.gc.objectRealList[i];
            if (objectReal.objectName == "Door")
            {
                Door door = (Door)objectReal;
                if (door.locked && door.prisonDoor == this.prisonObject && door.startingChunk == this.startingChunk)
                {
                    if (door.prisonObject > 0 && !door.prisonWallDown)
                    {
                        Door.freerAgent = this.lastHitByAgent;
                        door.FreeFromPrison("Wall");
                    }
                    door.prisonWallDown = true;
                }
            }
        }
    }
}
