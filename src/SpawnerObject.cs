/*
 * Turns an object spawner placed in a chunk into a live level object. Awake removes the spawner at
 * once on peers that neither host nor control the client. Otherwise spawn picks the final object
 * name, enforces the prefab's maxCount, and creates the object from the pool or by instantiation.
 * It then makes a Yes/No spawn decision. "No" unregisters and discards the object. "Yes" sets
 * ownership and chunk data, resolves a facing from walls and chunk mirroring or rotation, sizes
 * colliders, shifts it, and registers it for networking. After both outcomes the spawner marks
 * itself spawned and destroys itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class SpawnerObject : Spawner
{
	public string direction;

	public SpawnerObject()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.spawnerType = "Object";
		// Only the server player or a controlling client keeps object spawners. Other peers drop
		// this one from loadLevel.spawners before destroying it, so the loader never calls spawn
		// on it.
		if (!this.gc.serverPlayer && !this.gc.clientControlling)
		{
			this.spawned = true;
			this.gc.loadLevel.spawners.Remove(base.gameObject);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public override void spawn(string objectRealName)
	{
		// A spawner standing on a tile with tracks spawns nothing.
		if (this.gc.tileInfo.GetTileData(base.transform.position).tracks)
		{
			this.spawned = true;
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		// The spawner may sit one or two levels below its Chunk, so the grandparent is tried when
		// the parent has none.
		Chunk chunk = this.transform.parent.GetComponent<Chunk>();
		if (chunk == null)
		{
			chunk = base.transform.parent.transform.parent.GetComponent<Chunk>();
		}
		// On theme 1, the first Generator spawned in a Hideout or Factory becomes Generator2. Once
		// any Generator2 exists in objectRealList, later ones stay plain Generators.
		if (this.gc.levelTheme == 1 && objectRealName == "Generator" && (chunk.description == "Hideout" || chunk.description == "Factory"))
		{
			bool flag = true;
			using (List<ObjectReal>.Enumerator enumerator = this.gc.objectRealList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ObjectReal objectReal = enumerator.Current;
					if (objectReal.objectName == "Generator2")
					{
						flag = false;
					}
				}
			}
			if (flag)
			{
				objectRealName = "Generator2";
			}
		}
		// flag2 records that a SwitchBasic was replaced by a barrel on themes 2 and 3. It is
		// stored on the object as wasSwitch.
		bool flag2 = false;
		if (objectRealName == "SwitchBasic")
		{
			if (this.gc.levelTheme == 2 && (chunk.description == "Hideout" || chunk.description == "Factory"))
			{
				objectRealName = "SlimeBarrel";
				flag2 = true;
			}
			else if (this.gc.levelTheme == 3 && (chunk.description == "Hideout" || chunk.description == "Factory"))
			{
				objectRealName = "ExplodingBarrel";
				flag2 = true;
			}
		}
		// num counts live objects with the same final name. For example, with maxCount 3 and three
		// existing, nothing is created, but the spawner is still destroyed at the end.
		int num = 0;
		for (int i = 0; i < this.gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal2 = this.gc.objectRealList[i];
			if (objectReal2.objectName == objectRealName)
			{
				num++;
			}
		}
		this.objectRealPrefab = this.gr.objectPrefabDic[objectRealName];
		if (num < this.objectRealPrefab.GetComponent<ObjectReal>().maxCount)
		{
			// Despite its name, this is the spawn position: the spawner's x and y with z fixed at
			// -0.7.
			Vector3 velocity = new Vector3(base.transform.position.x, base.transform.position.y, -0.7f);
			GameObject gameObject = null;
			if (this.gc.objectPools)
			{
				gameObject = this.gc.poolsScene.SpawnObjectReal(objectRealName, this.objectRealPrefab, velocity);
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate(this.objectRealPrefab, velocity, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
			}
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			gameObject.name = string.Concat(new object[]
			{
				objectRealName,
				" (",
				component.UID,
				")"
			});
			component.objectName = objectRealName;
			component.scenarioChoice = this.scenarioChoice;
			component.wasSwitch = flag2;
			// The spawn decision is overwritten in order. dontSpawn gives "No", then
			// spawnChanceSpecial replaces it with a random pick keyed by name plus difficulty
			// (e.g. "GeneratorSpawnChance2"). The generator cap and the between-walls test can
			// only force "No".
			string text = "Yes";
			if (component.dontSpawn)
			{
				text = "No";
			}
			if (component.spawnChanceSpecial)
			{
				int difficulty = this.gc.FindScenarioDifficulty(component);
				text = this.rnd.RandomSelect(component.objectName + "SpawnChance" + difficulty, "Others");
			}
			if (objectRealName == "Generator" || objectRealName == "Generator2")
			{
				// num excludes the new object and counts only its own name. The fifth Generator is
				// refused, while Generator and Generator2 are capped separately.
				if (num >= 4)
				{
					text = "No";
				}
			}
			if (component.destroyIfBetweenWalls)
			{
				int num2;
				int num3;
				this.gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(component.transform.position.x, component.transform.position.y), out num2, out num3);
				// Tile coordinates above 157 are treated as out of bounds. The spawner and the new
				// object are both destroyed, and spawn returns before the normal ending.
				if (num2 > 157 || num3 > 157)
				{
					Debug.LogError(string.Concat(new object[]
					{
						component,
						" out of bounds in ",
						chunk
					}));
					this.spawned = true;
					UnityEngine.Object.Destroy(base.gameObject);
					component.DestroyMe();
					return;
				}
				if (this.gc.tileInfo.DestroyIfBetweenWalls(component.transform.position))
				{
					text = "No";
				}
			}
			// On "No" the already created object is removed from the game's lookup, object lists
			// and quest lists, and its graph update is applied. Then it is deactivated if its type
			// can be pooled, or destroyed otherwise.
			if (text == "No")
			{
				this.gc.playfieldObjectDic.Remove(component.UID);
				this.gc.objectRealList.Remove(component);
				this.gc.objectRealListActive.Remove(component);
				this.gc.objectRealListAnimator.Remove(component);
				this.gc.objectRealListAnimatedSprite.Remove(component);
				this.gc.objectRealListUpdate.Remove(component);
				this.gc.objectRealListWithDestroyed.Remove(component);
				this.gc.quests.RemoveObjectFromQuestLists(component);
				this.gc.quests.bigQuestObjectList.Remove(component);
				component.graphUpdateScene.Apply();
				if (this.gc.objectPools)
				{
					if (this.gc.poolsScene.CanPoolObject(objectRealName))
					{
						gameObject.SetActive(false);
					}
					else
					{
						UnityEngine.Object.Destroy(gameObject);
					}
				}
				else
				{
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			else if (text == "Yes")
			{
				// ownerID is used only when it is set and ownedByID is 0. Otherwise ownedByID
				// wins, even when it is 0. Level shape 2 overrides both with owner 1.
				if (this.ownerID != 0 && this.ownedByID == 0)
				{
					component.owner = this.ownerID;
				}
				else
				{
					component.owner = this.ownedByID;
				}
				if (this.gc.levelShape == 2)
				{
					component.owner = 1;
				}
				component.startingChunk = this.startingChunk;
				component.startingChunkReal = chunk;
				if (chunk != null)
				{
					component.hasStartingChunkReal = true;
				}
				component.startingChunkRealDescription = chunk.description;
				component.startingSector = chunk.sector;
				component.chunkFunctionType = chunk.functionType;
				component.startingPosition = base.transform.position;
				component.transform.SetParent(this.gc.objectRealsNest.transform);
				component.extraVar = this.extraVar;
				component.important = this.important;
				// Objects that never move are marked static.
				if (!component.movingObject)
				{
					component.gameObject.isStatic = true;
				}
				component.AdjustZ();
				// text2 becomes the final facing after wall detection, chunk mirroring and
				// rotation. Later sprite, collider, shift and door logic read it.
				string text2 = "N";
				// A Door or Window without a direction only logs an error. Its facing then falls
				// to the default "S" below.
				if (this.direction == string.Empty && (component.objectName == "Door" || component.objectName == "Window"))
				{
					Debug.LogError(string.Concat(new object[]
					{
						"Direction Missing for ",
						component,
						" in ",
						chunk
					}));
				}
				else if (this.direction == string.Empty && component.faceAwayFromWalls)
				{
					// The facing comes from world tiles, so chunk mirroring and rotation are
					// skipped. The object faces away from the first wall found, checking north,
					// south, west, then east. For example, a wall at y+1 gives "S". With no wall,
					// direction stays empty and the default "S" applies.
					this.skipRotations = true;
					int x;
					int y;
					this.tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out x, out y);
					if (this.tileInfo.tileArray[x, y + 1].wallMaterial != 0)
					{
						this.direction = "S";
					}
					else if (this.tileInfo.tileArray[x, y - 1].wallMaterial != 0)
					{
						this.direction = "N";
					}
					else if (this.tileInfo.tileArray[x - 1, y].wallMaterial != 0)
					{
						this.direction = "E";
					}
					else if (this.tileInfo.tileArray[x + 1, y].wallMaterial != 0)
					{
						this.direction = "W";
					}
				}
				else if (this.direction == string.Empty && component.faceAwayFromWallsFlipEW)
				{
					// This variant only faces E or W. A W facing mirrors the sprite here, because
					// skipRotations stops the later mirroring step. With no wall on either side,
					// Random.Range(0, 2) yields 0 or 1 for an even choice.
					this.skipRotations = true;
					int x2;
					int y2;
					this.tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out x2, out y2);
					if (this.tileInfo.tileArray[x2 - 1, y2].wallMaterial != 0)
					{
						this.direction = "E";
					}
					else if (this.tileInfo.tileArray[x2 + 1, y2].wallMaterial != 0)
					{
						this.direction = "W";
						component.transform.localScale = new Vector3(-component.transform.localScale.x, component.transform.localScale.y, component.transform.localScale.z);
					}
					else
					{
						int num4 = UnityEngine.Random.Range(0, 2);
						if (num4 == 0)
						{
							this.direction = "E";
						}
						else
						{
							this.direction = "W";
							component.transform.localScale = new Vector3(-component.transform.localScale.x, component.transform.localScale.y, component.transform.localScale.z);
						}
					}
				}
				else if (this.direction == string.Empty)
				{
					this.skipRotations = true;
				}
				// Any value other than N, S, E or W is normalized to "S".
				switch (this.direction)
				{
				case "N":
					text2 = "N";
					break;
				case "S":
					text2 = "S";
					break;
				case "E":
					text2 = "E";
					break;
				case "W":
					text2 = "W";
					break;
				default:
					text2 = "S";
					break;
				}
				// Authored facings follow the chunk's layout. X reversal swaps E and W, Y reversal
				// swaps N and S, and rotation 1 maps N→W, S→E, E→N, W→S. They apply in that order,
				// so "E" in an X-reversed, rotated chunk becomes W, then S.
				if (chunk.chunkDirX == "Reverse" && !this.skipRotations)
				{
					string text3 = text2;
					switch (text3)
					{
					case "N":
						text2 = "N";
						break;
					case "S":
						text2 = "S";
						break;
					case "E":
						text2 = "W";
						break;
					case "W":
						text2 = "E";
						break;
					}
				}
				if (chunk.chunkDirY == "Reverse" && !this.skipRotations)
				{
					string text3 = text2;
					switch (text3)
					{
					case "N":
						text2 = "S";
						break;
					case "S":
						text2 = "N";
						break;
					case "E":
						text2 = "E";
						break;
					case "W":
						text2 = "W";
						break;
					}
				}
				if (chunk.chunkRotate == 1 && !this.skipRotations)
				{
					string text3 = text2;
					switch (text3)
					{
					case "N":
						text2 = "W";
						break;
					case "S":
						text2 = "E";
						break;
					case "E":
						text2 = "N";
						break;
					case "W":
						text2 = "S";
						break;
					}
				}
				// Two-way objects show W by mirroring the E sprite. This happens only for authored
				// directions that went through rotation. Four-way objects swap sprites instead,
				// below.
				if (this.direction != string.Empty)
				{
					if (!this.skipRotations)
					{
						if (!component.fourDirection)
						{
							if (text2 == "W")
							{
								component.transform.localScale = new Vector3(-component.transform.localScale.x, component.transform.localScale.y, component.transform.localScale.z);
							}
						}
					}
				}
				// The body collider is on the root or on a child named ObjectColliderChild. If
				// neither exists, the exception is swallowed and boxCollider2D stays null.
				BoxCollider2D boxCollider2D = component.GetComponent<BoxCollider2D>();
				try
				{
					if (boxCollider2D == null)
					{
						boxCollider2D = component.transform.Find("ObjectColliderChild").GetComponent<BoxCollider2D>();
					}
				}
				catch
				{
				}
				// Child 0's collider is required. If it is missing, the exception skips the
				// remaining preset lines silently. A Huge object also gets z from its y, e.g. y =
				// 1.6 gives -2 + 2.0 × 100 / 100000 = -1.998.
				try
				{
					BoxCollider2D component2 = component.transform.GetChild(0).GetComponent<BoxCollider2D>();
					string colliderSize = component.colliderSize;
					switch (colliderSize)
					{
					case "Wide":
						if (boxCollider2D != null)
						{
							boxCollider2D.size = new Vector2(0.64f, 0.24f);
							boxCollider2D.offset = new Vector2(0f, 0.04f);
						}
						component2.size = new Vector2(0.56f, 0.64f);
						component2.offset = new Vector2(0f, 0f);
						break;
					case "Long":
						if (boxCollider2D != null)
						{
							boxCollider2D.size = new Vector2(0.4f, 0.28f);
							boxCollider2D.offset = new Vector2(0f, -0.18f);
						}
						component2.size = new Vector2(0.56f, 1f);
						component2.offset = new Vector2(0f, -0.08f);
						break;
					case "Huge":
					{
						if (boxCollider2D != null)
						{
							boxCollider2D.size = new Vector2(1.04f, 0.68f);
							boxCollider2D.offset = new Vector2(0f, 0.02f);
						}
						component2.size = new Vector2(1.12f, 1.12f);
						component2.offset = new Vector2(0f, 0f);
						Vector3 vector = new Vector3(component.transform.position.x, component.transform.position.y, -2f + (component.transform.position.y + 0.4f) * 100f / 100000f);
						component.transform.position = vector;
						component.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -0.000001f);
						break;
					}
					default:
						if (boxCollider2D != null)
						{
							boxCollider2D.size = new Vector2(0.4f, 0.28f);
							boxCollider2D.offset = new Vector2(0f, 0.06f);
						}
						component2.size = new Vector2(0.56f, 0.56f);
						component2.offset = new Vector2(0f, 0f);
						break;
					}
				}
				catch
				{
				}
				// A wall-attached object marks its own tile and the neighbor opposite its facing:
				// W marks x+1, S marks y+1. This matches where the faceAwayFromWalls logic found
				// the wall.
				if (component.attachedToWall)
				{
					TileData tileData = this.gc.tileInfo.GetTileData(component.tr.position);
					this.gc.tileInfo.tileArray[tileData.posX, tileData.posY].isNearAttachedObject = true;
					if (text2 == "W")
					{
						this.gc.tileInfo.tileArray[tileData.posX + 1, tileData.posY].isNearAttachedObject = true;
					}
					else if (text2 == "E")
					{
						this.gc.tileInfo.tileArray[tileData.posX - 1, tileData.posY].isNearAttachedObject = true;
					}
					else if (text2 == "S")
					{
						this.gc.tileInfo.tileArray[tileData.posX, tileData.posY + 1].isNearAttachedObject = true;
					}
					else if (text2 == "N")
					{
						this.gc.tileInfo.tileArray[tileData.posX, tileData.posY - 1].isNearAttachedObject = true;
					}
				}
				if (component.shiftTowardWalls)
				{
					component.ShiftTowardWalls();
				}
				else if (component.shiftTowardWallsExclusive)
				{
					component.ShiftTowardWallsExclusive(text2);
				}
				else if (component.objectName != "Door" && component.objectName != "Window" && component.objectName != "DoorHelper" && component.objectName != "DoorHelper2" && component.objectName != "WindowHelper" && component.objectName != "Counter" && component.objectName != "Bars")
				{
					component.shiftAmountS = -0.16f;
					int x3;
					int y3;
					this.tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out x3, out y3);
					if (this.tileInfo.tileArray[x3, y3 - 1].wallMaterial != 0)
					{
						component.transform.position = new Vector3(component.transform.position.x, component.transform.position.y - component.shiftAmountS, component.transform.position.z);
					}
				}
				// Four-way objects swap to sprites named with an E, W or N suffix, and S uses the
				// base name. E and W also narrow the body collider to 0.32 wide and the sprite
				// collider to 0.4.
				if (component.fourDirection)
				{
					BoxCollider2D component3 = component.transform.GetChild(0).GetComponent<BoxCollider2D>();
					if (text2 == "E")
					{
						component.ChangeSprite(component.objectName + "E");
						component.startingObjectSprite = component.objectName + "E";
						if (boxCollider2D != null)
						{
							boxCollider2D.size = new Vector2(0.32f, 0.28f);
							boxCollider2D.offset = new Vector2(-0f, 0.06f);
						}
						component3.size = new Vector2(0.4f, 0.56f);
						component3.offset = new Vector2(0f, 0f);
					}
					else if (text2 == "W")
					{
						component.ChangeSprite(component.objectName + "W");
						component.startingObjectSprite = component.objectName + "W";
						if (boxCollider2D != null)
						{
							boxCollider2D.size = new Vector2(0.32f, 0.28f);
							boxCollider2D.offset = new Vector2(0f, 0.06f);
						}
						component3.size = new Vector2(0.4f, 0.56f);
						component3.offset = new Vector2(0f, 0f);
					}
					else if (text2 == "N")
					{
						component.ChangeSprite(component.objectName + "N");
						component.startingObjectSprite = component.objectName + "N";
					}
					else if (text2 == "S")
					{
						component.ChangeSprite(component.objectName);
						component.startingObjectSprite = component.objectName;
					}
				}
				// For doors and windows, vector2 is the point 0.64 ahead in the facing direction.
				// positionLocation is a smaller offset: 0.26 for N, none for S, 0.14 for E and W.
				// Both are handed to SpawnActions, and they stay zero for other objects.
				Vector3 vector2 = Vector3.zero;
				Vector3 positionLocation = Vector3.zero;
				if (component.objectName == "Door" || component.objectName == "Window")
				{
					string text4 = text2;
					switch (text4)
					{
					case "N":
						vector2 = new Vector3(base.transform.position.x, base.transform.position.y + 0.64f, component.transform.position.z);
						positionLocation = new Vector3(base.transform.position.x, base.transform.position.y + 0.26f, component.transform.position.z);
						break;
					case "S":
						vector2 = new Vector3(base.transform.position.x, base.transform.position.y - 0.64f, component.transform.position.z);
						positionLocation = new Vector3(base.transform.position.x, base.transform.position.y, component.transform.position.z);
						break;
					case "E":
						vector2 = new Vector3(base.transform.position.x + 0.64f, base.transform.position.y, component.transform.position.z);
						positionLocation = new Vector3(base.transform.position.x + 0.14f, base.transform.position.y, component.transform.position.z);
						break;
					case "W":
						vector2 = new Vector3(base.transform.position.x - 0.64f, base.transform.position.y, component.transform.position.z);
						positionLocation = new Vector3(base.transform.position.x - 0.14f, base.transform.position.y, component.transform.position.z);
						break;
					}
				}
				// The stored direction is the fully transformed facing, not the authored one.
				component.direction = text2;
				if (component.objectName == "Door")
				{
					// The cast assumes any object named Door is a Door component. Window below
					// relies on the same pairing.
					Door component4 = (Door)component;
					component4.SpawnActions(vector2, positionLocation, this.ownedByID, this.startingChunk, text2, this.extraVar, boxCollider2D, this.tilemapWalls);
				}
				if (component.objectName == "Window")
				{
					Window component5 = (Window)component;
					component5.SpawnActions(vector2, positionLocation, this.ownedByID, this.startingChunk, text2, this.extraVar, boxCollider2D, this.tilemapWalls);
				}
				if (component.spr != null)
				{
					if (component.objectName != "Door")
					{
						if (component.objectName != "Window")
						{
							// The sprite height in hundredths is truncated to an int. A height
							// that gives 79, such as 0.795, raises the object 0.08 and lowers the
							// collider offset by 0.08, so the collider stays put in world space.
							int num5 = (int)(component.spr.GetBounds().size.y * 100f);
							if (num5 == 79)
							{
								component.tr.position = new Vector3(component.tr.position.x, component.tr.position.y + 0.08f, component.tr.position.z);
								boxCollider2D.offset = new Vector2(boxCollider2D.offset.x, boxCollider2D.offset.y - 0.08f);
							}
						}
					}
				}
				// View-blocking objects move to layer 8.
				if (component.blocksView)
				{
					component.gameObject.layer = 8;
				}
				// In multiplayer the final collider and sprite placements are recorded as starting
				// values. The server network-spawns non-simple objects outside HomeBase, using the
				// pool's assetId when pooling is on. Simple objects, and all objects on non-server
				// peers, take the else branch. There, if clientControlling is off, they are
				// flagged removeClientVersion and queued in objectRealListTemp.
				if (this.gc.multiplayerMode)
				{
					if (boxCollider2D != null)
					{
						component.startingBoxColliderSize = boxCollider2D.size;
						component.startingBoxColliderOffset = boxCollider2D.offset;
					}
					if (component.transform.childCount > 0)
					{
						component.startingObjectSpritePosition = component.transform.GetChild(0).transform.localPosition;
						if (component.transform.GetChild(0).GetComponent<BoxCollider2D>() != null)
						{
							component.startingSpriteBoxColliderSize = component.transform.GetChild(0).GetComponent<BoxCollider2D>().size;
							component.startingSpriteBoxColliderOffset = component.transform.GetChild(0).GetComponent<BoxCollider2D>().offset;
						}
					}
					if (this.gc.serverPlayer && !component.simpleObject)
					{
						if (!(this.gc.levelType == "HomeBase"))
						{
							if (this.gc.objectPools)
							{
								NetworkServer.Spawn(gameObject, gameObject.GetComponent<NetworkIdentity>().assetId);
							}
							else
							{
								NetworkServer.Spawn(gameObject);
							}
						}
					}
					else if (!this.gc.clientControlling)
					{
						component.removeClientVersion = true;
						this.gc.objectRealListTemp.Add(component);
					}
				}
			}
		}
		// Every path that reaches here consumes the spawner, whether or not an object was kept.
		this.spawned = true;
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
