/*
 * Relays attack-phase switches to the Melee found on its second child's first child and to the
 * MeleeColliders on that child's second child. These switches enable damage, end it, and allow
 * another attack or movement.
 */
using UnityEngine;

public class MeleeContainer : MonoBehaviour
{
    public Melee melee;
    public MeleeColliders meleeColliders;

    void Awake()
    {
        melee = transform.GetChild(1).transform.GetChild(0).GetComponent<Melee>();
        meleeColliders = transform.GetChild(1).transform.GetChild(1).GetComponent<MeleeColliders>();
    }

    public void stopMeleeAnim()
    {
        // Unless a backstab or sleep kill succeeded, limited invisibility is removed for an agent
        // whose isPlayer is 0 or that is localPlayer, provided oma.superSpecialAbility is off and
        // the agent lacks the named trait. The hitbox is disabled in every case.
        if (!(melee.successfullyBackstabbed || melee.successfullySleepKilled))
        {
            if (melee.agent.isPlayer == 0 || melee.agent.localPlayer)
            {
                if (!melee.agent.oma.superSpecialAbility)
                {
                    if (!melee.agent.statusEffects.hasTrait("FailedAttacksDontEndCamouflage"))
                    {
                        melee.agent.statusEffects.RemoveInvisibleLimited();
                    }
                }
            }
        }
        melee.meleeHitbox.SetDisabled();
    }

    public void SetCanDamage()
    {
        // While the Melee is throwing, neither damage nor the colliders are enabled.
        if (!melee.throwing)
        {
            melee.canDamage = true;
            meleeColliders.go.SetActive(true);
        }
    }

    public void SetCantDamage()
    {
        melee.canDamage = false;
        melee.canMove = true;
        melee.specialLunge = false;
    }

    public void SetCanAttackAgain()
    {
        melee.agent.weaponCooldown = 0f;
        melee.canAttackAgain = true;
    }

    public void SetCanMove()
    {
        melee.canMove = true;
    }
}
