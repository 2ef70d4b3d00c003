using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SettingsJobTests
{
	// A gameplay setting changed in the settings menu is saved on Done, and the next start loads it instead of making new settings.
	[Fact]
	public void ChangedSettingIsSavedAndLoadedAtNextStart()
	{
		// Sixty frames reach the title menu; the settings and gameplay menus each get five frames
		// to open.
		string open = "frames 60\nclick SettingsButton\nframes 5\nclick GameplayButton\nframes 5\n";
		// One click turns auto aim off from its default On; Done writes the file before quit.
		GameRun first = GameRun.Start(open + "click AutoAimButton\nframes 2\nscreen\nclick DoneButtonGameplay\nframes 10\nquit\n");
		Assert.Contains("CREATE SETTINGS FILE", first.Output);
		Assert.EndsWith("Off", first.Shown("AutoAimButton", "Text2"));
		// The same data directory, so this start finds the file the first one wrote.
		GameRun second = GameRun.Start(open + "screen\nquit\n", dataDir: first.DataDir);
		Assert.DoesNotContain("CREATE SETTINGS FILE", second.Output);
		Assert.EndsWith("Off", second.Shown("AutoAimButton", "Text2"));
	}
	// After the first start's tutorial is skipped, the title menu's settings changed (blood, the sound volume, lighting, which
	// reloads the menu, a language and fan translations, which reload it too) show as changed after a restart, and the language is kept.
	[Fact]
	public void SettingsComeBackAfterRestart()
	{
		// Only the first start on new data shows the graphics prompt and the tutorial; the later
		// starts below open on the title menu.
		GameRun first = GameRun.Start("frames 60\nclick DoneButtonGraphics\nframes 5\nclick YesButton\nframes 120\npress Menu\nframes 10\n"
			+ "click StartNewGame\nframes 10\nclick YesButton\nframes 60\nquit\n");
		string open = "frames 60\nclick SettingsButton\nframes 5\nclick GameplayButton\nframes 5\n";
		// One screen each of the gameplay, audio, languages and graphics menus, in that order, so
		// screen indices 0 to 3 are those menus in both later starts.
		string shown = "screen\nclick DoneButtonGameplay\nframes 5\nclick AudioButton\nframes 5\nscreen\nclick DoneButtonAudio\nframes 5\n"
			+ "click LanguagesButton\nframes 5\nscreen\nclick DoneButtonLanguages\nframes 5\nclick GraphicsButton\nframes 5\nscreen\n";
		// Blood is clicked before the screens, so screen 0 already shows it off; the other changes
		// come after them and only show in the third start. Lighting and the language reload the
		// menu, hence the 60-frame waits.
		GameRun second = GameRun.Start(open + "click BloodButton\n" + shown + "click LightingButton\nclick DoneButtonGraphics\nframes 60\n"
			+ "click LanguagesButton\nframes 5\nclick GermanButton\nframes 60\nclick FanTranslationsOnButton\nframes 60\nclick DoneButtonLanguages\nframes 5\n"
			+ "click AudioButton\nframes 5\nclick SFXVolumeButton\nclick DoneButtonAudio\nframes 5\nquit\n", dataDir: first.DataDir);
		Assert.EndsWith("Off", second.Shown("BloodButton", "Text2", 0));
		// Taken before the click; the third start's 75 shows that one click adds 5.
		Assert.Equal("70", second.Shown("SFXVolumeButton", "Text2", 1));
		Assert.EndsWith("Off", second.Shown("FanTranslationsOnButton", "Text2", 2));
		Assert.EndsWith("Full", second.Shown("LightingButton", "Text2", 3));
		GameRun third = GameRun.Start(open + shown + "quit\n", dataDir: first.DataDir);
		Assert.EndsWith("Off", third.Shown("BloodButton", "Text2", 0));
		Assert.Equal("75", third.Shown("SFXVolumeButton", "Text2", 1));
		Assert.EndsWith("On", third.Shown("FanTranslationsOnButton", "Text2", 2));
		Assert.EndsWith("Medium", third.Shown("LightingButton", "Text2", 3));
		// The language is kept as text in the settings file.
		Assert.Contains("german", File.ReadAllText(third.DataFile("CloudData/GameSettings.dat")));
	}

	// "Split" chosen for two players in the settings gives their floor two cameras in place of the shared one, the second on player 2.
	[Fact]
	public void SplitScreenSettingGivesTwoPlayerFloorTwoCameras()
	{
		// Two clicks step the camera setting to Split; ControllerSelect2 and StartButton2 start
		// with a second player.
		GameRun run = GameRun.Start("frames 30\nclick SettingsButton\nframes 5\nclick GameplayButton\nframes 5\nclick CoopCameraButton\nclick CoopCameraButton\nframes 5\nscreen\n"
			+ "click DoneButtonGameplay\nframes 10\nclick StartNewGame\nclick HomeBaseButton\nclick ControllerSelect2\nclick StartButton2\nframes 100\nhold MoveUpK\nframes 78\nrelease MoveUpK\n"
			+ "press InteractK\nframes 10\nclick CharacterSelectSlot (2.6)\nframes 2\nclick CharacterSelectSlot (2.6)\nframes 5\npress InteractJ\nframes 250\npos Player2\npos Camera*\nquit\n");
		Assert.Equal("E_Split", run.Shown("CoopCameraButton", "Text2"));
		// No shared camera remains.
		Assert.Empty(run.Positions("Camera"));
		Assert.Single(run.Positions("CameraS1"));
		// The second split camera sits where player 2 is.
		Assert.Equal(run.Positions("Player2")[0], Assert.Single(run.Positions("CameraS2")));
		Assert.DoesNotContain("Exception", run.Output);
	}

	// Error path: a damaged settings file is reported, and the game still reaches the menus with the default settings.
	[Fact]
	public void DamagedSettingsFileFallsBackToDefaults()
	{
		string dir = GameRun.NewDataDir();
		Directory.CreateDirectory(Path.Combine(dir, "CloudData"));
		// Not a serialized settings file, so loading it fails.
		File.WriteAllText(Path.Combine(dir, "CloudData/GameSettings.dat"), "damaged");
		GameRun run = GameRun.Start("frames 60\nclick SettingsButton\nframes 5\nclick GameplayButton\nframes 5\nscreen\nquit\n", dataDir: dir);
		Assert.Contains("Failed to Load GameSettings", run.Output);
		Assert.Contains("StartNewGame [button]", run.Screen);
		// On is auto aim's default.
		Assert.EndsWith("On", run.Shown("AutoAimButton", "Text2"));
	}
	// A fan translation file with a row that has no translation column still loads its later rows when fan translations go on.
	[Fact]
	public void FanTranslationRowWithoutTranslationKeepsLaterRows()
	{
		string dir = GameRun.NewDataDir();
		Directory.CreateDirectory(Path.Combine(dir, "Localization"));
		// The "Done" row has no Translation column; the "On" row after it carries the text
		// asserted below.
		File.WriteAllText(Path.Combine(dir, "Localization/SOR Names - InterfaceNameDB.csv"), "Key,English,Translation\nDone,Done\nOn,On,Ein\n");
		GameRun run = GameRun.Start("frames 60\nclick SettingsButton\nframes 5\nclick LanguagesButton\nframes 5\nclick FanTranslationsOnButton\nframes 60\nscreen\nquit\n", dataDir: dir);
		Assert.Equal("Ein", run.Shown("FanTranslationsOnButton", "Text2"));
		Assert.DoesNotContain("Exception", run.Output);
	}
	// The control setup menu switches trackpad mode on and the keyboard camera speed up; Done keeps them for the next start.
	[Fact]
	public void ControlSetupChangesAreKeptForNextStart()
	{
		string open = "frames 30\nclick SettingsButton\nframes 5\nclick ControlSetupButton\nframes 5\n";
		GameRun first = GameRun.Start(open + "screen\nclick TrackpadModeButton\nclick CameraSpeedKeyboardButton\nframes 5\nscreen\n"
			+ "click DoneButtonControlSetup\nframes 10\nquit\n");
		Assert.EndsWith("Off", first.Shown("TrackpadModeButton", "Text2", 0));
		Assert.EndsWith("On", first.Shown("TrackpadModeButton", "Text2"));
		Assert.NotEqual(first.Shown("CameraSpeedKeyboardButton", "Text2", 0), first.Shown("CameraSpeedKeyboardButton", "Text2"));
		GameRun second = GameRun.Start(open + "screen\nquit\n", dataDir: first.DataDir);
		Assert.EndsWith("On", second.Shown("TrackpadModeButton", "Text2"));
		Assert.Equal(first.Shown("CameraSpeedKeyboardButton", "Text2"), second.Shown("CameraSpeedKeyboardButton", "Text2"));
	}

	// Reset Controls, once confirmed, shows the keyboard's keys; a key row asks for the new key until one is pressed. With the
	// controller type set to Gamepad, Attack can't be changed (closing that notice selects the player number), and the title menu
	// goes by the menu keys: Up, Down and Submit open Settings.
	[Fact]
	public void ControlsResetShowKeysAndGamepadNavigatesMenu()
	{
		// YesButton confirms the reset, Z answers the key prompt, and the controller type button
		// sets Gamepad before Attack is clicked.
		GameRun run = GameRun.Start("frames 30\nclick SettingsButton\nclick ControlSetupButton\nclick ResetControlsButton\nclick YesButton\nframes 2\nscreen\n"
			+ "click KeyStats\nframes 2\nscreen\npress Z\nframes 2\nclick ControllerTypeButton\nclick KeyAttack\nframes 2\nscreen\nclick OKButton\n"
			+ "click DoneButtonControlSetup\nclick DoneButtonSettings\nframes 30\nscreen\npress MenuUpJ\nframes 2\npress MenuDownJ\nframes 2\npress UISubmit\nframes 5\nscreen\nquit\n");
		Assert.DoesNotContain("Exception", run.Output);
		Assert.Equal("W", run.Shown("KeyUp", "Text2", 0));
		Assert.Equal("C", run.Shown("KeyStats", "Text2", 0));
		Assert.Equal("E_ChangeKey", run.Shown("ScreenBlocker", "Text", 1));
		// Screen 2 comes after Z was pressed, so the prompt is gone.
		Assert.DoesNotContain("ScreenBlocker", run.Screens[2]);
		Assert.Equal("E_CantChangeControlsSpecific", run.Shown("Notification", "Text", 2));
		// Screen 3 is taken before the menu keys, the last screen after them.
		Assert.DoesNotContain("\n    Settings\n", run.Screens[3]);
		Assert.Contains("\n    Settings\n", run.Screen);
	}

	// Delete Save Data asks twice, then deletes the saved run and the unlocks and goes back to the title menu.
	[Fact]
	public void DeleteSaveDataAsksTwiceThenDeletesTheSavedRun()
	{
		string dir = GameRun.NewDataDir();
		Directory.CreateDirectory(Path.Combine(dir, "CloudData"));
		using (FileStream file = File.Create(Path.Combine(dir, "CloudData/SavedGame.dat")))
		{
			// An empty SaveGameData written the way the game reads it, so there is a saved run to
			// delete.
			new BinaryFormatter().Serialize(file, new SaveGameData());
		}
		GameRun run = GameRun.Start("frames 30\nclick SettingsButton\nframes 5\nclick GameplayButton\nframes 5\nclick DeleteSaveDataButton\nframes 5\n"
			+ "screen\nclick YesButton\nframes 5\nscreen\nclick YesButton\nframes 60\nscreen\nquit\n", dataDir: dir);
		Assert.NotEmpty(run.Shown("YesNoScreen", "Text", 0));
		// The two prompts differ, so both confirmations were asked.
		Assert.NotEqual(run.Shown("YesNoScreen", "Text", 0), run.Shown("YesNoScreen", "Text", 1));
		Assert.False(File.Exists(run.DataFile("CloudData/SavedGame.dat")));
		Assert.DoesNotContain("YesNoScreen", run.Screen);
		Assert.Contains("StartNewGame [button]", run.Screen);
	}
}
