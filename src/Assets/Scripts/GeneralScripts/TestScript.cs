/*
 * Selects the Button on this object at start and logs its highlighted sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().Select();
        Debug.Log(GetComponent<Button>().spriteState.highlightedSprite);
    }


    void Update()
    {

    }
}
