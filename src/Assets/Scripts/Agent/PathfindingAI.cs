/*
 * Moves an agent along paths from the Pathfinding Seeker. UpdatePathfindingAI decides when to
 * request a path and sets searchingPath until the Seeker calls OnPathComplete, which stores the
 * result. FixedUpdatePathfindingAI then pushes the agent's rigidbody toward each waypoint in turn.
 * Both update methods act only while agent.pathing is 1: a failed search sets it to 2 and arrival
 * sets it to 0. A confused agent steers along a random unit vector that is picked again every 0.5
 * to 1.5 seconds.
 */
using Pathfinding;
using UnityEngine;

public class PathfindingAI : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	public Seeker seeker;
	public Path path;
	public int currentWaypoint;
	public float nextWaypointDistance = 0.32f;
	public float arrivedDistance = 0.32f;
	public float repathRate = 0.5f;
	public float lastRepath;
	public bool rePath;
	public bool searchingPath;
	public Vector3 targetPosition;
	public Vector2 confusedDir;
	public float confusedCountdown;

	private void Awake()
	{
		gc = GameController.gameController;
		agent = base.GetComponent<Agent>();
		seeker = base.GetComponent<Seeker>();
	}

	public void RecycleStart()
	{
		RevertAllVars();
	}

	public void RevertAllVars()
	{
		path = null;
		currentWaypoint = 0;
		lastRepath = 0f;
		rePath = false;
		searchingPath = false;
		targetPosition = Vector3.zero;
		confusedDir = Vector2.zero;
		confusedCountdown = 0f;
	}

	/// <summary>
	/// Drops the current path and forces a new request on the next UpdatePathfindingAI, because
	/// path is null and rePath is true.
	/// </summary>
	public void DoMustChangeDirection()
	{
		path = null;
		currentWaypoint = 0;
		rePath = true;
	}

	/// <summary>
	/// Follows a live destination object while the flag is set and the object exists, and otherwise
	/// uses the stored destination position.
	/// </summary>
	public Vector3 GetDestination()
	{
		if (agent.hasFinalDestObject && agent.finalDestObject != null)
		{
			return agent.finalDestObject.tr.position;
		}
		return agent.finalDestPosition;
	}

	public void UpdatePathfindingAI()
	{
		// This timer runs even when the agent is not pathing, so confusedDir is already set when
		// movement starts.
		if (agent.confused)
		{
			confusedCountdown -= Time.deltaTime;
			if (confusedCountdown <= 0f)
			{
				confusedCountdown = Random.Range(0.5f, 1.5f);
				confusedDir = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
			}
		}
		if (agent.pathing != 1 || agent.dead || searchingPath)
		{
			return;
		}
		if (!agent.hasFinalDestPosition && !agent.hasFinalDestObject)
		{
			return;
		}
		Vector3 destination = GetDestination();
		lastRepath += Time.deltaTime;
		// Requests a path when there is none, on demand, or when a tracked object has moved. For
		// example, after 0.5 s have passed since the last request, an object 0.4 away from the
		// last requested target triggers one, because 0.4 exceeds 0.32.
		if (path == null || rePath || agent.newTargetPosition || (agent.hasFinalDestObject && lastRepath >= repathRate && Vector2.Distance(destination, targetPosition) > nextWaypointDistance))
		{
			agent.newTargetPosition = false;
			rePath = false;
			lastRepath = 0f;
			targetPosition = destination;
			// Set before StartPath so that no second request goes out while this one is pending;
			// OnPathComplete clears it.
			searchingPath = true;
			seeker.StartPath(agent.tr.position, destination, OnPathComplete);
		}
	}

	/// <summary>
	/// A failed search moves pathing from 1 to 2, which stops both update methods. Any other
	/// pathing value is left as it is.
	/// </summary>
	public void OnPathComplete(Path p)
	{
		searchingPath = false;
		if (p.error)
		{
			path = null;
			if (agent.pathing == 1)
			{
				agent.pathing = 2;
			}
			return;
		}
		path = p;
		currentWaypoint = 0;
	}

	public void FixedUpdatePathfindingAI()
	{
		if (agent.pathing != 1 || path == null || agent.dead)
		{
			return;
		}
		Vector3 position = agent.tr.position;
		// Skips every waypoint closer than 0.32, so several waypoints can be passed in one physics
		// step.
		while (currentWaypoint < path.vectorPath.Count && Vector2.Distance(position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
		{
			currentWaypoint++;
		}
		if (currentWaypoint >= path.vectorPath.Count)
		{
			path = null;
			currentWaypoint = 0;
			// If the path ran out but the tracked object is more than 0.64 (twice arrivedDistance)
			// away, a new path is requested instead of stopping the agent.
			if (agent.hasFinalDestObject && agent.finalDestObject != null && Vector2.Distance(position, agent.finalDestObject.tr.position) > arrivedDistance * 2f)
			{
				rePath = true;
				return;
			}
			agent.walking = false;
			agent.pathing = 0;
			return;
		}
		Vector2 dir = path.vectorPath[currentWaypoint] - position;
		if (agent.confused)
		{
			dir = confusedDir;
		}
		if (!agent.walking)
		{
			agent.walking = true;
		}
		// The force is the unit direction times the agent's current speed, so the speed does not
		// depend on how far away the waypoint is.
		agent.rb.AddForce(dir.normalized * agent.GetCurSpeed());
		if (!agent.inCombat)
		{
			float rotationZ = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			// Turns toward the movement angle at a rate of 15 times deltaTime per step; in combat
			// the facing is left alone.
			agent.rb.rotation = Mathf.LerpAngle(agent.rb.rotation, rotationZ, Time.deltaTime * 15f);
		}
	}
}
