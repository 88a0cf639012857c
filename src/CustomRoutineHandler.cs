/*
 * Yields each frame until the given wall-clock seconds pass, so Time.timeScale doesn't affect it.
 */
using UnityEngine;
using System.Collections;

public class CustomRoutineHandler {

	public static IEnumerator WaitForRealSeconds (float time) {
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}
}
