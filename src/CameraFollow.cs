/*
 * Keeps the camera level with the player horizontally every frame and, while canUpdate is set,
 * eases it vertically toward the player's height plus yOffset.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	public Transform Player;
	public float xOffset = 0.5f;
	public float yOffset;
	public float dampTime = 0.3f;
	private Vector3 velocity = Vector3.zero;

	public float visibleHeight;
	public float dampMax;
	private float cameraZ;
	private float diffrenceInHeight;

	private Vector3 targetPosition;

	public bool isRunning = true;

	public bool canUpdate;
	
	private float orignalDamp;
	
	void Start () 
	{
		cameraZ = transform.position.z;
		orignalDamp = dampTime;
	}

	void LateUpdate () 
	{
		if (!isRunning)
			return;
		transform.position = new Vector3(Player.position.x + xOffset, transform.position.y, cameraZ);

		if(canUpdate)
		{
			targetPosition = new Vector3(Player.position.x + xOffset, (Player.position.y + yOffset), cameraZ);

			// x already matches the target, so only y eases; with dampTime 0.3 at 50 frames per
			// second t is 0.006, closing about 0.6% of the remaining gap each frame.
			transform.position = Vector3.Lerp(transform.position, targetPosition, dampTime * Time.deltaTime);
		}
	}
	
	public void setInstantPosition()
	{
		transform.position = new Vector3(Player.position.x + xOffset, (Player.position.y + yOffset), cameraZ);
	}
	
	public void setMaxDamp()
	{
		dampTime = dampMax;
	}
	
	public void setNormalDamp()
	{
		dampTime = orignalDamp;
	}
}
