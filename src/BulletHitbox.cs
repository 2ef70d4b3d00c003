/*
 * Works out what happens when a bullet's trigger collider touches something, and applies the
 * result. Unity's trigger callbacks sort each contact by tag: walls go to CollideWithWall, while
 * agents, world objects, items, fires, melee hitboxes and other bullets go to HitObject. HitObject
 * skips anything already in objectList, checks line of sight with HasLOSBullet, then branches on
 * the bullet type; agent hits end in HitAftermath, which applies damage, knockback, status
 * effects, noises and screen feedback. While doingFakeHit is set, a hit is only shown on this
 * machine, so DestroyBullet routes to FakeHit, and hits owned by a client are sent to the server
 * through command calls.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a child of the Bullet object and reads most of its state from that Bullet, so it only
/// works with a Bullet on the direct parent transform.
/// </summary>
public class BulletHitbox : MonoBehaviour
{
	/// <summary>
	/// Taken from the parent Bullet in Awake; gives access to spawners, audio, session data and
	/// network flags such as serverPlayer.
	/// </summary>
	public GameController gc;
	/// <summary>
	/// The Bullet on the parent transform, whose type, shooter and flags steer every branch below.
	/// </summary>
	public Bullet myBullet;
	/// <summary>
	/// Copied from the Bullet in Awake; the wall lookups below go through gc.tileInfo.
	/// </summary>
	public TileInfo tileInfo;
	/// <summary>
	/// Reused raycast buffer, so the line-of-sight test allocates nothing per call.
	/// </summary>
	private RaycastHit2D[] hitsAlloc;
	/// <summary>
	/// Limits which colliders the line-of-sight raycast reports; only results tagged Wall among
	/// them are used.
	/// </summary>
	public LayerMask myLayerMask;

	/// <summary>
	/// Objects this bullet has already processed; HitObject adds each new object and returns early
	/// on repeats, so one object is handled at most once per bullet. Nothing in this class removes
	/// entries.
	/// </summary>
	public List<GameObject> objectList = new List<GameObject>();

	/// <summary>
	/// Reads the parent Bullet's tileInfo and gc at this moment, so those must already be set on
	/// the Bullet when this component wakes.
	/// </summary>
	private void Awake()
	{
		myBullet = transform.parent.GetComponent<Bullet>();
		tileInfo = myBullet.tileInfo;
		gc = myBullet.gc;
		// Twenty slots: RaycastNonAlloc stops filling once the buffer is full, so any further hits
		// along the ray are dropped.
		hitsAlloc = new RaycastHit2D[20];
	}

	/// <summary>
	/// Returns true when the target is closer to the bullet than the nearest wall along the ray
	/// toward it. The ray starts at dirHelper moved to local (0, -0.16) and reaches 13.44 units.
	/// When no wall is found, the limit stays 1000000 and the answer is true; a wall whose
	/// transform sits 2.0 units away blocks a target 3.0 units away.
	/// </summary>
	public bool HasLOSBullet(PlayfieldObject playfieldObject)
	{
		// dirHelper is a shared helper transform; it is moved here only to get a ray origin and is
		// put back at the end.
		myBullet.dirHelper.localPosition = new Vector3(0f, -0.16f, 0f);
		Vector3 position = myBullet.dirHelper.transform.position;
		// Aimed at the target's transform position; the final distance test uses
		// playfieldObject.tr, which the rest of the code treats as the same transform.
		Vector2 direction = playfieldObject.transform.position - position;
		int hitCount = Physics2D.RaycastNonAlloc(position, direction.normalized, hitsAlloc, 13.44f, myLayerMask);
		// Starts far beyond the ray length so that, with no wall hit, any target distance passes.
		float nearestWallDistance = 1000000f;
		for (int i = 0; i < hitCount; i++)
		{
			RaycastHit2D mySelf = hitsAlloc[i];
			// Distance is measured to the wall collider's transform position, not to the hit
			// point, so the result depends on where that transform sits within the wall.
			if (mySelf.collider.CompareTag("Wall") && Vector2.Distance(position, mySelf.collider.transform.position) < nearestWallDistance)
			{
				nearestWallDistance = Vector2.Distance(position, mySelf.collider.transform.position);
			}
		}
		// Leaves dirHelper at local (0, -0.32), which is not where it was moved from at the start
		// of this method.
		myBullet.dirHelper.localPosition = new Vector3(0f, -0.32f, 0f);
		// The target must be strictly closer than the nearest wall; equal distances count as
		// blocked.
		if (Vector2.Distance(playfieldObject.tr.position, position) < nearestWallDistance)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fires once when a contact begins and routes it by tag. The else-if chain means each contact
	/// takes one route: a LeafBlower touching a wall falls through every branch and does nothing
	/// here.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		// A bullet that is already being destroyed ignores new contacts.
		if (!myBullet.destroying)
		{
			// Every bullet type except LeafBlower stops at walls here; LeafBlower's object
			// blocking is handled through OnTriggerStay2D.
			if (other.CompareTag("Wall") && myBullet.bulletType != bulletStatus.LeafBlower)
			{
				CollideWithWall(other);
			}
			else if (other.CompareTag("AgentSprite") && other != myBullet.cameFromCollider)
			{
				// Agents are hit through their collider box; HitObject receives the sprite's game
				// object and finds the Agent on its ObjectSprite. The collider the bullet came
				// from is skipped so it cannot hit its own source.
				HitObject(other.GetComponent<AgentColliderBox>().objectSprite.go, false);
			}
			else if ((other.CompareTag("ObjectRealSprite") || other.CompareTag("ItemImage") || other.CompareTag("Fire") || other.CompareTag("MeleeHitbox")) && other != myBullet.cameFromCollider)
			{
				// cameFromCollider is also excluded here, so a bullet cannot strike the object or
				// melee hitbox that produced it.
				HitObject(other.gameObject, false);
			}
			else if (gc.loadComplete)
			{
				// Bullet-on-bullet contacts only count once the level has finished loading. A
				// non-stream bullet hands any bullet contact to HitObject.
				if (!myBullet.streamBullet)
				{
					if (other.CompareTag("BulletHitbox"))
					{
						HitObject(other.gameObject, false);
					}
				}
				else if (myBullet.bulletType == bulletStatus.Fire && other.CompareTag("BulletHitbox"))
				{
					// A Fire stream only reacts to water-type bullets; every other pairing for
					// stream bullets is ignored on entry.
					Bullet otherBullet = other.GetComponent<BulletHitbox>().myBullet;
					if (otherBullet.bulletType == bulletStatus.Water || otherBullet.bulletType == bulletStatus.Water2 || otherBullet.bulletType == bulletStatus.FireExtinguisher)
					{
						HitObject(other.gameObject, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Runs on every physics step while the overlap lasts, so a bullet still inside a wall is
	/// caught again on later steps, not only on first contact.
	/// </summary>
	private void OnTriggerStay2D(Collider2D other)
	{
		if (myBullet.destroying)
		{
			return;
		}
		// LeafBlower passes only non-wall colliders on; CollideWithWall then acts for it solely on
		// ObjectRealSprite colliders that block it.
		if (myBullet.bulletType == bulletStatus.LeafBlower)
		{
			if (!other.CompareTag("Wall"))
			{
				CollideWithWall(other);
			}
		}
		else
		{
			// Any collider is passed on; CollideWithWall returns early for everything except
			// non-GhostBlaster walls.
			CollideWithWall(other);
		}
	}

	/// <summary>
	/// Single exit for a bullet that has hit something: a hit only shown on this machine gets the
	/// visual FakeHit, any other hit calls the real DestroyMe on the Bullet.
	/// </summary>
	public void DestroyBullet(GameObject hitObject)
	{
		if (myBullet.doingFakeHit)
		{
			FakeHit(hitObject);
		}
		else
		{
			myBullet.DestroyMe();
		}
	}

	/// <summary>
	/// Plays the local look of a hit without the real outcome: the bullet fake-destroys itself and
	/// the hit sprite may flash. fakeDestroyed makes it run once per bullet.
	/// </summary>
	public void FakeHit(GameObject hitObject)
	{
		// Later calls are ignored, so at most one flash is shown per bullet.
		if (myBullet.fakeDestroyed)
		{
			return;
		}
		myBullet.FakeDestroyMe();
		// Set after FakeDestroyMe; HitObject and CollideWithWall test this flag to ignore any
		// further contacts.
		myBullet.fakeDestroyed = true;
		// Objects flash only when they accumulate damage and this bullet type would plausibly hurt
		// them: water types never, fire types only on objects that neither are fireproof nor
		// ignore fire damage.
		if (hitObject.CompareTag("ObjectRealSprite"))
		{
			ObjectReal objectReal = null;
			// Sprites whose name contains ExtraSprite hang two levels below their ObjectReal, so
			// it is found through the grandparent transform instead of ObjectSprite.
			if (hitObject.name.Contains("ExtraSprite"))
			{
				objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}
			else
			{
				objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}
			if (objectReal.damageAccumulates && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher && ((myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Fireball) || (!objectReal.fireProof && !objectReal.fireDoesntDamage)))
			{
				hitObject.GetComponent<ObjectSprite>().Flash();
			}
		}
		else if (hitObject.CompareTag("AgentSprite") && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher)
		{
			hitObject.GetComponent<ObjectSprite>().Flash();
		}
	}

	/// <summary>
	/// Applies what a bullet does to an agent it hit, chosen by bullet type in an else-if chain.
	/// Called from HitObject, either for a local hit or for one reported by a client (fromClient).
	/// Cinematics suppress all of it.
	/// </summary>
	public void HitAftermath(Agent agent, int bulletPlayerNum, bool bulletLocalPlayer, bool fromClient)
	{
		if (gc.cinematic)
		{
			return;
		}
		// Only set false when shooter and target are both players and pvp is off; the
		// status-effect types check it, while feedback such as screen shake still runs.
		bool canAffect = true;
		bool causesFire = false;
		// CanCauseFire reads myBullet.agent, so it is only asked when a shooter exists.
		if (myBullet.agent != null)
		{
			if (agent != null && agent.isPlayer != 0 && myBullet.agent.isPlayer != 0 && !gc.pvp)
			{
				canAffect = false;
			}
			if (CanCauseFire())
			{
				causesFire = true;
			}
		}
		// Fire, Fireball, and any bullet whose shooter has the fire trait stop here for a dead
		// target; live targets fall through to the type chain below.
		if (myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball || causesFire)
		{
			if (agent.dead)
			{
				// Burns a corpse once: only the server does it, not for a fake hit, not for an
				// agent already burnt, gone or due to resurrect, and not for player corpses in
				// co-op, four-player or multiplayer modes.
				if (!myBullet.doingFakeHit && gc.serverPlayer && !agent.burnt && !agent.disappeared && (agent.isPlayer <= 0 || (!gc.coopMode && !gc.fourPlayerMode && !gc.multiplayerMode)) && !agent.resurrect)
				{
					gc.spawnerMain.SpawnFire(agent, agent.go);
					agent.statusEffects.ChangeHealth(0f);
				}
				return;
			}
		}
		// Plain Water pushes the agent with force 7, forces it to run briefly, and records the
		// shooter as the last hitter. It deals damage only to copBot or killerRobot agents.
		if (myBullet.bulletType == bulletStatus.Water)
		{
			if (!myBullet.doingFakeHit)
			{
				agent.movement.KnockBackBullet(myBullet.go, 7f, impactPush: false, myBullet);
				agent.SetTempRun(tempRun: true, 1f);
				agent.SetJustHitByAgent(myBullet.agent);
				agent.justHitByAgent2 = myBullet.agent;
				agent.lastHitByAgent = myBullet.agent;
				// A player with the WaterCannon ability is refilled by one when hit, up to
				// initCount: 3 of 5 becomes 4, and 5 of 5 stays at 5.
				if (agent.isPlayer != 0 && agent.statusEffects.hasSpecialAbility("WaterCannon"))
				{
					InvItem equippedSpecialAbility = agent.inventory.equippedSpecialAbility;
					if (equippedSpecialAbility.invItemCount < equippedSpecialAbility.initCount)
					{
						equippedSpecialAbility.invItemCount++;
					}
				}
				// The server always applies the damage; a client only while the agent's health is
				// above zero.
				if ((agent.copBot || agent.killerRobot) && (gc.serverPlayer || !(agent.health <= 0f)))
				{
					agent.Damage(myBullet, fromClient);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.Water2)
		{
			// Water2 does nothing to dead agents. A shooter with super special ability or
			// StrongerWaterCannon makes it stronger: the push rises from 30 to 150, and hostility
			// starts after fewer hits.
			if (myBullet.doingFakeHit || agent.dead)
			{
				return;
			}
			bool strongerWaterCannon = false;
			if (myBullet.agent != null && (myBullet.agent.oma.superSpecialAbility || myBullet.agent.statusEffects.hasTrait("StrongerWaterCannon")))
			{
				strongerWaterCannon = true;
			}
			if (gc.serverPlayer)
			{
				if (myBullet.agent != null && myBullet.agent.isPlayer != 0)
				{
					// The per-shooter counter is kept on the target's relationship to that shooter
					// and only grows while the shooter is visible.
					Relationship relationship = agent.relationships.GetRelationship(myBullet.agent);
					if (!myBullet.agent.invisible)
					{
						relationship.waterHitNumberOfTimes++;
					}
					// Past 20 hits (the 21st), or past 5 when stronger, the target hates the
					// shooter and enforcers are alerted; since the counter keeps rising, every
					// later hit repeats this. A hidden target triggers it on any hit and is
					// revealed first.
					if (relationship.waterHitNumberOfTimes > 20 || (strongerWaterCannon && relationship.waterHitNumberOfTimes > 5) || agent.oma.hidden)
					{
						if (agent.oma.hidden)
						{
							agent.statusEffects.BecomeNotHidden();
						}
						if (!myBullet.agent.invisible)
						{
							agent.relationships.AddRelHate(myBullet.agent, 5);
							gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
						}
					}
				}
				// The noise is placed at the agent's damage noise point, takes the bullet's
				// rotation, and is then moved 0.32 units along its own negative up axis; the same
				// three steps recur in the branches below.
				Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
				noise.transform.eulerAngles = myBullet.tr.eulerAngles;
				noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
				gc.tileInfo.DirtyWalls();
			}
			if (strongerWaterCannon)
			{
				agent.movement.KnockBackBullet(myBullet.go, 150f, impactPush: false, myBullet);
			}
			else
			{
				agent.movement.KnockBackBullet(myBullet.go, 30f, impactPush: false, myBullet);
			}
			agent.justHitByAgent2 = myBullet.agent;
			agent.lastHitByAgent = myBullet.agent;
			if (agent.isPlayer != 0 && agent.statusEffects.hasSpecialAbility("WaterCannon"))
			{
				InvItem equippedSpecialAbility = agent.inventory.equippedSpecialAbility;
				if (equippedSpecialAbility.invItemCount < equippedSpecialAbility.initCount)
				{
					equippedSpecialAbility.invItemCount++;
				}
			}
			if ((agent.copBot || agent.killerRobot) && (gc.serverPlayer || !(agent.health <= 0f)))
			{
				agent.Damage(myBullet, fromClient);
			}
		}
		else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
		{
			// FireExtinguisher follows the Water2 pattern with the plain threshold of 20 only, a
			// push of 7, no ability refill and no damage.
			if (!myBullet.doingFakeHit && !agent.dead)
			{
				if (gc.serverPlayer)
				{
					if (myBullet.agent != null && myBullet.agent.isPlayer != 0)
					{
						Relationship relationship = agent.relationships.GetRelationship(myBullet.agent);
						if (!myBullet.agent.invisible)
						{
							relationship.waterHitNumberOfTimes++;
						}
						if (relationship.waterHitNumberOfTimes > 20 || agent.oma.hidden)
						{
							if (agent.oma.hidden)
							{
								agent.statusEffects.BecomeNotHidden();
							}
							if (!myBullet.agent.invisible)
							{
								agent.relationships.AddRelHate(myBullet.agent, 5);
								gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
							}
						}
					}
					Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
					noise.transform.eulerAngles = myBullet.tr.eulerAngles;
					noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
					gc.tileInfo.DirtyWalls();
				}
				agent.movement.KnockBackBullet(myBullet.go, 7f, impactPush: false, myBullet);
				agent.justHitByAgent2 = myBullet.agent;
				agent.lastHitByAgent = myBullet.agent;
			}
		}
		else if (myBullet.bulletType == bulletStatus.Tranquilizer)
		{
			// Tranquilizer: the status effect is added on the server, or on the machine whose
			// local player is the target; only the server records tranqer, turns the target to
			// face a visible shooter, and adds hate.
			if (!myBullet.doingFakeHit)
			{
				if (canAffect)
				{
					if (gc.serverPlayer || agent.localPlayer)
					{
						agent.statusEffects.AddStatusEffect("Tranquilized");
					}
					if (gc.serverPlayer)
					{
						agent.tranqer = myBullet.agent;
						if (agent.movement.HasLOSObjectNormal(myBullet.agent) && myBullet.agent != null && !myBullet.agent.invisible)
						{
							agent.movement.RotateToPosition(myBullet.agent.curPosLateUpdate);
							agent.relationships.AddRelHate(myBullet.agent, 5);
						}
						// A noise is spawned only when HurtFriendCheck for this target returns
						// true.
						if (myBullet.agent != null && myBullet.agent.relationships.HurtFriendCheck(agent))
						{
							Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
							noise.transform.eulerAngles = myBullet.tr.eulerAngles;
							noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
						}
						gc.tileInfo.DirtyWalls();
					}
				}
				// Shake, vibration and the enforcer alert run even when canAffect is false; freeze
				// frames need the target or the shooter to be a local player.
				gc.ScreenShake(0.2f, 80f, myBullet.tr.position, agent);
				if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
				{
					gc.FreezeFrames();
				}
				gc.playerControl.Vibrate(agent.isPlayer, 0.15f);
				// Tranquilizer, like Dart, alerts with 0 as the last argument where most other
				// types use 7.4; robots on either side skip the alert.
				if (!myBullet.agent.killerRobot && !agent.killerRobot)
				{
					gc.EnforcerAlertAttack(myBullet.agent, agent, 0f);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.Taser)
		{
			// Taser follows the Tranquilizer pattern with Electrocuted, credited to the shooter,
			// and always spawns its noise on the server.
			if (!myBullet.doingFakeHit)
			{
				if (canAffect)
				{
					if (gc.serverPlayer || agent.localPlayer)
					{
						agent.statusEffects.AddStatusEffectSpecial("Electrocuted", myBullet.agent, myBullet.agent);
					}
					if (gc.serverPlayer)
					{
						if (myBullet.agent != null && !myBullet.agent.invisible)
						{
							agent.relationships.AddRelHate(myBullet.agent, 5);
						}
						gc.tileInfo.DirtyWalls();
						Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
						noise.transform.eulerAngles = myBullet.tr.eulerAngles;
						noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
					}
				}
				gc.ScreenShake(0.2f, 80f, myBullet.tr.position, agent);
				if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
				{
					gc.FreezeFrames();
				}
				gc.playerControl.Vibrate(agent.isPlayer, 0.15f);
				// No enforcer alert for robots on either side, for a Slavemaster shooter using the
				// super special ability, or for a shooter with LegalEnslavement.
				if (!myBullet.agent.killerRobot && !agent.killerRobot && (!(myBullet.agent.agentName == "Slavemaster") || !myBullet.agent.oma.superSpecialAbility) && !myBullet.agent.statusEffects.hasTrait("LegalEnslavement"))
				{
					gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.Dart)
		{
			// Dart gives one random status effect from GiveRandomDartStatusEffect.
			if (!myBullet.doingFakeHit)
			{
				if (canAffect)
				{
					if (gc.serverPlayer || agent.localPlayer)
					{
						if (myBullet.objectReal != null)
						{
							// For a bullet fired by an object, Unity's global random state is
							// reseeded from level seed, endless level and object ID, for example
							// 1000 + 3 + 42 = 1045, so the same object on the same level yields
							// the same sequence. Every later draw from UnityEngine.Random follows
							// this seed too.
							Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + myBullet.objectReal.objectRealID);
						}
						agent.statusEffects.GiveRandomDartStatusEffect();
					}
					if (gc.serverPlayer)
					{
						if (myBullet.agent != null)
						{
							agent.tranqer = myBullet.agent;
							if (agent.movement.HasLOSObjectNormal(myBullet.agent) && !myBullet.agent.invisible)
							{
								agent.relationships.AddRelHate(myBullet.agent, 5);
							}
							if (myBullet.agent != null && myBullet.agent.relationships.HurtFriendCheck(agent))
							{
								Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
								noise.transform.eulerAngles = myBullet.tr.eulerAngles;
								noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
							}
						}
						gc.tileInfo.DirtyWalls();
					}
				}
				gc.ScreenShake(0.2f, 80f, myBullet.tr.position, agent);
				// Freeze frames when the target is a local player, or when the dart has a shooter
				// who is a local player.
				if (agent.isPlayer > 0 && agent.localPlayer)
				{
					gc.FreezeFrames();
				}
				else if (myBullet.agent != null && bulletPlayerNum > 0 && bulletLocalPlayer)
				{
					gc.FreezeFrames();
				}
				gc.playerControl.Vibrate(agent.isPlayer, 0.15f);
				if (agent != null && myBullet.agent != null && !myBullet.agent.killerRobot && !agent.killerRobot)
				{
					gc.EnforcerAlertAttack(myBullet.agent, agent, 0f);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.Shrink)
		{
			if (!myBullet.doingFakeHit)
			{
				if (canAffect)
				{
					if (gc.serverPlayer || agent.localPlayer)
					{
						// Shrink follows the Taser pattern with the Shrunk status effect and the
						// 7.4 enforcer alert.
						agent.statusEffects.AddStatusEffect("Shrunk");
					}
					if (gc.serverPlayer)
					{
						if (myBullet.agent != null && !myBullet.agent.invisible)
						{
							agent.relationships.AddRelHate(myBullet.agent, 5);
						}
						gc.tileInfo.DirtyWalls();
						Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
						noise.transform.eulerAngles = myBullet.tr.eulerAngles;
						noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
					}
				}
				gc.ScreenShake(0.2f, 80f, myBullet.tr.position, agent);
				if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
				{
					gc.FreezeFrames();
				}
				gc.playerControl.Vibrate(agent.isPlayer, 0.15f);
				if (!myBullet.agent.killerRobot && !agent.killerRobot)
				{
					gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.FreezeRay)
		{
			// FreezeRay adds Frozen and, on the server, an aggregate HurtFriendCheck. Its noise
			// uses volume 1 with the agent as source and no noise type, unlike the other branches.
			if (!myBullet.doingFakeHit)
			{
				if (canAffect)
				{
					if (gc.serverPlayer || agent.localPlayer)
					{
						agent.statusEffects.AddStatusEffect("Frozen");
					}
					if (gc.serverPlayer)
					{
						if (myBullet.agent != null && !myBullet.agent.invisible)
						{
							agent.relationships.AddRelHate(myBullet.agent, 5);
						}
						myBullet.agent.relationships.HurtFriendCheck(agent, aggregate: true);
						gc.tileInfo.DirtyWalls();
						Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 1f, agent, null, myBullet.agent);
						noise.transform.eulerAngles = myBullet.tr.eulerAngles;
						noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
					}
				}
				gc.ScreenShake(0.2f, 80f, myBullet.tr.position, agent);
				if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
				{
					gc.FreezeFrames();
				}
				gc.playerControl.Vibrate(agent.isPlayer, 0.15f);
				if (!myBullet.agent.killerRobot && !agent.killerRobot)
				{
					gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.WaterPistol)
		{
			if (!myBullet.doingFakeHit)
			{
				if (canAffect)
				{
					if (gc.serverPlayer || agent.localPlayer)
					{
						// WaterPistol applies whatever status effect the bullet carries, then
						// marks that syringe effect as identified for the shooter.
						agent.statusEffects.AddStatusEffectSpecial(myBullet.statusEffect, myBullet.agent, myBullet.agent);
						myBullet.agent.statusEffects.IdentifySyringe(myBullet.statusEffect);
					}
					if (gc.serverPlayer)
					{
						Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
						noise.transform.eulerAngles = myBullet.tr.eulerAngles;
						noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
						gc.tileInfo.DirtyWalls();
					}
				}
				gc.ScreenShake(0.2f, 80f, myBullet.tr.position, agent);
				if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
				{
					gc.FreezeFrames();
				}
				gc.playerControl.Vibrate(agent.isPlayer, 0.15f);
				if (!myBullet.agent.killerRobot && !agent.killerRobot)
				{
					gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.LeafBlower)
		{
			// LeafBlower skips the canAffect test: on every non-fake hit it reveals hidden agents,
			// pushes with force 200 and records the shooter as the hitter; hate and noise are
			// added on the server.
			if (!myBullet.doingFakeHit)
			{
				if (gc.serverPlayer)
				{
					if (myBullet.agent != null && !myBullet.agent.invisible)
					{
						agent.relationships.AddRelHate(myBullet.agent, 5);
					}
					Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
					noise.transform.eulerAngles = myBullet.tr.eulerAngles;
					noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
					gc.tileInfo.DirtyWalls();
				}
				if (agent.oma.hidden)
				{
					agent.statusEffects.BecomeNotHidden();
				}
				agent.movement.KnockBackBullet(myBullet.go, 200f, impactPush: false, myBullet);
				agent.SetJustHitByAgent(myBullet.agent);
				agent.justHitByAgent2 = myBullet.agent;
				agent.lastHitByAgent = myBullet.agent;
				if (!myBullet.agent.killerRobot && !agent.killerRobot)
				{
					gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.ResearchGun)
		{
			// ResearchGun gives each agent at most one random bad status effect, only on the
			// server and only when the shooter has super special ability or
			// ResearchGunStatusEffects; researchedStatusEffect blocks repeats.
			if (gc.serverPlayer && (myBullet.agent.oma.superSpecialAbility || myBullet.agent.statusEffects.hasTrait("ResearchGunStatusEffects")) && gc.serverPlayer && !agent.researchedStatusEffect)
			{
				agent.researchedStatusEffect = true;
				if (myBullet.agent != null && !myBullet.agent.invisible)
				{
					agent.relationships.AddRelHate(myBullet.agent, 5);
				}
				agent.statusEffects.AddStatusEffectSpecial(agent.statusEffects.ChooseRandomBadStatusEffect(), myBullet.agent, myBullet.agent);
				Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
				noise.transform.eulerAngles = myBullet.tr.eulerAngles;
				noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
				gc.tileInfo.DirtyWalls();
			}
			// Research progress counts only when the shooter is a local player, the target's
			// agentName matches bigQuestTarget1, bigQuestObjectCount is 0, and the target has the
			// status effect named by bigQuestTarget2.
			if (!myBullet.doingFakeHit && myBullet.agent.localPlayer && !agent.researchedFully && myBullet.agent.localPlayer && agent.agentName == myBullet.agent.oma.bigQuestTarget1 && myBullet.agent.oma.bigQuestObjectCount == 0 && agent.statusEffects.hasStatusEffect(myBullet.agent.oma.bigQuestTarget2))
			{
				agent.researchedAmount++;
				// The 16th counted hit (15 to 16, which is above 15) completes the research;
				// researchedFully stops any further counting.
				if (agent.researchedAmount > 15)
				{
					agent.researchedFully = true;
					// The server awards the quest points directly; a client asks the server
					// through its player's command call.
					if (gc.serverPlayer)
					{
						gc.quests.AddBigQuestPoints(myBullet.agent, agent, "Research");
					}
					else
					{
						gc.playerAgent.objectMult.CallCmdAddBigQuestPoints("Research");
					}
					gc.spawnerMain.SpawnStatusText(agent, "ItemPickup", "Researched", "Interface");
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.ZombieSpit)
		{
			if (!myBullet.doingFakeHit)
			{
				if (canAffect)
				{
					// Only an NPC that is not yet zombified is infected, and only for a local hit:
					// ZombieSpirit with a resistance check, plus zombieWhenDead.
					if ((gc.serverPlayer || agent.localPlayer) && agent.isPlayer == 0 && !agent.zombified && !fromClient)
					{
						agent.statusEffects.AddStatusEffect("ZombieSpirit", checkResist: true, myBullet.agent);
						agent.zombieWhenDead = true;
					}
					else if (!gc.serverPlayer && agent.isPlayer == 0 && myBullet.agent != null && myBullet.agent.isPlayer != 0)
					{
						// A client that may not apply the effect itself sends it to the server
						// when the shooter is a player.
						gc.playerAgent.objectMultAgent.CallCmdAddStatusEffectNPC(agent.objectNetID, "ZombieSpirit", myBullet.agent.objectNetID, checkResist: true, loud: false);
					}
					// ZombieSpit also deals normal damage, with the same server-always,
					// client-while-alive rule as the water branches.
					if (gc.serverPlayer || !(agent.health <= 0f))
					{
						agent.Damage(myBullet, fromClient);
					}
					if (gc.serverPlayer)
					{
						if (myBullet.agent != null && !myBullet.agent.invisible)
						{
							agent.relationships.AddRelHate(myBullet.agent, 5);
						}
						gc.tileInfo.DirtyWalls();
						Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
						noise.transform.eulerAngles = myBullet.tr.eulerAngles;
						noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
					}
				}
				gc.ScreenShake(0.2f, 80f, myBullet.tr.position, agent);
				if ((agent.isPlayer > 0 && agent.localPlayer) || (bulletPlayerNum > 0 && bulletLocalPlayer))
				{
					gc.FreezeFrames();
				}
				gc.playerControl.Vibrate(agent.isPlayer, 0.15f);
				if (!myBullet.agent.killerRobot && !agent.killerRobot)
				{
					gc.EnforcerAlertAttack(myBullet.agent, agent, 7.4f);
				}
			}
		}
		else if (myBullet.bulletType == bulletStatus.Normal || myBullet.bulletType == bulletStatus.Shotgun || myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball)
		{
			// Normal, Shotgun, Fire and Fireball on a live agent: damage first, so justDied and
			// tickEndDamage below reflect this hit.
			if (gc.serverPlayer || !(agent.health <= 0f))
			{
				agent.Damage(myBullet, fromClient);
			}
			// Knockback is skipped when the hit killed the agent, when damage is being held to the
			// end of the tick, for hits reported by a client, and for KnockbackLess2.
			if (!agent.justDied && agent.tickEndDamage == 0 && !fromClient && !agent.statusEffects.hasTrait("KnockbackLess2"))
			{
				// Base push 30, cut to 10 by ResistBulletsTrait and then doubled by the shooter's
				// CauseBiggerKnockback, so a resistant target hit by such a shooter is pushed with
				// 20.
				int knockback = 30;
				if (agent.statusEffects.hasTrait("ResistBulletsTrait"))
				{
					knockback = 10;
				}
				if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("CauseBiggerKnockback"))
				{
					knockback *= 2;
				}
				agent.movement.KnockBackBullet(myBullet.go, knockback, impactPush: false, myBullet);
			}
			if (gc.serverPlayer)
			{
				Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(base.transform.position), 0f, null, "BulletHitAgent", myBullet.agent);
				noise.transform.eulerAngles = myBullet.tr.eulerAngles;
				noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
			}
			// A killing hit shakes harder (0.25, 160) and freezes when the victim is a local
			// player or the shooter is a local player.
			if (agent.justDied && agent.tickEndDamage == 0)
			{
				bool shakeOnDeath = false;
				if (agent.isPlayer > 0 && agent.localPlayer)
				{
					shakeOnDeath = true;
				}
				else if (myBullet.agent != null && bulletPlayerNum > 0 && bulletLocalPlayer)
				{
					shakeOnDeath = true;
				}
				if (shakeOnDeath)
				{
					gc.ScreenShake(0.25f, 160f, myBullet.tr.position, myBullet.agent);
					gc.FreezeFrames();
				}
			}
			// True only when the bullet has a shooter who is a local player; it feeds the
			// kill-feedback test below.
			bool bulletFromLocalPlayer = false;
			if (myBullet.agent != null)
			{
				if (bulletPlayerNum > 0 && bulletLocalPlayer)
				{
					bulletFromLocalPlayer = true;
				}
				// The shooter's followers are told about the agent it hit.
				myBullet.agent.relationships.FollowerAlert(agent);
			}
			if (agent.justDied && ((agent.isPlayer > 0 && agent.localPlayer) || bulletFromLocalPlayer) && agent.tickEndDamage == 0)
			{
				gc.ScreenShake(0.25f, 160f, myBullet.tr.position, myBullet.agent);
				gc.FreezeFrames();
			}
			else if (agent.isPlayer > 0 && agent.localPlayer && agent.tickEndDamage == 0)
			{
				// A local player who was hit but not killed gets the smaller shake, plus freeze
				// frames unless the bullet is Fire.
				gc.ScreenShake(0.2f, 80f, myBullet.tr.position, agent);
				if (myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher)
				{
					gc.FreezeFrames();
				}
			}
			else if (myBullet.agent != null && bulletPlayerNum > 0 && agent.localPlayer && agent.tickEndDamage == 0)
			{
				// When a player's bullet hits the local agent, a weaker shake of 0.1 is used, with
				// FreezeFrames called with 0 as the argument.
				gc.ScreenShake(0.1f, 80f, myBullet.tr.position, agent);
				if (myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher)
				{
					gc.FreezeFrames(0);
				}
			}
			// In the tutorial level every such agent hit is also reported to the tutorial.
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.ShootTarget(agent);
			}
		}
	}

	/// <summary>
	/// Linear search of objectList by reference. A melee collider is first replaced with its
	/// MeleeHitbox game object, so the lookup compares against that object.
	/// </summary>
	public bool ObjectListContains(GameObject hitObject)
	{
		bool result = false;
		if (hitObject.CompareTag("MeleeHitbox"))
		{
			hitObject = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.gameObject;
		}
		for (int i = 0; i < objectList.Count; i++)
		{
			if (objectList[i] == hitObject)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Central handler for everything a bullet touches except walls. It resets the fake-hit flag,
	/// works out who owns the bullet, decides whether this machine only shows the hit, skips
	/// objects already in objectList, then applies the effect for the object's tag and the bullet
	/// type.
	/// </summary>
	public void HitObject(GameObject hitObject, bool fromClient)
	{
		// Cleared on every call so the flag describes only this hit; the branches below set it
		// again where this machine must only show the hit.
		myBullet.doingFakeHit = false;
		// bulletPlayerNum holds the shooter's isPlayer value (0 for an NPC or no shooter);
		// bulletLocalPlayer is true when the shooter is this machine's player.
		bool bulletLocalPlayer = false;
		int bulletPlayerNum = 0;
		if (myBullet.agent != null)
		{
			if (myBullet.agent.localPlayer)
			{
				bulletLocalPlayer = true;
			}
			bulletPlayerNum = myBullet.agent.isPlayer;
		}
		// A client-reported agent hit is applied here, before the duplicate and fake checks; the
		// agent branch below skips HitAftermath for fromClient, so the effect is applied once.
		if (fromClient && hitObject.CompareTag("AgentSprite"))
		{
			Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
			HitAftermath(agent, bulletPlayerNum, bulletLocalPlayer, fromClient);
		}
		if (myBullet.fakeDestroyed)
		{
			return;
		}
		// On the server, a bullet from a remote player's gun only shows most hits, since that
		// player's client reports them. Tags other than objects, agents, items and bullets are
		// dropped here before being recorded.
		if (gc.multiplayerMode && gc.serverPlayer && !bulletLocalPlayer && bulletPlayerNum != 0 && !fromClient)
		{
			bool makeFakeHit = true;
			if (!hitObject.CompareTag("ObjectRealSprite") && !hitObject.CompareTag("AgentSprite") && !hitObject.CompareTag("ItemImage") && !hitObject.CompareTag("BulletHitbox"))
			{
				return;
			}
			// Hits on the shooter itself, or on the server's own local player, are processed for
			// real on the server.
			if (hitObject.CompareTag("AgentSprite"))
			{
				Agent otherAgent = hitObject.GetComponent<ObjectSprite>().agent;
				if (otherAgent == myBullet.agent)
				{
					makeFakeHit = false;
				}
				if (otherAgent.localPlayer && bulletPlayerNum > 0 && !bulletLocalPlayer)
				{
					makeFakeHit = false;
				}
			}
			else if (hitObject.CompareTag("BulletHitbox"))
			{
				// Water-type bullets only show their hits on other bullets; every other type
				// processes bullet contacts for real.
				if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher)
				{
					makeFakeHit = true;
				}
				else
				{
					makeFakeHit = false;
				}
			}
			if (makeFakeHit)
			{
				myBullet.doingFakeHit = true;
			}
		}
		// Recording happens after the checks above, so an early return there lets the same object
		// be tried again on a later contact.
		if (ObjectListContains(hitObject))
		{
			return;
		}
		objectList.Add(hitObject);
		// GhostBlaster bullets record the object but have no effect on any of them.
		if (myBullet.bulletType == bulletStatus.GhostBlaster)
		{
			return;
		}
		// LeafBlower and ResearchGun skip this branch; since their object contacts match no later
		// branch, they end there without effect.
		if (hitObject.CompareTag("ObjectRealSprite") && myBullet.bulletType != bulletStatus.LeafBlower && myBullet.bulletType != bulletStatus.ResearchGun)
		{
			ObjectReal objectReal = null;
			if (hitObject.name.Contains("ExtraSprite"))
			{
				objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}
			else
			{
				objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}
			// A client that does not own this bullet only shows object hits.
			if (!gc.serverPlayer && !bulletLocalPlayer)
			{
				myBullet.doingFakeHit = true;
			}
			// Doors and windows are hit even without line of sight; other objects must be visible
			// from the bullet.
			if (!HasLOSBullet(objectReal) && !objectReal.isDoor && !objectReal.isWindow)
			{
				return;
			}
			// Objects whose sprite is not rendered are ignored, as is the object that fired this
			// bullet.
			if (!objectReal.spr.GetComponent<MeshRenderer>().enabled || objectReal == myBullet.objectReal)
			{
				return;
			}
			// Marks whether this hit is the first ordinary hit on a window, which lets it damage
			// the window even if bullets can pass it.
			bool windowHitFirstTime = false;
			if (objectReal.objectName == "Window")
			{
				Window window = (Window)objectReal;
				if (!window.hitWindowOnce)
				{
					// The first hit on a window by one of the types listed below plays the hit
					// effect and destroys the bullet, unless the shooter has
					// BulletsPassThroughObjects; Rocket bullets ignore that trait. These types do
					// not set hitWindowOnce.
					bool destroysBullet = true;
					if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("BulletsPassThroughObjects") && myBullet.bulletType != bulletStatus.Rocket)
					{
						destroysBullet = false;
					}
					if (myBullet.bulletType == bulletStatus.Tranquilizer)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.Taser)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.Dart)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.Shrink)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.FreezeRay)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.WaterPistol)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.Water2)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.LeafBlower)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.ResearchGun)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else if (myBullet.bulletType == bulletStatus.ZombieSpit)
					{
						myBullet.BulletHitEffect(hitObject);
						if (destroysBullet)
						{
							DestroyBullet(hitObject);
						}
					}
					else
					{
						// Other types, such as Normal or Water, mark the window as hit once; later
						// bullets then treat it like any other object.
						windowHitFirstTime = true;
						window.hitWindowOnce = true;
					}
				}
			}
			// damagesObject is false for pass-through objects except on the first ordinary window
			// hit; canSetOnFire is false for them unless the bullet is Fire. For a pass-through
			// object hit by a Fire bullet, the first is false and the second true, so the block
			// below still runs.
			bool damagesObject = true;
			bool canSetOnFire = true;
			if (objectReal.bulletsCanPass && !windowHitFirstTime)
			{
				damagesObject = false;
			}
			if (objectReal.bulletsCanPass && myBullet.bulletType != bulletStatus.Fire)
			{
				canSetOnFire = false;
			}
			// Objects flagged notRealObject or lying on the floor take no bullet effects.
			if (!objectReal.notRealObject && !objectReal.OnFloor && (damagesObject || canSetOnFire))
			{
				// Non-damaging types play their hit effect, and the server only calls
				// DamagedObject with no source; LeafBlower and ResearchGun play the effect alone.
				if (myBullet.bulletType == bulletStatus.Tranquilizer)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.Taser)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.Dart)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.Shrink)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.FreezeRay)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.WaterPistol)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.Water)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.Water2)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (myBullet.bulletType == bulletStatus.LeafBlower)
				{
					myBullet.BulletHitEffect(hitObject);
				}
				else if (myBullet.bulletType == bulletStatus.ResearchGun)
				{
					myBullet.BulletHitEffect(hitObject);
				}
				else if (myBullet.bulletType == bulletStatus.ZombieSpit)
				{
					myBullet.BulletHitEffect(hitObject);
					if (gc.serverPlayer)
					{
						objectReal.DamagedObject(null);
					}
				}
				else if (!(myBullet.bulletType == bulletStatus.Fire && objectReal.fireDoesntDamage))
				{
					// Damaging types (for example Normal, Shotgun, Fireball, Rocket, and Fire
					// except against objects that ignore fire damage) apply real damage only when
					// the hit is not fake; the hit effect at the end plays either way.
					if (!myBullet.doingFakeHit)
					{
						objectReal.Damage(myBullet, fromClient);
						// A gun that made the shot makes a damage noise at the object, except
						// TranquilizerGun and objects flagged noDamageNoise.
						if (myBullet.gun != null && !objectReal.noDamageNoise && myBullet.gun.invItemName != "TranquilizerGun")
						{
							Noise noise = gc.spawnerMain.SpawnNoise(objectReal.FindDamageNoisePos(objectReal.tr.position), objectReal.noiseHitVol, null, null, myBullet.agent);
							noise.bulletMadeNoise = true;
						}
						// Fire on a fireproof object, and other non-shotgun types, pass 1 as
						// OwnCheck's last argument; Fire on other objects passes 0.
						if (myBullet.agent != null)
						{
							if (myBullet.bulletType == bulletStatus.Fire)
							{
								if (objectReal.fireProof)
								{
									gc.OwnCheck(myBullet.agent, hitObject, "Normal", 1);
								}
								else
								{
									gc.OwnCheck(myBullet.agent, hitObject, "Normal", 0);
								}
							}
							else if (myBullet.bulletType == bulletStatus.Shotgun)
							{
								// Only the first shotgun pellet to hit the object in a tick stores
								// itself as tickEndBullet; later pellets that tick find the flag
								// set and make no OwnCheck here.
								if (!objectReal.shotgunHitsThisTick)
								{
									objectReal.shotgunHitsThisTick = true;
									objectReal.tickEndBullet = myBullet;
								}
							}
							else
							{
								gc.OwnCheck(myBullet.agent, hitObject, "Normal", 1);
							}
						}
						// The shooter's local player gets a shake when the object was damaged or
						// is being destroyed, and freeze frames only on destruction with destroy
						// effects.
						if ((objectReal.destroying || objectReal.justDamaged) && myBullet.agent != null && bulletPlayerNum > 0 && bulletLocalPlayer)
						{
							gc.ScreenShake(0.2f, 80f, myBullet.tr.position, myBullet.agent);
							if (objectReal.destroying && !objectReal.noDestroyEffects)
							{
								gc.FreezeFrames();
							}
						}
						// An object destroyed by Fire or Fireball is marked burnt unless it is
						// fireproof.
						if (objectReal.destroying && ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball) && !objectReal.fireProof))
						{
							objectReal.burnt = true;
						}
					}
					myBullet.BulletHitEffect(hitObject);
				}
			}
			// Only objects that do not let bullets pass can ignite here, show the bullet impact
			// and stop the bullet.
			if (!objectReal.bulletsCanPass)
			{
				if (!myBullet.doingFakeHit && ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball) || (myBullet.agent != null && CanCauseFire())) && !objectReal.fireProof && !objectReal.ora.onFire)
				{
					gc.spawnerMain.SpawnFire(myBullet, objectReal.gameObject);
				}
				// The impact particle is skipped when the bullet was fake-destroyed or already
				// played its hit effect.
				if ((myBullet.bulletType == bulletStatus.Normal || myBullet.bulletType == bulletStatus.Shotgun) && !myBullet.fakeDestroyed && !myBullet.playedBulletHitEffect)
				{
					gc.spawnerMain.SpawnParticleEffect("BulletHit", myBullet.tr.position, myBullet.tr.eulerAngles.z);
				}
				// Stops the bullet unless the shooter has BulletsPassThroughObjects (ignored for
				// Rocket); water-type bullets also carry on through every object except doors and
				// windows.
				bool stopsBullet = true;
				if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("BulletsPassThroughObjects") && myBullet.bulletType != bulletStatus.Rocket)
				{
					stopsBullet = false;
				}
				if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher)
				{
					if (objectReal.objectName != "Door" && objectReal.objectName != "Window")
					{
						stopsBullet = false;
					}
				}
				if (stopsBullet)
				{
					DestroyBullet(hitObject);
				}
			}
			// Covers pass-through objects that Fire may ignite; the onFire test keeps a second
			// fire from being spawned on an object already burning.
			if (!myBullet.doingFakeHit && canSetOnFire && ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball) || (myBullet.agent != null && CanCauseFire())) && !objectReal.fireProof && !objectReal.ora.onFire)
			{
				gc.spawnerMain.SpawnFire(myBullet, objectReal.gameObject);
			}
			// Water-type bullets put out fires: objects that hold fire inside themselves stop it
			// themselves, others have their attached Fire put out.
			if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher)
			{
				if (objectReal.canStartFireInObject)
				{
					objectReal.StopFireInObject(myBullet.agent);
				}
				else if (objectReal.fire != null)
				{
					PutOutFire(objectReal.fire, bulletLocalPlayer);
				}
			}
			// A client reports its own bullet's object hit to the server by network IDs.
			if (!gc.serverPlayer && bulletLocalPlayer)
			{
				myBullet.agent.objectMult.CallCmdBulletHitObjectReal(objectReal.objectNetID, myBullet.bulletNetID);
			}
		}
		else if (hitObject.CompareTag("AgentSprite"))
		{
			// Agents are only hit when visible from the bullet, not pass-through (except for fire,
			// water, LeafBlower and ResearchGun bullets), not ghosts, not the shooter, and not
			// spared by the shooter's DontHitAlignedCheck, which ResearchGun skips.
			Agent hitAgent = hitObject.GetComponent<ObjectSprite>().agent;
			if (!HasLOSBullet(hitAgent))
			{
				return;
			}
			if (hitAgent.bulletsCanPass && myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2 && myBullet.bulletType != bulletStatus.FireExtinguisher && myBullet.bulletType != bulletStatus.LeafBlower && myBullet.bulletType != bulletStatus.ResearchGun)
			{
				return;
			}
			if (hitAgent.ghost)
			{
				return;
			}
			bool shouldHit = true;
			if (myBullet.agent != null && myBullet.bulletType != bulletStatus.ResearchGun)
			{
				shouldHit = myBullet.agent.DontHitAlignedCheck(hitAgent, myBullet.bulletType, myBullet.statusEffect);
			}
			if (!(hitAgent != myBullet.agent) || !shouldHit)
			{
				return;
			}
			// Across these cases the machine that owns neither the bullet nor the hit agent only
			// shows the hit: an NPC's bullet on a client hitting a non-local agent, a remote
			// player's bullet on a client, or any bullet hitting a remote player. The owning
			// machine processes it for real.
			if (gc.multiplayerMode)
			{
				if (gc.serverPlayer && bulletLocalPlayer && hitAgent.isPlayer > 0 && !hitAgent.localPlayer && hitAgent != myBullet.agent)
				{
					myBullet.doingFakeHit = true;
				}
				if (gc.serverPlayer && bulletPlayerNum == 0 && hitAgent.isPlayer > 0 && !hitAgent.localPlayer && hitAgent != myBullet.agent)
				{
					myBullet.doingFakeHit = true;
				}
				if (!gc.serverPlayer && bulletPlayerNum == 0 && !hitAgent.localPlayer && hitAgent != myBullet.agent)
				{
					myBullet.doingFakeHit = true;
				}
				if (!gc.serverPlayer && bulletPlayerNum > 0 && !bulletLocalPlayer && !hitAgent.localPlayer && hitAgent != myBullet.agent)
				{
					myBullet.doingFakeHit = true;
				}
				if (!gc.serverPlayer && bulletLocalPlayer && hitAgent.isPlayer > 0 && !hitAgent.localPlayer && hitAgent != myBullet.agent)
				{
					myBullet.doingFakeHit = true;
				}
				if (!gc.serverPlayer && bulletPlayerNum != 0 && !bulletLocalPlayer && hitAgent.isPlayer != 0 && !hitAgent.localPlayer && hitAgent != myBullet.agent)
				{
					myBullet.doingFakeHit = true;
				}
			}
			// A real rocket hit stores its angles on the agent. It must explode when it hits the
			// server's own player on the server, a client's local player hit by another's rocket,
			// or a remote player hit by another remote player's rocket on the server.
			if (myBullet.bulletType == bulletStatus.Rocket && !myBullet.doingFakeHit)
			{
				hitAgent.hitByRocket = new Vector3(myBullet.tr.eulerAngles.x, myBullet.tr.eulerAngles.y, myBullet.tr.eulerAngles.z);
				if (gc.serverPlayer && hitAgent.localPlayer)
				{
					myBullet.mustExplode = true;
				}
				else if (!gc.serverPlayer && hitAgent.localPlayer && !bulletLocalPlayer)
				{
					myBullet.mustExplode = true;
					myBullet.explosionFromNonLocalPlayer = true;
				}
				else if (gc.serverPlayer && !hitAgent.localPlayer && hitAgent.isPlayer != 0 && !bulletLocalPlayer && bulletPlayerNum != 0)
				{
					myBullet.mustExplode = true;
				}
			}
			// Set when the target blocks the bullet with a melee weapon; it suppresses the
			// aftermath, hit sound, blood and network report.
			bool deflected = false;
			// Fire and water types on a dead agent only run the aftermath, which burns the corpse
			// for fire types and ignores it for water types.
			if ((myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.Fireball) && hitAgent.dead)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
			}
			else if (myBullet.bulletType == bulletStatus.Tranquilizer)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
				if (!myBullet.fakeDestroyed)
				{
					gc.audioHandler.Play(hitAgent, "TranquilizerHitAgent");
				}
			}
			else if (myBullet.bulletType == bulletStatus.Taser)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
				if (!myBullet.fakeDestroyed)
				{
					gc.audioHandler.Play(hitAgent, "TaserHitAgent");
				}
			}
			else if (myBullet.bulletType == bulletStatus.Dart)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
				if (!myBullet.fakeDestroyed)
				{
					gc.audioHandler.Play(hitAgent, "TranquilizerHitAgent");
				}
			}
			else if (myBullet.bulletType == bulletStatus.Shrink)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
				if (!myBullet.fakeDestroyed)
				{
					gc.audioHandler.Play(hitAgent, "BulletHitAgent");
				}
			}
			else if (myBullet.bulletType == bulletStatus.FreezeRay)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
				if (!myBullet.fakeDestroyed)
				{
					// An agent immune to status effects gets the plain hit sound instead of the
					// freeze sound.
					if (hitAgent.preventStatusEffects)
					{
						gc.audioHandler.Play(hitAgent, "BulletHitAgent");
					}
					else
					{
						gc.audioHandler.Play(hitAgent, "Freeze");
					}
				}
			}
			else if (myBullet.bulletType == bulletStatus.WaterPistol)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
				if (!myBullet.fakeDestroyed)
				{
					gc.audioHandler.Play(hitAgent, "WaterPistolHitAgent");
				}
			}
			else if (myBullet.bulletType == bulletStatus.LeafBlower)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
			}
			else if (myBullet.bulletType == bulletStatus.ResearchGun)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
			}
			else if (myBullet.bulletType == bulletStatus.Water2)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
			}
			else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
			}
			else if (myBullet.bulletType == bulletStatus.ZombieSpit)
			{
				if (!myBullet.doingFakeHit && !fromClient)
				{
					HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
				}
				if (!myBullet.fakeDestroyed)
				{
					gc.audioHandler.Play(hitAgent, "BulletHitAgent");
				}
			}
			else if (myBullet.bulletType == bulletStatus.Normal || myBullet.bulletType == bulletStatus.Shotgun || myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher || myBullet.bulletType == bulletStatus.Fireball)
			{
				// Only a real, locally decided hit can be deflected or run the aftermath; sounds
				// below play whenever the bullet is not fake-destroyed.
				if (!myBullet.doingFakeHit && !fromClient)
				{
					// With MeleeHoldDeflectsBullets and a real melee weapon equipped, each hit
					// costs the weapon 5 durability even if it is not deflected; the bullet is
					// deflected only if the agent can see its position.
					if (hitAgent.statusEffects.hasTrait("MeleeHoldDeflectsBullets") && hitAgent.inventory.equippedWeapon != hitAgent.inventory.fist && hitAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponMelee)
					{
						hitAgent.inventory.DepleteMelee(5);
						if (hitAgent.movement.HasLOSPositionNormal(myBullet.tr.position))
						{
							deflected = true;
							gc.spawnerMain.SpawnParticleEffect("BulletHit", hitAgent.tr.position, myBullet.tr.eulerAngles.z);
							if (hitAgent.inventory.equippedWeapon.hitSoundType == "Cut")
							{
								gc.audioHandler.Play(hitAgent, "MeleeHitMeleeBlade");
							}
							else
							{
								gc.audioHandler.Play(hitAgent, "MeleeHitMelee");
							}
						}
					}
					if (!deflected)
					{
						HitAftermath(hitAgent, bulletPlayerNum, bulletLocalPlayer, fromClient);
					}
				}
				if (!myBullet.fakeDestroyed && !deflected)
				{
					if (myBullet.bulletType == bulletStatus.Fire)
					{
						gc.audioHandler.Play(hitAgent, "FireHitShort");
					}
					else if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2)
					{
						gc.audioHandler.Play(hitAgent, "WaterHit");
					}
					else if (myBullet.bulletType == bulletStatus.FireExtinguisher)
					{
						gc.audioHandler.Play(hitAgent, "FireHitShort");
					}
					else if (myBullet.bulletType == bulletStatus.Fireball)
					{
						gc.audioHandler.Play(hitAgent, "FireballHitAgent");
					}
					else
					{
						gc.audioHandler.Play(hitAgent, "BulletHitAgent");
					}
				}
			}
			// Blood particles appear only for Normal and Shotgun hits that took effect this tick;
			// yellow for inhuman agents.
			if ((myBullet.bulletType == bulletStatus.Normal || myBullet.bulletType == bulletStatus.Shotgun) && hitAgent.tickEndDamage == 0 && !myBullet.fakeDestroyed && !deflected)
			{
				if (hitAgent.inhuman)
				{
					gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", hitAgent.tr.position, myBullet.tr.eulerAngles.z);
				}
				else
				{
					gc.spawnerMain.SpawnParticleEffect("BloodHit", hitAgent.tr.position, myBullet.tr.eulerAngles.z);
				}
			}
			// Destroys the bullet except for Fire and ResearchGun, and except for FireExtinguisher
			// and Water2 passing a dead agent. The flag is true when the bullet is to be
			// destroyed; BulletsPassThroughObjects clears it except for Rocket.
			if (myBullet.bulletType != bulletStatus.Fire && (!hitAgent.dead || (myBullet.bulletType != bulletStatus.FireExtinguisher && myBullet.bulletType != bulletStatus.Water2)) && myBullet.bulletType != bulletStatus.ResearchGun)
			{
				bool bulletsCanPass = true;
				if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("BulletsPassThroughObjects") && myBullet.bulletType != bulletStatus.Rocket)
				{
					bulletsCanPass = false;
				}
				if (bulletsCanPass)
				{
					DestroyBullet(hitObject);
				}
			}
			// A client reports its own real hit to the server, with the knockback it worked out
			// here.
			if (!gc.serverPlayer && bulletLocalPlayer && !myBullet.doingFakeHit && !deflected)
			{
				// The hit agent's network transform is paused briefly so the local knockback is
				// not overwritten at once; ResearchGun skips this.
				if (myBullet.bulletType != bulletStatus.ResearchGun)
				{
					myBullet.agent.objectMultPlayfield.TempDisableNetworkTransform(hitAgent);
				}
				myBullet.dirHelper.localPosition = Vector3.zero;
				// The push source is the point 10 units along dirHelper's local y, read in world
				// space, after which dirHelper is returned to zero.
				myBullet.dirHelper.localPosition = new Vector3(0f, 10f, 0f);
				Vector3 knockbackFromPosition = myBullet.dirHelper.position;
				myBullet.dirHelper.localPosition = Vector3.zero;
				// The first matching rule wins: 0 for Fire on a dead agent, KnockbackLess2,
				// Shotgun or ResearchGun; a killing hit scales with the damage dealt.
				int knockback = 30;
				if (hitAgent.dead && myBullet.bulletType == bulletStatus.Fire)
				{
					knockback = 0;
				}
				else if (hitAgent.statusEffects.hasTrait("KnockbackLess2"))
				{
					knockback = 0;
				}
				else if (myBullet.bulletType == bulletStatus.Shotgun)
				{
					knockback = 0;
				}
				else if (myBullet.bulletType == bulletStatus.ResearchGun)
				{
					knockback = 0;
				}
				else if (hitAgent.justDied)
				{
					// For a last damage value of -4 this gives 4 * 30 = 120, doubled to 240 below
					// with CauseBiggerKnockback.
					knockback = Mathf.Abs(hitAgent.lastDamageVal) * 30;
				}
				if (myBullet.agent.statusEffects.hasTrait("CauseBiggerKnockback"))
				{
					knockback *= 2;
				}
				myBullet.agent.objectMult.CallCmdBulletHitAgent(hitAgent.objectNetID, myBullet.bulletNetID, knockbackFromPosition, knockback, hitAgent.tr.position);
			}
		}
		else if (hitObject.CompareTag("ItemImage"))
		{
			// Items react only to LeafBlower, or to Fire, Fireball and ResearchGun when the item
			// can catch fire; all other bullets pass them with no effect.
			Item item = hitObject.GetComponent<ItemHitbox>().item;
			if (myBullet.bulletType != bulletStatus.LeafBlower && ((myBullet.bulletType != bulletStatus.Fire && myBullet.bulletType != bulletStatus.Fireball && myBullet.bulletType != bulletStatus.ResearchGun) || !item.invItem.canCatchFire))
			{
				return;
			}
			// A client that does not own the bullet only shows item hits.
			if (!gc.serverPlayer && !bulletLocalPlayer)
			{
				myBullet.doingFakeHit = true;
			}
			if (!myBullet.doingFakeHit)
			{
				if (myBullet.bulletType == bulletStatus.LeafBlower)
				{
					// An item that has a starting owner gets an ownership check against the
					// shooter before being moved or burnt.
					if (item.startingOwner != 0)
					{
						gc.OwnCheck(myBullet.agent, item.go);
					}
					item.thrower = myBullet.agent;
					// The shooter becomes the item's thrower, and the coroutine is started on the
					// item itself.
					item.StartCoroutine(item.HitCauserCoroutine(myBullet.agent));
					if (HasLOSBullet(item))
					{
						item.movement.KnockBackBullet(myBullet.go, 200f, impactPush: false, myBullet);
					}
				}
				else if (myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball)
				{
					if (item.invItem.canCatchFire)
					{
						if (item.startingOwner != 0)
						{
							gc.OwnCheck(myBullet.agent, item.go);
						}
						// Already burnt items are not set on fire again.
						if (!item.burnt)
						{
							gc.spawnerMain.SpawnFire(myBullet, item.go, item.tr.position, firstCollideNoPos: true);
						}
					}
				}
			}
			// A client reports its own bullet's item hit to the server; for ResearchGun this is
			// the only step taken.
			if (!gc.serverPlayer && bulletLocalPlayer)
			{
				myBullet.agent.objectMult.CallCmdBulletHitItem(item.objectNetID, myBullet.bulletNetID);
			}
		}
		else if (hitObject.CompareTag("Fire"))
		{
			// Fires are put out only by Water, Water2 and FireExtinguisher bullets; other types
			// pass through them.
			if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher)
			{
				PutOutFire(hitObject.GetComponent<Fire>(), bulletLocalPlayer);
			}
		}
		else if (hitObject.CompareTag("MeleeHitbox"))
		{
			// A melee hitbox stops a bullet only when the melee's agent has MeleeDestroysBullets.
			MeleeHitbox meleeHitbox = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox;
			if (meleeHitbox.myMelee.agent.statusEffects.hasTrait("MeleeDestroysBullets"))
			{
				myBullet.BulletHitEffect(hitObject);
				DestroyBullet(hitObject);
			}
		}
		else
		{
			// Contacts with other bullets: any tag other than BulletHitbox ends here with no
			// effect.
			if (!hitObject.CompareTag("BulletHitbox"))
			{
				return;
			}
			Bullet otherBullet = hitObject.GetComponent<BulletHitbox>().myBullet;
			if (!myBullet.streamBullet)
			{
				// With BulletsDestroyOtherBullets, a non-stream bullet and the other non-stream
				// bullet destroy each other, unless both have the same shooter.
				if (myBullet.agent != null && myBullet.agent.statusEffects.hasTrait("BulletsDestroyOtherBullets") && myBullet.agent != otherBullet.agent && !otherBullet.streamBullet)
				{
					myBullet.BulletHitEffect(hitObject);
					DestroyBullet(hitObject);
					otherBullet.BulletHitEffect(base.gameObject);
					otherBullet.bulletHitboxScript.DestroyBullet(base.gameObject);
				}
			}
			else if (myBullet.bulletType == bulletStatus.LeafBlower)
			{
				// A LeafBlower stream halves another shooter's non-stream bullet once, e.g. speed
				// 20 becomes 10; alteredSpeed stops it from halving again.
				if (!otherBullet.alteredSpeed && myBullet.agent != otherBullet.agent && !otherBullet.streamBullet)
				{
					otherBullet.speed /= 2;
					otherBullet.alteredSpeed = true;
				}
			}
			else if (myBullet.bulletType == bulletStatus.Water2 && (myBullet.agent.statusEffects.hasTrait("StrongerWaterCannon") || myBullet.agent.oma.superSpecialAbility || otherBullet.bulletType == bulletStatus.Fire || otherBullet.bulletType == bulletStatus.Fireball) && myBullet.agent != otherBullet.agent)
			{
				// A Water2 stream from another shooter destroys the other bullet when the shooter
				// is stronger or the other bullet is Fire or Fireball.
				otherBullet.BulletHitEffect(base.gameObject);
				otherBullet.bulletHitboxScript.DestroyBullet(base.gameObject);
			}
			// The checks from here repeat the pair rules with the two roles swapped, so this one
			// call can also destroy or slow this bullet.
			if (otherBullet.bulletType == bulletStatus.Water2 && (otherBullet.agent.statusEffects.hasTrait("StrongerWaterCannon") || otherBullet.agent.oma.superSpecialAbility || myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball) && otherBullet.agent != myBullet.agent)
			{
				myBullet.BulletHitEffect(base.gameObject);
				myBullet.bulletHitboxScript.DestroyBullet(base.gameObject);
			}
			// Water and FireExtinguisher bullets destroy Fire and Fireball bullets, whichever
			// bullet received the contact.
			if ((myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.FireExtinguisher) && (otherBullet.bulletType == bulletStatus.Fire || otherBullet.bulletType == bulletStatus.Fireball))
			{
				otherBullet.BulletHitEffect(base.gameObject);
				otherBullet.bulletHitboxScript.DestroyBullet(base.gameObject);
			}
			if ((otherBullet.bulletType == bulletStatus.Water || otherBullet.bulletType == bulletStatus.FireExtinguisher) && (myBullet.bulletType == bulletStatus.Fire || myBullet.bulletType == bulletStatus.Fireball))
			{
				myBullet.BulletHitEffect(base.gameObject);
				myBullet.bulletHitboxScript.DestroyBullet(base.gameObject);
			}
			if (otherBullet.bulletType == bulletStatus.LeafBlower && !myBullet.alteredSpeed && myBullet.agent != otherBullet.agent && !otherBullet.streamBullet)
			{
				myBullet.speed /= 2;
				myBullet.alteredSpeed = true;
			}
		}
	}

	/// <summary>
	/// True when the shooter has BulletsCauseFire and the bullet is not LeafBlower, ResearchGun or
	/// a water type. It reads myBullet.agent directly, so each caller checks for a shooter first.
	/// </summary>
	public bool CanCauseFire()
	{
		if (myBullet.agent.statusEffects.hasTrait("BulletsCauseFire") && myBullet.bulletType != bulletStatus.LeafBlower && myBullet.bulletType != bulletStatus.ResearchGun && myBullet.bulletType != bulletStatus.Water && myBullet.bulletType != bulletStatus.Water2)
		{
			return myBullet.bulletType != bulletStatus.FireExtinguisher;
		}
		return false;
	}

	/// <summary>
	/// Puts out one fire and credits the shooter. A null fire is ignored.
	/// </summary>
	public void PutOutFire(Fire myFire, bool bulletLocalPlayer)
	{
		if (!(myFire != null))
		{
			return;
		}
		// A client that does not own the bullet only shows the fire going out.
		if (!gc.serverPlayer && !bulletLocalPlayer)
		{
			myBullet.doingFakeHit = true;
		}
		// Statistics and rewards count only once per fire, while it is not already being put out
		// or destroyed, and only on the shooter's own machine.
		if (!myFire.puttingOutFire && !myFire.destroying && myBullet.agent != null && myBullet.agent.localPlayer)
		{
			// Counted per player slot; the unlock fires when the count equals fireUnlockAmount
			// exactly, so only once on reaching that number.
			gc.sessionData.firesExtinguished[myBullet.agent.isPlayer]++;
			if (gc.sessionData.firesExtinguished[myBullet.agent.isPlayer] == gc.unlocks.fireUnlockAmount)
			{
				gc.unlocks.DoUnlock("Firefighter", "Agent");
			}
			// XP is earned only for spreading, non-item fires not started by the shooter, and only
			// with FireExtinguishXP.
			if (myFire.agent != myBullet.agent && !myFire.itemFire && myFire.canSpread && myBullet.agent.statusEffects.hasTrait("FireExtinguishXP"))
			{
				myBullet.agent.skillPoints.AddPoints("FireExtinguishPoints");
			}
		}
		// Set before DestroyMe so later bullets hitting this fire in the same window skip the
		// rewards above.
		myFire.puttingOutFire = true;
		bool notifyServer = false;
		// Read before DestroyMe; a fire already being destroyed on a client is not reported to the
		// server again.
		if (!myFire.destroyingOnClient)
		{
			notifyServer = true;
		}
		myFire.DestroyMe();
		if (!gc.serverPlayer && bulletLocalPlayer && notifyServer)
		{
			myBullet.agent.objectMult.CallCmdBulletHitFire(myFire.objectNetID, myBullet.bulletNetID);
		}
	}

	/// <summary>
	/// Stops the bullet at a wall, or, for a LeafBlower, at an object sprite that blocks it.
	/// Fake-destroyed bullets and GhostBlaster bullets are not stopped here.
	/// </summary>
	public void CollideWithWall(Collider2D other)
	{
		if (myBullet.fakeDestroyed)
		{
			return;
		}
		// Continues for Wall colliders unless the bullet is GhostBlaster, and for ObjectRealSprite
		// colliders only with LeafBlower.
		if (!other.CompareTag("Wall") || myBullet.bulletType == bulletStatus.GhostBlaster)
		{
			if (!other.CompareTag("ObjectRealSprite") || myBullet.bulletType != bulletStatus.LeafBlower)
			{
				return;
			}
		}
		bool blocksBullet = true;
		// A wall collider named Front that lies above the bullet on y does not stop it, except for
		// Fire bullets.
		if (other.transform.position.y > myBullet.tr.position.y && other.name.Contains("Front") && myBullet.bulletType != bulletStatus.Fire)
		{
			blocksBullet = false;
		}
		// For LeafBlower on an object, blocksView decides; a door blocks only while closed, and a
		// window only while unbroken.
		if (myBullet.bulletType == bulletStatus.LeafBlower && other.CompareTag("ObjectRealSprite"))
		{
			ObjectReal objectReal = other.GetComponent<ObjectSprite>().objectReal;
			if (objectReal.blocksView)
			{
				blocksBullet = true;
			}
			else
			{
				blocksBullet = false;
			}
			if (objectReal.objectName == "Door")
			{
				Door door = (Door)objectReal;
				if (door.open)
				{
					blocksBullet = false;
				}
				else
				{
					blocksBullet = true;
				}
			}
			else if (objectReal.objectName == "Window")
			{
				Window window = (Window)objectReal;
				if (window.broken)
				{
					blocksBullet = false;
				}
				else
				{
					blocksBullet = true;
				}
			}
		}
		if (!blocksBullet)
		{
			return;
		}
		// The hit effect plays on the collider before fire spawning and destruction.
		myBullet.BulletHitEffect(other.gameObject);
		bool causesFire = false;
		if (myBullet.agent != null && CanCauseFire())
		{
			causesFire = true;
		}
		// Fire bullets, or fire-trait bullets, set wooden wall tiles alight on the server, or on a
		// client when the shooter is not its local player.
		if (myBullet.bulletType == bulletStatus.Fire || causesFire)
		{
			TileData tileData = gc.tileInfo.GetTileData(other.transform.position);
			if (tileData.wallMaterial == wallMaterialType.Wood && (gc.serverPlayer || !myBullet.agent.localPlayer))
			{
				gc.spawnerMain.SpawnFire(myBullet, other.gameObject);
			}
		}
		// Water-type bullets hitting a wooden wall put out every listed fire burning on that wall,
		// always passing bulletLocalPlayer as true.
		if (myBullet.bulletType == bulletStatus.Water || myBullet.bulletType == bulletStatus.Water2 || myBullet.bulletType == bulletStatus.FireExtinguisher)
		{
			if (gc.tileInfo.GetTileData(other.transform.position).wallMaterial == wallMaterialType.Wood)
			{
				for (int i = 0; i < gc.firesList.Count; i++)
				{
					if (gc.firesList[i].burningObjectWallGo == other.gameObject)
					{
						PutOutFire(gc.firesList[i], bulletLocalPlayer: true);
					}
				}
			}
		}
		// Calls DestroyMe directly instead of DestroyBullet, so a wall hit is never turned into a
		// fake hit.
		myBullet.DestroyMe();
	}
}
