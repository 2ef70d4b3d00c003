/*
 * Models one piece of a counter built from tiles. It picks its sprite and collider shape from
 * which of its four neighbours, 0.64 units away, are also counters, and it passes interactions on
 * to an agent standing close behind it. Start waits for level setup. On the server it sets the
 * sprite and searches for a nearby agent, whose network id it stores through counterAgentID.
 * Clients set the sprite later and look up that agent from the id once it exists locally. When a
 * piece is destroyed, its neighbours recompute their own sprites.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Counter : ObjectReal
{
	/// <summary>
	/// Stays false until SetCounterSprite has run once. Later calls use it to decide whether
	/// shadows are refreshed. RevertAllVars clears it again.
	/// </summary>
	public bool setFirstSprite;

	/// <summary>
	/// The id is written through ora's NetworknetworkInstanceId1 and read back from
	/// networkInstanceId1. Clients test this value in StartLate to decide whether to wait for the
	/// agent.
	/// </summary>
	public NetworkInstanceId counterAgentID
	{
		get
		{
			return this.ora.networkInstanceId1;
		}

		set
		{
			this.ora.NetworknetworkInstanceId1 = value;
		}
	}

	/// <summary>
	/// Called from both Awake and RecycleAwake, so a recycled instance gets the same flags as a new
	/// one. DamagedObject compares each hit against damageThreshold.
	/// </summary>
	public void SetVars()
	{
		this.noLight = true;
		this.mouseable = false;
		this.bulletsCanPass = true;
		this.noInterest = true;
		this.damageThreshold = 30;
        this.customShadow = true;
        this.customShadowLate = true;
    }

    public override void RevertAllVars ()
	{
		base.RevertAllVars ();
		// Invalid means no linked agent, so a client starting with this value never runs
		// WaitForCounterAgentSpawn.
		this.counterAgentID = NetworkInstanceId.Invalid;
		this.setFirstSprite = false;
	}

	protected override void Awake()
	{
		base.Awake ();
		this.SetVars ();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake ();
		this.SetVars ();
	}

	protected override void Start()
	{
		base.Start ();
		base.StartCoroutine (this.StartLate ());
	}

	/// <summary>
	/// Polls once per frame until startedSetupMore is set. The server then computes the sprite
	/// right away and searches for the agent. A client computes the sprite only when it has no
	/// startingObjectSprite, and resolves the agent only when an id is already stored.
	/// </summary>
	IEnumerator StartLate()
	{
		while (!this.gc.loadLevel.startedSetupMore) {
			yield return null;
		}
		if (this.gc.serverPlayer) {
			this.SetCounterSprite ();
			base.StartCoroutine (this.FindCounterAgent ());
		} else {
			if (this.startingObjectSprite == string.Empty || this.startingObjectSprite == null) {
				base.StartCoroutine (this.SetCounterDelay ());
			}
			if (this.counterAgentID != NetworkInstanceId.Invalid) {
				base.StartCoroutine (this.WaitForCounterAgentSpawn ());
			}
		}
		yield break;
	}

	/// <summary>
	/// Waits one frame, then takes the first agent in agentList closer than 0.74 units that has
	/// ownerID above 0. In a Tutorial level any agent in range qualifies. For example, an agent 0.5
	/// units away with ownerID 0 is skipped outside the tutorial.
	/// </summary>
	IEnumerator FindCounterAgent()
	{
		yield return null;
		this.counterAgent = null;
		int i = 0;
		while (i < this.gc.agentList.Count) {
			Agent agent = this.gc.agentList[i];
			if (Vector2.Distance(this.tr.position, agent.tr.position) < 0.74f) {
				if (agent.ownerID > 0 || this.gc.levelType == "Tutorial") {
					this.counterAgent = agent;
					this.counterAgentID = agent.GetComponent<NetworkIdentity>().netId;
					// Only owned agents with these three names get the Guard default goal. A
					// Tutorial agent with ownerID 0 is linked but keeps its goal.
					if (agent.agentName == "OfficeDrone" || agent.agentName == "Clerk" || agent.agentName == "Cop") {
						if (agent.ownerID > 0) {
							agent.SetDefaultGoal("Guard");
						}
					}
					break;
				}
			}
			i++;
		}
		yield break;
	}

	/// <summary>
	/// Checks every 0.1 seconds until ClientScene.FindLocalObject returns the object for
	/// counterAgentID, then caches its Agent component. The loop keeps polling for as long as the
	/// object is not found.
	/// </summary>
	IEnumerator WaitForCounterAgentSpawn()
	{
		bool counterAgentSpawned = false;
		do {
			GameObject prefab = ClientScene.FindLocalObject(this.counterAgentID);
			if (prefab != null) {
				this.counterAgent = prefab.GetComponent<Agent>();
				counterAgentSpawned = true;
			}
		
			yield return new WaitForSeconds(0.1f);
		} while (!counterAgentSpawned);
		yield break;
	}

	/// <summary>
	/// StopInteraction is always called on the counter itself. The interaction reaches the linked
	/// agent only when that agent is within 0.84 units and CanInteractWithAgent allows it. The
	/// helper then targets the agent's sprite with the far, counter and client flags set.
	/// </summary>
	public override void Interact(Agent agent)
	{
		base.Interact (agent);
		if (this.counterAgent != null) {
			if (Vector2.Distance(this.tr.position, this.counterAgent.tr.position) < 0.84f) {
				base.StopInteraction ();
				Agent counterAgentCopy = this.counterAgent;
				if (agent.interactionHelper.CanInteractWithAgent(counterAgentCopy)) {
					agent.interactionHelper.interactionObject = counterAgentCopy.objectSprite.gameObject;
					agent.interactionHelper.interactingFar = true;
					agent.interactionHelper.interactingCounter = true;
					agent.interactionHelper.clientInteracting = true;
					counterAgentCopy.Interact(agent);
				}
			} else {
				base.StopInteraction ();
			}
		} else {
			base.StopInteraction ();
		}
	}

	/// <summary>
	/// Client path only: the sprite waits for startedSetupMore4, a different setup flag from the
	/// one StartLate waits on.
	/// </summary>
	IEnumerator SetCounterDelay()
	{
		while (!this.gc.loadLevel.startedSetupMore4) {
			yield return null;
		}
		this.SetCounterSprite ();
		yield break;
	}

	/// <summary>
	/// A single hit of at least damageThreshold (30) destroys the counter, so a hit of 29 leaves it
	/// standing and 30 breaks it. In Tutorial levels the tutorial is also told through BreakOwned.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject (damagerObject, damageAmount);
		if (damageAmount >= this.damageThreshold) {
			this.DestroyMe (damagerObject);
			if (this.gc.levelType == "Tutorial") {
				this.gc.tutorial.BreakOwned ();
			}
		}
	}

	/// <summary>
	/// Probes the four neighbour points at plus or minus 0.64 on x and y for Counter objects, then
	/// picks the first matching case: no neighbours, east and west, north and south, the four
	/// corners, then single neighbours. The order matters: a piece with east, west and south
	/// neighbours matches CounterEW before any corner case. Every branch also resets the collider
	/// offset and size.
	/// </summary>
	public void SetCounterSprite()
	{
		// With no neighbours the piece becomes a two-ended piece and keeps its current
		// orientation. A horizontal sprite becomes CounterEWEndEW and a vertical one becomes
		// CounterNSEndNS.
		if (!this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter")
			&& !this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter")
			&& !this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter")
			&& !this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter")) {
			if (this.spr.CurrentSprite.name == "CounterEW" || this.spr.CurrentSprite.name == "CounterEWEndE" || this.spr.CurrentSprite.name == "CounterEWEndW") {
				base.SetObjectSprite ("CounterEWEndEW");
				this.objectCollider.offset = new Vector2 (0f, 0.02f);
				this.objectCollider.size = new Vector2 (0.64f, 0.12f);
			}
			// This chain starts a new if. A sprite just set to CounterEWEndEW above matches none
			// of the names below, so it reaches the final else and gets the same sprite and
			// collider again.
			if (this.spr.CurrentSprite.name == "CounterEWEndEWall" || this.spr.CurrentSprite.name == "CounterEWEndWWall") {
				base.SetObjectSprite ("CounterEWEndEWWall");
				this.objectCollider.offset = new Vector2 (0f, 0.02f);
				this.objectCollider.size = new Vector2 (0.64f, 0.12f);
			} else if (this.spr.CurrentSprite.name == "CounterNS" || this.spr.CurrentSprite.name == "CounterNSEndN" || this.spr.CurrentSprite.name == "CounterNSEndS") {
				base.SetObjectSprite ("CounterNSEndNS");
				this.objectCollider.offset = new Vector2 (0f, 0f);
				this.objectCollider.size = new Vector2 (0.36f, 0.12f);
			} else if (this.spr.CurrentSprite.name == "CounterNSEndNWall" || this.spr.CurrentSprite.name == "CounterNSEndSWall") {
				base.SetObjectSprite ("CounterNSEndNSWall");
				this.objectCollider.offset = new Vector2 (0f, 0f);
				this.objectCollider.size = new Vector2 (0.36f, 0.64f);
			} else {
				base.SetObjectSprite ("CounterEWEndEW");
				this.objectCollider.offset = new Vector2 (0f, 0.02f);
				this.objectCollider.size = new Vector2 (0.64f, 0.12f);
			}
			// The custom shadow uses the sprite whose name is the current sprite name plus
			// "Shadow".
			if (this.objectShadowCustom != null) {
				this.objectShadowCustom.SetSprite (this.spr.GetSpriteIdByName (this.spr.CurrentSprite.name + "Shadow"));
			}
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter") && this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterEW");
			this.objectCollider.offset = new Vector2 (0f, 0.02f);
			this.objectCollider.size = new Vector2 (0.64f, 0.12f);
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter") && this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterNS");
			this.objectCollider.offset = new Vector2 (0f, 0f);
			this.objectCollider.size = new Vector2 (0.36f, 0.64f);
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter") && this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter")) {
			// Corner pieces: a neighbour to the east and one below gives CounterNW, to the west
			// and below gives CounterNE. Neighbours above pair with east or west to give CounterSW
			// and CounterSE.
			base.SetObjectSprite ("CounterNW");
			this.objectCollider.offset = new Vector2 (0f, -0.1f);
			this.objectCollider.size = new Vector2 (0.36f, 0.36f);
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter") && this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterNE");
			this.objectCollider.offset = new Vector2 (0f, -0.1f);
			this.objectCollider.size = new Vector2 (0.36f, 0.36f);
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter") && this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterSW");
			this.objectCollider.offset = new Vector2 (0f, 0.12f);
			this.objectCollider.size = new Vector2 (0.36f, 0.32f);
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter") && this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterSE");
			this.objectCollider.offset = new Vector2 (0f, 0.12f);
			this.objectCollider.size = new Vector2 (0.36f, 0.32f);
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterEWEndW");
			this.objectCollider.offset = new Vector2 (0f, 0.02f);
			this.objectCollider.size = new Vector2 (0.64f, 0.12f);
			if (this.gc.tileInfo.IsOverlapping (new Vector2 (this.tr.position.x - 0.48f, this.tr.position.y), "Wall")) {
				this.tr.position = new Vector3 (this.tr.position.x - 0.06f, this.tr.position.y, this.tr.position.z);
				base.SetObjectSprite ("CounterEWEndWWall");
				this.objectCollider.offset = new Vector2 (0f, 0.02f);
				this.objectCollider.size = new Vector2 (0.64f, 0.12f);
			}
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterEWEndE");
			this.objectCollider.offset = new Vector2 (0f, 0.02f);
			this.objectCollider.size = new Vector2 (0.64f, 0.12f);
			if (this.gc.tileInfo.IsOverlapping (new Vector2 (this.tr.position.x + 0.48f, this.tr.position.y), "Wall")) {
				this.tr.position = new Vector3 (this.tr.position.x + 0.06f, this.tr.position.y, this.tr.position.z);
				base.SetObjectSprite ("CounterEWEndEWall");
				this.objectCollider.offset = new Vector2 (0f, 0.02f);
				this.objectCollider.size = new Vector2 (0.64f, 0.12f);
			}
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterNSEndS");
			this.objectCollider.offset = new Vector2 (0f, 0.12f);
			this.objectCollider.size = new Vector2 (0.36f, 0.32f);
			if (this.gc.tileInfo.IsOverlapping (new Vector2 (this.tr.position.x, this.tr.position.y - 0.64f), "Wall")) {
				base.SetObjectSprite ("CounterNSEndSWall");
				this.objectCollider.offset = new Vector2 (0f, 0f);
				this.objectCollider.size = new Vector2 (0.36f, 0.64f);
			}
		} else if (this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter")) {
			base.SetObjectSprite ("CounterNSEndN");
			this.objectCollider.offset = new Vector2 (0f, -0.1f);
			this.objectCollider.size = new Vector2 (0.36f, 0.36f);
			if (this.gc.tileInfo.IsOverlapping (new Vector2 (this.tr.position.x, this.tr.position.y + 0.64f), "Wall")) {
				this.tr.position = new Vector3 (this.tr.position.x, this.tr.position.y + 0.06f, this.tr.position.z);
				base.SetObjectSprite ("CounterNSEndNWall");
				this.objectCollider.offset = new Vector2 (0f, 0f);
				this.objectCollider.size = new Vector2 (0.36f, 0.64f);
			}
		}
		// Shadows are refreshed only after a previous call has set the first sprite, or on a
		// client once loading is complete. A server's first call leaves the shadow sprites as they
		// were.
		if (this.setFirstSprite || (!this.gc.serverPlayer && this.gc.loadComplete)) {
			if (this.objectShadow != null) {
				this.objectShadow.SetSprite (this.spr.GetSpriteIdByName (this.spr.CurrentSprite.name));
			}
			if (this.objectShadowCustom != null) {
				this.objectShadowCustom.SetSprite (this.spr.GetSpriteIdByName (this.spr.CurrentSprite.name + "Shadow"));
			}
		}
		this.setFirstSprite = true;
		// Records the chosen collider shape as the starting shape, then applies graphUpdateScene
		// after the collider has changed.
		this.startingBoxColliderOffset = this.objectCollider.offset;
		this.startingBoxColliderSize = this.objectCollider.size;
		this.graphUpdateScene.Apply ();
	}

	/// <summary>
	/// Destruction hands off to a coroutine that re-evaluates the neighbouring pieces.
	/// </summary>
	public override void DestroyMe3()
	{
		base.StartCoroutine (this.SetCounterSpritesAfterDestroy ());
	}

	IEnumerator SetCounterSpritesAfterDestroy()
	{
		// Each neighbour found at the four points recomputes its sprite one frame after
		// destruction, which can in turn change its collider and position.
		yield return null;
		GameObject gameObject = this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter");
		if (gameObject != null) {
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter");
		if (gameObject != null) {
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter");
		if (gameObject != null) {
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = this.gc.tileInfo.IsOverlappingObject (new Vector2 (this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter");
		if (gameObject != null) {
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		yield break;
	}
}
