// Stand-in for Unity's UnityEngine.Shader: a named shader that draws nothing.
namespace UnityEngine
{
	public class Shader : Object
	{
	}
}
