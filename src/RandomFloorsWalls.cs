/*
 * Registers seven tile-variation lists on the RandomSelection component of the scene object named
 * "ScriptObject", each under category "RandomFloorWall" and type "Tile". Every list gets exactly
 * one entry, "0", with the number 1, so each list has a single possible result.
 */
using UnityEngine;

public class RandomFloorsWalls
{
    public void fillFloorsWalls()
    {
        // GameObject.Find returns null when no object has this name, and the GetComponent call on
        // the next line would then throw, so the scene must hold "ScriptObject" when this runs.
        GameObject scriptObject = GameObject.Find("ScriptObject");
        RandomSelection randomSelection = scriptObject.GetComponent<RandomSelection>();

        // ################ Tile Variations ################
        RandomList tileList = randomSelection.CreateRandomList("FloorTiles", "RandomFloorWall", "Tile");
        randomSelection.CreateRandomElement(tileList, "0", 1);

        tileList = randomSelection.CreateRandomList("FloorTilesWealthy", "RandomFloorWall", "Tile");
        randomSelection.CreateRandomElement(tileList, "0", 1);

        tileList = randomSelection.CreateRandomList("FloorTilesIndustrial", "RandomFloorWall", "Tile");
        randomSelection.CreateRandomElement(tileList, "0", 1);

        tileList = randomSelection.CreateRandomList("HoleTiles", "RandomFloorWall", "Tile");
        randomSelection.CreateRandomElement(tileList, "0", 1);

        tileList = randomSelection.CreateRandomList("WaterTiles", "RandomFloorWall", "Tile");
        randomSelection.CreateRandomElement(tileList, "0", 1);

        tileList = randomSelection.CreateRandomList("IceTiles", "RandomFloorWall", "Tile");
        randomSelection.CreateRandomElement(tileList, "0", 1);

        tileList = randomSelection.CreateRandomList("WallTiles", "RandomFloorWall", "Tile");
        randomSelection.CreateRandomElement(tileList, "0", 1);
    }
}
