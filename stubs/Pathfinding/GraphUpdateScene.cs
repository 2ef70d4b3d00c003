// Stand-in for A* Pathfinding's GraphUpdateScene: keeps the tag and penalty it would set on the graph, with the bounds of the object's collider.
using UnityEngine;

namespace Pathfinding
{
	public class GraphUpdateScene : MonoBehaviour
	{
		public int setTag;

		public bool modifyTag;

		public int penaltyDelta;

		public void Apply()
		{
			if (AstarPath.active != null)
			{
				AstarPath.active.UpdateGraphs(GetBounds());
			}
		}

		public Bounds GetBounds()
		{
			Collider2D collider = GetComponent<Collider2D>();
			if (collider != null)
			{
				return collider.bounds;
			}
			return new Bounds(transform.position, Vector3.zero);
		}
	}
}
