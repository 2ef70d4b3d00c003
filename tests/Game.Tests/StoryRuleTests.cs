using System.IO;
using Xunit;

// The rules that the character select and creation rest on: the choices they refuse.
public class StoryRuleTests
{
	// In the Player: a locked character (the athlete) is not taken and the select stays; the creation refuses to save with no name,
	// then with the name of a built-in character, and writes nothing.
	[Fact]
	public void LockedCharacterAndNamelessOrTakenNamesAreRefused()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick QuickStartButton\nclick StartButton\nframes 200\n"
			+ "click CharacterSelectSlot (1.2)\nframes 10\nclick CharacterSelectSlot (1.2)\nframes 30\nscreen\n"
			+ "click CharacterSelectSlot (5.1)\nframes 30\nclick SaveCharacterButton\nframes 30\nscreen\nclick OKButton\nframes 30\n"
			+ "type CharacterNameField Doctor\nclick SaveCharacterButton\nframes 30\nscreen\nquit\n");
		// The first screen capture follows the second click on the locked slot, so the select menu
		// must still be open.
		Assert.Contains("\n  CharacterSelectMenu\n", run.Screens[0]);
		Assert.DoesNotContain("Player Info: Player1 (Agent) - Athlete", run.Output);
		Assert.Equal("E_CharacterCreationNoName", run.Shown("Notification", "Text", 1));
		Assert.Equal("E_CharacterCreationNameTaken", run.Shown("Notification", "Text", 2));
		// Passes when the characters folder is absent or empty, so each refused save must leave no
		// file behind.
		Assert.False(Directory.Exists(run.DataFile("CloudData/Characters")) && Directory.GetFiles(run.DataFile("CloudData/Characters")).Length > 0);
	}
}
