/*
 * Holds shared data types for agents: a serializable Relationship record for one agent's view of
 * another, two interest records, and enums for relationships, goals, bullets, weapons, buttons,
 * dangers, wall sides and quest states. Relationship keeps a string relationship type alongside a
 * matching relStatus code. SetRelType and SetInitialRelType also add the other agent to, or remove
 * it from, the owning agent's alignedList, loyalList, alignedLoyalList and hateList, so those
 * lists follow the code. The global using lines let every file in the project use the static
 * members of TileData and TileInfo without qualifying them.
 */
global using static TileData;
global using static TileInfo;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Describes how thisAgent relates to agent: the lists changed by the setters belong to thisAgent,
/// and agent is the entry added or removed. relType and relTypeCode are kept in agreement by
/// SetRelType, which also keeps the lists in step, so setting either field directly leaves them out
/// of sync.
/// </summary>
[Serializable]
public class Relationship { //When Used, also need to update Relationships.cs and AIBrain.cs
    public Agent agent;
    public Agent thisAgent;
    public string relType;
    public string initialRelType; //Used For Jamming
    public string relBeforeRage; //Used For Backing Up
    public string relBeforeRageOtherAgent; //Used For Backing Up
    /// <summary>
    /// annoyedCountdown starts at 10 for each new record; checkedLOS, checkedLOS360 and
    /// canBeSetBack start true, and every other bool starts false.
    /// </summary>
    public float annoyedCountdown = 10;
    public relStatus relTypeCode;
    public relStatus initialRelTypeCode; //Used For Jamming
    public relStatus relBeforeRageCode; //Used For Backing Up
    public relStatus relBeforeRageOtherAgentCode; //Used For Backing Up
    public float relHate;
    public float relHateBeforeRage; //Used For Backing Up
    public int relStrikes;
    public float lastSawAngle;
    public float distance;
    public bool hasLOS;
    public bool hasLOS360;
    public bool checkedLOS = true;
    public bool checkedLOS360 = true;
    public bool didLOS360Check;
    public bool LOS360CheckResult;
    public bool didDeadBodySearch;
    public bool sawProjectileWeapon;
    public bool saidStrike1;
    public bool saidStrike2;
    public bool didAnger;
    public bool didHostile;
    public bool sawUnderBox;
    public bool sawBecomeHidden;
    public bool secretHate;
    public bool didCologne;
    public bool canBeSetBack = true;
    public int hitNumberOfTimes;
    public int hitNumberOfTimesInCombat;
    public int waterHitNumberOfTimes;
    public int damageDone;
    public int toldJoke;
    public bool randomPeopleAligned;
    public int lastSawTimer;
    public int brainCyclesSinceLastHomeCheck;
    public float lastHomeCheckDistance;
    public Vector3 lastSawPosition;

    /// <summary>
    /// With "360" it returns hasLOS360. Otherwise it returns hasLOS when checkedLOS is set, and
    /// falls back to hasLOS360 when it is not.
    /// </summary>
    public bool HasLOS(string LOStype = "") { //Call when Checking LOS - Outdated LOS is Not Used If Already Cached
        if (LOStype == "360") {
            if (checkedLOS360)
                return hasLOS360;
            else
                return hasLOS360;
        } else {
            if (checkedLOS)
                return hasLOS;
            else
                return hasLOS360;
        }
    }

    /// <summary>
    /// Stores the previous code first, because each branch decides which of thisAgent's lists to
    /// leave by where agent was before. If either agent has dontChangeRelationships, the type is
    /// forced to Neutral whatever was asked. A string that matches none of the seven cases updates
    /// relType but leaves relTypeCode and the lists as they were.
    /// </summary>
    public void SetRelType(string myRelType) {
        relStatus prevRelTypeCode = this.relTypeCode;
        if ((agent.dontChangeRelationships) || (thisAgent.dontChangeRelationships)) {
            this.relType = "Neutral";
        } else {
            this.relType = myRelType;
        }
        switch (this.relType) {
            case "Neutral":
                this.relTypeCode = relStatus.Neutral;

                if (prevRelTypeCode == relStatus.Aligned) {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Loyal) {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if ((prevRelTypeCode == relStatus.Loyal) || (prevRelTypeCode == relStatus.Aligned)) {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Hostile) {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Aligned":
                this.relTypeCode = relStatus.Aligned;

                // Both adds are guarded by Contains, so setting Aligned again does not duplicate
                // list entries.
                if (!thisAgent.relationships.alignedList.Contains(agent)) {
                    thisAgent.relationships.alignedList.Add(agent);
                    if (!thisAgent.relationships.alignedLoyalList.Contains(agent))
                        thisAgent.relationships.alignedLoyalList.Add(agent);
                }
                if (prevRelTypeCode == relStatus.Loyal) {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Hostile) {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Loyal":
                this.relTypeCode = relStatus.Loyal;

                // Example: going from Aligned to Loyal takes agent out of alignedList and puts it
                // in loyalList. alignedLoyalList, which holds agents that are either aligned or
                // loyal, keeps its single entry because of the Contains check.
                thisAgent.relationships.alignedList.Remove(agent);
                if (!thisAgent.relationships.loyalList.Contains(agent)) {
                    thisAgent.relationships.loyalList.Add(agent);
                    if (!thisAgent.relationships.alignedLoyalList.Contains(agent))
                        thisAgent.relationships.alignedLoyalList.Add(agent);
                }
                if (prevRelTypeCode == relStatus.Hostile) {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Friendly":
                this.relTypeCode = relStatus.Friendly;

                if (prevRelTypeCode == relStatus.Aligned) {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Loyal) {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if ((prevRelTypeCode == relStatus.Loyal) || (prevRelTypeCode == relStatus.Aligned)) {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Hostile) {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            case "Annoyed":
                this.relTypeCode = relStatus.Annoyed;

                if (prevRelTypeCode == relStatus.Aligned) {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Loyal) {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if ((prevRelTypeCode == relStatus.Loyal) || (prevRelTypeCode == relStatus.Aligned)) {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Hostile) {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
            // The string "Hateful" maps to the Hostile code and puts agent in hateList. Each other
            // type removes agent from hateList only when the previous code was Hostile.
            case "Hateful":
                this.relTypeCode = relStatus.Hostile;

                if (prevRelTypeCode == relStatus.Aligned) {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Loyal) {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if ((prevRelTypeCode == relStatus.Loyal) || (prevRelTypeCode == relStatus.Aligned)) {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (!thisAgent.relationships.hateList.Contains(agent)) {
                    thisAgent.relationships.hateList.Add(agent);
                }
                break;
            case "Submissive":
                this.relTypeCode = relStatus.Submissive;

                if (prevRelTypeCode == relStatus.Aligned) {
                    thisAgent.relationships.alignedList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Loyal) {
                    thisAgent.relationships.loyalList.Remove(agent);
                }
                if ((prevRelTypeCode == relStatus.Loyal) || (prevRelTypeCode == relStatus.Aligned)) {
                    thisAgent.relationships.alignedLoyalList.Remove(agent);
                }
                if (prevRelTypeCode == relStatus.Hostile) {
                    thisAgent.relationships.hateList.Remove(agent);
                }
                break;
        }
    }

    /// <summary>
    /// Sets the starting type and code and adds agent to the matching lists without removing it
    /// from any. Unlike SetRelType, only agent's dontChangeRelationships flag is checked.
    /// </summary>
    public void SetInitialRelType(string myRelType) {
        if (agent.dontChangeRelationships) {
            this.relType = "Neutral";
        } else {
            this.initialRelType = myRelType;
        }
        switch (this.initialRelType) {
            case "Neutral":
                this.initialRelTypeCode = relStatus.Neutral;
                break;
            case "Aligned":
                this.initialRelTypeCode = relStatus.Aligned;
                if (!thisAgent.relationships.alignedList.Contains(agent)) {
                    thisAgent.relationships.alignedList.Add(agent);
                    thisAgent.relationships.alignedLoyalList.Add(agent);
                }
                break;
            case "Loyal":
                this.initialRelTypeCode = relStatus.Loyal;
                if (!thisAgent.relationships.loyalList.Contains(agent)) {
                    thisAgent.relationships.loyalList.Add(agent);
                    thisAgent.relationships.alignedLoyalList.Add(agent);
                }
                break;
            case "Friendly":
                this.initialRelTypeCode = relStatus.Friendly;
                break;
            case "Annoyed":
                this.initialRelTypeCode = relStatus.Annoyed;
                break;
            case "Hateful":
                this.initialRelTypeCode = relStatus.Hostile;
                if (!thisAgent.relationships.hateList.Contains(agent)) {
                    thisAgent.relationships.hateList.Add(agent);
                }
                break;
            case "Submissive":
                this.initialRelTypeCode = relStatus.Submissive;
                break;
        }
    }
}

/// <summary>
/// Pairs a playfield object with its numeric ID and a current and a maximum interest value.
/// </summary>
[Serializable]
public class Interest {
    public PlayfieldObject playfieldObject;
    public int playfieldObjectID;
    public float interestValue;
    public float interestValueMax;
}

/// <summary>
/// Holds the same current and maximum interest pair as Interest, for a patrol point instead of a
/// playfield object.
/// </summary>
[Serializable]
public class PatrolPointInterest {
    public PatrolPoint patrolPoint;
    public float interestValue;
    public float interestValueMax;
}

/// <summary>
/// Members take the values 0 to 7 in declaration order. Relationship, marked Serializable, holds
/// these codes, so inserting or reordering members changes what already stored values mean. Null is
/// an ordinary member and differs from a null reference.
/// </summary>
public enum relStatus {
    Neutral,
    Aligned,
    Loyal,
    Friendly,
    Annoyed,
    Hostile,
    Submissive,
    Null
}

/// <summary>
/// None is member 0, so a goalType field left unset reads as None.
/// </summary>
public enum goalType {
    None,
    Battle,
    Bite,
    Cannibalize,
    Cinematic,
    CommitArson,
    CuriousObject,
    Dance,
    DoJob,
    DoNothing,
    FindFire,
    Flee,
    FleeDanger,
    Follow,
    GetElectionResults,
    GoGet,
    Guard,
    Hide,
    IceSkate,
    Idle,
    InitialGoal,
    Interact,
    Investigate,
    Joke,
    ListenToJokeNPC,
    NoiseReact,
    Patrol,
    RobotClean,
    RobotFollow,
    Sit,
    Sleep,
    Steal,
    Swim,
    Tattle,
    WaitForDangerEnd,
    WalkToExit,
    Wander,
    WanderFar,
    WanderInOwnedProperty
}

/// <summary>
/// Inactive is value 0, so an unset goalStatus field reads as Inactive.
/// </summary>
public enum goalStatus {
    Inactive,
    Active,
    Completed,
    Failed
}

/// <summary>
/// None is value 0, the value an unset bulletStatus field holds; Water, Water2 and WaterPistol are
/// three separate values.
/// </summary>
public enum bulletStatus {
    None,
    Normal,
    Dart,
    Fire,
    FireExtinguisher,
    Fireball,
    FreezeRay,
    GhostBlaster,
    LeafBlower,
    ResearchGun,
    Rocket,
    Shotgun,
    Shrink,
    Taser,
    Tranquilizer,
    Water,
    Water2,
    WaterPistol,
    ZombieSpit
}

/// <summary>
/// There is no None member, so an unset weaponType field reads as WeaponMelee.
/// </summary>
public enum weaponType {
    WeaponMelee,
    WeaponProjectile,
    WeaponThrown
}

/// <summary>
/// Likewise, an unset buttonType field reads as Attack, the first member.
/// </summary>
public enum buttonType {
    Attack,
    Cancel,
    Interact,
    Inventory,
    Quests,
    SpecialAbility,
    Stats,
    UseHealth
}

/// <summary>
/// None is value 0, the default for unset fields. Any code that compares these values numerically
/// depends on this declaration order, so members added in the middle shift every later value.
/// </summary>
public enum dangerStatus {
    None,
    Minor,
    ReallyMinor,
    MajorMinor,
    Major,
    BadMusic1,
    BadMusic2,
    ConveyorBelt,
    Fire,
    FireSpewer,
    Gas,
    Hole,
    Prison,
    SawBlade,
    Stop,
    Targeted,
    Tracks,
    Water
}

/// <summary>
/// None is value 0, the value an unset field holds.
/// </summary>
public enum dangerSizeType {
    None,
    Normal,
    Medium,
    Large,
    Huge,
    Varied,
    ChunkSize,
    ChunkSizePlus,
    ConveyorBeltSize,
    HoleSize,
    AnnoyedAgent,
    Spooked
}

/// <summary>
/// None is value 0, so an unset wallSideType field reads as None.
/// </summary>
public enum wallSideType {
    None,
    Front,
    Top,
    Bars,
    Window
}

/// <summary>
/// There is no None member, so an unset questStatusType field reads as NotAccepted. Done and
/// Completed are separate values.
/// </summary>
public enum questStatusType {
    NotAccepted,
    Accepted,
    Done,
    Completed,
    Failed
}
