/*
 * Moves UI buttons onto one another's positions with 1.5-second tweens. ShuffleRotate shifts every
 * button one slot left or right with wraparound. ShuffleRandom sends each button to a random other
 * button's spot and uses each target spot at most once. Targets are read from current local
 * positions when the call is made.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShuffleButtons : MonoBehaviour {

	public LeanTweenType type;
	public List<RectTransform> Buttons = new List<RectTransform>();

	public void ShuffleRotate(bool isLeft)
	{
		for(int i = 0; i < Buttons.Count; i++)
		{
			int nextIndex = 0;

			if(isLeft)
			{
				// Example with 4 buttons moving left: button 0 goes to slot 3, and buttons 1, 2
				// and 3 go to slots 0, 1 and 2.
				nextIndex = i - 1;
				if(nextIndex < 0)
				{
					 nextIndex = Buttons.Count - 1;
				}
			}

			else
			{
				nextIndex = i + 1;
				if(nextIndex > Buttons.Count -1)
				{
					nextIndex = 0;
				}
			}

			TweenToNewPos(Buttons[i], Buttons[nextIndex].transform.localPosition);

		}
	}



	public void ShuffleRandom()
	{
		List<int> indexTracker = new List<int>();
		bool foundRepeat = true;

		for(int i = 0; i < Buttons.Count; i++)
		{
			foundRepeat = true;

			bool foundButton = true;
			// foundButton stays true when no earlier button has claimed spot i.
			for(int j = 0; j < indexTracker.Count; j++)
			{
				if(indexTracker[j] == i)
				{
					foundButton = false;
				}
			}

			// The early stop at the last button keeps it from looping when the only unused target
			// is its own spot.
			if(foundButton && i == Buttons.Count - 1)
			{
				return;
			}

			// Integer Random.Range excludes the upper bound, so this picks 0 to Count-1. The
			// reroll keeps a button from landing on its own spot. With a single button, the early
			// return fires first, so this loop never runs.
			int randomIndex = Random.Range(0, Buttons.Count);
			while(randomIndex == i)
			{
				randomIndex = Random.Range(0, Buttons.Count);
			}
			
			for(int j = 0; j < indexTracker.Count; j++) // always okay for first one
			{
				if(indexTracker[j] == randomIndex)
				{
					foundRepeat = false;
				}
			}

			// indexTracker holds the target spots already taken. A taken roll sets i back by one,
			// so the same button rolls again.
			if(foundRepeat)
			{
				TweenToNewPos(Buttons[i], Buttons[randomIndex].transform.localPosition);
				indexTracker.Add(randomIndex);
			}

			else
				i--;
			

			}
	}


	void TweenToNewPos(RectTransform objTrans, Vector3 newPos)
	{
		LeanTween.move(objTrans, newPos, 1.5f).tweenType = type;
	}

	public void ButtonInteractivity(bool state)
	{
		for(int i = 0; i < Buttons.Count; i++)
		{
			// Every listed RectTransform must carry a Button component.
			Buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = state;
		}
	}

}
