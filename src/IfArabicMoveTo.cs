using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class IfArabicMoveTo : MonoBehaviour 
{
	public Transform arabicAdjustPos;
	
	// Use this for initialization
	void Start()
	{
		CheckLanguage();
	}
	
	// Check if language is set to arabic - adjust the X position, position of the text.
	void CheckLanguage()
	{
		// Without a stored key this falls back to English. The comparison is exact and
		// case-sensitive.
		string gameLanguageString = ObscuredPrefs.GetString("GameLanguage", "English");
		
		if(gameLanguageString == "Arabic")
		{
			// Copies the world position of the marker. The object also needs a Text component.
			transform.position = new Vector3(arabicAdjustPos.position.x, arabicAdjustPos.position.y, arabicAdjustPos.position.z);
			GetComponent<Text>().alignment = TextAnchor.MiddleRight;
		}
	}

}
