using UnityEngine;

public class FloorMoveScript : MonoBehaviour {

	public float endLimit = -3.9f;

	public float speed = 1.0f;
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.localPosition.x < endLimit)
		{
			// Jumps back to X=0 past endLimit, so the floor loop must repeat every 3.9 units to
			// look seamless.
			transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
		}
		
		transform.Translate(-Time.deltaTime * speed, 0, 0);
	}
}
