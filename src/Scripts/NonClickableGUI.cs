/*
 * Sets the owning agent's mainGUI.overNonClickableGUI flag while the pointer is over this UI
 * element and clears it on exit. Awake numbers each instance from a shared GameController counter.
 * In coop mode that number picks the player agent, and Start falls back to playerAgent when none
 * was picked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NonClickableGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private GameController gc;

    public Agent agent;

    public GameObject go;

    public int nonClickableGUIID;

    private void Awake()
    {
        gc = GameController.gameController;
        go = gameObject;
        nonClickableGUIID = gc.nonClickableGUICount++;
        if (gc.coopMode)
        {
            // The order matters: ID 0 goes to playerAgent2 and ID 1 to playerAgent. IDs above 3
            // get no agent here and take the fallback in Start.
            if (nonClickableGUIID == 0)
            {
                agent = gc.playerAgent2;
            }
            else if (nonClickableGUIID == 1)
            {
                agent = gc.playerAgent;
            }
            else if (nonClickableGUIID == 2)
            {
                agent = gc.playerAgent3;
            }
            else if (nonClickableGUIID == 3)
            {
                agent = gc.playerAgent4;
            }
        }
    }

    private void Start()
    {
        if (agent == null)
        {
            agent = gc.playerAgent;
        }
    }

    public void RealStartB()
    {
    }

    public void OnPointerEnter(PointerEventData data)
    {
        agent.mainGUI.overNonClickableGUI = true;
    }

    public void OnPointerExit(PointerEventData data)
    {
        agent.mainGUI.overNonClickableGUI = false;
    }

    public void HideGUI()
    {
        go.SetActive(false);
    }

    public void ShowGUI()
    {
        go.SetActive(true);
    }
}
