/*
 * Builds the floating world-space UI that hangs off playfield objects: rising status text, talk
 * bubbles, per-player object info panels and state indicators. It also assigns lighting materials
 * and shaders, and maps a damage source back to the agent responsible for it. Status text and
 * state indicators share the object's hasStatusText counter to stack vertically; StatusTextSpawned
 * resets that counter one frame later. In multiplayer, SpawnStatusText also relays the unlocalized
 * inputs: the server always relays them, and a client relays only a few types. SetLighting defers
 * client-side ObjectReal setup until gc.loadComplete, then SetLighting2 builds the two object
 * materials once and reuses them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class SpawnerMain : MonoBehaviour
{
    //status text
    public StatusText SpawnStatusText(PlayfieldObject myPlayfieldObject, string textType, string myText, string textDB, NetworkInstanceId cameFromClient, string extraText1, string extraText2)
    {
        // Nothing is shown or relayed before loading finishes, so callers must accept a null
        // return here.
        if (!gc.loadComplete)
        {
            return null;
        }
        else
        {
            StatusText newText = null;
            bool spawnText = true;
            bool isStatusEffect = false;
            // The raw input is kept because myText is rewritten below; the RPC relays this
            // unlocalized value with textDB and the extra strings, not the composed display
            // string.
            string tempString = myText;
            // extraText1 picks how the display string is built. For example, "ItemPickUp" with an
            // item name N and extraText2 "2" gives "N (2)"; with an empty extraText2 it gives just
            // "N".
            switch (extraText1)
            {
                case "ItemPickUp":
                    myText = gc.nameDB.GetName(myText, "Item");
                    if (extraText2 != string.Empty)
                    {
                        myText = myText + " (" + extraText2 + ")";
                    }
                    break;
                case "ItemPickUpSyringe":
                    // In this case textDB carries the item name and myText (kept in tempString)
                    // carries the value passed to AddSyringeStatusText, which appends to the item
                    // name.
                    myText = gc.nameDB.GetName(textDB, "Item");
                    myText = myText + gc.mainGUI.invInterface.AddSyringeStatusText(tempString);
                    if (extraText2 != string.Empty)
                    {
                        myText = myText + " (" + extraText2 + ")";
                    }
                    break;
                case "ItemPickUpCocktailIdentified":
                    myText = gc.nameDB.GetName(textDB, "Item");
                    // tempString is looked up as a status effect name and shown in parentheses
                    // after the item name.
                    myText = myText + " (" + gc.nameDB.GetName(tempString, "StatusEffect") + ")";
                    if (extraText2 != string.Empty)
                    {
                        myText = myText + " (" + extraText2 + ")";
                    }
                    break;
                case "ItemPickUpCocktailUnidentified":
                    myText = gc.nameDB.GetName(textDB, "Item");
                    myText = myText + " (????)";
                    if (extraText2 != string.Empty)
                    {
                        myText = myText + " (" + extraText2 + ")";
                    }
                    break;
                case "ItemPickUpKey":
                    myText = gc.nameDB.GetName(textDB, "Item");
                    // tempString is looked up in the Object category and shown in parentheses
                    // after the item name.
                    myText = myText + " (" + gc.nameDB.GetName(tempString, "Object") + ")";
                    if (extraText2 != string.Empty)
                    {
                        myText = myText + " (" + extraText2 + ")";
                    }
                    break;
                case "AddMoreTime":
                    // The amount arrives in myText, so "10" becomes the localized "Time" label
                    // followed by " +10".
                    myText = gc.nameDB.GetName("Time", "Interface") + " +" + myText;
                    break;
                case "Add2Nuggets":
                    myText = "+2 " + gc.nameDB.GetName("Nuggets", "Item");
                    break;
                case "Add3Nuggets":
                    myText = "+3 " + gc.nameDB.GetName("Nuggets", "Item");
                    break;
                case "BuffSpecial":
                    // BuffSpecial always shows "+1", whatever amount the caller meant.
                    myText = gc.nameDB.GetName(myText, "Interface") + " +1";
                    break;
                case "SkillPointsUp":
                    myText = gc.nameDB.GetName(myText, "Interface");
                    // Up adds its own plus sign: extraText2 "3" gives "Name +3".
                    myText = myText + " +" + extraText2;
                    break;
                case "SkillPointsDown":
                    myText = gc.nameDB.GetName(myText, "Interface");
                    // Down adds no sign, so extraText2 must carry it: "-2" gives "Name -2".
                    myText = myText + " " + extraText2;
                    break;
                default:
                    // In the default case textDB is the name category for the lookup; an empty
                    // textDB shows myText exactly as passed.
                    if (textDB != string.Empty)
                    {
                        myText = gc.nameDB.GetName(myText, textDB);
                    }
                    break;
            }

            // Agents, items and real objects must also have their onCamera flag set; other
            // playfield objects are checked only by the position test below.
            if (myPlayfieldObject.isAgent || myPlayfieldObject.isItem || myPlayfieldObject.isObjectReal)
            {
                if (!myPlayfieldObject.onCamera)
                {
                    spawnText = false;
                }
            }
            if (spawnText)
            {
                // The position test applies to every object type that got this far.
                if (!PositionOnCamera(myPlayfieldObject.curPosition))
                {
                    spawnText = false;
                }
                else if (gc.damageNumbersDisabled)
                {
                    // The damage-number setting hides only these seven health types; every other
                    // status text still appears.
                    if (textType == "PlayerHealthDown" || textType == "PlayerHealthDownCrit" || textType == "NPCHealthDown" || textType == "NPCHealthDownCrit" || textType == "HealthUp" || textType == "HealthUpSlow" || textType == "HealthUpSlower")
                    {
                        spawnText = false;
                    }
                }
            }
            if (spawnText)
            {
                // Texts spawned on one object in the same frame stack upward. With hasStatusText 0
                // the text sits 0.36 above the object, with 1 it sits 0.72, and so on; z is fixed
                // at -7.
                Vector3 newPos = new Vector3(myPlayfieldObject.tr.position.x, myPlayfieldObject.tr.position.y + 0.36f * (myPlayfieldObject.hasStatusText + 1), -7.0f);
                newText = statusTextPrefab.Spawn(newPos);
                newText.FakeSetActive();
                // An instance from Spawn that is already parented skips reparenting.
                if (!newText.hasSetParent)
                {
                    newText.tr.SetParent(gc.worldSpaceGUI.statusEffectTextNest.transform);
                    newText.hasSetParent = true;
                }
                newText.myText.text = myText;
                newText.playfieldObject = myPlayfieldObject;
                newText.tr.localScale = Vector3.one;
                // Every rise clip plays at three-quarter speed.
                newText.animator.speed = 0.75f;
                // textType sets the colour and clip. It is matched exactly and is separate from
                // extraText1, so "ItemPickup" here and "ItemPickUp" above are different keys. An
                // unmatched type keeps the instance's current colour and starts no clip.
                switch (textType)
                {
                    case "ItemPickup":
                        newText.myText.color = Color.white;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        break;
                    case "ItemPickupSlow":
                        newText.myText.color = Color.white;
                        newText.animator.Play("StatusTextRiseSlow", -1, 0);
                        break;
                    case "ItemPickupSlower":
                        newText.myText.color = Color.white;
                        newText.animator.Play("StatusTextRiseSlower", -1, 0);
                        break;
                    case "BigQuestCompleted":
                        newText.myText.color = new Color32(126, 255, 135, 255);
                        newText.animator.Play("StatusTextRiseSlow", -1, 0);
                        // These cases overwrite the text set above, adding a sign prefix to the
                        // composed string.
                        newText.myText.text = "+ " + myText;
                        break;
                    case "BigQuestCompletedSlower":
                        newText.myText.color = new Color32(126, 255, 135, 255);
                        newText.animator.Play("StatusTextRiseSlower", -1, 0);
                        newText.myText.text = "+ " + myText;
                        break;
                    case "BigQuestFailed":
                        newText.myText.color = new Color32(255, 86, 86, 255);
                        newText.animator.Play("StatusTextRiseSlow", -1, 0);
                        newText.myText.text = "- " + myText;
                        break;
                    case "BigQuestFailedSlower":
                        newText.myText.color = new Color32(255, 86, 86, 255);
                        newText.animator.Play("StatusTextRiseSlower", -1, 0);
                        newText.myText.text = "- " + myText;
                        break;
                    case "Canceled":
                        newText.myText.color = Color.red;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        break;
                    case "PlayerHealthDown":
						newText.myText.color = Color.red;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        break;
                    case "PlayerHealthDownCrit":
                        newText.myText.color = Color.red;
                        newText.animator.Play("StatusTextRiseCrit", -1, 0);
                        break;
                    case "Countdown":
                        newText.myText.color = Color.yellow;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        break;
                    case "NPCHealthDown":
                        newText.myText.color = Color.yellow;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        break;
                    case "NPCHealthDownCrit":
                        newText.myText.color = Color.yellow;
                        newText.animator.Play("StatusTextRiseCrit", -1, 0);
                        break;
                    case "HealthUp":
                        newText.myText.color = Color.green;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        break;
                    case "HealthUpSlow":
                        newText.myText.color = Color.green;
                        newText.animator.Play("StatusTextRiseSlow", -1, 0);
                        break;
                    case "HealthUpSlower":
                        newText.myText.color = Color.green;
                        newText.animator.Play("StatusTextRiseSlower", -1, 0);
                        break;
                    case "Buff":
                        newText.myText.color = Color.cyan;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        break;
                    case "PrivateBuff":
                        newText.myText.color = Color.cyan;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        isStatusEffect = true;
                        break;
                    case "BuffSend":
                        newText.myText.color = Color.cyan;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        break;
                    case "Debuff":
                        newText.myText.color = Color.magenta;
                        newText.animator.Play("StatusTextRise", -1, 0);
                        newText.myText.text = "- " + myText;
                        break;
                    case "BuffSpecial":
                        newText.myText.color = Color.cyan;
                        newText.animator.Play("StatusTextRiseSlower", -1, 0);
                        break;
                    case "OutOfArmor":
                        newText.myText.color = new Color32(255, 132, 0, 255);
                        newText.animator.Play("StatusTextRise", -1, 0);
                        newText.myText.text = "- " + myText;
                        break;
                    case "OutOfAmmo":
                        newText.myText.color = new Color32(255, 132, 0, 255);
                        newText.animator.Play("StatusTextRise", -1, 0);
                        newText.myText.text = "- " + myText;
                        break;
                    case "UseItem":
                        newText.myText.color = new Color32(255, 132, 0, 255);
                        newText.animator.Play("StatusTextRise", -1, 0);
                        newText.myText.text = "- " + myText;
                        break;
                    case "LevelUp":
                        newText.myText.color = new Color32(255, 241, 129, 255);
                        newText.animator.Play("StatusTextRiseCritSlower", -1, 0);
                        break;
                    case "SkillPointsUp":
                        newText.myText.color = new Color32(255, 241, 129, 255);
                        // After the level is finished, the slower clip is used.
                        if (!gc.finishedLevel)
                        {
                            newText.animator.Play("StatusTextRiseSlow", -1, 0);
                        }
                        else
                        {
                            newText.animator.Play("StatusTextRiseSlower", -1, 0);
                        }
                        break;
                    case "SkillPointsDown":
                        newText.myText.color = Color.red;
                        newText.animator.Play("StatusTextRiseSlow", -1, 0);
                        break;
                    default: break;
                }
                // The counter is bumped first and then saved as this text's offset, so the first
                // text in a frame gets offset 1.
                myPlayfieldObject.hasStatusText++;
                newText.textOffset = myPlayfieldObject.hasStatusText;
                // Each call starts its own reset coroutine; the first to resume sets the counter
                // back to zero, so stacking only groups texts spawned in the same frame.
                StartCoroutine(StatusTextSpawned(myPlayfieldObject));
                gc.statusTextList.Add(newText);
            }
            // The relay runs even when nothing was spawned locally, for example off camera.
            // isStatusEffect is true only when a PrivateBuff text was spawned here, and only then
            // is the relay skipped.
            if (gc.multiplayerMode && !isStatusEffect)
            {
                if (gc.serverPlayer)
                {
                    if (myPlayfieldObject.playfieldObjectType == "Agent")
                    {
                        Agent tempAgent = (Agent)myPlayfieldObject;
                        // For agents, the server relays player damage as the NPC damage type.
                        if (textType == "PlayerHealthDown")
                        {
                            textType = "NPCHealthDown";
                        }
                        if (textType == "PlayerHealthDownCrit")
                        {
                            textType = "NPCHealthDownCrit";
                        }
                        Debug.Log("Server SpawnStatusText " + textType + " - " + tempString + " - " + textDB + " - " + cameFromClient + " - " + tempAgent + " - " + extraText1 + " - " + extraText2);
                        tempAgent.objectMultPlayfield.CallRpcSpawnStatusText(textType, tempString, textDB, cameFromClient, extraText1, extraText2);
                    }
                    else
                    {
                        Debug.Log("Server SpawnStatusText " + textType + " - " + tempString + " - " + textDB + " - " + cameFromClient + " - " + myPlayfieldObject + " - " + extraText1 + " - " + extraText2);
                        myPlayfieldObject.objectMultPlayfield.CallRpcSpawnStatusText(textType, tempString, textDB, cameFromClient, extraText1, extraText2);
                    }
                }
                else
                {
                    // A client forwards only these three types, tagged with the object's own
                    // objectNetID.
                    if (textType == "BuffSend" || textType == "BuffSpecial" || textType == "LevelUp")
                    {
                        myPlayfieldObject.objectMultPlayfield.SpawnStatusText(textType, tempString, textDB, myPlayfieldObject.objectNetID, extraText1, extraText2);
                    }
                }
            }

            return newText;
        }
    }

    /// <summary>
    /// Waits one frame, then clears the stacking counter used by SpawnStatusText and
    /// SpawnStateIndicator.
    /// </summary>
    public IEnumerator StatusTextSpawned(PlayfieldObject myPlayfieldObject)
    {
        yield return null;
        myPlayfieldObject.hasStatusText = 0;
    }

    //talk text
    public TalkText SpawnTalkText(PlayfieldObject myPlayfieldObject, string myText)
    {
        // Non-important talk text by default.
        return SpawnTalkText(myPlayfieldObject, myText, false);
    }

    /// <summary>
    /// Each object has at most one talk bubble, reached through talkText and reused while it
    /// exists. Important text can only be replaced by another important call; a normal call returns
    /// null and leaves it alone.
    /// </summary>
    public TalkText SpawnTalkText(PlayfieldObject myPlayfieldObject, string myText, bool important)
    {
        if (myPlayfieldObject.talkText != null)
        {
            if (!myPlayfieldObject.talkText.importantText || important)
            {
                // An empty string on an existing bubble does not change its text; it cuts the
                // timer to 0.0001 and returns null.
                if (myText != string.Empty)
                {
                    myPlayfieldObject.talkText.myText.text = myText;
                    myPlayfieldObject.talkText.justSpawnedNewText = true;
                    // Cinematics keep the text for 5.0 on the timer instead of 3.0.
                    if (gc.cinematic)
                    {
                        myPlayfieldObject.talkText.textTimer = 5.0f;
                    }
                    else
                    {
                        myPlayfieldObject.talkText.textTimer = 3.0f;
                    }
                    myPlayfieldObject.talkText.isActive = true;
                    myPlayfieldObject.talkText.importantText = important;
                    return myPlayfieldObject.talkText;
                }
                else
                {
                    myPlayfieldObject.talkText.textTimer = 0.0001f;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        else
        {
            // With no bubble and empty text, nothing is spawned.
            if (myText != string.Empty)
            {
                Vector3 newPos = new Vector3(0.0f, 0.0f, 0f);
                TalkText newText = talkTextPrefab.Spawn(newPos);
                // Canvas, flags and the timer are set up only when the instance is not yet
                // parented. An already parented instance keeps its earlier timer and flags apart
                // from the fields set after this block.
                if (!newText.hasSetParent)
                {
                    newText.tr.SetParent(gc.worldSpaceGUI.talkTextNest.transform);
                    newText.hasSetParent = true;
                    newText.canvas.enabled = true;
                    newText.isActive = true;
                    newText.fakeActive = true;
                    newText.setTalkTextTime = false;
                    if (gc.cinematic)
                    {
                        newText.textTimer = 5.0f;
                    }
                    else
                    {
                        newText.textTimer = 3.0f;
                    }
                }
                newText.myText.text = myText;
                newText.justSpawnedNewText = true;
                newText.playfieldObject = myPlayfieldObject;
                newText.importantText = important;
                // Storing the bubble on the object sends later calls down the reuse branch above.
                myPlayfieldObject.talkText = newText;
                myPlayfieldObject.hasTalkText = true;
                return newText;
            }
            else
            {
                return null;
            }
        }
    }

    //object info, health bar
    public void SpawnAllObjectInfo(Agent myAgent)
    {
        // Goes through the active brain agents and creates the viewing player's info panel for
        // each live, qualifying, on-camera agent.
        List<Agent> tempList = gc.activeBrainAgentList;
        for (int i = 0; i < tempList.Count; i++)
        {
            Agent agent = tempList[i];
            if (!agent.dead)
            {
                // Non-player agents always qualify. In multiplayer, players other than player 1
                // also qualify.
                if (agent.isPlayer == 0 || (gc.multiplayerMode && agent.isPlayer != 1))
                {
                    // Panels are indexed by the viewer's player number minus one, so myAgent must
                    // be a player (isPlayer 1 or more). An agent that already has a panel for this
                    // viewer is skipped, so no duplicate is made.
                    if (agent.objectInfo[myAgent.isPlayer - 1] == null && !agent.objectAgent)
                    {
                        // && binds tighter than ||. Any player agent passes, and a non-player
                        // passes only if it is neither invisible nor rogueVision-invisible.
                        if (!agent.invisible && !agent.rogueVisionInvisible || agent.isPlayer != 0)
                        {
                            // All three branches make the same call; only the logged tag (none,
                            // "2" or "3") shows which mode was active.
                            if (gc.coopMode && !gc.splitScreen)
                            {
                                //coop mode, draw both on each one
                                if (agent.onCamera)
                                {
                                    // A failure for one agent is logged and the loop moves on to
                                    // the rest.
                                    try
                                    {
                                        gc.spawnerMain.SpawnObjectInfo(agent, myAgent);
                                    }
                                    catch
                                    {
                                        Debug.LogError("Error in SpawnObjectInfo: " + agent + " - " + myAgent);
                                    }
                                }
                            }
                            else if (gc.fourPlayerMode && !gc.splitScreen)
                            {
                                if (agent.onCamera)
                                {
                                    try
                                    {
                                        gc.spawnerMain.SpawnObjectInfo(agent, myAgent);
                                    }
                                    catch
                                    {
                                        Debug.LogError("Error in SpawnObjectInfo2: " + agent + " - " + myAgent);
                                    }
                                }
                            }
                            else
                            {
                                if (agent.onCamera)
                                {
                                    try
                                    {
                                        gc.spawnerMain.SpawnObjectInfo(agent, myAgent);
                                    }
                                    catch
                                    {
                                        Debug.LogError("Error in SpawnObjectInfo3: " + agent + " - " + myAgent);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Panels are only marked inactive; they stay in gc.objectInfoList.
    /// </summary>
    public void RemoveAllObjectInfo(Agent myAgent)
    {
        for (int i = 0; i < gc.objectInfoList.Count; i++)
        {
            if (gc.objectInfoList[i].myAgent == myAgent)
            {
                gc.objectInfoList[i].isActive = false;
            }
        }
    }

    /// <summary>
    /// Takes a panel from Spawn, puts it under the viewing player's nest, and records it on the
    /// object in the viewer's slot.
    /// </summary>
    public ObjectInfo SpawnObjectInfo(PlayfieldObject myPlayfieldObject, Agent myAgent)
    {
        Vector3 newPos = new Vector3(0.0f, 0.0f, 0f);
        ObjectInfo tempInfo = objectInfoPrefab.Spawn(newPos);
        if (myAgent.isPlayer == 1)
        {
            // The panel is reparented and re-enabled only if it last belonged to another player or
            // was never parented. The nest's layer is copied onto it.
            if (tempInfo.currentlyOnPlayer != 1 || !tempInfo.hasSetParent)
            {
                tempInfo.currentlyOnPlayer = 1;
                tempInfo.transform.SetParent(gc.objectInfoNestP1.transform);
                tempInfo.gameObject.layer = gc.objectInfoNestP1.layer;
                tempInfo.hasSetParent = true;
                tempInfo.canvas.enabled = true;
                tempInfo.isActive = true;
                tempInfo.fakeActive = true;
            }
        }
        else if (myAgent.isPlayer == 2)
        {
            if (tempInfo.currentlyOnPlayer != 2 || !tempInfo.hasSetParent)
            {
                tempInfo.currentlyOnPlayer = 2;
                tempInfo.transform.SetParent(gc.objectInfoNestP2.transform);
                tempInfo.gameObject.layer = gc.objectInfoNestP2.layer;
                tempInfo.hasSetParent = true;
                tempInfo.canvas.enabled = true;
                tempInfo.isActive = true;
                tempInfo.fakeActive = true;
            }
        }
        else if (gc.fourPlayerMode)
        {
            // Players 3 and 4 get their nests only in four-player mode; otherwise the panel keeps
            // whatever parent it had.
            if (myAgent.isPlayer == 3)
            {
                if (tempInfo.currentlyOnPlayer != 3 || !tempInfo.hasSetParent)
                {
                    tempInfo.currentlyOnPlayer = 3;
                    tempInfo.transform.SetParent(gc.objectInfoNestP3.transform);
                    tempInfo.gameObject.layer = gc.objectInfoNestP3.layer;
                    tempInfo.hasSetParent = true;
                    tempInfo.canvas.enabled = true;
                    tempInfo.isActive = true;
                    tempInfo.fakeActive = true;
                }
            }
            else if (myAgent.isPlayer == 4)
            {
                if (tempInfo.currentlyOnPlayer != 4 || !tempInfo.hasSetParent)
                {
                    tempInfo.currentlyOnPlayer = 4;
                    tempInfo.transform.SetParent(gc.objectInfoNestP4.transform);
                    tempInfo.gameObject.layer = gc.objectInfoNestP4.layer;
                    tempInfo.hasSetParent = true;
                    tempInfo.canvas.enabled = true;
                    tempInfo.isActive = true;
                    tempInfo.fakeActive = true;
                }
            }
        }
        tempInfo.playfieldObject = myPlayfieldObject;
        tempInfo.myAgent = myAgent;
        // This slot is what SpawnAllObjectInfo checks to avoid spawning a second panel for the
        // same viewer.
        myPlayfieldObject.objectInfo[myAgent.isPlayer - 1] = tempInfo;
        myPlayfieldObject.showingObjectInfo = true;
        gc.objectInfoList.Add(tempInfo);
        // Anything that is not an Agent is cast to ObjectReal, so other types reaching this point
        // throw an InvalidCastException.
        if (myPlayfieldObject.playfieldObjectType == "Agent")
        {
            Agent agent = (Agent)myPlayfieldObject;
            // The health bar refreshes only in "Normal" levels. In split screen it refreshes only
            // if the agent is on this viewer's camera.
            if (gc.levelType == "Normal" && agent.agentHealthBar != null)
            {
                if (gc.splitScreen)
                {
                    if (agent.AgentOnCameraQuick(myAgent))
                    {
                        agent.agentHealthBar.ChangeHealth(true, false);
                    }
                }
                else
                {
                    agent.agentHealthBar.ChangeHealth(true, false);
                }
            }
            tempInfo.otherAgent = agent;
            tempInfo.objectReal = null;
        }
        else
        {
            tempInfo.objectReal = (ObjectReal)myPlayfieldObject;
            tempInfo.otherAgent = null;
        }

        return tempInfo;
    }

    //state indicators
    public StateIndicator SpawnStateIndicator(PlayfieldObject myPlayfieldObject, string myIndicator)
    {
        // First decides whether the indicator should appear, then spawns it and replaces any
        // existing one.
        bool spawnAnim = true;
        if (myPlayfieldObject.stateIndicator != null)
        {
            // Search is not restarted over a Search or SearchStatic already showing.
            if (myPlayfieldObject.stateIndicator.curAnim == "Search" || myPlayfieldObject.stateIndicator.curAnim == "SearchStatic")
            {
                if (myIndicator == "Search")
                {
                    spawnAnim = false;
                }
            }
            // DizzyStarsHigh and Electrocuted do not replace an indicator that is already playing
            // a real animation.
            if (myPlayfieldObject.stateIndicator.curAnim != string.Empty && myPlayfieldObject.stateIndicator.curAnim != "NoAnim")
            {
                if (myIndicator == "DizzyStarsHigh" || myIndicator == "Electrocuted")
                {
                    spawnAnim = false;
                }
            }
        }
        else
        {
            // With no current indicator, an empty or NoAnim request has nothing to clear, so
            // nothing is spawned.
            if (myIndicator == string.Empty || myIndicator == "NoAnim")
            {
                spawnAnim = false;
            }
        }
        if (spawnAnim)
        {
            if (myPlayfieldObject.playfieldObjectType == "Agent")
            {
                Agent agent = (Agent)myPlayfieldObject;
                // A visible-to-nobody agent suppresses most indicators. An invisible non-player
                // that is not knocked out allows only NoAnim, empty and Sleep; rogueVision
                // invisibility also allows StartBattle.
                if ((agent.invisible && agent.isPlayer == 0 && !agent.KnockedOut() && myIndicator != "NoAnim" && myIndicator != string.Empty && myIndicator != "Sleep") || (agent.rogueVisionInvisible && myIndicator != "NoAnim" && myIndicator != string.Empty && myIndicator != "Sleep" && myIndicator != "StartBattle"))
                {
                    spawnAnim = false;
                }
                // Dizzy and electrocuted indicators require the matching state flag to still be
                // set on the agent.
                if (myIndicator == "DizzyStarsHigh")
                {
                    if (!agent.dizzy)
                    {
                        spawnAnim = false;
                    }
                }
                else if (myIndicator == "Electrocuted")
                {
                    if (!agent.electrocuted)
                    {
                        spawnAnim = false;
                    }
                }
                //cull not on screen attention animations
                else if (!agent.onCamera && !gc.multiplayerMode)
                {
                    // StartBattle and Flee are dropped off camera, but only in single-player;
                    // other indicators are not culled here.
                    if (myIndicator == "StartBattle" || myIndicator == "Flee")
                    {
                        spawnAnim = false;
                    }
                }

                // The sound is decided separately from spawnAnim, so an alert can still sound
                // after an invisibility or off-camera check has suppressed the indicator. Only the
                // dead-agent check turns both off.
                bool playSound = true;
                if (agent.dead)
                {
                    if (myIndicator == "StartBattle" || myIndicator == "Flee" || myIndicator == "Search" || myIndicator == "SearchStatic" || myIndicator == "WerewolfAwareness" || myIndicator == "Electrocuted")
                    {
                        spawnAnim = false;
                        playSound = false;
                    }
                }
                if (playSound)
                {
                    switch (myIndicator)
                    {
                        case "StartBattle":
                            gc.audioHandler.Play(myPlayfieldObject, "AgentAlert");
                            break;
                        case "Search":
                            gc.audioHandler.Play(myPlayfieldObject, "AgentInvestigate");
                            break;
                    }
                }
            }
        }
        if (spawnAnim)
        {
            // Uses the same stacking formula as status text, so the indicator sits above any texts
            // spawned on this object this frame.
            Vector3 newPos = new Vector3(myPlayfieldObject.tr.position.x, myPlayfieldObject.tr.position.y + 0.36f * (myPlayfieldObject.hasStatusText + 1), -7.0f);
            StateIndicator newIndicator = stateIndicatorPrefab.Spawn(newPos);
            newIndicator.DoEnable();

            if (!newIndicator.hasSetParent)
            {
                newIndicator.transform.SetParent(gc.worldSpaceGUI.stateIndicatorNest.transform);
                newIndicator.hasSetParent = true;
            }
            newIndicator.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            newIndicator.SetupStateIndicator();
            newIndicator.playfieldObject = myPlayfieldObject;

            // The old indicator is switched off before the new one is assigned, so each call
            // leaves the object with one indicator.
            if (myPlayfieldObject.stateIndicator != null)
            {
                myPlayfieldObject.stateIndicator.StateIndicatorOff();
            }
            myPlayfieldObject.stateIndicator = newIndicator;
            newIndicator.PlayAnim(myIndicator);

            return myPlayfieldObject.stateIndicator;
        }
        else
        {
            return null;
        }
    }

    //lighting
    public void SetLighting(PlayfieldObject myObject)
    {
        // The server, and any object not tagged ObjectReal, is set up at once; a client's
        // ObjectReal waits for loading to finish.
        if (gc.serverPlayer || !myObject.CompareTag("ObjectReal"))
        {
            SetLighting2(myObject);
        }
        else
        {
            StartCoroutine(WaitToSetLighting(myObject));
        }
    }

    /// <summary>
    /// Checks once per frame until loading completes. The null test uses Unity's overloaded
    /// equality, so an object destroyed meanwhile is skipped.
    /// </summary>
    IEnumerator WaitToSetLighting(PlayfieldObject myObject)
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        if (myObject != null)
        {
            SetLighting2(myObject);
        }
    }

    public void SetLighting2(PlayfieldObject myObject)
    {
        if (myObject.CompareTag("ObjectReal"))
        {
            ObjectReal tempObject = (ObjectReal)myObject;
            try
            {
                // The first ObjectReal seen supplies the base material. Reading Renderer.material
                // gives that renderer its own instance; the lit copy is cloned from it.
                if (!setObjectLightingMaterials)
                {
                    normalObjectShaderMaterial = tempObject.spr.GetComponent<Renderer>().material;
                    normalObjectShaderMaterial.shader = gc.normalShader;

                    litObjectShaderMaterial = Instantiate(normalObjectShaderMaterial);
                    litObjectShaderMaterial.shader = gc.litShader;
                    setObjectLightingMaterials = true;
                }
                // "Full" and "Med" lighting use the lit shader as the default; any other type uses
                // the normal shader.
                if (gc.lightingType == "Full" || gc.lightingType == "Med")
                {
                    if (!tempObject.noLight)
                    {
                        tempObject.spr.GetComponent<Renderer>().sharedMaterial = objectRealsMaterial;
                        tempObject.defaultShader = gc.litShader;
                        // One frame later the lit shader is applied again, to deadShader instead
                        // if the object was destroyed in that frame.
                        StartCoroutine(SetLightingLater(tempObject));
                    }
                    else
                    {
                        tempObject.spr.GetComponent<Renderer>().sharedMaterial = objectRealsMaterial;
                        tempObject.defaultShader = gc.litShader;
                    }
                }
                else
                {
                    tempObject.spr.GetComponent<Renderer>().sharedMaterial = objectRealsMaterial;
                    tempObject.defaultShader = gc.normalShader;
                }
            }
            catch
            {

            }
        }
        else if (myObject.CompareTag("Item") || myObject.CompareTag("Wreckage"))
        {
            Item tempObject = (Item)myObject;
            // Item materials are built once, from the first Item or Wreckage seen, in the same way
            // as the object materials.
            if (!setItemLightingMaterials)
            {
                normalItemShaderMaterial = tempObject.spriteTr.GetComponent<Renderer>().material;
                normalItemShaderMaterial.shader = gc.normalShader;

                litItemShaderMaterial = Instantiate(normalItemShaderMaterial);
                litItemShaderMaterial.shader = gc.litShader;
                setItemLightingMaterials = true;
            }
            if (gc.lightingType == "Full" || gc.lightingType == "Med")
            {
                // A real item gets a temporary light spawned at its position and keeps the normal
                // shader; a NonItem gets the lit shader and no light.
                if (tempObject.invItem.itemType != "NonItem")
                {
                    tempObject.spriteTr.GetComponent<Renderer>().sharedMaterial = itemsMaterial;

                    LightTemp tempLight = SpawnLightTemp(myObject.transform.position, myObject, "Item");

                    myObject.defaultShader = gc.normalShader;
                }
                else
                {
                    tempObject.spriteTr.GetComponent<Renderer>().sharedMaterial = itemsMaterial;
                    myObject.defaultShader = gc.litShader;
                }
            }
            else
            {
                tempObject.spriteTr.GetComponent<Renderer>().sharedMaterial = itemsMaterial;
                myObject.defaultShader = gc.normalShader;
            }
        }
        else if (myObject.CompareTag("Agent"))
        {
            Agent tempObject = (Agent)myObject;
            // Object agents are skipped entirely, and their defaultShader is left as it was.
            if (!tempObject.objectAgent)
            {
                if (gc.lightingType == "Full" || gc.lightingType == "Med")
                {
                    myObject.defaultShader = gc.litShader;
                    // The agent's sprite transform must have a child named "LightRealAgent";
                    // without one, Find returns null and the next lines throw.
                    LightReal tempLight = (LightReal)tempObject.agentSpriteTransform.Find("LightRealAgent").GetComponent<LightReal>();
                    tempLight.agentLight = true;
                    tempLight.tr.localScale = new Vector3(4, 4, 1);
                    if (tempObject.dead)
                    {
                        // A dead agent's light is lowered to -0.2 below the sprite.
                        tempLight.tr.localPosition = new Vector3(0.0f, -0.2f, 0.0f);
                    }
                    if (tempObject.isPlayer > 0)
                    {
                        // Players' lights are moved 0.5 lower on z than other agents' lights.
                        tempLight.transform.position = new Vector3(tempLight.transform.position.x, tempLight.transform.position.y, tempLight.transform.position.z - 0.5f);
                    }
                    myObject.lightReal = tempLight;
                    if (tempObject.invisible || tempObject.rogueVisionInvisible)
                    {
                        // A hidden agent's light is disabled but still stored in lightReal.
                        tempLight.gameObject.SetActive(false);
                    }
                }
                else
                {
                    myObject.defaultShader = gc.normalShader;
                }
            }
        }
    }

    IEnumerator SetLightingLater(ObjectReal objectReal)
    {
        yield return null;
        if (!objectReal.destroyed)
        {
            objectReal.defaultShader = gc.litShader;
        }
        else
        {
            objectReal.deadShader = gc.litShader;
        }
    }

    //fire, etc
    public Agent FindSourceAgent(PlayfieldObject sourceObject)
    {
        // Maps a damage source to the agent behind it by tag. Each cast assumes the tag matches
        // the component type. Items report their owner, an Agent reports itself, and BombFalling,
        // unknown tags and null all return null.
        if (sourceObject != null)
        {
            if (sourceObject.CompareTag("Melee"))
            {
                Melee tempScript = (Melee)sourceObject;
                return tempScript.agent;
            }
            else if (sourceObject.CompareTag("Bullet"))
            {
                Bullet tempScript = (Bullet)sourceObject;
                return tempScript.agent;
            }
            else if (sourceObject.CompareTag("Item"))
            {
                Item tempScript = (Item)sourceObject;
                return tempScript.owner;
            }
            else if (sourceObject.CompareTag("Explosion"))
            {
                Explosion tempScript = (Explosion)sourceObject;
                return tempScript.agent;
            }
            else if (sourceObject.CompareTag("Fire"))
            {
                Fire tempScript = (Fire)sourceObject;
                return tempScript.agent;
            }
            else if (sourceObject.CompareTag("Gas"))
            {
                Gas tempScript = (Gas)sourceObject;
                return tempScript.agent;
            }
            else if (sourceObject.CompareTag("Agent"))
            {
                Agent tempScript = (Agent)sourceObject;
                return tempScript;
            }
            else if (sourceObject.CompareTag("BombFalling"))
            {
                return null;
            }
        }
        return null;
    }
}
