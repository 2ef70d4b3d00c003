/*
 * Runs a wall-mounted turret that the server aims and fires at agents chosen by a shared target
 * mode. Start places and orients the turret against its wall once, and stores the angle so clients
 * can copy it. Each server update, while at least one camera is linked, FindOpponent keeps agents
 * that pass isOpponent, are in range and in line of sight, and are seen by a linked camera, then
 * picks the nearest. ObjectUpdate turns toward that target and fires on a cooldown. Menu buttons
 * change the mode; clients forward the choice to the server, which resets relationships through
 * SetTargetRelationships.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Turret : ObjectReal
{
	/// <summary>
	/// Nearest qualifying agent from the last FindOpponent pass; null when none qualifies or no
	/// camera is linked.
	/// </summary>
	public Agent opponent;
	/// <summary>
	/// Agents the turret has already fired at; ObjectUpdate checks this list so each target adds
	/// hate toward the turret only once.
	/// </summary>
	public List<Agent> agentsWhoObjectHates = new List<Agent>();
	public List<Agent> agentsInView = new List<Agent>();
	/// <summary>
	/// ObjectUpdate searches for targets only while this list is non-empty; FindOpponent takes a
	/// target only if some camera in camerasViewingReal has that agent in its agentsInView.
	/// </summary>
	public List<int> camerasViewing = new List<int>();
	public List<SecurityCam> camerasViewingReal = new List<SecurityCam>();
	public int stage;
	public float timeToNextStage;
	/// <summary>
	/// Fire cooldown in seconds; ObjectUpdate lowers it only while there is a target and fires once
	/// it reaches zero.
	/// </summary>
	public float timeSinceLastBullet;
	public LayerMask myLayerMaskEfficient;
	private Movement movement;
	public bool superTurret;

	/// <summary>
	/// Target mode kept in the object's synced string; isOpponent matches "NonOwners", "Owners" and
	/// "Everyone". Writes go through the Network setter.
	/// </summary>
	public string targets
	{
		get
		{
			return this.ora.objectString1;
		}
		set
		{
			this.ora.NetworkobjectString1 = value;
		}
	}

	/// <summary>
	/// Angle in degrees about z that the server picks in Start; SetClientRotation applies it on
	/// clients.
	/// </summary>
	public float initialTurretRotation
	{
		get
		{
			return this.ora.objectFloat1;
		}
		set
		{
			this.ora.NetworkobjectFloat1 = value;
		}
	}

	/// <summary>
	/// Called from both Awake and RecycleAwake, so new and reused turrets start with the same
	/// settings; Start may later raise damageThreshold.
	/// </summary>
	public void SetVars()
	{
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.shiftAmountEW = 0.2f;
		this.shiftAmountN = 0.36f;
		this.interactable = false;
		this.attachedToWall = true;
		this.hackable = true;
		this.hazardType = "NoFlee";
		this.timeToNextStage = 3f;
		this.damageThreshold = 15;
		this.movement = base.GetComponent<Movement>();
		// Special spawn chance is off in the Tutorial level only.
		if (this.gc.levelType == "Tutorial")
		{
			this.spawnChanceSpecial = false;
		}
		else
		{
			this.spawnChanceSpecial = true;
		}
		this.electronic = true;
		this.aimAtObject = true;
		this.attractAutoAim = true;
		this.hasUpdate = true;
	}

	/// <summary>
	/// Clears targeting, camera links and super status, and stops coroutines such as
	/// SetClientRotation, so a recycled turret keeps nothing from its last use.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.opponent = null;
		this.stage = 0;
		this.timeSinceLastBullet = 0f;
		this.initialTurretRotation = 0f;
		this.agentsWhoObjectHates = new List<Agent>();
		this.agentsInView = new List<Agent>();
		this.camerasViewing = new List<int>();
		this.camerasViewingReal = new List<SecurityCam>();
		this.superTurret = false;
		base.StopAllCoroutines();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
		this.movement = base.GetComponent<Movement>();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
		// On the server every turret starts in "NonOwners" mode.
		if (this.gc.serverPlayer)
		{
			this.targets = "NonOwners";
		}
		// Super turrets appear past endless level 9, or past level 6 in QuickGame; at level 7 only
		// the QuickGame rule applies. They need a 30-damage hit to break and fire every 0.2 s
		// instead of 0.3 s.
		if ((!this.gc.challenges.Contains("QuickGame") && this.gc.sessionDataBig.curLevelEndless > 9) || (this.gc.challenges.Contains("QuickGame") && this.gc.sessionDataBig.curLevelEndless > 6))
		{
			this.superTurret = true;
			this.damageThreshold = 30;
			this.ChangeSprite("Turret2");
			this.ChangeObjectRealName(this.gc.nameDB.GetName("Turret2", "Object"));
		}
		TileData tileData = this.gc.tileInfo.GetTileData(this.tr.position);
		if (tileData.dangerousToWalk || tileData.conveyorBelt || tileData.hole)
		{
			// Only the server removes a turret on a hazard, conveyor or hole tile and stops here;
			// clients go on with setup.
			if (this.gc.serverPlayer)
			{
				this.RemoveMe();
				return;
			}
		}
		base.StartCoroutine(base.SpawnObjectAgentAtStart());
		this.objectHitbox.offset = new Vector2(0.16f, 0f);
		this.objectHitbox.size = new Vector2(0.8f, 0.8f);
		int num;
		int num2;
		// Looks up the wall-grid indices just below the turret; the N and S branches test the two
		// neighbours at num - 1 and num + 1 for walls.
		this.gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(this.tr.position.x, this.tr.position.y - 0.16f), out num, out num2);
		if (this.gc.serverPlayer)
		{
			// Rotation follows the wall-facing direction: E 0°, N 90°, W 180°, S 270°, with a
			// position shift toward the wall.
			string text = this.direction;
			if (text != null)
			{
				if (!(text == "N"))
				{
					if (!(text == "S"))
					{
						if (!(text == "E"))
						{
							if (text == "W")
							{
								this.tr.rotation = Quaternion.Euler(0f, 0f, 180f);
								this.tr.position = new Vector3(this.tr.position.x + 0.16f, this.tr.position.y, this.tr.position.z);
							}
						}
						else
						{
							this.tr.rotation = Quaternion.Euler(0f, 0f, 0f);
							this.tr.position = new Vector3(this.tr.position.x - 0.16f, this.tr.position.y, this.tr.position.z);
						}
					}
					else
					{
						this.tr.rotation = Quaternion.Euler(0f, 0f, 270f);
						// If a wall sits beside the tile, the turret turns 45° away from it and
						// moves over, so a south-facing turret becomes 315° or 225°.
						if (this.gc.tileInfo.tileArray[num - 1, num2].wallMaterial != TileData.wallMaterialType.None)
						{
							this.tr.rotation = Quaternion.Euler(0f, 0f, 315f);
							this.tr.position = new Vector3(this.tr.position.x - 0.16f, this.tr.position.y + 0.14f, this.tr.position.z);
						}
						else if (this.gc.tileInfo.tileArray[num + 1, num2].wallMaterial != TileData.wallMaterialType.None)
						{
							this.tr.rotation = Quaternion.Euler(0f, 0f, 225f);
							this.tr.position = new Vector3(this.tr.position.x + 0.16f, this.tr.position.y + 0.14f, this.tr.position.z);
						}
						else
						{
							this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + 0.14f, this.tr.position.z);
						}
					}
				}
				else
				{
					this.tr.rotation = Quaternion.Euler(0f, 0f, 90f);
					if (this.gc.tileInfo.tileArray[num - 1, num2].wallMaterial != TileData.wallMaterialType.None)
					{
						this.tr.rotation = Quaternion.Euler(0f, 0f, 45f);
						this.tr.position = new Vector3(this.tr.position.x - 0.16f, this.tr.position.y - 0.16f, this.tr.position.z);
					}
					else if (this.gc.tileInfo.tileArray[num + 1, num2].wallMaterial != TileData.wallMaterialType.None)
					{
						this.tr.rotation = Quaternion.Euler(0f, 0f, 135f);
						this.tr.position = new Vector3(this.tr.position.x + 0.16f, this.tr.position.y - 0.16f, this.tr.position.z);
					}
					else
					{
						this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y - 0.16f, this.tr.position.z);
					}
				}
			}
			// Saves the final angle in the synced float so clients can reproduce it.
			this.initialTurretRotation = this.tr.eulerAngles.z;
		}
		else
		{
			base.StartCoroutine(this.SetClientRotation());
		}
	}

	/// <summary>
	/// Waits until gc.loadCompleteEarly before rotating, so the synced angle is read only once
	/// loading has reached that point.
	/// </summary>
	private IEnumerator SetClientRotation()
	{
		while (!this.gc.loadCompleteEarly)
		{
			yield return null;
		}
		this.tr.rotation = Quaternion.Euler(0f, 0f, this.initialTurretRotation);
		yield break;
	}

	public override void Trap(Agent myAgent)
	{
		base.Trap(myAgent);
		this.MakeFunctional();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		this.HackObject(agent);
	}

	/// <summary>
	/// Shows the menu only when the agent is operating the turret from range, as after
	/// InteractFar's hack.
	/// </summary>
	public override void FinishedOperating()
	{
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.ShowObjectButtons();
		}
	}

	/// <summary>
	/// Adds the three mode buttons. buttonsExtra gets one entry per button so both lists stay
	/// aligned by index, and " *" marks the current mode.
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		this.buttons.Add("TurretAttackOwners");
		if (this.targets == "Owners")
		{
			this.buttonsExtra.Add(" *");
		}
		else
		{
			this.buttonsExtra.Add(string.Empty);
		}
		this.buttons.Add("TurretAttackNonOwners");
		if (this.targets == "NonOwners")
		{
			this.buttonsExtra.Add(" *");
		}
		else
		{
			this.buttonsExtra.Add(string.Empty);
		}
		this.buttons.Add("TurretAttackEveryone");
		if (this.targets == "Everyone")
		{
			this.buttonsExtra.Add(" *");
		}
		else
		{
			this.buttonsExtra.Add(string.Empty);
		}
		// HackExplode appears for a Hacker with the super special ability, or for any agent with
		// the HacksBlowUpObjects trait.
		if ((this.interactingAgent.oma.superSpecialAbility && this.interactingAgent.agentName == "Hacker") || this.interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
		{
			this.buttons.Add("HackExplode");
			this.buttonsExtra.Add(string.Empty);
		}
	}

	/// <summary>
	/// Sets the mode locally. The server then rebuilds relationships, while a client sends the same
	/// action name to the server, where ObjectAction repeats it. "Allies" and "Enemies" match no
	/// agent in isOpponent.
	/// </summary>
	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "TurretAttackEveryone":
			this.targets = "Everyone";
			if (this.gc.serverPlayer)
			{
				this.SetTargetRelationships();
			}
			else
			{
				this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "TurretAttackEveryone");
			}
			this.RefreshButtons();
			break;
		case "TurretAttackAllies":
			this.targets = "Allies";
			if (this.gc.serverPlayer)
			{
				this.SetTargetRelationships();
			}
			else
			{
				this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "TurretAttackAllies");
			}
			this.RefreshButtons();
			break;
		case "TurretAttackEnemies":
			this.targets = "Enemies";
			if (this.gc.serverPlayer)
			{
				this.SetTargetRelationships();
			}
			else
			{
				this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "TurretAttackEnemies");
			}
			this.RefreshButtons();
			break;
		case "TurretAttackOwners":
			this.targets = "Owners";
			if (this.gc.serverPlayer)
			{
				this.SetTargetRelationships();
			}
			else
			{
				this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "TurretAttackOwners");
			}
			this.RefreshButtons();
			break;
		case "TurretAttackNonOwners":
			this.targets = "NonOwners";
			if (this.gc.serverPlayer)
			{
				this.SetTargetRelationships();
			}
			else
			{
				this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "TurretAttackNonOwners");
			}
			this.RefreshButtons();
			break;
		// Any other button ends the interaction.
		default:
			this.StopInteraction();
			break;
		}
	}

	/// <summary>
	/// Applies actions received over the network: mode changes, and "FireGun", where extraFloat
	/// carries the bullet ID and extraObject the target.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!this.noMoreObjectActions)
		{
			if (myAction != null)
			{
				if (!(myAction == "TurretAttackEveryone"))
				{
					if (!(myAction == "TurretAttackAllies"))
					{
						if (!(myAction == "TurretAttackEnemies"))
						{
							if (!(myAction == "TurretAttackOwners"))
							{
								if (!(myAction == "TurretAttackNonOwners"))
								{
									if (myAction == "FireGun")
									{
										this.FireGun((int)extraFloat, extraObject.objectNetID);
									}
								}
								else
								{
									this.targets = "NonOwners";
									this.SetTargetRelationships();
								}
							}
							else
							{
								this.targets = "Owners";
								this.SetTargetRelationships();
							}
						}
						else
						{
							this.targets = "Enemies";
							this.SetTargetRelationships();
						}
					}
					else
					{
						this.targets = "Allies";
						this.SetTargetRelationships();
					}
				}
				else
				{
					this.targets = "Everyone";
					this.SetTargetRelationships();
				}
			}
		}
		// The skip flag lasts for one call only and is cleared whether or not it was set.
		this.noMoreObjectActions = false;
	}

	/// <summary>
	/// Opponents under the current mode become Neutral in both directions with hate and strikes
	/// cleared. Non-opponents sharing the turret's ownerID become Aligned, and all other agents
	/// stay as they were.
	/// </summary>
	public void SetTargetRelationships()
	{
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			if (this.isOpponent(this.gc.agentList[i], false))
			{
				this.gc.agentList[i].relationships.SetRelHate(this.objectAgent, 0);
				this.gc.agentList[i].relationships.SetStrikes(this.objectAgent, 0);
				this.gc.agentList[i].relationships.SetRel(this.objectAgent, "Neutral");
				this.objectAgent.relationships.SetRel(this.gc.agentList[i], "Neutral");
			}
			else if (this.gc.agentList[i].ownerID == this.owner)
			{
				this.gc.agentList[i].relationships.SetRelHate(this.objectAgent, 0);
				this.gc.agentList[i].relationships.SetStrikes(this.objectAgent, 0);
				this.gc.agentList[i].relationships.SetRel(this.objectAgent, "Aligned");
				this.objectAgent.relationships.SetRel(this.gc.agentList[i], "Aligned");
			}
		}
	}

	public void ToggleFunctional()
	{
		if (this.functional)
		{
			this.MakeNonFunctional(null);
		}
		else
		{
			this.MakeFunctional();
		}
	}

	public void SwitchOn()
	{
	}

	public void SwitchOff()
	{
	}

	/// <summary>
	/// Runs the base first and switches on only if not already functional, so repeat calls do
	/// nothing more.
	/// </summary>
	public override void MakeFunctional()
	{
		base.MakeFunctional();
		if (!this.functional)
		{
			this.functional = true;
			this.SwitchOn();
		}
	}

	/// <summary>
	/// Mirrors MakeFunctional, and also destroys the turret's light when it turns off.
	/// </summary>
	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (this.functional)
		{
			this.functional = false;
			this.DestroyLightReal();
			this.SwitchOff();
		}
	}

	/// <summary>
	/// True when a line from the turret to the object hits nothing in myLayerMaskEfficient.
	/// </summary>
	public bool HasLOSObject360(PlayfieldObject playfieldObject, float myDist)
	{
		return !Physics2D.Linecast(this.tr.position, playfieldObject.tr.position, this.myLayerMaskEfficient);
	}

	/// <summary>
	/// One hit of at least damageThreshold destroys the turret: 20 damage breaks a normal turret
	/// (15) but not a super turret (30).
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= (float)this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// First applies shared filters, then the mode rule. brainMustBeActive is true in FindOpponent
	/// and false in SetTargetRelationships.
	/// </summary>
	public bool isOpponent(Agent myAgent, bool brainMustBeActive)
	{
		if (!brainMustBeActive || myAgent.brain.active)
		{
			// Skips invisible, ghost and object agents; prisoners count only when they have an
			// owner.
			if (!myAgent.invisible && !myAgent.ghost && !myAgent.objectAgent && (myAgent.prisoner <= 0 || myAgent.ownerID != 0))
			{
				if (!myAgent.statusEffects.hasTrait("InvisibleToCameras"))
				{
					if (this.targets == "NonOwners")
					{
						// NonOwners matches a different owner, or the same owner from another
						// chunk when the turret has no sector or the sectors differ. The Owners
						// rule below is its exact opposite, so each filtered agent falls under
						// exactly one of the two.
						if (myAgent.ownerID != this.owner || (myAgent.startingChunk != this.startingChunk && (this.startingSector == 0 || myAgent.startingSector != this.startingSector)))
						{
							return true;
						}
					}
					else if (this.targets == "Owners")
					{
						if (myAgent.ownerID == this.owner && (myAgent.startingChunk == this.startingChunk || (this.startingSector != 0 && myAgent.startingSector == this.startingSector)))
						{
							return true;
						}
					}
					else if (this.targets == "Everyone")
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Always clears agentsInView. When the turret is non-functional or destroyed, the list stays
	/// empty and opponent ends up null.
	/// </summary>
	public void FindOpponent()
	{
		this.agentsInView.Clear();
		if (this.functional && !this.destroyed)
		{
			this.opponent = null;
			for (int i = 0; i < this.gc.activeBrainAgentList.Count; i++)
			{
				Agent agent = this.gc.activeBrainAgentList[i];
				bool flag = this.isOpponent(agent, true);
				// Agents off the floor grid (floor material None) are ignored.
				if (flag && agent.curTileData.floorMaterial != TileData.floorMaterialType.None)
				{
					float num = Vector2.Distance(agent.curPosition, this.curPosition);
					// The range is under 9 units, measured between curPosition values.
					if (num < 9f && this.HasLOSObject360(agent, num))
					{
						bool flag2 = false;
						// An agent counts only if at least one linked camera currently sees it.
						for (int j = 0; j < this.camerasViewingReal.Count; j++)
						{
							if (this.camerasViewingReal[j].agentsInView.Contains(agent))
							{
								flag2 = true;
								break;
							}
						}
						if (flag2)
						{
							this.agentsInView.Add(agent);
						}
					}
				}
			}
		}
		// Picks the nearest candidate by transform distance; with none, opponent stays null.
		this.opponent = null;
		Agent agent2 = null;
		float num2 = 100000f;
		for (int k = 0; k < this.agentsInView.Count; k++)
		{
			float num3 = Vector2.Distance(this.tr.position, this.agentsInView[k].tr.position);
			if (num3 < num2)
			{
				agent2 = this.agentsInView[k];
				num2 = num3;
			}
		}
		if (agent2 != null)
		{
			this.opponent = agent2;
		}
	}

	/// <summary>
	/// The server calls this with -1 and Invalid and uses its own opponent; a client gets both from
	/// the server's broadcast and looks the target up by net ID.
	/// </summary>
	public void FireGun(int bulletNetID, NetworkInstanceId opponentID)
	{
		if (!this.gc.serverPlayer)
		{
			this.opponent = ClientScene.FindLocalObject(opponentID).GetComponent<Agent>();
		}
		if (this.opponent != null)
		{
			Bullet bullet = this.gc.spawnerMain.SpawnBullet(this.tr.position, bulletStatus.Normal, this);
			bullet.movement.RotateToObjectOffsetTr(this.opponent.go);
			// Starts the bullet 0.48 units from the turret's centre along the aim line.
			bullet.movement.MoveForwardTransform(0.48f);
			this.gc.audioHandler.Play(this, "MachineGunFire");
			if (this.gc.multiplayerMode)
			{
				if (this.gc.serverPlayer)
				{
					// The server gives the bullet a random ID from 0 to 9999 and sends it with the
					// target, so each client's copy of the bullet shares that ID.
					bullet.bulletNetID = UnityEngine.Random.Range(0, 10000);
					opponentID = this.opponent.objectNetID;
					this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "FireGun", (float)bullet.bulletNetID, opponentID);
				}
				else
				{
					bullet.bulletNetID = bulletNetID;
				}
			}
		}
	}

	/// <summary>
	/// Physics runs only while the object is active and not destroying or destroyed. changeStatus
	/// records the requested state but does not change which branch runs.
	/// </summary>
	public override void SimulateRb(bool isSimulated, bool changeStatus)
	{
		if (changeStatus)
		{
			this.simulatedRb = isSimulated;
		}
		if (this.activeObject && !this.destroying && !this.destroyed)
		{
			this.rb.simulated = true;
			this.objectSprite.rb.simulated = true;
		}
		else
		{
			this.rb.simulated = false;
			this.objectSprite.rb.simulated = false;
			this.rb.Sleep();
			this.objectSprite.rb.Sleep();
		}
	}

	/// <summary>
	/// Server only; clients see the results through synced rotation and FireGun actions.
	/// </summary>
	public override void ObjectUpdate()
	{
		if (!this.destroyed && this.activeObject && this.gc.serverPlayer)
		{
			// With no linked cameras the turret drops its target and holds still.
			if (this.camerasViewing.Count > 0)
			{
				this.FindOpponent();
			}
			else
			{
				this.agentsInView.Clear();
				this.opponent = null;
			}
			if (this.opponent != null)
			{
				this.timeSinceLastBullet -= Time.deltaTime;
				Vector3 vector = this.opponent.tr.position - this.tr.position;
				vector.Normalize();
				// Converts the direction to degrees (57.29578 per radian); a target straight above
				// gives 90°.
				float z = Mathf.Atan2(vector.y, vector.x) * 57.29578f;
				Quaternion b = Quaternion.Euler(0f, 0f, z);
				// Turns part of the way each frame: at 60 fps the factor is about 0.25, so the
				// turret closes a quarter of the remaining angle per frame.
				this.tr.rotation = Quaternion.Slerp(this.tr.rotation, b, Time.deltaTime * 15f);
				if (this.timeSinceLastBullet <= 0f)
				{
					if (this.superTurret)
					{
						this.timeSinceLastBullet = 0.2f;
					}
					else
					{
						this.timeSinceLastBullet = 0.3f;
					}
					this.FireGun(-1, NetworkInstanceId.Invalid);
					// On the first shot at a new target, every agent that is Aligned, Loyal or
					// Submissive toward it gains 5 hate toward the turret's object agent.
					if (!this.agentsWhoObjectHates.Contains(this.opponent))
					{
						this.agentsWhoObjectHates.Add(this.opponent);
						for (int i = 0; i < this.gc.agentList.Count; i++)
						{
							string rel = this.gc.agentList[i].relationships.GetRel(this.opponent);
							if (rel == "Aligned" || rel == "Loyal" || rel == "Submissive")
							{
								this.gc.agentList[i].relationships.AddRelHate(this.objectAgent, 5);
							}
						}
					}
				}
			}
		}
	}
}
