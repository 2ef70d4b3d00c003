/*
 * Forwards 2D trigger contacts from this melee collider to the shared MeleeHitbox, and registers
 * itself on that hitbox in Awake. A contact with an AgentSprite collider is redirected to the
 * agent object behind that sprite.
 */
using UnityEngine;

public class MeleeColliderBox : MonoBehaviour
{
    public GameController gc;
    public Transform tr;
    public MeleeColliders meleeColliders;
    public MeleeHitbox meleeHitbox;

    void Awake()
    {
        tr = transform;
        meleeColliders = tr.parent.parent.GetComponent<MeleeColliders>();
        meleeHitbox = meleeColliders.meleeHitbox;
        meleeHitbox.meleeColliderBox = this;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        GameObject hitThis = other.gameObject;
        if (other.CompareTag("AgentSprite"))
        {
            hitThis = other.GetComponent<AgentColliderBox>().objectSprite.go;
        }

        meleeHitbox.HitObject(hitThis, false);
    }
}
