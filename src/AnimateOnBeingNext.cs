using UnityEngine;
using System.Collections;

public class AnimateOnBeingNext : MonoBehaviour {

	private Vector3 startingScale;
	public float pulseScale = 1.2f;
	public float pulseTime = 0.3f;

	void Awake()
	{
		// Stored in Awake so StopPulse can restore it even if it is called before Start.
		startingScale = transform.localScale;
	}

	/// <summary>
	/// Triggers the animation
	/// </summary>
	void StartPulse()
	{
		StopCoroutine("Pulse");
		StartCoroutine("Pulse");
	}

	/// <summary>
	/// Stops the animation
	/// </summary>
	void StopPulse()
	{
		StopCoroutine("Pulse");
		transform.localScale = startingScale;
	}

	/// <summary>
	/// sets the scale of 'this' to achieve a pulse animation
	/// </summary>
	/// <returns>The pulse.</returns>
	IEnumerator Pulse()
	{
		// Grows to pulseScale times the size over half of pulseTime, then shrinks back over the
		// other half; at 1.2 and 0.3, that is 120% at 0.15 s.
		Vector3 targetScale = startingScale * pulseScale;
		float totalTime = 0;

		while( totalTime < (pulseTime/2f) )
		{
			transform.localScale = Vector3.Lerp(startingScale, targetScale, (totalTime / pulseTime) * 2);
			yield return null;

			totalTime += Time.deltaTime;
		}

		totalTime = 0;

		while ( totalTime < (pulseTime/2f) )
		{
			transform.localScale = Vector3.Lerp(targetScale, startingScale, (totalTime / pulseTime) * 2);
			yield return null;

			totalTime += Time.deltaTime;
		}

		// Starts itself again by name, so the pulse repeats until StopPulse stops it.
		StartCoroutine("Pulse");
	}

	#region Received Messages
	
	void OnBeingNext()
	{
		StartPulse();
	}
	
	#endregion
}
