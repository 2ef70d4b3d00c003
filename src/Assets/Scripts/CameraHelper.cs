using UnityEngine;

/// <summary>
/// Holds camera references. Only movement is set here, taken from the same GameObject.
/// </summary>
public class CameraHelper : MonoBehaviour
{
	private GameController gc;
	public Agent agent;
	public MainGUI mainGUI;
	public Movement movement;
	public GameObject otherObject;
	public tk2dCamera myCamera;
	public float cameraOffset;
	public float zoomLevel = 0.25f;
	public int cameraMaxDist = 200;

	// Awake is called when the script instance is being loaded.
	private void Awake ()
	{
		movement = GetComponent<Movement> ();
	}

	// Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
	private void Start ()
	{
	}
}
