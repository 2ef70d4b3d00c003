// Stand-in for UNet's UnityEngine.Networking.MessageBase: a message that writes itself to a NetworkWriter and reads itself back.
namespace UnityEngine.Networking
{
	public abstract class MessageBase
	{
		public virtual void Serialize(NetworkWriter writer)
		{
		}

		public virtual void Deserialize(NetworkReader reader)
		{
		}
	}
}
