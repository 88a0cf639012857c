using UnityEngine;
using UnityEngine.UI;

public class MonatizationManager : MonoBehaviour
{

	public delegate void OnAdsRemoved ();
    //first way

	public static event OnAdsRemoved OnRemoved;


	//second way

	public delegate void OnIAPBought ();

	public static event OnIAPBought setLock;


	public bool isGameFree = true;
	// Use this for initialization
	void Start ()
	{


	}

	// Update is called once per frame
	void Update ()
	{

	}



    #region Purchasing functions
    //Unlock the full version
    public void Unlock_Ads ()
	{

		#region purachaseAds

		Debug.Log ("Ads Unlocked");

		// The static flag is what LifeManager and TimeManager read to skip timers and comeback
		// rewards.
		AdsManager.isAdUnlock = 1;
        //show the panel only once
        if (GameManager.instance.hasShowedRemoveAds == 0)
        {
            GameManager.instance.hasShowedRemoveAds = 1;
            ShowConfirmation();
        }


        if (OnRemoved != null) {

			OnRemoved ();
		}

		#endregion

        

    }
    private void ShowConfirmation(){

        Debug.Log("Ads Popup");
        // Reuses an open panel if there is one, otherwise creates the IAP popup, so two panels do
        // not stack.
        RewardPanel panel = FindObjectOfType<RewardPanel>();
        if(panel == null){
            panel = GameManager.instance.lifeManager.showIAPPopup();
        }
        panel.WatchAdPanel.SetActive(false);
        panel.ConfirmationPanel.SetActive(true);
    }
    #endregion

}
