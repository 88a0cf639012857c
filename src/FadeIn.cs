/*
 * Fades UI in from transparent to its own color, in one of two modes. In single-target mode,
 * OnEnable sets the Image or Text to alpha 0 and hides listToEnable. Then, unless dontPlayOnEnable
 * is set, StartEffect waits delay, lerps to the saved color over timeToFadeIn, optionally disables
 * this object and shows the list again. In settings-panel mode, enabling collects child Images and
 * Texts, saves their colors and blanks them; TriggerFadeIn then fades each element back in with
 * its own coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FadeIn: MonoBehaviour {

	public float delay;
	public bool isImage = true;
	public bool isAttached = true;
	public float timeToFadeIn = 2;
	public Image targetImage;
	public Text targetText;
	public bool shouldDisable;
	private Color ColorFrom;
	private Color ColorTo;
	public GameObject[] listToEnable;
	/// <summary>
	/// When true, the next OnEnable only clears the flag and does no fade.
	/// </summary>
	public bool isFirstTime;
	public bool dontPlayOnEnable;


	[Header("SettingsPanelMod")]

	public bool usedForSettingsPanel;
	public List<Image> gamePanelImages;
	public List<Text> gamePanelText;
	public List<Color> originalGamePanelColors;
	public List<Color> originalGamePanelTextColors;

	/// <summary>
	/// The whole color is replaced, not just alpha, so each element's RGB is lost until its fade
	/// restores the saved color.
	/// </summary>
	public Color zeroAlpha;

	void OnEnable(){

		if (!usedForSettingsPanel) {
			if (isFirstTime) {
				isFirstTime = false;
			} else {
				if (isImage) {
					// Takes the target's current color (its own, when attached) as the end and
					// starts from the same color at alpha 0.
					if (isAttached) {
						
						targetImage = GetComponent<Image> ();
					}
					ColorTo = targetImage.color;
					ColorFrom = new Color (ColorTo.r, ColorTo.g, ColorTo.b, 0);
					targetImage.color = ColorFrom;
				} else {
					if (isAttached) {
						targetText = GetComponent<Text> ();
					}
					ColorTo = targetText.color;
					ColorFrom = new Color (ColorTo.r, ColorTo.g, ColorTo.b, 0);
					targetText.color = ColorFrom;
				}
				// The list stays hidden until StartEffect finishes; with dontPlayOnEnable that
				// waits for TriggerEffect.
				setObjectList (false);

				if (dontPlayOnEnable == false) {
					StartCoroutine ("StartEffect");
				}
			}
		} else {
			GetImagesAndText ();
		}

	}

	IEnumerator StartEffect(){
		float time = 0;
		yield return new WaitForSeconds (delay);

		// Example: with timeToFadeIn 2 and 0.5 second frames, the lerp factors are 0, 0.25, 0.5
		// and 0.75, then the loop exits and the exact color is set below. At 0 or less the loop is
		// skipped and the color jumps straight to ColorTo.
		while (time < timeToFadeIn) {
			if(isImage){
				targetImage.color = Color.Lerp (ColorFrom, ColorTo, time/ timeToFadeIn); 
			}else{
				targetText.color = Color.Lerp (ColorFrom, ColorTo, time/ timeToFadeIn); 
			}
			yield return null;
			time += Time.deltaTime;
		} 

		if (isImage) {
			targetImage.color = ColorTo;
		} else {
			targetText.color = ColorTo;
		}

		if (shouldDisable) {
			gameObject.SetActive (false);
		}

		setObjectList (true);
	}

	public void TriggerEffect(){
		StartCoroutine ("StartEffect");
	}

	void setObjectList(bool value){
		if(listToEnable.Length != 0){
			for(int i =0; i < listToEnable.Length; i++){
				listToEnable[i].SetActive(value);
			}
		}
	}

	/// <summary>
	/// New lists are made on each call. GetComponentsInChildren skips inactive children and
	/// includes this object's own Image or Text.
	/// </summary>
	void GetImagesAndText(){
		
		gamePanelImages = new List<Image> ();
		originalGamePanelColors = new List<Color> ();
		gamePanelText = new List<Text> ();
		originalGamePanelTextColors = new List<Color> ();

		gamePanelImages.AddRange(gameObject.GetComponentsInChildren<Image>());
	 
		gamePanelText.AddRange(gameObject.GetComponentsInChildren<Text>());


		// Colors must be saved before SetZeroAlpha overwrites them.
		SaveColors ();
		SetZeroAlpha ();
			
	}

	void SaveColors(){
		for (int i = 0; i < gamePanelImages.Count; i++) {
			originalGamePanelColors.Add (gamePanelImages[i].color);
		}
		for (int j = 0; j < gamePanelText.Count; j++) {
			originalGamePanelTextColors.Add (gamePanelText[j].color);
		}
	}

	void SetZeroAlpha(){
		for (int i = 0; i < gamePanelImages.Count; i++) {
			gamePanelImages[i].color = zeroAlpha;
		}
		for (int j = 0; j < gamePanelText.Count; j++) {
			gamePanelText[j].color = zeroAlpha;
		}
	}

	/// <summary>
	/// Element i is paired with saved color i, so the lists must keep the order SaveColors built.
	/// </summary>
	public void PlaySettingsPanelFadeIn(){
		for (int i = 0; i < gamePanelImages.Count; i++) {
			StartCoroutine (StartEffectImages (i));
		}
		for (int j = 0; j < gamePanelText.Count; j++) {
			StartCoroutine (StartEffectTexts (j));
		}
	}

	IEnumerator StartEffectImages(int index){

		// Lerps from the color the element shows when the coroutine starts, normally zeroAlpha, to
		// its saved color.
		Color originalColor = gamePanelImages [index].color;
		float time = 0;

		while (time < timeToFadeIn) {
			gamePanelImages[index].color = Color.Lerp (originalColor, originalGamePanelColors[index], time/ timeToFadeIn); 
			yield return null;
			time += Time.deltaTime;
		} 

		gamePanelImages[index].color = originalGamePanelColors[index];

		if (shouldDisable) {
			gameObject.SetActive (false);
		}
	}

	IEnumerator StartEffectTexts(int index){

		Color originalColor = gamePanelText [index].color;
		float time = 0;

		while (time < timeToFadeIn) {
			gamePanelText[index].color = Color.Lerp (originalColor, originalGamePanelTextColors[index], time/ timeToFadeIn); 
			yield return null;
			time += Time.deltaTime;
		} 

		gamePanelText[index].color = originalGamePanelTextColors[index];

		if (shouldDisable) {
			gameObject.SetActive (false);
		}
	}

	public void TriggerFadeIn(){
		// An empty list, or a destroyed first image (it compares equal to null), rebuilds the
		// lists. Otherwise the saved colors are reused and the panel is only blanked again.
		if (gamePanelImages.Count == 0 || gamePanelImages [0] == null) {
			GetImagesAndText ();
		}else{
			SetZeroAlpha ();	
		}
		PlaySettingsPanelFadeIn ();
	}



}
