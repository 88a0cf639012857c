/*
 * StartPop restarts a short pop. The RectTransform jumps to scale times its resting size and eases
 * back to that size over popTime seconds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(RectTransform))]
public class UIPop : MonoBehaviour {

	private RectTransform rectTransform;
	public float scale = 1.5f;
	public float popTime = 0.2f;
	private Vector3 trueScale;

	// Use this for initialization
	void Start () {
		rectTransform = GetComponent<RectTransform>();
		// The resting size is captured once here. Pop and OnDisable both return to it.
		trueScale = rectTransform.localScale;
	}

	void OnDisable() {
		if(rectTransform != null) {
			// Disabling the object stops the coroutine, so a pop interrupted mid-way would
			// otherwise stay enlarged.
			rectTransform.localScale = trueScale;
		}
	}
	
	public IEnumerator Pop() {
		Vector3 startingScale = trueScale * scale;
		
		float animationTime = 0;
		
		while(animationTime < popTime) {
			rectTransform.localScale = Vector3.Lerp(startingScale, trueScale, animationTime / popTime);
			
			animationTime += Time.deltaTime;
			yield return null;
		}
		
		// The loop ends before t reaches popTime, so this final line lands exactly on the resting
		// size.
		rectTransform.localScale = trueScale;
	}

	public void StartPop() {
		// Stopping by name matches only the string-started run below. Example: with scale 1.5, a
		// restart jumps to 1.5x and is back at 1.25x after 0.1 s.
		StopCoroutine("Pop");
		StartCoroutine("Pop");
	}
}
