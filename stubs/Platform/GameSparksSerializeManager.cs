// Stand-in for the game's bridge to the GameSparks online backend: not available here, so it never sets achievements.
using UnityEngine;

public class GameSparksSerializeManager : MonoBehaviour
{
	public bool setGameSparksAchievements;
}
