/*
 * Sets the global time scale to speed, but only after the intro has been clicked.
 */
using UnityEngine;

public class SpeedUpSequence : MonoBehaviour 
{
	public GameIntro myGameIntro;
	public float speed;

	public void SpeedUpGame()
	{
		if(myGameIntro.isClickedAlready)
		{
			Time.timeScale = speed;
		}
	}
}
