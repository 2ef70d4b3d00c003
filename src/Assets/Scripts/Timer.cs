/*
 * Shows the combined play time from two GameController totals on this object's Text as
 * hours:minutes:seconds:hundredths. It only redraws when something calls UpdateTimer, and Start
 * must run first so gc is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Timer : MonoBehaviour
{
    GameController gc;
    public Text myText;
	public bool myTimerOn;

    void Start()
    {
        gc = GameController.gameController;
        myText = this.GetComponent<Text>();
    }

	public void UpdateTimer()
    {
        // The display runs if either the session-wide flag or this instance's own flag is on.
        if (gc.sessionDataBig.timerOn || myTimerOn == true)
        {

            if (gc.levelType == "Normal" && gc.menuGUI.titleScreen == false && gc.levelTransitioning == false && gc.finishedLevel == false
                && gc.loadCompleteReally == true && gc.loadLevel.restartingGame == false && gc.loadLevel.switchingLevel == false)
            {

                float tmpSecs = gc.stats.timeTakenTotal + gc.sessionData.timeTakenTotal;
                // For example, 3725.5 seconds gives 50 hundredths, then 5 seconds, 2 minutes and 1
                // hour, shown as "01:02:05:50".
                int mSecs = (int)((tmpSecs - Mathf.Floor(tmpSecs)) * 100);
                int seconds = (int)(tmpSecs % 60);
                tmpSecs /= 60;
                int minutes = (int)(tmpSecs % 60);
                tmpSecs /= 60;
                // Hours wrap at 24, so whole days are dropped from the display.
                int hours = (int)(tmpSecs % 24);
                tmpSecs /= 24;

                string h = hours.ToString("00");
                string m = minutes.ToString("00");
                string s = seconds.ToString("00");
                string ms = mSecs.ToString("00");
                this.myText.text = h + ":" + m + ":" + s + ":" + ms;
            }
        }
    }
}
