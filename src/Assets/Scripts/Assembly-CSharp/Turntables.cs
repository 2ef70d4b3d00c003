/*
 * Runs a turntable object that plays records for the agents in its own starting chunk. Interacting
 * up close offers spinning records or playing mayor evidence, and interacting from afar (hacking)
 * offers two kinds of bad music. Each action runs on the server player. A client instead forwards
 * the action name through objectMult.ObjectAction, and the server replays it in ObjectAction.
 * Every action first checks for a working Speaker in the same chunk. agentsSpun, badMusicPlaying
 * and badMusicDanger carry state between an action and its timed cleanup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Turntables : ObjectReal
{
	/// <summary>
	/// Stored in ora.bool1 rather than a field; RevertAllVars sets it back to true.
	/// </summary>
	public bool clubMusicPlaying
	{
		get
		{
			return ora.bool1;
		}
		set
		{
			ora.bool1 = value;
		}
	}

	/// <summary>
	/// Stored in ora.bool2; once true, the evidence button stops being offered.
	/// </summary>
	public bool playedEvidence
	{
		get
		{
			return ora.bool2;
		}
		set
		{
			ora.bool2 = value;
		}
	}

	/// <summary>
	/// Runs from both Awake and RecycleAwake, so a recycled instance gets the same flags as a new
	/// one.
	/// </summary>
	public void SetVars()
	{
		noLight = true;
		shiftTowardWalls = true;
		interactable = true;
		hackable = true;
		pickUppable = true;
		damageThreshold = 15;
		customShadow = true;
		fourDirection = true;
		electronic = true;
		noStrikesIfDestroyed = true;
		if (gc.audioHandler.newCraig)
		{
			ambientAudio = "ClubMusic";
		}
	}

	/// <summary>
	/// Clears per-instance state so that a reused object starts with no spinners, no bad music and
	/// no danger zone.
	/// </summary>
	public override void RevertAllVars()
	{
		base.RevertAllVars();
		agentsSpun = new List<Agent>();
		clubMusicPlaying = true;
		playedEvidence = false;
		badMusicPlaying = false;
		badMusicDanger = null;
	}

	protected override void Awake()
	{
		base.Awake();
		SetVars();
	}

	public override void RecycleAwake()
	{
		base.RecycleAwake();
		SetVars();
	}

	protected override void Start()
	{
		base.Start();
		if (gc.audioHandler.newCraig)
		{
			StartCoroutine(WaitToStartAmbientAudio());
		}
		StartCoroutine(StartLate());
	}

	/// <summary>
	/// Waits each frame until level setup has progressed, then makes working turntables in the
	/// MayorHouse chunk unhackable.
	/// </summary>
	private IEnumerator StartLate()
	{
		while (!gc.loadLevel.startedSetupMore)
		{
			yield return null;
		}
		if (functional && startingChunkRealDescription == "MayorHouse")
		{
			hackable = false;
		}
	}

	/// <summary>
	/// The musician's own interaction is allowed; anyone else it can see is refused with dialogue.
	/// A broken turntable shows no buttons.
	/// </summary>
	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		Agent agent2 = MusicianWatching();
		if (agent2 != null && agent2 != interactingAgent)
		{
			agent2.SayDialogue("DontTouchTurntables");
			StopInteraction();
		}
		else if (!isBroken())
		{
			ShowObjectButtons();
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);
		if (!isBroken())
		{
			HackObject(agent);
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);
		if (functional)
		{
			functional = false;
		}
	}

	/// <summary>
	/// Returns the first agent named "Musician" from the same starting chunk, or null if there is
	/// none.
	/// </summary>
	public Agent FindMusician()
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent.agentName == "Musician" && agent.startingChunk == startingChunk)
			{
				return agent;
			}
		}
		return null;
	}

	/// <summary>
	/// Requires a living, non-zombified musician with 360-degree line of sight to the interacting
	/// agent.
	/// </summary>
	public Agent MusicianWatching()
	{
		Agent agent = FindMusician();
		if (agent != null && interactingAgent != null && agent.movement.HasLOSAgent360(interactingAgent) && !agent.dead && !agent.zombified)
		{
			return agent;
		}
		return null;
	}

	/// <summary>
	/// buttonsExtra is filled in step with buttons on the near path. Evidence gets an empty suffix
	/// and spinning gets its success percentage, for example " (50%)".
	/// </summary>
	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (interactingAgent.interactionHelper.interactingFar)
		{
			buttons.Add("PlayBadMusic");
			buttons.Add("PlayBadMusic2");
			if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
			{
				buttons.Add("HackExplode");
			}
		}
		else if (!SpeakersFunctional())
		{
			interactingAgent.SayDialogue("SpeakersBusted");
		}
		else
		{
			// flag records whether the evidence button was added, so that in MayorHouse the
			// "NoRecordsToPlay" line is said only when nothing can be offered.
			bool flag = false;
			if (interactingAgent.inventory.HasItem("MayorEvidence") && !playedEvidence)
			{
				buttons.Add("PlayMayorEvidence");
				buttonsExtra.Add(string.Empty);
				flag = true;
			}
			if (startingChunkRealDescription != "MayorHouse")
			{
				if (agentsSpun.Contains(interactingAgent))
				{
					interactingAgent.SayDialogue("AlreadySpunRecords");
				}
				else
				{
					buttons.Add("SpinRecords");
					buttonsExtra.Add(" (" + FindSpinRecordsPercentage(false) + "%)");
				}
			}
			else if (!flag)
			{
				interactingAgent.SayDialogue("NoRecordsToPlay");
			}
		}
	}

	/// <summary>
	/// Only a far (hacking) interaction reopens the button menu after operating.
	/// </summary>
	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar)
		{
			ShowObjectButtons();
		}
	}

	/// <summary>
	/// Base chance is 90 for a Musician and 50 for anyone else, adjusted by DetermineLuck. Pass
	/// false when only displaying the value and true for the actual roll.
	/// </summary>
	public int FindSpinRecordsPercentage(bool doingCalculation)
	{
		if (interactingAgent.agentName == "Musician")
		{
			return interactingAgent.DetermineLuck(90, "TurnTables", doingCalculation);
		}
		return interactingAgent.DetermineLuck(50, "TurnTables", doingCalculation);
	}

	/// <summary>
	/// SpinRecords ends the interaction itself on every path. The other actions are stopped here
	/// once they have run.
	/// </summary>
	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		switch (buttonText)
		{
		case "SpinRecords":
			SpinRecords();
			break;
		case "PlayBadMusic":
			PlayBadMusic();
			StopInteraction();
			break;
		case "PlayBadMusic2":
			PlayBadMusic2();
			StopInteraction();
			break;
		case "PlayMayorEvidence":
			PlayMayorEvidence(interactingAgent);
			StopInteraction();
			break;
		default:
			StopInteraction();
			break;
		}
	}

	/// <summary>
	/// Receives actions forwarded by clients. noMoreObjectActions suppresses the switch for one
	/// call and is always reset afterward.
	/// </summary>
	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
		if (!noMoreObjectActions)
		{
			switch (myAction)
			{
			case "SpinRecords":
				SpinRecords();
				break;
			case "PlayBadMusic":
				PlayBadMusic();
				break;
			case "PlayBadMusic2":
				PlayBadMusic2();
				break;
			case "PlayMayorEvidence":
				PlayMayorEvidence(interactingAgent);
				break;
			}
		}
		noMoreObjectActions = false;
	}

	/// <summary>
	/// Every path ends the interaction. A client records the spin locally as well, so its own menu
	/// hides the button at once.
	/// </summary>
	public void SpinRecords()
	{
		if (!SpeakersFunctional())
		{
			interactingAgent.SayDialogue("SpeakersBusted");
			StopInteraction();
			return;
		}
		if (gc.serverPlayer)
		{
			agentsSpun.Add(interactingAgent);
			// On success, each non-player, unowned agent in the chunk that is not Hostile or
			// Annoyed toward the spinner becomes Loyal. The laugh sound plays for the first such
			// agent only.
			if (gc.percentChance(FindSpinRecordsPercentage(true)))
			{
				gc.audioHandler.Play(this, "SpinRecordSuccess");
				bool flag = false;
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					Agent agent = gc.agentList[i];
					if (agent.startingChunk == startingChunk && agent.ownerID == 0 && agent.isPlayer == 0)
					{
						relStatus relCode = agent.relationships.GetRelCode(interactingAgent);
						if (relCode != relStatus.Hostile && relCode != relStatus.Annoyed)
						{
							int num = gc.Choose(1, 2, 3, 4);
							agent.SayDialogue("LikeMusic_" + num);
							agent.relationships.SetRel(interactingAgent, "Loyal");
							if (!flag)
							{
								gc.audioHandler.Play(agent, "AgentLaugh");
								flag = true;
							}
						}
					}
				}
				StopInteraction();
			}
			else
			{
				// On failure, one of the two bad-music effects is picked with equal odds.
				gc.audioHandler.Play(this, "SpinRecordFail");
				if (gc.percentChance(50))
				{
					PlayBadMusic();
				}
				else
				{
					PlayBadMusic2();
				}
				StopInteraction();
			}
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "SpinRecords");
			agentsSpun.Add(interactingAgent);
			StopInteraction();
		}
	}

	/// <summary>
	/// Blames the interacting agent if near, otherwise the chunk's musician, which may be null.
	/// </summary>
	public void PlayBadMusic()
	{
		if (!SpeakersFunctional())
		{
			interactingAgent.SayDialogue("SpeakersBusted");
		}
		else if (gc.serverPlayer)
		{
			if (gc.audioHandler.newCraig)
			{
				gc.audioHandler.Play(this, "BadMusic1");
			}
			badMusicPlaying = true;
			Agent agent = null;
			if (interactingAgent != null)
			{
				if (!interactingAgent.interactionHelper.interactingFar)
				{
					agent = interactingAgent;
				}
				else
				{
					agent = FindMusician();
				}
			}
			else
			{
				agent = FindMusician();
			}
			bool flag = false;
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent2 = gc.agentList[i];
				if (agent2.startingChunk == startingChunk && agent2.ownerID == 0 && agent2.prisoner == 0 && agent2.isPlayer == 0)
				{
					int num = gc.Choose(1, 2, 3, 4);
					agent2.SayDialogue("HateMusic_" + num, true);
					// Neutral or Friendly agents drop to Annoyed with 2 strikes. Already-Annoyed
					// agents keep their status but can still trigger the single AgentAnnoyed
					// sound.
					relStatus relCode = agent2.relationships.GetRelCode(agent);
					if (relCode == relStatus.Neutral || relCode == relStatus.Friendly || relCode == relStatus.Annoyed)
					{
						if (relCode != relStatus.Annoyed && agent != null)
						{
							agent2.relationships.SetRel(agent, "Annoyed");
							agent2.relationships.SetStrikes(agent, 2);
						}
						if (!flag)
						{
							gc.audioHandler.Play(agent2, "AgentAnnoyed");
							flag = true;
						}
					}
				}
			}
			// The 15-second cleanup and the chunk-sized danger centered on the chunk start
			// together.
			StartCoroutine(BadMusicPlayTime(false));
			badMusicDanger = gc.spawnerMain.SpawnDanger(this, "BadMusic1", "ChunkSize");
			badMusicDanger.tr.position = startingChunkReal.transform.position;
			badMusicDanger.curPosition = badMusicDanger.tr.position;
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "PlayBadMusic");
		}
	}

	/// <summary>
	/// A harsher version: every eligible agent in the chunk gains 5 hate toward the culprit, and
	/// slowAIWait is zeroed for each of them.
	/// </summary>
	public void PlayBadMusic2()
	{
		if (!SpeakersFunctional())
		{
			interactingAgent.SayDialogue("SpeakersBusted");
		}
		else if (gc.serverPlayer)
		{
			if (gc.audioHandler.newCraig)
			{
				gc.audioHandler.Play(this, "BadMusic2");
			}
			badMusicPlaying = true;
			Agent agent = null;
			if (interactingAgent != null)
			{
				if (!interactingAgent.interactionHelper.interactingFar)
				{
					agent = interactingAgent;
				}
				else
				{
					agent = FindMusician();
				}
			}
			else
			{
				agent = FindMusician();
			}
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent2 = gc.agentList[i];
				if (agent2.startingChunk == startingChunk && agent2.ownerID == 0 && agent2.prisoner == 0 && agent2.isPlayer == 0)
				{
					int num = gc.Choose(1, 2, 3, 4);
					agent2.SayDialogue("ReallyHateMusic_" + num, true);
					agent2.brainUpdate.slowAIWait = 0;
					if (agent != null)
					{
						agent2.relationships.AddRelHate(agent, 5);
					}
				}
			}
			// BadMusicPlayTime spawns the BadMusic2 danger itself only when reallyBad is true,
			// which happens only when no culprit was found.
			if (agent != null)
			{
				StartCoroutine(BadMusicPlayTime(false));
			}
			else
			{
				StartCoroutine(BadMusicPlayTime(true));
			}
			// Walls are marked dirty and a noise of radius 2 is spawned at the turntable.
			gc.tileInfo.DirtyWalls();
			gc.spawnerMain.SpawnNoise(tr.position, 2f, this);
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "PlayBadMusic2");
		}
	}

	/// <summary>
	/// After 15 seconds the indicator, danger and Boombox audio are stopped, and badMusicPlaying is
	/// cleared. If the turntable is broken or destroyed by then, this cleanup is skipped.
	/// </summary>
	private IEnumerator BadMusicPlayTime(bool reallyBad)
	{
		if (reallyBad)
		{
			yield return new WaitForSeconds(0.2f);
			badMusicDanger = gc.spawnerMain.SpawnDanger(this, "BadMusic2", "ChunkSize");
			badMusicDanger.tr.position = startingChunkReal.transform.position;
			badMusicDanger.curPosition = badMusicDanger.tr.position;
		}
		yield return new WaitForSeconds(15f);
		if (functional && !destroyed)
		{
			if (stateIndicator != null)
			{
				stateIndicator.StateIndicatorOff();
			}
			if (badMusicDanger != null)
			{
				badMusicDanger.DestroyMe(false);
			}
			gc.audioHandler.StopOnClients(this, "Boombox");
			badMusicPlaying = false;
		}
	}

	/// <summary>
	/// Both branches mark the evidence played and remove it from the player's inventory. Only the
	/// server runs the broadcast coroutine; a client forwards the action.
	/// </summary>
	public void PlayMayorEvidence(Agent myPlayer)
	{
		if (!SpeakersFunctional())
		{
			myPlayer.SayDialogue("SpeakersBusted");
		}
		else if (gc.serverPlayer)
		{
			playedEvidence = true;
			InvItem item = myPlayer.inventory.FindItem("MayorEvidence");
			myPlayer.inventory.DestroyItem(item);
			gc.audioHandler.Play(myPlayer, "Success");
			StartCoroutine(PlayMayorEvidence2());
		}
		else
		{
			playedEvidence = true;
			InvItem item = myPlayer.inventory.FindItem("MayorEvidence");
			myPlayer.inventory.DestroyItem(item);
			gc.audioHandler.Play(myPlayer, "Success");
			myPlayer.objectMult.ObjectAction(objectNetID, "PlayMayorEvidence");
		}
	}

	/// <summary>
	/// Each working speaker in the chunk stops its music notes and says one of three evidence
	/// lines. Three seconds later the crowd reacts, and then the speakers resume playing.
	/// </summary>
	private IEnumerator PlayMayorEvidence2()
	{
		string myMayorEvidence = "MayorEvidence" + gc.Choose(1, 2, 3);
		for (int l = 0; l < gc.objectRealList.Count; l++)
		{
			if (gc.objectRealList[l].objectName == "Speaker")
			{
				Speaker speaker2 = (Speaker)gc.objectRealList[l];
				if (speaker2.startingChunk == startingChunk && speaker2.functional && !speaker2.destroyed)
				{
					speaker2.TurnOffMusicNotes();
					speaker2.Say(myMayorEvidence);
				}
			}
		}
		yield return new WaitForSeconds(3f);
		// Takes the first mayor found anywhere in the agent list, not only in this chunk.
		Agent mayorAgent = null;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			if (gc.agentList[i].isMayor)
			{
				mayorAgent = gc.agentList[i];
				break;
			}
		}
		for (int j = 0; j < gc.agentList.Count; j++)
		{
			Agent agent = gc.agentList[j];
			if (agent.startingChunk != startingChunk || agent.prisoner != 0 || agent.isPlayer != 0)
			{
				continue;
			}
			// The mayor wanders off and resets every enforcer it is not Hostile toward to Neutral.
			if (agent.isMayor)
			{
				agent.SetDefaultGoal("WanderFar");
				for (int k = 0; k < gc.agentList.Count; k++)
				{
					Agent agent2 = gc.agentList[k];
					if (agent2.enforcer)
					{
						Relationship relationship = agent.relationships.GetRelationship(agent2);
						if (relationship.relTypeCode != relStatus.Hostile)
						{
							agent.relationships.SetRel(agent2, "Neutral");
						}
					}
				}
				continue;
			}
			// While the mayor lives, each other non-player, non-prisoner agent in the chunk drops
			// guard duty, turns Hateful with 5 extra hate and investigates the mayor. The anger
			// line is said even if the mayor is dead.
			if (!mayorAgent.dead)
			{
				if (agent.guardingMayor)
				{
					agent.guardingMayor = false;
					agent.SetFollowing(null);
				}
				agent.relationships.SetRel(mayorAgent, "Hateful");
				agent.relationships.AddRelHate(mayorAgent, 5);
				agent.assignedAgent = mayorAgent;
				agent.SetPreviousDefaultGoal(agent.defaultGoal);
				agent.SetDefaultGoal("Investigate");
				agent.investigation = 9;
				agent.modVigilant = 0;
				agent.oma.modProtectsProperty = 0;
				agent.SetFollowing(null);
				agent.angryAtMayor = true;
			}
			string myLine = "AngerAtMayor" + gc.Choose(1, 2, 3);
			agent.SayDialogue(myLine);
		}
		for (int l = 0; l < gc.objectRealList.Count; l++)
		{
			if (gc.objectRealList[l].objectName == "Speaker")
			{
				Speaker speaker3 = (Speaker)gc.objectRealList[l];
				if (speaker3.startingChunk == startingChunk && speaker3.functional && !speaker3.destroyed)
				{
					speaker3.SpeakerPlay();
				}
			}
		}
	}

	/// <summary>
	/// True as soon as one Speaker in the same starting chunk is functional and not destroyed;
	/// false if there are none.
	/// </summary>
	public bool SpeakersFunctional()
	{
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].objectName == "Speaker")
			{
				Speaker speaker = (Speaker)gc.objectRealList[i];
				if (speaker.startingChunk == startingChunk && speaker.functional && !speaker.destroyed)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A single hit of at least damageThreshold (15, set in SetVars) destroys the turntable
	/// outright.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		base.DestroyMe(damagerObject);
		CheckMusicOff();
	}

	/// <summary>
	/// Server only. Disables every intact speaker in the chunk, sends dancing agents there back to
	/// wandering, and stops the three music tracks.
	/// </summary>
	public void CheckMusicOff()
	{
		if (!gc.serverPlayer)
		{
			return;
		}
		for (int i = 0; i < gc.objectRealList.Count; i++)
		{
			ObjectReal objectReal = gc.objectRealList[i];
			if (objectReal.startingChunk == startingChunk && !objectReal.destroyed && !objectReal.destroying && objectReal.objectRealRealName == "Speaker")
			{
				objectReal.MakeNonFunctional(null);
			}
		}
		for (int j = 0; j < gc.agentList.Count; j++)
		{
			Agent agent = gc.agentList[j];
			if (agent.defaultGoalCode == goalType.Dance && agent.startingChunk == startingChunk)
			{
				agent.SetDefaultGoal("WanderFar");
			}
		}
		if (gc.audioHandler.newCraig)
		{
			gc.audioHandler.Stop(this, "ClubMusic");
			gc.audioHandler.Stop(this, "BadMusic1");
			gc.audioHandler.Stop(this, "BadMusic2");
		}
	}

	/// <summary>
	/// Each agent may spin records once; the list is emptied only by RevertAllVars.
	/// </summary>
	private List<Agent> agentsSpun = new List<Agent>();

	public bool badMusicPlaying;

	/// <summary>
	/// The danger zone from the current bad-music play; BadMusicPlayTime destroys it after its
	/// delay.
	/// </summary>
	public Danger badMusicDanger;
}
