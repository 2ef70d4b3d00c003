/*
 * Tints a UI element's Image every frame so that a gamepad player's current menu selection shows
 * in a highlight colour, while that player's other elements show their own background colour.
 * Start and Update first work out which Agent owns the element, using a parent MainGUI or
 * WorldSpaceGUI and then the name of the element's great-grandparent transform. That name chooses
 * one of four coroutines, which each frame poll GameController until the matching player agent
 * exists. The findingAgent flag, shared by the coroutines and Update, stops a second poll from
 * starting while one is already running.
 */
using Rewired;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectableHelper : MonoBehaviour
{
	public GameController gc;

	public Selectable selectable;

	public MainGUI mainGUI;

	public WorldSpaceGUI worldSpaceGUI;

	public Agent agent;

	public Agent agent2;

	public Image image;

	public Text myText;

	public RectTransform myRect;

	public RectTransform myTextRect;

	public static float biggestSize;

	public static bool revertBiggestSize;

	public static float biggestSize2;

	public static bool revertBiggestSize2;

	public bool justOpened;

	/// <summary>
	/// True while a WaitForPlayerAgent coroutine is polling; Update then leaves agent alone until
	/// that coroutine assigns it.
	/// </summary>
	private bool findingAgent;

	private void Awake()
	{
	}

	private void Start()
	{
		gc = GameController.gameController;
		selectable = GetComponent<Selectable>();
		image = GetComponent<Image>();
		myRect = GetComponent<RectTransform>();
		mainGUI = GetComponentInParent<MainGUI>();
		worldSpaceGUI = GetComponentInParent<WorldSpaceGUI>();
		// With no MainGUI parent, reading mainGUI.agent throws, and the catch falls back to the
		// WorldSpaceGUI's agent.
		try
		{
			agent = mainGUI.agent;
		}
		catch
		{
			agent = worldSpaceGUI.agent;
		}
		if (!findingAgent)
		{
			// A great-grandparent named "Player1" means player one. In coop mode any other name
			// means player two, and in four-player mode the names Player2 to Player4 choose a
			// player. A finished coroutine overwrites the agent taken from the GUI.
			if (transform.parent.transform.parent.transform.parent.name == "Player1")
			{
				StartCoroutine(WaitForPlayerAgent());
			}
			else if (gc.coopMode)
			{
				StartCoroutine(WaitForPlayerAgent2());
			}
			else if (gc.fourPlayerMode)
			{
				if (transform.parent.transform.parent.transform.parent.name == "Player2")
				{
					StartCoroutine(WaitForPlayerAgent2());
				}
				else if (transform.parent.transform.parent.transform.parent.name == "Player3")
				{
					StartCoroutine(WaitForPlayerAgent3());
				}
				else if (transform.parent.transform.parent.transform.parent.name == "Player4")
				{
					StartCoroutine(WaitForPlayerAgent4());
				}
			}
		}
	}

	/// <summary>
	/// Yields one frame at a time until gc.playerAgent is set, then adopts it and clears
	/// findingAgent.
	/// </summary>
	private IEnumerator WaitForPlayerAgent()
	{
		findingAgent = true;
		while (gc.playerAgent == null)
		{
			yield return null;
		}
		agent = gc.playerAgent;
		findingAgent = false;
	}

	private IEnumerator WaitForPlayerAgent2()
	{
		findingAgent = true;
		while (gc.playerAgent2 == null)
		{
			yield return null;
		}
		agent = gc.playerAgent2;
		findingAgent = false;
	}

	private IEnumerator WaitForPlayerAgent3()
	{
		findingAgent = true;
		while (gc.playerAgent3 == null)
		{
			yield return null;
		}
		agent = gc.playerAgent3;
		findingAgent = false;
	}

	private IEnumerator WaitForPlayerAgent4()
	{
		findingAgent = true;
		while (gc.playerAgent4 == null)
		{
			yield return null;
		}
		agent = gc.playerAgent4;
		findingAgent = false;
	}

	private void Update()
	{
		if (agent != null)
		{
			// Keyboard-driven agents return here, so their element colours are never changed.
			if (!(agent.controllerType != "Keyboard"))
			{
				return;
			}
			// This block always follows player one's selection; the checks below run afterwards
			// and overwrite the colour for an element owned by player two, three or four.
			if (gc.playerAgent.mainGUI.curSelected != null)
			{
				if (gc.playerAgent.mainGUI.curSelected == selectable)
				{
					// The selected colour is the same red for every player; only the unselected
					// colours differ by player.
					image.color = new Color32(100, 0, 0, byte.MaxValue);
				}
				else
				{
					image.color = new Color32(0, 20, 53, byte.MaxValue);
				}
			}
			if (gc.coopMode && gc.playerAgent2 == agent && gc.playerAgent2.mainGUI.curSelected != null)
			{
				if (gc.playerAgent2.mainGUI.curSelected == selectable)
				{
					image.color = new Color32(100, 0, 0, byte.MaxValue);
				}
				else
				{
					image.color = new Color32(0, 36, 9, byte.MaxValue);
				}
			}
			// Outside four-player mode nothing below applies.
			if (!gc.fourPlayerMode)
			{
				return;
			}
			// Else-if chain: only the first player whose agent matches and who has a selection
			// sets the colour.
			if (gc.playerAgent2 == agent && gc.playerAgent2.mainGUI.curSelected != null)
			{
				if (gc.playerAgent2.mainGUI.curSelected == selectable)
				{
					image.color = new Color32(100, 0, 0, byte.MaxValue);
				}
				else
				{
					image.color = new Color32(0, 36, 9, byte.MaxValue);
				}
			}
			else if (gc.playerAgent3 == agent && gc.playerAgent3.mainGUI.curSelected != null)
			{
				if (gc.playerAgent3.mainGUI.curSelected == selectable)
				{
					image.color = new Color32(100, 0, 0, byte.MaxValue);
				}
				else
				{
					image.color = new Color32(53, 0, 29, byte.MaxValue);
				}
			}
			else if (gc.playerAgent4 == agent && gc.playerAgent4.mainGUI.curSelected != null)
			{
				if (gc.playerAgent4.mainGUI.curSelected == selectable)
				{
					image.color = new Color32(100, 0, 0, byte.MaxValue);
				}
				else
				{
					image.color = new Color32(53, 38, 0, byte.MaxValue);
				}
			}
		}
		else
		{
			// A poll already running will supply the agent, so no retry is made this frame.
			if (findingAgent)
			{
				return;
			}
			// Repeats Start's lookup each frame for as long as agent is null.
			try
			{
				agent = mainGUI.agent;
			}
			catch
			{
				agent = worldSpaceGUI.agent;
			}
			if (!findingAgent)
			{
				if (transform.parent.transform.parent.transform.parent.name == "Player1")
				{
					StartCoroutine(WaitForPlayerAgent());
				}
				else if (gc.coopMode)
				{
					StartCoroutine(WaitForPlayerAgent2());
				}
				else if (gc.fourPlayerMode)
				{
					if (transform.parent.transform.parent.transform.parent.name == "Player2")
					{
						StartCoroutine(WaitForPlayerAgent2());
					}
					else if (transform.parent.transform.parent.transform.parent.name == "Player3")
					{
						StartCoroutine(WaitForPlayerAgent3());
					}
					else if (transform.parent.transform.parent.transform.parent.name == "Player4")
					{
						StartCoroutine(WaitForPlayerAgent4());
					}
				}
			}
		}
	}
}
