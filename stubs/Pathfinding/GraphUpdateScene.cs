// Stand-in for A* Pathfinding's GraphUpdateScene: the nodes under the object's collider are checked again and given its penalty and, with modifyTag, its tag.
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
				AstarPath.active.graphs[0].UpdateNodes(GetBounds(), (uint)penaltyDelta, modifyTag ? setTag : -1);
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
