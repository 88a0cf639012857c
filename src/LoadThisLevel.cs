/*
 * Asks the scene's LoadingManager, by message, to load nextEnvLevelName, either when called or
 * after waitTime when isTimerOn, or to load one of three ending scenes chosen by score. The
 * manager is looked up in Start, so a load needs Start to have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadThisLevel : MonoBehaviour
{
	public string nextEnvLevelName;
	
	public LoadingManager myLoadingManager;
	
	public float waitTime;

	public bool isTimerOn;
	
	public LevelsMenuScores myOverAllScores; 
	
	// Use this for initialization
	void Start () 
	{
		myLoadingManager = FindObjectOfType(typeof(LoadingManager)) as LoadingManager;
        
		if(isTimerOn)
		{
			// waitTime counts scaled game time, since WaitForSeconds follows Time.timeScale.
			StartCoroutine( WaitToNextScene() );
		}
	}
	
	public void LoadTheLevel()
	{
		myLoadingManager.SendMessage("LoadLevel", nextEnvLevelName);
	}
	
	IEnumerator WaitToNextScene ()
	{
		yield return new WaitForSeconds(waitTime);
		
		LoadTheLevel();
	}
    
    /// <summary>
    /// Picks an ending from the global score: below 50 gives the first, 50 up to 90 the second, and 90
    /// or more the third.
    /// </summary>
    public void LoadTheEndingLevel()
    {
        // Looked up at call time so the current score is read; for example, 89 picks the second
        // ending and 90 the third.
        myOverAllScores = FindObjectOfType(typeof(LevelsMenuScores)) as LevelsMenuScores;
        
        if (myOverAllScores.globalGameScore < 50)
        {
            myLoadingManager.SendMessage("LoadLevel", "Scene_EndingCutscene_01");
        } 
        else if (myOverAllScores.globalGameScore < 90)
        {
            myLoadingManager.SendMessage("LoadLevel", "Scene_EndingCutscene_02");
        } 
        else
        {
            myLoadingManager.SendMessage("LoadLevel", "Scene_EndingCutscene_03");
        }
    }
}
