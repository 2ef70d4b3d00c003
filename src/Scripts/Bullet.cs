/*
 * A projectile fired by an agent or an emitting object. It caches its child colliders and sprite
 * IDs once, resets its per-shot state each time it is enabled or reused, and then SetupBullet
 * picks damage, speed, sprite and, for stream types, a particle stopping point found by raycast.
 * FixedUpdate moves it through travelForward. LateUpdateBullet culls it when it is far from its
 * shooter and the cameras, keeps its sprite depth, times out stream bullets and drives the
 * GhostBlaster beam. It shares the bulletDic and bulletList registries, bulletCount and the
 * pooling and network flags held on gc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Behaviour depends on bulletType, inherited from PlayfieldObject. Most members switch on it, so a
/// new type needs a case in SetupBullet, travelForward and, where relevant, BulletHitEffect and
/// DestroyMe.
/// </summary>
public class Bullet : PlayfieldObject
{
	public Agent agent;

	public ObjectReal objectReal;

	public Collider2D cameFromCollider;

	public int bulletID;

	public int bulletNetID;

	public int belongsToUID;

	public int damage;

	public int damageMod;

	public int speed;

	public float timeSinceLaunch;

	public float timeToDamage;

	public float timeToSendAimPoint;

	public string cameFromWeapon;

	public InvItem gun;

	public float myParticleScale;

	public bool doingFakeHit;

	public bool fakeDestroyed;

	public bool playedBulletHitEffect;

	public bool mustExplode;

	public bool explosionFromNonLocalPlayer;

	public bool silenced;

	public bool destroying;

	public bool needsOnTriggerStay;

	public int moreAccuracy;

	public bool didSetParticleStoppingPoint;

	public bool streamBullet;

	public bool alteredSpeed;

	private bool exploding;

	private string substance;

	public GameObject particles;

	public bool fireParticlesStopped;

	public string statusEffect;

	public Transform dirHelper;
	public Movement movement;
	public TileInfo tileInfo;
	public BulletHitbox bulletHitboxScript;
	public BulletCollider bulletCollider;
	public BoxCollider2D bulletHitbox;
	public CircleCollider2D bulletHitboxColliderReal;
	public CircleCollider2D bulletColliderReal;

	public tk2dSprite bulletSprite;

	private MeshRenderer meshRenderer;

	private Transform bulletSpriteTr;

	/// <summary>
	/// Shared buffer for both stopping-point raycasts. At most 20 hits are reported, so further
	/// colliders along the ray are ignored.
	/// </summary>
	private RaycastHit2D[] hitsAlloc;

	private int normalBulletSpriteID;

	private int clearBulletSpriteID;

	private int tranquilizerSpriteID;

	private int rocketSpriteID;

	private int taserBulletID;

	private int shrinkerID;

	private int freezeRayID;

	private int zombieSpitID;

	/// <summary>
	/// Set by RealAwake so its setup runs once, whether Unity's Awake or an early explicit call
	/// comes first.
	/// </summary>
	private bool awoken;

	/// <summary>
	/// True for the single frame TempAwake forces the object active during loading. DoEnable and
	/// OnDisable return early while it is set.
	/// </summary>
	private bool doTempAwake;

	public LayerMask myLayerMask;

	/// <summary>
	/// Distance bound left by the last stopping-point search: the ray length of 13.44 when nothing
	/// qualified, otherwise the hit distance of the chosen collider.
	/// </summary>
	public float stoppingPointDistance;

	/// <summary>
	/// The object the last stopping-point search settled on. It is null for walls and when
	/// ownership rules cleared it; the GhostBlaster beam damages it through RayHit.
	/// </summary>
	public PlayfieldObject stoppingPointObject;

	private Coroutine floorCheckCoroutine;

	public bool bulletFireStopped;

	/// <summary>
	/// Vector3.zero means not yet computed. A search that finds nothing stores minus one on both
	/// axes instead, so that case stays distinguishable.
	/// </summary>
	public Vector3 particleStoppingPoint;

	/// <summary>
	/// Defers to RealAwake unless it already ran, so calling it before Unity does is harmless.
	/// </summary>
	protected override void Awake()
	{
		if (!awoken)
		{
			RealAwake();
		}
	}

	/// <summary>
	/// One-time setup. It finds the child objects by fixed names and indices, so the prefab must
	/// keep DirHelper, BulletCollider and the sprite as the first child of the first child.
	/// </summary>
	public void RealAwake()
	{
		if (awoken)
		{
			return;
		}
		base.Awake();
		awoken = true;
		movement = GetComponent<Movement>();
		hitsAlloc = new RaycastHit2D[20];
		dirHelper = tr.Find("DirHelper").transform;
		objectName = "Bullet";
		playfieldObjectType = "Bullet";
		playfieldObjectBullet = this;
		isBullet = true;
		tileInfo = gc.scriptObject.GetComponent<TileInfo>();
		bulletSprite = base.transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
		bulletSpriteTr = bulletSprite.transform;
		meshRenderer = bulletSprite.GetComponent<MeshRenderer>();
		bulletHitboxScript = base.transform.GetChild(0).GetComponent<BulletHitbox>();
		bulletCollider = tr.Find("BulletCollider").GetComponent<BulletCollider>();
		bulletHitboxColliderReal = bulletHitboxScript.GetComponent<CircleCollider2D>();
		if (bulletCollider != null)
		{
			bulletColliderReal = bulletCollider.GetComponent<CircleCollider2D>();
		}
		// Example: when gc.scaledDown is set, a bullet drawn 1 unit wide shows at 0.66 units.
		if (gc.scaledDown)
		{
			base.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		// Under pooling both colliders start disabled; FakeSetActive turns them on when the bullet
		// is taken from the pool.
		if (gc.activePooling)
		{
			if (bulletHitboxColliderReal != null)
			{
				bulletHitboxColliderReal.enabled = false;
			}
			if (bulletCollider != null)
			{
				bulletColliderReal.enabled = false;
			}
		}
		// After loading, when lighting is not "Full", bullets whose name contains "Fire" lose
		// their LightTemp2 child. The lookup below still caches its LightTemp component, now
		// inactive.
		if ((gc.lightingType != "Full") && (gc.loadComplete == true))
		{
			if (base.name.Contains("Fire") == true)
			{
				tr.Find("LightTemp2").gameObject.SetActive(false);
			}
		}
		if (tr.Find("LightTemp2"))
		{
			lightTemp = tr.Find("LightTemp2").GetComponent<LightTemp>();
		}
		// TempAwake does work only while loading, so bullets created at runtime skip it.
		TempAwake();
		// Sprite IDs are looked up by name once here, so SetupBullet can swap sprites by ID on
		// every shot.
		normalBulletSpriteID = bulletSprite.GetSpriteIdByName("Bullet");
		clearBulletSpriteID = bulletSprite.GetSpriteIdByName("Clear");
		tranquilizerSpriteID = bulletSprite.GetSpriteIdByName("TranquilizerDart");
		rocketSpriteID = bulletSprite.GetSpriteIdByName("Rocket");
		taserBulletID = bulletSprite.GetSpriteIdByName("TaserBullet");
		shrinkerID = bulletSprite.GetSpriteIdByName("ShrinkerBullet");
		freezeRayID = bulletSprite.GetSpriteIdByName("FreezeRayBullet");
		zombieSpitID = bulletSprite.GetSpriteIdByName("ZombieSpitBullet");
	}

	/// <summary>
	/// While the level is still loading it forces the object active for one frame and lets
	/// TempAwake2 switch it off again. doTempAwake marks that window.
	/// </summary>
	public void TempAwake()
	{
		if (gc.loadComplete == false)
		{
			doTempAwake = true;
			go.SetActive(true);
			StartCoroutine(TempAwake2());
		}
	}

	/// <summary>
	/// Waits one frame, then deactivates the object and clears doTempAwake, so later enables run
	/// DoEnable normally.
	/// </summary>
	private IEnumerator TempAwake2()
	{
		yield return null;
		go.SetActive(false);
		doTempAwake = false;
	}

	/// <summary>
	/// Resets every per-shot field so a reused bullet carries nothing from its last flight.
	/// timeToDamage and timeToSendAimPoint start at 100, so the GhostBlaster damages and sends its
	/// aim at once. It must run before SetupBullet, which relies on the cleared damage, speed and
	/// stopping-point flag.
	/// </summary>
	public void DoEnable()
	{
		if (doTempAwake == true)
		{
			return;
		}
		// Without pooling, enabling is also registration: the next bulletCount value becomes the
		// ID, and the bullet joins both registries. Missing colliders are swallowed by the empty
		// catch.
		if (!gc.activePooling)
		{
            try
            {
                bulletHitboxColliderReal.enabled = true;
                bulletColliderReal.enabled = true;
            } catch
            {

            }
			bulletID = gc.bulletCount++;
			gc.bulletDic.Add(bulletID, this);
			gc.bulletList.Add(this);
		}
		// The hitbox's object list is cleared so objects touched on a previous flight are not
		// treated as already hit.
		bulletHitboxScript.objectList.Clear();
		agent = null;
		objectReal = null;
		cameFromCollider = null;
		// A net ID of -1 and an owner UID of 0 mean no network identity has been assigned yet.
		bulletNetID = -1;
		belongsToUID = 0;
		damage = 0;
		damageMod = 0;
		speed = 0;
		bulletType = bulletStatus.None;
		exploding = false;
		timeSinceLaunch = 0f;
		bulletFireStopped = false;
		cameFromWeapon = string.Empty;
		gun = null;
		timeToDamage = 100f;
		timeToSendAimPoint = 100f;
		fireParticlesStopped = false;
		statusEffect = string.Empty;
		particleStoppingPoint = Vector3.zero;
		myParticleScale = 1f;
		doingFakeHit = false;
		fakeDestroyed = false;
		playedBulletHitEffect = false;
		mustExplode = false;
		explosionFromNonLocalPlayer = false;
		rogueVisionSeen = false;
		rogueVisionInvisible = false;
		silenced = false;
		destroying = false;
		needsOnTriggerStay = false;
		didSetParticleStoppingPoint = false;
		moreAccuracy = 0;
		alteredSpeed = false;
	}

	/// <summary>
	/// Its only body is the doTempAwake early return, so disabling leaves the bullet's state
	/// untouched; FakeSetInactive calls it for symmetry with DoEnable.
	/// </summary>
	private void OnDisable()
	{
		if (doTempAwake == true)
		{
			return;
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Pooling counterpart to enabling: it turns the colliders on, assigns the next bulletCount
	/// value as ID, registers the bullet, then resets its state through DoEnable.
	/// </summary>
	public override void FakeSetActive()
	{
		base.FakeSetActive();
        try
        {
            bulletHitboxColliderReal.enabled = true;
            bulletColliderReal.enabled = true;
        } catch
        {

        }
		// Example: with bulletCount at 41, this bullet gets ID 41 and the counter moves to 42.
		bulletID = gc.bulletCount++;
		gc.bulletDic.Add(bulletID, this);
		gc.bulletList.Add(this);
		DoEnable();
	}

	/// <summary>
	/// Pooling counterpart to disabling; it runs the base deactivation and then OnDisable.
	/// </summary>
	public override void FakeSetInactive()
	{
		base.FakeSetInactive();
		OnDisable();
	}

	/// <summary>
	/// Casts a 13.44-unit ray from the shooting agent along its aim and returns the centre of the
	/// nearest blocking collider, or Vector2.zero when none qualifies. It also sets
	/// stoppingPointObject and stoppingPointDistance. It reads agent without a null check, so it
	/// needs an agent and is used by the GhostBlaster beam.
	/// </summary>
	public Vector2 FindStoppingPoint()
	{
		Vector2 vector = Vector2.zero;
		// The aim source matches the beam's rotation in LateUpdateBullet. For remote or
		// out-of-control agents it is the opponent, the synced hold-attack aim point, or the melee
		// target. For a keyboard local player it is the mouse, then the auto-target, and otherwise
		// the gamepad angle, read through DirHelper.
		if ((agent.localPlayer == false || agent.outOfControl == true) && agent.objectAgent == false)
		{
			if (agent.outOfControl == true && agent.isPlayer != 0)
			{
				vector = agent.opponent.tr.position - agent.tr.position;
			}
			else if (agent.isPlayer != 0)
			{
				vector = agent.gun.holdAttackAimPoint - agent.tr.position;
			}
			else if (gc.serverPlayer == true)
			{
				vector = agent.opponent.tr.position - agent.tr.position;
			}
			else
			{
				vector = agent.melee.attackObject.tr.position - agent.tr.position;
			}
		}
		else if (agent.controllerType == "Keyboard")
		{
			vector = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) - agent.tr.position;
		}
		else if (agent.target.AttackTowardTarget())
		{
			vector = agent.target.tr.position - agent.tr.position;
		}
		else
		{
			tr.rotation = Quaternion.Euler(0.0f, 0.0f, agent.gun.FindWeaponAngleGamepad() - 90f);
			dirHelper.localPosition = new Vector3(0.0f, 0.32f, 0.0f);
			vector = (Vector2)dirHelper.position - (Vector2)agent.tr.position;
		}
		// Searches up to 13.44 units and at most 20 hits on myLayerMask. The order of the hits
		// does not matter, because the loop keeps the nearest one itself.
		int num = Physics2D.RaycastNonAlloc(agent.tr.position, vector.normalized, hitsAlloc, 13.44f, myLayerMask);
		float num2 = 13.44f;
		Vector2 result = Vector2.zero;
		stoppingPointObject = null;
		Window window = null;
		// A hit becomes the new best when its collider's centre is closer to the agent than the
		// current bound; the ray's hit distance then becomes the bound. Walls set the point but
		// leave no object to damage.
		for (int i = 0; i < num; i++)
		{
			RaycastHit2D raycastHit2D = hitsAlloc[i];
			bool flag = true;
			// flag is reset for every hit. When an ownership rule makes it false, the currently
			// chosen object is cleared after that hit while the point and distance stay, so the
			// beam still stops there without dealing damage from this side.
			if (gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0)
			{
				flag = false;
			}
			if (raycastHit2D.collider.CompareTag("Wall"))
			{
				if (Vector2.Distance(agent.tr.position, (Vector2)raycastHit2D.collider.transform.position) < num2)
				{
					num2 = raycastHit2D.distance;
					result = raycastHit2D.collider.transform.position;
					stoppingPointObject = null;
				}
			}
			else if (raycastHit2D.collider.CompareTag("ObjectRealSprite"))
			{
				// flag2 decides whether this object blocks the ray; objects that bullets pass
				// through are skipped.
				bool flag2 = true;
				ObjectReal objectReal = null;
				if (raycastHit2D.collider.name.Contains("ExtraSprite"))
				{
					objectReal = raycastHit2D.collider.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					objectReal = raycastHit2D.collider.transform.parent.GetComponent<ObjectReal>();
				}
				// On a client, a remote agent's beam never keeps an object target; that side of
				// the network handles it.
				if (!gc.serverPlayer && !agent.localPlayer)
				{
					flag = false;
				}
				// Pass-through objects block only if they are a Window: always for the
				// GhostBlaster, otherwise only a window not yet hit. That window is remembered so
				// it can be hit once after the loop.
				if (objectReal.bulletsCanPass)
				{
					flag2 = false;
					if (objectReal.objectName == "Window")
					{
						if (bulletType == bulletStatus.GhostBlaster)
						{
							flag2 = true;
						}
						else
						{
							Window window2 = (Window)objectReal;
							if (window2.hitWindowOnce == false)
							{
								window = window2;
								flag2 = true;
							}
						}
					}
				}
				// ExtraSprite colliders sit two levels below their ObjectReal, ordinary ones one
				// level below, which matches the two lookups above.
				if (flag2 && Vector2.Distance(agent.tr.position, (Vector2)raycastHit2D.collider.transform.position) < num2)
				{
					num2 = raycastHit2D.distance;
					result = raycastHit2D.collider.transform.position;
					stoppingPointObject = objectReal;
				}
			}
			else if (raycastHit2D.collider.CompareTag("AgentSprite") && raycastHit2D.collider.gameObject != agent.agentSpriteTransform.gameObject)
			{
				// Agent hits resolve from the collider box through its ObjectSprite to the Agent.
				// This local agent shadows the field, so the shooter is this.agent throughout this
				// block.
				GameObject go = raycastHit2D.collider.GetComponent<AgentColliderBox>().objectSprite.go;
				Agent agent = go.GetComponent<ObjectSprite>().agent;
				// In multiplayer these rules clear the target when it belongs to the other side of
				// the network, for example a remote player hit by the host's beam. Only the
				// shooter itself is exempt, so the beam still stops at such agents without
				// damaging them here.
				if (gc.multiplayerMode)
				{
					if (gc.serverPlayer && this.agent.localPlayer && agent.isPlayer > 0 && !agent.localPlayer && agent != this.agent)
					{
						flag = false;
					}
					if (gc.serverPlayer && this.agent.isPlayer == 0 && agent.isPlayer > 0 && !agent.localPlayer && agent != this.agent)
					{
						flag = false;
					}
					if (!gc.serverPlayer && this.agent.isPlayer == 0 && !agent.localPlayer && agent != this.agent)
					{
						flag = false;
					}
					if (!gc.serverPlayer && this.agent.isPlayer > 0 && !this.agent.localPlayer && !agent.localPlayer && agent != this.agent)
					{
						flag = false;
					}
					if (!gc.serverPlayer && this.agent.localPlayer && agent.isPlayer > 0 && !agent.localPlayer && agent != this.agent)
					{
						flag = false;
					}
					if (!gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer && agent.isPlayer != 0 && !agent.localPlayer && agent != this.agent)
					{
						flag = false;
					}
				}
				// An agent blocks if bullets cannot pass it, or if it is a ghost. It must also not
				// be the shooter and must pass DontHitAlignedCheck against the shooter.
				if ((!agent.bulletsCanPass || agent.ghost) && agent != this.agent && agent.DontHitAlignedCheck(this.agent) && Vector2.Distance(this.agent.tr.position, go.transform.position) < num2)
				{
					num2 = raycastHit2D.distance;
					result = go.transform.position;
					stoppingPointObject = go.GetComponent<ObjectSprite>().playFieldObject;
				}
			}
			// Clears whichever object is currently chosen, including one picked on an earlier hit.
			if (!flag)
			{
				stoppingPointObject = null;
			}
		}
		// A pass-through window that ended up as the target is marked hit and handed to RayHit, so
		// later searches let the ray through it.
		if (window == stoppingPointObject && window != null)
		{
			window.hitWindowOnce = true;
			RayHit(window);
		}
		stoppingPointDistance = num2;
		return result;
	}

	/// <summary>
	/// Finds where a stream of particles should stop. It works like FindStoppingPoint but also
	/// serves emitting objects with no agent, ignores agents and applies stream-specific pass
	/// rules. It returns minus one on both axes when nothing is found.
	/// </summary>
	public Vector2 FindParticleStoppingPoint()
	{
		Vector2 vector = Vector2.zero;
		// With no agent, the direction comes from the emitting object's compass facing. If there
		// is no object either, the direction stays zero and no raycast is made.
		if (agent == null)
		{
			if (objectReal != null)
			{
				// Facings map counter-clockwise about z in 45-degree steps: N is 0, W is 90, S is
				// 180, E is 270. Only the eight listed strings rotate; any other value leaves the
				// current rotation.
				switch (objectReal.direction)
				{
				case "N":
					tr.rotation = Quaternion.Euler(0f, 0f, 0f);
					break;
				case "NW":
					tr.rotation = Quaternion.Euler(0f, 0f, 45f);
					break;
				case "W":
					tr.rotation = Quaternion.Euler(0f, 0f, 90f);
					break;
				case "SW":
					tr.rotation = Quaternion.Euler(0f, 0f, 135f);
					break;
				case "S":
					tr.rotation = Quaternion.Euler(0f, 0f, 180f);
					break;
				case "SE":
					tr.rotation = Quaternion.Euler(0f, 0f, 225f);
					break;
				case "E":
					tr.rotation = Quaternion.Euler(0f, 0f, 270f);
					break;
				case "NE":
					tr.rotation = Quaternion.Euler(0f, 0f, 315f);
					break;
				}
				// DirHelper sits 0.32 units ahead along the rotated up axis, so its offset from
				// the bullet is the facing direction. The rotation is then reset to zero.
				dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
				vector = (Vector2)dirHelper.position - (Vector2)tr.position;
				tr.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
		else if ((agent.localPlayer == false || agent.outOfControl == true) && agent.objectAgent == false)
		{
			if (agent.outOfControl == true && agent.isPlayer != 0)
			{
				vector = agent.opponent.tr.position - agent.tr.position;
			}
			else if (agent.isPlayer != 0)
			{
				vector = agent.gun.holdAttackAimPoint - agent.tr.position;
			}
			else if (gc.serverPlayer == true)
			{
				vector = agent.opponent.tr.position - agent.tr.position;
			}
			else
			{
				vector = agent.gun.holdAttackAimPoint - agent.tr.position;
			}
		}
		else if (agent.controllerType == "Keyboard")
		{
			vector = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) - agent.tr.position;
		}
		else
		{
			// The auto-target and gamepad-angle branch applies only to a local, in-control player.
			// An agent without an objectAgent flag that fails this test keeps a zero direction.
			if ((agent.isPlayer > 0 && agent.outOfControl == false && agent.localPlayer == true))
			{
				if (agent.target.AttackTowardTarget())
				{
					vector = agent.target.tr.position - agent.tr.position;
				}
				else
				{
					tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
					dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
					vector = (Vector2)dirHelper.position - (Vector2)agent.tr.position;
				}
			}
			// Object-driven agents take their direction from the assigned object's facing, using
			// the same angle table.
			if (agent.objectAgent)
			{
				switch (agent.assignedObjectReal.direction)
				{
				case "N":
					tr.rotation = Quaternion.Euler(0f, 0f, 0f);
					break;
				case "NW":
					tr.rotation = Quaternion.Euler(0f, 0f, 45f);
					break;
				case "W":
					tr.rotation = Quaternion.Euler(0f, 0f, 90f);
					break;
				case "SW":
					tr.rotation = Quaternion.Euler(0f, 0f, 135f);
					break;
				case "S":
					tr.rotation = Quaternion.Euler(0f, 0f, 180f);
					break;
				case "SE":
					tr.rotation = Quaternion.Euler(0f, 0f, 225f);
					break;
				case "E":
					tr.rotation = Quaternion.Euler(0f, 0f, 270f);
					break;
				case "NE":
					tr.rotation = Quaternion.Euler(0f, 0f, 315f);
					break;
				}
				dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
				vector = (Vector2)dirHelper.position - (Vector2)tr.position;
				tr.rotation = Quaternion.Euler(0f, 0f, 0f);
			}
		}
		// The ray starts at the agent if there is one, else at the emitting object. With neither,
		// num stays 0 and the loop is skipped.
		int num = 0;
		Vector2 vector2 = Vector2.zero;
		if (agent != null)
		{
			vector2 = agent.tr.position;
			num = Physics2D.RaycastNonAlloc(vector2, vector.normalized, hitsAlloc, 13.44f, myLayerMask);
		}
		else if (objectReal != null)
		{
			vector2 = objectReal.tr.position;
			num = Physics2D.RaycastNonAlloc(vector2, vector.normalized, hitsAlloc, 13.44f, myLayerMask);
		}
		float num2 = 13.44f;
		Vector2 result = Vector2.zero;
		stoppingPointObject = null;
		Window window = null;
		// Walls always compete for the nearest hit. Hits that are not walls or object sprites,
		// such as agents, are skipped.
		for (int i = 0; i < num; i++)
		{
			RaycastHit2D raycastHit2D = hitsAlloc[i];
			if (raycastHit2D.collider.CompareTag("Wall"))
			{
				if (Vector2.Distance(vector2, (Vector2)raycastHit2D.collider.transform.position) < num2)
				{
					num2 = raycastHit2D.distance;
					result = raycastHit2D.collider.transform.position;
					stoppingPointObject = null;
				}
				continue;
			}
			if (!raycastHit2D.collider.CompareTag("ObjectRealSprite"))
			{
				continue;
			}
			bool flag = true;
			ObjectReal objectReal = null;
			if (raycastHit2D.collider.name.Contains("ExtraSprite"))
			{
				objectReal = raycastHit2D.collider.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}
			else
			{
				objectReal = raycastHit2D.collider.transform.parent.GetComponent<ObjectReal>();
			}
			// The object emitting the stream never blocks its own particles.
			if (this.objectReal == objectReal)
			{
				flag = false;
			}
			// Extinguisher and water streams pass through every object, except pass-through
			// windows, which the next block makes them stop at.
			if (bulletType == bulletStatus.FireExtinguisher || bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2)
			{
				flag = false;
			}
			// Leaf blower, extinguisher, research gun and water streams always stop at a Window.
			// Other types stop at a window only until it has been hit once.
			if (objectReal.bulletsCanPass)
			{
				flag = false;
				if (objectReal.objectName == "Window")
				{
					if (bulletType == bulletStatus.LeafBlower || bulletType == bulletStatus.FireExtinguisher || bulletType == bulletStatus.ResearchGun || bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2)
					{
						flag = true;
					}
					else
					{
						Window window2 = (Window)objectReal;
						if (window2.hitWindowOnce == false)
						{
							window = window2;
							flag = true;
						}
					}
				}
			}
			if (flag && Vector2.Distance(vector2, (Vector2)raycastHit2D.collider.transform.position) < num2)
			{
				num2 = raycastHit2D.distance;
				result = raycastHit2D.collider.transform.position;
				stoppingPointObject = objectReal;
			}
		}
		// As in FindStoppingPoint, an unbroken window that became the target is marked and passed
		// to RayHit.
		if (window == stoppingPointObject && window != null)
		{
			window.hitWindowOnce = true;
			RayHit(window);
		}
		stoppingPointDistance = num2;
		// Example: a search with no qualifying hit returns minus one on both axes. The caller
		// stores that non-zero value, so an object's point no longer reads as unset and the search
		// is not repeated.
		if (result == Vector2.zero)
		{
			result = -Vector2.one;
		}
		return result;
	}

	/// <summary>
	/// Sets damage, speed and sprite by bulletType. Types missing from the switch keep the zero
	/// damage and speed that DoEnable left.
	/// </summary>
	public void SetupBullet()
	{
		switch (bulletType)
		{
		case bulletStatus.Normal:
			meshRenderer.enabled = true;
			damage = 5;
			speed = 17;
			break;
		case bulletStatus.Shotgun:
			meshRenderer.enabled = true;
			damage = 5;
			speed = 17;
			break;
		// Fire from an emitting object deals 2, fire from an agent deals 4.
		case bulletStatus.Fire:
			if (objectReal != null)
			{
				damage = 2;
			}
			else
			{
				damage = 4;
			}
			speed = 10;
			// The stopping point is computed once per emitting object and then reused from it. On
			// the server it is computed and, in multiplayer, copied to the FireSpewer for sharing.
			// A client uses the shared value when it is non-zero and otherwise computes its own.
			// Errors are only logged.
			if (objectReal != null)
			{
				if (objectReal.particleStoppingPoint != Vector3.zero)
				{
					particleStoppingPoint = objectReal.particleStoppingPoint;
				}
				else if (!didSetParticleStoppingPoint)
				{
					if (gc.serverPlayer)
					{
						objectReal.particleStoppingPoint = FindParticleStoppingPoint();
						objectReal.GetComponent<FireSpewer>().StartSetupDanger();
						try
						{
							if (gc.multiplayerMode && objectReal.objectName == "FireSpewer")
							{
								objectReal.GetComponent<FireSpewer>().particleStoppingPointFireSpewer = objectReal.particleStoppingPoint;
							}
						}
						catch
						{
							Debug.LogError("FireSpewer ParticleStoppingPoint Error");
						}
						particleStoppingPoint = objectReal.particleStoppingPoint;
						didSetParticleStoppingPoint = true;
					}
					else if (objectReal.objectName == "FireSpewer")
					{
						// Client path: a zero shared value means the server's point has not
						// arrived, so the client computes one locally.
						try
						{
							if (objectReal.GetComponent<FireSpewer>().particleStoppingPointFireSpewer != Vector3.zero)
							{
								objectReal.particleStoppingPoint = objectReal.GetComponent<FireSpewer>().particleStoppingPointFireSpewer;
								particleStoppingPoint = objectReal.particleStoppingPoint;
							}
							else
							{
								particleStoppingPoint = FindParticleStoppingPoint();
								objectReal.GetComponent<FireSpewer>().StartSetupDanger();
							}
							didSetParticleStoppingPoint = true;
						}
						catch
						{
							Debug.LogError("FireSpewer ParticleStoppingPoint Error");
						}
					}
				}
			}
			else
			{
				particleStoppingPoint = FindParticleStoppingPoint();
			}
			break;
		case bulletStatus.Fireball:
			bulletSprite.SetSprite(clearBulletSpriteID);
			damage = 10;
			speed = 10;
			break;
		case bulletStatus.FireExtinguisher:
			damage = 0;
			speed = 10;
			particleStoppingPoint = FindParticleStoppingPoint();
			break;
		// The GhostBlaster is a beam: it has no travel speed and a clear sprite, and
		// LateUpdateBullet places and stretches it every frame.
		case bulletStatus.GhostBlaster:
			bulletSprite.SetSprite(clearBulletSpriteID);
			damage = 3;
			speed = 0;
			break;
		case bulletStatus.Rocket:
			bulletSprite.SetSprite(rocketSpriteID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 10;
			break;
		case bulletStatus.Tranquilizer:
			bulletSprite.SetSprite(tranquilizerSpriteID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			break;
		case bulletStatus.Taser:
			bulletSprite.SetSprite(taserBulletID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			break;
		case bulletStatus.Dart:
			bulletSprite.SetSprite(tranquilizerSpriteID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			break;
		case bulletStatus.Shrink:
			bulletSprite.SetSprite(shrinkerID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 10;
			break;
		case bulletStatus.FreezeRay:
			bulletSprite.SetSprite(freezeRayID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 10;
			break;
		// Water mirrors the fire logic, with FireHydrant as the shared holder. On the server
		// StartSetupDanger runs after the point is stored, not before.
		case bulletStatus.Water:
			damage = 3;
			speed = 10;
			if (objectReal != null)
			{
				if (objectReal.particleStoppingPoint != Vector3.zero)
				{
					particleStoppingPoint = objectReal.particleStoppingPoint;
				}
				else if (!didSetParticleStoppingPoint)
				{
					if (gc.serverPlayer)
					{
						objectReal.particleStoppingPoint = FindParticleStoppingPoint();
						try
						{
							if (gc.multiplayerMode && objectReal.objectName == "FireHydrant")
							{
								objectReal.GetComponent<FireHydrant>().particleStoppingPointFireHydrant = objectReal.particleStoppingPoint;
							}
						}
						catch
						{
							Debug.LogError("FireHydrant ParticleStoppingPoint Error");
						}
						particleStoppingPoint = objectReal.particleStoppingPoint;
						objectReal.GetComponent<FireHydrant>().StartSetupDanger();
						didSetParticleStoppingPoint = true;
					}
					else if (objectReal.objectName == "FireHydrant")
					{
						try
						{
							if (objectReal.GetComponent<FireHydrant>().particleStoppingPointFireHydrant != Vector3.zero)
							{
								objectReal.particleStoppingPoint = objectReal.GetComponent<FireHydrant>().particleStoppingPointFireHydrant;
								particleStoppingPoint = objectReal.particleStoppingPoint;
							}
							else
							{
								particleStoppingPoint = FindParticleStoppingPoint();
								objectReal.GetComponent<FireHydrant>().StartSetupDanger();
							}
							didSetParticleStoppingPoint = true;
						}
						catch
						{
							Debug.LogError("FireHydrant ParticleStoppingPoint Error");
						}
					}
				}
			}
			else
			{
				particleStoppingPoint = FindParticleStoppingPoint();
			}
			break;
		case bulletStatus.Water2:
			damage = 3;
			speed = 10;
			particleStoppingPoint = FindParticleStoppingPoint();
			break;
		case bulletStatus.WaterPistol:
			bulletSprite.SetSprite(tranquilizerSpriteID);
			meshRenderer.enabled = true;
			damage = 0;
			speed = 17;
			break;
		case bulletStatus.LeafBlower:
			damage = 0;
			speed = 17;
			break;
		case bulletStatus.ResearchGun:
			damage = 0;
			speed = 17;
			break;
		case bulletStatus.ZombieSpit:
			bulletSprite.SetSprite(zombieSpitID);
			meshRenderer.enabled = true;
			damage = 10;
			speed = 17;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Called from FixedUpdate. Each listed type moves forward at its speed; GhostBlaster and
	/// unlisted types do not move here.
	/// </summary>
	private void travelForward()
	{
		switch (bulletType)
		{
		case bulletStatus.Normal:
			movement.MoveForwardAtSpeed(speed);
			break;
		case bulletStatus.Shotgun:
			movement.MoveForwardAtSpeed(speed);
			break;
		// Stream types stop within 1.28 units of particleStoppingPoint. The particles are stopped,
		// reparented to the shared effects nest at myParticleScale so they finish on their own,
		// and the bullet is destroyed 0.125 s later. fireParticlesStopped keeps this from
		// repeating.
		case bulletStatus.Fire:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				// Example: with the stopping point 5 units ahead, the block waits until under 1.28
				// units remain. A point of minus one on both axes that lies off the path is never
				// reached, and the stream ends on its LateUpdateBullet timer.
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			break;
		case bulletStatus.Fireball:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			break;
		case bulletStatus.FireExtinguisher:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			break;
		case bulletStatus.Rocket:
			movement.MoveForwardAtSpeed(speed);
			break;
		case bulletStatus.Tranquilizer:
			movement.MoveForwardAtSpeed(speed);
			break;
		case bulletStatus.Taser:
			movement.MoveForwardAtSpeed(speed);
			break;
		case bulletStatus.Dart:
			movement.MoveForwardAtSpeed(speed);
			break;
		case bulletStatus.Shrink:
			movement.MoveForwardAtSpeed(speed);
			break;
		case bulletStatus.FreezeRay:
			movement.MoveForwardAtSpeed(speed);
			break;
		case bulletStatus.Water:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			break;
		case bulletStatus.Water2:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			break;
		case bulletStatus.WaterPistol:
			movement.MoveForwardAtSpeed(speed);
			break;
		case bulletStatus.LeafBlower:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			break;
		case bulletStatus.ResearchGun:
			movement.MoveForwardAtSpeed(speed);
			if (!fireParticlesStopped)
			{
				dirHelper.localPosition = new Vector3(0f, 0.64f, 0f);
				if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
				{
					particles.GetComponent<ParticleSystem>().Stop();
					particles.transform.SetParent(gc.particleEffectsNest.transform);
					particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
					fireParticlesStopped = true;
					StartCoroutine(StopBulletInTime(0.125f));
				}
			}
			break;
		case bulletStatus.ZombieSpit:
			movement.MoveForwardAtSpeed(speed);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Delayed DestroyMe used once a stream reaches its stopping point.
	/// </summary>
	private IEnumerator StopBulletInTime(float stopInTime)
	{
		yield return new WaitForSeconds(stopInTime);
		DestroyMe();
	}

	/// <summary>
	/// Spawns the hit particle and sound for a surface hit. Nothing plays after a fake destroy, and
	/// agents are not handled here.
	/// </summary>
	public void BulletHitEffect(GameObject hitObject)
	{
		if (fakeDestroyed)
		{
			return;
		}
		// Only object sprites, walls, melee hitboxes and bullet hitboxes produce an effect; any
		// other tag does nothing.
		if (hitObject.CompareTag("ObjectRealSprite") || hitObject.CompareTag("Wall") || hitObject.CompareTag("MeleeHitbox") || hitObject.CompareTag("BulletHitbox"))
		{
			ObjectReal objectReal = null;
			if (hitObject.CompareTag("ObjectRealSprite"))
			{
				if (hitObject.name.Contains("ExtraSprite"))
				{
					objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
				}
			}
			GameObject hitEffect = null;
			// Against objects, normal and shotgun bullets show the particle only when the object
			// is being destroyed, was just damaged, or this is a fake hit. The sound is silenced,
			// indestructible-style when damage is below the threshold and does not accumulate, the
			// object's special sound, or a generic one.
			if (bulletType == bulletStatus.Normal || bulletType == bulletStatus.Shotgun)
			{
				if (hitObject.CompareTag("ObjectRealSprite"))
				{
					if (objectReal.destroying || objectReal.justDamaged || doingFakeHit)
					{
						hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHit", tr.position, tr.eulerAngles.z);
						playedBulletHitEffect = true;
					}
					if (silenced)
					{
						gc.audioHandler.Play(objectReal, "SilencedBulletHitObject");
					}
					else if (objectReal.damagedAmount < objectReal.damageThreshold && !objectReal.damageAccumulates)
					{
						if (objectReal.noMetallicSound)
						{
							gc.audioHandler.Play(objectReal, "BulletHitWall");
						}
						else
						{
							gc.audioHandler.Play(objectReal, "BulletHitIndestructibleObject");
						}
					}
					else if (!objectReal.noDamageSound)
					{
						if (objectReal.specialDamageSound != string.Empty && objectReal.specialDamageSound != null)
						{
							gc.audioHandler.Play(objectReal, objectReal.specialDamageSound);
						}
						else
						{
							gc.audioHandler.Play(objectReal, "BulletHitObject");
						}
					}
				}
				else
				{
					// Surfaces other than object sprites always get the particle, and the sound is
					// played at the bullet.
					hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHit", tr.position, tr.eulerAngles.z);
					playedBulletHitEffect = true;
					if (silenced)
					{
						gc.audioHandler.Play(this, "SilencedBulletHitObject");
					}
					else
					{
						gc.audioHandler.Play(this, "BulletHitWall");
					}
				}
			}
			else if (bulletType == bulletStatus.Tranquilizer)
			{
				hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
				gc.audioHandler.Play(this, "SilencedBulletHitObject");
			}
			else if (bulletType == bulletStatus.Taser)
			{
				hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitTaser", tr.position, tr.eulerAngles.z);
				if (silenced)
				{
					gc.audioHandler.Play(this, "SilencedBulletHitObject");
				}
				else
				{
					gc.audioHandler.Play(this, "BulletHitWall");
				}
			}
			else if (bulletType == bulletStatus.Dart)
			{
				hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
				if (silenced)
				{
					gc.audioHandler.Play(this, "SilencedBulletHitObject");
				}
				else
				{
					gc.audioHandler.Play(this, "BulletHitWall");
				}
			}
			else if (bulletType == bulletStatus.Shrink)
			{
				hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitShrinkRay", tr.position, tr.eulerAngles.z);
				if (silenced)
				{
					gc.audioHandler.Play(this, "SilencedBulletHitObject");
				}
				else
				{
					gc.audioHandler.Play(this, "BulletHitWall");
				}
			}
			else if (bulletType == bulletStatus.FreezeRay)
			{
				hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitFreezeRay", tr.position, tr.eulerAngles.z);
				if (silenced)
				{
					gc.audioHandler.Play(this, "SilencedBulletHitObject");
				}
				else
				{
					gc.audioHandler.Play(this, "BulletHitWall");
				}
			}
			else if (bulletType == bulletStatus.WaterPistol)
			{
				hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
				gc.audioHandler.Play(this, "SilencedBulletHitObject");
			}
			else if (bulletType == bulletStatus.ZombieSpit)
			{
				hitEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitZombieSpit", tr.position, tr.eulerAngles.z);
				gc.audioHandler.Play(this, "BulletHitWall");
			}
			// Example: a shooter whose sprite x-scale is 1.5 gets an effect at 1.5. At scale 1,
			// the BigBullets trait doubles the effect. Object-driven agents count as scale 1.
			if (hitEffect != null && agent != null)
			{
				float num = 1f;
				if (!agent.objectAgent)
				{
					num = agent.sprTr.localScale.x;
				}
				if (num != 1f)
				{
					hitEffect.transform.localScale = new Vector3(num, num, num);
				}
				else if (agent.statusEffects.hasTrait("BigBullets"))
				{
					hitEffect.transform.localScale = new Vector3(2f, 2f, 2f);
				}
			}
		}
	}

	/// <summary>
	/// Keeps the handle so DestroyMe can stop the loop.
	/// </summary>
	public void FloorChecks()
	{
		floorCheckCoroutine = StartCoroutine(FloorChecks2());
	}

	/// <summary>
	/// Each frame, fire and fireball bullets check the tile under them. Oil not yet burning is
	/// marked and set alight. Other types finish at once. The loop ends only through StopCoroutine.
	/// </summary>
	private IEnumerator FloorChecks2()
	{
		if (bulletType == bulletStatus.Fire || bulletType == bulletStatus.Fireball)
		{
			while (true)
			{
				TileData bulletOnTile = gc.tileInfo.GetTileData(tr.position);
				if (bulletOnTile.spillOil && !bulletOnTile.groundFire)
				{
					bulletOnTile.groundFire = true;
					// Tile indices are scaled by 0.64 to give the fire's world position; for
					// example, tile (10, 3) gives (6.4, 1.92).
					gc.spawnerMain.SpawnFire(this, new Vector3((float)bulletOnTile.posX * 0.64f, (float)bulletOnTile.posY * 0.64f, 0f), true);
				}
				yield return null;
			}
		}
	}

	/// <summary>
	/// Runs once per flight because of the destroying guard, which DoEnable clears. Side effects
	/// such as explosions and water happen before the base removal.
	/// </summary>
	public override void DestroyMe()
	{
		if (destroying)
		{
			return;
		}
		destroying = true;
		// Under pooling the bullet is hidden and its colliders turned off at once, before the base
		// call.
		if (gc.activePooling)
		{
			meshRenderer.enabled = false;
			try
			{
				bulletHitboxColliderReal.enabled = false;
				bulletColliderReal.enabled = false;
			}
			catch
			{
			}
		}
		// A rocket explodes once, guarded by exploding. Unless mustExplode is set, only the side
		// that controls the shooter spawns it. On the server that is any shooter except a remote
		// player; on a client, only a local agent.
		if (bulletType == bulletStatus.Rocket && !exploding)
		{
			bool flag = true;
			// With no agent, or with mustExplode set, the explosion always spawns.
			if (agent != null && !mustExplode)
			{
				if (gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer)
				{
					flag = false;
				}
				else if (!gc.serverPlayer && !agent.localPlayer)
				{
					flag = false;
				}
			}
			if (flag)
			{
				exploding = true;
				Explosion explosion = gc.spawnerMain.SpawnExplosion(this, tr.position, "Normal", false, mustExplode);
				explosion.tr.eulerAngles = tr.eulerAngles;
				explosion.explosionHelperTr.transform.Translate(Vector3.up * -0.32f, Space.Self);
				explosion.agent = agent;
				if (explosionFromNonLocalPlayer)
				{
					gc.playerAgent.objectMult.SpawnExplosion(explosion);
				}
			}
		}
		else if (bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2)
		{
			// Water leaves a spill 0.4 units behind the bullet along its facing.
			dirHelper.localPosition = new Vector3(0f, -0.4f, 0f);
			gc.tileInfo.ExpandLiquid(dirHelper.position, "Water", 0);
		}
		// Stream particles are stopped and reparented once, through bulletFireStopped, so they
		// finish instead of vanishing with the bullet.
		if (particles != null && !fakeDestroyed && (bulletType == bulletStatus.Fire || bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2 || bulletType == bulletStatus.LeafBlower || bulletType == bulletStatus.ResearchGun || bulletType == bulletStatus.FireExtinguisher) && !bulletFireStopped)
		{
			bulletFireStopped = true;
			particles.GetComponent<ParticleSystem>().Stop();
			float num = myParticleScale;
			particles.transform.SetParent(gc.particleEffectsNest.transform);
			particles.transform.localScale = new Vector3(num, num, num);
		}
		// Ends the oil-ignition loop so it does not run on a recycled bullet.
		if (floorCheckCoroutine != null)
		{
			StopCoroutine(floorCheckCoroutine);
			floorCheckCoroutine = null;
		}
		base.DestroyMe();
	}

	/// <summary>
	/// Hides the bullet at once, stopping lights and particles and recycling any light clones;
	/// missing children are swallowed. The real base destroy follows three seconds later and skips
	/// this class's DestroyMe, so no explosion or water spill happens.
	/// </summary>
	public void FakeDestroyMe()
	{
		if (particles != null && particleEffectGetsDeattached && !bulletFireStopped)
		{
			bulletFireStopped = true;
			particles.GetComponent<ParticleSystem>().Stop();
			float num = myParticleScale;
			particles.transform.SetParent(gc.particleEffectsNest.transform);
			particles.transform.localScale = new Vector3(num, num, num);
			if (lightTemp != null)
			{
				lightTemp.fancyLightRenderer.enabled = false;
			}
		}
		// Lights are disabled even when the detach branch above did not run.
		if (lightTemp != null)
		{
			lightTemp.fancyLightRenderer.enabled = false;
		}
		meshRenderer.enabled = false;
		try
		{
			ObjectPoolExtensions.Recycle(tr.Find("LightTemp(Clone)").gameObject);
		}
		catch
		{
		}
		try
		{
			ObjectPoolExtensions.Recycle(tr.Find("LightTemp2(Clone)").gameObject);
		}
		catch
		{
		}
		try
		{
			particles.GetComponent<ParticleSystem>().Stop();
			tr.GetComponentInChildren<ParticleEffect>().GetComponent<ParticleSystem>().Stop();
		}
		catch
		{
		}
		// Unity cannot start a coroutine on an inactive object, so an inactive bullet is left
		// without the delayed destroy.
		if (this.go.activeSelf)
		{
			StartCoroutine(FakeDestroyMe2());
		}
	}

	/// <summary>
	/// Goes straight to the base destroy and skips the explosion and cleanup in this class's
	/// DestroyMe.
	/// </summary>
	private IEnumerator FakeDestroyMe2()
	{
		yield return new WaitForSeconds(3f);
		BaseDestroyMe();
	}

	/// <summary>
	/// Coroutine that hides the sprite child after one second and then removes the bullet through
	/// the base destroy.
	/// </summary>
	public IEnumerator DestroyMeLate()
	{
		yield return new WaitForSeconds(1f);
		Transform transform = tr.GetChild(0);
		transform.GetComponent<tk2dSprite>().gameObject.SetActive(value: false);
		BaseDestroyMe();
	}

	/// <summary>
	/// Under pooling, a bullet sitting inactive in the pool does not move.
	/// </summary>
	private void FixedUpdate()
	{
		if (!fakeActive && gc.activePooling)
		{
			return;
		}
		travelForward();
	}

	/// <summary>
	/// Applies a beam or ray hit. Only agents are affected; any other object returns at once.
	/// </summary>
	public void RayHit(PlayfieldObject myObject)
	{
		if (!(myObject.playfieldObjectType == "Agent"))
		{
			return;
		}
		Agent agent = (Agent)myObject;
		if (agent.oma.hidden)
		{
			agent.statusEffects.BecomeNotHidden();
		}
		bool flag = false;
		// Ghosts, werewolves, vampires, zombified and underwater agents take the bullet's damage.
		// They are also knocked back unless the shooter is a ghost.
		if (agent.ghost || agent.statusEffects.hasSpecialAbility("WerewolfTransform") || agent.agentName == "WerewolfB" || agent.agentName == "Vampire" || agent.zombified || agent.underWater)
		{
			agent.Damage(this);
			if (!this.agent.ghost)
			{
				flag = true;
			}
		}
		else if (agent.curTileData.spillWater)
		{
			// An agent standing in spilled water takes 1 damage. This overwrites the bullet's
			// damage field for later hits as well.
			damage = 1;
			agent.Damage(this);
			flag = true;
		}
		else
		{
			flag = true;
		}
		// Knockback of 15, hate of 5 toward the shooter, and the three hit-by records all name the
		// shooting agent.
		if (flag)
		{
			agent.movement.KnockBackBullet(go, 15f, false, this);
			agent.relationships.AddRelHate(this.agent, 5);
			agent.SetJustHitByAgent(this.agent);
			agent.justHitByAgent2 = this.agent;
			agent.lastHitByAgent = this.agent;
		}
	}

	/// <summary>
	/// Per-frame update driven from outside. It does nothing while time is paused.
	/// </summary>
	public void LateUpdateBullet()
	{
		if (Time.timeScale != 0f)
		{
			bool flag = true;
			Vector2 vector = tr.position;
			// A bullet more than 13 units from its shooter is a culling candidate. Without a
			// shooter it is never culled here.
			if (agent != null && Vector2.Distance((Vector2)agent.curPosition, vector) > 13f)
			{
				flag = false;
			}
			// With one camera, a candidate is removed when it is also over 13 units from it. Coop
			// split screen needs both cameras, and four-player mode all four. The base destroy is
			// used, so rockets do not explode.
			if (!gc.splitScreen)
			{
				if (!flag && Vector2.Distance((Vector2)gc.cameraScript.containerTr.position, vector) > 13f)
				{
					if (gc.activePooling)
					{
						bulletSprite.SetSprite(bulletSprite.GetSpriteIdByName("Clear"));
					}
					base.DestroyMe();
					return;
				}
			}
			else if (!flag)
			{
				if (gc.coopMode)
				{
					if (Vector2.Distance((Vector2)gc.cameraScriptS1.containerTr.position, vector) > 13f && Vector2.Distance((Vector2)gc.cameraScriptS2.containerTr.position, vector) > 13f)
					{
						if (gc.activePooling)
						{
							bulletSprite.SetSprite(bulletSprite.GetSpriteIdByName("Clear"));
						}
						base.DestroyMe();
						return;
					}
				}
				else if (gc.fourPlayerMode && Vector2.Distance((Vector2)gc.cameraScriptS1.containerTr.position, vector) > 13f && Vector2.Distance((Vector2)gc.cameraScriptS2.containerTr.position, vector) > 13f && Vector2.Distance((Vector2)gc.cameraScriptS3.containerTr.position, vector) > 13f && Vector2.Distance((Vector2)gc.cameraScriptS4.containerTr.position, vector) > 13f)
				{
					if (gc.activePooling)
					{
						bulletSprite.SetSprite(bulletSprite.GetSpriteIdByName("Clear"));
					}
					base.DestroyMe();
					return;
				}
			}
			// Sprite depth follows y. Example: y = 2.28 gives z = -2 + 1.0 * 100 / 100000 =
			// -1.999, so lower bullets get smaller z.
			Vector3 position = new Vector3(vector.x, vector.y, -2f + (vector.y - 1.28f) * 100f / 100000f);
			bulletSpriteTr.position = position;
			timeSinceLaunch += Time.deltaTime;
			// Stream bullets time out. After 0.35 s (0.15 research gun, 0.55 Water2) the particles
			// are detached; after 0.4 s (0.2, 0.6) the bullet is destroyed. The else-if means
			// destruction waits at least one frame after the detach.
			if (bulletType == bulletStatus.Fire || bulletType == bulletStatus.Water || bulletType == bulletStatus.Water2 || bulletType == bulletStatus.LeafBlower || bulletType == bulletStatus.ResearchGun || bulletType == bulletStatus.FireExtinguisher)
			{
				float num = 0.4f;
				float num2 = 0.35f;
				if (bulletType == bulletStatus.ResearchGun)
				{
					num = 0.2f;
					num2 = 0.15f;
				}
				else if (bulletType == bulletStatus.Water2)
				{
					num = 0.6f;
					num2 = 0.55f;
				}
				if (timeSinceLaunch >= num2 && !bulletFireStopped)
				{
					bulletFireStopped = true;
					if (particles != null)
					{
						particles.GetComponent<ParticleSystem>().Stop();
						float num3 = myParticleScale;
						particles.transform.SetParent(gc.particleEffectsNest.transform);
						particles.transform.localScale = new Vector3(num3, num3, num3);
					}
				}
				else if (timeSinceLaunch >= num)
				{
					DestroyMe();
				}
				return;
			}
			// Every other non-stream type ends here; the rest of this method drives the
			// GhostBlaster beam.
			if (bulletType != bulletStatus.GhostBlaster)
			{
				return;
			}
			try
			{
				// The beam sits on its agent, keeps the gun visible and turns toward the same aim
				// sources FindStoppingPoint uses. Remote player aim is smoothed by Slerp at 15
				// times the frame time.
				tr.position = agent.tr.position;
				agent.gun.visibleTime = 4f;
				if ((agent.localPlayer == false || agent.outOfControl == true) && agent.objectAgent == false)
				{
					if (agent.isPlayer != 0 && agent.outOfControl == true)
					{
						movement.RotateToPositionOffsetTr(agent.opponent.tr.position);
					}
					else if (agent.isPlayer != 0)
					{
						Vector3 vector2 = agent.gun.holdAttackAimPoint - tr.position;
						vector2.Normalize();
						float num4 = Mathf.Atan2(vector2.y, vector2.x) * 57.29578f;
						Quaternion to = Quaternion.Euler(0f, 0f, num4 - 90f);
						tr.rotation = Quaternion.Slerp(tr.rotation, to, Time.deltaTime * 15f);
					}
					else if (gc.serverPlayer)
					{
						movement.RotateToPositionOffsetTr(agent.opponent.tr.position);
					}
					else
					{
						movement.RotateToPositionOffsetTr(agent.melee.attackObject.tr.position);
					}
				}
				else if (agent.controllerType == "Keyboard")
				{
					movement.RotateToMouseTr(agent.agentCamera.actualCamera);
				}
				else if (agent.target.AttackTowardTarget())
				{
					tr.rotation = Quaternion.Euler(0f, 0f, agent.target.transform.eulerAngles.z);
				}
				else
				{
					tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
				}
				// The beam is sized from the nearest blocker. Vector2.zero means nothing was found
				// within 13.44 units.
				Vector2 stoppingPoint = FindStoppingPoint();
				// Example: a blocker 4 units away moves the beam 2 units forward, sets its y-scale
				// to 2, its emission to 600 and its particle shape length to 3.68.
				if (stoppingPoint != Vector2.zero)
				{
					movement.MoveForwardTransform(stoppingPointDistance / 2f);
					tr.localScale = new Vector3(tr.localScale.x, stoppingPointDistance / 2f, tr.localScale.z);
					particles.GetComponent<ParticleSystem>().emissionRate = stoppingPointDistance * 150f;
					ParticleSystem.ShapeModule shape = particles.GetComponent<ParticleSystem>().shape;
					shape.length = stoppingPointDistance - 0.32f;
				}
				else
				{
					if ((agent.localPlayer == false || agent.outOfControl == true) && agent.objectAgent == false)
					{
						if (agent.isPlayer != 0 && agent.outOfControl == true)
						{
							movement.RotateToPositionOffsetTr(agent.opponent.tr.position);
						}
						else if (agent.isPlayer != 0)
						{
							Vector3 vector3 = agent.gun.holdAttackAimPoint - tr.position;
							vector3.Normalize();
							float num5 = Mathf.Atan2(vector3.y, vector3.x) * 57.29578f;
							Quaternion to2 = Quaternion.Euler(0f, 0f, num5 - 90f);
							tr.rotation = Quaternion.Slerp(tr.rotation, to2, Time.deltaTime * 15f);
						}
						else if (gc.serverPlayer)
						{
							movement.RotateToPositionOffsetTr(agent.opponent.tr.position);
						}
						else
						{
							movement.RotateToPositionOffsetTr(agent.melee.attackObject.tr.position);
						}
					}
					else if (agent.controllerType == "Keyboard")
					{
						movement.RotateToMouseTr(agent.agentCamera.actualCamera);
					}
					else if (agent.target.AttackTowardTarget())
					{
						tr.rotation = Quaternion.Euler(0f, 0f, agent.target.transform.eulerAngles.z);
					}
					else
					{
						tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
					}
					// With no blocker, the beam is aimed again and drawn at full length: half of
					// 13.44 forward, emission of about 13.44 times 150, and shape length 13.44
					// minus 0.32.
					movement.MoveForwardTransform(6.72f);
					tr.localScale = new Vector3(tr.localScale.x, 6.72f, tr.localScale.z);
					particles.GetComponent<ParticleSystem>().emissionRate = 2015.9999f;
					ParticleSystem.ShapeModule shape2 = particles.GetComponent<ParticleSystem>().shape;
					shape2.length = 13.12f;
				}
				// Particles start 0.32 units along the forward axis from the agent.
				particles.transform.position = agent.tr.position;
				particles.transform.Translate(Vector3.forward * 0.32f, Space.Self);
				// Damage ticks every 0.05 s. The first tick is immediate, because timeToDamage
				// starts at 100.
				bool doDamage = false;
				timeToDamage += Time.deltaTime;
				if (timeToDamage >= 0.05f)
				{
					doDamage = true;
					timeToDamage = 0f;
				}
				// In multiplayer the owning player sends the aim point at most every 0.1 s, from
				// the mouse, the target or the gamepad direction, so other machines can aim the
				// beam.
				if (gc.multiplayerMode && agent.isPlayer != 0)
				{
					timeToSendAimPoint += Time.deltaTime;
					if (timeToSendAimPoint >= 0.1f && (agent.isPlayer == 0 || agent.localPlayer) && (gc.serverPlayer || agent.isPlayer != 0))
					{
						Vector3 aimPoint = Vector3.zero;
						if (agent.controllerType == "Keyboard")
						{
							aimPoint = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
						}
						else if (agent.target.AttackTowardTarget())
						{
							aimPoint = agent.target.tr.position;
						}
						else
						{
							tr.rotation = Quaternion.Euler(0f, 0f, agent.gun.FindWeaponAngleGamepad() - 90f);
							dirHelper.localPosition = new Vector3(0f, 0.32f, 0f);
							aimPoint = dirHelper.position;
						}
						agent.objectMult.SendHoldAttackAimPoint((Vector2)aimPoint);
						timeToSendAimPoint = 0f;
					}
				}
				// Only a non-null stoppingPointObject is damaged, which ownership rules may have
				// cleared.
				if (stoppingPointObject != null && doDamage)
				{
					RayHit(stoppingPointObject);
				}
				// On the controlling side, the beam bullet ends 0.1 s after launch and tells the
				// network to stop the hold attack.
				if (timeSinceLaunch >= 0.1f && ((agent.isPlayer == 0 || agent.localPlayer) && (gc.serverPlayer || agent.isPlayer != 0)))
				{
					bulletFireStopped = true;
					agent.objectMult.StopHoldAttack();
					DestroyMe();
				}
				// When the gun flags stopHoldAttack, the beam fades its sounds, clears the flag
				// and timers, and is destroyed.
				if (agent.gun.stopHoldAttack)
				{
					gc.audioHandler.Fade(agent, "GhostGibberFire");
					gc.audioHandler.Fade(agent, "GhostGibberLoop");
					agent.gun.stopHoldAttack = false;
					bulletFireStopped = true;
					timeSinceLaunch = 0f;
					timeToSendAimPoint = 0f;
					DestroyMe();
				}
			}
			catch
			{
				// Any failure in the beam logic, such as a missing agent, gun or particles, is
				// logged and ends the beam.
				Debug.LogError("Ghost Gibber Error");
				DestroyMe();
			}
		}
	}

	/// <summary>
	/// Lets the coroutines call the base destroy and skip this class's DestroyMe.
	/// </summary>
	private void BaseDestroyMe()
	{
		base.DestroyMe();
	}
}
