/*
 * Places one prefab-backed ObjectReal for a SpawnerBasic during level generation. GetInfo caches
 * the GameController and sibling script components, and it must run before Spawn, which reads
 * them. Spawn may swap the requested name for a themed variant and checks the prefab's maxCount
 * against gc.objectRealList. It then creates the object from a pool or with Instantiate. A
 * rejected object is unregistered and discarded; an accepted one gets its ownership, facing,
 * colliders, position shifts and network registration. Facing comes from the spawner's direction
 * or from nearby walls, and is then remapped by the chunk's reverse and rotate flags.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using Rewired;
using System.Reflection;

/// <summary>
/// Holds references that GetInfo fills in; the public ones are overwritten each time GetInfo runs.
/// </summary>
public class BasicObject : MonoBehaviour //This script spawns objectReals
{
	/// <summary>
	/// gc and gr are set only in GetInfo, so calling Spawn first fails with a
	/// NullReferenceException at the first gc access.
	/// </summary>
	private GameController gc;
	private GameResources gr;
	public RandomSelection rnd;
	public GameObject chunkPrefab;
	public LoadLevel loadLevel;
	public TileInfo tileInfo;
	/// <summary>
	/// Converts world positions to tile indices into tileInfo.tileArray for the wall-neighbour
	/// checks below.
	/// </summary>
	public tk2dTileMap tilemapWalls;

	public void GetInfo ()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		rnd = gc.scriptObject.GetComponent<RandomSelection> ();
		loadLevel = gc.scriptObject.GetComponent<LoadLevel> ();
		tileInfo = gc.scriptObject.GetComponent<TileInfo> ();
		tilemapWalls = tileInfo.tilemapWalls; 
	}

	/// <summary>
	/// myScale is not read. objectRealName may be replaced before the prefab lookup, so the stored
	/// name can differ from the caller's argument.
	/// </summary>
	public void Spawn (SpawnerBasic spawner, string objectRealName, Vector2 myPos, Vector2 myScale)
	{
		// Only a server player or a controlling client builds objects; other peers, and tiles
		// flagged as tracks, just mark the spawner done.
		if (!gc.serverPlayer && !gc.clientControlling) {
			spawner.spawned = true;
		}else if (gc.tileInfo.GetTileData (myPos).tracks) {
			spawner.spawned = true;
		} else {
			Chunk startingChunk = spawner.startingChunkReal;

			// In theme 1 a Generator requested in a Hideout or Factory chunk becomes Generator2
			// only while no Generator2 is in objectRealList, so at most the first such request is
			// converted.
			if (gc.levelTheme == 1 && objectRealName == "Generator") {
				if (startingChunk.description == "Hideout" || startingChunk.description == "Factory") {
					bool spawnGen2 = true;
					foreach (ObjectReal objectReal in gc.objectRealList) {
						if (objectReal.objectName == "Generator2") {
							spawnGen2 = false;
						}
					}
						if (spawnGen2) {
							objectRealName = "Generator2";
						}
				}
			}


			// Set when a SwitchBasic in a Hideout or Factory chunk is swapped for a SlimeBarrel
			// (theme 2) or an ExplodingBarrel (theme 3), and copied to the spawned object.
			bool wasSwitch = false;

			if (objectRealName == "SwitchBasic") {
				if (gc.levelTheme == 2) {
					if (startingChunk.description == "Hideout" || startingChunk.description == "Factory") {
						objectRealName = "SlimeBarrel";
						wasSwitch = true;
					}
				}
				if (gc.levelTheme == 3) {
					if (startingChunk.description == "Hideout" || startingChunk.description == "Factory") {
						objectRealName = "ExplodingBarrel";
						wasSwitch = true;
					}
				}
			}

			// Counts existing objects with the final name. For example, with 3 present and a
			// prefab maxCount of 3, nothing is created, but the spawner is still marked spawned at
			// the end.
			int maxObjectCount = 0;
			for (int i = 0; i < gc.objectRealList.Count; i++) {
				ObjectReal objectReal = gc.objectRealList [i];
				if (objectReal.objectName == objectRealName) {
					++maxObjectCount;
				}
			}

			// An unknown name makes the dictionary indexer throw KeyNotFoundException.
			GameObject objectPrefab = gr.objectPrefabDic [objectRealName];
			if (maxObjectCount < objectPrefab.GetComponent<ObjectReal> ().maxCount) {
				Vector3 spawnPosition = new Vector3 (myPos.x, myPos.y, -0.7f);
				GameObject spawnedObjectRealGO = null;
            // With pooling on, poolsScene supplies the instance; otherwise a fresh unrotated copy
            // is instantiated at z -0.7.
            if (gc.objectPools)
            {
                spawnedObjectRealGO = gc.poolsScene.SpawnObjectReal(objectRealName, objectPrefab, spawnPosition);
            }
            else
            {
                spawnedObjectRealGO = Instantiate(objectPrefab, spawnPosition, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            }
				// The UID is read after creation, so the GameObject name carries the instance's
				// own identifier.
				ObjectReal spawnedObjectReal = spawnedObjectRealGO.GetComponent<ObjectReal> ();
				spawnedObjectRealGO.name = objectRealName + " (" + spawnedObjectReal.UID + ")";
				spawnedObjectReal.objectName = objectRealName;
				spawnedObjectReal.scenarioChoice = spawner.scenarioChoice; //deprecate this if items are only ever spawned from SpawnerBasic
				spawnedObjectReal.wasSwitch = wasSwitch;
				// Later checks overwrite ifSpawn in order. A spawnChanceSpecial roll replaces an
				// earlier dontSpawn No, while the generator cap and the between-walls test can
				// only set No.
				string ifSpawn = "Yes";

				if (spawnedObjectReal.dontSpawn) {
					ifSpawn = "No";
				}

				if (spawnedObjectReal.spawnChanceSpecial) {
					// The roll key joins the name, SpawnChance and the difficulty. For example, a
					// Generator at difficulty 2 looks up GeneratorSpawnChance2 in the Others
					// table.
					int objectDifficulty = gc.FindScenarioDifficulty (spawnedObjectReal);
					ifSpawn = rnd.RandomSelect (spawnedObjectReal.objectName + "SpawnChance" + objectDifficulty, "Others");
				}

				// maxObjectCount was counted before this instance, so with 4 generators of the
				// same name already present, the fifth is dropped whatever maxCount allows.
				if (objectRealName == "Generator" || objectRealName == "Generator2") {
					if (maxObjectCount >= 4) {
						ifSpawn = "No";
					}
				}

				if (spawnedObjectReal.destroyIfBetweenWalls) {
					int testValueX = 0;
					int testValueY = 0;
					// Converts the object's position to wall-tile indices. An index beyond 157 on
					// either axis is logged, the object is destroyed via DestroyMe, and Spawn
					// returns early with the spawner already marked done.
					gc.tileInfo.tilemapWalls.GetTileAtPosition (new Vector3 (spawnedObjectReal.transform.position.x, spawnedObjectReal.transform.position.y, 0f), out testValueX, out testValueY);
					if (testValueX > 157 || testValueY > 157) {
						Debug.LogError (spawnedObjectReal + " out of bounds in " + startingChunk);
						spawner.spawned = true;
						spawnedObjectReal.DestroyMe ();
						return;
					}
					if (gc.tileInfo.DestroyIfBetweenWalls (spawnedObjectReal.transform.position)) {
						ifSpawn = "No";
					}
				}
                // The instance already exists at this point, so a rejected one is removed from
                // each GameController and quest list and graphUpdateScene.Apply is called. Then it
                // is deactivated for reuse if the pool accepts its name, or destroyed.
                if (ifSpawn == "No") {
					gc.playfieldObjectDic.Remove (spawnedObjectReal.UID);
					gc.objectRealList.Remove (spawnedObjectReal);
					gc.objectRealListActive.Remove (spawnedObjectReal);
					gc.objectRealListAnimator.Remove (spawnedObjectReal);
					gc.objectRealListAnimatedSprite.Remove (spawnedObjectReal);
                gc.objectRealListUpdate.Remove(spawnedObjectReal);
                gc.objectRealListWithDestroyed.Remove(spawnedObjectReal);

                gc.quests.RemoveObjectFromQuestLists (spawnedObjectReal);
					gc.quests.bigQuestObjectList.Remove (spawnedObjectReal);
					spawnedObjectReal.graphUpdateScene.Apply ();
					if (gc.objectPools) {
						if (gc.poolsScene.CanPoolObject (objectRealName)) {
							spawnedObjectRealGO.SetActive (false);
						} else {
							Destroy (spawnedObjectRealGO);
						}
					} else {
						Destroy (spawnedObjectRealGO);
					}
				} else if (ifSpawn == "Yes") {
					// ownerID is used only when it is set and ownedByID is 0; otherwise ownedByID
					// wins even when it is 0. Level shape 2 then overrides the owner to 1.
					if (spawner.ownerID != 0 && spawner.ownedByID == 0) {//used, for example, when a generator is placed next to a dead body; otherwise it has no ownerID
						spawnedObjectReal.owner = spawner.ownerID;
					} else {
						spawnedObjectReal.owner = spawner.ownedByID;
					}
					if (gc.levelShape == 2) {//circle of trials
						spawnedObjectReal.owner = 1;
					}
					spawnedObjectReal.startingChunk = spawner.startingChunk;
					spawnedObjectReal.startingChunkReal = startingChunk;
					if (startingChunk != null) {
						spawnedObjectReal.hasStartingChunkReal = true;
					}
					spawnedObjectReal.startingChunkRealDescription = startingChunk.description;
					spawnedObjectReal.startingSector = startingChunk.sector;
					spawnedObjectReal.chunkFunctionType = startingChunk.functionType;
					spawnedObjectReal.startingPosition = myPos;
					// Objects are parented under objectRealsNest, and non-moving ones are marked
					// static before AdjustZ runs.
					spawnedObjectReal.transform.SetParent (gc.objectRealsNest.transform);
					spawnedObjectReal.extraVar = spawner.extraVar;
					spawnedObjectReal.important = spawner.important;
					if (!spawnedObjectReal.movingObject) {
						spawnedObjectReal.gameObject.isStatic = true;
					}
					spawnedObjectReal.AdjustZ ();

					string objectDirection = "N";
					bool directionMissing = false;
					// A door or window without a direction is logged and skips the wall-based
					// inference below, so the switch starts it at S. Chunk rotations can still
					// remap it.
					if (spawner.direction == "") {
					if (spawnedObjectReal.objectName == "Door" || spawnedObjectReal.objectName == "Window") {
						Debug.LogError ("Direction Missing for " + spawnedObjectReal + " in " + startingChunk);
						directionMissing = true;
					}
				}
				// Checks the tile neighbours in the order y+1, y-1, x-1, x+1 and takes the
				// direction listed for the first one holding a wall; a wall only at x-1, for
				// example, gives E. With no walled neighbour, direction stays empty and the switch
				// yields S. skipRotations is set because the direction comes from the already
				// placed tiles.
				if (!directionMissing && spawner.direction == "" && spawnedObjectReal.faceAwayFromWalls) {
						spawner.skipRotations = true;

						int xTile;
						int yTile;

						tilemapWalls.GetTileAtPosition (new Vector3 (myPos.x, myPos.y, 0f), out xTile, out yTile);

						if (tileInfo.tileArray [xTile, yTile + 1].wallMaterial != WallType.NoWall) {
							spawner.direction = "S";
						} else if (tileInfo.tileArray [xTile, yTile - 1].wallMaterial != WallType.NoWall) {
							spawner.direction = "N";
						} else if (tileInfo.tileArray [xTile - 1, yTile].wallMaterial != WallType.NoWall) {
							spawner.direction = "E";
						} else if (tileInfo.tileArray [xTile + 1, yTile].wallMaterial != WallType.NoWall) {
							spawner.direction = "W";
						}
				} else if (!directionMissing && spawner.direction == "" && spawnedObjectReal.faceAwayFromWallsFlipEW) { //faces away from walls but W and E get flipped
						spawner.skipRotations = true;

						int xTile;
						int yTile;

						tilemapWalls.GetTileAtPosition (new Vector3 (myPos.x, myPos.y, 0f), out xTile, out yTile);

						if (tileInfo.tileArray [xTile - 1, yTile].wallMaterial != WallType.NoWall) {
							spawner.direction = "E";
						} else if (tileInfo.tileArray [xTile + 1, yTile].wallMaterial != WallType.NoWall) {
							spawner.direction = "W";
							spawnedObjectReal.transform.localScale = new Vector3 (-spawnedObjectReal.transform.localScale.x, spawnedObjectReal.transform.localScale.y, spawnedObjectReal.transform.localScale.z);
						} else {
							int randomEW = Random.Range (0, 2);
							if (randomEW == 0) {
								spawner.direction = "E";
							} else {
								spawner.direction = "W";
								spawnedObjectReal.transform.localScale = new Vector3 (-spawnedObjectReal.transform.localScale.x, spawnedObjectReal.transform.localScale.y, spawnedObjectReal.transform.localScale.z);
							}
						}
				} else if (!directionMissing && spawner.direction == "") {
						spawner.skipRotations = true;
					}
					// Any value outside N, S, E and W, including empty, becomes S.
					switch (spawner.direction) {
					case "N":
						objectDirection = "N";
						break;
					case "S":
						objectDirection = "S";
						break;
					case "E":
						objectDirection = "E";
						break;
					case "W":
						objectDirection = "W";
                    break;
					default:
						objectDirection = "S";
						break;
					}

					//reverse chunks must offset their wall objects' rotations
					if (startingChunk.chunkDirX == "Reverse" && spawner.skipRotations == false) {
						switch (objectDirection) {
						case "N":
							objectDirection = "N";
							break;
						case "S":
							objectDirection = "S";
							break;
						case "E":
							objectDirection = "W";
							break;
						case "W":
							objectDirection = "E";
							break;
						}
					}
					if (startingChunk.chunkDirY == "Reverse" && spawner.skipRotations == false) {
						switch (objectDirection) {
						case "N":
							objectDirection = "S";
							break;
						case "S":
							objectDirection = "N";
							break;
						case "E":
							objectDirection = "E";
							break;
						case "W":
							objectDirection = "W";
							break;
						}
					}
					if (startingChunk.chunkRotate == 1 && spawner.skipRotations == false) {
						switch (objectDirection) {
						case "N":
							objectDirection = "W";
							break;
						case "S":
							objectDirection = "E";
							break;
						case "E":
							objectDirection = "N";
							break;
						case "W":
							objectDirection = "S";
							break;
						}
					}
				// Two-sided (non-fourDirection) objects face west by mirroring the X scale, but
				// only for an explicit or inferred spawner direction whose rotations were not
				// skipped.
				if (spawner.direction != "" && spawner.skipRotations == false && spawnedObjectReal.fourDirection == false && objectDirection == "W") {
						spawnedObjectReal.transform.localScale = new Vector3 (-spawnedObjectReal.transform.localScale.x, spawnedObjectReal.transform.localScale.y, spawnedObjectReal.transform.localScale.z);
					}

					// Looks for a BoxCollider2D on the object, then on a child named
					// ObjectColliderChild. If neither exists, the reference stays null and the
					// failed Find is swallowed.
					BoxCollider2D spawnedObjectRealBC = spawnedObjectReal.GetComponent<BoxCollider2D> ();
					try {
						if (spawnedObjectRealBC == null) {
							spawnedObjectRealBC = spawnedObjectReal.transform.Find ("ObjectColliderChild").GetComponent<BoxCollider2D> ();
						}
					} catch {
						//lots of items don't have object colliders, but instead have them only in their sprite child
					}
					// Sizes the object collider, if present, and the first child's collider by
					// colliderSize; an unmatched size uses the last branch. If the first child or
					// its collider is missing, the exception is caught after the object collider
					// has already been set.
					try {
						BoxCollider2D spriteChildBC = spawnedObjectReal.transform.GetChild (0).GetComponent<BoxCollider2D> ();
						if (spawnedObjectReal.colliderSize == "Wide") {
							if (spawnedObjectRealBC != null) {
								spawnedObjectRealBC.size = new Vector2 (0.64f, 0.24f);
								spawnedObjectRealBC.offset = new Vector2 (0f, 0.04f);
							}
							spriteChildBC.size = new Vector2 (0.56f, 0.64f);
							spriteChildBC.offset = new Vector2 (0f, 0f);
						} else if (spawnedObjectReal.colliderSize == "Long") {
							if (spawnedObjectRealBC != null) {
								spawnedObjectRealBC.size = new Vector2 (0.4f, 0.28f);
								spawnedObjectRealBC.offset = new Vector2 (0f, -0.18f);
							}
							spriteChildBC.size = new Vector2 (0.56f, 1f);
							spriteChildBC.offset = new Vector2 (0f, -0.08f);
						} else if (spawnedObjectReal.colliderSize == "Huge") {
							if (spawnedObjectRealBC != null) {
								spawnedObjectRealBC.size = new Vector2 (1.04f, 0.68f);
								spawnedObjectRealBC.offset = new Vector2 (0f, 0.02f);
							}
							spriteChildBC.size = new Vector2 (1.12f, 1.12f);
							spriteChildBC.offset = new Vector2 (0f, 0f);
							// Huge objects get z = -2 + (y + 0.4) / 1000; for example, y 1.6 gives
							// -1.998, so z grows with y. The sprite child is nudged to a tiny
							// negative local z.
							Vector3 newPos = new Vector3 (spawnedObjectReal.transform.position.x, spawnedObjectReal.transform.position.y, -2f + ((spawnedObjectReal.transform.position.y + 0.4f) * 100 / 100000));
							spawnedObjectReal.transform.position = newPos;
							spawnedObjectReal.transform.GetChild (0).transform.localPosition = new Vector3 (0f, 0f, -0.000001f);
						} else {
							if (spawnedObjectRealBC != null) {
								spawnedObjectRealBC.size = new Vector2 (0.4f, 0.28f);
								spawnedObjectRealBC.offset = new Vector2 (0f, 0.06f);
							}
							spriteChildBC.size = new Vector2 (0.56f, 0.56f);
							spriteChildBC.offset = new Vector2 (0f, 0f);
						}
					} catch {
						//some objects don't have children
					}

					// A wall-attached object flags its own tile plus the tile opposite its facing:
					// W marks x+1, E x-1, S y+1 and N y-1.
					if (spawnedObjectReal.attachedToWall) {
						TileData thisTile = gc.tileInfo.GetTileData (spawnedObjectReal.tr.position);
						gc.tileInfo.tileArray [thisTile.posX, thisTile.posY].isNearAttachedObject = true;
						if (objectDirection == "W") {
							gc.tileInfo.tileArray [thisTile.posX + 1, thisTile.posY].isNearAttachedObject = true;
						} else if (objectDirection == "E") {
							gc.tileInfo.tileArray [thisTile.posX - 1, thisTile.posY].isNearAttachedObject = true;
						} else if (objectDirection == "S") {
							gc.tileInfo.tileArray [thisTile.posX, thisTile.posY + 1].isNearAttachedObject = true;
						} else if (objectDirection == "N") {
							gc.tileInfo.tileArray [thisTile.posX, thisTile.posY - 1].isNearAttachedObject = true;
						}
					}

					if (spawnedObjectReal.shiftTowardWalls) {
						spawnedObjectReal.ShiftTowardWalls ();
					} else if (spawnedObjectReal.shiftTowardWallsExclusive) {
						spawnedObjectReal.ShiftTowardWallsExclusive (objectDirection);
					} else {
						// shiftAmountS is -0.16, so subtracting it moves the object up by 0.16
						// when the tile at y-1 holds a wall.
						if (spawnedObjectReal.objectName != "Door" && spawnedObjectReal.objectName != "Window" && spawnedObjectReal.objectName != "DoorHelper" && spawnedObjectReal.objectName != "DoorHelper2" && spawnedObjectReal.objectName != "WindowHelper" && spawnedObjectReal.objectName != "Counter" && spawnedObjectReal.objectName != "Bars") { //helps flatten items to the floor to fit in better with edges
							spawnedObjectReal.shiftAmountS = -0.16f;
							int xTile;
							int yTile;
							tilemapWalls.GetTileAtPosition (new Vector3 (myPos.x, myPos.y, 0f), out xTile, out yTile);
							if (tileInfo.tileArray [xTile, yTile - 1].wallMaterial != WallType.NoWall) {
								spawnedObjectReal.transform.position = new Vector3 (spawnedObjectReal.transform.position.x, spawnedObjectReal.transform.position.y - spawnedObjectReal.shiftAmountS, spawnedObjectReal.transform.position.z);
							}
						}
					}

					// Four-direction objects pick a sprite with an E, W or N suffix, or the bare
					// name for S, and record it as the starting sprite. E and W also narrow both
					// colliders.
					if (spawnedObjectReal.fourDirection) {
						BoxCollider2D childBC = spawnedObjectReal.transform.GetChild (0).GetComponent<BoxCollider2D> ();
						if (objectDirection == "E") {
							spawnedObjectReal.ChangeSprite (spawnedObjectReal.objectName + "E");
							spawnedObjectReal.startingObjectSprite = spawnedObjectReal.objectName + "E";
							if (spawnedObjectRealBC != null) {
								spawnedObjectRealBC.size = new Vector2 (0.32f, 0.28f);
								spawnedObjectRealBC.offset = new Vector2 (-0f, 0.06f);
							}
							childBC.size = new Vector2 (0.4f, 0.56f);
							childBC.offset = new Vector2 (0f, 0f);
						} else if (objectDirection == "W") {
							spawnedObjectReal.ChangeSprite (spawnedObjectReal.objectName + "W");
							spawnedObjectReal.startingObjectSprite = spawnedObjectReal.objectName + "W";
							if (spawnedObjectRealBC != null) {
								spawnedObjectRealBC.size = new Vector2 (0.32f, 0.28f);
								spawnedObjectRealBC.offset = new Vector2 (0f, 0.06f);
							}
							childBC.size = new Vector2 (0.4f, 0.56f);
							childBC.offset = new Vector2 (0f, 0f);
						} else if (objectDirection == "N") {
							spawnedObjectReal.ChangeSprite (spawnedObjectReal.objectName + "N");
							spawnedObjectReal.startingObjectSprite = spawnedObjectReal.objectName + "N";
						} else if (objectDirection == "S") {
							spawnedObjectReal.ChangeSprite (spawnedObjectReal.objectName);
							spawnedObjectReal.startingObjectSprite = spawnedObjectReal.objectName;
						}
					}
					// Doors and windows get two helper positions along their facing. The first is
					// 0.64 away; the second is closer: 0.26 for N, 0 for S, and 0.14 for E and W.
					// Other objects pass zero vectors.
					Vector3 doorHelperPos = Vector3.zero;
					Vector3 doorHelperPos2 = Vector3.zero;
					if (spawnedObjectReal.objectName == "Door" || spawnedObjectReal.objectName == "Window") {
						switch (objectDirection) {
						case "N":
							doorHelperPos = new Vector3 (myPos.x, myPos.y + 0.64f, spawnedObjectReal.transform.position.z);
							doorHelperPos2 = new Vector3 (myPos.x, myPos.y + 0.26f, spawnedObjectReal.transform.position.z);
							break;
						case "S":
							doorHelperPos = new Vector3 (myPos.x, myPos.y - 0.64f, spawnedObjectReal.transform.position.z);
							doorHelperPos2 = new Vector3 (myPos.x, myPos.y, spawnedObjectReal.transform.position.z);
							break;
						case "E":
							doorHelperPos = new Vector3 (myPos.x + 0.64f, myPos.y, spawnedObjectReal.transform.position.z);
							doorHelperPos2 = new Vector3 (myPos.x + 0.14f, myPos.y, spawnedObjectReal.transform.position.z);
							break;
						case "W":
							doorHelperPos = new Vector3 (myPos.x - 0.64f, myPos.y, spawnedObjectReal.transform.position.z);
							doorHelperPos2 = new Vector3 (myPos.x - 0.14f, myPos.y, spawnedObjectReal.transform.position.z);
							break;
						}
					}

					// Stores the direction after all chunk remapping, which is the same value
					// passed to the door and window SpawnActions.
					spawnedObjectReal.direction = objectDirection;

					if (spawnedObjectReal.objectName == "Door") {
						// Door and Window are cast to their subclasses so SpawnActions can get the
						// helper positions, owner, chunk, collider and wall tilemap.
						Door spawnedObjectRealD = (Door)spawnedObjectReal;
						spawnedObjectRealD.SpawnActions (doorHelperPos, doorHelperPos2, spawner.ownedByID, spawner.startingChunk, objectDirection, spawner.extraVar, spawnedObjectRealBC, tilemapWalls);
					}
					if (spawnedObjectReal.objectName == "Window") {
						Window spawnedObjectRealW = (Window)spawnedObjectReal;
						spawnedObjectRealW.SpawnActions (doorHelperPos, doorHelperPos2, spawner.ownedByID, spawner.startingChunk, objectDirection, spawner.extraVar, spawnedObjectRealBC, tilemapWalls);
					}

					if (spawnedObjectReal.spr != null && spawnedObjectReal.objectName != "Door" && spawnedObjectReal.objectName != "Window") {
						// Sprite height is scaled by 100 and truncated. At 79 the object rises
						// 0.08 and its collider offset drops 0.08, which keeps the collider's
						// world position at unit scale.
						int asdf = (int)(spawnedObjectReal.spr.GetBounds ().size.y * 100);
						if (asdf == 79) {
							spawnedObjectReal.tr.position = new Vector3 (spawnedObjectReal.tr.position.x, spawnedObjectReal.tr.position.y + 0.08f, spawnedObjectReal.tr.position.z);
							spawnedObjectRealBC.offset = new Vector2 (spawnedObjectRealBC.offset.x, spawnedObjectRealBC.offset.y - 0.08f);

						}
					}
					if (spawnedObjectReal.blocksView) {
						spawnedObjectReal.gameObject.layer = 8;
					}
				// In multiplayer, the final collider sizes and offsets and the sprite child
				// position are recorded as starting values after all adjustments above.
				if (gc.multiplayerMode) {
					if (spawnedObjectRealBC != null) {
						spawnedObjectReal.startingBoxColliderSize = spawnedObjectRealBC.size;
						spawnedObjectReal.startingBoxColliderOffset = spawnedObjectRealBC.offset;
					}
					if (spawnedObjectReal.transform.childCount > 0) {
						spawnedObjectReal.startingObjectSpritePosition = spawnedObjectReal.transform.GetChild (0).transform.localPosition;
						if (spawnedObjectReal.transform.GetChild (0).GetComponent<BoxCollider2D> () != null) {
							spawnedObjectReal.startingSpriteBoxColliderSize = spawnedObjectReal.transform.GetChild (0).GetComponent<BoxCollider2D> ().size;
							spawnedObjectReal.startingSpriteBoxColliderOffset = spawnedObjectReal.transform.GetChild (0).GetComponent<BoxCollider2D> ().offset;
						}
					}
					// Outside HomeBase the server network-spawns non-simple objects, passing the
					// NetworkIdentity asset ID when pooled.
					if (gc.serverPlayer && !spawnedObjectReal.simpleObject) {
                        if (gc.levelType != "HomeBase") { //no network objects in base
							if (gc.objectPools) {
                            NetworkServer.Spawn(spawnedObjectRealGO, spawnedObjectRealGO.GetComponent<NetworkIdentity>().assetId);
                            } else {
                            NetworkServer.Spawn(spawnedObjectRealGO);
                            }
						}
					} else if (!gc.clientControlling) { //client itself does NOT require these client-version objects; the host also doesn't (it has the server version); but a fake host needs these (it's a client)
						spawnedObjectReal.removeClientVersion = true;

						gc.objectRealListTemp.Add (spawnedObjectReal);
					}
				}
				}
			}
			// Reached whether the object was kept, rejected or blocked by maxCount; only the
			// out-of-bounds case returns earlier, having set this itself.
			spawner.spawned = true;
		}
	}
}
