/*
 * Fades the alpha of this object's Image with coroutines: Fade runs from opaque to clear and Close
 * from clear to opaque, in the given color. Each public starter stops running coroutines first, so
 * a new fade replaces the old one instead of competing with it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
	private Image image;

	private void Awake()
	{
		image = GetComponent<Image>();
	}

	public void FadeSplit()
	{
		StopAllCoroutines();
		StartCoroutine(Fade(Color.black, 0.5f));
	}

	public void GiantExplosionFade()
	{
		StopAllCoroutines();
		StartCoroutine(Fade(Color.white, 2f));
	}

	public void FadeIn()
	{
		StopAllCoroutines();
		StartCoroutine(Fade(Color.black, 1f));
	}

	public void CurtainsClose()
	{
		StopAllCoroutines();
		StartCoroutine(Close(Color.black, 0.5f));
	}

	public void RemoveLetterboxSides()
	{
		foreach (Transform child in transform)
		{
			if (child.name.Contains("Letterbox"))
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	private IEnumerator Close(Color fadeColor, float seconds)
	{
		// Unscaled time keeps the fade running while the game is paused or slowed. At t = 0.25 of
		// 0.5 seconds, alpha is 0.5. The line after the loop sets the exact end value, which the
		// loop stops short of.
		for (float t = 0f; t < seconds; t += Time.unscaledDeltaTime)
		{
			image.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, t / seconds);
			yield return null;
		}
		image.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 1f);
	}

	private IEnumerator Fade(Color fadeColor, float seconds)
	{
		for (float t = 0f; t < seconds; t += Time.unscaledDeltaTime)
		{
			image.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 1f - t / seconds);
			yield return null;
		}
		image.color = new Color(fadeColor.r, fadeColor.g, fadeColor.b, 0f);
	}
}
