/*
 * Sets the draw order of a bunny sprite and its parts, then shows one of three eye sprites chosen
 * by the world of the current scene. A static counter gives each instance its own block of five
 * sorting orders, so the parts of bunnies created one after another do not interleave.
 */
using UnityEngine;

public class BunnyEyeManager : MonoBehaviour {

	public GameObject bunnyEyeStage01;
	public GameObject bunnyEyeStage02;
	public GameObject bunnyEyeStage03;
	public GameObject bunnyArm;
	public GameObject bunnyHair;
	public GameObject bunnyKey;

	/// <summary>
	/// Shared by every instance and kept across scene loads. It cycles from 100 to 195 in steps of
	/// five.
	/// </summary>
	private static int orderInLayerCounter = 100;

	private int myLevelIndex;

	void Start ()
	{
		GetComponent<SpriteRenderer>().sortingOrder = orderInLayerCounter;

		bunnyEyeStage01.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayerCounter + 1;
		bunnyEyeStage02.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayerCounter + 1;
		bunnyEyeStage03.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayerCounter + 1;

		bunnyArm.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayerCounter + 4;
		bunnyHair.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayerCounter + 2;
		bunnyKey.GetComponent<SpriteRenderer> ().sortingOrder = orderInLayerCounter + 3;

		// Example: the first bunny uses 100 to 104 and leaves 105 for the next. The bunny starting
		// at 195 pushes the counter to 200, which wraps it back to 100.
		orderInLayerCounter += 5;

		if (orderInLayerCounter >= 200) {
			orderInLayerCounter = 100;
		}

		myLevelIndex = Application.loadedLevel;

		SetBunnyEye ();

	}

	void SetBunnyEye()
	{
		int currentWorld = WorldLevelManager.WhatsCurrentWorld (myLevelIndex);

		// Worlds 0 and 1 both show the first eye. Any other value leaves the eyes as they were.
		if (currentWorld == 0) {
			bunnyEyeStage01.SetActive (true);
			bunnyEyeStage02.SetActive (false);
			bunnyEyeStage03.SetActive (false);
		} else if(currentWorld == 1)
		{
			bunnyEyeStage01.SetActive (true);
			bunnyEyeStage02.SetActive (false);
			bunnyEyeStage03.SetActive (false);
		} else if(currentWorld == 2)
		{
			bunnyEyeStage01.SetActive (false);
			bunnyEyeStage02.SetActive (true);
			bunnyEyeStage03.SetActive (false);
		} else if(currentWorld == 3)
		{
			bunnyEyeStage01.SetActive (false);
			bunnyEyeStage02.SetActive (false);
			bunnyEyeStage03.SetActive (true);
		}
	}
}
