/*
 * Detects an agent hitting walls and objects at speed and decides whether to break them or stop
 * the agent. Contacts arrive from trigger callbacks on this collider, from RaycastCollisions
 * sweeping the path back to knockBackFrom, and from callers passing isSmallerDetector; all of them
 * go through collided. collided compares a tracked speed against thresholds lowered by
 * SetBreakModifier. It then destroys wall tiles, damages objects, or stops the agent by moving it
 * to layer 20 and starting RevertWallDestroyDetector. That coroutine holds a boosted speed in
 * revertingMagnitude for a few physics steps, then switches the detector off and clears the
 * per-hit state; RevertAllVars clears everything at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class WallDestroyDetector : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	public Rigidbody2D rb;
	/// <summary>
	/// Objects already damaged in the current run. collided skips any object listed here, so one
	/// object is damaged at most once until RevertAllVars clears the list.
	/// </summary>
	public List<ObjectReal> destroyedObjects = new List<ObjectReal>();
	public bool wallsStop;
	/// <summary>
	/// Counts breaks where the speed exceeded 17 minus the modifier; reaching exactly 5 stops the
	/// agent.
	/// </summary>
	public int numWallsBroken;
	public int breakSpeedModifier;
	/// <summary>
	/// Highest velocity magnitude seen by trigger contacts in the frame stored in curFrameCount, or
	/// -1 when there is no sample. On a new frame the value moves to previousPreviousMagnitude.
	/// </summary>
	public float previousMagnitude;
	public float previousPreviousMagnitude;
	/// <summary>
	/// Reused buffer for RaycastNonAlloc; hits beyond its 10 slots are dropped.
	/// </summary>
	private RaycastHit2D[] hitsAlloc;
	public CircleCollider2D circleCollider;
	public int curFrameCount;
	public CircleCollider2D mySmallerDetectorCollider;
	/// <summary>
	/// Speed kept while a revert is pending. collided uses it as a floor so the agent can still
	/// break walls during the wait, and a non-zero value makes a new revert do nothing.
	/// </summary>
	public float revertingMagnitude;
	public TileData wallColliding;
	public bool tilesDestroyed;
	public Collider2D wallCollider;
	public LayerMask myLayerMask;
	public Vector3 previousPosition;
	public Vector3 previousPreviousPosition;
	public Vector2 agentPosColliding;

	/// <summary>
	/// Returns all run state to the values Awake or a finished revert leave, including -1 for both
	/// magnitude samples, which collided reads as "no sample".
	/// </summary>
	public void RevertAllVars()
	{
		this.wallsStop = false;
		this.numWallsBroken = 0;
		this.breakSpeedModifier = 0;
		this.previousPosition = Vector3.zero;
		this.previousPreviousPosition = Vector3.zero;
		this.previousMagnitude = -1f;
		this.previousPreviousMagnitude = -1f;
		this.curFrameCount = 0;
		this.destroyedObjects.Clear();
		this.revertingMagnitude = 0f;
		this.agentPosColliding = Vector2.zero;
		this.wallColliding = null;
		this.tilesDestroyed = false;
		this.wallCollider = null;
	}

	private void Awake()
	{
		this.gc = GameController.gameController;
		// The agent and the smaller detector are both looked up from the parent, so this object
		// must sit under an Agent that has a child named WallDestroyDetector2.
		this.agent = base.transform.parent.GetComponent<Agent>();
		this.rb = base.GetComponent<Rigidbody2D>();
		this.hitsAlloc = new RaycastHit2D[10];
		this.circleCollider = base.GetComponent<CircleCollider2D>();
		this.previousMagnitude = -1f;
		this.previousPreviousMagnitude = -1f;
		this.mySmallerDetectorCollider = base.transform.parent.transform.Find("WallDestroyDetector2").GetComponent<CircleCollider2D>();
	}

	public void RaycastCollisions()
	{
		// Casts from the agent's current position back toward knockBackFrom, over exactly that
		// distance, so walls passed between physics steps are still reported.
		this.previousPosition = this.agent.knockBackFrom;
		Vector2 vector = ((Vector2)this.previousPosition - (Vector2)this.agent.tr.position);
		int num = Physics2D.RaycastNonAlloc((Vector2)this.agent.tr.position, vector.normalized, this.hitsAlloc, Vector2.Distance((Vector2)this.previousPosition, (Vector2)this.agent.tr.position), this.myLayerMask);
		for (int i = 0; i < num; i++)
		{
			RaycastHit2D raycastHit2D = this.hitsAlloc[i];
			if (raycastHit2D.collider.CompareTag("Wall") || raycastHit2D.collider.CompareTag("ObjectReal"))
			{
				// isRaycast true lets collided break walls that trigger contacts would only stop
				// at, and makes it use the stored speed samples.
				this.collided(raycastHit2D.collider, true, false);
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		this.collided(other, false, false);
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		// With a sprite scale of 3, staying contacts are re-checked only for walls; other objects
		// count on entry only.
		if (this.agent.agentSpriteTransform.localScale.x != 3f || other.CompareTag("Wall"))
		{
			this.collided(other, false, false);
		}
	}

	/// <summary>
	/// Resets the modifier to 0, then lowers the break thresholds only for fast knockbacks (above
	/// 9) caused by an agent, where a player last hit this one: 8 with MoreKnockingThroughWalls2,
	/// else 2 with MoreKnockingThroughWalls. Example: a modifier of 8 turns the thresholds 17 and
	/// 22 into 9 and 14.
	/// </summary>
	public void SetBreakModifier(float magnitude)
	{
		this.breakSpeedModifier = 0;
		if (magnitude > 9f && this.agent.knockedByObject != null && this.agent.lastHitByAgent != null && this.agent.knockedByObject.isAgent && this.agent.lastHitByAgent.isPlayer > 0)
		{
			if (this.agent.lastHitByAgent.statusEffects.hasTrait("MoreKnockingThroughWalls2"))
			{
				this.breakSpeedModifier = 8;
			}
			else if (this.agent.lastHitByAgent.statusEffects.hasTrait("MoreKnockingThroughWalls"))
			{
				this.breakSpeedModifier = 2;
			}
		}
	}

	public void collided(Collider2D other, bool isRaycast, bool isSmallerDetector)
	{
		// Together these two checks skip any player agent that is not the local player, whether or
		// not this is the server.
		if (this.gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer)
		{
			return;
		}
		if (!this.gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer)
		{
			return;
		}
		if (this.gc.loadComplete && !this.agent.ghost)
		{
			if (other.CompareTag("Wall"))
			{
				// Picks the speed to test. Raycasts use the stored samples:
				// previousPreviousMagnitude if set, replaced by previousMagnitude when that is
				// larger, so the current velocity is used only when neither is set. Trigger
				// contacts use the current velocity and record it: the maximum within one frame
				// goes into previousMagnitude, and on a new frame the old value shifts back.
				// Example: frames with 12 then 8 leave previous 8 and previousPrevious 12, so a
				// raycast then tests 12.
				float num = this.agent.rb.velocity.magnitude;
				if (isRaycast && this.previousPreviousMagnitude != -1f)
				{
					num = this.previousPreviousMagnitude;
				}
				if (isRaycast && this.previousMagnitude != -1f && this.previousMagnitude > num)
				{
					num = this.previousMagnitude;
				}
				else if (!isRaycast)
				{
					if (Time.frameCount == this.curFrameCount)
					{
						if (num > this.previousMagnitude)
						{
							this.previousMagnitude = num;
						}
					}
					else
					{
						this.curFrameCount = Time.frameCount;
						this.previousPreviousMagnitude = this.previousMagnitude;
						this.previousMagnitude = num;
					}
				}
				if (this.revertingMagnitude > num)
				{
					num = this.revertingMagnitude;
				}
				this.SetBreakModifier(num);
				// On a client, non-player agents whose recentlyKnockedBack is at most 1.6 stop
				// here, after the speed samples and modifier have already been updated.
				if (!this.gc.serverPlayer && this.agent.isPlayer == 0 && this.agent.recentlyKnockedBack <= 1.6f)
				{
					return;
				}
				// Under testingNewWallDestroy the speed comes from curWallDestroyVelocity instead
				// of the measured one. This does not apply when the agent is on layer 10, has a
				// scale of 3 or is charging.
				if (this.agent.go.layer != 10 && this.agent.testingNewWallDestroy)
				{
					if (this.agent.agentSpriteTransform.localScale.x != 3f && !this.agent.chargingForward)
					{
						num = this.agent.curWallDestroyVelocity.magnitude;
					}
				}
				// Scale 3 and charging skip the speed gate; every other agent must exceed 17 minus
				// the modifier.
				if (num > 17 - this.breakSpeedModifier || this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward)
				{
					Vector3 position = other.transform.position;
					TileData tileData = this.gc.tileInfo.GetTileData(position);
					// A wall breaks when it is Normal above 22 minus the modifier, or Wood or
					// Glass above 17 minus the modifier. It must also not be the corner of a fully
					// solid 2x2 block in any diagonal direction; walls at x+1,y and x,y+1 and
					// x+1,y+1 all existing block the break. The agent also must not be a player
					// hit by a player, nor arena fighting under testingNewWallDestroy. Scale 3
					// breaks anything but Steel. Charging breaks anything but Border, and breaks
					// Steel only with superSpecialAbility or ChargeMorePowerful.
					if ((((tileData.wallMaterial == wallMaterialType.Normal && num > 22 - this.breakSpeedModifier) || (tileData.wallMaterial == wallMaterialType.Wood && num > 17 - this.breakSpeedModifier) || (tileData.wallMaterial == wallMaterialType.Glass && num > 17 - this.breakSpeedModifier)) && (!this.gc.tileInfo.WallExist(tileData.posX + 1, tileData.posY) || !this.gc.tileInfo.WallExist(tileData.posX, tileData.posY + 1) || !this.gc.tileInfo.WallExist(tileData.posX + 1, tileData.posY + 1)) && (!this.gc.tileInfo.WallExist(tileData.posX + 1, tileData.posY) || !this.gc.tileInfo.WallExist(tileData.posX, tileData.posY - 1) || !this.gc.tileInfo.WallExist(tileData.posX + 1, tileData.posY - 1)) && (!this.gc.tileInfo.WallExist(tileData.posX - 1, tileData.posY) || !this.gc.tileInfo.WallExist(tileData.posX, tileData.posY + 1) || !this.gc.tileInfo.WallExist(tileData.posX - 1, tileData.posY + 1)) && (!this.gc.tileInfo.WallExist(tileData.posX - 1, tileData.posY) || !this.gc.tileInfo.WallExist(tileData.posX, tileData.posY - 1) || !this.gc.tileInfo.WallExist(tileData.posX - 1, tileData.posY - 1)) && (this.agent.isPlayer <= 0 || this.agent.justHitByAgent.isPlayer <= 0) && (!this.agent.testingNewWallDestroy || !this.agent.arenaFighting)) || (this.agent.agentSpriteTransform.localScale.x == 3f && tileData.wallMaterial != wallMaterialType.Steel) || (this.agent.chargingForward && (tileData.wallMaterial != wallMaterialType.Steel || this.agent.oma.superSpecialAbility || this.agent.statusEffects.hasTrait("ChargeMorePowerful")) && tileData.wallMaterial != wallMaterialType.Border))
					{
						// Plain trigger contacts on this collider never break anything here;
						// breaking needs a raycast, scale 3, charging or the smaller detector.
						if (isRaycast || this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward || isSmallerDetector)
						{
							GameObject gameObject = other.gameObject;
							Door.freerAgent = this.agent.lastHitByAgent;
							this.gc.tileInfo.DestroyWallTileAtPosition(position.x, position.y, Vector3.zero, true, this.agent.lastHitByAgent, false, true, false, this.agent);
							if (this.agent.testingNewWallDestroy)
							{
								if (this.agent.agentSpriteTransform.localScale.x != 3f && !this.agent.chargingForward && !isRaycast)
								{
									// After a trigger-side break in the new mode, the agent's
									// velocity is set back to curWallDestroyVelocity so it keeps
									// going through the wall. It is also moved to layer 10 while
									// the detector body is simulated.
									this.agent.rb.velocity = this.agent.curWallDestroyVelocity;
									if (this.rb.simulated)
									{
										this.agent.go.layer = 10;
									}
								}
							}
							this.tilesDestroyed = true;
							this.gc.audioHandler.Play(this.agent, "WallDestroy");
							if (tileData.wallMaterial == wallMaterialType.Glass)
							{
								this.gc.audioHandler.Play(this.agent, "WallDestroyGlass");
							}
							// The broken wall's object moves to layer 1 right after destruction.
							gameObject.layer = 1;
							// Noise is spawned only by the side that owns this agent: the server,
							// a client holding control, or the local player.
							if (this.gc.serverPlayer || this.agent.objectMultPlayfield.clientHasControl || (!this.gc.serverPlayer && this.agent.isPlayer != 0 && this.agent.localPlayer))
							{
								if (!this.agent.statusEffects.hasTrait("HitObjectsNoNoise"))
								{
									this.gc.spawnerMain.SpawnNoise(position, 1f, null, null, this.agent);
								}
							}
							if (this.agent.isPlayer > 0)
							{
								GameController.gameController.stats.AddToStat(this.agent, "Destruction", 1);
							}
							// Scale 3 and charging credit the agent itself and give a lighter
							// shake. Knocked-through walls use AgentBody and credit the player who
							// knocked the agent when the knocker was an agent.
							if (this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward)
							{
								this.gc.OwnCheck(this.agent, gameObject, "Normal", 0);
								this.gc.ScreenShake(0.25f, 80f, this.agent.tr.position, this.agent);
							}
							else
							{
								this.gc.OwnCheck(this.agent, gameObject, "AgentBody", 1);
								this.gc.ScreenShake(0.25f, 160f, this.agent.tr.position, this.agent);
								if (this.agent.knockedByObject != null && this.agent.knockedByObject.playfieldObjectType == "Agent" && this.agent.lastHitByAgent != null && this.agent.lastHitByAgent.isPlayer > 0)
								{
									GameController.gameController.stats.AddToStat(this.agent.lastHitByAgent, "Destruction", 1);
								}
							}
							if (num > 17 - this.breakSpeedModifier)
							{
								this.numWallsBroken++;
							}
							// The test is equality, so the fifth counted break stops the agent
							// once and reverts it immediately.
							if (this.numWallsBroken == 5)
							{
								this.wallsStop = true;
								this.agent.go.layer = 20;
								this.DisableIfPossible();
								base.StartCoroutine(this.RevertWallDestroyDetector(true));
							}
						}
					}
					else if (this.agent.agentSpriteTransform.localScale.x != 3f || (tileData.wallMaterial == wallMaterialType.Steel && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("ChargeMorePowerful")))
					{
						this.agent.agentHelperTr.localPosition = new Vector3(-0.72f, 0f, 0f);
						TileData tileData2 = this.gc.tileInfo.GetTileData(this.agent.agentHelperTr.position);
						this.agent.agentHelperTr.localPosition = new Vector3(0.48f, 0f, 0f);
						TileData tileData3 = this.gc.tileInfo.GetTileData(this.agent.agentHelperTr.position);
						// Stops if the tile behind is passable for this agent (not Border, and not
						// Steel unless charge powers apply), or if the tile ahead is Border or
						// Steel without those powers.
						if (((tileData2.wallMaterial != wallMaterialType.Steel || this.agent.oma.superSpecialAbility || this.agent.statusEffects.hasTrait("ChargeMorePowerful")) && tileData2.wallMaterial != wallMaterialType.Border) || (tileData3.wallMaterial == wallMaterialType.Steel && !this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("ChargeMorePowerful")) || tileData3.wallMaterial == wallMaterialType.Border)
						{
							// Under testingNewWallDestroy, a smaller-detector hit while already on
							// layer 20 leaves wallsStop and the layer as they are.
							if (!this.agent.testingNewWallDestroy || !isSmallerDetector || this.agent.go.layer != 20)
							{
								this.wallsStop = true;
								this.agent.go.layer = 20;
							}
							this.DisableIfPossible();
							base.StartCoroutine(this.RevertWallDestroyDetector(false));
							// A charge into a solid wall ends the charge. Unless
							// superSpecialAbility or ChargeNoTrip applies, the agent is knocked
							// back from a point 0.32 ahead with a force of num times 30 (a speed
							// of 20 gives 600) and trips.
							if (this.agent.chargingForward)
							{
								this.agent.movement.StopChargingForward();
								this.agent.agentHelperTr.localPosition = new Vector3(0.32f, 0f, 0f);
								if (!this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("ChargeNoTrip"))
								{
									this.agent.movement.KnockBackCharge(this.agent.agentHelperTr.gameObject, num * 30f, null);
									this.agent.Trip(null);
								}
								this.gc.audioHandler.Play(this.agent, "ChargeIntoSolidWall");
								this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 1f, null, null, this.agent);
								this.gc.ScreenShake(0.25f, 120f, this.agent.tr.position, this.agent);
							}
						}
					}
				}
			}
			else if (other.CompareTag("ObjectReal") || other.CompareTag("ObjectRealSprite"))
			{
				float num2 = this.agent.rb.velocity.magnitude;
				this.SetBreakModifier(num2);
				// Sprite colliders resolve their ObjectReal, ExtraSprite parts through their
				// grandparent and others through ObjectSprite. They count only when the object has
				// chargeSpecialDestroy.
				ObjectReal objectReal = other.GetComponent<ObjectReal>();
				if (other.CompareTag("ObjectRealSprite"))
				{
					if (other.name.Contains("ExtraSprite"))
					{
						objectReal = other.transform.parent.transform.parent.GetComponent<ObjectReal>();
					}
					else
					{
						objectReal = other.GetComponent<ObjectSprite>().objectReal;
					}
					if (!objectReal.chargeSpecialDestroy)
					{
						return;
					}
				}
				// flag marks the object as breakable. It is false for Hard doors, for
				// cantBeDestroyed objects, and for non-window objects with a threshold above 30
				// that do not accumulate damage.
				bool flag = true;
				if (objectReal.objectName == "Door")
				{
					Door door = (Door)objectReal;
					if (door.doorType == "Hard")
					{
						flag = false;
					}
				}
				else if (objectReal.cantBeDestroyed)
				{
					flag = false;
				}
				else if (objectReal.damageThreshold > 30 && !objectReal.damageAccumulates && objectReal.objectName != "Window")
				{
					flag = false;
				}
				// Floor objects always count as breakable and get ObjectCollide, unless the agent
				// is on layer 20.
				if (objectReal.OnFloor && this.agent.go.layer != 20)
				{
					flag = true;
					objectReal.ObjectCollide(this.agent, true);
				}
				if (!this.gc.serverPlayer && this.agent.isPlayer == 0 && this.agent.recentlyKnockedBack <= 1.6f)
				{
					return;
				}
				if (this.agent.go.layer != 10 && this.agent.testingNewWallDestroy)
				{
					if (this.agent.agentSpriteTransform.localScale.x != 3f && !this.agent.chargingForward)
					{
						num2 = this.agent.curWallDestroyVelocity.magnitude;
					}
				}
				if ((num2 > 17 - this.breakSpeedModifier || this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward) && flag)
				{
					if (isRaycast || this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward || isSmallerDetector)
					{
						// The list check makes repeated contacts with the same object during one
						// run harmless.
						if (!this.destroyedObjects.Contains(objectReal))
						{
							this.destroyedObjects.Add(objectReal);
							if (objectReal.damageOnTouch)
							{
								this.agent.Damage(objectReal);
							}
							// Damage is credited to the agent when it has scale 3 or is charging.
							// Otherwise it goes to the agent who last hit it, or to the agent
							// itself when there is none.
							if (this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward)
							{
								objectReal.Damage(this.agent);
							}
							else if (this.agent.lastHitByAgent != null)
							{
								objectReal.Damage(this.agent.lastHitByAgent);
							}
							else
							{
								objectReal.Damage(this.agent);
							}
							if (objectReal.destroying || objectReal.justDamaged)
							{
								if (this.agent.agentSpriteTransform.localScale.x == 3f || this.agent.chargingForward)
								{
									this.gc.ScreenShake(0.25f, 80f, this.agent.tr.position, this.agent);
								}
								else
								{
									this.gc.ScreenShake(0.25f, 160f, this.agent.tr.position, this.agent);
								}
								if (this.agent.testingNewWallDestroy && this.agent.agentSpriteTransform.localScale.x != 3f && !this.agent.chargingForward && !isRaycast)
								{
									this.agent.rb.velocity = this.agent.curWallDestroyVelocity;
								}
							}
							if (this.gc.serverPlayer && !objectReal.noDamageNoise && !this.agent.statusEffects.hasTrait("HitObjectsNoNoise"))
							{
								this.gc.spawnerMain.SpawnNoise(objectReal.FindDamageNoisePos(objectReal.tr.position), (float)objectReal.noiseHitVol, null, null, this.agent);
							}
							// The ownership check type depends on agent.rigidBody2D's current
							// velocity, not on num2.
							if (this.agent.rigidBody2D.velocity.magnitude > 17 - this.breakSpeedModifier)
							{
								this.gc.OwnCheck(this.agent, other.gameObject, "AgentBody", 1);
							}
							else
							{
								this.gc.OwnCheck(this.agent, other.gameObject, "Normal", 0);
							}
						}
					}
				}
				else if (this.agent.agentSpriteTransform.localScale.x != 3f && !flag)
				{
					this.agent.agentHelperTr.localPosition = new Vector3(-0.72f, 0f, 0f);
					TileData tileData4 = this.gc.tileInfo.GetTileData(this.agent.agentHelperTr.position);
					this.agent.agentHelperTr.localPosition = new Vector3(0.48f, 0f, 0f);
					TileData tileData5 = this.gc.tileInfo.GetTileData(this.agent.agentHelperTr.position);
					if (!this.agent.testingNewWallDestroy || !isSmallerDetector || this.agent.go.layer != 20)
					{
						this.wallsStop = true;
						this.agent.go.layer = 20;
					}
					this.DisableIfPossible();
					base.StartCoroutine(this.RevertWallDestroyDetector(false));
					if (this.agent.chargingForward)
					{
						this.agent.movement.StopChargingForward();
						this.agent.agentHelperTr.localPosition = new Vector3(0.32f, 0f, 0f);
						if (!this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("ChargeNoTrip"))
						{
							this.agent.movement.KnockBackCharge(this.agent.agentHelperTr.gameObject, num2 * 30f, null);
							this.agent.Trip(null);
						}
						this.gc.audioHandler.Play(this.agent, "ChargeIntoSolidWall");
						this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 1f, null, null, this.agent);
						this.gc.ScreenShake(0.25f, 120f, this.agent.tr.position, this.agent);
					}
				}
			}
			else if (other.CompareTag("Hole"))
			{
				TileData tileData6 = this.gc.tileInfo.GetTileData(other.transform.position);
				// A charging agent stops at a hole and reverts at once, unless the tile is a
				// conveyor belt.
				if (!tileData6.conveyorBelt && this.agent.chargingForward)
				{
					this.agent.go.layer = 20;
					this.DisableIfPossible();
					base.StartCoroutine(this.RevertWallDestroyDetector(true));
					this.agent.movement.StopChargingForward();
				}
			}
		}
	}

	/// <summary>
	/// Turns the detector on and switches the agent's body to continuous collision so fast movement
	/// does not pass through walls; RevertWallDestroyDetector undoes this.
	/// </summary>
	public void EnableIfPossible()
	{
		this.circleCollider.enabled = true;
		this.rb.simulated = true;
		this.agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
	}

	public void DisableIfPossible()
	{
	}

	/// <summary>
	/// Runs only when revertingMagnitude is 0. It stores the largest of the two samples and the
	/// current velocity as revertingMagnitude, so collided keeps breaking with that speed while the
	/// agent is stopped. Non-immediate reverts wait two fixed steps before clearing the hit state
	/// and two more before clearing the samples.
	/// </summary>
	public IEnumerator RevertWallDestroyDetector(bool isImmediate)
	{
		if (this.revertingMagnitude == 0f)
		{
			if (this.previousPreviousMagnitude > this.previousMagnitude)
			{
				this.revertingMagnitude = this.previousPreviousMagnitude;
			}
			else
			{
				this.revertingMagnitude = this.previousMagnitude;
			}
			if (this.agent.rb.velocity.magnitude > this.revertingMagnitude)
			{
				this.revertingMagnitude = this.agent.rb.velocity.magnitude;
			}
			if (!isImmediate)
			{
				yield return new WaitForFixedUpdate();
				yield return new WaitForFixedUpdate();
			}
			this.revertingMagnitude = 0f;
			this.agentPosColliding = Vector2.zero;
			this.wallColliding = null;
			this.tilesDestroyed = false;
			this.wallCollider = null;
			// The detector stays on while charging or with a scale above 1. Otherwise it is
			// switched off, and collision returns to Discrete unless the agent is bouncy or arena
			// fighting.
			if (!this.agent.chargingForward)
			{
				if (this.agent.agentSpriteTransform.localScale.x <= 1f)
				{
					this.circleCollider.enabled = false;
					this.rb.simulated = false;
					this.rb.Sleep();
					if (!this.agent.bouncy && !this.agent.arenaFighting)
					{
						this.agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
					}
				}
			}
			if (!isImmediate)
			{
				yield return new WaitForFixedUpdate();
				yield return new WaitForFixedUpdate();
			}
			// The samples return to -1 and the smaller detector is switched off last, after the
			// waits.
			this.previousMagnitude = -1f;
			this.previousPreviousMagnitude = -1f;
			this.mySmallerDetectorCollider.enabled = false;
		}
		yield break;
	}
}
