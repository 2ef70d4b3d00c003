/*
 * Drives one agent's held ranged weapon: GunUpdate reads the local player's fire, special-ability
 * and thrown-item input each frame and sends presses to CheckAttack, ThrowItem and TargetObject.
 * CheckAttack gates an attack on the UI state, cooldown and pause state, then calls Shoot, which
 * branches on the item name to pick a bullet type, cooldown, ammo cost, sounds and effects. Shoot
 * calls spawnBullet to create and aim one bullet, or three for a shotgun, with separate aiming
 * rules for the local player, for replicated shots and for server-side NPCs. ShowGun and HideGun
 * switch the gun and arm renderers on and off, with visibleTime as a countdown that GunUpdate uses
 * to hide the gun again. GunLateUpdate re-aims the visible gun through AimGun and sets its depth
 * against the agent sprite. Awake caches components from a fixed transform hierarchy, and Start
 * builds materials that all guns share.
 */
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Gun : MonoBehaviour
{
	/// <summary>
	/// Puts the per-shot, input and visibility state back to its defaults and gives bulletNetIDList
	/// a new empty list, so no network IDs carry over into the next spawnBullet call.
	/// </summary>
	public void RevertAllVars()
	{
		this.visibleTime = 0f;
		this.visibleGun = null;
		this.justSwitchedWeapon = false;
		this.holdingAttack = false;
		this.holdingAttackSpecial = false;
		this.timeSinceLastExtendedFire = 0f;
		this.timeSinceLastBulletSpawn = 0f;
		this.fleeingAndCanFire = 0f;
		this.bulletNetIDList = new List<int>();
		this.stopHoldAttack = false;
		this.holdAttackAimPoint = Vector3.zero;
		this.clientNPCAngle = 0;
		this.dontAttackOneFrame = false;
		this.firstShotCompleted = false;
		this.pressedFire = false;
		this.heldFire = false;
		this.shootAnimPlaying = false;
		this.usingSpecialGun = false;
		this.didSetArm2SpriteSpecial = false;
		// HideGun would otherwise turn a controllable player's body to the gun container's angle;
		// noRotate blocks that during the reset and is cleared again afterwards.
		this.noRotate = true;
		this.HideGun();
		this.noRotate = false;
	}

	/// <summary>
	/// Caches references from a fixed hierarchy: the Agent sits exactly five parents above this
	/// transform, the gun container two parents above, the second container one parent above, and
	/// the child order is gun sprite, arm 1, arm 2. If the prefab is rearranged, these lookups
	/// return the wrong objects or null.
	/// </summary>
	private void Awake()
	{
		this.gc = GameController.gameController;
		// If the hierarchy depth changes, GetComponent returns null and the very next line throws
		// when it reads mainGUI.
		this.agent = base.transform.parent.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Agent>();
		this.mainGUI = this.agent.mainGUI;
		this.worldSpaceGUI = this.agent.worldSpaceGUI;
		this.tr = base.transform;
		this.go = base.gameObject;
		this.movement = base.GetComponent<Movement>();
		this.gunAnim = base.GetComponent<Animator>();
		// Child indices 0, 1 and 2 must stay the gun sprite, arm 1 and arm 2; the renderers and
		// the tk2dSprite lookups below depend on the same order.
		this.meshRenderer = this.tr.GetChild(0).GetComponent<MeshRenderer>();
		this.meshRendererArm1 = this.tr.GetChild(1).GetComponent<MeshRenderer>();
		this.meshRendererArm2 = this.tr.GetChild(2).GetComponent<MeshRenderer>();
		this.gunSprite = this.tr.GetChild(0).GetComponent<tk2dSprite>();
		this.arm1Sprite = this.tr.GetChild(1).GetComponent<tk2dSprite>();
		this.arm2Sprite = this.tr.GetChild(2).GetComponent<tk2dSprite>();
		this.gunSpriteRenderer = this.gunSprite.GetComponent<Renderer>();
		this.arm1SpriteRenderer = this.arm1Sprite.GetComponent<Renderer>();
		this.arm2SpriteRenderer = this.arm2Sprite.GetComponent<Renderer>();
		this.arm1Tr = this.arm1Sprite.transform;
		this.arm2Tr = this.arm2Sprite.transform;
		// Both the container Animator and the container Movement come from the grandparent
		// transform; AimGun rotates this container, and Shoot plays the recoil clips on it.
		this.gunContainerAnim = this.tr.parent.transform.parent.GetComponent<Animator>();
		this.gunContainerTr = this.tr.parent.transform.parent.transform;
		this.gunContainer2Tr = this.tr.parent.transform;
		this.gunContainerMovement = this.tr.parent.transform.parent.GetComponent<Movement>();
	}

	/// <summary>
	/// Reads the GUI references again, so any values the agent assigns between Awake and Start are
	/// picked up; every other step here also depends on the agent having its hitbox script and
	/// shaders ready.
	/// </summary>
	private void Start()
	{
		this.mainGUI = this.agent.mainGUI;
		this.worldSpaceGUI = this.agent.worldSpaceGUI;
		// Both gun arms take the agent's skin colour so they match the body arms that ShowGun
		// fades out.
		this.arm1Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.arm2Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.arm2Sprite.SetSprite("Arm");
		// The gun starts hidden; noRotate keeps this first HideGun from turning the agent's body.
		this.noRotate = true;
		this.HideGun();
		this.noRotate = false;
		// The setGunMaterials flag lives on the shared spawnerMain, so only the first Gun to run
		// Start builds these materials, and later guns only copy the references below.
		if (!this.gc.spawnerMain.setGunMaterials)
		{
			this.gc.spawnerMain.setGunMaterials = true;
			// The two arm "off" materials are the same agentsMaterial object, not copies, so the
			// shader assignments below change that shared material for everything that uses it.
			this.gc.spawnerMain.gunArm1Off = this.gc.spawnerMain.agentsMaterial;
			this.gc.spawnerMain.gunArm2Off = this.gc.spawnerMain.agentsMaterial;
			this.gc.spawnerMain.gunOff = this.gc.spawnerMain.itemsMaterial;
			this.gc.spawnerMain.gunArm1Off.shader = this.agent.defaultShader;
			this.gc.spawnerMain.gunArm2Off.shader = this.agent.defaultShader;
			this.gc.spawnerMain.gunOff.shader = this.agent.defaultShader;
			// The light-up variants are made with Instantiate, so they are separate materials and
			// swapping their shader leaves the "off" ones untouched.
			this.gc.spawnerMain.gunArm1LightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.gunArm1Off);
			this.gc.spawnerMain.gunArm1LightUp.shader = this.gc.lightUpShader;
			this.gc.spawnerMain.gunArm2LightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.gunArm2Off);
			this.gc.spawnerMain.gunArm2LightUp.shader = this.gc.lightUpShader;
			this.gc.spawnerMain.gunLightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.gunOff);
			this.gc.spawnerMain.gunLightUp.shader = this.gc.lightUpShader;
		}
		this.arm1Off = this.gc.spawnerMain.gunArm1Off;
		this.arm2Off = this.gc.spawnerMain.gunArm2Off;
		this.gunOff = this.gc.spawnerMain.gunOff;
		this.arm1LightUp = this.gc.spawnerMain.gunArm1LightUp;
		this.arm2LightUp = this.gc.spawnerMain.gunArm2LightUp;
		this.gunLightUp = this.gc.spawnerMain.gunLightUp;
		// The throw-range marker is looked up only for keyboard agents; GunUpdate checks
		// thrownItemTarget for null before it touches the marker, so other controller types skip
		// that block.
		if (this.agent.controllerTypeSpecific == "Keyboard")
		{
			this.thrownItemTarget = this.agent.worldSpaceGUI.transform.Find("Scaler").transform.Find("ThrownItemTarget").gameObject;
			this.thrownItemTargetTr = this.thrownItemTarget.transform;
			this.thrownItemTargetMovement = this.thrownItemTarget.GetComponent<Movement>();
		}
	}

	/// <summary>
	/// Convenience overload: no preset network ID (-1) and no status effect.
	/// </summary>
	private Bullet spawnBullet(bulletStatus bulletType, InvItem myWeapon, bool specialAbility)
	{
		return this.spawnBullet(bulletType, myWeapon, -1, specialAbility, string.Empty);
	}

	/// <summary>
	/// Overload that keeps the caller's network ID and passes an empty status effect.
	/// </summary>
	public Bullet spawnBullet(bulletStatus bulletType, InvItem myWeapon, int bulletNetID, bool specialAbility)
	{
		return this.spawnBullet(bulletType, myWeapon, bulletNetID, specialAbility, string.Empty);
	}

	/// <summary>
	/// Spawns one bullet, or three for Shotgun, and aims each one through one of three branches:
	/// the locally controlled player (mouse, target or stick, with an auto-aim roll and rapid-fire
	/// spray), a replicated shot (copying the attack object or positions recorded on melee), or a
	/// server-side agent (a hit roll against the opponent, otherwise a deliberate miss). Network
	/// messages go out per bullet, or in one batch for shotgun pellets. The method returns the last
	/// bullet spawned and resets timeSinceLastBulletSpawn.
	/// </summary>
	public Bullet spawnBullet(bulletStatus bulletType, InvItem myWeapon, int bulletNetID, bool specialAbility, string myStatusEffect)
	{
		int bulletCount = 1;
		if (bulletType == bulletStatus.Shotgun)
		{
			bulletCount = 3;
		}
		Bullet bullet = null;
		PlayfieldObject aimTarget = null;
		bool hitTarget = false;
		bool aimChecked = false;
		bool sendShotgunBullets = false;
		bool hasSilencer = false;
		// 999 marks "not rolled yet". The miss and spray offsets are each rolled once per call, so
		// every shotgun pellet shares the same offset.
		float missAngle = 999f;
		float sprayAngle = 999f;
		int accuracy = this.agent.accuracyStatMod;
		// Withdrawal costs 2 accuracy, floored at 0; for example a stat of 1 becomes -1 and is
		// clamped back to 0.
		if (this.agent.statusEffects.hasTrait("Withdrawal"))
		{
			accuracy -= 2;
			if (accuracy < 0)
			{
				accuracy = 0;
			}
		}
		// ResearchGun ignores the agent's stat and always uses accuracy 4.
		if (bulletType == bulletStatus.ResearchGun)
		{
			accuracy = 4;
		}
		if (myWeapon != null && myWeapon.contents.Contains("Silencer"))
		{
			hasSilencer = true;
		}
		List<Bullet> shotgunBullets = new List<Bullet>();
		for (int i = 0; i < bulletCount; i++)
		{
			// When bulletNetIDList has entries, pellet i takes the ID at index i. If the lookup
			// throws, for example when the list holds one ID and a shotgun reaches i = 1, the
			// catch spawns the bullet with the bulletNetID argument instead.
			if (this.bulletNetIDList.Count > 0)
			{
				try
				{
					bullet = this.gc.spawnerMain.SpawnBullet(this.tr.position, bulletType, this.agent, this.bulletNetIDList[i]);
				}
				catch
				{
					bullet = this.gc.spawnerMain.SpawnBullet(this.tr.position, bulletType, this.agent, bulletNetID);
				}
			}
			else
			{
				bullet = this.gc.spawnerMain.SpawnBullet(this.tr.position, bulletType, this.agent, bulletNetID);
			}
			bullet.gun = myWeapon;
			bullet.statusEffect = myStatusEffect;
			// accuracyBonus starts at zero for each pellet. AccuracyMod adds 1 and the Accurate
			// trait adds 2, both to the local bonus and to the bullet's own moreAccuracy. For
			// weapons that are not rapid fire, each one also trims agent.weaponCooldown by 0.1 or
			// 0.2, never below 0.09.
			int accuracyBonus = 0;
			if (myWeapon != null)
			{
				if (myWeapon.contents.Contains("AccuracyMod"))
				{
					accuracyBonus++;
					bullet.moreAccuracy++;
					if (!myWeapon.rapidFire)
					{
						this.agent.weaponCooldown -= 0.1f;
						this.agent.weaponCooldown = Mathf.Clamp(this.agent.weaponCooldown, 0.09f, 100f);
					}
				}
				if (this.agent.statusEffects.hasTrait("Accurate"))
				{
					accuracyBonus += 2;
					bullet.moreAccuracy += 2;
					if (!myWeapon.rapidFire)
					{
						this.agent.weaponCooldown -= 0.2f;
						this.agent.weaponCooldown = Mathf.Clamp(this.agent.weaponCooldown, 0.09f, 100f);
					}
				}
			}
			// Local-player branch. The body sprite rotations are reset, then the bullet is pointed
			// at the mouse for keyboard play outside trackpad mode, along the target's facing when
			// AttackTowardTarget is true, or otherwise along the gamepad stick angle shifted by
			// -90 degrees.
			if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
			{
				this.agent.agentSpriteContainer.rotation = Quaternion.identity;
				this.agent.agentSpriteTransform.rotation = Quaternion.identity;
				if (this.agent.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
				{
					bullet.movement.RotateToMouseTr(this.agent.agentCamera.actualCamera);
				}
				else if (this.agent.target.AttackTowardTarget())
				{
					bullet.tr.rotation = Quaternion.Euler(0f, 0f, this.agent.target.transform.eulerAngles.z);
				}
				else
				{
					bullet.tr.rotation = Quaternion.Euler(0f, 0f, this.FindWeaponAngleGamepad() - 90f);
				}
				// The auto-aim roll happens once per call and only on pellet 0; aimChecked stops
				// later pellets from rolling, but a target found on pellet 0 stays in aimTarget,
				// so every pellet auto-aims at it. The chance is (accuracy + 1 + bonus) * 25
				// percent; accuracy 1 with no bonus gives 50.
				if (!aimChecked && this.gc.sessionDataBig.autoAim != "Off" && bulletType != bulletStatus.ResearchGun)
				{
					if (this.gc.percentChance((accuracy + 1 + accuracyBonus) * 25) && i == 0)
					{
						aimTarget = this.agent.movement.FindAimTarget();
					}
					aimChecked = true;
				}
				if (aimTarget != null)
				{
					bullet.movement.AutoAim(this.agent, aimTarget, bullet);
				}
				// A rapid-fire weapon counts as spraying while the trigger is held, or when the
				// last spawn was less than 0.4 s ago; the first tap after a pause fires straight.
				bool steadyShot = true;
				if (myWeapon != null && myWeapon.rapidFire && (this.heldFire || this.timeSinceLastBulletSpawn < 0.4f))
				{
					steadyShot = false;
				}
				if (!steadyShot)
				{
					// The spray range shrinks with accuracy + bonus: 0 or less gives
					// Random.Range(-20, 20), 1 gives (-10, 10), 2 gives (-5, 5), and 3 or more
					// gives none. The integer overload of Random.Range excludes the upper bound,
					// so the first case yields -20 to 19.
					if (sprayAngle == 999f)
					{
						if (accuracy + accuracyBonus <= 0)
						{
							sprayAngle = UnityEngine.Random.Range(-20, 20);
						}
						else if (accuracy + accuracyBonus == 1)
						{
							sprayAngle = UnityEngine.Random.Range(-10, 10);
						}
						else if (accuracy + accuracyBonus == 2)
						{
							sprayAngle = UnityEngine.Random.Range(-5, 5);
						}
						else
						{
							sprayAngle = 0f;
						}
					}
					bullet.movement.RotateToAngleTransform(bullet.transform.eulerAngles.z + sprayAngle);
					// A single bullet is announced right away with its spray angle cast to int;
					// shotgun pellets only set the flag and are sent together after the loop.
					if (bulletType != bulletStatus.Shotgun)
					{
						this.agent.objectMult.MultAttackProjectile(aimTarget, bullet, specialAbility, hasSilencer, (int)sprayAngle);
					}
					else
					{
						sendShotgunBullets = true;
					}
				}
				else if (bulletType != bulletStatus.Shotgun)
				{
					this.agent.objectMult.MultAttackProjectile(aimTarget, bullet, specialAbility, hasSilencer, 0);
				}
				else
				{
					sendShotgunBullets = true;
				}
			}
			else if ((this.agent.isPlayer > 0 && !this.agent.outOfControl && !this.agent.localPlayer) || (!this.gc.serverPlayer && !this.agent.localPlayer))
			{
				// Players auto-aim at the recorded attack object. NPCs face it with an offset, and
				// when clientNPCAngle is nonzero they auto-aim and then add that angle.
				if (this.agent.melee.attackObject != null)
				{
					if (this.agent.isPlayer > 0)
					{
						bullet.movement.AutoAim(this.agent, this.agent.melee.attackObject, bullet);
					}
					else
					{
						bullet.movement.RotateToObjectOffsetTr(this.agent.melee.attackObject.go);
						if (this.clientNPCAngle != 0)
						{
							bullet.movement.AutoAim(this.agent, this.agent.melee.attackObject, bullet);
							bullet.movement.RotateToAngleTransform(bullet.transform.eulerAngles.z + this.clientNPCAngle);
						}
					}
				}
				else if (bulletType == bulletStatus.Shotgun)
				{
					// Each shotgun pellet reads its own entry in attackPositionList, so the list
					// needs at least three positions when a shotgun shot is replicated.
					bullet.movement.RotateToPositionOffsetTr(this.agent.melee.attackPositionList[i]);
				}
				else
				{
					bullet.movement.RotateToPositionOffsetTr(this.agent.melee.attackPosition);
				}
			}
			else
			{
				// Server-side branch, for NPCs on the host and for players that are out of
				// control. hitChanceMultiplier sets the percent of hit chance per accuracy point
				// in the roll below.
				int hitChanceMultiplier = 25;
				if (this.agent.opponent != null)
				{
					bullet.movement.RotateToObjectOffsetTr(this.agent.opponent.go);
					// The opponent's traits are checked only when the opponent is a player. Both
					// HardToShoot traits cut the bonus by 2, and HardToShoot2 also lowers the
					// multiplier to 15. The lowered bonus stays in effect for the rest of this
					// pellet.
					if (this.agent.opponent.isPlayer > 0)
					{
						if (this.agent.opponent.statusEffects.hasTrait("HardToShoot"))
						{
							accuracyBonus -= 2;
						}
						else if (this.agent.opponent.statusEffects.hasTrait("HardToShoot2"))
						{
							accuracyBonus -= 2;
							hitChanceMultiplier = 15;
						}
					}
				}
				else
				{
					// With no opponent, the bullet follows the agent's own facing.
					bullet.movement.RotateToAngleTransform(this.agent.tr.eulerAngles.z);
				}
				if (!aimChecked)
				{
					// The hit roll is Clamp(accuracy + 1 + bonus, 1, 10) * multiplier percent, and
					// only pellet 0 can pass it. For example, accuracy 2 with no bonus gives 3 *
					// 25 = 75 percent, while against HardToShoot2 it gives Clamp(1) * 15 = 15
					// percent. An accuracy of 90 passes without a roll, and an accuracy of -90
					// never hits.
					if ((this.gc.percentChance(Mathf.Clamp(accuracy + 1 + accuracyBonus, 1, 10) * hitChanceMultiplier) && i == 0) || accuracy == 90)
					{
						if (accuracy != -90)
						{
							hitTarget = true;
						}
					}
					aimChecked = true;
				}
				// On a hit the bullet already points at the opponent from the rotation above, so
				// the network message carries a zero angle offset.
				if (hitTarget)
				{
					aimTarget = this.agent.opponent;
					if (bulletType != bulletStatus.Shotgun)
					{
						this.agent.objectMult.MultAttackProjectile(aimTarget, bullet, specialAbility, hasSilencer, 0);
					}
					else
					{
						sendShotgunBullets = true;
					}
				}
				else
				{
					// On a miss, the first pellet auto-aims at the opponent, and then a side is
					// chosen 50/50 for an offset of roughly 10 to 20 degrees. Later pellets reuse
					// that offset without the auto-aim step.
					if (missAngle == 999f)
					{
						if (this.agent.opponent != null)
						{
							bullet.movement.AutoAim(this.agent, this.agent.opponent, bullet);
						}
						if (this.gc.percentChance(50))
						{
							missAngle = UnityEngine.Random.Range(-10, -20);
						}
						else
						{
							missAngle = UnityEngine.Random.Range(10, 20);
						}
					}
					// The miss offset is added to whatever rotation the bullet has at this point,
					// and the same offset is cast to int and sent in the network message.
					bullet.movement.RotateToAngleTransform(bullet.transform.eulerAngles.z + missAngle);
					if (bulletType != bulletStatus.Shotgun)
					{
						this.agent.objectMult.MultAttackProjectile(this.agent.opponent, bullet, specialAbility, hasSilencer, (int)missAngle);
					}
					else
					{
						sendShotgunBullets = true;
					}
				}
			}
			float finalAngle = bullet.tr.eulerAngles.z;
			float spread = (4 - (accuracy + 1 + accuracyBonus)) * 4;
			finalAngle += UnityEngine.Random.Range(-spread, spread);
			if (this.agent.killerRobot)
			{
				finalAngle = bullet.tr.rotation.z;
			}
			// Shotgun pellets fan out around the aimed angle using integer Random.Range: pellet 0
			// moves -2 to 1 degrees, pellet 1 moves -4 to -3 and pellet 2 moves 2 to 3. Each
			// pellet is then collected for the batched send.
			if (bulletType == bulletStatus.Shotgun)
			{
				float shotgunAngle = bullet.tr.eulerAngles.z;
				if (i == 0)
				{
					shotgunAngle += UnityEngine.Random.Range(-2, 2);
				}
				else if (i == 1)
				{
					shotgunAngle += UnityEngine.Random.Range(-4, -2);
				}
				else if (i == 2)
				{
					shotgunAngle += UnityEngine.Random.Range(2, 4);
				}
				bullet.movement.RotateToAngleTransform(shotgunAngle);
				shotgunBullets.Add(bullet);
			}
			// Moves the bullet 0.32 units along its facing, so it starts ahead of the gun position
			// it was spawned at.
			bullet.movement.MoveForwardTransform(0.32f);
		}
		// One message carries all three pellets; the flag is set whenever any branch above chose
		// to send them.
		if (bulletType == bulletStatus.Shotgun && sendShotgunBullets)
		{
			this.agent.objectMult.MultAttackProjectileMore(aimTarget, shotgunBullets, hasSilencer, specialAbility);
		}
		// For an agent whose sprite is scaled below 1, a point 0.16 units ahead of the last bullet
		// is tested against walls. If that point overlaps a wall, every pellet, or the single
		// bullet, collides with it at once.
		if (this.agent.agentSpriteTransform.localScale.x < 1f)
		{
			bullet.dirHelper.localPosition = new Vector3(0f, 0.16f, 0f);
			GameObject wall = this.gc.tileInfo.IsOverlapping(bullet.dirHelper.position, "Wall");
			if (wall != null)
			{
				if (shotgunBullets.Count > 0)
				{
					foreach (Bullet shotgunBullet in shotgunBullets)
					{
						shotgunBullet.bulletCollider.CollideWithWall(wall.GetComponent<BoxCollider2D>());
					}
				}
				else
				{
					bullet.bulletCollider.myBullet = bullet;
					bullet.bulletCollider.CollideWithWall(wall.GetComponent<BoxCollider2D>());
				}
			}
		}
		// This reset is what the 0.4 s spray check measures from; GunUpdate counts the timer back
		// up, stopping once it reaches 1.
		this.timeSinceLastBulletSpawn = 0f;
		return bullet;
	}

	/// <summary>
	/// Removes ammo after a shot and handles running dry. The early returns come first:
	/// rechargeable items recharge instead of spending ammo; the InfiniteAmmo challenge exempts
	/// everything except WaterPistol; InfiniteAmmoNormalWeapons exempts all but the two
	/// NonStandardWeapons categories; and a firefighter's WaterCannon is free for NPCs or in
	/// super-special mode.
	/// </summary>
	public void SubtractBullets(int numBullets, InvItem myWeapon)
	{
		if (myWeapon.rechargeAmount > 0)
		{
			this.agent.inventory.RechargeItem(myWeapon, true);
			return;
		}
		if (this.gc.challenges.Contains("InfiniteAmmo") && myWeapon.invItemName != "WaterPistol")
		{
			return;
		}
		if (this.gc.challenges.Contains("InfiniteAmmoNormalWeapons") && !myWeapon.Categories.Contains("NonStandardWeapons") && !myWeapon.Categories.Contains("NonStandardWeapons2"))
		{
			return;
		}
		if ((this.agent.oma.superSpecialAbility || this.agent.isPlayer == 0) && this.agent.firefighter && myWeapon.invItemName == "WaterCannon")
		{
			return;
		}
		// Only the instance that owns the count spends it, meaning the local player, or an NPC on
		// the server. Remote players and NPCs on clients return here.
		if (!this.agent.localPlayer && (this.agent.isPlayer != 0 || !this.gc.serverPlayer))
		{
			return;
		}
		if (this.agent.isPlayer != 0 && this.agent.localPlayer)
		{
			this.gc.mainGUI.invInterface.DirtySlots();
		}
		// A count of 0 or less triggers the out-of-ammo path. A client player also sends the
		// status text to the server, because SpawnStatusText alone runs only locally.
		myWeapon.invItemCount -= numBullets;
		if (myWeapon.invItemCount <= 0)
		{
			this.holdingAttack = false;
			this.holdingAttackSpecial = false;
			this.gc.spawnerMain.SpawnStatusText(this.agent, "OutOfAmmo", myWeapon.invItemName, "Item");
			if (!this.gc.serverPlayer && this.agent.isPlayer > 0)
			{
				this.agent.objectMultPlayfield.SpawnStatusText("OutOfAmmo", myWeapon.invItemName, "Item", this.agent.objectNetID, string.Empty, string.Empty);
			}
			// An empty special ability only hides the gun. An empty WaterPistol stays equipped
			// while a local player is underwater on a real water tile that holds syringe or effect
			// contents. Every other empty weapon plays AmmoOut and switches through ChooseWeapon.
			if (myWeapon == this.agent.inventory.equippedSpecialAbility)
			{
				this.gc.audioHandler.Play(this.agent, "AmmoOut");
				this.HideGun();
			}
			else if (myWeapon.invItemName == "WaterPistol")
			{
				bool switchWeapon = true;
				if (myWeapon.invItemName == "WaterPistol" && this.agent.isPlayer != 0 && this.agent.localPlayer && this.agent.underWater && this.agent.curTileData.waterReal != null && (this.agent.curTileData.waterReal.syringeContents.Count > 0 || this.agent.curTileData.waterReal.effectContents.Count > 0))
				{
					switchWeapon = false;
				}
				if (switchWeapon)
				{
					this.gc.audioHandler.Play(this.agent, "AmmoOut");
					this.agent.inventory.ChooseWeapon();
				}
			}
			else
			{
				this.gc.audioHandler.Play(this.agent, "AmmoOut");
				this.agent.inventory.ChooseWeapon();
			}
			this.agent.inventory.SpecificWeaponsOut(myWeapon);
			if (this.gc.levelType == "Tutorial")
			{
				this.gc.tutorial.OutOfBullets();
			}
		}
	}

	/// <summary>
	/// Writes agent.weaponCooldown. For weapons that are not rapid fire, the accuracy stat adjusts
	/// the base: 0 or less adds 0.2, 1 adds 0.1, 2 leaves it, 3 subtracts 0.1, and higher values
	/// leave it unchanged. For example, Shotgun's 0.39 at accuracy 0 becomes 0.59, and Pistol's
	/// 0.09 at accuracy 3 drops to -0.01 and is then clamped back up to 0.09.
	/// </summary>
	public void SetWeaponCooldown(float cooldownTime, InvItem myWeapon)
	{
		float baseCooldown = cooldownTime;
		if (!myWeapon.rapidFire)
		{
			int accuracy = this.agent.accuracyStatMod;
			if (accuracy <= 0)
			{
				cooldownTime += 0.2f;
			}
			else if (accuracy == 1)
			{
				cooldownTime += 0.1f;
			}
			else if (accuracy == 3)
			{
				cooldownTime -= 0.1f;
			}
		}
		// A base of exactly 0.05 keeps its own floor of 0.05, and every other base is floored at
		// 0.09. The exact float comparison works because callers pass the literal 0.05f.
		if (baseCooldown == 0.05f)
		{
			cooldownTime = Mathf.Clamp(cooldownTime, 0.05f, 100f);
		}
		else
		{
			cooldownTime = Mathf.Clamp(cooldownTime, 0.09f, 100f);
		}
		this.agent.weaponCooldown = cooldownTime;
	}

	/// <summary>
	/// Turns the 8-way direction from Movement into the Animator's integer "Dir". The values run 1
	/// to 8 from SE through E, NE, N, NW, W and SW to S, and any other string gives 0.
	/// </summary>
	public int GetAimAngleString(float myAngle)
	{
		string direction = this.movement.FindAngle8Dir(myAngle);
		int result = 0;
		switch (direction)
		{
			case "S":
				result = 8;
				break;
			case "SE":
				result = 1;
				break;
			case "E":
				result = 2;
				break;
			case "NE":
				result = 3;
				break;
			case "N":
				result = 4;
				break;
			case "NW":
				result = 5;
				break;
			case "W":
				result = 6;
				break;
			case "SW":
				result = 7;
				break;
		}
		return result;
	}

	/// <summary>
	/// Rotates the gun container once per LateUpdate while the gun is shown. previousAngle is the
	/// container's angle before this call changes it, and the body rotation and the vertical flip
	/// at the end both use it.
	/// </summary>
	public void AimGun()
	{
		InvItem equippedWeapon = this.agent.inventory.equippedWeapon;
		float previousAngle = this.gunContainerTr.eulerAngles.z;
		// Local player: the container is first pointed by mouse, target or body facing. The gun's
		// resulting world angle plus 90, wrapped below 360, then picks the animation direction and
		// becomes the container's final rotation. For example, a gun at 300 degrees gives 390 -
		// 360 = 30.
		if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
		{
			this.agent.agentSpriteContainer.rotation = Quaternion.identity;
			this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			if (this.agent.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
			{
				this.gunContainerMovement.RotateToMouseTr(this.agent.agentCamera.actualCamera);
			}
			else if (this.agent.target.AttackTowardTarget())
			{
				// Target mode also sets the rigidbody to the pre-call container angle plus 90 and
				// clears the sprite rotations that the rigidbody change would carry along.
				this.gunContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.target.tr.eulerAngles.z);
				this.agent.rb.rotation = previousAngle + 90f;
				this.agent.agentSpriteContainer.rotation = Quaternion.identity;
				this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			}
			else
			{
				this.gunContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.tr.eulerAngles.z - 90f);
			}
			float aimAngle = this.tr.eulerAngles.z + 90f;
			if (aimAngle >= 360f)
			{
				aimAngle -= 360f;
			}
			int aimDir = this.GetAimAngleString(aimAngle);
			if (!this.agent.disappeared)
			{
				this.gunAnim.SetInteger("Dir", aimDir);
			}
			this.gunContainerTr.rotation = Quaternion.Euler(0f, 0f, aimAngle);
			// The body is turned to the container angle from before this call.
			this.agent.movement.RotateToAngle(previousAngle);
		}
		else if (this.agent.isPlayer > 0 && !this.agent.outOfControl && !this.agent.localPlayer)
		{
			// Remote player: eases toward the angle decoded from the replicated influenceAngle
			// byte at a rate of deltaTime * 15, instead of snapping to it.
			if (!this.agent.dead)
			{
				Quaternion targetRotation = Quaternion.Euler(0f, 0f, this.movement.FindAngleFromDirReverse(this.movement.FindAngleFromByte(this.agent.influenceAngle)));
				this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, targetRotation, Time.deltaTime * 15f);
			}
			int remoteAimDir = this.GetAimAngleString(this.tr.eulerAngles.z);
			if (!this.agent.disappeared)
			{
				this.gunAnim.SetInteger("Dir", remoteAimDir);
			}
		}
		else if (equippedWeapon.invItemCount <= 0)
		{
			this.gc.audioHandler.Play(this.agent, "AmmoOut");
			this.agent.inventory.ChooseWeapon();
		}
		else
		{
			if (!this.agent.dead)
			{
				// A fleeing NPC that is in gun range and can see its target snaps toward the
				// opponent, or on clients toward the recorded attack object, and sets
				// fleeingAndCanFire to 1 s. GunUpdate counts that down, and the gun holds its
				// angle until it expires before it eases back toward the body.
				if (this.agent.mostRecentGoalCode == goalType.Flee)
				{
					if (this.agent.oma.combatInGunRange && this.agent.oma.combatCanSee)
					{
						this.fleeingAndCanFire = 1f;
						if (this.agent.hasOpponent)
						{
							this.gunContainerMovement.RotateToObjectTr(this.agent.opponent.gameObject);
						}
						else if (this.agent.melee.attackObject != null && !this.gc.serverPlayer)
						{
							this.gunContainerMovement.RotateToObjectTr(this.agent.melee.attackObject);
						}
					}
					else if (this.fleeingAndCanFire <= 0f)
					{
						this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, this.agent.tr.rotation, Time.deltaTime * 15f);
					}
				}
				else if (this.agent.hasOpponent)
				{
					try
					{
						// With 360-degree line of sight the gun eases toward the opponent's
						// direction; 57.29578 converts radians to degrees. Without it, the gun
						// eases back to the body's facing.
						if (this.agent.relationships.GetRelationship(this.agent.opponent).hasLOS360)
						{
							Vector3 opponentDir = this.agent.opponent.curPosition - this.agent.curPosition;
							opponentDir.Normalize();
							float opponentAngle = Mathf.Atan2(opponentDir.y, opponentDir.x) * 57.29578f;
							this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, Quaternion.Euler(0f, 0f, opponentAngle), Time.deltaTime * 15f);
						}
						else
						{
							this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, this.agent.tr.rotation, Time.deltaTime * 15f);
						}
					}
					catch
					{
						Debug.LogError("Opponent Rel Aim Issue: " + this.agent + " - " + this.agent.opponent);
						this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, this.agent.tr.rotation, Time.deltaTime * 15f);
					}
				}
				else
				{
					this.gunContainerTr.rotation = Quaternion.Slerp(this.gunContainerTr.rotation, this.agent.tr.rotation, Time.deltaTime * 15f);
				}
			}
			int npcAimDir = this.GetAimAngleString(this.tr.eulerAngles.z);
			this.gunAnim.SetInteger("Dir", npcAimDir);
		}
		// The container is mirrored vertically whenever the pre-call angle lies between 91 and 271
		// degrees, and restored to normal scale otherwise.
		if (previousAngle > 91f && previousAngle < 271f)
		{
			this.gunContainerTr.localScale = new Vector3(1f, -1f, 1f);
		}
		else
		{
			this.gunContainerTr.localScale = Vector3.one;
		}
		// For a sprite x scale between 0.65 and 0.67, the flipped or normal scale is multiplied by
		// melee.diminutiveScale.
		if (this.agent.agentSpriteTransform.localScale.x > 0.65f && this.agent.agentSpriteTransform.localScale.x < 0.67f)
		{
			Vector3 localScale = this.gunContainerTr.localScale;
			this.gunContainerTr.localScale = new Vector3(localScale.x * this.agent.melee.diminutiveScale.x, localScale.y * this.agent.melee.diminutiveScale.y, 1f);
		}
	}

	/// <summary>
	/// Overload with no preset network ID and no status effect.
	/// </summary>
	public void Shoot(bool specialAbility, bool silenced)
	{
		this.Shoot(specialAbility, silenced, -1, string.Empty);
	}

	/// <summary>
	/// Overload that keeps the network ID and passes no status effect.
	/// </summary>
	public void Shoot(bool specialAbility, bool silenced, int bulletNetID)
	{
		this.Shoot(specialAbility, silenced, bulletNetID, string.Empty);
	}

	/// <summary>
	/// Fires the equipped weapon, or the special ability when specialAbility is true. A remote
	/// player's shot always proceeds, because the count on this machine does not govern it; an
	/// empty local player's shot plays AmmoOut and switches weapon. Most cases follow one order:
	/// spawn, danger, cooldown, ammo, noise, screen bump, sound, lights, vibration. Item names not
	/// listed spawn nothing, but the recoil animation below still plays.
	/// </summary>
	public void Shoot(bool specialAbility, bool silenced, int bulletNetID, string bulletStatusEffect)
	{
		// While gc.testMe2 is set, NPCs never fire.
		if (this.gc.testMe2 && this.agent.isPlayer == 0)
		{
			return;
		}
		InvItem invItem = null;
		if (specialAbility)
		{
			invItem = this.agent.inventory.equippedSpecialAbility;
		}
		else
		{
			invItem = this.agent.inventory.equippedWeapon;
		}
		bool canShoot = false;
		// An NPC with no ammo falls through both branches silently and does nothing except mark
		// firstShotCompleted at the end.
		if (invItem.invItemCount > 0 || (!this.agent.localPlayer && this.agent.isPlayer != 0))
		{
			canShoot = true;
		}
		else if (this.agent.isPlayer > 0)
		{
			this.gc.audioHandler.Play(this.agent, "AmmoOut");
			this.agent.inventory.ChooseWeapon();
			Debug.Log("Out of Ammo");
		}
		if (canShoot)
		{
			this.ShowGun(invItem);
			Bullet bullet = null;
			string invItemName = invItem.invItemName;
			switch (invItemName)
			{
				case "Pistol":
					bullet = this.spawnBullet(bulletStatus.Normal, invItem, bulletNetID, false);
					// SpawnDanger runs only on the server; the other weapon cases with this check
					// follow the same rule.
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.09f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					// A silencer in the item's contents, or the silenced argument, swaps the fire
					// sound and marks the bullet; SpawnGunNoise applies the same test before it
					// makes noise.
					if (invItem.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "PistolFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				case "Shotgun":
					bullet = this.spawnBullet(bulletStatus.Shotgun, invItem, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 20, this.agent);
					}
					if (invItem.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "ShotgunFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.15f, 0.2f);
					break;
				case "MachineGun":
					bullet = this.spawnBullet(bulletStatus.Normal, invItem, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.09f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					if (invItem.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "MachineGunFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				case "Flamethrower":
					bullet = this.spawnBullet(bulletStatus.Fire, invItem, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.05f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					// Continuous weapons use the Fire/Loop/End sound set through
					// PlayLoopingFireSound, and also start the agent's StartedFire coroutine for
					// the bullet type.
					this.PlayLoopingFireSound("Flamethrower");
					this.agent.StartCoroutine(this.agent.StartedFire(bullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				case "FireExtinguisher":
					bullet = this.spawnBullet(bulletStatus.FireExtinguisher, invItem, bulletNetID, false);
					this.SetWeaponCooldown(0.05f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.PlayLoopingFireSound("FireExtinguisher");
					this.agent.StartCoroutine(this.agent.StartedFire(bullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				case "WaterCannon":
					// WaterCannon always passes true as specialAbility to spawnBullet, whatever
					// the caller passed.
					bullet = this.spawnBullet(bulletStatus.Water2, invItem, bulletNetID, true);
					this.SetWeaponCooldown(0.05f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.PlayLoopingFireSound("WaterCannon");
					this.agent.StartCoroutine(this.agent.StartedFire(bullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				case "GhostBlaster":
				{
					// The Ghost Blaster keeps one live beam per agent: an existing GhostBlaster
					// bullet owned by this agent has its launch timer reset, and a new one is
					// spawned only when none exists. Because the beam is held in ghostBullet and
					// never in bullet, the knockback step below skips it.
					Bullet ghostBullet = null;
					for (int i = 0; i < this.gc.bulletList.Count; i++)
					{
						if (this.gc.bulletList[i].bulletType == bulletStatus.GhostBlaster && this.gc.bulletList[i].agent == this.agent)
						{
							this.gc.bulletList[i].timeSinceLaunch = 0f;
							ghostBullet = this.gc.bulletList[i];
							break;
						}
					}
					if (ghostBullet == null)
					{
						ghostBullet = this.spawnBullet(bulletStatus.GhostBlaster, invItem, bulletNetID, false);
						this.stopHoldAttack = false;
					}
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.05f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.PlayLoopingFireSound("GhostGibber");
					this.agent.StartCoroutine(this.agent.StartedFire(ghostBullet.bulletType));
					// Only a multiplayer host firing its own local player sends the Ghost Blaster
					// RPC.
					if (this.gc.multiplayerMode && this.gc.serverPlayer && this.agent.localPlayer)
					{
						this.agent.objectMult.CallRpcStartedFireGhostBlaster();
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				}
				case "RocketLauncher":
					bullet = this.spawnBullet(bulletStatus.Rocket, invItem, bulletNetID, false);
					this.gc.spawnerMain.SpawnLightTemp(this.tr.position, null, "GunFlash");
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 30, this.agent);
					}
					if (invItem.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "RocketLauncherFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.25f, 0.2f);
					break;
				// RocketLauncherInf has a 2.2 s base cooldown and skips both the danger and the
				// silencer handling.
				case "RocketLauncherInf":
					bullet = this.spawnBullet(bulletStatus.Rocket, invItem, bulletNetID, false);
					this.gc.spawnerMain.SpawnLightTemp(this.tr.position, null, "GunFlash");
					this.SetWeaponCooldown(2.2f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 30, this.agent);
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.audioHandler.Play(this.agent, "RocketLauncherFire");
					break;
				case "Taser":
					// On the authoritative instance, the local player or a server NPC, the Taser
					// refuses to fire while its count is above 1. The return skips everything
					// after the switch, including firstShotCompleted.
					if (invItem.invItemCount > 1 && (this.agent.localPlayer || (this.gc.serverPlayer && this.agent.isPlayer == 0)))
					{
						if (this.agent.localPlayer)
						{
							this.gc.audioHandler.Play(this.agent, "TaserFireFail");
						}
						return;
					}
					bullet = this.spawnBullet(bulletStatus.Taser, invItem, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.gc.audioHandler.Play(this.agent, "TaserFire");
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				// The tranquilizer raises no danger and makes no noise.
				case "TranquilizerGun":
					bullet = this.spawnBullet(bulletStatus.Tranquilizer, invItem, bulletNetID, false);
					this.SetWeaponCooldown(0.39f, invItem);
					this.SubtractBullets(1, invItem);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.gc.audioHandler.Play(this.agent, "TranquilizerFire");
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				case "ShrinkRay":
					bullet = this.spawnBullet(bulletStatus.Shrink, invItem, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 20, this.agent);
					}
					if (invItem.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "ShrinkRayFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.15f, 0.2f);
					break;
				case "FreezeRay":
					bullet = this.spawnBullet(bulletStatus.FreezeRay, invItem, bulletNetID, false);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.39f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 20, this.agent);
					}
					if (invItem.contents.Contains("Silencer") || silenced)
					{
						this.gc.audioHandler.Play(this.agent, "SilencedGun");
						bullet.silenced = true;
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "FreezeRayFire");
					}
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.15f, 0.2f);
					break;
				case "WaterPistol":
				{
					// The water's effect comes from the first entry in the item's contents, so
					// that list must not be empty. A client replaying another agent's shot uses
					// the effect passed in over the network instead.
					string waterEffect = invItem.contents[0];
					if (!this.gc.serverPlayer && this.agent != this.gc.playerAgent)
					{
						waterEffect = bulletStatusEffect;
					}
					bullet = this.spawnBullet(bulletStatus.WaterPistol, invItem, bulletNetID, false, waterEffect);
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.09f, invItem);
					this.SubtractBullets(1, invItem);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.gc.audioHandler.Play(this.agent, "WaterPistolFire");
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				}
				case "LeafBlower":
					bullet = this.spawnBullet(bulletStatus.LeafBlower, invItem, bulletNetID, false);
					// LeafBlower and ResearchGun bullets ask for continuous trigger-stay contact.
					bullet.needsOnTriggerStay = true;
					if (this.gc.serverPlayer)
					{
						this.gc.spawnerMain.SpawnDanger(this.agent, "Minor", "Huge");
					}
					this.SetWeaponCooldown(0.05f, invItem);
					this.SubtractBullets(1, invItem);
					this.SpawnGunNoise(invItem, silenced);
					if (this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.ScreenBump(2f, 10, this.agent);
					}
					this.PlayLoopingFireSound("LeafBlower");
					this.agent.StartCoroutine(this.agent.StartedFire(bullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				// ResearchGun spends no ammo and makes no noise.
				case "ResearchGun":
					bullet = this.spawnBullet(bulletStatus.ResearchGun, invItem, bulletNetID, false);
					bullet.needsOnTriggerStay = true;
					this.SetWeaponCooldown(0.05f, invItem);
					this.PlayLoopingFireSound("ResearchGun");
					this.agent.StartCoroutine(this.agent.StartedFire(bullet.bulletType));
					this.gc.alienFX.FireGun(this.agent);
					this.gc.playerControl.Vibrate(this.agent.isPlayer, 0.1f, 0.075f);
					break;
				// The oil container spawns no bullet and uses the item directly.
				case "OilContainer":
					invItem.UseItem();
					this.SetWeaponCooldown(0.05f, invItem);
					break;
			}
			// Recoil needs a nonzero gunKnockback and a spawned bullet. It applies when the agent
			// has KnockbackMore or the weapon's knockback is 30 or more, and neither KnockbackLess
			// trait is present. The push direction is the bullet's facing turned by 270 degrees.
			if (invItem.gunKnockback != 0 && bullet != null)
			{
				if ((this.agent.statusEffects.hasTrait("KnockbackMore") || invItem.gunKnockback >= 30) && !this.agent.statusEffects.hasTrait("KnockbackLess") && !this.agent.statusEffects.hasTrait("KnockbackLess2"))
				{
					Vector3 bulletAngles = bullet.tr.eulerAngles;
					Quaternion knockbackRotation = Quaternion.Euler(bulletAngles.x, bulletAngles.y, bulletAngles.z + 270f);
					this.agent.movement.KnockBackBullet(knockbackRotation, invItem.gunKnockback, true, (PlayfieldObject)null);
				}
			}
			// Restarts whatever the container Animator is playing before the recoil clip is
			// chosen. OilContainer and WaterCannon use a different clip for the first shot than
			// for later ones, keyed on firstShotCompleted.
			this.gunContainerAnim.Play(string.Empty, -1, 0f);
			if (invItem.invItemName == "OilContainer")
			{
				if (!this.firstShotCompleted)
				{
					this.gunContainerAnim.Play("Item-Push");
				}
				else
				{
					this.gunContainerAnim.Play("Item-Push-2");
				}
			}
			else if (invItem.invItemName == "WaterCannon")
			{
				if (!this.firstShotCompleted)
				{
					this.gunContainerAnim.Play("GunForward-1");
				}
				else
				{
					this.gunContainerAnim.Play("GunForward-2");
				}
			}
			else
			{
				this.gunContainerAnim.Play("Gun-Shoot", -1, 0f);
			}
			this.shootAnimPlaying = true;
			// The GunKnockback trait adds a fixed 300 push on every shot, on top of any weapon
			// recoil.
			if (this.agent.statusEffects.hasTrait("GunKnockback"))
			{
				this.agent.movement.KnockBack(this.go, 300f, null);
			}
			// Only local players count toward the GunsUsed stat, and items in NotRealWeapons are
			// excluded.
			if (this.agent.isPlayer > 0 && this.agent.localPlayer && !invItem.Categories.Contains("NotRealWeapons"))
			{
				this.gc.stats.AddToStat(this.agent, "GunsUsed", true);
			}
		}
		// Set on every call that gets past the early returns, including shots refused for lack of
		// ammo; RevertAllVars clears it again.
		if (!this.firstShotCompleted)
		{
			this.firstShotCompleted = true;
		}
	}

	/// <summary>
	/// Noise is raised only on the server, and only when the shot is not silenced either by the
	/// item or by the argument.
	/// </summary>
	private void SpawnGunNoise(InvItem invItem, bool silenced)
	{
		if (!invItem.contents.Contains("Silencer") && !silenced && this.gc.serverPlayer)
		{
			this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 2f, (PlayfieldObject)null, (string)null, this.agent);
		}
	}

	/// <summary>
	/// Called on every shot of a continuous weapon. It cuts any "End" tail and starts "Fire" only
	/// when neither "Fire" nor "Loop" is already playing, so repeated calls do not restart the
	/// sound.
	/// </summary>
	private void PlayLoopingFireSound(string soundName)
	{
		if (this.gc.audioHandler.IsPlaying(this.agent, soundName + "End"))
		{
			this.gc.audioHandler.Stop(this.agent, soundName + "End");
		}
		if (!this.gc.audioHandler.IsPlaying(this.agent, soundName + "Fire") && !this.gc.audioHandler.IsPlaying(this.agent, soundName + "Loop"))
		{
			this.gc.audioHandler.Play(this.agent, soundName + "Fire");
		}
	}

	/// <summary>
	/// Clears the flag that Shoot sets when it starts the recoil animation.
	/// </summary>
	public void stopShootAnim()
	{
		this.shootAnimPlaying = false;
	}

	/// <summary>
	/// Makes the gun visible. Renderers, sprites and arm alpha are configured only when the gun is
	/// currently hidden, but every call restarts the 4 s visibility countdown. visibleGun records
	/// the equipped weapon rather than myGun, and GunUpdate hides the gun as soon as the equipped
	/// weapon differs from it.
	/// </summary>
	public void ShowGun(InvItem myGun)
	{
		if (!this.meshRenderer.enabled)
		{
			bool specialGun = false;
			// A special ability with a special melee texture swaps arm 2 to its "Melee2" sprite
			// once. didSetArm2SpriteSpecial prevents repeats until RevertAllVars clears it, and
			// the sprite is forced to white.
			if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
			{
				if (!this.didSetArm2SpriteSpecial)
				{
					this.arm2Sprite.SetSprite(this.arm2Sprite.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee2"));
					this.didSetArm2SpriteSpecial = true;
				}
				if (this.arm2Sprite.color != Color.white)
				{
					this.arm2Sprite.color = Color.white;
				}
			}
			// WaterCannon hides the gun arm 1 and shows a "Clear" gun sprite, and usingSpecialGun
			// lets GunUpdate hide it early on remote machines.
			if (myGun.invItemName == "WaterCannon")
			{
				this.meshRenderer.enabled = true;
				this.meshRendererArm1.enabled = false;
				this.meshRendererArm2.enabled = true;
				specialGun = true;
				this.usingSpecialGun = true;
			}
			else
			{
				this.meshRenderer.enabled = true;
				this.meshRendererArm1.enabled = true;
				this.meshRendererArm2.enabled = true;
			}
			this.gunAnim.enabled = true;
			this.gunContainerAnim.enabled = true;
			// The body arms are faded to alpha 0 while the gun arms take their place; for the
			// WaterCannon only body arm 2 is faded.
			Color32 color = this.agent.agentHitboxScript.arm1.color;
			if (!specialGun)
			{
				this.agent.agentHitboxScript.arm1.color = new Color32(color.r, color.g, color.b, 0);
			}
			color = this.agent.agentHitboxScript.arm2.color;
			this.agent.agentHitboxScript.arm2.color = new Color32(color.r, color.g, color.b, 0);
			if (specialGun)
			{
				this.gunSprite.SetSprite(this.gunSprite.GetSpriteIdByName("Clear"));
			}
			else
			{
				this.gunSprite.SetSprite(this.gunSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName));
			}
		}
		this.visibleTime = 4f;
		this.visibleGun = this.agent.inventory.equippedWeapon;
	}

	/// <summary>
	/// Hides the gun and gives the body arms their alpha back: the leg's alpha while the agent is
	/// invisible, and 255 otherwise. It always clears the visibility countdown, even when the gun
	/// was already hidden.
	/// </summary>
	public void HideGun()
	{
		if (this.meshRenderer.enabled)
		{
			this.meshRenderer.enabled = false;
			this.meshRendererArm1.enabled = false;
			this.meshRendererArm2.enabled = false;
			this.gunAnim.enabled = false;
			this.gunContainerAnim.enabled = false;
			this.usingSpecialGun = false;
			if (this.agent.invisible || this.agent.rogueVisionInvisible)
			{
				Color32 color = this.agent.agentHitboxScript.arm1.color;
				Color32 color2 = this.agent.agentHitboxScript.leg1.color;
				this.agent.agentHitboxScript.arm1.color = new Color32(color.r, color.g, color.b, color2.a);
				color = this.agent.agentHitboxScript.arm2.color;
				this.agent.agentHitboxScript.arm2.color = new Color32(color.r, color.g, color.b, color2.a);
			}
			else
			{
				Color32 color3 = this.agent.agentHitboxScript.arm1.color;
				this.agent.agentHitboxScript.arm1.color = new Color32(color3.r, color3.g, color3.b, byte.MaxValue);
				color3 = this.agent.agentHitboxScript.arm2.color;
				this.agent.agentHitboxScript.arm2.color = new Color32(color3.r, color3.g, color3.b, byte.MaxValue);
			}
			// A controllable player's body turns to the gun container's angle, so it keeps facing
			// where it last aimed. This happens only once loading is complete, when the player is
			// not frozen or under a box, and when noRotate is off.
			if (this.agent.isPlayer > 0 && this.gc.loadCompleteReally && !this.agent.outOfControl && !this.agent.frozen && !this.agent.underBox && !this.noRotate)
			{
				this.agent.tr.rotation = Quaternion.Euler(0f, 0f, this.gunContainerTr.eulerAngles.z);
			}
		}
		this.visibleTime = 0f;
		this.visibleGun = null;
	}

	/// <summary>
	/// Returns an aim angle in degrees from the stick, measured counterclockwise from +X. A stick
	/// magnitude m below 0.19 counts as zero; above it, the stick is rescaled to (m - 0.19) / 0.81,
	/// so m = 0.5 becomes about 0.38. Confusion inverts the stick. isPlayer must be 1 or more,
	/// because it indexes the axis arrays.
	/// </summary>
	public float FindWeaponAngleGamepad()
	{
		float deadZone = 0.19f;
		float axisX = this.gc.playerControl.heldAxisX[this.agent.isPlayer - 1];
		float axisY = this.gc.playerControl.heldAxisY[this.agent.isPlayer - 1];
		Vector2 stick = new Vector2(axisX, axisY);
		if (stick.magnitude < deadZone)
		{
			stick = Vector2.zero;
		}
		else
		{
			stick = stick.normalized * ((stick.magnitude - deadZone) / (1f - deadZone));
		}
		if (this.agent.statusEffects.hasStatusEffect("Confused"))
		{
			stick = new Vector2(-stick.x, -stick.y);
		}
		// Atan2(x, y) measures clockwise from up, so -angle + 90 converts it: stick up (0, 1)
		// gives 90 and stick right (1, 0) gives 0.
		float stickAngle = Mathf.Atan2(stick.x, stick.y);
		// The check uses the rescaled magnitude, so the raw stick must reach about 0.344 (0.19 +
		// 0.19 * 0.81) before aiming follows it; below that, the body's facing is returned.
		if (stick.magnitude >= deadZone)
		{
			return -stickAngle * 57.29578f + 90f;
		}
		return this.agent.tr.eulerAngles.z;
	}

	/// <summary>
	/// Coroutine that waits 0.3 s of scaled time and then runs a normal weapon attack check.
	/// </summary>
	public IEnumerator CheckAttackDelay()
	{
		yield return new WaitForSeconds(0.3f);
		this.CheckAttack(false);
		yield break;
	}

	/// <summary>
	/// Runs one attack attempt for the weapon or the special ability. A local player is blocked
	/// while any GUI layer is busy, and hovering over an interface blocks only keyboard play. The
	/// attempt also needs an item, a living agent, an expired cooldown, no menu unless in
	/// multiplayer, an unpaused game or an active freeze frame, and no visible melee swing.
	/// </summary>
	public void CheckAttack(bool specialAbility = false)
	{
		bool canAttack = true;
		InvItem invItem = null;
		if (specialAbility)
		{
			invItem = this.agent.inventory.equippedSpecialAbility;
		}
		else
		{
			invItem = this.agent.inventory.equippedWeapon;
		}
		if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer && (((this.mainGUI.overInterface || this.worldSpaceGUI.overInterface) && this.agent.controllerType == "Keyboard") || this.mainGUI.showingTarget || this.worldSpaceGUI.openedObjectButtons || this.worldSpaceGUI.preventClicks || this.mainGUI.showingInterface || this.mainGUI.preventClicks || this.mainGUI.invInterface.thrownItem != null || this.mainGUI.invInterface.draggedInvItem != null || this.agent.isOperating))
		{
			canAttack = false;
		}
		if (canAttack && invItem != null && !this.agent.dead && this.agent.weaponCooldown <= 0f && (!this.gc.mainGUI.menuGUI.onMenu || this.gc.multiplayerMode) && (Time.timeScale != 0f || this.gc.freezeFrame != -1f) && !this.agent.melee.meshRendererMelee.enabled)
		{
			if (invItem.itemType == "WeaponProjectile")
			{
				this.Shoot(specialAbility, false);
				// Attempting the attack ends limited invisibility, unless the agent is in
				// super-special mode or has the FailedAttacksDontEndCamouflage trait.
				if (!this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage"))
				{
					this.agent.statusEffects.RemoveInvisibleLimited();
				}
			}
			else if (invItem.itemType == "WeaponThrown")
			{
				// If throwing raises an exception, the agent re-equips its fist, so it is not left
				// holding an unusable thrown weapon.
				try
				{
					Item item = this.agent.inventory.ThrowWeapon(true, specialAbility, 0f, string.Empty);
				}
				catch
				{
					this.agent.inventory.EquipWeapon(this.agent.inventory.fist, false);
				}
				if (!this.agent.oma.superSpecialAbility && !this.agent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage"))
				{
					this.agent.statusEffects.RemoveInvisibleLimited();
				}
			}
			// Any attack that passes the gates leaves the box, whatever the item type turned out
			// to be.
			this.agent.statusEffects.ExitBox(false);
		}
	}

	/// <summary>
	/// Throws the item the inventory interface has armed, under the same GUI, cooldown and pause
	/// gates as attacks. Items that cannot stack, and any weapon, are thrown and then removed from
	/// the inventory; stackable items are thrown with the stack flag set instead.
	/// </summary>
	public void ThrowItem()
	{
		if (this.mainGUI.invInterface.thrownItem != null && !this.mainGUI.overInterface && !this.worldSpaceGUI.overInterface && !this.mainGUI.showingTarget && !this.worldSpaceGUI.openedObjectButtons && !this.worldSpaceGUI.preventClicks && !this.mainGUI.showingInterface && !this.mainGUI.preventClicks && !this.agent.dead && this.agent.weaponCooldown <= 0f && (!this.gc.mainGUI.menuGUI.onMenu || this.gc.multiplayerMode) && (Time.timeScale != 0f || this.gc.freezeFrame != -1f) && !this.agent.melee.meshRendererMelee.enabled && !this.agent.isOperating)
		{
			InvItem thrownItem = this.mainGUI.invInterface.thrownItem;
			if ((!thrownItem.stackable && !thrownItem.stackableContents) || thrownItem.itemType == "WeaponProjectile" || thrownItem.itemType == "WeaponMelee")
			{
				this.agent.inventory.ThrowItem(thrownItem, false);
				this.agent.inventory.DestroyItem(thrownItem);
			}
			else
			{
				this.agent.inventory.ThrowItem(thrownItem, true);
			}
			// justThrewItem stops the same press from starting a rapid-fire hold in GunUpdate, and
			// it is cleared when the attack button is released.
			this.mainGUI.invInterface.justThrewItem = true;
		}
	}

	public void TargetObject()
	{
		// Diagnostic log of every gate that the check below reads. Any exception while building
		// the message is swallowed, so logging can never stop the targeting.
		if (this.agent.localPlayer && this.mainGUI.showingTarget)
		{
			try
			{
				Debug.Log(string.Concat(new object[]
				{
					"TargetObject: ",
					this.agent,
					" - ",
					this.mainGUI.overInterface,
					" - ",
					this.worldSpaceGUI.overInterface,
					" - ",
					this.worldSpaceGUI.openedObjectButtons,
					" - ",
					this.worldSpaceGUI.preventClicks,
					" - ",
					this.mainGUI.showingInterface,
					" - ",
					this.mainGUI.preventClicks,
					" - ",
					this.agent.weaponCooldown,
					" - ",
					this.agent.melee.meshRendererMelee.enabled,
					" - ",
					this.agent.isOperating,
					" - ",
					this.agent.target.playfieldObject,
					" - ",
					this.mainGUI.targetObject,
					" - ",
					this.mainGUI.targetItem
				}));
			}
			catch
			{
			}
		}
		// Unlike CheckAttack, an open menu blocks targeting even in multiplayer.
		if (this.mainGUI.showingTarget && !this.mainGUI.overInterface && !this.worldSpaceGUI.overInterface && !this.worldSpaceGUI.openedObjectButtons && !this.worldSpaceGUI.preventClicks && !this.mainGUI.showingInterface && !this.mainGUI.preventClicks && !this.agent.dead && this.agent.weaponCooldown <= 0f && !this.gc.mainGUI.menuGUI.onMenu && (Time.timeScale != 0f || this.gc.freezeFrame != -1f) && !this.agent.melee.meshRendererMelee.enabled && !this.agent.isOperating)
		{
			// Combines the selected object, or else the selected item, with the targeted playfield
			// object, and plays CantDo when the combine is refused. With no object under the
			// target, CantDo plays unless the cursor's background shows the green colour, and with
			// no target at all it always plays.
			if (this.agent.target != null)
			{
				if (this.agent.target.playfieldObject != null)
				{
					if (this.mainGUI.targetObject != null)
					{
						if (!this.mainGUI.targetObject.TargetObject(this.agent.target.playfieldObject, "Combine"))
						{
							this.gc.audioHandler.Play(this.agent, "CantDo");
						}
					}
					else if (this.mainGUI.targetItem != null && !this.mainGUI.targetItem.TargetObject(this.agent.target.playfieldObject, "Combine"))
					{
						this.gc.audioHandler.Play(this.agent, "CantDo");
					}
				}
				else if (this.agent.mainGUI.invInterface.cursorTextBackgroundImage2.color != this.agent.mainGUI.invInterface.backgroundColorGreen)
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
			}
			else
			{
				this.gc.audioHandler.Play(this.agent, "CantDo");
			}
		}
	}

	/// <summary>
	/// Per-frame input and timer step. pressedFire and heldFire are cleared first, so they only
	/// describe this frame. Death is read from the synced state on the server and from the agent's
	/// own flag on clients.
	/// </summary>
	public void GunUpdate()
	{
		bool attackPressed = false;
		bool specialAttack = false;
		this.pressedFire = false;
		this.heldFire = false;
		bool isDead = this.agent.oma._dead;
		if (!this.gc.serverPlayer)
		{
			isDead = this.agent.dead;
		}
		if (this.agent.isPlayer > 0 && this.agent.localPlayer)
		{
			// A fresh press fires, and starts a hold only for rapid-fire weapons when no thrown
			// item is armed or was just thrown. Releasing ends the hold. A continued hold re-fires
			// every frame and marks heldFire, which spawnBullet reads as spray.
			if (this.gc.playerControl.keyCheck(buttonType.Attack, this.agent) && !this.agent.ghost)
			{
				attackPressed = true;
				this.holdingAttack = false;
				this.pressedFire = true;
				if (this.agent.inventory.equippedWeapon.rapidFire && this.mainGUI.invInterface.thrownItem == null && !this.mainGUI.invInterface.justThrewItem)
				{
					this.holdingAttack = true;
				}
			}
			else if (this.gc.playerControl.releasedAttack[this.agent.isPlayer - 1])
			{
				this.holdingAttack = false;
				this.mainGUI.invInterface.justThrewItem = false;
			}
			else if (this.agent.inventory.equippedWeapon != null && this.agent.inventory.equippedWeapon.rapidFire && this.holdingAttack && !this.mainGUI.showingTarget && this.gc.playerControl.keyCheckHeld(buttonType.Attack, this.agent))
			{
				this.heldFire = true;
				attackPressed = true;
			}
			// The special-ability button mirrors the attack button. Pressing it with an empty
			// projectile special plays CantDo instead, and releasing a held rapid-fire special
			// also hides the gun.
			if (this.agent.agentInvDatabase.equippedSpecialAbility != null && this.agent.agentInvDatabase.equippedSpecialAbility.isWeapon)
			{
				if (this.gc.playerControl.keyCheck(buttonType.SpecialAbility, this.agent) && !this.agent.ghost)
				{
					if (this.agent.agentInvDatabase.equippedSpecialAbility.invItemCount == 0 && this.agent.agentInvDatabase.equippedSpecialAbility.weaponCode == weaponType.WeaponProjectile)
					{
						this.gc.audioHandler.Play(this.agent, "CantDo");
					}
					else
					{
						attackPressed = true;
						this.holdingAttackSpecial = false;
						specialAttack = true;
						if (this.agent.agentInvDatabase.equippedSpecialAbility.rapidFire)
						{
							this.holdingAttackSpecial = true;
						}
					}
				}
				else if (this.gc.playerControl.releasedSpecialAbility[this.agent.isPlayer - 1])
				{
					if (this.holdingAttackSpecial)
					{
						this.holdingAttackSpecial = false;
						this.HideGun();
					}
				}
				else if (this.agent.agentInvDatabase.equippedSpecialAbility.rapidFire && this.holdingAttackSpecial && !this.mainGUI.showingTarget && this.agent.agentInvDatabase.equippedSpecialAbility.invItemCount > 0 && this.gc.playerControl.keyCheckHeld(buttonType.SpecialAbility, this.agent))
				{
					this.heldFire = true;
					specialAttack = true;
					attackPressed = true;
				}
			}
			// The keyboard throw marker appears only when the mouse is farther away than the
			// thrown weapon's throwDistance. It is placed throwDistance from the agent toward the
			// mouse, and its rotation is zeroed so only its position follows the aim.
			if (this.thrownItemTarget != null)
			{
				if (this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown && !this.agent.mainGUI.showingTarget && this.agent.controllerType == "Keyboard" && !isDead && !this.gc.cinematic && !this.gc.menuGUI.onMenu && Time.timeScale != 0f && !this.agent.mainGUI.showingInterface && this.agent.inventory.equippedWeapon.throwDistance < Vector2.Distance(this.agent.tr.position, this.mainGUI.agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition)))
				{
					this.thrownItemTarget.SetActive(true);
					this.thrownItemTargetTr.position = this.agent.tr.position;
					this.thrownItemTargetMovement.RotateToMouseTr(this.mainGUI.agent.agentCamera.actualCamera);
					this.thrownItemTargetMovement.MoveForwardTransform(this.agent.inventory.equippedWeapon.throwDistance);
					this.thrownItemTargetTr.eulerAngles = Vector3.zero;
				}
				else if (this.thrownItemTarget.activeSelf)
				{
					this.thrownItemTarget.SetActive(false);
				}
			}
		}
		// On a remote machine, a special gun such as the WaterCannon is hidden once visibleTime
		// falls below 3.94, which is about 0.06 s after its last ShowGun.
		if (this.gc.multiplayerMode && !this.agent.localPlayer && this.visibleTime < 3.94f && this.gunAnim.enabled && this.usingSpecialGun)
		{
			this.HideGun();
		}
		// dontAttackOneFrame suppresses this frame's attack, and GunLateUpdate clears it, so
		// setting it between the two drops exactly one frame.
		if (this.dontAttackOneFrame)
		{
			attackPressed = false;
		}
		if (attackPressed)
		{
			// The gun's check runs before melee's, and melee is skipped on the first press after a
			// weapon switch. A special melee check also needs CanSpecialAttack to return something
			// other than null.
			if (!specialAttack)
			{
				this.CheckAttack(false);
				if (!this.justSwitchedWeapon)
				{
					this.agent.melee.CheckAttack(false);
				}
			}
			else
			{
				this.CheckAttack(true);
				if (!this.justSwitchedWeapon && this.agent.statusEffects.CanSpecialAttack(true) != null)
				{
					this.agent.melee.CheckAttack(true);
				}
			}
			this.justSwitchedWeapon = false;
			if (this.mainGUI.invInterface.thrownItem != null)
			{
				this.ThrowItem();
			}
			if (this.agent.target != null)
			{
				this.TargetObject();
			}
		}
		// The cooldown can end slightly below zero; CheckAttack only needs it to be 0 or less.
		if (this.agent.weaponCooldown > 0f)
		{
			this.agent.weaponCooldown -= Time.deltaTime;
		}
		// The gun is hidden when the countdown ends, when the equipped weapon changes, or when an
		// NPC or out-of-control agent is in any goal other than Battle, Flee or RobotFollow.
		if (this.visibleTime > 0f)
		{
			this.visibleTime -= Time.deltaTime;
			if (this.visibleTime <= 0f || this.agent.inventory.equippedWeapon != this.visibleGun || ((this.agent.isPlayer == 0 || this.agent.outOfControl) && this.agent.mostRecentGoalCode != goalType.Battle && this.agent.mostRecentGoalCode != goalType.Flee && this.agent.mostRecentGoalCode != goalType.RobotFollow))
			{
				this.HideGun();
			}
		}
		// Non-keyboard controllers keep the targeting cursor on the target every frame and use the
		// Interact button for throwing and targeting.
		if (this.agent.target != null && this.agent.controllerType != "Keyboard")
		{
			this.mainGUI.invInterface.TargetAnywhere(this.agent.target.tr.position, attackPressed);
		}
		if (!this.agent.ghost && this.agent.controllerType != "Keyboard" && !this.mainGUI.showingInterface)
		{
			if (this.mainGUI.invInterface.thrownItem != null && this.gc.playerControl.keyCheck(buttonType.Interact, this.agent))
			{
				this.ThrowItem();
			}
			if (this.agent.target != null && !this.agent.mainGUI.showingInterface && this.gc.playerControl.keyCheck(buttonType.Interact, this.agent) && !this.agent.mainGUI.justClosedInventory && !this.agent.worldSpaceGUI.justClosedObjectButtons)
			{
				this.TargetObject();
				this.mainGUI.invInterface.TargetAnywhere(this.agent.target.tr.position, true);
			}
		}
		// Both timers stop increasing at their caps, 5 s and 1 s, so they never grow without
		// bound; the 0.4 s spray check needs nothing above 1.
		if (this.timeSinceLastExtendedFire < 5f)
		{
			this.timeSinceLastExtendedFire += Time.deltaTime;
		}
		if (this.timeSinceLastBulletSpawn < 1f)
		{
			this.timeSinceLastBulletSpawn += Time.deltaTime;
		}
		if (this.fleeingAndCanFire > 0f)
		{
			this.fleeingAndCanFire -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Disables this component once the agent is dead. Otherwise, while the brain is active, the
	/// gun is shown and time is running, it aims and then nudges the gun's z 0.0001 to one side of
	/// the agent sprite: greater when the angle is in [22.5, 157.5), smaller otherwise, so the draw
	/// order against the body flips with the aim.
	/// </summary>
	public void GunLateUpdate()
	{
		if (this.agent.objectMultAgent._dead)
		{
			base.enabled = false;
		}
		else if (this.agent.brain.active && this.meshRenderer.enabled && Time.timeScale != 0f)
		{
			this.AimGun();
			Vector3 eulerAngles = this.tr.eulerAngles;
			Vector3 position = this.tr.position;
			if (eulerAngles.z >= 22.5f && eulerAngles.z < 157.5f)
			{
				this.tr.position = new Vector3(position.x, position.y, this.agent.objectSprite.tr.position.z + 0.0001f);
			}
			else
			{
				this.tr.position = new Vector3(position.x, position.y, this.agent.objectSprite.tr.position.z - 0.0001f);
			}
		}
		this.dontAttackOneFrame = false;
	}

	public Bullet bulletPrefab;

	private GameController gc;

	public Agent agent;

	public Transform tr;

	public GameObject go;

	public Movement movement;

	public MeshRenderer meshRenderer;

	public MeshRenderer meshRendererArm1;

	public MeshRenderer meshRendererArm2;

	public tk2dSprite gunSprite;

	public tk2dSprite arm1Sprite;

	public tk2dSprite arm2Sprite;

	public Renderer gunSpriteRenderer;

	public Renderer arm1SpriteRenderer;

	public Renderer arm2SpriteRenderer;

	public Material gunOff;

	public Material arm1Off;

	public Material arm2Off;

	public Material gunLightUp;

	public Material arm1LightUp;

	public Material arm2LightUp;

	public Transform arm1Tr;

	public Transform arm2Tr;

	public MainGUI mainGUI;

	public WorldSpaceGUI worldSpaceGUI;

	public Animator gunAnim;

	public Animator gunContainerAnim;

	public Transform gunContainerTr;

	public Transform gunContainer2Tr;

	public Movement gunContainerMovement;

	public GameObject thrownItemTarget;

	public Transform thrownItemTargetTr;

	public Movement thrownItemTargetMovement;

	/// <summary>
	/// Seconds until GunUpdate auto-hides the gun; ShowGun sets it to 4.
	/// </summary>
	public float visibleTime;

	/// <summary>
	/// Weapon that was equipped at the last ShowGun; a mismatch with the current weapon hides the
	/// gun.
	/// </summary>
	public InvItem visibleGun;

	/// <summary>
	/// When true, the next attack press skips the melee check; GunUpdate then clears it.
	/// </summary>
	public bool justSwitchedWeapon;

	public bool holdingAttack;

	public bool holdingAttackSpecial;

	public float timeSinceLastExtendedFire;

	/// <summary>
	/// Seconds that a fleeing NPC keeps its last aim after losing its shot; AimGun sets it to 1 and
	/// GunUpdate counts it down.
	/// </summary>
	public float fleeingAndCanFire;

	/// <summary>
	/// Seconds since the last spawnBullet, counted up to 1; a value under 0.4 makes rapid fire
	/// spray.
	/// </summary>
	public float timeSinceLastBulletSpawn;

	public bool stopHoldAttack;

	/// <summary>
	/// Extra degrees added to replicated NPC bullets when nonzero.
	/// </summary>
	public int clientNPCAngle;

	public bool dontAttackOneFrame;

	/// <summary>
	/// Picks between the first-shot and later recoil clips for OilContainer and WaterCannon.
	/// </summary>
	public bool firstShotCompleted;

	public bool pressedFire;

	/// <summary>
	/// True only on frames where a rapid-fire hold re-fired; spawnBullet treats it as spray.
	/// </summary>
	public bool heldFire;

	public bool usingSpecialGun;

	public bool didSetArm2SpriteSpecial;

	/// <summary>
	/// Stops HideGun from turning the body while set.
	/// </summary>
	public bool noRotate;

	public bool shootAnimPlaying;

	/// <summary>
	/// Network IDs for the bullets of one shot, indexed by pellet; when empty, the ID argument is
	/// used instead.
	/// </summary>
	public List<int> bulletNetIDList = new List<int>();

	public Vector3 holdAttackAimPoint;
}
