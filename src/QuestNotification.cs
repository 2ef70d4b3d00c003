/*
 * Shows one shared on-screen banner for quest results, floor completion, unlocks, level start,
 * level feelings and death. Each display coroutine first waits for the shared messageOnScreen
 * flag, then fills the text and image children cached in Awake and plays an animator state.
 * Outside multiplayer it also locks gameplay buttons and sets time scale to zero. Update lets a
 * player dismiss the banner and then calls AnimationCompleted, which clears the flag, restores
 * time and may chain FloorComplete or LevelFeeling. In multiplayer mode the quest, floor and
 * unlock coroutines send chat messages instead and return after one frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

public partial class QuestNotification : MonoBehaviour
{
	/// <summary>
	/// Cached GameController singleton, read in Awake; nearly every decision below reads mode
	/// flags, GUIs and players through it.
	/// </summary>
	private GameController gc;

	private Transform tr;

	public Transform textHolder;

	public Transform background;

	public Image backgroundImage;

	public Text myText;

	public Text myText2;

	/// <summary>
	/// Seconds left for a plain AddQuestNotification message. Update decrements it by
	/// Time.deltaTime, which is scaled, so it does not count down while Time.timeScale is 0.
	/// </summary>
	public float textTimer;

	public Animator animator;

	public Animator backgroundAnimator;

	public Image itemImage;

	public Text rewardText;

	public Text rewardItemText;

	public Text rewardPlayerIdentifier;

	public Text itemCountText;

	public Text extraText;

	public Transform extraTextGamepad;

	public Text extraTextGamepad1;

	public Text extraTextGamepad2;

	public Image extraTextGamepadImage1;

	public Image extraTextGamepadImage2;

	/// <summary>
	/// Shared slot flag: a coroutine sets it when it claims the banner, and AnimationCompleted
	/// clears it. Other display coroutines spin on it until it is false before they draw.
	/// </summary>
	public bool messageOnScreen;

	public bool showedFloorComplete;

	public bool deathAnimationComplete;

	public bool deathSequenceBegan;

	public bool gameIsOver;

	public int continues;

	public bool showedLevelStart;

	public bool showingLevelFeeling;

	/// <summary>
	/// Set by SetCanStopAnim. Update only polls the dismiss buttons while this is true, and
	/// AnimationCompleted clears it so one press completes the banner only once.
	/// </summary>
	public bool canStopAnim;

	public bool showingWinMessage;

	public bool showingBigQuestCompleteMessage;

	public bool showedBigQuestCompleteMessage;

	/// <summary>
	/// True from the start of MissionComplete, MissionFailed or Unlock until that coroutine has
	/// drawn its banner or given up.
	/// </summary>
	public bool showingSoon;

	/// <summary>
	/// -99 is a sentinel meaning "not yet known". A client in ContinuesMode waits in Dead until
	/// this changes from -99, and the server writes its own count here.
	/// </summary>
	public int setContinues;

	public GameObject blocker;

	public CanvasGroup canvasGroup;

	/// <summary>
	/// Name of the banner now showing ("MissionComplete", "Unlock", "Dead", ...). Update refuses to
	/// dismiss "Unlock" by button, and AnimationCompleted uses it to save unlock data on console.
	/// </summary>
	public string curAnim;

	/// <summary>
	/// Multiplier for the extra delay in Dead when the demo is over: the wait is 0.3 seconds times
	/// this value, so 2 gives 0.6 seconds.
	/// </summary>
	public int addTimeForNotifications;

	/// <summary>
	/// Layout positions captured in Awake. ResetElements copies them back after animations or the
	/// tutorial layout have moved the children.
	/// </summary>
	private Vector3 myTextPosition;

	private Vector3 myText2Position;

	private Vector3 itemImagePosition;

	private Vector3 itemCountTextPosition;

	private Vector3 rewardTextPosition;

	private Vector3 rewardItemTextPosition;

	private Vector3 rewardPlayerIdentifierPosition;

	private Vector3 extraTextPosition;

	private Vector3 extraTextGamepad1Position;

	private Vector3 extraTextGamepad2Position;

	private Vector3 extraTextGamepadImage1Position;

	private Vector3 extraTextGamepadImage2Position;

	/// <summary>
	/// True while FadeOut is running. AnimationCompleted checks it and leaves the object active so
	/// the fade can finish.
	/// </summary>
	private bool fadingOut;

	private void Awake()
	{
		// Children are looked up by exact name. If any child is missing or renamed, Find returns
		// null and the following GetComponent call throws.
		this.gc = GameController.gameController;
		this.tr = base.transform;
		this.textHolder = this.tr.Find("QuestNotificationTextHolder").transform;
		this.background = this.tr.Find("QuestNotificationBackground").transform;
		this.backgroundImage = this.background.GetComponent<Image>();
		this.myText = this.textHolder.Find("QuestNotificationText").GetComponent<Text>();
		this.myText2 = this.textHolder.Find("QuestNotificationText2").GetComponent<Text>();
		this.animator = base.GetComponent<Animator>();
		this.rewardText = this.textHolder.Find("QuestNotificationRewardText").GetComponent<Text>();
		this.itemImage = this.textHolder.Find("QuestNotificationRewardImage").GetComponent<Image>();
		this.itemCountText = this.textHolder.Find("QuestNotificationRewardCount").GetComponent<Text>();
		this.rewardItemText = this.textHolder.Find("QuestNotificationRewardItemText").GetComponent<Text>();
		this.rewardPlayerIdentifier = this.textHolder.Find("QuestNotificationRewardPlayerIdentifier").GetComponent<Text>();
		this.extraText = this.textHolder.Find("QuestNotificationExtraText").GetComponent<Text>();
		this.extraTextGamepad = this.textHolder.Find("QuestNotificationExtraTextGamepad").transform;
		this.extraTextGamepad1 = this.extraTextGamepad.Find("Text1").GetComponent<Text>();
		this.extraTextGamepad2 = this.extraTextGamepad.Find("Text2").GetComponent<Text>();
		this.extraTextGamepadImage1 = this.extraTextGamepad.Find("Image1").GetComponent<Image>();
		this.extraTextGamepadImage2 = this.extraTextGamepad.Find("Image2").GetComponent<Image>();
		this.blocker = this.tr.Find("Blocker").gameObject;
		this.canvasGroup = base.GetComponent<CanvasGroup>();
		// Snapshot the starting local positions before any animation runs, so ResetElements has a
		// known layout to return to.
		this.myTextPosition = this.myText.transform.localPosition;
		this.myText2Position = this.myText2.transform.localPosition;
		this.itemImagePosition = this.itemImage.transform.localPosition;
		this.itemCountTextPosition = this.itemCountText.transform.localPosition;
		this.rewardTextPosition = this.rewardText.transform.localPosition;
		this.rewardItemTextPosition = this.rewardItemText.transform.localPosition;
		this.rewardPlayerIdentifierPosition = this.rewardPlayerIdentifier.transform.localPosition;
		this.extraTextPosition = this.extraText.transform.localPosition;
		this.extraTextGamepad1Position = this.extraTextGamepad1.transform.localPosition;
		this.extraTextGamepad2Position = this.extraTextGamepad2.transform.localPosition;
		this.extraTextGamepadImage1Position = this.extraTextGamepadImage1.transform.localPosition;
		this.extraTextGamepadImage2Position = this.extraTextGamepadImage2.transform.localPosition;
		// Start with the "continues unknown" sentinel that Dead waits on for clients.
		this.setContinues = -99;
		// The banner starts hidden. Every display method therefore calls SetActive(true) itself
		// before it shows anything.
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows a plain text line for displayTime seconds; Update hides the object when textTimer runs
	/// out. It neither claims messageOnScreen nor pauses time. The other children keep whatever
	/// active state the last banner left them in.
	/// </summary>
	public void AddQuestNotification(string notificationText, int playerNum, int displayTime)
	{
		base.gameObject.SetActive(true);
		this.canvasGroup.alpha = 1f;
		this.myText.gameObject.SetActive(true);
		this.myText.text = notificationText;
		this.textTimer = (float)displayTime;
	}

	/// <summary>
	/// Returns false during game over, while loading, or during a level transition. In co-op,
	/// four-player or online play it returns true as soon as any listed player is alive (or
	/// fakeDead or resurrecting) and is not a ghost. For example, one dead player plus one ghost
	/// gives false. With a single player the ghost flag is not checked.
	/// </summary>
	public bool CanDisplayNotification()
	{
		if (this.gameIsOver || !this.gc.loadComplete || this.gc.levelTransitioning)
		{
			return false;
		}
		if (this.gc.coopMode || this.gc.fourPlayerMode || this.gc.multiplayerMode)
		{
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				if ((!this.gc.playerAgentList[i].dead || this.gc.playerAgentList[i].fakeDead || this.gc.playerAgentList[i].resurrect) && !this.gc.playerAgentList[i].ghost)
				{
					return true;
				}
			}
			return false;
		}
		return !this.gc.playerAgent.dead || this.gc.playerAgent.fakeDead || this.gc.playerAgent.resurrect;
	}

	public IEnumerator MissionComplete(InvItem reward1, InvItem reward2, Agent completedAgent, Quest myQuest)
	{
		this.showingSoon = true;
		// Online play shows no banner. After one frame, and only if the game is not over, it posts
		// a chat announcement (only when there is a reward), plays the jingle and may start
		// FloorComplete once. That coroutine runs on the GameController, not on this possibly
		// inactive object.
		if (this.gc.multiplayerMode)
		{
			yield return null;
			if (!this.gameIsOver)
			{
				if (reward1 != null)
				{
					completedAgent.objectMult.SendChatAnnouncement("CompletedQuest", myQuest.questType, reward1.invItemName, reward1.invItemCount);
				}
				this.gc.audioHandler.Play(completedAgent, "QuestComplete");
				if (this.gc.quests.floorComplete && !this.showedFloorComplete && this.gc.levelType != "Tutorial")
				{
					this.showedFloorComplete = true;
					this.gc.StartCoroutine(this.gc.mainGUI.questNotification.FloorComplete());
				}
			}
			this.showingSoon = false;
			yield break;
		}
		if (this.gc.multiplayerMode && this.gc.serverPlayer && this.CanDisplayNotification())
		{
			this.gc.playerAgent.objectMult.PlayQuestNotification("MissionComplete", myQuest, completedAgent, string.Empty);
		}
		// Queue behind a banner already on screen. Each round waits for the slot to free, then
		// pauses 0.2 seconds. The check is repeated up to three times in case another notification
		// grabs the slot during the pause.
		if (this.messageOnScreen)
		{
			while (this.messageOnScreen)
			{
				yield return null;
			}
			// The pause is skipped only when Time.timeScale is 0, freezeFrame is -1 and
			// justEndedFreezeFrame is false. WaitForSeconds counts scaled time, so at zero scale
			// it would not finish until time resumed.
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
			if (this.messageOnScreen)
			{
				while (this.messageOnScreen)
				{
					yield return null;
				}
				if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
				{
					yield return new WaitForSeconds(0.2f);
				}
				if (this.messageOnScreen)
				{
					while (this.messageOnScreen)
					{
						yield return null;
					}
					if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
					{
						yield return new WaitForSeconds(0.2f);
					}
				}
			}
		}
		else
		{
			// The slot was free, so it is claimed at once. Notifications started in the same frame
			// then queue behind this one.
			this.messageOnScreen = true;
			bool extraImage = false;
			// If any local player has opened the quest sheet, only one frame is waited instead of
			// the timed delay. The third and fourth sheets are checked only in four-player mode.
			if (this.gc.mainGUI.openedQuestSheet)
			{
				extraImage = true;
			}
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				if (this.gc.mainGUI2.openedQuestSheet)
				{
					extraImage = true;
				}
				if (this.gc.fourPlayerMode)
				{
					if (this.gc.mainGUI3.openedQuestSheet)
					{
						extraImage = true;
					}
					if (this.gc.mainGUI4.openedQuestSheet)
					{
						extraImage = true;
					}
				}
			}
			if (extraImage)
			{
				yield return null;
			}
			else if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				// A visible interface on any checked player shortens the delay from 0.2 to 0.04
				// seconds. Players two to four are checked only under coopMode, and three and four
				// only when fourPlayerMode is also set.
				bool isShowing = false;
				if (this.gc.mainGUI.showingInterface)
				{
					isShowing = true;
				}
				if (this.gc.coopMode)
				{
					if (this.gc.mainGUI2.showingInterface)
					{
						isShowing = true;
					}
					if (this.gc.fourPlayerMode)
					{
						if (this.gc.mainGUI3.showingInterface)
						{
							isShowing = true;
						}
						if (this.gc.mainGUI4.showingInterface)
						{
							isShowing = true;
						}
					}
				}
				if (isShowing)
				{
					yield return new WaitForSeconds(0.04f);
				}
				else
				{
					yield return new WaitForSeconds(0.2f);
				}
			}
		}
		// Wait until every active local GUI has no interface animations running, so the banner
		// does not start over a sliding menu.
		while (this.gc.mainGUI.interfaceAnimsPlaying != 0)
		{
			yield return null;
		}
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			while (this.gc.mainGUI2.interfaceAnimsPlaying != 0)
			{
				yield return null;
			}
			if (this.gc.fourPlayerMode)
			{
				while (this.gc.mainGUI3.interfaceAnimsPlaying != 0)
				{
					yield return null;
				}
				while (this.gc.mainGUI4.interfaceAnimsPlaying != 0)
				{
					yield return null;
				}
			}
		}
		// Conditions may have changed during the waits. If nobody can see the banner, the slot is
		// released at the else branch instead of drawing.
		if (this.CanDisplayNotification())
		{
			this.messageOnScreen = true;
			this.curAnim = "MissionComplete";
			this.gc.mainGUI.HideExtraInfoAndMinimap();
			// Unlike the other banners, which keep x and use y -67, this one puts the text holder
			// at x -4000 and y -42.
			this.textHolder.localPosition = new Vector3(-4000f, -42f, this.textHolder.localPosition.z);
			// Fully transparent background color for this banner.
			this.backgroundImage.color = new Color32(0, 0, 0, 0);
			base.gameObject.SetActive(true);
			this.canvasGroup.alpha = 1f;
			this.blocker.SetActive(true);
			this.myText.gameObject.SetActive(true);
			this.myText.text = this.gc.nameDB.GetName("MissionComplete", "Interface");
			this.rewardText.text = this.gc.nameDB.GetName("Reward", "Interface");
			this.myText2.gameObject.SetActive(false);
			this.rewardText.gameObject.SetActive(true);
			this.itemImage.gameObject.SetActive(true);
			if (reward1 != null)
			{
				this.itemImage.sprite = reward1.itemIcon;
				this.rewardItemText.gameObject.SetActive(true);
				this.rewardItemText.text = reward1.invItemRealName;
				// A stack count is appended to the name for stackable rewards. For example, a
				// count of 3 turns the name into "Name (3)". Armor, head armor and melee weapons
				// never get the suffix. The separate count text is hidden in both branches.
				if (reward1.invItemCount > 1 && !reward1.isArmor && !reward1.isArmorHead && reward1.itemType != "WeaponMelee")
				{
					this.itemCountText.gameObject.SetActive(false);
					Text text = this.rewardItemText;
					text.text = text.text + " (" + reward1.invItemCount + ")";
				}
				else
				{
					this.itemCountText.gameObject.SetActive(false);
				}
			}
			// The player tag is hidden in single-player. Online, playerColor 1 to 4 maps to cyan,
			// lime, magenta and orange around the player's unique ID. Local co-op matches the
			// agent against playerAgent 1 to 4 and shows the localized "PlayerN" name in the same
			// colors.
			if (!this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode)
			{
				this.rewardPlayerIdentifier.gameObject.SetActive(false);
			}
			else if (this.gc.multiplayerMode)
			{
				this.rewardPlayerIdentifier.gameObject.SetActive(true);
				if (completedAgent.playerColor == 1)
				{
					this.rewardPlayerIdentifier.text = "<color=cyan>" + completedAgent.playerUniqueID + "</color>";
				}
				else if (completedAgent.playerColor == 2)
				{
					this.rewardPlayerIdentifier.text = "<color=lime>" + completedAgent.playerUniqueID + "</color>";
				}
				else if (completedAgent.playerColor == 3)
				{
					this.rewardPlayerIdentifier.text = "<color=magenta>" + completedAgent.playerUniqueID + "</color>";
				}
				else if (completedAgent.playerColor == 4)
				{
					this.rewardPlayerIdentifier.text = "<color=orange>" + completedAgent.playerUniqueID + "</color>";
				}
			}
			else
			{
				this.rewardPlayerIdentifier.gameObject.SetActive(true);
				if (completedAgent == this.gc.playerAgent)
				{
					this.rewardPlayerIdentifier.text = "<color=cyan>" + this.gc.nameDB.GetName("Player1", "Interface") + "</color>";
				}
				else if (completedAgent == this.gc.playerAgent2)
				{
					this.rewardPlayerIdentifier.text = "<color=lime>" + this.gc.nameDB.GetName("Player2", "Interface") + "</color>";
				}
				else if (completedAgent == this.gc.playerAgent3)
				{
					this.rewardPlayerIdentifier.text = "<color=magenta>" + this.gc.nameDB.GetName("Player3", "Interface") + "</color>";
				}
				else if (completedAgent == this.gc.playerAgent4)
				{
					this.rewardPlayerIdentifier.text = "<color=orange>" + this.gc.nameDB.GetName("Player4", "Interface") + "</color>";
				}
			}
			this.extraText.gameObject.SetActive(false);
			this.extraTextGamepad.gameObject.SetActive(false);
			// All sounds are paused first and the jingle is played afterwards, so the jingle
			// itself starts after the pause.
			this.gc.audioHandler.PauseAllSounds();
			this.animator.Play("MissionComplete1", 0, 0f);
			this.gc.audioHandler.Play(completedAgent, "QuestComplete");
			// Local modes freeze play while the banner is up: all gameplay buttons are locked and
			// the time scale is zeroed. AnimationCompleted undoes both.
			if (!this.gc.multiplayerMode)
			{
				this.gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);
				this.gc.SetTimeScaleZero();
			}
			// Tutorial layout: the title is dropped to y -100 and every reward element is hidden
			// and cleared. AnimationCompleted skips ResetElements on Tutorial levels, so this
			// position is not restored there.
			if (this.gc.levelType == "Tutorial")
			{
				this.myText.transform.localPosition = new Vector2(this.myText.transform.localPosition.x, -100f);
				this.myText2.gameObject.SetActive(false);
				this.rewardText.gameObject.SetActive(false);
				this.itemImage.gameObject.SetActive(false);
				this.itemImage.gameObject.SetActive(false);
				this.rewardItemText.gameObject.SetActive(false);
				this.itemCountText.gameObject.SetActive(false);
				this.rewardItemText.text = string.Empty;
			}
		}
		else
		{
			this.messageOnScreen = false;
		}
		// Cleared on both the shown and the not-shown path.
		this.showingSoon = false;
		yield break;
	}

	/// <summary>
	/// failureReason serves as the nameDB key (Interface category) for the second line and as the
	/// argument of the online chat announcement.
	/// </summary>
	public IEnumerator MissionFailed(string failureReason, Quest myQuest)
	{
		this.showingSoon = true;
		// Online play: after one frame the local player's object posts the failure to chat, and
		// FloorComplete is started once if the floor is finished.
		if (this.gc.multiplayerMode)
		{
			yield return null;
			if (!this.gameIsOver)
			{
				this.gc.playerAgent.objectMult.SendChatAnnouncement("FailedQuest", myQuest.questType, failureReason);
				if (this.gc.quests.floorComplete && !this.showedFloorComplete && this.gc.levelType != "Tutorial")
				{
					this.showedFloorComplete = true;
					this.gc.StartCoroutine(this.gc.mainGUI.questNotification.FloorComplete());
				}
			}
			this.showingSoon = false;
			yield break;
		}
		if (this.gc.multiplayerMode && this.gc.serverPlayer && this.CanDisplayNotification())
		{
			this.gc.playerAgent.objectMult.PlayQuestNotification("MissionFailed", null, null, failureReason);
		}
		// Same three-round queue as MissionComplete: wait for the slot, then pause 0.2 seconds
		// unless time is fully stopped.
		if (this.messageOnScreen)
		{
			while (this.messageOnScreen)
			{
				yield return null;
			}
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
			if (this.messageOnScreen)
			{
				while (this.messageOnScreen)
				{
					yield return null;
				}
				if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
				{
					yield return new WaitForSeconds(0.2f);
				}
				if (this.messageOnScreen)
				{
					while (this.messageOnScreen)
					{
						yield return null;
					}
					if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
					{
						yield return new WaitForSeconds(0.2f);
					}
				}
			}
		}
		else
		{
			// The slot was free and is claimed immediately. This method has only the single
			// 0.2-second delay, with no quest-sheet or interface checks.
			this.messageOnScreen = true;
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
		// If no player can see it, the slot is released instead of drawing.
		if (this.CanDisplayNotification())
		{
			this.messageOnScreen = true;
			this.curAnim = "MissionFailed";
			this.gc.mainGUI.HideExtraInfoAndMinimap();
			// The text holder keeps its x and moves to y -67, the standard banner height.
			this.textHolder.localPosition = new Vector3(this.textHolder.localPosition.x, -67f, this.textHolder.localPosition.z);
			this.blocker.SetActive(true);
			base.gameObject.SetActive(true);
			this.canvasGroup.alpha = 1f;
			this.myText.gameObject.SetActive(true);
			this.myText.text = this.gc.nameDB.GetName("MissionFailed", "Interface");
			this.myText2.gameObject.SetActive(true);
			this.myText2.text = this.gc.nameDB.GetName(failureReason, "Interface");
			this.rewardText.gameObject.SetActive(false);
			this.itemImage.gameObject.SetActive(false);
			this.itemCountText.gameObject.SetActive(false);
			this.rewardItemText.gameObject.SetActive(false);
			this.rewardPlayerIdentifier.gameObject.SetActive(false);
			this.extraText.gameObject.SetActive(false);
			this.extraTextGamepad.gameObject.SetActive(false);
			this.gc.audioHandler.PauseAllSounds();
			// The failure banner reuses the "MissionComplete1" animator state, with its own text.
			this.animator.Play("MissionComplete1", 0, 0f);
			// Outside online play, gameplay buttons are locked and time is frozen until
			// AnimationCompleted runs.
			if (!this.gc.multiplayerMode)
			{
				this.gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);
				this.gc.SetTimeScaleZero();
			}
		}
		else
		{
			this.messageOnScreen = false;
		}
		this.showingSoon = false;
		yield break;
	}

	/// <summary>
	/// This banner does not check CanDisplayNotification and has no online branch. Blocker off and
	/// no time freeze mean play continues underneath it. After waiting for the slot it adds no
	/// extra pause.
	/// </summary>
	public IEnumerator LevelStart()
	{
		if (this.messageOnScreen)
		{
			while (this.messageOnScreen)
			{
				yield return null;
			}
		}
		else
		{
			this.messageOnScreen = true;
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
		// Both x and y of the text holder are reset, so an x of -4000 left by MissionComplete does
		// not carry over.
		this.textHolder.localPosition = new Vector3(0f, -67f, this.textHolder.localPosition.z);
		this.messageOnScreen = true;
		this.curAnim = "LevelStart";
		base.gameObject.SetActive(true);
		this.canvasGroup.alpha = 1f;
		this.myText.gameObject.SetActive(true);
		this.myText.text = this.gc.floorName;
		this.myText2.gameObject.SetActive(true);
		this.myText2.text = this.gc.nameDB.GetName("Go", "Interface");
		this.rewardText.gameObject.SetActive(false);
		this.itemImage.gameObject.SetActive(false);
		this.itemCountText.gameObject.SetActive(false);
		this.rewardItemText.gameObject.SetActive(false);
		this.rewardPlayerIdentifier.gameObject.SetActive(false);
		this.extraText.gameObject.SetActive(false);
		this.extraTextGamepad.gameObject.SetActive(false);
		this.blocker.SetActive(false);
		this.animator.Play("LevelStart", 0, 0f);
		this.gc.audioHandler.Play(this.gc.playerAgent, "LevelIntro");
		yield break;
	}

	/// <summary>
	/// Online play: after one frame only the "AllQuestsComplete" chat line is posted, unless the
	/// game is already over. This method never touches showingSoon.
	/// </summary>
	public IEnumerator FloorComplete()
	{
		if (this.gc.multiplayerMode)
		{
			yield return null;
			if (!this.gameIsOver)
			{
				this.gc.playerAgent.objectMult.SendChatAnnouncement("AllQuestsComplete", string.Empty, string.Empty);
			}
			yield break;
		}
		if (this.gc.multiplayerMode && this.gc.serverPlayer && this.CanDisplayNotification())
		{
			this.gc.playerAgent.objectMult.PlayQuestNotification("FloorComplete", null, null, string.Empty);
		}
		// Standard three-round wait for the slot, each followed by a 0.2-second pause unless time
		// is fully stopped.
		if (this.messageOnScreen)
		{
			while (this.messageOnScreen)
			{
				yield return null;
			}
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
			if (this.messageOnScreen)
			{
				while (this.messageOnScreen)
				{
					yield return null;
				}
				if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
				{
					yield return new WaitForSeconds(0.2f);
				}
				if (this.messageOnScreen)
				{
					while (this.messageOnScreen)
					{
						yield return null;
					}
					if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
					{
						yield return new WaitForSeconds(0.2f);
					}
				}
			}
		}
		else
		{
			this.messageOnScreen = true;
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
		// If nobody can see the banner, the slot is released and nothing is drawn.
		if (this.CanDisplayNotification())
		{
			this.gc.mainGUI.HideExtraInfoAndMinimap();
			this.textHolder.localPosition = new Vector3(this.textHolder.localPosition.x, -67f, this.textHolder.localPosition.z);
			this.messageOnScreen = true;
			this.curAnim = "FloorComplete";
			this.blocker.SetActive(true);
			base.gameObject.SetActive(true);
			this.canvasGroup.alpha = 1f;
			this.myText.gameObject.SetActive(true);
			this.myText.text = this.gc.nameDB.GetName("FloorClear", "Interface");
			this.myText2.gameObject.SetActive(true);
			this.myText2.text = this.gc.nameDB.GetName("ElevatorOpen", "Interface");
			this.rewardText.gameObject.SetActive(false);
			this.itemImage.gameObject.SetActive(false);
			this.itemCountText.gameObject.SetActive(false);
			this.rewardItemText.gameObject.SetActive(false);
			this.rewardPlayerIdentifier.gameObject.SetActive(false);
			this.extraText.gameObject.SetActive(false);
			this.extraTextGamepad.gameObject.SetActive(false);
			this.gc.audioHandler.PauseAllSounds();
			this.gc.audioHandler.Play(this.gc.playerAgent, "FloorClear");
			// Floor clear uses the "MissionComplete2" animator state and the "FloorClear" sound,
			// played after all other sounds are paused.
			this.animator.Play("MissionComplete2", 0, 0f);
			// Outside online play, gameplay buttons are locked and time is frozen until
			// AnimationCompleted runs.
			if (!this.gc.multiplayerMode)
			{
				this.gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);
				this.gc.SetTimeScaleZero();
			}
		}
		else
		{
			this.messageOnScreen = false;
		}
		yield break;
	}

	/// <summary>
	/// unlockType selects the text for "Agent", "Challenge", "BigQuest" or "Floor". Any other value
	/// leaves the title and subtitle with their previous text.
	/// </summary>
	public IEnumerator Unlock(string unlockType, string unlockName, Agent myAgent)
	{
		this.showingSoon = true;
		// Online play: a personal chat line is built instead of a banner. Floor names are looked
		// up as unlockName + "Name", and two quest names are remapped before lookup: Cop2_BQ to
		// Cop_BQ and UpperCruster_BQ to Hobo_BQ.
		if (this.gc.multiplayerMode)
		{
			yield return null;
			string chatString = string.Empty;
			if (unlockType == "Agent")
			{
				chatString = chatString + "<color=yellow>" + this.gc.nameDB.GetName("CharacterUnlocked", "Interface") + "</color><color=white> \"" + this.gc.nameDB.GetName(unlockName, "Agent") + "\"</color>";
			}
			else if (unlockType == "Challenge")
			{
				chatString = chatString + "<color=yellow>" + this.gc.nameDB.GetName("ChallengeUnlocked", "Interface") + "</color><color=white> \"" + this.gc.nameDB.GetName(unlockName, "Unlock") + "\"</color>";
			}
			else if (unlockType == "BigQuest")
			{
				string bqName = unlockName;
				if (unlockName == "Cop2_BQ")
				{
					bqName = "Cop_BQ";
				}
				else if (unlockName == "UpperCruster_BQ")
				{
					bqName = "Hobo_BQ";
				}
				chatString = chatString + "<color=yellow>" + this.gc.nameDB.GetName("BigQuestCompleted", "Interface") + "</color><color=white> \"" + this.gc.nameDB.GetName(bqName, "Unlock") + "\"</color>";
			}
			else if (unlockType == "Floor")
			{
				chatString = chatString + "<color=yellow>" + this.gc.nameDB.GetName("FloorUnlocked", "Interface") + "</color><color=white> \"" + this.gc.nameDB.GetName(unlockName + "Name", "Interface") + "\"</color>";
			}
			this.gc.playerAgent.objectMult.ShowChatMessagePersonal(chatString);
			// Non-quest unlocks play the unlock sound. A big quest shows the win message and its
			// sound only the first time, guarded by showedBigQuestCompleteMessage. A repeated big
			// quest plays nothing.
			if (unlockType != "BigQuest")
			{
				this.gc.audioHandler.Play(this.gc.playerAgent, "BigUnlock");
			}
			else if (unlockType == "BigQuest" && !this.showedBigQuestCompleteMessage)
			{
				this.showingBigQuestCompleteMessage = true;
				this.showingWinMessage = true;
				string winText = this.gc.nameDB.GetName("CompletedBigQuest", "Dialogue") + "\n\n" + this.gc.nameDB.GetName("CompletedBigQuest2", "Dialogue") + "\n\n" + this.gc.nameDB.GetName("CompletedBigQuest3", "Dialogue");
				this.gc.mainGUI.ShowBigMessage(winText, string.Empty, string.Empty, null);
				this.showedBigQuestCompleteMessage = true;
				this.gc.audioHandler.Play(this.gc.playerAgent, "QuestCompleteBig");
			}
			this.showingSoon = false;
			yield break;
		}
		// Standard three-round wait for the slot. Unlock draws even if CanDisplayNotification
		// would say no, since it never calls it.
		if (this.messageOnScreen)
		{
			Debug.Log("QUEST NOTIFICATION UNLOCK 2");
			while (this.messageOnScreen)
			{
				yield return null;
			}
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
			if (this.messageOnScreen)
			{
				while (this.messageOnScreen)
				{
					yield return null;
				}
				if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
				{
					yield return new WaitForSeconds(0.2f);
				}
				if (this.messageOnScreen)
				{
					while (this.messageOnScreen)
					{
						yield return null;
					}
					if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
					{
						yield return new WaitForSeconds(0.2f);
					}
				}
			}
		}
		else
		{
			Debug.Log("QUEST NOTIFICATION UNLOCK 3");
			this.messageOnScreen = true;
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
		}
		// The big win message is armed here but shown by AnimationCompleted after this banner is
		// dismissed, and only if level6Ready is set.
		if (unlockType == "BigQuest" && this.gc.level6Ready && !this.showedBigQuestCompleteMessage)
		{
			this.showingBigQuestCompleteMessage = true;
			this.showingWinMessage = true;
		}
		Debug.Log("QUEST NOTIFICATION UNLOCK 4");
		this.gc.mainGUI.HideExtraInfoAndMinimap();
		this.textHolder.localPosition = new Vector3(this.textHolder.localPosition.x, -67f, this.textHolder.localPosition.z);
		this.messageOnScreen = true;
		this.curAnim = "Unlock";
		this.blocker.SetActive(true);
		base.gameObject.SetActive(true);
		this.canvasGroup.alpha = 1f;
		this.myText.gameObject.SetActive(true);
		this.myText2.gameObject.SetActive(true);
		if (unlockType == "Agent")
		{
			this.myText.text = this.gc.nameDB.GetName("CharacterUnlocked", "Interface") + "...";
			this.myText2.text = this.gc.nameDB.GetName(unlockName, "Agent") + "!";
		}
		else if (unlockType == "Challenge")
		{
			this.myText.text = this.gc.nameDB.GetName("ChallengeUnlocked", "Interface") + "...";
			this.myText2.text = this.gc.nameDB.GetName(unlockName, "Unlock") + "!";
		}
		else if (unlockType == "Floor")
		{
			this.myText.text = this.gc.nameDB.GetName("FloorUnlocked", "Interface") + "...";
			this.myText2.text = this.gc.nameDB.GetName(unlockName + "Name", "Interface") + "!";
		}
		else if (unlockType == "BigQuest")
		{
			// In local co-op the title gets a colored player tag built from isPlayer. For example,
			// isPlayer 2 gives "<color=lime> (Player 2 name) </color>" followed by the
			// quest-completed text. In single-player the title starts empty.
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				if (myAgent.isPlayer == 1)
				{
					this.myText.text = "<color=cyan>";
				}
				else if (myAgent.isPlayer == 2)
				{
					this.myText.text = "<color=lime>";
				}
				else if (myAgent.isPlayer == 3)
				{
					this.myText.text = "<color=magenta>";
				}
				else if (myAgent.isPlayer == 4)
				{
					this.myText.text = "<color=orange>";
				}
				Text text = this.myText;
				text.text = text.text + " (" + this.gc.nameDB.GetName("Player" + myAgent.isPlayer, "Interface") + ") </color>";
			}
			else
			{
				this.myText.text = string.Empty;
			}
			// Same name remapping as the online branch, so both paths look up the same Unlock
			// entry.
			string bqName2 = unlockName;
			if (unlockName == "Cop2_BQ")
			{
				bqName2 = "Cop_BQ";
			}
			else if (unlockName == "UpperCruster_BQ")
			{
				bqName2 = "Hobo_BQ";
			}
			Text text2 = this.myText;
			text2.text = text2.text + this.gc.nameDB.GetName("BigQuestCompleted", "Interface") + "...";
			this.myText2.text = this.gc.nameDB.GetName(bqName2, "Unlock") + "!";
		}
		this.rewardText.gameObject.SetActive(false);
		this.itemImage.gameObject.SetActive(false);
		this.itemCountText.gameObject.SetActive(false);
		this.rewardItemText.gameObject.SetActive(false);
		this.rewardPlayerIdentifier.gameObject.SetActive(false);
		this.extraText.gameObject.SetActive(false);
		this.extraTextGamepad.gameObject.SetActive(false);
		this.gc.audioHandler.PauseAllSounds();
		// All unlock banners use the "MissionComplete1" animator state. Update ignores dismiss
		// presses while curAnim is "Unlock".
		this.animator.Play("MissionComplete1", 0, 0f);
		if (unlockType != "BigQuest")
		{
			this.gc.audioHandler.Play(this.gc.playerAgent, "BigUnlock");
		}
		else
		{
			this.gc.audioHandler.Play(this.gc.playerAgent, "QuestCompleteBig");
		}
		// Outside online play, gameplay buttons are locked and time is frozen until
		// AnimationCompleted runs.
		if (!this.gc.multiplayerMode)
		{
			this.gc.playerControl.SetCantPressGameplayButtons("All", 1, 0);
			this.gc.SetTimeScaleZero();
		}
		this.showingSoon = false;
		yield break;
	}

	public IEnumerator Dead()
	{
		Debug.Log("DEAD");
		// gameIsOver makes this run only once per game. It also stops later quest banners through
		// CanDisplayNotification and the online branches.
		if (this.gameIsOver)
		{
			yield break;
		}
		this.gameIsOver = true;
		this.gc.mainGUI.doingInitialCharacterSelect = false;
		this.gc.sessionData.charactersExceed = false;
		this.gc.worldSpaceGUI.DestroyStartingInfo();
		this.gc.SetDailyRunText();
		this.gc.audioHandler.MusicStop();
		this.gc.alienFX.Death();
		this.continues = 0;
		// The online host copies each slot of nextCharacter into currentCharacter.
		if (this.gc.serverPlayer && this.gc.multiplayerMode)
		{
			for (int listRefresh = 0; listRefresh < this.gc.networkManagerExtra.currentCharacter.Count; listRefresh++)
			{
				this.gc.networkManagerExtra.currentCharacter[listRefresh] = this.gc.networkManagerExtra.nextCharacter[listRefresh];
			}
		}
		// Every player loses the Ghost effect and is added to the dead-agent list before the death
		// screen.
		for (int i = 0; i < this.gc.playerAgentList.Count; i++)
		{
			this.gc.playerAgentList[i].statusEffects.RemoveStatusEffect("Ghost", false);
			this.gc.deadAgentList.Add(this.gc.playerAgentList[i]);
		}
		// ContinuesMode on the host: a suicide before the clock reached zero, or a death on level
		// 1, resets continues to 3 and invalidates the save. Console builds only set loadLevel
		// flags; other builds call saveGame directly.
		if (this.gc.challenges.Contains("ContinuesMode") && this.gc.serverPlayer)
		{
			if ((this.gc.playerAgent.suicided && !this.gc.clock.reachedZero) || this.gc.sessionDataBig.curLevelActual == 1)
			{
				this.gc.sessionData.continues = 3;
				if (!this.gc.consoleVersion)
				{
					this.gc.saveGame.Invalidate(this.gc.multiplayerMode);
				}
				else
				{
					this.gc.loadLevel.mustInvalidateSave = true;
				}
			}
			else
			{
				// Console builds subtract locally and defer the save change. For example,
				// sessionData.continues of 1 gives 0, which falls through to the reset below.
				// Other builds wait until saveGame reports depletedContinue, then read the
				// remaining count.
				if (this.gc.consoleVersion)
				{
					this.gc.loadLevel.mustDepleteContinue = true;
					this.continues = this.gc.sessionData.continues - 1;
				}
				else
				{
					this.gc.saveGame.DepleteContinue();
					while (!this.gc.saveGame.depletedContinue)
					{
						yield return null;
					}
					this.gc.saveGame.depletedContinue = false;
					this.continues = this.gc.saveGame.continuesAfterDepletion;
				}
				// No continues left means the run is over: the count is reset to 3 and the save is
				// invalidated.
				if (this.continues <= 0)
				{
					this.gc.sessionData.continues = 3;
					if (!this.gc.consoleVersion)
					{
						this.gc.saveGame.Invalidate(this.gc.multiplayerMode);
					}
					else
					{
						this.gc.loadLevel.mustInvalidateSave = true;
					}
				}
			}
			// The host publishes its count in setContinues.
			this.setContinues = this.continues;
		}
		else if (!this.gc.consoleVersion)
		{
			this.gc.saveGame.Invalidate(this.gc.multiplayerMode);
		}
		else
		{
			this.gc.loadLevel.mustInvalidateSave = true;
		}
		// A ContinuesMode client asks the host for its continues, then spins until setContinues
		// leaves the -99 sentinel.
		if (this.gc.challenges.Contains("ContinuesMode") && !this.gc.serverPlayer)
		{
			this.gc.playerAgent.objectMult.CallCmdGetContinues();
			while (this.setContinues == -99)
			{
				yield return null;
			}
			this.continues = this.setContinues;
		}
		if (this.gc.menuGUI.demoOver)
		{
			yield return new WaitForSeconds(0.3f * (float)this.addTimeForNotifications);
		}
		// Standard three-round wait for the slot. If the slot was free, it is claimed and followed
		// by a fixed 1-second wait, which uses scaled time.
		if (this.messageOnScreen)
		{
			while (this.messageOnScreen)
			{
				yield return null;
			}
			if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
			{
				yield return new WaitForSeconds(0.2f);
			}
			if (this.messageOnScreen)
			{
				while (this.messageOnScreen)
				{
					yield return null;
				}
				if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
				{
					yield return new WaitForSeconds(0.2f);
				}
				if (this.messageOnScreen)
				{
					while (this.messageOnScreen)
					{
						yield return null;
					}
					if (Time.timeScale != 0f || this.gc.freezeFrame != -1f || this.gc.justEndedFreezeFrame)
					{
						yield return new WaitForSeconds(0.2f);
					}
				}
			}
		}
		else
		{
			this.messageOnScreen = true;
			yield return new WaitForSeconds(1f);
		}
		this.curAnim = "Dead";
		// The banner is reparented under the object named "QuestNotificationBehindHolder", found
		// by name. If that object is missing, Find returns null and .transform throws.
		base.transform.SetParent(GameObject.Find("QuestNotificationBehindHolder").transform);
		this.gc.mainGUI.HideExtraInfoAndMinimap();
		this.textHolder.localPosition = new Vector3(this.textHolder.localPosition.x, -67f, this.textHolder.localPosition.z);
		this.deathSequenceBegan = true;
		// The blocker is turned off for the death screen, while the other banners except
		// LevelStart and LevelFeeling turn it on.
		this.blocker.SetActive(false);
		base.gameObject.SetActive(true);
		this.canvasGroup.alpha = 1f;
		this.myText.gameObject.SetActive(true);
		this.myText2.gameObject.SetActive(false);
		this.rewardText.gameObject.SetActive(false);
		this.itemImage.gameObject.SetActive(false);
		this.itemCountText.gameObject.SetActive(false);
		this.rewardItemText.gameObject.SetActive(false);
		this.rewardPlayerIdentifier.gameObject.SetActive(false);
		// After the final level in a non-demo build, the win text is shown first. The coroutine
		// then waits until something else clears showingWinMessage before showing game-over text.
		if (this.gc.menuGUI.demoOver)
		{
			if (!this.gc.demoMode)
			{
				this.showingWinMessage = true;
				this.myText.text = string.Empty;
				this.extraText.text = string.Empty;
				this.extraTextGamepad1.text = string.Empty;
				this.extraTextGamepad2.text = string.Empty;
				this.animator.Play("QuestNotificationNoAnim", 0, 0f);
				string winText = string.Empty;
				if (this.gc.freeVersion)
				{
					winText = this.gc.nameDB.GetName("CompletedAllLevelsDemo", "Dialogue") + "\n\n" + this.gc.nameDB.GetName("CompletedAllLevelsDemo2", "Dialogue") + "\n\n" + this.gc.nameDB.GetName("CompletedAllLevelsDemo3", "Dialogue");
				}
				else
				{
					winText = this.gc.nameDB.GetName("CompletedAllLevels", "Dialogue") + "\n\n" + this.gc.nameDB.GetName("CompletedAllLevels2", "Dialogue") + "\n\n" + this.gc.nameDB.GetName("CompletedAllLevels3", "Dialogue");
				}
				this.gc.mainGUI.ShowBigMessage(winText, string.Empty, string.Empty, null);
				do
				{
					yield return null;
				}
				while (this.showingWinMessage);
			}
			if (this.gc.demoMode)
			{
				this.myText.text = "Demo Over!\nThanks For Playing!";
			}
			else if (this.gc.freeVersion)
			{
				this.myText.text = "Demo Over!";
			}
			else
			{
				this.myText.text = this.gc.nameDB.GetName("GameOver", "Interface");
			}
		}
		else
		{
			this.myText.text = this.gc.nameDB.GetName("YouDied", "Interface");
			this.gc.sessionDataBig.totalDeaths++;
			this.gc.unlocks.SetPlayerStat("Deaths", this.gc.sessionDataBig.totalDeaths);
			this.gc.sessionDataBig.totalGamesPlayed++;
			this.gc.unlocks.SetPlayerStat("GamesPlayed", this.gc.sessionDataBig.totalGamesPlayed);
		}
		if (this.gc.sessionDataBig.dailyRun)
		{
			this.gc.sessionDataBig.lastDailyRun = this.gc.sessionDataBig.dailyRunSeed;
		}
		// Unlock data is saved after every death, including after the daily-run marker is updated.
		this.gc.unlocks.SaveUnlockData(true);
		// Keyboard prompts are chosen in a fixed order: daily run, demo mode, free version,
		// remaining continues, host, client. For example, a host with 2 continues sees "E -
		// Continue x2" and "Q - Home Base"; a client sees the count and a waiting line with no
		// keys.
		if (this.gc.playerAgent.controllerType == "Keyboard")
		{
			this.extraText.gameObject.SetActive(true);
			this.extraTextGamepad.gameObject.SetActive(false);
			if (this.gc.sessionDataBig.dailyRun)
			{
				this.extraText.text = "E - " + this.gc.nameDB.GetName("TryAgain", "Interface") + "\nQ - " + this.gc.nameDB.GetName("Menu", "Interface");
			}
			else if (this.gc.demoMode)
			{
				this.extraText.text = "\nE - " + this.gc.nameDB.GetName("QuickRestart", "Interface");
			}
			else if (this.gc.freeVersion)
			{
				this.extraText.text = "E - " + this.gc.nameDB.GetName("QuickRestart", "Interface") + "\nQ - " + this.gc.nameDB.GetName("HomeBase", "Interface") + " (" + this.gc.nameDB.GetName("SteamOnlyShort", "Interface") + ")";
			}
			else if (this.continues > 0)
			{
				if (this.gc.serverPlayer)
				{
					this.extraText.text = string.Concat(new object[]
					{
						"E - ",
						this.gc.nameDB.GetName("Continue", "Interface"),
						" x",
						this.continues,
						"\nQ - ",
						this.gc.nameDB.GetName("HomeBase", "Interface")
					});
				}
				else
				{
					this.extraText.text = string.Concat(new object[]
					{
						this.gc.nameDB.GetName("Continue", "Interface"),
						" x",
						this.continues,
						"\n",
						this.gc.nameDB.GetName("WaitingForHost", "Interface")
					});
				}
			}
			else if (this.gc.serverPlayer)
			{
				this.extraText.text = string.Concat(new string[]
				{
					"E - ",
					this.gc.nameDB.GetName("QuickRestart", "Interface"),
					"\nQ - ",
					this.gc.nameDB.GetName("HomeBase", "Interface")
				});
			}
			else
			{
				this.extraText.text = "E - " + this.gc.nameDB.GetName("QuickRestart", "Interface");
			}
		}
		else
		{
			this.extraText.gameObject.SetActive(false);
			this.extraTextGamepad.gameObject.SetActive(true);
			if (this.gc.sessionDataBig.dailyRun)
			{
				this.extraTextGamepad1.text = this.gc.nameDB.GetName("TryAgain", "Interface");
			}
			else if (this.gc.demoMode)
			{
				this.extraTextGamepad1.text = string.Empty;
			}
			else if (this.continues > 0)
			{
				if (this.gc.serverPlayer)
				{
					this.extraTextGamepad1.text = this.gc.nameDB.GetName("Continue", "Interface") + " x" + this.continues;
				}
				else
				{
					this.extraTextGamepad1.text = string.Empty;
					this.extraText.gameObject.SetActive(true);
					this.extraText.text = string.Concat(new object[]
					{
						this.gc.nameDB.GetName("Continue", "Interface"),
						" x",
						this.continues,
						"\n",
						this.gc.nameDB.GetName("WaitingForHost", "Interface")
					});
					this.extraTextGamepadImage1.gameObject.SetActive(false);
				}
			}
			else
			{
				this.extraTextGamepad1.text = this.gc.nameDB.GetName("QuickRestart", "Interface");
			}
			// The second label follows its own priority order. Client with continues, then daily
			// run, then demo, then free version, then host. A client without continues also hides
			// the second icon.
			if (!this.gc.serverPlayer && this.continues > 0)
			{
				this.extraTextGamepad2.text = string.Empty;
				this.extraTextGamepadImage2.gameObject.SetActive(false);
			}
			else if (this.gc.sessionDataBig.dailyRun)
			{
				this.extraTextGamepad2.text = this.gc.nameDB.GetName("Menu", "Interface");
			}
			else if (this.gc.demoMode)
			{
				this.extraTextGamepad2.text = this.gc.nameDB.GetName("RestartDemoButton", "Interface");
			}
			else if (this.gc.freeVersion)
			{
				this.extraTextGamepad2.text = this.gc.nameDB.GetName("HomeBase", "Interface") + " (" + this.gc.nameDB.GetName("SteamOnlyShort", "Interface") + ")";
			}
			else if (this.gc.serverPlayer)
			{
				this.extraTextGamepad2.text = this.gc.nameDB.GetName("HomeBase", "Interface");
			}
			else
			{
				this.extraTextGamepad2.text = string.Empty;
				this.extraTextGamepadImage2.gameObject.SetActive(false);
			}
			// The first prompt shows the A button icon. The second shows Y on Switch and X
			// elsewhere. Demo mode hides the first icon and moves the A icon next to the second
			// label.
			this.extraTextGamepadImage1.sprite = this.gc.playerControl.buttonA;
			if (this.gc.switchVersion)
			{
				this.extraTextGamepadImage2.sprite = this.gc.playerControl.buttonY;
			}
			else
			{
				this.extraTextGamepadImage2.sprite = this.gc.playerControl.buttonX;
			}
			if (this.gc.demoMode)
			{
				this.extraTextGamepadImage1.gameObject.SetActive(false);
				this.extraTextGamepadImage2.sprite = this.gc.playerControl.buttonA;
			}
		}
		// Root motion is switched on before the death animation plays.
		this.animator.applyRootMotion = true;
		this.animator.Play("QuestNotificationDead1", 0, 0f);
		yield break;
	}

	/// <summary>
	/// The slot is claimed without waiting. After 0.5 seconds, the two lines are read as
	/// "LevelFeeling" + levelFeeling + "1" and + "2" from the Description category. Time is not
	/// frozen, and showingLevelFeeling tells AnimationCompleted to start the feeling script
	/// afterwards.
	/// </summary>
	public IEnumerator LevelFeeling()
	{
		this.messageOnScreen = true;
		this.showingLevelFeeling = true;
		yield return new WaitForSeconds(0.5f);
		base.gameObject.SetActive(true);
		this.canvasGroup.alpha = 1f;
		this.myText2.gameObject.SetActive(true);
		this.myText.text = this.gc.nameDB.GetName("LevelFeeling" + this.gc.levelFeeling + "1", "Description");
		this.myText2.text = this.gc.nameDB.GetName("LevelFeeling" + this.gc.levelFeeling + "2", "Description");
		this.textHolder.localPosition = new Vector3(this.textHolder.localPosition.x, -67f, this.textHolder.localPosition.z);
		this.rewardText.gameObject.SetActive(false);
		this.itemImage.gameObject.SetActive(false);
		this.itemCountText.gameObject.SetActive(false);
		this.rewardItemText.gameObject.SetActive(false);
		this.rewardPlayerIdentifier.gameObject.SetActive(false);
		this.extraText.gameObject.SetActive(false);
		this.extraTextGamepad.gameObject.SetActive(false);
		this.blocker.SetActive(false);
		this.gc.audioHandler.Play(this.gc.playerAgent, "LevelWarning");
		this.animator.Play("LevelFeeling", 0, 0f);
		yield break;
	}

	/// <summary>
	/// Decides what follows a finished banner. During a level transition the banner is just reset
	/// and hidden. Otherwise a pending floor-complete (host only) or the first level-start
	/// follow-up is chained in. Failing both, the slot is released and input, time scale and sounds
	/// are restored.
	/// </summary>
	public void AnimationCompleted()
	{
		if (this.gc.levelTransitioning)
		{
			this.ResetElements();
			base.gameObject.SetActive(false);
			return;
		}
		// Cleared first so no further button press can complete this same banner again.
		this.canStopAnim = false;
		if (this.gc.levelType != "Tutorial")
		{
			this.ResetElements();
		}
		if (this.gc.quests.floorComplete && !this.showedFloorComplete && this.gc.levelType != "Tutorial" && this.gc.serverPlayer)
		{
			this.showedFloorComplete = true;
			this.messageOnScreen = false;
			base.gameObject.SetActive(true);
			base.StartCoroutine(this.gc.mainGUI.questNotification.FloorComplete());
		}
		else if (!this.showedLevelStart && this.gc.levelType != "Tutorial")
		{
			this.showedLevelStart = true;
			this.messageOnScreen = false;
			// After the first banner of a level, LevelFeeling is chained when a feeling is set.
			// Otherwise the banner is hidden, unless FadeOut is still running.
			if (this.gc.levelFeeling != string.Empty && this.gc.levelFeeling != null)
			{
				base.StartCoroutine(this.gc.mainGUI.questNotification.LevelFeeling());
			}
			else
			{
				this.blocker.SetActive(false);
				if (!this.fadingOut)
				{
					base.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			this.messageOnScreen = false;
			if (!this.gc.finishedLevel)
			{
				// Gameplay buttons are unlocked unless the level is already finished.
				this.gc.playerControl.SetCantPressGameplayButtons("All", 0, 0);
			}
			// Time is restored only if it was frozen and this was not the level-feeling banner.
			// The special case restores 0 while a real menu is open, and the chosen scale
			// otherwise. Single-player with slowMotionMenus, before the level ends, uses 0.2. All
			// other cases use the player's chosen scale.
			if (Time.timeScale == 0f && !this.showingLevelFeeling)
			{
				if (this.gc.mainGUI.CanSpeedUpSpecialCase())
				{
					if (this.gc.menuGUI.onMenuReal)
					{
						this.gc.mainTimeScale = 0f;
					}
					else
					{
						this.gc.mainTimeScale = this.gc.selectedTimeScale;
					}
				}
				else if (!this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode && this.gc.sessionDataBig.slowMotionMenus && !this.gc.finishedLevel)
				{
					this.gc.mainTimeScale = 0.2f;
				}
				else
				{
					this.gc.mainTimeScale = this.gc.selectedTimeScale;
				}
				this.gc.audioHandler.UnPauseAllSounds();
			}
			this.blocker.SetActive(false);
			if (!this.fadingOut)
			{
				base.gameObject.SetActive(false);
			}
			if (this.gc.levelType == "Tutorial")
			{
				this.gc.tutorial.CompleteMission();
			}
			if (this.showingLevelFeeling)
			{
				this.gc.levelFeelingsScript.startFeeling = true;
				this.showingLevelFeeling = false;
			}
			// Time.timeScale is also set directly and freezeFrame is reset to -1 whenever time is
			// still zero at this point.
			if (Time.timeScale == 0f)
			{
				Time.timeScale = this.gc.selectedTimeScale;
				this.gc.freezeFrame = -1f;
			}
			// Shows the big-quest win text armed by Unlock, once.
			if (this.showingBigQuestCompleteMessage && !this.showedBigQuestCompleteMessage)
			{
				string winText = this.gc.nameDB.GetName("CompletedBigQuest", "Dialogue") + "\n\n" + this.gc.nameDB.GetName("CompletedBigQuest2", "Dialogue") + "\n\n" + this.gc.nameDB.GetName("CompletedBigQuest3", "Dialogue");
				this.gc.mainGUI.ShowBigMessage(winText, string.Empty, string.Empty, null);
				this.showedBigQuestCompleteMessage = true;
			}
			// On console, unlock data is saved after an unlock banner closes, unless the level is
			// finished.
			if (this.curAnim == "Unlock" && !this.gc.finishedLevel && this.gc.consoleVersion)
			{
				this.gc.unlocks.SaveUnlockData();
			}
		}
	}

	/// <summary>
	/// Unless in arcade mode, the stats screen opens for each local player: two in co-op, three or
	/// four in four-player depending on threePlayer. deathAnimationComplete is set only after
	/// player one's interface animation ends.
	/// </summary>
	public void DeathAnimationCompleted()
	{
		if (!this.gc.arcadeMode)
		{
			this.gc.playerAgent.mainGUI.ShowStatsScreen();
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				this.gc.playerAgent2.mainGUI.ShowStatsScreen();
				if (this.gc.fourPlayerMode)
				{
					this.gc.playerAgent3.mainGUI.ShowStatsScreen();
					if (!this.gc.sessionDataBig.threePlayer)
					{
						this.gc.playerAgent4.mainGUI.ShowStatsScreen();
					}
				}
			}
		}
		base.StartCoroutine(this.WaitForStatsScreenAnim());
	}

	/// <summary>
	/// Waits at least one frame, then until player one's interface animation stops, before marking
	/// the death sequence complete. Only mainGUI is polled.
	/// </summary>
	private IEnumerator WaitForStatsScreenAnim()
	{
		do
		{
			yield return null;
		}
		while (this.gc.mainGUI.interfaceAnimPlaying);
		this.deathAnimationComplete = true;
		yield break;
	}

	/// <summary>
	/// Enables button dismissal in Update.
	/// </summary>
	public void SetCanStopAnim()
	{
		this.canStopAnim = true;
	}

	/// <summary>
	/// Restores the child positions captured in Awake. The text holder itself is not touched, since
	/// each banner sets it explicitly.
	/// </summary>
	public void ResetElements()
	{
		this.myText.transform.localPosition = this.myTextPosition;
		this.myText2.transform.localPosition = this.myText2Position;
		this.itemImage.transform.localPosition = this.itemImagePosition;
		this.itemCountText.transform.localPosition = this.itemCountTextPosition;
		this.rewardText.transform.localPosition = this.rewardTextPosition;
		this.rewardItemText.transform.localPosition = this.rewardItemTextPosition;
		this.rewardPlayerIdentifier.transform.localPosition = this.rewardPlayerIdentifierPosition;
		this.extraText.transform.localPosition = this.extraTextPosition;
		this.extraTextGamepad1.transform.localPosition = this.extraTextGamepad1Position;
		this.extraTextGamepad2.transform.localPosition = this.extraTextGamepad2Position;
		this.extraTextGamepadImage1.transform.localPosition = this.extraTextGamepadImage1Position;
		this.extraTextGamepadImage2.transform.localPosition = this.extraTextGamepadImage2Position;
	}

	/// <summary>
	/// Fades the banner by about 0.2 alpha per 1/60 of a real second. Dividing by timeScale cancels
	/// the scaling of deltaTime: at scale 0.2 and a 60 fps frame, 0.2 × (0.2/60) × 60 × 5 = 0.2. At
	/// scale 0 the loop keeps yielding without fading.
	/// </summary>
	private IEnumerator FadeOut()
	{
		this.fadingOut = true;
		while (this.canvasGroup.alpha > 0f && this.fadingOut)
		{
			if (Time.timeScale != 0f)
			{
				this.canvasGroup.alpha -= 0.2f * Time.deltaTime * 60f * (1f / Time.timeScale);
			}
			yield return null;
		}
		// The object is hidden only if no new banner has claimed the slot in the meantime. Alpha
		// is restored to 1 so the next banner is visible.
		if (!this.messageOnScreen)
		{
			base.gameObject.SetActive(false);
		}
		this.canvasGroup.alpha = 1f;
		this.fadingOut = false;
		yield break;
	}

	private void Update()
	{
		// Timer for AddQuestNotification messages. It only hides the object when it crosses zero
		// while counting down.
		if (this.textTimer > 0f)
		{
			this.textTimer -= Time.deltaTime;
			if (this.textTimer <= 0f)
			{
				base.gameObject.SetActive(false);
			}
		}
		// Dismissal is checked while a banner allows it, except for unlock banners. Player one may
		// press cancel, interact or attack, plus special ability on keyboard. Other local players
		// may press cancel, interact or attack.
		if (this.canStopAnim && this.curAnim != "Unlock")
		{
			bool buttonPressed = false;
			if (this.gc.playerControl.rewiredPlayer[0].GetButtonDown(this.gc.playerControl.cancelStr[0]) || this.gc.playerControl.rewiredPlayer[0].GetButtonDown(this.gc.playerControl.interactStr[0]) || this.gc.playerControl.rewiredPlayer[0].GetButtonDown(this.gc.playerControl.attackStr[0]) || (this.gc.playerAgent.controllerType == "Keyboard" && this.gc.playerControl.rewiredPlayer[0].GetButtonDown(this.gc.playerControl.specialAbilityStr[0])))
			{
				buttonPressed = true;
			}
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				if (this.gc.playerControl.rewiredPlayer[1].GetButtonDown(this.gc.playerControl.cancelStr[1]) || this.gc.playerControl.rewiredPlayer[1].GetButtonDown(this.gc.playerControl.interactStr[1]) || this.gc.playerControl.rewiredPlayer[1].GetButtonDown(this.gc.playerControl.attackStr[1]))
				{
					buttonPressed = true;
				}
				if (this.gc.fourPlayerMode)
				{
					if (this.gc.playerControl.rewiredPlayer[2].GetButtonDown(this.gc.playerControl.cancelStr[2]) || this.gc.playerControl.rewiredPlayer[2].GetButtonDown(this.gc.playerControl.interactStr[2]) || this.gc.playerControl.rewiredPlayer[2].GetButtonDown(this.gc.playerControl.attackStr[2]))
					{
						buttonPressed = true;
					}
					if (this.gc.playerControl.rewiredPlayer[3].GetButtonDown(this.gc.playerControl.cancelStr[3]) || this.gc.playerControl.rewiredPlayer[3].GetButtonDown(this.gc.playerControl.interactStr[3]) || this.gc.playerControl.rewiredPlayer[3].GetButtonDown(this.gc.playerControl.attackStr[3]))
					{
						buttonPressed = true;
					}
				}
			}
			if (buttonPressed)
			{
				// If a floor-complete banner is still owed, this banner is hidden at once, because
				// AnimationCompleted reactivates the object and chains it. Otherwise FadeOut
				// starts. It runs up to its first yield before AnimationCompleted is called, so
				// fadingOut is already true there and the object stays active.
				if (this.gc.quests.floorComplete && !this.showedFloorComplete && this.gc.levelType != "Tutorial")
				{
					base.gameObject.SetActive(false);
				}
				else
				{
					base.StartCoroutine(this.FadeOut());
				}
				this.AnimationCompleted();
				// The interact flag is set only for the player who pressed interact. The attack
				// flag is set on every active local player's inventory interface, whichever button
				// was used.
				if (this.gc.playerControl.rewiredPlayer[0].GetButtonDown(this.gc.playerControl.interactStr[0]))
				{
					this.gc.mainGUI.invInterface.justPressedInteract = true;
				}
				this.gc.mainGUI.invInterface.justPressedAttackOnInterface = true;
				if (this.gc.coopMode || this.gc.fourPlayerMode)
				{
					if (this.gc.playerControl.rewiredPlayer[1].GetButtonDown(this.gc.playerControl.interactStr[1]))
					{
						this.gc.mainGUI2.invInterface.justPressedInteract = true;
					}
					this.gc.mainGUI2.invInterface.justPressedAttackOnInterface = true;
					if (this.gc.fourPlayerMode)
					{
						if (this.gc.playerControl.rewiredPlayer[2].GetButtonDown(this.gc.playerControl.interactStr[2]))
						{
							this.gc.mainGUI3.invInterface.justPressedInteract = true;
						}
						this.gc.mainGUI3.invInterface.justPressedAttackOnInterface = true;
						if (this.gc.playerControl.rewiredPlayer[3].GetButtonDown(this.gc.playerControl.interactStr[3]))
						{
							this.gc.mainGUI4.invInterface.justPressedInteract = true;
						}
						this.gc.mainGUI4.invInterface.justPressedAttackOnInterface = true;
					}
				}
			}
		}
	}
}
