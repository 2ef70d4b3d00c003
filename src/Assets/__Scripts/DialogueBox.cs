/*
 * Shows in-game dialogue as a typewriter crawl, with an optional portrait of the speaking agent
 * built from that agent's body, hair, clothing and head piece. ShowText is the coroutine callers
 * run for each line: it writes the text a few characters per step, plays a crawl sound from a
 * second coroutine, and clears its state when done. Update turns the active cinematic player's
 * interact input into flags: moveTextToEnd while text is being written, finished once it is
 * complete. ShowText reads moveTextToEnd, and FixedUpdate grows the portrait in when the speaker
 * changes. The writingText, moveTextToEnd, interrupted and agentZoom flags are shared between
 * these coroutines and the frame callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Rewired;

/// <summary>
/// Child objects are found by name in Start, so the prefab must have Text, TextFull, BigSlot (with
/// SlotAgent and Text) and InstructionText (with InstructionText1 and InstructionTextImage1).
/// </summary>
public class DialogueBox : MonoBehaviour {
    private GameController gc;
    public GameResources gr;
    /// <summary>
    /// The Text component the crawl writes into, switched by ShowText between textNormal (with
    /// portrait) and textFull (without).
    /// </summary>
    public Text myText;
    public Text textNormal;
    public Text textFull;
    /// <summary>
    /// True while ShowText is revealing characters; Update uses it to decide whether a press skips
    /// the crawl or ends the line.
    /// </summary>
    public bool writingText;
    /// <summary>
    /// Set by Update to make the current crawl stop and show the whole line at once; ShowText and
    /// CloseDialogueBox reset it.
    /// </summary>
    public bool moveTextToEnd;
    public GameObject slotAgent;
    public GameObject bigSlot;
    public Text slotAgentText;
    public Agent talkingAgent;
    public Agent previousTalkingAgent;
    /// <summary>
    /// Set by Update when the player presses interact after the text is complete; ShowText sets it
    /// back to false at its start.
    /// </summary>
    public bool finished;
    /// <summary>
    /// Raised briefly by each new ShowText call so that a crawl and crawl sound still running from
    /// an earlier call leave their loops.
    /// </summary>
    public bool interrupted;
    /// <summary>
    /// While true, FixedUpdate scales the portrait from zero up to full size.
    /// </summary>
    public bool agentZoom;
    /// <summary>
    /// Records whether the box is currently moved aside for the multiplayer chat log, so the
    /// position is written only when that state changes.
    /// </summary>
    public bool chatLogShifted = false;
    public Canvas canvas;

    public Transform instructionText;
    public Text instructionText1;
    public Image instructionTextImage1;
    private Coroutine dialogueCrawlSoundCoroutine;

    // Start is called before the first frame update
    void Start() {
        gc = GameController.gameController;
        gr = gc.gameResources;
        canvas = gameObject.GetComponent<Canvas>();
        myText = transform.Find("Text").GetComponent<Text>();
        textNormal = transform.Find("Text").GetComponent<Text>();
        textFull = transform.Find("TextFull").GetComponent<Text>();
        bigSlot = transform.Find("BigSlot").gameObject;
        slotAgent = bigSlot.transform.Find("SlotAgent").gameObject;
        slotAgentText = bigSlot.transform.Find("Text").GetComponent<Text>();
        instructionText = transform.Find("InstructionText").transform;
        instructionText1 = instructionText.Find("InstructionText1").GetComponent<Text>();
        instructionTextImage1 = instructionText.Find("InstructionTextImage1").GetComponent<Image>();

        // Best-fit resizing is turned off for Simplified Chinese or when special character size
        // fitting is set, so those texts keep their set font size.
        if (gc.sessionDataBig.gameLanguage == "schinese" || gc.sessionDataBig.specialCharacterSizeFitting) {
            myText.resizeTextForBestFit = false;
            textNormal.resizeTextForBestFit = false;
            textFull.resizeTextForBestFit = false;
        }

        // Wait for the player agent, if it exists, to be created
        StartCoroutine(WaitForPlayerAgent());
    }

    // Wait for the player agent to be not null
    private IEnumerator WaitForPlayerAgent() {
        while (gc.playerAgent == null) {
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Types myDialog out over time; with a null agent the line is shown full width without a
    /// portrait.
    /// </summary>
    public IEnumerator ShowText(Agent myAgent, string myDialog) {
        float speed = 0.015f;
        // Any ShowText loop or crawl sound loop already running checks interrupted after its own
        // wait, sees true during this wait, and breaks; the flag is cleared before this call
        // starts its own loop.
        interrupted = true;
        finished = false;
        // The wait is 0.015 multiplied by the current time scale, so at a time scale of 1 each
        // step lasts 0.015 seconds.
        yield return new WaitForSeconds(speed * Time.timeScale);
        interrupted = false;
        textNormal.text = string.Empty;
        textFull.text = string.Empty;
        if (myAgent == null) {
            bigSlot.SetActive(false);
            myText = textFull;
        }
        else {
            myText = textNormal;
            bigSlot.SetActive(true);
            talkingAgent = myAgent;
            ShowSlotAgent(myAgent);
            slotAgentText.text = talkingAgent.agentRealName;
            // A zoom-in only happens when the speaker differs from a previous non-null speaker;
            // the first speaker, or one repeated, appears at its current scale.
            if (previousTalkingAgent != talkingAgent && previousTalkingAgent != null) {
                slotAgent.transform.localScale = Vector3.zero;
                agentZoom = true;
            }
        }

        writingText = true;

        // The sound coroutine is started on the game controller, so it has to be stopped through
        // the game controller as well.
        dialogueCrawlSoundCoroutine = gc.StartCoroutine(PlayDialogueCrawlSound());

        int dialogueCrawlCount = 0;
        for (int index = 0; index <= myDialog.Length; index++) {
            // Characters revealed this step grow with frame time so that slow frames do not slow
            // the crawl: a frame time of 0.05 seconds gives Ceil(3) = 3 characters.
            dialogueCrawlCount = (int)Mathf.Ceil(Time.deltaTime * 60);
            // The inner loop advances index one fewer time than the count, and the outer loop's
            // own increment adds the last one; with a count of 3 and index 10 the text becomes 12
            // characters long and the next step starts at 13.
            for (int i = 0; i < dialogueCrawlCount; i++) {
                myText.text = myDialog.Substring(0, index);
                // The index < Length check keeps Substring in range; the outer condition index <=
                // Length lets the final step write the whole string.
                if (i < dialogueCrawlCount - 1 && index < myDialog.Length)
                    index++;
            }

            // Checked before the wait, so a skip or a newer ShowText call takes effect on the next
            // step.
            if (moveTextToEnd || interrupted) break;

            yield return new WaitForSeconds(speed * Time.timeScale);
        }

        // After a skip the full line is written here; an interrupted crawl leaves the text alone
        // so it does not overwrite the newer call's text.
        if (!interrupted) myText.text = myDialog;
        // Exceptions from stopping the sound coroutine are caught and ignored.
        try { gc.StopCoroutine(dialogueCrawlSoundCoroutine); } catch { }
        moveTextToEnd = false;
        writingText = false;
        // Kept so the next ShowText call can tell whether the speaker changed and a zoom is
        // needed.
        previousTalkingAgent = talkingAgent;
        talkingAgent = null;
    }

    /// <summary>
    /// Toggles doSound every 0.02-second step (times the time scale), so the crawl sound plays on
    /// every other step, about every 0.04 seconds at a time scale of 1.
    /// </summary>
    IEnumerator PlayDialogueCrawlSound() {
        //Play a sound for the dialogue crawl effect
        bool doSound = true;
        while (true) {
            if (doSound) {
                gc.audioHandler.PlayMust(gc.playerAgent, "DialogueTextCrawl");
                doSound = false;
            }
            else
                doSound = true;

            // Ends on a skip or a newer ShowText call; otherwise ShowText stops it when the crawl
            // finishes.
            if (moveTextToEnd || interrupted) break;
            
            yield return new WaitForSeconds(0.02f * Time.timeScale);
        }
    }

    /// <summary>
    /// Resets the writing state and hands the speaker over to previousTalkingAgent, the same way
    /// the end of ShowText does.
    /// </summary>
    public void CloseDialogueBox() {
        moveTextToEnd = false;
        writingText = false;
        previousTalkingAgent = talkingAgent;
        talkingAgent = null;
        // Only during a level transition or a game restart are this component's coroutines
        // stopped, which also ends any ShowText crawl started on this component.
        if (gc.levelTransitioning || gc.loadLevel.restartingGame) {
            try {
                if (dialogueCrawlSoundCoroutine != null)
                    StopCoroutine(dialogueCrawlSoundCoroutine);
                dialogueCrawlSoundCoroutine = null;
            } catch { }
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Rebuilds the portrait under SlotAgent from the agent's appearance; sprites are read from the
    /// GameResources dictionaries using names with an "SE" or "S" suffix, so each of these keys
    /// must exist.
    /// </summary>
    public void ShowSlotAgent(Agent myAgent) {
        slotAgent.gameObject.SetActive(true);

        // Agents that swim by default use the shape shifter body sprite instead of one keyed by
        // their own name.
        if (myAgent.oma.defaultSwimming)
            slotAgent.transform.Find("Body").GetComponent<Image>().sprite = gr.bodyDic["ShapeShifterSE"];
        else
            slotAgent.transform.Find("Body").GetComponent<Image>().sprite = gr.bodyDic[myAgent.agentName + "SE"];

        Color32 skinColor = myAgent.agentHitboxScript.skinColor;
        // A shirtless agent's body is tinted with skin colour; otherwise the body sprite is shown
        // with a white tint, which leaves it unchanged.
        if (myAgent.shirtless)
            slotAgent.transform.Find("Body").GetComponent<Image>().color = skinColor;
        else
            slotAgent.transform.Find("Body").GetComponent<Image>().color = Color.white;
        slotAgent.transform.Find("Head").transform.Find("Head").GetComponent<Image>().color = skinColor;

        string hairType = myAgent.agentHitboxScript.hairType;
        Color32 hairColor = myAgent.agentHitboxScript.hairColor;

        // The hair sprite is set again on every call, which replaces any head piece variant left
        // over from an earlier portrait.
        slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[hairType + "SE"];
        slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().color = hairColor;
        // The hair rect takes the sprite's world bounds times 100 as its pixel size: bounds of
        // 0.32 by 0.2 give a size of 32 by 20.
        Vector2 size = new Vector2(gr.hairDic[hairType + "SE"].bounds.size.x * 100, gr.hairDic[hairType + "SE"].bounds.size.y * 100);
        slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<RectTransform>().sizeDelta = size;

        string facialHairType = myAgent.agentHitboxScript.facialHairType;
        // An empty string or "None" means no facial hair, and the object is hidden; its colour is
        // still set below.
        if (facialHairType == string.Empty || facialHairType == "None") {
            slotAgent.transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(false);
        }
        else {
            slotAgent.transform.Find("Head").transform.Find("FacialHair").gameObject.SetActive(true);
            slotAgent.transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().sprite = gr.facialHairDic[facialHairType + "SE"];
        }
        slotAgent.transform.Find("Head").transform.Find("FacialHair").GetComponent<Image>().color = myAgent.agentHitboxScript.facialHairColor;

        
        slotAgent.transform.Find("Arms").transform.Find("Arm1").GetComponent<Image>().color = skinColor;
        slotAgent.transform.Find("Arm2").GetComponent<Image>().color = skinColor;

        // Pantsless agents get skin-coloured legs; otherwise both legs use the agent's legs
        // colour.
        if (myAgent.pantsless) {
            slotAgent.transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = skinColor;
            slotAgent.transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = skinColor;
        }
        else {
            slotAgent.transform.Find("Legs").transform.Find("Leg1").GetComponent<Image>().color = myAgent.agentHitboxScript.legsColor;
            slotAgent.transform.Find("Legs").transform.Find("Leg2").GetComponent<Image>().color = myAgent.agentHitboxScript.legsColor;
        }

        //Check if can "show" hair
        bool cantShowHair = false;
        // cantShowHair is true when the agent's hair type appears in the "CantShowUnderHeadPiece"
        // random list.
        foreach (RandomElement hairElem in myAgent.agentHitboxScript.agent.gc.scriptObject.GetComponent<RandomSelection>().randomListTableStatic["CantShowUnderHeadPiece"].elementList) {
            if (hairElem.rName == myAgent.agentHitboxScript.hairType) {
                cantShowHair = true;
                break;
            }
        }
        //Enable hair by default if there is a head piece
        slotAgent.transform.Find("Head").transform.Find("Hair").gameObject.SetActive(true);
        // The equipped head piece takes priority over the default one; when the agent has neither,
        // the head piece is hidden.
        if (myAgent.inventory.equippedArmorHead == null && myAgent.inventory.defaultArmorHead == null) {
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(false);
        }
        else if (myAgent.inventory.equippedArmorHead == null && myAgent.inventory.defaultArmorHead != null) {

            slotAgent.transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = gr.headPiecesDic[myAgent.inventory.defaultArmorHead.invItemName + "S"];
            
            //Change hair layering for head piece
            if (myAgent.inventory.defaultArmorHead.behindHair) {
                // Each pair of SetParent calls moves a child to Body and back under Head, which
                // puts it last among Head's children; UI draws later siblings on top, so the final
                // order is the order of these pairs.
                slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

                // With behindHair the order ends as Head, Eyes, HeadPiece, Hair, FacialHair, so
                // hair and facial hair draw over the head piece.
                slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);
            }
            //Keep layering forward
            else {
                slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                // Here the head piece is moved last, so it draws over the hair and facial hair.
                slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);
            }

            //Can't show hair at all
            if (myAgent.inventory.defaultArmorHead.cantShowHairAtAll) {
                // A head piece that shows no hair replaces the hair sprite with the first GUI
                // sprite.
                slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.gui[0];
            }
            //Hair large enough to show hair behind some types of head pieces
            else if (cantShowHair && myAgent.inventory.defaultArmorHead.cantShowHair) {
                // Hair types on the list under a head piece that hides hair switch to the "S_U"
                // variant of the hair sprite.
                slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[myAgent.agentHitboxScript.hairType + "S_U"];
            }
        }
        else {
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").gameObject.SetActive(true);
            // Same steps as the default head piece branch above, using the equipped item.
            slotAgent.transform.Find("Head").transform.Find("HeadPiece").GetComponent<Image>().sprite = gr.headPiecesDic[myAgent.inventory.equippedArmorHead.invItemName + "S"];

            //Change hair layering for head piece
            if (myAgent.inventory.equippedArmorHead.behindHair) {
                slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);
            }
            //Keep layering forward
            else {
                slotAgent.transform.Find("Head").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Head").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Eyes").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("Hair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("FacialHair").transform.SetParent(slotAgent.transform.Find("Head").transform);

                slotAgent.transform.Find("Head").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Body").transform);
                slotAgent.transform.Find("Body").transform.Find("HeadPiece").transform.SetParent(slotAgent.transform.Find("Head").transform);
            }

            //Can't show hair at all
            if (myAgent.inventory.equippedArmorHead.cantShowHairAtAll) {
                slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.gui[0];
            }
            //Hair large enough to show hair behind some types of head pieces
            else if (cantShowHair && myAgent.inventory.equippedArmorHead.cantShowHair) {
                slotAgent.transform.Find("Head").transform.Find("Hair").GetComponent<Image>().sprite = gr.hairDic[myAgent.agentHitboxScript.hairType + "S_U"];
            }
        }
    }

    /// <summary>
    /// Fills in the "Continue" prompt under the box for the cinematic player's current input
    /// device.
    /// </summary>
    public void SetupInstructionText() {
        if (gc.cinematics.cinematicPlayer.controllerType == "Keyboard") {
            // The first keyboard map in the "Keyboard" category of the first Rewired player is
            // used.
            ControllerMap map = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
            List<string> buttonStrings = new List<string>();
            foreach (ActionElementMap aem in map.AllMaps) {
                buttonStrings.Add(aem.elementIdentifierName);
            }
            instructionText.gameObject.SetActive(true);
            // The prompt shows the key bound to InteractK, passed through the menu's FixText,
            // followed by the localized "Continue"; with no such binding the text is not changed.
            if (map.GetFirstButtonMapWithAction("InteractK") != null) {
                instructionText1.text = gc.menuGUI.FixText(map.GetFirstButtonMapWithAction("InteractK").elementIdentifierName) + " - " + gc.nameDB.GetName("Continue", "Interface");
            }
            Vector3 pos = instructionText1.rectTransform.localPosition;
            // Keyboard prompts are right-aligned at x = -214 with the button icon hidden.
            instructionText1.rectTransform.localPosition = new Vector3(-214, pos.y, pos.z);
            instructionText1.alignment = TextAnchor.UpperRight;
            instructionTextImage1.gameObject.SetActive(false);
        }
        else {
            ControllerMap buttonMap;
            // The cinematic player numbered 1 reads the first Rewired player's gamepad map; every
            // other case reads the second Rewired player's map.
            if (gc.cinematics.cinematicPlayer.isPlayer == 1)
                buttonMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[0], "Gamepad");
            else if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard")
                buttonMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");
            else
                buttonMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, gc.sessionDataBig.joystickAssignments[1], "Gamepad");

            List<string> buttonStrings = new List<string>();
            // Errors while reading the gamepad maps are caught and logged, and the prompt is still
            // shown.
            try {
                instructionTextImage1.sprite = gc.playerControl.buttonA;
                if (buttonMap != null) {
                    foreach (ActionElementMap aem in buttonMap.AllMaps) {
                        buttonStrings.Add(aem.elementIdentifierName);
                    }
                }
            }
            catch {
                Debug.LogError("Failed to load buttons");
            }
            instructionText.gameObject.SetActive(true);
            instructionText1.text = gc.nameDB.GetName("Continue", "Interface");
            Vector3 pos = instructionText1.rectTransform.localPosition;
            // Gamepad prompts show only the localized word and sit at x = -258 beside the visible
            // A-button icon.
            instructionText1.rectTransform.localPosition = new Vector3(-258, pos.y, pos.z);
            instructionText1.alignment = TextAnchor.UpperRight;
            instructionTextImage1.gameObject.SetActive(true);
        }
    }

    private void Update() {
        // Input and chat log shifting are handled only while the dialogue canvas is enabled.
        if (!canvas.enabled) return;

        if (gc.cinematic && !gc.menuGUI.onMenu) {
            if (gc.cinematics.cinematicPlayer == gc.playerAgent) {
                // Player 1 can continue with InteractK (unless typing in chat), InteractJ, a left
                // click, or a right click when right-clicking is allowed.
                if ((gc.playerControl.rewiredPlayer[0].GetButtonDown("InteractK") && !gc.chatLog.chatting) || 
                    gc.playerControl.rewiredPlayer[0].GetButtonDown("InteractJ") || 
                    Input.GetMouseButtonDown(0) || (Input.GetMouseButtonDown(1) && !gc.playerControl.cantRightClick)) {
                    // A press while text is crawling only skips to the end; a further press is
                    // needed to set finished.
                    if (writingText)
                        moveTextToEnd = true;
                    else
                        finished = true;
                }
            }
            else if (gc.cinematics.cinematicPlayer == gc.playerAgent2) {
                // Players 2 to 4 each continue only with InteractJ on their own Rewired player.
                if (gc.playerControl.rewiredPlayer[1].GetButtonDown("InteractJ")) {
                    if (writingText)
                        moveTextToEnd = true;
                    else
                        finished = true;
                }
                }
            else if (gc.cinematics.cinematicPlayer == gc.playerAgent3) {
                if (gc.playerControl.rewiredPlayer[2].GetButtonDown("InteractJ")) {
                    if (writingText)
                        moveTextToEnd = true;
                    else
                        finished = true;
                }
                }
            else if (gc.cinematics.cinematicPlayer == gc.playerAgent4) {
                if (gc.playerControl.rewiredPlayer[3].GetButtonDown("InteractJ")) {
                    if (writingText)
                        moveTextToEnd = true;
                    else
                        finished = true;
                }
            }
            // In multiplayer the box moves 306 units left while the chat log scroll view is
            // visible and returns to x = 0 when it closes.
            if (gc.multiplayerMode) {
                if (gc.chatLog.scrollView.activeSelf && !chatLogShifted) {
                    transform.localPosition = new Vector3(-306, transform.localPosition.y, transform.localPosition.z);
                    chatLogShifted = true;
                }
                else if (!gc.chatLog.scrollView.activeSelf && chatLogShifted) {
                    transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
                    chatLogShifted = false;
                }
            }
        }
    }

    /// <summary>
    /// Runs on the fixed timestep, so the zoom speed does not depend on frame rate.
    /// </summary>
    private void FixedUpdate() {
        if (agentZoom && canvas.enabled) {
            // Scale grows by 0.15 per step from zero: 0.15, 0.30, up to 1.05 on the seventh step,
            // which is then clamped to exactly 1.
            slotAgent.transform.localScale = new Vector3(slotAgent.transform.localScale.x + 0.15f, slotAgent.transform.localScale.y + 0.15f, 1);
            if (slotAgent.transform.localScale.x >= 1) {
                slotAgent.transform.localScale = Vector3.one;
                agentZoom = false;
            }
        }
    }
}
