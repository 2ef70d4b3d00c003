using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class MultJobTests
{
	private const string LANHost = "frames 30\nclick StartNewGame\nclick MultiplayerMenuButton\nclick MultiplayerLANButton\ntype LANPlayerNameField Bob\n"
		+ "click StartLANHostButton\nframes 120\n";

	// Job 39: hosting a LAN game closes the title menu; the host's player joins under its LAN name, gets the HUD, and play runs
	// without errors.
	[Fact]
	public void LANHostJoinsWithHudAndNoErrors()
	{
		GameRun run = GameRun.Start(LANHost + "frames 60\nscreen\npos Player1\nquit\n");
		string play = run.Output.Substring(run.Output.IndexOf("> click StartLANHostButton"));
		Assert.Contains("*** SERVER CONNECTED ***", play);
		Assert.DoesNotContain("Exception", play);
		Assert.DoesNotContain("StartNewGame [button]", run.Screen);
		Assert.Matches(@"\d+/\d+$", run.Shown("HealthBar", "HealthBarText"));
		Assert.Contains("<color=cyan>Bob </color><color=yellow>E_MultMsg_JoinedGame</color>", run.Shown("ChatlogContent", "ChatlogText"));
		Assert.Single(run.Positions("Player1"));
	}

	// Job 39: a LAN client to a host that is not there, on this machine, waits under Connecting after its connection fails; Cancel
	// goes back; hosting an online match fails as with no network and says so.
	[Fact]
	public void LANClientAndOnlineHostFailWithoutNetwork()
	{
		GameRun run = GameRun.Start("frames 30\nclick StartNewGame\nclick MultiplayerMenuButton\nclick MultiplayerLANButton\ntype LANPlayerNameField Bob\n"
			+ "type LANClientAddressField 127.0.0.1\nclick StartLANClientButton\nframes 30\nscreen\nclick CancelConnectingButton\nclick GoBackButtonMultiplayerLAN\n"
			+ "click MultiplayerHostButton\ntype HostPlayerNameField Bob\ntype HostNameField Game1\nclick StartHostMatchButton\nframes 30\nscreen\nquit\n");
		Assert.Contains("could not connect to 127.0.0.1:7777", run.Output);
		Assert.Contains("DISCONNECTED FROM SERVER", run.Output);
		Assert.Contains("CancelConnectingButton [button]", run.Screens[0]);
		Assert.Equal("E_CreateMatchFailed", run.Shown("Notification", "Text"));
		Assert.Contains("StartHostMatchButton", run.Screens[1]);
	}

	// Job 40: in a LAN game the Chat key opens the chat input; Return sends the typed line, which shows in the chat log under the
	// player's name.
	[Fact]
	public void ChatLineShowsInChatlog()
	{
		GameRun run = GameRun.Start(LANHost + "press ChatK\nframes 5\ntype ChatlogInput hello there\npress Return\nframes 5\nscreen\nquit\n");
		Assert.EndsWith("<color=cyan>Bob</color> hello there", run.Shown("ChatlogContent", "ChatlogText"));
		Assert.Contains("ChatlogInput [field \"\"]", run.Screen);
	}

	// ObjectMult: the full state that a host sends for an agent (names, ids, position, health) comes back whole through
	// NetworkWriter and NetworkReader.
	[Fact]
	public void ObjectMultFullStateRoundTrips()
	{
		ObjectMult sent = new GameObject("Sent").AddComponent<ObjectMult>();
		sent.NetworkplayerUniqueID = "Bob";
		sent.NetworkagentName = "Soldier";
		sent.multPos = new Vector2(7f, 1f);
		sent.currentHealth = 80;
		sent.employerID = new NetworkInstanceId(12);
		NetworkWriter writer = new NetworkWriter();
		Assert.True(sent.OnSerialize(writer, true));
		ObjectMult got = new GameObject("Got").AddComponent<ObjectMult>();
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
		Assert.True(sent.OnSerialize(writer, false));
		ObjectMult got = new GameObject("Got").AddComponent<ObjectMult>();
		got.agentName = "Soldier";
		got.OnDeserialize(new NetworkReader(writer), false);
		Assert.Equal("Bob", got.playerUniqueID);
		Assert.Equal("Soldier", got.agentName);
	}
}
