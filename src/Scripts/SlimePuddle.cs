/*
 * Floor hazard that poisons agents touching it. SetVars makes it passable to bullets and melee,
 * marks it dangerous to walk, and starts a coroutine. Once early loading is done, that coroutine
 * applies pathfinding tag 11 through the PathingHelper child's GraphUpdateScene. Awake also
 * replaces objectCollider with the ObjectColliderChild box, which Start resizes to 0.8 by 0.8
 * around the centre.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using Pathfinding;

public class SlimePuddle : ObjectReal
{
    public SlimePuddle()
    {
    }

    public void SetVars()
    {
        OnFloor = true;
        interactable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        damageAccumulates = false;
        noInterest = true;
        noLight = true;
        fireProof = true;
        damageAccumulates = false;
        noShadow = true;
        onShadowLayer = true;
        usingObjectColliderChild = true;

        StartCoroutine(WaitForLoadCompleteEarly());
        SetSDangerousToWalk(true);
        dontRecycleOrDestroy = true;
        notRealObject = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        StopAllCoroutines();
        pathingHelper.RevertAllVars();
    }
    protected override void Awake()
    {
        base.Awake();
        SetVars();

        pathingHelper = tr.Find("PathingHelper").GetComponent<PlayfieldObject>();
        objectCollider = tr.Find("ObjectColliderChild").GetComponent<BoxCollider2D>();
        originalBoxColliderSize = objectCollider.size;
        originalBoxColliderOffset = objectCollider.offset;
        originalBoxColliderActive = objectCollider.enabled;
        objectName = "SlimePuddle";
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();

        SetVars();

        objectCollider.enabled = true;

        pathingHelper.oga = pathingHelper.GetComponent<ObjectMultGeneric>();
        pathingHelper.RecycleAwake();
    }

    protected override void Start()
    {
        base.Start();

        objectCollider.offset = new Vector2(0, 0);
        objectCollider.size = new Vector2(0.8f, 0.8f);
    }

    IEnumerator WaitForLoadCompleteEarly()
    {
        // When loading is already complete, this waits one frame before touching pathingHelper.
        // SetVars starts the coroutine before Awake assigns pathingHelper, so without the yield
        // the first Awake would read it before assignment.
        if (gc.loadCompleteEarly)
        {
            yield return null;
        }

        while (!gc.loadCompleteEarly)
        {
            yield return null;
        }

        pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 11;
        pathingHelper.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
    }

    public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideStay(collidingObject, isTrigger);

        // Agents re-trigger the contact only on the frame they land, so an agent already
        // overlapping the puddle when it lands is poisoned too.
        if (collidingObject.isAgent && collidingObject.playfieldObjectAgent.justLandedFrame)
        {
            ObjectCollide(collidingObject, isTrigger);
        }
    }
    
    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);

        if (collidingObject.playfieldObjectType == "Agent")
        {
            Agent otherAgent = (Agent)collidingObject;

            // Only living, non-ghost, non-hologram agents with an active brain that aren't object
            // agents are affected. The Poisoned check stops the sound and effect from repeating
            // while the status lasts.
            if (!otherAgent.dead && !otherAgent.ghost && !otherAgent.objectAgent && !otherAgent.hologram && otherAgent.brain.active &&
                !otherAgent.statusEffects.hasStatusEffect("Poisoned"))
            {
                gc.audioHandler.Play(otherAgent, "Poisoned");
                otherAgent.statusEffects.AddStatusEffect("Poisoned");
            }
        }
    }
}
