/*
 * Sets this object's Image to the Google Play store icon when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPSorGCSwitcher : MonoBehaviour {

	public Sprite googlePlayStoreIcon;
	public Sprite appleGameCenterIcon;
	// Use this for initialization
	void Start () {

		GetComponent<Image>().sprite = googlePlayStoreIcon;
	}
	
}
