/*
 * Adds nothing to NetworkBehaviour; it declares no fields or methods.
 */
using UnityEngine.Networking;

public class ObjectMultExtraVars : NetworkBehaviour
{
}
