/*
 * Builds the character-creation summary text and keeps the chosen traits, items and ability in
 * step with the selection buttons. CreatePointTallyText recomputes the point, trait and item
 * totals from the stat fields and the traitsChosen and itemsChosen lists. It then rebuilds
 * pointTallyText as rich text, marking any exceeded limit in red. HasUnlock, AddToList and
 * RemoveFromList read and change those two lists by unlock name, and DoCancellations uses them to
 * deselect conflicting choices. SortUnlocks updates the availability flags on a list of unlocks
 * and appends them, grouped and sorted, to a per-type display list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class CharacterCreation : MonoBehaviour {

    /// <summary>
    /// Resets usedPoints, traitCount and itemCount on every call, so the totals always come from
    /// the current selections rather than building on earlier calls.
    /// </summary>
    public void CreatePointTallyText()
    {
        usedPoints = 0;
        traitCount = 0;
        itemCount = 0;

        // Set by any of the three limit checks below, so that one shared warning line can follow
        // them.
        bool exceedsPoints = false;

        // Each stat level costs two points. A stored strength of 3 costs 6 points and is shown
        // below as 4/4, because the display adds one to the stored value.
        int enduranceCost = endurance * 2;
        int strengthCost = strength * 2;
        int speedCost = speed * 2;
        int accuracyCost = accuracy * 2;

        usedPoints += enduranceCost + strengthCost + speedCost + accuracyCost;

        // When this lookup returns null, nothing is added for the ability and the ability's cost
        // line is left out of the text further down.
        Unlock abilityUnlock = gc.unlocks.GetUnlock(abilityChosen, "Ability");
        if (abilityUnlock != null)
        {
            usedPoints += abilityUnlock.cost3;
        }

        // Each chosen trait adds its cost3 and counts toward traitLimit. An exception on an entry,
        // such as a null entry, is swallowed, so that entry is neither costed nor counted.
        foreach (Unlock u in traitsChosen)
        {
            try
            {
                usedPoints += u.cost3;
                traitCount += 1;
            }
            catch { }
        }

        // Items follow the same rule as traits: the cost is added, the entry is counted against
        // itemLimit, and a failing entry is skipped.
        foreach (Unlock u in itemsChosen)
        {
            try
            {
                usedPoints += u.cost3;
                itemCount += 1;
            }
            catch
            {

            }
        }

        // The text is rebuilt from nothing on every call, and each section below appends to it in
        // a fixed order.
        pointTallyText.text = string.Empty;

        // A null or empty name shows the localized "Unnamed" string in parentheses instead.
        if (nameChosen == string.Empty || nameChosen == null)
        {
            pointTallyText.text += "<color=yellow>(" + gc.nameDB.GetName("Unnamed", "Interface") + ")</color>";
        }
        else
        {
            pointTallyText.text += "<color=yellow>" + nameChosen + "</color>";
        }

        pointTallyText.text += "\n\n";

        // Equal totals still count as within the limit. With usedPoints 32 and totalPoints 30,
        // this line turns red, reads "32 / 30", and sets the warning flag.
        if (usedPoints > totalPoints)
        {
            pointTallyText.text += "<color=red>" + gc.nameDB.GetName("TotalPoints", "Interface") + ": " + usedPoints + " / " + totalPoints + "</color>\n";
            exceedsPoints = true;
        }
        else
        {
            pointTallyText.text += gc.nameDB.GetName("TotalPoints", "Interface") + ": " + usedPoints + " / " + totalPoints + "\n";
        }

        if (traitCount > traitLimit)
        {
            pointTallyText.text += "<color=red>" + gc.nameDB.GetName("TraitUnlocks", "Interface") + ": " + traitCount + " / " + traitLimit + "</color>\n";
            exceedsPoints = true;
        }
        else
        {
            pointTallyText.text += gc.nameDB.GetName("TraitUnlocks", "Interface") + ": " + traitCount + " / " + traitLimit + "\n";
        }

        if (itemCount > itemLimit)
        {
            pointTallyText.text += "<color=red>" + gc.nameDB.GetName("ItemUnlocks", "Interface") + ": " + itemCount + " / " + itemLimit + "</color>\n";
            exceedsPoints = true;
        }
        else
        {
            pointTallyText.text += gc.nameDB.GetName("ItemUnlocks", "Interface") + ": " + itemCount + " / " + itemLimit + "\n";
        }

        // Only one warning line is written, however many of the three limits were exceeded.
        if (exceedsPoints)
        {
            pointTallyText.text += "<color=red>" + gc.nameDB.GetName("ExceededPoints", "Interface") + "</color>\n";
        }

        pointTallyText.text += "\n";

        pointTallyText.text += 
            "<color=yellow>- " + gc.nameDB.GetName("Stats", "Interface") + " - </color>\n" + 
            gc.nameDB.GetName("Endurance", "Interface") + ": " + (endurance + 1) + "/4 | <color=orange>" + enduranceCost + "</color>\n" + 
            gc.nameDB.GetName("Speed", "Interface") + ": " + (speed + 1) + "/4 | <color=orange>" + speedCost + "</color>\n" + 
            gc.nameDB.GetName("Strength", "Interface") + ": " + (strength + 1) + "/4 | <color=orange>" + strengthCost + "</color>\n" + 
            gc.nameDB.GetName("Accuracy", "Interface") + ": " + (accuracy + 1) + "/4 | <color=orange>" + accuracyCost + "</color>\n";

        // The section header appears whenever an ability name is set, but the name and cost line
        // appears only when its unlock was found.
        if (abilityChosen != null && abilityChosen != string.Empty)
        {
            pointTallyText.text += "\n<color=yellow>- " + gc.nameDB.GetName("SpecialAbility", "Interface") + " -</color>\n";

            if (abilityUnlock != null)
            {
                pointTallyText.text += "<color=white>" + gc.nameDB.GetName(abilityChosen, "Item") + "</color> | <color=orange>" + abilityUnlock.cost3 + "</color>\n";
            }
        }

        if (traitsChosen.Count > 0)
        {
            pointTallyText.text += "\n<color=yellow>- " + gc.nameDB.GetName("Traits", "Interface") + " -</color>\n";
        }

        // Negative trait costs, which lower usedPoints, are shown in lime; zero and positive costs
        // are shown in orange.
        foreach (Unlock u in traitsChosen)
        {
            try
            {
                pointTallyText.text += gc.nameDB.GetName(u.unlockName, "StatusEffect");

                if (u.cost3 < 0)
                {
                    pointTallyText.text += " | <color=lime>" + u.cost3 + "</color>\n";
                }
                else
                {
                    pointTallyText.text += " | <color=orange>" + u.cost3 + "</color>\n";
                }
                
            }
            catch
            {

            }
        }

        if (itemsChosen.Count > 0)
        {
            pointTallyText.text += "\n<color=yellow>- " + gc.nameDB.GetName("StartingItems", "Interface") + " -</color>\n";
        }

        // A throwaway InvItem is set up for each chosen item so its rewardCount and type can be
        // read.
        foreach (Unlock u in itemsChosen)
        {
            try
            {
                InvItem item = new InvItem();
                item.invItemName = u.unlockName;
                item.SetupDetails(false);
                
                // The quantity is shown only when rewardCount is not 1 and the item is not armor,
                // head armor or a melee weapon. For example, a rewardCount of 3 renders as "Name
                // (3) | cost".
                if (item.rewardCount != 1 && !item.isArmor && !item.isArmorHead && item.itemType != "WeaponMelee")
                {
                    pointTallyText.text += gc.nameDB.GetName(u.unlockName, "Item") + " (" + item.rewardCount + ") | <color=orange>" + u.cost3 + "</color>";
                }
                else
                {
                    pointTallyText.text += gc.nameDB.GetName(u.unlockName, "Item") + " | <color=orange>" + u.cost3 + "</color>";
                }

                pointTallyText.text += "\n";
            }
            catch
            {
                
            }
        }

    }

    /// <summary>
    /// Matches by unlockName within the list named by listType. Any listType other than "Traits" or
    /// "Items" returns false.
    /// </summary>
    public bool HasUnlock(string listType, string unlockName)
    {
        if (listType == "Traits")
        {
            foreach (Unlock u in traitsChosen)
            {
                try
                {
                    if (u.unlockName == unlockName)
                    {
                        return true;
                    }
                }
                catch
                {

                }
            }
        }
        else if (listType == "Items")
        {
            foreach (Unlock u in itemsChosen)
            {
                try
                {
                    if (u.unlockName == unlockName)
                    {
                        return true;
                    }
                }
                catch
                {

                }
            }
        }


        return false;
    }

    /// <summary>
    /// Adds the first unlock with a matching name from the session's character-creation pool.
    /// Nothing happens when no name matches, and no duplicate check is made, so two calls add the
    /// entry twice.
    /// </summary>
    public void AddToList(string listType, string unlockName)
    {
        if (listType == "Traits")
        {
            foreach (Unlock u in gc.sessionDataBig.traitUnlocksCharacterCreation)
            {
                if (u.unlockName == unlockName)
                {
                    traitsChosen.Add(u);
                    break;
                }
            }
        }
        else if (listType == "Items")
        {
            foreach (Unlock u in gc.sessionDataBig.itemUnlocksCharacterCreation)
            {
                if (u.unlockName == unlockName)
                {
                    itemsChosen.Add(u);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Removes only the first match. The break is required because continuing a foreach over a List
    /// after Remove throws InvalidOperationException.
    /// </summary>
    public void RemoveFromList(string listType, string unlockName)
    {
        if (listType == "Traits")
        {
            foreach (Unlock u in traitsChosen)
            {
                if (u.unlockName == unlockName)
                {
                    traitsChosen.Remove(u);
                    break;
                }
            }
        }
        else if (listType == "Items")
        {
            foreach (Unlock u in itemsChosen)
            {
                if (u.unlockName == unlockName)
                {
                    itemsChosen.Remove(u);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// For each name in the clicked button's cancellations list, any selected trait, item or
    /// ability with that name is unhighlighted and dropped from the selection.
    /// </summary>
    public void DoCancellations(ButtonHelper myButton)
    {
        foreach (string s in myButton.scrollingButtonUnlock.cancellations)
        {
            if (HasUnlock("Traits", s))
            {
                foreach (ButtonData bd in buttonsDataTraits)
                {
                    if (bd.scrollingButtonType == s)
                    {
                        bd.scrollingHighlighted = false;
                        bd.highlightedSprite = solidObjectButton;
                        // Because RemoveFromList removes one entry per call, a name added twice
                        // still leaves one copy in the list.
                        RemoveFromList("Traits", bd.scrollingButtonType);
                    }
                }
            }
            
            if (HasUnlock("Items", s))
            {
                foreach (ButtonData bd in buttonsDataItems)
                {
                    if (bd.scrollingButtonType == s)
                    {
                        bd.scrollingHighlighted = false;
                        bd.highlightedSprite = solidObjectButton;
                        RemoveFromList("Items", bd.scrollingButtonType);
                    }
                }
            }

            // Abilities are held in the single abilityChosen field rather than a list, so a match
            // is cleared only when it is the ability currently chosen.
            foreach (ButtonData bd in buttonsDataAbilities)
            {
                if (bd.scrollingButtonType == s)
                {
                    if (s == abilityChosen)
                    {
                        bd.scrollingHighlighted = false;
                        bd.highlightedSprite = solidObjectButton;
                        abilityChosen = string.Empty;
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// Changes the nowAvailable and unlocked flags on the passed Unlock objects, so the new state
    /// lasts beyond this call. Results are appended to the list for unlockType, and the target list
    /// is not cleared first.
    /// </summary>
    public void SortUnlocks(List<Unlock> myUnlockList, string unlockType)
    {
        List<Unlock> theDone = new List<Unlock>();
        List<Unlock> theAvailableList = new List<Unlock>();
        List<Unlock> theUnavailableList = new List<Unlock>();

        foreach (Unlock u in myUnlockList)
        {
            bool itemQualifies = true;
            bool itemAvailable = true;

            // A locked unlock becomes available when every prerequisite is unlocked. Prerequisites
            // that are also Agent unlocks make it a ghost unlock: if none of those agent
            // prerequisites is locked, the unlock itself is marked unlocked.
            if (!u.unlocked)
            {
                bool ghostUnlock = false;

                foreach (string p in u.prerequisites)
                {
                    if (!gc.unlocks.IsUnlocked(p, unlockType))
                    {
                        itemAvailable = false;
                    }

                    //Ghost Unlocks; ghost unlocks ensure that items are unlocked via a dependency on agents in the campaign,
                    //without the agent being the direct prerequisite.
                    if (gc.unlocks.HasUnlock(p, "Agent"))
                    {
                        ghostUnlock = true;

                        if (!gc.unlocks.IsUnlocked(p, "Agent"))
                        {
                            itemQualifies = false;
                            itemAvailable = false;
                        }
                    }

                }

                // Example: prerequisites A (an unlocked agent) and B (a locked trait) leave
                // itemQualifies true, so the unlock is marked unlocked even though B is still
                // locked.
                if (itemQualifies && ghostUnlock)
                {
                    u.nowAvailable = true;
                    u.unlocked = true;
                }
                else if (itemAvailable)
                {
                    u.nowAvailable = true;
                }

                // This pass adds only entries that are available but still locked. The done and
                // unavailable groups are collected after it, so they see the flags set here.
                if (u.nowAvailable && !u.unlocked)
                {
                    theAvailableList.Add(u);
                }
            }
           
        }

        foreach (Unlock u in myUnlockList)
        {
            if (u.unlocked)
            {
                theDone.Add(u);
            }
        }

        foreach (Unlock u in myUnlockList)
        {
            if (!u.nowAvailable && !u.unlocked)
            {
                theUnavailableList.Add(u);
            }
        }

        // Each group is sorted with Unlock's default comparison, and the groups are then appended
        // in the order done, available, unavailable.
        theDone.Sort();
        theAvailableList.Sort();
        theUnavailableList.Sort();

        if (unlockType == "Item")
        {

            foreach (Unlock u in theDone)
            {
                listUnlocksItems.Add(u);
            }
            foreach (Unlock u in theAvailableList)
            {
                listUnlocksItems.Add(u);
            }
            foreach (Unlock u in theUnavailableList)
            {
                listUnlocksItems.Add(u);
            }
            // This catch-all pass adds any entry from the input that is not already in the target
            // list, so no input unlock is left out.
            foreach (Unlock u in myUnlockList)
            {
                if (!listUnlocksItems.Contains(u))
                    listUnlocksItems.Add(u);
            }

            // The "ClearAllItems" entry is inserted at index 0 so it appears first. Traits get a
            // matching "ClearAllTraits" entry, and abilities get none.
            Unlock clearItemUnlocks = new Unlock("ClearAllItems", "Item", true);
            listUnlocksItems.Insert(0, clearItemUnlocks);

        }
        else if (unlockType == "Trait")
        {
            foreach (Unlock u in theDone)
            {
                listUnlocksTraits.Add(u);
            }
            foreach (Unlock u in theAvailableList)
            {
                listUnlocksTraits.Add(u);
            }
            foreach (Unlock u in theUnavailableList)
            {
                listUnlocksTraits.Add(u);
            }
            foreach (Unlock u in myUnlockList)
            {
                if (!listUnlocksTraits.Contains(u))
                    listUnlocksTraits.Add(u);
            }

            Unlock clearTraitUnlocks = new Unlock("ClearAllTraits", "Trait", true);
            listUnlocksTraits.Insert(0, clearTraitUnlocks);

        }
        else if (unlockType == "Ability")
        {
            foreach (Unlock u in theDone)
            {
                listUnlocksAbilities.Add(u);
            }
            foreach (Unlock u in theAvailableList)
            {
                listUnlocksAbilities.Add(u);
            }
            foreach (Unlock u in theUnavailableList)
            {
                listUnlocksAbilities.Add(u);
            }
            foreach (Unlock u in myUnlockList)
            {
                if (!listUnlocksAbilities.Contains(u))
                    listUnlocksAbilities.Add(u);
            }
        }


    }

    /// <summary>
    /// Calls the bool overload with false.
    /// </summary>
    public void OpenCharacterCreation()
    {
        OpenCharacterCreation(false);
    }
}
