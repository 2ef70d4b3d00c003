[System.Serializable]
public class OozeEdge
{
    public int oozeEdgeTime;
    public int oozeEdgeTimeLimit;
}
