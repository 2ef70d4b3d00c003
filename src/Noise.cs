/*
 * Models a sound in the level and the crimes a victim may later witness because of it. SetupNoise
 * turns volume into a hearing radius. On the server it then either spawns extra "WindowHelper"
 * noises at nearby windows, or, for a helper-typed noise, picks one owning agent for the door or
 * window. OwnCheck then polls noiseCrimes every 0.1 s and turns a sighting of the criminal into
 * hate or strikes. UpdateNoise runs an initial pause and then a countdown that ends in DestroyMe.
 * DoEnable must run on each reuse, because pooled instances keep their old field values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;

/// <summary>
/// One pending crime. The victim must see the criminal, or either criminal when hasCriminal2 is
/// set, before OwnCheck applies hate (strikes == 0) or strikes (strikes &gt; 0).
/// </summary>
[System.Serializable]
public class NoiseCrime
{
	public Agent criminal;
	public Agent criminal2;
	public Agent victim;
	public PlayfieldObject playfieldObject;
	public int strikes;
	public bool hasCriminal;
	public bool hasCriminal2;
}

public class Noise : PlayfieldObject
{
	/// <summary>
	/// Key into gc.noiseDic, taken from the shared gc.noiseCount counter, so each registration gets
	/// a new key.
	/// </summary>
	public int noiseID;
	/// <summary>
	/// Set to 0.2 s in RealAwake and copied into initialPause on each DoEnable.
	/// </summary>
	public float standardInitialPause;
	public float initialPause;
	public float timeTotal;
	/// <summary>
	/// Starts at 1.1 s. In state 1 the noise destroys itself once this reaches 0.
	/// </summary>
	public float timeLeft;
	public float volume;
	/// <summary>
	/// 0 while pausing or waiting on path results, 1 while the countdown runs. UpdateNoise only
	/// counts down and destroys in state 1.
	/// </summary>
	public int state;
	/// <summary>
	/// Not reset by DoEnable, so a volume outside SetupNoise's table keeps the radius from the
	/// previous use.
	/// </summary>
	public float noiseDistance;
	public string type;
	public string type2;
	public List<NoiseCrime> noiseCrimes = new List<NoiseCrime>();
	public List<Agent> agentsHeard = new List<Agent>();
	public bool distraction;
	public Window closestWindow;
	/// <summary>
	/// When numPathsMade reaches this count, state drops back to 0.
	/// </summary>
	public int numAgentsHeard;
	public int numPathsMade;
	public Movement movement;
	public PlayfieldObject playfieldObject;
	public Agent searchAgentSource;
	public bool dontAttract;
	public Agent targetAgent;
	public bool bulletMadeNoise;
	public Agent doorHelperAgent;
	public Agent windowHelperAgent;
	public Agent agent;
	public ObjectReal objectReal;
	public Item item;
	/// <summary>
	/// Only on spawned WindowHelper noises: the noise that caused them, with its position stored
	/// beside it.
	/// </summary>
	public Noise outsideWindowNoise;
	public Vector3 outsideWindowNoisePos;
	public Vector3 playfieldObjectPos;
	/// <summary>
	/// Ends the OwnCheck loop. It is set when noiseCrimes empties and by DestroyMe.
	/// </summary>
	public bool stopInvoke;
	public TileData curTileData;

	/// <summary>
	/// Lets RealAwake run its setup, including base.Awake, only once, even when called before
	/// Unity's Awake.
	/// </summary>
	private bool awoken;
	/// <summary>
	/// True for the single frame TempAwake keeps the object active, so DoEnable ignores that
	/// activation.
	/// </summary>
	private bool doTempAwake;
	private List<WindowHelper> windowHelpers = new List<WindowHelper>();

	public Seeker seeker;
	public Path path;

	protected override void Awake()
	{
		isNoise = true;
		if (!awoken)
		{
			RealAwake();
		}
	}

	public void RealAwake()
	{
		if (!awoken)
		{
            base.Awake();
			awoken = true;
			seeker = GetComponent<Seeker>();
			movement = GetComponent<Movement>();
			standardInitialPause = 0.2f;
			playfieldObjectNoise = this;
			TempAwake();
		}
	}

	/// <summary>
	/// Only while the level is still loading, activates the object for one frame and then
	/// deactivates it again in TempAwake2.
	/// </summary>
	public void TempAwake()
	{
		if (!gc.loadComplete)
		{
			doTempAwake = true;
			go.SetActive(true);
			StartCoroutine(TempAwake2());
		}
	}

	private IEnumerator TempAwake2()
	{
		yield return null;
		go.SetActive(false);
		doTempAwake = false;
	}

	/// <summary>
	/// Resets per-use state. Registration in noiseDic/noiseList happens here only without
	/// activePooling; with pooling, FakeSetActive registers before calling this.
	/// </summary>
	public void DoEnable()
	{
		if (doTempAwake)
		{
			return;
		}
		gc = GameController.gameController;
		if (!gc.activePooling)
		{
			noiseID = gc.noiseCount++;
			gc.noiseDic.Add(noiseID, this);
			gc.noiseList.Add(this);
		}
		timeTotal = 0f;
		timeLeft = 1.1f;
		initialPause = standardInitialPause;
		volume = 1f;
		type = string.Empty;
		type2 = string.Empty;
		distraction = false;
		state = 0;
		closestWindow = null;
		playfieldObject = null;
		searchAgentSource = null;
		playfieldObjectPos = Vector3.zero;
		dontAttract = false;
		targetAgent = null;
		bulletMadeNoise = false;
		doorHelperAgent = null;
		windowHelperAgent = null;
		agent = null;
		objectReal = null;
		item = null;
		outsideWindowNoise = null;
		outsideWindowNoisePos = Vector3.zero;
		stopInvoke = false;
		if (gc.showDebugInfo)
		{
			GetComponent<MeshRenderer>().enabled = true;
			GetComponent<tk2dSprite>().enabled = true;
		}
		path = null;
		numAgentsHeard = 0;
		numPathsMade = 0;
		noiseCrimes.Clear();
		agentsHeard.Clear();
	}

	private void OnDisable()
	{
	}

	public override void FakeSetActive()
	{
		base.FakeSetActive();
		noiseID = gc.noiseCount++;
		gc.noiseDic.Add(noiseID, this);
		gc.noiseList.Add(this);
		DoEnable();
	}

	public override void FakeSetInactive()
	{
		base.FakeSetInactive();
		OnDisable();
	}

	private void Start()
	{
		tr = transform;
	}

	/// <summary>
	/// Errors and successes both count as a completed path. Once all heard agents have answered,
	/// state returns to 0, which halts the state-1 countdown.
	/// </summary>
	public void OnPathComplete(Path p)
	{
		if (!p.error)
		{
			path = p;
			Debug.Log("FOUND PATH");
			numPathsMade++;
		}
		else
		{
			Debug.Log("NO PATH");
			numPathsMade++;
		}
		if (numPathsMade == numAgentsHeard)
		{
			state = 0;
		}
	}

	/// <summary>
	/// Expects volume, type, type2 and playfieldObject to be set by the spawner first. Volume is
	/// matched exactly against the table: for example, 1 gives a radius of 7.4 and 0.8 gives 4.7.
	/// </summary>
	public void SetupNoise()
	{
		curTileData = gc.tileInfo.GetTileData(curPosition);
		if (volume == 0f)
		{
			noiseDistance = 1.28f;
		}
		else if (volume == 0.2f)
		{
			noiseDistance = 1.92f;
		}
		else if (volume == 0.5f)
		{
			noiseDistance = 1.92f;
		}
		else if (volume == 0.7f)
		{
			noiseDistance = 1.92f;
		}
		else if (volume == 0.8f)
		{
			noiseDistance = 4.7f;
		}
		else if (volume == 1f)
		{
			noiseDistance = 7.4f;
		}
		else if (volume == 2f)
		{
			noiseDistance = 10.8f;
		}
		else if (volume == 3f)
		{
			noiseDistance = 10.8f;
		}
		else if (volume == 4f)
		{
			noiseDistance = 24f;
		}
		// Clients stop after computing the radius. They spawn no helper noises, pick no agents and
		// never start OwnCheck.
		if (!gc.serverPlayer)
		{
			return;
		}
		if (type != "WindowHelper" && type != "DoorHelper")
		{
			bool flag = true;
			if (playfieldObject != null && playfieldObject.objectName == "Door")
			{
				flag = false;
			}
			if (flag)
			{
				float num = 100000f;
				closestWindow = null;
				windowHelpers.Clear();
				List<Window> list = gc.windowList;
				for (int i = 0; i < list.Count; i++)
				{
					Window window = list[i];
					if (window.activeObject)
					{
						float num2 = Vector2.Distance(tr.position, window.tr.position);
						if (num2 <= noiseDistance && window.windowHelper.go != null)
						{
							float num3 = Vector2.Distance(tr.position, window.windowHelper.tr.position);
							// Keeps only windows the noise is nearer than that window's helper.
							// For example, with the window 1 unit away and the helper 2 units
							// away, the window qualifies.
							if (num2 < num3)
							{
								windowHelpers.Add(window.windowHelper);
								if (num2 < num)
								{
									num = num2;
									closestWindow = window;
								}
							}
						}
					}
				}
				// A "Joke" noise still gathers windowHelpers but spawns no helper noises.
				if (type != "Joke")
				{
					Noise noise;
					// Only the closest window's helper noise records closestWindow. The other
					// qualifying windows get helper noises without it, and prison windows get
					// none.
					if (closestWindow != null && closestWindow.prisonObject == 0 && gc.serverPlayer)
					{
						noise = gc.spawnerMain.SpawnNoise(closestWindow.windowHelper.tr.position, volume, closestWindow.windowHelper, "WindowHelper");
						noise.outsideWindowNoise = this;
						noise.outsideWindowNoisePos = tr.position;
						noise.closestWindow = closestWindow;
					}
					for (int j = 0; j < windowHelpers.Count; j++)
					{
						WindowHelper windowHelper = windowHelpers[j];
						if (windowHelper.window != closestWindow && windowHelper.window.prisonObject == 0 && gc.serverPlayer)
						{
							noise = gc.spawnerMain.SpawnNoise(windowHelper.tr.position, volume, windowHelper, "WindowHelper");
							noise.outsideWindowNoise = this;
							noise.outsideWindowNoisePos = tr.position;
						}
					}
				}
			}
		}
		// Candidates share the door's starting chunk and owner, are alive, are not prisoners, and
		// stand on a nonzero floor material. The first quest giver or ender found wins outright.
		// Otherwise the nearest candidate wins, except under the "Lockdown" level feeling, where
		// only a quest agent can be picked.
		if (type == "DoorHelper")
		{
			float num4 = 100000f;
			DoorHelper doorHelper = (DoorHelper)playfieldObject;
			Door door = doorHelper.door;
			List<Agent> list2 = gc.activeBrainAgentList;
			for (int k = 0; k < list2.Count; k++)
			{
				Agent agent = list2[k];
				bool flag2 = true;
				// A mayor is skipped whenever any active agent is guarding a mayor.
				if (agent.isMayor)
				{
					for (int l = 0; l < list2.Count; l++)
					{
						if (list2[l].guardingMayor)
						{
							flag2 = false;
							break;
						}
					}
				}
				if (agent.startingChunk == door.startingChunk && door.owner == agent.ownerID && !agent.dead && agent.prisoner == 0 && flag2 && agent.curTileData.floorMaterial != 0)
				{
					float num5 = Vector2.Distance(agent.tr.position, door.tr.position);
					if (agent.questGiverQuest != null || agent.questEnderQuest != null)
					{
						doorHelperAgent = agent;
						break;
					}
					if (num5 < num4 && gc.levelFeeling != "Lockdown")
					{
						doorHelperAgent = agent;
						num4 = num5;
					}
				}
			}
			if (doorHelperAgent != null)
			{
				doorHelperAgent.brainUpdate.slowAIWait = 0;
			}
		}
		if (type == "WindowHelper")
		{
			float num6 = 100000f;
			WindowHelper windowHelper2 = (WindowHelper)playfieldObject;
			Window window2 = windowHelper2.window;
			bool flag4 = false;
			Agent agent2 = null;
			List<Agent> list3 = gc.activeBrainAgentList;
			for (int m = 0; m < list3.Count; m++)
			{
				agent2 = list3[m];
				// Sleeping agents are skipped only for a "RapOnWindow" below volume 3. A louder
				// noise, or any other type2, can still pick them.
				if (agent2.startingChunk == window2.startingChunk && window2.owner == agent2.ownerID && window2.prisonObject == agent2.prisoner && (!agent2.sleeping || !(volume < 3f) || !(type2 == "RapOnWindow")) && !agent2.dead && agent2.curTileData.floorMaterial != 0)
				{
					float num7 = Vector2.Distance(agent2.tr.position, window2.tr.position);
					float num8 = Vector2.Distance(agent2.tr.position, windowHelper2.tr.position);
					// The agent must be nearer the helper than the window, and the nearest such
					// agent to the window. Agents already holding hasWindow are passed over.
					if (num7 < num6 && num8 < num7)
					{
						if (!agent2.hasWindow)
						{
							flag4 = true;
							windowHelperAgent = agent2;
							num6 = num7;
						}
					}
				}
			}
			if (flag4)
			{
				// Claims the agent for 0.5 s, so other window noises in that time choose someone
				// else. If this object is inactive, no coroutine starts and the flag is never
				// cleared here.
				windowHelperAgent.hasWindow = true;
				if (base.gameObject.activeSelf)
				{
					StartCoroutine(HasWindowFalse(windowHelperAgent));
				}
				windowHelperAgent.brainUpdate.slowAIWait = 0;
			}
		}
		if (base.gameObject.activeSelf)
		{
			StartCoroutine(OwnCheck());
		}
	}

	private IEnumerator HasWindowFalse(Agent myAgent)
	{
		yield return new WaitForSeconds(0.5f);
		myAgent.hasWindow = false;
	}

	/// <summary>
	/// Handles at most one witnessed crime per pass, because it breaks right after removing from
	/// the list it is iterating.
	/// </summary>
	public IEnumerator OwnCheck()
	{
		while (!stopInvoke)
		{
			for (int i = 0; i < noiseCrimes.Count; i++)
			{
				NoiseCrime nc = noiseCrimes[i];
				if (nc.hasCriminal)
				{
					if (nc.hasCriminal2)
					{
						bool foundCriminal = false;
						Relationship criminalRel1 = nc.victim.relationships.GetRelationship(nc.criminal);
						// Seeing either criminal applies the outcome to both. Two-criminal entries
						// use SetStrikes, while single ones use AddStrikes.
						if (criminalRel1.HasLOS(string.Empty) && nc.victim.movement.InVisionBoundsAgent(nc.criminal) && !nc.criminal.invisible)
						{
							foundCriminal = true;
						}
						if (!foundCriminal)
						{
							Relationship criminalRel2 = nc.victim.relationships.GetRelationship(nc.criminal2);
							if (criminalRel2.HasLOS(string.Empty) && nc.victim.movement.InVisionBoundsAgent(nc.criminal2) && !nc.criminal2.invisible)
							{
								foundCriminal = true;
							}
						}
						if (foundCriminal)
						{
							if (nc.strikes == 0)
							{
								nc.victim.relationships.SetRelHate(nc.criminal, 5);
								nc.victim.relationships.SetRelHate(nc.criminal2, 5);
							}
							else if (nc.strikes > 0)
							{
								nc.victim.relationships.SetStrikes(nc.criminal, nc.strikes);
								nc.victim.relationships.SetStrikes(nc.criminal2, nc.strikes);
							}
							noiseCrimes.Remove(nc);
							if (noiseCrimes.Count == 0)
							{
								stopInvoke = true;
							}
							break;
						}
					}
					else
					{
						bool flag = false;
						Relationship relationship = nc.victim.relationships.GetRelationship(nc.criminal);
						if (relationship.HasLOS(string.Empty) && nc.victim.movement.InVisionBoundsAgent(nc.criminal) && !nc.criminal.invisible)
						{
							flag = true;
						}
						if (flag)
						{
							if (nc.strikes == 0)
							{
								nc.victim.relationships.SetRelHate(nc.criminal, 5);
							}
							else if (nc.strikes > 0)
							{
								nc.victim.relationships.AddStrikes(nc.criminal, nc.strikes);
							}
							noiseCrimes.Remove(nc);
							if (noiseCrimes.Count == 0)
							{
								stopInvoke = true;
							}
							break;
						}
						// Drops a single-criminal entry whose victim is dead or whose transform is
						// gone. Two-criminal entries have no such check.
						if (nc.victim.dead || nc.victim.tr == null)
						{
							noiseCrimes.Remove(nc);
							if (noiseCrimes.Count == 0)
							{
								stopInvoke = true;
							}
						}
					}
				}
				if (stopInvoke)
				{
					break;
				}
			}
			// Polls every 0.1 s until stopInvoke is set.
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Stops the OwnCheck coroutine before the base teardown.
	/// </summary>
	public override void DestroyMe()
	{
		stopInvoke = true;
		base.DestroyMe();
	}

	/// <summary>
	/// Advances both timers by the frame time. In state 1, a victim whose first goal is a
	/// NoiseReact on this noise refills timeLeft to 1. A DoJob goal marks the noise as wanted but
	/// refills only when the victim has followers. Any other first goal zeroes timeLeft unless an
	/// earlier victim already marked it. Example: with victims [Wander, NoiseReact-this], the first
	/// zeroes timeLeft and the second restores it to 1. Dead victims, or victims with no goals,
	/// leave the countdown running.
	/// </summary>
	public void UpdateNoise()
	{
		timeTotal += Time.deltaTime;
		timeLeft -= Time.deltaTime;
		if (state == 1)
		{
			bool flag = false;
			for (int i = 0; i < noiseCrimes.Count; i++)
			{
				NoiseCrime noiseCrime = noiseCrimes[i];
				if (!noiseCrime.victim.dead && noiseCrime.victim.brain.Goals.Count > 0)
				{
					if (noiseCrime.victim.brain.Goals[0].goalCode == goalType.NoiseReact)
					{
						GoalNoiseReact goalNoiseReact = (GoalNoiseReact)noiseCrime.victim.brain.Goals[0];
						if (goalNoiseReact.noise == this)
						{
							timeLeft = 1f;
							flag = true;
						}
					}
					else if (noiseCrime.victim.brain.Goals[0].goalCode == goalType.DoJob)
					{
						if (noiseCrime.victim.hasFollowing)
						{
							timeLeft = 1f;
						}
						flag = true;
					}
					else if (!flag)
					{
						timeLeft = 0f;
					}
				}
			}
			if (timeLeft <= 0f)
			{
				DestroyMe();
			}
		}
		// The pause runs once from 0.2 s. When it crosses 0, the countdown state begins.
		if (initialPause >= 0f && state == 0)
		{
			initialPause -= Time.deltaTime;
			if (initialPause <= 0f)
			{
				state = 1;
			}
		}
	}
}
