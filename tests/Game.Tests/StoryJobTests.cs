using System;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using Xunit;

public class StoryJobTests
{
	/// <summary>
	/// Each press gets 30 frames before the next.
	/// </summary>
	private static string Presses(string action, int n) => string.Concat(Enumerable.Repeat("press " + action + "\nframes 30\n", n));

	// Held moves, "Left 100 Up 40": each direction key held for its frames.
	internal static string Walk(string moves)
	{
		string[] parts = moves.Split(' ');
		string script = string.Empty;
		// The words go in pairs, key then frames, and an odd count makes parts[i + 1] throw. "Left
		// 100 Up 40" holds MoveLeftK for 100 frames and releases it, then does the same for Up 40.
		for (int i = 0; i < parts.Length; i += 2)
		{
			script += "hold Move" + parts[i] + "K\nframes " + parts[i + 1] + "\nrelease Move" + parts[i] + "K\n";
		}
		return script;
	}

	// The first run goes from the graphics prompt into the tutorial: the intro told in the dialogue box, the logo, the resistance
	// leader's lines, then his moving lesson in the small box; walking on brings his door lesson; Interact at the door brings the chest
	// lesson, the Lockpick taken from the chest the next door's, and that door opened the leader's combustion (a "......" line, the
	// leader dead) and then the shop lesson with its money dropped by the player; the money taken, through the two doors to the shopkeeper,
	// the Hacking Tool bought for 30 brings the next lesson (use it from the inventory). Through the shop's doors to the corridor, the tool
	// (key 1) clicked on the computer hacks it: its Open Doors opens the corridor's door, and west of it the quest sheet's lesson, the sheet
	// opened the object info's, that held the wall bypasser's; picked up and used at the hall's north wall, it takes the player through it,
	// and the red door opened brings the Bouncer's cinematic; punched, he brings the bat's lesson and the bat. Hit with the bat he flees and
	// the tranquilizer gun comes; taken and selected, its dart knocks him out, and he drops his key: taken, it opens the door north, and
	// the leader walks to the lasers' room. Walked into, a laser explodes (health 20); the cheeseburger that comes, taken and eaten with
	// the quick health key, heals, and rocks come: one thrown at the other laser blows it up and brings the special ability's lesson.
	// The ability used brings the character sheet's lesson; the sheet opened, the teleport lesson and a Key in the start room. Walked
	// back there (open ground) and the Key taken, the quick teleport lesson: its key takes the player past the lasers toward the
	// generator, the tutorial's mission. Hit with the bat, the generator blows up: the mission is complete, a key closes it and the
	// leader's farewell runs in the large box, then his last line in the small one; the elevator, its stats screen and Submit end the
	// tutorial for the Home Base. Started again on the same data, the game opens on its title menu, not the tutorial.
	[Fact]
	public void FirstRunPlaysTutorialToItsEnd()
	{
		// Screens count in order. Screens 0 to 5 come before the seventeen presses, and Replace
		// gives each of those presses 40 frames and a screen (6 to 22), so the screens after them
		// are 23 onward, as the indices asserted below expect.
		GameRun run = GameRun.Start("frames 120\nclick DoneButtonGraphics\nframes 10\nclick YesButton\nframes 449\nscreen\n" + Presses("InteractK", 11)
			+ "frames 500\nscreen\n" + Presses("InteractK", 3) + "frames 60\nscreen\nhold MoveLeftK\nframes 70\nrelease MoveLeftK\nframes 60\nscreen\n"
			+ "hold MoveDownK\nframes 7\nrelease MoveDownK\nhold MoveRightK\nframes 95\nrelease MoveRightK\npress InteractK\nframes 60\nscreen\n"
			+ "hold MoveRightK\nframes 28\nrelease MoveRightK\nhold MoveUpK\nframes 70\nrelease MoveUpK\npress InteractK\nframes 30\nclick TakeAllButton\nframes 60\nscreen\n"
			+ "press InventoryK\nframes 10\nhold MoveDownK\nframes 90\nrelease MoveDownK\n" + Presses("InteractK", 17).Replace("frames 30", "frames 40\nscreen") + "frames 120\nscreen\nagents\npos Money*\n"
			+ "hold MoveLeftK\nframes 8\nrelease MoveLeftK\npress InteractK\nframes 30\nhold MoveDownK\nframes 30\nrelease MoveDownK\nhold MoveRightK\nframes 133\nrelease MoveRightK\n"
			+ "hold MoveDownK\nframes 53\nrelease MoveDownK\nhold MoveRightK\nframes 44\nrelease MoveRightK\nhold MoveDownK\nframes 58\nrelease MoveDownK\npress InteractK\nframes 20\n"
			+ "click ObjectButton1\nframes 10\npress Mouse0\nclick NPCSlot (0)\nframes 70\nscreen\n" + Walk("Right 5 Up 40 Left 60 Up 30 Left 60 Up 30 Left 40 Up 60 Left 130")
			+ "frames 30\npress Item1K\nframes 10\nmouse 1271 869\nframes 10\npress Mouse0\npress AttackK\nframes 320\nscreen\nclick ObjectButton1\nframes 60\npress Mouse1\nframes 10\n"
			+ Walk("Left 100") + "frames 60\nscreen\npress QuestsK\nframes 30\npress QuestsK\nframes 20\n" + Walk("Left 40") + "frames 60\nscreen\nhold ExtraInfo\nframes 20\nrelease ExtraInfo\n"
			+ "frames 150\nscreen\npress InteractK\nframes 30\n" + Walk("Up 200") + "press Item2K\nframes 60\npos Player1\n" + Walk("Left 84 Up 100") + "press InteractK\nframes 60\nscreen\n"
			+ Presses("InteractK", 16).Replace("frames 30", "frames 40") + "frames 30\n" + Walk("Up 41 Right 50") + "mouse 1400 540\n" + Presses("AttackK", 3) + "frames 60\npos BaseballBat*\n"
			+ Walk("Right 58 Up 5") + "press InteractK\nframes 30\nmouse 960 900\n" + Presses("AttackK", 2) + "press InteractK\nframes 10\npress SelectNextK\nframes 5\n"
			+ Walk("Down 40 Left 50 Down 50 Left 84") + "press InteractK\nframes 20\nmouse 1070 361\n" + Walk("Down 60 Down 100")
			+ "mouse 707 -224\nframes 1\npress AttackK\nframes 45\nmouse 915 -133\nframes 1\npress AttackK\nframes 605\nagents\npos Key*\n" + Walk("Down 165 Right 280 Up 8")
			+ "press InteractK\nframes 30\n" + Walk("Right 80") + "press InteractK\nframes 30\n" + Walk("Left 280 Up 230 Right 12 Up 60 Up 120 Right 149 Up 20")
			+ "press InteractK\n" + Walk("Left 6 Up 15") + "press InteractK\nframes 60\n" + Walk("Up 30") + "frames 60\npos Player1\nframes 60\n" + Walk("Right 95")
			+ "frames 10\n" + Walk("Up 40") + "frames 260\nagents\npos BaconCheeseburger*\nscreen\n" + Walk("Right 10") + "press InteractK\nframes 30\npress UseHealthK\nframes 260\n"
			+ "pos Rock*\nscreen\n" + Walk("Left 15") + "press InteractK\nframes 30\npress SelectNextK\nframes 10\n" + Walk("Right 120 Down 14")
			+ "frames 10\nmouse 960 1000\nframes 10\npress AttackK\nframes 120\nscreen\npress SpecialAbilityK\nframes 90\nscreen\npress StatsK\nframes 60\nscreen\npress StatsK\n"
			+ "frames 30\npos Key*\n" + Walk("Down 420 Right 110 Down 100") + "frames 60\nscreen\n" + Walk("Left 32") + "press InteractK\nframes 30\npress TeleportToObjective\nframes 120\n"
			+ "pos Player1\nscreen\n" + Walk("Up 20") + "frames 60\npress SelectPrevK\nframes 10\npress SelectPrevK\nframes 10\nmouse 960 760\nframes 5\n" + Presses("AttackK", 6) + "frames 700\nscreen\n"
			+ "press InteractK\nframes 60\nscreen\n" + Presses("InteractK", 5).Replace("frames 30", "frames 40") + "screen\n" + Walk("Up 85 Left 30") + "press InteractK\nframes 30\n"
			+ "screen\npress UISubmit\nframes 600\npos Unlocker*\nquit\n", 15000);
		Assert.Equal("E_NoDialog", run.Shown("DialogueBox", "TextFull", 0));
		Assert.Equal("E_NoDialog", run.Shown("DialogueBox", "Text", 1));
		Assert.Equal("E_ResistanceLeader", run.Shown("BigSlot", "Text", 1));
		Assert.Equal("E_NoDialog W, S, A, D ! E_NoDialog", run.Shown("DialogueBox2", "Text", 2));
		Assert.Equal("E_NoDialog E", run.Shown("DialogueBox2", "Text", 3));
		Assert.Equal("E_NoDialog  E_NoDialog", run.Shown("DialogueBox2", "Text", 4));
		Assert.Equal("E_NoDialog", run.Shown("DialogueBox2", "Text", 5));
		Assert.Equal("1", run.Shown("InvSlot (1.1)", "InvItemCount", 5));
		Assert.Contains(run.Screens, screen => screen.Contains("\n    Text: \"............\"\n"));
		Assert.Equal("E_NoDialog E_HackingTool E_NoDialog", run.Shown("DialogueBox2", "Text", 23));
		Assert.Matches(@"Agent ResistanceLeader \(\d+\) at \S+ \S+ health \S+ dead", run.Output);
		Assert.Matches(@"\nMoney \(\d+\) at ", run.Output);
		Assert.Equal("20", run.Shown("MoneySlot", "MoneyText", 24));
		Assert.StartsWith("E_NoDialog Tab.", run.Shown("DialogueBox2", "Text", 24));
		Assert.Equal("E_OpenDoors", run.Shown("ObjectButton1", "Text", 25));
		Assert.Equal("E_NoDialog Q", run.Shown("DialogueBox2", "Text", 26));
		Assert.Equal("E_NoDialog LeftShift", run.Shown("DialogueBox2", "Text", 27));
		Assert.Equal("E_NoDialog E_WallBypasser.  E_NoDialog", run.Shown("DialogueBox2", "Text", 28));
		// Above 50.5 only once the wall bypasser has taken the player through the north wall.
		Assert.True(run.Positions("Player1")[0].Y > 50.5f);
		Assert.Contains("\n  DialogueBox\n", run.Screens[29]);
		Assert.Matches(@"\nBaseballBat \(\d+\) at ", run.Output);
		Assert.Matches(@"Agent Bouncer \(\d+\) at \S+ \S+ health 0 knockedout", run.Output);
		Assert.Matches(@"\nKey \(\d+\) at ", run.Output);
		Assert.True(run.Positions("Player1")[1].Y > 61.2f);
		Assert.Matches(@"Agent ResistanceLeader \(\d+\) at 43\.\d+ 62\.\d+ health 33 ", run.Output);
		// The laser's explosion leaves 20 of 80.
		Assert.Equal("E_Health: 20/80", run.Shown("HealthBar", "HealthBarText", 30));
		Assert.Matches(@"\nBaconCheeseburger \(\d+\) at 48\.00 62\.00", run.Output);
		Assert.Equal("E_Health: 40/80", run.Shown("HealthBar", "HealthBarText", 31));
		Assert.Matches(@"\nRock \(\d+\) at 47\.00 62\.00", run.Output);
		Assert.Equal("E_Health: 40/80", run.Shown("HealthBar", "HealthBarText", 32));
		Assert.Contains("\n    SpecialAbilitySlot\n", run.Screens[32]);
		Assert.Contains("\n  DialogueBox2\n", run.Screens[32]);
		Assert.Equal("E_NoDialog C", run.Shown("DialogueBox2", "Text", 33));
		Assert.Equal("E_NoDialog Q.  E_NoDialog", run.Shown("DialogueBox2", "Text", 34));
		Assert.Matches(@"\nKey \(\d+\) at 55\.30 32\.80", run.Output);
		Assert.Equal("E_NoDialog T. E_NoDialog", run.Shown("DialogueBox2", "Text", 35));
		// The exact place where the quick teleport put him.
		Assert.Equal(new Vector2(47.3f, 66.2f), run.Positions("Player1")[2]);
		Assert.Equal("E_NoDialog", run.Shown("DialogueBox2", "Text", 36));
		Assert.Contains("Spawn Generator Explosion", run.Output);
		Assert.Equal("E_MissionComplete", run.Shown("QuestNotificationTextHolder", "QuestNotificationText", 37));
		Assert.Contains("\n  DialogueBox\n", run.Screens[38]);
		Assert.Contains("\n  DialogueBox2\n", run.Screens[39]);
		Assert.Contains("\n  StatsScreen\n", run.Screens[40]);
		// Searched only after the Submit, so the data clear belongs to leaving the tutorial.
		Assert.Contains("CLEAR DATA\n", run.Output.Substring(run.Output.IndexOf("> press UISubmit")));
		Assert.Matches(@"\nUnlocker \(\d+\) at ", run.Output);
		Assert.DoesNotContain("Exception", run.Output);
		GameRun again = GameRun.Start("frames 120\nclick DoneButtonGraphics\nframes 10\nclick YesButton\nframes 450\nscreen\nquit\n", dataDir: run.DataDir);
		// No Bouncer means the tutorial floor was not built again.
		Assert.DoesNotContain("Bouncer", again.Output);
		Assert.Contains("Text: \"E_StartNewGame\"", again.Screen);
	}

	// A quick start reaches the Home Base under the character select; the first click on a character shows it, the second takes
	// it: the menu closes and the player's agent is now that character (the doctor, with his health), and walks.
	[Fact]
	public void QuickStartSelectsCharacterInHomeBase()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick QuickStartButton\nclick StartButton\nframes 200\nscreen\n"
			+ "click CharacterSelectSlot (2.1)\nframes 10\nclick CharacterSelectSlot (2.1)\nframes 60\nscreen\npos Player1\nhold MoveRightK\nframes 30\nrelease MoveRightK\npos Player1\nquit\n");
		Assert.Contains("\n  CharacterSelectMenu\n", run.Screens[0]);
		Assert.DoesNotContain("CharacterSelectMenu", run.Screens[1]);
		Assert.Contains("Player Info: Player1 (Agent) - Doctor", run.Output);
		Assert.Equal("E_Health: 100/100", run.Shown("HealthBar", "HealthBarText", 1));
		// More than one unit to the right in 30 frames shows that the new agent walks.
		Assert.True(run.Positions("Player1")[1].X > run.Positions("Player1")[0].X + 1);
	}

	// An empty custom slot of the character select opens the character creation; the name typed shows in its summary; its
	// arrows change a look and a stat, a trait and an item are picked from their lists; Save, Yes write the character to
	// CloudData/Characters and go back to the select; from another empty slot, Load lists the saved character and takes its name;
	// Delete, the character and Yes delete its file.
	[Fact]
	public void CharacterCreationSavesLoadsAndDeletesCharacter()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick QuickStartButton\nclick StartButton\nframes 200\nclick CharacterSelectSlot (5.1)\nframes 30\n"
			+ "type CharacterNameField Zed\nclick MenuSelector/RightArrow\nframes 5\nscreen\nclick BodyType/RightArrow\nframes 5\nscreen\nclick MenuSelector/RightArrow\nclick Strength/RightArrow\n"
			+ "click MenuSelector/RightArrow\nclick MenuSelector/RightArrow\nframes 5\nclick ScrollingMenuButton(Clone)#2\nclick MenuSelector/RightArrow\nframes 5\nclick ScrollingMenuButton(Clone)#2\n"
			+ "click SaveCharacterButton\nframes 30\nscreen\nclick YesButton\nframes 30\nscreen\n"
			+ "click CharacterSelectSlot (5.2)\nframes 30\nclick LoadCharacterButton\nframes 30\nscreen\nclick ScrollingMenuButton(Clone)\nframes 30\nscreen\n"
			+ "click LoadCharacterButton\nframes 30\nclick DeleteCharacterButton\nclick ScrollingMenuButton(Clone)\nframes 10\nscreen\nclick DeletePrompt/YesButton\nframes 30\nquit\n");
		Assert.NotEqual(run.Shown("BodyType", "Text2", 0), run.Shown("BodyType", "Text2", 1));
		Assert.StartsWith("<color=yellow>Zed</color>", run.Shown("PointTally", "DetailsText", 0));
		Assert.Contains("\n    SavePrompt\n", run.Screens[2]);
		Assert.Contains("\n      DeletePrompt\n", run.Screens[6]);
		Assert.DoesNotContain("\n  CharacterCreation\n", run.Screens[3]);
		Assert.Equal("Zed", run.Shown("ScrollingMenuButton(Clone)", "Text", 4));
		Assert.Contains("CharacterNameField [field \"Zed\"]", run.Screens[5]);
		// The screen dump writes line breaks inside text as \n, so the pattern's \\n matches a
		// backslash followed by n.
		Assert.Matches(@"Zed</color>.*E_Strength: 2.*E_Traits -</color>\\nE_\w+.*E_StartingItems -</color>\\nE_\w+", run.Shown("LoadSelection", "DetailsText", 6));
		Assert.False(System.IO.File.Exists(run.DataFile("CloudData/Characters/Zed.dat")));
		Assert.DoesNotContain("Exception", run.Output);
	}

	// On a floor: a character created at the elevator with Endurance 4, a look, a trait and an item, saved and taken, plays floor 1
	// with its health, name, stats, trait and item, and its face is set up with no exception.
	[Fact]
	public void CreatedCharacterKeepsItselfOnFloor1()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 78\nrelease MoveUpK\npress InteractK\nframes 10\n"
			+ "click CharacterSelectSlot (5.1)\nframes 30\ntype CharacterNameField Zed\nclick MenuSelector/RightArrow\nframes 5\nclick BodyType/RightArrow\nclick MenuSelector/RightArrow\nframes 5\n"
			+ "click Endurance/RightArrow\nclick Endurance/RightArrow\nclick Endurance/RightArrow\nclick MenuSelector/RightArrow\nclick MenuSelector/RightArrow\nframes 5\nclick ScrollingMenuButton(Clone)#2\n"
			+ "click MenuSelector/RightArrow\nframes 5\nclick ScrollingMenuButton(Clone)#2\nclick SaveCharacterButton\nframes 30\nclick YesButton\nframes 30\nclick CharacterSelectSlot (5.1)\nframes 10\n"
			+ "click CharacterSelectSlot (5.1)\nframes 300\nagents\npress StatsK\nframes 10\nscreen\npress StatsK\nframes 10\npress InventoryK\nframes 10\npoint ToolbarSlot (0)\nframes 2\nscreen\nquit\n");
		Assert.Contains("Player Info: Player1 (Agent) - Custom", run.Output);
		// Endurance 4 gives 140 health here.
		Assert.Matches(@"\nAgent Player1 at \S+ \S+ health 140 ", run.Output);
		Assert.Matches(@"Zed\\n.*E_Endurance: 4/4.*E_StartingTraits - </color>\\n<color=cyan>E_Backstabber", run.Shown("CharacterSheet", "Text", 0));
		Assert.Equal("E_AmmoStealer", run.Shown("Tooltip", "TooltipText0", 1));
		Assert.DoesNotContain("Exception", run.Output);
	}

	// The position that the pos command printed for the first object whose name is NAME, or NAME and its id, in TEXT.
	private static Vector2 At(string text, string name)
	{
		// Multiline lets ^ match each line of the dump. The optional group lets both "Player1" and
		// "Money (12)" match, and groups 2 and 3 are x and y. The invariant culture reads the dot
		// as the decimal point in any locale.
		Match m = Regex.Match(text, "^" + name + @"( \(\d+\))? at (\S+) (\S+)", RegexOptions.Multiline);
		Assert.True(m.Success, name + " not found in:\n" + text);
		return new Vector2(float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture));
	}

	// Walks the player along X (or Y) to TO, holding the key for a part of the way at a time and looking where he is after each.
	private static void Walk(Func<string, string> send, bool alongX, float to)
	{
		// At most ten tries; if he has not arrived by then, it returns without failing.
		for (int i = 0; i < 10; i++)
		{
			Vector2 at = At(send("pos Player1"), "Player1");
			float way = to - (alongX ? at.X : at.Y);
			// Within 0.2 counts as arrived.
			if (Math.Abs(way) < 0.2f)
			{
				return;
			}
			string key = alongX ? (way > 0 ? "MoveRightK" : "MoveLeftK") : (way > 0 ? "MoveUpK" : "MoveDownK");
			// Ten frames per unit still to go, at least 2: 1.5 units away holds the key 15 frames.
			// The 10 frames after the release let him stop before the next reading corrects any
			// overshoot or undershoot.
			send("hold " + key + "\nframes " + Math.Max(2, (int)(Math.Abs(way) * 10)) + "\nrelease " + key + "\nframes 10");
		}
	}

	// Puts the pointer on TO: the camera (10 high on 1080 pixels) leans toward the pointer, so the pointer is set again from where it went.
	private static void Aim(Func<string, string> send, Vector2 to)
	{
		for (int i = 0; i < 3; i++)
		{
			// 1080 pixels over 10 units is 108 per unit, measured from the screen's centre (960,
			// 540). The camera moves after each pointer change, so three rounds bring the pointer
			// closer to TO.
			Vector2 pointer = new Vector2(960, 540) + (to - At(send("pos Camera"), "Camera")) * 108;
			send("mouse " + (int)pointer.X + " " + (int)pointer.Y + "\nframes 5");
		}
	}

	// A floor is three by three chunks 10.24 wide, with a room in each ordinary chunk's middle and streets along the chunks' edges: the
	// player goes along the start chunk's edge on the side of TO, to the street at the height BY, along it and up or down to TO.
	private static void WalkTo(Func<string, string> send, Vector2 to, float by)
	{
		Vector2 start = At(send("pos Player1"), "Player1");
		// The edge of the start chunk toward TO: start.X 15 is chunk 1, TO to its right makes 2,
		// and 2 × 10.24 = 20.48. The result is clamped to 11.5 to 39.7, so a start in chunk 0
		// going left walks to 11.5.
		Walk(send, true, Math.Clamp(((int)(start.X / 10.24f) + (to.X > start.X ? 1 : 0)) * 10.24f, 11.5f, 39.7f));
		// Never below 11.5.
		Walk(send, false, Math.Max(by, 11.5f));
		Walk(send, true, to.X);
		Walk(send, false, to.Y);
	}

	// With the fifth floor unlocked in the unlock file, the Home Base's second elevator offers it and the Thief (slot 3.5) starts
	// on floor 13; at each exit's elevator (walked to where pos finds it), Go Up and the stats screen lead to the next floor, and on
	// floor 16 stands the Mayor's office. The stealing glove swung at the Mayor from behind (he faces his podium) takes his hat; at the
	// podium, Make Speech starts the ending: the Thief's speech to the crowd where it gathers before the podium in time, the ending's
	// dialogue box, closed line by line, then the credits.
	[Fact]
	public void MayorsHatAndSpeechBringTheEndingAndCredits()
	{
		// Single throws unless exactly one Floor5 unlock is listed.
		GameRun first = HomeBaseJobTests.Unlocks(data => data.unlocks.Single(u => u.unlockName == "Floor5" && u.unlockType == "Floor").unlocked = true);
		GameRun run = GameRun.Play(send =>
		{
			send("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveRightK\nframes 30\nrelease MoveRightK\n"
				+ "hold MoveUpK\nframes 90\nrelease MoveUpK\npress InteractK\nframes 60\nscreen\nclick ScrollingMenuButton(Clone)#5\nframes 10\n"
				+ "click CharacterSelectSlot (3.5)\nframes 2\nclick CharacterSelectSlot (3.5)\nframes 200");
			// Three exits, from floors 13, 14 and 15, bring him to 16.
			for (int floor = 13; floor < 16; floor++)
			{
				// 0.4 above the exit point, going by the street at 30.72 (three chunks).
				WalkTo(send, At(send("pos ExitPoint*"), "ExitPoint") + new Vector2(0, 0.4f), 30.72f);
				send("press InteractK\nframes 5\nscreen\nclick ObjectButton1\nframes 60\npress UISubmit\nframes 200");
			}
			string office = send("agents\npos Podium*");
			Vector2 mayor = At(office, "Agent Mayor"), podium = At(office, "Podium");
			// 1.1 below the Mayor, going by the street on the lower edge of his chunk: a Y of 35
			// gives 3 × 10.24 = 30.72.
			WalkTo(send, mayor - new Vector2(0, 1.1f), (int)(mayor.Y / 10.24f) * 10.24f);
			// Read again after the walk, so the aim goes where the Mayor is now.
			Aim(send, At(send("agents"), "Agent Mayor"));
			send("press SpecialAbilityK\nframes 60");
			// side points away from the Mayor, so the player rounds the podium on its far side and
			// ends half a unit from it and 0.2 below.
			float side = Math.Sign(podium.X - mayor.X);
			Walk(send, true, podium.X + side);
			Walk(send, false, podium.Y - 0.2f);
			Walk(send, true, podium.X + side / 2);
			send("press InteractK\nframes 10\nscreen\nclick ObjectButton1");
			// Up to 40 waits of 120 frames (4800 in all) for the continue prompt; the condition
			// does the work, so the body is empty.
			for (int i = 0; i < 40 && !send("frames 120\nscreen").Contains("E - E_Continue"); i++)
			{
			}
			// Each press closes one line; at most 20 presses before the credits must show.
			for (int i = 0; i < 20 && !send("press InteractK\nframes 60\nscreen").Contains("\n  CreditsList\n"); i++)
			{
			}
		}, dataDir: first.DataDir);
		Assert.Contains("Text: \"E_Floor5Name\"", run.Screens[0]);
		// SkipWhile drops the earlier 0 entries, leaving one per floor from 13 to 16.
		Assert.Equal(new[] { "13", "14", "15", "16" }, Regex.Matches(run.Output, @"SetBigQuestStatus Player1 \(Agent\) - True -  - (\d+)").Select(m => m.Groups[1].Value).SkipWhile(n => n == "0"));
		Assert.All(run.Screens.Skip(1).Take(3), screen => Assert.Contains("Text: \"E_ElevatorGoUp\"", screen));
		Assert.DoesNotContain("at Sign.Start()", run.Output);
		Assert.Contains("TURNOVER: StoleHat", run.Output);
		Assert.Equal("E_MakeSpeech", run.Shown("ObjectButton1", "Text", 4));
		Assert.Contains("StartCinematics Player1 (Agent) - Thief", run.Output);
		Assert.Contains(run.Screens, screen => screen.Contains("TalkText(Clone)\n      Text: \"E_Ahem\""));
		Match crowd = Regex.Match(run.Output, @"EndingCinematic 2 Player1 \(Agent\) - Thief - (\d+) - (\S+)");
		// Some of the crowd gathered, in under 25.
		Assert.True(int.Parse(crowd.Groups[1].Value) > 0 && float.Parse(crowd.Groups[2].Value, CultureInfo.InvariantCulture) < 25, crowd.Value);
		foreach (string line in new[] { "E_Win1", "E_Win2", "E_Win3" })
		{
			Assert.Contains(run.Screens, screen => screen.Contains("TalkText(Clone)\n      Text: \"" + line + "\""));
		}
		Assert.Contains(run.Screens, screen => screen.Contains("TextFull: \"E_NoDialog\"") && screen.Contains("InstructionText1: \"E - E_Continue\""));
		// The credits appear only in the last screen, after the dialogue has closed.
		Assert.DoesNotContain(run.Screens.SkipLast(1), screen => screen.Contains("\n  CreditsList\n"));
		Assert.Contains("\n  CreditsList\n", run.Screen);
	}
}
