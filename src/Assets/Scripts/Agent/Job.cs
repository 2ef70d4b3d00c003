/// <summary>
/// Serializable pair of a job name string and an integer value.
/// </summary>
[System.Serializable]
public class Job
{
	public string jobName;
	public int jobValue;
}
