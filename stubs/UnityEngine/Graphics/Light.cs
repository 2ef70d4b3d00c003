// Stand-in for Unity's UnityEngine.Light: keeps its range; lights nothing.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float range = 10f;
	}
}
