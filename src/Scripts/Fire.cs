/*
 * Runs one fire. DoEnable resets every field, registers the fire in the controller's fire list and
 * reads the tile under it. UpdateFire then counts down its life and damages what its trigger
 * holds, plus the object it is burning, every half second. Countdown, damage and expiry happen
 * only on the server player. DestroyMe undoes the setup: it leaves the fire list, stops sound and
 * particles, releases the burning object and spawned object agent, and restores the pathing tag.
 * It then parks the fire under the fires nest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Fire : PlayfieldObject
{
	public Agent agent;

	public bool hasAgent;

	public int fireNetID;

	public int damage;

	public float timeLeft;

	public float timeUntilDamage;

	public List<PlayfieldObject> objectList = new List<PlayfieldObject>();

	public TileData curTileData;

	public int wallOwner;

	public int wallStartingChunk;

	public GameObject burningObject;

	public bool hasBurningObject;

	public NetworkInstanceId burningObjectID;

	public Agent burningObjectAgent;

	public ObjectReal burningObjectObjectReal;

	public Item burningObjectItem;

	public bool burningObjectWall;

	public GameObject burningObjectWallGo;

	public PlayfieldObject sourceObject;

	public bool itemFire;

	public bool noObject;

	public ObjectReal objectReal;

	public Agent objectAgent;

	public Vector3 fireParticlesPosition;

	public Transform ownCheckWallHelper;

	public int oilFireTime;

	public bool neverGoOut;

	public bool canSpread;

	public bool hasSpreadOil;

	public bool getOut;

	public PlayfieldObject pathingHelper;

	public ParticleEffect fireEffectsHot;

	public ParticleEffect fireSmokeParticles;

	public bool spawnCarbonDioxide;

	public bool destroying;

	public bool destroyingOnClient;

	public bool puttingOutFire;

	public bool agentDestroyed;

	public bool mustDestroy;

	protected override void Awake()
	{
		base.Awake();
		playfieldObjectType = "Fire";
		playfieldObjectFire = this;
		isFire = true;
		pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
		fireEffectsHot = tr.Find("P_FireHot").GetComponent<ParticleEffect>();
		fireSmokeParticles = tr.Find("P_FireSmoke").GetComponent<ParticleEffect>();
	}

	private void OnEnable()
	{
		// Only clients reset on enable. On the server player, DoEnable does not run from here, so
		// the reset must come from another call before the fire is used.
		if (!gc.serverPlayer)
		{
			DoEnable();
		}
	}

	public void DoEnable()
	{
		if (!gc.firesList.Contains(this))
		{
			gc.firesList.Add(this);
		}
		isFire = true;
		// A fresh fire starts with 10 seconds to live and damage 5, and its first damage tick is
		// 0.5 seconds away.
		timeLeft = 10f;
		timeUntilDamage = 0.5f;
		damage = 5;
		agent = null;
		hasAgent = false;
		fireNetID = -1;
		objectList.Clear();
		wallOwner = 0;
		wallStartingChunk = 0;
		burningObject = null;
		hasBurningObject = false;
		burningObjectID = NetworkInstanceId.Invalid;
		burningObjectAgent = null;
		burningObjectObjectReal = null;
		burningObjectItem = null;
		burningObjectWall = false;
		burningObjectWallGo = null;
		sourceObject = null;
		itemFire = false;
		noObject = false;
		objectReal = null;
		objectAgent = null;
		ownCheckWallHelper = null;
		oilFireTime = 0;
		neverGoOut = false;
		canSpread = true;
		hasSpreadOil = false;
		getOut = false;
		destroying = false;
		destroyingOnClient = false;
		puttingOutFire = false;
		agentDestroyed = false;
		mustDestroy = false;
		danger = null;
		startingChunk = 0;
		startingChunkReal = null;
		hasStartingChunkReal = false;
		pathingHelper.go.SetActive(false);
		fireEffectsHot.hasParent = true;
		fireSmokeParticles.hasParent = true;
		curTileData = gc.tileInfo.GetTileData(tr.position);
	}

	private void OnDisable()
	{
		gc.firesList.Remove(this);
	}

	private void Start()
	{
		objectName = "Fire";
		if (gc.multiplayerMode)
		{
			objectNetID = GetComponent<NetworkIdentity>().netId;
		}
	}

	public void RecycleAwakeClient()
	{
		objectNetID = GetComponent<NetworkIdentity>().netId;
		SetParticlesAndLight();
	}

	public void DetermineBurningObjectType()
	{
		// Only the field matching the tag is set, and the others are left as they were, so this
		// relies on DoEnable having cleared them. burningObject must be assigned first, or
		// CompareTag throws.
		if (burningObject.CompareTag("Agent"))
		{
			burningObjectAgent = burningObject.GetComponent<Agent>();
		}
		else if (burningObject.CompareTag("ObjectReal"))
		{
			burningObjectObjectReal = burningObject.GetComponent<ObjectReal>();
		}
		else if (burningObject.CompareTag("Item"))
		{
			burningObjectItem = burningObject.GetComponent<Item>();
		}
		else if (burningObject.CompareTag("Wall"))
		{
			burningObjectWall = true;
		}
	}

	public void SpawnObjectAgent(bool spreadOnLevel)
	{
		objectAgent = gc.spawnerMain.SpawnAgent(tr.position, this, "ObjectAgent", this);
		if (objectAgent != null)
		{
			objectAgent.fire = this;
			objectAgent.objectAgentFire = this;
			objectAgent.hasObjectAgentFire = true;
		}
		canSpread = spreadOnLevel;
	}

	public void SetParticlesAndLight()
	{
		fireEffectsHot.tr.position = new Vector3(tr.position.x, tr.position.y, fireEffectsHot.tr.position.z);
		fireEffectsHot.ps.Play();
		if (spawnCarbonDioxide)
		{
			fireSmokeParticles.ps.Play();
		}
		gc.spawnerMain.SpawnLightTemp(tr.position, this, "Fire");
		gc.audioHandler.Play(this, "FireConstant");
	}

	public IEnumerator DoOwnChecks()
	{
		// After the 0.2-second wait, the fire may already be destroying or may have lost its agent
		// or burning object, so these are checked after the wait rather than before.
		yield return new WaitForSeconds(0.2f);
		if (!destroying && burningObject != null && agent != null)
		{
			gc.OwnCheck(agent, burningObject, "Fire", 0, this);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// Items are not collected here. An item is damaged only when it is the burning object
		// itself.
		if (other.CompareTag("Agent") || other.CompareTag("ObjectReal"))
		{
			PlayfieldObject playfieldObject = other.GetComponent<PlayfieldObject>();
			if (playfieldObject != null && !objectList.Contains(playfieldObject))
			{
				objectList.Add(playfieldObject);
			}
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		PlayfieldObject playfieldObject = other.GetComponent<PlayfieldObject>();
		if (playfieldObject != null)
		{
			objectList.Remove(playfieldObject);
		}
	}

	public void UpdateFire()
	{
		if (destroying)
		{
			return;
		}
		// A vanished or inactive burning object zeroes the timer on every machine, but only the
		// server player goes on to act on it below.
		if (hasBurningObject && (burningObject == null || !burningObject.activeInHierarchy))
		{
			timeLeft = 0f;
		}
		if (!gc.serverPlayer)
		{
			return;
		}
		if (!neverGoOut)
		{
			timeLeft -= Time.deltaTime;
		}
		// With neverGoOut set, the timer stops but damage ticks continue. A normal 10-second fire
		// gets about 20 ticks, because the damage check runs before the expiry check in each call.
		timeUntilDamage -= Time.deltaTime;
		if (timeUntilDamage <= 0f)
		{
			timeUntilDamage = 0.5f;
			DamageObjects();
		}
		if (timeLeft <= 0f)
		{
			if (objectReal != null && !objectReal.destroyed && !objectReal.destroying)
			{
				objectReal.destroyedByFire = this;
				objectReal.DestroyMe(this);
			}
			DestroyMe();
		}
	}

	public void DamageObjects()
	{
		// The list is copied so that Damage calls which change objectList during the loop cannot
		// disturb the iteration.
		List<PlayfieldObject> damagedObjects = new List<PlayfieldObject>(objectList);
		if (hasBurningObject && burningObject != null && !burningObjectWall)
		{
			PlayfieldObject burningPlayfieldObject = burningObject.GetComponent<PlayfieldObject>();
			if (burningPlayfieldObject != null && !damagedObjects.Contains(burningPlayfieldObject))
			{
				damagedObjects.Add(burningPlayfieldObject);
			}
		}
		for (int i = 0; i < damagedObjects.Count; i++)
		{
			PlayfieldObject damagedObject = damagedObjects[i];
			if (damagedObject == null || damagedObject == objectAgent || !damagedObject.go.activeSelf)
			{
				continue;
			}
			if (damagedObject.isAgent)
			{
				Agent damagedAgent = damagedObject.playfieldObjectAgent;
				if (damagedAgent.dead || damagedAgent.ghost || damagedAgent.objectAgent || damagedAgent.statusEffects.hasTrait("ResistFire") || damagedAgent.statusEffects.hasStatusEffect("ResistFire"))
				{
					continue;
				}
			}
			damagedObject.Damage(this);
		}
	}

	public override void DestroyMe()
	{
		if (destroying)
		{
			return;
		}
		// A fire that never goes out refuses destruction while it still has time and neither flag
		// forces it. For example, once its burning object vanishes, UpdateFire sets timeLeft to 0
		// and this check lets it through.
		if (neverGoOut && !mustDestroy && !agentDestroyed && timeLeft > 0f)
		{
			puttingOutFire = false;
			return;
		}
		destroying = true;
		if (!gc.serverPlayer)
		{
			destroyingOnClient = true;
		}
		gc.firesList.Remove(this);
		objectList.Clear();
		gc.audioHandler.Stop(this, "FireConstant");
		if (burningObject != null)
		{
			PlayfieldObject burningPlayfieldObject = burningObject.GetComponent<PlayfieldObject>();
			// The burning object's fire reference is cleared only while it still points to this
			// fire, so another fire that has taken it over keeps its link.
			if (burningPlayfieldObject != null && burningPlayfieldObject.fire == this)
			{
				burningPlayfieldObject.fire = null;
			}
			if (burningObjectAgent != null)
			{
				burningObjectAgent.objectSprite.agentColorDirty = true;
			}
		}
		// When agentDestroyed is set, the object agent is left alone. Otherwise its link back to
		// this fire is cut before it is destroyed.
		if (objectAgent != null && !agentDestroyed)
		{
			objectAgent.fire = null;
			objectAgent.DestroyMe();
		}
		if (pathingHelper.go.activeSelf)
		{
			// Setting setTag to 0 and applying it rewrites the graph area under the helper with
			// tag 0 before the helper is switched off.
			pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 0;
			pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
			pathingHelper.go.SetActive(false);
		}
		fireEffectsHot.ps.Stop();
		fireSmokeParticles.ps.Stop();
		tr.SetParent(gc.firesNest.transform);
		base.DestroyMe();
	}
}
