/// <summary>
/// Serializable record of a position with a time counter and its limit.
/// </summary>
[System.Serializable]
public class OozeEdge
{
    public int oozeEdgeTime;
    public int oozeEdgeTimeLimit;
    public UnityEngine.Vector2 oozeEdgePosition;
}
