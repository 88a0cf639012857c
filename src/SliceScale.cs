/*
 * Animates a slice's scale between its starting scale and upScale when ScaleUp or ScaleDown
 * messages arrive. A request that arrives before Start is queued.
 */
using UnityEngine;
using System.Collections;

public class SliceScale : MonoBehaviour
{
    public Vector3 upScale;
    private Vector3 initialScale;
    private RectTransform rt;

    private bool init = false;

    private bool qUp = false;
    private bool qDown = false;

    public bool isWinScreen;

    private float scaleTime = .3f;

    // Use this for initialization
    void Start()
    {
        rt = GetComponent<RectTransform>();
        // Captured before any scaling, so this is the scale that ScaleDown returns to.
        initialScale = rt.localScale;

        init = true;

        // An up request queued before Start wins; otherwise the slice settles at its initial
        // scale.
        if (qUp)
        {
            SendMessage("ScaleUp");
        }
        else
        {
            SendMessage("ScaleDown");
        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1") && isWinScreen)
        {
            Debug.Log("Tap");
            // Halves the duration on each tap, e.g. 0.3 to 0.15 to 0.075 s. The loop rereads the
            // value, so a scaling already in progress speeds up too.
            scaleTime = scaleTime/2;
        }
    }

    IEnumerator DoScaling(Vector3 target)
    {
        Vector3 startingScale = rt.localScale;
        float totalTime = 0;

        while (totalTime < scaleTime)
        {
            rt.localScale = Vector3.Lerp(startingScale, target, totalTime / scaleTime);
            yield return null;
            totalTime += Time.deltaTime;
        }

        rt.localScale = target;
    }

    public void scaleMeUpWinScreen()
    {
        // Coroutines are started by name so that StopCoroutine by name can cancel the previous
        // scaling. The new scaling then starts from the current scale.
        StopCoroutine("DoScaling");
        StartCoroutine("DoScaling", upScale);
    }

    public void scaleMeDownWinScreen()
    {
        StopCoroutine("DoScaling");
        StartCoroutine("DoScaling", initialScale);
    }

    void ScaleUp()
    {
        if (!init)
        {
            qUp = true;
            return;
        }

        StopCoroutine("DoScaling");
        StartCoroutine("DoScaling", upScale);
    }

    void ScaleDown()
    {
        if (!init)
        {
            qDown = true;
            return;
        }

        StopCoroutine("DoScaling");
        StartCoroutine("DoScaling", initialScale);
    }
}
