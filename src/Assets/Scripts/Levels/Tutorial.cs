/*
 * Drives the scripted tutorial level as a string-keyed state machine. tutorialPart names the step
 * the player is on, and game events call the public entry methods, which act only when
 * tutorialPart matches; each then starts a coroutine that advances the step, has the guide give
 * the next instruction, and sometimes spawns an item. Update polls the player's position and
 * inventory for steps that have no event of their own, and runs the laser-line and rock checks.
 * Three one-time cinematics (the combustion, meeting the Bouncer, the exit) sit in front of the
 * step they gate, set a flag, then re-enter the normal step. Side events show a brief aside, and
 * if the step did not change meanwhile, StartCurrentPart replays the current instruction by
 * rerunning the coroutine that entered that step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Cached in Start and read by almost every member, so the public entry points assume Start has
    /// already run.
    /// </summary>
    private GameController gc;
    /// <summary>
    /// Name of the current step. Entry methods compare against it, and the Tutorial* coroutines
    /// usually set it twice: once before their first wait, so a repeated event during the delay no
    /// longer matches, and again at the end. "Move", set in Start, matches no entry method, Update
    /// case or StartCurrentPart case, so nothing advances until the intro chain sets "FirstMove".
    /// </summary>
    public string tutorialPart;
    /// <summary>
    /// Player agent as seen by Update and the laser and rock helpers. WaitForPlayerAgent fills it
    /// once the real player exists, and Update does nothing while it is null.
    /// </summary>
    public Agent agent;
    /// <summary>
    /// The guide who speaks every instruction and walks ahead of the player. StartCinematics picks
    /// the ResistanceLeader with the larger x, and the combustion cinematic later replaces it with
    /// tutorialAgent2.
    /// </summary>
    public Agent tutorialAgent;
    /// <summary>
    /// Last non-player Bouncer found in TutorialCinematic1. It carries the hard hat and the base
    /// key, and it is the target of the melee and tranquilizer steps.
    /// </summary>
    public Agent beatUpAgent;
    /// <summary>
    /// Last non-player Shopkeeper found in TutorialCinematic1. It is stocked with the hacking tool
    /// that the purchase step waits for.
    /// </summary>
    public Agent shopkeeperAgent;
    /// <summary>
    /// Second ResistanceLeader. The combustion cinematic hides it, moves it into place and promotes
    /// it to tutorialAgent.
    /// </summary>
    public Agent tutorialAgent2;
    public float timeCheck;
    /// <summary>
    /// Where the player stood when the movement hint appeared. Update measures the first move from
    /// here and ignores a zero value.
    /// </summary>
    public Vector3 agentInitialPosition;
    /// <summary>
    /// Reset to zero in Start. The exit cinematic picks an extra line for values 1 through 4 and
    /// none otherwise.
    /// </summary>
    public int tutorialPeopleKilled;
    public bool noTeleport;
    /// <summary>
    /// Set when the first door is broken instead of opened, so TutorialInteractDoor picks the B
    /// wording.
    /// </summary>
    private bool firstDoorDestroyed;
    /// <summary>
    /// Gates OpenedDoor: while false, completing the door step plays the combustion scene first. It
    /// is also set by the shopkeeper cinematic, so that scene and the combustion scene do not both
    /// play.
    /// </summary>
    private bool didCombustionCinematic;
    /// <summary>
    /// Keeps the 50 money from spawning again when StartCurrentPart replays TutorialOpenDoor.
    /// </summary>
    private bool spawnedMoney;
    /// <summary>
    /// Switches the purchase instruction to the B wording once the shopkeeper has been killed.
    /// </summary>
    private bool killedShopkeeper;
    private bool warnedAboutBreaking;
    /// <summary>
    /// This flag and the next let the quest sheet and object info lines show once per run of their
    /// coroutines. StartCurrentPart clears them so that a replay shows the line again.
    /// </summary>
    private bool showedOpenQuestSheetDialogue;
    private bool showedOpenObjectInfoDialogue;
    /// <summary>
    /// Stops TutorialOpenObjectInfo from spawning its first WallBypasser again on a replay.
    /// Replacements come from TutorialOutOfWallBypassers instead.
    /// </summary>
    private bool spawnedWallBypasserInitial;
    /// <summary>
    /// Gates OpenedRedDoor: while false, the red door plays the Bouncer cinematic first.
    /// </summary>
    private bool didMeetBeatUpAgent;
    /// <summary>
    /// This flag and the next make the bat and the tranquilizer gun spawn only the first time their
    /// step runs.
    /// </summary>
    private bool gaveBaseballBat;
    private bool gaveTranquilizerGun;
    /// <summary>
    /// Set when the laser hits the player during the last two steps. The exit cinematic then opens
    /// with the 1A line and a laugh.
    /// </summary>
    private bool lostHealthGenerator;
    /// <summary>
    /// Keeps the burger to one spawn. The exit cinematic also reads it to set tutorialSeeDoctor and
    /// play one more line.
    /// </summary>
    private bool spawnedBaconCheeseburger;
    /// <summary>
    /// didQuickHealth limits QuickHealth to one run for the whole tutorial.
    /// enteringTutorialQuickHealth lets that run show its line even when steppedNearLaser is not
    /// set.
    /// </summary>
    private bool didQuickHealth;
    private bool enteringTutorialQuickHealth;
    private bool spawnedRock;
    /// <summary>
    /// pickedUpRocks latches once the player holds a rock and stops ItemNearLaser from pulling
    /// items back. droppedRocks limits the dropped-rocks aside to one showing.
    /// </summary>
    private bool pickedUpRocks;
    private bool droppedRocks;
    public bool gaveSpecialAbility;
    /// <summary>
    /// Lets TutorialLoseHealth and TutorialQuickHealth show their lines. It is set by the
    /// triggering event or by StartCurrentPart and cleared once a line is shown.
    /// </summary>
    private bool steppedNearLaser;
    /// <summary>
    /// Limits the stepped-near-laser aside to one showing.
    /// </summary>
    private bool steppedNearLaserAlready;
    /// <summary>
    /// This flag and the next two keep each aside about hitting the guide to a single showing.
    /// </summary>
    private bool tranquilizedResistanceLeaderAlready;
    private bool rockedResistanceLeaderAlready;
    private bool bananaPeeledResistanceLeaderAlready;
    /// <summary>
    /// Keeps the base key to one spawn when the character sheet step is replayed.
    /// </summary>
    private bool gaveKey;
    /// <summary>
    /// Makes tranquilizing or killing the Bouncer advance the tutorial only once.
    /// </summary>
    private bool finishedBouncer;
    /// <summary>
    /// Gates CompleteMission: the first call plays the exit cinematic, and the call that ends the
    /// cinematic gives the final instruction.
    /// </summary>
    private bool didExitTutorialCinematic;

    /// <summary>
    /// Sets the first step, then waits for the player in a coroutine, because gc.playerAgent may
    /// not exist yet when this component starts.
    /// </summary>
    private void Start()
    {
        this.gc = GameController.gameController;
        this.tutorialPart = "Move";
        this.tutorialPeopleKilled = 0;
        base.StartCoroutine(this.WaitForPlayerAgent());
    }

    /// <summary>
    /// Polls once per frame until gc.playerAgent is non-null and no longer named TempPlayerAgent,
    /// then stores it in agent. Update stays idle until this finishes.
    /// </summary>
    private IEnumerator WaitForPlayerAgent()
    {
        while (this.gc.playerAgent == null)
        {
            yield return null;
        }
        while (this.gc.playerAgent.name == "TempPlayerAgent")
        {
            yield return null;
        }
        this.agent = this.gc.playerAgent;
        yield break;
    }

    /// <summary>
    /// Points gc.dialogueBox and both mainGUI fields at the same box, so later ShowDialogueBox,
    /// ShowText and finished checks all use it. "Small" selects DialogueBox2, and any other string,
    /// such as "Large", selects DialogueBox. Cinematics switch to Large, and the in-play steps
    /// switch back to Small.
    /// </summary>
    public void SetDialogueBox(string boxType)
    {
        if (boxType == "Small")
        {
            this.gc.dialogueBox = this.gc.mainGUI.transform.Find("DialogueBox2").GetComponent<DialogueBox>();
            this.gc.mainGUI.dialogueBox = this.gc.dialogueBox.gameObject;
            this.gc.mainGUI.dialogueBoxScript = this.gc.dialogueBox.GetComponent<DialogueBox>();
        }
        else
        {
            this.gc.dialogueBox = this.gc.mainGUI.transform.Find("DialogueBox").GetComponent<DialogueBox>();
            this.gc.mainGUI.dialogueBox = this.gc.dialogueBox.gameObject;
            this.gc.mainGUI.dialogueBoxScript = this.gc.dialogueBox.GetComponent<DialogueBox>();
        }
    }

    /// <summary>
    /// Finds the two guides among every ResistanceLeader in gc.agentList, then starts the facing
    /// loop and the first cinematic. The leader with the larger x becomes tutorialAgent whatever
    /// the list order: with leaders at x 40 and 56, the one at 56 becomes tutorialAgent and the one
    /// at 40 becomes tutorialAgent2.
    /// </summary>
    public void StartCinematics()
    {
        this.gc.cinematics.currentCinematic = "Tutorial";
        for (int i = 0; i < this.gc.agentList.Count; i++)
        {
            Agent agent1 = this.gc.agentList[i];
            if (agent1.agentName == "ResistanceLeader")
            {
                if (this.tutorialAgent != null)
                {
                    if (this.tutorialAgent.tr.position.x < agent1.tr.position.x)
                    {
                        this.tutorialAgent2 = this.tutorialAgent;
                        this.tutorialAgent = agent1;
                    }
                    else
                    {
                        this.tutorialAgent2 = agent1;
                    }
                }
                else
                {
                    this.tutorialAgent = agent1;
                }
            }
        }
        // The facing loop starts before the cinematic, but it skips its turn whenever gc.cinematic
        // is set.
        base.StartCoroutine(this.ResistanceLeaderFacePlayer());
        base.StartCoroutine(this.TutorialCinematic1());
    }

    /// <summary>
    /// Prepares the cast before the intro. It stocks the Bouncer and Shopkeeper inventories, gives
    /// the player a random short hairstyle and plain hair colour with no facial hair, and gives
    /// both guides fixed looks. Each lookup keeps the last non-player match in gc.agentList.
    /// </summary>
    public IEnumerator TutorialCinematic1()
    {
        this.gc.versionText2.gameObject.SetActive(false);
        this.gc.SetCursorVisible(false);
        this.gc.hideCursor = true;
        for (int i = 0; i < this.gc.agentList.Count; i++)
        {
            if (this.gc.agentList[i].agentName == "Bouncer" && this.gc.agentList[i].isPlayer == 0)
            {
                this.beatUpAgent = this.gc.agentList[i];
            }
        }
        // The hard hat goes through SetupDetails and then takes its count from initCount, unlike
        // the key below, whose count is set directly.
        InvItem invItem = new InvItem();
        invItem.invItemName = "HardHat";
        invItem.SetupDetails(false);
        invItem.invItemCount = invItem.initCount;
        this.beatUpAgent.inventory.AddItem(invItem);
        // The key is tagged with chunk 0, sector 0 and ResistanceBase as its contents.
        // SpawnTutorialItem builds the key it spawns for the player the same way.
        InvItem invItem2 = new InvItem();
        invItem2.invItemName = "Key";
        invItem2.invItemCount = 1;
        invItem2.invInterface = this.gc.mainGUI.invInterface;
        invItem2.specificChunk = 0;
        invItem2.specificSector = 0;
        invItem2.chunks.Add(0);
        invItem2.sectors.Add(0);
        invItem2.contents.Add("ResistanceBase");
        this.beatUpAgent.inventory.AddItem(invItem2);
        // Sets the Bouncer's hate toward the player to level 5 before the fight steps begin.
        this.beatUpAgent.relationships.SetRelHate(this.gc.playerAgent, 5);
        for (int j = 0; j < this.gc.agentList.Count; j++)
        {
            if (this.gc.agentList[j].agentName == "Shopkeeper" && this.gc.agentList[j].isPlayer == 0)
            {
                this.shopkeeperAgent = this.gc.agentList[j];
            }
        }
        InvItem invItem3 = new InvItem();
        invItem3.invItemName = "HackingTool";
        invItem3.SetupDetails(false);
        invItem3.invItemCount = 1;
        this.shopkeeperAgent.inventory.AddItem(invItem3);
        // Each chosen look is copied into index 1 of the matching sessionData arrays, so the
        // session holds what the hitbox now shows.
        this.gc.playerAgent.agentHitboxScript.hairType = this.gc.rnd.RandomSelect("ShortStyles", "HairTypes");
        this.gc.sessionData.hairType[1] = this.gc.playerAgent.agentHitboxScript.hairType;
        this.gc.playerAgent.agentHitboxScript.hairColorName = this.gc.rnd.RandomSelect("NormalColorsNoGrey", "HairTypes");
        this.gc.playerAgent.agentHitboxScript.GetColorFromString(this.gc.playerAgent.agentHitboxScript.hairColorName, "Hair");
        this.gc.sessionData.hairColorName[1] = this.gc.playerAgent.agentHitboxScript.hairColorName;
        this.gc.sessionData.hairColor[1] = this.gc.playerAgent.agentHitboxScript.hairColor;
        this.gc.playerAgent.agentHitboxScript.canHaveFacialHair = false;
        this.gc.playerAgent.agentHitboxScript.facialHair.gameObject.SetActive(false);
        this.gc.playerAgent.agentHitboxScript.facialHairWB.gameObject.SetActive(false);
        this.gc.playerAgent.agentHitboxScript.facialHairType = "None";
        this.gc.sessionData.skinColorName[1] = this.gc.playerAgent.agentHitboxScript.skinColorName;
        this.gc.sessionData.skinColor[1] = this.gc.playerAgent.agentHitboxScript.skinColor;
        // Each of the three appearance blocks ends with MustRefresh and UpdateAnim after all its
        // fields are set. A field changed after these two calls comes after the refresh.
        this.gc.playerAgent.agentHitboxScript.MustRefresh();
        this.gc.playerAgent.agentHitboxScript.UpdateAnim();
        this.tutorialAgent.agentHitboxScript.canHaveFacialHair = true;
        this.tutorialAgent.agentHitboxScript.facialHair.gameObject.SetActive(true);
        this.tutorialAgent.agentHitboxScript.facialHairWB.gameObject.SetActive(true);
        this.tutorialAgent.agentHitboxScript.hairType = "Sidewinder";
        this.tutorialAgent.agentHitboxScript.facialHairType = "Beard";
        this.tutorialAgent.agentHitboxScript.hairColorName = "Orange";
        this.tutorialAgent.agentHitboxScript.facialHairColorName = "Orange";
        this.tutorialAgent.agentHitboxScript.skinColorName = "PaleSkin";
        this.tutorialAgent.agentHitboxScript.GetColorFromString("Orange", "Hair");
        // Facial hair colour is copied from hairColor right after GetColorFromString has set it
        // for Orange, so these two calls must stay in this order. The same holds for Brown below.
        this.tutorialAgent.agentHitboxScript.facialHairColor = this.tutorialAgent.agentHitboxScript.hairColor;
        this.tutorialAgent.agentHitboxScript.GetColorFromString("PaleSkin", "Skin");
        this.tutorialAgent.agentHitboxScript.MustRefresh();
        this.tutorialAgent.agentHitboxScript.UpdateAnim();
        this.tutorialAgent2.agentHitboxScript.canHaveFacialHair = true;
        this.tutorialAgent2.agentHitboxScript.facialHair.gameObject.SetActive(true);
        this.tutorialAgent2.agentHitboxScript.facialHairWB.gameObject.SetActive(true);
        this.tutorialAgent2.agentHitboxScript.hairType = "Curtains";
        this.tutorialAgent2.agentHitboxScript.facialHairType = "MustacheRedneck";
        this.tutorialAgent2.agentHitboxScript.hairColorName = "Brown";
        this.tutorialAgent2.agentHitboxScript.facialHairColorName = "Brown";
        this.tutorialAgent2.agentHitboxScript.skinColorName = "WhiteSkin";
        this.tutorialAgent2.agentHitboxScript.GetColorFromString("Brown", "Hair");
        this.tutorialAgent2.agentHitboxScript.facialHairColor = this.tutorialAgent2.agentHitboxScript.hairColor;
        this.tutorialAgent2.agentHitboxScript.GetColorFromString("WhiteSkin", "Skin");
        this.tutorialAgent2.agentHitboxScript.MustRefresh();
        this.tutorialAgent2.agentHitboxScript.UpdateAnim();
        // Half a second after setup, control moves to the black-screen intro.
        yield return new WaitForSeconds(0.5f);

        this.BlackScreenDialogue();
        yield break;
    }

    /// <summary>
    /// Runs for the life of this component. Every 0.1 seconds it turns the current guide toward the
    /// player, unless the guide is walking or dead or a cinematic is on, so scripted walks and
    /// cinematic turns are not overridden. It reads tutorialAgent on each pass, so it follows the
    /// swap to tutorialAgent2.
    /// </summary>
    private IEnumerator ResistanceLeaderFacePlayer()
    {
        while (true)
        {
            if (this.tutorialAgent != null && !this.tutorialAgent.walking && !this.tutorialAgent.dead && !this.gc.cinematic)
            {
                this.tutorialAgent.movement.RotateToObject(this.gc.playerAgent);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Starts a non-skippable cinematic with the player as its subject, then hands off to the timed
    /// intro coroutine. currentCinematic is assigned only after StartCinematic.
    /// </summary>
    public void BlackScreenDialogue()
    {
        this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
        this.gc.cinematics.canSkip = false;
        this.gc.cinematics.StartCinematic();
        this.gc.cinematics.currentCinematic = "BlackScreenDialogue";
        this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
        base.StartCoroutine(this.BlackScreenDialogue2());
    }

    /// <summary>
    /// Plays the opening. Two texts appear on IntroText, each for 1.7 seconds with a 0.3 second
    /// gap. Eleven Intro lines follow in the dialogue box, then the whoosh, the tutorial music and
    /// the animated logo.
    /// </summary>
    public IEnumerator BlackScreenDialogue2()
    {
        this.gc.cinematics.cameraFocus = this.gc.playerAgent.tr;
        // IntroText is found by name under mainGUI, reused for both texts, and hidden afterwards.
        Text introText = this.gc.mainGUI.transform.Find("IntroText").GetComponent<Text>();
        introText.gameObject.SetActive(true);
        introText.text = this.gc.nameDB.GetName("VeltaToPresents", "Interface");
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "Intro_Hit");
        yield return new WaitForSeconds(1.7f);
        introText.text = string.Empty;
        yield return new WaitForSeconds(0.3f);
        introText.text = this.gc.nameDB.GetName("AGameBy", "Interface");
        introText.text += "\nJordan Vale";
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "Intro_Hit");
        yield return new WaitForSeconds(1.7f);
        introText.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        this.gc.audioHandler.MusicPlay();
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "Intro_Hit");
        // The cursor is shown only for keyboard players, but hideCursor is cleared for everyone
        // while the dialogue waits for input.
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            this.gc.SetCursorVisible(true);
        }
        this.gc.hideCursor = false;
        this.gc.mainGUI.ShowDialogueBox();
        // Overriding the canvas sorting to order 8 draws the intro box above canvases with a lower
        // order.
        this.gc.dialogueBox.GetComponent<Canvas>().overrideSorting = true;
        this.gc.dialogueBox.GetComponent<Canvas>().sortingOrder = 8;
        this.gc.dialogueBox.SetupInstructionText();
        // Each ShowText runs as its own coroutine, and the loop after it yields one frame at a
        // time until the box reports finished, so the lines appear strictly one after another.
        // Every cinematic below uses the same pattern.
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_1", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_2", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_3", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_4", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_5", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_6", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_7", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_8", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_9", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_10", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(null, this.gc.nameDB.GetName("Intro_11", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        // Once the last line is done, the box is hidden and the cursor hidden again before the
        // logo plays.
        this.gc.mainGUI.HideDialogueBox();
        this.gc.SetCursorVisible(false);
        this.gc.hideCursor = true;
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "Intro_Whoosh");
        yield return new WaitForSeconds(1.1f);
        // In debug mode the music clip is left as it is. Otherwise the tutorial start track is
        // taken from musicTrackDic before playback.
        if (!this.gc.debugMode)
        {
            this.gc.musicPlayer.clip = this.gc.sessionDataBig.musicTrackDic["Track_A_Tutorial_Start"];
        }
        this.gc.audioHandler.MusicPlay();
        this.gc.audioHandler.PlayMust(this.gc.playerAgent, "Intro_Hit");
        // The logo animation is restarted from normalized time 0. LogoFinished is the method that
        // hides it and continues.
        this.gc.mainGUI.transform.Find("AnimatedLogo").gameObject.SetActive(true);
        this.gc.mainGUI.transform.Find("AnimatedLogo").GetComponent<Animator>().Play("AnimatedLogo", 0, 0f);
        yield break;
    }

    /// <summary>
    /// Acts only on the tutorial level. It hides the logo and continues toward the first in-world
    /// dialogue.
    /// </summary>
    public void LogoFinished()
    {
        if (this.gc.levelType == "Tutorial")
        {
            this.gc.mainGUI.transform.Find("AnimatedLogo").gameObject.SetActive(false);
            base.StartCoroutine(this.LogoFinished2());
        }
    }

    /// <summary>
    /// Marks the LogoFinished step, hides the interface and makes the player disappear. After
    /// pauses of 0.5, 0.2 and 0.3 seconds it restores the version text and starts FirstDialogue.
    /// The player reappears in FirstDialogue2.
    /// </summary>
    private IEnumerator LogoFinished2()
    {
        yield return new WaitForSeconds(0.5f);
        this.tutorialPart = "LogoFinished";
        this.gc.cinematics.HideInterface();
        this.gc.playerAgent.statusEffects.Disappear();
        yield return new WaitForSeconds(0.2f);
        this.gc.SetVersionText();
        yield return new WaitForSeconds(0.3f);
        this.FirstDialogue();
        yield break;
    }

    /// <summary>
    /// Starts the non-skippable first dialogue and sets FirstMove at once. Update's move check
    /// still waits, because agentInitialPosition is recorded only at the end of FirstDialogue2.
    /// </summary>
    public void FirstDialogue()
    {
        this.gc.cinematics.currentCinematic = "FirstDialogue";
        this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
        this.gc.cinematics.canSkip = false;
        this.gc.cinematics.StartCinematic();
        base.StartCoroutine(this.FirstDialogue2());
        this.tutorialPart = "FirstMove";
    }

    /// <summary>
    /// Respawns the player with an effect and sound. The guide then walks to (56.4, 37.5) and the
    /// player to (56.4, 36.2). Once the guide arrives, both turn to face each other and three lines
    /// play. Finally the cinematic ends and the control-specific movement hint appears in the small
    /// box.
    /// </summary>
    public IEnumerator FirstDialogue2()
    {
        yield return new WaitForSeconds(1f);
        this.gc.playerAgent.SpawnParticleEffect("Spawn", this.gc.playerAgent.tr.position);
        this.gc.audioHandler.Play(this.gc.playerAgent, "SpawnOnClients");
        this.gc.playerAgent.statusEffects.Reappear();
        yield return new WaitForSeconds(1f);
        // The guide is made non-interactable while it walks to its spot.
        this.tutorialAgent.interactable = false;
        // A destination position, a null destination object and pathing 1 form the pattern for
        // every scripted walk in this class.
        this.tutorialAgent.SetFinalDestPosition(new Vector2(56.4f, 37.5f));
        this.tutorialAgent.SetFinalDestObject(null);
        this.tutorialAgent.pathing = 1;
        this.gc.playerAgent.pathfindingAI.DoMustChangeDirection();
        this.gc.playerAgent.SetFinalDestPosition(new Vector2(56.4f, 36.2f));
        this.gc.playerAgent.SetFinalDestObject(null);
        this.gc.playerAgent.pathing = 1;
        yield return new WaitForSeconds(0.5f);
        // A side coroutine turns the player toward the guide once the player stops, because the
        // player may arrive after the guide.
        this.StartCoroutine(this.FirstDialogue2AgentWalkAfter());
        while (this.tutorialAgent.walking)
        {
            yield return null;
        }
        this.tutorialAgent.movement.RotateToObject(this.gc.playerAgent.gameObject);
        yield return new WaitForSeconds(0.5f);
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        this.tutorialAgent.movement.RotateToObject(this.gc.playerAgent.gameObject);
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            this.gc.SetCursorVisible(true);
        }
        this.gc.hideCursor = false;
        this.gc.mainGUI.ShowDialogueBox();
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_FirstDialogue_1", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_FirstDialogue_2", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_FirstDialogue_3", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.mainGUI.HideDialogueBox();
        this.gc.cinematics.EndCinematic();
        this.tutorialAgent.StopInteraction();
        yield return new WaitForSeconds(0.5f);
        this.SetDialogueBox("Small");
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            // Keyboard players get the four movement key names joined by commas. Switch and other
            // controllers each get their own opening line with no key names.
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_MoveAroundK_1", "Dialogue") + " " + this.gc.cinematics.upText + ", " + this.gc.cinematics.downText + ", " + this.gc.cinematics.leftText + ", " + this.gc.cinematics.rightText + " ! " + this.gc.nameDB.GetName("Tut_MoveAround_2", "Dialogue")));
        }
        else if (this.gc.switchVersion)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_MoveAroundJ_1_NS", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_MoveAround_2", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_MoveAroundJ_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_MoveAround_2", "Dialogue")));
        }
        // Update ignores a zero start position, so recording it here arms the first-move check.
        this.agentInitialPosition = this.gc.playerAgent.tr.position;
        yield break;
    }

    /// <summary>
    /// Waits until the player stops walking, then turns the player toward the guide.
    /// </summary>
    private IEnumerator FirstDialogue2AgentWalkAfter()
    {
        while (this.gc.playerAgent.walking)
        {
            yield return null;
        }
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        yield break;
    }

    /// <summary>
    /// Update calls this every frame the player is far enough from the start. The part check lets
    /// it run once, because TutorialFirstMove changes the part before it yields.
    /// </summary>
    public void FirstMove()
    {
        if (this.tutorialPart == "FirstMove")
        {
            base.StartCoroutine(this.TutorialFirstMove());
        }
    }

    /// <summary>
    /// InteractDoor is set before the one-frame yield, so Update calls during that frame no longer
    /// match FirstMove.
    /// </summary>
    public IEnumerator TutorialFirstMove()
    {
        this.tutorialPart = "InteractDoor";
        yield return null;
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_InteractDoor", "Dialogue") + " " + this.gc.cinematics.interactText));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_InteractDoor", "Dialogue") + " " + this.gc.cinematics.interactText));
        }
        this.tutorialPart = "InteractDoor";
        yield break;
    }

    /// <summary>
    /// Door interaction serves two steps. During InteractDoor it moves on to the chest step, and
    /// during OpenRedDoor it runs the red door logic, including the one-time Bouncer cinematic.
    /// </summary>
    public void InteractedDoor()
    {
        if (this.tutorialPart == "InteractDoor")
        {
            base.StartCoroutine(this.TutorialInteractDoor());
        }
        else if (this.tutorialPart == "OpenRedDoor")
        {
            this.OpenedRedDoor();
        }
    }

    /// <summary>
    /// Breaking a door counts as using it. In InteractDoor it sets firstDoorDestroyed and advances
    /// as an interaction would; in RetrieveFromChest it only sets the flag; in OpenDoor and
    /// OpenRedDoor it acts as opening that door. Any other part is ignored.
    /// </summary>
    public void DestroyedDoor()
    {
        if (this.tutorialPart == "InteractDoor" || this.tutorialPart == "OpenDoor" || this.tutorialPart == "RetrieveFromChest" || this.tutorialPart == "OpenRedDoor")
        {
            if (this.tutorialPart == "InteractDoor" || this.tutorialPart == "RetrieveFromChest")
            {
                this.firstDoorDestroyed = true;
                if (this.tutorialPart == "InteractDoor")
                {
                    base.StartCoroutine(this.TutorialInteractDoor());
                }
            }
            else if (this.tutorialPart == "OpenDoor")
            {
                this.OpenedDoor();
            }
            else if (this.tutorialPart == "OpenRedDoor")
            {
                this.OpenedRedDoor();
            }
        }
    }

    /// <summary>
    /// Advances InteractDoor to RetrieveFromChest, or OpenDoor and RetrieveFromChest to
    /// PurchaseItem. After 0.6 seconds it shows an aside, and 2 seconds later it replays the
    /// current instruction, each only while the part is unchanged.
    /// </summary>
    private IEnumerator DestroyedDoor2()
    {
        if (this.tutorialPart == "InteractDoor")
        {
            this.tutorialPart = "RetrieveFromChest";
        }
        else if (this.tutorialPart == "OpenDoor" || this.tutorialPart == "RetrieveFromChest")
        {
            this.tutorialPart = "PurchaseItem";
        }
        // The saved copy of the part is how every aside coroutine here detects that the player
        // moved on during its waits.
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.6f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Knocked down a door!"));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    /// <summary>
    /// Moves to RetrieveFromChest, picks the A or B first line from firstDoorDestroyed (the second
    /// line is the same either way), and walks the guide to (55.5, 38.6). Update then waits for a
    /// Lockpick in the player's inventory.
    /// </summary>
    public IEnumerator TutorialInteractDoor()
    {
        this.tutorialPart = "RetrieveFromChest";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (!this.firstDoorDestroyed)
        {
            if (this.gc.playerAgent.controllerType == "Keyboard")
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_RetrieveItemA_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_RetrieveItem_2", "Dialogue")));
            }
            else
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_RetrieveItemA_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_RetrieveItem_2", "Dialogue")));
            }
        }
        else if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_RetrieveItemB_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_RetrieveItem_2", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_RetrieveItemB_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_RetrieveItem_2", "Dialogue")));
        }
        this.tutorialPart = "RetrieveFromChest";
        this.tutorialAgent.SetFinalDestPosition(new Vector2(55.5f, 38.6f));
        this.tutorialAgent.SetFinalDestObject(null);
        this.tutorialAgent.pathing = 1;
        yield break;
    }

    /// <summary>
    /// Update calls this every frame the player holds a Lockpick during RetrieveFromChest. The
    /// coroutine changes the part before it waits, so the step advances once.
    /// </summary>
    public void RetrieveFromChest()
    {
        if (this.tutorialPart == "RetrieveFromChest")
        {
            base.StartCoroutine(this.TutorialRetrieveFromChest());
        }
    }

    /// <summary>
    /// Moves to OpenDoor, shows the open-door line and walks the guide to (55.5, 40.5).
    /// </summary>
    public IEnumerator TutorialRetrieveFromChest()
    {
        this.tutorialPart = "OpenDoor";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenDoor", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenDoor", "Dialogue")));
        }
        this.tutorialPart = "OpenDoor";
        this.tutorialAgent.SetFinalDestPosition(new Vector2(55.5f, 40.5f));
        this.tutorialAgent.SetFinalDestObject(null);
        this.tutorialAgent.pathing = 1;
        yield break;
    }

    /// <summary>
    /// Starts the one-time cinematic that replaces the first guide. OpenedDoor runs it the first
    /// time the OpenDoor step is completed.
    /// </summary>
    public void CombustionCinematic()
    {
        this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
        this.gc.cinematics.canSkip = false;
        this.gc.cinematics.StartCinematic();
        this.gc.cinematics.currentCinematic = "Combustion";
        base.StartCoroutine(this.CombustionCinematic2());
        this.gc.cinematics.HideInterface();
    }

    /// <summary>
    /// The first guide, facing angle 270, speaks two lines and takes 200 points of damage with a
    /// screen shake. The second guide then reappears at (48.4, 40.5) with music paused, speaks the
    /// remaining lines, and the step continues into the purchase instruction.
    /// </summary>
    public IEnumerator CombustionCinematic2()
    {
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        this.gc.mainGUI.HideDialogueBox();
        this.tutorialAgent.movement.RotateToAngleTransform(270f);
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        // aboutToCombust stays raised while the first guide speaks and is lowered right after the
        // damage.
        this.tutorialAgent.aboutToCombust = true;
        yield return new WaitForSeconds(0.2f);
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        this.SetDialogueBox("Large");
        this.gc.mainGUI.ShowDialogueBox();
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_1", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_2", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.mainGUI.HideDialogueBox();
        yield return new WaitForSeconds(0.2f);
        this.tutorialAgent.statusEffects.ChangeHealth(-200f);
        this.gc.ScreenShake(0.5f, 40f, this.tutorialAgent.tr.position);
        this.tutorialAgent.aboutToCombust = false;
        // From here on, tutorialAgent refers to the second guide, so every later line, walk and
        // facing turn, the facing loop included, uses it. The guide is hidden, shielded from
        // status effects and moved before it reappears 2.5 seconds later.
        this.tutorialAgent = this.tutorialAgent2;
        this.tutorialAgent.interactable = false;
        this.tutorialAgent.preventStatusEffects = true;
        // Music stays paused until just before the last combustion line, where it is unpaused and
        // faded in.
        this.gc.musicPlayer.Pause();
        this.tutorialAgent.statusEffects.Disappear();
        this.tutorialAgent.tr.position = new Vector3(48.4f, 40.5f, this.tutorialAgent.tr.position.z);
        this.tutorialAgent.movement.RotateToObject(this.gc.playerAgent.gameObject);
        yield return new WaitForSeconds(2.5f);
        this.tutorialAgent.statusEffects.Reappear();
        this.tutorialAgent.SpawnParticleEffect("Spawn", this.tutorialAgent.tr.position);
        this.gc.audioHandler.Play(this.tutorialAgent, "SpawnOnClients");
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent);
        yield return new WaitForSeconds(0.5f);
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        this.tutorialAgent.movement.RotateToObject(this.gc.playerAgent.gameObject);
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        this.gc.mainGUI.ShowDialogueBox();
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_3", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        // The fourth line has a B variant for when blood is enabled and an A variant otherwise.
        if (this.gc.sessionDataBig.bloodEnabled)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_4B", "Dialogue")));
            while (!this.gc.dialogueBox.finished)
            {
                yield return null;
            }
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_4A", "Dialogue")));
            while (!this.gc.dialogueBox.finished)
            {
                yield return null;
            }
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_5", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_6", "Dialogue")));
        // While the sixth line plays, the player walks to (50, 40.5), and
        // PlayerWalkDuringCombustion turns the player toward the guide on arrival.
        this.gc.playerAgent.SetFinalDestPosition(new Vector2(50f, 40.5f));
        this.gc.playerAgent.SetFinalDestObject(null);
        this.gc.playerAgent.pathing = 1;
        this.StartCoroutine(this.PlayerWalkDuringCombustion());
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "............"));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_7", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.musicPlayer.UnPause();
        this.gc.audioHandler.MusicFadeIn();
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Combustion_8", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.mainGUI.HideDialogueBox();
        this.gc.cinematics.EndCinematic();
        this.tutorialAgent.StopInteraction();
        // The flag is set before TutorialOpenDoor starts, so a later OpenedDoor call goes straight
        // to the purchase step.
        this.didCombustionCinematic = true;
        base.StartCoroutine(this.TutorialOpenDoor());
        yield break;
    }

    /// <summary>
    /// The 0.3 second wait gives the walk a moment to begin before the walking flag is polled. The
    /// player then turns to the current guide.
    /// </summary>
    private IEnumerator PlayerWalkDuringCombustion()
    {
        yield return new WaitForSeconds(0.3f);
        while (this.gc.playerAgent.walking)
        {
            yield return null;
        }
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        yield break;
    }

    /// <summary>
    /// During OpenDoor, opening or breaking the door plays the combustion cinematic the first time
    /// and gives the purchase instruction after that.
    /// </summary>
    public void OpenedDoor()
    {
        if (this.tutorialPart == "OpenDoor")
        {
            if (this.didCombustionCinematic)
            {
                base.StartCoroutine(this.TutorialOpenDoor());
            }
            else
            {
                this.CombustionCinematic();
            }
        }
    }

    /// <summary>
    /// Moves to PurchaseItem and names the hacking tool in the instruction, using the B wording
    /// after the shopkeeper has been killed. The first time only, it spawns 50 money near the
    /// player once the text has finished writing.
    /// </summary>
    public IEnumerator TutorialOpenDoor()
    {
        this.tutorialPart = "PurchaseItem";
        yield return new WaitForSeconds(0.5f);
        this.SetDialogueBox("Small");
        this.gc.mainGUI.ShowDialogueBox();
        if (!this.killedShopkeeper)
        {
            if (this.gc.playerAgent.controllerType == "Keyboard")
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_PurchaseItemA_1", "Dialogue") + " " + this.gc.nameDB.GetName("HackingTool", "Item") + " " + this.gc.nameDB.GetName("Tut_PurchaseItemA_2", "Dialogue")));
            }
            else
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_PurchaseItemA_1", "Dialogue") + " " + this.gc.nameDB.GetName("HackingTool", "Item") + " " + this.gc.nameDB.GetName("Tut_PurchaseItemA_2", "Dialogue")));
            }
        }
        else if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_PurchaseItemB_1", "Dialogue") + " " + this.gc.nameDB.GetName("HackingTool", "Item") + " " + this.gc.nameDB.GetName("Tut_PurchaseItemB_2", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_PurchaseItemB_1", "Dialogue") + " " + this.gc.nameDB.GetName("HackingTool", "Item") + " " + this.gc.nameDB.GetName("Tut_PurchaseItemB_2", "Dialogue")));
        }
        if (!this.spawnedMoney)
        {
            // The 0.2 second waits around the writingText poll let the text start before it is
            // checked and add a short pause after it. The burger, rock and ability spawns below
            // use the same timing.
            yield return new WaitForSeconds(0.2f);
            while (this.gc.dialogueBox.writingText)
            {
                yield return null;
            }
            yield return new WaitForSeconds(0.2f);
            this.SpawnTutorialItem("Money", 50);
            this.spawnedMoney = true;
        }
        this.tutorialPart = "PurchaseItem";
        yield break;
    }

    /// <summary>
    /// Records the kill, which switches the purchase wording to B, then plays the shopkeeper
    /// cinematic.
    /// </summary>
    public IEnumerator TutorialKilledShopkeeper()
    {
        this.killedShopkeeper = true;
        string tempTutorialPart = this.tutorialPart;
        if (this.killedShopkeeper)
        {
            this.KilledShopkeeperCinematic();
        }
        else if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Killed Shopkeeper"));
            if (tempTutorialPart == "PurchaseItem")
            {
                tempTutorialPart = "TargetSomething";
                this.tutorialPart = "TargetSomething";
            }
            yield return new WaitForSeconds(5f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield return new WaitForSeconds(0.1f);
        yield break;
    }

    /// <summary>
    /// Uses the same setup as the combustion cinematic, including the Combustion cinematic name.
    /// </summary>
    public void KilledShopkeeperCinematic()
    {
        this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
        this.gc.cinematics.canSkip = false;
        this.gc.cinematics.StartCinematic();
        this.gc.cinematics.currentCinematic = "Combustion";
        base.StartCoroutine(this.KilledShopkeeperCinematic2());
        this.gc.cinematics.HideInterface();
    }

    /// <summary>
    /// After two lines from the guide, it sets didCombustionCinematic so that a later OpenedDoor
    /// skips the combustion scene. It then restores the small box and replays the current
    /// instruction.
    /// </summary>
    public IEnumerator KilledShopkeeperCinematic2()
    {
        this.gc.mainGUI.HideDialogueBox();
        yield return new WaitForSeconds(0.2f);
        this.tutorialAgent.movement.RotateToObject(this.gc.playerAgent.gameObject);
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        this.SetDialogueBox("Large");
        this.gc.mainGUI.ShowDialogueBox();
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_KilledShopkeeper_1", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_KilledShopkeeper_2", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.mainGUI.HideDialogueBox();
        this.gc.cinematics.EndCinematic();
        this.tutorialAgent.StopInteraction();
        this.didCombustionCinematic = true;
        this.SetDialogueBox("Small");
        this.StartCurrentPart();
        yield break;
    }

    public void BreakOwned()
    {
    }

    /// <summary>
    /// Records that the player was warned, then follows the aside pattern: one line after 0.6
    /// seconds, and a replay of the instruction 2 seconds later, both only while the part is
    /// unchanged.
    /// </summary>
    public IEnumerator TutorialBreakOwned()
    {
        this.warnedAboutBreaking = true;
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.6f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Broke something!"));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    /// <summary>
    /// Update calls this every frame the player holds a HackingTool during PurchaseItem. The
    /// coroutine changes the part before it waits, so the step advances once.
    /// </summary>
    public void PurchaseItem()
    {
        if (this.tutorialPart == "PurchaseItem")
        {
            base.StartCoroutine(this.TutorialPurchaseItem());
        }
    }

    /// <summary>
    /// Moves to TargetSomething with a hint that names the inventory control. The keyboard wording
    /// names the hacking tool. The controller wording adds the interact control twice and has a
    /// Switch-specific fourth part.
    /// </summary>
    public IEnumerator TutorialPurchaseItem()
    {
        this.tutorialPart = "TargetSomething";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_TargetSomething_1", "Dialogue") + " " + this.gc.cinematics.inventoryText + ".  " + this.gc.nameDB.GetName("Tut_TargetSomethingK_2", "Dialogue") + " " + this.gc.nameDB.GetName("HackingTool", "Item") + " " + this.gc.nameDB.GetName("Tut_TargetSomethingK_3", "Dialogue")));
        }
        else if (this.gc.switchVersion)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_TargetSomething_1", "Dialogue") + " " + this.gc.cinematics.inventoryText + ".  " + this.gc.nameDB.GetName("Tut_TargetSomethingJ_2", "Dialogue") + " " + this.gc.cinematics.interactText + " " + this.gc.nameDB.GetName("Tut_TargetSomethingJ_3", "Dialogue") + " " + this.gc.nameDB.GetName("HackingTool", "Item") + ".  " + this.gc.nameDB.GetName("Tut_TargetSomethingJ_4_NS", "Dialogue") + " " + this.gc.cinematics.interactText));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_TargetSomething_1", "Dialogue") + " " + this.gc.cinematics.inventoryText + ".  " + this.gc.nameDB.GetName("Tut_TargetSomethingJ_2", "Dialogue") + " " + this.gc.cinematics.interactText + " " + this.gc.nameDB.GetName("Tut_TargetSomethingJ_3", "Dialogue") + " " + this.gc.nameDB.GetName("HackingTool", "Item") + ".  " + this.gc.nameDB.GetName("Tut_TargetSomethingJ_4", "Dialogue") + " " + this.gc.cinematics.interactText));
        }
        this.tutorialPart = "TargetSomething";
        yield break;
    }

    /// <summary>
    /// Keeps the part at TargetSomething and shows a fixed line. OpenedInterface starts it when the
    /// inventory opens during an OpenInventory part.
    /// </summary>
    public IEnumerator TutorialOpenInventory()
    {
        this.tutorialPart = "TargetSomething";
        yield return new WaitForSeconds(0.15f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Use the computer to unlock the door"));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Use the computer to unlock the door"));
        }
        this.tutorialPart = "TargetSomething";
        yield break;
    }

    /// <summary>
    /// Starts the TV aside whatever the current part is.
    /// </summary>
    public void BlewUpTV()
    {
        base.StartCoroutine(this.TutorialBlewUpTV());
    }

    /// <summary>
    /// After the line, it jumps straight to OpenQuestSheet and replays that step, so
    /// StartCurrentPart reruns TutorialTargetSomething and the quest sheet hint is shown without
    /// the TargetSomething event.
    /// </summary>
    public IEnumerator TutorialBlewUpTV()
    {
        yield return new WaitForSeconds(0.6f);
        this.gc.mainGUI.ShowDialogueBox();
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BlewUpTV", "Dialogue")));
        yield return new WaitForSeconds(2f);
        this.tutorialPart = "OpenQuestSheet";
        // The quest sheet flag is cleared here when the player is already at or left of x 45.
        if (this.gc.playerAgent.tr.position.x <= 45f)
        {
            this.showedOpenQuestSheetDialogue = false;
        }
        this.StartCurrentPart();
        yield break;
    }

    /// <summary>
    /// Completes the hacking step, but only once per TargetSomething part.
    /// </summary>
    public void TargetSomething()
    {
        if (this.tutorialPart == "TargetSomething")
        {
            base.StartCoroutine(this.TutorialTargetSomething());
        }
    }

    /// <summary>
    /// Moves to OpenQuestSheet, then holds the line until the player is at x 45 or less. For
    /// example, a player at x 50 sees nothing until walking left past 45.
    /// </summary>
    public IEnumerator TutorialTargetSomething()
    {
        this.tutorialPart = "OpenQuestSheet";
        yield return new WaitForSeconds(0.5f);
        while (this.gc.playerAgent.tr.position.x > 45f)
        {
            yield return null;
        }
        // The line shows once per flag reset, and the guide is teleported to (32.4, 53) with spawn
        // effects at both ends.
        if (!this.showedOpenQuestSheetDialogue)
        {
            this.showedOpenQuestSheetDialogue = true;
            this.gc.mainGUI.ShowDialogueBox();
            if (this.gc.playerAgent.controllerType == "Keyboard")
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenQuestSheet", "Dialogue") + " " + this.gc.cinematics.questSheetText));
            }
            else
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenQuestSheet", "Dialogue") + " " + this.gc.cinematics.questSheetText));
            }
            this.tutorialPart = "OpenQuestSheet";
            // This is an exact float comparison, so a guide already placed at x 32.4 is not
            // teleported again and no effects play.
            if (this.tutorialAgent.tr.position.x != 32.4f)
            {
                this.tutorialAgent.SpawnParticleEffect("Spawn", this.tutorialAgent.tr.position);
                this.tutorialAgent.tr.position = new Vector3(32.4f, 53f, this.tutorialAgent.tr.position.z);
                this.tutorialAgent.SpawnParticleEffect("Spawn", this.tutorialAgent.tr.position);
                this.gc.audioHandler.Play(this.tutorialAgent, "SpawnOnClients");
            }
        }
        yield break;
    }

    /// <summary>
    /// OpenedInterface also reaches the same coroutine when the quest sheet opens during
    /// OpenQuestSheet.
    /// </summary>
    public void OpenedQuestSheet()
    {
        if (this.tutorialPart == "OpenQuestSheet")
        {
            base.StartCoroutine(this.TutorialOpenQuestSheet());
        }
    }

    /// <summary>
    /// Moves to OpenObjectInfo, then waits until the player is at x 38.5 or less before naming the
    /// object info control. The line shows once per flag reset.
    /// </summary>
    public IEnumerator TutorialOpenQuestSheet()
    {
        this.tutorialPart = "OpenObjectInfo";
        yield return new WaitForSeconds(0.15f);
        while (this.gc.playerAgent.tr.position.x > 38.5f)
        {
            yield return null;
        }
        if (!this.showedOpenObjectInfoDialogue)
        {
            this.showedOpenObjectInfoDialogue = true;
            this.gc.mainGUI.ShowDialogueBox();
            if (this.gc.playerAgent.controllerType == "Keyboard")
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenObjectInfo", "Dialogue") + " " + this.gc.cinematics.extraInfoText));
            }
            else
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenObjectInfo", "Dialogue") + " " + this.gc.cinematics.extraInfoText));
            }
            this.tutorialPart = "OpenObjectInfo";
        }
        yield break;
    }

    /// <summary>
    /// Moves to UseItemInToolbar and names the WallBypasser, with wording for keyboard, Xbox, PS4
    /// or other controllers. Once the text has finished, it spawns one WallBypasser the first time
    /// only.
    /// </summary>
    public IEnumerator TutorialOpenObjectInfo()
    {
        this.tutorialPart = "UseItemInToolbar";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseItemInToolbar_1", "Dialogue") + " " + this.gc.nameDB.GetName("WallBypasser", "Item") + ".  " + this.gc.nameDB.GetName("Tut_UseItemInToolbarK_2", "Dialogue")));
        }
        else if (this.gc.xboxVersion)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseItemInToolbar_1", "Dialogue") + " " + this.gc.nameDB.GetName("WallBypasser", "Item") + ".  " + this.gc.nameDB.GetName("Tut_UseItemInToolbarJ_2", "Dialogue")));
        }
        else if (this.gc.ps4Version)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseItemInToolbar_1", "Dialogue") + " " + this.gc.nameDB.GetName("WallBypasser", "Item") + ".  " + this.gc.nameDB.GetName("Tut_UseItemInToolbarJDirectional_3", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseItemInToolbar_1", "Dialogue") + " " + this.gc.nameDB.GetName("WallBypasser", "Item") + ".  " + this.gc.nameDB.GetName("Tut_UseItemInToolbarJDirectional_2", "Dialogue")));
        }
        yield return new WaitForSeconds(0.2f);
        while (this.gc.dialogueBox.writingText)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        if (!this.spawnedWallBypasserInitial)
        {
            this.spawnedWallBypasserInitial = true;
            this.SpawnTutorialItem("WallBypasser", 1);
        }
        this.tutorialPart = "UseItemInToolbar";
        yield break;
    }

    /// <summary>
    /// Update calls this every frame the player is at x 41 or less and y 50.5 or more during
    /// UseItemInToolbar.
    /// </summary>
    public void UseItemInToolbar()
    {
        if (this.tutorialPart == "UseItemInToolbar")
        {
            base.StartCoroutine(this.TutorialUseItemInToolbar());
        }
    }

    /// <summary>
    /// Moves to OpenRedDoor. After 0.5 seconds, the line and the guide's walk to (32.1, 55.9)
    /// happen only if the part is still OpenRedDoor. Opening the red door during the wait runs the
    /// Bouncer cinematic, which sets MeleeTarget, and then this block is skipped.
    /// </summary>
    public IEnumerator TutorialUseItemInToolbar()
    {
        this.tutorialPart = "OpenRedDoor";
        yield return new WaitForSeconds(0.5f);
        if (this.tutorialPart == "OpenRedDoor")
        {
            this.gc.mainGUI.ShowDialogueBox();
            if (this.gc.playerAgent.controllerType == "Keyboard")
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenRedDoor", "Dialogue")));
            }
            else
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenRedDoor", "Dialogue")));
            }
            this.tutorialPart = "OpenRedDoor";
            this.tutorialAgent.SetFinalDestPosition(new Vector2(32.1f, 55.9f));
            this.tutorialAgent.SetFinalDestObject(null);
            this.tutorialAgent.pathing = 1;
        }
        yield break;
    }

    /// <summary>
    /// Fires only while the toolbar step is active.
    /// </summary>
    public void OutOfWallBypassers()
    {
        if (this.tutorialPart == "UseItemInToolbar")
        {
            base.StartCoroutine(this.TutorialOutOfWallBypassers());
        }
    }

    /// <summary>
    /// Unlike the other asides, this one spawns a new WallBypasser one second into its line,
    /// whether or not the part has changed by then. It then replays the instruction one second
    /// later if the part is still unchanged.
    /// </summary>
    public IEnumerator TutorialOutOfWallBypassers()
    {
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.6f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OutOfWallBypassers", "Dialogue")));
            yield return new WaitForSeconds(1f);
            this.SpawnTutorialItem("WallBypasser", 1);
            yield return new WaitForSeconds(1f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    /// <summary>
    /// Sets MeleeTarget immediately, so further door events during the cinematic no longer match
    /// OpenRedDoor.
    /// </summary>
    public void MeetBeatUpAgentCinematic()
    {
        this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
        this.gc.cinematics.canSkip = false;
        this.gc.cinematics.StartCinematic();
        this.gc.cinematics.currentCinematic = "BeatUpAgent";
        base.StartCoroutine(this.MeetBeatUpAgentCinematic2());
        this.gc.cinematics.HideInterface();
        this.tutorialPart = "MeleeTarget";
    }

    /// <summary>
    /// Alternates fifteen lines between the guide and the Bouncer, moving the camera to whoever
    /// speaks. It then marks the meeting as done and gives the melee instruction through
    /// TutorialOpenRedDoor.
    /// </summary>
    public IEnumerator MeetBeatUpAgentCinematic2()
    {
        this.gc.mainGUI.HideDialogueBox();
        yield return new WaitForSeconds(0.2f);
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        this.tutorialAgent.movement.RotateToObject(this.gc.playerAgent.gameObject);
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        this.beatUpAgent.movement.RotateToObject(this.gc.playerAgent.gameObject);
        this.SetDialogueBox("Large");
        this.gc.mainGUI.ShowDialogueBox();
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_1", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.beatUpAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.beatUpAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_2", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_3", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.beatUpAgent.tr;
        // For this exchange the guide and the Bouncer face each other instead of the player.
        this.tutorialAgent.movement.RotateToObject(this.beatUpAgent.gameObject);
        this.beatUpAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.beatUpAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_4", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.beatUpAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_5", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_6", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.beatUpAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.beatUpAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_7", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.beatUpAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_8", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_9", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.beatUpAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.beatUpAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_10", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_11", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.beatUpAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.beatUpAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_12", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_13", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_14", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.cinematics.cameraFocus = this.beatUpAgent.tr;
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.beatUpAgent, this.gc.nameDB.GetName("Tut_BeatUpAgent_15", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        this.gc.mainGUI.HideDialogueBox();
        this.gc.cinematics.EndCinematic();
        this.tutorialAgent.StopInteraction();
        this.didMeetBeatUpAgent = true;
        base.StartCoroutine(this.TutorialOpenRedDoor());
        yield break;
    }

    /// <summary>
    /// During OpenRedDoor, the first completion plays the Bouncer cinematic and later ones give the
    /// melee instruction directly.
    /// </summary>
    public void OpenedRedDoor()
    {
        if (this.tutorialPart == "OpenRedDoor")
        {
            if (this.didMeetBeatUpAgent)
            {
                base.StartCoroutine(this.TutorialOpenRedDoor());
            }
            else
            {
                this.MeetBeatUpAgentCinematic();
            }
        }
    }

    /// <summary>
    /// Moves to MeleeTarget in the small box. The controller wording appends the attack control.
    /// </summary>
    public IEnumerator TutorialOpenRedDoor()
    {
        this.tutorialPart = "MeleeTarget";
        yield return new WaitForSeconds(0.5f);
        this.SetDialogueBox("Small");
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_MeleeTargetK", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_MeleeTargetJ", "Dialogue") + " " + this.gc.cinematics.attackText));
        }
        this.tutorialPart = "MeleeTarget";
        yield break;
    }

    /// <summary>
    /// A melee hit on the Bouncer advances MeleeTarget. In MeleeTargetWithWeapon it advances only
    /// when the player's equipped weapon is the BaseballBat. Hits on other agents are ignored.
    /// </summary>
    public void MeleeTarget(Agent myAgent)
    {
        if (this.tutorialPart == "MeleeTarget" && myAgent.agentName == "Bouncer")
        {
            base.StartCoroutine(this.TutorialMeleeTarget());
        }
        else if (this.tutorialPart == "MeleeTargetWithWeapon" && this.agent.inventory.equippedWeapon.invItemName == "BaseballBat" && myAgent.agentName == "Bouncer")
        {
            base.StartCoroutine(this.TutorialMeleeTargetWithWeapon());
        }
    }

    /// <summary>
    /// Moves to MeleeTargetWithWeapon and, the first time only, spawns the bat with count 100. Half
    /// a second later the Bouncer speaks a line.
    /// </summary>
    public IEnumerator TutorialMeleeTarget()
    {
        this.tutorialPart = "MeleeTargetWithWeapon";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_MeleeTargetWithWeapon", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_MeleeTargetWithWeapon", "Dialogue")));
        }
        if (!this.gaveBaseballBat)
        {
            this.gaveBaseballBat = true;
            this.SpawnTutorialItem("BaseballBat", 100);
        }
        this.tutorialPart = "MeleeTargetWithWeapon";
        yield return new WaitForSeconds(0.5f);
        this.beatUpAgent.Say(this.gc.nameDB.GetName("Tut_BeatUpAgentLine_1", "Dialogue"));
        yield break;
    }

    /// <summary>
    /// Moves to CycleWeapon and, the first time only, spawns a TranquilizerGun with count 10. The
    /// Bouncer then speaks and is set to flee.
    /// </summary>
    public IEnumerator TutorialMeleeTargetWithWeapon()
    {
        this.tutorialPart = "CycleWeapon";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_CycleWeaponK", "Dialogue")));
        }
        else
        {
            // The controller wording appends both weapon-cycling controls.
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_CycleWeaponJ", "Dialogue") + " " + this.gc.cinematics.cycleWeapon1Text + ", " + this.gc.cinematics.cycleWeapon2Text));
        }
        if (!this.gaveTranquilizerGun)
        {
            this.gaveTranquilizerGun = true;
            this.SpawnTutorialItem("TranquilizerGun", 10);
        }
        this.tutorialPart = "CycleWeapon";
        this.beatUpAgent.Say(this.gc.nameDB.GetName("Tut_BeatUpAgentLine_2", "Dialogue"));
        this.beatUpAgent.mustFlee = true;
        yield break;
    }

    /// <summary>
    /// Advances only while the player actually holds a TranquilizerGun, so cycling weapons before
    /// picking it up does nothing.
    /// </summary>
    public void CycleWeapon()
    {
        if (this.tutorialPart == "CycleWeapon" && this.agent.inventory.HasItem("TranquilizerGun"))
        {
            base.StartCoroutine(this.TutorialCycleWeapon());
        }
    }

    /// <summary>
    /// Moves to TranquilizeTarget, with a separate controller line for Switch.
    /// </summary>
    public IEnumerator TutorialCycleWeapon()
    {
        this.tutorialPart = "TranquilizeTarget";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_TranquilizeTargetK", "Dialogue")));
        }
        else if (this.gc.switchVersion)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_TranquilizeTargetJ_NS", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_TranquilizeTargetJ", "Dialogue")));
        }
        this.tutorialPart = "TranquilizeTarget";
        yield break;
    }

    /// <summary>
    /// Acts only during a ShootTarget part and only for the Bouncer.
    /// </summary>
    public void ShootTarget(Agent myAgent)
    {
        if (this.tutorialPart == "ShootTarget" && myAgent.agentName == "Bouncer")
        {
            base.StartCoroutine(this.TutorialShootTarget());
        }
    }

    /// <summary>
    /// Sets TranquilizeTarget and shows a fixed line. It spawns a TranquilizerGun with count 10
    /// every time it runs, with no once-only flag.
    /// </summary>
    public IEnumerator TutorialShootTarget()
    {
        this.tutorialPart = "TranquilizeTarget";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "test"));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "test2"));
        }
        this.SpawnTutorialItem("TranquilizerGun", 10);
        this.tutorialPart = "TranquilizeTarget";
        yield return new WaitForSeconds(0.5f);
        yield break;
    }

    /// <summary>
    /// Any tranquilizer hit on the Bouncer advances the tutorial whatever the part, but
    /// finishedBouncer allows it only once. Killing him is routed here too, through
    /// TutorialKilledBouncer.
    /// </summary>
    public void TranquilizeTarget(Agent myAgent)
    {
        if (myAgent.agentName == "Bouncer" && !this.finishedBouncer)
        {
            this.finishedBouncer = true;
            base.StartCoroutine(this.TutorialTranquilizeTarget());
        }
    }

    /// <summary>
    /// Moves to UseKeyOnDoor, using the A wording if the Bouncer is knocked out and the B wording
    /// otherwise. The Bouncer then speaks and the guide walks to (41.7, 61.6).
    /// </summary>
    public IEnumerator TutorialTranquilizeTarget()
    {
        this.tutorialPart = "UseKeyOnDoor";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.beatUpAgent.KnockedOut())
        {
            if (this.gc.playerAgent.controllerType == "Keyboard")
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseKeyOnDoorA_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_UseKeyOnDoor_2", "Dialogue")));
            }
            else
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseKeyOnDoorA_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_UseKeyOnDoor_2", "Dialogue")));
            }
        }
        else if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseKeyOnDoorB_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_UseKeyOnDoor_2", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseKeyOnDoorB_1", "Dialogue") + "  " + this.gc.nameDB.GetName("Tut_UseKeyOnDoor_2", "Dialogue")));
        }
        this.tutorialPart = "UseKeyOnDoor";
        this.beatUpAgent.SayDialogue("BeatUpAgentFinished");
        this.tutorialAgent.SetFinalDestPosition(new Vector2(41.7f, 61.6f));
        this.tutorialAgent.SetFinalDestObject(null);
        this.tutorialAgent.pathing = 1;
        yield break;
    }

    /// <summary>
    /// Waits one frame, then treats the kill as a tranquilize, so either outcome leads to the key
    /// step once.
    /// </summary>
    public IEnumerator TutorialKilledBouncer()
    {
        string tempTutorialPart = this.tutorialPart;
        yield return null;
        this.TranquilizeTarget(this.beatUpAgent);
        yield break;
    }

    /// <summary>
    /// Advances only during UseKeyOnDoor.
    /// </summary>
    public void UseKeyOnDoor()
    {
        if (this.tutorialPart == "UseKeyOnDoor")
        {
            base.StartCoroutine(this.TutorialUseKeyOnDoor());
        }
    }

    /// <summary>
    /// Moves to LoseHealth and walks the guide to (43.4, 62.9).
    /// </summary>
    public IEnumerator TutorialUseKeyOnDoor()
    {
        this.tutorialPart = "LoseHealth";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_LoseHealth", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_LoseHealth", "Dialogue")));
        }
        this.tutorialPart = "LoseHealth";
        this.tutorialAgent.SetFinalDestPosition(new Vector2(43.4f, 62.9f));
        this.tutorialAgent.SetFinalDestObject(null);
        this.tutorialAgent.pathing = 1;
        yield break;
    }

    /// <summary>
    /// During LoseHealth, taking the laser hit sets steppedNearLaser and moves on. In the last two
    /// steps it instead records lostHealthGenerator for the exit cinematic's 1A line. Other parts
    /// ignore it.
    /// </summary>
    public void LoseHealth()
    {
        if (this.tutorialPart == "LoseHealth")
        {
            this.steppedNearLaser = true;
            base.StartCoroutine(this.TutorialLoseHealth());
        }
        else if (this.tutorialPart == "CompleteMission" || this.tutorialPart == "ExitTutorial")
        {
            this.lostHealthGenerator = true;
        }
    }

    /// <summary>
    /// Moves to QuickHealth. The line, the laugh and the one-time burger at (48, 62) happen only
    /// while steppedNearLaser is set. The flag is cleared here, so a later run needs it set again,
    /// which StartCurrentPart does.
    /// </summary>
    public IEnumerator TutorialLoseHealth()
    {
        this.tutorialPart = "QuickHealth";
        yield return new WaitForSeconds(0.5f);
        if (this.steppedNearLaser)
        {
            this.steppedNearLaser = false;
            this.gc.mainGUI.ShowDialogueBox();
            this.gc.audioHandler.Play(this.tutorialAgent, "AgentLaugh");
            if (this.gc.playerAgent.controllerType == "Keyboard")
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseQuickHealth", "Dialogue") + " " + this.gc.cinematics.useHealthText));
            }
            else
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseQuickHealth", "Dialogue") + " " + this.gc.cinematics.useHealthText));
            }
            this.tutorialPart = "QuickHealth";
            if (!this.spawnedBaconCheeseburger)
            {
                this.spawnedBaconCheeseburger = true;
                yield return new WaitForSeconds(0.2f);
                while (this.gc.dialogueBox.writingText)
                {
                    yield return null;
                }
                yield return new WaitForSeconds(0.2f);
                this.SpawnTutorialItem("BaconCheeseburger", 1);
            }
        }
        yield break;
    }

    /// <summary>
    /// Runs once for the whole tutorial, not once per part. It sets both flags that let
    /// TutorialQuickHealth show its line.
    /// </summary>
    public void QuickHealth()
    {
        if (!this.didQuickHealth)
        {
            this.steppedNearLaser = true;
            this.didQuickHealth = true;
            this.enteringTutorialQuickHealth = true;
            base.StartCoroutine(this.TutorialQuickHealth());
        }
    }

    /// <summary>
    /// Moves to ThrowItemAtTarget. If either flag is set, it clears both, gives the throw
    /// instruction and, the first time only, spawns 10 rocks at (47, 62).
    /// </summary>
    public IEnumerator TutorialQuickHealth()
    {
        this.tutorialPart = "ThrowItemAtTarget";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.steppedNearLaser || this.enteringTutorialQuickHealth)
        {
            this.steppedNearLaser = false;
            this.enteringTutorialQuickHealth = false;
            if (this.gc.playerAgent.controllerType == "Keyboard")
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ThrowItemAtTarget", "Dialogue")));
            }
            else
            {
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ThrowItemAtTarget", "Dialogue")));
            }
            if (!this.spawnedRock)
            {
                this.spawnedRock = true;
                yield return new WaitForSeconds(0.2f);
                while (this.gc.dialogueBox.writingText)
                {
                    yield return null;
                }
                yield return new WaitForSeconds(0.2f);
                this.SpawnTutorialItem("Rock", 10);
            }
            this.tutorialPart = "ThrowItemAtTarget";
        }
        yield break;
    }

    /// <summary>
    /// Checks, one second after a throw during LoseHealth, whether the player got past the laser
    /// without damage. If so, it comments, skips the burger and rock steps, and trips the lasers
    /// itself.
    /// </summary>
    public IEnumerator TutorialDidntTakeLaserDamage()
    {
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(1f);
        // Health below 70 counts as having taken the laser hit, so nothing is said. For example,
        // 65 ends here and 80 continues.
        if (this.gc.playerAgent.health < 70f)
        {
            yield break;
        }
        else if (tempTutorialPart == this.tutorialPart)
        {
            bool canContinue = true;
            // Any laser that is destroyed or being destroyed cancels the line.
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                if (this.gc.objectRealList[i].objectName == "Laser")
                {
                    Laser laser = (Laser)this.gc.objectRealList[i];
                    if (laser.destroyed || laser.destroying)
                    {
                        canContinue = false;
                    }
                }
            }
            if (canContinue)
            {
                this.gc.mainGUI.ShowDialogueBox();
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_DidntTakeLaserDamage", "Dialogue")));
                // Only when started from LoseHealth does it jump to UseSpecialAbility and trip
                // every laser that is not yet destroyed, with the player as the cause.
                if (tempTutorialPart == "LoseHealth")
                {
                    tempTutorialPart = "UseSpecialAbility";
                    this.tutorialPart = "UseSpecialAbility";
                    for (int j = 0; j < this.gc.objectRealList.Count; j++)
                    {
                        if (this.gc.objectRealList[j].objectName == "Laser")
                        {
                            Laser laser2 = (Laser)this.gc.objectRealList[j];
                            if (!laser2.destroyed)
                            {
                                laser2.laserEmitter.TripLaser(this.gc.playerAgent, false);
                            }
                        }
                    }
                }
                // Four seconds later, if the part is unchanged, StartCurrentPart reruns
                // TutorialThrowItemAtTarget, which grants the special ability.
                yield return new WaitForSeconds(4f);
                if (tempTutorialPart == this.tutorialPart)
                {
                    this.StartCurrentPart();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// During LoseHealth a throw starts the no-damage check. During ThrowItemAtTarget it advances
    /// to the special ability step.
    /// </summary>
    public void ThrowItemAtTarget()
    {
        if (this.tutorialPart == "LoseHealth")
        {
            base.StartCoroutine(this.TutorialDidntTakeLaserDamage());
        }
        else if (this.tutorialPart == "ThrowItemAtTarget")
        {
            base.StartCoroutine(this.TutorialThrowItemAtTarget());
        }
    }

    /// <summary>
    /// Moves to UseSpecialAbility. Once the text has finished, it grants TutorialAbility the first
    /// time only and adds it to the buff display 0.2 seconds later.
    /// </summary>
    public IEnumerator TutorialThrowItemAtTarget()
    {
        this.tutorialPart = "UseSpecialAbility";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseSpecialAbilityK", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_UseSpecialAbilityJ", "Dialogue") + " " + this.gc.cinematics.specialAbilityText));
        }
        while (this.gc.dialogueBox.writingText)
        {
            yield return null;
        }
        if (!this.gaveSpecialAbility)
        {
            this.gaveSpecialAbility = true;
            this.gc.playerAgent.statusEffects.GiveSpecialAbility("TutorialAbility");
            yield return new WaitForSeconds(0.2f);
            this.gc.playerAgent.inventory.buffDisplay.AddSpecialAbility();
        }
        this.tutorialPart = "UseSpecialAbility";
        yield break;
    }

    /// <summary>
    /// Update starts this when the player, after picking up rocks, no longer holds any. It uses the
    /// same laser checks as TutorialDidntTakeLaserDamage, without the health test, and jumps from
    /// ThrowItemAtTarget to UseSpecialAbility.
    /// </summary>
    public IEnumerator TutorialDroppedRocks()
    {
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(1f);
        if (tempTutorialPart == this.tutorialPart)
        {
            bool canContinue = true;
            for (int i = 0; i < this.gc.objectRealList.Count; i++)
            {
                if (this.gc.objectRealList[i].objectName == "Laser")
                {
                    Laser laser = (Laser)this.gc.objectRealList[i];
                    if (laser.destroyed || laser.destroying)
                    {
                        canContinue = false;
                    }
                }
            }
            if (canContinue)
            {
                this.gc.mainGUI.ShowDialogueBox();
                base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_DroppedRocks", "Dialogue")));
                if (tempTutorialPart == "ThrowItemAtTarget")
                {
                    tempTutorialPart = "UseSpecialAbility";
                    this.tutorialPart = "UseSpecialAbility";
                    for (int j = 0; j < this.gc.objectRealList.Count; j++)
                    {
                        if (this.gc.objectRealList[j].objectName == "Laser")
                        {
                            Laser laser2 = (Laser)this.gc.objectRealList[j];
                            if (!laser2.destroyed)
                            {
                                laser2.laserEmitter.TripLaser(this.gc.playerAgent, false);
                            }
                        }
                    }
                }
                yield return new WaitForSeconds(4f);
                if (tempTutorialPart == this.tutorialPart)
                {
                    this.StartCurrentPart();
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Update calls this every frame the player is above y 63.26. During QuickHealth and
    /// ThrowItemAtTarget it teleports the player back to (47.4, 61.7) with effects, a sound and a
    /// faster camera lerp. The warning aside is shown only the first time.
    /// </summary>
    public void SteppedNearLaser()
    {
        if (this.tutorialPart == "QuickHealth" || this.tutorialPart == "ThrowItemAtTarget")
        {
            this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
            this.agent.Teleport(new Vector3(47.4f, 61.7f, this.agent.tr.position.z), false, true);
            this.agent.agentCamera.fastLerpTime = 0.3f;
            this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
            this.gc.audioHandler.Play(this.agent, "Spawn");
            if (!this.steppedNearLaserAlready)
            {
                base.StartCoroutine(this.TutorialSteppedNearLaser());
            }
        }
    }

    /// <summary>
    /// During the same two steps, items past the line are moved back to (47.4, 61.7) with their
    /// velocity cleared, until the player has picked up rocks. The item's z is taken from the
    /// player's position.
    /// </summary>
    public void ItemNearLaser(Item myItem)
    {
        if (this.tutorialPart == "QuickHealth" || this.tutorialPart == "ThrowItemAtTarget")
        {
            if (!this.pickedUpRocks)
            {
                this.gc.spawnerMain.SpawnParticleEffect("Spawn", myItem.tr.position, 0f);
                myItem.tr.position = new Vector3(47.4f, 61.7f, this.agent.tr.position.z);
                this.gc.spawnerMain.SpawnParticleEffect("Spawn", myItem.tr.position, 0f);
                this.gc.audioHandler.Play(this.agent, "Spawn");
                myItem.rb.velocity = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Also sets steppedNearLaser before the aside, then follows the usual 0.6 second and 2 second
    /// checks.
    /// </summary>
    public IEnumerator TutorialSteppedNearLaser()
    {
        this.steppedNearLaser = true;
        this.steppedNearLaserAlready = true;
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.6f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_SteppedNearLaser", "Dialogue")));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    /// <summary>
    /// Each of these three asides fires once per tutorial, for a tranquilizer, rock or banana peel
    /// hit on a ResistanceLeader. The tranquilizer aside waits 0.6 seconds and the other two 0.2
    /// seconds.
    /// </summary>
    public void TranquilizedResistanceLeader(Agent myAgent)
    {
        if (myAgent.agentName == "ResistanceLeader" && !this.tranquilizedResistanceLeaderAlready)
        {
            base.StartCoroutine(this.TutorialTranquilizedResistanceLeader());
        }
    }

    /// <summary>
    /// The once-only flag is set when the coroutine starts, and the usual part checks decide
    /// whether the line and the replay happen.
    /// </summary>
    public IEnumerator TutorialTranquilizedResistanceLeader()
    {
        this.tranquilizedResistanceLeaderAlready = true;
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.6f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_TranquilizedResistanceLeader", "Dialogue")));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    public void RockedResistanceLeader(Agent myAgent)
    {
        if (myAgent.agentName == "ResistanceLeader" && !this.rockedResistanceLeaderAlready)
        {
            base.StartCoroutine(this.TutorialRockedResistanceLeader());
        }
    }

    public IEnumerator TutorialRockedResistanceLeader()
    {
        this.rockedResistanceLeaderAlready = true;
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.2f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_RockedResistanceLeader", "Dialogue")));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    public void BananaPeeledResistanceLeader(Agent myAgent)
    {
        if (myAgent.agentName == "ResistanceLeader" && !this.bananaPeeledResistanceLeaderAlready)
        {
            base.StartCoroutine(this.TutorialBananaPeeledResistanceLeader());
        }
    }

    public IEnumerator TutorialBananaPeeledResistanceLeader()
    {
        this.bananaPeeledResistanceLeaderAlready = true;
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.2f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_BananaPeeledResistanceLeader", "Dialogue")));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    /// <summary>
    /// Advances only during UseSpecialAbility.
    /// </summary>
    public void UsedSpecialAbility()
    {
        if (this.tutorialPart == "UseSpecialAbility")
        {
            base.StartCoroutine(this.TutorialUseSpecialAbility());
        }
    }

    /// <summary>
    /// Moves to OpenCharacterSheet with a laugh. OpenedInterface continues when the character sheet
    /// opens.
    /// </summary>
    public IEnumerator TutorialUseSpecialAbility()
    {
        this.tutorialPart = "OpenCharacterSheet";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        this.gc.audioHandler.Play(this.tutorialAgent, "AgentLaugh");
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenCharacterSheet", "Dialogue") + " " + this.gc.cinematics.characterSheetText));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_OpenCharacterSheet", "Dialogue") + " " + this.gc.cinematics.characterSheetText));
        }
        this.tutorialPart = "OpenCharacterSheet";
        yield break;
    }

    /// <summary>
    /// Moves to Teleport. The hint names the quest sheet control, and the controller wording adds
    /// the interact control. The base key is spawned at (55.3, 32.8) the first time only.
    /// </summary>
    public IEnumerator TutorialOpenCharacterSheet()
    {
        this.tutorialPart = "Teleport";
        yield return new WaitForSeconds(0.15f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Teleport_1", "Dialogue") + " " + this.gc.cinematics.questSheetText + ".  " + this.gc.nameDB.GetName("Tut_TeleportK_2", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_Teleport_1", "Dialogue") + " " + this.gc.cinematics.questSheetText + ".  " + this.gc.nameDB.GetName("Tut_TeleportJ_2", "Dialogue") + " " + this.gc.cinematics.interactText + "."));
        }
        if (!this.gaveKey)
        {
            this.gaveKey = true;
            this.SpawnTutorialItem("Key", 1);
        }
        this.tutorialPart = "Teleport";
        yield break;
    }

    /// <summary>
    /// Acts only during a CombineItems part.
    /// </summary>
    public void CombineItems()
    {
        if (this.tutorialPart == "CombineItems")
        {
            base.StartCoroutine(this.TutorialCombineItems());
        }
    }

    /// <summary>
    /// Sends the part to OpenQuestSheet with a fixed line.
    /// </summary>
    public IEnumerator TutorialCombineItems()
    {
        this.tutorialPart = "OpenQuestSheet";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Open your quest sheet"));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Open your quest sheet"));
        }
        this.tutorialPart = "OpenQuestSheet";
        yield break;
    }

    /// <summary>
    /// Update calls this once the player reaches x 52 or more and y 35 or less during Teleport.
    /// </summary>
    public void Teleported()
    {
        if (this.tutorialPart == "Teleport")
        {
            base.StartCoroutine(this.TutorialTeleported());
        }
    }

    /// <summary>
    /// Moves to QuickTeleport and names the quick-teleport control, with separate keyboard and
    /// controller first lines.
    /// </summary>
    public IEnumerator TutorialTeleported()
    {
        this.tutorialPart = "QuickTeleport";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_QuickTeleportK_1", "Dialogue") + " " + this.gc.cinematics.quickTeleportText + ". " + this.gc.nameDB.GetName("Tut_QuickTeleport_2", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_QuickTeleportJ_1", "Dialogue") + " " + this.gc.cinematics.quickTeleportText + ". " + this.gc.nameDB.GetName("Tut_QuickTeleport_2", "Dialogue")));
        }
        this.tutorialPart = "QuickTeleport";
        yield break;
    }

    /// <summary>
    /// Update calls this when the player is at x 45 or more and y 62 or more and holds a Key during
    /// QuickTeleport.
    /// </summary>
    public void QuickTeleported()
    {
        if (this.tutorialPart == "QuickTeleport")
        {
            base.StartCoroutine(this.TutorialQuickTeleported());
        }
    }

    /// <summary>
    /// Moves to CompleteMission and walks the guide to (43.4, 70.4).
    /// </summary>
    public IEnumerator TutorialQuickTeleported()
    {
        this.tutorialPart = "CompleteMission";
        yield return new WaitForSeconds(0.5f);
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_CompleteMission", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_CompleteMission", "Dialogue")));
        }
        this.tutorialPart = "CompleteMission";
        this.tutorialAgent.SetFinalDestPosition(new Vector2(43.4f, 70.4f));
        this.tutorialAgent.SetFinalDestObject(null);
        this.tutorialAgent.pathing = 1;
        yield break;
    }

    /// <summary>
    /// Sets ExitTutorial immediately, so CompleteMission still matches when the cinematic calls it
    /// at the end.
    /// </summary>
    public void ExitTutorialCinematic()
    {
        this.gc.cinematics.cinematicPlayer = this.gc.playerAgent;
        this.gc.cinematics.canSkip = false;
        this.gc.cinematics.StartCinematic();
        this.gc.cinematics.currentCinematic = "ExitTutorial";
        base.StartCoroutine(this.ExitTutorialCinematic2());
        this.gc.cinematics.HideInterface();
        this.tutorialPart = "ExitTutorial";
    }

    /// <summary>
    /// Plays the closing lines in the large box. The opening line depends on lostHealthGenerator,
    /// and one extra line depends on the kill count.
    /// </summary>
    public IEnumerator ExitTutorialCinematic2()
    {
        this.gc.mainGUI.HideDialogueBox();
        this.gc.cinematics.cameraFocus = this.tutorialAgent.tr;
        yield return new WaitForSeconds(0.2f);
        this.tutorialAgent.movement.RotateToObject(this.gc.playerAgent.gameObject);
        this.gc.playerAgent.movement.RotateToObject(this.tutorialAgent.gameObject);
        this.SetDialogueBox("Large");
        this.gc.mainGUI.ShowDialogueBox();
        if (this.lostHealthGenerator)
        {
            this.gc.audioHandler.Play(this.tutorialAgent, "AgentLaugh");
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_1A", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_1B", "Dialogue")));
        }
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_1C", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        // The kill count picks one of four lines for 1 to 4. At 0 or above 4 no line is started
        // before the wait that follows.
        if (this.tutorialPeopleKilled == 1)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_3A", "Dialogue")));
        }
        if (this.tutorialPeopleKilled == 2)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_3B", "Dialogue")));
        }
        if (this.tutorialPeopleKilled == 3)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_3C", "Dialogue")));
        }
        if (this.tutorialPeopleKilled == 4)
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_3D", "Dialogue")));
        }
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_2", "Dialogue")));
        while (!this.gc.dialogueBox.finished)
        {
            yield return null;
        }
        // Having spawned the burger sets tutorialSeeDoctor on the session and plays one more line.
        if (this.spawnedBaconCheeseburger)
        {
            this.gc.sessionDataBig.tutorialSeeDoctor = true;
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_4", "Dialogue")));
            while (!this.gc.dialogueBox.finished)
            {
                yield return null;
            }
        }
        this.gc.mainGUI.HideDialogueBox();
        this.gc.cinematics.EndCinematic();
        this.tutorialAgent.StopInteraction();
        this.didExitTutorialCinematic = true;
        // The flag is now set, so calling CompleteMission again takes its other branch and gives
        // the final instruction, because tutorialPart is ExitTutorial.
        this.CompleteMission();
        yield break;
    }

    /// <summary>
    /// The first call in the last two steps plays the exit cinematic, and the call made after it
    /// shows the closing instruction.
    /// </summary>
    public void CompleteMission()
    {
        if (this.tutorialPart == "CompleteMission" || this.tutorialPart == "ExitTutorial")
        {
            if (this.didExitTutorialCinematic)
            {
                base.StartCoroutine(this.TutorialCompletedMission());
            }
            else
            {
                this.ExitTutorialCinematic();
            }
        }
    }

    /// <summary>
    /// Keeps the part at ExitTutorial and shows the last line in the small box.
    /// </summary>
    public IEnumerator TutorialCompletedMission()
    {
        this.tutorialPart = "ExitTutorial";
        yield return new WaitForSeconds(0.5f);
        this.SetDialogueBox("Small");
        this.gc.mainGUI.ShowDialogueBox();
        if (this.gc.playerAgent.controllerType == "Keyboard")
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_7", "Dialogue")));
        }
        else
        {
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, this.gc.nameDB.GetName("Tut_ExitTutorial_7", "Dialogue")));
        }
        this.tutorialPart = "ExitTutorial";
        yield break;
    }

    /// <summary>
    /// Each branch needs the interface name and the matching part. The three sheets also need the
    /// mainGUI flag saying that sheet is open, while ObjectInfo needs only the name and the part.
    /// </summary>
    public void OpenedInterface(string interfaceType)
    {
        if (this.gc.mainGUI.openedInventory && interfaceType == "Inventory" && this.tutorialPart == "OpenInventory")
        {
            base.StartCoroutine(this.TutorialOpenInventory());
        }
        else if (this.gc.mainGUI.openedCharacterSheet && interfaceType == "CharacterSheet" && this.tutorialPart == "OpenCharacterSheet")
        {
            base.StartCoroutine(this.TutorialOpenCharacterSheet());
        }
        else if (this.gc.mainGUI.openedQuestSheet && interfaceType == "QuestSheet" && this.tutorialPart == "OpenQuestSheet")
        {
            base.StartCoroutine(this.TutorialOpenQuestSheet());
        }
        else if (interfaceType == "ObjectInfo" && this.tutorialPart == "OpenObjectInfo")
        {
            base.StartCoroutine(this.TutorialOpenObjectInfo());
        }
    }

    /// <summary>
    /// Only non-player agents, with isPlayer 0 or less, count. A ResistanceLeader death does
    /// nothing here, a Shopkeeper death plays its cinematic in any part, and a Bouncer death counts
    /// as tranquilizing him.
    /// </summary>
    public void KillAgent(Agent myAgent)
    {
        if (myAgent.isPlayer <= 0)
        {
            if (myAgent.agentName == "ResistanceLeader")
            {
                return;
            }
            if (myAgent.agentName == "Shopkeeper")
            {
                base.StartCoroutine(this.TutorialKilledShopkeeper());
            }
            else if (myAgent.agentName == "Bouncer")
            {
                base.StartCoroutine(this.TutorialKilledBouncer());
            }
        }
    }

    /// <summary>
    /// The broken-melee aside applies only during the bat step.
    /// </summary>
    public void OutOfMelee()
    {
        if (this.tutorialPart == "MeleeTargetWithWeapon")
        {
            base.StartCoroutine(this.TutorialOutOfMelee());
        }
    }

    /// <summary>
    /// Uses the usual aside pattern of one line after 0.6 seconds, then a replay of the instruction
    /// 2 seconds later while the part is unchanged.
    /// </summary>
    public IEnumerator TutorialOutOfMelee()
    {
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.6f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Broke melee!"));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    /// <summary>
    /// The out-of-bullets aside applies only during a ShootTarget part.
    /// </summary>
    public void OutOfBullets()
    {
        if (this.tutorialPart == "ShootTarget")
        {
            base.StartCoroutine(this.TutorialOutOfBullets());
        }
    }

    public IEnumerator TutorialOutOfBullets()
    {
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.6f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Out of bullets!"));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    /// <summary>
    /// The out-of-meds aside applies only during QuickHealth.
    /// </summary>
    public void OutOfMeds()
    {
        if (this.tutorialPart == "QuickHealth")
        {
            base.StartCoroutine(this.TutorialOutOfMeds());
        }
    }

    public IEnumerator TutorialOutOfMeds()
    {
        string tempTutorialPart = this.tutorialPart;
        yield return new WaitForSeconds(0.6f);
        if (tempTutorialPart == this.tutorialPart)
        {
            this.gc.mainGUI.ShowDialogueBox();
            base.StartCoroutine(this.gc.dialogueBox.ShowText(this.tutorialAgent, "Out of meds!"));
            yield return new WaitForSeconds(2f);
            if (tempTutorialPart == this.tutorialPart)
            {
                this.StartCurrentPart();
            }
        }
        yield break;
    }

    /// <summary>
    /// Replays the instruction for the current part by rerunning the coroutine that entered it, not
    /// the one that completes it. OpenDoor, for example, reruns TutorialRetrieveFromChest, which
    /// sets OpenDoor again and repeats its line. Once-only flags keep items from spawning twice,
    /// and a part with no case, such as Move or LogoFinished, does nothing.
    /// </summary>
    public void StartCurrentPart()
    {
        switch (this.tutorialPart)
        {
            case "FirstMove":
                base.StartCoroutine(this.TutorialCinematic1());
                break;
            case "InteractDoor":
                base.StartCoroutine(this.TutorialFirstMove());
                break;
            case "RetrieveFromChest":
                base.StartCoroutine(this.TutorialInteractDoor());
                break;
            case "OpenDoor":
                base.StartCoroutine(this.TutorialRetrieveFromChest());
                break;
            case "PurchaseItem":
                base.StartCoroutine(this.TutorialOpenDoor());
                break;
            case "TargetSomething":
                base.StartCoroutine(this.TutorialPurchaseItem());
                break;
            case "OpenQuestSheet":
                // Clearing the flag lets the quest sheet line show again on replay. The object
                // info case below does the same.
                this.showedOpenQuestSheetDialogue = false;
                base.StartCoroutine(this.TutorialTargetSomething());
                break;
            case "OpenObjectInfo":
                this.showedOpenObjectInfoDialogue = false;
                base.StartCoroutine(this.TutorialOpenQuestSheet());
                break;
            case "UseItemInToolbar":
                base.StartCoroutine(this.TutorialOpenObjectInfo());
                break;
            case "OpenRedDoor":
                base.StartCoroutine(this.TutorialUseItemInToolbar());
                break;
            case "MeleeTarget":
                base.StartCoroutine(this.TutorialOpenRedDoor());
                break;
            case "MeleeTargetWithWeapon":
                base.StartCoroutine(this.TutorialMeleeTarget());
                break;
            case "CycleWeapon":
                base.StartCoroutine(this.TutorialMeleeTargetWithWeapon());
                break;
            // ShootTarget and TranquilizeTarget both replay the weapon-cycle instruction, which
            // leaves the part at TranquilizeTarget.
            case "ShootTarget":
                base.StartCoroutine(this.TutorialCycleWeapon());
                break;
            case "TranquilizeTarget":
                base.StartCoroutine(this.TutorialCycleWeapon());
                break;
            case "UseKeyOnDoor":
                base.StartCoroutine(this.TutorialTranquilizeTarget());
                break;
            case "LoseHealth":
                base.StartCoroutine(this.TutorialUseKeyOnDoor());
                break;
            case "QuickHealth":
                // Both laser steps set steppedNearLaser first; without it, their coroutines would
                // change the part but show no line.
                this.steppedNearLaser = true;
                base.StartCoroutine(this.TutorialLoseHealth());
                break;
            case "ThrowItemAtTarget":
                this.steppedNearLaser = true;
                base.StartCoroutine(this.TutorialQuickHealth());
                break;
            case "UseSpecialAbility":
                base.StartCoroutine(this.TutorialThrowItemAtTarget());
                break;
            case "OpenCharacterSheet":
                base.StartCoroutine(this.TutorialUseSpecialAbility());
                break;
            case "Teleport":
                base.StartCoroutine(this.TutorialOpenCharacterSheet());
                break;
            case "QuickTeleport":
                base.StartCoroutine(this.TutorialTeleported());
                break;
            case "CompleteMission":
                base.StartCoroutine(this.TutorialQuickTeleported());
                break;
            case "ExitTutorial":
                base.StartCoroutine(this.TutorialCompletedMission());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds an item with the given name and count and spawns it near the player through
    /// FindLocationNearLocation, except Key, Rock and BaconCheeseburger, which go to fixed points.
    /// SetupDetails runs after all fields are set. The spawned item is made pickable and announced
    /// with an effect and a sound.
    /// </summary>
    public void SpawnTutorialItem(string itemName, int numItems)
    {
        InvItem invItem = new InvItem();
        invItem.invItemName = itemName;
        invItem.invItemCount = numItems;
        Vector2 a = this.gc.tileInfo.FindLocationNearLocation(this.agent.tr.position, this.agent, 0.32f, 0.96f, true, false);
        if (itemName == "Key")
        {
            // The key's count is forced to 1 whatever numItems says, and it gets the same
            // ResistanceBase tagging as the Bouncer's key.
            invItem.invItemCount = 1;
            invItem.invInterface = this.gc.mainGUI.invInterface;
            invItem.specificChunk = 0;
            invItem.specificSector = 0;
            invItem.chunks.Add(0);
            invItem.sectors.Add(0);
            invItem.contents.Add("ResistanceBase");
            a = new Vector2(55.3f, 32.8f);
        }
        else if (itemName == "Rock")
        {
            a = new Vector2(47f, 62f);
        }
        else if (itemName == "BaconCheeseburger")
        {
            a = new Vector2(48f, 62f);
        }
        invItem.SetupDetails(false);
        Item item = this.gc.spawnerMain.SpawnItem(a, invItem);
        item.SetCantPickUp(false);
        this.gc.spawnerMain.SpawnParticleEffect("Spawn", item.tr.position, 0f);
        this.gc.audioHandler.Play(item, "Spawn");
    }

    /// <summary>
    /// Idle until the player is known, and active only on the tutorial level. The switch covers
    /// steps completed by position or inventory rather than by an event. Each entry method's part
    /// check, together with its coroutine's immediate part change, stops a step from firing twice.
    /// </summary>
    private void Update()
    {
        if (this.agent == null)
        {
            return;
        }
        if (this.gc.levelType == "Tutorial")
        {
            switch (this.tutorialPart)
            {
                case "FirstMove":
                    // Vector2.Distance ignores z. Starting at (56.4, 36.2), reaching (56.4, 38.8)
                    // gives 2.6, which passes the 2.56 threshold.
                    if (Vector2.Distance(this.agent.tr.position, this.agentInitialPosition) > 2.56f && this.agentInitialPosition != Vector3.zero)
                    {
                        this.FirstMove();
                    }
                    break;
                case "RetrieveFromChest":
                    if (this.agent.inventory.HasItem("Lockpick"))
                    {
                        this.RetrieveFromChest();
                    }
                    break;
                case "PurchaseItem":
                    if (this.agent.inventory.HasItem("HackingTool"))
                    {
                        this.PurchaseItem();
                    }
                    break;
                case "UseItemInToolbar":
                    if (this.agent.tr.position.x <= 41f && this.agent.tr.position.y >= 50.5f)
                    {
                        this.UseItemInToolbar();
                    }
                    break;
                case "Teleport":
                    if (this.agent.tr.position.x >= 52f && this.agent.tr.position.y <= 35f)
                    {
                        this.Teleported();
                    }
                    break;
                case "QuickTeleport":
                    if (this.agent.tr.position.x >= 45f && this.agent.tr.position.y >= 62f && this.agent.inventory.HasItem("Key"))
                    {
                        this.QuickTeleported();
                    }
                    break;
            }
            // Runs in every part, because SteppedNearLaser and ItemNearLaser limit their own
            // effect to the two laser steps.
            if (this.agent.tr.position.y > 63.26)
            {
                this.SteppedNearLaser();
            }
            for (int i = 0; i < this.gc.itemList.Count; i++)
            {
                if (this.gc.itemList[i].tr.position.y > 63.26)
                {
                    this.ItemNearLaser(this.gc.itemList[i]);
                }
            }
            // pickedUpRocks latches once the player holds a rock. The first later frame without
            // one starts the dropped-rocks aside, and droppedRocks keeps it to once.
            if (this.tutorialPart == "ThrowItemAtTarget")
            {
                if (this.gc.playerAgent.inventory.HasItem("Rock"))
                {
                    this.pickedUpRocks = true;
                }
                else if (!this.droppedRocks && this.pickedUpRocks)
                {
                    this.droppedRocks = true;
                    base.StartCoroutine(this.TutorialDroppedRocks());
                }
            }
            // The guide is flagged as on camera every frame, and while its brain is inactive its
            // AgentLateUpdate is called from here.
            if (this.tutorialAgent != null)
            {
                this.tutorialAgent.onCamera = true;
                if (!this.tutorialAgent.brain.active)
                {
                    this.tutorialAgent.AgentLateUpdate();
                }
            }
        }
    }
}
