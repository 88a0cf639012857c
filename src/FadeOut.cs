/*
 * Blends UI colors toward zeroAlpha over fadeTime. It fades either this object's own Image or, for
 * a settings panel, every Image and Text on this object and its children, each in its own
 * coroutine. With usedForSettingsPanel, enabling only gathers those elements and the fade waits
 * for TriggerFadeOut, while TriggerEffect fades the own Image and restores the scale afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FadeOut : MonoBehaviour 
{
	public float fadeTime;
	
	public bool isFadeOn;
	public bool shouldDisable;
	public bool dontPlayOnenable;
    
    public bool usedForSettingsPanel;
    
	[Header( "ParentPanelMod")]
	public bool usedForParentPanel;
	
    public List<Image> gamePanelImages;
    public List<Text> gamePanelText;

	public Color zeroAlpha;
	
	// Use this for initialization
	void OnEnable () 
	{
		// dontPlayOnenable leaves the fade to Update through isFadeOn or to the public triggers.
		if(!dontPlayOnenable)
		{
            if (!usedForSettingsPanel)
            {
                StartCoroutine(StartFade());
            }
            else
            {
                GetImagesAndText();
            }
        }
	}        
	
	// Update is called once per frame
	void Update ()
	{
		// Setting isFadeOn starts one fade.
		if(isFadeOn)
		{
			isFadeOn = false;
			StartCoroutine(StartFade());
		}
	}
	
	IEnumerator StartFade()
	{
		Image pic = GetComponent<Image>();
		
		Color originalColor = pic.color;
		
		float time = 0;

		while(time < fadeTime)
		{
			// time is added after the yield, so the first frame still shows the start color; with
			// fadeTime 0 the loop is skipped and the color is set at once.
			pic.color = Color.Lerp(originalColor, zeroAlpha, time / fadeTime);

			yield return null;

			time += Time.deltaTime;
		}
		
		pic.color = zeroAlpha;

		
		
	}

    public void TriggerEffect()
    {
        StartCoroutine(StartFade());

       if (usedForSettingsPanel)
        {
            Invoke("HideSettingShade",fadeTime);
        }
    }

    void HideSettingShade()
    {
            // Runs fadeTime seconds after TriggerEffect, once that fade has had time to finish.
            gameObject.transform.localScale = new Vector3(1, 1, 1);
    }

    void GetImagesAndText()
    {
        gamePanelImages = new List<Image>();
        gamePanelText = new List<Text>();
        // GetComponentsInChildren includes this object's own components; the lists are rebuilt,
        // not appended to.
        gamePanelImages.AddRange(gameObject.GetComponentsInChildren<Image>());
        gamePanelText.AddRange(gameObject.GetComponentsInChildren<Text>());
    }

    public void TriggerFadeOut()
    {
        // Builds the lists on demand if this object was never enabled with usedForSettingsPanel
        // set (a list set in the inspector is empty, not null).
        if (gamePanelImages == null || gamePanelImages.Count == 0)
        {
            GetImagesAndText();
            
        }
        PlaySettingsPanelFadeOut();
    }

    public void PlaySettingsPanelFadeOut()
    {
        // Each coroutine looks up its element by index every frame, so the lists must keep their
        // entries until the fades end.
        for (int i = 0; i < gamePanelImages.Count; i++)
        {
            StartCoroutine(StartEffectImages(i));
        }
        for (int i = 0; i < gamePanelText.Count; i++)
        {
            StartCoroutine(StartEffectTexts(i));
        }
    }

    IEnumerator StartEffectImages(int index)
    {
        Color originalColor = gamePanelImages[index].color;

        float time = 0;

        while (time < fadeTime)
        {
            gamePanelImages[index].color = Color.Lerp(originalColor, zeroAlpha, time / fadeTime);

            yield return null;

            time += Time.deltaTime;
        }

        gamePanelImages[index].color = zeroAlpha;
    } 

    IEnumerator StartEffectTexts(int index)
    {
        Color originalColor = gamePanelText[index].color;

        float time = 0;

        while (time < fadeTime)
        {
            gamePanelText[index].color = Color.Lerp(originalColor, zeroAlpha, time / fadeTime);

            yield return null;

            time += Time.deltaTime;
        }
        
        gamePanelText[index].color = zeroAlpha;
    }
}
