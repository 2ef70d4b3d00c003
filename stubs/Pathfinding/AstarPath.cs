// Stand-in for A* Pathfinding's AstarPath: the scene's pathfinder, reached by AstarPath.active, with its graphs; paths run straight, so scans and graph updates change nothing.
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
	}

	public void UpdateGraphs(Bounds bounds)
	{
	}
}
