// Stand-in for Unity's UnityEngine.AudioListener: the ears of a camera; hears nothing.
namespace UnityEngine
{
	/// <summary>
	/// Empty, unlike Unity's, which has static volume and pause.
	/// </summary>
	public class AudioListener : Behaviour
	{
	}
}
