// Stand-in for Unity's UnityEngine.AudioClip and AudioType: a sound's name and length in seconds.
namespace UnityEngine
{
	public enum AudioType
	{
		UNKNOWN,
		WAV,
		OGGVORBIS,
		MPEG
	}

	public class AudioClip : Object
	{
		public float length;
	}
}
