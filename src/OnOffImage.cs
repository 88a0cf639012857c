/*
 * Swaps a UI Image between two sprites and shows or hides it. Initialization is lazy, so every
 * public call works even before Start has run.
 */
using UnityEngine;

public class OnOffImage : MonoBehaviour {

	public Sprite onImage;
	public Sprite offImage;
	public bool on;
	public bool hideOnStart = true;
	
	private bool initialized;
	private UnityEngine.UI.Image image;
	
	// Use this for initialization
	void Awake () {
		
	}
	
	void Start () {
		if(!initialized) {
			Initialize();
		}
	}
	
	void Initialize() {
		if(initialized) return;
		initialized = true;
		
		image = GetComponent<UnityEngine.UI.Image>();
		// Initialization always hides the image, so Show must be called before either sprite is
		// visible.
		image.enabled = false;
	}
	
	void ApplyState() {
		if(!initialized) {
			Initialize();
		}
		
		// Re-applies the stored flag through TurnOn or TurnOff.
		if(on) {
			TurnOn();
		} else {
			TurnOff();
		}
	}
	
	public void TurnOn() {
		if(!initialized) {
			Initialize();
		}
		
		on = true;
		image.sprite = onImage;
	}
	
	public void TurnOff() {
		if(!initialized) {
			Initialize();
		}
		
		on = false;
		image.sprite = offImage;
	}
	
	public void Hide() {
		if(!initialized) {
			Initialize();
		}
		
		image.enabled = false;
	}
	
	public void Show() {
		if(!initialized) {
			Initialize();
		}
		
		image.enabled = true;
	}
}
