using UnityEngine;

public class ImageMaterialTint : MonoBehaviour {
	public Color tintColor = Color.green;
	
	// Use this for initialization
	void Start () {
		// Tints the material rather than Image.color, so every Image sharing this material takes
		// the tint.
		GetComponent<UnityEngine.UI.Image>().material.color = tintColor;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
