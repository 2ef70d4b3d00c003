// Stand-in for Unity's UnityEngine.EventSystems.RaycastResult: a UI object found under the pointer.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject;
	}
}
