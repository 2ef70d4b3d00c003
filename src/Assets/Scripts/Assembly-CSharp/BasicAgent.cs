using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

// Spawns agents from spawners placed in chunks.
public class BasicAgent : MonoBehaviour
{
	// References to commonly used things, to avoid GetComponent.
	private GameController gc;
	private GameResources gr;

	// RandomSelection script reference.
	public RandomSelection rnd;

	// DEPRECATED/NOT USED
	public GameObject chunkPrefab;

	// LoadLevel script reference.
	public LoadLevel loadLevel;
	public TileInfo tileInfo;

	// The wall tilemap used to find the tile an agent spawns on.
	public tk2dTileMap tilemapWalls;

	// Agent names to IDs for switch statements.
	private static Dictionary<string, int> agentSwitchMap;

	// Get references to commonly used things, to avoid GetComponent.
	public void GetInfo()
	{
		// Get references to commonly used things, to avoid GetComponent.
		this.gc = GameController.gameController;
		// GetInfo must run before Spawn, which reads these references without looking them up
		// again.
		this.gr = this.gc.gameResources;
		this.rnd = this.gc.scriptObject.GetComponent<RandomSelection>();
		this.loadLevel = this.gc.scriptObject.GetComponent<LoadLevel>();
		this.tileInfo = this.gc.scriptObject.GetComponent<TileInfo>();
		this.tilemapWalls = this.tileInfo.tilemapWalls;
	}

	// Spawns the agent as defined by the spawner, handling networking, pools, etc.
	public void Spawn(SpawnerBasic spawner, string agentName, Vector2 myPos, Vector2 myScale)
	{
		// Only the server decides what agents to spawn, except in the home base.
		if (!this.gc.serverPlayer && this.gc.levelType != "HomeBase")
		{
			// Marking the spawner as spawned stops a client from handling it again. On a client
			// the agent only exists if the server spawns it over the network further down.
			spawner.spawned = true;
			return;
		}

		// Don't spawn agents on dangerous tiles (except Bouncers), holes or tracks.
		TileData tileData = this.gc.tileInfo.GetTileData(myPos);
		// Bouncers are the only agents allowed on dangerous tiles. Holes and tracks are refused
		// for every agent.
		if ((tileData.dangerousToWalk && agentName != "Bouncer") || tileData.hole || tileData.tracks)
		{
			spawner.spawned = true;
			return;
		}

		// Which chunk is spawning this agent?
		Chunk startingChunkReal = spawner.startingChunkReal;

		// Here we find out if we should switch to the other gangbanger variant when one is already in this chunk.
		if (agentName == "Gangbanger" || agentName == "GangbangerB")
		{
			// We search all of the agents for the other gangbanger variant.
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				// This is the agent we are currently checking.
				Agent agent = this.gc.agentList[i];

				// There is already the other gangbanger variant here.
				if ((agentName == "Gangbanger" && agent.agentName == "GangbangerB") || (agentName == "GangbangerB" && agent.agentName == "Gangbanger"))
				{
					// It has to be in the same chunk.
					if (agent.startingChunk == spawner.startingChunk)
					{
						// The loop breaks on the first matching agent, so there is one 66% roll
						// per spawn however many of the other variant share this chunk.
						if (this.gc.percentChance(66))
						{
							if (agentName == "Gangbanger")
							{
								agentName = "GangbangerB";
							}
							else
							{
								agentName = "Gangbanger";
							}
						}
						break;
					}
				}
			}
		}

		// Replace CopB with Cop2.
		else if (agentName == "CopB")
		{
			// CopB always becomes Cop2. Because this chain is else-if, the theme and challenge
			// check below only runs for names other than Gangbanger, GangbangerB and CopB.
			agentName = "Cop2";
		}
		else if (this.gc.levelTheme == 4 || this.gc.levelTheme == 5 || this.gc.challenges.Contains("SupercopsReplaceCops"))
		{
			// Supercops replace cops on these level themes or with the challenge.
			if (agentName == "Cop")
			{
				agentName = "Cop2";
			}
		}

		// Spawn Gangbangers instead of Cop2 when the level says so.
		if (agentName == "Cop2" && this.gc.loadLevel.replaceCopWithGangbanger)
		{
			// This runs before the NoGangbangers challenge check, so a Cop2 turned into a
			// Gangbanger can still be switched or replaced by those challenges.
			agentName = "Gangbanger";
		}

		// No Gangbanger/Gangbanger B enemies challenge.
		if (agentName == "Gangbanger" || agentName == "GangbangerB")
		{
			if (this.gc.challenges.Contains("NoGangbangers") && !this.gc.challenges.Contains("NoGangbangersB"))
			{
				agentName = "GangbangerB";
			}
			else if (this.gc.challenges.Contains("NoGangbangersB") && !this.gc.challenges.Contains("NoGangbangers"))
			{
				agentName = "Gangbanger";
			}
			else if (this.gc.challenges.Contains("NoGangbangers") && this.gc.challenges.Contains("NoGangbangersB"))
			{
				// Both variants are excluded, so pick one of these agents instead.
				agentName = this.gc.Choose<string>("Hobo", "DrugDealer", new string[]
				{
					"Thief"
				});
			}
		}

		// No more than two drug dealers in the level.
		if (agentName == "DrugDealer")
		{
			// Only non-player drug dealers count. The agent being spawned isn't in agentList yet,
			// so with two already present this one becomes a Hobo.
			int num2 = 0;

			// Search all agents for drug dealers.
			for (int k = 0; k < this.gc.agentList.Count; k++)
			{
				// Found a drug dealer.
				if (this.gc.agentList[k].agentName == "DrugDealer" && this.gc.agentList[k].isPlayer == 0)
				{
					num2++;
				}
			}

			// If this level already has two drug dealers.
			if (num2 >= 2)
			{
				// Switch to a hobo instead, unless this is an owned agent in a drug den.
				if (spawner.ownerID == 0 || !(startingChunkReal.description == "DrugDen"))
				{
					// An owned agent in a DrugDen chunk keeps the DrugDealer name even above the
					// limit.
					agentName = "Hobo";
				}
			}
		}

		// More intense enemies on later levels.
		if ((!this.gc.challenges.Contains("QuickGame") && this.gc.sessionDataBig.curLevelEndless > 9) || (this.gc.challenges.Contains("QuickGame") && this.gc.sessionDataBig.curLevelEndless > 6))
		{
			// Replace Guard with Guard2.
			if (agentName == "Guard")
			{
				// Guards upgrade from endless level 10 onward, or from level 7 in QuickGame.
				agentName = "Guard2";
			}
		}

		// We start off spawning the object at the exact position.
		Vector3 position = new Vector3(myPos.x, myPos.y, 0f);
		GameObject gameObject = null;

		// Take a new agent from the pools if we're supposed to, otherwise instantiate one.
		// IF THE AGENT WITH THIS NAME ISN'T FOUND IT'S POOL IS NULL AND SO THE SCENE IS NULL ON THE NEXT LINE
		if (this.gc.agentPools)
		{
			gameObject = this.gc.poolsScene.SpawnAgent(agentName, position);
		}
		else
		{
			gameObject = UnityEngine.Object.Instantiate<GameObject>(this.loadLevel.agentPrefab, position, Quaternion.Euler(0f, 0f, 0f));
		}
		Agent component = gameObject.GetComponent<Agent>();

		// Give the game object a helpful name so it shows in the hierarchy with a UID.
		gameObject.name = agentName + " (" + component.UID + ")";

		// Initialize the agent from the spawner.
		component.agentName = agentName;
		component.objectName = agentName;
		component.mult_NotPlayer = false;

		// Use ownedByID when the spawner has no ownerID of its own.
		if (spawner.ownedByID != 0 && spawner.ownerID == 0)
		{
			// The spawner's own ownerID wins. ownedByID is used only when ownerID is 0.
			component.ownerID = spawner.ownedByID;
		}
		else
		{
			component.ownerID = spawner.ownerID;
		}
		component.SetDefaultGoal(spawner.defaultGoal);
		component.patrolNum = spawner.patrolNum;
		component.startingChunk = spawner.startingChunk;
		component.curChunk = spawner.startingChunk;
		component.startingChunkReal = startingChunkReal;
		if (component.startingChunkReal != null)
		{
			component.hasStartingChunkReal = true;
		}
		component.startingChunkRealDescription = startingChunkReal.description;
		component.startingSector = startingChunkReal.sector;
		component.chunkFunctionType = startingChunkReal.functionType;
		component.startingPosition = myPos;
		component.scenarioChoice = spawner.scenarioChoice;
		component.extraVar = spawner.extraVar;
		component.oma.modProtectsProperty = spawner.protectsProperty;

		// Whether this agent is important.
		component.important = spawner.important;
		component.spawnedInChunk = true;
		component.SetTraversable("Normal");
		if (this.gc.scaledDown)
		{
			// Scaled-down games draw agents at 66% size on X and Y.
			component.tr.localScale = new Vector3(0.66f, 0.66f, 1f);
		}

		// Find out what direction we can initially go in.
		int num3 = 0;
		string text = string.Empty;
		if (spawner.direction == string.Empty)
		{
			// Let us decide for ourselves, based on tiles, which direction we can probably go in.
			spawner.skipRotations = true;
			// Directions found from the tiles below are already in world space. skipRotations
			// stops the chunk flips and rotation from being applied on top of them.
			int x;
			int y;
			this.tilemapWalls.GetTileAtPosition(new Vector2(myPos.x, myPos.y), out x, out y);

			// Out of bounds tile position.
			if (x > 157 || y > 157)
			{
				// Remove the agent.
				Debug.LogError(component + " out of bounds in " + component.startingChunkReal);
				// The spawner is marked spawned before the agent is destroyed so it is not
				// retried.
				spawner.spawned = true;
				component.DestroyMe();
				return;
			}

			// If the tile above this one and the one two above are not walls, we can go up/north.
			if (this.tileInfo.tileArray[x, y + 1].wallMaterial == 0 && this.tileInfo.tileArray[x, y + 2].wallMaterial == 0)
			{
				// Letters are appended in N, S, E, W order so the result spells the case labels
				// below. For example, free north and east gives "NE". All four free gives "NSEW",
				// which falls to the default case. The result is stored on the spawner, so a later
				// spawn from it skips the tile checks.
				spawner.direction += "N";
			}

			// As above, but down/south.
			if (this.tileInfo.tileArray[x, y - 1].wallMaterial == 0 && this.tileInfo.tileArray[x, y - 2].wallMaterial == 0)
			{
				spawner.direction += "S";
			}

			// As above, but right/east.
			if (this.tileInfo.tileArray[x + 1, y].wallMaterial == 0 && this.tileInfo.tileArray[x + 2, y].wallMaterial == 0)
			{
				spawner.direction += "E";
			}

			// Ibid, left/west.
			if (this.tileInfo.tileArray[x - 1, y].wallMaterial == 0 && this.tileInfo.tileArray[x - 2, y].wallMaterial == 0)
			{
				spawner.direction += "W";
			}

			// No direction found with two free tiles, so only check the adjacent tile.
			if (spawner.direction == string.Empty)
			{
				// The tile above isn't a wall.
				if (this.tileInfo.tileArray[x, y + 1].wallMaterial == 0)
				{
					// This fallback only checks the adjacent tile. If it also finds nothing, the
					// direction stays empty and the default case picks any of the four.
					spawner.direction += "N";
				}

				// As above, but in the direction of S/down
				if (this.tileInfo.tileArray[x, y - 1].wallMaterial == 0)
				{
					spawner.direction += "S";
				}

				// As above, but in the direction of E/right
				if (this.tileInfo.tileArray[x + 1, y].wallMaterial == 0)
				{
					spawner.direction += "E";
				}

				// As above, but in the direction of W/left
				if (this.tileInfo.tileArray[x - 1, y].wallMaterial == 0)
				{
					spawner.direction += "W";
				}
			}
		}

		// Random starting direction.
		switch (spawner.direction)
		{
			// A single possible direction.
			case "N":
				text = "N";
				break;
			case "S":
				text = "S";
				break;
			case "E":
				text = "E";
				break;
			case "W":
				text = "W";
				break;
			case "NSE":
				// Integer Random.Range excludes its maximum, so this yields 0, 1 or 2. The default
				// branch is never reached.
				switch (UnityEngine.Random.Range(0, 3))
				{
					case 0:
						text = "N";
						break;
					case 1:
						text = "S";
						break;
					case 2:
						text = "E";
						break;
					default:
						text = "N";
						break;

				}
				break;
			case "NSW":
				switch (UnityEngine.Random.Range(0, 3))
				{
					case 0:
						text = "N";
						break;
					case 1:
						text = "S";
						break;
					case 2:
						text = "W";
						break;
					default:
						text = "N";
						break;

				}
				break;
			case "NEW":
				switch (UnityEngine.Random.Range(0, 3))
				{
					case 0:
						text = "N";
						break;
					case 1:
						text = "E";
						break;
					case 2:
						text = "W";
						break;
					default:
						text = "N";
						break;

				}
				break;
			case "SEW":
				switch (UnityEngine.Random.Range(0, 3))
				{
					case 0:
						text = "S";
						break;
					case 1:
						text = "E";
						break;
					case 2:
						text = "W";
						break;
					default:
						text = "S";
						break;

				}
				break;
			case "NE":
				switch (UnityEngine.Random.Range(0, 2))
				{
					case 0:
						text = "N";
						break;
					case 1:
						text = "E";
						break;
					default:
						text = "N";
						break;

				}
				break;
			case "NW":
				switch (UnityEngine.Random.Range(0, 2))
				{
					case 0:
						text = "N";
						break;
					case 1:
						text = "W";
						break;
					default:
						text = "N";
						break;

				}
				break;
			case "SE":
				switch (UnityEngine.Random.Range(0, 2))
				{
					case 0:
						text = "S";
						break;
					case 1:
						text = "E";
						break;
					default:
						text = "S";
						break;

				}
				break;
			case "SW":
				switch (UnityEngine.Random.Range(0, 2))
				{
					case 0:
						text = "S";
						break;
					case 1:
						text = "W";
						break;
					default:
						text = "S";
						break;

				}
				break;
			case "NS":
				switch (UnityEngine.Random.Range(0, 2))
				{
					case 0:
						text = "N";
						break;
					case 1:
						text = "S";
						break;
					default:
						text = "N";
						break;

				}
				break;
			case "EW":
				switch (UnityEngine.Random.Range(0, 2))
				{
					case 0:
						text = "E";
						break;
					case 1:
						text = "W";
						break;
					default:
						text = "E";
						break;

				}
				break;

			// Any direction.
			default:
				// This covers "NSEW", an empty direction and any spelling not listed above, such
				// as "EN".
				switch (UnityEngine.Random.Range(0, 4))
				{
					case 0:
						text = "N";
						break;
					case 1:
						text = "S";
						break;
					case 2:
						text = "E";
						break;
					case 3:
						text = "W";
						break;

					// Default is N.
					default:
						text = "N";
						break;
				}
				break;
		}

		// Flip the starting direction in chunks reversed on X.
		if (startingChunkReal.chunkDirX == "Reverse" && !spawner.skipRotations)
		{
			// A chunk reversed on X mirrors east and west. North and south are unchanged.
			switch (text)
			{
				case "N":
					text = "N";
					break;
				case "S":
					text = "S";
					break;
				case "E":
					text = "W";
					break;
				case "W":
					text = "E";
					break;
			}
		}

		// Similar flip/reverse, but for Y.
		if (startingChunkReal.chunkDirY == "Reverse" && !spawner.skipRotations)
		{
			// A chunk reversed on Y mirrors north and south.
			switch (text)
			{
				case "N":
					text = "S";
					break;
				case "S":
					text = "N";
					break;
				case "E":
					text = "E";
					break;
				case "W":
					text = "W";
					break;
			}
		}

		// Rotate the starting direction in rotated chunks.
		if (startingChunkReal.chunkRotate == 1 && !spawner.skipRotations)
		{
			// Rotation runs after both flips and turns each direction a quarter turn. In angle
			// terms that is +90: N (90) becomes W (180), and S (270) becomes E (0).
			switch (text)
			{
				case "N":
					text = "W";
					break;
				case "S":
					text = "E";
					break;
				case "E":
					text = "N";
					break;
				case "W":
					text = "S";
					break;
			}
		}

		// Convert the direction to the starting angle.
		switch (text)
		{
			case "N":
				// Angles are degrees counter-clockwise from east: E 0, N 90, W 180, S 270.
				num3 = 90;
				break;
			case "S":
				num3 = 270;
				break;
			case "E":
				num3 = 0;
				break;
			case "W":
				num3 = 180;
				break;
		}

		// Face the agent in its starting direction.
		component.startingDir = text;
		component.transform.GetComponent<Movement>().RotateToAngleTransform(num3);
		component.startingAngle = num3;

		// Multiplayer setup and network spawning.
		if (this.gc.multiplayerMode)
		{
			// Each relation is set at most once per object, since the didSetRelPlayer flags are
			// checked first.
			if (!component.objectMult.didSetRelPlayer2)
			{
				component.objectMult.SetRelPlayer(2, 4);
			}
			if (!component.objectMult.didSetRelPlayer3)
			{
				component.objectMult.SetRelPlayer(3, 4);
			}
			if (!component.objectMult.didSetRelPlayer4)
			{
				component.objectMult.SetRelPlayer(4, 4);
			}

			// Agents in the home base aren't spawned over the network.
			if (this.gc.levelType != "HomeBase")
			{
				// Spawn the agent over the network.
				if (this.gc.agentPools)
				{
					// Pooled agents are spawned with the pool's asset id rather than the object's
					// own, so clients create them through that id.
					NetworkServer.Spawn(gameObject, this.gc.poolsScene.agentAssetId);
				}
				else
				{
					NetworkServer.Spawn(gameObject);
				}
			}
		}

		// We spawned the agent.
		spawner.spawned = true;

		// Finish recycling a recycled agent.
		if (component.recyclingAgent)
		{
			// The flag is cleared before RecycleStart so a recycled agent runs its restart once.
			component.recyclingAgent = false;
			component.RecycleStart();
		}
	}
}
