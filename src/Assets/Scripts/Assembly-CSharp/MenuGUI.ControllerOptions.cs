/*
 * Drives the control-setup menu's option rows. Each press handler plays the "MenuMove" sound,
 * moves one value in gc.sessionDataBig one step around a fixed ring of choices, then calls the
 * matching Set...Text method to rewrite that row's "Text2" label from gc.nameDB. Keyboard and G1
 * to G4 camera speed cycle through 0, 0.025, 0.1 and 0.3. G1 to G4 vibration steps by 50 between 0
 * and 100. G1 to G4 button images cycle through "Recommended" and four named layouts. The label
 * setters read only session data and the menu hierarchy, so calling one without a press just
 * redraws its label. The language and fan-translation handlers return to the main menu on the
 * title screen, and elsewhere show a notice and save settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class MenuGUI : MonoBehaviour
{
	/// <summary>
	/// Steps the keyboard camera speed up one notch: 0 → 0.025 → 0.1 → 0.3, and 0.3 wraps to 0.
	/// Exact float equality holds because every value written here is one of these same literals. A
	/// value outside the ring matches no branch and is left as it is, though the label is still
	/// refreshed.
	/// </summary>
	public void PressedIncreaseCameraSpeedKeyboard()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		// The else-if chain is what limits a press to one step. With separate ifs, 0.3 would
		// become 0, then 0.025, then 0.1, then 0.3 again in a single call, so the press would
		// appear to do nothing.
		if (gc.sessionDataBig.cameraSpeedKeyboard == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.3f;
		}
		// The label is redrawn after the store so it shows the new value, not the old one.
		SetCameraSpeedKeyboardText();
	}

	/// <summary>
	/// Reverse of PressedIncreaseCameraSpeedKeyboard, so one press here undoes one press there: 0.3
	/// → 0.1 → 0.025 → 0, and 0 wraps round to 0.3.
	/// </summary>
	public void PressedDecreaseCameraSpeedKeyboard()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		// Worked step: a stored 0.1 fails this test, matches the next one, and becomes 0.025. The
		// later 0.025 test is then skipped because it is an else-if.
		if (gc.sessionDataBig.cameraSpeedKeyboard == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedKeyboard == 0f)
		{
			gc.sessionDataBig.cameraSpeedKeyboard = 0.30f;
		}
		SetCameraSpeedKeyboardText();
	}

	/// <summary>
	/// Maps the stored G1 speed to a word from the "Interface" group of gc.nameDB: 0.3 is Fast, 0.1
	/// Normal, 0.025 Slow and 0 DontFollowTarget. Any other value leaves the label's previous text
	/// in place.
	/// </summary>
	public void SetCameraSpeedG1Text()
	{
		// The label is found by name. controlSetupContent needs a child "CameraSpeedG1Button"
		// whose child "Text2" has a Text component, or Find returns null and the next member
		// access throws.
		var Text2 = (Text)controlSetupContent.transform.Find("CameraSpeedG1Button").transform.Find("Text2").GetComponent<Text>();
		if (gc.sessionDataBig.cameraSpeedG1 == 0.30f)
		{
			Text2.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.1f)
		{
			Text2.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.025f)
		{
			Text2.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0f)
		{
			Text2.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Same ring and wrap as the keyboard handler, applied to the G1 value. For example, from Slow
	/// (0.025) one press gives Normal (0.1).
	/// </summary>
	public void PressedIncreaseCameraSpeedG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.cameraSpeedG1 == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.3f;
		}
		SetCameraSpeedG1Text();
	}

	/// <summary>
	/// Reverse of PressedIncreaseCameraSpeedG1: Fast (0.3) goes to Normal (0.1), and
	/// DontFollowTarget (0) wraps round to Fast.
	/// </summary>
	public void PressedDecreaseCameraSpeedG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.cameraSpeedG1 == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG1 == 0f)
		{
			gc.sessionDataBig.cameraSpeedG1 = 0.30f;
		}
		SetCameraSpeedG1Text();
	}

	/// <summary>
	/// G2 copy of SetCameraSpeedG1Text, reading cameraSpeedG2 and the "CameraSpeedG2Button" row.
	/// Each row keeps its own value and label, so changing one never touches another.
	/// </summary>
	public void SetCameraSpeedG2Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("CameraSpeedG2Button").transform.Find("Text2").GetComponent<Text>();
		if (gc.sessionDataBig.cameraSpeedG2 == 0.30f)
		{
			Text2.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.1f)
		{
			Text2.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.025f)
		{
			Text2.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0f)
		{
			Text2.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Steps cameraSpeedG2 up the same ring as G1, with 0.3 wrapping to 0, then redraws the G2
	/// label.
	/// </summary>
	public void PressedIncreaseCameraSpeedG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.cameraSpeedG2 == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.3f;
		}
		SetCameraSpeedG2Text();
	}

	/// <summary>
	/// Steps cameraSpeedG2 down the ring, with 0 wrapping to 0.3, then redraws the G2 label.
	/// </summary>
	public void PressedDecreaseCameraSpeedG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.cameraSpeedG2 == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG2 == 0f)
		{
			gc.sessionDataBig.cameraSpeedG2 = 0.30f;
		}
		SetCameraSpeedG2Text();
	}

	/// <summary>
	/// G3 copy of the camera-speed label setter. It needs a "CameraSpeedG3Button" child with a
	/// "Text2" Text under controlSetupContent.
	/// </summary>
	public void SetCameraSpeedG3Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("CameraSpeedG3Button").transform.Find("Text2").GetComponent<Text>();
		if (gc.sessionDataBig.cameraSpeedG3 == 0.30f)
		{
			Text2.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.1f)
		{
			Text2.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.025f)
		{
			Text2.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0f)
		{
			Text2.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Steps cameraSpeedG3 up: 0 → 0.025 → 0.1 → 0.3 → 0.
	/// </summary>
	public void PressedIncreaseCameraSpeedG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.cameraSpeedG3 == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.3f;
		}
		SetCameraSpeedG3Text();
	}

	/// <summary>
	/// Steps cameraSpeedG3 down: 0.3 → 0.1 → 0.025 → 0 → 0.3.
	/// </summary>
	public void PressedDecreaseCameraSpeedG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.cameraSpeedG3 == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG3 == 0f)
		{
			gc.sessionDataBig.cameraSpeedG3 = 0.30f;
		}
		SetCameraSpeedG3Text();
	}

	/// <summary>
	/// G4 copy of the camera-speed label setter, using the "CameraSpeedG4Button" row.
	/// </summary>
	public void SetCameraSpeedG4Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("CameraSpeedG4Button").transform.Find("Text2").GetComponent<Text>();
		if (gc.sessionDataBig.cameraSpeedG4 == 0.30f)
		{
			Text2.text = gc.nameDB.GetName("Fast", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.1f)
		{
			Text2.text = gc.nameDB.GetName("Normal", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.025f)
		{
			Text2.text = gc.nameDB.GetName("Slow", "Interface");
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0f)
		{
			Text2.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
		}
	}

	/// <summary>
	/// Steps cameraSpeedG4 up the ring and redraws its label. The menu sound plays before the value
	/// changes, whichever branch is taken.
	/// </summary>
	public void PressedIncreaseCameraSpeedG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.cameraSpeedG4 == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.3f;
		}
		SetCameraSpeedG4Text();
	}

	/// <summary>
	/// Steps cameraSpeedG4 down the ring and redraws its label.
	/// </summary>
	public void PressedDecreaseCameraSpeedG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.cameraSpeedG4 == 0.30f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.1f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.1f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.025f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0.025f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0f;
		}
		else if (gc.sessionDataBig.cameraSpeedG4 == 0f)
		{
			gc.sessionDataBig.cameraSpeedG4 = 0.30f;
		}
		SetCameraSpeedG4Text();
	}

	/// <summary>
	/// Maps the stored G1 vibration to a word: 100 is High, 50 Low and 0 Off. Any other value
	/// leaves the label as it was.
	/// </summary>
	public void SetVibrationG1Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("VibrationG1Button").transform.Find("Text2").GetComponent<Text>();
		if (gc.sessionDataBig.vibrationG1 == 100)
		{
			Text2.text = gc.nameDB.GetName("High", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG1 == 50)
		{
			Text2.text = gc.nameDB.GetName("Low", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG1 == 0)
		{
			Text2.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Adds 50 while the value is under 100, and otherwise wraps to 0: 0 → 50 → 100 → 0. Because
	/// the test is a bound and not an equality, a value off the 50 grid still moves. For example,
	/// 70 goes to 120 and then to 0, and no label word matches in between.
	/// </summary>
	public void PressedIncreaseVibrationG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.vibrationG1 < 100)
		{
			gc.sessionDataBig.vibrationG1 += 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG1 = 0;
		}
		SetVibrationG1Text();
	}

	/// <summary>
	/// Mirror of the increase: subtracts 50 while the value is above 0, and 0 wraps to 100. This
	/// gives 100 → 50 → 0 → 100.
	/// </summary>
	public void PressedDecreaseVibrationG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.vibrationG1 > 0)
		{
			gc.sessionDataBig.vibrationG1 -= 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG1 = 100;
		}
		SetVibrationG1Text();
	}

	/// <summary>
	/// G2 copy of the vibration label setter, reading vibrationG2 and the "VibrationG2Button" row.
	/// </summary>
	public void SetVibrationG2Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("VibrationG2Button").transform.Find("Text2").GetComponent<Text>();
		if (gc.sessionDataBig.vibrationG2 == 100)
		{
			Text2.text = gc.nameDB.GetName("High", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG2 == 50)
		{
			Text2.text = gc.nameDB.GetName("Low", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG2 == 0)
		{
			Text2.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Steps vibrationG2 up by 50, with 100 wrapping to 0.
	/// </summary>
	public void PressedIncreaseVibrationG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.vibrationG2 < 100)
		{
			gc.sessionDataBig.vibrationG2 += 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG2 = 0;
		}
		SetVibrationG2Text();
	}

	/// <summary>
	/// Steps vibrationG2 down by 50, with 0 wrapping to 100.
	/// </summary>
	public void PressedDecreaseVibrationG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.vibrationG2 > 0)
		{
			gc.sessionDataBig.vibrationG2 -= 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG2 = 100;
		}
		SetVibrationG2Text();
	}

	/// <summary>
	/// G3 copy of the vibration label setter for the "VibrationG3Button" row.
	/// </summary>
	public void SetVibrationG3Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("VibrationG3Button").transform.Find("Text2").GetComponent<Text>();
		if (gc.sessionDataBig.vibrationG3 == 100)
		{
			Text2.text = gc.nameDB.GetName("High", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG3 == 50)
		{
			Text2.text = gc.nameDB.GetName("Low", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG3 == 0)
		{
			Text2.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Steps vibrationG3 up by 50, with 100 wrapping to 0.
	/// </summary>
	public void PressedIncreaseVibrationG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.vibrationG3 < 100)
		{
			gc.sessionDataBig.vibrationG3 += 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG3 = 0;
		}
		SetVibrationG3Text();
	}

	/// <summary>
	/// Steps vibrationG3 down by 50, with 0 wrapping to 100.
	/// </summary>
	public void PressedDecreaseVibrationG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.vibrationG3 > 0)
		{
			gc.sessionDataBig.vibrationG3 -= 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG3 = 100;
		}
		SetVibrationG3Text();
	}

	/// <summary>
	/// G4 copy of the vibration label setter for the "VibrationG4Button" row.
	/// </summary>
	public void SetVibrationG4Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("VibrationG4Button").transform.Find("Text2").GetComponent<Text>();
		if (gc.sessionDataBig.vibrationG4 == 100)
		{
			Text2.text = gc.nameDB.GetName("High", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG4 == 50)
		{
			Text2.text = gc.nameDB.GetName("Low", "Interface");
		}
		else if (gc.sessionDataBig.vibrationG4 == 0)
		{
			Text2.text = gc.nameDB.GetName("Off", "Interface");
		}
	}

	/// <summary>
	/// Steps vibrationG4 up by 50, with 100 wrapping to 0.
	/// </summary>
	public void PressedIncreaseVibrationG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.vibrationG4 < 100)
		{
			gc.sessionDataBig.vibrationG4 += 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG4 = 0;
		}
		SetVibrationG4Text();
	}

	/// <summary>
	/// Steps vibrationG4 down by 50, with 0 wrapping to 100.
	/// </summary>
	public void PressedDecreaseVibrationG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.vibrationG4 > 0)
		{
			gc.sessionDataBig.vibrationG4 -= 50;
		}
		else
		{
			gc.sessionDataBig.vibrationG4 = 100;
		}
		SetVibrationG4Text();
	}

	/// <summary>
	/// Shows the stored G1 button-image choice as a word from gc.nameDB, then records it in
	/// buttonImagesG1Setting. The "Xbox" case is labelled even though the press handlers never
	/// write "Xbox", so it appears only when the stored value already is "Xbox". An unmatched value
	/// leaves the label text unchanged.
	/// </summary>
	public void SetButtonImagesG1Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("ButtonImagesG1Button").transform.Find("Text2").GetComponent<Text>();
		switch (gc.sessionDataBig.buttonImagesG1)
		{
			case "Recommended":
				Text2.text = gc.nameDB.GetName("Recommended", "Interface");
				break;
			case "Xbox":
				Text2.text = gc.nameDB.GetName("Xbox", "Interface");
				break;
			case "Xbox360":
				Text2.text = gc.nameDB.GetName("Xbox360", "Interface");
				break;
			case "XboxOne":
				Text2.text = gc.nameDB.GetName("XboxOne", "Interface");
				break;
			case "PlayStation":
				Text2.text = gc.nameDB.GetName("PlayStation", "Interface");
				break;
			case "NintendoSwitch":
				Text2.text = gc.nameDB.GetName("NintendoSwitch", "Interface");
				break;
		}
		// This runs after the switch on every call, including when no case matched. Once this
		// method has run, buttonImagesG1Setting always equals the session value.
		buttonImagesG1Setting = gc.sessionDataBig.buttonImagesG1;
	}

	/// <summary>
	/// Cycles forward: Recommended → Xbox360 → XboxOne → PlayStation → NintendoSwitch →
	/// Recommended. Any other value, including "Xbox" or null, falls to the final else and resets
	/// to Recommended.
	/// </summary>
	public void PressedIncreaseButtonImagesG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		// C# string == compares contents, so a value loaded from elsewhere still matches these
		// literals. Comparing with null does not throw.
		if (gc.sessionDataBig.buttonImagesG1 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG1 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG1 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG1 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG1 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG1 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG1 = "Recommended";
		}
		SetButtonImagesG1Text();
	}

	/// <summary>
	/// Cycles backward: Recommended → NintendoSwitch → PlayStation → XboxOne → Xbox360 →
	/// Recommended. An unknown value also resets to Recommended, so both directions recover the
	/// same way.
	/// </summary>
	public void PressedDecreaseButtonImagesG1()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.buttonImagesG1 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG1 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG1 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG1 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG1 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG1 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG1 = "Recommended";
		}
		else
		{
			// Recovery for a value outside the ring; the next press then starts from Recommended.
			gc.sessionDataBig.buttonImagesG1 = "Recommended";
		}
		SetButtonImagesG1Text();
	}

	/// <summary>
	/// G2 copy of the button-image label setter. It also updates buttonImagesG2Setting.
	/// </summary>
	public void SetButtonImagesG2Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("ButtonImagesG2Button").transform.Find("Text2").GetComponent<Text>();
		switch (gc.sessionDataBig.buttonImagesG2)
		{
			case "Recommended":
				Text2.text = gc.nameDB.GetName("Recommended", "Interface");
				break;
			case "Xbox":
				Text2.text = gc.nameDB.GetName("Xbox", "Interface");
				break;
			case "Xbox360":
				Text2.text = gc.nameDB.GetName("Xbox360", "Interface");
				break;
			case "XboxOne":
				Text2.text = gc.nameDB.GetName("XboxOne", "Interface");
				break;
			case "PlayStation":
				Text2.text = gc.nameDB.GetName("PlayStation", "Interface");
				break;
			case "NintendoSwitch":
				Text2.text = gc.nameDB.GetName("NintendoSwitch", "Interface");
				break;
		}
		// Keeps buttonImagesG2Setting equal to the session value after every redraw.
		buttonImagesG2Setting = gc.sessionDataBig.buttonImagesG2;
	}

	/// <summary>
	/// Steps buttonImagesG2 forward through the same five-entry ring. Unknown values reset to
	/// Recommended.
	/// </summary>
	public void PressedIncreaseButtonImagesG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.buttonImagesG2 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG2 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG2 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG2 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG2 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG2 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG2 = "Recommended";
		}
		SetButtonImagesG2Text();
	}

	/// <summary>
	/// Steps buttonImagesG2 backward through the ring. Unknown values reset to Recommended.
	/// </summary>
	public void PressedDecreaseButtonImagesG2()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.buttonImagesG2 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG2 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG2 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG2 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG2 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG2 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG2 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG2 = "Recommended";
		}
		SetButtonImagesG2Text();
	}

	/// <summary>
	/// G3 copy of the button-image label setter, reading buttonImagesG3 and the
	/// "ButtonImagesG3Button" row.
	/// </summary>
	public void SetButtonImagesG3Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("ButtonImagesG3Button").transform.Find("Text2").GetComponent<Text>();
		switch (gc.sessionDataBig.buttonImagesG3)
		{
			case "Recommended":
				Text2.text = gc.nameDB.GetName("Recommended", "Interface");
				break;
			case "Xbox":
				Text2.text = gc.nameDB.GetName("Xbox", "Interface");
				break;
			case "Xbox360":
				Text2.text = gc.nameDB.GetName("Xbox360", "Interface");
				break;
			case "XboxOne":
				Text2.text = gc.nameDB.GetName("XboxOne", "Interface");
				break;
			case "PlayStation":
				Text2.text = gc.nameDB.GetName("PlayStation", "Interface");
				break;
			case "NintendoSwitch":
				Text2.text = gc.nameDB.GetName("NintendoSwitch", "Interface");
				break;
		}
		// Keeps buttonImagesG3Setting equal to the session value after every redraw.
		buttonImagesG3Setting = gc.sessionDataBig.buttonImagesG3;
	}

	/// <summary>
	/// Steps buttonImagesG3 forward; NintendoSwitch wraps to Recommended.
	/// </summary>
	public void PressedIncreaseButtonImagesG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.buttonImagesG3 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG3 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG3 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG3 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG3 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG3 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG3 = "Recommended";
		}
		SetButtonImagesG3Text();
	}

	/// <summary>
	/// Steps buttonImagesG3 backward; Recommended wraps to NintendoSwitch.
	/// </summary>
	public void PressedDecreaseButtonImagesG3()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.buttonImagesG3 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG3 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG3 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG3 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG3 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG3 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG3 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG3 = "Recommended";
		}
		SetButtonImagesG3Text();
	}

	/// <summary>
	/// G4 copy of the button-image label setter, reading buttonImagesG4 and the
	/// "ButtonImagesG4Button" row.
	/// </summary>
	public void SetButtonImagesG4Text()
	{
		var Text2 = (Text)controlSetupContent.transform.Find("ButtonImagesG4Button").transform.Find("Text2").GetComponent<Text>();
		switch (gc.sessionDataBig.buttonImagesG4)
		{
			case "Recommended":
				Text2.text = gc.nameDB.GetName("Recommended", "Interface");
				break;
			case "Xbox":
				Text2.text = gc.nameDB.GetName("Xbox", "Interface");
				break;
			case "Xbox360":
				Text2.text = gc.nameDB.GetName("Xbox360", "Interface");
				break;
			case "XboxOne":
				Text2.text = gc.nameDB.GetName("XboxOne", "Interface");
				break;
			case "PlayStation":
				Text2.text = gc.nameDB.GetName("PlayStation", "Interface");
				break;
			case "NintendoSwitch":
				Text2.text = gc.nameDB.GetName("NintendoSwitch", "Interface");
				break;
		}
		// Keeps buttonImagesG4Setting equal to the session value after every redraw.
		buttonImagesG4Setting = gc.sessionDataBig.buttonImagesG4;
	}

	/// <summary>
	/// Steps buttonImagesG4 forward; NintendoSwitch wraps to Recommended.
	/// </summary>
	public void PressedIncreaseButtonImagesG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.buttonImagesG4 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG4 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG4 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG4 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG4 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG4 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG4 = "Recommended";
		}
		SetButtonImagesG4Text();
	}

	/// <summary>
	/// Steps buttonImagesG4 backward; Recommended wraps to NintendoSwitch.
	/// </summary>
	public void PressedDecreaseButtonImagesG4()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		if (gc.sessionDataBig.buttonImagesG4 == "Recommended")
		{
			gc.sessionDataBig.buttonImagesG4 = "NintendoSwitch";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "NintendoSwitch")
		{
			gc.sessionDataBig.buttonImagesG4 = "PlayStation";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "PlayStation")
		{
			gc.sessionDataBig.buttonImagesG4 = "XboxOne";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "XboxOne")
		{
			gc.sessionDataBig.buttonImagesG4 = "Xbox360";
		}
		else if (gc.sessionDataBig.buttonImagesG4 == "Xbox360")
		{
			gc.sessionDataBig.buttonImagesG4 = "Recommended";
		}
		else
		{
			gc.sessionDataBig.buttonImagesG4 = "Recommended";
		}
		SetButtonImagesG4Text();
	}
	// Language -----------------------------------------

	public void PressedChangeLanguage(string myLanguage)
	{
		// Plays "OpenMenu" rather than the "MenuMove" used by the option rows.
		gc.audioHandler.PlayMust(gc.playerAgent, "OpenMenu");
		// The language is changed before either branch, so both the main-menu reload and the save
		// act after the change is made.
		gc.ChangeLanguage(myLanguage);
		// On the title screen the change is applied at once by returning to the main menu with the
		// "ChangedLanguage" reason. This branch calls no save here.
		if (titleScreen == true)
		{
			gc.loadLevel.QuitToMainMenu("ChangedLanguage");
		}
		else
		{
			// In a level the notice "TakesEffectNextLevel" is set before OpenNotification runs,
			// and settings are then saved.
			notificationType = "TakesEffectNextLevel";
			OpenNotification();
			gc.saveLoad.SaveSettings();
		}
	}

	/// <summary>
	/// Press entry point: plays the sound, then delegates. IncreaseFanTranslationsOn makes no sound
	/// itself, so it can be called without one.
	/// </summary>
	public void PressedIncreaseFanTranslationsOn()
	{
		gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");
		IncreaseFanTranslationsOn();
	}

	public void IncreaseFanTranslationsOn()
	{
		// Flips fanTranslationsOn. Each call inverts it, so two calls restore the starting state.
		if (gc.sessionDataBig.fanTranslationsOn == true)
		{
			gc.sessionDataBig.fanTranslationsOn = false;
		}
		else
		{
			gc.sessionDataBig.fanTranslationsOn = true;
			// Translations are fetched only when turning on; turning off just clears the flag.
			gc.nameDB.GetTranslations();
		}
		// The rest of the work is deferred to a coroutine, so this method returns before the
		// label, the flag and any reload are handled.
		StartCoroutine(IncreaseFanTranslationsOn2());
	}

	IEnumerator IncreaseFanTranslationsOn2()
	{
		// Waits one frame, so the toggle and GetTranslations finish in this frame and the rest
		// runs in the next.
		yield return null;
		// Set in both toggle directions, since turning translations on or off both count as a
		// language change.
		gc.sessionDataBig.newLanguageNextLevel = true;
		SetFanTranslationsOnText();
		// Same branching as PressedChangeLanguage: reload the main menu on the title screen;
		// elsewhere show the next-level notice and save settings.
		if (titleScreen == true)
		{
			gc.loadLevel.QuitToMainMenu("ChangedLanguage");
		}
		else
		{
			notificationType = "TakesEffectNextLevel";
			OpenNotification();
			gc.saveLoad.SaveSettings();
		}
	}

	/// <summary>
	/// Starts SetFanTranslationsOnText2 as a coroutine, so this returns at once and the label may
	/// be updated in a later frame.
	/// </summary>
	public void SetFanTranslationsOnText()
	{
		StartCoroutine(SetFanTranslationsOnText2());
	}
}
