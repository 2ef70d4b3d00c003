using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Xunit;

public class FloorJobTests
{
	// A new game: the Home Base's left elevator opens the character select, whose Hobo slot starts a run on floor 1 (its layout fixed
	// by the seeded Random).
	public const string FloorOne = "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 90\nrelease MoveUpK\n"
		+ "press InteractK\nframes 5\nclick CharacterSelectSlot (2.6)\nframes 200\n";

	// The SavedGame.dat that finishing floor 1 wrote, as it was then.
	public static byte[] SavedGame;

	// That floor 1 (Timer On set in the settings first), shared by the floor jobs: its agents, exit and HUD; the quest sheet opened and
	// closed; the player walks north, west between the two houses, north and west up to the exit elevator in the north-west corner (the
	// agents listed again), goes up, sees the stats screen, submits it, and floor 2 loads.
	public static readonly Lazy<GameRun> Floor = new Lazy<GameRun>(() =>
	{
		// Substring(10) drops FloorOne's leading "frames 30\n" (10 characters), since this script
		// already waited its 30 frames before the settings clicks.
		GameRun run = GameRun.Start("frames 30\nclick SettingsButton\nclick GameplayButton\nclick TimerOnButton\nclick DoneButtonGameplay\nclick DoneButtonSettings\n"
			+ FloorOne.Substring(10) + "agents\npos ExitPoint*\npos Elevator*\nscreen\npress QuestsK\nframes 10\nscreen\npress QuestsK\nframes 10\nscreen\n"
			+ StoryJobTests.Walk("Up 100 Left 225 Up 265 Left 88 Up 20") + "agents\n"
			+ "press InteractK\nframes 5\nclick ObjectButton1\nframes 60\nscreen\npress UISubmit\nframes 200\nscreen\nagents\nquit\n");
		// Copied at once, as it was when this run ended. It stays null if the file was never
		// written.
		SavedGame = File.Exists(run.DataFile("CloudData/SavedGame.dat")) ? File.ReadAllBytes(run.DataFile("CloudData/SavedGame.dat")) : null;
		return run;
	});

	// The daily run screen shows today's date, a class and its mutators; starting it opens floor 1 with the player as that class
	// and the daily run's date on the HUD.
	[Fact]
	public void DailyRunStartsFloorOneAsTheDaysClass()
	{
		// Today is read both before and after the run, so a run that crosses midnight UTC still
		// passes.
		string before = DateTime.UtcNow.ToString("MM/dd/yyyy");
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick DailyRunButton\nframes 5\nscreen\nclick StartDailyRunButton\nframes 200\nscreen\nquit\n");
		Match info = Regex.Match(run.Shown("DailyRunScreenContent", "DailyRunInfoText", 0), @"<color=yellow>([^<]+)</color>\\nE_Class: <color=yellow>E_(\w+)</color>");
		string date = info.Groups[1].Value;
		Assert.Contains(date, new[] { before, DateTime.UtcNow.ToString("MM/dd/yyyy") });
		Assert.StartsWith("<color=yellow>E_", run.Shown("DailyRunScreenContent", "DailyRunMutatorDetailsText", 0));
		// Floor 1 was loaded.
		Assert.Contains("CURLEVEL_18: 1", run.Output);
		Assert.Contains("Player Info: Player1 (Agent) - " + info.Groups[2].Value + " - ", run.Output);
		Assert.Equal("E_DailyRun " + date, run.Shown("Canvas HUD", "DailyRunText", 1));
	}

	// Under a locale whose date separator is a dot, the daily run screen still shows the day's date and class.
	[Fact]
	public void DailyRunScreenOpensUnderADotDateLocale()
	{
		// The date must still be shown with slashes, e.g. 01/02/2024 and not 01.02.2024.
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick DailyRunButton\nframes 5\nscreen\nquit\n", locale: "de_DE.UTF-8");
		Assert.DoesNotContain("Exception", run.Output);
		Assert.Matches(@"^E_Date: <color=yellow>\d\d/\d\d/\d{4}</color>\\nE_Class: <color=yellow>E_\w+</color>$", run.Shown("DailyRunScreenContent", "DailyRunInfoText", 0));
	}

	// Two starts of the day's run in two processes, each with its own Random, get the same class, mutators and floor.
	[Fact]
	public void DailyRunIsTheSameOnEachStartOfTheDay()
	{
		string script = "frames 30\nclick StartNewGame\nclick DailyRunButton\nframes 5\nscreen\nclick StartDailyRunButton\nframes 200\nagents\nquit\n";
		GameRun one = GameRun.Start(script, seed: 1);
		GameRun two = GameRun.Start(script, seed: 2);
		Assert.Equal(one.Shown("DailyRunScreenContent", "DailyRunInfoText", 0), two.Shown("DailyRunScreenContent", "DailyRunInfoText", 0));
		Assert.Equal(one.Shown("DailyRunScreenContent", "DailyRunMutatorDetailsText", 0), two.Shown("DailyRunScreenContent", "DailyRunMutatorDetailsText", 0));
		// Piece 1 is the first agents listing in each run.
		Assert.Equal(one.Output.Split("> agents\n")[1], two.Output.Split("> agents\n")[1]);
	}

	// Two new games in two processes, each with its own Random, get two floors.
	[Fact]
	public void NewGamesGetDifferentFloors()
	{
		GameRun one = GameRun.Start(FloorOne + "agents\nquit\n", seed: 1);
		GameRun two = GameRun.Start(FloorOne + "agents\nquit\n", seed: 2);
		Assert.NotEqual(one.Output.Split("> agents\n")[1], two.Output.Split("> agents\n")[1]);
	}

	// The floor is built from chunks with NPCs of several kinds, each armed from its weapon table, the exit point far from the
	// player's start, and the minimap marks the starting and ending chunks.
	[Fact]
	public void FloorHasNpcsExitAndChunkMarkers()
	{
		GameRun run = Floor.Value;
		string first = run.Output.Split("> agents\n")[1];
		string[] npcs = Regex.Matches(first, @"^Agent (\w+) \(\d+\) at", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
		// At least 5 NPCs of at least 2 kinds.
		Assert.True(npcs.Length >= 5 && npcs.Distinct().Count() >= 2, "NPCs: " + string.Join(", ", npcs));
		Vector2 exit = run.Positions(Regex.Match(run.Output, @"^(ExitPoint \(\d+\)) at", RegexOptions.Multiline).Groups[1].Value).Single();
		// The exit must be more than 10 units from the player's position in the first listing.
		Assert.True(Vector2.Distance(exit, Agent(run, "Player1")) > 10, "exit " + exit + ", start " + Agent(run, "Player1"));
		Assert.Contains("\n  StartingChunk\n", run.Screens[0]);
		Assert.Contains("\n  EndingChunk\n", run.Screens[0]);
		Assert.DoesNotContain("Error finding weapon", run.Output);
	}

	// The HUD shows the player's health (as the agent has it), skill points, level, money and nuggets, the running time
	// (Timer On), and the minimap its player marker.
	[Fact]
	public void HudShowsPlayersStateAndMinimap()
	{
		GameRun run = Floor.Value;
		string health = Regex.Match(run.Output, @"^Agent Player1 at \S+ \S+ health (\S+)", RegexOptions.Multiline).Groups[1].Value;
		// Full health: current and maximum both equal the agent's health.
		Assert.Equal("E_Health: " + health + "/" + health, run.Shown("HealthBar", "HealthBarText", 0));
		Assert.Equal("E_SkillPoints: 0/1000", run.Shown("SkillBar", "SkillBarText", 0));
		Assert.Contains("\n  SkillBarLevelNum: \"1\"\n", run.Screens[0]);
		Assert.Matches("^\\d+$", run.Shown("MoneySlot", "MoneyText", 0));
		Assert.Equal("0", run.Shown("NuggetSlot", "NuggetText", 0));
		Assert.Contains("\n  PlayerMarker\n", run.Screens[0]);
		Assert.Matches(@"^\d\d:\d\d:\d\d:\d\d$", run.Shown("Canvas HUD", "Timer", 0));
		// Screens 0 and 1 are 10 frames apart, so a running timer differs between them.
		Assert.NotEqual(run.Shown("Canvas HUD", "Timer", 0), run.Shown("Canvas HUD", "Timer", 1));
		Assert.DoesNotContain("Timer.UpdateTimer", run.Output);
	}

	// The Quests key opens the quest sheet over the floor, its slots empty until a quest is accepted from an NPC; pressed
	// again it closes.
	[Fact]
	public void QuestsKeyTogglesTheQuestSheet()
	{
		GameRun run = Floor.Value;
		Assert.DoesNotContain("QuestSheet", run.Screens[0]);
		// Screen 1 is the open quest sheet, screen 2 the closed one.
		Assert.Equal("E_NoQuests", run.Shown("QuestSlot1", "QuestTitle", 1));
		Assert.Equal("E_NoQuests", run.Shown("QuestSlot3", "QuestTitle", 1));
		Assert.DoesNotContain("QuestSheet", run.Screens[2]);
	}

	// At floor 1's exit elevator, its Go Up button ends the floor with the stats screen of the floor's stats (the player's own, with
	// the seconds the floor took); Submit stores
	// the player's session and floor 2 loads, where the player is retrieved from the session with its big quest going on.
	[Fact]
	public void ExitShowsStatsThenNextFloor()
	{
		GameRun run = Floor.Value;
		// Screen 3 is the stats screen, screen 4 floor 2.
		Assert.StartsWith("E_Killed: 0\\nE_KnockedOut: 0", run.Shown("StatsScreen", "Text", 3));
		// The floor must have taken more than 5 seconds.
		Assert.True(int.Parse(Regex.Match(run.Shown("StatsScreen", "Text", 3), @"E_TimeTaken: (\d+)").Groups[1].Value) > 5, run.Shown("StatsScreen", "Text", 3));
		Assert.DoesNotContain("StatsScreen", run.Screens[4]);
		// Only the output after Submit is searched, which is floor 2's loading.
		string next = run.Output.Substring(run.Output.IndexOf("> press UISubmit"));
		Assert.Contains("Store MyAgent: Player1 (Agent) - 1\n", next);
		Assert.Contains("RetrieveStats3: Player1 (Agent) - 1 - \n", next);
		Assert.Contains("Set BigQuest from SessionData: 1 - Player1 (Agent) - Hobo\n", next);
		Assert.Contains("SetBigQuestStatus Player1 (Agent) - True - QuestInProgress - 2 - ", next);
	}

	// Finishing floor 1 writes CloudData/SavedGame.dat through SaveGame.Save: a valid run of the Hobo at its health, to go on
	// from floor 1, with a copy in BackupData that the backup a second later writes before floor 2's scene replaces the saving one.
	[Fact]
	public void FinishedFloorWritesTheSavedGame()
	{
		// Floor.Value must run first: its factory is what sets SavedGame, which is read below.
		SaveGameData backup = (SaveGameData)new BinaryFormatter().Deserialize(File.OpenRead(Floor.Value.DataFile("BackupData/BackupSavedGame.dat")));
		Assert.Equal(1, backup.curLevel);
		SaveGameData saved = (SaveGameData)new BinaryFormatter().Deserialize(new MemoryStream(SavedGame));
		Assert.False(saved.invalidate);
		Assert.Equal(1, saved.curLevel);
		Assert.Equal("Hobo", saved.agentName[1]);
		Assert.Equal(100f, saved.health[1]);
	}

	private static Vector2 Agent(GameRun run, string name)
	{
		// The name is used as a pattern, unescaped. The first match in all output, so the first
		// listing.
		Match m = Regex.Match(run.Output, "^Agent " + name + @" at (\S+) (\S+)", RegexOptions.Multiline);
		return new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
	}
}
