// Stand-in for A* Pathfinding's NavGraph and GraphNode: a graph keeps its nodes (tag, penalty, walkable) and walks them.
using System;
using System.Collections.Generic;

namespace Pathfinding
{
	public class NavGraph
	{
		public List<GraphNode> nodes = new List<GraphNode>();

		public void GetNodes(Func<GraphNode, bool> del)
		{
			foreach (GraphNode node in nodes)
			{
				if (!del(node))
				{
					break;
				}
			}
		}
	}

	public class GraphNode
	{
		public uint Tag;

		public uint Penalty;

		public bool Walkable = true;
	}
}
