/*
 * Models a coin-operated, hackable jukebox whose playing state lives in ora.bool1. Paying 15 plays
 * music and emits a distraction noise every second, while a hack spawns a chunk-sized BadMusic2
 * danger and makes local NPCs complain. The server owns playback and tells clients to play or stop
 * through the PlayMusicClient and StopMusicClient object actions. Clients forward play or hack
 * requests to the server. Playback ends after 15 seconds or through MakeNonFunctional, which
 * DestroyMe calls before the base destruction.
 */
using System.Collections;
using UnityEngine;

public class Jukebox : ObjectReal
{
	public bool jukeboxPlaying
	{
		get
		{
			return this.ora.bool1;
		}
		set
		{
			this.ora.bool1 = value;
		}
	}

	public void SetVars()
	{
		this.interactable = true;
		this.shiftTowardWalls = true;
		this.faceAwayFromWalls = true;
		this.fourDirection = true;
		this.shiftAmountN = 0.36f;
		this.damageThreshold = 15;
		this.pickUppable = true;
		this.customShadow = true;
		this.electronic = true;
		this.hackable = true;
	}

	public override void RevertAllVars()
	{
		base.RevertAllVars();
		this.jukeboxPlaying = false;
		this.jukeboxDanger = null;
		// This stops any running play timer or noise loop so a recycled jukebox doesn't continue
		// old playback.
		base.StopAllCoroutines();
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
		// A client that starts with the playing flag already set starts the music and notes
		// locally.
		if (this.jukeboxPlaying && !this.gc.serverPlayer)
		{
			this.gc.audioHandler.Play(this, "Jukebox");
			this.gc.spawnerMain.SpawnStateIndicator(this, "MusicNotes");
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (!this.isBroken())
		{
			this.ShowObjectButtons();
		}
	}

	public override void InteractFar(Agent agent)
	{
		// While music is playing, a far interaction is refused. Otherwise an unbroken jukebox is
		// hacked.
		if (this.jukeboxPlaying)
		{
			agent.SayDialogue("JukeboxAlreadyPlaying");
			this.gc.audioHandler.Play(this, "CantDo");
		}
		else
		{
			base.InteractFar(agent);
			if (!this.isBroken())
			{
				this.HackObject(agent);
			}
		}
	}

	public override void FinishedOperating()
	{
		// After a far operation finishes, the hack menu is shown.
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (this.interactingAgent.interactionHelper.interactingFar)
		{
			this.buttons.Add("HackJukebox");
			// HackExplode is offered only to a Hacker with the super special ability active, or to
			// anyone with the HacksBlowUpObjects trait.
			if ((this.interactingAgent.oma.superSpecialAbility && this.interactingAgent.agentName == "Hacker") || this.interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				this.buttons.Add("HackExplode");
			}
		}
		else
		{
			this.buttons.Add("JukeboxPlay");
			// The near menu has one priced option, which PressedButton charges through
			// moneySuccess.
			this.buttonPrices.Add(15);
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		string text = buttonText;
		if (text != null)
		{
			if (!(text == "JukeboxPlay"))
			{
				if (text == "HackJukebox")
				{
					this.HackJukebox();
					return;
				}
			}
			else
			{
				if (this.jukeboxPlaying)
				{
					this.interactingAgent.SayDialogue("JukeboxAlreadyPlaying");
					this.gc.audioHandler.Play(this, "CantDo");
					this.StopInteraction();
					return;
				}
				// Music plays only if moneySuccess(15) returns true. The interaction ends either
				// way.
				if (this.moneySuccess(buttonPrice))
				{
					this.JukeboxPlay(false);
				}
				this.StopInteraction();
				return;
			}
		}
		this.StopInteraction();
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		// Action names map to play, hacked play, client play and client stop. noMoreObjectActions
		// skips this one call and is then cleared.
		if (!this.noMoreObjectActions && myAction != null)
		{
			if (!(myAction == "JukeboxPlay"))
			{
				if (!(myAction == "JukeboxHack"))
				{
					if (!(myAction == "PlayMusicClient"))
					{
						if (myAction == "StopMusicClient")
						{
							this.StopMusicClient();
						}
					}
					else
					{
						this.PlayMusicClient();
					}
				}
				else
				{
					this.JukeboxPlay(true);
				}
			}
			else
			{
				this.JukeboxPlay(false);
			}
		}
		this.noMoreObjectActions = false;
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		// The functional check makes the shutdown run only once: indicator, danger, audio, client
		// stop and flag.
		if (this.functional)
		{
			this.functional = false;
			if (this.stateIndicator != null)
			{
				this.stateIndicator.StateIndicatorOff();
			}
			if (this.jukeboxDanger != null)
			{
				this.jukeboxDanger.DestroyMe(false);
			}
			this.gc.audioHandler.Stop(this, "Jukebox");
			if (this.gc.serverPlayer)
			{
				this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StopMusicClient");
			}
			this.jukeboxPlaying = false;
		}
	}

	public void JukeboxPlay(bool isHacked)
	{
		if (this.gc.serverPlayer)
		{
			this.gc.audioHandler.Play(this, "Jukebox");
			this.gc.spawnerMain.SpawnStateIndicator(this, "MusicNotes");
			this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "PlayMusicClient");
			this.jukeboxPlaying = true;
			// Every play starts the 15-second timer. A normal play also loops noise, while a
			// hacked play spawns the danger instead.
			base.StartCoroutine(this.JukeboxPlayTime());
			if (!isHacked)
			{
				base.StartCoroutine(this.PlayingNoise());
			}
			else
			{
				this.jukeboxDanger = this.gc.spawnerMain.SpawnDanger(this, "BadMusic2", "ChunkSize");
				// The danger is centred on the jukebox's starting chunk.
				this.jukeboxDanger.tr.position = this.startingChunkReal.transform.position;
				this.jukeboxDanger.curPosition = this.jukeboxDanger.tr.position;
				for (int i = 0; i < this.gc.agentList.Count; i++)
				{
					Agent agent = this.gc.agentList[i];
					// Only unowned, non-prisoner, non-player agents in the same chunk react, each
					// saying one of HateMusic_1 to HateMusic_4.
					if (agent.startingChunk == this.startingChunk && agent.ownerID == 0 && agent.prisoner == 0 && agent.isPlayer == 0)
					{
						int num = this.gc.Choose<int>(1, 2, new int[]
						{
							3,
							4
						});
						agent.SayDialogue("HateMusic_" + num, true);
					}
				}
			}
			return;
		}
		// Clients don't play anything themselves and only send the matching request to the server.
		if (isHacked)
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "JukeboxHack");
		}
		else
		{
			this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "JukeboxPlay");
		}
	}

	private IEnumerator JukeboxPlayTime()
	{
		yield return new WaitForSeconds(15f);
		// This is the same shutdown as MakeNonFunctional but leaves functional true, so the
		// jukebox can be played again. If the jukebox was already disabled or destroyed, that path
		// has already cleaned up.
		if (this.functional && !this.destroyed)
		{
			if (this.stateIndicator != null)
			{
				this.stateIndicator.StateIndicatorOff();
			}
			if (this.jukeboxDanger != null)
			{
				this.jukeboxDanger.DestroyMe(false);
			}
			this.gc.audioHandler.Stop(this, "Jukebox");
			if (this.gc.serverPlayer)
			{
				this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "StopMusicClient");
			}
			this.jukeboxPlaying = false;
		}
		yield break;
	}

	private IEnumerator PlayingNoise()
	{
		float waitTime = 1f;
		// The loop ends as soon as jukeboxPlaying is cleared. Every 1 s it emits a radius-3 noise
		// flagged as a distraction.
		while (this.jukeboxPlaying)
		{
			waitTime -= Time.deltaTime;
			if (waitTime <= 0f)
			{
				Noise noise = this.gc.spawnerMain.SpawnNoise(this.tr.position, 3f, this, null);
				noise.distraction = true;
				waitTime = 1f;
			}
			yield return null;
		}
		yield break;
	}

	public void PlayMusicClient()
	{
		// The server already changed its own audio in JukeboxPlay or the shutdown, so only clients
		// act here.
		if (!this.gc.serverPlayer)
		{
			this.gc.audioHandler.Play(this, "Jukebox");
		}
	}

	public void StopMusicClient()
	{
		if (!this.gc.serverPlayer)
		{
			this.gc.audioHandler.Stop(this, "Jukebox");
		}
	}

	public void HackJukebox()
	{
		this.JukeboxPlay(true);
		this.StopInteraction();
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		// Shutting down first stops music and removes any danger before the base destruction runs.
		this.MakeNonFunctional(damagerObject);
		base.DestroyMe(damagerObject);
	}

	/// <summary>
	/// This is the danger spawned by a hacked play, destroyed on shutdown and nulled by
	/// RevertAllVars.
	/// </summary>
	public Danger jukeboxDanger;
}
