/*
 * Shows an agent's status effects and traits as a column of text pieces that slide in from the
 * side of a masked panel. RealStart binds the agent from the parent NonClickableGUI and places the
 * panel for the player slot and split-screen mode. It then refreshes the text one frame later, and
 * until RealStart runs, Update does nothing. AddDisplayPiece spawns a piece at the hidden x, and
 * Update slides live pieces in and flagged pieces back out, destroying those near the hidden x.
 * RefreshStatusEffectText rewrites each piece's rich text, and Update also moves the panel aside
 * while the inventory is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public partial class StatusEffectDisplay : MonoBehaviour
{
    // Components
    GameController gc;
    public Transform tr;
    public GameObject go;
    public CanvasGroup canvasGroup;
    public Text statusEffectText;
    public Text countText;

    // Variables
    public Agent agent;
    /// <summary>
    /// Looked up from the agent in RealStart and RealStartB; both refresh methods read its effect
    /// and trait data.
    /// </summary>
    public StatusEffects statusEffects;
    /// <summary>
    /// Hidden x at the mask's edge: new pieces start here and done pieces slide back to it.
    /// SetupPosition sets it to -490 for players 1 and 3 and 535 for players 2 and 4.
    /// </summary>
    public float pieceXPosition;
    /// <summary>
    /// Resting x that live pieces slide to in Update.
    /// </summary>
    public float pieceXPosition2;
    /// <summary>
    /// Piece i (zero-based) sits at y = pieceYPosition - (i + 1) * pieceYSeparation, so a negative
    /// separation stacks pieces upward.
    /// </summary>
    public float pieceYPosition;
    public float pieceYSeparation;
    /// <summary>
    /// Gates Update; set only by RealStart.
    /// </summary>
    private bool realStarted;
    /// <summary>
    /// Captured in Awake, so SetupPosition always offsets from the same base rather than from its
    /// own earlier result.
    /// </summary>
    private Vector3 realOriginalPosition;
    /// <summary>
    /// Resting panel position after SetupPosition's adjustments; Update returns the panel here when
    /// the inventory is not open.
    /// </summary>
    private Vector3 originalPosition;
    /// <summary>
    /// Position the panel moves to while the inventory is open: 380 units sideways and somewhat
    /// lower.
    /// </summary>
    private Vector3 modPosition;

    /// <summary>
    /// Pieces in display order. A piece's index sets its y slot, so removing one lets the later
    /// pieces move up a slot in Update.
    /// </summary>
    public List<StatusEffectDisplayPiece> textPieces = new List<StatusEffectDisplayPiece>();

    void Awake()
    {
        gc = GameController.gameController;
        tr = transform;
        go = gameObject;
        canvasGroup = GetComponent<CanvasGroup>();
        // Expects the first child to carry a Text; SetupPosition sets its alignment and
        // RefreshStatusEffectTextOld writes into it.
        statusEffectText = transform.GetChild(0).GetComponent<Text>();
        realOriginalPosition = tr.localPosition;
    }
    void Start()
    {
        gc = GameController.gameController;
    }

    /// <summary>
    /// Needs Awake to have run and a NonClickableGUI in the parents with its agent set, and that
    /// agent must have a StatusEffects component. Sets realStarted so Update begins working.
    /// </summary>
    public void RealStart()
    {
        realStarted = true;
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;
        statusEffects = agent.GetComponent<StatusEffects>();
        gameObject.SetActive(true);

        SetupPosition();

        // Defers the first text refresh by one frame.
        StartCoroutine(Start2());
    }

    /// <summary>
    /// Binds agent and statusEffects like RealStart but leaves realStarted false, the panel
    /// unpositioned and the text unrefreshed. The agent is then replaced by the one the
    /// StatusEffects component itself refers to.
    /// </summary>
    public void RealStartB()
    {
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;
        statusEffects = agent.GetComponent<StatusEffects>();
        agent = statusEffects.agent;
    }

    /// <summary>
    /// Requires agent to be set. First places the panel by player slot, then picks piece lanes,
    /// then stores originalPosition and derives modPosition from it, so the order of these blocks
    /// matters.
    /// </summary>
    public void SetupPosition()
    {
        // Position
        if (gc.fourPlayerMode)
        {
            if (agent.isPlayer == 1 || agent.isPlayer == 2)
            {
                // In split mode each quarter gets its own x and y offset; otherwise players 1-2
                // move up 30 and players 3-4 move down 30.
                if (gc.splitScreenModeFourPlayer == "Split")
                {
                    if (agent.isPlayer == 1)
                    {
                        tr.localPosition = new Vector2(realOriginalPosition.x - 20, realOriginalPosition.y + 80);
                    }
                    else if (agent.isPlayer == 2)
                    {
                        tr.localPosition = new Vector2(realOriginalPosition.x + 80, realOriginalPosition.y + 80);
                    }
                }
                else
                {
                    tr.localPosition = new Vector2(realOriginalPosition.x, realOriginalPosition.y + 30);
                }
            }
            else if (agent.isPlayer == 3 || agent.isPlayer == 4)
            {
                if (gc.splitScreenModeFourPlayer == "Split")
                {
                    if (agent.isPlayer == 3)
                    {
                        tr.localPosition = new Vector2(realOriginalPosition.x - 20, realOriginalPosition.y - 50);
                    }
                    else if (agent.isPlayer == 4)
                    {
                        tr.localPosition = new Vector2(realOriginalPosition.x + 80, realOriginalPosition.y - 50);
                    }
                }
                else
                {
                    tr.localPosition = new Vector2(realOriginalPosition.x, realOriginalPosition.y - 30);
                }
            }
        }
        else { tr.localPosition = realOriginalPosition; }

        // Pieces Properties
        if (agent.isPlayer == 1 || agent.isPlayer == 3) {
            pieceXPosition = -490f;
            pieceXPosition2 = 15f;
        }
        else if (agent.isPlayer == 2 || agent.isPlayer == 4) {    
            pieceXPosition = 535f;
            pieceXPosition2 = 30f;

            // Right-side players get the mask shifted 60 units as well.
            transform.Find("Mask").transform.localPosition = new Vector3(60, 0, 0);
        }
        // The trait panel stacks upward from -396, so pieces 0 and 1 land at y = -366 and -336.
        if (name == "TraitDisplay") {
            pieceYPosition = -396f;
            pieceYSeparation = -30f;
        }
        else if (!gc.fourPlayerMode) {
            pieceYPosition = 115f;
            pieceYSeparation = 40f;
        }
        else if (agent.isPlayer == 1 || agent.isPlayer == 2) // top
        {
            pieceYPosition = 115f;
            pieceYSeparation = 40f;
        }
        else if (agent.isPlayer == 3 || agent.isPlayer == 4) // bottom
        {
            pieceYPosition = 45f;
            pieceYSeparation = -40f;
        }

        // Non-keyboard controllers lift the trait panel 66 units, applied before originalPosition
        // is captured.
        if (name == "TraitDisplay" && agent.controllerTypeSpecific != "Keyboard")
        {
            tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y + 66, tr.localPosition.z);
        }

        // Position
        originalPosition = tr.localPosition;
        // For player 1 the controller drop of 150 and keyboard drop of 84 differ by the 66-unit
        // lift above, so both end at the same y; all other players move left 380 and down 150.
        if (name == "TraitDisplay") {
            if (agent.isPlayer == 1) {
                if (agent.controllerTypeSpecific != "Keyboard")
                {
                    modPosition = new Vector3(originalPosition.x + 380, originalPosition.y - 150, originalPosition.z);
                }
                else
                {
                    modPosition = new Vector3(originalPosition.x + 380, originalPosition.y - 84, originalPosition.z);
                }
            }
            else
            {
                modPosition = new Vector3(originalPosition.x - 380, originalPosition.y - 150, originalPosition.z);
            }
        }
        else if (agent.isPlayer == 1 || agent.isPlayer == 3) {
            modPosition = new Vector3(originalPosition.x + 380, originalPosition.y - 60, originalPosition.z);
        }
        else if (agent.isPlayer == 2 || agent.isPlayer == 4) { 
            modPosition = new Vector3(originalPosition.x - 380, originalPosition.y - 60, originalPosition.z);
        }

        // Right-side players get right-aligned panel text.
        if (agent.isPlayer == 2 || agent.isPlayer == 4)
        {
            statusEffectText.alignment = TextAnchor.UpperRight;
        }
    }

    IEnumerator Start2()
    {
        yield return null;
        RefreshStatusEffectText();
    }

    /// <summary>
    /// A status effect takes precedence over a trait when both are passed. Traits are ignored in
    /// four-player mode, and at most 12 pieces exist at once, with done pieces still counting. A
    /// name already shown by a piece not yet done is not added again, but a done piece with that
    /// name does not block a new one.
    /// </summary>
    public void AddDisplayPiece(StatusEffect myStatusEffect, Trait myTrait)
    {
        if (myTrait != null && gc.fourPlayerMode)
        {
            return;
        }

        if (textPieces.Count >= 12)
        {
            return;
        }
        else {
            if (myStatusEffect != null)
            {
                for (int i = 0; i < textPieces.Count; i++)
                {
                    if (myStatusEffect.statusEffectName == textPieces[i].statusEffect.statusEffectName && !textPieces[i].isDone)
                    {
                        return;
                    }
                }
            }
            if (myTrait != null)
            {
                for (int i = 0; i < textPieces.Count; i++)
                {
                    if (myTrait.traitName == textPieces[i].trait.traitName && !textPieces[i].isDone)
                    {
                        return;
                    }
                }
            }
            // Spawn display piece
            GameObject go = gc.spawnerMain.statusEffectDisplayPiecePrefab.Spawn(tr.position, tr.rotation);
            StatusEffectDisplayPiece newPiece = new StatusEffectDisplayPiece();
            newPiece.go = go;
            newPiece.myText = go.GetComponent<Text>();
            newPiece.tr = go.GetComponent<Transform>();
            newPiece.tr.SetParent(transform.Find("Mask").transform);
            textPieces.Add(newPiece);
            // Starts at the hidden x in the slot for the new count. With pieceYPosition 115 and
            // separation 40, the third piece starts at y = 115 - 3 * 40 = -5, the same slot Update
            // computes for index 2.
            newPiece.tr.localPosition = new Vector3(pieceXPosition, pieceYPosition + textPieces.Count * -pieceYSeparation, 0f);
            newPiece.tr.localScale = new Vector3(0.5f, 0.5f, 1f);
            if (gc.changeFont)
            {
                gc.SetFont(newPiece.myText);
            }

            if (myStatusEffect != null)
            {
                newPiece.isTrait = false;
                newPiece.statusEffect = myStatusEffect;
                newPiece.trait = null;

                // Status effects use size 80 and top alignment; traits below use 60 and bottom
                // alignment.
                newPiece.myText.fontSize = 80;
                newPiece.myText.resizeTextMaxSize = 80;

                if (agent.isPlayer == 1 || agent.isPlayer == 3)
                {
                    newPiece.myText.alignment = TextAnchor.UpperLeft;
                }
                else if (agent.isPlayer == 2 || agent.isPlayer == 4)
                {
                    newPiece.myText.alignment = TextAnchor.UpperRight;
                }
            }
            else
            {
                newPiece.isTrait = true;
                newPiece.trait = myTrait;
                newPiece.statusEffect = null;

                newPiece.myText.fontSize = 60;
                newPiece.myText.resizeTextMaxSize = 60;

                if (agent.isPlayer == 1 || agent.isPlayer == 3)
                {
                    newPiece.myText.alignment = TextAnchor.LowerLeft;
                }
                else if (agent.isPlayer == 2 || agent.isPlayer == 4)
                {
                    newPiece.myText.alignment = TextAnchor.LowerRight;
                }
            }
        }
    }
    /// <summary>
    /// Removes nothing itself: it flags the first matching piece not yet done, and Update slides
    /// that piece out and destroys it. Matches by reference, or also by name while gc.loadComplete
    /// is false. Trait calls are ignored in four-player mode, as in AddDisplayPiece.
    /// </summary>
    public void RemoveDisplayPiece (StatusEffect myStatusEffect, Trait myTrait)
    {
        if (myTrait != null && gc.fourPlayerMode)
        {
            return;
        }

        for (int i = 0; i < textPieces.Count; i++)
        {
            if (myStatusEffect != null)
            {
                if (textPieces[i].statusEffect == myStatusEffect
                    || (!gc.loadComplete && textPieces[i].statusEffect.statusEffectName == myStatusEffect.statusEffectName)) // aka if it was taken from save
                {
                    if (!textPieces[i].isDone)
                    {
                        textPieces[i].isDone = true;
                        // Only one piece is flagged per call.
                        break;
                    }
                }
            }
            else if (myTrait != null)
            {
                if (textPieces[i].trait == myTrait
                    || (!gc.loadComplete && textPieces[i].trait.traitName == myTrait.traitName)) // aka if it was taken from save
                {
                    if (!textPieces[i].isDone)
                    {
                        textPieces[i].isDone = true;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the piece from the list before recycling its object; the piece is not flagged done
    /// first.
    /// </summary>
    public void DestroyDisplayPiece (StatusEffectDisplayPiece myPiece)
    {
        textPieces.Remove(myPiece);
        myPiece.go.Recycle();
    }
    /// <summary>
    /// Always takes index 0, since each call shrinks the list.
    /// </summary>
    public void DestroyAllDisplayPieces()
    {
        while (textPieces.Count > 0)
        {
            DestroyDisplayPiece(textPieces[0]);
        }
    }

    /// <summary>
    /// Matches either effect or trait names, and also counts pieces already flagged done.
    /// </summary>
    public bool HasPiece (string pieceName)
    {
        for (int i = 0; i < textPieces.Count; i++)
        {
            if (textPieces[i].statusEffect != null)
            {
                if (textPieces[i].statusEffect.statusEffectName == pieceName)
                {
                    return true;
                }
            }
            if (textPieces[i].trait != null)
            {
                if (textPieces[i].trait.traitName == pieceName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Rewrites every piece's text, and in the HomeBase level leaves all pieces blank. A status
    /// effect piece is rebuilt only when its time changed or it has not been shown yet; otherwise
    /// its previous text is restored. The count shown is curTime + 1 and is red below ten, so
    /// curTime 9 shows a red 10 and curTime 10 a white 11. Infinite effects show only the name.
    /// </summary>
    public void RefreshStatusEffectText()
    {
        for (int i = 0; i < textPieces.Count; i++)
        {
            string oldText = textPieces[i].myText.text;

            textPieces[i].myText.text = string.Empty;

            if (gc.levelType != "HomeBase")
            {
                if (!textPieces[i].isTrait)
                {
                    StatusEffect myStatusEffect = textPieces[i].statusEffect;
                    if (myStatusEffect.prevTime != myStatusEffect.curTime || !myStatusEffect.onDisplay)
                    {
                        string myName = gc.nameDB.GetName(myStatusEffect.statusEffectName, "StatusEffect");
                        textPieces[i].myText.text += "<color=magenta>" + myName;
                        if (myStatusEffect.curTime >= 10)
                        {
                            textPieces[i].myText.text += " </color><color=white>";
                        }
                        else
                        {
                            textPieces[i].myText.text += " </color><color=red>";
                        }
                        if (myStatusEffect.infiniteTime)
                        {
                            textPieces[i].myText.text += "</color>";
                        }
                        else
                        {
                            textPieces[i].myText.text += (myStatusEffect.curTime + 1) + "</color>";
                        }
                        // Effects whose name contains InDebt also show the agent's current debt.
                        if (myStatusEffect.statusEffectName.Contains("InDebt"))
                        {
                            textPieces[i].myText.text += " <color=white>$" + agent.CalculateDebt() + "</color>";
                        }
                        // Marks the effect as shown, so later refreshes keep the old text until
                        // curTime differs from prevTime.
                        myStatusEffect.onDisplay = true;
                    }
                    else
                    {
                        textPieces[i].myText.text = oldText;
                    }
                }
                else
                {
                    // Trait text appears only for traits added in game that have no status effect
                    // of the same name; otherwise the piece stays blank.
                    Trait myTrait = textPieces[i].trait;
                    bool dontShow = false;
                    if (!myTrait.addedInGame)
                    {
                        dontShow = true;
                    }
                    if (statusEffects.hasStatusEffect(myTrait.traitName))
                    {
                        dontShow = true;
                    }
                    if (!dontShow)
                    {
                        string myName = gc.nameDB.GetName(myTrait.traitName, "StatusEffect");
                        textPieces[i].myText.text += "<color=cyan>" + myName + "</color>";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one newline-separated string in statusEffectText from the full lists instead of
    /// per-piece text. The object named StatusEffectDisplay lists effects and any other lists
    /// traits, with the same colour and visibility rules as RefreshStatusEffectText. Unchanged
    /// effects add nothing here rather than keeping their old text.
    /// </summary>
    public void RefreshStatusEffectTextOld()
    {
        statusEffectText.text = string.Empty;
        
        if (gc.levelType != "HomeBase")
        {
            if (this.name == "StatusEffectDisplay")
            {
                foreach (StatusEffect myStatusEffect in statusEffects.StatusEffectList)
                {
                    if (myStatusEffect.prevTime != myStatusEffect.curTime || !myStatusEffect.onDisplay)
                    {
                        string myName = gc.nameDB.GetName(myStatusEffect.statusEffectName, "StatusEffect");
                        statusEffectText.text += "<color=magenta>" + myName;
                        if (myStatusEffect.curTime >= 10)
                        {
                            statusEffectText.text += " </color><color=white>";
                        }
                        else
                        {
                            statusEffectText.text += " </color><color=red>";
                        }
                        if (myStatusEffect.infiniteTime)
                        {
                            statusEffectText.text += "</color>\n";
                        }
                        else
                        {
                            statusEffectText.text += (myStatusEffect.curTime + 1) + "</color>\n";
                        }
                        myStatusEffect.onDisplay = true;
                    }
                }
            }
            else
            {
                foreach (Trait myTrait in statusEffects.TraitList)
                {
                    bool dontShow = false;
                    if (!myTrait.addedInGame)
                    {
                        dontShow = true;
                    }
                    if (statusEffects.hasStatusEffect(myTrait.traitName))
                    {
                        dontShow = true;
                    }
                    if (!dontShow)
                    {
                        string myName = gc.nameDB.GetName(myTrait.traitName, "StatusEffect");
                        statusEffectText.text += "<color=cyan>" + myName + "</color>\n";
                    }
                }
            }
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Does nothing while paused, before game events start or before RealStart. The timeScale
        // check also keeps the 1 / Time.timeScale factors below finite.
        if (Time.timeScale != 0 && gc.gameEventsStarted && realStarted)
        {
            // True when a chest is open and the selection is its take-all button or a chest slot;
            // in that case the panel does not move aside.
            bool inChestThingy = false;
            if (agent.worldSpaceGUI.openedChest || agent.worldSpaceGUI.openedNPCChest)
            {
                if (agent.mainGUI.curSelected != null)
                {
                    if (agent.mainGUI.curSelected.name == "TakeAllButton")
                    {
                        inChestThingy = true;
                    }
                    else
                    {
                        InvSlot theInvSlot = agent.mainGUI.curSelected.GetComponent<InvSlot>();
                        if (theInvSlot != null)
                        {
                            if (theInvSlot.slotType == "Chest" || theInvSlot.slotType == "NPCChest")
                            {
                                inChestThingy = true;
                            }
                        }
                    }
                }
            }


            
            // The panel moves to modPosition only with the inventory open and outside four-player
            // mode. The trait panel always moves; the status panel moves only for non-keyboard
            // controllers with more than one piece, and otherwise stays where it is.
            if ((agent.mainGUI.openedInventory && !inChestThingy) && !gc.fourPlayerMode)
            {
                if (agent.mainGUI.uiAnims)
                {
                    if (name == "TraitDisplay") {
                        // The Lerp factor is 0.2 * deltaTime * 60 / timeScale. At 60 fps and
                        // timeScale 1 it covers 20% of the remaining distance each frame, and
                        // dividing by timeScale undoes the scaling already in deltaTime.
                        tr.localPosition = Vector3.Lerp(tr.localPosition, modPosition, 0.2f * Time.deltaTime * 60 * (1 / Time.timeScale));
                    }
                    else if (agent.controllerType != "Keyboard" && textPieces.Count > 1) {
                        tr.localPosition = Vector3.Lerp(tr.localPosition, modPosition, 0.2f * Time.deltaTime * 60 * (1 / Time.timeScale));
                    }
                }
                else
                {
                    if (name == "TraitDisplay") {
                        tr.localPosition = new Vector3(modPosition.x, modPosition.y, modPosition.z);
                    }
                    else if (agent.controllerType != "Keyboard" && textPieces.Count > 1) {
                        tr.localPosition = new Vector3(modPosition.x, modPosition.y, modPosition.z);
                    }
                }
            }
            else
            {
                // Any other case returns the panel toward originalPosition.
                if (agent.mainGUI.uiAnims)
                {
                    tr.localPosition = Vector3.Lerp(tr.localPosition, originalPosition, 0.2f * Time.deltaTime * 60 * (1 / Time.timeScale));
                }
                else
                {
                    tr.localPosition = new Vector3(originalPosition.x, originalPosition.y, originalPosition.z);
                }
            }

            // Hidden through alpha while the character sheet or a big image is open, without
            // disabling the object.
            if (agent.mainGUI.openedCharacterSheet || agent.mainGUI.openedBigImage)
            {
                canvasGroup.alpha = 0;
            }
            else {
                canvasGroup.alpha = 1;
            }

            // Live pieces slide to pieceXPosition2 and done pieces back to pieceXPosition, each in
            // the y slot for its current index.
            for (int i = 0; i < textPieces.Count; i++)
            {
                if (!textPieces[i].isDone)
                {
                    if (agent.mainGUI.uiAnims)
                    {
                        textPieces[i].tr.localPosition =
                            Vector3.Lerp(textPieces[i].tr.localPosition,
                                         new Vector3(pieceXPosition2, pieceYPosition + (i + 1) * -pieceYSeparation, 0f),
                                         0.2f * Time.deltaTime * 60 * (1 / Time.timeScale));
                    }
                    else
                    {
                        textPieces[i].tr.localPosition = new Vector3(pieceXPosition2, pieceYPosition + (i + 1) * -pieceYSeparation, 0f);
                    }
                }
                else
                {
                    if (agent.mainGUI.uiAnims)
                    {
                        textPieces[i].tr.localPosition =
                            Vector3.Lerp(textPieces[i].tr.localPosition,
                                         new Vector3(pieceXPosition, pieceYPosition + (i + 1) * -pieceYSeparation, 0f),
                                         0.2f * Time.deltaTime * 60 * (1 / Time.timeScale));
                    }
                    else
                    {
                        textPieces[i].tr.localPosition = new Vector3(pieceXPosition, pieceYPosition + (i + 1) * -pieceYSeparation, 0f);
                    }
                    // A done piece is destroyed once within 20 units of the hidden x: below -470
                    // for players 1 and 3, above 515 for players 2 and 4.
                    if (agent.isPlayer == 1 || agent.isPlayer == 3)
                    {
                        if (textPieces[i].tr.localPosition.x < pieceXPosition + 20)
                        {
                            DestroyDisplayPiece(textPieces[i]);
                            continue;
                        }
                    }
                    else if (agent.isPlayer == 2 || agent.isPlayer == 4)
                    {
                        if (textPieces[i].tr.localPosition.x > pieceXPosition - 20)
                        {
                            DestroyDisplayPiece(textPieces[i]);
                            continue;
                        }
                    }
                }
            }
        }
    }
}
