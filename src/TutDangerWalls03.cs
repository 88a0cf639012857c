/*
 * Loops a wall-drawing tutorial. After an initial wait, every seven seconds it starts two
 * coroutines: one shows a finger tap and two walls appearing in turn, the other blinks two sets of
 * tap markers in step. The first wall's appearance also opens an action tutorial window, which is
 * not opened again until its close callback clears the flag. Disabling the object fades that
 * window out.
 */
using UnityEngine;
using System.Collections;


public class TutDangerWalls03 : MonoBehaviour
{
    public GameObject wallArtOne;
    public GameObject wallArtTwo;
    public GameObject[] tapBlinksOne;
    public GameObject[] tapBlinksTwo;
    public GameObject indexFinger;
    public AnimationClip indexFingerAnimation;
    public float waitTimeBeforeStart;
    public ActionTutorial actionTutorial;
    private bool isWarningSpawned;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartAnimation());
    }

    void OnDisable()
    {
        DisableTutorial();
    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(waitTimeBeforeStart);
        while (true)
        {
            // Each cycle lasts seven seconds, matching the 1 + 3 + 3 seconds of waits in both
            // coroutines, so a cycle ends as the next begins.
            StartCoroutine(WallCreateAnimation());
            StartCoroutine(WallCreateBlinkAnimation());
            yield return new WaitForSeconds(7);
        }
    }

    IEnumerator WallCreateAnimation()
    {
        // Both walls are hidden first, so each cycle replays their appear animations from a hidden
        // state.
        wallArtOne.SetActive(false);
        wallArtTwo.SetActive(false);
        indexFinger.GetComponent<Animation>().Play("anim_TUT_IFTapWall_02");

        yield return new WaitForSeconds(1);
        ShowTutorial();
        wallArtOne.SetActive(true);
        wallArtOne.GetComponent<Animation>().Play("anim_WallAppear02");
        yield return new WaitForSeconds(3);
        wallArtTwo.SetActive(true);
        wallArtTwo.GetComponent<Animation>().Play("anim_WallAppear02");
        yield return new WaitForSeconds(3);

    }
    IEnumerator WallCreateBlinkAnimation()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < tapBlinksOne.Length; i++)
        {
            tapBlinksOne[i].SetActive(true);
            tapBlinksOne[i].GetComponent<Animation>().Play("anim_BlinkEffect02");
        }

        yield return new WaitForSeconds(3);

        // tapBlinksTwo is indexed by the length of tapBlinksOne, so it needs at least as many
        // entries.
        for (int i = 0; i < tapBlinksOne.Length; i++)
        {
            tapBlinksOne[i].SetActive(false);
            tapBlinksTwo[i].SetActive(true);
            tapBlinksTwo[i].GetComponent<Animation>().Play("anim_BlinkEffect02");
        }

        yield return new WaitForSeconds(3);
        for (int i = 0; i < tapBlinksOne.Length; i++)
        {
            tapBlinksTwo[i].SetActive(false);
        }
    }
    void ShowTutorial()
    {
        // Shown again only once it has been closed (OnTutorialClosed).
        if (actionTutorial != null && !isWarningSpawned)
        {
            isWarningSpawned = true;
            actionTutorial.OnSetActive();
            // Removed first, so the callback is listed once however often the tutorial opens.
            actionTutorial.CallbackEvent.RemoveListener(OnTutorialClosed);
            actionTutorial.CallbackEvent.AddListener(OnTutorialClosed);
        }
    }

    void DisableTutorial()
    {
        if (actionTutorial != null)
        {
            actionTutorial.FadeOut();
        }
    }

    /// <summary>
    /// Registered by ShowTutorial as the window's close callback; clearing the flag lets the next
    /// cycle open the window again.
    /// </summary>
    public void OnTutorialClosed()
    {
        isWarningSpawned = false;
    }
}
