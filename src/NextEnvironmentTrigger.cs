/*
 * Pauses GameState and asks it, by message, to load the level named nextEnvLevelName.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NextEnvironmentTrigger : MonoBehaviour 
{
	public string nextEnvLevelName;
	public GameObject likeFollowPanel;

	void OnTriggerEnter2D(Collider2D other)		//USED FOR TRANSFERING TO OTHERs GAME LEVELs
	{
		// Only objects tagged Player start the change.
		if(other.gameObject.tag == "Player")
		{
			NextLevel();
		}
	}

	public void NextLevel()
	{
		GameState.Instance.isPaused = true;
		GameState.Instance.SendMessage("LoadLevel", nextEnvLevelName);
	}

	public void NextLevelBoss()
	{
		// NextLevelBoss proceeds only once UserFollowedLiked has stored 1 under ISFOLLOWEDORLIKED;
		// until then it shows likeFollowPanel instead.
		int clicked = ObscuredPrefs.GetInt("ISFOLLOWEDORLIKED", 0);
		if(clicked == 1)
		{
			AdsManager.instance.isHighScore = true;
			AdsManager.instance.Show_Static_Ads();
			GameState.Instance.isPaused = true;
			GameState.Instance.SendMessage("LoadLevel", nextEnvLevelName);
		}
		else 
		{
			likeFollowPanel.SetActive(true);
		}
	}

	public void UserFollowedLiked()
	{
		ObscuredPrefs.SetInt("ISFOLLOWEDORLIKED", 1);
	}
}
