// Stand-in for A* Pathfinding's SimpleSmoothModifier: a path modifier that is switched on or off; straight paths need no smoothing.
using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// Empty, so nothing is smoothed, unlike A* Pathfinding's, which smooths Seeker paths.
	/// </summary>
	public class SimpleSmoothModifier : MonoBehaviour
	{
	}
}
