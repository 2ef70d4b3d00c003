/*
 * Serializable record of an object name, scene, chunk and starting chunk.
 */
using UnityEngine;
[System.Serializable]
public class OneOfEachTracker
{
    public int chunkOOE;
    public string sceneOOE;
    public string ObjectName;
    public int startingChunk;
}
