/*
 * Registers lists of object kinds in RandomSelection, each created with the category strings
 * "Objects" and "Objects". Every CreateRandomList call is followed by CreateRandomElement calls
 * that attach names with integer numbers to the list just created.
 */
using UnityEngine;

public class RandomObjects
{

    /// <summary>
    /// Needs an active GameObject named ScriptObject with RandomSelection, because GameObject.Find
    /// returns null otherwise and the GetComponent call would throw.
    /// </summary>
    public void fillObjects()
    {
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();

        // ################ Objects ################
        RandomList objectList = randomSelection.CreateRandomList("ChestGood", "Objects", "Objects");
        randomSelection.CreateRandomElement(objectList, "ChestBasic", 15);
        randomSelection.CreateRandomElement(objectList, "Safe", 5);

        objectList = randomSelection.CreateRandomList("ImportantObject", "Objects", "Objects");
        // ChestGood here is also the name of the list created just above, and it sits alongside
        // Generator and Crate at 5 each.
        randomSelection.CreateRandomElement(objectList, "ChestGood", 5);
        randomSelection.CreateRandomElement(objectList, "Generator", 5);
        randomSelection.CreateRandomElement(objectList, "Crate", 5);

        objectList = randomSelection.CreateRandomList("ImportantObjectNoChests", "Objects", "Objects");
        randomSelection.CreateRandomElement(objectList, "Generator", 5);

        objectList = randomSelection.CreateRandomList("VendingMachine", "Objects", "Objects");
        // The seven numbers total 36, and PawnShopMachine and AmmoDispenser take 9 each, a quarter
        // of the total apiece.
        randomSelection.CreateRandomElement(objectList, "PawnShopMachine", 9);
        randomSelection.CreateRandomElement(objectList, "AmmoDispenser", 9);
        randomSelection.CreateRandomElement(objectList, "CloneMachine", 3);
        randomSelection.CreateRandomElement(objectList, "SlotMachine", 6);
        randomSelection.CreateRandomElement(objectList, "CapsuleMachine", 3);
        randomSelection.CreateRandomElement(objectList, "LoadoutMachine", 3);
        randomSelection.CreateRandomElement(objectList, "ATMMachine", 3);

        objectList = randomSelection.CreateRandomList("WellFountain", "Objects", "Objects");
        randomSelection.CreateRandomElement(objectList, "Well", 9);
        randomSelection.CreateRandomElement(objectList, "Fountain", 9);
    }
}
