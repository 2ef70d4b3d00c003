/*
 * Fills RandomSelection with lists under the category strings "Others" and "Other". Their entry
 * names are mostly numbers or Yes and No written as strings, covering item counts, durability,
 * door and spawner flags with suffixes 1 to 5, trait tiers and attribute names. As in the other
 * fill methods, each CreateRandomList call is followed by CreateRandomElement calls that attach to
 * the list it returned. The order of calls therefore decides which list receives which entry.
 * Values such as "50" are passed as text, not as numbers.
 */
using UnityEngine;

public class RandomOther
{

    /// <summary>
    /// Same precondition as the other fill methods: an active GameObject named ScriptObject
    /// carrying RandomSelection must exist. Otherwise GameObject.Find returns null and GetComponent
    /// throws before any list is registered.
    /// </summary>
    public void fillOther()
    {
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();

        // ################ Others ################
        RandomList other = randomSelection.CreateRandomList("AgentSecondItemChance", "Others", "Other");
        // Four entries of 5 each make an even split with a total of 20.
        randomSelection.CreateRandomElement(other, "0", 5);
        randomSelection.CreateRandomElement(other, "1", 5);
        randomSelection.CreateRandomElement(other, "2", 5);
        randomSelection.CreateRandomElement(other, "3", 5);

        other = randomSelection.CreateRandomList("AgentSecondItemChanceLower", "Others", "Other");
        // The numbers 3 and 17 keep the same total of 20 as the even lists, but there is no "2" or
        // "3" entry.
        randomSelection.CreateRandomElement(other, "0", 3);
        randomSelection.CreateRandomElement(other, "1", 17);

        other = randomSelection.CreateRandomList("AgentThirdItemChance", "Others", "Other");
        // AgentThirdItemChance, ObjectSecondItemChance and ObjectThirdItemChance copy
        // AgentSecondItemChance entry for entry.
        randomSelection.CreateRandomElement(other, "0", 5);
        randomSelection.CreateRandomElement(other, "1", 5);
        randomSelection.CreateRandomElement(other, "2", 5);
        randomSelection.CreateRandomElement(other, "3", 5);

        other = randomSelection.CreateRandomList("ObjectSecondItemChance", "Others", "Other");
        randomSelection.CreateRandomElement(other, "0", 5);
        randomSelection.CreateRandomElement(other, "1", 5);
        randomSelection.CreateRandomElement(other, "2", 5);
        randomSelection.CreateRandomElement(other, "3", 5);

        other = randomSelection.CreateRandomList("ObjectThirdItemChance", "Others", "Other");
        randomSelection.CreateRandomElement(other, "0", 5);
        randomSelection.CreateRandomElement(other, "1", 5);
        randomSelection.CreateRandomElement(other, "2", 5);
        randomSelection.CreateRandomElement(other, "3", 5);

        other = randomSelection.CreateRandomList("AgentMeleeDurability", "Others", "Other");
        // Six strings run from "50" to "100" in steps of 10, each given 5 for a total of 30. They
        // are text, so anything doing arithmetic with them has to parse them first.
        randomSelection.CreateRandomElement(other, "50", 5);
        randomSelection.CreateRandomElement(other, "60", 5);
        randomSelection.CreateRandomElement(other, "70", 5);
        randomSelection.CreateRandomElement(other, "80", 5);
        randomSelection.CreateRandomElement(other, "90", 5);
        randomSelection.CreateRandomElement(other, "100", 5);

        other = randomSelection.CreateRandomList("AgentProjectileBullets", "Others", "Other");
        // The entries are listed from "10" down to "7", each with 5.
        randomSelection.CreateRandomElement(other, "10", 5);
        randomSelection.CreateRandomElement(other, "9", 5);
        randomSelection.CreateRandomElement(other, "8", 5);
        randomSelection.CreateRandomElement(other, "7", 5);

        other = randomSelection.CreateRandomList("DoorIsHard1", "Others", "Other");
        // DoorIsHard1 is an even 5 and 5 between "No" and "Yes".
        randomSelection.CreateRandomElement(other, "No", 5);
        randomSelection.CreateRandomElement(other, "Yes", 5);

        other = randomSelection.CreateRandomList("DoorIsHard2", "Others", "Other");
        // From suffix 2 on, No stays at 3 while Yes climbs by 2 per suffix, giving 5, then 7, then
        // 9.
        randomSelection.CreateRandomElement(other, "No", 3);
        randomSelection.CreateRandomElement(other, "Yes", 5);

        other = randomSelection.CreateRandomList("DoorIsHard3", "Others", "Other");
        randomSelection.CreateRandomElement(other, "No", 3);
        randomSelection.CreateRandomElement(other, "Yes", 7);

        other = randomSelection.CreateRandomList("DoorIsHard4", "Others", "Other");
        randomSelection.CreateRandomElement(other, "No", 3);
        randomSelection.CreateRandomElement(other, "Yes", 9);

        other = randomSelection.CreateRandomList("DoorIsHard5", "Others", "Other");
        // The fifth DoorIsHard list drops No entirely, leaving Yes with 5 as its only entry.
        randomSelection.CreateRandomElement(other, "Yes", 5);

        other = randomSelection.CreateRandomList("FireSpewerSpawnChance1", "Others", "Other");
        // Each spawner list that follows, for FireSpewer, LaserEmitter, SecurityCam, SwitchFloor
        // and Turret at suffixes 1 to 5, holds one "Yes" entry with 5 and no "No" entry. The 25
        // lists therefore differ only in name.
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("FireSpewerSpawnChance2", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("FireSpewerSpawnChance3", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("FireSpewerSpawnChance4", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("FireSpewerSpawnChance5", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);

        other = randomSelection.CreateRandomList("LaserEmitterSpawnChance1", "Others", "Other");
        // This uses the same single-Yes form as the FireSpewer lists above.
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("LaserEmitterSpawnChance2", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("LaserEmitterSpawnChance3", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("LaserEmitterSpawnChance4", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("LaserEmitterSpawnChance5", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);

        other = randomSelection.CreateRandomList("SecurityCamSpawnChance1", "Others", "Other");
        // The SecurityCam lists also carry only Yes at 5 for every suffix.
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("SecurityCamSpawnChance2", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("SecurityCamSpawnChance3", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("SecurityCamSpawnChance4", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("SecurityCamSpawnChance5", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);

        other = randomSelection.CreateRandomList("SwitchFloorSpawnChance1", "Others", "Other");
        // The SwitchFloor lists repeat the single-Yes form at every suffix.
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("SwitchFloorSpawnChance2", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("SwitchFloorSpawnChance3", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("SwitchFloorSpawnChance4", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("SwitchFloorSpawnChance5", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);

        other = randomSelection.CreateRandomList("TurretSpawnChance1", "Others", "Other");
        // The Turret lists are the last of the single-Yes spawner lists.
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("TurretSpawnChance2", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("TurretSpawnChance3", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("TurretSpawnChance4", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);
        other = randomSelection.CreateRandomList("TurretSpawnChance5", "Others", "Other");
        randomSelection.CreateRandomElement(other, "Yes", 5);

        other = randomSelection.CreateRandomList("TraitTier1", "Others", "Other");
        // The numbers for "1" to "5" total 100 here, and also in TraitTier2, TraitTier3,
        // TraitTier5 and TraitTierSpecial. The largest number moves from "1" (60) here to "2"
        // (40), "3" (40) and "4" (55) in the next three lists, and TraitTier5 ties "4" and "5" at
        // 35.
        randomSelection.CreateRandomElement(other, "1", 60);
        randomSelection.CreateRandomElement(other, "2", 25);
        randomSelection.CreateRandomElement(other, "3", 10);
        randomSelection.CreateRandomElement(other, "4", 4);
        randomSelection.CreateRandomElement(other, "5", 1);

        other = randomSelection.CreateRandomList("TraitTier2", "Others", "Other");
        randomSelection.CreateRandomElement(other, "1", 20);
        randomSelection.CreateRandomElement(other, "2", 40);
        randomSelection.CreateRandomElement(other, "3", 25);
        randomSelection.CreateRandomElement(other, "4", 10);
        randomSelection.CreateRandomElement(other, "5", 5);

        other = randomSelection.CreateRandomList("TraitTier3", "Others", "Other");
        // This list is symmetric around "3", with 5, 25, 40, 25 and 5.
        randomSelection.CreateRandomElement(other, "1", 5);
        randomSelection.CreateRandomElement(other, "2", 25);
        randomSelection.CreateRandomElement(other, "3", 40);
        randomSelection.CreateRandomElement(other, "4", 25);
        randomSelection.CreateRandomElement(other, "5", 5);

        other = randomSelection.CreateRandomList("TraitTier4", "Others", "Other");
        // The five numbers here total 105 rather than the 100 of the other tier lists.
        randomSelection.CreateRandomElement(other, "1", 5);
        randomSelection.CreateRandomElement(other, "2", 10);
        randomSelection.CreateRandomElement(other, "3", 20);
        randomSelection.CreateRandomElement(other, "4", 55);
        randomSelection.CreateRandomElement(other, "5", 15);

        other = randomSelection.CreateRandomList("TraitTier5", "Others", "Other");
        // This list leans to the top, with "4" and "5" together holding 70 of the 100.
        randomSelection.CreateRandomElement(other, "1", 5);
        randomSelection.CreateRandomElement(other, "2", 5);
        randomSelection.CreateRandomElement(other, "3", 20);
        randomSelection.CreateRandomElement(other, "4", 35);
        randomSelection.CreateRandomElement(other, "5", 35);

        other = randomSelection.CreateRandomList("TraitTierSpecial", "Others", "Other");
        // "1" is listed with 0, the only zero in this file, and "4" takes 70 of the 100.
        randomSelection.CreateRandomElement(other, "1", 0);
        randomSelection.CreateRandomElement(other, "2", 5);
        randomSelection.CreateRandomElement(other, "3", 10);
        randomSelection.CreateRandomElement(other, "4", 70);
        randomSelection.CreateRandomElement(other, "5", 15);

        other = randomSelection.CreateRandomList("AttributeLevelUp", "Others", "Other");
        // Four attribute names at 10 each make an even split with a total of 40.
        randomSelection.CreateRandomElement(other, "Endurance", 10);
        randomSelection.CreateRandomElement(other, "Speed", 10);
        randomSelection.CreateRandomElement(other, "Melee", 10);
        randomSelection.CreateRandomElement(other, "Accuracy", 10);
    }

}
