/*
 * Paints a rectangular floor area onto the shared tile grid. The area is given by a center and a
 * size in tiles, and each tile is 0.64 world units wide. For each cell, Spawn picks a tile offset
 * and material from the floor name and gc.levelTheme, sets flags such as water, ice, hole or
 * conveyorBelt in tileInfo.tileArray, and writes to one of three floor tilemaps chosen by
 * spawner.floorLayer. After the loop it builds at most one object for the whole area: a late hole,
 * a Water object linked to the recorded water cells, a ConveyorBelt turned for chunk flips and
 * rotation, or an ownership collider. GetInfo must run before Spawn or SetExtraFloorParams,
 * because both read the references it caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BasicFloor : MonoBehaviour
{
	/// <summary>
	/// Caches the GameController, its script components and the tilemaps held by TileInfo. The
	/// private gc field is assigned only here, so Spawn cannot run before this.
	/// </summary>
	public void GetInfo()
	{
		this.gc = GameController.gameController;
		this.rnd = this.gc.scriptObject.GetComponent<RandomSelection>();
		this.loadLevel = this.gc.scriptObject.GetComponent<LoadLevel>();
		this.tileInfo = this.gc.scriptObject.GetComponent<TileInfo>();
		this.tilemapWalls = this.tileInfo.tilemapWalls;
		this.tilemapFloors = this.tileInfo.tilemapFloors;
		this.tilemapFloors2 = this.tileInfo.tilemapFloors2;
		this.tilemapFloors3 = this.tileInfo.tilemapFloors3;
		this.tilemapFloors4 = this.tileInfo.tilemapFloors4;
	}

	public void Spawn(SpawnerBasic spawner, string floorName, Vector2 myPos, Vector2 myScale)
	{
		// On theme 2 a FlamePit becomes a Hole before anything else, so it takes the hole case and
		// the late hole spawn after the loop.
		if (this.gc.levelTheme == 2 && floorName == "FlamePit")
		{
			floorName = "Hole";
		}
		// myScale counts tiles, so half of it times 0.64 gives the distance from center to edge.
		// Example: myPos.x 3.2 and myScale.x 3 give edges 2.24 and 4.16, and the loop below visits
		// tile centers 2.56, 3.20 and 3.84.
		float leftEdge = myPos.x - myScale.x / 2f * 0.64f;
		float rightEdge = myPos.x + myScale.x / 2f * 0.64f;
		float bottomEdge = myPos.y - myScale.y / 2f * 0.64f;
		float topEdge = myPos.y + myScale.y / 2f * 0.64f;
		int tileX = 0;
		int tileY = 0;
		// These three lists are filled cell by cell in the loop and used only after it, to link
		// the cells to a single belt or water object.
		List<TileData> conveyorTiles = new List<TileData>();
		List<GameObject> conveyorImages = new List<GameObject>();
		List<Vector2> waterTiles = new List<Vector2>();
		// The swap happens before the loop, so the whole area becomes ice and the Ice return after
		// the loop spawns no Water object.
		if (floorName == "Water" && this.gc.loadLevel.WaterToIce())
		{
			floorName = "Ice";
		}
		// The loop starts half a tile in from each edge, so xPos and yPos are always cell centers.
		for (float xPos = leftEdge + 0.32f; xPos < rightEdge; xPos += 0.64f)
		{
			for (float yPos = bottomEdge + 0.32f; yPos < topEdge; yPos += 0.64f)
			{
				int tileOffset = 0;
				// Rounding to hundredths is written back into the loop variables, so repeated
				// additions of 0.64 cannot build up float error that would change the edge
				// comparisons.
				xPos = Mathf.Round(xPos * 100f) / 100f;
				yPos = Mathf.Round(yPos * 100f) / 100f;
				this.tilemapFloors.GetTileAtPosition(new Vector2(xPos, yPos), out tileX, out tileY);
				// The grid is 160 by 160 cells. When a cell is out of range, the spawner is marked
				// spawned and Spawn stops, and cells already painted stay painted.
				if (tileX > 159 || tileY > 159)
				{
					Debug.LogError(this + " (Floor) out of bounds in " + spawner.startingChunkReal);
					spawner.spawned = true;
					return;
				}
				// For names no case matches, material stays None and tileOffset stays 0.
				// ArenaFloor also leaves material as None.
				floorMaterialType material = floorMaterialType.None;
				switch (floorName)
				{
				case "":
					tileOffset = 0;
					material = floorMaterialType.None;
					break;
				case "Normal":
					if (this.gc.levelTheme == 3 || this.gc.levelTheme == 5)
					{
						tileOffset = 924;
					}
					else if (this.gc.levelTheme == 4)
					{
						tileOffset = 1184;
					}
					else
					{
						tileOffset = 110;
					}
					material = floorMaterialType.Normal;
					break;
				case "MetalFloor":
					tileOffset = 86;
					material = floorMaterialType.MetalFloor;
					break;
				case "GreyTile":
					tileOffset = 13;
					material = floorMaterialType.GreyTile;
					break;
				case "PurpleRug":
					tileOffset = 556;
					material = floorMaterialType.PurpleRug;
					break;
				case "BlueRug":
					tileOffset = 252;
					material = floorMaterialType.BlueRug;
					break;
				case "DarkBlueRug":
					tileOffset = 272;
					material = floorMaterialType.DarkBlueRug;
					break;
				case "GreenRug":
					tileOffset = 212;
					material = floorMaterialType.GreenRug;
					break;
				case "RedRug":
					tileOffset = 232;
					material = floorMaterialType.RedRug;
					break;
				case "BathroomTile":
					tileOffset = 46;
					material = floorMaterialType.BathroomTile;
					break;
				case "Checkerboard":
					tileOffset = 66;
					material = floorMaterialType.Checkerboard;
					break;
				case "Checkerboard2":
					tileOffset = 1356;
					material = floorMaterialType.Checkerboard2;
					break;
				case "OfficeFloor":
					tileOffset = 456;
					material = floorMaterialType.OfficeFloor;
					break;
				case "CasinoFloor":
					tileOffset = 152;
					material = floorMaterialType.CasinoFloor;
					break;
				case "HideoutFloor":
					tileOffset = 172;
					if (this.gc.levelTheme == 1)
					{
						tileOffset = 476;
					}
					material = floorMaterialType.HideoutFloor;
					break;
				case "BankFloor":
					if (this.gc.levelTheme == 5)
					{
						tileOffset = 1356;
					}
					else
					{
						tileOffset = 172;
					}
					material = floorMaterialType.BankFloor;
					break;
				case "HospitalFloor":
					tileOffset = 436;
					material = floorMaterialType.HospitalFloor;
					break;
				case "ArmoryFloor":
					tileOffset = 172;
					material = floorMaterialType.ArmoryFloor;
					break;
				case "PoliceStationFloor":
					tileOffset = 172;
					material = floorMaterialType.PoliceStationFloor;
					break;
				case "FactoryFloor":
					tileOffset = 476;
					material = floorMaterialType.FactoryFloor;
					break;
				case "DrugDenFloor":
					tileOffset = 496;
					material = floorMaterialType.DrugDenFloor;
					break;
				case "PrisonFloor":
					tileOffset = 536;
					material = floorMaterialType.PrisonFloor;
					break;
				case "CaveFloor":
					tileOffset = 736;
					material = floorMaterialType.CaveFloor;
					break;
				case "DirtFloor":
					tileOffset = 756;
					material = floorMaterialType.DirtFloor;
					break;
				case "Bathhouse":
					tileOffset = 824;
					material = floorMaterialType.Bathhouse;
					break;
				case "DanceFloor":
					tileOffset = 844;
					material = floorMaterialType.DanceFloor;
					break;
				case "Gym":
					tileOffset = 864;
					material = floorMaterialType.Gym;
					break;
				case "Mall":
					tileOffset = 884;
					material = floorMaterialType.Mall;
					break;
				case "Posh":
					tileOffset = 904;
					material = floorMaterialType.Posh;
					break;
				case "WoodClean":
					tileOffset = 924;
					material = floorMaterialType.WoodClean;
					break;
				case "WoodSlats":
					tileOffset = 944;
					material = floorMaterialType.WoodSlats;
					break;
				// Bridge only sets the cell flag. The painting step below skips Bridge, and so
				// does the work after the loop.
				case "Bridge":
					material = floorMaterialType.Bridge;
					this.tileInfo.tileArray[tileX, tileY].bridge = true;
					break;
				case "IceRink":
					tileOffset = 984;
					this.tileInfo.tileArray[tileX, tileY].ice = true;
					material = floorMaterialType.IceRink;
					break;
				// Pool goes on layer 2. Its cell is recorded in waterTiles, so it is linked to the
				// single Water object after the loop.
				case "Pool":
					tileOffset = 1024;
					this.tileInfo.tileArray[tileX, tileY].water = true;
					spawner.floorLayer = 2;
					material = floorMaterialType.Pool;
					waterTiles.Add(new Vector2((float)tileX, (float)tileY));
					break;
				// With gc.canalHoles set, the canal is painted straight onto the main floor map as
				// a hole. After the loop it gets a late hole spawn instead of a Water object.
				case "Canal":
					if (!this.gc.canalHoles)
					{
						tileOffset = 1004;
						this.tileInfo.tileArray[tileX, tileY].water = true;
						spawner.floorLayer = 0;
						material = floorMaterialType.Canal;
						waterTiles.Add(new Vector2((float)tileX, (float)tileY));
					}
					else
					{
						tileOffset = 1144;
						TileData tileData = this.tileInfo.tileArray[tileX, tileY];
						tileData.hole = true;
						this.tilemapFloors.SetTile(tileX, tileY, 0, 1);
						tileData.floorMaterialOffset = tileOffset;
						tileData.floorMaterial = floorMaterialType.Hole;
						spawner.floorLayer = 0;
					}
					break;
				case "CityParkFloor":
					if (this.gc.levelTheme == 3)
					{
						tileOffset = 1416;
					}
					else if (this.gc.levelTheme == 5)
					{
						tileOffset = 1396;
					}
					else
					{
						tileOffset = 1044;
					}
					material = floorMaterialType.CityParkFloor;
					break;
				case "CleanTiles":
					tileOffset = 1064;
					material = floorMaterialType.CleanTiles;
					break;
				case "DirtyTiles":
					tileOffset = 1084;
					material = floorMaterialType.DirtyTiles;
					break;
				case "DanceFloorRaised":
					tileOffset = 1124;
					material = floorMaterialType.DanceFloorRaised;
					break;
				case "CleanTilesRaised":
					tileOffset = 1104;
					material = floorMaterialType.CleanTilesRaised;
					break;
				case "SmallTiles":
					tileOffset = 1164;
					material = floorMaterialType.SmallTiles;
					break;
				case "ElectronicPlates":
					tileOffset = 1184;
					material = floorMaterialType.ElectronicPlates;
					break;
				case "SolidPlates":
					tileOffset = 1204;
					material = floorMaterialType.SolidPlates;
					break;
				case "Facility":
					tileOffset = 1224;
					material = floorMaterialType.Facility;
					break;
				case "MetalPlates":
					tileOffset = 1244;
					material = floorMaterialType.MetalPlates;
					break;
				case "Muted":
					tileOffset = 1264;
					material = floorMaterialType.Muted;
					break;
				// On any theme other than 1, 2, 4 or 5, Spawn returns at the first cell: nothing
				// is painted and spawner.spawned is left unset.
				case "Hole":
					if (this.gc.levelTheme != 1 && this.gc.levelTheme != 2 && this.gc.levelTheme != 4 && this.gc.levelTheme != 5)
					{
						return;
					}
					tileOffset = 192;
					this.tileInfo.tileArray[tileX, tileY].hole = true;
					spawner.floorLayer = 2;
					material = floorMaterialType.Hole;
					break;
				// Flame pits exist only on theme 1. Only the server spawns a FlameGrate per cell.
				// A floorLayer of -1 matches none of the painting branches, so the cell gets only
				// the dangerousToWalk flag.
				case "FlamePit":
				{
					if (this.gc.levelTheme != 1)
					{
						return;
					}
					if (this.gc.serverPlayer)
					{
						ObjectReal objectReal = this.gc.spawnerMain.spawnObjectReal(new Vector2((float)tileX * 0.64f, (float)tileY * 0.64f), null, "FlameGrate");
						objectReal.extraVar = 1;
					}
					spawner.floorLayer = -1;
					this.tileInfo.tileArray[tileX, tileY].dangerousToWalk = true;
					material = floorMaterialType.FlamePit;
					break;
				}
				// Belts are allowed on themes 1 and 2, or on theme 3 inside a chunk described as
				// Mall; otherwise Spawn returns. Each cell adds a tile and an image at the same
				// index, and the pairs are matched up after the loop.
				case "ConveyorBelt":
					if (this.gc.levelTheme != 1 && this.gc.levelTheme != 2)
					{
						if (this.gc.levelTheme != 3 || !(spawner.startingChunkReal.description == "Mall"))
						{
							return;
						}
					}
					tileOffset = 628;
					this.tileInfo.tileArray[tileX, tileY].conveyorBelt = true;
					conveyorTiles.Add(this.tileInfo.tileArray[tileX, tileY]);
					conveyorImages.Add(UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.conveyorBeltImagePrefab, new Vector2((float)tileX * 0.64f, (float)tileY * 0.64f), Quaternion.Euler(0f, 0f, 0f)));
					spawner.floorLayer = 2;
					material = floorMaterialType.ConveyorBelt;
					break;
				case "Water":
					tileOffset = 688;
					this.tileInfo.tileArray[tileX, tileY].water = true;
					this.tileInfo.tileArray[tileX, tileY].organic = true;
					spawner.floorLayer = 2;
					material = floorMaterialType.Water;
					waterTiles.Add(new Vector2((float)tileX, (float)tileY));
					break;
				case "Ice":
					tileOffset = 712;
					this.tileInfo.tileArray[tileX, tileY].ice = true;
					this.tileInfo.tileArray[tileX, tileY].organic = true;
					spawner.floorLayer = 2;
					material = floorMaterialType.Ice;
					break;
				case "ArenaFloor":
					tileOffset = 712;
					this.tileInfo.tileArray[tileX, tileY].arenaFloor = true;
					break;
				case "BrickIndoor":
					tileOffset = 1376;
					material = floorMaterialType.BrickIndoor;
					break;
				case "ClearFloor":
					material = floorMaterialType.ClearFloor;
					break;
				case "ClearFloor2":
					material = floorMaterialType.ClearFloor;
					break;
				}
				// ClearFloor and ArenaFloor paint no tile and only claim ownership. They use owner
				// ID 88 unless the spawner holds 55. ClearFloor2 keeps the spawner's own owner ID.
				if (floorName == "ClearFloor" || floorName == "ArenaFloor")
				{
					if (spawner.ownedByID != 55)
					{
						spawner.ownedByID = 88;
					}
					this.SetExtraFloorParams(spawner, tileX, tileY, material);
				}
				else if (floorName == "ClearFloor2")
				{
					this.SetExtraFloorParams(spawner, tileX, tileY, material);
				}
				else if (!(floorName == "Bridge"))
				{
					// spawner.floorLayer picks the target: 0 is tilemapFloors, which also gets
					// owner data through SetExtraFloorParams; 1 is tilemapFloors3; 2 is
					// tilemapFloors4. Layers 1 and 2 keep their own offset and material fields and
					// fill prison only when it is still 0. floorLayer lives on the spawner, so a
					// value set by a case stays in force for every later cell.
					if (spawner.floorLayer == 0)
					{
						this.tilemapFloors.SetTile(tileX, tileY, 0, 1);
						this.tileInfo.tileArray[tileX, tileY].floorMaterialOffset = tileOffset;
						this.SetExtraFloorParams(spawner, tileX, tileY, material);
					}
					else if (spawner.floorLayer == 1)
					{
						this.tilemapFloors3.SetTile(tileX, tileY, 0, 1);
						this.tileInfo.tileArray[tileX, tileY].floorMaterialOffset3 = tileOffset;
						this.tileInfo.tileArray[tileX, tileY].floorMaterial3 = material;
						if (this.tileInfo.tileArray[tileX, tileY].prison == 0)
						{
							this.tileInfo.tileArray[tileX, tileY].prison = spawner.prison;
						}
					}
					else if (spawner.floorLayer == 2)
					{
						this.tilemapFloors4.SetTile(tileX, tileY, 0, 1);
						this.tileInfo.tileArray[tileX, tileY].floorMaterialOffset4 = tileOffset;
						this.tileInfo.tileArray[tileX, tileY].floorMaterial4 = material;
						if (this.tileInfo.tileArray[tileX, tileY].prison == 0)
						{
							this.tileInfo.tileArray[tileX, tileY].prison = spawner.prison;
						}
					}
				}
			}
		}
		// Only a loop that finishes without an early return reaches this point.
		spawner.spawned = true;
		if (floorName == "Hole" || (floorName == "Canal" && this.gc.canalHoles))
		{
			// One hole object covering the full rectangle is spawned through a coroutine on
			// spawnerMain, rather than one per cell.
			this.gc.spawnerMain.StartCoroutine(this.gc.spawnerMain.SpawnHoleLate(null, myPos, myScale, Quaternion.Euler(0f, 0f, 0f), true, false));
		}
		else if (floorName == "Water" || floorName == "Canal" || floorName == "Pool")
		{
			// One Water object spans the area. Every cell recorded in waterTiles gets a reference
			// to it and its UID. Canal cells with canalHoles set were already caught by the hole
			// branch above.
			Chunk startingChunkReal = spawner.startingChunkReal;
			Water waterScript = this.gc.spawnerMain.SpawnWater(null, myPos, myScale, base.transform.rotation, true, startingChunkReal);
			for (int i = 0; i < waterTiles.Count; i++)
			{
				this.tileInfo.tileArray[(int)waterTiles[i].x, (int)waterTiles[i].y].waterReal = waterScript;
				this.tileInfo.tileArray[(int)waterTiles[i].x, (int)waterTiles[i].y].waterRealID = waterScript.UID;
			}
		}
		else
		{
			// Ice, Bridge and CityParkFloor need neither an extra object nor an ownership
			// collider.
			if (floorName == "Ice")
			{
				return;
			}
			if (floorName == "Bridge" || floorName == "CityParkFloor")
			{
				return;
			}
			if (floorName == "ConveyorBelt")
			{
				Chunk beltChunk = spawner.startingChunkReal;
				string beltDirection = "N";
				// Any direction other than N, S, E or W falls back to S.
				switch (spawner.direction)
				{
				case "N":
					beltDirection = "N";
					break;
				case "S":
					beltDirection = "S";
					break;
				case "E":
					beltDirection = "E";
					break;
				case "W":
					beltDirection = "W";
					break;
				default:
					beltDirection = "S";
					break;
				}
				// Three changes apply in order: an X mirror swaps E and W, a Y mirror swaps N and
				// S, and chunkRotate 1 maps N to W, W to S, S to E and E to N. Example: E in a
				// chunk with chunkDirX Reverse and chunkRotate 1 becomes W, then S. skipRotations
				// turns off all three.
				if (beltChunk.chunkDirX == "Reverse" && !spawner.skipRotations)
				{
					string currentDirection = beltDirection;
					switch (currentDirection)
					{
					case "N":
						beltDirection = "N";
						break;
					case "S":
						beltDirection = "S";
						break;
					default:
						if (currentDirection == "E")
						{
							beltDirection = "W";
						}
						else if (currentDirection == "W")
						{
							beltDirection = "E";
						}
						break;
					}
				}
				if (beltChunk.chunkDirY == "Reverse" && !spawner.skipRotations)
				{
					string currentDirection = beltDirection;
					switch (currentDirection)
					{
					case "N":
						beltDirection = "S";
						break;
					case "S":
						beltDirection = "N";
						break;
					default:
						if (currentDirection == "E")
						{
							beltDirection = "E";
						}
						else if (currentDirection == "W")
						{
							beltDirection = "W";
						}
						break;
					}
				}
				if (beltChunk.chunkRotate == 1 && !spawner.skipRotations)
				{
					string currentDirection = beltDirection;
					switch (currentDirection)
					{
					case "N":
						beltDirection = "W";
						break;
					case "S":
						beltDirection = "E";
						break;
					default:
						if (currentDirection == "E")
						{
							beltDirection = "N";
						}
						else if (currentDirection == "W")
						{
							beltDirection = "S";
						}
						break;
					}
				}
				// Every belt cell gets the final direction. Each cell's image, matched by index,
				// is moved under the belt object and added to its imageList.
				ConveyorBelt spawnedBelt = this.gc.spawnerMain.SpawnConveyorBelt(null, myPos, myScale, base.transform.rotation, beltDirection, true, beltChunk);
				GameObject beltObject = spawnedBelt.gameObject;
				ConveyorBelt beltScript = beltObject.GetComponent<ConveyorBelt>();
				for (int j = 0; j < conveyorTiles.Count; j++)
				{
					conveyorTiles[j].direction = beltDirection;
					conveyorImages[j].transform.SetParent(beltObject.transform);
					beltScript.imageList.Add(conveyorImages[j]);
				}
			}
			else
			{
				// Owner resolution matches SetExtraFloorParams: an unset ownedByID takes ownerID,
				// and if that is also 0 it becomes 1. So the check below always passes.
				if (spawner.ownerID != 0 && spawner.ownedByID == 0)
				{
					spawner.ownedByID = spawner.ownerID;
				}
				else if (spawner.ownedByID == 0)
				{
					spawner.ownedByID = 1;
				}
				if (spawner.ownedByID != 0)
				{
					Vector3 position = new Vector3(myPos.x, myPos.y, -0.7f);
					GameObject propertyObject = UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.ownerPropertyColliderPrefab, position, Quaternion.Euler(0f, 0f, 0f));
					BoxCollider2D propertyCollider = propertyObject.GetComponent<BoxCollider2D>();
					// A positive quaternion z, such as about 0.707 for a 90 degree turn, swaps the
					// collider's sides. Example: scale 4 by 2 gives a collider of 1.28 by 2.56.
					if (base.transform.rotation.z > 0f)
					{
						propertyCollider.size = new Vector2(myScale.y * 0.64f, myScale.x * 0.64f);
					}
					else
					{
						propertyCollider.size = new Vector2(myScale.x * 0.64f, myScale.y * 0.64f);
					}
					// The collider is parented under floorPenaltiesNest and tracked in
					// gc.ownerPropertyList.
					propertyObject.transform.SetParent(this.gc.floorPenaltiesNest.transform);
					this.gc.ownerPropertyList.Add(propertyObject);
				}
			}
		}
	}

	/// <summary>
	/// Records owner, prison and material for one cell. Owner 88 is a weak claim. A cell held by 88
	/// is reset to 0 when a spawner with a different ID writes to it, and a spawner with 88 never
	/// replaces a nonzero owner. Example: a cell owned by 5 stays 5 under ClearFloor, while a cell
	/// owned by 88 goes to 0 and then to 3 for a spawner with ownedByID 3. It also fills
	/// spawner.ownedByID when that is 0.
	/// </summary>
	public void SetExtraFloorParams(SpawnerBasic spawner, int xPosition, int yPosition, floorMaterialType floorType)
	{
		TileData tileData = this.tileInfo.tileArray[xPosition, yPosition];
		if (tileData.owner == 88 && spawner.ownedByID != 88)
		{
			tileData.owner = 0;
		}
		if (tileData.owner != 0 && spawner.ownedByID == 88)
		{
			return;
		}
		if (spawner.ownerID != 0 && spawner.ownedByID == 0)
		{
			spawner.ownedByID = spawner.ownerID;
		}
		else if (spawner.ownedByID == 0)
		{
			spawner.ownedByID = 1;
		}
		// The owner and material are always written, but prison is kept if it is already nonzero.
		tileData.owner = spawner.ownedByID;
		if (tileData.prison == 0)
		{
			tileData.prison = spawner.prison;
		}
		tileData.floorMaterial = floorType;
	}

	private GameController gc;

	public RandomSelection rnd;

	public GameObject chunkPrefab;

	public LoadLevel loadLevel;

	public TileInfo tileInfo;

	public tk2dTileMap tilemapWalls;

	/// <summary>
	/// tilemapFloors is used both to turn world positions into cell indices and as the layer 0
	/// target. tilemapFloors3 and tilemapFloors4 serve layers 1 and 2.
	/// </summary>
	public tk2dTileMap tilemapFloors;

	public tk2dTileMap tilemapFloors2;

	public tk2dTileMap tilemapFloors3;

	public tk2dTileMap tilemapFloors4;
}
