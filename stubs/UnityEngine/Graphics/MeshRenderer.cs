// Stand-in for Unity's UnityEngine.MeshRenderer: a Renderer of a unit quad; draws nothing.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
