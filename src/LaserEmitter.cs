/*
 * Builds a laser tripwire from a pair of emitters. On the server, the original emitter steps
 * outward in its facing direction until it finds a tile blocker. It then spawns a partner emitter
 * there, facing back, and records where the beam sits and how long it is. The emitting flag,
 * security type and pairing and laser network IDs are kept in ora fields, and clients look up
 * those IDs to rebuild the links. Once SetupAfterLoadComplete runs, the original picks a security
 * type and spawns the beam. Trips and destruction of either emitter go through the original's
 * TripLaser, which raises an alarm, runs a trap or blows up the pair by type, while clients
 * forward trips and wrench use to the server as object actions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.Networking;
using Pathfinding;
using Random = UnityEngine.Random;

public class LaserEmitter : ObjectReal
{
    /// <summary>
    /// Beam spawned by LaserOn on the server. On clients it is found through laserID and linked to
    /// this emitter by role.
    /// </summary>
    public Laser laser;
    /// <summary>
    /// Midpoint of the beam, computed in SetupLaserEmitter and used as the spawn point in LaserOn.
    /// </summary>
    public Vector3 laserPosition;
    /// <summary>
    /// Beam size whose length runs along the emitter's facing axis. It is also copied onto the
    /// spawned Laser.
    /// </summary>
    public Vector3 laserScale;
    /// <summary>
    /// SetupLaserEmitter sets this only on the original. On clients, each emitter finds its partner
    /// through the network IDs.
    /// </summary>
    public LaserEmitter otherLaserEmitter;
    /// <summary>
    /// Set on the spawned partner by SetupLaserEmitter. DestroyMe falls back to this emitter's own
    /// TripLaser when it is null.
    /// </summary>
    public LaserEmitter originalLaserEmitter;

    /// <summary>
    /// Cooldown flag held true for one second by JustPlayedNoise, so a metal detector alarm is not
    /// retriggered on every trip check.
    /// </summary>
    public bool justPlayedNoise;

    /// <summary>
    /// Number of steps SetupLaserEmitter took before it hit a blocker, so the beam spans stepCount
    /// - 1 steps plus an offset. SetupAfterLoadComplete also reads it to decide whether "Explosive"
    /// is offered.
    /// </summary>
    private int stepCount;

    /// <summary>
    /// Kept by DamagedObject so that DestroyMe3 can pass it to the explosion it spawns.
    /// </summary>
    private PlayfieldObject savedDamagerObject;

    /// <summary>
    /// True while the beam is up. TripLaser does nothing once it is false, which also stops repeat
    /// trips during destruction.
    /// </summary>
    public bool emittingLaser
    {
        get
        {
            return this.ora.bool1;
        }
        set
        {
            this.ora.bool1 = value;
        }
    }

    /// <summary>
    /// Read as "Explosive", "Trap", "Noise" or "MetalDetector" by LaserOn and TripLaser. It is
    /// empty until SetupAfterLoadComplete chooses, and the partner gets a copy.
    /// </summary>
    public string securityType
    {
        get
        {
            return this.ora.objectString1;
        }
        set
        {
            this.ora.NetworkobjectString1 = value;
        }
    }

    /// <summary>
    /// True only on the partner spawned by SetupLaserEmitter. Most laser logic runs only when it is
    /// false, so the original owns the beam.
    /// </summary>
    public bool isOtherEmitter
    {
        get
        {
            return this.ora.bool2;
        }
        set
        {
            this.ora.bool2 = value;
        }
    }

    /// <summary>
    /// Network ID of the beam, which clients resolve in SetupLaserEmitterLate.
    /// </summary>
    public NetworkInstanceId laserID
    {
        get
        {
            return this.ora.networkInstanceId1;
        }
        set
        {
            this.ora.NetworknetworkInstanceId1 = value;
        }
    }

    /// <summary>
    /// Written by the partner's setup on the server to its own net ID and mirrored onto the
    /// original, so both sides can find the partner.
    /// </summary>
    public NetworkInstanceId otherLaserEmitterID
    {
        get
        {
            return this.ora.networkInstanceId2;
        }
        set
        {
            this.ora.NetworknetworkInstanceId2 = value;
        }
    }

    /// <summary>
    /// Net ID of the original emitter, written by the partner's setup and mirrored onto the
    /// original.
    /// </summary>
    public NetworkInstanceId originalLaserEmitterID
    {
        get
        {
            return this.ora.networkInstanceId3;
        }
        set
        {
            this.ora.NetworknetworkInstanceId3 = value;
        }
    }

    /// <summary>
    /// Runs from both Awake and RecycleAwake, so a pooled emitter gets the same flags as a fresh
    /// one.
    /// </summary>
    public void SetVars()
    {
        this.faceAwayFromWalls = true;
        this.shiftTowardWalls = true;
        this.noInterest = true;
        this.collidersDontDisappear = true;
        // Tutorial levels turn off the special spawn chance. Every other level type turns it on.
        if (gc.levelType == "Tutorial")
        {
            this.spawnChanceSpecial = false;
        }
        else
        {
            this.spawnChanceSpecial = true;
        }
        // DamagedObject destroys the emitter only for a single hit of at least this amount.
        this.damageThreshold = 5;
        StartCoroutine(FindTraps());
        this.customShadow = true;
        this.customShadowLate = true;
        this.cantMakeFollowersAttack = true;
        this.electronic = true;
        this.fireProof = true;
        this.emittingLaser = true;
    }

    /// <summary>
    /// Clears the pairing, the beam and the IDs for pooled reuse, and sets emittingLaser back to
    /// true to match SetVars.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        this.emittingLaser = true;
        this.laser = null;
        this.otherLaserEmitter = null;
        this.originalLaserEmitter = null;
        this.securityType = string.Empty;
        this.isOtherEmitter = false;
        this.stepCount = 0;
        this.justPlayedNoise = false;
        this.laserID = NetworkInstanceId.Invalid;
        this.otherLaserEmitterID = NetworkInstanceId.Invalid;
        this.originalLaserEmitterID = NetworkInstanceId.Invalid;
        this.savedDamagerObject = null;
    }

    protected override void Awake()
    {
        base.Awake();
        this.SetVars();
    }

    public override void RecycleAwake()
    {
        base.RecycleAwake();
        this.SetVars();
    }

    protected override void Start()
    {
        base.Start();
        StartCoroutine(this.SetupLaserEmitterLate());
    }

    /// <summary>
    /// Waits until loadLevel.startedSetupMore is set, then pairs the emitters. On the server this
    /// means scanning and spawning; on clients it means resolving network IDs.
    /// </summary>
    private System.Collections.IEnumerator SetupLaserEmitterLate()
    {
        while (!gc.loadLevel.startedSetupMore)
        {
            yield return null;
        }

        bool canSetup = true;

        // Under this level theme and extraVar, unless the chunk shape matches the excluded value,
        // the server removes the emitter and destroys every agent named "Bouncer" from the same
        // starting chunk. All later setup is then skipped.
        if (gc.serverPlayer && startingChunkReal != null && gc.levelTheme == 5 && extraVar == 1 && startingChunkReal.shape != 21)
        {
            RemoveMe();
            for (int i = 0; i < gc.agentList.Count; i++)
            {
                Agent zapper = gc.agentList[i];

                if (zapper.startingChunk == startingChunk && zapper.agentName == "Bouncer")
                {
                    zapper.DestroyMe();
                }
            }

            canSetup = false;
        }

        if (canSetup)
        {
            //Server.
            if (gc.serverPlayer)
            {
                // Only the original scans and spawns a partner. The partner's own Start runs after
                // it has been spawned with originalLaserEmitter already set, and in multiplayer it
                // writes both net IDs into both emitters.
                if (isOtherEmitter == false)
                {
                    this.SetupLaserEmitter();
                }
                else if (gc.multiplayerMode == true)
                {
                    otherLaserEmitterID = this.objectNetID;
                    originalLaserEmitterID = originalLaserEmitter.GetComponent<NetworkIdentity>().netId;

                    originalLaserEmitter.otherLaserEmitterID = otherLaserEmitterID;
                    originalLaserEmitter.originalLaserEmitterID = originalLaserEmitterID;
                }

                // On the server, both the original and the partner shift and pick a sprite right
                // away.
                this.SetupPos();
            }
            else
            {
                // A client knows only its role flag. It fills its own slot with itself and finds
                // the partner by network ID, and if the lookup returns null the link is left
                // empty.
                GameObject myObject = null;
                if (isOtherEmitter == false)
                {
                    originalLaserEmitter = this;

                    myObject = null;
                    myObject = ClientScene.FindLocalObject(otherLaserEmitterID);
                    if (myObject != null)
                    {
                        otherLaserEmitter = myObject.GetComponent<LaserEmitter>();
                        otherLaserEmitter.originalLaserEmitter = this;
                    }
                }
                else
                {
                    otherLaserEmitter = this;

                    myObject = null;
                    myObject = ClientScene.FindLocalObject(originalLaserEmitterID);
                    if (myObject != null)
                    {
                        originalLaserEmitter = myObject.GetComponent<LaserEmitter>();
                        originalLaserEmitter.otherLaserEmitter = this;
                    }
                }

                myObject = null;
                // The beam found by ID is linked to laserEmitter or laserEmitter2, depending on
                // this emitter's role.
                myObject = ClientScene.FindLocalObject(laserID);
                if (myObject != null)
                {
                    laser = myObject.GetComponent<Laser>();

                    if (isOtherEmitter == false)
                    {
                        laser.laserEmitter = this;
                    }
                    else
                    {
                        laser.laserEmitter2 = this;
                    }
                }

                // Positions and sprites the emitter only when no starting sprite was given, and
                // only after loadCompleteEarly.
                if (startingObjectSprite == string.Empty || startingObjectSprite == null)
                {
                    StartCoroutine(this.SetupPosDelay());
                }
            }
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        this.ShowObjectButtons();
    }

    /// <summary>
    /// A far interaction offers "Deactivate" at no cost. Up close, a wrench offers tampering unless
    /// the emitter has started flashing. With no wrench the agent says a line and no extra button
    /// is added.
    /// </summary>
    public override void DetermineButtons()
    {
        base.DetermineButtons();
        if (interactingAgent.interactionHelper.interactingFar == true)
        {
            this.buttons.Add("Deactivate");
        }
        else if (interactingAgent.inventory.HasItem("Wrench"))
        {
            if (startedFlashing == false)
            {
                this.buttons.Add("UseWrenchToDeactivate");
                // Shows the wrench count and the cost of 30 that UseWrenchToDeactivate later
                // subtracts.
                buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("Wrench").invItemCount + ") -30");
            }
        }
        else
        {
            interactingAgent.SayDialogue("CantOperateLaserEmitter");
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        switch (buttonText)
        {
            case "Deactivate":
                this.MakeNonFunctional(interactingAgent);
                break;
            case "UseWrenchToDeactivate":
                // Runs a 2-second operation with the wrench. When it completes, FinishedOperating
                // calls UseWrenchToDeactivate.
                StartCoroutine(this.Operating(interactingAgent, interactingAgent.inventory.FindItem("Wrench"), 2f, true, "Tampering"));
                break;
            default:
                this.StopInteraction();
                break;
        }
    }

    /// <summary>
    /// On the server this receives actions that clients forward from UseWrenchToDeactivate and
    /// TripLaser.
    /// </summary>
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);

        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "UseWrenchToDeactivate":
                    this.UseWrenchToDeactivate();
                    break;
                case "TripLaser":
                    TripLaser(causerAgent, false);
                    break;
            }
        }
        // Reset after every call, so a set noMoreObjectActions suppresses at most the current
        // action.
        noMoreObjectActions = false;
    }

    public override void FinishedOperating()
    {
        // Only wrench operations are handled; any other item does nothing.
        switch (operatingItem.invItemName)
        {
            case "Wrench":
                this.UseWrenchToDeactivate();
                this.StopInteraction();
                break;
        }
    }

    /// <summary>
    /// The server branch does the real work: it deactivates the emitter, takes 30 off the wrench
    /// count and awards skill points. A client clears its local flags and sends the same action
    /// name, which ObjectAction maps back to this method on the server.
    /// </summary>
    public void UseWrenchToDeactivate()
    {
        if (gc.serverPlayer)
        {
            this.MakeNonFunctional(interactingAgent);
            interactingAgent.inventory.SubtractFromItemCount(interactingAgent.inventory.FindItem("Wrench"), 30);
            interactingAgent.skillPoints.AddPoints("TamperLaserEmitterPoints");

            gc.playerAgent.SetCheckUseWithItemsAgain(this);
        }
        else
        {
            functional = false;
            interactable = false;
            hackable = false;

            gc.playerAgent.SetCheckUseWithItemsAgain(this);
            interactingAgent.objectMult.ObjectAction(objectNetID, "UseWrenchToDeactivate");
        }
    }

    /// <summary>
    /// The functional check means the light is destroyed only once. The beam is always switched off
    /// through the original, because LaserOff acts only when isOtherEmitter is false, and the
    /// partner's interaction flags are cleared too.
    /// </summary>
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if (functional == true)
        {
            functional = false;
            interactable = false;
            hackable = false;
            this.DestroyLightReal();
        }

        if (isOtherEmitter == false)
        {
            LaserOff();
            otherLaserEmitter.interactable = false;
            otherLaserEmitter.hackable = false;
        }
        else
        {
            originalLaserEmitter.LaserOff();
            originalLaserEmitter.interactable = false;
            originalLaserEmitter.hackable = false;
        }
    }

    /// <summary>
    /// Runs only on the server for the original emitter. It picks the security type, copies it to
    /// the partner and spawns the beam.
    /// </summary>
    public void SetupAfterLoadComplete()
    {
        if (isOtherEmitter == false && gc.serverPlayer)
        {
            List<string> possTypes = new List<string>();

            if (gc.levelType != "Tutorial")
            {
                // "Noise" is offered once, for the first non-player agent in the same chunk, or
                // the same nonzero sector, whose ownerID matches this emitter's owner.
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    if (gc.agentList[i].isPlayer == 0)
                    {
                        if (gc.agentList[i].startingChunk == startingChunk || (gc.agentList[i].startingSector == startingSector && startingSector != 0))
                        {
                            if (gc.agentList[i].ownerID == owner)
                            {
                                possTypes.Add("Noise");
                                break;
                            }
                        }
                    }
                }
            }

            // For example, stepCount 4 with such an agent gives {Noise, Explosive}, and stepCount
            // 8 gives {Noise} only. With no matching agent the list is just {Explosive}, so it is
            // never empty.
            if (stepCount < 6 || possTypes.Count == 0)
            {
                possTypes.Add("Explosive");
            }

            // extraVar 1 forces "MetalDetector". Because a random pick is made only when the type
            // is empty, this and any type already set are kept.
            if (extraVar == 1)
            {
                securityType = "MetalDetector";
            }

            if (this.securityType == string.Empty || this.securityType == null)
            {
                // Reseeds Unity's shared generator from the level seed, the endless level number
                // and objectRealID, so the same object on the same level picks the same type.
                UnityEngine.Random.InitState(gc.loadLevel.randomSeedNum + gc.sessionDataBig.curLevelEndless + objectRealID);
                this.securityType = possTypes[UnityEngine.Random.Range(0, possTypes.Count)];
            }

            // Relies on SetupLaserEmitter having found a partner, since otherLaserEmitter is read
            // without a null check.
            otherLaserEmitter.securityType = this.securityType;

            if (gc.serverPlayer)
            {
                this.LaserOn();
            }
        }
    }

    /// <summary>
    /// Waits for loadCompleteEarly before calling SetupPos, because clients place the emitter only
    /// after loading has finished.
    /// </summary>
    private System.Collections.IEnumerator SetupPosDelay()
    {
        while (!gc.loadCompleteEarly)
        {
            yield return null;
        }

        this.SetupPos();
    }

    /// <summary>
    /// East- and west-facing emitters move 0.12 units against their facing. North and south keep
    /// their position. Any other direction leaves the position and sprite unchanged.
    /// </summary>
    public void SetupPos()
    {
        if (direction == "E")
        {
            tr.position = new Vector3(tr.position.x - 0.12f, tr.position.y, tr.position.z);
            SetObjectSprite("LaserEmitterE");
        }
        else if (direction == "W")
        {
            tr.position = new Vector3(tr.position.x + 0.12f, tr.position.y, tr.position.z);
            SetObjectSprite("LaserEmitterW");
        }
        else if (direction == "N")
        {
            tr.position = new Vector3(tr.position.x, tr.position.y, tr.position.z);
            SetObjectSprite("LaserEmitterN");
        }
        else if (direction == "S")
        {
            tr.position = new Vector3(tr.position.x, tr.position.y, tr.position.z);
            SetObjectSprite("LaserEmitterS");
        }
    }

    /// <summary>
    /// Steps 0.64 units per iteration, for up to 100 steps, until a blocker overlaps the check
    /// point. The loop stops early only on the server, and if no blocker is found no partner is
    /// spawned.
    /// </summary>
    public void SetupLaserEmitter()
    {
        bool foundBlocker = false;
        while (foundBlocker == false && stepCount < 100)
        {
            stepCount += 1;
            Vector2 checkPoint = Vector2.zero;
            if (direction == "E")
            {
                checkPoint = this.tr.position + new Vector3(stepCount * 0.64f, 0);
            }
            else if (direction == "W")
            {
                checkPoint = this.tr.position + new Vector3(-stepCount * 0.64f, 0);
            }
            else if (direction == "N")
            {
                // North checks are raised by an extra 0.08, and the partner's north offset below
                // uses the same amount.
                checkPoint = this.tr.position + new Vector3(0, stepCount * 0.64f + 0.08f);
            }
            else if (direction == "S")
            {
                checkPoint = this.tr.position + new Vector3(0, -stepCount * 0.64f);
            }

            GameObject tileBlocker = gc.tileInfo.IsOverlappingBlocker(checkPoint);
            
            if (tileBlocker != null && gc.serverPlayer)
            {
                foundBlocker = true;

                Vector2 offsetB = Vector2.zero;

                GameObject laserEmitterOtherPrefab = gr.objectPrefabDic["LaserEmitter"];

                // Places the partner one step short of the blocker, plus a small offset. For
                // example, facing E with a blocker at stepCount 3 puts the partner at x + 2 * 0.64
                // + 0.24 = x + 1.52.
                if (direction == "E")
                {
                    offsetB = this.tr.position + new Vector3((stepCount - 1) * 0.64f + 0.24f, 0);
                }
                else if (direction == "W")
                {
                    offsetB = this.tr.position + new Vector3(-(stepCount - 1) * 0.64f - 0.24f, 0);
                }
                else if (direction == "N")
                {
                    offsetB = this.tr.position + new Vector3(0, (stepCount - 1) * 0.64f + 0.08f);
                }
                else if (direction == "S")
                {
                    offsetB = this.tr.position + new Vector3(0, -(stepCount - 1) * 0.64f - 0.08f);
                }

                Vector3 startPos = new Vector3(offsetB.x, offsetB.y, -0.7f);
                GameObject newObject = null;

                if (gc.objectPools)
                {
                    newObject = gc.poolsScene.SpawnObjectReal("LaserEmitter", laserEmitterOtherPrefab, startPos);
                }
                else
                {
                    newObject = (GameObject)Instantiate(laserEmitterOtherPrefab, startPos, Quaternion.Euler(0, 0, 0));
                }

                ObjectReal newRO = newObject.GetComponent<ObjectReal>();
                newObject.name = "LaserEmitter (" + newRO.UID + ")";
                newRO.objectName = "LaserEmitter";
                newRO.owner = this.owner;
                newRO.startingChunk = this.startingChunk;          
                newRO.startingPosition = newRO.transform.position;

                newRO.transform.parent = gc.objectRealsNest.transform;
                newRO.extraVar = extraVar;
                // Depth is derived from height as z = -2 + y / 1000. For example, y = 10 gives z =
                // -1.99.
                Vector3 pos = new Vector3(newRO.transform.position.x, newRO.transform.position.y, -2 + newRO.transform.position.y * 100f / 100000f);
                newRO.transform.position = pos;

                newRO.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);

                // Copies this emitter's body and sprite collider sizes and offsets, so the partner
                // has the same hitboxes.
                BoxCollider2D myBBC = this.GetComponent<BoxCollider2D>();
                BoxCollider2D myBBC2 = transform.GetChild(0).GetComponent<BoxCollider2D>();

                BoxCollider2D newBBC = newRO.GetComponent<BoxCollider2D>();
                BoxCollider2D newBBC2 = newRO.transform.GetChild(0).GetComponent<BoxCollider2D>();

                newBBC.size = myBBC.size;
                newBBC.offset = myBBC.offset;

                newBBC2.size = myBBC2.size;
                newBBC2.offset = myBBC2.offset;

                // For the E example the beam centre is x + 0.76 and its length is the 1.52 gap.
                // For N at stepCount 3 the check point is y + 2.0, the partner is at y + 1.36, the
                // centre is (y + y + 2.0 - 0.64) / 2 = y + 0.68 and the length is 1.36.
                if (direction == "N")
                {
                    laserPosition = new Vector3((tr.position.x + checkPoint.x) / 2f, (tr.position.y + checkPoint.y - 0.64f) / 2f, tr.position.z + 0.002f);
                    laserScale = new Vector3(newRO.tr.localScale.x, Vector2.Distance(tr.position, offsetB), newRO.tr.localScale.z);
                }
                if (direction == "S")
                {
                    laserPosition = new Vector3((tr.position.x + checkPoint.x) / 2f, (tr.position.y + checkPoint.y + 0.64f) / 2f, tr.position.z - 0.001f);
                    laserScale = new Vector3(newRO.tr.localScale.x, Vector2.Distance(tr.position, offsetB), newRO.tr.localScale.z);
                }
                else if (direction == "E")
                {
                    laserPosition = new Vector3((tr.position.x + offsetB.x) / 2f, (tr.position.y + checkPoint.y) / 2f, tr.position.z - 0.002f);
                    laserScale = new Vector3(Vector2.Distance(tr.position, offsetB), newRO.tr.localScale.y, newRO.tr.localScale.z);
                }
                else if (direction == "W")
                {
                    laserPosition = new Vector3((tr.position.x + offsetB.x) / 2f, (tr.position.y + checkPoint.y) / 2f, tr.position.z - 0.002f);
                    laserScale = new Vector3(Vector2.Distance(tr.position, offsetB), newRO.tr.localScale.y, newRO.tr.localScale.z);
                }

                // The partner faces the opposite way from the original, and its role flag makes it
                // defer beam logic to the original.
                otherLaserEmitter = newObject.GetComponent<LaserEmitter>();
                otherLaserEmitter.originalLaserEmitter = this;
                otherLaserEmitter.isOtherEmitter = true;
                if (direction == "N")
                {
                    otherLaserEmitter.direction = "S";
                }
                else if (direction == "S")
                {
                    otherLaserEmitter.direction = "N";
                }
                else if (direction == "E")
                {
                    otherLaserEmitter.direction = "W";
                }
                else if (direction == "W")
                {
                    otherLaserEmitter.direction = "E";
                }

                // Pooled objects are spawned on the network with their asset ID, while non-pooled
                // ones use the plain spawn.
                if (gc.multiplayerMode && gc.serverPlayer)
                {
                    if (gc.objectPools)
                    {
                        NetworkServer.Spawn(otherLaserEmitter.gameObject, otherLaserEmitter.gameObject.GetComponent<NetworkIdentity>().assetId);
                    }
                    else
                    {
                        NetworkServer.Spawn(otherLaserEmitter.gameObject);
                    }
                }

                // Gives the partner the original's collider sizes and offsets as its starting
                // values.
                otherLaserEmitter.startingBoxColliderSize = myBBC.size;
                otherLaserEmitter.startingBoxColliderOffset = myBBC.offset;
                otherLaserEmitter.startingSpriteBoxColliderSize = objectHitbox.size;
                otherLaserEmitter.startingSpriteBoxColliderOffset = objectHitbox.offset;
            }
        }
    }

    /// <summary>
    /// Switches the beam to the opposite of the current emittingLaser state.
    /// </summary>
    public void ToggleLaser()
    {
        if (this.emittingLaser == true)
        {
            this.LaserOff();
        }
        else
        {
            this.LaserOn();
        }
    }

    /// <summary>
    /// Acts only on the original once a partner exists. It spawns the beam at laserPosition with
    /// laserScale and links it to both emitters.
    /// </summary>
    public void LaserOn()
    {
        if (isOtherEmitter == false && otherLaserEmitter != null)
        {
            emittingLaser = true;

            GameObject laserPrefab = gr.objectPrefabDic["Laser"];
            GameObject newObject = null;

            if (gc.objectPools)
            {
                newObject = gc.poolsScene.SpawnObjectReal("Laser", laserPrefab, laserPosition);
            }
            else
            {
                newObject = (GameObject)Instantiate(laserPrefab, laserPosition, Quaternion.Euler(0, 0, 0));
            }

            ObjectReal newRO = newObject.GetComponent<ObjectReal>();
            newObject.name = "Laser (" + newRO.UID + ")";
            newRO.objectName = "Laser";
            newRO.owner = this.owner;
            newRO.startingChunk = this.startingChunk;
            newRO.startingPosition = newRO.transform.position;
            gc.spawnerMain.SetLighting(newRO);

            newRO.transform.parent = gc.objectRealsNest.transform;
            newRO.tr.localScale = laserScale;

            laser = newRO.GetComponent<Laser>();
            laser.laserScale = laserScale;
            laser.laserEmitter = this;
            laser.laserEmitter2 = otherLaserEmitter;

            // The light sprite is rotated 90 degrees for vertical beams. Both orientations flatten
            // it to a Y scale of 0.4.
            if (direction == "N" || direction == "S")
            {
                laser.lightSprite.transform.localEulerAngles = new Vector3(0, 0, 90);
                laser.lightSprite.transform.localScale = new Vector3(1, 0.4f, 1);
            }
            else
            {
                laser.lightSprite.transform.localEulerAngles = Vector3.zero;
                laser.lightSprite.transform.localScale = new Vector3(1, 0.4f, 1);
            }

            // The security type sets the beam colour and the tag that GraphUpdateScene applies to
            // the pathfinding graph. Every type except "MetalDetector" also registers the beam as
            // a danger.
            if (this.securityType == "Explosive")
            {
                laser.laserColor = Color.red;
                laser.SetColor();

                laser.GetComponent<GraphUpdateScene>().setTag = 3;

                gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
            }
            else if (this.securityType == "Trap")
            {
                laser.laserColor = Color.blue;
                laser.SetColor();

                laser.GetComponent<GraphUpdateScene>().setTag = 3;

                gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
            }
            else if (this.securityType == "Noise")
            {
                laser.laserColor = Color.yellow;
                laser.SetColor();

                laser.GetComponent<GraphUpdateScene>().setTag = 6;

                gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
            }
            else if (this.securityType == "MetalDetector")
            {
                laser.laserColor = Color.blue;
                laser.SetColor();

                laser.GetComponent<GraphUpdateScene>().setTag = 0;
            }

            if (gc.multiplayerMode && gc.serverPlayer)
            {
                if (gc.objectPools)
                {
                    NetworkServer.Spawn(laser.gameObject, laser.gameObject.GetComponent<NetworkIdentity>().assetId);
                }
                else
                {
                    NetworkServer.Spawn(laser.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Acts only on the original while a beam exists. It clears the emitting flag on both emitters
    /// and destroys the beam.
    /// </summary>
    public void LaserOff()
    {
        if (isOtherEmitter == false && laser != null)
        {
            emittingLaser = false;

            if (otherLaserEmitter != null && otherLaserEmitter.gameObject != null)
            {
                otherLaserEmitter.emittingLaser = false;
            }

            laser.DestroyMe();
        }
    }

    /// <summary>
    /// Trip caused by an agent or a thrown item, which is never a destruction.
    /// </summary>
    public void TripLaser(Agent myAgent, bool thrownItem)
    {
        TripLaser(myAgent, thrownItem, false);
    }

    /// <summary>
    /// destroyingLaser is true only when it comes from DestroyMe. Only then does a metal detector
    /// lose its beam; in every other case a metal detector stays up and can only sound the alarm.
    /// </summary>
    public void TripLaser(Agent myAgent, bool thrownItem, bool destroyingLaser)
    {
        if (this.emittingLaser == true)
        {
            if (gc.serverPlayer)
            {
                if (this.securityType == "MetalDetector")
                {
                    if (destroyingLaser)
                    {
                        gc.audioHandler.Play(laser, "TripLaser");
                        gc.spawnerMain.SpawnNoise(laser.tr.position, 4f, this, "Alarm", myAgent);
                        if (myAgent != null)
                        {
                            gc.OwnCheck(myAgent, laser.gameObject, "Security");
                        }

                        emittingLaser = false;
                        otherLaserEmitter.emittingLaser = false;
                        laser.DestroyMe();
                        graphUpdateScene.Apply();
                    }

                    if (myAgent != null)
                    {
                        // The alarm needs an agent who has weapons or is a non-local player, or a
                        // thrown item. The agent must also be outside the owner group (ownerID
                        // differs and is not 99) or from another chunk, and must not be a
                        // non-player enforcer in an "Arena" chunk.
                        if (myAgent.inventory.HasWeapons() || (!myAgent.localPlayer && myAgent.isPlayer != 0) || thrownItem)
                        {
                            if ((myAgent.ownerID != owner && myAgent.ownerID != 99) || myAgent.startingChunk != this.startingChunk)
                            {
                                if (startingChunkRealDescription != "Arena" || myAgent.enforcer == false || myAgent.isPlayer != 0)
                                {
                                    // The one-second cooldown and the original-only check stop a
                                    // single crossing from sounding the alarm repeatedly.
                                    if (justPlayedNoise == false && isOtherEmitter == false)
                                    {
                                        StartCoroutine(this.JustPlayedNoise());

                                        gc.audioHandler.Play(laser, "TripLaser");
                                        gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
                                        gc.spawnerMain.SpawnStateIndicator(otherLaserEmitter, "HighVolume");
                                        gc.spawnerMain.SpawnNoise(laser.tr.position, 4f, this, "Alarm", myAgent);

                                        if (myAgent != null)
                                        {
                                            gc.OwnCheck(myAgent, laser.gameObject, "Security");
                                        }

                                        // Under this level theme, the first alarm with no copBot
                                        // agent alive spawns an enforcer at the first object named
                                        // "Podium". If none matches, the variable holds the list's
                                        // last object, or null for an empty list.
                                        if (gc.levelTheme == 5)
                                        {
                                            bool foundOtherBot = false;

                                            for (int i = 0; i < gc.agentList.Count; i++)
                                            {
                                                if (gc.agentList[i].copBot)
                                                {
                                                    foundOtherBot = true;
                                                }
                                            }

                                            if (foundOtherBot == false)
                                            {
                                                ObjectReal podiumPrefab = null;

                                                for (int i = 0; i < gc.objectRealList.Count; i++)
                                                {
                                                    podiumPrefab = gc.objectRealList[i];
                                                    if (podiumPrefab.objectName == "Podium")
                                                    {
                                                        break;
                                                    }
                                                }

                                                gc.spawnerMain.SpawnEnforcer(myAgent, null, podiumPrefab, "MayorTrigger", this.tr.position);
                                                this.Say("CopBotsReleased");

                                                if (otherLaserEmitter.destroyed == false)
                                                {
                                                    otherLaserEmitter.Say("CopBotsReleased");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Every type except the metal detector loses its beam on the first trip,
                    // whoever causes it. Only the original destroys the beam and clears both
                    // flags.
                    if (isOtherEmitter == false)
                    {
                        gc.audioHandler.Play(laser, "TripLaser");
                        emittingLaser = false;
                        otherLaserEmitter.emittingLaser = false;
                        laser.DestroyMe();
                        graphUpdateScene.Apply();
                    }

                    // Both emitters are destroyed. emittingLaser was cleared just above, so the
                    // TripLaser call inside each DestroyMe returns at once instead of recursing.
                    if (securityType == "Explosive" && isOtherEmitter == false)
                    {
                        if (gc.serverPlayer)
                        {
                            otherLaserEmitter.DestroyMe();
                        }
                        DestroyMe();
                    }
                    else if (securityType == "Trap" && isOtherEmitter == false)
                    {
                        TrapOperate(myAgent);
                    }
                    else if (securityType == "Noise" && isOtherEmitter == false)
                    {
                        gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
                        gc.spawnerMain.SpawnStateIndicator(otherLaserEmitter, "HighVolume");
                        gc.spawnerMain.SpawnNoise(laser.tr.position, 4f, this, "Alarm", myAgent);
                        if (myAgent != null)
                        {
                            gc.OwnCheck(myAgent, laser.gameObject, "Security");
                        }
                    }
                }
            }
            else
            {
                // Clients ask the server to trip only for a known agent. A metal detector is
                // forwarded only for an armed agent, and other types clear the local flag first so
                // the trip is sent once.
                if (myAgent != null)
                {
                    if (securityType == "MetalDetector")
                    {
                        if (myAgent.inventory.HasWeapons())
                        {
                            myAgent.objectMult.ObjectAction(objectNetID, "TripLaser");
                        }
                    }
                    else
                    {
                        this.emittingLaser = false;
                        myAgent.objectMult.ObjectAction(objectNetID, "TripLaser");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps justPlayedNoise true for one second of game time.
    /// </summary>
    private System.Collections.IEnumerator JustPlayedNoise()
    {
        this.justPlayedNoise = true;

        yield return new WaitForSeconds(1);

        this.justPlayedNoise = false;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // Only a single hit of at least damageThreshold (5) destroys the emitter; smaller hits do
        // not add up here.
        if (damageAmount >= damageThreshold)
        {
            savedDamagerObject = damagerObject;
            DestroyMe();
        }
    }

    /// <summary>
    /// Destruction of either emitter trips the original's beam with destroyingLaser set, so even a
    /// metal detector sounds the alarm and drops its beam.
    /// </summary>
    public override void DestroyMe()
    {
        if (originalLaserEmitter != null)
        {
            originalLaserEmitter.TripLaser(lastHitByAgent, false, true);
        }
        else
        { 
            this.TripLaser(lastHitByAgent, false, true);
        }

        base.DestroyMe();
    }

    public override void DestroyMe3()
    {
        // The spawnedExplosion flag limits this to one explosion per emitter. The partner also has
        // "Explosive" copied in, so each emitter of an explosive pair can spawn its own.
        if (securityType == "Explosive" && gc.serverPlayer == true && spawnedExplosion == false)
        {
            spawnedExplosion = true;
            gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Normal", false, -1, false, FindMustSpawnExplosionOnClients(savedDamagerObject));
        }
    }
}
