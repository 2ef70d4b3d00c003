using System.Linq;
using System.Collections.Generic;
using System.Numerics;
using Xunit;

public class ItemJobTests
{
	// First start: the graphics prompt is confirmed and the game goes on to the tutorial floor; its intro and the leader's lines are read
	// through, and its banana lies left of the player.
	private static readonly string Tutorial = "frames 60\nclick DoneButtonGraphics\nframes 5\nclick YesButton\nframes 450\n" + string.Concat(Enumerable.Repeat("press InteractK\nframes 30\n", 11))
		+ "frames 500\n" + string.Concat(Enumerable.Repeat("press InteractK\nframes 30\n", 3));
	/// <summary>
	/// The walk is timed in frames of held keys. It stops beside the banana only from where
	/// Tutorial leaves the player.
	/// </summary>
	private const string WalkToBanana = "hold MoveLeftK\nframes 45\nrelease MoveLeftK\nhold MoveDownK\nframes 7\nrelease MoveDownK\nframes 10\n";

	// The Interact key picks the banana up into the first slot; the inventory key opens the inventory, a right click on the slot
	// uses it (at full health the player says so), a shift click drops it back on the floor.
	[Fact]
	public void PickUpUseAndDropBanana()
	{
		// Shift is held across the left click and released after it, so that click drops the item;
		// the right click before it uses the item.
		GameRun run = GameRun.Start(Tutorial + "pos Banana*\n" + WalkToBanana + "press InteractK\nframes 30\npos Banana*\npress InventoryK\nframes 10\n"
			+ "press Mouse1\npoint InvSlot (1.1)\nframes 10\nscreen\nhold LeftShift\npress Mouse0\npoint InvSlot (1.1)\nframes 10\nrelease LeftShift\npos Banana*\npos Player1\nquit\n");
		Assert.Contains("Attempted Add Item: Banana", run.Output);
		Assert.Equal("1", run.Shown("InvSlot (1.1)", "InvItemCount"));
		Assert.Equal("E_HealthFullCantUseItem", run.Shown("TalkText(Clone)", "Text"));
		Assert.Contains("DropItem: Banana", run.Output);
		List<Vector2> banana = new List<Vector2>();
		foreach (string line in run.Output.Split('\n'))
		{
			if (line.StartsWith("Banana ("))
			{
				banana.Add(run.Positions(line.Substring(0, line.IndexOf(" at ")))[0]);
			}
		}
		// Banana* is asked for three times, but after the pickup no banana lies on the floor and
		// no line prints. Index 0 is before the walk and index 1 is after the drop.
		Assert.Equal(2, banana.Count);
		// Player1 is asked for only once, after the drop, so index 0 is where the player stood
		// when the banana fell.
		Assert.True(Vector2.Distance(banana[1], run.Positions("Player1")[0]) < 0.5f, "dropped at the player: " + banana[1]);
	}
}

// The rules that the inventory job rests on, through the game's own classes in this process (no frames run, no scene objects).
public class ItemRuleTests
{
	// MainGUI.ToggleInventory: the inventory key opens nothing in the Home Base, for a dead or ghost agent, or while buttons are blocked.
	[Fact]
	public void InventoryKeyIsRefusedWhereTheRulesForbid()
	{
		GameController gc = new GameController();
		gc.playerControl = new PlayerControl();
		Agent agent = new Agent();
		agent.objectMultAgent = new ObjectMultAgent();
		MainGUI mainGUI = new MainGUI();
		mainGUI.gc = gc;
		mainGUI.agent = agent;
		gc.levelType = "HomeBase";
		mainGUI.ToggleInventory();
		// Each condition is undone before the next is set, so every call meets exactly one refusal
		// reason.
		gc.levelType = "Normal";
		agent.dead = true;
		mainGUI.ToggleInventory();
		agent.dead = false;
		agent.ghost = true;
		mainGUI.ToggleInventory();
		agent.ghost = false;
		gc.playerControl.cantPressButtons = true;
		mainGUI.ToggleInventory();
		Assert.False(mainGUI.openedInventory);
	}

	// StatusEffects traits: a trait is held once; one given at the start or before the floor has loaded is not "added in game" (the trait
	// display leaves it out), one given later is; removing takes it away, and removing a trait not held changes nothing.
	[Fact]
	public void TraitsAreHeldOnceAndMarkedWhenAddedInGame()
	{
		GameController gc = new GameController();
		Agent agent = new Agent();
		agent.objectMult = new ObjectMult();
		agent.objectMult.gc = gc;
		agent.objectMult.agent = agent;
		StatusEffects statusEffects = new StatusEffects();
		statusEffects.gc = gc;
		statusEffects.agent = agent;
		statusEffects.AddTrait("Strong");
		// This second add is the duplicate; the list checked below holds one Strong.
		statusEffects.AddTrait("Strong");
		gc.loadComplete = true;
		// loadComplete is now set, yet with the second argument true the trait still counts as not
		// added in game. Tough is added after load without it, so Tough is the one marked.
		statusEffects.AddTrait("Likeable", true);
		statusEffects.AddTrait("Tough");
		Assert.Equal(new[] { "Strong", "Likeable", "Tough" }, statusEffects.TraitList.ConvertAll(t => t.traitName));
		Assert.Equal(new[] { false, false, true }, statusEffects.TraitList.ConvertAll(t => t.addedInGame));
		statusEffects.RemoveTrait("Strong");
		statusEffects.RemoveTrait("Fast");
		Assert.False(statusEffects.hasTrait("Strong"));
		Assert.True(statusEffects.hasTrait("Tough"));
		// Two traits are left: Strong went, and removing Fast, never held, took nothing.
		Assert.Equal(2, statusEffects.TraitList.Count);
	}

	// The ammo processor turns items into ammo for the guns held: a dragged processor offers to take an item of value, but not a gun.
	[Fact]
	public void AmmoProcessorTakesItemsButNotGuns()
	{
		Agent agent = new Agent();
		agent.objectMultAgent = new ObjectMultAgent { agentName = "Soldier" };
		agent.inventory = new InvDatabase();
		InvItem processor = new InvItem { invItemName = "AmmoProcessor", itemType = "Tool" };
		InvItem gun = new InvItem { invItemName = "Pistol", itemType = "WeaponProjectile", itemValue = 100 };
		InvItem knife = new InvItem { invItemName = "Knife", itemType = "WeaponMelee", itemValue = 50 };
		ItemFunctions itemFunctions = new ItemFunctions();
		// The pistol is worth more than the knife, so the refusal rests on its type, not its
		// value.
		Assert.False(itemFunctions.CombineItems(processor, agent, gun, 0, string.Empty));
		Assert.True(itemFunctions.CombineItems(processor, agent, knife, 0, string.Empty));
	}
}
