/*
 * Gives the parent Agent a vision cone using a trigger circle. For each overlapping agent inside
 * the cone it casts rays, and agents hit closer than the nearest wall are added to LOSList. This
 * class never removes entries.
 */
using System.Linq;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.Networking.NetworkSystem;
using Pathfinding;
using Light2D;

public class LineOfSight : MonoBehaviour
{
	public Agent agent;
	CircleCollider2D col;
	public LayerMask myLayerMask;
	public List<GameObject> LOSList = new List<GameObject>();

	void Start()
	{
		agent = transform.parent.GetComponent<Agent>();
		col = GetComponent<CircleCollider2D>();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		// Skips agents already in the list and any collider named Playerr.
		if (other.CompareTag("Agent") && other.name != "Playerr" && !LOSList.Contains(other.gameObject))
		{
			Vector2 dirTar = other.transform.position - transform.position;
			float angle = Vector2.Angle(dirTar, transform.right);

			// LOSCone is the full cone angle, so a cone of 90 accepts targets up to 45 degrees
			// from transform.right.
			if (angle < agent.LOSCone / 2f)
			{
				RaycastHit2D[] ray = Physics2D.RaycastAll(transform.position, dirTar.normalized, col.radius, myLayerMask);

				// Tracks the nearest wall, measured to the wall's transform position rather than
				// the hit point. It stays at 1000000 when no wall is hit.
				float distance = 1000000f;

				for (int i = 0; i < ray.Length; i++)
				{
					RaycastHit2D hit = ray[i];
					if (hit.collider.CompareTag("Wall"))
					{
						if (Vector2.Distance(transform.position, hit.collider.transform.position) < distance)
						{
							distance = Vector2.Distance(transform.position, hit.collider.transform.position);
						}
					}
				}
				// Any agent on the ray nearer than that wall is recorded, not only the agent that
				// triggered the check.
				for (int i = 0; i < ray.Length; i++)
				{
					RaycastHit2D hit = ray[i];
					if (hit.collider.CompareTag("Agent") && Vector2.Distance(transform.position, hit.collider.transform.position) < distance)
					{
						Debug.Log(hit.collider.name);
						if (!LOSList.Contains(hit.collider.gameObject))
						{
							LOSList.Add(hit.collider.gameObject);
						}
					}
				}
			}
		}
	}

	void Update()
	{

	}
}
