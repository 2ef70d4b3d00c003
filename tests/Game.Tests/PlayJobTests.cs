using System.Collections.Generic;
using System.Numerics;
using System.Text.RegularExpressions;
using Xunit;

public class PlayJobTests
{
	private const string NewGame = "frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton\nframes 60\n";

	// A new game from the title menu goes through BetweenLevels to the Home Base, with the player's agent and its HUD.
	[Fact]
	public void NewGameReachesHomeBaseWithPlayer()
	{
		GameRun run = GameRun.Start(NewGame + "screen\npos Player1\nquit\n");
		Assert.Contains("In Between", run.Output);
		Assert.DoesNotContain("StartNewGame [button]", run.Screen);
		// The health text must end in two numbers joined by a slash.
		Assert.Matches(@"\d+/\d+$", run.Shown("HealthBar", "HealthBarText"));
		Assert.Single(run.Positions("Player1"));
	}

	// A Home Base for 2 players (the second on a gamepad) and for 4 loads with a HUD for each player and no panel that nothing
	// opened, each moving on its own controls, and 600 frames pass with no exception; then the gamepad players punch, and at the elevator
	// open the character select.
	[Fact]
	public void HomeBaseForTwoAndFourPlayersLoadsAndEachMoves()
	{
		// Player 1 moves on the keyboard keys and the others on the gamepad's vertical axis.
		// "-MoveXJ" holds that axis the negative way. After the punch, 13 frames left and 48 up
		// take the gamepad players to the elevator, where InteractJ opens the character select.
		string walk = "pos Player*\nhold MoveRightK\nframes 30\nrelease MoveRightK\nhold MoveYJ\nframes 30\nrelease MoveYJ\nframes 30\npos Player*\nframes 500\nscreen\n"
			+ "press AttackJ\nframes 10\nhold -MoveXJ\nframes 13\nrelease -MoveXJ\nhold MoveYJ\nframes 48\nrelease MoveYJ\npress InteractJ\nframes 10\nscreen\nquit\n";
		// ControllerSelect2 puts the second player on a gamepad before the two-player start. The
		// four-player start needs no such step.
		GameRun two = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick ControllerSelect2\nclick StartButton2\nframes 100\n" + walk);
		GameRun four = GameRun.Start("frames 30\nclick StartNewGame\nclick HomeBaseButton\nclick StartButton4\nframes 100\n" + walk);
		foreach ((GameRun run, int players) in new[] { (two, 2), (four, 4) })
		{
			Assert.DoesNotContain("Exception", run.Output);
			Assert.DoesNotContain("Error in GunUpdate", run.Output);
			// Screen 0 must show one health bar per player.
			Assert.Equal(players, Regex.Matches(run.Screens[0], "HealthBarText: \"E_Health: \\d+/\\d+\"").Count);
			Assert.DoesNotContain("\n  CharacterCreation\n", run.Screens[0]);
			Assert.DoesNotContain("\n  DialogueBox\n", run.Screens[0]);
			Assert.DoesNotContain("ThrownItemTarget", run.Screens[0]);
			Assert.Contains("\n  CharacterSelectMenu\n", run.Screens[1]);
			// Only X is checked for player 1 and only Y for the rest, matching the keys each one
			// holds.
			Assert.True(run.Positions("Player1")[1].X > run.Positions("Player1")[0].X + 1, run.Output);
			for (int p = 2; p <= players; p++)
			{
				Assert.True(run.Positions("Player" + p)[1].Y > run.Positions("Player" + p)[0].Y + 1, "Player" + p + ": " + string.Join(", ", run.Positions("Player" + p)));
			}
		}
	}

	// On a 4:3 screen (a new resolution not kept) with the four-player camera set to Split, a Home Base for 4 warns that it can't
	// split the screen, and accepting the warning starts it for 4 players.
	[Fact]
	public void HomeBaseForFourStartsForFourAfterTheSplitScreenWarning()
	{
		GameRun run = GameRun.Start("frames 30\nclick SettingsButton\nclick GraphicsButton\nclick ResolutionButton\nframes 2\nclick DoneButtonGraphics\nframes 5\nclick NoButton\n"
			+ "frames 5\nclick GameplayButton\nclick FourPlayerCameraButton\nclick DoneButtonGameplay\nclick DoneButtonSettings\nframes 5\n"
			+ "click StartNewGame\nclick HomeBaseButton\nclick StartButton4\nframes 5\nscreen\nclick YesButton\nframes 150\nscreen\nquit\n");
		// Screen 0 is the warning and screen 1 comes after Yes.
		Assert.Equal("E_CantDoSplitScreen", run.Shown("YesNoScreen", "Text", 0));
		Assert.Equal(4, Regex.Matches(run.Screens[1], "HealthBarText: \"E_Health: \\d+/\\d+\"").Count);
	}

	// Held movement keys move the player's agent right, then up, and the camera follows it; held right on, it stops at the Home
	// Base's east wall (its west face at x 19.52) and, with up held too, slides up along it.
	[Fact]
	public void HeldKeysMovePlayerAndCameraFollows()
	{
		string look = "pos Player1\npos Camera\n";
		GameRun run = GameRun.Start(NewGame + look + "hold MoveRightK\nframes 30\nrelease MoveRightK\nframes 30\n" + look
			+ "hold MoveUpK\nframes 30\nrelease MoveUpK\nframes 30\n" + look + "hold MoveRightK\nframes 150\n" + look
			+ "hold MoveUpK\nframes 30\nrelease MoveUpK\nrelease MoveRightK\n" + look + "quit\n");
		List<Vector2> agent = run.Positions("Player1");
		List<Vector2> camera = run.Positions("Camera");
		// The other axis must be exactly equal: holding one key leaves the other coordinate
		// unchanged.
		Assert.True(agent[1].X > agent[0].X + 1 && agent[1].Y == agent[0].Y, "right: " + agent[0] + " -> " + agent[1]);
		Assert.True(agent[2].Y > agent[1].Y + 1 && agent[2].X == agent[1].X, "up: " + agent[1] + " -> " + agent[2]);
		Assert.True(camera[1].X > camera[0].X && camera[2].Y > camera[1].Y, "camera: " + string.Join(", ", camera));
		// The agent must end more than 2 past agent[2] and below 19.32, at least 0.2 short of the
		// wall's face.
		Assert.True(agent[3].X > agent[2].X + 2 && agent[3].X < 19.52f - 0.2f, "to the wall: " + agent[2] + " -> " + agent[3]);
		// X stays exactly the same while the agent slides up, so the wall holds it.
		Assert.True(agent[4].Y > agent[3].Y + 0.5f && agent[4].X == agent[3].X, "along the wall: " + agent[3] + " -> " + agent[4]);
	}

	// Escape closes the title's settings; in play the Menu key pauses play under the main menu (held keys move
	// nothing) and Resume closes it; from the pause, UICancel closes the key bindings (ControlSetup2), Escape the control setup, then the
	// settings, and the Menu key leaves the pause, and play goes on.
	[Fact]
	public void MenuKeyPausesAndBackKeysCloseTheMenus()
	{
		string walk = "pos Player1\nhold MoveRightK\nframes 30\nrelease MoveRightK\npos Player1\n";
		string back = "press Menu\nframes 10\nclick ReadThisButton\nclick ControlSetupButton\nclick ControlSetup2Button\nframes 5\nscreen\npress UICancel\nframes 5\nscreen\n"
			+ "press Escape\nframes 5\nscreen\npress Escape\nframes 5\nscreen\npress Menu\nframes 10\nscreen\n";
		// Substring(10) drops the leading "frames 30\n", 10 characters, since the title menu has
		// already been waited on.
		GameRun run = GameRun.Start("frames 30\nclick SettingsButton\nframes 5\npress Escape\nframes 5\nscreen\n" + NewGame.Substring(10) + "press Menu\nframes 10\nscreen\n"
			+ walk + "click ResumeGame\nframes 10\nscreen\n" + walk + back + walk + "quit\n");
		// Positions 0 and 1 are the paused walk, 2 and 3 come after Resume, and 4 and 5 come after
		// leaving the pause through back.
		List<Vector2> agent = run.Positions("Player1");
		Assert.DoesNotContain("\n    Settings\n", run.Screens[0]);
		Assert.Contains("ResumeGame [button]", run.Screens[1]);
		// Held keys under the pause menu leave the position unchanged.
		Assert.Equal(agent[0], agent[1]);
		Assert.DoesNotContain("ResumeGame [button]", run.Screens[2]);
		Assert.True(agent[3].X > agent[2].X + 1, "after resume: " + agent[2] + " -> " + agent[3]);
		// Screens 3 to 7 follow back in order: ControlSetup2 open, then after UICancel, after the
		// first Escape, after the second Escape, and after Menu.
		Assert.Contains("\n      ControlSetup2\n", run.Screens[3]);
		Assert.Contains("\n    ControlSetup\n", run.Screens[4]);
		Assert.DoesNotContain("\n      ControlSetup2\n", run.Screens[4]);
		Assert.Contains("\n    Settings\n", run.Screens[5]);
		Assert.DoesNotContain("\n    ControlSetup\n", run.Screens[5]);
		Assert.DoesNotContain("\n    Settings\n", run.Screens[6]);
		Assert.Contains("ResumeGame [button]", run.Screens[6]);
		Assert.DoesNotContain("ResumeGame [button]", run.Screens[7]);
		Assert.True(agent[5].X > agent[4].X + 1, "after the pause: " + agent[4] + " -> " + agent[5]);
	}
}
