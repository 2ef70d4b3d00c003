/*
 * Decides whether each level spawner fires, what it produces, and where it goes.
 * DetermineSpawnType rolls scenarios per chunk and per scene, then writes in (1) or out (2) flags
 * onto the matching spawners in gc.spawnerBasicList. It then applies the spawn chance and
 * all-or-nothing groups, remaps the type by level theme, picks a name through RandomSelection, and
 * pushes that name to grouped siblings through mustSpawn. Spawn turns the spawner's chunk-local
 * position into a world position and hands off to the component for its kind. GetInfo must run
 * first, and because flags written for one spawner are read by later ones, the order in which
 * spawners are processed changes the outcome.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicSpawn : MonoBehaviour {
	
	// Script References
	GameController gc;
	public RandomSelection rnd;
	public GameObject chunkPrefab;
	public LoadLevel loadLevel;
	public BasicWall basicWall;
	public BasicFloor basicFloor;
	public BasicAgent basicAgent;
	public BasicObject basicObject;
	public BasicItem basicItem;
	public BasicLight basicLight;
	public BasicPatrolPoint basicPatrolPoint;
	/// <summary>
	/// Counts quest chunks that reach the scenario difficulty roll; this class only ever increments
	/// it.
	/// </summary>
	public int questChunksCreated = 0;

	static Dictionary<string, int> ghl;

	/// <summary>
	/// RandomSelection and LoadLevel come from the shared script object, and the per-kind spawners
	/// come from this same GameObject; DetermineSpawnType and Spawn both depend on these
	/// references.
	/// </summary>
	public void GetInfo(){
		gc = GameController.gameController;
		rnd = gc.scriptObject.GetComponent<RandomSelection>();
		loadLevel = gc.scriptObject.GetComponent<LoadLevel>();
		basicWall = GetComponent<BasicWall>();
		basicFloor = GetComponent<BasicFloor>();
		basicAgent = GetComponent<BasicAgent>();
		basicObject = GetComponent<BasicObject>();
		basicItem = GetComponent<BasicItem>();
		basicLight = GetComponent<BasicLight>();
		basicPatrolPoint = GetComponent<BasicPatrolPoint>();
	}

	/// <summary>
	/// The scenarioYes, scenarioYes2, allOrNothingYes and allOrNothingYes2 flags use 0 for
	/// undecided, 1 for included and 2 for excluded. This method sets them on other spawners as
	/// well as this one, so later calls see decisions already made.
	/// </summary>
	public void DetermineSpawnType(SpawnerBasic spawnerBasic){
		bool willSpawn = false;
		bool doNothing = true;
		
		// Scenario Spawn
		if (spawnerBasic.spawnChance2 != 0 || spawnerBasic.spawnChance3 != 0) {
			// Any spawner that has a second- or third-tier chance is forced into the difficulty
			// scenario group, whatever its scenarioChunk said.
			spawnerBasic.scenarioChunk = "ScenarioDifficulty";
		}
		// Only the first undecided spawner of a chunk group rolls; the loop at the end of this
		// block decides every unspawned member with the same chunk and group, so the others skip
		// the roll.
		if (spawnerBasic.scenarioYes == 0 && spawnerBasic.scenarioChunk != string.Empty) {
			string roll = "";
			bool rand1 = false;
			// rand1 is set true unconditionally, so the body runs exactly once.
			do {
				if (spawnerBasic.scenarioChunk == "ScenarioDifficulty") {
					Chunk startingChunk = spawnerBasic.startingChunkReal;
					
					// Quest chunks add the quest number to the table key, for example
					// "ScenarioDifficultyLevel4Quest_2".
					if (startingChunk.giveQuest > 0) {
						questChunksCreated ++;
						int curClientDifficlty = 0;
						int extraDifficulty = 0;
						// In debug mode on early levels the theme raises difficulty; for example,
						// theme 2 adds 6.
						if (gc.debugMode && gc.sessionDataBig.curLevelEndless <= 3 && gc.levelTheme > 0) {
							extraDifficulty = gc.levelTheme*3;
						}
						// The server computes the difficulty and stores it, and clients read the
						// stored value so they draw from the same table. For example, level 7 plus
						// 5 from FindExtraPlayers gives 12, which is clamped to 10.
						if (gc.serverPlayer) {
							curClientDifficlty = gc.sessionDataBig.curLevelEndless + extraDifficulty + gc.loadLevel.FindExtraPlayers();
							if (curClientDifficlty > 10) { curClientDifficlty = 10; }
							gc.loadLevel.clientDifficulty = curClientDifficlty;
						}
						else {
							curClientDifficlty = gc.loadLevel.clientDifficulty;
						}
						roll = rnd.RandomSelect("ScenarioDifficultyLevel" + curClientDifficlty + "Quest_" + startingChunk.giveQuest,"Scenarios");
						// Rolls of 4 and 5 collapse to 3, because spawners only carry tier-2 and
						// tier-3 chances.
						if (roll == "ScenarioDifficulty4" || roll == "ScenarioDifficulty5") {
							roll = "ScenarioDifficulty3";
						}
					}
					else if (gc.staticChunk != string.Empty) {
						Debug.Log("Scenario Difficulty: " + gc.staticChunkDifficulty);
						roll = "ScenarioDifficulty" + gc.staticChunkDifficulty;
					}						
					else {
						int curClientDifficlty = 0;
						int extraDifficulty = 0;
						if (gc.debugMode && gc.sessionDataBig.curLevelEndless <= 3 && gc.levelTheme > 0) {
							extraDifficulty = gc.levelTheme*3;
						}
						if (gc.serverPlayer) {
							curClientDifficlty = gc.sessionDataBig.curLevelEndless + extraDifficulty + gc.loadLevel.FindExtraPlayers();
							if (curClientDifficlty > 10) { curClientDifficlty = 10; }
							gc.loadLevel.clientDifficulty = curClientDifficlty;
						}
						else {
							curClientDifficlty = gc.loadLevel.clientDifficulty;
						}
						
						roll = rnd.RandomSelect("ScenarioDifficultyLevel" + curClientDifficlty,"Scenarios");
						if (roll == "ScenarioDifficulty4" || roll == "ScenarioDifficulty5") {
							roll = "ScenarioDifficulty3";
						}
					}
					// The roll is stamped onto every agent, object, item, patrol point and
					// ungrouped spawner that shares this starting chunk, so each of them can read
					// the same scenarioChoice.
					for (int i = 0; i < gc.agentList.Count; i ++){
						Agent randomAgent = gc.agentList[i];
						if (randomAgent.startingChunk == spawnerBasic.startingChunk) {
							randomAgent.scenarioChoice = roll;
						}
					}
					for (int i = 0; i < gc.objectRealList.Count; i ++){
						ObjectReal randomObject = gc.objectRealList[i];
						if (randomObject.startingChunk == spawnerBasic.startingChunk) {
							randomObject.scenarioChoice = roll;
						}
					}
					for (int i = 0; i < gc.itemList.Count; i ++){
						Item randomItem = gc.itemList[i];
						if (randomItem.startingChunk == spawnerBasic.startingChunk) {
							randomItem.scenarioChoice = roll;
						}
					}
					for (int i = 0; i < gc.patrolPointList.Count; i ++){
						PatrolPoint randomPatrol = gc.patrolPointList[i];
						if (randomPatrol.startingChunk == spawnerBasic.startingChunk) {
							randomPatrol.scenarioChoice = roll;
						}
					}
					foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList){
						if (loopedSpawner.startingChunk == spawnerBasic.startingChunk && loopedSpawner.scenarioChunk == string.Empty) {
							loopedSpawner.scenarioChoice = roll;
						}
					}
				}
				else {
					try {
						// If RandomSelect throws, the group name itself becomes the roll.
						roll = rnd.RandomSelect(spawnerBasic.scenarioChunk,"Scenarios");
					} 
					catch {
						roll = spawnerBasic.scenarioChunk;
					}
				}
				rand1 = true;
			} while (rand1 == false);	
			// A level-wide gc.scenario overrides whatever was rolled.
			if (gc.scenario != string.Empty) {
				roll = gc.scenario;
			}
			foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList){
				// The forced difficulty grouping is reapplied to every spawner so that the
				// scenarioChunk comparison below matches them.
				if (loopedSpawner.spawnChance2 != 0 || loopedSpawner.spawnChance3 != 0) {
					loopedSpawner.scenarioChunk = "ScenarioDifficulty";
				}
				if (!loopedSpawner.spawned && loopedSpawner.scenarioYes == 0 && loopedSpawner.startingChunk == spawnerBasic.startingChunk && loopedSpawner.scenarioChunk == spawnerBasic.scenarioChunk) {
					// A spawner is included if its scenarioChoice equals the roll, or if it has a
					// nonzero chance for the rolled tier. For example, a roll of
					// ScenarioDifficulty2 with spawnChance2 40 sets scenarioYes to 1 and
					// spawnChance to 40.
					if (loopedSpawner.scenarioChoice == roll || (loopedSpawner.spawnChance2 != 0 && roll == "ScenarioDifficulty2") || (loopedSpawner.spawnChance3 != 0 && roll == "ScenarioDifficulty3")) {
						loopedSpawner.scenarioYes = 1;
						if (loopedSpawner.spawnChance2 != 0 && roll == "ScenarioDifficulty2") {
							loopedSpawner.spawnChance = loopedSpawner.spawnChance2;
						}
						if (loopedSpawner.spawnChance3 != 0 && roll == "ScenarioDifficulty3") {
							loopedSpawner.spawnChance = loopedSpawner.spawnChance3;
						}
					}
					else {
						loopedSpawner.scenarioYes = 2;
					}
				}
			}
		}

		// Scenario Spawn - Scene
		if (spawnerBasic.scenarioYes2 == 0 && spawnerBasic.scenarioScene != string.Empty) {
			// The scene scenario works like the chunk one, but it groups by scenarioScene across
			// the whole level instead of by chunk.
			string roll = "";
			bool rand1 = false;
			int count = 0;
			do {
				try {
					roll = rnd.RandomSelect(spawnerBasic.scenarioScene,"Scenarios");
				} 
				catch {
					roll = spawnerBasic.scenarioScene;
				}
				// Find out what scene we are in to see if we should even spawn this thing...
				if (transform.parent.transform.parent.transform.Find(roll)) {
					rand1 = true;
				}
				count ++;
			} while (rand1 == false && count < 100);	
			if (gc.scenario != string.Empty) {
				roll = gc.scenario;
			}
			foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList){
				if (!loopedSpawner.spawned && loopedSpawner.scenarioYes2 == 0 && loopedSpawner.scenarioScene == spawnerBasic.scenarioScene) {
					if (loopedSpawner.scenarioChoice == roll || (loopedSpawner.spawnChance2 != 0 && roll == "ScenarioDifficulty2") || (loopedSpawner.spawnChance3 != 0 && roll == "ScenarioDifficulty3")) {
						loopedSpawner.scenarioYes2 = 1;
						if (loopedSpawner.spawnChance2 != 0 && roll == "ScenarioDifficulty2") {
							loopedSpawner.spawnChance = loopedSpawner.spawnChance2;
						}
						if (loopedSpawner.spawnChance3 != 0 && roll == "ScenarioDifficulty3") {
							loopedSpawner.spawnChance = loopedSpawner.spawnChance3;
						}
					}
					else {	
						loopedSpawner.scenarioYes2 = 2;
					}
				}
			}
		}
		
		// Random Spawn Chance
		int rand = UnityEngine.Random.Range(0,101);
		// rand runs from 0 to 100 inclusive, so a spawnChance of 100 always passes and 0 passes
		// only on a roll of 0. Any exclusion flag of 2 blocks the spawn.
		if (rand <= spawnerBasic.spawnChance && spawnerBasic.allOrNothingYes != 2 && spawnerBasic.allOrNothingYes2 != 2 && spawnerBasic.scenarioYes != 2 && spawnerBasic.scenarioYes2 != 2) {
			// Will Spawn
			willSpawn = true;
		}

		// Do Something If Fail Spawn Chance
		if (rand > spawnerBasic.spawnChance) {
			// A failed spawner that was excluded by a scenario clears doNothing, so it does not
			// mark its all-or-nothing groups as excluded.
			if (spawnerBasic.scenarioYes == 2 || spawnerBasic.scenarioYes2 == 2) {
				doNothing = false;
			}
		}
		
		// Spawn Everything
		if (spawnerBasic.allOrNothingYes == 1 || spawnerBasic.allOrNothingYes2 == 1) {
			// Once a group is committed, its members spawn whatever their own roll was, unless
			// something has excluded them.
			if (spawnerBasic.allOrNothingYes != 2 && spawnerBasic.allOrNothingYes2 != 2 && spawnerBasic.scenarioYes != 2 && spawnerBasic.scenarioYes2 != 2) {
				willSpawn = true;
			}
		}
		
		// DO NOT SPAWN FAKEOBJECTS
		if (spawnerBasic.spawnerName == "FakeObject") {
			// FakeObject never spawns and never excludes its groups.
			willSpawn = false;
			doNothing = false;
		}
		
		// More Important Objects in Different Cases
		if (spawnerBasic.spawnerName == "ImportantObject") {
			// The first ImportantObject in a chunk becomes a chest and the rest use the no-chest
			// table; spawnerName is overwritten permanently.
			Chunk startingChunkReal = spawnerBasic.startingChunkReal;
			if (!startingChunkReal.chestAdded) {
				spawnerBasic.spawnerName = "ChestGood";
				startingChunkReal.chestAdded = true;
			}
			else {
				spawnerBasic.spawnerName = "ImportantObjectNoChests";
			}
		}
		
		// String to Spawn		
		string toSpawn = string.Empty;
		
		// Not a Type for Spawning - Double Check that Everything Spawns in the Correct Spot
		if (spawnerBasic.spawnerName == "SpawnerAgent" || spawnerBasic.spawnerName == "SpawnerFloor" || spawnerBasic.spawnerName == "SpawnerItem" || spawnerBasic.spawnerName == "SpawnerObject" || spawnerBasic.spawnerName == "SpawnerPatrolPoint" || spawnerBasic.spawnerName == "SpawnerWall" || spawnerBasic.spawnerName == "SpawnerLight") {
			// Generic spawner names get an empty type, while every other name is used directly as
			// the selection key.
			spawnerBasic.type = string.Empty;
		}
		else {
			// Not Generically Spawned
			spawnerBasic.type = spawnerBasic.spawnerName;
		}
		
		// Theme remaps run before the district remaps below, so their results feed into those
		// checks.
		if (gc.levelTheme == 1) {
			if (spawnerBasic.spawnerName == "HideoutAgent" && spawnerBasic.startingChunkReal.description == "Hideout") {
				spawnerBasic.type = "HideoutAgentIndustrial";
			}
		}
		else if (gc.levelTheme == 2) {
			if (spawnerBasic.spawnerName == "ShadyInteriorLight") {
				Chunk startingChunkReal = spawnerBasic.startingChunkReal;
				if (startingChunkReal.description == "Hideout" || startingChunkReal.description == "Factory") {
					spawnerBasic.type = "ShadyInteriorLightLevel3";
				}
			}
		}
		else if (gc.levelTheme == 4 || gc.levelTheme == 5) {
			if (spawnerBasic.spawnerName == "Bartender") {
				spawnerBasic.type = "Clerk";
			}
		}
		
		// Theme specific spawns...
		if (spawnerBasic.type == "Kidnapped" && gc.levelTheme != 5) {
			// If any of the first five session agentName slots is Gorilla, Kidnapped becomes
			// Gorilla and the spawn is forced even if the chance roll failed.
			for (int i = 0; i < 5; i ++) {
				if (gc.sessionData.agentName[i] == "Gorilla") {
					spawnerBasic.type = "Gorilla";
					willSpawn = true;
				}
			}
		}
		else if (spawnerBasic.type == "SlumsAgent") {
			// The district agent types are swapped to match the current theme. Themes 4 and 5 use
			// uptown agents, except in chunks described as DeportationCenter or Zoo.
			Chunk startingChunkReal = spawnerBasic.startingChunkReal;
			if (gc.levelTheme == 3) {
				spawnerBasic.type = "DowntownAgent";
			}
			else if (gc.levelTheme == 4 || gc.levelTheme == 5) {
				if (startingChunkReal.description != "DeportationCenter" && startingChunkReal.description != "Zoo") {
					spawnerBasic.type = "UptownAgent";
				}
			}
		}
		else if (spawnerBasic.type == "DowntownAgent") {
			if (gc.levelTheme == 1) {
				spawnerBasic.type = "SlumsAgent";
			}
			else if (gc.levelTheme == 4 || gc.levelTheme == 5) {
				spawnerBasic.type = "UptownAgent";
			}
		}
		else if (spawnerBasic.type == "UptownAgent") {
			if (gc.levelTheme == 1) {
				spawnerBasic.type = "SlumsAgent";
			}
			else if (gc.levelTheme == 3) {
				spawnerBasic.type = "DowntownAgent";
			}
		}
		else if (spawnerBasic.type == "Hooligans") {
			if (gc.levelTheme == 4 || gc.levelTheme == 5) {
				Chunk startingChunkReal = spawnerBasic.startingChunkReal;
				if (startingChunkReal.description != "DeportationCenter" && startingChunkReal.description != "Zoo" && startingChunkReal.description != "PoliceStation") {
					spawnerBasic.type = "UptownAgent";
				}
			}
		}
		
		// Ready to Spawn
		if (willSpawn == true) {		
			bool cancelSpawn = false;
			// A name pushed here by an earlier sibling wins, which skips both the random choice
			// and the one-of-each check.
			if (spawnerBasic.mustSpawn != string.Empty) {
				toSpawn = spawnerBasic.mustSpawn;
			}
			else {
				// Choose randomly via our selection criteria
				
				bool rand1 = false;
				// The draw is retried so that the chosen name is not already recorded for this
				// chunk's one-of-each number or for this scene group.
				int countLimit = 100;
				int count = 0;
				do {
					try {
						toSpawn = rnd.RandomSelect(spawnerBasic.type,"Basic");
					} 
					catch {
						toSpawn = spawnerBasic.type;
					}
					rand1 = true;					
					// Chunk Type or Scene Type
					if (spawnerBasic.oneOfEachChunk == 0 && spawnerBasic.oneOfEachScene == string.Empty) {
						// Do Nothing
					}
					else {	
						// Looking for One of Each of starting chunk, one of each # and object name
						foreach (OneOfEachTracker loopedOneOfEach in loadLevel.oneOfEachList){
							// Chunk duplicates match on starting chunk, group number and name;
							// scene duplicates match on scene group and name only.
							if (spawnerBasic.oneOfEachChunk != 0 && spawnerBasic.startingChunk == loopedOneOfEach.startingChunk && loopedOneOfEach.chunkOOE == spawnerBasic.oneOfEachChunk && loopedOneOfEach.ObjectName == toSpawn) {
								rand1 = false;
							}
							else if (spawnerBasic.oneOfEachScene != string.Empty && loopedOneOfEach.sceneOOE == spawnerBasic.oneOfEachScene && loopedOneOfEach.ObjectName == toSpawn) {
								rand1 = false;
							}
						}
					}
					count ++;
				} while (rand1 == false && count < countLimit);
				
				// If the loop used all 100 tries, the spawn is cancelled.
				if (count == countLimit) {
					// We couldn't find one
					cancelSpawn = true;
				}
				else if (spawnerBasic.oneOfEachChunk != 0 || spawnerBasic.oneOfEachScene != string.Empty) {
					// First time spawning this
					OneOfEachTracker newOneOfEach = new OneOfEachTracker();
					// Recording the choice makes later spawners in the same group draw a different
					// name.
					newOneOfEach.ObjectName = toSpawn;
					newOneOfEach.chunkOOE = spawnerBasic.oneOfEachChunk;
					newOneOfEach.sceneOOE = spawnerBasic.oneOfEachScene;
					newOneOfEach.startingChunk = spawnerBasic.startingChunk;
					loadLevel.oneOfEachList.Add(newOneOfEach);
				}
			}
						
			// Spawn All or Nothing Chunk Type and Scene Type
			if (spawnerBasic.allOrNothingChunk == 0 && spawnerBasic.allOrNothingYes == 0) {
				// Do Nothing
			}
			else {	
				// Spawning commits the chunk all-or-nothing group: undecided unspawned members are
				// set to 1, so their own call forces a spawn.
				foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList){
					if (!loopedSpawner.spawned && loopedSpawner.startingChunk == spawnerBasic.startingChunk && loopedSpawner.allOrNothingChunk == spawnerBasic.allOrNothingChunk) {
						if (loopedSpawner.allOrNothingYes == 0) {
							loopedSpawner.allOrNothingYes = 1;
						}
					}
				}
			}
			if (spawnerBasic.allOrNothingScene == string.Empty && spawnerBasic.allOrNothingYes2 == 0) {
				// Do Nothing
			}
			else {	
				// Committing the scene group works the same way, matched on allOrNothingScene
				// across the level.
				foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList){
					if (!loopedSpawner.spawned && loopedSpawner.allOrNothingScene == spawnerBasic.allOrNothingScene) {
						if (loopedSpawner.allOrNothingYes2 == 0) {
							loopedSpawner.allOrNothingYes2 = 1;
						}
					}
				}
			}
			
			// Spawn this object at this location	
			if (spawnerBasic.multipleInChunk == 0 && !cancelSpawn) {
				// A cancelled spawn neither places anything nor passes its name on to siblings in
				// the chunk.
				Spawn(spawnerBasic, toSpawn);
			}
			else if (!cancelSpawn){
				// Look up Multiple in Chunk
				foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList){
					// Other unspawned spawners in the same chunk that share this multipleInChunk
					// number and spawnerType are forced to the same name.
					if (!loopedSpawner.spawned && loopedSpawner.startingChunk == spawnerBasic.startingChunk && loopedSpawner.spawnerID != spawnerBasic.spawnerID && loopedSpawner.multipleInChunk == spawnerBasic.multipleInChunk && loopedSpawner.spawnerType == spawnerBasic.spawnerType) {
						loopedSpawner.mustSpawn = toSpawn;
					}
				}
				Spawn(spawnerBasic, toSpawn);
			}
			
			// Spawn this object in this scene
			// Look up Multiple in Scene
			foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList){
				// Empty and "0" both mean the spawner has no scene group. This propagation does
				// not check cancelSpawn.
				if (!loopedSpawner.spawned && loopedSpawner.multipleInScene != string.Empty && loopedSpawner.multipleInScene != "0" && loopedSpawner.multipleInScene == spawnerBasic.multipleInScene && loopedSpawner.spawnerType == spawnerBasic.spawnerType) {
					loopedSpawner.mustSpawn = toSpawn;
				}
			}
		}
		else if (doNothing == true) {
			// Look up All or Nothing
			if (spawnerBasic.allOrNothingChunk != 0) {
				// A failed spawn excludes the undecided members of its chunk group (set to 2),
				// which then blocks them at the chance check and at the forced spawn.
				foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList) {
					if (!loopedSpawner.spawned && loopedSpawner.allOrNothingYes == 0 && loopedSpawner.startingChunk == spawnerBasic.startingChunk && loopedSpawner.allOrNothingChunk == spawnerBasic.allOrNothingChunk) {
						loopedSpawner.allOrNothingYes = 2;
					}
				}
			}
			if (spawnerBasic.allOrNothingScene != string.Empty) {
				foreach (SpawnerBasic loopedSpawner in gc.spawnerBasicList) {
					if (!loopedSpawner.spawned && loopedSpawner.allOrNothingYes2 == 0 && loopedSpawner.allOrNothingScene == spawnerBasic.allOrNothingScene) {
						loopedSpawner.allOrNothingYes2 = 2;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Spawn expects startingChunkReal to be set and the per-kind components to have been filled in
	/// by GetInfo.
	/// </summary>
	public void Spawn(SpawnerBasic spawnerBasic, string spawnerName){
		Vector2 vec2 = Vector2.zero;
		Vector2 vec3 = new Vector2(spawnerBasic.myScaleX, spawnerBasic.myScaleY);
		Chunk startingChunkReal = spawnerBasic.startingChunkReal;		
		// Dividing by 64 and multiplying by 0.64 scales the position by 0.01; for example, a
		// myPosX of 320 becomes 3.2 units from the chunk origin.
		Vector2 myTransform = new Vector2(spawnerBasic.myPosX,spawnerBasic.myPosY)/64*.64f;
		
		// Mirrored or Rotated Placements
		if (startingChunkReal.chunkDirX == "Reverse" && !spawnerBasic.skipRotations) {
			myTransform = new Vector2(-myTransform.x,myTransform.y);
		}
		if (startingChunkReal.chunkDirY == "Reverse" && !spawnerBasic.skipRotations) {
			myTransform = new Vector2(myTransform.x,-myTransform.y);
		}
		// A quarter turn maps (x, y) to (-y, x), so (1, 2) becomes (-2, 1). The scale axes are
		// swapped so width and height follow the turn.
		if (startingChunkReal.chunkRotate == 1 && !spawnerBasic.skipRotations) {
			myTransform = new Vector2(-myTransform.y,myTransform.x);
			vec3 = new Vector2(vec3.y,vec3.x);
		}
				
		// Get Position
		vec2 = new Vector2(spawnerBasic.startingChunkReal.transform.position.x,spawnerBasic.startingChunkReal.transform.position.y) + myTransform;
		
		// SPAWN!!!
		switch (spawnerBasic.spawnerType){
		// A spawnerType that matches none of these cases spawns nothing.
		case "Wall":
			basicWall.Spawn(spawnerBasic, spawnerName, vec2, vec3);
			break;
		case "Floor":
			basicFloor.Spawn(spawnerBasic, spawnerName, vec2, vec3);
			break;			
		case "Agent":
			basicAgent.Spawn(spawnerBasic, spawnerName, vec2, vec3);
			break;
		case "Object":
			basicObject.Spawn(spawnerBasic, spawnerName, vec2, vec3);
			break;
		case "Item":
			basicItem.Spawn(spawnerBasic, spawnerName, vec2, vec3);
			break;
		case "Light":
			basicLight.Spawn(spawnerBasic, spawnerName, vec2, vec3);
			break;
		case "PatrolPoint":
			basicPatrolPoint.Spawn(spawnerBasic, spawnerName, vec2, vec3);
			break;
		};
	}
}
