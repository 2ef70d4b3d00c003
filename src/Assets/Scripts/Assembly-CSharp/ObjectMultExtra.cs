/*
 * A networked behaviour with no members of its own.
 */
using UnityEngine.Networking;

public class ObjectMultExtra : NetworkBehaviour
{
}
