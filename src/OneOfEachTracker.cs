using UnityEngine;
using DarkTonic.MasterAudio;
[System.Serializable]
public class OneOfEachTracker
{
    public int chunkOOE;
    public string sceneOOE;
    public string ObjectName;
    public int startingChunk;
}
