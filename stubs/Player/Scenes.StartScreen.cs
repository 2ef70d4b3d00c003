// The first scene (build index 0): StartScreen with its loading text, the GameResources it keeps, and the ChunkLoad and AudioHandler prefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	private static void BuildStartScreen()
	{
		GameObject canvas = Ui("Canvas", (Transform)null);
		canvas.AddComponent<Canvas>();
		StartScreen startScreen = Obj("StartScreen").AddComponent<StartScreen>();
		startScreen.loadText = Label("LoadText", canvas);
		startScreen.gameResourcesPrefab = Prefab("GameResources").AddComponent<GameResources>();
		startScreen.chunkLoadPrefab = ChunkLoadPrefab();
		startScreen.audioHandlerPrefab = AudioHandlerPrefab();
		GameResourcesObject();
	}

	// The scene's GameResources: its sprite dictionaries are not serialized, so the scene holds the object that StartScreen finds and keeps.
	private static void GameResourcesObject()
	{
		GameResources gr = Obj("GameResources").AddComponent<GameResources>();
		gr.gui = BlankSprites("Gui", 54);
		gr.gamepadButtons = BlankSprites("GamepadButton", 42);
		gr.gamepadCursors = BlankSprites("GamepadCursor", 3);
		gr.minimapImages = BlankSprites("MinimapImage", 11);
		gr.stateIndicators = BlankSprites("StateIndicator", 10);
		gr.mouseCursors = new Texture2D[6];
		for (int i = 0; i < gr.mouseCursors.Length; i++)
		{
			gr.mouseCursors[i] = BlankTexture("MouseCursor" + i);
		}
		BlankSprites(gr.itemDic, ArtNames.Items);
		BlankSprites(gr.objectDic, ArtNames.Objects);
		BlankSprites(gr.headDic, "Head", "HeadCannibal");
		BlankSprites(gr.eyesDic, "EyesS", "EyesSE", "EyesZombieS", "EyesZombieSE", "EyesCannibalS", "EyesCannibalSE");
		foreach (string hair in ArtNames.Hair)
		{
			BlankSprites(gr.hairDic, hair + "S", hair + "SE", hair + "S_U");
		}
		foreach (string facialHair in ArtNames.FacialHair)
		{
			BlankSprites(gr.facialHairDic, facialHair + "S", facialHair + "SE");
		}
		foreach (string body in ArtNames.Bodies)
		{
			BlankSprites(gr.bodyDic, body + "S", body + "SE");
		}
		foreach (string headPiece in ArtNames.HeadPieces)
		{
			BlankSprites(gr.headPiecesDic, headPiece + "S", headPiece + "SE");
		}
		gr.objectPrefabList = ObjectPrefabs();
		foreach (GameObject objectPrefab in gr.objectPrefabList)
		{
			gr.objectDic[objectPrefab.name] = BlankSprite(objectPrefab.name);
		}
	}

	private static ChunkLoad chunkLoadPrefab;

	private static ChunkLoad ChunkLoadPrefab()
	{
		if (chunkLoadPrefab == null)
		{
			chunkLoadPrefab = Prefab("ChunkLoad").AddComponent<ChunkLoad>();
		}
		return chunkLoadPrefab;
	}

	private static AudioHandler audioHandlerPrefab;

	// The AudioHandler with a blank clip for each index SetupDics maps to a sound name, and for each music track.
	private static AudioHandler AudioHandlerPrefab()
	{
		if (audioHandlerPrefab == null)
		{
			GameObject go = Prefab("AudioHandler");
			go.AddComponent<AudioSource>();
			audioHandlerPrefab = go.AddComponent<AudioHandler>();
			for (int i = 0; i < 360; i++)
			{
				audioHandlerPrefab.audioClipRealList.Add(BlankClip("Sound" + i));
			}
			for (int i = 0; i < 24; i++)
			{
				audioHandlerPrefab.musicTrackRealList.Add(BlankClip("Music" + i));
			}
			audioHandlerPrefab.soundHelperPrefab = SoundHelperPrefab();
		}
		return audioHandlerPrefab;
	}
}
