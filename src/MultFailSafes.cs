/*
 * Client-side watchdog coroutines for the multiplayer join and level-load handshake. Each one
 * waits in 5-second steps until a flag set elsewhere shows that its stage has arrived. If the
 * stage is still missing, it resends that stage's command once. It sends the player back to the
 * main menu with a Disconnected message if the stage is still missing at the next check, or at
 * once if the agent is gone. The stages are identity verification, used chunks, ready-for-objects,
 * player ready and three load-level steps. Their flags live on gc.networkManagerExtra,
 * gc.loadLevel or the agent's objectMult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Steamworks;
using Rewired;

public class MultFailSafes : MonoBehaviour
{ 
    /// <summary>
    /// Shared game controller, cached in Awake. Every coroutine reads its flags and calls through
    /// it, so they have to run after Awake.
    /// </summary>
    private GameController gc;
    
    void Awake()
    {
        gc = GameController.gameController;
    }

    //CLIENT FAIL SAFES
    public IEnumerator RetryVerifyCheck(Agent myAgent)
    {
        Debug.Log("RetryVerifyCheck " + this);
        // Counts attempts, with the first send counted as 1. Trace: after the first 5-second wait
        // an unverified client makes it 2 and resends its identity. After the second wait it
        // becomes 3 and the client quits, about 10 seconds after the start.
        int checkNum = 1;
        // The flag is checked again after each wait, so an answer that lands during the wait
        // causes no resend.
        while (!gc.networkManagerExtra.clientVerified)
        {
            yield return new WaitForSeconds(5f);

            // Unity's equality also treats a destroyed agent as null, so losing the player's agent
            // ends the coroutine here with a quit.
            if (myAgent == null)
            {
                //Disconnected;
                Debug.LogError("Disconnected during RetryVerifyCheck A");
                Debug.Log("Disconnected during RetryVerifyCheck A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            else
            {
                if (!gc.networkManagerExtra.clientVerified)
                {
                    checkNum += 1;
                    // A count of 3 means the single resend went unanswered, so the client gives up
                    // and returns to the main menu.
                    if (checkNum >= 3)
                    {
                        //Disconnect;
                        Debug.LogError("Disconnected during RetryVerifyCheck");
                        Debug.Log("Disconnected during RetryVerifyCheck");
                        gc.loadLevel.QuitToMainMenu("Disconnected");
                    }
                    else
                    {
                        Debug.LogError("Doing Client RetryVerifyCheck Again: " + checkNum);
                        Debug.Log("Doing Client RetryVerifyCheck Again: " + checkNum);
                        // With Steam in use, the identity also carries the Steam ID. If reading
                        // that ID throws, the command is sent with 0 instead, the same value used
                        // when Steam is off.
                        if (gc.sessionDataBig.usingSteam)
                        {
                            try
                            {
                                myAgent.objectMultAgent.CallCmdTellServerMyIdentity(myAgent.playerUniqueID, myAgent.playerUniqueNum, gc.xID, SteamUser.GetSteamID().m_SteamID);
                            }
                            catch
                            {
                                myAgent.objectMultAgent.CallCmdTellServerMyIdentity(myAgent.playerUniqueID, myAgent.playerUniqueNum, gc.xID, 0);
                            }
                        }
                        else
                        {
                            myAgent.objectMultAgent.CallCmdTellServerMyIdentity(myAgent.playerUniqueID, myAgent.playerUniqueNum, gc.xID, 0);
                        }
                    }
                }
            }
        }
    }

    public IEnumerator RetryRetrieveUsedChunks(Agent myAgent)
    {
        Debug.Log("RetryRetrieveUsedChunks " + this);
        // Same count and timing as the identity check: one resend after 5 seconds, then a quit
        // after 10. This stage counts as done once gc.loadLevel reports startedLoadStuff2, not
        // through a flag on the agent.
        int checkNum = 1;
        while (!gc.loadLevel.startedLoadStuff2)
        {
            yield return new WaitForSeconds(5f);

            if (myAgent == null)
            {
                //Disconnected;
                Debug.LogError("Disconnected during RetryRetrieveUsedChunks Check A");
                Debug.Log("Disconnected during RetryRetrieveUsedChunks Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            else
            {
                if (!gc.loadLevel.startedLoadStuff2)
                {
                    checkNum += 1;
                    if (checkNum >= 3)
                    {
                        //Disconnect;
                        Debug.LogError("Disconnected during RetryRetrieveUsedChunks Check");
                        Debug.Log("Disconnected during RetryRetrieveUsedChunks Check");
                        gc.loadLevel.QuitToMainMenu("Disconnected");
                    }
                    else
                    {
                        Debug.LogError("Doing Client RetryRetrieveUsedChunks Again: " + checkNum);
                        Debug.Log("Doing Client RetryRetrieveUsedChunks Again: " + checkNum);
                        // The resend goes through gc.playerAgent, not through the myAgent argument
                        // whose nullness was just checked.
                        gc.playerAgent.objectMult.CallCmdRetrieveUsedChunks();
                    }
                }
            }
        }
    }

    public IEnumerator RetryReadyForObjects(Agent myAgent)
    {
        Debug.Log("RetryReadyForObjects " + this);
        int checkNum = 1;
        // Waits on the agent's own gotReadyForObjects flag, with the same 5-second steps and the
        // same two-check limit.
        while (!myAgent.objectMult.gotReadyForObjects)
        {
            yield return new WaitForSeconds(5f);

            if (myAgent == null)
            {
                //Disconnected;
                Debug.LogError("Disconnected during RetryReadyForObjects Check A");
                Debug.Log("Disconnected during RetryReadyForObjects Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            else
            {
                if (!myAgent.objectMult.gotReadyForObjects)
                {
                    checkNum += 1;
                    if (checkNum >= 3)
                    {
                        //Disconnect;
                        Debug.LogError("Disconnected during RetryReadyForObjects Check");
                        Debug.Log("Disconnected during RetryReadyForObjects Check");
                        gc.loadLevel.QuitToMainMenu("Disconnected");
                    }
                    else
                    {
                        Debug.LogError("Doing Client RetryReadyForObjects Again: " + checkNum);
                        Debug.Log("Doing Client RetryReadyForObjects Again: " + checkNum);
                        // Resends the ready-for-objects command once, through gc.playerAgent.
                        gc.playerAgent.objectMult.CallCmdReadyForObjects();
                    }
                }
            }
        }
    }

    public IEnumerator RetryPlayerReady(Agent myAgent)
    {
        Debug.Log("RetryPlayerReady " + this);
        int checkNum = 1;
        // Waits for gotPlayerReady on the agent's objectMult. As with the other stages, it allows
        // one resend and then quits.
        while (!myAgent.objectMult.gotPlayerReady)
        {
            yield return new WaitForSeconds(5f);

            if (myAgent == null)
            {
                //Disconnected;
                Debug.LogError("Disconnected during RetryPlayerReady Check A");
                Debug.Log("Disconnected during RetryPlayerReady Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            else
            {
                if (!myAgent.objectMult.gotPlayerReady)
                {
                    checkNum += 1;
                    if (checkNum >= 3)
                    {
                        //Disconnect;
                        Debug.LogError("Disconnected during RetryPlayerReady Check");
                        Debug.Log("Disconnected during RetryPlayerReady Check");
                        gc.loadLevel.QuitToMainMenu("Disconnected");
                    }
                    else
                    {
                        Debug.LogError("Doing Client RetryPlayerReady Again: " + checkNum);
                        Debug.Log("Doing Client RetryPlayerReady Again: " + checkNum);
                        // The resent command carries the local player's health and ghost values as
                        // they are at the moment of the resend.
                        gc.playerAgent.objectMult.CallCmdPlayerReady(gc.playerAgent.health, gc.playerAgent.ghost);
                    }
                }
            }
        }
    }

    public IEnumerator RetryRetrieveLoadLevelStuffCheck(Agent myAgent)
    {
        Debug.Log("RetrieveLoadLevelStuffCheck " + this);
        int checkNum = 1;
        // Guards load-level step 3 by waiting on gotLoadLevelStuff3.
        while (!myAgent.objectMult.gotLoadLevelStuff3)
        {
            yield return new WaitForSeconds(5f);

            if (myAgent == null)
            {
                //Disconnected;
                Debug.LogError("Disconnected during RetrieveLoadLevelStuff Check A");
                Debug.Log("Disconnected during RetrieveLoadLevelStuff Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            else
            {
                if (!myAgent.objectMult.gotLoadLevelStuff3)
                {
                    checkNum += 1;
                    if (checkNum >= 3)
                    {
                        //Disconnect;
                        Debug.LogError("Disconnected during RetrieveLoadLevelStuff Check");
                        Debug.Log("Disconnected during RetrieveLoadLevelStuff Check");
                        gc.loadLevel.QuitToMainMenu("Disconnected");
                    }
                    else
                    {
                        Debug.LogError("Doing Client RetrieveLoadLevelStuff Again: " + checkNum);
                        Debug.Log("Doing Client RetrieveLoadLevelStuff Again: " + checkNum);
                        // From step 3 on, the resend goes through myAgent itself rather than
                        // gc.playerAgent.
                        myAgent.objectMult.CallCmdRetrieveLoadLevelStuff3();
                    }
                }
            }
        }
    }

    public IEnumerator RetryLoadLevelStuff4(Agent myAgent)
    {
        Debug.Log("RetryLoadLevelStuff4 " + this);
        int checkNum = 1;
        // Load-level step 4 uses the same 5-second waits and quits on the third check.
        while (!myAgent.objectMult.gotLoadLevelStuff4)
        {
            yield return new WaitForSeconds(5f);

            if (myAgent == null)
            {
                //Disconnected;
                Debug.LogError("Disconnected during RetryLoadLevelStuff4 Check A");
                Debug.Log("Disconnected during RetryLoadLevelStuff4 Check A");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            else
            {
                if (!myAgent.objectMult.gotLoadLevelStuff4)
                {
                    checkNum += 1;
                    if (checkNum >= 3)
                    {
                        //Disconnect;
                        Debug.LogError("Disconnected during RetryLoadLevelStuff4 Check");
                        Debug.Log("Disconnected during RetryLoadLevelStuff4 Check");
                        gc.loadLevel.QuitToMainMenu("Disconnected");
                    }
                    else
                    {
                        Debug.LogError("Doing Client RetryLoadLevelStuff4 Again: " + checkNum);
                        Debug.Log("Doing Client RetryLoadLevelStuff4 Again: " + checkNum);
                        myAgent.objectMult.CallCmdRetrieveLoadLevelStuff4();
                    }
                }
            }
        }
    }

    public IEnumerator RetryLoadLevelStuff5(Agent myAgent)
    {
        Debug.Log("RetryLoadLevelStuff5 " + this);
        int checkNum = 1;
        // Step 5 follows the same pattern. Both of its quit paths log the same message, so the log
        // alone does not tell a missing agent from a timeout.
        while (!myAgent.objectMult.gotLoadLevelStuff5)
        {
            yield return new WaitForSeconds(5f);

            if (myAgent == null)
            {
                //Disconnected;
                Debug.LogError("Disconnected during RetryLoadLevelStuff5 Check");
                Debug.Log("Disconnected during RetryLoadLevelStuff5 Check");
                gc.loadLevel.QuitToMainMenu("Disconnected");
                break;
            }
            else
            {
                if (!myAgent.objectMult.gotLoadLevelStuff5)
                {
                    checkNum += 1;
                    if (checkNum >= 3)
                    {
                        //Disconnect;
                        Debug.LogError("Disconnected during RetryLoadLevelStuff5 Check");
                        Debug.Log("Disconnected during RetryLoadLevelStuff5 Check");
                        gc.loadLevel.QuitToMainMenu("Disconnected");
                    }
                    else
                    {
                        Debug.LogError("Doing Client RetryLoadLevelStuff5 Again: " + checkNum);
                        Debug.Log("Doing Client RetryLoadLevelStuff5 Again: " + checkNum);
                        myAgent.objectMult.CallCmdRetrieveLoadLevelStuff5();
                    }
                }
            }
        }
    }

}
