// Stand-in for UNet's UnityEngine.Networking.MsgType: the ids of network messages; OtherTestMessage is the first id past UNet's own.
namespace UnityEngine.Networking
{
	public class MsgType
	{
		public const short Connect = 32;

		public const short OtherTestMessage = 48;
	}
}
