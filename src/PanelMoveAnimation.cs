using UnityEngine;
using System.Collections;

/// <summary>
/// Each time this panel is enabled it starts offScreenOffset away from where it was laid out, waits
/// delayToAnimate seconds, then moves back into place over timeToAnimate seconds.
/// </summary>
public class PanelMoveAnimation : MonoBehaviour {

	public float delayToAnimate;
	public float timeToAnimate = 0.5f;
	public Vector2 offScreenOffset = new Vector2(0, -600);

	RectTransform rectTransform;
	Vector2 targetPosition;

	void Awake() {
		rectTransform = GetComponent<RectTransform>();
		targetPosition = rectTransform.anchoredPosition;
	}

	void OnEnable() {
		rectTransform.anchoredPosition = targetPosition + offScreenOffset;
		StartCoroutine(MoveIn());
	}

	/// <summary>
	/// Both times are read every frame, so a tap on the win screen, which shortens them, also speeds
	/// up a move that is already waiting or running.
	/// </summary>
	IEnumerator MoveIn() {
		float waitedTime = 0;
		while(waitedTime < delayToAnimate) {
			waitedTime += Time.deltaTime;
			yield return null;
		}
		Vector2 startPosition = rectTransform.anchoredPosition;
		float animationTime = 0;
		while(animationTime < timeToAnimate) {
			rectTransform.anchoredPosition = Vector2.Lerp(startPosition, targetPosition, animationTime / timeToAnimate);
			animationTime += Time.deltaTime;
			yield return null;
		}
		rectTransform.anchoredPosition = targetPosition;
	}
}
