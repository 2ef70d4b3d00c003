using Xunit;

public class StatusJobTests
{
	// Floor 1 as the Doctor (slot 2.1), who walks up and round to the left of the shopkeeper (which faces right, so it does not see him),
	// aims at it and presses the special ability key.
	private static readonly string DoctorChloroformsShopkeeper = "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 78\nrelease MoveUpK\n"
		+ "press InteractK\nframes 10\nclick CharacterSelectSlot (2.1)\nframes 2\nclick CharacterSelectSlot (2.1)\nframes 200\nagents\nscreen\n"
		+ "hold MoveUpK\nframes 140\nrelease MoveUpK\nhold MoveLeftK\nframes 20\nrelease MoveLeftK\nhold MoveUpK\nframes 40\nrelease MoveUpK\nframes 10\n"
		+ "mouse 1300 600\npress SpecialAbilityK\nframes 60\nagents\nscreen\nquit\n";

	private static readonly System.Lazy<GameRun> Doctor = new System.Lazy<GameRun>(() => GameRun.Start(DoctorChloroformsShopkeeper));

	private static GameRun Run => Doctor.Value;

	// Job 21: the Doctor's special ability key swings his chloroform hankie: the unaware shopkeeper is knocked out and the ability's slot
	// shows its recharge count.
	[Fact]
	public void DoctorKnocksOutShopkeeperWithChloroform()
	{
		string before = Run.Output.Split("> agents\n")[1];
		string after = Run.Output.Split("> agents\n")[2];
		Assert.Matches(@"Agent Shopkeeper \(\d+\) at 15.36 26.24 health 33 rel Neutral", before);
		Assert.Matches(@"Agent Shopkeeper \(\d+\) at 15.36 26.24 health 0 knockedout", after);
		Assert.Null(Run.Shown("SpecialAbilitySlot", "CountText", 0));
		Assert.Equal("5", Run.Shown("SpecialAbilitySlot", "CountText", 1));
	}

	// Job 28: knocking an NPC out gives skill points: the skill bar counts them toward the next level and names why.
	[Fact]
	public void KnockOutGivesSkillPoints()
	{
		Assert.Equal("E_SkillPoints: 0/1000", Run.Shown("SkillBar", "SkillBarText", 0));
		Assert.Equal("E_SkillPoints: 10/1000", Run.Shown("SkillBar", "SkillBarText", 1));
		Assert.Equal("E_KnockOutPointsInnocent +10", Run.Shown("SkillBarDynamicText", "Text", 1));
	}
}
