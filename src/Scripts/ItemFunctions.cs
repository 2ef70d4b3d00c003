/*
 * Carries out what happens when an agent uses, equips, unequips, aims or combines an inventory
 * item. UseItem first runs shared gate checks, then switches on the item name. Healing items get
 * their amount from DetermineHealthChange and may pass part of it on through GiveFollowersHealth.
 * Most branches that spend an item end with SubtractFromItemCount and then UseItemAnim. Items that
 * act on the world hand off on a client through CallCmdClientUseItem, and only the server applies
 * the effect. TargetObject and CombineItems report whether a pairing is valid, and they change
 * state only when combineType is "Combine".
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ItemFunctions {


	/// <summary>
	/// Cached GameController singleton. It stays null until MyStart runs, so every entry point that
	/// reads gc has to fill it first.
	/// </summary>
	private GameController gc;
    private static Dictionary<string, int> ciw;

    /// <summary>
    /// Fills gc from GameController.gameController on first use and does nothing on later calls. It
    /// is called at the top of the public methods instead of in a constructor, so a serialized
    /// instance with no gc still works.
    /// </summary>
    public void MyStart()
	{
        if (gc == null)
		{
			gc = GameController.gameController;
		}
	}

	/// <summary>
	/// Refusals come first, in a fixed order: ghosts, then agents with the CantInteract trait, then
	/// a local player who doesn't own the item. Only after these does the switch apply the item's
	/// own effect. Cases that refuse with break still reach the cop bot notification at the end,
	/// but the early returns skip it.
	/// </summary>
	public void UseItem(InvItem item, Agent agent)
	{
		MyStart();

        // A ghost can't use anything. It hears only the CantDo sound and gets no dialogue.
        if (agent.ghost)
        {
            gc.audioHandler.Play(agent, "CantDo");
            return;
        }

        // Food is the one item type allowed under CantInteract. Every other item type is refused
        // here with dialogue and sound.
        if (agent.statusEffects.hasTrait("CantInteract") && item.itemType != "Food")
        {
            agent.SayDialogue("CantInteract");
            gc.audioHandler.Play(agent, "CantDo");
            return;
        }

        // Only the local player's copy runs the ownership check and updates the used-item
        // statistics. Agents that are not local skip straight to the switch.
        if (agent.localPlayer)
        {
            if (!agent.inventory.HasItem(item.invItemName))
            {
                // An item missing from the inventory is still allowed when it is the equipped
                // special ability with the same name. In every other case the method returns
                // silently, with no sound or dialogue.
                if (agent.inventory.equippedSpecialAbility != null)
                {
                    if (agent.inventory.equippedSpecialAbility.invItemName != item.invItemName)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }

            // The used flag belongs to each item instance, so every Usable or Consumable item
            // counts toward itemsUsed once, however many times it is used. The endStats slot is
            // indexed by isPlayer and is only touched for player numbers above zero.
            if (item.Categories.Contains("Usable") || (item.itemType == "Consumable"))
            {
                if (!item.used)
                {
                    item.used = true;
                    if (agent.isPlayer > 0)
                    {
                        gc.sessionData.endStats[agent.isPlayer].itemsUsed += 1;
                    }
                }
            }
        }

        // Each case decides for itself whether to consume the item. A case that refuses or finds
        // no valid target breaks without calling SubtractFromItemCount, so the item stays in the
        // inventory.
        switch (item.invItemName)
		{
            case "AmmoStealer":
                item.invInterface.ShowOrHideTarget(item);
                break;
            // The food pattern, shared by Banana, Fud, HotFud and HamSandwich, refuses in this
            // order: blood-only healers, cannibalize-only healers, then full health. Each refusal
            // gives dialogue and CantDo and keeps the item.
            case "BaconCheeseburger":
                if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                // This is an exact equality test. An agent at any health below healthMax, even one
                // point below, may still eat.
                if (agent.health == agent.healthMax)
                {
                    agent.SayDialogue("HealthFullCantUseItem");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                // The amount already includes trait, MiniFridge and challenge modifiers. The same
                // integer goes to the agent and is then passed to the followers.
                int baconHealth = DetermineHealthChange(item, agent);
                agent.statusEffects.ChangeHealth(baconHealth);
                // Either follower trait triggers the share. GiveFollowersHealth itself decides
                // between the full amount and half.
                if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                {
                    GiveFollowersHealth(agent, baconHealth);
                }
                // The item is consumed only after healing succeeds, so a refusal above never costs
                // an item.
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                if (gc.levelType == "Tutorial")
                {
                    gc.tutorial.QuickHealth();
                }
                break;

            // Same checks and healing as BaconCheeseburger. The difference is that a BananaPeel
            // goes into the inventory, or is dropped, once the banana has been removed.
            case "Banana":
                if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.health == agent.healthMax)
                {
                    agent.SayDialogue("HealthFullCantUseItem");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                int bananaHealth = DetermineHealthChange(item, agent);
                agent.statusEffects.ChangeHealth(bananaHealth);
                if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                {
                    GiveFollowersHealth(agent, bananaHealth);
                }
                item.database.SubtractFromItemCount(item, 1);
                item.database.AddItemOrDrop("BananaPeel", 1);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                if (gc.levelType == "Tutorial")
                {
                    gc.tutorial.QuickHealth();
                }
                break;
            // Alcohol skips the cannibalize check that food has, so cannibalize-only healers can
            // still drink it for health. Each successful drink also raises the alcohol counter
            // used for an unlock.
            case "Beer":
                if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.health == agent.healthMax)
                {
                    agent.SayDialogue("HealthFullCantUseItem");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                int beerHealth = DetermineHealthChange(item, agent);
                agent.statusEffects.ChangeHealth(beerHealth);
                if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                {
                    GiveFollowersHealth(agent, beerHealth);
                }
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "UseDrink");
                UseItemAnim(item, agent);
                // The counter is indexed by isPlayer and goes up for any agent that drinks. The
                // unlock check that follows only runs for the local player. Because the test is
                // >=, every later drink past the threshold calls DoUnlock again.
                gc.sessionData.drankAlcoholicBeverages[agent.isPlayer] += 1;
                if (agent.localPlayer && gc.sessionData.drankAlcoholicBeverages[agent.isPlayer] >= gc.unlocks.bartenderUnlockAmount)
                {
                    gc.unlocks.DoUnlock("Bartender", "Agent");
                }
                break;
            // Clients never apply the effect themselves. They send the item id and name to the
            // server through CallCmdClientUseItem, and the server runs the loop below.
            case "Blindenizer":
                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                }
                else
                {
                    // Every agent with isPlayer equal to 0 gets BadVision, wherever it is on the
                    // map. Player agents are never affected.
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        Agent target = gc.agentList[i];
                        if (target.isPlayer == 0)
                        {
                            target.statusEffects.AddStatusEffect("BadVision");
                        }
                    }
                    gc.audioHandler.Play(agent, "UseBlindenizer");
                }
                // Consuming the item and playing the screen fade and effect happen on the local
                // player's machine, whether that machine is the host or a client.
                if (agent.localPlayer)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
                    gc.playerAgent.objectMult.SpawnScreenEffect("Blindenizer");
                    UseItemAnim(item, agent);
                }
                break;
            // Finds the nearest corpse within 0.64 units. The starting value of 100 never decides
            // the result because the 0.64 filter applies first. For example, corpses at 0.5 and
            // 0.3 units pick the one at 0.3, and a single corpse at 0.7 leaves nothing to pick.
            case "BodyVanisher":
                float closestDistance = 100f;
                Agent closestBody = null;
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent body = gc.agentList[i];
                    // Bodies that have already vanished, fell into a hole or are only faking death
                    // are skipped.
                    if (body.dead && !body.disappeared && !body.FellInHole() && !body.fakeDead)
                    {
                        float distance = Vector2.Distance(agent.tr.position, body.tr.position);
                        if (distance < 0.64f)
                        {
                            if (distance < closestDistance)
                            {
                                closestDistance = distance;
                                closestBody = body;
                            }
                        }
                    }
                }
                // With no body in range the case does nothing at all: no sound, no dialogue, and
                // the item is kept.
                if (closestBody != null)
                {
                    // A client only forwards the request. The server marks the body as vanished,
                    // shows the indicator and particles, and in multiplayer also runs Disappear
                    // through objectMult.
                    if (!gc.serverPlayer)
                    {
                        agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                    }
                    else
                    {
                        closestBody.statusEffects.Disappear();
                        closestBody.bodyVanished = true;
                        gc.spawnerMain.SpawnStateIndicator(closestBody, "NoAnim");
                        closestBody.SpawnParticleEffect("Spawn", closestBody.tr.position);
                        if (gc.multiplayerMode)
                        {
                            closestBody.objectMult.Disappear();
                        }
                        gc.audioHandler.Play(agent, "SpawnOnClients");
                    }
                    // The local user loses one vanisher even on a client, where the body itself is
                    // removed by the server.
                    if (agent.localPlayer)
                    {
                        item.database.SubtractFromItemCount(item, 1);
                        UseItemAnim(item, agent);
                    }
                }
                break;
            // Both Boombox and TimeBomb work by dropping one unit with DropItemAmount, and the
            // dropped object does the rest.
            case "Boombox":
                agent.inventory.DropItemAmount(item, 1, true);
                break;
            // This is a toggle. The agent enters the box only when it is neither under a box nor
            // invisible. Otherwise it exits, which includes an invisible agent that is not under a
            // box.
            case "CardboardBox":
                if (!agent.underBox && !agent.invisible)
                {
                    gc.audioHandler.Play(agent, "BeginCombine");
                    agent.statusEffects.EnterBox();
                }
                else
                {
                    gc.audioHandler.Play(agent, "BeginCombine");
                    agent.statusEffects.ExitBox(false);
                }
                break;
            // The server tries to ignite oil on the eight tiles around the agent, first at 0.96
            // units and then at 0.48 units. Each tile has to be in line of sight. A client only
            // forwards the request.
            case "CigaretteLighter":
                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                }
                else
                {
                    bool spreadFire = false;
                    // All eight directions are tried within a pass, even after one of them
                    // ignites. The second, closer pass runs only when the first found nothing. For
                    // example, oil only 0.48 above the agent fails pass 0 and ignites on pass 1.
                    for (int pass = 0; pass < 2; pass++)
                    {
                        float offset = 0.96f;
                        if (pass == 1)
                        {
                            offset = 0.48f;
                        }
                        // Each offset point is first checked with HasLOSPosition360, so oil behind
                        // a wall is never ignited.
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x, agent.tr.position.y + offset, 0f)))
                        {
                            TileData tileAbove = gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x, agent.tr.position.y + offset, 0f));
                            if (gc.tileInfo.FireSpreadOil(tileAbove, agent))
                            {
                                spreadFire = true;
                            }
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x, agent.tr.position.y - offset, 0f)))
                        {
                            TileData tileBelow = gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x, agent.tr.position.y - offset, 0f));
                            if (gc.tileInfo.FireSpreadOil(tileBelow, agent))
                            {
                                spreadFire = true;
                            }
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x + offset, agent.tr.position.y, 0f)))
                        {
                            TileData tileRight = gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x + offset, agent.tr.position.y, 0f));
                            if (gc.tileInfo.FireSpreadOil(tileRight, agent))
                            {
                                spreadFire = true;
                            }
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x - offset, agent.tr.position.y, 0f)))
                        {
                            TileData tileLeft = gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x - offset, agent.tr.position.y, 0f));
                            if (gc.tileInfo.FireSpreadOil(tileLeft, agent))
                            {
                                spreadFire = true;
                            }
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x + offset, agent.tr.position.y + offset, 0f)))
                        {
                            TileData tileUpRight = gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x + offset, agent.tr.position.y + offset, 0f));
                            if (gc.tileInfo.FireSpreadOil(tileUpRight, agent))
                            {
                                spreadFire = true;
                            }
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x + offset, agent.tr.position.y - offset, 0f)))
                        {
                            TileData tileDownRight = gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x + offset, agent.tr.position.y - offset, 0f));
                            if (gc.tileInfo.FireSpreadOil(tileDownRight, agent))
                            {
                                spreadFire = true;
                            }
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x - offset, agent.tr.position.y + offset, 0f)))
                        {
                            TileData tileUpLeft = gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x - offset, agent.tr.position.y + offset, 0f));
                            if (gc.tileInfo.FireSpreadOil(tileUpLeft, agent))
                            {
                                spreadFire = true;
                            }
                        }
                        if (agent.movement.HasLOSPosition360(new Vector3(agent.tr.position.x - offset, agent.tr.position.y - offset, 0f)))
                        {
                            TileData tileDownLeft = gc.tileInfo.GetTileData(new Vector3(agent.tr.position.x - offset, agent.tr.position.y - offset, 0f));
                            if (gc.tileInfo.FireSpreadOil(tileDownLeft, agent))
                            {
                                spreadFire = true;
                            }
                        }
                        // One noise, one position check and one sound are made per successful
                        // pass, not per tile that was lit.
                        if (spreadFire)
                        {
                            gc.spawnerMain.SpawnNoise(agent.tr.position, 0f, null, null, agent);
                            gc.OwnCheckPosition(agent, agent.tr.position, 0);
                            gc.audioHandler.Play(agent, "UseCigaretteLighter");
                            // This break leaves the pass loop, not the switch. Execution continues
                            // at the spreadFire check below, which is skipped.
                            break;
                        }
                    }
                    // Fails with dialogue when neither pass lit any oil. The lighter is never
                    // consumed in this case.
                    if (!spreadFire)
                    {
                        agent.SayDialogue("CantUseCigaretteLighter");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                }
                break;
            // Cigarettes need a CigaretteLighter or Blowtorch somewhere in the same inventory
            // database. Neither of those is consumed. Without one, the user gets dialogue and the
            // cigarette is kept.
            case "Cigarettes":
                if (item.database.HasItem("CigaretteLighter") || item.database.HasItem("Blowtorch"))
                {
                    item.database.SubtractFromItemCount(item, 1);
                    agent.statusEffects.AddStatusEffectSpecial(item.statusEffect, agent, agent, false);
                    gc.audioHandler.Play(agent, "UseCigarettes");
                    agent.SayDialogue("CigaretteSmoked");
                    UseItemAnim(item, agent);
                }
                else
                {
                    agent.SayDialogue("CigaretteNeedLighter");
                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            // The plain consumable pattern, shared by Cologne, CritterUpper, ElectroPill,
            // Giantizer, KillerThrower, ResurrectionShampoo, Shrinker and Steroids, removes one
            // unit and then applies the item's own statusEffect. The only differences are the
            // sound; RagePoison, also in this group, plays none.
            case "Cocaine":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseCocaine");
                UseItemAnim(item, agent);
                break;
            // An empty cocktail does nothing and is kept. Otherwise only contents[0] is applied,
            // through the AddStatusEffectDelayed coroutine, so the effect starts later than the
            // other consumables' effects.
            case "Cocktail":
                if (item.contents.Count > 0)
                {
                    agent.statusEffects.StartCoroutine(agent.statusEffects.AddStatusEffectDelayed(item.contents[0], agent));
                    item.database.SubtractFromItemCount(item, 1);
                    gc.audioHandler.Play(agent, "UseDrink");
                    agent.SayDialogue("DrankDrink");
                    UseItemAnim(item, agent);
                }
                break;
            case "Cologne":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseCologne");
                UseItemAnim(item, agent);
                break;
            case "CritterUpper":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // The pill is never eaten or consumed. The CantDo sound plays only for a local agent
            // that is a player.
            case "CyanidePill":
                agent.SayDialogue("WontEatCyanide");
                if (agent.isPlayer != 0 && agent.localPlayer)
                {
                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            // If the agent isn't possessing anything, the item acts like pressing the special
            // ability. If the agent is possessing and recentlyPossessed is still set, nothing
            // happens.
            case "Depossessor":
                if (!agent.possessing)
                {
                    agent.statusEffects.PressedSpecialAbility();
                }
                else if (!agent.statusEffects.recentlyPossessed)
                {
                    // The server starts depossession itself and broadcasts "Depossess". A client
                    // only asks the server with "DepossessStart".
                    if (gc.serverPlayer)
                    {
                        agent.statusEffects.DepossessStart(item, false);
                        agent.objectMult.SpecialAbility("Depossess", null);
                    }
                    else
                    {
                        agent.objectMult.SpecialAbility("DepossessStart", null);
                    }
                }
                break;
            case "ElectroPill":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Unlike food, a first aid kit skips the cannibalize check, and a blood-only healer
            // gets a different line, OnlyBloodGivesHealth2. Success plays "Heal".
            case "FirstAidKit":
                if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth2");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.health == agent.healthMax)
                {
                    agent.SayDialogue("HealthFullCantUseItem");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                int healthChange = DetermineHealthChange(item, agent);
                agent.statusEffects.ChangeHealth(healthChange);
                if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                {
                    GiveFollowersHealth(agent, healthChange);
                }
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "Heal");
                UseItemAnim(item, agent);
                break;
            // The flask is never consumed. Its contents are applied and cleared, leaving an empty
            // flask that does nothing on later uses until something refills it.
            case "Flask":
                if (item.contents.Count > 0)
                {
                    item.addStatusEffectFromContents(agent);
                    item.contents.Clear();
                    gc.audioHandler.Play(agent, "UseDrink");
                    UseItemAnim(item, agent);
                }
                break;
            // Spawns two allies of the user's own agentName, each 0.32 to 0.96 units from the
            // user. If the follower limit is reached, nothing happens and the phone is kept, with
            // no feedback.
            case "FriendPhone":
                if (agent.CanHaveMoreFollowers(true))
                {
                    item.database.SubtractFromItemCount(item, 1);
                    for (int i = 0; i < 2; i++)
                    {
                        gc.spawnerMain.SpawnAgent(
                            gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 0.96f, true, false), agent,
                            agent.agentName, "FriendPhone", agent
                        );
                    }
                    UseItemAnim(item, agent);
                }
                break;
            // Fud and HotFud follow the same food pattern as BaconCheeseburger, but have no
            // tutorial hook.
            case "Fud":
                if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.health == agent.healthMax)
                {
                    agent.SayDialogue("HealthFullCantUseItem");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                int fudHealth = DetermineHealthChange(item, agent);
                agent.statusEffects.ChangeHealth(fudHealth);
                if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                {
                    GiveFollowersHealth(agent, fudHealth);
                }
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            case "HotFud":
                if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.health == agent.healthMax)
                {
                    agent.SayDialogue("HealthFullCantUseItem");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                int hotFudHealth = DetermineHealthChange(item, agent);
                agent.statusEffects.ChangeHealth(hotFudHealth);
                if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                {
                    GiveFollowersHealth(agent, hotFudHealth);
                }
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Oil is spent as ammo through gun.SubtractBullets, not with SubtractFromItemCount.
            // When SpillLiquid reports no spill, nothing is spent.
            case "OilContainer":
                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                }
                else
                {
                    bool spilledOil = gc.tileInfo.SpillLiquid(agent.tr.position, "Oil", false);
                    if (spilledOil)
                    {
                        if (gc.serverPlayer)
                        {
                            gc.spawnerMain.SpawnNoise(agent.tr.position, 0f, null, null, agent);
                            gc.OwnCheckPosition(agent, agent.tr.position, 0);
                            // After a spill, every fire in firesList has its hasSpreadOil flag
                            // cleared.
                            for (int i = 0; i < gc.firesList.Count; i++)
                            {
                                gc.firesList[i].hasSpreadOil = false;
                            }
                        }
                        if (agent.localPlayer)
                        {
                            // The InfiniteAmmo challenge stops the oil count from going down, but
                            // the pour sound and slot refresh still happen.
                            if (!gc.challenges.Contains("InfiniteAmmo"))
                            {
                                agent.gun.SubtractBullets(1, item);
                            }
                            gc.mainGUI.invInterface.DirtySlots();
                            gc.audioHandler.Play(agent, "PourOil");
                            // When the container runs dry, the fist is equipped so the empty
                            // container is no longer held as the weapon.
                            if (item.invItemCount <= 0)
                            {
                                if (!gc.serverPlayer && agent.isPlayer > 0)
                                {
                                    agent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", item.invItemName, "Item", agent.objectNetID, string.Empty, string.Empty);
                                }
                                agent.inventory.EquipWeapon(agent.inventory.fist);
                            }
                        }
                        if (gc.multiplayerMode && gc.serverPlayer)
                        {
                            agent.objectMult.CallRpcAgentSpillOil(agent.tr.position);
                        }
                    }
                }
                break;
            case "Giantizer":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Agents with NoTechSkill are refused. Otherwise the tool only toggles the targeting
            // cursor, and the hack itself happens later in TargetObject.
            case "HackingTool":
                if (agent.statusEffects.hasTrait("NoTechSkill"))
                {
                    agent.SayDialogue("CantUseTech");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                item.invInterface.ShowOrHideTarget(item);
                break;
            case "HamSandwich":
                if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.statusEffects.hasTrait("CannibalizeRestoresHealth"))
                {
                    agent.SayDialogue("OnlyCannibalizeGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.health == agent.healthMax)
                {
                    agent.SayDialogue("HealthFullCantUseItem");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                int sandwichHealth = DetermineHealthChange(item, agent);
                agent.statusEffects.ChangeHealth(sandwichHealth);
                if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                {
                    GiveFollowersHealth(agent, sandwichHealth);
                }
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            case "Haterator":
                item.invInterface.ShowOrHideTarget(item);
                break;
            case "HearingBlocker":
                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                }
                else
                {
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        Agent target = gc.agentList[i];
                        if (target.isPlayer == 0)
                        {
                            target.statusEffects.AddStatusEffect("HearingBlocked");
                        }
                    }
                    gc.audioHandler.Play(agent, "UseEarwarpWhistle");
                }
                if (agent.localPlayer)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    UseItemAnim(item, agent);
                }
                break;
            // Spawns the hologram at the user's exact position and consumes the item. There are no
            // checks.
            case "HologramItem":
                gc.spawnerMain.SpawnAgent(agent.tr.position, agent, 
                    "Hologram", "Hologram", agent);
                item.database.SubtractFromItemCount(item, 1);
                UseItemAnim(item, agent);
                break;
            case "Hypnotizer":
                item.invInterface.ShowOrHideTarget(item);
                break;
            case "Hypnotizer2":
                item.invInterface.ShowOrHideTarget(item);
                break;
            // In coop and four-player modes the FreeItems menu opens on the user's own personal
            // GUI. Otherwise the shared scrolling menu opens for the agent. The teleporter is not
            // consumed here.
            case "ItemTeleporter":
                if (gc.fourPlayerMode || gc.coopMode)
                {
                    agent.mainGUI.ShowScrollingMenuPersonal("FreeItems", null);
                }
                else
                {
					agent.mainGUI.ShowScrollingMenu("FreeItems", null, agent);
                }
                break;
            case "KillerThrower":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // Laptop only shows the target and never hides it, unlike the other targeting items
            // here, which call ShowOrHideTarget to toggle.
            case "Laptop":
                item.invInterface.ShowTarget(item);
                break;
            // These cases do nothing here, but they still end at the cop bot notification below.
            case "MagicLamp":
                break;
            case "Map":
                break;
            case "MindReaderDevice":
                break;
            case "MiniFridge":
                break;
            // Looks for the nearest Gravestone of all real objects, then needs it within 6 units.
            // For example, gravestones at 4 and 8 units pick the one at 4 and succeed. With no
            // gravestone at all the distance stays at 9999, so the use fails.
            case "Necronomicon":
                if (agent.CanHaveMoreFollowers(true))
                {
                    ObjectReal closestGravestone = null;
                    float gravestoneDistance = 9999f;
                    for (int i = 0; i < gc.objectRealList.Count; i++)
                    {
                        ObjectReal gravestone = gc.objectRealList[i];
                        if (gc.objectRealList[i].objectName == "Gravestone")
                        {
                            float distance = Vector2.Distance(gravestone.curPosition, agent.curPosition);
                            if (distance < gravestoneDistance)
                            {
                                closestGravestone = gravestone;
                                gravestoneDistance = distance;
                            }
                        }
                    }
                    // Refusal here gives dialogue and CantDo. When the follower limit is hit, the
                    // case gives no feedback and keeps the book.
                    if (gravestoneDistance < 6f)
                    {
                        item.database.SubtractFromItemCount(item, 1);
                        // Four zombies spawn 1.28 to 2.56 units from the gravestone, not from the
                        // user, and the user is passed as their owner argument.
                        for (int i = 0; i < 4; i++)
                        {
                            gc.spawnerMain.SpawnAgent(
                                gc.tileInfo.FindLocationNearLocation(
                                    closestGravestone.curPosition, agent, 1.28f, 2.56f, true, false
                                ), agent, "Zombie", "Necronomicon", agent
                            );
                        }
                        UseItemAnim(item, agent);
                        gc.audioHandler.Play(agent, "UseNecronomicon");
                    }
                    else
                    {
                        agent.SayDialogue("CantUseNecronomicon");
                        gc.audioHandler.Play(agent, "CantDo");
                    }
                }
                break;
            case "Newspaper":
                agent.mainGUI.ShowBigImage("Newspaper Text", "BaconCheeseburger", null, null);
                break;
            case "Note":
                agent.mainGUI.ShowBigImage("Newspaper Text", "BaconCheeseburger", null, null);
                break;
            // The braces give this case its own scope, so Teleporter can declare a local named
            // destination too. Vector3.zero is treated as "no location found".
            case "QuickEscapeTeleporter":
            {
                Vector3 destination = Vector3.zero;
                int tries = 0;
                // First tier: up to 10 random picks, stopping early at one 20 or more units away.
                // After 10 tries the last pick is kept even if it is nearer. For example, ten
                // picks 15 units away end with a 15-unit jump.
                do
                {
                    destination = gc.tileInfo.FindRandLocation(agent, false, true);
                    tries++;
                }
                while (Vector2.Distance(destination, agent.tr.position) < 20f && tries < 10);
                // The fallback tiers run only when the last pick came back as Vector3.zero. They
                // first accept 10 units, then take whatever the tenth unconstrained pick is.
                if (destination == Vector3.zero)
                {
                    tries = 0;
                    do
                    {
                        destination = gc.tileInfo.FindRandLocation(agent, false, true);
                        tries++;
                    }
                    while (Vector2.Distance(destination, agent.tr.position) < 10f && tries < 10);
                    if (destination == Vector3.zero)
                    {
                        tries = 0;
                        do
                        {
                            destination = gc.tileInfo.FindRandLocation(agent, false, true);
                            tries++;
                        }
                        while (tries < 10);
                    }
                }
                // If every tier came back zero, the agent teleports to where it already stands.
                // The item is still consumed.
                if (destination == Vector3.zero)
                {
                    destination = agent.tr.position;
                }
                agent.Teleport(destination);
                agent.agentCamera.fastLerpTime = 1f;
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "Spawn");
                gc.spawnerMain.SpawnStatusText(agent, "UseItem", item.invItemName, "Item");
                UseItemAnim(item, agent);
                break;
            }
            case "RagePoison":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                UseItemAnim(item, agent);
                break;
            case "RemoteControl":
                item.invInterface.ShowOrHideTarget(item);
                break;
            case "ResurrectionShampoo":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseDrink");
                UseItemAnim(item, agent);
                break;
            case "SafeCombination":
                break;
            case "Shrinker":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            case "SlaveHelmetRemote":
                // A local user with zero charges is refused, and the return skips the cop bot
                // notification. Slavemaster-type users keep the remote at zero charges; see the
                // recharge logic below.
                if (item.invItemCount == 0 && agent.localPlayer)
                {
                    agent.SayDialogue("NeedsRecharge");
                    gc.audioHandler.Play(agent, "CantDo");
                    return;
                }
                bool detonated = false;
                // A client forwards the use to the server and returns at once. A charge is spent
                // up front only for users who are neither a Slavemaster nor an Enslave holder, or
                // who are possessing.
                if (!gc.serverPlayer)
                {
                    agent.objectMult.CallCmdClientUseItem(item.itemNetID, item.invItemName);
                    if ((agent.agentName != "Slavemaster" &&
                        !agent.statusEffects.hasSpecialAbility("Enslave")) || agent.possessing)
                    {
                        item.database.SubtractFromItemCount(item, 1);
                    }
                    return;
                }
                // Same up-front charge rule on the server side, applied only to the local user.
                // Slavemaster-type users are charged later, and only if something actually
                // detonated.
                if (agent.localPlayer && ((agent.agentName != "Slavemaster" && 
                    !agent.statusEffects.hasSpecialAbility("Enslave")) || agent.possessing))
                {
                    item.database.SubtractFromItemCount(item, 1);
                }
                // First target: a helmet lying in the world with the same tiedToItemCode as this
                // remote. A code of 0 never matches. Only the first match explodes, Big or Normal
                // depending on the owner's trait or super ability, and is then destroyed.
                foreach (KeyValuePair<int, Item> droppedHelmet in gc.itemDic)
                {
                    if (droppedHelmet.Value.invItem.tiedToItemCode == item.tiedToItemCode && item.tiedToItemCode != 0)
                    {
                        if (agent.statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || 
                            (agent.oma.superSpecialAbility && agent.agentName == "Slavemaster"))
                        {
                            gc.spawnerMain.SpawnExplosion(
                                agent, droppedHelmet.Value.tr.position, "Big", true, -1, false, true);
                        }
                        else
                        {
                            gc.spawnerMain.SpawnExplosion(
                                agent, droppedHelmet.Value.tr.position, "Normal", true, -1, false, true);
                        }
                        droppedHelmet.Value.DestroyMe();
                        detonated = true;
                        break;
                    }
                }
                // Second target, used only when no dropped helmet matched: every agent carrying a
                // SlaveHelmet whose slaveOwners list includes this user.
                if (!detonated)
                {
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        InvItem helmet = gc.agentList[i].inventory.FindItem("SlaveHelmet");
                        if (helmet != null)
                        {
                            if (gc.agentList[i].slaveOwners.Contains(agent))
                            {
                                bool wasWearing = false;
                                // The wearing path needs the helmet to be the equipped head armor
                                // and at least one owner. Otherwise the carried-helmet path below
                                // handles the agent.
                                if (gc.agentList[i].inventory.equippedArmorHead != null && 
                                    gc.agentList[i].slaveOwners.Count > 0 && 
                                    gc.agentList[i].inventory.equippedArmorHead.invItemName == "SlaveHelmet")
                                {
                                    // A slave under Resurrection becomes hostile to the owner
                                    // instead of just dying: hate level 5, Slaves switch to
                                    // WanderFar, and the helmet is unequipped.
                                    if (gc.agentList[i].statusEffects.hasStatusEffect("Resurrection"))
                                    {
                                        gc.agentList[i].relationships.SetRel(agent, "Hateful");
                                        gc.agentList[i].relationships.SetRelHate(agent, 5);
                                        if (gc.agentList[i].agentName == "Slave")
                                        {
                                            gc.agentList[i].SetDefaultGoal("WanderFar");
                                        }
                                        gc.agentList[i].inventory.UnequipArmorHead();
                                    }
                                    gc.agentList[i].inventory.DestroyItem(helmet);
                                    gc.agentList[i].lastHitByAgent = agent;
                                    gc.agentList[i].justHitByAgent2 = agent;
                                    gc.agentList[i].deathKiller = agent.agentName;
                                    Debug.Log("Slave Helmet Explosion 3: " + agent + " - " + gc.agentList[i]);
                                    // The damage of 200 goes through an RPC only when the server
                                    // is hurting a remote player in multiplayer. Every other
                                    // victim is damaged directly.
                                    if (gc.serverPlayer && gc.agentList[i].isPlayer != 0 && 
                                        !gc.agentList[i].localPlayer && gc.multiplayerMode)
                                    {
                                        gc.agentList[i].objectMult.CallRpcChangeHealthFromServer(-200);
                                    }
                                    else
                                    {
                                        gc.agentList[i].statusEffects.ChangeHealth(-200f);
                                    }
                                    wasWearing = true;
                                    detonated = true;
                                }
                                // A carried but unworn helmet gets the same kill credit and
                                // damage, and also spawns the explosion at the carrier's position.
                                if (!wasWearing)
                                {
                                    if (gc.agentList[i].statusEffects.hasStatusEffect("Resurrection"))
                                    {
                                        gc.agentList[i].inventory.UnequipArmorHead();
                                        gc.agentList[i].relationships.SetRel(agent, "Hateful");
                                        gc.agentList[i].relationships.SetRelHate(agent, 5);
                                    }
                                    gc.agentList[i].lastHitByAgent = agent;
                                    gc.agentList[i].justHitByAgent2 = agent;
                                    gc.agentList[i].deathKiller = agent.agentName;
                                    gc.agentList[i].inventory.DestroyItem(helmet);
                                    Debug.Log("Slave Helmet Explosion 4: " + agent + " - " + gc.agentList[i]);
                                    if (gc.serverPlayer && gc.agentList[i].isPlayer != 0 &&
                                        !gc.agentList[i].localPlayer && gc.multiplayerMode)
                                    {
                                        gc.agentList[i].objectMult.CallRpcChangeHealthFromServer(-200);
                                    }
                                    else
                                    {
                                        gc.agentList[i].statusEffects.ChangeHealth(-200f);
                                    }
                                    if (agent.statusEffects.hasTrait("BiggerSlaveHelmetExplosions") ||
                                        (agent.oma.superSpecialAbility && agent.agentName == "Slavemaster"))
                                    {
                                        gc.spawnerMain.SpawnExplosion(
                                            agent, gc.agentList[i].tr.position, "Big", true, -1, false, true);
                                    }
                                    else
                                    {
                                        gc.spawnerMain.SpawnExplosion(
                                            agent, gc.agentList[i].tr.position, "Normal", true, -1, false, true);
                                    }
                                    detonated = true;
                                }
                                // Every processed victim loses all its owners. The change is
                                // synced through the player agent's objectMult.
                                gc.agentList[i].slaveOwners.Clear();
                                gc.playerAgent.objectMult.ChangeSlaveOwners(gc.agentList[i]);
                            }
                        }
                    }
                }
                // Slavemaster-type users who aren't possessing spend their charge here, after a
                // detonation succeeded.
                if (detonated)
                {
                    if ((agent.agentName == "Slavemaster" || agent.statusEffects.hasSpecialAbility("Enslave")) && !agent.possessing)
                    {
                        if (!agent.localPlayer)
                        {
                            agent.objectMult.CallRpcSubtractFromItemCount("SlaveHelmetRemote", 1);
                        }
                        else
                        {
                            // With exactly one charge left, the count is set to zero directly
                            // rather than subtracted. That zero-charge state is what the
                            // NeedsRecharge check at the top of this case tests.
                            if (item.invItemCount == 1)
                            {
                                item.invItemCount = 0;
                            }
                            else
                            {
                                item.database.SubtractFromItemCount(item, 1);
                            }
                        }
                    }
                }
                else
                {
                    // Nothing exploded, so the user hears CantDo. Users charged up front have
                    // already lost that charge.
                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            // Works only on the user's own equipped SlaveHelmet. The remover itself is never
            // consumed.
            case "SlaveHelmetRemover":
                bool freed = false;
                bool wearingHelmet = false;
                if (agent.inventory.equippedArmorHead != null && 
                    agent.inventory.equippedArmorHead.invItemName == "SlaveHelmet")
                {
                    wearingHelmet = true;
                    // Each owner and the freed agent become Hateful toward each other, and owners
                    // also get hate level 5. Then FreeSlave runs, the first SlaveHelmet in the
                    // inventory is destroyed, and the owner list is cleared and synced.
                    if (agent.slaveOwners.Count > 0)
                    {
                        freed = true;
                        foreach (Agent owner in agent.slaveOwners)
                        {
                            owner.relationships.SetRel(agent, "Hateful");
                            owner.relationships.SetRelHate(agent, 5);
                            agent.relationships.SetRel(owner, "Hateful");
                        }
                        agent.agentInteractions.FreeSlave(agent);
                        foreach (InvItem ownedItem in agent.inventory.InvItemList)
                        {
                            if (ownedItem.invItemName == "SlaveHelmet")
                            {
                                agent.inventory.DestroyItem(ownedItem);
                                break;
                            }
                        }
                        agent.slaveOwners.Clear();
                        gc.playerAgent.objectMult.ChangeSlaveOwners(agent);
                    }
                    else
                    {
                        // Wearing a helmet that has no owners gives dialogue only, with no CantDo
                        // sound.
                        agent.SayDialogue("CantRemoveSlaveHelmet2");
                    }
                }
                // Not wearing a helmet at all gives a separate line plus CantDo.
                if (!freed && !wearingHelmet)
                {
                    agent.SayDialogue("CantRemoveSlaveHelmet");
                    gc.audioHandler.Play(agent, "CantDo");
                }
                break;
            case "Steroids":
                item.database.SubtractFromItemCount(item, 1);
                agent.statusEffects.AddStatusEffect(item.statusEffect);
                gc.audioHandler.Play(agent, "UseFood");
                UseItemAnim(item, agent);
                break;
            // An empty syringe is ignored. Otherwise one unit is removed, its contents are
            // applied, and contents[0] is marked as identified.
            case "Syringe":
                if (item.contents.Count > 0)
                {
                    item.database.SubtractFromItemCount(item, 1);
                    item.addStatusEffectFromContents(agent);
                    agent.statusEffects.IdentifySyringe(item.contents[0]);
                    gc.audioHandler.Play(agent, "UseSyringe");
                    UseItemAnim(item, agent);
                }
                break;
            // Unlike QuickEscapeTeleporter, this repeats FindRandLocation with no cap on attempts
            // and no zero check, until a point at least 20 units away turns up.
            case "Teleporter":
            {
                Vector3 destination = Vector3.zero;
                do
                {
                    destination = gc.tileInfo.FindRandLocation(agent);
                }
                while (Vector2.Distance(destination, agent.tr.position) < 20f);
                agent.Teleport(destination);
                agent.agentCamera.fastLerpTime = 1f;
                item.database.SubtractFromItemCount(item, 1);
                agent.SpawnParticleEffect("Spawn", agent.tr.position, false);
                gc.audioHandler.Play(agent, "Spawn");
                UseItemAnim(item, agent);
                break;
            }
            case "TimeBomb":
                agent.inventory.DropItemAmount(item, 1, true);
                break;
            case "VisionDetector":
                break;
            // Tests a spot 1.28 units along the helper transform's local x axis. The agent jumps
            // there only if nothing overlaps the spot and its tile has no wall material. Otherwise
            // nothing happens and the item is kept.
            case "WallBypasser":
                // The helper's local position is moved, so its world position reflects the agent's
                // current transform. Both the overlap test and the teleport read that world
                // position.
                agent.agentHelperTr.transform.localPosition = new Vector3(1.28f, 0f, 0f);
                Vector3 position = agent.agentHelperTr.transform.position;
                TileData targetTile = gc.tileInfo.GetTileData(agent.agentHelperTr.transform.position);
                if (!gc.tileInfo.IsOverlapping(position, "Anything") && 
                    targetTile.wallMaterial == wallMaterialType.None)
                {
                    agent.SpawnParticleEffect("Spawn", agent.tr.position);
                    agent.Teleport(new Vector3(position.x, position.y, agent.tr.position.z), false, true);
                    agent.rb.velocity = Vector2.zero;
                    // Items are consumed by default. A thief trait may save the item, with the
                    // stronger trait checked first.
                    bool subtractItem = true;
                    // The stronger trait uses a base chance of 80 and the weaker one 40. Each is
                    // adjusted by DetermineLuck and then rolled with percentChance. An agent with
                    // both traits only gets the 80 roll.
                    if (agent.statusEffects.hasTrait("ThiefToolsMayNotSubtract2"))
                    {
                        if (gc.percentChance(agent.DetermineLuck(80, "ThiefToolsMayNotSubtract", true)))
                        {
                            subtractItem = false;
                        }
                    }
                    else if (agent.statusEffects.hasTrait("ThiefToolsMayNotSubtract"))
                    {
                        if (gc.percentChance(agent.DetermineLuck(40, "ThiefToolsMayNotSubtract", true)))
                        {
                            subtractItem = false;
                        }
                    }
                    if (subtractItem)
                    {
                        item.database.SubtractFromItemCount(item, 1);
                    }
                    agent.SpawnParticleEffect("Spawn", agent.tr.position, false);
                    gc.audioHandler.Play(agent, "Spawn");
                    UseItemAnim(item, agent);
                    if (gc.levelType == "Tutorial")
                    {
                        gc.tutorial.OutOfWallBypassers();
                    }
                }
                break;
            // Always takes gc.playerAgent, whoever used the item, plus players two to four as the
            // mode allows. It hides them and marks them fakeDead, then loads the next level.
            case "WarpZoner":
            {
                Agent player1 = gc.playerAgent;
                Agent player2 = gc.playerAgent2;
                Agent player3 = gc.playerAgent3;
                Agent player4 = gc.playerAgent4;
                // Gameplay buttons are blocked for everyone before the players vanish, so no input
                // slips in during the delayed level change.
                gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);
                gc.spawnerMain.SpawnParticleEffect("Spawn", player1.tr.position, 0f);
                gc.audioHandler.Play(agent, "Spawn");
                player1.statusEffects.Disappear();
                player1.fakeDead = true;
                // Player 2 is removed in coop or four-player mode. Players 3 and 4 are removed
                // only in four-player mode.
                if (gc.coopMode || gc.fourPlayerMode)
                {
                    gc.spawnerMain.SpawnParticleEffect("Spawn", player2.tr.position, 0f);
                    gc.audioHandler.Play(agent, "Spawn");
                    player2.statusEffects.Disappear();
                    player2.fakeDead = true;
                    if (gc.fourPlayerMode)
                    {
                        gc.spawnerMain.SpawnParticleEffect("Spawn", player3.tr.position, 0f);
                        gc.audioHandler.Play(agent, "Spawn");
                        player3.statusEffects.Disappear();
                        player3.fakeDead = true;
                        gc.spawnerMain.SpawnParticleEffect("Spawn", player4.tr.position, 0f);
                        gc.audioHandler.Play(agent, "Spawn");
                        player4.statusEffects.Disappear();
                        player4.fakeDead = true;
                    }
                }
                item.database.SubtractFromItemCount(item, 1);
                UseItemAnim(item, agent);
                // The coroutine runs on loadLevel, not on this object. NextLevelDelayed performs
                // the transition.
                gc.loadLevel.StartCoroutine(gc.loadLevel.NextLevelDelayed());
                break;
            }
            // Same as Beer: no cannibalize check, and the drink counter and Bartender unlock are
            // updated after drinking.
            case "Whiskey":
                if (agent.statusEffects.hasTrait("BloodRestoresHealth"))
                {
                    agent.SayDialogue("OnlyBloodGivesHealth");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                if (agent.health == agent.healthMax)
                {
                    agent.SayDialogue("HealthFullCantUseItem");
                    gc.audioHandler.Play(agent, "CantDo");
                    break;
                }
                int healthChange2 = DetermineHealthChange(item, agent);
                agent.statusEffects.ChangeHealth(healthChange2);
                if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth") || agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
                {
                    GiveFollowersHealth(agent, healthChange2);
                }
                item.database.SubtractFromItemCount(item, 1);
                gc.audioHandler.Play(agent, "UseDrink");
                UseItemAnim(item, agent);
                gc.sessionData.drankAlcoholicBeverages[agent.isPlayer] += 1;
                if (agent.localPlayer && gc.sessionData.drankAlcoholicBeverages[agent.isPlayer] >= gc.unlocks.bartenderUnlockAmount)
                {
                    gc.unlocks.DoUnlock("Bartender", "Agent");
                }
                break;
        }

        // copBotAccosting is -1 when no bot is accosting. Otherwise it holds the bot's agentID.
        // Every agent with that ID is told the item was used, including after refusals that broke
        // out of the switch.
        if (agent.copBotAccosting != -1)
        {
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                if (gc.agentList[i].agentID == agent.copBotAccosting)
                {
                    gc.agentList[i].agentSecurityBeams.DroppedItem(item, agent);
                }
            }
        }
    }

	/// <summary>
	/// Returns the integer health gain for a healing item. Base healthChange goes through trait
	/// multipliers and then challenge divisors, and is truncated at the end. For example, a Food
	/// item with base 10, a MiniFridge, LowHealth and DoctorsMoreImportant gives 10 × 1.2 = 12,
	/// then 6, then 2.4, so the result is 2.
	/// </summary>
	public int DetermineHealthChange(InvItem item, Agent agent)
	{
		MyStart();

        // The multipliers and divisors below work on a float, so rounding happens only once, at
        // the end.
        float amount = item.healthChange;

        switch (item.invItemName)
        {
            // The two banana traits never stack: BananaLover2 multiplies by 4 and BananaLover by
            // 2. For example, a base of 10 becomes 40 or 20.
            case "Banana":
                if (agent.statusEffects.hasTrait("BananaLover2"))
                {
                    amount *= 4f;
                    break;
                }
                if (agent.statusEffects.hasTrait("BananaLover"))
                {
                    amount *= 2f;
                    break;
                }
                break;
            default:
                break;
        }

        // The MiniFridge bonus depends on the item being in the Food category, not on its
        // itemType.
        if (item.Categories.Contains("Food"))
        {
            if (agent.inventory.HasItem("MiniFridge"))
            {
                amount *= 1.2f;
            }
        }
        // Both challenges can be active at once, and then they compound: dividing by 2 and then by
        // 2.5 leaves one fifth of the value.
        if (gc.challenges.Contains("LowHealth"))
        {
            if (item.Categories.Contains("Health") || item.Categories.Contains("Food") || item.Categories.Contains("Alcohol"))
            {
                amount /= 2f;
            }
        }
        if (gc.challenges.Contains("DoctorsMoreImportant"))
        {
            if (item.Categories.Contains("Health") || item.Categories.Contains("Food") || item.Categories.Contains("Alcohol"))
            {
                amount /= 2.5f;
            }
        }
        // The cast truncates toward zero, so 4.8 becomes 4. A small base can end up as 0.
        int result = (int)amount;
        return result;
    }

	/// <summary>
	/// The server heals every agent employed by this agent that is within 10.24 units. A client
	/// forwards the amount with a command. This method assigns gc itself instead of calling
	/// MyStart.
	/// </summary>
	public void GiveFollowersHealth(Agent agent, int healthNum)
	{
		gc = GameController.gameController;
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent follower = gc.agentList[i];
				if (follower.employer == agent)
				{
					float distance = Vector2.Distance(follower.employer.tr.position, follower.tr.position);
					// Followers farther away get nothing. Distance is measured from the employer's
					// transform, which is the same agent passed in.
					if (distance < 10.24f)
					{
						// The stronger trait passes on the full amount. The weaker one passes on
						// half using integer division, so 15 becomes 7 and 1 becomes 0.
						if (agent.statusEffects.hasTrait("HealthItemsGiveFollowersExtraHealth2"))
						{
							follower.statusEffects.ChangeHealth(healthNum);
						}
						else
						{
							follower.statusEffects.ChangeHealth(healthNum / 2);
						}
					}
				}
			}
		}
		else
		{
			agent.objectMult.CallCmdGiveFollowersHealth(healthNum);
		}
	}

	/// <summary>
	/// Plays the inventory "UseItem" animation, only for a local player and only when the item sits
	/// in a slot. A slotNum of -1 means it has none.
	/// </summary>
	public void UseItemAnim(InvItem item, Agent agent)
	{
		if (agent.localPlayer)
		{
			MyStart();
			// The slot index is used directly on the Slots array, so slotNum must be a valid index
			// there.
			if (item.slotNum != -1)
			{
				InvSlot invSlot = agent.mainGUI.invInterface.Slots[item.slotNum];

				// With a keyboard the animation always plays at the item's slot.
				if (agent.controllerType == "Keyboard")
					gc.spawnerMain.SpawnUIAnim("UseItem", invSlot.tr.position, invSlot.itemImage.sprite, agent.mainGUI);
				else
				{
					// With a controller the slot animation plays only when the inventory is open.
					if (agent.mainGUI.openedInventory)
						gc.spawnerMain.SpawnUIAnim("UseItem", invSlot.tr.position, invSlot.itemImage.sprite, agent.mainGUI);

					// For slots 20 and above, a controller user with a closed inventory gets the
					// animation at Slots[slotNum + 5] instead. For example, slot 22 animates slot
					// 27.
					if (item.slotNum >= 20)
					{
						if (!(agent.controllerType != "Keyboard") || (!agent.mainGUI.openedInventory))
						{
							InvSlot shortcutSlot = agent.mainGUI.invInterface.Slots[item.slotNum + 5];
							gc.spawnerMain.SpawnUIAnim("UseItem", shortcutSlot.tr.position, shortcutSlot.itemImage.sprite, agent.mainGUI);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns the item into a loaded water pistol carrying one status effect. Callers clear the
	/// contents first, because this method only appends.
	/// </summary>
	public void AddToWaterPistol(InvItem myItem, Agent agent, string myStatusEffect, bool identifiedContents, bool filledExternally)
	{
		myItem.contents.Add(myStatusEffect);
		myItem.identifiedContents = identifiedContents;
		myItem.itemType = "WeaponProjectile";
		myItem.isWeapon = true;
		// Every refill sets the pistol to exactly 5 shots. Shots already loaded are replaced, not
		// added to.
		myItem.invItemCount = 5;
		// The status text and slot refresh run only when filledExternally is true. CombineItems
		// passes false, since it hides the dragged item itself.
		if (filledExternally)
		{
			agent.gc.spawnerMain.SpawnStatusText(agent, "ItemPickup", myStatusEffect, "WaterPistol", "ItemPickUpCocktailIdentified", string.Empty);
			agent.mainGUI.invInterface.DirtySlots();
		}
	}

	/// <summary>
	/// Applies every status effect in contents and adds the positive stat modifiers. Modifiers of
	/// zero or below are ignored. UnequipArmor subtracts the same values, so an item's mods must
	/// not change while it is worn or the stats drift.
	/// </summary>
	public void EquipArmor(InvItem item, Agent agent)
	{
		MyStart();

        // BalletShoes has a case of its own, but it does nothing, so it behaves like any other
        // armor.
        switch (item.invItemName)
        {
            case "BalletShoes":

                break;
        }
			
		// The false flag passed with each effect is the same one UnequipArmor passes when removing
		// it.
		for (int i = 0; i < item.contents.Count; i++)
		{
			agent.statusEffects.AddStatusEffect(item.contents[i], false);
		}
		if (item.speedMod > 0)
		{
			agent.SetSpeed(agent.speedStatMod + item.speedMod);
		}
		if (item.enduranceMod > 0)
		{
			agent.SetEndurance(agent.enduranceStatMod + item.enduranceMod);
		}
		if (item.accuracyMod > 0)
		{
			agent.SetAccuracy(agent.accuracyStatMod + item.accuracyMod);
		}
		if (item.strengthMod > 0)
		{
			agent.SetStrength(agent.strengthStatMod + item.strengthMod);
		}
	}

	/// <summary>
	/// Undoes EquipArmor. Removing a SlaveHelmet that still has owners makes it explode first,
	/// unless the agent was possessing.
	/// </summary>
	public void UnequipArmor(InvItem item, Agent agent)
	{
		MyStart();

        switch (item.invItemName)
        {
            case "SlaveHelmet":
                // A helmet with no owners, or taken off by an agent that was possessing, comes off
                // quietly and only goes through the common removal below.
                if (agent.slaveOwners.Count > 0 && !agent.wasPossessing)
                {
                    // The linked remote, found by tiedToItemCode, is destroyed along with the
                    // helmet, so it can't trigger anything later.
                    agent.DestroySlaveHelmetRemote(item.tiedToItemCode);
                    agent.inventory.DestroyItem(item);
                    Agent owner = null;
                    Agent causer = null;
                    if (agent.slaveOwners.Count > 0)
                    {
                        Debug.Log("Slave Helmet Explosion 2: " + agent + " - " + agent.slaveOwners[0]);
                    }
                    else
                    {
                        Debug.Log("Slave Helmet Explosion 2: " + agent);
                    }
                    // With destroySlaveHelmetNoCauser set, the first owner gets no credit.
                    // Otherwise owner is the first listed owner. causer is that owner only if the
                    // agent is still alive or was last hit by that owner.
                    if (!agent.destroySlaveHelmetNoCauser)
                    {
                        owner = agent.slaveOwners[0];
                        if (!agent.dead || agent.lastHitByAgent == agent.slaveOwners[0])
                        {
                            causer = agent.slaveOwners[0];
                        }
                    }
                    // Kill credit goes to the owner even when causer stayed null, so the death is
                    // still attributed to the owner.
                    if (owner != null)
                    {
                        agent.lastHitByAgent = owner;
                        agent.justHitByAgent2 = owner;
                        agent.deathKiller = owner.agentName;
                    }
                    // A living wearer takes 200 damage and a Big or Normal explosion, depending on
                    // the owner's trait or Slavemaster super ability. A dead wearer gets only the
                    // explosion.
                    if (!agent.dead)
                    {
                        agent.statusEffects.ChangeHealth(-200f);
                        bool bigExplosion = false;
                        if (owner != null)
                        {
                            if (owner.statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || (owner.oma.superSpecialAbility && owner.agentName == "Slavemaster"))
                            {
                                gc.spawnerMain.SpawnExplosion(causer, agent.tr.position, "Big", true, -1, false, true);
                                bigExplosion = true;
                            }
                        }
                        if (!bigExplosion)
                        {
                            gc.spawnerMain.SpawnExplosion(causer, agent.tr.position, "Normal", true, -1, false, true);
                        }
                    }
                    else if (owner != null && (owner.statusEffects.hasTrait("BiggerSlaveHelmetExplosions") || (owner.oma.superSpecialAbility && owner.agentName == "Slavemaster")))
                    {
                        gc.spawnerMain.SpawnExplosion(causer, agent.tr.position, "Big", true, -1, false, true);
                    }
                    else
                    {
                        // This dead-wearer Normal explosion passes false as its fourth argument,
                        // where every other explosion in this method passes true.
                        gc.spawnerMain.SpawnExplosion(causer, agent.tr.position, "Normal", false, -1, false, true);
                    }
                    // The local player's inventory is closed, then the owners are cleared and the
                    // change is synced through the player agent.
                    if (agent.isPlayer > 0 && agent.localPlayer)
                    {
                        agent.mainGUI.HideInventory();
                    }
                    agent.slaveOwners.Clear();
                    gc.playerAgent.objectMult.ChangeSlaveOwners(agent);
                }
                break;
        }

        // Each contained effect is removed unless the other armor slot still holds an item with
        // the same effect. For example, if the body armor and the helmet both grant one effect,
        // removing the helmet leaves it active.
        if (agent != null)
        {
            for (int i = 0; i < item.contents.Count; i++)
            {
                string statusName = item.contents[i];
                bool removeEffect = true;
                // isArmor means the item is body armor, so the helmet slot is the one to check,
                // and the reverse for isArmorHead.
                if (item.isArmor)
                {
                    if (agent.inventory.equippedArmorHead != null && 
                        agent.inventory.equippedArmorHead.contents.Contains(statusName))
                    {
                        removeEffect = false;
                    }
                }
                if (item.isArmorHead)
                {
                    if (agent.inventory.equippedArmor != null && 
                        agent.inventory.equippedArmor.contents.Contains(statusName))
                    {
                        removeEffect = false;
                    }
                }
                if (removeEffect)
                {
                    agent.statusEffects.RemoveStatusEffect(statusName, false);
                }
            }
            // Only positive mods are subtracted, mirroring EquipArmor, so stats go back to what
            // they were before equipping.
            if (item.speedMod > 0)
            {
                agent.SetSpeed(agent.speedStatMod - item.speedMod);
            }
            if (item.enduranceMod > 0)
            {
                agent.SetEndurance(agent.enduranceStatMod - item.enduranceMod);
            }
            if (item.accuracyMod > 0)
            {
                agent.SetAccuracy(agent.accuracyStatMod - item.accuracyMod);
            }
            if (item.strengthMod > 0)
            {
                agent.SetStrength(agent.strengthStatMod - item.strengthMod);
            }
        }
    }

	/// <summary>
	/// Returns true when the targeting item can act on otherObject. The effect is performed only
	/// when combineType is "Combine", so any other value only tests validity. Targets farther than
	/// 15 units, or with no matching item branch, return false.
	/// </summary>
	public bool TargetObject(InvItem item, Agent agent, PlayfieldObject otherObject, string combineType)
	{
		MyStart();

		// The 15-unit limit is checked before any item-specific rule.
		float distance = Vector2.Distance(agent.curPosition, otherObject.curPosition);
		if (distance <= 15f)
		{
			bool lapAgentHack = false;
			// lapAgentHack is set for a living agent that either has slave owners, or is a killer
			// robot or cop bot that is hackable. Because of operator precedence, a slave-owned
			// agent qualifies even when it isn't hackable.
			if (otherObject.playfieldObjectType == "Agent")
			{
				if (otherObject.playfieldObjectAgent.slaveOwners.Count > 0 ||
					(otherObject.playfieldObjectAgent.killerRobot ||
					otherObject.playfieldObjectAgent.copBot) && otherObject.hackable)
				{
					if (!otherObject.playfieldObjectAgent.dead)
					{
						lapAgentHack = true;
					}
				}
			}

            #region item Laptop
            // Laptop needs a hackable, functional real object, or an agent that qualifies for
            // lapAgentHack. Nobody may be interacting with it and it must not be on fire.
            if (item.invItemName == "Laptop")
			{
				if ((otherObject.hackable && otherObject.functional && otherObject.isObjectReal) || lapAgentHack)
				{
					if (otherObject.interactingAgent == null && otherObject.fire == null && 
						!otherObject.someoneInteracting && otherObject.interactingAgent == null)
					{
						// hackTakesTime is cleared for a Hacker using the super special ability,
						// or for anyone with HackImmediate.
						if (combineType == "Combine")
						{
							bool hackTakesTime = true;
							if ((agent.agentName == "Hacker" && agent.oma.superSpecialAbility) 
								|| agent.statusEffects.hasTrait("HackImmediate"))
							{
								hackTakesTime = false;
							}
							if (lapAgentHack)
							{
								item.invInterface.HideTarget();
								otherObject.InteractFar(agent);
								otherObject.playfieldObjectAgent.agentInteractions.LaptopHack(otherObject.playfieldObjectAgent, agent);
								// A cop bot hacked with a delay is made to follow the hacker and
								// starts the StopFollowing coroutine. It shows a Search indicator
								// unless its first goal is Battle or Flee.
								if (otherObject.playfieldObjectAgent.copBot && hackTakesTime)
								{
									Agent hackedAgent = otherObject.playfieldObjectAgent;
									hackedAgent.job = "Follow";
									hackedAgent.jobCode = jobType.Follow;
									hackedAgent.SetFollowing(agent);
									hackedAgent.relationships.StartCoroutine(hackedAgent.relationships.StopFollowing("Hack", agent));
									if (hackedAgent.brain.Goals[0].goalCode != goalType.Battle && hackedAgent.brain.Goals[0].goalCode != goalType.Flee)
									{
										gc.spawnerMain.SpawnStateIndicator(hackedAgent, "Search");
									}
									hackedAgent.SayDialogue("GettingHacked");
								}
							}
							else
							{
								item.invInterface.HideTarget();
								otherObject.InteractFar(agent);
								ObjectReal hackedObject = (ObjectReal)otherObject;
								hackedObject.LaptopHack(agent);
							}
						}
						// True is returned even when combineType isn't "Combine", which tells the
						// caller the target is valid without hacking it.
						return true;
					}
				}
			}
            #endregion
            #region item HackingTool
            else if (item.invItemName == "HackingTool")
			{
				// Same rules as Laptop, but with no fire check. Both the agent and object paths
				// also record the tool in interactingUsingItem.
				if ((otherObject.hackable && otherObject.functional && otherObject.isObjectReal) || lapAgentHack)
				{
					if (otherObject.functional && otherObject.interactingAgent == null &&
						!otherObject.someoneInteracting)
					{
						if (combineType == "Combine")
						{
							bool hackTakesTime = true;
							if ((agent.agentName == "Hacker" && agent.oma.superSpecialAbility) 
								|| agent.statusEffects.hasTrait("HackImmediate"))
							{
								hackTakesTime = false;
							}
							if (lapAgentHack)
							{
								item.invInterface.HideTarget();
								otherObject.InteractFar(agent);
								otherObject.playfieldObjectAgent.agentInteractions.HackingToolHack(otherObject.playfieldObjectAgent, agent);
								agent.interactingUsingItem = item;
								if (otherObject.playfieldObjectAgent.copBot && hackTakesTime)
								{
									Agent hackedAgent = otherObject.playfieldObjectAgent;
									hackedAgent.job = "Follow";
									hackedAgent.jobCode = jobType.Follow;
									hackedAgent.SetFollowing(agent);
									hackedAgent.relationships.StartCoroutine(hackedAgent.relationships.StopFollowing("Hack", agent));
									if (hackedAgent.brain.Goals[0].goalCode != goalType.Battle && hackedAgent.brain.Goals[0].goalCode != goalType.Flee)
									{
										gc.spawnerMain.SpawnStateIndicator(hackedAgent, "Search");
									}
									hackedAgent.SayDialogue("GettingHacked");
								}
							}
							else
							{
								item.invInterface.HideTarget();
								otherObject.InteractFar(agent);
								ObjectReal hackedObject = (ObjectReal)otherObject;
								hackedObject.HackingToolHack(agent);
								agent.interactingUsingItem = item;
							}
						}
						return true;
					}
				}
			}
            #endregion
            #region item RemoteControl
            else if (item.invItemName == "RemoteControl")
			{
				// RemoteControl needs only a hackable, functional target. It has no interaction or
				// fire checks, and it reads ObjectReal from the component, so the target must
				// carry one.
				if (otherObject.hackable && otherObject.functional)
				{
					if (combineType == "Combine")
					{
						Debug.Log("Hacked!");
						item.invInterface.HideTarget();
						agent.worldSpaceGUI.ShowObjectNameDisplay();
						// The name display shows the object's objectRealRealName before
						// SwitchLinkOperate is triggered.
						agent.worldSpaceGUI.objectNameDisplayText.text = 
							otherObject.GetComponent<ObjectReal>().objectRealRealName;
						otherObject.GetComponent<ObjectReal>().SwitchLinkOperate(null, null, agent);
					}
					return true;
				}
			}
            #endregion
            #region item Hypnotizer
            else if (item.invItemName == "Hypnotizer")
			{
				// The target must be an agent nobody is interacting with, must not be the user,
				// and must be alive. The (Agent) cast relies on the playfieldObjectType check just
				// above.
				if (otherObject.playfieldObjectType == "Agent" && !otherObject.someoneInteracting)
				{
					Agent target = (Agent)otherObject;
					if (agent != target && !target.dead)
					{
						Relationship relationship = target.relationships.GetRelationship(agent);
						// The plain Hypnotizer refuses Friendly and Aligned non-player agents, as
						// well as ones that prevent mind control or are invisible.
						if (target.isPlayer == 0 && relationship.relType != "Friendly" && 
							relationship.relType != "Aligned" && !target.preventsMindControl && 
							!target.invisible)
						{
							if (combineType == "Combine")
							{
								item.invInterface.HideTarget();
								// The unit spent is looked up by name in agentInvDatabase, not
								// taken from the item argument.
								item.database.SubtractFromItemCount(
									agent.agentInvDatabase.FindItem(
										"Hypnotizer"), 
									1);
								target.agentInteractions.UseHypnotizer(target, agent);
							}
							return true;
						}
					}
				}
			}
            #endregion
            #region item Hypnotizer2
            else if (item.invItemName == "Hypnotizer2")
			{
				// Hypnotizer2 follows the same rules as Hypnotizer, except that it also works on
				// Friendly agents.
				if (otherObject.playfieldObjectType == "Agent" && !otherObject.someoneInteracting)
				{
					Agent target = (Agent)otherObject;
					if (agent != target && !target.dead)
					{
						Relationship relationship = target.relationships.GetRelationship(agent);
						if (target.isPlayer == 0 && relationship.relType != "Aligned" && 
							!target.preventsMindControl && !target.invisible)
						{
							if (combineType == "Combine")
							{
								item.invInterface.HideTarget();
								item.database.SubtractFromItemCount(
									agent.agentInvDatabase.FindItem(
										"Hypnotizer2"), 
									1);
								target.agentInteractions.UseHypnotizer2(target, agent);
							}
							return true;
						}
					}
				}
			}
            #endregion
            #region item Haterator
            else if (item.invItemName == "Haterator")
			{
				// Haterator ignores relationships. It needs only a living, visible non-player
				// agent that doesn't prevent mind control.
				if (otherObject.playfieldObjectType == "Agent" && !otherObject.someoneInteracting)
				{
					Agent target = (Agent)otherObject;
					if (target.isPlayer == 0 && !target.preventsMindControl && !target.invisible && !target.dead)
					{
						if (combineType == "Combine")
						{
							item.invInterface.HideTarget();
							item.database.SubtractFromItemCount(
								agent.agentInvDatabase.FindItem("Haterator"), 
								1);
							target.agentInteractions.UseHaterator(target, agent);
						}
						return true;
					}
				}
			}
			#endregion
			#region item AmmoStealer
			else if (item.invItemName == "AmmoStealer")
			{
				if (otherObject.playfieldObjectType == "Agent" && !otherObject.someoneInteracting)
				{
					Agent target = (Agent)otherObject;
					// The target's equipped weapon must be a projectile weapon, and the target
					// must be a visible, living non-player other than the user.
					if (target.inventory.equippedWeapon.itemType == "WeaponProjectile" && 
						!target.invisible && !target.dead && target != agent && 
						target.isPlayer == 0)
					{
						if (combineType == "Combine")
						{
							target.agentInteractions.UseAmmoStealer(target, agent);
							InvItem equippedWeapon = target.inventory.equippedWeapon;
							// The fraction is measured before the target's gun is emptied. For
							// example, 30 of 60 shots gives 0.5.
							float ammoFraction = (float)equippedWeapon.invItemCount / (float)equippedWeapon.maxAmmo;
							// The target loses all of its current ammo in a single subtraction.
							target.inventory.SubtractFromItemCount(
								equippedWeapon, equippedWeapon.invItemCount);
							foreach (InvItem ownedItem in agent.agentInvDatabase.InvItemList)
							{
								if (ownedItem.itemType == "WeaponProjectile" && !ownedItem.noRefills && !ownedItem.Categories.Contains("NotRealWeapons"))
								{
									// Each refillable user gun gains a quarter of the stolen
									// fraction of its own maximum, capped at that maximum. For
									// example, at 0.5 a gun with 40 max gains 5.
									int addAmount = (int)(ownedItem.maxAmmo * (ammoFraction / 4f));
									gc.mainGUI.invInterface.DirtySlots();
									ownedItem.invItemCount += addAmount;
									if (ownedItem.invItemCount > ownedItem.maxAmmo)
									{
										ownedItem.invItemCount = ownedItem.maxAmmo;
									}
								}
							}
							gc.audioHandler.Play(otherObject, "Hack");
							target.SpawnParticleEffect("Spawn", otherObject.tr.position);
							item.invInterface.HideTarget();
							item.database.SubtractFromItemCount(
								agent.agentInvDatabase.FindItem("AmmoStealer"), 1);
						}
						return true;
					}
				}
			}
            #endregion
        }
        // Reached when out of range or when no item rule accepted the target.
        return false;
	}

	/// <summary>
	/// Returns true when dragging item onto otherItem is a valid pairing. The pair is actually
	/// combined only when combineType is "Combine". Rules are tried in order, and the first match
	/// returns. A rule that declines falls through to the next, and false means no rule matched.
	/// </summary>
	public bool CombineItems(InvItem item, Agent agent, InvItem otherItem, int slotNum, string combineType)
	{
		MyStart();

		// Two stacks with the same name merge if the item is stackable. This returns true, and the
		// dragged stack is put back.
		if (item.invItemName == otherItem.invItemName && item.stackable)
		{
			// Syringes stack only when their first contents match, so unlike syringes never merge.
			// The check reads contents[0] without testing length.
			if (item.invItemName == "Syringe" && item.contents[0] != otherItem.contents[0])
			{
				return false;
			}
			if (combineType == "Combine")
			{
				if (agent.controllerType != "Keyboard")
				{
					gc.audioHandler.Play(agent, "BeginCombine");
				}
				// The dragged item is put back through otherItem's own agent GUI, not the user's.
				otherItem.agent.mainGUI.invInterface.PutDraggedItemBack();
			}
			return true;
		}
		// Silencer fits any projectile weapon not already silenced, except the named guns that
		// shoot liquids, fire or other non-bullets. One silencer is found by name and consumed.
		if (item.invItemName == "Silencer" && otherItem.itemType == "WeaponProjectile" && !otherItem.contents.Contains("Silencer") && item.invItemName != "TranquilizerGun" && otherItem.invItemName != "TranquilizerGun" && item.invItemName != "WaterPistol" && otherItem.invItemName != "WaterPistol" && otherItem.invItemName != "OilContainer" && otherItem.invItemName != "Flamethrower" && otherItem.invItemName != "GhostGibber" && otherItem.invItemName != "LeafBlower" && otherItem.invItemName != "FireExtinguisher" && otherItem.invItemName != "ResearchGun")
		{
			if (combineType == "Combine")
			{
				otherItem.contents.Add("Silencer");
				agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("Silencer"), 1);
				agent.mainGUI.invInterface.HideDraggedItem();
				agent.mainGUI.invInterface.HideTarget();
				gc.audioHandler.Play(agent, "CombineItem");
			}
			return true;
		}
		// Loads a water pistol from a syringe or a drug consumable, replacing whatever it held
		// before.
		if (item.invItemName == "WaterPistol" && (otherItem.invItemName == "Syringe" || (otherItem.itemType == "Consumable" && otherItem.Categories.Contains("Drugs"))))
		{
			if (combineType == "Combine")
			{
				// The old contents are cleared before AddToWaterPistol appends the new effect, so
				// the pistol holds one effect.
				item.contents.Clear();
				InvItem pistol = item;
				// Controller users load the WaterPistol found by name in their inventory, rather
				// than the dragged item.
				if (agent.controllerType != "Keyboard")
				{
					pistol = agent.inventory.FindItem("WaterPistol");
				}
				// Syringe and Cocktail pass their first contents as unidentified. Drug consumables
				// pass their own statusEffect as already identified.
				if (otherItem.invItemName == "Syringe" || otherItem.invItemName == "Cocktail")
				{
					AddToWaterPistol(pistol, agent, otherItem.contents[0], false, false);
				}
				else if (otherItem.itemType == "Consumable" && otherItem.Categories.Contains("Drugs"))
				{
					AddToWaterPistol(pistol, agent, otherItem.statusEffect, true, false);
				}
				// Armor, charged items and non-thrown weapons are destroyed as a whole. Other
				// items lose one unit from their stack.
				if (otherItem.isArmor || otherItem.isArmorHead || otherItem.hasCharges || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown"))
				{
					agent.agentInvDatabase.DestroyItem(otherItem);
				}
				else
				{
					agent.agentInvDatabase.SubtractFromItemCount(otherItem, 1);
				}
				agent.mainGUI.invInterface.HideDraggedItem();
				agent.mainGUI.invInterface.HideTarget();
				gc.audioHandler.Play(agent, "CombineItem");
			}
			return true;
		}
		// Agents with IdentifyScience never use the wand on syringes. A syringe whose contents are
		// already identified makes this rule decline and fall through, usually to false.
		if (item.invItemName == "IdentifyWand" && otherItem.invItemName == "Syringe" && !agent.statusEffects.hasTrait("IdentifyScience"))
		{
			bool unidentified = true;
			InvItem wand;
			InvItem syringe;
			if (item.invItemName == "IdentifyWand")
			{
				wand = item;
				syringe = otherItem;
			}
			else
			{
				wand = otherItem;
				syringe = item;
			}
			// The identified set is global, in gc.syringesIdentified, not per syringe.
			if (gc.syringesIdentified.Contains(syringe.contents[0]))
			{
				unidentified = false;
			}
			if (unidentified)
			{
				if (combineType == "Combine")
				{
					agent.statusEffects.IdentifySyringe(syringe.contents[0]);
					agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("IdentifyWand"), 1);
					agent.mainGUI.invInterface.HideDraggedItem();
					agent.mainGUI.invInterface.HideTarget();
					gc.audioHandler.Play(agent, "CombineItem");
				}
				return true;
			}
		}
		// A cocktail that is already identified makes this rule decline. Otherwise its flag is set
		// and one wand is consumed.
		if (item.invItemName == "IdentifyWand" && otherItem.invItemName == "Cocktail")
		{
			InvItem wand;
			InvItem cocktail;
			if (item.invItemName == "IdentifyWand")
			{
				wand = item;
				cocktail = otherItem;
			}
			else
			{
				wand = otherItem;
				cocktail = item;
			}
			if (!cocktail.identifiedContents)
			{
				if (combineType == "Combine")
				{
					cocktail.identifiedContents = true;
					agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("IdentifyWand"), 1);
					agent.mainGUI.invInterface.HideDraggedItem();
					agent.mainGUI.invInterface.HideTarget();
					gc.audioHandler.Play(agent, "CombineItem");
				}
				return true;
			}
		}
		// AccuracyMod fits projectile weapons without one, except WaterPistol and OilContainer.
		// The mod is appended to the weapon's contents, so each weapon can take only one.
		if (item.invItemName == "AccuracyMod" && otherItem.itemType == "WeaponProjectile" && !otherItem.contents.Contains("AccuracyMod") && item.invItemName != "WaterPistol" && otherItem.invItemName != "WaterPistol" && otherItem.invItemName != "OilContainer")
		{
			if (combineType == "Combine")
			{
				// The tutorial hook below runs whichever branch ran.
				if (item.isWeapon)
				{
					item.contents.Add("AccuracyMod");
					agent.inventory.ReplaceItem(agent.mainGUI.invInterface.draggedInvItem, slotNum);
					agent.mainGUI.invInterface.HideDraggedItem();
				}
				else if (otherItem.isWeapon)
				{
					otherItem.contents.Add("AccuracyMod");
					agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("AccuracyMod"), 1);
					agent.mainGUI.invInterface.HideDraggedItem();
					agent.mainGUI.invInterface.HideTarget();
					gc.audioHandler.Play(agent, "CombineItem");
				}
				if (gc.levelType == "Tutorial")
				{
					gc.tutorial.CombineItems();
				}
			}
			return true;
		}
		// Turns a syringe or drug consumable into a new Cocktail. The DrinkMixer itself is never
		// consumed.
		if (item.invItemName == "DrinkMixer" && (otherItem.invItemName == "Syringe" || (otherItem.itemType == "Consumable" && otherItem.Categories.Contains("Drugs"))))
		{
			if (combineType == "Combine")
			{
				// A Cocktail offered as the drug gets only CantDo, and nothing is spent.
				if (otherItem.invItemName == "Cocktail")
				{
					gc.audioHandler.Play(agent, "CantDo");
				}
				else
				{
					// The source is unequipped first if it is currently worn or held, so no slot
					// keeps pointing at an item about to be destroyed.
					if (agent.agentInvDatabase.equippedWeapon == otherItem)
					{
						agent.agentInvDatabase.UnequipWeapon();
					}
					else if (agent.agentInvDatabase.equippedArmor == otherItem)
					{
						agent.agentInvDatabase.UnequipArmor();
					}
					else if (agent.agentInvDatabase.equippedArmorHead == otherItem)
					{
						agent.agentInvDatabase.UnequipArmorHead();
					}
					if (otherItem.isArmor || otherItem.isArmorHead || otherItem.hasCharges || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown"))
					{
						agent.agentInvDatabase.DestroyItem(otherItem);
					}
					else
					{
						agent.agentInvDatabase.SubtractFromItemCount(otherItem, 1);
					}
					// The new Cocktail is built with SetupDetails before any contents are set. The
					// contents are cleared again afterwards, so only the transferred effect
					// remains.
					InvItem cocktail = new InvItem();
					cocktail.invItemName = "Cocktail";
					cocktail.invItemCount = 1;
					cocktail.contents.Clear();
					cocktail.SetupDetails(false);
					if (otherItem.invItemName == "Syringe")
					{
						cocktail.contents.Clear();
						cocktail.contents.Add(otherItem.contents[0]);
						// The cocktail counts as identified if the effect is globally identified,
						// if the agent has IdentifyScience, or if the syringe itself was
						// identified.
						if (gc.syringesIdentified.Contains(otherItem.contents[0]) || agent.statusEffects.hasTrait("IdentifyScience") || otherItem.identifiedContents)
						{
							cocktail.identifiedContents = true;
						}
					}
					else if (otherItem.itemType == "Consumable" && otherItem.Categories.Contains("Drugs"))
					{
						cocktail.contents.Clear();
						cocktail.contents.Add(otherItem.statusEffect);
						cocktail.identifiedContents = true;
					}
					agent.inventory.AddItemOrDrop(cocktail);
					gc.audioHandler.Play(agent, "CombineItem");
				}
			}
			return true;
		}
		// FoodProcessor accepts any droppable, non-quest, valued item that isn't food, Money,
		// BananaPeel or the processor itself. Either the dragged item or the target can be the
		// processor.
		if (item.invItemName == "FoodProcessor" && !otherItem.Categories.Contains("Food") && !otherItem.questItem && otherItem.invItemName != "Money" && otherItem.invItemName != "BananaPeel" && item != otherItem && !otherItem.CantDrop(agent) && otherItem.itemValue != 0)
		{
			if (combineType == "Combine")
			{
				InvItem processedItem;
				// The processor is looked up by name, so its remaining count can be checked after
				// its charge is spent.
				InvItem processor = agent.agentInvDatabase.FindItem("FoodProcessor");
				if (item.invItemName == "FoodProcessor")
				{
					processedItem = otherItem;
				}
				else
				{
					processedItem = item;
				}
				if (agent.agentInvDatabase.equippedWeapon == processedItem)
				{
					agent.agentInvDatabase.UnequipWeapon();
				}
				else if (agent.agentInvDatabase.equippedArmor == processedItem)
				{
					agent.agentInvDatabase.UnequipArmor();
				}
				else if (agent.agentInvDatabase.equippedArmorHead == processedItem)
				{
					agent.agentInvDatabase.UnequipArmorHead();
				}
				if (processedItem.isArmor || processedItem.isArmorHead || processedItem.hasCharges || (processedItem.isWeapon && processedItem.itemType != "WeaponThrown"))
				{
					agent.agentInvDatabase.DestroyItem(processedItem);
				}
				else
				{
					agent.agentInvDatabase.SubtractFromItemCount(processedItem, 1);
				}
				// The NoLimits challenge keeps the processor from losing a charge.
				if (!gc.challenges.Contains("NoLimits"))
				{
					agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("FoodProcessor"), 1);
				}
				// When the processor runs out, the drag and target are hidden.
				if (processor.invItemCount <= 0)
				{
					agent.mainGUI.invInterface.HideDraggedItem();
					agent.mainGUI.invInterface.HideTarget();
				}
				// Every processed item gives exactly one Fud, whatever its value.
				InvItem fud = new InvItem();
				fud.invItemName = "Fud";
				fud.invItemCount = 1;
				fud.contents.Clear();
				fud.SetupDetails(false);
				if (otherItem.invItemName == "FoodProcessor")
				{
					agent.inventory.AddItemOrDrop(fud);
					agent.mainGUI.invInterface.HideDraggedItem();
				}
				else
				{
					agent.inventory.AddItemOrDrop(fud);
				}
				gc.audioHandler.Play(agent, "CombineItem");
			}
			return true;
		}
		// AmmoProcessor accepts any droppable, non-quest, valued item that isn't Money or a
		// projectile weapon. Nothing is spent unless a refillable gun exists.
		if (item.invItemName == "AmmoProcessor" && otherItem.itemType != "WeaponProjectile" && !otherItem.questItem && otherItem.invItemName != "Money" && item != otherItem && !otherItem.CantDrop(agent) && otherItem.itemValue != 0)
		{
			if (combineType == "Combine")
			{
				// A refillable gun is a projectile weapon without noRefills and outside the
				// NotRealWeapons category.
				bool hasRefillableGun = false;
				foreach (InvItem ownedItem in agent.agentInvDatabase.InvItemList)
				{
					if (ownedItem.itemType == "WeaponProjectile" && !ownedItem.noRefills && !ownedItem.Categories.Contains("NotRealWeapons"))
					{
						hasRefillableGun = true;
						break;
					}
				}
				if (hasRefillableGun)
				{
					InvItem processedItem;
					InvItem processor = agent.agentInvDatabase.FindItem("AmmoProcessor");
					if (item.invItemName == "AmmoProcessor")
					{
						processedItem = otherItem;
					}
					else
					{
						processedItem = item;
					}
					if (agent.agentInvDatabase.equippedWeapon == processedItem)
					{
						agent.agentInvDatabase.UnequipWeapon();
					}
					else if (agent.agentInvDatabase.equippedArmor == processedItem)
					{
						agent.agentInvDatabase.UnequipArmor();
					}
					else if (agent.agentInvDatabase.equippedArmorHead == processedItem)
					{
						agent.agentInvDatabase.UnequipArmorHead();
					}
					if (processedItem.isArmor || processedItem.isArmorHead || processedItem.hasCharges || (processedItem.isWeapon && processedItem.itemType != "WeaponThrown"))
					{
						agent.agentInvDatabase.DestroyItem(processedItem);
					}
					else
					{
						agent.agentInvDatabase.SubtractFromItemCount(processedItem, 1);
					}
					if (!gc.challenges.Contains("NoLimits"))
					{
						agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("AmmoProcessor"), 1);
					}
					if (processor.invItemCount <= 0)
					{
						agent.mainGUI.invInterface.HideDraggedItem();
						agent.mainGUI.invInterface.HideTarget();
					}
					// The refill fraction is the item's value over 150, clamped to the range 0 to
					// 1. For example, a value of 75 gives 0.5, and 300 gives 1.
					float ammoFraction = Mathf.Clamp01((float)processedItem.itemValue / 150f);
					int slotIndex = 0;
					foreach (InvItem gun in agent.agentInvDatabase.InvItemList)
					{
						if (gun.itemType == "WeaponProjectile" && !gun.noRefills && !gun.Categories.Contains("NotRealWeapons"))
						{
							// Each gun gains at least 1 and at most 1000 shots, capped at its
							// maximum. For example, at 0.5 a 24-shot gun gains 12. At a value of 1
							// the fraction is 0.0067, so 24 × 0.0067 truncates to 0 and the clamp
							// raises it to 1.
							int refill = Mathf.Clamp((int)((float)gun.maxAmmo * ammoFraction), 1, 1000);
							gc.mainGUI.invInterface.DirtySlots();
							gun.invItemCount += refill;
							if (gun.invItemCount > gun.maxAmmo)
							{
								gun.invItemCount = gun.maxAmmo;
							}
							// slotIndex follows the loop's position in InvItemList, so the equip
							// animation plays on the gun that was just refilled.
							agent.agentInvDatabase.StartCoroutine(agent.agentInvDatabase.EquipItemAnim(agent.agentInvDatabase.InvItemList[slotIndex]));
						}
						slotIndex++;
					}
					if (otherItem.invItemName == "AmmoProcessor")
					{
						agent.mainGUI.invInterface.HideDraggedItem();
					}
					gc.audioHandler.Play(agent, "CombineItem");
				}
				else
				{
					// With no refillable gun, the user is refused and the drag and target are
					// hidden. Neither item is spent.
					agent.SayDialogue("CantUseAmmoProcessor");
					gc.audioHandler.Play(agent, "CantDo");
					agent.mainGUI.invInterface.HideDraggedItem();
					agent.mainGUI.invInterface.HideTarget();
				}
			}
			return true;
		}
		// Sells any droppable, valued, non-quest item other than Money or the machine itself for
		// Money, after unequipping it.
		if (item.invItemName == "PortableSellOMatic" && !otherItem.questItem && otherItem.invItemName != "Money" && otherItem.itemValue != 0 && item != otherItem && !otherItem.CantDrop(agent))
		{
			if (combineType == "Combine")
			{
				if (agent.agentInvDatabase.equippedWeapon == otherItem)
				{
					agent.agentInvDatabase.UnequipWeapon();
				}
				else if (agent.agentInvDatabase.equippedArmor == otherItem)
				{
					agent.agentInvDatabase.UnequipArmor();
				}
				else if (agent.agentInvDatabase.equippedArmorHead == otherItem)
				{
					agent.agentInvDatabase.UnequipArmorHead();
				}
				// If the item matches the agent's bigQuestTarget1, quest points are added:
				// directly on the server, or through a command on a client.
				if (otherItem.invItemName == agent.oma.bigQuestTarget1)
				{
					if (gc.serverPlayer)
					{
						gc.quests.AddBigQuestPoints(agent, otherItem, "SellItem");
					}
					else
					{
						gc.playerAgent.objectMult.CallCmdAddBigQuestPoints("SellItem");
					}
				}
				if (otherItem.isArmor || otherItem.isArmorHead || otherItem.hasCharges || (otherItem.isWeapon && otherItem.itemType != "WeaponThrown"))
				{
					agent.agentInvDatabase.DestroyItem(otherItem);
				}
				else
				{
					agent.agentInvDatabase.SubtractFromItemCount(otherItem, 1);
				}
				InvItem money = new InvItem();
				money.invItemName = "Money";
				// The payout comes from determineMoneyCostSelling using the item's value and the
				// machine's name. The money is added or dropped as a new item.
				money.invItemCount = agent.determineMoneyCostSelling(otherItem, otherItem.itemValue, "PortableSellOMatic");
				money.ItemSetup(true);
				agent.inventory.AddItemOrDrop(money);
				gc.audioHandler.Play(agent, "BuyItem");
			}
			return true;
		}
		// Fits body or head armor whose initCount isn't 1. The armor's count is set to 200,
		// replacing its current value rather than doubling it.
		if (item.invItemName == "ArmorDurabilityDoubler" && (otherItem.isArmor || otherItem.isArmorHead) && otherItem.initCount != 1)
		{
			if (combineType == "Combine")
			{
				// The doubler is consumed by name. Which GUI cleanup runs depends on whether the
				// doubler was the dragged item.
				otherItem.invItemCount = 200;
				agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("ArmorDurabilityDoubler"), 1);
				if (item.invItemName == "ArmorDurabilityDoubler")
				{
					agent.mainGUI.invInterface.HideDraggedItem();
					agent.mainGUI.invInterface.HideTarget();
				}
				else
				{
					agent.mainGUI.invInterface.PutDraggedItemBack();
				}
				gc.audioHandler.Play(agent, "CombineItem");
			}
			return true;
		}
		// Any melee weapon qualifies, and its count is set to 200 whatever it was before.
		if (item.invItemName == "MeleeDurabilityDoubler" && otherItem.itemType == "WeaponMelee")
		{
			if (combineType == "Combine")
			{
				otherItem.invItemCount = 200;
				agent.agentInvDatabase.SubtractFromItemCount(agent.agentInvDatabase.FindItem("MeleeDurabilityDoubler"), 1);
				agent.mainGUI.invInterface.HideDraggedItem();
				agent.mainGUI.invInterface.HideTarget();
				gc.audioHandler.Play(agent, "CombineItem");
			}
			return true;
		}
		// None of the rules matched this pair, so the items don't combine.
		return false;
	}
}
