/*
 * An empty component type; GameController keeps a list of these.
 */
using UnityEngine;

public class FactoryItem : MonoBehaviour
{
}
