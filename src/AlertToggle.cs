/*
 * Caches this object's GameObject and Image on Awake, so Color can retint the image with a given
 * RGB and a separate alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertToggle : MonoBehaviour
{
    public GameObject go;
    public Image image;

    void Awake()
    {
        go = gameObject;
        image = GetComponent<Image>();
    }

    public void Color(Color myColor, float alpha)
    {
        image.color = new Color(myColor.r, myColor.g, myColor.b, alpha);
    }
}
