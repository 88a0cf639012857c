/*
 * Loads a scene by build index when this object's collider is clicked, choosing the index from the
 * GameObject's name.
 */
using UnityEngine;

public class LvlSelector : MonoBehaviour {
	
	public bool canMove;

	public void BTN () {
	}

	
	void OnMouseDown()
	{
		// A name not listed here loads nothing. startBTN goes to index 8 and continueBTN to index
		// 7, after the six level entries.
		if(this.gameObject.name == "lvlNumber_1")
		{
			Application.LoadLevel(1);
		}
		if(this.gameObject.name == "lvlNumber_2")
		{
			Application.LoadLevel(2);
		}
		if(this.gameObject.name == "lvlNumber_3")
		{
			Application.LoadLevel(3);
		}
		if(this.gameObject.name == "lvlNumber_4")
		{
			Application.LoadLevel(4);
		}
		if(this.gameObject.name == "lvlNumber_5")
		{
			Application.LoadLevel(5);
		}
		if(this.gameObject.name == "lvlNumber_6")
		{
			Application.LoadLevel(6);
		}
		if(this.gameObject.name == "startBTN")
		{
			Application.LoadLevel(8);
		}
		if(this.gameObject.name == "continueBTN")
		{
			Application.LoadLevel(7);
		}
	}
}
