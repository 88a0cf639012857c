using UnityEngine;

public class RotateZ : MonoBehaviour {
	
	public float speed;
	public bool shouldRotate;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( shouldRotate == true)
		{
			// Degrees per second, scaled by deltaTime, so the spin rate does not depend on frame
			// rate.
			transform.Rotate(new Vector3(0, 0, Time.deltaTime * speed));
		}
	
	}
}
