/*
 * Tints this object's first sprite renderer, on itself or a child, and one assigned renderer with
 * restColor on OnRest and normalColor on OnWake.
 */
using UnityEngine;

public class ColorOnRest : MonoBehaviour {

	SpriteRenderer spriteRenderer;

	public SpriteRenderer otherSpriteRenderer;
	public Color restColor = Color.green;

	public Color normalColor = Color.red;

	void Start ()
	{
		spriteRenderer = GetComponentInChildren<SpriteRenderer>();

	}

	void OnRest()
	{
		spriteRenderer.color = restColor;

		otherSpriteRenderer.color = restColor;
	}

	void OnWake()
	{
		spriteRenderer.color = normalColor;

		otherSpriteRenderer.color = normalColor;
	}
}
