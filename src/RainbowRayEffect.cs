using UnityEngine;

public class RainbowRayEffect : MonoBehaviour {

	public float duration;
	public Gradient gradient;


	// Update is called once per frame
	void Update () {
		// duration must be above zero. With 4, a time of 6 seconds maps to 0.5 on the gradient.
		float tColor = Mathf.Repeat(Time.time, duration) / duration;
		GetComponent<SpriteRenderer>().color = gradient.Evaluate(tColor);
	}
}
