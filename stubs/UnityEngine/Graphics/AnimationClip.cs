// Stand-in for Unity's UnityEngine.AnimationClip: an asset with a length in seconds and the events it fires as it plays.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>
		/// A writable field fixed at one second; Unity computes length from the clip.
		/// </summary>
		public float length = 1f;

		public AnimationEvent[] events = new AnimationEvent[0];
	}
}
