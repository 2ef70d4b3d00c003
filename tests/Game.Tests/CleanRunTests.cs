using Xunit;

public class CleanRunTests
{
	// A new game with the Time Limit mutator chosen at the Home Base's challenge setter, its elevator's character select (the Hobo) to
	// floor 1, a few hundred frames there: no scene's first frames, nor the floor's clock counting down, log an exception.
	[Fact]
	public void FloorOneWithATimeLimitRunsWithoutExceptions()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\n"
			+ "hold MoveDownK\nframes 21\nrelease MoveDownK\nhold MoveLeftK\nframes 27\nrelease MoveLeftK\nframes 5\npress InteractK\nframes 60\n"
			+ "click ScrollingMenuButton(Clone)#40\nframes 5\npress UICancel\nframes 5\n"
			+ "hold MoveRightK\nframes 26\nrelease MoveRightK\nhold MoveUpK\nframes 101\nrelease MoveUpK\nframes 5\npress InteractK\nframes 10\n"
			+ "click CharacterSelectSlot (2.6)\nframes 330\nscreen\nquit\n");
		// The clock on the first screen: one minute digit, then two seconds digits from 00 to 59.
		// So "4:59" passes, but "10:00" would not.
		Assert.Matches("^[0-9]:[0-5][0-9]$", run.Shown("Clock", "ClockText", 0));
		Assert.Contains("Player Info: Player1 (Agent) - Hobo - ", run.Output);
		// (?m) makes ^ anchor at every line, so only lines that begin with an exception or error
		// report fail the test.
		Assert.DoesNotMatch("(?m)^(Exception: |Error: Error in )", run.Output);
	}
}
