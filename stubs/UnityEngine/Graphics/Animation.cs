// Stand-in for Unity's UnityEngine.Animation: a legacy animation component that plays nothing.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
