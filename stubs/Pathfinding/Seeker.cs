// Stand-in for A* Pathfinding's Seeker, Path and OnPathDelegate: a path runs straight from its start to its end and is handed to the callback on the next frame.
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
			path.vectorPath.Add(start);
			path.vectorPath.Add(end);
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
