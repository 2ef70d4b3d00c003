/*
 * Gives an agent its starting money, spawns its danger zone once the level has loaded, and maps
 * goal names to goal codes. It also picks three skill categories from traits, stats and special
 * ability, and derives maximum health, maximum speed and current speed from stat values and status
 * effects. The stat setters write the local field and forward to objectMult only when doOnline is
 * true. SetImageAngle works out the eight-way facing and a small direction code for multiplayer.
 * Interaction and item use are handed to agentInteractions, and helpers count followers, scale
 * debt and apply damage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Agent : PlayfieldObject
{
    /// <summary>
    /// Builds a Money item worth 80 with the MoneyAtLevelStart2 trait, else 40. On level 1 a player
    /// agent gets the money through AddItemPlayerStart by name and count, and newItem itself is
    /// never added. In every other case the item is added directly.
    /// </summary>
    public void AddMoneyAtPlayerStart()
    {
        InvItem newItem = new InvItem();
        newItem.invItemName = "Money";
        if (statusEffects.hasTrait("MoneyAtLevelStart2"))
        {
            newItem.invItemCount = 80;
        }
        else
        {
            newItem.invItemCount = 40;
        }
        newItem.ItemSetup(true);
        if (gc.sessionDataBig.curLevelActual == 1 && isPlayer != 0)
        {
            inventory.AddItemPlayerStart("Money", newItem.invItemCount);
            return;
        }
        else
        {
            // Pickup sounds are muted only around this one AddItem call and switched back on
            // straight after, so later pickups still make sound.
            inventory.DontPlayPickupSounds(true);
            inventory.AddItem(newItem);
            inventory.DontPlayPickupSounds(false);
        }
    }

    /// <summary>
    /// Polls once per frame until the level has loaded and didStartReal is set, then spawns the
    /// danger without checking whether one already exists.
    /// </summary>
    public IEnumerator SpawnDangerMajorMinorLate()
    {
        while (!gc.loadComplete || !didStartReal)
        {
            yield return null;
        }
        gc.spawnerMain.SpawnDanger(this, "MajorMinor", "Huge");
    }

    /// <summary>
    /// When the agent is already ready, this still waits one frame before the check. The spawn
    /// happens only if hasDangerMajorMinor is set and danger is still null, so a call after a
    /// danger exists spawns no second one.
    /// </summary>
    public IEnumerator SpawnDangerMajorMinorLateMoreChecks()
    {
        if (!gc.loadComplete || !didStartReal)
        {
            while (!gc.loadComplete || !didStartReal)
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }
        if (hasDangerMajorMinor && danger == null)
        {
            gc.spawnerMain.SpawnDanger(this, "MajorMinor", "Huge");
        }
    }
    /// <summary>
    /// Does anything only on the server player; on other machines the call is ignored. It stores
    /// the goal name and its enum code, and copies the code as an int into oma.
    /// </summary>
    public void SetDefaultGoal(string myGoal)
    {
        if (gc.serverPlayer)
        {
            defaultGoal = myGoal;
            defaultGoalCode = GetGoalCode(myGoal);
            oma.defaultGoalCode = (int)defaultGoalCode;
            // The indoor retreat fires only after loading completes, so goals assigned during
            // level setup don't trigger it. It is also skipped when retreatedIndoors is already
            // set or prisonEscape is nonzero.
            if (gc.levelFeeling == "HarmAtIntervals" && gc.loadComplete && myGoal == "WanderFar" && !retreatedIndoors && prisonEscape == 0)
            {
                RetreatIndoors();
            }
            if (myGoal == "WanderFar")
            {
                // Choosing WanderFar always resets modLeashes to 0, whatever the level feeling.
                modLeashes = 0;
            }
        }
    }
    /// <summary>
    /// Recomputes the code only when the name changes, so repeated calls with the same goal skip
    /// the dictionary lookup.
    /// </summary>
    public void SetPreviousDefaultGoal(string myGoal)
    {
        if (previousDefaultGoal != myGoal)
        {
            previousDefaultGoal = myGoal;
            previousDefaultGoalCode = GetGoalCode(myGoal);
        }
    }
    /// <summary>
    /// Static cache shared by every Agent. It is built on the first GetGoalCode call with a
    /// non-null name and reused after that.
    /// </summary>
    static Dictionary<string, int> goalCodes;
    /// <summary>
    /// Null and unknown names both fall through to goalType.None, and so does the empty string,
    /// which maps to 0. For example, "WanderFar" finds 24 in the dictionary and the switch returns
    /// goalType.WanderFar.
    /// </summary>
    public goalType GetGoalCode(string myGoal)
    {
        if (myGoal != null)
        {
            if (goalCodes == null)
            {
                // The capacity of 39 matches the 39 entries added below, codes 0 through 38.
                var dictionary = new Dictionary<string, int>(39);
                dictionary.Add(string.Empty, 0);
                dictionary.Add("InitialGoal", 1);
                dictionary.Add("Battle", 2);
                dictionary.Add("Flee", 3);
                dictionary.Add("FleeDanger", 4);
                dictionary.Add("Tattle", 5);
                dictionary.Add("Follow", 6);
                dictionary.Add("Interact", 7);
                dictionary.Add("WalkToExit", 8);
                dictionary.Add("DoJob", 9);
                dictionary.Add("NoiseReact", 10);
                dictionary.Add("WaitForDangerEnd", 11);
                dictionary.Add("Patrol", 12);
                dictionary.Add("CuriousObject", 13);
                dictionary.Add("Investigate", 14);
                dictionary.Add("Wander", 15);
                dictionary.Add("Sleep", 16);
                dictionary.Add("DoNothing", 17);
                dictionary.Add("RobotFollow", 18);
                dictionary.Add("RobotClean", 19);
                dictionary.Add("Idle", 20);
                dictionary.Add("Cinematic", 21);
                dictionary.Add("Guard", 22);
                dictionary.Add("WanderInOwnedProperty", 23);
                dictionary.Add("WanderFar", 24);
                dictionary.Add("Dance", 25);
                dictionary.Add("Joke", 26);
                dictionary.Add("ListenToJokeNPC", 27);
                dictionary.Add("Sit", 28);
                dictionary.Add("Steal", 29);
                dictionary.Add("IceSkate", 30);
                dictionary.Add("Swim", 31);
                dictionary.Add("Hide", 32);
                dictionary.Add("FindFire", 33);
                dictionary.Add("Bite", 34);
                dictionary.Add("Cannibalize", 35);
                dictionary.Add("GoGet", 36);
                dictionary.Add("GetElectionResults", 37);
                dictionary.Add("CommitArson", 38);
                goalCodes = dictionary;
            }
            int num;
            if (goalCodes.TryGetValue(myGoal, out num))
            {
                // Each int is turned into an enum member by an explicit case, so the result does
                // not depend on the enum's underlying numeric values. A code with no case would
                // fall through to None.
                switch (num)
                {
                    case 0: return goalType.None;
                    case 1: return goalType.InitialGoal;
                    case 2: return goalType.Battle;
                    case 3: return goalType.Flee;
                    case 4: return goalType.FleeDanger;
                    case 5: return goalType.Tattle;
                    case 6: return goalType.Follow;
                    case 7: return goalType.Interact;
                    case 8: return goalType.WalkToExit;
                    case 9: return goalType.DoJob;
                    case 10: return goalType.NoiseReact;
                    case 11: return goalType.WaitForDangerEnd;
                    case 12: return goalType.Patrol;
                    case 13: return goalType.CuriousObject;
                    case 14: return goalType.Investigate;
                    case 15: return goalType.Wander;
                    case 16: return goalType.Sleep;
                    case 17: return goalType.DoNothing;
                    case 18: return goalType.RobotFollow;
                    case 19: return goalType.RobotClean;
                    case 20: return goalType.Idle;
                    case 21: return goalType.Cinematic;
                    case 22: return goalType.Guard;
                    case 23: return goalType.WanderInOwnedProperty;
                    case 24: return goalType.WanderFar;
                    case 25: return goalType.Dance;
                    case 26: return goalType.Joke;
                    case 27: return goalType.ListenToJokeNPC;
                    case 28: return goalType.Sit;
                    case 29: return goalType.Steal;
                    case 30: return goalType.IceSkate;
                    case 31: return goalType.Swim;
                    case 32: return goalType.Hide;
                    case 33: return goalType.FindFire;
                    case 34: return goalType.Bite;
                    case 35: return goalType.Cannibalize;
                    case 36: return goalType.GoGet;
                    case 37: return goalType.GetElectionResults;
                    case 38: return goalType.CommitArson;
                }
            }
        }
        return goalType.None;
    }

    /// <summary>
    /// Works only while setInitialCategories is false. It first builds a tally list in which every
    /// occurrence of a category name counts as one vote. Votes come from trait unlocks, from stat
    /// modifiers of 2 or 3, and from the special ability. The seven category names are then
    /// shuffled and ranked, and the three with the most votes go into category1 to category3.
    /// </summary>
    public void FindCategories()
    {
        if (!setInitialCategories)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < statusEffects.TraitList.Count; i++)
            {
                Trait trait = statusEffects.TraitList[i];
                // A trait with no matching "Trait" unlock adds no votes.
                Unlock unlock = gc.unlocks.GetUnlock(trait.traitName, "Trait");
                if (unlock != null)
                {
                    for (int j = 0; j < unlock.categories.Count; j++)
                    {
                        list.Add(unlock.categories[j]);
                    }
                }
            }
            // Each stat works the same way: a modifier of 2 adds one vote and 3 adds two. Any
            // other value, including 90, adds none.
            if (speedStatMod == 2)
            {
                list.Add("Movement");
            }
            else if (speedStatMod == 3)
            {
                list.Add("Movement");
                list.Add("Movement");
            }
            if (strengthStatMod == 2)
            {
                list.Add("Melee");
            }
            else if (strengthStatMod == 3)
            {
                list.Add("Melee");
                list.Add("Melee");
            }
            if (accuracyStatMod == 2)
            {
                list.Add("Guns");
            }
            else if (accuracyStatMod == 3)
            {
                list.Add("Guns");
                list.Add("Guns");
            }
            if (enduranceStatMod == 2)
            {
                list.Add("Defense");
            }
            else if (enduranceStatMod == 3)
            {
                list.Add("Defense");
                list.Add("Defense");
            }
            // Abilities not listed here add nothing. StealingGlove is the only case that votes for
            // two different categories.
            switch (specialAbility)
            {
                case "InvisibleLimitedItem":
                    list.Add("Stealth");
                    break;
                case "Charge":
                    list.Add("Melee");
                    break;
                case "Cannibalize":
                    list.Add("Defense");
                    break;
                case "Joke":
                    list.Add("Social");
                    break;
                case "Handcuffs":
                    list.Add("Social");
                    break;
                case "ChloroformHankie":
                    list.Add("Stealth");
                    break;
                case "Lunge":
                    list.Add("Melee");
                    break;
                case "Laptop":
                    list.Add("Stealth");
                    break;
                case "Possess":
                    list.Add("Social");
                    break;
                case "Enslave":
                    list.Add("Social");
                    break;
                case "StealingGlove":
                    list.Add("Stealth");
                    list.Add("Trade");
                    break;
                case "Bite":
                    list.Add("Defense");
                    break;
                case "WerewolfTransform":
                    list.Add("Melee");
                    break;
                case "WerewolfLunge":
                    list.Add("Melee");
                    break;
                case "Toss":
                    list.Add("Melee");
                    break;
                case "ZombieSpit":
                    list.Add("Social");
                    break;
                case "WaterCannon":
                    list.Add("Defense");
                    break;
            }
            List<string> list2 = new List<string>();
            list2.Add("Melee");
            list2.Add("Guns");
            list2.Add("Defense");
            list2.Add("Movement");
            list2.Add("Trade");
            list2.Add("Social");
            list2.Add("Stealth");
            // Fisher–Yates shuffle. Random.Range with int arguments excludes the upper bound, so
            // index falls in k to Count−1. Ranking below replaces a slot only on a strictly
            // greater count, so the category earlier in this random order wins a tie, and ties are
            // broken at random.
            for (int k = 0; k < list2.Count; k++)
            {
                string value = list2[k];
                int index = Random.Range(k, list2.Count);
                list2[k] = list2[index];
                list2[index] = value;
            }
            // list3 holds the top three names and list4 their vote counts, in parallel. The slots
            // start as empty strings with count 0.
            List<string> list3 = new List<string>();
            List<int> list4 = new List<int>();
            list3.Add(string.Empty);
            list3.Add(string.Empty);
            list3.Add(string.Empty);
            list4.Add(0);
            list4.Add(0);
            list4.Add(0);
            // The loop bound of 7 matches the seven names in list2.
            for (int l = 0; l < 7; l++)
            {
                int num = 0;
                string text = string.Empty;
                text = list2[l];
                for (int m = 0; m < list.Count; m++)
                {
                    if (list[m] == text)
                    {
                        num++;
                    }
                }
                // Insertion into a sorted top three, shifting lower slots down. Example with votes
                // visited in order Melee 2, Guns 3, Social 1: Melee takes slot 0. Guns (3 > 2)
                // pushes Melee to slot 1. Social (1 > 0) takes slot 2. The result is Guns, Melee,
                // Social. A zero count never beats the starting 0, so with fewer than three voted
                // categories the last slots stay empty.
                if (num > list4[0])
                {
                    list3[2] = list3[1];
                    list4[2] = list4[1];
                    list3[1] = list3[0];
                    list4[1] = list4[0];
                    list3[0] = text;
                    list4[0] = num;
                }
                else if (num > list4[1])
                {
                    list3[2] = list3[1];
                    list4[2] = list4[1];
                    list3[1] = text;
                    list4[1] = num;
                }
                else if (num > list4[2])
                {
                    list3[2] = text;
                    list4[2] = num;
                }
            }
            // Logs each chosen category with its vote count.
            Debug.Log(this + " - " + list3[0] + " - " + list4[0]);
            Debug.Log(this + " - " + list3[1] + " - " + list4[1]);
            Debug.Log(this + " - " + list3[2] + " - " + list4[2]);
            category1 = list3[0];
            category2 = list3[1];
            category3 = list3[2];
        }
    }
    public void AddDesire(string desireName)
    {
        Desire desire = new Desire();
        desire.desireName = desireName;
    }
    public void AddJob(string jobName, int jobValue)
    {
        Job job = new Job();
        job.jobName = jobName;
        job.jobValue = jobValue;
    }
    public void SetStrength(int strengthNum)
    {
        SetStrength(strengthNum, false);
    }
    /// <summary>
    /// Only updates strengthStatMod; nothing derived is recomputed. With doOnline true the value is
    /// also passed to objectMult. The one-argument overload passes false.
    /// </summary>
    public void SetStrength(int strengthNum, bool doOnline)
    {
        strengthStatMod = strengthNum;
        if (doOnline)
        {
            objectMult.SetStrength(strengthNum);
        }
    }
    public void SetEndurance(int enduranceNum)
    {
        SetEndurance(enduranceNum, false);
    }
    /// <summary>
    /// healthMax is 3000 for an endurance of 90, otherwise 80 + 20 × endurance. For example,
    /// endurance 2 gives 120. The divisors below then shrink it, and current health is clamped to
    /// the result.
    /// </summary>
    public void SetEndurance(int enduranceNum, bool doOnline)
    {
        enduranceStatMod = enduranceNum;
        if (enduranceNum == 90)
        {
            healthMax = 3000f;
        }
        else
        {
            // Computed in int arithmetic and then stored as float.
            healthMax = 80 + enduranceStatMod * 20;
        }
        // Only the first matching branch runs. Non-player agents with none of the endurance flags,
        // or possessing agents without normalEndurance, are divided by 3, and backups are
        // excluded. Example: 120 / 3 = 40. Under EveryoneHatesYou, without LowHealth, it becomes
        // Mathf.Round(13.33) = 13.
        if (((isPlayer == 0 && !normalEndurance && !halfEndurance && !halfEndurancePlus && !halfEndurancePlus2) || (possessing && !normalEndurance)) && !isBackup)
        {
            healthMax = Mathf.Round(healthMax / 3);
            if (gc.challenges.Contains("EveryoneHatesYou") && !gc.challenges.Contains("LowHealth"))
            {
                healthMax = Mathf.Round(healthMax / 3);
            }
        }
        else if (halfEndurance && !normalEndurance)
        {
            healthMax = Mathf.Round(healthMax / 2);
            if (gc.challenges.Contains("EveryoneHatesYou") && !gc.challenges.Contains("LowHealth"))
            {
                healthMax = Mathf.Round(healthMax / 2);
            }
        }
        else if (halfEndurancePlus && !normalEndurance)
        {
            // Example: 120 / 1.5 = 80. Under EveryoneHatesYou without LowHealth it drops to 40.
            healthMax = Mathf.Round(healthMax / 1.5f);
            if (gc.challenges.Contains("EveryoneHatesYou") && !gc.challenges.Contains("LowHealth"))
            {
                healthMax = Mathf.Round(healthMax / 2);
            }
        }
        else if (halfEndurancePlus2 && !normalEndurance)
        {
            healthMax = Mathf.Round(healthMax / 1.3f);
            if (gc.challenges.Contains("EveryoneHatesYou") && !gc.challenges.Contains("LowHealth"))
            {
                healthMax = Mathf.Round(healthMax / 2);
            }
        }
        // Applies to every agent, players included, and after any branch above. The
        // EveryoneHatesYou extra divisions are skipped when LowHealth is on, so the two challenges
        // never both cut the same agent.
        if (gc.challenges.Contains("LowHealth"))
        {
            healthMax = Mathf.Round(healthMax / 4);
        }
        // Lowering the maximum clamps current health down, but raising it does not raise current
        // health.
        if (health > healthMax)
        {
            health = healthMax;
        }
        // Only the local player's health bar is refreshed. Its change animation starts only after
        // the level has loaded.
        if (isPlayer > 0 && localPlayer)
        {
            healthBar.UpdateHealthText();
            if (gc.loadComplete)
            {
                healthBar.StartChange();
            }
        }
        // Called on every endurance change, whatever doOnline is.
        objectMult.ChangeHealthMax();
        if (doOnline)
        {
            objectMult.SetEndurance(enduranceNum);
        }
    }
    /// <summary>
    /// Applies an incoming health value only to agents that are not the local player, so the local
    /// player's own health is never overwritten here.
    /// </summary>
    public void ChangedHealth(float newVal)
    {
        if (!localPlayer)
        {
            health = newVal;
            if (agentHealthBar != null)
            {
                agentHealthBar.ChangeHealth();
            }
        }
    }
    public void SetAccuracy(int accuracyNum)
    {
        SetAccuracy(accuracyNum, false);
    }
    public void SetAccuracy(int accuracyNum, bool doOnline)
    {
        accuracyStatMod = accuracyNum;
        if (doOnline)
        {
            objectMult.SetAccuracy(accuracyNum);
        }
    }
    public void SetSpeed(int speedNum)
    {
        SetSpeed(speedNum, false);
    }
    /// <summary>
    /// Unlike the other stat setters, this one recomputes the derived value at once through
    /// FindSpeed.
    /// </summary>
    public void SetSpeed(int speedNum, bool doOnline)
    {
        speedStatMod = speedNum;
        FindSpeed();
        if (doOnline)
        {
            objectMult.SetSpeed(speedNum);
        }
    }

    /// <summary>
    /// Waits 0.3 seconds before applying the new health and refreshing the overhead bar.
    /// settingNewHealth is cleared only once the value has been applied.
    /// </summary>
    public IEnumerator SetHealthDelay(float newAmount)
    {
        yield return new WaitForSeconds(0.3f);
        health = newAmount;
        if (agentHealthBar != null)
        {
            agentHealthBar.ChangeHealth();
        }
        settingNewHealth = false;
    }

    /// <summary>
    /// Base speed is 1750 + 250 × speedStatMod, or a fixed 500 for 90. The multipliers stack in
    /// this order. Example for stat 2: 2250, scaled down × 0.666 = 1498.5, Fast × 1.5 = 2247.75,
    /// stored as 2247 after truncation.
    /// </summary>
    public int FindSpeed()
    {
        float num;
        if (speedStatMod == 90)
        {
            num = 500f;
        }
        else
        {
            num = 1750 + speedStatMod * 250;
        }
        if (gc.scaledDown)
        {
            num *= 0.666f;
        }
        if (statusEffects.hasStatusEffect("Fast"))
        {
            num *= 1.5f;
        }
        if (statusEffects.hasStatusEffect("Slow"))
        {
            num /= 1.5f;
        }
        if (statusEffects.hasStatusEffect("Withdrawal"))
        {
            num /= 1.25f;
        }
        // The low-health bonus starts below a quarter of healthMax and grows linearly as health
        // falls. Example: healthMax 120 gives a threshold of 30; at health 15 the ratio is 0.5, so
        // the bonus is 0.5 × 1.5 = 0.75 of num, making speed × 1.75. At 0 health it reaches × 2.5.
        // Ghosts at or below 0 health get no bonus.
        if (statusEffects.hasTrait("FastWhenHealthLow") && (!ghost || !(health <= 0f)))
        {
            int num2 = (int)(healthMax / 4f);
            if (health <= num2)
            {
                float num3 = health / num2;
                num3 = (1f - num3) * num * 1.5f;
                num += num3;
            }
        }
        else if (statusEffects.hasTrait("FastWhenHealthLow2"))
        {
            if (!ghost || !(health <= 0f))
            {
                int num4 = (int)(healthMax / 2f);
                if (health <= num4)
                {
                    float num5 = health / num4;
                    num5 = (1f - num5) * num * 1.5f;
                    num += num5;
                }
            }
        }
        // Checked last, so paralysis overrides every bonus and multiplier above.
        if (statusEffects.hasStatusEffect("Paralyzed"))
        {
            num = 0f;
        }
        speedMax = (int)num;
        return speedMax;
    }
    public float GetCurSpeed()
    {
        return GetCurSpeed(false);
    }
    public float GetCurSpeed(bool ignoreWater)
    {
        // speedMax is kept 100 times larger than the per-frame speed; for example, 2250 becomes
        // 22.5.
        float num = speedMax * 0.01f;
        if (specialWalkSpeed != 0)
        {
            // specialWalkSpeed replaces the normal speed only while the agent's latest goal is
            // WanderFar or GetElectionResults.
            if (mostRecentGoalCode == goalType.WanderFar || mostRecentGoalCode == goalType.GetElectionResults)
            {
                num = specialWalkSpeed * 0.01f;
            }
        }
        bool flag = false;
        if (isPlayer > 0 && isOperating && !interactionHelper.interactingFar)
        {
            flag = true;
        }
        // Only the first matching condition in this chain applies. Being tripped, electrocuted,
        // charging a Charge, or held by tempDontMove all stop movement. tempDontMove holds only
        // non-player agents, while tempDontMoveIncludingPlayer holds everyone. Dizziness keeps 10
        // percent of the speed. Ice skating on ice and being bitten or arrested set fixed speeds
        // of 7 and 4.
        if (objectMultAgent._tripped)
        {
            num = 0f;
        }
        else if (tempDontMove && isPlayer == 0)
        {
            num = 0f;
        }
        else if (tempDontMoveIncludingPlayer)
        {
            num = 0f;
        }
        else if (electrocuted)
        {
            num = 0f;
        }
        else if (dizzy)
        {
            num *= 0.1f;
        }
        else if (mostRecentGoalCode == goalType.IceSkate && curTileData.ice)
        {
            num = 7f;
        }
        else if (hasBitingAgent || hasArrestingAgent)
        {
            num = 4f;
        }
        else if (objectMult.chargingSpecialLunge)
        {
            num /= 2f;
        }
        else if (objectMult.chargingSpecialCharge)
        {
            num = 0f;
        }
        else if (objectMultAgent._underWater && !ghost && !ignoreWater)
        {
            num *= 0.6f;
        }
        return num;
    }
    /// <summary>
    /// Zombified agents without an employer, and ghosts, are always set free to move. Setting true
    /// starts an 8-second release timer only if none is running, so repeated calls don't extend it.
    /// Setting false stops any running timer.
    /// </summary>
    public void SetTempDontMove(bool myType)
    {
        if ((zombified == true && employer == null) || ghost == true)
        {
            tempDontMove = false;
        }
        else
        {
            tempDontMove = myType;
        }
        if (tempDontMove)
        {
            if (tempDontMoveCoroutine == null)
            {
                tempDontMoveCoroutine = StartCoroutine(TempDontMoveTimer());
            }
        }
        else if (tempDontMoveCoroutine != null)
        {
            StopCoroutine(tempDontMoveCoroutine);
            tempDontMoveCoroutine = null;
        }
    }
    /// <summary>
    /// After 8 seconds the hold is released, but only if the level has loaded. The handle is then
    /// cleared so a later SetTempDontMove(true) can start a new timer.
    /// </summary>
    IEnumerator TempDontMoveTimer()
    {
        yield return new WaitForSeconds(8f);
        if (gc.loadComplete)
        {
            SetTempDontMove(false);
        }
        tempDontMoveCoroutine = null;
    }
    /// <summary>
    /// A far interaction ignores the time passed in and uses 5 seconds, or 2 with a HackingTool.
    /// The trait multipliers then stack. Example: far with HackingTool and OperateQuickly gives 2 ×
    /// 0.4 = 0.8. Having both traits multiplies by 0.4 × 1.75 = 0.7.
    /// </summary>
    public float FindOperatingTime(PlayfieldObject operatingOnObject, float timeToUnlock)
    {
        if (interactionHelper.interactingFar)
        {
            timeToUnlock = 5f;
            if (interactingUsingItem != null && interactingUsingItem.invItemName == "HackingTool")
            {
                timeToUnlock = 2f;
            }
        }
        if (statusEffects.hasTrait("OperateQuickly"))
        {
            timeToUnlock *= 0.4f;
        }
        if (statusEffects.hasTrait("OperateSlowly"))
        {
            timeToUnlock *= 1.75f;
        }
        return timeToUnlock;
    }
    /// <summary>
    /// Sets playerDir, an eight-way compass string, from an angle chosen by the agent's state. In
    /// multiplayer it also sets influenceAngle to a code from 1 to 8 when that angle came from
    /// aiming, attacking, charging or interacting, and to 0 otherwise.
    /// </summary>
    public void SetImageAngle()
    {
        if (gc.multiplayerMode)
        {
            // For the non-local agents these conditions select, facing comes from a melee swing, a
            // visible opponent in client battle, the body rotation, or the stored influenceAngle.
            // The method then returns without touching influenceAngle.
            if ((gc.serverPlayer && !localPlayer && isPlayer > 0 && !enraged && !dizzy) || (!gc.serverPlayer && !localPlayer && (isPlayer != 0 || gun.meshRenderer.enabled != true || mostRecentGoalCode != goalType.Flee)))
            {
                if (melee.attackAnimPlaying)
                {
                    playerDir = movement.FindAngle8Dir(melee.meleeContainerTr.eulerAngles.z);
                }
                else if (combat.clientBattle && hasOpponent && oma.combatCanSee)
                {
                    if (opponent != null)
                    {
                        movement.RotateToObject(opponent.go);
                        playerDir = movement.FindAngle8Dir(tr.eulerAngles.z);
                        // The whole transform is turned toward the opponent. Setting these child
                        // rotations to identity cancels that turn for the sprite, item collider
                        // and mouse box. The mouse box is not touched on consoles.
                        agentSpriteContainer.rotation = Quaternion.identity;
                        agentSpriteTransform.rotation = Quaternion.identity;
                        agentItemColliderTr.rotation = Quaternion.identity;
                        if (!gc.consoleVersion)
                        {
                            agentMouseBoxTr.rotation = Quaternion.identity;
                        }
                    }
                }
                else if (influenceAngle == 0)
                {
                    playerDir = movement.FindAngle8Dir(tr.eulerAngles.z);
                }
                else
                {
                    playerDir = movement.FindAngleFromByte(influenceAngle);
                }
                return;
            }
        }
        // num3 picks the angle source: 0 is the body, 1 the gun, 2 the melee swing, 3 a player
        // charging a lunge or charge, and 4 an NPC charging. Later checks override earlier ones,
        // so a melee swing wins over a drawn gun. flag2 marks an angle that came from aiming, and
        // only such an angle produces a direction code.
        float num = 0f;
        bool flag = false;
        bool flag2 = false;
        int num2 = 0;
        int num3 = 0;
        if (gun.meshRenderer.enabled)
        {
            if (isPlayer > 0)
            {
                num3 = 1;
            }
            else if (hasOpponent)
            {
                // If the relationship lookup throws, the opponent is cleared and the body angle is
                // used instead.
                try
                {
                    if (relationships.GetRelationship(opponent).hasLOS360)
                    {
                        num3 = 1;
                    }
                }
                catch
                {
                    SetOpponent(null);
                }
            }
        }
        // A living fleeing NPC with its gun showing faces along the gun even without a visible
        // opponent.
        if (isPlayer == 0 && dead == false && gun.meshRenderer.enabled == true && mostRecentGoalCode == goalType.Flee)
        {
            num3 = 1;
        }
        if (melee.attackAnimPlaying)
        {
            num3 = 2;
        }
        else if (objectMult.chargingSpecialLunge || objectMult.chargingSpecialCharge)
        {
            if (isPlayer != 0)
            {
                num3 = 3;
            }
            else
            {
                num3 = 4;
            }
        }
        if (num3 == 0)
        {
            num = tr.eulerAngles.z;
        }
        else if (num3 == 1)
        {
            num = gun.gunContainerTr.eulerAngles.z;
            flag2 = true;
        }
        else if (num3 == 2)
        {
            num = melee.meleeContainerTr.eulerAngles.z;
            flag2 = true;
        }
        else if (num3 == 3)
        {
            PlayfieldObject playfieldObject = movement.FindAimTarget();
            // Only the local player aims here. For any other player in case 3, num stays 0f and
            // flag2 stays false.
            if (isPlayer > 0 && localPlayer)
            {
                // Keyboard aims at the mouse unless trackpad mode is on. Otherwise the melee
                // container turns toward the aim target, then toward the target marker when
                // AttackTowardTarget is true, and finally falls back to the gamepad angle.
                if (controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
                {
                    melee.meleeContainerMovement.RotateToMouseTrOffset(agentCamera.actualCamera);
                }
                else if (target.AttackTowardTarget() == true)
                {
                    if (playfieldObject != null)
                    {
                        melee.meleeContainerMovement.RotateToObjectTr(playfieldObject.gameObject);
                    }
                    else
                    {
                        melee.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, target.tr.eulerAngles.z + 90f);
                    }
                }
                else if (playfieldObject != null)
                {
                    melee.meleeContainerMovement.RotateToObjectTr(playfieldObject.gameObject);
                }
                else
                {
                    melee.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, gun.FindWeaponAngleGamepad());
                }
                num = melee.meleeContainerTr.eulerAngles.z;
                flag2 = true;
            }
        }
        else if (num3 == 4)
        {
            num = combat.chargingAngle;
            flag2 = true;
        }
        if (isPlayer > 0)
        {
            if (interactionHelper.interactionObject != null && !interactionHelper.interactingFar && !oma.hidden)
            {
                melee.meleeContainerMovement.RotateToObjectTr(interactionHelper.interactionObject);
                num = melee.tr.eulerAngles.z;
                flag2 = true;
            }
            // Being bitten is checked after the interaction object, so the biter wins when both
            // apply.
            if (bitingAgent != null)
            {
                melee.meleeContainerMovement.RotateToObjectTr(bitingAgent.go);
                num = melee.tr.eulerAngles.z;
                flag2 = true;
            }
        }
        // A handcuffing arrester makes the agent turn 180 degrees from the direction toward them.
        // The body transform is also set to that angle.
        if (gettingArrestedByAgent != null && gettingArrestedByAgent.statusEffects.hasSpecialAbility("Handcuffs"))
        {
            melee.meleeContainerMovement.RotateToObjectTr(gettingArrestedByAgent.go);
            Vector3 eulerAngles = melee.tr.eulerAngles;
            melee.tr.eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, eulerAngles.z + 180f);
            num = melee.tr.eulerAngles.z;
            flag2 = true;
            Vector3 eulerAngles2 = tr.eulerAngles;
            tr.eulerAngles = new Vector3(eulerAngles2.x, eulerAngles2.y, num);
        }
        if (!flag)
        {
            playerDir = movement.FindAngle8Dir(num);
            if (gc.multiplayerMode && flag2)
            {
                // Maps the eight compass strings to 1 to 8. num2 stays 0 outside multiplayer, or
                // when the angle was not from aiming.
                switch (playerDir)
                {
                    case "N":
                        num2 = 1;
                        break;
                    case "NE":
                        num2 = 2;
                        break;
                    case "E":
                        num2 = 3;
                        break;
                    case "SE":
                        num2 = 4;
                        break;
                    case "S":
                        num2 = 5;
                        break;
                    case "SW":
                        num2 = 6;
                        break;
                    case "W":
                        num2 = 7;
                        break;
                    case "NW":
                        num2 = 8;
                        break;
                }
            }
        }
        // influenceAngle is written only when it changes.
        if (influenceAngle != num2)
        {
            influenceAngle = num2;
        }
    }
    /// <summary>
    /// Does nothing on an inactive object. An Annoyed agent refuses to talk when it has more than 1
    /// strike or on a client, unless the other agent is mugging for this agent's nonzero gang, or
    /// this NPC is mugging that agent. On refusal, the dialogue and sound play only when the other
    /// agent is not on a tile owned by this agent's nonzero ownerID. The interaction ends either
    /// way.
    /// </summary>
    public override void Interact(Agent otherAgent)
    {
        if (!go.activeSelf)
        {
            return;
        }
        base.Interact(otherAgent);
        if (relationships.GetRelCode(interactingAgent) == relStatus.Annoyed)
        {
            if (relationships.GetStrikes(interactingAgent) > 1f || !gc.serverPlayer)
            {
                if (gang != interactingAgent.gangMugging || gang == 0)
                {
                    if (doingMugging != interactingAgent.agentID || isPlayer != 0)
                    {
                        TileData tileData = gc.tileInfo.GetTileData(otherAgent.tr.position);
                        if (tileData.owner != ownerID || ownerID == 0)
                        {
                            SayDialogue("AnnoyedWontTalk");
                            gc.audioHandler.Play(this, "AgentAnnoyed");
                        }
                        StopInteraction();
                        return;
                    }
                }
            }
        }
        // The visitor leaves any box and loses limited invisibility before buttons are shown.
        otherAgent.statusEffects.TempExitBox();
        otherAgent.statusEffects.RemoveInvisibleLimited();
        if (interactingAgent != null)
        {
            ShowObjectButtons();
        }
        // interactingAgent is checked again here. The one-frame braking coroutine starts only
        // while an interaction is still open.
        if (interactingAgent != null)
        {
            StartCoroutine(TemporarilyStop());
        }
    }
    /// <summary>
    /// The base class runs first, then agentInteractions fills the buttons, extras and prices lists
    /// for this agent.
    /// </summary>
    public override void DetermineButtons()
    {
        base.DetermineButtons();
        agentInteractions.DetermineButtons(this, interactingAgent, buttons, buttonsExtra, buttonPrices);
    }
    /// <summary>
    /// Pressing a button without a price is treated as a price of 0.
    /// </summary>
    public override void PressedButton(string buttonText)
    {
        PressedButton(buttonText, 0);
    }
    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        agentInteractions.PressedButton(this, interactingAgent, buttonText, buttonPrice);
    }
    /// <summary>
    /// Raises drag to 100 for a single frame to stop the rigidbody, then restores the drag saved at
    /// the start. Any drag set by other code during that frame is overwritten.
    /// </summary>
    public IEnumerator TemporarilyStop()
    {
        float origDrag = rb.drag;
        rb.drag = 100f;
        yield return null;
        rb.drag = origDrag;
    }
    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        return agentInteractions.UseItemOnObject(this, interactingAgent, item, slotNum, combineType, useOnType);
    }
    /// <summary>
    /// Counts, in one pass over gc.agentList, the agents whose following field is myAgent.
    /// </summary>
    public int FindNumFollowing(Agent myAgent)
    {
        int num = 0;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (agent.following == myAgent)
            {
                num++;
            }
        }
        return num;
    }
    /// <summary>
    /// Spawns followers until the count reaches numFollowers. Example: 1 existing follower and
    /// numFollowers 3 spawns 2. Each new agent uses this agent's agentName, is hired unofficially,
    /// and may travel between levels. If the count already meets or exceeds numFollowers, nothing
    /// is spawned and no follower is removed.
    /// </summary>
    public void CheckFollowers(int numFollowers)
    {
        for (int i = FindNumFollowing(this); i < numFollowers; i++)
        {
            Agent follower = gc.spawnerMain.SpawnAgent(gc.tileInfo.FindLocationNearLocation(tr.position, this, 0.32f, 0.96f, true, false), this, agentName, string.Empty, this);
            follower.agentInteractions.HireUnofficially(follower, this);
            follower.canGoBetweenLevels = true;
        }
    }
    /// <summary>
    /// Returns false for an agent that must flee and has no slave owners. Otherwise it returns true
    /// only when curAgent follows otherAgent with an Aligned, Loyal or Submissive relationship.
    /// </summary>
    public bool CanCommandAttack(Agent curAgent, Agent otherAgent)
    {
        relStatus relCode = curAgent.relationships.GetRelCode(otherAgent);
        if (curAgent.mustFlee && curAgent.slaveOwners.Count == 0)
        {
            return false;
        }
        if (curAgent.following == otherAgent)
        {
            if (relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Submissive)
            {
                return true;
            }
        }
        return false;
    }
    public int FindNumFollowingCanAttack(Agent myAgent)
    {
        int num = 0;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (CanCommandAttack(agent, myAgent) == true)
            {
                num++;
            }
        }
        return num;
    }
    /// <summary>
    /// Unlike CanCommandAttack, this also accepts an employer and has no mustFlee check.
    /// </summary>
    public bool CanCommandStandGuard(Agent curAgent, Agent otherAgent)
    {
        relStatus relCode = curAgent.relationships.GetRelCode(otherAgent);
        if (curAgent.following == otherAgent || curAgent.employer == otherAgent)
        {
            if (relCode == relStatus.Aligned || relCode == relStatus.Loyal || relCode == relStatus.Submissive)
            {
                return true;
            }
        }
        return false;
    }
    public int FindNumFollowingCanStandGuard(Agent myAgent)
    {
        int num = 0;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (CanCommandStandGuard(agent, myAgent) == true)
            {
                num++;
            }
        }
        return num;
    }
    /// <summary>
    /// Counts only agents employed by myAgent whose job is "GoHere".
    /// </summary>
    public int FindNumFollowingCanFollow(Agent myAgent)
    {
        int num = 0;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            string rel = agent.relationships.GetRel(myAgent);
            if (agent.employer == myAgent && agent.job == "GoHere")
            {
                num++;
            }
        }
        return num;
    }
    /// <summary>
    /// Reads the debt slot at isPlayer − 1, so it needs a player agent with isPlayer of 1 or more.
    /// Only the first matching debt status applies, and the result is truncated. Example: debt 200
    /// under InDebt gives 250, or 220 with CanBorrowMoney.
    /// </summary>
    public int CalculateDebt()
    {
        int num = gc.sessionData.debtAmount[isPlayer - 1];
        if (statusEffects.hasStatusEffect("InDebt"))
        {
            if (statusEffects.hasTrait("CanBorrowMoney"))
            {
                num = (int)(num * 1.1f);
            }
            else
            {
                num = (int)(num * 1.25f);
            }
        }
        else if (statusEffects.hasStatusEffect("InDebt2"))
        {
            if (statusEffects.hasTrait("CanBorrowMoney"))
            {
                num = (int)(num * 1.2f);
            }
            else
            {
                num = (int)(num * 1.5f);
            }
        }
        else if (statusEffects.hasStatusEffect("InDebt3"))
        {
            if (statusEffects.hasTrait("CanBorrowMoney"))
            {
                num = (int)(num * 1.3f);
            }
            else
            {
                num = (int)(num * 1.75f);
            }
        }
        return num;
    }
    public override void Damage(PlayfieldObject damagerObject)
    {
        Damage(damagerObject, false);
    }
    /// <summary>
    /// Runs the base damage handling, then computes the damage and stores it in lastDamageVal even
    /// when it is 9999. Health is lowered only when the value is not 9999, the level type is not
    /// HomeBase, and the call is not fromClient.
    /// </summary>
    public override void Damage(PlayfieldObject damagerObject, bool fromClient)
    {
        base.Damage(damagerObject, fromClient);
        int damageVal = FindDamage(damagerObject, false, fromClient);
        lastDamageVal = damageVal;
        if (damageVal != 9999)
        {
            if (gc.levelType != "HomeBase" && !fromClient)
            {
                statusEffects.ChangeHealth(-damageVal, damagerObject);
            }
        }
    }
}
