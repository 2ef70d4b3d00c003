/*
 * Chooses which one pre-built trigger collider is live during a melee attack, from the weapon's
 * horizontal scale and the Melee component's animation class. Awake finds the weapon, arm and
 * hitbox transforms and twenty collider objects by fixed child positions, so the prefab's child
 * order must stay as it is. In each physics step, FixedUpdate moves this object onto the arm or
 * hitbox, reads the weapon's x scale, and turns on one collider of the fist, stab or swing group
 * while turning off the rest of that group. OnDisable switches every collider off, so a later
 * activation starts with none of them live.
 */
using UnityEngine;

public class MeleeColliders : MonoBehaviour
{
    public GameController gc;
    public Transform tr;
    public GameObject go;
    public Transform meleeTr;
    public Transform arm1Tr;
    public Transform meleeHitboxTr;

    /// <summary>
    /// Holds the last x scale read from the weapon transform in FixedUpdate; it is overwritten
    /// every step and only mirrors that reading.
    /// </summary>
    public float myScale = 0f;
    /// <summary>
    /// Ten fist colliders, cached from the fist group's children 0 to 9. The Fist and Claw cases
    /// both use this set, one collider per 0.2-wide scale band.
    /// </summary>
    public GameObject fistCollider1;
    public GameObject fistCollider2;
    public GameObject fistCollider3;
    public GameObject fistCollider4;
    public GameObject fistCollider5;
    public GameObject fistCollider6;
    public GameObject fistCollider7;
    public GameObject fistCollider8;
    public GameObject fistCollider9;
    public GameObject fistCollider10;

    /// <summary>
    /// Five stab colliders from the stab group's children 0 to 4, chosen by 0.1-wide scale bands
    /// that start at 1.15.
    /// </summary>
    public GameObject stabCollider1;
    public GameObject stabCollider2;
    public GameObject stabCollider3;
    public GameObject stabCollider4;
    public GameObject stabCollider5;

    /// <summary>
    /// Five swing colliders from the swing group's children 0 to 4; they use the same scale bands
    /// as the stab set.
    /// </summary>
    public GameObject swingCollider1;
    public GameObject swingCollider2;
    public GameObject swingCollider3;
    public GameObject swingCollider4;
    public GameObject swingCollider5;

    public BoxCollider2D boxCollider1;
    public BoxCollider2D boxCollider2;
    public BoxCollider2D boxCollider3;
    public BoxCollider2D boxCollider4;
    public BoxCollider2D boxCollider5;

    /// <summary>
    /// Group parents for the three collider sets, cached as children 0, 1 and 2 of this object in
    /// that order.
    /// </summary>
    public Transform fistTr;
    public Transform stabTr;
    public Transform swingTr;

    public Melee melee;
    /// <summary>
    /// Hitbox found under the arm. Its transform anchors the stab colliders, and MeleeColliderBox
    /// reads this field in its own Awake to reach the hitbox.
    /// </summary>
    public MeleeHitbox meleeHitbox;

    void Awake()
    {
        gc = GameController.gameController;
        tr = transform;
        go = gameObject;
        // The sibling at index 0 under this object's parent is taken as the weapon transform, and
        // that sibling's first child as the arm. Reordering those siblings in the prefab would
        // wire up the wrong objects.
        meleeTr = tr.parent.GetChild(0).transform;
        arm1Tr = tr.parent.GetChild(0).GetChild(0).transform;
        // Child order here decides which group is fist, stab and swing. The fist group needs at
        // least ten children and the other two at least five each, or GetChild throws.
        fistTr = tr.GetChild(0).transform;
        stabTr = tr.GetChild(1).transform;
        swingTr = tr.GetChild(2).transform;
        fistCollider1 = fistTr.GetChild(0).gameObject;
        fistCollider2 = fistTr.GetChild(1).gameObject;
        fistCollider3 = fistTr.GetChild(2).gameObject;
        fistCollider4 = fistTr.GetChild(3).gameObject;
        fistCollider5 = fistTr.GetChild(4).gameObject;
        fistCollider6 = fistTr.GetChild(5).gameObject;
        fistCollider7 = fistTr.GetChild(6).gameObject;
        fistCollider8 = fistTr.GetChild(7).gameObject;
        fistCollider9 = fistTr.GetChild(8).gameObject;
        fistCollider10 = fistTr.GetChild(9).gameObject;

        stabCollider1 = stabTr.GetChild(0).gameObject;
        stabCollider2 = stabTr.GetChild(1).gameObject;
        stabCollider3 = stabTr.GetChild(2).gameObject;
        stabCollider4 = stabTr.GetChild(3).gameObject;
        stabCollider5 = stabTr.GetChild(4).gameObject;

        swingCollider1 = swingTr.GetChild(0).gameObject;
        swingCollider2 = swingTr.GetChild(1).gameObject;
        swingCollider3 = swingTr.GetChild(2).gameObject;
        swingCollider4 = swingTr.GetChild(3).gameObject;
        swingCollider5 = swingTr.GetChild(4).gameObject;

        // The hitbox is the arm's first child. Its transform is cached because the Stab case
        // copies its position on every physics step.
        meleeHitbox = arm1Tr.GetChild(0).GetComponent<MeleeHitbox>();
        meleeHitboxTr = meleeHitbox.transform;

        // Melee lives on the weapon transform. FixedUpdate reads its animClass on every step, so
        // this lookup has to succeed before the first physics step.
        melee = meleeTr.GetComponent<Melee>();
    }

    void OnDisable()
    {
        // Each collider object is deactivated itself, not just through its group parent, so it
        // stays off when this object becomes active again. FixedUpdate then turns on only the
        // collider that the current class and scale call for. A switch case touches only its own
        // group, so a collider left on from an earlier attack of another class would otherwise
        // come back live.
        fistCollider1.SetActive(false);
        fistCollider2.SetActive(false);
        fistCollider3.SetActive(false);
        fistCollider4.SetActive(false);
        fistCollider5.SetActive(false);
        fistCollider6.SetActive(false);
        fistCollider7.SetActive(false);
        fistCollider8.SetActive(false);
        fistCollider9.SetActive(false);
        fistCollider10.SetActive(false);

        stabCollider1.SetActive(false);
        stabCollider2.SetActive(false);
        stabCollider3.SetActive(false);
        stabCollider4.SetActive(false);
        stabCollider5.SetActive(false);

        swingCollider1.SetActive(false);
        swingCollider2.SetActive(false);
        swingCollider3.SetActive(false);
        swingCollider4.SetActive(false);
        swingCollider5.SetActive(false);
    }

    private void FixedUpdate()
    {
        // The weapon's x scale is the only size input; y and z are ignored. A zero or negative x
        // is below every lower bound, so it selects the first collider of whichever group is in
        // use.
        myScale = meleeTr.localScale.x;
        // Class names are matched exactly and are case-sensitive. Any other value, null included,
        // goes to default and leaves every collider as it was.
        switch (melee.animClass)
        {
            case "Fist":
                // Fist: the collider group follows the arm's world position.
                tr.position = arm1Tr.position;
                // The rotation is written only when it differs, so a Claw attack's 315-degree tilt
                // is undone on the first Fist step that follows it.
                if (fistTr.localEulerAngles.z != 0f)
                {
                    fistTr.localEulerAngles = Vector3.zero;
                }
                // Fist bands are 0.2 wide from 1.3 to 2.9, and each lower bound is inclusive. For
                // example, scale 1.0 picks collider 1, exactly 1.3 picks collider 2, 1.6 picks
                // collider 3 because 1.5 <= 1.6 < 1.7, and 3.2 picks collider 10.
                if (myScale < 1.3f)
                {
                    fistCollider1.SetActive(true);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 1.3f && myScale < 1.5f)
                {
                    // Every branch writes all ten fist objects, so the collider enabled in the
                    // previous step is switched off in the same step that enables the new one;
                    // exactly one fist collider stays on.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(true);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 1.5f && myScale < 1.7f)
                {
                    // Scale 1.55 lands in this branch, [1.5, 1.7). The >= test only repeats what
                    // the failed test before it already guarantees, so only the upper bound
                    // decides the band.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(true);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 1.7f && myScale < 1.9f)
                {
                    // A weapon scaled to 1.8 uses the fourth fist collider.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(true);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 1.9f && myScale < 2.1f)
                {
                    // Scale 2.0 falls in [1.9, 2.1) and enables the fifth collider; a scale of
                    // exactly 2.1 already moves on to the sixth.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(true);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.1f && myScale < 2.3f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(true);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.3f && myScale < 2.5f)
                {
                    // For example, scale 2.4 enables the seventh collider.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(true);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.5f && myScale < 2.7f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(true);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.7f && myScale < 2.9f)
                {
                    // Scale 2.8 is in [2.7, 2.9) and enables the ninth collider.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(true);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.9f)
                {
                    // This band has no upper bound: every scale from 2.9 up, however large, shares
                    // the tenth fist collider.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(true);
                }
                break;
            case "Claw":
                // Claw uses the fist collider set and the same scale bands as Fist; it differs
                // only in the group's rotation.
                tr.position = arm1Tr.position;
                // Tilts the group to 315 degrees about z, which is the same as -45 degrees. The
                // angle is written only when the stored value differs, so a later Fist step resets
                // it to zero.
                if (fistTr.localEulerAngles.z != 315f)
                {
                    fistTr.localEulerAngles = new Vector3(0f, 0f, 315f);
                }
                // Scale 1.4 picks fist collider 2 here, just as it would in the Fist case.
                if (myScale < 1.3f)
                {
                    fistCollider1.SetActive(true);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 1.3f && myScale < 1.5f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(true);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 1.5f && myScale < 1.7f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(true);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 1.7f && myScale < 1.9f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(true);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 1.9f && myScale < 2.1f)
                {
                    // Scale 2.0 enables the fifth collider here too.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(true);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.1f && myScale < 2.3f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(true);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.3f && myScale < 2.5f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(true);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.5f && myScale < 2.7f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(true);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.7f && myScale < 2.9f)
                {
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(true);
                    fistCollider10.SetActive(false);
                }
                else if (myScale >= 2.9f)
                {
                    // In this case too, every scale of 2.9 or more uses the tenth collider.
                    fistCollider1.SetActive(false);
                    fistCollider2.SetActive(false);
                    fistCollider3.SetActive(false);
                    fistCollider4.SetActive(false);
                    fistCollider5.SetActive(false);
                    fistCollider6.SetActive(false);
                    fistCollider7.SetActive(false);
                    fistCollider8.SetActive(false);
                    fistCollider9.SetActive(false);
                    fistCollider10.SetActive(true);
                }
                break;
            case "Stab":
                // Stab anchors the group on the hitbox instead of the arm. It applies no rotation,
                // so the stab group keeps whatever rotation it already has.
                tr.position = meleeHitboxTr.position;
                // Stab bands are 0.1 wide from 1.15 to 1.45, narrower than the fist bands. For
                // example, scale 1.0 enables stab collider 1, and 1.3 falls in [1.25, 1.35) and
                // enables stab collider 3.
                if (myScale < 1.15f)
                {
                    stabCollider1.SetActive(true);
                    stabCollider2.SetActive(false);
                    stabCollider3.SetActive(false);
                    stabCollider4.SetActive(false);
                    stabCollider5.SetActive(false);
                }
                else if (myScale >= 1.15f && myScale < 1.25f)
                {
                    // Only the five stab objects are written in these branches. Any fist or swing
                    // collider left on by an earlier class keeps its state until OnDisable runs.
                    stabCollider1.SetActive(false);
                    stabCollider2.SetActive(true);
                    stabCollider3.SetActive(false);
                    stabCollider4.SetActive(false);
                    stabCollider5.SetActive(false);
                }
                else if (myScale >= 1.25f && myScale < 1.35f)
                {
                    stabCollider1.SetActive(false);
                    stabCollider2.SetActive(false);
                    stabCollider3.SetActive(true);
                    stabCollider4.SetActive(false);
                    stabCollider5.SetActive(false);
                }
                else if (myScale >= 1.35f && myScale < 1.45f)
                {
                    // Scale 1.4 enables the fourth stab collider; exactly 1.45 already goes to the
                    // fifth.
                    stabCollider1.SetActive(false);
                    stabCollider2.SetActive(false);
                    stabCollider3.SetActive(false);
                    stabCollider4.SetActive(true);
                    stabCollider5.SetActive(false);
                }
                else if (myScale >= 1.45f)
                {
                    // Any scale of 1.45 or more, for example 2.0, shares the fifth stab collider.
                    stabCollider1.SetActive(false);
                    stabCollider2.SetActive(false);
                    stabCollider3.SetActive(false);
                    stabCollider4.SetActive(false);
                    stabCollider5.SetActive(true);
                }
                break;
            case "Swing":
                // Swing follows the arm as Fist does, but it uses its own five colliders with the
                // stab bands and applies no rotation.
                tr.position = arm1Tr.position;
                // For example, scale 1.2 lies in [1.15, 1.25) and enables swing collider 2, while
                // exactly 1.25 moves on to collider 3.
                if (myScale < 1.15f)
                {
                    swingCollider1.SetActive(true);
                    swingCollider2.SetActive(false);
                    swingCollider3.SetActive(false);
                    swingCollider4.SetActive(false);
                    swingCollider5.SetActive(false);
                }
                else if (myScale >= 1.15f && myScale < 1.25f)
                {
                    swingCollider1.SetActive(false);
                    swingCollider2.SetActive(true);
                    swingCollider3.SetActive(false);
                    swingCollider4.SetActive(false);
                    swingCollider5.SetActive(false);
                }
                else if (myScale >= 1.25f && myScale < 1.35f)
                {
                    swingCollider1.SetActive(false);
                    swingCollider2.SetActive(false);
                    swingCollider3.SetActive(true);
                    swingCollider4.SetActive(false);
                    swingCollider5.SetActive(false);
                }
                else if (myScale >= 1.35f && myScale < 1.45f)
                {
                    swingCollider1.SetActive(false);
                    swingCollider2.SetActive(false);
                    swingCollider3.SetActive(false);
                    swingCollider4.SetActive(true);
                    swingCollider5.SetActive(false);
                }
                else if (myScale >= 1.45f)
                {
                    // Every scale of 1.45 and above shares the fifth swing collider.
                    swingCollider1.SetActive(false);
                    swingCollider2.SetActive(false);
                    swingCollider3.SetActive(false);
                    swingCollider4.SetActive(false);
                    swingCollider5.SetActive(true);
                }
                break;
            default:
                // myScale was still updated above for an unrecognised class, but nothing is moved
                // and no collider is toggled.
                break;
        }
    }
}
