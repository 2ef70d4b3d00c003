using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class QuestJobTests
{
	// On floor 1 (seed 81, whose shopkeeper in the shop north of the start has a chest quest) the Soldier walks up to the house north
	// of the start, east and north round it into the shop to the shopkeeper, a quest giver, and talks to it: the quest sheet opens on its quest
	// with the Accept button; taking it (the right button then leaves the talk) puts it in the sheet's first slot, accepted. He walks out of
	// the shop, round the house and in at its south door, and from its south-west corner blows up the chest in its north-east corner with a
	// grenade; there he picks up the briefcase that spilled beside a knife: the quest is completed. He walks north out of the house back to
	// the shopkeeper, where the Complete button hands it in: the mission's notification shows its reward, a key closes it, and the quest is
	// done. The reward, a first aid kit, is his: it goes to his inventory's third slot.
	[Fact]
	public void QuestIsTakenDoneAndHandedIn()
	{
		// The walks are fixed frame counts, so the route holds only for the floor that seed 81
		// lays out. Screens in order: 0 the giver's offer, 1 the sheet after accepting, 2 the
		// sheet after the pick-up, 3 the notification after Complete, 4 the sheet after it closes,
		// 5 the inventory tooltip.
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 78\nrelease MoveUpK\n"
			+ "press InteractK\nframes 10\nclick CharacterSelectSlot (3.4)\nframes 2\nclick CharacterSelectSlot (3.4)\nframes 199\n"
			+ StoryJobTests.Walk("Up 117 Right 57 Up 129 Left 52 Up 90") + "press InteractK\nframes 10\nscreen\nclick QuestSlot4/QuestActionButton\nframes 10\npress Mouse1\nframes 10\npress QuestsK\nframes 10\nscreen\npress QuestsK\nframes 20\n"
			+ StoryJobTests.Walk("Down 80 Right 52 Down 140 Left 52 Up 40 Left 25") + "mouse 1100 800\nframes 30\npress SelectNextK\nframes 10\npress SelectNextK\nframes 10\npress AttackK\nframes 900\n"
			+ StoryJobTests.Walk("Up 50 Right 50") + string.Concat(System.Linq.Enumerable.Repeat("press InteractK\nframes 20\n", 3))
			+ "press QuestsK\nframes 10\nscreen\npress QuestsK\nframes 310\n" + StoryJobTests.Walk("Right 10 Up 70 Left 27 Up 60")
			+ string.Concat(System.Linq.Enumerable.Repeat("hold MoveUpK\nframes 4\nrelease MoveUpK\npress InteractK\nframes 1\n", 15)) + "frames 10\n"
			+ "click QuestSlot4/QuestActionButton\nframes 90\nscreen\npress InteractK\nframes 30\npress Mouse1\nframes 10\npress QuestsK\nframes 10\nscreen\n"
			+ "press InventoryK\nframes 10\npoint InvSlot (1.3)\nframes 2\nscreen\nquit\n", seed: 81);
		Assert.Matches(@"CreateQuest: DestroyAndRetrieve - Shopkeeper \(\d+\) \(Agent\) - ChestBasic \(\d+\) \(ChestBasic\) - Briefcase", run.Output);
		// QuestSlot4 holds the offered quest during the talk and is empty once the quest is
		// accepted.
		Assert.Equal("E_QuestButtonAccept <color=yellow>(E)</color>", run.Shown("QuestSlot4", "Text", 0));
		Assert.Equal("E_QuestUndiscovered", run.Shown("QuestSlot1", "QuestStatus", 1));
		Assert.Equal("E_Retrieve:", run.Shown("QuestSlot1", "QuestInstruction2", 1));
		Assert.Equal("E_NoQuests", run.Shown("QuestSlot4", "QuestTitle", 1));
		Assert.Matches(@"Spill: ChestBasic \(\d+\) \(ChestBasic\) - Briefcase", run.Output);
		Assert.Equal("<color=lime>E_QuestCompleted</color>", run.Shown("QuestSlot1", "QuestStatus", 2));
		Assert.Equal("E_MissionComplete", run.Shown("QuestNotificationTextHolder", "QuestNotificationText", 3));
		Assert.Equal("E_FirstAidKit", run.Shown("QuestNotificationTextHolder", "QuestNotificationRewardItemText", 3));
		// Null because the notification is gone once the key has closed it.
		Assert.Null(run.Shown("QuestNotificationTextHolder", "QuestNotificationText", 4));
		Assert.Equal("<color=lime>E_QuestDone</color>", run.Shown("QuestSlot1", "QuestStatus", 4));
		Assert.Equal("E_FirstAidKit", run.Shown("Tooltip", "TooltipText0", 5));
	}

	// On floor 1 (seed 130) the Soldier walks up into the shop north of the start, takes its shopkeeper's quest and shoots the
	// shopkeeper dead, aiming up and right where it backs off to: the quest fails, its notification says why, a key closes it, and the
	// sheet shows it failed.
	[Fact]
	public void QuestFailsWhenItsGiverIsKilled()
	{
		// The route is fixed frame counts for seed 130's layout. Screen 0 shows the notification,
		// and screen 1 the sheet after it closes.
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveUpK\nframes 78\nrelease MoveUpK\n"
			+ "press InteractK\nframes 10\nclick CharacterSelectSlot (3.4)\nframes 2\nclick CharacterSelectSlot (3.4)\nframes 200\nhold MoveUpK\nframes 180\nrelease MoveUpK\n"
			+ "press InteractK\nframes 10\nclick QuestSlot4/QuestActionButton\nframes 10\npress Mouse1\nframes 10\nmouse 1200 800\n"
			+ "frames 5\npress SelectNextK\nframes 10\nhold AttackK\nframes 120\nrelease AttackK\nframes 120\nscreen\npress InteractK\nframes 30\n"
			+ "press QuestsK\nframes 10\nscreen\nquit\n", seed: 130);
		Assert.Equal("E_MissionFailed", run.Shown("QuestNotificationTextHolder", "QuestNotificationText", 0));
		Assert.Equal("E_FailQuestGiverDead", run.Shown("QuestNotificationTextHolder", "QuestNotificationText2", 0));
		Assert.Null(run.Shown("QuestNotificationTextHolder", "QuestNotificationText", 1));
		Assert.Equal("<color=red>E_QuestFailed</color>", run.Shown("QuestSlot1", "QuestStatus", 1));
	}

	// A floor's quests can be done: on seed 1 the Destroy quest takes an object that can be destroyed (not the exit), and on seed 6
	// the agent that a Kill quest targets gives no quest of its own.
	[Fact]
	public void QuestsTargetWhatCanBeDoneAndNoGiverIsATarget()
	{
		foreach (int seed in new[] { 1, 6 })
		{
			GameRun run = GameRun.Start(FloorJobTests.FloorOne + "quit\n", seed: seed);
			// Group 1 is the giver's id, group 2 the target's kind, group 3 the target's id.
			Match[] quests = Regex.Matches(run.Output, @"CreateQuest: \w+ - \w+ (\(\d+\)) \(Agent\) - (\w+) (\(\d+\))").ToArray();
			// Three quests, the most one floor gives.
			Assert.Equal(3, quests.Length);
			Assert.DoesNotContain(quests, q => q.Groups[2].Value == "ExitPoint" || q.Groups[2].Value == "Elevator");
			// Ids are compared with their brackets, and no giver's id may also be a target's id.
			Assert.Empty(quests.Select(q => q.Groups[1].Value).Intersect(quests.Select(q => q.Groups[3].Value)));
		}
	}
}
