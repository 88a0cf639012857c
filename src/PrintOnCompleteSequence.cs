using UnityEngine;

public class PrintOnCompleteSequence : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Gives SendMessage calls with this name a receiver on this object.
	/// </summary>
	void OnPickupSequenceCompleted(){
	}
}
