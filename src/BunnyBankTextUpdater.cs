/*
 * Keeps a UI text in step with the bunny bank count. On enable it subscribes to bank additions and
 * ad removal and writes the count at once. Each addition scales the text up and plays a sound,
 * then on completion rewrites the count and scales back. An infinity sign replaces the count when
 * ads are unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BunnyBankTextUpdater : MonoBehaviour
{


    public Text bunniesCount;
    public string TextWithCount;
    public Vector3 scaleUp = new Vector3(1.2f, 1.2f, 1);
    public Vector3 scaleNormal = new Vector3(1, 1, 1);
    public float timeForanimation = 0.5f;
    public LeanTweenType tweenType = LeanTweenType.linear;


    void OnEnable()
    {

        BunnyBank.onBunnyAddEvent += updateBunnyBankText;
        MonatizationManager.OnRemoved += OnRemoveAds;
        updateBunnyBankTextOnEnable();

    }


    void OnDisable()
    {
        // Matches the subscriptions in OnEnable, so a disabled text is not driven by the static
        // events.
        BunnyBank.onBunnyAddEvent -= updateBunnyBankText;
        MonatizationManager.OnRemoved -= OnRemoveAds;
    }

    void updateBunnyBankText()
    {

        LeanTween.scale(bunniesCount.gameObject, scaleUp, timeForanimation).setEase(tweenType).setOnComplete(OnDone);
        GameObject.Find("BunnyAddedSounds").GetComponent<SetSoundVolume>().PlayUIButtonSound();

    }
    void OnRemoveAds()
    {
        bunniesCount.text = "∞";
    }
    void OnDone()
    {
        // Written only after the scale-up completes, so the new number appears at the peak of the
        // animation.
        bunniesCount.text = TextWithCount + BunnyBank.GetBunnyCount().ToString();
        if (AdsManager.isAdUnlock == 1)
        {
            bunniesCount.text = "∞";
        }
        LeanTween.scale(bunniesCount.gameObject, scaleNormal, timeForanimation).setEase(tweenType);
    }
    void updateBunnyBankTextOnEnable()
    {
        bunniesCount.text = TextWithCount + BunnyBank.GetBunnyCount().ToString();
        if (AdsManager.isAdUnlock == 1)
        {
            bunniesCount.text = "∞";
        }
    }
}
