/*
 * On start, records that the game was finished and, when exactly 8 mini games are marked unlocked,
 * unlocks the finish-game achievement through slac.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockFinishedGameAcheievment : MonoBehaviour 
{
	public SocialAchievementSystem slac;
	public string[] miniGamesIndexes;
	public int numberOfMGsUnlocked;

	// Use this for initialization
	void Start () 
	{
		ObscuredPrefs.SetInt("game_finished", 1);
		CheckIfUnlockedAllMGs();
		if(numberOfMGsUnlocked == 8)
		{
			slac.SendMessage("UnlockFinishTheGameWorldAchievement");
		}
	}

	void CheckIfUnlockedAllMGs()
	{
		// Adds each stored _unlocked value onto numberOfMGsUnlocked without resetting it first, so
		// its inspector value counts too.
		for(int i = 0; i < miniGamesIndexes.Length; i++)
		{
			int unlocked = ObscuredPrefs.GetInt(miniGamesIndexes[i] + "_unlocked");
			numberOfMGsUnlocked += unlocked;
		}
	}
}
