/*
 * Keeps one persistent instance with lists of chunk data, using the same duplicate-destroying
 * RealAwake as ChunkLoad. SaveAllChunks hands the work to ReadChunks on the same object.
 * FindDiscrepancies compares the prefab names in the scene's ChunkLoad with the chunkName values
 * in chunkListBasic, and logs each name that has no data entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChunkLoadBasic : MonoBehaviour
{
    public List<ChunkData> chunkListBasic = new List<ChunkData>();
    public List<ChunkData> chunkListBasic2 = new List<ChunkData>();

    public GameObject homeBase;
    public GameObject tutorialLevel;

    public GameObject holeChunk;

    public GameController gc;
    public static ChunkLoadBasic chunkLoadBasic;

    public void RealAwake()
    {
        gc = GameController.gameController;
        if (chunkLoadBasic != this && chunkLoadBasic != null)
        {
            Destroy(gameObject);
            return;
        }
        chunkLoadBasic = this;
        DontDestroyOnLoad(gameObject);
    }
    public void SaveAllChunks()
    {
        GetComponent<ReadChunks>().SaveAllChunksInPrefab();
        Debug.LogError("SAVE ALL");
    }

    public void FindDiscrepancies() //is there a chunk in the C# script that doesn't have a corresponding chunk in the engine?
    {
        //first see if all objects in chunk list are unique
        ChunkLoad chunkLoad = GameObject.Find("ChunkLoad").GetComponent<ChunkLoad>();

        List<string> chunkLoadEngine = new List<string>();
        List<string> chunkLoadCsharp = new List<string>();
        List<string> notInCSharp = new List<string>();

        // A duplicate prefab name is logged once and kept only once, so each missing name is
        // reported once.
        for(int i = 0; i < chunkLoad.chunkList.Count; i++)
        {
            if(chunkLoadEngine.Contains(chunkLoad.chunkList[i].name))
            {
                Debug.LogError("Included twice: " + chunkLoad.chunkList[i].name);
            }
            else
            {
                chunkLoadEngine.Add(chunkLoad.chunkList[i].name);
            }
        }

        for(int i = 0; i < chunkListBasic.Count; i++)
        {
            chunkLoadCsharp.Add(chunkListBasic[i].chunkName);
        }

        // Only one direction is checked, and chunkListBasic2 is not consulted. Example: prefabs A,
        // B, B with data for A logs "Included twice: B" and then "B".
        for(int i = 0; i < chunkLoadEngine.Count; i++)
        {
            if(!chunkLoadCsharp.Contains(chunkLoadEngine[i]))
            {
                notInCSharp.Add(chunkLoadEngine[i]);
            }
        }

        if(notInCSharp.Count == 0)
        {
            Debug.LogError("No discrepancies!");
        }
        else
        {
            for(int i = 0; i < notInCSharp.Count; i++)
            {
                Debug.LogError(notInCSharp[i]);
            }
        }

    }
}
