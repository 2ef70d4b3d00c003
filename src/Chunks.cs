using UnityEngine;
using System.Collections.Generic; //Needed for list
using System;
using System.IO; //Needed for IO
using System.Xml; //Needed for XmlDocument
using System.Xml.Serialization; //Needed for the serializer
using System.Text; //Needed for multibyte characters like umlaut
using System.Linq; //Needed for arrays

/// <summary>
/// Public fields are what get serialized. spawnerList starts as an empty list, so a newly
/// constructed chunk holds no spawners rather than a null list.
/// </summary>
[System.Serializable]
public class ChunkData {

	public string chunkName;
	public int shape;
	public string description;
	public string functionType;
	public List<SpawnerBasic> spawnerList = new List<SpawnerBasic>();

}

[System.Serializable]
public class SpawnerBasic {

	public string spawnerName;
	public string spawnerType;
	public int spawnerID;
	public bool levelEditorSpawner = false;
	/// <summary>
	/// The string fields here default to string.Empty rather than null, so string comparisons on a
	/// newly constructed spawner do not meet null.
	/// </summary>
	public string type = string.Empty;
	public int startingChunk; //Needs to be set to chunk index of the spawner
	public Chunk startingChunkReal; //Needs to be set to the spawner's chunk
	public int oneOfEachChunk;
	public string oneOfEachScene = string.Empty;
	public int allOrNothingChunk;
	public string allOrNothingScene = string.Empty;
	public int multipleInChunk;
	public string multipleInScene = string.Empty;
	public string scenarioChunk = string.Empty;
	public string scenarioChoice = string.Empty;
	public string scenarioScene = string.Empty;
	public int scenarioYes;
	public int scenarioYes2;
	public string mustSpawn = string.Empty;
	public int allOrNothingYes;
	public int allOrNothingYes2;
	public bool skipRotations = false;
	public int totalNum;
	/// <summary>
	/// This field and itemCount are the only numeric fields with nonzero defaults (100 and 1).
	/// spawnChance2 and spawnChance3 start at 0.
	/// </summary>
	public int spawnChance = 100;
	public int itemCount = 1;
	public float simplePosX;  //Just used for fluffer checks to see if things are colliding with other things
	public float simplePosY;  //Just used for fluffer checks to see if things are colliding with other things
	public float myPosX;
	public float myPosY;
	public float myScaleX;
	public float myScaleY;
	public int leftPos;
	public int rightPos;
	public int topPos;
	public int bottomPos;
	public int spawnChance2;
	public int spawnChance3;
	public bool important = false;
	public int ownerID = 0;
	public int ownedByID = 0;
	public int extraVar = 0;
	public bool spawned;
	public bool chunkN = false;
	public bool chunkS = false;
	public bool chunkE = false;
	public bool chunkW = false;
	public bool chunkNE = false;
	public bool chunkNW = false;
	public bool chunkSE = false;
	public bool chunkSW = false;
	public int prison = 0;
	public int floorLayer = 0;
	public string direction;
	public string defaultGoal;
	public int protectsProperty = 0;
	public int patrolNum;
	public int lightSize;
	public int lightSizeMedX;
	public int lightSizeMedY;
	public bool onlyFull = false;
	public bool onlyMed = false;
	public int pointNum;
}
