/*
 * Registers four wall lists with the RandomSelection component on the ScriptObject scene object,
 * each with category Walls and third argument Wall. WallsNormal gives Normal 17 and Wood 3 (total
 * 20), WallsWeak holds Normal and Wood at 3 each, and WallsStrong and WallsHideout hold Normal and
 * Steel at 3 each.
 */
using UnityEngine;

public class RandomWalls {

	public RandomWalls() {}

	public void fillWalls() {

		RandomSelection randomObj = GameObject.Find("ScriptObject").GetComponent<RandomSelection>();
		RandomList myList;

		myList = randomObj.CreateRandomList("WallsNormal", "Walls", "Wall");
		
		randomObj.CreateRandomElement(myList, "Normal", 17);
		randomObj.CreateRandomElement(myList, "Wood", 3);

		myList = randomObj.CreateRandomList("WallsWeak", "Walls", "Wall");
		
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "Wood", 3);

		myList = randomObj.CreateRandomList("WallsStrong", "Walls", "Wall");
		
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "Steel", 3);
		
		myList = randomObj.CreateRandomList("WallsHideout", "Walls", "Wall");
		
		randomObj.CreateRandomElement(myList, "Normal", 3);
		randomObj.CreateRandomElement(myList, "Steel", 3);
	}
}
