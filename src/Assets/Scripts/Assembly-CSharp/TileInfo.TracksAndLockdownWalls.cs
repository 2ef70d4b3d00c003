/*
 * Chooses up to two rows for tracks and up to four lines in each direction for lockdown walls on
 * the 160 by 160 tileArray, then numbers the rectangles those lines enclose. It also tells whether
 * a world point sits between walls. PlaceTracks and PlaceLockdownWalls shuffle the same candidate
 * indices and take the first line that passes a scan. They rewrite tileArray and tilemapWalls at
 * once, and hand floor art and vehicle spawning to coroutines that wait for gc.loadCompleteEarly
 * or gc.loadComplete. Each method refuses what the other has claimed: PlaceTracks rejects rows
 * holding any LockdownWall, and lockdown walls skip tiles flagged as tracks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public partial class TileInfo : MonoBehaviour {

	/// <summary>
	/// Clears a full row of walls at a chosen second index, marks it as tracks and its neighbour
	/// rows as dangerous, and starts the coroutines that paint the floor and spawn the vehicle.
	/// </summary>
	public void PlaceTracks(){
		// Candidates come in pairs 16k-1 and 16k for k from 1 to 9, one pair on each 16-tile
		// boundary.
		List<int> possibles = new List<int>();
		possibles.Add(79);
		possibles.Add(80);
		possibles.Add(63);
		possibles.Add(64);
		possibles.Add(95);
		possibles.Add(96);
		possibles.Add(47);
		possibles.Add(48);
		possibles.Add(111);
		possibles.Add(112);
		possibles.Add(31);
		possibles.Add(32);
		possibles.Add(127);
		possibles.Add(128);
		possibles.Add(15);
		possibles.Add(16);
		possibles.Add(143);
		possibles.Add(144);
		// Fisher-Yates shuffle: the int overload of Random.Range excludes its max, so each slot
		// swaps with a random slot from i to the end.
		for (int i = 0; i < possibles.Count; i++) {
			int temp = possibles[i];
			int randomIndex = UnityEngine.Random.Range(i, possibles.Count);
			possibles[i] = possibles[randomIndex];
			possibles[randomIndex] = temp;
		}
		// Two attempts only. If no row passes, that attempt places nothing and is not retried.
		for(int i = 0; i < 2; i ++){
			int chosen = 0;
			bool found = true;
			foreach(int p in possibles){
				found = true;
				int borders = 0;
				// A row qualifies only if every one of its 160 tiles has no wall or a Border wall.
				for(int j = 0; j < 160; j ++){
					TileData currentTileData = tileArray[j, p];
					if(currentTileData.wallMaterial != wallMaterialType.None && currentTileData.wallMaterial != wallMaterialType.Border){
						found = false;
						break;
					}else if(currentTileData.wallMaterial == wallMaterialType.Border){
						borders += 1;
					}
				}
				// A row that is almost entirely Border, with 158 or more such tiles, is rejected.
				if(borders >= 158){
					found = false;
				}
				if(found == true){
					chosen = p;
					break;
				}
			}
			if(found == true){
				// Drops the chosen row and both neighbours. Choosing 80 removes 79 and 80, so the
				// second track can't sit beside the first.
				possibles.Remove(chosen);
				possibles.Remove(chosen + 1);
				possibles.Remove(chosen - 1);
				// Only the server spawns the vehicle. Every client still paints the floor through
				// SetTracksLate.
				if(gc.serverPlayer){
					StartCoroutine(SpawnMineCart(chosen));
				}
				StartCoroutine(SetTracksLate(chosen));
				for(int j = 0; j < 160; j ++){
					string floorTile = gc.rnd.RandomSelect("FloorTilesIndustrial", "RandomFloorsWalls");
					int leftToDo = int.Parse(floorTile);
					tilemapWalls.ClearTile(j, chosen, 0);
					tileArray[j, chosen].wallMaterialOffset = 0;
					tileArray[j, chosen].wallMaterialOffsetTop = 0;
					tileArray[j, chosen].wallMaterial = wallMaterialType.None;
					// The two neighbour rows are flagged dangerous as well, so the danger band is
					// three tiles wide, while only the chosen row gets tracks = true.
					tileArray[j, chosen].dangerousToWalk = true;
					tileArray[j, chosen + 1].dangerousToWalk = true;
					tileArray[j, chosen - 1].dangerousToWalk = true;
					tileArray[j, chosen].tracks = true;
					tilemapOutsideE.SetTile(j, chosen, 0, 669);
					tilemapOutsideW.SetTile(j, chosen, 0, 669);
				}
			}
		}
	}

	/// <summary>
	/// Waits until gc.loadCompleteEarly is set, then writes tile 669 across the row on
	/// tilemapFloors3 and rebuilds that tilemap once.
	/// </summary>
	IEnumerator SetTracksLate(int verticalNum){
		while (!gc.loadCompleteEarly) {
			yield return null;
		}
		for(int j = 0; j < 160; j ++){
			tilemapFloors3.SetTile(j, verticalNum, 0, 669);
		}
		tilemapFloors3.Build();
	}

	/// <summary>
	/// Cuts lines of LockdownWall across open ground, first along rows of fixed second index, then
	/// along rows of fixed first index. It then gives every tile a lockdownZone number from the
	/// grid cell it falls in.
	/// </summary>
	public void PlaceLockdownWalls(){
		List<int> possiblesVert = new List<int>();
		possiblesVert.Add(79);
		possiblesVert.Add(80);
		possiblesVert.Add(63);
		possiblesVert.Add(64);
		possiblesVert.Add(95);
		possiblesVert.Add(96);
		possiblesVert.Add(47);
		possiblesVert.Add(48);
		possiblesVert.Add(111);
		possiblesVert.Add(112);
		possiblesVert.Add(31);
		possiblesVert.Add(32);
		possiblesVert.Add(127);
		possiblesVert.Add(128);
		possiblesVert.Add(15);
		possiblesVert.Add(16);
		possiblesVert.Add(143);
		possiblesVert.Add(144);
		List<int> possiblesHoriz = new List<int>();
		possiblesHoriz.Add(79);
		possiblesHoriz.Add(80);
		possiblesHoriz.Add(63);
		possiblesHoriz.Add(64);
		possiblesHoriz.Add(95);
		possiblesHoriz.Add(96);
		possiblesHoriz.Add(47);
		possiblesHoriz.Add(48);
		possiblesHoriz.Add(111);
		possiblesHoriz.Add(112);
		possiblesHoriz.Add(31);
		possiblesHoriz.Add(32);
		possiblesHoriz.Add(127);
		possiblesHoriz.Add(128);
		possiblesHoriz.Add(15);
		possiblesHoriz.Add(16);
		possiblesHoriz.Add(143);
		possiblesHoriz.Add(144);
		// Indices 0 and 159 seed both lists as outer bounds, so the zone pass always has at least
		// one interval per axis.
		List<int> chosenVert = new List<int>();
		List<int> chosenHoriz = new List<int>();
		chosenVert.Add(0);
		chosenVert.Add(159);
		chosenHoriz.Add(0);
		chosenHoriz.Add(159);
		for (int i = 0; i < possiblesVert.Count; i++) {
			int temp = possiblesVert[i];
			int randomIndex = UnityEngine.Random.Range(i, possiblesVert.Count);
			possiblesVert[i] = possiblesVert[randomIndex];
			possiblesVert[randomIndex] = temp;
		}
		for (int i = 0; i < possiblesHoriz.Count; i++) {
			int temp = possiblesHoriz[i];
			int randomIndex = UnityEngine.Random.Range(i, possiblesHoriz.Count);
			possiblesHoriz[i] = possiblesHoriz[randomIndex];
			possiblesHoriz[randomIndex] = temp;
		}
		// At most four lines per pass. A candidate that places no wall tile does not use up a
		// slot.
		int vertAmount = 4;
		int amountVertDone = 0;
		int triesLeft = 0;
		for(int i = 0; i < vertAmount; i ++){
			int chosen = 0;
			bool found = true;
			foreach(int posVert in possiblesVert){
				found = true;
				int borders = 0;
				for(int j = 0; j < 160; j ++){
					TileData currentTileData = tileArray[j, posVert];
					if(currentTileData.wallMaterial != wallMaterialType.None && currentTileData.wallMaterial != wallMaterialType.Border && currentTileData.wallMaterial != wallMaterialType.LockdownWall){
						found = false;
						break;
					}else if(currentTileData.wallMaterial == wallMaterialType.Border){
						borders += 1;
					}else if(currentTileData.floorMaterial != 0 && (j > 0 && j < 159)){
						found = false;
						break;
					}
				}
				if(borders >= 158){
					found = false;
				}
				if(found == true){
					chosen = posVert;
					break;
				}
			}
			// If the list is empty, the foreach never runs and found stays true with chosen 0.
			// This guard turns that case into a miss.
			if(chosen == 0 || chosen == 159){
				found = false;
			}
			if(found == true){
				amountVertDone += 1;
				possiblesVert.Remove(chosen);
				possiblesVert.Remove(chosen + 1);
				possiblesVert.Remove(chosen - 1);
				// Removing chosen, chosen plus or minus 1, and plus or minus 15, 16 and 17 takes
				// out the chosen pair and the pairs on either side. For 80 or 79 that removes 63,
				// 64, 79, 80, 95 and 96, so the next line lies at least 32 tiles away.
				possiblesVert.Remove(chosen + 15);
				possiblesVert.Remove(chosen + 16);
				possiblesVert.Remove(chosen + 17);
				possiblesVert.Remove(chosen - 15);
				possiblesVert.Remove(chosen - 16);
				possiblesVert.Remove(chosen - 17);
				int leftToDo = 0;
				// Only indices 16 to 143 are walled, so each line stops short of the outer 16
				// tiles on both ends.
				for(int j = 16; j < 144; j ++){
					TileData currentTileData = tileArray[j, chosen];
					TileData currentTileDataAbove = tileArray[j, chosen + 1];
					TileData currentTileDataBelow = tileArray[j, chosen - 1];
					if(currentTileData.wallMaterial != wallMaterialType.Border && currentTileDataAbove.wallMaterial != wallMaterialType.Border && currentTileDataBelow.wallMaterial != wallMaterialType.Border){
						if(currentTileData.wallMaterial == wallMaterialType.None || currentTileData.wallMaterial == wallMaterialType.Bars || currentTileData.wallMaterial == wallMaterialType.BarbedWire){
							if(currentTileDataAbove.wallMaterial == wallMaterialType.None || currentTileDataAbove.wallMaterial == wallMaterialType.Bars || currentTileDataAbove.wallMaterial == wallMaterialType.BarbedWire){
								if(currentTileDataBelow.wallMaterial == wallMaterialType.None || currentTileDataBelow.wallMaterial == wallMaterialType.Bars || currentTileDataBelow.wallMaterial == wallMaterialType.BarbedWire){
									// A tile becomes wall only if it and both neighbours have no
									// wall, Bars or BarbedWire, and it has no floor on any of the
									// three floor layers and no tracks.
									if(currentTileData.floorMaterial == 0 && currentTileData.floorMaterial3 == 0 && currentTileData.floorMaterial4 == 0 && currentTileData.tracks == false){
										tileArray[j, chosen].dangerousToWalk = true;
										tileArray[j, chosen + 1].dangerousToWalk = true;
										tileArray[j, chosen - 1].dangerousToWalk = true;
										string floorTile = gc.rnd.RandomSelect("FloorTilesWealthy", "RandomFloorsWalls");
										int leftToDo2 = int.Parse(floorTile);
										tilemapWalls.ClearTile(j, chosen, 0);
										tileArray[j, chosen].wallMaterialOffset = 0;
										tileArray[j, chosen].wallMaterialOffsetTop = 0;
										tileArray[j, chosen].wallMaterial = wallMaterialType.LockdownWall;
										tileArray[j, chosen].lockdownWall = true;
										// The object is placed at the tile's world position, index
										// times 0.64, with the first index as x.
										ObjectReal newWall = gc.spawnerMain.spawnObjectReal(new Vector3(j * 0.64f, chosen * 0.64f), null, "LockdownWall");
										newWall.direction = "N";
										leftToDo += 1;
									}
								}
							}
						}
					}

				}
				// If no tile was walled, i is stepped back so the slot is retried. The line is
				// already gone from the list, so each retry moves on to another candidate until
				// the list runs out.
				if(leftToDo == 0){
					i -= 1;
				}else{
					StartCoroutine(SetLockdownWallsLate(chosen, true));
					chosenVert.Add(chosen);
				}
			}
		}
		vertAmount = 4;
		// Same as the first pass with the axes swapped: the first index is fixed, neighbours are
		// checked at first index plus or minus 1, and walls face "E".
		for(int i = 0; i < vertAmount; i ++){
			int chosen = 0;
			bool found = true;
			foreach(int posVert in possiblesHoriz){
				found = true;
				int borders = 0;
				for(int j = 0; j < 160; j ++){
					TileData currentTileData = tileArray[posVert, j];
					if(currentTileData.wallMaterial != wallMaterialType.None && currentTileData.wallMaterial != wallMaterialType.Border && currentTileData.wallMaterial != wallMaterialType.LockdownWall){
						found = false;
						break;
					}else if(currentTileData.wallMaterial == wallMaterialType.Border){
						borders += 1;
					}else if(currentTileData.floorMaterial != 0 && (j > 0 && j < 159)){
						found = false;
						break;
					}
				}
				if(borders >= 158){
					found = false;
				}
				if(found == true){
					chosen = posVert;
					break;
				}
			}
			if(chosen == 0 || chosen == 159){
				found = false;
			}
			if(found == true){
				possiblesHoriz.Remove(chosen);
				possiblesHoriz.Remove(chosen + 1);
				possiblesHoriz.Remove(chosen - 1);
				possiblesHoriz.Remove(chosen + 15);
				possiblesHoriz.Remove(chosen + 16);
				possiblesHoriz.Remove(chosen + 17);
				possiblesHoriz.Remove(chosen - 15);
				possiblesHoriz.Remove(chosen - 16);
				possiblesHoriz.Remove(chosen - 17);
				int leftToDo = 0;
				for(int j = 16; j < 144; j ++){
					TileData currentTileData = tileArray[chosen, j];
					TileData currentTileDataRight = tileArray[chosen + 1, j];
					TileData currentTileDataLeft = tileArray[chosen - 1, j];
					if(currentTileData.wallMaterial != wallMaterialType.Border && currentTileDataRight.wallMaterial != wallMaterialType.Border && currentTileDataLeft.wallMaterial != wallMaterialType.Border){
						if(currentTileData.wallMaterial == wallMaterialType.None || currentTileData.wallMaterial == wallMaterialType.Bars || currentTileData.wallMaterial == wallMaterialType.BarbedWire){
							if(currentTileDataRight.wallMaterial == wallMaterialType.None || currentTileDataRight.wallMaterial == wallMaterialType.Bars || currentTileDataRight.wallMaterial == wallMaterialType.BarbedWire){
								if(currentTileDataLeft.wallMaterial == wallMaterialType.None || currentTileDataLeft.wallMaterial == wallMaterialType.Bars || currentTileDataLeft.wallMaterial == wallMaterialType.BarbedWire){
									if(currentTileData.floorMaterial == 0 && currentTileData.floorMaterial3 == 0 && currentTileData.floorMaterial4 == 0 && currentTileData.tracks == false){
										tileArray[chosen, j].dangerousToWalk = true;
										tileArray[chosen + 1, j].dangerousToWalk = true;
										tileArray[chosen - 1, j].dangerousToWalk = true;
										string floorTile = gc.rnd.RandomSelect("FloorTilesWealthy", "RandomFloorsWalls");
										int leftToDo2 = int.Parse(floorTile);
										tilemapWalls.ClearTile(chosen, j, 0);
										tileArray[chosen, j].wallMaterialOffset = 0;
										tileArray[chosen, j].wallMaterialOffsetTop = 0;
										tileArray[chosen, j].wallMaterial = wallMaterialType.LockdownWall;
										tileArray[chosen, j].lockdownWall = true;
										ObjectReal newWall = gc.spawnerMain.spawnObjectReal(new Vector3(chosen * 0.64f, j * 0.64f), null, "LockdownWall");
										newWall.direction = "E";
										leftToDo += 1;
									}
								}
							}
						}
					}

				}
				if(leftToDo == 0){
					i -= 1;
				}else{
					StartCoroutine(SetLockdownWallsLate(chosen, false));
					chosenHoriz.Add(chosen);
				}
			}
		}
		// Sorting turns each list into ordered bounds. A tile gets zone
		// j*(chosenHoriz.Count-1)+j2+1 when its second index is in (chosenVert[j],
		// chosenVert[j+1]] and its first index is in (chosenHoriz[j2], chosenHoriz[j2+1]].
		chosenVert.Sort();
		chosenHoriz.Sort();
		for (int y = 0; y < 160; y ++) {
			for (int x = 0; x < 160; x ++) {
				int currentTotal = 0;
				for(int j = 0; j < chosenVert.Count - 1; j ++){
					for(int j2 = 0; j2 < chosenHoriz.Count - 1; j2	 ++){
						currentTotal += 1;
						// Example: with chosenVert {0,48,159} and chosenHoriz {0,96,159}, tile
						// [100,20] matches j=0, j2=1, giving zone 2. Tiles with either index 0
						// match no interval and keep their old lockdownZone.
						if(x > chosenVert[j] && x <= chosenVert[j + 1] && y > chosenHoriz[j2] && y <= chosenHoriz[j2 + 1]){
							tileArray[y, x].lockdownZone = currentTotal;
							if(!lockdownZones.Contains(currentTotal)){
								lockdownZones.Add (currentTotal);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Waits until gc.loadCompleteEarly is set and then ends.
	/// </summary>
	IEnumerator SetLockdownWallsLate(int lineNum, bool vertical){
		while (!gc.loadCompleteEarly) {
			yield return null;
		}
	}

	/// <summary>
	/// Waits for the full gc.loadComplete, not the early flag, before spawning a mine cart or train
	/// at one end of the track row.
	/// </summary>
	IEnumerator SpawnMineCart(int verticalNum){
		string horizDirection = "";
		Vector3 mineCartSpawn = Vector3.zero;
		while(!gc.loadComplete){
			yield return null;
		}
		// "E" spawns at x -12.16, 19 tiles before column 0. "W" spawns at x 114.56, the tile 179
		// position past the other end.
		horizDirection = gc.Choose("E", "W");
		mineCartSpawn = Vector3.zero;
		if (horizDirection == "E") {
			mineCartSpawn = new Vector2(-12.16f, verticalNum * 0.64f);
		} else if (horizDirection == "W") {
			mineCartSpawn = new Vector2(114.56f, verticalNum * 0.64f);
		}
		bool spawnMineCart = false;
		bool spawnTrain = false;
		// Theme 1 gives a mine cart and theme 3 a train. Any other theme spawns nothing unless the
		// MixedUpLevels challenge is on.
		if (gc.levelTheme == 1) {
			spawnMineCart = true;
		} else if (gc.levelTheme == 3) {
			spawnTrain = true;
		}
		// MixedUpLevels overrides the theme with a 50/50 choice, so a vehicle always spawns then.
		if (gc.challenges.Contains("MixedUpLevels")) {
			spawnMineCart = false;
			spawnTrain = false;
			if (gc.percentChance (50)) {
				spawnMineCart = true;
			} else {
				spawnTrain = true;
			}
		}
		if (spawnMineCart) {
			ObjectReal newMineCart = gc.spawnerMain.spawnObjectReal (mineCartSpawn, null, "MineCart", horizDirection);
			MineCart currentMineCart = newMineCart.GetComponent<MineCart> ();
			gc.spawnerMain.SpawnDanger (newMineCart, "Tracks", "TrackSize");
		} else if (spawnTrain) {
			ObjectReal newTrain = gc.spawnerMain.spawnObjectReal (mineCartSpawn, null, "Train", horizDirection);
			Train currentTrain = newTrain.GetComponent<Train> ();
			gc.spawnerMain.SpawnDanger (newTrain, "Tracks", "TrackSize");
		}
	}

	/// <summary>
	/// Returns true when the tile under pos is on the level edge or has walls on opposite sides.
	/// </summary>
	public bool DestroyIfBetweenWalls(Vector2 pos){
		// Adding half a tile before dividing by 0.64 rounds to the nearest tile: x 1.0 gives
		// 1.32/0.64, about 2.06, so tile 2.
		int currentX = (int)((pos.x + 0.32f) / 0.64f);
		int currentY = (int)((pos.y + 0.32f) / 0.64f);
		// Index 0 or exactly levelSizeAxis*16 on either axis counts as between walls without
		// reading tileArray.
		if(currentX == 0 || currentX == gc.loadLevel.levelSizeAxis * 16 || currentY == 0 || currentY == gc.loadLevel.levelSizeAxis * 16){
			return true;
		}
		// A wall on the left plus a wall directly right or diagonally right counts. The next three
		// checks apply the same rule from the right, above and below.
		if(tileArray[currentX - 1, currentY].wallMaterial != wallMaterialType.None){
			if(tileArray[currentX + 1, currentY].wallMaterial != wallMaterialType.None || tileArray[currentX + 1, currentY + 1].wallMaterial != wallMaterialType.None || tileArray[currentX + 1, currentY - 1].wallMaterial != wallMaterialType.None){
				return true;
			}
		}
		if(tileArray[currentX + 1, currentY].wallMaterial != wallMaterialType.None){
			if(tileArray[currentX - 1, currentY].wallMaterial != wallMaterialType.None || tileArray[currentX - 1, currentY + 1].wallMaterial != wallMaterialType.None || tileArray[currentX - 1, currentY - 1].wallMaterial != wallMaterialType.None){
				return true;
			}
		}
		if(tileArray[currentX, currentY + 1].wallMaterial != wallMaterialType.None){
			if(tileArray[currentX, currentY - 1].wallMaterial != wallMaterialType.None || tileArray[currentX + 1, currentY - 1].wallMaterial != wallMaterialType.None || tileArray[currentX - 1, currentY - 1].wallMaterial != wallMaterialType.None){
				return true;
			}
		}
		if(tileArray[currentX, currentY - 1].wallMaterial != wallMaterialType.None){
			if(tileArray[currentX, currentY + 1].wallMaterial != wallMaterialType.None || tileArray[currentX + 1, currentY + 1].wallMaterial != wallMaterialType.None || tileArray[currentX - 1, currentY + 1].wallMaterial != wallMaterialType.None){
				return true;
			}
		}
		if(tileArray[currentX, currentY - 1].wallMaterial != wallMaterialType.None && tileArray[currentX, currentY + 1].wallMaterial != wallMaterialType.None){
			return true;
		}
		return false;
	}

}
