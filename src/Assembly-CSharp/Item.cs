/*
 * Runs one item or wreckage piece on the playfield, keeping its shared state (name, count, pickup
 * and danger flags, owner) on a sibling ObjectMultItem component that the properties read and
 * write. RealAwake caches the child transforms, sprites and colliders once; DoEnable and
 * FakeSetActive register the object in the controller's item or wreckage lists, and on the server
 * DoEnable resets the per-life fields so a reused object starts clean. FakeStart rebuilds the
 * InvItem on clients from those shared fields and chooses the resting, floating or jumping
 * animation. Each frame UpdateItem sorts the item by speed into resting or airborne states and
 * switches its physics layer, while ItemLateUpdate reacts to the tile underneath (ice, water,
 * incinerator, holes). Collisions pass through TouchMe, Damage and SpecialDamage to set off traps
 * and explosives, and removal goes through DestroyMeFromClient or DestroyMe, which starts the
 * DestroyMe2 coroutine only once per life.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;

public class Item : PlayfieldObject
{
	public Movement movement;

	public int itemID;

	public int belongsToUID;

	public Agent owner;

	/// <summary>
	/// Cleared by UpdateItem once the item settles; OnCollisionEnter2D uses it for noise ownership,
	/// alignment checks, object ownership and NPC strikes.
	/// </summary>
	public Agent thrower;

	/// <summary>
	/// While this is set and the item is on layer 19, UpdateItem spins the sprite; it is cleared
	/// together with thrower when the item settles.
	/// </summary>
	public Agent throwerReal;

	/// <summary>
	/// Set by HitCauserCoroutine and cleared two seconds later unless another call has replaced it
	/// in the meantime.
	/// </summary>
	public Agent hitCauser;

	public PlayfieldObject source;

	/// <summary>
	/// Nonzero means picking the item up runs an ownership check; 888 is skipped for agents with
	/// the AboveTheLaw status effect.
	/// </summary>
	public int startingOwner;

	public bool fellInHole;

	public int throwDamage;

	public int throwDamageMod;

	/// <summary>
	/// Checked by DestroyInSecond so a delayed destroy is skipped when this is already set.
	/// </summary>
	public bool destroying;

	public int prisonObject;

	public InvItem invItem;

	/// <summary>
	/// Set by Interact just before DestroyMe; DestroyMe2 then skips the flash, the key respawn and
	/// parts of the quest check, and RechargeItem2 stops.
	/// </summary>
	public bool pickingUp;

	/// <summary>
	/// True while the danger's pathfinding penalty is applied; UpdateItem toggles it around a speed
	/// of 0.5 so Apply is not repeated every frame.
	/// </summary>
	public bool dangerPenalty;

	public bool beingThrown;

	/// <summary>
	/// Penalty written into the danger's GraphUpdateScene when the item comes to rest: 0 for thrown
	/// grenades, 100000 for a dropped TimeBomb.
	/// </summary>
	public int dangerPenaltyAmount;

	public bool underwater;

	/// <summary>
	/// Set by UpdateItem's settling branch and cleared at the end of each ItemLateUpdate;
	/// EnterWater reads it to choose between the splash animation and plain floating.
	/// </summary>
	public bool wasAirborne;

	public bool canCleanUp;

	public bool boomboxPlaying;

	public tk2dSprite itemImage;

	public tk2dSprite itemImageReal;

	public tk2dSprite shadowImage;

	public Transform itemImageTransform;

	public Transform itemImageRealTransform;

	public Renderer shadowRenderer;

	public MeshRenderer itemMeshRenderer;

	public ItemHitbox itemHitbox;

	public CircleCollider2D itemCollider;

	public CircleCollider2D itemHitboxCollider;

	public Collider2D myCollider2D;

	public Transform spriteTr;

	public Transform spriteRealTr;

	/// <summary>
	/// Local y of the shadow captured in RealAwake; UpdateItem adds it to the item's y each frame
	/// to place the shadow.
	/// </summary>
	public float originalShadowPos;

	public Transform shadowTr;

	public GameObject shadowGO;

	public Explosion containerExplosion;

	public string wallType;

	public Animator animator;

	public ParticleEffect attachedParticleEffect;

	public bool otherDamageMode;

	/// <summary>
	/// Stops a resting wreckage piece from being converted into a static wreckage sprite more than
	/// once.
	/// </summary>
	public bool turnedIntoWreckage2;

	public ObjectReal itemObject;

	public bool overHole;

	/// <summary>
	/// Read by DestroyMe2, RechargeItem2 and ItemLateUpdate to skip key-item rescue and recharging;
	/// reset in DoEnable.
	/// </summary>
	public bool destroyedForReal;

	public Transform itemHelperTr;

	/// <summary>
	/// Counts up in UpdateItem; collisions on a non-thrown layer in the first 0.1 seconds make no
	/// hit sound.
	/// </summary>
	public float timeSinceSpawn;

	public Tube cameFromTube;

	public GameObject depthMask;

	public bool onIce;

	/// <summary>
	/// True for objects tagged Item, as opposed to wreckage or giblets.
	/// </summary>
	public bool isRealItem;

	public bool isGiblet;

	public bool isFactoryItem;

	public bool hasItemObject;

	/// <summary>
	/// Refreshed by UpdateItem only when the position changes; ItemLateUpdate reads it for ice,
	/// water, incinerator, hole and conveyor tiles.
	/// </summary>
	public TileData curTileData;

	/// <summary>
	/// Tile 0.2 units below the item, compared with curTileData to detect the lower edge of water.
	/// </summary>
	public TileData curTileDataLower;

	public Vector2 previousPosTileDataCheck;

	public bool hasLightTemp;

	public ItemHitboxStay itemHitboxStay;

	public int timeInWall;

	/// <summary>
	/// Ensures DestroyMe starts DestroyMe2 only once per life; cleared in DoEnable.
	/// </summary>
	public bool destroySafeguard;

	/// <summary>
	/// Marks a client-side removal so DestroyMe still proceeds although the GameObject has been
	/// deactivated.
	/// </summary>
	public bool destroyingFromClient;

	/// <summary>
	/// Latches in Explode so an item can explode only once per life.
	/// </summary>
	public bool didExplode;

	public bool dontStealFromGround;

	public bool didFakeStart;

	/// <summary>
	/// Frame counter so SetLightBrightness runs at most every second frame, or every fourth on
	/// consoles.
	/// </summary>
	public int lightBrightnessTiming;

	public bool noJump;

	/// <summary>
	/// Client-only airborne time; once it passes one second the client stops treating the item as
	/// airborne.
	/// </summary>
	public float timeInLevelAirborne;

	/// <summary>
	/// Countdown, lowered every 0.2 seconds, that suppresses repeated splash sounds in EnterWater.
	/// </summary>
	public int justPlayedJumpIntoWater;

	/// <summary>
	/// Lets Awake and RealAwake run the setup only once, whichever is called first.
	/// </summary>
	private bool awoken;

	/// <summary>
	/// True only during the single frame TempAwake keeps the object active.
	/// </summary>
	private bool doTempAwake;

	/// <summary>
	/// Last alpha written by SetLightBrightness, so the light colour is only rewritten when it
	/// changes.
	/// </summary>
	private int oldLightAlpha;

	/// <summary>
	/// Set for 0.1 seconds by the CantExitWater coroutine.
	/// </summary>
	private bool cantExitWater;

	/// <summary>
	/// False while collisions with the owner are ignored; SetCanHitOwner restores them and sets it
	/// back to true.
	/// </summary>
	public bool canHitOwner = true;

	/// <summary>
	/// Starts at -50 and is reset to -50 in DoEnable.
	/// </summary>
	public float pause = -50f;

	/// <summary>
	/// Like the properties below, reads the field on objectMultItem and writes through its
	/// Network-prefixed setter rather than the field itself.
	/// </summary>
	public string itemName
	{
		get
		{
			return this.objectMultItem.itemName;
		}
		set
		{
			this.objectMultItem.NetworkitemName = value;
		}
	}

	public bool cantPickUp
	{
		get
		{
			return this.objectMultItem.cantPickUp;
		}
		set
		{
			this.objectMultItem.NetworkcantPickUp = value;
		}
	}

	public int itemCount
	{
		get
		{
			return this.objectMultItem.itemCount;
		}
		set
		{
			this.objectMultItem.NetworkitemCount = value;
		}
	}

	public string firstContents
	{
		get
		{
			return this.objectMultItem.firstContents;
		}
		set
		{
			this.objectMultItem.NetworkfirstContents = value;
		}
	}

	public bool justSpilled
	{
		get
		{
			return this.objectMultItem.justSpilled;
		}
		set
		{
			this.objectMultItem.NetworkjustSpilled = value;
		}
	}

	public bool dangerous
	{
		get
		{
			return this.objectMultItem.dangerous;
		}
		set
		{
			this.objectMultItem.Networkdangerous = value;
		}
	}

	public bool flashingRepeatedly
	{
		get
		{
			return this.objectMultItem.flashingRepeatedly;
		}
		set
		{
			this.objectMultItem.NetworkflashingRepeatedly = value;
		}
	}

	public bool airborne
	{
		get
		{
			return this.objectMultItem.airborne;
		}
		set
		{
			this.objectMultItem.Networkairborne = value;
		}
	}

	public NetworkInstanceId ownerID
	{
		get
		{
			return this.objectMultItem.ownerID;
		}
		set
		{
			this.objectMultItem.NetworkownerID = value;
		}
	}

	public string spriteName
	{
		get
		{
			return this.objectMultItem.spriteName;
		}
		set
		{
			this.objectMultItem.NetworkspriteName = value;
		}
	}

	public bool clientActionsAfterDrop
	{
		get
		{
			return this.objectMultItem.clientActionsAfterDrop;
		}
		set
		{
			this.objectMultItem.NetworkclientActionsAfterDrop = value;
		}
	}

	public virtual void UseItem()
	{
	}

	public void DropItem()
	{
	}

	public void EquipItem()
	{
	}

	protected override void Awake()
	{
		if (!this.awoken)
		{
			this.RealAwake();
		}
	}

	/// <summary>
	/// One-time setup: caches components by a fixed child layout (child 0 is the image holder whose
	/// child 0 carries the real tk2dSprite, plus children named DepthMask and Shadow, and
	/// ItemHelper on the root for real items), then disables physics for pooled objects.
	/// </summary>
	public void RealAwake()
	{
		if (this.awoken)
		{
			return;
		}
		base.Awake();
		if (!this.awoken)
		{
			this.objectSprite.Awake();
		}
		this.awoken = true;
		// The Item tag separates pickable items from wreckage; everything not tagged Item is
		// treated as wreckage here.
		if (base.CompareTag("Item"))
		{
			this.isItem = true;
			this.functional = true;
		}
		else
		{
			this.isWreckage = true;
		}
		this.itemImageTransform = base.transform.GetChild(0).transform;
		this.itemImageReal = this.itemImageTransform.GetChild(0).GetComponent<tk2dSprite>();
		this.itemImageRealTransform = this.itemImageReal.GetComponent<Transform>();
		this.itemHitbox = this.itemImageTransform.GetComponent<ItemHitbox>();
		this.itemHitboxStay = this.itemHitbox.GetComponent<ItemHitboxStay>();
		this.movement = base.GetComponent<Movement>();
		this.itemCollider = base.GetComponent<CircleCollider2D>();
		// Clients start with the root collider off; UpdateItem turns it on only while the item is
		// moving or airborne.
		if (!this.gc.serverPlayer)
		{
			this.itemCollider.enabled = false;
		}
		this.animator = base.transform.GetChild(0).GetComponent<Animator>();
		this.itemHitboxCollider = base.transform.GetChild(0).GetComponent<CircleCollider2D>();
		this.myCollider2D = base.GetComponent<Collider2D>();
		this.depthMask = this.itemImageTransform.transform.Find("DepthMask").gameObject;
		if (base.CompareTag("Item"))
		{
			this.isRealItem = true;
		}
		if (this.isRealItem)
		{
			this.itemHelperTr = this.tr.Find("ItemHelper").transform;
		}
		this.spriteTr = base.transform.GetChild(0).transform;
		this.spriteRealTr = this.spriteTr.GetChild(0).transform;
		this.shadowTr = this.spriteTr.Find("Shadow").transform;
		this.shadowGO = this.spriteTr.Find("Shadow").gameObject;
		this.shadowImage = this.shadowGO.GetComponent<tk2dSprite>();
		// Any exception from this lookup is ignored and itemMeshRenderer stays unset.
		try
		{
			this.itemMeshRenderer = this.itemHitbox.GetComponent<MeshRenderer>();
		}
		catch
		{
		}
		this.shadowRenderer = this.shadowGO.GetComponent<Renderer>();
		this.originalShadowPos = this.shadowTr.localPosition.y;
		// Registers this object as an item with the base class, which other code reaches through
		// playfieldObjectItem.
		this.playfieldObjectType = "Item";
		this.objectMultItem = base.GetComponent<ObjectMultItem>();
		this.playfieldObjectItem = this;
		this.animator.enabled = false;
		// With pooling, colliders and physics start off; DoEnable and FakeSetActive turn the
		// colliders back on when the object is taken from the pool.
		if (this.gc.activePooling)
		{
			this.animator.enabled = false;
			this.itemCollider.enabled = false;
			this.itemHitboxCollider.enabled = false;
			this.rb.simulated = false;
			this.rb.isKinematic = true;
			this.objectSprite.GetComponent<Rigidbody2D>().simulated = false;
			this.objectSprite.GetComponent<Rigidbody2D>().isKinematic = false;
		}
		if (this.gc.serverPlayer)
		{
			this.TempAwake();
		}
	}

	/// <summary>
	/// Before the level has finished loading, keeps the object active for exactly one frame and
	/// then TempAwake2 deactivates it again; after loading it does nothing.
	/// </summary>
	public void TempAwake()
	{
		if (!this.gc.loadComplete)
		{
			this.doTempAwake = true;
			this.go.SetActive(true);
			base.StartCoroutine(this.TempAwake2());
		}
	}

	private IEnumerator TempAwake2()
	{
		yield return null;
		this.go.SetActive(false);
		this.doTempAwake = false;
		yield break;
	}

	/// <summary>
	/// Client-side reset for a pooled object that is being reused: clears per-life flags, reparents
	/// it under the spawner's item transform, renames it to "itemName (UID)", picks an animation
	/// from the tile and sizes both colliders before FakeStart rebuilds the rest.
	/// </summary>
	public void RecycleAwakeClient()
	{
		this.objectNetID = base.GetComponent<NetworkIdentity>().netId;
		this.isItem = true;
		this.itemCollider.enabled = false;
		this.animator.enabled = false;
		this.destroyingFromClient = false;
		this.turnedIntoWreckage2 = false;
		this.boomboxPlaying = false;
		this.didExplode = false;
		this.rogueVisionSeen = false;
		this.rogueVisionInvisible = false;
		this.fellInHole = false;
		this.overHole = false;
		this.onIce = false;
		this.burnt = false;
		this.lightBrightnessTiming = 0;
		this.timeSinceSpawn = 0f;
		this.noJump = false;
		this.timeInLevelAirborne = 0f;
		this.justPlayedJumpIntoWater = 0;
		this.tr.parent = this.gc.spawnerMain.itemTransform;
		base.name = this.itemName + " (" + this.UID + ")";
		TileData tileData = this.gc.tileInfo.GetTileData(this.tr.position);
		if (tileData.water)
		{
			// On water the item floats; after loading the animation starts at a random phase,
			// while during loading every item starts at phase 0.
			this.animator.enabled = true;
			if (!this.gc.loadComplete)
			{
				this.animator.Play("ItemFloat", -1, 0f);
			}
			else
			{
				this.animator.Play("ItemFloat", 0, UnityEngine.Random.Range(0f, 1f));
			}
		}
		else
		{
			this.animator.Play("ItemStop", -1, 0f);
		}
		CircleCollider2D component = base.GetComponent<CircleCollider2D>();
		CircleCollider2D component2 = this.spriteTr.GetComponent<CircleCollider2D>();
		string text = this.invItem.colliderSize;
		// Only "Big" items get the larger colliders: body radius 0.32 and hitbox 0.64, otherwise
		// 0.16 and 0.32, so the hitbox is always twice the body radius.
		if (text != null && text == "Big")
		{
			component.radius = 0.32f;
			component.offset = new Vector2(0f, 0f);
			component2.radius = 0.64f;
			component2.offset = new Vector2(0f, 0f);
		}
		else
		{
			component.radius = 0.16f;
			component.offset = new Vector2(0f, 0f);
			component2.radius = 0.32f;
			component2.offset = new Vector2(0f, 0f);
		}
		this.FakeStart();
	}

	/// <summary>
	/// Pickup: adds invItem to the agent's inventory, settles steal and treasure points, runs an
	/// ownership check and then destroys this world object.
	/// </summary>
	public override void Interact(Agent agent)
	{
		if (!this.go.activeSelf)
		{
			return;
		}
		base.Interact(agent);
		if (this.cantPickUp)
		{
			return;
		}
		if (this.invItem.itemType == "NonItem")
		{
			return;
		}
		bool flag = false;
		bool flag2 = false;
		// flag marks a remote player (a player that is not local to this machine); flag2 marks
		// that the inventory could not take the item.
		if (agent.isPlayer != 0 && !agent.localPlayer)
		{
			flag = true;
		}
		if (!agent.inventory.AddItemAtEmptySlot(this.invItem, true, false))
		{
			flag2 = true;
		}
		Debug.Log(string.Concat(new object[]
		{
			"Attempted Add Item: ",
			this.invItem.invItemName,
			" - ",
			flag2,
			" - ",
			agent.inventory.HasItem(this.invItem.invItemName)
		}));
		// A local player or NPC with a full inventory only gets the full-inventory response and
		// the interaction is released; a remote player whose add failed still gets the item
		// through the failsafe list and objectMult.AddItem.
		if (flag2 && !flag)
		{
			agent.inventory.PlayerFullResponse(agent);
			this.interactingAgent = null;
			this.someoneInteracting = false;
		}
		else
		{
			if (flag2 && flag)
			{
				Debug.LogError("Added item to failsafe list: " + this.invItem.invItemName);
				agent.inventory.failsafeItemList.Add(this.invItem);
				agent.objectMult.AddItem(this.invItem, 0);
			}
			this.invItem.agent = agent;
			this.invItem.database = agent.inventory;
			if (this.gc.serverPlayer)
			{
				this.invItem.ShowPickingUpText(agent);
			}
			// This uses interactingAgent, which base.Interact is expected to have set; it resets
			// the held-interact timer of the local player, indexed by isPlayer - 1.
			if (this.interactingAgent.localPlayer)
			{
				this.gc.playerControl.pressedInteractTime[this.interactingAgent.isPlayer - 1] = 0f;
			}
			// Three outcomes: items the agent may not steal lose all value; treasure worth more
			// than 1 awards FindTreasure points (unless a quest item) and is marked 1 so it cannot
			// pay out again; a stealable item with no treasure value awards steal points, negative
			// when taken from an innocent.
			if (!this.invItem.CanSteal(agent))
			{
				this.invItem.stealable = false;
				this.invItem.treasureVal = 0;
			}
			else if (this.invItem.treasureVal > 1)
			{
				if (!this.invItem.questItem)
				{
					agent.skillPoints.AddPoints("FindTreasure", this.invItem.treasureVal);
					agent.skillPoints.RemoveTreasureVal(this.invItem.treasureVal);
				}
				this.invItem.treasureVal = 1;
				this.invItem.stealable = false;
				this.gc.stats.AddToStat(agent, "StoleItems", 1);
			}
			else if (this.invItem.stealable && this.invItem.treasureVal == 0)
			{
				this.invItem.stealable = false;
				if (!this.invItem.questItem)
				{
					if (this.invItem.StealFromInnocent(agent))
					{
						agent.skillPoints.AddPoints("StealPointsNegative", 1);
					}
					else
					{
						agent.skillPoints.AddPoints("StealPoints", 1);
					}
				}
				this.gc.stats.AddToStat(agent, "StoleItems", 1);
			}
			this.pickingUp = true;
			// Ownership check runs only when the item had a starting owner, except for owner 888
			// when the agent has AboveTheLaw, and never for agents with the NoStealPenalty trait.
			if (this.startingOwner != 0 && (this.startingOwner != 888 || !agent.statusEffects.hasStatusEffect("AboveTheLaw")) && !agent.statusEffects.hasTrait("NoStealPenalty"))
			{
				this.gc.OwnCheck(agent, this.go, "Normal", 0);
			}
			// pickingUp is already true here, so DestroyMe2 treats this as a pickup and not as the
			// item being lost.
			this.DestroyMe();
			agent.inventory.PlayPickupSound(agent, this.invItem);
		}
	}

	/// <summary>
	/// Clients register tagged items when they become active; on the server and for wreckage this
	/// returns at once.
	/// </summary>
	private void OnEnable()
	{
		if (this.gc.serverPlayer || !base.CompareTag("Item"))
		{
			return;
		}
		this.DoEnable();
	}

	/// <summary>
	/// Adds the item to the controller's lists under a new id taken from gc.itemCount, and on the
	/// server resets every per-life field so a reused object carries nothing over from its previous
	/// life.
	/// </summary>
	public void DoEnable()
	{
		// Without pooling, the object is registered only once: the id comes from a running
		// counter, items go into itemDic and itemList, and anything else goes into wreckageList.
		if (!this.gc.activePooling && !this.gc.itemList.Contains(this))
		{
			this.itemID = this.gc.itemCount++;
			if (base.CompareTag("Item"))
			{
				this.gc.itemDic.Add(this.itemID, this);
				this.gc.itemList.Add(this);
				this.itemCollider.enabled = true;
				this.itemHitboxCollider.enabled = true;
				this.isRealItem = true;
				this.fakeActive = true;
				if (this.rb.isKinematic)
				{
					this.rb.isKinematic = false;
				}
			}
			else
			{
				this.gc.wreckageList.Add(this);
			}
		}
		if (this.networkTransform != null)
		{
			this.networkTransform.enabled = true;
		}
		this.curPosition = this.tr.position;
		this.destroySafeguard = false;
		this.turnedIntoWreckage2 = false;
		this.burnt = false;
		// The server-only block below returns the object to its default state; the order matters
		// only in that danger's penalty is cleared before danger itself is set to null.
		if (this.gc.serverPlayer)
		{
			try
			{
				base.transform.parent = this.gc.itemsNest.transform;
			}
			catch
			{
			}
			try
			{
				// Removes a pathfinding penalty left by an earlier life; any exception here, for
				// example while danger is unset, is ignored.
				this.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
				this.danger.GetComponent<GraphUpdateScene>().Apply();
				this.gc.tileInfo.RefreshPenalties(this.danger.tr.position);
			}
			catch
			{
			}
			if (!this.gc.activePooling)
			{
				this.itemCollider.enabled = true;
				if (this.objectSprite.itemHitbox != null)
				{
					this.objectSprite.itemHitbox.enabled = true;
				}
			}
			this.fire = null;
			this.animator.enabled = false;
			this.belongsToUID = 0;
			this.owner = null;
			this.thrower = null;
			this.throwerReal = null;
			this.source = null;
			this.startingOwner = 0;
			this.timer = -1f;
			this.cantPickUp = false;
			this.functional = true;
			this.fellInHole = false;
			this.overHole = false;
			this.itemCount = 0;
			this.throwDamage = 0;
			this.throwDamageMod = 0;
			this.pause = -50f;
			this.destroying = false;
			this.prisonObject = 0;
			this.invItem = null;
			this.canHitOwner = true;
			this.interactable = true;
			this.pickingUp = false;
			this.justSpilled = false;
			this.airborne = false;
			this.wasAirborne = false;
			this.beingThrown = false;
			this.dangerPenalty = false;
			this.otherDamageMode = false;
			this.containerExplosion = null;
			this.interactingAgent = null;
			this.someoneInteracting = false;
			this.makeObjectsHaveColliders = false;
			this.important = false;
			if (this.rb.isKinematic)
			{
				this.rb.isKinematic = false;
			}
			this.itemHitbox.item = this;
			this.hazardType = string.Empty;
			this.mouseable = true;
			this.overHole = false;
			this.itemObject = null;
			this.hasItemObject = false;
			this.destroyedForReal = false;
			this.rogueVisionSeen = false;
			this.rogueVisionInvisible = false;
			this.cameFromTube = null;
			this.onIce = false;
			this.isRealItem = false;
			this.isGiblet = false;
			this.isWreckage = false;
			this.isFactoryItem = false;
			this.rb.drag = 5f;
			this.danger = null;
			this.hasDanger = false;
			this.canCleanUp = false;
			this.boomboxPlaying = false;
			this.timeInWall = 0;
			this.destroyingFromClient = false;
			this.didExplode = false;
			this.dontStealFromGround = false;
			this.didFakeStart = false;
			this.lightBrightnessTiming = 0;
			this.timeSinceSpawn = 0f;
			this.noJump = false;
			this.timeInLevelAirborne = 0f;
			this.justPlayedJumpIntoWater = 0;
		}
		else if (!this.gc.activePooling)
		{
			if (base.CompareTag("Item"))
			{
				this.isRealItem = true;
			}
		}
		else if ((this.gc.loadComplete || !this.gc.debugMode) && !this.gc.itemList.Contains(this))
		{
			this.itemID = this.gc.itemCount++;
			if (base.CompareTag("Item"))
			{
				this.gc.itemDic.Add(this.itemID, this);
				this.gc.itemList.Add(this);
				this.itemCollider.enabled = true;
				this.itemHitboxCollider.enabled = true;
				this.isRealItem = true;
				this.fakeActive = true;
			}
			else
			{
				this.gc.wreckageList.Add(this);
			}
		}
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// Pooled activation: runs the base activation, registers the object if it is not yet listed,
	/// re-enables colliders and the shadow, then runs the same path as a real OnEnable.
	/// </summary>
	public override void FakeSetActive()
	{
		base.FakeSetActive();
		if (!this.gc.itemList.Contains(this))
		{
			this.itemID = this.gc.itemCount++;
			if (base.CompareTag("Item"))
			{
				this.gc.itemDic.Add(this.itemID, this);
				this.gc.itemList.Add(this);
			}
			else
			{
				this.gc.wreckageList.Add(this);
			}
		}
		this.itemCollider.enabled = true;
		this.itemHitboxCollider.enabled = true;
		this.shadowRenderer.enabled = true;
		this.OnEnable();
	}

	public override void FakeSetInactive()
	{
		base.FakeSetInactive();
		this.OnDisable();
	}

	/// <summary>
	/// Clients set themselves up here; the server calls FakeStart itself, for example from
	/// RecycleAwakeClient.
	/// </summary>
	private void Start()
	{
		if (!this.gc.serverPlayer)
		{
			this.FakeStart();
		}
	}

	/// <summary>
	/// Rebuilds the client-side InvItem from the shared fields and sets visuals and lists on both
	/// sides; on wreckage only the network id and lighting are handled.
	/// </summary>
	public void FakeStart()
	{
		this.didFakeStart = true;
		if (this.gc.multiplayerMode && base.CompareTag("Item"))
		{
			this.objectNetID = base.GetComponent<NetworkIdentity>().netId;
		}
		// Lighting is requested only until a light exists, after which hasLightTemp stays true for
		// this life.
		if (!this.hasLightTemp)
		{
			this.gc.spawnerMain.SetLighting(this);
		}
		if (this.lightTemp != null)
		{
			this.hasLightTemp = true;
		}
		// BearTrapPark gets a light twice the normal scale; every other item resets the scale to
		// 1.
		if (this.itemName == "BearTrapPark" && this.hasLightTemp)
		{
			this.lightTemp.tr.localScale = new Vector3(2f, 2f, 1f);
		}
		else if (this.hasLightTemp)
		{
			this.lightTemp.tr.localScale = Vector3.one;
		}
		if (!base.CompareTag("Wreckage"))
		{
			if (!this.gc.serverPlayer)
			{
				this.invItem = new InvItem();
				this.invItem.invItemName = this.itemName;
				this.invItem.invItemCount = this.itemCount;
				// The first content is added only if it is non-empty and not already present, so
				// repeated FakeStart calls do not duplicate it.
				if (this.firstContents != string.Empty && this.firstContents != null && !this.invItem.contents.Contains(this.firstContents))
				{
					this.invItem.contents.Add(this.firstContents);
				}
				this.invItem.SetupDetails(false);
				if (this.invItem.invItemName == "TossItem")
				{
					this.invItem.spriteName = this.spriteName;
					this.itemImageReal.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.objectRealsMaterial;
					this.itemImageReal.SetSprite(this.gc.spawnerMain.objectSprites, this.invItem.spriteName);
				}
				else
				{
					this.gc.spawnerMain.SpawnItemSprite(this.invItem, this.itemImageReal, this);
				}
				this.itemImageTransform.localPosition = Vector3.zero;
				// A freshly spilled item on land plays the jump unless noJump is set; an
				// underwater item floats; otherwise the animator is off and the sprite is centred.
				if (this.justSpilled && base.CompareTag("Item") && !this.underwater && !this.noJump)
				{
					this.animator.enabled = true;
					this.animator.Play("ItemJump 1", -1, 0f);
				}
				else if (this.underwater)
				{
					this.animator.enabled = true;
					if (!this.gc.loadComplete)
					{
						this.animator.Play("ItemFloat", -1, 0f);
					}
					else
					{
						this.animator.Play("ItemFloat", 0, UnityEngine.Random.Range(0f, 1f));
					}
				}
				else
				{
					this.animator.enabled = false;
					this.itemImageRealTransform.localPosition = Vector3.zero;
				}
				// -1 marks the item as lying on the ground rather than in an inventory slot.
				this.invItem.slotNum = -1;
				if (this.dangerous && !this.invItem.dontFlash)
				{
					this.objectSprite.dangerous = true;
				}
				if (this.flashingRepeatedly)
				{
					this.objectSprite.flashingRepeatedly = true;
				}
				// Resolves the owner from its network id, then makes the item ignore collisions
				// with the owner's body and item colliders so a dropped or thrown item does not
				// hit its owner at once.
				if (this.ownerID != NetworkInstanceId.Invalid)
				{
					GameObject gameObject = ClientScene.FindLocalObject(this.ownerID);
					if (gameObject != null)
					{
						this.owner = gameObject.GetComponent<Agent>();
					}
				}
				if (this.owner != null)
				{
					Physics2D.IgnoreCollision(base.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), this.owner.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), true);
					Physics2D.IgnoreCollision(base.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), this.owner.tr.Find("AgentItemCollider").GetComponent<BoxCollider2D>().GetComponent<Collider2D>(), true);
				}
				if (this.clientActionsAfterDrop)
				{
					this.ActionsAfterDrop();
				}
				if (!this.cantPickUp)
				{
					this.SetCantPickUp(false);
				}
			}
			if (base.CompareTag("Item"))
			{
				// On the server a rechargeable item holding more than one count starts counting
				// down; see RechargeItem2.
				if (this.gc.serverPlayer && this.invItem != null && this.invItem.rechargeAmount > 0 && this.invItem.invItemCount > 1)
				{
					this.RechargeItem();
				}
				if (this.invItem.noShadow)
				{
					this.shadowTr.GetComponent<MeshRenderer>().enabled = false;
				}
				else
				{
					this.shadowTr.GetComponent<MeshRenderer>().enabled = true;
				}
				if (this.invItem.itemType == "NonItem")
				{
					this.SetCantPickUp(true);
				}
				// Weapons and money are considered for the controller's lists after a delay; see
				// DetermineIfOnList.
				if (this.invItem.invItemName == "Money" || this.invItem.isWeapon)
				{
					if (this.go.activeSelf)
					{
						base.StartCoroutine(this.DetermineIfOnList());
					}
				}
				MeshRenderer component = this.itemImageReal.GetComponent<MeshRenderer>();
				// Items hidden from the local player by RogueVisionCheck are made invisible
				// together with their shadow and lights.
				if (!this.RogueVisionCheck())
				{
					this.rogueVisionSeen = false;
					this.rogueVisionInvisible = true;
					component.enabled = false;
					this.shadowTr.GetComponent<MeshRenderer>().enabled = false;
					if (this.lightTemp != null)
					{
						this.lightTemp.GetComponent<MeshRenderer>().enabled = false;
					}
					if (this.lightReal != null)
					{
						this.lightReal.gameObject.SetActive(false);
					}
				}
				else if (!component.enabled)
				{
					component.enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// After two seconds, if the item is still active and has not fallen in a hole, adds it to
	/// weaponList or moneyList, unless it was dropped by a player agent; weapons must be real,
	/// pickable and have a count above zero, and neither list gets duplicates.
	/// </summary>
	public IEnumerator DetermineIfOnList()
	{
		yield return new WaitForSeconds(2f);
		if (this.go.activeSelf && !this.fellInHole)
		{
			bool flag = true;
			if (this.source != null && this.source.isAgent && this.source.playfieldObjectAgent.isPlayer != 0)
			{
				flag = false;
			}
			if (flag)
			{
				if (this.invItem.isWeapon && !this.invItem.Categories.Contains("NotRealWeapons") && !this.invItem.Categories.Contains("NPCsCantPickUp") && this.invItem.invItemCount > 0 && !this.cantPickUp)
				{
					if (!this.gc.weaponList.Contains(this))
					{
						this.gc.weaponList.Add(this);
					}
				}
				else if (this.invItem.invItemName == "Money" && !this.gc.moneyList.Contains(this))
				{
					this.gc.moneyList.Add(this);
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Undoes the IgnoreCollision calls made for the owner; it runs once, because canHitOwner stays
	/// true afterwards until something clears it.
	/// </summary>
	public void SetCanHitOwner()
	{
		if (!this.canHitOwner)
		{
			if (this.owner != null)
			{
				Physics2D.IgnoreCollision(this.myCollider2D, this.owner.myCollider2D, false);
				Physics2D.IgnoreCollision(this.myCollider2D, this.owner.agentItemCollider, false);
			}
			this.canHitOwner = true;
		}
	}

	/// <summary>
	/// Any contact restores collisions with the owner; the rest runs only for real items that are
	/// moving and not freshly spilled, and branches on the tag of what was hit.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D other)
	{
		this.SetCanHitOwner();
		if (this.rb.velocity.magnitude > 0.001f && !this.justSpilled && this.isRealItem)
		{
			Noise noise = null;
			if (this.gc.serverPlayer)
			{
				// Layer 19 is the thrown layer set by UpdateItem: a thrown item makes a louder
				// noise and always sounds, while a loose item only sounds above speed 4 and after
				// its first 0.1 seconds.
				if (this.go.layer == 19)
				{
					noise = this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.thrower);
					if (this.isRealItem)
					{
						if (!other.collider.CompareTag("AgentItemCollider") || !this.invItem.noSoundOnAgentHit)
						{
							this.gc.audioHandler.Play(this, "ItemHitItem");
						}
						this.TouchAnything(null);
					}
				}
				else
				{
					noise = this.gc.spawnerMain.SpawnNoise(this.tr.position, 0f, null, null, this.thrower);
					if (this.isRealItem)
					{
						if (this.rb.velocity.magnitude > 4f && (!other.collider.CompareTag("AgentItemCollider") || !this.invItem.noSoundOnAgentHit) && this.timeSinceSpawn > 0.1f)
						{
							this.gc.audioHandler.Play(this, "ItemHitItem");
						}
						this.TouchAnything(null);
					}
				}
			}
			if (other.collider.CompareTag("Agent"))
			{
				Agent component = other.collider.GetComponent<Agent>();
				// Only one machine acts on each agent: the server ignores remote players and a
				// client handles only its own local player.
				if (this.gc.serverPlayer && component.isPlayer > 0 && !component.localPlayer)
				{
					return;
				}
				if (!this.gc.serverPlayer && !component.localPlayer)
				{
					return;
				}
				// Walking into an item passes the agent to TouchMe unless the agent is jumping,
				// dead or ignores floor hazards.
				if (!component.statusEffects.hasTrait("DontTriggerFloorHazards") && !component.jumped && !component.dead)
				{
					this.TouchMe(component);
				}
			}
			else if (other.collider.CompareTag("ObjectReal") || other.collider.CompareTag("MovingObjectItemCollider"))
			{
				// Both plain objects and moving-object item colliders lead to an ObjectReal, the
				// latter on the collider's parent; only the server handles these.
				ObjectReal objectReal = null;
				if (!this.gc.serverPlayer)
				{
					return;
				}
				if (other.collider.CompareTag("ObjectReal"))
				{
					objectReal = other.collider.GetComponent<ObjectReal>();
				}
				else
				{
					objectReal = other.collider.transform.parent.GetComponent<ObjectReal>();
				}
				if (noise != null)
				{
					noise.transform.position = objectReal.FindDamageNoisePos(objectReal.tr.position);
				}
				if (!objectReal.notRealObject)
				{
					// The item reacts to solid objects and to windows; other objects that bullets
					// pass through are ignored.
					if (!objectReal.bulletsCanPass || !(objectReal.objectName != "Window"))
					{
						this.TouchMe(objectReal);
						// Only a thrown item damages the object, and it damages itself only
						// against objects bullets cannot pass.
						if (this.go.layer == 19)
						{
							objectReal.Damage(this);
							if (objectReal.destroying || objectReal.justDamaged)
							{
								this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", objectReal.tr.position, this.tr.eulerAngles.z);
								if (this.thrower != null && this.thrower.isPlayer > 0 && this.thrower.localPlayer)
								{
									this.gc.ScreenShake(0.2f, 80f, objectReal.tr.position, this.thrower);
									this.gc.FreezeFrames(1);
								}
							}
							if (!objectReal.bulletsCanPass)
							{
								this.Damage(objectReal);
							}
							if (this.thrower != null)
							{
								this.gc.OwnCheck(this.thrower, other.gameObject, "Normal", 1);
							}
						}
					}
				}
			}
			else if (other.collider.CompareTag("AgentItemCollider"))
			{
				Agent component2 = other.collider.transform.parent.GetComponent<Agent>();
				if (this.gc.serverPlayer && component2.isPlayer > 0 && !component2.localPlayer)
				{
					return;
				}
				if (!this.gc.serverPlayer && !component2.localPlayer)
				{
					return;
				}
				// A thrown item reaching an agent's item collider: flag is false when the
				// thrower's alignment check rules the target out, and then the agent takes no
				// damage but is still knocked back.
				if (!component2.ghost && this.invItem.itemType != "NonItem")
				{
					bool flag = true;
					if (this.thrower != null)
					{
						flag = this.thrower.DontHitAlignedCheck(component2);
					}
					if (!component2.dead && flag)
					{
						this.TouchMe(component2);
					}
					if (!component2.dead)
					{
						if (flag)
						{
							component2.Damage(this);
						}
						if (this.isRealItem && !this.invItem.noSoundOnAgentHit)
						{
							this.gc.audioHandler.Play(this, "MeleeHitAgentSmallClients");
						}
						// Explode is called only when the earlier conditions hold; explosives blow
						// up and return true, while other items return false and shatter instead.
						if (this.thrower != null && flag && this.thrower.statusEffects.hasStatusEffect("KillerThrower") && !this.Explode())
						{
							this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
							this.DestroyMeFromClient();
						}
						if (!component2.disappeared && !component2.sleeping && component2.oma.sittingDir == 0)
						{
							// An item carrying an object knocks back with 12 instead of 6.
							if (this.itemObject != null)
							{
								component2.movement.KnockBackItem(this.go, 12f, this);
							}
							else
							{
								component2.movement.KnockBackItem(this.go, 6f, this);
							}
							this.gc.playerControl.Vibrate(component2.isPlayer, 0.1f, 0.075f);
						}
					}
					else if (!component2.disappeared && !component2.sleeping && component2.oma.sittingDir == 0)
					{
						// A dead agent is pushed by speed / 4 * 50, clamped to 0..150: speed 8
						// gives 100, speed 16 would give 200 and is clamped to 150.
						component2.movement.KnockBack(this.go, Mathf.Clamp(this.rb.velocity.magnitude / 4f * 50f, 0f, 150f), component2);
					}
					if (this.owner != null)
					{
						// Screen shake and freeze frames apply only when a local player is
						// involved, and are stronger when the hit has just killed the agent.
						if (component2.justDied && ((component2.isPlayer > 0 && component2.localPlayer) || (this.owner.isPlayer > 0 && this.owner.localPlayer)))
						{
							this.gc.ScreenShake(0.25f, 160f, component2.tr.position, this.thrower);
							this.gc.FreezeFrames(2);
						}
						else if ((component2.isPlayer > 0 && component2.localPlayer) || (this.owner.isPlayer > 0 && this.owner.localPlayer))
						{
							this.gc.ScreenShake(0.2f, 80f, component2.tr.position, this.thrower);
							this.gc.FreezeFrames(1);
						}
					}
					if (flag)
					{
						this.Damage(component2);
					}
					// An NPC hit by someone else's throw gains a strike against the thrower unless
					// dontHate is set or the thrower is invisible; in the tutorial, a rock instead
					// triggers the tutorial response. dontHate is cleared after every hit.
					if (!component2.dontHate && component2 != this.thrower && this.thrower != null && component2.isPlayer == 0)
					{
						if (this.gc.levelType == "Tutorial")
						{
							if (this.itemName == "Rock")
							{
								this.gc.tutorial.RockedResistanceLeader(component2);
							}
						}
						else if (!this.thrower.invisible)
						{
							component2.relationships.AddStrikes(this.thrower, 1);
						}
					}
					component2.dontHate = false;
				}
			}
			else if (other.collider.CompareTag("Wall"))
			{
				// Walls are handled only on the server: a thrown item damages itself, and any item
				// faster than 4 makes a sound and counts as touching something.
				if (!this.gc.serverPlayer)
				{
					return;
				}
				if (this.go.layer == 19)
				{
					this.Damage(null);
				}
				if (this.rb.velocity.magnitude > 4f)
				{
					this.gc.audioHandler.Play(this, "ItemHitItem");
					this.TouchAnything(null);
				}
			}
		}
	}

	public override void Damage(PlayfieldObject damagerObject)
	{
		this.Damage(damagerObject, false);
	}

	public override void Damage(PlayfieldObject damagerObject, bool fromClient)
	{
		base.Damage(damagerObject, fromClient);
		if (this.invItem.specialDamage)
		{
			this.SpecialDamage(damagerObject);
		}
		// Incendiary items react only while armed (dangerous or flashing) and only to sources
		// tagged Explosion, Fire or Bullet.
		if (this.invItem.incendiaryDamage && damagerObject != null && (this.dangerous || this.objectSprite.flashingRepeatedly) && (damagerObject.CompareTag("Explosion") || damagerObject.CompareTag("Fire") || damagerObject.CompareTag("Bullet")))
		{
			this.IncendiaryDamage(damagerObject);
		}
	}

	/// <summary>
	/// Arms an item as it is thrown: glow flags are cleared, then each kind of trap or explosive
	/// becomes unpickable, non-interactable and dangerous in its own way.
	/// </summary>
	public void ThrowAsWeapon()
	{
		this.objectSprite.useWithItemB[0] = false;
		this.objectSprite.useWithItemB[1] = false;
		this.objectSprite.useWithItemB[2] = false;
		this.objectSprite.useWithItemB[3] = false;
		switch (this.itemName)
		{
		case "BearTrap":
		case "BananaPeel":
		case "ParalyzerTrap":
			this.interactable = false;
			this.SetCantPickUp(true);
			this.objectSprite.dangerous = true;
			break;
		case "Grenade":
		case "GrenadeEMP":
		case "GrenadeKnocker":
		case "GrenadeDizzy":
			// Grenades get a one-second fuse; UpdateItem counts timer down and calls TimeRunOut,
			// which explodes them.
			this.timer = 1f;
			this.interactable = false;
			this.SetCantPickUp(true);
			this.danger = this.gc.spawnerMain.SpawnDanger(this, "Major", "Large");
			this.hasDanger = true;
			this.dangerPenaltyAmount = 0;
			this.danger.avoidInCombat = false;
			this.objectSprite.flashingRepeatedly = true;
			this.makeObjectsHaveColliders = true;
			// Items with makeObjectsHaveColliders are added here and removed again in DestroyMe2.
			this.gc.objectModifyEnvironmentList.Add(this);
			break;
		case "LandMine":
			this.interactable = false;
			this.SetCantPickUp(true);
			this.objectSprite.dangerous = true;
			this.makeObjectsHaveColliders = true;
			this.gc.objectModifyEnvironmentList.Add(this);
			break;
		case "MolotovCocktail":
			this.interactable = false;
			this.SetCantPickUp(true);
			this.danger = this.gc.spawnerMain.SpawnDanger(this, "Major", "Large");
			this.danger.avoidInCombat = false;
			this.hasDanger = true;
			this.makeObjectsHaveColliders = true;
			this.gc.objectModifyEnvironmentList.Add(this);
			break;
		case "StickyMine":
		case "TripMine":
			this.interactable = false;
			this.SetCantPickUp(true);
			this.danger = this.gc.spawnerMain.SpawnDanger(this, "Major", "Large");
			this.hasDanger = true;
			break;
		case "TossItem":
			this.interactable = false;
			this.SetCantPickUp(true);
			break;
		}
		// Copies the sprite's flags into the shared properties so clients see the item as
		// dangerous or flashing.
		if (this.objectSprite.dangerous)
		{
			this.dangerous = true;
		}
		if (this.objectSprite.flashingRepeatedly)
		{
			this.flashingRepeatedly = true;
		}
	}

	/// <summary>
	/// Effects of being hit, chosen by item name; most branches destroy the item through
	/// DestroyMeFromClient after playing their effect.
	/// </summary>
	public void SpecialDamage(PlayfieldObject damagerObject)
	{
		if ((this.invItem.invItemName == "Syringe" || (this.invItem.itemType == "Consumable" && this.invItem.Categories.Contains("Drugs"))) && damagerObject != null)
		{
			// Syringes and drug consumables damaged by an air conditioner become gas; damaged by a
			// water pump they poison the pump and its lake, or each lake in lakeList.
			if (damagerObject.objectName == "AirConditioner")
			{
				AirConditioner airConditioner = (AirConditioner)damagerObject;
				airConditioner.CreateGas(this.invItem);
				this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
				this.DestroyMeFromClient();
			}
			else if (damagerObject.objectName == "WaterPump")
			{
				WaterPump waterPump = (WaterPump)damagerObject;
				waterPump.SpreadPoisonStart(this.invItem, false);
				if (waterPump.lake != null)
				{
					waterPump.lake.SpreadPoisonStart(this.invItem, false, this.invItem.agent);
				}
				else if (waterPump.lakeList.Count > 0)
				{
					for (int i = 0; i < waterPump.lakeList.Count; i++)
					{
						waterPump.lakeList[i].SpreadPoisonStart(this.invItem, false, this.invItem.agent);
					}
				}
				this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
				this.DestroyMeFromClient();
			}
		}
		switch (this.invItem.invItemName)
		{
		case "BananaPeel":
			if (damagerObject != null && damagerObject.CompareTag("Agent"))
			{
				Agent agent = (Agent)damagerObject;
				if (!agent.dead && !agent.sleeping && agent.oma.sittingDir == 0 && !this.underwater && !agent.underWater)
				{
					agent.Trip(this);
					this.gc.audioHandler.Play(agent, "Slip");
					this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
					this.DestroyMeFromClient();
				}
			}
			break;
		case "BearTrap":
		case "BearTrapPark":
			if (damagerObject != null && damagerObject.CompareTag("Agent"))
			{
				Agent agent2 = (Agent)damagerObject;
				// Traps go off on a living agent or on one that died in this same hit.
				if (!agent2.dead || agent2.justDied)
				{
					this.invItem.addStatusEffect(agent2, this.owner);
					this.gc.audioHandler.Play(agent2, "BearTrapSnap");
					this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
					this.DestroyMeFromClient();
				}
			}
			break;
		case "Boombox":
			// A Boombox that has been placed (unpickable) stops: functional false ends
			// BoomboxPlay, and its noises and audio are removed.
			if (this.cantPickUp)
			{
				this.functional = false;
				this.animator.enabled = false;
				if (this.stateIndicator != null)
				{
					this.stateIndicator.StateIndicatorOff();
				}
				for (int j = 0; j < this.gc.noiseList.Count; j++)
				{
					if (this.gc.noiseList[j].playfieldObject != null && this.gc.noiseList[j].playfieldObject.objectName == "Boombox")
					{
						this.gc.noiseList[j].DestroyMe();
					}
				}
				this.StopItemAudio();
			}
			break;
		case "LandMine":
			// A land mine still in the air explodes only when hit by an agent.
			if (this.airborne)
			{
				if (damagerObject != null && damagerObject.playfieldObjectType == "Agent")
				{
					this.Explode();
				}
			}
			break;
		case "ParalyzerTrap":
			if (damagerObject != null && damagerObject.CompareTag("Agent"))
			{
				Agent agent2 = (Agent)damagerObject;
				if (!agent2.dead || agent2.justDied)
				{
					this.invItem.addStatusEffect(agent2, this.owner);
					this.gc.audioHandler.Play(agent2, "Paralyzer");
					this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
					// The paralyzed agent hates the owner by 5 only if it can see the owner.
					if (this.owner != null && agent2.movement.HasLOSAgent360(this.owner))
					{
						agent2.relationships.AddRelHate(this.owner, 5);
					}
					this.DestroyMeFromClient();
				}
			}
			break;
		case "Rock":
			if (damagerObject != null && damagerObject.CompareTag("Agent"))
			{
				Agent agent2 = (Agent)damagerObject;
				this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
				if (agent2.inhuman)
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", agent2.tr.position, this.tr.eulerAngles.z);
					// Each blood effect is spawned through spawnerMain and also through the player
					// agent's objectMultPlayfield.
					this.gc.playerAgent.objectMultPlayfield.SpawnParticleEffect("BloodHitYellow", agent2.tr.position, this.tr.eulerAngles.z, false, agent2);
				}
				else
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHit", agent2.tr.position, this.tr.eulerAngles.z);
					this.gc.playerAgent.objectMultPlayfield.SpawnParticleEffect("BloodHit", agent2.tr.position, this.tr.eulerAngles.z, false, agent2);
				}
				this.DestroyMeFromClient();
			}
			break;
		case "Shuriken":
			if (damagerObject != null && damagerObject.CompareTag("Agent"))
			{
				Agent agent2 = (Agent)damagerObject;
				this.gc.audioHandler.Play(agent2, "MeleeHitAgentCutSmallClients");
				this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.tr.position, this.tr.eulerAngles.z);
				if (agent2.inhuman)
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", agent2.tr.position, this.tr.eulerAngles.z);
					this.gc.playerAgent.objectMultPlayfield.SpawnParticleEffect("BloodHitYellow", agent2.tr.position, this.tr.eulerAngles.z, false, agent2);
				}
				else
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHit", agent2.tr.position, this.tr.eulerAngles.z);
					this.gc.playerAgent.objectMultPlayfield.SpawnParticleEffect("BloodHit", agent2.tr.position, this.tr.eulerAngles.z, false, agent2);
				}
				this.DestroyMeFromClient();
			}
			break;
		case "TossItem":
		{
			// A thrown object breaks on anything except another item, releasing its carried object
			// at the item's position and destroying both.
			bool flag = true;
			if (damagerObject != null && damagerObject.CompareTag("Item"))
			{
				flag = false;
			}
			if (flag)
			{
				if (this.itemObject != null)
				{
					if (damagerObject != null && damagerObject.CompareTag("Agent"))
					{
						Agent agent2 = (Agent)damagerObject;
						// Killing an agent with a thrown Gravestone unlocks an extra for the
						// throwing player, directly when local or by RPC in multiplayer.
						if (this.itemObject.objectName == "Gravestone" && agent2.dead && this.thrower != null)
						{
							if (this.thrower.localPlayer && this.thrower.isPlayer != 0)
							{
								this.gc.unlocks.DoUnlockEarly("KillWithGravestone", "Extra");
							}
							else if (this.gc.multiplayerMode && this.thrower.isPlayer != 0)
							{
								this.thrower.objectMult.CallRpcUnlockEarly("KillWithGravestone", "Extra");
							}
						}
						if (this.itemObject.itemObjectStatusEffect != string.Empty && this.itemObject.itemObjectStatusEffect != null)
						{
							agent2.statusEffects.AddStatusEffect(this.itemObject.itemObjectStatusEffect, this.thrower);
						}
						// A 20 percent roll makes the agent Dizzy; if it fails, a separate 5
						// percent roll gives DizzyB.
						if (this.gc.percentChance(20))
						{
							agent2.statusEffects.AddStatusEffect("Dizzy", null);
						}
						else if (this.gc.percentChance(5))
						{
							agent2.statusEffects.AddStatusEffect("DizzyB", null);
						}
					}
					this.itemObject.tr.position = this.tr.position;
					this.itemObject.DestroyMe(this.owner);
					this.gc.OwnCheck(this.owner, this.itemObject.go, "Normal", 1);
					this.itemObject = null;
					this.hasItemObject = false;
				}
				this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, this, null);
				this.DestroyMeFromClient();
			}
			break;
		}
		}
	}

	/// <summary>
	/// Only the Boombox has looping audio to stop.
	/// </summary>
	public void StopItemAudio()
	{
		if (this.invItem != null)
		{
			string invItemName = this.invItem.invItemName;
			if (invItemName != null)
			{
				if (invItemName == "Boombox")
				{
					this.gc.audioHandler.StopOnClients(this, "Boombox");
				}
			}
		}
	}

	/// <summary>
	/// Armed explosives hit by fire, explosions or bullets explode at once.
	/// </summary>
	public void IncendiaryDamage(PlayfieldObject damagerObject)
	{
		switch (this.invItem.invItemName)
		{
		case "Grenade":
			this.Explode();
			break;
		case "GrenadeEMP":
			this.Explode();
			break;
		case "GrenadeKnocker":
			this.Explode();
			break;
		case "GrenadeDizzy":
			this.Explode();
			break;
		case "SlaveHelmet":
			this.Explode();
			break;
		case "LandMine":
			this.Explode();
			break;
		case "MolotovCocktail":
			this.Explode();
			break;
		}
	}

	/// <summary>
	/// Called by UpdateItem when the fuse timer reaches zero.
	/// </summary>
	public void TimeRunOut()
	{
		switch (this.invItem.invItemName)
		{
		case "Grenade":
			this.Explode();
			break;
		case "GrenadeEMP":
			this.Explode();
			break;
		case "GrenadeKnocker":
			this.Explode();
			break;
		case "GrenadeDizzy":
			this.Explode();
			break;
		case "TimeBomb":
			this.Explode();
			break;
		}
	}

	/// <summary>
	/// Spawns the explosion that matches the item name, credits it to the owner and destroys the
	/// item; returns true only if an explosion was made. didExplode is set before the switch, so
	/// even a name with no explosion cannot try again this life.
	/// </summary>
	public bool Explode()
	{
		if (!this.didExplode)
		{
			this.didExplode = true;
			switch (this.itemName)
			{
			case "Grenade":
			{
				Explosion explosion = this.gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Normal", false, -1, false, true);
				explosion.agent = this.owner;
				this.DestroyMeFromClient();
				return true;
			}
			case "GrenadeEMP":
			{
				Explosion explosion = this.gc.spawnerMain.SpawnExplosion(this, this.tr.position, "EMP", false, -1, false, true);
				explosion.agent = this.owner;
				this.DestroyMeFromClient();
				return true;
			}
			case "GrenadeKnocker":
			{
				Explosion explosion = this.gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Knocker", false, -1, false, true);
				explosion.agent = this.owner;
				this.DestroyMeFromClient();
				return true;
			}
			case "GrenadeDizzy":
			{
				Explosion explosion = this.gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Dizzy", false, -1, false, true);
				explosion.agent = this.owner;
				this.DestroyMeFromClient();
				return true;
			}
			case "TimeBomb":
			{
				Explosion explosion = this.gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Huge", false, -1, false, true);
				explosion.agent = this.owner;
				explosion.realSource = this;
				this.DestroyMeFromClient();
				return true;
			}
			case "LandMine":
			{
				Explosion explosion;
				// On clients the land mine's explosion is spawned with its last argument false, on
				// the server with true.
				if (this.gc.serverPlayer)
				{
					explosion = this.gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Normal", false, -1, false, true);
				}
				else
				{
					explosion = this.gc.spawnerMain.SpawnExplosion(this, this.tr.position, "Normal", false, -1, false, false);
				}
				explosion.agent = this.owner;
				explosion.realSource = this;
				this.DestroyMeFromClient();
				return true;
			}
			case "MolotovCocktail":
			{
				Explosion explosion = this.gc.spawnerMain.SpawnExplosion(this, this.tr.position, "FireBomb", false, -1, false, true);
				explosion.agent = this.owner;
				this.DestroyMeFromClient();
				return true;
			}
			default:
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Only clears hitCauser if no later call has replaced it during the two seconds.
	/// </summary>
	public IEnumerator HitCauserCoroutine(Agent causerAgent)
	{
		this.hitCauser = causerAgent;
		yield return new WaitForSeconds(2f);
		if (this.hitCauser == causerAgent)
		{
			this.hitCauser = null;
		}
		yield break;
	}

	/// <summary>
	/// Sets the shared pickup flag and the four useWithItemB glow flags; when the item becomes
	/// pickable while object glow is disabled, the glow flags are left as they were.
	/// </summary>
	public void SetCantPickUp(bool type)
	{
		this.cantPickUp = type;
		if (type)
		{
			this.objectSprite.useWithItemB[0] = false;
			this.objectSprite.useWithItemB[1] = false;
			this.objectSprite.useWithItemB[2] = false;
			this.objectSprite.useWithItemB[3] = false;
		}
		else if (!this.gc.objectGlowDisabled)
		{
			this.objectSprite.useWithItemB[0] = true;
			this.objectSprite.useWithItemB[1] = true;
			this.objectSprite.useWithItemB[2] = true;
			this.objectSprite.useWithItemB[3] = true;
		}
	}

	/// <summary>
	/// Emits a distracting noise of strength 3 once per second for as long as the Boombox stays
	/// functional.
	/// </summary>
	public IEnumerator BoomboxPlay()
	{
		float createNoiseIn = 1f;
		while (this.functional)
		{
			createNoiseIn -= Time.deltaTime;
			if (createNoiseIn <= 0f)
			{
				Noise noise = this.gc.spawnerMain.SpawnNoise(this.tr.position, 3f, this, null);
				noise.distraction = true;
				createNoiseIn = 1f;
			}
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Contact trigger for armed items outside cinematics: banana peels and traps need to be on the
	/// ground and placed (unpickable), a land mine only needs to be on the ground, and a molotov
	/// needs both.
	/// </summary>
	public void TouchMe(PlayfieldObject playfieldObject)
	{
		if (this.dangerous && !this.gc.cinematic)
		{
			switch (this.invItem.invItemName)
			{
			case "BananaPeel":
				if (!this.airborne && this.cantPickUp)
				{
					if (playfieldObject.playfieldObjectType == "Agent" || playfieldObject.playfieldObjectType == "Item")
					{
						this.Damage(playfieldObject);
					}
				}
				break;
			case "BearTrap":
			case "BearTrapPark":
			case "ParalyzerTrap":
				if (!this.airborne && this.cantPickUp && playfieldObject.playfieldObjectType == "Agent")
				{
					// Traps damage the agent and then themselves, so SpecialDamage applies the
					// trap effect and removes the trap.
					playfieldObject.Damage(this);
					this.Damage(playfieldObject);
				}
				break;
			case "LandMine":
				if (!this.airborne)
				{
					if (playfieldObject.playfieldObjectType == "Agent" || playfieldObject.playfieldObjectType == "Item")
					{
						this.Explode();
					}
				}
				break;
			case "MolotovCocktail":
				if (!this.airborne && this.cantPickUp)
				{
					if (playfieldObject.playfieldObjectType == "Agent" || playfieldObject.playfieldObjectType == "Item")
					{
						this.Explode();
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// A placed molotov explodes on contact with anything except a window, outside cinematics.
	/// </summary>
	public void TouchAnything(PlayfieldObject playfieldObject)
	{
		if (playfieldObject != null && playfieldObject.objectName == "Window")
		{
			return;
		}
		if (!this.gc.cinematic)
		{
			if (this.invItem.invItemName == "MolotovCocktail" && this.cantPickUp)
			{
				this.Explode();
			}
		}
	}

	/// <summary>
	/// Called by UpdateItem when a thrown item lands; a placed molotov explodes on landing.
	/// </summary>
	public void LandOnGround()
	{
		if (!this.gc.cinematic)
		{
			if (this.invItem.invItemName == "MolotovCocktail" && this.cantPickUp)
			{
				this.Explode();
			}
		}
	}

	/// <summary>
	/// On clients, asks the server to destroy the item by network id and hides it at once; the
	/// server destroys it directly.
	/// </summary>
	public void DestroyMeFromClient()
	{
		if (!this.gc.serverPlayer)
		{
			Debug.Log("CmdDestroyItemFromClient " + this);
			this.gc.playerAgent.objectMult.CallCmdDestroyItemFromClient(this.objectNetID);
			this.destroyingFromClient = true;
			this.go.SetActive(false);
		}
		else
		{
			this.DestroyMe();
		}
	}

	/// <summary>
	/// Stops the item and starts DestroyMe2 once per life; an inactive object is processed only
	/// when the client has already hidden it.
	/// </summary>
	public override void DestroyMe()
	{
		this.rb.velocity = Vector2.zero;
		if (this.go.activeSelf || this.destroyingFromClient)
		{
			if (!this.destroySafeguard)
			{
				if (this.destroyingFromClient)
				{
					// The object is reactivated because Unity cannot start a coroutine on an
					// inactive GameObject.
					this.go.SetActive(true);
				}
				this.destroySafeguard = true;
				base.StartCoroutine("DestroyMe2");
			}
		}
	}

	/// <summary>
	/// Finishes destruction: rescues key items, flashes the item, checks quests that depend on it,
	/// clears lists and flags, then calls the base DestroyMe last.
	/// </summary>
	public IEnumerator DestroyMe2()
	{
		bool dontDestroyKeyItem = false;
		// Keys, key cards and safe combinations lost on the server outside a pickup or level
		// change are respawned next to a player instead of being lost.
		if (this.gc.serverPlayer && !this.pickingUp && !this.destroyedForReal && this.gc.loadComplete && !this.gc.levelTransitioning && (this.invItem.invItemName == "Key" || this.invItem.invItemName == "KeyCard" || this.invItem.invItemName == "SafeCombination"))
		{
			dontDestroyKeyItem = true;
		}
		// During a level change colliders go off but the body stays non-kinematic; a rescued key
		// item skips this so its colliders remain.
		if (this.gc.levelTransitioning)
		{
			this.SetupDestroyStuff(false);
		}
		else if (!dontDestroyKeyItem)
		{
			this.SetupDestroyStuff(true);
		}
		this.animator.enabled = false;
		this.itemImageRealTransform.localPosition = Vector3.zero;
		base.CancelInvoke();
		this.StopItemAudio();
		if (this.stateIndicator != null)
		{
			this.stateIndicator.StateIndicatorOff();
		}
		this.itemHitbox.transform.localScale = Vector3.one;
		// On the server, items that are not picked up, fallen, wreckage or factory objects flash
		// for 0.05 seconds before vanishing.
		if (!this.pickingUp && !this.fellInHole && this.gc.serverPlayer && !this.gc.levelTransitioning && !base.CompareTag("Wreckage") && this.itemName != "FactoryObject")
		{
			if (this.gc.serverPlayer || this.cantPickUp)
			{
				this.objectSprite.Flash();
				yield return new WaitForSeconds(0.05f);
				this.objectSprite.flashTime = 0f;
				this.objectSprite.SetHighlight("Off");
			}
		}
		// For a quest whose target is this item, the quest fails when no player holds it; in
		// multiplayer the inventories are checked up to three more times, one second apart, before
		// failing.
		if (this.invItem.questItem && this.gc.serverPlayer && !this.gc.levelTransitioning)
		{
			foreach (Quest myQ in this.gc.quests.mainQuestList)
			{
				if (this.invItem.invItemName == myQ.questTargetName1)
				{
					Debug.Log("Destroyed Quest Item: " + this.invItem.invItemName + " - " + myQ.questType);
					bool failed = true;
					for (int j = 0; j < this.gc.playerAgentList.Count; j++)
					{
						Debug.Log(string.Concat(new object[]
						{
							"Checking player: ",
							this.gc.playerAgentList[j],
							" - ",
							this.gc.playerAgentList[j].inventory.InvItemList.Count
						}));
						if (this.gc.playerAgentList[j].inventory.HasItem(this.invItem.invItemName))
						{
							failed = false;
						}
					}
					Debug.Log("Failed? 1: " + failed);
					// FindBombs quests count destroyed bombs instead of failing: the owner's
					// player slot (isPlayer - 1) is incremented, or slot 0 when there is no player
					// owner.
					if (myQ.questType == "FindBombs")
					{
						if (failed || !this.pickingUp)
						{
							bool flag = false;
							if (this.owner != null && this.owner.isPlayer > 0)
							{
								myQ.itemsDestroyed[this.owner.isPlayer - 1]++;
								flag = true;
							}
							if (!flag)
							{
								myQ.itemsDestroyed[0]++;
							}
						}
						failed = false;
					}
					if (failed)
					{
						if (this.gc.multiplayerMode)
						{
							yield return new WaitForSeconds(1f);
							for (int k = 0; k < this.gc.playerAgentList.Count; k++)
							{
								if (this.gc.playerAgentList[k].inventory.HasItem(this.invItem.invItemName))
								{
									failed = false;
								}
							}
							Debug.Log("Failed? 2: " + failed);
							if (failed)
							{
								yield return new WaitForSeconds(1f);
								for (int l = 0; l < this.gc.playerAgentList.Count; l++)
								{
									if (this.gc.playerAgentList[l].inventory.HasItem(this.invItem.invItemName))
									{
										failed = false;
									}
								}
								Debug.Log("Failed? 3: " + failed);
								if (failed)
								{
									yield return new WaitForSeconds(1f);
									for (int m = 0; m < this.gc.playerAgentList.Count; m++)
									{
										if (this.gc.playerAgentList[m].inventory.HasItem(this.invItem.invItemName))
										{
											failed = false;
										}
									}
									Debug.Log("Failed? 4: " + failed);
								}
							}
						}
						if (failed)
						{
							this.gc.quests.SetQuestProgress(myQ, "Failed", "FailLostItem");
							this.gc.quests.StartFailedCoroutine(myQ);
						}
					}
				}
			}
		}
		if (dontDestroyKeyItem)
		{
			// Finds the nearest living, non-ghost player (falling back to playerAgent) and spawns
			// a pickable copy of the item 0.32 to 0.96 units from them.
			float num2 = 1000000f;
			Agent agent = this.gc.playerAgent;
			for (int n = 0; n < this.gc.playerAgentList.Count; n++)
			{
				if (Vector2.Distance(this.gc.playerAgentList[n].tr.position, this.tr.position) < num2 && !this.gc.playerAgentList[n].dead && !this.gc.playerAgentList[n].ghost)
				{
					agent = this.gc.playerAgentList[n];
					num2 = Vector2.Distance(agent.tr.position, this.tr.position);
				}
			}
			Vector2 vector = this.gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 0.96f, true, false);
			Item item = this.gc.spawnerMain.SpawnItem(vector, this.invItem);
			item.SetCantPickUp(false);
			this.gc.spawnerMain.SpawnParticleEffect("Spawn", item.tr.position, 0f);
			this.gc.audioHandler.Play(item, "Spawn");
			base.StartCoroutine(this.EnableCollidersAgain());
		}
		if (this.makeObjectsHaveColliders)
		{
			this.gc.objectModifyEnvironmentList.Remove(this);
		}
		// Restores the shared items material and clears both hitbox lists and the shared danger
		// flags before the object goes back.
		this.itemImageTransform.GetComponent<Renderer>().sharedMaterial = this.gc.spawnerMain.itemsMaterial;
		if (this.itemHitbox != null)
		{
			this.itemHitbox.objectList.Clear();
		}
		if (this.itemHitboxStay != null)
		{
			this.itemHitboxStay.objectList.Clear();
		}
		this.flashingRepeatedly = false;
		this.dangerous = false;
		if (this.movement != null)
		{
			this.movement.SetPhysics("Normal");
		}
		base.DestroyMe();
		yield break;
	}

	/// <summary>
	/// Waits one frame before turning the colliders and dynamic physics back on.
	/// </summary>
	public IEnumerator EnableCollidersAgain()
	{
		yield return null;
		this.itemCollider.enabled = true;
		this.objectSprite.itemHitbox.enabled = true;
		this.rb.isKinematic = false;
		yield break;
	}

	/// <summary>
	/// Dims the item's light to alpha 96, disables both colliders, optionally freezes the body,
	/// stops any attached particles and puts out an attached fire.
	/// </summary>
	public void SetupDestroyStuff(bool makeKinematic)
	{
		if (this.hasLightTemp)
		{
			Color32 color = this.lightTemp.fancyLight.Color;
			this.lightTemp.fancyLight.Color = new Color32(color.r, color.g, color.b, 96);
		}
		this.itemCollider.enabled = false;
		this.objectSprite.itemHitbox.enabled = false;
		this.rb.isKinematic = makeKinematic;
		if (this.attachedParticleEffect != null)
		{
			this.attachedParticleEffect.GetComponent<ParticleSystem>().Stop();
		}
		if (this.fire != null && !this.fire.destroying)
		{
			this.fire.tr.SetParent(this.gc.firesNest.transform);
			this.fire.timeLeft = 0f;
			this.fire.DestroyMe();
		}
	}

	/// <summary>
	/// Destroys the item after one second unless it is already being destroyed.
	/// </summary>
	public IEnumerator DestroyInSecond()
	{
		yield return new WaitForSeconds(1f);
		if (!this.destroying)
		{
			this.DestroyMe();
		}
		yield break;
	}

	/// <summary>
	/// Lowers the alpha of the item's light near other lights: it starts at 96 and each nearby
	/// item, dead agent or ambient light can reduce it; the result is only written back when it
	/// changes.
	/// </summary>
	private void SetLightBrightness()
	{
		if (this.onCamera)
		{
			Color32 color = this.lightTemp.fancyLight.Color;
			color = new Color32(color.r, color.g, color.b, 96);
			int num = (int)color.a;
			List<Item> itemList = this.gc.itemList;
			for (int i = 0; i < itemList.Count; i++)
			{
				Item item = itemList[i];
				// Another on-camera item within 1.28 units dims the light: from 96, 96 / 1.2 = 80,
				// clamped to 20..100.
				if (item.itemID != this.itemID && item.onCamera && this.curPosition.x - 3.2f < item.curPosition.x && this.curPosition.x + 3.2f > item.curPosition.x && this.curPosition.y - 3.2f < item.curPosition.y && this.curPosition.y + 3.2f > item.curPosition.y && Vector2.Distance(this.curPosition, item.curPosition) < 1.28f)
				{
					num = (int)Mathf.Clamp((float)color.a / 1.2f, 20f, 100f);
					color = this.lightTemp.fancyLight.Color;
				}
			}
			List<Agent> activeBrainAgentList = this.gc.activeBrainAgentList;
			for (int j = 0; j < activeBrainAgentList.Count; j++)
			{
				Agent agent = activeBrainAgentList[j];
				// A dead agent within 2 units dims it by distance to a point 0.28 below the agent:
				// at 0.5 units num4 = 50, so 96 - |50 - 100| = 46; at 1 unit or more num4 = 100
				// and nothing changes.
				if (agent.dead && agent.onCamera && this.curPosition.x - 3.2f < agent.curPosX && this.curPosition.x + 3.2f > agent.curPosX && this.curPosition.y - 3.2f < agent.curPosY && this.curPosition.y + 3.2f > agent.curPosY)
				{
					float num2 = Vector2.Distance(this.curPosition, agent.curPosLateUpdate);
					if (num2 < 2f)
					{
						Vector2 v = new Vector3(agent.curPosX, agent.curPosY - 0.28f);
						float num3 = Vector2.Distance(this.curPosition, v);
						if (this.hasLightTemp)
						{
							color = this.lightTemp.fancyLight.Color;
						}
						float num4 = Mathf.Clamp(num3 * 100f, 20f, 100f);
						num4 = Mathf.Clamp((float)num - Mathf.Abs(num4 - 100f), 20f, 100f);
						num = (int)num4;
						if (this.hasLightTemp)
						{
							color = this.lightTemp.fancyLight.Color;
						}
					}
				}
			}
			List<LightReal> lightRealsAmbientList = this.gc.lightRealsAmbientList;
			for (int k = 0; k < lightRealsAmbientList.Count; k++)
			{
				LightReal lightReal = lightRealsAmbientList[k];
				// An ambient light within 12 units dims it, with a reach of 2.5 for lights of
				// scale 6 and 5 otherwise: at 1 unit from a scale-6 light, 40 gives 96 - |40 - 96|
				// = 40; from 2.4 units on, that light removes nothing.
				if (this.curPosition.x - 12f < lightReal.curPosX && this.curPosition.x + 12f > lightReal.curPosX && this.curPosition.y - 12f < lightReal.curPosY && this.curPosition.y + 12f > lightReal.curPosY)
				{
					float num5 = Vector2.Distance(this.curPosition, lightReal.curPosition);
					if (num5 < 12f)
					{
						float num6 = 0f;
						if (lightReal.tr.localScale.x == 6f)
						{
							num6 = Mathf.Clamp(num5 / 2.5f * 100f, 0f, 96f);
						}
						else
						{
							num6 = Mathf.Clamp(num5 / 5f * 100f, 0f, 96f);
						}
						num6 = Mathf.Clamp((float)num - Mathf.Abs(num6 - 96f), 0f, 96f);
						num = (int)num6;
					}
				}
			}
			if (this.oldLightAlpha != num)
			{
				this.lightTemp.fancyLight.alphaChanged = true;
				this.oldLightAlpha = num;
				this.lightTemp.fancyLight.Color = new Color32(color.r, color.g, color.b, (byte)num);
			}
		}
	}

	/// <summary>
	/// Starts the countdown that lowers a recharging item's count on the ground.
	/// </summary>
	public void RechargeItem()
	{
		base.StartCoroutine(this.RechargeItem2());
	}

	/// <summary>
	/// Lowers invItemCount by one each second until it reaches 1, refreshing inventory slots each
	/// time; a count of 4 reaches 1 after three seconds, and pickup or destroyedForReal ends the
	/// loop.
	/// </summary>
	private IEnumerator RechargeItem2()
	{
		for (;;)
		{
			if (this.invItem.invItemCount > 1)
			{
				yield return new WaitForSeconds(1f);
				if (this.invItem.invItemCount > 1 && !this.pickingUp && !this.destroyedForReal)
				{
					this.gc.mainGUI.invInterface.DirtySlots();
					this.invItem.invItemCount--;
				}
			}
			if (this.invItem.invItemCount <= 1 || (this.pickingUp || this.destroyedForReal))
			{
				break;
			}
		}
		yield break;
	}

	/// <summary>
	/// Drops the item into a hole: tells clients by RPC in multiplayer, nudges it on the server,
	/// disables its colliders, plays the fall animation and plays one of two sounds depending on
	/// cantPickUp.
	/// </summary>
	public void FallInHole(Hole myHole)
	{
		if (this.gc.multiplayerMode && this.gc.serverPlayer)
		{
			this.objectMultItem.CallRpcFallInHole();
		}
		this.fellInHole = true;
		if (this.gc.serverPlayer)
		{
			base.StartCoroutine(this.TemporarilyStopBeforeFalling(myHole));
		}
		this.SetupDestroyStuff(false);
		this.animator.enabled = true;
		this.animator.Play("ItemFall", 0, 0f);
		// On the server, keys, key cards, safe combinations and quest items stored in a carried
		// object are spilled out before that object is made non-functional; any exception from
		// that call is ignored.
		if (this.itemObject != null && this.gc.serverPlayer)
		{
			if (this.itemObject.objectInvDatabase != null)
			{
				for (int i = 0; i < this.itemObject.objectInvDatabase.InvItemList.Count; i++)
				{
					InvItem invItem = this.itemObject.objectInvDatabase.InvItemList[i];
					if (invItem.invItemName == "Key" || invItem.invItemName == "KeyCard" || invItem.invItemName == "SafeCombination" || invItem.questItem)
					{
						this.gc.spawnerMain.SpillItem(this.tr.position, invItem);
					}
				}
			}
			try
			{
				this.itemObject.MakeNonFunctional();
			}
			catch
			{
			}
		}
		if (this.cantPickUp)
		{
			this.gc.audioHandler.Play(this, "ItemFallInHoleSmall");
		}
		else
		{
			this.gc.audioHandler.Play(this, "ItemFallInHole");
		}
	}

	/// <summary>
	/// Holds the item with drag 100 for one frame, then restores drag and pushes it inward from
	/// whichever edge of the hole it is near.
	/// </summary>
	public IEnumerator TemporarilyStopBeforeFalling(PlayfieldObject myHole)
	{
		float originalDrag = this.rb.drag;
		this.rb.drag = 100f;
		yield return null;
		this.rb.drag = originalDrag;
		Vector2 pushDirection = new Vector2(0f, 0f);
		Vector2 holeSize = myHole.GetComponent<BoxCollider2D>().size;
		// Edge margins are 0.16 from the top and bottom and 0.32 from the sides; the push is 200
		// downward from the top, 20 upward from the bottom and 50 sideways, each along a single
		// axis so normalized gives a unit vector.
		if (this.tr.position.y > myHole.tr.position.y + (holeSize.y / 2f - 0.16f))
		{
			pushDirection -= Vector2.up;
			this.rb.AddForce(pushDirection.normalized * 200f);
		}
		else if (this.tr.position.y < myHole.tr.position.y - (holeSize.y / 2f - 0.16f))
		{
			pushDirection += Vector2.up;
			this.rb.AddForce(pushDirection.normalized * 20f);
		}
		else if (this.tr.position.x > myHole.tr.position.x + (holeSize.x / 2f - 0.32f))
		{
			pushDirection -= Vector2.right;
			this.rb.AddForce(pushDirection.normalized * 50f);
		}
		else if (this.tr.position.x < myHole.tr.position.x - (holeSize.x / 2f - 0.32f))
		{
			pushDirection += Vector2.right;
			this.rb.AddForce(pushDirection.normalized * 50f);
		}
		yield break;
	}

	/// <summary>
	/// Runs when an item is dropped: a Boombox starts playing once per life, and a TimeBomb is
	/// armed with a ten-second fuse and a large danger area.
	/// </summary>
	public void ActionsAfterDrop()
	{
		switch (this.itemName)
		{
		case "Boombox":
			if (!this.boomboxPlaying)
			{
				// clientActionsAfterDrop is shared, so clients replay these actions in FakeStart;
				// only the server makes the Boombox unpickable and starts its noise loop.
				this.clientActionsAfterDrop = true;
				this.boomboxPlaying = true;
				this.gc.audioHandler.Play(this, "Boombox");
				this.gc.spawnerMain.SpawnStateIndicator(this, "MusicNotes");
				this.animator.enabled = true;
				if (this.gc.serverPlayer)
				{
					this.SetCantPickUp(true);
					base.StartCoroutine(this.BoomboxPlay());
				}
			}
			break;
		case "TimeBomb":
			this.timer = 10f;
			this.SetCantPickUp(true);
			this.danger = this.gc.spawnerMain.SpawnDanger(this, "Major", "Huge");
			this.hasDanger = true;
			// The TimeBomb's penalty of 100000 is applied to pathfinding once it lies still;
			// TimeCountdown is invoked every second starting after 0.01 seconds.
			this.dangerPenaltyAmount = 100000;
			this.objectSprite.flashingRepeatedly = true;
			this.timeCountdownClock = (int)this.timer;
			base.InvokeRepeating("TimeCountdown", 0.01f, 1f);
			this.makeObjectsHaveColliders = true;
			this.gc.objectModifyEnvironmentList.Add(this);
			break;
		}
		if (this.objectSprite.dangerous)
		{
			this.dangerous = true;
		}
		if (this.objectSprite.flashingRepeatedly)
		{
			this.flashingRepeatedly = true;
		}
	}

	/// <summary>
	/// Per-frame update after loading: caches tile data, applies carried-object breaks, wreckage
	/// conversion, settling and airborne states, danger penalties, light brightness, the fuse timer
	/// and sprite and shadow placement.
	/// </summary>
	public void UpdateItem()
	{
		if (!this.gc.loadComplete)
		{
			return;
		}
		this.curPosition = this.tr.position;
		// Tile lookups only happen when the item has moved since the last check.
		if (this.curPosition != this.previousPosTileDataCheck)
		{
			this.previousPosTileDataCheck = this.curPosition;
			this.curTileData = this.gc.tileInfo.GetTileData(this.curPosition);
			this.curTileDataLower = this.gc.tileInfo.GetTileData(new Vector3(this.curPosition.x, this.curPosition.y - 0.2f));
		}
		this.itemImageTransform.rotation = Quaternion.identity;
		float magnitude = this.rb.velocity.magnitude;
		if (this.hasItemObject)
		{
			// A thrown object breaks once it slows to 8 or less on the server, or at once on
			// clients, unless it is over a hole that is not a conveyor belt.
			if ((this.gc.serverPlayer && magnitude <= 8f && (!this.overHole || this.curTileData.conveyorBelt)) || (!this.gc.serverPlayer && (!this.overHole || this.curTileData.conveyorBelt)))
			{
				this.SpecialDamage(null);
			}
		}
		else if (magnitude <= 0f && this.isWreckage && !this.go.isStatic && !this.turnedIntoWreckage2 && !this.underwater)
		{
			GameObject gameObject = this.gc.spawnerMain.wreckage2Prefab.Spawn(this.itemImageReal.transform.position, this.tr.rotation);
			tk2dSprite component = gameObject.GetComponent<tk2dSprite>();
			component.SetSprite(this.itemImageReal.spriteId);
			gameObject.transform.parent = this.gc.wreckageNest.transform;
			this.gc.wreckageList2.Add(gameObject);
			if (this.burnt)
			{
				component.color = this.gc.burntColor;
			}
			this.gc.playfieldObjectDic.Remove(this.UID);
			this.gc.wreckageList.Remove(this);
			this.turnedIntoWreckage2 = true;
			this.go.Recycle();
		}
		else if ((this.gc.serverPlayer && magnitude <= 4f) || (!this.gc.serverPlayer && !this.airborne))
		{
			if (this.airborne)
			{
				this.airborne = false;
				if (this.gc.serverPlayer && !this.overHole)
				{
					this.LandOnGround();
				}
			}
			this.wasAirborne = true;
			this.beingThrown = false;
			// Moves the item back to its resting layer (18 for items, 21 for factory items, 16 for
			// wreckage), restores owner hits, forgets the thrower and returns to discrete
			// collision detection.
			if ((this.isRealItem && this.go.layer != 18) || (this.isWreckage && this.go.layer != 16))
			{
				if (this.isRealItem)
				{
					if (this.isFactoryItem)
					{
						this.go.layer = 21;
					}
					else
					{
						this.go.layer = 18;
					}
					if (!this.cantPickUp)
					{
						this.SetCantPickUp(false);
					}
				}
				else if (this.isWreckage)
				{
					this.go.layer = 16;
				}
				this.SetCanHitOwner();
				this.thrower = null;
				this.throwerReal = null;
				this.itemHitbox.objectList.Clear();
				this.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
			}
			// At 0.5 or less the item is fully at rest: its source and spill state are cleared,
			// wreckage loses its colliders, and clients disable the collider.
			if (magnitude <= 0.5f)
			{
				this.source = null;
				if (this.justSpilled)
				{
					this.justSpilled = false;
				}
				if (!this.isRealItem && this.itemCollider.enabled)
				{
					this.itemCollider.enabled = false;
					this.itemHitboxCollider.enabled = false;
				}
				if (!this.gc.serverPlayer)
				{
					this.itemCollider.enabled = false;
				}
			}
			else if (!this.gc.serverPlayer)
			{
				this.itemCollider.enabled = true;
			}
		}
		else if ((this.gc.serverPlayer && magnitude > 4f && this.beingThrown) || (!this.gc.serverPlayer && this.airborne))
		{
			if (!this.airborne)
			{
				this.airborne = true;
			}
			if (this.go.layer != 19)
			{
				this.go.layer = 19;
				this.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
			}
			if (!this.gc.serverPlayer)
			{
				this.itemCollider.enabled = true;
				// On clients the airborne state expires after one second of accumulated airborne
				// time.
				this.timeInLevelAirborne += Time.deltaTime;
				if (this.timeInLevelAirborne > 1f)
				{
					this.airborne = false;
				}
			}
		}
		// The danger's pathfinding penalty is applied while the item is nearly still and removed
		// once it moves again, using 0.5 as the threshold; any exception here is ignored.
		if (magnitude < 0.5f && !this.dangerPenalty && this.hasDanger)
		{
			try
			{
				this.danger.GetComponent<GraphUpdateScene>().penaltyDelta = this.dangerPenaltyAmount;
				this.danger.GetComponent<GraphUpdateScene>().Apply();
				this.dangerPenalty = true;
			}
			catch
			{
			}
		}
		else if (magnitude >= 0.5f && this.dangerPenalty && this.hasDanger)
		{
			try
			{
				this.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
				this.danger.GetComponent<GraphUpdateScene>().Apply();
				this.gc.tileInfo.RefreshPenalties(this.danger.tr.position);
				this.dangerPenalty = false;
			}
			catch
			{
			}
		}
		if (this.isRealItem)
		{
			if (this.hasLightTemp)
			{
				bool flag = false;
				// Brightness is recalculated only when a player is within 13.44 units; the counter
				// cycles 0,1 off consoles and 0..3 on consoles, running only at 0.
				if (this.lightBrightnessTiming == 0)
				{
					if (Vector2.Distance(this.curPosition, this.gc.playerAgent.curPosLateUpdate) < 13.44f)
					{
						flag = true;
					}
					if (this.gc.coopMode || this.gc.fourPlayerMode)
					{
						if (!flag)
						{
							if (Vector2.Distance(this.curPosition, this.gc.playerAgent2.curPosLateUpdate) < 13.44f)
							{
								flag = true;
							}
							if (this.gc.fourPlayerMode)
							{
								if (Vector2.Distance(this.curPosition, this.gc.playerAgent3.curPosLateUpdate) < 13.44f)
								{
									flag = true;
								}
								if (Vector2.Distance(this.curPosition, this.gc.playerAgent4.curPosLateUpdate) < 13.44f)
								{
									flag = true;
								}
							}
						}
					}
					if (flag)
					{
						this.SetLightBrightness();
					}
				}
				this.lightBrightnessTiming++;
				if ((this.lightBrightnessTiming > 1 && !this.gc.consoleVersion) || this.lightBrightnessTiming > 3)
				{
					this.lightBrightnessTiming = 0;
				}
			}
			if (this.recentlyKnockedBack > 0f)
			{
				this.recentlyKnockedBack -= Time.deltaTime;
			}
		}
		// The fuse counts down except while the item is falling in a hole or during cinematics.
		if (this.timer > 0f && !this.fellInHole && !this.gc.cinematic)
		{
			this.timer -= Time.deltaTime;
			if (this.timer <= 0f)
			{
				this.TimeRunOut();
			}
		}
		this.timeSinceSpawn += Time.deltaTime;
		if (this.go.layer == 19 && this.throwerReal != null)
		{
			// A thrown item spins: each frame adds speed * 20 + 270 degrees, so at speed 10 it
			// turns 470 degrees, a net 110.
			this.spriteTr.rotation = Quaternion.Euler(0f, 0f, this.spriteTr.eulerAngles.z + magnitude * 20f + 270f);
		}
		else
		{
			this.spriteTr.rotation = Quaternion.Euler(0f, 0f, 0f);
		}
		this.shadowTr.rotation = Quaternion.Euler(0f, 0f, 0f);
		// The shadow follows the item at the original offset plus shadowOffset * 0.04.
		this.shadowTr.position = new Vector3(this.curPosition.x, this.curPosition.y + this.originalShadowPos + (float)this.invItem.shadowOffset * 0.04f, this.tr.position.z);
	}

	public void EnterWater()
	{
		this.EnterWater(false);
	}

	/// <summary>
	/// Marks the item underwater; an item that has just come down plays the fall-in animation
	/// unless entering from the south, otherwise it floats, starting at phase 0 from the south or
	/// during loading.
	/// </summary>
	public void EnterWater(bool comingFromSouth)
	{
		this.underwater = true;
		if (this.wasAirborne && !comingFromSouth)
		{
			this.animator.enabled = true;
			this.animator.Play("ItemFallInWater", -1, 0f);
			this.shadowGO.SetActive(false);
			this.depthMask.SetActive(true);
		}
		else
		{
			this.animator.enabled = true;
			if (comingFromSouth || !this.gc.loadComplete)
			{
				this.animator.Play("ItemFloat", -1, 0f);
			}
			else
			{
				this.animator.Play("ItemFloat", 0, UnityEngine.Random.Range(0f, 1f));
			}
			this.shadowGO.SetActive(false);
			this.depthMask.SetActive(true);
		}
		if (!this.isWreckage)
		{
			// The splash plays only when the counter is zero; it is reset to 2 on every entry and
			// falls by one every 0.2 seconds, so the sound is muted for at least 0.4 seconds after
			// the last entry.
			if (this.justPlayedJumpIntoWater == 0)
			{
				this.gc.audioHandler.Play(this, "JumpIntoWater");
				this.justPlayedJumpIntoWater = 2;
				base.StartCoroutine(this.JustPlayedJumpIntoWater());
			}
			else
			{
				this.justPlayedJumpIntoWater = 2;
			}
		}
		// A placed banana peel landing in water is disarmed and becomes pickable again; one that
		// is already interactable is left as it is.
		if (this.itemName == "BananaPeel")
		{
			if (this.interactable)
			{
				return;
			}
			this.objectSprite.useWithItemB[0] = true;
			this.objectSprite.useWithItemB[1] = true;
			this.objectSprite.useWithItemB[2] = true;
			this.objectSprite.useWithItemB[3] = true;
			this.interactable = true;
			this.SetCantPickUp(false);
			this.objectSprite.dangerous = false;
			this.dangerous = false;
		}
	}

	private IEnumerator JustPlayedJumpIntoWater()
	{
		while (this.justPlayedJumpIntoWater > 0)
		{
			yield return new WaitForSeconds(0.2f);
			this.justPlayedJumpIntoWater--;
		}
		yield break;
	}

	/// <summary>
	/// Sets cantExitWater for 0.1 seconds.
	/// </summary>
	private IEnumerator CantExitWater()
	{
		this.cantExitWater = true;
		yield return new WaitForSeconds(0.1f);
		this.cantExitWater = false;
		yield break;
	}

	/// <summary>
	/// Restores the land look: animator off, sprite centred, shadow shown and depth mask hidden.
	/// </summary>
	public void ExitWater()
	{
		this.underwater = false;
		this.animator.enabled = false;
		this.itemImageRealTransform.localPosition = Vector3.zero;
		this.shadowGO.SetActive(true);
		this.depthMask.SetActive(false);
	}

	/// <summary>
	/// Shifts the item by myAmount now and again on the next frame, so 0.2 moves it 0.4 in total.
	/// </summary>
	private IEnumerator ModifyYInWater(float myAmount)
	{
		this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + myAmount, this.tr.position.z);
		yield return null;
		this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + myAmount, this.tr.position.z);
		yield break;
	}

	/// <summary>
	/// Sets and returns onCamera for the item; with a single player or split screen it tests a box
	/// 13 wide and 8 high on each side of each player's camera, otherwise it projects into each
	/// camera's viewport with a 10 percent margin.
	/// </summary>
	public bool ItemOnCamera()
	{
		if ((!this.gc.coopMode && !this.gc.fourPlayerMode) || this.gc.splitScreen)
		{
			float num = 13f;
			float num2 = 8f;
			Vector2 curPosition = this.gc.playerAgent.agentCamera.curPosition;
			if (curPosition.x > this.curPosition.x - num && curPosition.x < this.curPosition.x + num && curPosition.y > this.curPosition.y - num2 && curPosition.y < this.curPosition.y + num2)
			{
				this.onCamera = true;
				return true;
			}
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				curPosition = this.gc.playerAgent2.agentCamera.curPosition;
				if (curPosition.x > this.curPosition.x - num && curPosition.x < this.curPosition.x + num && curPosition.y > this.curPosition.y - num2 && curPosition.y < this.curPosition.y + num2)
				{
					this.onCamera = true;
					return true;
				}
				if (this.gc.fourPlayerMode)
				{
					curPosition = this.gc.playerAgent3.agentCamera.curPosition;
					if (curPosition.x > this.curPosition.x - num && curPosition.x < this.curPosition.x + num && curPosition.y > this.curPosition.y - num2 && curPosition.y < this.curPosition.y + num2)
					{
						this.onCamera = true;
						return true;
					}
					// In three-player sessions the fourth camera is skipped.
					if (!this.gc.sessionDataBig.threePlayer)
					{
						curPosition = this.gc.playerAgent4.agentCamera.curPosition;
						if (curPosition.x > this.curPosition.x - num && curPosition.x < this.curPosition.x + num && curPosition.y > this.curPosition.y - num2 && curPosition.y < this.curPosition.y + num2)
						{
							this.onCamera = true;
							return true;
						}
					}
				}
			}
		}
		else
		{
			Vector2 vector = this.gc.playerAgent.agentCamera.originalCamera.WorldToViewportPoint(this.curPosition);
			if (vector.x > -0.1f && vector.x < 1.1f && vector.y > -0.1f && vector.y < 1.1f)
			{
				this.onCamera = true;
				return true;
			}
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				vector = this.gc.playerAgent2.agentCamera.originalCamera.WorldToViewportPoint(this.curPosition);
				if (vector.x > -0.1f && vector.x < 1.1f && vector.y > -0.1f && vector.y < 1.1f)
				{
					this.onCamera = true;
					return true;
				}
				if (this.gc.fourPlayerMode)
				{
					vector = this.gc.playerAgent3.agentCamera.originalCamera.WorldToViewportPoint(this.curPosition);
					if (vector.x > -0.1f && vector.x < 1.1f && vector.y > -0.1f && vector.y < 1.1f)
					{
						this.onCamera = true;
						return true;
					}
					if (!this.gc.sessionDataBig.threePlayer)
					{
						vector = this.gc.playerAgent4.agentCamera.originalCamera.WorldToViewportPoint(this.curPosition);
						if (vector.x > -0.1f && vector.x < 1.1f && vector.y > -0.1f && vector.y < 1.1f)
						{
							this.onCamera = true;
							return true;
						}
					}
				}
			}
		}
		this.onCamera = false;
		return false;
	}

	/// <summary>
	/// Reacts to the tile under the item, taking only the first matching case: airborne items leave
	/// water, ice switches physics, incinerators rescue key and quest items, water edges and water
	/// change the underwater state, and wreckage on holes or conveyors is destroyed.
	/// </summary>
	public void ItemLateUpdate()
	{
		if (this.airborne)
		{
			if (this.underwater)
			{
				this.ExitWater();
			}
		}
		else if (this.curTileData.ice && !this.onIce)
		{
			this.onIce = true;
			this.movement.SetPhysics("Ice");
		}
		else if (!this.curTileData.ice && this.onIce)
		{
			this.onIce = false;
			this.movement.SetPhysics("Normal");
		}
		else if (this.curTileData.incinerator)
		{
			// On the server, key and quest items on an incinerator are moved next to the nearest
			// living, non-ghost player, stopped and made pickable instead of being burnt.
			if (this.gc.serverPlayer && !this.pickingUp && !this.destroyedForReal && (this.invItem.invItemName == "Key" || this.invItem.invItemName == "KeyCard" || this.invItem.invItemName == "SafeCombination" || this.invItem.questItem))
			{
				float num = 1000000f;
				Agent agent = this.gc.playerAgent;
				for (int i = 0; i < this.gc.playerAgentList.Count; i++)
				{
					if (Vector2.Distance(this.gc.playerAgentList[i].tr.position, this.curPosition) < num && !this.gc.playerAgentList[i].dead && !this.gc.playerAgentList[i].ghost)
					{
						agent = this.gc.playerAgentList[i];
						num = Vector2.Distance(agent.tr.position, this.curPosition);
					}
				}
				this.tr.position = this.gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 0.96f, true, false);
				this.curPosition = this.tr.position;
				this.curTileData = this.gc.tileInfo.GetTileData(this.curPosition);
				this.rb.velocity = Vector2.zero;
				this.SetCantPickUp(false);
				this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.curPosition, 0f);
				this.gc.audioHandler.Play(this, "Spawn");
			}
		}
		else if (this.underwater && this.curTileData.water && !this.curTileDataLower.water)
		{
			this.ExitWater();
			if (this.go.activeSelf)
			{
				base.StartCoroutine(this.ModifyYInWater(-0.2f));
			}
		}
		else if (!this.underwater && this.curTileData.water && !this.curTileDataLower.water)
		{
			this.EnterWater(true);
			if (this.go.activeSelf)
			{
				base.StartCoroutine(this.ModifyYInWater(0.2f));
			}
		}
		else if (this.curTileData.water && !this.underwater)
		{
			this.EnterWater();
		}
		else if (!this.curTileData.water && this.underwater)
		{
			this.ExitWater();
		}
		else if (this.isWreckage)
		{
			if (this.curTileData.hole || this.curTileData.conveyorBelt)
			{
				this.DestroyMe();
			}
		}
		// Sets the depth of items and giblets from y: grounded z = -2 + (y + 0.16) / 1000, so at y
		// = 10 it is -1.98984; airborne items use y - 1.28 and underwater ones y - 0.08.
		if (!this.isWreckage || this.isGiblet)
		{
			Vector3 position = Vector3.zero;
			float num2 = 1f;
			if (this.airborne)
			{
				position = new Vector3(this.curPosition.x, this.curPosition.y + 0.08f, -2f + (this.curPosition.y - 1.28f) * 100f / 100000f);
			}
			else if (this.underwater)
			{
				position = new Vector3(this.curPosition.x, this.curPosition.y + 0.08f, -2f + (this.curPosition.y - 0.08f * num2) * 100f / 100000f);
			}
			else
			{
				position = new Vector3(this.curPosition.x, this.curPosition.y + 0.08f, -2f + (this.curPosition.y + 0.16f * num2) * 100f / 100000f);
			}
			this.itemImageTransform.position = position;
		}
		// Cleared each frame so EnterWater only sees a landing from this frame's UpdateItem.
		this.wasAirborne = false;
	}
}
