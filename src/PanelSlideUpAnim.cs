/*
 * Slides a UI panel vertically with LeanTween. Each time the object is enabled, it waits
 * delayToAnimate seconds, optionally snaps to resetPointY, and eases to targetPointY. With
 * shouldGoBack it returns after timeToStay. SlideOut moves the panel back to resetPointY and plays
 * the UI button sound. Only SlideOut ends in OnComplete, which can pause time, deactivate the
 * panel or destroy destroyObject. shouldPlayOnPause makes the tweens run on unscaled time, so they
 * still move while timeScale is 0.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using CodeStage.AntiCheat.ObscuredTypes;

public class PanelSlideUpAnim : MonoBehaviour
{

    [HideInInspector]
    public RectTransform	targetTransform;
    public GameObject		destroyObject;

    public float	delayToAnimate;
	public float	timeToAnimate = 0.5f;
    public float	timeToStay = 5;
    public float	targetPointY;
    public float	resetPointY = -600;

    public AudioClip    popUPSound;

    public LeanTweenType tweenType = LeanTweenType.easeSpring;
    public bool shouldResetOnLaunch = true;

    public bool shouldDisable;
    public bool shouldDestroy;
    public bool shouldPlayOnPause;
    public bool isPausePanel;
    public bool isAttachedWithTarget = true;
    public bool shouldPauseOnDone;
    public bool shouldGoBack;

    void OnEnable ()
    {
        //We need this to make sure that we are unpausing
        if (isPausePanel == true)
        {
            // This runs before the delayed PlayTween because Invoke follows scaled time and would
            // never fire at timeScale 0.
            Time.timeScale = 1;
        }

        // Cached on every enable, and SlideOut uses it too, so SlideOut needs the panel to have
        // been enabled once.
        targetTransform = GetComponent<RectTransform>();

        Invoke("PlayTween",delayToAnimate);
    }

    public void PlayTween()
    {
        if(shouldResetOnLaunch)
        {
            // Only y changes; x and z keep their current local values.
            targetTransform.localPosition = new Vector3(targetTransform.localPosition.x, resetPointY, targetTransform.localPosition.z);
        }

        if (popUPSound != null)
        {
            PlaySound();
        }

        LeanTween.moveLocalY(targetTransform.gameObject,targetPointY,timeToAnimate).setEase(tweenType).setUseEstimatedTime(shouldPlayOnPause).setOnComplete(TweenDone);
    }

    void TweenDone()
    {
        if(shouldGoBack)
        {
            LeanTween.moveLocalY(targetTransform.gameObject,resetPointY,timeToAnimate).setEase(tweenType).setUseEstimatedTime(shouldPlayOnPause).setDelay(timeToStay);
        }
    }

    public void PlaySound()
    {
    }

    void OnComplete()
    {
        if (shouldPauseOnDone == true)
        {
            // Time is paused before the panel is disabled, so a panel with both flags set leaves
            // the game paused.
            Time.timeScale = 0;
        }

        // shouldDisable takes priority: with both flags set, nothing is destroyed.
        if (shouldDisable == true)
        {
            gameObject.SetActive(false);
        }
        else if (shouldDestroy == true)
        {
            Destroy(destroyObject);
        }
    }

    public void SlideOut()
    {
        LeanTween.moveLocalY(targetTransform.gameObject,resetPointY,timeToAnimate).setEase(tweenType).setUseEstimatedTime(shouldPlayOnPause).setOnComplete(OnComplete);
        // Requires a GameObject named UIButtonSounds with a SetSoundVolume component in the scene.
        GameObject.Find("UIButtonSounds").GetComponent<SetSoundVolume>().PlayUIButtonSound();
    }
}
