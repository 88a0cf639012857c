using UnityEngine;

/// <summary>
/// The tutorial level's shared hint sprites, the tap circle and the index finger, which the Tut*
/// hint scripts show, animate and hide, and whether the tutorial runs in this level.
/// </summary>
public class TutorialManager : MonoBehaviour {

	public bool isTutorialActive;
	public GameObject tapCircleSprite;
	public GameObject indexFingerSprite;
}
