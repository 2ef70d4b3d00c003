/*
 * Turns placeholder objects placed in level chunks into real content when a level is generated.
 * Awake caches the shared GameController services and tilemaps, gives the spawner an ID and
 * registers it in gc.spawnerDic and loadLevel.spawners. DetermineSpawnType then decides whether
 * this placeholder produces anything and what. It settles scenario and all-or-nothing group flags
 * for every unspawned spawner sharing the group, rolls spawnChance, and remaps the GameObject name
 * into a type based on level theme. It picks a concrete name under one-of-each limits, hands the
 * name to the virtual spawn(string), and destroys the placeholder. Subclasses override spawn, and
 * all spawners coordinate only through the flags they set on each other via spawnerDic.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from GameController.gameController and components on its scriptObject, so
    /// Awake must run before any other method here.
    /// </summary>
    public GameController gc;
    public GameResources gr;
    public RandomSelection rnd;
    public LoadLevel loadLevel;
    public TileInfo tileInfo;

    /// <summary>
    /// Copied from TileInfo in Awake so subclasses can query tiles directly; for example,
    /// SpawnerAgent reads tilemapWalls to find a facing direction.
    /// </summary>
    protected tk2dTileMap tilemapWalls;
    protected tk2dTileMap tilemapFloors;
    protected tk2dTileMap tilemapFloors2;
    protected tk2dTileMap tilemapFloors3;
    protected tk2dTileMap tilemapFloors4;
    protected tk2dTileMap tilemapLiquid;
    protected tk2dTileMap tilemapShadows;
    protected tk2dTileMap tilemapOutsideW;
    protected tk2dTileMap tilemapOutsideE;

    public GameObject itemPrefab;
    public GameObject objectRealPrefab;
    public GameObject bulletPrefab;
    public GameObject interactionHelperPrefab;

    /// <summary>
    /// Set by subclasses, for example "Agent". multipleInChunk and multipleInScene groups only
    /// share a name between spawners with equal spawnerType.
    /// </summary>
    public string spawnerType;
    public bool skipRotations;
    public bool destroyed;
    /// <summary>
    /// Unique key into gc.spawnerDic, taken from gc.spawnerCount in Awake.
    /// </summary>
    public int spawnerID;
    protected string spawnerName;
    /// <summary>
    /// True once this spawner is finished or must be left alone. Every group loop below skips
    /// spawned spawners, so a finished spawner's flags are never changed again.
    /// </summary>
    public bool spawned;
    /// <summary>
    /// Chunk all-or-nothing state as set by this code: 0 means undecided, 1 means forced to spawn
    /// by a group member that spawned, and 2 means suppressed because a group member did not.
    /// allOrNothingYes2 is the same state for allOrNothingScene groups.
    /// </summary>
    public int allOrNothingYes;
    public int allOrNothingYes2;
    /// <summary>
    /// Scenario state, set to 1 when this spawner's scenarioChoice equals the selected scenario and
    /// 2 otherwise, with 0 meaning not yet decided. scenarioYes2 does the same for scenarioScene.
    /// </summary>
    public int scenarioYes;
    public int scenarioYes2;
    /// <summary>
    /// Chunk number shared with the agents, objects, items and patrol points of the same chunk, and
    /// used to match group members.
    /// </summary>
    public int startingChunk;
    /// <summary>
    /// Static, so the count is shared by all spawners and grows by one each time a quest chunk
    /// picks a scenario.
    /// </summary>
    public static int questChunksCreated;

    public string _______________;
    public string type;
    /// <summary>
    /// Compared with Random.Range(0, 101), which yields 0 to 100. A value of 100 always passes, and
    /// 0 still passes 1 time in 101.
    /// </summary>
    public int spawnChance;
    public bool important;
    public int ownerID;
    public int ownedByID;
    public int extraVar;
    /// <summary>
    /// A nonzero value groups spawners in the same chunk with the same spawnerType so that they all
    /// spawn the name picked by the first one.
    /// </summary>
    public int multipleInChunk;
    /// <summary>
    /// When non-empty, this name is spawned as is, skipping the random pick and one-of-each
    /// tracking. Group members write it for each other.
    /// </summary>
    public string mustSpawn = "";
    public string scenarioChunk = "";
    public string multipleInScene = "";
    /// <summary>
    /// A nonzero oneOfEachChunk, or a non-empty oneOfEachScene, forbids two spawners in that group
    /// from picking the same name. Used picks are kept in loadLevel.oneOfEachList.
    /// </summary>
    public int oneOfEachChunk;
    public string oneOfEachScene = "";
    public int allOrNothingChunk;
    public string allOrNothingScene = "";
    public string scenarioScene = "";
    public string scenarioChoice = "";

    protected virtual void Awake()
    {
        // Assumes GameController.gameController and its gameResources and scriptObject components
        // already exist when this placeholder awakes.
        this.gc = GameController.gameController;
        this.gr = this.gc.gameResources;
        this.rnd = this.gc.scriptObject.GetComponent<RandomSelection>();
        this.loadLevel = this.gc.scriptObject.GetComponent<LoadLevel>();
        this.tileInfo = this.gc.scriptObject.GetComponent<TileInfo>();

        this.tilemapWalls = tileInfo.tilemapWalls;
        this.tilemapFloors = tileInfo.tilemapFloors;
        this.tilemapFloors2 = tileInfo.tilemapFloors2;
        this.tilemapFloors3 = tileInfo.tilemapFloors3;
        this.tilemapFloors4 = tileInfo.tilemapFloors4;
        this.tilemapLiquid = tileInfo.tilemapLiquid;
        this.tilemapOutsideW = tileInfo.tilemapOutsideW;
        this.tilemapOutsideE = tileInfo.tilemapOutsideE;
        this.tilemapShadows = tileInfo.tilemapShadows;

        // The post-increment hands out IDs 0, 1, 2 and so on. Dictionary.Add throws if the key is
        // already present, so spawnerCount must keep rising while old entries stay in spawnerDic.
        this.spawnerID = this.gc.spawnerCount++;
        this.gc.spawnerDic.Add(this.spawnerID, this);

        this.gc.loadLevel.spawners.Add(this.gameObject);
    }

    void Start()
    {
    }

    /// <summary>
    /// The base overloads do nothing. DetermineSpawnType only calls spawn(string), so a plain
    /// Spawner, or a subclass that does not override it, produces nothing and is simply destroyed.
    /// </summary>
    public virtual void spawn()
    {
    }

    public virtual void spawn(string name)
    {
    }

    public virtual void spawn(string name, int count)
    {
    }

    /// <summary>
    /// Runs as a single pass per placeholder and ends by destroying it on every path. Its decisions
    /// depend on which group member runs first, because the first one fixes the flags that later
    /// members read.
    /// </summary>
    public void DetermineSpawnType()
    {
        bool spawnObject = false;
        bool okayToSpawn = true;
        string scenarioSelection;

        // Only the first unsettled member of a chunk scenario group does this work. The loop at
        // the end sets scenarioYes on every unspawned member, including this one, so later members
        // skip the block.
        if (this.scenarioYes == 0 && this.scenarioChunk != "")
        {
            bool sceneFound = false;
            // Keeps choosing until the grandparent transform has a child with the chosen name.
            // Unlike the scene loop below, this loop has no attempt limit.
            do
            {
                if (this.scenarioChunk == "Hideout")
                {
					Chunk ck = transform.parent.transform.parent.GetComponent<Chunk>();
                }

                // Picks a difficulty scenario for the chunk and stamps it onto everything already
                // created in that chunk.
                if (this.scenarioChunk == "ScenarioDifficulty")
                {
                    Chunk ck = transform.parent.transform.parent.GetComponent<Chunk>();
                    // Quest chunks draw from a table keyed by both difficulty and giveQuest, for
                    // example "ScenarioDifficultyLevel5Quest_2".
                    if (ck.giveQuest > 0)
                    {
                        questChunksCreated++;
                        int diff = 0;
                        int bump = 0;
                        // In debugMode on endless levels 3 or lower, theme times 3 is added. For
                        // example, theme 2 on level 1 with one extra player gives diff 1 + 6 + 1 =
                        // 8.
                        if (gc.debugMode && gc.sessionDataBig.curLevelEndless <= 3 && gc.levelTheme > 0)
                            bump = gc.levelTheme * 3;


                        // The server computes the difficulty, caps it at 10 and stores it in
                        // clientDifficulty, and clients reuse that stored value so both sides draw
                        // from the same table.
                        if (gc.serverPlayer)
                        {
                            diff = gc.sessionDataBig.curLevelEndless + bump + gc.loadLevel.FindExtraPlayers();
                            if (diff > 10)
                                diff = 10;
                            gc.loadLevel.clientDifficulty = diff;
                        }
                        else
                        {
                            diff = gc.loadLevel.clientDifficulty;
                        }



                        scenarioSelection = rnd.RandomSelect("ScenarioDifficultyLevel" + diff + "Quest_" + ck.giveQuest, "Scenarios");

                        // Results 4 and 5 are both replaced by 3, so this chunk never uses
                        // difficulty above 3.
                        if (scenarioSelection == "ScenarioDifficulty4" || scenarioSelection == "ScenarioDifficulty5")
                        {
                            scenarioSelection = "ScenarioDifficulty3";
                        }
                    }
                    else if (this.gc.staticChunk != "")
                    {
                        Debug.Log("Scenario Difficulty: " + gc.staticChunkDifficulty);
                        scenarioSelection = "ScenarioDifficulty" + this.gc.staticChunkDifficulty;
                    }
                    else
                    {
                        int diff = 0;
                        int bump = 0;
                        if (gc.debugMode && gc.sessionDataBig.curLevelEndless <= 3 && gc.levelTheme > 0)
                            bump = gc.levelTheme * 3;

						if (gc.serverPlayer)
                        {
                            diff = gc.sessionDataBig.curLevelEndless + bump + gc.loadLevel.FindExtraPlayers();
                            if (diff > 10)
                                diff = 10;
                            gc.loadLevel.clientDifficulty = diff;
                        }
                        else
                        {
                            diff = gc.loadLevel.clientDifficulty;
                        }

                        scenarioSelection = rnd.RandomSelect("ScenarioDifficultyLevel" + diff, "Scenarios");

                        if (scenarioSelection == "ScenarioDifficulty4" || scenarioSelection == "ScenarioDifficulty5")
                        {
                            scenarioSelection = "ScenarioDifficulty3";
                        }
                    }

                    // Copies the selection onto every agent, object, item and patrol point whose
                    // startingChunk matches, and onto non-scenario spawners in the chunk, so their
                    // later behavior can check which scenario was chosen.
                    int chunkStart = this.startingChunk;

                    for (int i = 0; i < this.gc.agentList.Count; i++)
                    {
                        Agent agt = this.gc.agentList[i];
                        if (agt.startingChunk == chunkStart)
                        {
                            agt.scenarioChoice = scenarioSelection;
                        }
                    }
                    for (int i = 0; i < this.gc.objectRealList.Count; i++)
                    {
                        ObjectReal okt = this.gc.objectRealList[i];
                        if (okt.startingChunk == chunkStart)
                        {
                            okt.scenarioChoice = scenarioSelection;
                        }
                    }
                    for (int i = 0; i < this.gc.itemList.Count; i++)
                    {
                        Item itm = this.gc.itemList[i];
                        if (itm.startingChunk == chunkStart)
                        {
                            itm.scenarioChoice = scenarioSelection;
                        }
                    }
                    for (int i = 0; i < this.gc.patrolPointList.Count; i++)
                    {
                        PatrolPoint ppt = this.gc.patrolPointList[i];
                        if (ppt.startingChunk == chunkStart)
                        {
                            ppt.scenarioChoice = scenarioSelection;
                        }
                    }
                    foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
                    {
                        Spawner spawner2 = entry2.Value;
                        if (spawner2.startingChunk == chunkStart && spawner2.scenarioChunk == "")
                        {
                            spawner2.scenarioChoice = scenarioSelection;
                        }
                    }
                }
                else
                {
                        // For any other scenario tag, the tag is a RandomSelect table. If
                        // RandomSelect throws, the tag itself is used as the child name to look
                        // for.
                        try
                        {
                            scenarioSelection = this.rnd.RandomSelect(this.scenarioChunk, "Scenarios");
                        }
                        catch
                        {
                            scenarioSelection = this.scenarioChunk;
                        }
                }

                if (transform.parent.transform.parent.transform.Find(scenarioSelection))
                {
                    sceneFound = true;
                }
            } while (!sceneFound);

            // A global gc.scenario, when set, replaces the selection after the search, even if the
            // search found a different child.
            if (gc.scenario != "")
                scenarioSelection = gc.scenario;

            int chunkNumber = this.startingChunk;
            string scenarioChosen = this.scenarioChunk;
            // Settles every unspawned, undecided member with the same chunk and scenarioChunk: 1
            // if its own scenarioChoice equals the selection, 2 otherwise.
            foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
            {
                Spawner spawner2 = entry2.Value;
                if (!spawner2.spawned && spawner2.scenarioYes == 0 && spawner2.startingChunk == chunkNumber && spawner2.scenarioChunk == scenarioChosen)
                {
                    if (spawner2.scenarioChoice == scenarioSelection)
                    {
                        spawner2.scenarioYes = 1;
                    }
                    else
                    {
                        spawner2.scenarioYes = 2;
                    }
                }
            }
        }

        // Scene-wide counterpart of the chunk scenario block. It is not limited to one chunk, and
        // it stops after 100 attempts, keeping the last selection even if no child matched.
        if (this.scenarioYes2 == 0 && this.scenarioScene != "")
        {
            bool sceneFound = false;
            int count = 0;
            do
            {
                try
                {
                    scenarioSelection = this.rnd.RandomSelect(this.scenarioScene, "Scenarios");

                }
                catch
                {
                    scenarioSelection = this.scenarioScene;
                }

                if (transform.parent.transform.parent.transform.Find(scenarioSelection))
                {
                    sceneFound = true;
                }
                count++;

            } while (!sceneFound && count < 100);

            if (gc.scenario != "")
                scenarioSelection = gc.scenario;

            string scenarioChosen = this.scenarioScene;
            foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
            {
                Spawner spawner2 = entry2.Value;
                if (!spawner2.spawned && spawner2.scenarioYes2 == 0 && spawner2.scenarioScene == scenarioChosen)
                {
                    if (spawner2.scenarioChoice == scenarioSelection)
                    {
                        spawner2.scenarioYes2 = 1;
                    }
                    else
                    {
                        spawner2.scenarioYes2 = 2;
                    }
                }
            }
        }

        // The roll alone spawns only when no scenario or all-or-nothing flag vetoes it with 2.
        int spawnVar = UnityEngine.Random.Range(0, 101);
        if (spawnVar <= this.spawnChance && this.allOrNothingYes != 2 && this.allOrNothingYes2 != 2 && this.scenarioYes != 2 && this.scenarioYes2 != 2)
        {
            spawnObject = true;
        }

        // okayToSpawn is cleared only when the roll fails and a scenario flag is 2. In that case
        // the else branch below will not push a 2 onto this spawner's all-or-nothing groups.
        if (spawnVar > this.spawnChance)
        {
            if (this.scenarioYes == 2 || this.scenarioYes2 == 2)
            {
                okayToSpawn = false;
            }
        }


        // A group member that already spawned forces this one to spawn regardless of its roll,
        // unless any veto flag is 2.
        if (this.allOrNothingYes == 1 || this.allOrNothingYes2 == 1)
        {
            if (this.allOrNothingYes != 2 && this.allOrNothingYes2 != 2 && this.scenarioYes != 2 && this.scenarioYes2 != 2)
                spawnObject = true;
        }

        // FakeObject placeholders never spawn and never change their groups' flags.
        if (this.name == "FakeObject")
        {
            spawnObject = false;
            okayToSpawn = false;
        }

        // The first ImportantObject in a parent chunk becomes ChestGood and sets chestAdded, and
        // any later one becomes ImportantObjectNoChests. This renames the GameObject, so the type
        // logic below sees the new name.
        if (this.name == "ImportantObject")
        {
            Chunk chnk = transform.parent.GetComponent<Chunk>();
            if (chnk.chestAdded == false)
            {
                this.name = "ChestGood";
                chnk.chestAdded = true;
            }
            else
            {
                this.name = "ImportantObjectNoChests";
            }
        }

        string name = "";
        // Generic spawner names give an empty type. Any other GameObject name becomes the type,
        // which is then the RandomSelect table key.
        if (this.name == "SpawnerAgent" || this.name == "SpawnerFloor" || this.name == "SpawnerItem" || this.name == "SpawnerObject" || this.name == "SpawnerPatrolPoint" || this.name == "SpawnerWall" || this.name == "SpawnerLight")
        {
            this.type = "";
        }
        else
        {
            this.type = this.name;
        }

        // Theme-specific remaps of the type. These run before the agent-type remaps below, which
        // look at the type only.
        if (this.gc.levelTheme == 1)
        {
            
            if (this.name == "HideoutAgent")
            {
                Chunk chnk = transform.parent.transform.parent.GetComponent<Chunk>();
                if (chnk.description == "Hideout")
                {
                    this.type = "HideoutAgentIndustrial";
                }
            }
        }
        else if (this.gc.levelTheme == 2)
        {
            
            if (this.name == "ShadyInteriorLight")
            {
                Chunk chnk = transform.parent.GetComponent<Chunk>();
                if (chnk.description == "Hideout" || chnk.description == "Factory")
                    this.type = "ShadyInteriorLightLevel3";
            }
        }
        else if (this.gc.levelTheme == 4)
        {
            if (this.name == "Bartender")
            {
                this.type = "Clerk";
            }
        }

        // Outside theme 5, if any of the first five session agentName slots is "Gorilla", a
        // Kidnapped spawner becomes a Gorilla and is forced to spawn, overriding the roll and
        // every veto flag.
        if (this.type == "Kidnapped" && gc.levelTheme != 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (this.gc.sessionData.agentName[i] == "Gorilla")
                {
                    type = "Gorilla";
                    spawnObject = true;
                }
            }
        }
        else if (this.type == "SlumsAgent")
        {
            Chunk chnk = transform.parent.GetComponent<Chunk>();
            if (chnk == null)
            {
                chnk = transform.parent.transform.parent.GetComponent<Chunk>();
            }

            if (this.gc.levelTheme == 3)
            {
                this.type = "DowntownAgent";
            }
            else if (this.gc.levelTheme == 4 || this.gc.levelTheme == 5)
            {
                if (chnk.description != "DeportationCenter" && chnk.description != "Zoo")
                {
                    this.type = "UptownAgent";
                }
            }

        }
        else if (this.type == "DowntownAgent")
        {
            Chunk chnk = transform.parent.GetComponent<Chunk>();
            if (chnk == null)
            {
                chnk = transform.parent.transform.parent.GetComponent<Chunk>();
            }
            if (this.gc.levelTheme == 1)
            {
                this.type = "SlumsAgent";

            }
            else if (this.gc.levelTheme == 4 || this.gc.levelTheme == 5)
            {
                this.type = "UptownAgent";
            }
        }
        else if (this.type == "UptownAgent")
        {
            Chunk chnk = transform.parent.GetComponent<Chunk>();
            if (chnk == null)
            {
                chnk = transform.parent.transform.parent.GetComponent<Chunk>();
            }

            if (this.gc.levelTheme == 1)
            {
                this.type = "SlumsAgent";

            }
            else if (this.gc.levelTheme == 3)
            {
                this.type = "DowntownAgent";
            }
        }
        else if (this.type == "Hooligans")
        {
            if (this.gc.levelTheme == 4 || this.gc.levelTheme == 5)
            {
                Chunk chnk = transform.parent.GetComponent<Chunk>();
                if (chnk == null)
                {
                    chnk = transform.parent.transform.parent.GetComponent<Chunk>();
                }
                if (chnk.description != "DeportationCenter" && chnk.description != "Zoo" && chnk.description != "PoliceStation")
                {
                    this.type = "UptownAgent";
                }
            }
        }

        if (spawnObject)
        {
            bool failed = false;
            if (this.mustSpawn != "")
            {
                name = this.mustSpawn;
            }
            else
            {
                bool found = false;
                int failCheck = 100;
                int failCount = 0;
                // Up to 100 draws. A draw is rejected if oneOfEachList already holds the same name
                // with the same startingChunk and chunkOOE, or with the same sceneOOE.
                while (!found && failCount < failCheck)
                {
                    try
                    {
                        name = rnd.RandomSelect(this.type, "Basic");
                    }
                    catch
                    {
                        name = this.type;
                    }

                    // found starts true for each draw, and any matching tracker entry clears it,
                    // forcing another draw.
                    found = true;

                    if (this.oneOfEachChunk == 0 && this.oneOfEachScene == "")
                    {
                        //do nothing
                    }
                    else
                    {
                        foreach (OneOfEachTracker entry in loadLevel.oneOfEachList)
                        {
                            if (this.oneOfEachChunk != 0 && this.startingChunk == entry.startingChunk && entry.chunkOOE == this.oneOfEachChunk && entry.ObjectName == name)
                            {
                                found = false;
                            }
                            else if (this.oneOfEachScene != "" && entry.sceneOOE == this.oneOfEachScene && entry.ObjectName == name)
                            {
                                found = false;
                            }
                        }
                    }
                    failCount++;

                }
                // When the loop ends with failCount at 100, failed is set and nothing is spawned
                // or recorded. Otherwise the pick is recorded so later members of the group avoid
                // it.
                if (failCount == failCheck)
                {
                    failed = true;
                }
                else
                {
                    if (this.oneOfEachChunk != 0 || this.oneOfEachScene != "")
                    {
                        OneOfEachTracker sr = new OneOfEachTracker();
                        sr.ObjectName = name;
                        sr.chunkOOE = this.oneOfEachChunk;
                        sr.sceneOOE = this.oneOfEachScene;
                        sr.startingChunk = this.startingChunk;
                        loadLevel.oneOfEachList.Add(sr);
                    }
                }
            }

            // A successful spawn marks undecided unspawned members of this chunk's all-or-nothing
            // group with 1, so they spawn whatever their own rolls give.
            if (this.allOrNothingChunk != 0 || this.allOrNothingYes != 0)
            {
                foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
                {
                    Spawner spawner2 = entry2.Value;
                    if (!spawner2.spawned)
                    {
                        if (spawner2.startingChunk == this.startingChunk && spawner2.allOrNothingChunk == this.allOrNothingChunk)
                        {
                            if (spawner2.allOrNothingYes == 0)
                            {
                                spawner2.allOrNothingYes = 1;
                            }
                        }
                    }
                }
            }

            // Same for the scene group, matched on allOrNothingScene alone, without a chunk check.
            if (this.allOrNothingScene != "" || this.allOrNothingYes2 != 0)
            {
                foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
                {
                    Spawner spawner2 = entry2.Value;
                    if (!spawner2.spawned)
                    {
                        if (spawner2.allOrNothingScene == this.allOrNothingScene)
                        {
                            if (spawner2.allOrNothingYes2 == 0)
                            {
                                spawner2.allOrNothingYes2 = 1;
                            }
                        }
                    }
                }
            }


            // Without a multipleInChunk group the name is spawned directly. With one, matching
            // members in the chunk receive this name as mustSpawn first, so they spawn the same
            // thing.
            if (this.multipleInChunk == 0 && failed == false)
            {
                this.spawn(name);
            }
            else if (failed == false)
            {
                foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
                {
                    Spawner spawner2 = entry2.Value;
                    if (!spawner2.spawned)
                    {
                        if (spawner2.startingChunk == this.startingChunk && spawner2.spawnerID != this.spawnerID && spawner2.multipleInChunk == this.multipleInChunk && spawner2.spawnerType == this.spawnerType)
                        {
                            spawner2.mustSpawn = name;
                        }
                    }
                }
                this.spawn(name);
            }

            
            // multipleInScene values "" and "0" both mean no group. Matching unspawned spawners of
            // the same spawnerType anywhere receive this name as mustSpawn.
            foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
            {
                Spawner spawner2 = entry2.Value;
                if (!spawner2.spawned)
                {
                    if (spawner2.multipleInScene != "" && spawner2.multipleInScene != "0" && spawner2.multipleInScene == this.multipleInScene && spawner2.spawnerType == this.spawnerType)
                    {
                        spawner2.mustSpawn = name;                       
                    }
                }
            }
        }
        else if (okayToSpawn)
        {
            if (this.allOrNothingChunk != 0)
            {
                foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
                {
                    Spawner spawner2 = entry2.Value;
                    if (!spawner2.spawned)
                    {
                        if (spawner2.allOrNothingYes == 0 && spawner2.startingChunk == this.startingChunk && spawner2.allOrNothingChunk == this.allOrNothingChunk)
                        {
                            spawner2.allOrNothingYes = 2;
                        }
                    }
                }
            }

            if (this.allOrNothingScene != "")
            {
                foreach (KeyValuePair<int, Spawner> entry2 in this.gc.spawnerDic)
                {
                    Spawner spawner2 = entry2.Value;
                    if (!spawner2.spawned)
                    {
                        if (spawner2.allOrNothingYes2 == 0 && spawner2.allOrNothingScene == this.allOrNothingScene)
                        {
                            spawner2.allOrNothingYes2 = 2;
                        }
                    }
                }
            }
        }

        // Every path ends here. Unity destroys the object after the current frame's update, so the
        // flags written above stay readable by later spawners in the same pass.
        Destroy(this.gameObject);
    }

    void Update()
    {
    }
}
