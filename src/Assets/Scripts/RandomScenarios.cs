/*
 * Registers scenario-related weighted lists with the RandomSelection component, all in category
 * "Scenarios". Each CreateRandomList call adds a named list to that component's tables. Each
 * CreateRandomElement call that follows shuffles the given number of copies of a value into the
 * list just created, so the weight is how many times that value appears per full pass of the list.
 * RandomSelect later takes entries from the front of these lists and rebuilds a list from its
 * definitions once it is empty. Because the category is "Scenarios", CreateRandomList registers
 * these lists even in multiplayer when session lists already exist.
 */
using UnityEngine;

public class RandomScenarios
{
    /// <summary>
    /// Calling this a second time against the same tables fails at the first list: CreateRandomList
    /// uses Dictionary.Add, which throws ArgumentException for a name that is already present.
    /// </summary>
    public void fillScenarios()
    {
        // One variable serves every list, so each CreateRandomElement call adds to whichever list
        // was created most recently; keep element calls directly under their own CreateRandomList.
        RandomList RSList1;
        // The component is found by the scene object name "ScriptObject"; if no active object has
        // that name, Find returns null and GetComponent throws.
        RandomSelection RSScript = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();

		// There are eleven values, each with weight 1, so every eleven draws from a freshly filled
		// list contain each value exactly once, in random order.
		RSList1 = RSScript.CreateRandomList("LevelFeelings", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "Riot", 1);
		RSScript.CreateRandomElement (RSList1, "Killer", 1);
		RSScript.CreateRandomElement (RSList1, "HarmAtIntervals", 1);
		RSScript.CreateRandomElement (RSList1, "DropBombs", 1);
		RSScript.CreateRandomElement (RSList1, "FindBombs", 1);
		RSScript.CreateRandomElement (RSList1, "Zombies", 1);
		RSScript.CreateRandomElement (RSList1, "Ooze", 1);
		RSScript.CreateRandomElement (RSList1, "WarZone", 1);
		RSScript.CreateRandomElement (RSList1, "Bounty", 1);
		RSScript.CreateRandomElement (RSList1, "Lockdown", 1);
		RSScript.CreateRandomElement (RSList1, "StatusEffectChange", 1);

		// With a single value, every draw returns "Open"; the weight of 8 only sets how many draws
		// happen before the list is rebuilt.
		RSList1 = RSScript.CreateRandomList("StoreClosed", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "Open", 8);

		// Three weights of 5 make a 15-entry bag in which each value comes up exactly 5 times per
		// 15 draws, rather than with independent one-in-three odds.
		RSList1 = RSScript.CreateRandomList("AlleyAgents", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "Gangbangers", 5);
        RSScript.CreateRandomElement(RSList1, "Junkies", 5);
        RSScript.CreateRandomElement(RSList1, "No", 5);

		// Weights 2 and 18 make a 20-entry bag, so each full pass gives exactly 2 "Yes" and 18
		// "No", a 10% share.
		RSList1 = RSScript.CreateRandomList("FumigatingHideout", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "Yes", 2);
		RSScript.CreateRandomElement (RSList1, "No", 18);

		// The weights 5, 5, 5 and 1 total 16 entries, so "Scenario4" comes up once in every 16
		// draws and each other value comes up 5 times.
		RSList1 = RSScript.CreateRandomList("DrugDenAgents", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "Scenario1", 5);
		RSScript.CreateRandomElement (RSList1, "Scenario2", 5);
		RSScript.CreateRandomElement (RSList1, "Scenario3", 5);
		RSScript.CreateRandomElement (RSList1, "Scenario4", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficulty", "Scenarios", string.Empty);
		// RandomSelect tries each drawn value as a list name, so these values come back unchanged
		// only while no list is registered under the same name.
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 5);

		// This list has a single value of weight 5, so every draw is "Scenario1" and the list is
		// rebuilt after five draws.
		RSList1 = RSScript.CreateRandomList("ScenarioGeneral", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "Scenario1", 5);

		// Each level has a weighted list plus four Quest_ lists. Here the weights 10 and 5 make 15
		// entries, so "ScenarioDifficulty1" fills two thirds of each pass.
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 10);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);

		// Each Quest_ list holds one value of weight 1, so it returns that value on every draw;
		// the draw empties the list and it is rebuilt at once from its single definition entry.
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel1Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel1Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel1Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel1Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		// This level uses the same 10/5 split as level 1, but only its first quest list gives
		// "ScenarioDifficulty1".
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 10);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel2Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel2Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel2Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel2Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		// Level 3 reverses the weights to 5 and 10, so "ScenarioDifficulty2" makes up 10 of every
		// 15 draws.
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 10);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel3Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel3Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel3Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel3Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		// Level 4 returns to the 10/5 split, and its third and fourth quest lists give
		// "ScenarioDifficulty3".
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 10);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel4Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel4Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel4Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel4Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		// Level 5 adds a third value, and three weights of 5 give each value 5 of every 15 draws.
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel5", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);
		RSScript.CreateRandomElement(RSList1, "ScenarioDifficulty3", 5);


		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel5Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel5Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel5Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel5Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		// Level 6 has the same three equal weights as level 5, and all four of its quest lists
		// give "ScenarioDifficulty3".
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel6", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 5);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel6Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel6Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel6Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel6Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		// Level 7 keeps the equal thirds, and its third and fourth quest lists move up to
		// "ScenarioDifficulty4".
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel7", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 5);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel7Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel7Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel7Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel7Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 1);

		// Level 8 has four values of weight 5, a 20-entry bag in which each value takes a quarter
		// of the draws.
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel8", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 5);
		RSScript.CreateRandomElement(RSList1, "ScenarioDifficulty4", 5);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel8Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel8Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel8Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel8Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 1);

		// Level 9 has the same four equal weights, and its third and fourth quest lists give
		// "ScenarioDifficulty5".
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel9", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 5);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel9Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel9Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel9Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty5", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel9Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty5", 1);

		// The weights 3 + 5 + 5 + 5 + 5 total 23 entries, so "ScenarioDifficulty1" comes up 3
		// times in 23 draws and each other value 5 times.
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel10", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty1", 3);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty2", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty3", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 5);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty5", 5);

		// At this level the quest lists start at "ScenarioDifficulty4", and the other three give
		// "ScenarioDifficulty5".
		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel10Quest_1", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty4", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel10Quest_2", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty5", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel10Quest_3", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty5", 1);

		RSList1 = RSScript.CreateRandomList("ScenarioDifficultyLevel10Quest_4", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "ScenarioDifficulty5", 1);

		// Weights 3 and 6 make a 9-entry bag, so "Hideout" comes up in a third of the draws.
		RSList1 = RSScript.CreateRandomList("Level3ChunkHuge", "Scenarios", string.Empty);
		RSScript.CreateRandomElement (RSList1, "Hideout", 3);
		RSScript.CreateRandomElement (RSList1, "NotHideout", 6);
    }
}
