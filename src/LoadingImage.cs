using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LoadingImage : MonoBehaviour {

	public GameObject[] myLoadingScreenFaces;

	public Image myLoadingFace;
	Image loadingImage;
	public bool isPortal;
	public Text txtLoading;
	public Text txtLoading1;
	public Text txtMakingMagic;

	public Text[] txtRandomLoadingText;
	
	public float fadeTime = 2f;
	public bool triggerFadeIn = false;
	public bool triggerFadeOut = false;
	public bool destroyAfterFadeOut = true;
	GameObject messageBack;
	string levelNameToLoad;
	int levelToLoad;
	

	// Use this for initialization
	void Awake () {
		loadingImage = GetComponent<Image>();
		if(!isPortal)
		{
			ChooseFace();
		}
	}

	void ChooseFace()
	{
		int randomFace = 0;
		// Only faces 1 and 2 choose a message; any other face keeps the txtMakingMagic assigned in
		// the inspector.
		randomFace = AdvancedRandom.Range(0, myLoadingScreenFaces.Length);
		myLoadingScreenFaces[randomFace].SetActive(true);
		myLoadingFace = myLoadingScreenFaces[randomFace].GetComponent<Image>();
		if (randomFace == 1)
		{
			// Picks one of the first four messages; the upper bound is exclusive if AdvancedRandom
			// follows the Unity convention.
			txtMakingMagic = txtRandomLoadingText[AdvancedRandom.Range(0, 4)];
		}
		if (randomFace == 2)
		{
			txtMakingMagic = txtRandomLoadingText[5];
		}

		txtMakingMagic.enabled = true;
	}
	
	// if the switches are on then start coroutines
	void Update () {
		// Inspector or script flags trigger the fades, and each flag is cleared so it starts only
		// once.
		if(triggerFadeOut)
		{
			triggerFadeOut = false;
			StartCoroutine("DoFadeOut");
		}
		if(triggerFadeIn)
		{
			triggerFadeIn = false;
			StartCoroutine("DoFadeIn");
		}
	}

	void SetLevelToLoad (int levelToLoad) {
		this.levelToLoad = levelToLoad;
	}
	
	void SetLevelNameToLoad (string levelNameToLoad) {
		this.levelNameToLoad = levelNameToLoad;
	}

	/// <summary>
	/// Routing through an empty scene lets unused assets of the old level be unloaded before the
	/// next one loads.
	/// </summary>
	IEnumerator CleanAndGoToNextLevel () {
		//clean up old level assets
		yield return Resources.UnloadUnusedAssets ();
		//cleanup notused memory by unity
		System.GC.Collect ();
		//load level by name or number
		if(levelNameToLoad != null) 
		{
			Application.LoadLevel (levelNameToLoad);
		} 
		else 
		{
			Application.LoadLevel (levelToLoad);
		}
	}
	
	void OnLevelWasLoaded (int level) {
		//when the empty loading scene was loaded, clean up and go on to the next level
		if(Application.loadedLevelName == "Scene_EmptyLoading") 
		{
			StartCoroutine(CleanAndGoToNextLevel ());
			return;
		}
		//normall just fade out
		StartCoroutine("DoFadeOut");
		// Because messageBack is set after the fade starts, this object gets OnFadeOutFinished
		// and, when destroyAfterFadeOut is set, destroys its parent.
		messageBack = this.gameObject;
	}
	
	void OnFadeOutFinished() {
		if(destroyAfterFadeOut) 
		{
			Destroy (transform.parent.gameObject);
		}
	}

	void FadeIn(GameObject messageBack)
	{
		this.messageBack = messageBack;
		StartCoroutine("DoFadeIn");
	}

	void FadeOut(GameObject messageBack)
	{
		this.messageBack = messageBack;
		StartCoroutine("DoFadeOut");
	}

	IEnumerator DoFadeIn(){
		float totalTime = 0f;
		Color c = loadingImage.color;
		//color between totalTime (current) and fadeTime (all) from transparent to normal
		while (totalTime < fadeTime) 
		{
			c.a = totalTime / fadeTime;
			loadingImage.color = c;
			if(isPortal)
			{
				//no setting for the text or face
			}
			else
			{
				Color a = txtLoading1.color;
				a.a = totalTime / fadeTime;
				// The texts and face share the image's colour, so they take on its tint as well as
				// its alpha; only txtLoading1 keeps its own colour.
				txtMakingMagic.color = c;
				txtLoading.color = c;
				txtLoading1.color = a;
				myLoadingFace.color = c;
			}
			// Unscaled time keeps the fade running while timeScale is zero.
			totalTime += Time.unscaledDeltaTime;
			yield return null;
		}
		//make sure we're normal after fading
		c.a = 1f;
		loadingImage.color = c;
		if(messageBack != null) 
		{
			// The caller is notified once and then forgotten, so a later fade with no caller sends
			// nothing.
			messageBack.SendMessage("OnFadeInFinished", SendMessageOptions.DontRequireReceiver);
			messageBack = null;
		}
	}


	IEnumerator DoFadeOut() {
		float totalTime = 0f;
		Color c = loadingImage.color;
		while (totalTime < fadeTime) 
		{
			c.a = 1f - (totalTime / fadeTime);
			loadingImage.color = c;
			if(isPortal)
			{
			
			}
			else
			{
				Color a = txtLoading1.color;
				a.a = 1f - (totalTime / fadeTime);
				txtMakingMagic.color = c;
				txtLoading.color = c;
				txtLoading1.color = a;
				myLoadingFace.color = c;
			}
			totalTime += Time.unscaledDeltaTime;
			yield return null;


		}
		//make sure we're none
		c.a = 0f;
		loadingImage.color = c;
		if(messageBack != null) 
		{
			messageBack.SendMessage("OnFadeOutFinished", SendMessageOptions.DontRequireReceiver);
			messageBack = null;
		}
	}
	

}
