/*
 * Makes sprites blink as a warning. Start collects the renderers, either every SpriteRenderer
 * below this object or only its own, and stores their colours. TurnOnWarning starts an endless
 * blink loop for each one, and TurnOffWarning stops them and restores the stored colours.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RedBlinkWarning : MonoBehaviour
{
    public Color blinkColor = Color.red;
    public bool recursive = true;

    private SpriteRenderer[] renderers;
    private Dictionary<SpriteRenderer, Color> originalColors;
    private float blinkTime = 0.2f;

    void Start()
    {
        if(recursive)
        {
            renderers = GetComponentsInChildren<SpriteRenderer>();
        }
        else
        {
            renderers = new SpriteRenderer[]{GetComponent<SpriteRenderer>()};
        }

        originalColors = new Dictionary<SpriteRenderer, Color>();
        foreach(var renderer in renderers)
        {
            originalColors[renderer] = renderer.color;
        }
    }

    /// <summary>
    /// Each cycle fades the colour toward blinkColor over 0.2 seconds, fades back over 0.2 seconds,
    /// then resets to the colour read at the start of the cycle.
    /// </summary>
    IEnumerator Blink(SpriteRenderer renderer)
    {
        while(true)
        {
            float animationTime = 0;
            Color originalColor = renderer.color;
            while(animationTime < blinkTime)
            {
                renderer.color = Color.Lerp(originalColor, blinkColor, animationTime / blinkTime);
                animationTime += Time.deltaTime;
                yield return null;
            }

            // The fade-in can step past blinkTime, so the fade-out restarts exactly at full tint.
            animationTime = blinkTime;
            while(animationTime > 0)
            {
                renderer.color = Color.Lerp(originalColor, blinkColor, animationTime / blinkTime);
                animationTime -= Time.deltaTime;
                yield return null;
            }

            // The exact reset keeps each cycle from starting at a slightly tinted colour and
            // drifting further.
            renderer.color = originalColor;
        }
    }

    void TurnOnWarning()
    {
        foreach(var renderer in renderers)
        {
            // Calling this again while blinking starts a second loop on each renderer;
            // TurnOffWarning ends them all.
            StartCoroutine("Blink", renderer);
        }
    }

    void TurnOffWarning()
    {
        // Stopping can leave a renderer mid-fade, so the colours are then restored from the values
        // captured in Start.
        StopAllCoroutines();
        foreach(var renderer in renderers)
        {
            renderer.color = originalColors[renderer];
        }
    }
}
