/*
 * Serves as a transit scene. On wake it frees memory, then either loads the main game scene
 * directly or, in multiplayer, lets the network manager change scenes when its server test flag is
 * set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class BetweenLevels : MonoBehaviour
{
	void Awake()
	{

		Debug.Log("In Between");
		// The collect and unload run before the next scene loads, so assets from the previous
		// level can be released first.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		GameObject sessionDataBig = GameObject.Find("SessionDataBig");
		if (sessionDataBig != null && sessionDataBig.GetComponent<SessionDataBig>().multiplayerMode) {
			StartCoroutine(Testt());
		} else {
			UnityEngine.SceneManagement.SceneManager.LoadScene("MainGame");
		}
	}

	IEnumerator Testt () {
		if (GameObject.Find("NetworkManager").GetComponent<NetworkManagerExtra>().isServerTest) {
			GameObject.Find("NetworkManager").GetComponent<NetworkManagerExtra>().ServerChangeScene("MainGameTest");
		}
		yield return null;
	}
	void Update()
	{

	}
}
