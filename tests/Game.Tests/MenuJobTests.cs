using System.IO;
using System.Linq;
using Xunit;

public class MenuJobTests
{
	// The game starts from StartScreen, loads MainGame and shows the title menu, on a first start with the graphics prompt;
	// the settings files are written.
	[Fact]
	public void StartShowsTitleMenuAndWritesSettings()
	{
		GameRun run = GameRun.Start("frames 120\nscreen\nquit\n");
		Assert.Contains("STARTING GAME", run.Output);
		Assert.Contains("\n  MainMenu\n", run.Screen);
		Assert.Contains("StartNewGame [button]", run.Screen);
		Assert.Contains("Quit [button]", run.Screen);
		Assert.Contains("FirstGraphicsSelect", run.Screen);
		// Both paths are under this run's own data folder, so another test's files cannot satisfy
		// the check.
		Assert.True(new FileInfo(run.DataFile("CloudData/GameSettings.dat")).Length > 0);
		Assert.True(new FileInfo(run.DataFile("TechSettings.dat")).Length > 0);
	}
	// Read This opens the credits menu with its text; its Done button goes back to the title menu, where Continue, with
	// no save, does nothing and Download opens the game's download page.
	[Fact]
	public void ReadThisShowsCreditsAndDoneCloses()
	{
		GameRun run = GameRun.Start("frames 30\nclick ReadThisButton\nframes 10\nscreen\nclick DoneButtonCreditsMenu\nclick ResumeGame\nclick DownloadButton\nframes 10\nscreen\nquit\n");
		// The link is only logged, which lets the test see it without a browser.
		Assert.Contains("OpenURL: http://game-site.example/downloads.html", run.Output);
		Assert.Contains("\n    CreditsMenu\n", run.Screens[0]);
		Assert.StartsWith("Credits", run.Shown("CreditsMenu", "CreditsText", 0));
		// Screens[1] comes after Continue was clicked with no save, so the title menu still
		// standing there shows Continue did nothing.
		Assert.DoesNotContain("CreditsMenu", run.Screens[1]);
		Assert.Contains("StartNewGame [button]", run.Screens[1]);
	}
	// Give Feedback opens the feedback form; sending fails as with no network and keeps it open; Close closes it.
	[Fact]
	public void GiveFeedbackOpensFormAndCloseClosesIt()
	{
		GameRun run = GameRun.Start("frames 30\nclick GiveFeedback\nclick SendFeedbackButton\nframes 5\nscreen\nclick CloseFeedbackButton\nframes 5\nscreen\nquit\n");
		// A failed send must leave no exception in the log as well as keeping the form open.
		Assert.DoesNotContain("Exception", run.Output);
		Assert.Contains("\n    FeedbackForm\n", run.Screens[0]);
		Assert.DoesNotContain("FeedbackForm", run.Screens[1]);
	}
	// The player number steps to 2, whose controls are the gamepad's buttons (the title gives player 2 the second gamepad), and back
	// to 1, the keyboard's keys.
	[Fact]
	public void PlayerNumberShowsEachPlayersControls()
	{
		GameRun run = GameRun.Start("frames 30\nclick SettingsButton\nclick ControlSetupButton\nclick PlayerNumButton\nframes 2\nscreen\n"
			+ "click PlayerNumButton\nframes 2\nscreen\nquit\n");
		Assert.DoesNotContain("Exception", run.Output);
		// The index picks a screen dump, and without it the last dump is read. Here 0 is player
		// 2's screen and the unindexed reads below are player 1's.
		Assert.Equal("2", run.Shown("PlayerNumButton", "Text2", 0));
		Assert.DoesNotContain("KeyboardControls", run.Screens[0]);
		Assert.Equal("Right Trigger", run.Shown("KeyAttack", "Text2", 0));
		Assert.Equal("A", run.Shown("KeyInteract", "Text2", 0));
		Assert.Equal("1", run.Shown("PlayerNumButton", "Text2"));
		Assert.DoesNotContain("GamepadControls", run.Screen);
		Assert.Equal("W", run.Shown("KeyUp", "Text2"));
		Assert.Equal("Left Mouse", run.Shown("KeyAttack", "Text2"));
	}
	// Quit asks first; No closes the prompt and keeps the title menu, Yes ends the game (no later command runs).
	[Fact]
	public void QuitAsksThenNoKeepsMenuAndYesEndsGame()
	{
		GameRun run = GameRun.Start("frames 60\nclick Quit\nframes 5\nscreen\nclick NoButton\nframes 5\nscreen\n"
			+ "click Quit\nframes 5\nclick YesButton\nframes 5\nscreen\n");
		// The final "screen" comes after Yes and never runs, so only two dumps exist. The last
		// echoed command being the Yes click shows nothing ran after it.
		Assert.Equal(2, run.Screens.Count);
		Assert.Contains("YesNoScreen", run.Screens[0]);
		Assert.DoesNotContain("YesNoScreen", run.Screens[1]);
		Assert.Contains("Quit [button]", run.Screens[1]);
		Assert.Equal(0, run.ExitCode);
		Assert.Equal("> click YesButton", run.Output.Split('\n').Last(l => l.StartsWith("> ")));
	}
}
