/*
 * Holds the editor data for one level tile: type, position, spawn chances, ownership, patrol,
 * light and scenario settings, along with UI images and text for its editor display. It has only
 * fields and an empty constructor, so other code reads and writes its values directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable lets the public fields be saved as part of a containing object.
/// </summary>
[Serializable]
public class LevelEditorTile
{
    public LevelEditorTile()
    {
    }

    public bool tileFilled;

    public string tileType;

    public string tileTypeSpecific;

    public float posX;

    public float posY;

    public int totalNum;

    public tk2dTileMap tileMap;

    public tk2dSpriteCollectionData spriteCollectionData;

    public string tileName;

    public int spawnChance;

    public int spawnChance2;

    public int spawnChance3;

    public int important;

    public int ownedByID;

    public int ownerID;

    public int extraVar;

    public int multipleInChunk;

    public int prison;

    public int floorLayer;

    public int protectsProperty;

    public int patrolNum;

    public int pointNum;

    public string oneOfEachScene;

    public string direction;

    public string defaultGoal;

    public int lightSize;

    public int lightSizeMedX;

    public int lightSizeMedY;

    public int onlyFull;

    public int onlyMed;

    public string scenarioChunk;

    public string scenarioChoice;

    public bool spawnDifficulty1;

    public int groupNum;

    public Image icon;

    private Image selectionBox;

    public Image selectionIcon;

    private Text text1;

    private Text text2;
}
