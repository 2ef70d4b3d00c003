/*
 * Shows the equipped weapon's icon and count in the HUD, polling the agent's InvDatabase every
 * frame. The agent is found through a NonClickableGUI parent. The icon is child 0 and the count
 * text is child 1, so both must keep that order. The count is hidden for Fist and for items that
 * are not weapons. When the count is at or below lowCountThreshold, the text turns red and larger,
 * and it flashes when the count drops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeaponSlot : MonoBehaviour
{
    private GameController gc;

    public InvItem item;

    private Agent agent;
    public InvDatabase database;
    public InvInterface invInterface;
    private Image itemImage;
    private Text countText;

    /// <summary>
    /// Count from the last frame, used to detect changes and drops.
    /// </summary>
    private int previousCount;

    void Awake()
    {
        itemImage = gameObject.transform.GetChild(0).GetComponent<Image>();
        countText = gameObject.transform.GetChild(1).GetComponent<Text>();
    }

    void Start()
    {
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;
        database = agent.GetComponent<InvDatabase>();
        invInterface = agent.mainGUI.invInterface;
    }

    public IEnumerator itemCountFlash()
    {
        countText.color = Color.white;
        // Shows white for two frames, then returns to red.
        yield return null; yield return null;
        countText.color = Color.red;
    }

    void Update()
    {
        if (database.equippedWeapon != null)
        {
            this.item = database.equippedWeapon;
            this.itemImage.enabled = true;
            this.itemImage.sprite = this.item.itemIcon;

            if (this.item.itemType == "WeaponProjectile" || this.item.itemType == "WeaponThrown" || this.item.itemType == "WeaponMelee")
            {
                if (this.item.invItemName != "Fist")
                {
                    // The text is rewritten only when the count changed or the text was hidden.
                    if (this.item.invItemCount != this.previousCount || this.countText.enabled == false)
                    {
                        this.countText.text = this.item.invItemCount.ToString();
                    }
                    this.countText.enabled = true;

                    if (this.item.lowCountThreshold >= this.item.invItemCount)
                    {
                        this.countText.color = Color.red;
                        this.countText.rectTransform.localScale = new Vector3(.2f, .2f, 1f);

                        // Flashes only when the count fell since the last frame, not every frame
                        // it stays low.
                        if (this.item.invItemCount < this.previousCount)
                        {
                            StartCoroutine(this.itemCountFlash());
                        }
                    }
                    else
                    {
                        this.countText.color = Color.white;
                        this.countText.rectTransform.localScale = new Vector3(.15f, .15f, 1f);
                    }
                }
                else
                {
                    this.countText.enabled = false;
                }
            }
            else
            {
                this.countText.enabled = false;
            }

            this.previousCount = this.item.invItemCount;
        }
        else
        {
            this.item = null;
            this.itemImage.enabled = false;
            this.countText.enabled = false;
        }
    }
}
