/*
 * Holds the game's weighted random lists and draws from them as shuffled bags. CreateRandomList
 * registers a named list in the live table and a matching list in the static table.
 * CreateRandomElement shuffles weighted copies of a value into the live list, keeps one definition
 * entry for refilling it, and appends a single entry to the static list. RandomSelect pops the
 * front of a live list, rebuilds the list from its definitions when it empties, and follows the
 * drawn value into a list of that name if one exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// elementList is the bag, drawn from the front, with one entry per unit of weight in random order;
/// elementListDefinition holds one entry per added value with its weight and is used to rebuild the
/// bag.
/// </summary>
[Serializable]
public class RandomList
{
	public string rName;
	public string rCategory;
	public string rObjectType;
	public List<RandomElement> elementList = new List<RandomElement>();
	public List<RandomElement> elementListDefinition = new List<RandomElement>();
} 

[Serializable]
public class RandomElement
{
	public string rName;
	public int rChance;
} 

public class RandomSelection : MonoBehaviour {
    public GameController gc;
	/// <summary>
	/// Entries in the live table are used up as they are drawn; the static table gets one entry per
	/// added value, with no repetition for weight.
	/// </summary>
	public Dictionary<string, RandomList> randomListTable = new Dictionary<string, RandomList>();
	public Dictionary<string, RandomList> randomListTableStatic = new Dictionary<string, RandomList>();
	public bool setupRandomness;

	//item randomness
	public int tier1Standard;
	public int tier2Standard;
	public int tier3Standard;
	public int emptyStandard2;
	public int emptyStandard3;
	public bool loadedRandomnessEarly;
	public bool loadedRandomness;
	public bool dontAddToStatic;

	void Awake()
	{
		this.gc = GameObject.Find ("GameController").GetComponent<GameController> ();
		tier1Standard = 10;
		tier2Standard = 7;
		tier3Standard = 3;
		emptyStandard2 = 5;
		emptyStandard3 = 8;
	}

	//load the floor/wall, scenario and wall lists early
	public void LoadRandomnessEarly()
	{
		this.loadedRandomnessEarly = true;
		RandomFloorsWalls RandomFloorsWallsSA = new RandomFloorsWalls();
		RandomScenarios RandomScenariosSA = new RandomScenarios();
		RandomWalls RandomWallsSA = new RandomWalls();

		RandomFloorsWallsSA.fillFloorsWalls ();
		RandomScenariosSA.fillScenarios ();
		RandomWallsSA.fillWalls ();

		this.fillObjects ();
	}

	//load all other randomness
	public void LoadRandomness()
	{
		this.loadedRandomness = true;
		// In single player with saved lists, the session tables replace whatever is present,
		// including lists added by LoadRandomnessEarly, and no fill step runs.
		if (this.gc.sessionData.gotData == true && this.gc.multiplayerMode == false && this.gc.sessionData.randomListTable.Count > 0) //if we have existing random lists and not in multiplayer then use them
		{
			this.randomListTable = this.gc.sessionData.randomListTable;
			this.randomListTableStatic = this.gc.sessionData.randomListTableStatic;
		}
		else if (this.setupRandomness == false) //start populating lists
		{
			//in multiplayer with existing random lists, reuse them so no one gets an advantage
			if (this.gc.sessionData.gotData == true && this.gc.multiplayerMode == true && this.gc.sessionData.randomListTable.Count > 0)
			{
				this.randomListTable = this.gc.sessionData.randomListTable;
				this.randomListTableStatic = this.gc.sessionData.randomListTableStatic;
				// With this set, CreateRandomElement skips the static table, and CreateRandomList
				// registers only floor/wall, scenario, wall and basic lists, so the session's
				// other lists are kept.
				this.dontAddToStatic = true;
			}
			
			RandomItems RandomItemsSA = new RandomItems();
			RandomObjectItems RandomObjectItemsSA = new RandomObjectItems();
			RandomAgentItems RandomAgentItemsSA = new RandomAgentItems();
			RandomAgentWeapons RandomAgentWeaponsSA = new RandomAgentWeapons();
			RandomAgents RandomAgentsSA = new RandomAgents();
			RandomObjects RandomObjectsSA = new RandomObjects();
			RandomQuests RandomQuestsSA = new RandomQuests();
			RandomSkinHair RandomSkinHairSA = new RandomSkinHair();
			RandomLights RandomLightsSA = new RandomLights();
			RandomOther RandomOtherSA = new RandomOther();

			RandomItemsSA.fillItems ();
			RandomObjectItemsSA.fillObjectItems ();
			RandomAgentItemsSA.fillAgentItems ();
			RandomAgentWeaponsSA.fillAgentWeapons ();
			RandomAgentsSA.fillAgents ();
			RandomObjectsSA.fillObjects ();
			RandomQuestsSA.fillQuests ();
			RandomSkinHairSA.fillSkinHair ();
			RandomLightsSA.fillLights ();
			RandomOtherSA.fillOther ();
			
			// Setting this after filling means a later call does not add the same names a second
			// time.
			this.setupRandomness = true;
		}

	}
	
	void Start () 
	{
	}

	public string RandomSelect(string rName, string rCategory)
	{
		string rOutput = string.Empty;
		string rOutput2 = string.Empty;
		RandomList rList = new RandomList();

		// An unknown top-level name throws KeyNotFoundException to the caller; only the nested
		// lookup below is caught.
		rList = this.randomListTable[rName];

		//outside item selection, item groups that aren't single items are returned as they are
		if ((rCategory != "Items") && (rList.rCategory == "Items") && (rList.rObjectType != "Item"))
		{
			rOutput = rName;
		}
		else
		{
			// Inserting at random positions already shuffled the list, so index 0 is the random
			// pick. For example, weights A 1 and B 2 make a 3-entry bag; three draws give A once
			// and B twice, and then the list is rebuilt.
			rOutput = rList.elementList[0].rName;
			rOutput2 = rList.elementList[0].rName;
			rList.elementList.RemoveAt(0);
			
			//repopulate randomness list from its definition once it runs out
			if (rList.elementList.Count == 0)
			{
				foreach (RandomElement RE in rList.elementListDefinition)
				{
					for (int i2 = 0; i2 < RE.rChance; i2++)   
					{
						rList.elementList.Insert(UnityEngine.Random.Range(0, rList.elementList.Count + 1), RE);
					}
				}
			}
			
			try
			{
				// The drawn value is tried as a list name. If no list has that name, the indexer
				// throws, the catch leaves rOutput as the drawn value, and the chain stops there.
				rOutput = RandomSelect (rOutput2, rCategory);	
			}
			catch{}
		}

		// When the drawn value is empty, the method returns the list's own name.
		if (rOutput2 == string.Empty)
		{
			rOutput = rName;
		}
		
		return rOutput;
	}

	public RandomList CreateRandomList (string rName, string rCategory, string rObjectType = "")
	{
		RandomList myRandomList = new RandomList();
		RandomList myRandomListStatic = new RandomList();

		//in multiplayer with existing session lists, only floor/wall, scenario, wall and basic lists are recreated
		if (this.gc.multiplayerMode == false || this.gc.sessionData.gotData == false || gc.sessionData.randomListTable.Count == 0 || rCategory == "RandomFloorWall" || rCategory == "Scenarios" || rCategory == "Walls" || rCategory == "Basic")
		{
			this.randomListTable.Add(rName, myRandomList);
			// The static table may already hold this name when it was taken from session data, so
			// the name is added only once.
			if (this.randomListTableStatic.ContainsKey(rName) == false)
			{
				this.randomListTableStatic.Add(rName, myRandomListStatic);
			}
		}

		
		myRandomList.rName = rName;
		myRandomList.rCategory = rCategory;
		myRandomList.rObjectType = rObjectType;
		
		myRandomListStatic.rName = rName;
		myRandomListStatic.rCategory = rCategory;
		myRandomListStatic.rObjectType = rObjectType;

		return myRandomList;
	}

	public RandomElement CreateRandomElement (RandomList rList, string rName, int rChance)
	{
		RandomElement rElement = new RandomElement();
		rElement.rName = rName;
		rElement.rChance = rChance;

		//IMPORTANT - use this to refill the rList element contents if we run out of elements
		if (rList.elementListDefinition.Contains(rElement) == false)
		{
			rList.elementListDefinition.Add(rElement);
		}

		for (int i = 0; i < rChance; i++)   
		{
			rList.elementList.Insert(UnityEngine.Random.Range(0, rList.elementList.Count + 1), rElement);
		}

		//if we aren't using an existing random list then we want to add to static
		if (this.dontAddToStatic == false)
		{
			// The static list is reached through gc.rnd, and its name must already be present in
			// that table.
			RandomList myListStatic = gc.rnd.randomListTableStatic[rList.rName];
			myListStatic.elementList.Add(rElement);
		}

		return rElement;
	}

	public void fillObjects()
	{
		//INTERACTABLE OBJECTS

		RandomList RSList1 = CreateRandomList("Test", "Basic", "Object");
		CreateRandomElement(RSList1, "TrashCan", 30);
		CreateRandomElement(RSList1, "Computer", 30);

		
		//GENERIC
		RSList1 = CreateRandomList(string.Empty, "Basic", "Object");
		CreateRandomElement (RSList1, "Normal", 30);

	}
}
