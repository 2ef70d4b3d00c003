/*
 * Shows a carousel of up to nine weapon icons above an agent. Each image takes an index from its
 * GameObject name and a slot position, curPos, that SelectUp and SelectDown shift and wrap. Each
 * update call lerps its x toward curPos × 80 and fades it out with distance from the centre. Image
 * 0 alone moves the shared parent above the agent, runs the display timer and fades the whole
 * group, and when that group reaches zero alpha it deactivates every entry in
 * gc.weaponSelectImageList. Opening the carousel can slow gc.mainTimeScale; SpeedUpTime restores
 * it.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeaponSelectImage : MonoBehaviour, IComparable<WeaponSelectImage>
{
    public GameController gc;
    public Transform tr;
    public GameObject go;

    public Agent agent;
    public Image image;
    public Text myText;
    public InvItem item;

    public Transform parentTr;

    public CanvasGroup canvasGroup;
    public CanvasGroup parentCanvasGroup;
    public GameObject worldSpaceGUIP;

    public float offsetX;

    /// <summary>
    /// Slot offset from the centre slot. SelectUp and SelectDown wrap it between -4 and 4, and
    /// GetCorrectXPos turns it into an x position.
    /// </summary>
    public int curPos;

    /// <summary>
    /// Shared by all instances and incremented once per RealStart.
    /// </summary>
    public static int weaponSelectNumTotal;
    public int weaponSelectNum;

    public bool isActive;
    /// <summary>
    /// Counted down only by image 0; when it runs out the carousel closes.
    /// </summary>
    public float timeLeft;
    public float defaultTime;
    /// <summary>
    /// Grows by Time.timeScale on each update call. Once past 2, an image that is inactive in a
    /// hidden group skips its updates.
    /// </summary>
    public float timeActive;

    void Start()
    {
        this.gc = GameController.gameController;

        StartCoroutine(YieldUntilMultStart());
    }

    /// <summary>
    /// Update calls return early until realStarted is set, so nothing runs before
    /// gc.gameEventsStarted.
    /// </summary>
    IEnumerator YieldUntilMultStart()
    {
        while (gc.gameEventsStarted == false)
            yield return null;

        RealStart();
    }

    bool realStarted;

    public void RealStart()
    {
        realStarted = true;
        this.tr = this.transform;
        this.go = this.gameObject;

        this.image = GetComponent<Image>();
        gc.weaponSelectImageList.Add(this);
        this.myText = GetComponentInChildren<Text>();

        this.canvasGroup = GetComponent<CanvasGroup>();

        // Relies on the hierarchy: the parent has a CanvasGroup, which starts hidden, and
        // worldSpaceGUIP is three levels up.
        parentTr = tr.parent.transform;
        parentCanvasGroup = parentTr.GetComponent<CanvasGroup>();
        parentCanvasGroup.alpha = 0;

        worldSpaceGUIP = tr.parent.transform.parent.transform.parent.gameObject;

        if (this.name == "WeaponSelectImage1")
            weaponSelectNum = 0;
        if (this.name == "WeaponSelectImage2")
            weaponSelectNum = 1;
        if (this.name == "WeaponSelectImage3")
            weaponSelectNum = 2;
        if (this.name == "WeaponSelectImage4")
            weaponSelectNum = 3;
        if (this.name == "WeaponSelectImage5")
            weaponSelectNum = 4;
        if (this.name == "WeaponSelectImage6")
            weaponSelectNum = 5;
        if (this.name == "WeaponSelectImage7")
            weaponSelectNum = 6;
        if (this.name == "WeaponSelectImage8")
            weaponSelectNum = 7;
        if (this.name == "WeaponSelectImage9")
            weaponSelectNum = 8;

        // Example: WeaponSelectImage4 gets index 3 and curPos 0, the centre slot at x 0.
        // WeaponSelectImage1 starts at curPos -3.
        this.curPos = this.weaponSelectNum - 3;

        WeaponSelectImage.weaponSelectNumTotal++;
    }

    /// <summary>
    /// Orders images by curPos, so sorting a list of them gives left-to-right slot order.
    /// </summary>
    public int CompareTo(WeaponSelectImage myWSL)
    {
        if (this.curPos > myWSL.curPos)
            return 1;
        else if (this.curPos < myWSL.curPos)
            return -1;
        else
            return 0;
    }

    public void SwitchImage()
    {
        this.image.sprite = this.item.itemIcon;
    }

    public void SelectUp()
    {
        // Without slow motion, the timer is 0.8; when menus slow time to 0.2, it is 0.16.
        if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode || gc.sessionDataBig.slowMotionMenus == false)
        {
            defaultTime = .8f;
        }
        else
        {
            defaultTime = .16f;
        }
        this.timeLeft = defaultTime;
        this.SlowTime();
        this.isActive = true;
        // Wrapping jumps the image straight to the far side instead of letting the lerp slide it
        // across every slot. Example: curPos 4 becomes -4 at x -320.
        if (this.curPos == 4)
        {
            this.curPos = -4;

            tr.localPosition = new Vector3(GetCorrectXPos(), 1.48f, 0);
        }
        else
        {
            this.curPos++;
        }
    }

    public void SelectDown()
    {
        if (gc.coopMode || gc.fourPlayerMode || gc.multiplayerMode || gc.sessionDataBig.slowMotionMenus == false)
        {
            defaultTime = .8f;
        }
        else
        {
            defaultTime = .16f;
        }
        this.timeLeft = defaultTime;
        this.SlowTime();
        this.isActive = true;
        // Mirror of SelectUp: -4 wraps to 4 at x 320.
        if (this.curPos == -4)
        {
            this.curPos = 4;

            tr.localPosition = new Vector3(GetCorrectXPos(), 1.48f, 0);
        }
        else
        {
            this.curPos--;
        }
    }

    public void SlowTime()
    {
        // Slows time only in single player with slowMotionMenus enabled.
        if (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode && gc.sessionDataBig.slowMotionMenus == true)
        {
            gc.mainTimeScale = .2f;
        }
    }

    public void SpeedUpTime()
    {
        // Restores the player's chosen time scale only when the agent's GUI allows it.
        if(this.agent.mainGUI.CanSpeedUpSpecialCase())
        {
            gc.mainTimeScale = gc.selectedTimeScale;
        }
    }

    public float GetCorrectXPos()
    {
        // Example: curPos -2 gives x -160.
        return this.curPos * 80;
    }

    public void LateUpdateWeaponSelectImage()
    {
        if (gc.gameEventsStarted == false || realStarted == false || gc.loadComplete == false)
        {
            return;
        }

        // Only image 0 positions the shared parent. The y offset is 1.48 plus (scale.x / 1.6 -
        // 0.625), so an agent at scale 1 gets exactly 1.48.
        if (this.weaponSelectNum == 0)
        {
            parentTr.position = new Vector3(agent.tr.position.x, agent.tr.position.y + 1.48f + ((agent.agentSpriteTransform.localScale.x / 1.6f) - .625f), agent.tr.position.z);
        }
    }

    public void UpdateWeaponSelectImage()
    {
        if (gc.gameEventsStarted == false || realStarted == false)
        {
            return;
        }

        // Skips work while the group is hidden, this image is inactive and timeActive has passed
        // 2.
        if (parentCanvasGroup.alpha == 0 && isActive == false && timeActive > 2)
        {
            return;
        }

        if (Time.timeScale != 0 && gc.gameEventsStarted == true && realStarted == true)
        {
            // Dividing deltaTime by timeScale keeps the slide speed the same during slow motion.
            // At 60 fps and scale 1, the lerp factor is about 0.2 per call.
            this.offsetX = Mathf.Lerp(tr.localPosition.x, this.GetCorrectXPos(), 0.2f * (Time.deltaTime * 1f / Time.timeScale) * 60f);

            Vector3 tempVec = Vector3.zero;
            tempVec = new Vector3(offsetX, .8f, agent.tr.position.z);
            tr.localPosition = tempVec;


            // Alpha reaches 0 at |x| = 1 / xDiv. Example: with one weapon, that is about 67 units,
            // already past the first slot at 80; with six or more, it is about 267 units, between
            // slots 3 and 4.
            float xDiv = 0;

            if (agent.inventory.weaponList.Count == 1)
            {
                xDiv = .015f;
            }
            else if (agent.inventory.weaponList.Count < 4)
            {
                xDiv = .007f;
            }
            else if (agent.inventory.weaponList.Count >= 4 && agent.inventory.weaponList.Count <= 5)
            {
                xDiv = .0045f;
            }
            else
            {
                xDiv = .00375f;
            }

            this.canvasGroup.alpha = 1 - Mathf.Abs(tr.localPosition.x * xDiv);

            if (this.isActive == true && this.item != null)
            {
                // Example for a recharging item with rechargeAmount 3: a count of 3 shows a red
                // "2", a count of 2 shows a red "1", and a count of 1 shows nothing.
                if (this.item.noCountText == true)
                {
                    this.myText.text = string.Empty;
                }
                else if (this.item.rechargeAmount > 0)
                {
                    if (this.item.invItemCount == this.item.rechargeAmount)
                    {
                        this.myText.text = string.Empty + (this.item.rechargeAmount - 1).ToString();
                        this.myText.color = Color.red;
                    }
                    else
                    {
                        if (this.item.invItemCount != 1)
                        {
                            this.myText.text = (this.item.invItemCount - 1).ToString();
                            this.myText.color = Color.red;
                        }
                        else
                        {
                            this.myText.text = string.Empty;
                        }
                    }
                }
                else
                {
                    this.myText.text = this.item.invItemCount.ToString();
                    this.myText.color = Color.white;
                }
            }

            // The other images only follow the parent group's alpha and isActive that image 0
            // manages here.
            if(this.weaponSelectNum == 0)
            {
                if(this.timeLeft > 0)
                {
                    this.timeLeft -= Time.deltaTime;

                    // A dead agent ends the timer at once, which closes the carousel.
                    if(this.agent.dead == true)
                    {
                        this.timeLeft = 0;
                    }

                    if (this.timeLeft <= 0)
                    {
                        if(this.isActive == true)
                        {
                            this.isActive = false;
                            this.SpeedUpTime();
                        }
                    }
                }
                
                // Fading at 0.15 per call takes 7 calls from full. At zero alpha, every image in
                // gc.weaponSelectImageList is set inactive, not just this agent's.
                if (this.isActive == false)
                {
                    if (parentCanvasGroup.alpha > 0)
                    {
                        parentCanvasGroup.alpha -= .15f;
                    }
                    if (parentCanvasGroup.alpha <= 0)
                    {
                        parentCanvasGroup.alpha = 0;
                        for (int i = 0; i < gc.weaponSelectImageList.Count; i++)
                        {
                            gc.weaponSelectImageList[i].isActive = false;
                        }
                    }
                }
                else
                {
                    // Fading in at 0.25 per call takes 4 calls; the value is clamped at 1.
                    if (parentCanvasGroup.alpha < 1)
                    {
                        parentCanvasGroup.alpha += .25f;
                    }
                    if (parentCanvasGroup.alpha > 1)
                    {
                        parentCanvasGroup.alpha = 1;
                    }
                }
            }

            timeActive += Time.timeScale;
        }
    }
}
