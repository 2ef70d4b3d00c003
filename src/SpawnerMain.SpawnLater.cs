/*
 * Defers two setup steps. A hole is spawned only after the level loader sets startedSetupMore. A
 * light is attached to an object one frame after the coroutine starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class SpawnerMain : MonoBehaviour
{
	/// <summary>
	/// SpawnLater reads these three fields when it resumes, not when it starts, so any value set
	/// before setup is flagged is the one used.
	/// </summary>
	public Vector3 holePos;

	public Vector3 holeScale;

	public Quaternion holeRot;

	private IEnumerator SpawnLater(PlayfieldObject playfieldObject, bool spawnDanger, bool networkHole)
	{
		while (!this.gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		this.SpawnHole(playfieldObject, this.holePos, this.holeScale, this.holeRot, spawnDanger, networkHole);
		yield break;
	}

	private IEnumerator SetupLight(ObjectReal objectReal)
	{
		yield return null;
		// The object may have been destroyed during the skipped frame, so it is checked again
		// here.
		if (objectReal != null)
		{
			// Only indoor lights are enlarged to 3x3 and linked back through objectReal.lightReal.
			// Outdoor lights are spawned but not stored on the object.
			if (this.gc.tileInfo.IsIndoors(objectReal.tr.position))
			{
				LightReal lightReal = this.SpawnLightReal(objectReal.transform.position, objectReal, 1);
				lightReal.tr.localScale = new Vector3(3f, 3f, 1f);
				objectReal.lightReal = lightReal;
			}
			else
			{
				this.SpawnLightReal(objectReal.transform.position, objectReal, 1);
			}
		}
		yield break;
	}
}
