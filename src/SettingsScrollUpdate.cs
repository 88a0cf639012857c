/*
 * Sets a settings scrollbar to the saved music or sound volume, each defaulting to 1 when unsaved.
 * With both flags set, the sound value is applied last.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SettingsScrollUpdate : MonoBehaviour {

	public float musicVolume;
	public float soundVolume;

	public bool isMusicScroll;
	public bool isSoundScroll;


	void Start () 
	{
		musicVolume = ObscuredPrefs.GetFloat ("MUSICVOLUME", 1);
		soundVolume = ObscuredPrefs.GetFloat ("SOUNDVOLUME", 1);


		if (isMusicScroll) 
		{
			GetComponent<Scrollbar> ().value = musicVolume;
		}
		if (isSoundScroll) 
		{
			GetComponent<Scrollbar> ().value = soundVolume;
		}
	}
	
}
