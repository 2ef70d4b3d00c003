/*
 * Models a generator that explodes after a delay, either because a player spends wrench durability
 * tampering with it or because it takes heavy damage. PressedButton starts a 2-second Operating
 * coroutine with the wrench, and FinishedOperating then calls UseWrenchToDetonate. On the server
 * that calls MakeNonFunctional, which arms a 10-second timer ticked down in ObjectUpdate and a
 * once-per-second Countdown label. Heavy damage instead starts the 3-second AboutToExplode
 * coroutine. Both paths end in DestroyMe, after which DestroyMe3 spawns a big explosion credited
 * to savedDamagerObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Generator : ObjectReal
{
	public void SetVars()
	{
		this.damageThreshold = 30;
		this.noDestroySound = true;
		this.customShadow = true;
		this.fireProof = true;
		this.electronic = true;
		this.dontDestroyImmediateOnClient = true;
		this.animates = true;
		// On HomeBase levels the generator cannot be interacted with.
		if (this.gc.levelType == "HomeBase")
		{
			this.interactable = false;
		}
		this.aimAtObject = true;
		this.hasUpdate = true;
		this.ambientAudio = "GeneratorAmbience";
	}

	/// <summary>
	/// Resets per-instance state when a pooled object is reused, including the sprite child's
	/// offset and scale, so a recycled generator starts clean.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.mustSpawnExplosionOnClients = false;
		this.animateSpriteID = 0;
		this.animateSpriteID2 = 0;
		this.savedDamagerObject = null;
		base.GetComponent<Animator>().enabled = false;
		this.objectSprite.transform.Find("RealSprite").transform.localPosition = Vector3.zero;
		this.objectSprite.transform.Find("RealSprite").transform.localScale = Vector3.one;
		// With no arguments this cancels every pending Invoke on this component, including a
		// running Countdown.
		base.CancelInvoke();
	}

	protected override void Awake()
	{
		base.Awake();
		this.SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		this.SetVars();
	}

	protected override void Start()
	{
		base.Start();
		// These are the two frames that AnimationSequence alternates between.
		this.animateSpriteID = this.spr.GetSpriteIdByName("Generator");
		this.animateSpriteID2 = this.spr.GetSpriteIdByName("GeneratorB");
		base.StartCoroutine(this.StartLate());
	}

	private IEnumerator StartLate()
	{
		// Polls once per frame until level setup has reached startedSetupMore, then starts
		// ambience only if the generator is still functional.
		while (!this.gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		if (this.functional)
		{
			base.StartCoroutine(this.WaitToStartAmbientAudio());
		}
		yield break;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// Once a detonation timer is running or the generator is flashing, interacting just ends
		// the interaction without showing a menu.
		if (this.timer > 0f || this.startedFlashing)
		{
			this.StopInteraction();
		}
		else
		{
			this.ShowObjectButtons();
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		// A null damager is ignored entirely, so no countdown starts unless there is an object to
		// credit.
		if (damagerObject != null)
		{
			base.MakeNonFunctional(damagerObject);
			// The float timer drives destruction through ObjectUpdate. timeCountdownClock is the
			// integer copy that Countdown displays.
			this.timer = 10f;
			this.timeCountdownClock = (int)this.timer;
			// The first tick comes after 0.01 s and then one follows every second. Starting from a
			// clock of 10, the labels 10, 9 … 1 appear, then the clock reaches 0 and the repeat is
			// cancelled.
			base.InvokeRepeating("Countdown", 0.01f, 1f);
			this.interactable = false;
			this.savedDamagerObject = damagerObject;
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		// Without a wrench no button is added, and the agent says it can't operate the generator.
		if (this.interactingAgent.inventory.HasItem("Wrench"))
		{
			if (!this.startedFlashing)
			{
				this.buttons.Add("UseWrenchToDetonate");
				// The extra text shows the wrench's current count next to the 30 that
				// UseWrenchToDetonate subtracts.
				this.buttonsExtra.Add(" (" + this.interactingAgent.inventory.FindItem("Wrench").invItemCount + ") -30");
			}
		}
		else
		{
			this.interactingAgent.SayDialogue("CantOperateGenerator");
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		string text = buttonText;
		if (text != null)
		{
			if (text == "UseWrenchToDetonate")
			{
				// Returning here skips StopInteraction so the 2-second operation can run to
				// completion.
				base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("Wrench"), 2f, true, "Tampering"));
				return;
			}
		}
		this.StopInteraction();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// A set noMoreObjectActions suppresses this one action, and it is cleared right after.
		if (!this.noMoreObjectActions && myAction != null && myAction == "UseWrenchToDetonate")
		{
			this.UseWrenchToDetonate();
		}
		this.noMoreObjectActions = false;
	}

	public override void FinishedOperating()
	{
		string invItemName = this.operatingItem.invItemName;
		if (invItemName != null)
		{
			if (invItemName == "Wrench")
			{
				this.UseWrenchToDetonate();
				this.StopInteraction();
			}
		}
	}

	public void UseWrenchToDetonate()
	{
		// The server arms the countdown credited to the interacting agent, takes 30 from the
		// wrench and awards points. A client only marks itself non-functional and sends the action
		// to the server, where ObjectAction runs this server branch.
		if (this.gc.serverPlayer)
		{
			this.MakeNonFunctional(this.interactingAgent);
			this.interactingAgent.inventory.SubtractFromItemCount(this.interactingAgent.inventory.FindItem("Wrench"), 30);
			this.interactingAgent.skillPoints.AddPoints("TamperGeneratorPoints");
			this.gc.playerAgent.SetCheckUseWithItemsAgain(this);
		}
		else
		{
			this.functional = false;
			this.gc.playerAgent.SetCheckUseWithItemsAgain(this);
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "UseWrenchToDetonate");
		}
	}

	public void Countdown()
	{
		if (!this.gc.cinematic)
		{
			// The label text is captured before the decrement, so the first tick shows the full
			// value.
			string extraString = this.timeCountdownClock + string.Empty;
			if (this.timeCountdownClock > 0 && !this.destroyed && !this.destroying)
			{
				this.gc.spawnerMain.SpawnStatusText(this, "Countdown", extraString);
			}
			this.timeCountdownClock--;
			// The repeat stops when the clock reaches 0, or reaches -1 if it started at 0, or when
			// the generator is destroyed.
			if (this.timeCountdownClock == 0 || this.timeCountdownClock == -1 || this.destroyed)
			{
				base.CancelInvoke();
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// A hit of 15 or more starts the fuse once, and a hit of damageThreshold (30) or more also
		// destroys at once. For example, 20 damage only fuses, while 35 damage both fuses and
		// destroys immediately. The fuse's own DestroyMe is then skipped by its destroying check.
		if (damageAmount >= 15f && !this.startedFlashing)
		{
			this.savedDamagerObject = damagerObject;
			base.StartCoroutine(this.AboutToExplode());
		}
		if (damageAmount >= this.damageThreshold)
		{
			this.savedDamagerObject = damagerObject;
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe3()
	{
		// spawnedExplosion makes the server spawn the explosion at most once, even if destruction
		// runs again.
		if (this.gc.serverPlayer && !this.spawnedExplosion)
		{
			Debug.Log("Spawn Generator Explosion");
			this.spawnedExplosion = true;
			this.gc.spawnerMain.SpawnExplosion(this.savedDamagerObject, this.tr.position, "Big", false, -1, false, this.FindMustSpawnExplosionOnClients(this.savedDamagerObject));
		}
		this.gc.audioHandler.Stop(this, "GeneratorHiss");
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		// A wrench counts as usable only while no timer is running and the generator is not
		// flashing.
		return myItem.invItemName == "Wrench" && this.timer == 0f && !this.startedFlashing;
	}

	public IEnumerator AboutToExplode()
	{
		this.interactable = false;
		this.PlayObjectSpriteEffect("FlashingRepeatedly");
		if (this.lastHitByAgent != null)
		{
			this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.lastHitByAgent);
			this.gc.OwnCheck(this.lastHitByAgent, this.go, "Normal", 0);
		}
		if (this.gc.levelType == "Tutorial")
		{
			this.gc.tutorial.noTeleport = true;
		}
		// Smoke is placed 0.36 units above the generator's position.
		Vector3 yPos = new Vector3(this.tr.position.x, this.tr.position.y + 0.36f, this.tr.position.z);
		this.SpawnParticleEffect("Smoke", yPos);
		this.PlayAnim("MachineGoingToExplode", this.gc.playerAgent);
		this.gc.audioHandler.Play(this, "GeneratorHiss");
		this.RemoveObjectAgent();
		this.cantMakeFollowersAttack = true;
		yield return new WaitForSeconds(3f);
		// After the 3-second fuse, destruction happens only if nothing has already started it.
		if (!this.destroying)
		{
			this.DestroyMe(this.savedDamagerObject);
		}
		yield break;
	}

	public void AnimationSequence()
	{
		// The frame timer advances only while all of these hold, so the animation pauses
		// off-camera or mid-destruction.
		if (!this.destroying && this.activeObject && !this.notInOriginalLocation && this.spawnedShadow && this.onCamera)
		{
			this.animationCountdown -= Time.deltaTime;
			if (this.animationCountdown <= 0f)
			{
				if (this.animationFrame == 0)
				{
					this.ChangeSpriteByID(this.animateSpriteID2);
					this.animationFrame = 1;
				}
				else
				{
					this.ChangeSpriteByID(this.animateSpriteID);
					this.animationFrame = 0;
				}
				// Each frame lasts 0.5 s, so a full two-frame cycle takes one second.
				this.animationCountdown = 0.5f;
			}
		}
	}

	public override void ObjectUpdate()
	{
		this.AnimationSequence();
		if (this.timer > 0f)
		{
			this.timer -= Time.deltaTime;
			if (this.timer <= 0f)
			{
				// The flashing case credits the saved damager, while the tampering case passes
				// null. DestroyMe3 still uses savedDamagerObject for the explosion.
				if (this.startedFlashing)
				{
					this.DestroyMe(this.savedDamagerObject);
				}
				else
				{
					this.DestroyMe(null);
				}
			}
		}
	}

	/// <summary>
	/// Only RevertAllVars touches this field. DestroyMe3 takes its client flag from
	/// FindMustSpawnExplosionOnClients.
	/// </summary>
	private bool mustSpawnExplosionOnClients;

	public int animateSpriteID;

	public int animateSpriteID2;

	/// <summary>
	/// This is the object credited with the explosion, set by MakeNonFunctional and DamagedObject.
	/// </summary>
	private PlayfieldObject savedDamagerObject;

	/// <summary>
	/// Seconds left until the next sprite swap.
	/// </summary>
	private float animationCountdown;

	/// <summary>
	/// A value of 0 means the first sprite is showing and 1 means the B sprite is showing.
	/// </summary>
	private int animationFrame;
}
