/*
 * On start, averages the saved per-level scores across worlds 0 to 3. If the average reaches
 * minimumUnlockGlobalScore, it marks the next scene index as unlocked in ObscuredPrefs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class SetUnlockForLastEpisode : MonoBehaviour {

	float minimumUnlockGlobalScore;
	public float globalGameScore;
	public LevelPlayerPrefsStrings myLevelPlayerPrefsStrings;



	// Use this for initialization
	void Start () {
		GetGlobalGameScores();
		if(globalGameScore>=minimumUnlockGlobalScore)
		{
			Debug.Log("Unlocked "+ (Application.loadedLevel+1));
			// Key format is "<index>_unlocked"; for example, scene 3 writes "4_unlocked".
			ObscuredPrefs.SetInt((Application.loadedLevel+1) + "_unlocked", 1);


		}
	
	}
	

	void GetGlobalGameScores()
	{
		int globalLevelCount=0;
		
		globalLevelCount+= WorldLevelManager.WhatsWorldLevelSize(0);
		globalLevelCount+= WorldLevelManager.WhatsWorldLevelSize(1);
		globalLevelCount+= WorldLevelManager.WhatsWorldLevelSize(2);
		globalLevelCount+= WorldLevelManager.WhatsWorldLevelSize(3);
		
		
		
		// Reads indices 1 to globalLevelCount, so playerPrefsLevelStrings needs globalLevelCount +
		// 1 entries. Entry 0 is never read.
		for(int i=1; i<globalLevelCount+1;i++)
		{
			// Adds onto the public field, so any value set in the inspector becomes part of the
			// sum.
			globalGameScore+= ObscuredPrefs.GetFloat(myLevelPlayerPrefsStrings.playerPrefsLevelStrings[i]);
		}
		
		
		// The two factors of 100 cancel, leaving sum / count. For example, 120 over 40 levels
		// gives 3.
		globalGameScore= ((globalGameScore*100)/((globalLevelCount)*100));
	}
}
