/*
 * Fades a UI Image in while growing it to its current scale, or fades it out while shrinking it to
 * 75%, over half a second each time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeScale : MonoBehaviour
{
	float scale = .75f;
	float animationTime = .5f;
	RectTransform rt;
	Image image;

	// Use this for initialization
	void Start () 
	{
		if (rt == null)
		{
			init();
		}
	}
	
	void init()
	{
		image = GetComponent<Image>();
		rt = GetComponent<RectTransform>();
	}
	
	IEnumerator ScaleUp ()
	{
		if (rt == null)
		{
			init();
		}
		float totalTime = 0f;
		Vector3 originalScale = rt.localScale;
		// The starting scale comes from the current scale, so an image at (1,1,1) grows from 0.75
		// back to 1.
		Vector3 startingScale = rt.localScale * scale;
		Color c = image.color;
		c.a = 0f;
		while (totalTime < animationTime)
		{
			c.a = totalTime / animationTime;
			image.color = c;
			rt.localScale = Vector3.Lerp (startingScale, originalScale, totalTime / animationTime);
			totalTime += Time.deltaTime;
			yield return null;
		}
		// The loop stops before totalTime reaches animationTime, so alpha is set to its end value
		// after it.
		c.a = 1f;
		image.color = c;
	}
	
	IEnumerator ScaleDown()
	{
		float totalTime = 0f;
		// The shrunk scale is kept afterwards, so a later ScaleUp grows from 0.5625 only to 0.75
		// of the scale the image first had.
		Vector3 targetScale = rt.localScale * scale;
		Vector3 startingScale = rt.localScale;
		Color c = image.color;
		c.a = 0f;
		while (totalTime < animationTime)
		{
			c.a = 1f - (totalTime / animationTime);
			image.color = c;
			rt.localScale = Vector3.Lerp (startingScale, targetScale, totalTime / animationTime);
			totalTime += Time.deltaTime;
			yield return null;
		}
		c.a = 0f;
		image.color = c;
	}
	
	
	
	
}
