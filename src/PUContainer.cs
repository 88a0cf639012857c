/*
 * Moves a pie animator between normal, gray and gold states, driven by three flags that are polled
 * each frame.
 */
using UnityEngine;

public class PUContainer : MonoBehaviour
{

    /// <summary>
    /// The pie's look is driven by animator bools; the sprites are not applied by this script.
    /// </summary>
    public Sprite normalState, grayState, goldState;

    /// <summary>
    /// Each flag is cleared once handled, so setting one triggers a single transition. If several
    /// are set in one frame, they run in the order normal, gray, gold, which leaves the state gold.
    /// </summary>
    public bool changeToNormal, changeToGray, changeToGold;

    public Animator pieAnimator;

    public enum State
    {
        NORMAL,
        GRAY,
        GOLD
    }

    [HideInInspector]
    public State currentState;

	private UnityEngine.UI.Image image;

    // Use this for initialization
    void Start()
    {
        image = GetComponent<UnityEngine.UI.Image>();

        // Falls back to a scene object found by name when no animator was assigned.
        if (pieAnimator == null)
            pieAnimator = GameObject.Find("PUPie-J").GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (changeToNormal)
        {
            Reset();
            changeToNormal = false;
        }
        if (changeToGray)
        {
            GrayOut();
            changeToGray = false;
        }
        if (changeToGold)
        {
            TurnGold();
            changeToGold = false;
        }
    }

    void GrayOut()
    {
        // The animator bool is set only on an actual change, but the state field is written either
        // way.
        if (currentState != State.GRAY)
        {
            pieAnimator.SetBool("State Disabled", true);
        }
        currentState = State.GRAY;
    }

    void TurnGold()
    {
        if (currentState != State.GOLD)
        {
			pieAnimator.SetBool("State Gold", true);
        }
        currentState = State.GOLD;
    }

    void Reset()
    {
        if (currentState != State.NORMAL)
        {
			pieAnimator.SetBool("State Normal", true);
        }
        currentState = State.NORMAL;
    }
}
