/*
 * Serializable data for one trait: its name and three flags.
 */
using UnityEngine;

[System.Serializable]
public class Trait
{
    public string traitName;
    public bool requiresUpdates;
    public bool addedInGame;
    public bool justAddedForNewCharacterEveryLevel;
}
