/*
 * A Minimap that declares nothing beyond what Minimap has.
 */
using UnityEngine;

public class MinimapBig : Minimap
{
}
