/*
 * Swings the object about z between plus and minus half of angle. Each leg takes swingSpeed
 * seconds and chains to the other through LeanTween. For example, angle 30 swings between 15 and
 * -15.
 */
using UnityEngine;

public class SwingMovement : MonoBehaviour
{

    public bool SetPivot;
    public LeanTweenType tweenType;
    public float swingSpeed;
    public float angle;

    private float swingSpeedp;
    private float anglep;

    void OnEnable()
    {
        // Working copies are taken on enable, so Stop can zero them without losing the inspector
        // values. Re-enabling restores the swing.
        swingSpeedp = swingSpeed;
        anglep = angle;
        Left();
    }

    void Left()
    {
        LeanTween.rotateZ(gameObject, anglep / 2.0f, swingSpeedp).setOnComplete(Right).setEase(tweenType);
    }

    void Right()
    {
        LeanTween.rotateZ(gameObject, (anglep / 2.0f) * -1, swingSpeedp).setOnComplete(Left).setEase(tweenType);

    }

    /// <summary>
    /// Sets the next swings to zero angle and zero time.
    /// </summary>
    public void Stop()
    {
        swingSpeedp = 0;
        anglep = 0;
    }
}
