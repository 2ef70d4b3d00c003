/*
 * Holds level-editor state. ReturnToLevelEditor puts the controller back into editing, resets mode
 * to Draw and shows this object again. PressedChunkButton keeps the chunk data carried by the
 * pressed button and hides the load menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelEditor : MonoBehaviour
{
	private GameController gc;

	public string mode = "Draw";

	public bool overInterface;

	public GameObject loadMenu;

	public Scrollbar scrollBarLoad;

	public List<ButtonData> buttonsDataLoad = new List<ButtonData>();

	public ChunkData chunkData;

	private void Awake()
	{
		this.gc = GameController.gameController;
	}

	public void ReturnToLevelEditor()
	{
		this.gc.wasLevelEditing = false;
		this.gc.levelEditing = true;
		this.mode = "Draw";
		base.gameObject.SetActive(true);
	}

	public void PressedChunkButton(ButtonHelper myButton)
	{
		this.chunkData = myButton.chunkData;
		this.loadMenu.SetActive(false);
	}
}
