using UnityEngine;
using UnityEngine.UI;

public class MonatizationUI : MonoBehaviour
{

	public Text[] priceRemoveAds;



	/// <summary>
	/// Prices arrive asynchronously from the store; until then the labels keep their default text.
	/// </summary>
	void OnEnable ()
	{

		//if the prices was already recieved once , no need to get back again

		if (!GameManager.instance.priceForRemoveAd.Equals (string.Empty)) {


			//loop to show on all prefs showing prices
			for (int i = 0; i < priceRemoveAds.Length; i++) {


				priceRemoveAds [i].text = GameManager.instance.priceForRemoveAd;
			}

		}

	}

	public void SetRestore ()
	{

		Debug.Log ("Restore");

		// Throws if no object named UIButtonSounds is in the scene.
		GameObject.Find ("UIButtonSounds").GetComponent<SetSoundVolume> ().PlayUIButtonSound ();
		GameManager.instance._inAppsManager.RestorePurchases ();



	}

	public void BuyRemoveAdsUI ()
	{
		GameManager.instance._inAppsManager.BuyRemoveAds ();
		GameObject.Find ("UIButtonSounds").GetComponent<SetSoundVolume> ().PlayUIButtonSound ();
	}

	public void buttonDismiss(){

		GameObject.Find ("UIButtonSounds").GetComponent<SetSoundVolume> ().PlayUIButtonSound ();

		// Destroys the whole popup object, not only this component.
		Destroy (this.gameObject);

	}
}
