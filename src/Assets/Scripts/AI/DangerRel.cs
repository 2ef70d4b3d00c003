/// <summary>
/// Links one Danger to an agent, with a flag for whether it was seen.
/// </summary>
[System.Serializable]
public class DangerRel
{
	public Danger myDanger;
	public bool seen;
}
