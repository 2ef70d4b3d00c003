/*
 * Picks a level-wide event (a "level feeling"), stores its name in gc.levelFeeling, and runs the
 * setup and ongoing behaviour for it. StartLevelFeelings runs the one-off setup. It first decides
 * from the level number and challenges whether this level qualifies. It then takes a queued
 * sessionData.nextLevelFeeling or draws one through GetLevelFeeling, and for some feelings changes
 * agents, doors or spawns. The ongoing part starts separately: Awake or RealAwakeB launches
 * StartAfterNotification, which waits for startFeeling and then starts a clock, a repeating bomb
 * drop or an endless coroutine, mostly only on the server player. All shared state lives on the
 * GameController reached through gc, and the two effect coroutines pulse floorCover and the
 * scene's ambient lighting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelFeelings : MonoBehaviour
{
	/// <summary>
	/// Cached from the GameController.gameController singleton in Awake; every other method reads
	/// game state through it, so none of them can run before Awake has set it.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Polled once per frame by StartAfterNotification, which does nothing until this becomes true;
	/// nothing in this class sets it.
	/// </summary>
	public bool startFeeling;

    /// <summary>
    /// Stops the waiting coroutine from being started twice. It is set when the coroutine starts
    /// and cleared once that coroutine gets past its wait, so a later RealAwakeB call can start a
    /// new one.
    /// </summary>
    public bool awoken;

    /// <summary>
    /// Found by name in Awake, then recoloured by HarmAtIntervalEffect and
    /// StatusEffectChangeEffect.
    /// </summary>
    public tk2dSprite floorCover;

    /// <summary>
    /// Set by PlayGiantBombAnimation; nothing in this class clears it.
    /// </summary>
    public bool giantBombsExploded;

    private void Awake() {
        this.gc = GameController.gameController;
        if (!this.awoken) {
            this.awoken = true;
            // Awake and RealAwakeB share the same awoken guard, so whichever runs first starts the
            // only waiting coroutine.
            base.StartCoroutine(this.StartAfterNotification());
        }
        // The scene must contain an object named "FloorCover" with a tk2dSprite; GameObject.Find
        // returns null when no such object exists, and the GetComponent call then throws.
        floorCover = GameObject.Find("FloorCover").GetComponent<tk2dSprite>();
    }

    /// <summary>
    /// Repeats the coroutine start from Awake without caching gc or floorCover again, so it relies
    /// on Awake having already run.
    /// </summary>
    public void RealAwakeB() {
        if(!this.awoken) {
            this.awoken = true;
            base.StartCoroutine(this.StartAfterNotification());
        }
    }

    private IEnumerator StartAfterNotification() {
        // yield return null resumes on the next frame, so this checks startFeeling once per frame.
        while(!this.startFeeling) {
            yield return null;
        }
        // Cleared here, not at the end, so RealAwakeB can arm a fresh wait as soon as this one has
        // fired.
        this.awoken = false;
        // Only the first matching name acts. HarmAtIntervals and FindBombs only start the clock's
        // countdown on every machine, while DropBombs, Ooze, WarZone and StatusEffectChange start
        // only where gc.serverPlayer is true.
        if(this.gc.levelFeeling == "HarmAtIntervals") {
            this.gc.clock.countingDown = true;
        } else if(this.gc.levelFeeling == "DropBombs" && this.gc.serverPlayer == true) {
            // Invoked by method name: the first DropBomb comes 2 seconds after the feeling starts,
            // then one every 5 seconds; nothing in this class cancels it.
            base.InvokeRepeating("DropBomb", 2f, 5f);
        } else if(this.gc.levelFeeling == "FindBombs") {
            this.gc.clock.countingDown = true;
        } else if(this.gc.levelFeeling == "Ooze" && this.gc.serverPlayer == true) {
            // Ooze, WarZone and StatusEffectChange loop forever, so they end only when Unity stops
            // this component's coroutines, for example when its GameObject is deactivated or
            // destroyed.
            StartCoroutine(Ooze());
        } else if(this.gc.levelFeeling == "WarZone" && this.gc.serverPlayer == true) {
            StartCoroutine(WarZone());
        } else if(this.gc.levelFeeling == "StatusEffectChange" && this.gc.serverPlayer == true) {
            StartCoroutine(StatusEffectChange());
        }
        Debug.Log(this.gc.levelFeeling);
        yield break;
    }

    /// <summary>
    /// Returns a feeling name drawn from the "LevelFeelings" random list. It redraws until a draw
    /// passes every rule below, or returns an empty string when no draw is allowed.
    /// </summary>
    public string GetLevelFeeling() {
        // The "Alpha E3" version always gets PlanetOfApes, and level theme 5 never gets a feeling;
        // both checks come before any random draw.
        if(this.gc.version == "Alpha E3") {
            return "PlanetOfApes";
        }
        if(this.gc.levelTheme == 5) {
            return string.Empty;
        }
        // flag records whether the current draw is acceptable. Each rule below can only clear it,
        // except the newCraig override at the end of the loop.
        string text = string.Empty;
        bool flag = false;
        // The loop stops at the first draw that passes. After 200 rejected draws, text still holds
        // the last rejected name, which is blanked after the loop.
        for(int i = 0; !flag && i < 200; i++) {
            text = this.gc.rnd.RandomSelect("LevelFeelings", "Scenarios");
            flag = true;
            // Check if these level feelings are disabled completely
            if(this.gc.challenges.Contains("NoD_" + text)) {
                flag = false;
            }
            // On level theme 0, FindBombs is allowed only when the LevelFeelingsEveryLevel
            // challenge is active.
            if(this.gc.levelTheme == 0 && !this.gc.challenges.Contains("LevelFeelingsEveryLevel") && text == "FindBombs") {
                flag = false;
            }
            if(this.gc.levelTheme == 2) {
                if(text == "HarmAtIntervals" || text == "Lockdown") {
                    flag = false;
                }
            }
            // Levels whose loader reports lockdown walls never get FindBombs.
            if(this.gc.loadLevel.hasLockdownWalls == true && text == "FindBombs") {
                flag = false;
            }
            // Constraint for timelimits
            if(this.gc.challenges.Contains("TimeLimit") || this.gc.challenges.Contains("TimeLimit2") || this.gc.challenges.Contains("TimeLimitQuestsGiveMoreTime")) {
                if(text == "FindBombs" || text == "HarmAtIntervals") {
                    flag = false;
                }
            }
            // Constraint for zombie mutator and zombies welcome
            if(this.gc.challenges.Contains("ZombieMutator") || this.gc.challenges.Contains("ZombiesWelcome")) {
                if(text == "Zombies") {
                    flag = false;
                }
            }
            // Constraint for cannibals dont attack challenge
            if(this.gc.challenges.Contains("CannibalsDontAttack") && text == "WarZone") {
                flag = false;
            }
            // Constraint for sandbox mode
            if(this.gc.challenges.Contains("Sandbox")) {
                if(text == "FindBombs") {
                    flag = false;
                }
            }
            // Specific constraints and overrides
            if(text == "WarZone") {
                // WarZone is vetoed when any player agent is a Cannibal. It is also vetoed when
                // the multiplayer server's nextCharacter contains "Cannibal", and in demo mode.
                for(int j = 0; j < this.gc.playerAgentList.Count; j++) {
                    Agent agent = this.gc.playerAgentList[j];
                    if(agent.agentName == "Cannibal") {
                        flag = false;
                    }
                }
                if(this.gc.multiplayerMode == true && this.gc.serverPlayer == true && this.gc.networkManagerExtra.nextCharacter.Contains("Cannibal")) {
                    flag = false;
                }
                if(this.gc.demoMode) {
                    flag = false;
                }
            }
            if(text == "Lockdown") {
                for(int num2 = 0; num2 < this.gc.playerAgentList.Count; num2++) {
                    Agent agent2 = this.gc.playerAgentList[num2];
                    // Lockdown is vetoed when any player agent is a Cop or an enforcer, or, on a
                    // multiplayer server, when nextCharacter contains "Cop".
                    if(agent2.agentName == "Cop" || agent2.enforcer == true) {
                        flag = false;
                    }
                }
                if(this.gc.multiplayerMode == true && this.gc.serverPlayer == true) {
                    if(this.gc.networkManagerExtra.nextCharacter.Contains("Cop")) {
                        flag = false;
                    }
                }
            }
            if(text == "Bounty") {
                for(int num2 = 0; num2 < this.gc.playerAgentList.Count; num2++) {
                    Agent agent2 = this.gc.playerAgentList[num2];
                    // Bounty is vetoed for ShapeShifter, Slavemaster or Zombie players, and for
                    // players with any of the three listed traits.
                    if(agent2.agentName == "ShapeShifter" || agent2.agentName == "Slavemaster" || agent2.agentName == "Zombie") {
                        flag = false;
                    }
                    if(agent2.statusEffects.hasTrait("EveryoneHatesZombie") || agent2.statusEffects.hasTrait("Naked") || agent2.statusEffects.hasTrait("RandomPeopleSecretHate")) {
                        flag = false;
                    }
                }
                if(this.gc.multiplayerMode == true && this.gc.serverPlayer == true) {
                    if(this.gc.networkManagerExtra.nextCharacter.Contains("ShapeShifter") || this.gc.networkManagerExtra.nextCharacter.Contains("Slavemaster") || this.gc.networkManagerExtra.nextCharacter.Contains("Zombie")) {
                        flag = false;
                    }
                }
            }
            // When audioHandler.newCraig is true, the draw is accepted whatever the rules above
            // decided. On endless levels 2 and 3 it is also replaced: with curLevelEndless at 2,
            // the first pass returns "StatusEffectChange" whatever was drawn.
            if(this.gc.audioHandler.newCraig == true) {
                if(this.gc.sessionDataBig.curLevelEndless == 2 || this.gc.sessionDataBig.curLevelEndless == 3) {
                    text = "StatusEffectChange";
                }
                flag = true;
            }
        }
        // Callers treat an empty string as "no feeling", so a name that failed every attempt is
        // never returned.
        if(!flag) {
            text = string.Empty;
        }
        return text;
    }

    /// <summary>
    /// Counts every challenge whose name contains "NoD_" anywhere and returns true only when that
    /// count equals the number of entries in the static LevelFeelings table. For example, 12
    /// entries and 12 matching challenges give true, while 11 give false.
    /// </summary>
    public bool CanceledAllLevelFeelings() {
        int num = 0;
        for(int i = 0; i < this.gc.challenges.Count; i++) {
            if(this.gc.challenges[i].Contains("NoD_")) {
                num++;
            }
        }
        if(num != this.gc.rnd.randomListTableStatic["LevelFeelings"].elementList.Count) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// num is the level being asked about and num2 the level before it. Pass alreadyNextLevel as
    /// true when the session counters already point at that level. Example: not Endless, curLevel 5
    /// and alreadyNextLevel false give num 6 and num2 5, so a normal game returns true.
    /// </summary>
    public bool DoesNextLevelHaveFeeling(bool alreadyNextLevel) {
        int num = 0;
        int num2 = 0;
        if(!alreadyNextLevel) {
            if(this.gc.challenges.Contains("Endless")) {
                num = this.gc.sessionDataBig.curLevelEndless + 1;
                num2 = this.gc.sessionDataBig.curLevelEndless;
            } else {
                num = this.gc.sessionDataBig.curLevel + 1;
                num2 = this.gc.sessionDataBig.curLevel;
            }
        } else if(this.gc.challenges.Contains("Endless")) {
            num = this.gc.sessionDataBig.curLevelEndless;
            num2 = this.gc.sessionDataBig.curLevelEndless - 1;
        } else {
            num = this.gc.sessionDataBig.curLevel;
            num2 = this.gc.sessionDataBig.curLevel - 1;
        }
        // LevelFeelingsEveryLevel short-circuits every level test below.
        if(this.gc.challenges.Contains("LevelFeelingsEveryLevel")) {
            return true;
        }
        // In Endless the test is on num itself: every 4th level in a quick game and every 3rd
        // otherwise. For example, num 9 gives true in a normal game but false in a quick game.
        if(this.gc.challenges.Contains("Endless")) {
            if(this.gc.challenges.Contains("QuickGame") || this.gc.loadLevel.quickGame) {
                if(num % 4 == 0) {
                    return true;
                }
                return false;
            } else {
                if(num % 3 == 0) {
                    return true;
                }
                return false;
            }
            
        } else {
            // Outside Endless the test is on num2, the level before, so the lists 3, 7, 9 and 2,
            // 5, 8, 11, 14 mean levels 4, 8, 10 and 3, 6, 9, 12, 15. These are the same levels
            // StartLevelFeelings checks against curLevel.
            if(this.gc.challenges.Contains("QuickGame") || this.gc.loadLevel.quickGame) {
                if(num2 == 3 || num2 == 7 || num2 == 9) {
                    return true;
                }
                return false;
            } else {
                if(num2 == 2 || num2 == 5 || num2 == 8 || num2 == 11 || num2 == 14) {
                    return true;
                }
                return false;
            }
        }
    }
      
    /// <summary>
    /// Everything is wrapped in a try. Any exception not caught by a per-feeling handler logs one
    /// generic error and skips the rest of the setup.
    /// </summary>
    public void StartLevelFeelings() {
        try {
            if(this.gc.challenges.Contains("NoLevelFeelings")) {
                return;
            }
            // Nothing is set up when every feeling is banned by NoD_ challenges or when
            // gc.oneTimeVersion is true.
            if(this.CanceledAllLevelFeelings() || this.gc.oneTimeVersion) {
                return;
            } 
            // In each of the three level checks below, a feeling is chosen only when levelFeeling
            // is still null or empty, so a feeling that is already set is kept. A queued
            // sessionData.nextLevelFeeling wins over a new draw and is cleared when used, so it
            // applies to one level only.
            if(this.gc.challenges.Contains("QuickGame") || this.gc.loadLevel.quickGame) {
                if(!this.gc.sessionDataBig.challenges.Contains("Endless")) {
                    // In a non-Endless quick game, feelings come on levels 4, 8 and 10, or on
                    // every level with LevelFeelingsEveryLevel. These checks read
                    // sessionDataBig.challenges rather than gc.challenges.
                    if(this.gc.sessionDataBig.curLevel == 4 || this.gc.sessionDataBig.curLevel == 8 || this.gc.sessionDataBig.curLevel == 10 || this.gc.sessionDataBig.challenges.Contains("LevelFeelingsEveryLevel")) {
                        if(this.gc.levelFeeling == string.Empty || this.gc.levelFeeling == null) {
                            if(this.gc.sessionData.nextLevelFeeling != string.Empty && this.gc.sessionData.nextLevelFeeling != null) {
                                this.gc.levelFeeling = this.gc.sessionData.nextLevelFeeling;
                                this.gc.sessionData.nextLevelFeeling = string.Empty;
                            } else {
                                this.gc.levelFeeling = this.GetLevelFeeling();
                            }
                        }
                    }
                } else if(this.gc.sessionDataBig.curLevelEndless % 4 == 0 || this.gc.sessionDataBig.challenges.Contains("LevelFeelingsEveryLevel")) {
                    // In an Endless quick game, every level whose curLevelEndless is a multiple of
                    // 4 qualifies, for example 4, 8 and 12.
                    if(this.gc.levelFeeling == string.Empty || this.gc.levelFeeling == null) {
                        if(this.gc.sessionData.nextLevelFeeling != string.Empty && this.gc.sessionData.nextLevelFeeling != null) {
                            this.gc.levelFeeling = this.gc.sessionData.nextLevelFeeling;
                            this.gc.sessionData.nextLevelFeeling = string.Empty;
                        } else {
                            this.gc.levelFeeling = this.GetLevelFeeling();
                        }
                    }
                }
            } else if(this.gc.sessionDataBig.curLevel == 3 || this.gc.sessionDataBig.curLevel == 6 || this.gc.sessionDataBig.curLevel == 9|| this.gc.sessionDataBig.curLevel == 12 ||
                this.gc.sessionDataBig.curLevel == 15 || ((this.gc.sessionDataBig.challenges.Contains("Endless") && this.gc.sessionDataBig.curLevel % 3 == 0) || this.gc.sessionDataBig.challenges.Contains("LevelFeelingsEveryLevel"))) {
                // Reached in a normal game on levels 3, 6, 9, 12 and 15, on any multiple of 3 when
                // Endless is set, or on every level with LevelFeelingsEveryLevel.
                if(this.gc.levelFeeling == string.Empty || this.gc.levelFeeling == null) {
                    if(this.gc.sessionData.nextLevelFeeling != string.Empty && this.gc.sessionData.nextLevelFeeling != null) {
                        this.gc.levelFeeling = this.gc.sessionData.nextLevelFeeling;
                        this.gc.sessionData.nextLevelFeeling = string.Empty;
                    } else {
                        this.gc.levelFeeling = this.GetLevelFeeling();
                    }
                }
            }
            // The setup below runs for whatever levelFeeling holds now, including a value set
            // before this method ran. Each branch has its own try, so a failure logs that
            // feeling's name and the method still returns normally.
            if(this.gc.levelFeeling == "Lockdown") {
            //  Set up the level with the appropriate changes
                try {
                    // Lockdown starts with the policeLockdown flag and removes outdoor NPCs,
                    // keeping enforcers.
                    this.gc.policeLockdown = true;
                    this.RemoveOutdoorAgents("Lockdown");
                    for(int i = 0; i < this.gc.agentList.Count; i++) {
                        Agent agent = this.gc.agentList[i];
                        // Agents that own property (ownerID above 0) protect property at level 2
                        // if they did not protect it before, and vigilance level 1 becomes 2.
                        if(agent.ownerID > 0) {
                            if(agent.oma.modProtectsProperty == 0) {
                                agent.oma.modProtectsProperty = 2;
                            }
                            if(agent.modVigilant == 1) {
                                agent.modVigilant = 2;
                            }
                            // Each owner becomes Friendly toward unowned agents that are indoors,
                            // started in the same chunk, and are currently Neutral or Annoyed to
                            // it. The ownerID == 0 test keeps an owner from matching itself. This
                            // pass is quadratic in agentList.
                            for(int j = 0; j < this.gc.agentList.Count; j++) {
                                Agent agent2 = this.gc.agentList[j];
                                string rel = agent.relationships.GetRel(agent2);
                                if(agent.startingChunk == agent2.startingChunk && this.gc.tileInfo.IsIndoors(agent2.tr.position)
                                    && agent2.ownerID == 0 && (rel == "Neutral" || rel == "Annoyed")) {
                                    agent.relationships.SetRel(agent2, "Friendly");
                                }
                            }
                        }
                        // Cops are set to protect property at level 1 after the owner changes, so
                        // a cop that also owns property ends at 1. The Bounty setup later skips
                        // agents at level 1.
                        if(agent.agentName == "Cop" || agent.agentName == "Cop2") {
                            agent.oma.modProtectsProperty = 1;
                        }
                    }
                    // Doors are locked in a coroutine because the door objects may not all exist
                    // until loading completes.
                    base.StartCoroutine(this.LockDoors());
                } catch {
                    Debug.LogError("Error in StartLevelFeelings: Lockdown");
                }
            } else if(this.gc.levelFeeling == "Riot") {
                this.Riot();
            } else if(this.gc.levelFeeling == "Zombies") {
                try {
                    // The integer form of Random.Range excludes its upper bound, so this gives 25
                    // to 35 zombies.
                    int num19 = UnityEngine.Random.Range(25, 36);
                    for(int j = 0; j < num19; j++) {
                        Vector2 zero3 = Vector2.zero;
                        int num20 = 0;
                        // Up to 200 tries look for a spot at least 20 units from the player. A
                        // zero vector means no spot was found and stops the search. After 200
                        // close spots, the last one is used anyway.
                        do {
                            zero3 = this.gc.tileInfo.FindRandLocationGeneral(0.32f);
                            if(zero3 == Vector2.zero || Vector2.Distance(zero3, this.gc.playerAgent.tr.position) >= 20f) {
                                break;
                            }
                            num20++;
                        }
                        while (num20 < 200);
                        // A zombie is skipped only when no location at all was found.
                        if(zero3 != Vector2.zero) {
                            string text = "Zombie";
                            Agent agent = this.gc.spawnerMain.SpawnAgent(zero3, null, text);
                            agent.movement.RotateToAngleTransform(UnityEngine.Random.Range(0, 360));
                            agent.lowerItemChance = true;
                            // Removing the nonQuestObjectMarker keeps these spawned agents from
                            // carrying that marker object.
                            UnityEngine.Object.Destroy(agent.nonQuestObjectMarker);
                        }
                    }
                } catch {
                    Debug.LogError("Error in StartLevelFeelings: Zombies");
                }
            } else if(this.gc.levelFeeling == "Killer") {
                try {
                    // A single Robot is placed. The required distance from the player is 40 units
                    // for the first 100 tries and 20 afterwards, with 300 tries at most. For
                    // example, a spot 25 units away is rejected on try 50 but accepted on try 101.
                    Vector2 zero4 = Vector2.zero;
                    int num21 = 0;
                    int num22 = 40;
                    do {
                        zero4 = this.gc.tileInfo.FindRandLocationGeneral(0.32f);
                        num21++;
                        if(num21 > 100) {
                            num22 = 20;
                        }
                        if(zero4 == Vector2.zero || Vector2.Distance(zero4, this.gc.playerAgent.tr.position) >= (float)num22) {
                            break;
                        }
                    }
                    while (num21 < 300);
                    // Unlike the Zombies branch, this spawns even when the search ended on
                    // Vector2.zero.
                    this.gc.spawnerMain.SpawnAgent(zero4, null, "Robot");
                } catch {
                    Debug.LogError("Error in StartLevelFeelings: Killer");
                }
            } else if(this.gc.levelFeeling == "PlanetOfApes") {
                try {
                    // Every existing agent gets its skin, hair and facial hair chosen again by its
                    // agent name.
                    for(int m = 0; m < this.gc.agentList.Count; m++) {
                        Agent agent3 = this.gc.agentList[m];
                        agent3.agentHitboxScript.chooseSkinColor(agent3.agentName);
                        agent3.agentHitboxScript.chooseHairType(agent3.agentName);
                        agent3.agentHitboxScript.chooseHairColor(agent3.agentName, false);
                        agent3.agentHitboxScript.chooseFacialHairType(agent3.agentName);
                    }
                    Vector2 Location = new Vector2(47.41f, 59.1f);
                    // One Gorilla is placed at a fixed map position, made a giant with 1000 health
                    // and zero speed, and set to idle.
                    Agent agent4 = this.gc.spawnerMain.SpawnAgent(Location, null, "Gorilla");
                    agent4.movement.RotateToAngleTransform(270f);
                    agent4.statusEffects.AddTrait("ActualGiant");
                    agent4.statusEffects.AddStatusEffect("Giant");
                    agent4.healthMax = 1000f;
                    agent4.health = 1000f;
                    agent4.SetSpeed(0);
                    agent4.SetDefaultGoal("Idle");
                    // Hate is set both ways at level 5 between the gorilla and each player, so
                    // neither side needs to provoke the other.
                    for(int j = 0; j < this.gc.playerAgentList.Count; j++) {
                        agent4.relationships.SetRelHate(this.gc.playerAgentList[j], 5);
                        this.gc.playerAgentList[j].relationships.SetRelHate(agent4, 5);
                    }
                } catch {
                    Debug.LogError("Error in StartLevelFeelings: PlanetOfApes");
                }
            } else if(this.gc.levelFeeling == "Bounty") {
                try {
                    // The number of bounty hunters scales with level size and is truncated to an
                    // int. For example, a modifier of 0.75 gives 9, and the number is capped below
                    // at the count of eligible agents.
                    int num23 = (int)(12f * this.gc.loadLevel.levelSizeModifier);
                    List<Agent> list = new List<Agent>();
                    for(int j = 0; j < this.gc.agentList.Count; j++) {
                        Agent agent5 = this.gc.agentList[j];
                        bool flag2 = true;
                        // Eligible agents are non-players that are not fully tied to quests and do
                        // not protect property at level 1, which excludes lockdown cops. They must
                        // also not stand on a prison tile, not be ghosts and have no gang. A list
                        // of agent names, enforcers, arena battlers and anything with the Enslave
                        // ability are excluded as well.
                        if(agent5.isPlayer == 0 && !agent5.QuestInvolvementFull() && agent5.oma.modProtectsProperty != 1 && this.gc.tileInfo.GetTileData(agent5.tr.position).prison == 0 && !agent5.ghost && agent5.gang == 0 && agent5.agentName != "UpperCruster" && agent5.agentName != "ButlerBot" && agent5.agentName != "CopBot" && agent5.agentName != "Alien" && !agent5.enforcer && !agent5.arenaBattler && agent5.agentName != "Slavemaster" && (agent5.agentName != "Slavemaster" && !agent5.statusEffects.hasSpecialAbility("Enslave") && agent5.agentName != "Slave")) {
                            // An agent already Hostile to any player is left out, so hunters start
                            // out hiding their intent.
                            for ( int k = 0; k < this.gc.playerAgentList.Count; k++) {
                                Agent agent6 = this.gc.playerAgentList[k];
                                relStatus relCode = agent5.relationships.GetRelCode(agent6);
                                if(relCode == relStatus.Hostile) {
                                    flag2 = false;
                                }
                            }
                            if(flag2) {
                                list.Add(agent5);
                            }
                        }
                    }
                    if(list.Count < num23) {
                        num23 = list.Count;
                    }
                    for(int k = 0; k < num23; k++) {
                        // Each pick is removed from the list, so no agent is chosen twice.
                        Agent agent7 = list[UnityEngine.Random.Range(0, list.Count)];
                        agent7.bountyHunter = true;
                        list.Remove(agent7);
                        // Pickup sounds are muted while the weapon is given. Equipping the fist
                        // afterwards keeps that weapon out of hand until the hunter uses it.
                        agent7.inventory.DontPlayPickupSounds(true);
                        InvItem invItem = agent7.inventory.AddRandWeapon();
                        agent7.inventory.EquipWeapon(agent7.inventory.fist);
                        agent7.inventory.DontPlayPickupSounds(false);
                        // Agents given a projectile weapon are flagged; AddRandWeapon may return
                        // null, which leaves the flag unset.
                        if(invItem != null && invItem.itemType == "WeaponProjectile") {
                            agent7.bountyHunterProjectileWeapon = true;
                        }
                        for(int l = 0; l < this.gc.playerAgentList.Count; l++) {
                            // Each hunter secretly hates every player instead of showing open
                            // hostility.
                            agent7.relationships.SetSecretHate(this.gc.playerAgentList[l]);
                        }
                    }
                } catch {
                    Debug.LogError("Error in StartLevelFeelings: Bounty");
                }
            } else if(this.gc.levelFeeling == "HarmAtIntervals") {
                // HarmAtIntervals clears outdoor NPCs now; the damage is dealt later by
                // HarmAtIntervalEffect when the clock countdown triggers it.
                this.RemoveOutdoorAgents("HarmAtIntervals");
            } else if(this.gc.levelFeeling == "FindBombs") {
                // FindBombs sets the level's single quest; the explosion is handled by
                // FindBombsExplode.
                this.gc.quests.oneQuest = "FindBombs";
            } else if(this.gc.levelFeeling == "Mines") {
                try {
                    // Mines number 50 to 59 before scaling by level size. For example, 55 with a
                    // modifier of 0.5 gives 27.
                    int num24 = (int)(UnityEngine.Random.Range(50, 60) * this.gc.loadLevel.levelSizeModifier);
                    for(int j = 0; j < num24; j++) {
                        Vector2 zero5 = Vector2.zero;
                        int num25 = 0;
                        // The first round of up to 100 tries looks for a spot at least 5 units
                        // from the player. A second round of up to 50 tries runs only when the
                        // first ended on Vector2.zero.
                        do {
                            zero5 = this.gc.tileInfo.FindRandLocationGeneral(1f);
                            num25++;
                            if(zero5 == Vector2.zero || Vector2.Distance(zero5, this.gc.playerAgent.tr.position) >= 5f) {
                                break;
                            }
                        }
                        while (num25 < 100);
                        num25 = 0;
                        if(zero5 == Vector2.zero) {
                            do {
                                zero5 = this.gc.tileInfo.FindRandLocationGeneral(1f);
                                num25++;
                                if(zero5 == Vector2.zero || Vector2.Distance(zero5, this.gc.playerAgent.tr.position) >= 5f) {
                                    break;
                                }
                            }
                            while (num25 < 50);
                        }
                        // A mine is spawned even when both rounds ended on Vector2.zero.
                        ObjectReal objectReal = this.gc.spawnerMain.spawnObjectReal(zero5, null, "Mine");
                    }
                } catch {
                    Debug.LogError("Error in StartLevelFeelings: Mines");
                }
            } else if(this.gc.levelFeeling == "WarZone") {
                // WarZone removes outdoor NPCs here; the fighters are spawned later by the WarZone
                // coroutine on the server.
                this.RemoveOutdoorAgents("WarZone");
            }
        } catch {
            Debug.LogError("Error in StartLevelFeelings");
        }
    }

    /// <summary>
    /// Waits for gc.loadComplete plus one more frame, then locks every door marked outsideDoor. Any
    /// object named "Door" must actually be a Door, or the cast throws and the coroutine stops.
    /// </summary>
    private IEnumerator LockDoors() {
        while (!this.gc.loadComplete) {
            yield return null;
        }
        yield return null;
        for(int i = 0; i < this.gc.objectRealList.Count; i++) {
            ObjectReal objectReal = this.gc.objectRealList[i];
            if(objectReal.objectName == "Door") {
                Door Door = (Door)objectReal;
                if(Door.outsideDoor) {
                    Door.Lock();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Sorts non-player agents into those to remove and those to keep. An agent is removed unless
    /// it is indoors, is a Soldier, or is an enforcer during Lockdown. Standing on pool or
    /// city-park floor in either floor layer forces removal even when one of those keep rules
    /// applies.
    /// </summary>
    public void RemoveOutdoorAgents(string removalType) {
        List<Agent> list = new List<Agent>();
        for(int i = 0; i < this.gc.agentList.Count; i++) {
            Agent agent = this.gc.agentList[i];
            if(agent.isPlayer == 0) {
                bool flag = true;
                if(this.gc.tileInfo.IsIndoors(agent.tr.position, false)) {
                    flag = false;
                }
                if(removalType == "Lockdown" && agent.enforcer) {
                    flag = false;
                }
                if(agent.agentName == "Soldier") {
                    flag = false;
                }
                TileData tileData = this.gc.tileInfo.GetTileData(agent.tr.position);
                if(tileData.floorMaterial == floorMaterialType.Pool || tileData.floorMaterial == floorMaterialType.CityParkFloor || 
                   tileData.floorMaterial3 == floorMaterialType.Pool || tileData.floorMaterial3 == floorMaterialType.CityParkFloor) {
                    flag = true;
                }
                if(flag) {
                    list.Add(agent);
                } else {
                    // A kept agent loses every interest whose object is outdoors, so it has no
                    // reason to walk outside.
                    bool flag2 = false;
                    // Removing from agent.interests while foreach enumerates it would throw. Each
                    // removal breaks out and restarts the scan, until one full pass removes
                    // nothing.
                    while(!flag2) {
                        flag2 = true;
                        foreach(Interest interest in agent.interests) {
                            if(!this.gc.tileInfo.IsIndoors(interest.playfieldObject.tr.position)) {
                                agent.interests.Remove(interest);
                                flag2 = false;
                                break;
                            }
                        }
                    }
                }
            }
        }
        // Removal uses the same restart-after-each-remove pattern on the local list. On an empty
        // list the foreach does nothing and the loop ends after one pass.
        do {
            foreach(Agent agent2 in list) {
                list.Remove(agent2);
                agent2.DestroyMe();
                break;
            }
        }
        while (list.Count > 0);
    }

    /// <summary>
    /// Makes 35 spawn attempts, each using the Zombies branch's search for a spot 20 units or more
    /// from the player, and skips an attempt that found no spot.
    /// </summary>
    public void Riot() {
        int num = UnityEngine.Random.Range(30, 41);
        for(int i = 0; i < 35; i++) {
            Vector2 zero = Vector2.zero;
            int num2 = 0;
            do {
                zero = this.gc.tileInfo.FindRandLocationGeneral(0.32f);
                if(zero == Vector2.zero || Vector2.Distance(zero, (Vector2)this.gc.playerAgent.tr.position) >= 20f) {
                    break;
                }
                num2++;
            }
            while (num2 < 200);
            if(zero != Vector2.zero) {
                string text = string.Empty;
                do {
                    // The agent type is drawn from the "SlumsAgent" random list and redrawn while
                    // the draw is empty or OfficeDrone.
                    text = this.gc.rnd.RandomSelect("SlumsAgent", "Agents");
                } while (text == string.Empty || text == "OfficeDrone");
                Agent agent = this.gc.spawnerMain.SpawnAgent(zero, null, text);
                agent.movement.RotateToAngleTransform(UnityEngine.Random.Range(0, 360));
                agent.lowerItemChance = true;
                agent.oma.rioter = true;
                UnityEngine.Object.Destroy(agent.nonQuestObjectMarker);
            }
        }
        // Riot2 runs 0.1 seconds later, so the agents spawned here are already in agentList when
        // hostility is spread.
        base.Invoke("Riot2", 0.1f);
    }

    /// <summary>
    /// Every outdoor NPC that is unowned and not an enforcer turns Hateful toward each other agent
    /// it was Neutral, Annoyed or Friendly with, sets hate to 5 and records Hateful as its initial
    /// relation. Slaves are marked as rioters but change no relations.
    /// </summary>
    public void Riot2() {
        for(int i = 0; i < this.gc.agentList.Count; i++) {
            Agent agent = this.gc.agentList[i];
            if(agent.ownerID == 0 && agent.isPlayer == 0 && !this.gc.tileInfo.IsIndoors(agent.tr.position) && !agent.enforcer) {
                for(int j = 0; j < this.gc.agentList.Count; j++) {
                    Agent agent2 = this.gc.agentList[j];
                    string rel = agent.relationships.GetRel(agent2);
                    if(agent2 != agent && (rel == "Neutral" || rel == "Annoyed" || rel == "Friendly")) {
                        if(agent.agentName != "Slave") {
                            // These nested checks skip a target only when both the target's trait
                            // and the rioter's name match. For example, a Hobo spares agents with
                            // GenericAgentsAligned, but a Mafia rioter does not.
                            if(!agent2.statusEffects.hasTrait("GenericAgentsAligned") || !(agent.agentName == "Hobo")) {
                                if(!agent2.statusEffects.hasTrait("MafiaAligned") || !(agent.agentName == "Mafia")) {
                                    if(!agent2.statusEffects.hasTrait("CannibalsNeutral") || !(agent.agentName == "Cannibal")) {
                                        agent.relationships.SetRel(agent2, "Hateful");
                                        agent.relationships.SetRelHate(agent2, 5);
                                        agent.relationships.SetRelInitial(agent2, "Hateful");
                                    }
                                }
                            }
                        }
                    }
                }
                agent.oma.rioter = true;
                UnityEngine.Object.Destroy(agent.nonQuestObjectMarker);
            }
            // Every outdoor agent is set to always run, players and enforcers included, whether or
            // not it joined the riot.
            if(!this.gc.tileInfo.IsIndoors(agent.tr.position)) {
                agent.alwaysRun = true;
            }
        }
    }

    /// <summary>
    /// Sends level feeling event 0 through the player's objectMult and plays the harm pulse
    /// locally.
    /// </summary>
    public void HarmAtInterval() {
        this.gc.playerAgent.objectMult.LevelFeelingEvent(0);
        base.StartCoroutine(this.HarmAtIntervalEffect());
    }

    /// <summary>
    /// A two-phase fade that runs one step per physics tick. Phase 0 adds 40 to alpha and hits 255
    /// on the 7th step, since 280 is clamped to 255. Phase 1 takes 6 off per step and reaches 0
    /// about 43 steps later, which ends the loop.
    /// </summary>
    public IEnumerator HarmAtIntervalEffect() {
        // Sorting order -5 here, unlike 0 in StatusEffectChangeEffect.
        this.floorCover.GetComponent<tk2dSprite>().SortingOrder = -5;
        float alpha = 0f;
        byte alphaByte15x = 0;
        byte alphaByte = 0;
        this.gc.audioHandler.Play(this.gc.playerAgent, "RadiationBlast");
        int i = 0;
        do {
            // Fade in
            if (i == 0) {
                alpha += 40f;
                if (alpha >= 255f) {
                    alpha = 255f;
                    i++;
                    // Damage is dealt once, at the peak of the fade, in the same step that
                    // switches to phase 1.
                    for (int j = 0; j < this.gc.agentList.Count; j++) {
                        Agent agent = this.gc.agentList[j];
                        // An agent is hurt only if it is outdoors and still on the level, is not
                        // an object agent, ghost or inhuman, and has not fallen into a hole.
                        // Hidden agents are spared unless they are players, and disappeared agents
                        // are spared once the game is over.
                        if (!this.gc.tileInfo.IsIndoors(agent.tr.position, false) && !agent.finishedLevel && !agent.reachedExit && !agent.objectAgent && !agent.ghost && !agent.inhuman && (!agent.oma.hidden || agent.isPlayer != 0) && !agent.fellInHole && (!this.gc.mainGUI.questNotification.gameIsOver || !agent.disappeared)) {
                            // NPC damage is applied only by the server, and a player's damage only
                            // by that player's own local instance.
                            if (agent.isPlayer == 0 || agent.localPlayer) {
                                if (this.gc.serverPlayer || agent.localPlayer) {
                                    agent.deathMethod = "RadiationBlast";
                                    agent.deathKiller = "Nature";
                                    agent.statusEffects.ChangeHealth(-20f);
                                }
                            }
                        }
                    }
                }
            } else if (i == 1) {
                alpha -= 6f;
                if (alpha < 0f) {
                    alpha = 0f;
                }
            } else {
                i
                    ++;
            }

            // The floor tint's alpha peaks at 170, which is 255 divided by 1.5. At the peak, the
            // ambient sky's red and blue fall to 0, leaving it pure green, and ambient intensity
            // rises from 1 to 3.55.
            alphaByte15x = (byte)((float)alpha / 1.5f);
            alphaByte = (byte)alpha;
            this.floorCover.color = new Color32(9, 255, 33, (byte)alphaByte15x);
            RenderSettings.ambientSkyColor = new Color32((byte)(255 - alphaByte), 255, (byte)(255 - alphaByte), 255);
            RenderSettings.ambientIntensity = 1 + (alpha / 100);
            yield return new WaitForFixedUpdate();
        }
        while (alpha != 0f);
        yield break;
    }

    /// <summary>
    /// Picks one random player who is alive or faking death, not a ghost and not finished. It drops
    /// a normal falling bomb near that player, or does nothing when no player qualifies.
    /// </summary>
    public void DropBomb() {
        Agent agent = null;
        bool flag = true;
        List<Agent> list = new List<Agent>();
        for(int i = 0; i < this.gc.playerAgentList.Count; i++) {
            if((!this.gc.playerAgentList[i].dead || this.gc.playerAgentList[i].fakeDead) && !this.gc.playerAgentList[i].ghost && !this.gc.playerAgentList[i].finishedLevel) {
                list.Add(this.gc.playerAgentList[i]);
            }
        }
        if(list.Count > 0) {
            int index = UnityEngine.Random.Range(0, list.Count);
            agent = list[index];
            flag = false;
        }
        if(!flag) {
            Vector3 loc = this.gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.32f, 3.84f, false, false);
            BombFalling bombFalling = this.gc.spawnerMain.SpawnBombFalling(loc, "Normal");
            // The bomb's DropBomb coroutine runs on this component, so it stops along with this
            // component's other coroutines.
            base.StartCoroutine(bombFalling.DropBomb());
        }
    }

    /// <summary>
    /// Explodes whichever of up to three quest targets of the local player's first quest still hold
    /// a BigBomb, then plays the giant-explosion fade and screen effect. myQuests must contain at
    /// least one quest.
    /// </summary>
    public void FindBombsExplode() {
        if(this.gc.playerAgent.myQuests[0].questTarget1 != null && this.gc.playerAgent.myQuests[0].questTarget1.objectInvDatabase.HasItem("BigBomb")) {
            this.gc.spawnerMain.SpawnExplosion(this.gc.playerAgent.myQuests[0].questTarget1, this.gc.playerAgent.myQuests[0].questTarget1.tr.position, "Ridiculous");
        }
        if(this.gc.playerAgent.myQuests[0].questTarget2 != null && this.gc.playerAgent.myQuests[0].questTarget2.objectInvDatabase.HasItem("BigBomb")) {
            this.gc.spawnerMain.SpawnExplosion(this.gc.playerAgent.myQuests[0].questTarget2, this.gc.playerAgent.myQuests[0].questTarget2.tr.position, "Ridiculous");
        }
        if(this.gc.playerAgent.myQuests[0].questTarget3 != null && this.gc.playerAgent.myQuests[0].questTarget3.objectInvDatabase.HasItem("BigBomb")) {
            this.gc.spawnerMain.SpawnExplosion(this.gc.playerAgent.myQuests[0].questTarget3, this.gc.playerAgent.myQuests[0].questTarget3.tr.position, "Ridiculous");
        }
        this.PlayGiantBombAnimation();
        this.gc.playerAgent.objectMult.SpawnScreenEffect("GiantExplosion");
    }

    /// <summary>
    /// Sets giantBombsExploded, starts the Fader's giant-explosion fade, stops every sound and sets
    /// gc.stopThreeDSounds.
    /// </summary>
    public void PlayGiantBombAnimation() {
        this.giantBombsExploded = true;
        this.gc.mainGUI.fader2.GetComponent<Fader>().GiantExplosionFade();
        this.gc.audioHandler.StopAllSounds();
        this.gc.stopThreeDSounds = true;
    }

    private IEnumerator Ooze() {
        // Ooze starts 1.28 units below the starting point. That spot is registered as the first
        // ooze edge, spilled and drawn by rebuilding the liquid tilemap, and marked with an ooze
        // explosion.
        Vector2 startPoint = new Vector2(this.gc.startingPoint.tr.position.x, this.gc.startingPoint.tr.position.y - 1.28f);
        OozeEdge oozeEdge = new OozeEdge();
        oozeEdge.oozeEdgePosition = startPoint;
        this.gc.tileInfo.oozeEdges.Add(oozeEdge);
        this.gc.tileInfo.SpillOoze(startPoint);
        this.gc.tileInfo.tilemapLiquid.Build();
        this.gc.spawnerMain.SpawnExplosion(null, new Vector3(startPoint.x, startPoint.y, 0f), "Ooze");
        yield return new WaitForSeconds(1f);
        while (true) {
            this.gc.tileInfo.ExpandOoze();
            // Waits between 0.35 and 0.75 seconds, shortened by 0.02 per ooze edge and clamped to
            // at least 0.1. For example, a draw of 0.5 with 5 edges waits 0.4, while with 25 edges
            // it is clamped to 0.1.
            float wait = UnityEngine.Random.Range(0.35f, 0.75f);
            wait -= this.gc.tileInfo.oozeEdges.Count * 0.02f; // The more ooze the faster it spreads
            wait = Mathf.Clamp(wait, 0.1f, 10f);
            yield return new WaitForSeconds(wait);
        }
    }

    private IEnumerator WarZone() {
        int i = 0;
        // Soldiers spawn at three points 0.64 units below the down elevator. The point below the
        // up elevator is used only to measure how crowded that exit is.
        Vector3 loc1 = new Vector3(this.gc.elevatorDown.tr.position.x, this.gc.elevatorDown.tr.position.y - 0.64f, this.gc.elevatorDown.tr.position.z);
        Vector3 loc2 = new Vector3(this.gc.elevatorDown.tr.position.x - 0.64f, this.gc.elevatorDown.tr.position.y - 0.64f, this.gc.elevatorDown.tr.position.z);
        Vector3 loc3 = new Vector3(this.gc.elevatorDown.tr.position.x + 0.64f, this.gc.elevatorDown.tr.position.y - 0.64f, this.gc.elevatorDown.tr.position.z);
        Vector3 loc4 = new Vector3(this.gc.elevatorUp.tr.position.x, this.gc.elevatorUp.tr.position.y - 0.64f, this.gc.elevatorUp.tr.position.z);
        Vector3 loc5 = new Vector3(this.gc.elevatorUp.tr.position.x - 0.64f, this.gc.elevatorUp.tr.position.y - 0.64f, this.gc.elevatorUp.tr.position.z);
        Vector3 loc6 = new Vector3(this.gc.elevatorUp.tr.position.x + 0.64f, this.gc.elevatorUp.tr.position.y - 0.64f, this.gc.elevatorUp.tr.position.z);
        // Manholes are collected once, so cannibals come only from manholes that existed when the
        // coroutine started. With none, the index 0 chosen below is out of range and the coroutine
        // stops with an exception.
        List<Manhole> manholes = new List<Manhole>();
        for(int j = 0; j < this.gc.objectRealList.Count; j++) {
            if(this.gc.objectRealList[j].objectName == "Manhole") {
                manholes.Add(this.gc.objectRealList[j].GetComponent<Manhole>());
            }
        }
        while (true) {
            // Each pass counts the living war-zone soldiers and cannibals and how many are within
            // 14 units of their elevator points. It also counts dead outdoor agents into
            // droneAmount and loose outdoor items older than 3 seconds into zombieAmount.
            int cannibalAmount = 0;
            int soldierAmount = 0;
            int zombieAmount = 0;
            int droneAmount = 0;
            int soldierNearUp = 0;
            int cannibalNearDown = 0;
            bool warZoneQuestActive = false;
            for(int j = 0; j < this.gc.quests.mainQuestList.Count; j++) {
                Quest Quest = this.gc.quests.mainQuestList[j];
                if(Quest.questGiver == null && (Quest.questStatus != "Done" && Quest.questStatus != "Failed") && Quest.questDescription2.Contains("war zone")) {
                    warZoneQuestActive = true;
                }
            }
            warZoneQuestActive = true;
            for (int k = 0; k < this.gc.agentList.Count; k++) {
                Agent agent = this.gc.agentList[k];
                if(agent.agentName == "Soldier" && !agent.dead && agent.warZoneAgent) {
                    soldierAmount++;
                    if(Vector2.Distance(agent.curPosition, loc4) < 14f) {
                        soldierNearUp++;
                    }
                } else if(agent.agentName == "Cannibal" && !agent.dead && agent.warZoneAgent) {
                    cannibalAmount++;
                    if(Vector2.Distance(agent.curPosition, loc1) < 14f) {
                        cannibalNearDown++;
                    }
                }
                if(agent.dead && !agent.FellInHole() && !agent.disappeared && !this.gc.tileInfo.IsIndoors(agent.curPosition, false)) {
                    droneAmount++;
                }
            }
            for(int k = 0; k < this.gc.itemList.Count; k++) {
                Item item = this.gc.itemList[k];
                if(item.timeSinceSpawn > 3f && !item.fellInHole && !item.pickingUp && !item.destroyedForReal && !item.invItem.questItem && item.invItem.invItemName != "Key" && item.invItem.invItemName != "SafeCombination" && !this.gc.tileInfo.IsIndoors(item.curPosition, false) && item.canCleanUp) {
                    zombieAmount++;
                }
            }
            // ButlerBots come in stages at thresholds of 10, 20, 30 and 40, with i as the stage;
            // at stage 0 the item count must exceed 10. Stage 0 spawns two bots and moves straight
            // to stage 2. For example, 12 dead outdoors gives two bots, and the next bot comes
            // only when a count reaches 30.
            if((droneAmount >= 10 || zombieAmount > 10) && i == 0 || ((droneAmount >= 20 || zombieAmount >= 20) && i == 1 || ((droneAmount >= 30 || zombieAmount >= 30) && i == 2 || (droneAmount >= 40 || zombieAmount >= 40) && i == 3))) {
                if(i == 0) {
                    this.gc.spawnerMain.SpawnButlerBot();
                    i++;
                }
                this.gc.spawnerMain.SpawnButlerBot();
                i++;
            }
            // Each wave has 1 to 3 agents per side. A side is skipped whenever 2 soldiers are near
            // the up elevator or 2 cannibals are near the down elevator.
            int num11 = UnityEngine.Random.Range(1, 4);
            if(soldierNearUp >= 2 || cannibalNearDown >= 2) {
                num11 = 0;
            }
            int num12 = num11;
            int num13 = num11;
            // When one side leads by more than 8, the trailing side sends the full 3. For example,
            // 12 cannibals against 3 soldiers makes the soldier wave 3.
            if(num11 != 0) {
                if(cannibalAmount > soldierAmount && Mathf.Abs(cannibalAmount - soldierAmount) > 8) {
                    num12 = 3;
                }
                if(soldierAmount > cannibalAmount && Mathf.Abs(soldierAmount - cannibalAmount) > 8) {
                    num13 = 3;
                }
            }
            string text = string.Empty;
            Vector3 location = Vector3.zero;
            if(warZoneQuestActive || cannibalAmount > 0) {
                text = "Soldier";
                location = Vector3.zero;
                // Soldiers are capped at 16. Each wave takes a fresh gang number, and every agent
                // already in that gang is linked to the new one in both directions.
                if(soldierAmount < 16) {
                    Agent.gangCount++;
                    for(int l = 0; l < num12; l++) {
                        Vector3 position2 = loc1;
                        if(l == 0) {
                            position2 = loc1;
                        }
                        if(l == 1) {
                            position2 = loc2;
                        }
                        if(l == 2) {
                            position2 = loc3;
                        }
                        Agent agent2 = this.gc.spawnerMain.SpawnAgent(position2, null, text, "WarZoneHero");
                        agent2.warZoneAgent = true;
                        agent2.warZoneHero = true;
                        agent2.losCheckAtIntervals = false;
                        agent2.SetDefaultGoal("WanderFar");
                        agent2.gang = Agent.gangCount;
                        for(int j = 0; j < this.gc.agentList.Count; j++) {
                            Agent otherAgent = this.gc.agentList[j];
                            if(otherAgent.gang == agent2.gang) {
                                otherAgent.gangMembers.Add(agent2);
                                if(!agent2.gangMembers.Contains(otherAgent)) {
                                    agent2.gangMembers.Add(otherAgent);
                                }
                            }
                        }
                        agent2.inventory.DontPlayPickupSounds(true);
                        agent2.inventory.AddRandWeapon();
                        agent2.inventory.DontPlayPickupSounds(false);
                        agent2.brainUpdate.activeNextUpdate = true;
                    }
                }
            }
            // Waits one frame between the soldier wave and the cannibal wave.
            yield return null;
            if(warZoneQuestActive && cannibalAmount < 16) {
                text = "Cannibal";
                location = Vector3.zero;
                Agent.gangCount++;
                for(int l = 0; l < num13; l++) {
                    Manhole manhole = manholes[UnityEngine.Random.Range(0, manholes.Count)];
                    Vector3 position3 = manhole.curPosition;
                    Agent agent3 = this.gc.spawnerMain.SpawnAgent(position3, null, text, "WarZoneOpponent");
                    agent3.warZoneAgent = true;
                    agent3.warZoneOpponent = true;
                    agent3.losCheckAtIntervals = false;
                    agent3.oma.rioter = true;
                    agent3.noEnforcerAlert = true;
                    agent3.SetDefaultGoal("WanderFar");
                    agent3.gang = Agent.gangCount;
                    for(int j = 0; j < this.gc.agentList.Count; j++) {
                        Agent otherAgent2 = this.gc.agentList[j];
                        if(otherAgent2.gang == agent3.gang) {
                            otherAgent2.gangMembers.Add(agent3);
                            if(!agent3.gangMembers.Contains(otherAgent2)) {
                                agent3.gangMembers.Add(otherAgent2);
                            }
                        }
                    }
                    agent3.inventory.DontPlayPickupSounds(true);
                    agent3.inventory.AddRandWeapon();
                    agent3.inventory.DontPlayPickupSounds(false);
                    agent3.brainUpdate.activeNextUpdate = true;
                    // A cannibal that is on camera, or any cannibal in multiplayer, jumps out of
                    // its manhole toward one of eight points: 3 units along an axis or 1.5 units
                    // on each axis diagonally. Otherwise it is moved straight to a point 0.64
                    // units beside the manhole.
                    if(agent3.AgentOnCamera() || this.gc.multiplayerMode) {
                        // Jump out of the manhole
                        Vector2 jumpTarget = Vector2.zero;
                        switch(UnityEngine.Random.Range(0, 8)) {
                            case 0:
                                jumpTarget = new Vector2(manhole.curPosition.x + 3f, manhole.curPosition.y);
                                break;
                            case 1:
                                jumpTarget = new Vector2(manhole.curPosition.x - 3f, manhole.curPosition.y);
                                break;
                            case 2:
                                jumpTarget = new Vector2(manhole.curPosition.x, manhole.curPosition.y + 3f);
                                break;
                            case 3:
                                jumpTarget = new Vector2(manhole.curPosition.x, manhole.curPosition.y - 3f);
                                break;
                            case 4:
                                jumpTarget = new Vector2(manhole.curPosition.x + 1.5f, manhole.curPosition.y + 1.5f);
                                break;
                            case 5:
                                jumpTarget = new Vector2(manhole.curPosition.x - 1.5f, manhole.curPosition.y - 1.5f);
                                break;
                            case 6:
                                jumpTarget = new Vector2(manhole.curPosition.x + 1.5f, manhole.curPosition.y - 1.5f);
                                break;
                            case 7:
                                jumpTarget = new Vector2(manhole.curPosition.x - 1.5f, manhole.curPosition.y + 1.5f);
                                break;
                        }
                        agent3.jumpDirection = jumpTarget - manhole.curPosition;
                        agent3.jumpSpeed = 8f;
                        agent3.pathing = 1;
                        agent3.Jump();
                    } else {
                        // Place next to the manhole
                        Vector2 exitPosition = Vector2.zero;
                        switch(UnityEngine.Random.Range(0, 4)) {
                            case 0:
                                exitPosition = new Vector2(manhole.curPosition.x + 0.64f, manhole.curPosition.y);
                                break;
                            case 1:
                                exitPosition = new Vector2(manhole.curPosition.x - 0.64f, manhole.curPosition.y);
                                break;
                            case 2:
                                exitPosition = new Vector2(manhole.curPosition.x, manhole.curPosition.y + 0.64f);
                                break;
                            case 3:
                                exitPosition = new Vector2(manhole.curPosition.x, manhole.curPosition.y - 0.64f);
                                break;
                        }
                        agent3.tr.position = exitPosition;
                    }
                }
            }
            // The integer Random.Range gives a pause of 6 or 7 seconds between waves.
            yield return new WaitForSeconds(UnityEngine.Random.Range(6, 8));
        }
    }

    /// <summary>
    /// Every 10 seconds, sends level feeling event 1, plays the magenta pulse, and gives each
    /// eligible agent a new 10-unit status effect that differs from the one it got last time.
    /// </summary>
    private IEnumerator StatusEffectChange() {
        while (true) {
            this.gc.playerAgent.objectMult.LevelFeelingEvent(1);
            base.StartCoroutine(this.StatusEffectChangeEffect());
            for(int i = 0; i < this.gc.agentList.Count; i++) {
                Agent agent = this.gc.agentList[i];
                // Skips agents that are dead, ghosts, disappeared, teleporting, finished, at the
                // exit, fallen into a hole, faking death or object agents; hidden agents are
                // skipped unless they are players.
                if(!agent.dead && !agent.ghost && !agent.disappeared && !agent.teleporting && !agent.finishedLevel && !agent.reachedExit && !agent.FellInHole() && !agent.fakeDead && !agent.objectAgent && (!agent.oma.hidden || agent.isPlayer != 0)) {
                    string text = string.Empty;
                    if(agent.isPlayer == 0) {
                        // NPCs and players draw from different candidate lists: Paralyzed, Shrunk,
                        // Frozen and the vision and hearing effects are only for NPCs, while Giant
                        // and KillerThrower are only for players. The draw repeats while it
                        // matches the previous effect.
                        do {
                            text = (string)this.gc.Choose("Slow", "Fast", new string[] { "Strength", "Weak", "Paralyzed", "Accurate", "RegenerateHealth",
                            "Confused" , "Shrunk" , "AlwaysCrit" , "Invincible" , "Invisible" , "Resurrection" , "Dizzy" , "BadVision" , "ElectroTouch" , "HearingBlocked" , "Frozen"});
                        }
                        while (text == agent.previousStatusEffectChange);
                    } else {
                        bool flag = true;
                        do {
                            flag = true;
                            text = (string)this.gc.Choose("Slow", "Fast", new string[] { "Strength", "Weak", "Accurate", "RegenerateHealth",
                            "Confused" , "Giant" , "AlwaysCrit" , "Invincible" , "Invisible" , "Resurrection" , "Dizzy" , "ElectroTouch" , "KillerThrower"});
                            if(agent.shapeShifter || agent.originalWerewolf) {
                                if(text == "IncreaseAllStats" || text == "DecreaseAllStats") {
                                    flag = false;
                                }
                            }
                        }
                        while (text == agent.previousStatusEffectChange || !flag);
                    }
                    agent.statusEffects.AddStatusEffect(text, 10);
                    agent.previousStatusEffectChange = text;
                }
            }
            yield return new WaitForSeconds(10f);
        }
    }

    /// <summary>
    /// Same two-phase fade as HarmAtIntervalEffect, with no damage. It tints the floor cover
    /// magenta at sorting order 0 and drains the green channel of the ambient sky.
    /// </summary>
    public IEnumerator StatusEffectChangeEffect() {
        this.floorCover.GetComponent<tk2dSprite>().SortingOrder = 0;
        float alpha = 0f;
        byte alphaByte15x = 0;
        byte alphaByte = 0;
        this.gc.audioHandler.Play(this.gc.playerAgent, "StatusEffectShift");
        int i = 0;
        do {
            // Fade in
            if (i == 0) {
                alpha += 40f;
                if (alpha >= 255f) {
                    alpha = 255f;
                    i++;
                }
            } else if (i == 1) {
                alpha -= 6f;
                if (alpha < 0f) {
                    alpha = 0f;
                }
            } else {
                i++;
            }
            
            alphaByte15x = (byte)((float)alpha / 1.5f);
            alphaByte = (byte)alpha;
            this.floorCover.color = new Color32(255, 0, 255, (byte)alphaByte15x);
            RenderSettings.ambientSkyColor = new Color32(255, (byte)(255 - alphaByte), 255, 255);
            RenderSettings.ambientIntensity = 1 + (alpha / 100);
            yield return new WaitForFixedUpdate();
        }
        while (alpha != 0f);
        yield break;
    }

    /// <summary>
    /// Clears gc.levelFeeling; in multiplayer it also sends the end-of-feeling RPC through the
    /// local player's objectMult.
    /// </summary>
    public void EndLevelFeeling() {
        this.gc.levelFeeling = string.Empty;
        if(this.gc.multiplayerMode) {
            this.gc.playerAgent.objectMult.CallRpcEndLevelFeeling();
        }
    }
}
