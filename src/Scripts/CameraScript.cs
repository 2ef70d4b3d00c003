/*
 * Drives one tk2d camera, either a single player's view or the shared group view. Each frame it
 * places an invisible helper on a chosen point: the player, an interaction target, an open chest,
 * the group centre or a gamepad aim point. It then eases the camera's container toward that point
 * and eases the zoom toward zoomLevel. The shared camera's instance also decides when co-op or
 * four-player games split into per-player viewports or merge back. To do that it toggles the split
 * camera objects, reassigns each agent's agentCamera and moves world-space GUI onto per-player
 * layers through ChangeLayers. Setup takes two calls in order: RealAwake finds components, helpers
 * and viewport rects by object name, then RealStart, which needs bumpHelper from RealAwake, links
 * the sibling camera scripts.
 */
using Light2D;
using Rewired;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

// Token: 0x02000024 RID: 36
public partial class CameraScript : MonoBehaviour
{
	/// <summary>
	/// Cached from the GameController singleton in both Awake and RealAwake. Almost every method
	/// dereferences it, and ChangeLayers returns early while it is still null.
	/// </summary>
	private GameController gc;
	public Movement movement;
	public MainGUI mainGUI;
	public WorldSpaceGUI worldSpaceGUI;
	/// <summary>
	/// Script of the shared full-screen camera, found by RealStart as the first child of
	/// CameraContainer. The S1 to S4 fields are the split-screen camera scripts and are looked up
	/// only in co-op or four-player games.
	/// </summary>
	public CameraScript cameraScript;
	public CameraScript cameraScriptS1;
	public CameraScript cameraScriptS2;
	public CameraScript cameraScriptS3;
	public CameraScript cameraScriptS4;
	/// <summary>
	/// Point the container eases toward each frame in Update. RealAwake fills cameraHelper with the
	/// helper whose name matches this camera's own name, so each camera steers by its own helper.
	/// </summary>
	public GameObject cameraHelper;
	public GameObject cameraHelperS1;
	public GameObject cameraHelperS2;
	public GameObject cameraHelperS3;
	public GameObject cameraHelperS4;
	/// <summary>
	/// Scratch object for screen bumps. Update puts it on the container, turns it along the bumping
	/// agent's aim and pushes it backwards to find the bumped container position.
	/// </summary>
	public GameObject bumpHelper;
	public GameObject bumpHelperS1;
	public GameObject bumpHelperS2;
	public GameObject bumpHelperS3;
	public GameObject bumpHelperS4;
	/// <summary>
	/// Agent this camera follows. It stays null on CameraS2 outside co-op and four-player, and on
	/// CameraS3 and S4 outside four-player, so Update returns at once on those cameras.
	/// </summary>
	public Agent playerAgent;
	public GameObject otherObject;
	public Movement cameraHelperMovement;
	public Movement bumpHelperMovement;
	public Camera originalCamera;
	public tk2dCamera actualCamera;
	public tk2dCamera worldSpaceCamera;
	public Transform containerTr;
	public Transform tr;
	/// <summary>
	/// Child of the container used only as a scratch transform by ScreenShake, which turns a random
	/// angle into a unit offset with it.
	/// </summary>
	public Transform shakeHelper;
	public GameObject go;
	public Image dividerImage;
	public Image dividerImage2;
	public Image player4Blocker;
	public Transform targetTr;
	public Movement targetMovement;
	/// <summary>
	/// Set by Targeter and cleared by RevertTarget. While it is false, Update uses the plain
	/// helper-follow lerp instead of the gamepad aim lerp.
	/// </summary>
	public bool followTarget;
	public LightingSystem lightingSystem;
	public AudioListener audioListener;
	/// <summary>
	/// Seconds of faster following. Update counts it down by deltaTime, and while it is positive
	/// the container lerps at 0.1 per 60 Hz frame instead of the configured speed.
	/// </summary>
	public float fastLerpTime;
	/// <summary>
	/// Set while the free-aim cursor is being moved. When the stick is released outside free aim,
	/// Targeter clears it once and calls RevertTarget so the reticle snaps back to the player.
	/// </summary>
	public bool justTargetedWithGamepad;
	/// <summary>
	/// Per-player flags meaning the reticle sits within 1 unit of its player. Targeter uses them to
	/// hide the throw marker and to decide whether a released reticle fades or vanishes. RealAwake
	/// sets them all to true.
	/// </summary>
	public bool targetHome1;
	public bool targetHome2;
	public bool targetHome3;
	public bool targetHome4;
	/// <summary>
	/// Goal zoom that Update eases actualCamera.ZoomFactor toward. The orthographic size becomes
	/// 5.4 divided by the zoom, so 0.9 gives 6 world units and 0.6 gives 9.
	/// </summary>
	public float zoomLevel;
	public float cameraOffset;
	/// <summary>
	/// Cap in world units on how far the helper leans toward the mouse or an interaction object.
	/// RealAwake sets it to 2, and split cameras double it for far interactions.
	/// </summary>
	private int cameraMaxDist;
	public float cameraSpeed;
	/// <summary>
	/// Fraction of the remaining zoom gap closed per 60 Hz frame. It is 0.05 on the shared camera
	/// in co-op or four-player once the level has run 1.5 s, and 0.1 otherwise.
	/// </summary>
	public float zoomSpeed;
	/// <summary>
	/// Generation counter for ScreenShake. Each run takes a new number, and an older loop whose
	/// number no longer matches stops, so only the newest shake moves the camera.
	/// </summary>
	public int shakeNum;
	/// <summary>
	/// Multiplies how fast shakeTime runs down. At 1 a shake lasts its given number of real
	/// seconds.
	/// </summary>
	public float decreaseFactor = 1f;
	/// <summary>
	/// Set to true once RealStart has run.
	/// </summary>
	private bool realStarted;
	/// <summary>
	/// Seconds left on the current shake. It also scales the offset, so the shake shrinks as it
	/// ends. StartScreenShake reads it to drop short shakes while a strong one is still running.
	/// </summary>
	public float shakeTime;
	/// <summary>
	/// Bump state written by StartScreenBump and consumed by Update. bumpTime is in seconds,
	/// bumpAmount is in hundredths of a unit pushed against the aim, and bumpAgent is the agent
	/// whose aim sets that direction.
	/// </summary>
	private float bumpTime;
	private bool bumping;
	private int bumpAmount;
	private Agent bumpAgent;

	/// <summary>
	/// Health bar and buff display positions captured the first time ChangeInterfaceSizes runs, so
	/// the full-screen layout can be restored after the split layout moved them. A zero value in
	/// slot 1 means nothing has been captured yet.
	/// </summary>
	public Vector3 originalHealthBarPos1 = Vector3.zero;
	public Vector3 originalHealthBarPos2 = Vector3.zero;
	public Vector3 originalHealthBarPos3 = Vector3.zero;
	public Vector3 originalHealthBarPos4 = Vector3.zero;
	public Vector3 originalBuffDisplayPos1 = Vector3.zero;
	public Vector3 originalBuffDisplayPos2 = Vector3.zero;
	public Vector3 originalBuffDisplayPos3 = Vector3.zero;
	public Vector3 originalBuffDisplayPos4 = Vector3.zero;
	/// <summary>
	/// Point the gamepad camera eases toward during free-aim targeting. Targeter sets it between
	/// the player and the reticle, or to the thrown-item preview position.
	/// </summary>
	public Vector3 targetHelperItemPos;
	/// <summary>
	/// Copied from the camera transform's world position at the end of every Update.
	/// </summary>
	public Vector3 curPosition;

	// Token: 0x06000162 RID: 354 RVA: 0x0000CD61 File Offset: 0x0000B161
	private void Awake()
	{
		// Only caches the controller. The real setup is done by RealAwake and then RealStart,
		// which must be called separately and in that order.
		this.gc = GameController.gameController;
    }

	// Token: 0x06000163 RID: 355 RVA: 0x0000CD70 File Offset: 0x0000B170
	public void RealAwake()
	{
		this.gc = GameController.gameController;
        // The container is the parent object and is what Update moves to follow the player. This
        // object's own local position carries shake offsets and is zeroed again after a bump.
        this.containerTr = base.transform.parent.transform;
        this.movement = base.GetComponent<Movement>();
		this.actualCamera = base.GetComponent<tk2dCamera>();
		// The second child holds a second tk2d camera for world-space GUI. Its viewport rect is
		// set here and its ZoomFactor in Update, both equal to actualCamera's.
		this.worldSpaceCamera = base.transform.GetChild(1).GetComponent<tk2dCamera>();
		this.originalCamera = base.GetComponent<Camera>();
		this.shakeHelper = this.containerTr.Find("ShakeHelper").transform;
		// The two dividers and the fourth-quadrant blocker are found by scene-wide name and start
		// hidden. Update shows them when the screen splits and hides them when it merges.
		this.dividerImage = GameObject.Find("Divider").GetComponent<Image>();
		this.dividerImage2 = GameObject.Find("Divider2").GetComponent<Image>();
		this.player4Blocker = GameObject.Find("Player4Blocker").GetComponent<Image>();
		this.audioListener = base.GetComponent<AudioListener>();
		this.dividerImage.enabled = false;
		this.dividerImage2.enabled = false;
		this.player4Blocker.enabled = false;
		this.targetHome1 = true;
		this.targetHome2 = true;
		this.targetHome3 = true;
		this.targetHome4 = true;
        // Defaults applied before the per-name branches. Split cameras may lower zoomLevel and
        // ZoomFactor below these values.
        zoomLevel = 1f;
		cameraOffset = 0f;
        cameraMaxDist = 2;
		cameraSpeed = 0.1f;
		// In multiplayer the shared camera zooms at half speed, 0.05. The split cameras named
		// CameraS1 to S4, and every camera in single-player, use 0.1.
		if (gc.coopMode || gc.fourPlayerMode)
		{
            if (gameObject.name != "CameraS1" && gameObject.name != "CameraS2" && gameObject.name != "CameraS3" && gameObject.name != "CameraS4")
            {
                zoomSpeed = 0.05f;
            }
			else zoomSpeed = 0.1f;
		}
		else
		{
			zoomSpeed = 0.1f;
		}
		// Setup is chosen by this object's name. "Camera" is the shared view: it becomes
		// agentCamera for every player, including player 4 unless the session is three-player.
		if (base.name == "Camera")
		{
			this.cameraHelper = base.transform.parent.transform.parent.transform.Find("CameraHelper").gameObject;
			this.bumpHelper = base.transform.parent.transform.parent.transform.Find("CameraBumpHelper").gameObject;
			this.playerAgent = gc.playerAgent;
			gc.playerAgent.agentCamera = this;
			if (gc.coopMode || gc.fourPlayerMode)
			{
				gc.playerAgent2.agentCamera = this;
				if (gc.fourPlayerMode)
				{
					gc.playerAgent3.agentCamera = this;
					if (!gc.sessionDataBig.threePlayer)
					{
						gc.playerAgent4.agentCamera = this;
					}
				}
			}
			// The shared camera borrows player 1's Target1 transform, so its targetMovement
			// belongs to player 1.
			this.targetTr = base.transform.parent.transform.parent.transform.Find("Target1").transform;
			this.targetMovement = this.targetTr.GetComponent<Movement>();
		}
		else if (base.name == "CameraS1")
		{
			this.cameraHelper = base.transform.parent.transform.parent.transform.Find("CameraHelperS1").gameObject;
			this.bumpHelper = base.transform.parent.transform.parent.transform.Find("CameraBumpHelperS1").gameObject;
			this.playerAgent = gc.playerAgent;
            // A split camera claims its player only while its GameObject is active, so an inactive
            // split camera does not take the agent away from the shared camera.
            if (base.gameObject.activeSelf)
            {
                playerAgent.agentCamera = this;
            }
            // Zoom is set here only when the session's mode for this game type is not "Split". For
            // example, co-op in "FullAndSplit" starts this camera at 0.8 and four-player at 0.6,
            // while a pure "Split" session keeps 1.
            if (!gc.coopMode || !(gc.sessionDataBig.splitScreenMode == "Split"))
			{
                if (!gc.fourPlayerMode || !(gc.sessionDataBig.splitScreenModeFourPlayer == "Split"))
				{
                    if (gc.coopMode)
					{
						zoomLevel = 0.8f;
						actualCamera.ZoomFactor = 0.8f;
					}
					else if (gc.fourPlayerMode)
					{
						zoomLevel = 0.6f;
						actualCamera.ZoomFactor = 0.6f;
					}
				}
			}
			this.targetTr = base.transform.parent.transform.parent.transform.Find("Target1").transform;
			this.targetMovement = this.targetTr.GetComponent<Movement>();
			if (gc.fourPlayerMode)
			{
				// Four-player viewports are quarters 0.495 wide and high, leaving a 0.01 gap
				// between 0.495 and 0.505. Player 1 takes the top-left quarter, since viewport y
				// 0.505 is the upper half.
				Rect rect = this.actualCamera.CameraSettings.rect;
				rect.x = 0f;
				rect.y = 0.505f;
				rect.width = 0.495f;
				rect.height = 0.495f;
				this.actualCamera.CameraSettings.rect = rect;
				this.worldSpaceCamera.CameraSettings.rect = rect;
			}
			else
			{
				// In two-player split, S1 takes the full-height left half, from x 0 to 0.495.
				Rect rect2 = this.actualCamera.CameraSettings.rect;
                rect2.x = 0f;
				rect2.y = 0f;
				rect2.width = 0.495f;
				rect2.height = 1f;
				this.actualCamera.CameraSettings.rect = rect2;
				this.worldSpaceCamera.CameraSettings.rect = rect2;
			}
		}
		else if (base.name == "CameraS2")
		{
			// CameraS2 is set up only in co-op or four-player games. It gets the right half of the
			// screen, or the top-right quarter in four-player.
			if (gc.coopMode || gc.fourPlayerMode)
			{
				this.cameraHelper = base.transform.parent.transform.parent.transform.Find("CameraHelperS2").gameObject;
				this.bumpHelper = base.transform.parent.transform.parent.transform.Find("CameraBumpHelperS2").gameObject;
				this.playerAgent = gc.playerAgent2;
                if (base.gameObject.activeSelf)
                {
                    playerAgent.agentCamera = this;
                }
                if (!gc.coopMode || !(gc.sessionDataBig.splitScreenMode == "Split"))
				{
					if (!gc.fourPlayerMode || !(gc.sessionDataBig.splitScreenModeFourPlayer == "Split"))
					{
						if (gc.coopMode)
						{
							zoomLevel = 0.8f;
							actualCamera.ZoomFactor = 0.8f;
						}
						else if (gc.fourPlayerMode)
						{
							zoomLevel = 0.6f;
							actualCamera.ZoomFactor = 0.6f;
						}
					}
				}
				this.targetTr = base.transform.parent.transform.parent.transform.Find("Target2").transform;
				this.targetMovement = this.targetTr.GetComponent<Movement>();
				if (gc.fourPlayerMode)
				{
					Rect rect3 = this.actualCamera.CameraSettings.rect;
					rect3.x = 0.505f;
					rect3.y = 0.505f;
					rect3.width = 0.495f;
					rect3.height = 0.495f;
					this.actualCamera.CameraSettings.rect = rect3;
					this.worldSpaceCamera.CameraSettings.rect = rect3;
				}
				else
				{
					Rect rect4 = this.actualCamera.CameraSettings.rect;
					rect4.x = 0.505f;
					rect4.y = 0f;
					rect4.width = 0.495f;
					rect4.height = 1f;
					this.actualCamera.CameraSettings.rect = rect4;
					this.worldSpaceCamera.CameraSettings.rect = rect4;
				}
			}
		}
		else if (base.name == "CameraS3" && gc.fourPlayerMode)
		{
			this.cameraHelper = base.transform.parent.transform.parent.transform.Find("CameraHelperS3").gameObject;
			this.bumpHelper = base.transform.parent.transform.parent.transform.Find("CameraBumpHelperS3").gameObject;
			this.playerAgent = gc.playerAgent3;
            if (base.gameObject.activeSelf)
            {
                playerAgent.agentCamera = this;
            }
            if (!gc.coopMode || !(gc.sessionDataBig.splitScreenMode == "Split"))
			{
				if (!gc.fourPlayerMode || !(gc.sessionDataBig.splitScreenModeFourPlayer == "Split"))
				{
					if (gc.coopMode)
					{
						zoomLevel = 0.8f;
						actualCamera.ZoomFactor = 0.8f;
					}
					else if (gc.fourPlayerMode)
					{
						zoomLevel = 0.6f;
						actualCamera.ZoomFactor = 0.6f;
					}
				}
			}
			this.targetTr = base.transform.parent.transform.parent.transform.Find("Target3").transform;
			this.targetMovement = this.targetTr.GetComponent<Movement>();
			Rect rect5 = this.actualCamera.CameraSettings.rect;
            rect5.x = 0f;
            rect5.y = 0f;
			rect5.width = 0.495f;
			rect5.height = 0.495f;
			this.actualCamera.CameraSettings.rect = rect5;
			this.worldSpaceCamera.CameraSettings.rect = rect5;
		}
		else if (base.name == "CameraS4" && gc.fourPlayerMode)
		{
			this.cameraHelper = base.transform.parent.transform.parent.transform.Find("CameraHelperS4").gameObject;
			this.bumpHelper = base.transform.parent.transform.parent.transform.Find("CameraBumpHelperS4").gameObject;
			this.playerAgent = gc.playerAgent4;
            if (base.gameObject.activeSelf)
            {
                playerAgent.agentCamera = this;
            }
            if (!gc.coopMode || !(gc.sessionDataBig.splitScreenMode == "Split"))
			{
				if (!gc.fourPlayerMode || !(gc.sessionDataBig.splitScreenModeFourPlayer == "Split"))
				{
					if (gc.coopMode)
					{
						zoomLevel = 0.8f;
						actualCamera.ZoomFactor = 0.8f;
					}
					else if (gc.fourPlayerMode)
					{
						zoomLevel = 0.6f;
						actualCamera.ZoomFactor = 0.6f;
					}
				}
			}
			this.targetTr = base.transform.parent.transform.parent.transform.Find("Target4").transform;
			this.targetMovement = this.targetTr.GetComponent<Movement>();
			Rect rect6 = this.actualCamera.CameraSettings.rect;
			rect6.x = 0.505f;
			rect6.y = 0f;
			rect6.width = 0.495f;
			rect6.height = 0.495f;
			this.actualCamera.CameraSettings.rect = rect6;
			this.worldSpaceCamera.CameraSettings.rect = rect6;
		}
		// Shared by all branches. It takes the helper's Movement, which Targeter and Update use
		// every frame, then applies the current lighting setting to this camera.
		this.cameraHelperMovement = this.cameraHelper.GetComponent<Movement>();
		this.lightingSystem = base.GetComponent<LightingSystem>();
		this.SetLighting();
    }

	// Token: 0x06000164 RID: 356 RVA: 0x0000D998 File Offset: 0x0000BD98
	public void RealAwakeB()
	{
		// Repeats only the player-linking part of RealAwake. It reads gc's current player agents
		// and points their agentCamera at this camera, without redoing the lookups, zoom or
		// viewport layout.
		if (base.name == "Camera")
		{
			this.playerAgent = this.gc.playerAgent;
			this.gc.playerAgent.agentCamera = this;
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				// As in RealAwake, the shared camera takes players 2 to 4 only in the modes where
				// they exist; player 4 is skipped for three-player sessions.
				this.gc.playerAgent2.agentCamera = this;
				if (this.gc.fourPlayerMode)
				{
					this.gc.playerAgent3.agentCamera = this;
					if (!this.gc.sessionDataBig.threePlayer)
					{
						this.gc.playerAgent4.agentCamera = this;
					}
				}
			}
		}
		else if (base.name == "CameraS1")
		{
			this.playerAgent = this.gc.playerAgent;
            if (base.gameObject.activeSelf)
            {
                playerAgent.agentCamera = this;
            }
        }
		else if (base.name == "CameraS2")
		{
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				this.playerAgent = this.gc.playerAgent2;
                if (base.gameObject.activeSelf)
                {
                    playerAgent.agentCamera = this;
                }
            }
        }
		else if (base.name == "CameraS3" && this.gc.fourPlayerMode)
		{
			this.playerAgent = this.gc.playerAgent3;
                if (base.gameObject.activeSelf)
                {
                    playerAgent.agentCamera = this;
                }
            }
        else if (base.name == "CameraS4" && this.gc.fourPlayerMode)
		{
			this.playerAgent = this.gc.playerAgent4;
                if (base.gameObject.activeSelf)
                {
                    playerAgent.agentCamera = this;
                }
            }
    }

	// Token: 0x06000165 RID: 357 RVA: 0x0000DB74 File Offset: 0x0000BF74
	public void ChangeInterfaceSizes()
	{
		// Captures the originals once, while slot 1 is still zero, so every later call restores to
		// that first layout. If the real health bar position were exactly zero, it would be
		// captured again on each call.
		if (this.originalHealthBarPos1 == Vector3.zero)
		{
			this.originalHealthBarPos1 = this.gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition;
			this.originalBuffDisplayPos1 = this.gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localPosition;
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				this.originalHealthBarPos2 = this.gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition;
				this.originalBuffDisplayPos2 = this.gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localPosition;
				if (this.gc.fourPlayerMode)
				{
					this.originalHealthBarPos3 = this.gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition;
					this.originalBuffDisplayPos3 = this.gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localPosition;
					if (!this.gc.sessionDataBig.threePlayer)
					{
						this.originalHealthBarPos4 = this.gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition;
						this.originalBuffDisplayPos4 = this.gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localPosition;
					}
				}
			}
		}
		// The shrunken layout is used only in four-player split screen away from the title screen.
		// Every other state restores full size from the captured positions.
		if (this.gc.fourPlayerMode && this.gc.splitScreen && !this.gc.menuGUI.titleScreen)
		{
			// a scales cursor text, weapon selection, health bars, status effects and buffs to
			// 80%. The health bar face gets 90% and has its canvas turned off.
			Vector3 a = new Vector3(0.8f, 0.8f, 1f);
			Vector3 localScale = new Vector3(0.9f, 0.9f, 1f);
			this.gc.minimap.SetMinimapPosition();
			this.gc.playerAgent.mainGUI.invInterface.cursorTextHolder.localScale = a;
			this.gc.playerAgent2.mainGUI.invInterface.cursorTextHolder.localScale = a;
			this.gc.playerAgent3.mainGUI.invInterface.cursorTextHolder.localScale = a;
			this.gc.playerAgent.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent2.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent3.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent.healthBar.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent2.healthBar.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent3.healthBar.GetComponent<RectTransform>().localScale = a;
			// Health bars move relative to where they currently are: players 1 and 3 in the left
			// column by -70, players 2 and 4 in the right column by +120.
			Vector3 localPosition = this.gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition;
			this.gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(localPosition.x - 70f, localPosition.y, localPosition.z);
			localPosition = this.gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition;
			this.gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(localPosition.x + 120f, localPosition.y, localPosition.z);
			localPosition = this.gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition;
			this.gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(localPosition.x - 70f, localPosition.y, localPosition.z);
			this.gc.playerAgent.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent2.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent3.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = a;
			// SetupPosition runs after the scale change so the status display can place itself
			// using the new scale.
			this.gc.playerAgent.statusEffects.myStatusEffectDisplay.SetupPosition();
			this.gc.playerAgent2.statusEffects.myStatusEffectDisplay.SetupPosition();
			this.gc.playerAgent3.statusEffects.myStatusEffectDisplay.SetupPosition();
			this.gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localScale = a;
			this.gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localScale = a;
			// Buff displays go to fixed spots: x -260 for the left column and 640 for the right, y
			// 100 for the top row and -760 for the bottom row.
			this.gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = new Vector3(-260f, 100f, 0f);
			this.gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = new Vector3(640f, 100f, 0f);
			this.gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = new Vector3(-260f, -760f, 0f);
			this.gc.playerAgent.healthBar.face.GetComponent<RectTransform>().localScale = localScale;
			this.gc.playerAgent2.healthBar.face.GetComponent<RectTransform>().localScale = localScale;
			this.gc.playerAgent3.healthBar.face.GetComponent<RectTransform>().localScale = localScale;
			this.gc.playerAgent.healthBar.face.GetComponent<Canvas>().enabled = false;
			this.gc.playerAgent2.healthBar.face.GetComponent<Canvas>().enabled = false;
			this.gc.playerAgent3.healthBar.face.GetComponent<Canvas>().enabled = false;
            //Now add 4th player
            if (!this.gc.sessionDataBig.threePlayer)
            {
                // Player 4 exists only when the session is not three-player. It gets the same
                // treatment as player 2's column, in the bottom row.
                this.gc.playerAgent4.mainGUI.invInterface.cursorTextHolder.localScale = a;
                this.gc.playerAgent4.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = a;
                this.gc.playerAgent4.healthBar.GetComponent<RectTransform>().localScale = a;
                localPosition = this.gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition;
                this.gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(localPosition.x + 120f, localPosition.y, localPosition.z);
                this.gc.playerAgent4.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = a;
                this.gc.playerAgent4.statusEffects.myStatusEffectDisplay.SetupPosition();
                this.gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localScale = a;
                this.gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = new Vector3(640f, -760f, 0f);
                this.gc.playerAgent4.healthBar.face.GetComponent<RectTransform>().localScale = localScale;
                this.gc.playerAgent4.healthBar.face.GetComponent<Canvas>().enabled = false;
            }
        }
		else
		{
			// Restore path: cursor text, weapon selection and status effects go back to scale 1
			// and health bars to 0.9. Positions come from the captured values, and players 2 to 4
			// are touched only in the modes where they exist.
			this.gc.minimap.SetMinimapPosition();
			this.gc.playerAgent.mainGUI.invInterface.cursorTextHolder.localScale = Vector3.one;
			this.gc.playerAgent.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = Vector3.one;
			this.gc.playerAgent.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
			Vector3 localPosition = this.gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition;
			this.gc.playerAgent.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(this.originalHealthBarPos1.x, this.originalHealthBarPos1.y, this.originalHealthBarPos1.z);
			this.gc.playerAgent.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
			this.gc.playerAgent.statusEffects.myStatusEffectDisplay.SetupPosition();
			this.gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
			this.gc.playerAgent.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = this.originalBuffDisplayPos1;
			this.gc.playerAgent.healthBar.face.GetComponent<RectTransform>().localScale = Vector3.one;
			// The health bar face canvas hidden by the split layout is shown again.
			this.gc.playerAgent.healthBar.face.GetComponent<Canvas>().enabled = true;
			if (this.gc.coopMode || this.gc.fourPlayerMode)
			{
				this.gc.playerAgent2.mainGUI.invInterface.cursorTextHolder.localScale = Vector3.one;
				this.gc.playerAgent2.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = Vector3.one;
				this.gc.playerAgent2.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
				localPosition = this.gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition;
				this.gc.playerAgent2.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(this.originalHealthBarPos2.x, this.originalHealthBarPos2.y, this.originalHealthBarPos2.z);
				this.gc.playerAgent2.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
				this.gc.playerAgent2.statusEffects.myStatusEffectDisplay.SetupPosition();
				this.gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
				this.gc.playerAgent2.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = this.originalBuffDisplayPos2;
				this.gc.playerAgent2.healthBar.face.GetComponent<RectTransform>().localScale = Vector3.one;
				this.gc.playerAgent2.healthBar.face.GetComponent<Canvas>().enabled = true;
				if (this.gc.fourPlayerMode)
				{
					this.gc.playerAgent3.mainGUI.invInterface.cursorTextHolder.localScale = Vector3.one;
					this.gc.playerAgent3.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = Vector3.one;
					this.gc.playerAgent3.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
					localPosition = this.gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition;
					this.gc.playerAgent3.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(this.originalHealthBarPos3.x, this.originalHealthBarPos3.y, this.originalHealthBarPos3.z);
					this.gc.playerAgent3.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
					this.gc.playerAgent3.statusEffects.myStatusEffectDisplay.SetupPosition();
					this.gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
					this.gc.playerAgent3.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = this.originalBuffDisplayPos3;
					this.gc.playerAgent3.healthBar.face.GetComponent<RectTransform>().localScale = Vector3.one;
					this.gc.playerAgent3.healthBar.face.GetComponent<Canvas>().enabled = true;
                    //Now add 4th player
                    if (!this.gc.sessionDataBig.threePlayer)
                    {
                        this.gc.playerAgent4.mainGUI.invInterface.cursorTextHolder.localScale = Vector3.one;
                        this.gc.playerAgent4.inventory.weaponSelectionGO.GetComponent<RectTransform>().localScale = Vector3.one;
                        this.gc.playerAgent4.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
                        localPosition = this.gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition;
                        this.gc.playerAgent4.healthBar.GetComponent<RectTransform>().localPosition = new Vector3(this.originalHealthBarPos4.x, this.originalHealthBarPos4.y, this.originalHealthBarPos4.z);
                        this.gc.playerAgent4.statusEffects.myStatusEffectDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
                        this.gc.playerAgent4.statusEffects.myStatusEffectDisplay.SetupPosition();
                        this.gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localScale = Vector3.one;
                        this.gc.playerAgent4.inventory.buffDisplay.GetComponent<RectTransform>().localPosition = this.originalBuffDisplayPos4;
                        this.gc.playerAgent4.healthBar.face.GetComponent<RectTransform>().localScale = Vector3.one;
                        this.gc.playerAgent4.healthBar.face.GetComponent<Canvas>().enabled = true;
                    }
                }
            }
		}
	}

	// Token: 0x06000166 RID: 358 RVA: 0x0000E6D8 File Offset: 0x0000CAD8
	public void ChangeLayers(bool doChangeInterfaceSizes)
	{
        // Returns when called before Awake has cached gc.
        if (this.gc == null)
        {
            return;
        }
        // The coroutine is started on S1 when split and on the shared camera otherwise. Update
        // activates whichever one is needed before calling this, and Unity cannot start a
        // coroutine on an inactive object.
        if (this.gc.splitScreen)
        {
            this.gc.cameraScriptS1.StartCoroutine(this.gc.cameraScriptS1.ChangeLayers2(doChangeInterfaceSizes));
        }
        else
        {
            this.gc.cameraScript.StartCoroutine(this.gc.cameraScript.ChangeLayers2(doChangeInterfaceSizes));
        }
    }

    private IEnumerator ChangeLayers2(bool doChangeInterfaceSizes)
    {
        // Layer work happens only in co-op or four-player and waits one frame at a time until
        // gc.loadComplete. Single-player goes straight to the optional resize.
        if (this.gc.coopMode || this.gc.fourPlayerMode)
        {
            while (!gc.loadComplete)
            {
                yield return null;
            }
            if (this.gc.splitScreen)
            {
                // In split screen each player's world-space GUI tree, inactive children included,
                // moves to its own layer: 14 to 17 for players 1 to 4. Their target and throw
                // reticle sprites get the same layer.
                RectTransform[] componentsInChildren = this.gc.worldSpaceGUIP1Tr.GetComponentsInChildren<RectTransform>(true);
                foreach (RectTransform rectTransform in componentsInChildren)
                {
                    rectTransform.gameObject.layer = 14;
                }
                componentsInChildren = this.gc.worldSpaceGUIP2Tr.GetComponentsInChildren<RectTransform>(true);
                foreach (RectTransform rectTransform2 in componentsInChildren)
                {
                    rectTransform2.gameObject.layer = 15;
                }
                componentsInChildren = this.gc.worldSpaceGUIP3Tr.GetComponentsInChildren<RectTransform>(true);
                foreach (RectTransform rectTransform3 in componentsInChildren)
                {
                    rectTransform3.gameObject.layer = 16;
                }
                componentsInChildren = this.gc.worldSpaceGUIP4Tr.GetComponentsInChildren<RectTransform>(true);
                foreach (RectTransform rectTransform4 in componentsInChildren)
                {
                    rectTransform4.gameObject.layer = 17;
                }
                this.gc.playerAgent.targetImage.spr.gameObject.layer = 14;
                this.gc.playerAgent.targetImageThrow.spr.gameObject.layer = 14;
                this.gc.playerAgent2.targetImage.spr.gameObject.layer = 15;
                this.gc.playerAgent2.targetImageThrow.spr.gameObject.layer = 15;
                // Player 3's reticles are moved only in four-player, and player 4's only when the
                // session is not three-player.
                if (this.gc.fourPlayerMode)
                {
                    this.gc.playerAgent3.targetImage.spr.gameObject.layer = 16;
                    this.gc.playerAgent3.targetImageThrow.spr.gameObject.layer = 16;
                    if (!this.gc.sessionDataBig.threePlayer)
                    {
                        this.gc.playerAgent4.targetImage.spr.gameObject.layer = 17;
                        this.gc.playerAgent4.targetImageThrow.spr.gameObject.layer = 17;
                    } //Now add 4th player
                }
            }
            else
            {
                // Merged view: everything goes back to the shared UI layer through
                // ChangeLayersBack.
                this.ChangeLayersBack();
            }
        }
        // Resizing always runs on the shared camera's script, whichever camera ran this coroutine.
        if (doChangeInterfaceSizes)
        {
            gc.cameraScript.ChangeInterfaceSizes();
        }
    }

	// Token: 0x06000167 RID: 359 RVA: 0x0000E870 File Offset: 0x0000CC70
	public void ChangeLayersBack()
	{
		// Puts all four GUI trees and each existing player's reticles on layer 5, Unity's built-in
		// UI layer. It reads the P3 and P4 GUI transforms in every mode, so those must exist even
		// in co-op.
		RectTransform[] componentsInChildren = this.gc.worldSpaceGUIP1Tr.GetComponentsInChildren<RectTransform>(true);
		foreach (RectTransform rectTransform in componentsInChildren)
		{
			rectTransform.gameObject.layer = 5;
		}
		componentsInChildren = this.gc.worldSpaceGUIP2Tr.GetComponentsInChildren<RectTransform>(true);
		foreach (RectTransform rectTransform2 in componentsInChildren)
		{
			rectTransform2.gameObject.layer = 5;
		}
		componentsInChildren = this.gc.worldSpaceGUIP3Tr.GetComponentsInChildren<RectTransform>(true);
		foreach (RectTransform rectTransform3 in componentsInChildren)
		{
			rectTransform3.gameObject.layer = 5;
		}
		componentsInChildren = this.gc.worldSpaceGUIP4Tr.GetComponentsInChildren<RectTransform>(true);
		foreach (RectTransform rectTransform4 in componentsInChildren)
		{
			rectTransform4.gameObject.layer = 5;
		}
		this.gc.playerAgent.targetImage.spr.gameObject.layer = 5;
		this.gc.playerAgent.targetImageThrow.spr.gameObject.layer = 5;
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.gc.playerAgent2.targetImage.spr.gameObject.layer = 5;
			this.gc.playerAgent2.targetImageThrow.spr.gameObject.layer = 5;
		}
		if (this.gc.fourPlayerMode)
		{
			this.gc.playerAgent3.targetImage.spr.gameObject.layer = 5;
			this.gc.playerAgent3.targetImageThrow.spr.gameObject.layer = 5;
			if (!this.gc.sessionDataBig.threePlayer)
			{
				this.gc.playerAgent4.targetImage.spr.gameObject.layer = 5;
				this.gc.playerAgent4.targetImageThrow.spr.gameObject.layer = 5;
			} //Now add 4th player
		}
	}

	// Token: 0x06000168 RID: 360 RVA: 0x0000EA47 File Offset: 0x0000CE47
	private void Start()
	{
		
	}

	/// <summary>
	/// Second setup step, and it needs bumpHelper from RealAwake. It finds the shared camera and,
	/// in multiplayer, the four split camera scripts as the first child of each CameraContainer
	/// under the grandparent.
	/// </summary>
	public void RealStart()
	{
		this.realStarted = true;
		this.go = base.gameObject;
		this.tr = base.transform;
		this.bumpHelperMovement = this.bumpHelper.GetComponent<Movement>();
		// otherObject starts as player 1's object on every camera, whichever player that camera
		// follows.
		this.otherObject = this.gc.playerAgent.gameObject;
		this.cameraScript = this.tr.parent.transform.parent.transform.Find("CameraContainer").transform.GetChild(0).GetComponent<CameraScript>();
		if (this.gc.coopMode || this.gc.fourPlayerMode)
		{
			this.cameraScriptS1 = this.tr.parent.transform.parent.transform.Find("CameraContainerS1").transform.GetChild(0).GetComponent<CameraScript>();
			this.cameraScriptS2 = this.tr.parent.transform.parent.transform.Find("CameraContainerS2").transform.GetChild(0).GetComponent<CameraScript>();
			this.cameraScriptS3 = this.tr.parent.transform.parent.transform.Find("CameraContainerS3").transform.GetChild(0).GetComponent<CameraScript>();
			this.cameraScriptS4 = this.tr.parent.transform.parent.transform.Find("CameraContainerS4").transform.GetChild(0).GetComponent<CameraScript>();
		}
	}

	/// <summary>
	/// Starts a shake only when the current one has under 0.2 s left or the new one lasts over 0.3
	/// s. A 0.1 s shake during a 0.5 s one is dropped, while a 0.4 s shake always starts and ends
	/// the old loop through shakeNum.
	/// </summary>
	public void StartScreenShake(float time, float offset)
	{
		if (this.shakeTime < 0.2 || time > 0.3)
		{
			base.StartCoroutine(this.ScreenShake(time, offset));
		}
	}

	// Token: 0x0600016D RID: 365 RVA: 0x0000F964 File Offset: 0x0000DD64
	private IEnumerator ScreenShake(float time, float offset)
	{
		// Does nothing when screen shake is disabled or the level is still loading; the coroutine
		// just ends.
		if (!this.gc.screenShakeDisabled && this.gc.loadComplete)
		{
			this.shakeTime = time;
			this.shakeNum++;
			int sendNum = this.shakeNum;
			while (this.shakeTime > 0f && this.shakeNum == sendNum)
			{
				// While paused the loop keeps waiting without touching shakeTime, so the shake
				// resumes when time runs again.
				if (Time.timeScale != 0f)
				{
					// Random direction: reset the helper, turn it to a whole-degree angle, then
					// step 1 unit along its up axis. Its local position is then a unit vector.
					this.shakeHelper.localPosition = Vector2.zero;
					this.shakeHelper.rotation = Quaternion.Euler(0f, 0f, (float)UnityEngine.Random.Range(0, 360));
					this.shakeHelper.Translate(Vector2.up * 1f);
					// The offset shrinks with the time left. With offset 20 and 0.5 s left, the
					// camera moves 0.1 units off centre.
					this.tr.localPosition = this.shakeHelper.localPosition * offset * this.shakeTime * 0.01f;
					// World z is forced to -10 after the offset is applied, so the shake never
					// changes the camera's depth.
					Vector3 localPosition = new Vector3(this.tr.position.x, this.tr.position.y, -10f);
					this.tr.position = localPosition;
					// Dividing scaled deltaTime by timeScale turns it back into real seconds, so
					// slow motion does not stretch the shake.
					this.shakeTime -= Time.deltaTime * this.decreaseFactor * (1/Time.timeScale);
				}
				yield return null;
			}
		}
		yield break;
	}

	// Token: 0x0600016E RID: 366 RVA: 0x0000E9C8 File Offset: 0x0000CDC8
	public void SetLighting()
	{
		// "Full" and "Med" enable the Light2D system and call LoopAmbientLight(1). Any other
		// setting disables it and sets Unity's ambient light to white.
		if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
		{
			this.lightingSystem.enabled = true;
			this.lightingSystem.LoopAmbientLight(1);
		}
		else
		{
			this.lightingSystem.enabled = false;
			RenderSettings.ambientLight = Color.white;
		}
	}

	// Token: 0x0600016F RID: 367 RVA: 0x0000EA44 File Offset: 0x0000CE44
	public void StartScreenBump(float bumpTimeTotal, int bumpOffset, Agent myAgent)
	{
		// Ignored when screen shake is disabled. bumpTimeTotal counts 60 Hz frames, so 6 gives 0.1
		// s. A new call replaces any bump in progress and its agent.
		if (!this.gc.screenShakeDisabled)
		{
			this.bumping = true;
			this.bumpAgent = myAgent;
			this.bumpTime = bumpTimeTotal / 60f;
			this.bumpAmount = bumpOffset;
		}
	}

	// Token: 0x06000170 RID: 368 RVA: 0x0000EAAA File Offset: 0x0000CEAA
	private IEnumerator ScreenBump(int bumpTime, int bumpOffset, int angle)
	{
		// Stores the bump amount and then only waits; it changes no other state.
		this.bumpAmount = bumpOffset;
		yield return new WaitForSeconds(0.0001f);
		yield return new WaitForSeconds((float)(bumpTime / 60));
		yield break;
	}

	// Token: 0x06000171 RID: 369 RVA: 0x0000EAC8 File Offset: 0x0000CEC8
	public void Targeter(Agent myAgent)
	{
		bool hitSomething = false;
		// The reticle scale is reset to 1 every call, before the highlight branches may double it.
		// Keyboard agents get only this reset.
		myAgent.targetImage.tr.localScale = Vector3.one;
		if (myAgent.controllerType == "Gamepad")
		{
			// Reticle sprite priority: a pending thrown item shows that item's sprite, and
			// free-aim targeting shows Target2 or TargetHighlight. Otherwise the reticle shows the
			// per-player sprite in multiplayer, or the plain one. targetOffset is 1 in the first
			// two cases and 0 in the last.
			if (myAgent.mainGUI.invInterface.thrownItem != null)
			{
				myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName(myAgent.mainGUI.invInterface.thrownItem.spriteName));
				myAgent.target.targetOffset = 1f;
			}
			else if (myAgent.mainGUI.showingTarget)
			{
				// The cursor text background turns red without a highlight and green with one,
				// matching the sprite chosen.
				if (!myAgent.mainGUI.invInterface.cursorHighlight)
				{
					myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("Target2"));
					myAgent.mainGUI.invInterface.cursorTextBackgroundImage2.color = myAgent.mainGUI.invInterface.backgroundColorRed;
				}
				else
				{
					myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("TargetHighlight"));
					myAgent.mainGUI.invInterface.cursorTextBackgroundImage2.color = myAgent.mainGUI.invInterface.backgroundColorGreen;
				}
				myAgent.target.targetOffset = 1f;
				// When a targeting object or item is active, scan agents, then objects, then items
				// for something it can target within 0.64 units of the reticle.
				bool objectExists = false;
				bool itemExists = false;
				if (myAgent.mainGUI.targetObject != null)
				{
					objectExists = true;
					if (myAgent.mainGUI.invInterface.cursorHighlightTargetObjects)
					{
						myAgent.targetImage.tr.localScale = new Vector3(2f, 2f, 1f);
					}
				}
				else if (myAgent.mainGUI.targetItem != null)
				{
					itemExists = true;
					if (myAgent.mainGUI.invInterface.cursorHighlightTargetObjects)
					{
						myAgent.targetImage.tr.localScale = new Vector3(2f, 2f, 1f);
					}
				}
				// num carries the best distance across all three lists. Each loop stops at its
				// first hit, and a later list takes over only with a strictly closer hit.
				// Targetable entries that are not hit have their highlight turned off for this
				// agent.
				float num = 100000f;
				for (int i = 0; i < this.gc.agentList.Count; i++)
				{
					Agent agent = this.gc.agentList[i];
					bool exists = false;
					if (objectExists)
					{
						if (myAgent.mainGUI.targetObject.TargetObject(agent, string.Empty))
						{
							exists = true;
						}
					}
					else if (itemExists && myAgent.mainGUI.targetItem.TargetObject(agent, string.Empty))
					{
						exists = true;
					}
					if (myAgent.targetImage == null)
					{
						exists = false;
					}
					if (agent == null)
					{
						exists = false;
					}
					if (exists)
					{
						float num2 = Vector2.Distance(myAgent.targetImage.tr.position, agent.tr.position);
						if (num2 < 0.64f && num2 < num)
						{
							myAgent.target.playfieldObject = agent;
							hitSomething = true;
							num = num2;
							break;
						}
						// Object agents are skipped when turning highlights off.
						if (!agent.objectAgent)
						{
							agent.objectSprite.SetHighlight("Off", myAgent);
						}
					}
				}
				for (int j = 0; j < this.gc.objectRealList.Count; j++)
				{
					ObjectReal objectReal = this.gc.objectRealList[j];
					bool exists2 = false;
					if (objectExists)
					{
						if (myAgent.mainGUI.targetObject.TargetObject(objectReal, string.Empty))
						{
							exists2 = true;
						}
					}
					else if (itemExists && myAgent.mainGUI.targetItem.TargetObject(objectReal, string.Empty))
					{
						exists2 = true;
					}
					if (myAgent.targetImage == null)
					{
						exists2 = false;
					}
					if (objectReal == null)
					{
						exists2 = false;
					}
					if (exists2)
					{
						float num3 = Vector2.Distance(myAgent.targetImage.tr.position, objectReal.tr.position);
						if (num3 < 0.64f && num3 < num)
						{
							myAgent.target.playfieldObject = objectReal;
							hitSomething = true;
							num = num3;
							break;
						}
                        if (objectReal.objectSprite != null)
                        {
                            objectReal.objectSprite.SetHighlight("Off", myAgent);
                        }
					}
				}
				for (int k = 0; k < this.gc.itemList.Count; k++)
				{
					Item item = this.gc.itemList[k];
					bool exists3 = false;
					if (objectExists)
					{
						if (myAgent.mainGUI.targetObject.TargetObject(item, string.Empty))
						{
							exists3 = true;
						}
					}
					else if (itemExists && myAgent.mainGUI.targetItem.TargetObject(item, string.Empty))
					{
						exists3 = true;
					}
					if (myAgent.targetImage == null)
					{
						exists3 = false;
					}
					if (item == null)
					{
						exists3 = false;
					}
					if (exists3)
					{
						float num4 = Vector2.Distance(myAgent.targetImage.tr.position, item.tr.position);
						if (num4 < 0.64f && num4 < num)
						{
							myAgent.target.playfieldObject = item;
							hitSomething = true;
							num = num4;
							break;
						}
						item.objectSprite.SetHighlight("Off", myAgent);
					}
				}
			}
			else
			{
				if (this.gc.coopMode || this.gc.fourPlayerMode) //Multiplayer controller sprites need to be handled this way
				{
					if (myAgent.isPlayer == 1)
					{
						myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("TargetP1"));
					}
					else if (myAgent.isPlayer == 2)
					{
						myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("TargetP2"));
					}
					else if (myAgent.isPlayer == 3)
					{
						myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("TargetP3"));
					}
					else if (myAgent.isPlayer == 4)
					{
						myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("TargetP4"));
					}
				}
				else //Single playership simply uses base targetter sprite without editing
				{
					myAgent.targetImage.spr.SetSprite(myAgent.targetImage.spr.GetSpriteIdByName("Target"));
				}
				myAgent.target.targetOffset = 0f;
			}
			// A picked object is kept only while the highlight sprite is showing. Any other sprite
			// clears the selection made above.
			if (myAgent.targetImage.spr.CurrentSprite.name != "TargetHighlight")
			{
				myAgent.target.playfieldObject = null;
			}
			string axisNameX = string.Empty;
			string axisNameY = string.Empty;
			if (myAgent.isPlayer == 1)
			{
				axisNameX = "Joy1 Axis 4";
				axisNameY = "Joy1 Axis 5";
            }
			else if (myAgent.isPlayer == 2)
			{
				if (this.gc.playerAgent.controllerType == "Keyboard")
				{
					axisNameX = "Joy1 Axis 4";
					axisNameY = "Joy1 Axis 5";
				}
				else
				{
					axisNameX = "Joy2 Axis 4";
					axisNameY = "Joy2 Axis 5";
				}
			}
			else if (myAgent.isPlayer == 3)
			{
				if (this.gc.playerAgent.controllerType == "Keyboard")
				{
					axisNameX = "Joy2 Axis 4";
					axisNameY = "Joy2 Axis 5";
				}
				else
				{
					axisNameX = "Joy3 Axis 4";
					axisNameY = "Joy3 Axis 5";
				}
			}
			else if (myAgent.isPlayer == 4)
			{
				if (this.gc.playerAgent.controllerType == "Keyboard")
				{
					axisNameX = "Joy3 Axis 4";
					axisNameY = "Joy3 Axis 5";
				}
				else
				{
					axisNameX = "Joy4 Axis 4";
					axisNameY = "Joy4 Axis 5";
				}
			}
			// The helper starts on the player and is pushed 2 units per full stick deflection, so
			// the gamepad camera leads in the aim direction. The stick is read from Rewired's
			// AimXJ and AimYJ axes for player index isPlayer − 1.
			this.cameraHelperMovement.SetPositionToObject(myAgent.gameObject);
			float axisRawX = gc.playerControl.rewiredPlayer[myAgent.isPlayer-1].GetAxis("AimXJ");
			float axisRawY = gc.playerControl.rewiredPlayer[myAgent.isPlayer-1].GetAxis("AimYJ");

            cameraHelper.transform.position = new Vector3(cameraHelper.transform.position.x + (axisRawX * 2), cameraHelper.transform.position.y + (axisRawY * 2), cameraHelper.transform.position.z);
			Vector2 vector = new Vector2(axisRawX, axisRawY);
			this.followTarget = true;
			// Radial dead zone of 0.19 with rescaling: magnitude 0.595 becomes 0.5 in the same
			// direction, 1 stays 1, and anything under 0.19 becomes zero. Input while buttons are
			// blocked also becomes zero. magnitude keeps the raw length for the later tests.
			float num5 = 0.19f;
			float magnitude = vector.magnitude;
			if (magnitude < num5 || this.gc.playerControl.cantPressButtons)
			{
				vector = Vector2.zero;
			}
			else
			{
				vector = vector.normalized * ((magnitude - num5) / (1f - num5));
			}
			// Atan2(x, y) measures from straight up, so the target's z rotation is minus that
			// angle in degrees (57.29578 per radian). Up gives 0° and right gives −90°.
			float num6 = Mathf.Atan2(vector.x, vector.y);
			Vector3 position = myAgent.tr.position;
			float z = myAgent.target.tr.position.z;
			// Outside free aim the target is put back on the player each frame and pushed out
			// again below. In free aim it keeps its own position.
			if (!myAgent.mainGUI.showingTarget)
			{
				myAgent.target.tr.position = new Vector3(position.x, position.y, z);
			}
			this.targetHelperItemPos = new Vector3(position.x, position.y, z);
			if (magnitude >= num5)
			{
				myAgent.target.tr.rotation = Quaternion.Euler(0f, 0f, -num6 * 57.29578f);
			}
			// A stick inside the dead zone reports magnitude 0 to the target, even though the raw
			// value is kept here.
			if (magnitude >= num5)
			{
				myAgent.target.magnitude = magnitude;
			}
			else
			{
				myAgent.target.magnitude = 0f;
			}
			Vector3 position2 = myAgent.target.tr.position;
			if (myAgent.mainGUI.showingTarget)
			{
				Vector3 localPosition = myAgent.target.tr.localPosition;
				// The camera point sits between player and free-aim target: 30% of the way across
				// and 42% up, or 55% and 34% in split screen. For a target 10 units to the right,
				// the camera aims 3 units right, or 5.5 in split screen.
				float num7 = (position2.x - position.x) * 0.7f;
				float num8 = (position2.y - position.y) * 0.58f;
				if (this.gc.splitScreen)
				{
					num7 = (position2.x - position.x) * 0.45f;
					num8 = (position2.y - position.y) * 0.66f;
				}
				this.targetHelperItemPos = new Vector3(position2.x - num7, position2.y - num8, position2.z);
				// Scaled deltaTime divided by timeScale gives real time, so the cursor moves at
				// the same speed in slow motion. While paused deltaTime is 0 and the division is
				// skipped.
				float timeMultiplier = Time.deltaTime;
				if (timeMultiplier != 0f)
				{
					timeMultiplier *= (1f / Time.timeScale);
				}
				// Full deflection moves the cursor 1/4.5 ≈ 0.22 units per 60 Hz frame, about 13.3
				// units a second.
				float num9 = localPosition.x + vector.x / 4.5f * timeMultiplier * 60f;
				float num10 = localPosition.y + vector.y / 4.5f * timeMultiplier * 60f;
				// The free-aim cursor is kept within 12 units horizontally and 9.5 units
				// vertically of the player.
				float num11 = 12f;
				float num12 = 9.5f;
				if (num9 > position.x + num11)
				{
					num9 = position.x + num11;
				}
				else if (num9 < position.x - num11)
				{
					num9 = position.x - num11;
				}
				if (num10 > position.y + num12)
				{
					num10 = position.y + num12;
				}
				else if (num10 < position.y - num12)
				{
					num10 = position.y - num12;
				}
				myAgent.target.tr.position = new Vector3(num9, num10, position2.z);
				this.justTargetedWithGamepad = true;
			}
			position2 = myAgent.target.tr.position;
            bool snapTarget = false;
			float num14 = 0f;
			// Aiming outside free aim pushes the target out from the player along its rotation,
			// easing 20% from last frame's distance. Normal weapons aim for targetOffset + 4 ×
			// magnitude.
			if (magnitude >= num5)
			{
				if (!myAgent.mainGUI.showingTarget)
				{
					if (myAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || myAgent.mainGUI.invInterface.thrownItem != null)
					{
						// The item preview uses the short 4 × magnitude reach and is recorded in
						// targetHelperItemPos. The target then restarts at the player and goes out
						// to magnitude × throwDistance.
						myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistanceItem, myAgent.target.targetOffset + magnitude * 4f, 0.2f));
						this.targetHelperItemPos = myAgent.target.tr.position;
						myAgent.target.tr.position = new Vector3(position.x, position.y, position2.z);
						myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + magnitude * myAgent.inventory.equippedWeapon.throwDistance, 0.2f));
						num14 = magnitude * myAgent.inventory.equippedWeapon.throwDistance;
						// snapTarget makes the end of Targeter re-place the target from the player
						// toward targetOffset plus the throw distance, clamped to 0 to 12 units.
						snapTarget = true;
					}
					else
					{
						myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + magnitude * 4f, 0.2f));
					}
				}
			}
			else if (!myAgent.mainGUI.showingTarget)
			{
				if (myAgent.inventory.equippedWeapon.weaponCode == weaponType.WeaponThrown || myAgent.mainGUI.invInterface.thrownItem != null)
				{
					myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistanceItem, myAgent.target.targetOffset + magnitude * 4f, 0.01f));
					this.targetHelperItemPos = myAgent.target.tr.position;
				}
				else if (this.justTargetedWithGamepad)
				{
					this.justTargetedWithGamepad = false;
					this.RevertTarget(myAgent);
					myAgent.mainGUI.invInterface.HideCursorText();
				}
				else
				{
					myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistance, myAgent.target.targetOffset + magnitude * 4f, 0.01f));
				}
			}
			position2 = myAgent.target.tr.position;
			// The stored distances are the start points for next frame's lerps.
			myAgent.target.curTargetDistance = Vector2.Distance(position, position2);
			myAgent.target.curTargetDistanceItem = Vector2.Distance(position, this.targetHelperItemPos);
			// Visibility: full opacity while aiming or in free aim, and that player's home flag is
			// cleared. Players 3 and 4 clear theirs only in four-player.
			if (magnitude >= num5 || myAgent.mainGUI.showingTarget)
			{
				myAgent.targetImage.alphaVal = 255;
				myAgent.targetImage.spr.color = Color.white;
				if (myAgent.isPlayer == 1)
				{
					this.targetHome1 = false;
				}
				else if (myAgent.isPlayer == 2)
				{
					this.targetHome2 = false;
				}
				else if (this.gc.fourPlayerMode)
				{
					if (myAgent.isPlayer == 3)
					{
						this.targetHome3 = false;
					}
					else if (myAgent.isPlayer == 4)
					{
						this.targetHome4 = false;
					}
				}
			}
			else if ((myAgent.isPlayer == 1 && !this.targetHome1) || (myAgent.isPlayer == 2 && !this.targetHome2) || (myAgent.isPlayer == 3 && !this.targetHome3) || (myAgent.isPlayer == 4 && !this.targetHome4) || myAgent.mainGUI.invInterface.thrownItem != null)
			{
				// After release the reticle fades with distance: alpha is (d + 0.8) × 100, clamped
				// to 255, so 1 unit away gives 180. Once home, or with no thrown item pending, it
				// is hidden.
				myAgent.targetImage.alphaVal = Mathf.Clamp((int)((Vector2.Distance(position, position2) + 0.8f) * 100f), 0, 255);
				myAgent.targetImage.spr.color = new Color32(255, 255, 255, (byte)myAgent.targetImage.alphaVal);
			}
			else
			{
				myAgent.targetImage.alphaVal = 0;
				myAgent.targetImage.spr.color = new Color32(255, 255, 255, 0);
			}
			// Within 1 unit of the player the reticle counts as home again.
			if (Vector2.Distance(position, myAgent.targetImage.tr.position) < 1f && Vector2.Distance(position, myAgent.targetImage.tr.position) < 1f)
			{
				if (myAgent.isPlayer == 1)
				{
					this.targetHome1 = true;
				}
				else if (myAgent.isPlayer == 2)
				{
					this.targetHome2 = true;
				}
				else if (myAgent.isPlayer == 3)
				{
					this.targetHome3 = true;
				}
				else if (myAgent.isPlayer == 4)
				{
					this.targetHome4 = true;
				}
			}
			float x = position2.x;
			float num15 = position2.y;
			// A melee reticle sits halfway between player and target, unless an item is being
			// thrown or free aim is on.
			if (myAgent.inventory.equippedWeapon.itemType == "WeaponMelee" && myAgent.mainGUI.invInterface.thrownItem == null && !myAgent.mainGUI.showingTarget)
			{
				x = (position2.x + position.x) / 2f;
				num15 = (position2.y + position.y) / 2f;
			}
			// The reticle eases 35% of the way per 60 Hz real-time frame, toward the aim point or
			// back to the player. This is skipped while paused.
			if (Time.timeScale > 0f)
			{
				if (magnitude > num5 || myAgent.mainGUI.showingTarget || myAgent.mainGUI.invInterface.thrownItem != null)
				{
					myAgent.targetImage.tr.position = Vector3.Lerp(myAgent.targetImage.transform.position, new Vector3(x, num15, -8f), 0.35f * Time.deltaTime * 60f * (1f / Time.timeScale));
				}
				else
				{
					myAgent.targetImage.tr.position = Vector3.Lerp(myAgent.targetImage.transform.position, new Vector3(position.x, position.y, -8f), 0.35f * Time.deltaTime * 60f * (1f / Time.timeScale));
				}
			}
			// The throw marker sits at the midpoint between player and target. It shows only for
			// thrown or projectile weapons outside free aim, and only while the reticle is away
			// from home.
			if (myAgent.inventory.equippedWeapon.itemType == "WeaponThrown" || myAgent.mainGUI.invInterface.thrownItem != null || myAgent.inventory.equippedWeapon.itemType == "WeaponProjectile")
			{
				if (!myAgent.mainGUI.showingTarget)
				{
					myAgent.targetImageThrow.tr.position = (position + position2) / 2f;
					if ((myAgent.isPlayer == 1 && this.targetHome1) || (myAgent.isPlayer == 2 && this.targetHome2) || (myAgent.isPlayer == 3 && this.targetHome3) || (myAgent.isPlayer == 4 && this.targetHome4))
					{
						myAgent.targetImageThrow.meshRenderer.enabled = false;
					}
					else
					{
						myAgent.targetImageThrow.meshRenderer.enabled = true;
					}
				}
				else
				{
					myAgent.targetImageThrow.meshRenderer.enabled = false;
				}
			}
			else
			{
				myAgent.targetImageThrow.meshRenderer.enabled = false;
			}
			// Final pass for thrown aiming: the target restarts at the player at the clamped throw
			// distance, after the reticle already used this frame's position.
			if (snapTarget)
			{
				myAgent.target.tr.position = new Vector3(position.x, position.y, position2.z);
				myAgent.target.movement.MoveForwardTransform(Mathf.Lerp(myAgent.target.curTargetDistanceItem, myAgent.target.targetOffset + Mathf.Clamp(num14, 0f, 12f), 0.2f));
			}
		}
	}

	// Token: 0x06000172 RID: 370 RVA: 0x0000F2BC File Offset: 0x0000D6BC
	public void RevertTarget(Agent myAgent)
	{
		// Gamepad agents only. It puts the target on the player and makes the reticle invisible
		// there at z -8. It also zeroes the stored distance, hides the throw marker and cursor
		// text, and clears followTarget so Update uses helper-follow.
		if (myAgent.controllerType == "Gamepad")
		{
			myAgent.target.tr.position = new Vector3(myAgent.tr.position.x, myAgent.tr.position.y, myAgent.target.tr.position.z);
			myAgent.targetImage.transform.position = new Vector3(myAgent.target.tr.position.x, myAgent.target.tr.position.y, -8f);
			myAgent.targetImage.alphaVal = 0;
			myAgent.targetImage.spr.color = new Color32(255, 255, 255, (byte)myAgent.targetImage.alphaVal);
			myAgent.target.curTargetDistance = 0f;
			myAgent.targetImageThrow.meshRenderer.enabled = false;
			myAgent.mainGUI.invInterface.HideCursorText();
			this.followTarget = false;
		}
	}

	// Token: 0x06000173 RID: 371 RVA: 0x0000F45C File Offset: 0x0000D85C
	private void Update()
	{
		// Does nothing until game events have started, or while this camera has no player, as on
		// an unused split camera.
		if (!this.gc.gameEventsStarted || this.playerAgent == null)
		{
			return;
		}
		List<Agent> playerAgentList = this.gc.playerAgentList;
		// Runs Targeter for each local gamepad player not on a menu; in split screen only the
		// camera owning that agent runs it. Co-op ghosts and dead players in any multiplayer mode
		// are skipped. Dead co-op or four-player players who have not finished the level get their
		// reticle reset.
		for (int i = 0; i < playerAgentList.Count; i++)
		{
			Agent agent = playerAgentList[i];
			if (agent.localPlayer)
			{
				if (agent.controllerType == "Gamepad" && !this.gc.mainGUI.menuGUI.onMenu && (!this.gc.splitScreen || agent.agentCamera == this) && (!agent.ghost || !this.gc.coopMode) && ((!agent.dead || (!this.gc.coopMode && !this.gc.fourPlayerMode && !this.gc.multiplayerMode))))
				{
					this.Targeter(agent);
				}
				else if (agent.dead)
				{
					if ((this.gc.coopMode || this.gc.fourPlayerMode) && !agent.finishedLevel)
					{
						this.RevertTarget(agent);
					}
				}
			}
		}
		if (this.gc.playerControl.mouseButtonDown(0))
		{
		}

		// The camera's focus is chosen in priority order: a cinematic outside split screen, a
		// non-local player in online multiplayer, then an NPC conversation opened by this player.
		// After that comes the chain below, guarded by cameraFocused.
		if (this.gc.cinematic && !this.gc.splitScreen)
		{
			this.RevertTarget(this.playerAgent);
			this.cameraHelperMovement.transform.position = new Vector3(this.gc.cinematics.cameraFocus.position.x, this.gc.cinematics.cameraFocus.position.y, this.cameraHelperMovement.transform.position.z);
			// Cinematics hold zoom 0.9, and the helper shifts 4.1 units left while the credits
			// list is open.
			zoomLevel = 0.9f;
			if (gc.mainGUI.openedCreditsList) { cameraHelperMovement.transform.position = new Vector3(cameraHelperMovement.transform.position.x - 4.1f, cameraHelperMovement.transform.position.y, cameraHelperMovement.transform.position.z); }
		}
		else if(gc.multiplayerMode && !playerAgent.localPlayer) //Only do this in multiplayer!
        {
            if (playerAgent == null)
            {
                gc.exitPoint.SwitchCameraMult(gc.playerAgent);
            }
			// When watching a non-local player, the helper simply follows them.
			cameraHelperMovement.SetPositionToObject(playerAgent.gameObject);
		}
        else if (this.gc.mainGUI.questSheetScript.canvasEnabled && this.gc.mainGUI.questSheetScript.otherAgent != null && this.gc.mainGUI.questSheetScript.openedByPlayer == this.playerAgent)
        { //Point the camera at the NPC if we're having a conversation!
            // During a conversation this player opened, the reticle is reset and the helper sits
            // on the NPC.
            RevertTarget(this.playerAgent);
            cameraHelperMovement.SetPositionToObject(gc.mainGUI.questSheetScript.otherAgent.gameObject);
        }
        else
        {
			bool cameraFocused = false;
			// Far interaction: the helper starts on the object, turns toward the player and moves
			// forward by a quarter of the gap, at most 2 units. Split cameras use half the gap, at
			// most 4, so a 6-unit gap moves it 1.5, or 3 on a split camera.
			if (this.playerAgent.interactionHelper.interactionObject != null && this.playerAgent.interactionHelper.interactingFar && !this.playerAgent.interactionHelper.interactingCounter)
			{
				// This guard recurs below. It passes in single-player, in split screen, when a
				// finished-level player exists, in co-op when a ghost player exists, and in
				// four-player when CanGiveCamera returns null. Otherwise this player's focus is
				// skipped on the shared view.
				if ((!this.gc.coopMode || this.gc.ghostPlayer != null) && (!this.gc.fourPlayerMode || this.playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || (this.gc.splitScreen || this.gc.finishedLevelPlayer != null))
				{
					if (!this.gc.mainGUI.questSheetScript.canvasEnabled)
					{
						// Only the server, or the client doing the interaction, moves the camera
						// for it.
						if (this.gc.serverPlayer || this.playerAgent.interactionHelper.clientInteracting)
						{
							this.RevertTarget(this.playerAgent);
							this.cameraHelperMovement.SetPositionToObject(this.playerAgent.interactionHelper.interactionObject);
							this.cameraHelperMovement.RotateToObjectOffsetTr(this.playerAgent.gameObject);
							if (base.name != "Camera" && this.gc.splitScreen)
							{
								this.cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(this.cameraHelperMovement.GetDistance(this.playerAgent.gameObject, this.playerAgent.interactionHelper.interactionObject) / 2f, 0f, (float)(this.cameraMaxDist * 2)));
							}
							else
							{
								this.cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(this.cameraHelperMovement.GetDistance(this.playerAgent.gameObject, this.playerAgent.interactionHelper.interactionObject) / 4f, 0f, (float)this.cameraMaxDist));
							}
							// The 1.5-unit side shift goes left for most players and right for
							// player 2. It applies on split cameras when no object buttons are
							// open and the player is not operating, or whenever a big image is
							// open.
							float tarOffsetX = -1.5f;
							float tarOffsetY = 0f;
							if (this.playerAgent.isPlayer == 2)
							{
								tarOffsetX = 1.5f;
							}
							if (base.name != "Camera" && !this.playerAgent.worldSpaceGUI.openedObjectButtons && !this.playerAgent.isOperating || this.gc.mainGUI.openedBigImage)
							{
								this.cameraHelperMovement.transform.position = new Vector3(this.cameraHelperMovement.transform.position.x + tarOffsetX, this.cameraHelperMovement.transform.position.y + tarOffsetY, this.cameraHelperMovement.transform.position.z);
							}
							// Split cameras zoom out for far interactions: 0.6 in co-op, 0.4 in
							// four-player.
							if (base.name != "Camera" && this.gc.splitScreen)
							{
								if (this.gc.coopMode)
								{
									this.zoomLevel = 0.6f;
								}
								else if (this.gc.fourPlayerMode)
								{
									this.zoomLevel = 0.40000004f;
								}
							}
							cameraFocused = true;
						}
					}
				}
			}
			// Near interaction: same guards, but the helper sits on the object itself. In
			// four-player with object buttons open, split cameras shift 1.5 down and 1.5 left
			// (players 1 and 3) or right (players 2 and 4). The shared camera does not shift.
			if (!cameraFocused && this.playerAgent.interactionHelper.interactionObject != null)
			{
				if ((!this.gc.coopMode || this.gc.ghostPlayer != null) && (!this.gc.fourPlayerMode || this.playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || (this.gc.splitScreen || this.gc.finishedLevelPlayer != null))
				{
					if (!this.gc.mainGUI.questSheetScript.canvasEnabled)
					{
						if (this.gc.serverPlayer || this.playerAgent.interactionHelper.clientInteracting)
						{
							this.RevertTarget(this.playerAgent);
							this.cameraHelperMovement.SetPositionToObject(this.playerAgent.interactionHelper.interactionObject);
							float tarOffsetX = -1.5f;
							float tarOffsetY = 0f;
							if (this.playerAgent.isPlayer == 2)
							{
								tarOffsetX = 1.5f;
							}
							if (base.name != "Camera" && !this.playerAgent.worldSpaceGUI.openedObjectButtons && !this.playerAgent.isOperating || this.gc.mainGUI.openedBigImage || this.gc.mainGUI.openedSetSeed)
							{
								this.cameraHelperMovement.transform.position = new Vector3(this.cameraHelperMovement.transform.position.x + tarOffsetX, this.cameraHelperMovement.transform.position.y + tarOffsetY, this.cameraHelperMovement.transform.position.z);
							}
							else if (this.gc.fourPlayerMode && this.playerAgent.worldSpaceGUI.openedObjectButtons)
							{
								if (base.name != "Camera")
								{
                                    if (this.playerAgent.isPlayer == 1 || this.playerAgent.isPlayer == 3)
									{
										tarOffsetX = -1.5f;
										tarOffsetY = -1.5f;
                                    }
                                    else
                                    {
										tarOffsetX = 1.5f;
										tarOffsetY = -1.5f;
                                    }
                                }
                                else
								{
									tarOffsetX = 0f;
									tarOffsetY = 0f;
								}
								this.cameraHelperMovement.transform.position = new Vector3(this.cameraHelperMovement.transform.position.x + tarOffsetX, this.cameraHelperMovement.transform.position.y + tarOffsetY, this.cameraHelperMovement.transform.position.z);
							}
							cameraFocused = true;
						}
					}
				}
			}
			// An open chest or NPC chest puts the helper on the chest database object, unless the
			// quest sheet is showing.
			if (!cameraFocused && (this.playerAgent.worldSpaceGUI.openedChest || this.playerAgent.worldSpaceGUI.openedNPCChest))
			{
				if ((!this.gc.coopMode || this.gc.ghostPlayer != null) && (!this.gc.fourPlayerMode || this.playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || (this.gc.splitScreen || this.gc.finishedLevelPlayer != null))
				{
					if (!this.gc.mainGUI.questSheetScript.canvasEnabled)
					{
						this.RevertTarget(this.playerAgent);
						this.cameraHelperMovement.SetPositionToObject(this.playerAgent.mainGUI.invInterface.chestDatabase.gameObject);
						cameraFocused = true;
					}
				}
			}
			// A player who has disappeared without finishing the level keeps the camera on their
			// own position.
			if (!cameraFocused && this.playerAgent.disappeared && !this.playerAgent.finishedLevel)
			{
				if ((!this.gc.coopMode || this.gc.ghostPlayer != null) && (!this.gc.fourPlayerMode || this.playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || (this.gc.splitScreen || this.gc.finishedLevelPlayer != null))
				{
					this.RevertTarget(this.playerAgent);
					this.cameraHelperMovement.SetPositionToObject(this.playerAgent.gameObject);
					cameraFocused = true;
				}
			}
			// Menus, death, falling into a hole or level editing put the camera on the player,
			// shifted so the open panel does not cover them.
			if (!cameraFocused && (this.playerAgent.mainGUI.openedCharacterSheet || this.playerAgent.mainGUI.openedInventory || this.playerAgent.mainGUI.openedBigImage || this.gc.mainGUI.openedCharacterSelect || this.playerAgent.mainGUI.openedCharacterCreation || this.playerAgent.mainGUI.openedScrollingMenu || this.playerAgent.mainGUI.openedScrollingMenuPersonal || this.playerAgent.mainGUI.openedSetSeed || this.playerAgent.dead || this.playerAgent.FellInHole() || this.gc.levelEditing))
			{
				if ((!this.gc.coopMode || this.gc.ghostPlayer != null) && (!this.gc.fourPlayerMode || this.playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || (this.gc.splitScreen || this.gc.finishedLevelPlayer != null))
				{
					if (!this.gc.mainGUI.questSheetScript.canvasEnabled)
					{
						this.RevertTarget(this.playerAgent);
						this.cameraHelperMovement.SetPositionToObject(this.playerAgent.gameObject);
						float tarOffsetX = -1.5f;
						float tarOffsetX2 = -4.5f;
						float tarOffsetY = 0f;
						// Outside split screen players 2 and 4 shift right, by 1.5 for a gamepad
						// inventory and 4.5 for the character sheet. Players 1 and 3 keep the left
						// defaults, and in split screen no one shifts.
						if (this.playerAgent.isPlayer == 1 || this.playerAgent.isPlayer == 3)
						{
							if (this.gc.splitScreen)
							{
								tarOffsetX = 0f;
								tarOffsetX2 = 0f;
							}
						}
						else if (this.playerAgent.isPlayer == 2 || this.playerAgent.isPlayer == 4)
						{
							//Do not do !this.gc.fourPlayerMode as it will break multiplayer ghost mode viewing
							if (this.gc.splitScreen)
							{
								tarOffsetX = 0f;
								tarOffsetX2 = 0f;
							}
							else
							{
								tarOffsetX = 1.5f;
								tarOffsetX2 = 4.5f;
							}
						}
						// The level editor always uses -1.5, even on split cameras.
						if (this.gc.levelEditing)
						{
							tarOffsetX = -1.5f; //This makes it look like NPC placers are still using an old pos in level editor
						}
						if ((!this.gc.coopMode || this.gc.ghostPlayer != null) && (!this.gc.fourPlayerMode || this.playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null) || (this.gc.splitScreen || this.gc.finishedLevelPlayer != null))
						{
							if (this.playerAgent.mainGUI.openedInventory && this.playerAgent.controllerType == "Gamepad")
							{
								this.cameraHelperMovement.transform.position = new Vector3(this.cameraHelperMovement.transform.position.x + tarOffsetX, this.cameraHelperMovement.transform.position.y + tarOffsetY, this.cameraHelperMovement.transform.position.z);
							}
							else if (this.playerAgent.mainGUI.openedCharacterSheet)
							{
								this.cameraHelperMovement.transform.position = new Vector3(this.cameraHelperMovement.transform.position.x + tarOffsetX2, this.cameraHelperMovement.transform.position.y + tarOffsetY, this.cameraHelperMovement.transform.position.z);
							}
                        }
						else if (base.name != "Camera")
						{
							this.cameraHelperMovement.transform.position = new Vector3(this.cameraHelperMovement.transform.position.x + tarOffsetX, this.cameraHelperMovement.transform.position.y + tarOffsetY, this.cameraHelperMovement.transform.position.z);
						}
						cameraFocused = true;
					}
				}
			}
			// Keyboard players: the helper sits on the player and leans toward the mouse by a
			// quarter of the mouse distance, up to 2 units. The lean is skipped when the keyboard
			// camera speed setting is 0 outside debug mode.
			if (!cameraFocused && this.playerAgent.controllerType == "Keyboard")
			{
				if (!this.gc.multiplayerMode || (!this.gc.mainGUI.openedQuestSheet && !this.gc.menuGUI.onMenu))
				{
					this.cameraHelperMovement.SetPositionToObject(this.playerAgent.gameObject);
					if (this.gc.sessionDataBig.cameraSpeedKeyboard != 0f || this.gc.debugMode)
					{
						this.cameraHelperMovement.RotateToMouseTr(this.actualCamera);
						this.cameraHelperMovement.MoveForwardTransform(Mathf.Clamp(this.cameraHelperMovement.GetDistanceMouse(base.gameObject, this.actualCamera) / 4f, 0f, (float)this.cameraMaxDist));
					}
				}
				else
				{
					// In online multiplayer, with the quest sheet or a menu open, the reticle is
					// reset and the helper stays on the player.
					this.RevertTarget(this.playerAgent);
					this.cameraHelperMovement.SetPositionToObject(this.playerAgent.gameObject);
				}
			}
			if (!cameraFocused)
			{
				// Doubles the helper's vertical lead: a helper 1 unit above the player moves to 2
				// above, while the horizontal lead is unchanged. This is skipped while a menu is
				// open.
				Vector3 vector = this.cameraHelper.transform.position - this.playerAgent.tr.position;
				float num = vector.y * 1f;
				if (!this.playerAgent.mainGUI.menuGUI.onMenu)
				{
					this.cameraHelper.transform.position = new Vector3(this.cameraHelper.transform.position.x, this.cameraHelper.transform.position.y + num, this.cameraHelper.transform.position.z);
				}
			}
			// Shared-view logic for co-op and four-player, skipped while paused.
			if (!cameraFocused && (this.gc.coopMode || this.gc.fourPlayerMode))
			{
                if (Time.timeScale > 0f)
                {
					// num3 counts players still in play: those neither ghost nor finished, or in
					// four-player outside arcade mode any player who has not finished.
					int num3 = 0;
                    for (int i = 0; i < this.gc.playerAgentList.Count; i++)
                    {
                        Agent item = this.gc.playerAgentList[i];
                        if (!item.ghost && !item.finishedLevel || (this.gc.fourPlayerMode && !this.gc.arcadeMode && !item.finishedLevel))
                        {
                            num3++;
                        }
                    }
                    // With two or more in play, num8 and num9 hold the players' horizontal and
                    // vertical spread. These drive splitting, merging, teleporting and zoom.
                    if (num3 > 1)
                    {
                        // Co-op splits beyond 24 units horizontally or 13.5 vertically, and merges
                        // only below 20 and 11.5. A spread between the two limits keeps the
                        // current mode.
                        float num4 = 24f;
                        float num5 = 20f;
                        float num6 = 13.5f;
                        float num7 = 11.5f;
                        float num8 = 0f;
                        float num9 = 0f;
						
						Vector2 average = Vector2.zero;
						float zoomMod = 0;
						if (gc.coopMode)
						{
							num8 = Mathf.Abs(this.gc.playerAgent.tr.position.x - this.gc.playerAgent2.tr.position.x);
							num9 = Mathf.Abs(this.gc.playerAgent.tr.position.y - this.gc.playerAgent2.tr.position.y);
						}
						else if (this.gc.fourPlayerMode)
						{
							// Builds the bounding box of active players. After the loop xBig holds
							// the smallest x, xSmall the smallest y, yBig the largest x and ySmall
							// the largest y. average is the box centre, and num8 and num9 its
							// width and height.
							float xBig = 10000f;
							float xSmall = 10000f;
							float yBig = 0f;
							float ySmall = 0f;
							for (int i = 0; i < this.gc.playerAgentList.Count; i++)
							{
								Agent agent = this.gc.playerAgentList[i];
								if (!agent.ghost && !agent.finishedLevel && !agent.disappearedArcade)
								{
									if (agent.tr.position.x < xBig)
									{
										xBig = agent.tr.position.x;
									}
									if (agent.tr.position.y < xSmall)
									{
										xSmall = agent.tr.position.y;
									}
									if (agent.tr.position.x > yBig)
									{
										yBig = this.gc.playerAgentList[i].tr.position.x;
									}
									if (agent.tr.position.y > ySmall)
									{
										ySmall = agent.tr.position.y;
									}
								}
							}
							average = new Vector2((yBig + xBig) / 2f, (ySmall + xSmall) / 2f);
							num8 = Mathf.Abs(xBig - yBig);
							num9 = Mathf.Abs(xSmall - ySmall);
                        }
						// Co-op split: it happens when the spread is too wide in "FullAndSplit"
						// mode unless noCameraSwitch is set, or at once in "Split" mode. It never
						// happens in the HomeBase level, while restarting, or during a cinematic.
						if (!this.gc.fourPlayerMode && this.gc.levelType != "HomeBase")
						{
							if (((num8 > num4 || num9 > num6) && !this.gc.noCameraSwitch && !this.gc.splitScreen && (this.gc.splitScreenMode == "FullAndSplit")) || (this.gc.splitScreenMode == "Split" && !this.gc.splitScreen))
							{
								if (!this.gc.loadLevel.restartingGame && !this.gc.cinematic)
								{
									// The shared camera is switched off and S1 and S2 on. When
									// player 1 uses the keyboard, S2 is toggled off first so its
									// disable and enable callbacks run again even if it was
									// already active.
									this.cameraScriptS1.GetComponent<LightingSystem>().enabled = false;
									this.cameraScript.gameObject.SetActive(false);
									if (this.gc.playerAgent.controllerType == "Keyboard")
									{
										this.cameraScriptS2.gameObject.SetActive(false);
										this.cameraScriptS2.gameObject.SetActive(true);
										this.cameraScriptS1.gameObject.SetActive(true);
									}
									else
									{
										this.cameraScriptS2.gameObject.SetActive(true);
										this.cameraScriptS1.gameObject.SetActive(true);
									}
									// Each split container and helper jump straight to their
									// player, so the new views start in place.
									this.cameraScriptS1.containerTr.position = new Vector3(this.gc.playerAgent.tr.position.x, this.gc.playerAgent.tr.position.y, this.cameraScriptS1.transform.parent.transform.position.z);
									this.cameraScriptS2.containerTr.position = new Vector3(this.gc.playerAgent2.tr.position.x, this.gc.playerAgent2.tr.position.y, this.cameraScriptS2.transform.parent.transform.position.z);
									this.cameraScriptS1.cameraHelper.transform.position = this.cameraScriptS1.containerTr.position;
									this.cameraScriptS2.cameraHelper.transform.position = this.cameraScriptS2.containerTr.position;
									// Each player now owns a split camera. splitScreen must be set
									// before ChangeLayers so the coroutine picks S1 and uses
									// per-player layers.
									this.gc.playerAgent.agentCamera = this.cameraScriptS1;
									this.gc.playerAgent2.agentCamera = this.cameraScriptS2;
									this.dividerImage.enabled = true;
									this.gc.splitScreen = true;
									ChangeLayers(true);
									// Toggling the lighting components off and back on runs their
									// disable and enable callbacks on the newly active cameras.
									if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
									{
										this.cameraScriptS2.GetComponent<LightingSystem>().enabled = false;
										this.cameraScriptS1.GetComponent<LightingSystem>().enabled = false;
										this.cameraScriptS1.GetComponent<LightingSystem>().enabled = true;
										this.cameraScriptS2.GetComponent<LightingSystem>().enabled = true;
									}
                                    // Once loading is complete, the switch is announced.
                                    // gc.SetSecondaryTimeScale(0.3f, 0.55f) runs outside online
                                    // multiplayer, followed by a fade, player indicators, the
                                    // minimap move and a sound. CameraSwitch runs only if neither
                                    // player is teleporting.
                                    if (this.gc.loadComplete)
                                    {
                                        if (!gc.multiplayerMode)
                                        {
											this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.3f, 0.55f));
										}                                    
										this.gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
										this.gc.playerAgent.StartCoroutine(this.gc.playerAgent.DisplayPlayerIndicator(0.6f));
										this.gc.playerAgent2.StartCoroutine(this.gc.playerAgent2.DisplayPlayerIndicator(0.6f));
										this.gc.minimap.SetMinimapPosition();
										this.gc.audioHandler.Play(this.gc.playerAgent, "SplitScreenSwitch");
										if (!this.gc.playerAgent.teleporting && !this.gc.playerAgent2.teleporting)
										{
											this.gc.CameraSwitch();
										}
									}
								}
							}
						}
						// Four-player "Split" mode splits as soon as two players are in play,
						// whatever their spread. S4's position and player 4 are skipped for
						// three-player sessions, where player4Blocker covers the empty quarter.
						if (this.gc.fourPlayerMode && this.gc.levelType != "HomeBase" && this.gc.splitScreenModeFourPlayer == "Split" && !this.gc.splitScreen && !this.gc.loadLevel.restartingGame && !this.gc.cinematic)
						{
							this.cameraScriptS1.GetComponent<LightingSystem>().enabled = false;
							this.cameraScript.gameObject.SetActive(false);
							if (this.gc.playerAgent.controllerType == "Keyboard")
							{
								this.cameraScriptS2.gameObject.SetActive(false);
								this.cameraScriptS2.gameObject.SetActive(true);
								this.cameraScriptS3.gameObject.SetActive(false);
								this.cameraScriptS3.gameObject.SetActive(true);
								if (!this.gc.sessionDataBig.threePlayer)
								{
									this.cameraScriptS4.gameObject.SetActive(false);
									this.cameraScriptS4.gameObject.SetActive(true);
								}
								this.cameraScriptS1.gameObject.SetActive(true);
							}
							else
							{
								this.cameraScriptS2.gameObject.SetActive(true);
								this.cameraScriptS1.gameObject.SetActive(true);
								this.cameraScriptS3.gameObject.SetActive(true);
								if (!this.gc.sessionDataBig.threePlayer)
								{
									this.cameraScriptS4.gameObject.SetActive(true);
								}
							}
							this.cameraScriptS1.containerTr.position = new Vector3(this.gc.playerAgent.tr.position.x, this.gc.playerAgent.tr.position.y, this.cameraScriptS1.transform.parent.transform.position.z);
							this.cameraScriptS2.containerTr.position = new Vector3(this.gc.playerAgent2.tr.position.x, this.gc.playerAgent2.tr.position.y, this.cameraScriptS2.transform.parent.transform.position.z);
							this.cameraScriptS3.containerTr.position = new Vector3(this.gc.playerAgent3.tr.position.x, this.gc.playerAgent3.tr.position.y, this.cameraScriptS3.transform.parent.transform.position.z);
							this.cameraScriptS1.cameraHelper.transform.position = this.cameraScriptS1.containerTr.position;
							this.cameraScriptS2.cameraHelper.transform.position = this.cameraScriptS2.containerTr.position;
							this.cameraScriptS3.cameraHelper.transform.position = this.cameraScriptS3.containerTr.position;
							if (!this.gc.sessionDataBig.threePlayer)
							{
								this.cameraScriptS4.containerTr.position = new Vector3(this.gc.playerAgent4.tr.position.x, this.gc.playerAgent4.tr.position.y, this.cameraScriptS4.transform.parent.transform.position.z);
								this.cameraScriptS4.cameraHelper.transform.position = this.cameraScriptS4.containerTr.position;
							}
							this.gc.playerAgent.agentCamera = this.cameraScriptS1;
							this.gc.playerAgent2.agentCamera = this.cameraScriptS2;
							this.gc.playerAgent3.agentCamera = this.cameraScriptS3;
							if (!this.gc.sessionDataBig.threePlayer)
							{
								this.gc.playerAgent4.agentCamera = this.cameraScriptS4;
							}
							this.dividerImage.enabled = true;
							this.dividerImage2.enabled = true;
							if (this.gc.sessionDataBig.threePlayer)
							{
								this.player4Blocker.enabled = true;
							}
							this.gc.splitScreen = true;
							ChangeLayers(true);
							if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
							{
								this.cameraScriptS2.GetComponent<LightingSystem>().enabled = false;
								this.cameraScriptS3.GetComponent<LightingSystem>().enabled = false;
								this.cameraScriptS4.GetComponent<LightingSystem>().enabled = false;
								this.cameraScriptS1.GetComponent<LightingSystem>().enabled = false;
								this.cameraScriptS1.GetComponent<LightingSystem>().enabled = true;
								this.cameraScriptS2.GetComponent<LightingSystem>().enabled = true;
								this.cameraScriptS3.GetComponent<LightingSystem>().enabled = true;
								this.cameraScriptS4.GetComponent<LightingSystem>().enabled = true;
							}
                            if (gc.loadComplete)
                            {
                                if (!gc.multiplayerMode)
                                {
                                    this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.3f, 0.55f));
                                }
                                this.gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
                                this.gc.playerAgent.StartCoroutine(this.gc.playerAgent.DisplayPlayerIndicator(0.6f));
                                this.gc.playerAgent2.StartCoroutine(this.gc.playerAgent2.DisplayPlayerIndicator(0.6f));
                                this.gc.playerAgent3.StartCoroutine(this.gc.playerAgent3.DisplayPlayerIndicator(0.6f));
                                if (!this.gc.sessionDataBig.threePlayer)
                                {
                                    this.gc.playerAgent4.StartCoroutine(this.gc.playerAgent4.DisplayPlayerIndicator(0.6f));
                                }
                                this.gc.audioHandler.Play(this.gc.playerAgent, "SplitScreenSwitch");
                            }
						}
						else if (this.gc.coopMode)
						{
							// Co-op in "Full" mode or in HomeBase cannot split, so a spread that
							// is too wide teleports player 2 to the other player instead.
							if (num8 > num4 || num9 > num6)
							{
								if (this.gc.splitScreenMode == "Full" || this.gc.levelType == "HomeBase")
								{
									if (!this.gc.cinematic)
									{
										this.gc.playerAgent2.TeleportToOtherPlayer();
										if(this.gc.loadComplete && !this.gc.playerAgent.teleporting)
                                        {
                                            if (!gc.multiplayerMode)
                                            {
                                                this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.3f, 0.55f));
                                            }
                                            this.gc.playerAgent2.StartCoroutine(this.gc.playerAgent2.DisplayPlayerIndicator(0.6f));
                                        }
										
									}
								}
							}
						}
						else if (this.gc.fourPlayerMode)
						{
							// Four-player full view: a living player whose position falls outside
							// the screen through their camera is teleported to the other player
							// nearest the group centre. Errors in the screen test are swallowed
							// and count as on-screen.
							if (this.gc.splitScreenModeFourPlayer == "Full" || this.gc.levelType == "HomeBase")
							{
								if (!this.gc.cinematic)
								{
									for (int i = 0; i < this.gc.playerAgentList.Count; i++)
									{
										Agent agent2 = this.gc.playerAgentList[i];
										bool flag = false;
										Vector3 vector2 = Vector3.zero;
										try
										{
											vector2 = agent2.agentCamera.originalCamera.WorldToScreenPoint(agent2.tr.position);
											if (vector2.x < 0f || vector2.y < 0f || vector2.x > (float)Screen.width || vector2.y > (float)Screen.height)
											{
												flag = true;
											}
										}
										catch {}
                                        if (flag && !agent2.dead)
										{
											float num11 = 10000f;
											Agent agent3 = null;
											for (int j = 0; j < this.gc.playerAgentList.Count; j++)
											{
												Agent agent4 = this.gc.playerAgentList[j];
												if (agent4 != agent2 && !agent4.disappearedArcade)
												{
													float num12 = Vector2.Distance(agent4.tr.position, average);
													if (num12 < num11)
													{
														agent3 = agent4;
														num11 = num12;
													}
												}
											}
											if (agent3 != null)
											{
												agent2.TeleportToOtherPlayer(agent3);
												if (this.gc.loadComplete)
												{
													agent2.StartCoroutine(agent2.DisplayPlayerIndicator(2f));
												}
											}
										}
									}
								}
							}
						}
						// Co-op merge: a spread under 20 by 11.5 with switching allowed, or a
						// cinematic, returns to the shared camera centred between both players,
						// unless the game is restarting. "Split" mode outside HomeBase and
						// cinematics never merges.
						if (!this.gc.fourPlayerMode)
						{
							if ((num8 < num5 && num9 < num7 && !this.gc.noCameraSwitch) || this.gc.cinematic)
							{
								if (this.gc.splitScreen)
								{
									if (this.gc.splitScreenMode == "FullAndSplit" || this.gc.splitScreenMode == "Full" || this.gc.levelType == "HomeBase" || this.gc.cinematic)
									{
										if (!this.gc.loadLevel.restartingGame)
										{
											this.cameraScript.gameObject.SetActive(true);
											this.cameraScriptS1.gameObject.SetActive(false);
											this.cameraScriptS2.gameObject.SetActive(false);
											this.cameraScript.containerTr.position = new Vector3((this.gc.playerAgent.tr.position.x + this.gc.playerAgent2.tr.position.x) / 2f, (this.gc.playerAgent.tr.position.y + this.gc.playerAgent2.tr.position.y) / 2f, this.cameraHelper.transform.position.z);
											this.cameraScript.cameraHelper.transform.position = this.cameraScript.containerTr.position;
											this.gc.playerAgent.agentCamera = this.cameraScript;
											this.gc.playerAgent2.agentCamera = this.cameraScript;
											this.dividerImage.enabled = false;
											this.gc.splitScreen = false;
											ChangeLayers(true);
											if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
											{
												this.cameraScript.GetComponent<LightingSystem>().enabled = false;
												this.cameraScript.GetComponent<LightingSystem>().enabled = true;
											}
                                            if (this.gc.loadComplete)
                                            {
                                                if (!gc.multiplayerMode && !gc.cinematic)
                                                {
													this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.3f, 0.55f));
												}
                                                this.gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
                                                if (gc.cinematic)
                                                {
                                                    // In a cinematic the shared container jumps to the
                                                    // shared camera's own player instead of showing
                                                    // indicators.
                                                    gc.cameraScript.containerTr.position = gc.cameraScript.playerAgent.tr.position;
                                                }
                                                else
                                                {
                                                    this.gc.playerAgent.StartCoroutine(this.gc.playerAgent.DisplayPlayerIndicator(2f));
                                                    this.gc.playerAgent2.StartCoroutine(this.gc.playerAgent2.DisplayPlayerIndicator(2f));
                                                }
												this.gc.minimap.SetMinimapPosition();
												this.gc.audioHandler.Play(this.gc.playerAgent, "SplitScreenSwitch");
											}
											// Player indicators are parked down and left of the
											// container by the orthographic size on both axes.
											this.gc.playerAgent.playerIndicator.tr.position = new Vector3(cameraScript.containerTr.position.x - cameraScript.originalCamera.orthographicSize, cameraScript.containerTr.position.y - cameraScript.originalCamera.orthographicSize, this.gc.playerAgent.playerIndicator.tr.position.z);
											this.gc.playerAgent2.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
										}
									}
								}
							}
						}
						// Four-player merge happens when split but the mode is "Full", the level
						// is HomeBase, or a cinematic runs. Players 2 to 4 are teleported to
						// player 1, except in cinematics, and the shared camera is centred on the
						// average of the three or four positions.
						if (this.gc.fourPlayerMode && this.gc.splitScreen)
						{
							if (this.gc.splitScreenModeFourPlayer == "Full" || this.gc.levelType == "HomeBase" || this.gc.cinematic)
							{
								if (!this.gc.loadLevel.restartingGame)
								{
									this.cameraScript.gameObject.SetActive(true);
									this.cameraScriptS1.gameObject.SetActive(false);
									this.cameraScriptS2.gameObject.SetActive(false);
									this.cameraScriptS3.gameObject.SetActive(false);
									this.cameraScriptS4.gameObject.SetActive(false);
									if (!this.gc.cinematic)
									{
										this.gc.playerAgent2.TeleportToOtherPlayer(this.gc.playerAgent);
										this.gc.playerAgent3.TeleportToOtherPlayer(this.gc.playerAgent);
										if (!this.gc.sessionDataBig.threePlayer)
										{
											this.gc.playerAgent4.TeleportToOtherPlayer(this.gc.playerAgent);
										}
									}
									if (this.gc.sessionDataBig.threePlayer)
									{
										this.cameraScript.containerTr.position = new Vector3((this.gc.playerAgent.tr.position.x + this.gc.playerAgent2.tr.position.x + this.gc.playerAgent3.tr.position.x) / 3f, (this.gc.playerAgent.tr.position.y + this.gc.playerAgent2.tr.position.y + this.gc.playerAgent3.tr.position.y) / 3f, this.cameraHelper.transform.position.z);
									}
									else
									{
										this.cameraScript.containerTr.position = new Vector3((this.gc.playerAgent.tr.position.x + this.gc.playerAgent2.tr.position.x + this.gc.playerAgent3.tr.position.x + this.gc.playerAgent4.tr.position.x) / 4f, (this.gc.playerAgent.tr.position.y + this.gc.playerAgent2.tr.position.y + this.gc.playerAgent3.tr.position.y + this.gc.playerAgent4.tr.position.y) / 4f, this.cameraHelper.transform.position.z);
										
									}
									this.cameraScript.cameraHelper.transform.position = this.cameraScript.containerTr.position;
									this.gc.playerAgent.agentCamera = this.cameraScript;
									this.gc.playerAgent2.agentCamera = this.cameraScript;
									this.gc.playerAgent3.agentCamera = this.cameraScript;
									if (!this.gc.sessionDataBig.threePlayer)
									{
										this.gc.playerAgent4.agentCamera = this.cameraScript;
									}
									this.dividerImage.enabled = false;
									this.dividerImage2.enabled = false;
									this.player4Blocker.enabled = false;
									this.gc.splitScreen = false;
									ChangeLayers(true);
									if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
									{
										this.cameraScript.GetComponent<LightingSystem>().enabled = false;
										this.cameraScript.GetComponent<LightingSystem>().enabled = true;
									}
                                    if (gc.loadComplete)
                                    {
                                        if (!gc.multiplayerMode && !gc.cinematic)
                                        {
											this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.3f, 0.55f));
										}
                                        this.gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
                                        if (gc.cinematic)
                                        {
                                            gc.cameraScript.containerTr.position = gc.cameraScript.playerAgent.tr.position;
                                        }
                                        else
                                        {
                                            this.gc.playerAgent.StartCoroutine(this.gc.playerAgent.DisplayPlayerIndicator(2f));
                                            this.gc.playerAgent2.StartCoroutine(this.gc.playerAgent2.DisplayPlayerIndicator(2f));
                                            this.gc.playerAgent3.StartCoroutine(this.gc.playerAgent3.DisplayPlayerIndicator(2f));
                                            if (!this.gc.sessionDataBig.threePlayer)
                                            {
                                                this.gc.playerAgent4.StartCoroutine(this.gc.playerAgent4.DisplayPlayerIndicator(2f));
                                            }
                                        }
                                        this.gc.audioHandler.Play(this.gc.playerAgent, "SplitScreenSwitch");
                                    }
									this.gc.playerAgent.playerIndicator.tr.position = new Vector3(cameraScript.containerTr.position.x - cameraScript.originalCamera.orthographicSize, cameraScript.containerTr.position.y - cameraScript.originalCamera.orthographicSize, this.gc.playerAgent.playerIndicator.tr.position.z);
									this.gc.playerAgent2.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
									this.gc.playerAgent3.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
									if (!this.gc.sessionDataBig.threePlayer)
									{
										this.gc.playerAgent4.playerIndicator.tr.position = gc.playerAgent.playerIndicator.tr.position;
									}
								}
							}
						}
						// Shared-camera zoom when not split is 0.9 for small spreads. Beyond 2 by
						// 1 it drops by a fortieth of (dx − 2 + 2(dy − 0.9)), kept within 0.72 to
						// 0.9. A spread of 6 by 1.9 gives 0.75, and 10 by 4.9 gives 0.5, clamped
						// to 0.72.
						if (base.name == "Camera" && !this.gc.splitScreen)
						{
							float num13 = 0f;
							if (this.gc.coopMode || this.gc.fourPlayerMode)
							{
								if (num8 > 2f || num9 > 1f)
								{
									if (!this.gc.cinematic)
									{
										num13 = Mathf.Clamp(0.9f - (num8 - 2f + (num9 - 0.9f) * 2f) / 40f, 0.72f, 0.9f);
									}
									else
									{
										num13 = 0.9f;
									}
								}
								else
								{
									num13 = 0.9f;
								}
							}
							// Menu framing: flag2 and flag3 shift 2 units left or right for the
							// panels of players 1 and 3 or 2 and 4. flag4 and flag5 shift 1.12
							// units up or down for the top or bottom pair. flag6 makes the zoom
							// drop by 0.1 only once, however many menus are open.
							float tarOffsetX3 = 0f;
							float tarOffsetY2 = 0f;
							bool flag2 = false;
							bool flag3 = false;
							bool flag4 = false;
							bool flag5 = false;
							bool flag6 = false;
							// In co-op the shift is direct instead: −2 for player 1's gamepad
							// inventory or big image, −4.6 for the character sheet, and the
							// mirrored values for player 2. In four-player, player 1 opening the
							// inventory gives an offset of (−2, +1.12) and zoom 0.8 instead of
							// 0.9.
							if ((this.gc.playerAgent.mainGUI.openedInventory && this.gc.playerAgent.controllerType == "Gamepad") || this.gc.playerAgent.mainGUI.openedBigImage)
							{
								if (this.gc.coopMode)
								{
									tarOffsetX3 -= 2f;
								}
								if (this.gc.fourPlayerMode)
								{
									flag2 = true;
									flag4 = true;
								}
								if (!flag6)
								{
									num13 -= 0.1f;
								}
								flag6 = true;
							}
							else if (this.gc.playerAgent.mainGUI.openedCharacterSheet)
							{
								if (this.gc.coopMode)
								{
									tarOffsetX3 -= 4.6f;
								}
								if (this.gc.fourPlayerMode)
								{
									flag2 = true;
									flag4 = true;
								}
								if (!flag6)
								{
									num13 -= 0.1f;
								}
								flag6 = true;
							}
							else if (this.gc.playerAgent.mainGUI.openedScrollingMenuPersonal) //for the personal menu
							{
								if (this.gc.coopMode || this.gc.fourPlayerMode)
								{
									flag2 = true;
									flag4 = true;
									if (!flag6)
									{
										num13 -= 0.1f;
									}
									flag6 = true;
								}
							}
							if (this.gc.playerAgent2.mainGUI.openedInventory || this.gc.playerAgent2.mainGUI.openedBigImage)
							{
								if (this.gc.coopMode)
								{
									tarOffsetX3 += 2f;
								}
								if (this.gc.fourPlayerMode)
								{
									flag3 = true;
									flag4 = true;
								}
								if (!flag6)
								{
									num13 -= 0.1f;
								}
								flag6 = true;
							}
							else if (this.gc.playerAgent2.mainGUI.openedCharacterSheet)
							{
								if (this.gc.coopMode)
								{
									tarOffsetX3 += 4.6f;
								}
								if (this.gc.fourPlayerMode)
								{
									flag3 = true;
									flag4 = true;
								}
								if (!flag6)
								{
									num13 -= 0.1f;
								}
								flag6 = true;
							}
							else if (this.gc.playerAgent2.mainGUI.openedScrollingMenuPersonal)
							{
								if (this.gc.coopMode || this.gc.fourPlayerMode)
								{
									flag3 = true;
									flag4 = true;
									if (!flag6)
									{
										num13 -= 0.1f;
									}
									flag6 = true;
								}
							}
							if (this.gc.fourPlayerMode)
							{
								if (this.gc.playerAgent3.mainGUI.openedInventory || this.gc.playerAgent3.mainGUI.openedBigImage)
								{
									flag2 = true;
									flag5 = true;
									if (!flag6)
									{
										num13 -= 0.1f;
									}
									flag6 = true;
								}
								else if (this.gc.playerAgent3.mainGUI.openedCharacterSheet)
								{
									flag2 = true;
									flag5 = true;
									if (!flag6)
									{
										num13 -= 0.1f;
									}
									flag6 = true;
								}
								else if (this.gc.playerAgent3.mainGUI.openedScrollingMenuPersonal && this.gc.fourPlayerMode)
								{
									flag2 = true;
									flag5 = true;
									if (!flag6)
									{
										num13 -= 0.1f;
									}
									flag6 = true;
								}
								if (this.gc.playerAgent4.mainGUI.openedInventory || this.gc.playerAgent4.mainGUI.openedBigImage)
								{
									flag3 = true;
									flag5 = true;
									if (!flag6)
									{
										num13 -= 0.1f;
									}
									flag6 = true;
								}
								else if (this.gc.playerAgent4.mainGUI.openedCharacterSheet)
								{
									flag3 = true;
									flag5 = true;
									if (!flag6)
									{
										num13 -= 0.1f;
									}
									flag6 = true;
								}
								else if (this.gc.playerAgent4.mainGUI.openedScrollingMenuPersonal && this.gc.fourPlayerMode)
								{
									flag3 = true;
									flag5 = true;
									if (!flag6)
									{
										num13 -= 0.1f;
									}
									flag6 = true;
								}
							}
							if (this.gc.coopMode || this.gc.fourPlayerMode)
							{
								if (flag2)
								{
									tarOffsetX3 -= 2f;
								}
								if (flag3)
								{
									tarOffsetX3 += 2f;
								}
								if (flag4)
								{
									tarOffsetY2 += 1.12f;
								}
								if (flag5)
								{
									tarOffsetY2 -= 1.12f;
								}
							}

							// Zoom follows the spread only after 1.5 s of level time, or in debug
							// mode, at the slower speed of 0.05. Before that the zoom eases toward
							// the existing zoomLevel at 0.1.
							if (this.gc.timeSinceLoad > 1.5f || this.gc.debugMode) //Is so that it doesn't look like an issue at the start of the game when it renders
							{
								zoomLevel = num13;
								this.zoomSpeed = 0.05f;
							}
							else
							{
								this.zoomSpeed = 0.1f;
							}
							// The helper goes to the midpoint of the two co-op players, or to the
							// four-player box centre, plus the menu offsets.
							if (gc.coopMode)
							{
								cameraHelper.transform.position = new Vector3((gc.playerAgent.tr.position.x + gc.playerAgent2.tr.position.x) / 2f + tarOffsetX3, (gc.playerAgent.tr.position.y + gc.playerAgent2.tr.position.y) / 2f, cameraHelper.transform.position.z);
							}
							else if (this.gc.fourPlayerMode)
							{
								cameraHelper.transform.position = new Vector3(average.x + tarOffsetX3, average.y + tarOffsetY2, cameraHelper.transform.position.z);
							}
							// A gamepad player 1 or 2 who is interacting, or has an interface
							// showing, gets their reticle reset.
							if (this.gc.playerAgent.controllerType == "Gamepad")
							{
								if ((this.gc.playerAgent.interactionHelper.interactionObject != null && (this.gc.serverPlayer || this.gc.playerAgent.interactionHelper.clientInteracting)) || this.gc.playerAgent.mainGUI.showingInterface)
								{
									this.RevertTarget(this.gc.playerAgent);
								}
							}
							if (this.gc.playerAgent2.controllerType == "Gamepad")
							{
								if ((this.gc.playerAgent2.interactionHelper.interactionObject != null && (this.gc.serverPlayer || this.gc.playerAgent2.interactionHelper.clientInteracting)) || this.gc.playerAgent2.mainGUI.showingInterface)
								{
									this.RevertTarget(this.gc.playerAgent2);
								}
							}
						}
					}
					else
					{
						// With fewer than two players in play, a split view merges onto the shared
						// camera centred on whichever of players 1 and 2 is not a ghost or
						// finished. This does not apply in four-player "Split" outside HomeBase
						// and cinematics. The shared camera's ZoomFactor is set to about 0.5 and
						// then eases toward 0.9.
						if (!this.gc.fourPlayerMode || this.gc.levelType == "HomeBase" || this.gc.splitScreenModeFourPlayer != "Split" || this.gc.cinematic)
						{
							if (this.gc.splitScreen)
							{
								this.cameraScript.gameObject.SetActive(true);
								this.cameraScriptS1.gameObject.SetActive(false);
								this.cameraScriptS2.gameObject.SetActive(false);
								if (this.gc.playerAgent.ghost || this.gc.playerAgent.finishedLevel)
								{
									this.cameraScript.containerTr.position = this.gc.playerAgent2.tr.position;
								}
								else if (this.gc.playerAgent2.ghost || this.gc.playerAgent2.finishedLevel)
								{
									this.cameraScript.containerTr.position = this.gc.playerAgent.tr.position;
								}
								this.gc.playerAgent.agentCamera = this.cameraScript;
								this.gc.playerAgent2.agentCamera = this.cameraScript;
								this.dividerImage.enabled = false;
								this.player4Blocker.enabled = false;
								this.gc.splitScreen = false;
								ChangeLayers(true);
								gc.cameraScript.actualCamera.ZoomFactor = 0.49999997f;
								this.gc.mainGUI.fader.GetComponent<Fader>().FadeSplit();
								if (this.gc.lightingType == "Full" || this.gc.lightingType == "Med")
								{
									this.cameraScript.GetComponent<LightingSystem>().enabled = false;
									this.cameraScript.GetComponent<LightingSystem>().enabled = true;
								}
							}
							if (base.name == "Camera")
							{
								this.cameraScript.zoomLevel = 0.9f;
							}
						}
					}
					// Split cameras outside debugControls hold zoom 0.8 in co-op and 0.6 in
					// four-player.
					if (this.gc.splitScreen && base.name != "Camera" && !this.gc.debugControls)
					{
						if (this.gc.coopMode)
						{
							this.zoomLevel = 0.8f;
						}
						else if (this.gc.fourPlayerMode)
						{
							this.zoomLevel = 0.6f;
						}
					}
				}
			}
		}
		// num2 is this gamepad player's camera speed setting. When player 1 uses the keyboard,
		// later players read the setting one slot down, so player 3 reads G2. num16 divides the
		// player's velocity for the camera lead: 3 by default, 2 at speed 0.025, 5 at 0.3.
		float num2 = 0f;
		float num16 = 3f;
		if (this.playerAgent.controllerType == "Gamepad")
		{
			if (this.gc.debugMode)
			{
				num2 = 0.025f;
			}
			else if (!this.gc.fourPlayerMode)
			{
				if (this.playerAgent.isPlayer == 1)
				{
					num2 = this.gc.sessionDataBig.cameraSpeedG1;
				}
				if (this.gc.coopMode && this.playerAgent.isPlayer == 2)
				{
					if (this.gc.playerAgent.controllerType == "Keyboard")
					{
						num2 = this.gc.sessionDataBig.cameraSpeedG1;
					}
					else
					{
						num2 = this.gc.sessionDataBig.cameraSpeedG2;
					}
				}
			}
			else if (this.gc.fourPlayerMode)
			{
				if (this.playerAgent.isPlayer == 1)
				{
					num2 = this.gc.sessionDataBig.cameraSpeedG1;
				}
				if (this.playerAgent.isPlayer == 2)
				{
					if (this.gc.playerAgent.controllerType == "Keyboard")
					{
						num2 = this.gc.sessionDataBig.cameraSpeedG1;
					}
					else
					{
						num2 = this.gc.sessionDataBig.cameraSpeedG2;
					}
				}
				else if (this.playerAgent.isPlayer == 3)
				{
					if (this.gc.playerAgent.controllerType == "Keyboard")
					{
						num2 = this.gc.sessionDataBig.cameraSpeedG2;
					}
					else
					{
						num2 = this.gc.sessionDataBig.cameraSpeedG3;
					}
				}
				else if (this.playerAgent.isPlayer == 4)
				{
					if (this.gc.playerAgent.controllerType == "Keyboard")
					{
						num2 = this.gc.sessionDataBig.cameraSpeedG3;
					}
					else
					{
						num2 = this.gc.sessionDataBig.cameraSpeedG4;
					}
				}
			}
			if (num2 == 0.025f)
			{
				num16 = 2f;
				
			}
			else if (num2 == 0.3f)
			{
				num16 = 5f;
			}
		}
		// Plain follow eases toward cameraHelper. It applies to keyboard players, an empty or null
		// controller type, no active aiming, or a shared multiplayer view not handed to one
		// player. The rate per 60 Hz frame is the keyboard speed setting (0.1 if 0), or 0.1 during
		// fastLerpTime or debug mode.
		if (this.playerAgent.controllerType == "Keyboard" || this.playerAgent.controllerType == string.Empty || this.playerAgent.controllerType == null || !this.followTarget || (((this.gc.coopMode || this.gc.fourPlayerMode) && !this.gc.splitScreen && (!this.gc.coopMode || !(this.gc.ghostPlayer != null)) && ((!this.gc.fourPlayerMode || !(this.playerAgent.mainGUI.arcadeGUIScript.CanGiveCamera() == null)) && !(this.gc.finishedLevelPlayer != null)))))
		{
			float num17 = this.gc.sessionDataBig.cameraSpeedKeyboard;
			if (num17 == 0f)
			{
				num17 = 0.1f;
			}
			if (this.fastLerpTime > 0f || this.gc.debugMode)
			{
				this.containerTr.position = Vector3.Lerp(this.containerTr.position, this.cameraHelper.transform.position, 0.1f * Time.deltaTime * 60f);
			}
			else
			{
				this.containerTr.position = Vector3.Lerp(this.containerTr.position, this.cameraHelper.transform.position, num17 * Time.deltaTime * 60f);
			}
		}
		else if (this.fastLerpTime > 0f)
		{
			// Gamepad follow leads by velocity / num16: moving 6 units a second with num16 at 3
			// puts the goal 2 units ahead. Free aim aims at targetHelperItemPos and normal aim at
			// the target. A speed setting of 0 aims at the player itself at 0.025.
			this.containerTr.position = Vector3.Lerp(this.containerTr.position, new Vector3(this.playerAgent.target.tr.position.x + this.playerAgent.rb.velocity.x / num16, this.playerAgent.target.tr.position.y + this.playerAgent.rb.velocity.y / num16, this.playerAgent.target.tr.position.z), 0.1f * Time.deltaTime * 60f);
		}
		else if (this.playerAgent.mainGUI.showingTarget)
		{
			this.containerTr.position = Vector3.Lerp(this.containerTr.position, new Vector3(this.targetHelperItemPos.x + this.playerAgent.rb.velocity.x / num16, this.targetHelperItemPos.y + this.playerAgent.rb.velocity.y / num16, this.targetHelperItemPos.z), 0.1f * Time.deltaTime * 60f);
		}
		else
		{
			float num18 = num2;
			Vector3 vector3 = this.playerAgent.target.tr.position;
			if (num18 == 0f)
			{
				num18 = 0.025f;
				vector3 = this.playerAgent.tr.position;
			}
			this.containerTr.position = Vector3.Lerp(this.containerTr.position, new Vector3(vector3.x + this.playerAgent.rb.velocity.x / num16, vector3.y + this.playerAgent.rb.velocity.y / num16, this.playerAgent.target.tr.position.z), num18 * Time.deltaTime * 60f);
		}
		// A bump lasts one frame here. The helper is placed on the container and turned along the
		// bump agent's aim: the mouse, the target's rotation, or facing minus 90°. It is moved
		// back by bumpAmount hundredths of a unit, then the container jumps there and bumping is
		// cleared.
		if (this.bumping)
		{
			if (this.bumpTime > 0f)
			{
				this.bumpHelperMovement.SetPositionToObject(this.containerTr.gameObject);
				if (this.bumpAgent.controllerType == "Keyboard")
				{
					this.bumpHelperMovement.RotateToMouseTr(this.actualCamera);
				}
				else if (this.bumpAgent.target.AttackTowardTarget())
				{
					this.bumpHelper.transform.rotation = Quaternion.Euler(0f, 0f, this.bumpAgent.target.transform.eulerAngles.z);
				}
				else
				{
					this.bumpHelper.transform.rotation = Quaternion.Euler(0f, 0f, this.bumpAgent.tr.eulerAngles.z - 90f);
				}
				this.bumpHelperMovement.MoveForwardTransform(-this.bumpAmount * 0.01f);
				this.bumpTime -= Time.deltaTime;

                containerTr.position = this.bumpHelper.transform.position;
                this.bumping = false;
            }
			else
			{
				// A bump with no time left only clears the flag and zeroes the local offset.
				this.bumping = false;
				this.tr.localPosition = new Vector2(0f, 0f);
			}
		}
		if (this.fastLerpTime > 0f)
		{
			this.fastLerpTime -= Time.deltaTime;
		}
		// Both tk2d cameras share the eased zoom. The Unity camera's orthographic size is
		// recomputed from it, and the player indicator placement above reads that size.
		this.actualCamera.ZoomFactor = Mathf.Lerp(this.actualCamera.ZoomFactor, zoomLevel, zoomSpeed * Time.deltaTime * 60f);
		this.worldSpaceCamera.ZoomFactor = this.actualCamera.ZoomFactor;
		this.originalCamera.orthographicSize = 5.4f / actualCamera.ZoomFactor;
		this.curPosition = this.tr.position;
	}

    public float followSpeed = 1f;
	public float minZoomSpeed = 20f;
	public float maxZoomSpeed = 40f;
	public float maxZoomFactor = 0.6f;
}
