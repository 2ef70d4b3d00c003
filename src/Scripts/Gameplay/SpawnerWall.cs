/*
 * Fills the rectangle covered by a wall spawner's renderer with wall tiles. spawn walks that
 * rectangle in 0.64-unit cells and turns each cell centre into tile indices. It then writes the
 * wall tilemap and records material data in the shared tileInfo.tileArray, with wallName and the
 * level theme choosing the tile offsets. On hole levels, Border cells may become floor holes, and
 * CreateHole afterwards builds hole objects whose colliders are trimmed by the chunk edge and
 * corner flags. Both exits of spawn start WaitToDestroy, so the spawner lingers until the level
 * loader sets startedSetupMore.
 */
using UnityEngine;
using System.Collections;

public class SpawnerWall : Spawner
{
	/// <summary>
	/// Edge and corner flags are read only on hole levels. In the chunk whose startingChunk is 0, a
	/// set flag keeps the matching border cells of a Border wall as wall tiles instead of holes.
	/// For Border spawners the flags also shrink or split the hole collider.
	/// </summary>
	public bool chunkN;
	public bool chunkS;
	public bool chunkE;
	public bool chunkW;
	public bool chunkNE;
	public bool chunkNW;
	public bool chunkSE;
	public bool chunkSW;

	/// <summary>
	/// Runs the base Spawner setup before tagging this spawner as a wall spawner.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		spawnerType = "Wall";
	}

	/// <summary>
	/// Polls once per frame until the level loader reports startedSetupMore, and only then destroys
	/// the spawner object.
	/// </summary>
	IEnumerator WaitToDestroy()
	{
		while (!gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// wallName picks the material; null or unrecognised names write tile index 0 to each covered
	/// wall cell. Bars and BarbedWire never touch the wall tilemap and only change tile data.
	/// </summary>
	public override void spawn(string wallName)
	{
		bool shouldSpawn = true;

		// When extraVar is 1 the wall is skipped half the time; destruction is still scheduled at
		// the end, but spawned is left unchanged.
		if (extraVar == 1)
		{
			if (gc.percentChance(50))
			{
				shouldSpawn = false;
			}
		}

		if (shouldSpawn == true)
		{
			// The world-space bounds of this object's Renderer define the area to fill, so a
			// Renderer component is required.
			Renderer rend = transform.gameObject.GetComponent<Renderer>();
			float minX = rend.bounds.min.x;
			float maxX = rend.bounds.max.x;
			float minY = rend.bounds.min.y;
			float maxY = rend.bounds.max.y;

			float width = maxX - minX;
			float height = maxY - minY;

			// Cell counts, e.g. bounds 1.92 by 0.64 give roundWidth 3 and roundHeight 1; rounding
			// absorbs float error so the last column and row (roundWidth - 1, roundHeight - 1) can
			// be matched exactly.
			int roundWidth = Mathf.RoundToInt(width / 0.64f);
			int roundHeight = Mathf.RoundToInt(height / 0.64f);

			bool wrongChunkType = true;

			//Loop through each cell of the wall and place tiles
			int chunkLocX = 0;
			int chunkLocY = 0;
			// Sample points sit at cell centres, half a cell in from the minimum edge: for minX 0
			// and maxX 1.92, d takes 0.32, 0.96 and 1.6 while chunkLocX counts columns 0, 1 and 2.
			for (float d = minX + 0.32f; d < maxX; d += 0.64f)
			{
				// chunkLocY advances in the for-increment together with c and is reset after each
				// column, so it always holds the row index of the current cell.
				for (float c = minY + 0.32f; c < maxY; chunkLocY++, c += 0.64f)
				{
					bool chunkBorderHole = false;

					// In the chunk with startingChunk 0 only the flagged edges and corners are
					// marked; in any other chunk of a hole level every outer cell is marked.
					if (gc.holeLevel && startingChunk == 0)
					{
						//Right
						if (chunkLocX == roundWidth - 1 && chunkE)
						{
							chunkBorderHole = true;
						}

						//Left
						if (chunkLocX == 0 && chunkW)
						{
							chunkBorderHole = true;
						}

						//Top
						if (chunkLocY == roundHeight - 1 && chunkN)
						{
							chunkBorderHole = true;
						}

						//Bottom
						if (chunkLocY == 0 && chunkS)
						{
							chunkBorderHole = true;
						}

						//Right - Top corner
						if (chunkLocX == roundWidth - 1 && chunkLocY == roundHeight - 1 && chunkNE)
						{
							chunkBorderHole = true;
						}

						//Left - Top corner
						if (chunkLocX == 0 && chunkLocY == roundHeight - 1 && chunkNW)
						{
							chunkBorderHole = true;
						}

						//Right - Bottom corner
						if (chunkLocX == roundWidth - 1 && chunkLocY == 0 && chunkSE)
						{
							chunkBorderHole = true;
						}

						//Left - Bottom corner
						if (chunkLocX == 0 && chunkLocY == 0 && chunkSW)
						{
							chunkBorderHole = true;
						}
					}
					else if (gc.holeLevel)
					{
						//Right
						if (chunkLocX == roundWidth - 1)
						{
							chunkBorderHole = true;
						}

						//Left
						if (chunkLocX == 0)
						{
							chunkBorderHole = true;
						}

						//Top
						if (chunkLocY == roundHeight - 1)
						{
							chunkBorderHole = true;
						}

						//Bottom
						if (chunkLocY == 0)
						{
							chunkBorderHole = true;
						}
					}

					// Rounding to hundredths removes float drift from the repeated += 0.64 before
					// the tile lookup; because d is rounded in place, the correction also carries
					// into the outer loop.
					c = Mathf.Round(c * 100f) / 100f;
					d = Mathf.Round(d * 100f) / 100f;

					int x2;
					int y2;
					// Converts the world point to tile indices x2, y2, which then index both the
					// tilemaps and tileInfo.tileArray.
					tilemapWalls.GetTileAtPosition(new Vector2(d, c), out x2, out y2);

					// Indices above 159 abort the fill: the spawner logs the error, marks itself
					// spawned and schedules its destruction, and cells already written are left in
					// place.
					if (x2 > 159 || y2 > 159)
					{
						Debug.LogError(this + " (Wall) out of bounds in " + transform.parent.GetComponent<Chunk>());
						spawned = true;
						StartCoroutine(WaitToDestroy());
						return;
					}

					int tMatInd = 0;
					int tMatInd2 = 0;
					TileData localTileInfo = tileInfo.tileArray[x2, y2];

					if (wallName != null)
					{
						switch (wallName)
						{
							case "":
								tilemapWalls.SetTile(x2, y2, 0, 0);
								break;

							case "Normal":

								// Each theme maps to a pair: tMatInd is drawn on the wall tilemap
								// and stored as wallMaterialOffset, and tMatInd2 is stored as
								// wallMaterialOffsetTop. A theme outside 0 to 5 leaves both at 0.
								switch (gc.levelTheme)
								{
									case 0:
										tMatInd = 0;
										tMatInd2 = 0;
										break;

									case 1:
										tMatInd = 116;
										tMatInd2 = 259;
										break;

									case 2:
										tMatInd = 148;
										tMatInd2 = 329;
										break;

									case 3:
										tMatInd = 156;
										tMatInd2 = 399;
										break;

									case 4:
										tMatInd = 164;
										tMatInd2 = 469;
										break;

									case 5:
										tMatInd = 292;
										tMatInd2 = 1603;
										break;
								}

								tilemapWalls.SetTile(x2, y2, 0, tMatInd);//Wall tile

								localTileInfo.wallMaterialOffset = tMatInd;
								localTileInfo.wallMaterialOffsetTop = tMatInd2;
								localTileInfo.wallMaterial = wallMaterialType.Normal;

								break;

							case "Border":

								switch (gc.levelTheme)
								{
									case 0:
										tMatInd = 72;
										tMatInd2 = 140;
										break;

									case 1:
										tMatInd = 244;
										tMatInd2 = 1015;
										break;

									case 2:
										tMatInd = 220;
										tMatInd2 = 1085;
										break;

									case 3:
										tMatInd = 228;
										tMatInd2 = 1155;
										break;

									case 4:
										tMatInd = 236;
										tMatInd2 = 1225;
										break;

									case 5:
										tMatInd = 300;
										tMatInd2 = 1673;
										break;
								}

								// On hole levels, a Border cell in the chunk with startingChunk 0
								// becomes a hole unless chunkBorderHole marked it. In other chunks
								// every Border cell stays a wall.
								if (gc.holeLevel)
								{
									if (wrongChunkType == false || (chunkBorderHole == false && startingChunk == 0))
									{
										int offsetFloor = 192;
										localTileInfo.hole = true;
										tilemapFloors.SetTile(x2, y2, 0, 1);

										localTileInfo.floorMaterialOffset = offsetFloor;
										localTileInfo.floorMaterial = floorMaterialType.Hole;
									}
									else
									{
										tilemapWalls.SetTile(x2, y2, 0, tMatInd);//Wall tile

										localTileInfo.wallMaterialOffset = tMatInd;
										localTileInfo.wallMaterialOffsetTop = tMatInd2;

										localTileInfo.wallFrontVariation = true;

										// Border cells kept as walls in the starting chunk also
										// get floor tile 1 on the second floor tilemap.
										if (startingChunk == 0 && gc.holeLevel)
										{
											tilemapFloors2.SetTile(x2, y2, 0, 1);//Floor tile 2
										}
									}
								}
								else
								{
									tilemapWalls.SetTile(x2, y2, 0, tMatInd);//Wall tile

									localTileInfo.wallMaterialOffset = tMatInd;
									localTileInfo.wallMaterialOffsetTop = tMatInd2;

									localTileInfo.wallFrontVariation = true;
								}

								// This is set after both branches, so hole cells are tagged with
								// Border wall material too.
								localTileInfo.wallMaterial = wallMaterialType.Border;
								break;

							case "Wood":

								switch (gc.levelTheme)
								{
									case 0:
										tMatInd = 36;
										tMatInd2 = 70;
										break;

									case 1:
										tMatInd = 130;
										tMatInd2 = 539;
										break;

									case 2:
										tMatInd = 172;
										tMatInd2 = 609;
										break;

									case 3:
										tMatInd = 180;
										tMatInd2 = 679;
										break;

									case 4:
										tMatInd = 188;
										tMatInd2 = 749;
										break;

									case 5:
										tMatInd = 276;
										tMatInd2 = 1484;
										break;
								}

								tilemapWalls.SetTile(x2, y2, 0, tMatInd);//Wall tile

								localTileInfo.wallMaterialOffset = tMatInd;
								localTileInfo.wallMaterialOffsetTop = tMatInd2;

								localTileInfo.wallMaterial = wallMaterialType.Wood;
								break;

							case "Steel":

								switch (gc.levelTheme)
								{
									case 0:
										tMatInd = 108;
										tMatInd2 = 210;
										break;

									case 1:
										tMatInd = 138;
										tMatInd2 = 819;
										break;

									case 2:
										tMatInd = 196;
										tMatInd2 = 868;
										break;

									case 3:
										tMatInd = 204;
										tMatInd2 = 917;
										break;

									case 4:
										tMatInd = 212;
										tMatInd2 = 966;
										break;

									case 5:
										tMatInd = 284;
										tMatInd2 = 1554;
										break;
								}

								tilemapWalls.SetTile(x2, y2, 0, tMatInd);//Wall tile

								localTileInfo.wallMaterialOffset = tMatInd;
								localTileInfo.wallMaterialOffsetTop = tMatInd2;

								localTileInfo.wallMaterial = wallMaterialType.Steel;
								break;

							// Cave and Hedge ignore the level theme and record the Steel and Wood
							// material types in their tile data.
							case "Cave":
								tMatInd = 252;
								tMatInd2 = 1295;
								tilemapWalls.SetTile(x2, y2, 0, tMatInd);//Wall tile

								localTileInfo.wallMaterialOffset = tMatInd;
								localTileInfo.wallMaterialOffsetTop = tMatInd2;

								localTileInfo.wallMaterial = wallMaterialType.Steel;
								break;

							case "Hedge":
								tMatInd = 260;
								tMatInd2 = 1365;
								tilemapWalls.SetTile(x2, y2, 0, tMatInd);//Wall tile

								localTileInfo.wallMaterialOffset = tMatInd;
								localTileInfo.wallMaterialOffsetTop = tMatInd2;

								localTileInfo.wallMaterial = wallMaterialType.Wood;
								break;
							case "Glass":
								tMatInd = 268;
								tMatInd2 = 1435;
								tilemapWalls.SetTile(x2, y2, 0, tMatInd);//Wall tile

								localTileInfo.wallMaterialOffset = tMatInd;
								localTileInfo.wallMaterialOffsetTop = tMatInd2;

								localTileInfo.wallMaterial = wallMaterialType.Glass;
								// A single Glass cell is enough to flag the whole level as having
								// glass walls.
								gc.levelHasGlassWall = true;
								break;

							case "Bars":
								// Tile data is written only on the server player, with ownedByID
								// stored as barsOwner.
								if (gc.serverPlayer)
								{
									localTileInfo.wallMaterialOffset = 0;
									localTileInfo.wallMaterialOffsetTop = 0;

									localTileInfo.wallMaterial = wallMaterialType.Bars;
									localTileInfo.barsOwner = ownedByID;
								}

								break;

							case "BarbedWire":
								if (gc.serverPlayer)
								{
									localTileInfo.wallMaterialOffset = 0;
									localTileInfo.wallMaterialOffsetTop = 0;

									localTileInfo.wallMaterial = wallMaterialType.BarbedWire;
									localTileInfo.barsOwner = ownedByID;
								}

								break;

							default:
								tilemapWalls.SetTile(x2, y2, 0, 0);
								break;
						}
					}
					else
					{
						tilemapWalls.SetTile(x2, y2, 0, 0);
					}
				}

				chunkLocX++;
				chunkLocY = 0;
			}

			// The out-of-bounds exit above sets spawned itself before returning.
			spawned = true;

			//MAKES THE HOLE COLLIDERS
			if (gc.holeLevel)
			{
				// Only spawners whose type is Border get hole colliders.
				if (type == "Border")
				{
					Hole newHole = null; 
					BoxCollider2D newHoleCol = null;

					if (startingChunk == 0 || wrongChunkType == false)
					{
						newHole = CreateHole();
						newHoleCol = newHole.GetComponent<BoxCollider2D>();
					}

					// Each set edge flag shrinks the collider by one cell on that axis and shifts
					// its centre half a cell away from that edge. For example, chunkE on a
					// 3.2-wide collider leaves it 2.56 wide, centred 0.32 further left, so the
					// flagged column stays outside the hole.
					if (gc.holeLevel && wrongChunkType == true)
					{
						if (chunkE == true)
						{
							newHoleCol.size = new Vector2(newHoleCol.size.x - 0.64f, newHoleCol.size.y);
							newHoleCol.transform.position = new Vector2(newHoleCol.transform.position.x - 0.32f, newHoleCol.transform.position.y);
						}

						if (chunkW == true)
						{
							newHoleCol.size = new Vector2(newHoleCol.size.x - 0.64f, newHoleCol.size.y);
							newHoleCol.transform.position = new Vector2(newHoleCol.transform.position.x + 0.32f, newHoleCol.transform.position.y);
						}

						if (chunkN == true)
						{
							newHoleCol.size = new Vector2(newHoleCol.size.x, newHoleCol.size.y - 0.64f);
							newHoleCol.transform.position = new Vector2(newHoleCol.transform.position.x, newHoleCol.transform.position.y - 0.32f);
						}

						if (chunkS == true)
						{
							newHoleCol.size = new Vector2(newHoleCol.size.x, newHoleCol.size.y - 0.64f);
							newHoleCol.transform.position = new Vector2(newHoleCol.transform.position.x, newHoleCol.transform.position.y + 0.32f);
						}

						// Corner flags apply only when no edge flag is set. The main collider
						// drops the row on the corner's side, and a second hole spans the original
						// height but one column narrower, away from the corner. Together the two
						// colliders cover everything except the corner cell.
						if (chunkE == false && chunkW == false && chunkN == false && chunkS == false)
						{
							if (chunkNE == true)
							{
								newHoleCol.size = new Vector2(newHoleCol.size.x, newHoleCol.size.y - 0.64f);
								newHoleCol.transform.position = new Vector2(newHoleCol.transform.position.x, newHoleCol.transform.position.y - 0.32f);

								Hole hole2 = CreateHole();
								hole2.GetComponent<BoxCollider2D>().size = new Vector2(newHoleCol.size.x - 0.64f, newHoleCol.size.y + 0.64f);
								hole2.GetComponent<BoxCollider2D>().transform.position = new Vector2(newHoleCol.transform.position.x - 0.32f, newHoleCol.transform.position.y + 0.32f);
							}

							if (chunkNW == true)
							{
								newHoleCol.size = new Vector2(newHoleCol.size.x, newHoleCol.size.y - 0.64f);
								newHoleCol.transform.position = new Vector2(newHoleCol.transform.position.x, newHoleCol.transform.position.y - 0.32f);

								Hole hole2 = CreateHole();
								hole2.GetComponent<BoxCollider2D>().size = new Vector2(newHoleCol.size.x - 0.64f, newHoleCol.size.y + 0.64f);
								hole2.GetComponent<BoxCollider2D>().transform.position = new Vector2(newHoleCol.transform.position.x +0.32f, newHoleCol.transform.position.y + 0.32f);
							}

							if (chunkSE == true)
							{
								newHoleCol.size = new Vector2(newHoleCol.size.x, newHoleCol.size.y - 0.64f);
								newHoleCol.transform.position = new Vector2(newHoleCol.transform.position.x, newHoleCol.transform.position.y + 0.32f);

								Hole hole2 = CreateHole();
								hole2.GetComponent<BoxCollider2D>().size = new Vector2(newHoleCol.size.x - 0.64f, newHoleCol.size.y + 0.64f);
								hole2.GetComponent<BoxCollider2D>().transform.position = new Vector2(newHoleCol.transform.position.x - 0.32f, newHoleCol.transform.position.y - 0.32f);
							}

							if (chunkSW == true)
							{
								newHoleCol.size = new Vector2(newHoleCol.size.x, newHoleCol.size.y - 0.64f);
								newHoleCol.transform.position = new Vector2(newHoleCol.transform.position.x, newHoleCol.transform.position.y + 0.32f);

								Hole hole2 = CreateHole();
								hole2.GetComponent<BoxCollider2D>().size = new Vector2(newHoleCol.size.x - 0.64f, newHoleCol.size.y + 0.64f);
								hole2.GetComponent<BoxCollider2D>().transform.position = new Vector2(newHoleCol.transform.position.x + 0.32f, newHoleCol.transform.position.y - 0.32f);
							}
						}
					}
				}
			}
		}

		// Reached on every path except the out-of-bounds return, including when the 50% roll
		// skipped spawning.
		StartCoroutine(WaitToDestroy());
	}

	/// <summary>
	/// Instantiates the hole prefab at the spawner's position with z -0.7, sizes its collider from
	/// the spawner's local scale and registers it with SpawnDanger under holesNest. For example,
	/// localScale 5 by 4 unrotated gives 2.56 by 2.08, which is one cell narrower and 0.48 shorter
	/// than the 3.2 by 2.56 footprint.
	/// </summary>
	public Hole CreateHole()
	{
		Vector3 loc = new Vector3(transform.position.x, transform.position.y, -0.7f);

			GameObject newCy = (GameObject)Instantiate(gc.spawnerMain.holePrefab, loc, Quaternion.Euler(0.0f, 0.0f, 0.0f));
			Hole selHole = newCy.GetComponent<Hole>();
			BoxCollider2D selHoleCol = newCy.GetComponent<BoxCollider2D>();

			// When the rotation's z component is positive, the scale axes are swapped so the
			// collider follows the rotated footprint.
			if (transform.rotation.z > 0)
			{
				selHoleCol.size = new Vector2((transform.localScale.y * 0.64f) - 0.64f, (transform.localScale.x * 0.64f) - 0.48f);
			}
			else
			{
				selHoleCol.size = new Vector2((transform.localScale.x * 0.64f) - 0.64f, (transform.localScale.y * 0.64f) - 0.48f);
			}

			// The 0.24 lift equals half of the 0.48 taken off the collider height.
			newCy.transform.position = new Vector3(newCy.transform.position.x, newCy.transform.position.y + 0.24f, newCy.transform.position.z);//Hole sprite in center of hole

			// Requires a child named HoleNoWalkZone, whose collider is made one cell larger on
			// each axis, e.g. 2.56 by 2.08 becomes 3.2 by 2.72.
			BoxCollider2D newCyCol = newCy.transform.Find("HoleNoWalkZone").GetComponent<BoxCollider2D>();
			newCyCol.size = new Vector2(newCy.GetComponent<BoxCollider2D>().size.x + 0.64f, newCy.GetComponent<BoxCollider2D>().size.y + 0.64f);

			gc.spawnerMain.SpawnDanger(selHole, "Hole", "HoleSize");

			selHole.transform.SetParent(gc.holesNest.transform);

		return selHole;
	}
}
