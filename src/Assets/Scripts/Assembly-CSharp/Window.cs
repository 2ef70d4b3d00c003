/*
 * Implements a breakable window that sits in a wall tile and owns a child WindowHelper. SetVars
 * runs from Awake and RecycleAwake and registers the window in gc.windowList. SpawnActions
 * attaches and places the helper, sizes the collider for the facing, and swaps the tile's wall
 * material for Window. Start relinks the helper on clients and runs SetWindowAsWall once loading
 * is done. Damage under damageThreshold cracks an intact window. Damage at or above it, or a
 * finished window cutter, goes through SpecialWindowDestroy, which removes the wall tile and the
 * helper. Cross-peer state lives in the ora fields, and actions are relayed through ObjectAction.
 */
using System.Collections;
using UnityEngine;

public class Window : ObjectReal {
  /// <summary>
  /// Runs on every Awake and RecycleAwake, so each reuse adds the window to gc.windowList again;
  /// DestroyMe removes it.
  /// </summary>
  public void SetVars() {
    this.bulletsCanPass = true;
    this.noInterest = true;
    this.damageAccumulates = false;
    // DamagedObject compares each hit against this. A hit of 30 or more destroys the window, and a
    // smaller hit only cracks an intact one.
    this.damageThreshold = 30;
    this.windowType = "Normal";
    this.noiseHitVol = 2;
    this.strikeOnHit = true;
    this.noShadow = true;
    this.collidersDontDisappear = true;
    this.damageImmediateOnClient = true;
    this.importantToClient = true;
    this.alwaysVisibleRogueVision = true;
    this.gc.windowList.Add(this);
    this.isWindow = true;
  }

  /// <summary>
  /// Kept in ora.bool1 rather than a field, so the cracked state is read from and written to the
  /// shared ora object.
  /// </summary>
  public bool broken {
    get {
      return this.ora.bool1;
    }
    set {
      this.ora.bool1 = value;
    }
  }

  public WindowHelper windowHelper;

  public string windowHelperDir;

  public string windowType;

  public wallMaterialType wallMaterial;

  public bool reallyDestroyedWindow;

  public bool tempNoNoise;

  public bool hitWindowOnce {
    get {
      return this.ora.bool2;
    }
    set {
      this.ora.bool2 = value;
    }
  }

  public bool windowMeleeCanPass {
    get {
      return this.ora.bool3;
    }
    set {
      this.ora.bool3 = value;
    }
  }

  /// <summary>
  /// The getter reads ora.vector2_1 while the setter writes through Networkvector2_1. Start on
  /// clients reads it back to place the helper.
  /// </summary>
  public Vector3 windowHelperPosition {
    get {
      return this.ora.vector2_1;
    }
    set {
      this.ora.Networkvector2_1 = value;
    }
  }

  /// <summary>
  /// Resets the window for pooled reuse. A helper that throws is only logged, so the fields after
  /// the try block are still reset.
  /// </summary>
  public override void RevertAllVars() {
    base.RevertAllVars();
    this.broken = false;
    this.windowHelperDir = string.Empty;
    this.windowType = string.Empty;
    this.hitWindowOnce = false;
    this.wallMaterial = wallMaterialType.None;
    this.windowHelperPosition = Vector3.zero;
    try {
      this.windowHelper.tr.localPosition = Vector3.zero;
      this.windowHelper.RevertAllVars();
    }
    catch {
      Debug.LogError("Error in RevertAllVars windowHelper: " + this + " - " + this.windowHelper);
    }
    this.windowMeleeCanPass = false;
    this.reallyDestroyedWindow = false;
    this.tempNoNoise = false;
    if (this.windowHelper != null) {
      this.windowHelper.name = "WindowHelper";
    }
  }

  protected override void Awake() {
    base.Awake();
    this.SetVars();
  }

  /// <summary>
  /// After SetVars the helper is re-initialised too, because it is reused along with the window.
  /// </summary>
  public override void RecycleAwake() {
    base.RecycleAwake();
    this.SetVars();
    this.windowHelper.RecycleAwake();
    this.windowHelper.DoStart();
  }

  /// <summary>
  /// The helper lookup and child sprite offset run only on clients that are not the server, using
  /// values that SpawnActions stored in the ora fields.
  /// </summary>
  protected override void Start() {
    base.Start();
    if (!this.gc.serverPlayer) {
      if (this.tr.Find("WindowHelper") != null) {
        this.windowHelper = this.tr.Find("WindowHelper").GetComponent<WindowHelper>();
        this.windowHelper.window = this;
        this.windowHelper.tr.position = this.windowHelperPosition;
        this.windowHelper.startingChunk = this.startingChunk;
        this.windowHelper.startingChunkReal = this.startingChunkReal;
      }
      // Raises the child sprite 0.12 for N/S facings, the same offset SpawnActions uses. The tiny
      // negative z places it just in front.
      if (this.direction == "N" || this.direction == "S") {
        this.tr.GetChild(0).transform.localPosition = new Vector3(0f, 0.12f, -1E-06f);
      } else {
        this.tr.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -1E-06f);
      }
      // Copies the ora-backed flag into meleeCanPass, so a client joining after the window cracked
      // still lets melee through.
      if (this.windowMeleeCanPass) {
        this.meleeCanPass = true;
      }
    }
    base.StartCoroutine(this.SetWindowAsWall());
    // Only windows whose tile wall material was Wood stay flammable. All other materials are
    // fire-proof.
    if (this.wallMaterial != wallMaterialType.Wood) {
      this.fireProof = true;
    }
    // E/W windows get a narrower 0.32 by 0.84 collider and a matching taller hitbox.
    if (this.direction == "E" || this.direction == "W") {
      this.objectCollider.size = new Vector2(0.32f, 0.84f);
      this.objectSprite.objectHitbox.size = new Vector2(0.4f, 1.04f);
    }
  }

  /// <summary>
  /// Polls once per frame until gc.loadCompleteEarly, then marks the tile's wallSide as Window. It
  /// sets up the window tile, or removes the wall tile if the object is already destroyed.
  /// settingDoorFirstTime is set only around those calls.
  /// </summary>
  public IEnumerator SetWindowAsWall() {
    while (!this.gc.loadCompleteEarly) {
      yield return null;
    }
    TileData tileData = this.gc.tileInfo.GetTileData(this.tr.position);
    tileData.wallSide = wallSideType.Window;
    this.gc.tileInfo.settingDoorFirstTime = true;
    if (!this.destroyed) {
      this.gc.tileInfo.SetupWindowAtPosition(this.tr.position.x, this.tr.position.y, false);
    } else {
      this.gc.tileInfo.DestroyWallTileAtPosition(this.tr.position.x, this.tr.position.y, false, null);
    }
    this.gc.tileInfo.settingDoorFirstTime = false;
  }

  /// <summary>
  /// Called when the window is placed. It moves the helper to spawnPosition2 under this transform,
  /// stores the facing in both windowHelperDir and direction, and saves the helper position for
  /// clients.
  /// </summary>
  public void SpawnActions(Vector3 spawnPosition2, Vector3 spawnPosition3, int ownedByID, int myStartingChunk, string tempDir, int myExtraVar, BoxCollider2D boxCollider2D, tk2dTileMap tilemapWalls) {
    this.windowHelper = base.transform.Find("WindowHelper").GetComponent<WindowHelper>();
    this.windowHelper.transform.position = spawnPosition2;
    this.windowHelper.objectName = "WindowHelper";
    this.windowHelper.owner = ownedByID;
    this.windowHelper.startingChunk = myStartingChunk;
    this.windowHelper.startingPosition = base.transform.position;
    this.windowHelper.transform.SetParent(base.transform);
    this.windowHelperDir = tempDir;
    this.windowHelper.window = this;
    this.direction = tempDir;
    this.windowHelperPosition = this.windowHelper.transform.position;
    int num = 0;
    int num2 = 0;
    // num and num2 are the wall tilemap's tile indices at the window's position. They are used
    // below to rewrite that tile.
    tilemapWalls.GetTileAtPosition(new Vector2(base.transform.position.x, base.transform.position.y), out num, out num2);
    if (tempDir == "N" || tempDir == "S") {
      boxCollider2D.size = new Vector2(0.64f, 0.44f);
      boxCollider2D.offset = new Vector2(0f, 0.1f);
      base.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0.12f, -1E-06f);
    } else if (tempDir == "W" || tempDir == "E") {
      boxCollider2D.size = new Vector2(0.24f, 0.84f);
      boxCollider2D.offset = new Vector2(0f, -0.02f);
      // E/W windows are raised 0.28 and switched to the WindowNS sprite, which is also recorded as
      // startingObjectSprite.
      base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.28f, base.transform.position.z);
      this.spr.SetSprite(this.spr.GetSpriteIdByName("WindowNS"));
      this.startingObjectSprite = "WindowNS";
      base.transform.GetChild(0).transform.localPosition = new Vector3(0f, 0f, -1E-06f);
    }
    this.gc.tileInfo.tileArray[num, num2].wallMaterialOffset = 0;
    this.gc.tileInfo.tileArray[num, num2].wallMaterialOffsetTop = 0;
    // The tile's original material is kept before it is overwritten with Window, so Start can
    // decide fire-proofing from it.
    this.wallMaterial = this.gc.tileInfo.tileArray[num, num2].wallMaterial;
    this.gc.tileInfo.tileArray[num, num2].wallMaterial = wallMaterialType.Window;
  }

  public override void Interact(Agent agent) {
    base.Interact(agent);
    this.ShowObjectButtons();
  }

  /// <summary>
  /// buttons and buttonsExtra are parallel lists, so every Add to one is paired with an Add to the
  /// other. The cutter label shows the item count, for example " (3)". The slip cost label matches
  /// the damage taken in SlipThroughWindow.
  /// </summary>
  public override void DetermineButtons() {
    base.DetermineButtons();
    // Rapping is offered only when the agent is outdoors and not already touching the helper's
    // ObjectSprite trigger.
    if (!this.interactingAgent.interactionHelper.TriggerList.Contains(this.windowHelper.tr.Find("ObjectSprite").gameObject) && !this.gc.tileInfo.IsIndoors(this.interactingAgent.tr.position, false)) {
      this.buttons.Add("RapOnWindow");
      this.buttonsExtra.Add(string.Empty);
    }
    if (this.interactingAgent.inventory.HasItem("WindowCutter")) {
      this.buttons.Add("UseWindowCutter");
      this.buttonsExtra.Add(string.Concat(new object[]{
        " (",
        this.interactingAgent.inventory.FindItem("WindowCutter").invItemCount,
        ")"
      }));
    }
    if (this.broken && this.gc.levelType != "Tutorial") {
      this.buttons.Add("SlipThroughWindow");
      if (this.gc.challenges.Contains("LowHealth")) {
        this.buttonsExtra.Add(" - 7HP");
      } else {
        this.buttonsExtra.Add(" - 15HP");
      }
    }
  }

  public override void PressedButton(string buttonText) {
    base.PressedButton(buttonText);
    switch (buttonText) {
    case "UseItem":
      this.ShowUseOn("UseItem");
      break;
    case "RapOnWindow":
      this.RapOnWindow();
      this.StopInteraction();
      break;
    case "UseWindowCutter":
      // Starts a 2-second Cutting operation. FinishedOperating consumes the cutter and completes
      // the cut.
      base.StartCoroutine(this.Operating(this.interactingAgent, this.interactingAgent.inventory.FindItem("WindowCutter"), 2f, true, "Cutting"));
      break;
    case "SlipThroughWindow":
      this.SlipThroughWindow(this.interactingAgent);
      break;
    default:
      this.StopInteraction();
      break;
    }
  }

  /// <summary>
  /// Handles actions relayed from other peers. noMoreObjectActions blocks one call's handling and
  /// is cleared after every call.
  /// </summary>
  public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent, PlayfieldObject extraObject) {
    base.ObjectAction(myAction, extraString, extraFloat, causerAgent, extraObject);
    if (!this.noMoreObjectActions) {
      switch (myAction) {
      case "RapOnWindow":
        this.RapOnWindow();
        break;
      case "FinishWindowCutter":
        this.FinishWindowCutter(causerAgent);
        break;
      case "SpawnShards":
        // Shards are spawned only on a window that is not yet broken, because the cracking peer
        // already spawned its own.
        if (!this.broken) {
          this.SpawnShards(causerAgent);
        }
        break;
      }
    }
    this.noMoreObjectActions = false;
  }

  /// <summary>
  /// The server makes a radius-2 noise at the helper, tagged RapOnWindow, and plays the sound. A
  /// client forwards the request, and the server then runs this method through ObjectAction.
  /// </summary>
  public void RapOnWindow() {
    if (this.gc.serverPlayer) {
      Noise noise = this.gc.spawnerMain.SpawnNoise(this.windowHelper.tr.position, 2f, this.windowHelper, "WindowHelper");
      noise.type2 = "RapOnWindow";
      this.gc.audioHandler.Play(this.interactingAgent, "RapOnWindow");
    } else {
      this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "RapOnWindow");
    }
  }

  /// <summary>
  /// The server records the cutter as last hitter, destroys the window, makes a quiet 0.5 noise,
  /// runs OwnCheck and awards skill points. A client destroys the window locally and forwards the
  /// action.
  /// </summary>
  public void FinishWindowCutter(Agent causerAgent) {
    if (this.gc.serverPlayer) {
      this.lastHitByAgent = causerAgent;
      this.SpecialWindowDestroy(causerAgent);
      this.gc.spawnerMain.SpawnNoise(this.tr.position, 0.5f, null, null, causerAgent);
      this.gc.OwnCheck(causerAgent, this.go, "Normal", 0);
      causerAgent.skillPoints.AddPoints("RemoveWindowPoints");
    } else {
      this.SpecialWindowDestroy(causerAgent);
      causerAgent.objectMult.ObjectAction(this.objectNetID, "FinishWindowCutter");
    }
  }

  public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType) {
    if (item.invItemName == "WindowCutter") {
      if (combineType == "Combine") {
        base.StartCoroutine(this.Operating(this.interactingAgent, item, 2f, true, "Cutting"));
      }
      return true;
    }
    return false;
  }

  public override bool playerHasUsableItem(InvItem myItem) {
    return myItem.canBeUsedOnWindow;
  }

  public override void FinishedOperating() {
    if (this.operatingItem.invItemName == "WindowCutter") {
      // The cutter is consumed unless a trait saves it. ThiefToolsMayNotSubtract2 gives a
      // luck-adjusted 80 percent chance, and ThiefToolsMayNotSubtract gives 40 percent. The "2"
      // trait is checked first and wins.
      bool flag = true;
      if (this.operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract2")) {
        if (this.gc.percentChance(this.operatingAgent.DetermineLuck(80, "ThiefToolsMayNotSubtract", true))) {
          flag = false;
        }
      } else if (this.operatingAgent.statusEffects.hasTrait("ThiefToolsMayNotSubtract") && this.gc.percentChance(this.operatingAgent.DetermineLuck(40, "ThiefToolsMayNotSubtract", true))) {
        flag = false;
      }
      if (flag) {
        this.operatingAgent.inventory.SubtractFromItemCount(this.operatingItem, 1);
      }
      this.FinishWindowCutter(this.operatingAgent);
      this.StopInteraction();
    }
  }

  /// <summary>
  /// Moves the agent 0.32 to the opposite side of the window, along x for E/W and along y for N/S.
  /// For example, an agent left of an E window at x=10 lands at x=10.32.
  /// </summary>
  public void SlipThroughWindow(Agent myAgent) {
    this.gc.audioHandler.Play(myAgent, "MeleeHitAgentCutSmallClients");
    this.StopInteraction();
    if (this.direction == "E" || this.direction == "W") {
      if (myAgent.tr.position.x < this.tr.position.x) {
        myAgent.tr.position = new Vector3(this.tr.position.x + 0.32f, this.tr.position.y, myAgent.tr.position.z);
      } else {
        myAgent.tr.position = new Vector3(this.tr.position.x - 0.32f, this.tr.position.y, myAgent.tr.position.z);
      }
    } else if (myAgent.tr.position.y < this.tr.position.y) {
      myAgent.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + 0.32f, myAgent.tr.position.z);
    } else {
      myAgent.tr.position = new Vector3(this.tr.position.x, this.tr.position.y - 0.32f, myAgent.tr.position.z);
    }
    float num = 15f;
    myAgent.deathMethod = "BrokenGlass";
    if (this.gc.challenges.Contains("LowHealth")) {
      num = 7f;
    }
    // The cut never kills. At health 10 the cost of 15 becomes 9, leaving 1 HP, and at exactly 15
    // it becomes 14.
    if (myAgent.health <= num) {
      num = myAgent.health - 1f;
    }
    myAgent.statusEffects.ChangeHealth(-num);
  }

  /// <summary>
  /// First marks justHitWindow on an attacking agent. It also starts TempNoNoise when the attacker,
  /// the melee weapon's owner, or, with no damager, the last hitter has HitObjectsNoNoise.
  /// </summary>
  public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount) {
    base.DamagedObject(damagerObject, damageAmount);
    if (damagerObject != null) {
      if (damagerObject.tag == "Agent") {
        Agent agent = (Agent)damagerObject;
        agent.melee.meleeHitbox.justHitWindow = true;
        if (agent.statusEffects.hasTrait("HitObjectsNoNoise")) {
          base.StartCoroutine(this.TempNoNoise());
        }
      }
      if (damagerObject.tag == "Melee") {
        Agent agent2 = damagerObject.GetComponent<Melee>().agent;
        if (agent2.statusEffects.hasTrait("HitObjectsNoNoise")) {
          base.StartCoroutine(this.TempNoNoise());
        }
      }
    } else if (this.lastHitByAgent != null && this.lastHitByAgent.statusEffects.hasTrait("HitObjectsNoNoise")) {
      base.StartCoroutine(this.TempNoNoise());
    }
    // With the threshold at 30, a hit of 30 destroys the window and spawns shards if it was
    // intact. A hit of 29 on an intact window cracks it. A hit of 29 on a cracked window does
    // nothing more here.
    if (damageAmount >= (float)this.damageThreshold) {
      if (!this.broken) {
        this.SpawnShards(damagerObject);
      }
      this.SpecialWindowDestroy(damagerObject);
    } else if (!this.broken) {
      // Cracking makes the window passable to melee, sets the ora-backed flags for clients, and
      // removes its object agent.
      this.broken = true;
      this.meleeCanPass = true;
      this.windowMeleeCanPass = true;
      this.hitWindowOnce = true;
      this.cantMakeFollowersAttack = true;
      this.RemoveObjectAgent();
      base.StartCoroutine(this.JustDamaged());
      // Noise at the helper needs all of these: the window is not in a prison, this peer is the
      // server, a helper exists, and noise is not suppressed.
      if (this.prisonObject == 0 && this.gc.serverPlayer && this.windowHelper != null && !this.tempNoNoise) {
        this.gc.spawnerMain.SpawnNoise(this.windowHelper.tr.position, 2f, this.windowHelper, "WindowHelper");
      }
      Vector2 position = Vector2.zero;
      // Picks the cracked sprite for the facing and a second noise point one tile (0.64) away. For
      // example, an N window at y=5 makes noise at y=4.36.
      switch (this.windowHelperDir) {
      case "N":
        this.SetObjectSprite("WindowBroken");
        position = new Vector2(this.tr.position.x, this.tr.position.y - 0.64f);
        break;
      case "S":
        this.SetObjectSprite("WindowBroken");
        position = new Vector2(this.tr.position.x, this.tr.position.y + 0.64f);
        break;
      case "E":
        this.SetObjectSprite("WindowBrokenNS");
        position = new Vector2(this.tr.position.x - 0.64f, this.tr.position.y);
        break;
      case "W":
        this.SetObjectSprite("WindowBrokenNS");
        position = new Vector2(this.tr.position.x + 0.64f, this.tr.position.y);
        break;
      }
      if (this.gc.serverPlayer && !this.tempNoNoise) {
        this.gc.spawnerMain.SpawnNoise(position, 1f, null, null);
      }
      if (!this.dontPlayMultAudio) {
        this.gc.audioHandler.Play(this, "WindowDamage");
      }
      // Setting dontPlayMultAudio after the first play keeps SpecialWindowDestroy from repeating
      // the damage sound.
      this.dontPlayMultAudio = true;
      this.SpawnShards(damagerObject);
      // Other peers spawn their own shards through ObjectAction. Their copy skips the spawn if it
      // already shows the window broken.
      this.gc.playerAgent.objectMult.ObjectAction(this.objectNetID, "SpawnShards");
      this.destroying = true;
      base.StartCoroutine(this.lowerHitVol());
    }
  }

  /// <summary>
  /// StartCoroutine runs this up to the yield at once, so the flag is already set for the noise
  /// checks in the same DamagedObject call. It clears on the next frame.
  /// </summary>
  public IEnumerator TempNoNoise() {
    this.tempNoNoise = true;
    yield return null;
    this.tempNoNoise = false;
  }

  /// <summary>
  /// Sets Door.freerAgent to the last hitter. In multiplayer the server broadcasts the wall
  /// removal. The wall tile is then removed, the window tile rebuilt and wallSide cleared. The
  /// helper is taken out of every gc object list before it is destroyed, and finally the window
  /// itself is destroyed.
  /// </summary>
  public void SpecialWindowDestroy(PlayfieldObject damagerObject) {
    Door.freerAgent = this.lastHitByAgent;
    if (!this.dontPlayMultAudio) {
      this.gc.audioHandler.Play(this, "WindowDamage");
    }
    this.dontPlayMultAudio = true;
    if (this.gc.multiplayerMode && this.gc.serverPlayer) {
      this.gc.playerAgent.objectMult.DestroyWall(this.tr.position, this.tr.position, false, false, null);
    }
    this.gc.tileInfo.DestroyWallTileAtPosition(this.tr.position.x, this.tr.position.y, true, this.lastHitByAgent);
    this.gc.tileInfo.SetupWindowAtPosition(this.tr.position.x, this.tr.position.y, true);
    TileData tileData = this.gc.tileInfo.GetTileData(this.tr.position);
    tileData.wallSide = wallSideType.None;
    this.reallyDestroyedWindow = true;
    if (this.windowHelper != null) {
      this.gc.playfieldObjectDic.Remove(this.windowHelper.UID);
      this.gc.objectRealList.Remove(this.windowHelper);
      this.gc.objectRealListActive.Remove(this.windowHelper);
      this.gc.objectRealListAnimator.Remove(this.windowHelper);
      this.gc.objectRealListUpdate.Remove(this.windowHelper);
      this.windowHelper.DestroyMe();
    }
    this.DestroyMe(damagerObject);
    // E/W windows cover three tiles vertically, so the tile itself and the ones above and below
    // are flagged destroyedWindow. In multiplayer the server also sends an RPC.
    if (this.direction == "E" || this.direction == "W") {
      this.gc.tileInfo.tileArray[tileData.posX, tileData.posY].destroyedWindow = true;
      this.gc.tileInfo.tileArray[tileData.posX, tileData.posY + 1].destroyedWindow = true;
      this.gc.tileInfo.tileArray[tileData.posX, tileData.posY - 1].destroyedWindow = true;
      if (this.gc.serverPlayer && this.gc.multiplayerMode) {
        this.gc.playerAgent.objectMult.CallRpcDestroyWindow(tileData.posX, tileData.posY);
      }
    }
  }

  /// <summary>
  /// Also unregisters the window from gc.windowList. Clients rebuild the window tile locally, and
  /// E/W windows flag their three tiles as in SpecialWindowDestroy.
  /// </summary>
  public override void DestroyMe() {
    base.DestroyMe();
    this.gc.windowList.Remove(this);
    if (!this.gc.serverPlayer) {
      this.gc.tileInfo.SetupWindowAtPosition(this.tr.position.x, this.tr.position.y, true);
    }
    if (this.direction == "E" || this.direction == "W") {
      TileData tileData = this.gc.tileInfo.GetTileData(this.tr.position);
      this.gc.tileInfo.tileArray[tileData.posX, tileData.posY].destroyedWindow = true;
      this.gc.tileInfo.tileArray[tileData.posX, tileData.posY + 1].destroyedWindow = true;
      this.gc.tileInfo.tileArray[tileData.posX, tileData.posY - 1].destroyedWindow = true;
      if (this.gc.serverPlayer && this.gc.multiplayerMode) {
        this.gc.playerAgent.objectMult.CallRpcDestroyWindow(tileData.posX, tileData.posY);
      }
    }
  }

  /// <summary>
  /// One frame after cracking, lowers the hit noise volume from 2 to 1 and clears destroying.
  /// </summary>
  public IEnumerator lowerHitVol() {
    yield return null;
    this.noiseHitVol = 1;
    this.destroying = false;
  }

  /// <summary>
  /// Reuses one Wreckage item and reloads its sprite before each spawn. That gives nine pieces:
  /// Wreckage1 once and Wreckage2 to 5 twice each, all named from objectName.
  /// </summary>
  public void SpawnShards(PlayfieldObject damagerObject) {
    this.meleeCanPass = true;
    InvItem invItem = new InvItem();
    invItem.invItemName = "Wreckage";
    invItem.SetupDetails(false);
    invItem.LoadItemSprite(this.objectName + "Wreckage1");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
    invItem.LoadItemSprite(this.objectName + "Wreckage2");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
    invItem.LoadItemSprite(this.objectName + "Wreckage3");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
    invItem.LoadItemSprite(this.objectName + "Wreckage4");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
    invItem.LoadItemSprite(this.objectName + "Wreckage5");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
    invItem.LoadItemSprite(this.objectName + "Wreckage2");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
    invItem.LoadItemSprite(this.objectName + "Wreckage3");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
    invItem.LoadItemSprite(this.objectName + "Wreckage4");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
    invItem.LoadItemSprite(this.objectName + "Wreckage5");
    this.gc.spawnerMain.SpawnWreckage(this.tr.position, invItem, this, damagerObject, false);
  }
}
