// Stand-in for UNet's UnityEngine.Networking.NetworkHash128: the asset id of a networked prefab, 128 bits shown as 32 hex digits.
namespace UnityEngine.Networking
{
	public struct NetworkHash128
	{
		public ulong high;
		public ulong low;

		public bool IsValid()
		{
			return high != 0 || low != 0;
		}

		public override string ToString()
		{
			return high.ToString("x16") + low.ToString("x16");
		}
	}
}
