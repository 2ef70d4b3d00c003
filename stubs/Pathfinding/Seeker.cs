// Stand-in for A* Pathfinding's Seeker, Path and OnPathDelegate: a path runs by A* over the graph's nodes that its traversable tags allow, to the end's node or, where that lies outside the start's area, to the nearest node of that area (an error where none leads there), and is handed to the callback on the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public class Path
	{
		public bool error;

		public List<Vector3> vectorPath = new List<Vector3>();

		internal OnPathDelegate callback;
	}

	public class Seeker : MonoBehaviour
	{
		public int traversableTags = -1;

		private Path pendingPath;

		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			Path path = new Path();
			NavGraph graph = AstarPath.active.graphs[0];
			GraphNode from = graph.GetNearest(start, traversableTags);
			GraphNode to = graph.GetNearest(end, traversableTags);
			List<GraphNode> route = from == null || to == null ? null : graph.Search(from, to, traversableTags);
			GraphNode near = route == null && from != null && to != null ? graph.NearestInArea(from, end, traversableTags) : null;
			if (near != null && near != to)
			{
				to = near;
				route = graph.Search(from, to, traversableTags);
			}
			path.error = route == null;
			// From the start itself through the nodes between to the end (or its node, where the end is off the graph).
			for (int i = 0; route != null && i < route.Count - 1; i++)
			{
				path.vectorPath.Add(i == 0 ? start : route[i].position);
			}
			if (route != null)
			{
				path.vectorPath.Add((to.position - end).magnitude < graph.nodeSize ? end : to.position);
			}
			path.callback = callback;
			pendingPath = path;
			return path;
		}

		private void Update()
		{
			if (pendingPath != null)
			{
				Path path = pendingPath;
				pendingPath = null;
				if (path.callback != null)
				{
					path.callback(path);
				}
			}
		}
	}
}
