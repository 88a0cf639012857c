/*
 * Keeps a coin label in step with BunnyBank while enabled. It draws ExtraString followed by the
 * count at once and again on each OnCoinsUpdated.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyUI : MonoBehaviour {

	public Text coinsText;
	public string ExtraString;

	void OnEnable()
	{
		BunnyBank.OnCoinsUpdated += setCurrenyValue;

		setCurrenyValue();
	}

	void OnDisable()
	{
		BunnyBank.OnCoinsUpdated -= setCurrenyValue;
	}

	void setCurrenyValue()
	{
		coinsText.text = ExtraString + BunnyBank.getVirtualCurrencyCount().ToString();
	}

	void Update () {
	
	}
}
