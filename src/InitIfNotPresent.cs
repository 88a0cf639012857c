/*
 * Creates one persistent instance of template, named objectName, when no active object with that
 * name exists.
 */
using UnityEngine;

public class InitIfNotPresent : MonoBehaviour {
	public Transform template;
	public string objectName = "GameAnalytics";

	void Start () {
		var go = GameObject.Find(objectName);
		if (go == null) {
			var prefab = Instantiate(template) as Transform;
			prefab.name = objectName;
			DontDestroyOnLoad(prefab.gameObject);
		}
	}
}
