/*
 * Drives the _Cutoff float of this Image's material from an amount, so a higher amount gives a
 * lower cutoff.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class CutoffController : MonoBehaviour {
	public float amount
	{
		get {
			return _amount;
		}
		
		set {
			_amount = value;
			ValueToCutoff();
		}
	}
	
	public float minValue;
	public float maxValue = 100;

	private float _amount = 50;
	private float cutoff = 0.5f;
	
	public float minCutoff = 0.45f;
	public float maxCutoff = 1f;
	private Material material;
	
	void Awake() {
		material = GetComponent<UnityEngine.UI.Image>().material;
		SetAmount(0);
	}
	
	public void SetAmount(float value) {
		_amount = value;
		ValueToCutoff();
	}
	
	void ValueToCutoff() {
		// Lerp clamps the fraction, so amounts outside min..max stick to the ends; with 0..100,
		// amount 50 gives 0.725, 0 gives 1 and 100 gives 0.45.
		float valueNormalized = (_amount-minValue)/(maxValue-minValue);
		
		cutoff = Mathf.Lerp(maxCutoff,minCutoff,valueNormalized);
		material.SetFloat("_Cutoff", cutoff);
	}
}
