/*
 * When the scene starts, shows a one-time notice for a newly unlocked mini-game by comparing the
 * stored count of unlocked secret levels with the number of notices already shown.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class MGPopUp : MonoBehaviour 
{
	public GameObject myPopUpMiniGameNotice;
	public GameObject[] myMGNames;
	
	// Use this for initialization
	void Start () {
		CheckMiniGamePopUp();
		
	}
	
	void CheckMiniGamePopUp()
	{
		bool showPopUp = false;
		
		int unlockedLevels = 0;
		unlockedLevels = ObscuredPrefs.GetInt("SECRETLEVELORDER", unlockedLevels);
		
		int popUps = 0;
		popUps = ObscuredPrefs.GetInt("MGPOPUPORDER", popUps);
		
		// A notice appears only when the unlock count, from 1 to 7, is exactly one ahead of the
		// shown count. It activates myMGNames[count-1] and stores the new count so that notice is
		// not shown again. For example, 3 unlocked with 2 shown activates myMGNames[2].
		if(unlockedLevels == 1 && popUps == 0)
		{
			myMGNames[0].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 1);
			showPopUp = true;
		}
		else if(unlockedLevels == 2 && popUps == 1)
		{
			myMGNames[1].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 2);
			showPopUp = true;
		}
		else if(unlockedLevels == 3 && popUps == 2)
		{
			myMGNames[2].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 3);
			showPopUp = true;
		}
		else if(unlockedLevels == 4 && popUps == 3)
		{
			myMGNames[3].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 4);
			showPopUp = true;
		}
		else if(unlockedLevels == 5 && popUps == 4)
		{
			myMGNames[4].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 5);
			showPopUp = true;
		}
		else if(unlockedLevels == 6 && popUps == 5)
		{
			myMGNames[5].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 6);
			showPopUp = true;
		}
		else if(unlockedLevels == 7 && popUps == 6)
		{
			myMGNames[6].SetActive(true);
			ObscuredPrefs.SetInt("MGPOPUPORDER", 7);
			showPopUp = true;
		}
		if(showPopUp)
		{
			StartCoroutine(PopUpNoticeAnimation());
		}
	
	}
	
	IEnumerator PopUpNoticeAnimation()
	{
		// The notice appears half a second after the check.
		yield return new WaitForSeconds(0.5f);
		myPopUpMiniGameNotice.SetActive(true);
	}
}
