/*
 * Runs an agent's combat decisions and its combat movement. UpdateCombat counts down the cooldown
 * timers and keeps rapid-fire bursts and special-attack charges going, then calls CombatCheck,
 * which sends a fighting agent to CombatEngage and a fleeing one to FleeCombatEngage. Those
 * methods choose between pathing toward the opponent and holding position, roll attack chances,
 * and store advanceRetreat, strafe and the move-away targets in fields that FixedUpdateCombat
 * turns into a force on the rigidbody. Every distance test is a multiple of distOffset, which
 * Start sets, and each shot sets personalCooldown or rapidFireTime for UpdateCombat to consume. On
 * multiplayer clients, ClientMelee starts a coroutine that repeats this work every 0.1 seconds
 * using client-side sight and last-seen data.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

[NetworkSettings(sendInterval = 0.1f, channel = 4)]
#pragma warning disable CS0618
public partial class Combat : MonoBehaviour
#pragma warning disable CS0618
{
    /// <summary>
    /// Both are cached in Awake, from the shared GameController instance and the sibling Agent
    /// component. Every other method here dereferences them directly, so Awake must have run before
    /// any of them is called.
    /// </summary>
    private GameController gc;
    private Agent agent;

    /// <summary>
    /// Cached in Start. RecycleStart also calls Start, so these are set again when an agent is
    /// reused.
    /// </summary>
    public Transform tr;
    public GameObject go;

    /// <summary>
    /// Melee range flag with hysteresis. While it is clear, the agent counts as in range only
    /// within 3 × distOffset. Once it is set, it stays set until the distance passes 4 ×
    /// distOffset. With distOffset 0.8 that means entering at 2.4 and leaving beyond 3.2, so an
    /// agent near the edge does not switch between chasing and fighting on every call.
    /// </summary>
    public bool inMeleeRange;
    /// <summary>
    /// Forward/back intent read by FixedUpdateCombat. 0 adds nothing, 1 adds Vector2.right and 2
    /// subtracts it, before the force is applied relative to the agent's rotation. CollideCheck may
    /// reset it to 0.
    /// </summary>
    public int advanceRetreat;
    /// <summary>
    /// Sideways intent read by FixedUpdateCombat. 0 adds nothing, 1 adds Vector2.up and 2 subtracts
    /// it. CollideCheck resets it to 0 when its probe point overlaps a battling agent.
    /// </summary>
    public int strafe;

    /// <summary>
    /// The closest entry of agent.dangersAvoid that has avoidInCombat set, chosen while the agent
    /// holds position. It stays null when no entry qualifies.
    /// </summary>
    public Danger avoidDanger;
    /// <summary>
    /// The closest active, living agent within 0.96 units whose relationship to this agent is not
    /// Hostile, excluding the agent itself and its opponent. While it is set, the melee attack
    /// tests that check !moveAwayFromAgent hold the attack back.
    /// </summary>
    public Agent moveAwayFromAgent;
    /// <summary>
    /// The closest active agent whose latest goal is Battle within 2.4 units. Only agents that
    /// failed the 0.96 non-hostile test reach this check.
    /// </summary>
    public Agent moveAwayFromInCombatAgent;

    /// <summary>
    /// Flags for the three targets above. FixedUpdateCombat checks them in this order and only the
    /// first true one steers the agent away, so a danger outranks a nearby agent, which outranks a
    /// nearby battling agent.
    /// </summary>
    public bool hasAvoidDanger;
    public bool hasMoveAwayFromAgent;
    public bool hasMoveAwayFromInCombatAgent;

    public float holdingAttack;
    /// <summary>
    /// AIHold is set to 0.1 right after each AI melee attack in CombatEngage and FleeCombatEngage.
    /// meleeStrength is set to 0 just before each such attack.
    /// </summary>
    public float AIHold;
    public int meleeStrength;

    /// <summary>
    /// Flipped at the end of every CombatEngage call that does not return early. The random
    /// re-rolls of forwardBackChoice and strafe require it to be true, so they can happen at most
    /// on every other call.
    /// </summary>
    public bool canChangeDirection;
    /// <summary>
    /// The last forward/back decision, copied directly into advanceRetreat (0, 1 or 2). It persists
    /// between calls. When no branch assigns it, for example at mid range on a call where
    /// canChangeDirection is false, the previous choice is used again.
    /// </summary>
    public int forwardBackChoice;

    /// <summary>
    /// Seconds before the AI may shoot again. SetPersonalCooldown sets it after each shot and
    /// UpdateCombat lowers it by Time.deltaTime. Every firing path requires it to be at or below 0.
    /// </summary>
    [NonSerialized] public float personalCooldown;

    /// <summary>
    /// While above 0, together with meleeJustBlockedCooldown, this blocks the default melee attack
    /// roll in CombatEngage and ClientMelee2. The paired TimeStart value is set per melee skill in
    /// Start.
    /// </summary>
    [NonSerialized] public float meleeJustHitCooldown;
    [NonSerialized] public float meleeJustHitTimeStart;

    /// <summary>
    /// While above 0, an opponent holding a projectile or thrown weapon, or an object agent, gets
    /// no attack roll. In CombatEngage the agent also stops advancing for that call.
    /// </summary>
    [NonSerialized] public float meleeJustHitCloseCooldown;
    [NonSerialized] public float meleeJustHitCloseTimeStart;

    /// <summary>
    /// Blocks the default melee attack roll while above 0, in the same way as meleeJustHitCooldown.
    /// </summary>
    [NonSerialized] public float meleeJustBlockedCooldown;
    [NonSerialized] public float meleeJustBlockedTimeStart;

    /// <summary>
    /// rapidFireTime is the number of seconds left in the current automatic burst. DoRapidFire sets
    /// it, and UpdateCombat drains it while calling CheckAttack every frame. rapidFireTimeAfter
    /// counts up to 0.6 seconds after a special-ability burst ends, then the gun is hidden.
    /// </summary>
    [NonSerialized] public float rapidFireTime;
    [NonSerialized] public float rapidFireTimeAfter;
    /// <summary>
    /// The weapon the burst was started with. UpdateCombat ends the burst as soon as the current
    /// weapon is a different item.
    /// </summary>
    [NonSerialized] public InvItem rapidFireWeapon;
    /// <summary>
    /// specialAttackTime is set to 1 when a special charge begins. UpdateCombat counts it down and
    /// calls AttackSpecial every frame while it is positive. specialAttackTime2 counts the elapsed
    /// charge time up from 0.
    /// </summary>
    [NonSerialized] public float specialAttackTime;
    [NonSerialized] public float specialAttackTime2;

    /*! \cond PRIVATE */
    public float distOffset;
    /// <summary>
    /// Multiplier on every fire-chance roll, set again by SetSawProjectileWeapon on each engage. It
    /// is 1 when the opponent holds a projectile or thrown weapon and 0.75 otherwise. For example,
    /// a skill-1 gunner's 50 becomes (int)(50 × 0.75) = (int)37.5 = 37.
    /// </summary>
    public float gunPercentMod;
    /*! \endcond */

    /*! \cond PRIVATE */
    [NonSerialized] public bool choseMeleeForLowObject;
    public Agent previousMeleeOpponent;
    /// <summary>
    /// Set while a ClientMelee2 loop is running, so ClientMelee does not start a second loop. It is
    /// cleared when the loop exits.
    /// </summary>
    public bool clientMelee;
    /// <summary>
    /// True while the client loop is in its battle branch. FixedUpdateCombat moves the agent
    /// whenever it is set. Leaving that branch disables the collider and starts a position lerp on
    /// the agent.
    /// </summary>
    public bool clientBattle;
    /// <summary>
    /// Client-side line of sight to the opponent. ClientMelee2 fills it with HasLOSObject360 before
    /// each client CombatEngage call, and CombatEngage uses it instead of the relationship's LOS.
    /// </summary>
    public bool clientCanSee;
    public bool onSearch;
    public bool clientSaysStop;
    /// <summary>
    /// The z Euler angle captured when a special charge starts, read after the agent is turned
    /// toward the opponent.
    /// </summary>
    public float chargingAngle;
    public bool canTakeDrugs;
    public bool usingSpecialAbilityWeapon;
    public bool wasUsingSpecialAbilityWeapon;
    /// <summary>
    /// The client's copy of where the opponent was last seen. CombatEngage paths to it when sight
    /// is lost. ClientMelee2 drops the opponent once the agent is within 0.4 of this point without
    /// sight.
    /// </summary>
    public Vector3 clientLastSawPosition;
    /*! \endcond */

    public void RevertAllVars()
    {
        // Returns every combat field to its default, including the flags kept on agent.oma, and
        // stops this component's coroutines. distOffset and the melee TimeStart values are also
        // zeroed. Until Start or RecycleStart runs again, every distance threshold such as
        // distOffset × 3 collapses to 0.
        inMeleeRange = false;
        agent.oma.combatInGunRange = false;
        advanceRetreat = 0;
        strafe = 0;
        avoidDanger = null;
        moveAwayFromAgent = null;
        moveAwayFromInCombatAgent = null;
        hasAvoidDanger = false;
        hasMoveAwayFromAgent = false;
        hasMoveAwayFromInCombatAgent = false;
        holdingAttack = 0;
        AIHold = 0;
        meleeStrength = 0;
        canChangeDirection = false;
        forwardBackChoice = 0;
        agent.oma.combatCanSee = false;
        personalCooldown = 0;
        meleeJustHitCooldown = 0;
        meleeJustHitTimeStart = 0;
        meleeJustHitCloseCooldown = 0;
        meleeJustHitCloseTimeStart = 0;
        meleeJustBlockedCooldown = 0;
        meleeJustBlockedTimeStart = 0;
        rapidFireTime = 0;
        rapidFireTimeAfter = 0;
        rapidFireWeapon = null;
        specialAttackTime = 0;
        specialAttackTime2 = 0;
        distOffset = 0;
        gunPercentMod = 0;
        choseMeleeForLowObject = false;
        agent.oma.combatMeleeOpponentNum = 0;
        previousMeleeOpponent = null;
        clientMelee = false;
        clientBattle = false;
        clientCanSee = false;
        clientLastSawPosition = Vector3.zero;
        onSearch = false;
        clientSaysStop = false;
        chargingAngle = 0;
        canTakeDrugs = false;
        agent.oma.combatTookDrugs = false;
        usingSpecialAbilityWeapon = false;
        wasUsingSpecialAbilityWeapon = false;
        // Only coroutines started on this component stop, which ends a running ClientMelee2 loop.
        // Lerps started through agent.StartCoroutine belong to the Agent and keep running.
        StopAllCoroutines();
    }

    void Awake()
    {
        // Runs before Start, so gc and agent are available when Start reads gc.scaledDown and
        // agent.modMeleeSkill.
        gc = GameController.gameController;
        agent = GetComponent<Agent>();
    }

    void Start()
    {
        go = gameObject;
        tr = transform;

        // distOffset is the unit for every range check in this class. Changing it rescales melee
        // reach, gun ranges, attack distance and chase thresholds together. When gc.scaledDown is
        // set, the smaller value is used.
        if (gc.scaledDown)
        {
            distOffset = 0.42624f;
        }
        else
        {
            distOffset = 0.79999995f;
        }

        // Melee-skill timings. Skill 0 gets longer close-hit (0.5) and block (1) values than
        // skills 1 and 2, which are identical. Any other skill value leaves the previous values in
        // place.
        if (agent.modMeleeSkill == 0)
        {
            meleeJustHitTimeStart = 0.5f;

            meleeJustHitCloseTimeStart = 0.5f;

            meleeJustBlockedTimeStart = 1;
        }
        else if (agent.modMeleeSkill == 1)
        {
            meleeJustHitTimeStart = 0.5f;

            meleeJustHitCloseTimeStart = 0.3f;

            meleeJustBlockedTimeStart = 0.8f;
        }
        else if (agent.modMeleeSkill == 2)
        {
            meleeJustHitTimeStart = 0.5f;

            meleeJustHitCloseTimeStart = 0.3f;

            meleeJustBlockedTimeStart = 0.8f;
        }
    }

    /*! \cond PRIVATE */
    public void RecycleStart()
    {
        // Running Start again recomputes distOffset and the melee timings from the current
        // scaledDown flag and skill. This restores them after RevertAllVars has zeroed them.
        Start();
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void ClientMelee()
    {
        // Only non-player agents start the loop. clientMelee stays true until the loop exits, so
        // repeated calls while it runs do nothing.
        if (!clientMelee && agent.isPlayer == 0)
        {
            clientMelee = true;
            inMeleeRange = false;
            if (agent.hasOpponent)
            {
                // Seeds the last-seen point with the opponent's current position, so the give-up
                // test in the battle branch has a reference from the first tick.
                clientLastSawPosition = agent.opponent.curPosLateUpdate;
            }
            StartCoroutine(ClientMelee2());
        }
    }

    public IEnumerator ClientMelee2()
    {
        // Called once when the loop starts. The rest of the loop repeats every 0.1 seconds until
        // it exits below.
        agent.SetTraversable("AttackFlee");
        while (true)
        {
            // Each tick takes one of two branches. If the agent's latest goal is Flee and it is
            // alive, it only makes opportunistic melee swings here. Otherwise it is treated as
            // being in battle and runs the shared CombatEngage logic.
            if (agent.mostRecentGoalCode == goalType.Flee && !agent.dead)
            {
                // Switching from battle back to flee: the collider is disabled and the Agent
                // starts lerping its position. clientBattle is cleared right after, so this
                // happens once per switch.
                if (clientBattle)
                {
                    agent.agentCollider.enabled = false;
                    agent.StartCoroutine(agent.objectMultPlayfield.StartLerpingPosition(true));
                }
                clientBattle = false;

                bool percentageToSpeak = false;

                float disti = Vector2.Distance(agent.curPosLateUpdate, agent.opponent.curPosLateUpdate);

                bool canNormallyAttack = agent.movement.HasLOSObject360(agent.opponent);

                // The same hysteresis as CombatEngage. With distOffset 0.8, an agent not yet in
                // range needs to be within 2.4, and one already in range stays in range until it
                // is beyond 3.2.
                if (disti > distOffset * 3 && !inMeleeRange)
                {
                    inMeleeRange = false;
                }
                else if (disti > distOffset * 4 && inMeleeRange)
                {
                    inMeleeRange = false;
                }
                else
                {
                    inMeleeRange = true;
                }

                if (agent.mostRecentGoalCode == goalType.Battle || agent.mostRecentGoalCode == goalType.Flee)
                {
                    if (!agent.dead && canNormallyAttack && inMeleeRange)
                    {
                        Agent tempAgent;
                        Agent lastCloseAgent = null;
                        float lastCloseAgentDist = 1000000f;
                        bool foundCloseAgent = false;
                        // Finds the nearest active, living agent other than itself and its
                        // opponent that is within 0.96 and not Hostile. A found agent blocks the
                        // attack below through the !moveAwayFromAgent test.
                        for (int i = 0; i < gc.agentList.Count; i++)
                        {
                            tempAgent = gc.agentList[i];
                            if (tempAgent.brain.active && !tempAgent.dead && tempAgent.agentID != agent.agentID && tempAgent.agentID != agent.opponent.agentID)
                            {
                                float dist = Vector2.Distance(tempAgent.curPosLateUpdate, agent.curPosLateUpdate);
                                if (dist < lastCloseAgentDist && dist < 0.96f && agent.relationships.GetRelCode(tempAgent) != relStatus.Hostile)
                                {
                                    lastCloseAgent = tempAgent;
                                    lastCloseAgentDist = dist;
                                    foundCloseAgent = true;
                                }
                            }
                        }

                        if (foundCloseAgent)
                        {
                            moveAwayFromAgent = lastCloseAgent;
                            hasMoveAwayFromAgent = true;
                        }
                        else
                        {
                            moveAwayFromAgent = null;
                            hasMoveAwayFromAgent = false;
                        }

                        // The first rule to apply sets customPercentage and decides the roll. A
                        // fleeing NPC opponent gets 50, 65 or 75 by melee skill. Otherwise, a gun,
                        // thrown-weapon or object opponent gets 20, 30 or 40 only if the close-hit
                        // cooldown has expired. Any other opponent gets 20, 30 or 40 only when
                        // both the block and hit cooldowns have expired.
                        bool customPercentage = false;
                        if (agent.opponent.isPlayer == 0 && !agent.opponent.dead && agent.opponent.mostRecentGoalCode == goalType.Flee)
                        {
                            if (agent.modMeleeSkill == 0)
                            {
                                percentageToSpeak = gc.percentChance(50);
                            }
                            else if (agent.modMeleeSkill == 1)
                            {
                                percentageToSpeak = gc.percentChance(65);
                            }
                            else
                            {
                                percentageToSpeak = gc.percentChance(75);
                            }
                            customPercentage = true;
                        }

                        if (agent.opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || agent.opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || agent.opponent.objectAgent)
                        {
                            if (!customPercentage)
                            {
                                if (meleeJustHitCloseCooldown <= 0)
                                {
                                    if (agent.modMeleeSkill == 0)
                                    {
                                        percentageToSpeak = gc.percentChance(20);
                                    }
                                    else if (agent.modMeleeSkill == 1)
                                    {
                                        percentageToSpeak = gc.percentChance(30);
                                    }
                                    else
                                    {
                                        percentageToSpeak = gc.percentChance(40);
                                    }
                                    customPercentage = true;
                                }
                                else
                                {
                                    percentageToSpeak = false;
                                    customPercentage = true;
                                }
                            }
                        }

                        if (!customPercentage)
                        {
                            if (meleeJustBlockedCooldown <= 0 && meleeJustHitCooldown <= 0)
                            {
                                if (agent.modMeleeSkill == 0)
                                {
                                    percentageToSpeak = gc.percentChance(20);
                                }
                                else if (agent.modMeleeSkill == 1)
                                {
                                    percentageToSpeak = gc.percentChance(30);
                                }
                                else
                                {
                                    percentageToSpeak = gc.percentChance(40);
                                }
                            }
                            else
                            {
                                percentageToSpeak = false;
                            }
                        }

                        // These vetoes run after the roll, so a dead, frozen or charging agent
                        // never swings, and nobody hits an opponent that is being arrested or
                        // bitten.
                        if (agent.dead || agent.frozen || agent.chargingForward)
                        {
                            percentageToSpeak = false;
                        }

                        if (agent.opponent.hasGettingArrestedByAgent || agent.opponent.hasGettingBitByAgent)
                        {
                            percentageToSpeak = false;
                        }

                        // !moveAwayFromAgent uses UnityEngine.Object's bool conversion, so the
                        // attack only happens when no nearby non-hostile agent was recorded in
                        // this tick.
                        if (percentageToSpeak && agent.stunLocked != 1 && !moveAwayFromAgent)
                        {
                            agent.melee.Attack(agent.opponent);
                        }
                    }
                }
            }
            else
            {
                // Battle branch. It marks battle mode, which lets FixedUpdateCombat drive the
                // agent on this client.
                clientBattle = true;

                // For a living agent that is not the local player, tiles with no wall material or
                // a destroyed wall turn off the network transform. Tiles with a standing wall
                // instead suppress the position command below for this tick.
                TileData data = gc.tileInfo.GetTileData(agent.tr.position);
                bool doTransformSync = true;
                if (!agent.dead && !agent.localPlayer)
                {
                    if (data.wallMaterial == wallMaterialType.None || data.destroyedWall)
                    {
                        agent.networkTransform.enabled = false;
                    }
                    else
                    {
                        doTransformSync = false;
                    }
                }
                if (agent.doSmoothSync)
                {
                    agent.smoothSync.enabled = false;
                }

                if (doTransformSync)
                {
                    // Sends the agent's position to the server through the player's own command
                    // object, because a client can only issue commands through its own networked
                    // object.
                    gc.playerAgent.objectMultPlayfield.CallCmdSetMultPos(agent.objectNetID, agent.curPosLateUpdate);
                }

                if (agent.hasOpponent)
                {
                    // Refreshes client sight before CombatEngage runs, because on the client
                    // CombatEngage copies clientCanSee into agent.oma.combatCanSee.
                    clientCanSee = agent.movement.HasLOSObject360(agent.opponent);

                    CombatEngage();

                    // Gives up once the agent has reached within 0.4 of the last-seen point and
                    // still cannot see the opponent. It clears the opponent locally and asks the
                    // server to stop this agent's combat.
                    if (Vector2.Distance(agent.curPosLateUpdate, clientLastSawPosition) <= 0.4f && !clientCanSee)
                    {
                        agent.SetOpponent();
                        gc.playerAgent.objectMultPlayfield.CallCmdStopCombat(agent.objectNetID);
                    }
                }
            }

            // Waits 0.1 seconds per tick. The exit check after the wait then sees the state after
            // any SetOpponent call above.
            yield return new WaitForSeconds(0.1f);

            // Exit path. If the loop was in battle mode it leaves it the same way the flee branch
            // does, but skips the collider and lerp for a dead agent. It then clears clientMelee
            // so ClientMelee can start a new loop.
            if (!agent.hasOpponent || agent.dead)
            {
                if (clientBattle)
                {
                    if (!agent.dead)
                    {
                        agent.agentCollider.enabled = false;
                    }
                    clientBattle = false;
                    if (!agent.dead)
                    {
                        agent.StartCoroutine(agent.objectMultPlayfield.StartLerpingPosition(true));
                    }
                }
                clientMelee = false;
                inMeleeRange = false;
                yield break;
            }
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void CombatCheck()
    {
        // Entry point from UpdateCombat. No combat logic runs for a dead agent, for one without an
        // opponent, or while the agent is being bitten or arrested.
        if (!agent.dead && agent.hasOpponent && !agent.hasGettingBitByAgent && !agent.hasGettingArrestedByAgent)
        {
            // agent.opponent is tested with UnityEngine.Object's bool conversion. CombatEngage
            // handles active fights, and FleeCombatEngage runs only when the opponent is not a
            // killerRobot.
            if (agent.inCombat && agent.opponent)
            {
                CombatEngage();
            }
            else if (agent.inFleeCombat && agent.opponent.killerRobot == false)
            {
                FleeCombatEngage();
            }
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void CombatEngage()
    {
        // Both relationships must exist. If this agent has none toward the opponent, the opponent
        // is cleared. If only the opponent's relationship is missing, the call just returns and
        // the check repeats next frame.
        Agent opponent = agent.opponent;
        Relationship rel = agent.relationships.GetRelationship(opponent);
        Relationship otherRel = opponent.relationships.GetRelationship(agent);

        if (rel == null || otherRel == null)
        {
            if (rel == null)
            {
                agent.SetOpponent();
            }

            return;
        }

        float dist = Vector2.Distance(agent.curPosLateUpdate, opponent.curPosLateUpdate);

        if (gc.serverPlayer)
        {
            // On the server, an agent under a client's control only stops pathing, marks itself in
            // melee range and turns toward a visible opponent. Its movement and attacks are left
            // to the controlling client.
            if (agent.objectMultPlayfield.clientHasControl && !agent.clientOutOfControl)
            {
                agent.movement.PathStop();
                agent.pathing = 0;
                inMeleeRange = true;

                if (rel.HasLOS())
                {
                    agent.movement.RotateToObject(agent.opponent.go);
                }
                return;
            }
        }

        // The server, or a client agent that is out of control, uses the relationship's LOS. An
        // ordinary client uses clientCanSee from ClientMelee2. Either way the result lands in
        // agent.oma.combatCanSee, which the rest of this method reads.
        if (gc.serverPlayer || agent.clientOutOfControl)
        {
            if (rel.HasLOS())
            {
                if (!agent.oma.combatCanSee)
                {
                    agent.oma.combatCanSee = true;
                }
            }

            else if (agent.oma.combatCanSee == true)
            {
                agent.oma.combatCanSee = false;
            }
        }
        else
        {
            if (clientCanSee)
            {
                if (!agent.oma.combatCanSee)
                {
                    agent.oma.combatCanSee = true;
                }
            }

            else if (agent.oma.combatCanSee == true)
            {
                agent.oma.combatCanSee = false;
            }
        }

        int percentChoice = 0;
        bool percentageToSpeak = false;

        // Called on every engage, so gunPercentMod always matches the opponent's current weapon
        // before any fire roll below.
        SetSawProjectileWeapon(opponent, rel);

        InvItem curWeap = agent.inventory.equippedWeapon;

        // Cleared each call. Only the firefighter branches below set it again, when the special
        // ability is used as the weapon.
        usingSpecialAbilityWeapon = false;

        // Without sight, the agent paths to the last known position (the relationship's on the
        // server, the client's copy otherwise) and drops all hold-position movement. pathing is
        // set to 1 unless it is already 2.
        if (!agent.oma.combatCanSee)
        {
            if (gc.serverPlayer || agent.clientOutOfControl)
            {
                agent.SetFinalDestPosition(rel.lastSawPosition);
            }
            else
            {
                agent.SetFinalDestPosition(clientLastSawPosition);
            }

            agent.SetFinalDestObject();

            if (agent.pathing != 2)
            {
                agent.pathing = 1;
            }

            advanceRetreat = 0;
            strafe = 0;

            avoidDanger = null;
            moveAwayFromAgent = null;
            moveAwayFromInCombatAgent = null;

            hasAvoidDanger = false;
            hasMoveAwayFromAgent = false;
            hasMoveAwayFromInCombatAgent = false;

            // Against a controlled player, a CornerCombatHelper object within 1.28 of the player
            // stops the agent's pathing if the agent is within 1.28 of the helper. Within 0.96 it
            // also backs away (advanceRetreat 2). Every helper in the list is checked, so any
            // matching helper can set these.
            if (opponent.isPlayer > 0 && !opponent.outOfControl)
            {
                ObjectReal ora = null;

                for (int i = 0; i < gc.objectRealList.Count; i++)
                {
                    ora = gc.objectRealList[i];

                    if (ora.objectName == "CornerCombatHelper")
                    {
                        if (!agent.zombified && Vector2.Distance(ora.tr.position, opponent.curPosLateUpdate) < 1.28 && !opponent.invisible)
                        {
                            float oraDist = Vector2.Distance(ora.tr.position, agent.curPosLateUpdate);

                            if (oraDist < 0.96)
                            {
                                agent.pathing = 0;
                                advanceRetreat = 2;
                            }
                            else if (oraDist < 1.28f)
                            {
                                agent.pathing = 0;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // With sight, an object agent as opponent may need a different weapon. If it is
            // burning, a carried FireExtinguisher is equipped, or a firefighter uses its special
            // ability instead.
            if (opponent.objectAgent)
            {

                bool gotFireItem = false;

                if (opponent.hasObjectAgentFire)
                {
                    InvItem fireExtinguisher = agent.inventory.FindItem("FireExtinguisher");
                    if (fireExtinguisher != null)
                    {
                        agent.inventory.EquipWeapon(fireExtinguisher);

                        curWeap = agent.inventory.equippedWeapon;

                        usingSpecialAbilityWeapon = false;

                        gotFireItem = true;
                    }
                    else if (agent.firefighter)
                    {
                        curWeap = agent.inventory.equippedSpecialAbility;

                        usingSpecialAbilityWeapon = true;

                        gotFireItem = true;
                    }
                }
                else if (opponent.hasObjectAgentFire)
                {
                    InvItem fireExtinguisher = agent.inventory.FindItem("FireExtinguisher");
                    if (fireExtinguisher != null)
                    {
                        agent.inventory.EquipWeapon(fireExtinguisher);

                        curWeap = agent.inventory.equippedWeapon;

                        usingSpecialAbilityWeapon = false;

                        gotFireItem = true;
                    }
                    else if (agent.firefighter)
                    {
                        curWeap = agent.inventory.equippedSpecialAbility;

                        usingSpecialAbilityWeapon = true;

                        gotFireItem = true;
                    }
                }
                else if (opponent.assignedObjectReal != null)
                {
                    // The assigned object can also be burning even when the agent's fire flag is
                    // not set, so the extinguisher or firefighter choice is repeated for that
                    // case.
                    if (opponent.assignedObjectReal.ora.onFire)
                    {
                        InvItem fireExtinguisher = agent.inventory.FindItem("FireExtinguisher");
                        if (fireExtinguisher != null)
                        {
                            agent.inventory.EquipWeapon(fireExtinguisher);

                            curWeap = agent.inventory.equippedWeapon;

                            usingSpecialAbilityWeapon = false;

                            gotFireItem = true;
                        }
                        else if (agent.firefighter)
                        {
                            curWeap = agent.inventory.equippedSpecialAbility;

                            usingSpecialAbilityWeapon = true;

                            gotFireItem = true;
                        }
                    }

                    if (!gotFireItem)
                    {
                        // If nothing for fire was chosen and bullets can pass the object, a gun
                        // holder switches through ChooseWeapon(true). choseMeleeForLowObject
                        // records the switch so it can be undone later.
                        if (opponent.assignedObjectReal.bulletsCanPass)
                        {
                            if (agent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile)
                            {
                                agent.inventory.ChooseWeapon(true);

                                curWeap = agent.inventory.equippedWeapon;

                                usingSpecialAbilityWeapon = false;

                                choseMeleeForLowObject = true;
                            }
                        }
                    }
                }
            }
            else
            {
                // A weapon marked dontSelectNPC is swapped out through ChooseWeapon when fighting
                // a regular agent.
                if (agent.inventory.equippedWeapon.dontSelectNPC)
                {
                    agent.inventory.ChooseWeapon();

                    curWeap = agent.inventory.equippedWeapon;

                    usingSpecialAbilityWeapon = false;
                }
            }

            if (!gc.serverPlayer && !agent.clientOutOfControl)
            {
                // The client records where it last saw the opponent, for use when sight is lost
                // later.
                clientLastSawPosition = opponent.curPosLateUpdate;
            }
        }

        // The melee switch is undone once the opponent is no longer an object agent, is burning,
        // or its object stops letting bullets pass. ChooseWeapon then picks again. curWeap is not
        // refreshed here, so the branches below still use the weapon read earlier in this call.
        if (choseMeleeForLowObject)
        {
            if (!opponent.objectAgent || opponent.hasObjectAgentFire)
            {
                choseMeleeForLowObject = false;
            }
            else if (opponent.objectAgent && !opponent.assignedObjectReal.bulletsCanPass)
            {
                choseMeleeForLowObject = false;
            }

            if (!choseMeleeForLowObject)
            {
                agent.inventory.ChooseWeapon();
            }
        }

        bool usingProjectileForMelee = false;
        Item grabbedItem = null;

        if (curWeap.weaponCode == weaponType.WeaponMelee)
        {
            if (agent.oma.combatCanSee)
            {
                if (gc.weaponList.Count > 0)
                {
                    // Only an agent fighting bare-handed looks for a weapon to grab, and not when
                    // it is a ghost, zombified, in the Tutorial level or barred from picking up
                    // weapons.
                    if (curWeap.invItemName == "Fist" && !agent.ghost && !agent.zombified && gc.levelType != "Tutorial" && !agent.dontPickUpWeapons)
                    {
                        Item item;

                        for (int i = 0; i < gc.weaponList.Count; i++)
                        {
                            item = gc.weaponList[i];
                            if (!item.fellInHole)
                            {
                                // Projectile items are skipped while challengedToFight is nonzero.
                                // Thrown items are allowed only against NPCs, or against the local
                                // player when running as server.
                                if (item.invItem.weaponCode != weaponType.WeaponProjectile || agent.challengedToFight == 0)
                                {
                                    if (item.invItem.weaponCode != weaponType.WeaponThrown || opponent.isPlayer == 0 || (opponent.localPlayer && gc.serverPlayer))
                                    {
                                        // The search area is a square of ±3 units on x and y
                                        // around the agent, not a circle. The item must also be in
                                        // 360° sight and usable through DetermineIfCanUseWeapon.
                                        if (agent.curPosX - 3 < item.curPosition.x && agent.curPosX + 3 > item.curPosition.x
                                                && agent.curPosY - 3 < item.curPosition.y && agent.curPosY + 3 > item.curPosition.y)
                                        {
                                            if (agent.movement.HasLOSObject360(item))
                                            {
                                                if (agent.inventory.DetermineIfCanUseWeapon(item.invItem))
                                                {
                                                    // The first item that passes all tests is claimed
                                                    // and the loop breaks, so list order decides between
                                                    // several items in range. The agent paths to the
                                                    // item instead of the opponent.
                                                    usingProjectileForMelee = true;
                                                    grabbedItem = item;
                                                    agent.SetFinalDestObject(item);
                                                    agent.SetFinalDestPosition(item.curPosition);

                                                    if (agent.pathing != 2)
                                                    {
                                                        agent.pathing = 1;
                                                    }

                                                    advanceRetreat = 0;
                                                    strafe = 0;

                                                    avoidDanger = null;
                                                    moveAwayFromAgent = null;
                                                    moveAwayFromInCombatAgent = null;

                                                    hasAvoidDanger = false;
                                                    hasMoveAwayFromAgent = false;
                                                    hasMoveAwayFromInCombatAgent = false;

                                                    // Within 0.64 units, the server picks the item up
                                                    // directly, while a client asks the server through
                                                    // the local player's command object.
                                                    if (Vector2.Distance(agent.curPosition, item.curPosition) < 0.64f)
                                                    {
                                                        if (gc.serverPlayer)
                                                        {
                                                            item.Interact(agent);
                                                        }
                                                        else
                                                        {
                                                            gc.playerAgent.objectMult.CallCmdNPCPickUp(agent.objectNetID, item.objectNetID);
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                bool followMovingOpponent = false;
                // An NPC or out-of-control opponent that is not Hostile toward this agent is
                // followed by path, unless it is an object agent or an item is being fetched.
                // followMovingOpponent then stops the stand-and-fight setup below.
                if (opponent.isPlayer == 0 || opponent.outOfControl)
                {
                    if (otherRel.relTypeCode != relStatus.Hostile && !opponent.objectAgent && !usingProjectileForMelee)
                    {
                        agent.SetFinalDestObject(opponent);
                        agent.SetFinalDestPosition(opponent.curPosLateUpdate);

                        if (agent.pathing != 2)
                        {
                            agent.pathing = 1;
                        }

                        advanceRetreat = 0;
                        strafe = 0;

                        avoidDanger = null;
                        moveAwayFromAgent = null;
                        moveAwayFromInCombatAgent = null;

                        hasAvoidDanger = false;
                        hasMoveAwayFromAgent = false;
                        hasMoveAwayFromInCombatAgent = false;

                        followMovingOpponent = true;
                    }
                }

                // This flag only stays true when the level has glass walls and
                // HasShotLineGlassWall returns false. Without glass walls it is false. While true,
                // it forces one of the path-to-opponent branches below.
                bool glassWallsInTheWay = true;
                if (gc.levelHasGlassWall)
                {
                    if (agent.movement.HasShotLineGlassWall(opponent))
                    {
                        glassWallsInTheWay = false;
                    }
                }
                else
                {
                    glassWallsInTheWay = false;
                }
                // Three chase cases, tested in order: too far while not in range (beyond 3 ×
                // distOffset), too far while in range (beyond 4 × distOffset), or no combat LOS
                // beyond 1 × distOffset. With distOffset 0.8 these are 2.4, 3.2 and 0.8 units.
                if (((dist > distOffset * 3 && !inMeleeRange) || (glassWallsInTheWay)) && !followMovingOpponent && !usingProjectileForMelee)
                {
                    agent.SetFinalDestObject(opponent);
                    agent.SetFinalDestPosition(opponent.curPosLateUpdate);

                    if (agent.pathing != 2)
                    {
                        agent.pathing = 1;
                    }

                    advanceRetreat = 0;
                    strafe = 0;

                    avoidDanger = null;
                    moveAwayFromAgent = null;
                    moveAwayFromInCombatAgent = null;

                    hasAvoidDanger = false;
                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;
                }

                else if (((dist > distOffset * 4 && inMeleeRange) || (glassWallsInTheWay)) && !followMovingOpponent && !usingProjectileForMelee)
                {
                    // Leaving the range here clears inMeleeRange, so re-entering needs the tighter
                    // 3 × distOffset test again.
                    inMeleeRange = false;

                    agent.SetFinalDestObject(opponent);
                    agent.SetFinalDestPosition(opponent.curPosLateUpdate);

                    if (agent.pathing != 2)
                    {
                        agent.pathing = 1;
                    }

                    advanceRetreat = 0;
                    strafe = 0;

                    avoidDanger = null;
                    moveAwayFromAgent = null;
                    moveAwayFromInCombatAgent = null;

                    hasAvoidDanger = false;
                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;
                }

                else if (((!agent.movement.HasLOSCombat(opponent) && dist > distOffset) || (glassWallsInTheWay)) && !followMovingOpponent && !usingProjectileForMelee)
                {
                    // With no combat line of sight, even a close opponent is chased by path rather
                    // than fought in place.
                    inMeleeRange = false;

                    agent.SetFinalDestObject(opponent);
                    agent.SetFinalDestPosition(opponent.curPosLateUpdate);

                    if (agent.pathing != 2)
                    {
                        agent.pathing = 1;
                    }

                    advanceRetreat = 0;
                    strafe = 0;

                    avoidDanger = null;
                    moveAwayFromAgent = null;
                    moveAwayFromInCombatAgent = null;

                    hasAvoidDanger = false;
                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;
                }

                else if (!usingProjectileForMelee)
                {
                    // When the opponent is being followed, this skips stopping and facing, but
                    // still runs the danger, spacing and attack logic below.
                    if (!followMovingOpponent && !usingProjectileForMelee)
                    {
                        agent.movement.PathStop();
                        agent.pathing = 0;
                        inMeleeRange = true;

                        agent.movement.RotateToObject(opponent.go);
                    }

                    hasAvoidDanger = false;
                    // Picks the closest danger marked avoidInCombat. If one is found and the agent
                    // is not already strafing, a strafe direction is chosen with gc.Choose(1, 2).
                    if (agent.dangersAvoid.Count > 0)
                    {
                        Danger tempDanger = null;
                        float tempDistance = 1000000f;
                        Danger danger = null;
                        for (int i = 0; i < agent.dangersAvoid.Count; i++)
                        {
                            danger = agent.dangersAvoid[i];
                            if (danger.avoidInCombat)
                            {
                                float distance = Vector2.Distance(danger.tr.position, agent.curPosLateUpdate);
                                if (distance < tempDistance)
                                {
                                    tempDanger = danger;
                                    tempDistance = distance;
                                    hasAvoidDanger = true;
                                }
                            }
                        }
                        avoidDanger = tempDanger;

                        if (hasAvoidDanger)
                        {
                            if (strafe == 0)
                            {
                                strafe = gc.Choose(1, 2);
                            }
                        }
                    }
                    else
                    {
                        avoidDanger = null;
                        hasAvoidDanger = false;
                    }

                    Agent lastCloseAgent = null;
                    Agent lastCloseAgentInCombat = null;
                    float lastCloseAgentDist = 1000000f;
                    float lastCloseAgentInCombatDist = 1000000f;
                    Agent tempAgent = null;
                    bool foundCloseAgent = false;
                    bool foundCloseAgentInCombat = false;
                    // One pass over the agent list fills both targets. An agent that passes the
                    // 0.96 non-hostile test is never considered for the 2.4 Battle-goal test, even
                    // if it is the closer battling agent.
                    for (int i = 0; i < gc.agentList.Count; i++)
                    {
                        tempAgent = gc.agentList[i];
                        if (tempAgent.brain.active && !tempAgent.dead && tempAgent.agentID != agent.agentID && tempAgent.agentID != opponent.agentID)
                        {
                            float dist2 = Vector2.Distance(tempAgent.curPosLateUpdate, agent.curPosLateUpdate);
                            if (dist2 < lastCloseAgentDist && dist2 < 0.96f && agent.relationships.GetRelCode(tempAgent) != relStatus.Hostile)
                            {
                                lastCloseAgent = tempAgent;
                                lastCloseAgentDist = dist2;
                                foundCloseAgent = true;
                            }
                            else if (dist2 < lastCloseAgentInCombatDist && dist2 < 2.4f && tempAgent.mostRecentGoalCode == goalType.Battle)
                            {
                                lastCloseAgentInCombat = tempAgent;
                                lastCloseAgentInCombatDist = dist2;
                                foundCloseAgentInCombat = true;
                            }
                        }
                    }

                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;

                    if (foundCloseAgent)
                    {
                        moveAwayFromAgent = lastCloseAgent;
                        hasMoveAwayFromAgent = true;
                    }
                    else
                    {
                        moveAwayFromAgent = null;
                        hasMoveAwayFromAgent = false;
                    }

                    if (foundCloseAgentInCombat)
                    {
                        moveAwayFromInCombatAgent = lastCloseAgentInCombat;
                        hasMoveAwayFromInCombatAgent = true;
                    }
                    else
                    {
                        moveAwayFromInCombatAgent = null;
                        hasMoveAwayFromInCombatAgent = false;
                    }

                    if (hasMoveAwayFromAgent)
                    {
                        // While the opponent is fleeing, an NPC or out-of-control neighbour that
                        // is Aligned with this agent is not avoided. This lets allies crowd the
                        // fleeing opponent together.
                        if (agent.opponent.mostRecentGoalCode == goalType.Flee && moveAwayFromAgent.relationships.GetRelCode(agent) == relStatus.Aligned)
                        {
                            if (moveAwayFromAgent.isPlayer == 0 || moveAwayFromAgent.outOfControl)
                            {
                                moveAwayFromAgent = null;
                                hasMoveAwayFromAgent = false;
                            }
                        }
                    }

                    if (hasMoveAwayFromInCombatAgent)
                    {
                        if (agent.opponent.mostRecentGoalCode == goalType.Flee && moveAwayFromInCombatAgent.relationships.GetRelCode(agent) == relStatus.Aligned)
                        {
                            if (moveAwayFromInCombatAgent.isPlayer == 0 || moveAwayFromInCombatAgent.outOfControl)
                            {
                                moveAwayFromInCombatAgent = null;
                                hasMoveAwayFromInCombatAgent = false;
                            }
                        }
                    }

                    if (foundCloseAgent)
                    {
                        // A non-hostile agent close by starts a strafe if none is active. This
                        // uses foundCloseAgent, so it happens even if the Aligned check above
                        // cleared the target.
                        if (strafe == 0)
                        {
                            strafe = gc.Choose(1, 2);
                        }
                    }

                    if (opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || opponent.objectAgent)
                    {
                        // Spacing against a gun, thrown-weapon or object opponent with no danger
                        // nearby: back off inside 1 × distOffset, otherwise advance. With
                        // distOffset 0.8, that is retreat below 0.8 and advance from 0.8 on.
                        if (avoidDanger == null)
                        {
                            if (dist < distOffset)
                            {
                                forwardBackChoice = 2;
                            }
                            else
                            {
                                forwardBackChoice = 1;
                            }
                        }
                        else
                        {
                            // Otherwise, and for a melee opponent below: retreat inside 1 ×
                            // distOffset and advance from 3 × distOffset. In between, a new choice
                            // is drawn only on calls where canChangeDirection is true. Skill 0
                            // draws from 0,0,0,0,1,1 and other skills from 1,1,1,1,2.
                            if (dist < distOffset)
                            {
                                forwardBackChoice = 2;
                            }
                            else if (dist >= distOffset && dist < distOffset * 3 && canChangeDirection)
                            {
                                if (agent.modMeleeSkill == 0)
                                {
                                    forwardBackChoice = gc.Choose(0, 0, 0, 0, 1, 1);
                                }
                                else
                                {
                                    forwardBackChoice = gc.Choose(1, 1, 1, 1, 2);
                                }
                            }
                            else if (dist >= distOffset * 3)
                            {
                                forwardBackChoice = 1;
                            }
                        }
                    }
                    else
                    {
                        if (dist < distOffset)
                        {
                            forwardBackChoice = 2;
                        }
                        else if (dist >= distOffset && dist < distOffset * 3 && canChangeDirection)
                        {
                            if (agent.modMeleeSkill == 0)
                            {
                                forwardBackChoice = gc.Choose(0, 0, 0, 0, 1, 1);
                            }
                            else
                            {
                                forwardBackChoice = gc.Choose(1, 1, 1, 1, 2);
                            }
                        }
                        else if (dist >= distOffset * 3)
                        {
                            forwardBackChoice = 1;
                        }
                    }

                    // While this agent's own weapon is cooling down and the opponent fights in
                    // melee, it backs off. This override comes after the distance choice and wins
                    // over it.
                    if (agent.weaponCooldown > 0)
                    {
                        if (opponent.inventory.equippedWeapon.weaponCode != weaponType.WeaponProjectile && opponent.inventory.equippedWeapon.weaponCode != weaponType.WeaponThrown && !opponent.objectAgent)
                        {
                            forwardBackChoice = 2;
                        }
                    }

                    if (!opponent.dead)
                    {
                        // A fleeing opponent is always pursued. Placed last, this overrides both
                        // the distance choice and the cooldown retreat.
                        if (opponent.mostRecentGoalCode == goalType.Flee)
                        {
                            forwardBackChoice = 1;
                        }
                    }

                    if (forwardBackChoice == 0)
                    {
                        advanceRetreat = 0;
                    }
                    else if (forwardBackChoice == 1)
                    {
                        advanceRetreat = 1;
                    }
                    else if (forwardBackChoice == 2)
                    {
                        advanceRetreat = 2;
                    }

                    // Against a ranged or object opponent, sideways movement stops when there is
                    // nothing to avoid. Otherwise, on direction-change calls, an active strafe is
                    // dropped when gc.Choose(1, 1, 1, 0) gives 0, and skill 1+ agents may start
                    // one when gc.Choose(0, 0, 0, 0, 1) gives 1.
                    if ((opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || opponent.objectAgent)
                        && avoidDanger == null && moveAwayFromAgent == null && moveAwayFromInCombatAgent == null)
                    {
                        strafe = 0;
                    }
                    else
                    {
                        if (strafe > 0)
                        {
                            if (canChangeDirection)
                            {
                                percentChoice = gc.Choose(1, 1, 1, 0);

                                if (percentChoice == 0)
                                {
                                    strafe = 0;
                                }
                            }
                        }
                        else
                        {
                            if (canChangeDirection)
                            {
                                if (agent.modMeleeSkill == 0)
                                {
                                    percentChoice = 0;
                                }
                                else
                                {
                                    percentChoice = gc.Choose(0, 0, 0, 0, 1);
                                }

                                if (percentChoice == 1)
                                {
                                    strafe = gc.Choose(1, 2);
                                }
                            }
                        }
                    }

                    if (!opponent.dead)
                    {
                        // No strafing against a fleeing opponent, whatever was chosen above.
                        if (opponent.mostRecentGoalCode == goalType.Flee)
                        {
                            strafe = 0;
                        }
                    }

                    // Runs after all choices, so a strafe or advance that would overlap another
                    // battling agent is cancelled before FixedUpdateCombat acts on it.
                    CollideCheck();

                    float grabbedItemGetSpeedOffset = 0;
                    // Attack reach is 2 × distOffset, plus one more distOffset against a
                    // controlled player. With distOffset 0.8 that is 1.6 against NPCs and 2.4
                    // against players.
                    if (opponent.isPlayer > 0 && !opponent.outOfControl)
                    {
                        grabbedItemGetSpeedOffset = distOffset;
                    }

                    if (dist < (distOffset * 2) + grabbedItemGetSpeedOffset)
                    {
                        bool customPercentage = false;
                        bool canAttack = true;
                        bool shouldSpecialAttack = false;
                        // A fleeing NPC opponent gets the highest swing chances, 50, 65 or 75 by
                        // melee skill, and skips all the cooldown gates below.
                        if (opponent.isPlayer == 0 && !opponent.dead && opponent.mostRecentGoalCode == goalType.Flee)
                        {
                            if (agent.modMeleeSkill == 0)
                            {
                                percentageToSpeak = gc.percentChance(50);
                            }
                            else if (agent.modMeleeSkill == 1)
                            {
                                percentageToSpeak = gc.percentChance(65);
                            }
                            else
                            {
                                percentageToSpeak = gc.percentChance(75);
                            }
                            customPercentage = true;
                        }

                        if (opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || opponent.objectAgent)
                        {
                            if (!customPercentage)
                            {
                                if (meleeJustHitCloseCooldown <= 0)
                                {
                                    // A dangerous attackable object assigned to this agent's
                                    // assigned agent gets 40, 60 or 80 by skill and marks the path
                                    // traversal as attacking a dangerous object.
                                    if (opponent.objectAgent && agent.assignedAgent != null)
                                    {
                                        if (agent.assignedAgent.assignedObjectReal != null)
                                        {
                                            if (agent.assignedAgent.assignedObjectReal.dangerousAttackable)
                                            {
                                                agent.SetTraversable("AttackingDangerousObject");

                                                if (agent.modMeleeSkill == 0)
                                                {
                                                    percentageToSpeak = gc.percentChance(40);
                                                }
                                                else if (agent.modMeleeSkill == 1)
                                                {
                                                    percentageToSpeak = gc.percentChance(60);
                                                }
                                                else
                                                {
                                                    percentageToSpeak = gc.percentChance(80);
                                                }
                                                customPercentage = true;
                                            }
                                        }
                                    }

                                    if (!customPercentage)
                                    {
                                        if (agent.modMeleeSkill == 0)
                                        {
                                            percentageToSpeak = gc.percentChance(20);
                                        }
                                        else if (agent.modMeleeSkill == 1)
                                        {
                                            percentageToSpeak = gc.percentChance(30);
                                        }
                                        else
                                        {
                                            percentageToSpeak = gc.percentChance(40);
                                        }
                                        customPercentage = true;

                                        if (agent.specialAbilityAttack && !agent.zombified)
                                        {
                                            // && binds tighter than ||, so this reads (successful
                                            // roll and a further percentChance(20)) or a charge
                                            // already running. Once a charge has started, it keeps
                                            // being chosen while no attack animation plays.
                                            if (percentageToSpeak && gc.percentChance(20) || specialAttackTime > 0)
                                            {
                                                if (!agent.melee.attackAnimPlaying)
                                                {
                                                    // An Athlete only starts or continues a special
                                                    // attack when running as server. Other agents can do
                                                    // so anywhere.
                                                    if (agent.agentName != "Athlete" || gc.serverPlayer)
                                                    {
                                                        percentageToSpeak = true;
                                                        shouldSpecialAttack = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // During the close-hit cooldown, a ranged opponent is not
                                    // attacked and the agent stops advancing or retreating for
                                    // this call.
                                    percentageToSpeak = false;
                                    advanceRetreat = 0;
                                    percentChoice = 0;
                                    customPercentage = true;
                                }
                            }
                        }

                        if (!customPercentage)
                        {
                            // Default rule: roll only when both the block and hit cooldowns have
                            // run out, otherwise do not attack at all. Even with a successful
                            // roll, a player opponent who is not the local player cannot be hit
                            // from here.
                            if (meleeJustBlockedCooldown <= 0 && meleeJustHitCooldown <= 0)
                            {
                                if (agent.modMeleeSkill == 0)
                                {
                                    percentageToSpeak = gc.percentChance(20);
                                }
                                else if (agent.modMeleeSkill == 1)
                                {
                                    percentageToSpeak = gc.percentChance(30);
                                }
                                else
                                {
                                    percentageToSpeak = gc.percentChance(40);
                                }

                                if (agent.specialAbilityAttack)
                                {
                                    if (percentageToSpeak && gc.percentChance(20) || specialAttackTime > 0)
                                    {
                                        if (!agent.melee.attackAnimPlaying)
                                        {
                                            if (agent.agentName != "Athlete" || gc.serverPlayer)
                                            {
                                                percentageToSpeak = true;
                                                shouldSpecialAttack = true;
                                            }
                                        }
                                    }
                                }
                                if (opponent.isPlayer != 0 && !opponent.localPlayer)
                                {
                                    canAttack = false;
                                }
                            }
                            else
                            {
                                percentageToSpeak = false;
                                canAttack = false;
                            }
                        }

                        // This veto runs last among the chance rules, so it also overrides a
                        // successful special-attack roll.
                        if (opponent.hasGettingArrestedByAgent || opponent.hasGettingBitByAgent)
                        {
                            percentageToSpeak = false;
                        }

                        if (hasMoveAwayFromAgent)
                        {
                            // A neighbour that DontHitAlignedCheck rejects is dropped, so it no
                            // longer blocks the attack below.
                            if (!agent.DontHitAlignedCheck(moveAwayFromAgent))
                            {
                                moveAwayFromAgent = null;
                                hasMoveAwayFromAgent = false;
                            }
                        }

                        // An attack also happens without a successful roll while justKnocked is
                        // positive, or against an NPC that is not Hostile toward this agent (not
                        // an object agent, agent not stun-locked). canAttack and the Tutorial
                        // level can still block it.
                        if ((percentageToSpeak && agent.stunLocked != 1 && !moveAwayFromAgent) || agent.justKnocked > 0 || (opponent.isPlayer == 0 && otherRel.relTypeCode != relStatus.Hostile && !opponent.objectAgent && agent.stunLocked != 1))
                        {
                            if (canAttack && gc.levelType != "Tutorial")
                            {
                                // A special attack only starts the charge: specialAttackTime
                                // becomes 1, and UpdateCombat then calls AttackSpecial each frame.
                                // The agent turns to face the opponent first, so chargingAngle
                                // holds that heading.
                                if (shouldSpecialAttack)
                                {
                                    if (specialAttackTime <= 0)
                                    {
                                        specialAttackTime = 1;
                                        specialAttackTime2 = 0;
                                        agent.movement.RotateToAgentTr(opponent);
                                        chargingAngle = tr.eulerAngles.z;
                                        agent.statusEffects.PressedSpecialAbility();
                                    }
                                }
                                else
                                {
                                    // A normal swing first ends any running charge, so the special
                                    // ability's released callback is not skipped.
                                    if (specialAttackTime > 0)
                                    {
                                        agent.statusEffects.ReleasedSpecialAbility();
                                        specialAttackTime = 0;
                                    }
                                    meleeStrength = 0;
                                    agent.melee.Attack(opponent);
                                    AIHold = 0.1f;
                                }
                            }
                            else if (specialAttackTime > 0)
                            {
                                // Whenever no attack happens this call, a running charge is
                                // released and its timer cleared.
                                agent.statusEffects.ReleasedSpecialAbility();
                                specialAttackTime = 0;
                            }
                        }
                        else
                        {
                            if (specialAttackTime > 0)
                            {
                                agent.statusEffects.ReleasedSpecialAbility();
                                specialAttackTime = 0;
                            }
                        }
                    }
                }
            }
        }

        // Gun handling uses the curWeap read or swapped earlier in this call, so a melee switch
        // made in the low-object check above does not apply until the next call.
        if (curWeap.weaponCode == weaponType.WeaponProjectile || curWeap.weaponCode == weaponType.WeaponThrown)
        {
            if (agent.oma.combatCanSee)
            {
                // Unlike the melee branch, there is no levelHasGlassWall check here. Whenever
                // HasShotLineGlassWall returns false, the agent paths to the opponent and does not
                // stand its ground.
                bool glassWallsInTheWay = true;
                if (agent.movement.HasShotLineGlassWall(opponent))
                {
                    glassWallsInTheWay = false;
                }

                // Range bands in units of distOffset. With distOffset 0.8 the defaults are 3.2,
                // 4.8, 6.4 and 8.0. Short-range weapons use 3, 4, 5 and 7, which gives 2.4, 3.2,
                // 4.0 and 5.6.
                int moveCloserRange = 4;
                int tooCloseRange = 6;
                int mediumRange = 8;
                int longRange = 10;

                if (curWeap.shortRangeProjectile)
                {
                    moveCloserRange = 3;
                    tooCloseRange = 4;
                    mediumRange = 5;
                    longRange = 7;
                }

                // While not in gun range and beyond longRange, the agent paths to the opponent.
                // Long-range weapons also try a long shot through ShootFar, which may set
                // combatInGunRange and so change which branch the next call takes.
                if ((dist > distOffset * longRange && !agent.oma.combatInGunRange) || (glassWallsInTheWay))
                {
                    agent.SetFinalDestObject(opponent);
                    agent.SetFinalDestPosition(opponent.curPosLateUpdate);

                    if (agent.pathing != 2)
                    {
                        agent.pathing = 1;
                    }

                    advanceRetreat = 0;
                    strafe = 0;

                    avoidDanger = null;
                    moveAwayFromAgent = null;
                    moveAwayFromInCombatAgent = null;

                    hasAvoidDanger = false;
                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;

                    if (!curWeap.shortRangeProjectile)
                    {
                        ShootFar(rel, dist);
                    }
                }

                else if ((dist > distOffset * mediumRange && agent.oma.combatInGunRange) || (glassWallsInTheWay))
                {
                    // While in gun range and beyond mediumRange, the agent leaves gun range and
                    // paths closer. With distOffset 0.8 and default ranges: not in range, it stops
                    // once within 8.0; in range, it paths again once past 6.4.
                    agent.oma.combatInGunRange = false;

                    agent.SetFinalDestObject(opponent);
                    agent.SetFinalDestPosition(opponent.curPosLateUpdate);

                    if (agent.pathing != 2)
                    {
                        agent.pathing = 1;
                    }

                    advanceRetreat = 0;
                    strafe = 0;

                    avoidDanger = null;
                    moveAwayFromAgent = null;
                    moveAwayFromInCombatAgent = null;

                    hasAvoidDanger = false;
                    hasMoveAwayFromAgent = false;
                    hasMoveAwayFromInCombatAgent = false;

                    if (!curWeap.shortRangeProjectile)
                    {
                        ShootFar(rel, dist);
                    }
                }

                else
                {
                    // In range: stop pathing, mark the agent as in gun range and face the
                    // opponent. The danger search here sets strafe but leaves hasAvoidDanger
                    // false, so FixedUpdateCombat does not back away from the danger from this
                    // branch.
                    agent.movement.PathStop();
                    agent.pathing = 0;
                    agent.oma.combatInGunRange = true;

                    agent.movement.RotateToObject(opponent.go);

                    hasAvoidDanger = false;
                    if (agent.dangersAvoid.Count > 0)
                    {
                        bool foundDanger = false;
                        Danger tempDanger = null;
                        float tempDistance = 1000000f;
                        Danger danger = null;
                        for (int i = 0; i < agent.dangersAvoid.Count; i++)
                        {
                            danger = agent.dangersAvoid[i];
                            if (danger.avoidInCombat)
                            {
                                float distance = Vector2.Distance(danger.tr.position, agent.curPosLateUpdate);
                                if (distance < tempDistance)
                                {
                                    tempDanger = danger;
                                    tempDistance = distance;
                                    foundDanger = true;
                                }
                            }
                        }
                        avoidDanger = tempDanger;

                        if (foundDanger)
                        {
                            if (strafe == 0)
                            {
                                strafe = gc.Choose(1, 2);
                            }
                        }

                    }
                    else
                    {
                        avoidDanger = null;
                        hasAvoidDanger = false;
                    }

                    // Gun spacing with default ranges and distOffset 0.8. From 4.8 on, the agent
                    // advances. Between 3.2 and 4.8, it re-rolls only on direction-change calls
                    // (skill 0 holds). Below 3.2, skill 0 holds, skill 1 draws 2 or 0, and skill 2
                    // retreats.
                    if (dist >= distOffset * tooCloseRange)
                    {
                        forwardBackChoice = 1;
                    }
                    else if (dist >= distOffset * moveCloserRange && dist < distOffset * tooCloseRange)
                    {
                        if (canChangeDirection)
                        {
                            if (agent.modGunSkill == 0)
                            {
                                forwardBackChoice = 0;
                            }
                            else if (agent.modGunSkill == 1)
                            {
                                forwardBackChoice = gc.Choose(0, 0, 2, 2, 1);
                            }
                            else
                            {
                                forwardBackChoice = gc.Choose(2, 2, 2, 1);
                            }
                        }
                    }
                    else if (dist < distOffset * moveCloserRange)
                    {
                        if (agent.modGunSkill == 0)
                        {
                            forwardBackChoice = 0;
                        }
                        else if (agent.modGunSkill == 1)
                        {
                            forwardBackChoice = gc.Choose(2, 2, 0, 0);
                        }
                        else
                        {
                            forwardBackChoice = 2;
                        }
                    }

                    if (forwardBackChoice == 0)
                    {
                        advanceRetreat = 0;
                    }
                    else if (forwardBackChoice == 1)
                    {
                        advanceRetreat = 1;
                    }
                    else if (forwardBackChoice == 2)
                    {
                        advanceRetreat = 2;
                    }

                    bool forceStrafe = false;

                    // A shot is considered only when the weapon cooldown, personalCooldown and any
                    // running burst have all finished.
                    if (agent.weaponCooldown <= 0 && personalCooldown <= 0 && rapidFireTime <= 0)
                    {
                        // Rapid-fire weapons use 25 × gunPercentMod for every skill. Single shots
                        // use 25, 50 or 75. The product is truncated, so 25 × 0.75 = 18.75 becomes
                        // 18. A gun skill outside 0–2 leaves the roll false.
                        if (curWeap.rapidFire)
                        {
                            if (agent.modGunSkill == 0)
                            {
                                percentageToSpeak = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 1)
                            {
                                percentageToSpeak = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 2)
                            {
                                percentageToSpeak = gc.percentChance((int)(25 * gunPercentMod));
                            }
                        }
                        else
                        {
                            if (agent.modGunSkill == 0)
                            {
                                percentageToSpeak = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 1)
                            {
                                percentageToSpeak = gc.percentChance((int)(50 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 2)
                            {
                                percentageToSpeak = gc.percentChance((int)(75 * gunPercentMod));
                            }
                        }

                        if (opponent.hasGettingArrestedByAgent || opponent.hasGettingBitByAgent)
                        {
                            percentageToSpeak = false;
                        }

                        if (percentageToSpeak && agent.stunLocked != 1)
                        {
                            // Against an object agent that is not burning, the shot is aimed at
                            // its assigned real object rather than the agent.
                            PlayfieldObject shootAtObject = opponent;
                            if (opponent.objectAgent)
                            {
                                if (!opponent.hasObjectAgentFire)
                                {
                                    shootAtObject = opponent.assignedObjectReal;
                                }
                            }

                            // With a clear shot line (or a burning target), a rapid-fire weapon
                            // starts a burst and any other weapon fires once; either way
                            // personalCooldown is set. A blocked line forces a strafe instead, and
                            // the random strafe change and CollideCheck below are skipped for this
                            // call.
                            if (agent.movement.HasShotLine(shootAtObject) || shootAtObject.hasObjectAgentFire)
                            {
                                if (curWeap.rapidFire)
                                {
                                    DoRapidFire();
                                }
                                else
                                {
                                    agent.gun.CheckAttack();
                                }

                                SetPersonalCooldown();
                            }
                            else
                            {
                                forceStrafe = true;

                                if (strafe == 0)
                                {
                                    strafe = gc.Choose(1, 2);
                                }
                            }
                        }
                    }

                    // The same strafe re-roll as melee, but only gun skill 2 may start a new
                    // strafe, when gc.Choose(0, 0, 0, 1) gives 1.
                    if (!forceStrafe)
                    {
                        if (strafe > 0)
                        {
                            if (canChangeDirection)
                            {
                                percentChoice = gc.Choose(1, 1, 1, 0);

                                if (percentChoice == 0)
                                {
                                    strafe = 0;
                                }
                            }
                        }
                        else
                        {
                            if (canChangeDirection)
                            {
                                if (agent.modGunSkill == 0)
                                {
                                    percentChoice = 0;
                                }
                                else if (agent.modGunSkill == 1)
                                {
                                    percentChoice = 0;
                                }
                                else
                                {
                                    percentChoice = gc.Choose(0, 0, 0, 1);
                                }

                                if (percentChoice == 1)
                                {
                                    strafe = gc.Choose(1, 2);
                                }
                            }
                        }

                        CollideCheck();
                    }
                }
            }
        }

        // The toggle sits at the end, so early returns above (missing relationship,
        // client-controlled agent on the server) leave it unchanged.
        if (!canChangeDirection)
        {
            canChangeDirection = true;
        }
        else
        {
            canChangeDirection = false;
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void FleeCombatEngage()
    {
        // Flee-time fighting, reached from CombatCheck. It only attacks or shoots, and sets no
        // movement fields. Sight comes from the relationship's 360° LOS whatever the network role.
        Agent opponent = agent.opponent;

        Relationship rel = agent.relationships.GetRelationship(opponent);

        float dist = Vector2.Distance(agent.curPosLateUpdate, opponent.curPosLateUpdate);

        if (rel.HasLOS("360"))
        {
            if (!agent.oma.combatCanSee)
            {
                agent.oma.combatCanSee = true;
            }
        }
        else
        {
            if (agent.oma.combatCanSee == true)
            {
                agent.oma.combatCanSee = false;
            }
        }

        bool percentageToChange = false;

        SetSawProjectileWeapon(opponent, rel);

        InvItem curWeap = agent.inventory.equippedWeapon;

        // Unlike CombatEngage, this keeps the special-ability weapon if usingSpecialAbilityWeapon
        // was left set by the last engage.
        if (usingSpecialAbilityWeapon)
        {
            curWeap = agent.inventory.equippedSpecialAbility;
        }

        if (curWeap.weaponCode == weaponType.WeaponMelee)
        {
            if (agent.oma.combatCanSee)
            {
                // A fleeing melee agent only swings back within 1.5 × distOffset, which is 1.2
                // with distOffset 0.8, at 25, 40 or 60 by melee skill.
                if (dist < distOffset * 1.5f)
                {
                    if (agent.modMeleeSkill == 0)
                    {
                        percentageToChange = gc.percentChance(25);
                    }
                    else if (agent.modMeleeSkill == 1)
                    {
                        percentageToChange = gc.percentChance(40);
                    }
                    else
                    {
                        percentageToChange = gc.percentChance(60);
                    }

                    if (opponent.hasGettingArrestedByAgent || opponent.hasGettingBitByAgent)
                    {
                        percentageToChange = false;
                    }

                    if (percentageToChange && agent.stunLocked != 1 && !moveAwayFromAgent && gc.levelType != "Tutorial")
                    {
                        meleeStrength = 0;
                        agent.melee.Attack(opponent);
                        AIHold = 0.1f;
                    }
                }

                if (percentageToChange && agent.stunLocked != 1 && !moveAwayFromAgent && gc.levelType != "Tutorial")
                {
                    meleeStrength = 0;
                    agent.melee.Attack(opponent);
                    AIHold = 0.1f;
                }
            }
        }

        if (curWeap.weaponCode == weaponType.WeaponProjectile || curWeap.weaponCode == weaponType.WeaponThrown)
        {
            if (agent.oma.combatCanSee)
            {
                // Shooting while fleeing uses a fixed 8 × distOffset range (6.4 with distOffset
                // 0.8) and the same fire chances, shot-line test and cooldowns as CombatEngage.
                // Beyond it, the gun-range flag is cleared.
                if (dist <= distOffset * 8)
                {
                    agent.oma.combatInGunRange = true;

                    if (agent.weaponCooldown <= 0 && personalCooldown <= 0 && rapidFireTime <= 0)
                    {
                        if (curWeap.rapidFire)
                        {
                            if (agent.modGunSkill == 0)
                            {
                                percentageToChange = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 1)
                            {
                                percentageToChange = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 2)
                            {
                                percentageToChange = gc.percentChance((int)(25 * gunPercentMod));
                            }
                        }
                        else
                        {
                            if (agent.modGunSkill == 0)
                            {
                                percentageToChange = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 1)
                            {
                                percentageToChange = gc.percentChance((int)(50 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 2)
                            {
                                percentageToChange = gc.percentChance((int)(75 * gunPercentMod));
                            }
                        }

                        if (opponent.hasGettingArrestedByAgent || opponent.hasGettingBitByAgent)
                        {
                            percentageToChange = false;
                        }

                        if (percentageToChange && agent.stunLocked != 1)
                        {
                            PlayfieldObject shootAtObject = opponent;
                            if (opponent.objectAgent)
                            {
                                if (!opponent.hasObjectAgentFire)
                                {
                                    shootAtObject = opponent.assignedObjectReal;
                                }
                            }

                            if (agent.movement.HasShotLine(shootAtObject) || shootAtObject.hasObjectAgentFire)
                            {
                                if (curWeap.rapidFire)
                                {
                                    DoRapidFire();
                                }
                                else
                                {
                                    agent.gun.CheckAttack();
                                }

                                SetPersonalCooldown();
                            }
                        }
                    }
                }
                else
                {
                    agent.oma.combatInGunRange = false;
                }
            }
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void ShootFar(Relationship rel, float dist)
    {
        // Long shot taken while chasing. It refreshes combatCanSee from 360° LOS before deciding.
        if (rel.HasLOS("360"))
        {
            if (!agent.oma.combatCanSee)
            {
                agent.oma.combatCanSee = true;
            }
        }
        else
        {
            if (agent.oma.combatCanSee == true)
            {
                agent.oma.combatCanSee = false;
            }
        }
        bool percentageToChange = false;

        Agent opponent = agent.opponent;

        InvItem curWeap = agent.inventory.equippedWeapon;

        if (usingSpecialAbilityWeapon)
        {
            curWeap = agent.inventory.equippedSpecialAbility;
        }

        if (curWeap.weaponCode == weaponType.WeaponProjectile || curWeap.weaponCode == weaponType.WeaponThrown)
        {
            if (agent.oma.combatCanSee)
            {
                // The reach grows with accuracyStatMod: 12, 14 or 16 × distOffset, which is 9.6,
                // 11.2 or 12.8 with distOffset 0.8. Any other accuracyStatMod never shoots here.
                if ((agent.accuracyStatMod == 1 && dist <= distOffset * 12) ||
                    (agent.accuracyStatMod == 2 && dist <= distOffset * 14) ||
                    (agent.accuracyStatMod == 3 && dist <= distOffset * 16))
                {
                    // Setting combatInGunRange here makes the next CombatEngage skip the first
                    // chase branch and test against mediumRange instead.
                    agent.oma.combatInGunRange = true;

                    if (agent.weaponCooldown <= 0 && personalCooldown <= 0 && rapidFireTime <= 0)
                    {
                        if (curWeap.rapidFire)
                        {
                            if (agent.modGunSkill == 0)
                            {
                                percentageToChange = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 1)
                            {
                                percentageToChange = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 2)
                            {
                                percentageToChange = gc.percentChance((int)(25 * gunPercentMod));
                            }
                        }
                        else
                        {
                            if (agent.modGunSkill == 0)
                            {
                                percentageToChange = gc.percentChance((int)(25 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 1)
                            {
                                percentageToChange = gc.percentChance((int)(50 * gunPercentMod));
                            }
                            else if (agent.modGunSkill == 2)
                            {
                                percentageToChange = gc.percentChance((int)(75 * gunPercentMod));
                            }
                        }

                        if (opponent.hasGettingArrestedByAgent || opponent.hasGettingBitByAgent)
                        {
                            percentageToChange = false;
                        }

                        if (percentageToChange && agent.stunLocked != 1)
                        {
                            PlayfieldObject shootAtObject = opponent;
                            if (opponent.objectAgent)
                            {
                                if (!opponent.hasObjectAgentFire)
                                {
                                    shootAtObject = opponent.assignedObjectReal;
                                }
                            }

                            if (agent.movement.HasShotLine(shootAtObject) || shootAtObject.hasObjectAgentFire)
                            {
                                if (curWeap.rapidFire)
                                {
                                    DoRapidFire();
                                }
                                else
                                {
                                    agent.gun.CheckAttack();
                                }

                                SetPersonalCooldown();
                            }
                        }
                    }
                }
            }
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void SetSawProjectileWeapon(Agent opponent, Relationship rel)
    {
        // gunPercentMod is reset to 1 on every call, then lowered to 0.75 when the opponent holds
        // no projectile or thrown weapon. sawProjectileWeapon on the relationship is only ever set
        // to true here.
        gunPercentMod = 1;

        if (opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponProjectile || opponent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown)
        {
            if (!rel.sawProjectileWeapon)
            {
                rel.sawProjectileWeapon = true;
            }
        }
        else
        {
            gunPercentMod = 0.75f;
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void DoRapidFire()
    {
        // Starts a burst with the weapon in use now, including the special-ability weapon, and
        // records it so UpdateCombat can stop if the weapon changes.
        InvItem curWeap = agent.inventory.equippedWeapon;

        if (usingSpecialAbilityWeapon)
        {
            curWeap = agent.inventory.equippedSpecialAbility;
        }

        rapidFireWeapon = curWeap;

        // Random.Range with float bounds includes both ends, so bursts last 1 to 2 seconds for
        // longerRapidFire weapons and 0.1 to 0.25 seconds otherwise. Any gun skill outside 0–2
        // leaves rapidFireTime unchanged.
        if (rapidFireWeapon.longerRapidFire)
        {
            if (agent.modGunSkill == 0)
            {
                rapidFireTime = Random.Range(1f, 2f);
            }
            else if (agent.modGunSkill == 1)
            {
                rapidFireTime = Random.Range(1f, 2f);
            }
            else if (agent.modGunSkill == 2)
            {
                rapidFireTime = Random.Range(1f, 2f);
            }
        }
        else
        {
            if (agent.modGunSkill == 0)
            {
                rapidFireTime = Random.Range(0.1f, 0.25f);
            }
            else if (agent.modGunSkill == 1)
            {
                rapidFireTime = Random.Range(0.1f, 0.25f);
            }
            else if (agent.modGunSkill == 2)
            {
                rapidFireTime = Random.Range(0.1f, 0.25f);
            }
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void SetPersonalCooldown()
    {
        // Delay after a shot. Thrown weapons wait 1 second. The RocketLauncher waits 1.5, 1.2 or
        // 0.8 seconds by gun skill. Other guns wait 0.5, 0.3 or 0.2 seconds. A skill outside 0–2
        // keeps the previous value for non-thrown weapons.
        InvItem curWeap = agent.inventory.equippedWeapon;

        if (usingSpecialAbilityWeapon)
        {
            curWeap = agent.inventory.equippedSpecialAbility;
        }

        if (curWeap.weaponCode == weaponType.WeaponThrown)
        {
            personalCooldown = 1;
        }
        else if (curWeap.invItemName == "RocketLauncher")
        {
            if (agent.modGunSkill == 0)
            {
                personalCooldown = 1.5f;
            }
            else if (agent.modGunSkill == 1)
            {
                personalCooldown = 1.2f;
            }
            else if (agent.modGunSkill == 2)
            {
                personalCooldown = 0.8f;
            }
        }
        else
        {
            if (agent.modGunSkill == 0)
            {
                personalCooldown = 0.5f;
            }
            else if (agent.modGunSkill == 1)
            {
                personalCooldown = 0.3f;
            }
            else if (agent.modGunSkill == 2)
            {
                personalCooldown = 0.2f;
            }
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void CollideCheck()
    {
        // Moves the shared agentHelperTr to a local offset of 0.32 and tests its world position
        // with IsOverlappingBattlingAgent. On overlap, the matching intent is dropped. The strafe
        // probes use (-0.32, 0) for 1 and (0, -0.32) for 2.
        if (strafe == 1)
        {
            agent.agentHelperTr.localPosition = new Vector3(-0.32f, 0, 0);
            Vector3 pos = agent.agentHelperTr.position;

            if (gc.tileInfo.IsOverlappingBattlingAgent(pos))
            {
                strafe = 0;
            }
        }

        else if (strafe == 2)
        {
            agent.agentHelperTr.localPosition = new Vector3(0, -0.32f, 0);
            Vector3 pos = agent.agentHelperTr.position;
            if (gc.tileInfo.IsOverlappingBattlingAgent(pos))
            {
                strafe = 0;
            }
        }

        // The advance/retreat probes use (0, 0.32) for 2 and (0.32, 0) for 1. A blocked advance is
        // replaced by a fresh strafe, which is not probed again until the next call.
        if (advanceRetreat == 2)
        {
            agent.agentHelperTr.localPosition = new Vector3(0, 0.32f, 0);
            Vector3 pos = agent.agentHelperTr.position;
            if (gc.tileInfo.IsOverlappingBattlingAgent(pos))
            {
                advanceRetreat = 0;
            }
        }

        else if (advanceRetreat == 1)
        {
            agent.agentHelperTr.localPosition = new Vector3(0.32f, 0, 0);
            Vector3 pos = agent.agentHelperTr.position;
            if (gc.tileInfo.IsOverlappingBattlingAgent(pos))
            {
                advanceRetreat = 0;
                strafe = gc.Choose(1, 2);
            }
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void UpdateCombat()
    {
        // The cooldowns only count down while positive, so each ends slightly below 0, and every
        // check treats 0 or less as ready.
        if (personalCooldown > 0)
        {
            personalCooldown -= Time.deltaTime;
        }

        if (meleeJustHitCooldown > 0)
        {
            meleeJustHitCooldown -= Time.deltaTime;
        }

        if (meleeJustHitCloseCooldown > 0)
        {
            meleeJustHitCloseCooldown -= Time.deltaTime;
        }

        if (meleeJustBlockedCooldown > 0)
        {
            meleeJustBlockedCooldown -= Time.deltaTime;
        }

        // Each frame of a burst fires again through CheckAttack. The burst ends at once if the
        // opponent is gone or dead, or if the current weapon is no longer rapidFireWeapon.
        if (rapidFireTime > 0)
        {
            if (agent.hasOpponent)
            {
                if (!agent.opponent.dead)
                {
                    rapidFireTime -= Time.deltaTime;

                    InvItem curWeap = agent.inventory.equippedWeapon;

                    // A special-ability burst marks wasUsingSpecialAbilityWeapon and restarts the
                    // after-timer on every frame of the burst.
                    if (usingSpecialAbilityWeapon)
                    {
                        curWeap = agent.inventory.equippedSpecialAbility;

                        wasUsingSpecialAbilityWeapon = true;
                        rapidFireTimeAfter = 0;
                    }

                    if (curWeap == rapidFireWeapon)
                    {
                        agent.gun.CheckAttack(usingSpecialAbilityWeapon);
                    }
                    else
                    {
                        rapidFireTime = 0;
                    }
                }
                else
                {
                    rapidFireTime = 0;
                }
            }
            else
            {
                rapidFireTime = 0;
            }
        }

        // After such a burst, rapidFireTimeAfter counts up while the burst is over. At 0.6 seconds
        // the gun is hidden and the mark is cleared, so this runs once per burst.
        if (rapidFireTime <= 0)
        {
            if (wasUsingSpecialAbilityWeapon)
            {
                if (rapidFireTimeAfter < 0.6f)
                {
                    rapidFireTimeAfter += Time.deltaTime;

                    if (rapidFireTimeAfter >= 0.6f)
                    {
                        agent.gun.HideGun();
                        wasUsingSpecialAbilityWeapon = false;
                    }
                }
            }
        }

        // While a special charge runs, AttackSpecial is called every frame against a living
        // opponent. Losing or killing the opponent releases the ability and ends the charge.
        if (specialAttackTime > 0)
        {
            if (agent.hasOpponent)
            {
                if (!agent.opponent.dead)
                {
                    specialAttackTime -= Time.deltaTime;
                    specialAttackTime2 += Time.deltaTime;

                    agent.melee.AttackSpecial(agent.opponent);
                }
                else
                {
                    agent.statusEffects.ReleasedSpecialAbility();
                    specialAttackTime = 0;
                }
            }
            else
            {
                agent.statusEffects.ReleasedSpecialAbility();
                specialAttackTime = 0;
            }
        }

        // Runs last, so the engage logic sees this frame's updated cooldowns and timers.
        CombatCheck();
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void LateUpdateCombat()
    {
        // Positions the shadow and player marker. It does nothing before the level finishes
        // loading or for object agents.
        if (!gc.loadComplete || agent.objectAgent)
        {
            return;
        }

        if (agent.jumped)
        {
            // While jumping, the shadow and marker follow the sprite container, offset down by
            // 0.32 and 0.3 times the sprite's x scale. At scale 2, that is 0.64 and 0.6 below; z
            // is kept.
            agent.agentHitboxScript.shadowTr.position = new Vector3(agent.agentSpriteContainer.position.x, agent.agentSpriteContainer.position.y - (0.32f * agent.agentSpriteTransform.localScale.x), agent.agentHitboxScript.shadowTr.position.z);

            agent.playerIdentifierTr.position = new Vector3(agent.agentSpriteContainer.position.x, agent.agentSpriteContainer.position.y - (0.3f * agent.agentSpriteTransform.localScale.x), agent.playerIdentifierTr.position.z);
        }
        else
        {
            // On the ground, the shadow returns to its local offset of -0.32. It is only written
            // when it differs, and the same applies to the player marker below.
            if (agent.agentHitboxScript.shadowTr.localPosition.y != -0.32f)
            {
                agent.agentHitboxScript.shadowTr.localPosition = new Vector3(0, -0.32f, 0);
            }

            if (agent.underWater)
            {
                // Under water, the marker sits 0.34 × scale below the sprite container for scales
                // above 1, and a flat 0.34 otherwise.
                if (agent.agentSpriteTransform.localScale.x > 1)
                {
                    agent.playerIdentifierTr.position = new Vector3(agent.agentSpriteContainer.position.x, agent.agentSpriteContainer.position.y - (0.34f * agent.agentSpriteTransform.localScale.x), agent.playerIdentifierTr.position.z);
                }
                else
                {
                    agent.playerIdentifierTr.position = new Vector3(agent.agentSpriteContainer.position.x, agent.agentSpriteContainer.position.y - (0.34f), agent.playerIdentifierTr.position.z);
                }
            }
            else
            {
                try
                {
                    // The player marker reset is wrapped so any exception is logged with the agent
                    // and does not escape LateUpdateCombat.
                    if (agent.isPlayer != 0)
                    {
                        if (agent.playerIdentifierTr.localPosition.y != -0.3f)
                        {
                            agent.playerIdentifierTr.localPosition = new Vector3(0, -0.3f, 0);
                        }
                    }
                }
                catch
                {
                    Debug.LogError("ddsadsa " + agent);
                }
            }
        }
    }
    /*! \endcond */

    /*! \cond PRIVATE */
    public void FixedUpdateCombat()
    {
        // Multiplayer gating. On the server, or for an out-of-control agent, a nonzero
        // combatMeleeOpponentNum only marks the agent as walking and skips the movement. A client
        // moves an agent only in battle mode or when it is out of control, and never moves a dead
        // one.
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer || agent.clientOutOfControl)
            {
                if (agent.oma.combatMeleeOpponentNum != 0)
                {
                    agent.walking = true;
                    return;
                }
            }

            if (!gc.serverPlayer)
            {
                if (!clientBattle)
                {
                    if (!agent.clientOutOfControl)
                    {
                        return;
                    }
                }
            }

            if (!gc.serverPlayer)
            {
                if (agent.dead)
                {
                    return;
                }
            }
        }

        // && binds tighter than ||, so this reads (inCombat and no client control) or
        // clientBattle. Movement runs only when the agent is not pathing, has an opponent and is
        // not charging forward.
        if (agent.inCombat && !agent.objectMultPlayfield.clientHasControl || clientBattle)
        {
            if (agent.pathing == 0 && agent.hasOpponent && !agent.chargingForward)
            {
                // Starts from the x and y of tr.eulerAngles (the Vector3 to Vector2 conversion
                // drops z), then the intent terms are added. For example, if those angles are 0,
                // advancing while strafing gives (1, 1), which is normalized below to about (0.71,
                // 0.71).
                Vector2 moveDir = tr.eulerAngles;

                bool moveChoice = false;

                switch (advanceRetreat)
                {
                    case 0:
                        break;
                    case 1:
                        moveDir += Vector2.right;
                        moveChoice = true;
                        break;
                    case 2:
                        moveDir -= Vector2.right;
                        moveChoice = true;
                        break;
                    default:
                        break;
                }

                switch (strafe)
                {
                    case 0:
                        break;
                    case 1:
                        moveDir += Vector2.up;
                        moveChoice = true;
                        break;
                    case 2:
                        moveDir -= Vector2.up;
                        moveChoice = true;
                        break;
                    default:
                        break;
                }

                if (hasAvoidDanger)
                {
                    // The agent is turned toward the avoided danger or agent, and a backward
                    // (minus right) term is added, so the push moves it away along that facing.
                    // Only the first true flag, in this order, applies.
                    agent.movement.RotateToObject(avoidDanger.go);
                    moveDir -= Vector2.right;
                    moveChoice = true;
                }

                else if (hasMoveAwayFromAgent)
                {
                    agent.movement.RotateToAgent(moveAwayFromAgent);
                    moveDir -= Vector2.right;
                    moveChoice = true;
                }

                else if (hasMoveAwayFromInCombatAgent)
                {
                    agent.movement.RotateToAgent(moveAwayFromInCombatAgent);
                    moveDir -= Vector2.right;
                    moveChoice = true;
                }

                if (moveChoice)
                {
                    if (!agent.walking)
                    {
                        agent.walking = true;
                    }
                }
                else
                {
                    if (agent.walking)
                    {
                        agent.walking = false;
                    }
                }

                // Force is only applied while the melee component allows movement. A confused
                // agent replaces the whole direction with the pathfinding AI's confusedDir.
                if (agent.melee.canMove)
                {
                    if (agent.confused)
                    {
                        moveDir = new Vector2(agent.pathfindingAI.confusedDir.x, agent.pathfindingAI.confusedDir.y);
                    }

                    // The force is the normalized direction times GetCurSpeed, applied relative to
                    // the agent's rotation. A zero direction normalizes to zero, so holding still
                    // adds no force.
                    agent.rb.AddRelativeForce(moveDir.normalized * agent.GetCurSpeed());
                }

                if (hasAvoidDanger)
                {
                    // After the push, an agent that turned away to avoid something is turned back
                    // to face its opponent.
                    agent.movement.RotateToAgent(agent.opponent);
                }

                else if (hasMoveAwayFromAgent)
                {
                    agent.movement.RotateToAgent(agent.opponent);
                }

                else if (hasMoveAwayFromInCombatAgent)
                {
                    agent.movement.RotateToAgent(agent.opponent);
                }
            }
        }
    }
    /*! \endcond */
}
