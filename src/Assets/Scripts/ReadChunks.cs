/*
 * Turns a chunk laid out as scene objects into a ChunkData record, and stores that record either
 * in the ChunkLoadBasic list on this object or as a binary file, which it can also load back.
 * ReadChunk walks the chunk's active children. ReadChild and ReadSpawnerInfo turn each spawner
 * into a SpawnerBasic, and SaveChunkInPrefab stores the finished record by chunk name. SaveChunk,
 * LoadAllChunks and LoadChunk share one data folder rule and a Temp/Backup file scheme, and
 * LoadChunk falls back to the backup once on failure. The gc field is filled by GetInfo, SaveChunk
 * or LoadChunk, and LoadAllChunks reads it without setting it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class ReadChunks : MonoBehaviour
{
    GameController gc;
    public RandomSelection rnd;
    public GameObject chunkPrefab;
    public LoadLevel loadLevel;
    /// <summary>
    /// Fetches the shared GameController instance and takes the RandomSelection and LoadLevel
    /// components from its scriptObject, so it has to run after that controller and object exist.
    /// </summary>
    public void GetInfo() {
        gc = GameController.gameController;
        rnd = gc.scriptObject.GetComponent<RandomSelection>();
        loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
    }

    /// <summary>
    /// Only direct children of the chunk are read, plus the direct children of a Scenario child;
    /// deeper objects are ignored. Inactive objects are skipped at both levels, so an inactive
    /// scenario drops all of its spawners. The finished record replaces or joins the in-memory list
    /// through SaveChunkInPrefab, and nothing is written to disk here.
    /// </summary>
    public void ReadChunk(Chunk myChunk) {
        ChunkData myData = new ChunkData();
        foreach (Transform child in myChunk.transform) { //Loop Through All Objects In Chunk
            if (child.gameObject.activeSelf) {
                if (child.GetComponent<Scenario>()) {
                    //Loop Through Sceanrios
                    foreach (Transform child2 in child.transform) {
                        if (child2.GetComponent<Spawner>()) {
                            if (child2.gameObject.activeSelf) {
                                // ReadChild has already added basic to myData.spawnerList, so
                                // setting the scenario fields on the returned object changes the
                                // stored entry too. The result is dereferenced, so the spawner
                                // must carry one of the seven subtypes ReadChild handles, because
                                // ReadChild returns null otherwise.
                                SpawnerBasic basic = ReadChild(myChunk, myData, child2);
                                basic.scenarioChunk = child.GetComponent<Scenario>().scenarioChunk;
                                // Overwrites the scenarioChoice copied from the Spawner component
                                // with the scenario object's name.
                                basic.scenarioChoice = child.name;
                            }
                        }
                    }
                } else if (child.GetComponent<Spawner>()) {
                    ReadChild(myChunk, myData, child);
                }
            }   

        }
        SaveChunkInPrefab(myChunk, myData);
    }

    /// <summary>
    /// Tests the subtypes in a fixed order (Wall, Floor, Agent, Object, Item, Light, PatrolPoint)
    /// and handles only the first one found, so an object with two of them is stored as the earlier
    /// type. Each branch starts from the shared fields of ReadSpawnerInfo, adds its own fields and
    /// a type string, appends the record to data.spawnerList and returns it. With none of these
    /// components it adds nothing and returns null.
    /// </summary>
    public SpawnerBasic ReadChild(Chunk myChunk, ChunkData data, Transform child) {
        if (child.GetComponent<SpawnerWall>()) {
            //Wall
            SpawnerWall spawnerInfo = child.GetComponent<SpawnerWall>();
            SpawnerBasic basic = ReadSpawnerInfo(child);
            basic.chunkN = spawnerInfo.chunkN;
            basic.chunkS = spawnerInfo.chunkS;
            basic.chunkE = spawnerInfo.chunkE;
            basic.chunkW = spawnerInfo.chunkW;
            basic.chunkNE = spawnerInfo.chunkNE;
            basic.chunkNW = spawnerInfo.chunkNW;
            basic.chunkSE = spawnerInfo.chunkSE;
            basic.chunkSW = spawnerInfo.chunkSW;
            // The spawnerType string is the only tag saying which branch filled the shared
            // SpawnerBasic record; fields belonging to other branches are left as the new record
            // had them.
            basic.spawnerType = "Wall";
            basic.spawnerName = child.name;

            data.spawnerList.Add(basic);
            return basic;
        } else if (child.GetComponent<SpawnerFloor>()) {
            //Floor
            SpawnerFloor spawnerInfo = child.GetComponent<SpawnerFloor>();
            SpawnerBasic basic = ReadSpawnerInfo(child);
            basic.prison = spawnerInfo.prison;
            basic.floorLayer = spawnerInfo.floorLayer;
            basic.direction = spawnerInfo.direction;
            basic.spawnerType = "Floor";
            basic.spawnerName = child.name;

            data.spawnerList.Add(basic);
            return basic;
        } else if (child.GetComponent<SpawnerAgent>()) {
            //Agent
            SpawnerAgent spawnerInfo = child.GetComponent<SpawnerAgent>();
            SpawnerBasic basic = ReadSpawnerInfo(child);
            basic.defaultGoal = spawnerInfo.defaultGoal;
            basic.protectsProperty = spawnerInfo.protectsProperty;
            basic.patrolNum = spawnerInfo.patrolNum;
            basic.direction = spawnerInfo.direction;
            basic.spawnerType = "Agent";
            basic.spawnerName = child.name;

            data.spawnerList.Add(basic);
            return basic;
        } else if (child.GetComponent<SpawnerObject>()) {
            //Object
            SpawnerObject spawnerInfo = child.GetComponent<SpawnerObject>();
            SpawnerBasic basic = ReadSpawnerInfo(child);
            basic.direction = spawnerInfo.direction;
            basic.spawnerType = "Object";
            basic.spawnerName = child.name;

            data.spawnerList.Add(basic);
            return basic;
        } else if (child.GetComponent<SpawnerItem>()) {
            //Item
            SpawnerItem spawnerInfo = child.GetComponent<SpawnerItem>();
            SpawnerBasic basic = ReadSpawnerInfo(child);
            basic.itemCount = spawnerInfo.itemCount;
            basic.spawnerType = "Item";
            basic.spawnerName = child.name;

            data.spawnerList.Add(basic);
            return basic;
        } else if (child.GetComponent<SpawnerLight>()) {
            //Light
            SpawnerLight spawnerInfo = child.GetComponent<SpawnerLight>();
            SpawnerBasic basic = ReadSpawnerInfo(child);
            basic.lightSize = spawnerInfo.lightSize;
            basic.lightSizeMedX = spawnerInfo.lightSizeMedX;
            basic.lightSizeMedY = spawnerInfo.lightSizeMedY;
            basic.onlyFull = spawnerInfo.onlyFull;
            basic.onlyMed = spawnerInfo.onlyMed;
            basic.spawnerType = "Light";
            basic.spawnerName = child.name;

            data.spawnerList.Add(basic);
            return basic;
        } else if (child.GetComponent<SpawnerPatrolPoint>()) {
            //PatrolPoint
            SpawnerPatrolPoint spawnerInfo = child.GetComponent<SpawnerPatrolPoint>();
            SpawnerBasic basic = ReadSpawnerInfo(child);
            basic.patrolNum = spawnerInfo.patrolNum;
            basic.pointNum = spawnerInfo.pointNum;
            basic.spawnerType = "PatrolPoint";
            basic.spawnerName = child.name;

            data.spawnerList.Add(basic);
            return basic;
        }
        return null;
    }

    /// <summary>
    /// Positions are stored relative to the chunk. For an object inside a Scenario, the scenario's
    /// local position is added: a spawner at (1, 2) in a scenario at (3, -1) is stored at (4, 1).
    /// The scenario's own scale and rotation are not applied, and only x and y are kept. The object
    /// must have a parent, since parent is read without a check.
    /// </summary>
    public SpawnerBasic ReadSpawnerInfo(Transform myTr) {
        Spawner spawner = myTr.GetComponent<Spawner>();
        SpawnerBasic basic = new SpawnerBasic();
        if (myTr.parent.GetComponent<Scenario>()) {
            //Inside Scenario
            basic.myPosX = myTr.localPosition.x + myTr.parent.localPosition.x;
            basic.myPosY = myTr.localPosition.y + myTr.parent.localPosition.y;
        } else {
            basic.myPosX = myTr.localPosition.x;
            basic.myPosY = myTr.localPosition.y;
        }
        // Scale is the object's own local scale, not multiplied by any parent's.
        basic.myScaleX = myTr.localScale.x;
        basic.myScaleY = myTr.localScale.y;
        // Copies the fields common to all spawner kinds; ReadChild adds the kind-specific ones.
        basic.spawnChance = spawner.spawnChance;

        basic.important = spawner.important;
        basic.ownerID = spawner.ownerID;
        basic.ownedByID = spawner.ownedByID;
        basic.extraVar = spawner.extraVar;
        basic.multipleInChunk = spawner.multipleInChunk;
        basic.multipleInScene = spawner.multipleInScene;
        basic.oneOfEachChunk = spawner.oneOfEachChunk;
        basic.oneOfEachScene = spawner.oneOfEachScene;
        basic.allOrNothingChunk = spawner.allOrNothingChunk;
        basic.allOrNothingScene = spawner.allOrNothingScene;
        basic.scenarioScene = spawner.scenarioScene;
        // For spawners inside a Scenario, ReadChunk later replaces this value with the scenario's
        // name.
        basic.scenarioChoice = spawner.scenarioChoice;

        return basic;
    }

    /// <summary>
    /// The chunk's name is the key. The first entry in chunkListBasic with the same chunkName is
    /// replaced by data; otherwise data is appended, so saving a chunk twice keeps one entry. It
    /// needs a ChunkLoadBasic component on this same object.
    /// </summary>
    public void SaveChunkInPrefab(Chunk myChunk, ChunkData data) {
        ChunkLoadBasic myChunkLoadBasic = GetComponent<ChunkLoadBasic>();
        data.chunkName = myChunk.name;
        data.shape = myChunk.shape;
        data.description = myChunk.description;
        data.functionType = myChunk.functionType;
        bool exists = false;
        for (int i = 0; i < myChunkLoadBasic.chunkListBasic.Count; i++) {
            if (myChunkLoadBasic.chunkListBasic[i].chunkName == data.chunkName) {
                myChunkLoadBasic.chunkListBasic[i] = data;
                exists = true;
                break;
            }
        }
        if (!exists) {
            myChunkLoadBasic.chunkListBasic.Add(data);
        }
    }

    /// <summary>
    /// Walks the chunk prefabs listed on the object named ChunkLoad and looks for a scene object
    /// with the same name as each one. Only chunks that are present and active in the scene and
    /// carry a Chunk component are read, because GameObject.Find skips inactive objects. If two
    /// scene objects share a name, only the one Find returns is read.
    /// </summary>
    public void SaveAllChunksInPrefab() {
        ChunkLoad chunkLoad = GameObject.Find("ChunkLoad").GetComponent<ChunkLoad>();
        foreach (GameObject chunk in chunkLoad.chunkList) {
            GameObject chunkObj = GameObject.Find(chunk.name);
            if (chunkObj != null) {
                Chunk myChunk = chunkObj.GetComponent<Chunk>();
                if (myChunk != null) {
                    ReadChunk(myChunk);
                }
            }
        }
    }

    /// <summary>
    /// Copies each listed field from originalSpawner into the existing newSpawner rather than
    /// replacing the reference, so any list or field already holding newSpawner sees the new
    /// values. Both arguments must be non-null, and a field added to SpawnerBasic is not copied
    /// unless a line for it is added here.
    /// </summary>
    public void CopySpawnerData(SpawnerBasic originalSpawner, SpawnerBasic newSpawner) {
        newSpawner.spawnerName = originalSpawner.spawnerName;
        newSpawner.spawnerType = originalSpawner.spawnerType;
        newSpawner.spawnerID = originalSpawner.spawnerID;
        newSpawner.type = originalSpawner.type;
        newSpawner.startingChunk = originalSpawner.startingChunk;
        newSpawner.startingChunkReal = originalSpawner.startingChunkReal;
        newSpawner.oneOfEachChunk = originalSpawner.oneOfEachChunk;
        newSpawner.oneOfEachScene = originalSpawner.oneOfEachScene;
        newSpawner.allOrNothingChunk = originalSpawner.allOrNothingChunk;
        newSpawner.allOrNothingScene = originalSpawner.allOrNothingScene;
        newSpawner.multipleInChunk = originalSpawner.multipleInChunk;
        newSpawner.multipleInScene = originalSpawner.multipleInScene;
        newSpawner.scenarioChunk = originalSpawner.scenarioChunk;
        newSpawner.scenarioChoice = originalSpawner.scenarioChoice;
        newSpawner.scenarioScene = originalSpawner.scenarioScene;
        newSpawner.scenarioYes = originalSpawner.scenarioYes;
        newSpawner.scenarioYes2 = originalSpawner.scenarioYes2;
        newSpawner.allOrNothingYes = originalSpawner.allOrNothingYes;
        newSpawner.allOrNothingYes2 = originalSpawner.allOrNothingYes2;
        newSpawner.mustSpawn = originalSpawner.mustSpawn;
        newSpawner.skipRotations = originalSpawner.skipRotations;
        newSpawner.simplePosX = originalSpawner.simplePosX;
        newSpawner.simplePosY = originalSpawner.simplePosY;
        newSpawner.myPosX = originalSpawner.myPosX;
        newSpawner.myPosY = originalSpawner.myPosY;
        newSpawner.myScaleX = originalSpawner.myScaleX;
        newSpawner.myScaleY = originalSpawner.myScaleY;
        newSpawner.leftPos = originalSpawner.leftPos;
        newSpawner.rightPos = originalSpawner.rightPos;
        newSpawner.topPos = originalSpawner.topPos;
        newSpawner.bottomPos = originalSpawner.bottomPos;
        newSpawner.spawnChance = originalSpawner.spawnChance;
        newSpawner.spawnChance2 = originalSpawner.spawnChance2;
        newSpawner.spawnChance3 = originalSpawner.spawnChance3;
        newSpawner.important = originalSpawner.important;
        newSpawner.ownerID = originalSpawner.ownerID;
        newSpawner.ownedByID = originalSpawner.ownedByID;
        newSpawner.extraVar = originalSpawner.extraVar;
        newSpawner.spawned = originalSpawner.spawned;
        newSpawner.chunkN = originalSpawner.chunkN;
        newSpawner.chunkS = originalSpawner.chunkS;
        newSpawner.chunkE = originalSpawner.chunkE;
        newSpawner.chunkW = originalSpawner.chunkW;
        newSpawner.chunkNE = originalSpawner.chunkNE;
        newSpawner.chunkNW = originalSpawner.chunkNW;
        newSpawner.chunkSE = originalSpawner.chunkSE;
        newSpawner.chunkSW = originalSpawner.chunkSW;
        newSpawner.prison = originalSpawner.prison;
        newSpawner.floorLayer = originalSpawner.floorLayer;
        newSpawner.direction = originalSpawner.direction;
        newSpawner.defaultGoal = originalSpawner.defaultGoal;
        newSpawner.protectsProperty = originalSpawner.protectsProperty;
        newSpawner.patrolNum = originalSpawner.patrolNum;
        newSpawner.itemCount = originalSpawner.itemCount;
        newSpawner.lightSize = originalSpawner.lightSize;
        newSpawner.lightSizeMedX = originalSpawner.lightSizeMedX;
        newSpawner.lightSizeMedY = originalSpawner.lightSizeMedY;
        newSpawner.onlyFull = originalSpawner.onlyFull;
        newSpawner.onlyMed = originalSpawner.onlyMed;
        newSpawner.pointNum = originalSpawner.pointNum;
    }

    /// <summary>
    /// Writes one chunk to Chunks/&lt;chunk name&gt;.dat in the data folder, in two steps. The
    /// record is first serialized into Temp.dat. File.Replace then swaps it in and keeps the
    /// previous file as Backup&lt;chunk name&gt;.dat, which LoadChunk falls back to. The chunk's
    /// name, shape, description and function type are copied into data first, so callers only need
    /// to fill the spawner list.
    /// </summary>
    public void SaveChunk(Chunk myChunk, ChunkData data) {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        string dataPathBasic = Application.persistentDataPath;
        // The data folder is the Documents folder plus gc.dataFolder when usingMyDocuments is set
        // on a build that is neither the Mac nor the Linux one; otherwise it is Unity's
        // persistentDataPath. LoadAllChunks and LoadChunk use the same rule, so files are read
        // from where they were written.
        if ((gc.usingMyDocuments) && (!gc.macVersion) && (!gc.linuxVersion)) {
            dataPathBasic = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        Debug.LogError("HERE1 " + dataPathBasic + "/Chunks/" + " - " + gc.serverPlayer);

        if (!System.IO.Directory.Exists(dataPathBasic + "/Chunks/")) {
            DirectoryInfo dataDirectory = System.IO.Directory.CreateDirectory(dataPathBasic + "/Chunks/");
        }
        // Checked again after the create attempt; if the folder is still missing, the method stops
        // before writing anything.
        if (!System.IO.Directory.Exists(dataPathBasic + "/Chunks/")) {
            Debug.LogError("Could not create directory");
            return;
        }

        data.chunkName = myChunk.name;
        data.shape = myChunk.shape;
        data.description = myChunk.description;
        data.functionType = myChunk.functionType;

        if (gc.switchVersion) {
            //Switch Save
        } else if (gc.xboxVersion) {
            // On the Xbox build nothing is written.
            return;
        } else {
            //Save On Other Platforms
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream streamTemp = File.Create(dataPathBasic + "/Chunks/Temp.dat");
            // File.Replace needs the destination to exist, so an empty file is made on the first
            // save, and the backup kept by that first save is this empty file.
            if (!File.Exists(dataPathBasic + "/Chunks/" + myChunk.name + ".dat")) {
                File.Create(dataPathBasic + "/Chunks/" + myChunk.name + ".dat").Close();
            }
            formatter.Serialize(streamTemp, data);
            streamTemp.Close();

            File.Replace(dataPathBasic + "/Chunks/Temp.dat", dataPathBasic + "/Chunks/" + myChunk.name + ".dat", dataPathBasic + "/Chunks/Backup" + myChunk.name + ".dat");
        }
    }
    
    /// <summary>
    /// Loads each file in the Chunks folder except Temp.dat and any backup whose main file is
    /// present, appending each result to gc.chunkLoadBasic.chunkListBasic. It uses gc without
    /// setting it, so GetInfo, SaveChunk or LoadChunk must have run first.
    /// </summary>
    public void LoadAllChunks() {
        string dataPathBasic = Application.persistentDataPath;
        if ((gc.usingMyDocuments) && (!gc.macVersion) && (!gc.linuxVersion)) {
            dataPathBasic = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (!System.IO.Directory.Exists(dataPathBasic + "/Chunks/")) {
            DirectoryInfo dataDirectory = System.IO.Directory.CreateDirectory(dataPathBasic + "/Chunks/");
        }
        //Get All Files In Chunks Folder
        DirectoryInfo dir = new DirectoryInfo(dataPathBasic + "/Chunks/");
        FileInfo[] info = dir.GetFiles();
        foreach (FileInfo f in info) {
            // Substring(6) drops the six-letter Backup prefix. BackupCity.dat is skipped when
            // City.dat exists, but when City.dat is absent it is loaded under the name BackupCity.
            if ((f.Name == "Temp.dat") || (f.Name.StartsWith("Backup") && File.Exists(dataPathBasic + "/Chunks/" + f.Name.Substring(6)))) {
                continue;
            }
            Debug.Log(f.Name);
            // The extension is stripped because LoadChunk adds .dat back. A file with another
            // extension is then looked up as <name>.dat and skipped if no such file exists.
            LoadChunk(false, Path.GetFileNameWithoutExtension(f.Name));
        }
    }

    /// <summary>
    /// Reads Chunks/&lt;name&gt;.dat, or Backup&lt;name&gt;.dat when secondTry is set, and appends
    /// the deserialized ChunkData to gc.chunkLoadBasic.chunkListBasic; a missing file is silently
    /// ignored. Entries are appended without being matched by name, so loading the same chunk twice
    /// gives two entries.
    /// </summary>
    public void LoadChunk(bool secondTry, string myFileName) {
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        string dataPathBasic = Application.persistentDataPath;
        if ((gc.usingMyDocuments) && (!gc.macVersion) && (!gc.linuxVersion)) {
            dataPathBasic = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
        }
        if (secondTry) {
            myFileName = "Backup" + myFileName;
        }
        if (System.IO.File.Exists(dataPathBasic + "/Chunks/" + myFileName + ".dat")) {
            try {
                ChunkData myData = null;
                if (gc.switchVersion) {
                    //Switch Load
                } else {
                    //Load On Other Platforms
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The SaveDataBinder takes part in resolving the serialized type names while
                    // the file is read.
                    formatter.Binder = new SaveDataBinder();
                    FileStream stream = File.Open(dataPathBasic + "/Chunks/" + myFileName + ".dat", FileMode.Open);
                    myData = (ChunkData)formatter.Deserialize(stream);
                    Debug.LogError(myData.chunkName);
                    stream.Close();
                }
                gc.chunkLoadBasic.chunkListBasic.Add(myData);
            } catch {
                // Any exception while opening or reading triggers one retry from the backup file.
                // The unprefixed name is passed, so the retry adds the Backup prefix exactly once.
                // On console builds the retry happens only when fakeConsole is set, and a failed
                // retry only logs.
                if ((!secondTry) && ((!gc.consoleVersion) || (gc.fakeConsole))) {
                    Debug.LogError("Failed to Load Chunk, Trying Backup");
                    LoadChunk(true, myFileName);
                } else {
                    Debug.LogError("Failed to Load Chunk!");
                }
            }
        }
    }

}
