/*
 * Creates a light at the spawner's position when the level's lighting type allows it, then removes
 * the spawner. On clients, Awake marks the spawner spawned and destroys it once setup begins.
 * spawn drops lights meant only for the other lighting mode and finds the owning chunk. Under Med
 * lighting it checks whether chunk mirroring and rotation turn the light sideways, swapping its
 * Med X and Y sizes if so.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

// Token: 0x0200007B RID: 123
public class SpawnerLight : Spawner
{
	// Token: 0x0400071B RID: 1819
	public int lightSize;

	// Token: 0x0400071C RID: 1820
	public int lightSizeMedX;

	// Token: 0x0400071D RID: 1821
	public int lightSizeMedY;

	// Token: 0x0400071E RID: 1822
	public bool onlyFull;

	// Token: 0x0400071F RID: 1823
	public bool onlyMed;

	// Token: 0x0600057A RID: 1402 RVA: 0x0003F926 File Offset: 0x0003DB26
	protected override void Awake()
	{
		base.Awake();
		this.spawnerType = "Light";
		if (!this.gc.serverPlayer)
		{
			this.spawned = true;
			base.StartCoroutine(this.WaitToDestroy());
		}
	}

	// Token: 0x0600057B RID: 1403 RVA: 0x0003F95F File Offset: 0x0003DB5F
	private IEnumerator WaitToDestroy()
	{
		while (!this.gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	// Token: 0x0600057C RID: 1404 RVA: 0x0003F97C File Offset: 0x0003DB7C
	public override void spawn(string lightRealName)
	{
		// onlyFull lights are dropped under Med lighting and onlyMed lights under Full lighting,
		// but both are still marked spawned.
		if ((this.gc.lightingType == "Med" && this.onlyFull) || (this.gc.lightingType == "Full" && this.onlyMed))
		{
			this.spawned = true;
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		Chunk chunk = base.transform.parent.GetComponent<Chunk>();
		if (chunk == null)
		{
			chunk = base.transform.parent.transform.parent.GetComponent<Chunk>();
		}
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, -0.5f);
		// The swap needs both Med sizes to be non-zero.
		if (this.gc.lightingType == "Med" && this.lightSizeMedX != 0 && this.lightSizeMedY != 0)
		{
			// The direction always starts at "N". Reverse X leaves it N and reverse Y turns it S,
			// so only chunkRotate 1 makes it sideways, and only when skipRotations is off.
			string text = "N";
			if (chunk.chunkDirX == "Reverse" && !this.skipRotations)
			{
				switch (text)
				{
				case "N":
					text = "N";
					break;
				case "S":
					text = "S";
					break;
				case "E":
					text = "W";
					break;
				case "W":
					text = "E";
					break;
				}
			}
			if (chunk.chunkDirY == "Reverse" && !this.skipRotations)
			{
				switch (text)
				{
				case "N":
					text = "S";
					break;
				case "S":
					text = "N";
					break;
				case "E":
					text = "E";
					break;
				case "W":
					text = "W";
					break;
				}
			}
			if (chunk.chunkRotate == 1 && !this.skipRotations)
			{
				switch (text)
				{
				case "N":
					text = "W";
					break;
				case "S":
					text = "E";
					break;
				case "E":
					text = "N";
					break;
				case "W":
					text = "S";
					break;
				}
			}
			// Sideways lights swap their Med sizes, so 4 × 2 becomes 2 × 4; the fields themselves
			// are overwritten.
			if (text == "E" || text == "W")
			{
				int num = this.lightSizeMedX;
				this.lightSizeMedX = this.lightSizeMedY;
				this.lightSizeMedY = num;
			}
		}
		GameObject x = null;
		// Lighting types other than Full and Med create no light, yet the spawner is still marked
		// spawned and destroyed.
		if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
		{
			x = UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.lightReal2Prefab, position, Quaternion.Euler(0f, 0f, 0f));
			LightReal component2 = x.GetComponent<LightReal>();
			this.gc.spawnerMain.SetLightRealDetails(component2, x, this.startingChunk, chunk, this.lightSize, this.lightSizeMedX, this.lightSizeMedY, lightRealName);
		}
		this.spawned = true;
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
