/*
 * When Die runs, it fades the Image out while growing it by the scale factor over fadeTime
 * seconds, then destroys the GameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIFadeAndDie : MonoBehaviour {
	private RectTransform rectTransform;
	private Image image;
	public float fadeTime = 0.2f;
	public float scale = 1.5f;

	// Use this for initialization
	void Start () {
		rectTransform = GetComponent<RectTransform>();
		image = GetComponent<Image>();
	}

	IEnumerator FadeAndDie() {
		Vector3 initialScale = rectTransform.localScale;
		Vector3 targetScale = initialScale * scale;

		float animationTime = 0;
		float animationCompleteness = 0;

		// Working on a copy keeps the RGB values and changes only alpha.
		Color color = image.color;

		while(animationTime < fadeTime) {
			// Example: with fadeTime 0.2 at t = 0.1, completeness is 0.5, so the scale is 1.25
			// times the start and alpha is 0.5.
			animationCompleteness = animationTime / fadeTime;
			rectTransform.localScale = Vector3.Lerp(initialScale, targetScale, animationCompleteness);

			color.a = 1 - animationCompleteness;

			image.color = color;

			animationTime += Time.deltaTime;
			yield return null;
		}

		Destroy(gameObject);
	}

	void Die() {
		// Relies on Start having cached rectTransform and image before Die is called.
		StartCoroutine("FadeAndDie");
	}
}
