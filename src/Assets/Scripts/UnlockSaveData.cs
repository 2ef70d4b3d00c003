/*
 * Bundles what is saved between sessions into one serializable object: unlocks, high scores,
 * custom character slots, five stored items, run counters, flags and loadout lists.
 */
using System.Collections.Generic;

[System.Serializable]
public class UnlockSaveData
{
	public List<Unlock> unlocks;
	public List<HighScore> highScores;
	public List<string> customCharacterSlots;
	public InvItemLight storedItem;
	public InvItemLight storedItem2;
	public InvItemLight storedItem3;
	public InvItemLight storedItem4;
	public InvItemLight storedItem5;
	public int totalDeaths;
	public int totalWins;
	public int totalGamesPlayed;
	public int nuggets;
	public string lastDailyRun;
	public bool finishedTutorial;
	public bool viewedReadThis;
	public string currentVersion;
	public List<Unlock>[] loadoutList;
}
