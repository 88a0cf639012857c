using UnityEngine;

/// <summary>
/// Shows exactly one layout: the first on a first play, otherwise a random one. Every entry in
/// myDifficulies must be assigned.
/// </summary>
public class RandomDifficulty_SS : MonoBehaviour 
{

	public GameObject[] myDifficulies;
	public int myRandomNumber;
	
	void Awake () 
	{
		for(int i = 0; i < myDifficulies.Length; i ++)
		{
			myDifficulies[i].SetActive(false);
		}
		
		int firstTimePlaying = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ISNOTFIRSTTIMEPLAYING", 0);
		
		//CALLED FIRST TIME GAME IS BEING PLAYED
		if(firstTimePlaying == 0)
		{
			myDifficulies[0].SetActive(true);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ISNOTFIRSTTIMEPLAYING", 1);
		}
		
		else if(firstTimePlaying == 1)
		{
			// The upper bound is exclusive, so the index stays within 0 to Length - 1.
			myRandomNumber = AdvancedRandom.Range(0, myDifficulies.Length);
			myDifficulies[myRandomNumber].SetActive(true);
		}
	}
	
	void StartGame()
	{
		myDifficulies[myRandomNumber].GetComponentInChildren<GameManager_SS>().SendMessage("StartGame");
	}
}
