using UnityEngine;
using System.Collections;

/// <summary>
/// Grows this panel from nothing up to maxScale each time startAnimation is called, as a pop.
/// </summary>
public class PanelSizeAnimation : MonoBehaviour {

	public Vector3 maxScale = Vector3.one;
	public float timeToAnimate = 0.2f;

	public void startAnimation() {
		// Restarts the growth from zero when called again mid-animation.
		StopCoroutine("ScaleUp");
		StartCoroutine("ScaleUp");
	}

	IEnumerator ScaleUp() {
		float animationTime = 0;
		while(animationTime < timeToAnimate) {
			transform.localScale = Vector3.Lerp(Vector3.zero, maxScale, animationTime / timeToAnimate);
			animationTime += Time.deltaTime;
			yield return null;
		}
		// Sets the exact end scale, which the last Lerp step may fall short of.
		transform.localScale = maxScale;
	}
}
