/*
 * At start, logs the GameObject name of every active LoadingImage in the loaded scenes.
 */
using UnityEngine;

public class FindObjectsWithComponent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LoadingImage[] allObjects = FindObjectsOfType(typeof (LoadingImage)) as LoadingImage[];

		foreach (LoadingImage li in allObjects)
		{
			Debug.Log("LoadingImage in: " + li.gameObject.name);
		}
	}
}
