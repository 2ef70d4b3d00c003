/*
 * Boots the game from the start screen. Start finds GameResources, ChunkLoad and AudioHandler by
 * name, or instantiates each from its prefab, and calls RealAwake on it; on console builds it also
 * creates and initialises ConsoleFunctions. Update loads the MainGame scene once, as soon as
 * SetConsoleInitialized has run or at once on non-console builds, and animates the loading dots.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartScreen : MonoBehaviour
{
	public ConsoleFunctions consoleFunctionsPrefab;
	public XboxFunctions xboxFunctionsPrefab;
	public SwitchFunctions switchFunctionsPrefab;
	public PS4Functions PS4FunctionsPrefab;
	public GameResources gameResourcesPrefab;
	public ChunkLoad chunkLoadPrefab;
	public AudioHandler audioHandlerPrefab;
	public ConsoleFunctions consoleFunctions;
	public GameResources gameResources;
	public ChunkLoad chunkLoad;
	public AudioHandler audioHandler;
	public Text loadText;
	public float loadTextCount;
	public bool consoleInitialized;
	public bool consoleVersion;
	private float timeUntilStart;
	private bool startedGame;

	void Start()
	{
		//GameResources
		Debug.Log("Instantiate GameResources");
		// New copies are named so that a later Find by name matches them and no second instance is
		// made.
		if (GameObject.Find("GameResources") == null)
		{
			gameResources = (GameResources)Instantiate(gameResourcesPrefab);
			gameResources.name = "GameResources";
		}
		else
		{
			gameResources = GameObject.Find("GameResources").GetComponent<GameResources>();
		}

		gameResources.RealAwake();

		//ChunkLoad
		Debug.Log("Instantiate ChunkLoad");
		if (GameObject.Find("ChunkLoad") == null)
		{
			chunkLoad = (ChunkLoad)Instantiate(chunkLoadPrefab);
			chunkLoad.name = "ChunkLoad";
		}
		else
		{
			chunkLoad = GameObject.Find("ChunkLoad").GetComponent<ChunkLoad>();
		}

		chunkLoad.RealAwake();

		//AudioHandler
		Debug.Log("Instantiate AudioHandler");
		if (GameObject.Find("AudioHandler") == null)
		{
			audioHandler = (AudioHandler)Instantiate(audioHandlerPrefab);
			audioHandler.name = "AudioHandler";
		}
		else
		{
			audioHandler = GameObject.Find("AudioHandler").GetComponent<AudioHandler>();
		}

		audioHandler.RealAwake();

		if (consoleVersion)
		{
			Debug.Log("Instantiate ConsoleFunctions (StartScreen)");
			consoleFunctions = Instantiate(consoleFunctionsPrefab);
			consoleFunctions.name = "ConsoleFunctions";
			consoleFunctions.InitializeConsole();
		}
	

		loadText.text = ". ";
	}

	public void CreateXboxFunctionsObject()
	{
	}

	public void InitializeXbox()
	{
	}

	/// <summary>
	/// consoleFunctions exists only after Start on a console build, so this must not run before
	/// then.
	/// </summary>
	public void SetConsoleInitialized()
	{
		consoleInitialized = true;
		consoleFunctions.consoleInitialized = true;
	}

	void Update()
	{
		// timeUntilStart starts at 0 and becomes 1 on the first counted frame, so the load begins
		// on that frame; startedGame stops it from being requested again.
		if (consoleInitialized || !consoleVersion)
		{
			timeUntilStart++;

			if (timeUntilStart >= 0 && startedGame == false)
			{
				startedGame = true;
				Debug.Log("STARTING GAME");
				SceneManager.LoadSceneAsync("MainGame");
			}
		}

		// Dots are counted in frames: one ". " is added every 30 frames, adding eleven across
		// frames 30 to 330, and after frame 330 the text resets to a single dot with the counter
		// at 1.
		loadTextCount++;

		if (loadTextCount > 330)
		{
			loadTextCount = 1;

			loadText.text = string.Empty;
			loadText.text += ". ";
		}

		if (loadTextCount % 30 == 0)
		{
			loadText.text += ". ";
		}
	}
}
