/*
 * Implements a two-tap skip for the final movie. The first tap slides the skip text into view. A
 * second tap within secondTapWindow seconds logs a skip event and finishes the movie. If the
 * window passes first, the text slides back out and the tap state resets.
 */
using UnityEngine;
using UnityEngine.UI;

public class MovieSkipOnTap : MonoBehaviour
{
    public Text skipText;
    public RectTransform tweenLocation;
    public RectTransform hideLocation;
    public float secondTapWindow;
    public FinalMovieScene finalSceneScript;
    public bool hasBeenTappedOnce;
    private float timer;

    private void Start()
    {
    }

    private void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Debug.Log("Tap");
            WasTapped();
        }
        if (hasBeenTappedOnce)
        {
            // The timer only runs while a first tap is pending, and it is zeroed when the window
            // expires, so the next tap opens a fresh window.
            timer += Time.deltaTime;
            if (timer > secondTapWindow)
            {
                TweenTextOut();
                hasBeenTappedOnce = false;
                timer = 0f;
            }
        }
    }

    public void WasTapped()
    {
        if (!hasBeenTappedOnce)
        {
            hasBeenTappedOnce = true;
            TweenTextIn();
        }
        else
        {
            GAManager.instance.tutorialString += ":SkipTutorial";
            GAManager.instance.DesignEvent(GAManager.instance.tutorialString);
            finalSceneScript.FinishMoive();
        }
    }

    private void TweenTextIn()
    {
        LeanTween.moveY(skipText.rectTransform, tweenLocation.anchoredPosition.y, 0.5f);
    }

    private void TweenTextOut()
    {
        LeanTween.moveY(skipText.rectTransform, hideLocation.anchoredPosition.y, 0.5f);
    }
}
