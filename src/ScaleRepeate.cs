/*
 * Scale pop started delay seconds after each enable. It tweens to scaleVectorUp, optionally
 * starting from zero. On completion it can loop down and up again (shouldRepeat), and it can
 * deactivate the object after delayForDisable (shouldDisable).
 */
using UnityEngine;

public class ScaleRepeate : MonoBehaviour
{

    public bool shouldRepeat;

    public float delay;

    public float timeToScale = 0.5f;
    public float delayForDisable;

    public Vector3 scaleVectorUp;
    public Vector3 scaleVectorDown;

    public bool shouldDisable;
    public bool shouldStartZeroScale;

    void OnEnable()
    {
        Invoke("playAnimationUp", delay);
    }

    public void playAnimationUp()
    {
        if (shouldStartZeroScale == true)
        {
            gameObject.transform.localScale = new Vector3(0, 0, 0);
        }
        LeanTween.scale(gameObject,scaleVectorUp , timeToScale).setOnComplete(onComplete);
    }

    public void playAnimationDown()
    {
        LeanTween.scale(gameObject, scaleVectorDown, timeToScale);
    }

    void onComplete()
    {
        if (shouldRepeat == true)
        {
            // When the down tween completes, it calls playAnimationUp, which ends in onComplete
            // again; this forms the loop. With shouldStartZeroScale, every cycle restarts from
            // zero.
            LeanTween.scale(gameObject,scaleVectorDown , timeToScale).setOnComplete(playAnimationUp);
        }

        if (shouldDisable == true)
        {
            // This is reached on every up cycle, so while repeating, a new disable is scheduled
            // each cycle.
            Invoke("DisableNow", delayForDisable);
        }
    }

    void DisableNow()
    {
        gameObject.SetActive(false);
    }
}
