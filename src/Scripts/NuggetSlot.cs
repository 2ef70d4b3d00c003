/*
 * Shows the session's nugget count in the second child's Text and rewrites it only when the count
 * differs from the last value written. Update does nothing until the GameController reports that
 * game events have started.
 */
using UnityEngine;
using UnityEngine.UI;

public class NuggetSlot : MonoBehaviour
{
    private GameController gc;

    public InvItem item;

    public InvInterface invInterface;

    private Image itemImage;

    private Text nuggetText;

    public int previousNuggetCount;

    private void Awake()
    {
        gc = GameController.gameController;
        itemImage = gameObject.transform.GetChild(0).GetComponent<Image>();
        nuggetText = gameObject.transform.GetChild(1).GetComponent<Text>();
        // 99999 differs from any other count, so the first update writes the text unless the count
        // is exactly 99999.
        previousNuggetCount = 99999;
    }

    private void Start()
    {
    }

    public void RealStart()
    {
        invInterface = gc.mainGUI.invInterface;
    }

    public void UpdateNuggetText()
    {
        if (gc.sessionDataBig.nuggets != previousNuggetCount)
        {
            nuggetText.text = gc.sessionDataBig.nuggets.ToString();
            previousNuggetCount = gc.sessionDataBig.nuggets;
        }
    }

    private void Update()
    {
        if (!gc.gameEventsStarted)
        {
            return;
        }
        UpdateNuggetText();
    }
}
