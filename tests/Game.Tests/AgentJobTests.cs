using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AgentJobTests
{
	// A new game's Home Base, its elevator's character select: the Gangbanger (slot 2.2) starts the run on floor 1.
	private const string Floor1 = "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 85\nrelease MoveUpK\n"
		+ "press InteractK\nframes 10\npress Mouse0\nclick CharacterSelectSlot (2.2)\nframes 2\npress Mouse0\nclick CharacterSelectSlot (2.2)\nframes 120\n";

	// Down to the passage south of the start, west under the shopkeeper and up to it, pressing Interact after each step until the
	// interaction holds the player.
	private static readonly string ToShopkeeper = "hold MoveDownK\nframes 30\nrelease MoveDownK\nhold MoveLeftK\nframes 150\nrelease MoveLeftK\n"
		+ string.Concat(Enumerable.Repeat("hold MoveUpK\nframes 4\nrelease MoveUpK\npress InteractK\nframes 1\n", 30)) + "frames 10\n";

	// The NPCs that the agents command listed, by name, in each listing: their positions.
	private static List<Dictionary<string, Vector2>> Listings(GameRun run)
	{
		List<Dictionary<string, Vector2>> listings = new List<Dictionary<string, Vector2>>();
		// Skip(1) drops the output before the first listing. Each part runs up to the next
		// listing, or to the end of the output.
		foreach (string part in run.Output.Split("> agents\n").Skip(1))
		{
			Dictionary<string, Vector2> agents = new Dictionary<string, Vector2>();
			// The name keeps its bracketed number, so NPCs of one kind stay apart. Multiline lets
			// ^ match at the start of every line.
			foreach (Match m in Regex.Matches(part, @"^Agent (.+ \(\d+\)) at (\S+) (\S+) ", RegexOptions.Multiline))
			{
				// Parsing with the invariant culture reads '.' as the decimal point, whatever the
				// machine's culture.
				agents[m.Groups[1].Value] = new Vector2(float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture));
			}
			listings.Add(agents);
		}
		return listings;
	}

	// Interact by the shopkeeper shows its name and its buttons; Borrow Money closes them and puts its loan in the player's money.
	// The loan is owed with its interest: the debt shows it, Pay Back Debt costs it, and the $100 borrowed are not enough.
	[Fact]
	public void InteractWithNpcShowsButtonsAndBorrowMoneyPays()
	{
		GameRun run = GameRun.Start(Floor1 + ToShopkeeper + "screen\nclick ObjectButton2\nframes 30\nscreen\npress InteractK\nframes 10\nscreen\nclick ObjectButton2\nframes 30\nscreen\nquit\n");
		Assert.Equal("E_Shopkeeper", run.Shown("ObjectNameDisplay", "Text", 0));
		Assert.Equal("E_BuyItem", run.Shown("ObjectButton1", "Text", 0));
		Assert.Equal("E_BorrowMoney", run.Shown("ObjectButton2", "Text", 0));
		Assert.Equal("0", run.Shown("MoneySlot", "MoneyText", 0));
		// Screens[0] is before Borrow Money, [1] after it, [2] after Interact again, and [3] after
		// Pay Back Debt.
		Assert.DoesNotContain("ObjectButton1", run.Screens[1]);
		Assert.Equal("100", run.Shown("MoneySlot", "MoneyText", 1));
		// The $100 borrowed shows as $125 owed.
		Assert.EndsWith("<color=white>$125</color>", run.Shown("StatusEffectDisplay", "StatusEffectDisplayPiece(Clone)", 1));
		Assert.Equal("E_PayBackDebt - $125", run.Shown("ObjectButton2", "Text", 2));
		Assert.Equal("E_NeedCash", run.Shown("TalkText(Clone)", "Text", 3));
		// The failed payback leaves the money at 100.
		Assert.Equal("100", run.Shown("MoneySlot", "MoneyText", 3));
	}

	// With the borrowed money, Buy Item opens the shopkeeper's stock with prices; a slot clicked is bought: its price is paid and
	// the shopkeeper says so.
	[Fact]
	public void ShopkeeperSellsAnItemForItsPrice()
	{
		GameRun run = GameRun.Start(Floor1 + ToShopkeeper + "click ObjectButton2\nframes 30\npress InteractK\nframes 10\nclick ObjectButton1\nframes 10\nscreen\n"
			+ "press Mouse0\nclick NPCSlot (2)\nframes 10\nscreen\nquit\n");
		// The slot shows its price as "$N". TrimStart drops the sign so it parses as an int.
		int price = int.Parse(run.Shown("NPCSlot (2)", "ToolbarSlotNum", 0).TrimStart('$'));
		Assert.True(price > 0);
		Assert.Equal((100 - price).ToString(), run.Shown("MoneySlot", "MoneyText", 1));
		Assert.Equal("E_Bought", run.Shown("TalkText(Clone)", "Text", 1));
	}

	// The NPCs' brains give them their default goals: the shopkeeper guards its place, the wanderers walk about the floor.
	[Fact]
	public void NpcsTakeTheirDefaultGoalsAndWander()
	{
		GameRun run = GameRun.Start(Floor1 + "agents\nframes 600\nagents\nquit\n");
		List<Dictionary<string, Vector2>> listings = Listings(run);
		Assert.Matches(@"Agent Shopkeeper \(\d+\) .* goal Guard", run.Output);
		Assert.Contains(" goal WanderFar", run.Output);
		// An NPC missing from the second listing throws here. Moving more than 1 unit in 600
		// frames counts as wandering.
		int moved = listings[0].Keys.Count(name => Vector2.Distance(listings[0][name], listings[1][name]) > 1f);
		Assert.True(moved >= 2, "NPCs that moved: " + moved);
	}

	// The player's gang is aligned with it, the rival gang hates it, others are neutral (on seed 0's floor, whose rival gang
	// member gives no quest, which would keep it from hating).
	[Fact]
	public void RelationshipsFollowGangs()
	{
		GameRun run = GameRun.Start(Floor1 + "agents\nquit\n", seed: 0);
		// Index 1 is the first listing. Its lines are searched one by one.
		string[] agents = run.Output.Split("> agents\n")[1].Split('\n');
		Assert.Contains(agents, l => l.StartsWith("Agent Gangbanger (") && l.Contains(" rel Aligned "));
		Assert.Contains(agents, l => l.StartsWith("Agent GangbangerB (") && l.Contains(" rel Hateful "));
		Assert.Contains(agents, l => l.StartsWith("Agent Shopkeeper (") && l.Contains(" rel Neutral "));
	}
}
