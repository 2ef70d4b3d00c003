/*
 * Registers the random item lists that supply agents' weapons and armor on the RandomSelection
 * component of the scene object named ScriptObject, all in the AgentWeapons category with type
 * Item. Each list is created by name and then given its entries, each an item name with a number.
 * A loop over difficulty 1 to 5 builds 23 lists per pass and suffixes each name with the
 * difficulty, so later lookups must use names like CopWeapon3. Two war zone lists are added once
 * afterwards without a suffix.
 */
using UnityEngine;

public class RandomAgentWeapons
{
    /// <summary>
    /// Needs an active object named ScriptObject carrying RandomSelection; Find returns null
    /// otherwise and the next line throws.
    /// </summary>
    public void fillAgentWeapons()
    {
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();

        // ################ Agent Weapons ################
        for (int difficulty = 1; difficulty <= 5; difficulty++)
        {
            // Each name gets the pass number, so CopWeapon is built five times as CopWeapon1 to
            // CopWeapon5; a list whose numbers do not use difficulty still gets five identical
            // copies.
            RandomList weaponList = randomSelection.CreateRandomList("CopWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "PoliceBaton", 5);
            // Only the second entry scales: at difficulty 1 the numbers are baton 5, pistol 1; at
            // difficulty 5 they are 5 and 5.
            randomSelection.CreateRandomElement(weaponList, "Pistol", difficulty);

            weaponList = randomSelection.CreateRandomList("Cop2Weapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Pistol", 5);
            // Same pattern one tier up: pistol fixed at 5, shotgun rising with difficulty.
            randomSelection.CreateRandomElement(weaponList, "Shotgun", difficulty);

            // Guard lists ignore difficulty, so GuardWeapon1 and GuardWeapon5 hold the same 3 and
            // 3.
            weaponList = randomSelection.CreateRandomList("GuardWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "PoliceBaton", 3);
            randomSelection.CreateRandomElement(weaponList, "Pistol", 3);

            weaponList = randomSelection.CreateRandomList("Guard2Weapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Pistol", 3);
            randomSelection.CreateRandomElement(weaponList, "MachineGun", difficulty);

            weaponList = randomSelection.CreateRandomList("SoldierWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "MachineGun", 5);
            randomSelection.CreateRandomElement(weaponList, "Shotgun", 2);

            // Three entries here: the two melee numbers stay at 4 while the pistol's climbs from 1
            // to 5, so it only matches them at difficulty 4.
            weaponList = randomSelection.CreateRandomList("GangbangerWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Knife", 4);
            randomSelection.CreateRandomElement(weaponList, "BaseballBat", 4);
            randomSelection.CreateRandomElement(weaponList, "Pistol", difficulty);

            // Built with exactly the same entries as the GangbangerWeapon list above, under its
            // own name.
            weaponList = randomSelection.CreateRandomList("GangbangerBWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Knife", 4);
            randomSelection.CreateRandomElement(weaponList, "BaseballBat", 4);
            randomSelection.CreateRandomElement(weaponList, "Pistol", difficulty);

            weaponList = randomSelection.CreateRandomList("MafiaWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Pistol", 4);
            randomSelection.CreateRandomElement(weaponList, "MachineGun", difficulty);

            weaponList = randomSelection.CreateRandomList("BouncerWeapon" + difficulty, "AgentWeapons", "Item");
            // Empty is entered as an item name like any other, so it takes its place among the
            // list's entries with its own number.
            randomSelection.CreateRandomElement(weaponList, "Empty", 4);
            randomSelection.CreateRandomElement(weaponList, "BaseballBat", 2);

            weaponList = randomSelection.CreateRandomList("FirefighterWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "FireExtinguisher", 1);

            weaponList = randomSelection.CreateRandomList("ThiefWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Empty", 3);
            randomSelection.CreateRandomElement(weaponList, "Knife", 2);

            weaponList = randomSelection.CreateRandomList("HoboWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Empty", 6);
            randomSelection.CreateRandomElement(weaponList, "Knife", 1);

            weaponList = randomSelection.CreateRandomList("BountyHunterWeapon" + difficulty, "AgentWeapons", "Item");
            // At difficulty 2 this list's numbers read pistol 4, shotgun 2, machine gun 2.
            randomSelection.CreateRandomElement(weaponList, "Pistol", 4);
            randomSelection.CreateRandomElement(weaponList, "Shotgun", 2);
            randomSelection.CreateRandomElement(weaponList, "MachineGun", difficulty);

            weaponList = randomSelection.CreateRandomList("ShopkeeperWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Shotgun", 1);

            weaponList = randomSelection.CreateRandomList("SlavemasterWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Taser", 1);
            randomSelection.CreateRandomElement(weaponList, "Axe", 1);

            weaponList = randomSelection.CreateRandomList("DrugDealerWeapon" + difficulty, "AgentWeapons", "Item");
            // From here to RobotWeapon each list holds only Empty, so every pass registers them
            // with a single entry.
            randomSelection.CreateRandomElement(weaponList, "Empty", 1);

            weaponList = randomSelection.CreateRandomList("MayorWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Empty", 1);

            weaponList = randomSelection.CreateRandomList("BusinessmanWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Empty", 1);

            weaponList = randomSelection.CreateRandomList("UpperCrusterWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Empty", 1);

            weaponList = randomSelection.CreateRandomList("ZombieWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Empty", 1);

            weaponList = randomSelection.CreateRandomList("RobotWeapon" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "Empty", 1);

            // ################ Agent Armor ################
            weaponList = randomSelection.CreateRandomList("SoldierArmor" + difficulty, "AgentWeapons", "Item");
            // Armor lists share the AgentWeapons category and Item type with the weapon lists and
            // are also suffixed per difficulty, e.g. SoldierArmor2.
            randomSelection.CreateRandomElement(weaponList, "SoldierHelmet", 3);
            randomSelection.CreateRandomElement(weaponList, "Empty", 1);

            weaponList = randomSelection.CreateRandomList("WorkerArmor" + difficulty, "AgentWeapons", "Item");
            randomSelection.CreateRandomElement(weaponList, "HardHat", 3);
            randomSelection.CreateRandomElement(weaponList, "Empty", 1);
        }

        // ################ War Zone ################
        RandomList warZoneList = randomSelection.CreateRandomList("SoldierWeaponWarZone", "AgentWeapons", "Item");
        // Built once after the loop, so these names carry no difficulty suffix.
        randomSelection.CreateRandomElement(warZoneList, "MachineGun", 3);
        randomSelection.CreateRandomElement(warZoneList, "Shotgun", 1);

        warZoneList = randomSelection.CreateRandomList("CannibalWeaponWarZone", "AgentWeapons", "Item");
        randomSelection.CreateRandomElement(warZoneList, "Axe", 2);
        randomSelection.CreateRandomElement(warZoneList, "Knife", 2);
    }
}
