/*
 * Shows one pie slot's grade. Each of the three public methods stores the slice's
 * WinScreenPieIndicators, clears this indicator's objects and the slice's light, then sets the
 * tick, cross or missing sprite, tints the light and plays the matching clip. Sound plays only
 * when the saved SOUNDVOLUME preference, which defaults to 1, is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class WinScreenPickupIndicator : MonoBehaviour {

	[Header("Green color to denote pickup achieved")]
	public GameObject inactive;
	public GameObject active;

	[Header("Yellow icons to denote errors")]
	public Sprite tick;
	public Sprite cross;
	public Sprite missing;

	public Color lightOn;
	public Color lightOff;
	public Color lightWrong;

    public AudioClip correctClip;
    public AudioClip wrongClip;
    public AudioClip missingClip;

    public AudioSource _audio;
	WinScreenPieIndicators _Pie;
	
	/// <summary>
	/// This needs _Pie to be assigned first, which is why each public method sets it before calling
	/// here.
	/// </summary>
	void SetValues(){
		inactive.SetActive(false);
		active.SetActive(false);
		_Pie.greenLight.SetActive(false);
	}

	public void setMissed(WinScreenPieIndicators pie){

		_Pie = pie;

		SetValues ();

		Debug.Log ("setMissed");
		inactive.SetActive(false);
		active.SetActive(false);

		_Pie.greenLight.GetComponent<Image>().color = lightOff;
		_Pie.greenLight.SetActive(false);

		_Pie.tick_Cross.sprite = missing;
		_Pie.tick_Cross.gameObject.SetActive ( true);

        _audio.clip = missingClip;
        if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1.0f) > 0f)
        {
            _audio.Play();
        }
	}

	public void WrongOrder(WinScreenPieIndicators pie){

		_Pie = pie;

		SetValues ();

		Debug.Log ("WrongOrder");
		inactive.SetActive(true);
		active.SetActive(false);
		// Wrong order and correct both hide this object's own Image, while missed leaves it as it
		// was.
		base.GetComponent<Image>().enabled = false;

		// The light's color is set, but the light stays hidden in every case.
		_Pie.greenLight.GetComponent<Image>().color = lightWrong;
		_Pie.greenLight.SetActive(false);

		_Pie.tick_Cross.sprite = cross;
		_Pie.tick_Cross.gameObject.SetActive (true);

		_audio.clip = wrongClip;
        if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1.0f) > 0f)
        {
            _audio.Play();
        }

	}

	public void correctPickup(WinScreenPieIndicators pie){

		_Pie = pie;

		SetValues ();

		Debug.Log("correctPickup");
		active.SetActive(true);
		base.GetComponent<Image>().enabled = false;

		_Pie.greenLight.GetComponent<Image>().color = lightOn;
		_Pie.greenLight.SetActive(false);

		_Pie.tick_Cross.sprite = tick;
		_Pie.tick_Cross.gameObject.SetActive (true);

		_audio.clip = correctClip;
		if (ObscuredPrefs.GetFloat("SOUNDVOLUME", 1.0f) > 0f)
        {
            _audio.Play();
        }
	}
}
