// Stand-in for Light2D's LightingSystem: the camera's lighting pass, switched on or off; it keeps the ambient light loop count and renders nothing.
using UnityEngine;

namespace Light2D
{
	public class LightingSystem : MonoBehaviour
	{
		public int ambientLightLoops;

		public void LoopAmbientLight(int loops)
		{
			ambientLightLoops = loops;
		}
	}
}
