// Stand-in for A* Pathfinding's AstarPath: the scene's pathfinder, reached by AstarPath.active, with its grid graph, scanned and updated by physics.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	public NavGraph[] graphs = new NavGraph[] { new NavGraph() };

	private void Awake()
	{
		active = this;
	}

	private void OnDestroy()
	{
		if (active == this)
		{
			active = null;
		}
	}

	public void Scan()
	{
		graphs[0].Scan();
	}

	public void UpdateGraphs(Bounds bounds)
	{
		graphs[0].UpdateNodes(bounds, 0, -1);
	}
}
