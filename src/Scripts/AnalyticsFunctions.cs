/*
 * Sends Unity Analytics custom events that summarize a run. SendData accepts "EndGame" or
 * "EndLevel" and builds parameter dictionaries from GameController, only outside debug mode and
 * only when coop and four-player are both off. Most counters add the current gc.stats entry to the
 * session's endStats entry for the same player slot. Each case sends one event under a fixed name
 * and a copy under a name that starts with the agent's name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsFunctions : MonoBehaviour
{
    private GameController gc;

    /// <summary>
    /// gc is read in Awake, so GameController.gameController must already be set when this
    /// component wakes.
    /// </summary>
    private void Awake()
    {
        gc = GameController.gameController;
    }

    public void SendData(string dataType)
    {
        // Requires a player agent and excludes debug, coop and four-player sessions.
        if (gc.debugMode == false && gc.playerAgent != null && gc.coopMode == false && gc.fourPlayerMode == false)
        {
            // Loops over slots 1 and 2, but the inner check passes slot 2 only in coop or
            // four-player mode, which the outer condition has already excluded. Only slot 1,
            // gc.playerAgent, is reported, and the stat arrays are indexed by this slot number.
            for (int i = 1; i < 3; i++)
            {
                if (gc.coopMode || gc.fourPlayerMode || i != 2)
                {
                    Agent mainAgent = null;

                    if (i == 1)
                    {
                        mainAgent = gc.playerAgent;
                    }
                    else
                    {
                        mainAgent = gc.playerAgent2;
                    }

                    // Counts inventory entries with a non-empty name, so empty slots in
                    // InvItemList are skipped; only the EndLevel events use the count.
                    int inventorySize = 0;
                    foreach (InvItem item in mainAgent.inventory.InvItemList)
                    {
                        if (item.invItemName != null && item.invItemName != string.Empty)
                        {
                            inventorySize++;
                        }
                    }

                    if (dataType == "EndGame")
                    {
                        string deathMethod = mainAgent.deathMethod;
                        // The end-game stats are split across two events, _1 and _2, of nine
                        // parameters each.
                        string curName = "A_FinalStats_1";
                        // A run total is the live value plus the stored one: for example, killed 3
                        // on this floor plus 10 in endStats is sent as 13. skillLevel 2 is sent as
                        // "L_2".
                        var endGameParameters = new Dictionary<string, object>(){
                            {"agentName", gc.sessionData.agentName[i] },
                            {"finalFloor", gc.floorName },
                            {"timeTaken", gc.stats.timeTaken[i] + gc.sessionData.endStats[i].timeTaken },
                            {"deathMethod", deathMethod },
                            {"skillLevel", "L_" + gc.sessionData.skillLevel[i] },
                            {"killed", gc.stats.killed[i] + gc.sessionData.endStats[i].killed },
                            {"knockedOut", gc.stats.knockedOut[i] + gc.sessionData.endStats[i].knockedOut },
                            {"indirectlyKilled", gc.stats.indirectlyKilled[i] + gc.stats.indirectlyKilled[i]},
                            {"innocentsKilled", gc.stats.innocentsKilled[i] + gc.sessionData.endStats[i].innocentsKilled }
                        };
                        Analytics.CustomEvent(curName, endGameParameters);

                        curName = "A_FinalStats_2";
                        // money is the agent's current item count, not a summed stat.
                        endGameParameters = new Dictionary<string, object>(){
                            {"angered", gc.stats.angered[i] + gc.sessionData.endStats[i].angered },
                            {"damageTaken", gc.stats.damageTaken[i] + gc.sessionData.endStats[i].damageTaken },
                            {"stoleItems", gc.stats.stoleItems[i] + gc.sessionData.endStats[i].stoleItems },
                            {"treasuresFound", gc.stats.treasuresFound[i] + gc.sessionData.endStats[i].treasuresFound },
                            {"destruction", gc.stats.destruction[i] + gc.sessionData.endStats[i].destruction },
                            {"itemsUsed", gc.stats.itemsUsed[i] + gc.sessionData.endStats[i].itemsUsed },
                            {"money", mainAgent.inventory.money.invItemCount },
                            {"moneyFound", gc.stats.moneyFound[i] + gc.sessionData.endStats[i].moneyFound },
                            {"moneySpent", gc.stats.moneySpent[i] + gc.sessionData.endStats[i].moneySpent }
                        };
                        Analytics.CustomEvent(curName, endGameParameters);

                        // The agent-named copy omits agentName, which appears in the event name
                        // instead; agentName X gives X_FinalStats_1.
                        curName = mainAgent.agentName + "_FinalStats_1";
                        endGameParameters = new Dictionary<string, object>(){
                            {"finalFloor", gc.floorName },
                            {"timeTaken", gc.stats.timeTaken[i] + gc.sessionData.endStats[i].timeTaken },
                            {"deathMethod", deathMethod },
                            {"skillLevel", "L_" + gc.sessionData.skillLevel[i] },
                            {"killed", gc.stats.killed[i] + gc.sessionData.endStats[i].killed },
                            {"knockedOut", gc.stats.knockedOut[i] + gc.sessionData.endStats[i].knockedOut },
                            {"indirectlyKilled", gc.stats.indirectlyKilled[i] + gc.stats.indirectlyKilled[i]},
                            {"innocentsKilled", gc.stats.innocentsKilled[i] + gc.sessionData.endStats[i].innocentsKilled }
                        };
                        Analytics.CustomEvent(curName, endGameParameters);

                        curName = mainAgent.agentName + "_FinalStats_2";
                        endGameParameters = new Dictionary<string, object>(){
                            {"angered", gc.stats.angered[i] + gc.sessionData.endStats[i].angered },
                            {"damageTaken", gc.stats.damageTaken[i] + gc.sessionData.endStats[i].damageTaken },
                            {"stoleItems", gc.stats.stoleItems[i] + gc.sessionData.endStats[i].stoleItems },
                            {"treasuresFound", gc.stats.treasuresFound[i] + gc.sessionData.endStats[i].treasuresFound },
                            {"destruction", gc.stats.destruction[i] + gc.sessionData.endStats[i].destruction },
                            {"itemsUsed", gc.stats.itemsUsed[i] + gc.sessionData.endStats[i].itemsUsed },
                            {"money", mainAgent.inventory.money.invItemCount },
                            {"moneyFound", gc.stats.moneyFound[i] + gc.sessionData.endStats[i].moneyFound },
                            {"moneySpent", gc.stats.moneySpent[i] + gc.sessionData.endStats[i].moneySpent }
                        };
                        Analytics.CustomEvent(curName, endGameParameters);
                    }
                    else if (dataType == "EndLevel")
                    {
                        string traitChosen = string.Empty;
                        // traitChosen is the last entry in TraitList only when addedEndLevelTrait
                        // is set; otherwise the empty string is sent.
                        if (mainAgent.addedEndLevelTrait == true)
                        {
                            traitChosen = mainAgent.statusEffects.TraitList[mainAgent.statusEffects.TraitList.Count - 1].traitName;
                        }

                        // The level number is part of the event name, so curLevel 3 gives
                        // A_Level_3 and each level is a separate event.
                        string curName = "A_Level_" + gc.sessionDataBig.curLevel;
                        var endLevelParameters = new Dictionary<string, object>(){
                            {"skillLevel", "L_" + gc.sessionData.skillLevel[i]},
                            {"timeTaken",  gc.stats.timeTaken[i] + gc.sessionData.endStats[i].timeTaken },
                            {"inventorySize", inventorySize },
                            {"traitChosen", traitChosen },
                            {"money", mainAgent.inventory.money.invItemCount },
                            {"moneyFound", gc.stats.moneyFound[i] + gc.sessionData.endStats[i].moneyFound },
                            {"moneySpent", gc.stats.moneySpent[i] + gc.sessionData.endStats[i].moneySpent }
                        };
                        Analytics.CustomEvent(curName, endLevelParameters);

                        // Same seven parameters as above, under a name such as X_Level_3 for
                        // agentName X.
                        curName = mainAgent.agentName + "_Level_" + gc.sessionDataBig.curLevel;
                        endLevelParameters = new Dictionary<string, object>(){
                            {"skillLevel", "L_" + gc.sessionData.skillLevel[i]},
                            {"timeTaken",  gc.stats.timeTaken[i] + gc.sessionData.endStats[i].timeTaken },
                            {"inventorySize", inventorySize },
                            {"traitChosen", traitChosen },
                            {"money", mainAgent.inventory.money.invItemCount },
                            {"moneyFound", gc.stats.moneyFound[i] + gc.sessionData.endStats[i].moneyFound },
                            {"moneySpent", gc.stats.moneySpent[i] + gc.sessionData.endStats[i].moneySpent }
                        };
                        Analytics.CustomEvent(curName, endLevelParameters);
                    }

                    // Logged for any dataType, even one that matched neither branch and sent
                    // nothing.
                    Debug.Log("Sent Analytics!");
                }
            }
        }
    }
}
