using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// Checks What the Language is, then it will Automatically SetActive another language component 
/// </summary>
public class LanguageTextMeshSwitch : MonoBehaviour {
	/// <summary>
	/// The array needs all four entries, or a matching language goes past its end.
	/// </summary>
	public GameObject[] textDifferentLanguages; //0 == English, 1 == Arabic, 2 == German, 3 == Portuguese

	// Use this for initialization
	void Start () {
		CheckLanguage();
	}

	void CheckLanguage(){
		string currentLanguage = ObscuredPrefs.GetString ("GameLanguage","English");
		if (currentLanguage == "English") {
			textDifferentLanguages[0].SetActive (true);
		} else if (currentLanguage == "Arabic") {
			textDifferentLanguages[1].SetActive (true);
		} else if (currentLanguage == "German") {
			textDifferentLanguages[2].SetActive (true);
		} else if (currentLanguage == "Portuguese") {
			textDifferentLanguages[3].SetActive (true);
		} //set for number for more languages
	}
}
