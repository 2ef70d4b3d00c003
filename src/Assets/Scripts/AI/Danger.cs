/*
 * Marks an area that AI agents should avoid. Trigger callbacks link the danger to each agent whose
 * DangerDetector child collider overlaps it, adding it to that agent's dangers, dangersAvoid and
 * dangerRels lists. DoEnable resets a pooled instance and registers it in the GameController's
 * dangerList. UpdateDanger counts down an optional timer, and DestroyLate or DestroyMe unlink
 * every agent, unregister the danger and recycle its GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Danger : MonoBehaviour
{
	public GameController gc;
	public Transform tr;
	public GameObject go;
	public Collider2D dangerCollider;
	public PlayfieldObject playfieldObject;
	public Agent agent;
	public ObjectReal objectReal;
	public Item item;
	public string dangerType;
	public dangerStatus dangerTypeCode;
	public string dangerSize;
	public dangerSizeType dangerSizeCode;
	public float dangerRadius;
	public float dangerHalfWidth;
	public float dangerHalfHeight;
	public int dangerHate;
	public float timer;
	public int prison;
	public int startingChunk;
	public Vector2 curPosition;
	public bool usingBox;
	public bool usingCircle;
	public bool noFlee;
	public bool avoidInCombat = true;
	public bool destroying;
	public List<Agent> dangerTargets = new List<Agent>();
	public List<GameObject> colliderList = new List<GameObject>();
	public List<Agent> agentList = new List<Agent>();

	/// <summary>
	/// Caches references once per object; DoEnable refreshes only gc, so these cached references
	/// survive pooling.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		tr = base.transform;
		go = base.gameObject;
		dangerCollider = base.GetComponent<Collider2D>();
	}

	/// <summary>
	/// Must run each time the pooled object is reused, because DestroyMe leaves fields such as
	/// destroying set. The Contains check keeps dangerList free of duplicates if DoEnable is called
	/// twice.
	/// </summary>
	public void DoEnable()
	{
		gc = GameController.gameController;
		playfieldObject = null;
		agent = null;
		objectReal = null;
		item = null;
		dangerType = string.Empty;
		dangerTypeCode = dangerStatus.None;
		dangerSize = string.Empty;
		dangerRadius = 0f;
		dangerHalfWidth = 0f;
		dangerHalfHeight = 0f;
		dangerHate = 0;
		timer = 0f;
		prison = 0;
		noFlee = false;
		avoidInCombat = true;
		destroying = false;
		dangerTargets.Clear();
		colliderList.Clear();
		agentList.Clear();
		if (!gc.dangerList.Contains(this))
		{
			gc.dangerList.Add(this);
		}
	}

	/// <summary>
	/// A timer of zero or less means the danger never expires. A positive timer counts down by
	/// frame time: for example, 0.05 minus a 0.1 s frame gives -0.05, and the danger destroys
	/// itself that frame.
	/// </summary>
	public void UpdateDanger()
	{
		if (timer > 0f)
		{
			timer -= Time.deltaTime;
			if (timer <= 0f)
			{
				DestroyMe(false);
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!colliderList.Contains(other.gameObject))
		{
			colliderList.Add(other.gameObject);
		}
		// Only DangerDetector colliders link agents. The Agent is looked up on the collider's
		// parent, and the Contains check stops double registration when several triggers fire.
		if (other.CompareTag("DangerDetector"))
		{
			Agent otherAgent = other.transform.parent.GetComponent<Agent>();
			if (otherAgent != null && !agentList.Contains(otherAgent))
			{
				AddAgent(otherAgent);
			}
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		colliderList.Remove(other.gameObject);
		if (other.CompareTag("DangerDetector"))
		{
			Agent otherAgent = other.transform.parent.GetComponent<Agent>();
			if (otherAgent != null)
			{
				RemoveAgent(otherAgent);
			}
		}
	}

	/// <summary>
	/// Has no duplicate check of its own, so callers must make sure the agent is not already in
	/// agentList.
	/// </summary>
	public void AddAgent(Agent myAgent)
	{
		agentList.Add(myAgent);
		myAgent.dangers.Add(this);
		myAgent.dangersAvoid.Add(this);
		DangerRel dangerRel = new DangerRel();
		dangerRel.myDanger = this;
		myAgent.dangerRels.Add(dangerRel);
	}

	public void RemoveAgent(Agent myAgent)
	{
		agentList.Remove(myAgent);
		myAgent.dangers.Remove(this);
		myAgent.dangersAvoid.Remove(this);
		// Removes only the first DangerRel that points at this danger, which matches the single
		// one AddAgent creates.
		for (int i = 0; i < myAgent.dangerRels.Count; i++)
		{
			if (myAgent.dangerRels[i].myDanger == this)
			{
				myAgent.dangerRels.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// The destroying flag turns repeat calls into no-ops. Unity cannot start a coroutine on an
	/// inactive GameObject, so an inactive danger is destroyed at once instead of one frame later.
	/// </summary>
	public void DestroyLate()
	{
		if (destroying)
		{
			return;
		}
		destroying = true;
		if (go.activeInHierarchy)
		{
			StartCoroutine(DestroyingLate());
		}
		else
		{
			DestroyMe(false);
		}
	}

	private IEnumerator DestroyingLate()
	{
		yield return null;
		DestroyMe(true);
	}

	public void DestroyMe(bool late)
	{
		destroying = true;
		// Each pass of RemoveAgent drops agentList[0], so the loop ends once every linked agent is
		// unlinked.
		while (agentList.Count > 0)
		{
			RemoveAgent(agentList[0]);
		}
		gc.dangerList.Remove(this);
		gc.dangerListNoCollider.Remove(this);
		// Clears the owner's back-reference only if it still points here, so a newer danger on the
		// same object is left alone.
		if (playfieldObject != null && playfieldObject.danger == this)
		{
			playfieldObject.danger = null;
			playfieldObject.hasDanger = false;
		}
		dangerTargets.Clear();
		colliderList.Clear();
		ObjectPoolExtensions.Recycle(go);
	}
}
