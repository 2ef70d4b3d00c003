// Chunk layouts that the Player puts in ChunkLoadBasic.chunkListBasic, the list of ChunkData that the editor kept in the scene: home base, tutorial, level start and end, ordinary chunks.
using System.Collections.Generic;

public static class ChunkLayouts
{
	public static void Fill(ChunkLoadBasic chunkLoadBasic)
	{
		chunkLoadBasic.chunkListBasic.Add(HomeBase());
		chunkLoadBasic.chunkListBasic.Add(Tutorial());
		chunkLoadBasic.chunkListBasic.Add(LevelStart());
		chunkLoadBasic.chunkListBasic.Add(LevelEnd());
		chunkLoadBasic.chunkListBasic.Add(House());
		chunkLoadBasic.chunkListBasic.Add(Street());
		chunkLoadBasic.chunkListBasic.Add(Shop());
		chunkLoadBasic.chunkListBasic.Add(MayorOffice());
	}

	private static ChunkData HomeBase()
	{
		ChunkData chunkData = NewChunk("HomeBase", 0, "HomeBase", "HomeBase");
		Room(chunkData, "Wood", 0, 0, 15, 15);
		Add(chunkData, Spawner("Object", "StartingPoint", 7, 3));
		Add(chunkData, Spawner("Object", "Elevator", 7, 13), 0, "S");
		Add(chunkData, Spawner("Object", "Elevator", 11, 13), 1, "S");
		Add(chunkData, Spawner("Object", "ChestBasic", 3, 11), 0, "S");
		Add(chunkData, Spawner("Object", "Unlocker", 7, 1), 0, "N");
		Add(chunkData, Spawner("Object", "ChallengeSetter", 4, 3), 0, "E");
		Add(chunkData, Spawner("Object", "LoadoutMachine", 10, 3), 0, "W");
		Add(chunkData, Spawner("Object", "ATMMachine", 2, 7), 0, "E");
		Add(chunkData, Spawner("Object", "Mine", 12, 7));
		return chunkData;
	}

	// The tutorial: one chunk, whose rooms reach west and north of its start room to the places the lessons of Tutorial.cs use.
	private static ChunkData Tutorial()
	{
		ChunkData chunkData = NewChunk("Tutorial", 0, "Tutorial", "ResistanceBase");
		chunkData.spawnerList.Add(Block("Floor", "Normal", 1, 1, 14, 14));
		// The start room's south part is open ground, not indoors, where the quick teleport works (the Key of the teleport lesson lies there).
		chunkData.spawnerList.Add(Block("Floor", "DirtFloor", 1, 1, 10, 6));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 0, 15, 15, 15));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 0, 0, 15, 0));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 0, 1, 0, 11));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 15, 1, 15, 14));
		Add(chunkData, Spawner("Object", "StartingPoint", 8, 5));
		Add(chunkData, Spawner("Item", "Banana", 4, 8));
		Add(chunkData, Spawner("Agent", "ResistanceLeader", 4, 11));
		Add(chunkData, Spawner("Agent", "ResistanceLeader", 10, 11));
		Add(chunkData, Spawner("Agent", "Shopkeeper", 13, 2));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 11, 1, 11, 7));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 11, 9, 11, 14));
		Add(chunkData, Spawner("Object", "Door", 11, 8), 0, "E");
		Add(chunkData, Spawner("Object", "ChestBasic", 13, 14), 0, "S");
		chunkData.spawnerList.Add(Block("Wall", "Normal", 12, 6, 12, 6));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 14, 6, 14, 6));
		Add(chunkData, Spawner("Object", "Door", 13, 6), 0, "S");
		SpawnerBasic hobo = Spawner("Agent", "Hobo", 10, 6);
		hobo.defaultGoal = "Guard";
		Add(chunkData, hobo);
		SpawnerBasic cop = Spawner("Agent", "Cop", 9, 2);
		cop.defaultGoal = "Guard";
		Add(chunkData, cop);
		// West of the start room a corridor, its computer and the door it unlocks; beyond it a hall, whose north wall the wall bypasser crosses.
		chunkData.spawnerList.Add(Block("Floor", "Normal", -31, 12, -1, 29));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -32, 11, -1, 11));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -8, 18, -2, 18));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 0, 16, 0, 18));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -9, 12, -9, 13));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -9, 15, -9, 29));
		Add(chunkData, Spawner("Object", "Door", -9, 14), 1, "E");
		Add(chunkData, Spawner("Object", "Computer", -4, 17), 0, "S");
		chunkData.spawnerList.Add(Block("Wall", "Normal", -32, 12, -32, 46));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -31, 30, -29, 30));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -27, 30, -9, 30));
		Add(chunkData, Spawner("Object", "Door", -28, 30), 0, "S");
		// North of it the red door of the Bouncer's room, and the door that the Bouncer's key opens.
		chunkData.spawnerList.Add(Block("Floor", "Normal", -31, 31, -10, 46));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -9, 31, -9, 46));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -31, 41, -29, 41));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -27, 41, -10, 41));
		SpawnerBasic redDoor = Spawner("Object", "Door", -28, 41);
		redDoor.ownerID = 2;
		Add(chunkData, redDoor, 0, "S");
		Add(chunkData, Spawner("Agent", "Bouncer", -22, 44));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -32, 47, -16, 47));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -14, 47, -2, 47));
		Add(chunkData, Spawner("Object", "Door", -15, 47), 1, "S");
		// The lasers' room: a laser across each of two passages north to the generator and the elevator out, far enough apart that one's
		// explosion leaves the other.
		chunkData.spawnerList.Add(Block("Floor", "Normal", -15, 48, -1, 62));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -16, 48, -16, 62));
		chunkData.spawnerList.Add(Block("Wall", "Normal", 0, 19, 0, 62));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -16, 63, 0, 63));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -15, 51, -8, 57));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -5, 51, -3, 57));
		Add(chunkData, Spawner("Object", "LaserEmitter", -7, 52), 0, "E");
		Add(chunkData, Spawner("Object", "LaserEmitter", -2, 52), 0, "E");
		Add(chunkData, Spawner("Object", "Generator", -6, 60));
		Add(chunkData, Spawner("Object", "Elevator", -9, 62), 1, "S");
		Add(chunkData, Spawner("Object", "ExitPoint", -9, 61));
		// The way back south from the lasers' room to the corridor.
		chunkData.spawnerList.Add(Block("Floor", "Normal", -1, 30, -1, 47));
		chunkData.spawnerList.Add(Block("Wall", "Normal", -2, 19, -2, 46));
		return chunkData;
	}

	private static ChunkData LevelStart()
	{
		ChunkData chunkData = NewChunk("LevelStart", 10, "Normal", "Street");
		Add(chunkData, Spawner("Object", "Elevator", 7, 2), 0, "N");
		Add(chunkData, Spawner("Object", "StartingPoint", 7, 4));
		Add(chunkData, Spawner("Object", "Sign", 9, 4), 0, "W");
		Add(chunkData, Spawner("Object", "CapsuleMachine", 4, 4), 0, "E");
		return chunkData;
	}

	private static ChunkData LevelEnd()
	{
		ChunkData chunkData = NewChunk("LevelEnd", 11, "Normal", "Street");
		Add(chunkData, Spawner("Object", "Elevator", 7, 13), 0, "S");
		Add(chunkData, Spawner("Object", "ExitPoint", 7, 12));
		// A floor switch, which finds its trap's wall and places the trap there, away from the way to the exit.
		Add(chunkData, Spawner("Object", "SwitchFloor", 4, 6));
		return chunkData;
	}

	// A walled room in the middle of the chunk, its door gap in the south wall.
	private static void Room(ChunkData chunkData)
	{
		chunkData.spawnerList.Add(Block("Floor", "Normal", 5, 5, 10, 10));
		chunkData.spawnerList.Add(Block("Wall", "WallsNormal", 4, 11, 11, 11));
		chunkData.spawnerList.Add(Block("Wall", "WallsNormal", 4, 5, 4, 10));
		chunkData.spawnerList.Add(Block("Wall", "WallsNormal", 11, 5, 11, 10));
		chunkData.spawnerList.Add(Block("Wall", "WallsNormal", 4, 4, 6, 4));
		chunkData.spawnerList.Add(Block("Wall", "WallsNormal", 9, 4, 11, 4));
	}

	private static ChunkData House()
	{
		ChunkData chunkData = NewChunk("House", 0, "Normal", "House");
		Room(chunkData);
		Add(chunkData, Spawner("Object", "ChestBasic", 6, 9), 0, "S");
		Add(chunkData, Spawner("Item", "ItemTier1", 9, 9));
		Add(chunkData, Spawner("Object", "Computer", 10, 10), 0, "S");
		SpawnerBasic owner = Spawner("Agent", "SlumsAgent", 8, 7);
		owner.ownerID = 1;
		owner.defaultGoal = "Wander";
		Add(chunkData, owner);
		SpawnerBasic passerby = Spawner("Agent", "SlumsAgent", 2, 2);
		passerby.defaultGoal = "WanderFar";
		Add(chunkData, passerby);
		return chunkData;
	}

	private static ChunkData Street()
	{
		ChunkData chunkData = NewChunk("Street", 0, "Normal", "Street");
		SpawnerBasic agent1 = Spawner("Agent", "SlumsAgent", 4, 10);
		agent1.defaultGoal = "WanderFar";
		Add(chunkData, agent1);
		SpawnerBasic agent2 = Spawner("Agent", "Hobo", 11, 5);
		agent2.defaultGoal = "WanderFar";
		Add(chunkData, agent2);
		Add(chunkData, Spawner("Item", "Food", 8, 8));
		// A machine, a well or fountain and an important object drawn from the game's tables, and a mine, inside the chunk's edges where
		// the ways round the rooms go.
		Add(chunkData, Spawner("Object", "VendingMachine", 6, 13), 0, "S");
		Add(chunkData, Spawner("Object", "WellFountain", 9, 12));
		Add(chunkData, Spawner("Object", "ImportantObject", 5, 7));
		Add(chunkData, Spawner("Object", "Mine", 8, 5));
		Add(chunkData, Spawner("Object", "Manhole", 11, 10));
		return chunkData;
	}

	private static ChunkData Shop()
	{
		ChunkData chunkData = NewChunk("Shop", 0, "Normal", "Shop");
		Room(chunkData);
		SpawnerBasic shopkeeper = Spawner("Agent", "Shopkeeper", 7, 9);
		shopkeeper.defaultGoal = "Guard";
		Add(chunkData, shopkeeper, 0, "W");
		return chunkData;
	}

	// The Mayor's office on the last floors: the podium where the Mayor's hat wins the game, and the Mayor facing it.
	private static ChunkData MayorOffice()
	{
		ChunkData chunkData = NewChunk("MayorOffice", 0, "MayorOffice", "MayorOffice");
		Room(chunkData);
		Add(chunkData, Spawner("Object", "Podium", 7, 9), 0, "S");
		SpawnerBasic mayor = Spawner("Agent", "Mayor", 8, 7);
		mayor.defaultGoal = "Guard";
		Add(chunkData, mayor, 0, "N");
		return chunkData;
	}

	private static ChunkData NewChunk(string chunkName, int shape, string functionType, string description)
	{
		ChunkData chunkData = new ChunkData();
		chunkData.chunkName = chunkName;
		chunkData.shape = shape;
		chunkData.functionType = functionType;
		chunkData.description = description;
		return chunkData;
	}

	private static void Room(ChunkData chunkData, string wallName, int x0, int y0, int x1, int y1)
	{
		chunkData.spawnerList.Add(Block("Floor", "Normal", x0 + 1, y0 + 1, x1 - 1, y1 - 1));
		chunkData.spawnerList.Add(Block("Wall", wallName, x0, y1, x1, y1));
		chunkData.spawnerList.Add(Block("Wall", wallName, x0, y0, x1, y0));
		chunkData.spawnerList.Add(Block("Wall", wallName, x0, y0 + 1, x0, y1 - 1));
		chunkData.spawnerList.Add(Block("Wall", wallName, x1, y0 + 1, x1, y1 - 1));
	}

	private static void Add(ChunkData chunkData, SpawnerBasic spawnerBasic, int extraVar = 0, string direction = "")
	{
		spawnerBasic.extraVar = extraVar;
		spawnerBasic.direction = direction;
		chunkData.spawnerList.Add(spawnerBasic);
	}

	// A spawner on one tile; tiles are numbered 0-15 from the chunk's south-west corner, 64 units a tile from its centre.
	private static SpawnerBasic Spawner(string spawnerType, string spawnerName, int tileX, int tileY)
	{
		return Block(spawnerType, spawnerName, tileX, tileY, tileX, tileY);
	}

	private static SpawnerBasic Block(string spawnerType, string spawnerName, int x0, int y0, int x1, int y1)
	{
		SpawnerBasic spawnerBasic = new SpawnerBasic();
		spawnerBasic.spawnerType = spawnerType;
		spawnerBasic.spawnerName = spawnerName;
		spawnerBasic.myPosX = ((x0 + x1) / 2f - 7.5f) * 64f;
		spawnerBasic.myPosY = ((y0 + y1) / 2f - 7.5f) * 64f;
		spawnerBasic.myScaleX = x1 - x0 + 1;
		spawnerBasic.myScaleY = y1 - y0 + 1;
		spawnerBasic.direction = string.Empty;
		spawnerBasic.defaultGoal = string.Empty;
		return spawnerBasic;
	}
}
