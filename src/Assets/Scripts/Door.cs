/*
 * A level door that opens, closes, locks and can be rigged with a detonator. SpawnActions wires
 * the two helper children, sizes the collider by facing and marks the wall tile as a door.
 * OpenDoor and CloseDoor toggle the collider, the sprite and the tile info together and start a
 * half-second cooldown. Players open the door by interacting with it and any agent opens it by
 * walking into it, with locks checked against keys for the door's starting chunk. Unlocking a
 * prison door frees its prisoners and pays skill points to the static freerAgent.
 */
using UnityEngine;

public class Door : ObjectReal
{
	/// <summary>
	/// FreeFromPrison reads and clears this; it must be set before the prison is freed for points
	/// to be awarded.
	/// </summary>
	public static Agent freerAgent;

	public DoorHelper doorHelper;

	public DoorHelper2 doorHelper2;

	public string doorHelperDir;

	public string doorType;

	public bool open;

	public bool locked;

	/// <summary>
	/// Lock sets this and Unlock does not clear it, so it records that the door was ever locked;
	/// only RevertAllVars resets it.
	/// </summary>
	public bool wasLocked;

	public bool hasDetonator;

	public int placedDetonatorInitial;

	public bool outsideDoor;

	public bool canComeIn;

	public bool openingOwnCheck;

	public int prisonDoor;

	public bool prisonWallDown;

	/// <summary>
	/// Seconds left before a collision may open the door again; ObjectUpdate counts it down.
	/// </summary>
	public float doorCooldown;

	public Agent distributedKey;

	/// <summary>
	/// Runs on both a fresh Awake and RecycleAwake, so pooled doors get the same fixed settings;
	/// RevertAllVars resets the per-door state.
	/// </summary>
	public void SetVars()
	{
		isDoor = true;
		noInterest = true;
		noShadow = true;
		damageAccumulates = false;
		damageThreshold = 30;
		noiseHitVol = 2;
		collidersDontDisappear = true;
		importantToClient = true;
		alwaysVisibleRogueVision = true;
		hasUpdate = true;
		doorType = "Normal";
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		doorHelperDir = string.Empty;
		doorType = "Normal";
		open = false;
		locked = false;
		wasLocked = false;
		hasDetonator = false;
		placedDetonatorInitial = 0;
		outsideDoor = false;
		canComeIn = false;
		openingOwnCheck = false;
		prisonDoor = 0;
		prisonWallDown = false;
		doorCooldown = 0f;
		distributedKey = null;
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	public void SpawnActions(Vector3 spawnPosition2, Vector3 spawnPosition3, int ownedByID, int myStartingChunk, string tempDir, int myExtraVar, BoxCollider2D boxCollider2D, tk2dTileMap tilemapWalls)
	{
		doorHelper = base.transform.Find("DoorHelper").GetComponent<DoorHelper>();
		doorHelper.transform.position = spawnPosition2;
		doorHelper.objectName = "DoorHelper";
		doorHelper.owner = ownedByID;
		doorHelper.startingChunk = myStartingChunk;
		doorHelper.startingPosition = base.transform.position;
		doorHelper.door = this;
		doorHelper2 = base.transform.Find("DoorHelper2").GetComponent<DoorHelper2>();
		doorHelper2.transform.position = spawnPosition3;
		doorHelper2.objectName = "DoorHelper2";
		doorHelper2.owner = ownedByID;
		doorHelper2.startingChunk = myStartingChunk;
		doorHelper2.startingPosition = base.transform.position;
		doorHelper2.door = this;
		doorHelperDir = tempDir;
		direction = tempDir;
		extraVar = myExtraVar;
		// An extra value of 1 spawns the door locked.
		if (extraVar == 1)
		{
			Lock();
		}
		int num = 0;
		int num2 = 0;
		tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out num, out num2);
		// West and east doors get a thin, tall collider; every other direction gets a wide, short
		// one raised slightly.
		if (tempDir == "W" || tempDir == "E")
		{
			boxCollider2D.size = new Vector2(0.24f, 0.84f);
			boxCollider2D.offset = new Vector2(0f, -0.02f);
		}
		else
		{
			boxCollider2D.size = new Vector2(0.64f, 0.44f);
			boxCollider2D.offset = new Vector2(0f, 0.1f);
		}
		// The grid indices come from the door's own position in the wall tilemap.
		gc.tileInfo.tileArray[num, num2].wallMaterial = wallMaterialType.Door;
	}

	public override void ObjectUpdate()
	{
		if (doorCooldown > 0f)
		{
			doorCooldown -= Time.deltaTime;
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (gc.levelType == "Tutorial")
		{
			gc.tutorial.InteractedDoor();
		}
		// A locked door with a key for this chunk is unlocked, the key is consumed and the door
		// opens; without a key there is only a knock. An open door closes unless a live agent
		// stands on DoorHelper2.
		if (locked)
		{
			if (HasKey(agent))
			{
				Unlock();
				DestroyKeyItem("Key");
				OpenDoor(agent);
			}
			else
			{
				gc.audioHandler.Play(this, "DoorKnock");
			}
		}
		else if (open)
		{
			if (!DoorBlocked(true))
			{
				CloseDoor(agent);
			}
		}
		else
		{
			OpenDoor(agent);
		}
		StopInteraction();
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		// The cooldown check stops a just-closed door from being reopened at once by an agent
		// still touching it.
		if (open || doorCooldown > 0f || !collidingObject.CompareTag("Agent"))
		{
			return;
		}
		Agent agent = (Agent)collidingObject;
		// The door opens for an unlocked door, a key holder, or a non-player with the same owner
		// and starting chunk as the door.
		if (!locked || HasKey(agent) || (agent.isPlayer == 0 && agent.ownerID == owner && agent.startingChunk == startingChunk))
		{
			OpenDoor(agent);
		}
	}

	public bool HasKey(Agent myAgent)
	{
		if (myAgent.inventory == null)
		{
			return false;
		}
		foreach (InvItem invItem in myAgent.inventory.InvItemList)
		{
			// A key matches when its chunk list includes this door's starting chunk.
			if (invItem.invItemName == "Key" && invItem.chunks.Contains(startingChunk))
			{
				return true;
			}
		}
		return false;
	}

	public bool DoorBlocked(bool checkAgents)
	{
		// Only live, non-null agents on DoorHelper2 block closing; passing false always reports
		// the door as unblocked.
		if (checkAgents && doorHelper2 != null)
		{
			for (int i = 0; i < doorHelper2.agentsOnDoorHelper.Count; i++)
			{
				Agent agent = doorHelper2.agentsOnDoorHelper[i];
				if (agent != null && !agent.dead)
				{
					return true;
				}
			}
		}
		return false;
	}

	public void OpenDoor(Agent myAgent)
	{
		OpenDoor(myAgent, false);
	}

	public void OpenDoor(Agent myAgent, bool remoteOperate)
	{
		if (open || destroyed)
		{
			return;
		}
		// A non-remote opening of a rigged door explodes it instead of opening it; remote
		// operation bypasses this.
		if (hasDetonator && !remoteOperate)
		{
			DoorDetonatorExplode();
			return;
		}
		open = true;
		doorCooldown = 0.5f;
		objectCollider.enabled = false;
		objectSprite.meshRenderer.enabled = false;
		gc.tileInfo.ToggleDoorAtPosition(tr.position.x, tr.position.y, false, true);
		if (gc.levelType == "Tutorial" && myAgent != null && myAgent.isPlayer > 0)
		{
			gc.tutorial.OpenedDoor();
		}
		// Non-player agents get the AI sound variant; a null agent gets the player sound.
		if (myAgent != null && myAgent.isPlayer == 0)
		{
			gc.audioHandler.Play(this, "DoorOpenAI");
		}
		else
		{
			gc.audioHandler.Play(this, "DoorOpen");
		}
	}

	public void CloseDoor(Agent myAgent)
	{
		CloseDoor(myAgent, false);
	}

	public void CloseDoor(Agent myAgent, bool remoteOperate)
	{
		if (!open || destroyed)
		{
			return;
		}
		open = false;
		doorCooldown = 0.5f;
		objectCollider.enabled = true;
		objectSprite.meshRenderer.enabled = true;
		gc.tileInfo.ToggleDoorAtPosition(tr.position.x, tr.position.y, false, false);
		if (myAgent != null && myAgent.isPlayer == 0)
		{
			gc.audioHandler.Play(this, "DoorCloseAI");
		}
		else
		{
			gc.audioHandler.Play(this, "DoorClose");
		}
	}

	public void Lock()
	{
		locked = true;
		wasLocked = true;
	}

	public void Unlock()
	{
		locked = false;
		// Unlocking a prison door frees its prisoners unless the prison wall is already down.
		if (prisonObject > 0 && !prisonWallDown)
		{
			FreeFromPrison("Door");
		}
	}

	public void ToggleLock()
	{
		if (locked)
		{
			Unlock();
		}
		else
		{
			// Locking also closes the door.
			Lock();
			CloseDoor(null, true);
		}
	}

	public void Disarm()
	{
		hasDetonator = false;
		placedDetonatorInitial = 0;
		Unlock();
	}

	public void DoorDetonatorExplode()
	{
		// Does nothing unless a detonator is present or was initially placed; otherwise it clears
		// both and the lock before exploding and destroying the door.
		if (!hasDetonator && placedDetonatorInitial == 0)
		{
			return;
		}
		hasDetonator = false;
		placedDetonatorInitial = 0;
		locked = false;
		Explosion explosion = gc.spawnerMain.SpawnExplosion(this, tr.position, "Normal");
		explosion.realSource = this;
		DestroyMe(explosion);
	}

	public void FreeFromPrison(string freeType)
	{
		int freedCount = 0;
		// Counts the live non-player prisoners of this prison and chunk; this count is the number
		// of skill points awarded.
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent.prisoner == prisonObject && agent.startingChunk == startingChunk && agent.isPlayer == 0 && !agent.dead)
			{
				freedCount++;
			}
		}
		// Scans the whole level grid at levelSizeAxis * 16 tiles per side, e.g. 4 gives 64 by 64.
		int tileCount = gc.loadLevel.levelSizeAxis * 16;
		for (int x = 0; x < tileCount; x++)
		{
			for (int y = 0; y < tileCount; y++)
			{
				TileData tileData = gc.tileInfo.tileArray[x, y];
				if (tileData.prison == prisonObject && tileData.chunkID == startingChunk)
				{
					tileData.prisonOpened = true;
				}
			}
		}
		if (freeType == "Wall")
		{
			locked = false;
		}
		if (freerAgent != null && freerAgent.isPlayer > 0 && freedCount > 0)
		{
			freerAgent.skillPoints.AddPoints("FreedPrisoner", freedCount);
		}
		freerAgent = null;
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// The tile is toggled only on the first destroy call, while destroying is still false.
		if (!destroying)
		{
			gc.tileInfo.ToggleDoorAtPosition(tr.position.x, tr.position.y, true, true);
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.DestroyedDoor();
			}
		}
		base.DestroyMe(damagerObject);
	}
}
