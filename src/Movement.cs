/*
 * Moves, turns and knocks back the object it sits on through its Rigidbody2D and Transform, and
 * answers line-of-sight, shot-line and auto-aim questions by casting rays. The rotation helpers
 * come in pairs: the plain form sets rb.rotation and the "Tr" form sets the transform at once.
 * "Offset" forms subtract 90 degrees so the local up axis, not the right axis, faces the target.
 * Knockbacks share one pattern: turn briefly to get a direction, add a capped impulse, restore the
 * rotation, then hand off to BouncyPhysics, whose coroutines later restore normal or ice physics.
 * Ray-based checks share the hitsAlloc buffer; they find the nearest blocker, then ask whether the
 * target is hit before it. Awake must run first, and any method that dereferences agent works only
 * on objects that have an Agent component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class Movement : MonoBehaviour
{
  /// <summary>
  /// Shared by every Movement instance. Spill adds each new angle (an integer from 0 to 359) and
  /// drops the oldest once the count passes five, so at most the last five spill angles are
  /// excluded from the next draw.
  /// </summary>
  public static List<int> recentlySpilledAngles = new List<int>();

  private GameController gc;
  /// <summary>
  /// Spill and knockback swap these materials onto the circle collider: BouncyPhysics sets
  /// bouncyPhysics and KnockBackAfter puts normalPhysics back when the knockback window ends.
  /// </summary>
  public PhysicsMaterial2D normalPhysics;
  public PhysicsMaterial2D bouncyPhysics;

  private GameObject objectTarget;
  private PlayfieldObject playfieldObject;
  private Agent agent;
  private PathfindingAI pathfindingAI;
  private Rigidbody2D rb;
  private Transform tr;
  private CircleCollider2D myCircleCollider;
  /// <summary>
  /// Written by LateUpdateMovement. KnockBackItem reads the thrower's copy of this field to get the
  /// direction and size of an item push, so it holds last frame's position only if
  /// LateUpdateMovement is called every frame.
  /// </summary>
  public Vector3 prevPosition;
  /// <summary>
  /// PlayerMovement compares the agent's position with this value each charging frame to tell
  /// whether the charge is stuck. StartChargingForward resets it to zero.
  /// </summary>
  private Vector3 prevChargePos;

  /// <summary>
  /// Ray-based aim and general line-of-sight checks use myLayerMask. HasLOSObject (with its flag
  /// set) and HasLOSCombat use the ItemsCanPass mask. The linecast checks use Efficient, the
  /// interact checks use AllObjects or AllObjectsAndDoors, and HasShotLineGlassWall uses GlassWall.
  /// </summary>
  public LayerMask myLayerMask;
  public LayerMask myLayerMaskItemsCanPass;
  public LayerMask myLayerMaskEfficient;
  public LayerMask myLayerMaskShotLine;
  public LayerMask myLayerMaskAimTarget;
  public LayerMask myLayerMaskAllObjects;
  public LayerMask myLayerMaskAllObjectsAndDoors;
  public LayerMask myLayerMaskGlassWall;

  /// <summary>
  /// Every RaycastNonAlloc call in this class fills this one 15-slot buffer. Hits beyond 15 are
  /// dropped, and each call overwrites the previous results, so the hits are valid only inside the
  /// method that made the cast.
  /// </summary>
  private RaycastHit2D[] hitsAlloc;
  /// <summary>
  /// Scratch field that each hit loop overwrites. It holds nothing meaningful between calls.
  /// </summary>
  private Collider2D myCollider;
  public bool isAgent;
  /// <summary>
  /// Set by KnockBackBump and cleared 0.2 seconds later by KnockBackBumpWait. While this flag and
  /// continueBumping are both true, KnockBackBumpWait2 re-applies the bump impulse on every physics
  /// step.
  /// </summary>
  public bool knockBackBumpedRecently;
  private bool continueBumping;

  /// <summary>
  /// The stored handles let a new knockback stop the previous timer instead of running two side by
  /// side that race to restore physics.
  /// </summary>
  private Coroutine knockBackBumpWait2Coroutine;
  private Coroutine knockBackAfterCoroutine;
  private Coroutine stunLockCoroutine;
  private Coroutine stopChargingFailSafeCoroutine;

  /// <summary>
  /// Counted in calls to DizzyMovement, not in seconds. When it reaches zero, new directions are
  /// drawn and it is reset to between 30 and 89 calls.
  /// </summary>
  public float dizzyCountdown;
  /// <summary>
  /// The east-west and north-south parts of the dizzy walk. Each is -1, 0 or 1, picked by
  /// gc.Choose.
  /// </summary>
  public float EWDizzyDir;
  public float NSDizzyDir;
  /// <summary>
  /// Seconds spent charging while moving less than 0.04 units per frame. Once it passes 2,
  /// PlayerMovement ends the charge.
  /// </summary>
  public float chargingForwardInPlaceTime;

  /// <summary>
  /// Tag strings are kept in fields so the many CompareTag calls in the hit loops reuse the same
  /// instances.
  /// </summary>
  private string tagWall = "Wall";
  private string tagObjectReal = "ObjectReal";
  private string tagAgentSprite = "AgentSprite";
  private string tagDangerDetector = "DangerDetector";

  /// <summary>
  /// Caches the components the rest of the class uses. isAgent becomes true only when an Agent
  /// component is present.
  /// </summary>
  void Awake()
  {
    gc = GameController.gameController;
    rb = GetComponent<Rigidbody2D>();
    tr = transform;
    myCircleCollider = GetComponent<CircleCollider2D>();
    // Fifteen slots set the most hits any single cast in this class can report.
    hitsAlloc = new RaycastHit2D[15];
    playfieldObject = GetComponent<PlayfieldObject>();
    agent = GetComponent<Agent>();
    if (agent != null)
    {
      isAgent = true;
    }
  }

  void Start()
  {
  }

  /// <summary>
  /// Turns the physics rotation toward objectTarget, then moves one frame's step along the
  /// transform's up axis at a fixed 30 units per second.
  /// </summary>
  public void MoveNormal(int speed, tk2dCamera myCamera)
  {
    RotateToObject(objectTarget);
    MoveForwardAtSpeed(30);
  }

  /// <summary>
  /// The Vector2 widens to a Vector3 with z = 0, so this teleport also resets the draw depth.
  /// </summary>
  public void SetPositionTransform(int x, int y)
  {
    Vector2 position = new Vector2(x, y);
    tr.position = position;
  }

  /// <summary>
  /// Unlike SetPositionTransform, the body moves during the next physics step, so the transform
  /// keeps its old position until then.
  /// </summary>
  public void SetPositionRigidBody(int x, int y)
  {
    Vector2 position = new Vector2(x, y);
    rb.MovePosition(position);
  }

  public void SetPositionToObject(GameObject otherObject)
  {
    // Copies only x and y and keeps this object's own z, so its draw depth is unchanged.
    tr.position = new Vector3(otherObject.transform.position.x, otherObject.transform.position.y, tr.position.z);
  }

  /// <summary>
  /// Puts the object under the mouse cursor by converting screen to world space through the
  /// camera's ScreenCamera, then sets z to -1.
  /// </summary>
  public void SetPositionToMouse(tk2dCamera myCamera)
  {
    // Any exception, such as a missing camera, is swallowed. The object then simply stays where it
    // was.
    try
    {
      tr.position = myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
      Vector3 newTransformPos = new Vector3(tr.position.x, tr.position.y, -1);
      tr.position = newTransformPos;
    }
    catch
    {
    }
  }

  /// <summary>
  /// Vector2.Distance drops z, so objects at different depths are measured only in the x-y plane.
  /// </summary>
  public float GetDistance(GameObject object1, GameObject object2)
  {
    return Vector2.Distance(object1.transform.position, object2.transform.position);
  }

  public float GetDistanceMouse(GameObject object1, tk2dCamera myCamera)
  {
    return Vector2.Distance(object1.transform.position, myCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition));
  }

  public void MoveForwardRBExact(float distance)
  {
    // Rotating Vector3.up by the z angle gives the local up direction. For example, z = 90 gives
    // (-1, 0). The full distance is applied in one MovePosition and is not scaled by frame time.
    Vector3 v = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;

    Vector2 force = v.normalized * distance;

    rb.MovePosition(rb.position + force);
  }

  public void MoveForwardRBExactOffset(float distance)
  {
    // Same as MoveForwardRBExact, but along the local right axis. At z = 0 it moves along +x.
    Vector3 v = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;

    Vector2 force = v.normalized * distance;

    rb.MovePosition(rb.position + force);
  }

  public void MoveForwardTransform(float distance)
  {
    // Space.Self makes the translation follow the object's current rotation, and the move is
    // immediate rather than waiting for physics.
    tr.Translate(Vector2.up * distance, Space.Self);
  }

  public void MoveForwardAtSpeed(int speed)
  {
    Vector3 v = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;

    Vector2 force = v.normalized * speed;

    // Because the step is scaled by Time.deltaTime, speed means units per second as long as the
    // method is called once per frame.
    rb.MovePosition(rb.position + (force * Time.deltaTime));
  }

  public void RotateToObject(GameObject otherObject)
  {
    RotateToObject(otherObject.transform);
  }

  public void RotateToObjectTr(GameObject otherObject)
  {
    RotateToObjectTr(otherObject.transform);
  }

  /// <summary>
  /// A null PlayfieldObject is ignored and nothing turns, unlike the GameObject overloads, which
  /// dereference their argument directly.
  /// </summary>
  public void RotateToObject(PlayfieldObject otherObject)
  {
    if (otherObject != null)
    {
      RotateToObject(otherObject.tr);
    }
  }

  public void RotateToObjectTr(PlayfieldObject otherObject)
  {
    if (otherObject != null)
    {
      RotateToObjectTr(otherObject.tr);
    }
  }

  public void RotateToObject(Transform otherObjectTr)
  {
    // Atan2 gives the angle, in degrees, that points the local right axis (+x) at the target. A
    // target straight above gives 90. When both positions are equal, Normalize leaves a zero
    // vector and Atan2(0, 0) yields 0. The result goes through rb.rotation, which the knockback
    // methods read back straight after this call.
    Vector3 diff = otherObjectTr.position - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    rb.rotation = rotationZ;
  }

  /// <summary>
  /// Writing the transform makes the new heading visible at once in tr.eulerAngles, for code that
  /// reads it in the same frame.
  /// </summary>
  public void RotateToObjectTr(Transform otherObjectTr)
  {
    Vector3 diff = otherObjectTr.position - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
  }

  public void RotateToObjectOffset(GameObject otherObject)
  {
    Vector3 diff = otherObject.transform.position - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    // Subtracting 90 points the local up axis (+y) at the target instead of the right axis. A
    // target directly to the right gives 0 - 90 = -90, which turns up toward +x.
    rb.rotation = rotationZ - 90.0f;
  }

  public void RotateToObjectOffsetTr(GameObject otherObject)
  {
    Vector3 diff = otherObject.transform.position - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ - 90.0f);
  }

  public void RotateToAgent(Agent otherAgent)
  {
    // Uses both agents' cached curPosLateUpdate values rather than their transforms, so this
    // Movement must belong to an Agent.
    Vector3 diff = (Vector3)otherAgent.curPosLateUpdate - (Vector3)agent.curPosLateUpdate;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    rb.rotation = rotationZ;
  }

  public void RotateToAgentTr(Agent otherAgent)
  {
    Vector3 diff = (Vector3)otherAgent.curPosLateUpdate - (Vector3)agent.curPosLateUpdate;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
  }

  public void RotateAwayObjectOffset(GameObject otherObject)
  {
    Vector3 diff = otherObject.transform.position - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    // Subtracting 270 is the same as adding 90, so the local up axis points straight away from the
    // object. A target to the right gives -270, which equals 90 and turns up toward -x.
    rb.rotation = rotationZ - 270.0f;
  }

  public void RotateAwayObjectOffsetTr(GameObject otherObject)
  {
    Vector3 diff = otherObject.transform.position - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ - 270.0f);
  }

  public void RotateToPosition(Vector3 pos)
  {
    // Same angle math as RotateToObject, but toward a world point. The z difference is ignored
    // because only diff.x and diff.y reach Atan2.
    Vector3 diff = pos - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    rb.rotation = rotationZ;
  }

  public void RotateToPositionTr(Vector3 pos)
  {
    Vector3 diff = pos - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
  }

  public void RotateToPositionOffset(Vector3 pos)
  {
    Vector3 diff = pos - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    rb.rotation = rotationZ - 90.0f;
  }

  public void RotateToPositionOffsetTr(Vector3 pos)
  {
    Vector3 diff = pos - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ - 90.0f);
  }

  public void RotateToMouse(tk2dCamera myCamera)
  {
    // In the mouse helpers the naming is reversed: the plain form applies the -90 offset (up faces
    // the cursor), while the Offset forms leave the right axis facing the cursor.
    // StartChargingForward uses RotateToMouseOffset, and its charge later travels along the right
    // axis.
    Vector3 diff = myCamera.ScreenCamera.ScreenToWorldPoint(UnityEngine.Input.mousePosition) - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    rb.rotation = rotationZ - 90.0f;
  }

  public void RotateToMouseTr(tk2dCamera myCamera)
  {
    Vector3 diff = myCamera.ScreenCamera.ScreenToWorldPoint(UnityEngine.Input.mousePosition) - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ - 90.0f);
  }

  public void RotateToMouseOffset(tk2dCamera myCamera)
  {
    Vector3 diff = myCamera.ScreenCamera.ScreenToWorldPoint(UnityEngine.Input.mousePosition) - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    rb.rotation = rotationZ;
  }

  public void RotateToMouseTrOffset(tk2dCamera myCamera)
  {
    Vector3 diff = myCamera.ScreenCamera.ScreenToWorldPoint(UnityEngine.Input.mousePosition) - tr.position;
    diff.Normalize();
    float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
  }

  public void RotateToAngle(float angle)
  {
    // MoveRotation turns the body during the next physics step. RotateToAngleTransform applies the
    // angle at once through the transform.
    rb.MoveRotation(angle);
  }

  public void RotateToAngleTransform(float angle)
  {
    tr.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
  }

  /// <summary>
  /// Points this transform's up axis at where the target will be when a bullet can reach it. With P
  /// the offset from shooter to target, V the target's velocity and s the bullet speed, it solves
  /// |P + V t| = s t, that is (V·V - s²) t² + 2 (V·P) t + P·P = 0.
  /// </summary>
  public void AutoAim(Agent myAgent, PlayfieldObject target, Bullet bullet)
  {
    Vector2 position = Vector2.zero;
    float x, y;
    // Only objects tagged Agent get the lead calculation. Any other target is aimed at where it
    // stands now, in the else branch.
    if (target.CompareTag("Agent"))
    {
      x = target.rb.velocity.x;
      y = target.rb.velocity.y;

      float s = bullet.speed;

      // Each square that comes out NaN is replaced by 0, so a NaN velocity or speed cannot poison
      // the whole quadratic.
      float a = (x * x);
      if (float.IsNaN(a))
      {
        a = 0;
      }
      float b = (y * y);
      if (float.IsNaN(b))
      {
        b = 0;
      }
      float c = (s * s);
      if (float.IsNaN(c))
      {
        c = 0;
      }
      // first is the quadratic's t² coefficient: target speed squared minus bullet speed squared.
      float first = a + b - c;
      // d is the dot product of the target's velocity and its offset from myAgent, so second is
      // the linear coefficient 2 (V·P).
      float d = (x * (target.tr.position.x - myAgent.tr.position.x) + y * (target.tr.position.y - myAgent.tr.position.y));
      float second = 2 * d;

      float g = (target.tr.position.x - myAgent.tr.position.x) * (target.tr.position.x - myAgent.tr.position.x);
      if (float.IsNaN(g))
      {
        g = 0;
      }
      float f = (target.tr.position.y - myAgent.tr.position.y) * (target.tr.position.y - myAgent.tr.position.y);
      if (float.IsNaN(f))
      {
        f = 0;
      }
      // constant is P·P, the squared distance from myAgent to the target.
      float constant = g + f;

      float e = (second * second);
      if (float.IsNaN(e))
      {
        e = 0;
      }
      // This is the discriminant. A negative value means the bullet can never catch the target,
      // and then the method turns nothing.
      float sqrEx = e - 4 * first * constant;

      if (sqrEx >= 0)
      {
        float t = Mathf.Sqrt(sqrEx);
        if (float.IsNaN(t))
        {
          t = 0;
        }
        float resultPos = (-second + t) / (2 * first);
        float resultNeg = (-second - t) / (2 * first);
        float result = 0;
        // Takes the smaller positive root, or the only positive one. If neither is positive,
        // result stays 0 and the aim falls on the target's current position. Example: shooter at
        // the origin, target at (10, 0) moving (0, 5), s² = 125. Then first = -100, second = 0,
        // constant = 100, the discriminant is 40000, t = 200, and the roots are -1 and 1. Picking
        // 1 gives the aim point (10, 5), which is √125 = s units away.
        if (resultPos < resultNeg && resultPos > 0)
        {
          result = resultPos;
        }
        else if (resultNeg < resultPos && resultNeg > 0)
        {
          result = resultNeg;
        }
        else if (resultPos > 0)
        {
          result = resultPos;
        }
        else if (resultNeg > 0)
        {
          result = resultNeg;
        }

        // The predicted point is the target's current position moved along its velocity for result
        // seconds.
        float newX = result * x + target.tr.position.x;
        float newY = result * y + target.tr.position.y;

        position = new Vector2(newX, newY);
        Vector3 diff = new Vector3(position.x, position.y, tr.position.z) - tr.position;
        diff.Normalize();

        // Passing myAgent makes HasLOSPosition skip its view-cone test and only cast a ray. The
        // second condition lets a client that is neither host nor controller of myAgent turn
        // without that check.
        if (myAgent.movement.HasLOSPosition(position, "Normal", myAgent, target) || (!gc.serverPlayer && !myAgent.localPlayer))
        {
          float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
          // The -90 makes the up axis face the aim point, matching the other Offset helpers.
          tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ - 90.0f);
        }
      }
    }
    else
    {
      position = new Vector2(target.tr.position.x, target.tr.position.y);
      Vector3 diff = new Vector3(position.x, position.y, tr.position.z) - tr.position;
      diff.Normalize();

      if (myAgent.movement.HasLOSPosition(position, "Normal", myAgent, target))
      {
        float rotationZ = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
        tr.rotation = Quaternion.Euler(0.0f, 0.0f, rotationZ - 90.0f);
      }
    }
  }

  /// <summary>
  /// Chooses which agent or object the aim should lock onto. It first collects hostile, annoyed or
  /// neutral agents, plus marked objects, that lie in range, sit inside a cone around the aim
  /// direction and are not hidden behind a blocker. It then picks one by relationship priority and
  /// smallest angle, and returns null when nothing qualifies. It writes aimAtAngle and
  /// aimAtDistance on each candidate.
  /// </summary>
  public PlayfieldObject FindAimTarget()
  {
    List<PlayfieldObject> candidates = new List<PlayfieldObject>();
    // Full cone width in degrees. A melee lunge widens it to 90.
    float angleCone = 45;
    // Below, this value is used only as the distance limit for agents: 4 for melee, 6 for a melee
    // lunge and 13.44 for projectile weapons.
    float angleConePrev = 0;
    Vector3 aimAtPosition = Vector3.zero;

    bool isMelee = false;

    if (agent.agentInvDatabase.equippedWeapon.itemType != "WeaponProjectile")
    {
      isMelee = true;
      angleConePrev = 4f;
      if (agent.melee.specialLunge)
      {
        angleCone += 45f;
        angleConePrev += 2f;
      }
    }

    if (!isMelee)
    {
      angleConePrev = 13.44f;
    }

    // Picks the aim direction. Keyboard without trackpad mode aims at the mouse. Otherwise a
    // controller that is attacking toward its target aims at that target, and everything else aims
    // along the facing direction.
    if (agent.controllerType == "Keyboard")
    {
      if (!gc.sessionDataBig.trackpadMode)
      {
        aimAtPosition = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) - tr.position;
        aimAtPosition.Normalize();
      }
      else
      {
        // Moves the helper 0.32 along its local x, reads its world position and puts it back at
        // zero. This yields the agent's facing direction without any rotation math.
        agent.agentHelperTr.localPosition = new Vector3(0.32f, 0f, 0f);
        aimAtPosition = agent.agentHelperTr.position - tr.position;
        aimAtPosition.Normalize();
        agent.agentHelperTr.localPosition = Vector3.zero;
      }
    }
    else
    {
      if (agent.target.AttackTowardTarget())
      {
        aimAtPosition = agent.target.tr.position - tr.position;
        aimAtPosition.Normalize();
      }
      else
      {
        agent.agentHelperTr.localPosition = new Vector3(0.32f, 0f, 0f);
        aimAtPosition = agent.agentHelperTr.position - tr.position;
        aimAtPosition.Normalize();
        agent.agentHelperTr.localPosition = Vector3.zero;
      }
    }

    Agent myAgent = null;
    List<Agent> myActiveBrainAgentList = gc.activeBrainAgentList;
    for (int i = 0; i < myActiveBrainAgentList.Count; i++)
    {
      myAgent = myActiveBrainAgentList[i];
      // The code is read from myAgent's side, meaning how that agent regards this one. It decides
      // eligibility and is reused when the candidate is added.
      relStatus curCode = myAgent.relationships.GetRelCode(agent);

      if (myAgent != agent && myAgent.brain.active && !myAgent.dead && !myAgent.oma.hidden)
      {
        if (curCode == relStatus.Hostile || curCode == relStatus.Annoyed || curCode == relStatus.Neutral)
        {
          if (!myAgent.ghost && !myAgent.hologram && !myAgent.invisible && !myAgent.disappeared)
          {
            float dist = Vector2.Distance(agent.tr.position, myAgent.tr.position);

            // Strict test: an agent exactly at the limit distance is skipped.
            if (dist >= angleConePrev)
            {
              continue;
            }

            GameObject aimGoAgent = myAgent.go;

            // In multiplayer, remote agents are matched against the first child of their first
            // child, because the second hit loop compares hits against aimGoAgent.
            if (gc.multiplayerMode && aimGoAgent.CompareTag("Agent"))
            {
              PlayfieldObject aimAgentPlayfieldObject = aimGoAgent.GetComponent<PlayfieldObject>();
              if ((gc.serverPlayer && aimAgentPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !aimAgentPlayfieldObject.playfieldObjectAgent.localPlayer) || (!gc.serverPlayer && !aimAgentPlayfieldObject.playfieldObjectAgent.localPlayer))
              {
                aimGoAgent = aimGoAgent.transform.GetChild(0).transform.GetChild(0).gameObject;
              }
            }

            Vector2 directionBetween = myAgent.tr.position - tr.position;
            float angle = Vector2.Angle(directionBetween, aimAtPosition);

            // Widens the cone for close targets by 60 / dist degrees, clamped to 0 to 40. At dist
            // 3 that adds 20, giving a 65-degree cone that accepts angles under 32.5. At dist 10
            // it adds 6, accepting angles under 25.5. At dist 1.5 and closer it adds 40.
            float smallAngleOffset = Mathf.Clamp((1f / dist) * 60f, 0f, 40f);

            if (angle >= (angleCone + smallAngleOffset) / 2f)
            {
              continue;
            }

            // First pass over the hits: find the nearest blocker. Walls, doors, view blockers and
            // sturdy objects count (damage threshold at least 15 that bullets cannot pass), and so
            // do living agents that are not hostile, are not this agent and are not the candidate.
            // Distances run to each collider's transform position, not to the hit point.
            int hitCount = Physics2D.RaycastNonAlloc(tr.position, directionBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
            float cachedMinimumDistance = 1000000f;

            for (int j = 0; j < hitCount; j++)
            {
              RaycastHit2D hit = hitsAlloc[j];
              myCollider = hit.collider;
              if (myCollider.CompareTag(tagWall))
              {
                if (Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
                {
                  cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                }
              }
              else if (myCollider.CompareTag(tagObjectReal))
              {
                ObjectReal hitOR = hit.collider.GetComponent<ObjectReal>();
                if (hitOR.objectName == "Door" || hitOR.blocksView || (hitOR.damageThreshold >= 15 && !hitOR.bulletsCanPass))
                {
                  if (Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
                  {
                    cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                  }
                }
              }
              else if (myCollider.CompareTag(tagAgentSprite))
              {
                Agent hitAgent = hit.collider.transform.GetComponent<AgentColliderBox>().objectSprite.agent;
                if (hitAgent.relationships.GetRelCode(agent) != relStatus.Hostile && agent != hitAgent && hitAgent != myAgent && !hitAgent.dead)
                {
                  if (Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
                  {
                    cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                  }
                }
              }
            }

            // Second pass: the candidate counts as visible only when one of its own colliders, or
            // an AgentColliderBox leading to its sprite object, is strictly nearer than the
            // nearest blocker. A second matching hit adds the same candidate again with the same
            // angle.
            for (int j = 0; j < hitCount; j++)
            {
              RaycastHit2D hit = hitsAlloc[j];
              GameObject hitGameObject = hit.collider.gameObject;
              if (hit.collider.CompareTag(tagAgentSprite))
              {
                hitGameObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
              }

              if (hitGameObject == aimGoAgent && Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
              {
                if (!isMelee || curCode == relStatus.Hostile || curCode == relStatus.Annoyed || curCode == relStatus.Neutral)
                {
                  candidates.Add(myAgent);
                  // The angle and distance are stored on the candidate itself, because the
                  // selection loop below compares aimAtAngle values.
                  myAgent.aimAtAngle = angle;

                  myAgent.aimAtDistance = dist;
                }
              }
            }
          }
        }
      }
    }

    ObjectReal myOR = null;
    // Objects are considered only when the equipped weapon deals damage, and only objects flagged
    // destroyForQuest or attractAutoAim. Melee skips any object marked dontAttractMelee.
    if (!agent.agentInvDatabase.equippedWeapon.doesNoDamage)
    {
      List<ObjectReal> myObjectRealList = gc.objectRealList;
      for (int i = 0; i < myObjectRealList.Count; i++)
      {
        myOR = myObjectRealList[i];
        if (myOR.destroyForQuest != null || myOR.attractAutoAim)
        {
          if (isAgent)
          {
            if (isMelee)
            {
              if (myOR.dontAttractMelee)
              {
                continue;
              }
            }
            float dist = Vector2.Distance(agent.tr.position, myOR.tr.position);

            // Objects use a fixed 13.44 range whatever the weapon, unlike agents, whose limit
            // depends on melee or ranged.
            if (dist >= 13.44f)
            {
              continue;
            }

            GameObject aimGoOR = myOR.go;

            Vector2 directionBetween = myOR.transform.position - tr.position;
            float angle = Vector2.Angle(directionBetween, aimAtPosition);

            float smallAngleOffset = Mathf.Clamp((1f / dist) * 60f, 0f, 40f);

            if (angle >= (angleCone + smallAngleOffset) / 2f)
            {
              continue;
            }

            int hitCount = Physics2D.RaycastNonAlloc(tr.position, directionBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
            float cachedMinimumDistance = 1000000f;

            for (int j = 0; j < hitCount; j++)
            {
              RaycastHit2D hit = hitsAlloc[j];
              myCollider = hit.collider;
              if (myCollider.CompareTag(tagWall))
              {
                if (Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
                {
                  cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                }
              }
              else if (myCollider.CompareTag(tagObjectReal))
              {
                ObjectReal hitOR = hit.collider.GetComponent<ObjectReal>();
                if (hitOR.objectName == "Door" || hitOR.blocksView || (hitOR.damageThreshold >= 15 && !hitOR.bulletsCanPass))
                {
                  // The candidate object's own collider is left out as a blocker, so it cannot
                  // hide itself.
                  if (hitOR != myOR && Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
                  {
                    cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                  }
                }
              }
              else if (myCollider.CompareTag(tagAgentSprite))
              {
                Agent hitAgent = hit.collider.transform.GetComponent<AgentColliderBox>().objectSprite.agent;
                // Unlike the agent pass, this one does not leave out any particular agent other
                // than self. Any non-hostile living agent in the path can block an object.
                if (hitAgent.relationships.GetRelCode(agent) != relStatus.Hostile && agent != hitAgent && !hitAgent.dead)
                {
                  if (Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
                  {
                    cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
                  }
                }
              }
            }

            for (int j = 0; j < hitCount; j++)
            {
              RaycastHit2D hit = hitsAlloc[j];
              GameObject hitGameObject = hit.collider.gameObject;
              if (hit.collider.CompareTag(tagAgentSprite))
              {
                hitGameObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
              }

              if (hitGameObject == aimGoOR && Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
              {
                candidates.Add(myOR);

                myOR.aimAtAngle = angle;
                myOR.aimAtDistance = dist;
              }
            }
          }
        }
      }
    }

    // Candidates

    if (candidates.Count > 0)
    {
      // Selection. bestStatus only rises, from Neutral to Annoyed to Hostile, as candidates are
      // seen, and agents with killForQuest count as Hostile. Hostile agents compete on their own
      // best angle. Non-hostile agents compete only while no hostile has been seen and no object
      // is chosen. Objects always compete among themselves, but once a hostile is seen only quest,
      // objectAgent or aimAtObject objects qualify. The result depends on list order. For example,
      // a neutral at angle 5, then a hostile at 15, then a plain object at 3 returns the hostile.
      relStatus bestStatus = relStatus.Neutral;

      float bestAngleObjectReal = 10000f;
      float bestAngleHostileAgent = 10000f;
      float bestAngle = 10000f;
      bool bestIsObjectReal = false;
      PlayfieldObject bestCandidate = null;

      for (int i = 0; i < candidates.Count; i++)
      {
        PlayfieldObject candidate = candidates[i];

        if (candidate.CompareTag("Agent"))
        {
          Agent candidateAgent = (Agent)candidate;
          relStatus candidateRelStatus = candidateAgent.relationships.GetRelCode(agent);

          if (candidateRelStatus == relStatus.Hostile)
          {
            bestStatus = relStatus.Hostile;
          }
          else if (candidateAgent.killForQuest != null)
          {
            bestStatus = relStatus.Hostile;
            candidateRelStatus = relStatus.Hostile;
          }
          else if (candidateRelStatus == relStatus.Annoyed && bestStatus == relStatus.Neutral)
          {
            bestStatus = relStatus.Annoyed;
          }

          if (candidateRelStatus == relStatus.Hostile)
          {
            if (candidate.aimAtAngle < bestAngleHostileAgent)
            {
              bestAngleHostileAgent = candidateAgent.aimAtAngle;
              bestCandidate = candidateAgent;
              bestIsObjectReal = false;
            }
          }
          else if (candidateRelStatus != relStatus.Hostile && bestStatus != relStatus.Hostile && !bestIsObjectReal)
          {
            if (candidate.aimAtAngle < bestAngle)
            {
              bestAngle = candidateAgent.aimAtAngle;
              bestCandidate = candidateAgent;
              bestIsObjectReal = false;
            }
          }
        }
        else if (candidate.CompareTag("ObjectReal"))
        {
          ObjectReal candidateObjectReal = (ObjectReal)candidate;
          if (bestStatus != relStatus.Hostile || candidateObjectReal.destroyForQuest != null || candidateObjectReal.objectAgent != null || candidateObjectReal.aimAtObject)
          {
            if (candidate.aimAtAngle < bestAngleObjectReal)
            {
              bestAngleObjectReal = candidate.aimAtAngle;
              bestCandidate = candidate;
              bestIsObjectReal = true;
            }
          }
        }
      }

      return bestCandidate;
    }

    return null;
  }

  /// <summary>
  /// Throws the object along its local up axis with an impulse of strength × 5, clamped to 5 to 50.
  /// Strength 4 gives 20, 0.5 is raised to 5 and 20 is capped at 50.
  /// </summary>
  public void Throw(float strength)
  {
    Vector3 v = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;

    Vector2 force = v.normalized;

    rb.AddForce(force * Mathf.Clamp(strength * 5f, 5f, 50f), ForceMode2D.Impulse);

    StartCoroutine(Testtt());
  }

  private IEnumerator Testtt()
  {
    yield return null;
  }

  /// <summary>
  /// Scatters a dropped object. It turns briefly to pick a direction, nudges the object along it,
  /// applies an impulse of strength × 0.05 along the local up axis, then restores the original
  /// rotation while keeping the nudge.
  /// </summary>
  public void Spill(float strength, GameObject towardObject, GameObject awayObject)
  {
    Quaternion curRot = tr.rotation;

    int randomAngle = 0;
    // Redraws until the angle is not among the five most recent spill angles of any instance. With
    // at most 5 of 360 values excluded, the loop ends quickly.
    do
    {
      randomAngle = UnityEngine.Random.Range(0, 360);
    } while (recentlySpilledAngles.Contains(randomAngle));
    recentlySpilledAngles.Add(randomAngle);

    if (recentlySpilledAngles.Count > 5)
    {
      recentlySpilledAngles.RemoveAt(0);
    }

    // With neither object given, the random angle is used directly. A toward object takes
    // precedence over an away object.
    if (towardObject == null && awayObject == null)
    {
      RotateToAngleTransform(randomAngle);
    }
    else if (towardObject != null)
    {
      // Faces the object with the up axis and moves 0.16 toward it before the impulse.
      RotateToObjectOffsetTr(towardObject);
      MoveForwardTransform(0.16f);
    }
    else if (awayObject != null)
    {
      GameObject newObjectAway = awayObject;
      // The base heading comes from the melee container's rotation (minus 90), the bullet's
      // rotation, the item's rotation, or a random angle. It is then spread randomly within ±90
      // degrees.
      if (awayObject.name.Contains("Melee"))
      {
        tr.rotation = awayObject.GetComponent<Melee>().meleeContainerTr.rotation;
        tr.eulerAngles = new Vector3(tr.eulerAngles.x, tr.eulerAngles.y, tr.eulerAngles.z - 90f);
      }
      else if (awayObject.name.Contains("Bullet") && awayObject != null)
      {
        tr.rotation = newObjectAway.transform.rotation;
      }
      else if (awayObject.CompareTag("Item"))
      {
        tr.rotation = newObjectAway.transform.rotation;
      }
      else
      {
        RotateToAngleTransform(randomAngle);
      }
      RotateToAngleTransform(UnityEngine.Random.Range(tr.eulerAngles.z - 90f, tr.eulerAngles.z + 90f));
      MoveForwardTransform(0.16f);
      // Away spills ignore the passed strength. Integer Random.Range returns 50 to 119, so the
      // impulse is 2.5 to 5.95.
      strength = UnityEngine.Random.Range(50, 120);
    }

    Vector3 v = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.up;

    Vector2 force = v.normalized;

    rb.AddForce(force * strength * 5f * 0.01f, ForceMode2D.Impulse);

    tr.rotation = curRot;
  }


  /// <summary>
  /// Scales a raw knockback for this object and clamps it to 0 to 360. Objects without an Agent are
  /// only clamped. Agents take at most one trait multiplier, then the challenge multiplier, and a
  /// disappeared agent gets 0. Example: 200 with KnockbackMore gives 300, and BigKnockbackForAll
  /// then gives 450, clamped to 360.
  /// </summary>
  public float FindKnockBackStrength(float strength)
  {
    int MAX = 360;
    if (agent == null)
    {
      return Mathf.Clamp(strength, 0f, MAX);
    }

    bool dying = false;
    // An agent counts as dying once dead but past the justDied frame. While dying, the knockback
    // traits are ignored and only the clamp applies.
    if (agent.dead && !agent.justDied)
    {
      dying = true;
    }

    float newStrength = strength;
    // The traits are checked in this order and only the first match applies, so KnockbackMore wins
    // over KnockbackLess if an agent has both.
    if (agent.statusEffects.hasTrait("KnockbackMore") && !dying)
    {
      newStrength = Mathf.Clamp(newStrength * 1.5f, 0f, MAX);
    }
    else if (agent.statusEffects.hasTrait("KnockbackLess") && !dying)
    {
      newStrength = Mathf.Clamp(newStrength / 1.5f, 0f, MAX);
    }
    else if (agent.statusEffects.hasTrait("KnockbackLess2") && !dying)
    {
      newStrength = Mathf.Clamp(newStrength / 2f, 0f, MAX);
    }
    else
    {
      newStrength = Mathf.Clamp(newStrength, 0f, MAX);
    }

    if (gc.challenges.Contains("BigKnockbackForAll"))
    {
      newStrength = Mathf.Clamp(newStrength * 1.5f, 0f, MAX);
    }

    if (agent.disappeared)
    {
      newStrength = 0f;
    }

    return newStrength;
  }

  /// <summary>
  /// Only in multiplayer, marks this object as recently knocked back by setting recentlyKnockedBack
  /// to 2. A client always sets it. On the host it is set for a null knocker, a bullet, an
  /// explosion, or an agent that is a remote player. Local players, non-player agents and other
  /// knocker types leave it unchanged.
  /// </summary>
  public void SetRecentlyKnockedBack(PlayfieldObject knockerObject)
  {
    if (gc.multiplayerMode)
    {
      if (gc.serverPlayer)
      {
        if (knockerObject != null)
        {
          Agent iAgent = null;
          if (knockerObject.playfieldObjectType == "Agent")
          {
            iAgent = (Agent)knockerObject;
            if (iAgent != null)
            {
              if (iAgent.isPlayer != 0 && !iAgent.localPlayer)
              {
                playfieldObject.recentlyKnockedBack = 2f;
              }
            }
          }
          else if (knockerObject.playfieldObjectType == "Bullet")
          {
            playfieldObject.recentlyKnockedBack = 2f;
          }
          else if (knockerObject.playfieldObjectType == "Explosion")
          {
            playfieldObject.recentlyKnockedBack = 2f;
          }
        }
        else
        {
          playfieldObject.recentlyKnockedBack = 2f;
        }
      }
      else
      {
        playfieldObject.recentlyKnockedBack = 2f;
      }
    }
  }

  /// <summary>
  /// Pushes the object directly away from otherObject. It turns the body to face the source, takes
  /// the negative of its right axis, then restores the old rotation. The impulse is strength × 0.05
  /// capped at 15, so strength 100 gives 5 and anything from 300 up gives 15.
  /// </summary>
  public void KnockBack(GameObject otherObject, float strength, PlayfieldObject knockerObject)
  {
    if (isAgent)
    {
      if (agent.disappeared)
      {
        return;
      }

      agent.knockBackFrom = agent.tr.position;
    }

    SetRecentlyKnockedBack(knockerObject);
    playfieldObject.knockedByObject = knockerObject;
    strength = FindKnockBackStrength(strength);
    float curEnemyRot = rb.rotation;
    RotateToObject(otherObject);

    Vector3 v = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
    try
    {
      // Reads the angle back from rb.rotation, which RotateToObject has just set. The transform
      // angle computed above is used only if this throws.
      v = Quaternion.AngleAxis(rb.rotation, Vector3.forward) * Vector3.right;
    }
    catch
    {
    }

    Vector2 force = -v.normalized;

    // Normal physics is set before the impulse. BouncyPhysics then switches an Agent-tagged object
    // to bouncy mass and drag and schedules the restore.
    SetPhysics("Normal");
    rb.AddForce(force * Mathf.Clamp((strength * 5f) * 0.01f, 0f, 15f), ForceMode2D.Impulse);
    rb.rotation = curEnemyRot;

    TurnOnCollisionMult(false);

    BouncyPhysics(strength);
  }

  /// <summary>
  /// Same as KnockBack but skips FindKnockBackStrength, so traits, the challenge modifier and the
  /// dying rule do not change the strength. Only the cap of 15 applies.
  /// </summary>
  public void KnockBackSameForEveryone(GameObject otherObject, float strength, PlayfieldObject knockerObject)
  {
    if (isAgent)
    {
      if (agent.disappeared)
      {
        return;
      }

      agent.knockBackFrom = agent.tr.position;
    }

    SetRecentlyKnockedBack(knockerObject);
    playfieldObject.knockedByObject = knockerObject;
    float curEnemyRot = rb.rotation;
    RotateToObject(otherObject);

    Vector3 v = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;
    try
    {
      v = Quaternion.AngleAxis(rb.rotation, Vector3.forward) * Vector3.right;
    }
    catch
    {
    }

    Vector2 force = -v.normalized;

    SetPhysics("Normal");
    rb.AddForce(force * Mathf.Clamp((strength * 5f) * 0.01f, 0f, 15f), ForceMode2D.Impulse);
    rb.rotation = curEnemyRot;

    TurnOnCollisionMult(false);

    BouncyPhysics(strength);
  }

  /// <summary>
  /// Directional push like KnockBack, but with no physics switch and no bouncy follow-up. It saves
  /// and restores the transform rotation rather than rb.rotation.
  /// </summary>
  public void KnockBackCharge(GameObject otherObject, float strength, PlayfieldObject knockerObject)
  {
    if (isAgent)
    {
      if (agent.disappeared)
      {
        return;
      }

      agent.knockBackFrom = agent.tr.position;
    }

    SetRecentlyKnockedBack(knockerObject);
    playfieldObject.knockedByObject = knockerObject;
    strength = FindKnockBackStrength(strength);
    Quaternion curEnemyRot = tr.rotation;
    RotateToObject(otherObject);

    Vector3 v = Quaternion.AngleAxis(rb.rotation, Vector3.forward) * Vector3.right;

    Vector2 force = -v.normalized;

    rb.AddForce(force * Mathf.Clamp((strength * 5f) * 0.01f, 0f, 15f), ForceMode2D.Impulse);
    tr.rotation = curEnemyRot;

    TurnOnCollisionMult(false);
  }

  /// <summary>
  /// Pushes along the up axis of the given rotation. Taking the negative right axis of rot.z - 90
  /// gives that up axis, so rot.z = 0 pushes toward +y.
  /// </summary>
  public void KnockBackRocket(Vector3 rot, float strength, PlayfieldObject knockerObject)
  {
    if (isAgent)
    {
      if (agent.disappeared)
      {
        return;
      }

      agent.knockBackFrom = agent.tr.position;
    }

    SetRecentlyKnockedBack(knockerObject);
    playfieldObject.knockedByObject = knockerObject;
    strength = FindKnockBackStrength(strength);
    Quaternion curEnemyRot = tr.rotation;

    tr.rotation = Quaternion.Euler(rot.x, rot.y, rot.z - 90f);

    Vector3 v = Quaternion.AngleAxis(tr.eulerAngles.z, Vector3.forward) * Vector3.right;

    Vector2 force = -v.normalized;

    SetPhysics("Normal");
    rb.AddForce(force * Mathf.Clamp((strength * 5f) * 0.01f, 0f, 15f), ForceMode2D.Impulse);
    tr.rotation = curEnemyRot;

    TurnOnCollisionMult(false);

    BouncyPhysics(strength);
  }

  /// <summary>
  /// Pushes away from where the other object was last frame, with force (this position -
  /// other.prevPosition) × strength, uncapped. An item that was 0.5 units to the left with strength
  /// 10 gives (5, 0), so the result depends on LateUpdateMovement having run on that object.
  /// </summary>
  public void KnockBackItem(GameObject otherObject, float strength, PlayfieldObject knockerObject)
  {
    if (isAgent)
    {
      if (agent.disappeared)
      {
        return;
      }

      agent.knockBackFrom = agent.tr.position;
    }

    SetRecentlyKnockedBack(knockerObject);
    playfieldObject.knockedByObject = knockerObject;
    strength = FindKnockBackStrength(strength);
    Movement othermove = otherObject.GetComponent<Movement>();

    Vector2 force = new Vector2(-(othermove.prevPosition.x - tr.position.x) * strength, -(othermove.prevPosition.y - tr.position.y) * strength);

    SetPhysics("Normal");
    rb.AddForce(force, ForceMode2D.Impulse);

    BouncyPhysics(strength);
  }

  /// <summary>
  /// Short push away from otherObject with impulse strength × 0.05, uncapped. It does not mark
  /// recentlyKnockedBack or change physics. It can repeat every physics step for up to 0.2 seconds
  /// if ContinueBumping is called after this method returns.
  /// </summary>
  public void KnockBackBump(PlayfieldObject otherObject, float strength, PlayfieldObject knockerObject)
  {
    if (isAgent)
    {
      if (agent.disappeared)
      {
        return;
      }
    }

    knockBackBumpedRecently = true;
    playfieldObject.knockedByObject = knockerObject;
    strength = FindKnockBackStrength(strength);

    float curEnemyRot = rb.rotation;
    RotateToObject(otherObject);
    Vector3 v = Quaternion.AngleAxis(rb.rotation, Vector3.forward) * Vector3.right;

    Vector2 force = -v.normalized;

    Vector2 actualForce = force * strength * 5f * 0.01f;

    rb.AddForce(actualForce, ForceMode2D.Impulse);
    rb.rotation = curEnemyRot;

    // Any earlier repeat loop is stopped so only one re-applies force. StartCoroutine runs
    // KnockBackBumpWait2 up to its first yield at once, so that first check sees continueBumping
    // as it was before the reset below.
    StartCoroutine(KnockBackBumpWait());
    if (knockBackBumpWait2Coroutine != null)
    {
      StopCoroutine(knockBackBumpWait2Coroutine);
    }
    knockBackBumpWait2Coroutine = StartCoroutine(KnockBackBumpWait2(actualForce));
    continueBumping = false;
  }

  /// <summary>
  /// Called after KnockBackBump to keep the bump impulse repeating for the rest of its 0.2-second
  /// window.
  /// </summary>
  public void ContinueBumping()
  {
    continueBumping = true;
  }

  private IEnumerator KnockBackBumpWait()
  {
    yield return new WaitForSeconds(0.2f);
    knockBackBumpedRecently = false;
  }

  private IEnumerator KnockBackBumpWait2(Vector2 myForce)
  {
    // Adds the same impulse once per FixedUpdate while both flags stay true, so the push builds
    // for as long as contact keeps being reported.
    while (knockBackBumpedRecently && continueBumping)
    {
      rb.AddForce(myForce, ForceMode2D.Impulse);
      yield return new WaitForFixedUpdate();
    }
  }

  /// <summary>
  /// Uses the bullet's own rotation as the push direction.
  /// </summary>
  public void KnockBackBullet(GameObject otherObject, float strength, bool impactPush, PlayfieldObject knockerObject)
  {
    Quaternion curEnemyRot = otherObject.transform.rotation;
    KnockBackBullet(curEnemyRot, strength, impactPush, knockerObject);
  }

  /// <summary>
  /// Pushes along the up axis of rot, or along its right axis when offset is true, since rot - 90
  /// then up equals right. For rot.z = 0, no offset gives +y and offset gives +x.
  /// </summary>
  public void KnockBackBullet(Quaternion rot, float strength, bool offset, PlayfieldObject knockerObject)
  {
    if (isAgent)
    {
      // With testingNewClientLerps set, the inputs are logged as errors and the host-side
      // dead-agent check is bypassed.
      if (agent.testingNewClientLerps)
      {
        Debug.LogError(rot + " - " + rot.x + ", " + rot.y + ", " + rot.z + " - " + strength + " - " + offset + " - " + knockerObject + " - " + tr.position + " - " + agent.dead + " - " + agent.objectMult.clientHasControl);
      }
      else if (gc.multiplayerMode && gc.serverPlayer)
      {
        // On the host, a dead agent whose client has control ignores bullet knockback.
        if (agent.dead)
        {
          if (agent.objectMult.clientHasControl)
          {
            return;
          }
        }
      }

      if (agent.disappeared)
      {
        return;
      }
      agent.knockBackFrom = agent.tr.position;
    }

    SetRecentlyKnockedBack(knockerObject);
    playfieldObject.knockedByObject = knockerObject;
    strength = FindKnockBackStrength(strength);
    Quaternion curEnemyRot = tr.rotation;

    tr.rotation = rot;

    float myEulerAngle = 0f;
    if (!offset)
    {
      myEulerAngle = tr.eulerAngles.z;
    }
    else
    {
      myEulerAngle = tr.eulerAngles.z - 90f;
    }

    Vector3 v = Quaternion.AngleAxis(myEulerAngle, Vector3.forward) * Vector3.up;

    Vector2 force = v.normalized;

    if (isAgent)
    {
      SetPhysics("Normal");
    }
    else
    {
      // BouncyPhysics acts only on objects tagged Agent, so non-agents get their physics restore
      // scheduled here instead, replacing any pending one.
      SetPhysics("Normal");
      if (knockBackAfterCoroutine != null)
      {
        StopCoroutine(knockBackAfterCoroutine);
      }
      knockBackAfterCoroutine = StartCoroutine(KnockBackAfter(strength));
    }

    if (isAgent && agent.testingNewClientLerps)
    {
      Debug.LogError(strength + " - " + myEulerAngle + " - " + (force * Mathf.Clamp((strength * 5f) * 0.01f, 0f, 15f)) + " - " + agent.rb.velocity + " - " + Time.timeSinceLevelLoad);
    }

    rb.AddForce(force * Mathf.Clamp((strength * 5f) * 0.01f, 0f, 15f), ForceMode2D.Impulse);
    tr.rotation = curEnemyRot;


    TurnOnCollisionMult(false);

    BouncyPhysics(strength);
  }

  public void KnockBackSpecificAngleFromPoint(GameObject otherObject, float strength, float specificAngle, PlayfieldObject knockerObject)
  {
    Quaternion curEnemyRot = otherObject.transform.rotation;
    KnockBackSpecificAngleFromPoint(curEnemyRot, strength, specificAngle, knockerObject);
  }

  /// <summary>
  /// Pushes along rot's up axis turned by specificAngle degrees. For rot.z = 0 and specificAngle
  /// 90, up turns to (-1, 0), pushing toward -x.
  /// </summary>
  public void KnockBackSpecificAngleFromPoint(Quaternion rot, float strength, float specificAngle, PlayfieldObject knockerObject)
  {
    if (isAgent)
    {
      if (agent.disappeared)
      {
        return;
      }

      agent.knockBackFrom = agent.tr.position;
    }

    SetRecentlyKnockedBack(knockerObject);
    playfieldObject.knockedByObject = knockerObject;
    strength = FindKnockBackStrength(strength);
    Quaternion curEnemyRot = tr.rotation;
    tr.rotation = rot;

    float el = tr.eulerAngles.z + specificAngle;

    Vector3 v = Quaternion.AngleAxis(el, Vector3.forward) * Vector3.up;

    Vector2 force = v.normalized;

    SetPhysics("Normal");
    rb.AddForce(force * Mathf.Clamp((strength * 5f) * 0.01f, 0f, 15f), ForceMode2D.Impulse);
    tr.rotation = curEnemyRot;

    TurnOnCollisionMult(false);

    BouncyPhysics(strength);
  }

  /// <summary>
  /// Pushes the agent forward along rot's up axis (or right axis with offset). It does not scale by
  /// traits or record a knocker. A melee special lunge raises the cap from 15 to 30 and uses lunge
  /// physics for 0.1 seconds.
  /// </summary>
  public void KnockForward(Quaternion rot, float strength, bool offset)
  {
    if (isAgent)
    {
      if (agent.disappeared)
      {
        return;
      }

      agent.knockBackFrom = agent.tr.position;
    }

    Quaternion curEnemyRot = tr.rotation;
    tr.rotation = rot;

    float el;
    if (!offset)
    {
      el = tr.eulerAngles.z;
    }
    else
    {
      el = tr.eulerAngles.z - 90f;
    }

    Vector3 v = Quaternion.AngleAxis(el, Vector3.forward) * Vector3.up;

    Vector2 force = v.normalized;

    int maxForce = 15;
    if (agent.melee.specialLunge)
    {
      maxForce = 30;
      SetPhysics("Lunge");
      StartCoroutine(LungeAfter());
    }

    rb.AddForce(force * Mathf.Clamp((strength * 5f) * 0.01f, 0f, maxForce), ForceMode2D.Impulse);
    tr.rotation = curEnemyRot;

    TurnOnCollisionMult(true);
  }

  /// <summary>
  /// In multiplayer, for non-player agents only, turns on agentCollider, except for a forward knock
  /// outside clientBattle. On a client a coroutine turns it off again once a full second passes
  /// without another call. Calls made while it runs set the run-again flag instead of starting a
  /// second coroutine.
  /// </summary>
  public void TurnOnCollisionMult(bool knockingForward)
  {
    if (gc.multiplayerMode)
    {
      if (isAgent)
      {
        if (agent.isPlayer == 0)
        {
          if (!knockingForward || agent.combat.clientBattle)
          {
            agent.agentCollider.enabled = true;
            if (!gc.serverPlayer)
            {
              if (agent.turnOnCollisionMult2Running)
              {
                agent.turnOnCollisionMult2RunAgain = true;
              }
              else
              {
                StartCoroutine(TurnOnCollisionMult2());
              }
            }
          }
        }
      }
    }
  }

  private IEnumerator TurnOnCollisionMult2()
  {
    // Do-while: each pass clears the flag and waits one second. A call during the wait sets the
    // flag again and extends the wait. The collider stays on if the agent is in clientBattle when
    // the waiting ends.
    agent.turnOnCollisionMult2Running = true;
    do
    {
      agent.turnOnCollisionMult2RunAgain = false;
      yield return new WaitForSeconds(1f);
    } while (agent.turnOnCollisionMult2RunAgain);
    agent.turnOnCollisionMult2Running = false;
    if (!agent.combat.clientBattle)
    {
      agent.agentCollider.enabled = false;
    }
  }

  /// <summary>
  /// Ends the lunge after 0.1 seconds by returning to ice or normal physics, whichever matches the
  /// ground.
  /// </summary>
  private IEnumerator LungeAfter()
  {
    yield return new WaitForSeconds(0.1f);
    if (agent.onIce)
    {
      SetPhysics("Ice");
    }
    else
    {
      SetPhysics("Normal");
    }
  }

  /// <summary>
  /// Only objects tagged Agent are affected. It switches to the bouncy material and physics,
  /// restarts the restore timer so only the latest knockback ends the bounce, and starts a stun
  /// lock unless one is already running.
  /// </summary>
  public void BouncyPhysics(float strength)
  {
    if (CompareTag("Agent"))
    {
      agent.bouncy = true;

      myCircleCollider.sharedMaterial = bouncyPhysics;
      // The collider is turned off and turned back on only if the agent has not disappeared, so a
      // disappeared agent ends up with it off.
      myCircleCollider.enabled = false;
      if (!agent.disappeared)
      {
        myCircleCollider.enabled = true;
      }

      SetPhysics("Bouncy");
      if (knockBackAfterCoroutine != null)
      {
        StopCoroutine(knockBackAfterCoroutine);
      }
      knockBackAfterCoroutine = StartCoroutine(KnockBackAfter(strength));

      if (agent.stunLocked == 0)
      {
        stunLockCoroutine = StartCoroutine(StunLockAfter(strength));
      }
    }
  }

  /// <summary>
  /// Items wait one frame, then return to ice or normal physics. Agents wait strength / 300
  /// seconds, clamped to 0.2 to 0.5 (strength 90 waits 0.3, 30 waits 0.2, 300 waits 0.5). They then
  /// clear bouncy, request a new path, return to discrete collision outside arena fights, and
  /// restore the normal material and physics.
  /// </summary>
  private IEnumerator KnockBackAfter(float strength)
  {
    if (playfieldObject.playfieldObjectItem != null)
    {
      yield return null;
      if (playfieldObject.playfieldObjectItem.onIce)
      {
        SetPhysics("Ice");
      }
      else
      {
        SetPhysics("Normal");
      }
      knockBackAfterCoroutine = null;
    }
    else
    {
      yield return new WaitForSeconds(Mathf.Clamp(strength / 300f, 0.2f, 0.5f));
      agent.bouncy = false;
      agent.pathfindingAI.rePath = true;
      if (!agent.arenaFighting)
      {
        agent.rb.collisionDetectionMode = CollisionDetectionMode2D.Discrete;
      }
      myCircleCollider.sharedMaterial = normalPhysics;
      if (agent.onIce)
      {
        SetPhysics("Ice");
      }
      else
      {
        SetPhysics("Normal");
      }
      // The handle is cleared before the final collider step, so a knockback arriving during the
      // 0.3-second wait below starts a fresh timer without stopping this one.
      knockBackAfterCoroutine = null;
      // Agents controlled elsewhere (remote players seen by the host, or any non-local agent on a
      // client) have their collider turned off 0.3 seconds later. Others get it back unless they
      // have disappeared.
      if ((gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0) || (!gc.serverPlayer && !agent.localPlayer))
      {
        yield return new WaitForSeconds(0.3f);
        myCircleCollider.enabled = false;
      }
      else
      {
        myCircleCollider.enabled = false;
        if (!agent.disappeared)
        {
          myCircleCollider.enabled = true;
        }
      }
    }
  }

  /// <summary>
  /// stunLocked is 1 for the first 0.2 seconds, 2 for the next 0.2 and 0 after that, 0.4 seconds in
  /// total.
  /// </summary>
  private IEnumerator StunLockAfter(float strength)
  {
    agent.stunLocked = 1;
    yield return new WaitForSeconds(0.2f);
    agent.stunLocked = 2;
    yield return new WaitForSeconds(0.2f);
    agent.stunLocked = 0;
  }

  /// <summary>
  /// Sets mass and drag by mode name. Normal and Ice use different values for agents and items and
  /// leave other objects alone. Bouncy and Lunge use 1.25 and 3.75 for everything. Any other name
  /// changes nothing.
  /// </summary>
  public void SetPhysics(string physicsType)
  {
    switch (physicsType)
    {
      case "Normal":
        if (playfieldObject.playfieldObjectAgent != null)
        {
          rb.mass = 0.5f;
          rb.drag = 10f;
        }
        else if (playfieldObject.playfieldObjectItem != null)
        {
          rb.mass = 1f;
          rb.drag = 5f;
        }
        break;
      case "Bouncy":
        rb.mass = 1.25f;
        rb.drag = 3.75f;
        break;
      case "Lunge":
        rb.mass = 1.25f;
        rb.drag = 3.75f;
        break;
      case "Ice":
        if (playfieldObject.playfieldObjectAgent != null)
        {
          rb.mass = 2.5f;
          rb.drag = 0.7f;
        }
        else if (playfieldObject.playfieldObjectItem != null)
        {
          rb.mass = 5f;
          rb.drag = 0.35f;
        }
        break;
    }
  }

  /// <summary>
  /// Without an agent to exclude or a target to aim at, other agents never block, and the view cone
  /// applies.
  /// </summary>
  public bool HasLOSPosition(Vector3 otherPos, string LOSType)
  {
    return HasLOSPosition(otherPos, LOSType, null, null);
  }

  /// <summary>
  /// True when the ray toward otherPos reaches that point before the nearest blocker. Blockers are
  /// walls, doors and view-blocking objects, plus, only when aimAtObject is given, living
  /// non-"Hateful" agents other than originalAgent and the target. Passing originalAgent skips the
  /// cone test. An unknown LOSType uses agent.LOSCone.
  /// </summary>
  public bool HasLOSPosition(Vector3 otherPos, string LOSType, Agent originalAgent, PlayfieldObject aimAtObject)
  {
    float LOSCone = agent.LOSCone;
    if (LOSType == "Normal")
    {
      LOSCone = agent.LOSCone;
    }
    else if (LOSType == "360")
    {
      LOSCone = 360f;
    }

    Vector2 directionBetween = otherPos - tr.position;
    // The angle is measured from the local right axis, so the cone opens around the way the object
    // faces. Half the cone on each side is allowed.
    float angle = Vector2.Angle(directionBetween, tr.right);

    if (angle < LOSCone * 0.5f || LOSCone == 360f || originalAgent != null)
    {
      int hitCount = Physics2D.RaycastNonAlloc(tr.position, directionBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
      float cachedMinimumDistance = 1000000f;

      for (int i = 0; i < hitCount; i++)
      {
        RaycastHit2D hit = hitsAlloc[i];
        myCollider = hit.collider;
        if (myCollider.CompareTag(tagWall))
        {
          if (Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
          {
            cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
          }
        }
        else if (myCollider.CompareTag(tagObjectReal))
        {
          ObjectReal hitOR = hit.collider.GetComponent<ObjectReal>();
          if (hitOR.objectName == "Door" || hitOR.blocksView)
          {
            if (Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
            {
              cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
            }
          }
        }

        if (aimAtObject != null && myCollider.CompareTag(tagAgentSprite))
        {
          Agent hitAgent = hit.collider.transform.GetComponent<AgentColliderBox>().objectSprite.agent;
          if (hitAgent.relationships.GetRel(agent) != "Hateful" && originalAgent != hitAgent && hitAgent != aimAtObject && !hitAgent.dead)
          {
            if (Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
            {
              cachedMinimumDistance = Vector2.Distance(tr.position, hit.collider.transform.position);
            }
          }
        }
      }

      // Blockers are measured to their collider centres but the target to otherPos itself. A wall
      // centred 3 units away hides a point 5 units away.
      if (Vector2.Distance(tr.position, otherPos) < cachedMinimumDistance)
      {
        return true;
      }
    }

    return false;
  }

  public bool HasLOSObject(PlayfieldObject myPlayfieldObject, string LOSType)
  {
    return HasLOSObject(myPlayfieldObject, LOSType, false, false);
  }

  public bool HasLOSObject(PlayfieldObject myPlayfieldObject, string LOSType, bool includeItemsCanPass)
  {
    return HasLOSObject(myPlayfieldObject, LOSType, includeItemsCanPass, false);
  }

  /// <summary>
  /// True when myPlayfieldObject's collider is hit before the nearest blocker within the view cone.
  /// The cone is full for "360", agent.LOSCone for "Normal", and 225 degrees for "Behind".
  /// includeItemsCanPass switches mask and makes every ObjectReal hit a blocker.
  /// includeSolidWindows makes unbroken windows block.
  /// </summary>
  public bool HasLOSObject(PlayfieldObject myPlayfieldObject, string LOSType, bool includeItemsCanPass, bool includeSolidWindows)
  {
    GameObject myGoAgent = myPlayfieldObject.gameObject;
    // Remote agents in multiplayer are matched against their first grandchild object, as in
    // FindAimTarget.
    if (gc.multiplayerMode && myGoAgent.CompareTag("Agent"))
    {
      if ((gc.serverPlayer && myPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !myPlayfieldObject.playfieldObjectAgent.localPlayer) || (!gc.serverPlayer && !myPlayfieldObject.playfieldObjectAgent.localPlayer))
      {
        myGoAgent = myGoAgent.transform.GetChild(0).transform.GetChild(0).gameObject;
      }
    }

    float LOSCone = agent.LOSCone;
    if (LOSType == "360")
    {
      LOSCone = 360f;
    }
    else if (LOSType == "Normal")
    {
      LOSCone = agent.LOSCone;
    }
    else if (LOSType == "Behind")
    {
      LOSCone = 225;
    }

    Vector2 directionBetween = myPlayfieldObject.tr.position - tr.position;
    float angle = Vector2.Angle(directionBetween, tr.right);

    if (angle < LOSCone * 0.5f || LOSCone == 360f)
    {
      int hitCount = 0;
      if (!includeItemsCanPass)
      {
        hitCount = Physics2D.RaycastNonAlloc(tr.position, directionBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
      }
      else
      {
        hitCount = Physics2D.RaycastNonAlloc(tr.position, directionBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMaskItemsCanPass);
      }
      float cachedMinimumDistance = 1000000f;

      for (int i = 0; i < hitCount; i++)
      {
        RaycastHit2D hit = hitsAlloc[i];
        myCollider = hit.collider;
        if (myCollider.CompareTag(tagWall))
        {
          if (Vector2.Distance(tr.position, myCollider.transform.position) < cachedMinimumDistance)
          {
            cachedMinimumDistance = Vector2.Distance(tr.position, myCollider.transform.position);
          }
        }
        else if (myCollider.CompareTag(tagObjectReal))
        {
          ObjectReal hitOR = myCollider.GetComponent<ObjectReal>();
          // Without includeItemsCanPass, doors and view blockers stop the view only when they have
          // no objectAgent.
          if ((hitOR.objectName == "Door" && hitOR.objectAgent == null) || (hitOR.blocksView && hitOR.objectAgent == null) || includeItemsCanPass)
          {
            if (Vector2.Distance(tr.position, myCollider.transform.position) < cachedMinimumDistance)
            {
              cachedMinimumDistance = Vector2.Distance(tr.position, myCollider.transform.position);
            }
          }

          if (includeSolidWindows && hitOR.objectName == "Window")
          {
            Window hitWindow = (Window)hitOR;
            if (!hitWindow.broken)
            {
              if (Vector2.Distance(tr.position, myCollider.transform.position) < cachedMinimumDistance)
              {
                cachedMinimumDistance = Vector2.Distance(tr.position, myCollider.transform.position);
              }
            }
          }
        }
      }

      // Hits on an AgentColliderBox are mapped to the sprite's object before comparing, so an
      // agent seen through its collider box still counts as the target.
      for (int i = 0; i < hitCount; i++)
      {
        RaycastHit2D hit = hitsAlloc[i];
        GameObject hitGameObject = hit.collider.gameObject;
        if (hit.collider.CompareTag(tagAgentSprite))
        {
          hitGameObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
        }
        if (hitGameObject == myGoAgent && Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
        {
          return true;
        }
      }
    }

    return false;
  }

  /// <summary>
  /// For interaction, only walls without an ObjectReal component block, and there is no cone test.
  /// The ray points at the target's root position even when the match is later made against its
  /// grandchild.
  /// </summary>
  public bool HasLOSObjectInteract(GameObject otherGameObject)
  {
    PlayfieldObject otherPlayfieldObject = otherGameObject.GetComponent<PlayfieldObject>();

    Vector2 directionBetween = otherGameObject.transform.position - tr.position;

    if (gc.multiplayerMode && otherGameObject.CompareTag("Agent"))
    {
      if ((gc.serverPlayer && otherPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !otherPlayfieldObject.playfieldObjectAgent.localPlayer) || (!gc.serverPlayer && !otherPlayfieldObject.playfieldObjectAgent.localPlayer))
      {
        otherGameObject = otherGameObject.transform.GetChild(0).transform.GetChild(0).gameObject;
      }
    }

    float angle = Vector2.Angle(directionBetween, tr.right);

    int hitCount = 0;
    hitCount = Physics2D.RaycastNonAlloc(tr.position, directionBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMaskAllObjects);
    float cachedMinimumDistance = 1000000f;

    for (int i = 0; i < hitCount; i++)
    {
      RaycastHit2D hit = hitsAlloc[i];
      myCollider = hit.collider;
      if (myCollider.CompareTag(tagWall))
      {
        ObjectReal objectReal = myCollider.GetComponent<ObjectReal>();
        if (objectReal == null)
        {
          if (Vector2.Distance(tr.position, myCollider.transform.position) < cachedMinimumDistance)
          {
            cachedMinimumDistance = Vector2.Distance(tr.position, myCollider.transform.position);
          }
        }
      }
    }

    for (int i = 0; i < hitCount; i++)
    {
      RaycastHit2D hit = hitsAlloc[i];
      GameObject hitGameObject = hit.collider.gameObject;
      if (hit.collider.CompareTag(tagAgentSprite))
      {
        hitGameObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
      }
      if (hitGameObject == otherGameObject && Vector2.Distance(tr.position, hit.collider.transform.position) < cachedMinimumDistance)
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Decides whether an item can be reached for interaction. Walls block at their centre distance.
  /// Doors, lasers, emitters, windows, wall objects and view blockers block at the actual hit
  /// point. The item is reachable if it is nearer than all of them.
  /// </summary>
  public bool HasLOSItemInteract(Item myItem)
  {
    Vector2 curPos = tr.position;
    Vector2 otherPos = myItem.tr.position;
    Vector2 directionBetween = otherPos - curPos;
    float angle = Vector2.Angle(directionBetween, tr.right);

    int hitCount = 0;
    hitCount = Physics2D.RaycastNonAlloc(curPos, directionBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMaskAllObjectsAndDoors);
    float cachedMinimumDistance = 1000000f;

    for (int i = 0; i < hitCount; i++)
    {
      RaycastHit2D hit = hitsAlloc[i];
      myCollider = hit.collider;
      if (myCollider.CompareTag(tagWall))
      {
        if (Vector2.Distance(curPos, myCollider.transform.position) < cachedMinimumDistance)
        {
          cachedMinimumDistance = Vector2.Distance(curPos, myCollider.transform.position);
        }
      }

      ObjectReal hitOR = null;

      // Laser sprites resolve to their laser object. A laser blocks unless the agent has
      // IgnoreLasers, and a metal-detector laser blocks only when the item is a real weapon for
      // this agent. Any exception in this lookup is swallowed, and the hit then does not block.
      if (myCollider.CompareTag("ObjectRealSprite"))
      {
        try
        {
          ObjectReal hitRealObject = hit.collider.GetComponent<ObjectSprite>().objectReal;
          if (hitRealObject.objectName == "Laser" && !agent.statusEffects.hasTrait("IgnoreLasers"))
          {
            if (hitRealObject.GetComponent<Laser>().laserEmitter.securityType == "MetalDetector")
            {
              if (myItem.invItem.IsRealWeapon(agent))
              {
                hitOR = hit.collider.GetComponent<ObjectSprite>().objectReal;
              }
            }
            else
            {
              hitOR = hit.collider.GetComponent<ObjectSprite>().objectReal;
            }
          }
        }
        catch
        {
        }
      }
      else if (myCollider.CompareTag(tagObjectReal))
      {
        hitOR = hit.collider.GetComponent<ObjectReal>();
      }

      if (hitOR != null)
      {
        if (hitOR.objectName == "Door" || hitOR.objectName == "Laser" || hitOR.objectName == "LaserEmitter" || hitOR.objectName == "Window" || hitOR.objectWall || hitOR.blocksView)
        {
          float breakPos = Vector2.Distance(curPos, hit.point);
          if (breakPos < cachedMinimumDistance)
          {
            cachedMinimumDistance = breakPos;
          }
        }
      }
    }

    if (Vector2.Distance(curPos, otherPos) < cachedMinimumDistance)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// Any collider on the Efficient mask between the two positions counts as a block. A RaycastHit2D
  /// converts to true when it hit something.
  /// </summary>
  public bool HasLOSObject360(PlayfieldObject myPlayfieldObject)
  {
    if (Physics2D.Linecast(tr.position, myPlayfieldObject.tr.position, myLayerMaskEfficient))
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// Uses both agents' cached curPosition values rather than transforms.
  /// </summary>
  public bool HasLOSAgent360(Agent otherAgent)
  {
    Vector2 directionBetween = otherAgent.tr.position - tr.position;
    if (Physics2D.Linecast(agent.curPosition, otherAgent.curPosition, myLayerMaskEfficient))
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// Uses the agent's cached curRightAngle as the facing direction instead of tr.right.
  /// </summary>
  public bool HasLOSObjectNormal(PlayfieldObject otherObject)
  {
    Vector2 directionBetween = otherObject.tr.position - tr.position;
    float angle = Vector2.Angle(directionBetween, agent.curRightAngle);
    if (angle < agent.LOSCone * 0.5f)
    {
      if (Physics2D.Linecast(tr.position, otherObject.tr.position, myLayerMaskEfficient))
      {
        return false;
      }

      return true;
    }

    return false;
  }

  public bool HasLOSAgent(Agent otherAgent)
  {
    Vector2 directionBetween = otherAgent.curPosition - agent.curPosition;
    float angle = Vector2.Angle(directionBetween, agent.curRightAngle);

    if (angle < agent.LOSCone * 0.5f)
    {
      if (Physics2D.Linecast(agent.curPosition, otherAgent.curPosition, myLayerMaskEfficient))
      {
        return false;
      }

      return true;
    }

    return false;
  }

  public bool HasLOSObject360IncludingObjects(PlayfieldObject myPlayfieldObject)
  {
    if (Physics2D.Linecast(tr.position, myPlayfieldObject.tr.position, myLayerMaskAllObjectsAndDoors))
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// 112.5 is half of a 225-degree cone, the same width as HasLOSObject's "Behind" type.
  /// </summary>
  public bool HasLOSObjectBehind(PlayfieldObject myPlayfieldObject)
  {
    Vector2 directionBetween = myPlayfieldObject.tr.position - tr.position;
    float angle = Vector2.Angle(directionBetween, tr.right);

    if (angle < 112.5f)
    {
      if (Physics2D.Linecast(tr.position, myPlayfieldObject.tr.position, myLayerMaskEfficient))
      {
        return false;
      }

      return true;
    }

    return false;
  }

  /// <summary>
  /// Same cone test as the normal check, but the linecast uses the ItemsCanPass mask.
  /// </summary>
  public bool HasLOSCombat(PlayfieldObject myPlayfieldObject)
  {
    Vector2 directionBetween = myPlayfieldObject.tr.position - tr.position;
    float angle = Vector2.Angle(directionBetween, tr.right);

    if (angle < agent.LOSCone * 0.5f)
    {
      if (Physics2D.Linecast(tr.position, myPlayfieldObject.tr.position, myLayerMaskItemsCanPass))
      {
        return false;
      }

      return true;
    }

    return false;
  }

  public bool HasLOSPosition360(Vector3 otherPos)
  {
    if (Physics2D.Linecast(tr.position, otherPos, myLayerMaskEfficient))
    {
      return false;
    }

    return true;
  }

  public bool HasLOSPosition360IncludingObjects(Vector3 otherPos)
  {
    if (Physics2D.Linecast(tr.position, otherPos, myLayerMaskAllObjectsAndDoors))
    {
      return false;
    }

    return true;
  }

  public bool HasLOSPositionNormal(Vector3 otherPos)
  {
    Vector2 directionBetween = otherPos - tr.position;
    float angle = Vector2.Angle(directionBetween, tr.right);

    if (angle < agent.LOSCone * 0.5f)
    {
      if (Physics2D.Linecast(tr.position, otherPos, myLayerMaskEfficient))
      {
        return false;
      }

      return true;
    }

    return false;
  }

  /// <summary>
  /// Linecasts to four points around the target: 0.32 left and right, 0.4 up and 0.32 down, with z
  /// forced to 0. It returns false only when all four are blocked, and &amp;&amp; stops at the
  /// first clear line.
  /// </summary>
  public bool HasLOSPosition360FourDirection(Vector3 otherPos)
  {
    if (Physics2D.Linecast(tr.position, new Vector3(otherPos.x + 0.32f, otherPos.y, 0f), myLayerMaskEfficient) &&
    Physics2D.Linecast(tr.position, new Vector3(otherPos.x - 0.32f, otherPos.y, 0f), myLayerMaskEfficient) &&
    Physics2D.Linecast(tr.position, new Vector3(otherPos.x, otherPos.y + 0.4f, 0f), myLayerMaskEfficient) &&
    Physics2D.Linecast(tr.position, new Vector3(otherPos.x, otherPos.y - 0.32f, 0f), myLayerMaskEfficient))
    {
      return false;
    }

    return true;
  }

  /// <summary>
  /// True when a shot from here would reach the target's collider before anything that should stop
  /// it. The target position comes from its cached curPosition. Blockers are walls, doors or view
  /// blockers without an object agent, and sturdy objects. Agents and their DangerDetector
  /// colliders also block if this agent is not hostile to them, they have a different agentID, and
  /// (for detectors) they are alive and pass DontHitAlignedCheck.
  /// </summary>
  public bool HasShotLine(PlayfieldObject myPlayfieldObject)
  {
    GameObject myGoAgent = myPlayfieldObject.gameObject;
    if (gc.multiplayerMode && myGoAgent.CompareTag("Agent"))
    {
      if ((gc.serverPlayer && myPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !myPlayfieldObject.playfieldObjectAgent.localPlayer) || (!gc.serverPlayer && !myPlayfieldObject.playfieldObjectAgent.localPlayer))
      {
        myGoAgent = myGoAgent.transform.GetChild(0).transform.GetChild(0).gameObject;
      }
    }

    Vector2 curPos = tr.position;
    Vector2 otherPos = (Vector2)myPlayfieldObject.curPosition;

    Vector2 directionBetween = otherPos - curPos;
    int hitCount = Physics2D.RaycastNonAlloc(curPos, directionBetween.normalized, hitsAlloc, agent.LOSRange, myLayerMask);
    float cachedMinimumDistance = 1000000f;

    for (int i = 0; i < hitCount; i++)
    {
      RaycastHit2D hit = hitsAlloc[i];
      myCollider = hit.collider;
      if (myCollider.CompareTag(tagWall))
      {
        float dist = Vector2.Distance(curPos, hit.collider.transform.position);
        if (dist < cachedMinimumDistance)
        {
          cachedMinimumDistance = dist;
        }
      }
      else if (myCollider.CompareTag(tagObjectReal))
      {
        ObjectReal hitOR = hit.collider.GetComponent<ObjectReal>();
        if ((hitOR.objectName == "Door" || hitOR.blocksView) && !hitOR.hasObjectAgent || (hitOR.damageThreshold >= 15 && !hitOR.hasObjectAgent && !hitOR.bulletsCanPass))
        {
          float dist = Vector2.Distance(curPos, hit.collider.transform.position);
          if (dist < cachedMinimumDistance)
          {
            cachedMinimumDistance = dist;
          }
        }
      }
      else if (myCollider.CompareTag(tagAgentSprite))
      {
        Agent hitAgent = hit.collider.transform.GetComponent<AgentColliderBox>().objectSprite.agent;
        // The relationship is read from this agent's side, the reverse of FindAimTarget, and self
        // is excluded by agentID rather than by reference.
        if (agent.relationships.GetRelCode(hitAgent) != relStatus.Hostile && agent.agentID != hitAgent.agentID)
        {
          if (Vector2.Distance(curPos, hit.collider.transform.position) < cachedMinimumDistance)
          {
            cachedMinimumDistance = Vector2.Distance(curPos, hit.collider.transform.position);
          }
        }
      }
      else if (myCollider.CompareTag(tagDangerDetector))
      {
        Agent hitAgent = hit.collider.transform.parent.GetComponent<Agent>();
        if (agent.relationships.GetRelCode(hitAgent) != relStatus.Hostile && agent.agentID != hitAgent.agentID && !hitAgent.dead)
        {
          float dist = Vector2.Distance(curPos, hit.collider.transform.position);
          if (dist < cachedMinimumDistance && agent.DontHitAlignedCheck(hitAgent))
          {
            cachedMinimumDistance = dist;
          }
        }
      }
    }

    for (int i = 0; i < hitCount; i++)
    {
      RaycastHit2D hit = hitsAlloc[i];
      GameObject hitGameObject = hit.collider.gameObject;
      if (hit.collider.CompareTag(tagAgentSprite))
      {
        hitGameObject = hit.collider.GetComponent<AgentColliderBox>().objectSprite.go;
      }
      if (hitGameObject == myGoAgent && Vector2.Distance(curPos, hit.collider.transform.position) < cachedMinimumDistance)
      {
        return true;
      }
    }

    return false;
  }

  public bool HasShotLineGlassWall(PlayfieldObject myPlayfieldObject)
  {
    return HasShotLineGlassWall(myPlayfieldObject, 0f);
  }

  /// <summary>
  /// False when a wall whose name contains "Glass" lies nearer than the target along the ray. The
  /// ray length is the agent's LOSRange, or 10 for non-agents. In multiplayer the target distance
  /// is measured to the grandchild object where one is used.
  /// </summary>
  public bool HasShotLineGlassWall(PlayfieldObject myPlayfieldObject, float yOffset)
  {
    GameObject myGoAgent = myPlayfieldObject.gameObject;
    if (gc.multiplayerMode && myGoAgent.CompareTag("Agent"))
    {
      if ((gc.serverPlayer && myPlayfieldObject.playfieldObjectAgent.isPlayer != 0 && !myPlayfieldObject.playfieldObjectAgent.localPlayer) || (!gc.serverPlayer && !myPlayfieldObject.playfieldObjectAgent.localPlayer))
      {
        myGoAgent = myGoAgent.transform.GetChild(0).transform.GetChild(0).gameObject;
      }
    }

    Vector2 curPos = tr.position;
    Vector2 otherPos = (Vector2)myPlayfieldObject.curPosition;

    Vector2 directionBetween = otherPos - curPos;
    float distTempBase = 10f;
    if (isAgent)
    {
      distTempBase = agent.LOSRange;
    }
    int hitCount = Physics2D.RaycastNonAlloc(curPos, directionBetween.normalized, hitsAlloc, distTempBase, myLayerMaskGlassWall);
    float cachedMinimumDistance = 0f;

    if (gc.multiplayerMode)
    {
      cachedMinimumDistance = Vector2.Distance(curPos, myGoAgent.transform.position);
    }
    else
    {
      cachedMinimumDistance = Vector2.Distance(curPos, myPlayfieldObject.curPosition);
    }
    for (int i = 0; i < hitCount; i++)
    {
      RaycastHit2D hit = hitsAlloc[i];
      myCollider = hit.collider;
      if (myCollider.CompareTag(tagWall) && Vector2.Distance(curPos, hit.collider.transform.position) < cachedMinimumDistance)
      {
        if (myCollider.name.Contains("Glass"))
        {
          cachedMinimumDistance = Vector2.Distance(curPos, hit.collider.transform.position);
          return false;
        }
      }
    }

    return true;
  }

  /// <summary>
  /// An axis-aligned box 12 units to each side horizontally and 7.5 vertically around this
  /// transform, with strict bounds, so a point exactly on an edge is outside.
  /// </summary>
  public bool InVisionBounds(PlayfieldObject myPlayfieldObject)
  {
    Vector2 curPos = tr.position;
    Vector2 otherPos = myPlayfieldObject.tr.position;

    if (curPos.x - 12f < otherPos.x && curPos.x + 12f > otherPos.x && curPos.y - 7.5f < otherPos.y && curPos.y + 7.5f > otherPos.y)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// A 13.44-unit square around the agent, using cached curPosX and curPosY rather than transforms.
  /// </summary>
  public bool InVisionBoundsAgent(Agent otherAgent)
  {
    if (agent.curPosX - 13.44f < otherAgent.curPosX && agent.curPosX + 13.44f > otherAgent.curPosX && agent.curPosY - 13.44f < otherAgent.curPosY && agent.curPosY + 13.44f > otherAgent.curPosY)
    {
      return true;
    }

    return false;
  }

  public bool InVisionBoundsPos(Vector3 myPos)
  {
    if (agent.curPosX - 13.44f < myPos.x && agent.curPosX + 13.44f > myPos.x && agent.curPosY - 13.44f < myPos.y && agent.curPosY + 13.44f > myPos.y)
    {
      return true;
    }

    return false;
  }

  /// <summary>
  /// Clears every destination field. Both destination positions become zero and both
  /// has-destination flags become false, so callers should test the flags rather than the vectors.
  /// </summary>
  public void PathStop()
  {
    agent.finalDestPosition = Vector3.zero;
    agent.previousFinalDestPosition = Vector3.zero;
    agent.finalDestObject = null;
    agent.blockedByDoor = null;
    agent.isBlockedByDoor = false;
    agent.hasFinalDestPosition = false;
    agent.hasFinalDestObject = false;
  }

  /// <summary>
  /// Starts a charge. On the host, non-player agents have their goals ended and cleared first. The
  /// charge flag and stuck tracking are reset, the wall destroy detector moves 0.24 ahead with a
  /// 0.24 radius (0.64 at sprite scale 3), the body is aimed, and a local player's Charge button is
  /// locked.
  /// </summary>
  public void StartChargingForward()
  {
    if (agent.isPlayer == 0)
    {
      if (gc.serverPlayer)
      {
        if (agent.brain.Goals.Count > 0)
        {
          agent.brain.Goals[0].Terminate();
        }
        if (agent.brain.Goals.Count > 0)
        {
          agent.brain.RemoveAllSubgoals(agent.brain.Goals[0]);
        }
        agent.brain.Goals.Clear();
      }
    }

    // A fail-safe left over from a previous charge would otherwise unlock buttons during this new
    // charge.
    if (stopChargingFailSafeCoroutine != null)
    {
      StopCoroutine(stopChargingFailSafeCoroutine);
      stopChargingFailSafeCoroutine = null;
    }

    agent.chargingForward = true;
    chargingForwardInPlaceTime = 0f;
    // With prevChargePos at zero, the first frame's distance is measured from the origin, so that
    // frame does not count as stuck unless the agent stands near it.
    prevChargePos = Vector3.zero;
    agent.wallDestroyDetector.transform.localPosition = new Vector3(0.24f, 0.0f, 0.0f);
    agent.wallDestroyDetector.circleCollider.radius = 0.24f;
    if (agent.agentSpriteTransform.localScale.x == 3f)
    {
      agent.wallDestroyDetector.circleCollider.radius = 0.64f;
    }

    bool attackTowardTarget = false;
    if (agent.isPlayer != 0)
    {
      if (agent.target.AttackTowardTarget())
      {
        attackTowardTarget = true;
      }
    }

    // The charge travels along the right axis, so keyboard aim uses RotateToMouseOffset. A player
    // attacking toward a target takes the target's z angle plus 90. Every other case, including
    // non-player agents, uses the eight-way playerDir table, with any other value giving 0
    // degrees.
    if (agent.controllerType == "Keyboard" && !gc.sessionDataBig.trackpadMode)
    {
      agent.movement.RotateToMouseOffset(agent.agentCamera.actualCamera);
    }
    else if (attackTowardTarget)
    {
      agent.rb.rotation = agent.target.transform.eulerAngles.z + 90f;
    }
    else
    {
      int iPlayerDir = 0;
      switch (agent.playerDir)
      {
        case "N":
          iPlayerDir = 90;
          break;
        case "NE":
          iPlayerDir = 45;
          break;
        case "E":
          iPlayerDir = 0;
          break;
        case "SE":
          iPlayerDir = 315;
          break;
        case "S":
          iPlayerDir = 270;
          break;
        case "SW":
          iPlayerDir = 225;
          break;
        case "W":
          iPlayerDir = 180;
          break;
        case "NW":
          iPlayerDir = 135;
          break;
      }
      agent.rb.rotation = iPlayerDir;
    }

    if (agent.isPlayer > 0 && agent.localPlayer)
    {
      gc.playerControl.SetCantPressGameplayButtons("Charge", 1, agent.isPlayer - 1);
    }
  }

  /// <summary>
  /// Only a running charge is undone: the detector returns to the centre with a 0.96 radius (0.64
  /// at sprite scale 3), its destroyed list is cleared, the charge sound stops and the layer is
  /// set. For local players a one-second fail-safe is also started.
  /// </summary>
  public void StopChargingForward()
  {
    if (agent.chargingForward)
    {
      agent.chargingForward = false;
      agent.wallDestroyDetector.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
      agent.wallDestroyDetector.circleCollider.radius = 0.96f;
      agent.wallDestroyDetector.destroyedObjects.Clear();
      if (agent.agentSpriteTransform.localScale.x == 3f)
      {
        agent.wallDestroyDetector.circleCollider.radius = 0.64f;
      }

      if (agent.isPlayer > 0 && agent.localPlayer)
      {
        gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
      }

      gc.audioHandler.StopOnClients(agent, "ChargePrepare");
      agent.go.layer = 20;
      agent.wallDestroyDetector.DisableIfPossible();
      StartCoroutine(agent.wallDestroyDetector.RevertWallDestroyDetector(true));

      if (agent.isPlayer > 0 && agent.localPlayer)
      {
        stopChargingFailSafeCoroutine = StartCoroutine(StopChargingFailSafe());
      }
    }

    // Runs even when no charge was active, so a Charge lock left set is still released.
    if (agent.isPlayer > 0 && agent.localPlayer && gc.playerControl.cantPressGameplayButtonsCharge[agent.isPlayer - 1] != 0)
    {
      gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
    }
  }

  /// <summary>
  /// After one second, releases the Charge lock, and releases the Trip lock too if no new charge
  /// has started.
  /// </summary>
  private IEnumerator StopChargingFailSafe()
  {
    yield return new WaitForSeconds(1f);
    if (!agent.chargingForward)
    {
      gc.playerControl.SetCantPressGameplayButtons("Trip", 0, agent.isPlayer - 1);
    }
    gc.playerControl.SetCantPressGameplayButtons("Charge", 0, agent.isPlayer - 1);
  }

  /// <summary>
  /// Walks a dizzy agent in a random eight-way or still direction, chosen again every 30 to 89
  /// calls. When both parts are 0 the normalized vector is zero, so no force is added and the slerp
  /// turns toward 0 degrees.
  /// </summary>
  public void DizzyMovement()
  {
    Vector2 result = new Vector2(0f, 0f);
    dizzyCountdown -= 1f;
    if (dizzyCountdown <= 0f)
    {
      dizzyCountdown = UnityEngine.Random.Range(30, 90);
      EWDizzyDir = gc.Choose<float>(0, 1, -1);
      NSDizzyDir = gc.Choose<float>(0, 1, -1);
    }

    result = new Vector2(EWDizzyDir, NSDizzyDir);

    if (!agent.walking)
    {
      agent.walking = true;
    }

    rb.AddForce(result.normalized * agent.GetCurSpeed());

    float rotationZ = Mathf.Atan2(result.normalized.y, result.normalized.x) * Mathf.Rad2Deg;
    Quaternion target = Quaternion.Euler(0.0f, 0.0f, rotationZ);
    tr.rotation = Quaternion.Slerp(tr.rotation, target, Time.deltaTime * 15f);
  }

  /// <summary>
  /// Runs one frame of player movement. A charge pushes along the right axis. A jump replays its
  /// stored velocity and returns early. Otherwise controller or keyboard input becomes a direction,
  /// which may be reversed by confusion and is stored as the next jump's data. The result is a
  /// force, and a turn toward the walking direction.
  /// </summary>
  public void PlayerMovement()
  {
    Vector2 result = Vector2.zero;

    // walking is cleared every call and set again only when input is present this frame.
    if (agent.walking)
    {
      agent.walking = false;
    }

    if (agent.chargingForward)
    {
      float el = tr.eulerAngles.z - 90f;

      Vector3 v = Quaternion.AngleAxis(el, Vector3.forward) * Vector3.up;

      Vector2 force = v.normalized;

      // The charge force is 54, or 84 with superSpecialAbility or the FasterCharge trait.
      if (!agent.oma.superSpecialAbility && !agent.statusEffects.hasTrait("FasterCharge"))
      {
        rb.AddForce(force * 54f);
      }
      else
      {
        rb.AddForce(force * 84f);
      }

      Vector3 curPos = agent.tr.position;

      agent.chargeDirection = force;

      // Frames moving less than 0.04 units add to the stuck timer, which is never reset during the
      // charge. Once it passes 2 seconds the charge ends.
      if (Vector2.Distance(curPos, prevChargePos) < 0.04f)
      {
        chargingForwardInPlaceTime += Time.deltaTime;
      }

      if (chargingForwardInPlaceTime > 2f)
      {
        StopChargingForward();
      }

      prevChargePos = curPos;
    }

    // While jumped, input is ignored and the stored jump velocity is applied. Bouncy or attacking
    // agents lose their jump speed.
    if (agent.jumped)
    {
      if (agent.bouncy || agent.melee.attackAnimPlaying)
      {
        agent.jumpSpeed = 0f;
      }
      rb.AddForce(agent.jumpDirection * agent.jumpSpeed);
      return;
    }

    if (agent.controllerType != "Keyboard")
    {
      if (!agent.mainGUI.openedInventory && !agent.worldSpaceGUI.openedObjectButtons && !agent.worldSpaceGUI.openedUseOn && !agent.mainGUI.openedQuestSheet && !agent.mainGUI.openedCharacterSheet && !agent.mainGUI.openedBigImage && !gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu && !agent.mainGUI.openedScrollingMenuPersonal && !agent.mainGUI.openedCharacterCreation && !agent.mainGUI.openedSetSeed)
      {
        // Axis arrays are indexed by isPlayer - 1, so player numbers start at 1.
        float xAxis = gc.playerControl.heldAxisX[agent.isPlayer-1];
        float yAxis = gc.playerControl.heldAxisY[agent.isPlayer - 1];

        // Each axis has its own dead zone below 0.15 magnitude.
        if (Mathf.Abs(xAxis) < 0.15f)
        {
          xAxis = 0f;
        }
        if (Mathf.Abs(yAxis) < 0.15f)
        {
          yAxis = 0f;
        }

        if (!gc.playerControl.cantPressButtons && gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] == 0 && gc.playerControl.cantPressGameplayButtonsPB[agent.isPlayer - 1] == 0)
        {
          result = new Vector2(xAxis, yAxis);
        }
        else
        {
          result = Vector2.zero;
        }

        if (result != Vector2.zero)
        {
          if (!agent.walking)
          {
            agent.walking = true;
          }
        }

        if (result != Vector2.zero)
        {
          Vector2 normalizedResult = result.normalized;
          float resultAngle = Mathf.Atan2(normalizedResult.y, normalizedResult.x) * Mathf.Rad2Deg;
          // Inputs within 15 degrees of a main axis snap to that unit vector. A stick at (0.2,
          // 0.9) has an angle of about 77.5 degrees and becomes (0, 1).
          if (resultAngle >= 75f && resultAngle <= 105f)
          {
            result = new Vector2(0f, 1f);
          }
          else if (resultAngle >= -105f && resultAngle <= -75f)
          {
            result = new Vector2(0f, -1f);
          }
          else if (resultAngle >= -15f && resultAngle <= 15f)
          {
            result = new Vector2(1f, 0f);
          }
          else if (resultAngle >= 165f || resultAngle <= -165f)
          {
            result = new Vector2(-1f, 0f);
          }
        }
      }
    }
    else if (agent.controllerType == "Keyboard" && !agent.worldSpaceGUI.openedObjectButtons && !gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu && !agent.mainGUI.openedScrollingMenuPersonal && !agent.mainGUI.openedCharacterCreation && !agent.mainGUI.openedInventory && !agent.worldSpaceGUI.openedObjectButtons && !agent.worldSpaceGUI.openedUseOn && !agent.mainGUI.openedQuestSheet && !agent.mainGUI.openedCharacterSheet && !agent.mainGUI.openedBigImage && !gc.mainGUI.openedCharacterSelect && !agent.mainGUI.openedScrollingMenu && !agent.mainGUI.openedScrollingMenuPersonal && !agent.mainGUI.openedCharacterCreation && !agent.mainGUI.openedSetSeed && !gc.playerControl.cantPressButtons && gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] == 0 && gc.playerControl.cantPressGameplayButtonsPB[agent.isPlayer - 1] == 0)
    {
      int xX = 0;
      int xY = 0;

      // Keyboard input always reads slot 0. Opposite keys cancel, and the counters let walking
      // start only when exactly one key is held on at least one axis. Left and right alone give xX
      // = 2 and no walking.
      if (gc.playerControl.heldLeftK[0]) { result -= Vector2.right; xX++; }
      if (gc.playerControl.heldRightK[0]) { result += Vector2.right; xX++; }
      if (gc.playerControl.heldUpK[0]) { result += Vector2.up; xY++; }
      if (gc.playerControl.heldDownK[0]) { result -= Vector2.up; xY++; }

      if (xX == 1 || xY == 1)
      {
        if (!agent.walking)
        {
          agent.walking = true;
        }
      }
    }

    if (agent.confused)
    {
      result = new Vector2(-result.x, -result.y);
    }

    // Stores what a jump started now would use. A charge uses its direction at speed 54. Walking
    // uses this frame's input and current speed, or 0 when bouncy or attacking.
    if (agent.chargingForward && !agent.jumped)
    {
      agent.jumpSpeed = 54f;
      agent.jumpDirection = agent.chargeDirection;
      agent.jumpEuler = agent.tr.eulerAngles;
    }
    else if (agent.walking && !agent.jumped)
    {
      agent.jumpDirection = result;
      if (agent.bouncy || agent.melee.attackAnimPlaying)
      {
        agent.jumpSpeed = 0f;
      }
      else
      {
        agent.jumpSpeed = agent.GetCurSpeed(true);
      }
      agent.jumpEuler = agent.tr.eulerAngles;
    }

    Vector2 newResult = result.normalized;

    if (agent.melee.canMove)
    {
      if (newResult != Vector2.zero && !agent.blockWalking)
      {
        // The force is the normalized direction times the current speed, so diagonal input moves
        // no faster than straight input.
        rb.AddForce(newResult * agent.GetCurSpeed());
      }
    }

    if (agent.walking)
    {
      if (!agent.blockWalking)
      {
        // Walking input ends any charge in progress.
        StopChargingForward();
        float rotationZ = Mathf.Atan2(newResult.y, newResult.x) * Mathf.Rad2Deg;
        Quaternion target = Quaternion.Euler(0.0f, 0.0f, rotationZ);
        // The body turns toward the walking direction only when not attacking toward a target with
        // the gun visible, so aiming keeps its heading. LerpAngle at 15 × deltaTime turns smoothly
        // and takes the short way round.
        if (!agent.target.AttackTowardTarget() || !agent.gun.meshRenderer.enabled)
        {
          rb.rotation = Mathf.LerpAngle(rb.rotation, rotationZ, Time.deltaTime * 15f);
        }
      }
      else
      {
        agent.walking = false;
      }
    }
    else
    {
      // blockWalking lasts only until a frame without walking, where it is reset here.
      agent.blockWalking = false;
    }
  }

  /// <summary>
  /// Maps an angle in degrees (0 = east, counterclockwise) to the nearest of eight compass names
  /// using 45-degree sectors. Any value below 22.5, including negatives, gives "E". For example,
  /// 100 gives "N".
  /// </summary>
  public string FindAngle8Dir(float myAngle)
  {
    string myDir = string.Empty;
    if (myAngle < 22.5f || myAngle >= 337.5f)
    {
      myDir = "E";
    }
    else if (myAngle >= 22.5f && myAngle < 67.5f)
    {
      myDir = "NE";
    }
    else if (myAngle >= 67.5f && myAngle < 112.5f)
    {
      myDir = "N";
    }
    else if (myAngle >= 112.5f && myAngle < 157.5f)
    {
      myDir = "NW";
    }
    else if (myAngle >= 157.5f && myAngle < 202.5f)
    {
      myDir = "W";
    }
    else if (myAngle >= 202.5f && myAngle < 247.5f)
    {
      myDir = "SW";
    }
    else if (myAngle >= 247.5f && myAngle < 292.5f)
    {
      myDir = "S";
    }
    else if (myAngle >= 292.5f && myAngle < 337.5f)
    {
      myDir = "SE";
    }

    return myDir;
  }

  /// <summary>
  /// Codes 1 to 8 run clockwise from N to NW. Any other code gives an empty string.
  /// </summary>
  public string FindAngleFromByte(int myAngle)
  {
    string myDir = string.Empty;
    switch (myAngle)
    {
      case 1:
        myDir = "N";
        break;
      case 2:
        myDir = "NE";
        break;
      case 3:
        myDir = "E";
        break;
      case 4:
        myDir = "SE";
        break;
      case 5:
        myDir = "S";
        break;
      case 6:
        myDir = "SW";
        break;
      case 7:
        myDir = "W";
        break;
      case 8:
        myDir = "NW";
        break;
    }

    return myDir;
  }

  /// <summary>
  /// Same codes as FindAngleFromByte, returned as degrees. Any other code gives 0, the same as
  /// east.
  /// </summary>
  public float FindRotationFromByte(int myAngle)
  {
    float myDir = 0;
    switch (myAngle)
    {
      case 1:
        myDir = 90;
        break;
      case 2:
        myDir = 45;
        break;
      case 3:
        myDir = 0;
        break;
      case 4:
        myDir = 315;
        break;
      case 5:
        myDir = 270;
        break;
      case 6:
        myDir = 225;
        break;
      case 7:
        myDir = 180;
        break;
      case 8:
        myDir = 135;
        break;
    }

    return myDir;
  }

  /// <summary>
  /// Inverse of FindAngleFromByte. An unknown direction gives 0, which matches none of the codes.
  /// </summary>
  public byte FindByteFromPlayerDir(string playerDir)
  {
    byte myDir = 0;
    switch (playerDir)
    {
      case "N":
        myDir = 1;
        break;
      case "NE":
        myDir = 2;
        break;
      case "E":
        myDir = 3;
        break;
      case "SE":
        myDir = 4;
        break;
      case "S":
        myDir = 5;
        break;
      case "SW":
        myDir = 6;
        break;
      case "W":
        myDir = 7;
        break;
      case "NW":
        myDir = 8;
        break;
    }

    return myDir;
  }

  /// <summary>
  /// An unknown direction gives 0 degrees, the same as "E".
  /// </summary>
  public float FindAngleFromDirReverse(string myDir)
  {
    float myAngle = 0f;
    switch (myDir)
    {
      case "N":
        myAngle = 90;
        break;
      case "NE":
        myAngle = 45;
        break;
      case "E":
        myAngle = 0;
        break;
      case "SE":
        myAngle = 315;
        break;
      case "S":
        myAngle = 270;
        break;
      case "SW":
        myAngle = 225;
        break;
      case "W":
        myAngle = 180;
        break;
      case "NW":
        myAngle = 135;
        break;
    }

    return myAngle;
  }

  /// <summary>
  /// Snaps an angle to the centre of its eight-way sector, writes it to rb.rotation and returns it.
  /// For example, 200 becomes 180.
  /// </summary>
  public float RotateToAngle8Dir(float myAngle)
  {
    float myRotation = 0f;
    if (myAngle < 22.5f || myAngle >= 337.5f)
    {
      myRotation = 0f;
    }
    else if (myAngle >= 22.5f && myAngle < 67.5f)
    {
      myRotation = 45f;
    }
    else if (myAngle >= 67.5f && myAngle < 112.5f)
    {
      myRotation = 90f;
    }
    else if (myAngle >= 112.5f && myAngle < 157.5f)
    {
      myRotation = 135f;
    }
    else if (myAngle >= 157.5f && myAngle < 202.5f)
    {
      myRotation = 180f;
    }
    else if (myAngle >= 202.5f && myAngle < 247.5f)
    {
      myRotation = 225f;
    }
    else if (myAngle >= 247.5f && myAngle < 292.5f)
    {
      myRotation = 270f;
    }
    else if (myAngle >= 292.5f && myAngle < 337.5f)
    {
      myRotation = 315f;
    }

    rb.rotation = myRotation;
    return myRotation;
  }

  /// <summary>
  /// Must run once per frame after movement so prevPosition holds last frame's position for
  /// KnockBackItem.
  /// </summary>
  public void LateUpdateMovement()
  {
    prevPosition = tr.position;
  }
}
