/*
 * Drives a pie of slices and a pointing arrow by sending Unity messages. SetPosition highlights
 * one slice and turns the arrow, WinState turns everything gold, and LoseState grays the slices
 * one by one, starting from the last highlighted one. Both outcomes check PUsUIPieIntro to delay
 * the sequence or trigger intro animations.
 */
using UnityEngine;
using System.Collections;

public class PUPieController : MonoBehaviour
{

    public GameObject[] slices;
    public GameObject arrow;
	public GameObject arrowBase;
    /// <summary>
    /// Indexed in step with slices: angles[i] is the arrow angle for slice i.
    /// </summary>
    public float[] angles;

    /// <summary>
    /// Set by SetPosition and read by LoseSequence as the first slice to gray out.
    /// </summary>
    private int latestPosition;

    public float loseSliceDelay = 0.5f;

    private bool hasPlayedOnce;

    // Use this for initialization
    void Awake()
    {

    }

    void Start()
    {
        hasPlayedOnce = false;
    }

    public void AddIndicator(GameObject indicator, int position)
    {
        slices[position].SendMessage("PlaceChild", indicator);
    }

    public void SetPosition(int position)
    {
        for (int i = 0; i < slices.Length; i++)
        {
            if (i == position)
            {
                slices[i].SendMessage("ScaleUp");
            }
            else
            {
                slices[i].SendMessage("ScaleDown");
            }
        }

        arrow.SendMessage("MoveToAngle", angles[position]);

        latestPosition = position;
    }

    public void WinState()
    {
        for (int i = 0; i < slices.Length; i++)
        {
            slices[i].SendMessage("ScaleDown");
        }
        // Reaches this object and all its children, including any PUContainer or UIPickupIndicator
        // components.
        BroadcastMessage("TurnGold");

        StartCoroutine(WinSequence());

        if (PUsUIPieIntro.Instance.isPUsUIIntro && PUsUIPieIntro.Instance.isFirstPULevel)
        {
			PUsUIPieIntro.Instance.SendMessage("StartUIPUsAnimation");
            PUsUIPieIntro.Instance.SetPieNoticeDirectly(true);
        }

		PUsUIPieIntro.Instance.SendMessage ("PlayDiscoAnimation");
    }

    IEnumerator WinSequence()
    {
        if (PUsUIPieIntro.Instance.isPUsUIIntro)
        {
            // During the intro only this wait happens; the arrow's victory dance below is skipped.
            yield return new WaitForSeconds(1.5f);
        }

		if (!PUsUIPieIntro.Instance.isPUsUIIntro) {
			arrow.SendMessage ("VictoryDance");
		}

        yield return null;
    }

    IEnumerator LoseSequence()
    {
        Debug.Log("Lose Sequence");

        if (PUsUIPieIntro.Instance.isPUsUIIntro)
        {
            yield return new WaitForSeconds(1.5f);
        }

        // The arrow and its base gray out only if they have a receiver (Arrow has none).
        arrow.SendMessage("GrayOut", SendMessageOptions.DontRequireReceiver);
		arrowBase.SendMessage("GrayOut", SendMessageOptions.DontRequireReceiver);
        arrow.SendMessage("AccelerometerControl");

        for (int i = 0; i < slices.Length; i++)
        {
            slices[i].SendMessage("ScaleDown");
        }
        for (int i = 0; i < slices.Length; i++)
        {
            // Wraps around the slice array. With 4 slices and latestPosition 2, the order is 2, 3,
            // 0, 1, one slice every loseSliceDelay seconds.
            int truePosition = (latestPosition + i) % slices.Length;
            slices[truePosition].BroadcastMessage("GrayOut");

            yield return new WaitForSeconds(loseSliceDelay);   
        }
    }

    public void LoseState()
    {
        // Only the first call starts the sequence; later calls do nothing. WinState has no such
        // guard.
        if (!hasPlayedOnce)
        {
            StartCoroutine("LoseSequence");

            if (PUsUIPieIntro.Instance.isPUsUIIntro)
            {
            	PUsUIPieIntro.Instance.SendMessage("StartUIPUsAnimation");
                PUsUIPieIntro.Instance.SetPieNoticeDirectly(false);
            }

            hasPlayedOnce = true;
        }
    }

}
