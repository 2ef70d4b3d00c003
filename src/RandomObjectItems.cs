/*
 * Builds loot tables for container-like objects in RandomSelection, each list created with the
 * category strings "Items" and "Object". Most object kinds come as three lists with the suffixes
 * 1, 2 and 3. The first uses fixed numbers, while the second and third read emptyStandard2 and
 * emptyStandard3 from the same RandomSelection instance for their Empty entry and give the
 * contents the rest of 10. Those two fields must hold their intended values before fillObjectItems
 * runs. They are read once, when each call is made, so changing them later does not redo the
 * arithmetic here.
 */
using UnityEngine;

public class RandomObjectItems
{
    /// <summary>
    /// Same precondition as the other fill methods: there must be an active GameObject named
    /// ScriptObject with RandomSelection. Otherwise GetComponent is called on the null that
    /// GameObject.Find returns and throws.
    /// </summary>
    public void fillObjectItems()
    {
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();

        // ################ Objects ################
        RandomList objectItemsList = randomSelection.CreateRandomList("ChestBasic1", "Items", "Object");
        // Fixed numbers 6 and 3 sum to 9, while the ChestBasic2 and ChestBasic3 entries below are
        // computed to sum to 10.
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier2", 6);
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier3", 3);

        objectItemsList = randomSelection.CreateRandomList("ChestBasic2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2);
        // Splits what remains of 10 after Empty two to one between the tiers. Example with
        // emptyStandard2 = 5: 5 × 2/3 = 3.33 rounds to 3 and 5 × 1/3 = 1.67 rounds to 2, giving 5,
        // 3 and 2. The two products have complementary fractional parts of .00, .33 or .67. For
        // any integer emptyStandard2 up to 10, the rounded pair therefore sums to exactly 10 −
        // emptyStandard2, and no .5 tie reaches Mathf.Round.
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier2", (int)Mathf.Round((10 - randomSelection.emptyStandard2) * (2f / 3)));
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier3", (int)Mathf.Round((10 - randomSelection.emptyStandard2) * (1f / 3)));

        objectItemsList = randomSelection.CreateRandomList("ChestBasic3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3);
        // Same split as ChestBasic2, driven by emptyStandard3. For emptyStandard3 = 7, the
        // remainder 3 gives 2 to ItemTier2 and 1 to ItemTier3.
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier2", (int)Mathf.Round((10 - randomSelection.emptyStandard3) * (2f / 3)));
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier3", (int)Mathf.Round((10 - randomSelection.emptyStandard3) * (1f / 3)));

        objectItemsList = randomSelection.CreateRandomList("Fountain1", "Items", "Object");
        // Where a suffix-2 or suffix-3 list names content, its Empty entry takes the emptyStandard
        // value and the content takes 10 minus it, so the two always total 10.
        randomSelection.CreateRandomElement(objectItemsList, "Money", 3);

        objectItemsList = randomSelection.CreateRandomList("Fountain2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2);
        randomSelection.CreateRandomElement(objectItemsList, "Money", 10 - randomSelection.emptyStandard2);

        objectItemsList = randomSelection.CreateRandomList("Fountain3", "Items", "Object");
        // Unlike Fountain2, this list holds only Empty and has no Money entry.
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3);

        objectItemsList = randomSelection.CreateRandomList("Refrigerator1", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Food", 3);

        objectItemsList = randomSelection.CreateRandomList("Refrigerator2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2);
        // The Refrigerator, RefrigeratorCannibal, RefrigeratorGorilla and Safe lists repeat this
        // pattern with Food, Alcohol, Banana and ItemTier3.
        randomSelection.CreateRandomElement(objectItemsList, "Food", 10 - randomSelection.emptyStandard2);

        objectItemsList = randomSelection.CreateRandomList("Refrigerator3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3);
        randomSelection.CreateRandomElement(objectItemsList, "Food", 10 - randomSelection.emptyStandard3);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorCannibal1", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Alcohol", 3);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorCannibal2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2);
        randomSelection.CreateRandomElement(objectItemsList, "Alcohol", 10 - randomSelection.emptyStandard2);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorCannibal3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3);
        randomSelection.CreateRandomElement(objectItemsList, "Alcohol", 10 - randomSelection.emptyStandard3);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorVampire1", "Items", "Object");
        // The RefrigeratorVampire lists hold only Empty at every suffix, including the fixed 3
        // here.
        randomSelection.CreateRandomElement(objectItemsList, "Empty", 3);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorVampire2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorVampire3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorGorilla1", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Banana", 3);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorGorilla2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2);
        randomSelection.CreateRandomElement(objectItemsList, "Banana", 10 - randomSelection.emptyStandard2);

        objectItemsList = randomSelection.CreateRandomList("RefrigeratorGorilla3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3);
        randomSelection.CreateRandomElement(objectItemsList, "Banana", 10 - randomSelection.emptyStandard3);

        objectItemsList = randomSelection.CreateRandomList("Safe1", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier3", 3);

        objectItemsList = randomSelection.CreateRandomList("Safe2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2);
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier3", 10 - randomSelection.emptyStandard2);

        objectItemsList = randomSelection.CreateRandomList("Safe3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3);
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier3", 10 - randomSelection.emptyStandard3);

        objectItemsList = randomSelection.CreateRandomList("SlotMachine1", "Items", "Object");
        // Like the vampire refrigerators, all three SlotMachine lists hold only Empty.
        randomSelection.CreateRandomElement(objectItemsList, "Empty", 3);

        objectItemsList = randomSelection.CreateRandomList("SlotMachine2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2);

        objectItemsList = randomSelection.CreateRandomList("SlotMachine3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3);

        objectItemsList = randomSelection.CreateRandomList("TrashCan1", "Items", "Object");
        // TrashCan1 and Lamp1 mix Empty with ItemTier1 using fixed numbers, which total 10 here
        // and 11 for Lamp1.
        randomSelection.CreateRandomElement(objectItemsList, "Empty", 4);
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier1", 6);

        objectItemsList = randomSelection.CreateRandomList("TrashCan2", "Items", "Object");
        // This list has Empty only, with 3 added to emptyStandard2, so for emptyStandard2 = 4 the
        // sole entry gets 7. The TrashCan, Lamp and VendorCart lists at suffixes 2 and 3 all take
        // this form.
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2 + 3);

        objectItemsList = randomSelection.CreateRandomList("TrashCan3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3 + 3);

        objectItemsList = randomSelection.CreateRandomList("Lamp1", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", 8);
        randomSelection.CreateRandomElement(objectItemsList, "ItemTier1", 3);

        objectItemsList = randomSelection.CreateRandomList("Lamp2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2 + 3);

        objectItemsList = randomSelection.CreateRandomList("Lamp3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3 + 3);

        objectItemsList = randomSelection.CreateRandomList("VendorCart1", "Items", "Object");
        // Food and Alcohol get 3 each with no Empty entry. The VendorCart2 and VendorCart3 lists
        // below drop both and keep only Empty.
        randomSelection.CreateRandomElement(objectItemsList, "Food", 3);
        randomSelection.CreateRandomElement(objectItemsList, "Alcohol", 3);

        objectItemsList = randomSelection.CreateRandomList("VendorCart2", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard2 + 3);

        objectItemsList = randomSelection.CreateRandomList("VendorCart3", "Items", "Object");
        randomSelection.CreateRandomElement(objectItemsList, "Empty", randomSelection.emptyStandard3 + 3);
    }
}
