using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PartyJobTests
{
	// A new game's Home Base, its elevator's character select: the Gangbanger (slot 2.2) starts the run on floor 1.
	private const string Floor1 = "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 85\nrelease MoveUpK\n"
		+ "press InteractK\nframes 10\npress Mouse0\nclick CharacterSelectSlot (2.2)\nframes 2\npress Mouse0\nclick CharacterSelectSlot (2.2)\nframes 120\n";

	// Up to the shopkeeper north of the start, pressing Interact after each step until the interaction holds the player; Borrow Money.
	private static readonly string BorrowFromShopkeeper = "hold MoveUpK\nframes 150\nrelease MoveUpK\n"
		+ string.Concat(Enumerable.Repeat("hold MoveUpK\nframes 4\nrelease MoveUpK\npress InteractK\nframes 1\n", 30)) + "frames 10\nclick ObjectButton2\nframes 30\n";

	// A new game goes to the tutorial; its intro read through, the player stands west of the hobo, the cop north-east of it.
	private static readonly string Tutorial = "frames 60\nclick DoneButtonGraphics\nframes 5\nclick YesButton\nframes 450\n" + string.Concat(Enumerable.Repeat("press InteractK\nframes 30\n", 11))
		+ "frames 500\n" + string.Concat(Enumerable.Repeat("press InteractK\nframes 30\n", 3));

	// The Nth agents listing: the line of the agent whose name starts with NAME, and its position.
	private static string Agent(GameRun run, int n, string name) => run.Output.Split("> agents\n")[n + 1].Split('\n').First(l => l.StartsWith("Agent " + name));

	private static Vector2 At(string line)
	{
		Match m = Regex.Match(line, @" at (\S+) (\S+) ");
		return new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
	}

	// Job 27: the player punches the hobo in sight of the cop: the enforcer is alerted and turns hateful to the player.
	[Fact]
	public void HittingAnNpcBeforeACopTurnsTheCopHateful()
	{
		GameRun run = GameRun.Start(Tutorial + "hold MoveRightK\nframes 30\nrelease MoveRightK\nagents\nmouse 1400 520\npress AttackK\nframes 20\npress AttackK\nframes 120\nagents\nquit\n");
		Assert.Contains(" rel Neutral ", Agent(run, 0, "Cop ("));
		Assert.Contains(" rel Hateful ", Agent(run, 1, "Cop ("));
		Assert.Contains("SETRELHATE: Cop (", run.Output);
		Assert.NotEqual(Agent(run, 0, "Hobo (").Split(" health ")[1].Split(' ')[0], Agent(run, 1, "Hobo (").Split(" health ")[1].Split(' ')[0]);
	}

	// Job 27: with money borrowed from the shopkeeper, Assist Me hires the hobo for its price: it joins the player and follows where the player goes.
	[Fact]
	public void HiredHoboJoinsAndFollowsThePlayer()
	{
		GameRun run = GameRun.Start(Tutorial + "hold MoveRightK\nframes 69\nrelease MoveRightK\nhold MoveDownK\nframes 60\nrelease MoveDownK\n"
			+ string.Concat(Enumerable.Repeat("hold MoveDownK\nframes 4\nrelease MoveDownK\npress InteractK\nframes 1\n", 20)) + "frames 10\nclick ObjectButton2\nframes 30\n"
			+ "hold MoveUpK\nframes 70\nrelease MoveUpK\n" + string.Concat(Enumerable.Repeat("hold MoveLeftK\nframes 3\nrelease MoveLeftK\npress InteractK\nframes 1\n", 20))
			+ "frames 10\nscreen\nclick ObjectButton1\nframes 30\nagents\nhold MoveLeftK\nframes 90\nrelease MoveLeftK\nframes 120\nagents\nscreen\nquit\n");
		Assert.Equal("E_AssistMe - $20", run.Shown("ObjectButton1", "Text", 0));
		Assert.Equal("100", run.Shown("MoneySlot", "MoneyText", 0));
		Assert.Equal("80", run.Shown("MoneySlot", "MoneyText", 1));
		Assert.Contains(" rel Aligned ", Agent(run, 0, "Hobo ("));
		Vector2 hobo0 = At(Agent(run, 0, "Hobo (")), hobo1 = At(Agent(run, 1, "Hobo (")), player1 = At(Agent(run, 1, "Player1"));
		Assert.True(Vector2.Distance(hobo0, hobo1) > 3f && Vector2.Distance(hobo1, player1) < 1.5f, hobo0 + " -> " + hobo1 + ", player " + player1);
	}

	// Job 24: the capsule machine in the shop, west of the shopkeeper, offers a capsule for its price; bought, its price leaves the borrowed money.
	[Fact]
	public void CapsuleMachineSellsACapsule()
	{
		GameRun run = GameRun.Start(Floor1 + BorrowFromShopkeeper + "hold MoveDownK\nframes 8\nrelease MoveDownK\nhold MoveLeftK\nframes 30\nrelease MoveLeftK\n"
			+ "hold MoveUpK\nframes 10\nrelease MoveUpK\nhold MoveLeftK\nframes 5\nrelease MoveLeftK\npress InteractK\nframes 10\nscreen\nclick ObjectButton1\nframes 30\nscreen\nquit\n");
		Assert.Equal("E_CapsuleMachine", run.Shown("ObjectNameDisplay", "Text", 0));
		Assert.Equal("E_SpawnCapsuleItem - $50", run.Shown("ObjectButton1", "Text", 0));
		Assert.Equal("100", run.Shown("MoneySlot", "MoneyText", 0));
		Assert.Equal("50", run.Shown("MoneySlot", "MoneyText", 1));
		Assert.DoesNotContain("ObjectButton1", run.Screens[1]);
		Assert.DoesNotContain("Exception", run.Output);
	}
}
