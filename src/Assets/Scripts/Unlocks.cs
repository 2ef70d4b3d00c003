/*
 * Keeps the game's catalogue of unlockable content, from agents, floors and challenges to traits,
 * abilities and items, and saves which of them the player has earned. LoadUnlockData and
 * LoadUnlockData2 read the saved UnlockSaveData into tempUnlocks. LoadInitialUnlocks then rebuilds
 * the session's unlock list from the definitions in code, and AddUnlock merges each matching saved
 * entry so that earned state and progress survive while costs and rule lists come from code.
 * Gameplay calls DoUnlockProgress and DoUnlock, which are gated by CanDoUnlocks. They mark
 * entries, raise notifications and platform achievements, and schedule SaveUnlockData. Saving runs
 * as a coroutine at the end of the frame and rotates the file through temp and backup copies, and
 * a failed load falls back on those copies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Unlocks : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake and fetched again from the static GameController.gameController by several
	/// methods before they read session data.
	/// </summary>
	private GameController gc;
	/// <summary>
	/// Version strings filled by SetBuildsToBeCleared. When a save stamped with one of them is
	/// loaded under a different current version, its saved unlock entries are discarded.
	/// </summary>
	public List<string> buildsToBeCleared = new List<string>();
	/// <summary>
	/// Version strings whose saves keep their unlock entries on load but get ability unlocks
	/// relocked; see doResetCertainAbilities.
	/// </summary>
	public List<string> resetCertainAbilities = new List<string>();
	/// <summary>
	/// Set by LoadUnlockData2 when the saved version differs from gc.version and is in
	/// resetCertainAbilities. AddUnlock then relocks saved Ability entries that the code does not
	/// grant by default. Nothing in this class sets it back to false.
	/// </summary>
	private bool doResetCertainAbilities;
	/// <summary>
	/// Targets assigned in Awake. slavemasterUnlockAmount and werewolfUnlockAmount are compared
	/// with progressCount in UnlockProgressCompleted and are also shown by GetSpecialUnlockInfo;
	/// the other four appear in this class only in GetSpecialUnlockInfo's requirement text.
	/// </summary>
	public int gangbangerUnlockAmount;
	public int gravestoneUnlockAmount;
	public int fireUnlockAmount;
	public int bartenderUnlockAmount;
	public int slavemasterUnlockAmount;
	public int werewolfUnlockAmount;
	/// <summary>
	/// Saved unlock entries from the last file read. AddUnlock searches it by name and type so that
	/// each definition in LoadInitialUnlocks can reuse the saved object. When the saved version
	/// demands it, the list is emptied, and every definition is then created fresh from its code
	/// defaults.
	/// </summary>
	public List<Unlock> tempUnlocks = new List<Unlock>();
	/// <summary>
	/// True from the moment SaveUnlockData schedules a save until SaveUnlockData2 resumes at the
	/// end of the frame. Calls in between are dropped, so several changes made in one frame produce
	/// one write.
	/// </summary>
	public bool savingUnlockData;
	/// <summary>
	/// Makes LoadInitialUnlocks build the definitions once per component. Later calls, including
	/// those from the load fallbacks and UnlockEverything, return without rebuilding.
	/// </summary>
	private bool loadedInitialUnlocks;

	private void Awake()
	{
		// The controller singleton must already exist when this component wakes, since every other
		// method reaches session data through gc.
		gc = GameController.gameController;
		// These six targets are fixed here rather than exposed as inspector values at runtime,
		// because Awake overwrites whatever was serialized.
		gangbangerUnlockAmount = 10;
		gravestoneUnlockAmount = 20;
		fireUnlockAmount = 5;
		bartenderUnlockAmount = 10;
		slavemasterUnlockAmount = 4;
		werewolfUnlockAmount = 10;
		// Fills both version lists before any load can run, because LoadUnlockData2 consults them
		// to decide whether saved unlocks are kept.
		SetBuildsToBeCleared();
	}

	public void ResetStaticVars()
	{
		// Zeroes the static per-category counters that the sorting pass in LoadInitialUnlocks
		// increments. DeleteUnlockData calls this before it tears down session data, so the counts
		// start from zero when the defaults are next built.
		Unlock.extraCount = 0;
		Unlock.homeBaseCount = 0;
		Unlock.agentCount = 0;
		Unlock.bigQuestCount = 0;
		Unlock.challengeCount = 0;
		Unlock.floorCount = 0;
		Unlock.traitCount = 0;
		Unlock.traitCountCharacterCreation = 0;
		Unlock.abilityCount = 0;
		Unlock.itemCount = 0;
		Unlock.itemCountCharacterCreation = 0;
		Unlock.itemCountFree = 0;
		Unlock.loadoutCount = 0;
		Unlock.achievementCount = 0;
	}

	public void SetAchievement(string achievementName)
	{
		// Achievements pass the same gate as unlocks. Nothing is awarded for an exceeded custom
		// character, in free or demo builds, in Sandbox runs away from the home base, or in a
		// repeated daily run. Console builds route the call to consoleFunctions. Other builds use
		// Steam only once its manager has initialised, and they call StoreStats at once so the
		// achievement is sent rather than left pending.
		if (CanDoUnlocks())
		{
			if (gc.consoleVersion)
			{
				gc.consoleFunctions.SetAchievement(achievementName);
			}
			else if (SteamManager.Initialized)
			{
				Steamworks.SteamUserStats.SetAchievement(achievementName);
				Steamworks.SteamUserStats.StoreStats();
			}
		}
	}

	public void ClearAchievement(string achievementName)
	{
		// Unlike SetAchievement, this is not gated by CanDoUnlocks. On desktop it also requires
		// sessionDataBig.usingSteam, and it sends each clear with its own StoreStats call.
		if (gc.consoleVersion)
		{
			gc.consoleFunctions.RemoveAchievement(achievementName);
		}
		else if (gc.sessionDataBig.usingSteam && SteamManager.Initialized)
		{
			Steamworks.SteamUserStats.ClearAchievement(achievementName);
			Steamworks.SteamUserStats.StoreStats();
		}
	}

	public void ClearAchievementLight(string achievementName)
	{
		// Does what ClearAchievement does but skips the usingSteam check and the StoreStats call.
		// A batch of clears can then be sent with a single StoreStats, as ClearAllAchievements
		// does.
		if (gc.consoleVersion)
		{
			gc.consoleFunctions.RemoveAchievement(achievementName);
		}
		else if (SteamManager.Initialized)
		{
			Steamworks.SteamUserStats.ClearAchievement(achievementName);
		}
	}

	public void ClearAllAchievements()
	{
		// Clears the Extra names and the Agent_ and Floor_ names that DoUnlock builds by joining
		// type, underscore and name; for example, the Floor2 unlock maps to Floor_Floor2.
		ClearAchievementLight("CompleteAnyLevel");
		ClearAchievementLight("CompleteLevel1");
		ClearAchievementLight("CompleteLevel2");
		ClearAchievementLight("CompleteLevel3");
		ClearAchievementLight("CompleteLevel4");
		ClearAchievementLight("CompleteLevel5");
		ClearAchievementLight("CompleteLevel6");
		ClearAchievementLight("WinElection");
		ClearAchievementLight("KillMayor");
		ClearAchievementLight("NonViolentWin");
		ClearAchievementLight("BadEnding");
		ClearAchievementLight("CompleteAnyBigQuest");
		ClearAchievementLight("Floor_Floor2");
		ClearAchievementLight("Floor_Floor3");
		ClearAchievementLight("Floor_Floor4");
		ClearAchievementLight("Floor_Floor5");
		ClearAchievementLight("CompleteTutorial");
		ClearAchievementLight("Agent_GangbangerB");
		ClearAchievementLight("Agent_Zombie");
		ClearAchievementLight("Agent_Comedian");
		ClearAchievementLight("Agent_Businessman");
		ClearAchievementLight("Agent_Shopkeeper");
		ClearAchievementLight("Agent_Assassin");
		ClearAchievementLight("Agent_Athlete");
		ClearAchievementLight("Agent_Bartender");
		ClearAchievementLight("Agent_Cop");
		ClearAchievementLight("Agent_Gorilla");
		ClearAchievementLight("Agent_Scientist");
		ClearAchievementLight("Agent_ShapeShifter");
		ClearAchievementLight("Agent_Vampire");
		ClearAchievementLight("Agent_Werewolf");
		ClearAchievementLight("Agent_Wrestler");
		ClearAchievementLight("Agent_Cannibal");
		ClearAchievementLight("Agent_Slavemaster");
		ClearAchievementLight("Agent_Firefighter");

		// This second group of names is cleared only in releaseReady builds, although
		// LoadInitialUnlocks defines matching Extra entries in every build.
		if (gc.releaseReady)
		{
			ClearAchievementLight("KilledKillerRobot");
			ClearAchievementLight("FoundAlien");
			ClearAchievementLight("RefrigeratorRun");
			ClearAchievementLight("KillVampireAsWerewolf");
			ClearAchievementLight("FallOffLevelEdge");
			ClearAchievementLight("CreateCustomCharacter");
			ClearAchievementLight("PutResurrectionInWater");
			ClearAchievementLight("HaveFourStatusEffects");
			ClearAchievementLight("EnslaveSlavemaster");
			ClearAchievementLight("WinArenaFight");
			ClearAchievementLight("KillEveryoneInLevel");
			ClearAchievementLight("AskNPCLeaveLevel");
			ClearAchievementLight("KillWithGravestone");
			ClearAchievementLight("GiveCyanideCocktail");
			ClearAchievementLight("ElectrocuteInWater");
		}

		// A single StoreStats sends all of the light clears above at once. Console builds make no
		// final call here.
		if (gc.consoleVersion)
		{
		}
		else if (gc.sessionDataBig.usingSteam && SteamManager.Initialized)
		{
			Steamworks.SteamUserStats.StoreStats();
		}
	}

	public void SetPlayerStat(string statName, int statNum)
	{
		// Only console builds forward player stats; on other builds the call has no effect.
		if (gc.consoleVersion)
		{
			gc.consoleFunctions.SetPlayerStat(statName, statNum);
		}
	}

	public void DoUnlockEarly(string unlockName, string unlockType)
    {
        // Awards an unlock only in releaseReady builds; in any other build the call does nothing.
        if (gc.releaseReady)
        {
            DoUnlock(unlockName, unlockType);
        }
    }

	public void DoUnlock(string unlockName, string unlockType)
	{
		// Finds the first session entry with this name and type that is still locked, marks it
		// unlocked and runs the side effects for its type, then saves and stops. If every match is
		// already unlocked, or nothing matches, the method does nothing, not even a save. A
		// repeated call for the same unlock therefore has no further effect.
		if (CanDoUnlocks())
		{
			bool foundUnlock = false;

			foreach (Unlock unlock in gc.sessionDataBig.unlocks)
			{
				if (unlock.unlockName == unlockName && unlock.unlockType == unlockType && !unlock.unlocked)
				{
					unlock.unlocked = true;
					foundUnlock = true;

					// Notifications need the GUI, so they are raised only after loading is
					// complete. addTimeForNotifications is increased once per unlock, before the
					// notification coroutine starts.
					if (unlock.unlockType == "Agent" || unlock.unlockType == "Challenge" || unlock.unlockType == "Floor")
					{
						if (gc.loadComplete)
						{
							gc.mainGUI.questNotification.addTimeForNotifications++;
							Debug.Log("QUEST NOTIFICATION UNLOCK " + unlockName + " - " + unlockType);
							StartCoroutine(gc.mainGUI.questNotification.Unlock(unlock.unlockType, unlock.unlockName, null));
						}
					}

					// A newly unlocked agent counts one step toward the NewCharacterEveryLevel
					// challenge, which UnlockProgressCompleted completes at 5. That nested call
					// can call DoUnlock again for the challenge. The recursion stops there because
					// the challenge's type is not Agent. Within this class, the nested loops only
					// change fields of entries and never add to or remove from the list being
					// iterated.
					if (unlock.unlockType == "Agent")
					{
						if (gc.loadComplete)
						{
							gc.mainGUI.characterSelectScript.UnlockAgent(unlockName);
						}
						DoUnlockProgress("NewCharacterEveryLevel", "Challenge", 1);
						gc.sessionDataBig.ResetCharSelect();
					}

					// Agent and Floor achievements are named type, underscore and name, so
					// unlocking the Zombie agent sets Agent_Zombie. Extra entries use their bare
					// name. Traits and items set no achievement; their names are appended to
					// queues in sessionDataBig instead.
					if (unlockType == "Agent" || unlockType == "Floor")
					{
						SetAchievement(unlockType + "_" + unlockName);
					}
					else if (unlockType == "Extra")
					{
						SetAchievement(unlockName);
					}
					else if (unlockType == "Trait")
					{
						gc.sessionDataBig.newTraitQueue.Add(unlockName);
					}
					else if (unlockType == "Item")
					{
						gc.sessionDataBig.newRewardQueue.Add(unlockName);
					}

					// In multiplayer the save goes through SaveUnlockData(), which passes
					// consoleCheck false and therefore also writes on console builds. Single
					// player passes true, and console builds then skip the write.
					if (gc.multiplayerMode)
					{
						SaveUnlockData();
					}
					else
					{
						SaveUnlockData(true);
					}
					// Stops after the first locked match. Any later duplicate entry with the same
					// name and type is left as it was.
					break;
				}
			}
		}
	}

	public void DoUnlockProgress(string unlockName, string unlockType, string progressItem)
	{
		// Adds a named item to the entry's progress list and leaves its numeric count unchanged.
		DoUnlockProgress(unlockName, unlockType, progressItem, 0);
	}

	public void DoUnlockProgress(string unlockName, string unlockType, int progressCountAddition)
	{
		// Passing string.Empty as the item selects the counting path in the full overload.
		DoUnlockProgress(unlockName, unlockType, string.Empty, progressCountAddition);
	}

	public void DoUnlockProgress(string unlockName, string unlockType, string progressItem, int progressCountAddition)
	{
		// Advances every still-locked entry with this name and type. With an empty progressItem,
		// progressCountAddition is added to progressCount. Otherwise the item joins progressList
		// only if it is new, and the count addition is ignored. Example: Cop at 2 plus 1 reaches
		// 3, which UnlockProgressCompleted accepts, so DoUnlock marks it. For ShapeShifter, a
		// fifth distinct agent name completes it, while repeating a name leaves the list size
		// unchanged and only saves.
		if (CanDoUnlocks())
		{
			// The loop does not break after a match, so every locked duplicate with this name and
			// type is advanced.
			foreach (Unlock unlock in gc.sessionDataBig.unlocks)
			{
				if (unlock.unlockName == unlockName && unlock.unlockType == unlockType && !unlock.unlocked)
				{
					if (progressItem == string.Empty)
					{
						unlock.progressCount += progressCountAddition;
					}
					else if (!unlock.progressList.Contains(progressItem))
					{
						unlock.progressList.Add(progressItem);
					}
					// A completed step goes through DoUnlock, which saves. An incomplete step
					// saves here with consoleCheck true, so console builds write nothing for
					// progress alone.
					if (UnlockProgressCompleted(unlock))
					{
						DoUnlock(unlockName, unlockType);
					}
					else
					{
						SaveUnlockData(true);
					}
				}
			}
		}
	}

	public bool CharactersExceed()
	{
		// On the home base level this always returns false. Elsewhere, any player agent whose
		// custom character data is flagged exceededPoints makes it true. Agents without custom
		// data never count.
		if (gc.levelType != "HomeBase")
		{
			for (int i = 0; i < gc.playerAgentList.Count; i++)
			{
				if (gc.playerAgentList[i].customCharacterData != null && gc.playerAgentList[i].customCharacterData.exceededPoints)
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool CanDoUnlocks()
	{
		// The checks run in order and the first one that applies decides. Outside HomeBase, an
		// exceeded custom character blocks. Free and demo builds block on every level. A Sandbox
		// challenge blocks except on HomeBase. During a daily run, unlocks are allowed only while
		// lastDailyRun differs from dailyRunSeed. Example: a daily run whose seed equals
		// lastDailyRun returns false, and a normal run in a full build without Sandbox returns
		// true.
		if (gc.levelType != "HomeBase" && CharactersExceed())
		{
			return false;
		}
		else if (gc.freeVersion || gc.demoMode)
		{
			return false;
		}
		else if (!gc.challenges.Contains("Sandbox") || gc.levelType == "HomeBase")
		{
			if (!gc.sessionDataBig.dailyRun || gc.sessionDataBig.lastDailyRun != gc.sessionDataBig.dailyRunSeed)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsUnlocked(string unlockName, string unlockType)
	{
		// Only the first entry with this name and type decides, even if a later duplicate is
		// unlocked. No match returns false, so an unknown or misspelled name reads as locked.
		foreach (Unlock unlock in gc.sessionDataBig.unlocks)
		{
			if (unlock.unlockName == unlockName && unlock.unlockType == unlockType)
			{
				if (unlock.unlocked)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		return false;
	}

	public bool IsUnlockedAndActive(string unlockName, string unlockType)
	{
		// Works like IsUnlocked, but an unlocked entry flagged notActive also gives false. Again,
		// only the first match counts.
		foreach (Unlock unlock in gc.sessionDataBig.unlocks)
		{
			if (unlock.unlockName == unlockName && unlock.unlockType == unlockType)
			{
				if (unlock.unlocked && !unlock.notActive)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		return false;
	}

	public bool HasUnlock(string unlockName, string unlockType)
	{
		// Reports whether a definition with this name and type exists in the session list,
		// whatever its unlocked state.
		foreach (Unlock unlock in gc.sessionDataBig.unlocks)
		{
			if (unlock.unlockName == unlockName && unlock.unlockType == unlockType)
			{
				return true;
			}
		}
		return false;
	}

	public bool isBigQuestCompleted(string agentName)
	{
		// Big quest entries are named after the agent with _BQ appended, so passing Hobo checks
		// the Hobo_BQ entry of type BigQuest defined in LoadInitialUnlocks.
		return IsUnlocked(agentName + "_BQ", "BigQuest");
	}

	public void SaveUnlockData()
	{
		// Passes consoleCheck false, so this form writes on every build, console included.
		SaveUnlockData(false);
	}

	public void SaveUnlockData(bool consoleCheck, bool saveNow)
	{
		SaveUnlockData(consoleCheck);
	}

	public void SaveUnlockData(bool consoleCheck)
	{
		// With consoleCheck true, console builds skip the save entirely. Console writes then come
		// only from calls that pass false.
		if (consoleCheck && gc.consoleVersion)
		{
			return;
		}
		// Debug mode skips this scheduled save. If a save is already pending this frame the call
		// is dropped, because the pending coroutine reads session state only when it runs at the
		// end of the frame.
		if (!savingUnlockData && !gc.debugMode)
		{
            savingUnlockData = true;
            StartCoroutine(SaveUnlockData2());
        }
	}

    public IEnumerator SaveUnlockData2()
    {
        // Waiting for the end of the frame lets every change made during this frame go out in one
        // write. The flag is cleared as soon as the coroutine resumes, so any later call schedules
        // a fresh save.
        yield return new WaitForEndOfFrame();
        savingUnlockData = false;

        try
        {
            bool validPath = true;
            string myDataPath = Application.persistentDataPath;
            // fakeConsole builds take the desktop file route even though consoleVersion is set.
            if (!gc.consoleVersion || gc.fakeConsole)
            {
                // The data folder is persistentDataPath, except for usingMyDocuments on builds
                // that are neither Mac nor Linux, which use the Documents folder plus dataFolder.
                // LoadUnlockData, LoadUnlockData2 and DeleteUnlockData apply the same rule, so all
                // of them touch the same files.
                if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
                {
                    myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
                    // The Documents subfolder is created before the CloudData and BackupData
                    // folders inside it.
                    if (!System.IO.Directory.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/"))
                    {
                        System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder + "/");
                    }
                }
                // CloudData holds the live save and BackupData holds its rotated copies. Both
                // folders must exist before File.Create and File.Replace run.
                if (!System.IO.Directory.Exists(myDataPath + "/CloudData/"))
                {
                    System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(myDataPath + "/CloudData/");
                }
                // BackupData is created without an existence check; Directory.CreateDirectory does
                // nothing when the folder already exists.
                System.IO.Directory.CreateDirectory(myDataPath + "/BackupData/");
                // The recheck sets validPath false if CloudData is still missing, and the write
                // below is then skipped.
                if (!System.IO.Directory.Exists(myDataPath + "/CloudData/"))
                {
                    Debug.LogError("Could not create directory");
                    validPath = false;
                }
            }
            if (validPath)
            {
                gc = GameController.gameController;

                // The save record is filled from the session's current values. Its unlocks field
                // refers to the live session list, not a copy.
                UnlockSaveData uSData = new UnlockSaveData();
                uSData.unlocks = gc.sessionDataBig.unlocks;
                uSData.highScores = gc.sessionDataBig.highScores;
                uSData.customCharacterSlots = gc.sessionDataBig.customCharacterSlots;
                // Each storedItem group has its own empty catch, so a failure on those fields does
                // not stop the rest of the record from being filled.
                try
                {
                    uSData.storedItem = gc.sessionDataBig.storedItem;
                }
                catch
                {
                }
                try
                {
                    uSData.storedItem2 = gc.sessionDataBig.storedItem2;
                    uSData.storedItem3 = gc.sessionDataBig.storedItem3;
                    uSData.storedItem4 = gc.sessionDataBig.storedItem4;
                    uSData.storedItem5 = gc.sessionDataBig.storedItem5;
                }
                catch
                {
                }
                uSData.totalDeaths = gc.sessionDataBig.totalDeaths;
                uSData.totalWins = gc.sessionDataBig.totalWins;
                // totalGamesPlayed is wrapped in the same way, so a failure reading it leaves that
                // field at its default and the save continues.
                try
                {
                    uSData.totalGamesPlayed = gc.sessionDataBig.totalGamesPlayed;
                }
                catch
                {
                }
                uSData.nuggets = gc.sessionDataBig.nuggets;
                uSData.lastDailyRun = gc.sessionDataBig.lastDailyRun;
                uSData.finishedTutorial = gc.sessionDataBig.finishedTutorial;
                uSData.viewedReadThis = gc.sessionDataBig.viewedReadThis;
                // Stamps the record with the running version. LoadUnlockData2 compares this stamp
                // against gc.version and against the two version lists.
                uSData.currentVersion = gc.version;

                try
                {
                    // The record always holds 30 loadout slots. Each session slot is copied by
                    // index into a new list, and a null session slot becomes an empty list. Slots
                    // past the session array's length stay null. A session array longer than 30
                    // throws during the copy, which is caught and logged.
                    uSData.loadoutList = new List<Unlock>[30];
                    for (int i = 0; i < gc.sessionDataBig.loadoutList.Length; i++)
                    {
                        uSData.loadoutList[i] = new List<Unlock>();
                        if (gc.sessionDataBig.loadoutList[i] != null)
                        {
                            for (int j = 0; j < gc.sessionDataBig.loadoutList[i].Count; j++)
                            {
                                Unlock addUnlock = gc.sessionDataBig.loadoutList[i][j];
                                uSData.loadoutList[i].Add(addUnlock);
                            }
                        }
                    }
                }
                catch
                {
                    Debug.LogError("LoadoutList Save Error");
                }

                Debug.Log("SAVE UNLOCK DATA");

                // Every file name is prefixed with the slot text, which keeps each save slot in
                // its own files.
                string slotText = gc.sessionDataBig.GetSaveSlotText();

                // Real console builds hand the record to consoleFunctions under the slot's
                // GameUnlocks name and touch no local files.
                if (gc.consoleVersion && !gc.fakeConsole)
                {
                    gc.consoleFunctions.SaveData(uSData, slotText + "GameUnlocks");
                }
                else
                {
                    // Writes go to Temp.dat first, and File.Replace then swaps Temp.dat in while
                    // moving the previous GameUnlocks.dat to BackupData as BackupGameUnlocks.dat.
                    // File.Replace needs its destination to exist, which is why an empty
                    // GameUnlocks.dat is created on the first save.
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    System.IO.FileStream file = System.IO.File.Create(myDataPath + "/CloudData/Temp.dat");
                    if (!System.IO.File.Exists(myDataPath + "/CloudData/" + slotText + "GameUnlocks.dat"))
                    {
                        System.IO.File.Create(myDataPath + "/CloudData/" + slotText + "GameUnlocks.dat").Close();
                    }
                    // The record is serialized into Temp.dat, and the stream is closed before
                    // File.Replace moves the file.
                    bf.Serialize(file, uSData);
                    file.Close();
                    System.IO.File.Replace(myDataPath + "/CloudData/Temp.dat", myDataPath + "/CloudData/" + slotText + "GameUnlocks.dat", myDataPath + "/BackupData/" + slotText + "BackupGameUnlocks.dat");
                    // A second copy is written a second later by BackupGameUnlocks, which shifts
                    // the previous main save one step further into BackupGameUnlocks2.dat.
                    StartCoroutine(BackupGameUnlocks(myDataPath, slotText, uSData));
                }
            }
        }
        catch
        {
            // Any exception while building or writing the record ends up here. The log line is the
            // only trace, and the session data stays as it was.
            Debug.LogError("Couldn't save unlock data!");
        }
    }

    //Save Data Protection
    IEnumerator BackupGameUnlocks(string myDataPath, string saveSlot, UnlockSaveData data)
    {
        // Example rotation when v2 is saved over v1. SaveUnlockData2 leaves GameUnlocks.dat at v2
        // and BackupGameUnlocks.dat at v1. After this one-second wait, the replace below puts v2
        // into BackupGameUnlocks.dat and moves v1 into BackupGameUnlocks2.dat.
        // LoadUnlockData(true) reads that file, so a main save that fails to load falls back to
        // the save before it.
        yield return new WaitForSeconds(1f);
        // Serializes the same record object that SaveUnlockData2 wrote, again through a Temp.dat
        // in the target folder.
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        System.IO.FileStream file = System.IO.File.Create(myDataPath + "/BackupData/Temp.dat");
        bf.Serialize(file, data);
        file.Close();
        // The destination BackupGameUnlocks.dat already exists at this point, because the first
        // replace created it as its backup, so File.Replace has a file to swap.
        System.IO.File.Replace(myDataPath + "/BackupData/Temp.dat", myDataPath + "/BackupData/" + saveSlot + "BackupGameUnlocks.dat", myDataPath + "/BackupData/" + saveSlot + "BackupGameUnlocks2.dat");
    }

    public void SetBuildsToBeCleared()
	{
		// Saves stamped with any of these version strings lose all of their unlock entries when
		// loaded under a different current version. Membership is tested with Contains, so the
		// order of the list does not matter.
		buildsToBeCleared.Add("IGF Alpha");
		buildsToBeCleared.Add("Alpha 2");
		buildsToBeCleared.Add("Alpha 3");
		buildsToBeCleared.Add("Alpha 4");
		buildsToBeCleared.Add("Alpha 5");
		buildsToBeCleared.Add("Alpha 6");
		buildsToBeCleared.Add("Alpha 7");
		buildsToBeCleared.Add("Alpha 8");
		buildsToBeCleared.Add("Alpha 9");
		buildsToBeCleared.Add("Alpha 10");
		buildsToBeCleared.Add("Alpha 11");
		buildsToBeCleared.Add("Alpha 12");
		buildsToBeCleared.Add("Alpha 13");
		buildsToBeCleared.Add("Alpha 14");
		buildsToBeCleared.Add("Alpha 14.9");
		buildsToBeCleared.Add("Alpha 14.91");
		buildsToBeCleared.Add("Alpha 15b1");
		buildsToBeCleared.Add("Alpha 15b2");
		buildsToBeCleared.Add("Alpha 15b3");
		buildsToBeCleared.Add("Alpha 15b4");
		buildsToBeCleared.Add("Alpha 15b5");
		buildsToBeCleared.Add("Alpha 15b6");
		buildsToBeCleared.Add("Alpha 15b7");
		buildsToBeCleared.Add("Alpha 15b8");
		buildsToBeCleared.Add("Alpha 15b9");
		buildsToBeCleared.Add("Alpha 15b10");
		buildsToBeCleared.Add("Alpha 15b11");
		buildsToBeCleared.Add("Alpha 15b12");
		buildsToBeCleared.Add("Alpha 15b13");
		buildsToBeCleared.Add("Alpha 15b14");
		buildsToBeCleared.Add("Alpha 15b15");
		buildsToBeCleared.Add("Free 16");
		buildsToBeCleared.Add("Free 19");
		buildsToBeCleared.Add("Free 28");
		buildsToBeCleared.Add("Free 31");
		buildsToBeCleared.Add("Free 36");
		buildsToBeCleared.Add("Free 55");

		// Saves stamped with these version strings keep their unlocks on load, but AddUnlock
		// relocks abilities that the code does not grant by default.
		resetCertainAbilities.Add("Alpha 29");
		resetCertainAbilities.Add("Alpha 29b");
		resetCertainAbilities.Add("Alpha 29c");
		resetCertainAbilities.Add("Alpha 29d");
		resetCertainAbilities.Add("Alpha 29e");
		resetCertainAbilities.Add("Alpha 29f");
		resetCertainAbilities.Add("Alpha 29f1");
		resetCertainAbilities.Add("Alpha 29f2");
		resetCertainAbilities.Add("Alpha 29f3");
		resetCertainAbilities.Add("Alpha 29f4");
		resetCertainAbilities.Add("Alpha 29g");
		resetCertainAbilities.Add("Alpha 29g1");
		resetCertainAbilities.Add("Alpha 29g2");
		resetCertainAbilities.Add("Alpha 29g3");
		resetCertainAbilities.Add("Alpha 29g4");
	}

	public void LoadUnlockData(bool secondTry)
	{
		// Picks the main file, or on secondTry the older backup BackupGameUnlocks2.dat, and hands
		// off to LoadUnlockData2. Real console builds instead ask consoleFunctions to load the
		// slot's GameUnlocks data, passing along the name LoadUnlockData and the secondTry flag.
		gc = GameController.gameController;
		string slotText = gc.sessionDataBig.GetSaveSlotText();
		string inGamePath = "/CloudData/" + slotText + "GameUnlocks.dat";
		if (secondTry)
		{
			inGamePath = "/BackupData/" + slotText + "BackupGameUnlocks2.dat";
		}
		if (gc.consoleVersion && !gc.fakeConsole)
		{
			gc.consoleFunctions.LoadData(slotText + "GameUnlocks", "LoadUnlockData", secondTry);
		}
		else
		{
			string myDataPath = Application.persistentDataPath;
			// This folder rule must match the one in SaveUnlockData2; otherwise loads and saves
			// would use different files.
			if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
			{
				myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
			// Check if file exists
			if (System.IO.File.Exists(myDataPath + inGamePath))
			{
				LoadUnlockData2(secondTry, true, null);
			}
			else
			{
				LoadUnlockData2(secondTry, false, null);
			}
		}
	}

	/// <summary>
	/// Applies loaded data, or creates a file when there is none. With foundFile true, the record
	/// comes from mySaveObject on console or is deserialized from disk, its unlocks become
	/// tempUnlocks, session fields are restored, and LoadInitialUnlocks merges the two. With
	/// foundFile false, the defaults are built and written out, and the file is read back through
	/// LoadUnlockData(false).
	/// </summary>
	public void LoadUnlockData2(bool secondTry, bool foundFile, System.Object mySaveObject)
	{
		gc = GameController.gameController;
		string slotText = gc.sessionDataBig.GetSaveSlotText();
		string inGamePath = "/CloudData/" + slotText + "GameUnlocks.dat";
		if (secondTry)
		{
			inGamePath = "/BackupData/" + slotText + "BackupGameUnlocks2.dat";
		}
		// Set unlock data objects
		gc.sessionDataBig.loadedUnlockData = true;
		// loadedUnlockData is set before either branch runs, so it is true even when the load
		// below fails and falls back to defaults.
		if (foundFile)
		{
			try
			{
				UnlockSaveData uSData = null;
				// Real console builds receive the record already loaded, while fakeConsole builds
				// read it from disk like desktop builds.
				if (gc.consoleVersion && !gc.fakeConsole)
				{
					uSData = (UnlockSaveData)mySaveObject;
				}
				else
				{
					string myDataPath = Application.persistentDataPath;
					if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
					{
						myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
					}
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					// SaveDataBinder is assigned as the formatter's binder, so type lookup for the
					// stored record goes through it during Deserialize.
					bf.Binder = new SaveDataBinder();
					System.IO.FileStream file = System.IO.File.Open(myDataPath + inGamePath, System.IO.FileMode.Open);
					uSData = (UnlockSaveData)bf.Deserialize(file);
					file.Close();
				}
				// tempUnlocks now holds the saved entries. They do not become live until
				// LoadInitialUnlocks merges them through AddUnlock.
				tempUnlocks = uSData.unlocks;
				string currentVersion = uSData.currentVersion;
				// Example: a save stamped Alpha 12 and loaded under a different version matches
				// buildsToBeCleared, so tempUnlocks is emptied and every definition starts from
				// its code default. A save without a version string is treated the same way. A
				// save stamped Alpha 29c keeps its unlocks but sets doResetCertainAbilities.
				if (currentVersion != gc.version)
				{
					if (buildsToBeCleared.Contains(currentVersion) || currentVersion == null)
					{
						tempUnlocks.Clear();
					}
				}
				if (currentVersion != gc.version && resetCertainAbilities.Contains(currentVersion))
				{
					doResetCertainAbilities = true;
				}
				// When the save has no version string, none of the fields below are restored, and
				// the session keeps its current values for them.
				if (currentVersion != null)
				{
					gc.sessionDataBig.highScores = uSData.highScores;
					gc.sessionDataBig.customCharacterSlots = uSData.customCharacterSlots;
					// Custom character slots are normalized to 16. A missing list becomes 16 empty
					// slots with matching details, and a list of exactly 8 gets 8 more empty
					// slots. The 8-slot path appends to customCharacterSlotsDetails as it already
					// stands in the session. Lists of any other length are kept as loaded.
					if (gc.sessionDataBig.customCharacterSlots == null)
					{
						gc.sessionDataBig.customCharacterSlots = new List<string>();
						gc.sessionDataBig.customCharacterSlotsDetails = new List<SaveCharacterData>();
						for (int i = 0; i < 16; i++)
						{
							gc.sessionDataBig.customCharacterSlots.Add(string.Empty);
							gc.sessionDataBig.customCharacterSlotsDetails.Add(new SaveCharacterData());
						}
					}
					else if (gc.sessionDataBig.customCharacterSlots.Count == 8)
					{
						for (int i = 0; i < 8; i++)
						{
							gc.sessionDataBig.customCharacterSlots.Add(string.Empty);
							gc.sessionDataBig.customCharacterSlotsDetails.Add(new SaveCharacterData());
						}
					}
					try
					{
						// The stored items, and totalGamesPlayed below, are restored inside empty
						// catches, so a failure on one of them does not stop the rest of the
						// restore.
						gc.sessionDataBig.storedItem = uSData.storedItem;
					}
					catch
					{
					}
					try
					{
						gc.sessionDataBig.storedItem2 = uSData.storedItem2;
						gc.sessionDataBig.storedItem3 = uSData.storedItem3;
						gc.sessionDataBig.storedItem4 = uSData.storedItem4;
						gc.sessionDataBig.storedItem5 = uSData.storedItem5;
					}
					catch
					{
					}
					gc.sessionDataBig.totalDeaths = uSData.totalDeaths;
					gc.sessionDataBig.totalWins = uSData.totalWins;
					try
					{
						gc.sessionDataBig.totalGamesPlayed = uSData.totalGamesPlayed;
					}
					catch
					{
					}
					gc.sessionDataBig.nuggets = uSData.nuggets;
					gc.sessionDataBig.lastDailyRun = uSData.lastDailyRun;
					// specialShowVersion builds always mark the tutorial finished, whatever the
					// save says.
					if (gc.specialShowVersion)
					{
						gc.sessionDataBig.finishedTutorial = true;
					}
					else
					{
						gc.sessionDataBig.finishedTutorial = uSData.finishedTutorial;
					}
					gc.sessionDataBig.viewedReadThis = uSData.viewedReadThis;
					try
					{
						// Restores the loadouts by index from the saved array into the session
						// array, each into a new list. A saved array longer than the session's
						// throws, which is logged; slots already copied stay restored.
						for (int i = 0; i < uSData.loadoutList.Length; i++)
						{
							gc.sessionDataBig.loadoutList[i] = new List<Unlock>();
							if (uSData.loadoutList[i] != null)
							{
								for (int j = 0; j < uSData.loadoutList[i].Count; j++)
								{
									Unlock addUnlock = uSData.loadoutList[i][j];
									gc.sessionDataBig.loadoutList[i].Add(addUnlock);
								}
							}
						}
					}
					catch
					{
						Debug.LogError("LoadoutList Load Error");
					}
					// Nuggets are capped at 99 on load, the same cap AddNuggets applies.
					if (gc.sessionDataBig.nuggets > 99)
					{
						gc.sessionDataBig.nuggets = 99;
					}
				}
				// Merges tempUnlocks into the fresh definitions. The call returns at once if this
				// component has already built the defaults.
				LoadInitialUnlocks();
				// A save from another version is rewritten straight away with consoleCheck false.
				// The file then carries gc.version, and the version checks above pass without
				// changes on the next load.
				if (currentVersion != gc.version)
				{
					SaveUnlockData();
				}
			}
			catch
			{
				// On desktop, the first failure retries once from BackupGameUnlocks2.dat. A failed
				// retry, or any failure on a real console build, falls back to the code defaults.
				if (!secondTry && !(gc.consoleVersion && !gc.fakeConsole))
				{
					Debug.LogError("Failed to Load GameUnlocks, Trying Backup");
					LoadUnlockData(true);
				}
				else
				{
					Debug.LogError("Couldn't load unlock data!");
					LoadInitialUnlocks();
				}
			}
		}
		else
		{
			// With no saved file, the defaults are built, written out as a new GameUnlocks file,
			// and then loaded through LoadUnlockData(false). On that reload LoadInitialUnlocks
			// returns at once, so the session keeps the defaults built here. Because the versions
			// then match, no second save follows.
			try
			{
				UnlockSaveData uSData = new UnlockSaveData();
				LoadInitialUnlocks();
				uSData.unlocks = gc.sessionDataBig.unlocks;
				uSData.highScores = gc.sessionDataBig.highScores;
				uSData.customCharacterSlots = gc.sessionDataBig.customCharacterSlots;
				try
				{
					uSData.storedItem = gc.sessionDataBig.storedItem;
				}
				catch
				{
				}
				try
				{
					uSData.storedItem2 = gc.sessionDataBig.storedItem2;
					uSData.storedItem3 = gc.sessionDataBig.storedItem3;
					uSData.storedItem4 = gc.sessionDataBig.storedItem4;
					uSData.storedItem5 = gc.sessionDataBig.storedItem5;
				}
				catch
				{
				}
				uSData.totalDeaths = gc.sessionDataBig.totalDeaths;
				uSData.totalWins = gc.sessionDataBig.totalWins;
				try
				{
					uSData.totalGamesPlayed = gc.sessionDataBig.totalGamesPlayed;
				}
				catch
				{
				}
				uSData.nuggets = gc.sessionDataBig.nuggets;
				uSData.lastDailyRun = gc.sessionDataBig.lastDailyRun;
				uSData.finishedTutorial = gc.sessionDataBig.finishedTutorial;
				uSData.viewedReadThis = gc.sessionDataBig.viewedReadThis;
				uSData.currentVersion = gc.version;
				try
				{
					// Loadouts are packed into 30 slots exactly as in SaveUnlockData2, so a
					// first-time file has the same shape as later saves.
					uSData.loadoutList = new List<Unlock>[30];
					for (int i = 0; i < gc.sessionDataBig.loadoutList.Length; i++)
					{
						uSData.loadoutList[i] = new List<Unlock>();
						if (gc.sessionDataBig.loadoutList[i] != null)
						{
							for (int j = 0; j < gc.sessionDataBig.loadoutList[i].Count; j++)
							{
								Unlock addUnlock = gc.sessionDataBig.loadoutList[i][j];
								uSData.loadoutList[i].Add(addUnlock);
							}
						}
					}
				}
				catch
				{
					Debug.LogError("LoadoutList Save Error 2");
				}
				if (gc.consoleVersion && !gc.fakeConsole)
				{
					gc.consoleFunctions.SaveData(uSData, slotText + "GameUnlocks");
				}
				else
				{
					// This first write goes straight to GameUnlocks.dat without the Temp and
					// backup rotation of SaveUnlockData2, and it does not create the CloudData
					// folder. If that folder is missing, File.Create throws and the catch below
					// runs.
					string myDataPath = Application.persistentDataPath;
					if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
					{
						myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
					}

					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					System.IO.FileStream file = System.IO.File.Create(myDataPath + "/CloudData/" + slotText + "GameUnlocks.dat");
					bf.Serialize(file, uSData);
					file.Close();
				}
				LoadUnlockData(false);
			}
			catch
			{
				// If the defaults were already built above, LoadInitialUnlocks returns at once
				// here.
				Debug.LogError("Couldn't load unlock data!");
				LoadInitialUnlocks();
			}
		}
	}

	public void DeleteUnlockData()
	{
		// Removes this slot's GameUnlocks.dat and SavedGame.dat from CloudData; the copies in
		// BackupData remain. The next LoadUnlockData finds no main file and builds fresh defaults
		// instead of reading the backup.
		string slotText = gc.sessionDataBig.GetSaveSlotText();
		if (gc.consoleVersion && !gc.fakeConsole)
		{
			gc.consoleFunctions.DeleteData(slotText + "GameUnlocks");
		}
		else
		{
			string myDataPath = Application.persistentDataPath;
			if (gc.usingMyDocuments && !gc.macVersion && !gc.linuxVersion)
			{
				myDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + gc.dataFolder;
			}
			System.IO.File.Delete(myDataPath + "/CloudData/" + slotText + "GameUnlocks.dat");
			System.IO.File.Delete(myDataPath + "/CloudData/" + slotText + "SavedGame.dat");
		}
		// After the files are gone, the static counters are reset, the loaded flag and the static
		// sessionDataBig reference are cleared, both session objects are destroyed, and the game
		// returns to the main menu. gc.sessionDataBig is still a valid reference after the static
		// is cleared, so Destroy can reach its GameObject; Unity carries out the destroy at the
		// end of the frame.
		ResetStaticVars();
		gc.sessionDataBig.loaded = false;
		SessionDataBig.sessionDataBig = null;
		Destroy(gc.sessionDataBig.gameObject);
		Destroy(gc.sessionData.gameObject);
		gc.loadLevel.QuitToMainMenu("DeleteUnlockData");
	}

	public Unlock AddUnlock(string myName, string myType, bool isUnlocked)
	{
		// Defines an entry with zero costs and no prepared object, so a new Unlock is constructed
		// when no saved entry matches.
		return AddUnlock(myName, myType, isUnlocked, 0, 0, 0, null);
	}

	public Unlock AddUnlock(Unlock myUnlock)
	{
		// Takes name, type, state and costs from a prepared Unlock. If no saved entry matches,
		// that same object is added and returned, so callers can configure the return value in
		// either case.
		return AddUnlock(myUnlock.unlockName, myUnlock.unlockType, myUnlock.unlocked, myUnlock.cost, myUnlock.cost2, myUnlock.cost3, myUnlock);
	}

	/// <summary>
	/// Merges one code definition with saved data and appends the result to the session list. If
	/// tempUnlocks has an entry with the same name and type, that saved object is reused: its rule
	/// lists and upgrade are emptied and its costs are overwritten from code. The reset matters
	/// because callers add the current rules to the returned object, which would otherwise collect
	/// them again every session. Saved entries that no definition asks for are never added.
	/// </summary>
	public Unlock AddUnlock(string myName, string myType, bool isUnlocked, int myCost, int myCost2, int myCost3, Unlock createdUnlock)
	{
		// Stays true while no saved entry has matched. A match sets it false, and neither fallback
		// below then runs.
		bool foundUnlock = true;
		Unlock returnUnlock = null;
		foreach (Unlock unlock in tempUnlocks)
		{
			if (unlock.unlockName == myName && unlock.unlockType == myType)
			{
				// If any of these three lists is null, Clear throws, and the catch gives all three
				// new empty lists.
				try
				{
					unlock.categories.Clear();
					unlock.specialAbilities.Clear();
					unlock.leadingTraits.Clear();
				}
				catch
				{
					unlock.categories = new List<string>();
					unlock.specialAbilities = new List<string>();
					unlock.leadingTraits = new List<string>();
				}
				// prerequisites and cancellations get no null handling, so a saved entry must
				// carry both lists. recommendations may be null and is then recreated.
				unlock.prerequisites.Clear();
				unlock.cancellations.Clear();
				if (unlock.recommendations != null)
				{
					unlock.recommendations.Clear();
				}
				else
				{
					unlock.recommendations = new List<string>();
				}
				unlock.upgrade = string.Empty;
				unlock.cost = myCost;
				unlock.cost2 = myCost2;
				unlock.cost3 = myCost3;
				// With doResetCertainAbilities set, an Ability the code does not grant starts
				// locked again. Otherwise a code default of unlocked forces true, and a code
				// default of locked keeps the saved value. Example: a saved unlocked Charge, code
				// default false, reset flag set, is relocked. A saved unlocked DontHitAligned,
				// code default false, no reset, stays unlocked.
				if (unlock.unlockType == "Ability" && doResetCertainAbilities && !isUnlocked)
				{
					unlock.unlocked = false;
				}
				else if (isUnlocked)
				{
					unlock.unlocked = true;
				}
				// There is no break, so each duplicate saved entry with this name and type is
				// added to the session list, and the last one is returned. Saved fields not reset
				// above, such as progressCount and progressList, carry over because the object
				// itself is reused.
				returnUnlock = unlock;
				gc.sessionDataBig.unlocks.Add(returnUnlock);
				foundUnlock = false;
			}
		}
		// createdUnlock keeps the state it was constructed with, since no fields are reassigned on
		// this path.
		if (createdUnlock != null && foundUnlock)
		{
			returnUnlock = createdUnlock;
			gc.sessionDataBig.unlocks.Add(returnUnlock);
		}
		else if (foundUnlock)
		{
			returnUnlock = new Unlock(myName, myType, isUnlocked, myCost, myCost2, myCost3);
			gc.sessionDataBig.unlocks.Add(returnUnlock);
		}
		return returnUnlock;
	}

	public Unlock GetUnlock(string unlockName, string unlockType)
	{
		// Returns the first entry with this name and type, or null when none exists, so callers
		// must check for null.
		foreach (Unlock unlock in gc.sessionDataBig.unlocks)
		{
			if (unlock.unlockName == unlockName && unlock.unlockType == unlockType)
			{
				return unlock;
			}
		}
		return null;
	}

	public void AddNuggets(int numNuggets)
	{
		// Capped at 99: for example, 97 plus 5 gives 102, which is stored as 99. The save goes
		// through gc.unlocks with consoleCheck true, so console builds do not write here.
		gc.sessionDataBig.nuggets += numNuggets;
		if (gc.sessionDataBig.nuggets > 99)
		{
			gc.sessionDataBig.nuggets = 99;
		}
		gc.unlocks.SaveUnlockData(true);
    }

    public void SubtractNuggets(int numNuggets)
    {
        // No lower bound is applied, so subtracting more than the balance leaves a negative count.
        // The save again passes consoleCheck true.
        gc.sessionDataBig.nuggets -= numNuggets;
        gc.unlocks.SaveUnlockData(true);
    }

    public void LoadInitialUnlocks()
	{
		// loadedInitialUnlocks is set before any other work, so even a call that throws part-way
		// through is never repeated by this component.
		if (loadedInitialUnlocks)
		{
			return;
		}
		loadedInitialUnlocks = true;
		gc = GameController.gameController;
		// The session list is rebuilt from scratch. Each AddUnlock appends one entry, or more when
		// the save holds duplicates, so the list order follows the order of these definitions.
		gc.sessionDataBig.unlocks.Clear();

		//Extra
		AddUnlock("CompleteTutorial", "Extra", false);
		// DoUnlock awards Extra entries and also sets the platform achievement with the same bare
		// name.
		AddUnlock("CompleteAnyLevel", "Extra", false);
		AddUnlock("CompleteLevel1", "Extra", false);
		AddUnlock("CompleteLevel2", "Extra", false);
		AddUnlock("CompleteLevel3", "Extra", false);
		AddUnlock("CompleteLevel4", "Extra", false);
		AddUnlock("CompleteLevel5", "Extra", false);
		AddUnlock("CompleteLevel6", "Extra", false);
		AddUnlock("WinElection", "Extra", false);
		AddUnlock("KillMayor", "Extra", false);
		AddUnlock("NonViolentWin", "Extra", false);
		AddUnlock("BadEnding", "Extra", false);
		AddUnlock("CompleteAnyBigQuest", "Extra", false);

		//Floor
		AddUnlock("Floor1", "Floor", true);
		// Floor1 starts unlocked. Floor2 to Floor5 complete when five distinct names have
		// collected in their progress lists, as UnlockProgressCompleted requires.
		AddUnlock("Floor2", "Floor", false);
		AddUnlock("Floor3", "Floor", false);
		AddUnlock("Floor4", "Floor", false);
		AddUnlock("Floor5", "Floor", false);

		//Achievements
		AddUnlock("KilledKillerRobot", "Extra", false);
		// These Extra entries share their names with the achievements that ClearAllAchievements
		// clears only in releaseReady builds, but they are defined in every build.
		AddUnlock("FoundAlien", "Extra", false);
		AddUnlock("RefrigeratorRun", "Extra", false);
		AddUnlock("KillVampireAsWerewolf", "Extra", false);
		AddUnlock("FallOffLevelEdge", "Extra", false);
		AddUnlock("CreateCustomCharacter", "Extra", false);
		AddUnlock("PutResurrectionInWater", "Extra", false);
		AddUnlock("HaveFourStatusEffects", "Extra", false);
		AddUnlock("EnslaveSlavemaster", "Extra", false);
		AddUnlock("WinArenaFight", "Extra", false);
		AddUnlock("KillEveryoneInLevel", "Extra", false);
		AddUnlock("AskNPCLeaveLevel", "Extra", false);
		AddUnlock("KillWithGravestone", "Extra", false);
		AddUnlock("GiveCyanideCocktail", "Extra", false);
		AddUnlock("ElectrocuteInWater", "Extra", false);

		//Home Base
		AddUnlock("ShootingGallery", "HomeBase", true);

		//Challenges
		Unlock newUnlock = new Unlock("NoGuns", "Challenge", true);
		// Challenges are built as Unlock objects first, so the AddUnlock(Unlock) overload adds the
		// object itself when nothing was saved. Each cancellation names another challenge by its
		// unlockName. Many pairs are written on both sides; for example, TimeLimit cancels
		// TimeLimit2 and TimeLimit2 cancels TimeLimit.
		Unlock addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("RocketLaunchers");
		addUnlock.cancellations.Add("InfiniteAmmo");
		addUnlock.cancellations.Add("InfiniteAmmoNormalWeapons");
		newUnlock = new Unlock("NoMelee", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("InfiniteMeleeDurability");
		newUnlock = new Unlock("LowHealth", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("FullHealth");
		addUnlock.cancellations.Add("RealisticMode");
		newUnlock = new Unlock("EveryoneHatesYou", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("TimeLimit", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("TimeLimit2");
		addUnlock.cancellations.Add("TimeLimitQuestsGiveMoreTime");
		// TimeLimit2 and TimeLimitQuestsGiveMoreTime start locked; GetSpecialUnlockInfo supplies
		// the text describing what earns them.
		newUnlock = new Unlock("TimeLimit2", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("TimeLimit");
		addUnlock.cancellations.Add("TimeLimitQuestsGiveMoreTime");
		newUnlock = new Unlock("TimeLimitQuestsGiveMoreTime", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("TimeLimit");
		addUnlock.cancellations.Add("TimeLimit2");
		newUnlock = new Unlock("SpeedUp", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("NoLevelFeelings", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("LevelFeelingsEveryLevel");
		newUnlock = new Unlock("LevelFeelingsEveryLevel", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("NoLevelFeelings");
		// NewCharacterEveryLevel starts locked and gains one count each time DoUnlock unlocks an
		// agent, completing at 5.
		newUnlock = new Unlock("NewCharacterEveryLevel", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("SuperSpecialCharacters");
		newUnlock = new Unlock("RocketLaunchers", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("NoMelee");
		addUnlock.cancellations.Add("NoGuns");
		newUnlock = new Unlock("ZombieMutator", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("RogueVision", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("ExplodingBodies", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("NoCops", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("FullHealth", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("LowHealth");
		addUnlock.cancellations.Add("RealisticMode");
		newUnlock = new Unlock("InfiniteMeleeDurability", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("InfiniteAmmo", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("NoGuns");
		addUnlock.cancellations.Add("InfiniteAmmoNormalWeapons");
		newUnlock = new Unlock("InfiniteAmmoNormalWeapons", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("NoGuns");
		addUnlock.cancellations.Add("InfiniteAmmo");
		newUnlock = new Unlock("RandomMutators", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("RandomLevelThemes", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("MixedUpLevels", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("NoLimits", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		newUnlock = new Unlock("QuickGame", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		// Entries flagged unavailable are still defined, saved and counted in challengeUnlocks.
		// The sorting at the end of this method reads the flag only for traits and items.
		addUnlock.unavailable = true;
		newUnlock = new Unlock("ContinuesMode", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoSlums", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoIndustrial", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoPark", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoDowntown", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoUptown", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("Endless", "Challenge", false);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		// Sandbox is defined like any other challenge. While it is active outside HomeBase,
		// CanDoUnlocks blocks every unlock.
		newUnlock = new Unlock("Sandbox", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		// GetChallengeName builds display names for NoD_ challenges from a level-feeling key, not
		// from the Unlock table.
		newUnlock = new Unlock("NoD_HarmAtIntervals", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_DropBombs", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_Ooze", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_WarZone", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_StatusEffectChange", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_Zombies", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_FindBombs", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_Lockdown", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_Riot", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_Killer", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoD_Bounty", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoCustomCharacters", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;
		newUnlock = new Unlock("SuperSpecialCharacters", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("NewCharacterEveryLevel");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("SpeedRun", "Challenge", true);
		addUnlock = AddUnlock(newUnlock);

		// Only releaseReady builds define these challenges. In other builds DoUnlock, IsUnlocked
		// and GetUnlock find no entry for them, and any saved entries for them stay in tempUnlocks
		// without being merged.
		if (gc.releaseReady)
		{
			newUnlock = new Unlock("ZombiesWelcome", "Challenge", true);
			addUnlock = AddUnlock(newUnlock);
			newUnlock = new Unlock("SupercopsReplaceCops", "Challenge", false);
			addUnlock = AddUnlock(newUnlock);
			newUnlock = new Unlock("MoneyRewards", "Challenge", true);
			addUnlock = AddUnlock(newUnlock);
			newUnlock = new Unlock("GorillaTown", "Challenge", false);
			addUnlock = AddUnlock(newUnlock);
			addUnlock.unavailable = true;
			// ManyWerewolf completes when progressCount reaches werewolfUnlockAmount, which Awake
			// sets to 10.
			newUnlock = new Unlock("ManyWerewolf", "Challenge", false);
			addUnlock = AddUnlock(newUnlock);
			newUnlock = new Unlock("HighCost", "Challenge", true);
			addUnlock = AddUnlock(newUnlock);
			newUnlock = new Unlock("AssassinsEveryLevel", "Challenge", false);
			addUnlock = AddUnlock(newUnlock);
			newUnlock = new Unlock("DoctorsMoreImportant", "Challenge", true);
			addUnlock = AddUnlock(newUnlock);
            newUnlock = new Unlock("BigKnockbackForAll", "Challenge", true);
            addUnlock = AddUnlock(newUnlock);

            newUnlock = new Unlock("NoCowards", "Challenge", true);
            addUnlock = AddUnlock(newUnlock);

            newUnlock = new Unlock("CannibalsDontAttack", "Challenge", true);
            addUnlock = AddUnlock(newUnlock);
        }

		//Agents
		AddUnlock("Assassin", "Agent", false);
		// Agents passed true are available from the start. The rest are earned through DoUnlock,
		// several of them via counted progress in UnlockProgressCompleted: Cop at 3, Scientist at
		// 5, Shopkeeper at 1500, Slavemaster at slavemasterUnlockAmount, and ShapeShifter at five
		// distinct names.
		AddUnlock("Athlete", "Agent", false);
		AddUnlock("Bartender", "Agent", false);
		AddUnlock("Businessman", "Agent", false);
		AddUnlock("Cannibal", "Agent", false);
		AddUnlock("Comedian", "Agent", false);
		AddUnlock("Cop", "Agent", false);
		AddUnlock("Cop2", "Agent", true);
		AddUnlock("Doctor", "Agent", true);
		AddUnlock("Gangbanger", "Agent", true);
		AddUnlock("GangbangerB", "Agent", false);
		AddUnlock("Gorilla", "Agent", false);
		AddUnlock("Hacker", "Agent", true);
		AddUnlock("Hobo", "Agent", true);
		AddUnlock("UpperCruster", "Agent", true);
		AddUnlock("Scientist", "Agent", false);
		AddUnlock("ShapeShifter", "Agent", false);
		AddUnlock("Shopkeeper", "Agent", false);
		AddUnlock("Slavemaster", "Agent", false);
		AddUnlock("Soldier", "Agent", true);
		AddUnlock("Thief", "Agent", true);
		AddUnlock("Vampire", "Agent", false);
		AddUnlock("Werewolf", "Agent", false);
		AddUnlock("Wrestler", "Agent", false);
		AddUnlock("Zombie", "Agent", false);
		AddUnlock("Firefighter", "Agent", false);

		//Agents BQ
		AddUnlock("Assassin_BQ", "BigQuest", false);
		// Each agent has a matching BigQuest entry named with _BQ, which isBigQuestCompleted
		// reads. Cop2_BQ is the only one that starts completed.
		AddUnlock("Athlete_BQ", "BigQuest", false);
		AddUnlock("Bartender_BQ", "BigQuest", false);
		AddUnlock("Businessman_BQ", "BigQuest", false);
		AddUnlock("Cannibal_BQ", "BigQuest", false);
		AddUnlock("Comedian_BQ", "BigQuest", false);
		AddUnlock("Cop_BQ", "BigQuest", false);
		AddUnlock("Cop2_BQ", "BigQuest", true);
		AddUnlock("Doctor_BQ", "BigQuest", false);
		AddUnlock("Gangbanger_BQ", "BigQuest", false);
		AddUnlock("GangbangerB_BQ", "BigQuest", false);
		AddUnlock("Gorilla_BQ", "BigQuest", false);
		AddUnlock("Hacker_BQ", "BigQuest", false);
		AddUnlock("Hobo_BQ", "BigQuest", false);
		AddUnlock("Scientist_BQ", "BigQuest", false);
		AddUnlock("ShapeShifter_BQ", "BigQuest", false);
		AddUnlock("Shopkeeper_BQ", "BigQuest", false);
		AddUnlock("Slavemaster_BQ", "BigQuest", false);
		AddUnlock("Soldier_BQ", "BigQuest", false);
		AddUnlock("Thief_BQ", "BigQuest", false);
		AddUnlock("Vampire_BQ", "BigQuest", false);
		AddUnlock("Werewolf_BQ", "BigQuest", false);
		AddUnlock("Wrestler_BQ", "BigQuest", false);
		AddUnlock("Zombie_BQ", "BigQuest", false);
		AddUnlock("Firefighter_BQ", "BigQuest", false);

		//Item costs
		int cost1 = 2;
		// Five cost tables follow. Each definition below passes one value per cost slot: items
		// take an item cost, a job cost and a character-creation cost, and traits take an item
		// cost, 0 and a skill cost.
		int cost2 = 5;
		int cost3 = 7;
		int cost4 = 10;
		int cost5 = 15;

		//JOB COSTS
		int cost1Job = 2;
		// Job tiers go into the second cost slot of items.
		int cost2Job = 3;
		int cost3Job = 5;
		int cost4Job = 7;
		int cost5Job = 10;

		//SKILL COSTS
		int cost1Skill = 2;
		// Skill tiers go into the third cost slot of abilities, of traits, and of the two
		// character-creation items DrinkMixer and SlaveHelmetRemote.
		int cost2Skill = 3;
		int cost3Skill = 5;
		int cost4Skill = 7;
		int cost5Skill = 10;
		int cost6Skill = 12;
		int cost7Skill = 16;
		int cost8Skill = 18;
		int cost9Skill = 20;

		//RESET COSTS
		int cost1Reset = -1;
		// Reset values are negative. They are used as the third cost of the traits filed under the
		// Negative category; for example, EveryoneHatesZombie takes cost10Reset, which is -10.
		int cost2Reset = -2;
		int cost3Reset = -3;
		int cost4Reset = -4;
		int cost5Reset = -5;
		int cost6Reset = -6;
		int cost7Reset = -7;
		int cost8Reset = -8;
		int cost9Reset = -9;
		int cost10Reset = -10;

		//CHAR CREATION COSTS
		int cost1Char = 1;
		// Character-creation tiers go into the third cost slot of items.
		int cost2Char = 2;
		int cost3Char = 3;
		int cost4Char = 4;
		int cost5Char = 5;
		int cost6Char = 10;

		//Abilities
		newUnlock = new Unlock("Bite", "Ability", false, 0, 0, cost5Skill);
		// Abilities name a character as their prerequisite; for example, Bite needs Vampire.
		// ChloroformHankie, Laptop and StealingGlove have no prerequisite and start unlocked.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Vampire");
		addUnlock.cancellations.Add("CannibalizeRestoresHealth");

		newUnlock = new Unlock("Cannibalize", "Ability", false, 0, 0, cost7Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Cannibal");
		addUnlock.cancellations.Add("BloodRestoresHealth");
		addUnlock.cancellations.Add("Bloodlust");

		newUnlock = new Unlock("Charge", "Ability", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Athlete");

		newUnlock = new Unlock("WaterCannon", "Ability", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Firefighter");

		newUnlock = new Unlock("ChloroformHankie", "Ability", true, 0, 0, cost6Skill);
		addUnlock = AddUnlock(newUnlock);

		newUnlock = new Unlock("WerewolfTransform", "Ability", false, 0, 0, cost9Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Werewolf");

		newUnlock = new Unlock("Possess", "Ability", false, 0, 0, cost9Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("ShapeShifter");

		newUnlock = new Unlock("Enslave", "Ability", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		// Recommendations name entries of other types: Enslave recommends the Taser item and the
		// SlaveHelmetRemote item.
		addUnlock.recommendations.Add("Taser");
		addUnlock.recommendations.Add("SlaveHelmetRemote");
		addUnlock.prerequisites.Add("Slavemaster");

		newUnlock = new Unlock("Handcuffs", "Ability", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Cop");

		newUnlock = new Unlock("InvisibleLimitedItem", "Ability", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Assassin");

		newUnlock = new Unlock("Joke", "Ability", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Comedian");

		newUnlock = new Unlock("Laptop", "Ability", true, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("NoTechSkill");

		newUnlock = new Unlock("Lunge", "Ability", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Gorilla");

		newUnlock = new Unlock("StealingGlove", "Ability", true, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);

		newUnlock = new Unlock("Toss", "Ability", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Wrestler");
		addUnlock.cancellations.Add("Diminutive");
		addUnlock.cancellations.Add("CantUseWeapons2");

		newUnlock = new Unlock("ZombieSpit", "Ability", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Zombie");

		//Skills
		newUnlock = new Unlock("MoreKnockingThroughWalls", "Trait", true, 0, 0, cost1Skill);
		// A trait's upgrade field names its stronger version. The upgrade entry sets isUpgrade,
		// and when it is also flagged unavailable, the sorting at the end leaves it out of both
		// trait lists.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.upgrade = "MoreKnockingThroughWalls2";
		newUnlock = new Unlock("MoreKnockingThroughWalls2", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		// BloodyMess is not defined in chineseVersion builds, so it has no session entry there
		// even if a save holds one.
		if (!gc.chineseVersion)
		{
			newUnlock = new Unlock("BloodyMess", "Trait", true, 0, 0, cost1Skill);
			addUnlock = AddUnlock(newUnlock);
			addUnlock.cancellations.Add("CannibalizeRestoresHealth");
			addUnlock.onlyInCharacterCreation = true;
		}

		// The first cost slot comes from the item tiers and the third from the skill tiers. Traits
		// unlocked by default, such as MoreKnockingThroughWalls, pass 0 as the first cost.
		newUnlock = new Unlock("DontHitAligned", "Trait", false, cost1, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Social");

		// DontHitOwnKind requires DontHitAligned. Prerequisites are plain names, and a trait may
		// also require a character, as KnockbackLess2 requires Werewolf.
		newUnlock = new Unlock("DontHitOwnKind", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("DontHitAligned");
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("KnockbackLess", "Trait", false, cost1, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("KnockbackMore");
		addUnlock.cancellations.Add("KnockbackLess2");
		addUnlock.cancellations.Add("ResistBulletsTrait");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Movement");

		newUnlock = new Unlock("KnockbackLess2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Werewolf");
		addUnlock.cancellations.Add("KnockbackMore");
		addUnlock.cancellations.Add("KnockbackLess");
		addUnlock.cancellations.Add("ResistBulletsTrait");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Movement");

		newUnlock = new Unlock("IncreasedCritChance", "Trait", false, cost1, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.upgrade = "IncreasedCritChance2";
		newUnlock = new Unlock("IncreasedCritChance2", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.isUpgrade = true;
		newUnlock.unavailable = true;

		newUnlock = new Unlock("ChanceToSlowEnemies", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		// These traits form a chain in which each names the previous base trait:
		// IncreasedCritChance, then ChanceToSlowEnemies, then FastWhenHealthLow, then
		// MoreDamageWhenHealthLow. The upgrade entries repeat their base trait's prerequisite.
		addUnlock.prerequisites.Add("IncreasedCritChance");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.upgrade = "ChanceToSlowEnemies2";
		newUnlock = new Unlock("ChanceToSlowEnemies2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("IncreasedCritChance");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("FastWhenHealthLow", "Trait", false, cost4, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("ChanceToSlowEnemies");
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Movement");
		addUnlock.upgrade = "FastWhenHealthLow2";
		newUnlock = new Unlock("FastWhenHealthLow2", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("ChanceToSlowEnemies");
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Movement");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("MoreDamageWhenHealthLow", "Trait", false, cost4, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("FastWhenHealthLow");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.upgrade = "MoreDamageWhenHealthLow2";
		newUnlock = new Unlock("MoreDamageWhenHealthLow2", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("FastWhenHealthLow");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("ChanceAttacksDoZeroDamage", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		// unavailable is set to false explicitly on several entries. The sorting at the end puts
		// such traits in both trait lists unless onlyInCharacterCreation is set.
		addUnlock.unavailable = false;
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "ChanceAttacksDoZeroDamage2";
		newUnlock = new Unlock("ChanceAttacksDoZeroDamage2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("AttacksDamageAttacker", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("ChanceAttacksDoZeroDamage");
		addUnlock.unavailable = false;
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "AttacksDamageAttacker2";
		newUnlock = new Unlock("AttacksDamageAttacker2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		
		newUnlock = new Unlock("Backstabber", "Trait", true, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("FastMelee", "Trait", true, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("FastMelee2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("ChanceToKnockWeapons", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		// ChanceToKnockWeapons names KnockWeapons as both its upgrade and a cancellation.
		// KnockWeapons is defined later as a Werewolf upgrade available only in character
		// creation.
		addUnlock.cancellations.Add("KnockWeapons");
		addUnlock.categories.Add("Melee");
		addUnlock.upgrade = "KnockWeapons";
		newUnlock = new Unlock("StrongFists", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.upgrade = "StrongFists2";
		newUnlock = new Unlock("StrongFists2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("MeleeLastLonger", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.upgrade = "MeleeLastLonger2";
		newUnlock = new Unlock("MeleeLastLonger2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("LongLunge", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MeleeLastLonger");
		addUnlock.categories.Add("Melee");
		addUnlock.upgrade = "LongLunge2";
		newUnlock = new Unlock("LongLunge2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MeleeLastLonger");
		addUnlock.categories.Add("Melee");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("MeleeMobility", "Trait", false, cost4, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("LongLunge");
		addUnlock.categories.Add("Melee");
		addUnlock.upgrade = "MeleeMobility2";
		newUnlock = new Unlock("MeleeMobility2", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("LongLunge");
		addUnlock.categories.Add("Melee");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("MeleeDestroysBullets", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		newUnlock.unavailable = true;

		newUnlock = new Unlock("CauseBiggerKnockback", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");

		newUnlock = new Unlock("BlocksSometimesHit", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.upgrade = "BlocksSometimesHit2";
		newUnlock = new Unlock("BlocksSometimesHit2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.isUpgrade = true;
		newUnlock.unavailable = true;

		newUnlock = new Unlock("MeleeHoldDeflectsBullets", "Trait", false, cost4, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "MeleeHoldDeflectsBullets2";
		newUnlock.unavailable = true;
		newUnlock = new Unlock("MeleeHoldDeflectsBullets2", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		newUnlock.unavailable = true;

		newUnlock = new Unlock("MeleeDestroysWalls", "Trait", false, cost5, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.upgrade = "MeleeDestroysWalls2";
		newUnlock = new Unlock("MeleeDestroysWalls2", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.isUpgrade = true;
		newUnlock.unavailable = true;

		newUnlock = new Unlock("HardToShoot", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Movement");
		addUnlock.upgrade = "HardToShoot2";
		newUnlock = new Unlock("HardToShoot2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Movement");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("FireproofSkin", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		// FireproofSkin requires Firefighter and is character-creation only, so the sorting puts
		// it in traitUnlocksCharacterCreation alone.
		addUnlock.prerequisites.Add("Firefighter");
		addUnlock.categories.Add("Defense");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.upgrade = "FireproofSkin2";
		newUnlock = new Unlock("FireproofSkin2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Firefighter");
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("BigBullets", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Guns");
		newUnlock = new Unlock("ExplosionsDontDamageCauser", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Defense");
		addUnlock.unavailable = false;
		newUnlock = new Unlock("ExplosionsBreakEverything", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("ExplosionsDontDamageCauser");
		addUnlock.categories.Add("Guns");
		addUnlock.unavailable = false;
		newUnlock = new Unlock("MoreAmmoInDroppedWeapons", "Trait", false, cost4, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Trade");
		addUnlock.unavailable = false;
		addUnlock.upgrade = "MoreAmmoInDroppedWeapons2";
		newUnlock = new Unlock("MoreAmmoInDroppedWeapons2", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Trade");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		newUnlock = new Unlock("ReloadWeaponsNewLevel", "Trait", false, cost4, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MoreAmmoInDroppedWeapons");
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Trade");
		addUnlock.unavailable = false;
		addUnlock.upgrade = "ReloadWeaponsNewLevel2";
		newUnlock = new Unlock("ReloadWeaponsNewLevel2", "Trait", false, cost5, 0, cost6Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MoreAmmoInDroppedWeapons");
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Trade");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		newUnlock = new Unlock("BulletsCauseFire", "Trait", false, cost4, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Guns");
		addUnlock.unavailable = false;
		newUnlock = new Unlock("BulletsPassThroughObjects", "Trait", false, cost5, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		// BulletsPassThroughObjects names BulletsDestroyOtherBullets, which is defined just after
		// it. Prerequisites are stored as names, so a prerequisite may name an entry added later.
		addUnlock.prerequisites.Add("BulletsDestroyOtherBullets");
		addUnlock.categories.Add("Guns");
		addUnlock.unavailable = false;
		newUnlock = new Unlock("BulletsDestroyOtherBullets", "Trait", false, cost4, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Guns");
		addUnlock.unavailable = false;

	
		newUnlock = new Unlock("OperateQuickly", "Trait", true, 0, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);
		// OperateQuickly and OperateSlowly cancel each other by name. OperateSlowly is defined
		// further down among the Slavemaster traits.
		addUnlock.cancellations.Add("OperateSlowly");
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("OperateSecretly", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("OperateQuickly");
		addUnlock.categories.Add("Stealth");
		addUnlock.unavailable = false;

		newUnlock = new Unlock("DontTriggerFloorHazards", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("IgnoreLasers", "Trait", false, cost1, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("DontTriggerFloorHazards");
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("HardToSeeFromDistance", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Stealth");
		addUnlock.upgrade = "HardToSeeFromDistance2";
		newUnlock = new Unlock("HardToSeeFromDistance2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Stealth");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("NoOwnCheckOnBreak", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("NoStealPenalty", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("NoOwnCheckOnBreak");
		addUnlock.categories.Add("Social");
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("SleepKiller", "Trait", false, cost2, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Stealth");
		// SleepKiller is flagged unavailable, so the sorting leaves it out of both trait lists.
		addUnlock.unavailable = true;

		newUnlock = new Unlock("TeleportAnytime", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = false;
		addUnlock.categories.Add("Movement");
		addUnlock.categories.Add("Stealth");
		newUnlock = new Unlock("HitObjectsNoNoise", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = false;
		addUnlock.categories.Add("Stealth");
		newUnlock = new Unlock("ThiefToolsMayNotSubtract", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = false;
		addUnlock.categories.Add("Trade");
		addUnlock.categories.Add("Stealth");
		addUnlock.upgrade = "ThiefToolsMayNotSubtract2";
		newUnlock = new Unlock("ThiefToolsMayNotSubtract2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Trade");
		addUnlock.categories.Add("Stealth");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		

		newUnlock = new Unlock("GoodTrader", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		// GoodTrader and BadTrader cancel each other. BadTrader is an Athlete trait, available
		// only in character creation, with a negative cost.
		addUnlock.cancellations.Add("BadTrader");
		addUnlock.categories.Add("Trade");
		addUnlock.upgrade = "GoodTrader2";
		newUnlock = new Unlock("GoodTrader2", "Trait", true, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("BadTrader");
		addUnlock.categories.Add("Trade");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("LowCostJobs", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("GoodTrader");
		addUnlock.cancellations.Add("NoFollowers");
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "LowCostJobs2";
		newUnlock = new Unlock("LowCostJobs2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("GoodTrader");
		addUnlock.cancellations.Add("NoFollowers");
		addUnlock.categories.Add("Social");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;


		newUnlock = new Unlock("FollowersExtraHealth", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "FollowersExtraHealth2";
		newUnlock = new Unlock("FollowersExtraHealth2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Social");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("MedicalProfessional", "Trait", false, cost3, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Trade");
		newUnlock = new Unlock("RegenerateHealthWhenLow", "Trait", false, cost4, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MedicalProfessional");
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "RegenerateHealthWhenLow2";
		newUnlock = new Unlock("RegenerateHealthWhenLow2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MedicalProfessional");
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		newUnlock = new Unlock("RegenerateHealthFaster", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "RegenerateHealthFaster2";
		// RegenerateHealthFaster is flagged unavailable, so neither trait list receives it.
		addUnlock.unavailable = true;

		newUnlock = new Unlock("ScareEnemiesEasier", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "ScareEnemiesEasier2";
		newUnlock = new Unlock("ScareEnemiesEasier2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Social");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("MoreFollowers", "Trait", false, cost1, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		// MoreFollowers names ZombieArmy as both its upgrade and a cancellation. ZombieArmy
		// requires Zombie and is character-creation only.
		addUnlock.cancellations.Add("NoFollowers");
		addUnlock.cancellations.Add("ZombieArmy");
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "ZombieArmy";
		newUnlock = new Unlock("ZombieArmy", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Zombie");
		addUnlock.cancellations.Add("NoFollowers");
		addUnlock.cancellations.Add("MoreFollowers");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.isUpgrade = true;
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("StartWithFollowers", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MoreFollowers");
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "StartWithFollowers2";
		newUnlock = new Unlock("StartWithFollowers2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MoreFollowers");
		addUnlock.categories.Add("Social");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("GenericAgentsAligned", "Trait", false, cost4, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		// GenericAgentsAligned requires StartWithFollowers, and RandomPeopleAligned requires
		// GenericAgentsAligned, while RandomPeopleAligned2 names StartWithFollowers directly.
		addUnlock.prerequisites.Add("StartWithFollowers");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.cancellations.Add("TheLaw");
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("RandomPeopleAligned", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("GenericAgentsAligned");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.cancellations.Add("TheLaw");
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "RandomPeopleAligned2";
		addUnlock.unavailable = false;
		newUnlock = new Unlock("RandomPeopleAligned2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("StartWithFollowers");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.cancellations.Add("TheLaw");
		addUnlock.categories.Add("Social");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("MoreFollowersLessDamageToPlayer", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "MoreFollowersLessDamageToPlayer2";
		addUnlock.unavailable = false;
		newUnlock = new Unlock("MoreFollowersLessDamageToPlayer2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Social");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		newUnlock = new Unlock("MoreFollowersCauseMoreDamage", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("MoreFollowersLessDamageToPlayer");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "MoreFollowersCauseMoreDamage2";
		addUnlock.unavailable = false;
		newUnlock = new Unlock("MoreFollowersCauseMoreDamage2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Social");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("AgentsFollowToNextLevel", "Trait", false, cost1, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Social");
		addUnlock.unavailable = false;
		newUnlock = new Unlock("HealthItemsGiveFollowersExtraHealth", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("FollowersExtraHealth");
		addUnlock.categories.Add("Social");
		addUnlock.upgrade = "HealthItemsGiveFollowersExtraHealth2";
		addUnlock.unavailable = false;
		newUnlock = new Unlock("HealthItemsGiveFollowersExtraHealth2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Social");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("CannibalsNeutral", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Social");
		addUnlock.unavailable = false;
		newUnlock = new Unlock("MafiaAligned", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("CannibalsNeutral");
		addUnlock.categories.Add("Social");
		addUnlock.unavailable = false;
		
		newUnlock = new Unlock("IdentifyScience", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Trade");
		
		newUnlock = new Unlock("StatusEffectsLonger", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "StatusEffectsLonger2";
		newUnlock = new Unlock("StatusEffectsLonger2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("MapFilled", "Trait", true, 0, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);

		//Negative
		newUnlock = new Unlock("MoreSkillPoints", "Trait", false, cost4, 0, cost3Skill);
		// MoreSkillPoints and MoreSkillPoints2 cancel each other, and the first names the second
		// as its upgrade. MoreSkillPoints2 starts unlocked and is character-creation only.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("MoreSkillPoints2");
		addUnlock.upgrade = "MoreSkillPoints2";

		// Traits that are character-creation only, carry negative third costs and are filed under
		// Negative start here. CantUseWeapons cancels the other two weapon bans, CantUseGuns and
		// CantUseWeapons2.
		newUnlock = new Unlock("CantUseWeapons", "Trait", true, 0, 0, cost4Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("CantUseGuns");
		addUnlock.cancellations.Add("CantUseWeapons2");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");

		newUnlock = new Unlock("HatesGorilla", "Trait", true, 0, 0, cost2Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("HatesCrepes", "Trait", false, 0, 0, cost3Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("GangbangerB");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("HatesBlahds", "Trait", true, 0, 0, cost3Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("IncreaseStatEvery2Levels", "Trait", true, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.onlyInCharacterCreation = true;

		newUnlock = new Unlock("KnockbackMore", "Trait", true, 0, 0, cost1Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("KnockbackLess");
		addUnlock.cancellations.Add("KnockbackLess2");
		addUnlock.cancellations.Add("ResistBulletsTrait");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Movement");

		newUnlock = new Unlock("MoreSkillPoints2", "Trait", true, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("MoreSkillPoints");
		addUnlock.isUpgrade = true;
		addUnlock.onlyInCharacterCreation = true;

		newUnlock = new Unlock("MoreTraitChoices", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.upgrade = "MoreTraitChoices2";
		newUnlock = new Unlock("MoreTraitChoices2", "Trait", true, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("Suspicious", "Trait", true, 0, 0, cost3Reset);
		// Suspicious, Naked, Likeable, Unlikeable and EveryoneHatesZombie cancel one another by
		// name, with small differences in each entry's list.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("Naked");
		addUnlock.cancellations.Add("Unlikeable");
		addUnlock.cancellations.Add("Likeable");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("TechExpert", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.cancellations.Add("NoTechSkill");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("HonorAmongThieves", "Trait", true, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Social");
		addUnlock.categories.Add("Stealth");
		addUnlock.upgrade = "HonorAmongThieves2";
		newUnlock = new Unlock("HonorAmongThieves2", "Trait", true, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Social");
		addUnlock.categories.Add("Stealth");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		//Job bad traits
		newUnlock = new Unlock("BadTrader", "Trait", false, 0, 0, cost2Reset);
		// Each of these traits names a character as its prerequisite; BadTrader, DestructionXP,
		// NoTechSkill and Loud all name Athlete.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Athlete");
		addUnlock.cancellations.Add("GoodTrader");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Trade");

		newUnlock = new Unlock("DestructionXP", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Athlete");
		addUnlock.onlyInCharacterCreation = true;
		newUnlock = new Unlock("FireExtinguishXP", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Firefighter");
		addUnlock.onlyInCharacterCreation = true;
		newUnlock = new Unlock("NoTechSkill", "Trait", false, 0, 0, cost1Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Athlete");
		addUnlock.cancellations.Add("TechExpert");
		addUnlock.cancellations.Add("Laptop");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Stealth");
		newUnlock = new Unlock("Loud", "Trait", false, 0, 0, cost2Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Athlete");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("ServeDrinks", "Trait", false, 0, 0, cost2Skill);
		// ServeDrinks and the DrinkMixer item recommend each other, and both require Bartender.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Bartender");
		addUnlock.recommendations.Add("DrinkMixer");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("CanBorrowMoney", "Trait", false, 0, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Businessman");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Trade");
		newUnlock = new Unlock("ChanceFreeShopItem", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Trade");
		addUnlock.upgrade = "ChanceFreeShopItem2";
		addUnlock.unavailable = false;
		newUnlock = new Unlock("ChanceFreeShopItem2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Trade");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		newUnlock = new Unlock("MoneyAtLevelStart", "Trait", false, cost3, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Trade");
		addUnlock.upgrade = "MoneyAtLevelStart2";
		addUnlock.unavailable = false;
		newUnlock = new Unlock("MoneyAtLevelStart2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Trade");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		newUnlock = new Unlock("VendorsDropShopItem", "Trait", false, cost2, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("ChanceFreeShopItem");
		addUnlock.categories.Add("Trade");
		addUnlock.upgrade = "VendorsDropShopItem2";
		addUnlock.unavailable = false;
		newUnlock = new Unlock("VendorsDropShopItem2", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.categories.Add("Trade");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("CannibalizeRestoresHealth", "Trait", false, 0, 0, cost5Reset);
		// CannibalizeRestoresHealth recommends the Cannibalize ability and cancels Bite and the
		// other health-restoring traits by name.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Cannibal");
		addUnlock.cancellations.Add("Bite");
		addUnlock.cancellations.Add("BloodRestoresHealth");
		addUnlock.cancellations.Add("BloodyMess");
		addUnlock.cancellations.Add("BananaLover");
		addUnlock.recommendations.Add("Cannibalize");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("NoFollowers", "Trait", false, 0, 0, cost3Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Cannibal");
		addUnlock.cancellations.Add("MoreFollowers");
		addUnlock.cancellations.Add("ZombieArmy");
		addUnlock.cancellations.Add("LowCostJobs");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("TheLaw", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Cop");
		addUnlock.cancellations.Add("GenericAgentsAligned");
		addUnlock.cancellations.Add("Naked");
		addUnlock.cancellations.Add("RandomPeopleAligned");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("CantSpeakEnglish", "Trait", false, 0, 0, cost4Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Gorilla");
		addUnlock.cancellations.Add("Translator");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("CantUseGuns", "Trait", false, 0, 0, cost3Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Gorilla");
		addUnlock.cancellations.Add("CantUseWeapons");
		addUnlock.cancellations.Add("CantUseWeapons2");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Guns");
		newUnlock = new Unlock("HatesScientist", "Trait", false, 0, 0, cost2Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Gorilla");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("BananaLover", "Trait", false, 0, 0, cost1Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Gorilla");
		addUnlock.cancellations.Add("BloodRestoresHealth");
		addUnlock.cancellations.Add("CannibalizeRestoresHealth");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Trade");
		addUnlock.upgrade = "BananaLover2";
		newUnlock = new Unlock("BananaLover2", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Gorilla");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Defense");
		addUnlock.categories.Add("Trade");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("Naked", "Trait", false, 0, 0, cost5Reset);
		// Naked requires ShapeShifter and cancels four social traits plus TheLaw, which names
		// Naked back among its own cancellations.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("ShapeShifter");
		addUnlock.cancellations.Add("Suspicious");
		addUnlock.cancellations.Add("Unlikeable");
		addUnlock.cancellations.Add("Likeable");
		addUnlock.cancellations.Add("TheLaw");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("Diminutive", "Trait", false, 0, 0, cost4Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("ShapeShifter");
		addUnlock.cancellations.Add("Toss");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Defense");

		newUnlock = new Unlock("ArtOfTheDeal", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Shopkeeper");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Trade");

		newUnlock = new Unlock("OperateSlowly", "Trait", false, 0, 0, cost1Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Slavemaster");
		addUnlock.cancellations.Add("OperateQuickly");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("BloodRestoresHealth", "Trait", false, 0, 0, cost4Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Vampire");
		addUnlock.cancellations.Add("Cannibalize");
		addUnlock.cancellations.Add("CannibalizeRestoresHealth");
		addUnlock.cancellations.Add("BananaLover");
		addUnlock.recommendations.Add("Bite");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Defense");
		
		newUnlock = new Unlock("InvisibleToCameras", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Vampire");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Stealth");

		newUnlock = new Unlock("Bloodlust", "Trait", false, 0, 0, cost7Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Werewolf");
		addUnlock.cancellations.Add("Cannibalize");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "Bloodlust2";
		newUnlock = new Unlock("Bloodlust2", "Trait", false, 0, 0, cost7Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Werewolf");
		addUnlock.cancellations.Add("Cannibalize");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		newUnlock.unavailable = true;
		newUnlock = new Unlock("CantUseWeapons2", "Trait", false, 0, 0, cost5Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Werewolf");
		addUnlock.cancellations.Add("Toss");
		addUnlock.cancellations.Add("CantUseGuns");
		addUnlock.cancellations.Add("CantUseWeapons");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Guns");

		newUnlock = new Unlock("ResistBulletsTrait", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Zombie");
		addUnlock.cancellations.Add("KnockbackMore");
		addUnlock.cancellations.Add("KnockbackLess");
		addUnlock.cancellations.Add("KnockbackLess2");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "ResistBulletsTrait2";
		newUnlock = new Unlock("ResistBulletsTrait2", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Zombie");
		addUnlock.cancellations.Add("KnockbackMore");
		addUnlock.cancellations.Add("KnockbackLess");
		addUnlock.cancellations.Add("KnockbackLess2");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;

		newUnlock = new Unlock("KnockWeapons", "Trait", false, 0, 0, cost5Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Werewolf");
		addUnlock.cancellations.Add("ChanceToKnockWeapons");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.isUpgrade = true;
		addUnlock.categories.Add("Melee");

		newUnlock = new Unlock("Zombify", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Zombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("FleshFeast", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Zombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Defense");
		addUnlock.upgrade = "FleshFeast2";
		newUnlock = new Unlock("FleshFeast2", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Zombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Melee");
		addUnlock.categories.Add("Defense");
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		newUnlock = new Unlock("EveryoneHatesZombie", "Trait", false, 0, 0, cost10Reset);
		// EveryoneHatesZombie costs -10 and cancels eleven traits by name, the widest set in this
		// method.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Zombie");
		addUnlock.cancellations.Add("GenericAgentsAligned");
		addUnlock.cancellations.Add("HatesBlahds");
		addUnlock.cancellations.Add("HatesCrepes");
		addUnlock.cancellations.Add("HatesGorilla");
		addUnlock.cancellations.Add("HatesScientist");
		addUnlock.cancellations.Add("Naked");
		addUnlock.cancellations.Add("Likeable");
		addUnlock.cancellations.Add("Unlikeable");
		addUnlock.cancellations.Add("Suspicious");
		addUnlock.cancellations.Add("RandomPeopleSecretHate");
		addUnlock.cancellations.Add("RandomPeopleAligned");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("RandomPeopleSecretHate", "Trait", false, 0, 0, cost8Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Slavemaster");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("Unlikeable", "Trait", false, 0, 0, cost6Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Gorilla");
		addUnlock.cancellations.Add("Likeable");
		addUnlock.cancellations.Add("Suspicious");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.cancellations.Add("Naked");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("Likeable", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Bartender");
		addUnlock.cancellations.Add("Unlikeable");
		addUnlock.cancellations.Add("Naked");
		addUnlock.cancellations.Add("Suspicious");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Social");
		newUnlock = new Unlock("FightsFires", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Firefighter");
		addUnlock.cancellations.Add("Unlikeable");
		addUnlock.cancellations.Add("Naked");
		addUnlock.cancellations.Add("Suspicious");
		addUnlock.cancellations.Add("EveryoneHatesZombie");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Social");

		newUnlock = new Unlock("Addict", "Trait", false, 0, 0, cost5Reset);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.prerequisites.Add("Businessman");
		addUnlock.onlyInCharacterCreation = true;
		addUnlock.categories.Add("Negative");
		addUnlock.categories.Add("Defense");
		// Addict is the only entry in this method that sets cantLose and cantSwap.
		addUnlock.cantLose = true;
		addUnlock.cantSwap = true;
		
		//Advanced Abilities
		//INVISIBLE LIMITED ITEM
		newUnlock = new Unlock("BumpsDontEndCamouflage", "Trait", false, 0, 0, cost4Skill);
		// Advanced traits link to an ability through specialAbilities and are all flagged
		// unavailable. The sorting therefore keeps them out of both trait lists, while they stay
		// in the session list where GetUnlock and IsUnlocked can find them.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("InvisibleLimitedItem");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("FailedAttacksDontEndCamouflage", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("InvisibleLimitedItem");
		addUnlock.unavailable = true;
		//CHARGE
		newUnlock = new Unlock("FasterCharge", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Charge");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("ChargeMorePowerful", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Charge");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("ChargeNoTrip", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Charge");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("ChargeNoHealthLoss", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Charge");
		addUnlock.unavailable = true;
		//CANNIBALIZE
		newUnlock = new Unlock("CannibalizeFaster", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Cannibalize");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("CannibalizeMoreHealth", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Cannibalize");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("CannibalizeNoAnnoy", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Cannibalize");
		addUnlock.unavailable = true;
		//JOKE
		newUnlock = new Unlock("JokesNeverCauseHate", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Joke");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("JokesMoreSuccessful", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Joke");
		addUnlock.upgrade = "JokesAlwaysSuccessful";
		addUnlock.unavailable = true;
		// JokesAlwaysSuccessful and NoArrestXPLoss are reached only as upgrades and have no
		// specialAbilities entry of their own.
		newUnlock = new Unlock("JokesAlwaysSuccessful", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		//HANDCUFFS
		newUnlock = new Unlock("LessArrestXPLoss", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Handcuffs");
		addUnlock.upgrade = "NoArrestXPLoss";
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoArrestXPLoss", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.isUpgrade = true;
		addUnlock.unavailable = true;
		//LUNGE
		newUnlock = new Unlock("FasterLunge", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Lunge");
		addUnlock.unavailable = true;
		//LAPTOP
		newUnlock = new Unlock("HackImmediate", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Laptop");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("HackingMakesNoSound", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Laptop");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("HacksBlowUpObjects", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Laptop");
		addUnlock.unavailable = true;
		//POSSESS
		newUnlock = new Unlock("PossessShorterCooldown", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Possess");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoDepossessHealthLoss", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Possess");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoPossessHate", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Possess");
		addUnlock.unavailable = true;
		//ENSLAVE
		newUnlock = new Unlock("SlavesDontMutiny", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Enslave");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("BiggerSlaveHelmetExplosions", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Enslave");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("LegalEnslavement", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Enslave");
		addUnlock.unavailable = true;
		//STEALING GLOVE
		newUnlock = new Unlock("AgentsDontSeePickpocket", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("StealingGlove");
		addUnlock.unavailable = true;
		//BITE
		newUnlock = new Unlock("BiteFaster", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Bite");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("BiteGainMoreHealth", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Bite");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("BiteNoAnnoy", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Bite");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("BiteFullHealth", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("Bite");
		addUnlock.unavailable = true;
		//WEREWOLF
		newUnlock = new Unlock("WerewolfLastLonger", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("WerewolfTransform");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("WerewolfShorterCooldown", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("WerewolfTransform");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("WerewolfNoDizzy", "Trait", false, 0, 0, cost4Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("WerewolfTransform");
		addUnlock.unavailable = true;
		//ZOMBIE SPIT
		newUnlock = new Unlock("FasterZombieSpitCharge", "Trait", false, 0, 0, cost2Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("ZombieSpit");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("NoZombieSpitHealthLoss", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("ZombieSpit");
		addUnlock.unavailable = true;
		//CHLOROFORM HANKIE
		newUnlock = new Unlock("NoChloroformCooldown", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("ChloroformHankie");
		addUnlock.unavailable = true;
		//zombify
		newUnlock = new Unlock("ZombiesStronger", "Trait", false, 0, 0, cost3Skill);
		// ZombiesStronger and ZombiesFaster list the ZombieSpit ability and also put the Zombify
		// trait in leadingTraits.
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("ZombieSpit");
		addUnlock.leadingTraits.Add("Zombify");
		addUnlock.unavailable = true;
		newUnlock = new Unlock("ZombiesFaster", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("ZombieSpit");
		addUnlock.leadingTraits.Add("Zombify");
		addUnlock.unavailable = true;
		//water cannon
		newUnlock = new Unlock("StrongerWaterCannon", "Trait", false, 0, 0, cost3Skill);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.specialAbilities.Add("WaterCannon");
		addUnlock.unavailable = true;

		// The four stat traits have zero costs in every slot and are unavailable, so they join no
		// trait list.
		newUnlock = new Unlock("EnduranceTrait", "Trait", false, 0, 0, 0);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;

		newUnlock = new Unlock("SpeedTrait", "Trait", false, 0, 0, 0);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;

		newUnlock = new Unlock("StrengthTrait", "Trait", false, 0, 0, 0);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;

		newUnlock = new Unlock("AccuracyTrait", "Trait", false, 0, 0, 0);
		addUnlock = AddUnlock(newUnlock);
		addUnlock.unavailable = true;

		//Achievements
		AddUnlock("DidSomethingCool", "Achievement", false);
		// Achievement-type entries go to achievementUnlocks in the sorting. DoUnlock sets platform
		// achievements only for the Agent, Floor and Extra types.
		AddUnlock("DidSomethingCool2", "Achievement", false);

		//Items
        Unlock newUnlock2 = new Unlock("Shotgun", "Item", true, 0, cost2Job, cost3Char);
        // Items use all three cost slots, filled from the item, job and character-creation tables.
        // Money is the one item that starts unlocked with a nonzero first cost; every other
        // default-unlocked item passes 0.
        Unlock addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("MachineGun", "Item", false, cost4, cost4Job, cost4Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("RocketLauncher", "Item", false, cost5, cost5Job, cost5Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("MachineGun");

		newUnlock2 = new Unlock("Flamethrower", "Item", false, cost4, cost4Job, cost4Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("FireExtinguisher", "Item", false, cost2, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		// FireExtinguisher requires RocketLauncher, which requires MachineGun, so item
		// prerequisites chain the same way trait prerequisites do.
		addUnlock2.prerequisites.Add("RocketLauncher");

		newUnlock2 = new Unlock("LeafBlower", "Item", false, cost2, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("ShrinkRay", "Item", false, cost3, cost3Job, cost4Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("LeafBlower");

		newUnlock2 = new Unlock("WaterPistol", "Item", false, cost4, cost4Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("ShrinkRay");

		newUnlock2 = new Unlock("Grenade", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("GrenadeEMP", "Item", false, cost1, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("GrenadeDizzy", "Item", false, cost2, cost2Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("LandMine", "Item", false, cost3, cost3Job, cost2Char);
		// LandMine and MolotovCocktail each list two prerequisites, GrenadeEMP and GrenadeDizzy.
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("GrenadeEMP");
		addUnlock2.prerequisites.Add("GrenadeDizzy");

		newUnlock2 = new Unlock("MolotovCocktail", "Item", false, cost3, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("GrenadeEMP");
		addUnlock2.prerequisites.Add("GrenadeDizzy");

		newUnlock2 = new Unlock("ParalyzerTrap", "Item", false, cost1, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("BearTrap", "Item", false, cost3, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("ParalyzerTrap");

		newUnlock2 = new Unlock("DoorDetonator", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("OilContainer", "Item", false, cost4, cost4Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("TimeBomb", "Item", false, cost4, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("DoorDetonator");

		newUnlock2 = new Unlock("Sword", "Item", true, 0, cost2Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Sledgehammer", "Item", false, cost3, cost3Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Sword");

		newUnlock2 = new Unlock("BraceletStrength", "Item", false, cost4, cost3Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Sledgehammer");

		newUnlock2 = new Unlock("MeleeDurabilityDoubler", "Item", false, cost2, cost2Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("HardHat", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("GasMask", "Item", false, cost3, cost3Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("BulletproofVest", "Item", false, cost4, cost3Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("ArmorDurabilityDoubler", "Item", false, cost2, cost2Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("MeleeDurabilityDoubler");

		newUnlock2 = new Unlock("Lockpick", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("HackingTool", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Silencer", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("AccuracyMod", "Item", false, cost1, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Silencer");

		newUnlock2 = new Unlock("IdentifyWand", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("CritterUpper", "Item", true, 0, cost2Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("ElectroPill", "Item", false, cost2, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Giantizer", "Item", false, cost3, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("ElectroPill");

		newUnlock2 = new Unlock("Shrinker", "Item", false, cost3, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Giantizer");

		newUnlock2 = new Unlock("KillerThrower", "Item", false, cost3, cost3Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("RagePoison", "Item", false, cost3, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Giantizer");

		newUnlock2 = new Unlock("CyanidePill", "Item", false, cost4, cost4Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("KillerThrower");
		addUnlock2.prerequisites.Add("RagePoison");
		
		newUnlock2 = new Unlock("Cologne", "Item", false, cost3, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("FourLeafClover", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("CubeOfLampey", "Item", false, cost3, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("AmmoStealer", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("AmmoProcessor", "Item", false, cost3, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("AmmoStealer");

		newUnlock2 = new Unlock("KillProfiterAmmo", "Item", false, cost4, cost4Job, cost4Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("AmmoProcessor");
		addUnlock2.prerequisites.Add("AmmoStealer");

		newUnlock2 = new Unlock("MiniFridge", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("FoodProcessor", "Item", false, cost3, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("KillProfiterHealth", "Item", false, cost4, cost4Job, cost5Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("FoodProcessor");

		newUnlock2 = new Unlock("QuickEscapeTeleporter", "Item", false, cost2, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("ResurrectionShampoo", "Item", false, cost5, cost4Job, cost4Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("QuickEscapeTeleporter");
		addUnlock2.prerequisites.Add("KillProfiterHealth");
		
		newUnlock2 = new Unlock("CardboardBox", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("HologramItem", "Item", false, cost1, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("WindowCutter", "Item", false, cost2, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("HearingBlocker", "Item", false, cost2, cost2Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Blindenizer", "Item", false, cost3, cost2Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("HearingBlocker");

		newUnlock2 = new Unlock("WallBypasser", "Item", false, cost3, cost3Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("HologramItem");

		newUnlock2 = new Unlock("SafeBuster", "Item", false, cost3, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("WindowCutter");

		newUnlock2 = new Unlock("SlaveHelmetRemover", "Item", false, cost1, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("SkeletonKey", "Item", false, cost4, cost4Job, cost4Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("WallBypasser");
		addUnlock2.prerequisites.Add("WindowCutter");

		newUnlock2 = new Unlock("FreeItemVoucher", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("HiringVoucher", "Item", false, cost2, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("KillProfiter", "Item", false, cost3, cost3Job, cost4Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("HiringVoucher");

		newUnlock2 = new Unlock("Boombox", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Hypnotizer", "Item", false, cost1, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Hypnotizer2", "Item", false, cost2, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Hypnotizer");

		newUnlock2 = new Unlock("Haterator", "Item", false, cost3, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Hypnotizer2");

		newUnlock2 = new Unlock("FriendPhone", "Item", false, cost5, cost4Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Boombox");

		newUnlock2 = new Unlock("Necronomicon", "Item", false, cost4, cost3Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("FriendPhone");

		newUnlock2 = new Unlock("Money", "Item", true, cost5, cost5Job, cost6Char);
		// Money starts unlocked but is character-creation only and not free, so the sorting puts
		// it only in itemUnlocksCharacterCreation.
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("BaconCheeseburger", "Item", true, 0, cost1Job, cost1Char);
		// Food and similar items set freeItem and onlyInCharacterCreation together, which sends
		// them to both freeItemUnlocks and itemUnlocksCharacterCreation.
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("HamSandwich", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("Banana", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("Whiskey", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("Beer", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("Rock", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("Fud", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("Syringe", "Item", true, 0, cost1Job, cost1Char);
		// Syringe is free and unavailable, so it goes to freeItemUnlocks alone.
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.unavailable = true;

		newUnlock2 = new Unlock("Shuriken", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("FirstAidKit", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("CodPiece", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("SoldierHelmet", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("BaseballBat", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Wrench", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Axe", "Item", true, 0, cost2Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Crowbar", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("Cigarettes", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("CigaretteLighter", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Cocaine", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Steroids", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Knife", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Pistol", "Item", true, 0, cost2Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("PoliceBaton", "Item", true, 0, cost1Job, cost1Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("TranquilizerGun", "Item", true, 0, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Taser", "Item", true, 0, cost3Job, cost4Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("FreezeRay", "Item", true, 0, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("GhostBlaster", "Item", true, 0, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("SafeCrackingTool", "Item", true, 0, cost3Job, cost3Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("Translator", "Item", true, 0, cost2Job, cost2Char);
		// Translator cancels the Gorilla trait CantSpeakEnglish, which cancels Translator back.
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.cancellations.Add("CantSpeakEnglish");

		newUnlock2 = new Unlock("FireproofSuit", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);

		newUnlock2 = new Unlock("PortableSellOMatic", "Item", true, 0, cost2Job, cost2Char);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.freeItem = true;
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("DrinkMixer", "Item", false, 0, 0, cost1Skill);
		// DrinkMixer and SlaveHelmetRemote are items priced from the skill table and tied to a
		// character. Both start locked, are character-creation only and are not free.
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Bartender");
		addUnlock2.recommendations.Add("ServeDrinks");
		addUnlock2.onlyInCharacterCreation = true;

		newUnlock2 = new Unlock("SlaveHelmetRemote", "Item", false, 0, 0, cost1Skill);
		addUnlock2 = AddUnlock(newUnlock2);
		addUnlock2.prerequisites.Add("Slavemaster");
		addUnlock2.recommendations.Add("Enslave");
		addUnlock2.recommendations.Add("Taser");
		addUnlock2.onlyInCharacterCreation = true;

		//Loadouts
		GameController.gameController.sessionDataBig.extraUnlocks.Clear();
		// The category lists are cleared here, and the single pass below refills them from the
		// session list in definition order.
		GameController.gameController.sessionDataBig.agentUnlocks.Clear();
		GameController.gameController.sessionDataBig.homeBaseUnlocks.Clear();
		GameController.gameController.sessionDataBig.bigQuestUnlocks.Clear();
		GameController.gameController.sessionDataBig.challengeUnlocks.Clear();
		GameController.gameController.sessionDataBig.floorUnlocks.Clear();
		GameController.gameController.sessionDataBig.traitUnlocks.Clear();
		GameController.gameController.sessionDataBig.traitUnlocksCharacterCreation.Clear();
		GameController.gameController.sessionDataBig.abilityUnlocks.Clear();
		GameController.gameController.sessionDataBig.itemUnlocks.Clear();
		GameController.gameController.sessionDataBig.freeItemUnlocks.Clear();
		GameController.gameController.sessionDataBig.itemUnlocksCharacterCreation.Clear();
		GameController.gameController.sessionDataBig.loadoutUnlocks.Clear();
		GameController.gameController.sessionDataBig.achievementUnlocks.Clear();
		// The static counters restart from zero. Each case below increments the counter for every
		// list it appends to.
		Unlock.extraCount = 0;
		Unlock.homeBaseCount = 0;
		Unlock.agentCount = 0;
		Unlock.bigQuestCount = 0;
		Unlock.challengeCount = 0;
		Unlock.floorCount = 0;
		Unlock.traitCount = 0;
		Unlock.traitCountCharacterCreation = 0;
		Unlock.abilityCount = 0;
		Unlock.itemCount = 0;
		Unlock.itemCountCharacterCreation = 0;
		Unlock.loadoutCount = 0;
		Unlock.achievementCount = 0;
		foreach (Unlock unlock in gc.sessionDataBig.unlocks)
		{
			switch (unlock.unlockType)
			{
				case "Extra":
					GameController.gameController.sessionDataBig.extraUnlocks.Add(unlock);
					Unlock.extraCount++;
					break;
				case "HomeBase":
					GameController.gameController.sessionDataBig.homeBaseUnlocks.Add(unlock);
					Unlock.homeBaseCount++;
					break;
				case "Agent":
					GameController.gameController.sessionDataBig.agentUnlocks.Add(unlock);
					Unlock.agentCount++;
					break;
				case "BigQuest":
					GameController.gameController.sessionDataBig.bigQuestUnlocks.Add(unlock);
					Unlock.bigQuestCount++;
					break;
				case "Challenge":
					GameController.gameController.sessionDataBig.challengeUnlocks.Add(unlock);
					Unlock.challengeCount++;
					break;
				case "Floor":
					GameController.gameController.sessionDataBig.floorUnlocks.Add(unlock);
					Unlock.floorCount++;
					break;
				case "Trait":
					// Unavailable traits go to no list, character-creation-only traits go to
					// traitUnlocksCharacterCreation, and all others go to both trait lists.
					// Example: FireproofSkin lands in the creation list only, Backstabber in both,
					// FastMelee2 in neither.
					if (unlock.unavailable)
					{
					}
					else if (unlock.onlyInCharacterCreation)
					{
						GameController.gameController.sessionDataBig.traitUnlocksCharacterCreation.Add(unlock);
						Unlock.traitCountCharacterCreation++;
					}
					else
					{
						GameController.gameController.sessionDataBig.traitUnlocks.Add(unlock);
						GameController.gameController.sessionDataBig.traitUnlocksCharacterCreation.Add(unlock);
						Unlock.traitCount++;
						Unlock.traitCountCharacterCreation++;
					}
					break;
				case "Ability":
					GameController.gameController.sessionDataBig.abilityUnlocks.Add(unlock);
					Unlock.abilityCount++;
					break;
				case "Item":
					// Unavailable free items go only to the free list. Free creation-only items go
					// to the free and creation lists, other creation-only items to the creation
					// list, and everything else to all three. Example: Syringe goes to the free
					// list, Banana to free and creation, Money to creation, and Shotgun to all
					// three.
					if (unlock.unavailable && unlock.freeItem)
					{
						GameController.gameController.sessionDataBig.freeItemUnlocks.Add(unlock);
						Unlock.itemCountFree++;
					}
					else if (unlock.onlyInCharacterCreation && unlock.freeItem)
					{
						GameController.gameController.sessionDataBig.freeItemUnlocks.Add(unlock);
						GameController.gameController.sessionDataBig.itemUnlocksCharacterCreation.Add(unlock);
						Unlock.itemCountFree++;
						Unlock.itemCountCharacterCreation++;
					}
					else if (unlock.onlyInCharacterCreation)
					{
						GameController.gameController.sessionDataBig.itemUnlocksCharacterCreation.Add(unlock);
						Unlock.itemCountCharacterCreation++;
					}
					else
					{
						GameController.gameController.sessionDataBig.itemUnlocks.Add(unlock);
						GameController.gameController.sessionDataBig.itemUnlocksCharacterCreation.Add(unlock);
						GameController.gameController.sessionDataBig.freeItemUnlocks.Add(unlock);
						Unlock.itemCount++;
						Unlock.itemCountCharacterCreation++;
						Unlock.itemCountFree++;
					}
					break;
				case "Loadout":
					GameController.gameController.sessionDataBig.loadoutUnlocks.Add(unlock);
					Unlock.loadoutCount++;
					break;
				case "Achievement":
					GameController.gameController.sessionDataBig.achievementUnlocks.Add(unlock);
					Unlock.achievementCount++;
					break;
				// An entry whose type matches no case stays in the session list but joins no
				// category list.
				default:
					break;
			}
		}

		// On console builds, and on desktop Steam builds outside debug mode, achievements for
		// content the save already has unlocked are set again, so the platform catches up with the
		// save. SetAchievement still applies the CanDoUnlocks gate to each call. Example: a saved
		// unlocked Zombie agent sets Agent_Zombie, and the default-unlocked Floor1 sets
		// Floor_Floor1.
		bool dealWithStore = false;
		if (gc.consoleVersion)
		{
			dealWithStore = true;
		}
		else if (!gc.debugMode && SteamManager.Initialized)
		{
			dealWithStore = true;
        }

		if (dealWithStore)
		{
			foreach (Unlock unlock in gc.sessionDataBig.unlocks)
			{
				if (unlock.unlocked)
				{
					if (unlock.unlockType == "Agent" || unlock.unlockType == "Floor")
					{
						SetAchievement(unlock.unlockType + "_" + unlock.unlockName);
					}
					else if (unlock.unlockType == "Extra")
					{
						SetAchievement(unlock.unlockName);
					}
				}
			}
		}
	}

	public bool UnlockProgressCompleted(Unlock myUnlock)
	{
		// Thresholds are chosen by unlock name alone; the type is not checked.
		// NewCharacterEveryLevel (5), ManyWerewolf (werewolfUnlockAmount), Cop (3), Scientist (5),
		// Shopkeeper (1500) and Slavemaster (slavemasterUnlockAmount) compare progressCount.
		// ShapeShifter and Floor2 to Floor5 need 5 list entries. Example: Shopkeeper at 1499 plus
		// 1 gives 1500, which returns true. Any other name returns false, so DoUnlockProgress on
		// it only saves.
		switch (myUnlock.unlockName)
		{
			case "NewCharacterEveryLevel":
				if (myUnlock.progressCount >= 5)
				{
					return true;
				}
				break;
			case "ManyWerewolf":
				if (myUnlock.progressCount >= werewolfUnlockAmount)
				{
					return true;
				}
				break;
			case "Cop":
				if (myUnlock.progressCount >= 3)
				{
					return true;
				}
				break;
			case "Scientist":
				if (myUnlock.progressCount >= 5)
				{
					return true;
				}
				break;
			case "ShapeShifter":
				// The list-based cases count distinct names, because DoUnlockProgress adds an item
				// only when it is not already in the list.
				if (myUnlock.progressList.Count >= 5)
				{
					return true;
				}
				break;
			case "Shopkeeper":
				if (myUnlock.progressCount >= 1500)
				{
					return true;
				}
				break;
			case "Slavemaster":
				if (myUnlock.progressCount >= slavemasterUnlockAmount)
				{
					return true;
				}
				break;
			case "Floor2":
				if (myUnlock.progressList.Count >= 5)
				{
					return true;
				}
				break;
			case "Floor3":
				if (myUnlock.progressList.Count >= 5)
				{
					return true;
				}
				break;
			case "Floor4":
				if (myUnlock.progressList.Count >= 5)
				{
					return true;
				}
				break;
			case "Floor5":
				if (myUnlock.progressList.Count >= 5)
				{
					return true;
				}
				break;
			default:
				break;
		}
		return false;
	}

	public string GetSpecialUnlockInfo(string unlockName, Unlock myUnlock)
	{
		// Builds an entry's requirement text from localized names in nameDB, plus a progress
		// section for counted entries; a name without a case returns string.Empty. The progress
		// cases read myUnlock, so it must be non-null for them. Cop, Scientist, Shopkeeper,
		// NewCharacterEveryLevel, ShapeShifter and the floors show their targets as literals
		// separate from UnlockProgressCompleted, so a changed threshold must be changed in both
		// places.
		string infoText = string.Empty;
		switch (unlockName)
		{
			case "Endless":
				infoText = gc.nameDB.GetName("CompleteGame", "Unlock");
				break;
			case "EveryoneHatesYou":
				infoText = gc.nameDB.GetName("MakeEveryoneHateYou", "Unlock");
				break;
			case "NewCharacterEveryLevel":
				infoText = gc.nameDB.GetName("Unlock", "Unlock") + " " + gc.nameDB.GetName("Characters", "Unlock") + " x5";
				// Example with progressCount 3: the localized unlock and characters words followed
				// by x5, a blank line, the cyan progress heading, and then 3 / 5.
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / 5";
				break;
			case "RocketLaunchers":
				infoText = gc.nameDB.GetName("CompleteGameWith", "Unlock") + ":\n" + gc.nameDB.GetName("NoMelee", "Unlock");
				break;
			case "TimeLimit2":
				infoText = gc.nameDB.GetName("CompleteGameWith", "Unlock") + ":\n" + gc.nameDB.GetName("TimeLimit", "Unlock");
				break;
			case "TimeLimitQuestsGiveMoreTime":
				infoText = gc.nameDB.GetName("CompleteAnyFloorWith", "Unlock") + ":\n" + gc.nameDB.GetName("TimeLimit", "Unlock");
				break;
			case "RandomLevelThemes":
				infoText = gc.nameDB.GetName("CompleteLevel", "Unlock") + " " + gc.nameDB.GetName("Floor", "Interface") + " 5-2";
				break;
			case "MixedUpLevels":
				infoText = gc.nameDB.GetName("CompleteLevel", "Unlock") + " " + gc.nameDB.GetName("Floor", "Interface") + " 4-2";
				break;
			case "QuickGame":
				infoText = gc.nameDB.GetName("CompleteLevel", "Unlock") + " " + gc.nameDB.GetName("Floor", "Interface") + " 5-1";
				break;
			case "GorillaTown":
				infoText = gc.nameDB.GetName("CompleteGameWith", "Unlock") + ":\n" + gc.nameDB.GetName("Gorilla", "Agent");
				break;
			case "ManyWerewolf":
				// ManyWerewolf reads werewolfUnlockAmount for both its target and its progress
				// line, so its text follows the field.
				infoText = gc.nameDB.GetName("Kill", "Interface") + "\n" + gc.nameDB.GetName("Werewolf", "Agent") + " x" + werewolfUnlockAmount;
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / " + werewolfUnlockAmount;
				break;
			case "AssassinsEveryLevel":
				infoText = gc.nameDB.GetName("Kill", "Interface") + " " + gc.nameDB.GetName("Assassin", "Agent");
				break;
			case "SupercopsReplaceCops":
				infoText = gc.nameDB.GetName("UseObject", "Interface") + " " + gc.nameDB.GetName("AlarmButton", "Object");
				break;
			case "NoSlums":
				infoText = gc.nameDB.GetName("CompleteFloor1", "Unlock");
				break;
			case "NoIndustrial":
				infoText = gc.nameDB.GetName("CompleteFloor2", "Unlock");
				break;
			case "NoPark":
				infoText = gc.nameDB.GetName("CompleteFloor3", "Unlock");
				break;
			case "NoDowntown":
				infoText = gc.nameDB.GetName("CompleteFloor4", "Unlock");
				break;
			case "NoUptown":
				infoText = gc.nameDB.GetName("CompleteFloor5", "Unlock");
				break;
			case "Assassin":
				infoText = gc.nameDB.GetName("CompleteAnyFloor", "Unlock") + "\n" + gc.nameDB.GetName("WithoutKillingAnyone", "Unlock") + "\n" + gc.nameDB.GetName("WithoutAlertingAnyone", "Unlock");
				break;
			case "Athlete":
				infoText = gc.nameDB.GetName("CompleteAnyFloorWith", "Unlock") + "\n" + gc.nameDB.GetName("StatsDestruction", "Interface") + " 75";
				break;
			case "Bartender":
				// Bartender, Firefighter, GangbangerB and Vampire show their Awake amounts in the
				// text, but UnlockProgressCompleted has no case for them.
				infoText = gc.nameDB.GetName("Drink", "Unlock") + "\n" + gc.nameDB.GetName("AlcoholicBeverages", "Unlock") + " x" + bartenderUnlockAmount + "\n" + gc.nameDB.GetName("InSingleGame", "Unlock");
				break;
			case "Businessman":
				infoText = gc.nameDB.GetName("Find", "Unlock") + ":\n$500\n" + gc.nameDB.GetName("InSingleGame", "Unlock");
				break;
			case "Cannibal":
				infoText = gc.nameDB.GetName("CompleteAnyFloorWith", "Unlock") + "\n20 " + gc.nameDB.GetName("StatsKilled", "Interface");
				break;
			case "Comedian":
				infoText =gc.nameDB.GetName("KillWithYourselfIncluded", "Unlock") + " " + gc.nameDB.GetName("BananaPeel", "Item");
				break;
			case "Cop":
				infoText = gc.nameDB.GetName("Bribe", "Interface") + " " + gc.nameDB.GetName("Cop", "Agent") + " x3";
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / 3";
				break;
			case "Firefighter":
				infoText = gc.nameDB.GetName("Extinguish", "Unlock") + "\n" + gc.nameDB.GetName("Fire", "Object") + " x" + fireUnlockAmount + "\n" + gc.nameDB.GetName("WithFireExtinguisher", "Interface") + "\n" + gc.nameDB.GetName("InSingleGame", "Unlock");
				break;
			case "GangbangerB":
				infoText = gc.nameDB.GetName("Kill", "Interface") + "\n" + gc.nameDB.GetName("Gangbanger", "Agent") + " x" + gangbangerUnlockAmount + "\n" + gc.nameDB.GetName("InSingleGame", "Unlock");
				break;
			case "Gorilla":
				infoText = gc.nameDB.GetName("FreeFromCage", "Unlock");
				break;
			case "Scientist":
				infoText = gc.nameDB.GetName("Poison", "Unlock") + "\n" + gc.nameDB.GetName("AirConditioner", "Object") + " x5";
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / 5";
				break;
			case "ShapeShifter":
				infoText = gc.nameDB.GetName("CompleteAnyFloorWith", "Unlock") + "\n5 " + gc.nameDB.GetName("NonCustomCharacters", "Unlock");
				// After the count, ShapeShifter lists each collected name, localized through the
				// Agent table.
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressList.Count + " / 5";
				for (int i = 0; i < myUnlock.progressList.Count; i++)
				{
					infoText += "\n" + gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
				}
				break;
			case "Shopkeeper":
				infoText = gc.nameDB.GetName("Spend", "Unlock") + " $1500";
				// The Shopkeeper progress shows progressCount with a dollar sign against the
				// literal 1500.
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n$" + myUnlock.progressCount + " / $1500";
				break;
			case "Slavemaster":
				infoText = gc.nameDB.GetName("Purchase", "Unlock") + "\n" + gc.nameDB.GetName("Slave", "Agent") + " x" + slavemasterUnlockAmount;
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressCount + " / " + slavemasterUnlockAmount;
				break;
			case "Vampire":
				infoText = gc.nameDB.GetName("Destroy", "Unlock") + "\n" + gc.nameDB.GetName("Gravestone", "Object") + " x" + gravestoneUnlockAmount + "\n" + gc.nameDB.GetName("InSingleGame", "Unlock");
				break;
			case "Werewolf":
				infoText = gc.nameDB.GetName("D_KillGhost", "Unlock");
				break;
			case "Wrestler":
				infoText = gc.nameDB.GetName("CompleteFloor1", "Unlock") + "\n" + gc.nameDB.GetName("UsingOnlyFists", "Unlock");
				break;
			case "Zombie":
				infoText = gc.nameDB.GetName("CompleteFloor1With", "Unlock") + "\n" + gc.nameDB.GetName("Vampire", "Agent");
				break;
			case "Floor2":
				// Each floor entry asks for completion of the previous floor; Floor2 uses the
				// CompleteFloor1With key, and the later floors follow the same pattern.
				infoText = gc.nameDB.GetName("CompleteFloor1With", "Unlock") + "\n5 " + gc.nameDB.GetName("NonOverpoweredCharacters", "Unlock");
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressList.Count + " / 5";
				for (int i = 0; i < myUnlock.progressList.Count; i++)
				{
                    string getNameString = gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
                    //special operation, if character created by console player, prevent rectangular string appearing
                    if (getNameString.Contains("E_"))
                    {
                        getNameString = myUnlock.progressList[i];
                    }
                    infoText += "\n" + getNameString;
				}
				break;
			case "Floor3":
				infoText = gc.nameDB.GetName("CompleteFloor2With", "Unlock") + "\n5 " + gc.nameDB.GetName("NonOverpoweredCharacters", "Unlock");
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressList.Count + " / 5";
				for (int i = 0; i < myUnlock.progressList.Count; i++)
				{
                    string getNameString = gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
                    //special operation, if character created by console player, prevent rectangular string appearing
                    if (getNameString.Contains("E_"))
                    {
                        getNameString = myUnlock.progressList[i];
                    }
                    infoText += "\n" + getNameString;
                }
				break;
			case "Floor4":
				infoText = gc.nameDB.GetName("CompleteFloor3With", "Unlock") + "\n5 " + gc.nameDB.GetName("NonOverpoweredCharacters", "Unlock");
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressList.Count + " / 5";
				for (int i = 0; i < myUnlock.progressList.Count; i++)
				{
                    string getNameString = gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
                    //special operation, if character created by console player, prevent rectangular string appearing
                    if (getNameString.Contains("E_"))
                    {
                        getNameString = myUnlock.progressList[i];
                    }
                    infoText += "\n" + getNameString;
                }
				break;
			case "Floor5":
				infoText = gc.nameDB.GetName("CompleteFloor4With", "Unlock") + "\n5 " + gc.nameDB.GetName("NonOverpoweredCharacters", "Unlock");
				infoText += "\n\n<color=cyan>" + gc.nameDB.GetName("CurrentProgress", "Unlock") + "</color>\n" + myUnlock.progressList.Count + " / 5";
				for (int i = 0; i < myUnlock.progressList.Count; i++)
				{
                    string getNameString = gc.nameDB.GetName(myUnlock.progressList[i], "Agent");
                    //special operation, if character created by console player, prevent rectangular string appearing
                    if (getNameString.Contains("E_"))
                    {
                        getNameString = myUnlock.progressList[i];
                    }
                    infoText += "\n" + getNameString;
                }
				break;
			default:
				break;
		}
		return infoText;
	}

	public void UnlockEverything()
	{
		// Builds the defaults first when the session list is empty, then marks every entry
		// unlocked in memory. Nothing is saved here, and no notifications or achievements are
		// raised. If this component has already built the defaults once, LoadInitialUnlocks
		// returns at once and an empty list stays empty.
		if (gc.sessionDataBig.unlocks.Count == 0)
		{
			LoadInitialUnlocks();
		}
		foreach (Unlock unlock in gc.sessionDataBig.unlocks)
		{
			unlock.unlocked = true;
		}
	}

	public string GetChallengeName(string unlockName)
	{
		// For NoD_ names such as NoD_Riot, every occurrence of the prefix is removed, giving Riot.
		// The result is the localized Remove word, a dash, and the text for the
		// LevelFeelingRiot_Name key from the Interface table. Any other name is looked up directly
		// in the Unlock table.
		gc = GameController.gameController;
		if (unlockName.Contains("NoD_"))
		{
			string challengeName = System.Text.RegularExpressions.Regex.Replace(unlockName, "NoD_", string.Empty);
			return gc.nameDB.GetName("Remove", "Interface") + " - " + gc.nameDB.GetName("LevelFeeling" + challengeName + "_Name", "Interface");
		}
		return gc.nameDB.GetName(unlockName, "Unlock");
	}

}
