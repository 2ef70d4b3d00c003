/*
 * Shows the rounded frame rate from unscaled frame time, skipping zero-length frames to avoid
 * dividing by zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
	public void UpdateFPSCounter()
	{
		if (Time.unscaledDeltaTime > 0f)
		{
			GetComponent<Text>().text = Mathf.RoundToInt(1f / Time.unscaledDeltaTime) + " FPS";
		}
	}
}
