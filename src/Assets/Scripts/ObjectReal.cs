/*
 * Base component for placed world objects: it registers each instance in shared gc lists, records
 * the starting collider, layer and tag state, and forwards a block of networked values to ora.
 * Awake (or RecycleAwake for pooled reuse) runs first, and Start then wires update lists, chest
 * IDs, lighting, shadows and, on clients, the synced collider and sprite state. Physics callbacks
 * funnel into CollisionEnter/Stay/Exit, which filter agents, items and walls before calling the
 * virtual ObjectCollide hooks that subclasses fill in. Damage accumulates into damageTotal on the
 * server while clients forward hits, and destruction runs through the DestroyMe2 coroutine.
 * RevertAllVars returns a pooled instance to its Awake-time state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using Pathfinding;
using UnityEngine.SceneManagement;

public class ObjectReal : PlayfieldObject
{
	/// <summary>
	/// Taken from the post-incremented gc.objectRealCount in Awake and again in RecycleAwake, so a
	/// recycled object gets a fresh ID rather than keeping its old one.
	/// </summary>
	public int objectRealID;
	public	int chestID;
	/// <summary>
	/// The original* fields are captured once in Awake, before anything changes the colliders.
	/// RevertAllVars copies them back, so writing to them later would change what a pooled object
	/// resets to.
	/// </summary>
	public bool originalBoxColliderActive;
	public bool originalSpriteBoxColliderActive;
	public Vector2 originalBoxColliderSize;
	public Vector2 originalBoxColliderOffset;
	public Vector2 originalSpriteBoxColliderSize;
	public Vector2 originalSpriteBoxColliderOffset;
	public int originalLayer;
	public string originalTag;
	public int originalSpriteLayer;
	public string originalSpriteTag;
	public bool fireDoesntDestroy;
	public bool fireDoesntDamage;
	public bool removeClientVersion;
	public bool dontDestroyImmediateOnClient;
	public bool damageImmediateOnClient;
	public bool canStartFireInObject;

	public Vector3 particleStoppingPoint;
	public Shader deadShader;
	public bool hasHitbox;
	public bool setInitialActiveness;
	public bool needsObjectCollideStay;
	public bool hasUpdate;
	public bool hasLateUpdate;
	public bool beingAttacked;
	public bool needsParticleStoppingPoint;
	public Vector3 originalPosition;
	public bool destroyedSimpleObject;
	public bool objectWall;
	public bool noDestroyEffects;
	public bool movingObject;
	public bool objectBeingThrown;
	public bool electronic;
	public bool usable;
	public bool plantable;
	public bool destroyableForQuest;
	public bool OnFloor;
	public bool noInterest;
	public bool noWreckage;
	public bool noShadow;
	public bool faceAwayFromWalls;
	public bool faceAwayFromWallsFlipEW;
	public bool shiftTowardWalls;
	public bool shiftTowardWallsExclusive;
	public bool fourDirection;
	public bool destroyIfBetweenWalls;
	public bool needsHitBox;
	public bool animates;
	public bool startedFlashing;
	public string chestType;
	public bool lookedInChest;
	public bool noBrokenSprite;
	public bool noDestroySound;
	public bool noDamageSound;
	public bool noDamageNoise;
	public string specialDestroySound;
	public string specialDamageSound;
	public string specialDestroySoundAddition;
	public bool allowedToSteal;
	public bool attachedToWall;
	public bool pickUppable;
	public bool notInOriginalLocation;
	public Agent tossedBy;
	public bool customShadow;
	public bool customShadowLate;
	public bool tookTreasure;
	public bool spawnedShadow;
	public bool activeObjectRogueVision;
	public bool aimAtObject;
	public bool attractAutoAim;
	public bool dontAttractMelee;
	public bool objectSpriteNotActive;
	public bool usingObjectColliderChild;
	public bool alwaysVisibleRogueVision;
	public bool dangerousAttackable;
	public bool damageOnTouch;
	public bool chargeSpecialDestroy;
	public bool tempCanOwnCheck;
	public bool simulatedRb;
	public bool isMovieScreen;
	public bool powerBoxShutDown;
	public bool onShadowLayer;
	public bool onPrisonEdge;
	public bool breakForAthleteQuest;
	public bool noMetallicSound;
	public bool noOwnCheck;
	public bool failedUseObject;
	public bool wasSwitch;
	public bool hackExploding;
	public bool didStart;
	public bool isDoor;
	public bool isWindow;
	public int fireDamage;
	public bool destroying;
	public bool justDamaged;
	public bool collidersDontDisappear;
	public bool collidersDontDisappearActiveObject;
	public Agent usedQuestObject;
	public Quest destroyForQuest;
	public Quest useForQuest;
	public bool noStrikesIfDestroyed;
	public bool noStrikesIfHit;
	public bool cantBeDestroyed;
	public bool strikeOnHit;
	public int chestMoneyTier;
	public Explosion damagerExplosion;
	public ParticleEffect attachedParticleEffect;
	public Agent lastHitByAgent;
	public Animator animator;
	public bool hasAnimator;
	public tk2dSpriteAnimator tk2dAnimator;
	public tk2dSprite objectShadow;
	public tk2dSprite objectShadowCustom;
	public Agent objectAgent;
	public bool hasObjectAgent;
	public PlayfieldObject dangerHelper;
	public PlayfieldObject pathingHelper;
	public bool activeObject;
	public ParticleSystem myParticleSystem;
	public tk2dSprite attachmentImage;
	public Light2D.LightSprite lightSprite;
	public string itemObjectStatusEffect;
	public Agent agentHiding;
	public TileData curTileData;
	public string objectType;
	public string colliderSize;
	public string objectRealRealName;
	public string objectRealRealName2;
	public int mult_ID;
	public BoxCollider2D objectCollider;
	public BoxCollider2D objectHitbox;
	public MeshRenderer objectMeshRenderer;
	/// <summary>
	/// Field initializers here are repeated by hand in RevertAllVars; a changed default must be
	/// changed in both places or recycled objects will differ from fresh ones.
	/// </summary>
	public bool canSpill = true;
	/// <summary>
	/// 99 marks "not set". ShiftTowardWalls and ShiftTowardWallsExclusive replace it with 0.24,
	/// -0.16 and 0.12 on first use, so a subclass can preset its own amount before either method is
	/// called.
	/// </summary>
	public float shiftAmountN = 99f;
	public float shiftAmountS = 99f;
	public float shiftAmountEW = 99f;
	public int maxCount = 999999;
	public int noiseHitVol = 1;
	public List<ObjectSprite> extraSprites = new List<ObjectSprite>();
	/// <summary>
	/// Filled by FindTraps in step with potentialTrapTypes; both lists gain one entry per match at
	/// the same index, and TrapOperate depends on their lengths being equal.
	/// </summary>
	public List<ObjectReal> potentialTraps = new List<ObjectReal>();
	public List<string> potentialTrapTypes = new List<string>();

	// Used by ObjectAgent
	public string direction
	{
		// Stored on ora as an int; the getter and setter convert through ora's direction helpers,
		// so only strings those helpers accept round-trip.
		get
		{
			return ora.convertIntToDirection(ora.direction);
		}
		set
		{
			ora.direction = ora.convertDirectionToInt(value);
		}
	}


	// Synced Vars

	public Vector2 startingBoxColliderSize
	{
		// Each synced property below reads from ora. Some setters write through ora's
		// Network-prefixed members and others set the ora field directly; keep the same route when
		// adding new ones.
		get
		{
			return ora.startingBoxColliderSize;
		}
		set
		{
			ora.NetworkstartingBoxColliderSize = value;
		}
	}
	public Vector2 startingBoxColliderOffset
	{
		get
		{
			return ora.startingBoxColliderOffset;
		}
		set
		{
			ora.NetworkstartingBoxColliderOffset = value;
		}
	}
	public Vector2 startingSpriteBoxColliderSize
	{
		get
		{
			return ora.startingSpriteBoxColliderSize;
		}
		set
		{
			ora.NetworkstartingSpriteBoxColliderSize = value;
		}
	}
	public Vector2 startingSpriteBoxColliderOffset
	{
		get
		{
			return ora.startingSpriteBoxColliderOffset;
		}
		set
		{
			ora.NetworkstartingSpriteBoxColliderOffset = value;
		}
	}
	public Vector3 startingObjectSpritePosition
	{
		get
		{
			return ora.startingObjectSpritePosition;
		}
		set
		{
			ora.NetworkstartingObjectSpritePosition = value;
		}
	}
	/// <summary>
	/// Read by SetObjectSprite, Start and the switch-link laser checks; it stays false while
	/// DestroyMe2 runs, which marks progress with the separate destroying field.
	/// </summary>
	public bool destroyed
	{
		get
		{
			return ora.destroyed;
		}
		set
		{
			ora.destroyed = value;
		}
	}
	public bool cantMakeFollowersAttack
	{
		get
		{
			return ora.cantMakeFollowersAttack;
		}
		set
		{
			ora.cantMakeFollowersAttack = value;
		}
	}
	public int damageThreshold
	{
		get
		{
			return ora.damageThreshold;
		}
		set
		{
			ora.damageThreshold = value;
		}
	}
	/// <summary>
	/// The server adds each hit here in Damage; clients compare against it to predict destruction
	/// before the server confirms.
	/// </summary>
	public float damageTotal
	{
		get
		{
			return ora.damageTotal;
		}
		set
		{
			ora.NetworkdamageTotal = value;
		}
	}
	public NetworkInstanceId objectAgentID
	{
		get
		{
			return ora.objectAgentID;
		}
		set
		{
			ora.NetworkobjectAgentID = value;
		}
	}
	public bool damageAccumulates
	{
		get
		{
			return ora.damageAccumulates;
		}
		set
		{
			ora.damageAccumulates = value;
		}
	}
	public bool fireProof
	{
		get
		{
			return ora.fireProof;
		}
		set
		{
			ora.fireProof = value;
		}
	}
	public string startingObjectSprite
	{
		get
		{
			return ora.startingObjectSprite;
		}
		set
		{
			ora.NetworkstartingObjectSprite = value;
		}
	}
	public NetworkInstanceId trapSwitch
	{
		get
		{
			return ora.trapSwitch;
		}
		set
		{
			ora.NetworktrapSwitch = value;
		}
	}
	public int prisonObject
	{
		get
		{
			return ora.prisonObject;
		}
		set
		{
			ora.prisonObject = value;
		}
	}
	public bool noLight
	{
		get
		{
			return ora.noLight;
		}
		set
		{
			ora.noLight = value;
		}
	}
	public int owner
	{
		get
		{
			return ora.owner;
		}
		set
		{
			ora.owner = value;
		}
	}
	public bool usedObject
	{
		get
		{
			return ora.usedObject;
		}
		set
		{
			ora.usedObject = value;
		}
	}
	public bool questChest
	{
		get
		{
			return ora.questChest;
		}
		set
		{
			ora.questChest = value;
		}
	}
	// End Synced vars



	// Revert all variables to original values
	public override void RevertAllVars()
	{
		// Runs the base reset first, then clears every ObjectReal field, so a pooled instance
		// starts from the same state as a newly spawned one.
		base.RevertAllVars();

		objectRealID = 0;
		chestID = 0;


		// Passes through the direction setter, so the empty string is converted by
		// ora.convertDirectionToInt rather than stored as-is.
		direction = string.Empty;

		startingBoxColliderSize = Vector2.zero;
		startingBoxColliderOffset = Vector2.zero;
		startingSpriteBoxColliderSize = Vector2.zero;
		startingSpriteBoxColliderOffset = Vector2.zero;
		startingObjectSpritePosition = Vector3.zero;

		destroyed = false;
		cantMakeFollowersAttack = false;
		damageThreshold = 0;
		damageTotal = 0;
		objectAgentID = NetworkInstanceId.Invalid;
		// Reset to true, matching Awake, rather than to the bool default of false.
		damageAccumulates = true;
		fireProof = false;
		startingObjectSprite = string.Empty;
		trapSwitch = NetworkInstanceId.Invalid;
		prisonObject = 0;
		noLight = false;
		owner = 0;
		usedObject = false;
		questChest = false;


		fireDoesntDestroy = false;
		fireDoesntDamage = false;
		removeClientVersion = false;
		dontDestroyImmediateOnClient = false;
		damageImmediateOnClient = false;
		canStartFireInObject = false;
		setInitialActiveness = false;
		needsObjectCollideStay = false;
		hasUpdate = false;
		hasLateUpdate = false;
		beingAttacked = false;
		needsParticleStoppingPoint = false;
		particleStoppingPoint = Vector3.zero;
		destroyedSimpleObject = false;
		objectWall = false;
		noDestroyEffects = false;
		movingObject = false;
		objectBeingThrown = false;
		electronic = false;
		canSpill = true;
		usable = false;
		plantable = false;
		destroyableForQuest = false;
		OnFloor = false;
		noInterest = false;
		noWreckage = false;
		noShadow = false;
		faceAwayFromWalls = false;
		faceAwayFromWallsFlipEW = false;
		shiftTowardWalls = false;
		shiftTowardWallsExclusive = false;
		fourDirection = false;
		// Back to the 99 sentinel so the wall-shift methods pick their defaults again on the next
		// placement.
		shiftAmountN = 99;
		shiftAmountS = 99;
		shiftAmountEW = 99;
		destroyIfBetweenWalls = false;
		needsHitBox = false;
		animates = false;
		maxCount = 999999;
		startedFlashing = false;
		chestType = string.Empty;
		lookedInChest = false;
		noBrokenSprite = false;
		noDestroySound = false;
		noDamageSound = false;
		noDamageNoise = false;
		specialDestroySound = string.Empty;
		specialDamageSound = string.Empty;
		specialDestroySoundAddition = string.Empty;
		allowedToSteal = false;
		attachedToWall = false;
		pickUppable = false;
		notInOriginalLocation = false;
		tossedBy = null;
		customShadow = false;
		customShadowLate = false;
		tookTreasure = false;
		spawnedShadow = false;
		activeObjectRogueVision = false;
		aimAtObject = false;
		attractAutoAim = false;
		dontAttractMelee = false;
		objectSpriteNotActive = false;
		usingObjectColliderChild = false;
		alwaysVisibleRogueVision = false;
		dangerousAttackable = false;
		damageOnTouch = false;
		chargeSpecialDestroy = false;
		tempCanOwnCheck = false;
		simulatedRb = false;
		isMovieScreen = false;
		powerBoxShutDown = false;
		onShadowLayer = false;
		onPrisonEdge = false;
		breakForAthleteQuest = false;
		noMetallicSound = false;
		noOwnCheck = false;
		failedUseObject = false;
		wasSwitch = false;
		hackExploding = false;
		didStart = false;
		fireDamage = 0;
		destroying = false;
		justDamaged = false;
		collidersDontDisappear = false;
		collidersDontDisappearActiveObject = false;
		usedQuestObject = null;
		destroyForQuest = null;
		useForQuest = null;
		noStrikesIfDestroyed = false;
		noStrikesIfHit = false;
		cantBeDestroyed = false;
		strikeOnHit = false;
		chestMoneyTier = 0;
		noiseHitVol = 1;
		damagerExplosion = null;
		attachedParticleEffect = null;
		lastHitByAgent = null;
		animator = null;
		hasAnimator = false;
		tk2dAnimator = null;
		objectAgent = null;
		hasObjectAgent = false;
		activeObject = false;
		myParticleSystem = null;
		itemObjectStatusEffect = string.Empty;
		agentHiding = null;
		curTileData = null;
		objectType = string.Empty;
		colliderSize = string.Empty;
		objectRealRealName = string.Empty;
		objectRealRealName2 = string.Empty;
		// Fresh list instances rather than Clear, so any outside holder of the old list keeps its
		// contents.
		extraSprites = new List<ObjectSprite>();
		mult_ID = 0;

		// Reset position variables
		go.layer = originalLayer;
		// Layer and tag are restored because DestroyMe2 moves the object to layer 1; a reused
		// object would otherwise keep the destroyed layer.
		tag = originalTag;

		// Size, offset and enabled state come from the values Awake recorded; Start on clients may
		// have overwritten them with the synced starting sizes.
		if(objectCollider != null)
		{
			objectCollider.size = originalBoxColliderSize;
			objectCollider.offset = originalBoxColliderOffset;
			objectCollider.enabled = originalBoxColliderActive;
		}

		if(objectHitbox != null)
		{
			objectHitbox.size = originalSpriteBoxColliderSize;
			objectHitbox.offset = originalSpriteBoxColliderOffset;
			objectHitbox.enabled = originalSpriteBoxColliderActive;
			objectHitbox.gameObject.layer = originalSpriteLayer;
			objectHitbox.tag = originalSpriteTag;
		}
		// The multiplayer helper component is reset alongside this object so its state does not
		// leak into the next use.
		if(objectMultObject != null)
		{
			objectMultObject.RevertAllVars();
		}



		// Clearing AgentCollisions drops any agent still inside its 0.05 s debounce window from
		// the previous use.
		AgentCollisions = new List<Agent>();
		potentialTraps = new List<ObjectReal>();
		potentialTrapTypes = new List<string>();


		// The rigidbody is switched back to simulated because SimulateRb overrides may have turned
		// it off.
		tr.localScale = Vector3.one;
		if(rb != null)
		{
			rb.simulated = true;
		}
	}
	// End revert all variables to original values



	// Start and Awake
	protected override void Awake()
	{
		// Registration happens here, not in Start, so the object is in gc.objectRealList even
		// while inactive or before Start has run.
		base.Awake();

		// Post-increment: the first object gets ID 0 and the counter moves to 1.
		objectRealID = gc.objectRealCount++;
		gc.objectRealList.Add(this);
		gc.objectRealListWithDestroyed.Add(this);

		isObjectReal = true;
		damageAccumulates = true;
		interactable = true;
		functional = true;

		objectCollider = GetComponent<BoxCollider2D>();

		try{
			// GetChild(0) throws when there are no children; the empty catch leaves objectHitbox
			// null, which later code checks before use.
			objectHitbox = transform.GetChild(0).GetComponent<BoxCollider2D>();
		}
		catch{
		}
		// Captured before any gameplay code can alter them, giving RevertAllVars a baseline.
		originalLayer = go.layer;
		originalTag = tag;
		if(objectCollider != null)
		{
			originalBoxColliderSize = objectCollider.size;
			originalBoxColliderOffset = objectCollider.offset;
			originalBoxColliderActive = objectCollider.enabled;
		}
		if(objectHitbox != null)
		{
			hasHitbox = true;
			try{
				objectMeshRenderer = objectHitbox.GetComponent<MeshRenderer>();
				// The hitbox's own MeshRenderer is kept only when the hitbox also carries a
				// tk2dSprite; otherwise the renderer is taken from the hitbox's first child, again
				// guarded by an empty catch.
				if(objectHitbox.GetComponent<tk2dSprite>() == null)
				{
					objectMeshRenderer = objectHitbox.transform.GetChild(0).GetComponent<MeshRenderer>();
				}
			}
			catch{
			}
			originalSpriteBoxColliderSize = objectHitbox.size;
			originalSpriteBoxColliderOffset = objectHitbox.offset;
			originalSpriteBoxColliderActive = objectHitbox.enabled;
			originalSpriteLayer = objectHitbox.gameObject.layer;
			originalSpriteTag = objectHitbox.tag;
		}

		// May be null; SetObjectSprite, PlayObjectSpriteEffect, Say and the attachment-image
		// methods call into it without a check on the server.
		objectMultObject = GetComponent<ObjectMultObject>();

		playfieldObjectReal = this;
		// Caches the tile under the spawn point; Start marks it solid, so an object moved before
		// Start still marks its original tile.
		curTileData = gc.tileInfo.GetTileData(tr.position);
	}
	public override void RecycleAwake()
	{
		// Mirrors the registration in Awake for a pooled object being brought back; RemoveMe takes
		// it out of these lists when it is pooled.
		base.RecycleAwake();

		objectRealID = gc.objectRealCount++;
		gc.objectRealList.Add(this);
		gc.objectRealListWithDestroyed.Add(this);


		// Resets the activeness flags so the usual activation pass treats the reused object as
		// new.
		curTileData = gc.tileInfo.GetTileData(tr.position);
		activeObject = false;
		destroyed = false;
		setInitialActiveness = false;
		if(objectSprite != null)
		{
			objectSprite.RecycleAwake();
		}

		// The inventory is both re-awakened and re-started here, since the chest's Start would not
		// run again on its own.
		if(objectInvDatabase != null)
		{
			objectInvDatabase.RecycleAwake();
			objectInvDatabase.RecycleStart();
		}
	}

	public void RecycleStart()
	{
		// Coroutines cannot start on an inactive GameObject, so an inactive recycled object skips
		// the delayed Start.
		if(go.activeSelf)
		{
			StartCoroutine(RecycleStart2());
		}
	}

	IEnumerator RecycleStart2()
	{
		// Waits one frame so RecycleAwake and other setup on the same frame finish before Start
		// runs.
		yield return null;

		// RevertAllVars clears didStart, which is what lets a recycled object run Start a second
		// time here.
		if(!didStart)
		{
			Start();
			if(objectSprite != null)
			{
				objectSprite.RecycleStart();
			}
		}
	}

	/// <summary>
	/// Public entry for callers that need to force Start; it does not check didStart, so a second
	/// call re-registers the object in the update and chest lists.
	/// </summary>
	public void DoStart()
	{
		Start();
	}

	protected virtual void Start()
	{
		// Set first so RecycleStart2 will not run Start again for this object.
		didStart = true;
		originalLocation = tr.position;
		curPosition = tr.position;
		// Only multiplayer objects with a NetworkIdentity get an objectNetID; the forwarding calls
		// such as LaptopHack send this ID.
		if(gc.multiplayerMode && GetComponent<NetworkIdentity>() != null)
		{
			objectNetID = GetComponent<NetworkIdentity>().netId;
		}
		playfieldObjectType = "ObjectReal";
		mainGUI = gc.mainGUI;
		worldSpaceGUI = gc.worldSpaceGUI;

		// The update, animated-sprite and late-update lists are filled from flags that subclasses
		// set before Start; setting hasUpdate later has no effect.
		if(hasUpdate)
		{
			gc.objectRealListUpdate.Add(this);
		}
		if(animates)
		{
			gc.objectRealListAnimatedSprite.Add(this);
		}
		if(hasLateUpdate)
		{
			gc.objectRealListLateUpdate.Add(this);
		}
	
		// The Animator is switched off right away and only re-enabled by PlayAnim, so animated
		// objects cost nothing until something plays.
		animator = GetComponent<Animator>();
		if(animator != null)
		{
			hasAnimator = true;
			animator.enabled = false;
			gc.objectRealListAnimator.Add(this);
		}
		if(objectSprite != null)
		{
			tk2dAnimator = objectSprite.GetComponent<tk2dSpriteAnimator>();
		}
		objectInvDatabase = GetComponent<InvDatabase>();
		// Any object with an InvDatabase counts as a chest: it gets the next chestID and is
		// reachable through gc.chestDic by that ID.
		if(objectInvDatabase != null)
		{
			chestID = gc.chestCount++;
			gc.chestDic.Add(chestID, this);
			gc.chestList.Add(this);
		}

		// Display names come from the name database keyed by objectName; objectRealRealName2 is
		// cleared and only set again by ChangeObjectRealName.
		objectRealRealName = gc.nameDB.GetName(objectName, "Object");
		objectRealRealName2 = null;

		description = gc.nameDB.GetName(objectName, "Description");

		destroyForQuest = null;
		useForQuest = null;

		// Set lighting
		if(!removeClientVersion)
		{
			// Skipped for objects flagged removeClientVersion.
			gc.spawnerMain.SetLighting(this);
		}

		// The shader refresh waits for level load inside the coroutine, so it is queued here even
		// though load is not finished.
		if(spr != null && !destroyed && go.activeSelf)
		{
			StartCoroutine(RefreshShaderAtStart());
		}
		// Floor objects get no shadow; destroyed or inactive ones are skipped because coroutines
		// need an active object.
		if(spr != null && !OnFloor && !destroyed && go.activeSelf)
		{
			// Spawn Shadow
			StartCoroutine(SpawnShadow());
		}

		// Marks the tile as blocked; notRealObject undoes this just below, so the order of these
		// two steps matters.
		curTileData.solidObject = true;
		// On the server, floor objects on a hole, conveyor belt or water tile are removed
		// immediately.
		if(OnFloor && gc.serverPlayer)
		{
			if(curTileData.hole || curTileData.conveyorBelt || curTileData.water)
			{
				RemoveMe();
			}
		}
		if(notRealObject)
		{
			curTileData.solidObject = false;
			curTileData.notRealObject = true;
		}
		// The server records each simple object's name and position in two parallel lists in
		// tileInfo.
		if(simpleObject && gc.serverPlayer)
		{
			gc.tileInfo.simpleObjects.Add(objectName);
			gc.tileInfo.simpleObjectPositions.Add(originalLocation);
		}

		// Clients apply the state the server synced through ora: collider sizes, sprite position
		// and sprite name, destroyed state and the linked object agent.
		if(!gc.serverPlayer)
		{
			if(objectCollider != null)
			{
				// A zero synced size means the server never set one, so the prefab's own size is
				// kept; the offset is applied either way.
				if(startingBoxColliderSize != Vector2.zero)
				{
					objectCollider.size = startingBoxColliderSize;
				}
				objectCollider.offset = startingBoxColliderOffset;
			}
			if(objectHitbox != null)
			{
				if(startingSpriteBoxColliderSize != Vector2.zero)
				{
					objectHitbox.size = startingSpriteBoxColliderSize;
				}
				objectHitbox.offset = startingSpriteBoxColliderOffset;
			}
			if(objectSprite != null)
			{
				objectSprite.transform.localPosition = new Vector3(startingObjectSpritePosition.x, startingObjectSpritePosition.y, -0.000001f); // Y value for order
			}
			// Extras are removed one frame later through DestroyObjectExtrasLate so the rest of
			// Start and other objects' setup can finish first.
			if(destroyed)
			{
				StartCoroutine(DestroyObjectExtrasLate());
			}
			// Null and empty both mean no sprite was synced; destroyed and simple objects keep
			// their current sprite.
			if(startingObjectSprite != string.Empty && startingObjectSprite != null && !destroyed && !simpleObject)
			{
				SetObjectSprite(startingObjectSprite);
			}
			// The object agent may not exist yet on this client; if FindLocalObject returns null,
			// the link is simply not made.
			if(objectAgentID != NetworkInstanceId.Invalid)
			{
				GameObject myObject = ClientScene.FindLocalObject(objectAgentID);
				if(myObject != null)
				{
					objectAgent = myObject.GetComponent<Agent>();
					hasObjectAgent = true;
					StartCoroutine(SpawnObjectAgent2(objectAgent));
					objectAgent.assignedObjectReal = this;
				}
			}


			// Under the RogueVision challenge, objects out of the local player's 360-degree line
			// of sight, or already destroyed, start with their lights off, except doors, windows
			// and shelves.
			if(gc.challenges.Contains("RogueVision"))
			{
				if(!gc.playerAgent.movement.HasLOSObject360(this) || destroyed)
				{
					if(objectName != "Door" && objectName != "Window" && objectName != "Shelf")
					{
						StartCoroutine(TurnOffLightReal());
						StartCoroutine(TurnOffLightTemp());
					}
				}
			}

			// When the level has already finished loading (or in the home base), the pathfinding
			// graph update is applied now, since the usual load-time pass has already run.
			if(gc.loadCompleteEarly || gc.levelType == "HomeBase")
			{
				if(graphUpdateScene != null && graphUpdateScene.enabled)
				{
					graphUpdateScene.Apply();
				}
			}	
		}
		curPosition = tr.position;

		SpawnNewMapMarker();
	}
	/// <summary>
	/// Polls each frame until the light exists, as lighting is created separately from this object.
	/// </summary>
	IEnumerator TurnOffLightReal()
	{
		while(lightReal == null)
		{
			yield return null;
		}
		lightReal.gameObject.SetActive(false);
	}
	/// <summary>
	/// Same polling as TurnOffLightReal, but hides only the "LightFancy" child's renderer; Find
	/// returns null if that child is missing.
	/// </summary>
	IEnumerator TurnOffLightTemp()
	{
		while(lightTemp == null)
		{
			yield return null;
		}
		lightTemp.tr.Find("LightFancy").GetComponent<MeshRenderer>().enabled = false;
	}
	/// <summary>
	/// Used by Start on clients so destroyed objects are cleaned up one frame after setup.
	/// </summary>
	public IEnumerator DestroyObjectExtrasLate()
	{
		yield return null;
		DestroyObjectExtras();
	}
	// End start and awake



	// Collision stuff
	void OnCollisionEnter2D(Collision2D other)
	{
		// When a child collider handles collisions (usingObjectColliderChild), all callbacks on
		// this root are ignored to avoid double handling.
		if(!usingObjectColliderChild)
		{
			CollisionEnter(other.collider, false);
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		// Triggers are ignored while danger is set.
		if(danger == null && !usingObjectColliderChild)
		{
			CollisionEnter(other, true);
		}
	}
	/// <summary>
	/// Routes a contact by tag: agents, items, then walls and other objects, the last two only for
	/// moving objects.
	/// </summary>
	public void CollisionEnter(Collider2D collider2D, bool isTrigger) // LIGHTING needs this function public for lighting floors
	{
		if(collider2D.CompareTag("Agent"))
		{
			Agent agent = collider2D.GetComponent<Agent>();
			// In multiplayer the server handles NPCs and its own player but not remote players,
			// while a client handles only its local player; each contact is processed on exactly
			// one machine.
			if(gc.multiplayerMode)
			{
				if(gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
				{
					return;
				}
				if(!gc.serverPlayer && !agent.localPlayer)
				{
					return;
				}
			}
			// An agent already in AgentCollisions is skipped, so a collision and a trigger firing
			// within 0.05 s call ObjectCollide once.
			if(!AgentCollisions.Contains(agent))
			{
				// Floor objects ignore agents with the DontTriggerFloorHazards trait and agents in
				// a jump; other objects accept every agent.
				if(!OnFloor || (!agent.statusEffects.hasTrait("DontTriggerFloorHazards") && !agent.jumped))
				{
					ObjectCollide(agent, isTrigger);
					AgentCollisions.Add(agent);
					StartCoroutine(AgentCollisionTimer(agent));
				}
			}
		}
		else if(collider2D.CompareTag("ItemImage"))
		{
			// Only the server (or single player) reacts to items hitting the object.
			if(gc.multiplayerMode && !gc.serverPlayer)
			{
				return;
			}
			// The ItemImage collider sits on a child, so the Item component is read from its
			// parent.
			Item item = collider2D.transform.parent.GetComponent<Item>();
			ObjectCollide(item, isTrigger);
		}
		else if(movingObject)
		{
			// Moving objects also react to walls and to other objects' sprite colliders.
			if(collider2D.CompareTag("Wall"))
			{
				ObjectCollideWall(collider2D.gameObject, isTrigger);
			}
			else if(collider2D.CompareTag("ObjectRealSprite"))
			{
				ObjectReal collidingObject = null;
				// ExtraSprite colliders sit one level deeper than the main sprite, so the
				// ObjectReal is two parents up instead of one.
				if(collider2D.name.Contains("ExtraSprite"))
				{
					collidingObject = collider2D.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					collidingObject = collider2D.transform.parent.GetComponent<ObjectReal>();
				}
				// Clients stop after looking up the other object; object-to-object hits are
				// resolved on the server only.
				if(gc.multiplayerMode && !gc.serverPlayer)
				{
					return;
				}
				// Prevents a moving object from colliding with its own sprite collider.
				if(collidingObject != this)
				{
					ObjectCollide(collidingObject, isTrigger);
				}
			}
		}
	}
	/// <summary>
	/// Short-lived record of agents that just triggered ObjectCollide; entries expire through
	/// AgentCollisionTimer.
	/// </summary>
	List<Agent> AgentCollisions = new List<Agent>(); // Used in Object multiple collisions
	/// <summary>
	/// Removes the agent 0.05 s after it was added, after which a new enter event counts again.
	/// </summary>
	IEnumerator AgentCollisionTimer(Agent myAgent)
	{
		yield return new WaitForSeconds(0.05f);
		AgentCollisions.Remove(myAgent);
	}



	void OnCollisionStay2D(Collision2D other)
	{
		// Stay and exit callbacks run only for objects that set needsObjectCollideStay, because
		// they fire every physics step.
		if(needsObjectCollideStay && !usingObjectColliderChild)
		{
			CollisionStay(other.collider, false);
		}
	}
	void OnTriggerStay2D(Collider2D other)
	{
		if(needsObjectCollideStay && danger == null && !usingObjectColliderChild)
		{
			CollisionStay(other, true);
		}
	}
	public void CollisionStay(Collider2D collider2D, bool isTrigger) // LIGHTING needs this function public for lighting floors
	{
		// Unlike CollisionEnter, stay and exit only handle agents and have no multiplayer or
		// debounce filtering.
		if(collider2D.CompareTag("Agent"))
		{
			Agent collidingObject = collider2D.GetComponent<Agent>();
			if(!OnFloor || (!collidingObject.statusEffects.hasTrait("DontTriggerFloorHazards") && !collidingObject.jumped))
			{
				ObjectCollideStay(collidingObject, isTrigger);
			}
		}
	}



	void OnCollisionExit2D(Collision2D other)
	{
		if(needsObjectCollideStay && !usingObjectColliderChild)
		{
			CollisionExit(other.collider, false);
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if(needsObjectCollideStay && danger == null && !usingObjectColliderChild)
		{
			CollisionExit(other, true);
		}
	}
	public void CollisionExit(Collider2D collider2D, bool isTrigger) // LIGHTING needs this function public for lighting floors
	{
		if(collider2D.CompareTag("Agent"))
		{
			Agent collidingObject = collider2D.GetComponent<Agent>();
			if(!OnFloor || (!collidingObject.statusEffects.hasTrait("DontTriggerFloorHazards") && !collidingObject.jumped))
			{
				ObjectExit(collidingObject, isTrigger);
			}
		}
	}
	// End collision stuff




	// Generic functions
	// Generic return of 'true' if an agent used an item on the object, and return of 'false' if it didn't happen
	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		return false;
	}



	// Object collisions

	// Called when agent/item collides with object
	public virtual void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
	}
	// Called while agent/item is within the collider
	public virtual void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
	{
	}
	// Called when agent/item is no longer within the collider
	public virtual void ObjectExit(PlayfieldObject collidingObject, bool isTrigger)
	{
	}
	// Called when a moving object hits a wall
	public virtual void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
	{
	}



	// Called when agent collides with potential traps
	public virtual void Trap(Agent myAgent)
	{
	}



	// Object Actions
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		// Base actions run first; the cases below mark noMoreObjectActions so the action is
		// treated as consumed.
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		switch(myAction)
		{
			case "MakeNonFunctional":
				MakeNonFunctional(null);
				noMoreObjectActions = true;
				break;
			case "MakeFunctional":
				MakeFunctional();
				noMoreObjectActions = true;
				break;
			case "LaptopHack":
				LaptopHack(causerAgent);
				noMoreObjectActions = true;
				break;
			case "HackingToolHack":
				HackingToolHack(causerAgent);
				noMoreObjectActions = true;
				break;
			case "HackExplode":
				HackExplode(causerAgent);
				noMoreObjectActions = true;
				break;
		}
	}

	/// <summary>
	/// On the server this can make noise and an ownership check; on a client it forwards the action
	/// to the server, which runs this method again there.
	/// </summary>
	public void LaptopHack(Agent agent)
	{
		if(agent.gc.serverPlayer)
		{
			// Nothing happens when the agent has the super special ability, the
			// HackingMakesNoSound trait, or gc.oneTimeVersion is set.
			if(!agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("HackingMakesNoSound") && !agent.gc.oneTimeVersion)
			{
				if(!agent.statusEffects.hasTrait("OperateSecretly"))
				{
					StartCoroutine(HackOwnCheck());
				}
				// Half the time the hack is noisy: noise, sound, particle, indicator and an
				// ownership check against the hacker.
				if(agent.gc.percentChance(50))
				{
					gc.spawnerMain.SpawnNoise(tr.position, 1, agent, "Normal", agent);
					gc.audioHandler.Play(this, "Hack");
					SpawnParticleEffect("Hack", tr.position);
					gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
					gc.OwnCheck(agent, go, "Normal", 0);
				}
			}
		}
		else
		{
			agent.objectMult.ObjectAction(objectNetID, "LaptopHack");
		}
	}

	/// <summary>
	/// Like LaptopHack but with no random noise: only the ownership check, skipped for the
	/// OperateSecretly trait.
	/// </summary>
	public void HackingToolHack(Agent agent)
	{
		if(agent.gc.serverPlayer)
		{
			if(!agent.statusEffects.hasTrait("OperateSecretly"))
			{
				StartCoroutine(HackOwnCheck());
			}
		}
		else
		{
			agent.objectMult.ObjectAction(objectNetID, "HackingToolHack");
		}
	}
	// End Object Actions



	// Interaction
	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// Caches the agent's inventory so subclasses can move items between it and
		// objectInvDatabase.
		playerInvDatabase = agent.GetComponent<InvDatabase>();
	}
	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		playerInvDatabase = agent.GetComponent<InvDatabase>();
	}
	// End interaction


	// Damage/Destroy
	public override void Damage(PlayfieldObject damagerObject)
	{
		Damage(damagerObject, false);
	}
	/// <summary>
	/// FindDamage computes this hit's amount. The server applies damage and calls DamagedObject; a
	/// client whose local agent landed the hit sends the amount to the server and may predict
	/// destruction locally.
	/// </summary>
	public override void Damage(PlayfieldObject damagerObject, bool fromClient)
	{
		base.Damage(damagerObject, fromClient);
		int damageAmount = FindDamage(damagerObject, false, fromClient);

		// A FindDamage result of 9999 skips all handling below.
		if(damageAmount != 9999)
		{
			// Simple objects are synced by position, not net ID: the server broadcasts by RPC and
			// a client sends a command.
			if(simpleObject && gc.multiplayerMode)
			{
				if(gc.serverPlayer)
				{
					gc.playerAgent.objectMult.CallRpcDamageSimpleObject(tr.position, damageAmount);
				}
				else
				{
					gc.playerAgent.objectMult.CallCmdDamageSimpleObject(tr.position, damageAmount);
				}
			}
			// Non-accumulating objects judge each hit alone; damageTotal is not updated in this
			// branch, so a hit that is under the threshold never adds up.
			if(!damageAccumulates && !fromClient)
			{
				if(gc.serverPlayer)
				{
					DamagedObject(damagerObject, damageAmount);
				}
				// Only the client that owns the hitting agent forwards the hit, so other clients
				// do not send duplicates.
				if(!gc.serverPlayer && lastHitByAgent != null && lastHitByAgent.localPlayer)
				{
					lastHitByAgent.objectMult.CallCmdDamageObject(objectNetID, damageAmount);
					if(damageImmediateOnClient)
					{
						DamagedObject(damagerObject, damageTotal);
					}
					// Client-side prediction: e.g. threshold 30 and a single 35-point hit destroys
					// the object here without waiting for the server, unless
					// dontDestroyImmediateOnClient or cantBeDestroyed is set.
					if(damageAmount >= damageThreshold && !dontDestroyImmediateOnClient && !cantBeDestroyed)
					{
						DestroyMe();
					}
				}
			}
			else
			{
				// A positive hit flashes the sprite, with the GhostBlaster variant for that bullet
				// type; non-accumulating objects reach here only when fromClient is true.
				if(damageAmount > 0)
				{
					if(damagerObject.bulletType == bulletStatus.GhostBlaster)
					{
						objectSprite.Flash("GhostBlaster");
					}
					else if(damageAccumulates)
					{
						objectSprite.Flash();
					}
				}

				// Hits relayed from a client (fromClient) only flash here; the server already
				// applied them through the command.
				if(!fromClient)
				{
					if(gc.serverPlayer)
					{
						// The running total, not the single hit, is handed to DamagedObject: hits
						// of 10 then 15 give calls with 10 and 25.
						damageTotal+=damageAmount;
						DamagedObject(damagerObject, damageTotal);
					}
					// The client adds the hit to damageThisTick and forwards it, but damageTotal
					// itself only changes on the server and syncs back.
					if(!gc.serverPlayer && lastHitByAgent != null && lastHitByAgent.localPlayer)
					{
						damageThisTick+=damageAmount;
						lastHitByAgent.objectMult.CallCmdDamageObject(objectNetID, damageAmount);
						if(damageImmediateOnClient)
						{
							DamagedObject(damagerObject, damageAmount);
						}
						// Prediction against the synced total: damageTotal 20, hit 15, threshold
						// 30 gives 35 >= 30, so the client destroys now.
						if(damageAmount + damageTotal >= damageThreshold && !dontDestroyImmediateOnClient)
						{
							DestroyMe(damagerObject);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// justDamaged stays true for exactly one frame.
	/// </summary>
	public IEnumerator JustDamaged()
	{
		justDamaged = true;
		yield return null;
		justDamaged = false;
	}

	/// <summary>
	/// Hook for subclasses; the second argument is the single hit or the running total depending on
	/// the Damage branch.
	/// </summary>
	public virtual void DamagedObject(PlayfieldObject damagerObject, float damageAmount = 0f)
	{
	}

	// DestroyMe
	public override void DestroyMe()
	{
		// destroying is set at the start of DestroyMe2, so repeat calls during destruction are
		// ignored.
		if(!destroying)
		{
			DestroyMe(null);
		}
	}
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		if(!destroying)
		{
			StartCoroutine(DestroyMe2(damagerObject));
		}
	}

	/// <summary>
	/// Applies a hit, makes server-side noise at FindDamageNoisePos, and, when a causer is given,
	/// runs an ownership check and a 0.2 s screen shake.
	/// </summary>
	public void DestroyMeGeneric(PlayfieldObject damagerObject, Agent causerAgent = null)
	{
		Damage(damagerObject);
		if(gc.serverPlayer)
		{
			gc.spawnerMain.SpawnNoise(FindDamageNoisePos(tr.position), noiseHitVol, null, "Normal", causerAgent);
		}
		if(causerAgent != null)
		{
			gc.OwnCheck(causerAgent, go, "Normal", 0);
			gc.ScreenShake(0.2f, 80, tr.position, causerAgent);
		}
	}

	/// <summary>
	/// Runs destruction over two frames: effects, pathing and quest credit first, then after 0.05 s
	/// item spills, wreckage, stats, cleanup and base.DestroyMe.
	/// </summary>
	public IEnumerator DestroyMe2(PlayfieldObject damagerObject)
	{
		// Set before anything else so DestroyMe, SetObjectSprite and Say stop acting on this
		// object.
		destroying = true;
		if(animator != null)
		{
			StopAnim();
		}
		objectSprite.Flash();
		// Moves the root to layer 1; RevertAllVars restores originalLayer on reuse.
		go.layer = 1;

		// Chooses the pathfinding tag for the freed area: locked or no-entry doors use 8 when
		// outside and 0 otherwise, windows use 8 with modifyTag on, and everything else 0.
		if(objectName == "Door")
		{
			Door myDoor = (Door)this;
			if(myDoor.wasLocked || myDoor.doorType == "DoorNoEntry")
			{
				if(myDoor.outsideDoor)
				{
					graphUpdateScene.setTag = 8;
				}
				else
				{
					graphUpdateScene.setTag = 0;
				}
			}
			else
			{
				graphUpdateScene.setTag = 0;
			}
		}
		else if(objectName == "Window")
		{
			graphUpdateScene.modifyTag = true;
			graphUpdateScene.setTag = 8;
		}
		else
		{
			graphUpdateScene.setTag = 0;
		}

		// The graph is updated only when the update area has a size, skipping objects with no
		// pathing footprint.
		if(graphUpdateScene.GetBounds().size != Vector3.zero)
		{
			graphUpdateScene.Apply();
		}

		// Destroy-quest credit goes to the last player who hit the object, by player slot.
		if(destroyForQuest != null && gc.serverPlayer && lastHitByAgent != null)
		{
			if(lastHitByAgent.isPlayer > 0)
			{
				try
				{
					// isPlayer is 1-based, so player 1 updates index 0; the empty catch skips a
					// slot outside playerTally.
					destroyForQuest.playerTally[lastHitByAgent.isPlayer-1] += 1;
				}
				catch
				{
				}
			}
		}
		// A special destroy sound replaces the default; the addition sound plays on top of
		// whichever one played.
		if(specialDestroySound != string.Empty && specialDestroySound != null)
		{
			gc.audioHandler.Play(this, specialDestroySound);
		}
		else if(!noDestroySound)
		{
			gc.audioHandler.Play(this, "ObjectDestroy");
		}
		if(specialDestroySoundAddition != string.Empty && specialDestroySoundAddition != null)
		{
			gc.audioHandler.Play(this, specialDestroySoundAddition);
		}
		// Waits 0.05 s before spilling items and spawning wreckage.
		yield return new WaitForSeconds(0.05f);

		// Only the server spills. Each named item with doSpill drops at the object's position
		// carrying the chunk, sector, source and, when allowed, the owner, then the whole
		// inventory is destroyed, non-spilling items included.
		if(objectInvDatabase != null && canSpill)
		{
			if(gc.serverPlayer)
			{
				foreach(InvItem myInvItem in objectInvDatabase.InvItemList)
				{
					if(myInvItem.invItemName != null && myInvItem.doSpill)
					{
						Item item = gc.spawnerMain.SpillItem(transform.position, myInvItem);
						Debug.Log("Spill: " + this + " - " + item);
						item.SetCantPickUp(false);
						item.containerExplosion = damagerExplosion;
						item.startingChunk = startingChunk;
						item.startingSector = startingSector;
						if(myInvItem.canHaveStartingOwner)
						{
							item.startingOwner = owner;
						}
						item.source = this;
					}
				}
				objectInvDatabase.DestroyAllItems();
			}
		}
		// Five wreckage pieces are spawned from one InvItem whose sprite is reloaded before each
		// spawn, named wreckageName plus Wreckage1 to Wreckage5.
		if(!noWreckage && !notRealObject)
		{
			InvItem invItem = new InvItem();
			invItem.invItemName = "Wreckage";
			invItem.SetupDetails(false);
			string wreckageName;
			// Variants pick their own sprite set: a super turret uses "Turret2Wreckage1" onward,
			// and hard, automatic and panic-room doors share "DoorHard".
			if(objectName == "Door")
			{
				Door myDoor = (Door)this;
				if(myDoor.doorType == "Hard" || myDoor.doorType == "Automatic" || myDoor.doorType == "PanicRoom")
				{
					wreckageName = "DoorHard";
				}
				else if(myDoor.doorType == "DoorNoEntry")
				{
					wreckageName = "DoorNoEntry";
				}
				else
				{
					wreckageName = "Door";
				}
			}
			else if(objectName == "SwitchBasic")
			{
				SwitchBasic mySwitch = (SwitchBasic)this;
				if(mySwitch.countdownSwitch)
				{
					wreckageName = "SwitchBasic2";
				}
				else
				{
					wreckageName = "SwitchBasic";
				}
			}
			else if(objectName == "Turret")
			{
				Turret myTurret = (Turret)this;
				if(myTurret.superTurret)
				{
					wreckageName = "Turret2";
				}
				else
				{
					wreckageName = "Turret";
				}
			}
			else
			{
				wreckageName = objectName;
			}
			invItem.LoadItemSprite(wreckageName + "Wreckage1");
			gc.spawnerMain.SpawnWreckage(tr.position, invItem, this, damagerObject);
			invItem.LoadItemSprite(wreckageName + "Wreckage2");
			gc.spawnerMain.SpawnWreckage(tr.position, invItem, this, damagerObject);
			invItem.LoadItemSprite(wreckageName + "Wreckage3");
			gc.spawnerMain.SpawnWreckage(tr.position, invItem, this, damagerObject);
			invItem.LoadItemSprite(wreckageName + "Wreckage4");
			gc.spawnerMain.SpawnWreckage(tr.position, invItem, this, damagerObject);
			invItem.LoadItemSprite(wreckageName + "Wreckage5");
			gc.spawnerMain.SpawnWreckage(tr.position, invItem, this, damagerObject);
			gc.spawnerMain.SpawnParticleEffect("ObjectDestroyedSmoke", tr.position);
		}
		// The destruction stat goes only to a local player's agent, so each client counts its own
		// player's kills.
		if(!notRealObject && lastHitByAgent != null && lastHitByAgent.isPlayer > 0 && lastHitByAgent.localPlayer)
		{
			gc.stats.AddToStat(lastHitByAgent, "Destruction2", 1);
		}
		// Stops emission of an attached effect, leaving particles already emitted to finish.
		if(attachedParticleEffect != null)
		{
			ParticleSystem particleSystem = attachedParticleEffect.GetComponent<ParticleSystem>();
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.enabled = false;
			if(!destroying && !destroyed)
			{
				ora.hasParticleEffect = false;
			}
		}
		// Failures in StopInteraction or in a subclass's DestroyMe3 are caught so base.DestroyMe
		// still runs and the object does not stay half-destroyed.
		try
		{
			StopInteraction();
		}
		catch
		{
		}
		try
		{
			DestroyMe3();
		}
		catch
		{
			Debug.LogError("Error in DestroyMe3: " + this);
		}
		base.DestroyMe();
	}

	public virtual void DestroyMe3()
	{
	}

	/// <summary>
	/// Starts one coroutine per registered object; each waits a frame before applying the link.
	/// </summary>
	public void SwitchLinkOperate(string type, string state, Agent myAgent)
	{
		for(int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal otherObject = gc.objectRealList[i];
			StartCoroutine(SwitchLinkOperate2(type, state, myAgent, otherObject));
		}
	}

	IEnumerator SwitchLinkOperate2(string type, string state, Agent myAgent, ObjectReal otherObject)
	{
		yield return null;

		// Links by shared startingChunk, or by shared startingSector when it is not 0.
		if(otherObject.startingChunk == startingChunk || (otherObject.startingSector == startingSector && startingSector != 0))
		{
			// A null type reaches every kind except the Crush case. A null state toggles, and "On"
			// or "Off" force a state.
			if(otherObject.objectName == "Door")
			{
				if(type == "Doors" || type == null)
				{
					Door otherDoor = (Door)otherObject;
					if(otherDoor.wasLocked)
					{
						if(state == null)
						{
							otherDoor.ToggleLock();
						}
						else if(state == "On")
						{
							otherDoor.Lock();
							otherDoor.CloseDoor(myAgent, true);
						}
						else if(state == "Off")
						{
							// Doors are affected only if they started locked; "Off" disarms one
							// whose placedDetonatorInitial is 1 and unlocks any other, then opens
							// it.
							if(otherDoor.placedDetonatorInitial == 1)
							{
								otherDoor.Disarm();
							}
							else
							{
								otherDoor.Unlock();
							}
							otherDoor.OpenDoor(myAgent, true);
						}
					}
				}
			}
			if(otherObject.objectName == "SwitchFloor")
			{
				if(type == "SwitchFloors" || type == null)
				{
					SwitchFloor switchFloor = (SwitchFloor)otherObject;
					switchFloor.SwitchOn(myAgent);
				}
			}
			if(otherObject.objectName == "GasVent")
			{
				if(type == "GasVents" || type == null)
				{
					GasVent gasVent = (GasVent)otherObject;
					gasVent.Operate(myAgent);
				}
			}
			if(otherObject.objectName == "TrapDoor")
			{
				if(type == "TrapDoors" || type == null)
				{
					TrapDoor trapDoor = (TrapDoor)otherObject;
					myAgent.objectMult.ObjectAction(trapDoor.objectNetID, "OpenTrapDoor");
					trapDoor.OpenTrapDoor(false, false, true);
				}
			}
			// "CrushersOperate" triggers a crush, forwarded through the agent's objectMult and run
			// locally; the plain Crushers case further down toggles function instead.
			if(otherObject.objectName == "Crusher")
			{
				if(type == "CrushersOperate")
				{
					Crusher crusher = (Crusher)otherObject;
					myAgent.objectMult.ObjectAction(crusher.objectNetID, "Crush");
					crusher.Crush(interactingAgent);
				}
			}
			if(otherObject.objectName == "LaserEmitter")
			{
				if(type == "LaserEmitters" || type == null)
				{
					LaserEmitter laserEmitter = (LaserEmitter)otherObject;
					// A laser emitter only responds when its partner emitter exists and is not
					// destroyed, whichever side of the pair it is.
					bool linkedLaserIsOperable = true;
					if(!laserEmitter.isOtherEmitter)
					{
						if(laserEmitter.otherLaserEmitter != null)
						{
							if(laserEmitter.otherLaserEmitter.destroyed)
							{
								linkedLaserIsOperable = false;
							}
						}
						else
						{
							linkedLaserIsOperable = false;
						}
					}
					else
					{
						if(laserEmitter.originalLaserEmitter != null)
						{
							if(laserEmitter.originalLaserEmitter.destroyed)
							{
								linkedLaserIsOperable = false;
							}
						}
						else
						{
							linkedLaserIsOperable = false;
						}
					}

					if(linkedLaserIsOperable)
					{
						if(state == null)
						{
							laserEmitter.ToggleLaser();
						}
						else if(state == "On")
						{
							laserEmitter.LaserOn();
						}
						else if(state == "Off")
						{
							laserEmitter.LaserOff();
						}
					}
				}
			}
			if(otherObject.objectName == "FireSpewer")
			{
				if(type == "FireSpewers" || type == null)
				{
					FireSpewer fireSpewer = (FireSpewer)otherObject;
					if(state == null)
					{
						fireSpewer.ToggleFunctional();
					}
					else if(state == "On")
					{
						fireSpewer.MakeFunctional();
					}
					else if(state == "Off")
					{
						fireSpewer.MakeNonFunctional(null);
					}
				}
			}
			if(otherObject.objectName == "SecurityCam")
			{
				if(type == "SecurityCams" || type == null)
				{
					SecurityCam securityCam = (SecurityCam)otherObject;
					if(state == null)
					{
						securityCam.ToggleFunctional();
					}
					else if(state == "On")
					{
						securityCam.MakeFunctional();
					}
					else if(state == "Off")
					{
						securityCam.MakeNonFunctional(null);
					}
				}
			}
			if(otherObject.objectName == "Turret")
			{
				if(type == "Turrets" || type == null)
				{
					Turret turret = (Turret)otherObject;
					if(state == null)
					{
						turret.ToggleFunctional();
					}
					else if(state == "On")
					{
						turret.MakeFunctional();
					}
					else if(state == "Off")
					{
						turret.MakeNonFunctional(null);
					}
				}
			}
			if(otherObject.objectName == "SawBlade")
			{
				if(type == "SawBlades" || type == null)
				{
					SawBlade sawBlade= (SawBlade)otherObject;
					if(state == null)
					{
						sawBlade.ToggleFunctional();
					}
					else if(state == "On")
					{
						sawBlade.MakeFunctional();
					}
					else if(state == "Off")
					{
						sawBlade.MakeNonFunctional(null);
					}
				}
			}
			if(otherObject.objectName == "Crusher")
			{
				if(type == "Crushers" || type == null)
				{
					Crusher myCrusher = (Crusher)otherObject;
					if(state == null)
					{
						myCrusher.ToggleFunctional();
					}
					else if(state == "On")
					{
						myCrusher.MakeFunctional();
					}
					else if(state == "Off")
					{
						myCrusher.MakeNonFunctional(null);
					}
				}
			}
			if(otherObject.objectName == "FlameGrate")
			{
				if(type == "FlameGrates" || type == null)
				{
					FlameGrate flameGrate = (FlameGrate)otherObject;
					if(state == null)
					{
						flameGrate.ToggleFunctional();
					}
					else if(state == "On")
					{
						flameGrate.MakeFunctional();
					}
					else if(state == "Off")
					{
						flameGrate.MakeNonFunctional(null);
					}
				}
			}
			// Safes unlock for Safes or a null type, whatever the state.
			if(otherObject.objectName == "Safe")
			{
				if(type == "Safes" || type == null)
				{
					Safe safe = (Safe)otherObject;
					safe.UnlockSafe();
				}
			}
		}
	}

	// virtual override
	public virtual void MakeNonFunctional(PlayfieldObject damagerObject = null)
	{
		// The base version only forwards from a client to the server; overrides do the actual
		// work.
		if(!gc.serverPlayer)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "MakeNonFunctional");
		}
	}

	// virtual override
	public virtual void MakeFunctional()
	{
		if(!gc.serverPlayer)
		{
			gc.playerAgent.objectMult.ObjectAction(objectNetID, "MakeFunctional");
		}
	}



	// Play Animation
	public void PlayAnim(string animType, Agent causerAgent)
	{
		// Enables the Animator (kept off after Start) and plays from time 0 on the default layer.
		animator.enabled = true;
		animator.Play(animType, -1, 0);
		// In multiplayer the server sends as its player when no causer is given, and a client
		// sends only if the causer is its local player.
		if(gc.multiplayerMode)
		{
			if(gc.serverPlayer && causerAgent == null)
			{
				causerAgent = gc.playerAgent;
			}
			if(!gc.serverPlayer && !causerAgent.localPlayer)
			{
				return;
			}
			causerAgent.objectMult.PlayObjectAnim(this, animType);
		}
	}
	public void StopAnim()
	{
		animator.enabled = false;
	}

	public void SetObjectSprite(string newSprite)
	{
		if(!destroyed && !destroying && spr != null)
		{
			spr.SetSprite(newSprite);
			// Storing the name in the synced startingObjectSprite lets Start on clients show the
			// same sprite.
			startingObjectSprite = newSprite;
			objectSprite.RefreshRenderer();
			if(gc.loadCompleteEarly)
			{
				RefreshShader();
			}
			// The server also pushes the change through objectMultObject.
			if(gc.multiplayerMode && gc.serverPlayer)
			{
				objectMultObject.SetObjectSprite(newSprite);
			}
		}
	}
	/// <summary>
	/// Waits one frame, then until level load completes, then one more frame, before setting
	/// shaders.
	/// </summary>
	IEnumerator RefreshShaderAtStart()
	{
		yield return null;
		while(!gc.loadComplete)
		{
			yield return null;
		}
		yield return null;
		RefreshShader();
	}
	/// <summary>
	/// Does nothing before load completes; RefreshShaderAtStart calls it again afterwards.
	/// </summary>
	public void RefreshShader()
	{
		if(!gc.loadComplete)
		{
			return;
		}
		objectSprite.meshRenderer.material = gc.spawnerMain.objectRealsMaterial;
		// "Full" and "Med" lighting use the lit shader, any other value the normal shader. The
		// shader is set on the shared material, so every renderer using objectRealsMaterial
		// changes with it.
		if(gc.lightingType == "Full" || gc.lightingType == "Med")
		{	
			objectSprite.objectRenderer.sharedMaterial = gc.spawnerMain.objectRealsMaterial;
			objectSprite.objectRenderer.sharedMaterial.shader = gc.litShader;
			objectSprite.meshRenderer.material.shader = gc.litShader;
		}
		else
		{
			objectSprite.objectRenderer.sharedMaterial = gc.spawnerMain.objectRealsMaterial;
			objectSprite.objectRenderer.sharedMaterial.shader = gc.normalShader;
			objectSprite.meshRenderer.material.shader = gc.normalShader;
		}
	}
	// End Play Animation



	public void ChangeSprite(string newSprite)
	{
		spr.SetSprite(newSprite);
		// The renderer and shader are refreshed only when one of the four highlight slots is not
		// "Off".
		if(objectSprite.curHighlight[0] != "Off" || objectSprite.curHighlight[1] != "Off" || objectSprite.curHighlight[2] != "Off" || objectSprite.curHighlight[3] != "Off")
		{
			objectSprite.RefreshRenderer();
			RefreshShader();
		}
	}
	public void ChangeSpriteByID(int newSpriteID)
	{
		spr.SetSprite(newSpriteID);
		if(objectSprite.curHighlight[0] != "Off" || objectSprite.curHighlight[1] != "Off" || objectSprite.curHighlight[2] != "Off" || objectSprite.curHighlight[3] != "Off")
		{
			objectSprite.RefreshRenderer();
			RefreshShader();
		}
	}



	// Particle Effects

	public void SpawnParticleEffect(string effectType, Vector3 particlePosition)
	{
		// Keeps the spawned effect so DestroyMe2 and StopFireParticles can stop its emission
		// later.
		attachedParticleEffect = gc.spawnerMain.SpawnParticleEffect(effectType, particlePosition).GetComponent<ParticleEffect>();
		if(gc.multiplayerMode && gc.serverPlayer)
		{
			objectMultPlayfield.SpawnParticleEffect(effectType, particlePosition, false, this);
		}
	}
	// Object Particle Effects
	public void PlayObjectSpriteEffect(string effectType)
	{
		// Only "FlashingRepeatedly" is handled locally, but any effect type is still forwarded by
		// the server.
		switch(effectType)
		{
			case "FlashingRepeatedly":
				startedFlashing = true;
				objectSprite.flashingRepeatedly = true;
				break;
		}
		if(gc.multiplayerMode && gc.serverPlayer)
		{
			objectMultObject.PlayObjectSpriteEffect(effectType);
		}
	}
	// End particle effects



	public void AddAttachmentImage(string spriteName, Vector3 pos)
	{
		// Expects a child named AttachmentImage; the server mirrors both adding and removing.
		attachmentImage = tr.Find("AttachmentImage").GetComponent<tk2dSprite>();
		attachmentImage.gameObject.SetActive(true);
		attachmentImage.SetSprite(attachmentImage.GetSpriteIdByName(spriteName));
		attachmentImage.transform.localPosition = pos;
		if(gc.serverPlayer)
		{
			objectMultObject.AddAttachmentImage(spriteName, pos);
		}
	}
	public void RemoveAttachmentImage()
	{
		attachmentImage.gameObject.SetActive(false);
		if(gc.serverPlayer)
		{
			objectMultObject.RemoveAttachmentImage();
		}
	}



	public void ChangeObjectRealName(string realName1)
	{
		ChangeObjectRealName(realName1, string.Empty);
	}



	public void ChangeObjectRealName(string realName1, string realName2)
	{
		// An empty second part gives the same text for both names; "Big" and "Safe" give "Big
		// Safe" and "Big\nSafe".
		if(realName2 == string.Empty)
		{
			objectRealRealName = realName1;
			objectRealRealName2 = realName1;
		}
		else
		{
			objectRealRealName = realName1 + " " + realName2;
			objectRealRealName2 = realName1 + "\n" + realName2;
		}
	}

	public IEnumerator FindTraps()
	{
		// Waits for level load so every object is registered in gc.objectRealList.
		while(!gc.loadComplete)
		{
			yield return null;
		}

		for(int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal myObject = gc.objectRealList[i];
			// A trap qualifies when it shares the chunk (or non-zero sector) and has an equal
			// extraVar.
			if(startingChunk == myObject.startingChunk || (startingSector == myObject.startingSector && startingSector != 0))
			{
				// Each match adds its type and the object at the same index of the two parallel
				// lists.
				if(myObject.objectName == "DartTrap" && extraVar == myObject.extraVar)
				{
					potentialTrapTypes.Add("DartTrap");
					potentialTraps.Add(myObject);
				}
				else if(myObject.objectName == "Crusher" && extraVar == myObject.extraVar)
				{
					potentialTrapTypes.Add("Crusher");
					potentialTraps.Add(myObject);
				}
				else if(myObject.objectName == "TrapDoor" && extraVar == myObject.extraVar)
				{
					potentialTrapTypes.Add("TrapDoor");
					potentialTraps.Add(myObject);
				}
				else if(myObject.objectName == "Turret" && extraVar == myObject.extraVar)
				{
					potentialTrapTypes.Add("Turret");
					potentialTraps.Add(myObject);
				}
				else if(myObject.objectName == "FireSpewer" && extraVar == myObject.extraVar)
				{
					potentialTrapTypes.Add("FireSpewer");
					potentialTraps.Add(myObject);
				}
				else if(myObject.objectName == "FlameGrate" && extraVar == myObject.extraVar)
				{
					potentialTrapTypes.Add("FlameGrate");
					potentialTraps.Add(myObject);
				}
				else if(myObject.objectName == "GasVent" && extraVar == myObject.extraVar)
				{
					potentialTrapTypes.Add("GasVent");
					potentialTraps.Add(myObject);
				}
			}
		}

		// Have to do lasers after gas grid
		if(objectName == "LaserEmitter")
		{
			// Laser emitters finish their setup only after this scan.
			LaserEmitter laserEmitter = (LaserEmitter)this;
			laserEmitter.SetupAfterLoadComplete();
		}
	}
	/// <summary>
	/// Picks a random entry from potentialTrapTypes, then fires every live trap of that type. With
	/// two DartTraps and one Crusher, DartTrap is chosen 2 times in 3, and both darts fire.
	/// </summary>
	public void TrapOperate(Agent myAgent)
	{
		if(potentialTraps.Count > 0)
		{
			string trapType = potentialTrapTypes[Random.Range(0, potentialTraps.Count)];
			for(int i = 0; i < potentialTraps.Count; i++)
			{
				if(potentialTraps[i].objectName == trapType && !potentialTraps[i].destroyed && !potentialTraps[i].destroying)
				{
					potentialTraps[i].Trap(myAgent);
				}
			}		
		}
	}
	/// <summary>
	/// When non-functional, the interacting agent speaks the ObjectBroken line and the interaction
	/// ends; it assumes interactingAgent is set.
	/// </summary>
	public bool isBroken()
	{
		if(!functional)
		{
			interactingAgent.SayDialogue("ObjectBroken");
			StopInteraction();
			return true;
		}
		return false;
	}

	public void ShiftTowardWalls()
	{
		ShiftTowardWalls(string.Empty);
	}

	public void ShiftTowardWalls(string myDir)
	{
		// The 99 sentinels become the default shifts: up 0.24, south value -0.16, east-west 0.12.
		if(shiftAmountN == 99)
		{
			shiftAmountN = 0.24f;
		}
		if(shiftAmountS == 99)
		{
			shiftAmountS = -0.16f;
		}
		if(shiftAmountEW == 99)
		{
			shiftAmountEW = 0.12f;
		}
		int outX;
		int outY;
		// Converts the position to wall-tilemap coordinates; the neighbour reads below assume
		// those indices are not on the tile array's edge.
		gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out outX, out outY);

		// A wall at outY+1 raises the object by shiftAmountN, e.g. y 5.00 to 5.24. An empty myDir
		// checks every side, otherwise only the side paired with the given letter.
		if(gc.tileInfo.tileArray[outX, outY + 1].wallMaterial != TileData.wallMaterialType.None)
		{
			if(myDir == string.Empty || myDir == "S")
			{
				transform.position = new Vector3(transform.position.x, transform.position.y + shiftAmountN, transform.position.z);
			}
		}
		// With the default shiftAmountS of -0.16, subtracting it raises y by 0.16.
		if(gc.tileInfo.tileArray[outX, outY - 1].wallMaterial != TileData.wallMaterialType.None)
		{
			if(myDir == string.Empty || myDir == "N")
			{
				transform.position = new Vector3(transform.position.x, transform.position.y - shiftAmountS, transform.position.z);
			}
		}
		// Wall at outX-1 moves x by minus shiftAmountEW, and wall at outX+1 moves it by plus;
		// several sides can apply in one call.
		if(gc.tileInfo.tileArray[outX - 1, outY].wallMaterial != TileData.wallMaterialType.None)
		{
			if(myDir == string.Empty || myDir == "E")
			{
				transform.position = new Vector3(transform.position.x - shiftAmountEW, transform.position.y, transform.position.z);
			}
		}
		if(gc.tileInfo.tileArray[outX + 1, outY].wallMaterial != TileData.wallMaterialType.None)
		{
			if(myDir == string.Empty || myDir == "W")
			{
				transform.position = new Vector3(transform.position.x + shiftAmountEW, transform.position.y, transform.position.z);
			}
		}
		AdjustZ();
	}	

	public void ShiftTowardWallsExclusive(string tempDir)
	{
		if(shiftAmountN == 99)
		{
			shiftAmountN = 0.24f;
		}
		if(shiftAmountS == 99)
		{
			shiftAmountS = -0.16f;
		}
		if(shiftAmountEW == 99)
		{
			shiftAmountEW = 0.12f;
		}
		int outX;
		int outY;
		gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out outX, out outY);
		// The else-if chain applies at most one shift: N or S only looks at the tiles above and
		// below, E or W only at the left and right.
		if(gc.tileInfo.tileArray[outX, outY + 1].wallMaterial != TileData.wallMaterialType.None && (tempDir == "N" || tempDir == "S"))
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + shiftAmountN, transform.position.z);
		}
		else if(gc.tileInfo.tileArray[outX, outY - 1].wallMaterial != TileData.wallMaterialType.None && (tempDir == "N" || tempDir == "S"))
		{
			transform.position = new Vector3(transform.position.x, transform.position.y - shiftAmountS, transform.position.z);
		}
		else if(gc.tileInfo.tileArray[outX - 1, outY].wallMaterial != TileData.wallMaterialType.None && (tempDir == "E" || tempDir == "W"))
		{
			transform.position = new Vector3(transform.position.x - shiftAmountEW, transform.position.y, transform.position.z);
		}
		else if(gc.tileInfo.tileArray[outX + 1, outY].wallMaterial != TileData.wallMaterialType.None && (tempDir == "E" || tempDir == "W"))
		{
			transform.position = new Vector3(transform.position.x + shiftAmountEW, transform.position.y, transform.position.z);
		}
		AdjustZ();
	}

	/// <summary>
	/// Sets depth from height so lower objects draw in front: z = -2 + y/1000, e.g. y 10 gives z
	/// -1.99. Floor objects instead get z -0.3 and the Floors sorting layer.
	/// </summary>
	public void AdjustZ()
	{
		try
		{
			Vector3 newPos;
			if(!OnFloor)
			{
				newPos = new Vector3(transform.position.x, transform.position.y, -2 + (transform.position.y * 100 / 100000));
				transform.position = newPos;
				transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);
			}
			else
			{
				// Both branches also set child 0 to z -0.000001; the catch swallows a missing
				// child or sprite.
				spr.GetComponent<Renderer>().sortingLayerName = "Floors";
				newPos = new Vector3(transform.position.x, transform.position.y, -0.3f);
				transform.position = newPos;
				transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Waits one frame; clients and customShadowLate objects also wait until load completes and one
	/// more frame.
	/// </summary>
	public IEnumerator SpawnShadow()
	{
		yield return null;
		if(!gc.serverPlayer || customShadowLate)
		{
			while(!gc.loadComplete)
			{
				yield return null;
			}
			yield return null;
		}

		// A destroyed or destroying object gets no shadow but is still marked spawnedShadow.
		if(destroyed || destroying)
		{
		}
		else
		{
			if(!noShadow)
			{
				if(objectShadow == null)
				{
					// A shadow is reused and re-parented when it exists, otherwise created under
					// the sprite.
					objectShadow = Instantiate(gc.spawnerMain.objectShadowPrefab, tr.position, Quaternion.Euler(0, 0, 0), spr.transform);
				}
				else
				{
					objectShadow.transform.SetParent(spr.transform);
				}
				// The drop shadow copies the current sprite 0.04 right and up; a mirrored object
				// resets its local scale to 1.
				objectShadow.transform.localPosition = new Vector3(0.04f, 0.04f, 0);
				if(tr.localScale.x < 0)
				{
					objectShadow.transform.localScale = new Vector3(1, 1, 1);
				}
				// Each shadow gets its own material instance with the lit shader.
				Material tempMat = (Material)Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
				tempMat.shader = gc.litShader;
				objectShadow.GetComponent<Renderer>().sharedMaterial = tempMat;
				// Clients set "Clear" first, then the current sprite.
				if(!gc.serverPlayer)
				{
					objectShadow.SetSprite(spr.GetSpriteIdByName("Clear"));
				}
				objectShadow.SetSprite(spr.GetSpriteIdByName(spr.CurrentSprite.name));


			}
			if(customShadow)
			{
				if(objectShadowCustom == null)
				{
					objectShadowCustom = Instantiate(gc.spawnerMain.objectShadowPrefab, tr.position, Quaternion.Euler(0, 0, 0), spr.transform);
				}
				else
				{
					objectShadowCustom.transform.SetParent(spr.transform);
				}
				objectShadowCustom.transform.localPosition = new Vector3(0f, -0.08f, 0f);
				// The custom shadow is black at alpha 96 of 255, placed 0.08 below.
				objectShadowCustom.color = new Color32(0, 0, 0, 96);
				Material tempMat = (Material)Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
				tempMat.shader = gc.litShader;
				objectShadowCustom.GetComponent<Renderer>().sharedMaterial = tempMat;
				if(!gc.serverPlayer)
				{
					objectShadowCustom.SetSprite(spr.GetSpriteIdByName("Clear"));
				}
				// Doors use DoorShadow. Animated objects use objectName + direction + "Shadow",
				// omitting S or non-four-direction, and others use current sprite name + "Shadow".
				if(objectName == "Door")
				{
					objectShadowCustom.SetSprite(spr.GetSpriteIdByName("DoorShadow"));
				}
				else if(animates)
				{
					string dirAddOn = string.Empty;
					if(direction != "S" && fourDirection)
					{
						dirAddOn = direction;
					}
					objectShadowCustom.SetSprite(spr.GetSpriteIdByName(objectName + dirAddOn + "Shadow"));
				}
				else
				{
					objectShadowCustom.SetSprite(spr.GetSpriteIdByName(spr.CurrentSprite.name + "Shadow"));
				}
				if(tr.localScale.x < 0)
				{
					objectShadowCustom.transform.localScale = new Vector3(1, 1, 1);
				}
			}
			else if(objectShadowCustom != null)
			{
				// Without customShadow, a left-over custom shadow is blanked rather than
				// destroyed.
				objectShadowCustom.SetSprite(spr.GetSpriteIdByName("Clear"));
			}
		}
		spawnedShadow = true;
	}

	public void RemoveAgentInterests()
	{
		for(int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			// Removes at most one interest per agent, the first that points at this object.
			for(int j = 0; j < agent.interests.Count; j++)
			{
				if(agent.interests[j].playfieldObject == this)
				{
					agent.interests.RemoveAt(j);
					break;
				}
			}
		}
	}

	public void FillChestAfterQuestAssigned()
	{
		foreach(Quest myQuest in gc.quests.mainQuestList)
		{
			// The chest is cleared and refilled for each quest targeting this chunk, except
			// Retrieve, RetrieveDontKill and FindBombs, or giving or ending in it; the try blocks
			// only guard the log lines on an empty inventory.
			if((myQuest.chunkTarget == startingChunk && myQuest.questType != "Retrieve" && myQuest.questType != "RetrieveDontKill" && myQuest.questType != "FindBombs") || myQuest.chunkQuestGiver == startingChunk || myQuest.chunkQuestEnder == startingChunk)
			{
				try
				{
					Debug.Log("FillChestAfterQuestAssigned: " + this + " - " + objectInvDatabase.InvItemList[0].invItemName);
				}
				catch
				{
				}
				objectInvDatabase.ClearInventory(false);
				objectInvDatabase.FillChest(true);

				try
				{
					Debug.Log("FillChestAfterQuestAssigned2: " + this + " - " + objectInvDatabase.InvItemList[0].invItemName);
				}
				catch
				{
				}
			}
		}
	}

	/// <summary>
	/// Unregisters from gc dictionaries, lists and quest lists, then deactivates (for pooled reuse)
	/// or destroys the GameObject.
	/// </summary>
	public void RemoveMe()
	{
		RemoveAgentInterests();
		gc.playfieldObjectDic.Remove(UID);
		gc.objectRealList.Remove(this);
		gc.objectRealListActive.Remove(this);
		gc.objectRealListAnimator.Remove(this);
		gc.objectRealListAnimatedSprite.Remove(this);
		gc.objectRealListUpdate.Remove(this);
		gc.objectRealListLateUpdate.Remove(this);
		gc.objectRealListWithDestroyed.Remove(this);
		gc.quests.RemoveObjectFromQuestLists(this);
		gc.quests.bigQuestObjectList.Remove(this);
		// The pathing update here runs when the update area's centre is not at the origin.
		if(graphUpdateScene.GetBounds().center != Vector3.zero)
		{
			graphUpdateScene.Apply();
		}

		// Pooling applies only in single player with pools enabled and an object type poolsScene
		// accepts; otherwise the GameObject is destroyed.
		if(gc.objectPools)
		{
			if(gc.poolsScene.CanPoolObject(objectName) && !gc.multiplayerMode)
			{
				go.SetActive(false);
			}
			else
			{
				Destroy(go);
			}
		}
		else
		{
			Destroy(go);
		}
	}
	/// <summary>
	/// Unregisters like RemoveMe but keeps the GameObject, and it remains in
	/// objectRealListWithDestroyed and objectRealListLateUpdate; it clears extras and the sprite
	/// and hides sprH.
	/// </summary>
	public void RemoveMeLight()
	{
		RemoveAgentInterests();
		gc.playfieldObjectDic.Remove(UID);
		gc.objectRealList.Remove(this);
		gc.objectRealListActive.Remove(this);
		gc.objectRealListAnimator.Remove(this);
		gc.objectRealListAnimatedSprite.Remove(this);
		gc.objectRealListUpdate.Remove(this);
		gc.quests.RemoveObjectFromQuestLists(this);
		if(graphUpdateScene.GetBounds().size != Vector3.zero)
		{
			graphUpdateScene.Apply();
		}
		DestroyObjectExtras();
		spr.SetSprite("Clear");
		try
		{
			objectSprite.sprH.gameObject.SetActive(false);
		}
		catch
		{
		}
	}



	/// <summary>
	/// The do-while waits at least one frame even if load is already complete.
	/// </summary>
	protected IEnumerator RemoveAtStartOfLevel()
	{
		do
		{
			yield return null;
		}
		while(!gc.loadComplete);

		RemoveMe();
	}

	protected IEnumerator RemoveIfChunkHasQuest()
	{
		do
		{
			yield return null;
		}
		while(!gc.loadComplete);

		// For the same chunk and quest conditions as FillChestAfterQuestAssigned, this object is
		// removed.
		foreach(Quest myQuest in gc.quests.mainQuestList)
		{
			if((myQuest.chunkTarget == startingChunk && myQuest.questType != "Retrieve" && myQuest.questType != "RetrieveDontKill" && myQuest.questType != "FindBombs") || myQuest.chunkQuestGiver == startingChunk || myQuest.chunkQuestEnder == startingChunk)
			{
				// If I have a case in 'Drop Object' quest where item is spawned in a safe, and there are other safes in level, remove combination

				for(int i = 0; i < gc.agentList.Count; i++)
				{
					// Agents from this chunk lose one SafeCombination each.
					Agent curAgent = gc.agentList[i];
					if(curAgent.startingChunk == startingChunk && curAgent.inventory.HasItem("SafeCombination"))
					{
						InvItem combinationItem = curAgent.inventory.FindItem("SafeCombination");
						curAgent.inventory.DestroyItem(combinationItem);
					}
				}
				RemoveMe();
			}
		}
	}

	protected IEnumerator RemoveUseObjectIfNoQuest()
	{
		do
		{
			yield return null;
		}
		while(!gc.loadComplete);

		// The server removes use-objects no quest claimed; RemoveDestroyObjectIfNoQuest does the
		// same for destroy-objects.
		if(useForQuest == null && gc.serverPlayer)
		{
			RemoveMe();
		}
	}

	protected IEnumerator RemoveDestroyObjectIfNoQuest()
	{
		do
		{
			yield return null;
		}
		while(!gc.loadComplete);
		
		if(destroyForQuest == null && gc.serverPlayer)
		{
			RemoveMe();
		}
	}

	protected IEnumerator RemoveIfNextToObject()
	{
		bool closeToObject = false;
		do
		{
			yield return null;
		}
		while(!gc.loadComplete);

		// Probes 0.88 to the right at three heights; a hit counts only if the point 0.64 right is
		// not indoors.
		if(gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.88f, tr.position.y), "ObjectReal") != null || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.88f, tr.position.y + 0.32f), "ObjectReal") != null || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.88f, tr.position.y - 0.32f), "ObjectReal") != null)
		{
			if(!gc.tileInfo.IsIndoors(new Vector3(tr.position.x + 0.64f, tr.position.y)))
			{
				closeToObject = true;
			}
		}
		if(gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.88f, tr.position.y), "ObjectReal") != null || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.88f, tr.position.y + 0.32f), "ObjectReal") != null || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.88f, tr.position.y - 0.32f), "ObjectReal") != null)
		{
			if(!gc.tileInfo.IsIndoors(new Vector3(tr.position.x - 0.64f, tr.position.y)))
			{
				closeToObject = true;
			}
		}
		// The vertical checks swap the spacings, probing 0.64 above or below at three x offsets
		// and testing indoors at 0.88.
		if(gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal") != null || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.32f, tr.position.y + 0.64f), "ObjectReal") != null || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.32f, tr.position.y + 0.64f), "ObjectReal") != null)
		{
			if(!gc.tileInfo.IsIndoors(new Vector3(tr.position.x, tr.position.y + 0.88f)))
			{
				closeToObject = true;
			}
		}
		if(gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal") != null || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.32f, tr.position.y - 0.64f), "ObjectReal") != null || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.32f, tr.position.y - 0.64f), "ObjectReal") != null)
		{
			if(!gc.tileInfo.IsIndoors(new Vector3(tr.position.x, tr.position.y - 0.88f)))
			{
				closeToObject = true;
			}
		}
		// Any one outdoor neighbour on the four sides removes this object.
		if(closeToObject)
		{
			RemoveMe();
		}
	}

	// Object Agent
	public IEnumerator SpawnObjectAgentAtStart()
	{
		// Waits for load; only the server spawns the object agent.
		while(!gc.loadComplete)
		{
			yield return null;
		}
		if(gc.serverPlayer)
		{
			objectAgent = gc.spawnerMain.SpawnAgent(tr.position, this, "ObjectAgent", this);
			hasObjectAgent = true;
		}
	}
	public Agent SpawnObjectAgent()
	{
		if(gc.serverPlayer)
		{
			Vector3 agentPos = tr.position;
			// Doors place the agent using FindDoorObjectAgentPos, other objects at tr.position.
			if(objectName == "Door")
			{
				agentPos = FindDoorObjectAgentPos();
			}
			objectAgent = gc.spawnerMain.SpawnAgent(agentPos, this, "ObjectAgent", this);
			hasObjectAgent = true;
		}
		// Clients get back whatever objectAgent already holds, which Start sets from the synced
		// objectAgentID.
		return objectAgent;
	}
	// Without this, object agents with NM were doing damage to each other, or to the main player, when spawned within warpTime or blastRadiusTime.
	// Seems to work well.
	IEnumerator SpawnObjectAgent2(Agent objectAgent)
	{
		yield return null;
		objectAgent.brainUpdate.TurnOffCollision();
	}
	public Vector3 FindDoorObjectAgentPos()
	{
		Vector3 agentPos = tr.position;
		// The offset depends on direction: N moves down 0.16, S up 0.40, E left 0.24, W right
		// 0.24; other values keep the door's position.
		if(direction == "N")
		{
			agentPos = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
		}
		else if(direction == "S")
		{
			agentPos = new Vector3(tr.position.x, tr.position.y + 0.4f, tr.position.z);
		}
		else if(direction == "E")
		{
			agentPos = new Vector3(tr.position.x - 0.24f, tr.position.y, tr.position.z);
		}
		else if(direction == "W")
		{
			agentPos = new Vector3(tr.position.x + 0.24f, tr.position.y, tr.position.z);
		}
		return agentPos;
	}
	/// <summary>
	/// Marks the agent dead before destroying it and clears both references.
	/// </summary>
	public void RemoveObjectAgent()
	{
		if(objectAgent != null)
		{
			objectAgent.dead = true;
			objectAgent.DestroyMe();
			objectAgent = null;
			hasObjectAgent = false;
		}
	}
	// End object agent


	public void UseObjectForQuest(Agent myAgent)
	{
		usedQuestObject = myAgent;
		usedObject = true;
		// Quest tally uses player slot isPlayer-1; usedObject is set even for non-player agents.
		if(usedQuestObject.isPlayer > 0)
		{
			if(useForQuest != null)
			{
				useForQuest.playerTally[usedQuestObject.isPlayer-1] += 1;
			}
		}
	}
	/// <summary>
	/// True if the object is tied to a use quest, a destroy quest or is a quest chest.
	/// </summary>
	public bool QuestInvolvementFull()
	{
		if(useForQuest != null || destroyForQuest != null || questChest)
		{
			return true;
		}
		return false;
	}

	public IEnumerator HackOwnCheck()
	{
		// Checks ownership for the current interactingAgent, then waits 0.4 s.
		if(interactingAgent != null)
		{
			gc.OwnCheck(interactingAgent, go, "Operating", 0);
		}
		yield return new WaitForSeconds(0.4f);
	}
	// End object action override


	public void TreasureBonus(Agent myAgent)
	{
	}

	public virtual void StartFireInObject()
	{
	}

	public virtual void StopFireInObject(Agent myAgent)
	{
	}

	/// <summary>
	/// Unlike DestroyMe2, this clears ora.hasParticleEffect whenever an effect is attached.
	/// </summary>
	public virtual void StopFireParticles()
	{
		if(attachedParticleEffect != null)
		{
			ParticleSystem particleSystem = attachedParticleEffect.GetComponent<ParticleSystem>();
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.enabled = false;
			ora.hasParticleEffect = false;
		}
	}

	public void SetTileOwner()
	{
		StartCoroutine(SetTileOwner2());
	}

	/// <summary>
	/// Waits for load before copying owner onto the cached tile.
	/// </summary>
	IEnumerator SetTileOwner2()
	{
		while(!gc.loadComplete)
		{
			yield return null;
		}
		curTileData.owner = owner;
	}


	public virtual void TossObjectPickUp()
	{
	}

	public void SetMustStopAgentHelperPos(Agent myAgent, string myDir)
	{
		// For N or S the helper goes 3 units left or right of the agent; for any other direction 3
		// units up or down.
		if(myDir == "N" || myDir == "S")
		{
			if(myAgent.pathfindingAI.path != null)
			{
				Vector3 agentPos = myAgent.tr.position;
				Vector3 nextWaypoint = Vector3.zero;
				// Looks 5 waypoints ahead and falls back to the current waypoint if that index is
				// past the path's end.
				try
				{
					nextWaypoint = myAgent.pathfindingAI.path.vectorPath[myAgent.pathfindingAI.currentWaypoint + 5];
				}
				catch
				{
					nextWaypoint = myAgent.pathfindingAI.path.vectorPath[myAgent.pathfindingAI.currentWaypoint];
				}

				if(nextWaypoint.x > agentPos.x)
				{
					myAgent.agentHelperTr.position = new Vector3(agentPos.x + 3f, agentPos.y);
				}
				else
				{
					myAgent.agentHelperTr.position = new Vector3(agentPos.x - 3f, agentPos.y);
				}
			}
			else
			{
				Vector3 agentPos = myAgent.tr.position;
				// Without a path, facing decides: z rotation strictly between 90 and 270 goes
				// left, otherwise right.
				float moveAngle = myAgent.tr.eulerAngles.z;
				if(moveAngle > 90 && moveAngle < 270)
				{
					myAgent.agentHelperTr.position = new Vector3(agentPos.x - 3f, agentPos.y);
				}
				else
				{
					myAgent.agentHelperTr.position = new Vector3(agentPos.x + 3f, agentPos.y);
				}
			}
		}
		else
		{
			if(myAgent.pathfindingAI.path != null)
			{
				Vector3 agentPos = myAgent.tr.position;
				Vector3 nextWaypoint = Vector3.zero;
				try
				{
					nextWaypoint = myAgent.pathfindingAI.path.vectorPath[myAgent.pathfindingAI.currentWaypoint + 5];
				}
				catch
				{
					nextWaypoint = myAgent.pathfindingAI.path.vectorPath[myAgent.pathfindingAI.currentWaypoint];
				}

				if(nextWaypoint.y > agentPos.y)
				{
					myAgent.agentHelperTr.position = new Vector3(agentPos.x, agentPos.y + 3f);
				}
				else
				{
					myAgent.agentHelperTr.position = new Vector3(agentPos.x, agentPos.y - 3f);
				}
			}
			else
			{
				Vector3 agentPos = myAgent.tr.position;
				float moveAngle = myAgent.tr.eulerAngles.z;
				// Z rotation strictly between 0 and 180 goes up, otherwise down.
				if(moveAngle > 0 && moveAngle < 180)
				{
					myAgent.agentHelperTr.position = new Vector3(agentPos.x, agentPos.y + 3f);
				}
				else
				{
					myAgent.agentHelperTr.position = new Vector3(agentPos.x, agentPos.y - 3f);
				}
			}
		}
	}

	public void SetSDangerousToWalk(bool surrounding)
	{
		// Marks this tile, plus all eight neighbours 0.64 away when surrounding is true.
		gc.tileInfo.GetTileData(tr.position).dangerousToWalk = true;
		if(surrounding)
		{
			gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y + 0.64f)).dangerousToWalk = true;
			gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y - 0.64f)).dangerousToWalk = true;
			gc.tileInfo.GetTileData(new Vector2(tr.position.x + 0.64f, tr.position.y)).dangerousToWalk = true;
			gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y + 0.64f)).dangerousToWalk = true;
			gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y - 0.64f)).dangerousToWalk = true;
			gc.tileInfo.GetTileData(new Vector2(tr.position.x - 0.64f, tr.position.y)).dangerousToWalk = true;
			gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y + 0.64f)).dangerousToWalk = true;
			gc.tileInfo.GetTileData(new Vector2(tr.position.x, tr.position.y - 0.64f)).dangerousToWalk = true;
		}
	}
	public bool FindMustSpawnExplosionOnClients(PlayfieldObject damagerObject)
	{
		if(damagerObject != null)
		{
			// Returns true when the responsible agent is a remote player: the agent itself, an
			// item's owner or else its hitCauser, or an explosion's agent.
			if(damagerObject.playfieldObjectType == "Agent")
			{
				Agent agent = (Agent)damagerObject;
				if(agent.isPlayer > 0 && !agent.localPlayer)
				{
					return true;
				}
			}
			else if(damagerObject.playfieldObjectType == "Item")
			{
				Item item = (Item)damagerObject;
				Agent agent = item.owner;
				if(agent == null)
				{
					agent = item.hitCauser;
				}
				if(agent != null && agent.isPlayer > 0 && !agent.localPlayer)
				{
					return true;
				}
			}
			else if(damagerObject.playfieldObjectType == "Explosion")
			{
				Explosion explosion = (Explosion)damagerObject;
				Agent agent = explosion.agent;
				if(agent != null && agent.isPlayer > 0 && !agent.localPlayer)
				{
					return true;
				}
			}
		}
		return false;
	}


	// To get rid of NPCs using objects like safe, door, etc. But keep using them, e.g., chests, books.
	public virtual void NPCUseObject(Agent interactingNPC, PlayfieldObject extraObject)
	{
	}

	public bool ObjectRealOnCamera()
	{
		// Inactive and not-real objects count as off-camera and update onCamera to match.
		if(!activeObject || notRealObject)
		{
			onCamera = false;
			return false;
		}
		// Single-camera or split-screen play uses a box of 13 across and 8 up and down around
		// curPosition for each player's camera; e.g. camera (0,0) and object (12,7) is on camera.
		if((!gc.coopMode && !gc.fourPlayerMode) || gc.splitScreen)
		{
			float xDefine = 13f;
			float yDefine = 8f;

			Vector2 myCamPos = gc.playerAgent.agentCamera.curPosition;
			if(myCamPos.x > curPosition.x - xDefine && myCamPos.x < curPosition.x + xDefine && myCamPos.y > curPosition.y - yDefine && myCamPos.y < curPosition.y + yDefine)
			{
				onCamera = true;
				return true;
			}
			if(gc.coopMode || gc.fourPlayerMode)
			{
				myCamPos = gc.playerAgent2.agentCamera.curPosition;
				if(myCamPos.x > curPosition.x - xDefine && myCamPos.x < curPosition.x + xDefine && myCamPos.y > curPosition.y - yDefine && myCamPos.y < curPosition.y + yDefine)
				{
					onCamera = true;
					return true;
				}
				if(gc.fourPlayerMode)
				{
					myCamPos = gc.playerAgent3.agentCamera.curPosition;
					if(myCamPos.x > curPosition.x - xDefine && myCamPos.x < curPosition.x + xDefine && myCamPos.y > curPosition.y - yDefine && myCamPos.y < curPosition.y + yDefine)
					{
						onCamera = true;
						return true;
					}
					// A fourth camera is checked only when the session is not three-player.
					if(!gc.sessionDataBig.threePlayer)
					{
						myCamPos = gc.playerAgent4.agentCamera.curPosition;
						if(myCamPos.x > curPosition.x - xDefine && myCamPos.x < curPosition.x + xDefine && myCamPos.y > curPosition.y - yDefine && myCamPos.y < curPosition.y + yDefine)
						{
							onCamera = true;
							return true;
						}
					}
				}
			}
		}
		else
		{
			// Shared-screen co-op uses viewport coordinates with a 10% margin on each side, -0.1
			// to 1.1.
			Vector2 objectPosOfCam = gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(curPosition);
			if(objectPosOfCam.x > -0.1 && objectPosOfCam.x < 1.1 && objectPosOfCam.y > -0.1 && objectPosOfCam.y < 1.1)
			{
				onCamera = true;
				return true;
			}
			if(gc.coopMode || gc.fourPlayerMode)
			{
				objectPosOfCam = gc.playerAgent2.agentCamera.originalCamera.WorldToViewportPoint(curPosition);
				if(objectPosOfCam.x > -0.1 && objectPosOfCam.x < 1.1 && objectPosOfCam.y > -0.1 && objectPosOfCam.y < 1.1)
				{
					onCamera = true;
					return true;
				}
				if(gc.fourPlayerMode)
				{
					objectPosOfCam = gc.playerAgent3.agentCamera.originalCamera.WorldToViewportPoint(curPosition);
					if(objectPosOfCam.x > -0.1 && objectPosOfCam.x < 1.1 && objectPosOfCam.y > -0.1 && objectPosOfCam.y < 1.1)
					{
						onCamera = true;
						return true;
					}
					if(!gc.sessionDataBig.threePlayer)
					{
						objectPosOfCam = gc.playerAgent4.agentCamera.originalCamera.WorldToViewportPoint(curPosition);
						if(objectPosOfCam.x > -0.1 && objectPosOfCam.x < 1.1 && objectPosOfCam.y > -0.1 && objectPosOfCam.y < 1.1)
						{
							onCamera = true;
							return true;
						}
					}
				}
			}
		}
		onCamera = false;
		return false;
	}

	public void ChangePathing()
	{
		List<Agent> brainAgentList = gc.activeBrainAgentList;
		for(int i = 0; i < gc.activeBrainAgentList.Count; i++)
		{
			Agent agent = brainAgentList[i];
			// Asks each active brain agent whose pathing value is 1 to recompute its path.
			if(agent.pathing == 1)
			{
				agent.pathfindingAI.rePath = true;
			}
		}
	}

	public void Say(string myMessage)
	{
		if(!destroying && !destroyed)
		{
			// Ignored while destroying or destroyed; the text comes from the Dialogue name table
			// and the server repeats it to clients.
			gc.spawnerMain.SpawnTalkText(this, gc.nameDB.GetName(myMessage, "Dialogue"), false);
			if(gc.multiplayerMode && gc.serverPlayer)
			{
				objectMultObject.CallRpcSayDialogueObject(myMessage, false);
			}
		}
	}

	/// <summary>
	/// Subclasses can override to show something other than objectRealRealName.
	/// </summary>
	public virtual void SetObjectNameDisplay(Agent myAgent)
	{
		myAgent.worldSpaceGUI.objectNameDisplayText.text = objectRealRealName;
	}

	public virtual void SimulateRb(bool isSimulated, bool changeStatus)
	{
	}

	/// <summary>
	/// Calls the virtual overload with changeStatus false.
	/// </summary>
	public void SimulateRb(bool sim)
	{
		SimulateRb(sim, false);
	}

	public void HackExplode(Agent causerAgent)
	{
		if(gc.serverPlayer)
		{
			// On the server, doors delegate to their detonator explosion.
			if(objectName == "Door")
			{
				Door myDoor = (Door)this;
				myDoor.DoorDetonatorExplode();
			}
			else if(!spawnedExplosion)
			{
				// spawnedExplosion guards against a second explosion; the sprite is reactivated so
				// the object can be seen exploding.
				spawnedExplosion = true;
				if(!objectSprite.go.activeSelf)
				{
					objectSprite.go.SetActive(true);
				}
				hackExploding = true;
				bool mustSpawnExplosionOnClients = false;
				// A remote player's hack asks for the explosion on clients as well.
				if(causerAgent != null && causerAgent.isPlayer > 0 && !causerAgent.localPlayer)
				{
					mustSpawnExplosionOnClients = true;
				}
				Explosion explosion = gc.spawnerMain.SpawnExplosion(causerAgent, tr.position, "Hack", false, -1, false, mustSpawnExplosionOnClients);
				explosion.realSource = this;
			}
		}
		else
		{
			// Clients forward the action, and the server runs this method again.
			causerAgent.objectMult.ObjectAction(objectNetID, "HackExplode");
		}
	}

	public override void PressedButton(string buttonText)
	{
		PressedButton(buttonText, 0);
	}
	/// <summary>
	/// Base buttons run first; the HackExplode button passes interactingAgent.
	/// </summary>
	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch(buttonText)
		{
			case "HackExplode":
				HackExplode(interactingAgent);
				break;
		}
	}
	public void HackObject(Agent agent)
	{
		// A Hacker with the super special ability, or anyone with HackImmediate, sees the hack
		// buttons at once; others run a 2-second Hacking operation with interactingAgent.
		if((agent.agentName == "Hacker" && agent.oma.superSpecialAbility) || agent.statusEffects.hasTrait("HackImmediate"))
		{
			ShowObjectButtons();
		}
		else
		{
			StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
		}
	}

	public void SetLightBrightness()
	{
	}

	/// <summary>
	/// Called each frame only for objects Start put in objectRealListUpdate through hasUpdate.
	/// </summary>
	public virtual void ObjectUpdate()
	{
	}

	public virtual void ObjectLateUpdate()
	{
	}
}
