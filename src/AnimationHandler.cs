/*
 * Plays a delayed UI tween that scales, moves and rotates targetObject toward targetPosition while
 * fading bg out, then notifies the intro scripts. StartTween schedules goTween after
 * tweenTimeDelay. The move tween's completion calls onComplete. onComplete calls KillParticles
 * when isBunnyBankIntro is set, then intro.TweensDone, and with shouldDisableOnReach schedules
 * disable one second later. disable deactivates this object and re-enables spawnScript when one is
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AnimationHandler : MonoBehaviour {
    public GameObject targetObject;
    public RectTransform targetPosition;
    public float tweenTimeDelay;
    public float tweenTime = 0.3f;
    public bool shouldDisableOnReach;
    private Vector3 orignalPosition;
    public Vector3 maxScale = new Vector3(0.05f, 0.05f, 1);
    public Vector3 minScale = new Vector3(0f, 0f, 0f);
    public LeanTweenType Tweentype = LeanTweenType.easeInOutBounce;
    public Image bg;
    public Spawner spawnScript;
    public BunnyBankIntro intro;
    public bool isBunnyBankIntro;
    public SpawnHatLevelIntro BBIntroScrip;
    




    // Use this for initialization
    void Start () {
        orignalPosition = transform.position;
    }

    void OnEnable()
    {
    }

    public void StartTween()
    {
        // Invoke finds goTween by its name string, so the string and the method name must stay the
        // same.
        Invoke("goTween", tweenTimeDelay);
    }

    void goTween()
    {


        LeanTween.scale(targetObject.GetComponent<RectTransform>(), maxScale, tweenTime).setEase(Tweentype);
        // Only the move tween carries a completion callback, so onComplete runs once, after
        // tweenTime. The scale and rotate run for the same time, and the bg fade always takes 0.5
        // seconds.
        LeanTween.move(targetObject.GetComponent<RectTransform>(), targetPosition.anchoredPosition, tweenTime).setEase(Tweentype).setOnComplete(onComplete);
        LeanTween.rotate(targetObject.GetComponent<RectTransform>(), 100, tweenTime);
        LeanTween.alpha(bg.rectTransform, 0, 0.5f);
    }

    void onDoneScale()
    {
        LeanTween.move(targetObject.GetComponent<RectTransform>(), targetPosition.anchoredPosition, tweenTime).setEase(Tweentype).setOnComplete(onComplete);
    }

    void onComplete()
    {
        if (isBunnyBankIntro)
        {
            BBIntroScrip.KillParticles();
        }

        intro.TweensDone();

        if (shouldDisableOnReach)
        {
            Invoke("disable", 1.0f);
        }
    }

    void disable()
    {
        gameObject.SetActive(false);
        if(spawnScript != null)
        {
            spawnScript.enabled = true;
        }
    }


	// Update is called once per frame
	void Update () {
	
	}
}
