using UnityEngine;

public class RandomImage : MonoBehaviour {
	
	public Sprite[] possibleImages;
	
	private UnityEngine.UI.Image image;
	
	void Start () {
		
	}
	
	void ChooseRandomImage() {
		image = GetComponent<UnityEngine.UI.Image>();
		
		// The int Random.Range excludes the top value, so i always stays inside the array; an
		// empty array throws.
		int i = Mathf.FloorToInt(Random.Range(0, possibleImages.Length));
		image.sprite = possibleImages[i];

		// Changes the x scale for each of the first three sprites; any other index keeps the
		// current scale.
		if (i == 0) {
			transform.localScale += new Vector3(-0.1229171f, 0, 0);
		}
		else if (i == 1) {
			transform.localScale += new Vector3(0.6760443f, 0, 0);
		}
		else if (i == 2) {
			transform.localScale += new Vector3(0.3072929f, 0, 0);
		}



	}
	
}
