/*
 * Creates a LightReal for a spawner when gc.lightingType is Full or Med. Lights flagged onlyFull
 * are skipped on Med, and lights flagged onlyMed are skipped on Full. For Med, the spawner's
 * medium X and Y sizes are swapped when the chunk's rotation turns the light sideways. The light's
 * details are then passed to spawnerMain.SetLightRealDetails. GetInfo caches references and fills
 * a set of Color32 fields, and it must run before Spawn.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BasicLight : MonoBehaviour
{
	public void GetInfo()
	{
		this.gc = GameController.gameController;
		this.gr = this.gc.gameResources;
		this.rnd = this.gc.scriptObject.GetComponent<RandomSelection>();
		this.loadLevel = this.gc.scriptObject.GetComponent<LoadLevel>();
		this.tileInfo = this.gc.scriptObject.GetComponent<TileInfo>();
		this.tilemapWalls = this.tileInfo.tilemapWalls;
		// Each color is RGBA, and the last value sets its opacity.
		this.defaultColor = new Color32(161, 161, 161, 105);
		this.labColor = new Color32(64, 224, byte.MaxValue, 180);
		this.homeColor = new Color32(199, 174, 120, 160);
		this.whiteColor = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 120);
		this.redColor = new Color32(159, 0, 0, 200);
		this.pinkColor = new Color32(159, 0, 148, 200);
		this.pinkWhiteColor = new Color32(208, 163, byte.MaxValue, 120);
		this.purpleColor = new Color32(111, 0, 159, 200);
		this.blueColor = new Color32(62, 62, byte.MaxValue, 200);
		this.cyanColor = new Color32(0, 113, 159, 200);
		this.greenColor = new Color32(0, 159, 60, 200);
		this.cyanGreenColor = new Color32(0, 180, 143, 200);
		this.poolColor = new Color32(0, 213, byte.MaxValue, 85);
		this.zooColor = new Color32(0, byte.MaxValue, 181, 85);
		this.lightBlueColor = new Color32(124, 151, 189, 180);
		this.homeColorUptown = new Color32(205, 173, 219, 85);
		this.fireStationColor = new Color32(125, 87, 248, 111);
	}

	public void Spawn(SpawnerBasic spawner, string lightRealName, Vector2 myPos, Vector2 myScale)
	{
		// A client marks the spawner done at once. It stops only when loadLevel.startedSetupMore
		// is set, and otherwise goes on to create the light locally.
		if (!this.gc.serverPlayer)
		{
			spawner.spawned = true;
			if (this.gc.loadLevel.startedSetupMore)
			{
				return;
			}
		}
		Chunk startingChunkReal = spawner.startingChunkReal;
		Vector3 position = new Vector3(myPos.x, myPos.y, -0.5f);
		GameObject lightObject = null;
		// When this check skips the light, spawner.spawned is not set here. For any lightingType
		// other than Full or Med, the spawner is marked spawned but no light is created.
		if ((!(this.gc.lightingType == "Med") || !spawner.onlyFull) && (!(this.gc.lightingType == "Full") || !spawner.onlyMed))
		{
			if (this.gc.lightingType == "Med" && spawner.lightSizeMedX != 0 && spawner.lightSizeMedY != 0)
			{
				// The direction always starts at N. The X mirror therefore never changes it, and
				// only chunkRotate 1 can end on E or W. So the sizes swap exactly when chunkRotate
				// is 1 and skipRotations is false. Example: a Y mirror plus rotation gives N, then
				// S, then E.
				string lightDirection = "N";
				if (startingChunkReal.chunkDirX == "Reverse" && !spawner.skipRotations)
				{
					string currentDirection = lightDirection;
					switch (currentDirection)
					{
					case "N":
						lightDirection = "N";
						break;
					case "S":
						lightDirection = "S";
						break;
					default:
						if (currentDirection == "E")
						{
							lightDirection = "W";
						}
						else if (currentDirection == "W")
						{
							lightDirection = "E";
						}
						break;
					}
				}
				if (startingChunkReal.chunkDirY == "Reverse" && !spawner.skipRotations)
				{
					string currentDirection = lightDirection;
					switch (currentDirection)
					{
					case "N":
						lightDirection = "S";
						break;
					case "S":
						lightDirection = "N";
						break;
					default:
						if (currentDirection == "E")
						{
							lightDirection = "E";
						}
						else if (currentDirection == "W")
						{
							lightDirection = "W";
						}
						break;
					}
				}
				if (startingChunkReal.chunkRotate == 1 && !spawner.skipRotations)
				{
					string currentDirection = lightDirection;
					switch (currentDirection)
					{
					case "N":
						lightDirection = "W";
						break;
					case "S":
						lightDirection = "E";
						break;
					default:
						if (currentDirection == "E")
						{
							lightDirection = "N";
						}
						else if (currentDirection == "W")
						{
							lightDirection = "S";
						}
						break;
					}
				}
				if (lightDirection == "E" || lightDirection == "W")
				{
					// The swap is written back into the spawner, so SetLightRealDetails receives
					// the swapped sizes and they remain stored on the spawner.
					int previousSizeX = spawner.lightSizeMedX;
					spawner.lightSizeMedX = spawner.lightSizeMedY;
					spawner.lightSizeMedY = previousSizeX;
				}
			}
			if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
			{
				// Full and Med both use lightReal2Prefab. The light gets the spawner's full
				// lightSize and its medium X and Y sizes, and SetLightRealDetails applies them.
				lightObject = UnityEngine.Object.Instantiate<GameObject>(this.gc.spawnerMain.lightReal2Prefab, position, Quaternion.Euler(0f, 0f, 0f));
				LightReal lightReal = lightObject.GetComponent<LightReal>();
				this.gc.spawnerMain.SetLightRealDetails(lightReal, lightObject, spawner.startingChunk, startingChunkReal, spawner.lightSize, spawner.lightSizeMedX, spawner.lightSizeMedY, lightRealName);
			}
			spawner.spawned = true;
		}
	}

	private GameController gc;

	private GameResources gr;

	public RandomSelection rnd;

	public GameObject chunkPrefab;

	public LoadLevel loadLevel;

	public TileInfo tileInfo;

	public tk2dTileMap tilemapWalls;

	private Color32 defaultColor;

	private Color32 labColor;

	private Color32 homeColor;

	private Color32 whiteColor;

	private Color32 redColor;

	private Color32 pinkColor;

	private Color32 pinkWhiteColor;

	private Color32 purpleColor;

	private Color32 blueColor;

	private Color32 cyanColor;

	private Color32 greenColor;

	private Color32 cyanGreenColor;

	private Color32 poolColor;

	private Color32 zooColor;

	private Color32 lightBlueColor;

	private Color32 homeColorUptown;

	private Color32 fireStationColor;
}
