using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ObjectJobTests
{
	private const string NewGame = "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\n";
	// The Home Base's challenge setter (its menu shown), the "level feelings every level" mutator chosen, and on to the elevator's character select.
	private const string LevelFeelingsEveryLevelToElevator = "hold MoveDownK\nframes 21\nrelease MoveDownK\nhold MoveLeftK\nframes 27\nrelease MoveLeftK\nframes 5\npress InteractK\nframes 60\nscreen\n"
		+ "click ScrollingMenuButton(Clone)#13\nframes 5\npress UICancel\nframes 5\nhold MoveRightK\nframes 26\nrelease MoveRightK\nhold MoveUpK\nframes 101\nrelease MoveUpK\nframes 5\npress InteractK\nframes 10\n";
	// From the start point: up to the ATM's row, left to stand before it, facing it.
	private const string ToAtm = "hold MoveUpK\nframes 21\nrelease MoveUpK\nhold MoveLeftK\nframes 46\nrelease MoveLeftK\nframes 5\n";

	// The texts of the active buttons whose name matches NAME, in order.
	private static string[] ButtonTexts(string screen, string name = "ObjectButton\\d")
	{
		List<string> texts = new List<string>();
		// A button line counts only when its Text line follows it. The default name matches
		// ObjectButton and one digit.
		foreach (Match m in Regex.Matches(screen, name + " \\[button\\]\n\\s+Text: \"([^\"]*)\""))
		{
			texts.Add(m.Groups[1].Value);
		}
		return texts.ToArray();
	}

	// The Home Base ATM, interacted with, shows its name and buttons (store an item; for the Hobo quest, put $50 toward a
	// home); "Store Item" closes the buttons, opens the inventory to choose the item and the ATM says its instruction; Escape closes the
	// inventory and the player walks on.
	[Fact]
	public void AtmShowsItsButtonsAndStoreItemOpensTheInventory()
	{
		GameRun run = GameRun.Start(NewGame + ToAtm + "press InteractK\nframes 20\nscreen\nclick ObjectButton1\nframes 20\nscreen\n"
			+ "press Escape\nframes 20\nscreen\npos Player1\nhold MoveRightK\nframes 30\nrelease MoveRightK\npos Player1\nquit\n");
		Assert.EndsWith("ATMMachine", run.Shown("ObjectNameDisplay", "Text", 0));
		string[] buttons = ButtonTexts(run.Screens[0]);
		Assert.Equal(2, buttons.Length);
		Assert.EndsWith("StoreItem", buttons[0]);
		Assert.Matches("PutMoneyTowardHome - \\$50$", buttons[1]);
		// The inventory is still closed before Store Item is clicked.
		Assert.DoesNotContain("InvSlot (1.1) [button]", run.Screens[0]);
		Assert.Empty(ButtonTexts(run.Screens[1]));
		Assert.Contains("InvSlot (1.1) [button]", run.Screens[1]);
		Assert.Contains("TalkText(Clone)", run.Screens[1]);
		Assert.DoesNotContain("InvSlot (1.1) [button]", run.Screens[2]);
		Assert.True(run.Positions("Player1")[1].X > run.Positions("Player1")[0].X + 1, run.Output);
	}

	// A mine stepped on counts down over the player and explodes, knocking the player away (in the Home Base it does no harm).
	[Fact]
	public void MineCountsDownAndItsExplosionKnocksThePlayerBack()
	{
		GameRun run = GameRun.Start(NewGame + "hold MoveUpK\nframes 21\nrelease MoveUpK\nhold MoveRightK\nframes 52\nrelease MoveRightK\npos Player1\n"
			+ "frames 40\nscreen\nframes 200\npos Player1\nagents\nquit\n");
		List<System.Numerics.Vector2> player = run.Positions("Player1");
		Assert.Equal("3", run.Shown("StatusText(Clone)", "Text", 0));
		Assert.True(System.Numerics.Vector2.Distance(player[0], player[1]) > 1f, "knocked back: " + player[0] + " -> " + player[1]);
		// Knocked back but still at 100, because in the Home Base the explosion does no harm.
		Assert.Matches("Agent Player1 at \\S+ \\S+ health 100 ", run.Output);
	}

	// Seed 8's floor 1 holds what the game's tables draw for its street (a vending machine's pawn shop machine, a fountain,
	// a chest for the important object), a mine and a floor switch with the trap it placed; walked onto (east of the start), the mine counts
	// down over the player and its explosion hurts him; then, up and west past the buildings to the north-west, the switch stepped on fires
	// the dart trap south of it, whose dart gives him this floor's effect, poisoned.
	[Fact]
	public void FloorHoldsDrawnObjectsAndAMineThatHurtsThePlayer()
	{
		GameRun run = GameRun.Start(FloorJobTests.FloorOne + "pos PawnShopMachine*\npos Fountain*\npos ChestBasic*\npos SwitchFloor*\npos DartTrap*\n"
			+ StoryJobTests.Walk("Down 10 Right 150") + "frames 40\nscreen\nframes 600\nagents\n"
			+ StoryJobTests.Walk("Up 200 Left 120 Up 100 Left 12 Up 90") + "frames 60\nscreen\nquit\n", seed: 8);
		Assert.Matches(@"(?m)^PawnShopMachine \(\d+\) at ", run.Output);
		Assert.Matches(@"(?m)^Fountain \(\d+\) at ", run.Output);
		Assert.Matches(@"(?m)^ChestBasic \(\d+\) at ", run.Output);
		Assert.Matches(@"(?m)^SwitchFloor \(\d+\) at ", run.Output);
		// The exact position holds only for seed 8's floor, since the trap is placed by that
		// floor's draw.
		Assert.Matches(@"(?m)^DartTrap \(\d+\) at 17.28 28.32$", run.Output);
		Assert.Equal("3", run.Shown("StatusText(Clone)", "Text", 0));
		Assert.Matches(@"Agent Player1 at \S+ \S+ health 70 ", run.Output);
		// Dump 0 comes after the mine and dump 1 after the switch, so the poison must come from
		// the dart.
		Assert.DoesNotContain("E_Poisoned", run.Screens[0]);
		Assert.Matches("StatusEffectDisplayPiece\\(Clone\\): \"<color=magenta>E_Poisoned ", run.Screens[1]);
	}

	// The "level feelings every level" mutator chosen at the Home Base's challenge setter gives floor 1 (by the elevator and
	// the character select) a level feeling: after the floor's start, its banner shows, then the feeling starts. Seed 8 draws a riot,
	// which reads the player: its rioters come, hating everyone, with no error.
	[Fact]
	public void MutatorGivesFloorOneALevelFeelingWithItsBanner()
	{
		string pickHobo = "click CharacterSelectSlot (2.6)\nframes 30\n";
		GameRun run = GameRun.Start(NewGame + LevelFeelingsEveryLevelToElevator
			+ pickHobo + "frames 300\nscreen\nframes 300\nagents\nquit\n", seed: 8);
		// "#13" clicked the thirteenth such button, which is index 12 here.
		Assert.EndsWith("LevelFeelingsEveryLevel", ButtonTexts(run.Screens[0], "ScrollingMenuButton\\(Clone\\)")[12]);
		// The fallback to empty makes a missing banner fail the check below with the dump as its
		// message, not with a null error.
		Match banner = Regex.Match(run.Shown("QuestNotificationTextHolder", "QuestNotificationText", 1) ?? string.Empty, "LevelFeeling(\\w+)1$");
		Assert.True(banner.Success, "banner: " + run.Screens[1]);
		Assert.Equal("Riot", banner.Groups[1].Value);
		Assert.Contains("\nRiot\n", run.Output);
		Assert.DoesNotContain("Error in StartLevelFeelings", run.Output);
		// More than 30 hate relations show the rioters turned on everyone, not on one side.
		Assert.True(Regex.Matches(run.Output, "rel Hateful").Count > 30, run.Output);
	}

	// On seed 63 floor 1's switch (north-west, by the exit) has a trap door on each side; the player walks west along their row,
	// over the east one (shut), onto the switch, which opens them, and on into the west one, falls through it (hurt, back on his feet
	// nearby, the doors shut again).
	[Fact]
	public void PlayerFallsThroughAnOpenTrapDoor()
	{
		GameRun run = GameRun.Start(FloorJobTests.FloorOne + StoryJobTests.Walk("Left 80 Up 382 Left 290") + "frames 300\nagents\npos HoleNetwork(Clone)\nquit\n");
		Assert.Contains("AgentFell: Player1 (Agent) - 100", run.Output);
		Assert.Matches("Agent Player1 at \\S+ \\S+ health 70 ", run.Output);
		// The hole object is gone again once the doors have shut.
		Assert.Contains("no active object named HoleNetwork(Clone)", run.Output);
	}

	// Seed 15 draws Harm At Intervals for the Soldier's floor 1: its clock counts down from 0:20 and, run out, the blast hurts
	// the player standing outdoors (100 to 80) and the clock starts again.
	[Fact]
	public void HarmAtIntervalsClockCountsDownAndHurts()
	{
		GameRun run = GameRun.Start(NewGame + LevelFeelingsEveryLevelToElevator
			+ "click CharacterSelectSlot (3.4)\nframes 30\nclick CharacterSelectSlot (3.4)\nframes 1200\nscreen\nagents\nframes 600\nscreen\nagents\nquit\n", seed: 15);
		Assert.Contains("\nHarmAtIntervals\n", run.Output);
		// Dump 0 is the challenge setter's menu. From 0:07 the clock runs out and restarts from
		// 0:20, so 0:17 lies one restart later: 7 s plus 3 s is 10 s between readings.
		Assert.Equal("0:07", run.Shown("Clock", "ClockText", 1));
		Assert.Equal("0:17", run.Shown("Clock", "ClockText", 2));
		// The singleline group lets health 80 be matched on any later line, so the order 100 then
		// 80 is what is checked.
		Assert.Matches(@"Agent Player1 at \S+ \S+ health 100 (?s:.*)Agent Player1 at \S+ \S+ health 80 ", run.Output);
	}

	// Seed 17 draws War Zone for the Soldier's floor 1: a wave of soldiers and cannibals comes, the cannibals out of the
	// floor's manholes, and more waves after it (3+1+1+1 cannibals by frame 1300 of 1400), with no exception. Seed 11 draws Zombies: they
	// stand on the floor (its tiles are centred from 10.24 to 40.32), and the player, walked up (215 frames), is hit by
	// them once, their fight with the gang over, they turn on him (1200 frames on: hurt, a zombie beside him); no zombie lacks its weapon.
	[Fact]
	public void WarZoneAndZombiesFloorsPlayOnTheFloor()
	{
		string soldier = NewGame + LevelFeelingsEveryLevelToElevator + "click CharacterSelectSlot (3.4)\nframes 30\nclick CharacterSelectSlot (3.4)\nframes 300\n";
		GameRun war = GameRun.Start(soldier + "pos Manhole*\nframes 120\nagents\nframes 1400\nquit\n", seed: 17);
		Assert.Contains("\nWarZone\n", war.Output);
		Assert.True(Regex.Matches(war.Output, "SETRELHATE: Cannibal").Count >= 6, war.Output);
		MatchCollection manholes = Regex.Matches(war.Output, @"(?m)^Manhole \(\d+\) at (\S+) (\S+)$");
		MatchCollection cannibals = Regex.Matches(war.Output, @"Agent Cannibal \(\d+\) at (\S+) (\S+) ");
		// The agents dump at frame 120 holds exactly the first wave's three cannibals, each within
		// 0.7 of a manhole.
		Assert.Equal(3, cannibals.Count);
		foreach (Match c in cannibals)
		{
			Assert.Contains(manholes, m => Vector2.Distance(At(m), At(c)) < 0.7f);
		}
		Assert.DoesNotContain("Exception", war.Output);
		GameRun zombies = GameRun.Start(soldier + "agents\nhold MoveUpK\nframes 215\nrelease MoveUpK\nframes 1200\nagents\nquit\n", seed: 11);
		Assert.Contains("\nZombies\n", zombies.Output);
		MatchCollection standing = Regex.Matches(zombies.Output, @"Agent Zombie \(\d+\) at (\S+) (\S+) health [1-9]");
		Assert.True(standing.Count > 40, zombies.Output);
		foreach (Match z in standing)
		{
			Vector2 at = At(z);
			// OnTheFloor's bounds run from the first tile centre, 10.24, to one 0.64 step past the
			// last, 40.32 + 0.64 = 40.96.
			Assert.True(OnTheFloor(at), z.Value);
		}
		Match player = Regex.Matches(zombies.Output, @"Agent Player1 at (\S+) (\S+) health (\d+) ")[1];
		Assert.True(int.Parse(player.Groups[3].Value) < 100, player.Value);
		// Only zombies logged after that player line count, so the zombie beside him comes from
		// the same later dump.
		Assert.Contains(standing, z => z.Index > player.Index && Vector2.Distance(At(z), At(player)) < 1.5f);
		Assert.DoesNotContain("Error finding weapon", zombies.Output);
	}

	// Seed 3 draws Killer for the Soldier's floor 1: the robot, its weapon found, starts on the floor away from the
	// player, comes across it and hits him standing still. Seed 91 draws it for the Hobo's floor: it comes round the capsule machine
	// (34.56 28.80) in its way and hurts him.
	[Fact]
	public void KillerRobotFollowsAndHitsThePlayer()
	{
		GameRun run = GameRun.Start(NewGame + LevelFeelingsEveryLevelToElevator
			+ "click CharacterSelectSlot (3.4)\nframes 30\nclick CharacterSelectSlot (3.4)\nframes 300\npos Robot*\npos Player1\nframes 1200\nagents\nquit\n", seed: 3);
		Assert.Contains("\nKiller\n", run.Output);
		Vector2 robot = At(Regex.Match(run.Output, @"(?m)^Robot \(\d+\) at (\S+) (\S+)$"));
		Assert.True(OnTheFloor(robot), robot.ToString());
		// The position is the robot's first one logged, measured against the player's before the
		// 1200 frames.
		Assert.True(Vector2.Distance(robot, At(Regex.Match(run.Output, @"(?m)^Player1 at (\S+) (\S+)$"))) > 10f, robot.ToString());
		// Health may go below zero, so the sign is allowed.
		Match player = Regex.Match(run.Output, @"Agent Player1 at \S+ \S+ health (-?\d+) ");
		Assert.True(int.Parse(player.Groups[1].Value) < 100, player.Value);
		Assert.DoesNotContain("Error finding weapon", run.Output);
		GameRun hobo = GameRun.Start(NewGame + LevelFeelingsEveryLevelToElevator
			+ "click CharacterSelectSlot (2.6)\nframes 2130\nagents\nquit\n", seed: 91);
		Assert.Contains("\nKiller\n", hobo.Output);
		Match hurt = Regex.Match(hobo.Output, @"Agent Player1 at \S+ \S+ health (-?\d+) ");
		Assert.True(int.Parse(hurt.Groups[1].Value) < 100, hurt.Value);
	}

	// On a normal floor's tiles: its 3x3 chunks, whose tiles are centred from 10.24 to 40.32.
	private static bool OnTheFloor(Vector2 at) => at.x >= 10.24f && at.x < 40.96f && at.y >= 10.24f && at.y < 40.96f;

	/// <summary>
	/// InvariantCulture makes "17.28" parse the same on a machine whose decimal mark is a comma.
	/// </summary>
	private static Vector2 At(Match m) => new Vector2(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture));
}

// The rules of the world objects and the mutators, through the game's classes in this process: components on inactive objects
// (so no Awake runs), joined by hand as the prefab would join them.
[Collection("InProcess")]
public class ObjectRuleTests
{
	private static ATMMachine NewAtm(string bigQuest, params string[] challenges)
	{
		GameController gc = new GameController();
		gc.challenges.AddRange(challenges);
		GameObject holder = new GameObject("SessionDataBig");
		holder.SetActive(false);
		gc.sessionDataBig = holder.AddComponent<SessionDataBig>();
		// Set because DetermineButtons and the price rules read the session data, which has no
		// Awake to fill it.
		gc.sessionDataBig.curLevelEndless = 1;
		GameObject go = new GameObject("ATMMachine");
		go.SetActive(false);
		ATMMachine atm = go.AddComponent<ATMMachine>();
		atm.gc = gc;
		atm.specialInvDatabase = go.AddComponent<InvDatabase>();
		GameObject agentGo = new GameObject("Agent");
		agentGo.SetActive(false);
		Agent agent = agentGo.AddComponent<Agent>();
		agent.interactionHelper = agentGo.AddComponent<InteractionHelper>();
		agent.statusEffects = agentGo.AddComponent<StatusEffects>();
		agent.bigQuest = bigQuest;
		atm.interactingAgent = agent;
		return atm;
	}

	// ATM buttons: storing unless the Sandbox or SpeedRun mutator is on, taking back once something is stored (not in a SpeedRun),
	// putting money toward a home only on the Hobo's quest.
	[Fact]
	public void AtmButtonsFollowMutatorsStorageAndQuest()
	{
		ATMMachine atm = NewAtm("Hobo");
		atm.DetermineButtons();
		Assert.Equal(new[] { "StoreItem", "PutMoneyTowardHome" }, atm.buttons);
		atm = NewAtm("Hobo", "SpeedRun");
		atm.DetermineButtons();
		Assert.Equal(new[] { "PutMoneyTowardHome" }, atm.buttons);
		atm = NewAtm("Cop", "Sandbox");
		atm.specialInvDatabase.InvItemList.Add(new InvItem { invItemName = "Banana" });
		atm.DetermineButtons();
		// A Cop with Sandbox and a stored Banana gets only retrieval: Sandbox removes storing and
		// the quest is not the Hobo's.
		Assert.Equal(new[] { "RetrieveStoredItem" }, atm.buttons);
	}

	// Prices: HighCost raises (x1.4) and QuickGame lowers (x0.8) what is paid in real money; money put toward a home stays $50.
	[Fact]
	public void CostMutatorsChangeRealMoneyPricesOnly()
	{
		Assert.Equal(50, NewAtm("Hobo").determineMoneyCost("FundResearch"));
		// 50 × 1.4 = 70 and 50 × 0.8 = 40.
		Assert.Equal(70, NewAtm("Hobo", "HighCost").determineMoneyCost("FundResearch"));
		Assert.Equal(40, NewAtm("Hobo", "QuickGame").determineMoneyCost("FundResearch"));
		// Money toward a home ignores HighCost, which is why it stays 50.
		Assert.Equal(50, NewAtm("Hobo", "HighCost").determineMoneyCost("PutMoneyTowardHome"));
	}

	// Level feelings: the "every level" mutator gives each floor one; otherwise the floors after 2, 5, 8... have one, or in a quick
	// game those after 3, 7 and 9 (floors 4, 8 and 10, where StartLevelFeelings picks one); a NoD_ mutator takes its feeling out of the draw.
	[Fact]
	public void LevelFeelingsFollowFloorsAndMutators()
	{
		GameController gc = new GameController();
		GameController.gameController = gc;
		GameObject holder = new GameObject("SessionDataBig");
		holder.SetActive(false);
		gc.sessionDataBig = holder.AddComponent<SessionDataBig>();
		GameObject scripts = new GameObject("ScriptObject");
		scripts.SetActive(false);
		gc.loadLevel = scripts.AddComponent<LoadLevel>();
		gc.audioHandler = scripts.AddComponent<AudioHandler>();
		gc.rnd = new RandomSelection();
		gc.rnd.gc = gc;
		new GameObject("FloorCover").AddComponent<tk2dSprite>();
		LevelFeelings feelings = new GameObject("LevelFeelings").AddComponent<LevelFeelings>();
		gc.sessionDataBig.curLevel = 2;
		// curLevel is the floor just finished. 2 gives floor 3 a feeling and 3 does not, unless
		// the every-level mutator is on.
		Assert.True(feelings.DoesNextLevelHaveFeeling(false));
		gc.sessionDataBig.curLevel = 3;
		Assert.False(feelings.DoesNextLevelHaveFeeling(false));
		gc.challenges.Add("LevelFeelingsEveryLevel");
		Assert.True(feelings.DoesNextLevelHaveFeeling(false));
		gc.challenges.Clear();
		gc.challenges.Add("QuickGame");
		// In a quick game, finishing floor 3 gives floor 4 a feeling, and finishing 4 does not.
		Assert.True(feelings.DoesNextLevelHaveFeeling(false));
		gc.sessionDataBig.curLevel = 4;
		Assert.False(feelings.DoesNextLevelHaveFeeling(false));
		RandomList list = gc.rnd.CreateRandomList("LevelFeelings", "Scenarios", string.Empty);
		gc.rnd.CreateRandomElement(list, "Riot", 1);
		gc.rnd.CreateRandomElement(list, "Lockdown", 1);
		gc.challenges.Add("NoD_Riot");
		// Riot and Lockdown weigh 1 each. Without NoD_Riot, four Lockdowns in a row would come by
		// chance once in 16.
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal("Lockdown", feelings.GetLevelFeeling());
		}
	}
}
