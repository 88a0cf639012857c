/*
 * Animates a gauge needle with LeanTween from flags set elsewhere and polled in Update. Setting
 * Tween runs a chain of Z rotations to 73, 288, 0 and 73 degrees. tweenArm then settles the needle
 * at a random angle picked by Reward, shows the text and starts the number tween toward Reward.
 * Setting CanRotate rotates the needle locally by value degrees about axis.
 */
using UnityEngine;

public class GuageArm : MonoBehaviour
{

    public float angle;
    public float timeToTween;
    public LeanTweenType tweenType = LeanTweenType.clamp;
    public Vector3 axis = Vector3.up;
    public bool Tween;
    public GameObject _Text;
    public int Reward;
    public NumberAdSourceToSink _numberTween;
    public bool CanRotate;
    public float value;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Tween)
        {
            // The flag is cleared first, so the chain starts only once per setting.
            Tween = false;
            LeanTween.rotateZ(gameObject, 73f, 0.5f).setEase(tweenType).setOnComplete(tweenEffect).setDelay(0.5f);
        }

        if (CanRotate)
        {
            CanRotate = false;
            LeanTween.rotateAroundLocal(gameObject, axis, value, 0.5f).setEase(tweenType);
        }
    }

    void tweenEffect()
    {

        LeanTween.rotateZ(gameObject, 288f, 0.5f).setEase(tweenType).setOnComplete(tweenEffect1);

    }
    void tweenEffect1()
    {
        LeanTween.rotateZ(gameObject, 0f, 0.5f).setEase(tweenType).setOnComplete(tweenEffect2);
    }
    void tweenEffect2()
    {

        LeanTween.rotateZ(gameObject, 73f, 0.5f).setEase(tweenType).setOnComplete(tweenArm);
    }
    void tweenEffect3()
    {

        LeanTween.rotateZ(gameObject, Random.Range(290, 360), 0.3f).setEase(tweenType).setOnComplete(tweenArm);
    }
    void tweenArm()
    {
        // Rewards other than 5, 7 or 10 settle at 25 degrees; the integer Random.Range excludes
        // its second bound, so Reward 5 gives 0 to 84.
        int settleAngle = 25;
        if (Reward == 5)
        {
            settleAngle = Random.Range(0, 85);
        }
        else if (Reward == 7)
        {
            settleAngle = Random.Range(0, -60);
        }
        else if (Reward == 10)
        {
            settleAngle = Random.Range(-61, -90);
        }
        LeanTween.rotateZ(gameObject, settleAngle, timeToTween).setEase(tweenType).setUseEstimatedTime(true);
        _Text.SetActive(true);
        _numberTween.targetNumber = Reward;
        _numberTween.startNumbersAnimation();
    }
}
