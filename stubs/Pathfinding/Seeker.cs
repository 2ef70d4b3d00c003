// Stand-in for A* Pathfinding's Seeker, Path and OnPathDelegate: a path runs by A* over the graph's nodes that its traversable tags allow (an error where none leads to the end) and is handed to the callback on the next frame.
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
			path.error = route == null;
			for (int i = 0; route != null && i < route.Count; i++)
			{
				path.vectorPath.Add(i == route.Count - 1 && (to.position - end).magnitude < graph.nodeSize ? end : route[i].position);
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
