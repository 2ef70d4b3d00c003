/*
 * Lootable chest object that a hack turns into a projectile sliding in its facing direction and
 * smashing what it meets. On the host, RefrigeratorRun switches the object into a moving, damaging
 * trigger and tells clients to do the same through RefrigeratorRunClients. A client instead
 * forwards the run request to the host. ObjectUpdate then moves it at 6 units per second, and
 * collision callbacks route to MyCollision. MyCollision breaks weaker objects and walls, damages
 * and knocks back agents and items, and destroys the refrigerator when it hits something it can't
 * break.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Refrigerator : ObjectReal
{
	/// <summary>
	/// Seconds since running started, added up in ObjectUpdate. Collisions that end the run only
	/// count once this exceeds 0.1 s.
	/// </summary>
	private float timeRunning;

	/// <summary>
	/// The agent that started the run, passed on as the causer when the refrigerator destroys
	/// itself.
	/// </summary>
	private Agent myCauserAgent;

	/// <summary>
	/// Shared by every refrigerator and replaced with a new empty list whenever any refrigerator
	/// runs SetVars.
	/// </summary>
	public static List<Agent> recentlyHitAgents;

	/// <summary>
	/// Child BoxCollider2D named MovingObjectItemCollider, found in Awake; SimulateRb toggles its
	/// Rigidbody2D.
	/// </summary>
	public Collider2D movingObjectItemCollider;

	public Rigidbody2D movingObjectItemColliderRb;

	public Refrigerator()
	{
	}

	/// <summary>
	/// Stored in ora.bool1 rather than in a field here. Start checks it, so a refrigerator that
	/// starts with the flag set resumes running through RefrigeratorRunClients.
	/// </summary>
	public bool running
	{
		get
		{
			return this.ora.bool1;
		}
		set
		{
			this.ora.bool1 = value;
		}
	}

	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.fourDirection = true;
		this.chestMoneyTier = 2;
		this.chestReal = true;
		this.noLight = true;
		this.shiftAmountN = 0.36f;
		this.shiftAmountEW = 0.2f;
		this.damageThreshold = 30;
		this.chestType = "Steal";
		this.hackable = true;
		this.pickUppable = true;
		this.customShadow = true;
		// In the HomeBase level type the refrigerator can't be interacted with.
		if (this.gc.levelType == "HomeBase")
		{
			this.interactable = false;
		}
		this.itemObjectStatusEffect = "Frozen";
		Refrigerator.recentlyHitAgents = new List<Agent>();
		this.hasUpdate = true;
		this.breakForAthleteQuest = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.running = false;
		this.timeRunning = 0f;
		this.myCauserAgent = null;
		this.movingObject = false;
		this.damageOnTouch = false;
		// Restores the resting state that RefrigeratorRun and RefrigeratorRunClients change:
		// static object, solid collider and layer 21.
		this.go.isStatic = true;
		this.objectCollider.isTrigger = false;
		this.go.layer = 21;
		this.noBrokenSprite = false;
		this.running = false;
		this.collidersDontDisappear = false;
		this.objectSprite.rb.simulated = true;
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
		this.movingObjectItemCollider = this.tr.Find("MovingObjectItemCollider").GetComponent<BoxCollider2D>();
		this.movingObjectItemColliderRb = this.movingObjectItemCollider.GetComponent<Rigidbody2D>();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
		if (this.running)
		{
			this.RefrigeratorRunClients();
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		this.ShowChest();
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!this.isBroken())
		{
			this.HackObject(agent);
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (this.functional)
		{
			this.functional = false;
		}
	}

	public override void FinishedOperating()
	{
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		this.buttons.Add("RefrigeratorRun");
		if ((this.interactingAgent.oma.superSpecialAbility && this.interactingAgent.agentName == "Hacker") || this.interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
		{
			this.buttons.Add("HackExplode");
		}
	}

	public override void PressedButton(string buttonText)
	{
		base.PressedButton(buttonText);
		switch (buttonText)
		{
		case "RefrigeratorRun":
			this.gc.audioHandler.Play(this.interactingAgent, "Success");
			this.RefrigeratorRun(this.interactingAgent);
			this.StopInteraction();
			break;
		default:
			this.StopInteraction();
			break;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!this.noMoreObjectActions)
		{
			switch (myAction)
			{
			case "RefrigeratorRun":
				this.RefrigeratorRun(causerAgent);
				break;
			case "RefrigeratorRunClients":
				this.RefrigeratorRunClients();
				break;
			}
		}
		this.noMoreObjectActions = false;
	}

	public void RefrigeratorRun(Agent causerAgent)
	{
		if (causerAgent.localPlayer)
		{
			// The early unlock fires only on the machine of the local player who started the run.
			this.gc.unlocks.DoUnlockEarly("RefrigeratorRun", "Extra");
		}
		if (this.gc.serverPlayer)
		{
			this.myCauserAgent = causerAgent;
			// The host switches the object into its moving state: a non-static trigger on layer 23
			// that deals 5 hazard damage on touch and keeps its colliders when broken.
			this.interactable = false;
			this.hackable = false;
			this.hazardDamage = 5;
			this.damageThreshold = 30;
			this.movingObject = true;
			this.damageOnTouch = true;
			this.go.isStatic = false;
			this.objectCollider.isTrigger = true;
			this.go.layer = 23;
			this.noBrokenSprite = true;
			this.running = true;
			this.collidersDontDisappear = true;
			// Clients are told to copy this state through RefrigeratorRunClients.
			causerAgent.objectMult.ObjectAction(this.objectNetID, "RefrigeratorRunClients", string.Empty, 0f);
		}
		else
		{
			// A client only locks out further interaction and hacking locally, and leaves the run
			// itself to the host.
			this.interactable = false;
			this.hackable = false;
			causerAgent.objectMult.ObjectAction(this.objectNetID, "RefrigeratorRun", string.Empty, 0f);
		}
	}

	public void RefrigeratorRunClients()
	{
		this.interactable = false;
		this.hackable = false;
		this.hazardDamage = 5;
		this.damageThreshold = 30;
		this.movingObject = true;
		this.damageOnTouch = true;
		this.go.isStatic = false;
		this.objectCollider.isTrigger = true;
		this.go.layer = 23;
		this.noBrokenSprite = true;
		this.running = true;
		this.collidersDontDisappear = true;
		// Also turns on rigidbody simulation and records it in simulatedRb.
		this.SimulateRb(true, true);
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (this.movingObject)
		{
			this.MyCollision(collidingObject);
		}
	}

	public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideWall(collidingObject, isTrigger);
		if (this.movingObject)
		{
			TileData tileData = this.gc.tileInfo.GetTileData(collidingObject.transform.position);
			// Normal and wood walls are destroyed, and the run goes on with a sound and a noise at
			// the refrigerator. Any other material goes through MyCollision(null), which ends the
			// run once it has lasted over 0.1 s.
			if (tileData.wallMaterial == wallMaterialType.Normal || tileData.wallMaterial == wallMaterialType.Wood)
			{
				this.gc.tileInfo.DestroyWallTileAtPosition(collidingObject.transform.position.x, collidingObject.transform.position.y, true, null);
				this.gc.audioHandler.Play(this, "WallDestroy");
				this.gc.spawnerMain.SpawnNoise(this.tr.position, 2f, this, "Normal", null);
			}
			else
			{
				this.MyCollision(null);
			}
		}
	}

	public void MyCollision(PlayfieldObject collidingObject)
	{
		// A null argument comes from ObjectCollideWall, for a wall the refrigerator can't break.
		if (collidingObject == null)
		{
			if (this.timeRunning > 0.1f)
			{
				this.running = false;
				this.DestroyMeGeneric(this, this.myCauserAgent);
			}
		}
		else if (collidingObject.CompareTag("ObjectReal"))
		{
			bool flag2 = true;
			ObjectReal objectReal = (ObjectReal)collidingObject;
			// Only the host resolves hits on objects and items.
			if (!this.gc.serverPlayer)
			{
				return;
			}
			if (!objectReal.notRealObject)
			{
				if (this.timeRunning > 0.1f)
				{
					// Floor objects get the collision passed on to them and never stop the
					// refrigerator.
					if (objectReal.OnFloor)
					{
						objectReal.ObjectCollide(this, false);
					}
					else
					{
						if (objectReal.cantBeDestroyed)
						{
							flag2 = false;
						}
						else if (objectReal.damageThreshold >= 30 && !objectReal.damageAccumulates && collidingObject.objectName != "Window")
						{
							flag2 = false;
						}
						if (flag2)
						{
							objectReal.DestroyMeGeneric(this, null);
						}
						else
						{
							this.running = false;
							this.DestroyMeGeneric(this, this.myCauserAgent);
						}
					}
				}
			}
		}
		else if (collidingObject.CompareTag("Item"))
		{
			Item item = (Item)collidingObject;
			if (!this.gc.serverPlayer)
			{
				return;
			}
			item.Damage(this);
			item.movement.KnockBack(base.gameObject, 200f, this);
			this.gc.audioHandler.Play(item, "BulletHitWall");
		}
		else if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)collidingObject;
			// Each agent is handled by one machine: the host skips remote players, and a client
			// handles only its own local player.
			if ((this.gc.serverPlayer && agent.isPlayer > 0 && !agent.localPlayer) || (!this.gc.serverPlayer && !agent.localPlayer))
			{
				return;
			}
			// An agent hit in the last 0.1 s is skipped, so contact in the following frames
			// doesn't hit it twice.
			if (Refrigerator.recentlyHitAgents.Contains(agent))
			{
				return;
			}
			// Agents that are object agents, disappeared, ghosts or holograms aren't hit.
			if (!agent.objectAgent && !agent.disappeared && !agent.ghost && !agent.hologram)
			{
				agent.Damage(this);
				agent.movement.KnockBack(base.gameObject, 200f, this);
				this.gc.audioHandler.Play(agent, "MeleeHitAgentLarge");
				base.StartCoroutine(this.RecentlyHit(agent));
			}
		}
	}

	private IEnumerator RecentlyHit(Agent myAgent)
	{
		Refrigerator.recentlyHitAgents.Add(myAgent);
		yield return new WaitForSeconds(0.1f);
		Refrigerator.recentlyHitAgents.Remove(myAgent);
		yield break;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe()
	{
		base.DestroyMe();
		// After the base destroy, SimulateRb(false, true) records the unsimulated state and puts
		// the rigidbodies to sleep.
		this.SimulateRb(false, true);
	}

	public override void SimulateRb(bool isSimulated, bool changeStatus)
	{
		// changeStatus decides whether simulatedRb records the requested state.
		if (changeStatus)
		{
			this.simulatedRb = isSimulated;
		}
		this.movingObjectItemColliderRb.simulated = isSimulated;
		if (!isSimulated)
		{
			this.rb.Sleep();
			this.movingObjectItemColliderRb.Sleep();
		}
		// The main and sprite rigidbodies stay simulated while the object is active and not being
		// destroyed, whatever isSimulated says; otherwise both are turned off.
		if (this.activeObject && !this.destroying && !this.destroyed)
		{
			if (this.rb != null)
			{
				this.rb.simulated = true;
			}
			this.objectSprite.rb.simulated = true;
		}
		else
		{
			this.rb.simulated = false;
			this.objectSprite.rb.simulated = false;
			this.objectSprite.rb.Sleep();
		}
	}

	public override void ObjectUpdate()
	{
		if (this.running && !this.destroyed)
		{
			Vector2 b = new Vector2(0f, 0f);
			switch (this.direction)
			{
			case "N":
				b += Vector2.up;
				break;
			case "S":
				b -= Vector2.up;
				break;
			case "E":
				b += Vector2.right;
				break;
			case "W":
				b -= Vector2.right;
				break;
			}
			// Moves 6 units per second in the facing direction; a direction other than N, S, E or
			// W leaves it in place.
			this.tr.Translate(b * Time.deltaTime * 6f);
			// Depth follows height: z = -2 + y / 1000, so at y = 10 the refrigerator sits at z =
			// -1.99.
			this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y, -2f + this.tr.position.y * 100f / 100000f);
			this.timeRunning += Time.deltaTime;
		}
	}
}
