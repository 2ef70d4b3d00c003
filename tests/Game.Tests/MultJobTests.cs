using System.IO;
using System.Text.RegularExpressions;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class MultJobTests
{
	/// <summary>
	/// Shared by the hosting and chat tests; the closing frames let floor 1 load before the next
	/// command.
	/// </summary>
	private const string LANHost = "frames 30\nclick StartNewGame\nclick MultiplayerMenuButton\nclick MultiplayerLANButton\ntype LANPlayerNameField Bob\n"
		+ "click StartLANHostButton\nframes 120\n";

	// Hosting a LAN game closes the title menu and the loading tip and loads floor 1 with its exit; the host's player joins
	// under its LAN name at the floor's start, picks a character (the Hobo) and plays as it, gets the HUD, walks, and play runs
	// without errors. At the exit's elevator, Go Up ends the floor for everyone and saves the run: the stats screen of the floor's
	// stats, then floor 2, where the host walks on.
	[Fact]
	public void LANHostJoinsWithHudAndNoErrors()
	{
		GameRun run = GameRun.Start(LANHost + "pos ExitPoint*\npos StartingPoint*\npos Player1\nclick CharacterSelectSlot (2.6)\nclick CharacterSelectSlot (2.6)\nframes 900\npos Player1\nhold MoveRightK\nframes 30\nrelease MoveRightK\npos Player1\nscreen\n"
			+ "hold MoveUpK\nframes 140\nrelease MoveUpK\nhold MoveRightK\nframes 200\nrelease MoveRightK\nhold MoveUpK\nframes 230\nrelease MoveUpK\nhold MoveRightK\nframes 42\nrelease MoveRightK\nhold MoveUpK\nframes 30\nrelease MoveUpK\n"
			+ "press InteractK\nframes 5\nclick ObjectButton1\nframes 300\nscreen\npress UISubmit\nframes 900\nscreen\npos Player1\nhold MoveDownK\nframes 30\nrelease MoveDownK\npos Player1\nquit\n");
		// Checks are made on output from the host click on, so anything logged before hosting
		// cannot pass or fail them.
		string play = run.Output.Substring(run.Output.IndexOf("> click StartLANHostButton"));
		Assert.Contains("*** SERVER CONNECTED ***", play);
		Assert.DoesNotContain("Exception", play);
		Assert.DoesNotContain("StartNewGame [button]", run.Screen);
		Assert.Matches(@"\d+/\d+$", run.Shown("HealthBar", "HealthBarText"));
		Assert.Contains("<color=cyan>Bob </color><color=yellow>E_MultMsg_JoinedGame</color>", run.Shown("ChatlogContent", "ChatlogText"));
		Assert.DoesNotContain("ProTipBox", run.Screen);
		// Player1 positions are, in order: 0 before the character pick, 1 and 2 before and after
		// the walk right, and 3 and 4 on floor 2 before and after the walk down.
		Assert.True(run.Positions("Player1")[2].X > run.Positions("Player1")[1].X + 1, "host's player walks");
		Assert.Matches(@"(?m)^ExitPoint \(\d+\) at ", play);
		// The first StartingPoint logged is taken, and the player's first position must lie 1.28
		// above it, within 0.01.
		Assert.InRange(System.Numerics.Vector2.Distance(run.Positions(Regex.Match(play, @"^(StartingPoint \(\d+\)) at", RegexOptions.Multiline).Groups[1].Value)[0] + new System.Numerics.Vector2(0, 1.28f), run.Positions("Player1")[0]), 0f, 0.01f);
		// Dump 1 is taken 300 frames after Go Up, and the last dump is taken after UISubmit, which
		// has closed the stats screen.
		Assert.Matches(@"E_TimeTaken: [1-9]", run.Shown("StatsScreen", "Text", 1));
		Assert.DoesNotContain("StatsScreen", run.Screen);
		Assert.Contains("SetBigQuestStatus Player1 (Agent) - True - QuestInProgress - 2 - ", play);
		Assert.Contains("Player Info: Player1 (Agent) - Hobo - 1 - True - Bob - 2", play);
		Assert.DoesNotContain("player not being ready", play);
		Assert.True(run.Positions("Player1")[4].Y < run.Positions("Player1")[3].Y - 1, "host walks on floor 2");
	}

	// A LAN client to a host that is not there, on this machine, waits under Connecting after its connection fails; Cancel
	// goes back; hosting an online match fails as with no network and says so; joining one
	// shows the game browser and says that Steam is not logged into.
	[Fact]
	public void LANClientAndOnlineHostFailWithoutNetwork()
	{
		// Nothing is expected to listen on this address and port, so the connection fails on any
		// machine.
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick MultiplayerMenuButton\nclick MultiplayerLANButton\ntype LANPlayerNameField Bob\n"
			+ "type LANClientAddressField 127.0.0.1\ntype LANClientPortField 8080\nclick StartLANClientButton\nframes 30\nscreen\nclick CancelConnectingButton\nclick GoBackButtonMultiplayerLAN\n"
			+ "click MultiplayerHostButton\ntype HostPlayerNameField Bob\ntype HostNameField Game1\nclick StartHostMatchButton\nframes 30\nscreen\n"
			+ "click OKButton\nclick GoBackButtonMultiplayerHost\nclick MultiplayerJoinButton\nframes 5\nscreen\nquit\n");
		Assert.Contains("could not connect to 127.0.0.1:8080", run.Output);
		Assert.Contains("DISCONNECTED FROM SERVER", run.Output);
		Assert.Contains("CancelConnectingButton [button]", run.Screens[0]);
		// Dumps are 0 while connecting, 1 after the match attempt, and the last one in the game
		// browser; the two notifications are read from dumps 1 and last.
		Assert.Equal("E_CreateMatchFailed", run.Shown("Notification", "Text", 1));
		Assert.Contains("StartHostMatchButton", run.Screens[1]);
		Assert.DoesNotContain("Exception", run.Output);
		Assert.Contains("GameBrowserHeadings", run.Screen);
		Assert.Equal("E_NotLoggedIntoSteam", run.Shown("Notification", "Text"));
	}

	// In a LAN game the Chat key opens the chat input; Return sends the typed line, which shows in the chat log under the
	// player's name.
	[Fact]
	public void ChatLineShowsInChatlog()
	{
		GameRun run = GameRun.Start(LANHost + "press ChatK\nframes 5\ntype ChatlogInput hello there\npress Return\nframes 5\nscreen\nquit\n");
		// The join message puts a space after the name and this line does not, so EndsWith matches
		// only the sent line.
		Assert.EndsWith("<color=cyan>Bob</color> hello there", run.Shown("ChatlogContent", "ChatlogText"));
		// The input is emptied once the line is sent.
		Assert.Contains("ChatlogInput [field \"\"]", run.Screen);
	}

	// After run 1 has finished floor 1 (FloorJobTests.Floor), run 2 on its data folder is offered Continue by the title menu;
	// Continue starts floor 2 of that run (the same floor as run 1 reached) with the player that floor 1 left: the Hobo, its health
	// and its big quest.
	[Fact]
	public void ContinueStartsNextFloorOfSavedRun()
	{
		// Run 2 reuses run 1's data folder, so it reads the save that run 1 left after finishing
		// floor 1.
		GameRun first = FloorJobTests.Floor.Value;
		GameRun run = GameRun.Start("frames 30\nscreen\nclick ResumeGame\nframes 300\nscreen\nagents\nquit\n", dataDir: first.DataDir);
		Assert.Contains("ResumeGame [button]", run.Screens[0]);
		Assert.Equal("E_Health: 80/80", run.Shown("HealthBar", "HealthBarText", 0));
		Assert.Contains("CURLEVEL_20: 1", run.Output);
		Assert.Contains("Set BigQuest from SessionData: 1 - Player1 (Agent) - Hobo\n", run.Output);
		Assert.Contains("SetBigQuestStatus Player1 (Agent) - True - QuestInProgress - 2 - ", run.Output);
		Assert.Equal("E_Health: 100/100", run.Shown("HealthBar", "HealthBarText", 1));
		// Run 1's last agents line is on floor 2. Run 2's first line must give the same place, so
		// Continue rebuilt that floor with the player where run 1 had him.
		Assert.Equal(Regex.Matches(first.Output, @"^Agent Player1 at \S+ \S+", RegexOptions.Multiline)[^1].Value, Regex.Match(run.Output, @"^Agent Player1 at \S+ \S+", RegexOptions.Multiline).Value);
	}

}

// The rules of the multiplayer messages, through the game's own classes in this process.
[Collection("InProcess")]
public class MultRuleTests
{
	// ObjectMult: the full state that a host sends for an agent (names, ids, position, health) comes back whole through
	// NetworkWriter and NetworkReader.
	[Fact]
	public void ObjectMultFullStateRoundTrips()
	{
		ObjectMult sent = new GameObject("Sent").AddComponent<ObjectMult>();
		// The Network-prefixed setters are the SyncVar setters that also set dirty bits. multPos
		// and currentHealth are set as plain fields, which the initial state still sends.
		sent.NetworkplayerUniqueID = "Bob";
		sent.NetworkagentName = "Soldier";
		sent.multPos = new Vector2(7f, 1f);
		sent.currentHealth = 80;
		sent.employerID = new NetworkInstanceId(12);
		NetworkWriter writer = new NetworkWriter();
		Assert.True(sent.OnSerialize(writer, true));
		ObjectMult got = new GameObject("Got").AddComponent<ObjectMult>();
		// The reader runs over the writer's own buffer, so no bytes pass through the network.
		got.OnDeserialize(new NetworkReader(writer), true);
		Assert.Equal("Bob", got.playerUniqueID);
		Assert.Equal("Soldier", got.agentName);
		Assert.Equal(new Vector2(7f, 1f), got.multPos);
		Assert.Equal(80, got.currentHealth);
		Assert.Equal(12u, got.employerID.Value);
	}

	// ObjectMult: a change sends only the SyncVar that changed, under its dirty bit; the other fields of the receiver stay.
	[Fact]
	public void ObjectMultDeltaCarriesOnlyChangedSyncVar()
	{
		ObjectMult sent = new GameObject("Sent").AddComponent<ObjectMult>();
		sent.NetworkplayerUniqueID = "Bob";
		NetworkWriter writer = new NetworkWriter();
		// With initialState false only dirty SyncVars are written. The receiver's agentName, set
		// beforehand, shows the delta left the other fields alone.
		Assert.True(sent.OnSerialize(writer, false));
		ObjectMult got = new GameObject("Got").AddComponent<ObjectMult>();
		got.agentName = "Soldier";
		got.OnDeserialize(new NetworkReader(writer), false);
		Assert.Equal("Bob", got.playerUniqueID);
		Assert.Equal("Soldier", got.agentName);
	}

	// SaveGame: the title menu offers Continue (offlineSaveValid 2) only for a saved run on file that a new game has not invalidated;
	// no file, an invalidated run or a file that does not read back all withhold it (1).
	[Fact]
	public void SavedRunIsValidOnlyWhenOnFileAndNotInvalidated()
	{
		GameController gc = new GameController();
		GameController.gameController = gc;
		GameObject holder = new GameObject("SaveHolder");
		// Kept inactive so that no Awake runs on the components added to it.
		holder.SetActive(false);
		gc.sessionDataBig = holder.AddComponent<SessionDataBig>();
		gc.sessionDataBig.saveSlot = 7;
		gc.menuGUI = holder.AddComponent<MenuGUI>();
		SaveGame saveGame = holder.AddComponent<SaveGame>();
		// The file name comes from saveSlot 7. It is deleted before and after the checks so no
		// saved run leaks between runs.
		string file = Path.Combine(Application.persistentDataPath, "CloudData", "7_SavedGame.dat");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.Delete(file);
		// Readings in order: no file, a valid run, an invalidated run, a file that is not a saved
		// run.
		int[] found = new int[4];
		saveGame.IsValid(false, false);
		found[0] = gc.menuGUI.offlineSaveValid;
		foreach (bool invalidate in new[] { false, true })
		{
			using (FileStream stream = File.Create(file))
			{
				new BinaryFormatter().Serialize(stream, new SaveGameData { invalidate = invalidate, curLevel = 2 });
			}
			saveGame.IsValid(false, false);
			found[invalidate ? 2 : 1] = gc.menuGUI.offlineSaveValid;
		}
		// Plain text does not deserialize. It must be treated as no save, leaving 1, not throw.
		File.WriteAllText(file, "not a saved run");
		saveGame.IsValid(false, false);
		found[3] = gc.menuGUI.offlineSaveValid;
		File.Delete(file);
		Assert.Equal(new[] { 1, 2, 1, 1 }, found);
	}
}
