/*
 * Models the overclocked generator, a variant of the plain generator whose fuse is its timer. A
 * hit of 30 or more calls AboutToExplode, which sets the timer to 7 and then calls
 * MakeNonFunctional. Wrench tampering sets it to 10 before the same call. MakeNonFunctional keeps
 * whatever timer the caller set, ObjectUpdate counts it down to DestroyMe(null), and DestroyMe3
 * spawns a huge explosion. The damage path here has no immediate-destroy threshold check.
 */
using System.Collections;
using UnityEngine;

public class Generator2 : ObjectReal
{
	public void SetVars()
	{
		this.damageThreshold = 50;
		this.noDestroySound = true;
		this.customShadow = true;
		this.fireProof = true;
		this.electronic = true;
		this.dontDestroyImmediateOnClient = true;
		this.animates = true;
		// On HomeBase the generator also starts non-interactable, so DamagedObject's interactable
		// check never starts a fuse there.
		if (this.gc.levelType == "HomeBase")
		{
			this.interactable = false;
		}
		this.aimAtObject = true;
		this.hasUpdate = true;
		this.ambientAudio = "OverclockedGeneratorAmbience";
	}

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
		// Puffs are spawned 0.36 units above the generator's position. AboutToExplode later speeds
		// up the attached particle effect.
		Vector3 yPos = new Vector3(this.tr.position.x, this.tr.position.y + 0.36f, this.tr.position.z);
		this.SpawnParticleEffect("SmokePuffs", yPos);
		this.animateSpriteID = this.spr.GetSpriteIdByName("Generator2");
		this.animateSpriteID2 = this.spr.GetSpriteIdByName("Generator2B");
		base.StartCoroutine(this.StartLate());
	}

	private IEnumerator StartLate()
	{
		// Ambience starts only after level setup reaches startedSetupMore, and only if the
		// generator is still functional.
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
		// An armed or flashing generator refuses further interaction.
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
		if (damagerObject != null)
		{
			base.MakeNonFunctional(damagerObject);
			// The label starts from the caller's timer: 7 from AboutToExplode, 10 from tampering.
			// If the timer is unset (0 or less), both are defaulted to 10 so a countdown always
			// runs.
			this.timeCountdownClock = (int)this.timer;
			if (this.timeCountdownClock <= 0)
			{
				this.timer = 10f;
				this.timeCountdownClock = 10;
			}
			// Ticks come every second after 0.01 s. With a clock of 7 the labels 7 … 1 show, and
			// the repeat is cancelled at 0.
			base.InvokeRepeating("Countdown", 0.01f, 1f);
			// Clearing interactable stops repeat hits from re-arming the fuse through
			// DamagedObject.
			this.interactable = false;
			this.savedDamagerObject = damagerObject;
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (this.interactingAgent.inventory.HasItem("Wrench"))
		{
			if (!this.startedFlashing)
			{
				this.buttons.Add("UseWrenchToDetonate");
				// The label shows the wrench's count and the 30 deducted on success.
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
				// Returning here skips StopInteraction so the 2-second tampering can finish.
				base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("Wrench"), 2f, true, "Tampering"));
				return;
			}
		}
		this.StopInteraction();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// A set noMoreObjectActions suppresses this single action and is cleared afterward.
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
		if (this.gc.serverPlayer)
		{
			// The timer must be set before MakeNonFunctional, which copies it into the countdown
			// clock.
			this.timer = 10f;
			this.MakeNonFunctional(this.interactingAgent);
			this.interactingAgent.inventory.SubtractFromItemCount(this.interactingAgent.inventory.FindItem("Wrench"), 30);
			this.interactingAgent.skillPoints.AddPoints("TamperGeneratorPoints");
			this.gc.playerAgent.SetCheckUseWithItemsAgain(this);
		}
		else
		{
			// A client only marks itself non-functional and asks the server to run this server
			// branch through ObjectAction.
			this.functional = false;
			this.gc.playerAgent.SetCheckUseWithItemsAgain(this);
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "UseWrenchToDetonate");
		}
	}

	public void Countdown()
	{
		if (!this.gc.cinematic)
		{
			string extraString = this.timeCountdownClock + string.Empty;
			if (this.timeCountdownClock > 0 && !this.destroyed && !this.destroying)
			{
				this.gc.spawnerMain.SpawnStatusText(this, "Countdown", extraString);
			}
			this.timeCountdownClock--;
			if (this.timeCountdownClock == 0 || this.timeCountdownClock == -1 || this.destroyed)
			{
				base.CancelInvoke();
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// Both startedFlashing and interactable guard against re-entry, since AboutToExplode and
		// MakeNonFunctional clear interactable.
		if (damageAmount >= 30f && !this.startedFlashing && this.interactable)
		{
			this.savedDamagerObject = damagerObject;
			this.AboutToExplode(damagerObject);
		}
	}

	public override void DestroyMe3()
	{
		if (this.gc.serverPlayer && !this.spawnedExplosion)
		{
			this.spawnedExplosion = true;
			Debug.Log("Spawn Generator2 Explosion");
			// The explosion is spawned at most once, is huge, and its client flag is passed as
			// true.
			this.gc.spawnerMain.SpawnExplosion(this.savedDamagerObject, this.tr.position, "Huge", false, -1, false, true);
		}
		this.gc.audioHandler.Stop(this, "GeneratorHiss");
	}

	public override bool playerHasUsableItem(InvItem myItem)
	{
		// A wrench is offered only while the generator is idle, with no timer running and no
		// flashing.
		return myItem.invItemName == "Wrench" && this.timer == 0f && !this.startedFlashing;
	}

	public void AboutToExplode(PlayfieldObject damagerObject)
	{
		this.interactable = false;
		this.PlayObjectSpriteEffect("FlashingRepeatedly");
		if (this.lastHitByAgent != null)
		{
			this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.lastHitByAgent);
			this.gc.OwnCheck(this.lastHitByAgent, this.go, "Normal", 0);
		}
		ParticleSystem component = this.attachedParticleEffect.GetComponent<ParticleSystem>();
		ParticleSystem.MainModule main = component.main;
		// The system is paused before main.duration is changed to 0.2 s and then played again,
		// giving rapid bursts.
		component.Pause();
		main.duration = 0.2f;
		component.Play();
		this.PlayAnim("MachineGoingToExplode", this.gc.playerAgent);
		this.gc.audioHandler.Play(this, "GeneratorHiss");
		// The animator runs 1.5 times faster during the fuse.
		this.animator.speed = 1.5f;
		this.RemoveObjectAgent();
		this.cantMakeFollowersAttack = true;
		// This 7-second fuse is copied into the countdown clock by the MakeNonFunctional call that
		// follows.
		this.timer = 7f;
		this.MakeNonFunctional(damagerObject);
	}

	public void AnimationSequence()
	{
		// Sprite swapping happens only under these conditions, and the frame timer is frozen
		// otherwise.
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
				// Frames alternate every 0.5 seconds.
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
				// Timer expiry passes null. DestroyMe3 still credits savedDamagerObject.
				this.DestroyMe(null);
			}
		}
	}

	private bool mustSpawnExplosionOnClients;

	public int animateSpriteID;

	public int animateSpriteID2;

	/// <summary>
	/// This is set when the fuse is armed and used as the explosion's source.
	/// </summary>
	private PlayfieldObject savedDamagerObject;

	private float animationCountdown;

	private int animationFrame;
}
