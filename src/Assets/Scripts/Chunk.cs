/*
 * Serializable description of one level chunk: grid position and rotation, shape and sector, quest
 * and difficulty settings, spawner lists grouped by kind, four leash objects and their positions,
 * and edge coordinates. SaveChunk looks up the scene object named ChunkLoadBasic, hands this chunk
 * to its ReadChunks component, and logs at error level.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Chunk : MonoBehaviour
{
    public int shape;
    public int chunkID;
    public int sector;

    public int chunkX;
    public int chunkY;
    public int chunkRotate;

    public int giveQuest;
    public bool quested;
    public Quest finalQuest;

    public List<SpawnerBasic> spawnerList;
    public List<SpawnerBasic> wallList;
    public List<SpawnerBasic> floorList;
    public List<SpawnerBasic> objectList;
    public List<SpawnerBasic> agentList;
    public List<SpawnerBasic> itemList;
    public List<SpawnerBasic> lightList;
    public List<SpawnerBasic> patrolPointList;

    public bool chestAdded;
    public int difficultyLevel;

    public string challenge = string.Empty;
    public string description = string.Empty;
    public string functionType = string.Empty;

    /// <summary>
    /// Size and both directions default to "Normal".
    /// </summary>
    public string chunkSize = "Normal";
    public string chunkDirX = "Normal";
    public string chunkDirY = "Normal";

    public List<PlayfieldObject> importantObjects = new List<PlayfieldObject>();

    public GameObject chunkLeash1;
    public GameObject chunkLeash2;
    public GameObject chunkLeash3;
    public GameObject chunkLeash4;

    public float chunkEdgeE;
    public float chunkEdgeW;
    public float chunkEdgeN;
    public float chunkEdgeS;

    public Vector3 chunkPos;
    public Vector3 chunkLeash1Tr;
    public Vector3 chunkLeash2Tr;
    public Vector3 chunkLeash3Tr;
    public Vector3 chunkLeash4Tr;

    void Start()
    {

    }

    public void SaveChunk()
    {
        GameObject.Find("ChunkLoadBasic").GetComponent<ReadChunks>().ReadChunk(this);
        Debug.LogError("SAVE");
    }
}
