using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Xunit;

public class HomeBaseJobTests
{
	private static UnlockSaveData firstUnlocks;

	private static int firstNuggets;

	// A first start writes the unlock file; with 5 nuggets put in it, the next start goes to the Home Base, opens the Unlocker's
	// item list, buys its first item, then tries the third ($10).
	private static readonly Lazy<GameRun> unlocker = new Lazy<GameRun>(() =>
	{
		GameRun first = WithNuggets(5);
		// The same data folder, so this start reads the unlock file with 5 nuggets.
		return GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nscreen\n"
			+ "hold MoveDownK\nframes 40\nrelease MoveDownK\nframes 5\npress InteractK\nframes 60\nscreen\n"
			+ "click ScrollingMenuButton(Clone)#1\nframes 30\nscreen\nclick ScrollingMenuButton(Clone)#3\nframes 30\nscreen\nquit\n", dataDir: first.DataDir);
	});

	// A first start writes the unlock file; NUGGETS are then put in it.
	private static GameRun WithNuggets(int nuggets)
	{
		return Unlocks(data =>
		{
			// Either caller sets these from a fresh first start, so readers only need one of them
			// to have run.
			firstUnlocks = data;
			firstNuggets = data.nuggets;
			data.nuggets = nuggets;
		});
	}

	// A first start writes the unlock file; CHANGE is then made to it.
	public static GameRun Unlocks(Action<UnlockSaveData> change)
	{
		GameRun first = GameRun.Start("frames 60\nquit\n");
		UnlockSaveData data = Read<UnlockSaveData>(first.DataFile("CloudData/GameUnlocks.dat"));
		change(data);
		// File.Create truncates, so the changed data fully replaces the old file.
		using (FileStream file = File.Create(first.DataFile("CloudData/GameUnlocks.dat")))
		{
			new BinaryFormatter().Serialize(file, data);
		}
		return first;
	}

	public static T Read<T>(string path)
	{
		using (FileStream file = File.OpenRead(path))
		{
			return (T)new BinaryFormatter().Deserialize(file);
		}
	}

	// Quick Start opens the character select, whose second-player, character and lighting buttons change their text; Start
	// goes to the Home Base, where the player must first choose a character.
	[Fact]
	public void QuickStartGoesToHomeBaseCharacterSelect()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick QuickStartButton\nframes 5\nscreen\nclick ControllerSelect2\nclick LightingButton\n"
			+ "click SoldierButton\nclick ThiefButton2\nframes 2\nscreen\nclick StartButton\nframes 120\nscreen\nquit\n");
		Assert.Equal("None", run.Shown("ControllerSelect2", "Text", 0));
		Assert.Equal("E_Gamepad", run.Shown("ControllerSelect2", "Text", 1));
		Assert.Equal("E_Med", run.Shown("LightingButton", "Text", 1));
		Assert.Equal("Soldier", run.Shown("CharacterSelect", "CharacterSelectText1", 1));
		Assert.Equal("Thief", run.Shown("CharacterSelect", "CharacterSelectText2", 1));
		Assert.Contains("In Between", run.Output);
		Assert.Contains("\n  CharacterSelectMenu\n", run.Screens[2]);
		Assert.Matches(@"\d+/\d+$", run.Shown("HealthBar", "HealthBarText"));
	}

	// The unlock file written at the first start holds the initial unlocks, some unlocked and some not; the nuggets kept in it
	// are shown in the Home Base.
	[Fact]
	public void UnlockFileHoldsInitialUnlocksAndNuggetsAreShown()
	{
		GameRun run = unlocker.Value;
		// A first start has 0 nuggets.
		Assert.Equal(0, firstNuggets);
		Assert.Contains(firstUnlocks.unlocks, u => u.unlockType == "Item" && u.unlocked);
		Assert.Contains(firstUnlocks.unlocks, u => u.unlockType == "Item" && !u.unlocked);
		Assert.Contains(firstUnlocks.unlocks, u => u.unlockType == "Challenge");
		Assert.Equal("5", run.Shown("NuggetSlot", "NuggetText", 0));
	}

	// The Unlocker shows its item list with their nugget prices; buying the first item unlocks it (its price goes), takes its
	// price off the nuggets shown and writes both to CloudData/GameUnlocks.dat; an item dearer than the nuggets left is not bought.
	[Fact]
	public void UnlockerBuysAnItemAndWritesTheUnlockFile()
	{
		GameRun run = unlocker.Value;
		// Screen 1's first menu button reads "E_Name - $Price".
		Match first = Regex.Match(run.Screens[1], "ScrollingMenuButton\\(Clone\\) \\[button\\]\n\\s+Text: \"E_(\\w+) - \\$(\\d+)\"");
		Assert.True(first.Success, run.Screens[1]);
		string item = first.Groups[1].Value;
		int price = int.Parse(first.Groups[2].Value);
		UnlockSaveData saved = Read<UnlockSaveData>(run.DataFile("CloudData/GameUnlocks.dat"));
		// The nuggets are 5 less the price, e.g. a $2 item leaves 3.
		Assert.Equal(5 - price, saved.nuggets);
		Assert.True(saved.unlocks.Single(u => u.unlockName == item && u.unlockType == "Item").unlocked);
		Assert.Equal((5 - price).ToString(), run.Shown("NuggetSlot", "NuggetText", 2));
		Assert.Contains("Text: \"E_" + item + "\"\n", run.Screens[2]);
		// The third item still shows its price, so it was not bought with fewer than $10 left.
		Assert.Contains("Text: \"E_BulletproofVest - $10\"\n", run.Screens[3]);
		Assert.Equal((5 - price).ToString(), run.Shown("NuggetSlot", "NuggetText", 3));
		Assert.False(saved.unlocks.Single(u => u.unlockName == "BulletproofVest" && u.unlockType == "Item").unlocked);
	}

	// In the Home Base the Loadout machine opens the Loadouts menu; with 3 nuggets the Safe Cracking Tool ($5, on seed 63 since f781462) is refused, the
	// Cardboard Box ($2) is bought; Cancel closes the menu, and on floor 1 the box is in the player's inventory.
	[Fact]
	public void LoadoutsMenuBuysAnItemGivenOnFloor1()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\nhold MoveRightK\nframes 22\nrelease MoveRightK\n"
			+ "hold MoveDownK\nframes 15\nrelease MoveDownK\nframes 5\npress InteractK\nframes 60\nscreen\nclick ScrollingMenuButton(Clone)#6\nframes 10\nscreen\nclick ScrollingMenuButton(Clone)#1\n"
			+ "frames 10\nscreen\npress UICancel\nframes 10\nhold MoveUpK\nframes 15\nrelease MoveUpK\nhold MoveLeftK\nframes 22\nrelease MoveLeftK\nhold MoveUpK\nframes 78\nrelease MoveUpK\n"
			+ "press InteractK\nframes 10\nclick CharacterSelectSlot (2.6)\nframes 250\npress InventoryK\nframes 10\npoint ToolbarSlot (0)\nframes 2\nscreen\nquit\n", dataDir: WithNuggets(3).DataDir);
		Assert.Equal("E_Loadouts", run.Shown("ScrollingMenuPersonal", "ScrollingMenuTitle", 0));
		Assert.Equal("E_SafeCrackingTool", run.Shown("ScrollingMenuPersonal", "DetailsTitle", 1));
		// 3 nuggets, which is below the $5 tool; after the $2 box, 1 is left.
		Assert.Equal("3", run.Shown("ScrollingMenuPersonal", "NuggetText", 1));
		Assert.Equal("E_CardboardBox", run.Shown("ScrollingMenuPersonal", "DetailsTitle", 2));
		Assert.Equal("1", run.Shown("ScrollingMenuPersonal", "NuggetText", 2));
		Assert.Equal("E_CardboardBox", run.Shown("Tooltip", "TooltipText0", 3));
		Assert.DoesNotContain("Exception", run.Output);
	}

	// Error path: a damaged unlock file is reported and the backup copy is loaded instead, with its nuggets.
	[Fact]
	public void DamagedUnlockFileFallsBackToTheBackup()
	{
		// Forces the unlocker run and reuses its valid unlock file as the backup.
		UnlockSaveData backup = Read<UnlockSaveData>(unlocker.Value.DataFile("CloudData/GameUnlocks.dat"));
		backup.nuggets = 7;
		string dir = GameRun.NewDataDir();
		Directory.CreateDirectory(Path.Combine(dir, "CloudData"));
		Directory.CreateDirectory(Path.Combine(dir, "BackupData"));
		// Text that BinaryFormatter cannot read, so loading the main file fails.
		File.WriteAllText(Path.Combine(dir, "CloudData/GameUnlocks.dat"), "damaged");
		// The nuggets of 7 shown later prove the game loaded this backup.
		using (FileStream file = File.Create(Path.Combine(dir, "BackupData/BackupGameUnlocks2.dat")))
		{
			new BinaryFormatter().Serialize(file, backup);
		}
		GameRun run = GameRun.Start("frames 60\nscreen\nquit\n", dataDir: dir);
		Assert.Contains("Failed to Load GameUnlocks, Trying Backup", run.Output);
		Assert.Equal("7", run.Shown("NuggetSlot", "NuggetText"));
	}
}
