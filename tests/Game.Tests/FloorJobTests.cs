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
	// One daily run from the title menu to its floor 1, shared by the floor jobs: the daily run screen, the floor's agents and exit,
	// the HUD, then the quest sheet opened and closed.
	private static readonly Lazy<GameRun> floor = new Lazy<GameRun>(() => GameRun.Start("frames 30\nclick StartNewGame\nclick DailyRunButton\nframes 5\nscreen\n"
		+ "click StartDailyRunButton\nframes 200\nagents\npos ExitPoint*\npos Elevator*\nscreen\npress QuestsK\nframes 10\nscreen\npress QuestsK\nframes 10\nscreen\nquit\n"));

	// Job 6: the daily run screen shows today's date, a class and its mutators; starting it opens floor 1 with the player as that class
	// and the daily run's date on the HUD.
	[Fact]
	public void DailyRunStartsFloorOneAsTheDaysClass()
	{
		GameRun run = floor.Value;
		string date = DateTime.UtcNow.ToString("MM/dd/yyyy");
		Match info = Regex.Match(run.Shown("DailyRunScreenContent", "DailyRunInfoText", 0), @"<color=yellow>([^<]+)</color>\\nE_Class: <color=yellow>E_(\w+)</color>");
		Assert.Equal(date, info.Groups[1].Value);
		Assert.StartsWith("<color=yellow>E_", run.Shown("DailyRunScreenContent", "DailyRunMutatorDetailsText", 0));
		Assert.Contains("CURLEVEL_18: 1", run.Output);
		Assert.Contains("Player Info: Player1 (Agent) - " + info.Groups[2].Value + " - ", run.Output);
		Assert.Equal("E_DailyRun " + date, run.Shown("Canvas HUD", "DailyRunText", 1));
	}

	// Job 15: the floor is built from chunks with NPCs of several kinds, the exit point far from the player's start, and the minimap
	// marks the starting and ending chunks.
	[Fact]
	public void FloorHasNpcsExitAndChunkMarkers()
	{
		GameRun run = floor.Value;
		string[] npcs = Regex.Matches(run.Output, @"^Agent (\w+) \(\d+\) at", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
		Assert.True(npcs.Length >= 5 && npcs.Distinct().Count() >= 2, "NPCs: " + string.Join(", ", npcs));
		Vector2 exit = run.Positions(Regex.Match(run.Output, @"^(ExitPoint \(\d+\)) at", RegexOptions.Multiline).Groups[1].Value).Single();
		Assert.True(Vector2.Distance(exit, Agent(run, "Player1")) > 10, "exit " + exit + ", start " + Agent(run, "Player1"));
		Assert.Contains("\n  StartingChunk\n", run.Screens[1]);
		Assert.Contains("\n  EndingChunk\n", run.Screens[1]);
	}

	// Job 33: the HUD shows the player's health (as the agent has it), skill points, level, money and nuggets, and the minimap its
	// player marker.
	[Fact]
	public void HudShowsPlayersStateAndMinimap()
	{
		GameRun run = floor.Value;
		string health = Regex.Match(run.Output, @"^Agent Player1 at \S+ \S+ health (\S+)", RegexOptions.Multiline).Groups[1].Value;
		Assert.Equal("E_Health: " + health + "/" + health, run.Shown("HealthBar", "HealthBarText", 1));
		Assert.Equal("E_SkillPoints: 0/1000", run.Shown("SkillBar", "SkillBarText", 1));
		Assert.Contains("\n  SkillBarLevelNum: \"1\"\n", run.Screens[1]);
		Assert.Matches("^\\d+$", run.Shown("MoneySlot", "MoneyText", 1));
		Assert.Equal("0", run.Shown("NuggetSlot", "NuggetText", 1));
		Assert.Contains("\n  PlayerMarker\n", run.Screens[1]);
	}

	// Job 38: a new run makes the saved run void: SavedGame.dat is written marked invalid, so there is no run to continue.
	[Fact]
	public void NewRunInvalidatesTheSavedGame()
	{
		GameRun run = floor.Value;
		using (FileStream file = File.OpenRead(run.DataFile("CloudData/SavedGame.dat")))
		{
			SaveGameData saved = (SaveGameData)new BinaryFormatter().Deserialize(file);
			Assert.True(saved.invalidate);
			Assert.Null(saved.agentName);
		}
	}

	// Job 32: the Quests key opens the quest sheet over the floor, its slots empty until a quest is accepted from an NPC; pressed
	// again it closes.
	[Fact]
	public void QuestsKeyTogglesTheQuestSheet()
	{
		GameRun run = floor.Value;
		Assert.DoesNotContain("QuestSheet", run.Screens[1]);
		Assert.Equal("E_NoQuests", run.Shown("QuestSlot1", "QuestTitle", 2));
		Assert.Equal("E_NoQuests", run.Shown("QuestSlot3", "QuestTitle", 2));
		Assert.DoesNotContain("QuestSheet", run.Screens[3]);
	}

	// Job 17: on the first start's tutorial floor (no Unlocker there), the exit elevator ends the floor with the stats screen of the
	// floor's stats; Submit stores the player's session and goes on to the next level, the Home Base with its Unlocker.
	[Fact]
	public void ExitShowsStatsThenNextLevel()
	{
		GameRun run = GameRun.Start("frames 60\nclick DoneButtonGraphics\nframes 5\nclick YesButton\nframes 200\npos Unlocker*\n"
			+ "hold MoveUpK\nframes 100\nrelease MoveUpK\nframes 5\npress InteractK\nframes 60\nscreen\npress UISubmit\nframes 150\nscreen\npos Unlocker*\nquit\n");
		Assert.StartsWith("E_Killed: 0\\nE_KnockedOut: 0", run.Shown("StatsScreen", "Text", 0));
		Assert.DoesNotContain("StatsScreen", run.Screens[1]);
		Assert.Contains("Store MyAgent: Player1 (Agent) - 1\n", run.Output);
		Assert.Single(Regex.Matches(run.Output, @"^Unlocker \(\d+\) at", RegexOptions.Multiline));
	}

	private static Vector2 Agent(GameRun run, string name)
	{
		Match m = Regex.Match(run.Output, "^Agent " + name + @" at (\S+) (\S+)", RegexOptions.Multiline);
		return new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
	}
}
