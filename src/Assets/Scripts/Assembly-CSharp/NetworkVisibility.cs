/*
 * NetworkBehaviour subclass that adds no members of its own.
 */
using UnityEngine.Networking;

public class NetworkVisibility : NetworkBehaviour
{
}
