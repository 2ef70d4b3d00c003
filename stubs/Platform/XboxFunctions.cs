// Stand-in for the game's bridge to Xbox services: not available here.
using UnityEngine;

public class XboxFunctions : MonoBehaviour
{
}
