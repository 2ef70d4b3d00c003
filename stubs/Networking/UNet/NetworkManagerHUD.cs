// Stand-in for UNet's UnityEngine.Networking.NetworkManagerHUD: the debug buttons of a NetworkManager; nothing is drawn.
namespace UnityEngine.Networking
{
	public class NetworkManagerHUD : MonoBehaviour
	{
		public bool showGUI = true;
	}
}
