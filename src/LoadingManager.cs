/*
 * Changes scenes through a loading image. A loading-image prefab is spawned and kept alive across
 * scene loads. It is sent either a scene name or a scene number, then asked to fade in. When
 * OnFadeInFinished arrives by message, the empty loading scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour {
	public Transform levelLoadingImageTemplate;
	public Transform miniGameLoadingImageTemplate;

	private string levelToLoad;
	private int levelToLoadNumber;

	public void LoadLevel(string levelName) {
		DoLoadLevel(levelLoadingImageTemplate, levelName);
	}

	public void LoadLevel(int levelNumber) {
		DoLoadLevel(levelLoadingImageTemplate, levelNumber);
	}

	public void LoadLevelMinigame(string levelName) {
		DoLoadLevel(miniGameLoadingImageTemplate, levelName);
	}   

	public void LoadLevelMinigame(int levelNumber) {
		DoLoadLevel(miniGameLoadingImageTemplate, levelNumber);
	}

	private void DoLoadLevel(Transform imageTemplate, string levelName) {
		Transform loadingImage = Instantiate(imageTemplate) as Transform;
		// Without this, the LoadScene call in OnFadeInFinished would destroy the image along with
		// the current scene.
		DontDestroyOnLoad(loadingImage.gameObject);
		levelToLoad = levelName;
		SetupLoadingObject(loadingImage.gameObject);
		loadingImage.BroadcastMessage("FadeIn", this.gameObject);	
	}

	private void DoLoadLevel(Transform imageTemplate, int levelNumber) {
		Transform loadingImage = Instantiate(imageTemplate) as Transform;
		DontDestroyOnLoad(loadingImage.gameObject);
		// Null marks the numeric case. SetupLoadingObject tests levelToLoad against null, so a
		// name left over from an earlier call would otherwise be sent instead of the number.
		levelToLoad = null;
		levelToLoadNumber = levelNumber;
		SetupLoadingObject(loadingImage.gameObject);
		loadingImage.BroadcastMessage("FadeIn", this.gameObject);	
	}

	private void SetupLoadingObject(GameObject loadingObject) {
		if(levelToLoad != null) {
			loadingObject.BroadcastMessage("SetLevelNameToLoad", levelToLoad);	
		} else {
			loadingObject.BroadcastMessage("SetLevelToLoad", levelToLoadNumber);
		}
	}

	private void OnFadeInFinished(){
		SceneManager.LoadScene("Scene_EmptyLoading");
	}
}
