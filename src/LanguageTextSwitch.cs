using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// Shows which language text should be seen, the target must be a Text UI component.
/// </summary>
public class LanguageTextSwitch : MonoBehaviour {

	//These might want to change text arrangement if App was in Arabic Mode
	public Vector3 arabicTextAdjustPos; //Not use in other than arabic
	public int fontSizeArabic;
	public int fontSizeGerman;
	public int fontSizePortuguese;
	
	public string arabicText;
	public string germanText;
	public string portugueseText;
	
	//Make it bold
	public bool isBold;

	// Use this for initialization
	void Start () {
		CheckLanguage ();
	}

	void CheckLanguage() {
		// With no saved value the language is English, so nothing changes.
		string currentLanguage = ObscuredPrefs.GetString ("GameLanguage","English");
		if (currentLanguage == "Arabic") {
			GetComponent<Text>().text = arabicText;
			GetComponent<Text>().fontSize = fontSizeArabic;
			if (isBold) { GetComponent<Text>().fontStyle = FontStyle.Bold; } //Make it Bold

			//Arabic text needs some moving depend on the object
			if (arabicTextAdjustPos.x != 0 || arabicTextAdjustPos.y != 0 || arabicTextAdjustPos.z != 0) {
				transform.position = new Vector3 (transform.position.x + arabicTextAdjustPos.x, 
				                                  transform.position.y + arabicTextAdjustPos.y,
				                                  transform.position.z + arabicTextAdjustPos.z);
			}

			// An empty translation shows a row of X's so the missing text is easy to spot.
			if (arabicText == string.Empty) {
				GetComponent<Text>().text = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
			}
		} else if (currentLanguage == "German") {
			GetComponent<Text>().text = germanText;
			GetComponent<Text>().fontSize = fontSizeGerman;

			if (germanText == string.Empty) {
				GetComponent<Text>().text = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
			}
		} else if (currentLanguage == "Portuguese") {
			GetComponent<Text>().text = portugueseText;
			GetComponent<Text>().fontSize = fontSizePortuguese;
			
			if (portugueseText == string.Empty) {
				GetComponent<Text>().text = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
			}

		}
	}
}
