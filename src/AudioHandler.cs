/*
 * Plays the game's sound effects and music from one instance that survives scene loads. SetupDics
 * builds a name-to-clip table, either from an inspector list read by position or from .wav files
 * loaded beside the data folder, and the key order becomes the clip numbers sent over the network.
 * Play looks up per-name settings, scales the volume, can forward the sound to other peers, and
 * filters out repeats and blocked cases. PlayClipAt then spawns a SoundHelper, and the stop, fade,
 * pause and volume methods later find it again by scanning gc.soundHelperList. Music runs through
 * gc.musicPlayer: MusicLoad fills the session track table, MusicLoad2 picks a clip a moment later,
 * and MusicPlay, the fades and SetMusicVol control playback, while AudioHandlerLateUpdate must run
 * every frame to reset the per-frame repeat filter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;
/// <summary>
/// A MonoBehaviour so it can host coroutines for file loading, music timing and paused-time
/// cleanup; other code reaches the live instance through the static audioHandler field.
/// </summary>
public class AudioHandler : MonoBehaviour
{
	/// <summary>
	/// The single live instance, set in RealAwake; any later copy destroys its own game object
	/// instead of replacing this one.
	/// </summary>
	public static AudioHandler audioHandler;

	public GameController gc;
	/// <summary>
	/// Maps a request or variant name to its clip. Play looks up clipNameForClients here, so every
	/// variant name a Play case can resolve to must be a key. Otherwise index mode throws
	/// KeyNotFoundException, and file mode quietly drops the sound.
	/// </summary>
	public Dictionary<string, AudioClip> audioClipDic = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Raised on the first SetupDics call so the table is filled only once, even when that first
	/// call stops part way.
	/// </summary>
	public bool loadedDics;
	/// <summary>
	/// Inspector clips read purely by position in SetupDics: slot 0 becomes "AddTrait" and slot 359
	/// "SpeechEnding". Inserting or reordering an entry here shifts every later name onto the wrong
	/// sound.
	/// </summary>
	public List<AudioClip> audioClipRealList = new List<AudioClip>();

	/// <summary>
	/// Inspector music read by position in MusicLoad; slots 0 to 23 are all read, so the list needs
	/// at least 24 entries.
	/// </summary>
	public List<AudioClip> musicTrackRealList = new List<AudioClip>();

	/// <summary>
	/// Sound names in table order. A name's index here is the clip number that FindClipNum sends to
	/// peers and FindClipName turns back into a name, so both ends of a connection need the same
	/// list order.
	/// </summary>
	public List<string> audioClipList = new List<string>();

	/// <summary>
	/// Names passed to Play in the current frame. Play appends to it and AudioHandlerLateUpdate
	/// clears it, so a second request for the same name in one frame is dropped unless that name
	/// has a non-default range.
	/// </summary>
	public List<string> soundList = new List<string>();
	/// <summary>
	/// Music names, bound by MusicLoad to the same list object as gc.sessionDataBig.musicTracks;
	/// LoadMusicFile appends file-loaded names here.
	/// </summary>
	public List<string> musicTracks = new List<string>();
	/// <summary>
	/// One entry per started sound, with duplicates allowed. Each stop path removes a single
	/// occurrence, and Play uses this list as the name-wide first check for skipIfPlaying.
	/// </summary>
	public List<string> soundsPlaying = new List<string>();

	/// <summary>
	/// Filled alongside soundsPlaying. Stop and the end-sound branch of Fade remove the name only
	/// when the helper had played under 0.1 s, while StopObjectSounds, StopAllSounds and
	/// StopSoundsOnDeath remove it for every helper they end.
	/// </summary>
	public List<string> soundsPlayingRecently = new List<string>();

	/// <summary>
	/// Names that Play refuses until the next AudioHandlerLateUpdate, which empties this list.
	/// </summary>
	public List<string> preventPlaying = new List<string>();

	/// <summary>
	/// Prefab that PlayClipAt and PlayFile spawn at a sound's position, one helper per playing
	/// sound.
	/// </summary>
	public SoundHelper soundHelperPrefab;
	/// <summary>
	/// Parent transform taken from gc.soundHelpersNest in RealAwake, and only when a GameController
	/// exists.
	/// </summary>
	public Transform soundHelpersNestTransform;
	public AudioMixer audioMixer;
	/// <summary>
	/// Mixer group for non-positional sounds; PlayClipAt pairs it with spatialBlend 0.
	/// </summary>
	public AudioMixerGroup twoDSounds;
	/// <summary>
	/// Mixer group for positional sounds, paired with spatialBlend 1; PlayFile also routes here.
	/// </summary>
	public AudioMixerGroup threeDSounds;
	public AudioMixerGroup explosions;
	/// <summary>
	/// Frame counter for MusicFade2, which adds 1 per frame and stops the music at 20. Only
	/// SetMusicVol resets it, so a second fade with no SetMusicVol in between lowers the volume
	/// once and stops the player in its first frame.
	/// </summary>
	public float fadeOutMusic;
	/// <summary>
	/// Zeroed by SetMusicVol; the fade-in coroutine tracks its progress through the player volume
	/// rather than through this counter.
	/// </summary>
	public float fadeInMusic;
	/// <summary>
	/// Music setting as a plain fraction, e.g. 60 gives 0.6, without the squaring that SetMusicVol
	/// applies to the real player volume.
	/// </summary>
	public float musicLevel
	{
		get
		{
			return gc.musicVolume / 100f;
		}
	}
	/// <summary>
	/// Chooses how SetupDics fills the sound table: false reads audioClipRealList by index, true
	/// loads .wav files from disk. When true, Play also catches and ignores any exception during
	/// playback.
	/// </summary>
	public bool readInFiles;
	public bool newTelvetro;
	public bool newCraig;
	/// <summary>
	/// Handles of running fade coroutines, set when a fade starts and reset to null when it
	/// finishes; they stay null when music is off.
	/// </summary>
	public Coroutine musicFadeCoroutine;
	public Coroutine musicFadeInCoroutine;

	/// <summary>
	/// Raised only for the length of a PlayMust call; it lets Play pass the loading gate and the
	/// character-select block.
	/// </summary>
	private bool playMust;

	/// <summary>
	/// Singleton setup that the caller runs in place of Unity's Awake. A second instance queues its
	/// own game object for destruction, but Destroy only takes effect at the end of the frame, so
	/// the rest of this method still runs on the duplicate. The kept instance is marked to survive
	/// scene loads, and it copies the sound-helper parent from the GameController when one exists.
	/// </summary>
	public void RealAwake()
	{
		// gc is read before the duplicate check, so the kept copy and the doomed copy both hold
		// the controller.
		gc = GameController.gameController;

		if (audioHandler != this && audioHandler != null)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			audioHandler = this;
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
		// GameController.gameController can be null at this point; the nest transform then keeps
		// its inspector value.
		if (gc != null)
		{
			soundHelpersNestTransform = gc.soundHelpersNest.transform;
		}
	}

	/// <summary>
	/// Fills audioClipDic once and then lists its keys in audioClipList. Index mode needs
	/// audioClipRealList to hold at least 360 clips in exactly the order below, or an index throws
	/// ArgumentOutOfRangeException part way and leaves a partial table. In file mode each LoadFile
	/// coroutine adds its own clip later, when its read completes.
	/// </summary>
	public void SetupDics()
	{
		if (loadedDics)
		{
			return;
		}
		// Set before any filling starts, so a call that throws part way is not repeated by a later
		// call.
		loadedDics = true;
		if (!readInFiles)
		{
			// Each line binds a name to a fixed slot of the inspector list, and audioClipList is
			// later built by enumerating these keys, so adding a sound here changes the table that
			// network clip numbers index into.
			audioClipDic.Add("AddTrait", audioClipRealList[0]);
			audioClipDic.Add("AgentAlert", audioClipRealList[1]);
			audioClipDic.Add("AgentAnnoyed", audioClipRealList[2]);
			audioClipDic.Add("AgentArrest", audioClipRealList[3]);
			audioClipDic.Add("AgentDie", audioClipRealList[4]);
			audioClipDic.Add("AgentDie1", audioClipRealList[5]);
			audioClipDic.Add("AgentDie2", audioClipRealList[6]);
			audioClipDic.Add("AgentDie3", audioClipRealList[7]);
			audioClipDic.Add("AgentEnslave", audioClipRealList[8]);
			audioClipDic.Add("AgentFlee", audioClipRealList[9]);
			audioClipDic.Add("AgentGiant1", audioClipRealList[10]);
			audioClipDic.Add("AgentGiant2", audioClipRealList[11]);
			audioClipDic.Add("AgentGiant3", audioClipRealList[12]);
			audioClipDic.Add("AgentGib", audioClipRealList[13]);
			audioClipDic.Add("AgentInvestigate", audioClipRealList[14]);
			audioClipDic.Add("AgentInvestigate2", audioClipRealList[15]);
			audioClipDic.Add("AgentInvestigate3", audioClipRealList[16]);
			audioClipDic.Add("AgentJoin", audioClipRealList[17]);
			audioClipDic.Add("AgentJoin2", audioClipRealList[18]);
			audioClipDic.Add("AgentJoin3", audioClipRealList[19]);
			audioClipDic.Add("AgentJoke", audioClipRealList[20]);
			audioClipDic.Add("AgentKnockOut", audioClipRealList[21]);
			audioClipDic.Add("AgentKnockOut2", audioClipRealList[22]);
			audioClipDic.Add("AgentKnockOut3", audioClipRealList[23]);
			audioClipDic.Add("AgentLaugh", audioClipRealList[24]);
			audioClipDic.Add("AgentOK", audioClipRealList[25]);
			audioClipDic.Add("AgentOK2", audioClipRealList[26]);
			audioClipDic.Add("AgentRevive", audioClipRealList[27]);
			audioClipDic.Add("AgentReviveZombie", audioClipRealList[28]);
			audioClipDic.Add("AgentRuckus", audioClipRealList[29]);
			audioClipDic.Add("AgentRuckus2", audioClipRealList[30]);
			audioClipDic.Add("AgentRuckus3", audioClipRealList[31]);
			audioClipDic.Add("AgentShrink", audioClipRealList[32]);
			audioClipDic.Add("AgentTalk", audioClipRealList[33]);
			audioClipDic.Add("AgentTalk2", audioClipRealList[34]);
			audioClipDic.Add("AgentTalk3", audioClipRealList[35]);
			audioClipDic.Add("AgentTalk4", audioClipRealList[36]);
			audioClipDic.Add("AgentTalk5", audioClipRealList[37]);
			audioClipDic.Add("AmmoOut1", audioClipRealList[38]);
			audioClipDic.Add("AmmoOut2", audioClipRealList[39]);
			audioClipDic.Add("ArmedMine", audioClipRealList[40]);
			audioClipDic.Add("ArmorBreak", audioClipRealList[41]);
			audioClipDic.Add("BearTrapSnap", audioClipRealList[42]);
			audioClipDic.Add("BeginCombine", audioClipRealList[43]);
			audioClipDic.Add("BigUnlock", audioClipRealList[44]);
			audioClipDic.Add("BiteCannibal", audioClipRealList[45]);
			audioClipDic.Add("BiteCannibal2", audioClipRealList[46]);
			audioClipDic.Add("BiteCannibal3", audioClipRealList[47]);
			audioClipDic.Add("BloodSuck", audioClipRealList[48]);
			audioClipDic.Add("Boombox1", audioClipRealList[49]);
			audioClipDic.Add("Boombox2", audioClipRealList[50]);
			audioClipDic.Add("BulletHitAgent", audioClipRealList[51]);
			audioClipDic.Add("BulletHitIndestructibleObject", audioClipRealList[52]);
			audioClipDic.Add("BulletHitObject", audioClipRealList[53]);
			audioClipDic.Add("BulletHitWall", audioClipRealList[54]);
			audioClipDic.Add("BushDestroy", audioClipRealList[55]);
			audioClipDic.Add("BuyItem", audioClipRealList[56]);
			audioClipDic.Add("BuyUnlock", audioClipRealList[57]);
			audioClipDic.Add("CannibalFinish", audioClipRealList[58]);
			audioClipDic.Add("CantDo", audioClipRealList[59]);
			audioClipDic.Add("ChainsawSwing", audioClipRealList[60]);
			audioClipDic.Add("ChainsawSwing2", audioClipRealList[61]);
			audioClipDic.Add("ChargeIntoSolidWall", audioClipRealList[62]);
			audioClipDic.Add("ChargeLand", audioClipRealList[63]);
			audioClipDic.Add("ChargeLaunch", audioClipRealList[64]);
			audioClipDic.Add("ChargePrepare", audioClipRealList[65]);
			audioClipDic.Add("ChestOpen", audioClipRealList[66]);
			audioClipDic.Add("ChloroformAgent", audioClipRealList[67]);
			audioClipDic.Add("ChloroformAgent2", audioClipRealList[68]);
			audioClipDic.Add("ChooseDisaster", audioClipRealList[69]);
			audioClipDic.Add("ChooseReward", audioClipRealList[70]);
			audioClipDic.Add("ClickButton", audioClipRealList[71]);
			audioClipDic.Add("CloseMenu", audioClipRealList[72]);
			audioClipDic.Add("CombineItem", audioClipRealList[73]);
			audioClipDic.Add("ConveyorBelt", audioClipRealList[74]);
			audioClipDic.Add("Countdown", audioClipRealList[75]);
			audioClipDic.Add("CountdownEnd", audioClipRealList[76]);
			audioClipDic.Add("Depossess", audioClipRealList[77]);
			audioClipDic.Add("DialogueTextCrawl1", audioClipRealList[78]);
			audioClipDic.Add("DialogueTextCrawl2", audioClipRealList[79]);
			audioClipDic.Add("DialogueTextCrawl3", audioClipRealList[80]);
			audioClipDic.Add("DialogueTextCrawl4", audioClipRealList[81]);
			audioClipDic.Add("DialogueTextCrawl5", audioClipRealList[82]);
			audioClipDic.Add("DialogueTextCrawl6", audioClipRealList[83]);
			audioClipDic.Add("DialogueTextCrawl7", audioClipRealList[84]);
			audioClipDic.Add("DialogueTextCrawl8", audioClipRealList[85]);
			audioClipDic.Add("Dizzy", audioClipRealList[86]);
			audioClipDic.Add("DoorClose", audioClipRealList[87]);
			audioClipDic.Add("DoorCloseAI", audioClipRealList[88]);
			audioClipDic.Add("DoorKnock", audioClipRealList[89]);
			audioClipDic.Add("DoorOpen", audioClipRealList[90]);
			audioClipDic.Add("DoorOpenAI", audioClipRealList[91]);
			audioClipDic.Add("DropItem", audioClipRealList[92]);
			audioClipDic.Add("ElectroZap", audioClipRealList[93]);
			audioClipDic.Add("ElectroZap2", audioClipRealList[94]);
			audioClipDic.Add("EquipArmor", audioClipRealList[95]);
			audioClipDic.Add("EquipWeapon", audioClipRealList[96]);
			audioClipDic.Add("ExplodeDizzy", audioClipRealList[97]);
			audioClipDic.Add("ExplodeGiant", audioClipRealList[98]);
			audioClipDic.Add("ExplodeSlime", audioClipRealList[99]);
			audioClipDic.Add("ExplodeWater", audioClipRealList[100]);
			audioClipDic.Add("Explosion", audioClipRealList[101]);
			audioClipDic.Add("ExplosionEMP", audioClipRealList[102]);
			audioClipDic.Add("Fail", audioClipRealList[103]);
			audioClipDic.Add("FallInHole", audioClipRealList[104]);
			audioClipDic.Add("FireballHitAgent", audioClipRealList[105]);
			audioClipDic.Add("FireConstant", audioClipRealList[106]);
			audioClipDic.Add("FireExtinguisherEnd", audioClipRealList[107]);
			audioClipDic.Add("FireExtinguisherFire", audioClipRealList[108]);
			audioClipDic.Add("FireExtinguisherLoop", audioClipRealList[109]);
			audioClipDic.Add("FireHit", audioClipRealList[110]);
			audioClipDic.Add("FireHitShort", audioClipRealList[111]);
			audioClipDic.Add("FireHydrantBreak", audioClipRealList[112]);
			audioClipDic.Add("FirePersist", audioClipRealList[113]);
			audioClipDic.Add("FireSpewerFire", audioClipRealList[114]);
			audioClipDic.Add("FlamethrowerEnd", audioClipRealList[115]);
			audioClipDic.Add("FlamethrowerFire", audioClipRealList[116]);
			audioClipDic.Add("FlamethrowerFire-Old", audioClipRealList[117]);
			audioClipDic.Add("FlamethrowerLoop", audioClipRealList[118]);
			audioClipDic.Add("FlamingBarrelCrackle", audioClipRealList[119]);
			audioClipDic.Add("FloorTrap", audioClipRealList[120]);
			audioClipDic.Add("Freeze", audioClipRealList[121]);
			audioClipDic.Add("FreezeRayFire", audioClipRealList[122]);
			audioClipDic.Add("FreezeRayFireOld", audioClipRealList[123]);
			audioClipDic.Add("GasConstant", audioClipRealList[124]);
			audioClipDic.Add("GasSpawn", audioClipRealList[125]);
			audioClipDic.Add("GhostGibberEnd", audioClipRealList[126]);
			audioClipDic.Add("GhostGibberFire", audioClipRealList[127]);
			audioClipDic.Add("GhostGibberLoop", audioClipRealList[128]);
			audioClipDic.Add("GoInvisible", audioClipRealList[129]);
			audioClipDic.Add("Hack", audioClipRealList[130]);
			audioClipDic.Add("Hack2", audioClipRealList[131]);
			audioClipDic.Add("Heal", audioClipRealList[132]);
			audioClipDic.Add("Hide", audioClipRealList[133]);
			audioClipDic.Add("HideInterface", audioClipRealList[134]);
			audioClipDic.Add("HighVolume", audioClipRealList[135]);
			audioClipDic.Add("Hoist", audioClipRealList[136]);
			audioClipDic.Add("Hypnotize", audioClipRealList[137]);
			audioClipDic.Add("IceBreak", audioClipRealList[138]);
			audioClipDic.Add("ItemFallInHole", audioClipRealList[139]);
			audioClipDic.Add("ItemFallInHole2", audioClipRealList[140]);
			audioClipDic.Add("ItemFallInHoleSmall", audioClipRealList[141]);
			audioClipDic.Add("ItemHitItem", audioClipRealList[142]);
			audioClipDic.Add("Jump", audioClipRealList[143]);
			audioClipDic.Add("JumpIntoWater", audioClipRealList[144]);
			audioClipDic.Add("JumpIntoWater2", audioClipRealList[145]);
			audioClipDic.Add("JumpIntoWater3", audioClipRealList[146]);
			audioClipDic.Add("JumpOutWater", audioClipRealList[147]);
			audioClipDic.Add("KillerPlantBite", audioClipRealList[148]);
			audioClipDic.Add("KillerPlantSnap", audioClipRealList[149]);
			audioClipDic.Add("KillerPlantSnap2", audioClipRealList[150]);
			audioClipDic.Add("KillerPlantSnapOther", audioClipRealList[151]);
			audioClipDic.Add("LampDestroy", audioClipRealList[152]);
			audioClipDic.Add("Land", audioClipRealList[153]);
			audioClipDic.Add("LeafBlowerEnd", audioClipRealList[154]);
			audioClipDic.Add("LeafBlowerFire", audioClipRealList[155]);
			audioClipDic.Add("LeafBlowerLoop", audioClipRealList[156]);
			audioClipDic.Add("LevelUp", audioClipRealList[157]);
			audioClipDic.Add("LevelWarning", audioClipRealList[158]);
			audioClipDic.Add("LoseStatusEffect", audioClipRealList[159]);
			audioClipDic.Add("LungePrepare", audioClipRealList[160]);
			audioClipDic.Add("LungeSwing", audioClipRealList[161]);
			audioClipDic.Add("LungeSwing2", audioClipRealList[162]);
			audioClipDic.Add("MachineGunFire", audioClipRealList[163]);
			audioClipDic.Add("MeleeHitAgentCutLarge", audioClipRealList[164]);
			audioClipDic.Add("MeleeHitAgentCutSmall", audioClipRealList[165]);
			audioClipDic.Add("MeleeHitAgentCutSmall2", audioClipRealList[166]);
			audioClipDic.Add("MeleeHitAgentLarge", audioClipRealList[167]);
			audioClipDic.Add("MeleeHitAgentSmall", audioClipRealList[168]);
			audioClipDic.Add("MeleeHitAgentSmall2", audioClipRealList[169]);
			audioClipDic.Add("MeleeHitAgentSmall3", audioClipRealList[170]);
			audioClipDic.Add("MeleeHitMelee", audioClipRealList[171]);
			audioClipDic.Add("MeleeHitMelee2", audioClipRealList[172]);
			audioClipDic.Add("MeleeHitMelee2-Old", audioClipRealList[173]);
			audioClipDic.Add("MeleeHitMelee3", audioClipRealList[174]);
			audioClipDic.Add("MeleeHitMelee3-Old", audioClipRealList[175]);
			audioClipDic.Add("MeleeHitMelee4", audioClipRealList[176]);
			audioClipDic.Add("MeleeHitMelee5", audioClipRealList[177]);
			audioClipDic.Add("MeleeHitMeleeBlade", audioClipRealList[178]);
			audioClipDic.Add("MeleeHitMeleeBlade2", audioClipRealList[179]);
			audioClipDic.Add("MeleeHitMeleeBlade3", audioClipRealList[180]);
			audioClipDic.Add("MeleeHitMeleeBlade4", audioClipRealList[181]);
			audioClipDic.Add("MeleeWeaponBreak", audioClipRealList[182]);
			audioClipDic.Add("MenuMove", audioClipRealList[183]);
			audioClipDic.Add("MineCart", audioClipRealList[184]);
			audioClipDic.Add("ObjectDestroy", audioClipRealList[185]);
			audioClipDic.Add("OpenMenu", audioClipRealList[186]);
			audioClipDic.Add("OperateTrapDoor", audioClipRealList[187]);
			audioClipDic.Add("Operating", audioClipRealList[188]);
			audioClipDic.Add("OperatingArrest", audioClipRealList[189]);
			audioClipDic.Add("OperatingElectronicsSuccess", audioClipRealList[190]);
			audioClipDic.Add("Paralyzer", audioClipRealList[191]);
			audioClipDic.Add("PistolFire", audioClipRealList[192]);
			audioClipDic.Add("PlayerDeath", audioClipRealList[193]);
			audioClipDic.Add("PoisonDamage", audioClipRealList[194]);
			audioClipDic.Add("Poisoned", audioClipRealList[195]);
			audioClipDic.Add("PolluteWater", audioClipRealList[196]);
			audioClipDic.Add("Possess", audioClipRealList[197]);
			audioClipDic.Add("PourOil", audioClipRealList[198]);
			audioClipDic.Add("PourOil2", audioClipRealList[199]);
			audioClipDic.Add("PourOil3", audioClipRealList[200]);
			audioClipDic.Add("PourOil4", audioClipRealList[201]);
			audioClipDic.Add("PourOil5", audioClipRealList[202]);
			audioClipDic.Add("PushTrap", audioClipRealList[203]);
			audioClipDic.Add("PushTrapHit", audioClipRealList[204]);
			audioClipDic.Add("PushTrapHitWall", audioClipRealList[205]);
			audioClipDic.Add("PushTrapRetract", audioClipRealList[206]);
			audioClipDic.Add("QuestAccept", audioClipRealList[207]);
			audioClipDic.Add("QuestComplete", audioClipRealList[208]);
			audioClipDic.Add("QuestFail", audioClipRealList[209]);
			audioClipDic.Add("RadiationBlast", audioClipRealList[210]);
			audioClipDic.Add("RapOnWindow", audioClipRealList[211]);
			audioClipDic.Add("Recharge", audioClipRealList[212]);
			audioClipDic.Add("RobotDeath", audioClipRealList[213]);
			audioClipDic.Add("RobotWalk", audioClipRealList[214]);
			audioClipDic.Add("RobotWalk2", audioClipRealList[215]);
			audioClipDic.Add("RobotWalk3", audioClipRealList[216]);
			audioClipDic.Add("RobotWalk4", audioClipRealList[217]);
			audioClipDic.Add("RobotWalkLoop", audioClipRealList[218]);
			audioClipDic.Add("RocketLauncherFire", audioClipRealList[219]);
			audioClipDic.Add("RocketLauncherHitIndestructible", audioClipRealList[220]);
			audioClipDic.Add("SawBladeHit", audioClipRealList[221]);
			audioClipDic.Add("SawBladeHit2", audioClipRealList[222]);
			audioClipDic.Add("SawBladeRun", audioClipRealList[223]);
			audioClipDic.Add("SecurityCamSpot", audioClipRealList[224]);
			audioClipDic.Add("SecurityCamTurn", audioClipRealList[225]);
			audioClipDic.Add("SecurityShutdown", audioClipRealList[226]);
			audioClipDic.Add("SelectCharacter", audioClipRealList[227]);
			audioClipDic.Add("SelectCharacter2", audioClipRealList[228]);
			audioClipDic.Add("SelectCharacter3", audioClipRealList[229]);
			audioClipDic.Add("SelectCharacter4", audioClipRealList[230]);
			audioClipDic.Add("SelectItem", audioClipRealList[231]);
			audioClipDic.Add("ShotgunFire", audioClipRealList[232]);
			audioClipDic.Add("ShowInterface", audioClipRealList[233]);
			audioClipDic.Add("ShrinkRayFire", audioClipRealList[234]);
			audioClipDic.Add("SilencedBulletHitObject", audioClipRealList[235]);
			audioClipDic.Add("SilencedGun", audioClipRealList[236]);
			audioClipDic.Add("SilencedGun2", audioClipRealList[237]);
			audioClipDic.Add("SilencedGun3", audioClipRealList[238]);
			audioClipDic.Add("Singe", audioClipRealList[239]);
			audioClipDic.Add("Slip", audioClipRealList[240]);
			audioClipDic.Add("SlipLand", audioClipRealList[241]);
			audioClipDic.Add("SpitFireball", audioClipRealList[242]);
			audioClipDic.Add("SplitScreenSwitch", audioClipRealList[243]);
			audioClipDic.Add("SwingWeaponFist", audioClipRealList[244]);
			audioClipDic.Add("SwingWeaponLarge", audioClipRealList[245]);
			audioClipDic.Add("SwingWeaponSmall", audioClipRealList[246]);
			audioClipDic.Add("TakePicture", audioClipRealList[247]);
			audioClipDic.Add("TaserFire", audioClipRealList[248]);
			audioClipDic.Add("TaserFireFail", audioClipRealList[249]);
			audioClipDic.Add("TaserHitAgent", audioClipRealList[250]);
			audioClipDic.Add("Teleport", audioClipRealList[251]);
			audioClipDic.Add("ThrowItem", audioClipRealList[252]);
			audioClipDic.Add("Train", audioClipRealList[253]);
			audioClipDic.Add("TranquilizerFire", audioClipRealList[254]);
			audioClipDic.Add("TranquilizerHitAgent", audioClipRealList[255]);
			audioClipDic.Add("TrapDoorClose", audioClipRealList[256]);
			audioClipDic.Add("TreeDestroy", audioClipRealList[257]);
			audioClipDic.Add("TreeHit", audioClipRealList[258]);
			audioClipDic.Add("TreeHit2", audioClipRealList[259]);
			audioClipDic.Add("TripLaser", audioClipRealList[260]);
			audioClipDic.Add("TripLaser2", audioClipRealList[261]);
			audioClipDic.Add("UnHide", audioClipRealList[262]);
			audioClipDic.Add("UseBlindenizer", audioClipRealList[263]);
			audioClipDic.Add("UseCigaretteLighter", audioClipRealList[264]);
			audioClipDic.Add("UseCigarettes", audioClipRealList[265]);
			audioClipDic.Add("UseCocaine", audioClipRealList[266]);
			audioClipDic.Add("UseCologne", audioClipRealList[267]);
			audioClipDic.Add("UseDrink", audioClipRealList[268]);
			audioClipDic.Add("UseEarwarpWhistle", audioClipRealList[269]);
			audioClipDic.Add("UseFood", audioClipRealList[270]);
			audioClipDic.Add("UseItemTeleporter", audioClipRealList[271]);
			audioClipDic.Add("UseItemTeleporter2", audioClipRealList[272]);
			audioClipDic.Add("UseItemTeleporter3", audioClipRealList[273]);
			audioClipDic.Add("UseSyringe", audioClipRealList[274]);
			audioClipDic.Add("WallDestroy", audioClipRealList[275]);
			audioClipDic.Add("WaterBlastEnd", audioClipRealList[276]);
			audioClipDic.Add("WaterBlastFire", audioClipRealList[277]);
			audioClipDic.Add("WaterBlastLoop", audioClipRealList[278]);
			audioClipDic.Add("WaterFire", audioClipRealList[279]);
			audioClipDic.Add("WaterHit", audioClipRealList[280]);
			audioClipDic.Add("WaterPistolFire", audioClipRealList[281]);
			audioClipDic.Add("WerewolfSlash1", audioClipRealList[282]);
			audioClipDic.Add("WerewolfSlash1-Old", audioClipRealList[283]);
			audioClipDic.Add("WerewolfSlash2", audioClipRealList[284]);
			audioClipDic.Add("WerewolfSlash2-Old", audioClipRealList[285]);
			audioClipDic.Add("WerewolfTransform", audioClipRealList[286]);
			audioClipDic.Add("WerewolfTransformBack", audioClipRealList[287]);
			audioClipDic.Add("Whoosh2", audioClipRealList[288]);
			audioClipDic.Add("Win", audioClipRealList[289]);
			audioClipDic.Add("WindowDamage", audioClipRealList[290]);
			audioClipDic.Add("WithdrawalDamage", audioClipRealList[291]);
			audioClipDic.Add("WithdrawalStart", audioClipRealList[292]);
			audioClipDic.Add("ZombieSpitCharge", audioClipRealList[293]);
			audioClipDic.Add("ZombieSpitFire", audioClipRealList[294]);
			audioClipDic.Add("Intro_Hit", audioClipRealList[295]);
			audioClipDic.Add("Intro_Whoosh", audioClipRealList[296]);
			audioClipDic.Add("TitleScreenLogo", audioClipRealList[297]);
			audioClipDic.Add("ResearchGunFire", audioClipRealList[298]);
			audioClipDic.Add("ResearchGunLoop", audioClipRealList[299]);
			audioClipDic.Add("ResearchGunEnd", audioClipRealList[300]);
			audioClipDic.Add("InstallMalware", audioClipRealList[301]);
			audioClipDic.Add("AlarmButton", audioClipRealList[302]);
			audioClipDic.Add("CopBotDetect", audioClipRealList[303]);
			audioClipDic.Add("ToiletPurge", audioClipRealList[304]);
			audioClipDic.Add("UseNecronomicon", audioClipRealList[305]);
			audioClipDic.Add("Grill", audioClipRealList[306]);
			audioClipDic.Add("QuestCompleteBig", audioClipRealList[307]);
			audioClipDic.Add("ButlerBotClean", audioClipRealList[308]);
			audioClipDic.Add("StatusEffectShift", audioClipRealList[309]);
			audioClipDic.Add("WaterPistolHitAgent", audioClipRealList[310]);
			audioClipDic.Add("TakeMoney", audioClipRealList[311]);
			audioClipDic.Add("SatelliteAdjust", audioClipRealList[312]);
			audioClipDic.Add("SatelliteBroadcast", audioClipRealList[313]);
			audioClipDic.Add("LockdownWallUp", audioClipRealList[314]);
			audioClipDic.Add("LockdownWallDown", audioClipRealList[315]);
			audioClipDic.Add("SpinRecordSuccess", audioClipRealList[316]);
			audioClipDic.Add("SpinRecordFail", audioClipRealList[317]);
			audioClipDic.Add("ToiletTeleportIn", audioClipRealList[318]);
			audioClipDic.Add("ToiletTeleportOut", audioClipRealList[319]);
			audioClipDic.Add("ATMDeposit", audioClipRealList[320]);
			audioClipDic.Add("Rimshot", audioClipRealList[321]);
			audioClipDic.Add("SlideWhistle", audioClipRealList[322]);
			audioClipDic.Add("ManholeOpen", audioClipRealList[323]);
			audioClipDic.Add("GrillOperate", audioClipRealList[324]);
			audioClipDic.Add("LampPostAmbience", audioClipRealList[325]);
			audioClipDic.Add("ComputerAmbience", audioClipRealList[326]);
			audioClipDic.Add("GeneratorAmbience", audioClipRealList[327]);
			audioClipDic.Add("MakeOffering", audioClipRealList[328]);
			audioClipDic.Add("PowerBox", audioClipRealList[329]);
			audioClipDic.Add("GraveyardAmbience", audioClipRealList[330]);
			audioClipDic.Add("SpaAmbience", audioClipRealList[331]);
			audioClipDic.Add("CavernAmbience", audioClipRealList[332]);
			audioClipDic.Add("ParkAmbience", audioClipRealList[333]);
			audioClipDic.Add("MovieScreen", audioClipRealList[334]);
			audioClipDic.Add("AirFiltrationAmbience", audioClipRealList[335]);
			audioClipDic.Add("WallDestroyGlass", audioClipRealList[336]);
			audioClipDic.Add("WallDestroyGlass1", audioClipRealList[337]);
			audioClipDic.Add("WallDestroyGlass2", audioClipRealList[338]);
			audioClipDic.Add("WallDestroyGlass3", audioClipRealList[339]);
			audioClipDic.Add("SpitMeat", audioClipRealList[340]);
			audioClipDic.Add("CopBotCam", audioClipRealList[341]);
			audioClipDic.Add("GeneratorHiss", audioClipRealList[342]);
			audioClipDic.Add("Success", audioClipRealList[343]);
			audioClipDic.Add("ClubMusic", audioClipRealList[344]);
			audioClipDic.Add("ThrowMoneyInWell", audioClipRealList[345]);
			audioClipDic.Add("RefillWaterCannon", audioClipRealList[346]);
			audioClipDic.Add("WaterCannonEnd", audioClipRealList[347]);
			audioClipDic.Add("WaterCannonFire", audioClipRealList[348]);
			audioClipDic.Add("WaterCannonLoop", audioClipRealList[349]);
			audioClipDic.Add("MolotovCocktailBreak", audioClipRealList[350]);
			audioClipDic.Add("EscalatorAmbience", audioClipRealList[351]);
			audioClipDic.Add("CasinoAmbience", audioClipRealList[352]);
			audioClipDic.Add("FloorClear", audioClipRealList[353]);
			audioClipDic.Add("OverclockedGeneratorAmbience", audioClipRealList[354]);
			audioClipDic.Add("ObjectOnFire", audioClipRealList[355]);
			audioClipDic.Add("LevelIntro", audioClipRealList[356]);
			audioClipDic.Add("LaserAmbience", audioClipRealList[357]);
			audioClipDic.Add("TVAmbience", audioClipRealList[358]);
			audioClipDic.Add("SpeechEnding", audioClipRealList[359]);
		}
		else
		{
			// Each coroutine runs only up to its file read before StartCoroutine returns, so none
			// of these clips is in audioClipDic when this method ends. A clip becomes playable
			// once its own read succeeds, and a missing file leaves its name out entirely.
			StartCoroutine(LoadFile("Operating"));
			StartCoroutine(LoadFile("OperatingArrest"));
			StartCoroutine(LoadFile("OperatingElectronicsSuccess"));
			StartCoroutine(LoadFile("ShowInterface"));
			StartCoroutine(LoadFile("HideInterface"));
			StartCoroutine(LoadFile("ClickButton"));
			StartCoroutine(LoadFile("SelectItem"));
			StartCoroutine(LoadFile("BuyItem"));
			StartCoroutine(LoadFile("SellItem"));
			StartCoroutine(LoadFile("LevelUp"));
			StartCoroutine(LoadFile("AddTrait"));
			StartCoroutine(LoadFile("ThrowItem"));
			StartCoroutine(LoadFile("DropItem"));
			StartCoroutine(LoadFile("EquipWeapon"));
			StartCoroutine(LoadFile("EquipArmor"));
			StartCoroutine(LoadFile("CombineItem"));
			StartCoroutine(LoadFile("AgentDie"));
			StartCoroutine(LoadFile("AgentDie1"));
			StartCoroutine(LoadFile("AgentDie2"));
			StartCoroutine(LoadFile("AgentDie3"));
			StartCoroutine(LoadFile("PlayerDeath"));
			StartCoroutine(LoadFile("AgentGib"));
			StartCoroutine(LoadFile("ObjectDestroy"));
			StartCoroutine(LoadFile("DoorOpen"));
			StartCoroutine(LoadFile("DoorCloseAI"));
			StartCoroutine(LoadFile("DoorOpenAI"));
			StartCoroutine(LoadFile("DoorClose"));
			StartCoroutine(LoadFile("DoorKnock"));
			StartCoroutine(LoadFile("RapOnWindow"));
			StartCoroutine(LoadFile("Boombox1"));
			StartCoroutine(LoadFile("Boombox2"));
			StartCoroutine(LoadFile("Teleport"));
			StartCoroutine(LoadFile("WallDestroy"));
			StartCoroutine(LoadFile("WindowDamage"));
			StartCoroutine(LoadFile("Explosion"));
			StartCoroutine(LoadFile("RocketLauncherHitIndestructible"));
			StartCoroutine(LoadFile("SwingWeaponFist"));
			StartCoroutine(LoadFile("SwingWeaponSmall"));
			StartCoroutine(LoadFile("SwingWeaponLarge"));
			StartCoroutine(LoadFile("MeleeWeaponBreak"));
			StartCoroutine(LoadFile("ArmorBreak"));
			StartCoroutine(LoadFile("AmmoOut1"));
			StartCoroutine(LoadFile("AmmoOut2"));
			StartCoroutine(LoadFile("FlamethrowerFire"));
			StartCoroutine(LoadFile("FlamethrowerLoop"));
			StartCoroutine(LoadFile("FlamethrowerEnd"));
			StartCoroutine(LoadFile("FreezeRayFire"));
			StartCoroutine(LoadFile("ShrinkRayFire"));
			StartCoroutine(LoadFile("MachineGunFire"));
			StartCoroutine(LoadFile("PistolFire"));
			StartCoroutine(LoadFile("RocketLauncherFire"));
			StartCoroutine(LoadFile("ShotgunFire"));
			StartCoroutine(LoadFile("TranquilizerFire"));
			StartCoroutine(LoadFile("BulletHitAgent"));
			StartCoroutine(LoadFile("BulletHitIndestructibleObject"));
			StartCoroutine(LoadFile("BulletHitObject"));
			StartCoroutine(LoadFile("BulletHitWall"));
			StartCoroutine(LoadFile("MeleeHitMelee"));
			StartCoroutine(LoadFile("MeleeHitMelee2"));
			StartCoroutine(LoadFile("MeleeHitMelee3"));
			StartCoroutine(LoadFile("MeleeHitMelee4"));
			StartCoroutine(LoadFile("MeleeHitMelee5"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall2"));
			StartCoroutine(LoadFile("MeleeHitAgentSmall3"));
			StartCoroutine(LoadFile("MeleeHitAgentLarge"));
			StartCoroutine(LoadFile("MeleeHitAgentCutSmall"));
			StartCoroutine(LoadFile("MeleeHitAgentCutLarge"));
			StartCoroutine(LoadFile("ChloroformAgent"));
			StartCoroutine(LoadFile("ChloroformAgent2"));
			StartCoroutine(LoadFile("TranquilizerHitAgent"));
			StartCoroutine(LoadFile("UseFood"));
			StartCoroutine(LoadFile("UseDrink"));
			StartCoroutine(LoadFile("UseSyringe"));
			StartCoroutine(LoadFile("QuestAccept"));
			StartCoroutine(LoadFile("QuestComplete"));
			StartCoroutine(LoadFile("QuestFail"));
			StartCoroutine(LoadFile("AgentTalk"));
			StartCoroutine(LoadFile("AgentTalk2"));
			StartCoroutine(LoadFile("AgentTalk3"));
			StartCoroutine(LoadFile("AgentTalk4"));
			StartCoroutine(LoadFile("AgentTalk5"));
			StartCoroutine(LoadFile("AgentAlert"));
			StartCoroutine(LoadFile("AgentAnnoyed"));
			StartCoroutine(LoadFile("AgentInvestigate"));
			StartCoroutine(LoadFile("AgentInvestigate2"));
			StartCoroutine(LoadFile("AgentInvestigate3"));
			StartCoroutine(LoadFile("AgentFlee"));
			StartCoroutine(LoadFile("AgentJoin"));
			StartCoroutine(LoadFile("AgentJoin2"));
			StartCoroutine(LoadFile("AgentJoin3"));
			StartCoroutine(LoadFile("AgentOK"));
			StartCoroutine(LoadFile("AgentOK2"));
			StartCoroutine(LoadFile("AgentRuckus"));
			StartCoroutine(LoadFile("AgentRuckus2"));
			StartCoroutine(LoadFile("AgentRuckus3"));
			StartCoroutine(LoadFile("AgentKnockOut"));
			StartCoroutine(LoadFile("AgentKnockOut2"));
			StartCoroutine(LoadFile("AgentKnockOut3"));
			StartCoroutine(LoadFile("AgentGiant1"));
			StartCoroutine(LoadFile("AgentGiant2"));
			StartCoroutine(LoadFile("AgentGiant3"));
			StartCoroutine(LoadFile("AgentShrink"));
			StartCoroutine(LoadFile("AgentJoke"));
			StartCoroutine(LoadFile("ChestOpen"));
			StartCoroutine(LoadFile("CantDo"));
			StartCoroutine(LoadFile("Fail"));
			StartCoroutine(LoadFile("Win"));
			StartCoroutine(LoadFile("BeginCombine"));
			StartCoroutine(LoadFile("Hypnotize"));
			StartCoroutine(LoadFile("OpenMenu"));
			StartCoroutine(LoadFile("CloseMenu"));
			StartCoroutine(LoadFile("MenuMove"));
			StartCoroutine(LoadFile("SplitScreenSwitch"));
			StartCoroutine(LoadFile("ItemHitItem"));
			StartCoroutine(LoadFile("GasSpawn"));
			StartCoroutine(LoadFile("RadiationBlast"));
			StartCoroutine(LoadFile("Freeze"));
			StartCoroutine(LoadFile("IceBreak"));
			StartCoroutine(LoadFile("LungePrepare"));
			StartCoroutine(LoadFile("LungeSwing"));
			StartCoroutine(LoadFile("LungeSwing2"));
			StartCoroutine(LoadFile("ChargePrepare"));
			StartCoroutine(LoadFile("ChargeIntoSolidWall"));
			StartCoroutine(LoadFile("GhostGibberFire"));
			StartCoroutine(LoadFile("GhostGibberLoop"));
			StartCoroutine(LoadFile("GhostGibberEnd"));
			StartCoroutine(LoadFile("GoInvisible"));
			StartCoroutine(LoadFile("LoseStatusEffect"));
			StartCoroutine(LoadFile("HighVolume"));
			StartCoroutine(LoadFile("Hack"));
			StartCoroutine(LoadFile("Hack2"));
			StartCoroutine(LoadFile("FloorTrap"));
			StartCoroutine(LoadFile("OperateTrapDoor"));
			StartCoroutine(LoadFile("TrapDoorClose"));
			StartCoroutine(LoadFile("FirePersist"));
			StartCoroutine(LoadFile("FireSpewerFire"));
			StartCoroutine(LoadFile("FireHit"));
			StartCoroutine(LoadFile("FireHitShort"));
			StartCoroutine(LoadFile("Singe"));
			StartCoroutine(LoadFile("SecurityCamSpot"));
			StartCoroutine(LoadFile("TripLaser"));
			StartCoroutine(LoadFile("TripLaser2"));
			StartCoroutine(LoadFile("SecurityShutdown"));
			StartCoroutine(LoadFile("FallInHole"));
			StartCoroutine(LoadFile("Slip"));
			StartCoroutine(LoadFile("SlipLand"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade2"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade3"));
			StartCoroutine(LoadFile("MeleeHitMeleeBlade4"));
			StartCoroutine(LoadFile("BearTrapSnap"));
			StartCoroutine(LoadFile("AgentRevive"));
			StartCoroutine(LoadFile("AgentArrest"));
			StartCoroutine(LoadFile("Heal"));
			StartCoroutine(LoadFile("FireExtinguisherFire"));
			StartCoroutine(LoadFile("FireExtinguisherLoop"));
			StartCoroutine(LoadFile("FireExtinguisherEnd"));
			StartCoroutine(LoadFile("LeafBlowerFire"));
			StartCoroutine(LoadFile("LeafBlowerLoop"));
			StartCoroutine(LoadFile("LeafBlowerEnd"));
			StartCoroutine(LoadFile("WaterBlastFire"));
			StartCoroutine(LoadFile("WaterBlastLoop"));
			StartCoroutine(LoadFile("WaterBlastEnd"));
			StartCoroutine(LoadFile("ExplosionEMP"));
			StartCoroutine(LoadFile("WaterPistolFire"));
			StartCoroutine(LoadFile("WaterHit"));
			StartCoroutine(LoadFile("ChainsawSwing"));
			StartCoroutine(LoadFile("ChainsawSwing2"));
			StartCoroutine(LoadFile("Possess"));
			StartCoroutine(LoadFile("Depossess"));
			StartCoroutine(LoadFile("Hoist"));
			StartCoroutine(LoadFile("TakePicture"));
			StartCoroutine(LoadFile("DialogueTextCrawl1"));
			StartCoroutine(LoadFile("DialogueTextCrawl2"));
			StartCoroutine(LoadFile("DialogueTextCrawl3"));
			StartCoroutine(LoadFile("DialogueTextCrawl4"));
			StartCoroutine(LoadFile("DialogueTextCrawl5"));
			StartCoroutine(LoadFile("DialogueTextCrawl6"));
			StartCoroutine(LoadFile("DialogueTextCrawl7"));
			StartCoroutine(LoadFile("DialogueTextCrawl8"));
			StartCoroutine(LoadFile("BloodSuck"));
			StartCoroutine(LoadFile("LevelWarning"));
			StartCoroutine(LoadFile("Recharge"));
			StartCoroutine(LoadFile("ChargeLand"));
			StartCoroutine(LoadFile("ChargeLaunch"));
			StartCoroutine(LoadFile("AgentLaugh"));
			StartCoroutine(LoadFile("PushTrap"));
			StartCoroutine(LoadFile("PushTrapHit"));
			StartCoroutine(LoadFile("PushTrapHitWall"));
			StartCoroutine(LoadFile("PushTrapRetract"));
			StartCoroutine(LoadFile("Dizzy"));
			StartCoroutine(LoadFile("WerewolfSlash1"));
			StartCoroutine(LoadFile("WerewolfSlash2"));
			StartCoroutine(LoadFile("Intro_Whoosh"));
			StartCoroutine(LoadFile("TitleScreenLogo"));
			StartCoroutine(LoadFile("Intro_Hit"));
			StartCoroutine(LoadFile("BigUnlock"));
			StartCoroutine(LoadFile("BuyUnlock"));
			StartCoroutine(LoadFile("SelectCharacter"));
			StartCoroutine(LoadFile("SelectCharacter2"));
			StartCoroutine(LoadFile("SelectCharacter3"));
			StartCoroutine(LoadFile("SelectCharacter4"));
			StartCoroutine(LoadFile("UseCocaine"));
			StartCoroutine(LoadFile("ArmedMine"));
			StartCoroutine(LoadFile("ExplodeDizzy"));
			StartCoroutine(LoadFile("WerewolfTransform"));
			StartCoroutine(LoadFile("WerewolfTransformBack"));
			StartCoroutine(LoadFile("ElectroZap"));
			StartCoroutine(LoadFile("ElectroZap2"));
			StartCoroutine(LoadFile("PourOil"));
			StartCoroutine(LoadFile("PourOil2"));
			StartCoroutine(LoadFile("PourOil3"));
			StartCoroutine(LoadFile("PourOil4"));
			StartCoroutine(LoadFile("PourOil5"));
			StartCoroutine(LoadFile("ExplodeWater"));
			StartCoroutine(LoadFile("ExplodeSlime"));
			StartCoroutine(LoadFile("ExplodeGiant"));
			StartCoroutine(LoadFile("UseCigaretteLighter"));
			StartCoroutine(LoadFile("ItemFallInHole"));
			StartCoroutine(LoadFile("ItemFallInHole2"));
			StartCoroutine(LoadFile("ItemFallInHoleSmall"));
			StartCoroutine(LoadFile("FireHydrantBreak"));
			StartCoroutine(LoadFile("BushDestroy"));
			StartCoroutine(LoadFile("PolluteWater"));
			StartCoroutine(LoadFile("Hide"));
			StartCoroutine(LoadFile("UnHide"));
			StartCoroutine(LoadFile("BiteCannibal"));
			StartCoroutine(LoadFile("BiteCannibal2"));
			StartCoroutine(LoadFile("BiteCannibal3"));
			StartCoroutine(LoadFile("CannibalFinish"));
			StartCoroutine(LoadFile("JumpIntoWater"));
			StartCoroutine(LoadFile("JumpIntoWater2"));
			StartCoroutine(LoadFile("JumpIntoWater3"));
			StartCoroutine(LoadFile("JumpOutWater"));
			StartCoroutine(LoadFile("Jump"));
			StartCoroutine(LoadFile("Land"));
			StartCoroutine(LoadFile("SilencedGun"));
			StartCoroutine(LoadFile("SilencedGun2"));
			StartCoroutine(LoadFile("SilencedGun3"));
			StartCoroutine(LoadFile("AgentEnslave"));
			StartCoroutine(LoadFile("UseBlindenizer"));
			StartCoroutine(LoadFile("UseEarwarpWhistle"));
			StartCoroutine(LoadFile("Paralyzer"));
			StartCoroutine(LoadFile("SawBladeHit"));
			StartCoroutine(LoadFile("SawBladeHit2"));
			StartCoroutine(LoadFile("TaserFire"));
			StartCoroutine(LoadFile("TaserFireFail"));
			StartCoroutine(LoadFile("TaserHitAgent"));
			StartCoroutine(LoadFile("KillerPlantBite"));
			StartCoroutine(LoadFile("KillerPlantSnap"));
			StartCoroutine(LoadFile("KillerPlantSnap2"));
			StartCoroutine(LoadFile("KillerPlantSnapOther"));
			StartCoroutine(LoadFile("SpitFireball"));
			StartCoroutine(LoadFile("FireballHitAgent"));
			StartCoroutine(LoadFile("WaterFire"));
			StartCoroutine(LoadFile("WithdrawalStart"));
			StartCoroutine(LoadFile("MineCart"));
			StartCoroutine(LoadFile("SecurityCamTurn"));
			StartCoroutine(LoadFile("FlamingBarrelCrackle"));
			StartCoroutine(LoadFile("SawBladeRun"));
			StartCoroutine(LoadFile("GasConstant"));
			StartCoroutine(LoadFile("FireConstant"));
			StartCoroutine(LoadFile("RobotWalk"));
			StartCoroutine(LoadFile("Countdown"));
			StartCoroutine(LoadFile("CountdownEnd"));
			StartCoroutine(LoadFile("AgentReviveZombie"));
			StartCoroutine(LoadFile("ZombieSpitCharge"));
			StartCoroutine(LoadFile("ZombieSpitFire"));
			StartCoroutine(LoadFile("UseCigarettes"));
			StartCoroutine(LoadFile("UseItemTeleporter"));
			StartCoroutine(LoadFile("UseItemTeleporter2"));
			StartCoroutine(LoadFile("UseItemTeleporter3"));
			StartCoroutine(LoadFile("UseCologne"));
			StartCoroutine(LoadFile("WithdrawalDamage"));
			StartCoroutine(LoadFile("Poisoned"));
			StartCoroutine(LoadFile("PoisonDamage"));
			StartCoroutine(LoadFile("LampDestroy"));
			StartCoroutine(LoadFile("ChooseDisaster"));
			StartCoroutine(LoadFile("ChooseReward"));
			StartCoroutine(LoadFile("TreeDestroy"));
			StartCoroutine(LoadFile("RobotDeath"));
			StartCoroutine(LoadFile("ConveyorBelt"));
			StartCoroutine(LoadFile("SilencedBulletHitObject"));
			StartCoroutine(LoadFile("Train"));
			StartCoroutine(LoadFile("ResearchGunFire"));
			StartCoroutine(LoadFile("ResearchGunLoop"));
			StartCoroutine(LoadFile("ResearchGunEnd"));
			StartCoroutine(LoadFile("InstallMalware"));
			StartCoroutine(LoadFile("SpinRecordSuccess"));
			StartCoroutine(LoadFile("SpinRecordFail"));
			StartCoroutine(LoadFile("AlarmButton"));
			StartCoroutine(LoadFile("CopBotDetect"));
			StartCoroutine(LoadFile("ToiletTeleportIn"));
			StartCoroutine(LoadFile("ToiletTeleportOut"));
			StartCoroutine(LoadFile("ToiletPurge"));
			StartCoroutine(LoadFile("UseNecronomicon"));
			StartCoroutine(LoadFile("Grill"));
			StartCoroutine(LoadFile("QuestCompleteBig"));
			StartCoroutine(LoadFile("ButlerBotClean"));
			StartCoroutine(LoadFile("PowerBox"));
			StartCoroutine(LoadFile("StatusEffectShift"));
			StartCoroutine(LoadFile("WaterPistolHitAgent"));
			StartCoroutine(LoadFile("LockdownWallUp"));
			StartCoroutine(LoadFile("LockdownWallDown"));
			StartCoroutine(LoadFile("ClubMusic"));
			StartCoroutine(LoadFile("BadMusic1"));
			StartCoroutine(LoadFile("BadMusic2"));
			StartCoroutine(LoadFile("TakeMoney"));
			StartCoroutine(LoadFile("SatelliteAdjust"));
			StartCoroutine(LoadFile("SatelliteBroadcast"));
			StartCoroutine(LoadFile("MovieScreen"));
			StartCoroutine(LoadFile("Rimshot"));
			StartCoroutine(LoadFile("SlideWhistle"));
			StartCoroutine(LoadFile("ThrowMoneyInWell"));
			StartCoroutine(LoadFile("ATMDeposit"));
			StartCoroutine(LoadFile("Rimshot"));
			StartCoroutine(LoadFile("SlideWhistle"));
			StartCoroutine(LoadFile("ManholeOpen"));
			StartCoroutine(LoadFile("GrillOperate"));
			StartCoroutine(LoadFile("LampPostAmbience"));
			StartCoroutine(LoadFile("ComputerAmbience"));
			StartCoroutine(LoadFile("GeneratorAmbience"));
			StartCoroutine(LoadFile("MakeOffering"));
			StartCoroutine(LoadFile("GraveyardAmbience"));
			StartCoroutine(LoadFile("SpaAmbience"));
			StartCoroutine(LoadFile("CavernAmbience"));
			StartCoroutine(LoadFile("ParkAmbience"));
			StartCoroutine(LoadFile("MovieScreen"));
			StartCoroutine(LoadFile("AirFiltrationAmbience"));
			StartCoroutine(LoadFile("WallDestroyGlass"));
			StartCoroutine(LoadFile("WallDestroyGlass1"));
			StartCoroutine(LoadFile("WallDestroyGlass2"));
			StartCoroutine(LoadFile("WallDestroyGlass3"));
			StartCoroutine(LoadFile("SpitMeat"));
			StartCoroutine(LoadFile("CopBotCam"));
			StartCoroutine(LoadFile("GeneratorHiss"));
			StartCoroutine(LoadFile("Success"));
			StartCoroutine(LoadFile("ClubMusic"));
			StartCoroutine(LoadFile("RefillWaterCannon"));
			StartCoroutine(LoadFile("WaterCannonEnd"));
			StartCoroutine(LoadFile("WaterCannonFire"));
			StartCoroutine(LoadFile("WaterCannonLoop"));
			StartCoroutine(LoadFile("MolotovCocktailBreak"));
			StartCoroutine(LoadFile("EscalatorAmbience"));
			StartCoroutine(LoadFile("CasinoAmbience"));
			StartCoroutine(LoadFile("FloorClear"));
			StartCoroutine(LoadFile("OverclockedGeneratorAmbience"));
			StartCoroutine(LoadFile("ObjectOnFire"));
			StartCoroutine(LoadFile("LevelIntro"));
			StartCoroutine(LoadFile("LaserAmbience"));
			StartCoroutine(LoadFile("TVAmbience"));
			StartCoroutine(LoadFile("SpeechEnding"));
		}
		// In index mode this copies all keys into the network list. In file mode it finds the
		// table still empty, because every LoadFile is waiting on its read, and LoadFile appends
		// the names itself as loads finish.
		foreach (KeyValuePair<string, AudioClip> i in audioClipDic)
		{
			audioClipList.Add(i.Key);
		}
	}

	/// <summary>
	/// Fills the session-wide music table the first time it is empty, then schedules MusicLoad2 to
	/// assign a clip. The table lives in gc.sessionDataBig, so it persists, and later calls skip
	/// straight to scheduling.
	/// </summary>
	public void MusicLoad()
	{
		// Binds to the session's list itself rather than a copy, so changes through either name
		// affect the same list.
		musicTracks = gc.sessionDataBig.musicTracks;
		if (gc.sessionDataBig.musicTrackDic.Count == 0)
		{
			if (!readInFiles || true)
			{
				// Names are bound to inspector slots 0 to 23. MusicLoad2 looks these exact strings
				// up, so a renamed key throws KeyNotFoundException there.
				gc.sessionDataBig.musicTrackDic.Add("Level1_1", musicTrackRealList[0]);
				gc.sessionDataBig.musicTrackDic.Add("Level1_2", musicTrackRealList[1]);
				gc.sessionDataBig.musicTrackDic.Add("Level1_3", musicTrackRealList[2]);
				gc.sessionDataBig.musicTrackDic.Add("Level2_1", musicTrackRealList[3]);
				gc.sessionDataBig.musicTrackDic.Add("Level2_2", musicTrackRealList[4]);
				gc.sessionDataBig.musicTrackDic.Add("Level2_3", musicTrackRealList[5]);
				gc.sessionDataBig.musicTrackDic.Add("Level3_1", musicTrackRealList[6]);
				gc.sessionDataBig.musicTrackDic.Add("Level3_2", musicTrackRealList[7]);
				gc.sessionDataBig.musicTrackDic.Add("Level3_3", musicTrackRealList[8]);
				gc.sessionDataBig.musicTrackDic.Add("Intro_Loop", musicTrackRealList[9]);
				gc.sessionDataBig.musicTrackDic.Add("Track_A_Tutorial_Start", musicTrackRealList[10]);
				gc.sessionDataBig.musicTrackDic.Add("Home_Base_v2", musicTrackRealList[11]);
				gc.sessionDataBig.musicTrackDic.Add("Track_Hype_v4", musicTrackRealList[12]);
				gc.sessionDataBig.musicTrackDic.Add("Level4_1", musicTrackRealList[13]);
				gc.sessionDataBig.musicTrackDic.Add("Level4_2", musicTrackRealList[14]);
				gc.sessionDataBig.musicTrackDic.Add("Level4_3", musicTrackRealList[15]);
				gc.sessionDataBig.musicTrackDic.Add("Level5_1", musicTrackRealList[16]);
				gc.sessionDataBig.musicTrackDic.Add("Level5_2", musicTrackRealList[17]);
				gc.sessionDataBig.musicTrackDic.Add("Level5_3", musicTrackRealList[18]);
				gc.sessionDataBig.musicTrackDic.Add("Level6", musicTrackRealList[19]);
				gc.sessionDataBig.musicTrackDic.Add("Credits", musicTrackRealList[20]);
				gc.sessionDataBig.musicTrackDic.Add("SpeechMain", musicTrackRealList[21]);
				gc.sessionDataBig.musicTrackDic.Add("SpeechEnding", musicTrackRealList[22]);
				gc.sessionDataBig.musicTrackDic.Add("TitleScreen", musicTrackRealList[23]);
			}
			else
			{
				StartCoroutine(LoadMusicFile("Track1"));
				StartCoroutine(LoadMusicFile("Track2"));
				StartCoroutine(LoadMusicFile("Track3"));
				StartCoroutine(LoadMusicFile("Track4"));
				StartCoroutine(LoadMusicFile("Track5"));
				StartCoroutine(LoadMusicFile("Track6"));
				StartCoroutine(LoadMusicFile("Track7"));
				StartCoroutine(LoadMusicFile("Track8"));
				StartCoroutine(LoadMusicFile("Track9"));
				StartCoroutine(LoadMusicFile("Track10"));
			}
			// Started in both branches; the clip is assigned 0.1 s later, not during this call.
			StartCoroutine(MusicLoad2());
		}
		else
		{
			StartCoroutine(MusicLoad2());
		}
	}
	
	/// <summary>
	/// Waits 0.1 s, works out a track number, and assigns gc.musicPlayer.clip without starting
	/// playback. A caller that runs MusicPlay right after MusicLoad therefore starts whatever clip
	/// was set before. Demo mode numbers tracks as demoMusicTrack + 1, the tutorial as -10, the
	/// home base as -9, and anything else by the current level. A number with no matching case
	/// leaves the previous clip in place.
	/// </summary>
	private IEnumerator MusicLoad2()
	{
		yield return new WaitForSeconds(0.1f);
		int curTrack = 0;
		if (gc.demoMode)
		{
			// A demoMusicTrack of 0 gives track 1; MusicPlay2 advances the counter after each
			// play.
			curTrack = gc.sessionDataBig.demoMusicTrack + 1;
		}
		else if (gc.levelType == "Tutorial")
		{
			curTrack = -10;
		}
		else if (gc.levelType == "HomeBase")
		{
			curTrack = -9;
		}
		else
		{
			curTrack = gc.sessionDataBig.curLevel;
		}
		// This overrides the number from the level: level 2 becomes 7 and level 3 becomes 10,
		// which the regular table maps to "Level3_1" and "Level4_1". It applies after the demo
		// branch too, replacing the demo number on those levels.
		if (gc.oneTimeVersion)
		{
			if (gc.sessionDataBig.curLevel == 2)
			{
				curTrack = 7;
			}
			else if (gc.sessionDataBig.curLevel == 3)
			{
				curTrack = 10;
			}
		}
		if (!readInFiles || true)
		{
			if (gc.demoMode)
			{
				// Short demo cycle: counter values 0 to 5 give numbers 1 to 6, one hype track
				// followed by the third variant of levels 1 to 5 in order.
				if (!gc.sessionDataBig.demoAllMusic)
				{
					switch (curTrack)
					{
					case 1:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Track_Hype_v4"];
						break;
					case 2:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_3"];
						break;
					case 3:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_3"];
						break;
					case 4:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_3"];
						break;
					case 5:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_3"];
						break;
					case 6:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_3"];
						break;
					}
				}
				else
				{
					// Full demo cycle: steps through the three variants of each level in order.
					// MusicPlay2 wraps the counter back to 0 once it passes 15.
					switch (curTrack)
					{
					case 1:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_1"];
						break;
					case 2:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_2"];
						break;
					case 3:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_3"];
						break;
					case 4:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_1"];
						break;
					case 5:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_2"];
						break;
					case 6:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_3"];
						break;
					case 7:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_1"];
						break;
					case 8:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_2"];
						break;
					case 9:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_3"];
						break;
					case 10:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_1"];
						break;
					case 11:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_2"];
						break;
					case 12:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_3"];
						break;
					case 13:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_1"];
						break;
					case 14:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_2"];
						break;
					case 15:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_3"];
						break;
					case 16:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level6"];
						break;
					case 17:
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Track_Hype_v4"];
						break;
					}
				}
			}
			else if (gc.challenges.Contains("QuickGame"))
			{
				switch (curTrack)
				{
				case -10:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Intro_Loop"];
					break;
				case -9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Home_Base_v2"];
					break;
				case 1:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_1"];
					break;
				case 2:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true))
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_2"];
					}
					break;
				case 3:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_1"];
					break;
				case 4:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true))
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_2"];
					}
					break;
				case 5:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_1"];
					break;
				case 6:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true))
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_2"];
					}
					break;
				case 7:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_1"];
					break;
				case 8:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true))
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_2"];
					}
					break;
				case 9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_1"];
					break;
				case 10:
					if (gc.levelFeelingsScript.DoesNextLevelHaveFeeling(true))
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_3"];
					}
					else
					{
						gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_2"];
					}
					break;
				case 11:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level6"];
					break;
				}
			}
			else
			{
				// Regular run, three levels per music set: for levels 1 to 15, set = (n - 1) / 3 +
				// 1 and variant = (n - 1) % 3 + 1. Level 8 gives 7 / 3 + 1 = 3 and 7 % 3 + 1 = 2,
				// so it plays "Level3_2", while level 16 plays "Level6".
				switch (curTrack)
				{
				case -10:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Intro_Loop"];
					break;
				case -9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Home_Base_v2"];
					break;
				case 1:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_1"];
					break;
				case 2:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_2"];
					break;
				case 3:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level1_3"];
					break;
				case 4:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_1"];
					break;
				case 5:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_2"];
					break;
				case 6:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level2_3"];
					break;
				case 7:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_1"];
					break;
				case 8:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_2"];
					break;
				case 9:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level3_3"];
					break;
				case 10:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_1"];
					break;
				case 11:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_2"];
					break;
				case 12:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level4_3"];
					break;
				case 13:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_1"];
					break;
				case 14:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_2"];
					break;
				case 15:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level5_3"];
					break;
				case 16:
					gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic["Level6"];
					break;
				}
			}
		}
		else if (gc.sessionDataBig.musicTrackDic.Count > 0)
		{
			gc.musicPlayer.clip = gc.sessionDataBig.musicTrackDic[musicTracks[0]];
			musicTracks.RemoveAt(0);
			gc.sessionDataBig.musicTracks = musicTracks;
		}
	}
	
	/// <summary>
	/// Starts the current music clip only when music is enabled; the clip is whatever MusicLoad2
	/// last assigned.
	/// </summary>
	public void MusicPlay()
	{
		if (gc.musicOn)
		{
			StartCoroutine(MusicPlay2());
		}
	}
	
	/// <summary>
	/// Loops and plays the assigned clip, pauses it at once if the game is out of focus, and resets
	/// the volume through SetMusicVol. In demo mode it then advances the counter that MusicLoad2
	/// reads, wrapping once it passes 5, or 15 with demoAllMusic. For example, 5 becomes 6, exceeds
	/// 5 and resets to 0, so the next demo number is 1. There is no wait, so the body finishes in
	/// the frame it starts.
	/// </summary>
	private IEnumerator MusicPlay2()
	{
		// Looping is forced on for every music clip.
		gc.musicPlayer.loop = true;
		gc.musicPlayer.Play();
		// Starting and then pausing leaves the clip cued at its start while the game is out of
		// focus.
		if (gc.outOfFocus)
		{
			gc.musicPlayer.Pause();
		}
		// Runs after Play and also zeroes both fade counters, which re-arms MusicFade2.
		SetMusicVol();
		if (gc.demoMode)
		{
			// Advanced after playback starts, so it selects the track for the following
			// MusicLoad2, not the current one.
			gc.sessionDataBig.demoMusicTrack++;
			int a = 5;
			if (gc.sessionDataBig.demoAllMusic)
			{
				a = 15;
			}
			if (gc.sessionDataBig.demoMusicTrack > a)
			{
				gc.sessionDataBig.demoMusicTrack = 0;
			}
		}
		yield break;
	}

	/// <summary>
	/// Stops the player only when music is on; with music off the player is left as it is.
	/// </summary>
	public void MusicStop()
	{
		if (gc.musicOn)
		{
			gc.musicPlayer.Stop();
		}
	}
	
	/// <summary>
	/// Starts a fade-out and keeps its handle in musicFadeCoroutine. An earlier fade is not
	/// cancelled here, so two fades can run at once and both advance fadeOutMusic.
	/// </summary>
	public void MusicFade()
	{
		if (gc.musicOn)
		{
			musicFadeCoroutine = StartCoroutine(MusicFade2());
		}
	}
	
	/// <summary>
	/// Lowers the volume by a fixed step each frame and stops the player on the frame fadeOutMusic
	/// reaches 20. The step scales with the linear setting, while the starting volume is squared.
	/// At setting 50, SetMusicVol leaves 0.25 and the step is 0.5 × 0.07 = 0.035, so the volume
	/// reaches 0 after 8 frames and the player stops at frame 20.
	/// </summary>
	public IEnumerator MusicFade2()
	{
		do
		{
			// The step is rebuilt every frame, so a settings change during the fade alters later
			// steps.
			float vol = 1f;
			if (gc.debugMode)
			{
				vol *= 0.8f;
			}
			else
			{
				vol *= gc.musicVolume / 100f;
			}
			gc.musicPlayer.volume -= vol * 0.07f;
			fadeOutMusic += 1f;
			if (fadeOutMusic >= 20f)
			{
				// Stop fires on the 20th frame whatever volume has been reached.
				gc.musicPlayer.Stop();
			}
			yield return null;
		}while (fadeOutMusic < 20f);
		musicFadeCoroutine = null;
	}
	
	/// <summary>
	/// Starts a fade-in and keeps its handle; this only happens when music is on.
	/// </summary>
	public void MusicFadeIn()
	{
		if (gc.musicOn)
		{
			musicFadeInCoroutine = StartCoroutine(MusicFadeIn2());
		}
	}
	
	/// <summary>
	/// Takes the current volume as the target, drops to 0, and raises the volume each frame by 1%
	/// of the setting fraction until it reaches the target, then snaps to it exactly. At setting 50
	/// after SetMusicVol the target is 0.25 and the step 0.005, so the rise takes 50 frames. In
	/// debug mode the target is 0.8 and the step 0.008, which takes 100 frames. With a target of 0,
	/// the loop still runs for one frame.
	/// </summary>
	public IEnumerator MusicFadeIn2()
	{
		// The target comes from the player as it stands, so the volume should already be set, e.g.
		// by MusicPlay through SetMusicVol, before this starts.
		float myVol = gc.musicPlayer.volume;
		gc.musicPlayer.volume = 0f;
		if (gc.debugMode)
		{
			myVol = 0.8f;
		}
		do
		{
			float vol = 1f;
			if (gc.debugMode)
			{
				vol *= 0.8f;
			}
			else
			{
				vol *= gc.musicVolume / 100f;
			}
			gc.musicPlayer.volume += vol * 0.01f;
			yield return null;
		}while (gc.musicPlayer.volume < myVol);
		// Removes any overshoot left by the last step.
		gc.musicPlayer.volume = myVol;
		musicFadeInCoroutine = null;
	}

	/// <summary>
	/// Sets the music volume from the setting, squared so that low settings fall off faster: 80
	/// gives 0.64, 50 gives 0.25, and debug mode fixes it at 0.7² = 0.49. It also zeroes both fade
	/// counters.
	/// </summary>
	public void SetMusicVol()
	{
		float vol = 1f;
		if (gc.debugMode)
		{
			vol *= 0.7f;
		}
		else
		{
			vol *= gc.musicVolume / 100f;
		}
		vol = Mathf.Pow(vol, 2f);
		gc.musicPlayer.volume = vol;
		fadeOutMusic = 0f;
		fadeInMusic = 0f;
	}

	/// <summary>
	/// True when a live helper plays this request name for this exact object. The match uses the
	/// name passed to Play, not the variant that was heard.
	/// </summary>
	public bool IsPlaying(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].playfieldObject == playfieldObject)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same match as IsPlaying, but it also needs the helper's clipTicks to still equal 0.
	/// </summary>
	public bool JustStartedPlaying(PlayfieldObject playfieldObject, string clipName)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].playfieldObject == playfieldObject && gc.soundHelperList[i].clipTicks == 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Moves every pending follow-up time earlier by the frozen frames plus one, each counted at
	/// the current frame time. For example, 3 frozen frames at a deltaTime of 0.016 subtract 4 ×
	/// 0.016 = 0.064 s. Helpers with no pending follow-up, at 0 or below, are left alone.
	/// </summary>
	public void AccountForFreezeFrames(int frames)
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].playOnEndTime > 0f)
			{
				gc.soundHelperList[i].playOnEndTime -= (float)(frames + 1) * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Stops a sound here and, in multiplayer, on the other peers: the host sends an RPC and a
	/// client sends a command, both through the local player agent. The object travels as
	/// objectNetID and the clip as its FindClipNum number, so a name missing from audioClipList is
	/// sent as number 0.
	/// </summary>
	public void StopOnClients(PlayfieldObject playfieldObject, string clipName)
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				gc.playerAgent.objectMultPlayfield.CallRpcStopAudio(playfieldObject.objectNetID, FindClipNum(clipName));
			}
			else
			{
				gc.playerAgent.objectMultPlayfield.CallCmdStopAudio(playfieldObject.objectNetID, FindClipNum(clipName));
			}
		}
		// The local stop runs after any message, in every mode including single player.
		Stop(playfieldObject, clipName);
	}

	/// <summary>
	/// Ends every helper playing this request name for this object. Each match gets clipLength -1,
	/// gives up one soundsPlaying entry, and gives up one soundsPlayingRecently entry if it had
	/// played under 0.1 s. A matched helper with an end sound that is not fading starts that sound,
	/// e.g. stopping "FlamethrowerLoop" plays "FlamethrowerEnd". Helpers already being destroyed
	/// are not recycled again.
	/// </summary>
	public void Stop(PlayfieldObject playfieldObject, string clipName)
	{
		List<SoundHelper> soundHelperList = gc.soundHelperList;
		for (int i = 0; i < soundHelperList.Count; i++)
		{
			SoundHelper soundHelper = soundHelperList[i];
			if (soundHelper.clipName == clipName && soundHelper.playfieldObject == playfieldObject)
			{
				// Every stop path in this class writes -1 here before recycling the helper.
				soundHelper.clipLength = -1f;
				// List.Remove drops only the first occurrence, so one stop undoes one Play of the
				// name even if other objects still play it.
				soundsPlaying.Remove(clipName);
				if (soundHelper.currentTime < 0.1f)
				{
					soundsPlayingRecently.Remove(clipName);
				}
				// fadeOut -1 marks a helper that is not fading and Fade sets it to 0 to begin one,
				// so a helper mid-fade ends silently instead of chaining its end sound.
				if (soundHelper.playOnStop != string.Empty && soundHelper.fadeOut < 0f)
				{
					Play(playfieldObject, soundHelper.playOnStop);
				}
				// The destroying flag keeps a helper that is already being torn down from being
				// recycled twice.
				if (!soundHelper.destroying)
				{
					soundHelper.go.Recycle();
				}
			}
		}
	}

	/// <summary>
	/// Works like Stop but covers every clip on the object, and it removes each name from
	/// soundsPlayingRecently however long it had played.
	/// </summary>
	public void StopObjectSounds(PlayfieldObject playfieldObject)
	{
		List<SoundHelper> soundHelperList = gc.soundHelperList;
		for (int i = 0; i < soundHelperList.Count; i++)
		{
			SoundHelper soundHelper = soundHelperList[i];
			if (soundHelper.playfieldObject == playfieldObject)
			{
				soundHelper.clipLength = -1f;
				soundsPlaying.Remove(soundHelper.clipName);
				soundsPlayingRecently.Remove(soundHelper.clipName);
				if (soundHelper.playOnStop != string.Empty && soundHelper.fadeOut < 0f)
				{
					Play(playfieldObject, soundHelper.playOnStop);
				}
				if (!soundHelper.destroying)
				{
					soundHelper.go.Recycle();
				}
			}
		}
	}

	/// <summary>
	/// Fade version of StopOnClients: in multiplayer it sends a fade message by network id and clip
	/// number, then fades locally.
	/// </summary>
	public void FadeOnClients(PlayfieldObject playfieldObject, string clipName)
	{
		if (gc.multiplayerMode)
		{
			if (gc.serverPlayer)
			{
				gc.playerAgent.objectMultPlayfield.CallRpcFadeAudio(playfieldObject.objectNetID, FindClipNum(clipName));
			}
			else
			{
				gc.playerAgent.objectMultPlayfield.CallCmdFadeAudio(playfieldObject.objectNetID, FindClipNum(clipName));
			}
		}
		Fade(playfieldObject, clipName);
	}

	/// <summary>
	/// For each helper playing this name on this object: if it has an end sound, it is cut at once
	/// and the end sound starts, with the same list bookkeeping as Stop. Otherwise a helper that is
	/// not yet fading gets fadeOut 0, which starts its fade. Fading "LeafBlowerLoop" therefore
	/// plays "LeafBlowerEnd" immediately instead of fading.
	/// </summary>
	public void Fade(PlayfieldObject playfieldObject, string clipName)
	{
		List<SoundHelper> soundHelperList = gc.soundHelperList;
		for (int i = 0; i < soundHelperList.Count; i++)
		{
			SoundHelper soundHelper = soundHelperList[i];
			if (soundHelper.clipName == clipName && soundHelper.playfieldObject == playfieldObject)
			{
				// An end sound takes priority over fading: the loop is replaced at once.
				if (soundHelper.playOnStop != string.Empty)
				{
					soundHelper.clipLength = -1f;
					soundsPlaying.Remove(clipName);
					if (soundHelper.currentTime < 0.1f)
					{
						soundsPlayingRecently.Remove(clipName);
					}
					Play(playfieldObject, soundHelper.playOnStop);
					if (!soundHelper.destroying)
					{
						soundHelper.go.Recycle();
					}
				}
				else if (soundHelper.fadeOut == -1f)
				{
					// Only the idle value -1 moves to 0, so repeat calls do not restart a fade
					// already under way.
					soundHelper.fadeOut = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Stops every helper except a fixed set of progress jingles: level up, quest results, unlocks,
	/// the giant explosion, floor clear and level intro. The first pass does the list bookkeeping
	/// and recycles. The second loop keeps recycling non-exempt helpers and repeats until a full
	/// pass finds none left in gc.soundHelperList, so it ends only once each such helper has left
	/// that list.
	/// </summary>
	public void StopAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			// The exempt names are compared with the request name given to Play, not the variant
			// that was played.
			if (gc.soundHelperList[i].clipName != "LevelUp" && gc.soundHelperList[i].clipName != "QuestFail" && gc.soundHelperList[i].clipName != "QuestComplete" && gc.soundHelperList[i].clipName != "BigUnlock" && gc.soundHelperList[i].clipName != "ExplodeGiant" && gc.soundHelperList[i].clipName != "QuestCompleteBig" && gc.soundHelperList[i].clipName != "FloorClear" && gc.soundHelperList[i].clipName != "LevelIntro")
			{
				gc.soundHelperList[i].clipLength = -1f;
				soundsPlaying.Remove(gc.soundHelperList[i].clipName);
				soundsPlayingRecently.Remove(gc.soundHelperList[i].clipName);
				if (!gc.soundHelperList[i].destroying)
				{
					gc.soundHelperList[i].go.Recycle();
				}
			}
		}
		// Records whether the latest pass still found a non-exempt helper in the list.
		bool flag;
		do
		{
			flag = false;
			for (int i = 0; i < gc.soundHelperList.Count; i++)
			{
				if (gc.soundHelperList[i].clipName != "LevelUp" && gc.soundHelperList[i].clipName != "QuestFail" && gc.soundHelperList[i].clipName != "QuestComplete" && gc.soundHelperList[i].clipName != "BigUnlock" && gc.soundHelperList[i].clipName != "ExplodeGiant" && gc.soundHelperList[i].clipName != "QuestCompleteBig" && gc.soundHelperList[i].clipName != "FloorClear" && gc.soundHelperList[i].clipName != "LevelIntro")
				{
					if (!gc.soundHelperList[i].destroying)
					{
						gc.soundHelperList[i].go.Recycle();
					}
					flag = true;
				}
			}
		}
		while (flag);
	}

	/// <summary>
	/// Ends only the object's sounds that Play marked stopOnDeath, such as machine loops, alerts
	/// and talk, and leaves its other sounds playing. Unlike Stop, it chains no end sound.
	/// </summary>
	public void StopSoundsOnDeath(PlayfieldObject myObject)
	{
		List<SoundHelper> soundHelperList = gc.soundHelperList;
		for (int i = 0; i < soundHelperList.Count; i++)
		{
			SoundHelper soundHelper = soundHelperList[i];
			if (soundHelper.playfieldObject == myObject && soundHelper.stopOnDeath)
			{
				soundHelper.clipLength = -1f;
				soundsPlaying.Remove(soundHelper.clipName);
				soundsPlayingRecently.Remove(soundHelper.clipName);
				if (!soundHelper.destroying)
				{
					soundHelper.go.Recycle();
				}
			}
		}
	}

	/// <summary>
	/// Pauses non-exempt helpers. The exempt set differs from StopAllSounds: it adds the spawn,
	/// equip, select, buy and sell sounds and leaves out the giant explosion. Helpers already
	/// fading are stopped through Stop rather than paused, so they are gone instead of resuming
	/// later.
	/// </summary>
	public void PauseAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName != "LevelUp" && gc.soundHelperList[i].clipName != "QuestFail" && gc.soundHelperList[i].clipName != "QuestComplete" && gc.soundHelperList[i].clipName != "BigUnlock" && gc.soundHelperList[i].clipName != "Spawn" && gc.soundHelperList[i].clipName != "SpawnOnClients" && gc.soundHelperList[i].clipName != "QuestCompleteBig" && gc.soundHelperList[i].clipName != "FloorClear" && gc.soundHelperList[i].clipName != "LevelIntro" && gc.soundHelperList[i].clipName != "EquipWeapon" && gc.soundHelperList[i].clipName != "EquipArmor" && gc.soundHelperList[i].clipName != "SelectItem" && gc.soundHelperList[i].clipName != "BuyItem" && gc.soundHelperList[i].clipName != "SellItem")
			{
				// Stop chains an end sound only when fadeOut is below 0, so none starts for these
				// fading helpers.
				if (gc.soundHelperList[i].fadeOut >= 0f)
				{
					Stop(gc.soundHelperList[i].playfieldObject, gc.soundHelperList[i].clipName);
				}
				else
				{
					gc.soundHelperList[i].audioSource.Pause();
				}
			}
		}
	}

	/// <summary>
	/// Resumes helpers outside the same exempt set as PauseAllSounds, so both methods act on the
	/// same names.
	/// </summary>
	public void UnPauseAllSounds()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			if (gc.soundHelperList[i].clipName != "LevelUp" && gc.soundHelperList[i].clipName != "QuestFail" && gc.soundHelperList[i].clipName != "QuestComplete" && gc.soundHelperList[i].clipName != "BigUnlock" && gc.soundHelperList[i].clipName != "Spawn" && gc.soundHelperList[i].clipName != "SpawnOnClients" && gc.soundHelperList[i].clipName != "QuestCompleteBig" && gc.soundHelperList[i].clipName != "FloorClear" && gc.soundHelperList[i].clipName != "LevelIntro" && gc.soundHelperList[i].clipName != "EquipWeapon" && gc.soundHelperList[i].clipName != "EquipArmor" && gc.soundHelperList[i].clipName != "SelectItem" && gc.soundHelperList[i].clipName != "BuyItem" && gc.soundHelperList[i].clipName != "SellItem")
			{
				gc.soundHelperList[i].audioSource.UnPause();
			}
		}
	}

	/// <summary>
	/// Reapplies the settings to all live helpers with the same rule Play uses: debug mode 0.8,
	/// music-effect sounds the music setting, all others the SFX setting, then squared. For
	/// example, a preSettingsVol of 0.7 at SFX 50 gives 0.35² = 0.1225.
	/// </summary>
	public void ChangeAllSoundVolumes()
	{
		for (int i = 0; i < gc.soundHelperList.Count; i++)
		{
			// Starts from the stored pre-settings level, so repeated calls do not compound.
			float vol = gc.soundHelperList[i].preSettingsVol;
			if (gc.debugMode)
			{
				vol *= 0.8f;
			}
			else if (gc.soundHelperList[i].musicEffect)
			{
				vol *= gc.musicVolume / 100f;
			}
			else
			{
				vol *= gc.SFXVolume / 100f;
			}
			vol = Mathf.Pow(vol, 2f);
			gc.soundHelperList[i].audioSource.volume = vol;
			gc.soundHelperList[i].originalVol = vol;
		}
	}

	/// <summary>
	/// Entry point for most sounds. In multiplayer an agent supplies the id of the client it came
	/// from, which the forwarding step later compares with the agent's own id; every other object
	/// passes Invalid.
	/// </summary>
	public void Play(PlayfieldObject playfieldObject, string clipName)
	{
		// Invalid stands for no originating client.
		UnityEngine.Networking.NetworkInstanceId cameFromClient = UnityEngine.Networking.NetworkInstanceId.Invalid;
		if (gc.multiplayerMode && playfieldObject.playfieldObjectType == "Agent")
		{
			Agent agent = (Agent)playfieldObject;
			cameFromClient = agent.objectMult.IsFromClient();
		}
		Play(playfieldObject, clipName, cameFromClient);
	}
	
	public void Play(PlayfieldObject playfieldObject, string clipName, UnityEngine.Networking.NetworkInstanceId cameFromClient)
	{
		Play(playfieldObject, clipName, cameFromClient, false);
	}

	/// <summary>
	/// Forwards to the two-argument Play, so the level comes from Play's per-name table.
	/// </summary>
	public void Play(PlayfieldObject playfieldObject, string clipName, float vol)
	{
		Play(playfieldObject, clipName);
	}
	
	/// <summary>
	/// Plays a sound past the loading gate and the character-select block by raising playMust
	/// around the call. On the title screen the gate already passes and the flag stays down, so the
	/// character-select block still applies there. The source id passed is Invalid, which the
	/// client-side forwarding check compares with the agent's id.
	/// </summary>
	public void PlayMust(PlayfieldObject playfieldObject, string clipName)
	{
		if (!gc.menuGUI.titleScreen)
		{
			playMust = true;
			// Lowered right after, so the flag covers only this call and any nested Play it
			// triggers, such as an end sound started by Stop.
			Play(playfieldObject, clipName, UnityEngine.Networking.NetworkInstanceId.Invalid);
			playMust = false;
		}
		else
		{
			Play(playfieldObject, clipName, UnityEngine.Networking.NetworkInstanceId.Invalid);
		}
	}
	
	/// <summary>
	/// Both extra-argument forms forward to the two-argument PlayMust.
	/// </summary>
	public void PlayMust(PlayfieldObject playfieldObject, string clipName, bool flag, float amount)
	{
		PlayMust(playfieldObject, clipName);
	}
	
	public void PlayMust(PlayfieldObject playfieldObject, string clipName, bool flag, bool flag2)
	{
		PlayMust(playfieldObject, clipName);
	}
	
	/// <summary>
	/// Core of Play: it checks the gates, fills in per-name settings, scales the volume, forwards
	/// the sound to peers when needed, filters repeats, and hands off to PlayClipAt. A request that
	/// fails a gate returns before any network message or list change. dontPlayOnClients turns off
	/// forwarding for this call.
	/// </summary>
	public void Play(PlayfieldObject playfieldObject, string clipName, UnityEngine.Networking.NetworkInstanceId cameFromClient, bool dontPlayOnClients)
	{
		// preventPlaying is matched by exact request name.
		bool preventPlay = false;
		for (int i = 0; i < preventPlaying.Count; i++)
		{
			if (preventPlaying[i] == clipName)
			{
				preventPlay = true;
				break;
			}
		}
		// Gates: SFX on; the level fully loaded, or loaded with a menu open, or the title screen,
		// or playMust; the name not blocked; and the level not ended.
		if (gc.SFXOn && (gc.loadCompleteReally || (gc.loadComplete && gc.menuGUI.onMenu) || gc.menuGUI.titleScreen || playMust) && !preventPlay && !gc.levelEnded)
		{
			// While a character must be picked, only calls with playMust raised get through.
			if (gc.sessionDataBig.mustSelectCharacter && !playMust)
			{
				return;
			}
			// clipName is the request key used for bookkeeping, stop and fade lookups.
			// clipNameForClients is the clip actually looked up and the name sent to peers, so
			// peers hear the same variant that was chosen here.
			string clipNameForClients = clipName;
			// Defaults for every name the switch leaves alone: pitch 1, level 1, 3D, range 25, not
			// looping, no chaining and no forwarding.
			float pitch = 1f;
			float vol = 1f;
			bool cancelSameSound = false;
			bool twoDSound = false;
			bool noSlowdown = false;
			bool skipIfPlaying = false;
			bool looping = false;
			bool stopOnDeath = false;
			bool musicEffect = false;
			string playOnEnd = string.Empty;
			string playOnStop = string.Empty;
			// Above 0, this blocks a repeat of the same name on the same object while an earlier,
			// non-fading helper still has its delay set.
			float delayBeforeOthersCanPlay = 0f;
			// 25 is the default range. Any other value also exempts the sound from the
			// once-per-frame filter below. Two "ExplodeBig" requests in one frame both play, while
			// two "Explode" requests play once.
			int maxDistance = 25;
			bool onClients = false;
			// Only the matching case runs. Some cases also change game state or stop another
			// sound, and that happens as soon as the gates pass, before the repeat filters decide
			// whether anything plays.
			switch (clipName)
			{
			case "AlarmButton":
				onClients = true;
				break;
			case "ArmedMine":
				onClients = true;
				break;
			case "SecurityCamTurn":
				maxDistance = 16;
				vol = 0.8f;
				stopOnDeath = true;
				onClients = true;
				break;
			case "ChestOpen":
				break;
			case "ClickButton":
				onClients = true;
				break;
			case "ConveyorBelt":
				looping = true;
				maxDistance = 18;
				stopOnDeath = true;
				break;
			case "EscalatorAmbience":
				looping = true;
				maxDistance = 18;
				stopOnDeath = true;
				break;
			case "DoorClose":
				break;
			case "DoorCloseAI":
				break;
			case "DoorKnock":
				delayBeforeOthersCanPlay = 0.35f;
				onClients = true;
				break;
			case "DoorOpen":
				break;
			case "DoorOpenAI":
				break;
			case "FireConstant":
				looping = true;
				maxDistance = 18;
				stopOnDeath = true;
				break;
			case "FireHydrantBreak":
				break;
			case "AirFiltrationAmbience":
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "CavernAmbience":
				looping = true;
				maxDistance = 16;
				break;
			// The _Long and _Huge forms play the base ambience clip under their own request name,
			// so they can be stopped apart from the base; _Huge also widens the range to 20. Each
			// has a non-default range, so it skips the per-frame filter.
			case "CavernAmbience_Long":
				clipNameForClients = "CavernAmbience";
				looping = true;
				maxDistance = 16;
				break;
			case "CavernAmbience_Huge":
				clipNameForClients = "CavernAmbience";
				looping = true;
				maxDistance = 20;
				break;
			case "CopBotCam":
				onClients = true;
				looping = true;
				maxDistance = 16;
				stopOnDeath = true;
				break;
			case "FlamingBarrelCrackle":
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "GraveyardAmbience":
				looping = true;
				maxDistance = 16;
				break;
			case "GraveyardAmbience_Long":
				clipNameForClients = "GraveyardAmbience";
				looping = true;
				maxDistance = 16;
				break;
			case "GraveyardAmbience_Huge":
				clipNameForClients = "GraveyardAmbience";
				looping = true;
				maxDistance = 20;
				break;
			case "CasinoAmbience":
				looping = true;
				maxDistance = 16;
				break;
			case "CasinoAmbience_Long":
				clipNameForClients = "CasinoAmbience";
				looping = true;
				maxDistance = 16;
				break;
			case "CasinoAmbience_Huge":
				clipNameForClients = "CasinoAmbience";
				looping = true;
				maxDistance = 20;
				break;
			case "GrillOperate":
				noSlowdown = true;
				onClients = true;
				break;
			case "LampPostAmbience":
				vol = 0.7f;
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "ClubMusic":
				looping = true;
				maxDistance = 16;
				break;
			case "ClubMusic_Long":
				clipNameForClients = "ClubMusic";
				looping = true;
				maxDistance = 16;
				break;
			case "ClubMusic_Huge":
				clipNameForClients = "ClubMusic";
				looping = true;
				maxDistance = 20;
				break;
			case "ComputerAmbience":
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "LaserAmbience":
				vol = 1f;
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "TVAmbience":
				vol = 0.7f;
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "PowerBox":
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "GeneratorAmbience":
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "OverclockedGeneratorAmbience":
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "GeneratorHiss":
				looping = true;
				maxDistance = 16;
				stopOnDeath = true;
				onClients = true;
				break;
			case "ParkAmbience":
				looping = true;
				maxDistance = 16;
				break;
			case "ParkAmbience_Long":
				clipNameForClients = "ParkAmbience";
				looping = true;
				maxDistance = 16;
				break;
			case "ParkAmbience_Huge":
				clipNameForClients = "ParkAmbience";
				looping = true;
				maxDistance = 20;
				break;
			case "SawBladeRun":
				vol = 0.7f;
				looping = true;
				maxDistance = 12;
				stopOnDeath = true;
				break;
			case "SpaAmbience":
				looping = true;
				maxDistance = 16;
				break;
			case "SpaAmbience_Long":
				clipNameForClients = "SpaAmbience";
				looping = true;
				maxDistance = 16;
				break;
			case "SpaAmbience_Huge":
				clipNameForClients = "SpaAmbience";
				looping = true;
				maxDistance = 20;
				break;
			case "FloorTrap":
				onClients = true;
				break;
			case "GasConstant":
				looping = true;
				maxDistance = 18;
				stopOnDeath = true;
				break;
			case "GasSpawn":
				onClients = true;
				break;
			case "MovieScreen":
				looping = true;
				maxDistance = 12;
				break;
			case "Hide":
				break;
			case "UnHide":
				break;
			case "HighVolume":
				onClients = true;
				break;
			case "InstallMalware":
				noSlowdown = true;
				onClients = true;
				break;
			case "JumpIntoWater":
				// gc.Choose returns one of the listed names. The pick is made once here and is
				// both played locally and sent to peers.
				clipNameForClients = gc.Choose("JumpIntoWater", "JumpIntoWater2", "JumpIntoWater3");
				break;
			case "JumpOutWater":
				break;
			case "Jump":
				break;
			case "Land":
				break;
			case "KillerPlantBite":
				break;
			case "KillerPlantSnap":
				clipNameForClients = gc.Choose("KillerPlantSnap", "KillerPlantSnap2");
				break;
			case "KillerPlantSnapOther":
				break;
			case "MakeOffering":
				noSlowdown = true;
				onClients = true;
				break;
			case "MineCart":
				vol = 0.6f;
				looping = true;
				maxDistance = 24;
				stopOnDeath = true;
				break;
			case "Train":
				// The train has the highest per-name level here, 3, and the widest looping range,
				// 28; the level is squared later with the rest.
				vol = 3f;
				looping = true;
				maxDistance = 28;
				stopOnDeath = true;
				break;
			case "OperateTrapDoor":
				break;
			case "PolluteWater":
				onClients = true;
				break;
			case "PushTrap":
				maxDistance = 18;
				break;
			case "PushTrapHit":
				break;
			case "PushTrapHitWall":
				maxDistance = 18;
				break;
			case "PushTrapRetract":
				maxDistance = 18;
				break;
			case "TrapDoorClose":
				break;
			case "RadiationBlast":
				twoDSound = true;
				break;
			case "StatusEffectShift":
				twoDSound = true;
				break;
			case "LockdownWallUp":
				twoDSound = true;
				break;
			case "LockdownWallDown":
				twoDSound = true;
				break;
			case "RobotWalk":
				looping = true;
				maxDistance = 18;
				stopOnDeath = true;
				break;
			case "CopBotDetect":
				onClients = true;
				break;
			case "SatelliteAdjust":
				noSlowdown = true;
				onClients = true;
				break;
			case "SatelliteBroadcast":
				noSlowdown = true;
				onClients = true;
				break;
			case "SecurityCamSpot":
				onClients = true;
				break;
			case "SecurityShutdown":
				noSlowdown = true;
				onClients = true;
				break;
			case "SpinRecordSuccess":
				noSlowdown = true;
				onClients = true;
				break;
			case "SpinRecordFail":
				noSlowdown = true;
				onClients = true;
				break;
			case "SpitMeat":
				vol = 0.5f;
				maxDistance = 16;
				onClients = true;
				break;
			case "TripLaser":
				noSlowdown = true;
				onClients = true;
				break;
			case "TripLaser2":
				noSlowdown = true;
				onClients = true;
				break;
			case "RapOnWindow":
				delayBeforeOthersCanPlay = 0.35f;
				onClients = true;
				break;
			case "ToiletTeleportIn":
				onClients = true;
				break;
			case "ToiletTeleportOut":
				onClients = true;
				break;
			case "ToiletPurge":
				onClients = true;
				break;
			case "Boombox":
				clipNameForClients = gc.Choose("Boombox1", "Boombox2");
				maxDistance = 18;
				looping = true;
				break;
			case "BadMusic1":
				looping = true;
				break;
			case "BadMusic2":
				looping = true;
				break;
			case "Jukebox":
				clipNameForClients = gc.Choose("Boombox1", "Boombox2");
				looping = true;
				break;
			// Plays the teleport clip. For the local human player it is made 2D, so it is not
			// attenuated by position; the "SpawnOnClients" case below is the same but forwarded to
			// peers.
			case "Spawn":
				clipNameForClients = "Teleport";
				if (playfieldObject.playfieldObjectType == "Agent")
				{
					Agent agent = (Agent)playfieldObject;
					if (agent.isPlayer > 0 && agent.localPlayer)
					{
						twoDSound = true;
					}
				}
				noSlowdown = true;
				break;
			case "SpawnOnClients":
				clipNameForClients = "Teleport";
				if (playfieldObject.playfieldObjectType == "Agent")
				{
					Agent agent2 = (Agent)playfieldObject;
					if (agent2.isPlayer > 0 && agent2.localPlayer)
					{
						twoDSound = true;
					}
				}
				onClients = true;
				noSlowdown = true;
				break;
			// Weapon chain pattern: the Fire clip carries playOnEnd, which PlayClipAt turns into a
			// follow-up time one frame before the clip ends. The Loop carries playOnStop, so Stop
			// or Fade start the End clip. skipIfPlaying on Fire and End prevents re-triggering
			// while one is live on the same object. The research gun, extinguisher, water cannon,
			// flamethrower, leaf blower and water blast repeat this pattern.
			case "GhostGibberFire":
				skipIfPlaying = true;
				stopOnDeath = true;
				playOnEnd = "GhostGibberLoop";
				break;
			case "GhostGibberLoop":
				stopOnDeath = true;
				playOnStop = "GhostGibberEnd";
				looping = true;
				break;
			case "GhostGibberEnd":
				skipIfPlaying = true;
				stopOnDeath = true;
				break;
			case "ResearchGunFire":
				skipIfPlaying = true;
				stopOnDeath = true;
				playOnEnd = "ResearchGunLoop";
				break;
			case "ResearchGunLoop":
				stopOnDeath = true;
				playOnStop = "ResearchGunEnd";
				looping = true;
				break;
			case "ResearchGunEnd":
				skipIfPlaying = true;
				stopOnDeath = true;
				break;
			case "FireExtinguisherFire":
				skipIfPlaying = true;
				stopOnDeath = true;
				playOnEnd = "FireExtinguisherLoop";
				break;
			case "FireExtinguisherLoop":
				stopOnDeath = true;
				playOnStop = "FireExtinguisherEnd";
				looping = true;
				break;
			case "FireExtinguisherEnd":
				skipIfPlaying = true;
				stopOnDeath = true;
				break;
			case "WaterCannonFire":
				skipIfPlaying = true;
				stopOnDeath = true;
				playOnEnd = "WaterCannonLoop";
				break;
			case "WaterCannonLoop":
				stopOnDeath = true;
				playOnStop = "WaterCannonEnd";
				looping = true;
				break;
			case "WaterCannonEnd":
				skipIfPlaying = true;
				stopOnDeath = true;
				break;
			case "FirePersist":
				looping = true;
				skipIfPlaying = true;
				stopOnDeath = true;
				maxDistance = 18;
				break;
			case "ObjectOnFire":
				vol = 0.6f;
				break;
			case "FireSpewerFire":
				vol = 1.2f;
				looping = true;
				skipIfPlaying = true;
				stopOnDeath = true;
				maxDistance = 18;
				break;
			case "FlamethrowerFire":
				skipIfPlaying = true;
				stopOnDeath = true;
				playOnEnd = "FlamethrowerLoop";
				break;
			case "FlamethrowerLoop":
				stopOnDeath = true;
				playOnStop = "FlamethrowerEnd";
				looping = true;
				break;
			case "FlamethrowerEnd":
				skipIfPlaying = true;
				stopOnDeath = true;
				break;
			case "FreezeRayFire":
				cancelSameSound = true;
				break;
			case "LeafBlowerFire":
				skipIfPlaying = true;
				stopOnDeath = true;
				playOnEnd = "LeafBlowerLoop";
				break;
			case "LeafBlowerLoop":
				stopOnDeath = true;
				playOnStop = "LeafBlowerEnd";
				looping = true;
				break;
			case "LeafBlowerEnd":
				skipIfPlaying = true;
				stopOnDeath = true;
				break;
			case "MachineGun1":
				// Random.Range with float bounds draws from the whole range, ends included, so
				// each shot gets its own pitch and level.
				pitch = Random.Range(0.85f, 1f);
				vol = Random.Range(0.8f, 1f);
				cancelSameSound = true;
				break;
			case "MachineGunFire":
				pitch = Random.Range(0.9f, 1f);
				vol = Random.Range(0.9f, 1f);
				cancelSameSound = true;
				break;
			case "Pistol1":
				pitch = Random.Range(0.85f, 1f);
				vol = Random.Range(0.8f, 1f);
				cancelSameSound = true;
				break;
			case "PistolFire":
				pitch = Random.Range(0.9f, 1f);
				vol = Random.Range(0.9f, 1f);
				cancelSameSound = true;
				break;
			case "PourOil":
				clipNameForClients = gc.Choose("PourOil", "PourOil2", "PourOil3", "PourOil4", "PourOil5");
				cancelSameSound = true;
				onClients = true;
				break;
			case "RocketLauncher1":
				cancelSameSound = true;
				break;
			case "RocketLauncherFire":
				cancelSameSound = true;
				break;
			case "Shotgun1":
				cancelSameSound = true;
				break;
			case "ShotgunFire":
				cancelSameSound = true;
				break;
			case "ShrinkRayFire":
				cancelSameSound = true;
				break;
			case "SilencedGun":
				clipNameForClients = gc.Choose("SilencedGun", "SilencedGun2", "SilencedGun3");
				cancelSameSound = true;
				break;
			case "SpitFireball":
				pitch = Random.Range(0.9f, 1f);
				vol = Random.Range(0.9f, 1f);
				cancelSameSound = true;
				break;
			case "TaserFire":
				break;
			case "TaserFireFail":
				break;
			case "TranquilizerFire":
				break;
			case "WaterFire":
				looping = true;
				skipIfPlaying = true;
				stopOnDeath = true;
				maxDistance = 18;
				break;
			case "WaterBlastFire":
				skipIfPlaying = true;
				stopOnDeath = true;
				playOnEnd = "WaterBlastLoop";
				break;
			case "WaterBlastLoop":
				stopOnDeath = true;
				playOnStop = "WaterBlastEnd";
				looping = true;
				break;
			case "WaterBlastEnd":
				skipIfPlaying = true;
				stopOnDeath = true;
				break;
			case "WaterPistolFire":
				break;
			case "ZombieSpitFire":
				cancelSameSound = true;
				break;
			case "ChainsawSwing":
				clipNameForClients = "ChainsawSwing2";
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "SwingWeaponFist":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "SwingWeaponLarge":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "SwingWeaponSmall":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "ThrowItem":
				cancelSameSound = true;
				break;
			case "Whoosh1":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "Whoosh2":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "ButlerBotClean":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "AgentGib":
				cancelSameSound = true;
				break;
			// The explosion sizes share one clip under different request names: Explode 25, Big
			// 35, Huge 60, Ridiculous 100. The larger ranges also let several explosions of one
			// size start in the same frame.
			case "Explode":
				clipNameForClients = "Explosion";
				break;
			case "ExplodeBig":
				clipNameForClients = "Explosion";
				maxDistance = 35;
				break;
			case "ExplodeHuge":
				clipNameForClients = "Explosion";
				maxDistance = 60;
				break;
			case "ExplodeRidiculous":
				clipNameForClients = "Explosion";
				maxDistance = 100;
				break;
			case "ExplodeBreakWall":
				clipNameForClients = "WallDestroy";
				break;
			case "ExplodeBreakWallBig":
				clipNameForClients = "WallDestroy";
				maxDistance = 35;
				break;
			case "ExplodeBreakWallHuge":
				clipNameForClients = "WallDestroy";
				maxDistance = 60;
				break;
			case "ExplodeBreakWallRidiculous":
				clipNameForClients = "WallDestroy";
				maxDistance = 100;
				break;
			case "ExplodeHitSteel":
				clipNameForClients = "RocketLauncherHitIndestructible";
				break;
			case "ExplodeHitSteelBig":
				clipNameForClients = "RocketLauncherHitIndestructible";
				maxDistance = 35;
				break;
			case "ExplodeHitSteelHuge":
				clipNameForClients = "RocketLauncherHitIndestructible";
				maxDistance = 60;
				break;
			case "ExplodeHitSteelRidiculous":
				clipNameForClients = "RocketLauncherHitIndestructible";
				maxDistance = 100;
				break;
			case "ExplodeBreakWallGlass":
				clipNameForClients = gc.Choose("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
				break;
			case "ExplodeBreakWallGlassBig":
				clipNameForClients = gc.Choose("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
				maxDistance = 35;
				break;
			case "ExplodeBreakWallGlassHuge":
				clipNameForClients = gc.Choose("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
				maxDistance = 60;
				break;
			case "ExplodeBreakWallGlassRidiculous":
				clipNameForClients = gc.Choose("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
				maxDistance = 100;
				break;
			case "ExplodeDizzy":
				break;
			case "ExplodeEMP":
				clipNameForClients = "ExplosionEMP";
				break;
			case "ExplodeGiant":
				noSlowdown = true;
				break;
			case "ExplodeWater":
				break;
			case "ExplodeSlime":
				break;
			case "MolotovCocktailBreak":
				break;
			case "IceBreak":
				cancelSameSound = true;
				break;
			case "ManholeOpen":
				cancelSameSound = true;
				break;
			case "MeleeWeaponBreak":
				onClients = true;
				break;
			case "ArmorBreak":
				onClients = true;
				break;
			case "AmmoOut":
				clipNameForClients = gc.Choose("AmmoOut1", "AmmoOut2");
				onClients = true;
				break;
			case "BearTrapSnap":
				onClients = true;
				break;
			case "ChargeLand":
				break;
			case "ChargeLaunch":
				onClients = true;
				break;
			case "Depossess":
				break;
			case "FallInHole":
				onClients = true;
				break;
			case "ItemFallInHole":
				clipNameForClients = gc.Choose("ItemFallInHole", "ItemFallInHole2");
				break;
			case "ItemFallInHoleSmall":
				maxDistance = 18;
				break;
			case "Hack":
				onClients = true;
				break;
			case "Hack2":
				onClients = true;
				break;
			case "Hoist":
				break;
			case "Hypnotize":
				onClients = true;
				break;
			case "Paralyzer":
				onClients = true;
				break;
			case "Possess":
				break;
			case "Slip":
				onClients = true;
				break;
			case "SlipLand":
				break;
			case "TakePicture":
				break;
			case "WerewolfTransform":
				break;
			case "WerewolfTransformBack":
				break;
			case "ChargePrepare":
				looping = true;
				onClients = true;
				break;
			case "BulletHitAgent":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "BulletHitIndestructibleObject":
				pitch = Random.Range(0.95f, 1.05f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "BulletHitObject":
				pitch = Random.Range(0.95f, 1.05f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "Silenced":
				pitch = Random.Range(0.95f, 1.05f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "BulletHitWall":
				pitch = Random.Range(0.95f, 1.05f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "BushDestroy":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.9f, 1f);
				delayBeforeOthersCanPlay = 0.1f;
				break;
			case "ElectroZap":
				onClients = true;
				clipNameForClients = gc.Choose("ElectroZap", "ElectroZap2");
				break;
			case "FireballHitAgent":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "FireHit":
				pitch = Random.Range(0.95f, 1.05f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "FireHitShort":
				pitch = Random.Range(0.95f, 1.05f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "Singe":
				onClients = true;
				break;
			case "Freeze":
				break;
			case "ItemHitItem":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "LungePrepare":
				onClients = true;
				break;
			case "ZombieSpitCharge":
				onClients = true;
				break;
			case "LungeSwing":
				clipNameForClients = gc.Choose("LungeSwing", "LungeSwing2");
				onClients = true;
				// Starting the swing ends any "LungePrepare" still playing on this object first.
				Stop(playfieldObject, "LungePrepare");
				break;
			case "WerewolfSlash":
				clipNameForClients = gc.Choose("WerewolfSlash1", "WerewolfSlash2");
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "MeleeHitAgentSmall":
				clipNameForClients = gc.Choose("MeleeHitAgentSmall", "MeleeHitAgentSmall2", "MeleeHitAgentSmall3");
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "MeleeHitAgentSmallClients":
				onClients = true;
				clipNameForClients = gc.Choose("MeleeHitAgentSmall", "MeleeHitAgentSmall2", "MeleeHitAgentSmall3");
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "MeleeHitAgentLarge":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "MeleeHitAgentCutSmall":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "MeleeHitAgentCutSmallClients":
				clipNameForClients = "MeleeHitAgentCutSmall";
				onClients = true;
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "SawBladeHit":
				clipNameForClients = gc.Choose("SawBladeHit", "SawBladeHit2");
				onClients = true;
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "MeleeHitAgentCutLarge":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "MeleeHitMelee":
				clipNameForClients = gc.Choose("MeleeHitMelee", "MeleeHitMelee2", "MeleeHitMelee3", "MeleeHitMelee4", "MeleeHitMelee5");
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "MeleeHitMeleeBlade":
				clipNameForClients = gc.Choose("MeleeHitMeleeBlade", "MeleeHitMeleeBlade2", "MeleeHitMeleeBlade3", "MeleeHitMeleeBlade4");
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "TrainHitAgent":
				clipNameForClients = "MeleeHitAgentLarge";
				onClients = true;
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "TrainHitItem":
				clipNameForClients = "BulletHitWall";
				onClients = true;
				pitch = Random.Range(0.95f, 1.05f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "LampDestroy":
				delayBeforeOthersCanPlay = 0.1f;
				break;
			case "ObjectDestroy":
				delayBeforeOthersCanPlay = 0.1f;
				break;
			case "TreeDestroy":
				delayBeforeOthersCanPlay = 0.1f;
				break;
			case "ObjectHit":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "Punch":
				clipNameForClients = gc.Choose("Punch1", "Punch2", "Punch3");
				break;
			case "Splat1":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "TranquilizerHitAgent":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "WaterPistolHitAgent":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "TaserHitAgent":
				break;
			case "WallDestroy":
				delayBeforeOthersCanPlay = 0.1f;
				break;
			case "WallDestroyOnClients":
				clipNameForClients = "WallDestroy";
				onClients = true;
				delayBeforeOthersCanPlay = 0.1f;
				break;
			case "WallDestroyGlass":
				clipNameForClients = gc.Choose("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
				delayBeforeOthersCanPlay = 0.1f;
				break;
			case "WallDestroyGlassOnClients":
				clipNameForClients = gc.Choose("WallDestroyGlass", "WallDestroyGlass1", "WallDestroyGlass2", "WallDestroyGlass3");
				onClients = true;
				delayBeforeOthersCanPlay = 0.1f;
				break;
			case "WaterHit":
				pitch = Random.Range(0.85f, 1.15f);
				vol = Random.Range(0.8f, 1f);
				break;
			case "WindowDamage":
				onClients = true;
				break;
			case "ChargeIntoSolidWall":
				onClients = true;
				break;
			case "Bite":
				clipNameForClients = "UseFood";
				break;
			case "BiteCannibal":
				clipNameForClients = gc.Choose("BiteCannibal", "BiteCannibal2", "BiteCannibal3");
				onClients = true;
				// Game-state side effect: once the gates pass, each bite request adds to the
				// agent's count even if the filters below skip playback. The cast throws
				// InvalidCastException if the object is not an Agent.
				Agent cannibalAgent = (Agent)playfieldObject;
				cannibalAgent.cannibalizedAmount++;
				break;
			case "BloodSuck":
				onClients = true;
				// Adds 4 to the agent's blood taken for each request that passes the gates, with
				// the same Agent cast as above.
				Agent bloodSuckAgent = (Agent)playfieldObject;
				bloodSuckAgent.bloodTaken += 4;
				break;
			case "CannibalFinish":
				break;
			case "BeginCombine":
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "CombineItem":
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "DropItem":
				onClients = true;
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "EquipArmor":
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "EquipWeapon":
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "GoInvisible":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "Grill":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "Heal":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "LoseStatusEffect":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "Recharge":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "SelectItem":
				pitch = Random.Range(0.95f, 1.05f);
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "TakeMoney":
				pitch = Random.Range(0.9f, 1f);
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "UseItemTeleporter":
				clipNameForClients = gc.Choose("UseItemTeleporter", "UseItemTeleporter2", "UseItemTeleporter3");
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "UseBlindenizer":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseCigarettes":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseCocaine":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseCologne":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseDrink":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseEarwarpWhistle":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseFood":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseNecronomicon":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseSyringe":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "UseCigaretteLighter":
				onClients = true;
				break;
			case "WithdrawalStart":
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "WithdrawalDamage":
				vol = 0.6f;
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "Poisoned":
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "PoisonDamage":
				vol = 0.6f;
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "ATMDeposit":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "BuyItem":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "BuyUnlock":
				cancelSameSound = true;
				noSlowdown = true;
				break;
			case "Operating":
				noSlowdown = true;
				onClients = true;
				break;
			case "OperatingArrest":
				noSlowdown = true;
				onClients = true;
				break;
			case "OperatingElectronicsSuccess":
				noSlowdown = true;
				onClients = true;
				break;
			case "ThrowMoneyInWell":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "RefillWaterCannon":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "Win":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "Fail":
				cancelSameSound = true;
				noSlowdown = true;
				onClients = true;
				break;
			case "Rimshot":
				noSlowdown = true;
				break;
			case "SlideWhistle":
				noSlowdown = true;
				break;
			// The chat sounds all play the first text-crawl clip in 2D under their own request
			// names.
			case "ChatAnnouncement":
				clipNameForClients = "DialogueTextCrawl1";
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "ChatMessage":
				clipNameForClients = "DialogueTextCrawl1";
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "ChatCommand":
				clipNameForClients = "DialogueTextCrawl1";
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "CantDo":
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "Success":
				vol = 0.75f;
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "CloseMenu":
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "Countdown":
				vol = 0.7f;
				twoDSound = true;
				cancelSameSound = true;
				break;
			case "CountdownEnd":
				vol = 0.7f;
				twoDSound = true;
				cancelSameSound = true;
				break;
			// The generic crawl name plays variant 6 at half level in 2D: 0.5 at SFX 100 gives
			// 0.5² = 0.25.
			case "DialogueTextCrawl":
				clipNameForClients = "DialogueTextCrawl6";
				vol = 0.5f;
				twoDSound = true;
				break;
			case "HideInterface":
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "LevelUp":
				noSlowdown = true;
				onClients = true;
				break;
			case "LevelWarning":
				twoDSound = true;
				break;
			case "AddTrait":
				twoDSound = true;
				break;
			case "ChooseDisaster":
				twoDSound = true;
				break;
			case "ChooseReward":
				twoDSound = true;
				break;
			case "MenuMove":
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "ClickButtonMenu":
				clipNameForClients = "ClickButton";
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "PickUp":
				clipNameForClients = gc.Choose("PickUp1", "PickUp2", "PickUp3");
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "ShowInterface":
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "OpenMenu":
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "SelectCharacter":
				twoDSound = true;
				break;
			case "SelectCharacter2":
				twoDSound = true;
				break;
			case "SelectCharacter3":
				twoDSound = true;
				break;
			case "SelectCharacter4":
				twoDSound = true;
				break;
			case "SplitScreenSwitch":
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "QuestComplete":
				cancelSameSound = true;
				twoDSound = true;
				onClients = true;
				break;
			case "QuestCompleteBig":
				cancelSameSound = true;
				twoDSound = true;
				// Kept local even in multiplayer; FloorClear and LevelIntro below do the same.
				onClients = false;
				break;
			case "QuestAccept":
				cancelSameSound = true;
				twoDSound = true;
				onClients = true;
				break;
			case "QuestFail":
				cancelSameSound = true;
				twoDSound = true;
				skipIfPlaying = true;
				onClients = true;
				break;
			case "BigUnlock":
				cancelSameSound = true;
				twoDSound = true;
				break;
			case "FloorClear":
				cancelSameSound = true;
				twoDSound = true;
				onClients = false;
				break;
			case "LevelIntro":
				cancelSameSound = true;
				twoDSound = true;
				onClients = false;
				break;
			case "AgentArrest":
				noSlowdown = true;
				onClients = true;
				break;
			case "AgentEnslave":
				noSlowdown = true;
				onClients = true;
				break;
			case "AgentDie":
				clipNameForClients = gc.Choose("AgentDie", "AgentDie1", "AgentDie2", "AgentDie3");
				break;
			case "RobotDeath":
				break;
			case "PlayerDeath":
				noSlowdown = true;
				break;
			case "AgentAlert":
				noSlowdown = true;
				stopOnDeath = true;
				break;
			case "AgentAnnoyed":
				noSlowdown = true;
				stopOnDeath = true;
				onClients = true;
				break;
			case "AgentFlee":
				noSlowdown = true;
				stopOnDeath = true;
				break;
			case "AgentGiant":
				clipNameForClients = gc.Choose("AgentGiant1", "AgentGiant2", "AgentGiant3");
				noSlowdown = true;
				break;
			case "AgentInvestigate":
				clipNameForClients = gc.Choose("AgentInvestigate", "AgentInvestigate2", "AgentInvestigate3");
				noSlowdown = true;
				pitch = Random.Range(0.95f, 1.05f);
				stopOnDeath = true;
				break;
			case "AgentJoin":
				clipNameForClients = gc.Choose("AgentJoin", "AgentJoin2", "AgentJoin3");
				pitch = Random.Range(0.95f, 1.05f);
				noSlowdown = true;
				stopOnDeath = true;
				break;
			case "AgentJoke":
				pitch = Random.Range(0.95f, 1.05f);
				noSlowdown = true;
				stopOnDeath = true;
				onClients = true;
				break;
			case "AgentKnockOut":
				clipNameForClients = gc.Choose("AgentKnockOut", "AgentKnockOut2", "AgentKnockOut3");
				pitch = Random.Range(0.95f, 1.05f);
				noSlowdown = true;
				break;
			case "AgentLaugh":
				pitch = Random.Range(0.95f, 1.05f);
				noSlowdown = true;
				stopOnDeath = true;
				onClients = true;
				break;
			case "AgentOK":
				clipNameForClients = gc.Choose("AgentOK", "AgentOK2");
				pitch = Random.Range(0.95f, 1.05f);
				noSlowdown = true;
				stopOnDeath = true;
				onClients = true;
				break;
			case "AgentRevive":
				noSlowdown = true;
				break;
			case "AgentReviveZombie":
				noSlowdown = true;
				break;
			case "AgentRuckus":
				clipNameForClients = gc.Choose("AgentRuckus", "AgentRuckus2", "AgentRuckus3");
				pitch = Random.Range(0.95f, 1.05f);
				noSlowdown = true;
				stopOnDeath = true;
				break;
			case "AgentShrink":
				noSlowdown = true;
				break;
			case "AgentTalk":
				pitch = Random.Range(0.95f, 1.05f);
				clipNameForClients = gc.Choose("AgentTalk", "AgentTalk2", "AgentTalk3", "AgentTalk4", "AgentTalk5");
				noSlowdown = true;
				skipIfPlaying = true;
				stopOnDeath = true;
				break;
			case "ChloroformAgent":
				clipNameForClients = gc.Choose("ChloroformAgent", "ChloroformAgent2");
				pitch = Random.Range(0.95f, 1.05f);
				noSlowdown = true;
				onClients = true;
				break;
			case "Dizzy":
				noSlowdown = true;
				break;
			case "TitleScreenLogo":
				twoDSound = true;
				break;
			case "Intro_Whoosh":
				noSlowdown = true;
				break;
			case "Intro_Hit":
				noSlowdown = true;
				break;
			// musicEffect scales this clip by the music setting instead of SFX, and
			// ChangeAllSoundVolumes keeps that choice when settings change.
			case "SpeechEnding":
				noSlowdown = true;
				musicEffect = true;
				break;
			default:
				break;
			}
			// Keeps the per-name level from before the settings, so it can be recomputed when
			// settings change. "PoisonDamage" at 0.6 with SFX 100 gives 0.36; in debug mode 0.6 ×
			// 0.8 = 0.48, squared 0.2304.
			float preSettingsVol = vol;
			// Debug mode uses a fixed 0.8; otherwise the music or SFX setting becomes a fraction.
			if (gc.debugMode)
			{
				vol *= 0.8f;
			}
			else if (musicEffect)
			{
				vol *= gc.musicVolume / 100f;
			}
			else
			{
				vol *= gc.SFXVolume / 100f;
			}
			// Squared like SetMusicVol and ChangeAllSoundVolumes: a base of 1 at SFX 70 gives
			// 0.49.
			vol = Mathf.Pow(vol, 2f);
			// Forwarding happens before the local filters, so peers get the sound even when this
			// peer then skips it as a repeat or because 3D sounds are stopped.
			if (gc.multiplayerMode && onClients && !dontPlayOnClients)
			{
				if (playfieldObject.playfieldObjectType == "Agent")
				{
					Agent agent3 = (Agent)playfieldObject;
					// A client forwards an agent sound as a command only for its own local player,
					// and only when the recorded source id equals that agent's id; sounds from
					// other agents are left to the host.
					if (!gc.serverPlayer)
					{
						if (agent3.localPlayer && cameFromClient == agent3.objectNetID)
						{
							agent3.objectMultPlayfield.CallCmdPlayAudioPlayer(FindClipNum(clipNameForClients), cameFromClient);
						}
					}
					else if (gc.serverPlayer)
					{
						// The host forwards agent sounds to clients by RPC, and both branches make
						// the same call.
						if (!agent3.localPlayer)
						{
							agent3.objectMultPlayfield.CallRpcPlayAudioPlayer(FindClipNum(clipNameForClients), cameFromClient);
						}
						else
						{
							agent3.objectMultPlayfield.CallRpcPlayAudioPlayer(FindClipNum(clipNameForClients), cameFromClient);
						}
					}
				}
				else if (gc.serverPlayer)
				{
					// Non-agent sounds are forwarded only by the host, through its player agent,
					// using the object's network id.
					gc.playerAgent.objectMultPlayfield.CallRpcPlayAudioObject(playfieldObject.objectNetID, FindClipNum(clipNameForClients), cameFromClient);
				}
			}
			bool oneAtATime = false;
			// True for any non-default range with an object; such sounds skip the foundIt check
			// below, so several can start in one frame.
			if (maxDistance != 25 && playfieldObject != null)
			{
				oneAtATime = true;
			}
			bool foundIt = false;
			// Marks a name already requested this frame; AudioHandlerLateUpdate empties soundList.
			for (int j = 0; j < soundList.Count; j++)
			{
				if (soundList[j] == clipName)
				{
					foundIt = true;
					break;
				}
			}
			bool dontPlay = true;
			// With dontPlay fixed at true, this plays the sound if the name is new this frame or
			// has a non-default range.
			if ((!foundIt && dontPlay) || oneAtATime)
			{
				bool playSound = true;
				// This is a name-wide check across all objects; the object-specific check follows.
				bool alreadyPlaying = false;
				for (int i = 0; i < soundsPlaying.Count; i++)
				{
					if (soundsPlaying[i] == clipName)
					{
						alreadyPlaying = true;
						break;
					}
				}
				// skipIfPlaying blocks only when a non-fading helper of this name belongs to the
				// same object, so a fading copy does not stop a restart.
				if (skipIfPlaying && alreadyPlaying)
				{
					for (int i = 0; i < gc.soundHelperList.Count; i++)
					{
						if (gc.soundHelperList[i].playfieldObject == playfieldObject && gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].fadeOut == -1f)
						{
							playSound = false;
						}
					}
				}
				// Unlike skipIfPlaying, this needs no name-wide hit first; it scans the helpers
				// directly.
				if (delayBeforeOthersCanPlay > 0f)
				{
					for (int i = 0; i < gc.soundHelperList.Count; i++)
					{
						if (gc.soundHelperList[i].playfieldObject == playfieldObject && gc.soundHelperList[i].clipName == clipName && gc.soundHelperList[i].fadeOut == -1f && gc.soundHelperList[i].delayBeforeOthersCanPlay > 0f)
						{
							playSound = false;
						}
					}
				}
				// gc.stopThreeDSounds silences every positional request while 2D sounds still
				// pass.
				if (!twoDSound && gc.stopThreeDSounds)
				{
					playSound = false;
				}
				// A null object leaves no position to play at.
				if (playfieldObject == null)
				{
					playSound = false;
				}
				if (playSound)
				{
					// The name is recorded in all three lists before playback, so the repeat
					// filter and the stop bookkeeping see it even if PlayClipAt fails.
					soundList.Add(clipName);
					soundsPlaying.Add(clipName);
					soundsPlayingRecently.Add(clipName);
					// In file mode any exception from the lookup or playback is caught and the
					// sound is dropped, which covers clips whose file has not finished loading. In
					// index mode a missing key throws KeyNotFoundException to the caller.
					if (readInFiles)
					{
						try
						{
							PlayClipAt(audioClipDic[clipNameForClients], clipName, clipNameForClients, playfieldObject.tr.position, pitch, vol, preSettingsVol, cancelSameSound, twoDSound, noSlowdown, delayBeforeOthersCanPlay, looping, stopOnDeath, playOnEnd, playOnStop, maxDistance, playfieldObject, musicEffect);
						}
						catch
						{
						}
					}
					else
					{
						PlayClipAt(audioClipDic[clipNameForClients], clipName, clipNameForClients, playfieldObject.tr.position, pitch, vol, preSettingsVol, cancelSameSound, twoDSound, noSlowdown, delayBeforeOthersCanPlay, looping, stopOnDeath, playOnEnd, playOnStop, maxDistance, playfieldObject, musicEffect);
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear search of audioClipList for the network clip number. An unknown name returns 0, which
	/// FindClipName maps back to the first listed name.
	/// </summary>
	public int FindClipNum(string clipName)
	{
		for (int i = 0; i < audioClipList.Count; i++)
		{
			if (clipName == audioClipList[i])
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Reverse of FindClipNum; an index outside the list throws ArgumentOutOfRangeException.
	/// </summary>
	public string FindClipName(int clipNum)
	{
		return audioClipList[clipNum];
	}
	
	/// <summary>
	/// Reads the named .wav from the folder that holds the game's data folder and adds it to the
	/// session music table as streamed, non-3D audio. Its name is added to musicTracks only once. A
	/// failed read adds nothing and reports nothing. A name already in the table makes
	/// Dictionary.Add throw inside the coroutine.
	/// </summary>
	private IEnumerator LoadMusicFile(string clipName)
	{
		// Cutting Application.dataPath at its last '/' gives the data folder's parent, so a
		// dataPath ending in "/Game_Data" looks up name + ".wav" beside that folder.
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;
		// A null or empty error means the read succeeded.
		if (www.error == null || www.error == string.Empty)
		{
			// The GetAudioClip arguments are threeD, stream and type: not 3D and streamed from
			// disk.
			AudioClip audioClip = www.GetAudioClip(false, true, AudioType.WAV);
			gc.sessionDataBig.musicTrackDic.Add(clipName, audioClip);
			if (!musicTracks.Contains(clipName))
			{
				musicTracks.Add(clipName);
			}
		}
	}
	
	/// <summary>
	/// Uses the same path rule as LoadMusicFile, but loads the whole clip as 3D audio and registers
	/// it in both audioClipDic and audioClipList. Its network number is therefore its position when
	/// it finished loading.
	/// </summary>
	private IEnumerator LoadFile(string clipName)
	{
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;
		if (www.error == null || www.error == string.Empty)
		{
			// 3D and fully loaded rather than streamed.
			AudioClip audioClip = www.GetAudioClip(true, false, AudioType.WAV);
			audioClipDic.Add(clipName, audioClip);
			audioClipList.Add(clipName);
		}
	}
	
	/// <summary>
	/// Loads one .wav by name and plays it at pos through a spawned helper on the 3D mixer group.
	/// It then waits the clip's length and recycles the helper unless it is already being
	/// destroyed.
	/// </summary>
	private IEnumerator PlayFile(string clipName, Vector3 pos, float pitch, float vol, float preSettingsVol, bool cancelSameSound, bool twoDSound, bool noSlowdown, float delayBeforeOthersCanPlay, bool looping, bool stopOnDeath, string playOnEnd, string playOnStop, int maxDistance, PlayfieldObject playfieldObject, bool musicEffect)
	{
		WWW www = new WWW("file://" + Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/")) + "/" + clipName + ".wav");
		yield return www;
		if (www.error == null || www.error == string.Empty)
		{
			// The helper is spawned only after the read completes, at the position captured when
			// the coroutine started.
			SoundHelper tempClip = soundHelperPrefab.Spawn(pos);
			AudioClip myAudioClip = www.GetAudioClip(true, false, AudioType.WAV);
			tempClip.audioSource.outputAudioMixerGroup = threeDSounds;
			tempClip.audioSource.clip = myAudioClip;
			tempClip.audioSource.Play();
			// WaitForSeconds counts scaled time, so this wait does not end while the time scale is
			// 0.
			yield return new WaitForSeconds(myAudioClip.length);
			if (!tempClip.destroying)
			{
				tempClip.go.Recycle();
			}
		}
	}

	/// <summary>
	/// Spawns and configures one helper. In split screen, a sound nearer another player is moved so
	/// that it keeps its offset from that player but is placed around player one. With player one
	/// at (0,0), player two at (10,0) and a sound at (12,1), player two is nearer, so the sound
	/// moves to (2,1). The fields copied here are what the stop, fade, pause and volume methods
	/// read later.
	/// </summary>
	public void PlayClipAt(AudioClip clip, string clipName, string realClipName, Vector3 pos, float pitch, float vol, float preSettingsVol, bool cancelSameSound, bool twoDSound, bool noSlowdown, float delayBeforeOthersCanPlay, bool looping, bool stopOnDeath, string playOnEnd, string playOnStop, int maxDistance, PlayfieldObject playfieldObject, bool musicEffect)
	{
		if (gc.splitScreen)
		{
			if (gc.coopMode)
			{
				// Coop split screen compares players one and two only.
				float dist2 = Vector3.Distance(gc.playerAgent.tr.position, pos);
				float dist3 = Vector3.Distance(gc.playerAgent2.tr.position, pos);
				if (dist3 < dist2)
				{
					float xDist = pos.x - gc.playerAgent2.tr.position.x;
					float yDist = pos.y - gc.playerAgent2.tr.position.y;
					// z is set to 0, and the x and y offset from the nearer player is laid around
					// player one.
					pos = new Vector3(gc.playerAgent.tr.position.x + xDist, gc.playerAgent.tr.position.y + yDist, 0f);
				}
			}
			else if (gc.fourPlayerMode)
			{
				// Four-player mode picks the nearest of four players. A tie keeps the earlier
				// player, because each check needs a strictly smaller distance.
				Agent playAgent = gc.playerAgent;
				float dist = Vector3.Distance(gc.playerAgent.tr.position, pos);
				float noNearerThan = dist;
				float dist2 = Vector3.Distance(gc.playerAgent2.tr.position, pos);
				if (dist2 < noNearerThan)
				{
					noNearerThan = dist2;
					playAgent = gc.playerAgent2;
				}
				float dist3 = Vector3.Distance(gc.playerAgent3.tr.position, pos);
				if (dist3 < noNearerThan)
				{
					noNearerThan = dist3;
					playAgent = gc.playerAgent3;
				}
				float dist3s = Vector3.Distance(gc.playerAgent4.tr.position, pos);
				if (dist3s < noNearerThan)
				{
					noNearerThan = dist3s;
					playAgent = gc.playerAgent4;
				}
				// The sound moves only when some other player is strictly nearer than player one.
				if (noNearerThan < dist)
				{
					float xDist = pos.x - playAgent.tr.position.x;
					float yDist = pos.y - playAgent.tr.position.y;
					pos = new Vector3(gc.playerAgent.tr.position.x + xDist, gc.playerAgent.tr.position.y + yDist, 0f);
				}
			}
		}
		// Spawned at the remapped position.
		SoundHelper tempClip = soundHelperPrefab.Spawn(pos);
		tempClip.DoEnable();
		tempClip.audioSource.clip = clip;
		tempClip.originalPitch = pitch;
		tempClip.twoDSound = twoDSound;
		tempClip.noSlowdown = noSlowdown;
		tempClip.clipName = clipName;
		tempClip.realClipName = realClipName;
		tempClip.playfieldObject = playfieldObject;
		tempClip.looping = looping;
		tempClip.stopOnDeath = stopOnDeath;
		tempClip.playOnEnd = playOnEnd;
		tempClip.playOnStop = playOnStop;
		tempClip.delayBeforeOthersCanPlay = delayBeforeOthersCanPlay;
		// Range for the 3D rolloff, taken from Play's per-name table.
		tempClip.audioSource.maxDistance = maxDistance;
		if (clip != null)
		{
			tempClip.clipLength = clip.length;
		}
		if (twoDSound)
		{
			tempClip.audioSource.outputAudioMixerGroup = twoDSounds;
		}
		else
		{
			tempClip.audioSource.outputAudioMixerGroup = threeDSounds;
		}
		// Positional sounds follow slow motion by scaling pitch with the time scale when it lies
		// between 0 and 1: at 0.5, a pitch of 0.95 plays at 0.475. 2D and noSlowdown sounds keep
		// the drawn pitch, as does every sound when time is stopped or sped up. originalPitch was
		// stored before this scaling.
		if (!twoDSound && !noSlowdown && Time.timeScale > 0f && Time.timeScale <= 1f)
		{
			pitch *= Time.timeScale;
		}
		tempClip.audioSource.pitch = pitch;
		// vol has already been scaled by the settings and squared in Play; originalVol stores that
		// same value, and preSettingsVol the raw per-name level.
		tempClip.audioSource.volume = vol;
		tempClip.originalVol = vol;
		tempClip.preSettingsVol = preSettingsVol;
		tempClip.musicEffect = musicEffect;
		// spatialBlend 0 is fully 2D and 1 fully 3D, matching the mixer group chosen above.
		if (twoDSound)
		{
			tempClip.audioSource.spatialBlend = 0f;
		}
		else
		{
			tempClip.audioSource.spatialBlend = 1f;
		}
		tempClip.audioSource.Play();
		if (playOnEnd != string.Empty)
		{
			// The follow-up time is one frame short of the clip length, measured with this frame's
			// delta. AccountForFreezeFrames later moves it earlier after frozen frames.
			tempClip.playOnEndTime = tempClip.clipLength - Time.deltaTime;
		}
		// Both values are written, so a reused helper does not keep a previous loop setting.
		if (looping)
		{
			tempClip.audioSource.loop = true;
		}
		else
		{
			tempClip.audioSource.loop = false;
		}
		// With time stopped, a coroutine watches the source and recycles the helper once it
		// finishes playing.
		if (Time.timeScale == 0f)
		{
			StartCoroutine(PlayClipAt2(tempClip));
		}
	}

	/// <summary>
	/// Polls isPlaying once per frame; yield return null keeps advancing at time scale 0. Once the
	/// source stops, it recycles the helper's game object unless the helper is already being
	/// destroyed. A looping source keeps this coroutine running until something else stops it.
	/// </summary>
	private IEnumerator PlayClipAt2(SoundHelper soundHelper)
	{
		while (soundHelper.audioSource.isPlaying)
		{
			yield return null;
		}
		if (!soundHelper.destroying)
		{
			soundHelper.gameObject.Recycle();
		}
	}

	/// <summary>
	/// Per-frame reset: emptying soundList reopens every name to Play's repeat filter, and emptying
	/// preventPlaying lifts every block. Entries added to either list therefore hold only until the
	/// next call here.
	/// </summary>
	public void AudioHandlerLateUpdate()
	{
		soundList.Clear();
		preventPlaying.Clear();
	}
}
