/// <summary>
/// A serializable status-effect record holding a name, timing values, and flags for keeping it
/// across levels, on death and on knockout.
/// </summary>
[System.Serializable]
public class StatusEffectLight
{
	public string statusEffectName;
	public int curTime;
	public int prevTime;
	public bool onDisplay;
	public int startTime;
	public bool infiniteTime;
	public bool keepBetweenLevels;
	public bool dontRemoveOnDeath;
	public bool removeOnKnockout;
}
