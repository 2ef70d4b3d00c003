/*
 * Describes one unlockable entry with its name, type, flags, three costs and lists of related
 * names. The constructor takes the type and picks the name and description categories that text
 * lookups use. CompareTo orders entries by unlockName alone, so sorting a list of Unlock puts them
 * in name order. The static counters are shared by every instance.
 */
using System.Collections.Generic;

[System.Serializable]
public class Unlock : System.IComparable<Unlock>
{
	public static int extraCount;
	public static int homeBaseCount;
	public static int agentCount;
	public static int bigQuestCount;
	public static int challengeCount;
	public static int floorCount;
	public static int traitCount;
	public static int traitCountCharacterCreation;
	public static int abilityCount;
	public static int itemCount;
	public static int itemCountCharacterCreation;
	public static int itemCountFree;
	public static int loadoutCount;
	public static int achievementCount;

	public string unlockName;
	public string unlockType;
	public string unlockNameType;
	public string unlockDescriptionType;
	public bool unlocked;
	public bool nowAvailable;
	public bool unavailable;
	public bool notActive;
	public bool notOnClient;
	public bool isUpgrade;
	public bool onlyInCharacterCreation;
	public bool freeItem;
	public bool cantLose;
	public bool cantSwap;
	public int cost;
	public int cost2;
	public int cost3;
	public int progressCount;
	public string upgrade = string.Empty;
	public List<string> categories = new List<string>();
	public List<string> prerequisites = new List<string>();
	public List<string> cancellations = new List<string>();
	public List<string> recommendations = new List<string>();
	public List<string> specialAbilities = new List<string>();
	public List<string> leadingTraits = new List<string>();
	public List<string> progressList = new List<string>();

	/// <summary>
	/// Each category starts as Unlock and changes only for known types. A Trait, for example, gets
	/// StatusEffect for its name and Description for its text. Any type not tested here keeps
	/// Unlock for both. All three costs default to 0.
	/// </summary>
	public Unlock(string myName, string myType, bool isUnlocked, int myCost = 0, int myCost2 = 0, int myCost3 = 0)
	{
		unlockName = myName;
		unlockType = myType;
		unlocked = isUnlocked;
		cost = myCost;
		cost2 = myCost2;
		cost3 = myCost3;
		unlockNameType = "Unlock";
		unlockDescriptionType = "Unlock";
		if (myType == "Item" || myType == "Loadout")
		{
			unlockNameType = "Item";
			unlockDescriptionType = "Description";
		}
		else if (myType == "Trait" || myType == "Ability")
		{
			unlockNameType = "StatusEffect";
			unlockDescriptionType = "Description";
		}
		else if (myType == "Agent")
		{
			unlockNameType = "Agent";
			unlockDescriptionType = "Description";
		}
	}

	/// <summary>
	/// The ordinal comparison is case-sensitive and ignores culture, so "Zap" sorts before "apple".
	/// other must not be null, because its unlockName is read directly.
	/// </summary>
	public int CompareTo(Unlock other)
	{
		return string.CompareOrdinal(unlockName, other.unlockName);
	}
}
