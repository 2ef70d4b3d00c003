// Stand-in for the game's bridge to the platform's achievements service: not available here.
using UnityEngine;

public class Achievements : MonoBehaviour
{
	public void CheckAchievementsMultiplayer()
	{
	}

	public void CheckAchievementsMultiplayerClient()
	{
	}
}
