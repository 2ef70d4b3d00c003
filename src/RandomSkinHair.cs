/*
 * Registers named random-choice lists for skin colours, hair styles, facial hair and hair colours.
 * fillSkinHair first builds shared pools and then, for each character kind, a HairType list and
 * usually a HairColor list. It gets the RandomSelection component from the scene object named
 * ScriptObject. It then alternates CreateRandomList, whose result is kept in myList, with
 * CreateRandomElement calls that add a text entry and a number to whatever list myList holds at
 * that moment. Many per-kind lists hold entries whose text equals the name of a pool built earlier
 * in the method, such as MaleStyles or NormalColors. The method returns nothing and keeps no state
 * of its own.
 */
using UnityEngine;

/// <summary>
/// Has no fields and only an empty constructor, so an instance carries nothing between calls and
/// fillSkinHair is its only behaviour.
/// </summary>
public class RandomSkinHair {

	public RandomSkinHair() {}

	/// <summary>
	/// The pools that later lists name (MaleStyles, FemaleStyles, PunkStyles, NormalColors and the
	/// rest) are each created before the first per-kind list that names them. Every
	/// CreateRandomElement call sits directly under the CreateRandomList it belongs to.
	/// </summary>
	public void fillSkinHair() {

		// A GameObject named ScriptObject carrying a RandomSelection component must be active in
		// the scene before this runs. GameObject.Find returns null when no active object has that
		// name, and calling GetComponent on that null reference throws a NullReferenceException
		// before any list is made.
		RandomSelection randomObj = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
		// Reassigned at every CreateRandomList call, so it always refers to the newest list.
		// Moving an element line above a different CreateRandomList call would put that entry into
		// the other list, because myList is the only link between them.
		RandomList myList;



		//Random Category Skin Color

		myList = randomObj.CreateRandomList("SkinColor", "SkinColors", string.Empty);

		// Every skin list uses the category SkinColors and an empty third argument. Here the seven
		// numbers total 28 + 6 × 12 = 100, and WhiteSkin is given more than twice the number of
		// any other shade.
		randomObj.CreateRandomElement(myList, "WhiteSkin", 28);
		randomObj.CreateRandomElement(myList, "PinkSkin", 12);
		randomObj.CreateRandomElement(myList, "PaleSkin", 12);
		randomObj.CreateRandomElement(myList, "MixedSkin", 12);
		randomObj.CreateRandomElement(myList, "GoldSkin", 12);
		randomObj.CreateRandomElement(myList, "LightBlackSkin", 12);
		randomObj.CreateRandomElement(myList, "BlackSkin", 12);
		
		
		
		// Two entries at 12 each. SuperPaleSkin occurs in no other list in this method, while
		// BlackSkin is also in SkinColor; each list gets its own entry from its own call.
		myList = randomObj.CreateRandomList("VampireSkinColor", "SkinColors", string.Empty);

		randomObj.CreateRandomElement(myList, "SuperPaleSkin", 12);
		randomObj.CreateRandomElement(myList, "BlackSkin", 12);

		
		
		// Repeats the first four SkinColor entries with the same numbers (28, 12, 12, 12, total
		// 64) and leaves out GoldSkin, LightBlackSkin and BlackSkin.
		myList = randomObj.CreateRandomList("ShapeShifterSkinColor", "SkinColors", string.Empty);

		randomObj.CreateRandomElement(myList, "WhiteSkin", 28);
		randomObj.CreateRandomElement(myList, "PinkSkin", 12);
		randomObj.CreateRandomElement(myList, "PaleSkin", 12);
		randomObj.CreateRandomElement(myList, "MixedSkin", 12);
		
		
		
		// ZombieSkin1 and ZombieSkin2 appear only in this list, each with 12; Zombie's hair lists
		// are built at the end of the method.
		myList = randomObj.CreateRandomList("ZombieSkinColor", "SkinColors", string.Empty);

		randomObj.CreateRandomElement(myList, "ZombieSkin1", 12);
		randomObj.CreateRandomElement(myList, "ZombieSkin2", 12);



		
		
		// From here on the lists use the category HairTypes. In every shared style pool each entry
		// gets 3, so within a pool no style has a larger number than another. This pool is named
		// only by Scientist_HairType.
		myList = randomObj.CreateRandomList("BaldingStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "Bald", 3);
		randomObj.CreateRandomElement(myList, "Balding", 3);
		randomObj.CreateRandomElement(myList, "Sidewinder", 3);
		
		
		// Both entries are also the first two of LongStyles, FemaleStyles and
		// CantShowUnderHeadPiece, so each list has to be edited separately if one of these names
		// changes.
		myList = randomObj.CreateRandomList("BangsStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "BangsMedium", 3);
		randomObj.CreateRandomElement(myList, "BangsLong", 3);
		
		// Seven entries that mix Bald, Mohawk, Spiky and SpikyShort with BangsLong, BangsMedium
		// and Leia from the female lists. Guard_HairType, Guard2_HairType and Musician_HairType
		// name this pool.
		myList = randomObj.CreateRandomList("PunkStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "Bald", 3);
		randomObj.CreateRandomElement(myList, "Mohawk", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "BangsLong", 3);
		randomObj.CreateRandomElement(myList, "BangsMedium", 3);
		randomObj.CreateRandomElement(myList, "Leia", 3);

		// Four entries; Bartender_HairType lists these same four directly and adds Normal and
		// NormalHigh.
		myList = randomObj.CreateRandomList("StylishStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "Suave", 3);
		randomObj.CreateRandomElement(myList, "Pompadour", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		
		// ShortStyles and its companion ShortFemaleStyles are named together only by
		// Soldier_HairType, each as one entry with 3.
		myList = randomObj.CreateRandomList("ShortStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "Military", 3);
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "NormalHigh", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);

		myList = randomObj.CreateRandomList("ShortFemaleStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "Leia", 3);
		randomObj.CreateRandomElement(myList, "Ponytail", 3);

		// Holds the first six FemaleStyles entries in the same order, without Leia, Ponytail and
		// Cutoff.
		myList = randomObj.CreateRandomList("LongStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "BangsLong", 3);
		randomObj.CreateRandomElement(myList, "BangsMedium", 3);
		randomObj.CreateRandomElement(myList, "FlatLong", 3);
		randomObj.CreateRandomElement(myList, "MessyLong", 3);
		randomObj.CreateRandomElement(myList, "Wave", 3);
		randomObj.CreateRandomElement(myList, "PuffyLong", 3);


		// Ten entries named as masks, heads and Hoodie. Per-kind lists such as Alien, Assassin,
		// ButlerBot, CopBot, Gorilla, Hologram, Robot, Slavemaster, WerewolfB and DrugDealer name
		// single entries from this set directly rather than naming this pool.
		myList = randomObj.CreateRandomList("NotHairStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "SlavemasterMask", 3);
		randomObj.CreateRandomElement(myList, "AssassinMask", 3);
		randomObj.CreateRandomElement(myList, "Hoodie", 3);
		randomObj.CreateRandomElement(myList, "GorillaHead", 3);
		randomObj.CreateRandomElement(myList, "RobotHead", 3);
		randomObj.CreateRandomElement(myList, "HologramHead", 3);
		randomObj.CreateRandomElement(myList, "WerewolfHead", 3);
		randomObj.CreateRandomElement(myList, "ButlerBotHead", 3);
		randomObj.CreateRandomElement(myList, "CopBotHead", 3);
		randomObj.CreateRandomElement(myList, "AlienHead", 3);

		// Holds the fourteen MaleStyles entries in the same order plus Hoodie, fifteen in all.
		// Adding a style to MaleStyles does not add it here; both calls must be written.
		myList = randomObj.CreateRandomList("CanHaveFacialHairStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "Military", 3);
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "NormalHigh", 3);
		randomObj.CreateRandomElement(myList, "Suave", 3);
		randomObj.CreateRandomElement(myList, "Pompadour", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "Mohawk", 3);
		randomObj.CreateRandomElement(myList, "Bald", 3);
		randomObj.CreateRandomElement(myList, "Balding", 3);
		randomObj.CreateRandomElement(myList, "Sidewinder", 3);
		randomObj.CreateRandomElement(myList, "Curtains", 3);
		randomObj.CreateRandomElement(myList, "Afro", 3);
		randomObj.CreateRandomElement(myList, "PuffyShort", 3);
		randomObj.CreateRandomElement(myList, "Hoodie", 3);
		
		
		// Fourteen entries. Bouncer, Businessman, Mafia, Pimp, ShapeShifter, Werewolf and Wrestler
		// name this pool alone, so they never get a FemaleStyles entry.
		myList = randomObj.CreateRandomList("MaleStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "Military", 3);
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "NormalHigh", 3);
		randomObj.CreateRandomElement(myList, "Suave", 3);
		randomObj.CreateRandomElement(myList, "Pompadour", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "Mohawk", 3);
		randomObj.CreateRandomElement(myList, "Bald", 3);
		randomObj.CreateRandomElement(myList, "Balding", 3);
		randomObj.CreateRandomElement(myList, "Sidewinder", 3);
		randomObj.CreateRandomElement(myList, "Curtains", 3);
		randomObj.CreateRandomElement(myList, "Afro", 3);
		randomObj.CreateRandomElement(myList, "PuffyShort", 3);
		
		// Nine entries; Prostitute_HairType names this pool alone, and many per-kind lists pair it
		// with MaleStyles.
		myList = randomObj.CreateRandomList("FemaleStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "BangsLong", 3);
		randomObj.CreateRandomElement(myList, "BangsMedium", 3);
		randomObj.CreateRandomElement(myList, "FlatLong", 3);
		randomObj.CreateRandomElement(myList, "MessyLong", 3);
		randomObj.CreateRandomElement(myList, "Wave", 3);
		randomObj.CreateRandomElement(myList, "PuffyLong", 3);
		randomObj.CreateRandomElement(myList, "Leia", 3);
		randomObj.CreateRandomElement(myList, "Ponytail", 3);
		randomObj.CreateRandomElement(myList, "Cutoff", 3);
		


		// Starts with all nine FemaleStyles entries in the same order.
		myList = randomObj.CreateRandomList("CantShowUnderHeadPiece", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "BangsLong", 3);
		randomObj.CreateRandomElement(myList, "BangsMedium", 3);
		randomObj.CreateRandomElement(myList, "FlatLong", 3);
		randomObj.CreateRandomElement(myList, "MessyLong", 3);
		randomObj.CreateRandomElement(myList, "Wave", 3);
		randomObj.CreateRandomElement(myList, "PuffyLong", 3);
		randomObj.CreateRandomElement(myList, "Leia", 3);
		randomObj.CreateRandomElement(myList, "Ponytail", 3);
		randomObj.CreateRandomElement(myList, "Cutoff", 3);
		
		// The second group adds six styles that also appear in MaleStyles, making fifteen entries
		// in this list.
		randomObj.CreateRandomElement(myList, "Afro", 3);
		randomObj.CreateRandomElement(myList, "PuffyShort", 3);
		randomObj.CreateRandomElement(myList, "Mohawk", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "Pompadour", 3);

		// The five numbers total 21 + 4 + 2 + 4 + 4 = 35. None has 21 of them and MustacheCircus
		// has the smallest number, 2; None is passed as an entry text like any other.
		myList = randomObj.CreateRandomList("FacialHairStyles", "HairTypes", string.Empty);

		randomObj.CreateRandomElement(myList, "None", 21);
		randomObj.CreateRandomElement(myList, "Mustache", 4);
		randomObj.CreateRandomElement(myList, "MustacheCircus", 2);
		randomObj.CreateRandomElement(myList, "MustacheRedneck", 4);
		randomObj.CreateRandomElement(myList, "Beard", 4);

		// From here on the pools use the category HairColors. Five entries at 3 each; many
		// per-kind HairColor lists consist of this single pool name.
		myList = randomObj.CreateRandomList("NormalColors", "HairColors", string.Empty);

		randomObj.CreateRandomElement(myList, "Brown", 3);
		randomObj.CreateRandomElement(myList, "Black", 3);
		randomObj.CreateRandomElement(myList, "Blonde", 3);
		randomObj.CreateRandomElement(myList, "Orange", 3);
		randomObj.CreateRandomElement(myList, "Grey", 3);

		
		// The NormalColors entries without Grey. Athlete_HairColor lists these four directly
		// instead of naming this pool.
		myList = randomObj.CreateRandomList("NormalColorsNoGrey", "HairColors", string.Empty);

		randomObj.CreateRandomElement(myList, "Brown", 3);
		randomObj.CreateRandomElement(myList, "Black", 3);
		randomObj.CreateRandomElement(myList, "Blonde", 3);
		randomObj.CreateRandomElement(myList, "Orange", 3);
		
		// Named by Guard_HairColor, Guard2_HairColor and Musician_HairColor.
		myList = randomObj.CreateRandomList("WildColors", "HairColors", string.Empty);

		randomObj.CreateRandomElement(myList, "Red", 3);
		randomObj.CreateRandomElement(myList, "Green", 3);
		randomObj.CreateRandomElement(myList, "Purple", 3);
		randomObj.CreateRandomElement(myList, "Pink", 3);
		randomObj.CreateRandomElement(myList, "Blue", 3);
			
		//Random Category Alien
		
		myList = randomObj.CreateRandomList("Alien_HairType", "HairTypes", string.Empty);
		
		// Alien gets the single entry AlienHead, and no Alien_HairColor list is created in this
		// method.
		randomObj.CreateRandomElement(myList, "AlienHead", 3);
		
		//Random Category Artist
		
		myList = randomObj.CreateRandomList("Artist_HairType", "HairTypes", string.Empty);
		
		// These entries equal the names of the pools built above, each with 3. Renaming a pool
		// needs the same change in every list that names it, or the names stop lining up.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Artist_HairColor", "HairColors", string.Empty);
		
		// A one-entry list whose entry is the NormalColors pool name; the same form repeats for
		// many kinds below.
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Assassin
		
		myList = randomObj.CreateRandomList("Assassin_HairType", "HairTypes", string.Empty);
		
		// Assassin's colour list, holding White, is created further down, between Bartender's type
		// and colour lists.
		randomObj.CreateRandomElement(myList, "AssassinMask", 3);
		
		//Random Category Athlete
		
		myList = randomObj.CreateRandomList("Athlete_HairType", "HairTypes", string.Empty);
		
		// Lists ten styles directly: the MaleStyles entries without Bald, Balding, Sidewinder and
		// Curtains, in the same order.
		randomObj.CreateRandomElement(myList, "Military", 3);
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "NormalHigh", 3);
		randomObj.CreateRandomElement(myList, "Suave", 3);
		randomObj.CreateRandomElement(myList, "Pompadour", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "Mohawk", 3);
		randomObj.CreateRandomElement(myList, "Afro", 3);
		randomObj.CreateRandomElement(myList, "PuffyShort", 3);
		
		myList = randomObj.CreateRandomList("Athlete_HairColor", "HairColors", string.Empty);
		
		// The four NormalColorsNoGrey entries written out, so Athlete never gets Grey.
		randomObj.CreateRandomElement(myList, "Brown", 3);
		randomObj.CreateRandomElement(myList, "Black", 3);
		randomObj.CreateRandomElement(myList, "Blonde", 3);
		randomObj.CreateRandomElement(myList, "Orange", 3);
		
		//Random Category Bartender
		
		myList = randomObj.CreateRandomList("Bartender_HairType", "HairTypes", string.Empty);
		
		// The four StylishStyles entries followed by Normal and NormalHigh.
		randomObj.CreateRandomElement(myList, "Suave", 3);
		randomObj.CreateRandomElement(myList, "Pompadour", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "NormalHigh", 3);
		
		// Placed among Bartender's lists, but because myList is set on the line above, the White
		// entry still goes into Assassin_HairColor.
		myList = randomObj.CreateRandomList("Assassin_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "White", 3);
		
		myList = randomObj.CreateRandomList("Bartender_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Bouncer
		
		myList = randomObj.CreateRandomList("Bouncer_HairType", "HairTypes", string.Empty);
		
		// MaleStyles alone, so Bouncer's type list has no female entry.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Bouncer_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Businessman
		
		myList = randomObj.CreateRandomList("Businessman_HairType", "HairTypes", string.Empty);
		
		// Same single MaleStyles entry as Bouncer.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Businessman_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category ButlerBot
		
		myList = randomObj.CreateRandomList("ButlerBot_HairType", "HairTypes", string.Empty);
		
		// ButlerBotHead is the only entry, and no ButlerBot_HairColor list is created.
		randomObj.CreateRandomElement(myList, "ButlerBotHead", 3);
		
		//Random Category Custom
		
		myList = randomObj.CreateRandomList("Custom_HairColor", "HairColors", string.Empty);
		
		// Custom's colour list is created before its type list, the reverse of most kinds here.
		// The two are separate lists, so this order does not change their contents.
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		
		myList = randomObj.CreateRandomList("Custom_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		//Random Category Cannibal
		
		myList = randomObj.CreateRandomList("Cannibal_HairType", "HairTypes", string.Empty);
		
		// HoboBeard gets 6, twice the 3 of every other entry, and appears in no other list in this
		// method. The fourteen numbers total 6 + 13 × 3 = 45.
		randomObj.CreateRandomElement(myList, "HoboBeard", 6);
		randomObj.CreateRandomElement(myList, "Military", 3);
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "NormalHigh", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "Mohawk", 3);
		randomObj.CreateRandomElement(myList, "Balding", 3);
		randomObj.CreateRandomElement(myList, "Bald", 3);
		randomObj.CreateRandomElement(myList, "Sidewinder", 3);
		randomObj.CreateRandomElement(myList, "Curtains", 3);
		randomObj.CreateRandomElement(myList, "FlatLong", 3);
		randomObj.CreateRandomElement(myList, "MessyLong", 3);
		randomObj.CreateRandomElement(myList, "Ponytail", 3);
		
		myList = randomObj.CreateRandomList("Cannibal_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Clerk
		
		myList = randomObj.CreateRandomList("Clerk_HairType", "HairTypes", string.Empty);
		
		// Same eight entries, in the same order, as OfficeDrone_HairType.
		randomObj.CreateRandomElement(myList, "Military", 3);
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "NormalHigh", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "Balding", 3);
		randomObj.CreateRandomElement(myList, "Sidewinder", 3);
		randomObj.CreateRandomElement(myList, "Curtains", 3);
		
		myList = randomObj.CreateRandomList("Clerk_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);

		//Random Category Comedian
		
		myList = randomObj.CreateRandomList("Comedian_HairType", "HairTypes", string.Empty);
		
		// Each of the two pool names gets 3, so neither pool is given a larger number than the
		// other.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Comedian_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Cop
		
		myList = randomObj.CreateRandomList("Cop_HairType", "HairTypes", string.Empty);
		
		// Cop and Cop2 are built with identical entries and numbers.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Cop_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Cop2
		
		myList = randomObj.CreateRandomList("Cop2_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Cop2_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		
		//Random Category CopBot
		
		myList = randomObj.CreateRandomList("CopBot_HairType", "HairTypes", string.Empty);
		
		// CopBotHead is the only entry, and no CopBot_HairColor list is created.
		randomObj.CreateRandomElement(myList, "CopBotHead", 3);
		
		//Random Category Cultist
		
		myList = randomObj.CreateRandomList("Cultist_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Cultist_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		
		//Random Category Doctor
		
		myList = randomObj.CreateRandomList("Doctor_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Doctor_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category DrugDealer
		
		myList = randomObj.CreateRandomList("DrugDealer_HairType", "HairTypes", string.Empty);
		
		// Hoodie is the only entry; it also appears in NotHairStyles and CanHaveFacialHairStyles.
		randomObj.CreateRandomElement(myList, "Hoodie", 3);
		
		myList = randomObj.CreateRandomList("DrugDealer_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		
		//Random Category Farmer
		
		myList = randomObj.CreateRandomList("Farmer_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Farmer_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Firefighter
		
		myList = randomObj.CreateRandomList("Firefighter_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Firefighter_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Gangbanger
		
		myList = randomObj.CreateRandomList("Gangbanger_HairType", "HairTypes", string.Empty);
		
		// Gangbanger and GangbangerB are built with identical entries and numbers.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Gangbanger_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category GangbangerB
		
		myList = randomObj.CreateRandomList("GangbangerB_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("GangbangerB_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		
		//Random Category Gorilla
		
		myList = randomObj.CreateRandomList("Gorilla_HairType", "HairTypes", string.Empty);
		
		// GorillaHead is paired with a colour list that holds only White.
		randomObj.CreateRandomElement(myList, "GorillaHead", 3);
		
		myList = randomObj.CreateRandomList("Gorilla_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "White", 3);
		
		//Random Category Guard
		
		myList = randomObj.CreateRandomList("Guard_HairType", "HairTypes", string.Empty);
		
		// Guard and Guard2 each name PunkStyles. Their colour lists are created after both type
		// lists, and both name WildColors.
		randomObj.CreateRandomElement(myList, "PunkStyles", 3);
		
		//Random Category Guard2
		
		myList = randomObj.CreateRandomList("Guard2_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "PunkStyles", 3);
		
		
		myList = randomObj.CreateRandomList("Guard_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "WildColors", 3);
		
		myList = randomObj.CreateRandomList("Guard2_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "WildColors", 3);
		
		//Random Category Hacker
		
		myList = randomObj.CreateRandomList("Hacker_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Hacker_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Hobo
		
		myList = randomObj.CreateRandomList("Hobo_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Hobo_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Hologram
		
		myList = randomObj.CreateRandomList("Hologram_HairType", "HairTypes", string.Empty);
		
		// HologramHead still gets a NormalColors colour list, unlike RobotHead, ButlerBotHead and
		// CopBotHead.
		randomObj.CreateRandomElement(myList, "HologramHead", 3);
		
		myList = randomObj.CreateRandomList("Hologram_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Janitor
		
		myList = randomObj.CreateRandomList("Janitor_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Janitor_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Mafia
		
		myList = randomObj.CreateRandomList("Mafia_HairType", "HairTypes", string.Empty);
		
		// MaleStyles alone, like Bouncer.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Mafia_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
			
		//Random Category Mayor
		
		myList = randomObj.CreateRandomList("Mayor_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Mayor_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Mortician
		
		myList = randomObj.CreateRandomList("Mortician_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Mortician_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Musician
		
		myList = randomObj.CreateRandomList("Musician_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		// Three pool names at 3 each; Musician is the only kind here whose type list names three
		// pools.
		randomObj.CreateRandomElement(myList, "PunkStyles", 3);
		
		myList = randomObj.CreateRandomList("Musician_HairColor", "HairColors", string.Empty);
		
		// WildColors instead of NormalColors.
		randomObj.CreateRandomElement(myList, "WildColors", 3);
		
		//Random Category OfficeDrone
		
		myList = randomObj.CreateRandomList("OfficeDrone_HairType", "HairTypes", string.Empty);
		
		// Same eight entries as Clerk_HairType.
		randomObj.CreateRandomElement(myList, "Military", 3);
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "NormalHigh", 3);
		randomObj.CreateRandomElement(myList, "Spiky", 3);
		randomObj.CreateRandomElement(myList, "SpikyShort", 3);
		randomObj.CreateRandomElement(myList, "Balding", 3);
		randomObj.CreateRandomElement(myList, "Sidewinder", 3);
		randomObj.CreateRandomElement(myList, "Curtains", 3);
		
		myList = randomObj.CreateRandomList("OfficeDrone_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Pimp
		
		myList = randomObj.CreateRandomList("Pimp_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Pimp_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Prostitute
		
		myList = randomObj.CreateRandomList("Prostitute_HairType", "HairTypes", string.Empty);
		
		// The only per-kind type list here that names FemaleStyles alone.
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Prostitute_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category ResistanceLeader
		
		myList = randomObj.CreateRandomList("ResistanceLeader_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("ResistanceLeader_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Robot
		
		myList = randomObj.CreateRandomList("Robot_HairType", "HairTypes", string.Empty);
		
		// RobotHead is the only entry, and no Robot_HairColor list is created.
		randomObj.CreateRandomElement(myList, "RobotHead", 3);
		
		//Random Category Scientist
		
		myList = randomObj.CreateRandomList("Scientist_HairType", "HairTypes", string.Empty);
		
		// BaldingStyles holds Bald, Balding and Sidewinder; the colour list below holds only Grey.
		randomObj.CreateRandomElement(myList, "BaldingStyles", 3);
		
		myList = randomObj.CreateRandomList("Scientist_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "Grey", 3);
		
		//Random Category ShapeShifter
		
		myList = randomObj.CreateRandomList("ShapeShifter_HairType", "HairTypes", string.Empty);
		
		// MaleStyles alone; ShapeShifter's skin list is ShapeShifterSkinColor near the top.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		
		myList = randomObj.CreateRandomList("ShapeShifter_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Shopkeeper
		
		myList = randomObj.CreateRandomList("Shopkeeper_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Shopkeeper_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Slave
		
		myList = randomObj.CreateRandomList("Slave_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Slave_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Slavemaster
		
		myList = randomObj.CreateRandomList("Slavemaster_HairType", "HairTypes", string.Empty);
		
		// SlavemasterMask with a colour list holding only White.
		randomObj.CreateRandomElement(myList, "SlavemasterMask", 3);
		
		myList = randomObj.CreateRandomList("Slavemaster_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "White", 3);
		
		//Random Category Soldier
		
		myList = randomObj.CreateRandomList("Soldier_HairType", "HairTypes", string.Empty);
		
		// Names both short pools, one entry each with 3.
		randomObj.CreateRandomElement(myList, "ShortStyles", 3);
		randomObj.CreateRandomElement(myList, "ShortFemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Soldier_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Thief
		
		myList = randomObj.CreateRandomList("Thief_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Thief_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category UpperCruster
		
		myList = randomObj.CreateRandomList("UpperCruster_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("UpperCruster_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Vampire
		
		myList = randomObj.CreateRandomList("Vampire_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Vampire_HairColor", "HairColors", string.Empty);
		
		// Black alone instead of NormalColors; Vampire's skin list is VampireSkinColor near the
		// top.
		randomObj.CreateRandomElement(myList, "Black", 3);
		
		
		//Random Category Werewolf
		
		myList = randomObj.CreateRandomList("Werewolf_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Werewolf_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category WerewolfB
		
		myList = randomObj.CreateRandomList("WerewolfB_HairType", "HairTypes", string.Empty);
		
		// WerewolfHead with White, while the Werewolf lists above use MaleStyles with
		// NormalColors.
		randomObj.CreateRandomElement(myList, "WerewolfHead", 3);
		
		myList = randomObj.CreateRandomList("WerewolfB_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "White", 3);
		
		//Random Category Worker
		
		myList = randomObj.CreateRandomList("Worker_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Worker_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
		
		//Random Category Wrestler
		
		myList = randomObj.CreateRandomList("Wrestler_HairType", "HairTypes", string.Empty);
		
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Wrestler_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);
			
		//Random Category Zombie
		
		myList = randomObj.CreateRandomList("Zombie_HairType", "HairTypes", string.Empty);
		
		// Zombie pairs MaleStyles and FemaleStyles with NormalColors; its skin list is
		// ZombieSkinColor near the top.
		randomObj.CreateRandomElement(myList, "MaleStyles", 3);
		randomObj.CreateRandomElement(myList, "FemaleStyles", 3);
		
		myList = randomObj.CreateRandomList("Zombie_HairColor", "HairColors", string.Empty);
		
		randomObj.CreateRandomElement(myList, "NormalColors", 3);

		
	}
}
