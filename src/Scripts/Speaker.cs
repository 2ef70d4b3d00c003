/*
 * Speaker that shows music notes once the level has fully loaded, except in MayorHouse chunks.
 * Disabling it turns the notes off. Destroying it makes the server check whether any speaker
 * remains in the same starting chunk. If none does, dancing agents and musicians from that chunk
 * switch to WanderFar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class Speaker : ObjectReal
{
    public Speaker()
    {
    }

    public void SetVars()
    {
        shiftTowardWalls = true;
        interactable = false;
        pickUppable = true;
        damageThreshold = 15;
        customShadow = true;
        fourDirection = true;
        electronic = true;
        faceAwayFromWalls = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        StopAllCoroutines();
    }
    protected override void Awake()
    {
        base.Awake();
        SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        SetVars();
    }

    protected override void Start()
    {
        base.Start();
        StartCoroutine(StartSpeakerPlayLate());
    }

    IEnumerator StartSpeakerPlayLate()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }

        if (startingChunkRealDescription != "MayorHouse")
        {
            SpeakerPlay();
        }
    }

    public void SpeakerPlay()
    {
        gc.spawnerMain.SpawnStateIndicator(this, "MusicNotes");
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);

        // The functional flag limits TurnOffMusicNotes to the first disable.
        if (functional)
        {
            functional = false;
            TurnOffMusicNotes();
        }
    }

    public void TurnOffMusicNotes()
    {
        // Guarded because a speaker may have no indicator to turn off.
        if (stateIndicator != null)
        {
            stateIndicator.StateIndicatorOff();
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        base.DestroyMe(damagerObject);
        CheckMusicOff();
    }

    public void CheckMusicOff()
    {
        if (gc.serverPlayer)
        {
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                ObjectReal realObject = gc.objectRealList[i];

                // The scan does not skip this speaker itself; it relies on the destroyed and
                // destroying flags after base.DestroyMe. Matching uses objectRealRealName and
                // startingChunk, so speakers in other chunks don't count.
                if (realObject.startingChunk == startingChunk && !realObject.destroyed && !realObject.destroying &&
                    realObject.objectRealRealName == "Speaker")
                {
                    //There's still a speaker in the location, we're done here.
                    return;
                }
            }

            //no speakers in the room anymore, turn all music off in the room if we still have some

            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent agent = gc.agentList[i];

                // Agents with a Dance default goal, or named Musician, switch to WanderFar only
                // when they share the speaker's starting chunk.
                if (agent.defaultGoalCode == goalType.Dance || agent.agentName == "Musician")
                {
                    if (agent.startingChunk == startingChunk)
                    {
                        agent.SetDefaultGoal("WanderFar");
                    }
                }

            }
        }
    }
}
