/*
 * Shows a random on or gold sprite, picked from the indicators of the pickup types in the current
 * target sequence.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomPickupImage : MonoBehaviour {

	
	private List<Sprite> possibleImages;

	private UnityEngine.UI.Image image;

	public bool gold;
	
	void Start () {
		possibleImages = new List<Sprite>();
		image = GetComponent<UnityEngine.UI.Image>();
		
		SequentialPickup.Type[] types = PickupManager.Instance.targetSequence;
		// Adds one entry per sequence item, so a type that repeats in the sequence is more likely
		// to be picked.
		for (int i = 0; i < types.Length; i++) {
			if(gold) {
				possibleImages.Add(PickupManager.Instance.indicators[types[i]].GetComponentInChildren<UIPickupIndicator>().goldImage);
			} else {
				possibleImages.Add(PickupManager.Instance.indicators[types[i]].GetComponentInChildren<UIPickupIndicator>().onImage);
			}
		}
		
		// Integer Random.Range excludes the maximum, so v is a valid index. An empty sequence
		// leaves no index, and the list access throws.
		int v = Mathf.FloorToInt(Random.Range(0, possibleImages.Count));
		image.sprite = possibleImages[v];
	}
	

	
	void Update () {
		
	}
}
