/*
 * Passes the end of the logo animation to the tutorial: FinishedAnimating calls
 * gc.tutorial.LogoFinished, with gc set in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedLogo : MonoBehaviour
{
    private GameController gc;
    public Sprite logoChinese;

    // Use this for initialization
    private void Start()
    {
        gc = GameController.gameController;
    }

    public void FinishedAnimating()
    {
        gc.tutorial.LogoFinished();
    }

    private void Update()
    {
    }
}
