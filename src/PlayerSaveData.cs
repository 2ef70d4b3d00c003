/*
 * Serializable container that stores one integer, the player's health.
 */
using System;

[Serializable]
internal class PlayerSaveData
{
	public int health;
}
