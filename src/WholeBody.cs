/*
 * Handles the whole-body fall and get-up steps for an agent. Landing applies damage from
 * damagerItem, or only plays a sound when there is none. Getting up clears the trip flags, and
 * both end methods switch off the hitbox's wholeBodyAnim.
 */
using UnityEngine;
using System.Collections;

public class WholeBody : MonoBehaviour
{
    public GameController gc;
    public Agent agent;

    public Item damagerItem;

    void Awake()
    {

    }

    public void FallOnGround()
    {
        if (damagerItem == null)
        {
            gc.audioHandler.Play(agent, "ChargeLand");
        }
        else
        {
            // Damage is applied only where the agent is owned: the local player, or the server for
            // a non-player agent (isPlayer 0). otherDamageMode is set just for the Damage call and
            // then reset.
            if (agent.localPlayer == true || (gc.serverPlayer && agent.isPlayer == 0))
            {
                agent.slippedOnBananaPeel = true;

                damagerItem.otherDamageMode = true;
                agent.Damage(damagerItem);
                damagerItem.otherDamageMode = false;
            }
            if (gc.tutorial)
            {
                gc.tutorial.BananaPeeledResistanceLeader(agent);
            }
            gc.audioHandler.Play(agent, "SlipLand");
        }
    }

    public void GetUpFromGround()
    {
        agent.tripped = false;
        agent.trippedLocal = false;
        agent.justGotUp = true;

        // isPlayer counts players from 1, so isPlayer - 1 is the zero-based index. The same Trip
        // and Charge calls repeat one frame later.
        if (agent.isPlayer > 0 && agent.localPlayer == true)
        {
            gc.playerControl.SetCantPressGameplayButtons("Trip", 0, agent.isPlayer - 1);
            gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
            StartCoroutine(GetUpFromGround2());
        }
    }

    IEnumerator GetUpFromGround2()
    {
        yield return null;
        gc.playerControl.SetCantPressGameplayButtons("Trip", 0, agent.isPlayer - 1);
        gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
    }

    public void StopWholeBodyAnim()
    {
        agent.agentHitboxScript.wholeBodyAnim.enabled = false;
    }

    public void EndFall()
    {
        // Unlike StopWholeBodyAnim, this also deactivates the whole-body GameObject.
        agent.agentHitboxScript.wholeBodyAnim.enabled = false;
        agent.agentHitboxScript.wholeBodyGo.SetActive(false);
    }
}
