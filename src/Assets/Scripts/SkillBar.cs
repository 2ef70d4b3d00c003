/*
 * Drives one agent's skill-point bar: a dynamic fill whose x scale shows progress between two
 * level thresholds, a text line and level number, a white flash on change, and a queue of floating
 * "+N"/"-N" messages. Setup is manual: Awake caches the controller and resources, RealAwake (which
 * needs gr) finds child objects and links the agent, then RealStart or RealStartB sets the initial
 * fill. StartChange arms skillBarChanging, which FixedUpdate or UpdateSkillBar then eases toward
 * the target through UpdateStuff. Entries added by StartAnim stay queued until SkillBarDynamicText
 * reports each animation's end through TextAnimationEnded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class SkillBar : MonoBehaviour
{
    GameController gc;
    public GameResources gr;
    public Agent agent;
    public GameObject face;
    public Text skillText;
    public Text skillBarDynamicText;
    public Text skillBarLevelNum;

    /// <summary>
    /// Set by StartChange and cleared by SkillBarChange once the fill is within 0.001 of its
    /// target.
    /// </summary>
    public bool skillBarChanging;
    public bool skillBar2Changing;

    //Pretty Sprites
    public Image skillBarStaticImage;
    public GameObject skillBarDynamic;
    public Image skillBarDynamicImage;
    private Color skillBarStaticColor;
    private Color skillBarDynamicColor;
    public GameObject skillBarDynamic2;
    public Image skillBarDynamic2Image;

    /// <summary>
    /// Parallel queues: index 0 is the message currently animating, so both lists must be added to
    /// and removed from together.
    /// </summary>
    public List<string> DynamicTextQueue = new List<string>();
    public List<Color32> ColorQueue = new List<Color32>();

    public Transform dTr;
    public Transform dTr2;

    public float skillBar2ChangeTime;

    public Sprite skillBarYellowSprite;
    public Sprite skillBarOrangeSprite;
    public Sprite skillBarRedSprite;

    //Dynamic Text
    public Animator animator;
    public GameObject dynamicTextHolder;

    /// <summary>
    /// While true, UpdateStuff skips easing so the level-up flash plays on an unchanged bar.
    /// </summary>
    public bool noChanges;


    void Awake()
    {
        gc = GameController.gameController;
        // gr must be set here before RealAwake, which reads sprites from gr.gui.
        gr = gc.gameResources;
    }

    public void RealAwake()
    {
        gc = GameController.gameController;

        //Sprites
        skillBarStaticImage = transform.Find("SkillBarStatic").GetComponent<Image>();
        skillBarStaticColor = skillBarStaticImage.color;
        skillBarDynamic = transform.Find("SkillBarDynamic").gameObject;
        skillBarDynamicImage = transform.Find("SkillBarDynamic").GetComponent<Image>();
        skillBarDynamicColor = skillBarDynamicImage.color;
        dTr = skillBarDynamic.transform;

        skillText = transform.Find("SkillBarText").GetComponent<Text>();

        skillBarLevelNum = transform.parent.transform.Find("SkillBarLevelNum").GetComponent<Text>();

        //DYNAMIC TEXT

        skillBarDynamicText = transform.Find("SkillBarDynamicTextHolder").transform.Find("SkillBarDynamicText").transform.Find("Text").GetComponent<Text>();

        // agent and the fields below come from the hierarchy, so RealAwake must run before any
        // other method that reads agent or the child references.
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;

        //Face
        face = transform.GetChild(0).gameObject;

        //Link the agent and SkillBar
        agent.skillBar = this;

        //Let's find the sprites we will be referencing
        skillBarYellowSprite = gr.gui[50];
        skillBarOrangeSprite = gr.gui[1];
        skillBarRedSprite = gr.gui[49];

        dynamicTextHolder = transform.Find("SkillBarDynamicTextHolder").gameObject;
        animator = dynamicTextHolder.transform.Find("SkillBarDynamicText").GetComponent<Animator>();

        // Players 2 and 4 mirror the floating text: right-aligned, with the text holder and its
        // parent moved to fixed local x values.
        if (agent.isPlayer == 2)
        {
            skillBarDynamicText.alignment = TextAnchor.UpperRight;
            Transform skillBar2Tr = skillBarDynamicText.transform.parent.transform.parent.transform;
            skillBar2Tr.localPosition = new Vector3(-202.1f, skillBar2Tr.localPosition.y, skillBar2Tr.localPosition.z);
            Transform skillBarDynamicTextHolderTr = skillBarDynamicText.transform.parent.transform;
            skillBarDynamicTextHolderTr.localPosition = new Vector3(245, skillBarDynamicTextHolderTr.localPosition.y, skillBarDynamicTextHolderTr.localPosition.z);
        }

        if (agent.isPlayer == 3)
        {
        }

        if (agent.isPlayer == 4)
        {
            skillBarDynamicText.alignment = TextAnchor.UpperRight;
            Transform skillBar4Tr = skillBarDynamicText.transform.parent.transform.parent.transform;
            skillBar4Tr.localPosition = new Vector3(-202.1f, skillBar4Tr.localPosition.y, skillBar4Tr.localPosition.z);
            Transform skillBarDynamicTextHolderTr = skillBarDynamicText.transform.parent.transform;
            skillBarDynamicTextHolderTr.localPosition = new Vector3(245, skillBarDynamicTextHolderTr.localPosition.y, skillBarDynamicTextHolderTr.localPosition.z);
        }

        // Four-player mode hides the bar, level number and skill text through their CanvasGroups;
        // each of these objects must have a CanvasGroup.
        if (gc.fourPlayerMode)
        {
            GetComponent<CanvasGroup>().alpha = 0;
            skillBarLevelNum.GetComponent<CanvasGroup>().alpha = 0;
            skillText.GetComponent<CanvasGroup>().alpha = 0;
        }
        else
        {
            GetComponent<CanvasGroup>().alpha = 1;
            skillBarLevelNum.GetComponent<CanvasGroup>().alpha = 1;
            skillText.GetComponent<CanvasGroup>().alpha = 1;
        }
    }

    public void RealAwakeB()
    {
        agent.skillBar = this;
    }

    void Start()
    {


    }

    /// <summary>
    /// Snaps the fill straight to its target with no easing.
    /// </summary>
    public void RealStart()
    {
        SetSkillBar();
        UpdateSkillText();
    }

    /// <summary>
    /// Like RealStart, then takes one easing step, which is a no-op in effect because the fill
    /// already matches its target.
    /// </summary>
    public void RealStartB()
    {
        SetSkillBar();
        UpdateSkillText();
        SkillBarChange();
    }

    /// <summary>
    /// The coroutine runs on the GameController, so it belongs to that object rather than this one.
    /// </summary>
    public void StartChange(bool newLevel)
    {

        if (newLevel)
        {
            noChanges = true;
        }
        skillBarChanging = true;
        gc.StartCoroutine(SkillBarFlash(newLevel));
    }

    /// <summary>
    /// Always flashes white for one frame; on a level-up it adds 15 more white/normal pairs (about
    /// 31 frames) before releasing noChanges.
    /// </summary>
    public IEnumerator SkillBarFlash(bool newLevel)
    {
        SetBarWhite();
        yield return null;
        SetBarNormal();
        if (newLevel)
        {
            for (int i = 0; i < 15; i++)
            {
                yield return null;
                SetBarWhite();
                yield return null;
                SetBarNormal();
            }
            noChanges = false;
        }
    }



    public void SetBarWhite()
    {
        // Sprites are cleared so the white colour shows as a solid fill.
        skillBarStaticImage.sprite = null;
        skillBarDynamicImage.sprite = null;
        skillBarStaticImage.color = Color.white;
        skillBarDynamicImage.color = Color.white;
    }

    public void SetBarNormal()
    {
        skillBarStaticImage.color = skillBarStaticColor;
        skillBarDynamicImage.color = skillBarDynamicColor;

        // Restores the static bar with the red sprite and the fill with the yellow one, whatever
        // sprites they had before the flash.
        skillBarStaticImage.sprite = skillBarRedSprite;
        skillBarDynamicImage.sprite = skillBarYellowSprite;
    }

    /// <summary>
    /// Shows points against the next level's threshold, e.g. 175 points at a threshold of 250 gives
    /// "&lt;label&gt;: 175/250"; the label comes from nameDB.
    /// </summary>
    public void UpdateSkillText()
    {
        int actualLvl = gc.sessionData.skillLevel[agent.isPlayer];
        int sp = gc.sessionData.skillPoints[agent.isPlayer];
        int split = agent.skillPoints.findLevelThreshold(actualLvl);
        skillText.text = (gc.nameDB.GetName("SkillPoints", "Interface") + ": " + sp + "/" + split);
        skillBarLevelNum.text = "" + actualLvl;
    }

    /// <summary>
    /// Builds "&lt;label&gt; +N" for zero or positive points and "&lt;label&gt; -N" for negative;
    /// only an empty queue starts playback at once, later entries wait for TextAnimationEnded.
    /// </summary>
    public void StartAnim(int myPoints, string pointsType, Color32 myColor)
    {
        string myText = gc.nameDB.GetName(pointsType, "Interface");
        if (myPoints >= 0)
        {
            myText += (" +" + myPoints);
        }
        else
        {
            myText += (" " + myPoints);
        }
        if (DynamicTextQueue.Count == 0)
        {
            DynamicTextQueue.Add(myText);
            ColorQueue.Add(myColor);
            skillBarDynamicText.text = myText;
            skillBarDynamicText.color = myColor;
            animator.enabled = true;
            // Players 1 and 3 play "SkillPoints"; players 2 and 4 play the mirrored
            // "SkillPoints2"; other values queue the text without animating.
            if (agent.isPlayer == 1 || agent.isPlayer == 3)
            {
                animator.Play("SkillPoints", -1, 0f);
            }
            else if (agent.isPlayer == 2 || agent.isPlayer == 4)
            {
                animator.Play("SkillPoints2", -1, 0f);
            }
        }
        else
        {
            DynamicTextQueue.Add(myText);
            ColorQueue.Add(myColor);
        }
    }

    /// <summary>
    /// Drops the finished head entry, then plays the next one or, if none remain, disables the
    /// animator and blanks the text.
    /// </summary>
    public void TextAnimationEnded()
    {

        if (DynamicTextQueue.Count > 0)
        {
            DynamicTextQueue.RemoveAt(0);
        }
        if (ColorQueue.Count > 0)
        {
            ColorQueue.RemoveAt(0);
        }
        if (DynamicTextQueue.Count > 0)
        {
            skillBarDynamicText.text = DynamicTextQueue[0];
            skillBarDynamicText.color = ColorQueue[0];
            if (agent.isPlayer == 1 || agent.isPlayer == 3)
            {
                animator.Play("SkillPoints", -1, 0f);
            }
            else if (agent.isPlayer == 2 || agent.isPlayer == 4)
            {
                animator.Play("SkillPoints2", -1, 0f);
            }
        }
        else
        {
            animator.enabled = false;
            skillBarDynamicText.text = "";
        }
    }

    /// <summary>
    /// Fill is progress within the current level: with a previous threshold of 100, a next
    /// threshold of 250 and 175 points, (175-100)/(250-100) = 0.5.
    /// </summary>
    public void SetSkillBar()
    {
        int actualLvl = gc.sessionData.skillLevel[agent.isPlayer];
        int sp = gc.sessionData.skillPoints[agent.isPlayer];
        int split = agent.skillPoints.findLevelThreshold(actualLvl);
        int split2 = agent.skillPoints.findLevelThreshold(actualLvl - 1);
        float percentX = (float)(sp - split2) / (float)(split - split2);
        dTr.localScale = new Vector3(percentX, dTr.localScale.y, dTr.localScale.z);
    }

    /// <summary>
    /// Same target as SetSkillBar, but each call moves 20% of the remaining gap, e.g. from 0 toward
    /// 0.5: 0.1, 0.18, 0.244 and so on.
    /// </summary>
    public void SkillBarChange()
    {
        int actualLvl = gc.sessionData.skillLevel[agent.isPlayer];
        int sp = gc.sessionData.skillPoints[agent.isPlayer];
        int split = agent.skillPoints.findLevelThreshold(actualLvl);
        int split2 = agent.skillPoints.findLevelThreshold(actualLvl - 1);
        float percentX = (float)(sp - split2) / (float)(split - split2);
        float newX = Mathf.Lerp(dTr.localScale.x, percentX * 1, .2f);
        dTr.localScale = new Vector3(newX, dTr.localScale.y, dTr.localScale.z);
        // Changing stops only once the scale is within ±0.001 of the target.
        if (dTr.localScale.x <= (percentX * 1) + 0.001f)
        {
            if (dTr.localScale.x >= (percentX * 1) - 0.001f)
            {
                skillBarChanging = false;
            }
        }
        // A negative result is clamped to an empty bar.
        if (dTr.localScale.x < 0)
        {
            dTr.localScale = new Vector3(0, dTr.localScale.y, dTr.localScale.z);
        }
    }

    /// <summary>
    /// Easing runs only when no level-up flash holds it, game events have begun, and a change is
    /// pending.
    /// </summary>
    public void UpdateStuff()
    {
        if (!noChanges)
        {
            if (gc.gameEventsStarted)
            {
                if (skillBarChanging)
                {
                    SkillBarChange();
                }
            }
        }
    }

    /// <summary>
    /// Active only at a time scale of 0.2 or less, where FixedUpdate runs rarely; an outside caller
    /// then drives easing each time it calls this.
    /// </summary>
    public void UpdateSkillBar()
    {
        if (Time.timeScale <= 0.2f)
        {
            UpdateStuff();
        }

    }

    /// <summary>
    /// Above a time scale of 0.2 easing follows the fixed timestep, so each time scale is handled
    /// by exactly one path.
    /// </summary>
    void FixedUpdate()
    {
        if (Time.timeScale > 0.2f)
        {
            UpdateStuff();
        }


    }


}
