/*
 * Resolves what one melee swing touches and what each contact does, per swing. Unity trigger
 * contacts arrive in OnTriggerEnter2D and go through HitObject, which checks objectList to skip
 * anything already struck this swing. It then picks a branch by tag for objects, agents, items,
 * opposing weapons, bullets and walls. Network replays come in with fromClient set. On the peer
 * without authority, visuals go through FakeHit and MeleeHitEffect. Non-damaging tools
 * (chloroform, stealing glove) end in HitAftermath. SetDisabled or RevertAllVars clear the
 * per-swing state, and MeleeHitboxUpdate ages the owning Melee's fake-hit lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class MeleeHitbox : MonoBehaviour
{
	/// <summary>
	/// Resets the per-swing hit state with a fresh list rather than clearing the old one, so any
	/// reference still held to the previous objectList keeps its contents.
	/// </summary>
	public void RevertAllVars()
	{
		this.objectList = new List<GameObject>();
		this.hitWall = false;
		this.hitWall2 = 0;
		this.canHitMore = true;
		this.justHitWindow = false;
	}

	/// <summary>
	/// Runs before Start, so these lookups exist even if another component's Start reaches this
	/// hitbox first. The owning Melee sits two transform levels above this object, so moving the
	/// hitbox in the hierarchy breaks the lookup.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		this.myMelee = base.transform.parent.transform.parent.GetComponent<Melee>();
		this.meleeSprite = base.GetComponent<tk2dSprite>();
		this.boxCollider2D = base.GetComponent<BoxCollider2D>();
		// Fixed buffer for HasLOSMelee raycasts; hits past the 20th are dropped by
		// RaycastNonAlloc, so a crowded line can leave far blockers uncounted.
		this.hitsAlloc = new RaycastHit2D[20];
	}

	private void Start()
	{
		// Replaces the controller reference taken in Awake with the one the owning Melee holds.
		this.gc = this.myMelee.gc;
		this.tr = base.transform;
		this.boxColliderDefaultSizeX = 0.16f;
		this.boxColliderDefaultSizeY = 0.16f;
		this.boxColliderDefaultOffsetX = 0f;
		this.boxColliderDefaultOffsetY = 0f;
		this.canHitMore = true;
		// Find returns null when any part of the MeleeColliders/Fist/Size1 path is absent; the
		// resulting exception is swallowed and meleeColliderBox stays unset.
		try
		{
			this.meleeColliderBox = this.myMelee.meleeContainer2Tr.Find("MeleeColliders").Find("Fist").Find("Size1").GetComponent<MeleeColliderBox>();
			// Back-link that lets code holding the collider box reach this hitbox, as
			// ObjectListContains and the melee-clash branch do via
			// GetComponent<MeleeColliderBox>().meleeHitbox.
			this.meleeColliderBox.meleeHitbox = this;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Ends the current swing by restoring the owning Melee and agent to a ready state, and clears
	/// this hitbox's objectList, wall flags and canHitMore so the next swing can hit everything
	/// again. If a follow-up attack was queued during this swing it is started at the end.
	/// Otherwise a player's body is turned to match the swing container's rotation.
	/// </summary>
	public void SetDisabled()
	{
		this.myMelee.HideMelee();
		this.myMelee.attackAnimPlaying = false;
		this.myMelee.canMove = true;
		this.myMelee.specialLunge = false;
		this.myMelee.meshRendererMelee.enabled = false;
		this.myMelee.meshRendererMeleeH.enabled = false;
		this.myMelee.meleeColliders.go.SetActive(false);
		this.myMelee.depletedDuringThisAttack = false;
		this.myMelee.depletedDuringThisAttackAmount = 0;
		this.objectList.Clear();
		this.canHitMore = true;
		this.myMelee.agent.weaponCooldown = 0f;
		this.myMelee.canAttackAgain = true;
		this.myMelee.canDamage = false;
		this.myMelee.fakeHitAgent = false;
		this.hitWall = false;
		this.hitWall2 = 0;
		this.myMelee.successfullyBackstabbed = false;
		this.myMelee.successfullySleepKilled = false;
		// Arm renderers are turned back on only for melee-type equipped weapons; projectile
		// weapons leave the arms hidden.
		if (this.myMelee.agent.inventory.equippedWeapon != null && this.myMelee.agent.inventory.equippedWeapon.itemType != "WeaponProjectile")
		{
			this.myMelee.agent.agentHitboxScript.arm1.GetComponent<Renderer>().enabled = true;
			this.myMelee.agent.agentHitboxScript.arm2.GetComponent<Renderer>().enabled = true;
		}
		// Particles are stopped and recycled to the pool, then the reference is cleared so a
		// second SetDisabled call does not recycle the same object twice.
		if (this.myMelee.particles != null)
		{
			this.myMelee.particles.GetComponent<ParticleSystem>().Stop();
			this.myMelee.particles.gameObject.Recycle();
			this.myMelee.particles = null;
		}
		// A queued follow-up swing starts immediately from here, so it reuses the state just reset
		// above.
		if (this.myMelee.didAttackAgain)
		{
			if (this.myMelee.didAttackAgainSpecial)
			{
				this.myMelee.agent.melee.Attack(true);
			}
			else
			{
				this.myMelee.agent.melee.Attack(false);
			}
		}
		else if (this.myMelee.agent.isPlayer > 0)
		{
			this.myMelee.agent.tr.eulerAngles = this.myMelee.meleeContainerTr.eulerAngles;
		}
	}

	/// <summary>
	/// Casts a ray from the attacking agent toward the target (max length 13.44, filtered by
	/// myLayerMask) and returns true when the target is closer than the nearest blocker. Distances
	/// are measured to each collider's transform position, not the ray's hit point. Example: a wall
	/// centred 2.0 away and a target 1.5 away gives true; the same wall with the target 3.0 away
	/// gives false. With no blockers the limit stays at 1000000, so any hit target passes.
	/// </summary>
	public bool HasLOSMelee(PlayfieldObject playfieldObject)
	{
		Vector2 agentPosition = this.myMelee.agent.tr.position;
		Vector2 direction = playfieldObject.transform.position - this.myMelee.agent.tr.position;
		int hitCount = Physics2D.RaycastNonAlloc(agentPosition, direction.normalized, this.hitsAlloc, 13.44f, this.myLayerMask);
		float blockingDistance = 1000000f;
		for (int i = 0; i < hitCount; i++)
		{
			Collider2D hitCollider = this.hitsAlloc[i].collider;
			float distance = Vector2.Distance(agentPosition, hitCollider.transform.position);
			// Walls always block; doors and wall-like objects block unless they are the target
			// itself, so a door can still be struck.
			if (hitCollider.CompareTag("Wall"))
			{
				blockingDistance = Mathf.Min(blockingDistance, distance);
			}
			else if (hitCollider.CompareTag("ObjectReal"))
			{
				// Objects whose name contains Glass overwrite the blocking distance with their own
				// distance instead of taking the minimum.
				if (hitCollider.name.Contains("Glass"))
				{
					blockingDistance = distance;
				}
				else
				{
					ObjectReal objectReal = hitCollider.GetComponent<ObjectReal>();
					if (objectReal != playfieldObject && (objectReal.objectName == "Door" || objectReal.objectWall))
					{
						blockingDistance = Mathf.Min(blockingDistance, distance);
					}
				}
			}
		}
		return Vector2.Distance(playfieldObject.tr.position, agentPosition) < blockingDistance;
	}

	/// <summary>
	/// Agent body colliders carry an AgentColliderBox; the hit is redirected to the agent's sprite
	/// GameObject so every path below sees the AgentSprite tag and shares one objectList entry.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("AgentSprite"))
		{
			this.HitObject(other.GetComponent<AgentColliderBox>().objectSprite.go, false);
			return;
		}
		this.HitObject(other.gameObject, false);
	}

	/// <summary>
	/// Plays sound, particle, freeze-frame and screen-shake feedback for a contact without changing
	/// any game state. It is used by both real hits and FakeHit. Objects and agents already in the
	/// Melee's recentFakeHitObjects are skipped, so a fake hit followed by a replayed real hit does
	/// not play twice.
	/// </summary>
	public void MeleeHitEffect(GameObject hitObject)
	{
		if (hitObject.CompareTag("ObjectRealSprite"))
		{
			ObjectReal objectReal;
			// Extra sprites hang two levels below their ObjectReal, so the owner is reached
			// through the parent chain instead of the sprite component.
			if (hitObject.name.Contains("ExtraSprite"))
			{
				objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}
			else
			{
				objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}
			if (this.myMelee.recentFakeHitObjects.Contains(objectReal.go))
			{
				return;
			}
			// An object below its damage threshold that does not accumulate damage takes no harm,
			// so it gets a ricochet-style sound instead of a damage sound.
			if (objectReal.damagedAmount < objectReal.damageThreshold && !objectReal.damageAccumulates)
			{
				if (objectReal.noMetallicSound)
				{
					this.gc.audioHandler.Play(objectReal, "BulletHitWall");
				}
				else
				{
					this.gc.audioHandler.Play(objectReal, "BulletHitIndestructibleObject");
				}
			}
			else if (!objectReal.noDamageSound)
			{
				// The null check comes after the comparison, but comparing a null string to
				// string.Empty does not throw, so the order is harmless.
				if (objectReal.specialDamageSound != string.Empty && objectReal.specialDamageSound != null)
				{
					this.gc.audioHandler.Play(this.myMelee.agent, objectReal.specialDamageSound);
				}
				else
				{
					this.gc.audioHandler.Play(this.myMelee.agent, "BulletHitObject");
				}
			}
		}
		else if (hitObject.CompareTag("AgentSprite"))
		{
			// Once one fake agent hit has played this swing, later agent contacts stay silent
			// until SetDisabled clears fakeHitAgent.
			if (this.myMelee.fakeHitAgent)
			{
				return;
			}
			Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
			if (this.myMelee.recentFakeHitObjects.Contains(agent.go))
			{
				return;
			}
			if (agent.ghost || agent.hologram || agent.objectAgent)
			{
				return;
			}
			// Cut weapons add a cut sound on top of the tiered sounds below; the cut split is at
			// 12 while the tiers split at 10 and 15. Example: damagedAmount 12 plays
			// MeleeHitAgentCutLarge plus the middle-tier sound.
			if (this.myMelee.agent.inventory.equippedWeapon.hitSoundType == "Cut")
			{
				if (agent.damagedAmount < 12)
				{
					this.gc.audioHandler.Play(this.myMelee.agent, "MeleeHitAgentCutSmall");
				}
				else
				{
					this.gc.audioHandler.Play(this.myMelee.agent, "MeleeHitAgentCutLarge");
				}
			}
			// Three tiers by damage dealt: under 10 gives small blood and 1 freeze frame; 10 to 14
			// gives medium blood and 2 frames; 15 and up gives large blood and 3 frames. Freezes
			// only happen when a local player is the attacker or the victim.
			if (agent.damagedAmount < 10)
			{
				string hitSoundType = this.myMelee.agent.inventory.equippedWeapon.hitSoundType;
				if (hitSoundType != null)
				{
					if (!(hitSoundType == "Normal"))
					{
						if (hitSoundType == "WerewolfSlash")
						{
							this.gc.audioHandler.Play(this.myMelee.agent, "WerewolfSlash");
						}
					}
					else
					{
						this.gc.audioHandler.Play(this.myMelee.agent, "MeleeHitAgentSmall");
					}
				}
				if (agent.inhuman)
				{
					// Particles are rotated to the swing container's facing minus 90 degrees so
					// the spray points along the swing.
					this.gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", agent.tr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
				}
				else
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHit", agent.tr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
				}
				if ((this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer) || (agent.isPlayer > 0 && agent.localPlayer))
				{
					this.gc.FreezeFrames(1);
				}
			}
			else if (agent.damagedAmount < 15)
			{
				string hitSoundType = this.myMelee.agent.inventory.equippedWeapon.hitSoundType;
				if (hitSoundType != null)
				{
					if (!(hitSoundType == "Normal"))
					{
						if (hitSoundType == "WerewolfSlash")
						{
							this.gc.audioHandler.Play(this.myMelee.agent, "WerewolfSlash");
						}
					}
					else
					{
						this.gc.audioHandler.Play(this.myMelee.agent, "MeleeHitAgentLarge");
					}
				}
				if (agent.inhuman)
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHitYellowMed", agent.tr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
				}
				else
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHitMed", agent.tr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
				}
				if ((this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer) || (agent.isPlayer > 0 && agent.localPlayer))
				{
					this.gc.FreezeFrames(2);
				}
			}
			else
			{
				string hitSoundType = this.myMelee.agent.inventory.equippedWeapon.hitSoundType;
				if (hitSoundType != null)
				{
					if (!(hitSoundType == "Normal"))
					{
						if (hitSoundType == "WerewolfSlash")
						{
							this.gc.audioHandler.Play(this.myMelee.agent, "WerewolfSlash");
						}
					}
					else
					{
						this.gc.audioHandler.Play(this.myMelee.agent, "MeleeHitAgentLarge");
					}
				}
				this.gc.audioHandler.Play(this.myMelee.agent, "MeleeHitAgentLarge");
				if (agent.inhuman)
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHitYellowLarge", agent.tr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
				}
				else
				{
					this.gc.spawnerMain.SpawnParticleEffect("BloodHitLarge", agent.tr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
				}
				if ((this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer) || (agent.isPlayer > 0 && agent.localPlayer))
				{
					this.gc.FreezeFrames(3);
				}
			}
		}
		else if (hitObject.CompareTag("ItemImage"))
		{
			this.gc.audioHandler.Play(this.myMelee.agent, "BulletHitWall");
			// Screen shake and freeze only for the local player's own hits on items, so remote
			// swings do not shake this screen.
			if (this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer)
			{
				this.gc.ScreenShake(0.1f, 80f, this.myMelee.agent.tr.position, this.myMelee.agent);
				this.gc.FreezeFrames(0);
			}
		}
		else if (hitObject.CompareTag("MeleeHitbox"))
		{
			// Clashing weapons use a blade sound if either side has a Cut weapon, else a blunt
			// clash sound.
			Agent otherAgent = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent;
			if (this.myMelee.recentFakeHitObjects.Contains(otherAgent.go))
			{
				return;
			}
			if (this.myMelee.agent.inventory.equippedWeapon.hitSoundType == "Cut" || otherAgent.inventory.equippedWeapon.hitSoundType == "Cut")
			{
				this.gc.audioHandler.Play(this.myMelee.agent, "MeleeHitMeleeBlade");
				return;
			}
			this.gc.audioHandler.Play(this.myMelee.agent, "MeleeHitMelee");
		}
	}

	/// <summary>
	/// Gives immediate visual feedback for a contact this peer does not resolve: a flash, particles
	/// and MeleeHitEffect, with no damage. Each target is then put in the Melee's recent-fake lists
	/// with a 0.15 second timer, which MeleeHitboxUpdate counts down. The target is appended even
	/// when already listed, so the two lists can hold duplicates. ChloroformHankie and
	/// StealingGlove still register the target but never show feedback.
	/// </summary>
	public void FakeHit(GameObject hitObject)
	{
		if (hitObject.CompareTag("ObjectRealSprite"))
		{
			ObjectReal objectReal;
			if (hitObject.name.Contains("ExtraSprite"))
			{
				objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
			}
			else
			{
				objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
			}
			// A fake hit behind a wall or door would show effects the real hit never produces, so
			// line of sight is checked first.
			if (!this.HasLOSMelee(objectReal))
			{
				return;
			}
			if (!this.myMelee.recentFakeHitObjects.Contains(objectReal.go) && this.myMelee.invItem.invItemName != "ChloroformHankie" && this.myMelee.invItem.invItemName != "StealingGlove")
			{
				// Only objects that accumulate damage flash.
				if (hitObject.GetComponent<ObjectSprite>().objectReal.damageAccumulates)
				{
					hitObject.GetComponent<ObjectSprite>().Flash();
				}
				if (this.myMelee.hitParticlesTr != null && this.myMelee.meleeContainerTr != null)
				{
					this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.myMelee.hitParticlesTr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
				}
				this.MeleeHitEffect(hitObject);
			}
			this.myMelee.recentFakeHitObjects.Add(objectReal.go);
			this.myMelee.recentFakeHitObjectTimers.Add(0.15f);
			return;
		}
		else
		{
			// Only one fake agent or weapon hit plays per swing; SetDisabled clears the flag.
			if (this.myMelee.fakeHitAgent)
			{
				return;
			}
			if (hitObject.CompareTag("AgentSprite"))
			{
				Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
				// Agents the attacker must not hit (per DontHitAlignedCheck) get no fake feedback
				// either.
				if (!agent.DontHitAlignedCheck(this.myMelee.agent))
				{
					return;
				}
				if (!this.HasLOSMelee(agent))
				{
					return;
				}
				if (this.myMelee.agent == agent)
				{
					return;
				}
				if (!this.myMelee.recentFakeHitObjects.Contains(agent.go) && this.myMelee.invItem.invItemName != "ChloroformHankie" && this.myMelee.invItem.invItemName != "StealingGlove")
				{
					hitObject.GetComponent<ObjectSprite>().Flash();
					this.MeleeHitEffect(hitObject);
				}
				this.myMelee.fakeHitAgent = true;
				this.myMelee.recentFakeHitObjects.Add(agent.go);
				this.myMelee.recentFakeHitObjectTimers.Add(0.15f);
				return;
			}
			else if (hitObject.CompareTag("MeleeHitbox"))
			{
				// Gets the owning agent from an ObjectSprite component on the weapon object.
				Agent otherAgent = hitObject.GetComponent<ObjectSprite>().agent;
				if (!this.HasLOSMelee(otherAgent))
				{
					return;
				}
				if (this.myMelee.agent == otherAgent)
				{
					return;
				}
				// A fake weapon clash only shows feedback when an armed attacker meets a bare
				// fist, the same case where the real clash deals damage to the fist holder.
				if (this.myMelee.agent.inventory.equippedWeapon.invItemName != "Fist" && otherAgent.inventory.equippedWeapon.invItemName == "Fist")
				{
					if (!this.myMelee.recentFakeHitObjects.Contains(otherAgent.go) && this.myMelee.invItem.invItemName != "ChloroformHankie" && this.myMelee.invItem.invItemName != "StealingGlove")
					{
						hitObject.GetComponent<ObjectSprite>().Flash();
						if (this.myMelee.hitParticlesTr != null && this.myMelee.meleeContainerTr != null)
						{
							this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.myMelee.hitParticlesTr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
						}
						this.MeleeHitEffect(hitObject);
					}
					this.myMelee.fakeHitAgent = true;
					this.myMelee.recentFakeHitObjects.Add(otherAgent.go);
					this.myMelee.recentFakeHitObjectTimers.Add(0.15f);
				}
			}
			return;
		}
	}

	/// <summary>
	/// Applies the result of a non-damaging tool hit, chosen by meleeType: a chloroform knockout, a
	/// glove theft, the client-side theft feedback, or a failed attempt that turns the victim
	/// hostile. A client's local player first sends the same call to the server with a Cmd and then
	/// also runs the matching branch locally. Most lasting effects are gated on serverPlayer, so
	/// the server's copy decides state.
	/// </summary>
	public void HitAftermath(GameObject hitObject, bool fromClient, Agent otherAgent, string meleeType)
	{
		if (!this.gc.serverPlayer && this.myMelee.agent.localPlayer)
		{
			this.myMelee.agent.objectMult.CallCmdMeleeHitAftermath(otherAgent.objectNetID, meleeType);
		}
		if (meleeType == "ChloroformHankie")
		{
			// Knockout is refused for invincible or inhuman victims, for players when PvP is off,
			// and for the dead; nothing beyond the Cmd above happens in those cases.
			if (otherAgent.statusEffects.hasStatusEffect("Invincible") || otherAgent.inhuman)
			{
				return;
			}
			if (otherAgent.isPlayer != 0 && !this.gc.pvp)
			{
				return;
			}
			if (otherAgent.dead)
			{
				return;
			}
			otherAgent.knockedOut = true;
			otherAgent.knockedOutLocal = true;
			if (this.gc.serverPlayer)
			{
				// Wall data is marked dirty on the server after a knockout, alongside the victim's
				// state change.
				this.gc.tileInfo.DirtyWalls();
			}
			otherAgent.lastHitByAgent = this.myMelee.agent;
			otherAgent.justHitByAgent2 = this.myMelee.agent;
			// Health is stored before the -200 change so a later recovery from knockout can
			// restore it.
			otherAgent.healthBeforeKnockout = otherAgent.health;
			otherAgent.deathMethod = "Chloroform";
			otherAgent.deathKiller = this.myMelee.agent.agentName;
			if (this.gc.serverPlayer)
			{
				this.gc.audioHandler.Play(this.myMelee.agent, "ChloroformAgent");
			}
			// The health loss runs only where the victim is authoritative: on the server, or on
			// the client that owns the victim.
			if (this.gc.serverPlayer || otherAgent.localPlayer)
			{
				otherAgent.statusEffects.ChangeHealth(-200f);
			}
			this.gc.ScreenShake(0.25f, 160f, this.myMelee.agent.tr.position, this.myMelee.agent);
			this.gc.playerControl.Vibrate(this.myMelee.agent.isPlayer, 0.15f, 0.2f);
			this.gc.playerControl.Vibrate(otherAgent.isPlayer, 0.15f, 0.2f);
			// A local attacker without the super ability or NoChloroformCooldown trait has the
			// special-ability item set to a count of 5 and the slot made unusable.
			if (this.myMelee.agent.localPlayer && !this.myMelee.agent.oma.superSpecialAbility && !this.myMelee.agent.statusEffects.hasTrait("NoChloroformCooldown"))
			{
				this.myMelee.agent.inventory.equippedSpecialAbility.invItemCount = 5;
				this.myMelee.agent.inventory.buffDisplay.specialAbilitySlot.MakeNotUsable();
			}
			// Witness reactions and enforcer alerts are decided only on the server.
			if (!this.gc.serverPlayer)
			{
				return;
			}
			this.gc.EnforcerAlert(this.myMelee.agent, 0f, Vector2.zero, 0);
			foreach (Agent agent in this.gc.agentList)
			{
				// A witness must be within its sight range divided by the attacker's hard-to-see
				// factor. Example: LOSRange 10 and hardToSeeFromDistance 2 give a 5 unit limit.
				// Zombies, ghosts, hidden agents, the attacker and the victim are excluded.
				// Enforcers ignore an above-the-law attacker unless the victim is also an
				// enforcer.
				if (Vector2.Distance(agent.tr.position, this.myMelee.agent.tr.position) < agent.LOSRange / this.myMelee.agent.hardToSeeFromDistance && agent != this.myMelee.agent && agent != otherAgent && !agent.zombified && !agent.ghost && !agent.oma.hidden && (!this.myMelee.agent.aboveTheLaw || !agent.enforcer || otherAgent.enforcer))
				{
					string relToAttacker = agent.relationships.GetRel(this.myMelee.agent);
					string relToVictim = agent.relationships.GetRel(otherAgent);
					// Witnesses who already dislike the victim do not react.
					if (relToVictim != "Hateful" && relToVictim != "Annoyed")
					{
						if (!(relToAttacker == "Neutral") && !(relToAttacker == "Friendly"))
						{
							// A witness already annoyed at the attacker turns hateful if it can
							// see them.
							if (relToAttacker == "Annoyed" && agent.relationships.GetRelationship(this.myMelee.agent).hasLOS)
							{
								agent.sawBiteList.Add(otherAgent);
								agent.relationships.SetRelHate(this.myMelee.agent, 5);
							}
						}
						else if (agent.relationships.GetRelationship(this.myMelee.agent).hasLOS)
						{
							relStatus victimRelCode = agent.relationships.GetRelCode(otherAgent);
							relStatus attackerRelCode = agent.relationships.GetRelCode(this.myMelee.agent);
							// A neutral or friendly witness with sight turns hateful when the
							// victim is aligned to it and the attacker is not, or loyal to it and
							// the attacker is neither aligned nor loyal. Otherwise it only adds
							// two strikes.
							if ((victimRelCode == relStatus.Aligned && attackerRelCode != relStatus.Aligned) || (victimRelCode == relStatus.Loyal && attackerRelCode != relStatus.Aligned && attackerRelCode != relStatus.Loyal))
							{
								agent.sawBiteList.Add(otherAgent);
								agent.relationships.SetRelHate(this.myMelee.agent, 5);
							}
							else
							{
								agent.sawBiteList.Add(otherAgent);
								agent.relationships.SetStrikes(this.myMelee.agent, 2);
							}
						}
					}
				}
			}
			return;
		}
		if (meleeType == "StealingGlove")
		{
			// The helper is reset to the victim's centre before StealItem runs.
			otherAgent.agentHelperTr.localPosition = Vector3.zero;
			// The item is chosen and taken here, before the PvP, invisibility, authority and trait
			// checks below; an early return after this point leaves that result in place with no
			// feedback.
			InvItem invItem = otherAgent.inventory.StealItem(this.myMelee.agent);
			if (this.myMelee.agent.isPlayer != 0 && otherAgent.isPlayer != 0 && !this.gc.pvp)
			{
				return;
			}
			if (otherAgent.invisible)
			{
				return;
			}
			if (!this.gc.serverPlayer)
			{
				return;
			}
			// Victims with either HonorAmongThieves trait cannot be robbed by NPC thieves.
			if (this.myMelee.agent.isPlayer == 0 && otherAgent.statusEffects.hasTrait("HonorAmongThieves"))
			{
				return;
			}
			if (this.myMelee.agent.isPlayer == 0 && otherAgent.statusEffects.hasTrait("HonorAmongThieves2"))
			{
				return;
			}
			// A null result means the victim had nothing to take: the thief sees Empty, and an NPC
			// thief still turns hostile as if it had stolen.
			if (invItem == null)
			{
				this.myMelee.agent.gc.spawnerMain.SpawnStatusText(this.myMelee.agent, "ItemPickup", "Empty", "Item");
				if (this.myMelee.agent.isPlayer == 0)
				{
					this.myMelee.agent.SetStealingFromAgent(otherAgent);
					if (this.myMelee.agent.relationships.GetRel(otherAgent) != "Hateful")
					{
						this.myMelee.agent.relationships.SetRel(otherAgent, "Hateful");
						this.myMelee.agent.relationships.AddRelHate(otherAgent, 5);
						if (otherAgent.isPlayer == 0 && otherAgent.movement.HasLOSAgent(this.myMelee.agent))
						{
							otherAgent.relationships.SetRel(this.myMelee.agent, "Hateful");
							otherAgent.relationships.AddRelHate(this.myMelee.agent, 5);
						}
					}
					// Inside the NPC-thief block a player victim's failed theft is reported to the
					// server when this peer is a client that owns the victim.
					if (otherAgent.isPlayer != 0 && otherAgent.localPlayer && !this.gc.serverPlayer)
					{
						otherAgent.objectMult.CallCmdTakeItemFromPlayerFail(this.myMelee.agent.objectNetID);
					}
				}
			}
			else
			{
				int stealCount = invItem.invItemCount;
				// Stackable, non-weapon, non-armour items carried by a player victim lose a random
				// part of the stack. Random.Range excludes its upper int bound, so a stack of 5
				// yields 1 to 5. All other cases take the whole count.
				if (invItem.invItemCount > 0 && otherAgent.isPlayer != 0 && invItem.weaponCode != weaponType.WeaponProjectile && invItem.weaponCode != weaponType.WeaponMelee && !invItem.isArmor && !invItem.isArmorHead)
				{
					stealCount = UnityEngine.Random.Range(1, invItem.invItemCount + 1);
				}
				// A full thief inventory aborts the theft with the full-inventory response, and
				// nothing is moved.
				if (!this.myMelee.agent.inventory.hasEmptySlotForItem(invItem))
				{
					this.myMelee.agent.inventory.PlayerFullResponse(this.myMelee.agent);
				}
				else
				{
					// On the server, a remote player thief's feedback is sent to that client as
					// StealingGloveClient; otherwise vibration, pickup sound and a 10% Yoink line
					// play here.
					if (!this.myMelee.agent.localPlayer && this.myMelee.agent.isPlayer != 0 && this.gc.serverPlayer)
					{
						this.myMelee.agent.objectMult.CallRpcMeleeHitAftermath(otherAgent.objectNetID, "StealingGloveClient");
					}
					else
					{
						this.gc.playerControl.Vibrate(this.myMelee.agent.isPlayer, 0.15f, 0.2f);
						this.gc.playerControl.Vibrate(otherAgent.isPlayer, 0.15f, 0.2f);
						this.myMelee.agent.inventory.PlayPickupSound(this.myMelee.agent, invItem);
						if (this.gc.percentChance(10))
						{
							this.myMelee.agent.SayDialogue("Yoink");
						}
						if (this.myMelee.agent.isPlayer == 0)
						{
							this.myMelee.agent.SetStealingFromAgent(otherAgent);
							if (this.myMelee.agent.relationships.GetRel(otherAgent) != "Hateful")
							{
								this.myMelee.agent.relationships.SetRel(otherAgent, "Hateful");
								this.myMelee.agent.relationships.AddRelHate(otherAgent, 5);
								if (otherAgent.isPlayer == 0 && otherAgent.movement.HasLOSAgent(this.myMelee.agent))
								{
									otherAgent.relationships.SetRel(this.myMelee.agent, "Hateful");
									otherAgent.relationships.AddRelHate(this.myMelee.agent, 5);
								}
							}
						}
					}
					// Pickup sounds are muted only around the AddItem calls so the transfer does
					// not play a second pickup sound after PlayPickupSound.
					this.myMelee.agent.inventory.DontPlayPickupSounds(true);
					// An equipped headpiece is unequipped from the victim before it changes hands.
					if (invItem.isArmorHead && invItem.equipped)
					{
						otherAgent.inventory.UnequipArmorHead();
					}
					if (invItem.invItemName == "MayorHat" && otherAgent.isMayor)
					{
						this.gc.ending.SetMayorTurnover("StoleHat");
					}
					InvItem stolenCopy = new InvItem();
					// NPC victims hand over the actual item object; player victims keep theirs,
					// minus stealCount, and the thief gets a fresh copy with the same name,
					// contents and the stolen count, marked doSpill.
					if (otherAgent.isPlayer == 0)
					{
						this.myMelee.agent.objectMult.TakeItemFromAgent(otherAgent, invItem.invItemName);
						this.myMelee.agent.inventory.AddItem(invItem);
						otherAgent.inventory.DestroyItem(invItem);
					}
					else
					{
						stolenCopy.invItemName = invItem.invItemName;
						stolenCopy.SetupDetails(false);
						stolenCopy.invItemCount = stealCount;
						stolenCopy.contents.Clear();
						for (int i = 0; i < invItem.contents.Count; i++)
						{
							stolenCopy.contents.Add(invItem.contents[i]);
						}
						InvItem addedItem = this.myMelee.agent.inventory.AddItem(stolenCopy);
						addedItem.doSpill = true;
						otherAgent.inventory.SubtractFromItemCount(invItem, stealCount);
					}
					this.myMelee.agent.inventory.DontPlayPickupSounds(false);
					// Stats and pickpocket skill points are granted at most three times per NPC
					// victim, and never for victims aligned to the thief.
					if (otherAgent.relationships.GetRel(this.myMelee.agent) != "Aligned" && otherAgent.isPlayer == 0 && otherAgent.pickpocketedTimes < 3)
					{
						otherAgent.pickpocketedTimes++;
						this.gc.stats.AddToStat(this.myMelee.agent, "StoleItems", 1);
						this.myMelee.agent.skillPoints.AddPoints("PickpocketPoints");
					}
					// A local player victim in multiplayer reports the loss over the network,
					// except when the server's own player was robbed by an NPC.
					if (otherAgent.isPlayer != 0 && otherAgent.localPlayer && (!this.gc.serverPlayer || this.myMelee.agent.isPlayer != 0) && this.gc.multiplayerMode)
					{
						otherAgent.objectMult.TakeItemFromPlayer(invItem, stealCount, this.myMelee.agent);
					}
					else if (otherAgent.isPlayer == 0)
					{
						invItem.ShowPickingUpText(this.myMelee.agent);
					}
					else
					{
						stolenCopy.ShowPickingUpText(this.myMelee.agent);
					}
				}
			}
			// NPC thieves run away after any glove hit, whether or not anything was taken.
			if (this.myMelee.agent.isPlayer == 0)
			{
				this.myMelee.agent.SetFleeDontMakeNoise();
			}
			// The super ability or AgentsDontSeePickpocket skips enforcer alerts and noise
			// entirely.
			if (this.myMelee.agent.oma.superSpecialAbility || this.myMelee.agent.statusEffects.hasTrait("AgentsDontSeePickpocket"))
			{
				return;
			}
			this.gc.EnforcerAlert(this.myMelee.agent, 0f, Vector2.zero, 0);
			// Noise is spawned only when HurtFriendCheck returns true.
			if (this.myMelee.agent.relationships.HurtFriendCheck(otherAgent, false))
			{
				this.gc.spawnerMain.SpawnNoise(this.myMelee.agent.tr.position, 0f, null, null, this.myMelee.agent);
				return;
			}
		}
		else if (meleeType == "StealingGloveClient")
		{
			this.gc.audioHandler.Play(this.myMelee.agent, "SelectItem");
			this.gc.playerControl.Vibrate(this.myMelee.agent.isPlayer, 0.15f, 0.2f);
			this.gc.playerControl.Vibrate(otherAgent.isPlayer, 0.15f, 0.2f);
			if (this.gc.percentChance(10))
			{
				this.myMelee.agent.SayDialogue("Yoink");
				return;
			}
		}
		else if (meleeType == "ChloroformHankieFail")
		{
			this.gc.tileInfo.DirtyWalls();
			if (otherAgent.pathing != 0)
			{
				otherAgent.finalDestPosition = this.myMelee.agent.tr.position;
				otherAgent.finalDestObject = this.myMelee.agent;
			}
			otherAgent.movement.RotateToPosition(this.myMelee.agent.curPosLateUpdate);
			otherAgent.relationships.SetRel(this.myMelee.agent, "Hateful");
			otherAgent.relationships.AddRelHate(this.myMelee.agent, 5);
			return;
		}
		else if (meleeType == "StealingGloveFail")
		{
			this.gc.tileInfo.DirtyWalls();
			if (otherAgent.pathing != 0)
			{
				otherAgent.finalDestPosition = this.myMelee.agent.tr.position;
				otherAgent.finalDestObject = this.myMelee.agent;
			}
			this.gc.spawnerMain.SpawnNoise(this.myMelee.agent.tr.position, 0.8f, null, null, this.myMelee.agent);
			otherAgent.movement.RotateToPosition(this.myMelee.agent.curPosLateUpdate);
			otherAgent.relationships.SetRel(this.myMelee.agent, "Hateful");
			otherAgent.relationships.AddRelHate(this.myMelee.agent, 5);
		}
	}

	/// <summary>
	/// Returns whether a contact was already recorded this swing. Weapon contacts are converted
	/// from their MeleeColliderBox to the owning hitbox GameObject, because the weapon branches of
	/// HitObject record that object. A weapon object without the component throws, and the error is
	/// ignored so the raw object is checked instead. The search is linear, and a null hitObject
	/// only matches a null entry.
	/// </summary>
	public bool ObjectListContains(GameObject hitObject)
	{
		bool result = false;
		try
		{
			if (hitObject.CompareTag("MeleeHitbox"))
			{
				hitObject = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.gameObject;
			}
		}
		catch
		{
		}
		for (int i = 0; i < this.objectList.Count; i++)
		{
			if (this.objectList[i] == hitObject)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Main per-contact handler. It first decides whether this peer resolves the contact or only
	/// shows a FakeHit, then applies damage, knockback, noise, networking and feedback by tag.
	/// Contacts are recorded in objectList as they are processed, and often in the opponent's list
	/// too, so each target is handled at most once per swing from either side. fromClient marks a
	/// replay of a client's hit on the server: it bypasses the duplicate and canDamage checks and
	/// skips knockback that the client already applied.
	/// </summary>
	public void HitObject(GameObject hitObject, bool fromClient)
	{
		if ((this.ObjectListContains(hitObject) || !this.myMelee.canDamage || !this.canHitMore) && !fromClient)
		{
			return;
		}
		// On a multiplayer server, contacts made by a remote player's swing are shown as fake
		// hits, since that player's client sends the real result. Weapons, bullets and unknown
		// tags still take the real path, as do self-hits and hits on the server's own player.
		if (this.gc.multiplayerMode && this.gc.serverPlayer && !this.myMelee.agent.localPlayer && this.myMelee.agent.isPlayer != 0 && !fromClient)
		{
			bool shouldFakeHit = true;
			if (hitObject.CompareTag("ObjectRealSprite"))
			{
				ObjectReal objectReal;
				if (hitObject.name.Contains("ExtraSprite"))
				{
					objectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
				}
				// Window handling in this path only sets justHitWindow: always when the window
				// would take at least 30 damage, and only for the first hit on a weaker window.
				if (objectReal.objectName == "Window")
				{
					if (((Window)objectReal).FindDamage(this.myMelee, false, true, fromClient) >= 30)
					{
						this.justHitWindow = true;
					}
					else
					{
						if (((Window)objectReal).hitWindowOnce)
						{
							return;
						}
						this.justHitWindow = true;
					}
				}
				if (!objectReal.objectSprite.meshRenderer.enabled || !objectReal.notRealObject || !objectReal.OnFloor || !objectReal.meleeCanPass || !objectReal.tempNoMeleeHits)
				{
					return;
				}
			}
			if (!hitObject.CompareTag("ObjectRealSprite") && !hitObject.CompareTag("AgentSprite") && !hitObject.CompareTag("ItemImage") && !hitObject.CompareTag("Wall"))
			{
				shouldFakeHit = false;
			}
			else if (hitObject.CompareTag("AgentSprite"))
			{
				Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
				if (agent == this.myMelee.agent)
				{
					shouldFakeHit = false;
				}
				if (agent.localPlayer && this.myMelee.agent.isPlayer > 0 && !this.myMelee.agent.localPlayer)
				{
					shouldFakeHit = false;
				}
			}
			if (shouldFakeHit)
			{
				this.FakeHit(hitObject);
				return;
			}
		}
		// Blocking traits can turn a weapon clash into a body hit. An attacker with
		// BlocksSometimesHit2 (60%) or BlocksSometimesHit (30%) redirects the contact to the
		// defender's agent hitbox. Otherwise a defender with those traits redirects it to the
		// attacker's own agent hitbox. The redirected object then goes through the tag branches
		// below.
		if (hitObject.CompareTag("MeleeHitbox"))
		{
			if (this.myMelee.agent.statusEffects.hasTrait("BlocksSometimesHit2"))
			{
				if (this.gc.percentChance(60))
				{
					hitObject = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent.agentHitboxScript.go;
				}
			}
			else if (this.myMelee.agent.statusEffects.hasTrait("BlocksSometimesHit"))
			{
				if (this.gc.percentChance(30))
				{
					hitObject = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent.agentHitboxScript.go;
				}
			}
			else
			{
				Agent blockingAgent = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent;
				if (blockingAgent.statusEffects.hasTrait("BlocksSometimesHit2"))
				{
					if (this.gc.percentChance(60))
					{
						hitObject = this.myMelee.agent.agentHitboxScript.go;
					}
				}
				else if (blockingAgent.statusEffects.hasTrait("BlocksSometimesHit") && this.gc.percentChance(30))
				{
					hitObject = this.myMelee.agent.agentHitboxScript.go;
				}
			}
		}
		if (hitObject.CompareTag("ObjectRealSprite"))
		{
			if (!this.myMelee.invItem.meleeNoHit)
			{
				ObjectReal hitObjectReal;
				if (hitObject.name.Contains("ExtraSprite"))
				{
					hitObjectReal = hitObject.transform.parent.transform.parent.GetComponent<ObjectReal>();
				}
				else
				{
					hitObjectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
				}
				// Every extra sprite of a multi-sprite object is recorded so touching a second
				// sprite in the same swing is not a second hit; single-sprite objects record just
				// the touched sprite.
				if (hitObjectReal.extraSprites.Count > 0)
				{
					for (int i = 0; i < hitObjectReal.extraSprites.Count; i++)
					{
						this.objectList.Add(hitObjectReal.extraSprites[i].gameObject);
					}
				}
				else
				{
					this.objectList.Add(hitObject);
				}
				// A client seeing an NPC or remote player's swing hit a solid standing object only
				// fakes it; that hit is resolved where the swing is owned.
				if (!this.gc.serverPlayer && !this.myMelee.agent.localPlayer && hitObjectReal.objectSprite.meshRenderer.enabled && !hitObjectReal.notRealObject && !hitObjectReal.OnFloor && !hitObjectReal.meleeCanPass && !hitObjectReal.tempNoMeleeHits)
				{
					this.FakeHit(hitObject);
					return;
				}
				if (this.HasLOSMelee(hitObjectReal))
				{
					if (hitObjectReal.objectMeshRenderer.enabled)
					{
						bool noNoise = false;
						if (this.myMelee.agent.statusEffects.hasTrait("HitObjectsNoNoise"))
						{
							noNoise = true;
						}
						if (hitObjectReal.objectName == "Window")
						{
							// Windows that take 30 or more damage set justHitWindow, which lets
							// the melee-passable check below still apply damage to them.
							if (hitObjectReal.FindDamage(this.myMelee, false, true, fromClient) >= 30)
							{
								this.justHitWindow = true;
							}
							if (noNoise)
							{
								Window window = hitObjectReal.GetComponent<Window>();
								window.StartCoroutine(window.TempNoNoise());
							}
						}
						if (!hitObjectReal.notRealObject && !hitObjectReal.OnFloor)
						{
							// Objects melee passes through are ignored unless a window was just
							// hit hard enough.
							if (hitObjectReal.meleeCanPass && !this.justHitWindow)
							{
								return;
							}
							if (!hitObjectReal.tempNoMeleeHits)
							{
								hitObjectReal.Damage(this.myMelee, fromClient);
								if (!hitObjectReal.noDamageNoise && !this.myMelee.successfullySleepKilled && !noNoise)
								{
									this.gc.spawnerMain.SpawnNoise(hitObjectReal.FindDamageNoisePos(hitObjectReal.tr.position), (float)hitObjectReal.noiseHitVol, null, null, this.myMelee.agent);
								}
								if (this.myMelee.agent != null && this.gc.serverPlayer)
								{
									this.gc.OwnCheck(this.myMelee.agent, hitObject, "Normal", 1);
								}
								// justHitWindow lasts for one damaging hit; it is cleared here.
								if (this.justHitWindow)
								{
									this.justHitWindow = false;
								}
								if (this.myMelee.hitParticlesTr != null && this.myMelee.meleeContainerTr != null)
								{
									this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.myMelee.hitParticlesTr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
								}
								// Bigger feedback when the object is being destroyed or was just
								// damaged, unless it opts out of destroy effects; ordinary hits
								// get a lighter shake. Both only for the local player.
								if (hitObjectReal.destroying || hitObjectReal.justDamaged)
								{
									if (this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer && !hitObjectReal.noDestroyEffects)
									{
										this.gc.ScreenShake(0.2f, 80f, this.myMelee.agent.tr.position, this.myMelee.agent);
										this.gc.FreezeFrames(1);
									}
								}
								else if (this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer)
								{
									this.gc.ScreenShake(0.1f, 80f, this.myMelee.agent.tr.position, this.myMelee.agent);
									this.gc.FreezeFrames(0);
								}
								this.gc.alienFX.HitObject(this.myMelee.agent);
								this.MeleeHitEffect(hitObject);
								// Vibration scales with damage. Example: damagedAmount 10 gives
								// 0.15 and about 0.126; 30 gives 0.35 and about 0.277, clamped to
								// 0.25 and 0.2.
								this.gc.playerControl.Vibrate(this.myMelee.agent.isPlayer, Mathf.Clamp((float)hitObjectReal.damagedAmount / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp((float)hitObjectReal.damagedAmount / 132f + 0.05f, 0f, 0.2f));
								// A client player reports the object hit to the server; the server
								// tells clients to show a fake hit.
								if (!this.gc.serverPlayer && this.myMelee.agent.isPlayer > 0)
								{
									this.myMelee.agent.objectMult.CallCmdMeleeHitObjectReal(hitObjectReal.objectNetID);
								}
								else if (this.gc.serverPlayer && this.gc.multiplayerMode)
								{
									this.myMelee.agent.objectMult.CallRpcMeleeHitObjectFake(hitObjectReal.objectNetID);
								}
							}
						}
					}
				}
			}
		}
		else if (hitObject.CompareTag("AgentSprite"))
		{
			this.objectList.Add(hitObject);
			Agent hitAgent = hitObject.GetComponent<ObjectSprite>().agent;
			// In multiplayer, only the peer that controls the victim applies the real hit; every
			// case below where the victim is remote to this peer shows a FakeHit instead.
			if (this.gc.multiplayerMode)
			{
				if (this.gc.serverPlayer && this.myMelee.agent.localPlayer && hitAgent.isPlayer > 0 && !hitAgent.localPlayer)
				{
					this.FakeHit(hitObject);
					return;
				}
				if (this.gc.serverPlayer && this.myMelee.agent.isPlayer == 0 && hitAgent.isPlayer > 0 && !hitAgent.localPlayer)
				{
					this.FakeHit(hitObject);
					return;
				}
				if (!this.gc.serverPlayer && this.myMelee.agent.isPlayer == 0 && !hitAgent.localPlayer)
				{
					this.FakeHit(hitObject);
					return;
				}
				if (!this.gc.serverPlayer && this.myMelee.agent.isPlayer > 0 && !this.myMelee.agent.localPlayer && !hitAgent.localPlayer)
				{
					this.FakeHit(hitObject);
					return;
				}
				if (!this.gc.serverPlayer && this.myMelee.agent.localPlayer && hitAgent.isPlayer > 0 && !hitAgent.localPlayer)
				{
					this.FakeHit(hitObject);
					return;
				}
				if (!this.gc.serverPlayer && this.myMelee.agent.isPlayer != 0 && !this.myMelee.agent.localPlayer && hitAgent.isPlayer != 0 && !hitAgent.localPlayer)
				{
					this.FakeHit(hitObject);
					return;
				}
			}
			// Ghosts, self-hits, cinematics and blocked lines of sight get no hit. After passing,
			// the victim's weapon hitbox is recorded so touching their weapon later in this swing
			// does not also count as a clash.
			if (this.myMelee.agent != hitAgent && !hitAgent.ghost && !this.gc.cinematic && this.HasLOSMelee(hitAgent))
			{
				this.objectList.Add(hitAgent.melee.meleeHitbox.gameObject);
				bool canHit = true;
				// Non-damaging tools only act on living victims.
				if (this.myMelee.invItem.meleeNoHit && !hitAgent.dead)
				{
					Relationship relationship = hitAgent.relationships.GetRelationship(this.myMelee.agent);
					// A tool use succeeds when the victim cannot see the attacker from behind, is
					// asleep, or is attacked by an NPC. It also succeeds when the attacker is
					// invisible, or uses the glove with the super ability. Any success sets
					// canHitMore false, so the tool affects just one agent per swing.
					if (!hitAgent.movement.HasLOSObjectBehind(this.myMelee.agent) || hitAgent.sleeping || this.myMelee.agent.isPlayer == 0 || this.myMelee.agent.invisible || (this.myMelee.invItem.invItemName == "StealingGlove" && this.myMelee.agent.oma.superSpecialAbility))
					{
						this.canHitMore = false;
						if (this.myMelee.invItem.invItemName == "ChloroformHankie")
						{
							if (!fromClient)
							{
								this.HitAftermath(hitObject, fromClient, hitAgent, this.myMelee.invItem.invItemName);
							}
						}
						else if (this.myMelee.invItem.invItemName == "StealingGlove")
						{
							if (this.myMelee.agent.oma.superSpecialAbility)
							{
								this.HitAftermath(hitObject, fromClient, hitAgent, this.myMelee.invItem.invItemName);
							}
							else if (this.myMelee.agent.movement.HasLOSObject(hitAgent, "360", false, true))
							{
								hitAgent.agentHelperTr.localPosition = new Vector3(-0.64f, 0f, 0f);
								if (!this.gc.tileInfo.IsOverlapping(hitAgent.agentHelperTr.position, "Wall") || hitAgent.sleeping)
								{
									if (!fromClient)
									{
										this.HitAftermath(hitObject, fromClient, hitAgent, this.myMelee.invItem.invItemName);
									}
								}
							}
						}
					}
					else
					{
						// A seen glove attempt on a victim that is not aligned or submissive
						// triggers the theft failure.
						if (this.myMelee.invItem.invItemName == "StealingGlove" && relationship.relType != "Aligned" && relationship.relType != "Submissive" && this.myMelee.agent.movement.HasLOSObject(hitAgent, "360", false, true) && !fromClient)
						{
							this.HitAftermath(hitObject, fromClient, hitAgent, "StealingGloveFail");
						}
						if (this.gc.serverPlayer)
						{
							this.gc.spawnerMain.SpawnNoise(this.myMelee.agent.tr.position, 0f, null, null, this.myMelee.agent);
						}
					}
					// For the hankie and handcuffs, this check runs after either outcome above: a
					// victim that is not aligned or submissive gets the ChloroformHankieFail
					// reaction.
					if (this.myMelee.invItem.invItemName == "ChloroformHankie" || this.myMelee.invItem.invItemName == "Handcuffs")
					{
						if (relationship.relType != "Aligned" && relationship.relType != "Submissive" && !fromClient)
						{
							this.HitAftermath(hitObject, fromClient, hitAgent, "ChloroformHankieFail");
						}
					}
				}
				if (this.myMelee.invItem.meleeNoHit)
				{
					canHit = false;
				}
				else
				{
					// canHit stays false for every non-damaging tool, so none of the damage code
					// below runs for them.
					canHit = this.myMelee.agent.DontHitAlignedCheck(hitAgent);
				}
				if (canHit)
				{
					// The attacker's hitbox and sprite go into the victim's list, so a
					// counter-swing in the same window cannot hit back through those objects.
					hitAgent.melee.meleeHitbox.objectList.Add(base.gameObject);
					hitAgent.melee.meleeHitbox.objectList.Add(this.myMelee.agent.sprTr.gameObject);
					if (this.myMelee.agent.zombified && hitAgent.isPlayer == 0)
					{
						hitAgent.zombieWhenDead = true;
					}
					// FleshFeast traits heal the local player 6 or 3 on hitting a living, mortal,
					// human NPC.
					if (hitAgent.isPlayer == 0 && this.myMelee.agent.isPlayer != 0 && !hitAgent.dead && hitAgent.agentName != "Zombie" && !hitAgent.inhuman && this.myMelee.agent.localPlayer && !hitAgent.statusEffects.hasStatusEffect("Invincible"))
					{
						if (this.myMelee.agent.statusEffects.hasTrait("FleshFeast2"))
						{
							this.myMelee.agent.statusEffects.ChangeHealth(6f);
						}
						else if (this.myMelee.agent.statusEffects.hasTrait("FleshFeast"))
						{
							this.myMelee.agent.statusEffects.ChangeHealth(3f);
						}
					}
					// A client skips Damage for a victim whose health is already zero or below but
					// is not yet flagged dead, leaving the death to the owning peer.
					if (this.gc.serverPlayer || !(hitAgent.health <= 0f) || hitAgent.dead)
					{
						hitAgent.Damage(this.myMelee, fromClient);
					}
					this.myMelee.agent.relationships.FollowerAlert(hitAgent);
					if (hitAgent.statusEffects.hasTrait("AttacksDamageAttacker2") && !this.myMelee.agent.ghost)
					{
						// Reflect chance starts at 20 and DetermineLuck adjusts it; the level 2
						// trait deals 10 damage to the attacker, level 1 deals 5.
						int reflectChance = hitAgent.DetermineLuck(20, "AttacksDamageAttacker", true);
						if (this.gc.percentChance(reflectChance))
						{
							this.myMelee.agent.statusEffects.ChangeHealth(-10f);
						}
					}
					else if (hitAgent.statusEffects.hasTrait("AttacksDamageAttacker") && !this.myMelee.agent.ghost)
					{
						int reflectChance = hitAgent.DetermineLuck(20, "AttacksDamageAttacker", true);
						if (this.gc.percentChance(reflectChance))
						{
							this.myMelee.agent.statusEffects.ChangeHealth(-5f);
						}
					}
					// Kill slow motion only happens in single-player with the setting on, at 25%;
					// the LowHealth challenge halves it again to 12.5%.
					if (hitAgent.justDied && this.myMelee.agent.isPlayer > 0 && !this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode && this.gc.sessionDataBig.slowMotionCinematic && this.gc.percentChance(25))
					{
						if (this.gc.challenges.Contains("LowHealth"))
						{
							if (this.gc.percentChance(50))
							{
								this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.1f, 0.13f));
							}
						}
						else
						{
							this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.1f, 0.13f));
						}
					}
					// Knockback force: none for sleep kills, backstabs or vanished victims; 20 per
					// damage point for living or just-killed victims; a flat 80 for already-dead
					// bodies. Example: damagedAmount 7 gives 140, and CauseBiggerKnockback doubles
					// it to 280.
					float knockbackForce;
					if (this.myMelee.successfullySleepKilled || this.myMelee.successfullyBackstabbed)
					{
						knockbackForce = 0f;
					}
					else if ((!hitAgent.dead || hitAgent.justDied) && !hitAgent.disappeared)
					{
						knockbackForce = (float)(hitAgent.damagedAmount * 20);
					}
					else if (!hitAgent.disappeared)
					{
						knockbackForce = 80f;
					}
					else
					{
						knockbackForce = 0f;
					}
					if (this.myMelee.agent.statusEffects.hasTrait("CauseBiggerKnockback"))
					{
						knockbackForce *= 2f;
					}
					Vector3 hitAgentPosition = hitAgent.tr.position;
					if (!hitAgent.disappeared && !fromClient)
					{
						hitAgent.movement.KnockBackBullet(this.myMelee.meleeContainerTr.gameObject, knockbackForce, true, this.myMelee.agent);
					}
					// A client's local player tells the server where the victim should be pushed.
					// The helper transform is aligned with the swing container and moved 10 units
					// along its local y to get a target point. It is then put back to its previous
					// local rotation and zero position so later users see it unchanged.
					if (!this.gc.serverPlayer && this.myMelee.agent.localPlayer)
					{
						this.myMelee.agent.objectMultPlayfield.TempDisableNetworkTransform(hitAgent);
						Quaternion localRotation = this.myMelee.meleeHelperTr.localRotation;
						this.myMelee.meleeHelperTr.rotation = this.myMelee.meleeContainerTr.rotation;
						this.myMelee.meleeHelperTr.position = this.myMelee.meleeContainerTr.position;
						this.myMelee.meleeHelperTr.localPosition = new Vector3(this.myMelee.meleeHelperTr.localPosition.x, this.myMelee.meleeHelperTr.localPosition.y + 10f, this.myMelee.meleeHelperTr.localPosition.z);
						Vector3 knockToPosition = this.myMelee.meleeHelperTr.position;
						this.myMelee.meleeHelperTr.localPosition = Vector3.zero;
						this.myMelee.meleeHelperTr.localRotation = localRotation;
						if (!this.myMelee.agent.testingNewClientLerps)
						{
							this.myMelee.agent.objectMult.CallCmdMeleeHitAgent(hitAgent.objectNetID, knockToPosition, (int)knockbackForce, hitAgentPosition);
						}
					}
					else if (this.gc.multiplayerMode && this.gc.serverPlayer)
					{
						this.myMelee.agent.objectMult.CallRpcMeleeHitObjectFake(hitAgent.objectNetID);
					}
					if ((this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer) || (hitAgent.isPlayer > 0 && hitAgent.localPlayer))
					{
						if (hitAgent.justDied)
						{
							// Shake strength is 15 per damage point, clamped to 0 to 500, or 160
							// to 500 on a kill. Example: damagedAmount 8 gives 120, or 160 if the
							// victim just died.
							this.gc.ScreenShake(0.25f, Mathf.Clamp(15 * hitAgent.damagedAmount, 160, 500), Vector2.zero, this.myMelee.agent);
						}
						else
						{
							this.gc.ScreenShake(0.2f, Mathf.Clamp(15 * hitAgent.damagedAmount, 0, 500), Vector2.zero, this.myMelee.agent);
						}
					}
					this.gc.alienFX.PlayerHitEnemy(this.myMelee.agent);
					// Both just-hit cooldowns restart from their start values on every landed hit.
					this.myMelee.agent.combat.meleeJustHitCooldown = this.myMelee.agent.combat.meleeJustHitTimeStart;
					this.myMelee.agent.combat.meleeJustHitCloseCooldown = this.myMelee.agent.combat.meleeJustHitCloseTimeStart;
					// Backstabs make a quieter 0.7 noise, sleep kills make none, and other hits
					// make a full noise; only the server spawns noise.
					if (this.gc.serverPlayer)
					{
						if (this.myMelee.successfullyBackstabbed)
						{
							this.gc.spawnerMain.SpawnNoise(this.tr.position, 0.7f, null, null, this.myMelee.agent);
						}
						else if (!this.myMelee.successfullySleepKilled)
						{
							this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.myMelee.agent);
						}
					}
					this.MeleeHitEffect(hitObject);
					this.gc.playerControl.Vibrate(this.myMelee.agent.isPlayer, Mathf.Clamp((float)hitAgent.damagedAmount / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp((float)hitAgent.damagedAmount / 132f + 0.05f, 0f, 0.2f));
					if (this.gc.levelType == "Tutorial")
					{
						this.gc.tutorial.MeleeTarget(hitAgent);
					}
				}
			}
		}
		else if (hitObject.CompareTag("ItemImage"))
		{
			this.objectList.Add(hitObject);
			Item item = hitObject.transform.parent.GetComponent<Item>();
			// Items are only truly hit by the server or by a local player's swing; other peers
			// fake it.
			if (!this.gc.serverPlayer && !this.myMelee.agent.localPlayer)
			{
				this.FakeHit(hitObject);
				return;
			}
			// Items that were just spilled, items held by an object, tool swings and blocked line
			// of sight are ignored.
			if (!item.justSpilled && !this.myMelee.invItem.meleeNoHit && item.itemObject == null && this.HasLOSMelee(item))
			{
				Vector3 itemPosition = item.tr.position;
				if (!fromClient)
				{
					// The fixed knockback of 250 is applied only where the hit originates; a
					// replay from a client skips it because the client already moved the item.
					item.movement.KnockBackBullet(this.myMelee.meleeContainerTr.gameObject, 250f, true, this.myMelee.agent);
				}
				item.Damage(this.myMelee, fromClient);
				if (item.invItem.reactOnTouch)
				{
					item.TouchMe(this.myMelee.agent);
				}
				// The attacker becomes the item's thrower, so damage caused by the flying item is
				// attributed to them.
				item.thrower = this.myMelee.agent;
				if (item.go.activeSelf)
				{
					item.StartCoroutine(item.HitCauserCoroutine(this.myMelee.agent));
				}
				if (this.gc.serverPlayer && !this.myMelee.successfullySleepKilled && !this.myMelee.agent.statusEffects.hasTrait("HitObjectsNoNoise"))
				{
					this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.myMelee.agent);
				}
				if (item.startingOwner != 0 && this.gc.serverPlayer)
				{
					this.gc.OwnCheck(this.myMelee.agent, hitObject.transform.parent.gameObject, "Normal", 1);
				}
				// The flying item ignores the attacker's body and item colliders so it does not
				// bounce straight back into them.
				Physics2D.IgnoreCollision(item.myCollider2D, this.myMelee.agent.myCollider2D, true);
				Physics2D.IgnoreCollision(item.myCollider2D, this.myMelee.agent.agentItemCollider, true);
				this.MeleeHitEffect(hitObject);
				this.gc.playerControl.Vibrate(this.myMelee.agent.isPlayer, Mathf.Clamp((float)this.myMelee.invItem.meleeDamage / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp((float)this.myMelee.invItem.meleeDamage / 132f + 0.05f, 0f, 0.2f));
				// A client's local player sends the same helper-derived push point as for agents,
				// with the fixed force 250, and stops here.
				if (!this.gc.serverPlayer && this.myMelee.agent.localPlayer)
				{
					this.myMelee.agent.objectMultPlayfield.TempDisableNetworkTransform(item);
					Quaternion helperRotation = this.myMelee.meleeHelperTr.localRotation;
					this.myMelee.meleeHelperTr.rotation = this.myMelee.meleeContainerTr.rotation;
					this.myMelee.meleeHelperTr.position = this.myMelee.meleeContainerTr.position;
					this.myMelee.meleeHelperTr.localPosition = new Vector3(this.myMelee.meleeHelperTr.localPosition.x, this.myMelee.meleeHelperTr.localPosition.y + 10f, this.myMelee.meleeHelperTr.localPosition.z);
					Vector3 knockToPosition = this.myMelee.meleeHelperTr.position;
					this.myMelee.meleeHelperTr.localPosition = Vector3.zero;
					this.myMelee.meleeHelperTr.localRotation = helperRotation;
					this.myMelee.agent.objectMult.CallCmdMeleeHitItem(item.objectNetID, knockToPosition, 250, itemPosition);
					return;
				}
			}
		}
		else if (hitObject.CompareTag("MeleeHitbox"))
		{
			// The other hitbox is recorded so this clash is handled once per swing.
			Melee otherMelee = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee;
			this.objectList.Add(otherMelee.meleeHitbox.gameObject);
			// The glove and hankie never clash with other weapons, on either side.
			if (this.myMelee.invItem.invItemName == "StealingGlove" || this.myMelee.invItem.invItemName == "ChloroformHankie")
			{
				return;
			}
			if (otherMelee.invItem.invItemName == "StealingGlove" || otherMelee.invItem.invItemName == "ChloroformHankie")
			{
				return;
			}
			Agent otherAgent = hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee.agent;
			// The clash is left to the peer that controls the player involved; these cases return
			// where the other player or this swing is remote.
			if (this.gc.serverPlayer && this.myMelee.agent.isPlayer == 0 && otherAgent.isPlayer > 0 && !otherAgent.localPlayer)
			{
				return;
			}
			if (!this.gc.serverPlayer && this.myMelee.agent.isPlayer == 0 && !otherAgent.localPlayer)
			{
				return;
			}
			if (!this.gc.serverPlayer && this.myMelee.agent.isPlayer > 0 && !this.myMelee.agent.localPlayer && !otherAgent.localPlayer)
			{
				return;
			}
			if (!this.myMelee.agent.DontHitAlignedCheck(otherAgent))
			{
				return;
			}
			if (this.myMelee.agent != otherAgent)
			{
				// No clash when either agent's sprite x scale is exactly 3 or at most 0.34.
				if (this.myMelee.agent.agentSpriteTransform.localScale.x != 3f)
				{
					if (otherAgent.agentSpriteTransform.localScale.x != 3f)
					{
						if (this.myMelee.agent.agentSpriteTransform.localScale.x > 0.34f)
						{
							if (otherAgent.agentSpriteTransform.localScale.x > 0.34f && !this.myMelee.invItem.meleeNoHit && this.HasLOSMelee(otherMelee.agent))
							{
								// Both sides record each other's hitbox and sprite so neither
								// registers this clash, or a follow-on body hit, again this swing.
								otherMelee.meleeHitbox.objectList.Add(base.gameObject);
								this.objectList.Add(otherAgent.sprTr.gameObject);
								otherMelee.meleeHitbox.objectList.Add(this.myMelee.agent.sprTr.gameObject);
								int incomingDamage = this.myMelee.agent.FindDamageTestOnly(hitObject.GetComponent<MeleeColliderBox>().meleeHitbox.myMelee);
								int outgoingDamage = otherAgent.FindDamageTestOnly(this.myMelee);
								int myKnockback = 0;
								int otherKnockback = 0;
								// Each side is pushed by ten times the damage the other's weapon
								// would deal, clamped to 100 to 200; a special lunge uses 300,
								// which the clamp makes 200. Example: 5 damage gives 100, 15 gives
								// 150, 25 gives 200.
								if (otherMelee.specialLunge)
								{
									myKnockback = Mathf.Clamp(300, 100, 200);
								}
								else
								{
									myKnockback = Mathf.Clamp(incomingDamage * 10, 100, 200);
								}
								if (this.myMelee.specialLunge && !fromClient)
								{
									otherKnockback = Mathf.Clamp(300, 100, 200);
								}
								else if (!fromClient)
								{
									otherKnockback = Mathf.Clamp(outgoingDamage * 10, 100, 200);
								}
								Vector3 otherAgentPosition = otherAgent.tr.position;
								bool doKnockback = true;
								// On the server, the push is skipped when an NPC clashes with a
								// remote player, because that player's client reports its own
								// clash.
								if (this.gc.multiplayerMode && this.gc.serverPlayer)
								{
									if (otherAgent.isPlayer != 0 && !otherAgent.localPlayer && this.myMelee.agent.isPlayer == 0)
									{
										doKnockback = false;
									}
									if (this.myMelee.agent.isPlayer != 0 && !this.myMelee.agent.localPlayer && otherAgent.isPlayer == 0)
									{
										doKnockback = false;
									}
								}
								if (doKnockback)
								{
									this.myMelee.agent.movement.KnockBackBullet(otherMelee.meleeContainerTr.gameObject, (float)myKnockback, true, otherMelee.agent);
									if (!fromClient)
									{
										otherAgent.movement.KnockBackBullet(this.myMelee.meleeContainerTr.gameObject, (float)otherKnockback, true, this.myMelee.agent);
									}
								}
								// On a client, whichever side is the local player sends the clash
								// to the server, with the push point built from its own helper
								// transform as in the agent hit above.
								if (!this.gc.serverPlayer)
								{
									Agent localAgent = null;
									Agent remoteAgent = null;
									if (this.myMelee.agent.localPlayer)
									{
										localAgent = this.myMelee.agent;
										remoteAgent = otherAgent;
									}
									else if (otherAgent.localPlayer)
									{
										localAgent = otherAgent;
										remoteAgent = this.myMelee.agent;
									}
									if (localAgent != null)
									{
										localAgent.objectMultPlayfield.TempDisableNetworkTransform(remoteAgent);
										Quaternion helperRotation = localAgent.melee.meleeHelperTr.localRotation;
										localAgent.melee.meleeHelperTr.rotation = localAgent.melee.meleeContainerTr.rotation;
										localAgent.melee.meleeHelperTr.position = localAgent.melee.meleeContainerTr.position;
										localAgent.melee.meleeHelperTr.localPosition = new Vector3(localAgent.melee.meleeHelperTr.localPosition.x, localAgent.melee.meleeHelperTr.localPosition.y + 10f, localAgent.melee.meleeHelperTr.localPosition.z);
										Vector3 knockToPosition = localAgent.melee.meleeHelperTr.position;
										Debug.Log("MeleeHitMelee KnockToPosition: " + knockToPosition + " - " + otherAgentPosition);
										localAgent.melee.meleeHelperTr.localPosition = Vector3.zero;
										localAgent.melee.meleeHelperTr.localRotation = helperRotation;
										localAgent.objectMult.CallCmdMeleeHitMelee(remoteAgent.objectNetID, knockToPosition, myKnockback, otherAgentPosition);
									}
								}
								else if (this.gc.multiplayerMode && this.gc.serverPlayer)
								{
									this.myMelee.agent.objectMult.CallRpcMeleeHitObjectFake(otherAgent.objectNetID);
								}
								if (!this.myMelee.agent.ghost && !otherAgent.ghost)
								{
									// An armed weapon beating a bare fist costs the fist holder 1
									// health and credits the armed agent with any resulting death;
									// equal weapon types trade no damage.
									if (this.myMelee.agent.inventory.equippedWeapon.invItemName != "Fist" && otherAgent.inventory.equippedWeapon.invItemName == "Fist")
									{
										otherAgent.lastHitByAgent = this.myMelee.agent;
										otherAgent.justHitByAgent2 = this.myMelee.agent;
										otherAgent.lastHitByAgent = this.myMelee.agent;
										otherAgent.deathMethodItem = this.myMelee.agent.inventory.equippedWeapon.invItemName;
										otherAgent.deathMethodObject = this.myMelee.agent.inventory.equippedWeapon.invItemName;
										otherAgent.deathMethod = this.myMelee.agent.inventory.equippedWeapon.invItemName;
										otherAgent.deathKiller = this.myMelee.agent.agentName;
										if (!this.gc.serverPlayer || this.myMelee.agent.localPlayer || this.myMelee.agent.isPlayer == 0)
										{
											if (this.myMelee.agent.zombified && otherAgent.isPlayer == 0)
											{
												otherAgent.zombieWhenDead = true;
											}
											otherAgent.statusEffects.ChangeHealth(-1f);
										}
									}
									else if (this.myMelee.agent.inventory.equippedWeapon.invItemName == "Fist" && otherAgent.inventory.equippedWeapon.invItemName != "Fist")
									{
										this.myMelee.agent.lastHitByAgent = otherAgent;
										this.myMelee.agent.justHitByAgent2 = otherAgent;
										this.myMelee.agent.lastHitByAgent = otherAgent;
										this.myMelee.agent.deathMethodItem = otherAgent.inventory.equippedWeapon.invItemName;
										this.myMelee.agent.deathMethodObject = otherAgent.inventory.equippedWeapon.invItemName;
										this.myMelee.agent.deathMethod = otherAgent.inventory.equippedWeapon.invItemName;
										this.myMelee.agent.deathKiller = otherAgent.agentName;
										if (!this.gc.serverPlayer || this.myMelee.agent.localPlayer || this.myMelee.agent.isPlayer == 0)
										{
											if (otherAgent.zombified && this.myMelee.agent.isPlayer == 0)
											{
												this.myMelee.agent.zombieWhenDead = true;
											}
											this.myMelee.agent.statusEffects.ChangeHealth(-1f);
										}
									}
								}
								// Every clash costs both weapons 5 durability.
								this.myMelee.agent.inventory.DepleteMelee(5);
								otherAgent.inventory.DepleteMelee(5);
								this.MeleeHitEffect(hitObject);
								if ((this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer) || (otherMelee.agent.isPlayer > 0 && otherMelee.agent.localPlayer))
								{
									this.gc.ScreenShake(0.2f, 80f, this.myMelee.agent.tr.position, this.myMelee.agent);
									this.gc.FreezeFrames(1);
								}
								this.gc.alienFX.BlockAttack(this.myMelee.agent);
								this.gc.alienFX.BlockAttack(otherMelee.agent);
								if (!this.myMelee.agent.inhuman && !otherMelee.agent.inhuman)
								{
									this.gc.EnforcerAlertAttack(this.myMelee.agent, otherMelee.agent, 7.4f);
									this.gc.EnforcerAlertAttack(otherMelee.agent, this.myMelee.agent, 7.4f);
								}
								this.gc.playerControl.Vibrate(this.myMelee.agent.isPlayer, Mathf.Clamp((float)this.myMelee.invItem.meleeDamage / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp((float)this.myMelee.invItem.meleeDamage / 132f + 0.05f, 0f, 0.2f));
								this.myMelee.agent.combat.meleeJustBlockedCooldown = this.myMelee.agent.combat.meleeJustBlockedTimeStart;
								otherAgent.combat.meleeJustBlockedCooldown = otherAgent.combat.meleeJustBlockedTimeStart;
								if (this.gc.serverPlayer)
								{
									this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.myMelee.agent);
								}
								if (this.myMelee.hitParticlesTr != null && this.myMelee.meleeContainerTr != null)
								{
									this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.myMelee.hitParticlesTr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
								}
								// Weapon knocking is decided on the server and only disarms armed
								// NPCs outside war zones. KnockWeapons always disarms;
								// ChanceToKnockWeapons starts at 15% before DetermineLuck adjusts
								// it. The disarmed weapon is removed, spilled at the hitbox and
								// its owner stops picking up weapons.
								if (this.myMelee.agent.statusEffects.hasTrait("ChanceToKnockWeapons") || this.myMelee.agent.statusEffects.hasTrait("KnockWeapons"))
								{
									if (this.gc.serverPlayer && otherAgent.isPlayer == 0 && otherAgent.inventory.equippedWeapon.invItemName != "Fist" && !otherAgent.warZoneAgent)
									{
										int knockChance = 15;
										bool alwaysKnock = this.myMelee.agent.statusEffects.hasTrait("KnockWeapons");
										if (!alwaysKnock)
										{
											knockChance = this.myMelee.agent.DetermineLuck(15, "ChanceToKnockWeapons", true);
										}
										if (this.gc.percentChance(knockChance) || alwaysKnock)
										{
											InvItem droppedWeapon = otherAgent.inventory.FindItem(otherAgent.inventory.equippedWeapon.invItemName);
											otherAgent.inventory.DestroyItem(droppedWeapon);
											this.gc.spawnerMain.SpillItem(this.tr.position, droppedWeapon);
											this.gc.spawnerMain.SpawnStatusText(otherAgent, "OutOfAmmo", droppedWeapon.invItemName, "Item");
											otherAgent.statusEffects.CreateBuffText("DroppedWeapon");
											otherAgent.dontPickUpWeapons = true;
										}
									}
								}
								// Mirror of the block above with roles swapped, so an NPC attacker
								// can be disarmed by a defender with the trait.
								if (otherAgent.statusEffects.hasTrait("ChanceToKnockWeapons") || otherAgent.statusEffects.hasTrait("KnockWeapons"))
								{
									if (this.gc.serverPlayer && this.myMelee.agent.isPlayer == 0 && this.myMelee.agent.inventory.equippedWeapon.invItemName != "Fist" && !otherAgent.warZoneAgent)
									{
										int knockChance = 15;
										bool alwaysKnock = otherAgent.statusEffects.hasTrait("KnockWeapons");
										if (!alwaysKnock)
										{
											knockChance = otherAgent.DetermineLuck(15, "ChanceToKnockWeapons", true);
										}
										if (this.gc.percentChance(knockChance) || otherAgent.statusEffects.hasTrait("KnockWeapons"))
										{
											InvItem droppedWeapon = this.myMelee.agent.inventory.FindItem(this.myMelee.agent.inventory.equippedWeapon.invItemName);
											this.myMelee.agent.inventory.DestroyItem(droppedWeapon);
											this.gc.spawnerMain.SpillItem(this.tr.position, droppedWeapon);
											this.gc.spawnerMain.SpawnStatusText(this.myMelee.agent, "OutOfAmmo", droppedWeapon.invItemName, "Item");
											this.myMelee.agent.statusEffects.CreateBuffText("DroppedWeapon", this.myMelee.agent.objectNetID);
											this.myMelee.agent.dontPickUpWeapons = true;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		else if (hitObject.CompareTag("BulletHitbox"))
		{
			// Bullet hitboxes are only recorded, which stops later contacts with them this swing.
			this.objectList.Add(hitObject);
		}
		else if (hitObject.CompareTag("Wall"))
		{
			this.objectList.Add(hitObject);
			// Only the first wall contact of a swing does anything beyond being recorded.
			if (this.hitWall)
			{
				return;
			}
			if (this.myMelee.invItem.meleeNoHit)
			{
				return;
			}
			this.hitWall = true;
			bool destroyedWall = false;
			int wallDamage = this.myMelee.agent.FindDamage(this.myMelee, true, fromClient);
			// An agent scaled larger than 1 deals a flat 200 to walls. It can keep smashing
			// non-steel, non-glass walls in the same swing because hitWall is reset for them.
			// hitWall2 moves from 0 to 1 so that the first wall it destroys triggers a freeze.
			if (this.myMelee.agent.agentSpriteTransform.localScale.x > 1f)
			{
				wallDamage = 200;
				TileData tileData = this.gc.tileInfo.GetTileData(hitObject.transform.position);
				if (tileData.wallMaterial != wallMaterialType.Steel && tileData.wallMaterial != wallMaterialType.Glass)
				{
					this.hitWall = false;
				}
				if (this.hitWall2 == 0)
				{
					this.hitWall2 = 1;
				}
			}
			// Damage needed per wall material. The WallsEasilySmashed challenge lowers wood to 5
			// and normal to 10. MeleeDestroysWalls sets wood, normal and glass to 0 for non-fist
			// weapons; MeleeDestroysWalls2 sets all five to 0.
			int woodThreshold = 30;
			int normalThreshold = 50;
			int glassThreshold = 50;
			int borderThreshold = 50;
			int steelThreshold = 200;
			if (this.gc.challenges.Contains("WallsEasilySmashed"))
			{
				woodThreshold = 5;
				normalThreshold = 10;
				glassThreshold = 50;
				borderThreshold = 50;
				steelThreshold = 200;
			}
			if (this.myMelee.agent.statusEffects.hasTrait("MeleeDestroysWalls2") && this.myMelee.agent.inventory.equippedWeapon.invItemName != "Fist")
			{
				woodThreshold = 0;
				normalThreshold = 0;
				glassThreshold = 0;
				borderThreshold = 0;
				steelThreshold = 0;
			}
			else if (this.myMelee.agent.statusEffects.hasTrait("MeleeDestroysWalls") && this.myMelee.agent.inventory.equippedWeapon.invItemName != "Fist")
			{
				woodThreshold = 0;
				normalThreshold = 0;
				glassThreshold = 0;
				borderThreshold = 50;
				steelThreshold = 200;
			}
			// Damage below the wood threshold never breaks anything. Above it, each material needs
			// its own threshold. Damage exactly equal to the steel threshold breaks any non-steel
			// wall. Damage exactly equal to the border threshold breaks walls other than border,
			// steel and lockdown. Example with defaults: 40 breaks wood but not normal; 200 breaks
			// every material.
			if (wallDamage >= woodThreshold)
			{
				TileData hitTileData = this.gc.tileInfo.GetTileData(hitObject.transform.position);
				if ((hitTileData.wallMaterial == wallMaterialType.Wood && wallDamage >= woodThreshold) || (hitTileData.wallMaterial == wallMaterialType.Normal && wallDamage >= normalThreshold) || (hitTileData.wallMaterial == wallMaterialType.Steel && wallDamage >= steelThreshold) || (hitTileData.wallMaterial == wallMaterialType.Border && wallDamage >= borderThreshold) || (hitTileData.wallMaterial == wallMaterialType.Glass && wallDamage >= glassThreshold) || (wallDamage == steelThreshold && hitTileData.wallMaterial != wallMaterialType.Steel) || (wallDamage == borderThreshold && hitTileData.wallMaterial != wallMaterialType.Border && hitTileData.wallMaterial != wallMaterialType.Steel && hitTileData.wallMaterial != wallMaterialType.LockdownWall))
				{
					// The attacker is stored on Door.freerAgent before the tile is destroyed.
					Door.freerAgent = this.myMelee.agent;
					this.gc.tileInfo.DestroyWallTileAtPosition(hitObject.transform.position.x, hitObject.transform.position.y, Vector3.zero, true, this.myMelee.agent, false, true, false, this.myMelee.agent);
					this.gc.audioHandler.Play(this.myMelee.agent, "WallDestroy");
					if (hitObject.name.Contains("Glass"))
					{
						this.gc.audioHandler.Play(this.myMelee.agent, "WallDestroyGlass");
					}
					// The destroyed wall's GameObject is moved to layer 1.
					hitObject.layer = 1;
					if (this.myMelee.agent.isPlayer > 0 && this.myMelee.agent.localPlayer)
					{
						this.gc.stats.AddToStat(this.myMelee.agent, "Destruction", 1);
					}
					this.gc.ScreenShake(0.25f, 160f, this.myMelee.agent.tr.position, this.myMelee.agent);
					// A scaled agent freezes 3 frames only on its first wall break (hitWall2 then
					// becomes 2); other breaks freeze unless the damage was exactly 200.
					if (this.hitWall2 == 1)
					{
						this.gc.FreezeFrames(3);
						this.hitWall2 = 2;
					}
					else if (wallDamage != 200)
					{
						this.gc.FreezeFrames(3);
					}
					destroyedWall = true;
					if (this.myMelee.agent.inventory.equippedWeapon.invItemName != "Fist")
					{
						// For weapons, durability taken earlier in this attack is refunded before
						// the wall cost of 20, or 10 with MeleeDestroysWalls2, is charged.
						if (this.myMelee.depletedDuringThisAttack && this.myMelee.agent.inventory.equippedWeapon.invItemCount > 0)
						{
							this.myMelee.depletedDuringThisAttack = false;
							this.myMelee.agent.inventory.equippedWeapon.invItemCount += this.myMelee.depletedDuringThisAttackAmount;
						}
						if (this.myMelee.agent.statusEffects.hasTrait("MeleeDestroysWalls2"))
						{
							this.myMelee.agent.inventory.DepleteMelee(10);
						}
						else
						{
							this.myMelee.agent.inventory.DepleteMelee(20);
						}
					}
				}
			}
			if (this.myMelee.hitParticlesTr != null && this.myMelee.meleeContainerTr != null)
			{
				this.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", this.myMelee.hitParticlesTr.position, this.myMelee.meleeContainerTr.eulerAngles.z - 90f);
			}
			// Noise at the attacker, plus at the wall if it broke, is made on the server or by the
			// local player's own swing, and never for sleep kills or HitObjectsNoNoise.
			if (!this.myMelee.successfullySleepKilled && !this.myMelee.agent.statusEffects.hasTrait("HitObjectsNoNoise") && (this.gc.serverPlayer || (!this.gc.serverPlayer && this.myMelee.agent.localPlayer)))
			{
				this.gc.spawnerMain.SpawnNoise(this.myMelee.agent.tr.position, 1f, null, null, this.myMelee.agent);
				if (destroyedWall)
				{
					this.gc.spawnerMain.SpawnNoise(hitObject.transform.position, 1f, null, null, this.myMelee.agent);
				}
			}
			if (destroyedWall && this.myMelee.agent != null)
			{
				this.gc.OwnCheck(this.myMelee.agent, hitObject, "Normal", 0);
			}
			this.gc.audioHandler.Play(this.myMelee.agent, "BulletHitWall");
			this.gc.playerControl.Vibrate(this.myMelee.agent.isPlayer, Mathf.Clamp((float)this.myMelee.invItem.meleeDamage / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp((float)this.myMelee.invItem.meleeDamage / 132f + 0.05f, 0f, 0.2f));
			// A client's local player reports the wall hit position to the server.
			if (!this.gc.serverPlayer && this.myMelee.agent.localPlayer)
			{
				this.myMelee.agent.objectMult.CallCmdMeleeHitWall(hitObject.transform.position);
			}
		}
	}

	/// <summary>
	/// Counts down the Melee's recent fake-hit timers in multiplayer and removes expired entries.
	/// Those entries come from FakeHit with 0.15 seconds each. The object and timer lists are
	/// parallel and must stay the same length and index-aligned. Each expired entry removes the
	/// first matching object with its timer, so duplicates leave one at a time.
	/// </summary>
	public void MeleeHitboxUpdate()
	{
		if (this.gc.multiplayerMode && this.myMelee.recentFakeHitObjects.Count > 0)
		{
			// Expired objects are gathered first and removed afterwards, because removing inside
			// the countdown loop would shift the indexes still being decremented.
			List<GameObject> expiredObjects = new List<GameObject>();
			for (int i = 0; i < this.myMelee.recentFakeHitObjects.Count; i++)
			{
				this.myMelee.recentFakeHitObjectTimers[i] -= Time.deltaTime;
				if (this.myMelee.recentFakeHitObjectTimers[i] <= 0f)
				{
					expiredObjects.Add(this.myMelee.recentFakeHitObjects[i]);
				}
			}
			for (int j = 0; j < expiredObjects.Count; j++)
			{
				for (int k = 0; k < this.myMelee.recentFakeHitObjects.Count; k++)
				{
					if (expiredObjects[j] == this.myMelee.recentFakeHitObjects[k])
					{
						this.myMelee.recentFakeHitObjects.RemoveAt(k);
						this.myMelee.recentFakeHitObjectTimers.RemoveAt(k);
						break;
					}
				}
			}
		}
	}

	public GameController gc;

	public Transform tr;

	public Melee myMelee;

	public TileInfo tileInfo;

	public tk2dSprite meleeSprite;

	public BoxCollider2D boxCollider2D;

	public float boxColliderDefaultSizeX;

	public float boxColliderDefaultSizeY;

	public float boxColliderDefaultOffsetX;

	public float boxColliderDefaultOffsetY;

	/// <summary>
	/// Set by the first wall contact of a swing so later wall contacts only get recorded; giant
	/// agents reset it for breakable walls.
	/// </summary>
	public bool hitWall;

	/// <summary>
	/// Giant wall-smash freeze state: 0 before any giant wall hit this swing, 1 after the first, 2
	/// once its freeze has played.
	/// </summary>
	public int hitWall2;

	/// <summary>
	/// Cleared when a non-damaging tool succeeds on an agent, which blocks every further HitObject
	/// call this swing until reset.
	/// </summary>
	public bool canHitMore;

	/// <summary>
	/// Set when a window takes a heavy or first hit, letting the melee-passable check damage it;
	/// cleared after one damaging object hit.
	/// </summary>
	public bool justHitWindow;

	private RaycastHit2D[] hitsAlloc;

	public MeleeColliderBox meleeColliderBox;

	/// <summary>
	/// Layers the line-of-sight ray in HasLOSMelee can hit.
	/// </summary>
	public LayerMask myLayerMask;

	/// <summary>
	/// Every GameObject already handled this swing: sprites, agent hitbox objects, items, bullets
	/// and walls. HitObject skips any contact found here unless it is a client replay;
	/// RevertAllVars and SetDisabled empty it.
	/// </summary>
	public List<GameObject> objectList = new List<GameObject>();
}
