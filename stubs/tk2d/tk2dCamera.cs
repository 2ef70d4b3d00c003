// Stand-in for 2D Toolkit's tk2dCamera: keeps its settings (viewport rect) and zoom factor and hands out the Camera it drives.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public tk2dCameraSettings cameraSettings = new tk2dCameraSettings();

	public float zoomFactor = 1f;

	public tk2dCameraSettings CameraSettings
	{
		get { return cameraSettings; }
	}

	public float ZoomFactor
	{
		get { return zoomFactor; }
		set { zoomFactor = value; }
	}

	public Camera ScreenCamera
	{
		get { return GetComponent<Camera>(); }
	}
}

public class tk2dCameraSettings
{
	public Rect rect = new Rect(0f, 0f, 1f, 1f);
}
