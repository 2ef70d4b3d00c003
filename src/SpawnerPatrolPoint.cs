/*
 * Turns a patrol-point spawner into a PatrolPoint object on the server. Other peers mark it
 * spawned and only destroy it once the loader sets startedSetupMore. The server path copies the
 * patrol and point numbers, chunk, scenario choice and position onto a new instance under
 * patrolPointsNest. It then destroys the spawner.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpawnerPatrolPoint : Spawner
{
	public int patrolNum;

	public int pointNum;

	public SpawnerPatrolPoint()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.spawnerType = "PatrolPoint";
		// On non-server peers spawned is set at once. The GameObject itself survives until setup
		// reaches startedSetupMore.
		if (!this.gc.serverPlayer)
		{
			this.spawned = true;
			base.StartCoroutine(this.WaitToDestroy());
		}
	}

	private IEnumerator WaitToDestroy()
	{
		while (!this.gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	public override void spawn(string unused)
	{
		// The point sits at the spawner's x and y with z fixed at -0.7. The name includes its UID,
		// e.g. "PatrolPoint (12)".
		Vector3 velocity = new Vector3(base.transform.position.x, base.transform.position.y, -0.7f);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.loadLevel.patrolPointPrefab, velocity, Quaternion.Euler(0f, 0f, 0f), this.gc.patrolPointsNest.transform);
		PatrolPoint component = gameObject.GetComponent<PatrolPoint>();
		gameObject.name = "PatrolPoint (" + component.UID + ")";
		component.patrolNum = this.patrolNum;
		component.pointNum = this.pointNum;
		component.startingChunk = this.startingChunk;
		component.scenarioChoice = this.scenarioChoice;
		component.startingPosition = base.transform.position;
		this.spawned = true;
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
