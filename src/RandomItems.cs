/*
 * Builds the item and money selection tables on the shared RandomSelection component in blocks:
 * themed item groups, three tiers, quest reward lists, per-level lists and five money tiers. Each
 * block creates a list with CreateRandomList and then adds entries through the reused itemList
 * variable, so every entry call belongs to the list created most recently above it. Some entries
 * are not items but names of other lists built here, such as "Food" inside "ItemTier1" or
 * "ItemTier1" inside "ShopkeeperSpecialInv". These names tie the blocks together.
 */
using UnityEngine;

public class RandomItems
{
    public void fillItems()
    {
        // As with any GameObject.Find, a missing "ScriptObject" yields null and the next line
        // throws.
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();

        // ################ Item Groups ################
        RandomList itemList = randomSelection.CreateRandomList("Food", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Banana", 5);
        randomSelection.CreateRandomElement(itemList, "HamSandwich", 4);
        randomSelection.CreateRandomElement(itemList, "Fud", 4);
        randomSelection.CreateRandomElement(itemList, "BaconCheeseburger", 2);

        itemList = randomSelection.CreateRandomList("Alcohol", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Beer", 5);
        randomSelection.CreateRandomElement(itemList, "Whiskey", 3);
        randomSelection.CreateRandomElement(itemList, "Cocktail", 1);

        // Syringe is added here with 3 and again under Medical with 2, through two separate calls,
        // so editing one of those lines does not touch the other.
        itemList = randomSelection.CreateRandomList("Drugs", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Cigarettes", 4);
        randomSelection.CreateRandomElement(itemList, "Cocaine", 2);
        randomSelection.CreateRandomElement(itemList, "Syringe", 3);
        randomSelection.CreateRandomElement(itemList, "Steroids", 1);

        itemList = randomSelection.CreateRandomList("Sex", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Condom", 3);
        randomSelection.CreateRandomElement(itemList, "Cologne", 2);

        itemList = randomSelection.CreateRandomList("Medical", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "FirstAidKit", 4);
        randomSelection.CreateRandomElement(itemList, "Syringe", 2);

        itemList = randomSelection.CreateRandomList("Tool", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Wrench", 3);
        randomSelection.CreateRandomElement(itemList, "Crowbar", 3);
        randomSelection.CreateRandomElement(itemList, "Lockpick", 3);
        randomSelection.CreateRandomElement(itemList, "Rope", 1);

        itemList = randomSelection.CreateRandomList("Everyday", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Newspaper", 3);
        randomSelection.CreateRandomElement(itemList, "Matches", 2);
        randomSelection.CreateRandomElement(itemList, "Rag", 2);
        randomSelection.CreateRandomElement(itemList, "CigaretteLighter", 1);

        itemList = randomSelection.CreateRandomList("Weird", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "FourLeafClover", 2);
        randomSelection.CreateRandomElement(itemList, "VoodooDoll", 1);
        randomSelection.CreateRandomElement(itemList, "CubeOfLampey", 1);

        itemList = randomSelection.CreateRandomList("Tech", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "HackingTool", 3);
        randomSelection.CreateRandomElement(itemList, "Laptop", 1);
        randomSelection.CreateRandomElement(itemList, "RemoteControl", 1);

        itemList = randomSelection.CreateRandomList("Science", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Shrinker", 1);
        randomSelection.CreateRandomElement(itemList, "Giantizer", 1);
        randomSelection.CreateRandomElement(itemList, "ElectroPill", 2);

        // ################ Item Tiers ################
        itemList = randomSelection.CreateRandomList("ItemTier1", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Food", 4);
        randomSelection.CreateRandomElement(itemList, "Alcohol", 3);
        randomSelection.CreateRandomElement(itemList, "Everyday", 3);

        // Tier 2 mixes group names (Food, Medical, Tool) with plain item names (Knife, Pistol) in
        // one list. Its numbers sum to 2 + 3 + 3 + 1 + 1 = 10.
        itemList = randomSelection.CreateRandomList("ItemTier2", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Food", 2);
        randomSelection.CreateRandomElement(itemList, "Medical", 3);
        randomSelection.CreateRandomElement(itemList, "Tool", 3);
        randomSelection.CreateRandomElement(itemList, "Knife", 1);
        randomSelection.CreateRandomElement(itemList, "Pistol", 1);

        // Tier 3 likewise mixes the Tech and Science groups with Grenade and Shotgun. Its numbers
        // sum to 3 + 2 + 2 + 1 = 8.
        itemList = randomSelection.CreateRandomList("ItemTier3", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Tech", 3);
        randomSelection.CreateRandomElement(itemList, "Science", 2);
        randomSelection.CreateRandomElement(itemList, "Grenade", 2);
        randomSelection.CreateRandomElement(itemList, "Shotgun", 1);

        // ################ Quest Rewards ################
        itemList = randomSelection.CreateRandomList("ShopkeeperSpecialInv", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "ItemTier1", 1);

        itemList = randomSelection.CreateRandomList("DrugDealerSpecialInv", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Drugs", 1);

        // DefaultChallenge lists items directly rather than groups. Its numbers sum to 3 + 2 + 2 +
        // 2 + 1 + 1 = 11.
        itemList = randomSelection.CreateRandomList("DefaultChallenge", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "FirstAidKit", 3);
        randomSelection.CreateRandomElement(itemList, "Lockpick", 2);
        randomSelection.CreateRandomElement(itemList, "Pistol", 2);
        randomSelection.CreateRandomElement(itemList, "Grenade", 2);
        randomSelection.CreateRandomElement(itemList, "HackingTool", 1);
        randomSelection.CreateRandomElement(itemList, "FreeItemVoucher", 1);

        // ################ Random Items Every Level ################
        itemList = randomSelection.CreateRandomList("RandomItemsEveryLevelMelee", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Knife", 3);
        randomSelection.CreateRandomElement(itemList, "BaseballBat", 3);
        randomSelection.CreateRandomElement(itemList, "Crowbar", 2);
        randomSelection.CreateRandomElement(itemList, "Axe", 1);

        itemList = randomSelection.CreateRandomList("RandomItemsEveryLevelGun", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Pistol", 4);
        randomSelection.CreateRandomElement(itemList, "Shotgun", 2);
        randomSelection.CreateRandomElement(itemList, "MachineGun", 1);

        itemList = randomSelection.CreateRandomList("RandomItemsEveryLevelHealing", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "FirstAidKit", 3);
        randomSelection.CreateRandomElement(itemList, "HamSandwich", 2);
        randomSelection.CreateRandomElement(itemList, "Banana", 2);

        itemList = randomSelection.CreateRandomList("RandomItemsEveryLevelTool", "Items", "Item");
        randomSelection.CreateRandomElement(itemList, "Lockpick", 3);
        randomSelection.CreateRandomElement(itemList, "Wrench", 2);
        randomSelection.CreateRandomElement(itemList, "HackingTool", 2);
        randomSelection.CreateRandomElement(itemList, "CardboardBox", 1);

        // ################ Money ################
        itemList = randomSelection.CreateRandomList("MoneyTier0", "Items", "Money");
        randomSelection.CreateRandomElement(itemList, "MoneyAmt0", 1);

        // For tier N from 1 to 4, the entries are MoneyAmtN-1 to MoneyAmtN+1, with the middle
        // amount at 4. Tier 3, for example, has MoneyAmt2, 3 and 4 at 3, 4 and 3, ten in all. Tier
        // 1 differs in that its lowest amount also carries 4.
        itemList = randomSelection.CreateRandomList("MoneyTier1", "Items", "Money");
        randomSelection.CreateRandomElement(itemList, "MoneyAmt0", 4);
        randomSelection.CreateRandomElement(itemList, "MoneyAmt1", 4);
        randomSelection.CreateRandomElement(itemList, "MoneyAmt2", 2);

        itemList = randomSelection.CreateRandomList("MoneyTier2", "Items", "Money");
        randomSelection.CreateRandomElement(itemList, "MoneyAmt1", 3);
        randomSelection.CreateRandomElement(itemList, "MoneyAmt2", 4);
        randomSelection.CreateRandomElement(itemList, "MoneyAmt3", 3);

        itemList = randomSelection.CreateRandomList("MoneyTier3", "Items", "Money");
        randomSelection.CreateRandomElement(itemList, "MoneyAmt2", 3);
        randomSelection.CreateRandomElement(itemList, "MoneyAmt3", 4);
        randomSelection.CreateRandomElement(itemList, "MoneyAmt4", 3);

        itemList = randomSelection.CreateRandomList("MoneyTier4", "Items", "Money");
        randomSelection.CreateRandomElement(itemList, "MoneyAmt3", 3);
        randomSelection.CreateRandomElement(itemList, "MoneyAmt4", 4);
        randomSelection.CreateRandomElement(itemList, "MoneyAmt5", 3);
    }
}
