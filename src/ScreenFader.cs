using UnityEngine;

public class ScreenFader : MonoBehaviour {
	// Use this for initialization
	public Color startingColor; 
	public float fadeSpeed = 1.5f;				// The speed that the screen fades to and from black.
	private bool sceneStarting = true;			// Whether or not the scene is still fading in.

	/// <summary>
	/// The inset is taken from the screen size once, so a later resolution change is not followed.
	/// </summary>
	void Awake ()
	{
		// Set the texture so that it is the the size of the screen and covers it.
		GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
	}

	void Start(){
		GetComponent<GUITexture>().color = startingColor;
	}

	void Update (){
		// If the scene is starting...
		if(sceneStarting)
			// ... call the StartScene function.
			StartScene();
	}

	
	/// <summary>
	/// Each frame closes fadeSpeed times deltaTime of the gap: 1.5 at 60 fps is 2.5%. Alpha only
	/// approaches zero, and the 0.01 cutoff in StartScene ends the fade.
	/// </summary>
	void FadeToClear ()
	{
		// Lerp the colour of the texture between itself and transparent.
		GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.clear, fadeSpeed * Time.deltaTime);
	}


	void FadeToBlack ()
	{
		// Lerp the colour of the texture between itself and black.
		GetComponent<GUITexture>().color = Color.Lerp(GetComponent<GUITexture>().color, Color.black, fadeSpeed * Time.deltaTime);
	}


	public void StartScene ()
	{
		// Fade the texture to clear.
		FadeToClear();
		
		// If the texture is almost clear...
		if(GetComponent<GUITexture>().color.a <= 0.01f)
		{
			// ... set the colour to clear and disable the GUITexture.
			GetComponent<GUITexture>().color = Color.clear;
			GetComponent<GUITexture>().enabled = false;
			
			// The scene is no longer starting.
			sceneStarting = false;
		}
	}


	/// <summary>
	/// Must be called every frame, since one call moves only one step. The scene at index 0 loads
	/// once alpha reaches 0.95.
	/// </summary>
	public void EndScene ()
	{
		// Make sure the texture is enabled.
		GetComponent<GUITexture>().enabled = true;
		
		// Start fading towards black.
		FadeToBlack();
		
		// If the screen is almost black...
		if(GetComponent<GUITexture>().color.a >= 0.95f){
			// ... reload the level.
			Application.LoadLevel(0);
		}
	}
}
