using UnityEngine;


public class MoveInOneDirection : MonoBehaviour {
	//use this script to move an object indefinitely in one direction only

	public float speed;          //how fast the object moves
	/// <summary>
	/// Translate defaults to Space.Self, so these are the object's local axes; each checked axis
	/// adds speed per second, so speed 2 at 60 fps moves about 0.033 per frame.
	/// </summary>
	public bool xAxis;           //which world axes the object will be moving on
	public bool yAxis;
	public bool zAxis;           //usually all of them unless the parent object is tilted

	// Update is called once per frame
	void Update () {

		//move the object each frame by a certain amount depending on speed modifier and what axes the script is applied to
		//multiply number by Time.deltaTime because the update() function is frame rate dependent.
		//our game must play at same speed independent of frame rate

		if (xAxis == true) {
			transform.Translate(new Vector3(speed, 00, 0) * Time.deltaTime);
		}
		if (yAxis == true) {
			transform.Translate(new Vector3(0, speed, 0) * Time.deltaTime);
		}
		if (zAxis == true) {
			transform.Translate(new Vector3(0, 0, speed) * Time.deltaTime);
		}
	}
}
