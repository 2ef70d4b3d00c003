/*
 * Serializable data for one status effect: name, time counters, display flag, removal rules and
 * causing agent.
 */
using UnityEngine;

[System.Serializable]
public class StatusEffect
{
    public string statusEffectName;
    public int curTime;
    public int prevTime;
    public bool onDisplay;
    public int startTime;
    public bool infiniteTime;
    public bool dontRemoveOnDeath;
    public bool removeOnKnockout;
    public Agent causingAgent;
    public bool keepBetweenLevels = true;
}
