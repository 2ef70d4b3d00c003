/*
 * Creates explosions, fires, gas clouds, falling bombs and floor items from prefabs, fills in
 * their fields and, when this peer is the multiplayer server, registers most of them with
 * NetworkServer.Spawn. On a non-server peer, fire and gas requests without spawnOnClients are not
 * built locally: they are passed on through the local player's objectMult and null is returned.
 * SpawnFire carries most of the logic: it refuses duplicate or non-flammable targets, ties the
 * fire to its burning object and starting chunk, picks which Danger to raise, and turns
 * firefighter agents hostile toward the fire's object agent. Short coroutines finish visual setup
 * one frame later, and ChangeOilFirePathing applies queued oil-fire pathing changes in one batch
 * guarded by changingOilFirePathing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;

public partial class SpawnerMain : MonoBehaviour {

	/// <summary>
	/// Builds and configures an explosion. SetupExplosion runs only after the type, hit mode,
	/// source agent, net ID and client flags are all assigned. The alien FX hit and the screen
	/// shake fire for every explosion type. hitMultPlayer can only switch mustHitOnServer on; when
	/// it is false the prefab's own value is kept.
	/// </summary>
	public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit, int explosionNetID, bool hitMultPlayer, bool mustSpawnOnClients) {
            
        // The z of -0.8 matches the depth used for fire, gas and bomb spawns in this class. The
        // caller's z is discarded.
        Vector3 spawnroot = new Vector3(explosionPos.x, explosionPos.y, -0.8f);
        
        Explosion newExplosion = ((Explosion)(MonoBehaviour.Instantiate(explosionPrefab, spawnroot, Quaternion.identity)));

        // "Hack" is remapped, so an explosion never keeps that type. For example, "Hack" becomes
        // type "Normal" with noAngerOnHit set, while "Normal" or any other string passes through
        // unchanged and leaves noAngerOnHit at the prefab value.
        if (explosionType == "Hack") {
            explosionType = "Normal";
            ((Explosion)(newExplosion)).noAngerOnHit = true;
        }

        newExplosion.DoEnable();
        newExplosion.explosionType = explosionType;
        newExplosion.immediateHit = immediateHit;

        // Explosions are parented under explosionTransform, and the owning agent is resolved from
        // the source object through FindSourceAgent.
        newExplosion.tr.parent = explosionTransform;
        newExplosion.agent = FindSourceAgent(sourceObject);
        newExplosion.explosionNetID = explosionNetID;
        newExplosion.mustSpawnOnClients = mustSpawnOnClients;

        if (hitMultPlayer) {
            newExplosion.mustHitOnServer = true;
        }

        Debug.Log("SpawnExplosion " + explosionNetID);

        gc.alienFX.ExplosionHit(null);
        gc.ScreenShake(0.5f, 40f, newExplosion.tr.position, null);

        newExplosion.SetupExplosion();

        return newExplosion;

    }
    
    /// <summary>
    /// Burning-object overload. It passes Vector3.zero as the position, but the spawn point comes
    /// from the burning object whenever that object is non-null.
    /// </summary>
    public Fire SpawnFire(PlayfieldObject sourceObject, GameObject burningObject) {
        return SpawnFire(sourceObject, burningObject, Vector3.zero, false, false, -1, false, false);
    }
    
    /// <summary>
    /// Position-only overloads pass true for the noObject flag, so these fires make no noise on
    /// spawn. All of them default to fireNetID -1, spawnOnClients false, and oilFire and neverGoOut
    /// false unless given.
    /// </summary>
    public Fire SpawnFire(PlayfieldObject sourceObject, Vector3 firePos) {
        return SpawnFire(sourceObject, null, firePos, true, false, -1, false, false);
    }

    public Fire SpawnFire(PlayfieldObject sourceObject, Vector3 firePos, bool oilFire) {
        return SpawnFire(sourceObject, null, firePos, true, false, -1, oilFire, false);
    }

    public Fire SpawnFire(PlayfieldObject sourceObject, Vector3 firePos, bool oilFire, bool neverGoOut) {
        return SpawnFire(sourceObject, null, firePos, true, false, -1, oilFire, neverGoOut);
    }
    
    /// <summary>
    /// The fourth argument, named firstCollideNoPos here, is passed straight through as noObject.
    /// </summary>
    public Fire SpawnFire(PlayfieldObject sourceObject, GameObject burningObject, Vector3 firePos, bool firstCollideNoPos) {
        return SpawnFire(sourceObject, burningObject, firePos, firstCollideNoPos, false, -1, false, false);
    }

    public Fire SpawnFire(PlayfieldObject sourceObject, GameObject burningObject, Vector3 firePos, bool noObject, bool spawnOnClients) {
        return SpawnFire(sourceObject, burningObject, firePos, noObject, spawnOnClients, -1, false, false);
    }

    /// <summary>
    /// Main fire spawner. It returns the new Fire, or null when this peer must not build it, the
    /// level is not ready, or any rule below finds a reason not to start a fire here. Each optional
    /// branch fills a field of newFire before NetworkServer.Spawn, so the server registers a fully
    /// configured object.
    /// </summary>
    public Fire SpawnFire(PlayfieldObject sourceObject, GameObject burningObject, Vector3 firePos, bool noObject, bool spawnOnClients, int fireNetID, bool oilFire, bool neverGoOut) {

        // Client path: the request is forwarded only when the resolved source agent is the local
        // player. In every client case the method returns null without creating anything.
        if (!gc.serverPlayer && !spawnOnClients) {
            
            Agent sourceAgent = FindSourceAgent(sourceObject);
            if (sourceAgent != null && sourceAgent.localPlayer) {
                gc.playerAgent.objectMult.SpawnFire(null, sourceAgent, firePos, burningObject, noObject, oilFire, neverGoOut);
            }

            return null;
        }

        // No fires are made while the level is transitioning or before loadLevel.startedSetupMore
        // is set.
        if (gc.levelTransitioning || !gc.loadLevel.startedSetupMore) {
            return null;
        }

        // fireHere collects every reason to skip spawning. Once any check sets it, nothing clears
        // it again. fireHereOwner and fireHereStartingChunk stay -1 unless the target is a wall.
        bool fireHere = false;
        int fireHereOwner = -1;
        int fireHereStartingChunk = -1;

        // Any existing fire at the same position blocks a new one. The position checked is the
        // burning object's position when there is one, otherwise firePos. Positions are compared
        // with Unity's Vector3 equality, so only fires at essentially the same point count.
        for (int i = 0; i < gc.firesList.Count; i++) {
            Fire checkFire = gc.firesList[i];
            if (burningObject != null) {
                if (checkFire.tr.position == burningObject.transform.position) {
                    fireHere = true;
                }
            }
            else {
                if (checkFire.tr.position == firePos) {
                    fireHere = true;
                }
            }
        }

        // A second pass blocks a new fire on an object that already has a fire attached. A null
        // burningObject never matches here.
        foreach (Fire checkFire in gc.firesList) {
            if (checkFire.burningObject == burningObject && burningObject != null) {
                fireHere = true;
            }
        }

        if (burningObject != null) {
            // Walls burn only when their tile's wallMaterial is Wood. The tile's owner and chunkID
            // are recorded either way and later copied to wallOwner and wallStartingChunk.
            if (burningObject.CompareTag("Wall")) {
                TileData tileData = gc.tileInfo.GetTileData(burningObject.transform.position);
                if (tileData.wallMaterial != wallMaterialType.Wood) {
                    fireHere = true;
                }

                fireHereOwner = tileData.owner;
                fireHereStartingChunk = tileData.chunkID;
            }
            else if (burningObject.CompareTag("ObjectReal")) {
                ObjectReal burningObjectReal = burningObject.GetComponent<ObjectReal>();
                if (burningObjectReal.fireProof) {
                    fireHere = true;
                }

                // Objects that can hold fire inside run StartFireInObject, and no Fire is spawned
                // for them. This call happens even if an earlier check had already set fireHere.
                if (burningObjectReal.canStartFireInObject) {
                    fireHere = true;
                    burningObjectReal.StartFireInObject();
                }
            }
        }

        // All creation happens inside this branch. If any check set fireHere, control drops to the
        // final return null.
        if (!fireHere) {
            Vector3 spawnroot = Vector3.zero;
            Fire newFire = null;
            
            // The burning object's position takes priority over firePos. Either way z is forced to
            // -0.8.
            if (burningObject == null) {
                spawnroot = new Vector3(firePos.x, firePos.y, -0.8f);
            }
            else {
                spawnroot = new Vector3(burningObject.transform.position.x, burningObject.transform.position.y, -0.8f);
            }

            newFire = ((Fire)(MonoBehaviour.Instantiate(firePrefab, spawnroot, Quaternion.identity)));
            newFire.DoEnable();
            
            newFire.agent = FindSourceAgent(sourceObject);
            // hasAgent mirrors whether a source agent was found, so later code can test the flag
            // instead of the reference.
            if (newFire.agent != null) {
                newFire.hasAgent = true;
            }
            
            newFire.fireNetID = fireNetID;
            newFire.wallOwner = fireHereOwner;
            newFire.wallStartingChunk = fireHereStartingChunk;
            
            newFire.burningObject = burningObject;
            if (newFire.burningObject != null) {
                newFire.hasBurningObject = true;
                newFire.DetermineBurningObjectType();
                // Only fires on agents and items are parented to their target so they move with
                // it. Fires on walls and ObjectReal objects stay where they were created.
                if (burningObject.CompareTag("Agent") || burningObject.CompareTag("Item")) {
                    newFire.tr.SetParent(burningObject.transform);
                }
            }
            
            newFire.sourceObject = sourceObject;
            
            if (burningObject != null) {
                // For ObjectReal, Item and Agent targets, the target is linked back to the fire.
                // It gets the fire reference and the burnt flag, its onFire state is set when it
                // has an objectMultObject, and its objectNetID is stored as burningObjectID. Item
                // fires also get the itemFire flag and layer 21.
                if (burningObject.CompareTag("ObjectReal") || burningObject.CompareTag("Item") || burningObject.CompareTag("Agent")) {
                    if (burningObject.CompareTag("Item")) {
                        newFire.itemFire = true;
                        newFire.go.layer = 21;
                    }
                    PlayfieldObject burningObjectReal = burningObject.transform.GetComponent<PlayfieldObject>();
                    burningObjectReal.fire = newFire;
                    if (burningObjectReal.objectMultObject != null) {
                        burningObjectReal.ora.onFire = true;
                        if (burningObjectReal.playfieldObjectReal.objectAgent != null) {
                            burningObjectReal.playfieldObjectReal.objectAgent.onFireServer = true;
                        }
                    }
                    burningObjectReal.burnt = true;
                    if (burningObject.CompareTag("Agent")) {
                        burningObject.GetComponent<Agent>().objectSprite.agentColorDirty = true;
                    }
                    newFire.burningObjectID = burningObject.transform.GetComponent<PlayfieldObject>().objectNetID;
                }
            }
            
            // fireInObject and fireInItem decide further down whether this fire gets an object
            // agent of its own.
            bool fireInObject = false;
            bool fireInItem = false;
            if (burningObject != null) {
                if (burningObject.CompareTag("ObjectReal")) {
                    fireInObject = true;
                    ObjectReal br = burningObject.GetComponent<ObjectReal>();
                    newFire.objectReal = br;
                    // If the object has no object agent, one is spawned. If it already has one,
                    // every agent's relation toward it is reset to Neutral with hate 0. This reset
                    // runs before the firefighter loop below, so firefighters end up Hateful while
                    // everyone else stays Neutral.
                    if (newFire.objectReal.objectAgent == null) {
                        newFire.objectReal.SpawnObjectAgent();
                    }
                    else {
                        for (int i = 0; i < gc.agentList.Count; i++) {
                            gc.agentList[i].relationships.SetRel(newFire.objectReal.objectAgent, "Neutral");
                            gc.agentList[i].relationships.SetRelHate(newFire.objectReal.objectAgent, 0);
                        }
                    }
                    //Look for special firefighters
                    for (int i = 0; i < gc.agentList.Count; i++) {
                        // Agents flagged as firefighter are roused only if they can act. gotHose
                        // stays true when no FireExtinguisher with a nonzero count is found, which
                        // sends the check on to the equipped special ability. A qualifying agent
                        // wakes next update and gets Hateful with hate 5 toward the object agent.
                        if (gc.agentList[i].firefighter) {
                            InvItem checkItem = gc.agentList[i].inventory.FindItem("FireExtinguisher");
                            //Go in for a put out
                            bool gotHose = true;
                            if (checkItem != null && checkItem.invItemCount != 0) {
                                gotHose = false;
                                gc.agentList[i].brainUpdate.activeNextUpdate = true;
                                gc.agentList[i].relationships.SetRel(newFire.objectReal.objectAgent, "Hateful");
                                gc.agentList[i].relationships.SetRelHate(newFire.objectReal.objectAgent, 5);
                            }
                            if (gotHose) {
                                //If don't have hose, check special item I guess
                                InvItem checkItemS = gc.agentList[i].inventory.equippedSpecialAbility;
                                if (checkItemS != null && checkItemS.invItemCount != 0) {
                                    gc.agentList[i].brainUpdate.activeNextUpdate = true;
                                    gc.agentList[i].relationships.SetRel(newFire.objectReal.objectAgent, "Hateful");
                                    gc.agentList[i].relationships.SetRelHate(newFire.objectReal.objectAgent, 5);
                                }
                            }
                        }
                    }
                }
                else if (burningObject.CompareTag("Agent")) {
                    // Agent fires are moved 0.1 down in y. The sprite is marked burnt, and the
                    // colour flag, already set above, is set again one frame later.
                    newFire.tr.position = new Vector3(newFire.tr.position.x, newFire.tr.position.y - 0.1f, newFire.tr.position.z);
                    burningObject.GetComponent<Agent>().objectSprite.burnt = true;
                    StartCoroutine(SetAgentColorDirtyLate(burningObject.GetComponent<Agent>()));
                }
                else if (burningObject.CompareTag("Item")) {
                    fireInItem = true;
                }
                else if (burningObject.CompareTag("Wall")) {
                    // Wall fires keep the wall GameObject in burningObjectWallGo.
                    newFire.burningObjectWallGo = burningObject;
                }

            }

            // Fires on the ground, on agents or on walls that are allowed to go out get their own
            // object agent. Oil fires pass spreadOnLevel false. Firefighters are picked here by
            // agentName "Firefighter", not by the firefighter flag used for object fires above.
            // The extinguisher-then-special-ability check is the same.
            if (!fireInObject && !fireInItem && !neverGoOut) {
                bool spreadOnLevel = true;
                if (oilFire) {
                    spreadOnLevel = false;
                }

                newFire.SpawnObjectAgent(spreadOnLevel);

                for (int i = 0; i < gc.agentList.Count; i++) {
                    if (gc.agentList[i].agentName == "Firefighter") {
                        bool gotHose = true;

                        InvItem checkItem = gc.agentList[i].inventory.FindItem("FireExtinguisher");
                        if (checkItem != null && checkItem.invItemCount != 0) {
                            gotHose = false;
                            gc.agentList[i].brainUpdate.activeNextUpdate = true;
                            gc.agentList[i].relationships.SetRel(newFire.objectAgent, "Hateful");
                            gc.agentList[i].relationships.SetRelHate(newFire.objectAgent, 5);
                        }

                        if (gotHose) {
                            InvItem checkItemS = gc.agentList[i].inventory.equippedSpecialAbility;
                            if (checkItemS != null && checkItemS.invItemCount != 0) {
                                gc.agentList[i].brainUpdate.activeNextUpdate = true;
                                gc.agentList[i].relationships.SetRel(newFire.objectAgent, "Hateful");
                                gc.agentList[i].relationships.SetRelHate(newFire.objectAgent, 5);
                            }
                        }
                    }
                }

            }
            
            // Particles start at the source object's position when there is a source, otherwise at
            // firePos. This holds even when a burning object set the fire's own position.
            if (sourceObject != null) {
                newFire.fireParticlesPosition = sourceObject.tr.position;
            }
            else {
                newFire.fireParticlesPosition = firePos;
            }
            
            newFire.SetParticlesAndLight();
            newFire.noObject = noObject;
            
            if (sourceObject != null) {
                newFire.ownCheckWallHelper = sourceObject.tr;
            }
            
            // The starting chunk comes from the tile under the burning object, or under the fire
            // itself, which for agent fires already includes the 0.1 shift.
            TileData tt = null;
            
            if (burningObject != null) {
                tt = gc.tileInfo.GetTileData(burningObject.transform.position);
            }
            else {
                tt = gc.tileInfo.GetTileData(newFire.tr.position);
            }
            
            newFire.startingChunk = tt.chunkID;
            
            // The chunk object is resolved by matching chunkID in loadLevel.levelChunks and falls
            // back to staticChunk. For example, a tile in chunk 7 with no chunk 7 in the list gets
            // staticChunk. hasStartingChunkReal is forced true here but can be cleared again
            // further down.
            if (newFire.startingChunkReal == null) {
                foreach(Chunk c in gc.loadLevel.levelChunks)    {
                    if (c.chunkID == tt.chunkID) {
                        newFire.startingChunkReal = c;
                        newFire.startingChunk = c.chunkID;
                        newFire.hasStartingChunkReal = true;
                    }
                }
            }

            if (newFire.startingChunkReal == null) {
                newFire.startingChunkReal = gc.loadLevel.staticChunk;
            }
            newFire.hasStartingChunkReal = true;

            if (oilFire) {
                newFire.oilFireTime = 2;
            }

            if (neverGoOut) {
                newFire.neverGoOut = true;
            }

            // Danger selection. A ground fire with a source is handled two ways: oil fires mark
            // the pathing graph and may count as inside, other fires get a Major/Normal danger
            // with noFlee unless the source is a FlameGrate, which instead stops spreading. A
            // ground fire without a source only marks the graph. Agent fires get a Major/Normal
            // danger, item fires get none, and every other target counts as inside.
            Danger fireDanger = null;
            bool spawnStartingChunkDanger = false;
            bool álreadyFireInside = false;

            if (burningObject == null) {
                if (sourceObject != null) {
                    if (oilFire) {
                        // Activates the pathing helper, applies graph tag 1 with layer 21 through
                        // GraphUpdateScene.Apply, and flags every agent with pathing 1 to re-path.
                        newFire.pathingHelper.gameObject.SetActive(true);
                        newFire.pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 1;
                        newFire.pathingHelper.go.layer = 21;
                        newFire.pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
                        for (int i = 0; i < gc.agentList.Count; i++) {
                            if (gc.agentList[i].pathing == 1) {
                                gc.agentList[i].pathfindingAI.rePath = true;
                            }
                        }

                        if (gc.tileInfo.IsIndoors(newFire.tr.position)) {
                            álreadyFireInside = true;
                        }
                    }
                    else {
                        if (sourceObject.objectName != "FlameGrate") {
                            // SpawnDanger failures are logged with a numbered message and
                            // otherwise swallowed. The fire still spawns, with fireDanger left
                            // null.
                            try {
                                fireDanger = SpawnDanger(newFire, "Major", "Normal");
                                fireDanger.noFlee = true;
                            }
                            catch {
                                Debug.LogError("Fire SpawnDanger Error 1: " + newFire);
                            }
                        }
                        else {
                            if (sourceObject.objectName == "FlameGrate") {
                                newFire.canSpread = false;
                            }
                        }
                    }
                }
                else {
                    try {
                        newFire.pathingHelper.gameObject.SetActive(true);
                        newFire.pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 1;
                        newFire.pathingHelper.go.layer = 21;
                        newFire.pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
                        for (int i = 0; i < gc.agentList.Count; i++) {
                            if (gc.agentList[i].pathing == 1) {
                                gc.agentList[i].pathfindingAI.rePath = true;
                            }
                        }
                    }
                    catch {
                        Debug.LogError("Fire SpawnDanger Error 2: " + newFire);

                    }
                }
            }
            else if (burningObject.CompareTag("Agent")) {
                try {
                    fireDanger = SpawnDanger(newFire, "Major", "Normal");
                }
                catch {
                    Debug.LogError("Fire SpawnDanger Error 3: " + newFire);
                }
            }
            else if (burningObject.CompareTag("Item")) {
                
            }
            else {
                álreadyFireInside = true;
            }

            // Fires counted as inside raise at most one chunk-sized "Fire" danger per starting
            // chunk: if dangerList already has one for this chunk, no second one is made. Factory
            // and Hideout chunks get a Major/Normal danger instead. Every agent from the same
            // non-zero chunk gets fireChunkTime 10000.
            if (álreadyFireInside) {
                spawnStartingChunkDanger = true;
                for (int i = 0; i < gc.dangerList.Count; i++) {
                    if (gc.dangerList[i].dangerType == "Fire" && gc.dangerList[i].dangerSize == "ChunkSize" && gc.dangerList[i].startingChunk == newFire.startingChunk) {
                        spawnStartingChunkDanger = false;
                        break;
                    }
                }

                if (newFire.startingChunkReal != null) {
                    if (newFire.startingChunkReal.description == "Factory" || newFire.startingChunkReal.description == "Hideout") {
                        spawnStartingChunkDanger = false;
                        try {
                            fireDanger = SpawnDanger(newFire, "Major", "Normal");
                        }
                        catch {
                            Debug.LogError("Fire SpawnDanger Error 4: " + newFire);
                        }
                    }
                }
                else {
                    newFire.hasStartingChunkReal = false;
                }

                newFire.getOut = true;

                if (newFire.startingChunk != 0) {
                    for (int i = 0; i < gc.agentList.Count; i++) {
                        if (gc.agentList[i].startingChunk == newFire.startingChunk) {
                            gc.agentList[i].fireChunkTime = 10000f;
                        }
                    }
                }
            }
            

            // Worked case: a wooden wall burning in chunk 4, which is not a Factory or Hideout and
            // has no existing chunk fire danger, reaches here with the flag true. It gets a
            // ChunkSize danger placed at the chunk's transform and stored in newFire.danger. Every
            // other path clears hasStartingChunkReal, even though startingChunkReal stays
            // assigned.
            if (spawnStartingChunkDanger && newFire.startingChunkReal != null) {
                try {
                    fireDanger = SpawnDanger(newFire, "Fire", "ChunkSize");
                    fireDanger.tr.position = newFire.startingChunkReal.transform.position;
                    fireDanger.curPosition = fireDanger.tr.position;
                    newFire.danger = fireDanger;
                    
                }
                catch {
                    Debug.LogError("Fire SpawnDanger Error 5: " + newFire);
                }
            }
            else {
                newFire.hasStartingChunkReal = false;
            }

            // Noise is made at the spawn point, credited to the fire's agent, unless noObject is
            // set.
            if (!noObject) {
                SpawnNoise(spawnroot, 1f, null, null, newFire.agent);
            }


            // DoOwnChecks runs on the fire itself, and only for non-item fires that have both a
            // burning object and a source agent.
            if (!newFire.itemFire) {
                if (newFire.burningObject != null && newFire.hasAgent) {
                    newFire.StartCoroutine(newFire.DoOwnChecks());
                }
            }

            // The flame angle is set one frame later, after position and parenting have settled.
            StartCoroutine(SetFireAngleLate(newFire));

            if (gc.multiplayerMode && gc.serverPlayer) {
                NetworkServer.Spawn(newFire.gameObject, newFire.GetComponent<NetworkIdentity>().assetId);
            }

            return newFire;
        }

        return null;
    }

    /// <summary>
    /// Waits one second, then applies the graph updates of every fire in oilFiresPathApply at that
    /// moment and makes active-brain agents with pathing 1 re-path. changingOilFirePathing stays
    /// true for the whole wait and is cleared after the list is emptied.
    /// </summary>
    public IEnumerator ChangeOilFirePathing() {
        changingOilFirePathing = true;
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < oilFiresPathApply.Count; i++) {
            Fire loopFire = (Fire)(oilFiresPathApply[i]);
            // Destroyed Unity objects compare equal to null, so fires removed during the wait are
            // skipped.
            if (loopFire != null) {
                loopFire.pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
            }
        }

        for (int i = 0; i < gc.activeBrainAgentList.Count; i++) {
            if (gc.activeBrainAgentList[i].pathing == 1) {
                gc.activeBrainAgentList[i].pathfindingAI.rePath = true;
            }
        }

        Debug.LogError("CHANGE OIL FIRE PATHING");

        oilFiresPathApply.Clear();
        changingOilFirePathing = false;



    }

    /// <summary>
    /// Turns the hot effect toward a point 5 units above the fire's y while keeping the effect's
    /// own x and z. For example, a fire at y 3 aims at y 8. Smoke particles turn the same way only
    /// when spawnCarbonDioxide is set.
    /// </summary>
    private IEnumerator SetFireAngleLate(Fire fire) {
        yield return null;
        Vector3 vectorTowards1 = new Vector3(fire.fireEffectsHot.tr.position.x, fire.tr.position.y + 5f, fire.fireEffectsHot.tr.position.z);
        fire.fireEffectsHot.tr.LookAt(vectorTowards1);
        if (fire.spawnCarbonDioxide) {
            fire.fireSmokeParticles.tr.LookAt(vectorTowards1);
        }
    }

    /// <summary>
    /// Sets agentColorDirty again one frame after ignition, so the burnt sprite is in place before
    /// the colour refresh.
    /// </summary>
    private IEnumerator SetAgentColorDirtyLate(Agent myAgent) {
        yield return null;
        myAgent.objectSprite.agentColorDirty = true;
    }

    public Gas SpawnGas(PlayfieldObject sourceObject, Vector3 gasPos, List<string> contents, Agent myAgent) {
        return SpawnGas(sourceObject, gasPos, contents, myAgent, false);
    }

    /// <summary>
    /// Gas follows the same client-forwarding rule as fire, but checks myAgent instead of resolving
    /// the source. contents must hold at least one entry and sourceObject must be a non-null
    /// ObjectReal, because contents[0], sourceObject.tr and the cast are all used unconditionally.
    /// </summary>
    public Gas SpawnGas(PlayfieldObject sourceObject, Vector3 gasPos, List<string> contents, Agent myAgent, bool spawnOnClients) {
        
        if (!gc.serverPlayer && !spawnOnClients) {

            if (myAgent != null && myAgent.localPlayer) {
                gc.playerAgent.objectMult.SpawnGas(null, sourceObject, gasPos, contents, myAgent);
            }

            return null;
        }

        Vector3 spawnroot = new Vector3(gasPos.x, gasPos.y, -0.8f);
        
        Gas newGas = ((Gas)(MonoBehaviour.Instantiate(gasPrefab, spawnroot, Quaternion.identity)));
        newGas.DoEnable();

        newGas.tr.parent = gasTransform;
        newGas.agent = myAgent;

        // Entries are copied into the gas's own contents list. The first entry becomes gasEffect.
        foreach (string s in contents) {
            newGas.contents.Add(s);
        }

        newGas.gasEffect = contents[0];
        newGas.gasParticlesPosition = sourceObject.tr.position;
        newGas.SetParticles();

        newGas.sourceObject = ((ObjectReal)sourceObject);
        newGas.startingChunk = sourceObject.startingChunk;
        newGas.startingChunkReal = sourceObject.startingChunkReal;
        // The gas inherits the source's chunk, falling back to staticChunk. hasStartingChunkReal
        // reflects whether either chunk object was found.
        if (newGas.startingChunkReal == null) {
            newGas.startingChunkReal = gc.loadLevel.staticChunk;
        }
        if (newGas.startingChunkReal != null) {
            newGas.hasStartingChunkReal = true;
        } else {
            newGas.hasStartingChunkReal = false;
        }


        // gasDangerExists starts true and is cleared when dangerList already holds a Gas danger
        // for the source's starting chunk. A new ChunkSize danger is made only while it stays
        // true, so there is one gas danger per chunk.
        bool gasDangerExists = true;
        for (int i = 0; i < gc.dangerList.Count; i++) {
            if (gc.dangerList[i].dangerType == "Gas" && gc.dangerList[i].startingChunk == sourceObject.startingChunk) {
                gasDangerExists = false;
            }
        }

        if (gasDangerExists) {
            Danger gasDanger = SpawnDanger(newGas, "Gas", "ChunkSize");

            // The danger is moved to the source's own chunk object, not the staticChunk fallback.
            // If that fails, the danger is removed with DestroyMe, then with Object.Destroy if
            // DestroyMe throws, and the gas itself is kept.
            try
            {
                gasDanger.tr.position = sourceObject.startingChunkReal.transform.position;
                gasDanger.curPosition = gasDanger.tr.position;

            }
            catch
            {
                Debug.LogError("Gas SourceObject Error: " + sourceObject + " - " + sourceObject.startingChunkReal + " - " + gasDanger);
                try {
                    gasDanger.DestroyMe(false);
                } catch {
                    Debug.LogError("Error destroying myDanger");
                    try {
                        UnityEngine.Object.Destroy(gasDanger.gameObject);
                    } catch {

                        }
                    }
            }

            // A GasVent source returns null here when SpawnDanger produced no danger.
            if (sourceObject != null) {
                if (sourceObject.objectName == "GasVent") {
                    if (gasDanger == null) {
                        return null;
                    }
                }
            }
        }

        //AddNoise
        SpawnNoise(spawnroot, 1f, null, null, newGas.agent);

        // A GasVent's contents are cleared after release. The entries were already added to
        // newGas.contents above.
        if (sourceObject.objectName == "GasVent") {
            GasVent sourceGasVent = (GasVent)(sourceObject);
            sourceGasVent.contents.Clear();
        }

        if (gc.multiplayerMode && gc.serverPlayer) {
            NetworkServer.Spawn(newGas.gameObject, newGas.GetComponent<NetworkIdentity>().assetId);
        }

        return newGas;
    }

    /// <summary>
    /// Creates a falling bomb plus a Major/Huge danger at the same position, nested under
    /// dangersNest with timer 5. The bomb's danger field is set to null, so the bomb holds no
    /// reference to that danger. Multiplayer clients are told through an RPC carrying only the
    /// position, not through NetworkServer.Spawn.
    /// </summary>
    public BombFalling SpawnBombFalling(Vector3 bombPos, string bombType) {
        Vector3 spawnroot = new Vector3(bombPos.x, bombPos.y, -0.8f);
        BombFalling newBombFalling = ((BombFalling)(MonoBehaviour.Instantiate(bombFallingPrefab, spawnroot, Quaternion.identity)));
        newBombFalling.DoEnable();

        newBombFalling.tr.parent = bombsFallingTransform;
        newBombFalling.curPosition = spawnroot;
        newBombFalling.objectName = "BombFalling";

        Danger newBombDanger = SpawnDanger(newBombFalling, "Major", "Huge");
        newBombFalling.danger = null;
        newBombDanger.tr.position = newBombFalling.tr.position;
        newBombDanger.curPosition = newBombDanger.tr.position;
        newBombDanger.tr.parent = gc.dangersNest.transform;
        newBombDanger.timer = 5f;

        if (gc.serverPlayer && gc.multiplayerMode) {
            gc.playerAgent.objectMult.CallRpcSpawnBombFalling(bombPos);
        }

        return newBombFalling;
    }

    /// <summary>
    /// Builds a fresh InvItem with count 1 and runs ItemSetup before placing it, so callers only
    /// need a name.
    /// </summary>
    public Item SpawnItem(Vector3 itemPos, string itemName) {
        InvItem newItem = new InvItem();
        newItem.invItemName = itemName;
        newItem.invItemCount = 1;
        newItem.ItemSetup(false);
        return SpawnItem(itemPos, newItem, false, null);
    }
    
    public Item SpawnItem(Vector3 itemPos, InvItem item) {
        return SpawnItem(itemPos, item, false, null);
    }
    public Item SpawnItem(Vector3 itemPos, InvItem item, bool actionsAfterDrop) {
        return SpawnItem(itemPos, item, actionsAfterDrop, null);
    }

    /// <summary>
    /// Places an inventory item on the floor at z 0. FactoryObject uses its own prefab. The sprite
    /// is taken from the first child of the prefab's first child, so that hierarchy must hold.
    /// FakeStart runs last, after every field is set and after the network spawn.
    /// </summary>
    public Item SpawnItem(Vector3 itemPos, InvItem item, bool actionsAfterDrop, Agent owner) {
        Vector3 spawnroot = new Vector3(itemPos.x, itemPos.y, 0f);

        Item newItem = null;

        if (item.invItemName == "FactoryObject") {
            newItem = ((Item)(MonoBehaviour.Instantiate(factoryObjectPrefab, spawnroot, Quaternion.identity)));
        }
        else {
            newItem = ((Item)(MonoBehaviour.Instantiate(itemPrefab, spawnroot, Quaternion.identity)));
        }

        newItem.DoEnable();
        
        tk2dSprite itemSprite = newItem.tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
        newItem.tr.parent = itemTransform;

        // The GameObject is named from the item name plus the instance UID, for example "Knife
        // (12)".
        newItem.name = item.invItemName + " (" + newItem.UID + ")";

        newItem.invItem = item;
        newItem.itemName = item.invItemName;
        newItem.itemCount = item.invItemCount;
        newItem.objectName = item.invItemName;
        newItem.owner = owner;
        if (item.contents.Count > 0) {
            newItem.firstContents = item.contents[0];
        }
        
        if (gc.scaledDown) {
            newItem.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
        }

        SpawnItemSprite(item, itemSprite, newItem);
        newItem.spriteName = newItem.invItem.spriteName;

        itemSprite.transform.localPosition = Vector3.zero;
        
        // Items on water tiles play "ItemFloat" from a random point in the clip, so floating items
        // do not bob in sync. Items elsewhere are held on "ItemStop".
        TileData td = gc.tileInfo.GetTileData(newItem.tr.position);

        if (td.water) {
            newItem.animator.enabled = true;
            newItem.animator.Play("ItemFloat", 0, UnityEngine.Random.Range(0f, 1f));
        }
        else {
            newItem.animator.Play("ItemStop", -1, 0f);
        }

        item.slotNum = -1;

        // Wreckage and Giblet are marked isWreckage, and Giblet is also marked isGiblet. Any other
        // name is a real item, and FactoryObject is also marked as a factory item.
        if (item.invItemName != "Wreckage" && item.invItemName != "Giblet") {
            newItem.isRealItem = true;
            if (item.invItemName == "FactoryObject") {
                newItem.isFactoryItem = true;
            }
        }
        else {
            newItem.isWreckage = true;
            if (item.invItemName == "Giblet") {
                newItem.isGiblet = true;
            }
        }

        CircleCollider2D itemCollider = newItem.GetComponent<CircleCollider2D>();
        CircleCollider2D itemSpriteCollider = newItem.spriteTr.GetComponent<CircleCollider2D>();

        // Only colliderSize "Big" keeps the prefab colliders. Any other value, including none,
        // sets radius 0.16 on the body collider and 0.32 on the sprite collider, both with zero
        // offset.
        switch(newItem.invItem.colliderSize){
            case "Big":
                break;
            default:
                itemCollider.radius = 0.16f;
                itemCollider.offset = new Vector2(0, 0);
                itemSpriteCollider.radius = 0.32f;
                itemSpriteCollider.offset = new Vector2(0, 0);

                break;
        }

        if (actionsAfterDrop) {
            newItem.ActionsAfterDrop();
        }
        
        // On the multiplayer server the item is registered over the network and
        // objectMultAgent.RefreshAll is run on the player agent.
        if (gc.multiplayerMode && gc.serverPlayer) {
            NetworkServer.Spawn(newItem.gameObject, newItem.GetComponent<NetworkIdentity>().assetId);
            gc.playerAgent.objectMultAgent.RefreshAll();
        }

        newItem.FakeStart();
        return newItem;
    }

    /// <summary>
    /// Waits one frame, then logs the object together with its network identity's netId.
    /// </summary>
    IEnumerator Testt2(GameObject myObject) {
        yield return null;
        Debug.LogError("SPAWN: " + myObject + " - " + myObject.GetComponent<NetworkIdentity>().netId);
    }

    /// <summary>
    /// Both short overloads spill with a bounce.
    /// </summary>
    public Item SpillItem(Vector3 itemPos, InvItem item) {
        Item spawnedItem = SpillItem(itemPos, item, null, true);
        return spawnedItem;
    }

    public Item SpillItem(Vector3 itemPos, InvItem item, PlayfieldObject spillTowardObject) {
        Item spawnedItem = SpillItem(itemPos, item, spillTowardObject, true);
        return spawnedItem;
    }

    /// <summary>
    /// Throws an item out with a physical spill. Unlike SpawnItem, it always uses itemPrefab, sets
    /// no owner, skips the water check, and clears equipped and autoSortToolbarSlot on the InvItem
    /// so it no longer counts as held.
    /// </summary>
    public Item SpillItem(Vector3 itemPos, InvItem item, PlayfieldObject spillTowardObject, bool doBounce) {

        Vector3 spawnroot = new Vector3(itemPos.x, itemPos.y, 0f);

        Item newItem = ((Item)(MonoBehaviour.Instantiate(itemPrefab, spawnroot, Quaternion.identity)));
        
        newItem.DoEnable();
        tk2dSprite itemSprite = newItem.tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
        newItem.tr.parent = itemTransform;

        newItem.name = item.invItemName + " (" + newItem.UID + ")";

        newItem.invItem = item;
        item.equipped = false;
        item.autoSortToolbarSlot = -1;

        newItem.itemName = item.invItemName;
        newItem.objectName = item.invItemName;
        newItem.itemCount = item.invItemCount;
        if (item.contents.Count > 0) {
            newItem.firstContents = item.contents[0];
        }
        
        if (gc.scaledDown) {
            newItem.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
        }

        SpawnItemSprite(item, itemSprite, newItem);
        newItem.spriteName = newItem.invItem.spriteName;
        
        itemSprite.transform.localPosition = Vector3.zero;

        // Bouncing plays "ItemJump 1" from the start. Without a bounce, noJump is set instead.
        if (doBounce) {
            newItem.animator.enabled = true;
            newItem.animator.Play("ItemJump 1", -1, 0f);
        }
        else {
            newItem.noJump = true;
        }

        if (!newItem.justSpilled) {
            newItem.justSpilled = true;
        }

        // Wreckage and Giblet spill with force 160 and the "Wreckage" tag, while real items use
        // 40. Movement.Spill is aimed at spillTowardObject's GameObject when one is given,
        // otherwise it gets no target.
        int spillForce = 40;
        
        if (item.invItemName == "Wreckage" || item.invItemName == "Giblet") {
            newItem.tag = "Wreckage";
            newItem.isWreckage = true;
            if (item.invItemName == "Giblet") {
                newItem.isGiblet = true;
            }
            spillForce = 160;
        }
        else {
            newItem.isRealItem = true;
        }

        if (spillTowardObject == null) {
            newItem.GetComponent<Movement>().Spill(spillForce, null, null);
        }
        else {
            newItem.GetComponent<Movement>().Spill(spillForce, spillTowardObject.go, null);
        }
        
        // The network spawn comes after Spill has started, so the registered object already
        // carries its spill state.
        if (gc.multiplayerMode && gc.serverPlayer) {
            NetworkServer.Spawn(newItem.gameObject, newItem.GetComponent<NetworkIdentity>().assetId);
            gc.playerAgent.objectMultAgent.RefreshAll();
        }
        
        newItem.FakeStart();
        return newItem;

    }
}
