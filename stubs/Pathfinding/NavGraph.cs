// Stand-in for A* Pathfinding's grid graph and GraphNode: a grid of width by depth nodes, nodeSize apart from the origin, each walkable where no collider of the mask (a trigger too) stands within diameter / 2, with its tag and penalty; A* over them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public class NavGraph
	{
		public List<GraphNode> nodes = new List<GraphNode>();

		public int width;

		public int depth;

		public float nodeSize = 1f;

		public float diameter = 1f;

		public LayerMask mask;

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

		public void Scan()
		{
			nodes.Clear();
			for (int y = 0; y < depth; y++)
			{
				for (int x = 0; x < width; x++)
				{
					GraphNode node = new GraphNode();
					node.index = nodes.Count;
					node.position = new Vector3(x * nodeSize, y * nodeSize, 0f);
					node.Walkable = Clear(node.position);
					nodes.Add(node);
				}
			}
		}

		private bool Clear(Vector3 position)
		{
			return !Physics2D.SolidAt(position, diameter / 2f, mask);
		}

		// The nodes in the bounds are checked again (their penalty reset), then given the penalty and, with a tag of 0 or more, that tag.
		public void UpdateNodes(Bounds bounds, uint penalty, int tag)
		{
			int x0 = Mathf.Max(0, Mathf.CeilToInt(bounds.min.x / nodeSize));
			int y0 = Mathf.Max(0, Mathf.CeilToInt(bounds.min.y / nodeSize));
			int x1 = Mathf.Min(width - 1, Mathf.FloorToInt(bounds.max.x / nodeSize));
			int y1 = Mathf.Min(depth - 1, Mathf.FloorToInt(bounds.max.y / nodeSize));
			for (int y = y0; y <= y1 && nodes.Count > 0; y++)
			{
				for (int x = x0; x <= x1; x++)
				{
					GraphNode node = nodes[y * width + x];
					node.Walkable = Clear(node.position);
					node.Penalty = penalty;
					if (tag >= 0)
					{
						node.Tag = (uint)tag;
					}
				}
			}
		}

		public GraphNode GetNearest(Vector3 position, int traversableTags)
		{
			GraphNode best = null;
			float bestDistance = float.PositiveInfinity;
			int cx = Mathf.RoundToInt(position.x / nodeSize);
			int cy = Mathf.RoundToInt(position.y / nodeSize);
			for (int r = 0; r < 4 && best == null; r++)
			{
				for (int y = cy - r; y <= cy + r; y++)
				{
					for (int x = cx - r; x <= cx + r; x++)
					{
						GraphNode node = Node(x, y);
						float d = node == null ? 0f : (node.position - position).sqrMagnitude;
						if (node != null && Traversable(node, traversableTags) && d < bestDistance)
						{
							best = node;
							bestDistance = d;
						}
					}
				}
			}
			return best;
		}

		private GraphNode Node(int x, int y)
		{
			return x < 0 || y < 0 || x >= width || y >= depth || nodes.Count == 0 ? null : nodes[y * width + x];
		}

		private static bool Traversable(GraphNode node, int traversableTags)
		{
			return node.Walkable && ((traversableTags >> (int)node.Tag) & 1) != 0;
		}

		// A* from start to end over the traversable nodes, eight ways (no corner cut), a step costing its length (1000 a node) and the penalty of the node entered; null where no route exists.
		public List<GraphNode> Search(GraphNode start, GraphNode end, int traversableTags)
		{
			if (cost == null || cost.Length != nodes.Count)
			{
				cost = new int[nodes.Count];
				from = new int[nodes.Count];
				seen = new int[nodes.Count];
			}
			search++;
			PriorityQueue<int, int> open = new PriorityQueue<int, int>();
			cost[start.index] = 0;
			from[start.index] = -1;
			seen[start.index] = search;
			open.Enqueue(start.index, 0);
			while (open.Count > 0)
			{
				int node = open.Dequeue();
				if (node == end.index)
				{
					List<GraphNode> route = new List<GraphNode>();
					for (int n = node; n >= 0; n = from[n])
					{
						route.Insert(0, nodes[n]);
					}
					return route;
				}
				int nx = node % width;
				int ny = node / width;
				for (int dy = -1; dy <= 1; dy++)
				{
					for (int dx = -1; dx <= 1; dx++)
					{
						GraphNode next = Node(nx + dx, ny + dy);
						if (next == null || next.index == node || !Traversable(next, traversableTags) || (dx != 0 && dy != 0 && (!Traversable(Node(nx + dx, ny), traversableTags) || !Traversable(Node(nx, ny + dy), traversableTags))))
						{
							continue;
						}
						int c = cost[node] + (dx != 0 && dy != 0 ? 1414 : 1000) + (int)next.Penalty;
						if (seen[next.index] == search && cost[next.index] <= c)
						{
							continue;
						}
						seen[next.index] = search;
						cost[next.index] = c;
						from[next.index] = node;
						int ex = Math.Abs(end.index % width - (nx + dx));
						int ey = Math.Abs(end.index / width - (ny + dy));
						open.Enqueue(next.index, c + 1000 * Math.Max(ex, ey) + 414 * Math.Min(ex, ey));
					}
				}
			}
			return null;
		}

		private int[] cost;

		private int[] from;

		private int[] seen;

		private int search;
	}

	public class GraphNode
	{
		public uint Tag;

		public uint Penalty;

		public bool Walkable = true;

		public Vector3 position;

		internal int index;
	}
}
