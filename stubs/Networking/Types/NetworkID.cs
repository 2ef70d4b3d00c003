// Stand-in for UNet's UnityEngine.Networking.Types.NetworkID: the id of a matchmaker match.
namespace UnityEngine.Networking.Types
{
	public enum NetworkID : ulong
	{
	}
}
