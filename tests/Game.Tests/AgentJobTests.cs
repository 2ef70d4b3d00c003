using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AgentJobTests
{
	// The NPCs that the agents command listed, by name, in each listing: their positions.
	private static List<Dictionary<string, Vector2>> Listings(GameRun run)
	{
		List<Dictionary<string, Vector2>> listings = new List<Dictionary<string, Vector2>>();
		foreach (string part in run.Output.Split("> agents\n").Skip(1))
		{
			Dictionary<string, Vector2> agents = new Dictionary<string, Vector2>();
			foreach (Match m in Regex.Matches(part, @"^Agent (.+ \(\d+\)) at (\S+) (\S+) ", RegexOptions.Multiline))
			{
				agents[m.Groups[1].Value] = new Vector2(float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture));
			}
			listings.Add(agents);
		}
		return listings;
	}

	// Job 25: on floor 1 (FloorJobTests.Floor) the player walks up to the NPC in the house north of the start, interacts and sees its
	// name and its buttons; the first button (its price unpaid) closes them and a speech bubble answers.
	[Fact]
	public void InteractWithNpcShowsButtonsAndPressedButtonAnswers()
	{
		GameRun run = FloorJobTests.Floor.Value;
		Assert.Matches(@"^E_\w+$", run.Shown("ObjectNameDisplay", "Text", 3));
		Assert.False(string.IsNullOrEmpty(run.Shown("ObjectButton1", "Text", 3)));
		Assert.DoesNotContain("ObjectButton1", run.Screens[4]);
		Assert.Matches(@"^E_\w+$", run.Shown("TalkText(Clone)", "Text", 4));
	}

	// Job 26: the NPCs' brains give them their default goals, and the wanderers walk to places on floor 1 while the player crosses it.
	[Fact]
	public void NpcsTakeTheirDefaultGoalsAndWander()
	{
		GameRun run = FloorJobTests.Floor.Value;
		List<Dictionary<string, Vector2>> listings = Listings(run);
		Assert.Contains(" goal WanderFar", run.Output);
		int moved = listings[0].Keys.Count(name => Vector2.Distance(listings[0][name], listings[1][name]) > 1f);
		Assert.True(moved >= 2, "NPCs that moved: " + moved);
	}

	// Agent.GetGoalCode: a default goal's name gives its code, an unknown name None (the arbiter then picks Idle).
	[Fact]
	public void GoalNamesGiveTheirCodes()
	{
		Agent agent = new Agent();
		Assert.Equal(goalType.WanderFar, agent.GetGoalCode("WanderFar"));
		Assert.Equal(goalType.Wander, agent.GetGoalCode("Wander"));
		Assert.Equal(goalType.Guard, agent.GetGoalCode("Guard"));
		Assert.Equal(goalType.None, agent.GetGoalCode("NoSuchGoal"));
	}

	// TileInfo.WallExist: a tile holds a wall unless its wall material is None, the value that the floor builder and a destroyed wall leave.
	[Fact]
	public void OnlyTilesWithWallMaterialHoldWalls()
	{
		TileInfo tileInfo = new TileInfo();
		TileData tile = new TileData();
		Assert.False(tileInfo.WallExist(tile));
		tile.wallMaterial = TileData.wallMaterialType.Wood;
		Assert.True(tileInfo.WallExist(tile));
	}
}
