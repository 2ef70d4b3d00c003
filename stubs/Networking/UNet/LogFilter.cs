// Stand-in for UNet's UnityEngine.Networking.LogFilter: UNet's own debug logging, off.
namespace UnityEngine.Networking
{
	public class LogFilter
	{
		public static bool logDebug
		{
			get
			{
				return false;
			}
		}
	}
}
