/*
 * Runs an on-screen countdown for certain level modes and time-limit challenges. StartClock picks
 * a starting time from the level's feeling or challenge, or hides the object. Update then lowers
 * timeLeft on the server player and copies it into that player's oma.clockTime. Other clients read
 * the time from the server agent that FindServerAgent locates. ChangeClockTime formats, sizes and
 * colours the text and starts clockFlash, which plays countdown sounds based on the last shown
 * seconds; when the display reaches 0:00 the server applies the mode's outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    GameController gc;
    public Text clockText;
    /// <summary>
    /// Seconds remaining as a float; the server lowers it each frame, while clients overwrite it
    /// from the server agent every frame.
    /// </summary>
    public float timeLeft;
    /// <summary>
    /// prevMinutes and prevSeconds hold the last displayed text; ChangeClockTime compares against
    /// them to detect a new second, and clockFlash parses prevSeconds as an integer.
    /// </summary>
    public string prevMinutes;
    public string prevSeconds;
    public bool flashing;
    /// <summary>
    /// Latches once a FindBombs or time-limit clock has ended, stopping further decrements and end
    /// handling.
    /// </summary>
    public bool reachedZero;
    public bool countingDown;
    public CanvasGroup canvasGroup;
    public Agent serverAgent;
    Transform tr;

    public bool startFindServerAgent;
    /// <summary>
    /// True during the two frames of clockFlash; the first-display path checks it so two flashes
    /// don't overlap.
    /// </summary>
    public bool clockFlashing;

	// Use this for initialization
	void Start ()
    {
        // StartClock, Update and every mode check read gc, so Start must run before StartClock.
        gc = GameController.gameController;
        clockText = transform.GetChild(0).GetComponent<Text>();
        canvasGroup = GetComponent<CanvasGroup>();

        tr = transform;
    }

    /// <summary>
    /// Waits until the level has loaded, then scans the player agents every frame until one with
    /// playerColor 1 is found; the scan only runs while this instance is not the server.
    /// </summary>
    IEnumerator FindServerAgent()
    {
        startFindServerAgent = true;
        while(gc.loadComplete == false)
        {
            yield return null;
        }
        do
        {
            if(!gc.serverPlayer)
            {
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    if (gc.playerAgentList[i].playerColor == 1)
                    {
                        serverAgent = gc.playerAgentList[i];
                        break;
                    }
                }
            }
            yield return null;
        }
        while (serverAgent == null);

        startFindServerAgent = false;
    }

    public void StartClock()
    {
        // Only clients need the server agent; the server drives the time itself.
        if (serverAgent == null && gc.serverPlayer == false)
        {
            StartCoroutine(FindServerAgent());
        }

        // These two modes set a time but leave countingDown false, so Update does nothing until it
        // is set elsewhere; the empty text makes the first ChangeClockTime take the first-display
        // branch.
        if (gc.levelFeeling == "HarmAtIntervals")
        {
            // The .999 keeps the floored display at 20 for almost a full second before dropping to
            // 19.
            timeLeft = 20.999f;
            countingDown = false;
            clockText.text = string.Empty;
        }
        else if (gc.levelFeeling == "FindBombs")
        {
            timeLeft = 179.999f;
            countingDown = false;
            clockText.text = string.Empty;
        }
        else if (gc.challenges.Contains("TimeLimit") && gc.levelType == "Normal")
        {
            int numNoQuestGiver = 0;
            for(int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
            {
                if(!gc.quests.unchangingQuestList[i].hasQuestGiver)
                {
                    numNoQuestGiver++;
                }
            }
            // Each quest without a quest giver adds 45 seconds, e.g. two such quests give 135 + 90
            // = 225 seconds, shown as 3:45.
            timeLeft = 135 + (numNoQuestGiver * 45);
            countingDown = true;
        }
        else if (gc.challenges.Contains("TimeLimit2") && gc.levelType == "Normal")
        {
            int numNoQuestGiver = 0;
            for (int i = 0; i < gc.quests.unchangingQuestList.Count; i++)
            {
                if (!gc.quests.unchangingQuestList[i].hasQuestGiver)
                {
                    numNoQuestGiver++;
                }
            }
            // E.g. one quest without a giver gives 45 + 45 = 90 seconds, shown as 1:30.
            timeLeft = 45 + (numNoQuestGiver * 45);
            countingDown = true;
        }
        else if (gc.challenges.Contains("TimeLimitQuestsGiveMoreTime") && gc.levelType == "Normal")
        {
            timeLeft = 90f;
            countingDown = true;
        }
        else
        {
            // With no timed mode the clock is hidden, and an inactive object gets no Update calls.
            gameObject.SetActive(false);
        }
    }

    public void StopClock()
    {
        gc.playerAgent.objectMult.StopClock();
        countingDown = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Turns the text white for two frames, then red if under 32 seconds remain, playing a sound
    /// chosen by the seconds value previously shown.
    /// </summary>
    public IEnumerator clockFlash()
    {
        clockFlashing = true;
        clockText.color = Color.white;
        int prevSecondsInt = int.Parse(prevSeconds);

        // In HarmAtIntervals the tick plays at 4, 3 and 2 seconds.
        if (gc.levelFeeling == "HarmAtIntervals" && prevSecondsInt < 5 && prevSecondsInt > 1)
        {
            gc.audioHandler.Play(gc.playerAgent, "Countdown");
        }
        else if (gc.levelFeeling == "FindBombs" && prevSecondsInt == 2)
        {
            gc.audioHandler.Play(gc.playerAgent, "CountdownEnd");
        }
        else if (gc.levelFeeling == "FindBombs" && prevSecondsInt < 22 && prevSecondsInt > 1)
        {
            gc.audioHandler.Play(gc.playerAgent, "Countdown");
        }
        else if(gc.levelFeeling == "FindBombs" || gc.challenges.Contains("TimeLimit") || gc.challenges.Contains("TimeLimit2") || gc.challenges.Contains("TimeLimitQuestsGiveMoreTime") )
        {
            if(prevSecondsInt == 1)
            {
                gc.audioHandler.Play(gc.playerAgent, "CountdownEnd");
            }
            else if(gc.challenges.Contains("TimeLimit") && gc.levelType == "Normal" && prevSecondsInt < 22 && prevSecondsInt > 1)
            {
                gc.audioHandler.Play(gc.playerAgent, "Countdown");
            }
            else if (gc.challenges.Contains("TimeLimit2") && gc.levelType == "Normal" && prevSecondsInt < 22 && prevSecondsInt > 1)
            {
                gc.audioHandler.Play(gc.playerAgent, "Countdown");
            }
            else if (gc.challenges.Contains("TimeLimitQuestsGiveMoreTime") && gc.levelType == "Normal" && prevSecondsInt < 22 && prevSecondsInt > 1)
            {
                gc.audioHandler.Play(gc.playerAgent, "Countdown");
            }
        }
        // Separate from the chain above, so at 2 seconds FindBombs plays both CountdownEnd and
        // ExplodeGiant.
        if (gc.levelFeeling == "FindBombs" && prevSecondsInt == 2)
        {
            gc.audioHandler.Play(gc.playerAgent, "ExplodeGiant");
        }
        yield return null;
        yield return null;
        // prevSeconds is read again because ChangeClockTime may have updated it during the two
        // waited frames.
        if(int.Parse(prevSeconds) < 32)
        {
            clockText.color = Color.red;
        }
        clockFlashing = false;
    }

    public void AddMoreTime(int numSeconds, bool showStatusText, Agent myAgent)
    {
        // Time is only added while some remains, so an ended clock cannot be revived; the colour
        // resets and the display redraws at once.
        if (timeLeft > 0)
        {
            timeLeft += numSeconds;
            clockFlashing = false;
            clockText.color = Color.white;
            ChangeClockTime();
            if (showStatusText)
            {
                StartCoroutine(AddMoreTimeStatusText(numSeconds));
            }
        }
    }

    IEnumerator AddMoreTimeStatusText(int numSeconds)
    {
        // Waits 0.3 seconds, then shows the added seconds above every player agent.
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            gc.spawnerMain.SpawnStatusText(gc.playerAgentList[i], "SkillPointsUp", numSeconds.ToString(), "AddMoreTime", string.Empty);
        }
    }

    public void ChangeClockTime()
    {
        // E.g. timeLeft 75.4 gives "1" and "15".
        string newMinutes = Mathf.Floor(timeLeft / 60).ToString("0");
        string newSeconds = Mathf.Floor(timeLeft % 60).ToString("00");

        // Flashes only when the previous display was under 32 seconds with zero minutes and the
        // seconds text has just changed.
        if (prevMinutes == "0" && int.Parse(prevSeconds) < 32 && prevSeconds != newSeconds)
        {
            StartCoroutine(clockFlash());
        }
        else if (int.Parse(newSeconds) >= 31 || int.Parse(newMinutes) > 0)
        {
            clockText.color = Color.white;
        }

        // At 0:30 or less the text grows from half to three-quarter scale.
        if(int.Parse(newSeconds) <= 30 && int.Parse(newMinutes) <= 0)
        {
            clockText.rectTransform.localScale = new Vector3(0.75f, 0.75f, 1f);
        }
        else
        {
            clockText.rectTransform.localScale = new Vector3(0.5f, 0.5f, 1f);
        }

        prevMinutes = newMinutes;
        prevSeconds = newSeconds;

        // An empty text marks the first display; that frame writes the seconds unpadded, e.g. 5.2
        // seconds shows as 0:5, and starts a flash.
        if (clockText.text != string.Empty)
        {
            clockText.text = newMinutes + ":" + newSeconds;
        }
        else
        {
            clockText.text = newMinutes + ":" + (Mathf.Floor(timeLeft % 60));

            if (clockFlashing == false)
            {
                StartCoroutine(clockFlash());
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (countingDown)
        {
            // Clients copy the server agent's published time; until that agent is found they show
            // nothing and skip the rest of the frame.
            if(!gc.serverPlayer)
            {
                if(serverAgent != null)
                {
                    timeLeft = serverAgent.oma.clockTime;
                }
                else
                {
                    clockText.text = string.Empty;
                    return;
                }
            }

            // Computed before the decrement below, so the 0:00 check uses the value displayed this
            // frame.
            string newMinutes = Mathf.Floor(timeLeft / 60).ToString("0");
            string newSeconds = Mathf.Floor(timeLeft % 60).ToString("00");

            ChangeClockTime();

            if(gc.serverPlayer)
            {
                // The server publishes whole seconds for clients to read.
                gc.playerAgent.oma.clockTime = (int)timeLeft;
            }

            bool reduceTime = true;

            // In time-limit modes the server pauses the clock when every player agent has stopTime
            // set; an empty agent list also counts as all stopped.
            if (gc.levelFeeling != "FindBombs" && gc.levelFeeling != "HarmAtIntervals")
            {
                if (gc.serverPlayer)
                {
                    int numPlayersAtStand = 0;
                    for (int i = 0; i < gc.playerAgentList.Count; i++)
                    {
                        if (gc.playerAgentList[i].stopTime)
                        {
                            numPlayersAtStand++;
                        }
                    }
                    if (numPlayersAtStand == gc.playerAgentList.Count)
                    {
                        reduceTime = false;
                    }
                }
            }

            if (reduceTime)
            {
                // Only the server counts down, and only until the clock has ended.
                if (reachedZero == false && gc.serverPlayer)
                {
                    timeLeft -= Time.deltaTime;
                }
            }
            if (newMinutes == "0" && newSeconds == "00" && reachedZero == false && gc.serverPlayer)
            {
                // HarmAtIntervals never ends: each time it reaches zero it triggers harm, restarts
                // at 20.999 and publishes 20.
                if (gc.levelFeeling == "HarmAtIntervals")
                {
                    gc.levelFeelingsScript.HarmAtInterval();
                    timeLeft = 20.999f;
                    clockText.text = newMinutes + ":" + 20;
                    gc.playerAgent.oma.clockTime = (int)timeLeft;
                }
                else if (gc.levelFeeling == "FindBombs")
                {
                    timeLeft = 0;
                    reachedZero = true;
                    gc.levelFeelingsScript.FindBombsExplode();
                }
                else if (gc.challenges.Contains("TimeLimit") || gc.challenges.Contains("TimeLimit2") || gc.challenges.Contains("TimeLimitQuestsGiveMoreTime"))
                {
                    timeLeft = 0;
                    reachedZero = true;
                    gc.playerAgent.Suicide();
                    gc.playerAgent.deathMethod = "OutOfTime";
                    gc.playerAgent.deathKiller = "Self";
                    if (gc.coopMode || gc.fourPlayerMode)
                    {
                        for (int i = 0; i < gc.playerAgentList.Count; i++)
                        {
                            gc.playerAgentList[i].deathMethod = "OutOfTime";
                            gc.playerAgentList[i].deathKiller = "Self";
                        }
                    }
                }
            }

            if (gc.coopMode || gc.fourPlayerMode)
            {
                // The timeScale guard avoids division by zero; dividing by timeScale cancels the
                // scaling of deltaTime, e.g. at 0.5 deltaTime halves and the factor doubles, so
                // the slide speed ignores slow motion.
                if (Time.timeScale > 0)
                {
                    // With the minimap open, outside four-player split screen and three-player
                    // sessions, the clock slides to (0, 220) in split screen or (228, 464)
                    // otherwise; in all other cases it slides to (0, 464).
                    if (gc.mainGUI.openedMinimap && (!gc.fourPlayerMode || !gc.splitScreen) && (!gc.sessionDataBig.threePlayer))
                    {
                        if (gc.splitScreen)
                        {
                            tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(0, 220, tr.localPosition.z), 0.2f * Time.deltaTime * 60 * (1 / Time.timeScale));
                        }
                        else
                        {
                            tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(228, 464, tr.localPosition.z), 0.2f * Time.deltaTime * 60 * (1 / Time.timeScale));
                        }
                    }
                    else
                    {
                        tr.localPosition = Vector3.Lerp(tr.localPosition, new Vector3(0, 464, tr.localPosition.z), 0.2f * Time.deltaTime * 60 * (1 / Time.timeScale));
                    }
                }
            }
        }
    }
}
