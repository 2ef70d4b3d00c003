/*
 * Runs a security camera's vision on an agent: it sweeps a fan of particle beams, cuts each beam
 * off at walls and view-blocking objects, and decides whether another agent should be accosted.
 * Update calls ParticleUpdate each frame; it spawns the beam effects once, then updates one beam
 * every fourth frame. CheckAccost and DoAccost share countdownToNoise and the
 * doingMugging/copBotAccosting pair with that loop. On the server, ObjectAction messages mirror
 * spawning and removal to clients, and clients use spottedSomeone to pick the alert colour. Awake
 * must run, then SetupParticleStuff must fill the beam lists, before ParticleUpdate can index
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class AgentSecurityBeams : MonoBehaviour
{
	/// <summary>
	/// Returns the component to its unconfigured state. The lists are replaced with empty ones, so
	/// a later SetupParticleStuff adds beams again starting from index 0.
	/// </summary>
	public void RevertAllVars()
	{
		agent.oma.securityTargets = 0;
		agent.oma.securityType = 0;
		agent.oma.beamsEnabled = false;
		particlesOn = false;
		particlesChanging = false;
		agentsInView = new List<Agent>();
		particles = new List<GameObject>();
		particlesTr = new List<Transform>();
		particleSystems = new List<ParticleSystem>();
		beam = new List<Transform>();
		beamDirHelper = new List<Transform>();
		beamMovement = new List<Movement>();
		beamDirection = new List<int>();
		hitsAlloc = new RaycastHit2D[20];
		numBeams = 0;
		blindSpotDistance = 0f;
		particleShapeTimer = 0;
		countdownToNoise = 0f;
		spottedSomeone = false;
		agentsPreviouslyInView = false;
		rogueVisionOn = false;
		curAgentPos = Vector3.zero;
		stoppingPointDistance = 0f;
		// Cancels a pending RemoveParticlesSmallDelay started on this component; coroutines
		// started on the agent itself keep running.
		base.StopAllCoroutines();
	}

	private void Awake()
	{
		gc = GameController.gameController;
		tr = base.transform;
		agent = base.GetComponent<Agent>();
		// Needs a child named "AgentSecurityBeams" that holds the Beam0..BeamN transforms.
		beamsObject = tr.Find("AgentSecurityBeams").transform;
	}

	public void SetupParticleStuff()
	{
		hitsAlloc = new RaycastHit2D[20];
		numBeams = 4;
		blindSpotDistance = 0.96f;
		// Only the server writes the oma fields. A securityType of 0 counts as unset and becomes
		// Normal, so a type assigned earlier is kept.
		if (gc.serverPlayer)
		{
			agent.oma.beamsEnabled = true;
			agent.oma.securityTargets = 1;
			if (agent.oma.securityType == 0)
			{
				agent.oma.securityType = agent.oma.convertSecurityTypeToInt("Normal");
			}
		}
		particlesOn = true;
		// Each BeamN child must have a BeamDirHelper child and a Movement component; these lists
		// are appended to, not cleared.
		for (int i = 0; i < numBeams; i++)
		{
			beam.Add(beamsObject.Find("Beam" + i).transform);
			beamDirHelper.Add(beam[i].Find("BeamDirHelper").transform);
			beamMovement.Add(beam[i].GetComponent<Movement>());
			beamDirection.Add(0);
		}
		SetupBeams();
		if (gc.challenges.Contains("RogueVision"))
		{
			rogueVisionOn = true;
		}
		agent.ambientAudio = "CopBotCam";
	}

	public void SwitchOn()
	{
		SpawnParticles(false);
	}

	public void SwitchOff()
	{
		spottedSomeone = false;
		RemoveParticles(true, false);
	}

	public void DisableBeams()
	{
		agent.oma.beamsEnabled = false;
		SwitchOff();
	}

	/// <summary>
	/// The target counts as seen when it lies within 25 degrees of tr.right, a 50 degree cone, and
	/// no collider on myLayerMaskEfficient lies on the straight line to it.
	/// </summary>
	public bool HasLOSObjectNormal(PlayfieldObject playfieldObject, float myDist)
	{
		Vector2 vector = playfieldObject.tr.position - tr.position;
		float num = Vector2.Angle(vector, tr.right);
		if (num < 25f)
		{
			if (Physics2D.Linecast(tr.position, playfieldObject.tr.position, (int)myLayerMaskEfficient))
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Casts along beam beamNum from curAgentPos for up to 5.4 units. Among blocking hits it
	/// returns the transform position of the nearest one, and stores that hit's ray distance in
	/// stoppingPointDistance. It returns Vector2.zero and leaves the distance at 5.4 when nothing
	/// blocks.
	/// </summary>
	public Vector2 FindStoppingPoint(int beamNum)
	{
		Vector2 result = Vector2.zero;
		// The helper is a child of the beam, so placing it on the beam's local y axis turns the
		// helper-minus-agent vector into the beam's current pointing direction.
		beamDirHelper[beamNum].localPosition = new Vector3(0f, blindSpotDistance, 0f);
		result = beamDirHelper[beamNum].position - tr.position;
		// At most 20 hits fit in hitsAlloc. The loop keeps the closest blocker itself rather than
		// relying on hit order.
		int num = Physics2D.RaycastNonAlloc(curAgentPos, result.normalized, hitsAlloc, 5.4f, (int)myLayerMask);
		float num2 = 5.4f;
		Vector2 result2 = Vector2.zero;
		for (int i = 0; i < num; i++)
		{
			RaycastHit2D raycastHit2D = hitsAlloc[i];
			if (raycastHit2D.collider.CompareTag("Wall"))
			{
				Vector3 position = raycastHit2D.collider.transform.position;
				// The candidate is tested by the distance to the collider's centre, but num2
				// stores the ray hit distance. Example: a wall centred 3.0 away that the ray hits
				// at 2.6 sets num2 to 2.6.
				if (Vector2.Distance(curAgentPos, position) < num2)
				{
					num2 = raycastHit2D.distance;
					result2 = position;
				}
			}
			else if (raycastHit2D.collider.CompareTag("ObjectReal"))
			{
				bool flag = false;
				if (raycastHit2D.collider.tag == "Wall")
				{
					flag = true;
				}
				Vector3 position2 = raycastHit2D.collider.transform.position;
				if (flag && Vector2.Distance(curAgentPos, position2) < num2)
				{
					num2 = raycastHit2D.distance;
					result2 = position2;
				}
			}
			else if (raycastHit2D.collider.CompareTag("ObjectRealSprite"))
			{
				bool flag2 = false;
				// The sprite collider may sit one or two levels below its ObjectReal.
				ObjectReal component = raycastHit2D.collider.transform.parent.GetComponent<ObjectReal>();
				if (component == null)
				{
					component = raycastHit2D.collider.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				// A door blocks only while its sprite renders. Windows, bars, barbed wire and any
				// object flagged blocksView always block.
				if ((component.objectName == "Door" && ((Renderer)component.objectSprite.meshRenderer).enabled) || component.objectName == "Window" || component.objectName == "Bars" || component.objectName == "BarbedWire" || component.blocksView)
				{
					flag2 = true;
				}
				Vector3 position3 = raycastHit2D.collider.transform.position;
				if (flag2 && Vector2.Distance(agent.curPosition, position3) < num2)
				{
					num2 = raycastHit2D.distance;
					result2 = position3;
				}
			}
		}
		stoppingPointDistance = num2;
		return result2;
	}

	/// <summary>
	/// Sets starting angles that RotateParticles overwrites later. 245 and 295 are 270 minus and
	/// plus 25, the ends of the sweep.
	/// </summary>
	public void SetupBeams()
	{
		beam[0].localRotation = Quaternion.Euler(0f, 0f, 245f);
		beam[1].localRotation = Quaternion.Euler(0f, 0f, 295f);
		if (numBeams == 4)
		{
			beam[2].localRotation = Quaternion.Euler(0f, 0f, 270f);
			beam[3].localRotation = Quaternion.Euler(0f, 0f, 270f);
		}
		if (numBeams == 8)
		{
			beam[4].localRotation = Quaternion.Euler(0f, 0f, 257.5f);
			beam[5].localRotation = Quaternion.Euler(0f, 0f, 282.5f);
			beam[6].localRotation = Quaternion.Euler(0f, 0f, 232.5f);
			beam[7].localRotation = Quaternion.Euler(0f, 0f, 307.5f);
		}
	}

	/// <summary>
	/// Does nothing while effects exist, so the call ParticleUpdate makes every frame creates them
	/// only once. With removingFirst true, the network message and ambient audio restart are
	/// skipped because RemoveThenSpawnParticles has already sent its own message.
	/// </summary>
	public void SpawnParticles(bool removingFirst)
	{
		if (particles.Count == 0)
		{
			if (gc.serverPlayer && !removingFirst)
			{
				gc.playerAgent.objectMult.ObjectAction(agent.objectNetID, "SecurityBeamSpawnParticles");
			}
			if (!removingFirst && gc.serverPlayer)
			{
				agent.StartCoroutine(agent.WaitToStartAmbientAudio());
			}
			for (int i = 0; i < numBeams; i++)
			{
				GameObject gameObject = null;
				// The server uses its own doingMugging and clients use the replicated
				// spottedSomeone. Either way, an idle camera gets the type colour and an accosting
				// one gets the alert effect.
				if ((gc.serverPlayer && agent.doingMugging == -1) || (!gc.serverPlayer && !spottedSomeone))
				{
					string a = agent.oma.convertIntToSecurityType(agent.oma.securityType);
					if (a == "Normal")
					{
						gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam4", tr.position, tr.eulerAngles.z);
					}
					else if (a == "ID")
					{
						gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam5", tr.position, tr.eulerAngles.z);
					}
					else if (a == "Weapons")
					{
						gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam3", tr.position, tr.eulerAngles.z);
					}
					else if (a == "Laptop")
					{
						gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam6", tr.position, tr.eulerAngles.z);
					}
					else if (a == "MayorTrigger")
					{
						gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam6", tr.position, tr.eulerAngles.z);
					}
				}
				else
				{
					gameObject = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam", tr.position, tr.eulerAngles.z);
					if (!particlesChanging)
					{
						// The alert effect turns itself off after 0.2 seconds through
						// RemoveParticlesSmallDelay. particlesChanging keeps several beams from
						// stacking that coroutine.
						base.StartCoroutine(RemoveParticlesSmallDelay());
					}
				}
				gameObject.transform.parent = beam[i];
				gameObject.transform.localPosition = new Vector3(0f, 0.16f, 0f);
				gameObject.transform.localRotation = Quaternion.Euler(270f, 90f, 0f);
				gameObject.transform.localScale = Vector3.one;
				ParticleSystem.EmissionModule emission = gameObject.GetComponent<ParticleSystem>().emission;
				// Rate and length start at zero so the beam stays invisible until
				// FindParticleShape sizes it.
				emission.rateOverTime = 0f;
				ParticleSystem.ShapeModule shape = gameObject.GetComponent<ParticleSystem>().shape;
				shape.length = 0f;
				// particles, particlesTr and particleSystems are filled together, so their indices
				// stay in step with beam.
				particles.Add(gameObject);
				particlesTr.Add(gameObject.transform);
				particleSystems.Add(gameObject.GetComponent<ParticleSystem>());
			}
		}
	}

	/// <summary>
	/// The loop indexes particles by a particleSystems index, which relies on the two lists having
	/// the same length, as SpawnParticles keeps them. spawningDirectlyAfter suppresses the removal
	/// broadcast when a respawn follows at once.
	/// </summary>
	public void RemoveParticles(bool fadeParticles, bool spawningDirectlyAfter)
	{
		if (particles.Count > 0 || particleSystems.Count > 0)
		{
			gc.audioHandler.StopSoundsOnDeath(agent);
			if (gc.serverPlayer && !spawningDirectlyAfter)
			{
				gc.playerAgent.objectMult.ObjectAction(agent.objectNetID, "SecurityBeamRemoveParticles");
			}
			for (int i = 0; i < particleSystems.Count; i++)
			{
				particleSystems[i].Stop();
				if (gc.levelTransitioning)
				{
					ObjectPoolExtensions.Recycle(particleSystems[i].gameObject);
				}
				if (fadeParticles)
				{
					base.StartCoroutine(RemoveParticlesDelayed(particles[i]));
				}
			}
			particles.Clear();
			particlesTr.Clear();
			particleSystems.Clear();
		}
		// During a level transition it also destroys any ParticleEffect still parented under a
		// beam. Enumerating a Transform yields its direct children: first the beams, then their
		// attached effects.
		if (gc.levelTransitioning)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (Transform item in beamsObject)
			{
				foreach (Transform item2 in item)
				{
					if (item2.GetComponent<ParticleEffect>() != null)
					{
						list.Add(item2.gameObject);
					}
				}
			}
			for (int j = 0; j < list.Count; j++)
			{
				UnityEngine.Object.Destroy(list[j]);
			}
		}
	}

	/// <summary>
	/// The server ignores the argument and broadcasts "Yes" or "No" based on whether it is
	/// accosting. A client instead reads the argument into spottedSomeone, which decides the effect
	/// chosen in SpawnParticles.
	/// </summary>
	public void RemoveThenSpawnParticles(string attackOrNoClient)
	{
		if (gc.serverPlayer)
		{
			if (agent.doingMugging != -1)
			{
				gc.playerAgent.objectMult.ObjectAction(agent.objectNetID, "SecurityBeamRemoveThenSpawnParticles", "Yes");
			}
			else
			{
				gc.playerAgent.objectMult.ObjectAction(agent.objectNetID, "SecurityBeamRemoveThenSpawnParticles", "No");
			}
		}
		else if (attackOrNoClient == "Yes")
		{
			spottedSomeone = true;
		}
		else
		{
			spottedSomeone = false;
		}
		RemoveParticles(false, true);
		SpawnParticles(true);
	}

	private IEnumerator RemoveParticlesDelayed(GameObject myParticles)
	{
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// After this clears particlesOn, ParticleUpdate may turn it back on the next frame if the goal
	/// is still Wander, WanderFar or Investigate.
	/// </summary>
	private IEnumerator RemoveParticlesSmallDelay()
	{
		particlesChanging = true;
		yield return new WaitForSeconds(0.2f);
		particlesOn = false;
		particlesChanging = false;
		SwitchOff();
	}

	/// <summary>
	/// Swings beam i around 270 degrees by up to 25 either way, at 5 radians per second of real
	/// time, so Time.timeScale has no effect. Paired beams mirror each other. Example: when the
	/// sine is 1, beam 0 is at 295 and beam 1 at 245. Beams 2 to 7 use the phase offsets shown.
	/// </summary>
	public void RotateParticles(int i)
	{
		Transform transform = beam[i];
		Vector3 localEulerAngles = transform.localEulerAngles;
		float num = 0f;
		float num2 = 5f;
		switch (i)
		{
		case 0:
			num = 270f + Mathf.Sin(num2 * Time.realtimeSinceStartup) * 50f / 2f;
			break;
		case 1:
			num = 270f - Mathf.Sin(num2 * Time.realtimeSinceStartup) * 50f / 2f;
			break;
		case 2:
			num = 270f + Mathf.Sin(num2 * Time.realtimeSinceStartup + 1.5f) * 50f / 2f;
			break;
		case 3:
			num = 270f - Mathf.Sin(num2 * Time.realtimeSinceStartup + 1.5f) * 50f / 2f;
			break;
		case 4:
			num = 270f + Mathf.Sin(num2 * Time.realtimeSinceStartup + 0.75f) * 50f / 2f;
			break;
		case 5:
			num = 270f - Mathf.Sin(num2 * Time.realtimeSinceStartup + 0.75f) * 50f / 2f;
			break;
		case 6:
			num = 270f + Mathf.Sin(num2 * Time.realtimeSinceStartup + 2.25f) * 50f / 2f;
			break;
		case 7:
			num = 270f - Mathf.Sin(num2 * Time.realtimeSinceStartup + 2.25f) * 50f / 2f;
			break;
		}
		localEulerAngles = new Vector3(0f, 0f, num);
		transform.localEulerAngles = localEulerAngles;
	}

	/// <summary>
	/// Re-centres beam i on the agent, finds where it stops, and sizes the beam and its emitter to
	/// fit. blindSpotDistance is recomputed after the cast, so the next cast uses the new value.
	/// Example: at speed 2 it becomes 0.96 + 0.5 = 1.46. A stop at 3.0 then gives y scale 1.5, rate
	/// 150 and shape length 1.54.
	/// </summary>
	public void FindParticleShape(int i)
	{
		Transform transform = beam[i];
		GameObject gameObject = particles[i];
		Transform transform2 = particlesTr[i];
		ParticleSystem particleSystem = particleSystems[i];
		curAgentPos = agent.tr.position;
		transform.position = curAgentPos;
		Vector2 vector = FindStoppingPoint(i);
		blindSpotDistance = 0.96f + agent.rb.velocity.magnitude / 4f;
		if (vector != Vector2.zero)
		{
			transform.localScale = new Vector3(transform.localScale.x, stoppingPointDistance / 2f, transform.localScale.z);
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.rateOverTime = stoppingPointDistance * 50f;
			ParticleSystem.ShapeModule shape = particleSystem.shape;
			shape.length = stoppingPointDistance - blindSpotDistance;
		}
		else
		{
			// With nothing blocking, the beam uses the full 5.4 range: 2.7 is 5.4/2 and 270 is
			// 5.4*50.
			transform.localScale = new Vector3(transform.localScale.x, 2.7f, transform.localScale.z);
			ParticleSystem.EmissionModule emission2 = particleSystem.emission;
			emission2.rateOverTime = 270f;
			ParticleSystem.ShapeModule shape2 = particleSystem.shape;
			shape2.length = 5.4f - blindSpotDistance;
		}
		transform2.position = transform.position;
		// Shifts the emitter by blindSpotDistance along its own forward axis, the same amount
		// taken off the shape length above.
		transform2.Translate(Vector3.forward * blindSpotDistance, Space.Self);
	}

	public void ParticleUpdate()
	{
		if (!gc.loadCompleteReally)
		{
			return;
		}
		// On clients, a goal other than Follow clears doingMugging.
		if (!gc.serverPlayer && agent.mostRecentGoalCode != goalType.Follow)
		{
			agent.doingMugging = -1;
		}
		// Wander, WanderFar, Investigate and player control switch beams on. Follow and NoiseReact
		// keep the current state. Any other goal, or disabled beams, schedules switch-off and
		// releases any agent being accosted.
		if (agent.mostRecentGoalCode == goalType.Wander || agent.mostRecentGoalCode == goalType.WanderFar || agent.mostRecentGoalCode == goalType.Investigate || agent.isPlayer != 0)
		{
			particlesOn = true;
		}
		else if (!agent.oma.beamsEnabled || (agent.mostRecentGoalCode != goalType.Wander && agent.mostRecentGoalCode != goalType.WanderFar && agent.mostRecentGoalCode != goalType.Investigate && agent.mostRecentGoalCode != goalType.Follow && agent.mostRecentGoalCode != goalType.NoiseReact))
		{
			if (!particlesChanging && particlesOn)
			{
				base.StartCoroutine(RemoveParticlesSmallDelay());
			}
			if (agent.doingMugging != -1)
			{
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					if (gc.agentList[i].copBotAccosting == agent.agentID)
					{
						gc.agentList[i].copBotAccosting = -1;
						Relationship relationship = agent.relationships.GetRelationship(gc.agentList[i]);
						// The released agent stays marked annoyed for 10 seconds.
						relationship.annoyedCountdown = 10f;
						gc.agentList[i].objectMult.SetCopBotAccostingOff();
					}
				}
				agent.doingMugging = -1;
			}
		}
		bool flag = false;
		// While the goal is WanderFar or Investigate, the beams are hidden unless some local
		// player's camera is within 20 units horizontally and 16 vertically of the agent.
		if (agent.mostRecentGoalCode == goalType.WanderFar || agent.mostRecentGoalCode == goalType.Investigate)
		{
			flag = true;
			for (int j = 0; j < gc.playerAgentList.Count; j++)
			{
				Agent agent = gc.playerAgentList[j];
				// Only local players count: human players, or every listed player in split screen,
				// and each must have localPlayer set.
				if (agent.isPlayer == 1 || gc.splitScreen)
				{
					if (!agent.localPlayer)
					{
						continue;
					}
					Vector3 position = agent.agentCamera.tr.position;
					if (position.x > this.agent.curPosX - 20f && position.x < this.agent.curPosX + 20f && position.y > this.agent.curPosY - 16f && position.y < this.agent.curPosY + 16f)
					{
						flag = false;
						break;
					}
				}
			}
		}
		if (!agent.dead && agent.brain.active && particlesOn && !flag && agent.go.activeSelf && !gc.cinematic)
		{
			// Under the RogueVision challenge, an agent with rogueVisionInvisible set shows no
			// beams.
			if (rogueVisionOn && agent.rogueVisionInvisible)
			{
				RemoveParticles(true, false);
			}
			else
			{
				try
				{
					SpawnParticles(false);
					// Round robin: one beam updates every fourth frame. With 4 beams, beam 3
					// updates at timer 12, which equals 4*4-4, so the timer resets to -1. The next
					// increment gives 0, which updates beam 0, so each beam refreshes once every
					// 16 frames.
					particleShapeTimer++;
					if (particleShapeTimer % 4 == 0)
					{
						int num = particleShapeTimer / 4;
						RotateParticles(num);
						FindParticleShape(num);
						if (particleShapeTimer == numBeams * 4 - 4)
						{
							particleShapeTimer = -1;
						}
					}
					if (countdownToNoise > 0f)
					{
						// The cooldown only runs down while the beams are shown.
						countdownToNoise -= Time.deltaTime;
					}
				}
				catch
				{
					// A failure is logged with the agent and swallowed, so Update keeps running on
					// later frames.
					Debug.LogError("AgentSecurityBeams ParticleUpdate Error: " + agent);
				}
			}
		}
		else
		{
			RemoveParticles(true, false);
		}
	}

	public bool CheckAccost(Agent myAgent)
	{
		bool flag = false;
		// The prisoner test passes any non-prisoner and any owned agent.
		if (myAgent.brain.active && !myAgent.invisible && !myAgent.ghost && !myAgent.objectAgent && !myAgent.dead && ((myAgent.prisoner <= 0 && myAgent.ownerID == 0) || myAgent.ownerID != 0) && !myAgent.underBox)
		{
			// Target mode 1 checks only players, using the security type's own test. Mode 2
			// accepts any non-player and mode 3 accepts anyone. In every mode, a target already
			// claimed by another camera is skipped.
			if (agent.oma.securityTargets == 1)
			{
				if (myAgent.isPlayer != 0 && (myAgent.copBotAccosting == -1 || myAgent.copBotAccosting == agent.agentID))
				{
					string a = agent.oma.convertIntToSecurityType(agent.oma.securityType);
					if (a == "Normal")
					{
						if (myAgent.inventory.HasDrugsAndAlcohol())
						{
							flag = true;
						}
					}
					else if (a == "ID")
					{
						if (!myAgent.upperCrusty && !myAgent.possessing)
						{
							flag = true;
						}
					}
					else if (a == "Weapons")
					{
						if (myAgent.inventory.HasNonStandardWeapons())
						{
							flag = true;
						}
					}
					else if (a == "Laptop")
					{
						if (myAgent.statusEffects.hasSpecialAbility("Laptop"))
						{
							flag = true;
						}
					}
					else if (a == "MayorTrigger")
					{
						flag = true;
					}
				}
			}
			else if (agent.oma.securityTargets == 2)
			{
				if (myAgent.isPlayer == 0 && (myAgent.copBotAccosting == -1 || myAgent.copBotAccosting == agent.agentID))
				{
					flag = true;
				}
			}
			else if (agent.oma.securityTargets == 3 && (myAgent.copBotAccosting == -1 || myAgent.copBotAccosting == agent.agentID))
			{
				flag = true;
			}
		}
		if (gc.cinematic)
		{
			flag = false;
		}
		if (flag)
		{
			float num = Vector2.Distance(myAgent.tr.position, tr.position);
			// The target must be within 5.4 units and inside the view cone, must lack the
			// InvisibleToCameras trait, and must stand on a tile with the same owner.
			if (num < 5.4f && HasLOSObjectNormal(myAgent, num) && !myAgent.statusEffects.hasTrait("InvisibleToCameras") && agent.curTileData.owner == myAgent.curTileData.owner)
			{
				string a2 = agent.oma.convertIntToSecurityType(agent.oma.securityType);
				if (a2 == "Normal" || a2 == "ID" || a2 == "Weapons")
				{
					// Normal, ID and Weapons return true only after the 1-second cooldown from
					// DoAccost has run out.
					if (countdownToNoise <= 0f)
					{
						return true;
					}
				}
				else
				{
					// Laptop and MayorTrigger never return true. They turn the agent hateful at
					// once unless the relation is already Hostile or Aligned.
					relStatus relCode = agent.relationships.GetRelCode(myAgent);
					if (relCode != relStatus.Hostile && relCode != relStatus.Aligned)
					{
						if (a2 == "Laptop")
						{
							agent.SayDialogue("LaptopDetected", true);
							agent.relationships.SetRel(myAgent, "Hateful");
							agent.relationships.SetRelHate(myAgent, 5);
						}
						else if (a2 == "MayorTrigger")
						{
							agent.SayDialogue("MayorTrigger", true);
							agent.relationships.SetRel(myAgent, "Hateful");
							agent.relationships.SetRelHate(myAgent, 5);
						}
					}
				}
			}
		}
		return false;
	}

	public void DoAccost(Agent myAgent)
	{
		// Skips a target this agent is already accosting. Otherwise it links the two agents and
		// starts the one-second countdownToNoise.
		if (myAgent.copBotAccosting != agent.agentID || agent.doingMugging == -1)
		{
			gc.spawnerMain.SpawnStateIndicator(agent, "HighVolume");
			if (!gc.cinematic)
			{
				gc.audioHandler.Play(myAgent, "CopBotDetect");
			}
			myAgent.copBotAccosting = agent.agentID;
			agent.doingMugging = myAgent.agentID;
			countdownToNoise = 1f;
			// The argument is read only on clients, so the server passes an empty string.
			RemoveThenSpawnParticles(string.Empty);
		}
	}

	/// <summary>
	/// On the server, dropping an item of the category this camera checks for ends the accost
	/// through DroppedItemReaction. Other security types ignore drops.
	/// </summary>
	public void DroppedItem(InvItem item, Agent otherAgent)
	{
		if (gc.serverPlayer)
		{
			string a = agent.oma.convertIntToSecurityType(agent.oma.securityType);
			if (a == "Normal" && (item.Categories.Contains("Drugs") || item.Categories.Contains("Alcohol")))
			{
				DroppedItemReaction(otherAgent);
			}
			if (a == "Weapons" && item.Categories.Contains("NonStandardWeapons"))
			{
				DroppedItemReaction(otherAgent);
			}
		}
	}

	public void DroppedItemReaction(Agent otherAgent)
	{
		agent.relationships.SetRelHate(otherAgent, 5);
		otherAgent.copBotAccosting = -1;
		Relationship relationship = agent.relationships.GetRelationship(otherAgent);
		relationship.annoyedCountdown = 10f;
		agent.objectMult.SetCopBotAccostingOff();
		agent.doingMugging = -1;
		agent.SayDialogue("DroppedItemAccosting", true);
	}

	private void Update()
	{
		ParticleUpdate();
	}

	private GameController gc;

	private Agent agent;

	private Transform tr;

	private Transform beamsObject;

	/// <summary>
	/// Whether beams should show; ParticleUpdate sets it and RemoveParticlesSmallDelay clears it.
	/// </summary>
	public bool particlesOn;

	/// <summary>
	/// True while RemoveParticlesSmallDelay is pending, to keep it from starting twice.
	/// </summary>
	public bool particlesChanging;

	private RaycastHit2D[] hitsAlloc;

	/// <summary>
	/// SetupBeams handles 4 or 8; SetupParticleStuff uses 4.
	/// </summary>
	public int numBeams;

	/// <summary>
	/// Distance from the agent where beams start; FindParticleShape raises it with speed.
	/// </summary>
	public float blindSpotDistance;

	/// <summary>
	/// Frame counter for the round-robin beam update in ParticleUpdate.
	/// </summary>
	private int particleShapeTimer;

	private Vector3 curAgentPos;

	/// <summary>
	/// Seconds before CheckAccost may report another Normal, ID or Weapons detection.
	/// </summary>
	public float countdownToNoise;

	/// <summary>
	/// The client's copy of whether the server is accosting someone.
	/// </summary>
	public bool spottedSomeone;

	public bool agentsPreviouslyInView;

	public bool rogueVisionOn;

	public List<Agent> agentsInView = new List<Agent>();

	public List<GameObject> particles = new List<GameObject>();

	public List<Transform> particlesTr = new List<Transform>();

	public List<ParticleSystem> particleSystems = new List<ParticleSystem>();

	public List<Transform> beam = new List<Transform>();

	public List<Transform> beamDirHelper = new List<Transform>();

	public List<Movement> beamMovement = new List<Movement>();

	public List<int> beamDirection = new List<int>();

	/// <summary>
	/// FindStoppingPoint casts against this mask; HasLOSObjectNormal uses myLayerMaskEfficient.
	/// </summary>
	public LayerMask myLayerMask;

	public LayerMask myLayerMaskEfficient;

	/// <summary>
	/// Ray distance to the last beam's blocker, or 5.4 when nothing blocks.
	/// </summary>
	public float stoppingPointDistance;
}
