/*
 * Saves and loads two settings records between gc.sessionDataBig and storage. The game settings
 * record has one file per save slot. The tech settings record has a single shared file. On desktop
 * and fakeConsole builds the records are binary files under a data root; on real consoles they go
 * through gc.consoleFunctions. Saving is deferred: a busy flag plus a coroutine snapshot the
 * session at end of frame, write through a temp file and File.Replace, and refresh a two-step
 * backup chain a second later. Loading runs LoadX then LoadX2, falls back to the older backup,
 * then to rewriting defaults with CreateX, which reloads through the same path. Console load
 * results come back through ConsoleDataLoadCompleted or ConsoleDataLoadFailed, which route by
 * purpose string to the matching continuation here or in other components.
 */
using System; 
using System.Collections; 
using System.Collections.Generic; 
using System.IO; 
using System.Linq; 
using System.Net.NetworkInformation; 
using System.Net.Sockets; 
using System.Runtime.Serialization.Formatters; 
using System.Runtime.Serialization.Formatters.Binary; 
using Rewired; 
using UnityEngine; 
using UnityEngine.SceneManagement; 
using UnityEngine.UI; 
/// <summary>
/// Saves, backups and delayed work run as coroutines started on this component, so deactivating its
/// GameObject or destroying it stops any pending write or backup.
/// </summary>
public class SaveLoad : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake, but most methods re-read GameController.gameController before use.
	/// SaveSettings, SaveTechSettings(bool), LoadNormalSettingsNoFile and the two console
	/// dispatchers use the cached value as it stands.
	/// </summary>
	private GameController gc;
	/// <summary>
	/// Raised each time CreateSettingsFile or CreateTechSettingsFile catches a write failure, and
	/// never reset here. LoadTechSettings2 stops auto-creating a missing tech file once it reaches
	/// 5, which bounds the missing, create, fail, reload cycle to five rounds.
	/// </summary>
	public int couldNotCreateFile;
	/// <summary>
	/// True from a SaveSettings call until SaveSettings2 resumes at end of frame. Calls made in
	/// between are dropped, so several calls in one frame give a single write holding the latest
	/// values.
	/// </summary>
	public bool savingSettings;
	/// <summary>
	/// Same guard for tech settings. The firstTime argument of a dropped call is ignored, so it
	/// only takes effect if the session flag is already set.
	/// </summary>
	public bool savingTechSettings;
	/// <summary>
	/// Set as soon as LoadSettings2 runs, before the read is tried. It means a load attempt
	/// finished, including failure and fallback, not that values came from a file.
	/// </summary>
	public bool loadedSettings;
	/// <summary>
	/// Set as soon as LoadTechSettings2 runs, with the same meaning as loadedSettings.
	/// </summary>
	public bool loadedTechSettings;
	/// <summary>
	/// Build strings compared with the currentVersion stored in the tech file. A match makes
	/// LoadTechSettings2 rewrite both settings files with defaults and invalidate both saved-game
	/// kinds.
	/// </summary>
	public List<string> buildsToBeCleared = new List<string>();
	/// <summary>
	/// A match sets playerControl.resetControls. This list holds every entry of buildsToBeCleared
	/// plus more, so any build whose settings are wiped also has its controls reset.
	/// </summary>
	public List<string> controlsToBeCleared = new List<string>();
	/// <summary>
	/// The lists must be filled before LoadTechSettings2 runs its version check. A load before this
	/// Awake would see empty lists and skip the resets, except for a null stored version, which
	/// resets regardless.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.SetBuildsToBeCleared();
	}
	/// <summary>
	/// Appends without clearing, so a second call duplicates entries, which Contains tolerates.
	/// Entries must equal the stored version text exactly, including case and spaces, since
	/// List.Contains uses ordinal string equality.
	/// </summary>
	public void SetBuildsToBeCleared()
	{
		
		this.buildsToBeCleared.Add("IGF Alpha");
		this.buildsToBeCleared.Add("Alpha 2");
		this.buildsToBeCleared.Add("Alpha 3");
		this.buildsToBeCleared.Add("Alpha 4");
		this.buildsToBeCleared.Add("Alpha 5");
		this.buildsToBeCleared.Add("Alpha 6");
		this.buildsToBeCleared.Add("Alpha 7");
		this.buildsToBeCleared.Add("Alpha 8");
		this.buildsToBeCleared.Add("Alpha 9");
		this.buildsToBeCleared.Add("Alpha 10");
		this.buildsToBeCleared.Add("Alpha 11");
		this.buildsToBeCleared.Add("Alpha 12");
		this.buildsToBeCleared.Add("Alpha 13");
		this.buildsToBeCleared.Add("Alpha 14");
		this.buildsToBeCleared.Add("Alpha 14.9");
		this.buildsToBeCleared.Add("Alpha 14.91");
		this.buildsToBeCleared.Add("Alpha 15b1");
		this.buildsToBeCleared.Add("Alpha 15b2");
		this.buildsToBeCleared.Add("Alpha 15b3");
		this.buildsToBeCleared.Add("Alpha 15b4");
		this.buildsToBeCleared.Add("Alpha 15b5");
		this.buildsToBeCleared.Add("Alpha 15b6");
		this.buildsToBeCleared.Add("Alpha 15b7");
		this.buildsToBeCleared.Add("Alpha 15b8");
		this.buildsToBeCleared.Add("Alpha 15b9");
		this.buildsToBeCleared.Add("Alpha 15b10");
		this.buildsToBeCleared.Add("Alpha 15b11");
		this.buildsToBeCleared.Add("Alpha 15b12");
		this.buildsToBeCleared.Add("Alpha 15b13");
		this.buildsToBeCleared.Add("Alpha 15b14");
		this.buildsToBeCleared.Add("Alpha 15b15");
		this.buildsToBeCleared.Add("Alpha 15b16");
		this.buildsToBeCleared.Add("Alpha 15b17");
		this.buildsToBeCleared.Add("Free 16");
		this.buildsToBeCleared.Add("Free 19");
		this.buildsToBeCleared.Add("Free 28");
		this.buildsToBeCleared.Add("Free 31");
		this.buildsToBeCleared.Add("Free 36");
        this.buildsToBeCleared.Add("Free 55");
		// The first entries here repeat buildsToBeCleared one for one, so those builds get both a
		// settings wipe and a controls reset.
		this.controlsToBeCleared.Add("IGF Alpha");
		this.controlsToBeCleared.Add("Alpha 2");
		this.controlsToBeCleared.Add("Alpha 3");
		this.controlsToBeCleared.Add("Alpha 4");
		this.controlsToBeCleared.Add("Alpha 5");
		this.controlsToBeCleared.Add("Alpha 6");
		this.controlsToBeCleared.Add("Alpha 7");
		this.controlsToBeCleared.Add("Alpha 8");
		this.controlsToBeCleared.Add("Alpha 9");
		this.controlsToBeCleared.Add("Alpha 10");
		this.controlsToBeCleared.Add("Alpha 11");
		this.controlsToBeCleared.Add("Alpha 12");
		this.controlsToBeCleared.Add("Alpha 13");
		this.controlsToBeCleared.Add("Alpha 14");
		this.controlsToBeCleared.Add("Alpha 14.9");
		this.controlsToBeCleared.Add("Alpha 14.91");
		this.controlsToBeCleared.Add("Alpha 15b1");
		this.controlsToBeCleared.Add("Alpha 15b2");
		this.controlsToBeCleared.Add("Alpha 15b3");
		this.controlsToBeCleared.Add("Alpha 15b4");
		this.controlsToBeCleared.Add("Alpha 15b5");
		this.controlsToBeCleared.Add("Alpha 15b6");
		this.controlsToBeCleared.Add("Alpha 15b7");
		this.controlsToBeCleared.Add("Alpha 15b8");
		this.controlsToBeCleared.Add("Alpha 15b9");
		this.controlsToBeCleared.Add("Alpha 15b10");
		this.controlsToBeCleared.Add("Alpha 15b11");
		this.controlsToBeCleared.Add("Alpha 15b12");
		this.controlsToBeCleared.Add("Alpha 15b13");
		this.controlsToBeCleared.Add("Alpha 15b14");
		this.controlsToBeCleared.Add("Alpha 15b15");
		this.controlsToBeCleared.Add("Alpha 15b16");
		this.controlsToBeCleared.Add("Alpha 15b17");
		this.controlsToBeCleared.Add("Free 16");
		this.controlsToBeCleared.Add("Free 19");
		this.controlsToBeCleared.Add("Free 28");
		this.controlsToBeCleared.Add("Free 31");
		this.controlsToBeCleared.Add("Free 36");
        this.controlsToBeCleared.Add("Free 55");
		// Entries from here on appear only in this list. A tech file stamped with one of them
		// keeps its settings, but the controls are reset.
		this.controlsToBeCleared.Add("Alpha 20");
		this.controlsToBeCleared.Add("Alpha 20b");
		this.controlsToBeCleared.Add("Alpha 20c");
		this.controlsToBeCleared.Add("Alpha 20d");
		this.controlsToBeCleared.Add("Alpha 20e");
		this.controlsToBeCleared.Add("Alpha 20f");
		this.controlsToBeCleared.Add("Alpha 20g");
		this.controlsToBeCleared.Add("Alpha 20h");
		this.controlsToBeCleared.Add("Alpha 20i");
		this.controlsToBeCleared.Add("Alpha 21");
		this.controlsToBeCleared.Add("Alpha 21b");
		this.controlsToBeCleared.Add("Alpha 22f");
		this.controlsToBeCleared.Add("Alpha 23");
		this.controlsToBeCleared.Add("Alpha 23b");
		this.controlsToBeCleared.Add("Alpha 23c");
		this.controlsToBeCleared.Add("Alpha 23d");
		this.controlsToBeCleared.Add("Alpha 23e");
		this.controlsToBeCleared.Add("Alpha 23f");
		this.controlsToBeCleared.Add("Alpha 24");
		this.controlsToBeCleared.Add("Alpha 24b");
		this.controlsToBeCleared.Add("Alpha 24c");
		this.controlsToBeCleared.Add("Alpha 25");
		this.controlsToBeCleared.Add("Alpha 25b");
		this.controlsToBeCleared.Add("Alpha 25c");
		this.controlsToBeCleared.Add("Alpha 26");
		this.controlsToBeCleared.Add("Alpha 27");
		this.controlsToBeCleared.Add("Alpha 28");
		this.controlsToBeCleared.Add("Alpha 28b");
		this.controlsToBeCleared.Add("Alpha 28c");
		this.controlsToBeCleared.Add("Alpha 28d");
		this.controlsToBeCleared.Add("Alpha 29");
		this.controlsToBeCleared.Add("Alpha 29b");
		this.controlsToBeCleared.Add("Alpha 29c");
		this.controlsToBeCleared.Add("Alpha 29d");
		this.controlsToBeCleared.Add("Alpha 29e");
		this.controlsToBeCleared.Add("Alpha 29f");
		this.controlsToBeCleared.Add("Alpha 29f1");
		this.controlsToBeCleared.Add("Alpha 29f2");
	}
	/// <summary>
	/// Nothing is saved while gc.debugMode is set. The write happens later in SaveSettings2, so the
	/// file is not yet updated when this returns.
	/// </summary>
	public void SaveSettings()
	{
		if (!this.savingSettings && !this.gc.debugMode)
		{
			this.savingSettings = true;
			base.StartCoroutine(this.SaveSettings2());
		}
	}
	/// <summary>
	/// Clears the busy flag first, so a call arriving during this write schedules a fresh save.
	/// Directory setup and file writing apply to non-console and fakeConsole builds; real consoles
	/// hand the record to consoleFunctions.
	/// </summary>
	public IEnumerator SaveSettings2()
	{
		// Waiting for end of frame lets every change made this frame land in the session before
		// the snapshot below.
		yield return new WaitForEndOfFrame();
		this.savingSettings = false;
		bool canContinue = true;
		// Re-read because the coroutine resumes a frame after it was started.
		this.gc = GameController.gameController;
		string myDataPath = Application.persistentDataPath;
		if (!this.gc.consoleVersion || this.gc.fakeConsole)
		{
			// Data root: MyDocuments plus gc.dataFolder only when usingMyDocuments is set and the
			// build is neither mac nor linux; otherwise persistentDataPath. The same test is
			// repeated in every save, load and create method, so all copies must change together
			// or files get written and read in different folders.
			if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
			{
				myDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
				if (!System.IO.Directory.Exists(string.Concat(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
					"/",
					this.gc.dataFolder,
					"/"
				})))
				{
					System.IO.Directory.CreateDirectory(string.Concat(new string[]
					{
						Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
						"/",
						this.gc.dataFolder,
						"/"
					}));
				}
			}
			// CloudData holds the main game settings files.
			if (!System.IO.Directory.Exists(myDataPath + "/CloudData/"))
			{
				System.IO.DirectoryInfo directoryInfo = System.IO.Directory.CreateDirectory(myDataPath + "/CloudData/");
			}
			// BackupData must exist before File.Replace below, which moves the old file into it.
			// CreateDirectory does nothing if the folder is already there.
			System.IO.Directory.CreateDirectory(myDataPath + "/BackupData/");
			// Checked again after creation. If the folder is still missing, the write is skipped
			// and any existing file stays as it was.
			if (!System.IO.Directory.Exists(myDataPath + "/CloudData/"))
			{
				Debug.LogError("Could not create directory");
				canContinue = false;
			}
		}
		if (canContinue)
		{
			try
			{
				// Field-by-field copy. A field added to SettingsSaveData must also be added to
				// LoadSettings2 and to the defaults in CreateSettingsFile, LoadSettingsNoFile and
				// LoadNormalSettingsNoFile, or it won't round-trip.
				SettingsSaveData settingsData = new SettingsSaveData();
				settingsData.musicVolume = this.gc.sessionDataBig.musicVolume;
				settingsData.SFXVolume = this.gc.sessionDataBig.SFXVolume;
				settingsData.gameLanguage = this.gc.sessionDataBig.gameLanguage;
				settingsData.screenShakeDisabled = this.gc.sessionDataBig.screenShakeDisabled;
				settingsData.freezeFramesDisabled = this.gc.sessionDataBig.freezeFramesDisabled;
				settingsData.damageNumbersDisabled = this.gc.sessionDataBig.damageNumbersDisabled;
				settingsData.objectGlowDisabled = this.gc.sessionDataBig.objectGlowDisabled;
				settingsData.autoSortInventory = this.gc.sessionDataBig.autoSortInventory;
				settingsData.autoAim = this.gc.sessionDataBig.autoAim;
				settingsData.pvp = this.gc.sessionDataBig.pvp;
				settingsData.trackpadMode = this.gc.sessionDataBig.trackpadMode;
				settingsData.showPlayerIdentifier = this.gc.sessionDataBig.showPlayerIdentifier;
				settingsData.timerOn = this.gc.sessionDataBig.timerOn;
				settingsData.multLANPlayerName = this.gc.sessionDataBig.multLANPlayerName;
				settingsData.multLANLevelSetting = this.gc.sessionDataBig.multLANLevelSetting;
				settingsData.multInternetLevelSetting = this.gc.sessionDataBig.multInternetLevelSetting;
				settingsData.multHostPort = this.gc.sessionDataBig.multHostPort;
				settingsData.multIPAddress = this.gc.sessionDataBig.multIPAddress;
				settingsData.multClientPort = this.gc.sessionDataBig.multClientPort;
				settingsData.multGameTitle = this.gc.sessionDataBig.multGameTitle;
				settingsData.multPassword = this.gc.sessionDataBig.multPassword;
				settingsData.multPlayerLimit = this.gc.sessionDataBig.multPlayerLimit;
				settingsData.multFilter = this.gc.sessionDataBig.multFilter;
				settingsData.slowMotionMenus = this.gc.sessionDataBig.slowMotionMenus;
				settingsData.slowMotionCinematic = this.gc.sessionDataBig.slowMotionCinematic;
				settingsData.autoEquipWeapons = this.gc.sessionDataBig.autoEquipWeapons;
				settingsData.bloodEnabled = this.gc.sessionDataBig.bloodEnabled;
				settingsData.soundWhenUnfocused = this.gc.sessionDataBig.soundWhenUnfocused;
				settingsData.alienFXEnabled = this.gc.sessionDataBig.alienFXEnabled;
				settingsData.splitScreenMode = this.gc.sessionDataBig.splitScreenMode;
				settingsData.splitScreenModeFourPlayer = this.gc.sessionDataBig.splitScreenModeFourPlayer;
				settingsData.cameraSpeedKeyboard = this.gc.sessionDataBig.cameraSpeedKeyboard;
				settingsData.cameraSpeedG1 = this.gc.sessionDataBig.cameraSpeedG1;
				settingsData.cameraSpeedG2 = this.gc.sessionDataBig.cameraSpeedG2;
				settingsData.cameraSpeedG3 = this.gc.sessionDataBig.cameraSpeedG3;
				settingsData.cameraSpeedG4 = this.gc.sessionDataBig.cameraSpeedG4;
				settingsData.vibrationG1 = this.gc.sessionDataBig.vibrationG1;
				settingsData.vibrationG2 = this.gc.sessionDataBig.vibrationG2;
				settingsData.vibrationG3 = this.gc.sessionDataBig.vibrationG3;
				settingsData.vibrationG4 = this.gc.sessionDataBig.vibrationG4;
				settingsData.buttonImagesG1 = this.gc.sessionDataBig.buttonImagesG1;
				settingsData.buttonImagesG2 = this.gc.sessionDataBig.buttonImagesG2;
				settingsData.buttonImagesG3 = this.gc.sessionDataBig.buttonImagesG3;
				settingsData.buttonImagesG4 = this.gc.sessionDataBig.buttonImagesG4;
				settingsData.swapMouseButtons = this.gc.sessionDataBig.swapMouseButtons;
				settingsData.minimapSetting = this.gc.sessionDataBig.minimapSetting;
				settingsData.twitchOn = this.gc.sessionDataBig.twitchOn;
				settingsData.twitchName = this.gc.sessionDataBig.twitchName;
				settingsData.twitchChannel = this.gc.sessionDataBig.twitchChannel;
				settingsData.twitchOAuth = this.gc.sessionDataBig.twitchOAuth;
				settingsData.twitchVoteDuration = this.gc.sessionDataBig.twitchVoteDuration;
				settingsData.twitchTraits = this.gc.sessionDataBig.twitchTraits;
				settingsData.twitchLevelFeelings = this.gc.sessionDataBig.twitchLevelFeelings;
				settingsData.twitchRewards = this.gc.sessionDataBig.twitchRewards;
				settingsData.fanTranslationsOn = this.gc.sessionDataBig.fanTranslationsOn;
				settingsData.specialCharacterSizeFitting = this.gc.sessionDataBig.specialCharacterSizeFitting;
				settingsData.usePolishCharacters = this.gc.sessionDataBig.usePolishCharacters;
				settingsData.regionSetting = this.gc.sessionDataBig.regionSetting;
				settingsData.joystickAssignments = this.gc.sessionDataBig.joystickAssignments;
				settingsData.proTips = this.gc.sessionDataBig.proTips;
				settingsData.earlyProTips = this.gc.sessionDataBig.earlyProTips;
				settingsData.finishedEarlyProTips = this.gc.sessionDataBig.finishedEarlyProTips;
				// The slot prefix gives each save slot its own GameSettings file. Tech settings
				// carry no prefix and are shared by all slots.
				string saveSlotText = this.gc.sessionDataBig.GetSaveSlotText();
				// Real consoles store the object under the prefixed name without an extension.
				// fakeConsole builds fall through to the file path below.
				if (this.gc.consoleVersion && !this.gc.fakeConsole)
				{
					this.gc.consoleFunctions.SaveData(settingsData, saveSlotText + "GameSettings");
				}
				else
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					// Serialization goes to Temp.dat first and the real file is swapped only after
					// it succeeds. An exception before the Replace lands in the catch and leaves
					// the previous GameSettings.dat in place.
					FileStream fileStream = File.Create(myDataPath + "/CloudData/Temp.dat");
					// File.Replace throws when the destination file does not exist, so the first
					// save creates an empty placeholder and closes it at once so Replace can take
					// it.
					if (!File.Exists(myDataPath + "/CloudData/" + saveSlotText + "GameSettings.dat"))
					{
						File.Create(myDataPath + "/CloudData/" + saveSlotText + "GameSettings.dat").Close();
					}
					binaryFormatter.Serialize(fileStream, settingsData);
					fileStream.Close();
					// Temp.dat becomes the slot's GameSettings.dat, and the file it replaces moves
					// to BackupData as the slot's BackupGameSettings.dat.
					File.Replace(myDataPath + "/CloudData/Temp.dat", myDataPath + "/CloudData/" + saveSlotText + "GameSettings.dat", myDataPath + "/BackupData/" + saveSlotText + "BackupGameSettings.dat");
					// Started as its own coroutine so the second backup step runs a second later
					// with the same record object.
					base.StartCoroutine(this.BackupGameSettings(myDataPath, saveSlotText, settingsData));
				}
			}
			catch
			{
				// Any exception in the copy or file steps is only logged; no retry is scheduled,
				// and the next SaveSettings call tries again.
				Debug.LogError("Couldn't save settings data!");
			}
		}
	}
	/// <summary>
	/// Trace for save N: SaveSettings2 has moved the old main file (N-1) to BackupGameSettings.dat.
	/// One second later this replaces it with N and pushes N-1 to BackupGameSettings2.dat.
	/// LoadSettings with secondTry reads BackupGameSettings2.dat, the previous save. On the very
	/// first save, BackupGameSettings2.dat receives the empty placeholder.
	/// </summary>
	private IEnumerator BackupGameSettings(string myDataPath, string saveSlot, SettingsSaveData data)
	{
		yield return new WaitForSeconds(1f);
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = System.IO.File.Create(myDataPath + "/BackupData/Temp.dat");
		bf.Serialize(file, data);
		file.Close();
		// Needs BackupGameSettings.dat to exist; the main Replace in SaveSettings2 has just
		// created it.
		File.Replace(myDataPath + "/BackupData/Temp.dat", myDataPath + "/BackupData/" + saveSlot + "BackupGameSettings.dat", myDataPath + "/BackupData/" + saveSlot + "BackupGameSettings2.dat");
		yield break;
	}
	/// <summary>
	/// Overload for callers that don't mark first-time setup.
	/// </summary>
	public void SaveTechSettings()
	{
		this.SaveTechSettings(false);
	}
	/// <summary>
	/// Same guard as SaveSettings: skipped in debugMode and at most one pending save per frame.
	/// </summary>
	public void SaveTechSettings(bool firstTime)
	{
		if (!this.savingTechSettings && !this.gc.debugMode)
		{
			this.savingTechSettings = true;
			base.StartCoroutine(this.SaveTechSettings2(firstTime));
		}
	}
	/// <summary>
	/// Snapshots the tech fields at end of frame. Unlike game settings, the file sits at the data
	/// root with no slot prefix, and only BackupData is created here.
	/// </summary>
	public IEnumerator SaveTechSettings2(bool firstTime)
	{
		yield return new WaitForEndOfFrame();
		this.savingTechSettings = false;
		this.gc = GameController.gameController;
		try
		{
			TechSettingsSaveData techSettingsData = new TechSettingsSaveData();
			// setupFirstTime is only ever raised on this path. Once the session flag is true,
			// every later save writes true; otherwise the record keeps the value new
			// TechSettingsSaveData gives it.
			if (firstTime || this.gc.sessionDataBig.setupFirstTime)
			{
				techSettingsData.setupFirstTime = true;
				this.gc.sessionDataBig.setupFirstTime = true;
			}
			techSettingsData.lightingType = this.gc.sessionDataBig.lightingType;
			techSettingsData.vSyncEnabled = this.gc.sessionDataBig.vSyncEnabled;
			techSettingsData.monitorNum = this.gc.sessionDataBig.monitorNum;
			techSettingsData.resNum = this.gc.sessionDataBig.resNum;
			techSettingsData.fullScreen = this.gc.sessionDataBig.fullScreen;
			techSettingsData.player1Controller = this.gc.sessionDataBig.player1Controller;
			techSettingsData.player2Controller = this.gc.sessionDataBig.player2Controller;
			techSettingsData.player1Keyboard = this.gc.sessionDataBig.player1Keyboard;
			techSettingsData.player1Gamepad = this.gc.sessionDataBig.player1Gamepad;
			techSettingsData.player2Gamepad = this.gc.sessionDataBig.player2Gamepad;
			// The running build's version stamp is what LoadTechSettings2 later compares with
			// gc.version, so any save after a build change clears the mismatch.
			techSettingsData.currentVersion = this.gc.version;
			// saveSlot lives here, not in the per-slot file, because it decides which slot's
			// GameSettings file is read.
			techSettingsData.saveSlot = this.gc.sessionDataBig.saveSlot;
			if (this.gc.consoleVersion && !this.gc.fakeConsole)
			{
				this.gc.consoleFunctions.SaveData(techSettingsData, "TechSettings");
			}
			else
			{
				string myDataPath = Application.persistentDataPath;
				if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
				{
					myDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
				}
				System.IO.Directory.CreateDirectory(myDataPath + "/BackupData/");
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				// Root Temp.dat is separate from the CloudData/Temp.dat that game settings use, so
				// the two main saves never share a temp file.
				FileStream fileStream = File.Create(myDataPath + "/Temp.dat");
				// Placeholder for the first save, as File.Replace needs an existing destination.
				if (!File.Exists(myDataPath + "/TechSettings.dat"))
				{
					File.Create(myDataPath + "/TechSettings.dat").Close();
				}
				binaryFormatter.Serialize(fileStream, techSettingsData);
				fileStream.Close();
				// The previous TechSettings.dat moves to BackupData as BackupTechSettings.dat.
				File.Replace(myDataPath + "/Temp.dat", myDataPath + "/TechSettings.dat", myDataPath + "/BackupData/BackupTechSettings.dat");
				base.StartCoroutine(this.BackupTechSettings(myDataPath, techSettingsData));
			}
		}
		catch
		{
			// Failures are logged only; the yield break below ends the coroutine either way.
			Debug.LogError("Couldn't save tech settings data!");
		}
		yield break;
	}
	/// <summary>
	/// Same chain as BackupGameSettings: after one second BackupTechSettings.dat holds the latest
	/// record and BackupTechSettings2.dat the one before it, which a secondTry load reads.
	/// </summary>
	private IEnumerator BackupTechSettings(string myDataPath, TechSettingsSaveData data)
	{
		yield return new WaitForSeconds(1f);
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = System.IO.File.Create(myDataPath + "/BackupData/Temp.dat");
		bf.Serialize(file, data);
		file.Close();
		File.Replace(myDataPath + "/BackupData/Temp.dat", myDataPath + "/BackupData/BackupTechSettings.dat", myDataPath + "/BackupData/BackupTechSettings2.dat");
		yield break;
	}
	/// <summary>
	/// Desktop checks whether the file exists and calls LoadSettings2 directly. Consoles pass the
	/// purpose "LoadSettings", which ConsoleDataLoadCompleted and ConsoleDataLoadFailed route to
	/// LoadSettings2. The path built here must match the one LoadSettings2 rebuilds.
	/// </summary>
	public void LoadSettings(bool secondTry)
	{
		this.gc = GameController.gameController;
		string saveSlotText = this.gc.sessionDataBig.GetSaveSlotText();
		// First try reads the main file; a second try reads BackupGameSettings2.dat, the previous
		// save, never BackupGameSettings.dat.
		string text = "/CloudData/" + saveSlotText + "GameSettings.dat";
		if (secondTry)
		{
			text = "/BackupData/" + saveSlotText + "BackupGameSettings2.dat";
		}
		if (this.gc.consoleVersion && !this.gc.fakeConsole)
		{
			// On consoles the local path is unused; LoadData decides whether the record was found.
			this.gc.consoleFunctions.LoadData(saveSlotText + "GameSettings", "LoadSettings", secondTry);
		}
		else
		{
			string text2 = Application.persistentDataPath;
			if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
			{
				text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
			}
			if (File.Exists(text2 + text))
			{
				this.LoadSettings2(secondTry, true, null);
			}
			else
			{
				this.LoadSettings2(secondTry, false, null);
			}
		}
	}
	/// <summary>
	/// foundFile false sends control to CreateSettingsFile. mySaveObject is used only on real
	/// consoles; other builds read the file named by the rebuilt path.
	/// </summary>
	public void LoadSettings2(bool secondTry, bool foundFile, object mySaveObject)
	{
		this.gc = GameController.gameController;
		string saveSlotText = this.gc.sessionDataBig.GetSaveSlotText();
		string text = "/CloudData/" + saveSlotText + "GameSettings.dat";
		if (secondTry)
		{
			text = "/BackupData/" + saveSlotText + "BackupGameSettings2.dat";
		}
		// Set before the read, so a caller polling it can't tell success from fallback.
		this.loadedSettings = true;
		if (foundFile)
		{
			try
			{
				SettingsSaveData settingsSaveData = null;
				if (this.gc.consoleVersion && !this.gc.fakeConsole)
				{
					// A wrong type throws InvalidCastException. A null object casts fine but
					// throws on the first field read below. Both are handled by the catch as a
					// failed load.
					settingsSaveData = (SettingsSaveData)mySaveObject;
				}
				else
				{
					string text2 = Application.persistentDataPath;
					if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
					{
						text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
					}
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					// Types in the stream are resolved through SaveDataBinder rather than the
					// formatter's default lookup.
					binaryFormatter.Binder = new SaveDataBinder();
					FileStream fileStream = File.Open(text2 + text, FileMode.Open);
					// The finally closes the stream even when Deserialize throws, so the file is
					// released before the catch retries or CreateSettingsFile overwrites it.
					try
					{
						settingsSaveData = (SettingsSaveData)binaryFormatter.Deserialize(fileStream);
					}
					finally
					{
						fileStream.Close();
					}
				}
				// Mirror of the copy in SaveSettings2; keep both lists in the same set of fields.
				this.gc.sessionDataBig.musicVolume = settingsSaveData.musicVolume;
				this.gc.sessionDataBig.SFXVolume = settingsSaveData.SFXVolume;
				this.gc.sessionDataBig.gameLanguage = settingsSaveData.gameLanguage;
				this.gc.sessionDataBig.screenShakeDisabled = settingsSaveData.screenShakeDisabled;
				this.gc.sessionDataBig.freezeFramesDisabled = settingsSaveData.freezeFramesDisabled;
				this.gc.sessionDataBig.damageNumbersDisabled = settingsSaveData.damageNumbersDisabled;
				this.gc.sessionDataBig.objectGlowDisabled = settingsSaveData.objectGlowDisabled;
				this.gc.sessionDataBig.autoSortInventory = settingsSaveData.autoSortInventory;
				this.gc.sessionDataBig.autoAim = settingsSaveData.autoAim;
				// A stored "Full" is loaded as "On"; any other value, null included, passes
				// through unchanged.
				if (this.gc.sessionDataBig.autoAim == "Full")
				{
					this.gc.sessionDataBig.autoAim = "On";
				}
				this.gc.sessionDataBig.pvp = settingsSaveData.pvp;
				this.gc.sessionDataBig.trackpadMode = settingsSaveData.trackpadMode;
				this.gc.sessionDataBig.showPlayerIdentifier = settingsSaveData.showPlayerIdentifier;
				this.gc.sessionDataBig.timerOn = settingsSaveData.timerOn;
				this.gc.sessionDataBig.multLANPlayerName = settingsSaveData.multLANPlayerName;
				this.gc.sessionDataBig.multLANLevelSetting = settingsSaveData.multLANLevelSetting;
				this.gc.sessionDataBig.multInternetLevelSetting = settingsSaveData.multInternetLevelSetting;
				this.gc.sessionDataBig.multHostPort = settingsSaveData.multHostPort;
				this.gc.sessionDataBig.multIPAddress = settingsSaveData.multIPAddress;
				this.gc.sessionDataBig.multClientPort = settingsSaveData.multClientPort;
				this.gc.sessionDataBig.multGameTitle = settingsSaveData.multGameTitle;
				this.gc.sessionDataBig.multPassword = settingsSaveData.multPassword;
				this.gc.sessionDataBig.multPlayerLimit = settingsSaveData.multPlayerLimit;
				this.gc.sessionDataBig.multFilter = settingsSaveData.multFilter;
				this.gc.sessionDataBig.slowMotionMenus = settingsSaveData.slowMotionMenus;
				this.gc.sessionDataBig.slowMotionCinematic = settingsSaveData.slowMotionCinematic;
				this.gc.sessionDataBig.autoEquipWeapons = settingsSaveData.autoEquipWeapons;
				this.gc.sessionDataBig.bloodEnabled = settingsSaveData.bloodEnabled;
				this.gc.sessionDataBig.soundWhenUnfocused = settingsSaveData.soundWhenUnfocused;
				this.gc.sessionDataBig.alienFXEnabled = settingsSaveData.alienFXEnabled;
				this.gc.sessionDataBig.splitScreenMode = settingsSaveData.splitScreenMode;
				this.gc.sessionDataBig.splitScreenModeFourPlayer = settingsSaveData.splitScreenModeFourPlayer;
				this.gc.sessionDataBig.cameraSpeedKeyboard = settingsSaveData.cameraSpeedKeyboard;
				this.gc.sessionDataBig.cameraSpeedG1 = settingsSaveData.cameraSpeedG1;
				this.gc.sessionDataBig.cameraSpeedG2 = settingsSaveData.cameraSpeedG2;
				this.gc.sessionDataBig.cameraSpeedG3 = settingsSaveData.cameraSpeedG3;
				this.gc.sessionDataBig.cameraSpeedG4 = settingsSaveData.cameraSpeedG4;
				this.gc.sessionDataBig.vibrationG1 = settingsSaveData.vibrationG1;
				this.gc.sessionDataBig.vibrationG2 = settingsSaveData.vibrationG2;
				this.gc.sessionDataBig.vibrationG3 = settingsSaveData.vibrationG3;
				this.gc.sessionDataBig.vibrationG4 = settingsSaveData.vibrationG4;
				this.gc.sessionDataBig.buttonImagesG1 = settingsSaveData.buttonImagesG1;
				this.gc.sessionDataBig.buttonImagesG2 = settingsSaveData.buttonImagesG2;
				this.gc.sessionDataBig.buttonImagesG3 = settingsSaveData.buttonImagesG3;
				this.gc.sessionDataBig.buttonImagesG4 = settingsSaveData.buttonImagesG4;
				this.gc.sessionDataBig.swapMouseButtons = settingsSaveData.swapMouseButtons;
				this.gc.sessionDataBig.minimapSetting = settingsSaveData.minimapSetting;
				this.gc.sessionDataBig.twitchOn = settingsSaveData.twitchOn;
				this.gc.sessionDataBig.twitchName = settingsSaveData.twitchName;
				this.gc.sessionDataBig.twitchChannel = settingsSaveData.twitchChannel;
				this.gc.sessionDataBig.twitchOAuth = settingsSaveData.twitchOAuth;
				this.gc.sessionDataBig.twitchVoteDuration = settingsSaveData.twitchVoteDuration;
				this.gc.sessionDataBig.twitchTraits = settingsSaveData.twitchTraits;
				this.gc.sessionDataBig.twitchLevelFeelings = settingsSaveData.twitchLevelFeelings;
				this.gc.sessionDataBig.twitchRewards = settingsSaveData.twitchRewards;
				this.gc.sessionDataBig.fanTranslationsOn = settingsSaveData.fanTranslationsOn;
				this.gc.sessionDataBig.specialCharacterSizeFitting = settingsSaveData.specialCharacterSizeFitting;
				this.gc.sessionDataBig.usePolishCharacters = settingsSaveData.usePolishCharacters;
				this.gc.sessionDataBig.regionSetting = settingsSaveData.regionSetting;
				this.gc.sessionDataBig.joystickAssignments = settingsSaveData.joystickAssignments;
				this.gc.sessionDataBig.proTips = settingsSaveData.proTips;
				this.gc.sessionDataBig.earlyProTips = settingsSaveData.earlyProTips;
				this.gc.sessionDataBig.finishedEarlyProTips = settingsSaveData.finishedEarlyProTips;
			}
			catch
			{
				// Outcomes by build. Desktop: the first failure tries the backup, and the second
				// rewrites defaults. fakeConsole: the first failure tries the backup, and the
				// second loads defaults in memory only, since consoleVersion is true. Real
				// console: every failure loads defaults in memory, with no backup retry.
				if (!secondTry && (!this.gc.consoleVersion || this.gc.fakeConsole))
				{
					Debug.LogError("Failed to Load GameSettings, Trying Backup");
					this.LoadSettings(true);
				}
				else if (!this.gc.consoleVersion && !this.gc.fakeConsole)
				{
					Debug.LogError("Failed to Load GameSettings, Creating New One");
					this.CreateSettingsFile();
				}
				else
				{
					Debug.LogError("Failed to Load GameSettings, loading default settings");
					this.LoadNormalSettingsNoFile();
				}
			}
		}
		else
		{
			// No file: CreateSettingsFile writes defaults and reloads them through
			// LoadSettings(false).
			this.CreateSettingsFile();
		}
	}
	/// <summary>
	/// Tech settings live at the data root as TechSettings.dat; a second try reads
	/// BackupData/BackupTechSettings2.dat. Consoles route through purpose "LoadTechSettings".
	/// </summary>
	public void LoadTechSettings(bool secondTry)
	{
		this.gc = GameController.gameController;
		string text = "/TechSettings.dat";
		if (secondTry)
		{
			text = "/BackupData/BackupTechSettings2.dat";
		}
		if (this.gc.consoleVersion && !this.gc.fakeConsole)
		{
			this.gc.consoleFunctions.LoadData("TechSettings", "LoadTechSettings", secondTry);
		}
		else
		{
			string text2 = Application.persistentDataPath;
			if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
			{
				text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
			}
			if (File.Exists(text2 + text))
			{
				this.LoadTechSettings2(secondTry, true, null);
			}
			else
			{
				this.LoadTechSettings2(secondTry, false, null);
			}
		}
	}
	/// <summary>
	/// Besides copying fields, this decides version resets and first-startup menu flags. Its path
	/// must match the one in LoadTechSettings.
	/// </summary>
	public void LoadTechSettings2(bool secondTry, bool foundFile, object mySaveObject)
	{
		this.gc = GameController.gameController;
		string text = "/TechSettings.dat";
		if (secondTry)
		{
			text = "/BackupData/BackupTechSettings2.dat";
		}
		// Set before the read, as with loadedSettings.
		this.loadedTechSettings = true;
		if (foundFile)
		{
			try
			{
				TechSettingsSaveData techSettingsData = null;
				if (this.gc.consoleVersion && !this.gc.fakeConsole)
				{
					// Same cast and null behaviour as in LoadSettings2; both end in the catch.
					techSettingsData = (TechSettingsSaveData)mySaveObject;
				}
				else
				{
					string text2 = Application.persistentDataPath;
					if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
					{
						text2 = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
					}
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					binaryFormatter.Binder = new SaveDataBinder();
					FileStream fileStream = File.Open(text2 + text, FileMode.Open);
					try
					{
						techSettingsData = (TechSettingsSaveData)binaryFormatter.Deserialize(fileStream);
					}
					finally
					{
						fileStream.Close();
					}
				}
				this.gc.sessionDataBig.setupFirstTime = techSettingsData.setupFirstTime;
				this.gc.sessionDataBig.lightingType = techSettingsData.lightingType;
				this.gc.sessionDataBig.vSyncEnabled = techSettingsData.vSyncEnabled;
				this.gc.sessionDataBig.monitorNum = techSettingsData.monitorNum;
				this.gc.sessionDataBig.fullScreen = techSettingsData.fullScreen;
				// resNum is not taken from the file. It is recomputed as the index in
				// Screen.resolutions of the current screen size. If that size is listed at indices
				// 4 and 5 (two refresh rates), the last, 5, wins. If nothing matches, resNum keeps
				// its previous session value.
				int num = 0;
				Resolution[] resolutions = Screen.resolutions;
				for (int i = 0; i < resolutions.Length; i++)
				{
					Resolution resolution = resolutions[i];
					if (resolution.width == Screen.width && resolution.height == Screen.height)
					{
						this.gc.sessionDataBig.resNum = num;
					}
					num++;
				}
				this.gc.sessionDataBig.player1Controller = techSettingsData.player1Controller;
				this.gc.sessionDataBig.player2Controller = techSettingsData.player2Controller;
				this.gc.sessionDataBig.player1Keyboard = techSettingsData.player1Keyboard;
				this.gc.sessionDataBig.player1Gamepad = techSettingsData.player1Gamepad;
				this.gc.sessionDataBig.player2Gamepad = techSettingsData.player2Gamepad;
				// Any exception while copying the slot falls back to slot 1 instead of failing the
				// whole load.
				try
				{
					this.gc.sessionDataBig.saveSlot = techSettingsData.saveSlot;
				}
				catch
				{
					this.gc.sessionDataBig.saveSlot = 1;
				}
				// Slot 0 is treated as slot 1, so slot numbers start at 1.
				if (this.gc.sessionDataBig.saveSlot == 0)
				{
					this.gc.sessionDataBig.saveSlot = 1;
				}
				// Trace: stored "Alpha 14" recreates both files, invalidates saves and resets
				// controls. Stored "Alpha 20" resets controls only. Any other mismatched string
				// only has its version rewritten. A null version resets everything, since
				// Contains(null) is false and is checked separately.
				if (techSettingsData.currentVersion != this.gc.version || techSettingsData.currentVersion == null)
				{
					string currentVersion = techSettingsData.currentVersion;
					// Only schedules the save; it runs at end of frame and stamps gc.version, so
					// the mismatch is acted on once per build change.
					this.SaveTechSettings();
					if (this.buildsToBeCleared.Contains(currentVersion) || currentVersion == null)
					{
						// Both create methods reload what they write. CreateTechSettingsFile
						// re-enters this method through LoadTechSettings, but the new file carries
						// gc.version, so this branch doesn't repeat.
						this.CreateSettingsFile();
						this.CreateTechSettingsFile();
						this.gc.saveGame.Invalidate(false);
						this.gc.saveGame.Invalidate(true);
					}
					if (this.controlsToBeCleared.Contains(currentVersion) || currentVersion == null)
					{
						this.gc.playerControl.resetControls = true;
					}
				}
				// These GameObject.Find lookups sit inside the try. A missing MainGUI or menu
				// child throws, and the catch below treats that as a failed load.
				if (!techSettingsData.setupFirstTime)
				{
					if (this.gc.specialShowVersion)
					{
						GameObject.Find("MainGUI").transform.Find("DemoMenu").GetComponent<MenuGUI>().firstStartup = false;
						techSettingsData.setupFirstTime = true;
					}
					else if (this.gc.demoMode)
					{
						GameObject.Find("MainGUI").transform.Find("DemoMenu").GetComponent<MenuGUI>().firstStartup = true;
					}
					else
					{
						GameObject.Find("MainGUI").transform.Find("MainMenu").GetComponent<MenuGUI>().firstStartup = true;
					}
				}
			}
			catch
			{
				// Same ladder as LoadSettings2, except this test is on consoleVersion alone. A
				// fakeConsole second failure therefore loads tech defaults in memory, while
				// desktop recreates the file.
				if (!secondTry && (!this.gc.consoleVersion || this.gc.fakeConsole))
				{
					Debug.LogError("Failed to Load TechSettings, Trying Backup");
					this.LoadTechSettings(true);
				}
				else if (!this.gc.consoleVersion)
				{
					Debug.LogError("Failed to Load TechSettings, Creating New One");
					this.CreateTechSettingsFile();
				}
				else
				{
					Debug.LogError("Failed to Load TechSettings, loading default settings");
					this.LoadTechSettingsNoFile();
				}
			}
		}
		else if (this.couldNotCreateFile < 5 && (!this.gc.consoleVersion || this.gc.fakeConsole))
		{
			this.CreateTechSettingsFile();
		}
	}
	/// <summary>
	/// In-memory defaults for both game and tech fields, with no file written. Used when a file or
	/// folder can't be created. It also sets saveSlot to 1, which changes the slot text later reads
	/// use.
	/// </summary>
	public void LoadSettingsNoFile()
	{
		this.gc = GameController.gameController;
		// Only consoleVersion is tested, so fakeConsole builds also get "Med".
		if (this.gc.consoleVersion)
		{
			this.gc.sessionDataBig.lightingType = "Med";
		}
		else
		{
			this.gc.sessionDataBig.lightingType = "Full";
		}
		this.gc.sessionDataBig.musicVolume = 60;
		this.gc.sessionDataBig.SFXVolume = 70;
		this.gc.sessionDataBig.gameLanguage = string.Empty;
		this.gc.sessionDataBig.screenShakeDisabled = false;
		this.gc.sessionDataBig.freezeFramesDisabled = false;
		this.gc.sessionDataBig.damageNumbersDisabled = false;
		this.gc.sessionDataBig.objectGlowDisabled = false;
		this.gc.sessionDataBig.autoSortInventory = true;
		this.gc.sessionDataBig.autoAim = "On";
		this.gc.sessionDataBig.pvp = true;
		this.gc.sessionDataBig.trackpadMode = false;
		this.gc.sessionDataBig.showPlayerIdentifier = false;
		this.gc.sessionDataBig.timerOn = false;
		this.gc.sessionDataBig.multLANPlayerName = string.Empty;
		this.gc.sessionDataBig.multLANLevelSetting = "NewGame";
		this.gc.sessionDataBig.multInternetLevelSetting = "NewGame";
		this.gc.sessionDataBig.multHostPort = "7777";
		// Queries the machine's network interfaces each time defaults are applied.
		this.gc.sessionDataBig.multIPAddress = this.FindIPAddress();
		this.gc.sessionDataBig.multClientPort = "7777";
		this.gc.sessionDataBig.multGameTitle = string.Empty;
		this.gc.sessionDataBig.multPassword = string.Empty;
		this.gc.sessionDataBig.multPlayerLimit = 4;
		this.gc.sessionDataBig.multFilter = "None";
		this.gc.sessionDataBig.slowMotionMenus = true;
		this.gc.sessionDataBig.slowMotionCinematic = true;
		this.gc.sessionDataBig.autoEquipWeapons = true;
		this.gc.sessionDataBig.bloodEnabled = true;
		this.gc.sessionDataBig.soundWhenUnfocused = false;
		this.gc.sessionDataBig.alienFXEnabled = true;
		this.gc.sessionDataBig.splitScreenMode = "FullAndSplit";
		this.gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
		this.gc.sessionDataBig.vSyncEnabled = true;
		this.gc.sessionDataBig.monitorNum = 0;
		this.gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		this.gc.sessionDataBig.saveSlot = 1;
		this.gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		this.gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		this.gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		this.gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		this.gc.sessionDataBig.vibrationG1 = 100;
		this.gc.sessionDataBig.vibrationG2 = 100;
		this.gc.sessionDataBig.vibrationG3 = 100;
		this.gc.sessionDataBig.vibrationG4 = 100;
		this.gc.sessionDataBig.buttonImagesG1 = "Recommended";
		this.gc.sessionDataBig.buttonImagesG2 = "Recommended";
		this.gc.sessionDataBig.buttonImagesG3 = "Recommended";
		this.gc.sessionDataBig.buttonImagesG4 = "Recommended";
		this.gc.sessionDataBig.swapMouseButtons = false;
		this.gc.sessionDataBig.minimapSetting = "AlwaysOn";
		this.gc.sessionDataBig.fullScreen = true;
		this.gc.sessionDataBig.twitchOn = false;
		this.gc.sessionDataBig.twitchName = string.Empty;
		this.gc.sessionDataBig.twitchChannel = string.Empty;
		this.gc.sessionDataBig.twitchOAuth = string.Empty;
		this.gc.sessionDataBig.twitchVoteDuration = 30;
		Debug.LogError("HERE2");
		this.gc.sessionDataBig.twitchTraits = true;
		this.gc.sessionDataBig.twitchLevelFeelings = true;
		this.gc.sessionDataBig.twitchRewards = true;
		this.gc.sessionDataBig.fanTranslationsOn = false;
		this.gc.sessionDataBig.specialCharacterSizeFitting = false;
		this.gc.sessionDataBig.usePolishCharacters = false;
		this.gc.sessionDataBig.regionSetting = "Far";
		// Same current-size index search as in LoadTechSettings2: the last match wins, and with no
		// match resNum is left alone.
		Resolution[] resolutions = Screen.resolutions;
		int num = 0;
		foreach (Resolution resolution in resolutions)
		{
			if (resolution.width == Screen.width && resolution.height == Screen.height)
			{
				this.gc.sessionDataBig.resNum = num;
			}
			num++;
		}
		// Five entries, 0, 0, 1, 2, 3; the same list appears in LoadNormalSettingsNoFile and
		// CreateSettingsFile.
		this.gc.sessionDataBig.joystickAssignments = new List<int>();
		this.gc.sessionDataBig.joystickAssignments.Add(0);
		this.gc.sessionDataBig.joystickAssignments.Add(0);
		this.gc.sessionDataBig.joystickAssignments.Add(1);
		this.gc.sessionDataBig.joystickAssignments.Add(2);
		this.gc.sessionDataBig.joystickAssignments.Add(3);
		this.gc.sessionDataBig.proTips = new List<string>();
		this.gc.sessionDataBig.earlyProTips = new List<string>();
		this.gc.sessionDataBig.finishedEarlyProTips = false;
	}
	/// <summary>
	/// Tech defaults only. The player controller and gamepad fields and setupFirstTime keep their
	/// session values.
	/// </summary>
	public void LoadTechSettingsNoFile()
	{
		this.gc = GameController.gameController;
		if (this.gc.consoleVersion)
		{
			this.gc.sessionDataBig.lightingType = "Med";
		}
		else
		{
			this.gc.sessionDataBig.lightingType = "Full";
		}
		this.gc.sessionDataBig.vSyncEnabled = true;
		this.gc.sessionDataBig.monitorNum = 0;
		Resolution[] resolutions = Screen.resolutions;
		int num = 0;
		foreach (Resolution resolution in resolutions)
		{
			if (resolution.width == Screen.width && resolution.height == Screen.height)
			{
				this.gc.sessionDataBig.resNum = num;
			}
			num++;
		}
		this.gc.sessionDataBig.fullScreen = true;
		this.gc.sessionDataBig.saveSlot = 1;
	}
	/// <summary>
	/// Game-setting defaults only: tech fields and saveSlot are untouched, and gc is not re-read,
	/// so Awake must have run. It is the final fallback for console and fakeConsole game settings
	/// loads.
	/// </summary>
	public void LoadNormalSettingsNoFile()
	{
		this.gc.sessionDataBig.musicVolume = 60;
		this.gc.sessionDataBig.SFXVolume = 70;
		this.gc.sessionDataBig.gameLanguage = string.Empty;
		this.gc.sessionDataBig.screenShakeDisabled = false;
		this.gc.sessionDataBig.freezeFramesDisabled = false;
		this.gc.sessionDataBig.damageNumbersDisabled = false;
		this.gc.sessionDataBig.objectGlowDisabled = false;
		this.gc.sessionDataBig.autoSortInventory = true;
		this.gc.sessionDataBig.autoAim = "On";
		this.gc.sessionDataBig.pvp = true;
		this.gc.sessionDataBig.trackpadMode = false;
		this.gc.sessionDataBig.showPlayerIdentifier = false;
		this.gc.sessionDataBig.timerOn = false;
		this.gc.sessionDataBig.multLANPlayerName = string.Empty;
		this.gc.sessionDataBig.multLANLevelSetting = "NewGame";
		this.gc.sessionDataBig.multInternetLevelSetting = "NewGame";
		this.gc.sessionDataBig.multHostPort = "7777";
		this.gc.sessionDataBig.multIPAddress = this.FindIPAddress();
		this.gc.sessionDataBig.multClientPort = "7777";
		this.gc.sessionDataBig.multGameTitle = string.Empty;
		this.gc.sessionDataBig.multPassword = string.Empty;
		this.gc.sessionDataBig.multPlayerLimit = 4;
		this.gc.sessionDataBig.multFilter = "None";
		this.gc.sessionDataBig.slowMotionMenus = true;
		this.gc.sessionDataBig.slowMotionCinematic = true;
		this.gc.sessionDataBig.autoEquipWeapons = true;
		this.gc.sessionDataBig.bloodEnabled = true;
		this.gc.sessionDataBig.soundWhenUnfocused = false;
		this.gc.sessionDataBig.alienFXEnabled = true;
		this.gc.sessionDataBig.splitScreenMode = "FullAndSplit";
		this.gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
		this.gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		this.gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		this.gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		this.gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		this.gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		this.gc.sessionDataBig.vibrationG1 = 100;
		this.gc.sessionDataBig.vibrationG2 = 100;
		this.gc.sessionDataBig.vibrationG3 = 100;
		this.gc.sessionDataBig.vibrationG4 = 100;
		this.gc.sessionDataBig.buttonImagesG1 = "Recommended";
		this.gc.sessionDataBig.buttonImagesG2 = "Recommended";
		this.gc.sessionDataBig.buttonImagesG3 = "Recommended";
		this.gc.sessionDataBig.buttonImagesG4 = "Recommended";
		this.gc.sessionDataBig.swapMouseButtons = false;
		this.gc.sessionDataBig.minimapSetting = "AlwaysOn";
		this.gc.sessionDataBig.twitchOn = false;
		this.gc.sessionDataBig.twitchName = string.Empty;
		this.gc.sessionDataBig.twitchChannel = string.Empty;
		this.gc.sessionDataBig.twitchOAuth = string.Empty;
		this.gc.sessionDataBig.twitchVoteDuration = 30;
		Debug.LogError("HERE3");
		this.gc.sessionDataBig.twitchTraits = true;
		this.gc.sessionDataBig.twitchLevelFeelings = true;
		this.gc.sessionDataBig.twitchRewards = true;
		this.gc.sessionDataBig.fanTranslationsOn = false;
		this.gc.sessionDataBig.specialCharacterSizeFitting = false;
		this.gc.sessionDataBig.usePolishCharacters = false;
		this.gc.sessionDataBig.regionSetting = "Far";
		this.gc.sessionDataBig.joystickAssignments = new List<int>();
		this.gc.sessionDataBig.joystickAssignments.Add(0);
		this.gc.sessionDataBig.joystickAssignments.Add(0);
		this.gc.sessionDataBig.joystickAssignments.Add(1);
		this.gc.sessionDataBig.joystickAssignments.Add(2);
		this.gc.sessionDataBig.joystickAssignments.Add(3);
		this.gc.sessionDataBig.proTips = new List<string>();
		this.gc.sessionDataBig.earlyProTips = new List<string>();
		this.gc.sessionDataBig.finishedEarlyProTips = false;
	}
	/// <summary>
	/// Writes a defaults record straight to the slot's GameSettings.dat, with no temp file or
	/// backup, then fills the session through LoadSettings(false) so the normal read path applies.
	/// resetControls is set whether or not the write succeeds.
	/// </summary>
	public void CreateSettingsFile()
	{
		Debug.Log("CREATE SETTINGS FILE");
		this.gc = GameController.gameController;
		Debug.Log("CreateSettings -5");
		string myDataPath = Application.persistentDataPath;
		if (!this.gc.consoleVersion || this.gc.fakeConsole)
		{
			if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
			{
				myDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
				if (!System.IO.Directory.Exists(string.Concat(new string[]
				{
					Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
					"/",
					this.gc.dataFolder,
					"/"
				})))
				{
					System.IO.Directory.CreateDirectory(string.Concat(new string[]
					{
						Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
						"/",
						this.gc.dataFolder,
						"/"
					}));
				}
			}
			
			// Directory setup mirrors SaveSettings2, except that BackupData is not created here.
			if (!System.IO.Directory.Exists(myDataPath + "/CloudData/"))
			{
				Debug.Log("CreateSettings -4");
				System.IO.DirectoryInfo directoryInfo = System.IO.Directory.CreateDirectory(myDataPath + "/CloudData/");
			}
			Debug.Log("CreateSettings -3");
			// If CloudData still can't be made, defaults are applied in memory but execution
			// continues to the write. If File.Create then throws, the catch applies defaults again
			// and counts the failure.
			if (!System.IO.Directory.Exists(myDataPath + "/CloudData/"))
			{
				Debug.Log("CreateSettings -2");
				Debug.LogError("Could not create directory");
				this.LoadSettingsNoFile();
			}
		}
		Debug.Log("CreateSettings -1");
		try
		{
			// These defaults match LoadSettingsNoFile for the same fields; proTips, earlyProTips
			// and finishedEarlyProTips are left as new SettingsSaveData gives them.
			SettingsSaveData settingsSaveData = new SettingsSaveData();
			settingsSaveData.musicVolume = 60;
			settingsSaveData.SFXVolume = 70;
			settingsSaveData.gameLanguage = string.Empty;
			settingsSaveData.screenShakeDisabled = false;
			settingsSaveData.freezeFramesDisabled = false;
			settingsSaveData.damageNumbersDisabled = false;
			settingsSaveData.objectGlowDisabled = false;
			settingsSaveData.autoSortInventory = true;
			settingsSaveData.autoAim = "On";
			settingsSaveData.pvp = true;
			settingsSaveData.trackpadMode = false;
			settingsSaveData.showPlayerIdentifier = false;
			settingsSaveData.timerOn = false;
			settingsSaveData.multLANPlayerName = string.Empty;
			settingsSaveData.multLANLevelSetting = "NewGame";
			settingsSaveData.multInternetLevelSetting = "NewGame";
			settingsSaveData.multHostPort = "7777";
			settingsSaveData.multIPAddress = this.FindIPAddress();
			settingsSaveData.multClientPort = "7777";
			settingsSaveData.multGameTitle = string.Empty;
			settingsSaveData.multPassword = string.Empty;
			settingsSaveData.multPlayerLimit = 4;
			settingsSaveData.multFilter = "None";
			settingsSaveData.slowMotionMenus = true;
			settingsSaveData.slowMotionCinematic = true;
			settingsSaveData.autoEquipWeapons = true;
			settingsSaveData.bloodEnabled = true;
			settingsSaveData.soundWhenUnfocused = false;
			settingsSaveData.alienFXEnabled = true;
			settingsSaveData.splitScreenMode = "FullAndSplit";
			settingsSaveData.splitScreenModeFourPlayer = "Full";
			settingsSaveData.cameraSpeedKeyboard = 0.1f;
			settingsSaveData.cameraSpeedG1 = 0.025f;
			settingsSaveData.cameraSpeedG2 = 0.025f;
			settingsSaveData.cameraSpeedG3 = 0.025f;
			settingsSaveData.cameraSpeedG4 = 0.025f;
			settingsSaveData.vibrationG1 = 100;
			settingsSaveData.vibrationG2 = 100;
			settingsSaveData.vibrationG3 = 100;
			settingsSaveData.vibrationG4 = 100;
			settingsSaveData.buttonImagesG1 = "Recommended";
			settingsSaveData.buttonImagesG2 = "Recommended";
			settingsSaveData.buttonImagesG3 = "Recommended";
			settingsSaveData.buttonImagesG4 = "Recommended";
			settingsSaveData.swapMouseButtons = false;
			settingsSaveData.minimapSetting = "AlwaysOn";
			settingsSaveData.twitchOn = false;
			settingsSaveData.twitchName = string.Empty;
			settingsSaveData.twitchChannel = string.Empty;
			settingsSaveData.twitchOAuth = string.Empty;
			settingsSaveData.twitchVoteDuration = 30;
			settingsSaveData.twitchTraits = true;
			settingsSaveData.twitchLevelFeelings = true;
			settingsSaveData.twitchRewards = true;
			settingsSaveData.fanTranslationsOn = false;
			settingsSaveData.specialCharacterSizeFitting = false;
			settingsSaveData.usePolishCharacters = false;
			settingsSaveData.regionSetting = "Far";
			settingsSaveData.joystickAssignments = new List<int>();
			settingsSaveData.joystickAssignments.Add(0);
			settingsSaveData.joystickAssignments.Add(0);
			settingsSaveData.joystickAssignments.Add(1);
			settingsSaveData.joystickAssignments.Add(2);
			settingsSaveData.joystickAssignments.Add(3);
			// Read at write time, so the file goes to whichever slot the session holds now.
			string saveSlotText = this.gc.sessionDataBig.GetSaveSlotText();
			if (this.gc.consoleVersion && !this.gc.fakeConsole)
			{
				this.gc.consoleFunctions.SaveData(settingsSaveData, saveSlotText + "GameSettings");
			}
			else
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				// File.Create overwrites an existing file, so a damaged GameSettings.dat is
				// replaced outright.
				FileStream fileStream = File.Create(myDataPath + "/CloudData/" + saveSlotText + "GameSettings.dat");
				binaryFormatter.Serialize(fileStream, settingsSaveData);
				Debug.Log("CreateSettings 3");
				fileStream.Close();
				Debug.Log("CreateSettings 4");
			}
			// Reload; if this read fails too, LoadSettings2's catch may try the backup and come
			// back here.
			this.LoadSettings(false);
		}
		catch
		{
			Debug.LogError("Couldn't create new file!");
			// The in-memory fallback covers both game and tech defaults, including saveSlot 1.
			this.LoadSettingsNoFile();
			this.couldNotCreateFile++;
		}
		this.gc.playerControl.resetControls = true;
	}
	/// <summary>
	/// Writes a tech defaults record with the running version and slot 1, then reloads it with
	/// LoadTechSettings(false). The reload and the menu flags below run whether or not the write
	/// succeeded.
	/// </summary>
	public void CreateTechSettingsFile()
	{
		this.gc = GameController.gameController;
		try
		{
			TechSettingsSaveData techSettingsSaveData = new TechSettingsSaveData();
			// consoleVersion alone decides, so fakeConsole builds get "Med", as in
			// LoadSettingsNoFile.
			if (this.gc.consoleVersion)
			{
				techSettingsSaveData.lightingType = "Med";
			}
			else
			{
				techSettingsSaveData.lightingType = "Full";
			}
			techSettingsSaveData.vSyncEnabled = true;
			techSettingsSaveData.monitorNum = 0;
			techSettingsSaveData.fullScreen = true;
			// Same current-size index search; with no match, resNum keeps the value new
			// TechSettingsSaveData gives it.
			Resolution[] resolutions = Screen.resolutions;
			int num = 0;
			foreach (Resolution resolution in resolutions)
			{
				if (resolution.width == Screen.width && resolution.height == Screen.height)
				{
					techSettingsSaveData.resNum = num;
				}
				num++;
			}
			techSettingsSaveData.currentVersion = this.gc.version;
			// A recreated tech file moves the session back to slot 1 once reloaded, so the next
			// game settings read uses slot 1's file.
			techSettingsSaveData.saveSlot = 1;
			if (this.gc.consoleVersion && !this.gc.fakeConsole)
			{
				this.gc.consoleFunctions.SaveData(techSettingsSaveData, "TechSettings");
			}
			else
			{
				string myDataPath = Application.persistentDataPath;
				if (this.gc.usingMyDocuments && !this.gc.macVersion && !this.gc.linuxVersion)
				{
					myDataPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/" + this.gc.dataFolder;
				}
				BinaryFormatter binaryFormatter = new BinaryFormatter();
				// Overwrites the root TechSettings.dat directly, with no temp file or backup.
				FileStream fileStream = File.Create(myDataPath + "/TechSettings.dat");
				binaryFormatter.Serialize(fileStream, techSettingsSaveData);
				fileStream.Close();
			}
		}
		catch
		{
			Debug.LogError("Couldn't create new file!");
			// Applies in-memory defaults through LoadSettingsNoFile and counts the failure. The
			// reload below then finds no file, and LoadTechSettings2 retries creation only while
			// the count is under 5.
			this.LoadSettingsNoFile();
			this.couldNotCreateFile++;
		}
		this.LoadTechSettings(false);
		// These lookups are outside any try, so a missing MainGUI or menu object throws to the
		// caller.
		if (this.gc.specialShowVersion)
		{
			GameObject.Find("MainGUI").transform.Find("DemoMenu").GetComponent<MenuGUI>().firstStartup = false;
		}
		else if (this.gc.demoMode)
		{
			GameObject.Find("MainGUI").transform.Find("DemoMenu").GetComponent<MenuGUI>().firstStartup = true;
		}
		else
		{
			GameObject.Find("MainGUI").transform.Find("MainMenu").GetComponent<MenuGUI>().firstStartup = true;
		}
		this.gc.playerControl.resetControls = true;
	}
	/// <summary>
	/// Waits three seconds, then reloads Rewired's default joystick, keyboard and mouse maps for
	/// players 0 and 1.
	/// </summary>
	private IEnumerator CreateFile2()
	{
		yield return new WaitForSeconds(3f);
		ReInput.players.GetPlayer(0).controllers.maps.LoadDefaultMaps(ControllerType.Joystick);
		ReInput.players.GetPlayer(0).controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
		ReInput.players.GetPlayer(0).controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
		ReInput.players.GetPlayer(1).controllers.maps.LoadDefaultMaps(ControllerType.Joystick);
		ReInput.players.GetPlayer(1).controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
		ReInput.players.GetPlayer(1).controllers.maps.LoadDefaultMaps(ControllerType.Mouse);
		yield break;
	}
	/// <summary>
	/// purposeName is the string given to consoleFunctions.LoadData, such as "LoadSettings" in
	/// LoadSettings, and must equal a case label exactly; unknown purposes are ignored. Each
	/// continuation gets foundFile true and the loaded object, reached through gc.saveLoad,
	/// gc.unlocks, gc.saveGame or gc.mainGUI.
	/// </summary>
	public void ConsoleDataLoadCompleted(object o, string loadedFileName, string purposeName, bool secondTry, int extraNum, string extraString)
	{
		switch (purposeName)
		{
		case "LoadTechSettings":
			this.gc.saveLoad.LoadTechSettings2(secondTry, true, o);
			break;
		case "LoadSettings":
			this.gc.saveLoad.LoadSettings2(secondTry, true, o);
			break;
		case "LoadUnlockData":
			this.gc.unlocks.LoadUnlockData2(secondTry, true, o);
			break;
		// loadedFileName picks the two flags passed on: SavedGame gives false, false;
		// SavedGameHost gives true, false; SavedGameClient gives true, true; any other name does
		// nothing.
		case "IsValid":
			if (loadedFileName == "SavedGame")
			{
				this.gc.saveGame.IsValid2(true, o, false, false);
			}
			else if (loadedFileName == "SavedGameHost")
			{
				this.gc.saveGame.IsValid2(true, o, true, false);
			}
			else if (loadedFileName == "SavedGameClient")
			{
				this.gc.saveGame.IsValid2(true, o, true, true);
			}
			break;
		// Only SavedGame and SavedGameHost are handled here; client loads arrive under the
		// separate "LoadClient" purpose.
		case "Load":
			if (loadedFileName == "SavedGame")
			{
				this.gc.saveGame.Load2(secondTry, true, o, false);
			}
			else if (loadedFileName == "SavedGameHost")
			{
				this.gc.saveGame.Load2(secondTry, true, o, true);
			}
			break;
		case "LoadClient":
			this.gc.saveGame.LoadClient2(secondTry, true, o);
			break;
		case "DepleteContinue":
			this.gc.saveGame.DepleteContinue2(true, o);
			break;
		// extraNum and extraString are forwarded only to the character creation continuations.
		case "LoadCharacterLight":
			this.gc.mainGUI.characterCreationScript.LoadCharacterLight2(extraNum, secondTry, true, o);
			break;
		case "LoadCharacter":
			this.gc.mainGUI.characterCreationScript.LoadCharacter2(extraString, secondTry, true, o);
			break;
		case "OpenLoad":
			this.gc.mainGUI.characterCreationScript.OpenLoad2(extraNum, o);
			break;
		}
	}
	/// <summary>
	/// Mirror of ConsoleDataLoadCompleted with foundFile false and a null object. For
	/// "LoadSettings" this leads LoadSettings2 to CreateSettingsFile, which saves defaults through
	/// consoleFunctions and asks LoadData again.
	/// </summary>
	public void ConsoleDataLoadFailed(string loadedFileName, string purposeName, bool secondTry, int extraNum, string extraString)
	{
		switch (purposeName)
		{
		case "LoadTechSettings":
			this.gc.saveLoad.LoadTechSettings2(secondTry, false, null);
			break;
		case "LoadSettings":
			this.gc.saveLoad.LoadSettings2(secondTry, false, null);
			break;
		case "LoadUnlockData":
			this.gc.unlocks.LoadUnlockData2(secondTry, false, null);
			break;
		case "IsValid":
			if (loadedFileName == "SavedGame")
			{
				this.gc.saveGame.IsValid2(false, null, false, false);
			}
			else if (loadedFileName == "SavedGameHost")
			{
				this.gc.saveGame.IsValid2(false, null, true, false);
			}
			else if (loadedFileName == "SavedGameClient")
			{
				this.gc.saveGame.IsValid2(false, null, true, true);
			}
			break;
		case "Load":
			if (loadedFileName == "SavedGame")
			{
				this.gc.saveGame.Load2(secondTry, false, null, false);
			}
			else if (loadedFileName == "SavedGameHost")
			{
				this.gc.saveGame.Load2(secondTry, false, null, true);
			}
			break;
		case "LoadClient":
			this.gc.saveGame.LoadClient2(secondTry, false, null);
			break;
		case "DepleteContinue":
			this.gc.saveGame.DepleteContinue2(false, null);
			break;
		case "LoadCharacterLight":
			// The extra values are not forwarded on failure; 0 and an empty string take their
			// place.
			this.gc.mainGUI.characterCreationScript.LoadCharacterLight2(0, secondTry, false, null);
			break;
		case "LoadCharacter":
			this.gc.mainGUI.characterCreationScript.LoadCharacter2(string.Empty, secondTry, false, null);
			break;
		case "OpenLoad":
			this.gc.mainGUI.characterCreationScript.OpenLoad2(0, null);
			break;
		}
	}
	/// <summary>
	/// Returns the first IPv4 address containing "192" on an Ethernet or Wi-Fi interface, in
	/// enumeration order, or the fixed fallback when none matches.
	/// </summary>
	public string FindIPAddress()
	{
		string text = "192.168.0.2";
		NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
		for (int i = 0; i < allNetworkInterfaces.Length; i++)
		{
			NetworkInterface networkInterface = allNetworkInterfaces[i];
			// Interface types other than Ethernet and Wireless80211, such as loopback or tunnels,
			// are skipped.
			if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet || networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
			{
				IPInterfaceProperties iPProperties = networkInterface.GetIPProperties();
				using (IEnumerator<UnicastIPAddressInformation> enumerator2 = iPProperties.UnicastAddresses.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						UnicastIPAddressInformation unicastIPAddressInformation = enumerator2.Current;
						// InterNetwork limits matches to IPv4; IPv6 addresses are passed over.
						if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
						{
							if (unicastIPAddressInformation.Address.ToString().Contains("192"))
							{
								text = unicastIPAddressInformation.Address.ToString();
								return text;
							}
						}
					}
				}
			}
		}
		return text;
	}
	/// <summary>
	/// Maps one of six internal record names and a language key to a display title. A language key
	/// not listed uses the final English block. A name not listed for the chosen language returns
	/// an empty string.
	/// </summary>
	public string GetPS4SaveName(string nameType, string myLanguage)
	{
		if (myLanguage == "english")
		{
			if (nameType == "GameUnlocks")
			{
				return "Game Unlocks";
			}
			if (nameType == "GameSettings")
			{
				return "Game Settings";
			}
			if (nameType == "TechSettings")
			{
				return "Tech Settings";
			}
			if (nameType == "SavedGame")
			{
				return "Saved Game";
			}
			if (nameType == "SavedGameHost")
			{
				return "Host Saved Game";
			}
			if (nameType == "SavedGameClient")
			{
				return "Client Saved Game";
			}
		}
		else if (myLanguage == "spanish")
		{
			if (nameType == "GameUnlocks")
			{
				return "Juego desbloqueado";
			}
			if (nameType == "GameSettings")
			{
				return "Configuraciones de juego";
			}
			if (nameType == "TechSettings")
			{
				return "Configuraciones tecnológicas";
			}
			if (nameType == "SavedGame")
			{
				return "Juego guardado";
			}
			if (nameType == "SavedGameHost")
			{
				return "Juego guardado por el anfitrión";
			}
			if (nameType == "SavedGameClient")
			{
				return "Juego guardado por el cliente";
			}
		}
		else if (myLanguage == "brazilian")
		{
			if (nameType == "GameUnlocks")
			{
				return "Jogo Desbloqueia";
			}
			if (nameType == "GameSettings")
			{
				return "Configurações do jogo";
			}
			if (nameType == "TechSettings")
			{
				return "Configurações tecnológicas";
			}
			if (nameType == "SavedGame")
			{
				return "Jogo salvo";
			}
			if (nameType == "SavedGameHost")
			{
				return "Jogo salvo pelo gospedeira";
			}
			if (nameType == "SavedGameClient")
			{
				return "Jogo salvo pelo cliente";
			}
		}
		else if (myLanguage == "french")
		{
			if (nameType == "GameUnlocks")
			{
				return "Déverrouillage du jeu";
			}
			if (nameType == "GameSettings")
			{
				return "Paramètres de jeu";
			}
			if (nameType == "TechSettings")
			{
				return "Paramètres techniques";
			}
			if (nameType == "SavedGame")
			{
				return "Jeu sauvegardé";
			}
			if (nameType == "SavedGameHost")
			{
				return "Hôte Sauvegardé Jeu";
			}
			if (nameType == "SavedGameClient")
			{
				return "Jeu enregistré par le client";
			}
		}
		else if (myLanguage == "german")
		{
			if (nameType == "GameUnlocks")
			{
				return "Spiel schaltet sich frei";
			}
			if (nameType == "GameSettings")
			{
				return "Spieleinstellungen";
			}
			if (nameType == "TechSettings")
			{
				return "Tech-Einstellungen";
			}
			if (nameType == "SavedGame")
			{
				return "Spiel gespeichert";
			}
			if (nameType == "SavedGameHost")
			{
				return "Host Gespeichertes Spiel";
			}
			if (nameType == "SavedGameClient")
			{
				return "Client gespeichertes Spiel";
			}
		}
		else if (myLanguage == "russian")
		{
			if (nameType == "GameUnlocks")
			{
				return "Игра разблокирует";
			}
			if (nameType == "GameSettings")
			{
				return "Настройки игры";
			}
			if (nameType == "TechSettings")
			{
				return "Технические настройкиs";
			}
			if (nameType == "SavedGame")
			{
				return "Сохраненная игра";
			}
			if (nameType == "SavedGameHost")
			{
				return "Хост Сохраненная игра";
			}
			if (nameType == "SavedGameClient")
			{
				return "Клиент Сохраненная Игра";
			}
		}
		else if (myLanguage == "schinese")
		{
			if (nameType == "GameUnlocks")
			{
				return "游戏解锁";
			}
			if (nameType == "GameSettings")
			{
				return "游戏设置";
			}
			if (nameType == "TechSettings")
			{
				return "技术设置";
			}
			if (nameType == "SavedGame")
			{
				return "保存了游戏";
			}
			if (nameType == "SavedGameHost")
			{
				return "主持人保存的游戏";
			}
			if (nameType == "SavedGameClient")
			{
				return "客户保存游戏";
			}
		}
		else if (myLanguage == "koreana")
		{
			if (nameType == "GameUnlocks")
			{
				return "게임 잠금 해제";
			}
			if (nameType == "GameSettings")
			{
				return "게임 설정";
			}
			if (nameType == "TechSettings")
			{
				return "기술 설정";
			}
			if (nameType == "SavedGame")
			{
				return "저장된 게임";
			}
			if (nameType == "SavedGameHost")
			{
				return "저장된 게임 호스트";
			}
			if (nameType == "SavedGameClient")
			{
				return "클라이언트 저장된 게임";
			}
		}
		else
		{
			// Same text as the "english" block; a change to the English titles must be made in
			// both places.
			if (nameType == "GameUnlocks")
			{
				return "Game Unlocks";
			}
			if (nameType == "GameSettings")
			{
				return "Game Settings";
			}
			if (nameType == "TechSettings")
			{
				return "Tech Settings";
			}
			if (nameType == "SavedGame")
			{
				return "Saved Game";
			}
			if (nameType == "SavedGameHost")
			{
				return "Host Saved Game";
			}
			if (nameType == "SavedGameClient")
			{
				return "Client Saved Game";
			}
		}
		// Reached only when nameType matches none of the six names.
		return string.Empty;
	}
}
