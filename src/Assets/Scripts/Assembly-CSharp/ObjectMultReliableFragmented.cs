/*
 * Network behaviour subclass that adds no fields or methods; only inherited behaviour applies.
 */
using UnityEngine.Networking;

public class ObjectMultReliableFragmented : NetworkBehaviour
{
}
