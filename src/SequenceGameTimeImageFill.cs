using UnityEngine;

public class SequenceGameTimeImageFill : MonoBehaviour {


	public UnityEngine.UI.Image image;
	public SequenceGameController controller;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Fraction of the level's time left, e.g. 15 of 30 seconds gives a fill of 0.5.
		image.fillAmount = controller.timeRemaining / controller.times[controller.level];
	}
}
