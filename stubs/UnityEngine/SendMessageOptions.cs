// Stand-in for Unity's UnityEngine.SendMessageOptions: whether SendMessage needs a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
