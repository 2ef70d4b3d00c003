// Stand-in for UNet's UnityEngine.Networking.PlayerController: a local player object of this host's client.
namespace UnityEngine.Networking
{
	public class PlayerController
	{
		public short playerControllerId = -1;
		public GameObject gameObject;

		internal PlayerController(GameObject go, short playerControllerId)
		{
			gameObject = go;
			this.playerControllerId = playerControllerId;
		}
	}
}
