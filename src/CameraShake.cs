using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the camera about its place and puts it back: Shake is a short hard jolt (a bunny died),
/// Wave a softer, longer up-and-down sway (a long fall landed). The offset is added on top of
/// wherever the camera is, so a camera that follows keeps following.
/// </summary>
public class CameraShake : MonoBehaviour {

	public float shakeTime = 0.3f;
	public float shakeAmount = 0.3f;
	public float waveTime = 1f;
	public float waveAmount = 0.15f;

	private Vector3 offset;

	public void Shake() {
		StopAllCoroutines();
		StartCoroutine(Move(shakeTime, shakeAmount, false));
	}

	public void Wave() {
		StopAllCoroutines();
		StartCoroutine(Move(waveTime, waveAmount, true));
	}

	/// <summary>
	/// The swing dies away to nothing over time. A wave swings up and down twice a second; a
	/// shake jumps to a new random point every frame.
	/// </summary>
	IEnumerator Move(float time, float amount, bool wave) {
		float totalTime = 0;
		while (totalTime < time) {
			float swing = amount * (1 - totalTime / time);
			transform.localPosition -= offset;
			if (wave) {
				offset = new Vector3(0, swing * (float)System.Math.Sin(totalTime * 4 * System.Math.PI));
			} else {
				offset = new Vector3(Random.Range(-swing, swing), Random.Range(-swing, swing));
			}
			transform.localPosition += offset;
			yield return null;
			totalTime += Time.deltaTime;
		}
		transform.localPosition -= offset;
		offset = Vector3.zero;
	}
}
