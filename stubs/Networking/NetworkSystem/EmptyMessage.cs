// Stand-in for UNet's UnityEngine.Networking.NetworkSystem namespace, which the game imports without using a type of it: its EmptyMessage, a message with no content.
namespace UnityEngine.Networking.NetworkSystem
{
	public class EmptyMessage : MessageBase
	{
	}
}
