using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PartyJobTests
{
	// A new game's Home Base, its elevator's character select: the character of slot SLOT starts the run on floor 1.
	private static string Floor1(string slot) => "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 85\nrelease MoveUpK\n"
		+ "press InteractK\nframes 10\npress Mouse0\nclick CharacterSelectSlot (" + slot + ")\nframes 2\npress Mouse0\nclick CharacterSelectSlot (" + slot + ")\nframes 120\n";

	/// <summary>
	/// N times: hold KEY for FRAMES frames, release, press Interact and wait one frame. The short
	/// steps let the approach end where Interact first takes hold. With 4 frames and 30 steps that
	/// is at most 120 held frames.
	/// </summary>
	private static string Steps(string key, int frames, int n) => string.Concat(Enumerable.Repeat("hold " + key + "\nframes " + frames + "\nrelease " + key + "\npress InteractK\nframes 1\n", n));

	// Down to the passage south of the start, west under the shopkeeper of the shop west of it and up into the shop, pressing Interact
	// after each step until the interaction holds the player; Borrow Money.
	private static readonly string BorrowFromShopkeeper = StoryJobTests.Walk("Down 30 Left 150") + Steps("MoveUpK", 4, 30) + "frames 10\nclick ObjectButton2\nframes 30\n";

	// A new game goes to the tutorial; its intro read through, the player stands north-west of the hobo, the cop south-west of it.
	private static readonly string Tutorial = "frames 60\nclick DoneButtonGraphics\nframes 5\nclick YesButton\nframes 450\n" + string.Concat(Enumerable.Repeat("press InteractK\nframes 30\n", 11))
		+ "frames 500\n" + string.Concat(Enumerable.Repeat("press InteractK\nframes 30\n", 3));

	// The Nth agents listing: the line of the first agent whose line starts with START and holds PART.
	private static string Agent(GameRun run, int n, string start, string part = "") => run.Output.Split("> agents\n")[n + 1].Split('\n').First(l => l.StartsWith("Agent " + start) && l.Contains(part));

	private static Vector2 At(string line)
	{
		Match m = Regex.Match(line, @" at (\S+) (\S+) ");
		// Both numbers are parsed with the invariant culture, so a machine whose locale uses a
		// decimal comma reads them the same way.
		return new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
	}

	// The player punches the hobo in sight of the cop: the enforcer is alerted, turns hateful to the player and, hearing the punches, battles him.
	[Fact]
	public void HittingAnNpcBeforeACopTurnsTheCopHateful()
	{
		GameRun run = GameRun.Start(Tutorial + "hold MoveDownK\nframes 30\nrelease MoveDownK\nhold MoveRightK\nframes 8\nrelease MoveRightK\nagents\nmouse 1400 540\n"
			+ "press AttackK\nframes 20\npress AttackK\nframes 120\nagents\nquit\n");
		Assert.Contains(" rel Neutral ", Agent(run, 0, "Cop ("));
		Assert.EndsWith(" rel Hateful goal Battle", Agent(run, 1, "Cop ("));
		Assert.Contains("SETRELHATE: Cop (", run.Output);
		// Compares the Hobo's health between the two listings: a change shows the punches landed.
		Assert.NotEqual(Agent(run, 0, "Hobo (").Split(" health ")[1].Split(' ')[0], Agent(run, 1, "Hobo (").Split(" health ")[1].Split(' ')[0]);
	}

	// On floor 1 the Hobo (slot 2.6) borrows money from the shopkeeper and walks out of the shop, west and north between the houses,
	// where the gangbanger (GangbangerB) north of them starts wandering, back south and east along the passage to where it stops: Hire As
	// Protection hires it for its price; it joins the player and follows where the player goes.
	[Fact]
	public void HiredGangbangerJoinsAndFollowsThePlayer()
	{
		GameRun run = GameRun.Start(Floor1("2.6") + BorrowFromShopkeeper + StoryJobTests.Walk("Down 55 Left 70 Up 190 Down 190 Right 120") + "frames 150\n" + Steps("MoveRightK", 4, 20)
			+ "frames 10\nscreen\nclick ObjectButton1\nframes 30\nagents\n" + StoryJobTests.Walk("Left 150") + "frames 180\nagents\nscreen\nquit\n");
		Assert.Equal("E_HireAsProtection - $40", run.Shown("ObjectButton1", "Text", 0));
		Assert.Equal("100", run.Shown("MoneySlot", "MoneyText", 0));
		// 100 less the $40 price leaves 60.
		Assert.Equal("60", run.Shown("MoneySlot", "MoneyText", 1));
		// Several GangbangerB lines can appear, and " rel Aligned " picks the hired one.
		string hired0 = Agent(run, 0, "GangbangerB (", " rel Aligned "), hired1 = Agent(run, 1, "GangbangerB (", " rel Aligned ");
		Assert.EndsWith(" goal Follow", hired1);
		Vector2 npc0 = At(hired0), npc1 = At(hired1), player1 = At(Agent(run, 1, "Player1"));
		// It moved over 5 units between the listings and ended within 2 of the player.
		Assert.True(Vector2.Distance(npc0, npc1) > 5f && Vector2.Distance(npc1, player1) < 2f, npc0 + " -> " + npc1 + ", player " + player1);
	}

	// The Hobo borrows the shopkeeper's money (in debt, $125 owed) and goes up the exit's elevator (west, north between the houses
	// and west to the north-west corner); on floor 2 the debt shows its next step and sum, and up floor 2's elevator (east, north and east
	// to the north-east corner), on floor 3 its last.
	[Fact]
	public void DebtStepsOnEachFloor()
	{
		// Takes an elevator up and waits out the load. The screen after each arrival makes screens
		// 1 and 2 floors 2 and 3, and screen 0 is the one right after borrowing.
		string up = "press InteractK\nframes 10\nclick ObjectButton1\nframes 60\npress UISubmit\nframes 200\nscreen\n";
		GameRun run = GameRun.Start(Floor1("2.6") + BorrowFromShopkeeper + "screen\n" + StoryJobTests.Walk("Down 55 Left 70 Up 400 Left 95 Up 20") + up
			+ StoryJobTests.Walk("Right 250 Up 370 Right 72 Up 20") + up + "quit\n");
		Assert.Equal("<color=magenta>E_InDebt </color><color=white></color> <color=white>$125</color>", run.Shown("StatusEffectDisplay", "StatusEffectDisplayPiece(Clone)", 0));
		Assert.Equal("<color=magenta>E_InDebt2 </color><color=white></color> <color=white>$150</color>", run.Shown("StatusEffectDisplay", "StatusEffectDisplayPiece(Clone)", 1));
		// Each floor raises the sum by $25: 125, 150, 175.
		Assert.Equal("<color=magenta>E_InDebt3 </color><color=white></color> <color=white>$175</color>", run.Shown("StatusEffectDisplay", "StatusEffectDisplayPiece(Clone)", 2));
	}

	// With the borrowed money, out of the shop and east by the start: the capsule machine there offers a capsule for its price;
	// bought, its price leaves the money.
	[Fact]
	public void CapsuleMachineSellsACapsule()
	{
		GameRun run = GameRun.Start(Floor1("2.2") + BorrowFromShopkeeper + StoryJobTests.Walk("Down 50 Right 100") + Steps("MoveRightK", 3, 20)
			+ "frames 10\nscreen\nclick ObjectButton1\nframes 30\nscreen\nquit\n");
		Assert.Equal("E_CapsuleMachine", run.Shown("ObjectNameDisplay", "Text", 0));
		Assert.Equal("E_SpawnCapsuleItem - $50", run.Shown("ObjectButton1", "Text", 0));
		Assert.Equal("100", run.Shown("MoneySlot", "MoneyText", 0));
		// 100 less the $50 price leaves 50.
		Assert.Equal("50", run.Shown("MoneySlot", "MoneyText", 1));
		// Once the capsule is bought, its offer is gone from the screen.
		Assert.DoesNotContain("ObjectButton1", run.Screens[1]);
		Assert.DoesNotContain("Exception", run.Output);
	}
}
