// Stand-in for Unity's UnityEngine.Audio.AudioMixerGroup: a named group of a mixer that an AudioSource sends to.
namespace UnityEngine.Audio
{
	/// <summary>
	/// Lacks the audioMixer property of Unity's group.
	/// </summary>
	public class AudioMixerGroup : Object
	{
	}
}
