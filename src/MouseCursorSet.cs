/*
 * Picks the mouse cursor texture and cursor lock state each time its update method is called,
 * based on cinematics, level editing, menus and the target display. Start waits in a coroutine
 * until the game controller reports its events have started, then RealStart caches the GUI
 * references and textures the update path needs. The update method walks a fixed priority chain
 * and passes a cursor name to SetCursor, which touches the system cursor only when the name
 * changes.
 */
using UnityEngine;
using System.Collections;

public class MouseCursorSet : MonoBehaviour {

    public GameController gc;
    public GameResources gr;
	public bool showingInterface;
    public bool overInterface;
    public bool itemTargeting;
    public MainGUI mainGUI;
    public WorldSpaceGUI worldSpaceGUI;
    private Texture2D cursorNormal, cursorNormalRed, cursorTarget, cursorTarget2, cursorTargetHighlight;
    public string curCursor;
    /// <summary>
    /// Set by RealStart; until then the textures and GUI references are unassigned, so the update
    /// method returns early.
    /// </summary>
    private bool realStarted;

	// Use this for initialization
	void Start () {
        gc = GameController.gameController;
        gr = gc.gameResources;
        StartCoroutine(YieldUntilMultStart());
	}

    /// <summary>
    /// Polls once per frame; if gameEventsStarted never becomes true, RealStart is never called.
    /// </summary>
    IEnumerator YieldUntilMultStart()
    {
        while (!gc.gameEventsStarted)
        {
            yield return null;
        }

        RealStart();
    }

    public void RealStart()
    {
        realStarted = true;
        mainGUI = gc.playerAgent.mainGUI;
        worldSpaceGUI = gc.playerAgent.worldSpaceGUI;
        cursorNormal = gr.mouseCursors[0];
        // Index 5 is read, so mouseCursors must hold at least six textures.
        cursorNormalRed = gr.mouseCursors[5];
        cursorTarget = gr.mouseCursors[1];
        cursorTarget2 = gr.mouseCursors[2];
        cursorTargetHighlight = gr.mouseCursors[3];
    }

    public void SetCursor(string cursorType)
    {
        // Repeating the current name does nothing; a name matching no case still overwrites
        // curCursor but leaves the system cursor unchanged.
        if (curCursor != cursorType)
        {
            curCursor = cursorType;
            switch (cursorType)
            {
                case "Normal":
                    Cursor.SetCursor(cursorNormal, Vector2.zero, CursorMode.Auto);
                    gc.SetCursorLocked(false);
                    break;
                case "NormalRed":
                    Cursor.SetCursor(cursorNormalRed, Vector2.zero, CursorMode.Auto);
                    gc.SetCursorLocked(false);
                    break;
                case "Target":
                    // Target cursors click at a 32 by 32 pixel offset from the texture's top-left
                    // corner, while normal cursors click at the corner itself.
                    Cursor.SetCursor(cursorTarget, new Vector2(32f, 32f), CursorMode.Auto);
                    gc.SetCursorLocked(true);
                    break;
                case "Target2":
                    Cursor.SetCursor(cursorTarget2, new Vector2(32f, 32f), CursorMode.Auto);
                    gc.SetCursorLocked(true);
                    break;
                case "TargetHighlight":
                    Cursor.SetCursor(cursorTargetHighlight, new Vector2(32f, 32f), CursorMode.Auto);
                    gc.SetCursorLocked(true);
                    break;
                default:
                    break;
            }
        }
    }

	
	/// <summary>
	/// Branches run in priority order: cinematic, then level editing, then an open menu, then the
	/// target display, then whether the interface is hidden.
	/// </summary>
	public void LateUpdatMouseCursorSet ()
    {
        if (!gc.gameEventsStarted || !realStarted || gc.consoleVersion)
        {
            // Before startup or on console, only the open-menu case is handled, and only off
            // console.
            if (!gc.consoleVersion && gc.menuGUI.onMenu)
            {
                SetCursor("Normal");
            }
            return;
        }
        if (gc.cinematic)
        {
            SetCursor("Normal");
        }
        else if (gc.levelEditing)
        {
            if (gc.levelEditor.mode == "Draw" && !gc.levelEditor.overInterface && !gc.levelEditor.loadMenu.activeSelf)
            {
                SetCursor("NormalRed");
            }
            else
            {
                SetCursor("Normal");
            }


        }
        else if (gc.menuGUI.onMenu)
        {
            SetCursor("Normal");
        }
        else if (mainGUI.showingTarget)
        {
            // Cursor and text background change together: red background with Target2, green with
            // TargetHighlight.
            if (!mainGUI.invInterface.cursorHighlight)
            {
                SetCursor("Target2");
                mainGUI.invInterface.cursorTextBackgroundImage2.color = mainGUI.invInterface.backgroundColorRed;
            }
            else
            {
                SetCursor("TargetHighlight");
                mainGUI.invInterface.cursorTextBackgroundImage2.color = mainGUI.invInterface.backgroundColorGreen;
            }
        }
        else if (!mainGUI.showingInterface)
        {
            // With the interface hidden, the crosshair shows only when the pointer is over no GUI
            // and neither control mapper is open.
            if (mainGUI.overInterface || worldSpaceGUI.overInterface || mainGUI.menuGUI.controlMapper.isOpen || mainGUI.menuGUI.controlMapper2.isOpen)
            {
                SetCursor("Normal");
            }
            else
            {
                SetCursor("Target");
            }

        }
        else
        {
            SetCursor("Normal");
        }

        // These flags are cleared after each full pass, so they hold only until the next call; the
        // early return skips this reset.
        showingInterface = false;
        overInterface = false;
        itemTargeting = false;
    }
}
