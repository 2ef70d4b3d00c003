/*
 * Runs a timed gas cloud that applies status effects to agents standing in it. Trigger enter and
 * exit maintain agentsInGas, and EnterRange chooses which agents this machine handles. GasAgent
 * applies each effect name in contents that the agent lacks, provided the agent has line of sight
 * to the cloud. The server counts timeLeft down in UpdateGas and calls StopGas. Clients instead
 * react when the networked destroying flag turns true. destroying, particlesFading, gasEffect and
 * gasParticlesPosition are stored on objectMultGas, so that component carries the state shared
 * between machines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Gas : PlayfieldObject
{
	public Agent agent;

	public int gasID;

	public List<GameObject> objectList = new List<GameObject>();

	public int damage;

	public List<string> contents = new List<string>();

	public TileInfo tileInfo;

	public float timeLeft;

	public List<Agent> agentsInGas = new List<Agent>();

	public GameObject particles;

	public ObjectMultGas objectMultGas;

	public InvItem syringe;

	public bool canCheck;

	public float timeUntilCheck;

	public ObjectReal sourceObject;

	public bool clientDestroyed;

	public bool neverGoAway;

	/// <summary>
	/// destroying and particlesFading read and write the same objectMultGas.destroying flag, so
	/// setting either one changes both.
	/// </summary>
	public bool destroying
	{
		get
		{
			return objectMultGas.destroying;
		}
		set
		{
			objectMultGas.Networkdestroying = value;
		}
	}

	public Vector3 gasParticlesPosition
	{
		get
		{
			return objectMultGas.gasParticlesPosition;
		}
		set
		{
			objectMultGas.NetworkgasParticlesPosition = value;
		}
	}

	public string gasEffect
	{
		get
		{
			return objectMultGas.gasEffect;
		}
		set
		{
			objectMultGas.NetworkgasEffect = value;
		}
	}

	public bool particlesFading
	{
		get
		{
			return objectMultGas.destroying;
		}
		set
		{
			objectMultGas.Networkdestroying = value;
		}
	}

	/// <summary>
	/// Only clients reset here; on the server DoEnable is not called from OnEnable.
	/// </summary>
	private void OnEnable()
	{
		if (!gc.serverPlayer)
		{
			DoEnable();
		}
	}

	/// <summary>
	/// Resets every field so an object enabled again keeps nothing from its earlier use, and
	/// registers it in gc.gasesList, which OnDisable undoes. The cloud lasts 10 seconds unless
	/// neverGoAway is set later.
	/// </summary>
	public void DoEnable()
	{
		timeLeft = 10f;
		isGas = true;
		gc.gasesList.Add(this);
		agent = null;
		gasID = 0;
		damage = 0;
		objectList.Clear();
		contents.Clear();
		agentsInGas.Clear();
		syringe = null;
		canCheck = false;
		timeUntilCheck = 0.3f;
		destroying = false;
		clientDestroyed = false;
		particlesFading = false;
		sourceObject = null;
		gasEffect = string.Empty;
		startingChunk = 0;
		startingChunkReal = null;
		hasStartingChunkReal = false;
		neverGoAway = false;
		// Particles start here only on clients.
		if (!gc.serverPlayer)
		{
			SetParticles();
		}
	}

	private void OnDisable()
	{
		gc.gasesList.Remove(this);
	}

	protected override void Awake()
	{
		base.Awake();
		objectMultGas = GetComponent<ObjectMultGas>();
	}

	private void Start()
	{
		originalLocation = base.tr.position;
		curPosition = base.tr.position;
		tileInfo = gc.scriptObject.GetComponent<TileInfo>();
		objectName = "Gas";
		if (gc.multiplayerMode)
		{
			objectNetID = GetComponent<NetworkIdentity>().netId;
			if (!gc.serverPlayer)
			{
				// DoEnable cleared contents, so a client rebuilds its single effect name from the
				// networked gasEffect.
				contents.Add(gasEffect);
			}
		}
		playfieldObjectGas = this;
		isGas = true;
	}

	/// <summary>
	/// Adds gasEffect without clearing contents, so it relies on DoEnable having emptied the list
	/// first.
	/// </summary>
	public void RecycleAwakeClient()
	{
		objectNetID = GetComponent<NetworkIdentity>().netId;
		contents.Add(gasEffect);
	}

	public void SetParticles()
	{
		particles = base.tr.Find("P_Gas").gameObject;
		particles.GetComponent<ParticleSystem>().Play();
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		EnterRange(other.gameObject);
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		GameObject gameObject = other.gameObject;
		if (gameObject.CompareTag("Agent"))
		{
			Agent component = gameObject.GetComponent<Agent>();
			agentsInGas.Remove(component);
		}
	}

	public void EnterRange(GameObject myObject)
	{
		// Non-agents are ignored, and so are all agents once the cloud is being destroyed.
		if (!myObject.CompareTag("Agent") || destroying)
		{
			return;
		}
		Agent agent = myObject.GetComponent<Agent>();
		if (!gc.loadComplete)
		{
			return;
		}
		// On the server, remote players are skipped and NPCs plus the local player are gassed; on
		// a client, only the local player is.
		if (gc.serverPlayer)
		{
			if (agent.isPlayer > 0 && !agent.localPlayer)
			{
				return;
			}
		}
		else if (!agent.localPlayer)
		{
			return;
		}
		agentsInGas.Add(agent);
		GasAgent(agent);
	}

	public void GasAgent(Agent myAgent)
	{
		// Gas-resistant, dead, ghost, object, hologram agents and cinematics are exempt from every
		// effect.
		if (myAgent.statusEffects.hasTrait("ResistGas") || myAgent.dead || myAgent.ghost || myAgent.objectAgent || myAgent.hologram || gc.cinematic)
		{
			return;
		}
		// An effect is skipped when the agent already has a status effect with that exact name.
		// The cause passed on, and the one who identifies the syringe, is the gas owner in the
		// agent field, not the victim.
		foreach (string content in contents)
		{
			bool flag = false;
			foreach (StatusEffect statusEffect in myAgent.statusEffects.StatusEffectList)
			{
				if (statusEffect.statusEffectName == content)
				{
					flag = true;
				}
			}
			if (!flag && myAgent.movement.HasLOSPosition360(base.tr.position))
			{
				myAgent.statusEffects.AddStatusEffectSpecial(content, null, agent);
				if (syringe != null)
				{
					agent.statusEffects.IdentifySyringe(syringe.contents[0]);
				}
			}
		}
	}

	public void UpdateGas()
	{
		if (gc.serverPlayer)
		{
			// Once timeLeft is at or below zero the server returns early, so StopGas runs once.
			// For example, 0.01 minus a 0.02 frame gives -0.01 and triggers StopGas; the next
			// frame returns. With neverGoAway the timer never falls here.
			if (!(timeLeft > 0f))
			{
				return;
			}
			if (!neverGoAway)
			{
				timeLeft -= Time.deltaTime;
			}
			if (timeLeft <= 0f)
			{
				StopGas();
			}
		}
		else if (!clientDestroyed && particlesFading)
		{
			clientDestroyed = true;
			timeLeft = 0f;
			particles.GetComponent<ParticleSystem>().Stop();
			StartCoroutine(ParticlesFaded());
		}
	}

	/// <summary>
	/// Does nothing when particles is null, so the cloud then neither fades nor destroys itself
	/// through this path.
	/// </summary>
	public void StopGas()
	{
		if (particles != null)
		{
			particles.GetComponent<ParticleSystem>().Stop();
			StartCoroutine(ParticlesFaded());
			agentsInGas.Clear();
		}
	}

	private IEnumerator ParticlesFaded()
	{
		// Setting the shared flag tells clients to fade. After one second the object is destroyed
		// only if timeLeft is still at or below zero.
		particlesFading = true;
		yield return new WaitForSeconds(1f);
		if (timeLeft <= 0f)
		{
			destroying = true;
			DestroyMe();
		}
	}

	public void LateUpdateGas()
	{
		// Depth tracks height as z = -2 + y/1000; for example, y = 50 gives z = -1.95.
		Vector3 position = new Vector3(base.tr.position.x, base.tr.position.y, -2f + base.tr.position.y * 100f / 100000f);
		base.tr.position = position;
		// canCheck is true only on the frame when the 0.3-second check runs.
		canCheck = false;
		timeUntilCheck -= Time.deltaTime;
		if (timeUntilCheck <= 0f)
		{
			timeUntilCheck = 0.3f;
			canCheck = true;
			// Far agents are gathered first and removed afterwards, so the index loop is not
			// disturbed. Agents more than 1 unit away are dropped even if they are still inside
			// the trigger.
			List<Agent> list = new List<Agent>();
			for (int i = 0; i < agentsInGas.Count; i++)
			{
				GasAgent(agentsInGas[i]);
				if (Vector2.Distance(base.tr.position, agentsInGas[i].tr.position) > 1f)
				{
					list.Add(agentsInGas[i]);
				}
			}
			for (int j = 0; j < list.Count; j++)
			{
				agentsInGas.Remove(list[j]);
			}
		}
	}
}
