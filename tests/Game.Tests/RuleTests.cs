using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the game's own classes in this process (no frames run). One class: its tests run one at a time.
[Collection("InProcess")]
public class RuleTests
{
	private static GameController NewGame()
	{
		GameController gc = new GameController();
		// The game's classes reach the controller through this static field, so each test sets its
		// own before making the components.
		GameController.gameController = gc;
		// Cleared so no session object left by an earlier test stays in the static field.
		SessionDataBig.sessionDataBig = null;
		gc.sessionDataBig = new GameObject("SessionDataBig").AddComponent<SessionDataBig>();
		gc.sessionDataBig.RealAwake();
		gc.rnd = new RandomSelection();
		gc.rnd.gc = gc;
		gc.unlocks = new GameObject("Unlocks").AddComponent<Unlocks>();
		return gc;
	}

	// RandomSelection: a list is a bag holding each element as many times as its chance, drawn without putting back and refilled
	// from its definition when empty.
	[Fact]
	public void RandomListIsDrawnAsWeightedBagAndRefilled()
	{
		RandomSelection rnd = NewGame().rnd;
		RandomList list = rnd.CreateRandomList("Weapons", "Items", "Item");
		rnd.CreateRandomElement(list, "Knife", 3);
		rnd.CreateRandomElement(list, "Pistol", 1);
		for (int round = 0; round < 3; round++)
		{
			// The bag holds 3 + 1 = 4 entries, so each round of four draws empties it exactly;
			// rounds two and three draw from refills.
			List<string> drawn = Enumerable.Range(0, 4).Select(i => rnd.RandomSelect("Weapons", "Items")).ToList();
			Assert.Equal(3, drawn.Count(s => s == "Knife"));
			Assert.Equal(1, drawn.Count(s => s == "Pistol"));
		}
	}

	// RandomSelection: an element naming another list is resolved through it; an item group asked for outside "Items" comes back
	// by its own name.
	[Fact]
	public void RandomListResolvesNestedListsAndKeepsItemGroupsWhole()
	{
		RandomSelection rnd = NewGame().rnd;
		RandomList group = rnd.CreateRandomList("Guns", "Items");
		rnd.CreateRandomElement(group, "Pistol", 1);
		RandomList loot = rnd.CreateRandomList("Loot", "Items", "Item");
		rnd.CreateRandomElement(loot, "Guns", 1);
		Assert.Equal("Pistol", rnd.RandomSelect("Loot", "Items"));
		Assert.Equal("Guns", rnd.RandomSelect("Guns", "Objects"));
	}

	// Unlocks: progress toward an unlock counts each item once and unlocks at its threshold.
	[Fact]
	public void UnlockProgressCountsDistinctItemsAndUnlocksAtThreshold()
	{
		GameController gc = NewGame();
		Unlock floor = gc.unlocks.AddUnlock("Floor2", "Floor", false);
		foreach (string item in new[] { "A", "B", "A", "C", "D" })
		{
			gc.unlocks.DoUnlockProgress("Floor2", "Floor", item);
		}
		Assert.False(gc.unlocks.IsUnlocked("Floor2", "Floor"));
		// "A" given twice is counted once: A, B, C and D make 4, so the threshold here is five.
		Assert.Equal(4, floor.progressList.Count);
		gc.unlocks.DoUnlockProgress("Floor2", "Floor", "E");
		Assert.True(gc.unlocks.IsUnlocked("Floor2", "Floor"));
	}

	// Unlocks: none in the free or demo version, with the Sandbox mutator outside the Home Base, or on a daily run already played;
	// nuggets stop at 99.
	[Fact]
	public void UnlocksAreRefusedWhereTheRulesForbidAndNuggetsCapAt99()
	{
		GameController gc = NewGame();
		gc.unlocks.AddUnlock("Sword", "Item", false);
		gc.freeVersion = true;
		gc.unlocks.DoUnlock("Sword", "Item");
		gc.freeVersion = false;
		gc.challenges.Add("Sandbox");
		gc.unlocks.DoUnlock("Sword", "Item");
		// Neither the free version nor Sandbox on a normal level lets the unlock through.
		Assert.False(gc.unlocks.IsUnlocked("Sword", "Item"));
		gc.levelType = "HomeBase";
		Assert.True(gc.unlocks.CanDoUnlocks());
		gc.challenges.Clear();
		gc.levelType = "Normal";
		gc.sessionDataBig.dailyRun = true;
		// A daily run whose seed equals the last one played counts as already played.
		gc.sessionDataBig.dailyRunSeed = gc.sessionDataBig.lastDailyRun = "2026-12-10";
		Assert.False(gc.unlocks.CanDoUnlocks());
		gc.unlocks.AddNuggets(90);
		gc.unlocks.AddNuggets(20);
		// 90 + 20 = 110, held at 99.
		Assert.Equal(99, gc.sessionDataBig.nuggets);
	}
}
