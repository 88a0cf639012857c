/*
 * Shows the current level's number within its world. Start takes the loaded scene index and
 * subtracts the levels of all earlier worlds, using running totals of world sizes. FadeInAndOut
 * holds the display, fades the texts and backdrop out together, then destroys the object.
 * DontShowLevelDisplay hides it and marks the details as not shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelNameDisplay : MonoBehaviour {
	
	public Text txtLevelName;
	public Text txtLevel;
	public int levelIndexNumber;
	public int myLevelNumber;
	public float fadeTime;
	public float waitTime;
	public bool isDontShowLevelDetail;
	public int[] worldLevelSize;

	public bool isDontFadeOut;

	// Use this for initialization
	void Start () {
		if(!isDontShowLevelDetail)
		{
			levelIndexNumber = Application.loadedLevel;
			GetWorldLevelData();
			GetLevelNumber();
			txtLevelName.text = myLevelNumber.ToString();
		}
	}

	void GetWorldLevelData()
	{
		// Each entry becomes a running total added to its inspector value. With entries starting
		// at 0, world sizes 10, 12, 8 and 15 give 10, 22, 30 and 45.
		worldLevelSize[0] += WorldLevelManager.WhatsWorldLevelSize(0);
		worldLevelSize[1] += WorldLevelManager.WhatsWorldLevelSize(0);
		worldLevelSize[1] += WorldLevelManager.WhatsWorldLevelSize(1);
		worldLevelSize[2] += WorldLevelManager.WhatsWorldLevelSize(0);
		worldLevelSize[2] += WorldLevelManager.WhatsWorldLevelSize(1);
		worldLevelSize[2] += WorldLevelManager.WhatsWorldLevelSize(2);
		worldLevelSize[3] += WorldLevelManager.WhatsWorldLevelSize(0);
		worldLevelSize[3] += WorldLevelManager.WhatsWorldLevelSize(1);
		worldLevelSize[3] += WorldLevelManager.WhatsWorldLevelSize(2);
		worldLevelSize[3] += WorldLevelManager.WhatsWorldLevelSize(3);
	}

	void GetLevelNumber()
	{
		// The ranges are checked in order against the index as it is reduced. With totals 10, 22,
		// 30 and 45, scene index 25 becomes 3 in the third range. Index 0 shows 0, and an index
		// past the last total leaves myLevelNumber unchanged.
		if(levelIndexNumber <= worldLevelSize[0])
		{
			myLevelNumber = levelIndexNumber;
		}
		if(levelIndexNumber > worldLevelSize[0] && levelIndexNumber <= worldLevelSize[1])
		{
			levelIndexNumber -= worldLevelSize[0];
			myLevelNumber = levelIndexNumber;
		}
		if(levelIndexNumber > worldLevelSize[1] && levelIndexNumber <= worldLevelSize[2])
		{
			levelIndexNumber -= worldLevelSize[1];
			myLevelNumber = levelIndexNumber;
		}
		if(levelIndexNumber > worldLevelSize[2] && levelIndexNumber <= worldLevelSize[3])
		{
			levelIndexNumber -= worldLevelSize[2];
			myLevelNumber = levelIndexNumber;
		}
	}
	
	void DontShowLevelDisplay()
	{
		isDontShowLevelDetail = true;
		gameObject.SetActive(false);
	}
	
	IEnumerator FadeInAndOut()
	{
		Image myImage = GetComponent<Image>();
		float totalTime = 0f;
		// Holds fully visible for waitTime, then fades the text and backdrop, both in unscaled time
		// so a paused game still fades.
		yield return new WaitForSecondsRealtime(waitTime);
		totalTime = 0f;
		while(totalTime < fadeTime)
		{
			Color c = txtLevelName.color;
			Color ct = txtLevel.color;
			c.a = 1f - (totalTime / fadeTime);
			ct.a = 1f - (totalTime / fadeTime);
			txtLevelName.color = c;
			txtLevel.color = ct;
			c = myImage.color;
			c.a = 1f - (totalTime / fadeTime);
			myImage.color = c;
			totalTime += Time.unscaledDeltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}
}
