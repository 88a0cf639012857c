/*
 * At Start, picks one random entry of colors and applies it to both this sprite and armRenderer; a
 * null or empty array leaves both unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]

public class RandomTint : MonoBehaviour {
	
	public Color[] colors = null;
	private SpriteRenderer renderer = null;
	public SpriteRenderer armRenderer;

	// Use this for initialization
	void Start () {
		renderer = GetComponent<SpriteRenderer>();
		// Integer Random.Range excludes the upper bound, so id stays within the array.
		int id = colors != null ? Mathf.FloorToInt(Random.Range (0, colors.Length)) : 0;
		if(colors != null && colors.Length > 0){
			renderer.color = colors[id];
			armRenderer.color = colors[id];
		}
	}
}
