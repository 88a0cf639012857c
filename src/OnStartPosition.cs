/*
 * Places the object at the inspector coordinates once, when it starts.
 */
using UnityEngine;

public class OnStartPosition : MonoBehaviour 
{
	public float xPos;
	public float yPos;
	public float zPos;

	// Use this for initialization
	void Start () 
	{
		this.transform.position = new Vector3(xPos, yPos, zPos);
	}
}
