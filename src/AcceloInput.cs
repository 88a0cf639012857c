/*
 * Each frame, sums the acceleration events reported since the last frame, weights each by its time
 * span, and prints the total.
 */
using UnityEngine;

public class AcceloInput : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		Vector3 accel = Vector3.zero;
		
		for (int i = 0; i < Input.accelerationEventCount; i ++) 
		{
			AccelerationEvent evt = Input.GetAccelerationEvent(i);
			accel += evt.acceleration * evt.deltaTime;
		}
		print(accel);
	}
}
