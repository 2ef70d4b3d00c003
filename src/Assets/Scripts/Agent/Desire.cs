/// <summary>
/// Serializable holder for a single desire name string.
/// </summary>
[System.Serializable]
public class Desire
{
	public string desireName;
}
