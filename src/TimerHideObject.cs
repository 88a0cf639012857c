/*
 * While isTimerActive, counts Timer down by frame time and deactivates the object once it reaches
 * 0; a Timer of 10 hides it after about 10 s.
 */
using UnityEngine;

public class TimerHideObject : MonoBehaviour 
{
	public float Timer = 10;
	public bool isTimerActive;
	
	// Update is called once per frame
	void Update () 
	{
		if(Timer > 0 && isTimerActive)
		{
			Timer -= Time.deltaTime;
		}

		if(Timer <= 0 && isTimerActive)
		{
			this.gameObject.SetActive(false);
		}
	}
}
