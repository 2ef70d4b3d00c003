using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StatusJobTests
{
	// Floor 1 as the Doctor (slot 2.1), who walks down, left below the shops and up through the door of the south-west one, round to the left
	// of its shopkeeper (which does not see him), aims at it and presses the special ability key.
	private static readonly string DoctorWalk = StoryJobTests.Walk("Down 40 Left 304 Up 45 Left 20 Up 25");

	/// <summary>
	/// Screen 0 and the first agents dump come before the walk; the second dump and screen 1 come
	/// after the ability.
	/// </summary>
	private static readonly string DoctorChloroformsShopkeeper = "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 78\nrelease MoveUpK\n"
		+ "press InteractK\nframes 10\nclick CharacterSelectSlot (2.1)\nframes 2\nclick CharacterSelectSlot (2.1)\nframes 199\nagents\nscreen\n"
		+ DoctorWalk + "frames 10\n"
		+ "mouse 1300 600\npress SpecialAbilityK\nframes 60\nagents\nscreen\nquit\n";

	/// <summary>
	/// Static and lazy: xUnit makes a new class instance for each test, so this keeps one game run
	/// for the Doctor's tests, started at first use.
	/// </summary>
	private static readonly System.Lazy<GameRun> Doctor = new System.Lazy<GameRun>(() => GameRun.Start(DoctorChloroformsShopkeeper));

	private static GameRun Run => Doctor.Value;

	// Floor 1 as the Hacker (slot 2.5): the special ability key shows the Laptop's target, the pointer goes over the capsule machine
	// south-west of the start and the left button clicks it.
	private static readonly System.Lazy<GameRun> Hacker = new System.Lazy<GameRun>(() => GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\n"
		+ "click StartButton\nframes 60\nhold MoveUpK\nframes 78\nrelease MoveUpK\npress InteractK\nframes 10\nclick CharacterSelectSlot (2.5)\nframes 2\n"
		+ "click CharacterSelectSlot (2.5)\nframes 200\nhold SpecialAbilityK\nframes 6\nrelease SpecialAbilityK\nframes 20\nmouse 805 463\nframes 300\nscreen\n"
		+ "press Mouse0\npress AttackK\nframes 630\nscreen\nquit\n"));

	// Floor 1 as the Shapeshifter (slot 3.1), once unlocked in the unlock file: the Doctor's walk in fewer frames (he is faster), a step to
	// the shopkeeper's side, the special ability key, and once more.
	private static readonly System.Lazy<GameRun> ShapeShifter = new System.Lazy<GameRun>(() => Unlocked("ShapeShifter", DoctorChloroformsShopkeeper.Replace("(2.1)", "(3.1)")
		.Replace(DoctorWalk, StoryJobTests.Walk("Down 40 Left 241 Up 36 Left 16 Up 20")).Replace("mouse 1300 600\npress SpecialAbilityK\nframes 60\n",
		"hold MoveRightK\nframes 22\nrelease MoveRightK\nframes 5\nhold SpecialAbilityK\nframes 6\nrelease SpecialAbilityK\nframes 60\nagents\nscreen\n"
		+ "hold SpecialAbilityK\nframes 6\nrelease SpecialAbilityK\nframes 60\n")));

	// Plays SCRIPT once the character AGENT is unlocked in the unlock file.
	private static GameRun Unlocked(string agent, string script)
	{
		// Find returns null when no such unlock is listed, and setting unlocked on it then throws.
		GameRun first = HomeBaseJobTests.Unlocks(data => data.unlocks.Find(u => u.unlockName == agent && u.unlockType == "Agent").unlocked = true);
		return GameRun.Start(script, dataDir: first.DataDir);
	}

	// The Doctor's special ability key swings his chloroform hankie: the unaware shopkeeper is knocked out and the ability's slot
	// shows its recharge count.
	[Fact]
	public void DoctorKnocksOutShopkeeperWithChloroform()
	{
		// Split index 0 is everything before the first dump, so 1 and 2 are the dumps before and
		// after.
		string before = Run.Output.Split("> agents\n")[1];
		string after = Run.Output.Split("> agents\n")[2];
		Assert.Matches(@"Agent Shopkeeper \(\d+\) at 15.36 16.00 health 33 rel Neutral", before);
		Assert.Matches(@"Agent Shopkeeper \(\d+\) at 15.36 16.00 health 0 knockedout", after);
		// No count shows while the ability is ready; 5 shows after its use.
		Assert.Null(Run.Shown("SpecialAbilitySlot", "CountText", 0));
		Assert.Equal("5", Run.Shown("SpecialAbilitySlot", "CountText", 1));
	}

	// Knocking an NPC out gives skill points: the skill bar counts them toward the next level and names why.
	[Fact]
	public void KnockOutGivesSkillPoints()
	{
		Assert.Equal("E_SkillPoints: 0/1000", Run.Shown("SkillBar", "SkillBarText", 0));
		Assert.Equal("E_SkillPoints: 10/1000", Run.Shown("SkillBar", "SkillBarText", 1));
		Assert.Equal("E_KnockOutPointsInnocent +10", Run.Shown("SkillBarDynamicText", "Text", 1));
	}

	// The Hacker's Laptop targets from afar: the clicked capsule machine is hacked over the operating bar and offers its hack.
	[Fact]
	public void HackerLaptopHacksCapsuleMachineFromAfar()
	{
		Assert.Equal("E_VerbLaptop", Hacker.Value.Shown("CursorTextHolder", "CursorText3", 0));
		// Screen 0 is taken before the click, so no object button is shown yet.
		Assert.DoesNotContain("ObjectButton1", Hacker.Value.Screens[0]);
		Assert.Equal("E_LowerCapsuleMachinePrice", Hacker.Value.Shown("ObjectButton1", "Text", 1));
	}

	// The Thief (slot 3.5) goes down and west under the shop west of the start, through its door and up to the left of its shopkeeper,
	// which faces right and does not see him; his special ability key swings the stealing glove: the first swing takes the shopkeeper's money
	// (on seed 63 since f781462 it carries no quest item), the second finds nothing more, and it stays Neutral.
	[Fact]
	public void ThiefStealsFromShopkeeperUnseen()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 78\n"
			+ "release MoveUpK\npress InteractK\nframes 10\nclick CharacterSelectSlot (3.5)\nframes 2\nclick CharacterSelectSlot (3.5)\nframes 200\n"
			+ StoryJobTests.Walk("Down 30 Left 124 Up 50") + "frames 5\nscreen\n"
			+ "mouse 1300 530\npress SpecialAbilityK\nframes 60\npress SpecialAbilityK\nframes 60\nagents\nscreen\nquit\n");
		// Screen 0 comes before the swings and screen 1 after both.
		Assert.Equal("0", run.Shown("MoneySlot", "MoneyText", 0));
		Assert.Equal("5", run.Shown("MoneySlot", "MoneyText", 1));
		Assert.Matches(@"Agent Shopkeeper \(\d+\) at 25.60 16.00 health 33 rel Neutral goal Guard", run.Output);
	}

	// The Shapeshifter takes the shopkeeper's body (its place and health; the shopkeeper leaves the floor) and on the second
	// press leaves it: the body stays behind as a dizzy shopkeeper and the Shapeshifter has its own health again.
	[Fact]
	public void ShapeShifterPossessesShopkeeperAndLeaves()
	{
		string possessed = ShapeShifter.Value.Output.Split("> agents\n")[2];
		string left = ShapeShifter.Value.Output.Split("> agents\n")[3];
		Assert.Matches(@"Agent Shopkeeper \(\d+\) at 15.36 16.00 health 33 dead", possessed);
		Assert.Matches(@"Agent Player1 at 15.\d+ 16.\d+ health 33 ", possessed);
		Assert.Matches(@"Agent Player1 at 15.\d+ 16.\d+ health 80 ", left);
		Assert.Matches(@"Agent Shopkeeper \(\d+\) at 15.\d+ 1[56].\d+ health 33 rel \w+ goal DoNothing", left);
		Assert.DoesNotContain("Error in LateUpdate", ShapeShifter.Value.Output);
	}

	// The Slavemaster (slot 3.3), on the Doctor's walk and a step to the right just past the shopkeeper, holds the special ability
	// key: the enslaving bar runs its 3.5 s and the shopkeeper is his, submissive and following him.
	[Fact]
	public void SlavemasterEnslavesShopkeeper()
	{
		// The screen 30 frames after the key falls inside the 3.5 s bar; the 300 frames after it
		// let the bar finish before the last dump.
		GameRun run = Unlocked("Slavemaster", DoctorChloroformsShopkeeper.Replace("(2.1)", "(3.3)").Replace("mouse 1300 600\npress SpecialAbilityK\nframes 60\n",
			"hold MoveRightK\nframes 34\nrelease MoveRightK\nframes 5\nhold SpecialAbilityK\nframes 6\nrelease SpecialAbilityK\nframes 30\nscreen\nframes 300\n"));
		Assert.Equal("E_Enslaving", run.Shown("OperatingBar(Clone)", "Text", 1));
		Assert.Matches(@"Agent Shopkeeper \(\d+\) at [\d.]+ [\d.]+ health 33 rel Submissive goal Follow", run.Output.Split("> agents\n")[2]);
	}

	// On seed 3, with the challenge setter's Everyone Hates You and Infinite Ammo, the Soldier's machine gun kills seven NPCs that
	// hate him (150 points each), one from the start and six once he is up, and he goes up to the exit north-east: level 2.
	// At the exit, Go Up and Submit open the trait menu, and the first trait clicked is his. With Twitch's votes on, the menu ignores his click
	// and at the vote's end (30 s), with no votes, gives a trait picked at random. Floor 2 retrieves his status effects and traits into the
	// started displays.
	[Fact]
	public void LevelUpGivesTheChosenTraitOrTwitchVotesOne()
	{
		string twitch = "click SettingsButton\nframes 5\nclick TwitchButton\nframes 5\nclick TwitchOnButton\nframes 5\nclick DoneButtonTwitch\nframes 5\nclick DoneButtonSettings\nframes 5\n";
		// A short move language: "W n" waits n frames, "Dir n" holds that key n frames then waits
		// 10, "x y" sets the pointer and waits 3, and "fire" becomes three attacks 8 frames apart.
		// Directions are replaced before the pointer pairs, and "fire" is lowercase, so the
		// direction pattern skips it.
		string walk = Regex.Replace(Regex.Replace(Regex.Replace("1040 502 1036 501 1031 501 fire Up 179 Up 4 972 917 984 916 996 916 fire 1147 547 1135 544 1127 542 fire "
			+ "1079 551 1073 554 1059 550 fire 1000 715 1005 706 1008 695 fire 1037 773 1042 764 1045 755 fire 1210 745 1209 742 1207 741 fire 1391 896 1390 894 1387 890 fire "
			+ "1353 1026 1348 1021 1344 1018 fire 953 813 953 803 955 792 fire 347 646 357 655 366 665 fire 449 747 456 758 458 770 fire Up 164 Right 13 ", @"W(\d+) ", "frames $1\n"),
			@"([A-Z][a-z]+) (\d+) ", "hold Move$1K\nframes $2\nrelease Move$1K\nframes 10\n"), @"(-?\d+ -?\d+) ", "mouse $1\nframes 3\n").Replace("fire ", string.Concat(Enumerable.Repeat("press AttackK\nframes 8\n", 3)));
		string script = "frames 60\n" + twitch + "click StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveDownK\nframes 21\nrelease MoveDownK\n"
			+ "hold MoveLeftK\nframes 27\nrelease MoveLeftK\nframes 5\npress InteractK\nframes 60\nclick ScrollingMenuButton(Clone)#6\nframes 5\nclick ScrollingMenuButton(Clone)#10\n"
			+ "frames 5\npress UICancel\nframes 5\nhold MoveRightK\nframes 26\nrelease MoveRightK\nhold MoveUpK\nframes 101\nrelease MoveUpK\nframes 5\npress InteractK\nframes 10\n"
			+ "click CharacterSelectSlot (3.4)\nframes 2\nclick CharacterSelectSlot (3.4)\nframes 199\npress SelectNextK\nframes 10\n" + walk + "press InteractK\nframes 5\n"
			+ "click ObjectButton1\nframes 60\npress UISubmit\nframes 60\nscreen\nclick ScrollingMenuButton(Clone)\nframes 10\nscreen\nframes 1800\nscreen\nframes 200\nscreen\nquit\n";
		// The run without Twitch replaces the Twitch clicks by their 25 frames (five waits of 5),
		// so the timing after them stays the same, and it drops the 1800-frame wait for the vote's
		// end. Both runs start in parallel; AsOrdered keeps runs[0] the one without Twitch.
		GameRun[] runs = new[] { script.Replace(twitch, "frames 25\n").Replace("frames 1800\nscreen\n", ""), script }.AsParallel().AsOrdered()
			.Select(s => GameRun.Start(s, 9000, seed: 3)).ToArray();
		Assert.All(runs, run => Assert.Equal("E_TraitSelection", run.Shown("ScrollingMenu", "ScrollingMenuTitle", 0)));
		Assert.Equal("E_Backstabber", runs[0].Shown("ScrollingMenuButton(Clone)", "Text", 0));
		Assert.Equal("<color=cyan>E_Backstabber</color>", runs[0].Shown("TraitDisplay", "StatusEffectDisplayPiece(Clone)"));
		Assert.Contains("RetrievedAllData: Player1 (Agent)", runs[0].Output);
		Assert.DoesNotContain("FAILED RETRIEVESTATUSEFFECTS", runs[0].Output);
		// Rank #1 with 0 votes.
		Assert.Equal("E_Backstabber <color=yellow>#1</color> <color=cyan>(0)</color>", runs[1].Shown("ScrollingMenuButton(Clone)", "Text", 0));
		// Screen 1, after the click, still shows the trait menu: the click was ignored.
		Assert.Equal("E_TraitSelection", runs[1].Shown("ScrollingMenu", "ScrollingMenuTitle", 1));
		Assert.Equal("<color=cyan>E_ScareEnemiesEasier</color>", runs[1].Shown("TraitDisplay", "StatusEffectDisplayPiece(Clone)"));
	}
}
