using System.Linq;
using Xunit;

public class StoryJobTests
{
	private static string Presses(string action, int n) => string.Concat(Enumerable.Repeat("press " + action + "\nframes 30\n", n));

	// Job 4: the first run goes from the graphics prompt into the tutorial: the intro told in the dialogue box, the logo, the resistance
	// leader's lines, then his moving lesson in the small box; walking on brings his door lesson; Interact at the door brings the chest
	// lesson, the Lockpick taken from the chest the next door's, and that door opened the leader's combustion (a "......" line, the
	// leader dead) and then the shop lesson with its money dropped by the player; the money taken, through the two doors to the shopkeeper,
	// the Hacking Tool bought for 30 brings the next lesson (use it from the inventory).
	[Fact]
	public void FirstRunPlaysTutorialIntroAndFirstLessons()
	{
		GameRun run = GameRun.Start("frames 120\nclick DoneButtonGraphics\nframes 10\nclick YesButton\nframes 450\nscreen\n" + Presses("InteractK", 11)
			+ "frames 500\nscreen\n" + Presses("InteractK", 3) + "frames 60\nscreen\nhold MoveLeftK\nframes 70\nrelease MoveLeftK\nframes 60\nscreen\n"
			+ "hold MoveDownK\nframes 7\nrelease MoveDownK\nhold MoveRightK\nframes 95\nrelease MoveRightK\npress InteractK\nframes 60\nscreen\n"
			+ "hold MoveRightK\nframes 28\nrelease MoveRightK\nhold MoveUpK\nframes 70\nrelease MoveUpK\npress InteractK\nframes 30\nclick TakeAllButton\nframes 60\nscreen\n"
			+ "press InventoryK\nframes 10\nhold MoveDownK\nframes 90\nrelease MoveDownK\n" + Presses("InteractK", 17).Replace("frames 30", "frames 40\nscreen") + "frames 120\nscreen\nagents\npos Money*\n"
			+ "hold MoveLeftK\nframes 8\nrelease MoveLeftK\npress InteractK\nframes 30\nhold MoveDownK\nframes 30\nrelease MoveDownK\nhold MoveRightK\nframes 133\nrelease MoveRightK\n"
			+ "hold MoveDownK\nframes 53\nrelease MoveDownK\nhold MoveRightK\nframes 44\nrelease MoveRightK\nhold MoveDownK\nframes 58\nrelease MoveDownK\npress InteractK\nframes 20\n"
			+ "click ObjectButton1\nframes 10\npress Mouse0\nclick NPCSlot (0)\nframes 70\nscreen\nquit\n");
		Assert.Equal("E_NoDialog", run.Shown("DialogueBox", "TextFull", 0));
		Assert.Equal("E_NoDialog", run.Shown("DialogueBox", "Text", 1));
		Assert.Equal("E_ResistanceLeader", run.Shown("BigSlot", "Text", 1));
		Assert.Equal("E_NoDialog W, S, A, D ! E_NoDialog", run.Shown("DialogueBox2", "Text", 2));
		Assert.Equal("E_NoDialog E", run.Shown("DialogueBox2", "Text", 3));
		Assert.Equal("E_NoDialog  E_NoDialog", run.Shown("DialogueBox2", "Text", 4));
		Assert.Equal("E_NoDialog", run.Shown("DialogueBox2", "Text", 5));
		Assert.Equal("1", run.Shown("InvSlot (1.1)", "InvItemCount", 5));
		Assert.Contains(run.Screens, screen => screen.Contains("\n    Text: \"............\"\n"));
		Assert.Equal("E_NoDialog E_HackingTool E_NoDialog", run.Shown("DialogueBox2", "Text", run.Screens.Count - 2));
		Assert.Matches(@"Agent ResistanceLeader \(\d+\) at \S+ \S+ health \S+ dead", run.Output);
		Assert.Matches(@"\nMoney \(\d+\) at ", run.Output);
		Assert.Equal("20", run.Shown("MoneySlot", "MoneyText"));
		Assert.StartsWith("E_NoDialog Tab.", run.Shown("DialogueBox2", "Text"));
	}

	// Job 35: a quick start reaches the Home Base under the character select; the first click on a character shows it, the second takes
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
		Assert.True(run.Positions("Player1")[1].X > run.Positions("Player1")[0].X + 1);
	}

	// Job 36: an empty custom slot of the character select opens the character creation; its arrows change a look and a stat, a trait
	// and an item are picked from their lists; a name and Save, Yes write the character to CloudData/Characters and go back to the
	// select; from another empty slot, Load lists the saved character and takes its name; Delete, the character and Yes delete its file.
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
		Assert.Contains("\n    SavePrompt\n", run.Screens[2]);
		Assert.Contains("\n      DeletePrompt\n", run.Screens[6]);
		Assert.DoesNotContain("\n  CharacterCreation\n", run.Screens[3]);
		Assert.Equal("Zed", run.Shown("ScrollingMenuButton(Clone)", "Text", 4));
		Assert.Contains("CharacterNameField [field \"Zed\"]", run.Screens[5]);
		Assert.Matches(@"Zed</color>.*E_Strength: 2.*E_Traits -</color>\\nE_\w+.*E_StartingItems -</color>\\nE_\w+", run.Shown("LoadSelection", "DetailsText", 6));
		Assert.False(System.IO.File.Exists(run.DataFile("CloudData/Characters/Zed.dat")));
		Assert.DoesNotContain("Exception", run.Output);
	}
}
