/*
 * Swaps a row of buttons for a single barrel button and back. RevealBarrelButton shrinks every
 * listed button to zero and grows the barrel button, and EndPhase does the reverse, each as a
 * one-second tween with the chosen ease.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowBarrelButton : MonoBehaviour {
	public RectTransform barrelButton;
	public LeanTweenType type;

	public List<RectTransform> Buttons = new List<RectTransform>();

	public void RevealBarrelButton()
	{
		for(int i = 0; i < Buttons.Count; i++)
		{
			ScaleDown(Buttons[i]);
		}
		ScaleUp(barrelButton);
	}

	public void EndPhase()
	{
		for(int i = 0; i < Buttons.Count; i++)
		{
			ScaleUp(Buttons[i]);
		}
		ScaleDown(barrelButton);
	
	}
	void ScaleDown(RectTransform objTrans)
	{
		LeanTween.scale(objTrans, new Vector3(0,0,0), 1f).tweenType = type;
	}

	void ScaleUp(RectTransform objTrans)
	{
		// The target is always 1.925, whatever scale the object had before it shrank.
		LeanTween.scale(objTrans, new Vector3(1.925f,1.925f,1.925f), 1f).tweenType = type;
	}
}
