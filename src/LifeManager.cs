using UnityEngine;
using System;

public class LifeManager : MonoBehaviour
{


    /// <summary>
    /// Prefab instantiated fresh on each popup call; earlier instances are not destroyed here.
    /// </summary>
    public RewardPanel RefillPanel;                                                 // refill popup prefab..used to instantiate refill Panel
    private Int32 spAdded;                                                          // helper variable hold added amount
    private Int32 mpAdded;
    private RewardPanel refillPopup;
    public bool isTweenDone = true;

    // Use this for initialization
    void Start()
    {
        //gets the TotalLife and sets the text
        updatText();
    }



	public void RewardBunnies()
    {

        // Clearing the flag before showing the popup stops the refill timer from triggering the
        // reward again.
        GameManager.instance.lifeTimer.shouldAddLife = 0;
        // to show the rewards panel
        ShowDailyRewardPopUp();
    }


    public void ReduceBunnies(int count)
    {

    }
    public int calculateReward() {

		// The integer overload excludes 100, so the bands 0-50, 51-85 and 86-99 give 5, 7 and 10
		// with chances of 51%, 35% and 14%.
		int number = UnityEngine.Random.Range (0, 100);

        
		if (number >= 0 && number <= 50)
        {

			return 5;

		} else if (number >= 51 && number <= 85)
        {


			return 7;
		} else if (number >= 86 && number <= 100)
        {


			return 10;

		}
		return 5;
    



	}
    public void ShowDailyRewardPopUp()
    {

        Debug.Log("ShowRefillPopUp");

        RewardPanel popUp = showRefillPopup();
         popUp.OnDailyReward();


    }

    public void ShowRemoveAdsPopUp()
    {
        // Recorded so the offer can be limited; the popup itself is shown regardless of the flag.
        GameManager.instance.hasOfferedRemoveAds = 1;
        RewardPanel popUp = GameManager.instance.lifeManager.showIAPPopup();
        popUp.IapPanel.SetActive(true);
    }

    public RewardPanel showIAPPopup()
    {
        return refillPopup = Instantiate(RefillPanel) as RewardPanel;

    }
    public RewardPanel showRefillPopup()
    {
        return refillPopup = Instantiate(RefillPanel) as RewardPanel;
    }

    // to update the time cover text
    public void updatText()
    {

        if (AdsManager.isAdUnlock == 1)
        {
            //means the user unlock the ads
            //so we no longer need the countdown btn
            return;
        }


    }
}
