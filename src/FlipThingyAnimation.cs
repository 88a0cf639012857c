using UnityEngine;

public class FlipThingyAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Spins clockwise at 150 degrees per second. EventNewTiger enables this only for its 0.8 s
        // flip.
        transform.Rotate(Vector3.back * 150 * Time.deltaTime);
    }
}
