/*
 * A wall-mounted trap fires a dart bullet in the direction it faces, and in multiplayer it keeps
 * each dart's network ID in step between server and clients. Trap and the FireAtIntervals loop
 * both go through Operate, which fires only while the trap is not destroyed. A FireDart action
 * that arrives through ObjectAction replays a dart with an ID already chosen elsewhere and sends
 * nothing further.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;

public class DartTrap : ObjectReal {
    public DartTrap() {

    }

    /// <summary>
    /// Runs after the base call in both Awake and RecycleAwake, so these settings are applied on
    /// top of whatever the base sets for both new and recycled objects.
    /// </summary>
    public void SetVars() {
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        noInterest = true;
        attachedToWall = true;
        noWreckage = true;
        fireProof = true;
        mouseable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        OnFloor = true;  //So bullets pass behind the wall
        noLight = true;
        fireProof = true;
        interactable = false;
        damageThreshold = 15;
        cantMakeFollowersAttack = true;
    }

    public override void RevertAllVars()
    {
        base.RevertAllVars();
        // Stops any running FireAtIntervals loop, so a reverted trap does not keep firing.
        StopAllCoroutines();
    }

    protected override void Awake() {
        base.Awake();
        SetVars();
    }

    public override void RecycleAwake() {
        base.RecycleAwake();
        SetVars();
    }

    protected override void Start() {
        base.Start();
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        // The flag is cleared again below whether or not it was set, so it suppresses at most one
        // action.
        if (!noMoreObjectActions) {

            switch (myAction) {
                case "FireDart":
                    // The float carries the bullet network ID. Passing false for canSendCmd keeps
                    // the replayed dart from sending another message.
                    FireDart((int)extraFloat, causerAgent, false);
                    break;
            }

        }
        noMoreObjectActions = false;
    }

    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);
        Operate(myAgent);
    }

    /// <summary>
    /// Waits until gc.loadComplete, then fires once a second for as long as functional stays true.
    /// Operate still skips each shot while the trap is destroyed.
    /// </summary>
    IEnumerator FireAtIntervals() {
        while (!gc.loadComplete) {
            yield return null;
        }
        while (functional) {
            Operate(null);
            yield return new WaitForSeconds(1);
        }
    }

    public void FireDart(int bulletNetID, Agent myAgent, bool canSendCmd) {
        //Because cmdOperateTrap on the client output by CheckTrap doesn't include the Agent calling it, 
        //We have to avoid FIRST calling this on the client when checking their own traps so we don't call this twice when euler angle is involved.
        if (gc.multiplayerMode && gc.playerAgent == myAgent && myAgent != null) {
            return;
        }
        Debug.Log("FireDart");

        // The dart spawns at the trap's position with the trap as its source.
        Bullet newBullet = gc.spawnerMain.SpawnBullet(tr.position, bulletStatus.Dart, this);
        // The z angles are N 0, W 90, S 180 and E 270 degrees. Any other direction value leaves
        // the spawned rotation as it is.
        switch (direction) {
            case "N":
                newBullet.tr.eulerAngles = new Vector3(0, 0, 0);
                break;
            case "S":
                newBullet.tr.eulerAngles = new Vector3(0, 0, 180);
                break;
            case "E":
                newBullet.tr.eulerAngles = new Vector3(0, 0, 270);
                break;
            case "W":
                newBullet.tr.eulerAngles = new Vector3(0, 0, 90);
                break;
        }
        // Moves the dart 0.16 units back along its own forward axis.
        newBullet.movement.MoveForwardTransform(-0.16f);

        gc.audioHandler.Play(this, "TranquilizerFire");

        // A server uses the given ID, or a random 0 to 9999 when it is -1, and sends it through
        // the causer's objectMult or the local player's. A client firing its own shot (canSendCmd)
        // picks a random ID and sends it. Otherwise it adopts the ID it was given.
        if (gc.multiplayerMode) {
            if (gc.serverPlayer) {
                Debug.Log("Do RpcFireDart");
                if (bulletNetID == -1) {
                    newBullet.bulletNetID = UnityEngine.Random.Range(0, 10000);
                } else {
                    newBullet.bulletNetID = bulletNetID;
                }
                if (myAgent != null) {
                    myAgent.objectMult.ObjectAction(objectNetID, "FireDart", string.Empty, (float)newBullet.bulletNetID, NetworkInstanceId.Invalid);
                } else {
                    gc.playerAgent.objectMult.ObjectAction(objectNetID, "FireDart", string.Empty, (float)newBullet.bulletNetID, NetworkInstanceId.Invalid);
                }
            } else if (canSendCmd) {
                if (bulletNetID == -1) {
                    Debug.Log("Do CmdFireDart");
                    newBullet.bulletNetID = UnityEngine.Random.Range(0, 10000);
                    gc.playerAgent.objectMult.ObjectAction(objectNetID, "FireDart", string.Empty, (float)newBullet.bulletNetID, NetworkInstanceId.Invalid);
                } else {
                    //A player sent this so its bulletNetID is already correct to send with the command
                    newBullet.bulletNetID = bulletNetID;
                }
            } else {
                newBullet.bulletNetID = bulletNetID;
            }
        }
    }

    public void Operate(Agent myAgent) {
        if (!destroyed) {
            // -1 marks a dart with no network ID yet. canSendCmd is true so a client reports the
            // shot.
            FireDart(-1, null, true);
        }
    }
}
