/*
 * Opens a reward popup with its watch-ad panel shown. Watch_Ad also locks this object's Button for
 * three seconds, while Watch_Ad_Pause does not.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdHandler : MonoBehaviour {

    public int BunniesToAddAfterAdWatch;
    public GameObject popupForReward;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Watch_Ad()
    {
        GameObject popup = (GameObject)Instantiate(popupForReward);
        popup.GetComponent<RewardPanel>().WatchAdPanel.SetActive(true);
        this.GetComponent<Button>().interactable = false;
        // Taps on the button are ignored until setActiveAgain runs three seconds later.
        Invoke("setActiveAgain", 3);
    }

    public void Watch_Ad_Pause()
    {
        GameObject popup = (GameObject)Instantiate(popupForReward);
        popup.GetComponent<RewardPanel>().WatchAdPanel.SetActive(true);
    }

    void setActiveAgain()
    {
        this.GetComponent<Button>().interactable = true;
    }
}
