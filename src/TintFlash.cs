using UnityEngine;
using System.Collections;

/// <summary>
/// Flashes every sprite under this object in one of colors (0 fire, 1 heal, 2 electricity) and
/// fades them back to their own colours over flashTime.
/// </summary>
public class TintFlash : MonoBehaviour {

	public Color[] colors = { Color.red, Color.green, Color.yellow };
	public float flashTime = 0.5f;

	private SpriteRenderer[] sprites;
	private Color[] ownColors;
	private Color tint;

	public void Trigger(int kind) {
		// A flash still running is ended and undone first, so the colours kept are the sprites' own.
		StopAllCoroutines();
		if (sprites != null) Tint(1);

		sprites = GetComponentsInChildren<SpriteRenderer>();
		ownColors = new Color[sprites.Length];
		for (int i = 0; i < sprites.Length; i++) {
			ownColors[i] = sprites[i].color;
		}
		tint = colors[kind];
		StartCoroutine(Flash());
	}

	IEnumerator Flash() {
		float totalTime = 0;
		while (totalTime < flashTime) {
			Tint(totalTime / flashTime);
			yield return null;
			totalTime += Time.deltaTime;
		}
		Tint(1);
	}

	/// <summary>
	/// 0 is the full tint, 1 the sprites' own colours.
	/// </summary>
	void Tint(float back) {
		for (int i = 0; i < sprites.Length; i++) {
			sprites[i].color = Color.Lerp(tint, ownColors[i], back);
		}
	}
}
