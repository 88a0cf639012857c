using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An in-level tutorial popup. OnSetActive shows its panel, popping it up from nothing; the panel's
/// close button calls Close, and FadeOut shrinks it away first. Either way CallbackEvent fires once
/// the panel is hidden. Listeners are never removed, so every caller added stays subscribed.
/// </summary>
public class ActionTutorial : MonoBehaviour {

	public GameObject panel;
	public float fadeTime = 0.3f;
	public UnityEvent CallbackEvent = new UnityEvent();

	public void OnSetActive() {
		panel.SetActive(true);
		panel.transform.localScale = Vector3.zero;
		LeanTween.scale(panel, Vector3.one, fadeTime).setEase(LeanTweenType.easeInOutBack);
	}

	/// <summary>
	/// A panel that is not showing has nothing to close, so no callback fires for it.
	/// </summary>
	public void FadeOut() {
		if (!panel.activeSelf) return;
		LeanTween.scale(panel, Vector3.zero, fadeTime).setOnComplete(Close);
	}

	public void Close() {
		panel.SetActive(false);
		CallbackEvent.Invoke();
	}
}
