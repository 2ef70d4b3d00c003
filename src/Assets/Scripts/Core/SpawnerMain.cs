/*
 * Builds the in-world objects the game spawns at runtime: item sprites and their highlights,
 * wreckage that spills from a source, thrown item weapons, floor decals, noises, holes, water,
 * conveyor belts and dangers. Items, noises and decals come from their prefab's Spawn call, while
 * holes, water and belts are created with Instantiate and have their colliders sized from a tile
 * scale. Every method reads shared game state through this.gc, mainly serverPlayer and
 * multiplayerMode, which decide whether work runs locally, goes to the server or is spawned on the
 * network. Dangers for holes and belts can be deferred by coroutines that wait each frame until a
 * load flag is set.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public partial class SpawnerMain : MonoBehaviour
{
	/// <summary>
	/// Puts the item's sprite on itemImage, copies that sprite id onto the highlight sprite of
	/// newItem, and picks a stack sprite for money; every step that can throw is caught so the rest
	/// of the method still runs.
	/// </summary>
	public void SpawnItemSprite(InvItem item, tk2dSprite itemImage, Item newItem)
	{
		itemImage.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.itemsMaterial;
		// Any exception from SetSprite is swallowed, so the highlight and money steps below still
		// run.
		try
		{
			itemImage.SetSprite(this.gc.spawnerMain.itemSprites, item.spriteName);
		}
		catch
		{
		}
		try
		{
			// On non-server players each call makes a new copy of itemsMaterial with lightUpShader
			// and stores it in itemLightUp.
			if (!this.gc.serverPlayer)
			{
				this.itemLightUp = UnityEngine.Object.Instantiate<Material>(this.itemsMaterial);
				this.itemLightUp.shader = this.gc.lightUpShader;
			}
			newItem.objectSprite.sprH.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.itemsMaterial;
			if (!this.gc.serverPlayer)
			{
				// Clients first show the "Clear" frame; the SetSprite on the next line replaces it
				// when it succeeds.
				newItem.objectSprite.sprH.SetSprite(newItem.objectSprite.sprH.GetSpriteIdByName("Clear"));
			}
			// The id is read before the money branch below changes itemImage, so a money highlight
			// keeps the base sprite id.
			newItem.objectSprite.sprH.SetSprite(itemImage.spriteId);
		}
		catch
		{
			// Fallback when the sprH path fails: each renderer gets its own try so one missing
			// piece doesn't stop the others, and the numbers 1 to 4 in the logs show which step
			// failed.
			try
			{
				try
				{
					newItem.objectSprite.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.itemsMaterial;
				}
				catch
				{
					Debug.LogError("Couldn't set highlight for item 1: " + newItem);
				}
				try
				{
					newItem.objectSprite.spr.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.itemsMaterial;
				}
				catch
				{
					Debug.LogError("Couldn't set highlight for item 2: " + newItem);
				}
				try
				{
					newItem.objectSprite.sprH.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.itemsMaterial;
				}
				catch
				{
					Debug.LogError("Couldn't set highlight for item 3: " + newItem);
				}
				// If no child named "Highlight" exists, Find returns null and the exception lands
				// in the outer catch (message 4), which also skips the "SPAWNN" log.
				newItem.objectSprite.transform.Find("Highlight").GetComponent<tk2dSprite>().SetSprite(itemImage.spriteId);
				Debug.LogError("SPAWNN");
			}
			catch
			{
				Debug.LogError("Couldn't set highlight for item 4: " + newItem);
			}
		}
		// Money picks a sprite from its count: 1 gives MoneyA with shadow 6, 2 to 5 gives MoneyB
		// with shadow 4, 6 to 9 gives MoneyC with shadow 4. Any other count (0, negative, 10 or
		// more) keeps the current sprite and sets shadow 3. Example: a count of 7 gives MoneyC and
		// 4.
		if (item.invItemName == "Money")
		{
			if (item.invItemCount == 1)
			{
				itemImage.SetSprite(itemImage.GetSpriteIdByName("MoneyA"));
				item.shadowOffset = 6;
			}
			else if (item.invItemCount > 1 && item.invItemCount <= 5)
			{
				itemImage.SetSprite(itemImage.GetSpriteIdByName("MoneyB"));
				item.shadowOffset = 4;
			}
			else if (item.invItemCount > 5 && item.invItemCount < 10)
			{
				itemImage.SetSprite(itemImage.GetSpriteIdByName("MoneyC"));
				item.shadowOffset = 4;
			}
			else
			{
				item.shadowOffset = 3;
			}
		}
	}

	/// <summary>
	/// Spawns a wreckage piece showing item's sprite, tints it if burnt, and spills it 70 to 89
	/// units away, pushed off spillAwayObject when one is given.
	/// </summary>
	public Item SpawnWreckage(Vector3 itemPos, InvItem item, PlayfieldObject sourceObject, PlayfieldObject spillAwayObject, bool burntWall = false)
	{
		// The depth is random in the given range, so each piece gets its own z.
		Vector3 position = new Vector3(itemPos.x, itemPos.y, UnityEngine.Random.Range(-0.78f, -1.82f));
		Item item2 = this.wreckagePrefab.Spawn(position);
		item2.DoEnable();
		// The sprite sits on the first child of the first child of tr; this relies on the prefab's
		// hierarchy.
		tk2dSprite component = item2.tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
		// The name is the item name followed by the UID in brackets, e.g. "Chair" with UID 12
		// gives "Chair (12)".
		item2.name = string.Concat(new object[]
		{
			item.invItemName,
			" (",
			item2.UID,
			")"
		});
		item2.invItem = item;
		item.equipped = false;
		item2.itemName = item.invItemName;
		item2.isWreckage = true;
		if (this.gc.scaledDown)
		{
			item2.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		component.SetSprite(component.GetSpriteIdByName(item.spriteName));
		component.transform.localPosition = Vector3.zero;
		component.color = Color.white;
		// A burnt source tints the piece only when it is not an Agent; burntWall applies the same
		// tint whatever the source is.
		if (sourceObject != null && sourceObject.burnt && sourceObject.playfieldObjectType != "Agent")
		{
			component.color = this.gc.burntColor;
			item2.burnt = true;
		}
		if (burntWall)
		{
			component.color = this.gc.burntColor;
			item2.burnt = true;
		}
		// Sprites whose name contains "Wall" enable the animator and play "ItemJump 2" from the
		// start. Other sprites only play "ItemStop" and leave the animator's enabled state as it
		// was.
		if (item.spriteName.Contains("Wall"))
		{
			item2.animator.enabled = true;
			item2.animator.Play("ItemJump 2", -1, 0f);
		}
		else
		{
			item2.animator.Play("ItemStop", -1, 0f);
		}
		// The check makes no difference: justSpilled ends up true in every case.
		if (!item2.justSpilled)
		{
			item2.justSpilled = true;
		}
		item2.source = sourceObject;
		// Random.Range with ints excludes the maximum, so the distance is 70 to 89.
		int desiredDistanceAway = UnityEngine.Random.Range(70, 90);
		if (spillAwayObject == null)
		{
			item2.GetComponent<Movement>().Spill(desiredDistanceAway, null, null);
		}
		else
		{
			item2.GetComponent<Movement>().Spill(desiredDistanceAway, null, spillAwayObject.go);
		}
		// FakeStart runs last, after every field and the spill have been set.
		item2.FakeStart();
		return item2;
	}

	/// <summary>
	/// Spawns a thrown item at z 0 under itemTransform. It carries a fresh one-count InvItem with
	/// the same name, while itemCount keeps the stack count of the passed item.
	/// </summary>
	public Item SpawnItemWeapon(Vector3 itemPos, InvItem item, ObjectReal objectItem, Agent owner)
	{
		Vector3 position = new Vector3(itemPos.x, itemPos.y, 0f);
		Item item2 = this.itemPrefab.Spawn(position);
		item2.DoEnable();
		tk2dSprite component = item2.tr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
		item2.tr.parent = this.itemTransform;
		item2.name = string.Concat(new object[]
		{
			item.invItemName,
			" (",
			item2.UID,
			")"
		});
		item2.owner = owner;
		// owner is only dereferenced in multiplayer, so a null owner throws there only.
		if (this.gc.multiplayerMode)
		{
			item2.ownerID = owner.objectNetID;
		}
		InvItem invItem = new InvItem();
		invItem.invItemName = item.invItemName;
		invItem.invItemCount = 1;
		invItem.ItemSetup(false);
		item2.invItem = invItem;
		item2.itemName = item.invItemName;
		item2.itemCount = item.invItemCount;
		item2.isRealItem = true;
		// Only the first entry of contents is kept; contents must not be null.
		if (item.contents.Count > 0)
		{
			item2.firstContents = item.contents[0];
		}
		if (this.gc.scaledDown)
		{
			item2.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		// A "TossItem" takes its sprite from objectItem's objectName in the object atlas, so
		// objectItem must be set in that case. Other items use the item atlas with the passed
		// item's spriteName.
		if (invItem.invItemName == "TossItem")
		{
			invItem.spriteName = objectItem.objectName;
			item2.spriteName = objectItem.objectName;
			component.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.objectRealsMaterial;
			component.SetSprite(this.gc.spawnerMain.objectSprites, invItem.spriteName);
		}
		else
		{
			component.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.itemsMaterial;
			component.SetSprite(this.gc.spawnerMain.itemSprites, item.spriteName);
		}
		component.transform.localPosition = Vector3.zero;
		item2.animator.Play("ItemStop", -1, 0f);
		// Only the server calls ThrowAsWeapon; every peer marks the item airborne.
		if (this.gc.serverPlayer)
		{
			item2.ThrowAsWeapon();
		}
		item2.airborne = true;
		// A multiplayer server spawns the object on the network with its asset id after setup,
		// then calls RefreshAll on the player agent's objectMultAgent.
		if (this.gc.multiplayerMode && this.gc.serverPlayer)
		{
			NetworkServer.Spawn(item2.gameObject, item2.GetComponent<NetworkIdentity>().assetId);
			this.gc.playerAgent.objectMultAgent.RefreshAll();
		}
		item2.FakeStart();
		return item2;
	}

	/// <summary>
	/// Takes a decal from the pool at z 0 and adds it to floorDecalsList whatever its type. An
	/// unknown decalType sets no sprite and no rotation.
	/// </summary>
	public void SpawnFloorDecal(Vector3 decalPos, string decalType)
	{
		Vector3 position = new Vector3(decalPos.x, decalPos.y, 0f);
		GameObject gameObject = ObjectPoolExtensions.Spawn(this.floorDecalPrefab, position);
		tk2dSprite component = gameObject.GetComponent<tk2dSprite>();
		this.gc.floorDecalsList.Add(gameObject);
		switch (decalType)
		{
		case "Explosion":
		{
			component.SetSprite("ExplosionDecal");
			// Range(0, 4) yields 0 to 3, so the decal turns 0, 90, 180 or 270 degrees; e.g. 2
			// gives 180.
			int num = UnityEngine.Random.Range(0, 4);
			gameObject.transform.rotation = Quaternion.Euler(0f, 0f, (float)(num * 90));
			break;
		}
		case "BloodExplosion":
		{
			component.SetSprite("BloodDecal");
			int num = UnityEngine.Random.Range(0, 4);
			gameObject.transform.rotation = Quaternion.Euler(0f, 0f, (float)(num * 90));
			break;
		}
		case "BloodExplosionGhost":
		{
			component.SetSprite("BloodGhostDecal");
			int num = UnityEngine.Random.Range(0, 4);
			gameObject.transform.rotation = Quaternion.Euler(0f, 0f, (float)(num * 90));
			break;
		}
		}
	}

	/// <summary>
	/// The shorter overloads pass null, false and null for the parameters they leave out.
	/// </summary>
	public Noise SpawnNoise(Vector3 noisePos, float noiseVolume, PlayfieldObject sourceObject, string noiseType = null)
	{
		return this.SpawnNoise(noisePos, noiseVolume, sourceObject, noiseType, null, false, null);
	}

	public Noise SpawnNoise(Vector3 noisePos, float noiseVolume, PlayfieldObject sourceObject, string noiseType, Agent searchAgentSource)
	{
		return this.SpawnNoise(noisePos, noiseVolume, sourceObject, noiseType, searchAgentSource, false, null);
	}

	public Noise SpawnNoise(Vector3 noisePos, float noiseVolume, PlayfieldObject sourceObject, string noiseType, Agent searchAgentSource, bool dontAttract)
	{
		return this.SpawnNoise(noisePos, noiseVolume, sourceObject, noiseType, searchAgentSource, dontAttract, null);
	}

	/// <summary>
	/// A client both sends the noise to the server through objectMult and spawns a local copy. A
	/// missing source, search agent or target is sent as NetworkInstanceId.Invalid.
	/// </summary>
	public Noise SpawnNoise(Vector3 noisePos, float noiseVolume, PlayfieldObject sourceObject, string noiseType, Agent searchAgentSource, bool dontAttract, Agent targetAgent)
	{
		if (!this.gc.serverPlayer)
		{
			NetworkInstanceId invalid = NetworkInstanceId.Invalid;
			NetworkInstanceId invalid2 = NetworkInstanceId.Invalid;
			NetworkInstanceId invalid3 = NetworkInstanceId.Invalid;
			if (sourceObject != null)
			{
				invalid = sourceObject.objectNetID;
			}
			if (searchAgentSource != null)
			{
				invalid2 = searchAgentSource.objectNetID;
			}
			if (targetAgent != null)
			{
				invalid3 = targetAgent.objectNetID;
			}
			this.gc.playerAgent.objectMult.SpawnNoise(noisePos, noiseVolume, invalid, noiseType, invalid2, dontAttract, invalid3);
		}
		// Noises sit at z -5, whatever z noisePos has.
		Vector3 position = new Vector3(noisePos.x, noisePos.y, -5f);
		Noise noise = this.noisePrefab.Spawn(position);
		noise.DoEnable();
		noise.tr = noise.transform;
		noise.playfieldObject = sourceObject;
		if (sourceObject != null)
		{
			// This saves where the source was when the noise spawned; later movement of the source
			// does not change it.
			noise.playfieldObjectPos = sourceObject.tr.position;
		}
		if (searchAgentSource != null)
		{
			noise.searchAgentSource = searchAgentSource;
		}
		noise.dontAttract = dontAttract;
		noise.targetAgent = targetAgent;
		noise.volume = noiseVolume;
		noise.type = noiseType;
		noise.curPosition = noisePos;
		// SetupNoise runs after all fields are assigned.
		noise.SetupNoise();
		return noise;
	}

	/// <summary>
	/// Checks once per frame until loadLevel.startedSetupMore is set, then spawns the hole; the
	/// Hole it returns is dropped.
	/// </summary>
	public IEnumerator SpawnHoleLate(PlayfieldObject playfieldObject, Vector3 holePos, Vector3 holeScale, Quaternion holeRot, bool spawnDanger, bool networkHole)
	{
		while (!this.gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		this.SpawnHole(playfieldObject, holePos, holeScale, holeRot, spawnDanger, networkHole);
		yield break;
	}

	/// <summary>
	/// Makes a hole from the plain or network prefab and sizes its collider from a tile scale of
	/// 0.64 per unit. A positive rotation z component swaps the axes. Example: scale (3, 2)
	/// unrotated gives 3*0.64-0.64 = 1.28 by 2*0.64-0.48 = 0.8.
	/// </summary>
	public Hole SpawnHole(PlayfieldObject playfieldObject, Vector3 holePos, Vector3 holeScale, Quaternion holeRot, bool spawnDanger, bool networkHole)
	{
		Vector3 position = new Vector3(holePos.x, holePos.y, -0.7f);
		GameObject original = this.gc.spawnerMain.holePrefab;
		if (networkHole)
		{
			original = this.gc.spawnerMain.holeNetworkPrefab;
		}
		// The object is created without rotation; holeRot only changes how the collider is sized.
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(original, position, Quaternion.Euler(0f, 0f, 0f));
		Hole component = gameObject.GetComponent<Hole>();
		BoxCollider2D component2 = gameObject.GetComponent<BoxCollider2D>();
		if (holeRot.z > 0f)
		{
			component2.size = new Vector2(holeScale.y * 0.64f - 0.64f, holeScale.x * 0.64f - 0.48f);
		}
		else
		{
			component2.size = new Vector2(holeScale.x * 0.64f - 0.64f, holeScale.y * 0.64f - 0.48f);
		}
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.24f, gameObject.transform.position.z);
		// This reads the collider size set above, so it must run after it. Example: 1.28 by 0.8
		// gives a no-walk zone of 1.92 by 1.44.
		component.noWalkZone.size = new Vector2(gameObject.GetComponent<BoxCollider2D>().size.x + 0.64f, gameObject.GetComponent<BoxCollider2D>().size.y + 0.64f);
		component.playfieldObject = playfieldObject;
		if (spawnDanger)
		{
			component.danger = this.gc.spawnerMain.SpawnDanger(component, "Hole", "HoleSize");
		}
		// Only a multiplayer server spawns network holes; playfieldObject must not be null here
		// because its objectName is read.
		if (this.gc.multiplayerMode && this.gc.serverPlayer && networkHole)
		{
			component.objectHoleType = playfieldObject.objectName;
			NetworkServer.Spawn(component.gameObject);
		}
		return component;
	}

	/// <summary>
	/// Makes water whose collider is the scaled size plus margins, e.g. scale (2, 1) gives 2.56 by
	/// 1.28. Its no-walk child is switched off, and the starting chunk is recorded only when
	/// myChunk is given.
	/// </summary>
	public Water SpawnWater(PlayfieldObject playfieldObject, Vector3 waterPos, Vector3 waterScale, Quaternion waterRot, bool spawnDanger, Chunk myChunk)
	{
		Vector3 position = new Vector3(waterPos.x, waterPos.y, -0.7f);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.waterPrefab, position, Quaternion.Euler(0f, 0f, 0f));
		Water component = gameObject.GetComponent<Water>();
		BoxCollider2D component2 = gameObject.GetComponent<BoxCollider2D>();
		if (waterRot.z > 0f)
		{
			component2.size = new Vector2(waterScale.y * 0.64f + 1.28f, waterScale.x * 0.64f + 0.64f);
		}
		else
		{
			component2.size = new Vector2(waterScale.x * 0.64f + 1.28f, waterScale.y * 0.64f + 0.64f);
		}
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.24f, gameObject.transform.position.z);
		BoxCollider2D component3 = gameObject.transform.Find("WaterNoWalkZone").GetComponent<BoxCollider2D>();
		component3.gameObject.SetActive(false);
		component.playfieldObject = playfieldObject;
		if (myChunk != null)
		{
			component.hasStartingChunkReal = true;
			component.startingChunk = myChunk.chunkID;
			component.startingChunkReal = myChunk;
		}
		return component;
	}

	/// <summary>
	/// Makes a conveyor belt and sizes its collider. It adds a no-walk zone and danger only where
	/// the tile past the belt's outlet edge is dangerous or a hole, and never in a "Mall" chunk.
	/// </summary>
	public ConveyorBelt SpawnConveyorBelt(PlayfieldObject playfieldObject, Vector3 beltPos, Vector3 beltScale, Quaternion beltRot, string myDir, bool spawnDanger, Chunk myChunk)
	{
		Vector3 position = new Vector3(beltPos.x, beltPos.y, -0.7f);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.conveyorBeltPrefab, position, Quaternion.Euler(0f, 0f, 0f));
		ConveyorBelt component = gameObject.GetComponent<ConveyorBelt>();
		BoxCollider2D component2 = gameObject.GetComponent<BoxCollider2D>();
		if (beltRot.z > 0f)
		{
			component2.size = new Vector2(beltScale.y * 0.64f - 0.32f, beltScale.x * 0.64f - 0.32f);
		}
		else
		{
			component2.size = new Vector2(beltScale.x * 0.64f - 0.32f, beltScale.y * 0.64f - 0.32f);
		}
		// The limits come from beltPos, before the 0.24 upward shift. Example: x 10 with scale x 4
		// gives width 2.24, so minX 8.88 and maxX 11.12.
		component.minX = beltPos.x - component2.size.x / 2f;
		component.maxX = beltPos.x + component2.size.x / 2f;
		component.minY = beltPos.y - component2.size.y / 2f;
		component.maxY = beltPos.y + component2.size.y / 2f;
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.24f, gameObject.transform.position.z);
		component.direction = myDir;
		BoxCollider2D component3 = gameObject.transform.Find("BeltNoWalkZone").GetComponent<BoxCollider2D>();
		TileData tileData = null;
		// For N, S, E or W the tile 0.32 past that edge is tested. If it is a hole or dangerous to
		// walk on, the zone becomes 1.92 deep and moves to that end. Otherwise the zone and the
		// danger are switched off. A null or other direction leaves the zone as the prefab made
		// it.
		string direction = component.direction;
		if (direction != null)
		{
			if (!(direction == "N"))
			{
				if (!(direction == "S"))
				{
					if (!(direction == "E"))
					{
						if (direction == "W")
						{
							tileData = this.gc.tileInfo.GetTileData(new Vector3(gameObject.GetComponent<BoxCollider2D>().bounds.min.x - 0.32f, gameObject.transform.position.y, 0f));
							if (tileData.dangerousToWalk || tileData.hole)
							{
								component3.size = new Vector2(1.92f, gameObject.GetComponent<BoxCollider2D>().size.y + 0.64f);
								component3.transform.position = new Vector2(component3.transform.position.x - gameObject.GetComponent<BoxCollider2D>().size.x / 2f + 0.96f, component3.transform.position.y);
							}
							else
							{
								component3.enabled = false;
								spawnDanger = false;
							}
						}
					}
					else
					{
						tileData = this.gc.tileInfo.GetTileData(new Vector3(gameObject.GetComponent<BoxCollider2D>().bounds.max.x + 0.32f, gameObject.transform.position.y, 0f));
						if (tileData.dangerousToWalk || tileData.hole)
						{
							component3.size = new Vector2(1.92f, gameObject.GetComponent<BoxCollider2D>().size.y + 0.64f);
							// East shifts the zone by half the width minus 0.96; a width of 2.24
							// moves it +0.16.
							component3.transform.position = new Vector2(component3.transform.position.x + gameObject.GetComponent<BoxCollider2D>().size.x / 2f - 0.96f, component3.transform.position.y);
						}
						else
						{
							component3.enabled = false;
							spawnDanger = false;
						}
					}
				}
				else
				{
					tileData = this.gc.tileInfo.GetTileData(new Vector3(gameObject.transform.position.x, gameObject.GetComponent<BoxCollider2D>().bounds.min.y - 0.32f, 0f));
					if (tileData.dangerousToWalk || tileData.hole)
					{
						component3.size = new Vector2(gameObject.GetComponent<BoxCollider2D>().size.x + 0.64f, 1.92f);
						component3.transform.position = new Vector2(component3.transform.position.x, component3.transform.position.y - gameObject.GetComponent<BoxCollider2D>().size.y / 2f + 0.96f);
					}
					else
					{
						component3.enabled = false;
						spawnDanger = false;
					}
				}
			}
			else
			{
				tileData = this.gc.tileInfo.GetTileData(new Vector3(gameObject.transform.position.x, gameObject.GetComponent<BoxCollider2D>().bounds.max.y + 0.32f, 0f));
				if (tileData.dangerousToWalk || tileData.hole)
				{
					component3.size = new Vector2(gameObject.GetComponent<BoxCollider2D>().size.x + 0.64f, 1.92f);
					component3.transform.position = new Vector2(component3.transform.position.x, component3.transform.position.y + gameObject.GetComponent<BoxCollider2D>().size.y / 2f - 0.96f);
				}
				else
				{
					component3.enabled = false;
					spawnDanger = false;
				}
			}
		}
		// myChunk is read without a null check, unlike in SpawnWater.
		component.startingChunk = myChunk.chunkID;
		component.startingChunkReal = myChunk;
		component.startingChunkRealDescription = myChunk.description;
		if (component.startingChunkRealDescription == "Mall")
		{
			component3.enabled = false;
			spawnDanger = false;
		}
		component.playfieldObject = playfieldObject;
		component.noWalkZone = component3;
		if (spawnDanger)
		{
			// The danger is deferred until the load completes, so the return value has no danger
			// yet.
			base.StartCoroutine(this.SpawnConveyorBeltDanger(component));
		}
		return component;
	}

	/// <summary>
	/// Waits one frame at a time for gc.loadComplete, then attaches a danger that has noFlee set.
	/// </summary>
	private IEnumerator SpawnConveyorBeltDanger(ConveyorBelt conveyorBelt)
	{
		while (!this.gc.loadComplete)
		{
			yield return null;
		}
		Danger myDanger = this.gc.spawnerMain.SpawnDanger(conveyorBelt, "ConveyorBelt", "ConveyorBeltSize");
		myDanger.noFlee = true;
		conveyorBelt.danger = myDanger;
		yield break;
	}

	/// <summary>
	/// Passes a null target to the four-argument overload.
	/// </summary>
	public Danger SpawnDanger(PlayfieldObject playfieldObject, string dangerType, string dangerSize)
	{
		return this.SpawnDanger(playfieldObject, dangerType, dangerSize, null);
	}

	/// <summary>
	/// Waits for gc.loadComplete, then spawns the danger; the result is dropped.
	/// </summary>
	private IEnumerator SpawnDangerLate(PlayfieldObject playfieldObject, string dangerType, string dangerSize, Agent dangerTarget)
	{
		while (!this.gc.loadComplete)
		{
			yield return null;
		}
		this.SpawnDanger(playfieldObject, dangerType, dangerSize, dangerTarget);
		yield break;
	}
}
