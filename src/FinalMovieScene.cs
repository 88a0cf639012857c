using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FinalMovieScene : MonoBehaviour 
{
	public GameObject _otherCanvas;
	public AudioSource _audio;

	private bool shouldSearch = true;

	/// <summary>
	/// Reached only through this public method. It marks the story as seen and then picks the next
	/// scene.
	/// </summary>
	public void FinishMoive()
	{
		GetComponent<Animator>().StopPlayback();

			SaveFirstTimePlaying();
		_audio.Stop();

			// This appends to the string on every call, so it grows if the method runs more than
			// once.
			GAManager.instance.tutorialString += ":FinishTutorial";

			GAManager.instance.DesignEvent(GAManager.instance.tutorialString);

		// 0 (the stored default) goes on to the first level (build index 1). Any other value returns
		// to the levels menu.
		if(ObscuredPrefs.GetInt("STORYPLAYONLY") == 0)
		{
			Application.LoadLevel(1);
		}
		else
		{
			Application.LoadLevel("Scene__LevelsMenu");
		}
		
	}

	void SaveFirstTimePlaying()
	{
		ObscuredPrefs.SetInt ("FIRSTTIMESTORY", 1);
	}
}
