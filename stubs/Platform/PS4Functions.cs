// Stand-in for the game's bridge to PlayStation 4 services: not available here.
using UnityEngine;

public class PS4Functions : MonoBehaviour
{
}
