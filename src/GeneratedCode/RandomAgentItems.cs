/*
 * Creates one random list per agent name through the RandomSelection component on the scene object
 * named "ScriptObject", each under the "Agents" category, and gives each list named entries with
 * integer amounts. A caller creates a RandomAgentItems and calls fillAgentItems once that object
 * exists in the scene. Each list is created, then filled through one reused local before the next
 * name replaces it. Names ending in 1 mostly use fixed amounts. Names ending in 2 and 3 mostly
 * derive theirs from emptyStandard2 and emptyStandard3, often splitting 10 between an "Empty"
 * entry and one item entry.
 */
using UnityEngine;

/// <summary>
/// The class has no fields, so any number of instances can be made and they behave the same; all of
/// its effect goes through the RandomSelection component that fillAgentItems looks up.
/// </summary>
public class RandomAgentItems
{
    /// <summary>
    /// Does no setup, so constructing the object touches neither the scene nor RandomSelection;
    /// nothing is looked up until fillAgentItems runs.
    /// </summary>
    public RandomAgentItems()
    {
        
    }

    /// <summary>
    /// Needs an active GameObject named "ScriptObject" carrying a RandomSelection component.
    /// GameObject.Find returns null when no active object has that name, and calling GetComponent
    /// on that null reference throws before any list is made. Lists are created in the order
    /// written, from Actor through Zombie, and each list's entries are added straight after its
    /// creation.
    /// </summary>
    public void fillAgentItems()
    {
        // Holds only the most recent list. Every CreateRandomElement call targets whatever this
        // points to, so an entry moved below the next CreateRandomList line would land in the
        // following agent's list instead.
        RandomList newRandomList;
        // The lookup runs once per call of fillAgentItems and the result is reused for every list
        // below, so GameObject.Find searches the scene once rather than once per agent.
        RandomSelection randomObject = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();

        #region Citizenry Generators
        // Actor1 takes four item entries at a fixed 3 each, 12 in all, with no "Empty" entry, so
        // its amounts stay the same whatever emptyStandard2 and emptyStandard3 hold.
        newRandomList = randomObject.CreateRandomList("Actor1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);
        randomObject.CreateRandomElement(newRandomList, "Sex", 3);
        randomObject.CreateRandomElement(newRandomList, "Everyday", 3);

        // The two amounts are tied. With emptyStandard2 at 4, "Empty" gets 4 and "Drugs" gets 10 -
        // 4 = 6, so the pair sums to 10. Keep emptyStandard2 between 0 and 10 so that the second
        // amount does not go negative; at 12 it would be -2.
        newRandomList = randomObject.CreateRandomList("Actor2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 10 - randomObject.emptyStandard2);

        // Same split as the tier-2 list above, but driven by emptyStandard3, so the two tiers can
        // be tuned apart. With emptyStandard3 at 7, "Empty" gets 7 and "Sex" gets 3.
        newRandomList = randomObject.CreateRandomList("Actor3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Sex", 10 - randomObject.emptyStandard3);

        // Every Alien list holds a single "Empty" entry and no item entry. Tier 1 uses a fixed 3,
        // while tiers 2 and 3 pass emptyStandard2 and emptyStandard3 straight through, with no
        // second entry to take the remainder of 10.
        newRandomList = randomObject.CreateRandomList("Alien1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Alien2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Alien3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Four item entries at 3 each, like Actor1 but with "Alcohol" in place of "Everyday", so
        // again no component value affects it.
        newRandomList = randomObject.CreateRandomList("Artist1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);
        randomObject.CreateRandomElement(newRandomList, "Sex", 3);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);

        // Follows the Empty/item split; raising emptyStandard2 by one moves one unit from
        // "Alcohol" to "Empty" and leaves the sum at 10.
        newRandomList = randomObject.CreateRandomList("Artist2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Artist3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard3);

        // The Assassin lists mirror the Alien lists exactly: a fixed 3 for tier 1 and the raw
        // component values for tiers 2 and 3, each as a lone "Empty" entry.
        newRandomList = randomObject.CreateRandomList("Assassin1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Assassin2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Assassin3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // The fixed amounts of 6 and 3 sum to 9, not 10, so this tier-1 list does not follow the
        // total of 10 kept by the derived tiers.
        newRandomList = randomObject.CreateRandomList("Athlete1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 6);
        randomObject.CreateRandomElement(newRandomList, "Steroids", 3);

        newRandomList = randomObject.CreateRandomList("Athlete2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        // The share left after "Empty" is halved between two items with integer division. With
        // emptyStandard2 at 4, each gets (10 - 4) / 2 = 3 and the three entries sum to 10. With
        // emptyStandard2 at 5, each gets 5 / 2 = 2 and the sum is 9, because the remainder is
        // dropped. Both items get the same amount either way.
        randomObject.CreateRandomElement(newRandomList, "Drugs", (10 - randomObject.emptyStandard2) / 2);
        randomObject.CreateRandomElement(newRandomList, "Food", (10 - randomObject.emptyStandard2) / 2);

        // Athlete3 goes back to a single item, "Food", that takes the whole 10 - emptyStandard3,
        // unlike the halved tier 2 above.
        newRandomList = randomObject.CreateRandomList("Athlete3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard3);

        // One "Alcohol" entry at 3 and no "Empty" entry, so this list holds a single named entry
        // and reads no component value.
        newRandomList = randomObject.CreateRandomList("Bartender1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);

        newRandomList = randomObject.CreateRandomList("Bartender2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 10 - randomObject.emptyStandard2);

        // Bartender3 gives its remainder to "Drugs" rather than "Alcohol"; with emptyStandard3 at
        // 6, "Drugs" gets 4.
        newRandomList = randomObject.CreateRandomList("Bartender3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 10 - randomObject.emptyStandard3);

        // Two item entries at a fixed 3 each, 6 in all, with no "Empty" entry.
        newRandomList = randomObject.CreateRandomList("Bouncer1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);

        // Bouncer2 and Bouncer3 repeat the amounts of Bartender2 and Artist3: one "Empty" entry
        // plus "Alcohol" or "Food" taking the rest of 10.
        newRandomList = randomObject.CreateRandomList("Bouncer2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Bouncer3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard3);

        newRandomList = randomObject.CreateRandomList("Businessman1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);

        // Businessman2 has no "Empty" entry, and "Food" takes emptyStandard2 itself. Raising
        // emptyStandard2 therefore raises "Food" instead of lowering it as in the split lists: at
        // 4, "Food" gets 4 here, where Actor2's "Drugs" would get 6.
        newRandomList = randomObject.CreateRandomList("Businessman2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Food", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Businessman3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard3);

        // The ButlerBot lists hold only "Empty" in every tier, with tier 1 fixed at 3, so no
        // change to the component values adds an item entry to them.
        newRandomList = randomObject.CreateRandomList("ButlerBot1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("ButlerBot2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("ButlerBot3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Cannibal1 and Caveman1 both take a single "Rock" entry at 3. Their later tiers differ,
        // because only Caveman2 adds "Food".
        newRandomList = randomObject.CreateRandomList("Cannibal1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Rock", 3);

        newRandomList = randomObject.CreateRandomList("Cannibal2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Cannibal3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        newRandomList = randomObject.CreateRandomList("Caveman1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Rock", 3);

        // Caveman2 gives "Food" the rest of 10 after "Empty", while Caveman3 below keeps only the
        // "Empty" entry.
        newRandomList = randomObject.CreateRandomList("Caveman2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Caveman3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Three item entries at 3 each, 9 in all, and no "Empty" entry.
        newRandomList = randomObject.CreateRandomList("Celebrity1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);
        randomObject.CreateRandomElement(newRandomList, "Sex", 3);

        newRandomList = randomObject.CreateRandomList("Celebrity2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Celebrity3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Sex", 10 - randomObject.emptyStandard3);

        // A fixed 10 instead of the 3 that most single-entry tier-1 lists use; Cop21,
        // Firefighter1, Janitor1, Mortician1, Shopkeeper1 and Slavemaster1 also take a lone
        // "Empty" at 10.
        newRandomList = randomObject.CreateRandomList("Cop1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 10);

        newRandomList = randomObject.CreateRandomList("Cop2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Cop3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard3);

        // The Cop2x lists copy Cop1 through Cop3 amount for amount, but they are separate lists,
        // so a change to one set has to be repeated in the other for them to stay equal.
        newRandomList = randomObject.CreateRandomList("Cop21", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 10);

        newRandomList = randomObject.CreateRandomList("Cop22", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Cop23", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard3);

        // CopBot lists follow the "Empty"-only pattern of ButlerBot, fixed 3 in tier 1 and raw
        // component values after it.
        newRandomList = randomObject.CreateRandomList("CopBot1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("CopBot2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("CopBot3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // The amounts 3, 3 and 1 sum to 7. The 1 on "Everyday" is the lowest fixed amount in this
        // method, and UpperCruster1 repeats this exact set.
        newRandomList = randomObject.CreateRandomList("Cultist1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);
        randomObject.CreateRandomElement(newRandomList, "Everyday", 1);

        // "Tool" takes the rest of 10 after "Empty"; UpperCruster2 and Worker2 have the same pair.
        newRandomList = randomObject.CreateRandomList("Cultist2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Tool", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Cultist3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Like Athlete1, 6 for "Empty" and 3 for one item, 9 in all.
        newRandomList = randomObject.CreateRandomList("Doctor1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 6);
        randomObject.CreateRandomElement(newRandomList, "Medical", 3);

        newRandomList = randomObject.CreateRandomList("Doctor2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        // Same halving as Athlete2: "Medical" and "Science" each get (10 - emptyStandard2) / 2, so
        // an odd remainder loses one unit.
        randomObject.CreateRandomElement(newRandomList, "Medical", (10 - randomObject.emptyStandard2) / 2);
        randomObject.CreateRandomElement(newRandomList, "Science", (10 - randomObject.emptyStandard2) / 2);

        newRandomList = randomObject.CreateRandomList("Doctor3", "Agents", string.Empty);
        // Halving on emptyStandard3. At 6, "Science" and "Tech" get (10 - 6) / 2 = 2 each and the
        // entries sum to 10; at 7, each gets 3 / 2 = 1 and the three entries sum to 9.
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Science", (10 - randomObject.emptyStandard3) / 2);
        randomObject.CreateRandomElement(newRandomList, "Tech", (10 - randomObject.emptyStandard3) / 2);

        newRandomList = randomObject.CreateRandomList("DrugDealer1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);

        // Identical to DrugDealer1, a single "Drugs" entry at 3. It reads no component value, so
        // emptyStandard2 does not affect it.
        newRandomList = randomObject.CreateRandomList("DrugDealer2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);

        // DrugDealer3 returns to the split, with "Drugs" taking 10 - emptyStandard3.
        newRandomList = randomObject.CreateRandomList("DrugDealer3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 10 - randomObject.emptyStandard3);

        // "Everyday" is passed only in lists whose names end in 1, here at 3 next to "Food".
        newRandomList = randomObject.CreateRandomList("Farmer1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);
        randomObject.CreateRandomElement(newRandomList, "Everyday", 3);

        newRandomList = randomObject.CreateRandomList("Farmer2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard2);

        // Farmer3 gives its remainder to "Tool", while Farmer2 gives it to "Food".
        newRandomList = randomObject.CreateRandomList("Farmer3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Tool", 10 - randomObject.emptyStandard3);

        // Same lone "Empty" at a fixed 10 as Cop1.
        newRandomList = randomObject.CreateRandomList("Firefighter1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 10);

        newRandomList = randomObject.CreateRandomList("Firefighter2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        // With emptyStandard2 at 8, "FireproofSuit" gets 2; at 10 it gets 0.
        randomObject.CreateRandomElement(newRandomList, "FireproofSuit", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Firefighter3", "Agents", string.Empty);
        // "Medical" takes 10 - emptyStandard3 here, as in Soldier3 and Worker3.
        randomObject.CreateRandomElement(newRandomList, "Empty",randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Medical", 10 - randomObject.emptyStandard3);

        // Gangbanger1, GangbangerB1 and Mafia1 share this pair of "Alcohol" and "Drugs" at 3 each,
        // and their tier-2 and tier-3 lists match as well. They are still three separate lists per
        // tier.
        newRandomList = randomObject.CreateRandomList("Gangbanger1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);

        newRandomList = randomObject.CreateRandomList("Gangbanger2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Gangbanger3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        // With emptyStandard3 at 3, "Alcohol" and "Drugs" each get 7 / 2 = 3, and the three
        // entries sum to 9 because integer division drops the odd unit.
        randomObject.CreateRandomElement(newRandomList, "Alcohol", (10 - randomObject.emptyStandard3) / 2);
        randomObject.CreateRandomElement(newRandomList, "Drugs", (10 - randomObject.emptyStandard3) / 2);

        // A copy of Gangbanger1 through Gangbanger3 under other names, so edits made to one set do
        // not reach the other.
        newRandomList = randomObject.CreateRandomList("GangbangerB1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);

        newRandomList = randomObject.CreateRandomList("GangbangerB2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("GangbangerB3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", (10 - randomObject.emptyStandard3) / 2);
        randomObject.CreateRandomElement(newRandomList, "Drugs", (10 - randomObject.emptyStandard3) / 2);

        // Ghost1 is the only name ending in 1 that reads emptyStandard2. It therefore carries the
        // same lone "Empty" amount as Ghost2, and both follow any change to that value.
        newRandomList = randomObject.CreateRandomList("Ghost1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Ghost2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Ghost3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // "Banana" at 3 beside "Empty" at 6, the same 6 and 3 split as Athlete1 and Doctor1.
        newRandomList = randomObject.CreateRandomList("Gorilla1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 6);
        randomObject.CreateRandomElement(newRandomList, "Banana", 3);

        newRandomList = randomObject.CreateRandomList("Gorilla2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Gorilla3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Guard1 holds "Food" only, Guard2 only "Empty", and Guard3 gives its remainder to "Tool".
        newRandomList = randomObject.CreateRandomList("Guard1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);

        newRandomList = randomObject.CreateRandomList("Guard2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Guard3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Tool", 10 - randomObject.emptyStandard3);

        // Hacker1 starts on "Tech". Tier 2 moves the remainder to "Science" and tier 3 to "Tool".
        newRandomList = randomObject.CreateRandomList("Hacker1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Tech", 3);

        newRandomList = randomObject.CreateRandomList("Hacker2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Science", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Hacker3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Tool", 10 - randomObject.emptyStandard3);

        // Same 3, 3, 1 shape as Cultist1, 7 in all, with "Alcohol" in place of "Food".
        newRandomList = randomObject.CreateRandomList("Hobo1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);
        randomObject.CreateRandomElement(newRandomList, "Everyday", 1);

        newRandomList = randomObject.CreateRandomList("Hobo2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Hobo3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // A lone "Empty" at 10, as in Cop1; Janitor2 and Janitor3 then split 10 with "Alcohol" and
        // "Tool".
        newRandomList = randomObject.CreateRandomList("Janitor1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 10);

        newRandomList = randomObject.CreateRandomList("Janitor2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Janitor3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Tool", 10 - randomObject.emptyStandard3);

        // Judge and Lawyer match in tiers 1 and 2, with "Empty" at 3 and then "Empty" plus a
        // "Food" remainder. They differ in tier 3, where only Lawyer adds "Drugs".
        newRandomList = randomObject.CreateRandomList("Judge1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Judge2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Judge3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        newRandomList = randomObject.CreateRandomList("Lawyer1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Lawyer2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Food", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Lawyer3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 10 - randomObject.emptyStandard3);

        // "Weird" is the item in all three Magician tiers, and only the first is fixed, at 3.
        newRandomList = randomObject.CreateRandomList("Magician1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Weird", 3);

        newRandomList = randomObject.CreateRandomList("Magician2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Weird", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Magician3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Weird", 10 - randomObject.emptyStandard3);

        // A lone fixed "Empty" at 10. Tiers 2 and 3 then give the remainder of 10 to "Medical" and
        // "Weird".
        newRandomList = randomObject.CreateRandomList("Mortician1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 10);

        newRandomList = randomObject.CreateRandomList("Mortician2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Medical", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Mortician3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Weird", 10 - randomObject.emptyStandard3);

        // Three fixed entries at 3, the Actor1 set without "Sex"; Musician3 keeps only "Empty".
        newRandomList = randomObject.CreateRandomList("Musician1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);
        randomObject.CreateRandomElement(newRandomList, "Everyday", 3);

        newRandomList = randomObject.CreateRandomList("Musician2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Musician3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Three fixed 3s, one of them on "Empty", so the item entries together get 6 of the 9.
        newRandomList = randomObject.CreateRandomList("OfficeDrone1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);

        newRandomList = randomObject.CreateRandomList("OfficeDrone2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Tech", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("OfficeDrone3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // The Pastor lists hold only "Empty", tier 1 at a fixed 3, so the component values change
        // only their single amount.
        newRandomList = randomObject.CreateRandomList("Pastor1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Pastor2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Pastor3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // The Pimp lists change items at each tier: "Knife" at 3, then "CodPiece" and "Sex" at 3
        // each, then "Empty" split with "Sex".
        newRandomList = randomObject.CreateRandomList("Pimp1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Knife", 3);

        // Pimp2 uses fixed amounts and no "Empty" entry, so unlike most tier-2 lists it ignores
        // emptyStandard2.
        newRandomList = randomObject.CreateRandomList("Pimp2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "CodPiece", 3);
        randomObject.CreateRandomElement(newRandomList, "Sex", 3);

        newRandomList = randomObject.CreateRandomList("Pimp3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Sex", 10 - randomObject.emptyStandard3);

        // Politician2 and Politician3 match Actor2 and Actor3, with "Drugs" and "Sex" taking the
        // remainders.
        newRandomList = randomObject.CreateRandomList("Politician1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Politician2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Politician3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Sex", 10 - randomObject.emptyStandard3);

        // The Prostitute tiers use "Sex", then "Knife", then "Drugs" as their item.
        newRandomList = randomObject.CreateRandomList("Prostitute1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Sex", 3);

        newRandomList = randomObject.CreateRandomList("Prostitute2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Knife", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Prostitute3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 10 - randomObject.emptyStandard3);

        // The Reporter lists hold only "Empty", so no tier gains an item entry from the component
        // values.
        newRandomList = randomObject.CreateRandomList("Reporter1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Reporter2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Reporter3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // All three ResistanceLeader tiers read emptyStandard3, so they carry the same lone
        // "Empty" amount and emptyStandard2 has no effect on any of them.
        newRandomList = randomObject.CreateRandomList("ResistanceLeader1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        newRandomList = randomObject.CreateRandomList("ResistanceLeader2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        newRandomList = randomObject.CreateRandomList("ResistanceLeader3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // The Robot lists use a different item in each tier and have no "Empty" entry. Robot2 and
        // Robot3 take emptyStandard2 and emptyStandard3 as the item amount itself, so raising
        // either raises the item, as in Businessman2.
        newRandomList = randomObject.CreateRandomList("Robot1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "RocketLauncher", 3);

        newRandomList = randomObject.CreateRandomList("Robot2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "TimeBomb", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Robot3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Giantizer", randomObject.emptyStandard3);

        // "Science" alone at a fixed 3.
        newRandomList = randomObject.CreateRandomList("Scientist1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Science", 3);

        newRandomList = randomObject.CreateRandomList("Scientist2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        // Halving again: with emptyStandard2 at 2, "Science" and "Tech" get 4 each, for 10 in all.
        randomObject.CreateRandomElement(newRandomList, "Science", (10 - randomObject.emptyStandard2) / 2);
        randomObject.CreateRandomElement(newRandomList, "Tech", (10 - randomObject.emptyStandard2) / 2);

        newRandomList = randomObject.CreateRandomList("Scientist3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Tech", 10 - randomObject.emptyStandard3);

        // A lone "Empty" at 10 like Cop1; Shopkeeper2 and Shopkeeper3 also hold only "Empty".
        newRandomList = randomObject.CreateRandomList("Shopkeeper1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 10);

        newRandomList = randomObject.CreateRandomList("Shopkeeper2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Shopkeeper3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Three item entries at 3 each and no "Empty" entry. "Lockpick" is shared with Thief1.
        newRandomList = randomObject.CreateRandomList("Slave1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Rock", 3);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);
        randomObject.CreateRandomElement(newRandomList, "Lockpick", 3);

        newRandomList = randomObject.CreateRandomList("Slave2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Slave3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Same lone "Empty" at 10 as Cop1, followed by lone raw-value "Empty" entries in tiers 2
        // and 3.
        newRandomList = randomObject.CreateRandomList("Slavemaster1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 10);

        newRandomList = randomObject.CreateRandomList("Slavemaster2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Slavemaster3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // "Grenade" appears in tiers 1 and 2, while tier 3 switches to "Medical"; with
        // emptyStandard2 at 7, "Grenade" gets 3.
        newRandomList = randomObject.CreateRandomList("Soldier1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);
        randomObject.CreateRandomElement(newRandomList, "Grenade", 3);

        newRandomList = randomObject.CreateRandomList("Soldier2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Grenade", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Soldier3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Medical", 10 - randomObject.emptyStandard3);

        // "Lockpick" at 3 beside "Empty" at 3. Tier 2 holds only "Empty", and tier 3 gives its
        // remainder to "SafeCrackingTool".
        newRandomList = randomObject.CreateRandomList("Thief1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);
        randomObject.CreateRandomElement(newRandomList, "Lockpick", 3);

        newRandomList = randomObject.CreateRandomList("Thief2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Thief3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "SafeCrackingTool", 10 - randomObject.emptyStandard3);

        // A third copy of the Gangbanger amounts; changing one of the three sets changes neither
        // of the others.
        newRandomList = randomObject.CreateRandomList("Mafia1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Alcohol", 3);
        randomObject.CreateRandomElement(newRandomList, "Drugs", 3);

        newRandomList = randomObject.CreateRandomList("Mafia2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Mafia3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        // With emptyStandard3 at 4, "Alcohol" and "Drugs" get 3 each and the entries sum to 10.
        randomObject.CreateRandomElement(newRandomList, "Alcohol", (10 - randomObject.emptyStandard3) / 2);
        randomObject.CreateRandomElement(newRandomList, "Drugs", (10 - randomObject.emptyStandard3) / 2);

        // The Mayor lists hold only "Empty", tier 1 at a fixed 3.
        newRandomList = randomObject.CreateRandomList("Mayor1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Mayor2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Mayor3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // An exact copy of Cultist1's amounts; UpperCruster2 and UpperCruster3 likewise copy
        // Cultist2 and Cultist3.
        newRandomList = randomObject.CreateRandomList("UpperCruster1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);
        randomObject.CreateRandomElement(newRandomList, "Food", 3);
        randomObject.CreateRandomElement(newRandomList, "Everyday", 1);

        newRandomList = randomObject.CreateRandomList("UpperCruster2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Tool", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("UpperCruster3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Only Vampire2 holds an item, "Weird", which takes the rest of 10.
        newRandomList = randomObject.CreateRandomList("Vampire1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Vampire2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Weird", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Vampire3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Werewolf and WerewolfB carry identical "Empty"-only lists across all three tiers.
        newRandomList = randomObject.CreateRandomList("Werewolf1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Werewolf2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Werewolf3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);


        newRandomList = randomObject.CreateRandomList("WerewolfB1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("WerewolfB2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("WerewolfB3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);

        // Worker1 is the only list that pairs a fixed "Empty" of 10 with an item, here "Wrench" at
        // 3, so its entries sum to 13 rather than the 10 of the split tiers.
        newRandomList = randomObject.CreateRandomList("Worker1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 10);
        randomObject.CreateRandomElement(newRandomList, "Wrench", 3);

        // Worker2 shares its "Tool" remainder with Cultist2 and UpperCruster2.
        newRandomList = randomObject.CreateRandomList("Worker2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);
        randomObject.CreateRandomElement(newRandomList, "Tool", 10 - randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Worker3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        randomObject.CreateRandomElement(newRandomList, "Medical", 10 - randomObject.emptyStandard3);

        // These are the last lists created. The Zombie tiers hold only "Empty", and once these
        // calls finish, every list in the region has been created and filled.
        newRandomList = randomObject.CreateRandomList("Zombie1", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", 3);

        newRandomList = randomObject.CreateRandomList("Zombie2", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard2);

        newRandomList = randomObject.CreateRandomList("Zombie3", "Agents", string.Empty);
        randomObject.CreateRandomElement(newRandomList, "Empty", randomObject.emptyStandard3);
        #endregion
    }
}
