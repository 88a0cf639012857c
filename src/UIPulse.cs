/*
 * Pulses a UI element's scale up to pulseScale times its Awake scale and back, repeating until
 * StopPulse.
 */
using UnityEngine;
using System.Collections;

public class UIPulse : MonoBehaviour {

	private Vector3 startingScale;
	private RectTransform rt;

	public float pulseScale = 1.2f;
	public float pulseTime = .3f;

	// Use this for initialization
	void Awake()
	{
		rt = GetComponent<RectTransform>();
		startingScale = rt.localScale;
	}

	void StartPulse()
	{
		StopCoroutine("Pulse");
		StartCoroutine("Pulse");
	}

	void StopPulse()
	{
		StopCoroutine("Pulse");
		rt.localScale = startingScale;
	}
	
	IEnumerator Pulse()
	{
		Vector3 targetScale = startingScale * pulseScale;

		float totalTime = 0;
		while (totalTime < pulseTime/2)
		{
			// The factor is doubled so each half lasts pulseTime/2. With 1.2 and 0.3, a scale of 1
			// grows to 1.2 in 0.15 s and then shrinks back.
			rt.localScale = Vector3.Lerp(startingScale, targetScale, (totalTime / pulseTime) *2);
			yield return null;
			totalTime += Time.deltaTime;
		}

		totalTime = 0;
		while (totalTime < pulseTime/2)
		{
			rt.localScale = Vector3.Lerp(targetScale, startingScale, (totalTime / pulseTime) *2);
			yield return null;
			totalTime += Time.deltaTime;
		}

		// Restarts by name, so StopCoroutine("Pulse") also stops the chain.
		StartCoroutine("Pulse");
	}
}
