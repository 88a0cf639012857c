/*
 * Starts on sprite1; each Toggle plays the spin animation and, 0.25 s later, swaps between sprite1
 * and sprite2.
 */
using UnityEngine;
using System.Collections;

public class ToggleColor : MonoBehaviour 
{
	public Sprite sprite1;
	public Sprite sprite2;

	private bool toggled = false;
	public float spinSpeed;

	// Use this for initialization
	void Start () 
	{
		GetComponent<SpriteRenderer>().sprite = sprite1;
	}

	void Toggle()
	{
		StartCoroutine(FlipWalkSignAnim());	
	}
	
	IEnumerator FlipWalkSignAnim()
	{
		GetComponent<Animation>().Play("anim_WalkSignSpin");
		yield return new WaitForSeconds(0.25f);
		// Each call flips toggled once, so two calls bring back sprite1.
		toggled = !toggled;
		
		if(toggled)
		{
			GetComponent<SpriteRenderer>().sprite = sprite2;
		}
		else
		{
			GetComponent<SpriteRenderer>().sprite = sprite1;
		}
	}
}
