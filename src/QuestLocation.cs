/*
 * Scales this marker by the minimap's manual zoom over its initial zoom; a zoom of 2 over 1
 * doubles it.
 */
using UnityEngine;

public class QuestLocation : MonoBehaviour
{
    GameController gc;

    void Awake()
    {
        gc = GameController.gameController;
    }

    public void CheckZoom()
    {
        float scale = gc.minimap.manualZoom / gc.minimap.initialManualZoom;
        transform.localScale = new Vector3(scale, scale, 1f);
    }
}
