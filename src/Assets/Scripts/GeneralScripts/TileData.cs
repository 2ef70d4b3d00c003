/*
 * Serializable per-tile record holding flags for what the tile contains, wall and floor material
 * choices with their offsets, owner and zone IDs, and grid coordinates. The nested enums define
 * the wall and floor materials and border shapes. The two small static classes expose each
 * material enum's None member as a constant, so code can write WallMaterial.None or
 * FloorMaterial.None. Because every enum starts with None, a freshly constructed tile has no wall
 * or floor material.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TileData
{
    public string direction = string.Empty;
    public int chunkID;
    public int height;
    public int privateProperty;
    public int privateProperty2;
    /// <summary>
    /// Starts as an empty list rather than null, so entries can be added to a new tile directly.
    /// </summary>
    public List<string> poisonWaterType = new List<string>();
    public int prison;
    /// <summary>
    /// Defaults to -1, whereas wallTileBeforeOffset and the floor before-offsets below default to
    /// 0.
    /// </summary>
    public int wallTileBeforeOffsetTop = -1;
    public bool prisonOpened;
    public bool hole;
    public bool solidObject;
    public bool notRealObject;
    public bool conveyorBelt;
    public bool tracks;
    public bool bush;
    public bool lockdownWall;
    public bool lockdownWallJustWentUp;
    public bool dangerousToWalk;
    public bool water;
    public bool waterEdge;
    public bool ice;
    public bool organic;
    public bool lake;
    public bool arenaFloor;
    public bool incinerator;
    public bool futureHole;
    public bool poisonWaterFake;
    public bool bridge;
    public bool panicRoom;
    public Water waterReal;
    public int waterRealID;
    public int owner;
    public int barsOwner;
    public wallMaterialType wallMaterial;
    public int wallTileBeforeOffset;
    public int wallMaterialOffset;
    public int wallMaterialOffsetTop;
    public wallSideType wallSide;
    /// <summary>
    /// Three floor slots, floorMaterial, floorMaterial3 and floorMaterial4, each paired with its
    /// own before-offset and material offset below.
    /// </summary>
    public floorMaterialType floorMaterial;
    public floorMaterialType floorMaterial3;
    public floorMaterialType floorMaterial4;
    public int floorTileBeforeOffset;
    public int floorTileBeforeOffset3;
    public int floorTileBeforeOffset4;
    public int floorMaterialOffset;
    public int floorMaterialOffset3;
    public int floorMaterialOffset4;
    public bool wallFrontVariation;
    public int isNearDoor;
    public bool isNearDoorGeneral;
    public bool isNearAttachedObject;
    public int isNearWindowS;
    public int posX;
    public int posY;
    public bool destroyedWall;
    public bool destroyedWindow;
    public bool spillWater;
    public bool spillOil;
    public bool spillOoze;
    public bool groundFire;
    public int lockdownZone;
    public BoxCollider2D wallCollider;
    public Vector2 wallSize;
    public Vector2 wallOffset;

    /// <summary>
    /// An enum member can be a const, so this value is usable in switch cases and attribute
    /// arguments.
    /// </summary>
    public static class WallMaterial {
        public const wallMaterialType None = wallMaterialType.None;
    }

    public static class FloorMaterial {
        public const floorMaterialType None = floorMaterialType.None;
    }

    /// <summary>
    /// None is member 0, so an uninitialised borderType reads as None.
    /// </summary>
    public enum borderType {
        None,
        All,
        E,
        EW,
        M,
        MAll,
        ME,
        MN,
        MS,
        MW,
        S,
        W
    }

    /// <summary>
    /// Empty and blank are members distinct from None, so a check against None does not catch them.
    /// </summary>
    public enum wallMaterialType {
        None,
        Normal,
        Wood,
        Steel,
        Glass,
        Border,
        BarbedWire,
        Bars,
        Door,
        DoorOpen,
        Window,
        LockdownWall,
        Empty,
        blank
    }

    public enum floorMaterialType {
        None,
        Normal,
        ArmoryFloor,
        BankFloor,
        Bathhouse,
        BathroomTile,
        BlueRug,
        BrickIndoor,
        Bridge,
        Canal,
        CasinoFloor,
        CaveFloor,
        Checkerboard,
        Checkerboard2,
        CityParkFloor,
        CleanTiles,
        CleanTilesRaised,
        ClearFloor,
        ConveyorBelt,
        DanceFloor,
        DanceFloorRaised,
        DarkBlueRug,
        DirtFloor,
        DirtyTiles,
        DrugDenFloor,
        ElectronicPlates,
        Facility,
        FactoryFloor,
        FlamePit,
        GreenRug,
        GreyTile,
        Gym,
        HideoutFloor,
        Hole,
        HospitalFloor,
        Ice,
        IceRink,
        Mall,
        MetalFloor,
        MetalPlates,
        Muted,
        OfficeFloor,
        PoliceStationFloor,
        Pool,
        Posh,
        PrisonFloor,
        PurpleRug,
        RedRug,
        SmallTiles,
        SolidPlates,
        Water,
        WoodClean,
        WoodSlats
    }
}
