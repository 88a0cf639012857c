/*
 * SwtichScenes activates the intro object and tells the scene's MusicManager to run
 * StickMusicToCamera.
 */
using UnityEngine;

public class IntroStartSceneSwitch : MonoBehaviour
{
	public GameObject introScene;
	public GameObject startMenuScene;
	
	void SwtichScenes()
	{
		introScene.SetActive(true);
		
		MusicManager myMusicManager = FindObjectOfType(typeof(MusicManager)) as MusicManager;
		
		myMusicManager.SendMessage("StickMusicToCamera");
	}
}
