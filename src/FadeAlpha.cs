/*
 * Fades the alpha of the listed Images and Texts between 0 and 1 over fadeTime with iTween,
 * keeping their RGB. It can deactivate the object when a fade-out ends.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class FadeAlpha : MonoBehaviour
{
	public float fadeTime;
	
	public bool isFadeIn;
	public bool isFadeOut;
	
	public bool shouldDisable;
	
    public Text[] textArray;
    public Image[] imageArray;

    

	// Use this for initialization
	void OnEnable ()
	{
		// isFadeIn wins when both flags are set; this runs on each enable, not once.
		if(isFadeIn)
		{
			FadeIn();
		}
		else if(isFadeOut)
		{
			FadeOut();
		}
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void StartFade()
	{
		iTween.FadeTo(gameObject, 0, fadeTime);
	}
	
	public void FadeOut()
	{
        // iTween calls setAlpha with the current value on each update. Only the fade-out asks for
        // OnDone, so shouldDisable has no effect after fading in.
        iTween.ValueTo(gameObject,
        iTween.Hash("from", 1f, "to", 0.0f, "time", fadeTime, "easetype", "linear", "onupdate", "setAlpha",
       "oncomplete", "OnDone"));
    }

    public void FadeIn()
	{
        iTween.ValueTo(gameObject,
        iTween.Hash("from", 0f, "to", 1.0f, "time", fadeTime, "easetype", "linear", "onupdate", "setAlpha"));
    }

    public void setAlpha(float newAlpha)
    {
        foreach (Image img in imageArray)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, newAlpha);
        }
        foreach (Text txt in textArray)
        {
            txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, newAlpha);
        }
    }
    private void OnDone()
    {
        if (shouldDisable)
        {
            gameObject.SetActive(false);
        }
    }
}
