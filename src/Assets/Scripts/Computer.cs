/*
 * Implements a hackable computer that, when used up close or hacked from afar, offers actions over
 * objects in its own chunk or sector: doors, security devices, safes, gas vents, trap doors,
 * crushers, satellite dishes, all water on the level and a mayor-office election. DetermineButtons
 * builds the menu by scanning this.gc.objectRealList, and PressedButton routes the chosen text to
 * an action method. Each action method applies its effect directly when this.gc.serverPlayer is
 * set; otherwise it sends ObjectAction through objectMult, and the ObjectAction override calls the
 * same method with the causer. On that second path the just* flags change the menu for 0.1 s.
 * Destroying the computer switches off its linked systems, and a per-update hook alternates two
 * sprites.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Computer : ObjectReal
{
    /// <summary>
    /// Set only on the non-server path of an action, right after the request is sent.
    /// DetermineButtons reads them to hide the used button, or for the security pair to force or
    /// suppress TurnOffSecuritySystem. JustDidAction clears all five together after 0.1 s.
    /// </summary>
    private bool justOpenedDoors;
    private bool justUnlockedSafe;
    private bool justTurnedOffSecuritySystem;
    private bool justTurnedOnSecuritySystem;
    private bool justInstalledMalware;
    /// <summary>
    /// Set when OpenDoors is pressed on a Tutorial level; DetermineButtons then stops offering
    /// OpenDoors there.
    /// </summary>
    public bool openedTutorialDoor;
    /// <summary>
    /// Filled in by SetAnimationFrames; AnimationSequence swaps between animateSpriteID and
    /// animateSpriteID2.
    /// </summary>
    public bool doAnimate;
    public int animateSpriteID;
    public int animateSpriteID2;
    /// <summary>
    /// Set only on the server path of InstallMalware and cleared by RevertAllVars.
    /// </summary>
    public bool installedMalware;
    /// <summary>
    /// animationCountdown is the seconds left until the next frame swap; animationFrame is 0 or 1
    /// and picks the sprite shown at that swap.
    /// </summary>
    private float animationCountdown;
    private int animationFrame;

    /// <summary>
    /// Backed by this.ora.bool1 rather than a field of this class, so reads and writes go through
    /// that object. DetermineIfCanPoison sets it on the server, and PoisonWater clears it on both
    /// paths.
    /// </summary>
    public bool canPoison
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
    /// Backed by this.ora.bool2; once true, DetermineButtons no longer offers HackElection.
    /// </summary>
    public bool electionHacked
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
    /// Called from both Awake and RecycleAwake, so a new and a recycled computer get the same
    /// setup. damageThreshold 15 is the single-hit amount DamagedObject needs to destroy the
    /// computer.
    /// </summary>
    public void SetVars()
    {
        this.shiftTowardWalls = true;
        this.faceAwayFromWalls = true;
        this.fourDirection = true;
        this.electronic = true;
        this.hackable = true;
        this.pickUppable = true;
        this.damageThreshold = 15;
        this.customShadow = true;
        this.animates = true;
        // On a HomeBase level the computer is set non-interactable, so none of the menu logic
        // below is reached there.
        if (this.gc.levelType == "HomeBase")
        {
            this.interactable = false;
        }
        // The poison check runs only on the server; it waits for level load before deciding, which
        // is why it is a coroutine.
        if (this.gc.serverPlayer)
        {
            StartCoroutine(this.DetermineIfCanPoison());
        }
        this.hasUpdate = true;
        this.ambientAudio = "ComputerAmbience";
    }

    /// <summary>
    /// Resets every per-instance flag to its default so a recycled computer does not carry menu or
    /// animation state from its last use. StopAllCoroutines cancels any pending JustDidAction,
    /// SetAnimationFrames, StartLate or DetermineIfCanPoison so none of them writes into the reused
    /// instance later.
    /// </summary>
    public override void RevertAllVars()
    {
        base.RevertAllVars();
        this.justOpenedDoors = false;
        this.justUnlockedSafe = false;
        this.justTurnedOffSecuritySystem = false;
        this.justTurnedOnSecuritySystem = false;
        this.justInstalledMalware = false;
        this.openedTutorialDoor = false;
        this.canPoison = false;
        this.electionHacked = false;
        this.doAnimate = false;
        this.animateSpriteID = 0;
        this.animateSpriteID2 = 0;
        this.installedMalware = false;
        StopAllCoroutines();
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

    /// <summary>
    /// Both coroutines wait on level or object state before acting, so Start returns at once.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        StartCoroutine(this.SetAnimationFrames());
        StartCoroutine(this.StartLate());
    }

    /// <summary>
    /// Polls once per frame until this.gc.loadLevel.startedSetupMore is true. Ambient audio starts
    /// only if the computer is still functional at that point, so a computer broken during setup
    /// stays silent.
    /// </summary>
    private IEnumerator StartLate()
    {
        while (!this.gc.loadLevel.startedSetupMore)
        {
            yield return null;
        }
        if (this.functional)
        {
            StartCoroutine(this.WaitToStartAmbientAudio());
        }
        yield break;
    }

    /// <summary>
    /// Waits each frame until direction has been assigned (non-empty). A north-facing computer
    /// never animates, and AnimationSequence also skips "N". Only "E" and "W" add a suffix to the
    /// sprite names. Example: direction "W" loads "ComputerW" and "ComputerW2"; direction "S" loads
    /// "Computer" and "Computer2".
    /// </summary>
    private IEnumerator SetAnimationFrames()
    {
        while (this.direction == string.Empty)
        {
            yield return null;
        }
        if (this.direction != "N")
        {
            this.doAnimate = true;
            string text = string.Empty;
            if (this.direction == "E" || this.direction == "W")
            {
                text = this.direction;
            }
            this.animateSpriteID = this.spr.GetSpriteIdByName("Computer" + text);
            this.animateSpriteID2 = this.spr.GetSpriteIdByName("Computer" + text + "2");
        }
        yield break;
    }

    /// <summary>
    /// Waits for this.gc.loadComplete so that watersList and the chunk description are filled
    /// before they are checked. Poisoning is enabled only for a computer in a Hideout or Factory
    /// chunk, on a level with at least one water and levelTheme 2.
    /// </summary>
    private IEnumerator DetermineIfCanPoison()
    {
        while (!this.gc.loadComplete)
        {
            yield return null;
        }
        if (this.startingChunkRealDescription == "Hideout" || this.startingChunkRealDescription == "Factory")
        {
            if (this.gc.watersList.Count > 0 && this.gc.levelTheme == 2)
            {
                this.canPoison = true;
            }
        }
        yield break;
    }

    /// <summary>
    /// A broken computer does nothing beyond the base interaction. An agent with NoTechSkill gets
    /// the CantUseTech line and the interaction ends. Any other agent sees the buttons, and
    /// hackingToolUsed is reset to false.
    /// </summary>
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if (!this.isBroken())
        {
            if (this.interactingAgent.statusEffects.hasTrait("NoTechSkill"))
            {
                this.interactingAgent.SayDialogue("CantUseTech");
                this.StopInteraction();
            }
            else
            {
                this.ShowObjectButtons();
                this.hackingToolUsed = false;
            }
        }
    }

    /// <summary>
    /// Remote use goes through HackObject instead of showing buttons at once; FinishedOperating
    /// shows them once the hack completes.
    /// </summary>
    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        if (!this.isBroken())
        {
            this.HackObject(agent);
        }
    }

    /// <summary>
    /// Buttons appear here only for far interaction, because near interaction already showed them
    /// in Interact.
    /// </summary>
    public override void FinishedOperating()
    {
        if (this.interactingAgent.interactionHelper.interactingFar)
        {
            this.ShowObjectButtons();
        }
    }

    /// <summary>
    /// Every scan uses the same locality test: the other object shares this startingChunk, or
    /// shares a startingSector that is not 0, so sector 0 never matches by sector alone. Buttons
    /// appear in the order they are added: HackElection, one security button, OpenDoors,
    /// UnlockSafe, one gas button, PoisonWater, OpenTrapDoors, OperateCrushers, the satellite pair,
    /// InstallMalware, ReadEmail and HackExplode.
    /// </summary>
    public override void DetermineButtons()
    {
        base.DetermineButtons();
        // flag ends up true when any local door that was locked at some point is still closed,
        // which is what offers OpenDoors. The scan is skipped while justOpenedDoors is set.
        bool flag = false;
        bool flag2 = false;
        int i = 0;
        while (i < this.gc.objectRealList.Count)
        {
            ObjectReal objectReal = this.gc.objectRealList[i];
            if (objectReal.objectName == "Door" && !this.justOpenedDoors)
            {
                if (this.startingChunk == objectReal.startingChunk || (this.startingSector == objectReal.startingSector && this.startingSector != 0))
                {
                    Door door = (Door)objectReal;
                    if (door.wasLocked)
                    {
                        if (!door.open)
                        {
                            flag = true;
                        }
                        else
                        {
                            flag2 = true;
                        }
                    }
                }
            }
            i++;
        }
        // On the Tutorial level, once the door has been opened through this computer, OpenDoors is
        // not offered again.
        if (this.gc.levelType == "Tutorial" && this.openedTutorialDoor)
        {
            flag = false;
        }
        // HackElection needs a MayorOffice chunk, an election not yet hacked, and either the
        // TechExpert trait or a hired hacker.
        if (this.startingChunkRealDescription == "MayorOffice" && !this.electionHacked)
        {
            if (this.interactingAgent.statusEffects.hasTrait("TechExpert") || this.hiredHackerHacking)
            {
                this.buttons.Add("HackElection");
            }
        }
        // Security scan, open only to TechExpert or a hired hacker and never on Tutorial. The
        // first active local device (laser emitting, switch floor off, or a camera, fire spewer,
        // crusher, saw blade or flame grate that is functional) adds TurnOffSecuritySystem, sets
        // flag3 false and ends the loop, so On and Off are never both offered. Inactive lasers and
        // those five device types set flag3; switch floors can only lead to Off. Example: a
        // disabled camera scanned first sets flag3, then an emitting laser adds Off and clears
        // flag3, so only Off appears.
        bool flag3 = false;
        for (int j = 0; j < this.gc.objectRealList.Count; j++)
        {
            ObjectReal objectReal2 = this.gc.objectRealList[j];
            if (this.startingChunk == objectReal2.startingChunk || (this.startingSector == objectReal2.startingSector && this.startingSector != 0))
            {
                if (this.interactingAgent.statusEffects.hasTrait("TechExpert") || this.hiredHackerHacking)
                {
                    if (objectReal2.objectName == "LaserEmitter")
                    {
                        LaserEmitter laserEmitter = (LaserEmitter)objectReal2;
                        // justTurnedOnSecuritySystem makes a device count as active, and
                        // justTurnedOffSecuritySystem stops it counting, so the menu shows the
                        // expected state during the 0.1 s after a client request.
                        if ((laserEmitter.emittingLaser || this.justTurnedOnSecuritySystem) && this.gc.levelType != "Tutorial" && !this.justTurnedOffSecuritySystem)
                        {
                            this.buttons.Add("TurnOffSecuritySystem");
                            flag3 = false;
                            break;
                        }
                        if (this.gc.levelType != "Tutorial" && !this.justTurnedOnSecuritySystem)
                        {
                            flag3 = true;
                        }
                    }
                    else if (objectReal2.objectName == "SwitchFloor")
                    {
                        SwitchFloor switchFloor = (SwitchFloor)objectReal2;
                        if ((!switchFloor.switchOn || this.justTurnedOnSecuritySystem) && this.gc.levelType != "Tutorial" && !this.justTurnedOffSecuritySystem)
                        {
                            this.buttons.Add("TurnOffSecuritySystem");
                            flag3 = false;
                            break;
                        }
                    }
                    else if (objectReal2.objectName == "SecurityCam" || objectReal2.objectName == "FireSpewer" || objectReal2.objectName == "Crusher" || objectReal2.objectName == "SawBlade" || objectReal2.objectName == "FlameGrate")
                    {
                        if ((objectReal2.functional || this.justTurnedOnSecuritySystem) && this.gc.levelType != "Tutorial" && !this.justTurnedOffSecuritySystem)
                        {
                            this.buttons.Add("TurnOffSecuritySystem");
                            flag3 = false;
                            break;
                        }
                        if (this.gc.levelType != "Tutorial" && !this.justTurnedOnSecuritySystem)
                        {
                            flag3 = true;
                        }
                    }
                }
            }
        }
        if (flag3)
        {
            this.buttons.Add("TurnOnSecuritySystem");
        }
        if (flag)
        {
            this.buttons.Add("OpenDoors");
        }
        // At most one UnlockSafe button, added for the first locked local safe; the scan is
        // skipped while justUnlockedSafe is set.
        int k = 0;
        while (k < this.gc.objectRealList.Count)
        {
            ObjectReal objectReal3 = this.gc.objectRealList[k];
            if (objectReal3.objectName == "Safe" && !this.justUnlockedSafe)
            {
                if (this.startingChunk == objectReal3.startingChunk || (this.startingSector == objectReal3.startingSector && this.startingSector != 0))
                {
                    Safe safe = (Safe)objectReal3;
                    if (safe.locked)
                    {
                        this.buttons.Add("UnlockSafe");
                        break;
                    }
                }
            }
            k++;
        }
        // At most one gas button, because each add is followed by a break. A TechExpert or hired
        // hacker gets ReleaseGas for the first local vent that has not released gas. Otherwise
        // TurnOffGas is added for a vent that spews constantly and has not been stopped. Users
        // without that access can only ever get TurnOffGas.
        for (int l = 0; l < this.gc.objectRealList.Count; l++)
        {
            ObjectReal objectReal4 = this.gc.objectRealList[l];
            if (objectReal4 != null && objectReal4.objectName == "GasVent")
            {
                if (this.startingChunk == objectReal4.startingChunk || (this.startingSector == objectReal4.startingSector && this.startingSector != 0))
                {
                    GasVent gasVent = (GasVent)objectReal4;
                    if (this.interactingAgent.statusEffects.hasTrait("TechExpert") || this.hiredHackerHacking)
                    {
                        if (!gasVent.releasedGas)
                        {
                            this.buttons.Add("ReleaseGas");
                            break;
                        }
                    }
                    if (gasVent.constantSpew && !gasVent.stoppedGas)
                    {
                        this.buttons.Add("TurnOffGas");
                        break;
                    }
                }
            }
        }
        // Not tied to any local object; canPoison was decided once by DetermineIfCanPoison.
        if (this.canPoison)
        {
            this.buttons.Add("PoisonWater");
        }
        // One OpenTrapDoors button if any local trap door exists and the agent has tech access.
        for (int m = 0; m < this.gc.objectRealList.Count; m++)
        {
            ObjectReal objectReal5 = this.gc.objectRealList[m];
            if (objectReal5.objectName == "TrapDoor")
            {
                if (this.startingChunk == objectReal5.startingChunk || (this.startingSector == objectReal5.startingSector && this.startingSector != 0))
                {
                    if (this.interactingAgent.statusEffects.hasTrait("TechExpert") || this.hiredHackerHacking)
                    {
                        TrapDoor trapDoor = (TrapDoor)objectReal5;
                        this.buttons.Add("OpenTrapDoors");
                        break;
                    }
                }
            }
        }
        // One OperateCrushers button if any local crusher exists and the agent has tech access,
        // separate from the security scan that can also include crushers.
        for (int n = 0; n < this.gc.objectRealList.Count; n++)
        {
            ObjectReal objectReal6 = this.gc.objectRealList[n];
            if (objectReal6.objectName == "Crusher")
            {
                if (this.startingChunk == objectReal6.startingChunk || (this.startingSector == objectReal6.startingSector && this.startingSector != 0))
                {
                    if (this.interactingAgent.statusEffects.hasTrait("TechExpert") || this.hiredHackerHacking)
                    {
                        Crusher crusher = (Crusher)objectReal6;
                        this.buttons.Add("OperateCrushers");
                        break;
                    }
                }
            }
        }
        // Only the first local dish is checked, and the loop breaks after it even when both of its
        // broadcasts are already used, so no button appears from a second dish.
        for (int num = 0; num < this.gc.objectRealList.Count; num++)
        {
            ObjectReal objectReal7 = this.gc.objectRealList[num];
            if (objectReal7.objectName == "SatelliteDish")
            {
                if (this.startingChunk == objectReal7.startingChunk || (this.startingSector == objectReal7.startingSector && this.startingSector != 0))
                {
                    if (this.interactingAgent.statusEffects.hasTrait("TechExpert") || this.hiredHackerHacking)
                    {
                        SatelliteDish satelliteDish = (SatelliteDish)objectReal7;
                        if (!satelliteDish.broadcasted)
                        {
                            this.buttons.Add("SatelliteBroadcast");
                        }
                        if (!satelliteDish.broadcastedHappy)
                        {
                            this.buttons.Add("SatelliteBroadcastHappy");
                        }
                        break;
                    }
                }
            }
        }
        // InstallMalware is offered only to an agent whose bigQuest is "Hacker" with
        // bigQuestObjectCount 0, and is hidden for 0.1 s after a client request.
        if (this.interactingAgent.bigQuest == "Hacker" && this.interactingAgent.oma.bigQuestObjectCount == 0 && !this.justInstalledMalware)
        {
            this.buttons.Add("InstallMalware");
        }
        // ReadEmail is always offered, so the menu is never empty.
        this.buttons.Add("ReadEmail");
        // HackExplode is offered only for remote use, and only to a "Hacker" agent with
        // superSpecialAbility or to any agent with the HacksBlowUpObjects trait.
        if (this.interactingAgent.interactionHelper.interactingFar && ((this.interactingAgent.oma.superSpecialAbility && this.interactingAgent.agentName == "Hacker") || this.interactingAgent.statusEffects.hasTrait("HacksBlowUpObjects")))
        {
            this.buttons.Add("HackExplode");
        }
    }

    /// <summary>
    /// Each action is followed by RefreshButtons so the menu is rebuilt from the changed state.
    /// "UseOn" leaves the interaction open with no action here. Any other text, including
    /// HackExplode, ends the interaction after the base handling.
    /// </summary>
    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);
        switch (buttonText)
        {
            case "ReadEmail":
                this.interactingAgent.SayDialogue("ComputerCheckEmail");
                this.RefreshButtons();
                break;
            case "OpenDoors":
                this.OpenDoors(this.interactingAgent);
                this.RefreshButtons();
                // On the Tutorial level this also marks the door as opened and advances the
                // tutorial through this.gc.tutorial.TargetSomething.
                if (this.gc.levelType == "Tutorial")
                {
                    this.openedTutorialDoor = true;
                    this.gc.tutorial.TargetSomething();
                }
                break;
            case "CloseDoors":
                this.CloseDoors(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "PoisonWater":
                this.PoisonWater(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "ReleaseGas":
                {
                    // Gas is refused if any entry in this.gc.gasesList has this computer's
                    // startingChunk; the agent says AlreadyGassing instead. Buttons are refreshed
                    // on both outcomes.
                    bool flag = false;
                    for (int j = 0; j < this.gc.gasesList.Count; j++)
                    {
                        Gas gas = this.gc.gasesList[j];
                        if (this.startingChunk == gas.startingChunk)
                        {
                            this.interactingAgent.SayDialogue("AlreadyGassing");
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        this.ReleaseGas(this.interactingAgent);
                    }
                    this.RefreshButtons();
                    break;
                }
            case "TurnOffGas":
                this.TurnOffGas(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "OpenTrapDoors":
                this.OpenTrapDoors(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "OperateCrushers":
                this.OperateCrushers(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "SatelliteBroadcast":
                this.SatelliteBroadcast(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "SatelliteBroadcastHappy":
                this.SatelliteBroadcastHappy(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "TurnOffSecuritySystem":
                this.TurnOffSecuritySystem(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "TurnOnSecuritySystem":
                this.TurnOnSecuritySystem(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "UnlockSafe":
                this.UnlockSafe(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "InstallMalware":
                this.InstallMalware(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "HackElection":
                this.HackElection(this.interactingAgent);
                this.RefreshButtons();
                break;
            case "UseOn":
                {
                    break;
                }
            default:
                this.StopInteraction();
                break;
        }
    }

    /// <summary>
    /// On the Tutorial level, this path runs the same way on server and client. It picks the
    /// nearest locked door by Vector2 distance, with 10000 as the starting bound, then unlocks and
    /// opens it for this.gc.playerAgent. Example: locked doors at 3 and 7 units away, so the one at
    /// 3 is chosen. Elsewhere the server switches linked "Doors" to "Off" and records ownership via
    /// OwnCheck, while a client forwards the request and sets justOpenedDoors.
    /// </summary>
    public void OpenDoors(Agent causerAgent)
    {
        if (this.gc.levelType == "Tutorial")
        {
            float num = 10000f;
            Door door = null;
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                if (this.gc.objectRealList[i].objectName == "Door")
                {
                    Door door2 = (Door)this.gc.objectRealList[i];
                    if (door2.locked)
                    {
                        float num2 = Vector2.Distance(this.tr.position, door2.tr.position);
                        if (num2 < num)
                        {
                            num = num2;
                            door = door2;
                        }
                    }
                }
            }
            door.Unlock();
            door.OpenDoor(this.gc.playerAgent, true);
            return;
        }
        if (this.gc.serverPlayer)
        {
            this.SwitchLinkOperate("Doors", "Off", causerAgent);
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "OpenDoors");
        this.justOpenedDoors = true;
        StartCoroutine(this.JustDidAction());
    }

    /// <summary>
    /// The reverse of OpenDoors through "Doors" "On"; the client path sets no just* flag.
    /// </summary>
    public void CloseDoors(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            this.SwitchLinkOperate("Doors", "On", causerAgent);
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "CloseDoors");
    }

    /// <summary>
    /// On the server, OwnCheck runs first. Then each water not already poisoned in effectContents
    /// or syringeContents gets "Poisoned", the whole-level flag and the causer. A water with no
    /// tiles also starts a poison spread.
    /// </summary>
    public void PoisonWater(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            foreach (Water water in this.gc.watersList)
            {
                if (!water.effectContents.Contains("Poisoned") && !water.syringeContents.Contains("Poisoned"))
                {
                    if (water.waterTiles.Count == 0)
                    {
                        water.SpreadPoisonStart(null, false, causerAgent);
                    }
                    water.effectContents.Add("Poisoned");
                    water.poisonedWholeLevel = true;
                    water.causerAgent = causerAgent;
                }
            }
            // Visits every cell of a square of side levelSizeAxis * 16 on tilemapFloors4, layer 0.
            // Example: levelSizeAxis 10 gives 160 × 160 = 25600 cells.
            for (int i = 0; i < this.gc.loadLevel.levelSizeAxis * 16; i++)
            {
                for (int j = 0; j < this.gc.loadLevel.levelSizeAxis * 16; j++)
                {
                    int tile = this.gc.tileInfo.tilemapFloors4.GetTile(i, j, 0);
                    // Tile ids 688 to 711 are raised by 112, e.g. 700 becomes 812. Ids outside
                    // that range, including those already raised, are left alone, so a second run
                    // does not shift them again.
                    if (tile >= 688 && tile <= 711)
                    {
                        this.gc.tileInfo.tilemapFloors4.SetTile(i, j, 0, this.gc.tileInfo.tilemapFloors4.GetTile(i, j, 0) + 112);
                        bool flag = false;
                        // changedLakeColorTiles and changedLakeColor are parallel lists where
                        // index k of one matches index k of the other. An existing position has
                        // its value set to 2; a new position is appended to both lists together so
                        // the indexes stay aligned.
                        for (int k = 0; k < this.gc.tileInfo.changedLakeColorTiles.Count; k++)
                        {
                            if (this.gc.tileInfo.changedLakeColorTiles[k].x == (float)i && this.gc.tileInfo.changedLakeColorTiles[k].y == (float)j)
                            {
                                this.gc.tileInfo.changedLakeColor[k] = 2;
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            this.gc.tileInfo.changedLakeColorTiles.Add(new Vector2((float)i, (float)j));
                            this.gc.tileInfo.changedLakeColor.Add(2);
                        }
                    }
                }
            }
            // The color change is sent and the tilemap rebuilt once, after all SetTile calls,
            // rather than per cell.
            this.gc.playerAgent.objectMult.ChangeLakeColor2();
            this.gc.tileInfo.tilemapFloors4.Build();
        }
        else
        {
            causerAgent.objectMult.ObjectAction(this.objectNetID, "PoisonWater");
        }
        // Cleared on both paths, so PoisonWater drops off the menu right after use.
        this.canPoison = false;
    }

    /// <summary>
    /// The server loads "Poisoned" into every GasVent with the same startingChunk (sector is not
    /// checked here), marks each one released, then triggers the linked "GasVents". A client sends
    /// the request and marks the same vents released locally, so ReleaseGas leaves the menu at
    /// once.
    /// </summary>
    public void ReleaseGas(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                ObjectReal objectReal = this.gc.objectRealList[i];
                if (objectReal.objectName == "GasVent" && this.startingChunk == objectReal.startingChunk)
                {
                    GasVent gasVent = (GasVent)objectReal;
                    gasVent.contents.Add("Poisoned");
                    gasVent.releasedGas = true;
                }
            }
            this.SwitchLinkOperate("GasVents", null, causerAgent);
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "ReleaseGas");
        for (int j = 0; j < this.gc.objectRealList.Count; j++)
        {
            ObjectReal objectReal2 = this.gc.objectRealList[j];
            if (objectReal2.objectName == "GasVent" && this.startingChunk == objectReal2.startingChunk)
            {
                GasVent gasVent2 = (GasVent)objectReal2;
                gasVent2.releasedGas = true;
            }
        }
    }

    /// <summary>
    /// Both paths stop each same-chunk vent that is not already stopped; the client also sends the
    /// request. The stoppedGas check keeps TurnOffGas from running twice on a vent.
    /// </summary>
    public void TurnOffGas(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                ObjectReal objectReal = this.gc.objectRealList[i];
                if (objectReal.objectName == "GasVent" && this.startingChunk == objectReal.startingChunk)
                {
                    GasVent gasVent = (GasVent)objectReal;
                    if (!gasVent.stoppedGas)
                    {
                        gasVent.TurnOffGas();
                    }
                }
            }
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "TurnOffGas");
        for (int j = 0; j < this.gc.objectRealList.Count; j++)
        {
            ObjectReal objectReal2 = this.gc.objectRealList[j];
            if (objectReal2.objectName == "GasVent" && this.startingChunk == objectReal2.startingChunk)
            {
                GasVent gasVent2 = (GasVent)objectReal2;
                if (!gasVent2.stoppedGas)
                {
                    gasVent2.TurnOffGas();
                }
            }
        }
    }

    /// <summary>
    /// OpenTrapDoors and OperateCrushers delegate to linked objects on the server with no extra
    /// state change; a client only forwards the request.
    /// </summary>
    public void OpenTrapDoors(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            this.SwitchLinkOperate("TrapDoors", null, causerAgent);
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "OpenTrapDoors");
    }

    public void OperateCrushers(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            this.SwitchLinkOperate("CrushersOperate", null, causerAgent);
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "OperateCrushers");
    }

    /// <summary>
    /// Only the first dish in chunk or nonzero sector range broadcasts; the break stops any later
    /// dishes.
    /// </summary>
    public void SatelliteBroadcast(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                ObjectReal objectReal = this.gc.objectRealList[i];
                if (objectReal.objectName == "SatelliteDish" && (this.startingChunk == objectReal.startingChunk || (this.startingSector == objectReal.startingSector && this.startingSector != 0)))
                {
                    SatelliteDish satelliteDish = (SatelliteDish)objectReal;
                    satelliteDish.SatelliteBroadcast();
                    break;
                }
            }
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "SatelliteBroadcast");
    }

    /// <summary>
    /// Uses the same dish search as SatelliteBroadcast but calls SatelliteBroadcastHappy.
    /// </summary>
    public void SatelliteBroadcastHappy(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                ObjectReal objectReal = this.gc.objectRealList[i];
                if (objectReal.objectName == "SatelliteDish" && (this.startingChunk == objectReal.startingChunk || (this.startingSector == objectReal.startingSector && this.startingSector != 0)))
                {
                    SatelliteDish satelliteDish = (SatelliteDish)objectReal;
                    satelliteDish.SatelliteBroadcastHappy();
                    break;
                }
            }
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "SatelliteBroadcastHappy");
    }

    /// <summary>
    /// The server plays SecurityShutdown and switches eight linked groups to "Off". The last three
    /// are credited to interactingAgent, while the rest use causerAgent. A client sends the request
    /// and sets justTurnedOffSecuritySystem for 0.1 s.
    /// </summary>
    public void TurnOffSecuritySystem(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            this.gc.audioHandler.Play(this, "SecurityShutdown");
            this.SwitchLinkOperate("LaserEmitters", "Off", causerAgent);
            this.SwitchLinkOperate("SecurityCams", "Off", causerAgent);
            this.SwitchLinkOperate("Turrets", "Off", causerAgent);
            this.SwitchLinkOperate("FireSpewers", "Off", causerAgent);
            this.SwitchLinkOperate("SwitchFloors", "Off", causerAgent);
            this.SwitchLinkOperate("SawBlades", "Off", this.interactingAgent);
            this.SwitchLinkOperate("Crushers", "Off", this.interactingAgent);
            this.SwitchLinkOperate("FlameGrates", "Off", this.interactingAgent);
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "TurnOffSecuritySystem");
        this.justTurnedOffSecuritySystem = true;
        StartCoroutine(this.JustDidAction());
    }

    /// <summary>
    /// Mirrors TurnOffSecuritySystem with "On" and no sound; a client sets
    /// justTurnedOnSecuritySystem, which makes DetermineButtons offer Off at once.
    /// </summary>
    public void TurnOnSecuritySystem(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            this.SwitchLinkOperate("LaserEmitters", "On", causerAgent);
            this.SwitchLinkOperate("SecurityCams", "On", causerAgent);
            this.SwitchLinkOperate("Turrets", "On", causerAgent);
            this.SwitchLinkOperate("FireSpewers", "On", causerAgent);
            this.SwitchLinkOperate("SwitchFloors", "On", causerAgent);
            this.SwitchLinkOperate("SawBlades", "On", this.interactingAgent);
            this.SwitchLinkOperate("Crushers", "On", this.interactingAgent);
            this.SwitchLinkOperate("FlameGrates", "On", this.interactingAgent);
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "TurnOnSecuritySystem");
        this.justTurnedOnSecuritySystem = true;
        StartCoroutine(this.JustDidAction());
    }

    /// <summary>
    /// Unlocks every Safe with the same startingChunk. Unlike the button scan, sector is not
    /// checked here.
    /// </summary>
    public void UnlockSafe(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                ObjectReal objectReal = this.gc.objectRealList[i];
                if (objectReal.objectName == "Safe" && this.startingChunk == objectReal.startingChunk)
                {
                    Safe safe = (Safe)objectReal;
                    safe.UnlockSafe();
                }
            }
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "UnlockSafe");
        this.justUnlockedSafe = true;
        StartCoroutine(this.JustDidAction());
    }

    /// <summary>
    /// On the server: awards InstallMalware quest points and plays a sound. If any cop bot exists,
    /// every cop bot gets the "Laptop" security type with refreshed beams and one enforcer comes
    /// from elevatorDown. Otherwise two enforcers come, one from each elevator. Both spawn calls
    /// pass the computer's position.
    /// </summary>
    public void InstallMalware(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
            this.gc.quests.AddBigQuestPoints(causerAgent, "InstallMalware");
            this.gc.audioHandler.Play(this, "InstallMalware");
            bool flag = false;
            // This loop only detects whether any cop bot exists and does not break; the conversion
            // happens in the second loop.
            for (int i = 0; i < this.gc.agentList.Count; i++)
            {
                if (this.gc.agentList[i].copBot)
                {
                    flag = true;
                }
            }
            if (flag)
            {
                for (int j = 0; j < this.gc.agentList.Count; j++)
                {
                    if (this.gc.agentList[j].copBot)
                    {
                        this.gc.agentList[j].oma.securityType = this.gc.agentList[j].oma.convertSecurityTypeToInt("Laptop");
                        this.gc.agentList[j].agentSecurityBeams.RemoveThenSpawnParticles(string.Empty);
                    }
                }
                this.gc.spawnerMain.SpawnEnforcer(causerAgent, null, this.gc.elevatorDown, "InstallMalware", this.tr.position);
            }
            else
            {
                this.gc.spawnerMain.SpawnEnforcer(causerAgent, null, this.gc.elevatorDown, "InstallMalware", this.tr.position);
                this.gc.spawnerMain.SpawnEnforcer(causerAgent, null, this.gc.elevatorUp, "InstallMalware", this.tr.position);
            }
            this.installedMalware = true;
            return;
        }
        causerAgent.objectMult.ObjectAction(this.objectNetID, "InstallMalware");
        this.justInstalledMalware = true;
        StartCoroutine(this.JustDidAction());
    }

    /// <summary>
    /// electionHacked is set on both paths, so HackElection disappears from the client menu at
    /// once. Only the server adds 2 to the main election score of each entry in playerAgentList.
    /// </summary>
    public void HackElection(Agent causerAgent)
    {
        if (this.gc.serverPlayer)
        {
            this.electionHacked = true;
            for (int i = 0; i < this.gc.playerAgentList.Count; i++)
            {
                this.gc.playerAgentList[i].ChangeMainElectionScore(2);
            }
            return;
        }
        this.electionHacked = true;
        causerAgent.objectMult.ObjectAction(this.objectNetID, "HackElection");
    }

    /// <summary>
    /// After 0.1 s this clears all five flags together, not only the one the caller set. An earlier
    /// action's timer can therefore clear a flag set by a later one.
    /// </summary>
    private IEnumerator JustDidAction()
    {
        yield return new WaitForSeconds(0.1f);
        this.justOpenedDoors = false;
        this.justUnlockedSafe = false;
        this.justTurnedOffSecuritySystem = false;
        this.justTurnedOnSecuritySystem = false;
        this.justInstalledMalware = false;
        yield break;
    }

    /// <summary>
    /// Receives forwarded requests and calls the same action methods with the original causer. When
    /// noMoreObjectActions is set, the dispatch is skipped. The flag is reset to false after every
    /// call, so it blocks just one call.
    /// </summary>
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
        if (!this.noMoreObjectActions)
        {
            switch (myAction)
            {
                case "OpenDoors":
                    this.OpenDoors(causerAgent);
                    break;
                case "CloseDoors":
                    this.CloseDoors(causerAgent);
                    break;
                case "PoisonWater":
                    this.PoisonWater(causerAgent);
                    break;
                case "ReleaseGas":
                    this.ReleaseGas(causerAgent);
                    break;
                case "TurnOffGas":
                    this.TurnOffGas(causerAgent);
                    break;
                case "OpenTrapDoors":
                    this.OpenTrapDoors(causerAgent);
                    break;
                case "OperateCrushers":
                    this.OperateCrushers(causerAgent);
                    break;
                case "SatelliteBroadcast":
                    this.SatelliteBroadcast(causerAgent);
                    break;
                case "SatelliteBroadcastHappy":
                    this.SatelliteBroadcastHappy(causerAgent);
                    break;
                case "TurnOffSecuritySystem":
                    this.TurnOffSecuritySystem(causerAgent);
                    break;
                case "TurnOnSecuritySystem":
                    this.TurnOnSecuritySystem(causerAgent);
                    break;
                case "UnlockSafe":
                    this.UnlockSafe(causerAgent);
                    break;
                case "InstallMalware":
                    this.InstallMalware(causerAgent);
                    break;
                case "HackElection":
                    this.HackElection(causerAgent);
                    break;
            }
        }
        this.noMoreObjectActions = false;
    }

    /// <summary>
    /// Each hit is compared with damageThreshold on its own, and no total is kept here: with 15, a
    /// hit of 14.9 leaves the computer alone and a hit of 15 destroys it.
    /// </summary>
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= (float)this.damageThreshold)
        {
            this.DestroyMe(damagerObject);
        }
    }

    /// <summary>
    /// The server spawns an "Alarm" noise of size 4 at the last attacker's position when one is
    /// known, otherwise at the computer. The SecurityCamSpot sound must come before
    /// MakeNonFunctional, because that call sets functional to false and would silence it.
    /// </summary>
    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        base.DestroyMe(damagerObject);
        if (this.gc.serverPlayer)
        {
            if (this.lastHitByAgent != null)
            {
                this.gc.spawnerMain.SpawnNoise(this.lastHitByAgent.tr.position, 4f, this, "Alarm", this.lastHitByAgent);
            }
            else
            {
                this.gc.spawnerMain.SpawnNoise(this.tr.position, 4f, this, "Alarm");
            }
        }
        if (!this.gc.cinematic && this.gc.levelType != "Tutorial" && this.functional)
        {
            this.gc.audioHandler.Play(this, "SecurityCamSpot");
        }
        this.MakeNonFunctional(damagerObject);
    }

    /// <summary>
    /// The functional check makes the shutdown run once even if this is called again. Outside
    /// Tutorial it turns off ten linked groups, including "Doors" with the same "Off" that
    /// OpenDoors uses, and "Safes".
    /// </summary>
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if (this.functional)
        {
            this.functional = false;
            this.DestroyLightReal();
            this.gc.audioHandler.Play(this, "SecurityShutdown");
            this.gc.audioHandler.StopSoundsOnDeath(this);
            if (this.gc.levelType != "Tutorial")
            {
                this.SwitchLinkOperate("Doors", "Off", this.lastHitByAgent);
                this.SwitchLinkOperate("LaserEmitters", "Off", this.lastHitByAgent);
                this.SwitchLinkOperate("SecurityCams", "Off", this.lastHitByAgent);
                this.SwitchLinkOperate("Turrets", "Off", this.lastHitByAgent);
                this.SwitchLinkOperate("FireSpewers", "Off", this.interactingAgent);
                this.SwitchLinkOperate("SwitchFloors", "Off", this.interactingAgent);
                this.SwitchLinkOperate("Safes", "Off", this.interactingAgent);
                this.SwitchLinkOperate("SawBlades", "Off", this.interactingAgent);
                this.SwitchLinkOperate("Crushers", "Off", this.interactingAgent);
                this.SwitchLinkOperate("FlameGrates", "Off", this.interactingAgent);
            }
        }
    }

    /// <summary>
    /// Beer is the only item handled. A "Combine" use destroys the item and sets functional to
    /// false directly, without MakeNonFunctional, so linked systems are not switched off. Beer
    /// returns true for any combineType; every other item returns false.
    /// </summary>
    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        if (item.invItemName == "Beer")
        {
            if (combineType == "Combine")
            {
                this.playerInvDatabase.DestroyItem(item);
                this.functional = false;
                Debug.Log("You broke the computer!");
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Whether an item can be used here depends only on its canBeUsedOnComputer flag.
    /// </summary>
    public override bool playerHasUsableItem(InvItem myItem)
    {
        return myItem.canBeUsedOnComputer;
    }

    /// <summary>
    /// Runs only while the computer is visible in its original place: not being destroyed, not
    /// facing north, active, with its shadow spawned and on camera. Every 0.2 s it swaps frames.
    /// Example: functional goes frame 0 → animateSpriteID2, then frame 1 → animateSpriteID, and
    /// repeats; non-functional always shows animateSpriteID. The countdown keeps its value while
    /// these conditions fail.
    /// </summary>
    public void AnimationSequence()
    {
        if (!this.destroying && this.direction != "N" && this.activeObject && !this.notInOriginalLocation && this.spawnedShadow && this.onCamera)
        {
            this.animationCountdown -= Time.deltaTime;
            if (this.animationCountdown <= 0f)
            {
                if (this.animationFrame == 0 && this.functional)
                {
                    this.ChangeSpriteByID(this.animateSpriteID2);
                    this.animationFrame = 1;
                }
                else
                {
                    this.ChangeSpriteByID(this.animateSpriteID);
                    this.animationFrame = 0;
                }
                this.animationCountdown = 0.2f;
            }
        }
    }

    /// <summary>
    /// The per-update hook does only the sprite animation here.
    /// </summary>
    public override void ObjectUpdate()
    {
        this.AnimationSequence();
    }
}
