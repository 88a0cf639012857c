/*
 * SpeedUp sets the playback speed of the named clip on this object's Animation.
 */
using UnityEngine;

public class SpeedUpIntro : MonoBehaviour 
{
	public float speed;
	public string animationName;
	public float speedUpObject;
	
	public void SpeedUp()
	{
		GetComponent<Animation>()[animationName].speed = speed;
	}
	
	public void OnReached()
	{
	}
}
