/*
 * Runs a wall-mounted security camera that sweeps back and forth, draws particle beams showing
 * what it watches, and raises alarms when agents it targets come into view. Awake or RecycleAwake
 * fill the per-beam lists in SetVars. Start and the StartLate coroutine then wait for level setup,
 * place and orient the camera against its wall, and on the server link it to nearby turrets and
 * start the MyUpdate detection loop. MyUpdate scans agents about every 0.1 seconds and drives
 * alarms, turret registration and beam effect changes, while ObjectUpdate turns the camera and
 * reshapes one beam at a time. The server decides state and mirrors it to clients through
 * ObjectAction messages, and clients forward their button presses to the server the same way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using UnityEngine.UI;
using Rewired;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// Beam data is kept in parallel lists indexed by beam number, so index i in each list refers to
/// the same beam. SetVars fills beam, beamDirHelper, beamMovement and beamDirection once.
/// SpawnParticles fills particles, particlesTr and particleSystems, and RemoveParticles empties
/// them.
/// </summary>
public class SecurityCam : ObjectReal {
    
    public Agent opponent;
    public int stage;
    public float timeToNextStage;
    /// <summary>
    /// Rebuilt from scratch on every MyUpdate pass on the server. Its count drives alarms, turret
    /// registration and the choice of beam effect in SpawnParticles.
    /// </summary>
    public List<Agent> agentsInView = new List<Agent>();
    public LayerMask myLayerMaskEfficient;
    /// <summary>
    /// Fixed buffer of 20 reused by RaycastNonAlloc in FindStoppingPoint, so a beam ray reports at
    /// most 20 hits and no array is allocated per ray.
    /// </summary>
    private RaycastHit2D[] hitsAlloc; // With Allocation
    /// <summary>
    /// SetVars sets this to 4. SetupBeams and RotateParticles also have cases for 8 beams. The
    /// child transforms Beam0 up to Beam(numBeams-1) must exist for the count in use.
    /// </summary>
    public int numBeams;
    public List<Turret> turrets = new List<Turret>();
    public List<GameObject> particles = new List<GameObject>();
    public List<Transform> particlesTr = new List<Transform>();
    public List<ParticleSystem> particleSystems = new List<ParticleSystem>();
    public List<Transform> beam = new List<Transform>();
    public List<Transform> beamDirHelper = new List<Transform>();
    public List<Movement> beamMovement = new List<Movement>();
    public List<int> beamDirection = new List<int>();
    public bool rotatingCamera = false;

    public string targets { // Owners, NonOwners, Allies, Enemies, Everyone
        get { return ora.objectString1; }
        set { ora.NetworkobjectString1 = value; }
    }

    public string securityType { // Turret, Noise
        get { return ora.objectString2; }
        set { ora.NetworkobjectString2 = value; }
    }

    /// <summary>
    /// Z angle in degrees of the camera's centre direction after wall placement, read from
    /// eulerAngles so it lies in 0..360. The sweep runs from 45 degrees below it to 45 degrees
    /// above it.
    /// </summary>
    public float initialRotation {
        get { return ora.objectFloat1; }
        set { ora.NetworkobjectFloat1 = value; }
    }

    /// <summary>
    /// Sweep state used by RotateCamera: 0 turning down, 1 pausing at the low end, 2 turning up, 3
    /// pausing at the high end. Only the server advances it.
    /// </summary>
    public int cameraTurningState
    {
        get { return ora.objectInt1; }
        set { ora.objectInt1 = value; }
    }

    /// <summary>
    /// Remembers whether the previous MyUpdate pass saw anyone, so beam particles are respawned
    /// only when that changes.
    /// </summary>
    private bool agentsPreviouslyInView = false;
    /// <summary>
    /// Seconds until the next alarm may sound. It is set to 1 after an alarm and counted down in
    /// ObjectUpdate. It is zeroed when nobody is seen, so a fresh sighting alarms at once.
    /// </summary>
    public float countdownToNoise = 0f;
    /// <summary>
    /// Agents closer than this to the camera are not detected, and the beam particles start this
    /// far out from the camera.
    /// </summary>
    public float blindSpotDistance = 0.96f;
    /// <summary>
    /// Client-side copy of whether the server sees anyone. It is set from the Yes/No string in
    /// RemoveThenSpawnParticles and used to pick the beam effect.
    /// </summary>
    public bool spottedSomeone = false;
    /// <summary>
    /// Current sweep angle, written to the transform by RotateCamera on each update.
    /// </summary>
    public float zRot = 0f;
    /// <summary>
    /// Time spent so far in a pause state of the sweep. It resets to zero when the pause ends.
    /// </summary>
    public float pauseTime = 0f;
    public bool rogueVisionOn = false;
    public LayerMask myLayerMask;
    /// <summary>
    /// Output of FindStoppingPoint: the hit distance of the accepted blocker, or 9 when nothing
    /// blocked the ray.
    /// </summary>
    public float stoppingPointDistance = 0f;
    /// <summary>
    /// Update counter in ObjectUpdate that selects which single beam is reshaped on a given update.
    /// </summary>
    private int particleShapeTimer = 0;

    /// <summary>
    /// Sets the defaults shared by first creation and by recycling. It also resolves the child
    /// transforms Beam0, Beam1 and so on, together with each one's BeamDirHelper child and Movement
    /// component.
    /// </summary>
    public void SetVars () {
        // Base Vars
        numBeams = 4;
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        noShadow = true;
        hackable = true;
        attachedToWall = true;
        hazardType = "NoFlee";
        timeToNextStage = 3f;
        hitsAlloc = new RaycastHit2D[20];
        damageThreshold = 15;
        blindSpotDistance = 0.96f;
        // Tutorial levels turn off the special spawn chance, and all other level types keep it on.
        if (gc.levelType == "Tutorial")
        {
            spawnChanceSpecial = false;
        }
        else
        {
            spawnChanceSpecial = true;
        }

        // Appends rather than replaces, so the lists must start empty. RevertAllVars supplies
        // fresh lists before RecycleAwake calls this again.
        for (int i = 0; i < numBeams; i++)
        {
            beam.Add(tr.Find("Beam" + i));
            beamDirHelper.Add(beam[i].Find("BeamDirHelper"));
            beamMovement.Add(beam[i].GetComponent<Movement>());
            beamDirection.Add(0);
        }
        rotatingCamera = true;
        electronic = true;
        aimAtObject = true;
        attractAutoAim = true;
        hasUpdate = true;
    }

    /// <summary>
    /// Returns the camera to a blank state for reuse from a pool. RemoveParticles runs before the
    /// particle lists are replaced, so the old effects are stopped through the lists that still
    /// hold them. Coroutines such as MyUpdate are stopped at the end.
    /// </summary>
    public override void RevertAllVars () {
        base.RevertAllVars();
        RemoveParticles(false, false);
        opponent = null;
        stage = 0;
        agentsInView = new List<Agent>();
        turrets = new List<Turret>();
        particles = new List<GameObject>();
        particlesTr = new List<Transform>();
        particleSystems = new List<ParticleSystem>();
        beam = new List<Transform>();
        beamDirHelper = new List<Transform>();
        beamMovement = new List<Movement>();
        beamDirection = new List<int>();
        initialRotation = 0f;
        securityType = "";
        agentsPreviouslyInView = false;
        countdownToNoise = 0f;
        spottedSomeone = false;
        cameraTurningState = 0;
        zRot = 0f;
        pauseTime = 0f;
        rogueVisionOn = false;
        stoppingPointDistance = 0f;
        StopAllCoroutines();
    }

    /// <summary>
    /// Initial setup on creation. RecycleAwake does the same for pooled reuse, so both paths get
    /// identical defaults from SetVars.
    /// </summary>
    protected override void Awake () {
        base.Awake();
        SetVars();
    }

    public override void RecycleAwake () {
        base.RecycleAwake();
        SetVars();
    }

    /// <summary>
    /// On the server, the camera starts out targeting NonOwners. The server removes a camera placed
    /// on a conveyor belt or hole tile before any other setup. Otherwise, the remaining setup waits
    /// in StartLate.
    /// </summary>
    protected override void Start() {
        base.Start();
        if (gc.serverPlayer)
        {
            targets = "NonOwners";
        }
        TileData curTileData = gc.tileInfo.GetTileData(tr.position);
        if (curTileData.conveyorBelt || curTileData.hole)
        {
            if (gc.serverPlayer)
            {
                RemoveMe();
                return;
            }
        }
        StartCoroutine(StartLate());
    }

    /// <summary>
    /// Polls each frame until the level loader reports startedSetupMore, then sizes the hitbox and
    /// beams. The server branch picks Noise or Turret mode, finds linked turrets, starts MyUpdate
    /// and orients the camera against its wall. A client instead sets its angle from
    /// initialRotation and cameraTurningState. Both paths end by caching curPosition, the point
    /// that later beam raycasts start from.
    /// </summary>
    IEnumerator StartLate ()
    {
        while (!gc.loadLevel.startedSetupMore)
        {
            yield return null;
        }
        objectHitbox.offset = new Vector2(0.16f, 0f);
        objectHitbox.size = new Vector2(0.80f, 0.80f);
        SetupBeams();
        // A camera defaults to Noise. It becomes Turret only if some Turret shares its extraVar
        // and also shares either its starting chunk or the same nonzero starting sector.
        if (gc.serverPlayer)
        {
            securityType = "Noise";
            foreach (ObjectReal ore in gc.objectRealList)
            {
                if (ore.objectName == "Turret")
                {
                    if (ore.startingChunk == startingChunk || (ore.startingSector == startingSector && startingSector != 0))
                    {
                        if (ore.extraVar == extraVar)
                        {
                            securityType = "Turret";
                            break;
                        }
                    }
                }
            }
            if (gc.serverPlayer)
            {
                MakeFunctional();
            }
            StartCoroutine(SpawnObjectAgentAtStart());
            // Find turrets
            for (int i = 0; i < gc.objectRealList.Count; i++)
            {
                if (gc.objectRealList[i].objectName == "Turret")
                {
                    if (gc.objectRealList[i].startingChunk == startingChunk || (gc.objectRealList[i].startingSector == startingSector && startingSector != 0))
                    {
                        if (gc.objectRealList[i].extraVar == extraVar)
                        {
                            turrets.Add((Turret)gc.objectRealList[i]);
                        }
                    }
                }
            }
            StartCoroutine(MyUpdate());

            int curX = 0;
            int curY = 0;
            // Looks up the wall tile index 0.16 units below the camera. The neighbours at curX-1
            // and curX+1 decide corner placement for N and S walls.
            gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(tr.position.x, tr.position.y - 0.16f), out curX, out curY);
            // Determine Relative Direction
            switch(direction)
            {
                case "N":
                    tr.rotation = Quaternion.Euler(0, 0, 90);
                    if (gc.tileInfo.tileArray[curX - 1, curY].wallMaterial != TileData.wallMaterialType.None)
                    {
                        tr.rotation = Quaternion.Euler(0, 0, 45);
                        tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y - 0.16f, tr.position.z);
                    }
                    else if (gc.tileInfo.tileArray[curX + 1, curY].wallMaterial != TileData.wallMaterialType.None)
                    {
                        tr.rotation = Quaternion.Euler(0, 0, 135);
                        tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y - 0.16f, tr.position.z);
                    }
                    else
                    {
                        tr.position = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
                    }
                    break;
                case "S":
                    tr.rotation = Quaternion.Euler(0, 0, 270);
                    if (gc.tileInfo.tileArray[curX - 1, curY].wallMaterial != TileData.wallMaterialType.None)
                    {
                        tr.rotation = Quaternion.Euler(0, 0, 315);
                        tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y + 0.14f, tr.position.z);
                    }
                    else if (gc.tileInfo.tileArray[curX + 1, curY].wallMaterial != TileData.wallMaterialType.None)
                    {
                        tr.rotation = Quaternion.Euler(0, 0, 225);
                        tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y + 0.14f, tr.position.z);
                    }
                    else
                    {
                        tr.position = new Vector3(tr.position.x, tr.position.y + 0.14f, tr.position.z);
                    }
                    break;
                case "E":
                    tr.rotation = Quaternion.Euler(0, 0, 0);
                    tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y, tr.position.z);
                    break;
                case "W":
                    tr.rotation = Quaternion.Euler(0, 0, 180);
                    tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y, tr.position.z);
                    break;
            }

            // Only the server records the facing as initialRotation. Clients read that value in
            // the else branch below.
            if (gc.serverPlayer)
            {
                initialRotation = tr.eulerAngles.z;
            }
            // zRot is captured before the +45 offset below. The first RotateCamera call writes
            // zRot back, so the sweep proceeds from initialRotation.
            zRot = tr.eulerAngles.z;
            if (rotatingCamera)
            {
                tr.rotation = Quaternion.Euler(0, 0, initialRotation + 45f);
            }
            else
            {
                // A camera that does not rotate keeps its sprite at a world angle of 0.
                spr.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
        else
        {
            // Clients place the camera at the end of the sweep that the current state is heading
            // to or pausing at: the low end for states 0 and 1, the high end for states 2 and 3.
            if (cameraTurningState == 0 || cameraTurningState == 1)
            {
                tr.eulerAngles = new Vector3(0, 0, initialRotation - 45f);
            }
            else
            {
                tr.eulerAngles = new Vector3(0, 0, initialRotation + 45f);
            }
            zRot = tr.eulerAngles.z;
        }

        curPosition = tr.position;
        // The RogueVision challenge makes ObjectUpdate skip beam drawing until rogueVisionSeen
        // becomes true.
        if (gc.challenges.Contains("RogueVision"))
        {
            rogueVisionOn = true;
        }
        SetTileOwner();
    }

    /// <summary>
    /// Handles close interaction with an unbroken camera. An agent with the NoTechSkill trait is
    /// refused with dialogue, and any other agent gets the buttons from DetermineButtons.
    /// </summary>
    public override void Interact (Agent agent) {
        base.Interact(agent);
        if (!isBroken())
        {
            if (interactingAgent.statusEffects.hasTrait("NoTechSkill"))
            {
                interactingAgent.SayDialogue("CantUseTech");
                StopInteraction();
            }
            else
            {
                ShowObjectButtons();
            }
        }
    }

    /// <summary>
    /// Remote interaction goes straight to hacking. The menu that follows comes from the
    /// interactingFar branch of DetermineButtons.
    /// </summary>
    public override void InteractFar (Agent agent) {
        base.InteractFar(agent);
        HackObject(agent);
    }

    /// <summary>
    /// Called when an operating bar completes. For the close TurningOffSecurityCam bar it rolls
    /// FindDisarmPercentage(true). On success, the server disables the camera directly and a client
    /// asks the server to do so. On failure, FailToDisable raises the alarm.
    /// </summary>
    public override void FinishedOperating () {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
        else
        {
            if (operatingBarType == "TurningOffSecurityCam")
            {
                if (gc.percentChance(FindDisarmPercentage(true)))
                {
                    if (gc.serverPlayer)
                    {
                        MakeNonFunctional(null);
                    }
                    else
                    {
                        interactingAgent.objectMult.ObjectAction(objectNetID, "TurnCameraOff");
                    }
                    StopInteraction();
                }
                else
                {
                    FailToDisable();
                    StopInteraction();
                }
            }
        }
    }

    /// <summary>
    /// buttons and buttonsExtra are parallel lists, so every Add to one is paired with an Add to
    /// the other, and the extra text " *" marks the current targets setting. Remote agents get
    /// on/off and the three capture modes. A Hacker using the special ability, or an agent with
    /// HacksBlowUpObjects, also gets HackExplode. Close agents only get the disarm attempt, shown
    /// with its chance.
    /// </summary>
    public override void DetermineButtons () {
        base.DetermineButtons();
        if (interactingAgent.interactionHelper.interactingFar)
        {
            if (functional)
            {
                buttons.Add("TurnCameraOff");
            }
            else
            {
                buttons.Add("TurnCameraOn");
            }
            buttonsExtra.Add("");
            buttons.Add("CamerasCaptureOwners");
            if (targets == "Owners")
            {
                buttonsExtra.Add(" *");
            }
            else
            {
                buttonsExtra.Add("");
            }
            buttons.Add("CamerasCaptureNonOwners");
            if (targets == "NonOwners")
            {
                buttonsExtra.Add(" *");
            }
            else
            {
                buttonsExtra.Add("");
            }
            buttons.Add("CamerasCaptureEveryone");
            if (targets == "Everyone")
            {
                buttonsExtra.Add(" *");
            }
            else
            {
                buttonsExtra.Add("");
            }
            if ((interactingAgent.oma.superSpecialAbility && interactingAgent.agentName == "Hacker") || interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects"))
            {
                buttons.Add("HackExplode");
                buttonsExtra.Add("");
            }
        }
        else // INTERACTING CLOSE
        {
            buttons.Add("AttemptTurnOffSecurityCam");
            // Passes false here for display, while FinishedOperating passes true when actually
            // rolling.
            buttonsExtra.Add(" (" + FindDisarmPercentage(false) + "%)");
        }
    }

    /// <summary>
    /// Presses on the server change state directly. On a client, the targets and TurnCameraOn
    /// presses update locally and also send the same action name, which ObjectAction applies on the
    /// server. TurnCameraOff on a client only sends the request.
    /// </summary>
    public override void PressedButton (string buttonText, int buttonPrice) {
        base.PressedButton(buttonText, buttonPrice);
        switch (buttonText) {
            case "TurnCameraOff":
                if (gc.serverPlayer)
                {
                    MakeNonFunctional(null);
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurnCameraOff");
                }
                RefreshButtons();
                break;
            case "TurnCameraOn":
                MakeFunctional();
                if (!gc.serverPlayer)
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurnCameraOn");
                }
                RefreshButtons();
                break;
            case "CamerasCaptureEveryone":
                targets = "Everyone";
                if (!gc.serverPlayer)
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureEveryone");
                }
                RefreshButtons();
                break;
            case "CamerasCaptureAllies":
                targets = "Allies";
                if (!gc.serverPlayer)
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureAllies");
                }
                RefreshButtons();
                break;
            case "CamerasCaptureEnemies":
                targets = "Enemies";
                if (!gc.serverPlayer)
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureEnemies");
                }
                RefreshButtons();
                break;
            case "CamerasCaptureOwners":
                targets = "Owners";
                if (!gc.serverPlayer)
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureOwners");
                }
                RefreshButtons();
                break;
            case "CamerasCaptureNonOwners":
                targets = "NonOwners";
                if (!gc.serverPlayer)
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "CamerasCaptureNonOwners");
                }
                RefreshButtons();
                break;
            case "AttemptTurnOffSecurityCam":
                // Starts a two-second operating bar. FinishedOperating resolves the outcome by its
                // TurningOffSecurityCam bar type.
                StartCoroutine(Operating(interactingAgent, null, 2f, true, "TurningOffSecurityCam"));
                break;
            // Any button not listed here ends the interaction.
            default:
                StopInteraction();
                break;
        }
    }

    /// <summary>
    /// Applies actions received over the network: a client's request on the server, or the server's
    /// particle updates on a client. The particle cases set functional first, so a client's flag
    /// matches the server's. When noMoreObjectActions is set, the switch is skipped for this call,
    /// and the flag is cleared afterwards either way.
    /// </summary>
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject) {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        if (!noMoreObjectActions)
        {
            switch (myAction) {
                case "TurnCameraOff":
                    MakeNonFunctional(null);
                    break;
                case "TurnCameraOn":
                    MakeFunctional();
                    break;
                case "CamerasCaptureEveryone":
                    targets = "Everyone";
                    break;
                case "CamerasCaptureAllies":
                    targets = "Allies";
                    break;
                case "CamerasCaptureEnemies":
                    targets = "Enemies";
                    break;
                case "CamerasCaptureOwners":
                    targets = "Owners";
                    break;
                case "CamerasCaptureNonOwners":
                    targets = "NonOwners";
                    break;
                case "FailToDisable":
                    FailToDisable();
                    break;
                case "SpawnParticles":
                    functional = true;
                    SpawnParticles(false);
                    break;
                case "RemoveParticles":
                    functional = false;
                    RemoveParticles(true, false);
                    break;
                case "RemoveThenSpawnParticles":
                    functional = true;
                    RemoveThenSpawnParticles(extraString);
                    break;
                default:
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    /// <summary>
    /// On the server, a failed disarm runs ChangeDoorTags and plays the spot sound. It also shows a
    /// HighVolume indicator, makes an Alarm noise at the interacting agent's position and reports
    /// that agent through OwnCheck under Security. A client forwards the action so the server runs
    /// the same code.
    /// </summary>
    public void FailToDisable () {
        if (gc.serverPlayer)
        {
            ChangeDoorTags();
            if (!gc.cinematic)
            {
                gc.audioHandler.Play(this, "SecurityCamSpot");
            }
            gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
            gc.spawnerMain.SpawnNoise(interactingAgent.tr.position, 4f, this, "Alarm", interactingAgent);
            gc.OwnCheck(interactingAgent, gameObject, "Security", 0);
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "FailToDisable");
        }
    }

    /// <summary>
    /// Flips between the two states through the guarded Make methods, so SwitchOn or SwitchOff runs
    /// once per flip.
    /// </summary>
    public void ToggleFunctional () {
        if (functional)
        {
            MakeNonFunctional(null);
        }
        else
        {
            MakeFunctional();
        }
    }

    public void SwitchOn () {
        SpawnParticles(false);
    }

    /// <summary>
    /// Tears down what an active camera maintains. It fades the beams, stops the turning sound and
    /// forgets the agents it saw. It also unregisters from every linked turret and clears each
    /// turret's opponent.
    /// </summary>
    public void SwitchOff () {
        RemoveParticles(true, false);
        gc.audioHandler.Stop(this, "SecurityCamTurn");
        agentsInView.Clear();
        for (int i = 0; i < turrets.Count; i++)
        {
            turrets[i].opponent = null;
            turrets[i].camerasViewing.Remove(UID);
            turrets[i].camerasViewingReal.Remove(this);
        }
    }

    /// <summary>
    /// base.MakeFunctional runs first. The functional check then makes repeated calls harmless,
    /// because SwitchOn runs only on a change from off to on.
    /// </summary>
    public override void MakeFunctional () {
        base.MakeFunctional();
        if (!functional)
        {
            functional = true;
            SwitchOn();
        }
    }

    /// <summary>
    /// Mirror of MakeFunctional: SwitchOff runs only when the camera was on.
    /// </summary>
    public override void MakeNonFunctional (PlayfieldObject damagerObject) {
        base.MakeNonFunctional(damagerObject);
        if (functional)
        {
            functional = false;
            SwitchOff();
        }
    }

    /// <summary>
    /// The base chance is 100 with TechExpert and 50 otherwise. It passes through DetermineLuck
    /// with the SecurityCam key, which can adjust it, and the result is used as a percentage.
    /// </summary>
    public int FindDisarmPercentage (bool doingCalculation) {
        if (interactingAgent.statusEffects.hasTrait("TechExpert"))
        {
            return interactingAgent.DetermineLuck(100, "SecurityCam", doingCalculation);
        }
        else
        {
            return interactingAgent.DetermineLuck(50, "SecurityCam", doingCalculation);
        }
    }

    /// <summary>
    /// Any single hit of at least damageThreshold, 15 from SetVars, destroys the camera outright.
    /// For example, 14 damage does not destroy it and 15 does.
    /// </summary>
    public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount) {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    /// <summary>
    /// An object counts as seen only if two tests pass. The angle between the camera's facing
    /// (tr.right) and the direction to the object must be under 25 degrees, which gives a 50-degree
    /// cone. A linecast on myLayerMaskEfficient must also hit nothing between them. The caller
    /// checks the distance range.
    /// </summary>
    public bool HasLOSObjectNormal (PlayfieldObject playfieldObject, float myDist) {
        Vector2 playObjDirection = playfieldObject.tr.position - tr.position;
        float fov = Vector2.Angle(playObjDirection, tr.right);
        if (fov < 25f)
        {
            if (Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskEfficient))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Casts a ray of up to 9 units from curPosition along the beam's direction. The direction
    /// comes from the beam's BeamDirHelper, placed blindSpotDistance along the beam's local y axis.
    /// The result is the transform position of the accepted blocker's collider, or Vector2.zero
    /// when nothing blocks, with the distance left in stoppingPointDistance.
    /// </summary>
    public Vector2 FindStoppingPoint (int beamNum) {
        Vector2 relativeDirection = Vector2.zero;
        beamDirHelper[beamNum].localPosition = new Vector3(0f, blindSpotDistance, 0f);
        relativeDirection = beamDirHelper[beamNum].position - tr.position;
        int Hits = Physics2D.RaycastNonAlloc(curPosition, relativeDirection.normalized, hitsAlloc, 9f, myLayerMask);
        float shortestDistance = 9f;
        Vector2 stoppingPoint = Vector2.zero;
        for (int i = 0; i < Hits; i++)
        {
            RaycastHit2D curHit = hitsAlloc[i];
            if (curHit.collider.CompareTag("Wall"))
            {
                Vector3 pointHit = curHit.collider.transform.position;
                if (Vector2.Distance(curPosition, pointHit) < shortestDistance)
                {
                    shortestDistance = curHit.distance;
                    stoppingPoint = pointHit;
                }
            }
            else if (curHit.collider.CompareTag("ObjectRealSprite"))
            {
                bool isCounted = false;
                // The sprite collider may sit one or two levels below its ObjectReal, so the
                // grandparent is tried when the parent has none.
                ObjectReal ore = curHit.collider.transform.parent.GetComponent<ObjectReal>();
                if (ore == null)
                {
                    ore = curHit.collider.transform.parent.transform.parent.GetComponent<ObjectReal>();
                }
                // A door blocks only while its sprite renderer is enabled. Windows always block,
                // and any other object blocks only when blocksView is set.
                if ((ore.objectName == "Door" && ore.objectSprite.meshRenderer.enabled == true) || ore.objectName == "Window" || ore.blocksView == true)
                {
                    isCounted = true;
                }
                Vector3 pointHit = curHit.collider.transform.position;
                if (isCounted && Vector2.Distance(curPosition, pointHit) < shortestDistance)
                {
                    shortestDistance = curHit.distance;
                    stoppingPoint = pointHit;
                }
            }
        }
        stoppingPointDistance = shortestDistance;
        return stoppingPoint;
    }

    /// <summary>
    /// Gives the beams starting local angles around 270, which points a beam along the camera's
    /// facing. Beams 0 and 1 start 25 degrees to either side. RotateParticles overwrites these
    /// angles as it animates each beam.
    /// </summary>
    public void SetupBeams () {
        beam[0].localRotation = Quaternion.Euler(0, 0, 245f);
        beam[1].localRotation = Quaternion.Euler(0, 0, 295f);
        if (numBeams == 4) {
            beam[2].localRotation = Quaternion.Euler(0, 0, 270f);
            beam[3].localRotation = Quaternion.Euler(0, 0, 270f);
        }
        if (numBeams == 8) {
            beam[4].localRotation = Quaternion.Euler(0, 0, 270f - 12.5f);
            beam[5].localRotation = Quaternion.Euler(0, 0, 270f + 12.5f);
            beam[6].localRotation = Quaternion.Euler(0, 0, 270f - 37.5f);
            beam[7].localRotation = Quaternion.Euler(0, 0, 270f + 37.5f);
        }
    }

    /// <summary>
    /// Creates one particle effect per beam, but only when none exist. The server announces this to
    /// clients unless removingFirst is set, in which case RemoveThenSpawnParticles has already sent
    /// its own message. Each effect starts with zero emission and zero length until
    /// FindParticleShape sizes it.
    /// </summary>
    public void SpawnParticles (bool removingFirst) {
        if (particles.Count == 0)
        {
            if (gc.serverPlayer && !removingFirst)
            {
                gc.playerAgent.objectMult.ObjectAction(objectNetID, "SpawnParticles");
            }
            for (int i = 0; i < numBeams; i++)
            {
                GameObject curParticles = null;
                // && binds tighter than ||, so this reads as (server and nobody in view) or
                // (client and nothing spotted). In that case the calm SecurityCamBeam2 effect is
                // used, and otherwise the alert SecurityCamBeam effect.
                if (gc.serverPlayer == true && agentsInView.Count == 0 || gc.serverPlayer == false && spottedSomeone == false)
                {
                    if (securityType == "Turret")
                    {
                        curParticles = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam2", tr.position, tr.eulerAngles.z);
                    }
                    else if (securityType == "Noise")
                    {
                        curParticles = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam2", tr.position, tr.eulerAngles.z);
                    }
                }
                else
                {
                    curParticles = gc.spawnerMain.SpawnParticleEffect("SecurityCamBeam", tr.position, tr.eulerAngles.z);
                }
                // Parenting the effect under its beam makes it follow that beam's rotation and
                // scale.
                curParticles.transform.parent = beam[i];
                curParticles.transform.localPosition = new Vector3(0, 0.16f, 0);
                curParticles.transform.localRotation = Quaternion.Euler(270f, 90f, 0f);
                curParticles.transform.localScale = Vector3.one;
                ParticleSystem.EmissionModule myEmittingModule = curParticles.GetComponent<ParticleSystem>().emission;
                myEmittingModule.rateOverTime = 0f; // This sets particle spawn rate
                ParticleSystem.ShapeModule myParticleShapeModule = curParticles.GetComponent<ParticleSystem>().shape;
                myParticleShapeModule.length = 0f; // This sets shape length
                particles.Add(curParticles);
                particlesTr.Add(curParticles.transform);
                particleSystems.Add(curParticles.GetComponent<ParticleSystem>());
            }
        }
    }

    /// <summary>
    /// Stops every beam effect and empties the three particle lists. The server announces the
    /// removal unless a respawn follows at once or the level is transitioning. During a transition,
    /// the effects are recycled immediately.
    /// </summary>
    public void RemoveParticles (bool fadeParticles, bool spawningDirectlyAfter) {
        if (particles.Count > 0)
        {
            if (gc.serverPlayer && (spawningDirectlyAfter == false) && !gc.levelTransitioning)
            {
                gc.playerAgent.objectMult.ObjectAction(objectNetID, "RemoveParticles");
            }
            // Indexes up to numBeams, relying on SpawnParticles having created exactly numBeams
            // entries.
            for (int i = 0; i < numBeams; i++)
            {
                particleSystems[i].Stop();
                if (gc.levelTransitioning)
                {
                    particleSystems[i].gameObject.Recycle();
                }
                if (fadeParticles)
                {
                    StartCoroutine(RemoveParticlesDelayed(particles[i]));
                }
            }
            particles.Clear();
            particlesTr.Clear();
            particleSystems.Clear();
        }
    }

    /// <summary>
    /// Swaps every beam to the effect that matches the current sighting state. The server sends Yes
    /// or No depending on agentsInView, and a client stores the received value in spottedSomeone
    /// before respawning. The removal and spawn both pass flags that suppress their own messages,
    /// so only this one message is sent.
    /// </summary>
    public void RemoveThenSpawnParticles (string attackOrNoClient) {
        if (gc.serverPlayer)
        {
            if (agentsInView.Count > 0)
            {
                gc.playerAgent.objectMult.ObjectAction(objectNetID, "RemoveThenSpawnParticles", "Yes");
            }
            else
            {
                gc.playerAgent.objectMult.ObjectAction(objectNetID, "RemoveThenSpawnParticles", "No");
            }
        }
        else
        {
            if (attackOrNoClient == "Yes")
            {
                spottedSomeone = true;
            }
            else
            {
                spottedSomeone = false;
            }
        }
        RemoveParticles(false, true);
        SpawnParticles(true);
    }

    IEnumerator RemoveParticlesDelayed (GameObject myParticles) {
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Turns the camera off and clears the tracked effects. It also stops and recycles the child at
    /// index 1 of each beam. Any exception, for instance from a beam with fewer than two children,
    /// is swallowed so every beam is still tried.
    /// </summary>
    public void RemoveAllParticles () {
        functional = false;
        RemoveParticles(false, false);
        for (int i = 0; i < beam.Count; i++)
        {
            try
            {
                Transform curParticles = beam[i].GetChild(1);
                if (curParticles != null)
                {
                    ParticleSystem curComp = curParticles.GetComponent<ParticleSystem>();
                    curComp.Stop();
                    curComp.gameObject.Recycle();
                }
            }
            catch {}
        }
    }

    /// <summary>
    /// Runs a four-state sweep at 20 degrees per second: down to initialRotation - 45, a 2-second
    /// pause, up to initialRotation + 45, then another pause. A full 90-degree turn takes 4.5
    /// seconds. Clients move zRot and clamp it at the ends, but only the server changes state, runs
    /// the pause timers and starts the turning sound. Reaching either end stops the sound.
    /// </summary>
    public void RotateCamera () {
        Vector3 curLocalEulerAngles = tr.localEulerAngles;
        if (cameraTurningState == 0)
        {
            zRot -= 20f * Time.deltaTime;
            if (zRot <= initialRotation - 45f)
            {
                zRot = initialRotation - 45f;
                gc.audioHandler.Stop(this, "SecurityCamTurn");
                if (gc.serverPlayer)
                {
                    cameraTurningState = 1;
                }
            }
        }
        else if (cameraTurningState == 1)
        {
            if (gc.serverPlayer)
            {
                pauseTime += Time.deltaTime;
                if (pauseTime >= 2f)
                {
                    pauseTime = 0f;
                    if (!gc.cinematic)
                    {
                        gc.audioHandler.Play(this, "SecurityCamTurn");
                    }
                    cameraTurningState = 2;
                }
            }
        }
        else if (cameraTurningState == 2)
        {
            zRot += 20f * Time.deltaTime;
            if (zRot >= initialRotation + 45f)
            {
                zRot = initialRotation + 45f;
                gc.audioHandler.Stop(this, "SecurityCamTurn");
                if (gc.serverPlayer)
                {
                    cameraTurningState = 3;
                }
            }
        }
        else if (cameraTurningState == 3)
        {
            if (gc.serverPlayer)
            {
                pauseTime += Time.deltaTime;
                if (pauseTime >= 2f)
                {
                    pauseTime = 0f;
                    if (!gc.cinematic)
                    {
                        gc.audioHandler.Play(this, "SecurityCamTurn");
                    }
                    cameraTurningState = 0;
                }
            }
        }
        // Only z is replaced, so the transform keeps its x and y local angles.
        curLocalEulerAngles = new Vector3(curLocalEulerAngles.x, curLocalEulerAngles.y, zRot);
        tr.localEulerAngles = curLocalEulerAngles;
    }

    /// <summary>
    /// Swings beam i around 270 by up to 25 degrees (50/2), following a sine at 5 radians per
    /// second, about 1.26 seconds per cycle. Each odd beam mirrors the even beam before it, and the
    /// pairs use phase offsets 0, 1.5, 0.75 and 2.25. For example, at sin = 1, beam 0 sits at 295
    /// and beam 1 at 245. realtimeSinceStartup makes the motion independent of time scale.
    /// </summary>
    public void RotateParticles (int i) {
        Transform curBeam = beam[i];
        Vector3 curEulerAngles = curBeam.localEulerAngles;
        float zRotation = 0f;
        float rotFreq = 5f;
        switch (i) {
            case 0:
                zRotation = 270f + Mathf.Sin(rotFreq * Time.realtimeSinceStartup) * 50f/2f;
                break;
            case 1:
                zRotation = 270f - Mathf.Sin(rotFreq * Time.realtimeSinceStartup) * 50f/2f;
                break;
            case 2:
                zRotation = 270f + Mathf.Sin(rotFreq * Time.realtimeSinceStartup + 1.5f) * 50f/2f;
                break;
            case 3:
                zRotation = 270f - Mathf.Sin(rotFreq * Time.realtimeSinceStartup + 1.5f) * 50f/2f;
                break;
            case 4:
                zRotation = 270f + Mathf.Sin(rotFreq * Time.realtimeSinceStartup + .75f) * 50f/2f;
                break;
            case 5:
                zRotation = 270f - Mathf.Sin(rotFreq * Time.realtimeSinceStartup + .75f) * 50f/2f;
                break;
            case 6:
                zRotation = 270f + Mathf.Sin(rotFreq * Time.realtimeSinceStartup + 2.25f) * 50f/2f;
                break;
            case 7:
                zRotation = 270f - Mathf.Sin(rotFreq * Time.realtimeSinceStartup + 2.25f) * 50f/2f;
                break;
        }
        curEulerAngles = new Vector3(0, 0, zRotation);
        curBeam.localEulerAngles = curEulerAngles;
    }

    /// <summary>
    /// Re-anchors beam i at curPosition and fits it to the blocker found by FindStoppingPoint. With
    /// a blocker 4 units away, the y scale is 2, emission is 200 per second and the shape length is
    /// 4 - 0.96 = 3.04. With no blocker, the full 9-unit range gives a scale of 4.5, emission of
    /// 450 and a length of 8.04. The effect is then moved blindSpotDistance along its own forward
    /// axis, so it starts past the blind spot.
    /// </summary>
    public void FindParticleShape (int i) {
        Transform curBeam = beam[i];
        GameObject curParticles = particles[i];
        Transform curParticlesTr = particlesTr[i];
        ParticleSystem curParticleSystem = particleSystems[i];

        curBeam.position = curPosition;
        Vector2 stoppingPoint = FindStoppingPoint(i);
        if (stoppingPoint != Vector2.zero)
        {
            curBeam.localScale = new Vector3(curBeam.localScale.x, (stoppingPointDistance / 2f), curBeam.localScale.z);
            ParticleSystem.EmissionModule myEmittingModule = curParticleSystem.emission;
            myEmittingModule.rateOverTime = stoppingPointDistance * 50f; // This sets particle spawn rate
            ParticleSystem.ShapeModule myParticleShapeModule = curParticleSystem.shape;
            myParticleShapeModule.length = stoppingPointDistance - blindSpotDistance; // This sets shape length
        }
        else
        {
            curBeam.localScale = new Vector3(curBeam.localScale.x, 4.5f, curBeam.localScale.z);
            ParticleSystem.EmissionModule myEmittingModule = curParticleSystem.emission;
            myEmittingModule.rateOverTime = 9f/2f * 100f; // This sets particle spawn rate
            ParticleSystem.ShapeModule myParticleShapeModule = curParticleSystem.shape;
            myParticleShapeModule.length = 9f - blindSpotDistance; // This sets shape length
        }

        curParticlesTr.position = curBeam.position;
        curParticlesTr.Translate(Vector3.forward * blindSpotDistance, Space.Self);
    }

    /// <summary>
    /// Looks for locked doors in this camera's chunk that have the same nonzero prisonObject. Each
    /// such door gets pathfinding graph tag 4, and Apply runs only when the tag actually changes.
    /// If any door was locked, every tile in the level grid (levelSizeAxis * 16 per side) with the
    /// same prison and chunk is marked prisonOpened.
    /// </summary>
    public void ChangeDoorTags () {
        bool hasLockedDoor = false;
        Door tempDoor = null;
        for (int i = 0; i < gc.objectRealList.Count; i++)
        {
            if (gc.objectRealList[i].startingChunk == startingChunk && gc.objectRealList[i].prisonObject > 0)
            {
                if (gc.objectRealList[i].prisonObject == prisonObject)
                {
                    if (gc.objectRealList[i].objectName == "Door")
                    {
                        tempDoor = (Door)gc.objectRealList[i];
                        if (tempDoor.locked)
                        {
                            if (tempDoor.graphUpdateScene.setTag != 4)
                            {
                                tempDoor.graphUpdateScene.setTag = 4;
                                tempDoor.graphUpdateScene.Apply();
                            }
                            hasLockedDoor = true;
                        }
                    }
                }
            }
        }
        if (hasLockedDoor)
        {
            for (int x = 0; x < gc.loadLevel.levelSizeAxis * 16; x++)
            {
                for (int y = 0; y < gc.loadLevel.levelSizeAxis * 16; y++)
                {
                    if (gc.tileInfo.tileArray[x, y].prison == prisonObject && gc.tileInfo.tileArray[x, y].chunkID == startingChunk)
                    {
                        gc.tileInfo.tileArray[x, y].prisonOpened = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// isSimulated is only recorded in simulatedRb. The body and sprite rigidbodies are simulated
    /// whenever the camera is active and not being destroyed, and are put to sleep otherwise.
    /// </summary>
    public override void SimulateRb(bool isSimulated, bool changeStatus) {
        if (changeStatus)
        {
            simulatedRb = isSimulated;
        }
        if (activeObject && !destroying && !destroyed)
        {
            rb.simulated = true;
            objectSprite.rb.simulated = true;
        }
        else
        {
            rb.simulated = false;
            objectSprite.rb.simulated = false;
            rb.Sleep();
            objectSprite.rb.Sleep();
        }
    }

    /// <summary>
    /// Records whether the camera was on before turning it off, because only a working camera plays
    /// the spot sound when destroyed. On the server, that camera also raises an alarm at the last
    /// agent to hit it, or at the camera itself if no agent did. Turret links are cleared here too,
    /// which covers a camera that was already off.
    /// </summary>
    public override void DestroyMe (PlayfieldObject damagerObject) {
        bool wasFunctional = false;
        if (functional)
        {
            wasFunctional = true;
        }
        MakeNonFunctional(null);
        for (int i = 0; i < turrets.Count; i++)
        {
            turrets[i].opponent = null;
            turrets[i].camerasViewing.Remove(UID);
            turrets[i].camerasViewingReal.Remove(this);
        }
        RemoveParticles(true, false);
        if (wasFunctional)
        {
            if (!gc.cinematic)
            {
                gc.audioHandler.Play(this, "SecurityCamSpot");
            }
            if (gc.serverPlayer)
            {
                if (lastHitByAgent != null)
                {
                    gc.spawnerMain.SpawnNoise(lastHitByAgent.tr.position, 4f, this, "Alarm", lastHitByAgent);
                }
                else
                {
                    gc.spawnerMain.SpawnNoise(tr.position, 4f, this, "Alarm");
                }
            }
        }
        agentsInView.Clear();
        base.DestroyMe(damagerObject);
    }

    /// <summary>
    /// Per-update work for a working camera: keeps the beam effects present, reshapes one beam
    /// every four updates, turns the camera and counts down the alarm delay. An inactive camera
    /// drops its effects instead.
    /// </summary>
    public override void ObjectUpdate () {
        if (functional && !destroyed)
        {
            if (activeObject)
            {
                // With RogueVision on, beams are neither spawned nor reshaped until the camera has
                // been seen, but rotation and the countdown still run.
                if (rogueVisionOn && rogueVisionSeen == false)
                {
                    // Do Nothing
                }
                else
                {
                	// SpawnParticles does nothing while effects exist, so this only recreates them
                	// after a removal.
                	SpawnParticles(false);
                    // With 4 beams, the counter reaches 4, 8 and 12 and reshapes beams 1, 2 and 3.
                    // It then resets to -1, so the next update brings it to 0 and reshapes beam 0.
                    // One cycle spans 13 updates.
                    particleShapeTimer += 1;
                	if (particleShapeTimer % 4 == 0)
                    {
                        int i = particleShapeTimer/4;
                		RotateParticles(i);
                		FindParticleShape(i);
                        if (particleShapeTimer == numBeams * 4 - 4)
                        {
                            particleShapeTimer = -1;
                        }
                    }
            	}

                if (rotatingCamera)
                {
                    RotateCamera();
                }
                if (countdownToNoise > 0f)
                {
                    countdownToNoise -= Time.deltaTime;
                }
            }
            else
            {
                RemoveParticles(true, false);
            }
        }
    }

    /// <summary>
    /// Server-only detection loop that runs about every 0.1 seconds until StopAllCoroutines ends
    /// it. While the camera works and is active, it rebuilds agentsInView and updates turret links
    /// or alarms according to securityType. It also respawns the beams when the view changes
    /// between empty and occupied.
    /// </summary>
    IEnumerator MyUpdate ()
    {
        while (true)
        {
            if (functional && !destroyed && activeObject)
            {
                agentsInView.Clear();
                for (int i = 0; i < gc.activeBrainAgentList.Count; i++)
                {
                    bool viewingMe = false;
                    Agent curAgent = gc.activeBrainAgentList[i];
                    // Skips agents that are inactive, invisible, ghosts, object agents or dead.
                    if (curAgent.brain.active && !curAgent.invisible && !curAgent.ghost && !curAgent.objectAgent && !curAgent.dead)
                    {
                        // Prisoners (prisoner > 0) are ignored unless they have a nonzero ownerID
                        // or are players.
                        if (curAgent.prisoner <= 0 || (curAgent.ownerID != 0 || curAgent.isPlayer != 0))
                        {
                            if (!curAgent.underBox)
                            {
                                // NonOwners matches agents that do not belong to the owner
                                // (ownerID 99 counts as belonging). It also matches agents from
                                // outside this chunk and, when the camera has a sector, outside
                                // that sector. Owners is the reverse. Any other targets value,
                                // such as Allies or Enemies, leaves viewingMe false.
                                if (targets == "NonOwners")
                                {
                                    if ((curAgent.ownerID != owner && curAgent.ownerID != 99) || (curAgent.startingChunk != startingChunk && (startingSector == 0 || curAgent.startingSector != startingSector)))
                                    {
                                        viewingMe = true;
                                    }
                                }
                                else if (targets == "Owners")
                                {
                                    if (curAgent.ownerID == owner || curAgent.ownerID == 99)
                                    {
                                        if (curAgent.startingChunk == startingChunk || (startingSector != 0 && curAgent.startingSector == startingSector))
                                        {
                                            viewingMe = true;
                                        }
                                    }
                                }
                                else if (targets == "Everyone")
                                {
                                    viewingMe = true;
                                }
                            }
                        }
                    }
                    // The agent must also stand on a floor tile of the camera's starting chunk and
                    // be between blindSpotDistance and 9 units away. It must be in the view cone
                    // with clear line of sight, stand on a tile owned by this camera's owner and
                    // lack InvisibleToCameras.
                    if (viewingMe && curAgent.curTileData.chunkID == startingChunk && curAgent.curTileData.floorMaterial != TileData.floorMaterialType.None)
                    {
                        float curDist = Vector2.Distance(curAgent.tr.position, tr.position);
                        if (curDist > blindSpotDistance && curDist < 9f)
                        {
                            if (HasLOSObjectNormal(curAgent, curDist) && curAgent.curOwnerTile == owner)
                            {
                                if (!curAgent.statusEffects.hasTrait("InvisibleToCameras"))
                                {
                                    if (functional && !destroyed && !destroying)
                                    {
                                        agentsInView.Add(curAgent);
                                    }
                                }
                            }
                        }
                    }
                }
                // Turret mode registers this camera's UID and reference with every linked turret
                // while anyone is in view, and removes them when nobody is.
                if (securityType == "Turret")
                {
                    for (int i = 0; i < turrets.Count; i++)
                    {
                        if (agentsInView.Count > 0)
                        {
                            if (!turrets[i].camerasViewing.Contains(UID))
                            {
                                turrets[i].camerasViewing.Add(UID);
                                turrets[i].camerasViewingReal.Add(this);
                            }
                        }
                        else
                        {
                            if (turrets[i].camerasViewing.Count > 0)
                            {
                                turrets[i].camerasViewing.Remove(UID);
                                turrets[i].camerasViewingReal.Remove(this);
                            }
                        }
                    }
                    // The countdown is checked outside the loop. Once it has expired, every agent
                    // in view triggers an alarm in the same pass, and the countdown then becomes 1
                    // second.
                    if (agentsInView.Count > 0)
                    {
                        if (countdownToNoise <= 0f)
                        {
                            for (int i = 0; i < agentsInView.Count; i++)
                            {
                                ChangeDoorTags();
                                if (!gc.cinematic)
                                {
                                    gc.audioHandler.Play(this, "SecurityCamSpot");
                                }
                                gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
                                gc.spawnerMain.SpawnNoise(agentsInView[i].tr.position, 4f, this, "Alarm", agentsInView[i]);
                                // When targeting Everyone or Owners, agents that belong to the
                                // owner and came from this chunk become Hateful toward the
                                // camera's objectAgent, with a hate level of 5.
                                if (targets == "Everyone" || targets == "Owners")
                                {
                                    if (agentsInView[i].ownerID == owner || agentsInView[i].ownerID == 99)
                                    {
                                        if (agentsInView[i].startingChunk == startingChunk)
                                        {
                                            agentsInView[i].relationships.SetRel(objectAgent, "Hateful");
                                            agentsInView[i].relationships.SetRelHate(objectAgent, 5);
                                        }
                                    }
                                }
                                countdownToNoise = 1f;
                            }
                        }
                    }
                    else
                    {
                        countdownToNoise = 0f;
                    }
                }
                else if (securityType == "Noise")
                {
                    if (agentsInView.Count > 0)
                    {
                        if (countdownToNoise <= 0f)
                        {
                            for (int i = 0; i < agentsInView.Count; i++)
                            {
                                ChangeDoorTags();
                                if (!gc.cinematic)
                                {
                                    gc.audioHandler.Play(this, "SecurityCamSpot");
                                }
                                gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
                                gc.spawnerMain.SpawnNoise(agentsInView[i].tr.position, 4f, this, "Alarm", agentsInView[i]);
                                if (targets == "Everyone" || targets == "Owners")
                                {
                                    if (agentsInView[i].ownerID == owner || agentsInView[i].ownerID == 99)
                                    {
                                        if (agentsInView[i].startingChunk == startingChunk)
                                        {
                                            agentsInView[i].relationships.SetRel(objectAgent, "Hateful");
                                            agentsInView[i].relationships.SetRelHate(objectAgent, 5);
                                        }
                                    }
                                }
                                countdownToNoise = 1f;
                            }
                        }
                    }
                    else
                    {
                        countdownToNoise = 0f;
                    }
                }
                // Respawns the beams only on the change between nobody and somebody in view, which
                // switches the effect between SecurityCamBeam2 and SecurityCamBeam.
                if (!agentsPreviouslyInView && agentsInView.Count > 0)
                {
                    agentsPreviouslyInView = true;
                    RemoveThenSpawnParticles("");
                }
                else if (agentsPreviouslyInView && agentsInView.Count == 0)
                {
                    agentsPreviouslyInView = false;
                    RemoveThenSpawnParticles("");
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

}
