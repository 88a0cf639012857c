/*
 * Shows a tap-the-wall hint through the shared tutorial manager when a tutorial is active. It
 * hides the hint and the listed objects once the saved bunnies reach the target or the timer runs
 * out.
 */
using UnityEngine;

public class TutDangerWalls02 : MonoBehaviour
{
    public TutorialManager myTutorialManager;
    public GameState myGameState;

    public bool isTapCircleActive;
    public bool isTimerActive;
    public GameObject[] thingsToHide;
    public float Timer = 10;
    // Use this for initialization
    void Start()
    {
        isTapCircleActive = false;

        myTutorialManager = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
        myGameState = FindObjectOfType(typeof(GameState)) as GameState;
        // Without an active tutorial, BegingWallTapAnim never runs and the timer stays inactive.
        if (myTutorialManager.isTutorialActive == true)
        {
            BegingWallTapAnim();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // isTapCircleActive here only marks that the hide has already run for the bunny condition.
        if (myGameState.targetBunnies == myGameState.savedBunnies && isTapCircleActive == false)
        {
            StopWallTapAnim();
            isTapCircleActive = true;
        }
        if (Timer > 0 && isTimerActive == true)
        {
            Timer -= Time.deltaTime;
        }
        // With Timer 10 the hint hides after about ten seconds of scaled time; isTimerActive stays
        // true, so the stop repeats each later frame.
        if (Timer <= 0 && isTimerActive == true)
        {
            StopWallTapAnim();
        }
    }
    void BegingWallTapAnim()
    {
        myTutorialManager.tapCircleSprite.SetActive(true);
        myTutorialManager.indexFingerSprite.SetActive(true);
        isTimerActive = true;
        myTutorialManager.indexFingerSprite.GetComponent<Animation>().Play("anim_TUT_IFTapWall_01");
    }

    void StopWallTapAnim()
    {
        myTutorialManager.tapCircleSprite.SetActive(false);
        myTutorialManager.indexFingerSprite.SetActive(false);
        for (int i = 0; i < thingsToHide.Length; i++)
        {
            thingsToHide[i].SetActive(false);
        }
        myTutorialManager.indexFingerSprite.GetComponent<Animation>().Stop("anim_TUT_IFTapWall_01");
    }
}
