/*
 * Moves its object one unit down local z on start, then destroys it after time seconds.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

    public float time;

	// Use this for initialization
	void Start () {
        this.gameObject.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z -1 );
        Destroy(this.gameObject, time);
    }
	

}
