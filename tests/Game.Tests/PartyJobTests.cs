using System.Linq;
using Xunit;

public class PartyJobTests
{
	// A new game's Home Base, its elevator's character select: the Gangbanger (slot 2.2) starts the run on floor 1.
	private const string Floor1 = "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 85\nrelease MoveUpK\n"
		+ "press InteractK\nframes 10\npress Mouse0\nclick CharacterSelectSlot (2.2)\nframes 2\npress Mouse0\nclick CharacterSelectSlot (2.2)\nframes 120\n";

	// Up to the shopkeeper north of the start, pressing Interact after each step until the interaction holds the player; Borrow Money.
	private static readonly string BorrowFromShopkeeper = "hold MoveUpK\nframes 150\nrelease MoveUpK\n"
		+ string.Concat(Enumerable.Repeat("hold MoveUpK\nframes 4\nrelease MoveUpK\npress InteractK\nframes 1\n", 30)) + "frames 10\nclick ObjectButton2\nframes 30\n";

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
