/*
 * Sizes a light once at startup, then registers it in the game controller's shared light list and
 * removes it again on destroy. Awake caches references, takes an ID from gc.lightRealCount, and
 * resets the color and size to "not set" markers. Other code can assign lightReal2Color, lightSize
 * or the Med sizes between Awake and Start, and Start applies them. LightUpWhenClose is a polling
 * coroutine that shows the mesh only near the first player.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;
using Pathfinding;
using Light2D;
public partial class LightReal : MonoBehaviour
{
	public GameController gc;
	public Transform tr;
	public Color lightReal2Color;
	public GameObject go;
	public Agent playerAgent;
	public Agent playerAgent2;
	public Agent playerAgent3;
	public Agent playerAgent4;
	public Light myLight;
	public MeshRenderer myMeshRenderer;
	public int lightRange;
	public int lightRealID;
	public Light2D.LightSprite fancyLight;
	public GameObject fancyLightGo;
	public Sprite pointLightSpecial;
	public int startingChunk;
	public Chunk startingChunkReal;
	public int lightSize;
	public int lightSizeMedX;
	public int lightSizeMedY;
	public Vector2 curPosition;
	public float curPosX;
	public float curPosY;
	public bool agentLight;

	void Awake()
	{
		gc = GameController.gameController;
		go = gameObject;
		tr = transform;
		playerAgent = gc.playerAgent;
		playerAgent2 = gc.playerAgent2;
		playerAgent3 = gc.playerAgent3;
		playerAgent4 = gc.playerAgent4;
		myLight = GetComponent<Light>();
		myMeshRenderer = GetComponent<MeshRenderer>();
		// Post-increment: with the counter at 3, this light gets ID 3 and the counter becomes 4,
		// so each light gets a distinct ID.
		lightRealID = gc.lightRealCount++;

		// If there is no LightSprite child, fancyLight is null and the next line throws; the empty
		// catch absorbs that, and fancyLightGo stays unset.
		try
		{
			fancyLight = tr.GetComponentInChildren<Light2D.LightSprite>();
			fancyLightGo = fancyLight.gameObject;
		}
		catch
		{
		}
		// Black and -1 act as markers that Start tests, so values set after Awake override them.
		lightReal2Color = Color.black;
		lightSize = -1;
	}

	void Start()
	{
		if (lightReal2Color != Color.black)
		{
			fancyLight.Color = lightReal2Color;
		}
		if (gc.lightingType == "Med")
		{
			// Explicit Med sizes win when either is non-zero; otherwise the scale comes from
			// lightSize, depending on whether the position is indoors.
			if (lightSizeMedX == 0 && lightSizeMedY == 0)
			{
                if (gc.tileInfo.IsIndoors(tr.position))
                {
					string description = string.Empty;
					if (startingChunkReal != null)
					{
						description = startingChunkReal.description;
					}
					// Greenhouse chunks get bigger lights: size 2 gives 9 instead of 7, and size 1
					// gives 6 instead of 4. Any other size leaves the scale unchanged.
					if (description == "Greenhouse")
					{
						if (lightSize == 2)
						{
							tr.localScale = new Vector3(9f, 9f, 1f);
						}
						else if (lightSize == 1)
						{
							tr.localScale = new Vector3(6f, 6f, 1f);
						}
					}
					else
					{
						if (lightSize == 2)
						{
							tr.localScale = new Vector3(7f, 7f, 1f);
						}
						else if (lightSize == 1)
						{
							tr.localScale = new Vector3(4f, 4f, 1f);
						}
					}
				}
				else
				{
					if (lightSize == -1)
					{

					}
					else
					{
						// Outdoors each size step is six units, so lightSize 2 gives a 12x12
						// scale.
						tr.localScale = new Vector3((float)(lightSize * 6), (float)(lightSize * 6), 1f);
					}
				}
			}
			else
			{
				tr.localScale = new Vector3((float)lightSizeMedX, (float)lightSizeMedY, 1f);
			}
		}
		else
		{
			if (lightSize == -1)
			{

			}
			else
			{
				tr.localScale = new Vector3((float)(lightSize * 6), (float)(lightSize * 6), 1f);
			}
		}
		// Lights that belong to agents stay out of the shared list.
		if (!agentLight)
		{
			gc.lightRealsList.Add(this);
		}

	}

	void OnDestroy()
	{
		// Agent lights were never added; List.Remove then simply returns false.
		gc.lightRealsList.Remove(this);
    }

	IEnumerator LightUpWhenClose()
	{
		do
		{
			// Checks only the first player, every 0.2 s, and hides the mesh beyond 15 units.
			float distance = Vector2.Distance(tr.position, playerAgent.tr.position);

			if (distance > 15f)
			{
				myMeshRenderer.enabled = false;
			}
			else
			{
				myMeshRenderer.enabled = true;
			}

			yield return new WaitForSeconds(0.2f);
		}
		while (playerAgent != null);
	}
}
