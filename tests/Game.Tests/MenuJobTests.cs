using System.IO;
using Xunit;

public class MenuJobTests
{
	// Job 1: the game starts from StartScreen, loads MainGame and shows the title menu; the settings files are written.
	[Fact]
	public void StartShowsTitleMenuAndWritesSettings()
	{
		GameRun run = GameRun.Start("frames 120\nscreen\nquit\n");
		Assert.Contains("STARTING GAME", run.Output);
		Assert.Contains("\n  MainMenu\n", run.Screen);
		Assert.Contains("StartNewGame [button]", run.Screen);
		Assert.Contains("Quit [button]", run.Screen);
		Assert.True(new FileInfo(run.DataFile("CloudData/GameSettings.dat")).Length > 0);
		Assert.True(new FileInfo(run.DataFile("TechSettings.dat")).Length > 0);
	}
}
