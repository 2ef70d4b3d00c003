/*
 * Handles a floor manhole whose cover can open into a hole. On the server, Start removes it unless
 * the level theme, the "MixedUpLevels" challenge or the "WarZone" feeling allows it, and in a war
 * zone it opens by itself once early loading ends. HoleAppear spawns the hole on the server and
 * sends a "HoleAppear" action, which clients run through ObjectAction to hide the cover locally.
 * The opened and normalHole flags are stored in ora.bool1 and ora.bool2. Start reads opened to
 * hide the cover, and a client reads normalHole to rename the object to a hole.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

public class Manhole : ObjectReal
{
	public Hole hole;

	public bool opened
    {
        get
        {
            return ora.bool1;
        }

        set
        {
			ora.bool1 = value;
        }
    }

	public bool normalHole
    {
        get
        {
            return ora.bool2;
        }

        set
        {
			ora.bool2 = value;
        }
    }

	public void SetVars()
    {
		OnFloor = true;
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		damageAccumulates = false;
		noInterest = true;
		
		fireProof = true;
		damageAccumulates = false;
		noShadow = true;

		SetSDangerousToWalk(true);
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();

		opened = false;
		hole = null;
		objectSprite.meshRenderer.enabled = true;
		normalHole = false;
		StopAllCoroutines();

		pathingHelper.RevertAllVars();
	}

	protected override void Awake()
	{
		base.Awake();

		SetVars();

		pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();

		SetVars();

		pathingHelper.RecycleAwake();
	}

	protected override void Start()
	{
		base.Start();

		// Only the server removes the manhole, and only when none of these holds: theme 3, the
		// "MixedUpLevels" challenge or a "WarZone" feeling.
		if (gc.levelTheme != 3 && gc.challenges.Contains("MixedUpLevels") == false && gc.levelFeeling != "WarZone" && gc.serverPlayer == true)
		{
			objectName = "Manhole";
			RemoveMe();
			return;
		}

		if (opened == true)
        {
			objectSprite.meshRenderer.enabled = false;
		}

		if (gc.lightingType != "None")
		{
			StartCoroutine(SetLightingLater());
		}

		TileData curTileData = gc.tileInfo.GetTileData(tr.position);
		// The tile is flagged as a future hole even while the cover is still closed.
		curTileData.futureHole = true;

		if (gc.serverPlayer == true && gc.levelFeeling == "WarZone")
        {
			StartCoroutine(HoleAppearAfterLoad());
		}
		else if (gc.serverPlayer == false && normalHole == true)
        {
			objectRealRealName = gc.nameDB.GetName("Hole", "Object");
		}
	}

	IEnumerator SetLightingLater()
	{
		// A client has to find the light by its clone name after loading, while the server uses
		// lightReal as already set.
		if (gc.serverPlayer == false)
		{
			while (gc.loadComplete == false)
			{
				yield return null;
			}

			// Tilesets without lamps have no such child, so the coroutine ends without moving a
			// light.
			if (tr.Find("LightReal(Clone)") == null)
			{
				//no lamps on this tileset
				yield break;
			}

			lightReal = tr.Find("LightReal(Clone)").GetComponent<LightReal>();
		}

		// Puts the light 0.12 units below the object's origin.
		lightReal.tr.localPosition = new Vector3(0, -0.12f);
	}

	IEnumerator WaitForLoadCompleteEarly()
    {
		while (gc.loadCompleteEarly == false)
        {
			yield return null;
        }

		//we don't want pathing checking the manhole if it's not active
		pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 3;
		pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
	}

	IEnumerator HoleAppearAfterLoad()
    {
		while (gc.loadCompleteEarly == false)
		{
			yield return null;
		}

		HoleAppear();
    }

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

		if (noMoreObjectActions == false)
		{
			if (myAction == "HoleAppear")
            {
				HoleAppear();
			}
		}

		noMoreObjectActions = false;
	}

	public void ChangePathing()
    {
		// Only agents whose pathing value is 1 are told to re-path.
		for (int i = 0; i < gc.agentList.Count; i++)
        {
			if (gc.agentList[i].pathing == 1)
            {
				gc.agentList[i].pathfindingAI.rePath = true;
            }
        }
    }

	public void HoleAppear()
    {
		// The visible cover acts as the guard. Once the first call disables the renderer, later
		// calls do nothing, so a hole is spawned at most once.
		if (objectSprite.meshRenderer.enabled == true)
		{
			if (gc.serverPlayer == true)
			{
				Vector3 holeSpawnPos = tr.position;
				// The hole is placed 0.24 units below the manhole and scaled 1.5 by 1.5, so a
				// manhole at y = 3.00 spawns its hole at y = 2.76.
				holeSpawnPos = new Vector3(tr.position.x, tr.position.y - 0.24f, tr.position.z);
				hole = gc.spawnerMain.SpawnHole(this, holeSpawnPos, new Vector3(1.5f, 1.5f, 1f), Quaternion.identity, false, true);
				hole.ObjectHoleAppear("Manhole");

				gc.playerAgent.objectMult.ObjectAction(objectNetID, "HoleAppear");
			}

			objectSprite.meshRenderer.enabled = false;
			opened = true;

			SetSDangerousToWalk(true);

			gc.audioHandler.Play(this, "ManholeOpen");

			// Only in a war zone is the object renamed to a hole and normalHole set. That flag
			// later makes clients use the same name in Start.
			if (gc.levelFeeling == "WarZone")
            {
				objectRealRealName = gc.nameDB.GetName("Hole", "Object");
				normalHole = true;
            }
		}
	}
}
