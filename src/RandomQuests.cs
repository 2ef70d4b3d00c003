/*
 * Registers four quest lists in RandomSelection, each created with a list name and the single
 * category string "Quests". fillQuests locates RandomSelection through the ScriptObject
 * GameObject. It then builds DrugDealerQuests, GangbangerQuests, GangbangerBQuests and
 * ShopkeeperQuests in turn, attaching entries to the list most recently returned by
 * CreateRandomList. All four lists hold the same thirteen quest names, each with 3.
 */
using UnityEngine;

public class RandomQuests
{
    /// <summary>
    /// Throws if no active GameObject named ScriptObject exists, because GameObject.Find returns
    /// null and GetComponent is then called on it. A ScriptObject without RandomSelection leaves
    /// randomSelection null instead, and the first CreateRandomList call throws.
    /// </summary>
    public void fillQuests()
    {
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();

        // There are thirteen names at 3 each, for a total of 39. A new quest name has to be added
        // to each of the four lists if they are to stay identical.
        RandomList list = randomSelection.CreateRandomList("DrugDealerQuests", "Quests");
        // Quest names are passed as plain strings, so a misspelled name is not caught at compile
        // time.
        randomSelection.CreateRandomElement(list, "Deliver", 3);
        randomSelection.CreateRandomElement(list, "Destroy", 3);
        randomSelection.CreateRandomElement(list, "DestroyAndRetrieve", 3);
        randomSelection.CreateRandomElement(list, "Escort", 3);
        randomSelection.CreateRandomElement(list, "GiveStatusEffect", 3);
        randomSelection.CreateRandomElement(list, "Kill", 3);
        randomSelection.CreateRandomElement(list, "KillAndRetrieve", 3);
        randomSelection.CreateRandomElement(list, "PrisonBreak", 3);
        randomSelection.CreateRandomElement(list, "Rescue", 3);
        randomSelection.CreateRandomElement(list, "Retrieve", 3);
        randomSelection.CreateRandomElement(list, "RetrieveDontKill", 3);
        randomSelection.CreateRandomElement(list, "RoughUp", 3);
        randomSelection.CreateRandomElement(list, "UseObject", 3);

        // This list uses the same thirteen names and numbers as DrugDealerQuests, in the same
        // order.
        list = randomSelection.CreateRandomList("GangbangerQuests", "Quests");
        randomSelection.CreateRandomElement(list, "Deliver", 3);
        randomSelection.CreateRandomElement(list, "Destroy", 3);
        randomSelection.CreateRandomElement(list, "DestroyAndRetrieve", 3);
        randomSelection.CreateRandomElement(list, "Escort", 3);
        randomSelection.CreateRandomElement(list, "GiveStatusEffect", 3);
        randomSelection.CreateRandomElement(list, "Kill", 3);
        randomSelection.CreateRandomElement(list, "KillAndRetrieve", 3);
        randomSelection.CreateRandomElement(list, "PrisonBreak", 3);
        randomSelection.CreateRandomElement(list, "Rescue", 3);
        randomSelection.CreateRandomElement(list, "Retrieve", 3);
        randomSelection.CreateRandomElement(list, "RetrieveDontKill", 3);
        randomSelection.CreateRandomElement(list, "RoughUp", 3);
        randomSelection.CreateRandomElement(list, "UseObject", 3);

        // GangbangerBQuests is a separate list from GangbangerQuests even though its entries match
        // exactly.
        list = randomSelection.CreateRandomList("GangbangerBQuests", "Quests");
        randomSelection.CreateRandomElement(list, "Deliver", 3);
        randomSelection.CreateRandomElement(list, "Destroy", 3);
        randomSelection.CreateRandomElement(list, "DestroyAndRetrieve", 3);
        randomSelection.CreateRandomElement(list, "Escort", 3);
        randomSelection.CreateRandomElement(list, "GiveStatusEffect", 3);
        randomSelection.CreateRandomElement(list, "Kill", 3);
        randomSelection.CreateRandomElement(list, "KillAndRetrieve", 3);
        randomSelection.CreateRandomElement(list, "PrisonBreak", 3);
        randomSelection.CreateRandomElement(list, "Rescue", 3);
        randomSelection.CreateRandomElement(list, "Retrieve", 3);
        randomSelection.CreateRandomElement(list, "RetrieveDontKill", 3);
        randomSelection.CreateRandomElement(list, "RoughUp", 3);
        randomSelection.CreateRandomElement(list, "UseObject", 3);

        // ShopkeeperQuests repeats the same thirteen entries, and nothing here varies the numbers
        // between the four lists.
        list = randomSelection.CreateRandomList("ShopkeeperQuests", "Quests");
        randomSelection.CreateRandomElement(list, "Deliver", 3);
        randomSelection.CreateRandomElement(list, "Destroy", 3);
        randomSelection.CreateRandomElement(list, "DestroyAndRetrieve", 3);
        randomSelection.CreateRandomElement(list, "Escort", 3);
        randomSelection.CreateRandomElement(list, "GiveStatusEffect", 3);
        randomSelection.CreateRandomElement(list, "Kill", 3);
        randomSelection.CreateRandomElement(list, "KillAndRetrieve", 3);
        randomSelection.CreateRandomElement(list, "PrisonBreak", 3);
        randomSelection.CreateRandomElement(list, "Rescue", 3);
        randomSelection.CreateRandomElement(list, "Retrieve", 3);
        randomSelection.CreateRandomElement(list, "RetrieveDontKill", 3);
        randomSelection.CreateRandomElement(list, "RoughUp", 3);
        randomSelection.CreateRandomElement(list, "UseObject", 3);
    }
}
