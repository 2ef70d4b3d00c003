// Stand-in for Unity's UnityEngine.Audio.AudioMixer: a mixer asset that mixes nothing.
namespace UnityEngine.Audio
{
	/// <summary>
	/// Empty, with no SetFloat or GetFloat as in Unity.
	/// </summary>
	public class AudioMixer : Object
	{
	}
}
