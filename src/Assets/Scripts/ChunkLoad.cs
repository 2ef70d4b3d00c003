/*
 * Keeps a single persistent ChunkLoad that holds chunk prefabs and special levels; RealAwake must
 * be called explicitly, destroys any later duplicate, and keeps the first instance across scene
 * loads.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChunkLoad : MonoBehaviour
{
    public List<GameObject> chunkList = new List<GameObject>();

    public GameObject homeBase;
    public GameObject tutorialLevel;

    public GameObject holeChunk;

    public GameController gc;
    public static ChunkLoad chunkLoad;

    public void RealAwake()
    {
        gc = GameController.gameController;
        if (chunkLoad != this && chunkLoad != null)
        {
            Destroy(gameObject);
            return;
        }
        chunkLoad = this;
        DontDestroyOnLoad(gameObject);
    }
}
