using UnityEngine;
using System.Collections;

/// <summary>
/// This will load the Level UI scene. I made for smooth AF SceneChange!
/// </summary>
public class LevelManager : MonoBehaviour {
	
	public string loadThisLevel;
	
	/// <summary>
	/// Makes a throwaway object to run the loading coroutine; the name argument is ignored and a
	/// fixed scene is always loaded.
	/// </summary>
	public static void Load (string name) {
		GameObject loaderObject = new GameObject("LevelManager");
		LevelManager loader = loaderObject.AddComponent<LevelManager>();
		loader.StartCoroutine(loader.InnerLoad(name));
	}



	IEnumerator InnerLoad(string name) {
		// Must survive the transition scene load so the coroutine can finish and load the next
		// scene.
		DontDestroyOnLoad(gameObject);
		Application.LoadLevel ("sc__Transition");
		yield return null;
		Application.LoadLevel ("sc_VH_lvl01_newUI");
		Destroy (gameObject);		
	}
}
