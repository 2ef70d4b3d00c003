/*
 * Clears every trace of the current level from the shared GameController state, then either
 * returns to the main menu or builds the next level's player. ChangeLevel does nearly all of this
 * in one synchronous pass over gc's lists, dictionaries, pools, tilemaps, GUI and subsystems. It
 * wraps most per-object calls in try/catch so one failing object does not halt the rest. After the
 * tracked lists are handled, FindObjectsOfType sweeps catch dangers, fires, agents, health bars
 * and object reals still in the scene. DestroyStuffLate and DestroyAgentLate then finish particle,
 * fire and agent cleanup over later frames.
 */
using Pathfinding;
using UnityEngine;
using Rewired;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene component whose ChangeLevel resets the whole game world between levels. Its coroutines run
/// on this component, so the gc.StopAllCoroutines call inside ChangeLevel does not stop them.
/// </summary>
public class LevelTransition : MonoBehaviour
{
    /// <summary>
    /// Cached GameController instance. Every method here dereferences it without a null check, so
    /// ChangeLevel must not be called before Start has run.
    /// </summary>
    private GameController gc;

    // Use this for initialization
    void Start()
    {
        // Reads the static instance once. If GameController.gameController is later replaced, this
        // component keeps using the instance it saw at Start.
        gc = GameController.gameController;
    }

    /// <summary>
    /// Runs the full teardown in a single frame, then ends by returning to the main menu or
    /// creating the next level's player. levelTransitioning is true only for the span of this call.
    /// levelJustTransitioned is left true until DestroyStuffLate resumes a frame later.
    /// </summary>
    public void ChangeLevel()
    {
        Debug.Log("ChangeLevel");

        // Only the multiplayer host sends the level-transition RPC. It does so before anything is
        // torn down, while gc.playerAgent and its objectMult still exist.
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            gc.playerAgent.objectMult.CallRpcLevelTransition();
        }

        gc.levelTransitioning = true;
        // Gameplay buttons are blocked for the whole transition; nothing in this method turns them
        // back on.
        gc.playerControl.SetCantPressGameplayButtons("All", true);

        // Clear Dynamic text
        try
        {
            // A single try covers all players. The first exception, for example from a null player
            // agent, skips the clearing for every player after it.
            gc.playerAgent.skillBar.DynamicTextQueue.Clear();
            gc.playerAgent.skillBar.ColorQueue.Clear();
            gc.playerAgent.skillBar.skillBarDynamicText.text = string.Empty;

            // Player counts follow one rule throughout this method: coop or four-player mode adds
            // player 2, and only four-player mode adds players 3 and 4.
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.playerAgent2.skillBar.DynamicTextQueue.Clear();
                gc.playerAgent2.skillBar.ColorQueue.Clear();
                gc.playerAgent2.skillBar.skillBarDynamicText.text = string.Empty;
            }                
            if (gc.fourPlayerMode)
            {
                gc.playerAgent3.skillBar.DynamicTextQueue.Clear();
                gc.playerAgent4.skillBar.DynamicTextQueue.Clear();

                gc.playerAgent3.skillBar.skillBarDynamicText.text = string.Empty;
                gc.playerAgent3.skillBar.ColorQueue.Clear();

                gc.playerAgent4.skillBar.ColorQueue.Clear();
                gc.playerAgent4.skillBar.skillBarDynamicText.text = string.Empty;
            }
                
        }
        catch { }
        

        // Reset Counts
        gc.mainGUICount = 0;
        // All counters restart at zero except playfieldObjectCount and agentCount, which restart
        // at 16.
        gc.worldSpaceGUICount = 0;
        gc.nonClickableGUICount = 0;
        gc.playfieldObjectCount = 16;
        gc.agentCount = 16;
        gc.bulletCount = 0;
        gc.itemCount = 0;
        gc.noiseCount = 0;
        gc.invItemCount = 0;
        gc.objectRealCount = 0;
        gc.chestCount = 0;
        gc.spawnerCount = 0;
        gc.floorPenaltiesCount = 0;
        gc.lightRealCount = 0;

        // Remove all walls
        if (gc.loadPoolsScene)
        {
            // With the pools scene loaded, walls go back through ResetPool. Otherwise each wall's
            // game object is destroyed and wallsList is emptied.
            gc.poolsScene.ResetPool();
        }
        else
        {
            for (int i = 0; i < gc.wallsList.Count; i++)
            {
                Destroy(gc.wallsList[i].gameObject);
            }

                  
            gc.wallsList.Clear();
        }

        // Remove Dangers
        while (gc.dangerList.Count > 0)
        {
            // Always takes index 0, so the loop only advances if DestroyMe takes the danger out of
            // dangerList. The catch removes it by hand only when DestroyMe throws.
            Danger danger = gc.dangerList[0];
            try
            {
                danger.DestroyMe(false);
            }
            catch
            {
                gc.dangerList.Remove(danger);
            }

            gc.dangerListNoCollider.Remove(danger);

        }
        // FindObjectsOfType returns only active objects still loaded in the scene. Any danger
        // found here was therefore not reached through dangerList; it is logged as an error and
        // destroyed.
        Danger[] extraDangers = FindObjectsOfType<Danger>();
        if (extraDangers.Length > 0)
        {
            Debug.LogError("Extra Dangers: " + extraDangers.Length);
            for (int i = 0; i < extraDangers.Length; i++)
            {
                if (extraDangers[i].gameObject.activeSelf)
                {
                    extraDangers[i].DestroyMe(false);
                }
            }
        }
        // Both danger lists are emptied after the sweep, whatever the extra DestroyMe calls left
        // in them.
        gc.dangerListNoCollider.Clear();
        gc.dangerList.Clear();

        while (gc.firesList.Count > 0)
        {
            // Unlike dangers, each fire is also removed from firesList explicitly after DestroyMe.
            // Every pass therefore takes at least that entry out, even when DestroyMe throws.
            Fire fire = gc.firesList[0];
            try
            {
                fire.DestroyMe();
            }
            catch
            {
            }
            gc.firesList.Remove(fire);
        }
        // remove potential extra fires... 
        Fire[] extraFires = FindObjectsOfType<Fire>();
        if (extraFires.Length > 0)
        {
            Debug.LogError("Extra Fires: " + extraFires.Length);
            for (int i = 0; i < extraFires.Length; i++)
            {
                // activeSelf is read at each iteration, so fires that an earlier DestroyMe in the
                // same loop has deactivated are skipped.
                if (extraFires[i].gameObject.activeSelf)
                {
                    try
                    {
                        extraFires[i].DestroyMe();
                    }
                    catch
                    {
                    }
                }
            }
        }

        // remove potential second wave of  extra fires... 
        extraFires = FindObjectsOfType<Fire>();
        // A second scan after the DestroyMe pass. Anything still found is logged with its UID and
        // burning-object references, then passed to Object.Destroy, which takes effect at the end
        // of the frame.
        if (extraFires.Length > 0)
        {
            Debug.LogError("Extra Fires 2: " + extraFires.Length);
            for (int i = 0; i < extraFires.Length; i++)
            {
                if (extraFires[i].gameObject.activeSelf)
                {
                    Debug.LogError(extraFires[i] + " - " + extraFires[i].UID + " - " + extraFires[i].objectReal + " - " + extraFires[i].agent + " - " + extraFires[i].burningObject + " - " + extraFires[i].burningObjectAgent + " - " + extraFires[i].burningObjectItem + " - " + extraFires[i].burningObjectWall + " - " + extraFires[i].burningObjectObjectReal + " -  - " + extraFires[i].sourceObject);
                    Destroy(extraFires[i].gameObject);
                }
            }
        }


        // Remove Agents
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            try
            {
                // Security-beam particles are removed in a first pass over agentList, before the
                // pass over agentListWithBackups starts destroying agents.
                if (gc.agentList[i].agentSecurityBeams != null)
                {
                    gc.agentList[i].agentSecurityBeams.RemoveParticles(false, false);
                }
            }
            catch
            {
                Debug.LogError("Error Removing agentSecurityBeams Particles: " + gc.agentList[i]);
            }
        }

        // Per-agent UI is torn down from agentListWithBackups. Talk text, state indicator and
        // health bar each get their own try, so a failure in one still lets the others run.
        for (int i = 0; i < gc.agentListWithBackups.Count; i++)
        {
            try
            {
                if (gc.agentListWithBackups[i].talkText != null)
                {
                    gc.agentListWithBackups[i].talkText.DestroyMe();
                }
            }
            catch
            {
                Debug.LogError("Error Destroying Agent TalkText: " + gc.agentListWithBackups[i]);
            }
            try
            {
                if (gc.agentListWithBackups[i].stateIndicator != null)
                {
                    gc.agentListWithBackups[i].stateIndicator.StateIndicatorOff();
                }
            }
            catch
            {
                Debug.LogError("Error Destroying Agent StateIndicator: " + gc.agentListWithBackups[i]);
            }
            try
            {
                if (gc.agentListWithBackups[i].agentHealthBar != null)
                {
                    gc.agentListWithBackups[i].agentHealthBar.DestroyMe();
                }
            }
            catch
            {
                Debug.LogError("Error Destroying AgentHealthBar: " + gc.agentListWithBackups[i]);
            }
            try
            {
                    // The game object is destroyed when agent pools are off or the agent is not
                    // player 1, and never in multiplayer. Example: pools on, isPlayer 1, single
                    // player keeps the agent; pools off, isPlayer 1, single player destroys it.
                    if (!gc.agentPools || gc.agentListWithBackups[i].isPlayer != 1)
                {

                    if (!gc.multiplayerMode)
                    {
                        Destroy(gc.agentListWithBackups[i].gameObject);
                    }
                }
            }
            catch
            {
                Debug.LogError("Error Destroying Agent: " + gc.agentListWithBackups[i]);
            }
        }


        if (gc.multiplayerMode)
        {
            Agent[] extraAgents = FindObjectsOfType<Agent>();
            for (int i = 0; i<extraAgents.Length; i++)
            {
                try
                {
                    // In multiplayer, agents whose name contains "Playerr" are handed to
                    // poolsScene.ResetAgent instead of being destroyed.
                    if (extraAgents[i].name.Contains("Playerr"))
                    {
                        gc.poolsScene.ResetAgent(extraAgents[i]);

                    }
                } 
                catch
                {
                    Debug.LogError("Error Resetting " + extraAgents[i]);
                }
            }
        }

        try
        {
            // Runs only with agent pools on. In multiplayer outside the home-base case,
            // ResetPoolAgent runs whether or not this instance is the server.
            if (gc.agentPools)
            {

                if (gc.multiplayerMode)
                {
                    // we want to save our objects if we are returning to home base
                    if (gc.justCameFromHomeBase)
                    {
                        gc.poolsScene.ResetLocalPoolAgent();
                    }
                    else if (gc.serverPlayer)
                    {
                        gc.poolsScene.ResetPoolAgent();
                    }
                    else
                    {
                        gc.poolsScene.ResetPoolAgent();
                    }
                }
                else
                {
                    gc.poolsScene.ResetPoolAgent();
                }
            }
        }
        catch
        {
            Debug.LogError("Error in ResetPoolAgent");
        }

        // Every agent registry, including the dictionaries and the brain and fixed-update lists,
        // is emptied only after the destroy and pool calls above, which still read them.
        gc.agentList.Clear();
        gc.agentListWithBackups.Clear();
        gc.agentDic.Clear();
        gc.agentDicWithBackups.Clear();
        gc.deadAgentList.Clear();
        gc.lastSawAgentList.Clear();


        gc.activeBrainAgentList.Clear();
        gc.activeBrainAgentListIDs.Clear();
        gc.agentFixedUpdateList.Clear();

        gc.butlerBotList.Clear();

        // backupAgent0 and the dummy agent are torn down only without agent pools; with pools they
        // stay for the next level.
        if (!gc.agentPools)
        {
            gc.backupAgent0.Clear();
        }

        if (gc.dummyAgent != null && !gc.agentPools)
        {
            Destroy(gc.dummyAgent.gameObject);
        }

        // remove potential extra Agents
        Agent[] extraAgents2 = FindObjectsOfType<Agent>();
        if (extraAgents2.Length > 0)
        {
            for (int i = 0; i < extraAgents2.Length; i++)
            {

                // The sweep spares player agents (non-zero isPlayer or playerColor) and the dummy.
                // Any other active agent still in the scene is logged and sent through DestroyMe.
                if (extraAgents2[i].gameObject.activeSelf && extraAgents2[i].isPlayer == 0 && extraAgents2[i].playerColor == 0 && !extraAgents2[i].isDummy)
                {
                    Debug.LogError("Removing Extra Agent 1: " + extraAgents2[i]);



                    try
                    {
                        extraAgents2[i].DestroyMe();
                    }
                    catch
                    {
                    }
                    

                }
            }
        }

        // remove potential second wave of  extra Agent
        extraAgents2 = FindObjectsOfType<Agent>();

        // A second scan with the same filter. Any agent still found active is destroyed directly
        // with Object.Destroy.
        if (extraAgents2.Length > 0)
        {
            for (int i = 0; i < extraAgents2.Length; i++)
            {

                if (extraAgents2[i].gameObject.activeSelf && extraAgents2[i].isPlayer == 0 && extraAgents2[i].playerColor == 0 && !extraAgents2[i].isDummy)
                {
                    Debug.LogError("Removing Extra Agent 2: " + extraAgents2[i]);
                    Destroy(extraAgents2[i].gameObject);
                }
            }
        }

        // remove potential extra AgentHealthBar
        AgentHealthBar[] extraAHealthBars = FindObjectsOfType<AgentHealthBar>();
        // Health bars left in the scene are only logged with Debug.Log in this first sweep. The
        // second sweep below escalates to LogError and Object.Destroy.
        if (extraAHealthBars.Length > 0)
        {
            Debug.Log("Extra AgentHealthBars: " + extraAHealthBars.Length);
            for (int i = 0; i < extraAHealthBars.Length; i++)
            {

                if (extraAHealthBars[i].gameObject.activeSelf)
                {
                    Debug.Log("Removing Extra AgentHealthBar: " + extraAHealthBars[i].agent);

                    try
                    {
                        extraAHealthBars[i].DestroyMe();
                    }
                    catch
                    {
                    }
                }
            }
           
        }

        // remove potential second wave of extra AgentHealthBar
        extraAHealthBars = FindObjectsOfType<AgentHealthBar>();
        if (extraAHealthBars.Length > 0)
        {
            Debug.LogError("Extra AgentHealthBars 2: " + extraAHealthBars.Length);
            for (int i = 0; i < extraAHealthBars.Length; i++)
            {
                if (extraAHealthBars[i].gameObject.activeSelf)
                {
                    Debug.LogError("Removing Extra AgentHealthBar: " + extraAHealthBars[i].agent);
                    Destroy(extraAHealthBars[i].gameObject);
                }
            }

        }

        // Remove ObjectReals
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            // This first pass over the live object list turns off security-camera particles and
            // recycles temporary lights; nothing is destroyed here.
            try
            {
                if (gc.objectRealList[i].objectName == "SecurityCam")
                {
                    // The camera is matched by objectName and then GetComponent<SecurityCam>. A
                    // missing component throws, and the catch logs it.
                    gc.objectRealList[i].GetComponent<SecurityCam>().RemoveAllParticles();
                }
            }
            catch
            {
                Debug.LogError("Error Removing SecurityCam Particles : " + gc.objectRealList[i]);
            }

            try
            {
                if (gc.objectRealList[i].lightTemp != null)
                {
                    gc.objectRealList[i].lightTemp.RecycleMe();
                }
            }
            catch
            {
                Debug.LogError("Error Removing LightTemp on: " + gc.objectRealList[i]);
            }

        }

        // first try removing ObjectReal from objectRealListWithDestroyed
        for (int i = 0; i < gc.objectRealListWithDestroyed.Count; i++)
        {
            try
            {
                ObjectReal objReal = gc.objectRealListWithDestroyed[i];

                try
                {
                    if (objReal.talkText != null)
                    {
                        objReal.talkText.DestroyMe();
                    }
                }
                catch
                {
                    Debug.LogError("Error Destroying ObjectReal TalkText: " + objReal);
                }
                try
                {
                    if (objReal.stateIndicator != null)
                    {
                        objReal.stateIndicator.StateIndicatorOff();
                    }
                }
                catch
                {
                    Debug.LogError("Error Destroying ObjectReal StateIndicator: " + objReal);
                }

                try
                {
                    // An object is destroyed if it cannot be pooled, if object pools are off, or
                    // if mustDestroyNotRecycle is set. Even then, it must still exist and not be
                    // marked dontRecycleOrDestroy, unless mustDestroyNotRecycle overrides that.
                    // Example: a poolable object with pools on and no flags is kept for the pool
                    // reset below; one with both mustDestroyNotRecycle and dontRecycleOrDestroy
                    // set is still destroyed.
                    if (!gc.poolsScene.CanPoolObject(objReal.objectName) || !gc.objectPools || objReal.mustDestroyNotRecycle)
                    {
                        // Unity's bool conversion is false for a destroyed object, so entries
                        // already destroyed during the level are skipped.
                        if (objReal)
                        {
                            if (!objReal.dontRecycleOrDestroy || objReal.mustDestroyNotRecycle)
                            {
                                Destroy(gc.objectRealListWithDestroyed[i].gameObject);
                            }
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error Destroying ObjectReal: " + objReal);
                }
            } catch
            {

            }


        }

        if (gc.objectPools)
        {
            // The server, or any instance just back from the home base, resets the full object
            // pool; other clients use the client variant.
            if (gc.serverPlayer || gc.justCameFromHomeBase)
            {
                gc.poolsScene.ResetPoolObjectReal();
            }
            else if (!gc.serverPlayer)
            { 
                gc.poolsScene.ResetPoolObjectRealClient();
            }
        }

        gc.objectRealListWithDestroyed.Clear();


        // Remove ObjectReal
        gc.objectRealList.Clear();
        gc.objectRealListActive.Clear();
        gc.objectRealListAnimatedSprite.Clear();
        gc.objectRealListAnimator.Clear();
        gc.objectRealListLateUpdate.Clear();
        gc.objectRealListTemp.Clear();
        gc.objectRealListUpdate.Clear();
        gc.chestList.Clear();
        gc.chestDic.Clear();
        gc.windowList.Clear();

        gc.lockdownWallList.Clear();

        // Remove potential extra ObjectReals
        ObjectReal[] extraObjectReals = FindObjectsOfType<ObjectReal>();
        if (extraObjectReals.Length > 0)
        {
            for (int i = 0; i < extraObjectReals.Length; i++)
            {
                // Every ObjectReal still active after the lists and pools are reset is logged and
                // destroyed, except those flagged mustDestroyNotRecycle.
                if (!extraObjectReals[i].mustDestroyNotRecycle)
                {
                    Debug.LogError("Removing Extra ObjectReal: " + extraObjectReals[i]);
                    Destroy(extraObjectReals[i].gameObject);
                }
            }
        }


        // Remove Items
        while (gc.itemList.Count > 0)
        {
            // Each item leaves playfieldObjectDic, is destroyed, and is removed from the item,
            // money and weapon lists. Removing it from itemList by reference keeps the loop
            // advancing even when DestroyMe throws.
            Item item = gc.itemList[0];
            try
            {
                gc.playfieldObjectDic.Remove(item.UID);
            }
            catch
            {
            }
            try
            {
                item.DestroyMe();
            }
            catch
            {
            }
            gc.itemList.Remove(item);
            gc.moneyList.Remove(item);
            gc.weaponList.Remove(item);
        }
        gc.itemDic.Clear();

        while (gc.wreckageList.Count > 0)
        {
            Item item = gc.wreckageList[0];
            try
            {
                item.DestroyMe();
            }
            catch
            {
            }
            gc.wreckageList.Remove(item);
        }

        for (int i = 0; i < gc.wreckageList2.Count; i++)
        {
            // Only the first 400 entries are recycled, with their sprite tint reset to white
            // first; the rest are destroyed. Example: with 450 entries, indices 0 to 399 go
            // through Recycle and 400 to 449 are destroyed.
            if (i < 400)
            {
                try
                {
                    gc.wreckageList2[i].GetComponent<tk2dSprite>().color = Color.white;
                    gc.wreckageList2[i].gameObject.Recycle();

                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    Destroy(gc.wreckageList2[i].gameObject);
                }
                catch
                {
                }
            }
        }

        gc.wreckageList2.Clear();


        while (gc.factoryItemList.Count > 0)
        {
            FactoryItem item = gc.factoryItemList[0];
            try
            {
                // A FactoryItem shares its game object with an Item, whose UID and DestroyMe are
                // used here. If that Item is missing, GetComponent returns null and the resulting
                // exception is swallowed.
                gc.playfieldObjectDic.Remove(item.gameObject.GetComponent<Item>().UID);
            }
            catch
            {
            }
            try
            {
                item.gameObject.GetComponent<Item>().DestroyMe();
            }
            catch
            {
            }
            gc.factoryItemList.Remove(item);
        }

        for (int i = 0; i < gc.floorDecalsList.Count; i++)
        {
            try
            {
                Destroy(gc.floorDecalsList[i]);
            }
            catch
            {
                
            }
        }

        gc.floorDecalsList.Clear();

        gc.extraObjectSprites.Clear();

        // Remove ConveyorBelt
        while (gc.conveyorBeltList.Count > 0)
        {
            // Conveyor belts and explosions follow the same pattern: destroy index 0, then remove
            // it by reference so the list shrinks even if DestroyMe throws.
            ConveyorBelt conveyorbelt = gc.conveyorBeltList[0];
            try
            {
                conveyorbelt.DestroyMe();
            }
            catch
            {
            }
            gc.conveyorBeltList.Remove(conveyorbelt);
        }

        // Remove Explosion
        while (gc.explosionList.Count > 0)
        {
            Explosion explosion = gc.explosionList[0];
            try
            {
                explosion.DestroyMe();
            }
            catch
            {
            }
            gc.explosionList.Remove(explosion);
        }

        // Started here but does nothing this frame. DestroyStuffLate yields before its first
        // statement, so its particle and fire cleanup runs only after ChangeLevel has returned.
        StartCoroutine(DestroyStuffLate());


        // Remove Bullet
        while (gc.bulletList.Count > 0)
        {
            // Bullets, gases, falling bombs, water and noise use the same destroy-then-remove
            // loop. Bullets and noise also have their lookup dictionaries cleared afterwards.
            Bullet bullet = gc.bulletList[0];
            try
            {
                bullet.DestroyMe();
            }
            catch
            {
            }
            gc.bulletList.Remove(bullet);
        }

        gc.bulletDic.Clear();

        // Remove Gas
        while (gc.gasesList.Count > 0)
        {
            Gas gas = gc.gasesList[0];
            try
            {
                gas.DestroyMe();
            }
            catch
            {
            }
            gc.gasesList.Remove(gas);
        }

        // Remove Bombs
        while (gc.bombsFallingList.Count > 0)
        {
            BombFalling bomb = gc.bombsFallingList[0];
            try
            {
                bomb.DestroyMe();
            }
            catch
            {
            }
            gc.bombsFallingList.Remove(bomb);
        }




        // Remove Water
        while (gc.watersList.Count > 0)
        {
            Water water = gc.watersList[0];
            try
            {
                water.DestroyMe();
            }
            catch
            {
            }
            gc.watersList.Remove(water);
        }

        // Remove Noise
        while (gc.noiseList.Count > 0)
        {
            Noise noise = gc.noiseList[0];
            try
            {
                noise.DestroyMe();
            }
            catch
            {
            }
            gc.noiseList.Remove(noise);
        }
        gc.noiseDic.Clear();


        // Remove ObjectInfo
        for (int i = 0; i < gc.objectInfoList.Count; i++)
        {
            try
            {
                // Recycles the entries of objectInfoList; the next loop then handles the full
                // objectInfoListAll.
                gc.objectInfoList[i].Recycle<ObjectInfo>();
            }
            catch
            {
                Debug.LogError("CATCHED");
            }
        }

        for (int i = 0; i < gc.objectInfoListAll.Count; i++)
        {
            try
            {
                ObjectInfo objInfo = gc.objectInfoListAll[i];
                if (objInfo != null)
                {
                    objInfo.canvas.enabled = false;
                    objInfo.isActive = false;
                    objInfo.fakeActive = false;
                    // External agents might have references on this object info. 
                    // So it should not be destroyed, in case of reference's info can be lost.
                    objInfo.SetupForDestroy();
                    // This edits objectInfoList, not objectInfoListAll, so the index walk over
                    // objectInfoListAll is unaffected.
                    gc.objectInfoList.Remove(objInfo);
                }
            }
            catch
            {
                Debug.LogError("Error Removing ObjectInfo");
            }
        }

        // Remove lights
        for (int i = 0; i < gc.lightRealsList.Count; i++)
        {
            try
            {
                // Lights named LightRealAgent are left untouched, RogueLight objects are
                // deactivated, and all other lights are destroyed. lightRealsList is emptied
                // afterwards in every case.
                if (gc.lightRealsList[i].name != "LightRealAgent" && gc.lightRealsList[i].name != "RogueLight")
                {
                    Destroy(gc.lightRealsList[i].gameObject);
                }
                else if (gc.lightRealsList[i].name == "RogueLight")
                {
                    gc.lightRealsList[i].gameObject.SetActive(false);
                }
            }
            catch
            {
            }
        }

        gc.lightRealsList.Clear();

        for (int i = 0; i < gc.lightRealsAmbientList.Count; i++)
        {
            try
            {
                // Every ambient light is destroyed, with no name exceptions.
                Destroy(gc.lightRealsAmbientList[i].gameObject);
            }
            catch
            {
            }
        }
        gc.lightRealsAmbientList.Clear();

        // Soundhelper
        for (int i = 0; i < gc.soundHelperList.Count; i++)
        {
            try
            {

                // Each sound helper's go object is recycled.
                gc.soundHelperList[i].go.Recycle();
            }
            catch
            {
            }
        }

        // Remove StatusText
        for (int i = 0; i < gc.statusTextList.Count; i++)
        {
            StatusText st = gc.statusTextList[0];
            try
            {
                st.DestroyMe();
            }
            catch
            {
            }
        }

        // Quest stuff here
        for (int i = 0; i < gc.questMarkerList.Count; i++)
        {
            try
            {
                // Large and small quest markers are destroyed and both lists emptied.
                Destroy(gc.questMarkerList[i].gameObject);
            }
            catch
            {
            }
        }
        gc.questMarkerList.Clear();

        for (int i = 0; i < gc.questMarkerSmallList.Count; i++)
        {
            try
            {
                Destroy(gc.questMarkerSmallList[i].gameObject);
            }
            catch
            {
            }
        }
        gc.questMarkerSmallList.Clear();


        // Patrolpoints
        foreach (PatrolPoint pp in gc.patrolPointList)
        {
            try
            {
                // Patrol points, holes, level chunks, floor penalties and owner-property texts are
                // each destroyed and their lists emptied. Each Destroy has its own try, so one bad
                // entry does not stop its loop.
                Destroy(pp.gameObject);
            }
            catch
            {
            }
        }
        gc.patrolPointList.Clear();

        // Holes
        foreach (Hole h in gc.holeList)
        {
            try
            {
                Destroy(h.gameObject);
            }
            catch
            {
            }
        }
        gc.holeList.Clear();

        // Level Chunks
        for (int i = 0; i < gc.loadLevel.levelChunks.Count; i++)
        {
            try
            {
                Destroy(gc.loadLevel.levelChunks[i].gameObject);
            }
            catch
            {
            }
        }
        gc.loadLevel.levelChunks.Clear();

        // floorPenalties
        foreach (GameObject floorPenalty in gc.floorPenaltiesList)
        {
            try
            {
                Destroy(floorPenalty);
            }
            catch
            {
            }
        }
        gc.floorPenaltiesList.Clear();


        // ownerProperty
        foreach (GameObject texts in gc.ownerPropertyList)
        {
            try
            {
                Destroy(texts);
            }
            catch
            {
            }
        }
        gc.ownerPropertyList.Clear();



        // Particles
        foreach (Transform transf in gc.particleEffectsNest.transform)
        {
            try
            {
                // Object.Destroy is deferred to the end of the frame, so destroying children while
                // enumerating particleEffectsNest.transform does not change the child set
                // mid-loop.
                Destroy(transf.gameObject);
            }
            catch
            {
            }
        }


        // Clear everything used for game...
        foreach (KeyValuePair<int, PlayfieldObject> kvp in gc.playfieldObjectDic)
        {
            PlayfieldObject myPlayfieldObject = kvp.Value;

            // Only Agent-type entries are destroyed here, only without agent pools, and never when
            // dontDestroyOnLevelEnd is set. The null check uses Unity's overloaded comparison, so
            // already destroyed objects are skipped.
            if (myPlayfieldObject != null)
            {
                if (!myPlayfieldObject.dontDestroyOnLevelEnd)
                {
                    if (myPlayfieldObject.playfieldObjectType == "Agent" && !gc.agentPools)
                    {
                        Destroy(myPlayfieldObject);
                    }
                }
            }
        }
        gc.playfieldObjectDic.Clear();

        try
        {
            // Player indicator and operating bar objects are destroyed for each entry in
            // playerAgentList. This runs before that list is cleared further down.
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                try{
                    if (gc.playerAgentList[i].playerIndicator != null)
                    {
                        Destroy(gc.playerAgentList[i].playerIndicator.gameObject);
                    }
                }
                catch
                {
                    Debug.LogError("Error Destroying PlayerIndicator for: " + gc.playerAgentList[i]);
                }

                try
                {
                    if (gc.playerAgentList[i].operatingBar != null)
                    {
                        Destroy(gc.playerAgentList[i].operatingBar.gameObject);
                    }
                }
                catch
                {
                    Debug.LogError("Error Destroying OperatingBar for: " + gc.playerAgentList[i]);
                }
                
            }
        }
        catch
        {
        }

        // Quest state returns to its per-level defaults; questTriesTotal and totalQuests restart
        // at 4 rather than 0.
        gc.quests.mainQuestList.Clear();
        gc.quests.unchangingQuestList.Clear();
        gc.quests.questItemsGiven.Clear();
        gc.quests.questRetrieveItemsGiven.Clear();
        gc.quests.levelQuestTypes.Clear();
        gc.quests.settingUpQuests = false;        
        gc.quests.questTriesMain = 0;
        gc.quests.numQuests = 0;
     
        gc.quests.floorComplete = false;
  
        gc.quests.secretWerewolfAssigned = false;
        gc.quests.createdAssassinTargets = false;


        gc.quests.questTriesTotal = 4;
        gc.quests.totalQuests = 4;
        gc.quests.oneQuest = string.Empty;

        gc.quests.bigQuestObjectList.Clear();
        gc.quests.determinedIfCanHaveBigQuests = false;
        gc.quests.canHaveBigQuestsAllPlayers = false;

        // Reset questslots
        try
        {
            // Each quest slot drops its quest reference. A missing quest sheet throws, and the
            // exception is swallowed.
            for (int i = 0; i < gc.mainGUI.questSheetScript.questSlot.Length; i++)
            {
                gc.mainGUI.questSheetScript.questSlot[i].myQuest = null;

            }
        }
        catch { }


        // LevelFeelings
        gc.levelFeelingsScript.startFeeling = false;
        gc.levelFeelingsScript.awoken = false;

        try
        {
            // Vector4.zero converts implicitly to a Color with every channel at 0, so the floor
            // cover becomes fully transparent.
            gc.levelFeelingsScript.floorCover.color = Vector4.zero;
        }
        catch { }
        // Stopping its coroutines and cancelling its Invoke calls keeps the old level's feeling
        // effects from firing into the next level.
        gc.levelFeelingsScript.StopAllCoroutines();
        gc.levelFeelingsScript.CancelInvoke();
        gc.levelFeelingsScript.giantBombsExploded = false;

        // Spawner
        gc.spawnerDic.Clear();
        gc.spawnerBasicList.Clear();

        // Spawner and LoadLevel
        gc.loadLevel.spawners.Clear();
        gc.loadLevel.spawnersBasic.Clear();


        // Clear out Loadlevel variables
        gc.loadLevel.hasSetLevelTheme = false;
        gc.loadLevel.levelSizeModifier = 0;
        // levelSizeAxis is not reset, so the pixel size, chunk grid and tile grid are all rebuilt
        // from its current value. Example: levelSizeAxis 10 gives 10 * 16 * 0.64 = 102.4.
        gc.loadLevel.levelSizePixels = gc.loadLevel.levelSizeAxis * 16 * 0.64f;
        gc.loadLevel.levelSize = 0;
        gc.loadLevel.mapSizeDetermined = false;
        gc.loadLevel.curMapChunk = 0;
        gc.loadLevel.mapChunksAdded = 0;
        gc.loadLevel.chunkDx = 0;
        gc.loadLevel.chunkDy = 0;
        gc.loadLevel.chunksInLevel.Clear();
        gc.loadLevel.usedChunksThisLevel.Clear();
        gc.loadLevel.usedChunksThisLevelBasic.Clear();
        gc.loadLevel.usedChunksBeforeLevelLoad.Clear();
        gc.loadLevel.doorsMakeHard.Clear();

        // A new levelSizeAxis-square array is filled with fresh MapChunk objects, so no cell is
        // null when the next level is generated.
        gc.loadLevel.mapChunkArray = new MapChunk[gc.loadLevel.levelSizeAxis, gc.loadLevel.levelSizeAxis];

        for (int x = 0; x < gc.loadLevel.levelSizeAxis; x++)
        {
            for (int y = 0; y < gc.loadLevel.levelSizeAxis; y++)
            {
                gc.loadLevel.mapChunkArray[x, y] = new MapChunk();
            }

        }

        gc.loadLevel.staticChunk = null;
        gc.loadLevel.levelNorth = 5;
        gc.loadLevel.levelSouth = 5;
        gc.loadLevel.levelEast = 5;
        gc.loadLevel.levelWest = 5;

        gc.loadLevel.totalAISpeedOffset = 0f;
        gc.loadLevel.curAIOffsetGroup = 0;
        // Exactly six AI offset groups are cleared. A missing or null group throws, and the catch
        // skips it.
        for(int i = 0; i < 6; i++){
            try{
                gc.loadLevel.AIOffsetGroups[i].Clear();
            }
            catch
            {
            }
        }

        if (!gc.serverPlayer)
        {
            // Any instance that is not the server records that it has passed its first level.
            gc.loadLevel.passedFirstLevelClient = true;
        }

        gc.loadLevel.spawnFromPreviousLevel = false;

        gc.loadLevel.creatingMultPlayerAgent = false;
        gc.loadLevel.recentlyStartedLevel = false;

        gc.loadLevel.readyForSetupMore2 = false;
        gc.loadLevel.startedLoadStuff2 = false;
        gc.loadLevel.startedSetupMore = false;
        gc.loadLevel.startedSetupMore3 = false;
        gc.loadLevel.startedSetupMore4 = false;


        gc.loadLevel.setupInitialWalls = false;



        gc.loadLevel.placedDeportationCenter = false;
        gc.loadLevel.placedConfiscationCenter = false;
        gc.loadLevel.placedMayorOffice = false;
        gc.loadLevel.placedMayorHouse = false;
        gc.loadLevel.placedPodiumPark = false;


        gc.loadLevel.oneOfEachList.Clear();
        gc.loadLevel.settingNewLightingRenderer = false;
        gc.loadLevel.squareMap = false;
        gc.loadLevel.hasLakes = false;
        gc.loadLevel.hasLockdownWalls = false;
        gc.loadLevel.hasFlameGrates = false;
        gc.loadLevel.hasTracks = false;
        gc.loadLevel.quickGame = false;
        gc.loadLevel.continueGame = false;
        gc.loadLevel.switchingLevel = false;
        gc.loadLevel.switchLevelMessage = string.Empty;
        gc.loadLevel.restartingGame = false;
        gc.loadLevel.didComeFromElevator = false;
        gc.loadLevel.replaceCopWithGangbanger = false;
        gc.loadLevel.allChunksFilled = false;

        gc.loadLevel.setSecretWerewolf = false;
        gc.loadLevel.setArsonist = false;
        gc.loadLevel.shapeshifterSpawned = false;
        gc.loadLevel.waitingForCompletedRebuildChangedObjectsOverTime = false;
        gc.loadLevel.mustInvalidateSave = false;
        gc.loadLevel.mustDepleteContinue = false;

        try
        {
            // The stop is wrapped so that a failure here does not end the transition.
            gc.loadLevel.StopCoroutine(gc.loadLevel.AIOffsetGroupsCoroutine);
        }
        catch { }


        // TileInfo
        gc.tileInfo.tileArray = new TileData[gc.loadLevel.levelSizeAxis * 16, gc.loadLevel.levelSizeAxis * 16];

        // Every cell of a (levelSizeAxis * 16)-square grid gets new TileData, and tile -1 is
        // written to the wall layer, wall-top layers 0 to 9, four floor maps, and the liquid,
        // shadow, outside and overlay maps. Example: levelSizeAxis 10 gives a 160 by 160 grid of
        // 25,600 cells.
        for (int x = 0; x < (gc.loadLevel.levelSizeAxis * 16); x++)
        {
            for (int y = 0; y < (gc.loadLevel.levelSizeAxis * 16); y++)
            {
                gc.tileInfo.tileArray[x, y] = new TileData();
                gc.tileInfo.tilemapWalls.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 1, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 2, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 3, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 4, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 5, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 6, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 7, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 8, -1);
                gc.tileInfo.tilemapWallTops.SetTile(x, y, 9, -1);
                gc.tileInfo.tilemapFloors.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapFloors2.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapFloors3.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapFloors4.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapLiquid.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapShadows.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapOutsideE.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapOutsideW.SetTile(x, y, 0, -1);
                gc.tileInfo.tilemapOverlays.SetTile(x, y, 0, -1);

            }
        }

        // Multiplayer fail-safe coroutines from the old level are stopped.
        gc.multFailSafes.StopAllCoroutines();

        // Wall, lake, ooze, door, window and conveyor bookkeeping from the old level is wiped so
        // that tile setup for the next level starts empty.
        gc.tileInfo.wallsDirtied = false;
        gc.tileInfo.numWallsDirtied = 0;
        gc.tileInfo.prisonsBroken.Clear();

        gc.tileInfo.destroyedWalls.Clear();

        gc.tileInfo.lakeTiles.Clear();
        gc.tileInfo.lakeLightLocations.Clear();
        gc.tileInfo.changedLakeColor.Clear();
        gc.tileInfo.changedLakeColorTiles.Clear();
        gc.tileInfo.oilTiles.Clear();
        gc.tileInfo.waterTiles.Clear();
        gc.tileInfo.oozeTiles.Clear();
        gc.tileInfo.oozeEdges.Clear();

        gc.tileInfo.doorPositions.Clear();
        gc.tileInfo.windowPositionsEW.Clear();
        gc.tileInfo.windowPositionsNS.Clear();

        gc.tileInfo.simpleObjects.Clear();
        gc.tileInfo.simpleObjectPositions.Clear();
        gc.tileInfo.doorLightObstacles.Clear();

        gc.tileInfo.conveyorBeltList.Clear();
        gc.tileInfo.minimapUpdates.Clear();
        gc.tileInfo.lightsOffList.Clear();
        gc.tileInfo.lockdownZones.Clear();
        gc.tileInfo.conveyorBeltPosition = 0;
        gc.tileInfo.justSetWallTop = false;
        gc.tileInfo.endOfFrameBuild = false;
        gc.tileInfo.endOfFrameSetupTiles.Clear();
        gc.tileInfo.justSettingUpWindow = false;
        gc.tileInfo.cantRegen = false;
        gc.tileInfo.lakeN = 0;
        gc.tileInfo.lakeS = 0;
        gc.tileInfo.lakeE = 0;
        gc.tileInfo.lakeW = 0;
        gc.tileInfo.lakeNTile = 0;
        gc.tileInfo.lakeSTile = 0;
        gc.tileInfo.lakeETile = 0;
        gc.tileInfo.lakeWTile = 0;
        gc.tileInfo.oozeMinimapCount = 0;
        gc.tileInfo.origX = 0;
        gc.tileInfo.origY = 0;





        // Clock
        gc.clock.clockText.text = string.Empty;
        gc.clock.timeLeft = 0f;
        gc.clock.prevMinutes = string.Empty;
        gc.clock.prevSeconds = string.Empty;
        gc.clock.flashing = false;
        gc.clock.reachedZero = false;
        gc.clock.countingDown = false;
        gc.clock.startFindServerAgent = false;
        gc.clock.clockFlashing = false;

        // The clock is activated before its coroutines are stopped. Its text, timer and flags are
        // already blank, so it enters the next level at zero and not counting down.
        gc.clock.gameObject.SetActive(true);
        gc.clock.StopAllCoroutines();



        // Remove  Music, And Stop Fading
        if (gc.audioHandler.musicFadeCoroutine != null)
        {
            // The music player is stopped only when a fade-out or fade-in coroutine is running;
            // otherwise music keeps playing through the transition.
            gc.audioHandler.StopCoroutine(gc.audioHandler.musicFadeCoroutine);
            gc.musicPlayer.Stop();
        }
        if (gc.audioHandler.musicFadeInCoroutine != null)
        {
            gc.audioHandler.StopCoroutine(gc.audioHandler.musicFadeInCoroutine);
            gc.musicPlayer.Stop();
        }

        gc.audioHandler.fadeOutMusic = 0f;
        gc.audioHandler.fadeInMusic = 0f;






        // Sounds
        gc.audioHandler.soundsPlaying.Clear();
        gc.audioHandler.soundsPlayingRecently.Clear();
        gc.audioHandler.preventPlaying.Clear();

        // Quest Coroutines

        for (int i = 0; i < gc.quests.questCoroutineList.Count; i++)
        {
            try
            {
                // Each quest coroutine is stopped through this component's StopCoroutine, and the
                // list is cleared afterwards.
                StopCoroutine(gc.quests.questCoroutineList[i]);
            }
            catch
            {

            }

        }
        gc.quests.questCoroutineList.Clear();

        // GUI resets run only once gc.awakenedObjects is set. Per-player GUIs follow the player
        // count; for coop that means mainGUI and mainGUI2.
        if (gc.awakenedObjects)
        {
            gc.mainGUI.HideEverything();

            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.HideEverything();
            }                
            if (gc.fourPlayerMode)
            {
                gc.mainGUI3.HideEverything();
                gc.mainGUI4.HideEverything();
            }
                

            gc.worldSpaceGUI.HideEverything();
            gc.mainGUI.HideStatsScreen();

            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.HideStatsScreen();
            }                
            if (gc.fourPlayerMode)
            {
                gc.mainGUI3.HideStatsScreen();
                gc.mainGUI4.HideStatsScreen();
            }
                

            gc.mainGUI.overInterface = false;
            gc.worldSpaceGUI.overInterface = false;
            gc.worldSpaceGUI.didSetStartingInfoRevert = false;

            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.overInterface = false;
                gc.worldSpaceGUI2.overInterface = false;
                gc.worldSpaceGUI2.didSetStartingInfoRevert = false;
            }                
            if (gc.fourPlayerMode)
            {
                gc.mainGUI3.overInterface = false;
                gc.mainGUI4.overInterface = false;
                gc.worldSpaceGUI3.overInterface = false;
                gc.worldSpaceGUI4.overInterface = false;
                gc.worldSpaceGUI3.didSetStartingInfoRevert = false;
                gc.worldSpaceGUI4.didSetStartingInfoRevert = false;
            }
                

            if (gc.mainGUI.invInterface != null)
            {
                foreach (InvSlot o in gc.mainGUI.invInterface.Slots)
                {
                    // Clearing overSlot on every inventory slot keeps the last level's hover state
                    // from carrying over.
                    o.overSlot = false;
                }
            }
            
            if(gc.coopMode || gc.fourPlayerMode){
                if (gc.mainGUI2.invInterface != null)
                {
                    foreach (InvSlot o in gc.mainGUI2.invInterface.Slots)
                    {
                        o.overSlot = false;
                    }
                }
            }
                
            if (gc.fourPlayerMode)
            {
                if (gc.mainGUI3.invInterface != null)
                {
                    foreach (InvSlot o in gc.mainGUI3.invInterface.Slots)
                    {
                        o.overSlot = false;
                    }
                }
                if (gc.mainGUI4.invInterface != null)
                {
                    foreach (InvSlot o in gc.mainGUI4.invInterface.Slots)
                    {
                        o.overSlot = false;
                    }
                }
            }

            try
            {
                // Each buff-display removal has its own try, so a missing armor or ability entry
                // does not block the others.
                gc.playerAgent.inventory.buffDisplay.RemoveArmor("Armor");
            }
            catch { }
            try
            {
                gc.playerAgent.inventory.buffDisplay.RemoveArmor("ArmorHead");
            }
            catch { }
            try
            {
                gc.playerAgent.inventory.buffDisplay.RemoveSpecialAbility();
            }
            catch { }


            if (gc.coopMode || gc.fourPlayerMode)
            {
                try
                {
                    gc.playerAgent2.inventory.buffDisplay.RemoveArmor("Armor");
                }
                catch { }
                try
                {
                    gc.playerAgent2.inventory.buffDisplay.RemoveArmor("ArmorHead");
                }
                catch { }
                try
                {
                    gc.playerAgent2.inventory.buffDisplay.RemoveSpecialAbility();
                }
                catch { }
            }
                
            if (gc.fourPlayerMode)
            {
                try
                {
                    gc.playerAgent3.inventory.buffDisplay.RemoveArmor("Armor");
                }
                catch { }
                try
                {
                    gc.playerAgent3.inventory.buffDisplay.RemoveArmor("ArmorHead");
                }
                catch { }
                try
                {
                    gc.playerAgent3.inventory.buffDisplay.RemoveSpecialAbility();
                }
                catch { }
                try
                {
                    gc.playerAgent4.inventory.buffDisplay.RemoveArmor("Armor");
                }
                catch { }
                try
                {
                    gc.playerAgent4.inventory.buffDisplay.RemoveArmor("ArmorHead");
                }
                catch { }
                try
                {
                    gc.playerAgent4.inventory.buffDisplay.RemoveSpecialAbility();
                }
                catch { }
            }

            // make sure player markers get turned on
            gc.minimap.playerMarker.gameObject.SetActive(true);
            gc.minimapBig.playerMarker.gameObject.SetActive(true);

            // Minimap markers 2 to 4 are switched on by the same player-count rule as the GUIs.
            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.minimap.playerMarker2.gameObject.SetActive(true);
                gc.minimapBig.playerMarker2.gameObject.SetActive(true);
            }                
            if (gc.fourPlayerMode)
            {
                gc.minimap.playerMarker3.gameObject.SetActive(true);
                gc.minimapBig.playerMarker3.gameObject.SetActive(true);
                gc.minimap.playerMarker4.gameObject.SetActive(true);
                gc.minimapBig.playerMarker4.gameObject.SetActive(true);
            }
                

            // FOR TITLESCREEN

            gc.mainGUI.questNotification.messageOnScreen = false;
            // Notification flags are cleared before AnimationCompleted and StopAllCoroutines run,
            // and continues restarts at 0.
            gc.mainGUI.questNotification.showedFloorComplete = false;
            gc.mainGUI.questNotification.deathAnimationComplete = false;
            gc.mainGUI.questNotification.deathSequenceBegan = false;
            gc.mainGUI.questNotification.gameIsOver = false;
            gc.mainGUI.questNotification.continues = 0;
            gc.mainGUI.questNotification.showedLevelStart = false;
            gc.mainGUI.questNotification.showingLevelFeeling = false;
            gc.mainGUI.questNotification.canStopAnim = false;
            gc.mainGUI.questNotification.showingWinMessage = false;
            gc.mainGUI.questNotification.showingBigQuestCompleteMessage = false;
            gc.mainGUI.questNotification.showedBigQuestCompleteMessage = false;
            gc.mainGUI.questNotification.showingSoon = false;
            gc.mainGUI.questNotification.AnimationCompleted();
            gc.mainGUI.questNotification.StopAllCoroutines();
            // GameObject.Find only returns active objects. If no active
            // QuestNotificationInFrontHolder exists, reading its transform throws here, outside
            // any try, and ChangeLevel stops before the reset finishes.
            gc.mainGUI.questNotification.transform.SetParent(GameObject.Find("QuestNotificationInFrontHolder").transform);
            gc.mainGUI.questNotification.setContinues = -99;

            // The fader is set to opaque black but with alpha 0 and its Animator off, so it stays
            // invisible until something raises the alpha.
            gc.mainGUI.fader2.GetComponent<Animator>().enabled = false;
            gc.mainGUI.fader2.GetComponent<CanvasGroup>().alpha = 0f;
            gc.mainGUI.fader2.GetComponent<UnityEngine.UI.Image>().color = new Color32(0, 0, 0, 255);
            gc.mainGUI.statsScreenScript.RevertValues();

            gc.mainGUI.scrollingMenuScript.hasSetupLoadouts = false;
            gc.mainGUI.scrollingMenuScript.twitchCountdownOn = false;
            gc.mainGUI.scrollingMenuScript.twitchCountdownWasOn = false;

            if (gc.coopMode || gc.fourPlayerMode)
            {
                gc.mainGUI2.statsScreenScript.RevertValues();
                gc.mainGUI2.scrollingMenuScript.hasSetupLoadouts = false;
                gc.mainGUI2.scrollingMenuScript.twitchCountdownOn = false;
                gc.mainGUI2.scrollingMenuScript.twitchCountdownWasOn = false;

            }
            if (gc.fourPlayerMode)
            {
                gc.mainGUI3.statsScreenScript.RevertValues();
                gc.mainGUI4.statsScreenScript.RevertValues();
                // The personal scrolling menus of all four GUIs are reset only in four-player
                // mode.
                gc.mainGUI.scrollingMenuPersonalScript.hasSetupLoadouts = false;
                gc.mainGUI2.scrollingMenuPersonalScript.hasSetupLoadouts = false;
                gc.mainGUI3.scrollingMenuPersonalScript.hasSetupLoadouts = false;
                gc.mainGUI4.scrollingMenuPersonalScript.hasSetupLoadouts = false;

                gc.mainGUI.scrollingMenuPersonalScript.twitchCountdownOn = false;
                gc.mainGUI2.scrollingMenuPersonalScript.twitchCountdownOn = false;
                gc.mainGUI3.scrollingMenuPersonalScript.twitchCountdownOn = false;
                gc.mainGUI4.scrollingMenuPersonalScript.twitchCountdownOn = false;

                gc.mainGUI.scrollingMenuPersonalScript.twitchCountdownWasOn = false;
                gc.mainGUI2.scrollingMenuPersonalScript.twitchCountdownWasOn = false;
                gc.mainGUI3.scrollingMenuPersonalScript.twitchCountdownWasOn = false;
                gc.mainGUI4.scrollingMenuPersonalScript.twitchCountdownWasOn = false;
            }
            // Only startingInfo is null-checked; startingInfo2 is deactivated together with it.
            if (gc.worldSpaceGUI.startingInfo != null)
            {
                gc.worldSpaceGUI.startingInfo.gameObject.SetActive(false);
                gc.worldSpaceGUI.startingInfo2.gameObject.SetActive(false);
            }


            // Setups for Title Screen
            gc.menuGUI.endedGame = false;
            // Menu flags return to their title-screen defaults.
            gc.menuGUI.demoOver = false;
            gc.menuGUI.firstStartup = false;
            gc.menuGUI.startingGame = false;
            gc.menuGUI.canResumeSavedGame = false;
            gc.menuGUI.canResumeSavedMultGame = false;
            gc.menuGUI.onFirstUserSelect = false;
        }


        // Destroy cinematic stuff
        if (gc.cinematic)
        {
            // An active cinematic is ended after its dialogue box is hidden and the interface is
            // shown again.
            gc.mainGUI.HideDialogueBox();
            gc.cinematics.ShowInterface();
            gc.cinematics.EndCinematic();
        }

        // Setup stuff for tutorial
        if (gc.tutorial.enabled)
        {
            gc.tutorial.StopAllCoroutines();
            gc.SetVersionText();

            try
            {
                gc.mainGUI.HideDialogueBox();
            }
            catch { }
            // gc.playerAgent is still set at this point and is nulled further down, so this check
            // must stay above that step. The cursor is shown only for keyboard players.
            if (gc.playerAgent.controllerType == "Keyboard")
            {
                gc.SetCursorVisible(true);
            }
            gc.hideCursor = false;
        }
        if (gc.ending.enabled)
        {
            gc.ending.StopAllCoroutines();

            try
            {
                gc.mainGUI.HideDialogueBox();
            }
            catch { }
        }
        gc.cinematics.cinematicPart = 0;
        gc.cinematics.cinematicPlayer = null;
        gc.cinematics.currentCinematic = string.Empty;
        gc.cinematics.canSkip = false;
        // Ending and tutorial are switched off after their cleanup above, whether or not they were
        // enabled.
        gc.ending.enabled = false;
        gc.ending.endingState = 0;
        gc.tutorial.enabled = false;
        gc.ending.badEnding = false;

        gc.spawnerMain.StopAllCoroutines();

        gc.rnd.loadedRandomness = false;
        gc.rnd.loadedRandomnessEarly = false;
        gc.rnd.setupRandomness = false;
        // New dictionary instances replace the random tables, so any holder of the old ones keeps
        // those old instances.
        gc.rnd.randomListTable = new Dictionary<string, RandomList>();
        gc.rnd.randomListTableStatic = new Dictionary<string, RandomList>();
        gc.rnd.dontAddToStatic = false;



        // For title screen setup
        if (gc.menuGUI.titleScreen)
        {
            // Camera layers and interface sizes are restored only when heading back to the title
            // screen.
            gc.cameraScript.ChangeLayersBack();
            gc.cameraScript.ChangeInterfaceSizes();
        }


        gc.noCameraSwitch = false;
        gc.secondaryTimeScale = -1f;


        // Player references are cleared only after every step above that reads them. The
        // multiplayer branch below reads gc.playerAgent again after CreateMainPlayerAgent has run.
        gc.playerAgent = null;
        gc.playerAgent2 = null;
        gc.playerAgent3 = null;
        gc.playerAgent4 = null;
        gc.playerAgentList.Clear();


        //Reset save node stuff
        Pathfinding.NavGraph AdditionalMap = AstarPath.active.graphs [0] as Pathfinding.NavGraph;
		// Every node of the first A* graph goes back to tag 0, penalty 0 and walkable. Returning
		// true keeps GetNodes visiting the remaining nodes.
		AdditionalMap.GetNodes(node => 
			{
				node.Tag = 0;
                node.Penalty = 0;
				node.Walkable = true;
				return true;
			});


		// This stops coroutines on the GameController component only. DestroyStuffLate and the
		// WaitForRealStart started below run on this component and are not affected.
		gc.StopAllCoroutines ();
        // Forces a managed collection and starts unloading assets that nothing references, now
        // that the old level's objects and lists have been released.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        Debug.Log("------- LEVEL TRANSITION -------");
        gc.loadComplete = false;
        gc.loadCompleteEarly = false;
        gc.loadCompleteReally = false;
        gc.gameEventsStarted = false;
        gc.levelEnded = false;

        gc.finishedLevel = false;
        gc.finishedLevelPlayer = null;
        gc.timeSinceLoad = 0f;
        gc.clientLevelChange = false;
        if (gc.debugMode && gc.originalLevelFeeling != string.Empty && gc.originalLevelFeeling != null)
        {
            // In debug mode, a non-empty originalLevelFeeling is restored; in any other case the
            // feeling is set to an empty string.
            gc.levelFeeling = gc.originalLevelFeeling;
        }
        else
        {
            gc.levelFeeling = string.Empty;
        }
        gc.waitingForHostToSelect = false;
        gc.justFinishedTutorial = false;
        gc.tutorialSeeDoctor = false;
        gc.clientControlling = false;
        gc.hideCursor = false;
        gc.levelHasGlassWall = false;
        gc.lockdown = false;
        gc.policeLockdown = false;
        gc.wanderersNeedRepath = false;
        gc.justEndedLockdown = false;
        gc.stopThreeDSounds = false;
        gc.didWaitForRealStart = false;

        if (gc.cameraContainer.activeSelf)
        {
            // ChangeLayers(false) is called only for camera containers that are currently active.
            gc.cameraScript.ChangeLayers(false);
        }
        if (gc.cameraContainerS1.activeSelf)
        {
            gc.cameraScriptS1.ChangeLayers(false);
        }
        if (gc.cameraContainerS2.activeSelf)
        {
            gc.cameraScriptS2.ChangeLayers(false);
        }
        if (gc.cameraContainerS3.activeSelf)
        {
            gc.cameraScriptS3.ChangeLayers(false);
        }
        if (gc.cameraContainerS4.activeSelf)
        {
            gc.cameraScriptS4.ChangeLayers(false);
        }

        if (gc.menuGUI.titleScreen)
        {
            // On the title screen the transition ends in the main menu; otherwise the loading bar
            // is filled, the main player is created, and the real start is awaited.
            gc.ReturnToMainMenu();
        }
        else
        {
            gc.proTip.loadAmount = 1f;
            gc.proTip.IncreaseLoadAmount();
            gc.CreateMainPlayerAgent();
            // WaitForRealStart is started on this component after gc.StopAllCoroutines, so that
            // stop does not affect it.
            StartCoroutine(gc.WaitForRealStart());

            if (gc.multiplayerMode)
            {
                if (gc.loadPoolsScene)
                {
                    // With the pools scene loaded, the player agents now held in gc are reset
                    // through ResetAgent. Without it, each one is destroyed by DestroyAgentLate
                    // once level setup has progressed.
                    gc.poolsScene.ResetAgent(gc.playerAgent);

                    if (gc.coopMode || gc.fourPlayerMode)
                    {
                        gc.poolsScene.ResetAgent(gc.playerAgent2);
                    }
                    if (gc.fourPlayerMode)
                    {
                        gc.poolsScene.ResetAgent(gc.playerAgent3);
                        gc.poolsScene.ResetAgent(gc.playerAgent4);
                    }
                        
                }
                else
                {
                    StartCoroutine(DestroyAgentLate(gc.playerAgent));

                    if (gc.coopMode || gc.fourPlayerMode)
                    {
                        StartCoroutine(DestroyAgentLate(gc.playerAgent2));
                    }
                    if (gc.fourPlayerMode)
                    {
                        StartCoroutine(DestroyAgentLate(gc.playerAgent3));
                        StartCoroutine(DestroyAgentLate(gc.playerAgent4));
                    }
                        
                }

                // Every multiplayer instance starts the new level on the network manager; only the
                // server adds the players.
                gc.networkManagerExtra.StartNewLevel();

                if (gc.serverPlayer)
                {
                    gc.networkManagerExtra.AddPlayersNewLevel();
                }

            }
        }
        

        // These lines run on both paths. The home-base flag is consumed, the transition flag
        // drops, and levelJustTransitioned stays true until DestroyStuffLate resumes on the next
        // frame.
        gc.justCameFromHomeBase = false;
        gc.levelTransitioning = false;
        gc.levelJustTransitioned = true;

    }

    /// <summary>
    /// Finishes particle and fire cleanup over two frames. The first yield lets ChangeLevel return
    /// and the frame's deferred Destroy calls complete; the second gives particle destruction a
    /// frame before the last fire sweep.
    /// </summary>
    IEnumerator DestroyStuffLate()
    {
        yield return null;
        // This is cleared one frame after ChangeLevel set it true, so levelJustTransitioned is
        // visible to a single frame's updates.
        gc.levelJustTransitioned = false;

        // Tracked particles are destroyed first. The scans below catch particle effects outside
        // the list: active ones are recycled, then whatever is still found is destroyed.
        for (int i = 0; i < gc.particleEffectsList.Count; i++)
        {
            try
            {
                Debug.LogError("Destroying Particle 0: " + gc.particleEffectsList[i]);
                Destroy(gc.particleEffectsList[i].gameObject);
            }
            catch
            {
            }
        }
        gc.particleEffectsList.Clear();

        // remove potential extra particles... 
        ParticleEffect[] extraParticles = FindObjectsOfType<ParticleEffect>();
        if (extraParticles.Length > 0)
        {
            Debug.LogError("Extra Particles: " + extraParticles.Length);
            for (int i = 0; i < extraParticles.Length; i++)
            {

                if (extraParticles[i].gameObject.activeSelf)
                {
                    Debug.LogError("Destroying Particle 1: " + extraParticles[i]);

                    try
                    {
                        extraParticles[i].gameObject.Recycle();
                    }
                    catch
                    {
                    }
                }
            }
        }
        // remove potential extra particles... such as flashlight
        extraParticles = FindObjectsOfType<ParticleEffect>();
        if (extraParticles.Length > 0)
        {

            Debug.LogError("Extra Particles 2: " + extraParticles.Length);
            // No activeSelf check here; every particle effect this scan returns is destroyed.
            for (int i = 0; i < extraParticles.Length; i++)
            {
                Debug.LogError("Destroying Particle 2: " + extraParticles[i]);

                try
                {
                    Destroy(extraParticles[i].gameObject);
                }
                catch
                {
                }
            }
        }
        // Any child still under particleEffectsNest is destroyed as well, as in ChangeLevel.
        foreach (Transform child in gc.particleEffectsNest.transform)
        {
            Debug.LogError("Destroying Particle 2: " + child);
            try
            {
                Destroy(child.gameObject);
            }
            catch
            {
            }
        }

        // wait another frame for stuff from destruction of particles
        yield return null;

        // remove potential extra fires... 
        Fire[] extraFires = FindObjectsOfType<Fire>();
        // A final fire sweep after particle destruction has had a frame. Each active fire is
        // logged with its references and destroyed directly.
        if (extraFires.Length > 0)
        {
            Debug.LogError("Extra Fires 3: " + extraFires.Length);
            for (int i = 0; i < extraFires.Length; i++)
            {
                if (extraFires[i].gameObject.activeSelf)
                {
                    Debug.LogError(extraFires[i] + " - " + extraFires[i].UID + " - " + extraFires[i].objectReal + " - " + extraFires[i].agent + " - " + extraFires[i].burningObject + " - " + extraFires[i].burningObjectAgent + " - " + extraFires[i].burningObjectItem + " - " + extraFires[i].burningObjectWall + " - " + extraFires[i].burningObjectObjectReal + " -  - " + extraFires[i].sourceObject);

                    Destroy(extraFires[i].gameObject);
                }
            }
        }


    }

    /// <summary>
    /// Destroys myAgent once the new level has progressed far enough. After one frame, a server
    /// waits for loadLevel.startedSetupMore and a client waits for gameEventsStarted, counting the
    /// frames spent waiting.
    /// </summary>
    IEnumerator DestroyAgentLate(Agent myAgent)
    {
        yield return null;

        int myCycles = 0;
        // The condition is rechecked once per frame. Example: if it is unmet at the first two
        // checks and met at the third, CYCLES: 2 is logged. If the flag never turns true, the
        // coroutine keeps waiting.
        while ((gc.serverPlayer && !gc.loadLevel.startedSetupMore) || (!gc.serverPlayer && !gc.gameEventsStarted))
        {
            myCycles++;
            yield return null;
        }
        Debug.LogError("CYCLES: "+myCycles);

        // Unity's null check treats an already destroyed agent as null, so an agent removed in the
        // meantime is skipped.
        if (myAgent != null)
        {
            Destroy(myAgent.gameObject);
        }
    }
    
}
