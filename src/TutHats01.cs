/*
 * Shows a tap-the-hat hint with the shared tutorial manager's tap circle and finger once justStart
 * is set from outside. It hides the hint when the saved bunnies reach the target or when the
 * timer, ten seconds by default, runs out.
 */
using UnityEngine;


public class TutHats01 : MonoBehaviour
{
    public TutorialManager myTutorialManager;
    public GameState myGameState;

    public bool isTapCircleActive;
    public bool isTimerActive;
    public float Timer = 10;
    public bool justStart;
    // Use this for initialization
    void Start()
    {
        isTapCircleActive = false;

        myTutorialManager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
        myGameState = FindObjectOfType(typeof(GameState)) as GameState;
    }

    // Update is called once per frame
    void Update()
    {
        // The start runs once while isTapCircleActive is set; meeting the bunny target clears it,
        // so a still-set justStart restarts the hint.
        if (justStart == true && isTapCircleActive == false)
        {
            BegingHatTapAnim();
            isTapCircleActive = true;
        }
        if (myGameState.targetBunnies == myGameState.savedBunnies && isTapCircleActive == true)
        {
            StopHatTapAnim();
            isTapCircleActive = false;
        }
        // Timer counts down in scaled time only after the hint has started, since isTimerActive is
        // set in BegingHatTapAnim.
        if (Timer > 0 && isTimerActive == true)
        {
            Timer -= Time.deltaTime;
        }
        if (Timer <= 0 && isTimerActive == true)
        {
            StopHatTapAnim();
        }
    }

    void BegingHatTapAnim()
    {
        myTutorialManager.tapCircleSprite.SetActive(true);
        myTutorialManager.indexFingerSprite.SetActive(true);
        isTimerActive = true;
        myTutorialManager.tapCircleSprite.GetComponent<Animation>().Play("anim_TUT_TapCircleScale_01");
        myTutorialManager.indexFingerSprite.GetComponent<Animation>().Play("anim_TUT_IFTapHat_01");
    }
    void StopHatTapAnim()
    {
        myTutorialManager.tapCircleSprite.SetActive(false);
        myTutorialManager.indexFingerSprite.SetActive(false);
        myTutorialManager.tapCircleSprite.GetComponent<Animation>().Stop("anim_TUT_TapCircleScale_01");
        myTutorialManager.indexFingerSprite.GetComponent<Animation>().Stop("anim_TUT_IFTapHat_01");

    }
}
