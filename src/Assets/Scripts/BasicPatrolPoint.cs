/*
 * Creates one PatrolPoint from loadLevel.patrolPointPrefab under patrolPointsNest for a
 * SpawnerBasic. It copies the spawner's patrol and point numbers, chunk, scenario choice and
 * position. GetInfo must run first to cache the GameController references. Only a server player
 * creates points, but the spawner is marked spawned either way.
 */
using UnityEngine;
using Rewired;

public class BasicPatrolPoint : MonoBehaviour //This script spawns patrol points
{
	private GameController gc;
	private GameResources gr;
	public RandomSelection rnd;
	public GameObject chunkPrefab;
	public LoadLevel loadLevel;
	public TileInfo tileInfo;
	public tk2dTileMap tilemapWalls;

	public void GetInfo ()
	{
		gc = GameController.gameController;
		gr = gc.gameResources;
		rnd = gc.scriptObject.GetComponent<RandomSelection> ();
		loadLevel = gc.scriptObject.GetComponent<LoadLevel> ();
		tileInfo = gc.scriptObject.GetComponent<TileInfo> ();
		tilemapWalls = tileInfo.tilemapWalls; 
	}

	/// <summary>
	/// The name and scale arguments are not read; the prefab always comes from LoadLevel.
	/// </summary>
	public void Spawn (SpawnerBasic spawner, string unused, Vector2 myPos, Vector2 myScale)
	{
		if (!gc.serverPlayer) {
			spawner.spawned = true;
			return;
		}
		Vector3 spawnPosition = new Vector3 (myPos.x, myPos.y, -0.7f);
		GameObject spawnedObjectRealGO = Instantiate (loadLevel.patrolPointPrefab, spawnPosition, Quaternion.Euler (0f, 0f, 0f), gc.patrolPointsNest.transform);
		PatrolPoint spawnedPatrolPoint = spawnedObjectRealGO.GetComponent<PatrolPoint> ();
		spawnedObjectRealGO.name = "PatrolPoint (" + spawnedPatrolPoint.UID + ")";
		spawnedPatrolPoint.patrolNum = spawner.patrolNum;
		spawnedPatrolPoint.pointNum = spawner.pointNum;
		spawnedPatrolPoint.startingChunk = spawner.startingChunk;
		spawnedPatrolPoint.scenarioChoice = spawner.scenarioChoice;
		spawnedPatrolPoint.startingPosition = myPos;
		spawner.spawned = true;
	}
}
