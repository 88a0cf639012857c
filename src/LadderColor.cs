/*
 * Tints the sprite by the open flag of the TempFallBarrel on the same object. The flag is checked
 * again on each OnOpen or OnClose message.
 */
using UnityEngine;

public class LadderColor : MonoBehaviour {

	public Color openColor = Color.green;
	public Color closedColor = Color.red;

	private TempFallBarrel barrelDoor;
	private SpriteRenderer sprite;

	// Use this for initialization
	void Start () {
		barrelDoor = GetComponent<TempFallBarrel>();
		sprite = GetComponent<SpriteRenderer>();
		// Sets the starting colour, since no message comes before the first change.
		CheckColor();
	
	}

	void CheckColor() {
		if(barrelDoor.open) {
			sprite.color = openColor;
		} else {
			sprite.color = closedColor;
		}
	}

	void OnOpen() {
		CheckColor();
	}
	void OnClose() {
		CheckColor();
	}
}
