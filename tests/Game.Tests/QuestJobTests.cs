using Xunit;

public class QuestJobTests
{
	// Job 32: on floor 1 the player walks up to the shopkeeper, a quest giver, and talks to it: the quest sheet opens on its quest with
	// the Accept button; taking it (the right button then leaves the talk) puts it in the sheet's first slot, accepted.
	[Fact]
	public void QuestGiverOffersItsQuestWhichIsTaken()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 78\nrelease MoveUpK\n"
			+ "press InteractK\nframes 10\nclick CharacterSelectSlot (2.6)\nframes 200\nhold MoveUpK\nframes 185\nrelease MoveUpK\npress InteractK\nframes 10\nscreen\n"
			+ "click QuestSlot4/QuestActionButton\nframes 10\npress Mouse1\nframes 10\npress QuestsK\nframes 10\nscreen\nquit\n");
		Assert.Contains("CreateQuest: DestroyAndRetrieve - Shopkeeper (1120) (Agent) - ChestBasic", run.Output);
		Assert.Equal("E_QuestButtonAccept <color=yellow>(E)</color>", run.Shown("QuestSlot4", "Text", 0));
		Assert.Equal("E_QuestNotAccepted", run.Shown("QuestSlot1", "QuestStatus", 0));
		Assert.Equal("E_Destroy:", run.Shown("QuestSlot1", "QuestInstruction1", 0));
		Assert.Equal("E_QuestUndiscovered", run.Shown("QuestSlot1", "QuestStatus", 1));
		Assert.Equal("E_Retrieve:", run.Shown("QuestSlot1", "QuestInstruction2", 1));
		Assert.Equal("E_NoQuests", run.Shown("QuestSlot4", "QuestTitle", 1));
	}
}
