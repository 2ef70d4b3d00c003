/*
 * Part of SpawnerMain that builds bullets and forwards explosion requests. SpawnBullet first works
 * out whether the shooter is an agent or an object and picks a size scale from the agent's sprite
 * scale and traits. It then uses that scale and the bullet type to choose one of the size variants
 * of a prefab and spawn it at the given position. Next it links the bullet to the shooter's
 * collider and weapon name, and calls SetupBullet. It then finds, reuses or spawns the matching
 * particle effect and sets the bullet's visibility for the RogueVision challenge. The
 * SpawnExplosion overloads only fill in default arguments and pass the call on.
 */
using System;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;
using Pathfinding;

public partial class SpawnerMain : MonoBehaviour {
	//BULLET STUFF
	public Bullet SpawnBullet(Vector3 bulletPos, bulletStatus bulletType, PlayfieldObject myPlayfieldObject, int bulletNetID){
		// Locals filled in by the source check below and read by every later step; the scale stays
		// 1 when the source is not an agent, so object-fired bullets always use the base-size
		// prefab.
		Bullet newBullet = null;
		Agent agentTemp = null;
		ObjectReal objectRealTemp = null;
		bool comingFromAgent = false;
		bool comingFromObject = false;
		bool smallSize = false;
		float myScale = 1;

		//CHECK IF COMING FROM AN AGENT OR AN OBJECT
		if (myPlayfieldObject != null) {
			//CHECK IF FROM AGENT OR OBJECT
			if (myPlayfieldObject.playfieldObjectType == "Agent") {
				// Agent shooters set comingFromAgent, which later decides whether the agent's
				// collider and inventory or the object's hitbox and name are copied onto the
				// bullet.
				comingFromAgent = true;
				agentTemp = myPlayfieldObject.playfieldObjectAgent;
				// Two different transforms are read: sprTr's x scale picks big or small, while
				// agentSpriteTransform's x scale only sets the smallSize flag.
				float agentXScale = agentTemp.sprTr.localScale.x;
				// smallSize is true only when the sprite x scale lies strictly between 0.65 and
				// 0.67, for example 0.66.
				if (agentTemp.agentSpriteTransform.localScale.x > 0.65f) {
					if (agentTemp.agentSpriteTransform.localScale.x < 0.67f) {
						smallSize = true;
					}
				}

				//If big, then make bullet big... if small, then make bullet small
				if (agentXScale > 1) {
					myScale = 3;
				} else if (agentXScale < 1 && !smallSize) {
					myScale = 0.333333f;
				} else if (agentTemp.statusEffects.hasTrait ("BigBullets")){
					myScale = 2;
				}else {
					myScale = 1;
				}
			} else {
				comingFromObject = true;
				objectRealTemp = myPlayfieldObject.playfieldObjectReal;
			}
		}

		// Each case picks a prefab variant by scale: _B for 3, _M for 2, _S for 0.333333 and the
		// plain prefab otherwise. The float test against 0.333333f matches because it compares
		// against the same literal that was assigned. The case also sets streamBullet.
		switch (bulletType) {
		case bulletStatus.Normal:
			if (myScale == 3) {
				newBullet = bulletNormalPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletNormalPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletNormalPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletNormalPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		case bulletStatus.Shotgun:
			if (myScale == 3) {
				newBullet = bulletShotgunPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletShotgunPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletShotgunPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletShotgunPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		// Water, Water2, FireExtinguisher, LeafBlower, ResearchGun and Fire are the stream types,
		// marked streamBullet true; all other cases mark it false.
		case bulletStatus.Water:
			if (myScale == 3) {
				newBullet = bulletWaterPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletWaterPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletWaterPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletWaterPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = true;
			break;
		case bulletStatus.Water2:
			if (myScale == 3) {
				newBullet = bulletWater2Prefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletWater2Prefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletWater2Prefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletWater2Prefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = true;
			break;
		case bulletStatus.FireExtinguisher:
			if (myScale == 3) {
				newBullet = bulletFireExtinguisherPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletFireExtinguisherPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletFireExtinguisherPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletFireExtinguisherPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = true;
			break;
		case bulletStatus.LeafBlower:
			if (myScale == 3) {
				newBullet = bulletLeafBlowerPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletLeafBlowerPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletLeafBlowerPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletLeafBlowerPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = true;
			break;
		case bulletStatus.ResearchGun:
			if (myScale == 3) {
				newBullet = bulletResearchGunPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletResearchGunPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletResearchGunPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletResearchGunPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = true;
			break;
		case bulletStatus.Fire:
			if (myScale == 3) {
				newBullet = bulletFirePrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletFirePrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletFirePrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletFirePrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = true;
			break;
		case bulletStatus.Taser:
			if (myScale == 3) {
				newBullet = bulletTaserPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletTaserPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletTaserPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletTaserPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		case bulletStatus.WaterPistol:
			if (myScale == 3) {
				newBullet = bulletWaterPistolPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletWaterPistolPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletWaterPistolPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletWaterPistolPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		case bulletStatus.FreezeRay:
			if (myScale == 3) {
				newBullet = bulletFreezeRayPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletFreezeRayPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletFreezeRayPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletFreezeRayPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		case bulletStatus.Shrink:
			if (myScale == 3) {
				newBullet = bulletShrinkPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletShrinkPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletShrinkPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletShrinkPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		case bulletStatus.ZombieSpit:
			if (myScale == 3) {
				newBullet = bulletZombieSpitPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletZombieSpitPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletZombieSpitPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletZombieSpitPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		case bulletStatus.Rocket:
			if (myScale == 3) {
				newBullet = bulletRocketPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletRocketPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletRocketPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletRocketPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		case bulletStatus.Tranquilizer:
			if (myScale == 3) {
				newBullet = bulletTranquilizerPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletTranquilizerPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletTranquilizerPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletTranquilizerPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		// Dart spawns from the Tranquilizer prefabs at each size, while keeping its own bulletType
		// value set below.
		case bulletStatus.Dart:
			if (myScale == 3) {
				newBullet = bulletTranquilizerPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletTranquilizerPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletTranquilizerPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletTranquilizerPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		// GhostBlaster has one prefab and ignores the computed scale; its particle block later
		// forces its scale back to one.
		case bulletStatus.GhostBlaster:
			newBullet = bulletGhostBlasterPrefab.Spawn (bulletPos);
			newBullet.streamBullet = false;
			break;
		// Any type without its own case, Fireball included, uses the generic bullet prefabs.
		default:
			if (myScale == 3) {
				newBullet = bulletPrefab_B.Spawn (bulletPos);
			} else if (myScale == 2) {
				newBullet = bulletPrefab_M.Spawn (bulletPos);
			} else if (myScale == 0.333333f) {
				newBullet = bulletPrefab_S.Spawn (bulletPos);
			} else {
				newBullet = bulletPrefab.Spawn (bulletPos);
			}
			newBullet.streamBullet = false;
			break;
		}
		// DoEnable runs before any fields are assigned, and the type, sprite, network ID and
		// source links are all set before SetupBullet is called.
		newBullet.DoEnable ();
		
		newBullet.bulletType = bulletType;
		newBullet.spr = newBullet.bulletSprite;
		newBullet.bulletNetID = bulletNetID;
		if (comingFromAgent) {
			newBullet.agent = agentTemp;
			newBullet.cameFromCollider = agentTemp.agentColliderNormal;
			// Water2 and ZombieSpit shots are credited to the agent's equipped special ability
			// item; every other agent shot is credited to the equipped weapon.
			if (newBullet.bulletType == bulletStatus.Water2 ||
				newBullet.bulletType == bulletStatus.ZombieSpit) {
				newBullet.cameFromWeapon = agentTemp.inventory.equippedSpecialAbility.invItemName;
			} else {
				newBullet.cameFromWeapon = agentTemp.inventory.equippedWeapon.invItemName;
			}
		} else {
			// Object sources record the object's hitbox and name, and also the object's agent when
			// it has one, so the bullet can be linked to an agent in both branches.
			newBullet.objectReal = objectRealTemp;
			newBullet.cameFromCollider = objectRealTemp.objectHitbox;
			newBullet.cameFromWeapon = myPlayfieldObject.objectName;
			if (objectRealTemp.hasObjectAgent) {
				newBullet.agent = objectRealTemp.objectAgent;
			}
		}

		newBullet.SetupBullet ();

		//Create particle effects for special bullets
		if(bulletType == bulletStatus.Fire) {
			GameObject newParticles = null;
			try {
				newParticles = newBullet.tr.Find("P_Flamethrower").gameObject;
				newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			} catch {
				try {
					newParticles = newBullet.particles;
					newParticles.transform.SetParent(newBullet.tr);
					newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;
				} catch {
					newParticles = SpawnParticleEffect ("Flamethrower", bulletPos, newBullet.tr.eulerAngles.z);
					newParticles.transform.SetParent (newBullet.tr);
					newParticles.transform.localPosition = new Vector3 (0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;

				}
			}
			// Only agent shots resize the effect to the bullet scale, and the scale is stored in
			// myParticleScale; object shots keep the effect's own scale.
			if (comingFromAgent) {
				if (agentTemp != null) {
					newBullet.myParticleScale = myScale;
					newParticles.transform.localScale = new Vector3 (myScale, myScale, myScale);
				}
			}
			// The effect is stored on the bullet before FloorChecks runs. It is then bound to the
			// bullet and its transform so it follows, and it is started. The detach flag is set on
			// the bullet.
			newBullet.particles = newParticles;
			newBullet.FloorChecks ();
			ParticleEffect myEffect = newBullet.particles.GetComponent<ParticleEffect> ();
			myEffect.hasAttachedToObject = true;
			myEffect.attachedToObject = newBullet;
			myEffect.attachedToObjectTr = newBullet.tr;
			myEffect.ps.Play ();
			newBullet.particleEffectGetsDeattached = true;
			// The light step is wrapped so that a bullet without a light or renderer still spawns;
			// any exception here is ignored.
			try{
				newBullet.lightTemp.fancyLightRenderer.enabled = true;
			}catch{}
		} else if (bulletType == bulletStatus.Water) {
			GameObject newParticles = null;
			try {
				newParticles = newBullet.tr.Find("P_WaterSpray").gameObject;
				newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			} catch {
				try {
					newParticles = newBullet.particles;
					newParticles.transform.SetParent(newBullet.tr);
					newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;
				} catch {
					newParticles = SpawnParticleEffect ("WaterSpray", bulletPos, newBullet.tr.eulerAngles.z);
					newParticles.transform.SetParent (newBullet.tr);
					newParticles.transform.localPosition = new Vector3 (0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;

				}
			}
			// Here only agentTemp is checked. It is set only for agent sources, so this matches
			// the Fire branch's double check.
			if (agentTemp != null) {
				newBullet.myParticleScale = myScale;
				newParticles.transform.localScale = new Vector3 (myScale, myScale, myScale);
			}
			newBullet.particles = newParticles;
			newBullet.FloorChecks ();
			ParticleEffect myEffect = newBullet.particles.GetComponent<ParticleEffect> ();
			myEffect.hasAttachedToObject = true;
			myEffect.attachedToObject = newBullet;
			myEffect.attachedToObjectTr = newBullet.tr;
			myEffect.ps.Play ();
			newBullet.particleEffectGetsDeattached = true;
		} else if (bulletType == bulletStatus.Water2) {
			GameObject newParticles = null;
			try {
				newParticles = newBullet.tr.Find("P_WaterSpray").gameObject;
				newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			} catch {
				try {
					newParticles = newBullet.particles;
					newParticles.transform.SetParent(newBullet.tr);
					newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;
				} catch {
					newParticles = SpawnParticleEffect ("WaterSpray", bulletPos, newBullet.tr.eulerAngles.z);
					newParticles.transform.SetParent (newBullet.tr);
					newParticles.transform.localPosition = new Vector3 (0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;

				}
			}
			if (agentTemp != null) {
				newBullet.myParticleScale = myScale;
				newParticles.transform.localScale = new Vector3 (myScale, myScale, myScale);
			}
			newBullet.particles = newParticles;
			newBullet.FloorChecks ();
			ParticleEffect myEffect = newBullet.particles.GetComponent<ParticleEffect> ();
			myEffect.hasAttachedToObject = true;
			myEffect.attachedToObject = newBullet;
			myEffect.attachedToObjectTr = newBullet.tr;
			myEffect.ps.Play ();
			newBullet.particleEffectGetsDeattached = true;
		} else if (bulletType == bulletStatus.FireExtinguisher) {
			GameObject newParticles = null;
			try {
				newParticles = newBullet.tr.Find("P_FireExtinguisher").gameObject;
				newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			} catch {
				try {
					newParticles = newBullet.particles;
					newParticles.transform.SetParent(newBullet.tr);
					newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;
				} catch {
					newParticles = SpawnParticleEffect ("FireExtinguisher", bulletPos, newBullet.tr.eulerAngles.z);
					newParticles.transform.SetParent (newBullet.tr);
					newParticles.transform.localPosition = new Vector3 (0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;

				}
			}
			if (agentTemp != null) {
				newBullet.myParticleScale = myScale;
				newParticles.transform.localScale = new Vector3 (myScale, myScale, myScale);
			}
			newBullet.particles = newParticles;
			newBullet.FloorChecks ();
			ParticleEffect myEffect = newBullet.particles.GetComponent<ParticleEffect> ();
			myEffect.hasAttachedToObject = true;
			myEffect.attachedToObject = newBullet;
			myEffect.attachedToObjectTr = newBullet.tr;
			myEffect.ps.Play ();
			newBullet.particleEffectGetsDeattached = true;
		} else if(bulletType == bulletStatus.Fireball) {
			GameObject newParticles = SpawnParticleEffect("Flamethrower", bulletPos, newBullet.tr.eulerAngles.z);
			newParticles.transform.SetParent(newBullet.tr);
			newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			if (agentTemp != null) {
				newBullet.myParticleScale = myScale;
				newParticles.transform.localScale = new Vector3(myScale, myScale, myScale);
			}
			newBullet.particles = newParticles;
			newBullet.FloorChecks();
		} else if(bulletType == bulletStatus.LeafBlower) {
			GameObject newParticles = null;
			try {
				newParticles = newBullet.tr.Find("P_LeafBlower").gameObject;
				newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			} catch {
				try {
					newParticles = newBullet.particles;
					newParticles.transform.SetParent(newBullet.tr);
					newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;
				} catch {
					newParticles = SpawnParticleEffect ("LeafBlower", bulletPos, newBullet.tr.eulerAngles.z);
					newParticles.transform.SetParent (newBullet.tr);
					newParticles.transform.localPosition = new Vector3 (0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;

				}
			}
			// The leaf blower effect is drawn at three times the bullet scale, so a small bullet
			// at 0.333333 gets an effect of about 1 and a base bullet gets 3.
			if (agentTemp != null) {
				newBullet.myParticleScale = myScale * 3;
				newParticles.transform.localScale = new Vector3 (myScale * 3, myScale * 3, myScale * 3);
			}
			// Unlike the other stream branches, this one does not call FloorChecks.
			newBullet.particles = newParticles;
			ParticleEffect myEffect = newBullet.particles.GetComponent<ParticleEffect> ();
			myEffect.hasAttachedToObject = true;
			myEffect.attachedToObject = newBullet;
			myEffect.attachedToObjectTr = newBullet.tr;
			myEffect.ps.Play ();
			newBullet.particleEffectGetsDeattached = true;
		} else if(bulletType == bulletStatus.ResearchGun) {
			GameObject newParticles = null;
			try {
				newParticles = newBullet.tr.Find("P_ResearchGun").gameObject;
				newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			} catch {
				try {
					newParticles = newBullet.particles;
					newParticles.transform.SetParent(newBullet.tr);
					newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;
				} catch {
					newParticles = SpawnParticleEffect ("ResearchGun", bulletPos, newBullet.tr.eulerAngles.z);
					newParticles.transform.SetParent (newBullet.tr);
					newParticles.transform.localPosition = new Vector3 (0, 0.16f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;

				}
			}
			if (agentTemp != null) {
				newBullet.myParticleScale = myScale;
				newParticles.transform.localScale = new Vector3 (myScale, myScale, myScale);
			}
			newBullet.particles = newParticles;
			newBullet.FloorChecks ();	
			ParticleEffect myEffect = newBullet.particles.GetComponent<ParticleEffect> ();
			myEffect.hasAttachedToObject = true;
			myEffect.attachedToObject = newBullet;
			myEffect.attachedToObjectTr = newBullet.tr;
			myEffect.ps.Play ();
			newBullet.particleEffectGetsDeattached = true;
		} else if (bulletType == bulletStatus.GhostBlaster) {
			GameObject newParticles = null;
			try {
				newParticles = newBullet.tr.Find("P_BulletTrail").gameObject;
				newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			} catch {
				newParticles = SpawnParticleEffect ("BulletTrailGhostBlaster", bulletPos, newBullet.tr.eulerAngles.z);
				newParticles.transform.SetParent(newBullet.tr);
			}
			newParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
			// The bullet and its effect are set to unit scale whatever the shooter's size.
			// Emission is switched off and the shape length is set to zero; the shape module is a
			// struct, but Unity applies writes made through it to the particle system.
			newParticles.transform.localRotation = Quaternion.Euler(270, 90, 0);
			newParticles.transform.localScale = Vector3.one;
			newBullet.tr.localScale = Vector3.one;
			newBullet.myParticleScale = 1;
			newParticles.GetComponent<ParticleSystem> ().emissionRate = 0;
			var shape = newParticles.GetComponent<ParticleSystem> ().shape;
			shape.length = 0;
			newBullet.particles = newParticles;
		} else {
			// The remaining kinds, including Normal and Shotgun, use a trail placed 0.32 behind
			// the bullet's origin and scaled to the bullet. The same fallback order applies: a
			// P_BulletTrail child, then the stored particles or a type-specific child, then a
			// newly spawned effect.
			GameObject newParticles = null;
			try {
				newParticles = newBullet.tr.Find("P_BulletTrail").gameObject;
				newParticles.transform.localPosition = new Vector3(0, -0.32f, 0);
				newParticles.transform.localScale = new Vector3(myScale, myScale, myScale);
			} catch {
				try {
					// When the bullet has no stored particles, a child named "P_" plus a
					// type-specific ID is looked up. For example, Taser looks for
					// "P_BulletTrailTaser", and Tranquilizer, Dart and WaterPistol all look for
					// "P_BulletTrailTranquilizer".
					if (newBullet.particles == null) {
						string id = "BulletTrail";
						if (bulletType == bulletStatus.Tranquilizer) {
							id = "BulletTrailTranquilizer";
						} else if (bulletType == bulletStatus.Taser) {
							id = "BulletTrailTaser";
						} else if (bulletType == bulletStatus.Dart) {
							id = "BulletTrailTranquilizer";
						} else if (bulletType == bulletStatus.WaterPistol) {
							id = "BulletTrailTranquilizer";
						} else if (bulletType == bulletStatus.Shrink) {
							id = "BulletTrailShrinkRay";
						}else if (bulletType == bulletStatus.FreezeRay) {
							id = "BulletTrailFreezeRay";
						} else if (bulletType == bulletStatus.Fire) {
							id = "BulletTrailClear";
						}

						// This is a separate if, not part of the chain above, so for Water,
						// Fireball and ZombieSpit its value is the one that ends up in id.
						if (bulletType == bulletStatus.Water) {
							id = "BulletTrailClear";
						} else if (bulletType == bulletStatus.Fireball) {
							id = "BulletTrailClear";
						} else if (bulletType == bulletStatus.ZombieSpit) {
							id = "BulletTrailZombieSpit";
						}
						newParticles = newBullet.tr.Find("P_" + id).gameObject;
					} else {
						newParticles = newBullet.particles;
					}
					newParticles.transform.SetParent(newBullet.tr);
					newParticles.transform.localPosition = new Vector3(0, -0.32f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;
					newParticles.transform.localScale = new Vector3(myScale, myScale, myScale);
				} catch {
					// Last fallback: the ID is worked out with the same rules as above, and an
					// effect is spawned by that name and placed the same way.
					string id = "BulletTrail";
					if (bulletType == bulletStatus.Tranquilizer) {
						id = "BulletTrailTranquilizer";
					} else if (bulletType == bulletStatus.Taser) {
						id = "BulletTrailTaser";
					} else if (bulletType == bulletStatus.Dart) {
						id = "BulletTrailTranquilizer";
					} else if (bulletType == bulletStatus.WaterPistol) {
						id = "BulletTrailTranquilizer";
					} else if (bulletType == bulletStatus.Shrink) {
						id = "BulletTrailShrinkRay";
					}else if (bulletType == bulletStatus.FreezeRay) {
						id = "BulletTrailFreezeRay";
					}else if (bulletType == bulletStatus.Fire) {
						id = "BulletTrailClear";
					}

					if (bulletType == bulletStatus.Water) {
						id = "BulletTrailClear";
					} else if (bulletType == bulletStatus.Fireball) {
						id = "BulletTrailClear";
					} else if (bulletType == bulletStatus.ZombieSpit) {
						id = "BulletTrailZombieSpit";
					}
					newParticles = SpawnParticleEffect (id, bulletPos, newBullet.tr.eulerAngles.z);
					newParticles.transform.SetParent (newBullet.tr);
					newParticles.transform.localPosition = new Vector3 (0, -0.32f, 0);
					newParticles.transform.localEulerAngles = Vector3.zero;
					newParticles.transform.localScale = new Vector3(myScale, myScale, myScale);

				}
			}

			//Taser and other "random effect" bullets
				if(bulletType != bulletStatus.Normal && bulletType != bulletStatus.Shotgun){
					newParticles.transform.SetParent (newBullet.tr);
					newParticles.transform.localPosition = new Vector3 (0, -0.32f, 0);
					newBullet.particles = newParticles;
					ParticleEffect myEffect = newBullet.particles.GetComponent<ParticleEffect> ();
					myEffect.hasAttachedToObject = true;
					myEffect.attachedToObject = newBullet;
					myEffect.attachedToObjectTr = newBullet.tr;
					myEffect.ps.Play ();
					try{
						newBullet.lightTemp.fancyLightRenderer.enabled = true;
						newBullet.lightTemp.fancyLight.bulletChanges = true;
					}catch{}
				}
			else{
					//THIS IS THE INSTANCE WHERE IT SHOULD BE LEFT BEHIND
					newBullet.particles = newParticles;
					ParticleEffect myEffect = newBullet.particles.GetComponent<ParticleEffect> ();
					myEffect.hasAttachedToObject = true;
					myEffect.attachedToObject = newBullet;
					myEffect.attachedToObjectTr = newBullet.tr;
					myEffect.ps.Play ();
					newBullet.particleEffectGetsDeattached = true;
					try{
						
						newBullet.lightTemp.fancyLightRenderer.enabled = true;
						newBullet.lightTemp.fancyLight.bulletChanges = true;
					}catch{
						Debug.LogError ("Bullet has no LightTemp: " + newBullet);
					}
				}
				// The trail is assigned to the bullet again after either branch, so particles ends
				// up holding the trail in both cases.
				newBullet.particles = newParticles;
			}
		// The sprite mesh renderer is taken from the spr field set above. It controls whether the
		// bullet is drawn.
		MeshRenderer bulletSpriteMesh = newBullet.spr.GetComponent<MeshRenderer> ();
		// With the RogueVision challenge active, a bullet that has an agent copies that agent's
		// rogueVisionInvisible state. The state is applied to the sprite mesh, the LightFancy
		// child of the temporary light, the real light and the particles. Bullets with no agent
		// are left as they are.
		if (gc.challenges.Contains ("RogueVision")) {
			if (newBullet.agent != null) {
				if (newBullet.agent.rogueVisionInvisible == false) {
					bulletSpriteMesh.enabled = true;
					if (newBullet.lightTemp != null) {
						newBullet.lightTemp.tr.Find ("LightFancy").GetComponent<MeshRenderer> ().enabled = true;
					}
					if (newBullet.lightReal != null) {
						newBullet.lightReal.gameObject.SetActive (true);
					}
					if (newBullet.particles != null) {
						newBullet.particles.gameObject.SetActive (true);
					}
				} else {
					bulletSpriteMesh.enabled = false;
					if (newBullet.lightTemp != null) {
						newBullet.lightTemp.tr.Find ("LightFancy").GetComponent<MeshRenderer> ().enabled = false;
					}
					if (newBullet.lightReal != null) {
						newBullet.lightReal.gameObject.SetActive (false);
					}
					if (newBullet.particles != null) {
						newBullet.particles.gameObject.SetActive (false);
					}
				}
			}
		} else {
			// Without the challenge, a bullet whose sprite mesh arrives disabled has its mesh,
			// lights and particles switched back on. A bullet already visible is not changed.
			if (!bulletSpriteMesh.enabled) {
				bulletSpriteMesh.enabled = true;
				if (newBullet.lightTemp != null) {
					newBullet.lightTemp.tr.Find ("LightFancy").GetComponent<MeshRenderer> ().enabled = true;
				}
				if (newBullet.lightReal != null) {
					newBullet.lightReal.gameObject.SetActive (true);
				}
				if (newBullet.particles != null) {
					newBullet.particles.gameObject.SetActive (true);
				}
			}
		}
		return newBullet;
	}

	/// <summary>
	/// Shortest form: no immediate hit, network ID -1 and no multiplayer hit, forwarded down the
	/// chain of overloads.
	/// </summary>
	public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType) {
		return SpawnExplosion (sourceObject, explosionPos, explosionType, false, -1, false);
	}

	/// <summary>
	/// The chainReaction value is passed in the immediateHit position of the next overload. The
	/// network ID is -1 and hitMultPlayer is false.
	/// </summary>
	public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool chainReaction) {
		return SpawnExplosion (sourceObject, explosionPos, explosionType, chainReaction, -1, false);
	}
	/// <summary>
	/// Adds the immediate-hit and multiplayer flags and fills in -1 for the network ID.
	/// </summary>
	public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit, bool hitMultPlayer) {
		return SpawnExplosion (sourceObject, explosionPos, explosionType, immediateHit, -1, hitMultPlayer);
	}

	/// <summary>
	/// Passes every argument on unchanged to the seven-argument overload, adding false as the last
	/// argument.
	/// </summary>
	public Explosion SpawnExplosion(PlayfieldObject sourceObject, Vector3 explosionPos, string explosionType, bool immediateHit, int explosionNetID, bool hitMultPlayer) {
		return SpawnExplosion (sourceObject, explosionPos, explosionType, immediateHit, explosionNetID, hitMultPlayer, false);
	}
}
