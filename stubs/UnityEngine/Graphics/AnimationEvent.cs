// Stand-in for Unity's UnityEngine.AnimationEvent: a function called, by SendMessage on the animated object, when a clip reaches its time.
namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;

		public string functionName;

		public AnimationEvent()
		{
		}

		public AnimationEvent(float time, string functionName)
		{
			this.time = time;
			this.functionName = functionName;
		}
	}
}
