/*
 * Runs the settings menu's language, Twitch and control-binding screens. Button handlers flip or
 * step values held in gc.sessionDataBig, and a matching Set...Text method then rewrites the
 * "Text2" label under the named button with localized "On"/"Off" or a number. Instruction text
 * follows the hovered or selected element and is blanked when the looked-up text contains "E_".
 * Rebinding happens in two halves: PressedChangeKey raises screenBlocker, sets changingKey and
 * calls cInput.ChangeKey. SetControlText, subscribed to cInput.OnKeyChanged while the component is
 * enabled, reloads every binding label from the Rewired maps and lowers the blocker again. FixText
 * and GetButtonSprite turn raw input element names into display text or icons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;
using System.Linq;

public partial class MenuGUI : MonoBehaviour 
{

/// <summary>
/// This is a coroutine, so it must be started with StartCoroutine; calling it directly does
/// nothing. It sets the fan-translations label from sessionDataBig.fanTranslationsOn, then
/// re-applies menu text and broadcasts a language change.
/// </summary>
public IEnumerator SetFanTranslationsOnText2()
{
bool boolFanTranslationOn = true;

// Yielding null moves the label lookup and the language refresh to the next frame instead of the
// current one.
yield return null;

// Transform.Find returns null when a child is absent, so renaming FanTranslationsOnButton or its
// Text2 child makes this throw a NullReferenceException.
var myText = settingsLanguagesContent.transform.Find("FanTranslationsOnButton").transform.Find("Text2").GetComponent<Text>();
{
if (gc.sessionDataBig.fanTranslationsOn == false)
{
myText.text = gc.nameDB.GetName("Off", "Interface");
}
else if (gc.sessionDataBig.fanTranslationsOn == boolFanTranslationOn)
{
myText.text = gc.nameDB.GetName("On", "Interface");
}
}

// The order matters: the menu text is re-applied first, and then BroadcastMessage calls
// ChangeLanguage on every component of this GameObject and its children that defines it.
SetupMenuText();

BroadcastMessage("ChangeLanguage");
}

/// <summary>
/// Only opens an external page in the system browser through Application.OpenURL; no setting
/// changes.
/// </summary>
public void PressedFanTranslationsButton()
{
Application.OpenURL("http://steamcommunity.com/app/512900/discussions/");
}

/// <summary>
/// Only raises the stoppedModifyingTwitchField flag; nothing here sets it back to false.
/// </summary>
public void StoppedModifyingTwitchField()
{
stoppedModifyingTwitchField = true;
}

/// <summary>
/// Despite the name this is a plain toggle. Each press plays the menu sound, flips twitchOn and
/// refreshes the label, so the label matches the stored value.
/// </summary>
public void PressedIncreaseTwitchOn()
{
gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

if (gc.sessionDataBig.twitchOn == true)
{
gc.sessionDataBig.twitchOn = false;
}
else
{
gc.sessionDataBig.twitchOn = true;
}

SetTwitchOnText();
}



/// <summary>
/// Writes the localized "Off" or "On" from the "Interface" names into TwitchOnButton/Text2. Because
/// twitchOn is a bool, exactly one of the two branches runs on every call.
/// </summary>
public void SetTwitchOnText()
{
bool boolOn = true;

var myText = settingsTwitchContent.transform.Find("TwitchOnButton").transform.Find("Text2").GetComponent<Text>();
if (gc.sessionDataBig.twitchOn == false)
{
myText.text = gc.nameDB.GetName("Off", "Interface");
}
else if (gc.sessionDataBig.twitchOn == boolOn)
{
myText.text = gc.nameDB.GetName("On", "Interface");
}

}


/// <summary>
/// Opens an external page with Application.OpenURL; nothing in the session data changes.
/// </summary>
public void PressedTwitchOAuthButton()
{
Application.OpenURL("http://twitchapps.com/tmi");
}


/// <summary>
/// Steps twitchVoteDuration up by 10 while it is below 180. From 170 one press gives 180, and later
/// presses leave it there while still playing the sound. For values that are multiples of 10, the
/// ceiling is therefore 180.
/// </summary>
public void PressedIncreaseTwitchVoteDuration()
{
gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

if (gc.sessionDataBig.twitchVoteDuration < 180)
{
gc.sessionDataBig.twitchVoteDuration += 10;
}

SetTwitchVoteDurationText();
}

/// <summary>
/// This mirrors the increase: the value steps down by 10 while it is above 10. So 20 becomes 10,
/// and further presses stop there.
/// </summary>
public void PressedDecreaseTwitchVoteDuration()
{
gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

if (gc.sessionDataBig.twitchVoteDuration > 10)
{
gc.sessionDataBig.twitchVoteDuration -= 10;
}

SetTwitchVoteDurationText();
}

public void SetTwitchVoteDurationText()
{
var myText = settingsTwitchContent.transform.Find("TwitchVoteDurationButton").transform.Find("Text2").GetComponent<Text>();
// Concatenating with string.Empty turns the int into its decimal text, so 60 shows as "60". The
// number itself is not localized.
myText.text = string.Empty + gc.sessionDataBig.twitchVoteDuration;
}


/// <summary>
/// Uses the same toggle-then-relabel shape for twitchTraits. The sound plays on every press.
/// </summary>
public void PressedIncreaseTwitchTraits()
{
gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

if (gc.sessionDataBig.twitchTraits == true)
{
gc.sessionDataBig.twitchTraits = false;
}
else
{
gc.sessionDataBig.twitchTraits = true;
}

SetTwitchTraitsText();
}

/// <summary>
/// Gives TwitchTraitsButton/Text2 the localized "Off" for false and "On" for true.
/// </summary>
public void SetTwitchTraitsText()
{
bool boolOn = true;

var myText = settingsTwitchContent.transform.Find("TwitchTraitsButton").transform.Find("Text2").GetComponent<Text>();
if (gc.sessionDataBig.twitchTraits == false)
{
myText.text = gc.nameDB.GetName("Off", "Interface");
}
else if (gc.sessionDataBig.twitchTraits == boolOn)
{
myText.text = gc.nameDB.GetName("On", "Interface");
}
}

/// <summary>
/// Toggles twitchLevelFeelings and immediately refreshes its label.
/// </summary>
public void PressedIncreaseTwitchLevelFeelings()
{
gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

if (gc.sessionDataBig.twitchLevelFeelings == true)
{
gc.sessionDataBig.twitchLevelFeelings = false;
}
else
{
gc.sessionDataBig.twitchLevelFeelings = true;
}

SetTwitchLevelFeelingsText();
}

/// <summary>
/// Labels TwitchLevelFeelingsButton/Text2 from the current twitchLevelFeelings value.
/// </summary>
public void SetTwitchLevelFeelingsText()
{
bool boolOn = true;

var myText = settingsTwitchContent.transform.Find("TwitchLevelFeelingsButton").transform.Find("Text2").GetComponent<Text>();
if (gc.sessionDataBig.twitchLevelFeelings == false)
{
myText.text = gc.nameDB.GetName("Off", "Interface");
}
else if (gc.sessionDataBig.twitchLevelFeelings == boolOn)
{
myText.text = gc.nameDB.GetName("On", "Interface");
}
}

/// <summary>
/// Toggles twitchRewards and immediately refreshes its label.
/// </summary>
public void PressedIncreaseTwitchRewards()
{
gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

if (gc.sessionDataBig.twitchRewards == true)
{
gc.sessionDataBig.twitchRewards = false;
}
else
{
gc.sessionDataBig.twitchRewards = true;
}

SetTwitchRewardsText();
}

/// <summary>
/// Labels TwitchRewardsButton/Text2 from the current twitchRewards value.
/// </summary>
public void SetTwitchRewardsText()
{
    bool boolOn = true;

    var myText = settingsTwitchContent.transform.Find("TwitchRewardsButton").transform.Find("Text2").GetComponent<Text>();
    if (gc.sessionDataBig.twitchRewards == false)
    {
        myText.text = gc.nameDB.GetName("Off", "Interface");
    }
    else if (gc.sessionDataBig.twitchRewards == boolOn)
    {
        myText.text = gc.nameDB.GetName("On", "Interface");
    }
}

#region Instruction Text

/// <summary>
/// Works in two modes. While character creation is open, it only touches the attribute details
/// panel, and only when selectedSpace is "Attributes" and type is not "MenuSelector"; otherwise
/// nothing changes. Outside character creation, it fills instructionText from type + "_Instr".
/// </summary>
public void MousedOverInstructionText(string type)
{
if (gc.mainGUI.openedCharacterCreation == true)
{
if (gc.mainGUI.characterCreationScript.selectedSpace == "Attributes" && type != "MenuSelector")
{
// The title uses the name for type and the body uses type + "_D". For example, type "Strength"
// reads the keys "Strength" and "Strength_D".
gc.mainGUI.characterCreationScript.detailsTitleAttributes.text = gc.nameDB.GetName(type, "Interface");
gc.mainGUI.characterCreationScript.detailsTextAttributes.text = gc.nameDB.GetName(type + "_D", "Interface");
}
}
else if (instructionText)
{
// This branch is reached only when instructionText passes Unity's object check, which is false for
// an unassigned or destroyed Text. On console builds the minimap button reads
// "MinimapButtonConsole_Instr" instead of "MinimapButton_Instr".
if (type == "MinimapButton" && gc.consoleVersion == true)
{
instructionText.text = gc.nameDB.GetName("MinimapButtonConsole_Instr", "Interface");
}
else
{
instructionText.text = gc.nameDB.GetName(type + "_Instr", "Interface");
}

// Any looked-up text containing "E_" is blanked rather than shown.
if (instructionText.text.Contains("E_"))
{
instructionText.text = string.Empty;
}
}

}

/// <summary>
/// Clears the instruction text. For any controller type other than "Keyboard", it then shows the
/// instruction for curSelected, so a gamepad user keeps help for the focused element; keyboard
/// users are left with an empty line.
/// </summary>
public void MousedOffInstructionText()
{
if (instructionText != null)
{
instructionText.text = string.Empty;

// curSelected must also be set. Without it, the text stays empty after the clear above.
if (instructionText && curSelected)
{
if (gc.playerAgent.controllerType != "Keyboard")
{
if (curSelected.name == "MinimapButton" && gc.consoleVersion == true)
{
instructionText.text = gc.nameDB.GetName("MinimapButtonConsole_Instr", "Interface");
}
else
{
instructionText.text = gc.nameDB.GetName(curSelected.name + "_Instr", "Interface");
}
}

// Applies the same "E_" blanking rule as on mouse-over, so a failed lookup for the selected
// element shows nothing.
if (instructionText.text.Contains("E_"))
{
instructionText.text = string.Empty;
}
}

}

}

#endregion

#region ControlSetup

/// <summary>
/// Starts rebinding keyName for playerNum. "Attack" and "UseHealth" are refused with the
/// CantChangeControlsSpecific notification when sessionDataBig says player 1 uses a gamepad. Every
/// other key, and those two when player 1 is not on a gamepad, takes the same rebinding path.
/// </summary>
public void PressedChangeKey(string keyName)
{
gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

if (keyName == "Attack" || keyName == "UseHealth")
{
if (gc.sessionDataBig.player1Controller == "Gamepad")
{
notificationType = "CantChangeControlsSpecific";
OpenNotification();
}
else
{
string newSuffix = string.Empty;

// Player 2 binding names carry a "2" suffix, so "Attack" becomes "Attack2"; player 1 uses the bare
// name.
if (playerNum == 2)
{
newSuffix = "2"; 
}

// changingKey and the blocker stay raised until SetControlText clears them. SetControlText runs
// through the OnKeyChanged subscription set up in OnEnable.
changingKey = true;
screenBlocker.SetActive(true);

// The prompt is chosen from this class's player1Controller field, not
// sessionDataBig.player1Controller; ResetControls writes both. Player 1 with a keyboard gets
// "ChangeKey". Player 2 with a keyboard player 1, or player 1 on a gamepad, gets "ChangeButton1".
// Player 2 otherwise gets "ChangeButton2". Any other playerNum leaves the previous text in place.
if (playerNum == 1 && player1Controller == "Keyboard")
{
screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeKey", "Interface");
}
else if (playerNum == 2 && player1Controller == "Keyboard")
{
screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton1", "Interface");
}
else if (playerNum == 1)
{
screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton1", "Interface");
}
else if (playerNum == 2)
{
screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton2", "Interface");
}

cInput.ChangeKey(keyName + newSuffix);
}
}
else
{
// Follows the same steps as the branch above, without the gamepad refusal, for every other key
// name.
string newSuffix = string.Empty;

if (playerNum == 2)
{
newSuffix = "2"; 
}

changingKey = true;
screenBlocker.SetActive(true);

if (playerNum == 1 && player1Controller == "Keyboard")
{
screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeKey", "Interface");
}
else if (playerNum == 2 && player1Controller == "Keyboard")
{
screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton1", "Interface");
}
else if (playerNum == 1)
{
screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton1", "Interface");
}
else if (playerNum == 2)
{
screenBlocker.transform.Find("Text").GetComponent<Text>().text = gc.nameDB.GetName("ChangeButton2", "Interface");
}

cInput.ChangeKey(keyName + newSuffix);
}

}

/// <summary>
/// Subscribing on enable and unsubscribing on disable keeps one handler attached while the menu is
/// active. It also ensures a disabled or destroyed menu is not called back on key changes.
/// </summary>
void OnEnable()
{
cInput.OnKeyChanged += SetControlText;
}

void OnDisable()
{
cInput.OnKeyChanged -= SetControlText;
}

/// <summary>
/// Maps raw element names to short display text by exact, case-sensitive match; the first match
/// wins. Anything unmatched comes back unchanged: "Alpha3" gives "3", "Mouse0" gives "Left Mouse",
/// and "Space" stays "Space". Joy1 and Joy2 names map to the same labels, so both players' pads
/// read alike.
/// </summary>
public string FixText(string myText)
{
if (myText == "Mouse0")
{
myText = "Left Mouse";
}
else if (myText == "Mouse1")
{
myText = "Right Mouse";
}
else if (myText == "Alpha1")
{
myText = "1";
}
else if (myText == "Alpha2")
{
myText = "2";
}
else if (myText == "Alpha3")
{
myText = "3";
}
else if (myText == "Alpha4")
{
myText = "4";
}
else if (myText == "Alpha5")
{
myText = "5";
}
else if (myText == "Alpha6")
{
myText = "6";
}
else if (myText == "Alpha7")
{
myText = "7";
}
else if (myText == "Alpha8")
{
myText = "8";
}
else if (myText == "Alpha9")
{
myText = "9";
}
else if (myText == "Alpha0")
{
myText = "0";
}
else if (myText == "Left Shoulder")
{
myText = "LB";
}
else if (myText == "Right Shoulder")
{
myText = "RB";
}
else if (myText == "Joy1 Axis 10+")
{
myText = "RT";
}
else if (myText == "Joy1 Axis 9+")
{
myText = "LT";
}
else if (myText == "Joystick1Button1")
{
myText = "B";
}
else if (myText == "Joystick1Button0")
{
myText = "A";
}
else if (myText == "Joystick1Button2")
{
myText = "X";
}
else if (myText == "Joystick1Button3")
{
myText = "Y";
}
else if (myText == "Joystick1Button6")
{
myText = "Back";
}
else if (myText == "Joystick1Button7")
{
myText = "Start";
}
else if (myText == "Joystick1Button4")
{
myText = "LB";
}
else if (myText == "Joystick1Button5")
{
myText = "RB";
}
else if (myText == "Joystick1Button8")
{
myText = "Left Stick";
}
else if (myText == "Joystick1Button9")
{
myText = "Right Stick";
}
else if (myText == "Joy1 Axis 7+")
{
myText = "D-Pad Up";
}
else if (myText == "Joy1 Axis 7-")
{
myText = "D-Pad Down";
}
else if (myText == "Joy1 Axis 6-")
{
myText = "D-Pad Left";
}
else if (myText == "Joy1 Axis 6+")
{
myText = "D-Pad Right";
}
else if (myText == "Joy2 Axis 10+")
{
myText = "RT";
}
else if (myText == "Joy2 Axis 9+")
{
myText = "LT";
}
else if (myText == "Joystick2Button1")
{
myText = "B";
}
else if (myText == "Joystick2Button0")
{
myText = "A";
}
else if (myText == "Joystick2Button2")
{
myText = "X";
}
else if (myText == "Joystick2Button3")
{
myText = "Y";
}
else if (myText == "Joystick2Button6")
{
myText = "Back";
}
else if (myText == "Joystick2Button7")
{
myText = "Start";
}
else if (myText == "Joystick2Button4")
{
myText = "LB";
}
else if (myText == "Joystick2Button5")
{
myText = "RB";
}
else if (myText == "Joystick2Button8")
{
myText = "Left Stick";
}
else if (myText == "Joystick2Button9")
{
myText = "Right Stick";
}
else if (myText == "Joy2 Axis 7+")
{
myText = "D-Pad Up";
}
else if (myText == "Joy2 Axis 7-")
{
myText = "D-Pad Down";
}
else if (myText == "Joy2 Axis 6-")
{
myText = "D-Pad Left";
}
else if (myText == "Joy2 Axis 6+")
{
myText = "D-Pad Right";
}

return myText;
}

/// <summary>
/// Returns the icon sprite for an element or button name from gc.playerControl, falling back to
/// buttonClear when nothing matches. Comparison is exact and case-sensitive, which is why spellings
/// such as "Back", "back" and "back button" are each listed. All Joy axis 6 and 7 directions share
/// the single buttonDPad sprite; "Joy2 Axis 6-" and "Joy1 Axis 7+" both yield it.
/// </summary>
public Sprite GetButtonSprite(string myText)
{
// Reassigns gc from GameController.gameController before any lookup, so the sprites come from the
// current instance whatever gc held before.
gc = GameController.gameController;

if (myText == "Joy1 Axis 10+")
{
return gc.playerControl.buttonRT;
}
else if (myText == "Right Stick Y")
{
return gc.playerControl.buttonRT;
}
else if (myText == "Right Trigger +")
{
return gc.playerControl.buttonRT;
}
else if (myText == "Joy1 Axis 9+")
{
return gc.playerControl.buttonLT;
}
else if (myText == "Right Stick X")
{
return gc.playerControl.buttonLT;
}
else if (myText == "Left Trigger +")
{
return gc.playerControl.buttonLT;
}
else if (myText == "Left Trigger")
{
return gc.playerControl.buttonLT;
}
else if (myText == "L2 button")
{
return gc.playerControl.buttonLT;
}
else if (myText == "ZL")
{
return gc.playerControl.buttonLT;
}
else if (myText == "ZL button")
{
return gc.playerControl.buttonLT;
}
else if (myText == "Right Trigger")
{
return gc.playerControl.buttonRT;
}
else if (myText == "R2 button")
{
return gc.playerControl.buttonRT;
}
else if (myText == "ZR")
{
return gc.playerControl.buttonRT;
}
else if (myText == "ZR button")
{
return gc.playerControl.buttonRT;
}
else if (myText == "Joystick1Button1")
{
return gc.playerControl.buttonB;
}
else if (myText == "B")
{
return gc.playerControl.buttonB;
}
else if (myText == "circle button")
{
return gc.playerControl.buttonB;
}
else if (myText == "Joystick1Button0")
{
return gc.playerControl.buttonA;
}
else if (myText == "A")
{
return gc.playerControl.buttonA;
}
else if (myText == "cross button")
{
return gc.playerControl.buttonA;
}
else if (myText == "Joystick1Button2")
{
return gc.playerControl.buttonX;
}
else if (myText == "X")
{
return gc.playerControl.buttonX;
}
else if (myText == "square button")
{
return gc.playerControl.buttonX;
}
else if (myText == "Joystick1Button3")
{
return gc.playerControl.buttonY;
}
else if (myText == "Y")
{
return gc.playerControl.buttonY;
}
else if (myText == "triangle button")
{
return gc.playerControl.buttonY;
}
else if (myText == "Joystick1Button6")
{
return gc.playerControl.buttonBack;
}
else if (myText == "Back")
{
return gc.playerControl.buttonBack;
}
else if (myText == "Back button")
{
return gc.playerControl.buttonBack;
}
else if (myText == "back")
{
return gc.playerControl.buttonBack;
}
else if (myText == "back button")
{
return gc.playerControl.buttonBack;
}
else if (myText == "View")
{
return gc.playerControl.buttonBack;
}
else if (myText == "View button")
{
return gc.playerControl.buttonBack;
}
else if (myText == "view")
{
return gc.playerControl.buttonBack;
}
else if (myText == "view button")
{
return gc.playerControl.buttonBack;
}
else if (myText == "minus")
{
return gc.playerControl.buttonBack;
}
else if (myText == "Minus")
{
return gc.playerControl.buttonBack;
}
else if (myText == "minus button")
{
return gc.playerControl.buttonBack;
}
else if (myText == "Minus button")
{
return gc.playerControl.buttonBack;
}
else if (myText == "touch pad button")
{
return gc.playerControl.buttonBack;
}
else if (myText == "Joystick1Button7")
{
return gc.playerControl.buttonStart;
}
else if (myText == "options button")
{
return gc.playerControl.buttonStart;
}
else if (myText == "plus")
{
return gc.playerControl.buttonStart;
}
else if (myText == "Plus")
{
return gc.playerControl.buttonStart;
}
else if (myText == "plus button")
{
return gc.playerControl.buttonStart;
}
else if (myText == "Plus button")
{
return gc.playerControl.buttonStart;
}
else if (myText == "Start")
{
return gc.playerControl.buttonStart;
}
else if (myText == "Start button")
{
return gc.playerControl.buttonStart;
}
else if (myText == "start")
{
return gc.playerControl.buttonStart;
}
else if (myText == "start button")
{
return gc.playerControl.buttonStart;
}
else if (myText == "Menu")
{
return gc.playerControl.buttonStart;
}
else if (myText == "Menu button")
{
return gc.playerControl.buttonStart;
}
else if (myText == "menu")
{
return gc.playerControl.buttonStart;
}
else if (myText == "menu button")
{
return gc.playerControl.buttonStart;
}
else if (myText == "Joystick1Button4")
{
return gc.playerControl.buttonLB;
}
else if (myText == "Left Shoulder")
{
return gc.playerControl.buttonLB;
}
else if (myText == "L1 button")
{
return gc.playerControl.buttonLB;
}
else if (myText == "L")
{
return gc.playerControl.buttonLB;
}
else if (myText == "L button")
{
return gc.playerControl.buttonLB;
}
else if (myText == "Joystick1Button5")
{
return gc.playerControl.buttonRB;
}
else if (myText == "Right Shoulder")
{
return gc.playerControl.buttonRB;
}
else if (myText == "R1 button")
{
return gc.playerControl.buttonRB;
}
else if (myText == "R")
{
return gc.playerControl.buttonRB;
}
else if (myText == "R button")
{
return gc.playerControl.buttonRB;
}
else if (myText == "Joystick1Button8")
{
return gc.playerControl.buttonAnalogL;
}
else if (myText == "Joystick1Button9")
{
return gc.playerControl.buttonAnalogR;
}
else if (myText == "Joy1 Axis 7+")
{
return gc.playerControl.buttonDPad;
}
else if (myText == "Joy1 Axis 7-")
{
return gc.playerControl.buttonDPad;
}
else if (myText == "Joy1 Axis 6-")
{
return gc.playerControl.buttonDPad;
}
else if (myText == "Joy1 Axis 6+")
{
return gc.playerControl.buttonDPad;
}
else if (myText == "Joy2 Axis 10+")
{
return gc.playerControl.buttonRT;
}
else if (myText == "Joy2 Axis 9+")
{
return gc.playerControl.buttonLT;
}
else if (myText == "Joystick2Button1")
{
return gc.playerControl.buttonB;
}
else if (myText == "Joystick2Button0")
{
return gc.playerControl.buttonA;
}
else if (myText == "Joystick2Button2")
{
return gc.playerControl.buttonX;
}
else if (myText == "Joystick2Button3")
{
return gc.playerControl.buttonY;
}
else if (myText == "Joystick2Button6")
{
return gc.playerControl.buttonBack;
}
else if (myText == "Joystick2Button7")
{
return gc.playerControl.buttonStart;
}
else if (myText == "Joystick2Button4")
{
return gc.playerControl.buttonLB;
}
else if (myText == "Joystick2Button5")
{
return gc.playerControl.buttonRB;
}
else if (myText == "Joystick2Button8")
{
return gc.playerControl.buttonAnalogL;
}
else if (myText == "Joystick2Button9")
{
return gc.playerControl.buttonAnalogR;
}
else if (myText == "Joy2 Axis 7+")
{
return gc.playerControl.buttonDPad;
}
else if (myText == "Joy2 Axis 7-")
{
return gc.playerControl.buttonDPad;
}
else if (myText == "Joy2 Axis 6-")
{
return gc.playerControl.buttonDPad;
}
else if (myText == "Joy2 Axis 6+")
{
return gc.playerControl.buttonDPad;
}

// Reached for any name not listed above, including null or an empty string.
return gc.playerControl.buttonClear;
}

/// <summary>
/// Rebuilds every binding label and ends any rebind in progress. It picks the keyboard or gamepad
/// panel, reads element names from the Rewired maps, passes each through FixText, then clears
/// changingKey, hides screenBlocker and restores the instruction text.
/// </summary>
public void SetControlText()
{

// Logs every action in category 0 to the Unity console on each refresh: positive name, negative
// name, then action name.
foreach (var action in ReInput.mapping.ActionsInCategory(0))
{
    Debug.Log(action.positiveDescriptiveName + " - " + action.negativeDescriptiveName + " - " + action.name);
}

Transform keyboardControls = controlSetup.transform.Find("KeyboardControls").transform;
Transform gamepadControls = controlSetup.transform.Find("GamepadControls").transform;

// Only player 1 with "Keyboard" in sessionDataBig sees the keyboard panel. Player 1 on any other
// controller, and player 2 always, get the gamepad panel.
if (playerNum == 1)
{
if (gc.sessionDataBig.player1Controller == "Keyboard")
{
keyboardControls.gameObject.SetActive(true);
gamepadControls.gameObject.SetActive(false);
}
else
{
keyboardControls.gameObject.SetActive(false);
gamepadControls.gameObject.SetActive(true);
}
}
else
{
keyboardControls.gameObject.SetActive(false);
gamepadControls.gameObject.SetActive(true);
}

// activeSelf reflects the SetActive calls just made, so this branch matches the keyboard case
// chosen above.
if (keyboardControls.gameObject.activeSelf == true)
{
// Reads player 0's first keyboard map in the "Keyboard" category. The order of its AllMaps decides
// which label each name lands on.
ControllerMap map = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");

// Labels are assigned by position in AllMaps, not by action. The list therefore needs at least 14
// entries, or the indexing throws ArgumentOutOfRangeException, and reordering the map changes
// which row shows which key.
List<string> myList = new List<string>();
foreach (ActionElementMap aem in map.AllMaps)
{
myList.Add(aem.elementIdentifierName);
}

// Keyboard index layout: 0 Left, 1 Right, 2 Down, 3 Up, 4 to 8 Item1 to Item5, 9 UseHealth, 10
// Interact, 11 Inventory, 12 Quests, 13 Stats.
var text = keyboardControls.Find("KeyUp").transform.Find("Text2").GetComponent<Text>();
text.text = FixText(myList[3]); //element identifier name
var text2 = keyboardControls.Find("KeyDown").transform.Find("Text2").GetComponent<Text>();
text2.text = FixText(myList[2]);
var text3 = keyboardControls.Find("KeyLeft").transform.Find("Text2").GetComponent<Text>();
text3.text = FixText(myList[0]);
var text4 = keyboardControls.Find("KeyRight").transform.Find("Text2").GetComponent<Text>();
text4.text = FixText(myList[1]);

var text5 = keyboardControls.Find("KeyInteract").transform.Find("Text2").GetComponent<Text>();
text5.text = FixText(myList[10]);
var text6 = keyboardControls.Find("KeyUseHealth").transform.Find("Text2").GetComponent<Text>();
text6.text = FixText(myList[9]);
var text7 = keyboardControls.Find("KeyInventory").transform.Find("Text2").GetComponent<Text>();
text7.text = FixText(myList[11]);
var text8 = keyboardControls.Find("KeyQuests").transform.Find("Text2").GetComponent<Text>();
text8.text = FixText(myList[12]);
var text9 = keyboardControls.Find("KeyStats").transform.Find("Text2").GetComponent<Text>();
text9.text = FixText(myList[13]);
var text10 = keyboardControls.Find("KeyItem1").transform.Find("Text2").GetComponent<Text>();
text10.text = FixText(myList[4]);
var text11 = keyboardControls.Find("KeyItem2").transform.Find("Text2").GetComponent<Text>();
text11.text = FixText(myList[5]);
var text12 = keyboardControls.Find("KeyItem3").transform.Find("Text2").GetComponent<Text>();
text12.text = FixText(myList[6]);
var text13 = keyboardControls.Find("KeyItem4").transform.Find("Text2").GetComponent<Text>();
text13.text = FixText(myList[7]);
var text14 = keyboardControls.Find("KeyItem5").transform.Find("Text2").GetComponent<Text>();
text14.text = FixText(myList[8]);

// Mouse bindings come from player 0's first mouse map. Its first four entries, in order, feed
// Attack, Cancel, SelectPrev and SelectNext.
map = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Mouse, 0, 0);

// The same list is reused, so it is cleared before the mouse names are collected.
myList.Clear();
foreach (ActionElementMap aem in map.AllMaps)
{
myList.Add(aem.elementIdentifierName);
}

var text15 = keyboardControls.Find("KeyAttack").transform.Find("Text2").GetComponent<Text>();
text15.text = FixText(myList[0]);
var text16 = keyboardControls.Find("KeyCancel").transform.Find("Text2").GetComponent<Text>();
text16.text = FixText(myList[1]);
var text17 = keyboardControls.Find("KeySelectPrev").transform.Find("Text2").GetComponent<Text>();
text17.text = FixText(myList[2]);
var text18 = keyboardControls.Find("KeySelectNext").transform.Find("Text2").GetComponent<Text>();
text18.text = FixText(myList[3]);
}
else if (playerNum == 1)
{
// Player 1's pad uses player 0's first joystick map. The as cast yields null if the map is not a
// JoystickMap, and the map must hold at least 19 entries because index 18 is read.
var mapGamepad = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 0, 0) as JoystickMap;

List<string> myList = new List<string>();

foreach (ActionElementMap aem in mapGamepad.AllMaps)
{
myList.Add(aem.elementIdentifierName); //element identifier name
}

// Gamepad index layout: 18 Attack, 7 Cancel, 6 Interact, 17 UseHealth, 8 Inventory, 9 Quests, 10
// Stats, 0 to 3 Up, Down, Left, Right, 11 MenuJ, 4 SelectPrev, 5 SelectNext.
var text = gamepadControls.Find("KeyAttack").transform.Find("Text2").GetComponent<Text>();
text.text = FixText(myList[18]); //element identifier name

var text5 = gamepadControls.Find("KeyCancel").transform.Find("Text2").GetComponent<Text>();
text5.text = FixText(myList[7]);

var text6 = gamepadControls.Find("KeyInteract").transform.Find("Text2").GetComponent<Text>();
text6.text = FixText(myList[6]);

var text7 = gamepadControls.Find("KeyUseHealth").transform.Find("Text2").GetComponent<Text>();
text7.text = FixText(myList[17]);

var text8 = gamepadControls.Find("KeyInventory").transform.Find("Text2").GetComponent<Text>();
text8.text = FixText(myList[8]);

var text9 = gamepadControls.Find("KeyQuests").transform.Find("Text2").GetComponent<Text>();
text9.text = FixText(myList[9]);

var text10 = gamepadControls.Find("KeyStats").transform.Find("Text2").GetComponent<Text>();
text10.text = FixText(myList[10]);


var text15 = gamepadControls.Find("KeySelectUp").transform.Find("Text2").GetComponent<Text>();
text15.text = FixText(myList[0]);
var text16 = gamepadControls.Find("KeySelectDown").transform.Find("Text2").GetComponent<Text>();
text16.text = FixText(myList[1]);
var text17 = gamepadControls.Find("KeySelectLeft").transform.Find("Text2").GetComponent<Text>();
text17.text = FixText(myList[2]);
var text18 = gamepadControls.Find("KeySelectRight").transform.Find("Text2").GetComponent<Text>();
text18.text = FixText(myList[3]);


// The UseItem label comes from cInput.GetText rather than the Rewired list, so it follows the
// cInput binding for "UseItem".
var text19 = gamepadControls.Find("KeyUseItem").transform.Find("Text2").GetComponent<Text>();
text19.text = FixText(cInput.GetText("UseItem"));

var text20 = gamepadControls.Find("KeyMenuJ").transform.Find("Text2").GetComponent<Text>();
text20.text = FixText(myList[11]);

var text21 = gamepadControls.Find("KeySelectPrev").transform.Find("Text2").GetComponent<Text>();
text21.text = FixText(myList[4]);

var text22 = gamepadControls.Find("KeySelectNext").transform.Find("Text2").GetComponent<Text>();
text22.text = FixText(myList[5]);
}
else
{
// Player 2 reads rewiredPlayer[1], passing 1 instead of 0 as the second argument of the joystick
// lookup. It uses the same index layout as player 1, with "UseItem2" read from cInput.
var mapGamepad = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 1, 0) as JoystickMap;

List<string> myList = new List<string>();

foreach (ActionElementMap aem in mapGamepad.AllMaps)
{
myList.Add(aem.elementIdentifierName); //element identifier name
}

var text = gamepadControls.Find("KeyAttack").transform.Find("Text2").GetComponent<Text>();
text.text = FixText(myList[18]); //element identifier name

var text5 = gamepadControls.Find("KeyCancel").transform.Find("Text2").GetComponent<Text>();
text5.text = FixText(myList[7]);

var text6 = gamepadControls.Find("KeyInteract").transform.Find("Text2").GetComponent<Text>();
text6.text = FixText(myList[6]);

var text7 = gamepadControls.Find("KeyUseHealth").transform.Find("Text2").GetComponent<Text>();
text7.text = FixText(myList[17]);

var text8 = gamepadControls.Find("KeyInventory").transform.Find("Text2").GetComponent<Text>();
text8.text = FixText(myList[8]);

var text9 = gamepadControls.Find("KeyQuests").transform.Find("Text2").GetComponent<Text>();
text9.text = FixText(myList[9]);

var text10 = gamepadControls.Find("KeyStats").transform.Find("Text2").GetComponent<Text>();
text10.text = FixText(myList[10]);


var text15 = gamepadControls.Find("KeySelectUp").transform.Find("Text2").GetComponent<Text>();
text15.text = FixText(myList[0]);
var text16 = gamepadControls.Find("KeySelectDown").transform.Find("Text2").GetComponent<Text>();
text16.text = FixText(myList[1]);
var text17 = gamepadControls.Find("KeySelectLeft").transform.Find("Text2").GetComponent<Text>();
text17.text = FixText(myList[2]);
var text18 = gamepadControls.Find("KeySelectRight").transform.Find("Text2").GetComponent<Text>();
text18.text = FixText(myList[3]);


var text19 = gamepadControls.Find("KeyUseItem").transform.Find("Text2").GetComponent<Text>();
text19.text = FixText(cInput.GetText("UseItem2"));

var text20 = gamepadControls.Find("KeyMenuJ").transform.Find("Text2").GetComponent<Text>();
text20.text = FixText(myList[11]);

var text21 = gamepadControls.Find("KeySelectPrev").transform.Find("Text2").GetComponent<Text>();
text21.text = FixText(myList[4]);

var text22 = gamepadControls.Find("KeySelectNext").transform.Find("Text2").GetComponent<Text>();
text22.text = FixText(myList[5]);
}

// Clears the rebinding state raised by PressedChangeKey and re-applies instruction text for the
// current selection. This runs after every refresh, including those not triggered by a rebind.
changingKey = false;
screenBlocker.SetActive(false);

MousedOffInstructionText();

}

/// <summary>
/// Only plays the sound and opens the confirmation screen with yesNoType "ResetControlsWarning";
/// nothing is reset here.
/// </summary>
public void PressedResetControls()
{
gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");

yesNoType = "ResetControlsWarning";
OpenYesNoScreen();
}

/// <summary>
/// Restores default bindings and keeps this class's player1Controller equal to
/// sessionDataBig.player1Controller. With a keyboard player 1, player 1 gets the keyboard defaults,
/// and player 2 gets the Xbox layout with the xbox1 scheme stored in player2Gamepad.
/// </summary>
public void ResetControls()
{
if (gc.sessionDataBig.player1Controller == "Keyboard")
{
player1Controller = "Keyboard";
gc.sessionDataBig.player1Controller = "Keyboard";
gc.playerControl.ChangeKeys(1, "Keyboard", true);

gc.sessionDataBig.player2Gamepad = gc.playerControl.TransferToMyScheme(gc.playerControl.xbox1);
gc.playerControl.ChangeKeys(2, "Xbox", true);

}
else
{
// player2Gamepad is written twice. The xbox1 scheme is stored while player 1's Xbox keys are set,
// then replaced by the xbox2 scheme before player 2's, so it ends holding the xbox2 scheme.
player1Controller = "Gamepad";

gc.sessionDataBig.player2Gamepad = gc.playerControl.TransferToMyScheme(gc.playerControl.xbox1);

gc.sessionDataBig.player1Controller = "Gamepad";
gc.playerControl.ChangeKeys(1, "Xbox", true);

gc.sessionDataBig.player2Gamepad = gc.playerControl.TransferToMyScheme(gc.playerControl.xbox2);
gc.playerControl.ChangeKeys(2, "Xbox", true);

}

// Refreshing the labels after a reset also clears changingKey and hides screenBlocker.
SetControlText();
}

#endregion

}
