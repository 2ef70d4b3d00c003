/*
 * Builds and starts each level. It first resolves helper components and loads chunk and randomness
 * data. Then, on the server only, it picks the level type and theme, seeds Unity's random
 * generator, lays chunks on a grid and spawns their contents in a fixed order over several frames.
 * The chain runs loadStuff, loadStuff2, SetupMore2, SetupMore3, SetupMore4 and SetupMore4b.
 * SetupMore4b waits for the controller's loadComplete before starting agents, items and the
 * rotating AI update; SetupMore5 then fades in and starts quests. The class also holds the
 * next-level, continue, restart and quit transitions, each guarded by a flag against repeats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
	private GameController gc;

	public TileInfo tileInfo;

	public RandomSelection rnd;

	public ChunkLoad chunkLoad;

	public ChunkLoadBasic chunkLoadBasic;

	public ReadChunks readChunks;

	public BasicSpawn basicSpawn;

	public GameObject agentPrefab;

	public GameObject itemPrefab;

	public GameObject patrolPointPrefab;

	public GameObject barsPrefab;

	public GameObject barbedWirePrefab;

	public GameObject wallNormalPrefab;

	public GameObject wallNormalFrontPrefab;

	public GameObject wallNormalNoLightPrefab;

	public GameObject wallNormalFrontNoLightPrefab;

	public GameObject wallWoodPrefab;

	public GameObject wallWoodFrontPrefab;

	public GameObject wallWoodNoLightPrefab;

	public GameObject wallWoodFrontNoLightPrefab;

	public GameObject wallSteelPrefab;

	public GameObject wallSteelFrontPrefab;

	public GameObject wallSteelNoLightPrefab;

	public GameObject wallSteelFrontNoLightPrefab;

	public GameObject wallGlassPrefab;

	public GameObject wallGlassFrontPrefab;

	public GameObject wallGlassNoLightPrefab;

	public GameObject wallGlassFrontNoLightPrefab;

	public GameObject wallBorderPrefab;

	public GameObject wallBorderFrontPrefab;

	public GameObject wallBorderNoLightPrefab;

	public GameObject wallBorderFrontNoLightPrefab;

	public int levelSizeAxis = 10;

	/// <summary>
	/// World width of the map as tiles times 0.64, for example 10 chunks * 16 tiles * 0.64 = 102.4.
	/// Both SetupLevelDetails and CreateInitialMap recompute it.
	/// </summary>
	public float levelSizePixels = 102.4f;

	/// <summary>
	/// Side length, in chunks, of the playable square; CreateLevelBorder walls off every grid cell
	/// outside it.
	/// </summary>
	public int levelSize;

	public float levelSizeModifier;

	public bool mapSizeDetermined;

	/// <summary>
	/// In this class, levelWest and levelSouth offset the playable square in CreateLevelBorder.
	/// levelNorth and levelEast only feed the pixel width computed at the end of CreateInitialMap.
	/// </summary>
	public int levelNorth = 5;

	public int levelSouth = 5;

	public int levelEast = 5;

	public int levelWest = 5;

	public bool squareMap;

	public List<Chunk> levelChunks = new List<Chunk>();

	public List<GameObject> spawners = new List<GameObject>();

	public List<SpawnerBasic> spawnersBasic = new List<SpawnerBasic>();

	public List<ChunkData> chunksInLevel = new List<ChunkData>();

	public List<int> usedChunksThisLevel = new List<int>();

	/// <summary>
	/// Receives each placed chunk's index in chunkListBasic, in placement order.
	/// </summary>
	public List<int> usedChunksThisLevelBasic = new List<int>();

	public List<int> usedChunksBeforeLevelLoad = new List<int>();

	public List<ObjectReal> doorsMakeHard = new List<ObjectReal>();

	public List<OneOfEachTracker> oneOfEachList = new List<OneOfEachTracker>();

	/// <summary>
	/// A levelSizeAxis by levelSizeAxis grid indexed [x, y] by chunk coordinate. Awake fills every
	/// cell, so CreateChunk can write to any cell whose coordinates are below levelSizeAxis.
	/// </summary>
	public MapChunk[,] mapChunkArray;

	public int curMapChunk;

	public int mapChunksAdded;

	public int chunkDx;

	public int chunkDy;

	public bool allChunksFilled;

	public Chunk staticChunk;

	public bool hasSetLevelTheme;

	/// <summary>
	/// Drawn once in Awake from 1 to 99,999,999, because the int upper bound of Random.Range is
	/// exclusive. SetupLevelDetails adds curLevelEndless to it to seed each level.
	/// </summary>
	public int randomSeedNum;

	/// <summary>
	/// Text form of the seed. It is refilled from randomSeedNum when empty and emptied on restart
	/// or quit.
	/// </summary>
	public string randomSeedLetter = string.Empty;

	public int clientDifficulty;

	public float totalAISpeedOffset;

	public int curAIOffsetGroup;

	/// <summary>
	/// Six agent buckets. AIOffsetGroupsUpdate updates one bucket per frame, so an agent in a
	/// bucket has its brain updated once every six frames.
	/// </summary>
	public List<Agent>[] AIOffsetGroups;

	public Coroutine AIOffsetGroupsCoroutine;

	public bool startedLoadStuff2;

	public bool readyForSetupMore2;

	public bool startedSetupMore;

	public bool startedSetupMore3;

	public bool startedSetupMore4;

	public bool setupInitialWalls;

	public bool recentlyStartedLevel;

	public bool creatingMultPlayerAgent;

	public bool passedFirstLevelClient;

	public bool spawnFromPreviousLevel;

	public bool didComeFromElevator;

	public bool replaceCopWithGangbanger;

	public bool placedDeportationCenter;

	public bool placedConfiscationCenter;

	public bool placedMayorOffice;

	public bool placedMayorHouse;

	public bool placedPodiumPark;

	public bool settingNewLightingRenderer;

	public bool hasLakes;

	public bool hasLockdownWalls;

	public bool hasFlameGrates;

	public bool hasTracks;

	public bool quickGame;

	public bool continueGame;

	/// <summary>
	/// Guards NextLevel and ContinueGame against repeats; SetupMore5 clears it.
	/// </summary>
	public bool switchingLevel;

	public string switchLevelMessage = string.Empty;

	public bool restartingGame;

	public bool quittingToMainMenu;

	public bool setSecretWerewolf;

	public bool setArsonist;

	public bool shapeshifterSpawned;

	public bool waitingForCompletedRebuildChangedObjectsOverTime;

	public bool mustInvalidateSave;

	public bool mustDepleteContinue;

	public float statsTimeCounter;

	private void Awake()
	{
		this.gc = GameController.gameController;
		this.tileInfo = base.GetComponent<TileInfo>();
		this.rnd = base.GetComponent<RandomSelection>();
		this.randomSeedNum = Random.Range(1, 100000000);
		this.AIOffsetGroups = new List<Agent>[6];
		for (int i = 0; i < this.AIOffsetGroups.Length; i++)
		{
			this.AIOffsetGroups[i] = new List<Agent>();
		}
		// Sized from levelSizeAxis, so chunk coordinates passed to CreateChunk must stay below it.
		this.mapChunkArray = new MapChunk[this.levelSizeAxis, this.levelSizeAxis];
		for (int x = 0; x < this.levelSizeAxis; x++)
		{
			for (int y = 0; y < this.levelSizeAxis; y++)
			{
				this.mapChunkArray[x, y] = new MapChunk();
			}
		}
	}

	private void Start()
	{
		base.StartCoroutine(this.loadStuff());
	}

	public IEnumerator loadStuff()
	{
		yield return null;
		this.chunkLoad = GameObject.Find("ChunkLoad").GetComponent<ChunkLoad>();
		this.chunkLoadBasic = this.gc.chunkLoadBasic;
		this.readChunks = this.chunkLoadBasic.GetComponent<ReadChunks>();
		this.basicSpawn = this.chunkLoadBasic.GetComponent<BasicSpawn>();
		this.readChunks.GetInfo();
		this.basicSpawn.GetInfo();
		this.basicSpawn.basicWall.GetInfo();
		this.basicSpawn.basicFloor.GetInfo();
		this.basicSpawn.basicAgent.GetInfo();
		this.basicSpawn.basicObject.GetInfo();
		this.basicSpawn.basicItem.GetInfo();
		this.basicSpawn.basicLight.GetInfo();
		this.basicSpawn.basicPatrolPoint.GetInfo();
		// Chunk files are read only while the controller's basic chunk list is empty; a non-empty
		// list is reused as is.
		if (this.chunkLoadBasic.chunkListBasic.Count == 0)
		{
			this.readChunks.LoadAllChunks();
		}
		if (!this.rnd.loadedRandomnessEarly)
		{
			this.rnd.LoadRandomnessEarly();
		}
		if (!this.rnd.loadedRandomness)
		{
			this.rnd.LoadRandomness();
		}
		// Clients stop here; only the server player builds the level.
		if (this.gc.serverPlayer)
		{
			yield return base.StartCoroutine(this.loadStuff2());
		}
		yield break;
	}

	public IEnumerator loadStuff2()
	{
		this.startedLoadStuff2 = true;
		this.recentlyStartedLevel = true;
		this.SetupLevelDetails();
		this.CreateInitialMap();
		this.gc.proTip.IncreaseLoadAmount();
		// Spawning starts one frame after the map is laid out.
		yield return null;
		this.readyForSetupMore2 = true;
		this.SetupMore2();
		yield break;
	}

	public void SetupLevelDetails()
	{
		string nextLevelType = this.gc.sessionDataBig.nextLevelType;
		// An empty next type means HomeBase for a fresh session, or Normal for a started game past
		// level 0.
		if (nextLevelType == null || nextLevelType == string.Empty)
		{
			nextLevelType = this.gc.sessionDataBig.startedGame && this.gc.sessionDataBig.curLevel > 0 ? "Normal" : "HomeBase";
		}
		this.gc.levelType = nextLevelType;
		this.gc.challenges = this.gc.sessionDataBig.challenges;
		this.quickGame = this.gc.challenges.Contains("QuickGame");
		if (this.gc.levelType == "Normal")
		{
			// A Normal level below 1 is raised to 1, with the endless and actual counters
			// matching.
			if (this.gc.sessionDataBig.curLevel < 1)
			{
				this.gc.sessionDataBig.curLevel = 1;
				this.gc.sessionDataBig.curLevelEndless = 1;
				this.gc.sessionDataBig.curLevelActual = 1;
			}
			// The theme is set once per component; later calls keep the theme already chosen.
			if (!this.hasSetLevelTheme)
			{
				// Three levels per theme, capped at 5. Levels 1 to 3 give 0, level 7 gives (7 - 1)
				// / 3 = 2, and level 20 gives 6, which is clamped to 5.
				this.gc.levelTheme = Mathf.Clamp((this.gc.sessionDataBig.curLevel - 1) / 3, 0, 5);
				this.hasSetLevelTheme = true;
			}
		}
		else
		{
			this.gc.levelTheme = 0;
		}
		this.gc.originalLevelTheme = this.gc.levelTheme;
		this.gc.findFloorName();
		if (this.gc.sessionData.gotData)
		{
			this.gc.sessionData.RetrieveSeeds();
		}
		if (this.randomSeedLetter == null || this.randomSeedLetter == string.Empty)
		{
			this.randomSeedLetter = this.randomSeedNum.ToString();
		}
		// Example: randomSeedNum 4242 on endless level 3 seeds 4245, so the same seed and level
		// give CreateInitialMap the same random sequence.
		Random.InitState(this.randomSeedNum + this.gc.sessionDataBig.curLevelEndless);
		this.levelSizeModifier = 1f;
		// Provisional width from the full grid, 10 * 16 * 0.64 = 102.4; CreateInitialMap replaces
		// it.
		this.levelSizePixels = (float)(this.levelSizeAxis * 16) * 0.64f;
	}

	public void CreateInitialMap()
	{
		List<ChunkData> chunkDataList = this.chunkLoadBasic.chunkListBasic;
		// Creation order fixes the chunk IDs. Here the tutorial chunk gets 0 and the border chunk
		// 1, while the other branches create the border first as 0.
		if (this.gc.levelType == "Tutorial")
		{
			this.CreateChunk(this.FindChunkData(this.gc.levelType), 5, 3, 0);
			this.CreateChunk(null, 0, 0, 0);
			this.levelSize = 4;
			this.levelNorth = 6;
			this.levelSouth = 3;
			this.levelEast = 6;
			this.levelWest = 3;
		}
		else if (this.gc.levelType == "HomeBase")
		{
			this.CreateChunk(null, 0, 0, 0);
			// With west, south and size all 1, the single playable cell is (1, 1), where this
			// chunk goes.
			this.CreateChunk(this.FindChunkData(this.gc.levelType), 1, 1, 0);
			this.levelSize = 1;
			this.levelNorth = 1;
			this.levelSouth = 1;
			this.levelEast = 1;
			this.levelWest = 1;
		}
		else
		{
			this.CreateChunk(null, 0, 0, 0);
			this.levelSize = 3;
			this.levelNorth = 3;
			this.levelSouth = 1;
			this.levelEast = 3;
			this.levelWest = 1;
			List<ChunkData> normalChunks = new List<ChunkData>();
			for (int i = 0; i < chunkDataList.Count; i++)
			{
				// Only shape-0 chunks of function Normal are candidates for ordinary cells; at
				// least one must exist, or the indexing below throws.
				if (chunkDataList[i].shape == 0 && chunkDataList[i].functionType == "Normal")
				{
					normalChunks.Add(chunkDataList[i]);
				}
			}
			// The start column lies on the bottom row (y = 1) and the end column on the top row (y
			// = levelSize). Random.Range(1, 4) yields 1, 2 or 3.
			int startX = Random.Range(1, 1 + this.levelSize);
			int endX = Random.Range(1, 1 + this.levelSize);
			for (int x = 1; x < 1 + this.levelSize; x++)
			{
				for (int y = 1; y < 1 + this.levelSize; y++)
				{
					ChunkData chunkData2;
					if (y == 1 && x == startX)
					{
						// FindChunkShape returns the first chunk of that shape, or null, which
						// CreateChunk turns into another border chunk.
						chunkData2 = this.FindChunkShape(10);
						this.mapChunkArray[x, y].special = "LevelStart";
					}
					else if (y == this.levelSize && x == endX)
					{
						chunkData2 = this.FindChunkShape(11);
						this.mapChunkArray[x, y].special = "LevelEnd";
					}
					else if (this.gc.levelTheme == 5 && !this.placedMayorOffice)
					{
						chunkData2 = this.FindChunkData("MayorOffice");
						this.placedMayorOffice = true;
					}
					else
					{
						chunkData2 = normalChunks[Random.Range(0, normalChunks.Count)];
					}
					// reverseX is 0 or 1, because the int upper bound of Random.Range is
					// exclusive.
					this.CreateChunk(chunkData2, x, y, Random.Range(0, 2));
				}
			}
		}
		// Width is the larger of east and north plus two chunks. Normal gives (3 + 2) * 16 * 0.64
		// = 51.2, HomeBase 30.72 and Tutorial 81.92; MineCart wraps relative to this value.
		this.levelSizePixels = (float)((Mathf.Max(this.levelEast, this.levelNorth) + 2) * 16) * 0.64f;
		this.mapSizeDetermined = true;
		this.allChunksFilled = true;
		this.CreateLevelBorder();
	}

	public ChunkData FindChunkData(string chunkName)
	{
		for (int i = 0; i < this.chunkLoadBasic.chunkListBasic.Count; i++)
		{
			if (this.chunkLoadBasic.chunkListBasic[i].chunkName == chunkName)
			{
				return this.chunkLoadBasic.chunkListBasic[i];
			}
		}
		return null;
	}

	public ChunkData FindChunkShape(int shape)
	{
		for (int i = 0; i < this.chunkLoadBasic.chunkListBasic.Count; i++)
		{
			if (this.chunkLoadBasic.chunkListBasic[i].shape == shape)
			{
				return this.chunkLoadBasic.chunkListBasic[i];
			}
		}
		return null;
	}

	public Chunk CreateChunk(ChunkData chunkData, int chunkX, int chunkY, int reverseX)
	{
		// IDs are dense: each chunk's ID is its index in levelChunks, and it also serves as the
		// chunk's sector.
		int chunkID = this.levelChunks.Count;
		GameObject chunkObject = new GameObject();
		Chunk chunk = chunkObject.AddComponent<Chunk>();
		chunk.chunkID = chunkID;
		chunk.chunkX = chunkX;
		chunk.chunkY = chunkY;
		chunk.sector = chunkID;
		if (reverseX == 1)
		{
			chunk.chunkDirX = "Reverse";
		}
		if (chunkData != null)
		{
			chunkObject.name = chunkData.chunkName + " (" + chunkID + ")";
			chunk.shape = chunkData.shape;
			chunk.description = chunkData.description;
			chunk.functionType = chunkData.functionType;
			// Chunk centre in world units, using 16 tiles per chunk, 0.64 per tile and 7.5 as the
			// middle tile index. Chunk (1, 1) sits at (16 + 7.5) * 0.64 = 15.04 on each axis.
			chunkObject.transform.position = new Vector3(((float)(chunkX * 16) + 7.5f) * 0.64f, ((float)(chunkY * 16) + 7.5f) * 0.64f, 0f);
			chunk.chunkPos = chunkObject.transform.position;
			chunk.chunkLeash1Tr = chunk.chunkPos;
			// Edges are 10.24 (16 * 0.64) apart, shifted down by 0.32. Chunk x 1 spans 9.92 to
			// 20.16, whose midpoint is the centre above.
			chunk.chunkEdgeW = (float)chunkX * 10.24f - 0.32f;
			chunk.chunkEdgeE = (float)(chunkX + 1) * 10.24f - 0.32f;
			chunk.chunkEdgeS = (float)chunkY * 10.24f - 0.32f;
			chunk.chunkEdgeN = (float)(chunkY + 1) * 10.24f - 0.32f;
			MapChunk mapChunk = this.mapChunkArray[chunkX, chunkY];
			mapChunk.posX = chunkX;
			mapChunk.posY = chunkY;
			mapChunk.filled = true;
			mapChunk.chunkID = chunkID;
			mapChunk.sector = chunkID;
			mapChunk.functionType = chunkData.functionType;
			// Tags each of the 16 x 16 tiles covered by this chunk with its ID.
			for (int x = chunkX * 16; x < (chunkX + 1) * 16; x++)
			{
				for (int y = chunkY * 16; y < (chunkY + 1) * 16; y++)
				{
					this.tileInfo.tileArray[x, y].chunkID = chunkID;
				}
			}
			this.chunksInLevel.Add(chunkData);
			// IndexOf gives -1 for chunk data that is not in chunkListBasic.
			this.usedChunksThisLevelBasic.Add(this.chunkLoadBasic.chunkListBasic.IndexOf(chunkData));
			this.mapChunksAdded++;
			this.AddChunkSpawners(chunk, chunkData.spawnerList);
		}
		else
		{
			// A null chunkData makes a border chunk with no position, map cell, tile IDs or
			// spawners; CreateLevelBorder finds it by this description.
			chunkObject.name = "LevelBorder (" + chunkID + ")";
			chunk.description = "Border";
		}
		this.levelChunks.Add(chunk);
		return chunk;
	}

	public void AddChunkSpawners(Chunk chunk, List<SpawnerBasic> spawnerList)
	{
		for (int i = 0; i < spawnerList.Count; i++)
		{
			SpawnerBasic spawnerBasic = new SpawnerBasic();
			// Each level gets fresh SpawnerBasic instances, so SpawnType marks these copies and
			// not the entries of spawnerList.
			this.readChunks.CopySpawnerData(spawnerList[i], spawnerBasic);
			// The ID equals the spawner's position in the controller's list at the time it is
			// added.
			spawnerBasic.spawnerID = this.gc.spawnerBasicList.Count;
			spawnerBasic.startingChunk = chunk.chunkID;
			spawnerBasic.startingChunkReal = chunk;
			spawnerBasic.spawned = false;
			this.gc.spawnerBasicList.Add(spawnerBasic);
			this.spawnersBasic.Add(spawnerBasic);
		}
	}

	public void CreateLevelBorder()
	{
		// Relies on the border chunk created earlier in CreateInitialMap; Find returns null if
		// there is none.
		Chunk borderChunk = this.levelChunks.Find(chunk => chunk.description == "Border");
		for (int x = 0; x < this.levelSizeAxis; x++)
		{
			for (int y = 0; y < this.levelSizeAxis; y++)
			{
				// Every grid cell outside the playable square becomes one 16 x 16 wall spawner.
				// For Normal, with west and south 1 and size 3, cells 1 to 3 stay open on both
				// axes and the other 100 - 9 = 91 are walled.
				if (x < this.levelWest || x >= this.levelWest + this.levelSize || y < this.levelSouth || y >= this.levelSouth + this.levelSize)
				{
					// Positions here are in units of 64 per tile, so cell (0, 0) gives 480, 480.
					this.AddBorderWall(borderChunk, ((float)(x * 16) + 7.5f) * 64f, ((float)(y * 16) + 7.5f) * 64f, 16, 16);
				}
			}
		}
	}

	private void AddBorderWall(Chunk borderChunk, float posX, float posY, int scaleX, int scaleY)
	{
		SpawnerBasic spawnerBasic = new SpawnerBasic();
		spawnerBasic.spawnerName = "Border";
		spawnerBasic.spawnerType = "Wall";
		spawnerBasic.myPosX = posX;
		spawnerBasic.myPosY = posY;
		spawnerBasic.myScaleX = (float)scaleX;
		spawnerBasic.myScaleY = (float)scaleY;
		spawnerBasic.skipRotations = true;
		spawnerBasic.direction = string.Empty;
		spawnerBasic.defaultGoal = string.Empty;
		List<SpawnerBasic> borderList = new List<SpawnerBasic>();
		borderList.Add(spawnerBasic);
		this.AddChunkSpawners(borderChunk, borderList);
	}

	public void SetupMore2()
	{
		// Walls and floors spawn, and their tilemaps are built, before anything that SetupMore3
		// spawns.
		this.SpawnType("Wall");
		this.SpawnType("Floor");
		// True only around the two tile setup calls, marking the initial build.
		this.setupInitialWalls = true;
		this.tileInfo.SetupWallTiles();
		this.tileInfo.SetupFloorTiles();
		this.setupInitialWalls = false;
		this.gc.proTip.IncreaseLoadAmount();
		base.StartCoroutine(this.SetupMore3());
	}

	public void SpawnType(string spawnerType)
	{
		for (int i = 0; i < this.gc.spawnerBasicList.Count; i++)
		{
			SpawnerBasic spawnerBasic = this.gc.spawnerBasicList[i];
			// The spawned flag makes repeated calls skip spawners that were already handled.
			if (!spawnerBasic.spawned && spawnerBasic.spawnerType == spawnerType)
			{
				this.basicSpawn.DetermineSpawnType(spawnerBasic);
				spawnerBasic.spawned = true;
			}
		}
	}

	public IEnumerator SetupMore3()
	{
		yield return null;
		this.SpawnType("Object");
		this.SpawnType("Light");
		this.SpawnType("PatrolPoint");
		this.SpawnType("Item");
		this.SpawnType("Agent");
		for (int i = 0; i < this.spawners.Count; i++)
		{
			Spawner spawner = this.spawners[i].GetComponent<Spawner>();
			if (!spawner.spawned)
			{
				spawner.DetermineSpawnType();
			}
		}
		this.gc.proTip.IncreaseLoadAmount();
		this.startedSetupMore = true;
		this.SetupMore4();
		// One frame passes after the main player agent is created and before chests are filled and
		// tile data is derived.
		yield return null;
		for (int j = 0; j < this.gc.objectRealList.Count; j++)
		{
			// Only chests that have an inventory database are filled.
			if (this.gc.objectRealList[j].chestReal && this.gc.objectRealList[j].objectInvDatabase != null)
			{
				this.gc.objectRealList[j].objectInvDatabase.FillChest();
			}
		}
		this.tileInfo.DeterminePrivateProperty();
		this.tileInfo.DeterminePrisons();
		this.tileInfo.DetermineSwimInfo();
		this.tileInfo.Regen();
		this.gc.minimap.UpdateMiniMap();
		this.startedSetupMore3 = true;
		if (this.gc.levelType == "Normal")
		{
			this.gc.quests.SetupQuests();
		}
		this.gc.audioHandler.MusicLoad();
		this.gc.proTip.IncreaseLoadAmount();
		yield break;
	}

	public void SetupMore4()
	{
		this.startedSetupMore4 = true;
		this.creatingMultPlayerAgent = true;
		this.passedFirstLevelClient = true;
		this.gc.CreateMainPlayerAgent();
		// Started on the controller, so this coroutine runs on the controller's object rather than
		// on this one.
		this.gc.StartCoroutine(this.gc.WaitForRealStart());
		if (this.gc.levelType == "Normal")
		{
			this.gc.levelFeelingsScript.StartLevelFeelings();
		}
		base.StartCoroutine(this.SetupMore4b());
	}

	private IEnumerator SetupMore4b()
	{
		// Polls once per frame until the controller reports loadComplete, the same flag MineCart
		// movement waits on.
		while (!this.gc.loadComplete)
		{
			yield return null;
		}
		this.gc.clock.StartClock();
		this.SetupAgents();
		this.SetupItems();
		// Runs until stopped; the handle is kept in AIOffsetGroupsCoroutine.
		this.AIOffsetGroupsCoroutine = base.StartCoroutine(this.AIOffsetGroupsUpdate());
		if (!this.gc.mainGUI.doingInitialCharacterSelect)
		{
			this.SetupMore5();
		}
		// recentlyStartedLevel stays true for two more seconds after setup.
		yield return new WaitForSeconds(2f);
		this.recentlyStartedLevel = false;
		yield break;
	}

	// The agents that the chunks spawned, and the players, get what SpawnerMain.SpawnAgent gives a spawned agent: their relationships with
	// every other agent, and a brain that starts; the floor's NPCs (not those that came from the last floor) get their items (FillAgent).
	public void SetupAgents()
	{
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			this.gc.agentList[i].relationships.SetupRelationshipList();
			this.gc.agentList[i].relationships.SetupRelationshipList2();
		}
		for (int j = 0; j < this.gc.agentList.Count; j++)
		{
			Agent agent = this.gc.agentList[j];
			for (int k = 0; k < this.gc.agentList.Count; k++)
			{
				if (k != j)
				{
					agent.relationships.SetupRelationshipOriginal(this.gc.agentList[k]);
				}
			}
			if (agent.isPlayer == 0 && !agent.objectAgent && agent.npcFromPreviousLevel == 0)
			{
				agent.inventory.FillAgent();
			}
			if (!agent.brainUpdate.startedBrain)
			{
				base.StartCoroutine(agent.brainUpdate.StartBrain(this.totalAISpeedOffset));
				agent.SetBrainActive(true);
			}
		}
	}

	public void SetupItems()
	{
		foreach (Item item in this.gc.itemsNest.GetComponentsInChildren<Item>(true))
		{
			// GetComponentsInChildren with true includes inactive items. Those that are inactive
			// and not yet in the controller's item list are activated and made interactable.
			if (!item.gameObject.activeSelf && !this.gc.itemList.Contains(item))
			{
				item.gameObject.SetActive(true);
				item.FakeSetActive();
				item.interactable = true;
			}
		}
	}

	private IEnumerator AIOffsetGroupsUpdate()
	{
		int group = 0;
		while (true)
		{
			// Iterates a copy, so changes to the bucket during MyUpdate do not affect this frame's
			// loop; null entries are skipped.
			List<Agent> groupAgents = new List<Agent>(this.AIOffsetGroups[group]);
			for (int i = 0; i < groupAgents.Count; i++)
			{
				if (groupAgents[i] != null)
				{
					groupAgents[i].brainUpdate.MyUpdate();
				}
			}
			// Cycles through buckets 0 to 5 and back, one per frame, with no exit of its own.
			group = (group + 1) % this.AIOffsetGroups.Length;
			yield return null;
		}
	}

	public void SetupMore5()
	{
		this.gc.proTip.ClearProTip();
		this.gc.mainGUI.fader.GetComponent<Fader>().FadeIn();
		if (this.gc.levelType == "Normal")
		{
			base.StartCoroutine(this.gc.mainGUI.questNotification.LevelStart());
		}
		// Clears the transition guards so NextLevel, ContinueGame, RestartGame and QuitToMainMenu
		// can run again.
		this.switchingLevel = false;
		this.restartingGame = false;
		this.quittingToMainMenu = false;
		if (this.gc.levelType == "Tutorial")
		{
			this.gc.quests.SetupTutorialQuest();
			this.gc.tutorial.StartCinematics();
		}
	}

	public int FindExtraPlayers()
	{
		// Counts players besides the main one. Four-player mode gives 3, or 2 with threePlayer;
		// coop gives 1; multiplayer gives the player count minus one, never below 0.
		if (this.gc.fourPlayerMode)
		{
			if (this.gc.sessionDataBig.threePlayer)
			{
				return 2;
			}
			return 3;
		}
		if (this.gc.coopMode)
		{
			return 1;
		}
		if (this.gc.multiplayerMode)
		{
			return Mathf.Max(this.gc.playerAgentList.Count - 1, 0);
		}
		return 0;
	}

	public bool WaterToIce()
	{
		return this.gc.levelTheme == 2;
	}

	public void ClearDoorWindowWalls(string doorWindowType, float x, float y)
	{
		int tileX;
		int tileY;
		this.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(x, y), out tileX, out tileY);
		// Rewrites the wall tilemap cell at that position, then records the tile's material: Door
		// for "Door", Window for any other string.
		this.tileInfo.tilemapWalls.SetTile(tileX, tileY, 0, -1);
		if (doorWindowType == "Door")
		{
			this.tileInfo.tileArray[tileX, tileY].wallMaterial = wallMaterialType.Door;
		}
		else
		{
			this.tileInfo.tileArray[tileX, tileY].wallMaterial = wallMaterialType.Window;
		}
	}

	public void SpawnAssassins(Agent myAgent, int myDebt)
	{
		// One assassin per 1000 debt, at least 1 and at most 3. Integer division gives debt 500
		// one assassin, 2500 two and 9000 three.
		int numAssassins = Mathf.Clamp(myDebt / 1000, 1, 3);
		for (int i = 0; i < numAssassins; i++)
		{
			Vector2 spawnPos = this.gc.tileInfo.FindLocationNearLocation(myAgent.tr.position, null, 5.12f, 7.68f, true, false);
			Agent assassin = this.gc.spawnerMain.SpawnAgent(spawnPos, null, "Assassin");
			assassin.relationships.SetRel(myAgent, "Hateful");
			assassin.relationships.SetRelHate(myAgent, 5);
		}
	}

	public void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}

	public void IncreaseLevel()
	{
		this.gc.sessionDataBig.curLevel++;
		this.gc.sessionDataBig.curLevelEndless++;
		this.gc.sessionDataBig.curLevelActual++;
		// SetProTipLevelEnd is the shared final step of every transition in this class.
		this.gc.StartCoroutine(this.gc.proTip.SetProTipLevelEnd());
	}

	public void NextLevel()
	{
		// Repeat calls return here until SetupMore5 clears switchingLevel.
		if (this.switchingLevel)
		{
			return;
		}
		this.switchingLevel = true;
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			Agent agent = this.gc.playerAgentList[i];
			if (agent.localPlayer)
			{
				this.gc.sessionData.Store(agent.isPlayer, null, true);
			}
		}
		// Finishing the tutorial sends the next load to HomeBase with session data cleared and
		// leaves the level counters unchanged.
		if (this.gc.levelType == "Tutorial")
		{
			this.gc.sessionDataBig.finishedTutorial = true;
			this.gc.unlocks.SaveUnlockData(true, true);
			this.gc.sessionDataBig.nextLevelType = "HomeBase";
			this.gc.sessionData.ClearData();
			this.gc.sessionData.gotData = false;
			this.gc.StartCoroutine(this.gc.proTip.SetProTipLevelEnd());
			return;
		}
		this.gc.sessionDataBig.nextLevelType = "Normal";
		this.gc.sessionData.nextLevelFeeling = string.Empty;
		// The save happens before the counters rise; IncreaseLevelAfterBackup waits a second and
		// then calls IncreaseLevel.
		this.gc.saveGame.Save();
		base.StartCoroutine(this.IncreaseLevelAfterBackup());
	}

	public IEnumerator IncreaseLevelAfterBackup()
	{
		yield return new WaitForSeconds(1f);
		this.IncreaseLevel();
		yield break;
	}

	public IEnumerator NextLevelDelayed()
	{
		yield return new WaitForSeconds(1f);
		this.NextLevel();
		yield break;
	}

	public IEnumerator WaitForEveryoneToFinishLevel()
	{
		bool everyoneFinished = false;
		while (!everyoneFinished)
		{
			everyoneFinished = true;
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				Agent agent = this.gc.playerAgentList[i];
				// Dead players count as finished; the check repeats every frame until no living
				// player is unfinished.
				if (!agent.finishedLevel && !agent.dead)
				{
					everyoneFinished = false;
				}
			}
			yield return null;
		}
		if (this.gc.serverPlayer && this.gc.multiplayerMode)
		{
			this.gc.playerAgent.objectMult.CallRpcFinishLevelAll();
		}
		this.gc.finishedLevel = true;
		// In multiplayer this coroutine does not call NextLevel.
		if (!this.gc.multiplayerMode)
		{
			this.NextLevel();
		}
		yield break;
	}

	public void ContinueGame()
	{
		if (this.switchingLevel)
		{
			return;
		}
		this.switchingLevel = true;
		this.continueGame = true;
		this.mustDepleteContinue = true;
		// Reloads the same level type without raising the counters.
		this.gc.sessionDataBig.nextLevelType = this.gc.levelType;
		this.gc.StartCoroutine(this.gc.proTip.SetProTipLevelEnd());
	}

	public void RestartGame(int restartLevel)
	{
		if (this.restartingGame)
		{
			return;
		}
		this.restartingGame = true;
		// The multiplayer server calls CallRpcRestartGame with the same value before resetting its
		// own session.
		if (this.gc.multiplayerMode && this.gc.serverPlayer)
		{
			this.gc.playerAgent.objectMult.CallRpcRestartGame(restartLevel);
		}
		this.gc.sessionData.ClearData();
		this.gc.sessionData.gotData = false;
		this.randomSeedLetter = string.Empty;
		// 101 restarts at the tutorial, 1 at a Normal level from max(elevatorLevel, 1), and any
		// other value at HomeBase. For example, elevatorLevel 4 with restartLevel 1 resumes at
		// level 4.
		if (restartLevel == 101)
		{
			this.gc.sessionDataBig.nextLevelType = "Tutorial";
			this.gc.sessionDataBig.curLevel = 0;
		}
		else if (restartLevel == 1)
		{
			this.gc.sessionDataBig.nextLevelType = "Normal";
			this.gc.sessionDataBig.curLevel = Mathf.Max(this.gc.sessionDataBig.elevatorLevel, 1);
		}
		else
		{
			this.gc.sessionDataBig.nextLevelType = "HomeBase";
			this.gc.sessionDataBig.curLevel = 0;
		}
		// The endless and actual counters copy curLevel, so the seed offset in SetupLevelDetails
		// restarts from there.
		this.gc.sessionDataBig.curLevelEndless = this.gc.sessionDataBig.curLevel;
		this.gc.sessionDataBig.curLevelActual = this.gc.sessionDataBig.curLevel;
		// 201 additionally clears startedGame, so SetupLevelDetails picks HomeBase if the next
		// type is empty.
		if (restartLevel == 201)
		{
			this.gc.sessionDataBig.startedGame = false;
		}
		this.gc.StartCoroutine(this.gc.proTip.SetProTipLevelEnd());
	}

	public void QuitToMainMenu(string quitReason = "")
	{
		if (this.quittingToMainMenu)
		{
			return;
		}
		this.quittingToMainMenu = true;
		this.gc.sessionDataBig.quitToMainMenuReason = quitReason;
		// The session is cleared before the multiplayer host stops.
		this.QuitToMainMenuClearStuff();
		if (this.gc.multiplayerMode)
		{
			this.gc.networkManagerExtra.StopHost();
		}
		this.gc.StartCoroutine(this.gc.proTip.SetProTipLevelEnd());
	}

	public void QuitToMainMenuClearStuff()
	{
		this.gc.sessionData.ClearData();
		this.gc.sessionData.gotData = false;
		this.gc.sessionDataBig.startedGame = false;
		this.gc.sessionDataBig.nextLevelType = "HomeBase";
		this.gc.sessionDataBig.curLevel = 0;
		this.gc.sessionDataBig.curLevelEndless = 0;
		this.gc.sessionDataBig.curLevelActual = 0;
		this.gc.sessionDataBig.multiplayerMode = false;
		this.gc.sessionDataBig.coopMode = false;
		this.gc.sessionDataBig.fourPlayerMode = false;
		// With the seed text cleared, the next SetupLevelDetails rebuilds it from randomSeedNum.
		this.randomSeedLetter = string.Empty;
	}
}
