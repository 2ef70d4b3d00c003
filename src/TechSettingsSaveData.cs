/*
 * Serializable record of machine-level settings: display and lighting choices, monitor and
 * resolution indices, per-player controller schemes, a version string and a save slot.
 */
using System;

[Serializable]
public class TechSettingsSaveData
{
	public bool setupFirstTime;

	public string lightingType;

	public bool vSyncEnabled;

	public int monitorNum;

	public int resNum;

	public bool fullScreen;

	public string player1Controller;

	public string player2Controller;

	public ControllerScheme player1Keyboard;

	public ControllerScheme player1Gamepad;

	public ControllerScheme player2Gamepad;

	public string currentVersion;

	public int saveSlot;
}
