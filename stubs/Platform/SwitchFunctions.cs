// Stand-in for the game's bridge to Nintendo Switch services: not available here.
using UnityEngine;

public class SwitchFunctions : MonoBehaviour
{
}
