/*
 * Serializable set of public fields holding user preferences: audio levels, display and gameplay
 * toggles, per-slot camera, vibration and button-image choices, streaming-chat options, text and
 * language options, and multiplayer connection defaults. It has no methods, so other code reads
 * and writes every field directly, and only the three lists have initializers.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SettingsSaveData
{
	public int musicVolume;

	public int SFXVolume;

	public string gameLanguage;

	public bool screenShakeDisabled;

	public bool freezeFramesDisabled;

	public bool damageNumbersDisabled;

	public bool objectGlowDisabled;

	public bool autoSortInventory;

	public string autoAim;

	public bool trackpadMode;

	public bool showPlayerIdentifier;

	public bool timerOn;

	public bool pvp;

	public bool slowMotionMenus;

	public bool slowMotionCinematic;

	/// <summary>
	/// Starting this list, and the two tip lists, as empty lists means a newly constructed instance
	/// never holds null for them.
	/// </summary>
	public List<int> joystickAssignments = new List<int>();

	public bool autoEquipWeapons;

	public bool bloodEnabled;

	public bool soundWhenUnfocused;

	public bool alienFXEnabled;

	public List<string> earlyProTips = new List<string>();

	public List<string> proTips = new List<string>();

	public string splitScreenMode;

	public string splitScreenModeFourPlayer;

	public float cameraSpeedKeyboard;

	/// <summary>
	/// The numbered suffixes 1 to 4 form parallel sets, one value per slot, repeated below for
	/// vibration and button images.
	/// </summary>
	public float cameraSpeedG1;

	public float cameraSpeedG2;

	public float cameraSpeedG3;

	public float cameraSpeedG4;

	public int vibrationG1;

	public int vibrationG2;

	public int vibrationG3;

	public int vibrationG4;

	public string buttonImagesG1;

	public string buttonImagesG2;

	public string buttonImagesG3;

	public string buttonImagesG4;

	public bool swapMouseButtons;

	public string minimapSetting;

	public bool twitchOn;

	public string twitchName;

	public string twitchChannel;

	public string twitchOAuth;

	public int twitchVoteDuration;

	public bool twitchTraits;

	public bool twitchLevelFeelings;

	public bool twitchRewards;

	public bool fanTranslationsOn;

	public bool specialCharacterSizeFitting;

	public bool usePolishCharacters;

	public string regionSetting;

	public bool finishedEarlyProTips;

	public string multLANPlayerName;

	public string multLANLevelSetting;

	public string multInternetLevelSetting;

	/// <summary>
	/// Ports are kept as strings here, so any conversion to numbers is up to the code that reads
	/// them.
	/// </summary>
	public string multHostPort;

	public string multIPAddress;

	public string multClientPort;

	public string multGameTitle;

	public string multPassword;

	public int multPlayerLimit;

	public string multFilter;
}
