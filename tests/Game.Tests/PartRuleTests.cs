using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules of level set-up, quests and the character select menu, through the game's classes in this process: components on
// inactive objects (so no Awake runs), joined by hand.
[Collection("InProcess")]
public class PartRuleTests
{
	private static T Part<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		// Deactivated before AddComponent, since Unity runs Awake as a component is added to an
		// active object. The parts are joined by hand instead.
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	private static GameController NewGame(string levelType)
	{
		GameController gc = new GameController();
		GameController.gameController = gc;
		gc.levelType = levelType;
		gc.serverPlayer = true;
		// Cleared so that an earlier test's SessionDataBig is not left in the static when this
		// one's RealAwake runs.
		SessionDataBig.sessionDataBig = null;
		gc.sessionDataBig = Part<SessionDataBig>("SessionDataBig");
		gc.sessionDataBig.RealAwake();
		gc.rnd = new RandomSelection();
		gc.rnd.gc = gc;
		gc.quests = Part<Quests>("Quests");
		gc.quests.gc = gc;
		gc.nameDB = Part<NameDB>("NameDB");
		gc.gameResources = Part<GameResources>("GameResources");
		gc.scriptObject = gc.gameResources.gameObject;
		// This is the only element of the item list, so every quest reward in these tests is a
		// Banana.
		gc.rnd.CreateRandomElement(gc.rnd.CreateRandomList("DefaultChallenge", "Items", "Item"), "Banana", 1);
		return gc;
	}

	private static Agent NewAgent(GameController gc, string agentName)
	{
		Agent agent = Part<Agent>(agentName);
		agent.objectMultAgent = agent.gameObject.AddComponent<ObjectMultAgent>();
		agent.agentName = agentName;
		// SetupQuests takes its givers and targets from agentList, so an agent not added here
		// takes no part.
		gc.agentList.Add(agent);
		return agent;
	}

	// Quests: on a normal floor each NPC whose kind has a quest list may give one quest (at most three a floor), a Kill quest aimed at
	// another NPC; the exit stays shut while an accepted quest is neither done nor failed. No quests outside normal floors, whose exit is always open.
	[Fact]
	public void FloorQuestsGoToNpcsWithQuestListsAndHoldTheExit()
	{
		GameController gc = NewGame("Normal");
		RandomList list = gc.rnd.CreateRandomList("GangbangerQuests", "Quests");
		gc.rnd.CreateRandomElement(list, "Kill", 1);
		// Five possible givers against a cap of three, so the count of 3 comes from the cap and
		// not from the supply.
		Agent[] givers = Enumerable.Range(0, 5).Select(i => NewAgent(gc, "Gangbanger")).ToArray();
		// No HoboQuests list is made, so the Hobo gives no quest.
		Agent hobo = NewAgent(gc, "Hobo");
		ExitPoint exit = Part<ExitPoint>("ExitPoint");
		exit.gc = gc;
		gc.quests.SetupQuests();
		Assert.Equal(3, gc.quests.mainQuestList.Count);
		Assert.Null(hobo.questGiverQuest);
		foreach (Quest quest in gc.quests.mainQuestList)
		{
			Assert.Equal("Kill", quest.questType);
			Assert.Contains(quest.questGiver, givers);
			Assert.NotSame(quest.questGiver, quest.questTarget1);
			Assert.Same(quest, ((Agent)quest.questTarget1).killForQuest);
			Assert.Equal("Banana", quest.reward1.invItemName);
		}
		Assert.True(exit.DetermineIfCanExit());
		gc.quests.SetQuestProgress(gc.quests.mainQuestList[0], "Accepted", string.Empty);
		Assert.False(exit.DetermineIfCanExit());
		// A failed quest counts as finished, so the exit opens even though no quest was completed.
		gc.quests.mainQuestList.ForEach(q => gc.quests.SetQuestProgress(q, "Failed", string.Empty));
		Assert.True(exit.DetermineIfCanExit());
		Assert.True(gc.quests.floorComplete);

		gc = NewGame("HomeBase");
		list = gc.rnd.CreateRandomList("GangbangerQuests", "Quests");
		gc.rnd.CreateRandomElement(list, "Kill", 1);
		NewAgent(gc, "Gangbanger");
		NewAgent(gc, "Gangbanger");
		gc.quests.SetupQuests();
		Assert.Empty(gc.quests.mainQuestList);
	}

	// Quests under way: a Kill is done once its target is dead, a Rescue fails then; both wait while their targets live.
	[Fact]
	public void KillQuestIsDoneAndRescueFailsWhenTheTargetDies()
	{
		GameController gc = NewGame("Normal");
		gc.loadComplete = true;
		gc.audioHandler = Part<AudioHandler>("AudioHandler");
		gc.audioHandler.gc = gc;
		gc.SFXOn = false;
		gc.mainGUI = Part<MainGUI>("MainGUI");
		gc.mainGUI.questNotification = Part<QuestNotification>("QuestNotification");
		// The two Hobos are the targets. oneQuest forces each pass's type, so this Kill-only list
		// does not stop the Rescue.
		gc.rnd.CreateRandomElement(gc.rnd.CreateRandomList("GangbangerQuests", "Quests"), "Kill", 1);
		Agent player = NewAgent(gc, "Player");
		player.isPlayer = 1;
		NewAgent(gc, "Hobo");
		NewAgent(gc, "Hobo");
		// Each pass adds one Gangbanger and runs SetupQuests again, which appends. The Kill ends
		// up first in the list and the Rescue second.
		foreach (string questType in new[] { "Kill", "Rescue" })
		{
			NewAgent(gc, "Gangbanger");
			gc.quests.oneQuest = questType;
			gc.quests.SetupQuests();
		}
		Quest kill = gc.quests.mainQuestList[0];
		Quest rescue = gc.quests.mainQuestList[1];
		Assert.Equal(("Kill", "Rescue"), (kill.questType, rescue.questType));
		Assert.Same(rescue, ((Agent)rescue.questTarget1).rescueForQuest);
		// Update is not public and no frame loop runs here, so it is called through reflection.
		System.Reflection.MethodInfo update = typeof(Quests).GetMethod("Update", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		foreach (Quest quest in gc.quests.mainQuestList)
		{
			quest.player = player;
			gc.quests.SetQuestProgress(quest, "Accepted", string.Empty);
			((Agent)quest.questTarget1).dead = true;
		}
		// One Update checks both accepted quests against their dead targets.
		update.Invoke(gc.quests, null);
		Assert.Equal("Completed", kill.questStatus);
		Assert.Equal(("Failed", "FailTargetDead"), (rescue.questStatus, rescue.failureReason));
	}

	// Big quests: the calls one kill makes count a point only for the big quest of that kind (the Cop's guilty kill), none for another
	// (the Hobo's); a kind that names its victim counts only a big quest object.
	[Fact]
	public void BigQuestCountsOnePointForEachActOfItsKind()
	{
		GameController gc = NewGame("Normal");
		Agent victim = NewAgent(gc, "Gangbanger");
		int[] points = new[] { "Cop", "Hobo", "Vampire" }.Select(bigQuest =>
		{
			Agent player = NewAgent(gc, bigQuest);
			player.isPlayer = 1;
			// The count is read through oma, so oma must point at the agent's ObjectMultAgent.
			player.oma = player.objectMultAgent;
			player.bigQuest = bigQuest;
			gc.quests.AddBigQuestPoints(player, "KillGuilty");
			gc.quests.AddBigQuestPoints(player, victim, "Dead");
			gc.quests.AddBigQuestPoints(player, victim, "Neutralize");
			gc.quests.AddBigQuestPoints(player, victim, "BloodlustKill");
			// Only now is the victim a big quest object, so the second BloodlustKill is the one
			// that gives the Vampire its point.
			gc.quests.bigQuestObjectList.Add(victim);
			gc.quests.AddBigQuestPoints(player, victim, "BloodlustKill");
			// Emptied so the next player starts with no big quest object.
			gc.quests.bigQuestObjectList.Clear();
			return player.oma.bigQuestObjectCount;
		}).ToArray();
		// Cop 1 from KillGuilty, Hobo 0, Vampire 1 from the BloodlustKill on the listed victim.
		Assert.Equal(new[] { 1, 0, 1 }, points);
	}

	// Character select: the second player's controller goes from None to the one the first player does not use and back to None; the
	// first player's switch hands the other controller to the second. The lighting button goes round Full, Med, None.
	[Fact]
	public void CharacterSelectControllersAndLightingCycle()
	{
		NewGame("HomeBase");
		MenuGUI menu = new GameObject("MainMenu").AddComponent<MenuGUI>();
		Text[] texts = Enumerable.Range(0, 4).Select(i => Part<Text>("Text" + i)).ToArray();
		menu.controllerSelectText1 = texts[0];
		menu.controllerSelectText2 = texts[1];
		menu.characterSelectText2 = texts[2];
		menu.lightingSelectText = texts[3];
		// Player 1 is on the keyboard, so player 2 gets the gamepad.
		menu.PressedControllerSelect(2);
		Assert.Equal("E_Gamepad", texts[1].text);
		// Player 1 moves to the gamepad and hands the keyboard to player 2.
		menu.PressedControllerSelect(1);
		Assert.Equal(("E_Gamepad", "E_Keyboard"), (texts[0].text, texts[1].text));
		// From Keyboard the next step is None, which also sets player 2's character text to None.
		menu.PressedControllerSelect(2);
		Assert.Equal(("E_None", "E_None"), (texts[1].text, texts[2].text));
		// From None, player 2 takes the keyboard, the one player 1 now leaves free.
		menu.PressedControllerSelect(2);
		Assert.Equal("E_Keyboard", texts[1].text);
		// Lighting starts at Full, so three presses give Med, None and then Full again.
		string[] lighting = Enumerable.Range(0, 3).Select(i => { menu.PressedLightingSelect(); return texts[3].text; }).ToArray();
		Assert.Equal(new[] { "E_Med", "E_None", "E_Full" }, lighting);
	}

	// Level details: the level type comes from the session (the Home Base when none is set); a normal floor is at least floor 1 and
	// takes the theme of its group of three floors.
	[Fact]
	public void LevelDetailsFollowTheSession()
	{
		GameController gc = NewGame("Normal");
		gc.sessionData = Part<SessionData>("SessionData");
		LoadLevel loadLevel = new GameObject("LoadLevel").AddComponent<LoadLevel>();
		gc.sessionDataBig.nextLevelType = string.Empty;
		loadLevel.SetupLevelDetails();
		Assert.Equal("HomeBase", gc.levelType);
		Assert.Equal(0, gc.levelTheme);
		gc.sessionDataBig.nextLevelType = "Normal";
		// On a normal floor, floor 0 is raised to 1.
		gc.sessionDataBig.curLevel = 0;
		loadLevel.SetupLevelDetails();
		Assert.Equal(1, gc.sessionDataBig.curLevel);
		Assert.Equal(0, gc.levelTheme);
		loadLevel = new GameObject("LoadLevel").AddComponent<LoadLevel>();
		// Floors group in threes from 1. For floor 8, (8 - 1) / 3 = 2 gives theme 2, the third
		// group, and (8 - 1) % 3 + 1 = 2 is its place within the group, hence "3-2". Floor 1 gives
		// theme 0.
		gc.sessionDataBig.curLevel = 8;
		loadLevel.SetupLevelDetails();
		Assert.Equal(2, gc.levelTheme);
		Assert.Equal("3-2", gc.floorNameNum);
	}
}
