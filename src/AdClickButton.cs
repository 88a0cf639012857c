/*
 * Picks a random ad each time the object is enabled, shows its sprite, and opens that same ad's
 * Android link on click, since the chosen index is kept between the two calls.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class AdData
{
    [SerializeField]
    public string nameForAd;
    [SerializeField]
    public Sprite spriteForAd;
    [SerializeField]
    public string AndroidLink;

    [SerializeField]
    public string iOSLink;
}
public class AdClickButton : MonoBehaviour
{
    [SerializeField]
    public AdData[] ads;
    public Image adSprite;
    int index;
    void OnEnable()
    {
        // The integer Random.Range excludes its upper bound, so with three ads index is 0, 1 or 2.
        index = Random.Range(0, ads.Length);
        adSprite.sprite = ads[index].spriteForAd;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClicked()
    {
        Application.OpenURL(ads[index].AndroidLink);
    }


}
