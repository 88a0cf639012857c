/*
 * Stops the target's Animator and shows a fixed standing sprite on its SpriteRenderer instead.
 */
using UnityEngine;

public class AnimatorToggle : MonoBehaviour {
    public GameObject mySpriteRenderer;
    public Sprite bunnyStandingSprite;

    public void TurnOff() {
        mySpriteRenderer.GetComponent<Animator>().enabled = false;
        mySpriteRenderer.GetComponent<SpriteRenderer>().sprite = bunnyStandingSprite;
    }
}
