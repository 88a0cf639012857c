/*
 * Animates a count moving from a source text to a sink text. After StartDelay, a floating copy of
 * the number is placed over the source and tweened to the sink, and each step lowers the source
 * display and adds one to the sink's parsed value. Each arriving tween pulses the sink's scale,
 * then restores normalScale. Setting test runs the animation once from Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NumberAdSourceToSink : MonoBehaviour
{
    [SerializeField] public Text sourceCouner;
    [SerializeField] public Text sinkCounter;
    [SerializeField] public Text animationCounter;
    [SerializeField] public AudioSource sound;
    [SerializeField] public float StartDelay;
    [SerializeField] public float textSpeed;
    [SerializeField] int counter;
    [SerializeField] public int targetNumber;
    [SerializeField] public bool shouldScaleTarget = false;
    [SerializeField] public Vector3 scaleFactor;
    [SerializeField] public Vector3 normalScale;
    [SerializeField] public float scaleTime;
    [SerializeField] public bool test = false;
    public LeanTweenType tweentype = LeanTweenType.easeOutSine;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(test)
        {
            test = false;
            startNumbersAnimation();
        }
    }

    public void startNumbersAnimation()
    {
        counter = 0;
        StartCoroutine(TextRoutine());
    }

    IEnumerator TextRoutine()
    {
        yield return new WaitForSeconds(StartDelay);
        animationCounter.gameObject.SetActive(true);
        animationCounter.text = sourceCouner.text = targetNumber.ToString();;

        while (counter < targetNumber)
        {
            Debug.Log("Running");
            
            animationCounter.rectTransform.position = sourceCouner.rectTransform.position;
            sound.Play();
            yield return new WaitForSeconds(textSpeed);
            LeanTween.move(animationCounter.gameObject, sinkCounter.transform.position, textSpeed).setOnComplete(onTextReched).setEase(tweentype);
            
            // The source shows targetNumber minus counter before counter increments, so with
            // targetNumber 3 it reads 3, 2, 1 across the steps while the sink rises by 3 in total.
            sourceCouner.text = (targetNumber - counter).ToString();
            animationCounter.text = sourceCouner.text;
            // The sink's current text must parse as an integer, since its value is incremented
            // through int.Parse.
            sinkCounter.text = (int.Parse(sinkCounter.text) + 1).ToString();
            counter++;
        }
        animationCounter.gameObject.SetActive(false);
        sourceCouner.gameObject.SetActive(false);
    }

    void onTextReched() 
    {
        LeanTween.scale(sinkCounter.gameObject, scaleFactor, scaleTime).setOnComplete(scaleDone).setEase(tweentype);
    }

    void scaleDone()
    {
        sinkCounter.transform.localScale = normalScale;
    }
}
