/*
 * Drives a floating label under a playfield object. For an agent it stacks up to four lines
 * (player marker or name, relationship, first status effect, guilty tag) over a matching
 * background; for an ObjectReal it shows only the name. While isActive is true the label fades and
 * grows in; once it is false the label fades and shrinks out and then recycles itself. LateUpdate
 * does all of this each frame, but only while fakeActive is set. isActive is cleared when the
 * agent dies without resurrecting, turns invisible, or the object is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ObjectInfo : MonoBehaviour
{
    private GameController gc;

    public Text myText;

    public Text myText2;

    public Text myText3;

    public Text myText4;

    /// <summary>
    /// The object this label follows. Its objectInfo array holds one label per player, indexed by
    /// isPlayer minus one.
    /// </summary>
    public PlayfieldObject playfieldObject;

    /// <summary>
    /// The viewing player's agent. Relationship, enforcer and innocence checks are made from its
    /// side, and its isPlayer picks the slot that DestroyMe clears.
    /// </summary>
    public Agent myAgent;

    /// <summary>
    /// Set when the label describes an agent. When it is null, the objectReal branch is used
    /// instead.
    /// </summary>
    public Agent otherAgent;

    public ObjectReal objectReal;

    public Transform tr;

    public Transform tr2;

    public GameObject go;

    public CanvasGroup canvasGroup;

    public CanvasGroup textCanvasGroup;

    public CanvasGroup textCanvasGroup2;

    public CanvasGroup textCanvasGroup3;

    public CanvasGroup textCanvasGroup4;

    public Canvas canvas;

    /// <summary>
    /// True while the label should be shown. Once it is false, UpdateStuff fades the label out and
    /// ends in DestroyMe.
    /// </summary>
    public bool isActive;

    public RectTransform rectTransform;

    public RectTransform myTextRect;

    public RectTransform myTextRect2;

    public RectTransform myTextRect3;

    public RectTransform myTextRect4;

    public RectTransform backgroundRect;

    public RectTransform backgroundRect2;

    public RectTransform backgroundRect3;

    public RectTransform backgroundRect4;

    /// <summary>
    /// Whichever of the four backgrounds matches the lowest shown line. LateUpdate resizes it to
    /// fit the text.
    /// </summary>
    public RectTransform myBackgroundRect;

    /// <summary>
    /// Vertical offset added to the label position. It rises from -0.14 to 0 during fade-in and
    /// sinks during fade-out.
    /// </summary>
    public float curPosY;

    /// <summary>
    /// Uniform scale that LateUpdate writes to the transform. It grows toward its final value
    /// during fade-in and shrinks during fade-out.
    /// </summary>
    public float curScale;

    public bool importantText;

    public GameObject backgroundGo;

    public GameObject backgroundGo2;

    public GameObject backgroundGo3;

    public GameObject backgroundGo4;

    public relStatus previousRel;

    public bool previousInnocence;

    public static bool gotPlayerText;

    public static string playerText;

    public static string player1Text;

    public static string player2Text;

    public static string player3Text;

    public static string player4Text;

    public int currentlyOnPlayer;

    /// <summary>
    /// LateUpdate returns at once unless this is set, so the label neither updates, moves nor fades
    /// while it is false.
    /// </summary>
    public bool fakeActive;

    public bool hasSetParent;

    /// <summary>
    /// Runs on every enable, so a label that is disabled and enabled again gets fresh child
    /// references and has its fade, target and animation state reset.
    /// </summary>
    private void OnEnable()
    {
        gc = GameController.gameController;
        tr = transform;
        // Texts and backgrounds live under the first child and are found by fixed names. A missing
        // name makes the lookup throw.
        tr2 = transform.GetChild(0).transform;
        go = gameObject;
        myText = tr2.Find("ObjectInfoText").GetComponent<Text>();
        myText2 = tr2.Find("ObjectInfoText2").GetComponent<Text>();
        myText3 = tr2.Find("ObjectInfoText3").GetComponent<Text>();
        myText4 = tr2.Find("ObjectInfoText4").GetComponent<Text>();
        rectTransform = GetComponent<RectTransform>();
        myTextRect = myText.GetComponent<RectTransform>();
        myTextRect2 = myText2.GetComponent<RectTransform>();
        myTextRect3 = myText3.GetComponent<RectTransform>();
        myTextRect4 = myText4.GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        canvas = GetComponent<Canvas>();
        textCanvasGroup = tr2.Find("ObjectInfoText").GetComponent<CanvasGroup>();
        textCanvasGroup2 = tr2.Find("ObjectInfoText2").GetComponent<CanvasGroup>();
        textCanvasGroup3 = tr2.Find("ObjectInfoText3").GetComponent<CanvasGroup>();
        textCanvasGroup4 = tr2.Find("ObjectInfoText4").GetComponent<CanvasGroup>();
        backgroundGo = tr2.Find("Background").gameObject;
        backgroundRect = backgroundGo.GetComponent<RectTransform>();
        backgroundGo2 = tr2.Find("Background2").gameObject;
        backgroundRect2 = backgroundGo2.GetComponent<RectTransform>();
        backgroundGo3 = tr2.Find("Background3").gameObject;
        backgroundRect3 = backgroundGo3.GetComponent<RectTransform>();
        backgroundGo4 = tr2.Find("Background4").gameObject;
        backgroundRect4 = backgroundGo4.GetComponent<RectTransform>();
        myBackgroundRect = null;
        isActive = false;
        currentlyOnPlayer = 1;
        // Starting at alpha 0 lets UpdateStuff fade the label in from nothing. The third and
        // fourth text lines carry no fade of their own and follow this parent group.
        canvasGroup.alpha = 0f;
        textCanvasGroup.alpha = 0f;
        textCanvasGroup2.alpha = 0f;
        otherAgent = null;
        objectReal = null;
        previousRel = relStatus.Neutral;
        previousInnocence = false;
        rectTransform.localScale = new Vector3(0.0072f, 0.0072f, 0.0072f);
        curPosY = -0.14f;
        curScale = 0.72f;
        StartCoroutine(CheckDistance());
        // The player markers come from nameDB's Interface category. They are stored in static
        // fields, so the lookup happens once for all labels.
        if (!gotPlayerText)
        {
            playerText = gc.nameDB.GetName("PlayerMarker", "Interface");
            player1Text = gc.nameDB.GetName("PlayerMarker1", "Interface");
            player2Text = gc.nameDB.GetName("PlayerMarker2", "Interface");
            player3Text = gc.nameDB.GetName("PlayerMarker3", "Interface");
            player4Text = gc.nameDB.GetName("PlayerMarker4", "Interface");
            gotPlayerText = true;
        }
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// When changeFont is on, applies the game font to every child Text, including inactive ones.
    /// It then gives this canvas its own sorting order of -3 and registers the label in
    /// objectInfoListAll, which OnDestroy undoes.
    /// </summary>
    private void Start()
    {
        if (gc.changeFont)
        {
            Text[] componentsInChildren = tr.GetComponentsInChildren<Text>(true);
            foreach (Text t in componentsInChildren)
            {
                gc.SetFont(t);
            }
        }
        canvas.overrideSorting = true;
        canvas.sortingOrder = -3;
        gc.objectInfoListAll.Add(this);
    }

    /// <summary>
    /// Every 0.1 seconds while isActive holds, turns it off once the followed object is no longer
    /// on camera. The loop condition is tested before the first wait, so the coroutine ends at once
    /// if isActive is already false.
    /// </summary>
    private IEnumerator CheckDistance()
    {
        while (isActive)
        {
            yield return new WaitForSeconds(0.1f);
            if (!playfieldObject.onCamera)
            {
                isActive = false;
            }
        }
    }

    /// <summary>
    /// Zeroes the faded alphas and puts the vertical offset back at its start value, so the label
    /// is hidden and in its starting pose before it is recycled.
    /// </summary>
    public void SetupForDestroy()
    {
        canvasGroup.alpha = 0f;
        textCanvasGroup.alpha = 0f;
        textCanvasGroup2.alpha = 0f;
        curScale = curScale;
        curPosY = -0.14f;
    }

    /// <summary>
    /// Frees this player's slot in the followed object's objectInfo array and clears
    /// showingObjectInfo once all four slots are empty. Any exception in that step is ignored, so
    /// removal from objectInfoList and the Recycle call still run.
    /// </summary>
    public void DestroyMe()
    {
        try
        {
            // isPlayer counts from 1, so player 2's label clears index 1.
            playfieldObject.objectInfo[myAgent.isPlayer - 1] = null;
            if (playfieldObject.objectInfo[0] == null && playfieldObject.objectInfo[1] == null && playfieldObject.objectInfo[2] == null
                && playfieldObject.objectInfo[3] == null)
            {
                playfieldObject.showingObjectInfo = false;
            }
        }
        catch
        {
        }
        gc.objectInfoList.Remove(this);
        gameObject.Recycle();
    }

    /// <summary>
    /// Leaves objectInfoListAll only when the GameObject is really destroyed. DestroyMe removes the
    /// label from objectInfoList instead.
    /// </summary>
    private void OnDestroy()
    {
        gc.objectInfoListAll.Remove(this);
    }

    private void LateUpdate()
    {
        if (!fakeActive)
        {
            return;
        }
        // UpdateStuff runs first so the fade, scale and offset are current before they are applied
        // below.
        UpdateStuff();
        bool flag = false;
        bool flag2 = false;
        bool flag3 = false;
        bool flag4 = false;
        if (otherAgent != null)
        {
            // A player agent always shows two lines on background 2: its marker, or its unique ID
            // in multiplayer, and then its real name in parentheses.
            if (otherAgent.isPlayer != 0)
            {
                myText.color = Color.white;
                myText2.color = Color.white;
                myBackgroundRect = backgroundRect2;
                if (backgroundGo.activeSelf)
                {
                    backgroundGo.SetActive(false);
                }
                if (!backgroundGo2.activeSelf)
                {
                    backgroundGo2.SetActive(true);
                }
                if (backgroundGo3.activeSelf)
                {
                    backgroundGo3.SetActive(false);
                }
                if (backgroundGo4.activeSelf)
                {
                    backgroundGo4.SetActive(false);
                }
                flag2 = true;
                if (!gc.multiplayerMode)
                {
                    // A single player without coop or four-player mode gets the generic marker.
                    // Otherwise the numbered marker for isPlayer 1 to 4 is used.
                    if (!gc.coopMode && !gc.fourPlayerMode)
                    {
                        myText.text = playerText;
                    }
                    else if (otherAgent.isPlayer == 1)
                    {
                        myText.text = player1Text;
                    }
                    else if (otherAgent.isPlayer == 2)
                    {
                        myText.text = player2Text;
                    }
                    else if (otherAgent.isPlayer == 3)
                    {
                        myText.text = player3Text;
                    }
                    else if (otherAgent.isPlayer == 4)
                    {
                        myText.text = player4Text;
                    }
                }
                else
                {
                    myText.text = otherAgent.playerUniqueID;
                }
                myText2.text = "(" + otherAgent.agentRealName + ")";
            }
            else
            {
                // A non-player shows its real name, in yellow (255, 225, 0) when ownerID is above
                // 0, and then stacks relationship, status effect and guilt lines under it.
                myText.text = otherAgent.agentRealName;
                if (otherAgent.ownerID > 0)
                {
                    myText.color = new Color32(byte.MaxValue, 225, 0, byte.MaxValue);
                }
                else
                {
                    myText.color = Color.white;
                }
                // Reads the relationship code the other agent's relationships hold for myAgent.
                // Innocence is only looked up when myAgent is an enforcer and otherwise stays
                // false.
                relStatus relCode = otherAgent.relationships.GetRelCode(myAgent);
                bool isInnocent = false;
                if (myAgent.enforcer)
                {
                    isInnocent = otherAgent.statusEffects.IsInnocent(myAgent);
                }
                myText2.text = string.Empty;
                myText3.text = string.Empty;
                myText4.text = string.Empty;
                if (relCode == relStatus.Hostile)
                {
                    myText2.color = Color.red;
                    myText2.text = "(" + InvInterface.hatefulName + ")";
                    myBackgroundRect = backgroundRect2;
                    flag = false;
                    flag2 = true;
                    flag3 = false;
                    flag4 = false;
                }
                else if (relCode == relStatus.Annoyed)
                {
                    myText2.color = new Color32(byte.MaxValue, 155, 0, byte.MaxValue);
                    myText2.text = "(" + InvInterface.annoyedName + ")";
                    myBackgroundRect = backgroundRect2;
                    flag = false;
                    flag2 = true;
                    flag3 = false;
                    flag4 = false;
                }
                else if (relCode == relStatus.Friendly)
                {
                    myText2.color = Color.cyan;
                    myText2.text = "(" + InvInterface.friendlyName + ")";
                    myBackgroundRect = backgroundRect2;
                    flag = false;
                    flag2 = true;
                    flag3 = false;
                    flag4 = false;
                }
                else if (relCode == relStatus.Loyal)
                {
                    myText2.color = Color.cyan;
                    myText2.text = "(" + InvInterface.loyalName + ")";
                    myBackgroundRect = backgroundRect2;
                    flag = false;
                    flag2 = true;
                    flag3 = false;
                    flag4 = false;
                }
                else if (relCode == relStatus.Aligned)
                {
                    myText2.color = Color.green;
                    myText2.text = "(" + InvInterface.alignedName + ")";
                    myBackgroundRect = backgroundRect2;
                    flag = false;
                    flag2 = true;
                    flag3 = false;
                    flag4 = false;
                }
                else if (relCode == relStatus.Submissive)
                {
                    myText2.color = Color.green;
                    myText2.text = "(" + InvInterface.submissiveName + ")";
                    myBackgroundRect = backgroundRect2;
                    flag = false;
                    flag2 = true;
                    flag3 = false;
                    flag4 = false;
                }
                else
                {
                    myText2.text = "";
                    myBackgroundRect = backgroundRect;
                    flag = true;
                    flag2 = false;
                    flag3 = false;
                    flag4 = false;
                }
                if (otherAgent.statusEffects.StatusEffectList.Count > 0)
                {
                    if (flag2)
                    {
                        myText3.color = Color.magenta;
                        if (otherAgent.statusEffects.StatusEffectList.Count > 1)
                        {
                            myText3.text = "(" + gc.nameDB.GetName(otherAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + "...)";
                        }
                        else
                        {
                            myText3.text = "(" + gc.nameDB.GetName(otherAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + ")";
                        }
                        myBackgroundRect = backgroundRect3;
                        flag = false;
                        flag2 = false;
                        flag3 = true;
                        flag4 = false;
                    }
                    else
                    {
                        myText2.color = Color.magenta;
                        if (otherAgent.statusEffects.StatusEffectList.Count > 1)
                        {
                            myText2.text = "(" + gc.nameDB.GetName(otherAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + "...)";
                        }
                        else
                        {
                            myText2.text = "(" + gc.nameDB.GetName(otherAgent.statusEffects.StatusEffectList[0].statusEffectName, "StatusEffect") + ")";
                        }
                        myBackgroundRect = backgroundRect2;
                        flag = false;
                        flag2 = true;
                        flag3 = false;
                        flag4 = false;
                    }
                }
                if (myAgent.enforcer && !isInnocent)
                {
                    if (flag3)
                    {
                        myText4.color = new Color32(byte.MaxValue, 155, 0, byte.MaxValue);
                        myText4.text = "(" + InvInterface.guiltyName + ")";
                        myBackgroundRect = backgroundRect4;
                        flag = false;
                        flag2 = false;
                        flag3 = false;
                        flag4 = true;
                    }
                    else if (flag2)
                    {
                        myText3.color = new Color32(byte.MaxValue, 155, 0, byte.MaxValue);
                        myText3.text = "(" + InvInterface.guiltyName + ")";
                        myBackgroundRect = backgroundRect3;
                        flag = false;
                        flag2 = false;
                        flag3 = true;
                        flag4 = false;
                    }
                    else
                    {
                        myText2.color = new Color32(byte.MaxValue, 155, 0, byte.MaxValue);
                        myText2.text = "(" + InvInterface.guiltyName + ")";
                        myBackgroundRect = backgroundRect2;
                        flag = false;
                        flag2 = true;
                        flag3 = false;
                        flag4 = false;
                    }
                }
                // Backgrounds are toggled only when their state must change, which leaves exactly
                // the one matching the lowest line active.
                if (backgroundGo.activeSelf && !flag)
                {
                    backgroundGo.SetActive(false);
                }
                else if (!backgroundGo.activeSelf && flag)
                {
                    backgroundGo.SetActive(true);
                }
                if (backgroundGo2.activeSelf && !flag2)
                {
                    backgroundGo2.SetActive(false);
                }
                else if (!backgroundGo2.activeSelf && flag2)
                {
                    backgroundGo2.SetActive(true);
                }
                if (backgroundGo3.activeSelf && !flag3)
                {
                    backgroundGo3.SetActive(false);
                }
                else if (!backgroundGo3.activeSelf && flag3)
                {
                    backgroundGo3.SetActive(true);
                }
                if (backgroundGo4.activeSelf && !flag4)
                {
                    backgroundGo4.SetActive(false);
                }
                else if (!backgroundGo4.activeSelf && flag4)
                {
                    backgroundGo4.SetActive(true);
                }
            }
        }
        else if (objectReal != null)
        {
            // Plain objects only refresh the name line. All flags stay false and the backgrounds
            // are left as they were.
            myText.text = objectReal.objectRealRealName;
        }
        // Follows the sprite horizontally and sits 0.72 units below the object's origin plus
        // curPosY, at z -8. At the start of a fade-in, with curPosY at -0.14, that is 0.86 units
        // below.
        tr.position = new Vector3(playfieldObject.objectSprite.tr.position.x, playfieldObject.tr.position.y - 0.72f + curPosY, -8f);
        if (tr.localScale.x != curScale)
        {
            tr.localScale = new Vector3(curScale, curScale, curScale);
        }
        float x = myTextRect.rect.width;
        float x2 = x;
        float x3 = myTextRect2.rect.width;
        float x4 = myTextRect3.rect.width;
        float x5 = myTextRect4.rect.width;
        if (x3 > x2 && (flag2 || flag3 || flag4))
        {
            x = x3;
        }
        if (x4 > x2 && x4 > x3 && (flag3 || flag4))
        {
            x = x4;
        }
        if (x5 > x2 && x5 > x3 && x5 > x4 && flag4)
        {
            x = x5;
        }
        // The width is half the chosen text width plus 30, so a 200-wide line gives 130. The
        // height is kept as it is.
        myBackgroundRect.sizeDelta = new Vector2(x * 0.5f + 30f, myBackgroundRect.sizeDelta.y);
        // A dead agent that will not resurrect, an invisible one, or a destroyed object starts the
        // fade-out from the next UpdateStuff call.
        if (otherAgent != null)
        {
            if ((otherAgent.dead && !otherAgent.resurrect) || otherAgent.invisible || otherAgent.rogueVisionInvisible)
            {
                isActive = false;
            }
        }
        if (objectReal != null && objectReal.destroyed)
        {
            isActive = false;
        }
    }

    /// <summary>
    /// Animates alpha, scale and offset at rates given per 60 fps frame. Scaled deltaTime is
    /// multiplied by 60 and divided by timeScale, so the speed follows real time rather than game
    /// speed. Nothing moves while timeScale is 0. For example, fade-in adds 0.25 alpha per frame
    /// and takes 4 frames, while fade-out removes 0.15 per frame and takes about 7.
    /// </summary>
    public void UpdateStuff()
    {
        float num = 0.04f;
        float num2 = 1f;
        // In four-player split screen the label grows or shrinks by 0.03 per frame instead of 0.04
        // and ends at scale 0.8 instead of 1.
        if (gc.fourPlayerMode && gc.splitScreen)
        {
            num = 0.03f;
            num2 = 0.8f;
        }
        // Fading out ends in SetupForDestroy and DestroyMe once alpha reaches 0. A label that is
        // inactive with alpha already 0, as right after OnEnable, is recycled in that same call.
        if (!isActive && Time.timeScale > 0f)
        {
            if (canvasGroup.alpha > 0f)
            {
                canvasGroup.alpha -= 0.15f * Time.deltaTime * 60f * (1f / Time.timeScale);
                textCanvasGroup.alpha -= 0.15f * Time.deltaTime * 60f * (1f / Time.timeScale);
                textCanvasGroup2.alpha -= 0.15f * Time.deltaTime * 60f * (1f / Time.timeScale);
                curScale -= num * Time.deltaTime * 60f * (1f / Time.timeScale);
                curPosY -= 0.02f * Time.deltaTime * 60f * (1f / Time.timeScale);
            }
            if (canvasGroup.alpha <= 0f)
            {
                SetupForDestroy();
                DestroyMe();
            }
        }
        else if (Time.timeScale > 0f)
        {
            if (canvasGroup.alpha < 1f)
            {
                canvasGroup.alpha += 0.25f * Time.deltaTime * 60f * (1f / Time.timeScale);
                textCanvasGroup.alpha += 0.25f * Time.deltaTime * 60f * (1f / Time.timeScale);
                textCanvasGroup2.alpha += 0.25f * Time.deltaTime * 60f * (1f / Time.timeScale);
                curScale += num * Time.deltaTime * 60f * (1f / Time.timeScale);
                curPosY += 0.02f * Time.deltaTime * 60f * (1f / Time.timeScale);
            }
            // Snapping at full alpha removes the overshoot from the last step. For example, after
            // 4 fade-in frames the scale has grown from 0.72 to 0.88 and jumps to 1, and curPosY
            // jumps from -0.06 to 0.
            if (canvasGroup.alpha >= 1f)
            {
                canvasGroup.alpha = 1f;
                textCanvasGroup.alpha = 1f;
                textCanvasGroup2.alpha = 1f;
                curScale = num2;
                curPosY = 0f;
            }
        }
    }
}
