/*
 * Runs an agent's melee swings and throws: it aims the melee container, sets per-weapon animation,
 * hitbox, lunge and cooldown, and switches between the body's own arms and the melee arm sprites.
 * Attack(PlayfieldObject) and AttackSpecial store a target and pass through CheckAttack, which
 * either queues a repeat while an animation plays or calls Attack(bool). Attack(bool) calls
 * ShowMelee, which enables the rig and starts a one-second failsafe; HideMelee undoes it.
 * MeleeLateUpdate keeps held-item sprites and arm visibility matched to the equipped weapon and
 * special ability. Materials are built once and shared by every instance through gc.spawnerMain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Melee : PlayfieldObject
{
	/// <summary>
	/// Set to 10 by the constructor.
	/// </summary>
	public int defaultDamage;

	public string meleeType;

	/// <summary>
	/// Item of the latest swing, the equipped special ability or weapon as chosen in Attack(bool);
	/// MeleeLateUpdate compares it with the equipped special ability to decide whether the held
	/// item stays visible.
	/// </summary>
	public InvItem invItem;

	public Agent agent;

	/// <summary>
	/// Cleared by HideMelee and RevertAllVars; if it is still true one second after the last
	/// ShowMelee, DisableFailsafe treats the swing as stuck and disables the hitbox.
	/// </summary>
	public bool canDamage;

	/// <summary>
	/// Target handed in by Attack or AttackSpecial. Remote and server-side aiming in Attack(bool)
	/// and Throw turn toward it, falling back to attackPosition when it is null.
	/// </summary>
	public PlayfieldObject attackObject;

	public int meleeState;

	public BoxCollider2D boxCollider2D;

	public Movement movement;

	/// <summary>
	/// Melee rig renderers found in Awake: arm 1 and arm 2 are children 0 and 1 of this object, and
	/// the weapon renderer is the first child of arm 1.
	/// </summary>
	public MeshRenderer meshRendererMelee;

	/// <summary>
	/// First child of the weapon renderer; HideMelee hides it together with the weapon renderer.
	/// </summary>
	public MeshRenderer meshRendererMeleeH;

	public MeshRenderer meshRendererArm1;

	public MeshRenderer meshRendererArm2;

	public tk2dSprite meleeSprite;

	public tk2dSprite arm1Sprite;

	public tk2dSprite arm2Sprite;

	public Renderer meleeSpriteRenderer;

	public Renderer arm1SpriteRenderer;

	public Renderer arm2SpriteRenderer;

	/// <summary>
	/// The body's own arms, taken from the AgentHitbox two levels below the agent. The weapon cases
	/// in Attack(bool) and Throw hide one or both; HideMelee enables both again.
	/// </summary>
	public Renderer realArm1;

	public Renderer realArm2;

	/// <summary>
	/// Sprite of the body's second arm; MeleeLateUpdate swaps it to an item's "Melee" sprite when
	/// that item has specialMeleeTexture.
	/// </summary>
	public tk2dSprite realArm2Sprite;

	/// <summary>
	/// The six off and light-up materials are references to the instances kept on gc.spawnerMain,
	/// so every Melee shares them; Start fills them in.
	/// </summary>
	public Material meleeOff;

	public Material arm1Off;

	public Material arm2Off;

	public Material meleeLightUp;

	public Material arm1LightUp;

	public Material arm2LightUp;

	public Transform meleeTr;

	public Transform arm1Tr;

	public Transform arm2Tr;

	/// <summary>
	/// Animator on the container two levels up; kept disabled except between ShowMelee and
	/// HideMelee.
	/// </summary>
	public Animator meleeContainerAnim;

	public Transform meleeContainerTr;

	public Transform meleeContainer2Tr;

	public Movement meleeContainerMovement;

	public MeleeContainer meleeContainer;

	public MeleeColliders meleeColliders;

	/// <summary>
	/// Set to 100 by ShowMelee and 0 by HideMelee.
	/// </summary>
	public float visibleTime;

	/// <summary>
	/// Item whose sprite ShowMelee put up, or null once HideMelee runs.
	/// </summary>
	public InvItem visibleMelee;

	public MeleeHitbox meleeHitbox;

	/// <summary>
	/// Attack(bool) and Throw clear it, and CheckAttack refuses to attack while it is false
	/// (reading it through agent.melee). Within this class only Start and RevertAllVars set it
	/// true.
	/// </summary>
	public bool canAttackAgain;

	/// <summary>
	/// Set by CheckAttack when an attack request arrives while attackAnimPlaying is true, recording
	/// a queued follow-up; didAttackAgainSpecial records whether that request was a special attack.
	/// </summary>
	public bool didAttackAgain;

	public bool didAttackAgainSpecial;

	/// <summary>
	/// False while a swing holds the agent in place. Most weapon cases clear it, the MeleeMobility
	/// traits restore it, and DisableFailsafe treats it still being false after a second as a stuck
	/// swing.
	/// </summary>
	public bool canMove;

	/// <summary>
	/// True from Throw until HideMelee; ShowMelee uses it to pick the branch with no weapon sprite,
	/// and MeleeLateUpdate uses it to keep held items visible during a throw.
	/// </summary>
	public bool throwing;

	public bool depletedDuringThisAttack;

	public int depletedDuringThisAttackAmount;

	public bool successfullyBackstabbed;

	public bool successfullySleepKilled;

	/// <summary>
	/// Set by Attack(bool) when the backstab checks pass; it replaces the normal swing animation
	/// with the knife stab and is cleared by HideMelee.
	/// </summary>
	public bool mustDoBackstab;

	public GameObject particles;

	public GameObject hitParticles;

	public Transform hitParticlesTr;

	/// <summary>
	/// Set by the two-handed weapon cases and cleared by HideMelee; MeleeLateUpdate reads it when
	/// deciding whether to draw the special ability arm.
	/// </summary>
	public bool twoHandSwing;

	public bool fakeHitAgent;

	/// <summary>
	/// Parallel lists, matched index for index; the constructor and RevertAllVars replace both
	/// together.
	/// </summary>
	public List<GameObject> recentFakeHitObjects;

	public List<float> recentFakeHitObjectTimers;

	public Transform meleeHelperTr;

	/// <summary>
	/// Attack style set per weapon: Fist, Claw, Swing or Stab. Cases that don't assign it, such as
	/// Handcuffs or Blowtorch, keep the value from the previous swing.
	/// </summary>
	public string animClass;

	/// <summary>
	/// Name caches for MeleeLateUpdate: sprites are reassigned only when the relevant item name
	/// differs from the stored one. RevertAllVars empties them so the next update sets the sprites
	/// again.
	/// </summary>
	public string specialEquippedName;

	public string specialAbilityName;

	public string equippedItemName;

	/// <summary>
	/// When true, Attack(bool) treats the swing as a lunge: medium and long lunge become 400, the
	/// animator runs at 0.8 of its speed and swing sounds are skipped. It also lets CheckAttack
	/// accept items that aren't WeaponMelee.
	/// </summary>
	public bool specialLunge;

	/// <summary>
	/// Set by ShowMelee; while it is true CheckAttack queues a request instead of attacking. Within
	/// this class only RevertAllVars clears it.
	/// </summary>
	public bool attackAnimPlaying;

	/// <summary>
	/// Handle of the pending DisableFailsafe; ShowMelee stops it before starting a new one.
	/// </summary>
	private Coroutine disableFailSafeCoroutine;

	/// <summary>
	/// Generation counter raised by each ShowMelee. A failsafe coroutine acts only if the count
	/// still equals the value it captured, so a later swing cancels an earlier check.
	/// </summary>
	private int failSafeCount;

	/// <summary>
	/// Set by ShowMelee so the next MeleeLateUpdate runs its weapon block even for the fist; that
	/// update clears it at the end.
	/// </summary>
	public bool refreshWeapon;

	/// <summary>
	/// Aim point used in place of attackObject when that is null, for remote and client-side
	/// agents.
	/// </summary>
	public Vector3 attackPosition;

	public List<Vector2> attackPositionList = new List<Vector2>();

	/// <summary>
	/// heldItemScale (0.7) sizes ordinary thrown items in hand, diminutiveScale (1.5) is applied on
	/// top when the agent sprite's x scale lies between 0.65 and 0.67, and meleeScale (1.3) sizes
	/// the container during a swing. Awake and RevertAllVars both set these values.
	/// </summary>
	public Vector3 heldItemScale;

	public Vector3 diminutiveScale;

	public Vector3 meleeScale;

	public Melee()
	{
		this.defaultDamage = 10;
		this.attackPositionList = new List<Vector2>();
		this.recentFakeHitObjects = new List<GameObject>();
		this.recentFakeHitObjectTimers = new List<float>();
	}

	/// <summary>
	/// Returns the component to its idle state. It reads agent and agent.agentHitboxScript, so it
	/// must run after Awake. The coroutine handle is dropped without being stopped; a pending
	/// DisableFailsafe keeps running, but with failSafeCount back at 0 it acts only if the counter
	/// matches its captured value again.
	/// </summary>
	public void RevertAllVars()
	{
		this.canDamage = false;
		this.attackObject = null;
		this.attackPosition = Vector3.zero;
		this.attackPositionList = new List<Vector2>();
		this.meleeState = 0;
		this.visibleTime = 0f;
		this.visibleMelee = null;
		this.canAttackAgain = true;
		this.didAttackAgain = false;
		this.didAttackAgainSpecial = false;
		this.canMove = true;
		this.throwing = false;
		this.depletedDuringThisAttack = false;
		this.depletedDuringThisAttackAmount = 0;
		this.successfullyBackstabbed = false;
		this.successfullySleepKilled = false;
		this.mustDoBackstab = false;
		this.twoHandSwing = false;
		this.heldItemScale = new Vector3(0.7f, 0.7f, 1f);
		this.diminutiveScale = new Vector3(1.5f, 1.5f, 1f);
		this.meleeScale = new Vector3(1.3f, 1.3f, 1f);
		this.fakeHitAgent = false;
		this.recentFakeHitObjects = new List<GameObject>();
		this.recentFakeHitObjectTimers = new List<float>();
		this.arm1Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.arm2Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.specialLunge = false;
		this.attackAnimPlaying = false;
		this.refreshWeapon = false;
		// Disables the hitbox and hides both held items so nothing from the previous swing stays
		// on screen.
		this.meleeHitbox.SetDisabled();
		this.agent.agentHitboxScript.heldItem.GetComponent<Renderer>().enabled = false;
		this.agent.agentHitboxScript.heldItem2.GetComponent<Renderer>().enabled = false;
		this.specialEquippedName = string.Empty;
		this.equippedItemName = string.Empty;
		this.specialAbilityName = string.Empty;
		this.disableFailSafeCoroutine = null;
		this.failSafeCount = 0;
	}

	/// <summary>
	/// Finds every part by fixed position in the hierarchy: the agent is five parents up, the
	/// container with its Animator two up, the second container one up, the arms are children 0 and
	/// 1, and the weapon sprite is the first child of arm 1. A different hierarchy throws here or
	/// wires the wrong objects.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.agent = base.transform.parent.transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<Agent>();
		this.movement = base.GetComponent<Movement>();
		this.boxCollider2D = base.GetComponentInChildren<BoxCollider2D>();
		this.meshRendererArm1 = base.transform.GetChild(0).GetComponent<MeshRenderer>();
		this.meshRendererArm2 = base.transform.GetChild(1).GetComponent<MeshRenderer>();
		this.realArm1 = this.agent.transform.GetChild(0).transform.GetChild(0).GetComponent<AgentHitbox>().arm1.GetComponent<Renderer>();
		this.realArm2 = this.agent.transform.GetChild(0).transform.GetChild(0).GetComponent<AgentHitbox>().arm2.GetComponent<Renderer>();
		this.realArm2Sprite = this.realArm2.GetComponent<tk2dSprite>();
		this.meshRendererMelee = this.meshRendererArm1.transform.GetChild(0).GetComponent<MeshRenderer>();
		this.meshRendererMeleeH = this.meshRendererMelee.transform.GetChild(0).GetComponent<MeshRenderer>();
		this.arm1Sprite = base.transform.GetChild(0).GetComponent<tk2dSprite>();
		this.arm2Sprite = base.transform.GetChild(1).GetComponent<tk2dSprite>();
		this.meleeSprite = this.arm1Sprite.transform.GetChild(0).GetComponent<tk2dSprite>();
		this.arm1SpriteRenderer = this.arm1Sprite.GetComponent<Renderer>();
		this.arm2SpriteRenderer = this.arm2Sprite.GetComponent<Renderer>();
		this.meleeSpriteRenderer = this.meleeSprite.GetComponent<Renderer>();
		this.meleeTr = this.arm1Sprite.transform.GetChild(0).transform;
		this.arm1Tr = this.arm1Sprite.transform;
		this.arm2Tr = this.arm2Sprite.transform;
		this.meleeContainerAnim = base.transform.parent.transform.parent.GetComponent<Animator>();
		this.meleeContainerTr = base.transform.parent.transform.parent.transform;
		this.meleeContainer2Tr = base.transform.parent.transform;
		this.meleeContainerMovement = base.transform.parent.transform.parent.GetComponent<Movement>();
		this.meleeContainer = this.meleeContainerTr.GetComponent<MeleeContainer>();
		// The helper is the container's first child; the colliders are child 1 of the second
		// container, and their go field is filled here for later reads such as the failsafe's
		// activeSelf check.
		this.meleeHelperTr = base.transform.parent.transform.parent.transform.GetChild(0).transform;
		this.meleeColliders = this.meleeContainer2Tr.GetChild(1).GetComponent<MeleeColliders>();
		this.meleeColliders.go = this.meleeColliders.gameObject;
		this.meleeHitbox = base.GetComponentInChildren<MeleeHitbox>();
		this.hitParticles = this.arm1Sprite.transform.Find("HitParticles").gameObject;
		this.hitParticlesTr = this.hitParticles.transform;
		this.heldItemScale = new Vector3(0.7f, 0.7f, 1f);
		this.diminutiveScale = new Vector3(1.5f, 1.5f, 1f);
		this.meleeScale = new Vector3(1.3f, 1.3f, 1f);
		this.objectName = "Melee";
		this.playfieldObjectType = "Melee";
		// The animator stays off until ShowMelee enables it.
		this.meleeContainerAnim.enabled = false;
		this.playfieldObjectMelee = this;
		this.isMelee = true;
	}

	/// <summary>
	/// Hides the melee rig and wires the shared materials. The first instance to start builds them,
	/// guarded by setMeleeMaterials, and every instance then copies the references.
	/// </summary>
	private void Start()
	{
		this.canAttackAgain = true;
		this.mainGUI = this.agent.mainGUI;
		this.worldSpaceGUI = this.agent.worldSpaceGUI;
		this.arm1Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.arm2Sprite.color = this.agent.agentHitboxScript.skinColor;
		this.HideMelee();
		this.agent.agentHitboxScript.heldItem.GetComponent<Renderer>().enabled = false;
		this.agent.agentHitboxScript.heldItem2.GetComponent<Renderer>().enabled = false;
		this.canMove = true;
		if (!this.gc.spawnerMain.setMeleeMaterials)
		{
			this.gc.spawnerMain.setMeleeMaterials = true;
			// The off materials are the spawner's agent and item materials themselves, not copies,
			// so setting their shader changes those shared materials; the light-up materials are
			// copies that get lightUpShader.
			this.gc.spawnerMain.meleeArm1Off = this.gc.spawnerMain.agentsMaterial;
			this.gc.spawnerMain.meleeArm2Off = this.gc.spawnerMain.agentsMaterial;
			this.gc.spawnerMain.meleeOff = this.gc.spawnerMain.itemsMaterial;
			this.gc.spawnerMain.meleeArm1Off.shader = this.agent.defaultShader;
			this.gc.spawnerMain.meleeArm2Off.shader = this.agent.defaultShader;
			this.gc.spawnerMain.meleeOff.shader = this.agent.defaultShader;
			this.gc.spawnerMain.meleeArm1LightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.meleeArm1Off);
			this.gc.spawnerMain.meleeArm1LightUp.shader = this.gc.lightUpShader;
			this.gc.spawnerMain.meleeArm2LightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.meleeArm2Off);
			this.gc.spawnerMain.meleeArm2LightUp.shader = this.gc.lightUpShader;
			this.gc.spawnerMain.meleeLightUp = UnityEngine.Object.Instantiate<Material>(this.gc.spawnerMain.meleeOff);
			this.gc.spawnerMain.meleeLightUp.shader = this.gc.lightUpShader;
		}
		this.arm1Off = this.gc.spawnerMain.meleeArm1Off;
		this.arm2Off = this.gc.spawnerMain.meleeArm2Off;
		this.meleeOff = this.gc.spawnerMain.meleeOff;
		this.arm1LightUp = this.gc.spawnerMain.meleeArm1LightUp;
		this.arm2LightUp = this.gc.spawnerMain.meleeArm2LightUp;
		this.meleeLightUp = this.gc.spawnerMain.meleeLightUp;
	}

	/// <summary>
	/// Only writes the agent's cooldown; CheckAttack allows a new attack when it is 0 or less. The
	/// Duster case passes 0.
	/// </summary>
	public void SetWeaponCooldown(float cooldownTime)
	{
		this.agent.weaponCooldown = cooldownTime;
	}

	/// <summary>
	/// Stores the target, then goes through CheckAttack's gates for a normal attack.
	/// </summary>
	public void Attack(PlayfieldObject myAttackObject)
	{
		this.attackObject = myAttackObject;
		this.CheckAttack(false);
	}

	/// <summary>
	/// Same as the normal attack but for the equipped special ability.
	/// </summary>
	public void AttackSpecial(PlayfieldObject myAttackObject)
	{
		this.attackObject = myAttackObject;
		this.CheckAttack(true);
	}

	public void Throw()
	{
		this.Throw(false, null);
	}

	/// <summary>
	/// Plays a throw: shows the rig, hides the gun and one body arm, aims and sends the throw, then
	/// sets a 1 second cooldown and the punch animation at speed 5. Aiming splits three ways: a
	/// local controllable player aims by mouse, target or gamepad; a remote player or an agent on a
	/// non-server client turns to attackObject or attackPosition without sending the throw; any
	/// other agent throws at its opponent, which must be non-null.
	/// </summary>
	public void Throw(bool noMoreLeft, InvItem myItem)
	{
		this.throwing = true;
		this.ShowMelee(false);
		this.canAttackAgain = false;
		this.didAttackAgain = false;
		if (this.agent.gun.visibleGun != null)
		{
			this.agent.gun.HideGun();
		}
		bool specialArm = false;
		// With a special melee texture arm 2 carries the ability sprite, so arm 1 is the one
		// hidden; otherwise arm 2 is hidden.
		if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
		{
			specialArm = true;
		}
		if (specialArm)
		{
			this.realArm1.enabled = false;
		}
		else
		{
			this.realArm2.enabled = false;
		}
		if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
		{
			this.agent.agentSpriteContainer.rotation = Quaternion.identity;
			this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			if (this.agent.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
			{
				this.meleeContainerMovement.RotateToMouseTrOffset(this.agent.agentCamera.actualCamera);
			}
			else if (this.agent.mainGUI.invInterface.thrownItem == null)
			{
				if (this.agent.target.AttackTowardTarget())
				{
					this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.target.transform.eulerAngles.z + 90f);
				}
				else
				{
					this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.gun.FindWeaponAngleGamepad());
				}
			}
			else
			{
				this.meleeContainerMovement.RotateToObjectTr(this.agent.target.gameObject);
				this.agent.mainGUI.invInterface.HideThrownItem();
			}
			this.agent.objectMult.ThrowItem(null, noMoreLeft, myItem);
			// The body turns to the container's final angle so the agent faces the throw.
			this.agent.movement.RotateToAngle(this.meleeContainerTr.eulerAngles.z);
		}
		else if ((this.agent.isPlayer > 0 && !this.agent.outOfControl && !this.agent.localPlayer) || (!this.gc.serverPlayer && !this.agent.localPlayer))
		{
			if (this.attackObject != null)
			{
				this.meleeContainerMovement.RotateToObjectTr(this.attackObject.gameObject);
				this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
			}
			else
			{
				this.meleeContainerMovement.RotateToPositionTr(this.attackPosition);
				this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
			}
		}
		else
		{
			this.agent.agentSpriteContainer.rotation = Quaternion.identity;
			this.agent.agentSpriteTransform.rotation = Quaternion.identity;
			this.meleeContainerMovement.RotateToObjectTr(this.agent.opponent.gameObject);
			this.movement.RotateToObjectTr(this.agent.opponent.gameObject);
			this.agent.objectMult.ThrowItem(this.agent.opponent, noMoreLeft, myItem);
		}
		this.SetWeaponCooldown(1f);
		this.meleeContainerAnim.speed = 5f;
		this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
		this.gc.audioHandler.Play(this.agent, "ThrowItem");
		this.agent.statusEffects.ExitBox(false);
		// Invisibility is reduced when the agent lacks superSpecialAbility, or whenever it has the
		// FailedAttacksDontEndCamouflage trait.
		if (!this.agent.oma.superSpecialAbility || this.agent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage"))
		{
			this.agent.statusEffects.RemoveInvisibleLimited();
		}
	}

	/// <summary>
	/// Performs one swing with the equipped weapon, or with the special ability when specialAbility
	/// is true. Steps run in a fixed order: pick the item, show the rig, aim and broadcast, compute
	/// lunge distances and scale, check for a backstab, apply the per-weapon settings, then adjust
	/// animator speed by traits. Most steps sit in their own try block, so a failure logs a
	/// numbered error and the rest still runs.
	/// </summary>
	public void Attack(bool specialAbility)
	{
		// When testMe2 is set, agents that aren't players don't swing.
		if (this.gc.testMe2 && this.agent.isPlayer == 0)
		{
			return;
		}
		bool canAttack = false;
		InvItem invItem = null;
		try
		{
			this.agent.statusEffects.ExitBox(false);
		}
		catch
		{
			Debug.LogError("Attack Error 1 " + this.agent);
		}
		bool isLunge = false;
		if (this.specialLunge)
		{
			isLunge = true;
		}
		try
		{
			if (specialAbility)
			{
				invItem = this.agent.inventory.equippedSpecialAbility;
			}
			else
			{
				invItem = this.agent.inventory.equippedWeapon;
			}
		}
		catch
		{
			if (this.gc.loadComplete)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 2 ",
					this.agent,
					" - ",
					this.agent.inventory,
					" - ",
					specialAbility
				}));
			}
		}
		// No item found: fall back to the fist, and for a normal attack equip it so later reads of
		// equippedWeapon see the fist.
		if (invItem == null)
		{
			if (this.gc.loadComplete)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 3 ",
					this.agent,
					" - ",
					specialAbility
				}));
			}
			invItem = this.agent.inventory.fist;
			if (!specialAbility)
			{
				this.agent.inventory.equippedWeapon = invItem;
			}
		}
		// A swing needs items left, a special ability, or the fist. Example: a player whose weapon
		// has invItemCount 0 gets ChooseWeapon instead and no swing happens; a non-player in that
		// case simply doesn't swing.
		if (invItem.invItemCount > 0 || specialAbility || invItem.invItemName == "Fist")
		{
			canAttack = true;
		}
		else if (this.agent.isPlayer > 0)
		{
			this.agent.inventory.ChooseWeapon();
			Debug.Log("Melee Broken");
		}
		if (canAttack)
		{
			try
			{
				// ShowMelee comes first because it enables the animator that the weapon cases then
				// play on.
				this.ShowMelee(specialAbility);
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 4 ",
					this.agent,
					" - ",
					specialAbility
				}));
			}
			if (specialAbility)
			{
				this.invItem = this.agent.inventory.equippedSpecialAbility;
			}
			else
			{
				this.invItem = this.agent.inventory.equippedWeapon;
			}
			this.canAttackAgain = false;
			this.didAttackAgain = false;
			PlayfieldObject aimTarget = null;
			// Local controllable player: aim at FindAimTarget's result, or for a special attack at
			// specialAttackAimObject unless that is the agent itself. With no target, keyboard
			// aims at the mouse and gamepad along the target's rotation or the gamepad angle. The
			// swing is then sent with MultAttackMelee and the body copies the container's
			// rotation.
			if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer)
			{
				try
				{
					this.agent.agentSpriteContainer.rotation = Quaternion.identity;
					this.agent.agentSpriteTransform.rotation = Quaternion.identity;
					aimTarget = this.agent.movement.FindAimTarget();
					if (specialAbility && this.agent.statusEffects.specialAttackAimObject != this.agent)
					{
						aimTarget = this.agent.statusEffects.specialAttackAimObject;
					}
					if (this.agent.controllerType == "Keyboard" && !this.gc.sessionDataBig.trackpadMode)
					{
						if (aimTarget != null)
						{
							this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
						}
						else
						{
							this.meleeContainerMovement.RotateToMouseTrOffset(this.agent.agentCamera.actualCamera);
						}
					}
					else if (this.agent.target.AttackTowardTarget())
					{
						if (aimTarget != null)
						{
							this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
						}
						else
						{
							this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.target.transform.eulerAngles.z + 90f);
						}
					}
					else if (aimTarget != null)
					{
						this.meleeContainerMovement.RotateToObjectTr(aimTarget.gameObject);
					}
					else
					{
						this.meleeContainerTr.rotation = Quaternion.Euler(0f, 0f, this.agent.gun.FindWeaponAngleGamepad());
					}
					this.agent.objectMult.MultAttackMelee(aimTarget, specialAbility, isLunge);
					this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
				}
				catch
				{
					Debug.LogError(string.Concat(new object[]
					{
						"Attack Error 5 ",
						this.agent,
						" - ",
						specialAbility,
						" - ",
						this.agent.agentCamera
					}));
				}
			}
			else if ((this.agent.isPlayer > 0 && !this.agent.outOfControl && !this.agent.localPlayer) || (!this.gc.serverPlayer && !this.agent.localPlayer))
			{
				try
				{
					if (this.attackObject != null)
					{
						this.meleeContainerMovement.RotateToObjectTr(this.attackObject.gameObject);
						this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
					}
					else
					{
						this.meleeContainerMovement.RotateToPositionTr(this.attackPosition);
						this.agent.tr.eulerAngles = this.meleeContainerTr.eulerAngles;
					}
					if (this.agent.combat.clientMelee)
					{
						this.agent.objectMult.MultAttackMelee(this.attackObject, specialAbility, isLunge);
					}
				}
				catch
				{
					Debug.LogError(string.Concat(new object[]
					{
						"Attack Error 6 ",
						this.agent,
						" - ",
						specialAbility,
						" - ",
						this.agent.agentCamera
					}));
				}
			}
			else
			{
				// Other agents aim and send the swing only when attackObject is non-null, though
				// the rest of the swing still plays; a lunge turns container and body to
				// combat.chargingAngle instead of to the target.
				try
				{
					if (this.attackObject != null)
					{
						if (isLunge)
						{
							this.meleeContainerMovement.RotateToAngleTransform(this.agent.combat.chargingAngle);
							this.agent.movement.RotateToAngleTransform(this.agent.combat.chargingAngle);
						}
						else
						{
							this.meleeContainerMovement.RotateToObjectTr(this.attackObject.gameObject);
						}
						this.agent.objectMult.MultAttackMelee(this.attackObject, specialAbility, isLunge);
					}
				}
				catch
				{
					Debug.LogError(string.Concat(new object[]
					{
						"Attack Error 7 ",
						this.agent,
						" - ",
						specialAbility,
						" - ",
						this.agent.agentCamera
					}));
				}
			}
			// Base lunge distances passed to KnockForward. A lunge sets medium and long to 400;
			// otherwise LongLunge2 multiplies them by 1.8 (72 and 144) or LongLunge by 1.5 (60 and
			// 120). Paralyzed zeroes all three, and MeleeMobility then halves them, so LongLunge
			// with MeleeMobility gives 10, 30 and 60.
			float shortLunge = 20f;
			float mediumLunge = 40f;
			float longLunge = 80f;
			try
			{
				if (isLunge)
				{
					mediumLunge = 400f;
					longLunge = 400f;
				}
				else if (this.agent.statusEffects.hasTrait("LongLunge2"))
				{
					mediumLunge *= 1.8f;
					longLunge *= 1.8f;
				}
				else if (this.agent.statusEffects.hasTrait("LongLunge"))
				{
					mediumLunge *= 1.5f;
					longLunge *= 1.5f;
				}
				if (this.agent.statusEffects.hasTrait("Paralyzed"))
				{
					mediumLunge = 0f;
					longLunge = 0f;
					shortLunge = 0f;
				}
				if (this.agent.statusEffects.hasTrait("MeleeMobility"))
				{
					if (mediumLunge != 0f)
					{
						mediumLunge /= 2f;
					}
					if (longLunge != 0f)
					{
						longLunge /= 2f;
					}
					if (shortLunge != 0f)
					{
						shortLunge /= 2f;
					}
				}
				// The container is scaled to 1.3 on each swing, or to 1.95 (1.3 times 1.5) when
				// the agent sprite's x scale lies between 0.65 and 0.67.
				this.meleeContainerTr.localScale = this.meleeScale;
				if (this.agent.agentSpriteTransform.localScale.x > 0.65f && this.agent.agentSpriteTransform.localScale.x < 0.67f)
				{
					this.meleeContainerTr.localScale = new Vector3(this.meleeContainerTr.localScale.x * this.diminutiveScale.x, this.meleeContainerTr.localScale.y * this.diminutiveScale.y, 1f);
				}
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 8 ",
					this.agent,
					" - ",
					specialAbility
				}));
			}
			// Backstab check for a local player aiming at an agent: the attacker needs the
			// Backstabber trait; the target must be outside Battle and Flee goals, frozen, or the
			// attacker invisible; HasLOSObjectBehind must be false for the attacker; and the
			// target must be neither sleeping nor dead.
			if (this.agent.isPlayer != 0 && this.agent.localPlayer && aimTarget != null && aimTarget.playfieldObjectAgent != null)
			{
				Agent playfieldObjectAgent = aimTarget.playfieldObjectAgent;
				if (this.agent.statusEffects.hasTrait("Backstabber") && ((playfieldObjectAgent.mostRecentGoalCode != goalType.Battle && playfieldObjectAgent.mostRecentGoalCode != goalType.Flee) || playfieldObjectAgent.frozen || this.agent.invisible) && !playfieldObjectAgent.movement.HasLOSObjectBehind(this.agent) && !playfieldObjectAgent.sleeping && !playfieldObjectAgent.dead)
				{
					// Moves the target's helper 0.64 along its local negative x and sets
					// mustDoBackstab only if that spot does not overlap a wall.
					playfieldObjectAgent.agentHelperTr.localPosition = new Vector3(-0.64f, 0f, 0f);
					if (!this.gc.tileInfo.IsOverlapping(playfieldObjectAgent.agentHelperTr.position, "Wall"))
					{
						playfieldObjectAgent.agentHelperTr.localPosition = Vector3.zero;
						this.mustDoBackstab = true;
					}
				}
			}
			// Set by cases whose animation is chosen after the switch, once the backstab result is
			// known.
			bool swingAnim = false;
			try
			{
				string invItemName = invItem.invItemName;
				switch (invItemName)
				{
				// Fist: werewolves and FleshFeast traits use the claw hit sound. A normal claw
				// swing plays a big or medium claw animation with a 0.08 hitbox and keeps arm 2
				// showing, while a lunge uses the big punch with a 0.16 hitbox. Killer robots
				// lunge the long distance, others medium.
				case "Fist":
				{
					bool pickRandomArm = true;
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					if (this.agent.agentName == "WerewolfB" || this.agent.statusEffects.hasTrait("FleshFeast") || this.agent.statusEffects.hasTrait("FleshFeast2"))
					{
						this.agent.inventory.fist.hitSoundType = "WerewolfSlash";
						if (!isLunge)
						{
							if (this.agent.agentName == "WerewolfB")
							{
								this.meleeContainerAnim.Play("Melee-SwingClawBig", -1, 0f);
							}
							else if (this.agent.statusEffects.hasTrait("FleshFeast") || this.agent.statusEffects.hasTrait("FleshFeast2"))
							{
								this.meleeContainerAnim.Play("Melee-SwingClawMed", -1, 0f);
							}
							this.realArm1.enabled = false;
							pickRandomArm = false;
							this.meleeHitbox.boxColliderDefaultSizeX = 0.08f;
							this.meleeHitbox.boxColliderDefaultSizeY = 0.08f;
							this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
							this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
							this.animClass = "Claw";
						}
						else
						{
							this.meleeContainerAnim.Play("Melee-PunchBig", -1, 0f);
							this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
							this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
							this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
							this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
							this.animClass = "Fist";
						}
					}
					else
					{
						this.agent.inventory.fist.hitSoundType = "Normal";
						this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
						this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
						this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
						this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
						this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
						this.animClass = "Fist";
					}
					if (this.agent.killerRobot)
					{
						this.agent.movement.KnockForward(this.agent.tr.rotation, longLunge, true);
					}
					else
					{
						this.agent.movement.KnockForward(this.agent.tr.rotation, mediumLunge, true);
					}
					this.canMove = false;
					// A special melee texture occupies arm 2, so arm 1 is hidden and no random
					// choice is made.
					if (this.agent.inventory.equippedSpecialAbility != null && this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
					{
						this.realArm1.enabled = false;
						pickRandomArm = false;
					}
					// Otherwise one body arm is hidden at random, from Random.Range(0, 2) giving 0
					// or 1; before loading completes this is skipped and both arms stay shown.
					if (pickRandomArm && this.gc.loadComplete)
					{
						if (UnityEngine.Random.Range(0, 2) == 0)
						{
							this.realArm1.enabled = false;
						}
						else
						{
							this.realArm2.enabled = false;
						}
					}
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponFist");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					break;
				}
				// The small-item cases punch at speed 5 with a 0.16 hitbox and hide arm 2;
				// Handcuffs lunge the medium distance, the hankie and glove the short one.
				case "ChloroformHankie":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, shortLunge, true);
					this.canMove = false;
					this.realArm2.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponSmall");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					this.animClass = "Fist";
					break;
				case "Handcuffs":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, mediumLunge, true);
					this.canMove = false;
					this.realArm2.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponSmall");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					break;
				case "StealingGlove":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, shortLunge, true);
					this.canMove = false;
					this.realArm2.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponSmall");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					this.animClass = "Fist";
					break;
				// Large swing weapons: speed 4, a 0.16 by 0.36 hitbox pulled back 0.03, long
				// lunge, both body arms hidden, and the animation chosen after the switch.
				case "Axe":
				case "BaseballBat":
				case "PlasmaSword":
				case "Shovel":
				case "Sledgehammer":
				case "Sword":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 4f;
					swingAnim = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, longLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					this.realArm2.enabled = false;
					this.twoHandSwing = true;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponLarge");
					}
					this.animClass = "Swing";
					break;
				// Blowtorch plays its short swing directly and never sets swingAnim, and it
				// neither lunges nor clears canMove, so it gets no trail, no backstab stab and no
				// sound here.
				case "Blowtorch":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 4f;
					this.meleeContainerAnim.Play("Melee-SwingShort", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.24f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.realArm1.enabled = false;
					this.realArm2.enabled = false;
					this.twoHandSwing = true;
					break;
				// Chainsaw is a two-handed swing with no lunge and no canMove change; its sound
				// plays even on a lunge.
				case "Chainsaw":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 4f;
					swingAnim = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
					this.realArm1.enabled = false;
					this.realArm2.enabled = false;
					this.twoHandSwing = true;
					this.gc.audioHandler.Play(this.agent, "ChainsawSwing");
					this.hitParticlesTr.localPosition = new Vector3(0f, 0.3f, 0f);
					this.animClass = "Swing";
					break;
				case "Crowbar":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 4f;
					swingAnim = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, longLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					this.realArm2.enabled = false;
					this.twoHandSwing = true;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponLarge");
					}
					this.animClass = "Swing";
					break;
				// Duster has no cooldown and a zero-size hitbox, and plays its own animation at
				// speed 2.
				case "Duster":
					this.SetWeaponCooldown(0f);
					this.meleeContainerAnim.speed = 2f;
					this.meleeContainerAnim.Play("Melee-Dust", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.canMove = false;
					this.realArm1.enabled = false;
					this.gc.audioHandler.Play(this.agent, "ButlerBotClean");
					this.animClass = "Swing";
					break;
				case "FlamingSword":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 4f;
					swingAnim = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, longLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					this.realArm2.enabled = false;
					this.twoHandSwing = true;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponLarge");
					}
					this.animClass = "Swing";
					break;
				// These three items only break, so cooldown, animation, hitbox, lunge and
				// animClass stay as they were.
				case "FlamingHook":
					break;
				case "Jackhammer":
					break;
				// Knife stabs with its own animation and a medium lunge, with hit particles moved
				// 0.3 along x.
				case "Knife":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Knife", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.02f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, mediumLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponSmall");
					}
					this.hitParticlesTr.localPosition = new Vector3(0.3f, 0f, 0f);
					this.animClass = "Stab";
					break;
				case "KnockerMelee":
					break;
				// Baton and wrench are one-handed swings that hide only arm 1; the wrench's hitbox
				// is 0.32 tall and pulled back 0.04.
				case "PoliceBaton":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					swingAnim = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.36f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.03f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, longLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponLarge");
					}
					this.animClass = "Swing";
					break;
				case "Wrench":
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					swingAnim = true;
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.32f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = -0.04f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, longLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponLarge");
					}
					this.animClass = "Swing";
					break;
				// Any other item punches like the fist at speed 5 with a medium lunge, hiding arm
				// 1.
				default:
					this.SetWeaponCooldown(1f);
					this.meleeContainerAnim.speed = 5f;
					this.meleeContainerAnim.Play("Melee-Punch", -1, 0f);
					this.meleeHitbox.boxColliderDefaultSizeX = 0.16f;
					this.meleeHitbox.boxColliderDefaultSizeY = 0.16f;
					this.meleeHitbox.boxColliderDefaultOffsetX = 0f;
					this.meleeHitbox.boxColliderDefaultOffsetY = 0f;
					this.agent.movement.KnockForward(this.agent.tr.rotation, mediumLunge, true);
					this.canMove = false;
					this.realArm1.enabled = false;
					if (!isLunge)
					{
						this.gc.audioHandler.Play(this.agent, "SwingWeaponFist");
					}
					this.hitParticlesTr.localPosition = Vector3.zero;
					this.animClass = "Fist";
					break;
				}
			}
			catch
			{
				Debug.LogError(string.Concat(new object[]
				{
					"Attack Error 9 ",
					this.agent,
					" - ",
					invItem.invItemName
				}));
			}
			// Swing weapons stab with the knife animation when a backstab was found; otherwise
			// they play the short swing and attach a MeleeTrail particle to the hitbox.
			if (swingAnim)
			{
				if (this.mustDoBackstab)
				{
					this.meleeContainerAnim.Play("Melee-Knife", -1, 0f);
					this.hitParticlesTr.localPosition = new Vector3(0.3f, 0f, 0f);
				}
				else
				{
					this.meleeContainerAnim.Play("Melee-SwingShort", -1, 0f);
					this.particles = this.gc.spawnerMain.SpawnParticleEffect("MeleeTrail", this.meleeHitbox.tr.position, 0f);
					this.particles.transform.SetParent(this.meleeHitbox.tr);
					this.particles.transform.localPosition = new Vector3(-0.12f, 0.12f, 0f);
					this.hitParticlesTr.localPosition = new Vector3(0f, 0.3f, 0f);
				}
			}
			// Either MeleeMobility trait lets the agent keep moving during any swing.
			if (this.agent.statusEffects.hasTrait("MeleeMobility") || this.agent.statusEffects.hasTrait("MeleeMobility2"))
			{
				this.canMove = true;
			}
			// The trail is scaled uniformly to the agent sprite's x scale.
			if (this.particles != null)
			{
				float x = this.agent.sprTr.localScale.x;
				this.particles.transform.localScale = new Vector3(x, x, x);
			}
			this.nonLethal = invItem.nonLethal;
			// Speed modifiers don't stack: a lunge multiplies by 0.8, else FastMelee2 by 1.5 or
			// FastMelee by 1.25. Example: a sword at speed 4 becomes 3.2 on a lunge and 6 with
			// FastMelee2.
			if (isLunge)
			{
				this.meleeContainerAnim.speed *= 0.8f;
			}
			else if (this.agent.statusEffects.hasTrait("FastMelee2"))
			{
				this.meleeContainerAnim.speed *= 1.5f;
			}
			else if (this.agent.statusEffects.hasTrait("FastMelee"))
			{
				this.meleeContainerAnim.speed *= 1.25f;
			}
			// Only non-fist swings by a local player count toward the MeleeUsed stat.
			if (this.agent.isPlayer > 0 && this.agent.localPlayer && invItem.invItemName != "Fist")
			{
				this.gc.stats.AddToStat(this.agent, "MeleeUsed", true);
			}
		}
	}

	/// <summary>
	/// Readies the rig for a swing or throw: clears the hitbox's object list, enables the melee
	/// arms, weapon renderer and animator, chooses the weapon sprite and restarts the failsafe.
	/// When specialAbility is true, equippedSpecialAbility must be set.
	/// </summary>
	public void ShowMelee(bool specialAbility)
	{
		InvItem invItem = null;
		this.meleeHitbox.objectList.Clear();
		bool projectileSpecial = false;
		if (specialAbility)
		{
			invItem = this.agent.inventory.equippedSpecialAbility;
			if (this.agent.inventory.equippedSpecialAbility.weaponCode == weaponType.WeaponProjectile)
			{
				projectileSpecial = true;
			}
		}
		else
		{
			invItem = this.agent.inventory.equippedWeapon;
		}
		this.refreshWeapon = true;
		this.attackAnimPlaying = true;
		this.meshRendererMelee.enabled = true;
		this.meshRendererArm1.enabled = true;
		this.meshRendererArm2.enabled = true;
		this.meleeContainerAnim.enabled = true;
		// For a special attack the normally held weapon stays visible.
		if (!specialAbility)
		{
			this.agent.agentHitboxScript.heldItem.GetComponent<Renderer>().enabled = false;
		}
		// Sprite choice, in order: a non-melee item (unless a projectile special or a throw) gets
		// the Clear sprite; an item with specialMeleeTexture uses its "Melee" sprite at 1.5 scale
		// and hides the melee arms; a normal weapon uses its own sprite; the fist, a throw, or a
		// lunge with a thrown or projectile item hides the weapon renderer.
		if (invItem.weaponCode != weaponType.WeaponMelee && !projectileSpecial && !this.throwing)
		{
			this.meleeSprite.SetSprite(this.meleeSprite.GetSpriteIdByName("Clear"));
			this.meleeSprite.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else if (invItem.specialMeleeTexture)
		{
			this.meleeSprite.SetSprite(this.meleeSprite.GetSpriteIdByName(invItem.invItemName + "Melee"));
			this.meshRendererArm1.enabled = false;
			this.meshRendererArm2.enabled = false;
			this.meleeSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
		}
		else if (invItem.invItemName != "Fist" && !this.throwing && (!this.specialLunge || (!(invItem.itemType == "WeaponThrown") && !(invItem.itemType == "WeaponProjectile"))))
		{
			this.meleeSprite.SetSprite(this.meleeSprite.GetSpriteIdByName(invItem.invItemName));
			this.meleeSprite.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			this.meshRendererMelee.enabled = false;
			this.meshRendererMeleeH.enabled = false;
			this.meleeSprite.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		this.visibleTime = 100f;
		this.visibleMelee = invItem;
		// At most one failsafe is pending; the counter lets the coroutine tell whether a newer
		// swing started.
		if (this.disableFailSafeCoroutine != null)
		{
			base.StopCoroutine(this.disableFailSafeCoroutine);
			this.disableFailSafeCoroutine = null;
		}
		this.failSafeCount++;
		this.disableFailSafeCoroutine = base.StartCoroutine(this.DisableFailsafe());
	}

	/// <summary>
	/// Ends the visible swing: hides the rig, enables both body arms and clears the per-swing
	/// flags; attackAnimPlaying and canMove are left unchanged. Unless the agent is bouncy or arena
	/// fighting, its rigidbody's collision detection mode is set to None.
	/// </summary>
	public void HideMelee()
	{
		this.meshRendererMelee.enabled = false;
		this.meshRendererMeleeH.enabled = false;
		this.meshRendererArm1.enabled = false;
		this.meshRendererArm2.enabled = false;
		this.realArm1.enabled = true;
		this.realArm2.enabled = true;
		this.twoHandSwing = false;
		this.visibleTime = 0f;
		this.visibleMelee = null;
		this.throwing = false;
		this.mustDoBackstab = false;
		this.canDamage = false;
		this.meleeContainerAnim.enabled = false;
		if (!this.agent.bouncy && !this.agent.arenaFighting)
		{
			this.agent.rb.collisionDetectionMode = CollisionDetectionMode2D.None;
		}
	}

	/// <summary>
	/// One second after ShowMelee, if no later ShowMelee changed the counter and the swing still
	/// looks active (canDamage set, canMove false, colliders active or weapon visible), it logs an
	/// error and disables the hitbox.
	/// </summary>
	private IEnumerator DisableFailsafe()
	{
		int myFailSafeCount = this.failSafeCount;
		yield return new WaitForSeconds(1f);
		if (myFailSafeCount == this.failSafeCount && (this.canDamage || !this.canMove || this.meleeColliders.go.activeSelf || this.meshRendererMelee.enabled))
		{
			Debug.LogError(string.Concat(new object[]
			{
				"Melee Failsafe Trigger Error: ",
				this.agent,
				" - ",
				this.canDamage,
				" - ",
				this.canMove,
				" - ",
				this.meshRendererMelee.enabled
			}));
			this.meleeHitbox.SetDisabled();
		}
		yield break;
	}

	/// <summary>
	/// Gate for Attack and AttackSpecial. For a local controllable player it first blocks attacks
	/// while the interface holds the pointer or input, an item is being thrown or dragged, the
	/// agent is operating, or the level is HomeBase; pointer-over-interface on keyboard is ignored
	/// during a special lunge.
	/// </summary>
	public void CheckAttack(bool specialAbility)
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
		if (this.agent.isPlayer > 0 && !this.agent.outOfControl && this.agent.localPlayer && (((this.mainGUI.overInterface || this.worldSpaceGUI.overInterface) && !this.specialLunge && this.agent.controllerType == "Keyboard") || this.mainGUI.showingTarget || this.worldSpaceGUI.openedObjectButtons || this.worldSpaceGUI.preventClicks || this.mainGUI.showingInterface || this.mainGUI.preventClicks || this.mainGUI.invInterface.thrownItem != null || this.mainGUI.invInterface.draggedInvItem != null || this.agent.isOperating || this.gc.levelType == "HomeBase"))
		{
			canAttack = false;
		}
		// Then it needs an item, a living agent, cooldown at or below 0, canAttackAgain, no open
		// menu unless in multiplayer, time not stopped with freezeFrame at -1, and a WeaponMelee
		// item or a special lunge. Time.timeScale 0 with freezeFrame other than -1 still passes.
		if (canAttack && invItem != null && !this.agent.dead && this.agent.weaponCooldown <= 0f && this.agent.melee.canAttackAgain && (!this.gc.mainGUI.menuGUI.onMenu || this.gc.multiplayerMode) && !(Time.timeScale == 0f & this.gc.freezeFrame == -1f) && (this.agent.isPlayer <= 0 || !this.agent.mainGUI.showingTarget) && (invItem.itemType == "WeaponMelee" || this.specialLunge))
		{
			// While an animation plays the request is only recorded; otherwise Attack(bool) runs
			// through agent.melee.
			if (this.attackAnimPlaying)
			{
				this.didAttackAgain = true;
				this.didAttackAgainSpecial = specialAbility;
			}
			else
			{
				this.agent.melee.Attack(specialAbility);
			}
		}
	}

	/// <summary>
	/// Keeps held items, arm sprites and container depth in step with the inventory. It is not a
	/// Unity message, so its caller decides how often it runs. A dead agent disables this
	/// component; otherwise it runs only for an active brain in combat, fleeing or on camera, or
	/// before loading fully completes.
	/// </summary>
	public void MeleeLateUpdate()
	{
		if (this.agent.dead)
		{
			base.enabled = false;
			this.agent.agentHitboxScript.heldItemWBRenderer.enabled = false;
		}
		else if ((this.agent.brain.active && (this.agent.inCombat || this.agent.inFleeCombat || this.agent.onCamera)) || !this.gc.loadCompleteReally)
		{
			bool containerPositioned = false;
			// The weapon block runs for any weapon but the fist, or once after ShowMelee through
			// refreshWeapon.
			if (this.agent.inventory.equippedWeapon != this.agent.inventory.fist || this.refreshWeapon)
			{
				Vector3 eulerAngles = this.meleeContainerTr.eulerAngles;
				Vector3 position = this.meleeContainerTr.position;
				// Container depth follows its angle: z from 22.5 up to 202.5 degrees places it
				// 0.0001 above the body sprite's z, any other angle 0.0001 below. Example: 90
				// degrees gives plus 0.0001, 270 gives minus 0.0001.
				if (eulerAngles.z >= 22.5f && eulerAngles.z < 202.5f)
				{
					this.meleeContainerTr.position = new Vector3(position.x, position.y, this.agent.objectSprite.tr.position.z + 0.0001f);
				}
				else
				{
					this.meleeContainerTr.position = new Vector3(this.meleeContainerTr.position.x, this.meleeContainerTr.position.y, this.agent.objectSprite.tr.position.z - 0.0001f);
				}
				containerPositioned = true;
				// The second held item shows a thrown weapon at rest, or the item during a special
				// lunge with a non-melee weapon. Outside a lunge arm 1 is shown; in a lunge with a
				// non-thrown weapon arm 2 and this item are hidden.
				if ((this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown && !this.attackAnimPlaying && !this.throwing) || (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponMelee && this.specialLunge))
				{
					if (!this.specialLunge)
					{
						this.realArm1.enabled = true;
					}
					else if (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown)
					{
						this.realArm2.enabled = false;
					}
					if (this.specialLunge && this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown)
					{
						this.agent.agentHitboxScript.heldItem2Renderer.enabled = false;
					}
					else
					{
						this.agent.agentHitboxScript.heldItem2Renderer.enabled = true;
					}
					// TossItem draws from the object sprite sheet at scale 1; other items use the
					// item sheet at heldItemScale. An empty or null TossItem sprite name leaves
					// the sprite as it was.
					if (this.agent.inventory.equippedWeapon.invItemName == "TossItem")
					{
						this.agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = this.gc.spawnerMain.objectRealsMaterial;
						this.agent.agentHitboxScript.heldItem2.scale = Vector3.one;
					}
					else
					{
						this.agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = this.gc.spawnerMain.itemsMaterial;
						this.agent.agentHitboxScript.heldItem2.scale = this.heldItemScale;
					}
					try
					{
						if (this.agent.inventory.equippedWeapon.invItemName == "TossItem")
						{
							if (this.agent.inventory.equippedWeapon.spriteName != string.Empty && this.agent.inventory.equippedWeapon.spriteName != null)
							{
								this.agent.agentHitboxScript.heldItem2.SetSprite(this.gc.spawnerMain.objectSprites, this.agent.inventory.equippedWeapon.spriteName);
							}
						}
						else
						{
							this.agent.agentHitboxScript.heldItem2.SetSprite(this.gc.spawnerMain.itemSprites, this.agent.inventory.equippedWeapon.spriteName);
						}
					}
					catch
					{
						Debug.LogError("Couldn't SetSprite for " + this.agent.inventory.equippedWeapon.spriteName);
					}
				}
				else
				{
					this.agent.agentHitboxScript.heldItem2Renderer.enabled = false;
				}
				// The main held item shows a melee weapon when no swing is playing or during a
				// throw, or a projectile weapon when no gun is visible or a special gun is in use.
				if ((this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponMelee && (!this.attackAnimPlaying || this.throwing)) || (this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile && (this.agent.gun.visibleGun == null || this.agent.gun.usingSpecialGun)))
				{
					if (this.agent.inventory.equippedWeapon.invItemName != "Fist")
					{
						this.agent.agentHitboxScript.heldItemRenderer.enabled = true;
						if (this.agent.agentHitboxScript.wholeBodyMode == 1 && !this.agent.dead)
						{
							this.agent.agentHitboxScript.heldItemWBRenderer.enabled = true;
						}
						// A special melee texture is drawn on body arm 2 in white and hides arm 1;
						// other weapons use the held-item sprite and keep arm 1. Sprites change
						// only when the name differs from specialEquippedName.
						if (this.agent.inventory.equippedWeapon.specialMeleeTexture)
						{
							if (this.agent.inventory.equippedWeapon.invItemName != this.specialEquippedName)
							{
								this.specialEquippedName = this.agent.inventory.equippedWeapon.invItemName;
								this.realArm2Sprite.color = Color.white;
								this.realArm2Sprite.SetSprite(this.realArm2Sprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName + "Melee"));
								if (this.agent.agentHitboxScript.wholeBodyMode == 1 && !this.agent.dead)
								{
									this.agent.agentHitboxScript.heldItemWB.SetSprite(this.meleeSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName + "Melee"));
								}
							}
							this.realArm1.enabled = false;
						}
						else
						{
							if (this.agent.inventory.equippedWeapon.invItemName != this.specialEquippedName)
							{
								this.specialEquippedName = this.agent.inventory.equippedWeapon.invItemName;
								this.agent.agentHitboxScript.heldItem.SetSprite(this.meleeSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName));
								if (this.agent.agentHitboxScript.wholeBodyMode == 1)
								{
									this.agent.agentHitboxScript.heldItemWB.SetSprite(this.meleeSprite.GetSpriteIdByName(this.agent.inventory.equippedWeapon.invItemName));
								}
							}
							this.realArm1.enabled = true;
						}
						Transform heldItemTR = this.agent.agentHitboxScript.heldItemTR;
						// Projectile offsets: Pistol 0.12 and 0.02, MachineGun 0.08 and 0.02,
						// others 0.16 and 0.08. Facing SW or W mirrors x, rotates 65 degrees and
						// flips the scale; other directions use 295 degrees. The z sits 0.00005
						// above arm 1's.
						if (this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile)
						{
							string invItemName = this.agent.inventory.equippedWeapon.invItemName;
							float offsetX;
							float offsetY;
							switch (invItemName)
							{
							case "Pistol":
								offsetX = 0.12f;
								offsetY = 0.02f;
								break;
							case "MachineGun":
								offsetX = 0.08f;
								offsetY = 0.02f;
								break;
							default:
								offsetX = 0.16f;
								offsetY = 0.08f;
								break;
							}
							if (this.agent.playerDir == "SW" || this.agent.playerDir == "W")
							{
								heldItemTR.localPosition = new Vector3(-offsetX, -offsetY, this.arm1Tr.localPosition.z + 5E-05f);
								heldItemTR.localEulerAngles = new Vector3(0f, 0f, 65f);
								heldItemTR.localScale = new Vector3(-1f, 1f, 1f);
							}
							else
							{
								heldItemTR.localPosition = new Vector3(offsetX, -offsetY, this.arm1Tr.localPosition.z + 5E-05f);
								heldItemTR.localEulerAngles = new Vector3(0f, 0f, 295f);
								heldItemTR.localScale = Vector3.one;
							}
						}
						else
						{
							// Melee weapons sit upright: special textures at the arm at 1.5 scale,
							// others 0.16 up the arm at scale 1.
							heldItemTR.eulerAngles = new Vector3(0f, 0f, 0f);
							if (this.agent.inventory.equippedWeapon.specialMeleeTexture)
							{
								heldItemTR.localPosition = new Vector3(0f, 0f, this.arm1Tr.localPosition.z + 5E-05f);
								heldItemTR.localScale = new Vector3(1.5f, 1.5f, 1f);
							}
							else
							{
								Vector3 armPosition = this.arm1Tr.localPosition;
								heldItemTR.localPosition = new Vector3(0f, 0.16f, armPosition.z + 5E-05f);
								heldItemTR.localScale = Vector3.one;
							}
						}
						// Diminutive agents get 1.5 times the item scale, and non-projectile items
						// move a further 0.08 up.
						Vector3 spriteScale = this.agent.agentSpriteTransform.localScale;
						if (spriteScale.x > 0.65f && spriteScale.x < 0.67f)
						{
							Vector3 itemScale = heldItemTR.localScale;
							heldItemTR.localScale = new Vector3(itemScale.x * this.diminutiveScale.x, itemScale.y * this.diminutiveScale.y, 1f);
							if (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponProjectile)
							{
								Vector3 itemPosition = heldItemTR.localPosition;
								heldItemTR.localPosition = new Vector3(itemPosition.x, itemPosition.y + 0.08f, itemPosition.z);
							}
						}
					}
					else
					{
						this.agent.agentHitboxScript.heldItemRenderer.enabled = false;
						this.realArm1.enabled = true;
					}
				}
				else
				{
					// Outside the held-item case the main held item is hidden unless this.invItem
					// is null or the special ability, and always hidden for a projectile weapon.
					if (this.invItem != this.agent.inventory.equippedSpecialAbility && this.invItem != null)
					{
						this.agent.agentHitboxScript.heldItemRenderer.enabled = false;
					}
					if (this.agent.inventory.equippedWeapon != null && this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile)
					{
						this.agent.agentHitboxScript.heldItemRenderer.enabled = false;
					}
				}
			}
			// A thrown weapon sits 0.16 up arm 2, or 0.32 for TossItem, at scale 1 or 1.5 for
			// diminutive agents, and hides the main held item.
			if (this.agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown)
			{
				Transform heldItem2TR = this.agent.agentHitboxScript.heldItem2TR;
				Vector3 armPosition = this.arm2Tr.localPosition;
				if (this.agent.inventory.equippedWeapon.invItemName == "TossItem")
				{
					heldItem2TR.localPosition = new Vector3(0f, 0.32f, armPosition.z + 5E-05f);
				}
				else
				{
					heldItem2TR.localPosition = new Vector3(0f, 0.16f, armPosition.z + 5E-05f);
				}
				heldItem2TR.localScale = Vector3.one;
				Vector3 spriteScale = this.agent.agentSpriteTransform.localScale;
				if (spriteScale.x > 0.65f && spriteScale.x < 0.67f)
				{
					heldItem2TR.localScale = new Vector3(this.diminutiveScale.x, this.diminutiveScale.y, 1f);
				}
				this.agent.agentHitboxScript.heldItemRenderer.enabled = false;
			}
			// Special ability pass; the container depth is set here when the weapon block didn't
			// run.
			if (this.agent.inventory.equippedSpecialAbility != null)
			{
				if (!containerPositioned)
				{
					Vector3 eulerAngles = this.meleeContainerTr.eulerAngles;
					Vector3 position = this.meleeContainerTr.position;
					if (eulerAngles.z >= 22.5f && eulerAngles.z < 202.5f)
					{
						this.meleeContainerTr.position = new Vector3(position.x, position.y, this.agent.objectSprite.tr.position.z + 0.0001f);
					}
					else
					{
						this.meleeContainerTr.position = new Vector3(this.meleeContainerTr.position.x, this.meleeContainerTr.position.y, this.agent.objectSprite.tr.position.z - 0.0001f);
					}
				}
				// Arm 2 shows the ability's "Melee" sprite ("Melee2" with a thrown weapon) when
				// the ability is melee or projectile, no swing plays or the current one is a
				// one-handed non-ability swing or a throw, and no gun is in use; otherwise arm 2
				// and the second held item are hidden. The sprite is refreshed when the equipped
				// weapon's name changes.
				if (this.agent.inventory.equippedSpecialAbility.specialMeleeTexture)
				{
					if ((this.agent.inventory.equippedSpecialAbility.weaponCode == weaponType.WeaponMelee || this.agent.inventory.equippedSpecialAbility.weaponCode == weaponType.WeaponProjectile) && (!this.attackAnimPlaying || ((!(this.invItem == this.agent.inventory.equippedSpecialAbility) && !this.twoHandSwing) || this.throwing)) && (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponProjectile || this.agent.gun.visibleGun == null) && !this.agent.gun.usingSpecialGun)
					{
						if (this.agent.inventory.equippedWeapon.invItemName != this.equippedItemName)
						{
							this.equippedItemName = this.agent.inventory.equippedWeapon.invItemName;
							this.specialAbilityName = this.agent.inventory.equippedSpecialAbility.invItemName;
							if (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown)
							{
								this.realArm2Sprite.SetSprite(this.realArm2Sprite.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee"));
							}
							else
							{
								this.realArm2Sprite.SetSprite(this.realArm2Sprite.GetSpriteIdByName(this.agent.inventory.equippedSpecialAbility.invItemName + "Melee2"));
							}
						}
						this.realArm2.enabled = true;
						if (this.agent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown)
						{
							Transform heldItem2TR = this.agent.agentHitboxScript.heldItem2TR;
							heldItem2TR.eulerAngles = Vector3.zero;
							heldItem2TR.localPosition = new Vector3(0f, 0f, this.arm2Tr.localPosition.z + 5E-05f);
							heldItem2TR.localScale = new Vector3(1.5f, 1.5f, 1f);
						}
					}
					else
					{
						this.agent.agentHitboxScript.heldItem2Renderer.enabled = false;
						this.realArm2.enabled = false;
					}
				}
				// A running gun animation hides the second held item.
				if (this.agent.gun.gunAnim.enabled)
				{
					this.agent.agentHitboxScript.heldItem2Renderer.enabled = false;
				}
			}
			// Clears the refresh request, so the next update skips the weapon block while the fist
			// is equipped.
			this.refreshWeapon = false;
		}
	}
}
