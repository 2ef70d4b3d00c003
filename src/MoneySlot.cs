/*
 * Shows an agent's money count as text in an inventory slot and rewrites the label only when the
 * count changes. RealStart or RealStartB has to bind the agent's InvDatabase and inventory
 * interface before LateUpdateMoneySlot can refresh the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneySlot : MonoBehaviour
{
    private GameController gc;
    public GameObject go;
    public InvItem item;
    public Agent agent;
    public InvDatabase database;
    public InvInterface invInterface;
    private Image itemImage;
    private Text moneyText;
    public int previousMoneyCount;

    void Awake()
    {
        gc = GameController.gameController;

        go = this.gameObject; // Alias

        // The first child holds the icon and the second holds the count text, so the child order
        // has to stay that way.
        itemImage = base.gameObject.transform.GetChild(0).GetComponent<Image>();
        moneyText = base.gameObject.transform.GetChild(1).GetComponent<Text>();

        // Any count other than 99999 differs from this value, so the first refresh always writes
        // the text.
        previousMoneyCount = 99999;
    }

    void Start()
    {

    }

    public void RealStart()
    {
        // Inside a ScrollingMenu the agent comes from the MainGUI parent, otherwise from a
        // NonClickableGUI parent. If that lookup throws, the agent keeps its current value.
        if (transform.parent.GetComponent<ScrollingMenu>() != null)
        {
            agent = GetComponentInParent<MainGUI>().agent;
        }
        else
        {
            try
            {
                this.agent = GetComponentInParent<NonClickableGUI>().agent;
            }
            catch
            {

            }
        }

        database = agent.GetComponent<InvDatabase>();
        invInterface = agent.mainGUI.invInterface;
    }

    public void RealStartB()
    {
        // Meant for slots whose agent is assigned directly. A failure is logged instead of thrown.
        try
        {
            database = agent.GetComponent<InvDatabase>();
            invInterface = agent.mainGUI.invInterface;
        }
        catch
        {
            Debug.LogError("Couldn't Get MoneySlot");
        }
    }

    public void LateUpdateMoneySlot()
    {
        if (!gc.gameEventsStarted) { return; }

        // With no money item the icon is hidden and the label shows 0. Comparing against
        // previousMoneyCount avoids rewriting the text every frame.
        if (database.money != null)
        {
            if (database.money.invItemCount != previousMoneyCount)
            {
                moneyText.text = database.money.invItemCount.ToString();
                previousMoneyCount = database.money.invItemCount;
            }
        }
        else
        {
            if (itemImage.enabled)
            {
                itemImage.enabled = false;
            }

            if (previousMoneyCount != 0)
            {
                moneyText.text = 0.ToString();
                previousMoneyCount = 0;
            }
        }
    }
}
