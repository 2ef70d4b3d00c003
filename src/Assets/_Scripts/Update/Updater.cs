/*
 * Runs the per-frame work for agents, world objects, items, effects and the interface from one
 * MonoBehaviour, rather than through each object's own Unity callbacks. It caches the shared
 * GameController instance in Awake and walks the lists that controller holds, in a fixed order,
 * across FixedUpdate, Update and LateUpdate. All three callbacks do nothing while a level is
 * transitioning. Most per-object calls sit inside try/catch blocks, so a failing entry logs an
 * error and the loop moves on to the next one. Networked sync steps run only in multiplayer mode,
 * and weapon, melee and inventory-display steps wait for gc.loadComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class Updater : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake and read by every callback. If GameController.gameController is still unset
    /// when this component's Awake runs, every later callback fails on the first gc access.
    /// </summary>
    GameController gc;
    int timeToStartUpdating;
    bool strrt;

    /// <summary>
    /// Flips between 0 and 1 on each UpdateAgents call. The on-camera visibility check runs only
    /// when it is 1, so each agent's visibility is refreshed every other frame.
    /// </summary>
    int onCameraFrame = 0;

    void Awake()
    {
        gc = GameController.gameController;
    }

    /// <summary>
    /// Physics-step pass. Unlike Update, it does not wait on gc.offlineGameStarting, so fixed
    /// updates can run while an offline game is still starting.
    /// </summary>
    public void FixedUpdate()
    {
        if (gc.levelTransitioning)
        {
            return;
        }

        FixedUpdateAgents();
    }

    /// <summary>
    /// Walks gc.agentFixedUpdateList, not the full agent list. The three calls share one try, so if
    /// AgentFixedUpdate throws, that agent's combat and pathfinding fixed updates are also skipped
    /// for this step.
    /// </summary>
    public void FixedUpdateAgents()
    {
        List<Agent> agentFixedUpdateList = gc.agentFixedUpdateList;
        for (int i = 0; i < agentFixedUpdateList.Count; i++)
        {
            Agent currentAgent = agentFixedUpdateList[i];

            if (!currentAgent.objectAgent)
            {
                try
                {
                    currentAgent.AgentFixedUpdate();

                    currentAgent.combat.FixedUpdateCombat();
                    currentAgent.pathfindingAI.FixedUpdatePathfindingAI();
                }
                catch
                {
                    Debug.LogError("Error in FixedUpdate Agents: " + currentAgent);
                }
            }
        }
    }

    /// <summary>
    /// Fixed order: agents, world objects, items, effects, then interface. The interface therefore
    /// reads state that has already been updated this frame.
    /// </summary>
    void Update()
    {
        if (gc.levelTransitioning || gc.offlineGameStarting)
        {
            return;
        }

        UpdateAgents();
        UpdateObjectReals();
        UpdateItems();
        UpdateOther();
        UpdateInterface();

    }

    /// <summary>
    /// Keeps only obstacles inside a 30 by 24 box around the camera transform active. It uses the
    /// stored positions in gc.lightObstaclePositions, matched to gc.lightObstacles by index, so
    /// both lists must stay aligned and the positions list must be at least as long. For example,
    /// with the camera at (100, 50), an obstacle stored at (114, 61) is enabled, while one at (115,
    /// 50) is disabled because the bounds are strict.
    /// </summary>
    public void UpdateLightObstacles()
    {
        float playerX = gc.cameraScript.tr.position.x;
        float playerY = gc.cameraScript.tr.position.y;

        for (int i = 0; i < gc.lightObstacles.Count; i ++)
        {
            GameObject myObstacle = gc.lightObstacles[i];
            Vector2 obstaclePosition = gc.lightObstaclePositions[i];

            if (obstaclePosition.x > playerX - 15 && obstaclePosition.x < playerX + 15 && obstaclePosition.y > playerY - 12 && obstaclePosition.y < playerY + 12)
            {
                // SetActive is called only when the state actually changes, which avoids a
                // redundant call for every obstacle on every call.
                if (myObstacle.activeSelf == false)
                {
                    gc.lightObstacles[i].SetActive(true);
                }
            }
            else
            {
                if (myObstacle.activeSelf == true)
                {
                    gc.lightObstacles[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Per-agent frame update, skipping object agents. Per-step try blocks log a named error and
    /// continue with the next step for the same agent. Anything not caught there, such as
    /// UpdateRelationships, UpdatePathfindingAI or UpdateGoalDetails, falls to the outer catch,
    /// which skips that agent's remaining steps for this frame.
    /// </summary>
    public void UpdateAgents()
    {
        List<Agent> agentList = gc.agentList;

        if (onCameraFrame == 0)
        {
            onCameraFrame = 1;
        }
        else
        {
            onCameraFrame = 0;
        }

        for (int i = 0; i < agentList.Count; i++)
        {
            Agent currentAgent = agentList[i];


            if (!currentAgent.objectAgent)
            {
                try
                {
                    // Runs only on alternating frames (see onCameraFrame), so a change in
                    // visibility can take up to two frames to show.
                    if (onCameraFrame == 1)
                    {
                        try
                        {
                            currentAgent.AgentOnCamera();
                        }
                        catch
                        {
                            // A failed visibility check counts the agent as visible, so its
                            // animation keeps running rather than freezing.
                            currentAgent.onCamera = true;
                        }

                        // On entering view, the three body-part animators are turned back on and
                        // MustRefresh is requested. The refresh ensures the UpdateAnim step below
                        // runs at least once even before onCamera is seen again.
                        if (currentAgent.onCamera && !currentAgent.wasOnCamera)
                        {
                            currentAgent.wasOnCamera = true;
                            currentAgent.agentHitboxScript.headAnim.enabled = true;
                            currentAgent.agentHitboxScript.armsAnim.enabled = true;
                            currentAgent.agentHitboxScript.legsAnim.enabled = true;
                            currentAgent.agentHitboxScript.MustRefresh();

                            // OnCameraFirstTime is gated on onCameraOnce, which is read here but
                            // never set in this class.
                            if (!currentAgent.onCameraOnce)
                            {
                                currentAgent.OnCameraFirstTime();
                            }
                        }
                        else if (!currentAgent.onCamera && currentAgent.wasOnCamera)
                        {
                            currentAgent.wasOnCamera = false;
                            currentAgent.agentHitboxScript.headAnim.enabled = false;
                            currentAgent.agentHitboxScript.armsAnim.enabled = false;
                            currentAgent.agentHitboxScript.legsAnim.enabled = false;

                        }
                    }

                    try
                    {
                        currentAgent.statusEffects.StatusEffectsUpdate();
                    }
                    catch
                    {
                        Debug.LogError("Error in StatusEffectsUpdate: " + currentAgent);
                    }

                    // AgentUpdate runs for agents with an active brain, for dead agents, and for
                    // every agent when this is not the server player, so non-server instances
                    // update all agents.
                    if (currentAgent.brain.active || currentAgent.dead || !gc.serverPlayer)
                    {
                        try
                        {
                            currentAgent.AgentUpdate();
                        }
                        catch
                        {
                            Debug.LogError("Error in AgentUpdate: " + currentAgent);
                        }
                        // Melee hitbox updates wait until the level has finished loading and this
                        // agent's oma reports it is ready to enter the level.
                        if (gc.loadComplete && !currentAgent.oma.notReadyToEnterLevel)
                        {
                            try
                            {
                                currentAgent.melee.meleeHitbox.MeleeHitboxUpdate();
                            }

                            catch
                            {
                                Debug.LogError("Error in MeleeHitboxUpdate: " + currentAgent);
                            }
                        }
                    }

                    // AI-side steps (relationships, gun, pathfinding, combat, goals) run only
                    // while the agent's brain is active.
                    if (currentAgent.brain.active)
                    {

                        currentAgent.relationships.UpdateRelationships();

                        if (gc.loadComplete && !currentAgent.oma.notReadyToEnterLevel)
                        {
                            try
                            {
                                currentAgent.gun.GunUpdate();
                            }

                            catch
                            {
                                Debug.LogError("Error in GunUpdate: " + currentAgent);
                            }
                        }


                        if (!currentAgent.objectAgent)
                        {
                            currentAgent.pathfindingAI.UpdatePathfindingAI();
                        }

                        try
                        {
                            currentAgent.combat.UpdateCombat();
                        }
                        catch
                        {
                            Debug.LogError("Error in UpdateCombat: " + currentAgent);
                        }

                        currentAgent.goalDetails.UpdateGoalDetails();
                    }

                    if (currentAgent.agentHealthBarIsActive)
                    {
                        try
                        {
                            currentAgent.agentHealthBar.UpdateAgentHealthBar();
                        }
                        catch
                        {
                            Debug.LogError("Error in UpdateAgentHealthBar: " + currentAgent);
                        }
                    }

                    // UpdateAnim also runs off camera when a refresh is pending, so a queued
                    // refresh is applied even for agents not currently visible.
                    if (currentAgent.onCamera || currentAgent.agentHitboxScript.mustRefresh)
                    {
                        if (!currentAgent.objectAgent)
                        {
                            try
                            {
                                currentAgent.agentHitboxScript.UpdateAnim();
                            }
                            catch
                            {
                                Debug.LogError("Error in UpdateAnim: " + currentAgent);
                            }
                        }
                    }

                    // Only agents flagged hasDanger get their dangerWasEnabled flag synced with
                    // their brain state.
                    if (currentAgent.hasDanger == true)
                    {
                        DangerChecks(currentAgent);
                    }

                    // The two sync calls each have their own try, so a failure in one does not
                    // stop the other. UpdateNetworkVisibilityPlayer has none and relies on the
                    // outer catch.
                    if (gc.multiplayerMode)
                    {
                        try
                        {
                            currentAgent.objectMult.UpdateObjectMult();
                        }
                        catch
                        {
                            Debug.LogError("Error in UpdateObjectMult: " + currentAgent);
                        }
                        try
                        {
                            currentAgent.objectMultPlayfield.UpdateObjectMultPlayfield();
                        }
                        catch
                        {
                            Debug.LogError("Error in UpdateObjectMultPlayfield: " + currentAgent);
                        }

                        if (currentAgent.updateNetworkVisibilityPlayer)
                        {
                            currentAgent.objectMultAgent.UpdateNetworkVisibilityPlayer();
                        }
                    }
                }
                catch
                {
                    Debug.LogError("Error in Update Agents: " + currentAgent);
                }

            }
        }
    }

    /// <summary>
    /// Mirrors brain.active into dangerWasEnabled and writes only on a change. A false flag with an
    /// active brain becomes true; a true flag with an inactive brain becomes false; every other
    /// case is left as it is.
    /// </summary>
    public void DangerChecks(Agent myAgent)
    {
        if (!myAgent.dangerWasEnabled)
        {
            if (myAgent.brain.active)
            {
                myAgent.dangerWasEnabled = true;
            }
        }
        else if (myAgent.dangerWasEnabled && !myAgent.brain.active)
        {
            myAgent.dangerWasEnabled = false;
        }
    }

    /// <summary>
    /// First calls ObjectUpdate on the objects in gc.objectRealListUpdate. Then, in multiplayer, it
    /// walks the full gc.objectRealList for playfield sync, skipping entries marked notRealObject.
    /// </summary>
    public void UpdateObjectReals()
    {
        List<ObjectReal> objectRealListUpdate = gc.objectRealListUpdate;
        for (int i = 0; i < objectRealListUpdate.Count; i++)
        {
            try
            {
                objectRealListUpdate[i].ObjectUpdate();
            }
            catch
            {
                Debug.LogError("Error in Update ObjectReals (1): " + objectRealListUpdate[i]);
            }
        }

        if (gc.multiplayerMode)
        {
            List<ObjectReal> objectRealList = gc.objectRealList;
            for (int i = 0; i < objectRealList.Count; i++)
            {
                ObjectReal currentObjectReal = objectRealList[i];

                try
                {
                    if (!currentObjectReal.notRealObject)
                    {
                        currentObjectReal.objectMultPlayfield.UpdateObjectMultPlayfield();
                    }
                }
                catch
                {
                    Debug.LogError("Error in Update ObjectReals (2): " + currentObjectReal);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing until the level has loaded. Regular items fall back to on camera when their
    /// check throws. Wreckage has no such fallback and no multiplayer sync, and its errors are
    /// swallowed without a log, so a throwing ItemOnCamera also skips that wreckage item's
    /// UpdateItem.
    /// </summary>
    public void UpdateItems()
    {
        if (!gc.loadComplete)
        {
            return;
        }

        List<Item> itemList = gc.itemList;
        for (int i = 0; i < itemList.Count; i++)
        {
            Item currentItem = itemList[i];

            try
            {
                try
                {
                    currentItem.ItemOnCamera();
                }
                catch
                {
                    currentItem.onCamera = true;
                }
                currentItem.UpdateItem();
                if (gc.multiplayerMode)
                {
                    currentItem.objectMultPlayfield.UpdateObjectMultPlayfield();
                }
            }
            catch
            {
                Debug.LogError("Error in Update Items: " + currentItem);
            }
        }

        List<Item> wreckageList = gc.wreckageList;
        for (int i = 0; i < wreckageList.Count; i++)
        {
            Item currentItem = wreckageList[i];

            try
            {
                currentItem.ItemOnCamera();
                currentItem.UpdateItem();
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Updates sound helpers, dangers, noises, fires and gases in that order, each list with its
    /// own per-entry try, so one bad entry affects only itself.
    /// </summary>
    public void UpdateOther()
    {

        List<SoundHelper> soundHelperList = gc.soundHelperList;
        for (int i = 0; i < soundHelperList.Count; i++)
        {
            SoundHelper currentSoundHelper = soundHelperList[i];

            try
            {
                currentSoundHelper.UpdateSoundHelper();
            }
            catch
            {
                Debug.LogError("Error in Update Sound Helpers: " + currentSoundHelper);
            }
        }

        List<Danger> dangerList = gc.dangerList;
        for (int i = 0; i < dangerList.Count; i++)
        {
            Danger currentDanger = dangerList[i];

            try
            {
                currentDanger.UpdateDanger();
            }
            catch
            {
                Debug.LogError("Error in Update Dangers: " + currentDanger);
            }
        }

        List<Noise> noiseList = gc.noiseList;
        for (int i = 0; i < noiseList.Count; i++)
        {
            Noise currentNoise = noiseList[i];

            try
            {
                currentNoise.UpdateNoise();
            }
            catch
            {
                Debug.LogError("Error in Update Noises: " + currentNoise);
            }
        }

        List<Fire> firesList = gc.firesList;
        for (int i = 0; i < firesList.Count; i++)
        {
            try
            {
                firesList[i].UpdateFire();
            }
            catch
            {
                Debug.LogError("Error in Update Fires: " + firesList[i]);
            }
        }

        List<Gas> gasesList = gc.gasesList;
        for (int i = 0; i < gasesList.Count; i++)
        {
            try
            {
                gasesList[i].UpdateGas();
            }
            catch
            {
                Debug.LogError("Error in Update Gases: " + gasesList[i]);
            }
        }
    }

    /// <summary>
    /// Only local players get HUD updates. Nothing here is wrapped in try, so an exception from any
    /// GUI call leaves Update and skips the remaining interface steps (weapon select images, stats,
    /// FPS counter, cinematics, timer) for that frame.
    /// </summary>
    public void UpdateInterface()
    {
        List<Agent> playerAgentList = gc.playerAgentList;
        for (int i = 0; i < playerAgentList.Count; i++)
        {
            Agent currentPlayerAgent = playerAgentList[i];

            if (currentPlayerAgent.localPlayer)
            {
                currentPlayerAgent.worldSpaceGUI.WorldSpaceGUIUpdate();
                currentPlayerAgent.mainGUI.MainGUIUpdate();
                currentPlayerAgent.interactionHelper.UpdateInteractionHelper();
                currentPlayerAgent.healthBar.UpdateHealthBar();
                currentPlayerAgent.skillBar.UpdateSkillBar();
            }
        }

        List<WeaponSelectImage> weaponSelectImageList = gc.weaponSelectImageList;
        for (int i = 0; i < weaponSelectImageList.Count; i++)
        {
            weaponSelectImageList[i].UpdateWeaponSelectImage();
        }

        gc.stats.UpdateStats();
        gc.fpsCounter.UpdateFPSCounter();
        gc.cinematics.CinematicsUpdate();
        gc.timer.UpdateTimer();
    }

    /// <summary>
    /// Interface first, then agents, objects, items and other. Unlike Update, it does not wait on
    /// gc.offlineGameStarting.
    /// </summary>
    void LateUpdate()
    {
        if (gc.levelTransitioning)
        {
            return;
        }

        LateUpdateInterface();
        LateUpdateAgents();
        LateUpdateObjectReals();
        LateUpdateItems();
        LateUpdateOther();
    }


    /// <summary>
    /// Unlike UpdateAgents, this does not skip object agents up front. Tick-end damage, movement,
    /// the teleporter and AgentLateUpdate run for them too, and only the weapon, combat, sprite and
    /// health bar steps are limited to non-object agents.
    /// </summary>
    public void LateUpdateAgents()
    {
        List<Agent> agentList = gc.agentList;

        for (int i = 0; i < agentList.Count; i++)
        {
            Agent currentAgent = agentList[i];

            try
            {
                // Damage gathered over the frame is applied once, at the end of the tick.
                if (currentAgent.tickEndDamage > 0)
                {
                    currentAgent.TickEndDamage();
                }

                currentAgent.movement.LateUpdateMovement();

                // One-shot request. The flag is cleared only after the call returns, so if
                // UseQuickEscapeTeleporter throws, the flag stays set and the request is retried
                // next frame.
                if (currentAgent.useQuickEscapeTeleporter)
                {
                    currentAgent.statusEffects.UseQuickEscapeTeleporter(true);
                    currentAgent.useQuickEscapeTeleporter = false;
                }

                // Broader than the Update condition: frozen agents and agents with a pending
                // hitbox refresh also get AgentLateUpdate.
                if (currentAgent.brain.active || currentAgent.dead || currentAgent.frozen || currentAgent.agentHitboxScript.mustRefresh || !gc.serverPlayer)
                {
                    currentAgent.AgentLateUpdate();
                }

                if (!currentAgent.objectAgent)
                {
                    // In multiplayer, melee and gun late updates run even for agents off camera.
                    if (currentAgent.onCamera || gc.multiplayerMode)
                    {
                        if (gc.loadComplete && !currentAgent.oma.notReadyToEnterLevel)
                        {
                            currentAgent.melee.MeleeLateUpdate();
                            currentAgent.gun.GunLateUpdate();
                        }
                    }

                    if (currentAgent.onCamera)
                    {
                        currentAgent.combat.LateUpdateCombat();
                        currentAgent.objectSprite.LateUpdateObjectSprite();
                    }

                    if (currentAgent.agentHealthBarIsActive)
                    {
                        currentAgent.agentHealthBar.LateUpdateAgentHealthBar();
                    }

                }

            }
            catch
            {
                Debug.LogError("Error in LateUpdate Agents: " + currentAgent);
            }



        }
    }

    /// <summary>
    /// Runs three passes. The first is ObjectLateUpdate for the late-update list. The second runs
    /// visibility, tick-end damage and sprite updates for active objects. The third updates extra
    /// sprites, based on their owner's visibility as refreshed in the second pass.
    /// </summary>
    public void LateUpdateObjectReals()
    {
        List<ObjectReal> objectRealListLateUpdate = gc.objectRealListLateUpdate;
        for (int i = 0; i < objectRealListLateUpdate.Count; i++)
        {
            ObjectReal currentObject = objectRealListLateUpdate[i];

            try
            {
                currentObject.ObjectLateUpdate();
            }
            catch
            {
                Debug.LogError("Error in LateUpdate ObjectReals (1): " + currentObject);
            }
        }


        List<ObjectReal> objectRealListActive = gc.objectRealListActive;
        for (int i = 0; i < objectRealListActive.Count; i++)
        {
            ObjectReal currentObject = objectRealListActive[i];

            try
            {
                try
                {
                    currentObject.ObjectRealOnCamera();
                }
                catch
                {
                    // As with agents and items, a failed visibility check counts the object as on
                    // camera.
                    currentObject.onCamera = true;
                }
                // Tick-end damage is also applied when the object took shotgun hits this tick,
                // even if tickEndDamage is 0.
                if (currentObject.tickEndDamage > 0 || currentObject.shotgunHitsThisTick)
                {
                    currentObject.TickEndDamage();
                }
                // && binds tighter than ||, so this reads as (real object and on camera) or
                // destroying. Objects being destroyed update their sprite even when off camera or
                // marked notRealObject.
                if (!currentObject.notRealObject && currentObject.onCamera || currentObject.destroying)
                {
                    currentObject.objectSprite.LateUpdateObjectSprite();
                }
            }
            catch
            {
                Debug.LogError("Error in LateUpdate ObjectReals (2):  " + currentObject);
            }
        }

        List<ObjectSprite> extraObjectSprites = gc.extraObjectSprites;
        for (int i = 0; i < extraObjectSprites.Count; i++)
        {
            ObjectSprite currentSprite = extraObjectSprites[i];

            try
            {
                // Extra sprites follow the onCamera of their owning ObjectReal rather than having
                // a check of their own.
                if (currentSprite.objectReal.onCamera)
                {
                    currentSprite.LateUpdateObjectSprite();
                }
            }
            catch
            {
                Debug.LogError("Error in LateUpdate ObjectReals (3): " + currentSprite);
            }
        }
    }

    /// <summary>
    /// Has no loadComplete guard, unlike UpdateItems. Regular items log on error; wreckage errors
    /// set shouldRemove instead.
    /// </summary>
    public void LateUpdateItems()
    {
        List<Item> itemList = gc.itemList;
        for (int i = 0; i < itemList.Count; i++)
        {
            Item currentItem = itemList[i];
            
            try
            {
                currentItem.ItemLateUpdate();
                currentItem.movement.LateUpdateMovement();
                if (currentItem.onCamera)
                {
                    currentItem.objectSprite.LateUpdateObjectSprite();
                }
            }
            catch
            {
                Debug.LogError("Error in LateUpdate Items: " + currentItem);
            }

        }

        // Each of the three wreckage steps has its own try, so one failure does not skip the
        // others for that item. Any failure marks the list for the cleanup below.
        bool shouldRemove = false;
        List<Item> wreckageList = gc.wreckageList;
        for (int i = 0; i < wreckageList.Count; i++)
        {
            Item currentItem = wreckageList[i];

            try
            {
                currentItem.ItemLateUpdate();

            }
            catch
            {
                shouldRemove = true;
            }

            try
            {
                currentItem.movement.LateUpdateMovement();
            }
            catch
            {
                shouldRemove = true;
            }


            try
            {
                // Wreckage sprites are refreshed only on the server player.
                if (currentItem.onCamera && gc.serverPlayer)
                {
                    currentItem.objectSprite.LateUpdateObjectSprite();
                }
            }
            catch
            {
                shouldRemove = true;
            }
        }


        // Removes the first wreckage entry equal to null and then stops, so at most one entry is
        // removed per frame. For example, two such entries take two frames, each of which must set
        // shouldRemove.
        if (shouldRemove)
        {
            try
            {
                for (int i = 0; i < wreckageList.Count; i++)
                {
                    if (wreckageList[i] == null)
                    {
                        wreckageList.Remove(wreckageList[i]);
                        break;
                    }
                }
            }
            catch
            {

            }
        }
    }

    /// <summary>
    /// Late pass for bullets, then gases. Each entry has its own try.
    /// </summary>
    public void LateUpdateOther()
    {
        List<Bullet> bulletList = gc.bulletList;
        for (int i = 0; i < bulletList.Count; i++)
        {
            Bullet currentBullet = bulletList[i];

            try
            {
                currentBullet.LateUpdateBullet();
            }
            catch
            {
                Debug.LogError("Error in LateUpdate Bullets: " + currentBullet);
            }
        }

        List<Gas> gasesList = gc.gasesList;
        for (int i = 0; i < gasesList.Count; i++)
        {
            try
            {
                gasesList[i].LateUpdateGas();
            }
            catch
            {
                Debug.LogError("Error in LateUpdate Gases: " + gasesList[i]);
            }
        }
    }

    /// <summary>
    /// Audio and the mouse cursor run first and are not wrapped in try. Equipment and money slots
    /// for local players wait for loadComplete.
    /// </summary>
    public void LateUpdateInterface()
    {
        gc.audioHandler.AudioHandlerLateUpdate();
        gc.mouseCursorSet.LateUpdatMouseCursorSet();

        List<Agent> playerAgentList = gc.playerAgentList;
        for (int i = 0; i < playerAgentList.Count; i++)
        {
            Agent currentPlayerAgent = playerAgentList[i];

            if (currentPlayerAgent.localPlayer)
            {
                currentPlayerAgent.worldSpaceGUI.WorldSpaceGUILateUpdate();
                currentPlayerAgent.mainGUI.MainGUILateUpdate();
                if (gc.loadComplete)
                {
                    currentPlayerAgent.inventory.buffDisplay.LateUpdateBuffDisplay();
                    currentPlayerAgent.inventory.buffDisplay.weaponSlot.LateUpdateEquippedItemSlot();
                    currentPlayerAgent.inventory.buffDisplay.moneySlot.LateUpdateMoneySlot();

                    // The personal menu's money slot is updated only while that menu is open and
                    // the slot's GameObject is active.
                    if (currentPlayerAgent.mainGUI.openedScrollingMenuPersonal && currentPlayerAgent.mainGUI.scrollingMenuPersonalScript.moneySlot.go.activeSelf)
                    {
                        currentPlayerAgent.mainGUI.scrollingMenuPersonalScript.moneySlot.LateUpdateMoneySlot();
                    }
                    // At most two armor slots are refreshed. For example, with 3 armors, only
                    // entries 0 and 1 are updated.
                    int armorCount = currentPlayerAgent.inventory.buffDisplay.myArmors.Count;
                    if (armorCount > 0)
                    {
                        currentPlayerAgent.inventory.buffDisplay.myArmors[0].LateUpdateEquippedItemSlot();
                    }
                    if (armorCount > 1)
                    {
                        currentPlayerAgent.inventory.buffDisplay.myArmors[1].LateUpdateEquippedItemSlot();
                    }
                    if (currentPlayerAgent.inventory.buffDisplay.hasSpecialAbility)
                    {
                        currentPlayerAgent.inventory.buffDisplay.specialAbilitySlot.LateUpdateEquippedItemSlot();
                    }
                }
            }
        }

        List<WeaponSelectImage> weaponSelectImageList = gc.weaponSelectImageList;
        for (int i = 0; i < weaponSelectImageList.Count; i++)
        {
            try
            {
                // The late update runs only while the image's worldSpaceGUIP object is active. The
                // Update pass at 482 calls UpdateWeaponSelectImage on every image without this
                // check.
                if (weaponSelectImageList[i].worldSpaceGUIP.activeSelf) {weaponSelectImageList[i].LateUpdateWeaponSelectImage();}
            }
            catch
            {
                Debug.LogError("Error in LateUpdate WeaponSelectImage: " + weaponSelectImageList[i]);
            }
        }
    }
}
