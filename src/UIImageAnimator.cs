/*
 * While isDiscoBallOn is true, steps the Image sprite through animImages, and shows the first
 * sprite once it turns off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIImageAnimator : MonoBehaviour 
{
	public Sprite[] animImages;
	public bool isDiscoBallOn;
	public int spriteCount = 0;
	private int counter = 0;
	private int frameMultiplier = 4;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void StartAnim()
	{
		StartCoroutine(StartAnimation());
	}

	IEnumerator StartAnimation()
	{
		while(isDiscoBallOn)
		{
			GetComponent<Image>().sprite = animImages[spriteCount];
			counter++;
			// counter has to pass frameMultiplier, so with 4 each sprite stays for 5 frames.
			if(counter > frameMultiplier)
			{
				spriteCount++;
				counter = 0;
			}
			// Wraps back to the first sprite; spriteCount is not reset by StartAnim, so a restart
			// resumes where it stopped.
			if(spriteCount == animImages.Length)
			{
				spriteCount = 0;
			}
			yield return null;
		}
		GetComponent<Image>().sprite = animImages[0];
		yield return null;
	}
}
