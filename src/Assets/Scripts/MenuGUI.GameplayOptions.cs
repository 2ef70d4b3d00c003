/*
 * Menu handlers for the gameplay, graphics and control settings pages. Each setting has one or two
 * Pressed… handlers and a Set…Text method. A handler plays the "MenuMove" sound, changes the value
 * (mostly on gc.sessionDataBig, and sometimes on a mirrored gc field as well), then calls the
 * matching Set…Text. Each Set…Text finds the button's "Text2" child, writes a localized label from
 * gc.nameDB, and for several settings also applies the value to the live game. Because of this, a
 * Set…Text can be called on its own to refresh both the label and the live effect from the stored
 * value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Pathfinding;


public partial class MenuGUI : MonoBehaviour
{

    /// <summary>
    /// Despite the name, this flips alienFXEnabled in either direction. InitializeAlienFX runs only
    /// on the off-to-on change; turning it off only clears the flag.
    /// </summary>
    public void PressedDecreaseAlienFX()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.alienFXEnabled)
        {
            gc.sessionDataBig.alienFXEnabled = false;
        }
        else
        {
            gc.sessionDataBig.alienFXEnabled = true;
            gc.alienFX.InitializeAlienFX();
        }

        SetAlienFXText();
    }

    /// <summary>
    /// Labels the co-op camera button from splitScreenMode. A value other than the three known
    /// strings leaves the label as it was. In "Split" mode during co-op, it also moves both camera
    /// containers to their players' x/y at z = -10, so each split view starts centered on its own
    /// player.
    /// </summary>
    public void Set2PlayerCameraText()
    {
        // Transform.Find returns null when the child is missing, so a renamed "CoopCameraButton"
        // or "Text2" object makes this line throw. The same lookup pattern is used in every
        // Set…Text below.
        Text buttonText = settingsGameplayContent.transform.Find("CoopCameraButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.splitScreenMode == "FullAndSplit")
        {
            buttonText.text = gc.nameDB.GetName("FullAndSplit", "Interface");
        }
        else if (gc.sessionDataBig.splitScreenMode == "Full")
        {
            buttonText.text = gc.nameDB.GetName("Full", "Interface");
        }
        else if (gc.sessionDataBig.splitScreenMode == "Split")
        {
            buttonText.text = gc.nameDB.GetName("Split", "Interface");

            if (gc.coopMode)
            {
                gc.cameraContainerS1.transform.position = new Vector3(gc.playerAgent.tr.position.x, gc.playerAgent.tr.position.y, -10);
                gc.cameraContainerS2.transform.position = new Vector3(gc.playerAgent2.tr.position.x, gc.playerAgent2.tr.position.y, -10);
            }
        }
    }

    /// <summary>
    /// Cycles forward FullAndSplit → Full → Split → FullAndSplit. An unrecognized mode is left
    /// unchanged, but the label refresh still runs.
    /// </summary>
    public void PressedIncrease2PlayerCamera()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.splitScreenMode == "FullAndSplit")
        {
            gc.sessionDataBig.splitScreenMode = "Full";
        }
        else if (gc.sessionDataBig.splitScreenMode == "Full")
        {
            gc.sessionDataBig.splitScreenMode = "Split";
        }
        else if (gc.sessionDataBig.splitScreenMode == "Split")
        {
            gc.sessionDataBig.splitScreenMode = "FullAndSplit";
        }

        // Clears noCameraSwitch after any change of mode. Both direction handlers do this before
        // the label refresh.
        gc.noCameraSwitch = false;
        Set2PlayerCameraText();
    }

    /// <summary>
    /// Cycles in the reverse order, FullAndSplit → Split → Full → FullAndSplit, so pressing
    /// Increase and then Decrease returns to the starting mode.
    /// </summary>
    public void PressedDecrease2PlayerCamera()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.splitScreenMode == "FullAndSplit")
        {
            gc.sessionDataBig.splitScreenMode = "Split";
        }
        else if (gc.sessionDataBig.splitScreenMode == "Split")
        {
            gc.sessionDataBig.splitScreenMode = "Full";
        }
        else if (gc.sessionDataBig.splitScreenMode == "Full")
        {
            gc.sessionDataBig.splitScreenMode = "FullAndSplit";
        }

        gc.noCameraSwitch = false;
        Set2PlayerCameraText();
    }

    /// <summary>
    /// Four-player version of the camera label, with only the "Full" and "Split" states. In "Split"
    /// mode with fourPlayerMode on, it recenters cameras S1–S3 on players 1–3, and camera S4 only
    /// when threePlayer is false, so a three-player game never reads playerAgent4.
    /// </summary>
    public void Set4PlayerCameraText()
    {
        Text buttonText = settingsGameplayContent.transform.Find("FourPlayerCameraButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.splitScreenModeFourPlayer == "Full")
        {
            buttonText.text = gc.nameDB.GetName("Full", "Interface");
        }
        else if (gc.sessionDataBig.splitScreenModeFourPlayer == "Split")
        {
            buttonText.text = gc.nameDB.GetName("Split", "Interface");

            if (gc.fourPlayerMode)
            {
                gc.cameraContainerS1.transform.position = new Vector3(gc.playerAgent.tr.position.x, gc.playerAgent.tr.position.y, -10);
                gc.cameraContainerS2.transform.position = new Vector3(gc.playerAgent2.tr.position.x, gc.playerAgent2.tr.position.y, -10);
                gc.cameraContainerS3.transform.position = new Vector3(gc.playerAgent3.tr.position.x, gc.playerAgent3.tr.position.y, -10);

                if (!gc.sessionDataBig.threePlayer)
                {
                    gc.cameraContainerS4.transform.position = new Vector3(gc.playerAgent4.tr.position.x, gc.playerAgent4.tr.position.y, -10);
                }
            }
        }
    }

    /// <summary>
    /// With two states, Increase and Decrease act the same: each swaps Full and Split. Any other
    /// value is left unchanged.
    /// </summary>
    public void PressedIncrease4PlayerCamera()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.splitScreenModeFourPlayer == "Full")
        {
            gc.sessionDataBig.splitScreenModeFourPlayer = "Split";
        }
        else if (gc.sessionDataBig.splitScreenModeFourPlayer == "Split")
        {
            gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
        }

        gc.noCameraSwitch = false;
        Set4PlayerCameraText();
    }

    public void PressedDecrease4PlayerCamera()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.splitScreenModeFourPlayer == "Split")
        {
            gc.sessionDataBig.splitScreenModeFourPlayer = "Full";
        }
        else if (gc.sessionDataBig.splitScreenModeFourPlayer == "Full")
        {
            gc.sessionDataBig.splitScreenModeFourPlayer = "Split";
        }

        gc.noCameraSwitch = false;
        Set4PlayerCameraText();
    }

    /// <summary>
    /// Shows "On" when freezeFramesDisabled is false. The label is the inverse of the flag's name.
    /// </summary>
    public void SetFreezeFrameText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("FreezeFrameButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.freezeFramesDisabled == false)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
        else if (gc.freezeFramesDisabled == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Flips gc.freezeFramesDisabled and then copies it into sessionDataBig, so the live flag and
    /// the stored one stay equal. The Decrease handler below is identical.
    /// </summary>
    public void PressedIncreaseFreezeFrame()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.freezeFramesDisabled)
        {
            gc.freezeFramesDisabled = false;
        }
        else
        {
            gc.freezeFramesDisabled = true;
        }

        gc.sessionDataBig.freezeFramesDisabled = gc.freezeFramesDisabled;
        SetFreezeFrameText();
    }

    public void PressedDecreaseFreezeFrames()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.freezeFramesDisabled)
        {
            gc.freezeFramesDisabled = false;
        }
        else
        {
            gc.freezeFramesDisabled = true;
        }

        gc.sessionDataBig.freezeFramesDisabled = gc.freezeFramesDisabled;
        SetFreezeFrameText();
    }

    /// <summary>
    /// Same inverted label as the freeze-frame setting: "On" means damageNumbersDisabled is false.
    /// </summary>
    public void SetDamageNumbersText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("DamageNumbersButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.damageNumbersDisabled == false)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
        else if (gc.damageNumbersDisabled == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Flips the live flag first and then mirrors it into sessionDataBig. Increase and Decrease do
    /// the same thing.
    /// </summary>
    public void PressedIncreaseDamageNumbers()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.damageNumbersDisabled)
        {
            gc.damageNumbersDisabled = false;
        }
        else
        {
            gc.damageNumbersDisabled = true;
        }

        gc.sessionDataBig.damageNumbersDisabled = gc.damageNumbersDisabled;
        SetDamageNumbersText();
    }

    public void PressedDecreaseDamageNumbers()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.damageNumbersDisabled)
        {
            gc.damageNumbersDisabled = false;
        }
        else
        {
            gc.damageNumbersDisabled = true;
        }

        gc.sessionDataBig.damageNumbersDisabled = gc.damageNumbersDisabled;
        SetDamageNumbersText();
    }

    /// <summary>
    /// Applies the glow setting to the scene as well as the label. When glow is enabled, it sets
    /// useWithItemB for slots 0–3 only on items whose cantPickUp is false. When glow is disabled,
    /// it requests a recheck on player 1 (checkUseWithItemsAgain), clears the glow flags on
    /// objects, and resets the items' shaders.
    /// </summary>
    public void SetObjectGlowText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("ObjectGlowButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.objectGlowDisabled == false)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");

            for (int i = 0; i < gc.itemList.Count; i++)
            {
                if (gc.itemList[i].cantPickUp == false)
                {
                    gc.itemList[i].objectSprite.useWithItemB[0] = true;
                    gc.itemList[i].objectSprite.useWithItemB[1] = true;
                    gc.itemList[i].objectSprite.useWithItemB[2] = true;
                    gc.itemList[i].objectSprite.useWithItemB[3] = true;
                }
            }
        }
        else if (gc.objectGlowDisabled == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");

            gc.playerAgent.checkUseWithItemsAgain = true;

            // Objects are only walked once loading has finished. Entries with no objectSprite, or
            // that are marked destroyed, are skipped.
            if (gc.loadComplete)
            {
                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    if (gc.objectRealList[i].objectSprite != null)
                    {
                        if (gc.objectRealList[i].destroyed == false)
                        {
                            // Clears both the useWithItem and useWithItemB flags for each of the
                            // four slots.
                            gc.objectRealList[i].objectSprite.useWithItem[0] = false;
                            gc.objectRealList[i].objectSprite.useWithItemB[0] = false;

                            gc.objectRealList[i].objectSprite.useWithItem[1] = false;
                            gc.objectRealList[i].objectSprite.useWithItemB[1] = false;

                            gc.objectRealList[i].objectSprite.useWithItem[2] = false;
                            gc.objectRealList[i].objectSprite.useWithItemB[2] = false;

                            gc.objectRealList[i].objectSprite.useWithItem[3] = false;
                            gc.objectRealList[i].objectSprite.useWithItemB[3] = false;

                            // A slot whose current shader is one of the two glow shaders is set to
                            // "Off", and the renderer is refreshed. Slots showing any other shader
                            // keep it, so unrelated effects survive. The same check repeats for
                            // slots 1, 2 and 3.
                            if (gc.objectRealList[i].objectSprite.curShader[0] == "UseWithItem" || gc.objectRealList[i].objectSprite.curShader[0] == "UseWithItemB")
                            {
                                gc.objectRealList[i].objectSprite.curShader[0] = "Off";
                                gc.objectRealList[i].objectSprite.RefreshRenderer();
                            }

                            if (gc.objectRealList[i].objectSprite.curShader[1] == "UseWithItem" || gc.objectRealList[i].objectSprite.curShader[1] == "UseWithItemB")
                            {
                                gc.objectRealList[i].objectSprite.curShader[1] = "Off";
                                gc.objectRealList[i].objectSprite.RefreshRenderer();
                            }

                            if (gc.objectRealList[i].objectSprite.curShader[2] == "UseWithItem" || gc.objectRealList[i].objectSprite.curShader[2] == "UseWithItemB")
                            {
                                gc.objectRealList[i].objectSprite.curShader[2] = "Off";
                                gc.objectRealList[i].objectSprite.RefreshRenderer();
                            }

                            if (gc.objectRealList[i].objectSprite.curShader[3] == "UseWithItem" || gc.objectRealList[i].objectSprite.curShader[3] == "UseWithItemB")
                            {
                                gc.objectRealList[i].objectSprite.curShader[3] = "Off";
                                gc.objectRealList[i].objectSprite.RefreshRenderer();
                            }
                        }
                    }
                }
            }

            // Unlike the enable branch, this loop covers every item, including ones flagged
            // cantPickUp. It clears all four B flags but resets and refreshes only shader slot 0.
            for (int i = 0; i < gc.itemList.Count; i++)
            {
                gc.itemList[i].objectSprite.useWithItemB[0] = false;
                gc.itemList[i].objectSprite.useWithItemB[1] = false;
                gc.itemList[i].objectSprite.useWithItemB[2] = false;
                gc.itemList[i].objectSprite.useWithItemB[3] = false;

                gc.itemList[i].objectSprite.curShader[0] = "Off";
                gc.itemList[i].objectSprite.RefreshRenderer();
            }
        }
    }

    /// <summary>
    /// Flips objectGlowDisabled, stores it in sessionDataBig, then lets SetObjectGlowText push the
    /// change onto the items and objects. Decrease behaves the same.
    /// </summary>
    public void PressedIncreaseObjectGlow()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.objectGlowDisabled)
        {
            gc.objectGlowDisabled = false;
        }
        else
        {
            gc.objectGlowDisabled = true;
        }

        gc.sessionDataBig.objectGlowDisabled = gc.objectGlowDisabled;
        SetObjectGlowText();
    }

    public void PressedDecreaseObjectGlow()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.objectGlowDisabled)
        {
            gc.objectGlowDisabled = false;
        }
        else
        {
            gc.objectGlowDisabled = true;
        }

        gc.sessionDataBig.objectGlowDisabled = gc.objectGlowDisabled;
        SetObjectGlowText();
    }

    /// <summary>
    /// Besides the label, this shows or hides the minimap once loading is done. "AlwaysOn" opens it
    /// only when neither coop nor four-player mode is active. "Off" hides it in every mode. Any
    /// other setting value leaves both the label and the minimap untouched.
    /// </summary>
    public void SetMinimapText()
    {
        Text buttonText = settingsGameplayContent.transform.Find("MinimapButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");

            if (gc.loadComplete && !gc.coopMode && !gc.fourPlayerMode)
            {
                gc.mainGUI.openedMinimap = true;
                gc.minimap.go.SetActive(true);
                // The show and hide animations run as coroutines on mainGUI rather than on this
                // menu object.
                gc.mainGUI.StartCoroutine(gc.mainGUI.ShowInterfaceAnim("Minimap"));
            }
        }
        else if (gc.sessionDataBig.minimapSetting == "Off")
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");

            if (gc.loadComplete)
            {
                gc.mainGUI.openedMinimap = false;
                gc.minimap.go.SetActive(false);
                gc.mainGUI.StartCoroutine(gc.mainGUI.HideInterfaceAnim("Minimap"));
            }
        }
    }

    /// <summary>
    /// Two-state toggle: "AlwaysOn" becomes "Off", and any other value, including an unknown one,
    /// becomes "AlwaysOn". Decrease is identical.
    /// </summary>
    public void PressedIncreaseMinimap()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
        {
            gc.sessionDataBig.minimapSetting = "Off";
        }
        else
        {
            gc.sessionDataBig.minimapSetting = "AlwaysOn";
        }

        SetMinimapText();
    }

    public void PressedDecreaseMinimap()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.minimapSetting == "AlwaysOn")
        {
            gc.sessionDataBig.minimapSetting = "Off";
        }
        else
        {
            gc.sessionDataBig.minimapSetting = "AlwaysOn";
        }

        SetMinimapText();
    }

    /// <summary>
    /// Also pushes the setting into the static InvSlot.autoSort. Calling this is therefore what
    /// makes a change take effect in the inventory slots, not only on the label.
    /// </summary>
    public void SetAutoSortInventoryText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("AutoSortInventoryButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.autoSortInventory == false)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
            InvSlot.autoSort = false;
        }
        else if (gc.autoSortInventory == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
            InvSlot.autoSort = true;
        }
    }

    /// <summary>
    /// Refuses the change once a game has started, unless the current level is "HomeBase". It then
    /// shows the "CantChangeAutoSort" notification and returns before the menu sound, so a blocked
    /// press makes no move sound.
    /// </summary>
    public void PressedIncreaseAutoSortInventory()
    {
        if (gc.sessionDataBig.startedGame && !(gc.levelType == "HomeBase"))
        {
            notificationType = "CantChangeAutoSort";
            OpenNotification();

            return;
        }

        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.autoSortInventory)
        {
            gc.autoSortInventory = false;
        }
        else
        {
            gc.autoSortInventory = true;
        }

        // Mirrors the live flag into sessionDataBig, then the text call updates InvSlot.autoSort.
        gc.sessionDataBig.autoSortInventory = gc.autoSortInventory;
        SetAutoSortInventoryText();
    }

    /// <summary>
    /// Same guard and toggle as the Increase handler, so both directions behave alike.
    /// </summary>
    public void PressedDecreaseAutoSortInventory()
    {
        if (gc.sessionDataBig.startedGame && !(gc.levelType == "HomeBase"))
        {
            notificationType = "CantChangeAutoSort";
            OpenNotification();

            return;
        }

        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.autoSortInventory)
        {
            gc.autoSortInventory = false;
        }
        else
        {
            gc.autoSortInventory = true;
        }

        gc.sessionDataBig.autoSortInventory = gc.autoSortInventory;
        SetAutoSortInventoryText();
    }

    /// <summary>
    /// Only "On" and "Off" are labeled. Any other stored string keeps the previous label.
    /// </summary>
    public void SetAutoAimText()
    {
        Text buttonText = settingsGameplayContent.transform.Find("AutoAimButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.autoAim == "On")
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
        else if (gc.sessionDataBig.autoAim == "Off")
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Toggles the string; anything other than "On" becomes "On". Only the session value changes
    /// here, with no separate live flag.
    /// </summary>
    public void PressedIncreaseAutoAim()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.autoAim == "On")
        {
            gc.sessionDataBig.autoAim = "Off";
        }
        else
        {
            gc.sessionDataBig.autoAim = "On";
        }

        SetAutoAimText();
    }

    public void SetAutoEquipWeaponsText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("AutoEquipWeaponsButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.autoEquipWeapons == false)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (gc.sessionDataBig.autoEquipWeapons == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Flips the stored autoEquipWeapons flag. Nothing outside the label is applied here.
    /// </summary>
    public void PressedIncreaseAutoEquipWeapons()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.autoEquipWeapons)
        {
            gc.sessionDataBig.autoEquipWeapons = false;
        }
        else
        {
            gc.sessionDataBig.autoEquipWeapons = true;
        }

        SetAutoEquipWeaponsText();
    }

    public void SetPvpText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("PvpButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.pvp == false)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (gc.sessionDataBig.pvp == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Every player can flip the stored value and the label. Only the server in multiplayer, or any
    /// player outside multiplayer, copies it into the live gc.pvp. A non-server multiplayer client
    /// therefore changes only its own stored setting.
    /// </summary>
    public void PressedIncreasePvp()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.pvp)
        {
            gc.sessionDataBig.pvp = false;
        }
        else
        {
            gc.sessionDataBig.pvp = true;
        }

        // Runs before the announcement so the label already holds the new localized value that is
        // sent next.
        SetPvpText();

        if ((gc.multiplayerMode && gc.serverPlayer) || !gc.multiplayerMode)
        {
            gc.pvp = gc.sessionDataBig.pvp;

            if (gc.multiplayerMode && gc.serverPlayer)
            {
                // The server re-reads the just-updated label and broadcasts it in a
                // "ChangedPVPMode" chat announcement. Players therefore receive the server's
                // localized "On"/"Off" text rather than a raw bool.
                Text buttonText = settingsGameplayContent.transform.Find("PvpButton").transform.Find("Text2").GetComponent<Text>();
                gc.playerAgent.objectMult.SendChatAnnouncement("ChangedPVPMode", buttonText.text, "");
            }
        }
    }

    public void SetSlowMotionMenusText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("SlowMotionMenus1PButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.slowMotionMenus == false)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (gc.sessionDataBig.slowMotionMenus == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Flips the stored slowMotionMenus flag and relabels the "SlowMotionMenus1PButton" button.
    /// </summary>
    public void PressedIncreaseSlowMotionMenus()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.slowMotionMenus)
        {
            gc.sessionDataBig.slowMotionMenus = false;
        }
        else
        {
            gc.sessionDataBig.slowMotionMenus = true;
        }

        SetSlowMotionMenusText();
    }

    public void SetSlowMotionCinematicText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("SlowMotionCinematic1PButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.slowMotionCinematic == false)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (gc.sessionDataBig.slowMotionCinematic == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Flips the stored slowMotionCinematic flag. Its label lives on "SlowMotionCinematic1PButton".
    /// </summary>
    public void PressedIncreaseSlowMotionCinematic()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.slowMotionCinematic)
        {
            gc.sessionDataBig.slowMotionCinematic = false;
        }
        else
        {
            gc.sessionDataBig.slowMotionCinematic = true;
        }

        SetSlowMotionCinematicText();
    }

    /// <summary>
    /// Shows saveSlotSetting as a plain number, with no localized name lookup.
    /// </summary>
    public void SetSaveSlotText()
    {
        Text buttonText = settingsGameplayContent.transform.Find("ChangeSaveSlotButton").transform.Find("Text2").GetComponent<Text>();

        buttonText.text = "" + saveSlotSetting;
    }

    /// <summary>
    /// The slot can only change on the title screen, where it wraps 1 → 2 → … → 5 → 1. Elsewhere
    /// the "SaveSlotCantChange" notice appears. The menu sound plays first in both cases.
    /// </summary>
    public void PressedIncreaseSaveSlot()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (titleScreen)
        {
            if (saveSlotSetting < 5)
            {
                saveSlotSetting += 1;
            }
            else
            {
                saveSlotSetting = 1;
            }

            SetSaveSlotText();
        }
        else
        {
            notificationType = "SaveSlotCantChange";
            OpenNotification();
        }
    }

    /// <summary>
    /// Reverse wrap: 5 → 4 → … → 1 → 5. Any value of 1 or less becomes 5.
    /// </summary>
    public void PressedDecreaseSaveSlot()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (titleScreen)
        {
            if (saveSlotSetting > 1)
            {
                saveSlotSetting -= 1;
            }
            else
            {
                saveSlotSetting = 5;
            }

            SetSaveSlotText();
        }
        else
        {
            notificationType = "SaveSlotCantChange";
            OpenNotification();
        }
    }

    public void SetShowPlayerIdentifierText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("ShowPlayerIdentifierButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.showPlayerIdentifier == false)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (gc.sessionDataBig.showPlayerIdentifier == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Changes the identifier sprite immediately only in single-player gameplay: not on the title
    /// screen and not in coop, four-player or multiplayer. In those other cases only the stored
    /// flag and the label change.
    /// </summary>
    public void PressedIncreaseShowPlayerIdentifier()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.showPlayerIdentifier)
        {
            gc.sessionDataBig.showPlayerIdentifier = false;

            if (!titleScreen && !gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
            {
                tk2dSprite spr = gc.playerAgent.playerIdentifier.GetComponent<tk2dSprite>();
                spr.gameObject.SetActive(false);
            }
        }
        else
        {
            gc.sessionDataBig.showPlayerIdentifier = true;

            if (!titleScreen && !gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)
            {
                tk2dSprite spr = gc.playerAgent.playerIdentifier.GetComponent<tk2dSprite>();
                spr.gameObject.SetActive(true);
                // Turning the identifier back on also sets its sprite to "PlayerIdentifier1",
                // which is player 1's frame, matching the single-player-only condition above.
                spr.SetSprite(spr.GetSpriteIdByName("PlayerIdentifier1"));
            }
        }

        SetShowPlayerIdentifierText();
    }

    public void SetTimerOnText()
    {
        bool isTrue = true;

        Text buttonText = settingsGameplayContent.transform.Find("TimerOnButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.timerOn == false)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
        else if (gc.sessionDataBig.timerOn == isTrue)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
    }

    /// <summary>
    /// Turning the timer off blanks the timer text at once, but only in a "Normal" level outside
    /// the title screen. Turning it on only sets the flag; this method writes no timer text.
    /// </summary>
    public void PressedIncreaseTimerOn()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.timerOn)
        {
            gc.sessionDataBig.timerOn = false;

            if (gc.levelType == "Normal" && !titleScreen)
            {
                gc.timer.myText.text = "";
            }
        }
        else
        {
            gc.sessionDataBig.timerOn = true;
        }

        SetTimerOnText();
    }

    /// <summary>
    /// Reads the menu's own lightingType field, not sessionDataBig. It maps "Med" to the "Medium"
    /// name key. The final line copies lightingType into sessionDataBig, so this call also stores
    /// the setting, even when the value matches none of the cases.
    /// </summary>
    public void SetLightingTypeText()
    {
        Text buttonText = settingsGraphicsContent.transform.Find("LightingButton").transform.Find("Text2").GetComponent<Text>();

        switch (lightingType)
        {
            case "Full":
                buttonText.text = gc.nameDB.GetName("Full", "Interface");
                break;
            case "Med":
                buttonText.text = gc.nameDB.GetName("Medium", "Interface");
                break;
            case "None":
                buttonText.text = gc.nameDB.GetName("None", "Interface");
                break;
        }

        gc.sessionDataBig.lightingType = lightingType;
    }

    /// <summary>
    /// Cycles Full → Med → None → Full. An unrecognized value is left as is, but it is still copied
    /// into the session data by the text call.
    /// </summary>
    public void PressedIncreaseLightingType()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (lightingType == "Full")
        {
            lightingType = "Med";
        }
        else if (lightingType == "Med")
        {
            lightingType = "None";
        }
        else if (lightingType == "None")
        {
            lightingType = "Full";
        }

        SetLightingTypeText();
    }

    /// <summary>
    /// Reverse cycle, Full → None → Med → Full, so one Increase followed by one Decrease restores
    /// the original value.
    /// </summary>
    public void PressedDecreaseLightingType()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (lightingType == "Full")
        {
            lightingType = "None";
        }
        else if (lightingType == "Med")
        {
            lightingType = "Full";
        }
        else if (lightingType == "None")
        {
            lightingType = "Med";
        }

        SetLightingTypeText();
    }

    /// <summary>
    /// Reads Unity's QualitySettings.vSyncCount directly. Only 1 and 0 are labeled, so a count of 2
    /// or more leaves the label unchanged.
    /// </summary>
    public void SetVSyncText()
    {
        Text buttonText = settingsGraphicsContent.transform.Find("VSyncButton").transform.Find("Text2").GetComponent<Text>();

        if (QualitySettings.vSyncCount == 1)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
        else if (QualitySettings.vSyncCount == 0)
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// A count of exactly 1 becomes 0. Any other count, including 2, becomes 1. The vSyncEnabled
    /// flag in the session data is updated to match.
    /// </summary>
    public void PressedIncreaseVSync()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (QualitySettings.vSyncCount == 1)
        {
            QualitySettings.vSyncCount = 0;
            gc.sessionDataBig.vSyncEnabled = false;
        }
        else
        {
            QualitySettings.vSyncCount = 1;
            gc.sessionDataBig.vSyncEnabled = true;
        }

        SetVSyncText();
    }

    /// <summary>
    /// Shows monitorNum as a 1-based number, so index 0 appears as "1". While firstGraphicsSelect
    /// is active, the button under that panel is labeled instead of the one in the graphics
    /// settings page.
    /// </summary>
    public void SetMonitorNumText()
    {
        Text buttonText = settingsGraphicsContent.transform.Find("MonitorNumButton").transform.Find("Text2").GetComponent<Text>();

        if (firstGraphicsSelect.activeSelf)
        {
            buttonText = firstGraphicsSelect.transform.Find("MonitorNumButton").transform.Find("Text2").GetComponent<Text>();
        }

        buttonText.text = "" + (gc.sessionDataBig.monitorNum + 1);
    }

    /// <summary>
    /// Does nothing except refresh the label when only one display exists. For example, with 3
    /// displays, index 2 + 1 = 3 is greater than 2 and wraps to 0.
    /// </summary>
    public void PressedIncreaseMonitorNum()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (Display.displays.Length > 1)
        {
            gc.sessionDataBig.monitorNum += 1;

            if (gc.sessionDataBig.monitorNum > Display.displays.Length - 1)
            {
                gc.sessionDataBig.monitorNum = 0;
            }

            // The new index is saved through saveLoad and also written to PlayerPrefs under
            // "UnitySelectMonitor" before any resolution change is made.
            gc.saveLoad.SaveSettings();
            gc.saveLoad.SaveTechSettings();
            PlayerPrefs.SetInt("UnitySelectMonitor", gc.sessionDataBig.monitorNum);

            // The target display's systemWidth and systemHeight are captured now and handed to the
            // coroutine below.
            Display monitor = Display.displays[gc.sessionDataBig.monitorNum];
            int monitorWidth = monitor.systemWidth;
            int monitorHeight = monitor.systemHeight;

            // First drops to 800×600, keeping the current fullscreen state. SwitchMonitor then
            // applies the target monitor's native size one frame later.
            SetResolution(800, 600, Screen.fullScreen);
            StartCoroutine(SwitchMonitor(monitorWidth, monitorHeight));
        }

        SetMonitorNumText();
    }

    /// <summary>
    /// Mirror of the Increase handler. For example, with 3 displays, index 0 − 1 = −1 wraps to 2.
    /// </summary>
    public void PressedDecreaseMonitorNum()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (Display.displays.Length > 1)
        {
            gc.sessionDataBig.monitorNum -= 1;

            if (gc.sessionDataBig.monitorNum < 0)
            {
                gc.sessionDataBig.monitorNum = Display.displays.Length - 1;
            }

            gc.saveLoad.SaveSettings();
            gc.saveLoad.SaveTechSettings();
            PlayerPrefs.SetInt("UnitySelectMonitor", gc.sessionDataBig.monitorNum);

            Display monitor = Display.displays[gc.sessionDataBig.monitorNum];
            int monitorWidth = monitor.systemWidth;
            int monitorHeight = monitor.systemHeight;

            SetResolution(800, 600, Screen.fullScreen);
            StartCoroutine(SwitchMonitor(monitorWidth, monitorHeight));
        }

        SetMonitorNumText();
    }

    /// <summary>
    /// Waits one frame after the 800×600 change, then sets the resolution to the given width and
    /// height. This keeps the two resolution changes from happening in the same frame.
    /// </summary>
    IEnumerator SwitchMonitor(int resWidth, int resHeight)
    {
        yield return null;
        SetResolution(resWidth, resHeight, Screen.fullScreen);
    }

    /// <summary>
    /// Labels the trackpad button from a plain bool. Unlike most setters here, it uses an if/else,
    /// so every value sets a label.
    /// </summary>
    public void SetTrackpadModeText()
    {
        Text buttonText = controlSetupContent.transform.Find("TrackpadModeButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.trackpadMode)
        {
            buttonText.text = gc.nameDB.GetName("On", "Interface");
        }
        else
        {
            buttonText.text = gc.nameDB.GetName("Off", "Interface");
        }
    }

    /// <summary>
    /// Flips the stored trackpadMode flag and refreshes its label.
    /// </summary>
    public void PressedIncreaseTrackpadMode()
    {
        gc.audioHandler.PlayMust(gc.playerAgent, "MenuMove");

        if (gc.sessionDataBig.trackpadMode)
        {
            gc.sessionDataBig.trackpadMode = false;
        }
        else
        {
            gc.sessionDataBig.trackpadMode = true;
        }

        SetTrackpadModeText();
    }

    /// <summary>
    /// Maps four exact float values to labels: 0.3 → "Fast", 0.1 → "Normal", 0.025 → "Slow" and 0 →
    /// "DontFollowTarget". The comparison is exact, so any other value, such as 0.2, leaves the
    /// label unchanged.
    /// </summary>
    public void SetCameraSpeedKeyboardText()
    {
        Text buttonText = controlSetupContent.transform.Find("CameraSpeedKeyboardButton").transform.Find("Text2").GetComponent<Text>();

        if (gc.sessionDataBig.cameraSpeedKeyboard == 0.3f)
        {
            buttonText.text = gc.nameDB.GetName("Fast", "Interface");
        }
        else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.1f)
        {
            buttonText.text = gc.nameDB.GetName("Normal", "Interface");
        }
        else if (gc.sessionDataBig.cameraSpeedKeyboard == 0.025f)
        {
            buttonText.text = gc.nameDB.GetName("Slow", "Interface");
        }
        else if (gc.sessionDataBig.cameraSpeedKeyboard == 0)
        {
            buttonText.text = gc.nameDB.GetName("DontFollowTarget", "Interface");
        }
    }
}
