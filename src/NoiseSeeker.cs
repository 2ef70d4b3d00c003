/*
 * Requests a path from the parent agent to a noise. A reachable path adds the agent to agentsHeard
 * and refills the noise's timeLeft to 1.1 s, and every result increments numPathsMade.
 */
using UnityEngine;
using Pathfinding;

public class NoiseSeeker : MonoBehaviour
{
	private Seeker seeker;
	private Path path;
	private Noise noise;
	private Agent agent;

	private void Awake()
	{
		seeker = GetComponent<Seeker>();
		// Requires an Agent on the parent transform.
		agent = base.transform.parent.GetComponent<Agent>();
	}

	public void Seek(Noise myNoise)
	{
		noise = myNoise;
		seeker.StartPath(base.transform.position, noise.tr.position, OnPathComplete);
	}

	public void OnPathComplete(Path p)
	{
		if (!p.error)
		{
			noise.numPathsMade++;
			noise.agentsHeard.Add(agent);
			noise.timeLeft = 1.1f;
		}
		else
		{
			noise.numPathsMade++;
		}
		// The final reply returns the noise to state 0.
		if (noise.numPathsMade == noise.numAgentsHeard)
		{
			noise.state = 0;
		}
	}
}
