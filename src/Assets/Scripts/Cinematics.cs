using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class Cinematics : MonoBehaviour
{
    GameController gc;
    public int cinematicPart;
    public Transform cameraFocus;
    public string currentCinematic;
    public Agent cinematicPlayer;

    public bool canSkip;

    //Text For Cutscene
    public string upText;
    public string downText;
    public string leftText;
    public string rightText;
    public string interactText;
    public string inventoryText;
    public string questSheetText;
    public string characterSheetText;
    public string attackText;
    public string specialAbilityText;
    public string cycleWeapon1Text;
    public string cycleWeapon2Text;
    public string useHealthText;
    public string extraInfoText;
    public string quickTeleportText;

    public bool wentInBathroom;
    public bool playedResistanceLeaderIntro;
    public bool didDoctorAfterTutorial;

    // Start is called before the first frame update
    void Start()
    {
        gc = GameController.gameController;
        cinematicPlayer = gc.playerAgent;
    }

    public void StartCinematic()
    {
        gc.cinematic = true;

        GameObject skipCutscene = gc.mainGUI.skipCutscene.gameObject;
        skipCutscene.SetActive(true);
        Text instructionText1Object = skipCutscene.transform.Find("InstructionText1").GetComponent<Text>();
        Image instructionTextImage1 = skipCutscene.transform.Find("InstructionTextImage1").GetComponent<Image>();

        skipCutscene.SetActive(true);

        if (cinematicPlayer.controllerType == "Keyboard")
        {
            ControllerMap cm1 = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
            List<string> buttons = new List<string>();
            foreach (ActionElementMap aem in cm1.AllMaps)
            {
                buttons.Add(aem.elementIdentifierName);
            }
            if (canSkip)
            {
                skipCutscene.gameObject.SetActive(true);
            } else
            {
                skipCutscene.gameObject.SetActive(false);
            }
            instructionText1Object.text = gc.menuGUI.FixText(buttons[11].ToString()) + " - " + gc.nameDB.GetName("SkipCutscene", "Interface");
            Vector3 oldLocation = instructionText1Object.rectTransform.localPosition;

            instructionText1Object.rectTransform.localPosition = new Vector3(-40, oldLocation.y, oldLocation.z);
            instructionTextImage1.gameObject.SetActive(false);

            if (cm1.GetFirstButtonMapWithAction("MoveUpK") != null)
            {
                upText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("MoveUpK").elementIdentifierName);
            }
            if (cm1.GetFirstButtonMapWithAction("MoveDownK") != null)
            {
                downText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("MoveDownK").elementIdentifierName);
            }
            if (cm1.GetFirstButtonMapWithAction("MoveLeftK") != null)
            {
                leftText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("MoveLeftK").elementIdentifierName);
            }
            if (cm1.GetFirstButtonMapWithAction("MoveRightK") != null)
            {
                rightText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("MoveRightK").elementIdentifierName);
            }
            if (cm1.GetFirstButtonMapWithAction("InteractK") != null)
            {
                interactText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("InteractK").elementIdentifierName);
            }

            if (cm1.GetFirstButtonMapWithAction("InventoryK") != null)
            {
                inventoryText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("InventoryK").elementIdentifierName);
            }
            if (cm1.GetFirstButtonMapWithAction("QuestsK") != null)
            {
                questSheetText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("QuestsK").elementIdentifierName);
            }
            if (cm1.GetFirstButtonMapWithAction("StatsK") != null)
            {
                characterSheetText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("StatsK").elementIdentifierName);
            }

            if (cm1.GetFirstButtonMapWithAction("UseHealthK") != null)
            {
                useHealthText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("UseHealthK").elementIdentifierName);
            }
            if (cm1.GetFirstButtonMapWithAction("ExtraInfo") != null)
            {
                extraInfoText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("ExtraInfo").elementIdentifierName);
            }
            if (cm1.GetFirstButtonMapWithAction("TeleportToObjective") != null)
            {
                quickTeleportText = gc.menuGUI.FixText(cm1.GetFirstButtonMapWithAction("TeleportToObjective").elementIdentifierName);
            }
        }
        else
        {
            ControllerMap cm2 = null;
            try
            {
                if (gc.cinematics.cinematicPlayer.isPlayer == 1)
                {
                    cm2 = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad");
                } else
                {
                    if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard")
                    {
                        cm2 = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                    } else if (gc.sessionDataBig.player1Controller == "Keyboard")
                    {
                        cm2 = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                    } else
                    {
                        cm2 = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
                    }
                }
            } catch
            {
                Debug.LogError("StartCinematic Error 1");
            }

            List<string> buttons = new List<string>();
            try
            {
                if (cm2 != null)
                {
                    foreach (ActionElementMap aem in cm2.AllMaps)
                    {
                        buttons.Add(aem.elementIdentifierName);
                    }
                }
            } catch
            {
                Debug.LogError("Failed to load buttons Cinematic");
            }

            try
            {
                if (canSkip)
                {
                    skipCutscene.gameObject.SetActive(true);
                }
                else
                {
                    skipCutscene.gameObject.SetActive(false);
                }
                instructionText1Object.text = gc.nameDB.GetName("SkipCutscene", "Interface");
                Vector3 oldLocation = instructionText1Object.rectTransform.localPosition;

                instructionText1Object.rectTransform.localPosition = new Vector3(0, oldLocation.y, oldLocation.z);
                instructionTextImage1.gameObject.SetActive(true);
            } catch
            {
                Debug.LogError("StartCinematic Error 2");
            }

            try
            {
                if (gc.consoleVersion)
                {
                    if (cm2.GetFirstButtonMapWithAction("InteractJ") != null)
                    {
                        interactText = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName, false);
                    }
                    if (cm2.GetFirstButtonMapWithAction("InventoryJ") != null)
                    {
                        inventoryText = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("InventoryJ").elementIdentifierName, false);
                    }
                    if (cm2.GetFirstButtonMapWithAction("QuestsJ") != null)
                    {
                        questSheetText = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName, false);
                    }
                    if (gc.ps4Version)
                    {
                        characterSheetText = gc.nameDB.GetName("PS4_TouchpadB_Button", "Interface");
                    }
                    else if (cm2.GetFirstButtonMapWithAction("StatsJ") != null)
                    {
                        characterSheetText = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("StatsJ").elementIdentifierName, false);
                    }
                    if (gc.switchVersion)
                    {
                        attackText = gc.nameDB.GetName("NS_ZR", "Interface");
                    }
                    else
                    {
                        attackText = gc.menuGUI.FixText("Joy1 Axis 10+");
                    }
                    if (gc.switchVersion)
                    {
                        specialAbilityText = gc.nameDB.GetName("NS_ZL", "Interface");
                    }
                    else
                    {
                        specialAbilityText = gc.menuGUI.FixText("Joy1 Axis 9+");
                    }

                    if (cm2.GetFirstButtonMapWithAction("SelectNextJ") != null)
                    {
                        cycleWeapon1Text = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("SelectNextJ").elementIdentifierName, false);
                    }
                    if (cm2.GetFirstButtonMapWithAction("SelectPrevJ") != null)
                    {
                        cycleWeapon2Text = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("SelectPrevJ").elementIdentifierName, false);
                    }
                    if (cm2.GetFirstButtonMapWithAction("CancelJ") != null)
                    {
                        useHealthText = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("CancelJ").elementIdentifierName, false);
                    }

                    if (cm2.GetFirstButtonMapWithAction("InteractJ") != null)
                    {
                        extraInfoText = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName, false);
                    }
                    if (cm2.GetFirstButtonMapWithAction("QuestsJ") != null)
                    {
                        quickTeleportText = gc.controlMapper.GetIdentifierName(cm2.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName, false);
                    }
                }
                else
                {
                    if (cm2.GetFirstButtonMapWithAction("InteractJ") != null)
                    {
                        interactText = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName);
                    }
                    if (cm2.GetFirstButtonMapWithAction("InventoryJ") != null)
                    {
                        inventoryText = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("InventoryJ").elementIdentifierName);
                    }
                    if (cm2.GetFirstButtonMapWithAction("QuestsJ") != null)
                    {
                        questSheetText = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName);
                    }
                    if (cm2.GetFirstButtonMapWithAction("StatsJ") != null)
                    {
                        characterSheetText = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("StatsJ").elementIdentifierName);
                    }
                    attackText = gc.menuGUI.FixText("Joy1 Axis 10+");
                    specialAbilityText = gc.menuGUI.FixText("Joy1 Axis 9+");
                    if (cm2.GetFirstButtonMapWithAction("SelectNextJ") != null)
                    {
                        cycleWeapon1Text = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("SelectNextJ").elementIdentifierName);
                    }
                    if (cm2.GetFirstButtonMapWithAction("SelectPrevJ") != null)
                    {
                        cycleWeapon2Text = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("SelectPrevJ").elementIdentifierName);
                    }
                    if (cm2.GetFirstButtonMapWithAction("CancelJ") != null)
                    {
                        useHealthText = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("CancelJ").elementIdentifierName);
                    }

                    if (cm2.GetFirstButtonMapWithAction("InteractJ") != null)
                    {
                        extraInfoText = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("InteractJ").elementIdentifierName);
                    }
                    if (cm2.GetFirstButtonMapWithAction("QuestsJ") != null)
                    {
                        quickTeleportText = gc.menuGUI.FixText(cm2.GetFirstButtonMapWithAction("QuestsJ").elementIdentifierName);
                    }
                }
            } catch
            {
                Debug.LogError("StartCinematic Error 3");
            }
        }

        //Block button Presses
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 0);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 1);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 2);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 1, 3);
    }

    public void HideInterface()
    {
        gc.nonClickableGUI.gameObject.SetActive(false);
        gc.mainGUI.toolbar.SetActive(false);
        gc.worldSpaceGUI.HideObjectButtons();

        if (gc.coopMode || gc.fourPlayerMode)
        {
            gc.nonClickableGUI2.gameObject.SetActive(false);
            gc.mainGUI2.toolbar.SetActive(false);
            gc.worldSpaceGUI2.HideObjectButtons();
        }

        if (gc.fourPlayerMode)
        {
            gc.nonClickableGUI3.gameObject.SetActive(false);
            gc.mainGUI3.toolbar.SetActive(false);
            gc.worldSpaceGUI3.HideObjectButtons();
            gc.nonClickableGUI4.gameObject.SetActive(false);
            gc.mainGUI4.toolbar.SetActive(false);
            gc.worldSpaceGUI4.HideObjectButtons();

            if (gc.splitScreenModeFourPlayer == "Split")
            {
                gc.minimap.gameObject.SetActive(false);
            }
        }
    }
    public void ShowInterface()
    {
        gc.nonClickableGUI.gameObject.SetActive(true);
        gc.mainGUI.toolbar.SetActive(true);

        if (gc.coopMode || gc.fourPlayerMode)
        {
            gc.nonClickableGUI2.gameObject.SetActive(true);
            gc.mainGUI2.toolbar.SetActive(true);
        }

        if (gc.fourPlayerMode)
        {
            gc.nonClickableGUI3.gameObject.SetActive(true);
            gc.mainGUI3.toolbar.SetActive(true);
            gc.nonClickableGUI4.gameObject.SetActive(true);
            gc.mainGUI4.toolbar.SetActive(true);

            if (gc.splitScreenModeFourPlayer == "Split")
            {
                gc.minimap.gameObject.SetActive(true);
            }
        }
    }

    public void EndCinematic()
    {
        gc.cinematic = false;
        gc.mainGUI.skipCutscene.SetActive(false);
        gc.mainGUI.skipCutscene.gameObject.SetActive(false);

        if (gc.levelType != "HomeBase")
        {
            gc.nonClickableGUI.gameObject.SetActive(true);
            gc.mainGUI.toolbar.SetActive(true);

            if (gc.playerAgent.controllerType == "Gamepad")
            {
                gc.mainGUI.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
                gc.mainGUI.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
            }

            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.nonClickableGUI2.gameObject.SetActive(true);
                gc.mainGUI2.toolbar.SetActive(true);
                gc.mainGUI2.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
                gc.mainGUI2.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
            }
            if (gc.fourPlayerMode)
            {
                gc.nonClickableGUI3.gameObject.SetActive(true);
                gc.mainGUI3.toolbar.SetActive(true);
                gc.mainGUI3.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
                gc.mainGUI3.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);

                if (!gc.sessionDataBig.threePlayer)
                {
                    gc.nonClickableGUI4.gameObject.SetActive(true);
                    gc.mainGUI4.toolbar.SetActive(true);
                    gc.mainGUI4.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(false);
                    gc.mainGUI4.toolbar.transform.Find("PanelEdgesJ").gameObject.SetActive(true);
                }
            }
        }

        //Allow button Presses
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 0, 0);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 0, 1);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 0, 2);
        gc.playerControl.SetCantPressGameplayButtons("Cinematics", 0, 3);
    }

    public void TestCinematic()
    {
        canSkip = true;
        StartCinematic();
        currentCinematic = "TestCinematic";

        Agent myDoctor = null;
        Agent myScientist = null;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (agent.agentName == "Doctor")
            {
                myDoctor = agent;
            }
            if (agent.agentName == "Scientist")
            {
                myScientist = agent;
            }
        }

        StartCoroutine(TestCinematic1(myDoctor, myScientist));
    }

    public IEnumerator TestCinematic1(Agent myDoctor, Agent myScientist)
    {
        float waitTime = 3;

        cameraFocus = myDoctor.tr;
        yield return new WaitForSeconds(waitTime);
        gc.mainGUI.ShowDialogueBox();

        StartCoroutine(gc.dialogueBox.ShowText(myDoctor, gc.nameDB.GetName("Slavemaster_WontJoinA", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }

        cameraFocus = myScientist.tr;
        StartCoroutine(gc.dialogueBox.ShowText(myScientist, gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        gc.mainGUI.HideDialogueBox();
        cameraFocus = myDoctor.tr;

        myDoctor.SetFinalDestPosition(new Vector2(15.85f, 5.03f));
        myDoctor.SetFinalDestObject(null);
        myDoctor.pathing = 1;

        yield return new WaitForSeconds(0.1f);

        while (myDoctor.walking)
        {
            yield return null;
        }

        myDoctor.Say("Hello");

        yield return new WaitForSeconds(3);
        myDoctor.tripped = true;
        myDoctor.Say("Good Morning!");
        yield return new WaitForSeconds(3);

        myDoctor.movement.RotateToObject(gc.playerAgent.gameObject);
        yield return new WaitForSeconds(2);
        myDoctor.melee.Attack(gc.playerAgent);
        cameraFocus = gc.playerAgent.tr;
        yield return new WaitForSeconds(2);

        gc.cinematics.EndCinematic();
    }

    public void AboutMeSoldier()
    {
        Agent mySoldier = null;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (agent.agentName == "Soldier")
            {
                mySoldier = agent;
            }
        }
        cinematicPlayer = mySoldier.interactingAgent;
        canSkip = false;

        StartCinematic();
        currentCinematic = "AboutMeSoldier";

        StartCoroutine(AboutMeSoldier2(mySoldier));

        HideInterface();
    }

    public IEnumerator AboutMeSoldier2(Agent mySoldier)
    {
        cameraFocus = mySoldier.tr;
        gc.mainGUI.ShowDialogueBox();

        StartCoroutine(gc.dialogueBox.ShowText(mySoldier, gc.nameDB.GetName("Slavemaster_WontJoinA", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }

        StartCoroutine(gc.dialogueBox.ShowText(mySoldier, gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }


        gc.mainGUI.HideDialogueBox();

        gc.cinematics.EndCinematic();
        mySoldier.StopInteraction();
    }

    public void ResistanceLeaderIntro()
    {
        Agent myLeader = null;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (agent.agentName == "ResistanceLeader" && agent.extraVar == 1)
            {
                myLeader = agent;
            }
        }

        cinematicPlayer = gc.playerAgent;
        canSkip = false;

        StartCinematic();
        currentCinematic = "ResistanceLeaderIntro";

        StartCoroutine(ResistanceLeaderIntro2(myLeader));

        HideInterface();
    }

    public IEnumerator ResistanceLeaderIntro2(Agent myLeader)
    {
        gc.playerAgent.SetFinalDestPosition(new Vector2(44.2f, 33.28f));
        gc.playerAgent.SetFinalDestObject(null);
        gc.playerAgent.pathing = 1;
        StartCoroutine(PlayerWalkDuringResistanceLeaderIntro(myLeader));
        cameraFocus = myLeader.tr;

        gc.dialogueBox = gc.mainGUI.transform.Find("DialogueBox").GetComponent<DialogueBox>();
        gc.mainGUI.dialogueBox = gc.dialogueBox.gameObject;
        gc.mainGUI.dialogueBoxScript = gc.dialogueBox.GetComponent<DialogueBox>();

        gc.mainGUI.ShowDialogueBox();
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro1", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }

        //Add next lines of text
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro2", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }

        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro3", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro4", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro5", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro6", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro7", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro8", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro9", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro10", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro11", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro12", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro13", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro14", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro15", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro16", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("HB_ResistanceLeader_Intro17", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }

        if (wentInBathroom == true)
        {
            StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("Tut_ExitTutorial_5", "Dialogue")));
            while (gc.dialogueBox.finished != true)
            {
                yield return null;
            }
            StartCoroutine(gc.dialogueBox.ShowText(myLeader, gc.nameDB.GetName("Tut_ExitTutorial_6", "Dialogue")));
            while (gc.dialogueBox.finished != true)
            {
                yield return null;
            }
        }

        playedResistanceLeaderIntro = true;

        gc.mainGUI.HideDialogueBox();

        gc.cinematics.EndCinematic();

        myLeader.StopInteraction();
    }

    IEnumerator PlayerWalkDuringResistanceLeaderIntro(Agent myLeader)
    {
        yield return new WaitForSeconds(0.3f);
        while (gc.playerAgent.walking == true)
        {
            yield return null;
        }
        gc.playerAgent.movement.RotateToObject(myLeader.gameObject);
    }

    public void DoctorAfterTutorial(Agent myAgent)
    {
        didDoctorAfterTutorial = true;

        cinematicPlayer = myAgent.interactingAgent;
        canSkip = false;

        StartCinematic();
        currentCinematic = "DoctorAfterTutorial";

        StartCoroutine(DoctorAfterTutorial2(myAgent));

        HideInterface();
    }

    public IEnumerator DoctorAfterTutorial2(Agent myAgent)
    {
        cameraFocus = myAgent.tr;
        gc.mainGUI.ShowDialogueBox();

        StartCoroutine(gc.dialogueBox.ShowText(myAgent, gc.nameDB.GetName("HB_Doctor_Intro1", "Dialogue")));
        while (gc.dialogueBox.finished != true)
        {
            yield return null;
        }
        
        gc.mainGUI.HideDialogueBox();

        gc.cinematics.EndCinematic();
        myAgent.StopInteraction();
    }

    public void SkipCinematic()
    {
        StopAllCoroutines();

        switch (currentCinematic)
        {
            case "TestCinematic":
                Agent myDoctor = null;
                Agent myScientist = null;
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent agent = gc.agentList[i];
                    if (agent.agentName == "Doctor")
                    {
                        myDoctor = agent;
                    }
                    if (agent.agentName == "Scientist")
                    {
                        myScientist = agent;
                    }

                    agent.movement.PathStop();
                    if (agent.talkText != null)
                    {
                        agent.talkText.DestroyMe();
                    }
                }

                myDoctor.tr.position = new Vector3(15.85f, 5.03f, myDoctor.tr.position.z);
                myDoctor.movement.RotateToObject(gc.playerAgent.gameObject);
                myDoctor.tripped = false;
                break;
        }

        gc.mainGUI.HideDialogueBox();
        gc.cameraScript.containerTr.position = new Vector3(gc.playerAgent.transform.position.x, gc.playerAgent.transform.position.y, gc.cameraScript.containerTr.position.z);
        EndCinematic();
    }

    public void CinematicFade()
    {
        gc.mainGUI.fader.GetComponent<Animator>().speed = 2f;
        gc.mainGUI.fader.GetComponent<Animator>().Play("FadeCutscene", -1, 0f);
    }

    public void CinematicsUpdate()
    {
        if (gc.cinematic == true && gc.menuGUI.onMenu == false && canSkip == true)
        {
            if (cinematicPlayer == gc.playerAgent)
            {
                if (gc.playerAgent.controllerType == "Keyboard")
                {
                    if (gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryK") || gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryJ"))
                    {
                        CinematicFade();
                    }
                }
                else
                {
                    if (gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryK") || gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryJ"))
                    {
                        CinematicFade();
                    }
                }
            }
            else if (cinematicPlayer == gc.playerAgent2)
            {
                if (gc.playerControl.rewiredPlayer[1].GetButtonDown("InventoryJ"))
                {
                    CinematicFade();
                }
            }
            else if (cinematicPlayer == gc.playerAgent3)
            {
                if (gc.playerControl.rewiredPlayer[2].GetButtonDown("InventoryJ"))
                {
                    CinematicFade();
                }
            }
            else if (cinematicPlayer == gc.playerAgent4)
            {
                if (gc.playerControl.rewiredPlayer[3].GetButtonDown("InventoryJ"))
                {
                    CinematicFade();
                }
            }
        }
    }
}
